/*
 * Builds the Z1 report for the current sale date, with an optional order-type and payment-method
 * filter taken from two combo boxes. The Print and View handlers disable the window, await
 * getOrdersList, which queries on a worker thread, and then enable the window again. A non-empty
 * result is either printed through ItemWiseReportPrinting, after which the window closes, or
 * handed to a modal ViewItemWiseReportWindow once this window has closed. The one sale date read
 * in the constructor is sent as both start and end of the range. The cash-summary checkbox decides
 * the extra label pair and the final flag.
 */
using POS.Model;
using POS.PrintingSvc;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;

namespace POS.ReportingSvc
{
    /// <summary>
    /// Interaction logic for ZOneOrDailyBYPMnOTSaleEndReportWindow.xaml
    /// </summary>
    public partial class ZOneOrDailyBYPMnOTSaleEndReportWindow : Window
    {
        #region Properties

        /// <summary>
        /// Last fetched orders; getOrdersList sets it on a non-empty result, and the handlers set
        /// it again from the return value.
        /// </summary>
        List<POSSaleOrder> dfl { get; set; }
        DateTime _sDate;
        #endregion
        public ZOneOrDailyBYPMnOTSaleEndReportWindow()
        {
            InitializeComponent();
            new CommonUE().ApplyImgIcon(this);

            // Both boxes start on their first entry. The value "-1" and the "Select a ..." text
            // are each read as no filter.
            var dt = new ListsForCb();
            OrderType.ItemsSource = dt.OrderTypesDefaultList();
            OrderType.SelectedIndex = 0;
            PaymentMethod.ItemsSource = dt.PaymentMethodsDefaultList();
            PaymentMethod.SelectedIndex = 0;

            // Read once; every query and report heading in this window uses it.
            var sd = new SalesM().CurrentSaleDate();
            _sDate = Convert.ToDateTime(sd);
        }
        /// <summary>
        /// Enables the window again when the no-data dialog, or any other in the host, closes.
        /// </summary>
        private void DialogHost_DialogClosing(object sender, MaterialDesignThemes.Wpf.DialogClosingEventArgs eventArgs)
        {
            enableAllButtons();
        }

        private async void _PrintBtn_Click(object sender, RoutedEventArgs e)
        {
            disableAllButtons();
            progIndc.Visibility = Visibility.Visible;
            dfl = await getOrdersList();
            enableAllButtons();
            progIndc.Visibility = Visibility.Hidden;
            if (dfl != null && dfl.Count > 0)
            {
                // An unchosen payment method or order type becomes an empty string.
                var fpn = PaymentMethod.Text.Equals("Select a Payment Method") ? "" : PaymentMethod.Text;
                var otn = OrderType.Text.Equals("Select an Order Type") ? "" : OrderType.Text;
                // Caption example: both chosen gives "Card, Takeaway"; only "Card" chosen gives
                // "Card"; neither gives "".
                var pmot = !PaymentMethod.Text.Equals("Select a Payment Method") && !OrderType.Text.Equals("Select an Order Type") ? $"{PaymentMethod.Text}, {OrderType.Text}" : $"{fpn}{otn}";
                // The single day is sent as start and end. A ticked checkbox sends the "Report
                // Type"/"Cash Summary Only" pair and true; an unticked one sends two empty strings
                // and false.
                new ItemWiseReportPrinting().PrintReport(dfl, "Z1", pmot, cashReportPermission.IsChecked == true ? "Report Type" : "", cashReportPermission.IsChecked == true ? "Cash Summary Only" : "", _sDate.ToString("dd/MM/yyyy"), _sDate.ToString("dd/MM/yyyy"), cashReportPermission.IsChecked == true ? true : false);
                // Empties the list after printing, then closes.
                dfl.Clear();
                Close();
            }
        }

        private async void _ViewBtn_Click(object sender, RoutedEventArgs e)
        {
            disableAllButtons();
            progIndc.Visibility = Visibility.Visible;
            dfl = await getOrdersList();
            enableAllButtons();
            progIndc.Visibility = Visibility.Hidden;
            if (dfl != null && dfl.Count > 0)
            {
                var fpn = PaymentMethod.Text.Equals("Select a Payment Method") ? "" : PaymentMethod.Text;
                var otn = OrderType.Text.Equals("Select an Order Type") ? "" : OrderType.Text;
                var pmot = !PaymentMethod.Text.Equals("Select a Payment Method") && !OrderType.Text.Equals("Select an Order Type") ? $"{PaymentMethod.Text}, {OrderType.Text}" : $"{fpn}{otn}";

                // Closes this window first, then the viewer opens modally with the list as
                // fetched.
                Close();
                var _win = new ViewItemWiseReportWindow(dfl, "Z1", pmot, cashReportPermission.IsChecked == true ? "Report Type" : "", cashReportPermission.IsChecked == true ? "Cash Summary Only" : "", _sDate.ToString("dd/MM/yyyy"), _sDate.ToString("dd/MM/yyyy"), cashReportPermission.IsChecked == true ? true : false);
                _win.ShowDialog();
            }
        }

        /// <summary>
        /// Fetches the sale date's orders, using the filtered query when either box is not "-1" and
        /// the whole-day query otherwise. An empty result shows the no-data dialog and is still
        /// returned, so the handlers stop. this.dfl changes only when rows exist.
        /// </summary>
        private async Task<List<POSSaleOrder>> getOrdersList()
        {
            List<POSSaleOrder> dfl = null;
            if ((OrderType.SelectedValue.ToString() != "-1") || PaymentMethod.SelectedValue.ToString() != "-1")
            {
                // A null record sends "0" for both payment ids.
                var pm = new PaymentMethodsM().SelectSingleRecord(Convert.ToInt32(PaymentMethod.SelectedValue));
                var ot = OrderType.SelectedValue.ToString();

                dfl = new List<POSSaleOrder>();
                // Runs off the UI thread. The first payment id is SplitFrom when non-zero,
                // otherwise ID, and the second is SplitWith. Example: SplitFrom 0, ID 5, SplitWith
                // 0 sends "5" and "0".
                await Task.Run(() => { dfl = new SalesM().SelectOrdersOnlyDateWiseOrPMWiseOrOTWise(ot, pm != null ? pm.SplitFrom == 0 ? pm.ID : pm.SplitFrom.ToString() : "0", pm != null ? pm.SplitWith.ToString() : "0", _sDate.ToString("dd/MM/yyyy"), _sDate.ToString("dd/MM/yyyy")); });
                if (dfl.Count > 0)
                {
                    this.dfl = dfl;
                }
                else
                {
                    // Disables the window while the no-data message appears in the
                    // "CZOneReportsErrorMsg" host.
                    disableAllButtons();
                    DialogBox.ShowMDDialogBox("Error Message", "No Any Data Found.", "CZOneReportsErrorMsg");
                }
            }
            else
            {
                // No filter chosen, so every order of the day is fetched.
                dfl = new List<POSSaleOrder>();
                await Task.Run(() => { dfl = new SalesM().SelectOrdersOnlyDateWiseStatic(_sDate.ToString("dd/MM/yyyy")); });
                if (dfl.Count > 0)
                {
                    this.dfl = dfl;
                }
                else
                {
                    disableAllButtons();
                    DialogBox.ShowMDDialogBox("Error Message", "No Any Data Found.", "CZOneReportsErrorMsg");
                }
            }
            return dfl;
        }
        private void _CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Acts on ParentWindow, so all its controls are disabled together, not just the buttons.
        /// </summary>
        void disableAllButtons()
        {
            ParentWindow.IsEnabled = false;
        }
        void enableAllButtons()
        {
            ParentWindow.IsEnabled = true;
        }
    }
}
