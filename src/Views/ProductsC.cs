/*
 * Shows a summary panel of product-related record counts and, on click, switches the dashboard to
 * the matching management view. The constructor fills each total text block from its model class,
 * then hides menu items the current user lacks view permission for. Every click handler follows
 * the same order: find the hosting DashboardWindow, set the dashboard title, collapse its second
 * grid column, then hand a freshly built view to MultiUsersControlsLoader through its DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Xceed.Wpf.Toolkit;
using POS.Model;
using log4net;
using Microsoft.Win32;

namespace POS.Views
{
    /// <summary>
    /// Interaction logic for ProductsC.xaml
    /// </summary>
    public partial class ProductsC : UserControl
    {
        /// <summary>
        /// Counts and permissions are read once here, so the totals and visible items stay as they
        /// were when the control was built until a new instance is created.
        /// </summary>
        public ProductsC()
        {
            InitializeComponent();

            // Each total is the model's count converted to text, so a count of 12 shows as "12" in
            // the text block.
            totalProducts.Text = new ProductsM().GetTotalNumberOfRecords("", 0, 0, "").ToString();
            totalCategories.Text = new ProductsCategoryM().GetTotalNumberOfProductCategories("", "").ToString();
            totalManufacturers.Text = new ManufacturersM().GetTotalNumberOfManufacturers("").ToString();
            totalUnits.Text = new UnitsM().GetTotalNumberOfRecords("").ToString();
            totalBrands.Text = new BrandsM().GetTotalNumberOfRecords("").ToString();
            totalTaxes.Text = new TaxesM().GetTotalNumberOfRecords("", null).ToString();
            totalCurrencies.Text = new CurrenciesM().GetTotalNumberOfRecords("").ToString();

            // Each check builds a new UsersM and reads the permissions again, so the current
            // user's permissions are fetched seven times per construction. An item is collapsed
            // only when its flag is false; otherwise its visibility is left as it is.
            if (new UsersM().GetCurrentUserPermissions().ViewPermissionForProduct == false)
            {
                _Products_MI_.Visibility = Visibility.Collapsed;
            }
            if (new UsersM().GetCurrentUserPermissions().ViewPermissionForProductCategory == false)
            {
                _Category_MI_.Visibility = Visibility.Collapsed;
            }
            if (new UsersM().GetCurrentUserPermissions().ViewPermissionForManufacturer == false)
            {
                _Manufacturer_MI_.Visibility = Visibility.Collapsed;
            }
            if (new UsersM().GetCurrentUserPermissions().ViewPermissionForUnit == false)
            {
                _Unit_MI_.Visibility = Visibility.Collapsed;
            }
            if (new UsersM().GetCurrentUserPermissions().ViewPermissionForBrand == false)
            {
                _Brand_MI_.Visibility = Visibility.Collapsed;
            }
            if (new UsersM().GetCurrentUserPermissions().ViewPermissionForTax == false)
            {
                _Tax_MI_.Visibility = Visibility.Collapsed;
            }
            if (new UsersM().GetCurrentUserPermissions().ViewPermissionForCurrency == false)
            {
                _Currency_MI_.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The other click handlers repeat these steps with a different title and view type.
        /// </summary>
        private void ProductsListItem_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The control must be hosted in a DashboardWindow. Window.GetWindow gives null outside
            // a window, and the as-cast gives null for any other window type, so the next line
            // would throw a NullReferenceException.
            var parentWindow = Window.GetWindow(this) as DashboardWindow;
            parentWindow.DashboardCT.Text = "Products";
            // Column index 1 is set to zero pixels so the content area gets the space; GridMain
            // needs at least two column definitions, or an ArgumentOutOfRangeException is thrown.
            parentWindow.GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);

            // A new view is built on every click, so nothing from an earlier visit carries over.
            Products PRO = new Products(0, 0);
            // Assigning DataContext replaces whatever view the loader held before; the previous
            // instance is no longer referenced from here.
            parentWindow.MultiUsersControlsLoader.DataContext = PRO;
        }

        private void ProdsCatsListItem_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var parentWindow = Window.GetWindow(this) as DashboardWindow;
            parentWindow.DashboardCT.Text = "Product's Categories";
            parentWindow.GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);

            ProductCategories PRODCAT = new ProductCategories();
            parentWindow.MultiUsersControlsLoader.DataContext = PRODCAT;
        }

        private void ProdsManusListItem_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var parentWindow = Window.GetWindow(this) as DashboardWindow;
            parentWindow.DashboardCT.Text = "Product's Manufacturers";
            parentWindow.GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);

            Manufacturers PRODMANU = new Manufacturers();
            parentWindow.MultiUsersControlsLoader.DataContext = PRODMANU;
        }

        private void ProdsUnitsListItem_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var parentWindow = Window.GetWindow(this) as DashboardWindow;
            parentWindow.DashboardCT.Text = "Product's Units";
            parentWindow.GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);

            Units PRODUNIT = new Units();
            parentWindow.MultiUsersControlsLoader.DataContext = PRODUNIT;
        }

        private void ProdsBrandsListItem_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var parentWindow = Window.GetWindow(this) as DashboardWindow;
            parentWindow.DashboardCT.Text = "Product's Brands";
            parentWindow.GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);

            Brands PRODBRAND = new Brands();
            parentWindow.MultiUsersControlsLoader.DataContext = PRODBRAND;
        }

        private void TaxesListItem_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var parentWindow = Window.GetWindow(this) as DashboardWindow;
            // Unlike most handlers, this title has no "Product's" prefix.
            parentWindow.DashboardCT.Text = "Taxes";
            parentWindow.GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);

            Taxes TAX = new Taxes();
            parentWindow.MultiUsersControlsLoader.DataContext = TAX;
        }

        private void CurrenciesListItem_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var parentWindow = Window.GetWindow(this) as DashboardWindow;
            parentWindow.DashboardCT.Text = "Product's Currencies";
            parentWindow.GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);

            Currencies PRODCURR = new Currencies();
            parentWindow.MultiUsersControlsLoader.DataContext = PRODCURR;
        }
    }
}
