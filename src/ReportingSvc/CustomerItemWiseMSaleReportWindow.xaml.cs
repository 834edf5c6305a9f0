/*
 * Builds a customer's item-wise sale report over a range of months, either printed or opened in a
 * viewer window. The constructor fills the month, year and customer combo boxes, each with a
 * placeholder at index 0 that starts selected. The Print and View handlers call getOrdersList. It
 * rejects any placeholder still selected, builds a first-day start and a last-day end, and
 * collects the customer's orders date by date on a background task. On success, fromDate and
 * toDate hold the labels passed to ItemWiseReportPrinting or ViewItemWiseReportWindow. The
 * ParentWindow element is disabled during the query and during error dialogs.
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
    /// Interaction logic for CustomerItemWiseMSaleReportWindow.xaml
    /// </summary>
    public partial class CustomerItemWiseMSaleReportWindow : Window
    {
        /// <summary>
        /// Set by getOrdersList and used only to build the list of dates and check the order of the
        /// range.
        /// </summary>
        private DateTimeOffset startDateTimeOffsetValue;
        private DateTimeOffset endDateTimeOffsetValue;

        private List<POSSaleOrder> dfl { get; set; }
        /// <summary>
        /// These first hold the dd/MM/yyyy parse strings and, once orders exist, month-and-year
        /// labels.
        /// </summary>
        private string fromDate { get; set; }
        private string toDate { get; set; }

        public CustomerItemWiseMSaleReportWindow()
        {
            InitializeComponent();
            new CommonUE().ApplyImgIcon(this);
            fromMonth.ItemsSource = new ListsForCb().MonthsDefaultList("Select a From Month");
            fromYear.ItemsSource = new ListsForCb().YearsDefaultList("Select a From Year");
            toMonth.ItemsSource = new ListsForCb().MonthsDefaultList("Select a To Month");
            toYear.ItemsSource = new ListsForCb().YearsDefaultList("Select a To Year");
            List<ListsForCb> customers = new ListsForCb().CutomersDefaultList();
            // getOrdersList compares the selection's text with this placeholder string to detect
            // that no customer has been chosen.
            customers[0].DisplayText = "Select a Customer";
            Customers.ItemsSource = customers;
            // Selecting index 0 shows the placeholders, so each one must be replaced before a
            // query runs.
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

        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            this.ParentWindow.IsEnabled = true;
        }

        private async void _PrintBtn_Click(object sender, RoutedEventArgs e)
        {
            disableAllButtons();
            progIndc.Visibility = Visibility.Visible;
            // A failed check gives null and no matching orders gives an empty list; either way
            // nothing prints.
            dfl = await getOrdersList();
            enableAllButtons();
            progIndc.Visibility = Visibility.Hidden;
            if (dfl != null && dfl.Count > 0)
            {
                new ItemWiseReportPrinting().PrintReport(dfl, "Monthly", "Customer Wise", " Customer ", Customers.Text, 
                    fromDate, toDate, false);
                // The list is emptied once it has been sent to the printer.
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
                // The selection window closes and the report window opens modally with the
                // collected orders.
                this.Close();
                ViewItemWiseReportWindow viewItemWiseReportWindow = new ViewItemWiseReportWindow(dfl, "Monthly", "Customer Wise", " Customer ", Customers.Text, 
                    fromDate, toDate, false);
                viewItemWiseReportWindow.ShowDialog();
            }
        }

        private async Task<List<POSSaleOrder>> getOrdersList()
        {
            List<POSSaleOrder> dfl = null;
            // Only the first failing check is reported, with focus moved to that control; dfl is
            // returned as null.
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
            else if (Customers.Text.Equals("Select a Customer"))
            {
                this.ParentWindow.IsEnabled = false;
                Customers.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a Customers.", "ReportsErrorMsg");
            }
            else
            {
                // The day in toDate comes from DateTime.DaysInMonth; for example, a to month of 2
                // gives 28 in a common year and 29 in a leap year.
                fromDate = "01/" + fromMonth.SelectedValue?.ToString() + "/" + fromYear.SelectedValue?.ToString();
                toDate = (DateTime.DaysInMonth(Convert.ToInt32(toYear.SelectedValue), Convert.ToInt32(toMonth.SelectedValue))) + "/" + toMonth.SelectedValue?.ToString() + "/" + toYear.SelectedValue?.ToString();
                // The invariant culture parses '/' as a literal slash. The offset is the local one.
                startDateTimeOffsetValue = DateTimeOffset.ParseExact(fromDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                endDateTimeOffsetValue = DateTimeOffset.ParseExact(toDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                // Start is the first day and end is the last day of their months at midnight, so
                // equal months pass and only an earlier end month and year is rejected.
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
                    // The customer id is taken from the control before Task.Run, because WPF
                    // controls belong to the UI thread.
                    string customerId = Customers.SelectedValue.ToString();
                    // The per-date queries run sequentially inside one task, so AddRange on the
                    // shared list never overlaps; code after the await runs back on the UI thread.
                    await Task.Run(() =>
                    {
                        foreach (var aDate in allDates)
                        {
                            var df = new SalesM().SelectCustomerOrdersOnlyDateWise(aDate, customerId);
                            dfl.AddRange(df);
                        }
                    });
                    if (dfl.Count > 0)
                    {
                        // The labels become the month's display text and the year joined by a
                        // hyphen.
                        fromDate = fromMonth.Text + "-" + fromYear.SelectedValue?.ToString();
                        toDate = toMonth.Text + "-" + toYear.SelectedValue?.ToString();
                        this.dfl = dfl;
                    }
                    else
                    {
                        // No orders were found, and the empty list goes back to the callers, who
                        // skip the report.
                        this.ParentWindow.IsEnabled = false;
                        toMonth.Focus();
                        DialogBox.ShowMDDialogBox("Error Message", "No Any Data Found.", "ReportsErrorMsg");
                    }
                }
            }
            return dfl;
        }

        /// <summary>
        /// Both helpers only set IsEnabled on the ParentWindow element.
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
