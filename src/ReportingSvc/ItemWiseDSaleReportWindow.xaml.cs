/*
 * Collects a start and end date from two date pickers and gathers the orders that
 * SalesM().SelectOrdersOnlyDateWise returns for each day in that range. It then prints them with
 * ItemWiseReportPrinting or opens ViewItemWiseReportWindow with them, passing false as the last
 * argument in both cases. Each button disables ParentWindow, shows progIndc, awaits getOrdersList,
 * and restores the UI before acting on a non-empty result. Validation failures and empty results
 * are reported in dialogs from inside getOrdersList. The isCalendarOpen flag coordinates the
 * pickers' calendars, which open on focus.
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
    public partial class ItemWiseDSaleReportWindow : Window
    {
        public ItemWiseDSaleReportWindow()
        {
            InitializeComponent();
            // Sets the thread's short date pattern to dd/MM/yyyy so the pickers' Text has the
            // layout that getOrdersList parses exactly. A mismatched layout would make ParseExact
            // throw.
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
        /// Error dialogs from getOrdersList disable ParentWindow before showing, and closing a
        /// dialog re-enables it here.
        /// </summary>
        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            enableAllButtons();
        }

        #region Window Buttons
        /// <summary>
        /// Prints only when at least one order came back. A null result from failed validation or
        /// an empty list is skipped, and the list is cleared after printing.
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
                new ItemWiseReportPrinting().PrintReport(dfl, "Date Wise", "", "", "", dateTimePickerFrom.Text, dateTimePickerTo.Text, false);
                dfl.Clear();
            }
        }

        /// <summary>
        /// On success the selector closes first, then the item-wise viewer opens modally with the
        /// list and the picker texts as range captions.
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
                ViewItemWiseReportWindow dw = new ViewItemWiseReportWindow(dfl, "Date Wise", "", "", "", dateTimePickerFrom.Text, dateTimePickerTo.Text, false);
                dw.ShowDialog();
            }
        }
        #endregion

        #region Get Orders List method 
        /// <summary>
        /// Checks an empty start, an empty end, and an end before the start, in that order. The
        /// first failure shows a dialog, focuses the picker and returns null. Otherwise the method
        /// returns a fresh list, which is empty when no day had orders.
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
                // The null provider uses the current thread culture, adjusted in the constructor
                // to match this format.
                DateTimeOffset startDateTimeOffsetValue = DateTimeOffset.ParseExact(dateTimePickerFrom.Text, "dd/MM/yyyy", null);
                DateTimeOffset endDateTimeOffsetValue = DateTimeOffset.ParseExact(dateTimePickerTo.Text, "dd/MM/yyyy", null);

                // Equal start and end dates pass this check and give a one-day report. Only a
                // strictly earlier end is refused.
                if (endDateTimeOffsetValue.ToUnixTimeMilliseconds() < startDateTimeOffsetValue.ToUnixTimeMilliseconds())
                {
                    disableAllButtons();
                    DialogBox.ShowMDDialogBox("Error Message", "Please set Report End Date greater than Report Starting Date.", "ReportsErrorMsg");
                    dateTimePickerTo.Focus();
                }
                else
                {
                    dfl = new List<POSSaleOrder>();

                    // One string per day from start to end inclusive of both bounds as produced by
                    // GetDateListBtwRange. Each string goes straight into the per-day query.
                    List<string> allDates = new CommonUE().GetDateListBtwRange(startDateTimeOffsetValue, endDateTimeOffsetValue);
                    // Queries run one after another on a single thread-pool thread, so the UI
                    // stays responsive and only that thread adds to the list before the await
                    // resumes.
                    await Task.Run(() =>
                    {
                        foreach (string date in allDates)
                        {
                            List<POSSaleOrder> sl = new SalesM().SelectOrdersOnlyDateWise(date);
                            dfl.AddRange(sl);
                        }
                    });

                    if (dfl.Count > 0)
                    {
                        // Also stores the list on the window. The caller assigns the returned
                        // value to the same property.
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
        /// Disabling ParentWindow blocks input to everything inside it during a query or while an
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
        /// Opens the start calendar on focus unless a calendar is already open, so focus events
        /// raised while one is showing do not reopen it.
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
        /// Keyboard-focus version of the handler above, so tabbing into the start picker opens its
        /// calendar too.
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
        /// Marks a calendar as open so the focus handlers do nothing until it closes.
        /// </summary>
        private void dateTimePicker_CalendarOpened(object sender, RoutedEventArgs e)
        {
            isCalendarOpen = true;
        }

        private void dateTimePicker_CalendarClosed(object sender, RoutedEventArgs e)
        {
            isCalendarOpen = false;
            // Clearing keyboard focus after the calendar closes lets the next click on a picker
            // raise a new focus event, which opens its calendar again.
            Keyboard.ClearFocus();
        }

        /// <summary>
        /// Same auto-open rule for the end picker. It shares the single isCalendarOpen flag with
        /// the start picker.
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
