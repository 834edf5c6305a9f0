/*
 * Shows one product's price variations as a paged grid of tile buttons and leaves the chosen
 * variation's ID in _priceVariationID. A resize works out how many 155 by 112 cells fit, rebuilds
 * the grid's rows and columns and reloads page 1. The paging buttons move
 * CurrentPriceVariationsPage and call setGridColumnsAndRows, which fetches that page from
 * ProductsM and rebuilds every tile. Which tile is highlighted depends on _updatePriceVariationID:
 * above 0 marks the matching tile, otherwise the variation flagged as default gets the check mark.
 * Clicking a tile stores its ID and closes the window, and the close button stores 0 instead.
 */
using POS.Model;
using MaterialDesignThemes.Wpf;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
namespace POS
{

    public partial class POSSelectProductPriceVarWindow : Window
    {
        /// <summary>
        /// Result of the dialog. It is set when a tile is clicked, or when setGridColumnsAndRows
        /// draws the tile matching _updatePriceVariationID, and it is reset to 0 by
        /// ButtonClose_Click.
        /// </summary>
        public int _priceVariationID { get; set; }
        /// <summary>
        /// Any value above 0 makes setGridColumnsAndRows highlight the tile with this ID instead of
        /// the default-flagged one.
        /// </summary>
        public int _updatePriceVariationID { get; set; }
        public int _productID { get; set; }
        /// <summary>
        /// Rows and columns come from the last Window_SizeChanged and are reused by every paging
        /// and refresh handler, so they stay 0 until the first resize.
        /// </summary>
        private int _priceVariationsGridRows;
        private int _priceVariationsGridColumns;
        /// <summary>
        /// One-based page number passed straight to AllPVRecords.
        /// </summary>
        private int CurrentPriceVariationsPage = 1;
        /// <summary>
        /// Kept as the double from Math.Ceiling, so it is a whole number compared directly with the
        /// int page in the paging handlers.
        /// </summary>
        private double TotalPriceVariationsPages;
        /// <summary>
        /// Page size, equal to rows times columns, so one record fills each cell.
        /// </summary>
        private int RecordsToLoadOnPriceVariationPage;
        /// <summary>
        /// Records of the page currently drawn; index i maps to cells in row-major order.
        /// </summary>
        private List<POS.Model.PriceVariance> pVlist = new List<POS.Model.PriceVariance>();

        /// <summary>
        /// Only stores the IDs; the grid is first filled by Window_SizeChanged, which WPF raises
        /// when the window is first laid out.
        /// </summary>
        public POSSelectProductPriceVarWindow(int ProductId, int UpdateId)
        {
            InitializeComponent();
            _productID = ProductId;
            _updatePriceVariationID = UpdateId;
        }

        /// <summary>
        /// Example: a 640 by 350 grid gives 640/155 = 4.13, floored to 4 columns, and 350/112 =
        /// 3.125, floored to 3 rows, so 12 tiles per page. The page goes back to 1 because a new
        /// page size can leave the old page number past the end.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            PriceVariationGrid.RaiseEvent(new RoutedEventArgs(Grid.LoadedEvent));
            double width = PriceVariationGrid.ActualWidth;
            double height = PriceVariationGrid.ActualHeight;
            double exactResultWidth = width / 155;
            double exactResultHeight = height / 112;
            double add_columns = Math.Floor(exactResultWidth);
            double add_rows = Math.Floor(exactResultHeight);
            _priceVariationsGridRows = Convert.ToInt32(add_rows);
            _priceVariationsGridColumns = Convert.ToInt32(add_columns);
            // Both helpers also clear the grid's children, so old tiles are gone before the
            // definitions change and setGridColumnsAndRows adds new ones.
            addGridRows(Convert.ToInt32(add_rows));
            addGridColumns(Convert.ToInt32(add_columns));
            CurrentPriceVariationsPage = 1;
            setGridColumnsAndRows(_priceVariationsGridRows, _priceVariationsGridColumns);
        }

        /// <summary>
        /// Replaces all row definitions with equal star-sized rows, since a new RowDefinition
        /// defaults to a height of 1*.
        /// </summary>
        private void addGridRows(int rows)
        {
            PriceVariationGrid.RowDefinitions.Clear();
            PriceVariationGrid.Children.Clear();
            for (int i = 0; i < rows; i++)
            {
                RowDefinition rowDef1 = new RowDefinition();
                PriceVariationGrid.RowDefinitions.Add(rowDef1);
            }
        }
        /// <summary>
        /// Same as addGridRows but for columns, each new ColumnDefinition taking an equal
        /// star-sized width.
        /// </summary>
        private void addGridColumns(int columns)
        {
            PriceVariationGrid.ColumnDefinitions.Clear();
            PriceVariationGrid.Children.Clear();
            for (int i = 0; i < columns; i++)
            {
                ColumnDefinition colDef1 = new ColumnDefinition();
                PriceVariationGrid.ColumnDefinitions.Add(colDef1);
            }
        }
        /// <summary>
        /// Reloads the current page with the current layout, so changed records or counts are
        /// fetched again.
        /// </summary>
        private void _refreshDataGrid_Click(object sender, RoutedEventArgs e)
        {
            setGridColumnsAndRows(_priceVariationsGridRows, _priceVariationsGridColumns);
        }

        /// <summary>
        /// Stops at page 1; moving back re-queries the page with the same page size.
        /// </summary>
        private void PaginationPreviousBtn_Click(object sender, RoutedEventArgs e)
        {
            if (CurrentPriceVariationsPage != 1)
            {
                CurrentPriceVariationsPage--;
                setGridColumnsAndRows(_priceVariationsGridRows, _priceVariationsGridColumns);
            }
        }

        private void PaginationFirstBtn_Click(object sender, RoutedEventArgs e)
        {
            CurrentPriceVariationsPage = 1;
            setGridColumnsAndRows(_priceVariationsGridRows, _priceVariationsGridColumns);
        }

        private void PaginationLastBtn_Click(object sender, RoutedEventArgs e)
        {
            // Math.Max keeps the page at 1 when there are no options.
            CurrentPriceVariationsPage = Math.Max(1, (int)TotalPriceVariationsPages);
            setGridColumnsAndRows(_priceVariationsGridRows, _priceVariationsGridColumns);
        }

        /// <summary>
        /// The test amounts to page &lt; total. With 3 pages nothing happens on page 3, and with no
        /// records the total is 0, so the page never advances.
        /// </summary>
        private void PaginationNexttBtn_Click(object sender, RoutedEventArgs e)
        {
            if (CurrentPriceVariationsPage != TotalPriceVariationsPages && CurrentPriceVariationsPage < TotalPriceVariationsPages)
            {
                CurrentPriceVariationsPage++;
                setGridColumnsAndRows(_priceVariationsGridRows, _priceVariationsGridColumns);
            }
        }

        /// <summary>
        /// Clears the tiles, recomputes the page count, loads one page and lays it out row by row.
        /// Example: 14 records at 12 per page gives ceil(14/12) = 2 pages, and page 2 returns 2
        /// records that fill row 0, columns 0 and 1, while the other 10 cells stay empty. The
        /// status then reads "2 of 2 Pages".
        /// </summary>
        private void setGridColumnsAndRows(int rows, int columns)
        {
            PriceVariationGrid.Children.Clear();
            RecordsToLoadOnPriceVariationPage = rows * columns;
            // Total records divided by page size, rounded up, so a partly filled last page still
            // counts as a page.
            TotalPriceVariationsPages = Math.Ceiling(new ProductsM().GetTotalNumberOfPVRecords(_productID) / Convert.ToDouble(RecordsToLoadOnPriceVariationPage));
            // Asks ProductsM for the given page of this product's variations, using the same page
            // size as the count above.
            pVlist = new ProductsM().AllPVRecords(CurrentPriceVariationsPage, RecordsToLoadOnPriceVariationPage, _productID);
            CurrentAndTotalPagesStatus.Text = CurrentPriceVariationsPage.ToString() + " of " + TotalPriceVariationsPages.ToString() + " Pages";
            // Cell counter that runs over every cell even when the page has fewer records, so
            // record i lands at row i / columns, column i % columns.
            int i = 0;
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < columns; c++)
                {
                    // Together these tests mean i < pVlist.Count, so cells past the last record
                    // get no button.
                    if (pVlist.Count != i && pVlist.Count >= i)
                    {
                        Button newGrid = new Button();
                        newGrid.VerticalAlignment = VerticalAlignment.Stretch;
                        newGrid.HorizontalAlignment = HorizontalAlignment.Stretch;

                        StackPanel productDetails = new StackPanel();
                        productDetails.Width = Double.NaN;
                        productDetails.Height = Double.NaN;

                        TextBlock productName = new TextBlock();
                        productName.Text = pVlist[i].FullName;
                        productName.Width = double.NaN;
                        productName.MaxHeight = 75;
                        productName.LineHeight = 1.0;
                        productName.FontSize = 20;
                        productName.FontWeight = FontWeights.UltraBlack;
                        productName.Margin = new Thickness(2, 0, 2, 0);
                        productName.TextWrapping = TextWrapping.Wrap;
                        productName.VerticalAlignment = VerticalAlignment.Bottom;
                        productName.HorizontalAlignment = HorizontalAlignment.Center;

                        TextBlock productPrice = new TextBlock();
                        // The currency sign is read from the product record of the variation's
                        // ProdId, one extra ProductsM lookup for each tile drawn.
                        productPrice.Text = new ProductsM().SelectSingleRecord(Convert.ToInt32(pVlist[i].ProdId)).CurrencySign + " " + pVlist[i].SellPrice.ToString();
                        productPrice.Width = double.NaN;
                        productPrice.MaxHeight = 75;
                        productPrice.LineHeight = 1.0;
                        productPrice.FontSize = 20;
                        productPrice.FontWeight = FontWeights.UltraBlack;
                        productPrice.Margin = new Thickness(2, 0, 2, 0);
                        productPrice.TextWrapping = TextWrapping.Wrap;
                        productPrice.VerticalAlignment = VerticalAlignment.Bottom;
                        productPrice.HorizontalAlignment = HorizontalAlignment.Center;

                        productDetails.Children.Add(productName);
                        productDetails.Children.Add(productPrice);

                        newGrid.Height = Double.NaN;
                        newGrid.Width = Double.NaN;
                        // The Tag carries the variation ID back to PriceVariationButton_Click,
                        // which converts it to an int.
                        newGrid.Tag = pVlist[i].ID;
                        newGrid.ToolTip = productName.Text;
                        productDetails.Margin = new Thickness(0, 1.0, 0, 0);
                        newGrid.Content = productDetails;
                        newGrid.Margin = new Thickness(3);
                        newGrid.Padding = new Thickness(0, 0, 0, 0);
                        if (newGrid != null)
                        {
                            // Update mode: one tile is marked as the current choice and all others
                            // are grey.
                            if (_updatePriceVariationID > 0)
                            {
                                // Both IDs are compared as text. The match also sets
                                // _priceVariationID, so the preselected variation is the result
                                // even before any click.
                                if (_updatePriceVariationID.ToString().Equals(pVlist[i].ID.ToString()))
                                {
                                    _priceVariationID = Convert.ToInt32(pVlist[i].ID);
                                    // Each brush sits in its own try, so a resource that is not a
                                    // SolidColorBrush leaves only that one property unstyled.
                                    try
                                    {
                                        newGrid.Background = (SolidColorBrush)Application.Current.Resources["PrimaryHueLightBrush"];
                                    }
                                    catch (Exception) { }
                                    try
                                    {
                                        newGrid.BorderBrush = (SolidColorBrush)Application.Current.Resources["PrimaryHueLightBrush"];
                                    }
                                    catch (Exception) { }
                                    try
                                    {
                                        productName.Foreground = (SolidColorBrush)Application.Current.Resources["PrimaryHueLightForegroundBrush"];
                                        productPrice.Foreground = (SolidColorBrush)Application.Current.Resources["PrimaryHueLightForegroundBrush"];
                                    }
                                    catch (Exception) { }                                            
                                    // The check icon is added as the third child of the tile's
                                    // panel, the position PriceVariationButton_Click looks at when
                                    // removing it.
                                    MaterialDesignThemes.Wpf.PackIcon gridIcon = new MaterialDesignThemes.Wpf.PackIcon();
                                    gridIcon.Kind = PackIconKind.Check;                                            
                                    gridIcon.Width = double.NaN;
                                    gridIcon.Height = 40;
                                    gridIcon.Margin = new Thickness(0, 10, 0, 0);
                                    gridIcon.VerticalAlignment = VerticalAlignment.Stretch;
                                    gridIcon.HorizontalAlignment = HorizontalAlignment.Stretch;
                                    productDetails.Children.Add(gridIcon);
                                }
                                else
                                {
                                    // Non-matching tiles use light grey (211, 211, 211) for fill
                                    // and border, with black text.
                                    try
                                    {
                                        newGrid.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(211, 211, 211));
                                    }
                                    catch (Exception) { }
                                    try
                                    {
                                        newGrid.BorderBrush = new SolidColorBrush(System.Windows.Media.Color.FromRgb(211, 211, 211));
                                    }
                                    catch (Exception) { }
                                    try
                                    {
                                        productName.Foreground = new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#000000"));
                                        productPrice.Foreground = new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#000000"));
                                    }
                                    catch (Exception) { }
                                }
                            }
                            else
                            {
                                // New-selection mode. Only an exact, case-sensitive "Yes" marks
                                // the default variation, which gets a black check on grey but does
                                // not set _priceVariationID.
                                if (pVlist[i].isDefaultInDynamicSelection.Equals("Yes"))
                                {
                                    try
                                    {
                                        newGrid.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(211, 211, 211));
                                    }
                                    catch (Exception) { }
                                    try
                                    {
                                        newGrid.BorderBrush = new SolidColorBrush(System.Windows.Media.Color.FromRgb(211, 211, 211));
                                    }
                                    catch (Exception) { }
                                    try
                                    {
                                        productName.Foreground = new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#000000"));
                                        productPrice.Foreground = new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#000000"));
                                    }
                                    catch (Exception) { }
                                    if (_updatePriceVariationID <= 0)
                                    {
                                        MaterialDesignThemes.Wpf.PackIcon gridIcon = new MaterialDesignThemes.Wpf.PackIcon();
                                        gridIcon.Kind = PackIconKind.Check;
                                        gridIcon.Foreground = new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#000000"));
                                        gridIcon.Width = double.NaN;
                                        gridIcon.Height = 40;
                                        gridIcon.Margin = new Thickness(0, 10, 0, 0);
                                        gridIcon.VerticalAlignment = VerticalAlignment.Stretch;
                                        gridIcon.HorizontalAlignment = HorizontalAlignment.Stretch;
                                        productDetails.Children.Add(gridIcon);
                                    }
                                }
                                else
                                {
                                    // Variations that are not the default are drawn grey with
                                    // black text and no icon.
                                    try
                                    {
                                        newGrid.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(211, 211, 211));
                                    }
                                    catch (Exception) { }
                                    try
                                    {
                                        newGrid.BorderBrush = new SolidColorBrush(System.Windows.Media.Color.FromRgb(211, 211, 211));
                                    }
                                    catch (Exception) { }
                                    try
                                    {
                                        productName.Foreground = new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#000000"));
                                        productPrice.Foreground = new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#000000"));
                                    }
                                    catch (Exception) { }
                                }
                            }
                        }

                        // Places the tile in the cell worked out from the loop counters.
                        Grid.SetColumn(newGrid, c);
                        Grid.SetRow(newGrid, r);
                        // Each rebuild creates fresh buttons, so the handler is attached once per
                        // new tile.
                        newGrid.Click += PriceVariationButton_Click;
                        PriceVariationGrid.Children.Add(newGrid);
                    
                    }
                    i++;
                }
            }
        }

        /// <summary>
        /// First restyles every tile in the grid as unselected, then marks the clicked one, stores
        /// its ID and closes the window.
        /// </summary>
        private void PriceVariationButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (UIElement child in PriceVariationGrid.Children)
            {
                if (child is Button)
                {
                    Button btn = (child as Button);
                    try
                    {
                        btn.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(211, 211, 211));
                    }
                    catch (Exception) { }
                    try
                    {
                        btn.BorderBrush = new SolidColorBrush(System.Windows.Media.Color.FromRgb(211, 211, 211));
                    }
                    catch (Exception) { }
                    try
                    {
                        // Text colours are reset before the icon lookup, so a tile with only two
                        // children keeps them even when the next step fails.
                        StackPanel sp = (StackPanel)btn.Content;
                        (sp.Children[0] as TextBlock).Foreground = new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#000000"));
                        (sp.Children[1] as TextBlock).Foreground = new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#000000"));
                        // Tiles without a check icon have only two children, so Children[2] throws
                        // and the shared catch ends this step for that tile.
                        MaterialDesignThemes.Wpf.PackIcon icon = (sp.Children[2] as MaterialDesignThemes.Wpf.PackIcon);
                        sp.Children.Remove(icon);
                    }
                    catch (Exception) { }
                }
            }

            var buttonClicked = sender as Button;
            // Stores the ID the tile was given in setGridColumnsAndRows through its Tag.
            _priceVariationID = Convert.ToInt32(buttonClicked.Tag);
            try
            {
                System.Windows.Media.SolidColorBrush brush = new SolidColorBrush();
                brush = (SolidColorBrush)Application.Current.Resources["PrimaryHueLightBrush"];
                buttonClicked.Background = brush;
            }
            catch (Exception) { }
            try
            {
                System.Windows.Media.SolidColorBrush brush = new SolidColorBrush();
                brush = (SolidColorBrush)Application.Current.Resources["PrimaryHueLightBrush"];
                buttonClicked.BorderBrush = brush;
            }
            catch (Exception) { }
            try
            {
                // Re-adds the check icon and theme colours on the clicked tile the same way update
                // mode draws a preselected one.
                StackPanel stack = (StackPanel)buttonClicked.Content;
                var proName = stack.Children[0] as TextBlock;
                var proPrice = stack.Children[1] as TextBlock;

                MaterialDesignThemes.Wpf.PackIcon gridIcon = new MaterialDesignThemes.Wpf.PackIcon();
                gridIcon.Kind = PackIconKind.Check;
                gridIcon.Width = double.NaN;
                gridIcon.Height = 40;
                gridIcon.Margin = new Thickness(0, 10, 0, 0);
                gridIcon.VerticalAlignment = VerticalAlignment.Stretch;
                gridIcon.HorizontalAlignment = HorizontalAlignment.Stretch;
                stack.Children.Add(gridIcon);
                try
                {
                    System.Windows.Media.SolidColorBrush brush = new SolidColorBrush();
                    brush = (SolidColorBrush)Application.Current.Resources["PrimaryHueLightForegroundBrush"];
                    proName.Foreground = brush;
                    proPrice.Foreground = brush;
                }
                catch (Exception) { }
            }
            catch (Exception) { }
            // The dialog closes right after a tile is chosen, leaving the choice in
            // _priceVariationID.
            Close();
        }

        /// <summary>
        /// Stores 0 as the "no variation chosen" result before closing.
        /// </summary>
        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            _priceVariationID = 0;
            Close();
        }

        /// <summary>
        /// priceVariationSelection, declared in the markup, is re-enabled whenever a DialogHost
        /// dialog raising this event starts to close.
        /// </summary>
        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            priceVariationSelection.IsEnabled = true;
        }
    }
}
