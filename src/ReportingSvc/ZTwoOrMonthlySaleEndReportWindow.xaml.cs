/*
 * Produces the unfiltered Z2 report covering every day of the month that contains the current sale
 * date. The constructor reads that date into _sDate. Print and View dim ParentWindow and gather
 * orders day by day through getOrdersList. The orders are then either printed through
 * ItemWiseReportPrinting, or shown in ViewItemWiseReportWindow after this window closes, with a
 * range from day 01 to the month's last day.
 */
using POS.Model;
using POS.PrintingSvc;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace POS.ReportingSvc {
    /// <summary>
    /// Interaction logic for ZTwoOrMonthlySaleEndReportWindow.xaml
    /// </summary>
    public partial class ZTwoOrMonthlySaleEndReportWindow : Window {

        private DateTime _sDate;
        List<POSSaleOrder> dfl { get; set; }

        public ZTwoOrMonthlySaleEndReportWindow() {
            InitializeComponent();

            CommonUE mCUE = new CommonUE();
            mCUE.ApplyImgIcon(this);

            SalesM mSalesM = new SalesM();
            string sDate = mSalesM.CurrentSaleDate();
            _sDate = Convert.ToDateTime(sDate);
        }

        private void DialogHost_DialogClosing(object sender, MaterialDesignThemes.Wpf.DialogClosingEventArgs eventArgs) {
            enableAllButtons();
        }

        private async void _PrintBtn_Click(object sender, RoutedEventArgs e) {
            disableAllButtons();

            progIndc.Visibility = Visibility.Visible;
            dfl = await getOrdersList();
            enableAllButtons();
            progIndc.Visibility = Visibility.Hidden;

            if (this.dfl != null && this.dfl.Count > 0) {
                ItemWiseReportPrinting mItemWiseReportPrinting = new ItemWiseReportPrinting();
                // The end date is DaysInMonth of the sale month followed by /MM/yyyy, so a sale
                // date in a 30-day month gives 30/MM/yyyy. The list is emptied after the print
                // call returns.
                mItemWiseReportPrinting.PrintReport(this.dfl, "Z2", "", "", "", "01" + _sDate.ToString("/MM/yyyy"), DateTime.DaysInMonth(Convert.ToInt32(_sDate.ToString("yyyy")), Convert.ToInt32(_sDate.ToString("MM"))).ToString() + _sDate.ToString("/MM/yyyy"));

                this.dfl.Clear();
            }

        }

        private async void _ViewBtn_Click(object sender, RoutedEventArgs e) {
            disableAllButtons();

            progIndc.Visibility = Visibility.Visible;
            dfl = await getOrdersList();
            enableAllButtons();
            progIndc.Visibility = Visibility.Hidden;

            if (this.dfl != null && this.dfl.Count > 0) {
                // Closing first leaves only the modal report window on screen; dfl is still passed
                // from this instance.
                this.Close();

                ViewItemWiseReportWindow mViewItemWiseReportWindow = new ViewItemWiseReportWindow(this.dfl, "Z2", "", "", "", "01" + _sDate.ToString("/MM/yyyy"), DateTime.DaysInMonth(Convert.ToInt32(_sDate.ToString("yyyy")), Convert.ToInt32(_sDate.ToString("MM"))).ToString() + _sDate.ToString("/MM/yyyy"));
                mViewItemWiseReportWindow.ShowDialog();

            }
        }

        private async Task<List<POSSaleOrder>> getOrdersList() {
            List<POSSaleOrder> dfl = null;
            DateTimeOffset startDateTimeOffsetValue = new DateTimeOffset();
            DateTimeOffset endDateTimeOffsetValue = new DateTimeOffset();
            // Both bounds are built on the UI thread by formatting and reparsing with dd/MM/yyyy,
            // so start is day 01 and end is the last day of the sale month.
            startDateTimeOffsetValue = DateTimeOffset.ParseExact("01" + _sDate.ToString("/MM/yyyy"), "dd/MM/yyyy", null);
            endDateTimeOffsetValue = DateTimeOffset.ParseExact(DateTime.DaysInMonth(Convert.ToInt32(_sDate.ToString("yyyy")), Convert.ToInt32(_sDate.ToString("MM"))).ToString() + _sDate.ToString("/MM/yyyy"), "dd/MM/yyyy", null);

            dfl = new List<POSSaleOrder>();
            CommonUE mCUE = new CommonUE();
            // GetDateListBtwRange expands the two bounds into the date strings passed to
            // SelectOrdersOnlyDateWise.
            List<string> allDates = mCUE.GetDateListBtwRange(startDateTimeOffsetValue, endDateTimeOffsetValue);
            // Only the per-day queries run on the worker thread. The loop is sequential, so
            // AddRange on the captured list never runs concurrently, and the list is read only
            // after the await.
            await Task.Run(() => {
                foreach (string date in allDates) {
                    SalesM mSalesM = new SalesM();
                    List<POSSaleOrder> tDfl = mSalesM.SelectOrdersOnlyDateWise(date);
                    dfl.AddRange(tDfl);
                }
            });

            if (dfl.Count > 0) {
                this.dfl = dfl;
            }
            else {
                // When the whole month has no orders, ParentWindow is disabled while the
                // ZTwoReportsErrorMsg dialog shows; DialogHost_DialogClosing sets it back to
                // enabled.
                disableAllButtons();
                DialogBox.ShowMDDialogBox("Error Message", "No Any Data Found.", "ZTwoReportsErrorMsg");
            }

            return dfl;
        }

        private void _CancelBtn_Click(object sender, RoutedEventArgs e) {
            this.Close();
        }

        private void disableAllButtons() {
            ParentWindow.IsEnabled = false;
        }

        private void enableAllButtons() {
            ParentWindow.IsEnabled = true;
        }

    }
}
