/*
 * Lists VMS records in a paged, searchable grid where the operator can add, edit and bulk-delete
 * them, with each action gated by permission flags read through UsersM while the records
 * themselves are read and deleted through VMSsM. Each handler updates CurrentPage and calls
 * LoadAllContacts, which recounts the matching records, fetches one page and rebinds the grid. The
 * clist field holds that page, and its IsSelected flags drive the bulk delete.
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
    /// Interaction logic for VMSSettings.xaml
    /// </summary>
    public partial class VMSSettings : UserControl
    {
        private Double TotalPages;
        private int RecordsToLoad;
        /// <summary>
        /// One-based current page, changed only by the navigation, search and load paths below.
        /// </summary>
        private int CurrentPage = 1;
        List<VMS> clist = new List<VMS>();
        public VMSSettings()
        {
            InitializeComponent();

            // Index 0 must be selected before the first load, because the page size is parsed from
            // SelectedValue.
            this.RecordsPerPage.ItemsSource = new ListsForCb().RecordsPerPageDefaultList();
            this.RecordsPerPage.SelectedIndex = 0;
            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
            LoadAllContacts(1, "");
        }   
        /// <summary>
        /// Rebuilds the page from the model and resets the delete button and select-all box for the
        /// new rows. The count uses the same search text, so the total matches the filter: 23
        /// matches at 20 per page gives 1.15, ceiling 2 pages. With no matches the total is 0.
        /// </summary>
        private void LoadAllContacts(int currentPage, String SearchParameter)
        {
            ListViewDetails.ItemsSource = null;
            clist = null;
            this._multiRecordDelete.IsEnabled = false;
            this._delAllRecords.IsChecked = false;
            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
            TotalPages = Math.Ceiling(new VMSsM().GetTotalNumberOfRecords(SearchParameter) / Convert.ToDouble(RecordsPerPage.SelectedValue.ToString()));
            clist = new VMSsM().AllRecords(currentPage, RecordsToLoad, SearchParameter);
            ListViewDetails.ItemsSource = clist;

            CurrentAndTotalPagesStatus.Text = currentPage.ToString() + " of " + TotalPages.ToString() + " Pages";
        }

        /// <summary>
        /// Clicking into the first displayed column clears any row selection instead of keeping it.
        /// </summary>
        private void ListViewEmployeeDetails_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if ((VMS)this.ListViewDetails.SelectedItem != null)
            {
                if (this.ListViewDetails.CurrentCell.Column.DisplayIndex == 0)
                {
                    this.ListViewDetails.UnselectAll();
                }
            }
        }   
        private void PaginationPreviousBtn_Click(object sender, RoutedEventArgs e)
        {
            // Page 1 is the floor, so Previous there does nothing.
            if (CurrentPage != 1)
            {
                CurrentPage--;
                LoadAllContacts(CurrentPage,this._SearchBox.Text);
            }
            
        }
        private void PaginationFirstBtn_Click(object sender, RoutedEventArgs e)
        {
            CurrentPage = 1;
            LoadAllContacts(CurrentPage, this._SearchBox.Text);
        }
        private void PaginationLastBtn_Click(object sender, RoutedEventArgs e)
        {
            // Math.Max keeps the target at page 1 when TotalPages is 0.
            CurrentPage = Math.Max(1, (int) TotalPages);
            LoadAllContacts(CurrentPage, this._SearchBox.Text);
        }
        private void PaginationNexttBtn_Click(object sender, RoutedEventArgs e)
        {
            // Moves forward only while the current page is below the computed total.
            if (CurrentPage != TotalPages && CurrentPage < TotalPages)
            {             
                CurrentPage += 1;
                LoadAllContacts(CurrentPage, this._SearchBox.Text);
            }
        }
        private void _multiRecordDelete_Click(object sender, RoutedEventArgs e)
        {
            // The permission is looked up on every click; without it an access error dialog is
            // shown and nothing is deleted.
            if (new UsersM().GetCurrentUserPermissions().DeletePermissionForVMS == true)
            {
                // Each checked row on the current page is deleted by its own call, then the same
                // page is reloaded; with none checked nothing happens.
                if (clist.Count(s => s.IsSelected == true) > 0)
                {
                    foreach (VMS c in clist)
                    {
                        if (c.IsSelected == true)
                        {
                            new VMSsM().Delete(Convert.ToInt32(c.ID));
                        }
                    }
                    this._multiRecordDelete.IsEnabled = false;
                    LoadAllContacts(CurrentPage, this._SearchBox.Text);
                }
            }
            else
            {
                DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "Dashboard");
            }
        }
        private void _refreshDataGrid_Click(object sender, RoutedEventArgs e)
        {
            // Refresh clears the search filter for the reload while leaving the current page and
            // the search box text unchanged.
            LoadAllContacts(CurrentPage, "");
        }
        private void _addRecord_Click(object sender, RoutedEventArgs e)
        {
            if (new UsersM().GetCurrentUserPermissions().AddPermissionForVMS == true)
            {
                // Id 0 opens the window for a new record, and the grid reloads once the modal
                // window closes.
                VMSSettingWindow aF = new VMSSettingWindow(0);
                aF.ShowDialog();
                LoadAllContacts(CurrentPage, this._SearchBox.Text);
            }
            else
            {
                DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "Dashboard");
            }
        }
        private void _searchRecords_Click(object sender, RoutedEventArgs e)
        {
            // Searching always restarts at page 1 so the page number cannot exceed the filtered
            // total.
            CurrentPage = 1;
            LoadAllContacts(CurrentPage, this._SearchBox.Text);
        }
        private void _delAllRecords_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing on an empty page; otherwise sets every row's flag from the select-all
            // box, redraws the rows so the flags show, and enables bulk delete only if some row is
            // now checked.
            if (clist.Count > 0)
            {
                if (this._delAllRecords.IsChecked == true)
                {
                    clist.ForEach(s => { s.IsSelected = true; });
                    this.ListViewDetails.Items.Refresh();
                }
                else
                {
                    clist.ForEach(s => { s.IsSelected = false; });
                    this.ListViewDetails.Items.Refresh();
                }

                if (clist.Count(s => s.IsSelected == true) > 0)
                {
                    this._multiRecordDelete.IsEnabled = true;
                }
                else
                {
                    this._multiRecordDelete.IsEnabled = false;
                }
            }
        }
        private void _recordMultiDelChecker_Click(object sender, RoutedEventArgs e)
        {
            // Called by a row checkbox; recomputes whether any row is checked to enable bulk
            // delete.
            if (clist.Count(s => s.IsSelected == true) > 0)
            {
                this._multiRecordDelete.IsEnabled = true;
            }
            else
            {
                this._multiRecordDelete.IsEnabled = false;
            }
        }
        private void _editSingleRecord_Click(object sender, RoutedEventArgs e)
        {
            if (new UsersM().GetCurrentUserPermissions().EditPermissionForVMS == true)
            {
                // Edit acts on the grid's selected row, so when no row is selected, for example
                // after the first-column click cleared it, the error dialog is shown instead.
                VMS clist = (VMS)ListViewDetails.SelectedItem;
                if (clist != null)
                {
                    ListViewDetails.UnselectAll();
                    VMSSettingWindow aF = new VMSSettingWindow(Convert.ToInt32(clist.ID));
                    aF.ShowDialog();
                    LoadAllContacts(CurrentPage, this._SearchBox.Text);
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
