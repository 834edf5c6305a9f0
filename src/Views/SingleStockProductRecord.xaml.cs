/*
 * Shows one stock product in the dashboard side panel. A callback queued on the dispatcher loads
 * the record for RecordId and fills in the name, quantity, image and purchase-order list. The view
 * button opens the chosen purchase order in the same panel, but only if the current user may view
 * purchase orders.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace POS.Views
{
    /// <summary>
    /// Interaction logic for SingleStockProductRecord.xaml
    /// </summary>
    public partial class SingleStockProductRecord : UserControl
    {
        private Model.Stock s = new Model.Stock();
        public int RecordId;
        public SingleStockProductRecord()
        {
            InitializeComponent();
            // The load is queued rather than run inline so that it sees the RecordId set by the
            // caller's object initializer, which runs after this constructor returns; an inline
            // load would use 0.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                s = new Model.StocksM().SingleRecords(RecordId.ToString());
                _ProductId.Text = s.ProductId;
                // The short label keeps at most 12 characters (a 20-character name shows its first
                // 12), while the full name goes into Fullname and its tooltip.
                ProductName.Text = s.ProductName.Length > 12 ? s.ProductName.Substring(0, 12) : s.ProductName;
                Fullname.Text = s.ProductName;
                Fullname.ToolTip = s.ProductName;
                ProductQuantity.Text = s.QuantityInStock + " in Stock";
                ProductQuantity.ToolTip = s.QuantityInStock + " in Stock";
                ProfileImage.ImageSource = s.PImage;
                ListViewDetails.ItemsSource = s.PurchaseOrderList;
            }));
        }
        private void _viewSingleRecord_Click(object sender, RoutedEventArgs e)
        {
            if (new Model.UsersM().GetCurrentUserPermissions().ViewPermissionForPurchaseOrder)
            {
                // The order comes from the grid's selected row, so nothing happens when no row is
                // selected.
                Model.PurchaseOrder p = (Model.PurchaseOrder)ListViewDetails.SelectedItem;
                if (p != null)
                {
                    DashboardWindow d = Window.GetWindow(this) as DashboardWindow;
                    // Column 1 of the dashboard grid is widened to 450 pixels to hold the
                    // purchase-order view.
                    d.GridMain.ColumnDefinitions[1].Width = new GridLength(450, GridUnitType.Pixel);
                    var u = new SinglePurchaseOrderRecord()
                    {
                        RecordId = Convert.ToInt32(p.ID)
                    };
                    // The side panel shows whatever control is set as its DataContext.
                    d.MultiUsersControlsLoader1.DataContext = u;
                }
            }
            else { Model.DialogBox.ShowMDDialogBox("Error Message", new Model.CommonUE().accessErrorMsg, "Dashboard"); }
        }
    }
}
