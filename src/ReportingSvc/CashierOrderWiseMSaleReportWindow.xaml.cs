/*
 * Builds a cashier's order report over a range of months, either printed or opened in a viewer
 * window. The constructor fills the month, year and cashier combo boxes, each with a placeholder
 * item at index 0 that starts selected. The Print and View handlers both call getOrdersList. It
 * checks the selections and turns them into a first-day start and a last-day end. It then queries
 * orders one date at a time on a background task and leaves in fromDate and toDate the labels the
 * report shows. The ParentWindow element is disabled while a query or an error dialog runs and
 * enabled again afterwards.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using MaterialDesignThemes.Wpf;
using POS.Model;
using POS.PrintingSvc;

namespace POS.ReportingSvc
{
    /// <summary>
    /// Interaction logic for CashierOrderWiseMSaleReportWindow.xaml
    /// </summary>
    public partial class CashierOrderWiseMSaleReportWindow : Window
    {
        /// <summary>
        /// Start and end of the chosen range, set by getOrdersList from the first day of the from
        /// month and the last day of the to month.
        /// </summary>
        private DateTimeOffset startDateTimeOffsetValue;
        private DateTimeOffset endDateTimeOffsetValue;

        private List<POSSaleOrder> dfl { get; set; }
        /// <summary>
        /// Hold dd/MM/yyyy strings while the range is parsed; only when orders are found are they
        /// replaced by month-and-year labels for the report.
        /// </summary>
        private string fromDate { get; set; }
        private string toDate { get; set; }

        public CashierOrderWiseMSaleReportWindow()
        {
            InitializeComponent();
            new CommonUE().ApplyImgIcon(this);
            fromMonth.ItemsSource = new ListsForCb().MonthsDefaultList("Select a From Month");
            fromYear.ItemsSource = new ListsForCb().YearsDefaultList("Select a From Year");
            toMonth.ItemsSource = new ListsForCb().MonthsDefaultList("Select a To Month");
            toYear.ItemsSource = new ListsForCb().YearsDefaultList("Select a To Year");
            List<ListsForCb> employees = new ListsForCb().EmployeesDefaultList();
            // The first item is the placeholder; getOrdersList rejects a cashier selection whose
            // text still equals this string.
            employees[0].DisplayText = "Select a Cashier";
            Cashiers.ItemsSource = employees;
            // Index 0 is the placeholder in every list, so the form opens with nothing chosen.
            fromMonth.SelectedIndex = 0;
            fromYear.SelectedIndex = 0;
            toMonth.SelectedIndex = 0;
            toYear.SelectedIndex = 0;
            Cashiers.SelectedIndex = 0;
        }

        private void _WinBtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            this.ParentWindow.IsEnabled = true;
        }

        private async void _PrintBtn_Click(object sender, RoutedEventArgs e)
        {
            disableAllButtons();
            progIndc.Visibility = Visibility.Visible;
            // getOrdersList returns null when a check fails and an empty list when no orders
            // match; the Count test below skips printing in both cases.
            dfl = await getOrdersList();
            enableAllButtons();
            progIndc.Visibility = Visibility.Hidden;
            if (dfl != null && dfl.Count > 0)
            {
                new OrderWiseReportPrinting().PrintReport(dfl, "Monthly", "Cashier Wise", " Cashier ", Cashiers.Text, fromDate, toDate);
                // Emptying the list after printing leaves dfl empty until the next click.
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
                // This window closes before the report window is shown modally; the orders and
                // labels are handed to its constructor.
                this.Close();
                ViewOrderWiseReportWindow viewOrderWiseReportWindow = new ViewOrderWiseReportWindow(dfl, "Monthly", "Cashier Wise", " Cashier ", Cashiers.Text, fromDate, toDate);
                viewOrderWiseReportWindow.ShowDialog();
            }
        }

        private async Task<List<POSSaleOrder>> getOrdersList()
        {
            List<POSSaleOrder> dfl = null;
            // The checks run in order, and only the first failing one shows a dialog and moves
            // focus; dfl stays null, so the callers do nothing.
            if (fromMonth.Text.Equals("Select a From Month"))
            {
                this.ParentWindow.IsEnabled = false;
                fromMonth.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a from Month.", "ReportsErrorMsg");
            }
            else if (fromYear.Text.Equals("Select a From Year"))
            {
                this.ParentWindow.IsEnabled = false;
                fromYear.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a from Year.", "ReportsErrorMsg");
            }
            else if (toMonth.Text.Equals("Select a To Month"))
            {
                this.ParentWindow.IsEnabled = false;
                toMonth.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a to Month.", "ReportsErrorMsg");
            }
            else if (toYear.Text.Equals("Select a To Year"))
            {
                this.ParentWindow.IsEnabled = false;
                toYear.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a to Year.", "ReportsErrorMsg");
            }
            else if (Cashiers.Text.Equals("Select a Cashier"))
            {
                this.ParentWindow.IsEnabled = false;
                Cashiers.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a Cashier.", "ReportsErrorMsg");
            }
            else
            {
                // The selected month value is placed between the slashes as it is. toDate takes
                // its day from DateTime.DaysInMonth, so a to month of 2 in a leap year gives day
                // 29 and a to month of 4 gives day 30.
                fromDate = "01/" + fromMonth.SelectedValue?.ToString() + "/" + fromYear.SelectedValue?.ToString();
                toDate = (DateTime.DaysInMonth(Convert.ToInt32(toYear.SelectedValue), Convert.ToInt32(toMonth.SelectedValue))) + "/" + toMonth.SelectedValue?.ToString() + "/" + toYear.SelectedValue?.ToString();
                // With the invariant culture, '/' in the pattern matches a literal slash whatever
                // the current culture is. The offset is the local one.
                startDateTimeOffsetValue = DateTimeOffset.ParseExact(fromDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                endDateTimeOffsetValue = DateTimeOffset.ParseExact(toDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                // Both values are midnight with the same local offset, so picking the same month
                // for both ends passes, and only a to month and year earlier than the from month
                // and year fails.
                if (endDateTimeOffsetValue.ToUnixTimeMilliseconds() < startDateTimeOffsetValue.ToUnixTimeMilliseconds())
                {
                    this.ParentWindow.IsEnabled = false;
                    toMonth.Focus();
                    DialogBox.ShowMDDialogBox("Error Message", "Please set End Month and Year greater than Starting Month and Year.", "ReportsErrorMsg");
                }
                else
                {
                    dfl = new List<POSSaleOrder>();
                    var allDates = new CommonUE().GetDateListBtwRange(startDateTimeOffsetValue, endDateTimeOffsetValue);
                    // The id is read here on the UI thread, because WPF controls cannot be read
                    // from inside Task.Run.
                    string cashierId = Cashiers.SelectedValue.ToString();
                    // Dates are queried one after another on a single background thread, so the
                    // list is never appended to concurrently; after the await the method resumes
                    // on the UI thread.
                    await Task.Run(() =>
                    {
                        foreach (var aDate in allDates)
                        {
                            var df = new SalesM().SelectCashierOrdersOnlyDateWise(aDate, cashierId);
                            dfl.AddRange(df);
                        }
                    });
                    if (dfl.Count > 0)
                    {
                        // The parse strings are replaced by labels made of the month's display
                        // text, a hyphen and the year.
                        fromDate = fromMonth.Text + "-" + fromYear.SelectedValue?.ToString();
                        toDate = toMonth.Text + "-" + toYear.SelectedValue?.ToString();
                        // The field is set here as well, and the callers then assign the same list
                        // again from the return value.
                        this.dfl = dfl;
                    }
                    else
                    {
                        this.ParentWindow.IsEnabled = false;
                        toMonth.Focus();
                        // An empty list, not null, is returned in this case.
                        DialogBox.ShowMDDialogBox("Error Message", "No Any Data Found.", "ReportsErrorMsg");
                    }
                }
            }
            return dfl;
        }

        /// <summary>
        /// Despite the names, these only switch IsEnabled on the ParentWindow element.
        /// </summary>
        void disableAllButtons()
        {
            this.ParentWindow.IsEnabled = false;
        }

        void enableAllButtons()
        {
            this.ParentWindow.IsEnabled = true;
        }
    }
}
