/*
 * Builds a per-customer sales report over a range of whole months, then prints it or opens it in a
 * viewer window. getOrdersList checks the month, year and customer boxes against their placeholder
 * texts. It then turns the From month into its first day and the To month into its last day, and
 * queries orders day by day on a background thread. Both button handlers lock the window around
 * that call and pass the orders to the printer or viewer. They also pass fromDate and toDate,
 * which hold month-year labels after a successful run.
 */
namespace POS.ReportingSvc
{
    using MaterialDesignThemes.Wpf;
    using POS.Model;
    using POS.PrintingSvc;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;

    /// <summary>
    /// Interaction logic for CustomerOrderWiseMSaleReportWindow.xaml
    /// </summary>
    public partial class CustomerOrderWiseMSaleReportWindow : Window
    {
        /// <summary>
        /// Orders from the latest run, replaced on each click by getOrdersList's result.
        /// </summary>
        private List<POSSaleOrder> dfl { get; set; }
        /// <summary>
        /// Holds the day-level string parsed in getOrdersList, then a month-year label once orders
        /// are found. The print and view calls read it.
        /// </summary>
        private string fromDate { get; set; }
        private string toDate { get; set; }
        /// <summary>
        /// Set on each run that passes the placeholder checks, and read only within that same call.
        /// </summary>
        private DateTimeOffset startDateTimeOffsetValue;
        private DateTimeOffset endDateTimeOffsetValue;
        public CustomerOrderWiseMSaleReportWindow()
        {
            InitializeComponent();
            new CommonUE().ApplyImgIcon(this);
            // Each list starts with its placeholder entry, selected below. getOrdersList compares
            // box text with these same strings, so they must change together.
            fromMonth.ItemsSource = new ListsForCb().MonthsDefaultList("Select a From Month");
            fromYear.ItemsSource = new ListsForCb().YearsDefaultList("Select a From Year");
            toMonth.ItemsSource = new ListsForCb().MonthsDefaultList("Select a To Month");
            toYear.ItemsSource = new ListsForCb().YearsDefaultList("Select a To Year");

            List<ListsForCb> userss = new ListsForCb().CutomersDefaultList();
            userss[0].DisplayText = "Select a Customer";
            Customers.ItemsSource = userss;
            fromMonth.SelectedIndex = 0;
            fromYear.SelectedIndex = 0;
            toMonth.SelectedIndex = 0;
            toYear.SelectedIndex = 0;
            Customers.SelectedIndex = 0;
        }

        private void _WinBtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Re-enables the window when an error dialog closes; every failing branch of getOrdersList
        /// disables it first.
        /// </summary>
        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            ParentWindow.IsEnabled = true;
        }

        private async void _PrintBtn_Click(object sender, RoutedEventArgs e)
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
                new OrderWiseReportPrinting().PrintReport(dfl, "Monthly", "Customer Wise", " Customer ", Customers.Text, fromDate, toDate);
                dfl.Clear();
            }
        }

        private async void _ViewBtn_Click(object sender, RoutedEventArgs e)
        {
            // Show Progress Bar
            disableAllButtons();
            progIndc.Visibility = Visibility.Visible;
            // Null means a validation failure and an empty list means no orders; either way no
            // viewer opens.
            dfl = await getOrdersList();
            // Hide Progress bar and Enable all controls
            enableAllButtons();
            progIndc.Visibility = Visibility.Hidden;

            if (dfl != null && dfl.Count > 0)
            {
                this.Close();
                ViewOrderWiseReportWindow view = new ViewOrderWiseReportWindow(dfl, "Monthly", "Customer Wise", " Customer ", Customers.Text, fromDate, toDate);
                view.ShowDialog();
            }
        }

        /// <summary>
        /// Returns null while any box shows its placeholder or the months are reversed, and an
        /// empty list when no orders match. Otherwise it returns the customer's orders for each day
        /// from the first day of the From month to the last day of the To month. The checks run in
        /// box order, so only the first unset box is reported.
        /// </summary>
        private async Task<List<POSSaleOrder>> getOrdersList()
        {
            List<POSSaleOrder> dfl = null;
            // disable all buttons under main parent grid
            if (fromMonth.Text.Equals("Select a From Month"))
            {
                ParentWindow.IsEnabled = false;
                fromMonth.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a from Month.", "ReportsErrorMsg");
            }
            else if (fromYear.Text.Equals("Select a From Year"))
            {
                ParentWindow.IsEnabled = false;
                fromYear.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a from Year.", "ReportsErrorMsg");
            }
            else if (toMonth.Text.Equals("Select a To Month"))
            {
                ParentWindow.IsEnabled = false;
                toMonth.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a to Month.", "ReportsErrorMsg");
            }
            else if (toYear.Text.Equals("Select a To Year"))
            {
                ParentWindow.IsEnabled = false;
                toYear.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a to Year.", "ReportsErrorMsg");
            }
            else if (Customers.Text.Equals("Select a Customer"))
            {
                ParentWindow.IsEnabled = false;
                Customers.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a Customers.", "ReportsErrorMsg");
            }
            else
            {
                // Convert Month to Single day
                fromDate = "01/" + fromMonth.SelectedValue?.ToString() + "/" + fromYear.SelectedValue?.ToString();
                // fromDate always starts on day 01, and DaysInMonth makes toDate the last day of
                // the To month: a February in a leap year gives 29, otherwise 28.
                toDate = DateTime.DaysInMonth(Convert.ToInt32(toYear.SelectedValue), Convert.ToInt32(toMonth.SelectedValue)) + "/" + toMonth.SelectedValue?.ToString() + "/" + toYear.SelectedValue?.ToString();
                // InvariantCulture makes "/" a literal slash, matching the strings built above
                // whatever the thread's culture.
                startDateTimeOffsetValue = DateTimeOffset.ParseExact(fromDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                endDateTimeOffsetValue = DateTimeOffset.ParseExact(toDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                // Equal months pass; a To month and year before the From month and year is
                // refused.
                if (endDateTimeOffsetValue.ToUnixTimeMilliseconds() < startDateTimeOffsetValue.ToUnixTimeMilliseconds())
                {
                    ParentWindow.IsEnabled = false;
                    toMonth.Focus();
                    DialogBox.ShowMDDialogBox("Error Message", "Please set End Month and Year greater than Starting Month and Year.", "ReportsErrorMsg");
                }
                else
                {
                    dfl = new List<POSSaleOrder>();
                    List<string> allDates = new CommonUE().GetDateListBtwRange(startDateTimeOffsetValue, endDateTimeOffsetValue);
                    // Read on the UI thread before Task.Run, since WPF controls cannot be used
                    // from the worker thread.
                    string customerId = Customers.SelectedValue.ToString();

                    // One pool thread fetches the days in sequence, so dfl has one writer. The
                    // await resumes on the UI thread before the count is checked.
                    await Task.Run(() =>
                    {
                        foreach (string date in allDates)
                        {
                            List<POSSaleOrder> dateFilteredList = new SalesM().SelectCustomerOrdersOnlyDateWise(date, customerId);
                            dfl.AddRange(dateFilteredList);
                        }
                    });

                    // On success the headers get month text and year instead of the day-level
                    // strings. When nothing is found, fromDate and toDate keep the parsed strings.
                    if (dfl.Count > 0)
                    {
                        // Success
                        fromDate = fromMonth.Text + "-" + fromYear.SelectedValue?.ToString();
                        toDate = toMonth.Text + "-" + toYear.SelectedValue?.ToString();
                        this.dfl = dfl;
                    }
                    else
                    {
                        ParentWindow.IsEnabled = false;
                        toMonth.Focus();
                        DialogBox.ShowMDDialogBox("Error Message", "No Any Data Found.", "ReportsErrorMsg");
                    }
                }
            }

            return dfl;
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
    }
}
