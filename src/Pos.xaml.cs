/*
 * Runs the point-of-sale window. A cashier finds products by typed search, barcode or SKU, or by
 * paging through grids of category, sub-category and product tiles, then builds a cart in _ps_ and
 * pays for it. Every way of picking a product ends in CheckProductInStock and
 * AddProductToCartSubFunc. These add or merge cart lines, copy them to the optional
 * CustomerScreenWindow and call ChangeTotalPriceandItemsCount to redraw the totals. Paying steps
 * through a chain of modal windows, saves the order through SalesM, may submit it to the premises'
 * VMS, FBR or PRA invoice service, and then reaches the print step and a final balance message.
 * While a modal window or dialog is open, mainGrid is disabled; the DialogHost closing handlers
 * enable it again or move on to printing.
 */
using FontAwesome.WPF;
using MaterialDesignThemes.Wpf;
using POS.Model;
using POS.PrintingSvc;
using POS.ReportingSvc;
using POS.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace POS
{
    /// <summary>
    /// Interaction logic for Pos.xaml
    /// </summary>
    public partial class Pos : Window
    {
        /// <summary>
        /// Logger used when the pay flow and the FBR and PRA submissions fail; its name comes from
        /// reflection on the declaring type.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Search control used as the DataContext of productsSearchModule; the constructor and
        /// TextChanged look up its named text box, popup and results grid.
        /// </summary>
        SearchProductTextField sPTF = new SearchProductTextField();
        /// <summary>
        /// Search text box found inside sPTF. Its TextChanged starts the delayed search, and its
        /// KeyUp handles the Down and Escape keys.
        /// </summary>
        TextBox pSBBP = new TextBox();
        /// <summary>
        /// Popup that holds the search results; whether it is open decides which branch of
        /// TextChanged runs.
        /// </summary>
        Popup pSPopup = new Popup();
        /// <summary>
        /// Results grid inside the popup. It is non-null only while results are showing, and every
        /// handler that closes the popup sets it back to null, which PSBBP_KeyUp checks before it
        /// searches again.
        /// </summary>
        DataGrid pSDataGrid;
        /// <summary>
        /// Flag holding 0 or 1. It makes the first Up arrow that reaches row 0 from a lower row
        /// stay in the grid, so only a second Up at row 0 returns to the search box.
        /// </summary>
        int textFieldAndDGListBridge = 0;

        /// <summary>
        /// Page totals are doubles because they come from Math.Ceiling over a double division; the
        /// Next handlers compare the int current page against them.
        /// </summary>
        double TotalProductsPages;
        double TotalSubCategoriesPages;

        /// <summary>
        /// Tiles per page for both the products and sub-category grids: rows times columns minus
        /// one, because cell (0,0) holds the title tile.
        /// </summary>
        int RecordsToLoadOnPnSCPage;

        double TotalCategoriesPages;
        /// <summary>
        /// Number of category buttons per page, set from the width of the category strip in
        /// Window_SizeChanged.
        /// </summary>
        int RecordsToLoadOnCategoryPage;

        /// <summary>
        /// Category ID last chosen with a category button. It stays 0 until then, and
        /// Window_SizeChanged only redraws tiles when it is not 0.
        /// </summary>
        int categoryIdForProductsAndSubCategories;
        /// <summary>
        /// Sub-category ID used to filter products; 0 means all products of the category.
        /// </summary>
        int subCategoryIdForProducts;

        /// <summary>
        /// Grid sizes computed in Window_SizeChanged and reused by every paging and refresh
        /// handler, so pages keep the same shape until the next resize.
        /// </summary>
        int _productsGridRows;
        int _productsGridColumns;
        int _subCategoriesGridRows;
        int _subCategoriesGridColumns;

        /// <summary>
        /// Set to 1 once an order is paid and saved. Clearing the cart through
        /// _posCancelOrder_Click then leaves the customer screen showing the sale, until the print
        /// step or _cancelPrint_Click clears the screen and resets this to 0.
        /// </summary>
        int orderProcessConditionForCS = 0;

        /// <summary>
        /// Latest search results, keeping only products whose status is 'Active / Enable'.
        /// </summary>
        List<Product> pSlist = new List<Product>();

        int CurrentProductsPage = 1;
        int CurrentSubCategoriesPage = 1;
        /// <summary>
        /// Products on the current products page; setGridColumnsAndRows fills it and builds the
        /// tiles from it.
        /// </summary>
        List<Product> clist = new List<Product>();
        /// <summary>
        /// Sub-categories on the current page, keeping only those whose status is 'Active /
        /// Enable'.
        /// </summary>
        List<ProductSubCategory> scList = new List<ProductSubCategory>();
        /// <summary>
        /// Category loaded by CategoryButton_Click. Its button colors style the product and
        /// sub-category tiles, and its name appears in both title tiles.
        /// </summary>
        ProductCategory _ProductCategory;
        ProductSubCategory _ProductSubCategory;

        int CurrentCategoriesPage = 1;

        /// <summary>
        /// Delays the search until typing pauses; its Idled event runs the query.
        /// </summary>
        TextChangedAssistant TextInputChangedAssistant;

        /// <summary>
        /// Cart lines. This is a plain List bound as ItemsSource, so it raises no change
        /// notifications, and every change to it is followed by PosListViewDetails.Items.Refresh().
        /// </summary>
        List<PosSaleOrderProducts> _ps_ = new List<PosSaleOrderProducts>();
        
        /// <summary>
        /// Builds the window, connects the product search parts, fills the customer and table
        /// lists, shows the open sale date, loads the settings of the logged-in employee's premises
        /// and opens the customer screen when that setting is on.
        /// </summary>
        public Pos()
        {
            InitializeComponent();
            CommonUE commonUE = new CommonUE();
            commonUE.ApplyImgIcon(this);

            // Raising Click runs the same state toggle as pressing the button, icon change
            // included.
            this._MaxMinBtn.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));

            productsSearchModule.DataContext = sPTF;
            // FindName looks up names declared inside the search control, so these lookups give
            // null if those names change there.
            pSBBP = sPTF.FindName("productSearchParameters") as TextBox;
            pSBBP.TextChanged += PSBBP_TextChanged;
            pSBBP.KeyUp += PSBBP_KeyUp;
            pSPopup = sPTF.FindName("productSearchPopup") as Popup;
            productsCategories.Loaded += ProductsCategories_Loaded;

            // The list view shows _ps_ itself; the handlers below change _ps_ and then refresh the
            // view.
            PosListViewDetails.ItemsSource = _ps_;


            ListsForCb lfcb = new ListsForCb();
            this.ListOfCustomers.ItemsSource = lfcb.CutomersDefaultList();
            // Index 1 preselects the second entry of the default customer list.
            // ListOfCustomers_SelectionChanged stores the selection in CustomerIdOfPos, and
            // payment is refused while that is 0 or less.
            ListOfCustomers.SelectedIndex = 1;
            this.ListOfTables.ItemsSource = lfcb.TablesDefaultList();


            // The search runs only after typing pauses: each keystroke calls
            // TextInputChangedAssistant.TextChanged(), Idled fires afterwards, and 600 is the
            // delay value given to the constructor.
            TextInputChangedAssistant = new TextChangedAssistant(600);

            TextInputChangedAssistant.Idled += TextInputChangedAssistant_Idled;

            SalesM sM = new SalesM();
            // The displayed date is the opened sale day from SalesM, not the clock date. The pay
            // flow uses the same value for each order's _Date and inside its order number.
            DateTime openingDate = Convert.ToDateTime(sM.CurrentSaleDate());
            string settingPickerCloseDate = openingDate.ToString("dd MMMM yyyy");
            this.TimeAndDateForPos.Content = "Pos Sale Date : " + settingPickerCloseDate;

           

            ContactsM cM = new ContactsM();
            // EmployeeId is read from Application.Current.Properties. Its contact record gives the
            // premises whose settings this window uses.
            Contact singleContact = cM.SelectSingleContact(Convert.ToInt32(Application.Current.Properties["EmployeeId"]));

            SettingsM settingsM = new SettingsM();
            // _posSettings holds the string flags checked throughout: customer screen, quantity
            // dialog, print confirmation and receipt printing.
            _posSettings = settingsM.SelectSingleAppSetting(Convert.ToInt32(singleContact.PremisesId));


            // The flag must be exactly the string 'True'; any other value leaves the customer
            // screen off and CustomerScreenWindow null.
            if (_posSettings.EnablePOSWithCS.Equals("True"))
            {
                // While CustomerScreenWindow is not null, every cart change below is also sent to
                // it.
                CustomerScreenWindow = new CustomerScreenWindow(Convert.ToInt32(singleContact.PremisesId),_posSettings.CustomerScreenImgsDir);
                CustomerScreenWindow.Show();
            }

        }

        /// <summary>
        /// Runs the search and hides the spinner through the window's Dispatcher, so the controls
        /// are touched on the UI thread whichever thread raises Idled.
        /// </summary>
        private void TextInputChangedAssistant_Idled(object sender, EventArgs e)
        {
            this.Dispatcher.BeginInvoke((Action)(() =>
            {
                TextChanged();
                this.loadingIcon.Visibility = Visibility.Hidden;

            }));

        }
        private void ProductsCategories_Loaded(object sender, RoutedEventArgs e)
        {
         
        }

        private void Buttons_Loaded(object sender, RoutedEventArgs e)
        {
           
        }

        /// <summary>
        /// Key handling for the search box: Down moves into the results or reruns a search, and
        /// Escape closes the popup and keeps the focus in the box.
        /// </summary>
        private void PSBBP_KeyUp(object sender, KeyEventArgs e)
        {
            // Down arrow with results showing: row 0 is scrolled into view so its container
            // exists, then its first cell gets focus and row 0 is selected, which hands keyboard
            // control to the results grid.
            if (pSDataGrid != null && pSDataGrid.Items.Count > 0 && e.Key == Key.Down)
            {
                pSDataGrid.ScrollIntoView(pSDataGrid.Items[0]);
                // ContainerFromIndex gives null for rows that have not been generated yet, which
                // is why ScrollIntoView comes first and the cell presenter is checked for null.
                DataGridCellsPresenter productsCellPresenter = FindVisualChild<DataGridCellsPresenter>((DataGridRow)pSDataGrid.ItemContainerGenerator.ContainerFromIndex(0));
                if (productsCellPresenter != null)
                {
                    (productsCellPresenter.ItemContainerGenerator.ContainerFromIndex(0) as DataGridCell).Focus();
                    pSDataGrid.SelectedIndex = 0;
                }

            }
            else if (!String.IsNullOrEmpty(pSBBP.Text) && e.Key == Key.Down && !pSPopup.IsOpen && pSDataGrid == null)
            {
                TextChanged();
            }
            else if (e.Key == Key.Escape)
            {

                // Focusing PosSubGrid first lets PosSubGrid_GotFocus close the popup and drop
                // pSDataGrid; then the focus returns to the search box for new input.
                this.PosSubGrid.Focus();
                this.pSBBP.Focus();
            }
        }

        /// <summary>
        /// Depth-first search of the visual tree. Each child is tested before its own descendants,
        /// the first element of type T is returned, and null comes back when obj is null or nothing
        /// matches.
        /// </summary>
        static T FindVisualChild<T>(DependencyObject obj) where T : DependencyObject
        {
            if (obj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                    if (child != null && child is T)
                        return (T)child;

                    T childOfChild = FindVisualChild<T>(child);
                    if (childOfChild != null)
                        return childOfChild;
                }
            }
            return null;
        }

        /// <summary>
        /// Each keystroke shows the loading icon and restarts the idle wait; the query itself runs
        /// later in TextInputChangedAssistant_Idled.
        /// </summary>
        private void PSBBP_TextChanged(object sender, TextChangedEventArgs e)
        {
            loadingIcon.Visibility = Visibility.Visible;     
            TextInputChangedAssistant.TextChanged();
        
           
        }

        /// <summary>
        /// Covers three states. With text and the popup closed, it queries products and opens the
        /// popup only if any active ones come back. With text and the popup open, it rebinds the
        /// grid to the new results. With empty text, it closes the popup. A search that finds
        /// nothing leaves the popup and the previous results as they were.
        /// </summary>
        private void TextChanged()
        {

            if (!String.IsNullOrEmpty(pSBBP.Text) && !pSBBP.Text.Equals("") && !pSPopup.IsOpen)
            {
                // AllRecords gets the typed text as its search parameter, with zero and empty
                // values for the other filters. The results are narrowed to status 'Active /
                // Enable', so disabled products never reach the popup.
                pSlist = new ProductsM().AllRecords(0, 0, "", 0, 0, pSBBP.Text, "").Where(x => x._Status.Equals("Active / Enable")).ToList();

                if (pSlist.Count > 0)
                {
                    if (pSDataGrid != null)
                    {
                        // The previous grid's source is detached before the popup opens again with
                        // a new list.
                        pSDataGrid.ItemsSource = null;
                    }
                    pSPopup.IsOpen = true;
                    pSDataGrid = new DataGrid();
                    // The grid used is always the one declared inside sPTF; the new DataGrid() on
                    // the line above is replaced right away.
                    pSDataGrid = sPTF.FindName("searchedProductsListViewDetails") as DataGrid;
                    pSDataGrid.Visibility = Visibility.Visible;
                    pSDataGrid.ItemsSource = pSlist;
                    pSDataGrid.KeyUp += PSDataGrid_KeyUp;
                    pSDataGrid.PreviewKeyDown += PSDataGrid_PreviewKeyDown;
                 
                }
            }
            else if (!String.IsNullOrEmpty(pSBBP.Text) && !pSBBP.Text.Equals("") && pSPopup.IsOpen && pSDataGrid != null)
            {
                pSlist = new ProductsM().AllRecords(0, 0, "", 0, 0, pSBBP.Text, "").Where(x => x._Status.Equals("Active / Enable")).ToList();
                if (pSlist.Count > 0)
                {
                    // Setting null and then the new list makes the grid rebuild its rows for the
                    // fresh results.
                    pSDataGrid.ItemsSource = null;
                    pSDataGrid.ItemsSource = pSlist;
                }
            }
            else if (String.IsNullOrEmpty(pSBBP.Text) && pSBBP.Text.Equals(""))
            {
                pSDataGrid = null;
                pSPopup.IsOpen = false;
            }
        }
    
        /// <summary>
        /// Enter is marked handled in the preview phase and focus moves to the next element
        /// instead, so the grid's own Enter handling does not run; the product is added in
        /// PSDataGrid_KeyUp.
        /// </summary>
        private void PSDataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            UIElement _clickedItem = e.OriginalSource as UIElement;
            if (e.Key == Key.Return && _clickedItem != null)
            {
                e.Handled = true;
                _clickedItem.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }

        /// <summary>
        /// Keyboard handling inside the results grid: Up at the top returns to the search box,
        /// Enter adds the selected product to the cart, and Escape goes back to the search box with
        /// nothing selected.
        /// </summary>
        private void PSDataGrid_KeyUp(object sender, KeyEventArgs e)
        {

            // Any key that leaves the selection below row 0 sets the flag, recording that the user
            // is inside the list.
            if (pSDataGrid.SelectedIndex > 0)
            {
                textFieldAndDGListBridge = 1;
                e.Handled = true;
            }
            // Trace: from row 1, Up moves the selection to row 0. This key-up then sees index 0
            // with the flag at 1, so it only clears the flag. A second Up at row 0 sees the flag
            // at 0 and returns to the search box with the selection cleared.
            if (e.Key == Key.Up && pSDataGrid.SelectedIndex == 0)
            {
                if (textFieldAndDGListBridge == 0)
                {
                    pSDataGrid.SelectedIndex = -1;
                    pSBBP.Focus();
                    e.Handled = true;
                }
                else
                {
                    textFieldAndDGListBridge = 0;
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.Return)
            {
                e.Handled = true;
              

                // The selected row is a search result. Its ID is used to load the full product
                // record, and the stock check runs on that record.
                Product product = (Product)pSDataGrid.SelectedItem;
                if(product != null)
                {
                    product = new ProductsM().SelectSingleRecord(Convert.ToInt32(product.ID), null, null);
                   CheckProductInStock(product);
                }
               

                // Focus passes through PosSubGrid so that the popup closes before the search box
                // takes the focus again.
                this.PosSubGrid.Focus();
                this.pSBBP.Focus();
                e.Handled = true;

            }
            else if (e.Key == Key.Escape)
            {

                // The flag is reset so that the next visit to the grid starts with Up-at-top going
                // straight back to the box.
                textFieldAndDGListBridge = 0;

                pSDataGrid.SelectedIndex = -1;
                this.PosSubGrid.Focus();
                this.pSBBP.Focus();
                e.Handled = true;
            }
        }
        /// <summary>
        /// Toggles between maximized and normal. The icon shows ArrowCollapse while the window is
        /// maximized and ArrowExpand while it is normal; AdjustWindowSize does the same for a
        /// double-click on the drag area.
        /// </summary>
        private void _MaxMinBtn_Click(object sender, RoutedEventArgs e)
        {
            String windowState = this.WindowState.ToString().ToLower();

            if (windowState.Contains("maximized"))
            {
                this.WindowState = WindowState.Normal;
                _win_minmax_icon.Kind = PackIconKind.ArrowExpand;
            }
            else
            {
                _win_minmax_icon.Kind = PackIconKind.ArrowCollapse;
                this.WindowState = WindowState.Maximized;
            }
        }

        /// <summary>
        /// The customer screen is a separate window opened by this one, so it is closed here as
        /// well.
        /// </summary>
        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            if(CustomerScreenWindow != null)
            {
                CustomerScreenWindow.Close();
            }
            Close();
        }

        /// <summary>
        /// Losing activation closes the search popup so it does not stay on top of other windows.
        /// </summary>
        private void Window_Deactivated(object sender, EventArgs e)
        {
            if (pSPopup.IsOpen)
            {
                pSPopup.IsOpen = false;
                pSDataGrid = null;
            }
        }

        /// <summary>
        /// The search handlers rely on this when they move focus to PosSubGrid to close the popup.
        /// </summary>
        private void PosSubGrid_GotFocus(object sender, RoutedEventArgs e)
        {
            if (pSPopup.IsOpen)
            {
                pSPopup.IsOpen = false;
                pSDataGrid = null;
            }
        }

        /// <summary>
        /// A click on the window background moves focus to PosSubGrid, which closes the search
        /// popup.
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.PosSubGrid.Focus();
        }

        /// <summary>
        /// Rebuilds the tile grids for the new window size. It clears tiles and definitions, works
        /// out how many 155 by 112 slots fit, adds that many columns and rows, reloads the category
        /// strip and redraws the panel that was showing. The child counts taken before clearing
        /// tell which panel that was.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // These counts must be read before the Clear calls below, because they are the only
            // record of which panel held tiles.
            int SubCatCount = SubCategoriesGrid.Children.Count;
            int ProdCount = ProductsGrid.Children.Count;

            ProductsGrid.Children.Clear();

            if (ProductsGrid.RowDefinitions.Where(x => x != null).Count() > 0)
            {
                ProductsGrid.RowDefinitions.RemoveRange(0, ProductsGrid.RowDefinitions.Where(x => x != null).Count() - 1);
            }
             
            ProductsGrid.RowDefinitions.Clear();
            ProductsGrid.ColumnDefinitions.Clear();

            SubCategoriesGrid.Children.Clear();
            SubCategoriesGrid.RowDefinitions.Clear();
            SubCategoriesGrid.ColumnDefinitions.Clear();


            ProductsGrid.RaiseEvent(new RoutedEventArgs(FrameworkElement.LoadedEvent));
            SubCategoriesGrid.RaiseEvent(new RoutedEventArgs(FrameworkElement.LoadedEvent));
            productsCategoriesGrid.RaiseEvent(new RoutedEventArgs(FrameworkElement.LoadedEvent));


            double ProductGridActualWidth = ProductsGrid.ActualWidth;
            double ProductGridActualHeight = ProductsGrid.ActualHeight;
            double SubCategoryGridActualWidth = SubCategoriesGrid.ActualWidth;
            double SubCategoryGridActualHeight = SubCategoriesGrid.ActualHeight;

            // Each tile slot is 155 wide and 112 high. For example, a products area of 800 by 500
            // gives floor(4.46) = 4 rows and floor(5.16) = 5 columns, so 20 cells, of which 19
            // hold products.
            double PRRowsDC = Math.Floor(ProductGridActualHeight / 112);
            double PRColsDC = Math.Floor(ProductGridActualWidth / 155);

            double SCRowsDC = Math.Floor(SubCategoryGridActualHeight / 112);
            double SCColsDC = Math.Floor(SubCategoryGridActualWidth / 155);

            // 293 is subtracted from the strip width, and buttons are spaced 157 apart (155 wide
            // plus a margin of 1 on each side). A strip 1,000 wide gives floor(707 / 157) = 4
            // categories per page.
            double CCColsDC = Math.Floor((this.productsCategoriesGrid.ActualWidth - 293) / 157);
            RecordsToLoadOnCategoryPage = Convert.ToInt32(CCColsDC);


            _productsGridRows = Convert.ToInt32(PRRowsDC);
            _productsGridColumns = Convert.ToInt32(PRColsDC);

            _subCategoriesGridRows = Convert.ToInt32(SCRowsDC);
            _subCategoriesGridColumns = Convert.ToInt32(SCColsDC);

            addGridRows(Convert.ToInt32(PRRowsDC));
            addGridColumns(Convert.ToInt32(PRColsDC));


            addSCGridRows(Convert.ToInt32(SCRowsDC));
            addSCGridColumns(Convert.ToInt32(SCColsDC));

            loadProductsCategorgies();
            // Nothing is redrawn until a category has been picked. The sub-category panel is
            // redrawn if it held tiles, no sub-category was chosen and the products panel was
            // empty; otherwise the products panel is redrawn if it held tiles.
            if (categoryIdForProductsAndSubCategories != 0)
            {
                if (subCategoryIdForProducts == 0 && SubCatCount > 0 && ProdCount == 0)
                {
                    setSubCategoriesGridColumnsAndRows(categoryIdForProductsAndSubCategories, _subCategoriesGridRows, _subCategoriesGridColumns);
                }
                else if (ProdCount > 0)
                {
                    setGridColumnsAndRows(categoryIdForProductsAndSubCategories, subCategoryIdForProducts, _productsGridRows, _productsGridColumns);
                }
            }
        }
        /// <summary>
        /// Fills the category strip with one button per category on CurrentCategoriesPage. The
        /// 'Yes' filter goes to both the count and the page query, so the page total matches what
        /// is paged. TotalCategoriesPages is the count divided by buttons per page, rounded up: 9
        /// categories at 4 per page give 3 pages.
        /// </summary>
        private void loadProductsCategorgies()
        {


            productsCategories.Children.Clear();

            ProductsCategoryM pcM = new ProductsCategoryM();
            TotalCategoriesPages = Math.Ceiling(Convert.ToDouble(pcM.GetTotalNumberOfProductCategories("", "Yes")) / Convert.ToDouble(RecordsToLoadOnCategoryPage));

            List<ProductCategory> pcList = pcM.AllProductsCategories(CurrentCategoriesPage, RecordsToLoadOnCategoryPage, "", "Yes");

            int index = 0;
            for (int j = 0; j < pcList.Count; j++)
            {
                if (pcList.Count != index)
                {
                    if (pcList.Count > index)
                    {

                        Button GenericButton = new Button();
                        GenericButton.VerticalAlignment = VerticalAlignment.Stretch;

                        GenericButton.HorizontalAlignment = HorizontalAlignment.Stretch;

                        try
                        {
                            // Colors are stored as hex digits without the '#'. A missing or
                            // unparsable value makes ConvertFromString throw, which is caught, so
                            // the button keeps its default brush.
                            GenericButton.Background = (SolidColorBrush)new BrushConverter().ConvertFromString("#" + pcList[index].BtnBgClr);
                        }
                        catch (Exception ex) { }
                        try
                        {
                            GenericButton.BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFromString("#" + pcList[index].BtnBorderClr);
                        }
                        catch (Exception ex) { }


                        StackPanel pcsp = new StackPanel();
                        pcsp.Width = Double.NaN;
                        pcsp.Height = Double.NaN;

                        Image pcimage = new Image();
                        // A category without its own image shows the packaged items_category
                        // image.
                        pcimage.Source = pcList[index].PCImage != null ? pcList[index].PCImage : new BitmapImage(new Uri("pack://application:,,,/assets/_imgs/items_category.png"));
                        pcimage.Height = 45;
                        pcimage.Width = 90;
                        pcimage.VerticalAlignment = VerticalAlignment.Top;

                        TextBlock pCategoryName = new TextBlock();
                        pCategoryName.Text = pcList[index].ProductCategoryName;
                        pCategoryName.Width = Double.NaN;
                        pCategoryName.MaxHeight = 35;
                        pCategoryName.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
                        pCategoryName.Margin = new Thickness(2, -2, 2, 0);
                        pCategoryName.TextWrapping = TextWrapping.Wrap;
                        pCategoryName.VerticalAlignment = VerticalAlignment.Bottom;
                        pCategoryName.HorizontalAlignment = HorizontalAlignment.Center;

                        try
                        {
                            pCategoryName.Foreground = (SolidColorBrush)new BrushConverter().ConvertFromString("#" + pcList[index].BtnTextClr);
                        }
                        catch (Exception ex) { }

                        pcsp.Children.Add(pcimage);
                        pcsp.Children.Add(pCategoryName);


                        GenericButton.Height = Double.NaN;
                        GenericButton.Width = 155;
                        // Tag carries the category ID that CategoryButton_Click reads back.
                        GenericButton.Tag = pcList[index].ID;
                        GenericButton.ToolTip = pcList[index].ProductCategoryName;
                        pcsp.Margin = new Thickness(0, 1, 0, 0);
                        GenericButton.Content = pcsp;

                        GenericButton.Margin = new Thickness(1, 0, 1, 0);
                        GenericButton.Padding = new Thickness(0, 0, 0, 0);
                        GenericButton.Click += CategoryButton_Click;

                        productsCategories.Children.Add(GenericButton);

                    }
                }
                index++;
            }

        }
        /// <summary>
        /// Chooses what the tile area shows for the clicked category: its sub-categories if it has
        /// any, otherwise its products. Both paths restart at page 1 and clear
        /// subCategoryIdForProducts, so no filter from an earlier category carries over.
        /// </summary>
        private void CategoryButton_Click(object sender, RoutedEventArgs e)
        {
            this.categoryIdForProductsAndSubCategories = Convert.ToInt32((sender as Button).Tag.ToString());

            // _ProductCategory is loaded before either grid is built, because both read its colors
            // and its name.
            _ProductCategory = new ProductsCategoryM().SelectSingleProductCategory(this.categoryIdForProductsAndSubCategories, null);


            ProductSubCategoryM pscM = new ProductSubCategoryM();
            if (pscM.CheckCategoryExistsInSubCategories(this.categoryIdForProductsAndSubCategories))
            {
                this.CurrentSubCategoriesPage = 1;
                this.subCategoryIdForProducts = 0;
                setSubCategoriesGridColumnsAndRows(this.categoryIdForProductsAndSubCategories, _subCategoriesGridRows, _subCategoriesGridColumns);
            }
            else
            {
                this.CurrentProductsPage = 1;
                this.subCategoryIdForProducts = 0;
                setGridColumnsAndRows(this.categoryIdForProductsAndSubCategories, this.subCategoryIdForProducts, _productsGridRows, _productsGridColumns);
            }
        }

        /// <summary>
        /// Adds equal star-sized rows; Window_SizeChanged clears the definitions first, so the grid
        /// ends up with exactly the computed count.
        /// </summary>
        private void addGridRows(int rows)
        {
            for (var i = 0; i < rows; i++)
            {
                ProductsGrid.RowDefinitions.Add(new RowDefinition());
            }

        }
        /// <summary>
        /// Same as addGridRows, for the sub-category grid.
        /// </summary>
        private void addSCGridRows(int rows)
        {
            for (var i = 0; i < rows; i++)
            {
                SubCategoriesGrid.RowDefinitions.Add(new RowDefinition());
            }

        }
        /// <summary>
        /// Adds equal star-sized columns to the products grid after the definitions have been
        /// cleared.
        /// </summary>
        private void addGridColumns(int columns)
        {
            for (var i = 0; i < columns; i++)
            {
                ProductsGrid.ColumnDefinitions.Add(new ColumnDefinition());
            }
        }
        /// <summary>
        /// Same as addGridColumns, for the sub-category grid.
        /// </summary>
        private void addSCGridColumns(int columns)
        {
            for (var i = 0; i < columns; i++)
            {
                SubCategoriesGrid.ColumnDefinitions.Add(new ColumnDefinition());
            }
        }

        /// <summary>
        /// Redraws the current products page with the current category, sub-category and grid size.
        /// </summary>
        private void _refreshDataGrid_Click(object sender, RoutedEventArgs e)
        {
            setGridColumnsAndRows(this.categoryIdForProductsAndSubCategories, this.subCategoryIdForProducts, _productsGridRows, _productsGridColumns);
        }

        /// <summary>
        /// Goes back one page; page 1 is the floor, so the button does nothing there.
        /// </summary>
        private void PaginationPreviousBtn_Click(object sender, RoutedEventArgs e)
        {
            if (CurrentProductsPage != 1)
            {
                CurrentProductsPage = CurrentProductsPage - 1;
                setGridColumnsAndRows(this.categoryIdForProductsAndSubCategories, this.subCategoryIdForProducts, _productsGridRows, _productsGridColumns);
            }
        }

        private void PaginationFirstBtn_Click(object sender, RoutedEventArgs e)
        {
            CurrentProductsPage = 1;
            setGridColumnsAndRows(this.categoryIdForProductsAndSubCategories, this.subCategoryIdForProducts, _productsGridRows, _productsGridColumns);
        }

        /// <summary>
        /// Math.Max keeps page 1 when there are no products and the page total rounds to 0.
        /// </summary>
        private void PaginationLastBtn_Click(object sender, RoutedEventArgs e)
        {
            CurrentProductsPage = Math.Max(1, Convert.ToInt32(TotalProductsPages));
            setGridColumnsAndRows(this.categoryIdForProductsAndSubCategories, this.subCategoryIdForProducts, _productsGridRows, _productsGridColumns);
        }

        /// <summary>
        /// Moves forward only while the current page is below the page total, so the last page is
        /// the limit.
        /// </summary>
        private void PaginationNexttBtn_Click(object sender, RoutedEventArgs e)
        {
            if (CurrentProductsPage != TotalProductsPages && CurrentProductsPage < TotalProductsPages)
            {
                CurrentProductsPage = CurrentProductsPage + 1;
                setGridColumnsAndRows(this.categoryIdForProductsAndSubCategories, this.subCategoryIdForProducts, _productsGridRows, _productsGridColumns);
            }
        }

        /// <summary>
        /// Shows the products panel and fills ProductsGrid with one page of product tiles for the
        /// category and sub-category (0 for none). Tiles are placed row by row, and index starts at
        /// -1, so cell (0,0) is skipped and later gets the title tile from LoadProductsTitleButton,
        /// while cell (0,1) gets clist[0]. Cells past the end of clist stay empty.
        /// </summary>
        private void setGridColumnsAndRows(int categoryID, int subCategoryID, int rows, int columns)
        {
            productsNav.Visibility = Visibility.Visible;
            subCategoriesNav.Visibility = Visibility.Hidden;
            SubCategoriesGrid.Children.Clear();
            ProductsGrid.Children.Clear();
            // With 4 rows and 5 columns this is 19 products per page; 45 matching products then
            // give ceil(45 / 19) = 3 pages.
            RecordsToLoadOnPnSCPage = rows * columns - 1;

            ProductsM pM = new ProductsM();
            TotalProductsPages = Math.Ceiling(Convert.ToDouble(pM.GetTotalNumberOfRecords("", categoryID, subCategoryID, "Yes")) / Convert.ToDouble(RecordsToLoadOnPnSCPage));



            // Loads only the current page, with the same category, sub-category and 'Yes' filter
            // as the count above.
            clist = pM.AllRecords(CurrentProductsPage, RecordsToLoadOnPnSCPage, "", categoryID, subCategoryID, "", "Yes");

            // The status line shows the page total as a double, for example '2 of 3 Pages'.
            CurrentAndTotalPagesStatus.Text = CurrentProductsPage.ToString() + " of " + TotalProductsPages.ToString() + " Pages";
            int index = -1;
            for (int j = 0; j < rows; j++)
            {
                for (int i = 0; i < columns; i++)
                {
                    // index is -1 only for the first cell, which is left for the title tile. Once
                    // index reaches clist.Count, the page has no products left.
                    if (index != -1 && clist.Count != index)
                    {
                        if (clist.Count > index)
                        {
                            Button GenericButton = new Button();
                            GenericButton.Background = null;
                            GenericButton.Height = Double.NaN;
                            GenericButton.Width = Double.NaN;
                            GenericButton.VerticalAlignment = VerticalAlignment.Stretch;

                            GenericButton.HorizontalAlignment = HorizontalAlignment.Stretch;
                            GenericButton.VerticalContentAlignment = VerticalAlignment.Stretch;
                            GenericButton.HorizontalContentAlignment = HorizontalAlignment.Stretch;

                            StackPanel pcsp = new StackPanel();
                            pcsp.Width = Double.NaN;
                            pcsp.Height = Double.NaN;

                            Border pimage = new Border();
                            pimage.BorderBrush = null;
                            pimage.BorderThickness = new Thickness(0,0,0,0);
                            pimage.Height = 71;
                            pimage.Width = Double.NaN;
                            pimage.VerticalAlignment = VerticalAlignment.Stretch;
                            pimage.HorizontalAlignment = HorizontalAlignment.Stretch;
                            
                            // Products without their own image show the packaged system_product_1
                            // image as the tile background.
                            pimage.Background = new ImageBrush(clist[index].PImage != null ? clist[index].PImage : new BitmapImage(new Uri("pack://application:,,,/assets/_imgs/system_product_1.png")));

                            Label pPriceValue = new Label();
                            pPriceValue.FontWeight = FontWeights.Bold;
                            // The price label takes the category's button colors; the Apply
                            // helpers skip null colors and ignore bad ones.
                            ApplyCstmBgClrCntrl(pPriceValue, _ProductCategory.BtnBgClr);
                            ApplyCstmFgClrCntrl(pPriceValue, _ProductCategory.BtnTextClr);
                            pPriceValue.HorizontalAlignment = HorizontalAlignment.Left;
                            pPriceValue.VerticalAlignment = VerticalAlignment.Bottom;
                            pPriceValue.Padding = new Thickness(4, 0, 4, 0);
                            pPriceValue.Margin = new Thickness(3, 0, 0, 0);
                            pPriceValue.FontSize = 16;


                            // For products priced by variance, the tile shows the variance marked
                            // 'Yes' as default in dynamic selection, otherwise the first variance,
                            // and ' 0' after the currency sign when there are none.
                            if (clist[index].CheckPriceVar.Equals("Yes"))
                            {
                                List<PriceVariance> priceVariances = new ProductsM().loadAllPVs(clist[index].ID);

                                if (priceVariances != null && priceVariances.Count > 0)
                                {
                                    if (priceVariances.Where(s => s.isDefaultInDynamicSelection.Equals("Yes")).Count() > 0)
                                    {
                                        pPriceValue.Content = clist[index].CurrencySign + priceVariances[priceVariances.FindIndex(s => s.isDefaultInDynamicSelection.Equals("Yes"))].SellPrice.ToString();
                                    }
                                    else
                                    {
                                        pPriceValue.Content = clist[index].CurrencySign + priceVariances[0].SellPrice.ToString();
                                    }
                                }
                                else
                                {
                                    pPriceValue.Content = clist[index].CurrencySign + " 0";
                                }
                            }
                            else
                            {
                                // Fixed-price products show the currency sign followed directly by
                                // SalePrice.
                                pPriceValue.Content = clist[index].CurrencySign + clist[index].SalePrice;

                            }

                     

                                // The price label sits on top of the product image as the border's
                                // child.
                                pimage.Child = pPriceValue;
                           
                            pcsp.Children.Add(pimage);


      

                            Border sTfSeparator = new Border();
                            sTfSeparator.BorderBrush = new SolidColorBrush(Colors.LightGray);
                            sTfSeparator.BorderThickness = new Thickness(0, 1, 0, 0);
                            sTfSeparator.Margin = new Thickness(3, 0, 3, 0);
                            sTfSeparator.Height = 36;
                            sTfSeparator.Width = Double.NaN;
                            sTfSeparator.VerticalAlignment = VerticalAlignment.Stretch;

                            sTfSeparator.HorizontalAlignment = HorizontalAlignment.Stretch;
                            TextBlock pPName = new TextBlock();
                            
                            pPName.Text = clist[index].FullName;
                            pPName.Foreground = new SolidColorBrush(Colors.Black);

                            pPName.TextWrapping = TextWrapping.Wrap;
                            // A long name is moved to the top once its real height is known; see
                            // _Ptextblock_Loaded.
                            pPName.Loaded += _Ptextblock_Loaded;
                            pPName.VerticalAlignment = VerticalAlignment.Center;

                            pPName.HorizontalAlignment = HorizontalAlignment.Center;
                            pPName.FontWeight = FontWeights.Bold;
                            pPName.LineHeight = 17.5;
                            pPName.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
                            pPName.FontSize = 14;

                            sTfSeparator.Child = pPName;

                            pcsp.Children.Add(sTfSeparator);

                            // Tag carries the product ID that ProductButton_Click uses to load the
                            // product.
                            GenericButton.Tag = clist[index].ID;
                            GenericButton.ToolTip = pPName.Text;
                            GenericButton.Content = pcsp;
                            GenericButton.Margin = new Thickness(1);
                            GenericButton.Padding = new Thickness(0, 0, 0, 0);
                            // The tile border uses the category's border color.
                            ApplyCstmBrdrClrCntrl(GenericButton, _ProductCategory.BtnBorderClr);
                         
                            Grid.SetColumn(GenericButton, i);
                            Grid.SetRow(GenericButton, j);
                            GenericButton.Click += ProductButton_Click;

                            ProductsGrid.Children.Add(GenericButton);
                        }
                    }
                    index++;
                }
            }



            // The title tile is added after the loop, into cell (0,0), which the loop leaves
            // empty.
            LoadProductsTitleButton();
        }

        /// <summary>
        /// After layout, a name taller than 34 is moved to the top of its 36-high box. With a line
        /// height of 17.5, one line (17.5) stays centered, while two lines (35) already pass 34 and
        /// are top-aligned, so the wrapped text stays inside the box.
        /// </summary>
        private void _Ptextblock_Loaded(object sender, RoutedEventArgs e)
        {
            var txt = sender as TextBlock;

            if(txt.ActualHeight > 34)
            {
                txt.VerticalAlignment = VerticalAlignment.Top;
            }
        }

        /// <summary>
        /// Sets the border brush from hex digits without '#'. A null value leaves the control
        /// unchanged, and an unparsable one is caught and ignored.
        /// </summary>
        private void ApplyCstmBrdrClrCntrl(Control c, String cv)
        {
            if (cv != null)
            {
                try
                {
                    c.BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFromString("#" + cv);
                }
                catch (Exception ex) { }
            }
        }

        /// <summary>
        /// Sets the background from hex digits without '#', with the same rules for null and bad
        /// values as ApplyCstmBrdrClrCntrl.
        /// </summary>
        private void ApplyCstmBgClrCntrl(Control c, String cv)
        {
            if (cv != null)
            {
                try
                {
                    c.Background = (SolidColorBrush)new BrushConverter().ConvertFromString("#" + cv);
                }
                catch (Exception ex) { }
            }
        }

        /// <summary>
        /// Sets the foreground from hex digits without '#', with the same rules for null and bad
        /// values as ApplyCstmBrdrClrCntrl.
        /// </summary>
        private void ApplyCstmFgClrCntrl(Control c, String cv)
        {
            if (cv != null)
            {
                try
                {
                    c.Foreground = (SolidColorBrush)new BrushConverter().ConvertFromString("#" + cv);
                }
                catch (Exception ex) { }
            }
        }

        /// <summary>
        /// Builds the title tile for cell (0,0) of ProductsGrid: a shaded backdrop, a colored tab
        /// with an icon, the category name, the word 'Products' and a browsing hint. It has no
        /// click handler.
        /// </summary>
        private void LoadProductsTitleButton()
        {

            Grid catlbl = new Grid();


            Rectangle borderRect = new Rectangle();
            borderRect.Height = 90;
            borderRect.VerticalAlignment = VerticalAlignment.Top;
            borderRect.Margin = new Thickness(2, 13, 3, 0);

            borderRect.Fill = new SolidColorBrush(Color.FromRgb(211, 211, 211));


            borderRect.Effect = new System.Windows.Media.Effects.DropShadowEffect
            {
                Color = new System.Windows.Media.Color { A = 255, R = 222, G = 222, B = 222 },
                RenderingBias = System.Windows.Media.Effects.RenderingBias.Quality,
                ShadowDepth = 1 // 3D 'offset' from the back panel
            };

            catlbl.Children.Add(borderRect);

            Grid mgrid = new Grid();
            mgrid.Margin = new Thickness(5, 13, 0, 0);
            mgrid.VerticalAlignment = VerticalAlignment.Top;

            Grid lblhatch = new Grid();
            lblhatch.Width = 35;
            lblhatch.Height = 55;
            // The theme's PrimaryHueMidBrush is turned into a Color through its string form, and a
            // new brush is made from it for the tab.
            lblhatch.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(Application.Current.Resources["PrimaryHueMidBrush"].ToString()));

            lblhatch.HorizontalAlignment = HorizontalAlignment.Left;
            lblhatch.VerticalAlignment = VerticalAlignment.Top;
            lblhatch.Effect = new System.Windows.Media.Effects.DropShadowEffect
            {
                Color = new System.Windows.Media.Color { A = 255, R = 222, G = 222, B = 222 },
                BlurRadius = 20,
                RenderingBias = System.Windows.Media.Effects.RenderingBias.Quality,
                ShadowDepth = 1 // 3D 'offset' from the back panel
            };

            PackIcon lHatchIcon = new PackIcon();
            lHatchIcon.Width = 20;
            lHatchIcon.Height = 20;
            lHatchIcon.Margin = new Thickness(5);
            lHatchIcon.Kind = PackIconKind.CalendarExportOutline;
            lHatchIcon.VerticalAlignment = VerticalAlignment.Bottom;
            lHatchIcon.HorizontalAlignment = HorizontalAlignment.Center;

            lHatchIcon.Foreground = new SolidColorBrush(Color.FromRgb(255, 255, 255));




            lblhatch.Children.Add(lHatchIcon);

            mgrid.Children.Add(lblhatch);

            TextBlock invtxt = new TextBlock();
            // Names longer than 18 characters are cut to their first 18 with ' ...' added, so a
            // 25-character name shows 18 characters and the dots. With no category loaded the text
            // is empty.
            invtxt.Text = (_ProductCategory != null) ? (_ProductCategory.ProductCategoryName.Length > 18 ? _ProductCategory.ProductCategoryName.Substring(0, 18) + " ..." : _ProductCategory.ProductCategoryName) : "";
            invtxt.TextWrapping = TextWrapping.Wrap;
            invtxt.Height = 29;
            invtxt.HorizontalAlignment = HorizontalAlignment.Left;
            invtxt.Width = 106;
            invtxt.Margin = new Thickness(40, 5, 0, 5);
            invtxt.VerticalAlignment = VerticalAlignment.Top;

            mgrid.Children.Add(invtxt);

            StackPanel sp = new StackPanel();
            sp.Orientation = Orientation.Horizontal;
            sp.HorizontalAlignment = HorizontalAlignment.Left;
            sp.VerticalAlignment = VerticalAlignment.Top;
            sp.Margin = new Thickness(38, 22, 0, 0);


            TextBlock invtxt2 = new TextBlock();
            invtxt2.Text = "Products";
            invtxt2.VerticalAlignment = VerticalAlignment.Center;

            invtxt2.FontSize = 28;


            sp.Children.Add(invtxt2);

            mgrid.Children.Add(sp);

            TextBlock invtxt3 = new TextBlock();
            invtxt3.Text = "Use left/Right Arrow Controls To Browse Products ";
            invtxt3.TextWrapping = TextWrapping.Wrap;
            invtxt3.Height = 29;
            invtxt3.FontSize = 11;
            invtxt3.HorizontalAlignment = HorizontalAlignment.Stretch;
            invtxt3.Width = Double.NaN;
            invtxt3.Margin = new Thickness(2, 57, 2, 3);
            invtxt3.VerticalAlignment = VerticalAlignment.Top;
            invtxt3.Foreground = new SolidColorBrush(Color.FromRgb(128, 128, 128));
            mgrid.Children.Add(invtxt3);

            catlbl.Children.Add(mgrid);


            Grid.SetColumn(catlbl, 0); Grid.SetRow(catlbl, 0);

            ProductsGrid.Children.Add(catlbl);

        }

        /// <summary>
        /// Redraws the current sub-category page with the current category and grid size.
        /// </summary>
        private void _scRefreshDataGrid_Click(object sender, RoutedEventArgs e)
        {
            setSubCategoriesGridColumnsAndRows(this.categoryIdForProductsAndSubCategories, _subCategoriesGridRows, _subCategoriesGridColumns);
        }

        /// <summary>
        /// Goes back one page; page 1 is the floor.
        /// </summary>
        private void scPaginationPreviousBtn_Click(object sender, RoutedEventArgs e)
        {
            if (CurrentSubCategoriesPage != 1)
            {
                CurrentSubCategoriesPage = CurrentSubCategoriesPage - 1;
                setSubCategoriesGridColumnsAndRows(this.categoryIdForProductsAndSubCategories, _subCategoriesGridRows, _subCategoriesGridColumns);
            }
        }

        private void scPaginationFirstBtn_Click(object sender, RoutedEventArgs e)
        {
            CurrentSubCategoriesPage = 1;
            setSubCategoriesGridColumnsAndRows(this.categoryIdForProductsAndSubCategories, _subCategoriesGridRows, _subCategoriesGridColumns);
        }

        /// <summary>
        /// Math.Max keeps page 1 when there are no sub-categories and the page total rounds to 0.
        /// </summary>
        private void scPaginationLastBtn_Click(object sender, RoutedEventArgs e)
        {
            CurrentSubCategoriesPage = Math.Max(1, Convert.ToInt32(TotalSubCategoriesPages));
            setSubCategoriesGridColumnsAndRows(this.categoryIdForProductsAndSubCategories, _subCategoriesGridRows, _subCategoriesGridColumns);
        }

        /// <summary>
        /// Moves forward only while the current page is below the page total.
        /// </summary>
        private void scPaginationNexttBtn_Click(object sender, RoutedEventArgs e)
        {
            if (CurrentSubCategoriesPage != TotalSubCategoriesPages && CurrentSubCategoriesPage < TotalSubCategoriesPages)
            {
                CurrentSubCategoriesPage = CurrentSubCategoriesPage + 1;
                setSubCategoriesGridColumnsAndRows(this.categoryIdForProductsAndSubCategories, _subCategoriesGridRows, _subCategoriesGridColumns);
            }
        }

        /// <summary>
        /// Shows the sub-category panel and fills SubCategoriesGrid with one page of tiles for the
        /// category. It uses the same index scheme starting at -1 as the products grid, so cell
        /// (0,0) gets the title tile from LoadSubCategoriesTitleButton.
        /// </summary>
        private void setSubCategoriesGridColumnsAndRows(int categoryID, int rows, int columns)
        {
            productsNav.Visibility = Visibility.Hidden;
            subCategoriesNav.Visibility = Visibility.Visible;
            ProductsGrid.Children.Clear();
            SubCategoriesGrid.Children.Clear();
            RecordsToLoadOnPnSCPage = rows * columns - 1;
            ProductSubCategoryM pscM = new ProductSubCategoryM();
            // The total counts every sub-category of the category, while the page below keeps only
            // those with status 'Active / Enable', so a page can show fewer tiles than it has
            // slots.
            TotalSubCategoriesPages = Math.Ceiling(Convert.ToDouble(pscM.GetTotalNumberOfRecords("", categoryID)) / Convert.ToDouble(RecordsToLoadOnPnSCPage));



            scList = pscM.AllRecords(CurrentSubCategoriesPage, RecordsToLoadOnPnSCPage, "", categoryID);
            scList = scList.Where(x => x._Status.Equals("Active / Enable")).ToList();

            scCurrentAndTotalPagesStatus.Text = CurrentSubCategoriesPage.ToString() + " of " + TotalSubCategoriesPages.ToString() + " Pages";
            int index = -1;
            for (int j = 0; j < rows; j++)
            {
                for (int i = 0; i < columns; i++)
                {
                    if (index != -1 && scList.Count != index)
                    {
                        if (scList.Count > index)
                        {

                            Button GenericButton = new Button();

                            GenericButton.VerticalAlignment = VerticalAlignment.Stretch;

                            GenericButton.HorizontalAlignment = HorizontalAlignment.Stretch;

                            StackPanel pcsp = new StackPanel();
                            pcsp.Width = Double.NaN;
                            pcsp.Height = Double.NaN;

                            Image pcimage = new Image();
                            // Sub-categories without their own image show the packaged
                            // system_product image.
                            pcimage.Source = scList[index].PCImage != null ? scList[index].PCImage : new BitmapImage(new Uri("pack://application:,,,/assets/_imgs/system_product.png"));
                            pcimage.Height = 45;
                            pcimage.Width = 90;
                            pcimage.VerticalAlignment = VerticalAlignment.Top;

                            TextBlock pCategoryName = new TextBlock();
                            pCategoryName.Text = scList[index].SubCategoryName;
                            pCategoryName.Width = Double.NaN;
                            pCategoryName.MaxHeight = 38;
                            pCategoryName.LineHeight = 1.0;
                            pCategoryName.Margin = new Thickness(2, 0, 2, 0);
                            pCategoryName.TextWrapping = TextWrapping.Wrap;
                            pCategoryName.VerticalAlignment = VerticalAlignment.Bottom;
                            pCategoryName.HorizontalAlignment = HorizontalAlignment.Center;

                            pcsp.Children.Add(pcimage);
                            pcsp.Children.Add(pCategoryName);



                            GenericButton.Height = Double.NaN;
                            GenericButton.Width = Double.NaN;
                            // Tag carries the sub-category ID that SubCategoriesButton_Click
                            // reads.
                            GenericButton.Tag = scList[index].ID;
                            GenericButton.ToolTip = pCategoryName.Text;
                            pcsp.Margin = new Thickness(0, 1, 0, 0);
                            GenericButton.Content = pcsp;

                            GenericButton.Margin = new Thickness(1);
                            GenericButton.Padding = new Thickness(0, 0, 0, 0);

                            // The tile colors come from the parent category; with no category
                            // loaded, the tiles keep the default style.
                            if (_ProductCategory != null)
                            {
                                try
                                {
                                    GenericButton.Background = (SolidColorBrush)new BrushConverter().ConvertFromString("#" + _ProductCategory.BtnBgClr);
                                }
                                catch (Exception ex) { }
                                try
                                {
                                    GenericButton.BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFromString("#" + _ProductCategory.BtnBorderClr);
                                }
                                catch (Exception ex) { }
                                try
                                {
                                    pCategoryName.Foreground = (SolidColorBrush)new BrushConverter().ConvertFromString("#" + _ProductCategory.BtnTextClr);
                                }
                                catch (Exception ex) { }
                            }

                            Grid.SetColumn(GenericButton, i);
                            Grid.SetRow(GenericButton, j);
                            GenericButton.Click += SubCategoriesButton_Click;

                            SubCategoriesGrid.Children.Add(GenericButton);
                        }
                    }
                    index++;
                }
            }
            LoadSubCategoriesTitleButton();
        }

        /// <summary>
        /// Narrows the products panel to the clicked sub-category and restarts at page 1; the
        /// category ID stays as CategoryButton_Click set it.
        /// </summary>
        private void SubCategoriesButton_Click(object sender, RoutedEventArgs e)
        {

            this.subCategoryIdForProducts = Convert.ToInt32((sender as Button).Tag.ToString());
            this.CurrentProductsPage = 1;

            _ProductSubCategory = new ProductSubCategoryM().SelectSingleProductSubCategory(this.subCategoryIdForProducts, null);


            setGridColumnsAndRows(this.categoryIdForProductsAndSubCategories, this.subCategoryIdForProducts, _productsGridRows, _productsGridColumns);
        }
        /// <summary>
        /// Builds the title tile for cell (0,0) of SubCategoriesGrid, with the same layout as
        /// LoadProductsTitleButton but right-aligned text, a different icon and the label 'Sub
        /// Categories'.
        /// </summary>
        private void LoadSubCategoriesTitleButton()
        {

            Grid catlbl = new Grid();


            Rectangle borderRect = new Rectangle();
            borderRect.Height = 90;
            borderRect.VerticalAlignment = VerticalAlignment.Top;
            borderRect.Margin = new Thickness(2, 13, 3, 0);

            borderRect.Fill = new SolidColorBrush(Color.FromRgb(211, 211, 211));


            borderRect.Effect = new System.Windows.Media.Effects.DropShadowEffect
            {
                Color = new System.Windows.Media.Color { A = 255, R = 222, G = 222, B = 222 },
                RenderingBias = System.Windows.Media.Effects.RenderingBias.Quality,
                ShadowDepth = 1 // 3D 'offset' from the back panel
            };

            catlbl.Children.Add(borderRect);

            Grid mgrid = new Grid();
            mgrid.Margin = new Thickness(5, 13, 0, 0);
            mgrid.VerticalAlignment = VerticalAlignment.Top;

            Grid lblhatch = new Grid();
            lblhatch.Width = 35;
            lblhatch.Height = 55;
            lblhatch.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(Application.Current.Resources["PrimaryHueMidBrush"].ToString()));

            lblhatch.HorizontalAlignment = HorizontalAlignment.Left;
            lblhatch.VerticalAlignment = VerticalAlignment.Top;
            lblhatch.Effect = new System.Windows.Media.Effects.DropShadowEffect
            {
                Color = new System.Windows.Media.Color { A = 255, R = 222, G = 222, B = 222 },
                BlurRadius = 20,
                RenderingBias = System.Windows.Media.Effects.RenderingBias.Quality,
                ShadowDepth = 1 // 3D 'offset' from the back panel
            };

            PackIcon lHatchIcon = new PackIcon();
            lHatchIcon.Width = 25;
            lHatchIcon.Height = 25;
            lHatchIcon.Margin = new Thickness(5);
            lHatchIcon.Kind = PackIconKind.TimelinePlusOutline;
            lHatchIcon.VerticalAlignment = VerticalAlignment.Bottom;
            lHatchIcon.HorizontalAlignment = HorizontalAlignment.Center;

            lHatchIcon.Foreground = new SolidColorBrush(Color.FromRgb(255, 255, 255));




            lblhatch.Children.Add(lHatchIcon);

            mgrid.Children.Add(lblhatch);

            TextBlock invtxt = new TextBlock();
            // Names are cut to 13 characters here, with ' ...' added, because the text is laid out
            // beside the two-line bold label.
            invtxt.Text = (_ProductCategory != null) ? (_ProductCategory.ProductCategoryName.Length > 13 ? _ProductCategory.ProductCategoryName.Substring(0, 13) + " ..." : _ProductCategory.ProductCategoryName) : "";
            invtxt.TextWrapping = TextWrapping.Wrap;
            invtxt.Height = 29;
            invtxt.HorizontalAlignment = HorizontalAlignment.Right;
            invtxt.Width = 106;
            invtxt.Margin = new Thickness(0, 5, 8, 5);
            invtxt.VerticalAlignment = VerticalAlignment.Top;


            mgrid.Children.Add(invtxt);

            StackPanel sp = new StackPanel();
            sp.Orientation = Orientation.Horizontal;
            sp.HorizontalAlignment = HorizontalAlignment.Right;
            sp.VerticalAlignment = VerticalAlignment.Top;
            sp.Margin = new Thickness(0, 21, 24, 0);



            TextBlock invtxt2 = new TextBlock();
            invtxt2.Text = "Sub"+Environment.NewLine+ "Categories";
            invtxt2.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
            invtxt2.FontWeight = FontWeights.Bold;
            invtxt2.LineHeight = 18.0;
            invtxt2.FontSize = 18;

            sp.Children.Add(invtxt2);

            mgrid.Children.Add(sp);

            TextBlock invtxt3 = new TextBlock();
            invtxt3.Text = "Use left/Right Arrow Controls To Browse Sub Categories ";
            invtxt3.TextWrapping = TextWrapping.Wrap;
            invtxt3.Height = 29;
            invtxt3.FontSize = 11;
            invtxt3.HorizontalAlignment = HorizontalAlignment.Stretch;
            invtxt3.Width = Double.NaN;
            invtxt3.Margin = new Thickness(2, 57, 2, 3);
            invtxt3.VerticalAlignment = VerticalAlignment.Top;
            invtxt3.Foreground = new SolidColorBrush(Color.FromRgb(128, 128, 128));
            mgrid.Children.Add(invtxt3);

            catlbl.Children.Add(mgrid);


            Grid.SetColumn(catlbl, 0); Grid.SetRow(catlbl, 0);
            SubCategoriesGrid.Children.Add(catlbl);

        }

        /// <summary>
        /// Recomputes the sale total from the cart. Each line adds quantity times unit price, plus
        /// its tax only when tax is not already in the price; then the discount percentage is
        /// applied and the result is rounded to 2 places. Example: one line of 2 at 50 with 10% tax
        /// not included gives 100 + 10 = 110, and a discount of 10 gives 0.9 × 110 = 99.
        /// </summary>
        private void ChangeTotalPriceandItemsCount()
        {
            TotalPriceOfSale = 0;
            foreach (PosSaleOrderProducts ps in _ps_)
            {
                TotalPriceOfSale = TotalPriceOfSale + (ps.Quantity * ps.PricePerUnit);

                if (!ps.isTaxIncludedInPrice)
                {
                    TotalPriceOfSale = TotalPriceOfSale + ps.TaxAmount;
                }
            }

            double Discount = string.IsNullOrEmpty(this.discountTextbox.Text) ? 0 : Convert.ToDouble(this.discountTextbox.Text);
            Discount = (100 - Discount) / 100;
            TotalPriceOfSale = Discount * TotalPriceOfSale;
            TotalPriceOfSale = Math.Round(TotalPriceOfSale, 2);

            // Total Items counts cart lines, so 3 units of one product count as 1.
            PosSaleTotalItems.Text = "Total Items : " + _ps_.Count.ToString();
            PosSaleTotalPrice.Text = "Total Price : " + TotalPriceOfSale.ToString();

        }
        /// <summary>
        /// Product tile click: the product ID in the tile's Tag is used to load the full record,
        /// which then goes through the stock check.
        /// </summary>
        private void ProductButton_Click(object sender, RoutedEventArgs e)
        {
            int productId = Convert.ToInt32((sender as Button).Tag.ToString());

            Product product = new ProductsM().SelectSingleRecord(productId, null, null);
            CheckProductInStock(product);

        }
    
        /// <summary>
        /// Decides whether a product may be added. A null product (such as an unknown barcode or
        /// SKU) does nothing. A product whose stock flag is 'yes' in any letter case is added only
        /// when StocksM reports more than 0 in stock, otherwise an error dialog opens. Other
        /// products are added without a stock query. The check runs before the quantity is chosen,
        /// so it only tells whether some stock exists.
        /// </summary>
        private void CheckProductInStock(Product p)
        {

            if (p != null)
            {
                if (p.CheckProductInStock.ToLower().Equals("yes"))
                {

                    if (Convert.ToDouble(new StocksM().CheckSingleProductInStockForPOSScreen(p.ID).QuantityInStock) > 0)
                    {
                        AddProductToCartSubFunc(p);
                    }
                    else
                    {
                        // mainGrid stays disabled while the dialog is up; DialogHost_DialogClosing
                        // enables it again when the dialog closes.
                        mainGrid.IsEnabled = false;
                        DialogBox.ShowMDDialogBox("Error Message ", "Product not available in Stock / out of Stock, please add more products after purchases.", "POSMessage");
                    }
                }
                else
                {
                    AddProductToCartSubFunc(p);
                }
            }


        }
        /// <summary>
        /// Adds a product to the cart. It asks for a quantity if the setting is on, then either
        /// adds to an existing line for the same product or creates a new line, at the fixed sale
        /// price or at a chosen price variance. The customer screen gets the same change, and the
        /// totals and buttons are refreshed.
        /// </summary>
        private void AddProductToCartSubFunc(Product p)
        {
            int quantity = 1;
            // With the quantity dialog off, every add counts as one unit.
            if (_posSettings.EnablePOSWithDQW.Equals("True"))
            {
                mainGrid.IsEnabled = false;
                mainGrid.Opacity = 0.1;
                POSDPQWindow dpq = new POSDPQWindow(p);
                dpq.ShowDialog();
                // productQuantity is whatever the window left; 0 or less ends in the error dialog
                // at the bottom and the cart stays unchanged.
                quantity = dpq.productQuantity;

                mainGrid.Opacity = 1.0;
                mainGrid.IsEnabled = true;

            }
            if (quantity > 0)
            {
               
                // Cart lines are matched by product ID alone, so a product already in the cart
                // adds to that line whatever variance it carries.
                int searchIndex = _ps_.FindIndex(x => x.ProductId.Equals(p.ID));



                if (searchIndex > -1)
                {
                    // Example: a line of 2 at 50 with 10% tax. Adding 3 gives quantity 5, total
                    // 250 and tax 25. The tax rate comes from the freshly loaded product p.
                    _ps_[searchIndex].Quantity = _ps_[searchIndex].Quantity + quantity;
                    _ps_[searchIndex].TotalPrice = _ps_[searchIndex].Quantity * _ps_[searchIndex].PricePerUnit;
                    _ps_[searchIndex].TaxAmount = (_ps_[searchIndex].isTaxable) ? _ps_[searchIndex].TotalPrice * (p.TaxPercentage / 100) : 0;

                    if (CustomerScreenWindow != null)
                    {
                        // The customer screen only has a one-unit increase, so it is called once
                        // for each unit added.
                        for (int i = 0; i < quantity; i++)
                            CustomerScreenWindow._increaseQty(Convert.ToInt32(p.ID));
                    }

                }
                else
                {

                    // 'No' means a fixed sale price; any other value opens the price variance
                    // picker.
                    if (p.CheckPriceVar.Equals("No"))
                    {
                        // TotalPrice and TaxAmount come from SalePrice times quantity. Tax applies
                        // only to taxable products: 2 × 40 at 5% gives 4.
                        _ps_.Add(new PosSaleOrderProducts
                        {
                            ProductId = p.ID,
                            CategoryId = p.CategoryId.ToString(),
                            ProductName = p.FullName,
                            PricePerUnit = Convert.ToDouble(p.SalePrice),
                            Quantity = quantity,
                            TaxLabels = p.TaxLabels,
                            TotalPrice = Convert.ToDouble(p.SalePrice) * (quantity),
                            isTaxable = p.isTaxable,
                            isTaxIncludedInPrice = p.isTaxIncluded,
                            TaxPercentage = p.TaxPercentage,
                            TaxAmount = (p.isTaxable) ? Convert.ToDouble(p.SalePrice) * (quantity) * (p.TaxPercentage / 100) : 0,
                            PriceVarianceName = "",
                            PriceVarianceBP = "Hidden",
                            TaxId = p.TaxId.ToString(),
                            SaleNote = ""
                        });

                        if (CustomerScreenWindow != null)
                        {
                            // The customer screen gets a separate object with the same values, not
                            // the cart line itself; later quantity changes reach it through
                            // _increaseQty and _decreaseQty calls.
                            CustomerScreenWindow.AddItemToCustomerDisplayList(new PosSaleOrderProducts
                            {
                                ProductId = p.ID,
                                CategoryId = p.CategoryId.ToString(),
                                ProductName = p.FullName,
                                PricePerUnit = Convert.ToDouble(p.SalePrice),
                                Quantity = quantity,
                                TaxLabels = p.TaxLabels,
                                TotalPrice = Convert.ToDouble(p.SalePrice) * (quantity),
                                isTaxable = p.isTaxable,
                                isTaxIncludedInPrice = p.isTaxIncluded,
                                TaxPercentage = p.TaxPercentage,
                                TaxAmount = (p.isTaxable) ? Convert.ToDouble(p.SalePrice) * (quantity) * (p.TaxPercentage / 100) : 0,
                                PriceVarianceName = "",
                                PriceVarianceBP = "Hidden",
                                TaxId = p.TaxId.ToString(),
                                SaleNote = ""
                            });
                        }
                    }
                    else
                    {
                        // The main grid is disabled while the modal picker is open; the picker's
                        // result is read after ShowDialog returns.
                        mainGrid.IsEnabled = false;
                        POSSelectProductPriceVarWindow sppv = new POSSelectProductPriceVarWindow(Convert.ToInt32(p.ID), 0);
                        sppv.ShowDialog();
                        mainGrid.IsEnabled = true;

                        // The picker's chosen ID is looked up again; if no variance is found, the
                        // error branch runs and nothing is added.
                        PriceVariance priceVariance = new ProductsM().SelectSingleRecordPVs(sppv._priceVariationID);


                        if (priceVariance != null)
                        {
                            // The line uses the variance's sell price. Its name is cut to 12
                            // characters for the cart, and PriceVarianceBP 'Visible' shows it,
                            // while fixed-price lines use 'Hidden'.
                            _ps_.Add(new PosSaleOrderProducts
                            {
                                ProductId = p.ID,
                                CategoryId = p.CategoryId.ToString(),
                                ProductName = p.FullName,
                                PricePerUnit = Convert.ToDouble(priceVariance.SellPrice),
                                Quantity = quantity,
                                TaxLabels = p.TaxLabels,
                                TotalPrice = Convert.ToDouble(priceVariance.SellPrice) * (quantity),
                                isTaxable = p.isTaxable,
                                isTaxIncludedInPrice = p.isTaxIncluded,
                                TaxPercentage = p.TaxPercentage,
                                TaxAmount = (p.isTaxable) ? Convert.ToDouble(priceVariance.SellPrice) * (quantity) * (p.TaxPercentage / 100) : 0,
                                PriceVarianceId = priceVariance.ID,
                                PriceVarianceName = priceVariance.FullName.Length > 12 ? priceVariance.FullName.Substring(0, 12) : priceVariance.FullName,
                                PriceVarianceBP = "Visible",
                                TaxId = p.TaxId.ToString(),
                                SaleNote = ""
                            });

                            if (CustomerScreenWindow != null)
                            {
                                CustomerScreenWindow.AddItemToCustomerDisplayList(new PosSaleOrderProducts
                                {
                                    ProductId = p.ID,
                                    CategoryId = p.CategoryId.ToString(),
                                    ProductName = p.FullName,
                                    PricePerUnit = Convert.ToDouble(priceVariance.SellPrice),
                                    Quantity = quantity,
                                    TaxLabels = p.TaxLabels,
                                    TotalPrice = Convert.ToDouble(priceVariance.SellPrice) * (quantity),
                                    isTaxable = p.isTaxable,
                                    isTaxIncludedInPrice = p.isTaxIncluded,
                                    TaxPercentage = p.TaxPercentage,
                                    TaxAmount = (p.isTaxable) ? Convert.ToDouble(priceVariance.SellPrice) * (quantity) * (p.TaxPercentage / 100) : 0,
                                    PriceVarianceName = "",
                                    PriceVarianceBP = "Hidden",
                                    TaxId = p.TaxId.ToString(),
                                    SaleNote = ""
                                });
                            }

                        }
                        else
                        {
                            mainGrid.IsEnabled = false;
                            DialogBox.ShowMDDialogBox("Error Message ", "Unable to find selected Price Variance, Please select a suitable price variance.", "POSMessage");
                        }


                    }
                }
                // The list is a plain List, so the view must be refreshed before totals and button
                // states are read from it.
                PosListViewDetails.Items.Refresh();
                ChangeTotalPriceandItemsCount();
                // Pay, cancel and discount are enabled once the cart has a line; the delete,
                // decrease and cancel paths turn them off again when the cart empties.
                if (PosListViewDetails.Items.Count > 0)
                {
                    _posPayForOrder.IsEnabled = true;
                    _posCancelOrder.IsEnabled = true;
                    discountBtn.IsEnabled = true;
                }
            }
            else
            {
                mainGrid.IsEnabled = false;
                DialogBox.ShowMDDialogBox("Error Message ", "Unable to get correct quantity for product, Please enter a right number for quantity of Product.", "POSMessage");
            }
        }
        /// <summary>
        /// Goes back one category page, stopping at page 1.
        /// </summary>
        private void _categoriesPrevButton_Click(object sender, RoutedEventArgs e)
        {
            if (CurrentCategoriesPage != 1)
            {
                CurrentCategoriesPage = CurrentCategoriesPage - 1;
                loadProductsCategorgies();
            }
        }

        /// <summary>
        /// Goes forward one category page and reloads the strip.
        /// </summary>
        private void _categoriesNextButton_Click(object sender, RoutedEventArgs e)
        {
            if (CurrentCategoriesPage != TotalCategoriesPages && CurrentCategoriesPage <= TotalCategoriesPages)
            {
                CurrentCategoriesPage = CurrentCategoriesPage + 1;
                loadProductsCategorgies();
            }
        }
        /// <summary>
        /// Draft orders saved per table by _posDraftForOrder_Click; their count is shown on
        /// _posDraftBadge.
        /// </summary>
        List<POSSaleOrder> _tPOSSaleOrder = new List<POSSaleOrder>();
        /// <summary>
        /// Removes the selected cart line and tells the customer screen to drop that product. When
        /// the cart ends up empty, the cancel button's handler runs to reset the discount and the
        /// buttons.
        /// </summary>
        private void _delPosSingleRecord_Click(object sender, RoutedEventArgs e)
        {

            PosSaleOrderProducts psod = (PosSaleOrderProducts)PosListViewDetails.SelectedItem;

            if (psod != null)
            {
                _ps_.Remove(psod);

                if (CustomerScreenWindow != null)
                {
                    CustomerScreenWindow._detItem(Convert.ToInt32(psod.ProductId));
                }
            }
            PosListViewDetails.Items.Refresh();
            if (PosListViewDetails.Items.Count <= 0)
            {
                // Raising Click on _posCancelOrder reuses its handler to clear the cart state and
                // reset the discount to 0.
                _posCancelOrder.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                _posPayForOrder.IsEnabled = false;
                _posCancelOrder.IsEnabled = false;
                discountBtn.IsEnabled = false;
            }

            ChangeTotalPriceandItemsCount();
        }
        /// <summary>
        /// Empties the cart, resets the discount to 0, disables the order buttons and redraws the
        /// totals. It also clears the customer screen, unless a paid order is still being finished.
        /// </summary>
        private void _posCancelOrder_Click(object sender, RoutedEventArgs e)
        {
            _ps_.Clear();
            // While orderProcessConditionForCS is 1, the customer screen keeps showing the paid
            // sale; it is cleared in the print step instead.
            if(orderProcessConditionForCS != 1)
            {
                if (CustomerScreenWindow != null)
                {
                    CustomerScreenWindow._clearItems();
                }
            }
          


            this.discountTextbox.Text = "0";
            PosListViewDetails.Items.Refresh();
            _posPayForOrder.IsEnabled = false;
            _posCancelOrder.IsEnabled = false;
            discountBtn.IsEnabled = false;
            ChangeTotalPriceandItemsCount();
        }

        /// <summary>
        /// Lowers the selected line by one unit. At 0 the line is removed; otherwise its total and
        /// tax are recomputed, so 3 at 20 with 10% tax becomes 2, 40 and 4. The customer screen is
        /// told either way.
        /// </summary>
        private void _decreaseQty_Click(object sender, RoutedEventArgs e)
        {
            PosSaleOrderProducts ps = (PosSaleOrderProducts)PosListViewDetails.SelectedItem;


            if (ps != null)
            {
                ps.Quantity = ps.Quantity - 1;
                if (ps.Quantity == 0)
                {
                    _ps_.Remove(ps);
                }
                else
                {
                    ps.TotalPrice = ps.Quantity * ps.PricePerUnit;
                    ps.TaxAmount = (ps.isTaxable) ? ps.TotalPrice * (ps.TaxPercentage / 100) : 0;
                }

                if (CustomerScreenWindow != null)
                {
                    CustomerScreenWindow._decreaseQty(Convert.ToInt32(ps.ProductId));
                }
            }
            PosListViewDetails.Items.Refresh();

            // Removing the last line resets the order through the cancel handler, which also
            // disables the buttons.
            if (PosListViewDetails.Items.Count == 0)
            {
                _posCancelOrder.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            }

            ChangeTotalPriceandItemsCount();
        }

        /// <summary>
        /// Raises the selected line by one unit and recomputes its total and tax from the stored
        /// unit price and rate; there is no stock check on this path.
        /// </summary>
        private void _increaseQty_Click(object sender, RoutedEventArgs e)
        {
            PosSaleOrderProducts ps = (PosSaleOrderProducts)PosListViewDetails.SelectedItem;

            if (ps != null)
            {
                ps.Quantity = ps.Quantity + 1;
                ps.TotalPrice = ps.Quantity * ps.PricePerUnit;
                ps.TaxAmount = (ps.isTaxable) ? ps.TotalPrice * (ps.TaxPercentage / 100) : 0;

                if (CustomerScreenWindow != null)
                {
                    CustomerScreenWindow._increaseQty(Convert.ToInt32(ps.ProductId));
                }
            }

            PosListViewDetails.Items.Refresh();
            ChangeTotalPriceandItemsCount();
        }
        /// <summary>
        /// Looks up a product on every change of the barcode box, so a scanner that types the code
        /// adds the product as soon as the text matches a barcode, and the box is emptied for the
        /// next scan. Text that matches nothing stays in the box.
        /// </summary>
        private void ProductBarbode_TextChanged(object sender, TextChangedEventArgs e)
        {


            Product pbycode = new ProductsM().SelectSingleRecord(0, null, productBarbode.Text);
            if (pbycode != null)
            {
                CheckProductInStock(pbycode);
                productBarbode.Text = "";
                productBarbode.Focus();
            }
        }
        private void ProductSku_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        /// <summary>
        /// SKU lookup runs only on Enter. The box is cleared only when a product is found, so a
        /// wrong SKU stays visible for correction.
        /// </summary>
        private void productSku_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Product pbysku = new ProductsM().SelectSingleRecord(0, productSku.Text, null);
                if (pbysku != null)
                {
                    CheckProductInStock(pbysku);
                    productSku.Text = "";
                    productSku.Focus();
                }
            }

        }

        private void ListOfPremises_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// SelectedValue becomes the customer ID; a value of 0 or less blocks payment.
        /// </summary>
        private void ListOfCustomers_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CustomerIdOfPos = Convert.ToInt32(ListOfCustomers.SelectedValue);


        }
        /// <summary>
        /// Last total computed by ChangeTotalPriceandItemsCount, passed to the finalizing window as
        /// the amount due.
        /// </summary>
        double TotalPriceOfSale;
        /// <summary>
        /// Shift, premises and tax IDs are set again at the start of each payment from the
        /// employee's premises.
        /// </summary>
        int ShiftIdOfPos;
        int CustomerIdOfPos;
        int PremisesIdOfPos;
        int TaxIdOfPos;
        /// <summary>
        /// True when the premises fixes the tax; false makes the pay flow ask for a tax type.
        /// </summary>
        bool UseStaticSelectionOfTaxForPos = true;
        /// <summary>
        /// Amounts paid through the first and second payment methods, read from the finalizing
        /// window.
        /// </summary>
        double AmountPaidViaFPM;
        double AmountPaidViaSPM;
        string OrderComments = "";
        /// <summary>
        /// The order being finished. It is set after a successful save, read by the portal
        /// submission and print steps, and set back to null when _acceptPrint_Click or
        /// _cancelPrint_Click ends.
        /// </summary>
        POSSaleOrder _pOSSaleOrder;
        Setting _posSettings;
        CustomerScreenWindow CustomerScreenWindow;
        /// <summary>
        /// Runs the whole payment in order: a registry check through DatabaseFileVerification, an
        /// open sale day, the premises, shift and tax setup, a selected customer and the permission
        /// to add sales. Then come modal windows for order type, payment method, tax type (unless
        /// the premises fixes it) and the final amounts. A failed step shows a dialog and stops. An
        /// exception is logged, reported in a message box, and the main grid is enabled again.
        /// </summary>
        private void _posPayForOrder_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DatabaseFileVerification dfVc = new DatabaseFileVerification();
                if (!dfVc.ReadRegistry())
                {
                    DialogBox.ShowMDDialogBox("Error Message ", "Unable to process your order, there is an internal problem, Kindly contact your system Administrator ! ", "POSMessage");

                }
                else

                {
                    SalesM sM = new SalesM();
                    // GerSaleOpeningClosingStatus is true while a sale day is open; the Z reports
                    // below need it to be false.
                    if (sM.GerSaleOpeningClosingStatus())
                    {
                        int cid = Convert.ToInt32(Application.Current.Properties["EmployeeId"].ToString());

                        ContactsM cM = new ContactsM();
                        Contact c = cM.SelectSingleContact(cid);

                        PremisesM prm = new PremisesM();
                        Premise p = prm.SelectSingleRecord(Convert.ToInt32(c.PremisesId));

                        ShiftsM sM1 = new ShiftsM();
                        Shift sd = sM1.GetShiftByPremise(Convert.ToInt32(c.PremisesId));
                        // Without a shift, ShiftIdOfPos is 0 and the label says no order has been
                        // sold yet.
                        ShiftIdOfPos = sd == null ? 0 : Convert.ToInt32(sd.ID);
                        ShiftNameForPos.Content = sd == null ? "Last Order Shift Name : No Any Order Sold yet " : "Last Order Shift Name : " + sd.FullName;

                        PremisesIdOfPos = p == null ? 0 : Convert.ToInt32(p.ID);
                        // With no premises record, the tax is not fixed, so the tax type dialog
                        // will be shown.
                        UseStaticSelectionOfTaxForPos = (p == null) ? false : p.isStaticTaxEnabled;
                        TaxIdOfPos = (p == null && !UseStaticSelectionOfTaxForPos) ? 0 : Convert.ToInt32(p.TaxId);

                        // A customer must be chosen before any payment window opens.
                        if (CustomerIdOfPos <= 0)
                        {
                            ListOfCustomers.Focus();

                            mainGrid.IsEnabled = false;
                            DialogBox.ShowMDDialogBox("Error Message ", "Please Select A Customer For POS ! ", "POSMessage");

                        }
                        else
                        {
                            UsersM uM = new UsersM();
                            UserRolePermissions ugp = uM.GetCurrentUserPermissions();
                            // The add-sale permission of the current user gates the rest of the
                            // flow; without it, the access error dialog is shown.
                            if (ugp.AddPermissionForPosSale)
                            {
                                mainGrid.IsEnabled = false;
                                POSOrderTypeWindow pOTW = new POSOrderTypeWindow();
                                pOTW.ShowDialog();
                                // An order type ID of 0 means the window closed without a choice.
                                if (pOTW._orderTypeID == 0)
                                {
                                    mainGrid.IsEnabled = false;

                                    DialogBox.ShowMDDialogBox("Error Message ", "Unable To Select Any Order Type, Please Select An Order Type ! ", "POSMessage");
                                }
                                else
                                {
                                    mainGrid.IsEnabled = false;

                                    POSPaymentMethodWindow pOPTW = new POSPaymentMethodWindow();
                                    pOPTW.ShowDialog();
                                    // True only when the tax type was picked in the dialog here
                                    // and not fixed by the premises; it is passed to the
                                    // finalizing window.
                                    bool BoolForCheckTaxTypeWindowTriggerable = false;
                                    if (pOPTW._paymentMethodID == 0)
                                    {
                                        mainGrid.IsEnabled = false;

                                        DialogBox.ShowMDDialogBox("Error Message ", "Unable To Select Any Payment Method, Please Select A Payment Method ! ", "POSMessage");
                                    }
                                    else
                                    {
                                        // Only premises without a fixed tax are asked. The chosen
                                        // tax ID is also sent to the customer screen.
                                        if (!UseStaticSelectionOfTaxForPos)
                                        {
                                            POSTaxTypeWindow pTW = new POSTaxTypeWindow();
                                            pTW.ShowDialog();
                                            TaxIdOfPos = pTW._taxTypeID;
                                            BoolForCheckTaxTypeWindowTriggerable = (!UseStaticSelectionOfTaxForPos && TaxIdOfPos > 0);

                                            if (CustomerScreenWindow != null)
                                            {
                                                CustomerScreenWindow._taxValue(TaxIdOfPos);
                                            }
                                        }

                                        if (!UseStaticSelectionOfTaxForPos && TaxIdOfPos == 0)
                                        {
                                            mainGrid.IsEnabled = false;
                                            DialogBox.ShowMDDialogBox("Error Message ", "Unable To Select Any Tax Type, Please Select A Tax Type ! ", "POSMessage");
                                        }
                                        else
                                        {
                                            mainGrid.IsEnabled = false;

                                            // The finalizing window gets the cart itself, the
                                            // total, the chosen order type, payment method and
                                            // tax, and the customer screen, and returns the
                                            // amounts, balance and final product list.
                                            POSOrderFinalizingWindow pOFOW = new POSOrderFinalizingWindow(TotalPriceOfSale, pOPTW._paymentMethodID, ListOfCustomers.Text, pOTW._orderTypeID, _ps_, TaxIdOfPos, BoolForCheckTaxTypeWindowTriggerable, CustomerScreenWindow);
                                            // The discount chosen on this screen is charged and saved; the amount box keeps the focus.
                                            pOFOW.discountTextbox.Text = discountTextbox.Text;
                                            pOFOW.amountReceivedFromClientViaPPM.Focus();
                                            pOFOW.ShowDialog();

                                            mainGrid.IsEnabled = true;

                                            // These values are read after ShowDialog returns, when
                                            // the window has closed.
                                            AmountPaidViaFPM = pOFOW.amountPaidViaFPM;
                                            AmountPaidViaSPM = pOFOW.amountPaidViaSPM;
                                            OrderComments = pOFOW.orderComments;
                                            if (CustomerScreenWindow != null)
                                            {
                                                // The customer screen shows the combined amount
                                                // received through both payment methods.
                                                CustomerScreenWindow._customerCash((AmountPaidViaFPM+AmountPaidViaSPM).ToString());
                                            }
                                            // A negative balance means the amounts entered are
                                            // below the amount due; 0 or more completes the sale.
                                            if (pOFOW.BalanceAmount >= 0)
                                            {
                                                // From here on, clearing the cart leaves the
                                                // customer screen showing this sale.
                                                orderProcessConditionForCS = 1;
                                                mainGrid.IsEnabled = false;

                                                Random rnd = new Random();
                                                DateTime openingDate = Convert.ToDateTime(sM.CurrentSaleDate());

                                                _pOSSaleOrder = new POSSaleOrder();
                                                // The order number joins, with no separators, a
                                                // random number from 1000 to 9,999,999, the sale day
                                                // as yyyyMMdd, the clock time as HHmmss, then the
                                                // customer, premises, employee and shift IDs. Its
                                                // length therefore varies with those parts.
                                                _pOSSaleOrder.OrderNum = rnd.Next(1000, 10000000).ToString() + openingDate.ToString("yyyyMMdd") + System.DateTime.Now.ToString("HHmmss") + CustomerIdOfPos.ToString() + PremisesIdOfPos.ToString() + Application.Current.Properties["EmployeeId"].ToString() + ShiftIdOfPos.ToString();
                                                _pOSSaleOrder.OrderType = pOTW._orderTypeID;
                                                _pOSSaleOrder.FirstPaymentMethodTypeID = pOFOW.firstPaymentMethodID;
                                                // The second payment method is recorded only when
                                                // some amount was paid through it; otherwise it is
                                                // 0.
                                                _pOSSaleOrder.SecondPaymentMethodTypeID = (AmountPaidViaSPM > 0) ? pOFOW.secondPaymentMethodID : 0;
                                                // The saved discount is the one the finalizing
                                                // window reports, not discountTextbox.
                                                _pOSSaleOrder.Discount = pOFOW.posDiscount;
                                                _pOSSaleOrder.TaxId = TaxIdOfPos.ToString();
                                                _pOSSaleOrder.AmountGivenByCustomerViaFirstPM = this.AmountPaidViaFPM;
                                                _pOSSaleOrder.AmountGivenByCustomerViaSecondPM = this.AmountPaidViaSPM;
                                                _pOSSaleOrder.BalanceOfCustomer = pOFOW.BalanceAmount;
                                                _pOSSaleOrder.CustomerId = CustomerIdOfPos.ToString();
                                                _pOSSaleOrder.PremisesId = PremisesIdOfPos.ToString();
                                                _pOSSaleOrder.isSold = 1;
                                                _pOSSaleOrder.SaleOrderComments = OrderComments;
                                                _pOSSaleOrder.RefundOrderComments = "";
                                                _pOSSaleOrder.EmployeeId = Application.Current.Properties["EmployeeId"].ToString();
                                                _pOSSaleOrder.ShiftId = ShiftIdOfPos.ToString();
                                                _pOSSaleOrder.ProductsList = pOFOW.ps;
                                                // The portal reference fields start as '0';
                                                // SubmitVMSSale, SubmitFBRSale or SubmitPRASale
                                                // replace them when a portal accepts the invoice.
                                                _pOSSaleOrder.VmsSaleRefNum = "0";
                                                _pOSSaleOrder.SalePostedAt = "0";
                                                _pOSSaleOrder.FbrSaleRefNum = "0";
                                                _pOSSaleOrder.PraSaleRefNum = "0";



                                                _pOSSaleOrder._Time = System.DateTime.Now.ToString("HH:mm:ss tt");
                                                // _Date uses the opened sale day, while _Time,
                                                // _Month, _Year and _DateAndTime use the clock, so
                                                // an order made after midnight on a day still open
                                                // keeps the earlier _Date.
                                                _pOSSaleOrder._Date = openingDate.ToString("dd/MM/yyyy");
                                                _pOSSaleOrder._Month = System.DateTime.Now.ToString("MMM");
                                                _pOSSaleOrder._Year = System.DateTime.Now.ToString("yyyy");

                                                _pOSSaleOrder._DateAndTime = System.DateTime.Now.ToString("yyyy-MM-dd") + " " + _pOSSaleOrder._Time;



                                                // AddSaleOrder returns the saved order, which
                                                // replaces the local one and carries the ID the
                                                // portal updates use; null means the save failed.
                                                _pOSSaleOrder = sM.AddSaleOrder(_pOSSaleOrder);

                                                if (_pOSSaleOrder != null)
                                                {

                                                    // The registry is updated with the new order number
                                                    // after a successful save.
                                                    dfVc.updateRegistry(_pOSSaleOrder.OrderNum, _pOSSaleOrder);

                                                    // The premises picks a portal through three flags.
                                                    // Exactly one of VMS, FBR or PRA being set picks
                                                    // that portal; none, or more than one, goes straight
                                                    // to the print step.
                                                    if (p.isVmsDefaultISF && !p.isFbrDefaultISF && !p.isPraDefaultISF)
                                                    {
                                                        VMSsM vsM = new VMSsM();

                                                        VMS vformain = vsM.SelectSingleRecord(Convert.ToInt32(p.VMSId));

                                                        if (_pOSSaleOrder != null && vformain != null)
                                                        {
                                                            CommonUE comUE = new CommonUE();
                                                            if (comUE.ConvertToBooleanVHE(vformain.AskBeforeSubmit))
                                                            {
                                                                // The cart is cleared first. Since
                                                                // orderProcessConditionForCS is 1, the customer
                                                                // screen keeps the sale while the question is
                                                                // answered.
                                                                _posCancelOrder.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));

                                                                DialogBox.ShowMDDialogBox("VMS Online Invoice Submission Message", "Do you want to submit this invoice to VMS online portal ? ", "VMSOnlineInvoiceSubmitConfirmation");
                                                            }
                                                            else
                                                            {
                                                                _posCancelOrder.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));

                                                                // AskBeforeSubmit is off, so the invoice is sent at
                                                                // once and the print step follows from
                                                                // submitVMSSale.
                                                                submitVMSSale();

                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Without a VMS record for the premises, the order
                                                            // skips submission and goes to printing.
                                                            _posCancelOrder.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                                                            printConfirmationMessageBox();
                                                        }
                                                    }
                                                    else if (p.isFbrDefaultISF && !p.isVmsDefaultISF && !p.isPraDefaultISF)
                                                    {
                                                        // FBR branch, with the same ask, submit or print
                                                        // choices as the VMS branch.
                                                        FBRsM fbrM = new FBRsM();

                                                        FBR fbrformain = fbrM.SelectSingleRecord(Convert.ToInt32(p.FBRId));

                                                        if (_pOSSaleOrder != null && fbrformain != null)
                                                        {
                                                            CommonUE comUE = new CommonUE();
                                                            if (comUE.ConvertToBooleanVHE(fbrformain.AskBeforeSubmit))
                                                            {
                                                                _posCancelOrder.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));

                                                                DialogBox.ShowMDDialogBox("FBR Online Invoice Submission Message", "Do you want to submit this invoice to FBR online portal ? ", "FBROnlineInvoiceSubmitConfirmation");
                                                            }
                                                            else
                                                            {
                                                                _posCancelOrder.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));

                                                                submitFBRSale();

                                                            }
                                                        }
                                                        else
                                                        {
                                                            _posCancelOrder.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                                                            printConfirmationMessageBox();
                                                        }
                                                    }
                                                    else if (p.isPraDefaultISF && !p.isVmsDefaultISF && !p.isFbrDefaultISF)
                                                    {
                                                        // PRA branch, with the same ask, submit or print
                                                        // choices as the VMS branch.
                                                        PRAsM praM = new PRAsM();

                                                        PRA praformain = praM.SelectSingleRecord(Convert.ToInt32(p.PRAId));

                                                        if (_pOSSaleOrder != null && praformain != null)
                                                        {
                                                            CommonUE comUE = new CommonUE();
                                                            if (comUE.ConvertToBooleanVHE(praformain.AskBeforeSubmit))
                                                            {
                                                                _posCancelOrder.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));

                                                                DialogBox.ShowMDDialogBox("PRA Online Invoice Submission Message", "Do you want to submit this invoice to PRA online portal ? ", "PRAOnlineInvoiceSubmitConfirmation");
                                                            }
                                                            else
                                                            {
                                                                _posCancelOrder.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));

                                                                submitPRASale();

                                                            }
                                                        }
                                                        else
                                                        {
                                                            _posCancelOrder.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                                                            printConfirmationMessageBox();
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // No single portal is set, so the order goes
                                                        // straight to printing.
                                                        _posCancelOrder.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                                                        printConfirmationMessageBox();
                                                    }

                                                }
                                                else
                                                {

                                                    // The save failed: the cart is cleared and an error
                                                    // is shown, and _pOSSaleOrder is null, so no print
                                                    // step follows.
                                                    _posCancelOrder.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));

                                                    DialogBox.ShowMDDialogBox("Error Message ", "Unable To Process Your Sales Order Due to Error in Products List, Please Contact System Administrator.", "POSMessage");


                                                }




                                            }
                                            else
                                            {
                                                mainGrid.IsEnabled = false;

                                                // The amount entered was too low; the cart stays as
                                                // it was, so the cashier can pay again.
                                                DialogBox.ShowMDDialogBox("Error Message ", "Unable To Process Your Sales Order, Amount You Have Entered is less than the Sales Order Required Amount, Please Enter Correct Amount ! ", "POSMessage");
                                            }

                                        }
                                    }
                                }
                            }
                            else
                            {
                                mainGrid.IsEnabled = false;
                                DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "POSMessage");
                            }
                        }

                    }
                    else
                    {
                        mainGrid.IsEnabled = false;

                        DialogBox.ShowMDDialogBox("Error Message ", "Currently Sale Status is Closed , Kindly Open a new Sale Date to make Sales. " + Environment.NewLine + " You Can Start New Sale Date by going into Dashboard > Day Opening/Closing > Open New Day/Date For Sale .", "POSMessage");

                    }

                }
            }
            catch (Exception x)
            {
                // Any exception in the flow is logged, reported in a message box, and the main
                // grid is enabled again.
                log.Error(x);
                MessageBox.Show("Unable to process order due to an error, kindly report this error to your system administrator", "Error Message", MessageBoxButton.OK, MessageBoxImage.Error);
                mainGrid.IsEnabled = true;

            }
        }

        /// <summary>
        /// Opens the old-order window for printing, with the POS settings; the main grid is
        /// disabled while it is open.
        /// </summary>
        private void PrintOldOrder_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {

            mainGrid.IsEnabled = false;
            PrintOrReturnOldOrderWindow prow = new PrintOrReturnOldOrderWindow(_posSettings);
            prow.ShowDialog();
            mainGrid.IsEnabled = true;
        }

        /// <summary>
        /// Opens the same window as PrintOldOrder, used here for returns.
        /// </summary>
        private void ReturnOldOrder_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            mainGrid.IsEnabled = false;
            PrintOrReturnOldOrderWindow prow = new PrintOrReturnOldOrderWindow(_posSettings);
            prow.ShowDialog();
            mainGrid.IsEnabled = true;
        }
        /// <summary>
        /// Print step for the finished order. It enables the screen again, prints the configured
        /// number of customer receipts and, if any product in the order is cookable, kitchen
        /// receipts, then shows the final balance and clears the customer screen.
        /// printConfirmationMessageBox calls it with null arguments when confirmation is off.
        /// </summary>
        private async void _acceptPrint_Click(object sender, RoutedEventArgs e)
        {
           
            mainGrid.IsEnabled = true;

            if (_pOSSaleOrder != null)
            {

                // Printing runs off the UI thread so the window stays responsive. The order is
                // held in a local, so a sale completed meanwhile is not printed or shown in its
                // place nor cleared below.
                POSSaleOrder order = _pOSSaleOrder;
                await Task.Run(() =>
                {
                    if (_posSettings.EnableCustomerReceipt.Equals("True"))
                    {
                        // Prints NumberOfCustomerReceipts copies, pausing 500 ms after each one.
                        for (int i = 0; i < _posSettings.NumberOfCustomerReceipts; i++)
                        {
                            new OrderPrinting().PrintReceipt(order, _posSettings.CustomerInvPrintOpt, _posSettings.CustomerInvPaperSize, _posSettings.NameOfCustomerInvPrinter, "Customer Invoice", false);
                            Thread.Sleep(500);
                        }
                    }

                    bool isKitchenReceipt = false;

                    // One product marked cookable 'Yes' is enough to send a kitchen receipt, so
                    // the loop stops at the first.
                    foreach (PosSaleOrderProducts ps in order.ProductsList)
                    {
                        // Each line's product record is loaded again to read its CookableProduct
                        // value.
                        Product _sProd = new ProductsM().SelectSingleRecord(Convert.ToInt32(ps.ProductId), null, null);
                        if (_sProd.CookableProduct.Equals("Yes"))
                        {
                            isKitchenReceipt = true;
                            break;

                        }
                    }


                    // Kitchen receipts need both the setting and at least one cookable product.
                    if (_posSettings.EnableKitchenReceipt.Equals("True") & isKitchenReceipt)
                    {
                        for (int i = 0; i < _posSettings.NumberOfKitchenReceipts; i++)
                        {
                            new OrderPrinting().PrintReceipt(order, _posSettings.KitchenInvPrintOpt, _posSettings.KitchenInvPaperSize, _posSettings.NameOfKitchenInvPrinter, "Kitchen Invoice", true);
                            Thread.Sleep(500);
                        }
                    }
                });



                // The final message shows the customer's balance from the saved order.
                FinalPOSSaleMessageWindow fpmw = new FinalPOSSaleMessageWindow(order.BalanceOfCustomer.ToString(), order.PremisesId);
                fpmw.ShowDialog();

                if (CustomerScreenWindow != null)
                {
                    // The flag is reset only when a customer screen exists, and the screen is
                    // cleared now that the sale is over.
                    orderProcessConditionForCS = 0;
                    CustomerScreenWindow._clearItems();
                }


                if (_pOSSaleOrder == order)
                    _pOSSaleOrder = null;

            }

        }

        /// <summary>
        /// Dialogs disable mainGrid before they open; closing one enables it again.
        /// </summary>
        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            mainGrid.IsEnabled = true;

        }

        /// <summary>
        /// Accepting the VMS question submits the current order.
        /// </summary>
        private void _acceptVMSOnlineSubmit_Click(object sender, RoutedEventArgs e)
        {
            submitVMSSale();

        }
        /// <summary>
        /// Submits the current order to VMS. Success moves on to the print step; a false result or
        /// an exception shows the VMS error dialog instead.
        /// </summary>
        void submitVMSSale()
        {
            try
            {
                if (SubmitVMSSale(_pOSSaleOrder))
                {
                    printConfirmationMessageBox();
                }
                else
                {
                    mainGrid.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("VMS Online Invoice Submission Error Message", " Sorry, Unable to submit this Invoice to VMS Online Portal, May be Service is unavailable or configuration is not correct. ", "ErrorVMSOnlineInvoiceSubmitConfirmation");

                }


            }
            catch (Exception x)
            {
                mainGrid.IsEnabled = false;
                DialogBox.ShowMDDialogBox("VMS Online Invoice Submission Error Message", " Sorry, Unable to submit this Invoice to VMS Online Portal, May be Service is unavailable or configuration is not correct. ", "ErrorVMSOnlineInvoiceSubmitConfirmation");

            }


        }

        /// <summary>
        /// Builds the VMS invoice of the order, submits it and stores the reply on the order. True
        /// only when the portal accepted it. Exceptions pass to the caller, which shows the error.
        /// </summary>
        internal static bool SubmitVMSSale(POSSaleOrder _pOSSaleOrder)
        {
            VMSsM vsM = new VMSsM();

            // The VMS settings are found through the order's premises, so PremisesId must name an
            // existing premises record.
            VMS vformain = vsM.SelectSingleRecord(Convert.ToInt32(new PremisesM().SelectSingleRecord(Convert.ToInt32(_pOSSaleOrder.PremisesId)).VMSId));

            VMSOrderModel vMSOrder = new VMSOrderModel();

            vMSOrder.DateAndTimeOfIssue = _pOSSaleOrder._DateAndTime;
            // Cashier and buyer fields come from the TIN values on the order.
            vMSOrder.Cashier = _pOSSaleOrder.EmployeeTin;
            vMSOrder.BD = _pOSSaleOrder.CustomerTinNtn;
            vMSOrder.BuyerCostCenterId = "";
            // Invoice type, transaction type and payment type are fixed to a normal cash sale,
            // whatever payment methods the order used.
            vMSOrder.IT = "Normal";
            vMSOrder.TT = "Sale";
            vMSOrder.PaymentType = "Cash";
            vMSOrder.InvoiceNumber = _pOSSaleOrder.OrderNum;
            vMSOrder.ReferentDocumentNumber = "";
            vMSOrder.ReferentDocumentDateAndTime = _pOSSaleOrder._DateAndTime;
            vMSOrder.PAC = vformain.PAC;
            // The options ask the service to leave out the QR code and the text version of the
            // invoice.
            vMSOrder.Options = new VMSOptions { OmitQRCodeGen = "1", OmitTextualRepresentation = "1" };


            List<VMSProductList> prd = new List<VMSProductList>();
            foreach (PosSaleOrderProducts ps in _pOSSaleOrder.ProductsList)
            {
                VMSProductList vid = new VMSProductList();
                vid.Name = ps.ProductName;
                vid.Quantity = ps.Quantity;
                vid.UnitPrice = ps.PricePerUnit;
                // Each item's tax IDs are turned into tax labels and split into an array.
                vid.Labels = addTaxLabels(ps.TaxLabels).Split(',').ToArray();

                // The item total is quantity times unit price, with no discount or tax applied.
                vid.TotalAmount = ps.Quantity * ps.PricePerUnit;

                prd.Add(vid);
            }

            vMSOrder.Items = prd;

            vMSOrder.Hash = "";

            VMSOnlineInvoiceSubmission sbmtvmsonlnusingvmsservice = new VMSOnlineInvoiceSubmission();

            dynamic response = sbmtvmsonlnusingvmsservice.SubmitInvoice(vMSOrder, vformain);


            // The reply counts as accepted only when it has both 'IN' and 'VerificationUrl'; 'DT'
            // and 'IC' are then read as well.
            if (response != null && doesPropertyExist(response, "IN") && doesPropertyExist(response, "VerificationUrl"))
            {


                _pOSSaleOrder.VmsSaleRefNum = response["IN"];
                _pOSSaleOrder.VmsDateAndTime = response["DT"];
                _pOSSaleOrder.VmsInvoiceCounter = response["IC"];
                _pOSSaleOrder.SalePostedAt = response["VerificationUrl"];

                SalesM sM = new SalesM();

                // The VMS references are saved to the sale record by its ID, so the saved order
                // keeps them.
                sM.VMSSaleOrderUpdate(_pOSSaleOrder.ID, _pOSSaleOrder.VmsSaleRefNum, _pOSSaleOrder.VmsDateAndTime, _pOSSaleOrder.VmsInvoiceCounter, _pOSSaleOrder.SalePostedAt);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Turns a comma-separated list of tax IDs into a comma-separated list of their labels. IDs
        /// without a tax record are dropped, and text that is not a number makes Convert.ToInt32
        /// throw. A null or empty input gives an empty string, which the caller's Split turns into
        /// a single empty label.
        /// </summary>
        static string addTaxLabels(string tl)
        {
            string result = "";

            if (!string.IsNullOrEmpty(tl))
            {
                List<string> split_tl = tl.Split(',').ToList();
                List<string> split_tlLabels = new List<string>();

                foreach (string s in split_tl)
                {
                    int tax_id = Convert.ToInt32(s);
                    var tax = new TaxesM().SelectSingleRecord(tax_id);
                    if (tax != null)
                        split_tlLabels.Add(tax.Label);
                }
                result = String.Join(",", split_tlLabels.ToArray());
            }
            return result;
        }
        /// <summary>
        /// Checks for a key in a dynamic reply by indexing it: true if the key is found, false on
        /// KeyNotFoundException. Any other exception, such as the object having no string indexer,
        /// is not caught.
        /// </summary>
        public static bool doesPropertyExist(dynamic obj, string name)
        {
            try
            {
                var test = obj[name];
                return true;
            }
            catch (KeyNotFoundException)
            {
                return false;
            }



        }
        /// <summary>
        /// Declining online submission still moves on to the print step; the order stays saved
        /// without portal references.
        /// </summary>
        private void _cancelOnlineSubmit_Click(object sender, RoutedEventArgs e)
        {
            printConfirmationMessageBox();
        }
            

        /// <summary>
        /// Declining to print still shows the final balance, clears the customer screen, ends the
        /// order and enables the screen again.
        /// </summary>
        private void _cancelPrint_Click(object sender, RoutedEventArgs e)
        {
            FinalPOSSaleMessageWindow fpmw = new FinalPOSSaleMessageWindow(_pOSSaleOrder.BalanceOfCustomer.ToString(), _pOSSaleOrder.PremisesId);
            fpmw.ShowDialog();

            if (CustomerScreenWindow != null)
            {
                orderProcessConditionForCS = 0;
                CustomerScreenWindow._clearItems();
            }

            _pOSSaleOrder = null;
            mainGrid.IsEnabled = true;
        }

        /// <summary>
        /// Accepting the FBR question submits the current order.
        /// </summary>
        private void _acceptFBROnlineSubmit_Click(object sender, RoutedEventArgs e)
        {
            submitFBRSale();
        }
        /// <summary>
        /// Submits the current order to FBR. Success moves on to the print step; a false result or
        /// an exception shows the FBR error dialog, and an exception is also logged.
        /// </summary>
        void submitFBRSale()
        {
            try
            {
             

                if (SubmitFBRSale(_pOSSaleOrder))
                {
                    printConfirmationMessageBox();
                }
                else
                {
                    mainGrid.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("FBR Online Invoice Submission Error Message", " Sorry, Unable to submit this Invoice to Fbr Online Portal, May be Service is unavailable or configuration is not correct. ", "ErrorFBROnlineInvoiceSubmitConfirmation");

                }
            }
            catch (Exception x)
            {
                mainGrid.IsEnabled = false;
                log.Info(x);
                DialogBox.ShowMDDialogBox("FBR Online Invoice Submission Error Message", " Sorry, Unable to submit this Invoice to Fbr Online Portal, May be Service is unavailable or configuration is not correct. ", "ErrorFBROnlineInvoiceSubmitConfirmation");

            }


        }
        /// <summary>
        /// Builds the FBR invoice of the order, submits it and stores the reply on the order. True
        /// only when the portal accepted it. Exceptions pass to the caller, which shows the error.
        /// </summary>
        internal static bool SubmitFBRSale(POSSaleOrder _pOSSaleOrder)
        {
            FBRsM fbrM = new FBRsM();

            // The FBR settings are found through the order's premises; a missing FBR record makes
            // the method return false without sending anything.
            FBR fbrformain = fbrM.SelectSingleRecord(Convert.ToInt32(new PremisesM().SelectSingleRecord(Convert.ToInt32(_pOSSaleOrder.PremisesId)).FBRId));


            if (fbrformain != null)
            {
                // Example: lines of 3 at 100 and 1 at 50 give 350. A discount of 10 gives 35, so
                // the final amount is 315, and a tax of 16% gives 50.4 charged on the discounted
                // amount.
                double totalBillAmount = _pOSSaleOrder.ProductsList.Sum(x => (x.Quantity * x.PricePerUnit));
                double discountVal = (_pOSSaleOrder.Discount / 100) * totalBillAmount;
                double finalBillAmount = totalBillAmount - (discountVal);


                FbrInvTml fbrinvtml = new FbrInvTml();
                fbrinvtml.InvoiceNumber = "";
                fbrinvtml.POSID = fbrformain.POSID;
                fbrinvtml.USIN = _pOSSaleOrder.OrderNum;
                fbrinvtml.DateTime = _pOSSaleOrder._DateAndTime;

                fbrinvtml.TotalBillAmount = totalBillAmount;
                // TotalQuantity counts order lines, so the example above reports 2.
                fbrinvtml.TotalQuantity = _pOSSaleOrder.ProductsList.Count();
                fbrinvtml.TotalSaleValue = finalBillAmount;
                fbrinvtml.TotalTaxCharged = ((_pOSSaleOrder.TaxPercentage / 100) * finalBillAmount);
                fbrinvtml.Discount = discountVal;
                fbrinvtml.FurtherTax = 0;
                // The payment mode adds the first method's FBR/PRA type value to the second
                // method's value, or to 0 when there is no second method.
                fbrinvtml.PaymentMode = new PaymentMethodsM().SelectSingleRecord(_pOSSaleOrder.FirstPaymentMethodTypeID).PaymentMethodTypeForFBRnPRA + ((_pOSSaleOrder.SecondPaymentMethodTypeID > 0) ? new PaymentMethodsM().SelectSingleRecord(_pOSSaleOrder.SecondPaymentMethodTypeID).PaymentMethodTypeForFBRnPRA : 0);
                fbrinvtml.RefUSIN = null;
                fbrinvtml.InvoiceType = 1;

                    
                List<ITFFbrInvTml> ilist = new List<ITFFbrInvTml>();

                foreach (PosSaleOrderProducts ps in _pOSSaleOrder.ProductsList)
                {



                    ITFFbrInvTml itf = new ITFFbrInvTml();
                    itf.ItemName = ps.ProductName;
                    itf.ItemCode = ps.ProductCode;
                    itf.Quantity = ps.Quantity;
                    // Every item gets the same fixed PCT code and the order-wide tax rate.
                    itf.PCTCode = "00000000";
                    itf.TaxRate = _pOSSaleOrder.TaxPercentage;

                    // Per line, for 3 at 100 with a discount of 10: sale value 300, discount 30,
                    // SaleValue 270, and tax at 16% comes to 43.2.
                    double saleValue = ps.Quantity * ps.PricePerUnit;
                    double discountVal_s = (_pOSSaleOrder.Discount / 100) * saleValue;
                    itf.SaleValue = saleValue - ( discountVal_s);
                    itf.TotalAmount = saleValue;
                    itf.TaxCharged = ((_pOSSaleOrder.TaxPercentage / 100) * (saleValue - (discountVal_s)));
                    itf.Discount = discountVal_s;
                    itf.FurtherTax = 0;
                    itf.InvoiceType = 1;
                    itf.RefUSIN = null;
                    ilist.Add(itf);

                }

                fbrinvtml.Items = ilist;

                FBROnlineInvoiceSubmission fbrOis = new FBROnlineInvoiceSubmission();

                dynamic response = fbrOis.SubmitInvoice(fbrinvtml, fbrformain);


                // The reply must have both keys, and only Code '100' counts as accepted; any other
                // code returns false.
                if (response != null && doesPropertyExist(response, "InvoiceNumber") && doesPropertyExist(response, "Code"))
                {
                    if (Convert.ToString(response["Code"]).Equals("100"))
                    {
                        _pOSSaleOrder.FbrSaleRefNum = response["InvoiceNumber"];

                        // The FBR timestamp is the clock time of acceptance, not the order's own
                        // time.
                        _pOSSaleOrder.FbrSaleDateAndTime = System.DateTime.Now.ToString("yyyy-MM-dd") + " " + System.DateTime.Now.ToString("HH:mm:ss tt");



                        SalesM sM = new SalesM();
                        // The FBR invoice number and time are saved to the sale record by its ID.
                        sM.FBRSaleOrderUpdate(_pOSSaleOrder.ID, _pOSSaleOrder.FbrSaleRefNum, _pOSSaleOrder.FbrSaleDateAndTime);

                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Accepting the PRA question submits the current order.
        /// </summary>
        private void _acceptPRAOnlineSubmit_Click(object sender, RoutedEventArgs e)
        {
          
            submitPRASale();
        }
        /// <summary>
        /// Submits the current order to PRA. Success moves on to the print step; a false result or
        /// an exception shows the PRA error dialog, and an exception is also logged.
        /// </summary>
        void submitPRASale()
        {
            try
            {
               


                if (SubmitPRASale(_pOSSaleOrder))
                {
                    printConfirmationMessageBox();
                }
                else
                {
                    mainGrid.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("PRA Online Invoice Submission Error Message", " Sorry, Unable to submit this Invoice to PRA Online Portal, May be Service is unavailable or configuration is not correct. ", "ErrorPRAOnlineInvoiceSubmitConfirmation");

                }
            }
            catch (Exception x)
            {
                mainGrid.IsEnabled = false;
                log.Info(x);
                DialogBox.ShowMDDialogBox("PRA Online Invoice Submission Error Message", " Sorry, Unable to submit this Invoice to PRA Online Portal, May be Service is unavailable or configuration is not correct. ", "ErrorPRAOnlineInvoiceSubmitConfirmation");

            }
        }
        /// <summary>
        /// Builds the PRA invoice of the order, submits it and stores the reply on the order. True
        /// only when the portal accepted it. Exceptions pass to the caller, which shows the error.
        /// </summary>
        internal static bool SubmitPRASale(POSSaleOrder _pOSSaleOrder)
        {
            PRAsM praM = new PRAsM();

            // The PRA settings are found through the order's premises; a missing PRA record makes
            // the method return false.
            PRA praformain = praM.SelectSingleRecord(Convert.ToInt32(new PremisesM().SelectSingleRecord(Convert.ToInt32(_pOSSaleOrder.PremisesId)).PRAId));


            if (praformain != null)
            {
                // Same sums as the FBR invoice: lines of quantity times unit price, a percentage
                // discount, and tax on the discounted total.
                double totalBillAmount = _pOSSaleOrder.ProductsList.Sum(x => (x.Quantity * x.PricePerUnit));
                double discountVal = (_pOSSaleOrder.Discount / 100) * totalBillAmount;
                double finalBillAmount = totalBillAmount - (discountVal);


                PraInvTml fbrinvtml = new PraInvTml();
                fbrinvtml.InvoiceNumber = "";
                fbrinvtml.POSID = praformain.POSID;
                fbrinvtml.USIN = _pOSSaleOrder.OrderNum;
                fbrinvtml.DateTime = _pOSSaleOrder._DateAndTime;


                fbrinvtml.TotalBillAmount = totalBillAmount;
                // TotalQuantity counts order lines, not units.
                fbrinvtml.TotalQuantity = _pOSSaleOrder.ProductsList.Count();
                fbrinvtml.TotalSaleValue = finalBillAmount;
                fbrinvtml.TotalTaxCharged = ((_pOSSaleOrder.TaxPercentage / 100) * finalBillAmount);
                fbrinvtml.Discount = discountVal;
                fbrinvtml.FurtherTax = 0;
                // The payment mode is built the same way as in SubmitFBRSale, adding the second
                // method's value only when there is one.
                fbrinvtml.PaymentMode = new PaymentMethodsM().SelectSingleRecord(_pOSSaleOrder.FirstPaymentMethodTypeID).PaymentMethodTypeForFBRnPRA + ((_pOSSaleOrder.SecondPaymentMethodTypeID > 0) ? new PaymentMethodsM().SelectSingleRecord(_pOSSaleOrder.SecondPaymentMethodTypeID).PaymentMethodTypeForFBRnPRA : 0);
                fbrinvtml.RefUSIN = null;
                fbrinvtml.InvoiceType = 1;



                List<ITFPraInvTml> ilist = new List<ITFPraInvTml>();

                foreach (PosSaleOrderProducts ps in _pOSSaleOrder.ProductsList)
                {



                    ITFPraInvTml itf = new ITFPraInvTml();
                    itf.ItemName = ps.ProductName;
                    itf.ItemCode = ps.ProductCode;
                    itf.Quantity = ps.Quantity;
                    itf.PCTCode = "00000000";
                    itf.TaxRate = _pOSSaleOrder.TaxPercentage;
                    // Each item's discount and tax are worked out from its own quantity times unit
                    // price, as in the FBR invoice.
                    double saleValue = ps.Quantity * ps.PricePerUnit;

                    double discountVal_s = (_pOSSaleOrder.Discount / 100) * saleValue;
                    itf.SaleValue = saleValue - (discountVal_s);
                    itf.TotalAmount = saleValue;
                    itf.TaxCharged = ((_pOSSaleOrder.TaxPercentage / 100) * (saleValue - (discountVal_s)));
                    itf.Discount = discountVal_s;
                    itf.FurtherTax = 0;
                    itf.InvoiceType = 1;
                    itf.RefUSIN = null;
                    ilist.Add(itf);

                }

                fbrinvtml.Items = ilist;

                PRAOnlineInvoiceSubmission fbrOis = new PRAOnlineInvoiceSubmission();

                dynamic response = fbrOis.SubmitInvoice(fbrinvtml, praformain);


                // Only Code '100' with an InvoiceNumber present counts as accepted.
                if (response != null && doesPropertyExist(response, "InvoiceNumber") && doesPropertyExist(response, "Code"))
                {
                    if (Convert.ToString(response["Code"]).Equals("100"))
                    {
                        _pOSSaleOrder.PraSaleRefNum = response["InvoiceNumber"];

                        _pOSSaleOrder.PraSaleDateAndTime = System.DateTime.Now.ToString("yyyy-MM-dd") + " " + System.DateTime.Now.ToString("HH:mm:ss tt");



                        SalesM sM = new SalesM();
                        // The PRA invoice number and acceptance time are saved to the sale record
                        // by its ID.
                        sM.PRASaleOrderUpdate(_pOSSaleOrder.ID, _pOSSaleOrder.PraSaleRefNum, _pOSSaleOrder.PraSaleDateAndTime);

                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Closing this dialog moves on to the print step.
        /// </summary>
        private void DialogHost_DialogClosing_1(object sender, DialogClosingEventArgs eventArgs)
        {
            printConfirmationMessageBox();
        }
        /// <summary>
        /// Either asks whether to print, when the confirmation setting is 'True', or prints at once
        /// through _acceptPrint_Click. With no settings loaded, it prints at once.
        /// </summary>
        private void printConfirmationMessageBox()
        {
            if (_posSettings != null && _posSettings.EnablePOSPrintConfirmation.Equals("True"))
            {
                mainGrid.IsEnabled = false;
                DialogBox.ShowMDDialogBox("Print Invoice Confirmation Message ", "Do you want to print this order invoice ? ", "PrintConfirmation");
                PrintConfirmation.Focus();
            }
            else
            {
                _acceptPrint_Click(null, null);
            }
        }
        /// <summary>
        /// Asks whether to print at the kitchen printer, with mainGrid disabled while the dialog is
        /// up.
        /// </summary>
        private void kotPrintConfirmationMessageBox()
        {
            mainGrid.IsEnabled = false;
            DialogBox.ShowMDDialogBox("Print Invoice Confirmation Message ", "Do you want to print this order invoice at Kitchen Printer ? ", "PrintKotConfirmation");
            PrintConfirmation.Focus();
        }
        /// <summary>
        /// Closing this dialog moves on to the print step.
        /// </summary>
        private void DialogHost_DialogClosing_2(object sender, DialogClosingEventArgs eventArgs)
        {
            printConfirmationMessageBox();
        }

        /// <summary>
        /// Closing this dialog moves on to the print step.
        /// </summary>
        private void DialogHost_DialogClosing_3(object sender, DialogClosingEventArgs eventArgs)
        {
            printConfirmationMessageBox();
        }

        /// <summary>
        /// Opens the X report window; it has no sale-day check.
        /// </summary>
        private void XOneReport_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
         
            mainGrid.IsEnabled = false;
            XOneOrDailySaleShiftEndReportWindow xosew = new XOneOrDailySaleShiftEndReportWindow();
            xosew.ShowDialog();
            mainGrid.IsEnabled = true;
        }

        /// <summary>
        /// Z1 reports open only after the sale day is closed; while it is open, an error dialog
        /// explains how to close it.
        /// </summary>
        private void ZOneReport_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {



            SalesM sM = new SalesM();

            if (!sM.GerSaleOpeningClosingStatus())
            {
                mainGrid.IsEnabled = false;
                ZOneOrDailySaleEndReportWindow zosew = new ZOneOrDailySaleEndReportWindow();
                zosew.ShowDialog();
                mainGrid.IsEnabled = true;
            }
            else
            {
                mainGrid.IsEnabled = false;
                DialogBox.ShowMDDialogBox("Error Message ", "Unable to Open Window, Please Close the day sale first to get Z1 Sale Reports at the end of Sale Day .", "POSMessage");

            }



        }

        /// <summary>
        /// Z2 reports need the sale day closed as well.
        /// </summary>
        private void ZTwoReport_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        
            SalesM sM = new SalesM();

            if (!sM.GerSaleOpeningClosingStatus())
            {
                mainGrid.IsEnabled = false;
                ZTwoOrMonthlySaleEndReportWindow xosew = new ZTwoOrMonthlySaleEndReportWindow();
                xosew.ShowDialog();
                mainGrid.IsEnabled = true;
            }
            else
            {
                mainGrid.IsEnabled = false;
                DialogBox.ShowMDDialogBox("Error Message ", "Unable to Open Window, Please Close the day sale first to get Z2 Sale Reports at the end of Sale Month .", "POSMessage");

            }
        }

        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Applies the price variance picked by the radio button's Tag to the selected line: sets
        /// its unit price and total, marks that variance as selected on the first cart line with
        /// the same product, then refreshes the view and totals.
        /// </summary>
        private void RadioButton_Click(object sender, RoutedEventArgs e)
        {
            PosSaleOrderProducts ps = (PosSaleOrderProducts)PosListViewDetails.SelectedItem;
            RadioButton _rb = sender as RadioButton;
            if (ps != null)
            {

                // The Tag holds the variance ID. An ID not found among the line's variances
                // changes nothing.
                PriceVariance pv = ps.PriceVariances.Where(s => s.ID == Convert.ToInt32(_rb.Tag)).FirstOrDefault();
                if (pv != null)
                {
                    ps.PricePerUnit = pv.SellPrice;
                    ps.TotalPrice = ps.Quantity * ps.PricePerUnit;


                    // Only the first line with this product ID has its IsSelected flags updated,
                    // so exactly one of its variances ends up marked.
                    foreach (PosSaleOrderProducts psold in _ps_)
                    {
                        if (psold.ProductId.Equals(ps.ProductId))
                        {
                            foreach (PriceVariance pvold in psold.PriceVariances)
                            {
                                if (pvold.ID == Convert.ToInt32(_rb.Tag))
                                {
                                    pvold.IsSelected = true;
                                }
                                else
                                {
                                    pvold.IsSelected = false;
                                }
                            }
                            break;
                        }
                    }



                    PosListViewDetails.Items.Refresh();
                    ChangeTotalPriceandItemsCount();
                }
            }
        }

        private void czTwoReport_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void czOneReport_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Opens the X report by payment method and order type, with the main grid disabled while
        /// it is open.
        /// </summary>
        private void cxOneReport_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            mainGrid.IsEnabled = false;
            XOneOrDailyBYPMnOTSaleShiftEndReportWindow xosew = new XOneOrDailyBYPMnOTSaleShiftEndReportWindow();
            xosew.ShowDialog();
            mainGrid.IsEnabled = true;
        }

        /// <summary>
        /// Opens the reports shortcut window, with the main grid disabled while it is open.
        /// </summary>
        private void POSReportsSC_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            mainGrid.IsEnabled = false;
            POSReportsShortcut posShortcut = new POSReportsShortcut();
            posShortcut.ShowDialog();
            mainGrid.IsEnabled = true;
        }

        /// <summary>
        /// Edits the note on the selected line. The window opens with the current note, and
        /// whatever it returns replaces the note.
        /// </summary>
        private void _notePosSingleRecord_Click(object sender, RoutedEventArgs e)
        {
            PosSaleOrderProducts ps = (PosSaleOrderProducts)PosListViewDetails.SelectedItem;

            if (ps != null)
            {
                mainGrid.IsEnabled = false;
                ProductSaleNoteWindow prod = new ProductSaleNoteWindow(ps.ProductId, ps.SaleNote);
                prod.ShowDialog();
                ps.SaleNote = prod.productSaleNote;
                mainGrid.IsEnabled = true;
            }
            PosListViewDetails.Items.Refresh();
        }

        /// <summary>
        /// Lets the cashier change the price variance of the selected line, with the picker opening
        /// on the line's current variance.
        /// </summary>
        private void _paymentTypePosSingleRecord_Click(object sender, RoutedEventArgs e)
        {
            PosSaleOrderProducts ps = (PosSaleOrderProducts)PosListViewDetails.SelectedItem;

            if (ps == null)
            {
                return;
            }

                mainGrid.IsEnabled = false;
                // The second argument is the line's current variance ID, passed so the picker
                // starts from it.
                POSSelectProductPriceVarWindow sppv = new POSSelectProductPriceVarWindow(Convert.ToInt32(ps.ProductId), ps.PriceVarianceId);
                sppv.ShowDialog();
                mainGrid.IsEnabled = true;

                PriceVariance priceVariance = new ProductsM().SelectSingleRecordPVs(sppv._priceVariationID);


                if (priceVariance != null)
                {
                    // The update goes to the first cart line with this product ID.
                    int searchIndex = _ps_.FindIndex(x => x.ProductId.Equals(ps.ProductId));


                    if (searchIndex > -1)
                    {
                        _ps_[searchIndex].PriceVarianceId = priceVariance.ID;
                        _ps_[searchIndex].PriceVarianceName = priceVariance.FullName.Length > 12 ? priceVariance.FullName.Substring(0, 12) : priceVariance.FullName;
                        _ps_[searchIndex].PricePerUnit = priceVariance.SellPrice;
                        _ps_[searchIndex].TotalPrice = (_ps_[searchIndex].Quantity) * (priceVariance.SellPrice);
                        // The total and tax are recomputed at the new price: 2 units at 30 with
                        // 10% tax give 60 and 6.
                        _ps_[searchIndex].TaxAmount = (_ps_[searchIndex].isTaxable) ? _ps_[searchIndex].TotalPrice * (ps.TaxPercentage / 100) : 0;

                    }
                    else
                    {
                        mainGrid.IsEnabled = false;
                        DialogBox.ShowMDDialogBox("Error Message ", "Unable to find selected Price Variance, Please select a suitable price variance.", "POSMessage");
                    }
                }
                else
                {
                    mainGrid.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message ", "Unable to find selected Price Variance, Please select a suitable price variance.", "POSMessage");
                }
            
        
      
            PosListViewDetails.Items.Refresh();
            ChangeTotalPriceandItemsCount();
        }

        /// <summary>
        /// Opens the discount window with the current percentage, writes its result back,
        /// recomputes the totals and sends the new discount to the customer screen.
        /// </summary>
        private void discountBtn_Click(object sender, RoutedEventArgs e)
        {
            mainGrid.IsEnabled = false;
            DiscountWindow dw = new DiscountWindow(Convert.ToDouble(discountTextbox.Text));
            dw.ShowDialog();
            discountTextbox.Text = dw._discountVal.ToString();
            this.ChangeTotalPriceandItemsCount();
            mainGrid.IsEnabled = true;

            if(CustomerScreenWindow != null)
            {
                CustomerScreenWindow._discountValue(discountTextbox.Text);
            }
            
        }

        /// <summary>
        /// Left double-click toggles maximize; a single left press drags the window. DragMove needs
        /// the left button held, which this check ensures.
        /// </summary>
        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton== MouseButton.Left)
            {
                if(e.ClickCount == 2)
                {
                    this.AdjustWindowSize();
                }
                else
                {
                    this.DragMove();
                }
            }
        }

        /// <summary>
        /// Same toggle as _MaxMinBtn_Click, used for a double-click on the drag area.
        /// </summary>
        private void AdjustWindowSize()
        {
            String windowState = this.WindowState.ToString().ToLower();

            if (windowState.Contains("maximized"))
            {
                this.WindowState = WindowState.Normal;
                _win_minmax_icon.Kind = PackIconKind.ArrowExpand;
            }
            else
            {
                _win_minmax_icon.Kind = PackIconKind.ArrowCollapse;
                this.WindowState = WindowState.Maximized;
            }
        }

        /// <summary>
        /// With items in the cart, saves them as a draft for the selected table and empties the
        /// cart. With an empty cart, opens the drafts window, which can replace the draft list or
        /// load one draft back into the cart.
        /// </summary>
        private void _posDraftForOrder_Click(object sender, RoutedEventArgs e)
        {

            if (_ps_.Count> 0)
            {
                // A table is required; a SelectedValue of null or '-1' counts as no table.
                if(ListOfTables.SelectedValue != null && !ListOfTables.SelectedValue.ToString().Equals("-1"))
                {
                    POSSaleOrder pOSSaleOrder = new POSSaleOrder();

                    pOSSaleOrder.TableId = ListOfTables.SelectedValue.ToString();
                    pOSSaleOrder.TableFullName = ListOfTables.Text.ToString();

                    // The draft gets its own list of the same line objects, so _ps_.Clear() in the
                    // cancel handler does not empty it.
                    List<PosSaleOrderProducts> ppsDraft = new List<PosSaleOrderProducts>();
                    foreach (PosSaleOrderProducts ps in _ps_)
                    {
                        ppsDraft.Add(ps);
                    }

                    // Draft times use the clock, not the opened sale day.
                    pOSSaleOrder._Time = System.DateTime.Now.ToString("HH:mm:ss tt");
                    pOSSaleOrder._Date = System.DateTime.Now.ToString("dd/MM/yyyy");
                    pOSSaleOrder._Month = System.DateTime.Now.ToString("MMM");
                    pOSSaleOrder._Year = System.DateTime.Now.ToString("yyyy");
                    pOSSaleOrder._DateAndTime = System.DateTime.Now.ToString("yyyy-MM-dd") + " " + pOSSaleOrder._Time;


                    pOSSaleOrder.ProductsList = ppsDraft;
                    _tPOSSaleOrder.Add(pOSSaleOrder);

                    this._posDraftBadge.Badge = _tPOSSaleOrder.Count();
                   // The cancel handler then clears the cart, the discount and the customer
                   // screen.
                   this._posCancelOrder.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                    // The table choice is reset to the first entry for the next order.
                    ListOfTables.SelectedIndex = 0;
                }
                else
                {
                    mainGrid.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message ", "Please select a Table to save this order as a draft.", "POSMessage");
                }


                
            }
            else
            {



               
                POSDraftsWindow pdw = new POSDraftsWindow(_tPOSSaleOrder);
                pdw.ShowDialog();
                if (pdw.LoadDraftSaleList)
                {
                    // The drafts window may return a changed list, for example after drafts were
                    // removed there.
                    _tPOSSaleOrder = pdw._tpo;
                }
                if (pdw.LoadDraftSaleOrder)
                {

                    // A loaded draft is rebuilt one unit at a time through CheckProductInStock, so
                    // stock checks, quantity dialogs and variance pickers run again for each unit,
                    // and prices come from the current product record rather than the draft.
                    foreach (PosSaleOrderProducts ps in pdw.LoadDraftedSaleOrder.ProductsList)
                    {
                        Product p = new ProductsM().SelectSingleRecord(Convert.ToInt32(ps.ProductId), null, null);
                        if (ps.Quantity > 1)
                        {


                            for (int i = 1; i <= Convert.ToInt32(ps.Quantity); i++)
                            {
                                CheckProductInStock(p);
                            }




                        }
                        else
                        {
                            CheckProductInStock(p);
                        }

                    }

                    // The draft's table is selected again when it had one.
                    if(pdw.LoadDraftedSaleOrder.TableId != null)
                    {
                        this.ListOfTables.SelectedValue = pdw.LoadDraftedSaleOrder.TableId;
                    }
                    

                    // The loaded draft leaves the list, and the badge below shows the new count.
                    _tPOSSaleOrder.Remove(pdw.LoadDraftedSaleOrder);
                }
                this._posDraftBadge.Badge = _tPOSSaleOrder.Count();

            }

        }
    }

}
