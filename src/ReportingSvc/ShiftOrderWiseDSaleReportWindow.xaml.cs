/*
 * Builds a day-range, shift-filtered order report, taking its start and end dates from two
 * calendar dialogs, then prints it or opens it in a viewer. Each date button disables ParentWindow
 * and opens a dialog bound to a DialogBox object. When that dialog closes, its handler parses the
 * object's DlContent into an offset, shows it as dd/MM/yyyy in the matching text box and enables
 * ParentWindow again. The print and view buttons call getOrdersList, which checks both dates and
 * the shift, queries the shift's orders one day at a time and stores them in dfl.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using POS.Model;
using POS.PrintingSvc;
using MaterialDesignThemes.Wpf;
using DateTimeOffset = System.DateTimeOffset;
using System.Globalization;

namespace POS.ReportingSvc
{
    /// <summary>
    /// Interaction logic for ShiftOrderWiseDSaleReportWindow.xaml
    /// </summary>
    public partial class ShiftOrderWiseDSaleReportWindow : Window
    {
        /// <summary>
        /// Set only when a calendar dialog closes, and until then hold default(DateTimeOffset).
        /// getOrdersList compares them and builds its day list from them.
        /// </summary>
        DateTimeOffset startDateOffsetValue;
        DateTimeOffset endDateOffsetValue;
        public ShiftOrderWiseDSaleReportWindow()
        {
            InitializeComponent();
            new CommonUE().ApplyImgIcon(this);
            Shifts.ItemsSource = new ListsForCb().ShiftsDefaultList();
            // Index 0 shows the list's first entry, and getOrdersList stops while the shift text
            // equals "Select a Shift".
            Shifts.SelectedIndex = 0;
        }
        private void DialogHost_DialogClosing(object sender, MaterialDesignThemes.Wpf.DialogClosingEventArgs eventArgs)
        {
            enableAllButtons();
        }
        List<POSSaleOrder> dfl { get; set; }

        private void _PrintBtn_Click(object sender, RoutedEventArgs e)
        {
            getOrdersList();
            if (dfl != null && dfl.Count > 0)
            {
                // The report headers get the dd/MM/yyyy text shown in the two date boxes.
                new OrderWiseReportPrinting().PrintReport(dfl, "Date Wise", "Shift", " Shift ", Shifts.Text, ReportStartDate.Text, ReportEndDate.Text);
                // Clearing makes a later click print nothing if getOrdersList then fails a check,
                // since that leaves dfl as it was.
                dfl.Clear();
            }
        }

        private void _ViewBtn_Click(object sender, RoutedEventArgs e)
        {
            getOrdersList();
            if (dfl != null && dfl.Count > 0)
            {
                this.Close();
                ViewOrderWiseReportWindow viewOrderWiseReportWindow = new ViewOrderWiseReportWindow(dfl, "Date Wise", "Shift", " Shift ", Shifts.Text, ReportStartDate.Text, ReportEndDate.Text);
                viewOrderWiseReportWindow.ShowDialog();
            }
        }
        /// <summary>
        /// Checks run start date, end date, shift, then order. A failure focuses its control, shows
        /// an error dialog and returns without changing dfl. The date checks read only the box
        /// text, which this code assigns together with the offsets.
        /// </summary>
        private void getOrdersList()
        {
            if (string.IsNullOrEmpty(ReportStartDate.Text))
            {
                disableAllButtons();
                ReportStartDate.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a start Date of Report.", "ReportsErrorMsg");
                return;
            }
            else if (string.IsNullOrEmpty(ReportEndDate.Text))
            {
                disableAllButtons();
                ReportEndDate.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select an end Date of Report.", "ReportsErrorMsg");
                return;
            }
            else if (Shifts.Text.Equals("Select a Shift"))
            {
                ParentWindow.IsEnabled = false;
                Shifts.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a Shift.", "ReportsErrorMsg");
                return;
            }
            else if (endDateOffsetValue.ToUnixTimeMilliseconds() < startDateOffsetValue.ToUnixTimeMilliseconds())
            {
                disableAllButtons();
                ReportEndDate.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please set Report End Date greater than Report Starting Date.", "ReportsErrorMsg");
                return;
            }
            else
            {
                // One query a day, with that day's dd/MM/yyyy text as both ends.
                List<POSSaleOrder> dvList = new List<POSSaleOrder>();
                foreach (string date in new CommonUE().GetDateListBtwRange(startDateOffsetValue, endDateOffsetValue))
                {
                    // The day's text is passed as both ends, so each query covers one day of the
                    // chosen shift.
                    dvList.AddRange(new SalesM().SelectShiftOrdersOnlyDateWise(date, date, Shifts.SelectedValue.ToString()));
                }
                if (dvList.Count > 0)
                {
                    dfl = dvList;
                    return;
                }
                else
                {
                    disableAllButtons();
                    ReportEndDate.Focus();
                    DialogBox.ShowMDDialogBox("Error Message", "No Any Data Found.", "ReportsErrorMsg");
                }
            }
        }
        private void _CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Each calendar starts at today as month-first text at midnight. This is the form
        /// DateTimeOffset.Parse reads with the invariant culture when the dialog closes.
        /// </summary>
        DialogBox startDateObj = new DialogBox { DlContent = DateTime.Now.ToString("MM/dd/yyyy") + " 12:00 AM" };
        DialogBox endDateObj = new DialogBox { DlContent = DateTime.Now.ToString("MM/dd/yyyy") + " 12:00 AM" };
        private void _setReportStartDate_Click(object sender, RoutedEventArgs e)
        {
            disableAllButtons();
            DialogBox.ShowMDDialogBox(startDateObj, "startDateCalendar");
        }

        private void _setReportEndDate_Click(object sender, RoutedEventArgs e)
        {
            disableAllButtons();
            DialogBox.ShowMDDialogBox(endDateObj, "endDateCalendar");
        }
        /// <summary>
        /// Only ParentWindow is toggled. In WPF, disabling an element also disables its child
        /// elements while a dialog is open.
        /// </summary>
        void disableAllButtons()
        {
            ParentWindow.IsEnabled = false;
        }
        void enableAllButtons()
        {
            ParentWindow.IsEnabled = true;
        }

        private void EndDateCalendar_DialogClosing(object sender, MaterialDesignThemes.Wpf.DialogClosingEventArgs eventArgs)
        {
            // The invariant culture reads the text month first, so "03/04/2024 12:00 AM" becomes 4
            // March and shows as "04/03/2024". Text that is not a date makes Parse throw
            // FormatException.
            endDateOffsetValue = DateTimeOffset.Parse(endDateObj.DlContent, CultureInfo.InvariantCulture);
            ReportEndDate.Text = endDateOffsetValue.ToString("dd/MM/yyyy");
            enableAllButtons();
        }

        private void StartDateCalendar_DialogClosing(object sender, MaterialDesignThemes.Wpf.DialogClosingEventArgs eventArgs)
        {
            startDateOffsetValue = DateTimeOffset.Parse(startDateObj.DlContent, CultureInfo.InvariantCulture);
            ReportStartDate.Text = startDateOffsetValue.ToString("dd/MM/yyyy");
            enableAllButtons();
        }
    }

}
