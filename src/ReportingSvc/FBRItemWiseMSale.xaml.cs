/*
 * Lets the user pick a from month and year and a to month and year, then loads FBR sale orders for
 * every day from the first of the from month to the last of the to month. It prints an item-wise
 * report or opens a viewer with them. Each combo starts on a placeholder entry, and getOrdersList
 * rejects any combo still showing it. On success it replaces fromDate and toDate with
 * month-and-year labels, which Print and View pass on as the report range. The window stays
 * disabled while orders load and while an error dialog is open.
 */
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
    /// Interaction logic for FBRItemWiseMSaleReportWindow.xaml
    /// </summary>
    public partial class FBRItemWiseMSaleReportWindow : Window
    {
        /// <summary>
        /// Orders from the last successful load; Print empties it after printing.
        /// </summary>
        private List<POSSaleOrder> dfl { get; set; }
        /// <summary>
        /// Holds a dd/MM/yyyy string while the range is built and checked, then, once orders are
        /// found, the month text and year label used in the report.
        /// </summary>
        private string fromDate { get; set; }
        private string toDate { get; set; }
        /// <summary>
        /// Range bounds parsed from fromDate and toDate, reused to build the list of days to query.
        /// </summary>
        private DateTimeOffset startDateTimeOffsetValue;
        private DateTimeOffset endDateTimeOffsetValue;
        public FBRItemWiseMSaleReportWindow()
        {
            InitializeComponent();
            CommonUE ucommon = new CommonUE();
            ucommon.ApplyImgIcon(this);

            ListsForCb lcb = new ListsForCb();
            fromMonth.ItemsSource = lcb.MonthsDefaultList("Select a From Month");
            fromYear.ItemsSource = lcb.YearsDefaultList("Select a From Year");
            toMonth.ItemsSource = lcb.MonthsDefaultList("Select a To Month");
            toYear.ItemsSource = lcb.YearsDefaultList("Select a To Year");
            // Index 0 selects the placeholder text passed to each list builder, which
            // getOrdersList compares against.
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
        /// Failed checks disable ParentWindow before showing their dialog; closing the dialog
        /// enables it again.
        /// </summary>
        private void DialogHost_DialogClosing(object sender, MaterialDesignThemes.Wpf.DialogClosingEventArgs eventArgs)
        {
            ParentWindow.IsEnabled = true;
        }

        private async void _PrintBtn_Click(object sender, RoutedEventArgs e)
        {
            disableAllButtons();
            progIndc.Visibility = Visibility.Visible;
            dfl = await getOrdersList();
            enableAllButtons();
            progIndc.Visibility = Visibility.Hidden;
            // Null means a check failed and empty means no orders; both have already shown a
            // message.
            if (dfl != null && dfl.Count > 0)
            {
                ItemWiseReportPrinting orw = new ItemWiseReportPrinting();
                orw.PrintReport(dfl, "Monthly", "FBR", "", "", fromDate, toDate, false);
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
                Close();
                ViewItemWiseReportWindow window = new ViewItemWiseReportWindow(dfl, "Monthly", "FBR", "", "", fromDate, toDate, false);
                window.ShowDialog();
            }
        }
        /// <summary>
        /// Returns null when a combo still shows its placeholder or the range is reversed, an empty
        /// list when no orders exist, and otherwise the orders. Checks run in the order from month,
        /// from year, to month, to year, and only the first failure is reported.
        /// </summary>
        private async Task<List<POSSaleOrder>> getOrdersList()
        {
            List<POSSaleOrder> dfl = null;
            // These strings must match the placeholders given to the list builders in the
            // constructor, or an unselected combo would pass.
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
                // The start is always day 01 of the from month. The end takes the to month's day
                // count, so February 2024 gives DaysInMonth(2024, 2) = 29 and a to date beginning
                // "29/".
                fromDate = "01/" + fromMonth.SelectedValue?.ToString() + "/" + fromYear.SelectedValue?.ToString();
                toDate = System.DateTime.DaysInMonth(Convert.ToInt32(toYear.SelectedValue), Convert.ToInt32(toMonth.SelectedValue)) +
                    "/" + toMonth.SelectedValue?.ToString() + "/" + toYear.SelectedValue?.ToString();
                // Parsed with the invariant culture, so the result does not depend on the thread's
                // date settings.
                startDateTimeOffsetValue = DateTimeOffset.ParseExact(fromDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                endDateTimeOffsetValue = DateTimeOffset.ParseExact(toDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                // Same month and year at both ends passes and covers that whole month; an earlier
                // end month returns null at once.
                if (endDateTimeOffsetValue.ToUnixTimeMilliseconds() < startDateTimeOffsetValue.ToUnixTimeMilliseconds())
                {
                    ParentWindow.IsEnabled = false;
                    toMonth.Focus();
                    DialogBox.ShowMDDialogBox("Error Message", "Please set End Month and Year greater than Starting Month and Year.", "ReportsErrorMsg");
                    return null;
                }
                dfl = new List<POSSaleOrder>();
                var allDates = new CommonUE().GetDateListBtwRange(startDateTimeOffsetValue, endDateTimeOffsetValue);
                // One query per day of the whole span runs on a thread-pool task, so a range of
                // many months means many queries while the UI stays free.
                await Task.Run(() =>
                {
                    foreach (var date in allDates)
                    {
                        var list = new SalesM().SelectFBROrdersDateWise(date);
                        dfl.AddRange(list);
                    }
                });
                if (dfl.Count > 0)
                {
                    // Rewrites both range fields as the month combo's display text, a hyphen and
                    // the year value; on the no-data path they keep their dd/MM/yyyy form, but
                    // nothing prints then.
                    this.fromDate = fromMonth.Text + "-" + fromYear.SelectedValue?.ToString();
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
