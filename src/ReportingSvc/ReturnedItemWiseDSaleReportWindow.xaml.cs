/*
 * Builds a returned-orders item-wise report over a date range chosen in two date pickers. The
 * constructor sets the thread's short date pattern to dd/MM/yyyy so that the picker text and the
 * ParseExact calls agree. getOrdersList validates the dates, queries returned orders day by day on
 * a background thread, and returns the combined list to the Print or View handler. The pickers'
 * own text is then used as the report labels. Focus handlers open a picker's calendar
 * automatically, and isCalendarOpen stops them reopening it while it is already open.
 */
using MaterialDesignThemes.Wpf;
using POS.Model;
using POS.PrintingSvc;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace POS.ReportingSvc
{
    /// <summary>
    /// Interaction logic for ReturnedItemWiseDSaleReportWindow.xaml
    /// </summary>
    public partial class ReturnedItemWiseDSaleReportWindow : Window
    {
        List<POSSaleOrder> dfl { get; set; }
        /// <summary>
        /// This flag is true between CalendarOpened and CalendarClosed, and the focus handlers
        /// check it before opening a dropdown.
        /// </summary>
        bool isCalendarOpen { get; set; }

        public ReturnedItemWiseDSaleReportWindow()
        {
            InitializeComponent();
            // Replaces the current thread's culture, not just this window's, so later date
            // formatting on the UI thread also uses dd/MM/yyyy.
            var culture = System.Globalization.CultureInfo.CreateSpecificCulture
                (System.Globalization.CultureInfo.CurrentCulture.Name);
            culture.DateTimeFormat.ShortDatePattern = "dd/MM/yyyy";
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            isCalendarOpen = false;

            new CommonUE().ApplyImgIcon(this);
        }

        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            // Error paths disable ParentWindow before showing a dialog, and closing the dialog
            // restores it.
            enableAllButtons();
        }

        private async void _PrintBtn_Click(object sender, RoutedEventArgs e)
        {
            disableAllButtons();
            progIndc.Visibility = Visibility.Visible;
            dfl = await getOrdersList();
            enableAllButtons();
            progIndc.Visibility = Visibility.Hidden;
            // Null means validation failed and an empty list means no returned orders were found.
            // Neither case is printed.
            if (dfl != null && dfl.Count > 0)
            {
                new ItemWiseReportPrinting().PrintReport(dfl, "Date Wise", "Returned", "", "",
                    dateTimePickerFrom.Text, dateTimePickerTo.Text, false);
                // Empties the shared list after printing.
                dfl.Clear();
            }
        }

        private async void _ViewBtn_Click(object sender, RoutedEventArgs e)
        {
            disableAllButtons();
            progIndc.Visibility = Visibility.Visible;
            dfl = await getOrdersList();
            enableAllButtons();
            progIndc.Visibility = Visibility.Hidden;
            if (dfl != null && dfl.Count > 0)
            {
                // Closes this window, then shows the viewer modally with the same list and date
                // texts.
                this.Close();
                ViewItemWiseReportWindow view = new ViewItemWiseReportWindow(dfl, "Date Wise", "Returned", "", "",
                    dateTimePickerFrom.Text, dateTimePickerTo.Text, false);
                view.ShowDialog();
            }

        }

        private async Task<List<POSSaleOrder>> getOrdersList()
        {
            List<string> allDates;
            // This local shadows the dfl property, which is why the success path assigns this.dfl
            // explicitly.
            List<POSSaleOrder> dfl = null;

            // An empty Text means the picker has no date selected.
            if (String.IsNullOrEmpty(dateTimePickerFrom.Text))
            {
                disableAllButtons();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a start Date of Report.", "ReportsErrorMsg");
                dateTimePickerFrom.Focus();
            }
            else if (String.IsNullOrEmpty(dateTimePickerTo.Text))
            {
                disableAllButtons();
                DialogBox.ShowMDDialogBox("Error Message", "Please select an end Date of Report.", "ReportsErrorMsg");
                dateTimePickerTo.Focus();
            }
            else
            {

                // A null provider means the current thread culture is used, which is the one with
                // the dd/MM/yyyy pattern set in the constructor.
                DateTimeOffset startDateTimeOffsetValue = DateTimeOffset.ParseExact(dateTimePickerFrom.Text, "dd/MM/yyyy", null);
                DateTimeOffset endDateTimeOffsetValue = DateTimeOffset.ParseExact(dateTimePickerTo.Text, "dd/MM/yyyy", null);
                // Equal start and end dates pass, giving a single-day report.
                if (endDateTimeOffsetValue.ToUnixTimeMilliseconds() < startDateTimeOffsetValue.ToUnixTimeMilliseconds())
                {
                    disableAllButtons();
                    DialogBox.ShowMDDialogBox("Error Message", "Please set Report End Date greater than Report Starting Date.", "ReportsErrorMsg");
                    dateTimePickerTo.Focus();
                }
                else
                {
                    dfl = new List<POSSaleOrder>();
                    allDates = new CommonUE().GetDateListBtwRange(startDateTimeOffsetValue,endDateTimeOffsetValue);

                    // The background loop only appends to the captured local list, and the count
                    // check after the await runs back on the UI thread.
                    await Task.Run(() =>
                    {
                        List<POSSaleOrder> dfls = null;
                        foreach (string data in allDates)
                        {
                            dfls = new SalesM().SelectReturnedOrdersOnlyDateWiseStatic(data);
                            dfl.AddRange(dfls);
                        }
                    });

                    if (dfl.Count > 0)
                    {
                        this.dfl = dfl;
                    }
                    else
                    {
                        // Returns the empty list, not null, so the caller's count check skips
                        // output.
                        disableAllButtons();
                        DialogBox.ShowMDDialogBox("Error Message", "No Any Data Found.", "ReportsErrorMsg");
                        dateTimePickerTo.Focus();
                    }
                }
            }

            return dfl;
        }

        private void _CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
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
        /// Whichever control raised the event, it is the From picker's dropdown that is opened.
        /// </summary>
        private void dateTimePicker_GotFocus(object sender, RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            if (!isCalendarOpen)
            {
                dateTimePickerFrom.IsDropDownOpen = true;
            }
        }

        private void dateTimePicker_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            if (!isCalendarOpen)
            {
                dateTimePickerFrom.IsDropDownOpen = true;
            }
        }

        private void dateTimePicker_CalendarOpened(object sender, RoutedEventArgs e)
        {
            isCalendarOpen = true;
        }

        /// <summary>
        /// Clearing keyboard focus means a later click on a picker raises a focus event again, and
        /// with the flag now false that click reopens the calendar.
        /// </summary>
        private void dateTimePicker_CalendarClosed(object sender, RoutedEventArgs e)
        {
            isCalendarOpen = false;
            Keyboard.ClearFocus();
        }

        /// <summary>
        /// This does the same for the To picker, with its own handlers, so its dropdown opens
        /// rather than the From picker's.
        /// </summary>
        private void dateTimePickerTo_GotFocus(object sender, RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            if (!isCalendarOpen)
            {
                dateTimePickerTo.IsDropDownOpen = true;
            }
        }

        private void dateTimePickerTo_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            if (!isCalendarOpen)
            {
                dateTimePickerTo.IsDropDownOpen = true;
            }
        }
    }
}
