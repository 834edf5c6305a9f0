/*
 * Lets the user pick an order type from a paged grid of buttons sized to the window. On each size
 * change the grid is split into cells 155 wide and 112 high, and the page size becomes rows times
 * columns. setGridColumnsAndRows then loads that page from OrderTypesM and builds one button per
 * record. The record flagged as default is highlighted and preselected. Clicking any button moves
 * the highlight to it, stores its ID in _orderTypeID and closes the window. _orderTypeID is the
 * window's result, with 0 meaning nothing was chosen.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.Generic;
using POS.Model;

namespace POS
{
    /// <summary>
    /// Interaction logic for POSOrderTypeWindow.xaml
    /// </summary>
    public partial class POSOrderTypeWindow : Window
    {
        #region "Public Properties"
        /// <summary>
        /// Selected order type ID, read once the window has closed. setGridColumnsAndRows sets it
        /// to the default record's ID when that record is on the loaded page. The close and cancel
        /// buttons reset it to 0.
        /// </summary>
        public int _orderTypeID { get; set; } = 0;
        /// <summary>
        /// Row and column counts are computed in Window_SizeChanged and reused by refresh and by
        /// every pagination button.
        /// </summary>
        private int _orderTypesGridRows = 0;
        private int _orderTypesGridColumns = 0;
        /// <summary>
        /// Page numbers start at 1. Window_SizeChanged resets it to 1 because a resize can change
        /// the page size.
        /// </summary>
        private int CurrentOrderTypesPage = 1;
        /// <summary>
        /// Holds the result of Math.Ceiling, so it stays a double and is compared directly with the
        /// int page number.
        /// </summary>
        private double TotalOrderTypesPages = 0.00;
        private int RecordsToLoadOnOrderTypePage = 0;
        /// <summary>
        /// Holds only the records of the current page and is replaced on every rebuild.
        /// </summary>
        private List<OrderType> oTlist = new List<OrderType>();
        #endregion
        #region "Private Variables"
        /// <summary>
        /// Icon kind added under the label of the highlighted button. The same constant is used
        /// when the grid is built and when a button is clicked, so both paths mark a selection the
        /// same way.
        /// </summary>
        private const global::MaterialDesignThemes.Wpf.PackIconKind SelectedIconKind = (global::MaterialDesignThemes.Wpf.PackIconKind)1371;
        #endregion
        public POSOrderTypeWindow()
        {
            InitializeComponent();
            CommonUE ux = new CommonUE();
            ux.ApplyImgIcon(this);
        }
        #region "Form Controls"

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            OrderTypesGrid.RaiseEvent(new RoutedEventArgs(FrameworkElement.LoadedEvent));
            double pageWidth = OrderTypesGrid.ActualWidth;
            double pageHeight = OrderTypesGrid.ActualHeight;
            // Worked example: a grid 800 wide and 450 high gives floor(800/155) = 5 columns and
            // floor(450/112) = 4 rows, so 20 order types per page.
            double numColumns = Math.Floor(pageWidth / (155 + 0));
            double numRows = Math.Floor(pageHeight / (112 + 0));


            this._orderTypesGridRows = Convert.ToInt32(numRows);
            this._orderTypesGridColumns = Convert.ToInt32(numColumns);

            // addGridRows and addGridColumns clear Children as well as their definitions, so the
            // old buttons are gone before the page is rebuilt.
            addGridRows(Convert.ToInt32(numRows));
            addGridColumns(Convert.ToInt32(numColumns));
            this.CurrentOrderTypesPage = 1;
            setGridColumnsAndRows(this._orderTypesGridRows, this._orderTypesGridColumns);

        }

        private void addGridRows(int rows)
        {
            //clear the grid rows and children
            OrderTypesGrid.RowDefinitions.Clear();
            OrderTypesGrid.Children.Clear();

            // New row definitions have default star height, so the rows share the grid height
            // equally.
            for (int y = 0; y < rows; ++y)
            {
                var rd = new RowDefinition();
                OrderTypesGrid.RowDefinitions.Add(rd);
            }
        }
        private void addGridColumns(int columns)
        {
            //clear the grid columns and children
            OrderTypesGrid.ColumnDefinitions.Clear();
            OrderTypesGrid.Children.Clear();

            for (int x = 0; x < columns; ++x)
            {
                var cd = new ColumnDefinition();
                OrderTypesGrid.ColumnDefinitions.Add(cd);
            }
        }



        #region "Drop down control and Page Load Logic"

        /// <summary>
        /// Reloads the current page with the current cell counts, picking up changed records
        /// without a resize.
        /// </summary>
        private void _refreshDataGrid_Click(object sender, RoutedEventArgs e)
        {
            setGridColumnsAndRows(this._orderTypesGridRows, this._orderTypesGridColumns);

        }

        #endregion
        #region "Pagination Control Clicked"

        private void PaginationPreviousBtn_Click(object sender, RoutedEventArgs e)
        {
            // Page 1 is the lower bound, so Previous does nothing there.
            if (this.CurrentOrderTypesPage != 1)
            {
                this.CurrentOrderTypesPage -= 1;
                setGridColumnsAndRows(this._orderTypesGridRows, this._orderTypesGridColumns);
            }
        }

        private void PaginationFirstBtn_Click(object sender, RoutedEventArgs e)
        {
            this.CurrentOrderTypesPage = 1;
            setGridColumnsAndRows(this._orderTypesGridRows, this._orderTypesGridColumns);
        }

        private void PaginationLastBtn_Click(object sender, RoutedEventArgs e)
        {
            // Math.Max keeps the page at 1 when there are no records and the page count is 0.
            this.CurrentOrderTypesPage = Math.Max(1, (int)this.TotalOrderTypesPages);
            setGridColumnsAndRows(this._orderTypesGridRows, this._orderTypesGridColumns);
        }

        private void PaginationNexttBtn_Click(object sender, RoutedEventArgs e)
        {
            // Worked example: with 3 pages, Next moves from page 2 to page 3 and does nothing on
            // page 3. The != test adds nothing beyond the < test.
            if ((this.CurrentOrderTypesPage != this.TotalOrderTypesPages) && (this.CurrentOrderTypesPage < this.TotalOrderTypesPages))
            {
                this.CurrentOrderTypesPage += 1;
                setGridColumnsAndRows(this._orderTypesGridRows, this._orderTypesGridColumns);
            }
        }
        #endregion
        private void setGridColumnsAndRows(int rows, int columns)
        {
            //ItemSource current grid onscreen data

            OrderTypesGrid.Children.Clear();
            // Page size equals the number of cells on screen, for example 4 rows by 5 columns
            // gives 20.
            RecordsToLoadOnOrderTypePage = rows * columns;
            // The record count is divided as a double and rounded up: 45 records at 20 per page
            // gives ceil(2.25) = 3 pages. If the grid is smaller than one cell the page size is 0,
            // and this division yields infinity or NaN instead of throwing.
            this.TotalOrderTypesPages = Math.Ceiling(new OrderTypesM().GetTotalNumberOfRecords("", true) / Convert.ToDouble(RecordsToLoadOnOrderTypePage));
            // Fetches only the records for the current page, using the same page size as the
            // page-count calculation.
            oTlist = new OrderTypesM().AllRecords(this.CurrentOrderTypesPage, RecordsToLoadOnOrderTypePage, "", true);
            this.CurrentAndTotalPagesStatus.Text = this.CurrentOrderTypesPage.ToString() + " of " + this.TotalOrderTypesPages.ToString() + " Pages";
            // Despite its name, currentRow is a flat index into oTlist. It advances once per cell
            // across each row.
            int currentRow = 0;


            for (int y = 0; y < rows; ++y)
            {
                for (int x = 0; x < columns; ++x)
                {

                    // Together the two tests let through only indexes below oTlist.Count, so cells
                    // after the last record stay empty. Worked example: 7 records on a 4 by 5 grid
                    // fill all of row 0 and columns 0 and 1 of row 1.
                    if (oTlist.Count != currentRow)
                    {

                        if (oTlist.Count >= currentRow)
                        {
                            //Main Button that is added to the grid
                            Button bt = new Button();
                            bt.VerticalAlignment = VerticalAlignment.Stretch;
                            bt.HorizontalAlignment = HorizontalAlignment.Stretch;

                            //Panel for the button
                            StackPanel sp1 = new StackPanel();
                            // NaN sizes mean automatic sizing in WPF, so the panel and text fit
                            // inside the stretched button.
                            sp1.Width = Double.NaN;
                            sp1.Height = Double.NaN;

                            //entire Text block
                            TextBlock tb = new TextBlock();
                            tb.Text = oTlist[currentRow].FullName;

                            tb.Width = Double.NaN;
                            tb.MaxHeight = 75;
                            tb.LineHeight = 1;
                            tb.FontSize = 20;
                            tb.FontWeight = FontWeights.UltraBlack;
                            tb.Margin = new Thickness(2, 0, 2, 0);
                            tb.TextWrapping = TextWrapping.Wrap;
                            tb.VerticalAlignment = VerticalAlignment.Bottom;
                            tb.HorizontalAlignment = HorizontalAlignment.Center;
                            //Add Textblock to stackpanel
                            sp1.Children.Add(tb);

                            //button properties
                            bt.Height = Double.NaN;
                            bt.Width = Double.NaN;
                            // The record ID is kept in Tag, and the click handler reads it back
                            // with Convert.ToInt32.
                            bt.Tag = oTlist[currentRow].ID;
                            // The tooltip repeats the full name because the label is capped at 75
                            // pixels high and long names may be cut off.
                            bt.ToolTip = tb.Text;
                            sp1.Margin = new Thickness(0, 1, 0, 0);
                            bt.Content = sp1;
                            bt.Margin = new Thickness(3);
                            bt.Padding = new Thickness(0, 0, 0, 0);

                            if (bt != null)
                            {
                                //setting color and active icon for the button tag  PrimaryHueLightBrush
                                if (oTlist[currentRow].DefaultMethod.Equals("Yes"))
                                {
                                    this._orderTypeID = Convert.ToInt32(oTlist[currentRow].ID);
                                    // Each brush assignment has its own try block, so a failure in
                                    // one does not stop the others or keep the button from being
                                    // added.
                                    try
                                    {
                                        bt.Background = Application.Current.Resources["PrimaryHueLightBrush"] as SolidColorBrush;
                                    }
                                    catch (Exception exp)
                                    {

                                    }
                                    try
                                    {
                                        bt.BorderBrush = Application.Current.Resources["PrimaryHueLightBrush"] as SolidColorBrush; ;
                                    }
                                    catch (Exception exp)
                                    {

                                    }
                                    try
                                    {
                                        tb.Foreground = Application.Current.Resources["PrimaryHueLightForegroundBrush"] as SolidColorBrush;
                                    }
                                    catch (Exception exp)
                                    {

                                    }

                                    // The icon becomes the panel's second child, which is where
                                    // the click handler looks for it when clearing the highlight.
                                    global::MaterialDesignThemes.Wpf.PackIcon icon1 = new global::MaterialDesignThemes.Wpf.PackIcon();
                                    icon1.Kind = SelectedIconKind;
                                    icon1.Width = Double.NaN;
                                    icon1.Height = 40;
                                    icon1.Margin = new Thickness(0, 10, 0, 0);
                                    icon1.VerticalAlignment = VerticalAlignment.Stretch;
                                    icon1.HorizontalAlignment = HorizontalAlignment.Stretch;
                                    sp1.Children.Add(icon1);
                                }
                                else
                                {
                                    try
                                    {
                                        // Non-default buttons use light gray (211, 211, 211) with
                                        // black text, the same look the click handler restores on
                                        // every button.
                                        bt.Background = new SolidColorBrush(Color.FromRgb(211, 211, 211));

                                    }
                                    catch (Exception exp)
                                    {

                                    }
                                    try
                                    {
                                        bt.BorderBrush = new SolidColorBrush(Color.FromRgb(211, 211, 211));

                                    }
                                    catch (Exception exp)
                                    {

                                    }
                                    try
                                    {

                                        tb.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#000000"));

                                    }
                                    catch (Exception exp)
                                    {

                                    }

                                }
                            }

                            Grid.SetColumn(bt, x);
                            Grid.SetRow(bt, y);
                            //Add click event


                            bt.Click += OrderTypeButton_Click;

                            OrderTypesGrid.Children.Add(bt);
                        }
                    }


                    // Advances for every cell, filled or not, so the index keeps pace with the
                    // grid position.
                    ++currentRow;
                }
            }


        }

        /// <summary>
        /// Clears the highlight from every button, then highlights the clicked one and stores its
        /// Tag as _orderTypeID. It then closes the window, so a single click both selects and
        /// confirms.
        /// </summary>
        private void OrderTypeButton_Click(object sender, RoutedEventArgs e)
        {
            //first attempp to clear the color of all other buttons that have materialdesign packicon
            foreach (var child in OrderTypesGrid.Children)
            {
                if (child is Button)
                {
                    Button myButton = child as Button;



                    try
                    {
                        myButton.Background = new SolidColorBrush(Color.FromRgb(211, 211, 211));

                    }
                    catch (Exception exp)
                    {

                    }
                    try
                    {
                        myButton.BorderBrush = new SolidColorBrush(Color.FromRgb(211, 211, 211));

                    }
                    catch (Exception exp)
                    {

                    }
                    try
                    {
                        // The label is the panel's first child, and the icon, when present, is the
                        // second. For a button without an icon, Children[1] throws after the text
                        // has already been reset to black, and the catch skips only the removal.
                        StackPanel spanel = (StackPanel)myButton.Content;
                        ((TextBlock)spanel.Children[0]).Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#000000"));
                        global::MaterialDesignThemes.Wpf.PackIcon _packicon = spanel.Children[1] as global::MaterialDesignThemes.Wpf.PackIcon;
                        spanel.Children.Remove(_packicon);
                    }
                    catch (Exception exp)
                    {

                    }
                }
            }
            Button _CurrentsButton = (Button)sender;
            // Tag holds the record ID that was set when the button was built.
            this._orderTypeID = Convert.ToInt32(_CurrentsButton.Tag);
            //then start coloring and adding icon

            SolidColorBrush breadColor = new SolidColorBrush();
            try
            {
                breadColor = Application.Current.Resources["PrimaryHueLightBrush"] as SolidColorBrush;
                _CurrentsButton.Background = breadColor;
            }
            catch (Exception exp)
            {

            }
            SolidColorBrush breadBColor = new SolidColorBrush();
            try
            {
                breadBColor = Application.Current.Resources["PrimaryHueLightBrush"] as SolidColorBrush;
                _CurrentsButton.BorderBrush = breadBColor;
            }
            catch (Exception exp)
            {

            }
            try
            {
                StackPanel spanel = (StackPanel)_CurrentsButton.Content;
                TextBlock _txtBlk = ((TextBlock)spanel.Children[0]);
                global::MaterialDesignThemes.Wpf.PackIcon icon1 = new global::MaterialDesignThemes.Wpf.PackIcon();
                icon1.Kind = SelectedIconKind;
                icon1.Width = Double.NaN;
                icon1.Height = 40;
                icon1.Margin = new Thickness(0, 10, 0, 0);
                icon1.VerticalAlignment = VerticalAlignment.Stretch;
                icon1.HorizontalAlignment = HorizontalAlignment.Stretch;
                // The icon is added before the foreground brush is applied, and the inner try
                // means a brush failure still keeps the icon.
                spanel.Children.Add(icon1);
                SolidColorBrush breadFColor = new SolidColorBrush();
                try
                {
                    breadFColor = Application.Current.Resources["PrimaryHueLightForegroundBrush"] as SolidColorBrush;
                    _txtBlk.Foreground = breadFColor;
                }
                catch (Exception exp)
                {

                }
            }
            catch (Exception exp)
            {

            }
            // Closes immediately, so the highlight above is shown only until the window
            // disappears.
            this.Close();
        }
        #endregion
        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            // Closing through the window button clears the selection, so the result reads as 0.
            _orderTypeID = 0;
            this.Close();
        }

        private void PayForOrder_Click(object sender, RoutedEventArgs e)
        {
            // 0 means no button was clicked and no default record was on the loaded page. The
            // selection area is disabled while the message shows, and DialogHost_DialogClosing
            // enables it again.
            if (this._orderTypeID == 0)
            {
                this.orderTypeSelection.IsEnabled = false;
                DialogBox.ShowMDDialogBox("Error Message ", "Please Select An Order Type ! ", "OrderTypeSelection");
            }
            else
            {
                this.Close();
            }
        }


        private void CancelOrder_Click(object sender, RoutedEventArgs e)
        {
            // Cancel also reports no selection by resetting the ID to 0.
            _orderTypeID = 0;
            this.Close();
        }

        private void DialogHost_DialogClosing(object sender, MaterialDesignThemes.Wpf.DialogClosingEventArgs eventArgs)
        {
            this.orderTypeSelection.IsEnabled = true;
        }
    }
}
