/*
 * Collects a From month and year and a To month and year, expands them to a range from the first
 * to the last day, and gathers free orders for each day in it for an item-wise report that is
 * printed or viewed. Print and View both await getOrdersList. It validates the four combo boxes in
 * order, queries each day's orders on a worker task and, when any are found, turns fromDate and
 * toDate into display labels for the report. ParentWindow's IsEnabled marks busy or dialog-open
 * states: error paths clear it before showing a dialog, and the dialog's closing handler restores
 * it.
 */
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

namespace POS.ReportingSvc
{
    /// <summary>
    /// Interaction logic for FreeOrdersItemWiseMSaleReportWindow.xaml
    /// </summary>
    public partial class FreeOrdersItemWiseMSaleReportWindow : Window
    {
        /// <summary>
        /// The latest order list, set by both button handlers from getOrdersList and emptied once
        /// printed.
        /// </summary>
        private List<POSSaleOrder> dfl { get; set; }
        /// <summary>
        /// Range bounds parsed from fromDate and toDate, used only for the order check and the day
        /// list in getOrdersList.
        /// </summary>
        private DateTimeOffset startDateTimeOffsetValue;
        private DateTimeOffset endDateTimeOffsetValue;
        /// <summary>
        /// Parse strings first, then replaced by the month-text-dash-year labels after a successful
        /// load.
        /// </summary>
        private string fromDate { get; set; }
        private string toDate { get; set; }

        public FreeOrdersItemWiseMSaleReportWindow()
        {
            InitializeComponent();
            Model.CommonUE CommonUE = new Model.CommonUE();
            CommonUE.ApplyImgIcon(this);

            // The prompt entry sits at index 0 of each list. getOrdersList detects "not chosen" by
            // comparing Text with these exact prompt strings.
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
            // Restores ParentWindow, which every error path in getOrdersList disabled before
            // showing its dialog.
            ParentWindow.IsEnabled = true;
        }
        private async void _PrintBtn_Click(object sender, RoutedEventArgs e)
        {
            disableAllButtons();
            progIndc.Visibility = Visibility.Visible;

            // Null on a validation failure and empty when nothing was found; either way no report
            // is produced.
            dfl = await getOrdersList();

            enableAllButtons();
            progIndc.Visibility = Visibility.Hidden;

            if (dfl != null && dfl.Count > 0)
            {
                ItemWiseReportPrinting itemWiseReportPrinting = new ItemWiseReportPrinting();
                itemWiseReportPrinting.PrintReport(dfl, "Monthly", "Free", "", "", fromDate, toDate, false);
                // Clears the shared list after the report has been sent to the printer.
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
                // This form is closed first, and then the viewer opens modally with the loaded
                // orders and labels.
                Close();
                ViewItemWiseReportWindow viewSR = new ViewItemWiseReportWindow(dfl,
                    "Monthly", "Free", "", "", fromDate, toDate, false);
                viewSR.ShowDialog();
            }
        }
        /// <summary>
        /// Only the first unset selection is reported, because the checks form an else-if chain.
        /// </summary>
        private async Task<List<POSSaleOrder>> getOrdersList()
        {
            List<POSSaleOrder> dfl = null;
            //date validation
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
                // The month must be two digits and the year four, or ParseExact with dd/MM/yyyy
                // throws. The pattern is read with the invariant culture, so '/' is a slash.
                fromDate = "01/" + fromMonth.SelectedValue + "/" + fromYear.SelectedValue;
                // The last day of the To month comes from DaysInMonth. For To month 02 in a leap
                // year it gives 29, so toDate reads 29/02/ and then the year.
                toDate = DateTime.DaysInMonth(Convert.ToInt32(toYear.SelectedValue), Convert.ToInt32(toMonth.SelectedValue)) 
                    + "/" + toMonth.SelectedValue + "/" + toYear.SelectedValue;
                startDateTimeOffsetValue = DateTimeOffset.ParseExact(fromDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                endDateTimeOffsetValue = DateTimeOffset.ParseExact(toDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                //end date must be greater than start day
                if (endDateTimeOffsetValue.ToUnixTimeMilliseconds() < startDateTimeOffsetValue.ToUnixTimeMilliseconds())
                {
                    // One month to the same month is valid, because that runs from day 01 to the
                    // month's last day. Only a To pair earlier than the From pair is rejected.
                    ParentWindow.IsEnabled = false;
                    toMonth.Focus();
                    DialogBox.ShowMDDialogBox("Error Message", "Please set End Month and Year greater than Starting Month and Year.", 
                        "ReportsErrorMsg");
                }
                else
                {
                    dfl = new List<POSSaleOrder>();
                    CommonUE commonUE = new CommonUE();
                    // The day strings cover the parsed range, and each one drives one database
                    // query below.
                    List<string> allDates = commonUE.GetDateListBtwRange(startDateTimeOffsetValue, endDateTimeOffsetValue);

                    // The queries run sequentially on a worker thread, keeping the UI and progress
                    // indicator responsive with a single writer to the list.
                    await Task.Run(() =>
                    {
                        foreach (string date in allDates)
                        {
                            List<POSSaleOrder> ordersActual = new SalesM().SelectFreeOrdersOnlyDateWiseStatic(date);
                            dfl.AddRange(ordersActual);
                        }
                    });

                    if (dfl.Count > 0)
                    {
                        // Labels use the month box's displayed text plus the selected year instead
                        // of the numeric parse strings.
                        fromDate = fromMonth.Text + "-" + fromYear.SelectedValue;
                        toDate = toMonth.Text + "-" + toYear.SelectedValue;
                        this.dfl = dfl;
                    }
                    else
                    {
                        // On no data the method returns an empty list rather than null.
                        ParentWindow.IsEnabled = false;
                        toMonth.Focus();
                        DialogBox.ShowMDDialogBox("Error Message", "No Any Data Found.", "ReportsErrorMsg");
                    }
                }
            }
            return dfl;
        }
        private void disableAllButtons()
        {
            // Affects the whole ParentWindow element, not individual buttons.
            ParentWindow.IsEnabled = false;
        }
        private void enableAllButtons()
        {
            ParentWindow.IsEnabled = true;
        }
    }
}
