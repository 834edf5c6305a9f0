/*
 * Builds a monthly order-wise sales report from a chosen start month/year and end month/year. Four
 * combo boxes are filled and set to their first item at construction. Both Print and View await
 * getOrdersList, which validates the boxes, converts them into a first-day-to-last-day range, and
 * collects orders for every date string CommonUE gives for that range. On success it stores them
 * in dfl and sets fromDate and toDate to display labels, which go to OrderWiseReportPrinting or
 * ViewOrderWiseReportWindow. Error paths disable ParentWindow and show a dialog whose closing
 * enables it again.
 */
using FontAwesome.WPF;
using MaterialDesignThemes.Wpf;
using POS.Model;
using POS.PrintingSvc;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace POS.ReportingSvc
{
    /// <summary>
    /// Interaction logic for OrderWiseMSaleReportWindow.xaml
    /// </summary>
    public partial class OrderWiseMSaleReportWindow : Window
    {
        /// <summary>
        /// Latest result of getOrdersList: null after a failed check, empty when nothing matched,
        /// otherwise the orders; Print clears it after printing.
        /// </summary>
        private List<POSSaleOrder> dfl { get; set; }
        /// <summary>
        /// Hold "dd/MM/yyyy" strings during parsing and month-year labels after orders are found.
        /// Each call rebuilds them before parsing.
        /// </summary>
        private string fromDate { get; set; }
        private string toDate { get; set; }

        /// <summary>
        /// Parsed range bounds, used only inside getOrdersList.
        /// </summary>
        DateTimeOffset startDateTimeOffsetValue;
        DateTimeOffset endDateTimeOffsetValue;

        public OrderWiseMSaleReportWindow()
        {
            InitializeComponent();

            new CommonUE().ApplyImgIcon(this);

            // The placeholder strings here must match the ones getOrdersList compares each box's
            // Text against, or an unselected box would pass validation.
            fromMonth.ItemsSource = new ListsForCb().MonthsDefaultList("Select a From Month");
            fromYear.ItemsSource = new ListsForCb().YearsDefaultList("Select a From Year");

            toMonth.ItemsSource = new ListsForCb().MonthsDefaultList("Select a To Month");
            toYear.ItemsSource = new ListsForCb().YearsDefaultList("Select a To Year");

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
            this.ParentWindow.IsEnabled = true;
        }

        /// <summary>
        /// ParentWindow stays disabled and progIndc visible until the await completes. The later
        /// check skips both the null from a failed check and an empty list.
        /// </summary>
        private async void _PrintBtn_Click(object sender, RoutedEventArgs e)
        {
            disableAllButtons();
            progIndc.Visibility = Visibility.Visible;

            dfl = await getOrdersList();

            enableAllButtons();
            progIndc.Visibility = Visibility.Collapsed;

            if (dfl != null && dfl.Count > 0)
            {
                // PrintReport gets this same list instance, which is emptied right after it
                // returns.
                new OrderWiseReportPrinting().PrintReport(dfl, "Monthly", "", "", "", fromDate, toDate);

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
                // This window is closed first; ShowDialog then holds this handler until the view
                // window closes.
                Close();

                ViewOrderWiseReportWindow viewOrderWiseReportWindow = new ViewOrderWiseReportWindow(dfl, "Monthly", "", "", "", fromDate, toDate);
                viewOrderWiseReportWindow.ShowDialog();
            }
        }

        /// <summary>
        /// Validates the from-month, from-year, to-month and to-year boxes in that order, stopping
        /// at the first placeholder, then the range. A failure focuses a box, disables
        /// ParentWindow, shows a dialog and returns null. The local dfl hides the property until it
        /// is assigned on success.
        /// </summary>
        private async Task<List<POSSaleOrder>> getOrdersList()
        {
            List<POSSaleOrder> dfl = null;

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
            else
            {
                // Example: values "11" and "2023" give "01/11/2023", and "01" and "2024" give
                // DaysInMonth(2024, 1) = 31 and "31/01/2024". The exact dd/MM/yyyy parse needs
                // two-digit months and four-digit years from the selected values.
                fromDate = "01/" + fromMonth.SelectedValue?.ToString() + "/" + fromYear.SelectedValue?.ToString();
                toDate = (DateTime.DaysInMonth(Convert.ToInt32(toYear.SelectedValue), Convert.ToInt32(toMonth.SelectedValue))) + "/" + toMonth.SelectedValue?.ToString() + "/" + toYear.SelectedValue?.ToString();

                // The invariant culture keeps each slash in the format a literal slash,
                // matching the strings built above.
                startDateTimeOffsetValue = DateTimeOffset.ParseExact(fromDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                endDateTimeOffsetValue = DateTimeOffset.ParseExact(toDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);

                // An end equal to or after the start passes; only an end month earlier than the
                // start month is rejected.
                if (endDateTimeOffsetValue.ToUnixTimeMilliseconds() < startDateTimeOffsetValue.ToUnixTimeMilliseconds())
                {
                    this.ParentWindow.IsEnabled = false;
                    toMonth.Focus();
                    DialogBox.ShowMDDialogBox("Error Message", "Please set End Month and Year greater than Starting Month and Year.", "ReportsErrorMsg");
                }
                else
                {
                    dfl = new List<POSSaleOrder>();

                    // The date list is built on the UI thread, so the task below reads no
                    // controls.
                    List<string> allDates = new CommonUE().GetDateListBtwRange(startDateTimeOffsetValue, endDateTimeOffsetValue);

                    // One task queries the dates in sequence, so dfl is only ever appended to from
                    // that thread.
                    await Task.Run(() =>
                    {
                        foreach (string date in allDates)
                        {
                            List<POSSaleOrder> dfl2 = new SalesM().SelectOrdersOnlyDateWise(date);
                            dfl.AddRange(dfl2);
                        }
                    });

                    // An empty list is still returned when nothing matched, and the handlers
                    // ignore it by its count.
                    if (dfl.Count > 0)
                    {
                        // A month box showing "November" with year "2023" gives "November-2023".
                        // These labels are set only when orders exist.
                        fromDate = fromMonth.Text + "-" + fromYear.SelectedValue?.ToString();
                        toDate = toMonth.Text + "-" + toYear.SelectedValue?.ToString();

                        this.dfl = dfl;
                    }
                    else
                    {
                        this.ParentWindow.IsEnabled = false;
                        toMonth.Focus();

                        DialogBox.ShowMDDialogBox("Error Message", "No Any Data Found.", "ReportsErrorMsg");
                    }
                }
            }

            return dfl;
        }

        /// <summary>
        /// Disables the whole ParentWindow; enableAllButtons reverses it.
        /// </summary>
        private void disableAllButtons()
        {
            this.ParentWindow.IsEnabled = false;
        }

        private void enableAllButtons()
        {
            this.ParentWindow.IsEnabled = true;
        }
    }
}
