/*
 * Lets the user choose a from month and year and a to month and year, then loads the orders from
 * SalesM().SelectFreeOrdersOnlyDateWiseStatic for each day from the first of the start month to
 * the last day of the end month. The result is either printed through OrderWiseReportPrinting or
 * shown in ViewOrderWiseReportWindow. Both buttons disable ParentWindow, show progIndc, await
 * getOrdersList, then restore the UI before acting on a non-empty result. getOrdersList validates
 * the four combos, builds and parses the date bounds, runs the queries off the UI thread, and on
 * success rewrites fromDate and toDate into month-year captions for the report.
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
    public partial class FreeOrdersOrderWiseMSaleReportWindow : System.Windows.Window
    {
        /// <summary>
        /// Parsed bounds of the chosen range. They are rewritten on each pass of getOrdersList that
        /// gets past the combo checks.
        /// </summary>
        DateTimeOffset startDateTimeOffsetValue;
        DateTimeOffset endDateTimeOffsetValue;
        /// <summary>
        /// Each combo's list is built with a prompt text, and index 0 is selected. getOrdersList
        /// compares each combo's Text with that same prompt to detect that nothing was chosen.
        /// </summary>
        public FreeOrdersOrderWiseMSaleReportWindow()
        {
            InitializeComponent();
            new CommonUE().ApplyImgIcon(this);

            fromMonth.ItemsSource = new ListsForCb().MonthsDefaultList("Select a From Month");
            fromYear.ItemsSource = new ListsForCb().YearsDefaultList("Select a From Year");
            toMonth.ItemsSource = new ListsForCb().MonthsDefaultList("Select a To Month");
            toYear.ItemsSource = new ListsForCb().YearsDefaultList("Select a To Year");
            fromMonth.SelectedIndex = 0;
            fromYear.SelectedIndex = 0;
            toMonth.SelectedIndex = 0;
            toYear.SelectedIndex = 0;
        }

        #region Relative Properties

        List<POSSaleOrder> dfl { get; set; }
        /// <summary>
        /// These hold the numeric dd/MM/yyyy bounds while the query is prepared. They are replaced
        /// by month-year captions once orders are found, and the print and view calls pass those
        /// captions on.
        /// </summary>
        string fromDate { get; set; }

        string toDate { get; set; }
        #endregion

        #region All Events
        private void _WinBtnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The error dialogs from getOrdersList disable ParentWindow first, and this handler turns
        /// it back on when the dialog closes.
        /// </summary>
        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            ParentWindow.IsEnabled = true;
        }

        #region Window Buttons
        /// <summary>
        /// Prints only when the query returns at least one order, then clears dfl so the orders are
        /// not kept afterwards.
        /// </summary>
        private async void _PrintBtn_Click(object sender, RoutedEventArgs e)
        {
            disableAllButtons();
            progIndc.Visibility = Visibility.Visible;
            dfl = await getOrdersList();
            enableAllButtons();
            progIndc.Visibility = Visibility.Hidden;
            if (dfl != null && dfl.Count > 0)
            {
                new OrderWiseReportPrinting().PrintReport(dfl, "Monthly", "Free", "", "", fromDate, toDate);
                dfl.Clear();
            }
        }

        /// <summary>
        /// On success this window closes before the viewer opens modally with the loaded list and
        /// the month-year captions.
        /// </summary>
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
                ViewOrderWiseReportWindow dw = new ViewOrderWiseReportWindow(dfl, "Monthly", "Free", "", "", fromDate, toDate);
                dw.ShowDialog();
            }
        }
        #endregion

        #region Get Orders List method 
        /// <summary>
        /// The checks run in a fixed order: from month, from year, to month, to year, then end
        /// before start. The first failure shows a dialog, focuses the combo and returns null.
        /// Otherwise the method returns a new list, which is empty when no day had orders.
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
                // The range covers whole months. For example, from month 03 gives 01/03/year, and
                // to month 02 in a leap year gives 29/02/year, because DaysInMonth returns 29 for
                // that case.
                fromDate = "01/" + fromMonth.SelectedValue?.ToString() + "/" + fromYear.SelectedValue?.ToString();
                toDate = DateTime.DaysInMonth(Convert.ToInt32(toYear.SelectedValue), Convert.ToInt32(toMonth.SelectedValue)).ToString() + "/" + toMonth.SelectedValue?.ToString() + "/" + toYear.SelectedValue?.ToString();

                // InvariantCulture keeps the slashes literal. The parse succeeds only if the
                // selected month values are two-digit and the years are four-digit; otherwise it
                // throws.
                startDateTimeOffsetValue = DateTimeOffset.ParseExact(fromDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                endDateTimeOffsetValue = DateTimeOffset.ParseExact(toDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);

                // Only an end strictly before the start is rejected, so the same month and year
                // for both ends gives a one-month report.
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
                    // The per-day queries run sequentially on one thread-pool thread, so the
                    // captured list is written by a single thread while the UI thread awaits.
                    await Task.Run(() =>
                    {
                        foreach (string date in allDates)
                        {
                            List<POSSaleOrder> sl = new SalesM().SelectFreeOrdersOnlyDateWiseStatic(date);
                            dfl.AddRange(sl);
                        }
                    });



                    if (dfl.Count > 0)
                    {
                        // The captions become each month combo's displayed text, a hyphen, and the
                        // selected year. Because this happens only here, Print and View see
                        // captions only after a successful load.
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
        #endregion

        #region disable All Buttons
        /// <summary>
        /// Disabling ParentWindow blocks input to everything inside it while a query runs or a
        /// dialog is pending.
        /// </summary>
        private void disableAllButtons()
        {
            ParentWindow.IsEnabled = false;
        }
        #endregion

        #region Enable All Buttons 
        private void enableAllButtons()
        {
            ParentWindow.IsEnabled = true;
        }
        #endregion

        #endregion
    }
}
