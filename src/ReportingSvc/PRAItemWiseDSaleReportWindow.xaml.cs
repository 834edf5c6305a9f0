/*
 * Collects a From and To date for a PRA item-wise sales report, loads the matching sale orders and
 * then either prints them or opens them in a viewer. Both button handlers follow the same steps:
 * disable ParentWindow and show progIndc, await getOrdersList, restore the UI, and act only on a
 * non-empty list. getOrdersList checks the two picker texts, queries SalesM once per date in the
 * range on a thread-pool thread, and reports problems through a DialogBox dialog whose closing
 * re-enables ParentWindow.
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
    /// Interaction logic for PRAItemWiseDSaleReportWindow.xaml
    /// </summary>
    public partial class PRAItemWiseDSaleReportWindow : Window
    {
        private List<POSSaleOrder> dfl { get; set; }
        /// <summary>
        /// Shared by both pickers: true while either calendar is open, so the focus handlers do not
        /// try to open a calendar while one is already shown.
        /// </summary>
        private bool isCalendarOpen { get; set; }
        public PRAItemWiseDSaleReportWindow()
        {
            InitializeComponent();
            // Copies the current culture and changes only its short date pattern, so dates
            // formatted with the current culture read as dd/MM/yyyy, the exact pattern
            // getOrdersList parses with a null provider, meaning the current culture.
            CultureInfo ci = CultureInfo.CreateSpecificCulture(
                  CultureInfo.CurrentCulture.Name);
            ci.DateTimeFormat.ShortDatePattern = "dd/MM/yyyy";
            Thread.CurrentThread.CurrentCulture = ci;
            isCalendarOpen = false;
            new CommonUE().ApplyImgIcon(this);
        }
        /// <summary>
        /// Runs when a dialog closes, including the error dialogs getOrdersList opens after
        /// disabling ParentWindow, and re-enables it.
        /// </summary>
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
                new ItemWiseReportPrinting().PrintReport(dfl, "Date Wise", "PRA", "", "", dateTimePickerFrom.Text, dateTimePickerTo.Text, false);
                // The dfl property refers to this same list instance, so it is emptied as well.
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
                this.Close();
                ViewItemWiseReportWindow viw = new ViewItemWiseReportWindow(dfl, "Date Wise", "PRA", "", "", dateTimePickerFrom.Text, dateTimePickerTo.Text, false);
                viw.ShowDialog();
            }
        }
        /// <summary>
        /// Returns null when a picker is empty or the To date is before the From date, and an empty
        /// list when the range has no orders. Otherwise it returns every PRA order for each listed
        /// date, appended in the order of the dates. Equal From and To dates pass the check and
        /// give a one-day report.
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
                DateTimeOffset startDateTimeOffsetValue = DateTimeOffset.ParseExact(dateTimePickerFrom.Text, "dd/MM/yyyy", null);
                DateTimeOffset endDateTimeOffsetValue = DateTimeOffset.ParseExact(dateTimePickerTo.Text, "dd/MM/yyyy", null);
                // Comparing millisecond timestamps rejects only a strictly earlier To date: a To
                // date one day before the From date is refused, while the same day is accepted.
                if (endDateTimeOffsetValue.ToUnixTimeMilliseconds() < startDateTimeOffsetValue.ToUnixTimeMilliseconds())
                {
                    disableAllButtons();
                    DialogBox.ShowMDDialogBox("Error Message", "Please set Report End Date greater than Report Starting Date.", "ReportsErrorMsg");
                    dateTimePickerTo.Focus();
                    return dfl;
                }
                dfl = new List<POSSaleOrder>();
                var allDates = new CommonUE().GetDateListBtwRange(startDateTimeOffsetValue, endDateTimeOffsetValue);
                // The per-date queries run one after another on a thread-pool thread, so the
                // window and progIndc stay responsive. Only that thread adds to the list until the
                // await completes, and the count is then read back on the UI thread.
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
                    dateTimePickerTo.Focus();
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
        /// Both handlers for the first picker open the From calendar, whichever of the two focus
        /// events fires first.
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
        private void dateTimePicker_CalendarClosed(object sender, RoutedEventArgs e)
        {
            // Clearing keyboard focus after the calendar closes leaves no picker focused, so the
            // next click into either picker raises its focus events and opens its calendar again.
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
