/*
 * Shows premises records one page at a time in a grid, with search, paging, multi-row delete, add
 * and edit. LoadAll is the single reload path: each handler sets CurrentPage or reads the search
 * box, then calls it to rebuild clist, TotalPages and the status text from the model. The
 * check-box handlers only flip IsSelected on rows in clist and keep the bulk-delete button enabled
 * exactly while at least one row is flagged. Add, edit and delete first ask the current user's
 * permissions and show an access error dialog when the right is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace POS.Views
{
    /// <summary>
    /// Interaction logic for Premises.xaml
    /// </summary>
    public partial class Premises
    {
        #region Global

        /// <summary>
        /// Page count from the last load, a double because it comes from Math.Ceiling; it is 0 when
        /// no record matches.
        /// </summary>
        private double TotalPages;
        /// <summary>
        /// One-based page shown in the grid; handlers change it before calling LoadAll.
        /// </summary>
        private int CurrentPage = 1;
        private int RecordsToLoad;
        /// <summary>
        /// Rows of the page now displayed; the IsSelected flags on these objects decide what the
        /// bulk delete removes.
        /// </summary>
        private List<Model.Premise> clist = new List<Model.Premise>();

        #endregion Global

        #region Constructor

        public Premises()
        {
            InitializeComponent();
            RecordsPerPage.ItemsSource = new Model.ListsForCb().RecordsPerPageDefaultList();
            // A page size has to be selected before the first load, because LoadAll calls
            // SelectedValue.ToString() and that needs a selection.
            RecordsPerPage.SelectedIndex = 0;
            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
            LoadAll(1, "");
        }

        #endregion Constructor

        #region Function

        private void LoadAll(int currentPage, string SearchParameter)
        {
            #region Grab

            // Detaching the grid and resetting the select-all box and delete button first means a
            // new page never starts with selections carried over from the old one.
            ListViewDetails.ItemsSource = null;
            clist = null;
            _multiRecordDelete.IsEnabled = false;
            _delAllRecords.IsChecked = false;

            #endregion Grab

            #region Load all

            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
            // Matching count divided by page size, rounded up: 45 records at 20 per page gives 45
            // / 20 = 2.25, so 3 pages; 0 records gives 0 pages.
            TotalPages = Math.Ceiling(new Model.PremisesM().GetTotalNumberOfRecords(SearchParameter) / Convert.ToDouble(RecordsPerPage.SelectedValue.ToString()));
            clist = new Model.PremisesM().AllRecords(currentPage, RecordsToLoad, SearchParameter);
            ListViewDetails.ItemsSource = clist;

            #endregion Load all

            // Produces text such as "2 of 3 Pages"; with no matches it reads "1 of 0 Pages".
            CurrentAndTotalPagesStatus.Text = currentPage.ToString() + " of " + TotalPages.ToString() + " Pages";
        }

        #endregion Function

        #region UIEvents

        private void ListViewEmployeeDetails_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var item = (Model.Premise)ListViewDetails.SelectedItem;
            if (item != null)
            {
                // A selection made from the first column is cleared at once instead of opening the
                // detail panel; UnselectAll raises this event again with no selected item, which
                // the null check above ignores.
                if (ListViewDetails.CurrentCell.Column.DisplayIndex == 0)
                {
                    ListViewDetails.UnselectAll();
                    return;
                }
                var mw = Window.GetWindow(this) as DashboardWindow;
                // Widens the dashboard's second grid column to 250 pixels to make room for the
                // single-record panel.
                mw.GridMain.ColumnDefinitions[1].Width = new GridLength(250, GridUnitType.Pixel);
                SinglePremiseRecord ed = new SinglePremiseRecord();
                mw.MultiUsersControlsLoader1.DataContext = ed;
                // The record ID is set only after the panel has become the loader's DataContext.
                ed.RecordId = Convert.ToInt32(item.ID);
            }
        }

        private void PaginationPreviousBtn_Click(object sender, RoutedEventArgs e)
        {
            // On page 1 the click does nothing.
            if (CurrentPage != 1)
            {
                CurrentPage--;
                LoadAll(CurrentPage, _SearchBox.Text);
            }
        }

        private void PaginationFirstBtn_Click(object sender, RoutedEventArgs e)
        {
            CurrentPage = 1;
            LoadAll(CurrentPage, _SearchBox.Text);
        }

        private void PaginationLastBtn_Click(object sender, RoutedEventArgs e)
        {
            // Max keeps the page at 1 when TotalPages is 0, so an empty result is never loaded as
            // page 0.
            CurrentPage = Math.Max(1, (int)TotalPages);
            LoadAll(CurrentPage, _SearchBox.Text);
        }

        private void PaginationNexttBtn_Click(object sender, RoutedEventArgs e)
        {
            // Moves forward only while below the page count, so page 3 of 3 stays on page 3.
            if (CurrentPage != TotalPages && CurrentPage < TotalPages)
            {
                CurrentPage++;
                LoadAll(CurrentPage, _SearchBox.Text);
            }
        }

        private void _multiRecordDelete_Click(object sender, RoutedEventArgs e)
        {
            if (new Model.UsersM().GetCurrentUserPermissions().DeletePermissionForPremises)
            {
                if (clist.Where(s => s.IsSelected == true).ToList().Count() > 0)
                {
                    foreach (var record in clist)
                    {
                        // Each flagged row is deleted by its own call, in list order.
                        if (record.IsSelected == true) { new Model.PremisesM().Delete(Convert.ToInt32(record.ID)); }
                    }
                    _multiRecordDelete.IsEnabled = false;
                    // Reloads the same page with the current search so the deleted rows disappear
                    // and the selection state resets.
                    LoadAll(CurrentPage, _SearchBox.Text);
                }
            }
            else
            {
                Model.DialogBox.ShowMDDialogBox("Error Message", new Model.CommonUE().accessErrorMsg, "Dashboard");
            }
        }

        private void _refreshDataGrid_Click(object sender, RoutedEventArgs e)
        {
            // Reloads the current page with an empty filter, whatever the search box holds.
            LoadAll(CurrentPage, "");
        }

        private void _addRecord_Click(object sender, RoutedEventArgs e)
        {
            if (new Model.UsersM().GetCurrentUserPermissions().AddPermissionForPremises)
            {
                // Opened with 0 where editing passes the record's ID; ShowDialog blocks until the
                // window closes, so the reload below sees its changes.
                PremisesWindow pw = new PremisesWindow(0);
                pw.ShowDialog();
                LoadAll(CurrentPage, _SearchBox.Text);
            }
            else
            {
                Model.DialogBox.ShowMDDialogBox("Error Message", new Model.CommonUE().accessErrorMsg, "Dashboard");
            }
        }

        private void _searchRecords_Click(object sender, RoutedEventArgs e)
        {
            // Search goes back to page 1 because the filtered result may have fewer pages than the
            // current page number.
            CurrentPage = 1;
            LoadAll(CurrentPage, _SearchBox.Text);
        }

        private void _delAllRecords_Click(object sender, RoutedEventArgs e)
        {
            // With no rows on the page the click changes nothing.
            if (clist.Count > 0)
            {
                if (_delAllRecords.IsChecked == true)
                {
                    clist.ForEach(s => { s.IsSelected = true; });
                    // Refresh redraws the rows so their check boxes show the new IsSelected
                    // values.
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
        /// Runs when a single row's check box is clicked and re-evaluates the bulk-delete button
        /// from every flag in clist.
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
            if (new Model.UsersM().GetCurrentUserPermissions().EditPermissionForPremises)
            {
                var item = (Model.Premise)ListViewDetails.SelectedItem;
                if (item != null)
                {
                    // The item is already held in a local, so clearing the selection before the
                    // dialog does not lose it.
                    ListViewDetails.UnselectAll();
                    PremisesWindow rw = new PremisesWindow(Convert.ToInt32(item.ID));
                    rw.ShowDialog();
                    // The reload after the modal dialog closes shows any edits made there.
                    LoadAll(CurrentPage, _SearchBox.Text);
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

        #endregion UIEvents
    }
}
