/*
 * Lists stock records a page at a time with search and paging, following the same LoadAll pattern
 * as the sales list but without a date filter or deletion. Every action reloads through LoadAll,
 * which recomputes the page count and loads the page into clist for the grid. The view button
 * opens the selected product in the dashboard side panel.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace POS.Views
{
    /// <summary>
    /// Interaction logic for Stock.xaml
    /// </summary>
    public partial class Stock : UserControl
    {

        private int CurrentPage = 1;
        private double TotalPages;
        private int RecordsToLoad;
        List<Model.Stock> clist = new List<Model.Stock>();
        public Stock()
        {
            InitializeComponent();
            RecordsPerPage.ItemsSource = new Model.ListsForCb().RecordsPerPageDefaultList();
            RecordsPerPage.SelectedIndex = 0;
            // A selection is needed before SelectedValue is read, here and in every LoadAll.
            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
            LoadAll(1, "");
        }
        private void LoadAll(int currentPage, string SearchParameter)
        {
            ListViewDetails.ItemsSource = null;
            clist = null;
            // For example, 45 records at 20 per page give 3 pages; 0 records give 0 pages.
            TotalPages = Math.Ceiling(new Model.StocksM().GetTotalNumberOfRecords(SearchParameter) / Convert.ToDouble(RecordsPerPage.SelectedValue.ToString()));
            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
            clist = new Model.StocksM().AllRecords(currentPage, RecordsToLoad, SearchParameter);
            ListViewDetails.ItemsSource = clist;
            CurrentAndTotalPagesStatus.Text = currentPage.ToString() + " of " + TotalPages.ToString() + " Pages";
        }
        private void PaginationPreviousBtn_Click(object sender, RoutedEventArgs e)
        {
            if (CurrentPage == 1) return;
            CurrentPage--;
            LoadAll(CurrentPage, _SearchBox.Text);
        }
        private void PaginationFirstBtn_Click(object sender, RoutedEventArgs e)
        {
            CurrentPage = 1;
            LoadAll(CurrentPage, _SearchBox.Text);
        }
        private void PaginationLastBtn_Click(object sender, RoutedEventArgs e)
        {
            // Math.Max keeps the page at 1 when TotalPages is 0.
            CurrentPage = Math.Max(1, Convert.ToInt32(TotalPages));
            LoadAll(CurrentPage, _SearchBox.Text);
        }

        private void PaginationNexttBtn_Click(object sender, RoutedEventArgs e)
        {
            // Stops at the last page; with 0 pages it never advances.
            if (CurrentPage == TotalPages || CurrentPage >= TotalPages) return; else if (CurrentPage < TotalPages)
            {
                CurrentPage++;
                LoadAll(CurrentPage, _SearchBox.Text);
            }
        }

        private void _refreshDataGrid_Click(object sender, RoutedEventArgs e)
        {
            // Refresh drops the search text but keeps the current page.
            LoadAll(CurrentPage, "");
        }

        private void _searchRecords_Click(object sender, RoutedEventArgs e)
        {
            CurrentPage = 1;
            LoadAll(CurrentPage, _SearchBox.Text);
        }

        private void _viewSingleRecord_Click(object sender, RoutedEventArgs e)
        {
            // The product comes from the grid's selected row, so nothing happens when no row is
            // selected.
            Model.Stock p = (Model.Stock)ListViewDetails.SelectedItem;
            if (p != null)
            {
                DashboardWindow d = Window.GetWindow(this) as DashboardWindow;
                // Column 1 of the dashboard grid is set to 480 pixels to hold the product view.
                d.GridMain.ColumnDefinitions[1].Width = new GridLength(480, GridUnitType.Pixel);
                var u = new SingleStockProductRecord()
                {
                    RecordId = Convert.ToInt32(p.ProductId)
                };
                d.MultiUsersControlsLoader1.DataContext = u;
            }
        }
    }
}
