/*
 * Lets the user pick a from month and year, a to month and year, and a discount value, then
 * collects discounted sale orders across those months and either prints an item-wise report or
 * opens it in a view window. Both buttons await getOrdersList, which checks the inputs, builds the
 * day range, loads each day's orders on a worker thread and filters them by discount.
 * getOrdersList also rewrites fromDate and toDate into the month-year labels the report shows, so
 * those fields hold labels only after it returns a non-empty list.
 */
using MaterialDesignThemes.Wpf;
using POS.Model;
using POS.PrintingSvc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Windows;

namespace POS.ReportingSvc
{
    /// <summary>
    /// Interaction logic for DiscountedItemWiseMSaleReportWindow.xaml
    /// </summary>
    public partial class DiscountedItemWiseMSaleReportWindow : Window
    {
        #region list of all properties used
        /// <summary>
        /// Orders from the last successful getOrdersList call. It is set only when the result is
        /// non-empty and is emptied after printing.
        /// </summary>
        private List<POSSaleOrder> dfl { get; set; }
        private DateTimeOffset startDateTimeOffsetValue;
        private DateTimeOffset endDateTimeOffsetValue;
        /// <summary>
        /// These first hold a dd/MM/yyyy string while the range is computed, then a label made of
        /// the month text, a dash and the year once orders are found.
        /// </summary>
        private string fromDate { get; set; }
        private string toDate { get; set; }
        #endregion

        public DiscountedItemWiseMSaleReportWindow()
        {
            InitializeComponent();
            CommonUE commonUE = new CommonUE();
            commonUE.ApplyImgIcon(this);

            ListsForCb listsForCb = new ListsForCb();
            List<ListsForCb> months = listsForCb.MonthsDefaultList("Select a From Month");
            fromMonth.ItemsSource = months;
            List<ListsForCb> fYears = listsForCb.YearsDefaultList("Select a From Year");
            fromYear.ItemsSource = fYears;

            List<ListsForCb> tMonths = listsForCb.MonthsDefaultList("Select a To Month");
            toMonth.ItemsSource = tMonths;
            List<ListsForCb> tYears = listsForCb.YearsDefaultList("Select a To Year");
            toYear.ItemsSource = tYears;

            // getOrdersList treats a combo whose text equals the placeholder string passed above
            // as unselected.
            fromMonth.SelectedIndex = 0;
            fromYear.SelectedIndex = 0;
            toMonth.SelectedIndex = 0;
            toYear.SelectedIndex = 0;
        }

        private void _WinBtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Each error path in getOrdersList disables ParentWindow before showing its dialog, and
        /// closing that dialog enables it again.
        /// </summary>
        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            this.ParentWindow.IsEnabled = true;
        }

        /// <summary>
        /// The parent is enabled again after the await whatever the outcome, and a report is
        /// printed only when orders came back. The shared list is emptied after printing.
        /// </summary>
        private async void _PrintBtn_Click(object sender, RoutedEventArgs e)
        {
            this.disableAllButtons();
            this.progIndc.Visibility = Visibility.Visible;

            dfl = await this.getOrdersList();

            this.enableAllButtons();
            this.progIndc.Visibility = Visibility.Collapsed;

            if (dfl != null && dfl.Count > 0)
            {
                ItemWiseReportPrinting itemWiseReportPrinting = new ItemWiseReportPrinting();
                itemWiseReportPrinting.PrintReport(dfl, "Monthly", "Discount Wise", " Discount ", Discounts.Text, fromDate, toDate, false);
                dfl.Clear();
            }
        }

        /// <summary>
        /// On success this window closes first, then the view window is shown modally with the same
        /// list and labels.
        /// </summary>
        private async void _ViewBtn_Click(object sender, RoutedEventArgs e)
        {
            this.disableAllButtons();
            this.progIndc.Visibility = Visibility.Visible;

            dfl = await this.getOrdersList();

            this.enableAllButtons();
            this.progIndc.Visibility = Visibility.Collapsed;

            if (dfl != null && dfl.Count > 0)
            {
                this.Close();
                ViewItemWiseReportWindow viewOrderWiseReportWindow = new ViewItemWiseReportWindow(dfl, "Monthly", "Discount Wise", " Discount ", Discounts.Text, fromDate, toDate, false);
                viewOrderWiseReportWindow.ShowDialog();
            }
        }

        /// <summary>
        /// Checks the five inputs in order and stops at the first failure, showing an error and
        /// returning null. Otherwise it returns a list, possibly empty, of orders for every day in
        /// the month range that pass the discount filter.
        /// </summary>
        private async System.Threading.Tasks.Task<List<POSSaleOrder>> getOrdersList()
        {
            List<POSSaleOrder> dfl = null;
            if (fromMonth.Text.Equals("Select a From Month"))
            {
                ParentWindow.IsEnabled = false;
                fromMonth.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a from Month.", "ReportsErrorMsg");
                return dfl;
            }
            else if (fromYear.Text.Equals("Select a From Year"))
            {
                ParentWindow.IsEnabled = false;
                fromYear.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a from Year.", "ReportsErrorMsg");
                return dfl;
            }
            else if (toMonth.Text.Equals("Select a To Month"))
            {
                ParentWindow.IsEnabled = false;
                toMonth.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a to Month.", "ReportsErrorMsg");
                return dfl;
            }
            else if (toYear.Text.Equals("Select a To Year"))
            {
                ParentWindow.IsEnabled = false;
                toYear.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a to Year.", "ReportsErrorMsg");
                return dfl;
            }
            else if (string.IsNullOrEmpty(Discounts.Text))
            {
                ParentWindow.IsEnabled = false;
                Discounts.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter Discount value.", "ReportsErrorMsg");
                return dfl;
            }

            // The range covers whole months, from day 1 of the from month to the last day of the
            // to month. For selected values 02 and 2024, toDate becomes 29/02/2024 because
            // DaysInMonth(2024, 2) is 29.
            fromDate = "01/" + fromMonth.SelectedValue + "/" + fromYear.SelectedValue;
            toDate = DateTime.DaysInMonth(Convert.ToInt32(toYear.SelectedValue), Convert.ToInt32(toMonth.SelectedValue)) + "/" + toMonth.SelectedValue + "/" + toYear.SelectedValue;
            startDateTimeOffsetValue = DateTimeOffset.ParseExact(fromDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
            endDateTimeOffsetValue = DateTimeOffset.ParseExact(toDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
            // Only a strictly earlier end is rejected, so a range that starts and ends in the same
            // month is accepted.
            if (endDateTimeOffsetValue.ToUnixTimeMilliseconds() < startDateTimeOffsetValue.ToUnixTimeMilliseconds())
            {
                ParentWindow.IsEnabled = false;
                toMonth.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please set End Month and Year greater than Starting Month and Year.", "ReportsErrorMsg");
                return dfl;
            }

            // This local list hides the dfl property, which is updated below only when orders are
            // found.
            dfl = new List<POSSaleOrder>();
            List<string> allDates = new CommonUE().GetDateListBtwRange(startDateTimeOffsetValue, endDateTimeOffsetValue);
            // Text that does not parse as a number turns the filter off, so every discounted order
            // of each day is kept. A value such as 10 keeps only orders whose Discount equals 10
            // exactly. Both values are read here, on the UI thread, because the worker below must
            // not touch controls.
            bool anyDiscount = !double.TryParse(Discounts.Text, out double discount);
            // The days are queried one after another on a thread-pool thread so the window stays
            // responsive. Until the await completes, the list is touched only inside this lambda.
            await System.Threading.Tasks.Task.Run(() =>
            {
                foreach (string allDate in allDates)
                {
                    List<POSSaleOrder> dfl2 = new SalesM().SelectDiscountedOrdersOnlyDateWiseStatic(allDate);
                    dfl.AddRange(dfl2.Where(x => anyDiscount || x.Discount == discount));
                }
            });

            if (dfl.Count > 0)
            {
                // From here on, fromDate and toDate are no longer parsable dates but the labels
                // passed to printing and viewing.
                fromDate = fromMonth.Text + "-" + fromYear.SelectedValue;
                toDate = toMonth.Text + "-" + toYear.SelectedValue;
                this.dfl = dfl;
            }
            else
            {
                // An empty result still returns the empty list, not null, so callers test Count as
                // well as null.
                ParentWindow.IsEnabled = false;
                toMonth.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "No Any Data Found.", "ReportsErrorMsg");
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
