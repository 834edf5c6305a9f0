/*
 * Asks for a From and To date, gathers the PRA sale orders for every date in that range, and
 * either prints them as an order-wise report or shows them in ViewOrderWiseReportWindow. Print and
 * View both disable ParentWindow and show progIndc, await getOrdersList, and then undo both before
 * using the result, which is skipped when it is null or empty. getOrdersList validates the picker
 * texts and queries SalesM per date on a background thread. Any error is shown in a dialog whose
 * closing handler re-enables ParentWindow.
 */
using MaterialDesignThemes.Wpf;
using POS.Model;
using POS.PrintingSvc;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace POS.ReportingSvc
{
    /// <summary>
    /// Interaction logic for PRAOrderWiseDSaleReportWindow.xaml
    /// </summary>
    public partial class PRAOrderWiseDSaleReportWindow : Window
    {
        private List<POSSaleOrder> dfl { get; set; }
        /// <summary>
        /// True from a picker's CalendarOpened to its CalendarClosed. Both pickers share this one
        /// flag, and the focus handlers check it before opening a calendar.
        /// </summary>
        private bool isCalendarOpen { get; set; }
        public PRAOrderWiseDSaleReportWindow()
        {
            InitializeComponent();
            // Only the short date pattern of a copy of the current culture is changed. Date text
            // produced with the current culture then has the dd/MM/yyyy shape that getOrdersList
            // parses with a null provider, which means the current culture.
            CultureInfo ci = CultureInfo.CreateSpecificCulture(
                  CultureInfo.CurrentCulture.Name);
            ci.DateTimeFormat.ShortDatePattern = "dd/MM/yyyy";
            Thread.CurrentThread.CurrentCulture = ci;
            isCalendarOpen = false;
            new CommonUE().ApplyImgIcon(this);
        }
        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            enableAllButtons();
        }
        private async void _PrintBtn_Click(object sender, RoutedEventArgs e)
        {
            disableAllButtons();
            progIndc.Visibility = Visibility.Visible;
            dfl = await getOrdersList();
            enableAllButtons();
            progIndc.Visibility = Visibility.Collapsed;
            if (dfl != null && dfl.Count > 0)
            {
                // The picker texts go to OrderWiseReportPrinting unchanged as the report's range
                // labels. Clearing afterwards also empties the dfl property, because it refers to
                // the same list.
                new OrderWiseReportPrinting().PrintReport(dfl, "Date Wise", "PRA", "", "", dateTimePickerFrom.Text, dateTimePickerTo.Text);
                dfl.Clear();
            }
        }
        private async void _ViewBtn_Click(object sender, RoutedEventArgs e)
        {
            disableAllButtons();
            progIndc.Visibility = Visibility.Visible;
            dfl = await getOrdersList();
            enableAllButtons();
            progIndc.Visibility = Visibility.Collapsed;
            if (dfl != null && dfl.Count > 0)
            {
                // Closes this window before opening the viewer modally with the loaded orders and
                // the same range labels.
                this.Close();
                ViewOrderWiseReportWindow viw = new ViewOrderWiseReportWindow(dfl, "Date Wise", "PRA", "", "", dateTimePickerFrom.Text, dateTimePickerTo.Text);
                viw.ShowDialog();
            }
        }
        /// <summary>
        /// Gives null for an empty picker or a To date earlier than the From date, and an empty
        /// list when no orders exist in the range. Otherwise it gives all PRA orders for the listed
        /// dates, appended date by date. A From date equal to the To date is allowed.
        /// </summary>
        private async Task<List<POSSaleOrder>> getOrdersList()
        {
            List<POSSaleOrder> dfl = null;
            if (string.IsNullOrEmpty(dateTimePickerFrom.Text))
            {
                disableAllButtons();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a start Date of Report.", "ReportsErrorMsg");
                dateTimePickerFrom.Focus();
            }
            else if (string.IsNullOrEmpty(dateTimePickerTo.Text))
            {
                disableAllButtons();
                DialogBox.ShowMDDialogBox("Error Message", "Please select an end Date of Report.", "ReportsErrorMsg");
                dateTimePickerTo.Focus();
            }
            else
            {
                // ParseExact throws a FormatException if a picker's text does not match dd/MM/yyyy
                // in the current culture.
                DateTimeOffset startDateTimeOffsetValue = DateTimeOffset.ParseExact(dateTimePickerFrom.Text, "dd/MM/yyyy", null);
                DateTimeOffset endDateTimeOffsetValue = DateTimeOffset.ParseExact(dateTimePickerTo.Text, "dd/MM/yyyy", null);
                // Only a To date strictly before the From date is refused. For example, a To date
                // one day earlier fails, but the same day passes.
                if (endDateTimeOffsetValue.ToUnixTimeMilliseconds() < startDateTimeOffsetValue.ToUnixTimeMilliseconds())
                {
                    disableAllButtons();
                    DialogBox.ShowMDDialogBox("Error Message", "Please set Report End Date greater than Report Starting Date.", "ReportsErrorMsg");
                    dateTimePickerTo.Focus();
                    return dfl;
                }
                dfl = new List<POSSaleOrder>();
                var allDates = new CommonUE().GetDateListBtwRange(startDateTimeOffsetValue, endDateTimeOffsetValue);
                // One SalesM query per date runs sequentially on a thread-pool thread, which keeps
                // progIndc animating. The list is touched only by that thread until the await
                // resumes on the UI thread.
                await Task.Run(() =>
                {
                    foreach (var date in allDates)
                    {
                        var fdl = new SalesM().SelectPRAOrdersDateWise(date);
                        dfl.AddRange(fdl);
                    }
                });
                if (dfl.Count > 0)
                {
                    this.dfl = dfl;
                }
                else
                {
                    disableAllButtons();
                    DialogBox.ShowMDDialogBox("Error Message", "No Any Data Found.", "ReportsErrorMsg");
                    // Unlike the other error paths, a range with no orders returns focus to the
                    // From picker.
                    dateTimePickerFrom.Focus();
                }
            }
            return dfl;
        }
        private void _CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        private void disableAllButtons()
        {
            ParentWindow.IsEnabled = false;
        }
        private void enableAllButtons()
        {
            ParentWindow.IsEnabled = true;
        }
        /// <summary>
        /// Whichever focus event arrives first, the From picker's calendar opens, unless a calendar
        /// is already showing.
        /// </summary>
        private void dateTimePicker_GotFocus(object sender, RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            if (!isCalendarOpen)
                dateTimePickerFrom.IsDropDownOpen = true;
        }
        private void dateTimePicker_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            if (!isCalendarOpen)
                dateTimePickerFrom.IsDropDownOpen = true;
        }
        private void dateTimePicker_CalendarOpened(object sender, RoutedEventArgs e)
        {
            isCalendarOpen = true;
        }
        /// <summary>
        /// Dropping keyboard focus once the calendar closes means that clicking either picker again
        /// raises its focus events, which reopen its calendar.
        /// </summary>
        private void dateTimePicker_CalendarClosed(object sender, RoutedEventArgs e)
        {
            isCalendarOpen = false;
            Keyboard.ClearFocus();
        }
        private void dateTimePickerTo_GotFocus(object sender, RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            if (!isCalendarOpen)
                dateTimePickerTo.IsDropDownOpen = true;
        }
        private void dateTimePickerTo_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            if (!isCalendarOpen)
                dateTimePickerTo.IsDropDownOpen = true;
        }
    }
}
