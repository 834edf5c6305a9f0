/*
 * Produces the Z2 report for the month that contains the current sale date, optionally narrowed by
 * the payment method and order type chosen in two combo boxes. The constructor fills those boxes
 * and reads the sale date into _sDate. Print and View dim ParentWindow, collect the month's orders
 * day by day through getOrdersList, and build a description from the chosen filters. They pass all
 * of this, with the cash-summary checkbox state, to ItemWiseReportPrinting or
 * ViewItemWiseReportWindow. After a print or view with results, the window closes.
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
    /// Interaction logic for ZTwoOrMonthlyByPMnOTSaleEndReportWindow.xaml
    /// </summary>
    public partial class ZTwoOrMonthlyByPMnOTSaleEndReportWindow : Window {

        private DateTime _sDate;
        List<POSSaleOrder> dfl { get; set; }

        /// <summary>
        /// Month bounds, written by getOrdersList inside its worker task and read only there.
        /// </summary>
        private DateTimeOffset startDateTimeOffsetValue;
        private DateTimeOffset endDateTimeOffsetValue;

        public ZTwoOrMonthlyByPMnOTSaleEndReportWindow() {
            InitializeComponent();

            CommonUE mCUE = new CommonUE();
            mCUE.ApplyImgIcon(this);

            ListsForCb mListsForCb = new ListsForCb();

            OrderType.ItemsSource = mListsForCb.OrderTypesDefaultList();
            // getOrdersList treats a SelectedValue of "-1" as no filter, and the report
            // description treats the placeholder captions as no choice.
            OrderType.SelectedIndex = 0;

            PaymentMethod.ItemsSource = mListsForCb.PaymentMethodsDefaultList();
            PaymentMethod.SelectedIndex = 0;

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
                // reportDesc joins both chosen captions with a comma, or gives just the one
                // chosen, or is empty when both boxes show their placeholders; for example,
                // payment method Card with order type Takeaway gives "Card, Takeaway".
                string reportDesc = PaymentMethod.Text != "Select a Payment Method" && OrderType.Text != "Select an Order Type" ? PaymentMethod.Text + ", " + OrderType.Text : ((PaymentMethod.Text != "Select a Payment Method" ? PaymentMethod.Text : "") + (OrderType.Text != "Select an Order Type" ? OrderType.Text : ""));
                ItemWiseReportPrinting mItemWiseReportPrinting = new ItemWiseReportPrinting();
                // When the cash-summary box is checked, the header label and value are filled and
                // the final flag is true. The range runs from day 01 to DaysInMonth of the sale
                // month, so a February in a leap year ends on day 29.
                mItemWiseReportPrinting.PrintReport(this.dfl, "Z2", reportDesc, cashReportPermission.IsChecked == true ? "Report Type" : "", cashReportPermission.IsChecked == true ? "Cash Summary Only" : "", "01" + _sDate.ToString("/MM/yyyy"), DateTime.DaysInMonth(Convert.ToInt32(_sDate.ToString("yyyy")), Convert.ToInt32(_sDate.ToString("MM"))).ToString() + _sDate.ToString("/MM/yyyy"), cashReportPermission.IsChecked == true);

                this.dfl.Clear();

                this.Close();
            }

        }

        private async void _ViewBtn_Click(object sender, RoutedEventArgs e) {
            disableAllButtons();

            progIndc.Visibility = Visibility.Visible;
            dfl = await getOrdersList();
            enableAllButtons();
            progIndc.Visibility = Visibility.Hidden;

            if (this.dfl != null && this.dfl.Count > 0) {
                string reportDesc = PaymentMethod.Text != "Select a Payment Method" && OrderType.Text != "Select an Order Type" ? PaymentMethod.Text + ", " + OrderType.Text : ((PaymentMethod.Text != "Select a Payment Method" ? PaymentMethod.Text : "") + (OrderType.Text != "Select an Order Type" ? OrderType.Text : ""));
                // The window closes before the modal report window opens, so only the report stays
                // on screen.
                this.Close();

                ViewItemWiseReportWindow mViewItemWiseReportWindow = new ViewItemWiseReportWindow(this.dfl, "Z2", reportDesc, cashReportPermission.IsChecked == true ? "Report Type" : "", cashReportPermission.IsChecked == true ? "Cash Summary Only" : "", "01" + _sDate.ToString("/MM/yyyy"), DateTime.DaysInMonth(Convert.ToInt32(_sDate.ToString("yyyy")), Convert.ToInt32(_sDate.ToString("MM"))).ToString() + _sDate.ToString("/MM/yyyy"), cashReportPermission.IsChecked == true);
                mViewItemWiseReportWindow.ShowDialog();

            }
        }

        private async Task<List<POSSaleOrder>> getOrdersList() {
            List<POSSaleOrder> dfl = new List<POSSaleOrder>();
            // If either filter is set, the month goes through the filtered query; otherwise the
            // else branch uses the plain per-date query.
            if (OrderType.SelectedValue.ToString() != "-1" || PaymentMethod.SelectedValue.ToString() != "-1") {
                PaymentMethodsM mPaymentMethodsM = new PaymentMethodsM();
                // The combo box values and the payment method record are read here, on the UI
                // thread, because WPF controls can only be accessed from their owning thread and
                // not from inside Task.Run.
                PaymentMethod pm = mPaymentMethodsM.SelectSingleRecord(Convert.ToInt32(PaymentMethod.SelectedValue));

                string ot = OrderType.SelectedValue.ToString();
                await Task.Run(() => {
                    startDateTimeOffsetValue = DateTimeOffset.ParseExact("01/" + _sDate.ToString("MM/yyyy"), "dd/MM/yyyy", null);
                    endDateTimeOffsetValue = DateTimeOffset.ParseExact(DateTime.DaysInMonth(_sDate.Year, _sDate.Month).ToString() + "/" + _sDate.ToString("MM/yyyy"), "dd/MM/yyyy", null);

                    dfl = new List<POSSaleOrder>();
                    CommonUE mCUE = new CommonUE();
                    List<string> allDates = mCUE.GetDateListBtwRange(startDateTimeOffsetValue, endDateTimeOffsetValue);
                    foreach (string date in allDates) {
                        SalesM mSalesM = new SalesM();
                        // A payment method with a non-zero SplitFrom is queried under that
                        // SplitFrom ID, otherwise under its own ID, with SplitWith as the next
                        // argument; a null pm sends "0" for both. Each day's orders are appended
                        // in the order GetDateListBtwRange lists the days.
                        List<POSSaleOrder> tDfl = mSalesM.SelectOrdersOnlyMonthWiseOrPMWiseOrOTWise(ot, (pm != null ? (pm.SplitFrom == 0 ? pm.ID.ToString() : pm.SplitFrom.ToString()) : "0"), (pm != null ? pm.SplitWith.ToString() : "0"), date);
                        dfl.AddRange(tDfl);
                    }
                });

                if (dfl.Count > 0) {
                    this.dfl = dfl;
                }
                else {
                    // When the month has no matching orders, ParentWindow is disabled while the
                    // CZTwoReportsErrorMsg dialog shows.
                    disableAllButtons();
                    DialogBox.ShowMDDialogBox("Error Message", "No Any Data Found.", "CZTwoReportsErrorMsg");
                }
            }
            else {
                // This is the same month walk as above, without payment method or order type
                // filtering.
                await Task.Run(() => {
                    startDateTimeOffsetValue = DateTimeOffset.ParseExact("01/" + _sDate.ToString("MM/yyyy"), "dd/MM/yyyy", null);
                    endDateTimeOffsetValue = DateTimeOffset.ParseExact(DateTime.DaysInMonth(_sDate.Year, _sDate.Month).ToString() + "/" + _sDate.ToString("MM/yyyy"), "dd/MM/yyyy", null);

                    dfl = new List<POSSaleOrder>();
                    CommonUE mCUE = new CommonUE();
                    List<string> allDates = mCUE.GetDateListBtwRange(startDateTimeOffsetValue, endDateTimeOffsetValue);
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
                    disableAllButtons();
                    DialogBox.ShowMDDialogBox("Error Message", "No Any Data Found.", "CZTwoReportsErrorMsg");
                }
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
