/*
 * Lets the user pick a payment method from a paged grid of buttons that fills the window. A size
 * change splits the grid into cells 155 wide and 112 high, and setGridColumnsAndRows then loads
 * one page of that many records from PaymentMethodsM. It sorts the page by descending ID and
 * builds a button for each record. The record whose DefaultMethod is "Yes" starts highlighted with
 * a check icon and preselected. Clicking a button moves the highlight, stores its ID in
 * _paymentMethodID and closes the window; 0 in that property means no selection.
 */
using POS.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using MaterialDesignThemes.Wpf;

namespace POS
{
    /// <summary>
    /// Interaction logic for POSPaymentMethodWindow.xaml
    /// </summary>
    public partial class POSPaymentMethodWindow : Window
    {
        /// <summary>
        /// The window's result, read after it closes. It is set by the default record on load or by
        /// a click, and reset to 0 by close and cancel.
        /// </summary>
        public int _paymentMethodID { get; set; }
        /// <summary>
        /// Counts of cells across and down, computed on resize and reused by refresh and
        /// pagination.
        /// </summary>
        private int _paymentMethodsGridRows, _paymentMethodsGridColumns;
        /// <summary>
        /// Current page number starting at 1. It is reset to 1 on every resize because the page
        /// size may change.
        /// </summary>
        private int CurrentPaymentMethodsPage = 1;
        /// <summary>
        /// Page count from Math.Ceiling, kept as a double and compared directly with the int page
        /// number.
        /// </summary>
        private double TotalPaymentMethodsPages;
        private int RecordsToLoadOnPaymentMethodPage;
        /// <summary>
        /// Holds only the records shown on the current page.
        /// </summary>
        private List<PaymentMethod> pMlist = new List<PaymentMethod>();

        public POSPaymentMethodWindow()
        {
            InitializeComponent();
            CommonUE commonUE = new CommonUE();
            commonUE.ApplyImgIcon(this);
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            PaymentMethodGrid.RaiseEvent(new RoutedEventArgs(FrameworkElement.LoadedEvent));
            double Actual_X_ForGrid = PaymentMethodGrid.ActualWidth;
            double Actual_y_ForGrid = PaymentMethodGrid.ActualHeight;

            double Calculated_X_Width = 155;
            double Calculated_Y_Height = 112;

            // Worked example: a grid 620 wide and 340 high gives floor(620/155) = 4 columns and
            // floor(340/112) = 3 rows, so 12 methods per page.
            double _calculate_x_grids = Math.Floor(Actual_X_ForGrid / Calculated_X_Width);
            double _calculate_y_grids = Math.Floor(Actual_y_ForGrid / Calculated_Y_Height);

            _paymentMethodsGridRows = Convert.ToInt32(_calculate_y_grids);
            _paymentMethodsGridColumns = Convert.ToInt32(_calculate_x_grids);

            // Both helpers clear Children along with their definitions, so the old buttons are
            // removed before rebuilding.
            addGridRows(Convert.ToInt32(_calculate_y_grids));
            addGridColumns(Convert.ToInt32(_calculate_x_grids));
            CurrentPaymentMethodsPage = 1;
            setGridColumnsAndRows(_paymentMethodsGridRows, _paymentMethodsGridColumns);
        }

        private void addGridRows(int rows)
        {
            this.PaymentMethodGrid.RowDefinitions.Clear();
            this.PaymentMethodGrid.Children.Clear();

            for (int _rows_ = 0; _rows_ < rows; _rows_++)
            {
                // New rows have default star height, so they split the grid height equally;
                // columns below behave the same way.
                PaymentMethodGrid.RowDefinitions.Add(new RowDefinition());
            }
        }

        private void addGridColumns(int columns)
        {
            this.PaymentMethodGrid.ColumnDefinitions.Clear();
            this.PaymentMethodGrid.Children.Clear();

            for (int _columns_ = 0; _columns_ < columns; _columns_++)
            {
                PaymentMethodGrid.ColumnDefinitions.Add(new ColumnDefinition());
            }
        }

        /// <summary>
        /// Rebuilds the current page with the existing cell counts, picking up changed records
        /// without resizing.
        /// </summary>
        private void _refreshDataGrid_Click(object sender, RoutedEventArgs e)
        {
            setGridColumnsAndRows(_paymentMethodsGridRows, _paymentMethodsGridColumns);
        }

        private void PaginationPreviousBtn_Click(object sender, RoutedEventArgs e)
        {
            // Page 1 is the lower bound, so Previous does nothing there.
            if (CurrentPaymentMethodsPage != 1)
            {
                CurrentPaymentMethodsPage -= 1;
                this.setGridColumnsAndRows(_paymentMethodsGridRows, _paymentMethodsGridColumns);
            }
        }

        private void PaginationFirstBtn_Click(object sender, RoutedEventArgs e)
        {
            CurrentPaymentMethodsPage = 1;
            this.setGridColumnsAndRows(_paymentMethodsGridRows, _paymentMethodsGridColumns);
        }

        private void PaginationLastBtn_Click(object sender, RoutedEventArgs e)
        {
            // Math.Max keeps the page at 1 when there are no records and the page count is 0.
            CurrentPaymentMethodsPage = Math.Max(1, (int)TotalPaymentMethodsPages);
            setGridColumnsAndRows(_paymentMethodsGridRows, _paymentMethodsGridColumns);
        }

        private void PaginationNexttBtn_Click(object sender, RoutedEventArgs e)
        {
            // Moves forward only while the current page is below the page count, for example from
            // page 2 of 3 to page 3 but not beyond.
            if (CurrentPaymentMethodsPage != TotalPaymentMethodsPages && CurrentPaymentMethodsPage < TotalPaymentMethodsPages)
            {
                CurrentPaymentMethodsPage += 1;
                setGridColumnsAndRows(_paymentMethodsGridRows, _paymentMethodsGridColumns);
            }
        }

        private void setGridColumnsAndRows(int rows, int columns)
        {
            this.PaymentMethodGrid.Children.Clear();

            // Page size equals the number of cells on screen. When the grid is smaller than one
            // cell it is 0, and the division below then yields infinity or NaN rather than
            // throwing.
            RecordsToLoadOnPaymentMethodPage = (rows * columns);

            // Worked example: 30 records at 12 per page gives ceil(2.5) = 3 pages.
            TotalPaymentMethodsPages = Math.Ceiling(new PaymentMethodsM().GetTotalNumberOfRecords("", true) / Convert.ToDouble(RecordsToLoadOnPaymentMethodPage));

            pMlist = new PaymentMethodsM().AllRecords(CurrentPaymentMethodsPage, RecordsToLoadOnPaymentMethodPage, "", true);

            // Sorting happens after paging, so it reverses only the records within the fetched
            // page, for example IDs 1 to 6 shown as 6 down to 1.
            pMlist = pMlist.OrderByDescending(x => x.ID).ToList();

            CurrentAndTotalPagesStatus.Text = CurrentPaymentMethodsPage.ToString() + " of " + TotalPaymentMethodsPages.ToString() + " Pages";

            // Flat index into pMlist that advances once per cell, not a record total.
            int TotalRecordsToLoad = 0;
                
            // Count_X walks rows and Count_Y walks columns, matching the SetRow and SetColumn
            // calls below.
            for (var Count_X = 0; Count_X < rows; Count_X++)
            {
                for (var Count_Y = 0; Count_Y < columns; Count_Y++)
                {
                    // Together the two tests mean the index is below pMlist.Count, so cells after
                    // the last record on a short page stay empty.
                    if (pMlist.Count != TotalRecordsToLoad && pMlist.Count >= TotalRecordsToLoad)
                    {
                        Button _payment_method_btn = new Button();
                        _payment_method_btn.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                        _payment_method_btn.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

                        StackPanel _stack_pannel = new StackPanel()
                        {
                            Width = double.NaN,
                            Height = double.NaN
                        };

                        TextBlock _textBlock = new TextBlock
                        {
                            Text = pMlist[TotalRecordsToLoad].FullName,
                            Width = double.NaN,
                            MaxHeight = 75,
                            LineHeight = 1,
                            FontSize = 20,
                            FontWeight = FontWeights.UltraBlack,
                            Margin = new Thickness(2, 0, 2, 0),
                            TextWrapping = TextWrapping.Wrap,
                            VerticalAlignment = VerticalAlignment.Bottom,
                            HorizontalAlignment = HorizontalAlignment.Center
                        };
                            
                        _stack_pannel.Children.Add(_textBlock);

                        _payment_method_btn.Height = double.NaN;
                        _payment_method_btn.Width = double.NaN;

                        // The record ID is stored in Tag, and the click handler reads it back with
                        // Convert.ToInt32.
                        _payment_method_btn.Tag = pMlist[TotalRecordsToLoad].ID;

                        // The tooltip gives the full name because the label is capped at 75 pixels
                        // high.
                        _payment_method_btn.ToolTip = _textBlock.Text;

                        _stack_pannel.Margin = new System.Windows.Thickness(0, 1, 0, 0);

                        _payment_method_btn.Content = _stack_pannel;
                        _payment_method_btn.Margin = new Thickness(3);
                        _payment_method_btn.Padding = new Thickness(0, 0, 0, 0);

                        if (_payment_method_btn != null)
                        {
                            // The record flagged "Yes" is preselected as well as highlighted. If
                            // more than one is on the page, the last one built wins.
                            if (pMlist[TotalRecordsToLoad].DefaultMethod.Equals("Yes"))
                            {
                                _paymentMethodID = Convert.ToInt32(pMlist[TotalRecordsToLoad].ID);
                                try
                                {
                                    // The direct cast throws for a resource that is not a
                                    // SolidColorBrush. The empty catch then leaves this property
                                    // unchanged and building continues.
                                    _payment_method_btn.Background = (SolidColorBrush)Application.Current.Resources["PrimaryHueLightBrush"];
                                }
                                catch (Exception)
                                {
                                }
                                try
                                {
                                    _payment_method_btn.BorderBrush = (SolidColorBrush)Application.Current.Resources["PrimaryHueLightBrush"];
                                }
                                catch(Exception)
                                {
                                }

                                try
                                {
                                    _textBlock.Foreground = (SolidColorBrush)Application.Current.Resources["PrimaryHueLightForegroundBrush"];
                                }
                                catch(Exception)
                                {
                                }

                                // The check icon becomes the panel's second child, which the click
                                // handler removes when it clears the highlight.
                                PackIcon packIcon = new PackIcon
                                {
                                    Kind = PackIconKind.Check,
                                    Width = Double.NaN,
                                    Height = 40,
                                    Margin = new Thickness(0, 10, 0, 0),
                                    VerticalAlignment = VerticalAlignment.Stretch,
                                    HorizontalAlignment = HorizontalAlignment.Stretch
                                };

                                _stack_pannel.Children.Add(packIcon);
                            }
                            else
                            {
                                try
                                {
                                    // Non-default buttons are light gray (211, 211, 211) with
                                    // black text, the same look the click handler restores on
                                    // every button.
                                    _payment_method_btn.Background = new SolidColorBrush(Color.FromRgb(211, 211, 211));
                                }
                                catch (Exception)
                                {

                                }

                                try
                                {
                                    _payment_method_btn.BorderBrush = new SolidColorBrush(Color.FromRgb(211, 211, 211));
                                }
                                catch(Exception)
                                {

                                }

                                try
                                {
                                    _textBlock.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#000000"));
                                }
                                catch(Exception)
                                {

                                }
                            }
                        }

                        Grid.SetColumn(_payment_method_btn, Count_Y);
                        Grid.SetRow(_payment_method_btn, Count_X);

                        // All buttons share one handler, and the sender identifies the clicked
                        // record.
                        _payment_method_btn.Click += PaymentMethodButton_Click;

                        this.PaymentMethodGrid.Children.Add(_payment_method_btn);
                    }
                    TotalRecordsToLoad++;
                }
            }
        }

        private void PaymentMethodButton_Click(object sender, RoutedEventArgs e)
        {
            // Resets every button to gray with black text and removes its icon, so at most one
            // button carries the highlight afterwards.
            foreach (UIElement control in PaymentMethodGrid.Children)
            {
                if (control is Button)
                {
                    //casting a control that is a button
                    Button btn = control as Button;
                    //setting button posting back to light gray
                    try
                    {
                        btn.Background = new SolidColorBrush(Color.FromRgb(211, 211, 211));
                    }
                    catch (Exception)
                    {

                    }
                    try
                    {
                        btn.BorderBrush = new SolidColorBrush(Color.FromRgb(211, 211, 211));
                    }
                    catch(Exception)
                    {

                    }
                    try
                    {
                        StackPanel stackPanel = (StackPanel)btn.Content;

                        (stackPanel.Children[0] as TextBlock).Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#000000"));

                        // Children[1] throws when the panel holds only the label, and the catch
                        // then skips the removal after the text has already been reset.
                        PackIcon img = (stackPanel.Children[1] as PackIcon);

                        stackPanel.Children.Remove(img);
                    }
                    catch(Exception)
                    {

                    }
                }
            }

            Button clicked_button = sender as Button; 

            // Tag holds the record ID assigned when the button was built.
            _paymentMethodID = Convert.ToInt32(clicked_button.Tag); //ID value

            try
            {
                SolidColorBrush _activeColor = new SolidColorBrush();
                _activeColor = (SolidColorBrush)Application.Current.Resources["PrimaryHueLightBrush"];
                clicked_button.Background = _activeColor;
            }
            catch(Exception)
            {

            }

            try
            {
                SolidColorBrush _activeColor = new SolidColorBrush();
                _activeColor = (SolidColorBrush)Application.Current.Resources["PrimaryHueLightBrush"];
                clicked_button.BorderBrush = _activeColor;
            }
            catch(Exception)
            {

            }

            try
            {
                StackPanel _stack_panel = (StackPanel)clicked_button.Content;

                TextBlock textBlock = (_stack_panel.Children[0] as TextBlock);

                PackIcon packIcon = new PackIcon
                {
                    Kind = PackIconKind.Check,
                    Width = Double.NaN,
                    Height = 40,
                    Margin = new Thickness(0, 10, 0, 0),
                    VerticalAlignment = VerticalAlignment.Stretch,
                    HorizontalAlignment = HorizontalAlignment.Stretch
                };

                // The icon is added before the text brush, and the inner try keeps the icon even
                // if that brush fails.
                _stack_panel.Children.Add(packIcon);

                try
                {
                    SolidColorBrush _textColor = new SolidColorBrush();
                    _textColor = (SolidColorBrush)Application.Current.Resources["PrimaryHueLightForegroundBrush"];
                    textBlock.Foreground = _textColor;
                }
                catch(Exception)
                {

                }
            }
            catch(Exception)
            {

            }
            // Closes right after the highlight, so one click both selects and confirms.
            this.Close();
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            // Closing through the window button reports no selection.
            _paymentMethodID = 0;
            Close();
        }

        private void PayForOrder_Click(object sender, RoutedEventArgs e)
        {
            // 0 means nothing was clicked and no default record was on the loaded page.
            if (_paymentMethodID == 0)
            {
                // The selection area stays disabled until DialogHost_DialogClosing enables it
                // again.
                this.paymentMethodSelection.IsEnabled = false;
                DialogBox.ShowMDDialogBox("Error Message ", "Please Select A Payment Method ! ", "PaymentMethodSelection");
                return;
            }

            Close();
        }

        private void CancelOrder_Click(object sender, RoutedEventArgs e)
        {
            // Cancel also clears the result to 0.
            _paymentMethodID = 0;
            Close();
        }
        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            this.paymentMethodSelection.IsEnabled = true;
        }
    }
}
