/*
 * Runs a WPF point-of-sale window. Paged grids of category, sub-category and product buttons are
 * sized from the panels' measured space, and together with a debounced search popup and barcode
 * and SKU fields they all feed CheckProductInStock and then the cart list _ps_. Each change to
 * cart lines, quantities or prices is followed by Items.Refresh and ChangeTotalPriceandItemsCount,
 * which keeps TotalPriceOfSale current. Checkout walks a chain of modal windows, saves the order
 * into _pOSSaleOrder and resets the cart. It then either submits the order to one of three online
 * invoice services or goes straight to the print prompt, and the print and final-message handlers
 * read _pOSSaleOrder and set it back to null.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System;
using FontAwesome.WPF;
using MaterialDesignThemes.Wpf;
using POS.Model;
using POS.Views;
using POS.PrintingSvc;
using POS.ReportingSvc;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Shapes;
using System.Collections.Generic;
using System.Linq;

namespace POS
{
    /// <summary>
    /// Interaction logic for POSWithPV.xaml
    /// </summary>
    public partial class POSWithPV : Window
    {
        #region POS-General-Declarations Region

        /// <summary>
        /// Search control whose named parts are looked up in the constructor; it is also the
        /// DataContext of productsSearchModule, so the text box and popup found in it are the ones
        /// on screen.
        /// </summary>
        private SearchProductTextField sPTF = new SearchProductTextField();
        /// <summary>
        /// Replaced in the constructor by the TextBox named productSearchParameters inside sPTF, so
        /// the instance created here is never the one the user types in.
        /// </summary>
        private TextBox pSBBP = new TextBox();
        private Popup pSPopup = new Popup();
        /// <summary>
        /// Null while no result list is open. PSBBP_KeyUp and TextChanged use null to mean the
        /// popup is closed, and the focus, deactivate and empty-text paths set it back to null when
        /// they close the popup.
        /// </summary>
        private DataGrid pSDataGrid;
        private List<Product> pSlist = new List<Product>();
        /// <summary>
        /// Pages here are 1-based; the pagination handlers never move below 1.
        /// </summary>
        private int CurrentProductsPage = 1;
        private int CurrentSubCategoriesPage = 1;
        /// <summary>
        /// Shared by the product and sub-category views; both set it to rows × columns − 1 because
        /// cell (0,0) of each grid is taken by the title panel.
        /// </summary>
        private int RecordsToLoadOnPnSCPage;
        /// <summary>
        /// Holds the result of Math.Ceiling, so it is a whole number stored as a double and is
        /// compared directly with CurrentProductsPage in the Next handler.
        /// </summary>
        private double TotalProductsPages;
        private double TotalSubCategoriesPages;
        /// <summary>
        /// Products on the current page after the status filter; loadProductsCategorgies declares a
        /// local list of the same name, so it never touches this field.
        /// </summary>
        private List<Product> clist = new List<Product>();
        private List<ProductSubCategory> scList = new List<ProductSubCategory>();
        private int CurrentCategoriesPage = 1;
        /// <summary>
        /// Computed in Window_SizeChanged from the width of productsCategoriesGrid, so it is only
        /// set once a size change has run.
        /// </summary>
        private int RecordsToLoadOnCategoryPage;
        private double TotalCategoriesPages;
        /// <summary>
        /// Zero means no category chosen yet; Window_SizeChanged rebuilds the product or
        /// sub-category view only when this is non-zero.
        /// </summary>
        private int categoryIdForProductsAndSubCategories;
        /// <summary>
        /// Zero means products are listed for the whole category; a sub-category click sets it, and
        /// a category click resets it to 0.
        /// </summary>
        private int subCategoryIdForProducts;
        /// <summary>
        /// These four counts come from Window_SizeChanged and are passed into the grid builders by
        /// every click and pagination handler.
        /// </summary>
        private int _productsGridRows;
        private int _productsGridColumns;
        private int _subCategoriesGridRows;
        private int _subCategoriesGridColumns;
        /// <summary>
        /// Category picked last; its three color strings style the product and sub-category
        /// buttons, and its name fills the title panel. While it is null, buttons keep default
        /// colors and the title name is empty.
        /// </summary>
        private ProductCategory _ProductCategory;
        private ProductSubCategory _ProductSubCategory;

        /// <summary>
        /// Debounce helper built with 600 in the constructor; each keystroke calls its TextChanged,
        /// and its Idled event triggers the actual search.
        /// </summary>
        private TextChangedAssistant TextInputChangedAssistant;
        /// <summary>
        /// Either 0 or 1. It records that the grid selection has moved below the first row, so the
        /// first Up that lands on row 0 only clears the flag, and a second Up hands focus back to
        /// the text box.
        /// </summary>
        private int textFieldAndDGListBridge;

        /// <summary>
        /// Discounted cart total rounded to two decimals. It is sent to the finalizing window,
        /// compared with the amounts paid, and used for the stored balance.
        /// </summary>
        private double TotalPriceOfSale;
        /// <summary>
        /// The same list instance is the ItemsSource of PosListViewDetails, so code that changes it
        /// must call Items.Refresh before the list view shows the change. It is also handed to the
        /// finalizing window and to the saved order as ProductsList.
        /// </summary>
        private List<PosSaleOrderProducts> _ps_ = new List<PosSaleOrderProducts>();
        /// <summary>
        /// Set in _posPayForOrder_Click from the shift returned for the user's premises; 0 when
        /// none is found.
        /// </summary>
        private int ShiftIdOfPos;
        /// <summary>
        /// Written by ListOfCustomers_SelectionChanged; checkout refuses to go on while it is 0 or
        /// less.
        /// </summary>
        private int CustomerIdOfPos;
        private int PremisesIdOfPos;
        /// <summary>
        /// Starts from the premises' TaxId; when static tax is off, the value picked in the tax
        /// type window replaces it.
        /// </summary>
        private int TaxIdOfPos;
        /// <summary>
        /// Read back from the finalizing window after it closes; the two amounts together must
        /// reach TotalPriceOfSale before the order is saved.
        /// </summary>
        private double AmountPaidViaFPM;
        private double AmountPaidViaSPM;
        /// <summary>
        /// Overwritten on each checkout from the premises' isStaticTaxEnabled flag; when false, the
        /// tax type window is shown.
        /// </summary>
        private bool UseStaticSelectionOfTaxForPos = true;
        /// <summary>
        /// The order saved by the last checkout. The submit, print and cancel-print handlers read
        /// it, and the final-message step sets it back to null.
        /// </summary>
        private POSSaleOrder _pOSSaleOrder;
        /// <summary>
        /// Loaded once in the constructor for the logged-in employee's premises; it drives receipt
        /// printing and is passed to the old-order window.
        /// </summary>
        private Setting _posSettings;
        private string OrderComments = "";

        public POSWithPV()
        {


            // Must run first, because every named XAML element used below exists only after it.
            this.InitializeComponent();

            new CommonUE().ApplyImgIcon(this);
            productsSearchModule.DataContext = sPTF;
            // FindName on the search control returns its inner text box; the key and text handlers
            // below hang off that box, not off sPTF itself.
            pSBBP = sPTF.FindName("productSearchParameters") as TextBox;

            pSBBP.TextChanged += PSBBP_TextChanged;
            pSBBP.KeyUp += PSBBP_KeyUp;

            pSPopup = sPTF.FindName("productSearchPopup") as Popup;

            ProductsGrid.Loaded += Buttons_Loaded;
            productsCategories.Loaded += ProductsCategories_Loaded;

            // Binds the cart list once; after that, additions and removals on _ps_ show only after
            // PosListViewDetails.Items.Refresh.
            PosListViewDetails.ItemsSource = _ps_;

            ListOfCustomers.ItemsSource = new ListsForCb().CutomersDefaultList();
            // Preselects the entry at index 1 of the default customer list, not the first one.
            ListOfCustomers.SelectedIndex = 1;

            // The debounce helper: PSBBP_TextChanged restarts it on every keystroke, and its Idled
            // event runs the search once typing pauses.
            TextInputChangedAssistant = new TextChangedAssistant(600);
            TextInputChangedAssistant.Idled += TextInputChangedAssistant_Idled;
            DateTime curSaleDate2 = Convert.ToDateTime(new SalesM().CurrentSaleDate());
            // Formats the current sale date from SalesM as a two-digit day, the full month name
            // and a four-digit year for the header label.
            string formattedSaleDate2 = curSaleDate2.ToString("dd MMMM yyyy");
            TimeAndDateForPos.Content = "Pos Sale Date : " + formattedSaleDate2;

            // The employee id is read from Application.Current.Properties; that contact's
            // PremisesId selects which settings record is used for printing.
            Contact contact = new ContactsM().SelectSingleContact(Convert.ToInt32(Application.Current.Properties["EmployeeId"]));
            _posSettings = new SettingsM().SelectSingleAppSetting(Convert.ToInt32(contact.PremisesId));

        }

        private void TextInputChangedAssistant_Idled(object sender, EventArgs e)
        {
            // BeginInvoke queues the work on the window's Dispatcher, so TextChanged can touch
            // controls on the UI thread; the caller does not wait for it.
            this.Dispatcher.BeginInvoke(
                       new Action(() =>
                       {
                           //change in the textbox occured, process it
                           TextChanged();
                           // Hides the icon that PSBBP_TextChanged showed when typing started.
                           loadingIcon.Visibility = Visibility.Collapsed;
                       }
                      )
                );
        }

        private void ProductsCategories_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void Buttons_Loaded(object sender, RoutedEventArgs e)
        {
        }

        #region textfield and datagrid events
        // text field and datagrid events
        // Runs when a KeyUp event occurs in ProductSearchInputTextBox
        private void PSBBP_KeyUp(object sender, KeyEventArgs e)
        {
            // Down arrow with a non-empty result grid moves keyboard focus from the text box into
            // the first cell of the first row.
            if ((pSDataGrid != null) && ((pSDataGrid.Items.Count) > 0) && (e.Key == Key.Down))
            {
                // Scrolling row 0 into view makes sure its row container exists before
                // ContainerFromIndex is asked for it; a row that has not been generated gives
                // null.
                pSDataGrid.ScrollIntoView(pSDataGrid.Items[0]);
                // The cells of a row sit under a DataGridCellsPresenter in the row's visual tree,
                // so it is found by a tree search before cell 0 can be focused.
                DataGridCellsPresenter DGCP = FindVisualChild<DataGridCellsPresenter>((DataGridRow)pSDataGrid.ItemContainerGenerator.ContainerFromIndex(0));
                if (DGCP != null)
                {
                    ((DataGridCell)DGCP.ItemContainerGenerator.ContainerFromIndex(0)).Focus();
                    pSDataGrid.SelectedIndex = 0;
                }
            }
            else
            {
                // Down arrow with text typed but no popup open runs the search at once instead of
                // waiting for the debounce.
                if ((!string.IsNullOrEmpty(pSBBP.Text)) && (e.Key == Key.Down) && (!pSPopup.IsOpen) && (pSDataGrid == null))
                {
                    // Call the TextChanged function
                    TextChanged();
                }
                else
                {
                    // Escape focuses PosSubGrid, whose GotFocus closes the popup and clears
                    // pSDataGrid, and then puts focus back in the search box.
                    if (e.Key == Key.Escape)
                    {
                        PosSubGrid.Focus();
                        pSBBP.Focus();
                    }
                }

            }

        }

        /// <summary>
        /// Depth-first search: each child is tested before its own subtree is searched, so the
        /// first match in that order wins. It returns null when obj is null or nothing matches.
        /// </summary>
        private static T FindVisualChild<T>(DependencyObject obj) where T : DependencyObject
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
        /// Each keystroke shows the loading icon and restarts the debounce;
        /// TextInputChangedAssistant_Idled runs the search and hides the icon again.
        /// </summary>
        private void PSBBP_TextChanged(object sender, TextChangedEventArgs e)
        {
            // start/restart timer
            loadingIcon.Visibility = Visibility.Visible;
            TextInputChangedAssistant.TextChanged();
        }

        /// <summary>
        /// Three cases, chosen by popup state and text. With the popup closed and text present, it
        /// queries and opens the popup on a non-empty result; with it open, it swaps in the new
        /// results; with empty text, it closes the popup. An empty result leaves the popup as it
        /// was, so an open popup keeps showing the previous list.
        /// </summary>
        private void TextChanged()
        {
            // Check the conditions
            if ((!string.IsNullOrEmpty(pSBBP.Text) && (!pSBBP.Text.Equals(""))) && (!pSPopup.IsOpen))
            {
                // Get the ProductSearchInputTextBox.Text from the database
                pSlist = new ProductsM().AllRecords(0, 0, "", 0, 0, pSBBP.Text, "").Where(x => x._Status.Equals("Active / Enable")).ToList();
                // Check the result of the database query
                if (pSlist.Count > 0)
                {
                    if (pSDataGrid != null)
                    {
                        // Detaches the old results before the popup is reopened and the new list
                        // is bound.
                        pSDataGrid.ItemsSource = null;
                    }
                    // Open the Popup and set the source for the Datagrid to be the items of the query result   
                    pSPopup.IsOpen = true;
                    pSDataGrid = new DataGrid();
                    // The field ends up pointing at the grid named searchedProductsListViewDetails
                    // inside the search control.
                    pSDataGrid = sPTF.FindName("searchedProductsListViewDetails") as DataGrid;
                    pSDataGrid.Visibility = Visibility.Visible;
                    pSDataGrid.ItemsSource = pSlist;

                    // These handlers give the result grid its keyboard behavior: Up to return to
                    // the text box, Enter to add the row, Escape to cancel.
                    pSDataGrid.KeyUp += PSDataGrid_KeyUp;
                    pSDataGrid.PreviewKeyDown += PSDataGrid_PreviewKeyDown;
                    return;
                }
            }
            else
            {
                // Popup already open: re-query with the current text and rebind, so the list
                // follows the typing without closing the popup.
                if ((!string.IsNullOrEmpty(pSBBP.Text) && (!pSBBP.Text.Equals(""))) && (pSPopup.IsOpen) && (pSDataGrid != null))
                {

                    pSlist = new ProductsM().AllRecords(0, 0, "", 0, 0, pSBBP.Text, "").Where(x => x._Status.Equals("Active / Enable")).ToList();
                    if (pSlist.Count > 0)
                    {
                        // Clearing ItemsSource first makes the grid rebuild its rows even if the
                        // same list type is assigned again.
                        pSDataGrid.ItemsSource = null;
                        pSDataGrid.ItemsSource = pSlist;
                        return;
                    }
                }
                else
                {
                    // Empty text closes the popup and drops the grid reference, so the next
                    // non-empty text goes through the opening branch.
                    if (string.IsNullOrEmpty(pSBBP.Text) && (pSBBP.Text.Equals("")))
                    {
                        pSDataGrid = null;
                        pSPopup.IsOpen = false;

                    }
                }
            }

        }

        #region datagrid custom events
        //datagrid custom events region

        private void PSDataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter is swallowed here so the DataGrid's own Enter handling, which moves the
            // selection down a row, never runs. Focus moves to the next element instead, and
            // SelectedItem is still the chosen row when KeyUp adds it.
            var uie = e.OriginalSource as UIElement;
            if (e.Key == Key.Return && uie != null)
            {
                e.Handled = true;
                uie.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }

        /// <summary>
        /// Trace: Down from the text box selects row 0 with the flag at 0. Down again selects row 1
        /// and sets the flag to 1. Up back to row 0 only clears the flag. A further Up deselects
        /// and refocuses the text box.
        /// </summary>
        private void PSDataGrid_KeyUp(object sender, KeyEventArgs e)
        {
            // Check to see if the DataGrid.SelectedIndex is greater than 0
            if (pSDataGrid.SelectedIndex > 0)
            {
                // Marks that the selection is below row 0, so the Up that later lands on row 0
                // does not leave the grid straight away.
                textFieldAndDGListBridge = 1;
                e.Handled = true;
            }

            // Check to see if the key pressed was the Up key and the SelectedIndex of the DataGrid is 0
            if ((e.Key == Key.Up) && (pSDataGrid.SelectedIndex == 0))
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

            // Check to see if the key pressed was the Return/Enter key
            if (e.Key == Key.Return)
            {
                e.Handled = true;
                // Get the selected row's ID from the DataGrid
                Product SelectedProduct = (Product)pSDataGrid.SelectedItem;
                // The grid row holds only the search result; the product is fetched again by ID so
                // that CheckProductInStock works on the full record, including its price
                // variances.
                SelectedProduct = new ProductsM().SelectSingleRecord(Convert.ToInt32(SelectedProduct.ID), null, null);
                CheckProductInStock(SelectedProduct);
                // Focusing PosSubGrid closes the popup through PosSubGrid_GotFocus, and the search
                // box then takes focus for the next search.
                PosSubGrid.Focus();
                pSBBP.Focus();
                e.Handled = true;
            }
            // Check to see if the key pressed was the Escape key
            else if (e.Key == Key.Escape)
            {
                // Escape resets the flag and selection so the next visit to the grid starts fresh,
                // and then closes the popup the same way Enter does.
                textFieldAndDGListBridge = 0;
                pSDataGrid.SelectedIndex = -1;
                PosSubGrid.Focus();
                pSBBP.Focus();
                e.Handled = true;
            }
        }
        #endregion
        // End
        #endregion
        // End

        private void _MaxMinBtn_Click(object sender, RoutedEventArgs e)
        {
            // The state is tested by its text, so any state whose name contains "maximized" counts
            // as maximized. The icon is switched to show the action the button will perform next.
            if (WindowState.ToString().ToLower().Contains("maximized"))
            {
                WindowState = WindowState.Normal;
                _win_minmax_icon.Kind = PackIconKind.WindowMaximize;
            }
            else
            {
                _win_minmax_icon.Kind = PackIconKind.WindowRestore;
                WindowState = WindowState.Maximized;
            }

        }

        #region items quantity buttons
        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Closing the popup when the window loses focus; clearing pSDataGrid puts the search back
        /// in its closed state for the next Down or keystroke.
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
        /// Other handlers focus PosSubGrid as a way to close the search popup; this handler is what
        /// does the closing.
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
        /// A click anywhere on the window moves focus to PosSubGrid, which closes any open search
        /// popup.
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            PosSubGrid.Focus();
        }
        #endregion

        #region Templetes Loading And ProdButtonsClick

        /// <summary>
        /// Recomputes every grid layout from the panels' current sizes and rebuilds the visible
        /// view. For example, an 800×450 ProductsGrid gives floor(800/155)=5 columns and
        /// floor(450/112)=4 rows, so 19 products per page.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Raises Loaded by hand on the three grids on each resize, so their Loaded handlers
            // run again.
            ProductsGrid.RaiseEvent(new RoutedEventArgs(Window.LoadedEvent));
            SubCategoriesGrid.RaiseEvent(new RoutedEventArgs(Window.LoadedEvent));
            productsCategoriesGrid.RaiseEvent(new RoutedEventArgs(Window.LoadedEvent));
            double pgActualWidth = ProductsGrid.ActualWidth;
            double pgActualHeight = ProductsGrid.ActualHeight;

            double spgActualWidth = SubCategoriesGrid.ActualWidth;
            double spgActualHeight = SubCategoriesGrid.ActualHeight;

            // Math.Floor keeps only whole cells, so a width of 620 gives 4 columns and 619 gives
            // 3.
            double productGC = Math.Floor(pgActualWidth / 155);
            double productGR = Math.Floor(pgActualHeight / 112);

            double subProductGC = Math.Floor(spgActualWidth / 155);
            double subProductGR = Math.Floor(spgActualHeight / 112);

            // Example: a 1300-wide category strip gives floor((1300−293)/157) = floor(6.41) = 6
            // category buttons per page.
            double categoryCount = Math.Floor((productsCategoriesGrid.ActualWidth - 293) / 157);

            RecordsToLoadOnCategoryPage = Convert.ToInt32(categoryCount);

            _productsGridRows = Convert.ToInt32(productGR);
            _productsGridColumns = Convert.ToInt32(productGC);

            _subCategoriesGridRows = Convert.ToInt32(subProductGR);
            _subCategoriesGridColumns = Convert.ToInt32(subProductGC);

            // Child counts are captured before addGridRows and addGridColumns clear both grids;
            // they record which view was showing so that the same view can be rebuilt below.
            int subProdCategsChildrenCount = SubCategoriesGrid.Children.Count;
            int prodCategsChildrenCount = ProductsGrid.Children.Count;

            addGridRows(Convert.ToInt32(productGR));
            addGridColumns(Convert.ToInt32(productGC));

            addSCGridRows(Convert.ToInt32(subProductGR));
            addSCGridColumns(Convert.ToInt32(subProductGC));

            loadProductsCategorgies();

            // Rebuild only when a category was chosen. If the sub-category grid had buttons, the
            // product grid was empty and no sub-category was picked, the sub-category page is
            // redrawn; otherwise, if the product grid had buttons, the product page is. With both
            // grids empty, nothing is redrawn.
            if (categoryIdForProductsAndSubCategories != 0)
            {
                if ((subCategoryIdForProducts == 0) && (subProdCategsChildrenCount > 0) && (prodCategsChildrenCount == 0))
                {
                    setSubCategoriesGridColumnsAndRows(categoryIdForProductsAndSubCategories, _subCategoriesGridRows, _subCategoriesGridColumns);
                }
                else
                {
                    if (prodCategsChildrenCount > 0)
                    {
                        setGridColumnsAndRows(categoryIdForProductsAndSubCategories, subCategoryIdForProducts, _productsGridRows, _productsGridColumns);
                    }
                }
            }

        }

        #region ProductsCategories
        /// <summary>
        /// Rebuilds the category strip for CurrentCategoriesPage, one button per active category,
        /// each with a color, an image, a name and the category ID as its Tag.
        /// </summary>
        private void loadProductsCategorgies()
        {
            productsCategories.Children.Clear();
            // Page count is the total of active-flagged categories divided by the per-page count
            // from the last resize, rounded up.
            TotalCategoriesPages = Math.Ceiling((new ProductsCategoryM().GetTotalNumberOfProductCategories("", "Yes")) / RecordsToLoadOnCategoryPage);
            // This local list shadows the clist field, so building category buttons leaves the
            // product list untouched.
            List<ProductCategory> clist = new ProductsCategoryM().AllProductsCategories(CurrentCategoriesPage, RecordsToLoadOnCategoryPage, "", "Yes");
            // Filtering happens after the page is fetched, so a page can show fewer buttons than
            // RecordsToLoadOnCategoryPage.
            clist = clist.Where(x => x._Status.Equals("Active / Enable")).ToList();
            int counter = 0;
            for (int k = 0; k < clist.Count; k++)
            {
                if ((clist.Count != counter) && (clist.Count > counter))
                {
                    Button prdCateButton = new Button();
                    prdCateButton.VerticalAlignment = VerticalAlignment.Stretch;
                    prdCateButton.HorizontalAlignment = HorizontalAlignment.Stretch;

                    // Each color is parsed as "#" plus the stored string; a string that fails to
                    // parse leaves that one property at its default, and the other colors are
                    // still tried.
                    try
                    {
                        prdCateButton.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + clist[counter].BtnBgClr));
                    }
                    catch (Exception e1)
                    { }
                    try
                    {
                        prdCateButton.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + clist[counter].BtnBorderClr));
                    }
                    catch (Exception e2)
                    { }

                    StackPanel bsp = new StackPanel();
                    bsp.Width = Double.NaN;
                    bsp.Height = Double.NaN;
                    Image prodCatImage = new Image();
                    // A category without an image falls back to the bundled items_category.png
                    // resource.
                    prodCatImage.Source = clist[counter].PCImage != null ? clist[counter].PCImage : new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/assets/_imgs/items_category.png"));
                    prodCatImage.Height = 45;
                    prodCatImage.Width = 90;
                    prodCatImage.VerticalAlignment = VerticalAlignment.Top;

                    TextBlock allProductCategoriesTB = new TextBlock();
                    allProductCategoriesTB.Text = clist[counter].ProductCategoryName;
                    allProductCategoriesTB.Width = Double.NaN;
                    allProductCategoriesTB.MaxHeight = 35;
                    allProductCategoriesTB.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
                    allProductCategoriesTB.Margin = new Thickness(2, -2, 2, 0);
                    allProductCategoriesTB.TextWrapping = TextWrapping.Wrap;
                    allProductCategoriesTB.VerticalAlignment = VerticalAlignment.Bottom;
                    allProductCategoriesTB.HorizontalAlignment = HorizontalAlignment.Center;
                    try
                    {
                        allProductCategoriesTB.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + clist[counter].BtnTextClr));
                    }
                    catch (Exception e3)
                    { }

                    bsp.Children.Add(prodCatImage);
                    bsp.Children.Add(allProductCategoriesTB);
                    prdCateButton.Height = Double.NaN;
                    prdCateButton.Width = 155;

                    // CategoryButton_Click reads this Tag back as the category ID.
                    prdCateButton.Tag = clist[counter].ID;
                    prdCateButton.ToolTip = clist[counter].ProductCategoryName;

                    bsp.Margin = new Thickness(0, 1, 0, 0);

                    prdCateButton.Content = bsp;
                    prdCateButton.Margin = new Thickness(1, 0, 1, 0);
                    prdCateButton.Padding = new Thickness(0, 0, 0, 0);
                    prdCateButton.Click += CategoryButton_Click;
                    productsCategories.Children.Add(prdCateButton);
                }

                counter = counter + 1;
            }

        }

        /// <summary>
        /// Loads the clicked category for styling and titles. It then shows its sub-categories if
        /// any exist, otherwise its products directly; either way the relevant page is reset to 1
        /// and the sub-category id to 0 before the grid is rebuilt.
        /// </summary>
        private void CategoryButton_Click(object sender, RoutedEventArgs e)
        {
            categoryIdForProductsAndSubCategories = Convert.ToInt32((sender as Button).Tag.ToString());
            _ProductCategory = new ProductsCategoryM().SelectSingleProductCategory(categoryIdForProductsAndSubCategories, null);
            if (new ProductSubCategoryM().CheckCategoryExistsInSubCategories(categoryIdForProductsAndSubCategories))
            {
                CurrentSubCategoriesPage = 1;
                subCategoryIdForProducts = 0;
                setSubCategoriesGridColumnsAndRows(categoryIdForProductsAndSubCategories, _subCategoriesGridRows, _subCategoriesGridColumns);
            }
            else
            {
                CurrentProductsPage = 1;
                subCategoryIdForProducts = 0;
                setGridColumnsAndRows(categoryIdForProductsAndSubCategories, subCategoryIdForProducts, _productsGridRows, _productsGridColumns);
            }


        }

        #endregion

        #region ProductsGrid

        /// <summary>
        /// Each of these four helpers also clears the grid's children, so after a resize the grid
        /// has fresh row and column definitions but no buttons until a set...GridColumnsAndRows
        /// call fills it.
        /// </summary>
        private void addGridRows(int rows)
        {
            ProductsGrid.RowDefinitions.Clear();
            ProductsGrid.Children.Clear();
            for (int i = 0; i < rows; i++)
            {
                ProductsGrid.RowDefinitions.Add(new RowDefinition());
            }

        }

        private void addSCGridRows(int rows)
        {
            SubCategoriesGrid.RowDefinitions.Clear();
            SubCategoriesGrid.Children.Clear();
            for (int i = 0; i < rows; i++)
            {
                SubCategoriesGrid.RowDefinitions.Add(new RowDefinition());
            }

        }

        private void addGridColumns(int columns)
        {
            ProductsGrid.ColumnDefinitions.Clear();
            ProductsGrid.Children.Clear();
            for (int i = 0; i < columns; i++)
            {
                ProductsGrid.ColumnDefinitions.Add(new ColumnDefinition());
            }
        }

        private void addSCGridColumns(int columns)
        {
            SubCategoriesGrid.ColumnDefinitions.Clear();
            SubCategoriesGrid.Children.Clear();
            for (int i = 0; i < columns; i++)
            {
                SubCategoriesGrid.ColumnDefinitions.Add(new ColumnDefinition());
            }
        }

        /// <summary>
        /// Redraws the current product page with the current category and sub-category, picking up
        /// any changes in the stored data.
        /// </summary>
        private void _refreshDataGrid_Click(object sender, RoutedEventArgs e)
        {
            setGridColumnsAndRows(categoryIdForProductsAndSubCategories, subCategoryIdForProducts, _productsGridRows, _productsGridColumns);
        }

        /// <summary>
        /// Does nothing on page 1, so the page never goes below 1.
        /// </summary>
        private void PaginationPreviousBtn_Click(object sender, RoutedEventArgs e)
        {
            if (CurrentProductsPage != 1)
            {
                CurrentProductsPage = CurrentProductsPage - 1;
                setGridColumnsAndRows(categoryIdForProductsAndSubCategories, subCategoryIdForProducts, _productsGridRows, _productsGridColumns);
            }

        }

        private void PaginationFirstBtn_Click(object sender, RoutedEventArgs e)
        {
            CurrentProductsPage = 1;
            setGridColumnsAndRows(categoryIdForProductsAndSubCategories, subCategoryIdForProducts, _productsGridRows, _productsGridColumns);
        }

        /// <summary>
        /// Math.Max keeps the page at 1 when there are no pages; for example, 0 products gives
        /// Ceiling(0/19)=0 pages, and the page stays 1.
        /// </summary>
        private void PaginationLastBtn_Click(object sender, RoutedEventArgs e)
        {
            CurrentProductsPage = Math.Max(1, (int)TotalProductsPages);
            setGridColumnsAndRows(categoryIdForProductsAndSubCategories, subCategoryIdForProducts, _productsGridRows, _productsGridColumns);
        }

        /// <summary>
        /// Moves on only while the current page is below the total; for example, with 3 pages, page
        /// 3 stays put.
        /// </summary>
        private void PaginationNexttBtn_Click(object sender, RoutedEventArgs e)
        {
            if ((CurrentProductsPage != TotalProductsPages) && (CurrentProductsPage < TotalProductsPages))
            {
                CurrentProductsPage = CurrentProductsPage + 1;
                setGridColumnsAndRows(categoryIdForProductsAndSubCategories, subCategoryIdForProducts, _productsGridRows, _productsGridColumns);
            }
        }

        /// <summary>
        /// Shows the products view for a category, and optionally a sub-category, filling a
        /// rows×columns grid left to right and top to bottom. Cell (0,0) is kept for the title
        /// panel, and it is the only Products call that hides the sub-category navigation.
        /// </summary>
        private void setGridColumnsAndRows(int categoryID, int subCategoryID, int rows, int columns)
        {
            productsNav.Visibility = Visibility.Visible;
            subCategoriesNav.Visibility = Visibility.Collapsed;
            SubCategoriesGrid.Children.Clear();
            ProductsGrid.Children.Clear();

            // One cell less than the grid holds, for the title panel; for example, 2 rows × 3
            // columns gives 5 products per page.
            RecordsToLoadOnPnSCPage = (rows * columns) - 1;

            // Converting the page size to double keeps the division fractional before rounding up;
            // for example, 12 products at 5 per page gives Ceiling(2.4) = 3 pages.
            TotalProductsPages = Math.Ceiling(new ProductsM().GetTotalNumberOfRecords("", categoryID, subCategoryID, "") / Convert.ToDouble(RecordsToLoadOnPnSCPage));
            clist = new ProductsM().AllRecords(CurrentProductsPage, RecordsToLoadOnPnSCPage, "", categoryID, subCategoryID, "", "");
            // The status filter runs after paging, so inactive products leave gaps at the end of a
            // page instead of being replaced.
            clist = clist.Where(x => x._Status.Equals("Active / Enable")).ToList();

            // Shows text such as "2 of 3 Pages".
            CurrentAndTotalPagesStatus.Text = CurrentProductsPage + " of " + TotalProductsPages + " Pages";
            // Starting at −1 makes the first cell, (0,0), skip placement and advance the counter
            // to 0. In a 2×3 grid, products 0–4 then land in cells (0,1), (0,2), (1,0), (1,1) and
            // (1,2).
            int counter = -1;
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    if ((counter != -1) && (clist.Count != counter) && (clist.Count > counter))
                    {
                        Button prdButton = new Button();
                        prdButton.VerticalAlignment = VerticalAlignment.Stretch;
                        prdButton.HorizontalAlignment = HorizontalAlignment.Stretch;
                        StackPanel bsp = new StackPanel();
                        bsp.Width = Double.NaN;
                        bsp.Height = Double.NaN;

                        // The image is added only when CustomPicStyling equals "yes" in any letter
                        // case; other products show just the name and price.
                        if (clist[counter].CustomPicStyling.ToLower().Equals("yes"))
                        {
                            Image prdImage = new Image();
                            prdImage.Source = clist[counter].PImage != null ? clist[counter].PImage : new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/assets/_imgs/system_product.png"));
                            prdImage.Height = 45;
                            prdImage.Width = 90;
                            prdImage.VerticalAlignment = VerticalAlignment.Top;
                            bsp.Children.Add(prdImage);
                        }

                        TextBlock prodFullNameTB = new TextBlock();
                        prodFullNameTB.Text = clist[counter].FullName;
                        prodFullNameTB.Width = Double.NaN;
                        prodFullNameTB.MaxHeight = 38;
                        prodFullNameTB.LineHeight = 1;
                        prodFullNameTB.Margin = new Thickness(2, 0, 2, 0);
                        prodFullNameTB.TextWrapping = TextWrapping.Wrap;
                        prodFullNameTB.VerticalAlignment = VerticalAlignment.Bottom;
                        prodFullNameTB.HorizontalAlignment = HorizontalAlignment.Center;

                        TextBlock prodPrice = new TextBlock();
                        // Price shown is the SellPrice of the first price variance when one
                        // exists, otherwise 0; this makes up to two extra model calls per button.
                        prodPrice.Text = clist[counter].CurrencySign + " " + (new ProductsM().CheckPVExist(clist[counter].ID) ? new ProductsM().loadAllPVs(clist[counter].ID)[0].SellPrice : 0.0).ToString();
                        prodPrice.Width = Double.NaN;
                        prodPrice.FontSize = 18;
                        prodPrice.FontWeight = FontWeights.Bold;
                        prodPrice.TextWrapping = TextWrapping.Wrap;
                        prodPrice.VerticalAlignment = VerticalAlignment.Bottom;
                        prodPrice.HorizontalAlignment = HorizontalAlignment.Center;

                        bsp.Children.Add(prodFullNameTB);
                        bsp.Children.Add(prodPrice);
                        prdButton.Height = Double.NaN;
                        prdButton.Width = Double.NaN;

                        prdButton.Tag = clist[counter].ID;
                        prdButton.ToolTip = prodFullNameTB.Text;

                        bsp.Margin = new Thickness(0, 1, 0, 0);

                        prdButton.Content = bsp;
                        prdButton.Margin = new Thickness(1);
                        prdButton.Padding = new Thickness(0, 0, 0, 0);


                        // Product buttons take the colors of the selected category, not their own;
                        // with no category selected they keep the default style.
                        if (_ProductCategory != null)
                        {
                            try
                            {
                                prdButton.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + _ProductCategory.BtnBgClr));
                            }
                            catch (Exception e1)
                            { }
                            try
                            {
                                prdButton.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + _ProductCategory.BtnBorderClr));
                            }
                            catch (Exception e2)
                            { }
                            try
                            {
                                prodFullNameTB.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + _ProductCategory.BtnTextClr));
                            }
                            catch (Exception e3)
                            { }
                            try
                            {
                                prodPrice.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + _ProductCategory.BtnTextClr));
                            }
                            catch (Exception e4)
                            { }
                        }

                        Grid.SetColumn(prdButton, j);
                        Grid.SetRow(prdButton, i);
                        // ProductButton_Click reads the product ID back from Tag.
                        prdButton.Click += ProductButton_Click;
                        ProductsGrid.Children.Add(prdButton);
                    }
                    counter = counter + 1;
                }
            }
            // Added after the product buttons so the title panel goes into the cell (0,0) that the
            // loop left empty.
            LoadProductsTitleButton();
        }

        /// <summary>
        /// Builds the title panel for cell (0,0) of ProductsGrid: a shaded base, an icon block, the
        /// selected category's name, a "Products" heading and a hint line.
        /// </summary>
        private void LoadProductsTitleButton()
        {
            Grid pInfoParent = new Grid();
            Rectangle pInfoBase = new Rectangle();
            pInfoBase.Height = 90;
            pInfoBase.VerticalAlignment = VerticalAlignment.Top;
            pInfoBase.Margin = new Thickness(2, 13, 3, 0);
            pInfoBase.Fill = new SolidColorBrush(Color.FromRgb(211, 211, 211));
            pInfoBase.Effect =
                       new DropShadowEffect
                       {
                           Color = new Color { A = 255, R = 222, G = 222, B = 222 },
                           RenderingBias = RenderingBias.Quality,
                           ShadowDepth = 1
                       };
            pInfoParent.Children.Add(pInfoBase);
            Grid rootPInfoGrid = new Grid();
            rootPInfoGrid.Margin = new Thickness(5, 13, 0, 0);
            rootPInfoGrid.VerticalAlignment = VerticalAlignment.Top;

            Grid pqsc_icon = new Grid();
            pqsc_icon.Width = 35;
            pqsc_icon.Height = 55;
            // The theme resource is turned into text and parsed back into a color; this needs the
            // resource to be a SolidColorBrush, whose ToString gives a color string.
            pqsc_icon.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(Application.Current.Resources["PrimaryHueMidBrush"].ToString()));
            pqsc_icon.HorizontalAlignment = HorizontalAlignment.Left;
            pqsc_icon.VerticalAlignment = VerticalAlignment.Top;
            pqsc_icon.Effect =
                       new DropShadowEffect
                       {
                           Color = new Color { A = 255, R = 222, G = 222, B = 222 },
                           BlurRadius = 20,
                           RenderingBias = RenderingBias.Quality,
                           ShadowDepth = 1
                       };
            PackIcon pqsc_packicon = new PackIcon();
            pqsc_packicon.Width = 20;
            pqsc_packicon.Height = 20;
            pqsc_packicon.Margin = new Thickness(5);
            pqsc_packicon.Kind = PackIconKind.PackageVariantClosed;
            pqsc_packicon.VerticalAlignment = VerticalAlignment.Bottom;
            pqsc_packicon.HorizontalAlignment = HorizontalAlignment.Center;
            pqsc_packicon.Foreground = new SolidColorBrush(Color.FromRgb(255, 255, 255));
            pqsc_icon.Children.Add(pqsc_packicon);
            rootPInfoGrid.Children.Add(pqsc_icon);

            TextBlock pNameDes = new TextBlock();
            // Names longer than 13 characters are cut to 13 plus " ..."; for example, "Hot
            // Beverages Menu" shows as "Hot Beverages ...". With no category, the text is empty.
            pNameDes.Text = _ProductCategory == null ? "" : _ProductCategory.ProductCategoryName.Length > 13 ? _ProductCategory.ProductCategoryName.Substring(0, 13) + " ..." : _ProductCategory.ProductCategoryName;
            pNameDes.TextWrapping = TextWrapping.Wrap;
            pNameDes.Height = 29;
            pNameDes.HorizontalAlignment = HorizontalAlignment.Right;
            pNameDes.Width = 106;
            pNameDes.Margin = new Thickness(0, 5, 8, 5);
            pNameDes.VerticalAlignment = VerticalAlignment.Top;

            rootPInfoGrid.Children.Add(pNameDes);

            StackPanel titlePanel = new StackPanel();
            titlePanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
            titlePanel.HorizontalAlignment = HorizontalAlignment.Right;
            titlePanel.VerticalAlignment = VerticalAlignment.Top;
            titlePanel.Margin = new Thickness(10, 22, 8, 0);

            TextBlock loadProductsTitleTB = new TextBlock();
            loadProductsTitleTB.Text = "Products";
            loadProductsTitleTB.VerticalAlignment = VerticalAlignment.Center;
            loadProductsTitleTB.FontSize = 28;
            titlePanel.Children.Add(loadProductsTitleTB);
            rootPInfoGrid.Children.Add(titlePanel);
            TextBlock pRef = new TextBlock();
            pRef.Text = "Use left/Right Arrow Controls To Browse Products ";
            pRef.TextWrapping = TextWrapping.Wrap;
            pRef.Height = 29;
            pRef.FontSize = 11;
            pRef.HorizontalAlignment = HorizontalAlignment.Stretch;
            pRef.Width = Double.NaN;
            pRef.Margin = new Thickness(2, 57, 2, 3);
            pRef.VerticalAlignment = VerticalAlignment.Top;
            pRef.Foreground = new SolidColorBrush(Color.FromRgb(128, 128, 128));
            rootPInfoGrid.Children.Add(pRef);
            pInfoParent.Children.Add(rootPInfoGrid);

            Grid.SetColumn(pInfoParent, 0);
            Grid.SetRow(pInfoParent, 0);

            ProductsGrid.Children.Add(pInfoParent);
        }
        #endregion

        #region SubCategoriesGrid

        private void _scRefreshDataGrid_Click(object sender, RoutedEventArgs e)
        {
            // Redraws the current sub-category page for the selected category.
            setSubCategoriesGridColumnsAndRows(categoryIdForProductsAndSubCategories, _subCategoriesGridRows, _subCategoriesGridColumns);
        }

        private void scPaginationPreviousBtn_Click(object sender, RoutedEventArgs e)
        {
            if (CurrentSubCategoriesPage != 1)
            {
                CurrentSubCategoriesPage = CurrentSubCategoriesPage - 1;
                setSubCategoriesGridColumnsAndRows(categoryIdForProductsAndSubCategories, _subCategoriesGridRows, _subCategoriesGridColumns);
            }

        }

        private void scPaginationFirstBtn_Click(object sender, RoutedEventArgs e)
        {
            CurrentSubCategoriesPage = 1;
            setSubCategoriesGridColumnsAndRows(categoryIdForProductsAndSubCategories, _subCategoriesGridRows, _subCategoriesGridColumns);

        }

        private void scPaginationLastBtn_Click(object sender, RoutedEventArgs e)
        {
            // Same floor of 1 as the product Last button, so an empty sub-category list stays on
            // page 1.
            CurrentSubCategoriesPage = Math.Max(1, (int)TotalSubCategoriesPages);
            setSubCategoriesGridColumnsAndRows(categoryIdForProductsAndSubCategories, _subCategoriesGridRows, _subCategoriesGridColumns);
        }

        private void scPaginationNexttBtn_Click(object sender, RoutedEventArgs e)
        {
            // Moves on only while the current sub-category page is below the total.
            if ((CurrentSubCategoriesPage != TotalSubCategoriesPages) && (CurrentSubCategoriesPage < TotalSubCategoriesPages))
            {
                CurrentSubCategoriesPage = CurrentSubCategoriesPage + 1;
                setSubCategoriesGridColumnsAndRows(categoryIdForProductsAndSubCategories, _subCategoriesGridRows, _subCategoriesGridColumns);
            }
        }

        /// <summary>
        /// Mirror of setGridColumnsAndRows for sub-categories: it swaps which navigation bar is
        /// visible, reserves cell (0,0) for the title, and writes the shared page size
        /// RecordsToLoadOnPnSCPage.
        /// </summary>
        private void setSubCategoriesGridColumnsAndRows(int categoryID, int rows, int columns)
        {
            productsNav.Visibility = Visibility.Collapsed;
            subCategoriesNav.Visibility = Visibility.Visible;
            ProductsGrid.Children.Clear();
            SubCategoriesGrid.Children.Clear();

            RecordsToLoadOnPnSCPage = (rows * columns) - 1;
            TotalSubCategoriesPages = Math.Ceiling(new ProductSubCategoryM().GetTotalNumberOfRecords("", categoryID) / Convert.ToDouble(RecordsToLoadOnPnSCPage));
            scList = new ProductSubCategoryM().AllRecords(CurrentSubCategoriesPage, RecordsToLoadOnPnSCPage, "", categoryID);
            scList = scList.Where(x => x._Status.Equals("Active / Enable")).ToList();
            scCurrentAndTotalPagesStatus.Text = CurrentSubCategoriesPage + " of " + TotalSubCategoriesPages + " Pages";
            int counter = -1;
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    if ((counter != -1) && (scList.Count != counter) && (scList.Count > counter))
                    {
                        Button subCategoryButton = new Button();
                        subCategoryButton.VerticalAlignment = VerticalAlignment.Stretch;
                        subCategoryButton.HorizontalAlignment = HorizontalAlignment.Stretch;
                        StackPanel bsp = new StackPanel();
                        bsp.Width = Double.NaN;
                        bsp.Height = Double.NaN;

                        Image scImage = new Image();
                        // Unlike product buttons, every sub-category button shows an image,
                        // falling back to system_product.png when the record has none.
                        scImage.Source = scList[counter].PCImage != null ? scList[counter].PCImage : new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/assets/_imgs/system_product.png"));
                        scImage.Height = 45;
                        scImage.Width = 90;
                        scImage.VerticalAlignment = VerticalAlignment.Top;
                        bsp.Children.Add(scImage);

                        TextBlock sCatNameTB = new TextBlock();
                        sCatNameTB.Text = scList[counter].SubCategoryName;
                        sCatNameTB.Width = Double.NaN;
                        sCatNameTB.MaxHeight = 38;
                        sCatNameTB.LineHeight = 1;

                        sCatNameTB.Margin = new Thickness(2, 0, 2, 0);
                        sCatNameTB.TextWrapping = TextWrapping.Wrap;
                        sCatNameTB.VerticalAlignment = VerticalAlignment.Bottom;

                        sCatNameTB.HorizontalAlignment = HorizontalAlignment.Center;

                        bsp.Children.Add(sCatNameTB);
                        subCategoryButton.Height = Double.NaN;
                        subCategoryButton.Width = Double.NaN;

                        subCategoryButton.Tag = scList[counter].ID;
                        subCategoryButton.ToolTip = sCatNameTB.Text;

                        bsp.Margin = new Thickness(0, 1, 0, 0);

                        subCategoryButton.Content = bsp;
                        subCategoryButton.Margin = new Thickness(1);
                        subCategoryButton.Padding = new Thickness(0, 0, 0, 0);

                        // Sub-category buttons are styled with the parent category's colors.
                        if (_ProductCategory != null)
                        {
                            try
                            {
                                subCategoryButton.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + _ProductCategory.BtnBgClr));
                            }
                            catch (Exception e1)
                            { }
                            try
                            {
                                subCategoryButton.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + _ProductCategory.BtnBorderClr));
                            }
                            catch (Exception e2)
                            { }
                            try
                            {
                                sCatNameTB.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + _ProductCategory.BtnTextClr));
                            }
                            catch (Exception e3)
                            { }
                        }

                        Grid.SetColumn(subCategoryButton, j);
                        Grid.SetRow(subCategoryButton, i);
                        subCategoryButton.Click += SubCategoriesButton_Click;
                        SubCategoriesGrid.Children.Add(subCategoryButton);

                    }
                    counter = counter + 1;
                }
            }
            LoadSubCategoriesTitleButton();
        }

        /// <summary>
        /// Filters products by the clicked sub-category. The product page is reset to 1 before
        /// rebuilding, so an earlier page number from another list is not reused.
        /// </summary>
        private void SubCategoriesButton_Click(object sender, RoutedEventArgs e)
        {
            subCategoryIdForProducts = Convert.ToInt32((sender as Button).Tag.ToString());
            CurrentProductsPage = 1;
            _ProductSubCategory = new ProductSubCategoryM().SelectSingleProductSubCategory(subCategoryIdForProducts, null);
            setGridColumnsAndRows(categoryIdForProductsAndSubCategories, subCategoryIdForProducts, _productsGridRows, _productsGridColumns);

        }

        /// <summary>
        /// Same layout as the products title panel, but with a tag icon and a two-line "Sub
        /// Categories" heading; the name shown is still the parent category's.
        /// </summary>
        private void LoadSubCategoriesTitleButton()
        {
            Grid pInfoParent = new Grid();
            Rectangle pInfoBase = new Rectangle();
            pInfoBase.Height = 90;
            pInfoBase.VerticalAlignment = VerticalAlignment.Top;
            pInfoBase.Margin = new Thickness(2, 13, 3, 0);
            pInfoBase.Fill = new SolidColorBrush(Color.FromRgb(211, 211, 211));
            pInfoBase.Effect =
                       new DropShadowEffect
                       {
                           Color = new Color { A = 255, R = 222, G = 222, B = 222 },
                           RenderingBias = RenderingBias.Quality,
                           ShadowDepth = 1
                       };
            pInfoParent.Children.Add(pInfoBase);
            Grid rootPInfoGrid = new Grid();
            rootPInfoGrid.Margin = new Thickness(5, 13, 0, 0);
            rootPInfoGrid.VerticalAlignment = VerticalAlignment.Top;

            Grid scqc_icon = new Grid();
            scqc_icon.Width = 35;
            scqc_icon.Height = 55;
            scqc_icon.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(Application.Current.Resources["PrimaryHueMidBrush"].ToString()));
            scqc_icon.HorizontalAlignment = HorizontalAlignment.Left;
            scqc_icon.VerticalAlignment = VerticalAlignment.Top;
            scqc_icon.Effect =
                       new DropShadowEffect
                       {
                           Color = new Color { A = 255, R = 222, G = 222, B = 222 },
                           BlurRadius = 20,
                           RenderingBias = RenderingBias.Quality,
                           ShadowDepth = 1
                       };
            PackIcon scqc_packicon = new PackIcon();
            scqc_packicon.Width = 25;
            scqc_packicon.Height = 25;
            scqc_packicon.Margin = new Thickness(5);
            scqc_packicon.Kind = PackIconKind.Tag;
            scqc_packicon.VerticalAlignment = VerticalAlignment.Bottom;
            scqc_packicon.HorizontalAlignment = HorizontalAlignment.Center;
            scqc_packicon.Foreground = new SolidColorBrush(Color.FromRgb(255, 255, 255));
            scqc_icon.Children.Add(scqc_packicon);
            rootPInfoGrid.Children.Add(scqc_icon);

            TextBlock pNameDes = new TextBlock();
            pNameDes.Text = _ProductCategory == null ? "" : _ProductCategory.ProductCategoryName.Length > 13 ? _ProductCategory.ProductCategoryName.Substring(0, 13) + " ..." : _ProductCategory.ProductCategoryName;
            pNameDes.TextWrapping = TextWrapping.Wrap;
            pNameDes.Height = 29;
            pNameDes.HorizontalAlignment = HorizontalAlignment.Right;
            pNameDes.Width = 106;
            pNameDes.Margin = new Thickness(0, 5, 8, 5);
            pNameDes.VerticalAlignment = VerticalAlignment.Top;

            rootPInfoGrid.Children.Add(pNameDes);

            StackPanel titlePanel = new StackPanel();
            titlePanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
            titlePanel.HorizontalAlignment = HorizontalAlignment.Right;
            titlePanel.VerticalAlignment = VerticalAlignment.Top;
            titlePanel.Margin = new Thickness(0, 21, 24, 0);

            TextBlock loadProductsTitleTB = new TextBlock();
            loadProductsTitleTB.Text = "Sub" + Environment.NewLine + "Categories";

            loadProductsTitleTB.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
            loadProductsTitleTB.FontWeight = FontWeights.Bold;
            loadProductsTitleTB.LineHeight = 18;
            loadProductsTitleTB.FontSize = 18;
            titlePanel.Children.Add(loadProductsTitleTB);
            rootPInfoGrid.Children.Add(titlePanel);
            TextBlock pRef = new TextBlock();
            pRef.Text = "Use left/Right Arrow Controls To Browse Sub Categories ";
            pRef.TextWrapping = TextWrapping.Wrap;
            pRef.Height = 29;
            pRef.FontSize = 11;
            pRef.HorizontalAlignment = HorizontalAlignment.Stretch;
            pRef.Width = Double.NaN;
            pRef.Margin = new Thickness(2, 57, 2, 3);
            pRef.VerticalAlignment = VerticalAlignment.Top;
            pRef.Foreground = new SolidColorBrush(Color.FromRgb(128, 128, 128));
            rootPInfoGrid.Children.Add(pRef);
            pInfoParent.Children.Add(rootPInfoGrid);

            Grid.SetColumn(pInfoParent, 0);
            Grid.SetRow(pInfoParent, 0);

            SubCategoriesGrid.Children.Add(pInfoParent);
        }
        #endregion

        #region Items Order Selection

        /// <summary>
        /// Recomputes the total from Quantity × PricePerUnit of each line rather than from the
        /// stored TotalPrice. For example, 2×150 + 1×75 = 375 with a discount of 10 gives 375 × 0.9
        /// = 337.5.
        /// </summary>
        private void ChangeTotalPriceandItemsCount()
        {
            TotalPriceOfSale = 0;
            foreach (PosSaleOrderProducts psop in _ps_)
            {
                TotalPriceOfSale += (psop.Quantity * psop.PricePerUnit);
            }
            // An empty discount box counts as 0, so the total is not discounted.
            double discount = string.IsNullOrEmpty(discountTextbox.Text) ? 0 : Convert.ToDouble(discountTextbox.Text);
            // Turns a percentage into a multiplier: 10 becomes 0.9 and 100 becomes 0.
            discount = (100 - discount) / 100;
            TotalPriceOfSale = discount * TotalPriceOfSale;
            TotalPriceOfSale = Math.Round(TotalPriceOfSale, 2);
            // Counts cart lines, not units; two lines with quantity 3 each show "Total Items : 2".
            PosSaleTotalItems.Text = "Total Items : " + _ps_.Count;
            PosSaleTotalPrice.Text = "Total Price : " + (TotalPriceOfSale);
        }

        private void ProductButton_Click(object sender, RoutedEventArgs e)
        {
            var productId = Convert.ToInt32((sender as Button).Tag.ToString());
            // Fetches the full record by the ID stored in Tag, so it carries price variances and
            // stock settings.
            Product p = new ProductsM().SelectSingleRecord(productId, null, null);

            CheckProductInStock(p);
        }

        /// <summary>
        /// Gatekeeper for adding to the cart. A null product is ignored, a product whose
        /// CheckProductInStock flag is "yes" is added only when its stock quantity is above zero,
        /// and any other product is added without a stock lookup.
        /// </summary>
        private void CheckProductInStock(Product p)
        {
            if (p != null)
            {
                if (p.CheckProductInStock.ToLower().Equals("yes"))
                {// yes
                    // Passes whenever the stored quantity is above zero, whatever quantity of the
                    // product the cart already holds.
                    if (Convert.ToDouble(new StocksM().CheckSingleProductInStockForPOSScreen(p.ID).QuantityInStock) > 0)
                    {
                        AddProductToCartSubFunc(p);
                    }
                    else
                    {
                        // mainGrid stays disabled while the message dialog is open;
                        // DialogHost_DialogClosing is the handler in this class that sets it back.
                        mainGrid.IsEnabled = false;
                        DialogBox.ShowMDDialogBox("Error Message ", "Product not available in Stock / out of Stock, please add more products after purchases.", "POSMessage");
                    }
                }
                else
                {//not
                    AddProductToCartSubFunc(p);
                }
            }

        }

        /// <summary>
        /// Adds one unit of a product to the cart, merging with an existing line for the same
        /// ProductId, so each product appears at most once.
        /// </summary>
        private void AddProductToCartSubFunc(Product p)
        {
            int indexOfItemExist = _ps_.FindIndex(x => x.ProductId.Equals(p.ID));
            if (indexOfItemExist > -1)
            {
                // A repeat add raises the quantity and recomputes TotalPrice using whichever price
                // variance that line currently has.
                _ps_[indexOfItemExist].Quantity += 1;
                _ps_[indexOfItemExist].TotalPrice = _ps_[indexOfItemExist].Quantity * _ps_[indexOfItemExist].PricePerUnit;
            }
            else
            {
                var price = 0.0;
                // A new line needs at least one price variance; without one, nothing is added and
                // an error dialog is shown.
                if (p.priceVariances.Count > 0)
                {
                    // The first variance flagged "Yes" as the dynamic default is preselected;
                    // without such a flag, the first variance in the list is used. Setting
                    // IsSelected marks the matching radio button in the cart row.
                    if (p.priceVariances.Count(s => s.isDefaultInDynamicSelection.Equals("Yes")) > 0)
                    {
                        foreach (PriceVariance PV in p.priceVariances)
                        {
                            if (PV.isDefaultInDynamicSelection.Equals("Yes"))
                            {
                                PV.IsSelected = true;
                                price = PV.SellPrice;
                                break;
                            }
                        }
                    }
                    else
                    {
                        p.priceVariances[0].IsSelected = true;
                        price = p.priceVariances[0].SellPrice;
                    }

                    // PriceVariances is assigned the product's list object itself, so IsSelected
                    // changes made later through the cart line act on that same list.
                    _ps_.Add(new PosSaleOrderProducts
                    {
                        ProductId = p.ID,
                        CategoryId = p.CategoryId.ToString(),
                        ProductName = p.FullName,
                        PricePerUnit = price,
                        Quantity = 1,
                        TaxLabels = p.TaxLabels,
                        TotalPrice = price,
                        isTaxable = p.isTaxable,
                        isTaxIncludedInPrice = p.isTaxIncluded,
                        TaxPercentage = p.TaxPercentage,
                        TaxId = p.TaxId.ToString(),
                        PriceVariances = p.priceVariances,
                        SaleNote = "",
                    });
                }
                else
                {
                    mainGrid.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message ", "Price Variation doesn't exist for this item ! ", "POSMessage");
                }
            }
            // Refresh is needed because _ps_ is a plain list bound as ItemsSource.
            PosListViewDetails.Items.Refresh();
            ChangeTotalPriceandItemsCount();
            // Checkout, cancel and discount controls are switched on only once the list view shows
            // at least one line.
            if (PosListViewDetails.Items.Count > 0)
            {
                _posPayForOrder.IsEnabled = true;
                _posCancelOrder.IsEnabled = true;
                discountTextbox.IsEnabled = true;
            }
        }

        private void _categoriesPrevButton_Click(object sender, RoutedEventArgs e)
        {
            if (CurrentCategoriesPage != 1)
            {
                CurrentCategoriesPage = CurrentCategoriesPage - 1;
                loadProductsCategorgies();
            }

        }

        private void _categoriesNextButton_Click(object sender, RoutedEventArgs e)
        {
            // Moves on only while the current category page is below the total.
            if ((CurrentCategoriesPage != TotalCategoriesPages) && (CurrentCategoriesPage <= TotalCategoriesPages))
            {
                CurrentCategoriesPage = CurrentCategoriesPage + 1;
                loadProductsCategorgies();
            }
        }

        /// <summary>
        /// Removes the selected cart line, or nothing if none is selected. When the cart is then
        /// empty, checkout, cancel and discount are switched off.
        /// </summary>
        private void _delPosSingleRecord_Click(object sender, RoutedEventArgs e)
        {
            PosSaleOrderProducts SelectedProduct = (PosSaleOrderProducts)PosListViewDetails.SelectedItem;
            if (SelectedProduct != null)
            {
                _ps_.Remove(SelectedProduct);
            }
            PosListViewDetails.Items.Refresh();
            if (PosListViewDetails.Items.Count <= 0)
            {
                _posPayForOrder.IsEnabled = false;
                _posCancelOrder.IsEnabled = false;
                discountTextbox.IsEnabled = false;
            }
            ChangeTotalPriceandItemsCount();
        }
        /// <summary>
        /// Empties the cart and resets the discount. Checkout also fires this handler to clear the
        /// screen after an order is saved.
        /// </summary>
        private void _posCancelOrder_Click(object sender, RoutedEventArgs e)
        {
            _ps_.Clear();
            // Setting the text raises DiscountTextbox_TextChanged, which recomputes the total with
            // no discount.
            discountTextbox.Text = "";
            PosListViewDetails.Items.Refresh();
            _posPayForOrder.IsEnabled = false;
            _posCancelOrder.IsEnabled = false;
            discountTextbox.IsEnabled = false;
            ChangeTotalPriceandItemsCount();
        }

        /// <summary>
        /// Takes one unit off the selected line and drops the line when it reaches 0. When the cart
        /// ends up empty, the cancel handler is fired to reset the discount and buttons.
        /// </summary>
        private void _decreaseQty_Click(object sender, RoutedEventArgs e)
        {
            PosSaleOrderProducts SelectedProduct = (PosSaleOrderProducts)PosListViewDetails.SelectedItem;
            if (SelectedProduct != null)
            {
                SelectedProduct.Quantity -= 1;
                SelectedProduct.TotalPrice = SelectedProduct.Quantity * SelectedProduct.PricePerUnit;
                if (SelectedProduct.Quantity == 0)
                {
                    _ps_.Remove(SelectedProduct);
                }
            }
            PosListViewDetails.Items.Refresh();
            if (PosListViewDetails.Items.Count == 0)
            {
                _posCancelOrder.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            }
            ChangeTotalPriceandItemsCount();
        }

        /// <summary>
        /// Adds a unit to the selected line with no stock check; stock is checked only by
        /// CheckProductInStock.
        /// </summary>
        private void _increaseQty_Click(object sender, RoutedEventArgs e)
        {
            PosSaleOrderProducts SelectedProduct = (PosSaleOrderProducts)PosListViewDetails.SelectedItem;
            if (SelectedProduct != null)
            {
                SelectedProduct.Quantity += 1;
                SelectedProduct.TotalPrice = SelectedProduct.Quantity * SelectedProduct.PricePerUnit;
            }
            PosListViewDetails.Items.Refresh();
            ChangeTotalPriceandItemsCount();
        }

        /// <summary>
        /// Looks the product up on every change, so scanned input is added as soon as the text
        /// matches a stored barcode. The field is then cleared and refocused for the next scan.
        /// </summary>
        private void ProductBarbode_TextChanged(object sender, TextChangedEventArgs e)
        {
            Product p = new ProductsM().SelectSingleRecord(0, null, productBarbode.Text);
            if (p != null)
            {
                CheckProductInStock(p);
                productBarbode.Text = "";
                productBarbode.Focus();
            }
        }

        private void ProductSku_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Same flow as the barcode field, matching on SKU: the second argument of
            // SelectSingleRecord here, the third for barcodes.
            Product p = new ProductsM().SelectSingleRecord(0, productSku.Text, null);
            if (p != null)
            {
                CheckProductInStock(p);
                productSku.Text = "";
                productSku.Focus();
            }
        }

        /// <summary>
        /// Keeps the discount usable as a percentage. A lone "." becomes "0." with the caret at the
        /// end, and a value above 100 loses its last typed character; for example, "101" becomes
        /// "10" and "1005" becomes "100". Other values recompute the total.
        /// </summary>
        private void DiscountTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (discountTextbox.Text == ".")
            {
                // Assigning Text raises this handler again, and that second run takes the
                // recompute branch.
                discountTextbox.Text = "0.";
                discountTextbox.CaretIndex = discountTextbox.Text.Length;
            }
            else if ((!string.IsNullOrEmpty(discountTextbox.Text)) && (Convert.ToDouble(discountTextbox.Text) > 100))
            {
                discountTextbox.Text = discountTextbox.Text.Substring(0, discountTextbox.Text.Length - 1);
                // Clearing keyboard focus stops further typing until the user clicks back into the
                // box.
                Keyboard.ClearFocus();
            }

            else
            {
                ChangeTotalPriceandItemsCount();
            }
        }
        /// <summary>
        /// Filters each typed piece: digits and one dot are allowed, and a dot is rejected when the
        /// box already contains one. For example, "7" is accepted, "a" is blocked, and "." is
        /// blocked when the box holds "12.5".
        /// </summary>
        private void DiscountTextbox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("^[0-9]*(?:\\.[0-9]*)?$");

            if (regex.IsMatch(e.Text))
            {
                // A piece that is not a bare "." passes; a bare "." passes only when the box has
                // no dot yet.
                if ((e.Text != ".") || (!((TextBox)sender).Text.Contains(e.Text)))
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }
            else
            {
                e.Handled = true;
            }

        }

        private void ListOfPremises_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void ListOfCustomers_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedValue is converted to an int; checkout treats 0 or less as no customer
            // chosen.
            CustomerIdOfPos = Convert.ToInt32(ListOfCustomers.SelectedValue);
        }
        /// <summary>
        /// Checkout. It requires an open sale day, a chosen customer and sale permission, then runs
        /// the order type, payment method, optional tax type and finalizing windows in turn. A zero
        /// id from any picker stops with a message, and the order is saved only when the payments
        /// cover TotalPriceOfSale.
        /// </summary>
        private void _posPayForOrder_Click(object sender, RoutedEventArgs e)
        {

            // Sales are refused while the sale day is closed.
            if (new SalesM().GerSaleOpeningClosingStatus())
            {

                var userId = Convert.ToInt32(Application.Current.Properties["EmployeeId"].ToString());
                var user = new ContactsM().SelectSingleContact(userId);
                var premise = new PremisesM().SelectSingleRecord(Convert.ToInt32(user.PremisesId));
                Shift shift = new ShiftsM().GetShiftByPremise(Convert.ToInt32(user.PremisesId));

                // A premises with no shift gives shift id 0, and the label says no order has been
                // sold yet.
                ShiftIdOfPos = shift == null ? 0 : Convert.ToInt32(shift.ID);
                ShiftNameForPos.Content = shift == null ? "Last Order Shift Name : No Any Order Sold yet " : "Last Order Shift Name : " + shift.FullName;

                PremisesIdOfPos = premise == null ? 0 : Convert.ToInt32(premise.ID);
                // Static tax is on only when the premises exists and has isStaticTaxEnabled set.
                UseStaticSelectionOfTaxForPos = premise != null && premise.isStaticTaxEnabled;
                // With no premises the tax id is 0; otherwise the premises' TaxId is used, which
                // the tax type window may later replace.
                TaxIdOfPos = (premise == null) && !UseStaticSelectionOfTaxForPos ? 0 : Convert.ToInt32(premise.TaxId);
                if (CustomerIdOfPos <= 0)
                {
                    ListOfCustomers.Focus();
                    mainGrid.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message ", "Please Select A Customer For POS ! ", "POSMessage");
                }
                else
                {
                    // Permission is checked only after the customer test, so a missing customer is
                    // reported first.
                    if (new UsersM().GetCurrentUserPermissions().AddPermissionForPosSale != true)
                    {
                        mainGrid.IsEnabled = false;
                        DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "POSMessage");
                        return;
                    }
                    #region Start Of Pos Sale Order 
                    // Each modal window runs with mainGrid disabled; a zero id read back after it
                    // closes means the user made no choice.
                    mainGrid.IsEnabled = false;
                    POSOrderTypeWindow posOrderTypeWindow = new POSOrderTypeWindow();
                    posOrderTypeWindow.ShowDialog();
                    if (posOrderTypeWindow._orderTypeID == 0)
                    {
                        mainGrid.IsEnabled = false;
                        DialogBox.ShowMDDialogBox("Error Message ", "Unable To Select Any Order Type, Please Select An Order Type ! ", "POSMessage");
                    }
                    else
                    {
                        mainGrid.IsEnabled = false;
                        POSPaymentMethodWindow posPaymentMethodWindow = new POSPaymentMethodWindow();
                        posPaymentMethodWindow.ShowDialog();
                        if (posPaymentMethodWindow._paymentMethodID == 0)
                        {
                            mainGrid.IsEnabled = false;
                            DialogBox.ShowMDDialogBox("Error Message ", "Unable To Select Any Payment Method, Please Select A Payment Method ! ", "POSMessage");
                        }
                        else
                        {
                            bool showIndividualTaxes = false;
                            POSTaxTypeWindow posTaxTypeWindow;
                            // The tax type window appears only when static tax is off; its choice
                            // also turns on per-tax display in the finalizing window.
                            if (!UseStaticSelectionOfTaxForPos)
                            {
                                posTaxTypeWindow = new POSTaxTypeWindow();
                                posTaxTypeWindow.ShowDialog();
                                TaxIdOfPos = posTaxTypeWindow._taxTypeID;
                                showIndividualTaxes = !UseStaticSelectionOfTaxForPos && TaxIdOfPos > 0;


                                if (!UseStaticSelectionOfTaxForPos && TaxIdOfPos == 0)
                                {
                                    mainGrid.IsEnabled = false;
                                    DialogBox.ShowMDDialogBox("Error Message ", "Unable To Select Any Tax Type, Please Select A Tax Type ! ", "POSMessage");
                                    return;
                                }
                            }

                            mainGrid.IsEnabled = false;
                            // The finalizing window gets the discounted total, the chosen method
                            // and order type, the customer's display text, the live cart list and
                            // the tax settings; the amounts paid are read back from it after
                            // ShowDialog returns.
                            POSOrderFinalizingWindow poSOrderFinalizingWindow = new POSOrderFinalizingWindow(TotalPriceOfSale,
                                                                                                    posPaymentMethodWindow._paymentMethodID,
                                                                                                    ListOfCustomers.Text,
                                                                                                    posOrderTypeWindow._orderTypeID,
                                                                                                    _ps_, TaxIdOfPos,
                                                                                                    showIndividualTaxes, null);
                            // The discount chosen on this screen is charged and saved; the amount box keeps the focus.
                            poSOrderFinalizingWindow.discountTextbox.Text = discountTextbox.Text;
                            // Focus is set before ShowDialog so the amount field is ready for
                            // typing when the window opens.
                            poSOrderFinalizingWindow.amountReceivedFromClientViaPPM.Focus();
                            poSOrderFinalizingWindow.ShowDialog();
                            mainGrid.IsEnabled = true;
                            AmountPaidViaFPM = poSOrderFinalizingWindow.amountPaidViaFPM;
                            AmountPaidViaSPM = poSOrderFinalizingWindow.amountPaidViaSPM;
                            OrderComments = poSOrderFinalizingWindow.orderComments;
                            // The order goes ahead only if both payments together reach the total;
                            // for example, a total of 337.5 paid as 200 + 150 gives a stored
                            // balance of 12.5.
                            if ((AmountPaidViaFPM + AmountPaidViaSPM) >= TotalPriceOfSale)
                            {
                                mainGrid.IsEnabled = false;
                                // The order number joins a random value from 1000 to 9,999,999 (4
                                // to 7 digits), the sale date as yyyyMMdd, the current time as
                                // HHmmss, and the customer, premises, employee and shift ids.
                                Random random = new Random();
                                DateTime curSaleDate = Convert.ToDateTime(new SalesM().CurrentSaleDate());
                                _pOSSaleOrder = new POSSaleOrder()
                                {
                                    OrderNum = random.Next(1000, 10000000).ToString()
                                                                            + curSaleDate.ToString("yyyyMMdd")
                                                                                + DateTime.Now.ToString("HHmmss")
                                                                                        + CustomerIdOfPos.ToString()
                                                                                                + PremisesIdOfPos.ToString()
                                                                                                        + Application.Current.Properties["EmployeeId"].ToString()
                                                                                                                + ShiftIdOfPos.ToString(),
                                    OrderType = posOrderTypeWindow._orderTypeID,
                                    FirstPaymentMethodTypeID = poSOrderFinalizingWindow.firstPaymentMethodID,
                                    SecondPaymentMethodTypeID = AmountPaidViaSPM > 0 ? poSOrderFinalizingWindow.secondPaymentMethodID : 0,
                                    Discount = Convert.ToDouble(string.IsNullOrEmpty(discountTextbox.Text) ? "0" : discountTextbox.Text),
                                    TaxId = TaxIdOfPos.ToString(),
                                    AmountGivenByCustomerViaFirstPM = AmountPaidViaFPM,
                                    AmountGivenByCustomerViaSecondPM = AmountPaidViaSPM,
                                    BalanceOfCustomer = AmountPaidViaFPM
                                                            + AmountPaidViaSPM
                                                                - TotalPriceOfSale,
                                    CustomerId = CustomerIdOfPos.ToString(),
                                    PremisesId = PremisesIdOfPos.ToString(),
                                    isSold = 1,
                                    SaleOrderComments = OrderComments,
                                    RefundOrderComments = "",
                                    EmployeeId = Application.Current.Properties["EmployeeId"].ToString(),
                                    ShiftId = ShiftIdOfPos.ToString(),
                                    ProductsList = _ps_,
                                    VmsSaleRefNum = "0",
                                    SalePostedAt = "0",
                                    FbrSaleRefNum = "0",
                                    PraSaleRefNum = "0",
                                    _Time = DateTime.Now.ToString("HH:mm:ss tt"),
                                    _Date = curSaleDate.ToString("dd/MM/yyyy"),
                                    _Month = DateTime.Now.ToString("MMM"),
                                    _Year = DateTime.Now.ToString("yyyy")
                                };
                                // The combined timestamp uses today's calendar date with the order
                                // time, while _Date holds the open sale date; the two differ when
                                // the sale day runs past midnight.
                                _pOSSaleOrder._DateAndTime = DateTime.Now.ToString("yyyy-MM-dd") + " " + _pOSSaleOrder._Time;

                                // The saved order replaces the local one; the registry entry is
                                // written only when the save returned an order.
                                _pOSSaleOrder = new SalesM().AddSaleOrder(_pOSSaleOrder);
                                if (_pOSSaleOrder != null)
                                    new DatabaseFileVerification().updateRegistry(_pOSSaleOrder.OrderNum, _pOSSaleOrder);
                                // Online submission happens only when exactly one of the three
                                // premises flags is set. Each branch clears the cart first, then
                                // asks first, submits directly, or falls back to the print prompt
                                // when the order or that service's settings are missing. Any other
                                // flag combination goes straight to the print prompt.
                                if (premise.isVmsDefaultISF && !premise.isFbrDefaultISF && !premise.isPraDefaultISF)
                                {
                                    VMS _vms = new VMSsM().SelectSingleRecord(Convert.ToInt32(premise.VMSId));
                                    if (_pOSSaleOrder != null && _vms != null)
                                    {
                                        // When AskBeforeSubmit is set, a confirmation dialog is
                                        // shown, and its accept button
                                        // (_acceptVMSOnlineSubmit_Click) performs the submission.
                                        if (new CommonUE().ConvertToBooleanVHE(_vms.AskBeforeSubmit))
                                        {
                                            _posCancelOrder.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                                            DialogBox.ShowMDDialogBox("VMS Online Invoice Submission Message", "Do you want to submit this invoice to VMS online portal ? ", "VMSOnlineInvoiceSubmitConfirmation");
                                        }
                                        else
                                        {
                                            _posCancelOrder.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                                            submitVMSSale();
                                        }
                                    }
                                    else
                                    {
                                        _posCancelOrder.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                                        printConfirmationMessageBox();
                                    }
                                }
                                else if (premise.isFbrDefaultISF && !premise.isVmsDefaultISF && !premise.isPraDefaultISF)
                                {
                                    // Same three-way choice as the VMS branch, using the premises'
                                    // FBR settings and the FBR confirmation dialog.
                                    FBR _fbr = new FBRsM().SelectSingleRecord(Convert.ToInt32(premise.FBRId));
                                    if (_pOSSaleOrder != null && _fbr != null)
                                    {
                                        if (new CommonUE().ConvertToBooleanVHE(_fbr.AskBeforeSubmit))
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
                                else if (premise.isPraDefaultISF && !premise.isVmsDefaultISF && !premise.isFbrDefaultISF)
                                {
                                    // Same three-way choice again, using the premises' PRA
                                    // settings and the PRA confirmation dialog.
                                    PRA _pra = new PRAsM().SelectSingleRecord(Convert.ToInt32(premise.PRAId));
                                    if (_pOSSaleOrder != null && _pra != null)
                                    {
                                        if (new CommonUE().ConvertToBooleanVHE(_pra.AskBeforeSubmit))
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
                                    _posCancelOrder.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                                    printConfirmationMessageBox();
                                }
                            }
                            else
                            {
                                // An underpaid order is not saved; the cart stays as it was so the
                                // user can try checkout again.
                                mainGrid.IsEnabled = false;
                                DialogBox.ShowMDDialogBox("Error Message ", "Unable To Process Your Sales Order, Amount You Have Entered is less than the Sales Order Required Amount, Please Enter Correct Amount ! ", "POSMessage");
                            }
                        }
                    }
                    #endregion End of the pos sale order process
                }
            }
            else
            {
                mainGrid.IsEnabled = false;
                DialogBox.ShowMDDialogBox("Error Message ", "Currently Sale Status is Closed , Kindly Open a new Sale Date to make Sales. " + Environment.NewLine +
                    " You Can Start New Sale Date by going into Dashboard > Day Opening/Closing > Open New Day/Date For Sale .", "POSMessage");
            }

        }

        private void PrintOldOrder_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            mainGrid.IsEnabled = false;
            // Both old-order shortcuts open the same window with the premises settings loaded in
            // the constructor; mainGrid is disabled until it closes.
            PrintOrReturnOldOrderWindow printOrReturnOldOrderWindow = new PrintOrReturnOldOrderWindow(_posSettings);
            printOrReturnOldOrderWindow.ShowDialog();
            mainGrid.IsEnabled = true;
        }

        private void ReturnOldOrder_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            mainGrid.IsEnabled = false;
            PrintOrReturnOldOrderWindow printOrReturnOldOrderWindow = new PrintOrReturnOldOrderWindow(_posSettings);
            printOrReturnOldOrderWindow.ShowDialog();
            mainGrid.IsEnabled = true;
        }

        /// <summary>
        /// Prints for the last saved order. Customer receipts are printed NumberOfCustomerReceipts
        /// times when enabled, and kitchen receipts only when enabled and at least one product is
        /// cookable. The closing balance is then shown, and _pOSSaleOrder is cleared.
        /// </summary>
        private void _acceptPrint_Click(object sender, RoutedEventArgs e)
        {
            mainGrid.IsEnabled = true;
            if (_pOSSaleOrder != null)
            {
                // The settings flags are strings and must equal "True" exactly for printing to
                // happen.
                if (_posSettings.EnableCustomerReceipt.Equals("True"))
                {
                    for (int i = 0; i < _posSettings.NumberOfCustomerReceipts; i++)
                    {
                        new OrderPrinting().PrintReceipt(_pOSSaleOrder,
                                                         _posSettings.CustomerInvPrintOpt,
                                                         _posSettings.CustomerInvPaperSize,
                                                         _posSettings.NameOfCustomerInvPrinter,
                                                         "Customer Invoice", false);
                    }

                }

                bool productsToPrepareExists = false;
                // Each product is reloaded to read CookableProduct, and the loop stops at the
                // first "Yes".
                foreach (PosSaleOrderProducts pd in _pOSSaleOrder.ProductsList)
                {
                    if (new ProductsM().SelectSingleRecord(Convert.ToInt32(pd.ProductId), null, null).CookableProduct.Equals("Yes"))
                    {
                        productsToPrepareExists = true;
                        break;
                    }
                }

                // The non-short-circuit & evaluates both sides, but the cookable search has
                // already run above either way.
                if (_posSettings.EnableKitchenReceipt.Equals("True") & productsToPrepareExists)
                {
                    for (int i = 0; i < _posSettings.NumberOfKitchenReceipts; i++)
                    {
                        new OrderPrinting().PrintReceipt(_pOSSaleOrder,
                                                         _posSettings.KitchenInvPrintOpt,
                                                         _posSettings.KitchenInvPaperSize,
                                                         _posSettings.NameOfKitchenInvPrinter,
                                                         "Kitchen Invoice", true);
                    }

                }

                FinalPOSSaleMessageWindow fPOSSMessageWindow = new FinalPOSSaleMessageWindow(_pOSSaleOrder.BalanceOfCustomer.ToString(), _pOSSaleOrder.PremisesId);
                fPOSSMessageWindow.ShowDialog();
                // Clearing the order here keeps a later print or cancel click from acting on it
                // again.
                _pOSSaleOrder = null;
            }
        }
        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            mainGrid.IsEnabled = true;
        }

        private void _acceptVMSOnlineSubmit_Click(object sender, RoutedEventArgs e)
        {
            submitVMSSale();
        }

        /// <summary>
        /// Builds an invoice from the saved order and sends it to the VMS service configured for
        /// the order's premises. On a reply with both IN and VerificationUrl, it stores the
        /// returned values, updates the sale record and opens the print prompt. Any failure,
        /// including an exception, shows an error dialog instead.
        /// </summary>
        private void submitVMSSale()
        {
            try
            {
                // The premises is looked up again from the order's PremisesId to reach its VMS
                // settings, so this also works when called later from the confirmation dialog.
                VMS _vms = new VMSsM().SelectSingleRecord(Convert.ToInt32(new PremisesM().SelectSingleRecord(Convert.ToInt32(_pOSSaleOrder.PremisesId)).VMSId));
                VMSOrderModel _invoice = new VMSOrderModel();
                _invoice.DateAndTimeOfIssue = _pOSSaleOrder._DateAndTime;
                _invoice.Cashier = _pOSSaleOrder.EmployeeTin;
                _invoice.BD = _pOSSaleOrder.CustomerTinNtn;
                _invoice.BuyerCostCenterId = "";
                _invoice.IT = "Normal";
                _invoice.TT = "Sale";
                _invoice.PaymentType = "Cash";
                _invoice.InvoiceNumber = _pOSSaleOrder.OrderNum;
                _invoice.ReferentDocumentNumber = "";
                _invoice.ReferentDocumentDateAndTime = _pOSSaleOrder._DateAndTime;
                _invoice.PAC = _vms.PAC;
                _invoice.Options = new VMSOptions() { OmitQRCodeGen = "1", OmitTextualRepresentation = "1" };
                List<VMSProductList> _addPL = new List<VMSProductList>();
                foreach (PosSaleOrderProducts pd in _pOSSaleOrder.ProductsList)
                {
                    VMSProductList _p = new VMSProductList();
                    _p.Name = pd.ProductName;
                    _p.Quantity = pd.Quantity;
                    _p.UnitPrice = pd.PricePerUnit;
                    // Tax ids become labels, and the labels are split into an array; a product
                    // with no tax ids yields an array holding one empty string, since
                    // "".Split(',') returns [""].
                    _p.Labels = addTaxLabels(pd.TaxLabels).Split(',').ToArray();
                    // The line total is recomputed from quantity and unit price, not taken from
                    // the cart's TotalPrice.
                    _p.TotalAmount = pd.Quantity * pd.PricePerUnit;
                    _addPL.Add(_p);
                }
                _invoice.Items = _addPL;
                _invoice.Hash = "";
                dynamic json = new VMSOnlineInvoiceSubmission().SubmitInvoice(_invoice, _vms);

                // Success needs a non-null reply containing both keys; anything else takes the
                // error path.
                if (json != null && doesPropertyExist(json, "IN") && doesPropertyExist(json, "VerificationUrl"))
                {
                    _pOSSaleOrder.VmsSaleRefNum = json["IN"];
                    _pOSSaleOrder.VmsDateAndTime = json["DT"];
                    _pOSSaleOrder.VmsInvoiceCounter = json["IC"];
                    _pOSSaleOrder.SalePostedAt = json["VerificationUrl"];
                    // Saves the returned reference, counter, time and verification address to the
                    // stored sale before the print prompt is shown.
                    new SalesM().VMSSaleOrderUpdate(_pOSSaleOrder.ID, _pOSSaleOrder.VmsSaleRefNum, _pOSSaleOrder.VmsDateAndTime, _pOSSaleOrder.VmsInvoiceCounter, _pOSSaleOrder.SalePostedAt);
                    printConfirmationMessageBox();
                }
                else
                {
                    mainGrid.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("VMS Online Invoice Submission Error Message",
                        " Sorry, Unable to submit this Invoice to VMS Online Portal, May be Service is unavailable or configuration is not correct. ",
                        "ErrorVMSOnlineInvoiceSubmitConfirmation");
                }
            }
            catch (Exception ex)
            {
                mainGrid.IsEnabled = false;
                DialogBox.ShowMDDialogBox("VMS Online Invoice Submission Error Message",
                        " Sorry, Unable to submit this Invoice to VMS Online Portal, May be Service is unavailable or configuration is not correct. ",
                        "ErrorVMSOnlineInvoiceSubmitConfirmation");
            }

        }

        /// <summary>
        /// Maps a comma-separated list of tax ids to their labels, joined with commas. For example,
        /// "3,7" with only tax 3 on record returns tax 3's label alone. Null or empty input returns
        /// "", and a non-numeric id makes Convert.ToInt32 throw.
        /// </summary>
        private string addTaxLabels(string tl)
        {
            string labels = "";
            if (!string.IsNullOrEmpty(tl))
            {
                List<string> tls = tl.Split(',').ToList();
                List<string> array = new List<string>();
                foreach (var t in tls)
                {
                    int index = Convert.ToInt32(t);
                    var tax = new TaxesM().SelectSingleRecord(index);
                    if (tax != null)
                        array.Add(tax.Label);
                }
                labels = String.Join(",", array.ToArray());
            }
            return labels;
        }

        /// <summary>
        /// Probes a key by indexing the dynamic reply. Only KeyNotFoundException maps to false; any
        /// other exception passes to the caller, whose catch shows the error dialog.
        /// </summary>
        public static bool doesPropertyExist(dynamic obj, string name)
        {
            try
            {
                object value = obj[name];
                return true;
            }
            catch (KeyNotFoundException ex)
            {
                return false;
            }

        }

        private void _cancelOnlineSubmit_Click(object sender, RoutedEventArgs e)
        {
            // Declining online submission skips it and moves straight to the print prompt.
            printConfirmationMessageBox();

        }

        private void DialogHost_DialogClosing_1(object sender, DialogClosingEventArgs eventArgs)
        {
            printConfirmationMessageBox();
        }

        /// <summary>
        /// Declining to print still shows the closing balance and clears the saved order, then
        /// re-enables the screen.
        /// </summary>
        private void _cancelPrint_Click(object sender, RoutedEventArgs e)
        {
            if (_pOSSaleOrder != null)
            {
                FinalPOSSaleMessageWindow fPOSSMessageWindow = new FinalPOSSaleMessageWindow(_pOSSaleOrder.BalanceOfCustomer.ToString(), _pOSSaleOrder.PremisesId);
                fPOSSMessageWindow.ShowDialog();
                _pOSSaleOrder = null;
            }
            mainGrid.IsEnabled = true;
        }

        private void _acceptFBROnlineSubmit_Click(object sender, RoutedEventArgs e)
        {
            submitFBRSale();
        }

        /// <summary>
        /// Sends the saved order to the FBR service of its premises. Success requires InvoiceNumber
        /// and Code in the reply with Code equal to "100", after which the reference and current
        /// time are stored and the print prompt opens; every other outcome shows the FBR error
        /// dialog.
        /// </summary>
        private void submitFBRSale()
        {
            try
            {
                FBR _fbr = new FBRsM().SelectSingleRecord(Convert.ToInt32(new PremisesM().SelectSingleRecord(Convert.ToInt32(_pOSSaleOrder.PremisesId)).FBRId));
                if (_fbr != null)
                {
                    // Works from undiscounted line sums. For example, a bill of 375 with a
                    // discount of 10 gives 37.5 off and a sale value of 337.5, and a TaxPercentage
                    // of 16 then gives 54 tax.
                    double totalBillAmount = _pOSSaleOrder.ProductsList.Sum(x => x.Quantity * x.PricePerUnit);
                    double discount = (((double)_pOSSaleOrder.Discount / 100) * totalBillAmount);
                    double totalSaleValue = totalBillAmount - discount;
                    FbrInvTml _invoice = new FbrInvTml();
                    _invoice.InvoiceNumber = "";
                    _invoice.POSID = _fbr.POSID;
                    _invoice.USIN = _pOSSaleOrder.OrderNum;
                    _invoice.DateTime = _pOSSaleOrder._DateAndTime;
                    _invoice.TotalBillAmount = totalBillAmount;
                    // TotalQuantity counts cart lines, not units.
                    _invoice.TotalQuantity = _pOSSaleOrder.ProductsList.Count;
                    _invoice.TotalSaleValue = totalSaleValue;
                    _invoice.TotalTaxCharged = ((double)_pOSSaleOrder.TaxPercentage / 100) * totalSaleValue;
                    _invoice.Discount = discount;
                    _invoice.FurtherTax = 0;
                    // The payment mode adds the first method's PaymentMethodTypeForFBRnPRA value
                    // to the second's as numbers; with no second method, 0 is added.
                    _invoice.PaymentMode = new PaymentMethodsM().SelectSingleRecord(_pOSSaleOrder.FirstPaymentMethodTypeID).PaymentMethodTypeForFBRnPRA
                                + ((_pOSSaleOrder.SecondPaymentMethodTypeID > 0) ? new PaymentMethodsM().SelectSingleRecord(_pOSSaleOrder.SecondPaymentMethodTypeID).PaymentMethodTypeForFBRnPRA : 0);
                    _invoice.RefUSIN = null;
                    _invoice.InvoiceType = 1;
                    List<ITFFbrInvTml> _addPL = new List<ITFFbrInvTml>();
                    foreach (PosSaleOrderProducts pd in _pOSSaleOrder.ProductsList)
                    {
                        ITFFbrInvTml _p = new ITFFbrInvTml();
                        _p.ItemName = pd.ProductName;
                        _p.ItemCode = pd.ProductCode;
                        _p.Quantity = pd.Quantity;
                        _p.PCTCode = "00000000";
                        _p.TaxRate = _pOSSaleOrder.TaxPercentage;
                        double totalAmount = pd.Quantity * pd.PricePerUnit;
                        // Each line gets the same percentage discount and tax rate as the whole
                        // bill, so line values sum to the invoice totals.
                        double discountPI = (((double)_pOSSaleOrder.Discount / 100) * totalAmount);
                        _p.SaleValue = totalAmount - discountPI;
                        _p.TotalAmount = totalAmount;
                        _p.TaxCharged = ((double)_pOSSaleOrder.TaxPercentage / 100) * (totalAmount - discountPI);
                        _p.Discount = discountPI;
                        _p.FurtherTax = 0;
                        _p.InvoiceType = 1;
                        _p.RefUSIN = null;
                        _addPL.Add(_p);
                    }
                    _invoice.Items = _addPL;
                    dynamic json = new FBROnlineInvoiceSubmission().SubmitInvoice(_invoice, _fbr);
                    if (json != null && doesPropertyExist(json, "InvoiceNumber") && doesPropertyExist(json, "Code"))
                    {
                        // Code is turned into a string before the comparison, so a numeric or a
                        // text 100 in the reply both count.
                        if (Convert.ToString(json["Code"]).Equals("100"))
                        {
                            _pOSSaleOrder.FbrSaleRefNum = json["InvoiceNumber"];
                            _pOSSaleOrder.FbrSaleDateAndTime = DateTime.Now.ToString("yyyy-MM-dd") + " " + DateTime.Now.ToString("HH:mm:ss tt");
                            new SalesM().FBRSaleOrderUpdate(_pOSSaleOrder.ID, _pOSSaleOrder.FbrSaleRefNum, _pOSSaleOrder.FbrSaleDateAndTime);
                            printConfirmationMessageBox();
                        }
                        else
                        {
                            mainGrid.IsEnabled = false;
                            DialogBox.ShowMDDialogBox("FBR Online Invoice Submission Error Message",
                                   " Sorry, Unable to submit this Invoice to Fbr Online Portal, May be Service is unavailable or configuration is not correct.  ",
                                   "ErrorFBROnlineInvoiceSubmitConfirmation");
                        }
                    }
                    else
                    {
                        mainGrid.IsEnabled = false;
                        DialogBox.ShowMDDialogBox("FBR Online Invoice Submission Error Message",
                               " Sorry, Unable to submit this Invoice to Fbr Online Portal, May be Service is unavailable or configuration is not correct. ",
                               "ErrorFBROnlineInvoiceSubmitConfirmation");
                    }
                }
                else
                {
                    mainGrid.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("FBR Online Invoice Submission Error Message",
                           " Sorry, Unable to submit this Invoice to Fbr Online Portal, May be Service is unavailable or configuration is not correct. ",
                           "ErrorFBROnlineInvoiceSubmitConfirmation");
                }

            }
            catch (Exception ex)
            {
                mainGrid.IsEnabled = false;
                DialogBox.ShowMDDialogBox("FBR Online Invoice Submission Error Message",
                                  " Sorry, Unable to submit this Invoice to Fbr Online Portal, May be Service is unavailable or configuration is not correct. ",
                                  "ErrorFBROnlineInvoiceSubmitConfirmation");
            }
        }

        private void _acceptPRAOnlineSubmit_Click(object sender, RoutedEventArgs e)
        {
            submitPRASale();
        }

        /// <summary>
        /// Mirror of submitFBRSale for the PRA service: the same totals, per-line values and
        /// success test, storing into PraSaleRefNum and PraSaleDateAndTime.
        /// </summary>
        private void submitPRASale()
        {
            try
            {
                PRA _pra = new PRAsM().SelectSingleRecord(Convert.ToInt32(new PremisesM().SelectSingleRecord(Convert.ToInt32(_pOSSaleOrder.PremisesId)).PRAId));
                if (_pra != null)
                {
                    double totalBillAmount = _pOSSaleOrder.ProductsList.Sum(x => x.Quantity * x.PricePerUnit);
                    double discount = (((double)_pOSSaleOrder.Discount / 100) * totalBillAmount);
                    double totalSaleValue = totalBillAmount - discount;
                    PraInvTml _invoice = new PraInvTml();
                    _invoice.InvoiceNumber = "";
                    _invoice.POSID = _pra.POSID;
                    _invoice.USIN = _pOSSaleOrder.OrderNum;
                    _invoice.DateTime = _pOSSaleOrder._DateAndTime;
                    _invoice.TotalBillAmount = totalBillAmount;
                    _invoice.TotalQuantity = _pOSSaleOrder.ProductsList.Count;
                    _invoice.TotalSaleValue = totalSaleValue;
                    _invoice.TotalTaxCharged = ((double)_pOSSaleOrder.TaxPercentage / 100) * totalSaleValue;
                    _invoice.Discount = discount;
                    _invoice.FurtherTax = 0;
                    _invoice.PaymentMode = new PaymentMethodsM().SelectSingleRecord(_pOSSaleOrder.FirstPaymentMethodTypeID).PaymentMethodTypeForFBRnPRA
                                + ((_pOSSaleOrder.SecondPaymentMethodTypeID > 0) ? new PaymentMethodsM().SelectSingleRecord(_pOSSaleOrder.SecondPaymentMethodTypeID).PaymentMethodTypeForFBRnPRA : 0);
                    _invoice.RefUSIN = null;
                    _invoice.InvoiceType = 1;
                    List<ITFPraInvTml> _addPL = new List<ITFPraInvTml>();
                    foreach (PosSaleOrderProducts pd in _pOSSaleOrder.ProductsList)
                    {
                        ITFPraInvTml _p = new ITFPraInvTml();
                        _p.ItemName = pd.ProductName;
                        _p.ItemCode = pd.ProductCode;
                        _p.Quantity = pd.Quantity;
                        _p.PCTCode = "00000000";
                        _p.TaxRate = _pOSSaleOrder.TaxPercentage;
                        double totalAmount = pd.Quantity * pd.PricePerUnit;
                        double discountPI = (((double)_pOSSaleOrder.Discount / 100) * totalAmount);
                        _p.SaleValue = totalAmount - discountPI;
                        _p.TotalAmount = totalAmount;
                        _p.TaxCharged = ((double)_pOSSaleOrder.TaxPercentage / 100) * (totalAmount - discountPI);
                        _p.Discount = discountPI;
                        _p.FurtherTax = 0;
                        _p.InvoiceType = 1;
                        _p.RefUSIN = null;
                        _addPL.Add(_p);
                    }
                    _invoice.Items = _addPL;
                    dynamic json = new PRAOnlineInvoiceSubmission().SubmitInvoice(_invoice, _pra);
                    if (json != null && doesPropertyExist(json, "InvoiceNumber") && doesPropertyExist(json, "Code"))
                    {
                        if (Convert.ToString(json["Code"]).Equals("100"))
                        {
                            _pOSSaleOrder.PraSaleRefNum = json["InvoiceNumber"];
                            _pOSSaleOrder.PraSaleDateAndTime = DateTime.Now.ToString("yyyy-MM-dd") + " " + DateTime.Now.ToString("HH:mm:ss tt");
                            new SalesM().PRASaleOrderUpdate(_pOSSaleOrder.ID, _pOSSaleOrder.PraSaleRefNum, _pOSSaleOrder.PraSaleDateAndTime);
                            printConfirmationMessageBox();
                        }
                        else
                        {
                            mainGrid.IsEnabled = false;
                            DialogBox.ShowMDDialogBox("PRA Online Invoice Submission Error Message",
                                   " Sorry, Unable to submit this Invoice to PRA Online Portal, May be Service is unavailable or configuration is not correct.  ",
                                   "ErrorPRAOnlineInvoiceSubmitConfirmation");
                        }
                    }
                    else
                    {
                        mainGrid.IsEnabled = false;
                        DialogBox.ShowMDDialogBox("PRA Online Invoice Submission Error Message",
                               " Sorry, Unable to submit this Invoice to PRA Online Portal, May be Service is unavailable or configuration is not correct. ",
                               "ErrorPRAOnlineInvoiceSubmitConfirmation");
                    }
                }
                else
                {
                    mainGrid.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("PRA Online Invoice Submission Error Message",
                           " Sorry, Unable to submit this Invoice to PRA Online Portal, May be Service is unavailable or configuration is not correct. ",
                           "ErrorPRAOnlineInvoiceSubmitConfirmation");
                }

            }
            catch (Exception ex)
            {
                mainGrid.IsEnabled = false;
                DialogBox.ShowMDDialogBox("PRA Online Invoice Submission Error Message",
                                  " Sorry, Unable to submit this Invoice to PRA Online Portal, May be Service is unavailable or configuration is not correct. ",
                                  "ErrorPRAOnlineInvoiceSubmitConfirmation");
            }
        }
        private void DialogHost_DialogClosing_2(object sender, DialogClosingEventArgs eventArgs)
        {
            printConfirmationMessageBox();
        }

        private void DialogHost_DialogClosing_3(object sender, DialogClosingEventArgs eventArgs)
        {
            printConfirmationMessageBox();
        }
        /// <summary>
        /// Every successful path ends here: mainGrid is disabled, the print question is shown, and
        /// focus moves to the PrintConfirmation element so the user can answer from the keyboard.
        /// </summary>
        private void printConfirmationMessageBox()
        {
            mainGrid.IsEnabled = false;
            DialogBox.ShowMDDialogBox("Print Invoice Confirmation Message ", "Do you want to print this order invoice ? ", "PrintConfirmation");
            PrintConfirmation.Focus();
        }

        #endregion Items Order Selection
        #endregion

        #region Reporting Shortcuts

        private void XOneReport_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            mainGrid.IsEnabled = false;
            // Report windows open modally with mainGrid disabled, and it is re-enabled once they
            // close.
            XOneOrDailySaleShiftEndReportWindow XOneReport = new XOneOrDailySaleShiftEndReportWindow();
            XOneReport.ShowDialog();
            mainGrid.IsEnabled = true;
        }

        private void ZOneReport_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Z1 and Z2 reports open only while the sale day is closed; when it is open, a message
            // explains why.
            if (!new SalesM().GerSaleOpeningClosingStatus())
            {
                mainGrid.IsEnabled = false;
                ZOneOrDailySaleEndReportWindow ZOneReport = new ZOneOrDailySaleEndReportWindow();
                ZOneReport.ShowDialog();
                mainGrid.IsEnabled = true;
            }
            else
            {
                mainGrid.IsEnabled = false;
                DialogBox.ShowMDDialogBox("Error Message ", "Unable to Open Window, Please Close the day sale first to get Z1 Sale Reports at the end of Sale Day .", "POSMessage");
            }
        }

        private void ZTwoReport_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!new SalesM().GerSaleOpeningClosingStatus())
            {
                mainGrid.IsEnabled = false;
                ZTwoOrMonthlySaleEndReportWindow zTwoOrMReport = new ZTwoOrMonthlySaleEndReportWindow();
                zTwoOrMReport.ShowDialog();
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
        /// Switches the selected cart line to the price variance whose ID matches the radio
        /// button's Tag. For example, a line of quantity 2 moving to a variance priced 150 gets
        /// PricePerUnit 150 and TotalPrice 300. IsSelected is then set only on that variance in the
        /// line for the product.
        /// </summary>
        private void RadioButton_Click(object sender, RoutedEventArgs e)
        {
            PosSaleOrderProducts SelectedProduct = (PosSaleOrderProducts)PosListViewDetails.SelectedItem;
            var _rb = sender as RadioButton;
            if (SelectedProduct != null)
            {
                PriceVariance pv = SelectedProduct.PriceVariances.Where(s => s.ID == Convert.ToInt32(_rb.Tag)).FirstOrDefault();
                if (pv != null)
                {
                    SelectedProduct.PricePerUnit = pv.SellPrice;
                    SelectedProduct.TotalPrice = SelectedProduct.Quantity * SelectedProduct.PricePerUnit;
                    int indexOfSelectedProductInAll = _ps_.FindIndex(x => x.ProductId.Equals(SelectedProduct.ProductId));
                    int indexOfSelectedPVIDInSelectedProduct = SelectedProduct.PriceVariances.FindIndex(x => x.ID == pv.ID);

                    // Cart lines are unique per ProductId, so the first match is the line to
                    // update and the loop stops there.
                    foreach (PosSaleOrderProducts ps in _ps_)
                    {
                        if (ps.ProductId.Equals(SelectedProduct.ProductId))
                        {
                            foreach (PriceVariance p1 in ps.PriceVariances)
                            {
                                if (p1.ID == Convert.ToInt32(_rb.Tag))
                                {
                                    // Setting every other variance to false keeps exactly one
                                    // variance marked for the line.
                                    p1.IsSelected = true;
                                }
                                else
                                {
                                    p1.IsSelected = false;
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

        private void cxOneReport_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            mainGrid.IsEnabled = false;
            // Same modal pattern as the other report shortcuts, here opening the per-method and
            // order-type report.
            XOneOrDailyBYPMnOTSaleShiftEndReportWindow xOneReport = new XOneOrDailyBYPMnOTSaleShiftEndReportWindow();
            xOneReport.ShowDialog();
            mainGrid.IsEnabled = true;
        }

        private void POSReportsSC_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            mainGrid.IsEnabled = false;
            POSReportsShortcut posReportsShortCutWindow = new POSReportsShortcut();
            posReportsShortCutWindow.ShowDialog();
            mainGrid.IsEnabled = true;
        }

        #endregion Reporting Shortcuts

        /// <summary>
        /// Edits the note of the selected cart line in a modal window, writing back whatever text
        /// the window holds when it closes. With no line selected, only the list is refreshed.
        /// </summary>
        private void _notePosSingleRecord_Click(object sender, RoutedEventArgs e)
        {
            PosSaleOrderProducts SelectedProduct = (PosSaleOrderProducts)PosListViewDetails.SelectedItem;
            if (SelectedProduct != null)
            {
                mainGrid.IsEnabled = false;
                ProductSaleNoteWindow productSaleNoteWindow = new ProductSaleNoteWindow(SelectedProduct.ProductId, SelectedProduct.SaleNote);
                productSaleNoteWindow.ShowDialog();
                // The note is saved into the cart line, which checkout later stores as part of the
                // order's ProductsList.
                SelectedProduct.SaleNote = productSaleNoteWindow.productSaleNote;
                mainGrid.IsEnabled = true;
            }
            PosListViewDetails.Items.Refresh();
        }
        #endregion

    }
}
