/*
 * Collects the returned sale orders for every day between two picked dates, then either prints
 * them or shows them in a view window. The print and view handlers run the same steps: they
 * disable the window, show the progress indicator, await getOrdersList, restore both, and go on
 * only with a non-empty list. getOrdersList checks the two date texts and reports each problem in
 * an error dialog. When the dates pass, it queries the days on a worker thread. The focus handlers
 * open a picker's calendar when the picker gains focus, and one shared flag stops an open calendar
 * from being reopened.
 */
using MaterialDesignThemes.Wpf;
using POS.Model;
using POS.PrintingSvc;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace POS.ReportingSvc
{
    /// <summary>
    /// Interaction logic for ReturnedOrderWiseDSaleReportWindow.xaml
    /// </summary>
    public partial class ReturnedOrderWiseDSaleReportWindow : Window
    {
		#region "Global Variables"

		/// <summary>
		/// Result of the last query. It is also handed to the printer or the view window.
		/// </summary>
		private List<POSSaleOrder> dfl { get; set; }

		/// <summary>
		/// True while a calendar drop-down is open. The CalendarOpened and CalendarClosed handlers
		/// set it, and every focus handler reads it.
		/// </summary>
		private bool isCalendarOpen { get; set; }

		#endregion

		#region "Constructors"

		public ReturnedOrderWiseDSaleReportWindow()
        {
            this.InitializeComponent();
            // The short date pattern is forced to dd/MM/yyyy on the current thread. The pickers
            // then show their text in the form that getOrdersList parses with ParseExact and the
            // current culture.
            CultureInfo culturInfo = CultureInfo.CreateSpecificCulture(CultureInfo.CurrentCulture.Name);
            culturInfo.DateTimeFormat.ShortDatePattern = "dd/MM/yyyy";
            Thread.CurrentThread.CurrentCulture = culturInfo;
            isCalendarOpen = false;            
            new CommonUE().ApplyImgIcon(this);
        }

		#endregion

		#region "Events"

        /// <summary>
        /// Each validation error in getOrdersList disables the parent window before showing its
        /// dialog. Closing that dialog enables it again.
        /// </summary>
        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            this.enableAllButtons();
        }

        /// <summary>
        /// The progress indicator and the disabled parent cover the awaited query, so the user
        /// cannot start a second run while one is pending.
        /// </summary>
        private async void _PrintBtn_Click(object sender, RoutedEventArgs e)
        {
            this.disableAllButtons();
            this.progIndc.Visibility = Visibility.Visible;
            this.dfl = await this.getOrdersList();
            this.enableAllButtons();
            this.progIndc.Visibility = Visibility.Hidden;
            // getOrdersList returns null when validation fails and an empty list when no orders
            // exist. Both cases skip printing.
            if (this.dfl != null && this.dfl.Count > 0)
            {
                new OrderWiseReportPrinting().PrintReport(this.dfl, "Date Wise", "Returned",
                    "", "", dateTimePickerFrom.Text, dateTimePickerTo.Text);
                // Empties the list after printing so the field does not keep the orders of the
                // last report.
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
                // This window closes before the view window opens modally. The list goes to the
                // view window as it is and is not cleared here.
                this.Close();
                ViewOrderWiseReportWindow vOrderReportWindow =
                    new ViewOrderWiseReportWindow(this.dfl, "Date Wise",
                     "Returned", "", "", dateTimePickerFrom.Text, dateTimePickerTo.Text);
                vOrderReportWindow.ShowDialog();
            }
        }

        /// <summary>
        /// Gets the order list method
        /// </summary>
        /// <returns>returns the Task</returns>
        private async Task<List<POSSaleOrder>> getOrdersList()
        {
            // Stays null on every validation error. Only the query branch replaces it with a list.
            List<POSSaleOrder> dfl = null;
            if (string.IsNullOrEmpty(this.dateTimePickerFrom.Text))
            {
                this.disableAllButtons();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a start Date of Report.", "ReportsErrorMsg");
                this.dateTimePickerFrom.Focus();
            }
            else if (string.IsNullOrEmpty(this.dateTimePickerTo.Text))
            {
                this.disableAllButtons();
                DialogBox.ShowMDDialogBox("Error Message", "Please select an end Date of Report.", "ReportsErrorMsg");
                this.dateTimePickerTo.Focus();
            }
            else
            {
                // The null provider means the current culture, which the constructor set up. The
                // text must match dd/MM/yyyy exactly, or ParseExact throws.
                DateTimeOffset startDateTimeOffsetValue = DateTimeOffset.ParseExact(this.dateTimePickerFrom.Text,
                    "dd/MM/yyyy", null);
                DateTimeOffset endDateTimeOffsetValue = DateTimeOffset.ParseExact(this.dateTimePickerTo.Text,
                    "dd/MM/yyyy", null);
                // Equal dates pass, so a single-day report is allowed. An end day one day before
                // the start day is rejected.
                if (endDateTimeOffsetValue.ToUnixTimeMilliseconds() < startDateTimeOffsetValue.ToUnixTimeMilliseconds())
                {
                    this.disableAllButtons();
                    DialogBox.ShowMDDialogBox("Error Message", "Please set Report End Date greater than Report Starting Date.", "ReportsErrorMsg");
                    this.dateTimePickerTo.Focus();
                }
                else
                {
                    dfl = new List<POSSaleOrder>();
                    List<string> allDates = new CommonUE().GetDateListBtwRange(startDateTimeOffsetValue, endDateTimeOffsetValue);                    
                    // The per-day queries run off the UI thread. The local list is filled only
                    // inside this task, and the UI thread reads it only after the await completes.
                    await Task.Run(() => {
                        foreach (string date in allDates)
                        {
                            List<POSSaleOrder> returnedOrdersList = new SalesM().SelectReturnedOrdersOnlyDateWiseStatic(date);
                            dfl.AddRange(returnedOrdersList);
                        }
                    });
                    // An empty result is still returned to the caller, but this.dfl is left as it
                    // was, and the user sees a no-data dialog.
                    if (dfl.Count > 0)
                    {
                        this.dfl = dfl;
                    }
                    else
                    {
                        this.disableAllButtons();
                        DialogBox.ShowMDDialogBox("Error Message", "No Any Data Found.", "ReportsErrorMsg");
                        this.dateTimePickerTo.Focus();
                    }
                }
                
            }
            return dfl;
        }

        /// <summary>
        /// Cancel Button Click event method.
        /// </summary>
        /// <param name="sender">sender object as parameter.</param>
        /// <param name="e">RoutedEventArgs as parameter.</param>
        private void _CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Disable all the buttons
        /// </summary>
        private void disableAllButtons()
        {
            // Disables the whole parent element rather than single buttons, so the date pickers
            // are locked as well.
            this.ParentWindow.IsEnabled = false;
        }

        /// <summary>
        /// Enabling all the buttons
        /// </summary>
        private void enableAllButtons()
        {
            this.ParentWindow.IsEnabled = true;
        }

        /// <summary>
        /// Gotfocus method event
        /// </summary>
        /// <param name="sender">sender object as parameter.</param>
        /// <param name="e">RoutedEventArgs as parameter.</param>
        private void dateTimePicker_GotFocus(object sender, RoutedEventArgs e)
        {            
            // Raises the window's own focus handling before the calendar is opened.
            base.OnGotFocus(e);
            //Open Your Desired CalendarView Button Programatically
            if (isCalendarOpen == false)
            {                
                // Opens the From picker's calendar only when no calendar is open. Without the
                // flag, the calendar could open again while it is already showing.
                this.dateTimePickerFrom.IsDropDownOpen = true;
            }
        }

        private void dateTimePicker_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);

            if (isCalendarOpen == false)
            {                
                this.dateTimePickerFrom.IsDropDownOpen = true;
            }
        }

        private void dateTimePicker_CalendarOpened(object sender, RoutedEventArgs e)
        {
            //Calendar is now opened and open flag is set to true
            isCalendarOpen = true;
        }

        private void dateTimePicker_CalendarClosed(object sender, RoutedEventArgs e)
        {
            //Calendar is now closed and open flag is set to false
            isCalendarOpen = false;            
            // Clearing keyboard focus means the next click on a picker raises the focus events
            // again, which reopens its calendar.
            Keyboard.ClearFocus();
        }

        private void dateTimePickerTo_GotFocus(object sender, RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            //Open Your Desired CalendarView Button Programatically
            if (isCalendarOpen == false)
            {                
                // Same flag check as the From picker, but this handler opens the To picker's
                // calendar.
                this.dateTimePickerTo.IsDropDownOpen = true;
            }
        }

        private void dateTimePickerTo_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);

            if (isCalendarOpen == false)
            {
                this.dateTimePickerTo.IsDropDownOpen = true;
            }
        }

        #endregion
    }
}
