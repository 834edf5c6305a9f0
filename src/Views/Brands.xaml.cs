/*
 * Shows brand records in a paged grid and keeps the page number, search text and multi-delete
 * controls in step with it. Every action ends in LoadAllContacts, which clears the grid, recounts
 * the pages for the current filter and binds one page of records into clist. Add, edit and delete
 * check the current user's brand permissions at click time, then open BrandWindow modally or
 * delete through BrandsM, and reload the same page.
 */
using POS.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace POS.Views
{
    public partial class Brands : UserControl
    {
        /// <summary>
        /// Page count for the current filter, kept as the double from Math.Ceiling; it is 0 when
        /// nothing matches.
        /// </summary>
        private double TotalPages = 0;
        private int CurrentPage = 1, RecordsToLoad = 0;
        /// <summary>
        /// The brands on the page now shown; the select-all, checkbox and delete handlers all read
        /// it, and every load replaces it.
        /// </summary>
        List<Brand> clist = new List<Brand>();

        public Brands()
        {
            InitializeComponent();
            RecordsPerPage.ItemsSource = new ListsForCb().RecordsPerPageDefaultList();
            RecordsPerPage.SelectedIndex = 0;
            // RecordsToLoad is read from the selected entry of the list before every load, and is
            // passed as the page size.
            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
            LoadAllContacts(1, "");
        }

        /// <summary>
        /// Resets the delete button and select-all box before rebinding, since the new page brings
        /// its own selection flags. TotalPages is matching records over page size, rounded up: 45
        /// records at 10 per page gives 4.5, shown as "1 of 5 Pages". With no matches it reads "1
        /// of 0 Pages".
        /// </summary>
        private void LoadAllContacts(int currentPage, string SearchParameter)
        {
            ListViewDetails.ItemsSource = null;
            clist = null;
            _multiRecordDelete.IsEnabled = false;
            _delAllRecords.IsChecked = false;
            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
            TotalPages = Math.Ceiling(new BrandsM().GetTotalNumberOfRecords(SearchParameter) / Convert.ToDouble(RecordsPerPage.SelectedValue.ToString()));
            clist = new BrandsM().AllRecords(currentPage, RecordsToLoad, SearchParameter);
            ListViewDetails.ItemsSource = clist;
            CurrentAndTotalPagesStatus.Text = currentPage.ToString() + " of " + TotalPages.ToString() + " Pages";
        }

        private void ListViewEmployeeDetails_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Brand brand = (Brand)ListViewDetails.SelectedItem;
            // A selection made through the first displayed column is cleared at once, so only
            // clicks in other columns leave a row selected for the edit handler.
            if (brand != null && ListViewDetails.CurrentCell.Column.DisplayIndex == 0)
            {
                ListViewDetails.UnselectAll();
            }
        }

        private void PaginationPreviousBtn_Click(object sender, RoutedEventArgs e)
        {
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
            // Math.Max keeps the page at 1 when TotalPages is 0, so an empty result loads page 1
            // rather than page 0.
            CurrentPage = Math.Max(1, (int)TotalPages);
            LoadAllContacts(CurrentPage, _SearchBox.Text);
        }

        private void PaginationNexttBtn_Click(object sender, RoutedEventArgs e)
        {
            // Advances only while CurrentPage is below TotalPages, so with 0 or 1 pages the button
            // does nothing.
            if (CurrentPage != TotalPages && CurrentPage < TotalPages)
            {
                CurrentPage++;
                LoadAllContacts(CurrentPage, _SearchBox.Text);
            }
        }

        private void _multiRecordDelete_Click(object sender, RoutedEventArgs e)
        {
            if (new UsersM().GetCurrentUserPermissions().DeletePermissionForBrand)
            {
                // With nothing flagged the click does nothing; otherwise each flagged brand is
                // deleted by its ID, one BrandsM call per record, followed by one reload.
                if (clist.Count(s => s.IsSelected) > 0)
                {
                    foreach (Brand brand in this.clist)
                    {
                        if (brand.IsSelected)
                        {
                            new BrandsM().Delete(Convert.ToInt32(brand.ID));
                        }
                    }
                    _multiRecordDelete.IsEnabled = false;
                    LoadAllContacts(this.CurrentPage, _SearchBox.Text);
                }
            }
            else
            {
                DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "Dashboard");
            }
        }

        private void _refreshDataGrid_Click(object sender, RoutedEventArgs e)
        {
            // Reloads the current page with an empty search parameter while the search box keeps
            // its text.
            LoadAllContacts(CurrentPage, "");
        }

        private void _addRecord_Click(object sender, RoutedEventArgs e)
        {
            if (new UsersM().GetCurrentUserPermissions().AddPermissionForBrand)
            {
                // The add path passes 0 where the edit path passes the brand's ID; ShowDialog
                // blocks until the window closes, so the reload runs after it.
                BrandWindow brandWindow = new BrandWindow(0);
                brandWindow.ShowDialog();
                LoadAllContacts(CurrentPage, _SearchBox.Text);
            }
            else
            {
                DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "Dashboard");
            }
        }

        private void _searchRecords_Click(object sender, RoutedEventArgs e)
        {
            // Starts again from page 1, because the old page number can exceed the page count of
            // the new filter.
            CurrentPage = 1;
            LoadAllContacts(CurrentPage, _SearchBox.Text);
        }

        private void _delAllRecords_Click(object sender, RoutedEventArgs e)
        {
            // Copies the select-all box's state to every loaded brand; Items.Refresh makes the
            // grid re-read the items so the row checkboxes show the new flags.
            if (clist.Count > 0)
            {
                if (_delAllRecords.IsChecked == true)
                {
                    clist.ForEach(delegate (Brand s)
                    {
                        s.IsSelected = true;
                    });
                    ListViewDetails.Items.Refresh();
                }
                else
                {
                    clist.ForEach(delegate (Brand s)
                    {
                        s.IsSelected = false;
                    });
                    ListViewDetails.Items.Refresh();
                }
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

        private void _recordMultiDelChecker_Click(object sender, RoutedEventArgs e)
        {
            // Recounts flagged brands each time it runs: any flag enables the delete button, none
            // disables it.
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
            if (new UsersM().GetCurrentUserPermissions().EditPermissionForBrand)
            {
                // Editing uses the grid's selected row, cleared before the window opens; with no
                // row selected an error dialog is shown instead.
                Brand brand = (Brand)ListViewDetails.SelectedItem;
                if (brand != null)
                {
                    ListViewDetails.UnselectAll();
                    BrandWindow brandWindow = new BrandWindow(Convert.ToInt32(brand.ID));
                    brandWindow.ShowDialog();
                    LoadAllContacts(CurrentPage, _SearchBox.Text);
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
    }
}
