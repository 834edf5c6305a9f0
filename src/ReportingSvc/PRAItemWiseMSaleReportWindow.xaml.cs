/*
 * Lets the user choose a From month and year and a To month and year, loads every PRA sale order
 * from the first day of the From month to the last day of the To month, and prints or views them
 * as an item-wise monthly report. The click handlers disable ParentWindow and show progIndc while
 * getOrdersList runs, then act only when a non-empty list comes back. getOrdersList builds
 * dd/MM/yyyy strings from the combo box values and queries SalesM once per date off the UI thread.
 * When orders are found, it rewrites fromDate and toDate into month-year labels for the report.
 */
using MaterialDesignThemes.Wpf;
using POS.Model;
using POS.PrintingSvc;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace POS.ReportingSvc
{
    /// <summary>
    /// Interaction logic for PRAItemWiseMSaleReportWindow.xaml
    /// </summary>
    public partial class PRAItemWiseMSaleReportWindow : Window
    {
        private List<POSSaleOrder> dfl { get; set; }
        /// <summary>
        /// Range bounds parsed from fromDate and toDate on each load; only getOrdersList reads
        /// them.
        /// </summary>
        private DateTimeOffset startDateTimeOffsetValue;
        private DateTimeOffset endDateTimeOffsetValue;
        /// <summary>
        /// During a load these hold dd/MM/yyyy strings. After a load that finds orders, they hold
        /// labels such as the To month's text, a dash and the year, and those labels are what
        /// PrintReport and the viewer receive.
        /// </summary>
        private string fromDate, toDate;
        public PRAItemWiseMSaleReportWindow()
        {
            InitializeComponent();
            new CommonUE().ApplyImgIcon(this);
            // Each list gets its own placeholder text. Selecting index 0 here and the checks in
            // getOrdersList compare each box's Text with these exact strings, so the two sets of
            // strings must stay identical.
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
            Close();
        }
        /// <summary>
        /// Re-enables ParentWindow when a dialog closes, including the error dialogs getOrdersList
        /// shows after disabling it.
        /// </summary>
        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            ParentWindow.IsEnabled = true;
        }
        private async void _PrintBtn_Click(object sender, RoutedEventArgs e)
        {
            disableAllButtons();
            progIndc.Visibility = Visibility.Visible;
            dfl = await getOrdersList();
            enableAllButtons();
            progIndc.Visibility = Visibility.Collapsed;
            if (dfl != null && dfl.Count > 0)
            {
                ItemWiseReportPrinting pr = new ItemWiseReportPrinting();
                pr.PrintReport(dfl, "Monthly", "PRA", "", "", fromDate, toDate, false);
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
                this.Close();
                ViewItemWiseReportWindow viw = new ViewItemWiseReportWindow(dfl, "Monthly", "PRA", "", "", fromDate, toDate, false);
                viw.ShowDialog();
            }
        }
        /// <summary>
        /// Returns null if any box still shows its placeholder or if the To month comes before the
        /// From month. It returns an empty list when no orders exist, and otherwise the orders for
        /// each date in turn. The same month and year on both sides gives a one-month report.
        /// </summary>
        private async Task<List<POSSaleOrder>> getOrdersList()
        {
            List<POSSaleOrder> dfl = null;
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
                fromDate = "01" + "/" + fromMonth.SelectedValue?.ToString() + "/" + fromYear.SelectedValue?.ToString();
                // The day part is the length of the To month. For example, month 2 of a non-leap
                // year gives 28, so toDate becomes 28/02/yyyy, and the whole last month is
                // covered.
                toDate = DateTime.DaysInMonth(Convert.ToInt32(toYear.SelectedValue), Convert.ToInt32(toMonth.SelectedValue)) + "/" + toMonth.SelectedValue?.ToString() + "/" + toYear.SelectedValue?.ToString();
                // The invariant culture makes each slash a literal separator. The parse expects a
                // two-digit month and a four-digit year, so the combo box values must have that
                // form or ParseExact throws.
                startDateTimeOffsetValue = DateTimeOffset.ParseExact(fromDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                endDateTimeOffsetValue = DateTimeOffset.ParseExact(toDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                // Both bounds are whole days, so a To month earlier than the From month always
                // fails this check, while equal months pass.
                if (endDateTimeOffsetValue.ToUnixTimeMilliseconds() < startDateTimeOffsetValue.ToUnixTimeMilliseconds())
                {
                    ParentWindow.IsEnabled = false;
                    toMonth.Focus();
                    DialogBox.ShowMDDialogBox("Error Message", "Please set End Month and Year greater than Starting Month and Year.", "ReportsErrorMsg");
                    return dfl;
                }
                dfl = new List<POSSaleOrder>();
                var allDates = new CommonUE().GetDateListBtwRange(startDateTimeOffsetValue, endDateTimeOffsetValue);
                // The queries run one date at a time on a thread-pool thread, so the window stays
                // responsive. After the await, execution is back on the UI thread before the list
                // and the boxes are read.
                await Task.Run(() =>
                {
                    foreach (var date in allDates)
                    {
                        var fdl = new SalesM().SelectPRAOrdersDateWise(date);
                        dfl.AddRange(fdl);
                    }
                });
                if (dfl.Count > 0)
                {
                    // This uses the month box's display Text but the year's SelectedValue. It
                    // replaces the numeric strings only on success, so a failed or empty load
                    // leaves fromDate and toDate as dd/MM/yyyy.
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
            return dfl;
        }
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
