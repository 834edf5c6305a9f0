/*
 * Shows one page of units in a grid and lets the user page through them, search, add, edit and
 * delete units after a permission check on the current user. LoadAllContacts is the single reload
 * path: each handler first sets CurrentPage and then calls it with the search box text. It
 * rebuilds the page count, the grid source and the status text. The list clist holds the records
 * on screen, and the checkbox handlers read their IsSelected flags from it to decide whether
 * multi-delete is enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using POS.Model;

namespace POS.Views
{
    /// <summary>
    /// Interaction logic for Units.xaml
    /// </summary>
    public partial class Units : UserControl
    {
        /// <summary>
        /// Page count from Math.Ceiling, kept as a double and compared directly with the integer
        /// CurrentPage by the Next and Last handlers.
        /// </summary>
        private double TotalPages;
        private int RecordsToLoad;
        /// <summary>
        /// One-based page index shared by all pagination, search, add, edit and delete handlers;
        /// each handler changes it before reloading.
        /// </summary>
        int CurrentPage = 1;
        /// <summary>
        /// Holds exactly the records bound to the grid, so the checkbox state used for deleting is
        /// read from these same objects.
        /// </summary>
        List<Model.Unit> clist = new List<Model.Unit>();

        public Units()
        {
            InitializeComponent();
            RecordsPerPage.ItemsSource = new ListsForCb().RecordsPerPageDefaultList();
            RecordsPerPage.SelectedIndex = 0;
            // SelectedIndex is set first so that SelectedValue is not null when it is converted to
            // a page size.
            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
            LoadAllContacts(1, "");
        }

        /* Loads the requested page of records matching the search text
         * and shows the current page and total pages
         */
        void LoadAllContacts(int currentPage, string SearchParameter)
        {
            ListViewDetails.ItemsSource = null;
            // The grid source and list are cleared before the new page is fetched, and the
            // check-all box and delete button are reset, so no earlier selection carries over.
            clist = null;
            _multiRecordDelete.IsEnabled = false;
            _delAllRecords.IsChecked = false;
            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
            // For example, 45 matching records at 10 per page gives Ceiling(4.5) = 5 pages; no
            // matches gives 0 pages, and the status then reads "1 of 0 Pages".
            TotalPages = Math.Ceiling(new UnitsM().GetTotalNumberOfRecords(SearchParameter) / Convert.ToDouble(RecordsPerPage.SelectedValue.ToString()));
            clist = new UnitsM().AllRecords(currentPage, RecordsToLoad, SearchParameter);
            ListViewDetails.ItemsSource = clist;
            CurrentAndTotalPagesStatus.Text = currentPage.ToString() + " of " + TotalPages.ToString() + " Pages";
        }

        /* Clears the selection when the first (checkbox) column is clicked */
        private void ListViewEmployeeDetails_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Unit clvm = (Unit)ListViewDetails.SelectedItem;
            if (clvm != null)
            {
                // Display index 0 is the checkbox column, so a click there clears the row
                // selection and only the checkbox changes.
                if (ListViewDetails.CurrentCell.Column.DisplayIndex == 0)
                {
                    ListViewDetails.UnselectAll();   
                }
            }
        }

        /* Loads the previous page */
        private void PaginationPreviousBtn_Click(object sender, RoutedEventArgs e)
        {
            if (CurrentPage != 1)
            {
                CurrentPage--;
                LoadAllContacts(CurrentPage, _SearchBox.Text);
            }
        }

        /* Loads the first page */
        private void PaginationFirstBtn_Click(object sender, RoutedEventArgs e)
        {
            CurrentPage = 1;
            LoadAllContacts(CurrentPage, _SearchBox.Text);
        }

        /* Loads the last page */
        private void PaginationLastBtn_Click(object sender, RoutedEventArgs e)
        {
            // Math.Max keeps the page at 1 when TotalPages is 0, for example after a search with
            // no matches.
            CurrentPage = Math.Max(1, (int)TotalPages);
            LoadAllContacts(CurrentPage, _SearchBox.Text);
        }

        /* Loads the next page */
        private void PaginationNexttBtn_Click(object sender, RoutedEventArgs e)
        {
            // With 5 pages, page 4 advances to 5, but page 5 does not move; with 0 pages the
            // button never advances.
            if (CurrentPage != TotalPages && CurrentPage < TotalPages)
            {
                CurrentPage++;
                LoadAllContacts(CurrentPage, _SearchBox.Text);
            }
        }

        /* Delete Selected (Check the Checkboxes) from Record View */
        private void _multiRecordDelete_Click(object sender, RoutedEventArgs e)
        {
            if (new UsersM().GetCurrentUserPermissions().DeletePermissionForUnit)
            {
                // Nothing is deleted and no reload happens unless at least one row is checked.
                if (clist.Count(s => s.IsSelected) > 0)
                {
                    foreach (Unit cvml in clist)
                    {
                        if (cvml.IsSelected)
                        {
                            // Each checked record is deleted with its own call, in list order,
                            // before the grid is reloaded once.
                            new UnitsM().Delete(Convert.ToInt32(cvml.ID));
                        }
                    }
                    _multiRecordDelete.IsEnabled = false;
                    // The same page is reloaded, so after deleting every row on the last page it
                    // can show past the new page count.
                    LoadAllContacts(CurrentPage, _SearchBox.Text);
                }
            }
            else
            {
                DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "Dashboard");
            }
        }

        /* Force to Refresh "ListViewDetails" DataGrid */
        private void _refreshDataGrid_Click(object sender, RoutedEventArgs e)
        {
            // Reloads the current page with an empty filter, not the search box text, while
            // CurrentPage stays unchanged.
            LoadAllContacts(CurrentPage, "");
        }

        private void _addRecord_Click(object sender, RoutedEventArgs e)
        {
            if (new UsersM().GetCurrentUserPermissions().AddPermissionForUnit)
            {
                // A new unit is opened with ID 0, whereas editing passes the chosen record's ID.
                UnitWindow UW = new UnitWindow(0);
                // ShowDialog blocks until the window closes, so the reload that follows picks up
                // any saved change.
                UW.ShowDialog();
                LoadAllContacts(CurrentPage, _SearchBox.Text);
            }
            else
            {
                DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "Dashboard");
            }
        }

        /* Search records by the search text, starting from the first page */
        private void _searchRecords_Click(object sender, RoutedEventArgs e)
        {
            CurrentPage = 1;
            LoadAllContacts(CurrentPage, _SearchBox.Text);
        }

        /* Select all or deselect all records Checkboxes */
        private void _delAllRecords_Click(object sender, RoutedEventArgs e)
        {
            // With an empty page the check-all box changes nothing and leaves the delete button as
            // it was.
            if (clist.Count > 0)
            {
                if (_delAllRecords.IsChecked == true)
                {
                    clist.ForEach(s => s.IsSelected=true);
                    // Items.Refresh redraws the rows so the checkboxes show the IsSelected values
                    // just set in code.
                    ListViewDetails.Items.Refresh();
                }
                else
                {
                    clist.ForEach(s => s.IsSelected = false);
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

        /* Enables multi-record delete while any record is checked */
        private void _recordMultiDelChecker_Click(object sender, RoutedEventArgs e)
        {
            // Called on each row checkbox click; the button stays enabled only while at least one
            // row in clist is checked.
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
            if (new UsersM().GetCurrentUserPermissions().EditPermissionForUnit)
            {
                // The record to edit is the grid's selected row; with no selected row an error
                // dialog is shown.
                Unit usr = (Unit)ListViewDetails.SelectedItem;

                if (usr != null)
                {
                    // The selection is cleared before the dialog opens, because the reload
                    // afterwards replaces the rows anyway.
                    ListViewDetails.UnselectAll();
                    UnitWindow UW = new UnitWindow(Convert.ToInt32(usr.ID));
                    UW.ShowDialog();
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
