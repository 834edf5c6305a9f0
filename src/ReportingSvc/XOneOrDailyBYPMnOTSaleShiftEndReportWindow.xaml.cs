/*
 * Builds the X1 report for the current sale date, optionally narrowed by an order type and a
 * payment method chosen in two combo boxes. Print and View both disable the window, fetch orders
 * on a worker thread through getOrdersList, then enable it again. Only a non-empty list goes on to
 * ItemWiseReportPrinting or to a modal ViewItemWiseReportWindow. The sale date is read once in the
 * constructor and sent as both start and end of the range, so the report covers one day. The
 * cash-summary checkbox decides the extra label pair and the last flag handed to the printer or
 * viewer.
 */
using POS.Model;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;

namespace POS.ReportingSvc
{
    /// <summary>
    /// Interaction logic for XOneOrDailyBYPMnOTSaleShiftEndReportWindow.xaml
    /// </summary>
    public partial class XOneOrDailyBYPMnOTSaleShiftEndReportWindow : Window
    {
        /// <summary>
        /// Last fetched orders; getOrdersList sets it when rows are found, and the click handlers
        /// set it again from that method's return value.
        /// </summary>
        List<POSSaleOrder> dfl { get; set; }
        DateTime _sDate;
        public XOneOrDailyBYPMnOTSaleShiftEndReportWindow()
        {
            InitializeComponent();
            new CommonUE().ApplyImgIcon(this);

            // Both boxes start on their first entry. getOrdersList treats the value "-1" as no
            // filter, and the handlers treat the "Select a ..." text as no filter.
            var dt = new ListsForCb();
            OrderType.ItemsSource = dt.OrderTypesDefaultList();
            OrderType.SelectedIndex = 0;
            PaymentMethod.ItemsSource = dt.PaymentMethodsDefaultList();
            PaymentMethod.SelectedIndex = 0;

            // Read once here; every later query and report heading uses this date.
            var sd = new SalesM().CurrentSaleDate();
            _sDate = Convert.ToDateTime(sd);
        }
        /// <summary>
        /// Enables the window again when a dialog in the host closes, such as the no-data message
        /// getOrdersList shows after disabling it.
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
                // Placeholder text means nothing was chosen, so that part becomes an empty string.
                var fpn = PaymentMethod.Text.Equals("Select a Payment Method") ? "" : PaymentMethod.Text;
                var otn = OrderType.Text.Equals("Select an Order Type") ? "" : OrderType.Text;
                // Filter caption. Both chosen gives, for example, "Cash, Dine In". One chosen
                // gives just that name, because the other part is empty. Neither chosen gives "".
                var pmot = !PaymentMethod.Text.Equals("Select a Payment Method") && !OrderType.Text.Equals("Select an Order Type") ? $"{PaymentMethod.Text}, {OrderType.Text}" : $"{fpn}{otn}";
                // The same day is sent as start and end. With the checkbox ticked, the "Report
                // Type"/"Cash Summary Only" pair and true are sent; unticked sends two empty
                // strings and false.
                new PrintingSvc.ItemWiseReportPrinting().PrintReport(dfl, "X1", pmot, cashReportPermission.IsChecked == true ? "Report Type" : "", cashReportPermission.IsChecked == true ? "Cash Summary Only" : "", _sDate.ToString("dd/MM/yyyy"), _sDate.ToString("dd/MM/yyyy"), cashReportPermission.IsChecked == true ? true : false);
                // The list is emptied after printing and the window closes.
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

                // This window closes before the viewer opens modally, and the list is handed over
                // without being cleared.
                Close();
                var _win = new ViewItemWiseReportWindow(dfl, "X1", pmot, cashReportPermission.IsChecked == true ? "Report Type" : "", cashReportPermission.IsChecked == true ? "Cash Summary Only" : "", _sDate.ToString("dd/MM/yyyy"), _sDate.ToString("dd/MM/yyyy"), cashReportPermission.IsChecked == true ? true : false);
                _win.ShowDialog();
            }
        }

        /// <summary>
        /// Returns the sale date's orders, filtered when either box holds a value other than "-1".
        /// An empty result shows the no-data dialog and is still returned, so callers skip printing
        /// and viewing. this.dfl changes only when rows are found.
        /// </summary>
        private async Task<List<POSSaleOrder>> getOrdersList()
        {
            List<POSSaleOrder> dfl = null;
            if ((OrderType.SelectedValue.ToString() != "-1") || PaymentMethod.SelectedValue.ToString() != "-1")
            {
                // Looks up the payment method by the selected id. If no record comes back, "0" is
                // sent for both payment ids.
                var pm = new PaymentMethodsM().SelectSingleRecord(Convert.ToInt32(PaymentMethod.SelectedValue));
                var ot = OrderType.SelectedValue.ToString();

                dfl = new List<POSSaleOrder>();
                // Queries off the UI thread. The first payment id is SplitFrom when it is
                // non-zero, else the record's ID, and SplitWith is the second. Example: SplitFrom
                // 3 with SplitWith 7 sends "3" and "7".
                await Task.Run(() => { dfl = new SalesM().SelectOrdersOnlyDateWiseOrPMWiseOrOTWise(ot, pm != null ? pm.SplitFrom == 0 ? pm.ID : pm.SplitFrom.ToString() : "0", pm != null ? pm.SplitWith.ToString() : "0", _sDate.ToString("dd/MM/yyyy"), _sDate.ToString("dd/MM/yyyy")); });
                if (dfl.Count > 0)
                {
                    this.dfl = dfl;
                }
                else
                {
                    // Disables the window while the no-data message is shown in the
                    // "CXOneReportsErrorMsg" host.
                    disableAllButtons();
                    DialogBox.ShowMDDialogBox("Error Message", "No Any Data Found.", "CXOneReportsErrorMsg");
                }
            }
            else
            {
                // No filter chosen, so the whole day's orders are fetched.
                dfl = new List<POSSaleOrder>();
                await Task.Run(() => { dfl = new SalesM().SelectOrdersOnlyDateWiseStatic(_sDate.ToString("dd/MM/yyyy")); });
                if (dfl.Count > 0)
                {
                    this.dfl = dfl;
                }
                else
                {
                    disableAllButtons();
                    DialogBox.ShowMDDialogBox("Error Message", "No Any Data Found.", "CXOneReportsErrorMsg");
                }
            }
            return dfl;
        }
        private void _CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Sets IsEnabled on ParentWindow, so every control inside it is disabled, not only
        /// buttons.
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
