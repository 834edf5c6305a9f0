/*
 * Shows stored shifts one page at a time in a grid, with paging, search, checkbox bulk delete, and
 * add and edit dialogs. Every path ends in LoadAll, which rebuilds the page from Model.ShiftsM
 * using the requested page number, the page size chosen in RecordsPerPage and the search text.
 * LoadAll also recomputes the page count and resets the bulk-delete state. The paging handlers
 * only move CurrentPage within 1 to TotalPages before reloading. Add, edit and delete first check
 * the current user's shift permissions and show an access error when they are missing.
 */
namespace POS.Views
{
    #region REFERENCES..
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    #endregion

    public partial class Shifts : UserControl
    {
        /// <summary>
        /// Page count from the most recent LoadAll, kept as a double because it comes from
        /// Math.Ceiling; the Next and Last handlers read it.
        /// </summary>
        private double TotalPages;
        private int RecordsToLoad;
        private int CurrentPage = 1;
        /// <summary>
        /// Shifts on the page currently shown; the checkbox handlers read and set their IsSelected
        /// flags, and LoadAll replaces the list on every reload.
        /// </summary>
        private List<Model.Shift> clist = new List<Model.Shift>();
        public Shifts()
        {
            InitializeComponent();
            // The constructor must fill RecordsPerPage and select an entry before LoadAll runs,
            // because LoadAll reads SelectedValue to get the page size.
            this.DataContext = new Model.Setting();
            RecordsPerPage.ItemsSource = new Model.ListsForCb().RecordsPerPageDefaultList();
            RecordsPerPage.SelectedIndex = 0;
            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
            LoadAll(1,"");
        }

        /// <summary>
        /// Rebuilds the grid for one page and filter, and clears the select-all box and bulk-delete
        /// button because the old row selections belong to the list being replaced.
        /// </summary>
        private void LoadAll(int currentPage,string SearchParameter)
        {
            ListViewDetails.ItemsSource = null;
            clist = null;
            _multiRecordDelete.IsEnabled = false;
            _delAllRecords.IsChecked = false;
            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
            // Rounds up so a partial last page counts, for example 23 matching records at 10 per
            // page gives 2.3 and so 3 pages; with no matches this gives 0.
            TotalPages = Math.Ceiling(new Model.ShiftsM().GetTotalNumberOfRecords(SearchParameter) / Convert.ToDouble(RecordsPerPage.SelectedValue.ToString()));
            clist = new Model.ShiftsM().AllRecords(currentPage, RecordsToLoad, SearchParameter);
            ListViewDetails.ItemsSource = clist;
            CurrentAndTotalPagesStatus.Text = currentPage.ToString() + " of " + TotalPages.ToString() + " Pages";
        }

        private void ListViewEmployeeDetails_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // When the current cell is in the first displayed column, the row selection is
            // dropped.
            if((Model.Shift)ListViewDetails.SelectedItem!=null)
            {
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
                --CurrentPage;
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
            // The floor of 1 keeps Last on a valid page when TotalPages is 0 because nothing
            // matched.
            CurrentPage = Math.Max(1, (int)TotalPages);
            LoadAll(CurrentPage, _SearchBox.Text);
        }

        private void PaginationNexttBtn_Click(object sender, RoutedEventArgs e)
        {
            // Moves forward only while a later page exists; for example, with 3 pages a click on
            // page 3 is ignored.
            if (CurrentPage != TotalPages && CurrentPage < TotalPages)
            {
                ++CurrentPage;
                LoadAll(CurrentPage, _SearchBox.Text);
            }
        }

        private void _multiRecordDelete_Click(object sender, RoutedEventArgs e)
        {
            if (new Model.UsersM().GetCurrentUserPermissions().DeletePermissionForShift)
            {
                // Only the checked rows on the current page are deleted, one Delete call per shift
                // ID, and the same page is reloaded afterwards.
                if (clist.Where(s => s.IsSelected == true).Count() > 0)
                {
                    foreach (var v in clist)
                    {
                        if (v.IsSelected == true)
                            new Model.ShiftsM().Delete(Convert.ToInt32(v.ID));
                    }
                    _multiRecordDelete.IsEnabled = false;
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
            // Reloads with an empty filter but keeps CurrentPage, so the text in the search box is
            // ignored here.
            LoadAll(CurrentPage,"");
        }

        private void _addRecord_Click(object sender, RoutedEventArgs e)
        {
            if (new Model.UsersM().GetCurrentUserPermissions().AddPermissionForShift)
            {
                // Passes 0 as the ID, where the edit handler passes the selected shift's ID.
                // ShowDialog blocks, so the reload runs only after the window closes.
                ShiftWindow ShiftWindow = new ShiftWindow(0);
                ShiftWindow.ShowDialog();
                LoadAll(CurrentPage, _SearchBox.Text);
            }
            else
            {
                Model.DialogBox.ShowMDDialogBox("Error Message", new Model.CommonUE().accessErrorMsg, "Dashboard");
            }
        }

        private void _searchRecords_Click(object sender, RoutedEventArgs e)
        {
            // Goes back to page 1 because the filtered set can have fewer pages than the current
            // page number.
            CurrentPage = 1;
            LoadAll(CurrentPage, _SearchBox.Text);
        }

        private void _delAllRecords_Click(object sender, RoutedEventArgs e)
        {
            if (clist.Count > 0)
            {
                if (_delAllRecords.IsChecked == true)
                {
                    clist.ForEach(s => s.IsSelected = true);
                    // Refreshing the items makes the grid redraw the checkboxes from the flags
                    // just changed in clist.
                    ListViewDetails.Items.Refresh();
                }
                else
                {
                    clist.ForEach(s => s.IsSelected = false);
                    ListViewDetails.Items.Refresh();
                }

                // The bulk-delete button is enabled only while at least one row is checked.
                if (clist.Where(s => s.IsSelected == true).Count() > 0)
                    _multiRecordDelete.IsEnabled = true;
                else
                    _multiRecordDelete.IsEnabled = false;
            }
        }

        private void _recordMultiDelChecker_Click(object sender, RoutedEventArgs e)
        {
            // Runs when a single row checkbox is clicked, keeping the bulk-delete button enabled
            // only while at least one row is checked.
            if (clist.Where(s => s.IsSelected == true).Count() > 0)
                _multiRecordDelete.IsEnabled = true;
            else
                _multiRecordDelete.IsEnabled = false;
        }

        private void _editSingleRecord_Click(object sender, RoutedEventArgs e)
        {
            if (new Model.UsersM().GetCurrentUserPermissions().EditPermissionForShift)
            {
                Model.Shift Shift = (Model.Shift)ListViewDetails.SelectedItem;
                if (Shift != null)
                {
                    // The selection is cleared before the dialog opens, and the list is reloaded
                    // once it closes so any edits appear.
                    ListViewDetails.UnselectAll();
                    ShiftWindow NewShiftWindow = new ShiftWindow(Convert.ToInt32(Shift.ID));
                    NewShiftWindow.ShowDialog();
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
    }
}
