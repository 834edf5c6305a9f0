/*
 * Builds a monthly PRA sale-order report over a span of months chosen in four combo boxes.
 * getOrdersList checks the picks and turns them into a range from the first day of the start month
 * to the last day of the end month. It then queries orders day by day on a background thread and
 * returns the combined list, which the Print and View handlers pass on. Every error path disables
 * ParentWindow before showing a dialog, and DialogHost_DialogClosing re-enables it.
 */
using MaterialDesignThemes.Wpf;
using POS.Model;
using POS.PrintingSvc;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows;

namespace POS.ReportingSvc
{
    /// <summary>
    /// Interaction logic for PRAOrderWiseMSaleReportWindow.xaml
    /// </summary>
    public partial class PRAOrderWiseMSaleReportWindow : Window
    {
        /// <summary>
        /// Parsed range bounds, written only by getOrdersList and read only there.
        /// </summary>
        DateTimeOffset startDateTimeOffsetValue;
        DateTimeOffset endDateTimeOffsetValue;

        /// <summary>
        /// getOrdersList sets this itself on success, and the click handlers also assign its
        /// awaited return, so both end up holding the same list.
        /// </summary>
        List<POSSaleOrder> dfl { get; set; }
        /// <summary>
        /// fromDate and toDate first hold dd/MM/yyyy strings for parsing. After a fetch that finds
        /// orders they are replaced by month-year labels for the report.
        /// </summary>
        string fromDate { get; set; }
        string toDate { get; set; }

        public PRAOrderWiseMSaleReportWindow()
        {
            InitializeComponent();
            new CommonUE().ApplyImgIcon(this);

            fromMonth.ItemsSource = new ListsForCb().MonthsDefaultList("Select a From Month");
            fromYear.ItemsSource = new ListsForCb().YearsDefaultList("Select a From Year");
            toMonth.ItemsSource = new ListsForCb().MonthsDefaultList("Select a To Month");
            toYear.ItemsSource = new ListsForCb().YearsDefaultList("Select a To Year");

            // The placeholder strings passed above are what getOrdersList compares each box's Text
            // against to detect a missing choice.
            fromMonth.SelectedIndex = 0;
            fromYear.SelectedIndex = 0;
            toMonth.SelectedIndex = 0;
            toYear.SelectedIndex = 0;
        }

        private void _WinBtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            // Every validation and no-data path disables ParentWindow before opening its dialog,
            // so closing the dialog is what re-enables it.
            ParentWindow.IsEnabled = true;
        }

        private async void _PrintBtn_Click(object sender, RoutedEventArgs e)
        {
            disableAllButtons();
            progIndc.Visibility = Visibility.Visible;
            dfl = await getOrdersList();

            enableAllButtons();
            progIndc.Visibility = Visibility.Hidden;
            // The result is null after a validation or range failure, and an empty list when no
            // orders were found, so both cases skip printing.
            if (dfl != null && dfl.Count > 0)
            {
                new OrderWiseReportPrinting().PrintReport(dfl, "Monthly", "PRA", "", "",
                    fromDate, toDate);
                // Empties the shared list once it has been printed.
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
                // This window closes before the viewer opens modally. fromDate and toDate now hold
                // the month-year labels set on success.
                this.Close();
                ViewOrderWiseReportWindow view = new ViewOrderWiseReportWindow(dfl, "Monthly", "PRA", "", "",
                fromDate, toDate);
                view.ShowDialog();
            }

        }

        private async Task<List<POSSaleOrder>> getOrdersList()
        {
            List<string> allDates;
            List<POSSaleOrder> orders = null;

            // The checks run in order and stop at the first unmet one, so only one message is
            // shown per click.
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
            else
            {
                string toMonthValue = toMonth.SelectedValue?.ToString();
                string toYearValue = toYear.SelectedValue?.ToString();
                // For example, a to-year of 2024 and a to-month of 02 give 29, so the end of the
                // range is the last day of February.
                int lastDay = DateTime.DaysInMonth(Convert.ToInt32(toYear.SelectedValue), Convert.ToInt32(toMonth.SelectedValue));

                // With from values 11 and 2023 this gives "01/11/2023", while toDate would be
                // "29/02/2024" for the example above.
                fromDate = "01/" + fromMonth.SelectedValue?.ToString() + "/" + fromYear.SelectedValue?.ToString();
                toDate = lastDay + "/" + toMonthValue + "/" + toYearValue;
                // ParseExact uses the invariant culture, so the literal "/" separators built above
                // match regardless of the machine's locale.
                startDateTimeOffsetValue = DateTimeOffset.ParseExact(fromDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                endDateTimeOffsetValue = DateTimeOffset.ParseExact(toDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);

                // The comparison is between instants, so choosing the same month and year for both
                // ends is accepted.
                if (endDateTimeOffsetValue.ToUnixTimeMilliseconds() < startDateTimeOffsetValue.ToUnixTimeMilliseconds())
                {
                    ParentWindow.IsEnabled = false;
                    toMonth.Focus();
                    DialogBox.ShowMDDialogBox("Error Message", "Please set End Month and Year greater than Starting Month and Year.", "ReportsErrorMsg");
                }
                else
                {
                    orders = new List<POSSaleOrder>();
                    // The range is expanded into a list of date strings, and each one is queried
                    // separately below.
                    allDates = new CommonUE().GetDateListBtwRange(startDateTimeOffsetValue, endDateTimeOffsetValue);
                    // The loop touches only orders and allDates, never a control, so it can run
                    // off the UI thread. Code after the await runs back on the UI thread and can
                    // read the combo boxes again.
                    await Task.Run(() =>
                    {
                        foreach (string day in allDates)
                        {
                            orders.AddRange(new SalesM().SelectPRAOrdersDateWise(day));
                        }
                    });

                    if (orders.Count > 0)
                    {
                        // Joins each month's displayed text and the selected year with a hyphen.
                        // This happens only when data was found, so a no-data result leaves the
                        // dd/MM/yyyy strings in place.
                        fromDate = fromMonth.Text + "-" + fromYear.SelectedValue?.ToString();
                        toDate = toMonth.Text + "-" + toYear.SelectedValue?.ToString();
                        this.dfl = orders;
                    }
                    else
                    {
                        ParentWindow.IsEnabled = false;
                        toMonth.Focus();
                        // This path returns an empty list rather than null.
                        DialogBox.ShowMDDialogBox("Error Message", "No Any Data Found.", "ReportsErrorMsg");
                    }
                }

            }

            return orders;
        }

        /// <summary>
        /// Despite the name, only the ParentWindow container is toggled.
        /// </summary>
        private void disableAllButtons()
        {
            ParentWindow.IsEnabled = false;
        }

        private void enableAllButtons()
        {
            ParentWindow.IsEnabled = true;
        }
    }
}
