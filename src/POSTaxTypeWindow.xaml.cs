/*
 * Shows tax types as a paged grid of buttons sized to fit the window, and lets the user pick one,
 * whose ID is left in _taxTypeID. Window_SizeChanged works out how many 155 by 112 cells fit,
 * rebuilds the grid's rows and columns, resets to page 1 and calls setGridColumnsAndRows.
 * setGridColumnsAndRows asks TaxesM for the record count and the current page of records, then
 * builds one button per record. The pagination and refresh handlers only change
 * CurrentTaxTypesPage and rebuild with the stored layout. A record flagged "Yes" is preselected,
 * clicking a button selects it and closes the window, and the close and cancel handlers reset the
 * selection to 0.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using POS.Model;
using MaterialDesignThemes.Wpf;

namespace POS {
    /// <summary>
    /// Interaction logic for POSTaxTypeWindow.xaml
    /// </summary>
    public partial class POSTaxTypeWindow : Window {
        /// <summary>
        /// Holds the selected tax type ID, with 0 meaning no selection; PayForOrder_Click refuses
        /// to close while it is 0.
        /// </summary>
        public int _taxTypeID { get; set; }
        /// <summary>
        /// One-based page number passed to AllRecords; set back to 1 whenever the window is
        /// resized.
        /// </summary>
        private int CurrentTaxTypesPage = 1;
        /// <summary>
        /// Row and column counts are set only in Window_SizeChanged, and the refresh and pagination
        /// handlers reuse them.
        /// </summary>
        private int _taxTypesGridRows;
        private int _taxTypesGridColumns;
        /// <summary>
        /// Kept as a double from Math.Ceiling, so the page handlers compare it against the int page
        /// number directly or cast it.
        /// </summary>
        private double TotalTaxTypesPages;
        /// <summary>
        /// Page size, equal to rows times columns.
        /// </summary>
        private int RecordsToLoadOnTaxTypePage;
        private List<Tax> tTlist = new List<Tax>();
        public POSTaxTypeWindow() {
            InitializeComponent();
            new CommonUE().ApplyImgIcon(this);
        }
        /// <summary>
        /// Each cell is budgeted 155 wide and 112 high; for example a 640 by 350 grid gives
        /// Floor(4.13)=4 columns and Floor(3.13)=3 rows, or 12 buttons per page. A grid narrower
        /// than 155 or shorter than 112 yields zero columns or rows.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e) {
            TaxTypeGrid.RaiseEvent(new RoutedEventArgs(FrameworkElement.LoadedEvent));
            var grdTaxTypeGridWidth = TaxTypeGrid.ActualWidth;
            var grdTaxTypeGridHeight = TaxTypeGrid.ActualHeight;
            var columns = Math.Floor(grdTaxTypeGridWidth / 155);
            var rows = Math.Floor(grdTaxTypeGridHeight / 112);
            _taxTypesGridRows = Convert.ToInt32(rows);
            _taxTypesGridColumns = Convert.ToInt32(columns);
            // addGridRows and addGridColumns both clear Children too, so no old button keeps a row
            // or column index that no longer exists.
            addGridRows(Convert.ToInt32(rows));
            addGridColumns(Convert.ToInt32(columns));
            // Resizing changes the page size and so the page count, so paging restarts from the
            // first page.
            CurrentTaxTypesPage = 1;
            setGridColumnsAndRows(_taxTypesGridRows, _taxTypesGridColumns);
        }
        /// <summary>
        /// Replaces the row definitions with the given number of default star-sized rows, which
        /// share the height equally; addGridColumns does the same for width.
        /// </summary>
        private void addGridRows(int rows) {
            TaxTypeGrid.RowDefinitions.Clear();
            TaxTypeGrid.Children.Clear();
            for (var i = 0; i < rows; i++) {
                var gridRow = new RowDefinition();
                TaxTypeGrid.RowDefinitions.Add(gridRow);
            }
        }
        private void addGridColumns(int columns) {
            TaxTypeGrid.ColumnDefinitions.Clear();
            TaxTypeGrid.Children.Clear();
            for (var i = 0; i < columns; i++) {
                var gridColumn = new ColumnDefinition();
                TaxTypeGrid.ColumnDefinitions.Add(gridColumn);
            }
        }
        /// <summary>
        /// Rebuilds the current page with the current layout, re-querying both the count and the
        /// records.
        /// </summary>
        private void _refreshDataGrid_Click(object sender, RoutedEventArgs e) {
            setGridColumnsAndRows(_taxTypesGridRows, _taxTypesGridColumns);
        }
        private void PaginationPreviousBtn_Click(object sender, RoutedEventArgs e) {
            if (CurrentTaxTypesPage != 1) {
                CurrentTaxTypesPage--;
                setGridColumnsAndRows(_taxTypesGridRows, _taxTypesGridColumns);
            }
        }
        private void PaginationFirstBtn_Click(object sender, RoutedEventArgs e) {
            CurrentTaxTypesPage = 1;
            setGridColumnsAndRows(_taxTypesGridRows, _taxTypesGridColumns);
        }
        private void PaginationLastBtn_Click(object sender, RoutedEventArgs e) {
            // When there are no records Ceiling gives 0 pages, and Math.Max keeps the page at 1.
            CurrentTaxTypesPage = Math.Max(1, (int)TotalTaxTypesPages);
            setGridColumnsAndRows(_taxTypesGridRows, _taxTypesGridColumns);
        }
        private void PaginationNexttBtn_Click(object sender, RoutedEventArgs e) {
            // Moves forward only while the current page is below the total; the less-than test
            // alone already excludes equality.
            if (CurrentTaxTypesPage != TotalTaxTypesPages && CurrentTaxTypesPage < TotalTaxTypesPages) {
                CurrentTaxTypesPage++;
                setGridColumnsAndRows(_taxTypesGridRows, _taxTypesGridColumns);
            }
        }
        /// <summary>
        /// Clears all buttons and rebuilds the page; for example 25 records at 12 per page gives
        /// Ceiling(25/12.0)=3 pages. Cells are filled row by row, left to right, from tTlist in
        /// order.
        /// </summary>
        private void setGridColumnsAndRows(int rows, int columns) {
            TaxTypeGrid.Children.Clear();
            RecordsToLoadOnTaxTypePage = rows * columns;
            TotalTaxTypesPages = Math.Ceiling(new TaxesM().GetTotalNumberOfRecords("", true) / Convert.ToDouble(RecordsToLoadOnTaxTypePage));
            tTlist = new TaxesM().AllRecords(CurrentTaxTypesPage, RecordsToLoadOnTaxTypePage, "", true);
            // Shows text such as "2 of 3 Pages".
            CurrentAndTotalPagesStatus.Text = CurrentTaxTypesPage + " of " + TotalTaxTypesPages + " Pages";
            var index = 0;
            for (var i = 0; i < rows; i++) {
                for (var j = 0; j < columns; j++) {
                    // This amounts to index < tTlist.Count; index still advances for every cell,
                    // so cells past the last record stay empty.
                    if (tTlist.Count != index && tTlist.Count >= index) {
                        var taxTypeButton = new Button();
                        taxTypeButton.VerticalAlignment = VerticalAlignment.Stretch;
                        taxTypeButton.HorizontalAlignment = HorizontalAlignment.Stretch;
                        var stackPanel = new StackPanel {
                            Width = double.NaN,
                            Height = double.NaN
                        };
                        var taxTypeTextBlock = new TextBlock {
                            Text = tTlist[index].FullName,
                            Width = double.NaN,
                            MaxHeight = 75,
                            LineHeight = 1,
                            FontSize = 20,
                            FontWeight = FontWeights.UltraBlack,
                            Margin = new Thickness(2, 0, 2, 0),
                            TextWrapping = TextWrapping.Wrap,
                            VerticalAlignment = VerticalAlignment.Bottom,
                            HorizontalAlignment = HorizontalAlignment.Center,
                        };
                        stackPanel.Children.Add(taxTypeTextBlock);
                        // NaN width and height let the button auto-size and stretch to fill its
                        // grid cell.
                        taxTypeButton.Height = double.NaN;
                        taxTypeButton.Width = double.NaN;
                        // TaxTypeButton_Click reads the record ID back from Tag.
                        taxTypeButton.Tag = tTlist[index].ID;
                        taxTypeButton.ToolTip = taxTypeTextBlock.Text;
                        stackPanel.Margin = new Thickness(0, 1, 0, 0);
                        taxTypeButton.Content = stackPanel;
                        taxTypeButton.Margin = new Thickness(3);
                        taxTypeButton.Padding = new Thickness(0, 0, 0, 0);
                        if (taxTypeButton != null) {
                            // Exact match on "Yes": the record is highlighted with theme brushes
                            // and a check icon, and its ID is written to _taxTypeID each time its
                            // page is drawn. If several records match, the last one drawn wins.
                            if (tTlist[index].isDefaultInDynamicSelection.Equals("Yes")) {
                                _taxTypeID = Convert.ToInt32(tTlist[index].ID);
                                try {
                                    // Each style step has its own try block, so one failed cast or
                                    // conversion does not skip the others or stop the button being
                                    // added.
                                    taxTypeButton.Background = (SolidColorBrush)Application.Current.Resources["PrimaryHueLightBrush"];
                                } catch (Exception) { }
                                try {
                                    taxTypeButton.BorderBrush = (SolidColorBrush)Application.Current.Resources["PrimaryHueLightBrush"];
                                } catch (Exception) { }
                                try {
                                    taxTypeTextBlock.Foreground = (SolidColorBrush)Application.Current.Resources["PrimaryHueLightForegroundBrush"];
                                } catch (Exception) { }
                                // The check icon becomes the panel's second child;
                                // TaxTypeButton_Click removes the child at that index to clear a
                                // highlight.
                                PackIcon pckI = new PackIcon() {
                                    Kind = PackIconKind.Check,
                                    Width = double.NaN,
                                    Height = 40,
                                    Margin = new Thickness(0, 10, 0, 0),
                                    VerticalAlignment = VerticalAlignment.Stretch,
                                    HorizontalAlignment = HorizontalAlignment.Stretch
                                };
                                stackPanel.Children.Add(pckI);
                            } else {
                                try {
                                    taxTypeButton.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#D3D3D3"));
                                } catch (Exception) { }
                                try {
                                    taxTypeButton.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#D3D3D3"));
                                } catch (Exception) { }
                                try {
                                    taxTypeTextBlock.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#000000"));
                                } catch (Exception) { }
                            }
                        }
                        // Places the button in cell (row i, column j) of the current grid layout.
                        Grid.SetColumn(taxTypeButton, j);
                        Grid.SetRow(taxTypeButton, i);
                        taxTypeButton.Click += TaxTypeButton_Click;
                        TaxTypeGrid.Children.Add(taxTypeButton);
                    }
                    index++;
                }
            }
        }
        /// <summary>
        /// First resets every button to grey with black text and removes its check icon. On a
        /// button without an icon, Children[1] throws and the catch ends that step after the text
        /// colour is already reset. Then it highlights the clicked button, stores its Tag as the
        /// selection and closes the window.
        /// </summary>
        private void TaxTypeButton_Click(object sender, RoutedEventArgs e) {
            foreach (var child in TaxTypeGrid.Children) {
                if (child is Button) {
                    var b = child as Button;
                    try {
                        b.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#D3D3D3");
                    } catch (Exception) { }
                    try {
                        b.BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#D3D3D3");
                    } catch (Exception) { }
                    try {
                        var stackPanel = (StackPanel)b.Content;
                        (stackPanel.Children[0] as TextBlock).Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#000000");
                        var pckI = (stackPanel.Children[1] as PackIcon);
                        stackPanel.Children.Remove(pckI);
                    } catch (Exception) { }
                }
            }
            var button = sender as Button;
            // The Tag holds the record ID set in setGridColumnsAndRows.
            _taxTypeID = Convert.ToInt32(button.Tag);
            try {
                var converter = new SolidColorBrush();
                converter = (SolidColorBrush)Application.Current.Resources["PrimaryHueLightBrush"];
                button.Background = converter;
            } catch (Exception) { }
            try {
                var converter = new SolidColorBrush();
                converter = (SolidColorBrush)Application.Current.Resources["PrimaryHueLightBrush"];
                button.BorderBrush = converter;
            } catch (Exception) { }
            try {
                var stackPanel = (StackPanel)button.Content;
                var taxTypeNameTextBlock = (stackPanel.Children[0] as TextBlock);
                PackIcon pckI = new PackIcon() {
                    Kind = PackIconKind.Check,
                    Width = double.NaN,
                    Height = 40,
                    Margin = new Thickness(0, 10, 0, 0),
                    VerticalAlignment = VerticalAlignment.Stretch,
                    HorizontalAlignment = HorizontalAlignment.Stretch
                };
                // Added after the reset loop, so the clicked button ends with exactly one check
                // icon.
                stackPanel.Children.Add(pckI);
                try {
                    var converter = new SolidColorBrush();
                    converter = (SolidColorBrush)Application.Current.Resources["PrimaryHueLightForegroundBrush"];
                    taxTypeNameTextBlock.Foreground = converter;
                } catch (Exception) { }
            } catch (Exception) { }
            // Closing right after the click makes a single click the whole selection, with
            // _taxTypeID left holding the clicked ID.
            this.Close();
        }
        private void ButtonClose_Click(object sender, RoutedEventArgs e) {
            // Resetting to 0 also discards any default preselected while the page was drawn.
            _taxTypeID = 0;
            this.Close();
        }
        /// <summary>
        /// A default preselected from the "Yes" flag already passes this check without a click.
        /// </summary>
        private void PayForOrder_Click(object sender, RoutedEventArgs e) {
            if (_taxTypeID == 0) {
                // The selection area stays disabled while the dialog is open;
                // DialogHost_DialogClosing enables it again.
                this.taxTypeSelection.IsEnabled = false;
                DialogBox.ShowMDDialogBox("Error Message ", "Please Select A Tax Type ! ", "TaxTypeSelection");
                return;
            }
            this.Close();
        }
        private void CancelOrder_Click(object sender, RoutedEventArgs e) {
            _taxTypeID = 0;
            this.Close();
        }
        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs) {
            // Runs when the dialog opened by PayForOrder_Click closes, undoing the disable done
            // before it was shown.
            this.taxTypeSelection.IsEnabled = true;
        }
    }
}
