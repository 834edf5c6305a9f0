/*
 * Builds a monthly, shift-filtered sale report over a span of whole months, then prints it or
 * opens it in a viewer window. Both buttons first call getOrdersList. It checks the five combo
 * boxes and turns the month and year choices into start and end dates. It then queries the chosen
 * shift's orders one day at a time. On success it stores them in dfl and rewrites fromDate and
 * toDate as header labels. Each failed check disables ParentWindow and shows an error dialog, and
 * DialogHost_DialogClosing enables ParentWindow again once that dialog closes.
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
    /// Interaction logic for ShiftItemWiseMSaleReportWindow.xaml
    /// </summary>
    public partial class ShiftItemWiseMSaleReportWindow : Window
    {
        /// <summary>
        /// Parsed ends of the span, set in getOrdersList and used there only for the order check
        /// and the day list.
        /// </summary>
        DateTimeOffset startDateTimeOffsetValue;
        DateTimeOffset endDateTimeOffsetValue;
        public ShiftItemWiseMSaleReportWindow()
        {
            InitializeComponent();
            new CommonUE().ApplyImgIcon(this);
            //*months list create
            fromMonth.ItemsSource = new ListsForCb().MonthsDefaultList("Select a From Month");
            fromYear.ItemsSource = new ListsForCb().YearsDefaultList("Select a From Year");
            toMonth.ItemsSource = new ListsForCb().MonthsDefaultList("Select a To Month");
            toYear.ItemsSource = new ListsForCb().YearsDefaultList("Select a To Year");
            Shifts.ItemsSource = new ListsForCb().ShiftsDefaultList();
            // Index 0 shows each list's first entry, and getOrdersList will not go on while a
            // box's text still equals its placeholder string.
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
        /// Orders from the last successful getOrdersList. It is null until the first success and is
        /// not changed by a failed check or an empty result.
        /// </summary>
        List<POSSaleOrder> dfl { get; set; }

        private void _PrintBtn_Click(object sender, RoutedEventArgs e)
        {
            getOrdersList();
            if (dfl != null && dfl.Count > 0)
            {
                new ItemWiseReportPrinting().PrintReport(dfl, "Monthly", "Shift Wise", " Shift ", Shifts.Text, fromDate, toDate, false);
                // Emptying the list makes the Count check fail on a later click if getOrdersList
                // stops at a check, so these orders are not printed again.
                dfl.Clear();
            }
        }

        private void _ViewBtn_Click(object sender, RoutedEventArgs e)
        {
            getOrdersList();
            if (dfl != null && dfl.Count > 0)
            {
                this.Close();
                ViewItemWiseReportWindow viewItemWiseReportWindow = new ViewItemWiseReportWindow(dfl, "Monthly", "Shift Wise", " Shift ", Shifts.Text, fromDate, toDate, false);
                viewItemWiseReportWindow.ShowDialog();
            }
        }
        /// <summary>
        /// Day-first text while getOrdersList parses the span, replaced by month text, a hyphen and
        /// the year only once orders are found.
        /// </summary>
        private string fromDate { get; set; }
        private string toDate { get; set; }
        /// <summary>
        /// Checks run from month, from year, to month, to year, then shift. The first box still
        /// showing its placeholder gets focus and an error dialog, and the method returns without
        /// touching dfl.
        /// </summary>
        private void getOrdersList()
        {
            if (fromMonth.Text.Equals("Select a From Month"))
            {
                ParentWindow.IsEnabled = false;
                fromMonth.Focus();
                DialogBox.ShowMDDialogBox("Error Message","Please select a from Month.", "ReportsErrorMsg");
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
                // The range runs from the first day of the from month to the last day of the to
                // month. For example, to month 2 and year 2024 give DaysInMonth 29, so toDate is
                // "29/" + month + "/2024", read day first as the other monthly reports read them.
                fromDate = "01/" + fromMonth.SelectedValue + "/" + fromYear.SelectedValue;
                toDate = DateTime.DaysInMonth(Convert.ToInt32(toYear.SelectedValue), Convert.ToInt32(toMonth.SelectedValue)) + "/" + toMonth.SelectedValue + "/" + toYear.SelectedValue;
                // ParseExact with dd/MM/yyyy needs two-digit month text and a four-digit year, or
                // it throws FormatException. The day from DaysInMonth is 28 to 31, so it is
                // already two digits.
                startDateTimeOffsetValue = DateTimeOffset.ParseExact(fromDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                endDateTimeOffsetValue = DateTimeOffset.ParseExact(toDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                // Equal months pass. From month 3 of 2024 to month 1 of 2024 gives end 31/01/2024,
                // which is before start 01/03/2024, so the error shows.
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
                        // Shifts.SelectedValue picks the shift. Each day gets a new SalesM, and
                        // the results are appended in the order of the day list.
                        dvList.AddRange(new SalesM().SelectShiftOrdersOnlyDateWise(date, date, Shifts.SelectedValue.ToString()));
                    }
                    if (dvList.Count > 0)
                    {
                        // Only on this path do fromDate and toDate become the labels passed to the
                        // printer and the viewer.
                        fromDate = fromMonth.Text + "-" + fromYear.SelectedValue;
                        toDate = toMonth.Text + "-" + toYear.SelectedValue;
                        dfl = dvList;
                        return;
                    }
                    ParentWindow.IsEnabled = false;
                    toMonth.Focus();
                    DialogBox.ShowMDDialogBox("Error Message", "No Any Data Found.", "ReportsErrorMsg");
                }
            }
        }
    }

}
