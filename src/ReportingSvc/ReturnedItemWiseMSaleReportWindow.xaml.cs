/*
 * Builds a monthly report of returned orders in item-wise form over a chosen span of months,
 * picked in four combo boxes. getOrdersList rejects any placeholder choice and converts the rest
 * into a first-day-to-last-day date range, rejecting an end before the start. It fetches returned
 * orders for each day in the range on a background thread. The Print and View handlers pass the
 * list on with month-year labels, and ParentWindow stays disabled until an error dialog closes.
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
    /// Interaction logic for ReturnedItemWiseMSaleReportWindow.xaml
    /// </summary>
    public partial class ReturnedItemWiseMSaleReportWindow : Window
    {
        /// <summary>
        /// Range bounds parsed by getOrdersList and used only within it.
        /// </summary>
        DateTimeOffset startDateTimeOffsetValue;
        DateTimeOffset endDateTimeOffsetValue;

        /// <summary>
        /// fromDate and toDate hold dd/MM/yyyy strings while the range is parsed. Once orders are
        /// found they become labels made of the month text and the year.
        /// </summary>
        List<POSSaleOrder> dfl { get; set; }
        string fromDate { get; set; }
        string toDate { get; set; }

        public ReturnedItemWiseMSaleReportWindow()
        {
            InitializeComponent();
            new CommonUE().ApplyImgIcon(this);

            fromMonth.ItemsSource = new ListsForCb().MonthsDefaultList("Select a From Month");
            fromYear.ItemsSource = new ListsForCb().YearsDefaultList("Select a From Year");
            toMonth.ItemsSource = new ListsForCb().MonthsDefaultList("Select a To Month");
            toYear.ItemsSource = new ListsForCb().YearsDefaultList("Select a To Year");

            // The placeholder texts given to the list builders are the values getOrdersList checks
            // for to detect a box left unset.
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
            // Restores ParentWindow after any error dialog, since each error path disables it
            // first.
            ParentWindow.IsEnabled = true;
        }

        private async void _PrintBtn_Click(object sender, RoutedEventArgs e)
        {
            disableAllButtons();
            progIndc.Visibility = Visibility.Visible;
            dfl = await getOrdersList();
            
            enableAllButtons();
            progIndc.Visibility = Visibility.Hidden;
            // A null result comes from validation or a reversed range, and an empty list means no
            // data. Only a non-empty list is printed.
            if (dfl != null && dfl.Count > 0)
            {
                new ItemWiseReportPrinting().PrintReport(dfl, "Monthly", "Returned", "", "",
                    fromDate, toDate, false);
                // Empties the shared list after it has been printed.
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
                // The window closes before the modal viewer is shown, using the labels set in
                // getOrdersList.
                this.Close();
                ViewItemWiseReportWindow view = new ViewItemWiseReportWindow(dfl, "Monthly", "Returned", "", "",
                fromDate, toDate, false);
                view.ShowDialog();
            }

        }

        private async Task<List<POSSaleOrder>> getOrdersList()
        {
            List<string> allDates;
            // This local shadows the dfl property, which is assigned separately below when data
            // exists.
            List<POSSaleOrder> dfl = null;

            // Validation stops at the first placeholder still selected, focusing that box and
            // showing one message.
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
                fromDate = "01/" + fromMonth.SelectedValue?.ToString() + "/" + fromYear.SelectedValue?.ToString();
                // The end day is the month's length. For example, a to-month of 02 and a to-year
                // of 2023 give 28, so the range ends on "28/02/2023".
                toDate = DateTime.DaysInMonth(Convert.ToInt32(toYear.SelectedValue), Convert.ToInt32(toMonth.SelectedValue))
                    + "/" + toMonth.SelectedValue?.ToString() + "/" + toYear.SelectedValue?.ToString();
                // The invariant culture keeps the "/" in the format matching the literal slashes
                // in the strings built above.
                startDateTimeOffsetValue = DateTimeOffset.ParseExact(fromDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                endDateTimeOffsetValue = DateTimeOffset.ParseExact(toDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);

                // Same-month ranges pass, because only an end strictly before the start is
                // rejected.
                if (endDateTimeOffsetValue.ToUnixTimeMilliseconds() < startDateTimeOffsetValue.ToUnixTimeMilliseconds())
                {
                    ParentWindow.IsEnabled = false;
                    toMonth.Focus();
                    DialogBox.ShowMDDialogBox("Error Message", "Please set End Month and Year greater than Starting Month and Year.", "ReportsErrorMsg");
                }
                else
                {
                    dfl = new List<POSSaleOrder>();
                    allDates = new CommonUE().GetDateListBtwRange(startDateTimeOffsetValue, endDateTimeOffsetValue);
                    // The per-day queries run off the UI thread and touch no controls. Execution
                    // resumes on the UI thread for the checks below.
                    await Task.Run(() =>
                    {
                        List<POSSaleOrder> dfls = null;
                        foreach (string data in allDates)
                        {
                            dfls = new SalesM().SelectReturnedOrdersOnlyDateWiseStatic(data);
                            dfl.AddRange(dfls);
                        }
                    });
                    
                    if (dfl.Count > 0)
                    {
                        // The labels are replaced only when data was found, and each is the
                        // month's displayed text, a hyphen and the selected year.
                        fromDate = fromMonth.Text + "-" + fromYear.SelectedValue?.ToString();
                        toDate = toMonth.Text + "-" + toYear.SelectedValue?.ToString();
                        this.dfl = dfl;
                    }
                    else
                    {
                        ParentWindow.IsEnabled = false;
                        toMonth.Focus();
                        // The returned list is empty here, not null.
                        DialogBox.ShowMDDialogBox("Error Message", "No Any Data Found.", "ReportsErrorMsg");
                    }
                }

            }

            return dfl;
        }

        /// <summary>
        /// Only the ParentWindow container is disabled, and that is what blocks the form's controls
        /// while loading or while a dialog is shown.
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
