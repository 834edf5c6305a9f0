/*
 * Builds a day-by-day report of discounted sales for a date range, optionally narrowed to one
 * discount typed in the Discounts box. It then prints the report or opens it in an item-wise
 * viewer. getOrdersList validates the two pickers, queries discounted orders per day on a
 * background thread, and filters them by the entered discount. Both button handlers lock the
 * window around that call. They then pass the orders, discount text and picker texts to the
 * printer or viewer. The pickers open their calendars on focus, guarded by a shared flag.
 */
namespace POS.ReportingSvc
{
    using MaterialDesignThemes.Wpf;
    using POS.Model;
    using POS.PrintingSvc;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for DiscountedItemWiseDSaleReportWindow.xaml
    /// </summary>
    public partial class DiscountedItemWiseDSaleReportWindow : Window
    {
        /// <summary>
        /// Orders from the latest run; each click replaces it with getOrdersList's result, which is
        /// null after a validation failure.
        /// </summary>
        private List<POSSaleOrder> dfl { get; set; }
        public DiscountedItemWiseDSaleReportWindow()
        {
            InitializeComponent();
            // For Date Picker
            System.Globalization.CultureInfo culture = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.CreateSpecificCulture(System.Globalization.CultureInfo.CurrentCulture.Name);
            // Gives the UI thread's culture a dd/MM/yyyy short date pattern, so the pickers show
            // the format getOrdersList parses. The thread keeps this culture after the window
            // closes.
            culture.DateTimeFormat.ShortDatePattern = "dd/MM/yyyy";
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            isCalendarOpen = false;

            new CommonUE().ApplyImgIcon(this);
        }

        /// <summary>
        /// Undoes the disableAllButtons call that precedes each error dialog in getOrdersList.
        /// </summary>
        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            enableAllButtons();
        }

        private async void _PrintBtn_Click(object sender, RoutedEventArgs e)
        {
            // Show Progress Bar
            disableAllButtons();
            progIndc.Visibility = Visibility.Visible;
            // A null or empty result means validation failed or no discounted order matched, and
            // printing is skipped.
            dfl = await getOrdersList();
            // Hide Progress bar and Enable all controls
            enableAllButtons();
            progIndc.Visibility = Visibility.Hidden;

            if (dfl != null && dfl.Count > 0)
            {
                ItemWiseReportPrinting reportPrint = new ItemWiseReportPrinting();
                // Discounts.Text is also passed as the filter label on the report.
                reportPrint.PrintReport(dfl, "Date Wise", "Discount", " Discount ", Discounts.Text, dateTimePickerFrom.Text, dateTimePickerTo.Text, false);
                // Empties the list after printing; the next click queries again.
                dfl.Clear();
            }
        }

        private async void _ViewBtn_Click(object sender, RoutedEventArgs e)
        {
            // Show Progress Bar
            disableAllButtons();
            progIndc.Visibility = Visibility.Visible;
            dfl = await getOrdersList();
            // Hide Progress bar and Enable all controls
            enableAllButtons();
            progIndc.Visibility = Visibility.Hidden;

            if (dfl != null && dfl.Count > 0)
            {
                // This window closes first, then the viewer opens modally with the same arguments
                // the print path uses.
                this.Close();
                ViewItemWiseReportWindow view = new ViewItemWiseReportWindow(dfl, "Date Wise", "Discount", " Discount ", Discounts.Text, dateTimePickerFrom.Text, dateTimePickerTo.Text, false);
                view.ShowDialog();
            }
        }

        /// <summary>
        /// Returns null when a date is missing or the range is reversed, and an empty list when
        /// nothing matches. Otherwise it returns the matching orders in the order the days are
        /// listed. The local list shadows the field.
        /// </summary>
        private async Task<List<POSSaleOrder>> getOrdersList()
        {
            List<POSSaleOrder> dfl = null;
            if (string.IsNullOrEmpty(dateTimePickerFrom.Text))
            {
                // disable all buttons under main parent grid
                disableAllButtons();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a start Date of Report.", "ReportsErrorMsg");
                dateTimePickerFrom.Focus();
            }
            else if (string.IsNullOrEmpty(dateTimePickerTo.Text))
            {
                // disable all buttons under main parent grid
                disableAllButtons();
                DialogBox.ShowMDDialogBox("Error Message", "Please select an end Date of Report.", "ReportsErrorMsg");
                dateTimePickerTo.Focus();
            }
            else
            {
                // A null provider makes ParseExact use the thread's current culture, the one set
                // in the constructor.
                DateTimeOffset startDateTimeOffsetValue = DateTimeOffset.ParseExact(dateTimePickerFrom.Text, "dd/MM/yyyy", null);
                DateTimeOffset endDateTimeOffsetValue = DateTimeOffset.ParseExact(dateTimePickerTo.Text, "dd/MM/yyyy", null);
                // Equal start and end dates pass and give a single day.
                if (endDateTimeOffsetValue.ToUnixTimeMilliseconds() < startDateTimeOffsetValue.ToUnixTimeMilliseconds())
                {
                    disableAllButtons();
                    DialogBox.ShowMDDialogBox("Error Message", "Please set Report End Date greater than Report Starting Date.", "ReportsErrorMsg");
                    dateTimePickerTo.Focus();
                }
                else
                {
                    dfl = new List<POSSaleOrder>();
                    List<string> allDates = new CommonUE().GetDateListBtwRange(startDateTimeOffsetValue, endDateTimeOffsetValue);
                    // Runs one query per day off the UI thread, so the progress bar keeps
                    // animating. Each day's orders are kept when their discount is the one
                    // entered; with no number entered, every discounted order is kept.
                    bool anyDiscount = !double.TryParse(Discounts.Text, out double discount);
                    await Task.Run(() =>
                    {
                        foreach (string date in allDates)
                        {
                            List<POSSaleOrder> dateFilteredList = new SalesM().SelectDiscountedOrdersOnlyDateWiseStatic(date);
                            // When TryParse fails, as with empty or non-numeric text, anyDiscount
                            // keeps every order. With "10" typed, only orders whose Discount
                            // equals 10 are added. AddRange enumerates the Where at once, on the
                            // worker thread.
                            dfl.AddRange(dateFilteredList.Where(x => anyDiscount || x.Discount == discount));
                        }
                    });

                    // The callers store the returned list as well, so this field assignment is
                    // repeated by them.
                    if (dfl.Count > 0)
                    {
                        // Success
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

        private void _CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Disable all buttons under main parent grid
        /// </summary>
        private void disableAllButtons()
        {
            ParentWindow.IsEnabled = false;
        }

        /// <summary>
        /// Enable all buttons under main parent grid
        /// </summary>
        private void enableAllButtons()
        {
            ParentWindow.IsEnabled = true;
        }

        #region DataPicker Overrides
        /// <summary>
        /// Shared by both pickers' focus handlers, so a focus event arriving while a calendar is
        /// open does not open another.
        /// </summary>
        private bool isCalendarOpen { get; set; }
        /// <summary>
        /// Opens the From picker's calendar when focus arrives and no calendar is open.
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

        private void dateTimePicker_CalendarClosed(object sender, RoutedEventArgs e)
        {
            isCalendarOpen = false;
            // Dropping keyboard focus stops it from landing back on a picker, which would fire the
            // focus handlers and reopen the calendar.
            Keyboard.ClearFocus();
        }
        #endregion

        /// <summary>
        /// Mirrors the From handlers for the To picker, sharing the same isCalendarOpen flag.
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
