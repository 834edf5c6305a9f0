/*
 * Shows the FBR records a page at a time in a grid, with search, paging, add, edit and
 * multi-delete. Every action funnels into LoadAllContacts, which rebuilds clist from FBRsM for the
 * current page, search text and page size, then rebinds the grid. CurrentPage, TotalPages and
 * clist are the state the handlers share. Add, edit and delete first check the current user's FBR
 * permissions. Add and edit then open FBRSettingWindow modally and reload once it closes.
 */
using POS.Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.Collections.Generic;

namespace POS.Views
{
    public partial class FBRSettings : UserControl
    {
        /// <summary>
        /// One-based page number; only the paging and search handlers change it before they pass it
        /// to LoadAllContacts.
        /// </summary>
        int CurrentPage = 1;
        int RecordsToLoad;
        /// <summary>
        /// Kept as a double from Math.Ceiling, so the Next handler compares the int page against it
        /// directly.
        /// </summary>
        double TotalPages;
        /// <summary>
        /// Records of the current page only; the select and delete handlers read each item's
        /// IsSelected flag from here.
        /// </summary>
        List<FBR> clist = new List<FBR>();
        public FBRSettings()
        {
            InitializeComponent();

            // Index 0 is selected straight away so SelectedValue is not null when it is parsed as
            // the page size.
            RecordsPerPage.ItemsSource = new ListsForCb().RecordsPerPageDefaultList();
            RecordsPerPage.SelectedIndex = 0;

            // RecordsToLoad is first set here, from the first entry in the list, and each load
            // sets it again from the current selection before using it as the page size.
            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());

            // The first load is page 1 with no search text.
            LoadAllContacts(1, "");
        }

        /// <summary>
        /// Rebuilds the grid for one page: clears the old binding, reads the page size, counts
        /// matching records to get the page total, fetches that page's records and rebinds.
        /// </summary>
        private void LoadAllContacts(int currentPage, string SearchParameter)
        {
            ListViewDetails.ItemsSource = null;
            clist = null;
            // Turning off the delete button and unchecking select-all here stops marks from a
            // previous page carrying over to freshly loaded records.
            _multiRecordDelete.IsEnabled = false;
            _delAllRecords.IsChecked = false;

            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
            // The total uses the same search text as the page query. For example, 23 matches at 10
            // per page gives 2.3, rounded up to 3 pages, and 0 matches gives 0 pages.
            TotalPages = Math.Ceiling(new FBRsM().GetTotalNumberOfRecords(SearchParameter) / Convert.ToDouble(RecordsPerPage.SelectedValue.ToString()));
            clist = new FBRsM().AllRecords(currentPage, RecordsToLoad, SearchParameter);

            ListViewDetails.ItemsSource = clist;
            // With no matches this reads "1 of 0 Pages", because the page number passed in is
            // shown as is.
            CurrentAndTotalPagesStatus.Text = currentPage.ToString() + " of " + TotalPages.ToString() + " Pages";
        }

        private void ListViewEmployeeDetails_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if ((FBR)ListViewDetails.SelectedItem != null)
            {
                // A selection made through the first displayed column is undone, so a click there
                // does not leave the row selected.
                if (ListViewDetails.CurrentCell.Column.DisplayIndex == 0)
                {
                    ListViewDetails.UnselectAll();
                }
            }
        }

        private void PaginationPreviousBtn_Click(object sender, RoutedEventArgs e)
        {
            // Page 1 is the lower bound, so Previous does nothing there.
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
            // The (int) cast is exact because TotalPages is already a ceiling. Math.Max keeps the
            // page at 1 when the search matches nothing.
            CurrentPage = Math.Max(1, (int)TotalPages);
            LoadAllContacts(CurrentPage, _SearchBox.Text);
        }

        private void PaginationNexttBtn_Click(object sender, RoutedEventArgs e)
        {
            // Advances only while below the page total: on page 3 of 3 nothing happens, and with 0
            // pages the button never moves.
            if (CurrentPage != TotalPages && CurrentPage < TotalPages)
            {
                CurrentPage++;
                LoadAllContacts(CurrentPage, _SearchBox.Text);
            }
        }

        private void _multiRecordDelete_Click(object sender, RoutedEventArgs e)
        {
            // The permission is read fresh on each click, not cached for the control.
            if (new UsersM().GetCurrentUserPermissions().DeletePermissionForFBR)
            {
                if (clist.Count(s => s.IsSelected) > 0)
                {
                    // Deletes each marked record by ID one call at a time, then reloads the same
                    // page number.
                    foreach (FBR item in clist)
                    {
                        if (item.IsSelected)
                        {
                            new FBRsM().Delete(Convert.ToInt32(item.ID));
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
            // Reloads the current page number with an empty search filter, whatever text is in the
            // search box.
            LoadAllContacts(CurrentPage, "");
        }

        private void _addRecord_Click(object sender, RoutedEventArgs e)
        {
            if (new UsersM().GetCurrentUserPermissions().AddPermissionForFBR)
            {
                // Passes 0 where an edit passes a record ID. ShowDialog blocks until the window
                // closes, so the reload picks up whatever it saved.
                FBRSettingWindow employeeWindow = new FBRSettingWindow(0);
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
            CurrentPage = 1;
            LoadAllContacts(CurrentPage, _SearchBox.Text);
        }

        private void _delAllRecords_Click(object sender, RoutedEventArgs e)
        {
            // With no records loaded, the checkbox changes nothing.
            if (clist.Count > 0)
            {
                if (_delAllRecords.IsChecked == true)
                {
                    clist.ForEach(s => s.IsSelected = true);
                    // Items.Refresh makes the grid redraw its rows from the flags just changed on
                    // the objects.
                    ListViewDetails.Items.Refresh();
                }
                else
                {
                    clist.ForEach(s => s.IsSelected = false);
                    ListViewDetails.Items.Refresh();
                }

                // When unchecking clears every flag this count is 0, and the delete button is
                // turned off.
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
            // Recounts all marks on the page after any single mark changes, so the delete button
            // is enabled only while at least one record is marked.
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
            if (new UsersM().GetCurrentUserPermissions().EditPermissionForFBR)
            {
                FBR employeeT = (FBR)ListViewDetails.SelectedItem;
                if (employeeT != null)
                {
                    // The selection is cleared before the dialog opens, and the ID comes from the
                    // record captured just above.
                    ListViewDetails.UnselectAll();

                    FBRSettingWindow contractWindow = new FBRSettingWindow(Convert.ToInt32(employeeT.ID));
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
