/*
 * Collects a start and end date from two date pickers and loads the orders that
 * SalesM().SelectFreeOrdersOnlyDateWiseStatic returns for each day in that range. It then either
 * prints them through OrderWiseReportPrinting or passes them to ViewOrderWiseReportWindow. Both
 * buttons follow the same sequence: disable ParentWindow, show progIndc, await getOrdersList, then
 * re-enable and hide the indicator before acting on the result. getOrdersList reports each
 * validation or empty-result problem in a dialog and returns null or an empty list, which the
 * callers skip. The dfl property carries the loaded list from the query to the print or view call,
 * and isCalendarOpen keeps the pickers' auto-opening calendars from reopening while one is
 * showing.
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
    public partial class FreeOrdersOrderWiseDSaleReportWindow : Window
    {
        public FreeOrdersOrderWiseDSaleReportWindow()
        {
            InitializeComponent();
            // Sets the current thread's short date pattern to dd/MM/yyyy so the pickers' Text has
            // the layout that getOrdersList parses with ParseExact. A picker text in any other
            // layout would make that parse throw.
            CultureInfo culture = CultureInfo.CreateSpecificCulture(CultureInfo.CurrentCulture.Name);
            culture.DateTimeFormat.ShortDatePattern = "dd/MM/yyyy";
            Thread.CurrentThread.CurrentCulture = culture;

            isCalendarOpen = false;
            new CommonUE().ApplyImgIcon(this);
        }

        #region Relative Properties

        List<POSSaleOrder> dfl { get; set; }
        private bool isCalendarOpen { get; set; }
        #endregion

        #region All Events
        /// <summary>
        /// The error dialogs opened from getOrdersList disable ParentWindow before they show, and
        /// closing any dialog turns it back on here.
        /// </summary>
        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            enableAllButtons();
        }

        #region Window Buttons
        /// <summary>
        /// Prints only when the query returns at least one order. A null result (failed validation)
        /// or an empty list skips printing. Clearing dfl afterwards means no orders stay held
        /// between clicks.
        /// </summary>
        private async void _PrintBtn_Click(object sender, RoutedEventArgs e)
        {
            disableAllButtons();
            progIndc.Visibility = Visibility.Visible;
            dfl = await getOrdersList();
            enableAllButtons();
            progIndc.Visibility = Visibility.Hidden;
            if (dfl != null && dfl.Count > 0)
            {
                new OrderWiseReportPrinting().PrintReport(dfl, "Date Wise", "Free", "", "", dateTimePickerFrom.Text, dateTimePickerTo.Text);
                dfl.Clear();
            }
        }

        /// <summary>
        /// Runs the same load sequence as printing. On success this selector window closes first,
        /// then the viewer opens modally with the loaded list, and the two picker texts serve as
        /// the range captions.
        /// </summary>
        private async void _ViewBtn_Click(object sender, RoutedEventArgs e)
        {
            disableAllButtons();
            progIndc.Visibility = Visibility.Visible;
            dfl = await getOrdersList();
            enableAllButtons();
            progIndc.Visibility = Visibility.Hidden;
            if (dfl != null && dfl.Count > 0)
            {
                Close();
                ViewOrderWiseReportWindow dw = new ViewOrderWiseReportWindow(dfl, "Date Wise", "Free", "", "", dateTimePickerFrom.Text, dateTimePickerTo.Text);
                dw.ShowDialog();
            }
        }
        #endregion

        #region Get Orders List method 
        /// <summary>
        /// Checks, in order, an empty start, an empty end, and an end before the start. It stops at
        /// the first failure with an error dialog, focuses the relevant picker and returns null.
        /// Otherwise it returns a new list that is empty when no day in the range had orders.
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
            else
            if (string.IsNullOrEmpty(dateTimePickerTo.Text))
            {
                disableAllButtons();
                DialogBox.ShowMDDialogBox("Error Message", "Please select an end Date of Report.", "ReportsErrorMsg");
                dateTimePickerTo.Focus();
            }
            else
            {
                // A null provider means the current thread culture, whose short date pattern the
                // constructor set to match this format.
                DateTimeOffset startDateTimeOffsetValue = DateTimeOffset.ParseExact(dateTimePickerFrom.Text, "dd/MM/yyyy", null);
                DateTimeOffset endDateTimeOffsetValue = DateTimeOffset.ParseExact(dateTimePickerTo.Text, "dd/MM/yyyy", null);

                // Only a strictly earlier end is rejected, so equal start and end dates pass and
                // produce a one-day report.
                if (endDateTimeOffsetValue.ToUnixTimeMilliseconds() < startDateTimeOffsetValue.ToUnixTimeMilliseconds())
                {
                    disableAllButtons();
                    DialogBox.ShowMDDialogBox("Error Message", "Please set Report End Date greater than Report Starting Date.", "ReportsErrorMsg");
                    dateTimePickerTo.Focus();
                }
                else
                {
                    dfl = new List<POSSaleOrder>();

                    // One date string per day from start to end. Each string is passed unchanged
                    // to the per-day query below.
                    List<string> allDates = new CommonUE().GetDateListBtwRange(startDateTimeOffsetValue, endDateTimeOffsetValue);
                    // The per-day queries run one after another on a single thread-pool thread, so
                    // the UI stays responsive. The captured list is written only by that thread
                    // until the await resumes on the UI thread.
                    await Task.Run(() =>
                    {
                        foreach (string date in allDates)
                        {
                            List<POSSaleOrder> sl = new SalesM().SelectFreeOrdersOnlyDateWiseStatic(date);
                            dfl.AddRange(sl);
                        }
                    });

                    if (dfl.Count > 0)
                    {
                        // Also stores the result on the window. The click handlers assign the
                        // returned value to the same property.
                        this.dfl = dfl;
                    }
                    else
                    {
                        disableAllButtons();
                        DialogBox.ShowMDDialogBox("Error Message", "No Any Data Found.", "ReportsErrorMsg");
                        dateTimePickerTo.Focus();
                    }
                }
            }
            return dfl;
        }
        #endregion

        #region Cancel Reporting
        private void _CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        #endregion

        #region disable All Buttons
        /// <summary>
        /// Disabling ParentWindow blocks input to everything inside it while a query runs or an
        /// error dialog is open.
        /// </summary>
        private void disableAllButtons()
        {
            ParentWindow.IsEnabled = false;
        }
        #endregion

        #region Enable All Buttons 
        private void enableAllButtons()
        {
            ParentWindow.IsEnabled = true;
        }
        #endregion

        #endregion

        #region validation and other code

        /// <summary>
        /// Opens the start picker's calendar when it gets focus. The isCalendarOpen check stops a
        /// focus event that arrives while a calendar is already showing from reopening it.
        /// </summary>
        private void dateTimePicker_GotFocus(object sender, RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            if (!isCalendarOpen)
            {
                this.dateTimePickerFrom.IsDropDownOpen = true;
            }
        }

        /// <summary>
        /// Keyboard-focus counterpart of the handler above, so tabbing into the start picker also
        /// opens its calendar.
        /// </summary>
        private void dateTimePicker_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            if (!isCalendarOpen)
            {
                this.dateTimePickerFrom.IsDropDownOpen = true;
            }
        }

        /// <summary>
        /// Marks a calendar as open so the focus handlers leave the pickers alone until it closes.
        /// </summary>
        private void dateTimePicker_CalendarOpened(object sender, RoutedEventArgs e)
        {
            isCalendarOpen = true;
        }

        private void dateTimePicker_CalendarClosed(object sender, RoutedEventArgs e)
        {
            isCalendarOpen = false;
            // Dropping keyboard focus after the calendar closes means the next click on a picker
            // raises a fresh focus event, and its calendar opens again.
            Keyboard.ClearFocus();
        }

        /// <summary>
        /// Same auto-open rule for the end picker, sharing the single isCalendarOpen flag with the
        /// start picker.
        /// </summary>
        private void dateTimePickerTo_GotFocus(object sender, RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            if (!isCalendarOpen)
            {
                this.dateTimePickerTo.IsDropDownOpen = true;
            }
        }

        private void dateTimePickerTo_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            if (!isCalendarOpen)
            {
                this.dateTimePickerTo.IsDropDownOpen = true;
            }
        }
        #endregion

    }
}
