/*
 * Shows a summary of one purchase order and lets permitted users open it in the purchase order
 * editor. As with the other single-record views, the constructor defers loading through the
 * Dispatcher so RecordId can be set first. The order is fetched once into sr, and that same object
 * feeds both the labels and the edit button.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using POS.Model;

namespace POS.Views
{
    /// <summary>
    /// Interaction logic for SinglePurchaseOrderRecord.xaml
    /// </summary>
    public partial class SinglePurchaseOrderRecord : UserControl
    {
        /// <summary>
        /// A public field rather than a property. It must hold the order ID before the queued load
        /// runs.
        /// </summary>
        public int RecordId;

        PurchaseOrder sr = new PurchaseOrder();
        public SinglePurchaseOrderRecord()
        {
            InitializeComponent();

            Dispatcher.BeginInvoke(new Action(() =>
            {

                sr = new PurchaseOrdersM().SelectSingleFullDetailRecord(RecordId, "");

                _PurchaseOrderId.Text = sr.ID;
                // The short header keeps at most 20 characters: a 25-character name shows its
                // first 20, and a 20-character name is shown whole. Fullname below always shows
                // the complete name.
                PurchaseOrderFName.Text = sr.PoName.Length > 20 ? sr.PoName.Substring(0, 20) : sr.PoName;
                Fullname.Text = sr.PoName;
                Fullname.ToolTip = Fullname.Text;
                VendorName.Text = sr.VendorName;
                VendorName.ToolTip = sr.VendorName;

                // The flag is a string compared case-sensitively with "True", so "true" or any
                // other value shows the not-paid text.
                PaymentStatus.Text = sr.IsPaymentPaidFully.Equals("True") ? "All Payments Paid" : "All Payments Not Paid";
                PaymentStatus.ToolTip = PaymentStatus.Text;
                ReceivingStatus.Text = sr.IsReceivedItemsCompletely.Equals("True") ? "All Items Received" : "All Items Not Received";
                ReceivingStatus.ToolTip = ReceivingStatus.Text;

                // The line items are bound straight from the loaded order, so the list shows the
                // model objects and not copies of them.
                ListViewDetails.ItemsSource = sr.ProductsList;


            }), null);
        }

        private void _editPurchaseOrder_Click(object sender, RoutedEventArgs e)
        {
            var up = new UsersM();
            var gcpr = up.GetCurrentUserPermissions();

            if (gcpr.EditPermissionForPurchaseOrder)
            {

                // Reuses the order loaded for display; only its ID is passed to the editor, which
                // is expected to do its own loading.
                var po = sr;

                if (po !=null)
                {
                    PurchaseOrderWindow db = new PurchaseOrderWindow(Convert.ToInt32(po.ID));
                    db.ShowDialog();
                }
                else
                {
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to edit record of selected employee.", "Dashboard");
                }
            }
            else
                DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "Dashboard");
        }
    }
}
