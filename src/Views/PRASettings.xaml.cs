/*
 * Shows one page of PRA records in a data grid, with search, page navigation, add, edit and bulk
 * delete. Every action ends in LoadAllContacts, which reads the page size from the RecordsPerPage
 * box, asks PRAsM for the matching record count and one page of rows, and rebinds the grid.
 * CurrentPage, TotalPages and clist are shared by all handlers: the pagination buttons move
 * CurrentPage against the TotalPages of the last load, and the checkbox handlers flip IsSelected
 * on the rows in clist, which holds only the page on screen. Add, edit and delete first check the
 * current user's PRA permissions and show an error dialog when the permission is missing.
 */
using POS.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace POS.Views
{
    /// <summary>
    /// Interaction logic for PRASettings.xaml
    /// </summary>
    public partial class PRASettings : UserControl
    {
        //For handling table pagination
        private int CurrentPage = 1;
        /// <summary>
        /// Page count from the last load, held as a double because it comes from Math.Ceiling.
        /// </summary>
        double TotalPages;
        /// <summary>
        /// Page size parsed from the RecordsPerPage selection; it is read again on every load, so a
        /// new choice takes effect on the next reload.
        /// </summary>
        int RecordsToLoad;
        /// <summary>
        /// Rows of the page on screen; their IsSelected flags decide what bulk delete removes.
        /// </summary>
        List<PRA> clist = new List<PRA>();
        public PRASettings()
        {
            InitializeComponent();
            // The page-size list is bound and an item selected before the first load, because
            // LoadAllContacts calls ToString on RecordsPerPage.SelectedValue, which throws when
            // nothing is selected.
            RecordsPerPage.ItemsSource = new ListsForCb().RecordsPerPageDefaultList();
            RecordsPerPage.SelectedIndex = 0;
            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
            // Start on page one with no search filter.
            LoadAllContacts(1, "");
        }

        /// <summary>
        /// Rebinds the grid to one page of records matching SearchParameter; the header tick is
        /// cleared and bulk delete disabled because the freshly loaded rows start unticked.
        /// </summary>
        private void LoadAllContacts(int currentPage, string SearchParameter)
        {

            ListViewDetails.ItemsSource = null;
            clist = null;
            _multiRecordDelete.IsEnabled = false;
            _delAllRecords.IsChecked = false;
            //Calculate Total Pages
            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
            // Pages are rounded up: 45 matching records at 20 per page gives 45 / 20 = 2.25, so 3
            // pages; no matches gives 0 pages.
            TotalPages = Math.Ceiling(new PRAsM().GetTotalNumberOfRecords(SearchParameter) / Convert.ToDouble(RecordsPerPage.SelectedValue.ToString()));
           
            //Fetch the Records
            clist = new PRAsM().AllRecords(currentPage, RecordsToLoad, SearchParameter);
            ListViewDetails.ItemsSource = clist;
            CurrentAndTotalPagesStatus.Text = currentPage + " of " + TotalPages + " Pages";
        }
        /// <summary>
        /// Selecting a row through its first column clears the selection, so that column can be
        /// clicked without leaving a row selected for editing.
        /// </summary>
        private void ListViewEmployeeDetails_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PRA userModel = (PRA)ListViewDetails.SelectedItem;
            if (userModel != null)
            {
                if (ListViewDetails.CurrentCell.Column.DisplayIndex == 0)
                {
                    ListViewDetails.UnselectAll();
                }
            }
        }

        private void PaginationPreviousBtn_Click(object sender, RoutedEventArgs e)
        {
            // Stops at page one; the search box text is passed along so paging stays within the
            // current search.
            if (CurrentPage != 1)
            {
                --CurrentPage;
                LoadAllContacts(CurrentPage, this._SearchBox.Text);
            }
        }


        private void PaginationFirstBtn_Click(object sender, RoutedEventArgs e)
        {
            CurrentPage = 1;
            LoadAllContacts(CurrentPage, this._SearchBox.Text);
        }

        private void PaginationLastBtn_Click(object sender, RoutedEventArgs e)
        {
            // Math.Max keeps the target at page one when the last load found no records and
            // TotalPages is 0.
            CurrentPage = Math.Max(1, (int)TotalPages);
            LoadAllContacts(CurrentPage, this._SearchBox.Text);
        }

        /// <summary>
        /// Moves forward only while CurrentPage is below TotalPages: with 3 pages, page 2 goes to 3
        /// and page 3 stays put.
        /// </summary>
        private void PaginationNexttBtn_Click(object sender, RoutedEventArgs e)
        {
            //To check whether totalpage is reached or not
            if (CurrentPage != TotalPages && CurrentPage < TotalPages)
            {
                CurrentPage++;
                LoadAllContacts(CurrentPage, this._SearchBox.Text);
            }
        }

        //Multiple Record Delete option from Datagrid
        private void _multiRecordDelete_Click(object sender, RoutedEventArgs e)
        {
            // Bulk delete needs the PRA delete permission; without it an error dialog is shown and
            // nothing is removed.
            if (new UsersM().GetCurrentUserPermissions().DeletePermissionForPRA)
            {

                int count = clist.Count(s => s.IsSelected);
                // Nothing is deleted or reloaded when no row is ticked.
                if (count > 0)
                {
                    foreach (var item in clist)
                    {
                        if (item.IsSelected)
                        {
                            // Each ticked row of the current page is deleted by its ID, one call
                            // per row.
                            new PRAsM().Delete(Convert.ToInt32(item.ID));
                        }
                    } _multiRecordDelete.IsEnabled = false;
                    // Reload the same page with the current search so deleted rows disappear and
                    // the bulk controls reset.
                    LoadAllContacts(CurrentPage, this._SearchBox.Text);
                }
            }
            else
            { DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "Dashboard"); }
        }

        private void _refreshDataGrid_Click(object sender, RoutedEventArgs e)
        {
            // Keeps the page number but reloads with an empty search, ignoring the text in the
            // search box.
            LoadAllContacts(CurrentPage, "");
        }

        private void _addRecord_Click(object sender, RoutedEventArgs e)
        {
            if (new UsersM().GetCurrentUserPermissions().AddPermissionForPRA)
            {
                // ID 0 opens the window for a new record; ShowDialog blocks until the window
                // closes, so the reload afterwards shows what was added.
                PRASettingWindow pw = new PRASettingWindow(0);
                pw.ShowDialog();
                LoadAllContacts(CurrentPage, this._SearchBox.Text);
            }
            else
            { DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "Dashboard"); }
        }

        private void _searchRecords_Click(object sender, RoutedEventArgs e)
        {
            // A new search starts again at page one, since the old page number may exceed the new
            // page count.
            CurrentPage = 1;
            LoadAllContacts(CurrentPage, this._SearchBox.Text);
        }

        /// <summary>
        /// Header checkbox: ticks or unticks every row of the current page only, then enables bulk
        /// delete if any row ends up ticked.
        /// </summary>
        private void _delAllRecords_Click(object sender, RoutedEventArgs e)
        {
            // An empty page leaves the rows and the delete button unchanged.
            if (clist.Count > 0)
            {
                if (_delAllRecords.IsChecked == true)
                {
                    clist.ForEach(s => s.IsSelected = true);
                    // Items.Refresh redraws the rows so they show the changed IsSelected values.
                    ListViewDetails.Items.Refresh();
                }
                else
                {
                    clist.ForEach(s => s.IsSelected = false);
                    ListViewDetails.Items.Refresh();
                }
                int count = clist.Count(s => s.IsSelected);
                if (count > 0)
                {
                    _multiRecordDelete.IsEnabled = true;
                }
                else
                { _multiRecordDelete.IsEnabled = false; }

            }
        }

        /// <summary>
        /// Recounts the rows in clist with IsSelected set and enables bulk delete only when one or
        /// more are set.
        /// </summary>
        private void _recordMultiDelChecker_Click(object sender, RoutedEventArgs e)
        {
            int count = clist.Count(s => s.IsSelected);
            if (count > 0)
            {
                _multiRecordDelete.IsEnabled = true;
            }
            else
            { _multiRecordDelete.IsEnabled = false; }
        }

        private void _editSingleRecord_Click(object sender, RoutedEventArgs e)
        {
            if (new UsersM().GetCurrentUserPermissions().EditPermissionForPRA)
            {
                // Edit works on the grid's selected row; with none selected, for example after a
                // first-column click, an error dialog is shown instead.
                PRA cm = (PRA)ListViewDetails.SelectedItem;
                if (cm != null)
                {
                    ListViewDetails.UnselectAll();
                    // The record's ID opens the window on that record; after the modal window
                    // closes the page reloads with the current search.
                    PRASettingWindow npw = new PRASettingWindow(Convert.ToInt32(cm.ID));
                    npw.ShowDialog();
                    LoadAllContacts(CurrentPage, this._SearchBox.Text);
                }
                else
                {
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to browse selected record.", "Dashboard");
                }
            }
            else
            { DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "Dashboard"); }

        }
    }
}
