/*
 * Lists product subcategories a page at a time as a WPF user control, limited to the category id
 * given at construction. Every handler ends in LoadAllRecords, which recomputes the page count,
 * fetches the current page into clist and binds it. CurrentPage and categoryId are the state the
 * handlers share: the navigation buttons adjust CurrentPage first, then reload. Add, edit and bulk
 * delete check the current user's permissions first and reload afterwards. The View button
 * replaces the dashboard's content with a Products control for the chosen subcategory.
 */
using System.Collections.Generic;
using POS.Model;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace POS.Views
{
    public partial class ProductSubCategories : UserControl
    {
        /// <summary>
        /// One-based number of the page on screen; search and First reset it to 1.
        /// </summary>
        private int CurrentPage = 1;
        /// <summary>
        /// Kept as a double because it comes straight from Math.Ceiling, and the Next handler
        /// compares CurrentPage with it directly.
        /// </summary>
        private double TotalPages;
        private int RecordsToLoad;
        /// <summary>
        /// Holds only the rows of the current page, so select-all and bulk delete never reach rows
        /// on other pages.
        /// </summary>
        private List<ProductSubCategory> clist = new List<ProductSubCategory>();
        /// <summary>
        /// Passed unchanged to every model query; the constructor's default is 0.
        /// </summary>
        private int categoryId;

        public ProductSubCategories(int categoryId = 0)
        {
            InitializeComponent();
            RecordsPerPage.ItemsSource = new ListsForCb().RecordsPerPageDefaultList();
            RecordsPerPage.SelectedIndex = 0;
            // RecordsToLoad starts from the first list entry; each load reads it again from the
            // current selection.
            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
            this.categoryId = categoryId;
            // The first load always shows page 1 with an empty search text.
            LoadAllRecords(1, "", this.categoryId);
        }

        private void LoadAllRecords(int currentPage, string SearchParameter, int categoryId)
        {
            // Clears the grid and resets the select-all box and the bulk delete button, because
            // the selection state belonged to the rows being replaced.
            ListViewDetails.ItemsSource = null;
            clist = null;
            _multiRecordDelete.IsEnabled = false;
            _delAllRecords.IsChecked = false;

            // The page size is read again on every load, so a new combo box choice applies at the
            // next reload while CurrentPage keeps its value.
            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
            // Rounds up so a partial last page counts: 45 matching records at 10 per page gives
            // 4.5, which becomes 5 pages, and no matches gives 0.
            TotalPages = Math.Ceiling(new ProductSubCategoryM().GetTotalNumberOfRecords(SearchParameter, categoryId) / Convert.ToDouble(RecordsPerPage.SelectedValue.ToString()));
            clist = new ProductSubCategoryM().AllRecords(currentPage, RecordsToLoad, SearchParameter, categoryId);
            ListViewDetails.ItemsSource = clist;
            // Produces text such as "2 of 5 Pages".
            CurrentAndTotalPagesStatus.Text = currentPage.ToString() + " of " + TotalPages.ToString() + " Pages";
        }
        private void PaginationPreviousBtn_Click(object sender, RoutedEventArgs e)
        {

            // Previous does nothing on page 1.
            if (CurrentPage != 1)
            {
                CurrentPage--;
                this.LoadAllRecords(CurrentPage, _SearchBox.Text, categoryId);

            }
        }
        private void PaginationFirstBtn_Click(object sender, RoutedEventArgs e)
        {

            CurrentPage = 1;
            this.LoadAllRecords(1, _SearchBox.Text, categoryId);
        }

        private void PaginationLastBtn_Click(object sender, RoutedEventArgs e)
        {
            // TotalPages is already a whole number, so the conversion never rounds; Math.Max keeps
            // CurrentPage at 1 when there are no records.
            CurrentPage = Math.Max(1, Convert.ToInt32(TotalPages));
            this.LoadAllRecords(CurrentPage, _SearchBox.Text, categoryId);

        }

        private void PaginationNexttBtn_Click(object sender, RoutedEventArgs e)
        {

            // Advances only while CurrentPage is below TotalPages: with 5 pages, page 4 moves to 5
            // and page 5 stays.
            if (CurrentPage != TotalPages && CurrentPage < TotalPages)
            {
                CurrentPage++;
                this.LoadAllRecords(CurrentPage, _SearchBox.Text, categoryId);

            }

        }

        private void _multiRecordDelete_Click(object sender, RoutedEventArgs e)
        {
            if (new UsersM().GetCurrentUserPermissions().DeletePermissionForProductSubCategory)
            {
                // With no row ticked nothing is deleted or reloaded; otherwise each ticked row
                // gets its own Delete call.
                if (clist.Count(s => s.IsSelected) > 0)
                {
                    foreach (ProductSubCategory row in clist)
                    {
                        if (row.IsSelected)
                        {
                            new ProductSubCategoryM().Delete(Convert.ToInt32(row.ID));
                        }
                    }
                    _multiRecordDelete.IsEnabled = false;

                    // Reloads the same page number with the current search text.
                    this.LoadAllRecords(CurrentPage, _SearchBox.Text, categoryId);
                }
            }
            else
            {
                DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "Dashboard");
            }
        }

        private void _refreshDataGrid_Click(object sender, RoutedEventArgs e)
        {
            this.LoadAllRecords(CurrentPage, _SearchBox.Text, categoryId);
        }

        private void _addRecord_Click(object sender, RoutedEventArgs e)
        {
            // Permissions are fetched anew on each click.
            if (new UsersM().GetCurrentUserPermissions().AddPermissionForProductSubCategory)
            {
                // Passes 0, where the edit handler passes the record's ID.
                var prow = new ProductSubCategoryWindow(0);
                prow.ShowDialog();
                // ShowDialog blocks, so the reload runs only after the dialog closes.
                this.LoadAllRecords(CurrentPage, _SearchBox.Text, categoryId);
            }
            else
            {
                DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "Dashboard");
            }
        }

        private void _searchRecords_Click(object sender, RoutedEventArgs e)
        {
            // Back to page 1 so that a smaller result set is not shown from a page past its end.
            this.CurrentPage = 1;
            this.LoadAllRecords(CurrentPage, _SearchBox.Text, categoryId);
        }

        private void _delAllRecords_Click(object sender, RoutedEventArgs e)
        {
            // On an empty page the box's state is ignored and the delete button stays as the last
            // load left it.
            if (clist.Count > 0)
            {
                if ((_delAllRecords.IsChecked == true))
                {
                    clist.ForEach(s => s.IsSelected = true);
                    // Makes the grid re-read the items so the row check boxes show the changed
                    // IsSelected values.
                    ListViewDetails.Items.Refresh();
                }
                else
                {
                    clist.ForEach(s => s.IsSelected = false);
                    ListViewDetails.Items.Refresh();

                }

                // Enables bulk delete only when at least one row ends up ticked.
                if (clist.Count(s => s.IsSelected) > 0)
                {
                    _multiRecordDelete.IsEnabled = true;
                }
                else
                {
                    _multiRecordDelete.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Runs when a single row's check box is clicked and recounts the ticked rows in clist.
        /// </summary>
        private void _recordMultiDelChecker_Click(object sender, RoutedEventArgs e)
        {
            if (clist.Count(s => s.IsSelected) > 0)
            {
                _multiRecordDelete.IsEnabled = true;
            }
            else
            {
                _multiRecordDelete.IsEnabled = false;
            }
        }

        private void _editSingleRecord_Click(object sender, RoutedEventArgs e)
        {
            if (new UsersM().GetCurrentUserPermissions().EditPermissionForProductSubCategory)
            {
                var item = (ProductSubCategory)ListViewDetails.SelectedItem;
                if (item != null)
                {
                    // Clears the grid selection before the dialog opens; the reload after it
                    // closes replaces the rows anyway.
                    ListViewDetails.UnselectAll();
                    var prow = new ProductSubCategoryWindow(Convert.ToInt32(item.ID));
                    prow.ShowDialog();
                    this.LoadAllRecords(CurrentPage, _SearchBox.Text, categoryId);
                }
                else
                {
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to browse selected record.", "Dashboard");
                }
            }
            else
            {
                DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "Dashboard");
            }
        }

        private void _viewSingleRecord_Click(object sender, RoutedEventArgs e)
        {
            var item = (ProductSubCategory)ListViewDetails.SelectedItem;
            if (item != null)
            {
                // The control must be hosted in a DashboardWindow, since the as cast yields null
                // otherwise.
                var mw = Window.GetWindow(this) as DashboardWindow;
                mw.Title = "Products of '" + item.SubCategoryName + "' Sub Category";
                mw.DashboardCT.Text = "Products of '" + item.SubCategoryName + "' Sub Category";
                // Collapses the dashboard's second grid column to zero width.
                mw.GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);

                // Opens the product list filtered by this subcategory's category id and its own
                // ID.
                var c = new Products(Convert.ToInt32(item.CategoryId), Convert.ToInt32(item.ID));
                mw.MultiUsersControlsLoader.DataContext = null;
                // Swaps the dashboard's main content by assigning the new control as its
                // DataContext.
                mw.MultiUsersControlsLoader.DataContext = c;

            }
            else
            {
                DialogBox.ShowMDDialogBox("Error Message", "Unable to browse selected record.", "Dashboard");
            }
        }
    }
}
