/*
 * Shows record totals for premises, purchase orders, sales and stock, and opens the matching list
 * view when its entry is clicked. The constructor fills the four counters with unfiltered counts
 * and hides the premises, purchase and sale entries the user lacks view permission for. The stock
 * entry has no permission check here. Each click handler finds the hosting DashboardWindow, sets
 * its title text, collapses the second grid column and hands a new view to the dashboard's content
 * loader.
 */
using POS.Model;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace POS.Views
{
    public partial class InventoryC : UserControl
    {
        public InventoryC()
        {
            InitializeComponent();

            // An empty string passed as the filter counts every record; sales takes two filter
            // arguments, both passed empty.
            totalPremises.Text = new PremisesM().GetTotalNumberOfRecords("").ToString();
            totalPurchases.Text = new PurchaseOrdersM().GetTotalNumberOfRecords("").ToString();
            totalSales.Text = new SalesM().GetTotalNumberOfRecords("", "").ToString();
            totalStock.Text = new StocksM().GetTotalNumberOfRecords("").ToString();

            // Permissions are fetched separately for each check, each time with a fresh UsersM.
            if (!new UsersM().GetCurrentUserPermissions().ViewPermissionForPremises)
            {
                _Premises_MI_.Visibility = Visibility.Collapsed;
            }
            if (!new UsersM().GetCurrentUserPermissions().ViewPermissionForPurchaseOrder)
            {
                _Purchase_MI_.Visibility = Visibility.Collapsed;
            }
            if (!new UsersM().GetCurrentUserPermissions().ViewPermissionForPosSale)
            {
                _Sale_MI_.Visibility = Visibility.Collapsed;
            }
        }

        private void PremisesListItem_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The host window is cast with "as", so these handlers rely on the control sitting
            // inside a DashboardWindow.
            DashboardWindow dw = Window.GetWindow(this) as DashboardWindow;
            dw.DashboardCT.Text = "Premises";
            // Setting column 1 to zero pixels hides it while the chosen view is shown.
            dw.GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            Premises premises = new Premises();
            // The new view is handed over by setting it as the loader's DataContext.
            dw.MultiUsersControlsLoader.DataContext = premises;
        }

        private void PurchasesListItem_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DashboardWindow dw = Window.GetWindow(this) as DashboardWindow;
            dw.DashboardCT.Text = "Product's Purchases";
            dw.GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            PurchasedOrders purchaseWindow = new PurchasedOrders();
            // A new PurchasedOrders view is built on each click, so it starts from a fresh load
            // each time it opens.
            dw.MultiUsersControlsLoader.DataContext = purchaseWindow;
        }

        private void SalesListItem_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DashboardWindow dw = Window.GetWindow(this) as DashboardWindow;
            dw.DashboardCT.Text = "Product's Sales";
            dw.GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            SoldOrders soldWindow = new SoldOrders();
            // The sold orders view is attached the same way as the other entries.
            dw.MultiUsersControlsLoader.DataContext = soldWindow;
        }

        private void StockListItem_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DashboardWindow dw = Window.GetWindow(this) as DashboardWindow;
            dw.DashboardCT.Text = "Product's Stock";
            dw.GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            Stock stockWindow = new Stock();
            // Stock opens through the same steps, with no permission check in this control.
            dw.MultiUsersControlsLoader.DataContext = stockWindow;
        }
    }
}
