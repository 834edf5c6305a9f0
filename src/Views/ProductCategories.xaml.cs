/*
 * Lists product categories a page at a time with search, paging, multi-row delete, add, edit, and
 * a drill-down into one category. LoadAllContacts is the single reload path: paging, search,
 * refresh, add, edit and delete handlers set CurrentPage or read the search box and then call it
 * to rebuild clist, TotalPages and the status line. Row check boxes set IsSelected on objects in
 * clist, and the bulk-delete button is enabled only while at least one is set. The view handler
 * swaps the dashboard's main content for either the category's sub-categories or its products,
 * depending on whether any sub-category references it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace POS.Views
{
    /// <summary>
    /// Interaction logic for ProductCategories.xaml
    /// </summary>
    public partial class ProductCategories
    {
        #region Global

        /// <summary>
        /// Matching count over page size, rounded up, from the last load; 0 when nothing matches.
        /// </summary>
        private double TotalPages;
        /// <summary>
        /// One-based page on screen; every paging handler changes it before reloading.
        /// </summary>
        private int CurrentPage = 1;
        private int RecordsToLoad;
        public string ContactsType = "";
        /// <summary>
        /// Rows of the page now displayed; their IsSelected flags decide what the bulk delete
        /// removes.
        /// </summary>
        private List<Model.ProductCategory> clist = new List<Model.ProductCategory>();

        #endregion Global

        #region Constructor

        public ProductCategories()
        {
            InitializeComponent();
            RecordsPerPage.ItemsSource = new Model.ListsForCb().RecordsPerPageDefaultList();
            // A page size must be selected before the first load, since the loader calls
            // SelectedValue.ToString().
            RecordsPerPage.SelectedIndex = 0;
            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
            LoadAllContacts(1, "");
        }

        #endregion Constructor

        #region Function

        private void LoadAllContacts(int currentPage, string SearchParameter)
        {
            #region Grab

            // Resetting the grid, select-all box and delete button first keeps selections from one
            // page out of the next.
            ListViewDetails.ItemsSource = null;
            clist = null;
            _multiRecordDelete.IsEnabled = false;
            _delAllRecords.IsChecked = false;

            #endregion Grab

            #region Load all

            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
            // The same empty second argument is passed to the count and to AllProductsCategories
            // so both use one filter; 41 categories at 10 per page gives Math.Ceiling(4.1) = 5
            // pages.
            TotalPages = Math.Ceiling(new Model.ProductsCategoryM().GetTotalNumberOfProductCategories(SearchParameter, "") / Convert.ToDouble(RecordsPerPage.SelectedValue.ToString()));
            clist = new Model.ProductsCategoryM().AllProductsCategories(currentPage, RecordsToLoad, SearchParameter, "");
            ListViewDetails.ItemsSource = clist;

            #endregion Load all

            // Reads like "1 of 5 Pages"; with no matches it becomes "1 of 0 Pages".
            CurrentAndTotalPagesStatus.Text = currentPage.ToString() + " of " + TotalPages.ToString() + " Pages";
        }

        #endregion Function

        #region UIEvents

        private void ListViewEmployeeDetails_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var item = (Model.ProductCategory)ListViewDetails.SelectedItem;
            if (item != null)
            {
                // A selection made from the first column is cleared at once; unlike Premises, no
                // side panel opens for the other columns, so the selection only feeds the edit and
                // view buttons.
                if (ListViewDetails.CurrentCell.Column.DisplayIndex == 0)
                {
                    ListViewDetails.UnselectAll();
                    return;
                }
            }
        }

        private void PaginationPreviousBtn_Click(object sender, RoutedEventArgs e)
        {
            // Page 1 is the lower bound; the click is ignored there.
            if (CurrentPage != 1)
            {
                CurrentPage--;
                LoadAllContacts(CurrentPage, _SearchBox.Text);
            }
        }

        private void PaginationFirstBtn_Click(object sender, RoutedEventArgs e)
        {
            CurrentPage = 1;
            LoadAllContacts(CurrentPage, _SearchBox.Text);
        }

        private void PaginationLastBtn_Click(object sender, RoutedEventArgs e)
        {
            // Max keeps an empty result on page 1 instead of page 0.
            CurrentPage = Math.Max(1, (int)TotalPages);
            LoadAllContacts(CurrentPage, _SearchBox.Text);
        }

        private void PaginationNexttBtn_Click(object sender, RoutedEventArgs e)
        {
            // Steps forward only while below the page count, e.g. page 5 of 5 stays.
            if (CurrentPage != TotalPages && CurrentPage < TotalPages)
            {
                CurrentPage++;
                LoadAllContacts(CurrentPage, _SearchBox.Text);
            }
        }

        private void _multiRecordDelete_Click(object sender, RoutedEventArgs e)
        {
            // The delete right is checked before anything is removed; without it only the error
            // dialog appears.
            if(new Model.UsersM().GetCurrentUserPermissions().DeletePermissionForProductCategory)
            {
                if (clist.Where(s => s.IsSelected == true).ToList().Count() > 0)
                {
                    foreach (var record in clist)
                    {
                        // One delete call per flagged row, in list order.
                        if (record.IsSelected == true) { new Model.ProductsCategoryM().Delete(Convert.ToInt32(record.ID)); }
                    }
                    _multiRecordDelete.IsEnabled = false;
                    // Reloads the same page with the current search, which also clears the
                    // select-all box and disables the button again.
                    LoadAllContacts(CurrentPage, _SearchBox.Text);
                }
            }
            else
            {
                Model.DialogBox.ShowMDDialogBox("Error Message", new Model.CommonUE().accessErrorMsg, "Dashboard");
            }
        }

        private void _refreshDataGrid_Click(object sender, RoutedEventArgs e)
        {
            // Refresh ignores the search box and reloads the current page unfiltered.
            LoadAllContacts(CurrentPage, "");
        }

        private void _addRecord_Click(object sender, RoutedEventArgs e)
        {
            if (new Model.UsersM().GetCurrentUserPermissions().AddPermissionForProductCategory)
            {
                // Opened with 0 where editing passes a real ID; the reload runs only after the
                // modal window closes.
                ProductCategoryWindow pw = new ProductCategoryWindow(0);
                pw.ShowDialog();
                LoadAllContacts(CurrentPage, _SearchBox.Text);
            }
            else
            {
                Model.DialogBox.ShowMDDialogBox("Error Message", new Model.CommonUE().accessErrorMsg, "Dashboard");
            }
        }

        private void _searchRecords_Click(object sender, RoutedEventArgs e)
        {
            // Starting a search from page 1, since the filtered result may have fewer pages than
            // the current page number.
            CurrentPage = 1;
            LoadAllContacts(CurrentPage, _SearchBox.Text);
        }

        private void _delAllRecords_Click(object sender, RoutedEventArgs e)
        {
            // An empty page makes the select-all click a no-op.
            if (clist.Count > 0)
            {
                if (_delAllRecords.IsChecked == true)
                {
                    clist.ForEach(s => { s.IsSelected = true; });
                    // Refresh redraws rows so their check boxes reflect the flags just set.
                    ListViewDetails.Items.Refresh();
                }
                else
                {
                    clist.ForEach(s => { s.IsSelected = false; });
                    ListViewDetails.Items.Refresh();
                }
                //also check if atleast record is selected..
                if (clist.Where(s => s.IsSelected == true).ToList().Count() > 0)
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
        /// Called from a row's own check box; recomputes the button state from all flags in clist.
        /// </summary>
        private void _recordMultiDelChecker_Click(object sender, RoutedEventArgs e)
        {
            //also check if atleast record is selected..
            if (clist.Where(s => s.IsSelected == true).ToList().Count() > 0)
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
            if (new Model.UsersM().GetCurrentUserPermissions().EditPermissionForProductCategory)
            {
                var item = (Model.ProductCategory)ListViewDetails.SelectedItem;
                if (item != null)
                {
                    // The item is held in a local, so the selection can be cleared before the
                    // dialog opens.
                    ListViewDetails.UnselectAll();
                    ProductCategoryWindow rw = new ProductCategoryWindow(Convert.ToInt32(item.ID));
                    rw.ShowDialog();
                    LoadAllContacts(CurrentPage, _SearchBox.Text);
                }
                else
                {
                    Model.DialogBox.ShowMDDialogBox("Error Message", "Unable to browse selected record.", "Dashboard");
                }
            }
            else
            {
                Model.DialogBox.ShowMDDialogBox("Error Message", new Model.CommonUE().accessErrorMsg, "Dashboard");
            }
        }

        private void _viewSingleRecord_Click(object sender, RoutedEventArgs e)
        {
            // No permission is checked here, unlike add, edit and delete.
            var item = (Model.ProductCategory)ListViewDetails.SelectedItem;
            if (item != null)
            {
                //check if category has sub categories
                if (new Model.ProductSubCategoryM().CheckCategoryExistsInSubCategories(Convert.ToInt32(item.ID)))
                {
                    // Both branches set the window title and header text to the category name and
                    // collapse the dashboard's second grid column to 0 pixels before swapping
                    // content.
                    var mw = Window.GetWindow(this) as DashboardWindow;
                    mw.Title = "Sub Categories of '" + item.ProductCategoryName + "' Category";
                    mw.DashboardCT.Text = "Sub Categories of '" + item.ProductCategoryName + "' Category";
                    mw.GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
                    // Built with the category ID, so the sub-category list opens scoped to this
                    // category.
                    ProductSubCategories prw = new ProductSubCategories(Convert.ToInt32(item.ID));
                    // DataContext is set to null first so the loader drops the current view before
                    // the new one is assigned.
                    mw.MultiUsersControlsLoader.DataContext = null;
                    mw.MultiUsersControlsLoader.DataContext = prw;
                }
                else
                {
                    var mw = Window.GetWindow(this) as DashboardWindow;
                    mw.Title = "Products of '" + item.ProductCategoryName + "' Category";
                    mw.DashboardCT.Text = "Products of '" + item.ProductCategoryName + "' Category";
                    mw.GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
                    // The category ID goes in the first argument and 0 in the second.
                    Products prw = new Products(Convert.ToInt32(item.ID), 0);
                    mw.MultiUsersControlsLoader.DataContext = null;
                    mw.MultiUsersControlsLoader.DataContext = prw;
                }
               
            }
            else
            {
                // Shown when the view button is pressed with no row selected.
                Model.DialogBox.ShowMDDialogBox("Error Message", "Unable to browse selected record.", "Dashboard");
            }
        }

        #endregion UIEvents
    }
}
