/*
 * Lists currencies from CurrenciesM one page at a time in ListViewDetails, with the page size
 * taken from the RecordsPerPage combo box. CurrentPage and TotalPages hold the paging state, and
 * clist holds the rows of the shown page. The IsSelected flags on those rows drive the
 * multi-delete button. Every change goes back through LoadAllContacts, which reloads the page and
 * resets the selection controls. Add, edit and delete first check the current user's currency
 * permissions and show an error dialog when they are missing.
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
    /// Interaction logic for Currencies.xaml
    /// </summary>
    public partial class Currencies : UserControl
    {
        public Currencies()
        {
            InitializeComponent();
            InitializeComponent();
            // LoadAllContacts reads RecordsPerPage.SelectedValue, so a selection must exist before
            // the first load.
            RecordsPerPage.ItemsSource = new ListsForCb().RecordsPerPageDefaultList();
            RecordsPerPage.SelectedIndex = 0;
            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
            LoadAllContacts(1, "");
        }
        /// <summary>
        /// Page numbers start at 1.
        /// </summary>
        int CurrentPage = 1;
        /// <summary>
        /// Stored as a double because it comes from Math.Ceiling.
        /// </summary>
        double TotalPages;
        int RecordsToLoad;
        List<Currency> clist = new List<Currency>();

        /// <summary>
        /// Reloads the grid and resets the delete button and the select-all box, because the
        /// freshly loaded rows start without the old selection flags. Example for TotalPages: 23
        /// records at 10 per page gives Ceiling(2.3) = 3. With 0 records it is 0, so the status
        /// reads "1 of 0 Pages".
        /// </summary>
        private void LoadAllContacts(int currentPage, string SearchParameter)
        {
            ListViewDetails.ItemsSource = null;
            clist = null;
            _multiRecordDelete.IsEnabled = false;
            _delAllRecords.IsChecked = false;
            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
            TotalPages = Math.Ceiling(new CurrenciesM().GetTotalNumberOfRecords(SearchParameter) / Convert.ToDouble(RecordsPerPage.SelectedValue.ToString()));
            clist = new CurrenciesM().AllRecords(currentPage, RecordsToLoad, SearchParameter);
            ListViewDetails.ItemsSource = clist;
            CurrentAndTotalPagesStatus.Text = currentPage.ToString() + " of " + TotalPages.ToString() + " Pages";
        }

        private void ListViewEmployeeDetails_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A selection that lands in the first displayed column is undone at once, so clicks in
            // that column never leave a row selected.
            if ((Currency)ListViewDetails.SelectedItem != null)
            {
                if (ListViewDetails.CurrentCell.Column.DisplayIndex == 0)
                {
                    ListViewDetails.UnselectAll();
                }
            }
        }

        private void PaginationPreviousBtn_Click(object sender, RoutedEventArgs e)
        {
            // Stops at page 1, so the page number never drops below it.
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
            // TotalPages is 0 when nothing matches. Math.Max keeps the page at 1 in that case.
            CurrentPage = Math.Max(1, (int)TotalPages);
            LoadAllContacts(CurrentPage, _SearchBox.Text);
        }

        private void PaginationNexttBtn_Click(object sender, RoutedEventArgs e)
        {
            // Moves forward only while the page is below TotalPages. For example, page 3 of 3
            // stays put.
            if (CurrentPage != TotalPages && CurrentPage < TotalPages)
            {
                CurrentPage++;
                LoadAllContacts(CurrentPage, _SearchBox.Text);
            }
        }

        private void _multiRecordDelete_Click(object sender, RoutedEventArgs e)
        {
            if (new UsersM().GetCurrentUserPermissions().DeletePermissionForCurrency)
            {
                // Does nothing when no row is ticked. Otherwise each ticked row is deleted by its
                // ID, one call per row, and then the same page is reloaded.
                if (clist.Count(s => s.IsSelected) > 0)
                {
                    foreach (Currency s in clist)
                    {
                        if (s.IsSelected == true)
                        {
                            new CurrenciesM().Delete(Convert.ToInt32(s.ID));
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
            // Reloads without a search filter but leaves the search box text as it is. The paging
            // buttons will use that text again.
            LoadAllContacts(CurrentPage, "");
        }

        private void _addRecord_Click(object sender, RoutedEventArgs e)
        {
            if (new UsersM().GetCurrentUserPermissions().AddPermissionForCurrency)
            {
                CurrencyWindow currencyWindow = new CurrencyWindow(0);
                // ShowDialog blocks until the window closes, so the reload after it picks up any
                // record it added.
                currencyWindow.ShowDialog();
                LoadAllContacts(CurrentPage, _SearchBox.Text);
            }
            else
                DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "Dashboard");
        }

        private void _searchRecords_Click(object sender, RoutedEventArgs e)
        {
            // A new search starts at page 1, because the filtered results may have fewer pages.
            CurrentPage = 1;
            LoadAllContacts(CurrentPage, _SearchBox.Text);
        }

        private void _delAllRecords_Click(object sender, RoutedEventArgs e)
        {
            if (clist.Count > 0)
            {
                if (_delAllRecords.IsChecked == true)
                {
                    // The flags are set on the data objects, and Items.Refresh makes the grid
                    // redraw the rows with their new values.
                    clist.ForEach(s => s.IsSelected = true);
                    ListViewDetails.Items.Refresh();
                }
                else
                {
                    clist.ForEach(s => s.IsSelected = false);
                    ListViewDetails.Items.Refresh();
                }
                // The delete button is enabled only while at least one row on the page is ticked.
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
            // Runs when a single row is ticked or unticked and applies the same enable rule as
            // select-all.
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
            if (new UsersM().GetCurrentUserPermissions().EditPermissionForCurrency)
            {
                Currency cust = (Currency)ListViewDetails.SelectedItem;
                if (cust != null)
                {
                    // The selection is cleared before the dialog opens. After the dialog closes,
                    // the page is reloaded so any edits appear.
                    ListViewDetails.UnselectAll();
                    CurrencyWindow currencyWindow = new CurrencyWindow(Convert.ToInt32(cust.ID));
                    currencyWindow.ShowDialog();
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
