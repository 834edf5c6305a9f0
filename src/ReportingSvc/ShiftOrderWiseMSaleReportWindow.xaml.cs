/*
 * Builds a monthly, shift-filtered order report over whole months, then prints it or opens it in a
 * viewer window. Both buttons call getOrdersList. It validates the month, year and shift boxes and
 * parses a day-first span from the first of the from month to the last of the to month. It then
 * gathers the shift's orders with one query per day. Found orders go into dfl, and fromDate and
 * toDate are rewritten as month-year header labels. Error dialogs disable ParentWindow, and
 * DialogHost_DialogClosing enables it again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using POS.Model;
using POS.PrintingSvc;
using MaterialDesignThemes.Wpf;
using DateTimeOffset = System.DateTimeOffset;

namespace POS.ReportingSvc
{
    /// <summary>
    /// Interaction logic for ShiftOrderWiseMSaleReportWindow.xaml
    /// </summary>
    public partial class ShiftOrderWiseMSaleReportWindow : Window
    {
        /// <summary>
        /// Span ends filled by getOrdersList from the day-first strings and used for the order
        /// check and for listing the days.
        /// </summary>
        DateTimeOffset startDateTimeOffsetValue;
        DateTimeOffset endDateTimeOffsetValue;
        public ShiftOrderWiseMSaleReportWindow()
        {
            InitializeComponent();
            new CommonUE().ApplyImgIcon(this);
            //*months list create
            fromMonth.ItemsSource = new ListsForCb().MonthsDefaultList("Select a From Month");
            fromYear.ItemsSource = new ListsForCb().YearsDefaultList("Select a From Year");
            toMonth.ItemsSource = new ListsForCb().MonthsDefaultList("Select a To Month");
            toYear.ItemsSource = new ListsForCb().YearsDefaultList("Select a To Year");
            Shifts.ItemsSource = new ListsForCb().ShiftsDefaultList();
            // The first entry of every list is shown at start, and getOrdersList rejects any box
            // whose text still equals its placeholder.
            fromMonth.SelectedIndex = 0;
            fromYear.SelectedIndex = 0;
            toMonth.SelectedIndex = 0;
            toYear.SelectedIndex = 0;
            Shifts.SelectedIndex = 0;
        }
        private void _WinBtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void DialogHost_DialogClosing(object sender, MaterialDesignThemes.Wpf.DialogClosingEventArgs eventArgs)
        {
            ParentWindow.IsEnabled = true;
        }
        /// <summary>
        /// Result of the last getOrdersList that found orders; a failed check or an empty result
        /// leaves it as it was.
        /// </summary>
        List<POSSaleOrder> dfl { get; set; }

        private void _PrintBtn_Click(object sender, RoutedEventArgs e)
        {
            getOrdersList();
            if (dfl != null && dfl.Count > 0)
            {
                // fromDate and toDate carry the month-year labels here, not the parse strings.
                new OrderWiseReportPrinting().PrintReport(dfl, "Monthly", "Shift Wise", " Shift ", Shifts.Text, fromDate, toDate);
                // Emptied so that a later click whose checks fail sees Count 0 and prints nothing.
                dfl.Clear();
            }
        }

        private void _ViewBtn_Click(object sender, RoutedEventArgs e)
        {
            getOrdersList();
            if (dfl != null && dfl.Count > 0)
            {
                this.Close();
                // This window is already closed when the viewer opens modally with the same orders
                // and labels.
                ViewOrderWiseReportWindow viewOrderWiseReportWindow = new ViewOrderWiseReportWindow(dfl, "Monthly", "Shift Wise", " Shift ", Shifts.Text, fromDate, toDate);
                viewOrderWiseReportWindow.ShowDialog();
            }
        }
        /// <summary>
        /// First day-first parse text, then month text, a hyphen and year once data is found.
        /// </summary>
        private string fromDate { get; set; }
        private string toDate { get; set; }
        /// <summary>
        /// The first box left at its placeholder, in the order from month, from year, to month, to
        /// year, shift, ends the method with focus and an error dialog.
        /// </summary>
        private void getOrdersList()
        {
            if (fromMonth.Text.Equals("Select a From Month"))
            {
                ParentWindow.IsEnabled = false;
                fromMonth.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a from Month.", "ReportsErrorMsg");
                return;
            }
            else if (fromYear.Text.Equals("Select a From Year"))
            {
                ParentWindow.IsEnabled = false;
                fromYear.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a from Year.", "ReportsErrorMsg");
                return;
            }
            else if (toMonth.Text.Equals("Select a To Month"))
            {
                ParentWindow.IsEnabled = false;
                toMonth.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a to Month.", "ReportsErrorMsg");
                return;
            }
            else if (toYear.Text.Equals("Select a To Year"))
            {
                ParentWindow.IsEnabled = false;
                toYear.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a to Year.", "ReportsErrorMsg");
                return;
            }
            else if (Shifts.Text.Equals("Select a Shift"))
            {
                ParentWindow.IsEnabled = false;
                Shifts.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a Shift.", "ReportsErrorMsg");
                return;
            }
            else
            {
                // The span covers whole months, from day 01 of the from month to DaysInMonth of
                // the to month. For example, to month 4 of any year gives 30. The strings are read
                // day first.
                fromDate = "01/" + fromMonth.SelectedValue + "/" + fromYear.SelectedValue;
                toDate = DateTime.DaysInMonth(Convert.ToInt32(toYear.SelectedValue), Convert.ToInt32(toMonth.SelectedValue)) + "/" + toMonth.SelectedValue + "/" + toYear.SelectedValue;
                // ParseExact throws FormatException unless the month text has two digits and the
                // year four. DaysInMonth always gives a two-digit day.
                startDateTimeOffsetValue = DateTimeOffset.ParseExact(fromDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                endDateTimeOffsetValue = DateTimeOffset.ParseExact(toDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                // The same month passes. From month 6 of 2023 to month 2 of 2023 gives end
                // 28/02/2023, which is before start 01/06/2023, so the error shows.
                if (endDateTimeOffsetValue.ToUnixTimeMilliseconds() < startDateTimeOffsetValue.ToUnixTimeMilliseconds())
                {
                    ParentWindow.IsEnabled = false;
                    toMonth.Focus();
                    DialogBox.ShowMDDialogBox("Error Message", "Please set End Month and Year greater than Starting Month and Year.", "ReportsErrorMsg");
                    return;
                }
                else
                {
                    // One query a day, with that day's dd/MM/yyyy text as both ends.
                    List<POSSaleOrder> dvList = new List<POSSaleOrder>();
                    foreach (string date in new CommonUE().GetDateListBtwRange(startDateTimeOffsetValue, endDateTimeOffsetValue))
                    {
                        // A new SalesM is made per day, and the shift's orders are appended in the
                        // order of the day list.
                        dvList.AddRange(new SalesM().SelectShiftOrdersOnlyDateWise(date, date, Shifts.SelectedValue.ToString()));
                    }
                    if (dvList.Count > 0)
                    {
                        fromDate = fromMonth.Text + "-" + fromYear.SelectedValue;
                        toDate = toMonth.Text + "-" + toYear.SelectedValue;
                        dfl = dvList;
                        return;
                    }
                    // Reached when every day's query came back empty. fromDate and toDate keep
                    // their parse text, and dfl is not assigned.
                    ParentWindow.IsEnabled = false;
                    toMonth.Focus();
                    DialogBox.ShowMDDialogBox("Error Message", "No Any Data Found.", "ReportsErrorMsg");
                }
            }
        }
    }

}
