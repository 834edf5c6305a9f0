/*
 * Shows users in a paged, searchable grid where the operator can add, edit and bulk-delete them,
 * each action gated by the current user's permissions from UsersM. Every handler sets CurrentPage
 * and calls LoadAllRecords, which re-queries the count and the requested page and rebinds the
 * grid. The clist field holds the rows on screen, and their IsSelected flags decide which records
 * the delete button removes and whether it is enabled.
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
    /// Interaction logic for Users.xaml
    /// </summary>
    public partial class Users : UserControl
    {
        private Double TotalPages;
        private int RecordsToLoad;
        /// <summary>
        /// One-based page number shared by all navigation handlers; the constructor loads page 1
        /// directly, matching this start value.
        /// </summary>
        private int CurrentPage = 1;
        List<User> clist = new List<User>();
        public Users()
        {
            InitializeComponent();

            // Selecting index 0 gives SelectedValue a value before it is parsed as the page size
            // below and in every later load.
            this.RecordsPerPage.ItemsSource = new ListsForCb().RecordsPerPageDefaultList();
            this.RecordsPerPage.SelectedIndex = 0;
            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
            LoadAllRecords(1, "");
        }    
        /// <summary>
        /// Clears the binding and resets the bulk-delete controls so they fit the new rows, then
        /// counts matching records with the same search text so the page total reflects the filter.
        /// Example: 45 matches at 10 per page gives 4.5, ceiling 5 pages. With no matches the total
        /// is 0 and the status reads "1 of 0 Pages".
        /// </summary>
        private void LoadAllRecords(int currentPage, String SearchParameter)
        {
            ListViewDetails.ItemsSource = null;
            clist = null;
            this._multiRecordDelete.IsEnabled = false;
            this._delAllRecords.IsChecked = false;
            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
            TotalPages = Math.Ceiling(new UsersM().GetTotalNumberOfRecords(SearchParameter) / Convert.ToDouble(RecordsPerPage.SelectedValue.ToString()));
            clist = new UsersM().AllRecords(currentPage, RecordsToLoad, SearchParameter);
            ListViewDetails.ItemsSource = clist;

            CurrentAndTotalPagesStatus.Text = currentPage.ToString() + " of " + TotalPages.ToString() + " Pages";
        }

        /// <summary>
        /// A selection made from a cell in the first displayed column is undone at once, so
        /// clicking there leaves no row selected.
        /// </summary>
        private void ListViewEmployeeDetails_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if ((User)this.ListViewDetails.SelectedItem != null)
            {
                if (this.ListViewDetails.CurrentCell.Column.DisplayIndex == 0)
                {
                    this.ListViewDetails.UnselectAll();
                }
            }
        }       
        private void PaginationPreviousBtn_Click(object sender, RoutedEventArgs e)
        {
            if(CurrentPage!= 1)
            {
                CurrentPage--;
                LoadAllRecords(CurrentPage,this._SearchBox.Text);
            }            
        }

        private void PaginationFirstBtn_Click(object sender, RoutedEventArgs e)
        {
            CurrentPage = 1;
            LoadAllRecords(CurrentPage, this._SearchBox.Text);
        }
        private void PaginationLastBtn_Click(object sender, RoutedEventArgs e)
        {
            // TotalPages is already whole, so the cast loses nothing; Math.Max keeps the page at 1
            // when there are no matches and TotalPages is 0.
            CurrentPage = Math.Max(1, (int)TotalPages);
            LoadAllRecords(CurrentPage, this._SearchBox.Text);
        }
        private void PaginationNexttBtn_Click(object sender, RoutedEventArgs e)
        {
            // Advances only while below the last page, so with TotalPages 0 or on the last page
            // nothing happens.
            if (CurrentPage != TotalPages && CurrentPage<TotalPages)
            {             
                CurrentPage +=1;
                LoadAllRecords(CurrentPage, this._SearchBox.Text);
            }
        }
        private void _multiRecordDelete_Click(object sender, RoutedEventArgs e)
        {
            if (new UsersM().GetCurrentUserPermissions().DeletePermissionForUser == true)
            {
                // Deletes each checked row of the current page with its own model call, then
                // reloads the same page; with nothing checked the click does nothing.
                if (clist.Count(s => s.IsSelected == true) > 0)
                {
                    foreach (User c in clist)
                    {
                        if (c.IsSelected == true)
                        {
                            new UsersM().Delete(Convert.ToInt32(c.ID));
                        }
                    }
                    this._multiRecordDelete.IsEnabled = false;
                    LoadAllRecords(CurrentPage, this._SearchBox.Text);
                }
            }
            else
            {
                DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "Dashboard");
            }
        }
        private void _refreshDataGrid_Click(object sender, RoutedEventArgs e)
        {
            // Reloads the current page with an empty search, so the filter is dropped even though
            // the search box keeps its text.
            LoadAllRecords(CurrentPage, "");
        }
        private void _addRecord_Click(object sender, RoutedEventArgs e)
        {
            if (new UsersM().GetCurrentUserPermissions().AddPermissionForUser == true)
            {
                // Id 0 opens the window for a new record; the grid reloads only after the modal
                // dialog closes.
                UserWindow aF = new UserWindow(0);
                aF.ShowDialog();
                LoadAllRecords(CurrentPage, this._SearchBox.Text);
            }
            else
            {
                DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "Dashboard");
            }
        }
        private void _searchRecords_Click(object sender, RoutedEventArgs e)
        {
            // A new search restarts at page 1 because the old page number may exceed the filtered
            // page count.
            CurrentPage = 1;
            LoadAllRecords(CurrentPage, this._SearchBox.Text);
        }
        private void _delAllRecords_Click(object sender, RoutedEventArgs e)
        {
            // On an empty page nothing changes. Otherwise every row's flag is set to match the
            // select-all box, Items.Refresh makes the grid show the new flags, and the delete
            // button is enabled only if a row ended up checked.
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
            // Runs when a single row's checkbox is clicked and re-counts checked rows to enable or
            // disable bulk delete.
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
            if (new UsersM().GetCurrentUserPermissions().EditPermissionForUser == true)
            {
                // The button's Tag carries the record id and the record is re-read from the model;
                // this local shadows the clist field.
                User clist = new UsersM().SelectSingleRecord(Convert.ToInt32((sender as Button).Tag));
                if (clist != null)
                {
                    ListViewDetails.UnselectAll();
                    UserWindow aF = new UserWindow(Convert.ToInt32(clist.ID));
                    aF.ShowDialog();
                    LoadAllRecords(CurrentPage, this._SearchBox.Text);

                    // If the edited record is the logged-in user, whose id is kept in the
                    // application properties, the dashboard re-checks component permissions so
                    // changes to that user's own rights take effect.
                    if (Application.Current.Properties["UserId"].ToString().Equals(clist.ID))
                    {
                        (Window.GetWindow(this) as DashboardWindow).CheckAllComponentsPermissions();
                    }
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
