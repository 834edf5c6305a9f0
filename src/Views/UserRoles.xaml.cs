/*
 * Shows one page of user roles in a grid with paging, search, add, edit and multi-delete, each
 * guarded by the current user's role permissions. LoadAllRecords is the only reload path: handlers
 * set CurrentPage and pass the search box text to it. It recomputes the page count, rebinds clist
 * to the grid and updates the status line. The checkbox handlers turn the multi-delete button on
 * or off from the IsSelected flags in clist, and editing looks the role up again by the ID stored
 * on the clicked button.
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
    /// Interaction logic for UserRoles.xaml
    /// </summary>
    public partial class UserRoles : UserControl
    {
        /// <summary>
        /// Page count from Math.Ceiling, stored as a double and compared directly with the integer
        /// CurrentPage.
        /// </summary>
        private double TotalPages;
        private int RecordsToLoad;
        /// <summary>
        /// One-based page index shared by every handler; it is set before each call to
        /// LoadAllRecords.
        /// </summary>
        int CurrentPage = 1;
        /// <summary>
        /// The roles currently bound to the grid; multi-delete and the check-all box read and
        /// change IsSelected on these objects.
        /// </summary>
        List<Model.UserRole> clist = new List<Model.UserRole>();

        public UserRoles()
        {
            InitializeComponent();
            RecordsPerPage.ItemsSource = new ListsForCb().RecordsPerPageDefaultList();
            RecordsPerPage.SelectedIndex = 0;
            // SelectedIndex must be set before this line, or SelectedValue would be null and
            // ToString would throw.
            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
            LoadAllRecords(1, "");
        }

        /* Loads the requested page of records matching the search text
         * and shows the current page and total pages
         */
        void LoadAllRecords(int currentPage, string SearchParameter)
        {
            ListViewDetails.ItemsSource = null;
            // Clearing the source and list, unchecking check-all and disabling delete ensures a
            // fresh page starts with no rows marked.
            clist = null;
            _multiRecordDelete.IsEnabled = false;
            _delAllRecords.IsChecked = false;
            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
            // For example, 21 roles at 10 per page gives Ceiling(2.1) = 3 pages; a search with no
            // matches gives 0 pages and the status "1 of 0 Pages".
            TotalPages = Math.Ceiling(new UserRolesM().GetTotalNumberOfRecords(SearchParameter) / Convert.ToDouble(RecordsPerPage.SelectedValue.ToString()));
            clist = new UserRolesM().AllRecords(currentPage, RecordsToLoad, SearchParameter);
            ListViewDetails.ItemsSource = clist;
            CurrentAndTotalPagesStatus.Text = currentPage.ToString() + " of " + TotalPages.ToString() + " Pages";
        }

        /* Clears the selection when the first (checkbox) column is clicked */
        private void ListViewEmployeeDetails_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UserRole cvm = (UserRole)ListViewDetails.SelectedItem;
            if (cvm != null)
            {
                // Column display index 0 holds the checkboxes, so clicking there clears the row
                // selection rather than selecting the role.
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
                LoadAllRecords(CurrentPage, _SearchBox.Text);
            }
        }

        /* Loads the first page */
        private void PaginationFirstBtn_Click(object sender, RoutedEventArgs e)
        {
            CurrentPage = 1;
            LoadAllRecords(CurrentPage, _SearchBox.Text);
        }

        /* Loads the last page */
        private void PaginationLastBtn_Click(object sender, RoutedEventArgs e)
        {
            // Math.Max keeps the target at page 1 when there are 0 pages.
            CurrentPage = Math.Max(1, (int)TotalPages);
            LoadAllRecords(CurrentPage, _SearchBox.Text);
        }

        /* Loads the next page */
        private void PaginationNexttBtn_Click(object sender, RoutedEventArgs e)
        {
            // The strict less-than check stops at the last page; with 3 pages, page 3 stays put
            // and with 0 pages no move happens.
            if (CurrentPage != TotalPages && CurrentPage < TotalPages)
            {
                CurrentPage++;
                LoadAllRecords(CurrentPage, _SearchBox.Text);
            }
        }

        /* Delete Selected (Check the Checkboxes) from Record View */
        private void _multiRecordDelete_Click(object sender, RoutedEventArgs e)
        {
            if (new UsersM().GetCurrentUserPermissions().DeletePermissionForUserRole)
            {
                // When no role is checked, the handler does nothing at all, not even a reload.
                if (clist.Count(s => s.IsSelected) > 0)
                {
                    foreach (UserRole cvml in clist)
                    {
                        if (cvml.IsSelected)
                        {
                            // One delete call per checked role, then a single reload of the same
                            // page afterwards.
                            new UserRolesM().Delete(Convert.ToInt32(cvml.ID));
                        }
                    }
                    _multiRecordDelete.IsEnabled = false;
                    LoadAllRecords(CurrentPage, _SearchBox.Text);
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
            // Reloads with an empty filter, ignoring the search box text, and keeps the current
            // page number.
            LoadAllRecords(CurrentPage, "");
        }

        private void _addRecord_Click(object sender, RoutedEventArgs e)
        {
            if (new UsersM().GetCurrentUserPermissions().AddPermissionForUserRole)
            {
                // ID 0 is passed for a new role, while the edit handler passes an existing role's
                // ID.
                UserRoleWindow UW = new UserRoleWindow(0);
                // The modal dialog blocks here, so the reload runs only after the window is
                // closed.
                UW.ShowDialog();
                LoadAllRecords(CurrentPage, _SearchBox.Text);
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
            LoadAllRecords(CurrentPage, _SearchBox.Text);
        }

        /* Select all or deselect all records Checkboxes */
        private void _delAllRecords_Click(object sender, RoutedEventArgs e)
        {
            // An empty page makes the check-all click a no-op, so the delete button state is left
            // unchanged.
            if (clist.Count > 0)
            {
                if (_delAllRecords.IsChecked == true)
                {
                    clist.ForEach(s => s.IsSelected=true);
                    // Items.Refresh is needed so the row checkboxes redraw with the IsSelected
                    // values changed in code.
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
            // Runs on each row checkbox click, enabling delete only while at least one role in
            // clist is checked.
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
            if (new UsersM().GetCurrentUserPermissions().EditPermissionForUserRole)
            {
                // The role ID comes from the clicked button's Tag, not from the grid selection,
                // and the role is then fetched again by that ID.
                int id = Convert.ToInt32((sender as Button).Tag);
                UserRole objn = new UserRolesM().SelectSingleRecord(id);
                // A null result from the lookup shows an error dialog instead of opening the edit
                // window.
                if (objn != null)
                {
                    ListViewDetails.UnselectAll();
                    // The window receives the fetched role's ID; the page is reloaded once the
                    // dialog closes.
                    UserRoleWindow UW = new UserRoleWindow(Convert.ToInt32(objn.ID));
                    UW.ShowDialog();
                    LoadAllRecords(CurrentPage, _SearchBox.Text);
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
