/*
 * Builds a report of one shift's sale orders over a date range and either prints it or opens it in
 * a view window. Start and end dates come from two calendar dialogs. When a dialog closes, its
 * content is parsed into an offset field and shown as dd/MM/yyyy text. getOrdersList checks the
 * date texts and the shift choice, then compares the stored offsets. It then queries each day for
 * the chosen shift on the calling thread. Print and View go on only when that call has left a
 * non-empty list in the field.
 */
using MaterialDesignThemes.Wpf;

using POS.Model;
using POS.PrintingSvc;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Globalization;

namespace POS.ReportingSvc
{
    /// <summary>
    /// Interaction logic for ShiftItemWiseDSaleReportWindow.xaml
    /// </summary>
    public partial class ShiftItemWiseDSaleReportWindow : Window
    {
        #region "Global Variables"

        /// <summary>
        /// Assigned only when a query finds orders. Print clears it afterwards, so a later run with
        /// no data sees an empty list, not the last report.
        /// </summary>
        private List<POSSaleOrder> dfl { get; set; }

        /// <summary>
        /// Set only when a calendar dialog closes, and compared in getOrdersList instead of the
        /// text boxes.
        /// </summary>
        private DateTimeOffset startDateOffsetValue;

        private DateTimeOffset endDateOffsetValue;

        /// <summary>
        /// Seeds the dialog with today's date in month-first form. The closing handler later reads
        /// DlContent with the invariant culture, which also reads month first.
        /// </summary>
        private DialogBox startDateObj = new DialogBox() { DlContent = DateTime.Now.ToString("MM/dd/yyyy") + " 12:00 AM"};

        private DialogBox endDateObj = new DialogBox() { DlContent = DateTime.Now.ToString("MM/dd/yyyy") + " 12:00 AM" };


        #endregion

        #region "Constructors"

        public ShiftItemWiseDSaleReportWindow()
        {
            this.InitializeComponent();
            new CommonUE().ApplyImgIcon(this);
            Shifts.ItemsSource = new ListsForCb().ShiftsDefaultList();
            Shifts.SelectedIndex = 0;
        }
        #endregion

        #region "Events"
        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            this.enableAllButtons();
        }

        private void _PrintBtn_Click(object sender, RoutedEventArgs e)
        {
            this.getOrdersList();
            if (this.dfl != null && this.dfl.Count > 0)
            {
                new ItemWiseReportPrinting().PrintReport(this.dfl, "Date Wise", "Shift",
                    " Shift ", Shifts.Text, ReportStartDate.Text, ReportEndDate.Text, false);
                this.dfl.Clear();
            }
        }

        private void _ViewBtn_Click(object sender, RoutedEventArgs e)
        {
            this.getOrdersList();
            if (this.dfl != null && this.dfl.Count > 0)
            {
                this.Close();
                ViewItemWiseReportWindow vOrderReportWindow = new ViewItemWiseReportWindow(this.dfl, "Date Wise",
                    "Shift", " Shift ", Shifts.Text, ReportStartDate.Text, ReportEndDate.Text, false);
                vOrderReportWindow.ShowDialog();
            }
        }

        private void getOrdersList()
        {
            if (string.IsNullOrEmpty(this.ReportStartDate.Text))
            {
                this.disableAllButtons();
                this.ReportStartDate.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a start Date of Report.", "ReportsErrorMsg");
            }
            else if (string.IsNullOrEmpty(this.ReportEndDate.Text))
            {
                this.disableAllButtons();
                this.ReportEndDate.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select an end Date of Report.", "ReportsErrorMsg");
            }
            else if (this.Shifts.Text.Equals("Select a Shift"))
            {
                this.ParentWindow.IsEnabled = false;
                this.Shifts.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a Shift.", "ReportsErrorMsg");
            }
            else if (endDateOffsetValue.ToUnixTimeMilliseconds() < startDateOffsetValue.ToUnixTimeMilliseconds())
            {
                this.disableAllButtons();
                this.ReportEndDate.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please set Report End Date greater than Report Starting Date.", "ReportsErrorMsg");
            }
            else
            {
                List<POSSaleOrder> dfl = new List<POSSaleOrder>();
                foreach (string date in new CommonUE().GetDateListBtwRange(startDateOffsetValue, endDateOffsetValue))
                {
                    // Each day is queried with the same date as both range ends, plus the selected
                    // shift value. The loop runs on the UI thread, so the window does not respond
                    // until every day is done.
                    dfl.AddRange(new SalesM().SelectShiftOrdersOnlyDateWise(date, date, Shifts.SelectedValue.ToString()));
                }
                if (dfl.Count > 0)
                {
                    this.dfl = dfl;
                }
                else
                {
                    this.disableAllButtons();
                    this.ReportEndDate.Focus();
                    DialogBox.ShowMDDialogBox("Error Message", "No Any Data Found.", "ReportsErrorMsg");
                }
            }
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
        /// Disables the parent while the calendar dialog is open. StartDateCalendar_DialogClosing
        /// enables it again.
        /// </summary>
        private void _setReportStartDate_Click(object sender, RoutedEventArgs e)
        {
            this.disableAllButtons();
            DialogBox.ShowMDDialogBox(this.startDateObj, "startDateCalendar");
        }

        private void _setReportEndDate_Click(object sender, RoutedEventArgs e)
        {
            this.disableAllButtons();
            DialogBox.ShowMDDialogBox(this.endDateObj, "endDateCalendar");
        }

        /// <summary>
        /// Disable all the buttons
        /// </summary>
        private void disableAllButtons()
        {
            this.ParentWindow.IsEnabled = false;
        }

        /// <summary>
        /// Enabling all the buttons
        /// </summary>
        private void enableAllButtons()
        {
            this.ParentWindow.IsEnabled = true;
        }

        private void EndDateCalendar_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            // Parses whatever the dialog left in DlContent with the invariant culture and stores
            // the result for the range check. The text box gets the day-first display form.
            this.endDateOffsetValue = DateTimeOffset.Parse(endDateObj.DlContent, CultureInfo.InvariantCulture);
            this.ReportEndDate.Text = endDateOffsetValue.ToString("dd/MM/yyyy");
            this.enableAllButtons();
        }

        private void StartDateCalendar_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            this.startDateOffsetValue = DateTimeOffset.Parse(startDateObj.DlContent, CultureInfo.InvariantCulture);
            this.ReportStartDate.Text = startDateOffsetValue.ToString("dd/MM/yyyy");
            this.enableAllButtons();
        }
        #endregion
    }
}
