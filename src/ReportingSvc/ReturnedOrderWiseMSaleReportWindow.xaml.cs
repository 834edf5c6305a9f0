/*
 * Builds a month-range report of returned sale orders and then prints it or shows it in a view
 * window. The constructor fills four combo boxes with month and year lists whose first item is
 * placeholder text. getOrdersList rejects any box still showing its placeholder. It turns the
 * chosen range into a first-day and last-day date pair and queries every day in between on a
 * worker thread. On success it replaces fromDate and toDate with the month-year captions that the
 * print and view handlers pass along.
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
    /// Interaction logic for ReturnedOrderWiseMSaleReportWindow.xaml
    /// </summary>
    public partial class ReturnedOrderWiseMSaleReportWindow : Window
    {

		#region "Globla Variables"

		/// <summary>
		/// Result of the last query. It is also handed to the printer or the view window.
		/// </summary>
		private List<POSSaleOrder> dfl { get; set; }

		/// <summary>
		/// Start and end of the range, set by getOrdersList before each query.
		/// </summary>
		private DateTimeOffset startDateTimeOffsetValue;

		private DateTimeOffset endDateTimeOffsetValue;

		/// <summary>
		/// This field holds two formats. It is dd/MM/yyyy during the query and becomes a month-year
		/// caption only after orders are found.
		/// </summary>
		private string fromDate { get; set; }

		private string toDate { get; set; }

		#endregion

		#region "Contructors"

		/// <summary>
		/// Constructor
		/// </summary>
		public ReturnedOrderWiseMSaleReportWindow()
        {
            this.InitializeComponent();
            new CommonUE().ApplyImgIcon(this);
            // Each list starts with a placeholder entry. getOrdersList compares the box text with
            // these exact strings, so the two must stay identical.
            fromMonth.ItemsSource = new ListsForCb().MonthsDefaultList("Select a From Month");
            fromYear.ItemsSource = new ListsForCb().YearsDefaultList("Select a From Year");
            toMonth.ItemsSource = new ListsForCb().MonthsDefaultList("Select a To Month");
            toYear.ItemsSource = new ListsForCb().YearsDefaultList("Select a To Year");
            // Index 0 selects the placeholder, so nothing counts as chosen until the user picks a
            // value.
            fromMonth.SelectedIndex = 0;
            fromYear.SelectedIndex = 0;
            toMonth.SelectedIndex = 0;
            toYear.SelectedIndex = 0;
        }

		#endregion

		#region "Events"

		/// <summary>
		/// Window close method
		/// </summary>
		/// <param name="sender">sender object as parameter.</param>
		/// <param name="e">RoutedEventArgs as parameter.</param>
		private void _WinBtnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            // Error dialogs from getOrdersList disable the parent window. Closing the dialog
            // enables it again.
            ParentWindow.IsEnabled = true;
        }

        private async void _PrintBtn_Click(object sender, RoutedEventArgs e)
        {
            this.disableAllButtons();
            this.progIndc.Visibility = Visibility.Visible;
            this.dfl = await this.getOrdersList();
            this.enableAllButtons();
            this.progIndc.Visibility = Visibility.Hidden;
            if (this.dfl != null && this.dfl.Count > 0)
            {
                // fromDate and toDate hold the month-year captions at this point, because a
                // non-empty list means getOrdersList rewrote them.
                new OrderWiseReportPrinting().PrintReport(this.dfl, "Monthly", "Returned", "", "", fromDate, toDate);
                // Empties the list after printing so the field does not keep the last report's
                // orders.
                this.dfl.Clear();
            }
        }

        private async void _ViewBtn_Click(object sender, RoutedEventArgs e)
        {
            this.disableAllButtons();
            this.progIndc.Visibility = Visibility.Visible;
            this.dfl = await this.getOrdersList();
            this.enableAllButtons();
            this.progIndc.Visibility = Visibility.Hidden;
            if (this.dfl != null && this.dfl.Count > 0)
            {
                // This window closes before the view window opens modally with the same list.
                this.Close();
                ViewOrderWiseReportWindow vOrderReportWindow = new ViewOrderWiseReportWindow(this.dfl, "Monthly", "Returned", "", "", fromDate, toDate);
                vOrderReportWindow.ShowDialog();
            }
        }

        /// <summary>
        /// Gets the order list method
        /// </summary>
        /// <returns>returns the Task</returns>
        private async Task<List<POSSaleOrder>> getOrdersList()
        {
            // Stays null when a placeholder is still selected or the range is reversed.
            List<POSSaleOrder> dfl = null;
            if (this.fromMonth.Text.Equals("Select a From Month"))
            {
                this.ParentWindow.IsEnabled = false;
                this.fromMonth.Focus();                
                DialogBox.ShowMDDialogBox("Error Message", "Please select a from Month.", "ReportsErrorMsg");
            }
            else if (this.fromYear.Text.Equals("Select a From Year"))
            {
                this.ParentWindow.IsEnabled = false;
                this.fromYear.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a from Year.", "ReportsErrorMsg");
            }
            else if (this.toMonth.Text.Equals("Select a To Month"))
            {
                this.ParentWindow.IsEnabled = false;
                this.toMonth.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a to Month.", "ReportsErrorMsg");
            }
            else if (this.toYear.Text.Equals("Select a To Year"))
            {
                this.ParentWindow.IsEnabled = false;
                this.toYear.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a to Year.", "ReportsErrorMsg");
            }
            else
            {
                // Always day 01 of the from month. ParseExact with MM needs a two-digit month, so
                // the month values must render with two digits or parsing throws.
                this.fromDate = "01/" + fromMonth.SelectedValue?.ToString() + "/" + this.fromYear.SelectedValue?.ToString();
                // The last day comes from DateTime.DaysInMonth. For example, to-month 02 in a leap
                // year gives 29, so toDate reads 29/02 followed by the year.
                this.toDate = DateTime.DaysInMonth(Convert.ToInt32(this.toYear.SelectedValue), Convert.ToInt32(this.toMonth.SelectedValue)) + "/" +
                    this.toMonth.SelectedValue?.ToString() + "/" + this.toYear.SelectedValue?.ToString();
                startDateTimeOffsetValue = DateTimeOffset.ParseExact(this.fromDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                endDateTimeOffsetValue = DateTimeOffset.ParseExact(this.toDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                // Choosing the same month and year for both ends passes, because the end date is
                // that month's last day.
                if (endDateTimeOffsetValue.ToUnixTimeMilliseconds() < startDateTimeOffsetValue.ToUnixTimeMilliseconds())
                {
                    this.ParentWindow.IsEnabled = false;
                    this.toMonth.Focus();                    
                    DialogBox.ShowMDDialogBox("Error Message", "Please set End Month and Year greater than Starting Month and Year.", "ReportsErrorMsg");
                }
                else
                {
                    dfl = new List<POSSaleOrder>();
                    List<string> allDates = new CommonUE().GetDateListBtwRange(startDateTimeOffsetValue, endDateTimeOffsetValue);                    
                    // The days are queried off the UI thread. The local list is touched only
                    // inside the task until the await completes.
                    await Task.Run(() => {
                        foreach (string date in allDates)
                        {
                            List<POSSaleOrder> returnedOrdersList = new SalesM().SelectReturnedOrdersOnlyDateWiseStatic(date);
                            dfl.AddRange(returnedOrdersList);
                        }
                    });
                    if (dfl.Count > 0)
                    {
                        // Turns the date strings into the month-year captions used by the report
                        // title.
                        fromDate = this.fromMonth.Text + "-" + this.fromYear.SelectedValue?.ToString();
                        toDate = this.toMonth.Text + "-" + this.toYear.SelectedValue?.ToString();
                        this.dfl = dfl;
                    }
                    else
                    {
                        // On no data, the empty list is returned and the caller skips printing and
                        // viewing.
                        this.ParentWindow.IsEnabled = false;
                        this.toMonth.Focus();
                        DialogBox.ShowMDDialogBox("Error Message", "No Any Data Found.", "ReportsErrorMsg");
                    }
                }                
            }
            return dfl;
        }

        /// <summary>
        /// Disable all the buttons
        /// </summary>
        private void disableAllButtons()
        {
            // Disables the whole parent element, so the combo boxes are locked as well.
            this.ParentWindow.IsEnabled = false;
        }

        /// <summary>
        /// Enabling all the buttons
        /// </summary>
        private void enableAllButtons()
        {
            this.ParentWindow.IsEnabled = true;
        }

		#endregion
	}
}
