/*
 * Builds a per-customer, day-by-day sales report for a chosen date range, then prints it or opens
 * it in a viewer window. Both button handlers lock the window and await getOrdersList. They then
 * unlock it and pass the orders, customer name and picker texts to the printer or viewer.
 * getOrdersList validates the inputs, showing a dialog and returning null on failure. Otherwise it
 * queries each day on a background thread and concatenates the results. The focus handlers open a
 * picker's calendar when it gains focus, guarded by a shared flag.
 */
namespace POS.ReportingSvc
{
    using MaterialDesignThemes.Wpf;
    using POS.Model;
    using POS.PrintingSvc;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for CustomerOrderWiseDSaleReportWindow.xaml
    /// </summary>
    public partial class CustomerOrderWiseDSaleReportWindow : Window
    {
        /// <summary>
        /// Orders from the latest run. Each button click overwrites it with getOrdersList's result,
        /// which is null after a validation failure.
        /// </summary>
        private List<POSSaleOrder> dfl { get; set; }

        public CustomerOrderWiseDSaleReportWindow()
        {
            InitializeComponent();
            new CommonUE().ApplyImgIcon(this);
            // The first customer entry becomes the placeholder. getOrdersList rejects a run by
            // comparing Customers.Text with this exact string, so both texts must change together.
            List<ListsForCb> userss = new ListsForCb().CutomersDefaultList();
            userss[0].DisplayText = "Select a Customer";
            Customers.ItemsSource = userss;
            Customers.SelectedIndex = 0;

            // For Date Picker
            CultureInfo culture = (CultureInfo)CultureInfo.CreateSpecificCulture(CultureInfo.CurrentCulture.Name);
            // Puts a dd/MM/yyyy short date pattern on the UI thread's culture, so the pickers show
            // the format getOrdersList parses. The thread keeps this culture after the window
            // closes.
            culture.DateTimeFormat.ShortDatePattern = "dd/MM/yyyy";
            Thread.CurrentThread.CurrentCulture = culture;
            isCalendarOpen = false;
        }
        /// <summary>
        /// Restores the window when an error dialog closes, undoing the disableAllButtons call made
        /// before each dialog.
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
            // A null result means validation failed and an empty one means no orders; the check
            // below skips printing in both cases.
            dfl = await getOrdersList();
            // Hide Progress bar and Enable all controls
            enableAllButtons();
            progIndc.Visibility = Visibility.Hidden;

            if (dfl != null && dfl.Count > 0)
            {
                new OrderWiseReportPrinting().PrintReport(dfl, "Date Wise", "Customer", " Customer ", Customers.Text, dateTimePickerFrom.Text, dateTimePickerTo.Text);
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
                ViewOrderWiseReportWindow view = new ViewOrderWiseReportWindow(dfl, "Date Wise", "Customer", " Customer ", Customers.Text, dateTimePickerFrom.Text, dateTimePickerTo.Text);
                view.ShowDialog();
            }
        }

        /// <summary>
        /// Returns null when a date or the customer is missing or the range is reversed. Returns an
        /// empty list when no orders match, and otherwise the orders in the order the days are
        /// listed. Each failure focuses the control to correct. The local list shadows the field.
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
            else if (Customers.Text.Equals("Select a Customer"))
            {
                ParentWindow.IsEnabled = false;
                Customers.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a Customer.", "ReportsErrorMsg");
            }
            else
            {
                // A null provider makes ParseExact read through the thread's current culture, the
                // one set in the constructor.
                DateTimeOffset startDateTimeOffsetValue = DateTimeOffset.ParseExact(dateTimePickerFrom.Text, "dd/MM/yyyy", null);
                DateTimeOffset endDateTimeOffsetValue = DateTimeOffset.ParseExact(dateTimePickerTo.Text, "dd/MM/yyyy", null);
                // Equal start and end dates pass and give a one-day range; only an end before the
                // start is refused.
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
                    // Read on the UI thread, because WPF controls cannot be used from inside the
                    // Task.Run worker.
                    string cId = Customers.SelectedValue.ToString();
                    // Days are fetched one after another on a single pool thread, so dfl has one
                    // writer. The await resumes on the UI thread before the count check.
                    await Task.Run(() =>
                        {
                            foreach (string date in allDates)
                            {
                                List<POSSaleOrder> dateFilteredList = new SalesM().SelectCustomerOrdersOnlyDateWise(date, cId);
                                dfl.AddRange(dateFilteredList);
                            }
                        });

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
        /// Shared by the From and To focus handlers, so a focus event arriving while a calendar is
        /// open does not open another.
        /// </summary>
        private bool isCalendarOpen { get; set; }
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
        /// Mirrors the From handlers for the To picker, using the same flag.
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
