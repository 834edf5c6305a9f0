/*
 * Lists GCloud records a page at a time with search, paging, add, edit and multi-delete, gated by
 * the current user's Cloud permissions. LoadAllContacts is the one path that refreshes the grid.
 * It queries GCloudsM for the page count and the page's records, using the selected page size and
 * search text, and stores them in clist. The paging and search handlers move CurrentPage and call
 * it. Add and edit open CloudWindow modally and reload afterwards, and delete removes each marked
 * record before reloading.
 */
using POS.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace POS.Views
{
    public partial class GClouds : UserControl
    {
        /// <summary>
        /// Shared one-based page index, set only by the paging and search handlers.
        /// </summary>
        int CurrentPage = 1;
        int RecordsToLoad;
        double TotalPages;
        /// <summary>
        /// Holds only the records on the page now shown; selection and deletion work on this list.
        /// </summary>
        List<GCloud> clist = new List<GCloud>();

        public GClouds()
        {
            InitializeComponent();

            RecordsPerPage.ItemsSource = new ListsForCb().RecordsPerPageDefaultList();
            // Selecting index 0 before reading SelectedValue gives the page size a defined
            // starting value.
            RecordsPerPage.SelectedIndex = 0;

            // RecordsToLoad starts from the first list entry and is read again on each load. AllRecords
            // always uses it as the page size.
            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());

            LoadAllContacts(1, "");
        }

        /// <summary>
        /// Each call recomputes the page total before fetching, so records added or deleted since
        /// the last load change the count.
        /// </summary>
        private void LoadAllContacts(int currentPage, string SearchParameter)
        {
            ListViewDetails.ItemsSource = null;
            clist = null;
            _multiRecordDelete.IsEnabled = false;
            // Resetting these controls keeps marks from one load from enabling deletion on the
            // next.
            _delAllRecords.IsChecked = false;

            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
            // For example, 45 matching records at 20 per page gives Math.Ceiling(2.25), which is 3
            // pages.
            TotalPages = Math.Ceiling(new GCloudsM().GetTotalNumberOfRecords(SearchParameter) / Convert.ToDouble(RecordsPerPage.SelectedValue.ToString()));
            clist = new GCloudsM().AllRecords(currentPage, RecordsToLoad, SearchParameter);

            ListViewDetails.ItemsSource = clist;
            // The page number shown is the argument, not CurrentPage, though every caller passes
            // CurrentPage except the constructor.
            CurrentAndTotalPagesStatus.Text = currentPage.ToString() + " of " + TotalPages.ToString() + " Pages";
        }

        private void ListViewEmployeeDetails_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            
        }

        private void PaginationPreviousBtn_Click(object sender, RoutedEventArgs e)
        {
            // Stops at page 1; no reload happens there.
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
            // Moves to the last page; with 0 pages, Math.Max sends it to page 1 rather than page
            // 0.
            CurrentPage = Math.Max(1, (int)TotalPages);
            LoadAllContacts(CurrentPage, _SearchBox.Text);
        }

        private void PaginationNexttBtn_Click(object sender, RoutedEventArgs e)
        {
            // CurrentPage < TotalPages alone decides this; at page 2 of 2 the click is ignored.
            if (CurrentPage != TotalPages && CurrentPage < TotalPages)
            {
                CurrentPage++;
                LoadAllContacts(CurrentPage, _SearchBox.Text);
            }
        }

        private void _multiRecordDelete_Click(object sender, RoutedEventArgs e)
        {
            // Deletion needs DeletePermissionForCloud; without it an error dialog is shown and
            // nothing is removed.
            if (new UsersM().GetCurrentUserPermissions().DeletePermissionForCloud)
            {
                if (clist.Count(s => s.IsSelected) > 0)
                {
                    foreach (GCloud item in clist)
                    {
                        if (item.IsSelected)
                        {
                            // Each marked record's ID is converted to int and deleted separately
                            // before the single reload below.
                            new GCloudsM().Delete(Convert.ToInt32(item.ID));
                        }
                    }

                    _multiRecordDelete.IsEnabled = false;
                    LoadAllContacts(CurrentPage, _SearchBox.Text);
                }
            }
            else
            {
                DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "Dashboard");
            }
        }

        private void _refreshDataGrid_Click(object sender, RoutedEventArgs e)
        {
            // Drops the search filter but keeps the current page number.
            LoadAllContacts(CurrentPage, "");
        }

        private void _addRecord_Click(object sender, RoutedEventArgs e)
        {
            if (new UsersM().GetCurrentUserPermissions().AddPermissionForCloud)
            {
                // The value 0 is passed in place of a record ID; the list reloads after the modal
                // window closes.
                CloudWindow employeeWindow = new CloudWindow(0);
                employeeWindow.ShowDialog();
                LoadAllContacts(CurrentPage, _SearchBox.Text);
            }
            else
            {
                DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "Dashboard");
            }
        }

        private void _searchRecords_Click(object sender, RoutedEventArgs e)
        {
            // A new search always starts at page 1, since the old page number may not exist in the
            // new results.
            CurrentPage = 1;
            LoadAllContacts(CurrentPage, _SearchBox.Text);
        }

        private void _delAllRecords_Click(object sender, RoutedEventArgs e)
        {
            if (clist.Count > 0)
            {
                // IsChecked is a nullable bool, so only a true value marks every record; false or
                // null clears them all.
                if (_delAllRecords.IsChecked == true)
                {
                    clist.ForEach(s => s.IsSelected = true);
                    ListViewDetails.Items.Refresh();
                }
                else
                {
                    clist.ForEach(s => s.IsSelected = false);
                    ListViewDetails.Items.Refresh();
                }

                // The delete button follows the marks: enabled when any record is marked, disabled
                // otherwise.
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
            // Runs after a single record's mark changes and recounts the whole page's marks.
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
            if (new UsersM().GetCurrentUserPermissions().EditPermissionForCloud)
            {
                // Edit works on the grid's selected row; with no selection an error dialog is
                // shown instead.
                GCloud employeeT = (GCloud)ListViewDetails.SelectedItem;
                if (employeeT != null)
                {
                    ListViewDetails.UnselectAll();

                    // The selected record's ID opens it in CloudWindow; the reload after
                    // ShowDialog shows any saved edits.
                    CloudWindow contractWindow = new CloudWindow(Convert.ToInt32(employeeT.ID));
                    contractWindow.ShowDialog();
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
