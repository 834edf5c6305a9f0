/*
 * Produces the Z1 report from the orders of the current sale date, which the constructor reads
 * once from SalesM and keeps in _sDate. The Print and View handlers both dim ParentWindow and
 * fetch that day's orders through getOrdersList on a worker thread. The orders then either go to
 * ItemWiseReportPrinting or are shown in ViewItemWiseReportWindow after this window closes. The
 * dfl property holds the last fetched list between these steps.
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
    /// Interaction logic for ZOneOrDailySaleEndReportWindow.xaml
    /// </summary>
    public partial class ZOneOrDailySaleEndReportWindow : Window {

        /// <summary>
        /// Set only in the constructor, so every query and both report date strings use the sale
        /// date as it was when the window opened.
        /// </summary>
        private DateTime _sDate;
        List<POSSaleOrder> dfl { get; set; }

        public ZOneOrDailySaleEndReportWindow() {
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
                // The from and to dates are the same day, in the same dd/MM/yyyy form used for the
                // query.
                mItemWiseReportPrinting.PrintReport(this.dfl, "Z1", "", "", "", _sDate.ToString("dd/MM/yyyy"), _sDate.ToString("dd/MM/yyyy"));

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
                // This window closes before the report window opens modally, so only the report
                // stays on screen; dfl is still read from this instance.
                this.Close();

                ViewItemWiseReportWindow mViewItemWiseReportWindow = new ViewItemWiseReportWindow(this.dfl, "Z1", "", "", "", _sDate.ToString("dd/MM/yyyy"), _sDate.ToString("dd/MM/yyyy"));
                mViewItemWiseReportWindow.ShowDialog();

            }
        }

        private async Task<List<POSSaleOrder>> getOrdersList() {
            List<POSSaleOrder> dfl = null;
            // The query runs on a worker thread and fills the captured local, which is read only
            // after the await, back on the UI thread.
            await Task.Run(() => {
                SalesM mSalesM = new SalesM();
                dfl = mSalesM.SelectOrdersOnlyDateWiseStatic(_sDate.ToString("dd/MM/yyyy"));
            });

            if (dfl.Count > 0) {
                this.dfl = dfl;
            }
            else {
                // For a day with no orders, ParentWindow is disabled while the ZOneReportsErrorMsg
                // dialog shows; DialogHost_DialogClosing sets it back to enabled.
                disableAllButtons();
                DialogBox.ShowMDDialogBox("Error Message", "No Any Data Found.", "ZOneReportsErrorMsg");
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
