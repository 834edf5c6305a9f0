/*
 * Lists order types one page at a time in a grid, with paging, search, add and edit dialogs and
 * deletion of checked rows. LoadAllRecords is the one path every handler uses to refresh: it reads
 * the page size, recomputes the page count, fetches the requested page and writes the status text.
 * CurrentPage, TotalPages and clist carry state between handlers. Paging moves CurrentPage within
 * TotalPages, while the select-all, row checkbox and delete handlers work on the IsSelected flags
 * in clist. Add, edit and delete each first check the matching permission of the current user.
 */
using POS.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace POS.Views
{
    /// <summary>
    /// Interaction logic for OrderTypes.xaml
    /// </summary>
    public partial class OrderTypes : UserControl
    {
        /// <summary>
        /// One-based page shown. Handlers set it before loading, and LoadAllRecords never updates
        /// it from its argument.
        /// </summary>
        private int CurrentPage = 1;
        /// <summary>
        /// TotalPages is a rounded-up page count held as a double. RecordsToLoad is the page size
        /// taken from the records-per-page box.
        /// </summary>
        private double TotalPages; private int RecordsToLoad;
        /// <summary>
        /// Order types on the current page; their IsSelected flags drive select-all and multi-row
        /// delete.
        /// </summary>
        private List<OrderType> clist = new List<OrderType>();
        public OrderTypes()
        {
            InitializeComponent();
            //Load Page
            RecordsPerPage.ItemsSource = new ListsForCb().RecordsPerPageDefaultList();
            // Selecting index 0 first gives SelectedValue a value; with nothing selected it is
            // null and the ToString call would throw.
            RecordsPerPage.SelectedIndex = 0;
            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
            // The first load shows page 1 with an empty search.
            LoadAllRecords(1, "");
        }

        private void LoadAllRecords(int currentPage, string SearchParameter)
        {
            //Free The List
            ListViewPaymentMethodDetails.ItemsSource = null;
            // The old list is discarded, so the delete button and select-all checkbox are reset
            // and do not keep marks from it.
            clist = null;
            _multiRecordDelete.IsEnabled = false;
            _delAllRecords.IsChecked = false;
           
            //1. Get Total Pages
            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
            // The count and the page fetch get the same search text and the same null argument, so
            // the page count matches the records being paged. With 45 matches at 20 per page, 2.25
            // rounds up to 3 pages.
            TotalPages = Math.Ceiling(new OrderTypesM().GetTotalNumberOfRecords(SearchParameter, null) / Convert.ToDouble(RecordsPerPage.SelectedValue.ToString()));

            //2. Get Record
            clist = new OrderTypesM().AllRecords(currentPage, RecordsToLoad, SearchParameter, null);
            ListViewPaymentMethodDetails.ItemsSource = clist;
            // With no matches this reads "1 of 0 Pages", because TotalPages is 0 while the page
            // shown is 1.
            CurrentAndTotalPagesStatus.Text = currentPage.ToString() + " of " + TotalPages.ToString() + " Pages";

        }
        private void ListViewOrderTypeDetails_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var curItem = (OrderType)ListViewPaymentMethodDetails.SelectedItem;
            if (curItem != null)
            {
                // Clicking a row in the first displayed column drops the selection rather than
                // keeping the row selected.
                if (ListViewPaymentMethodDetails.CurrentCell.Column.DisplayIndex == 0)
                {
                    ListViewPaymentMethodDetails.UnselectAll();
                    return;
                }
            }
        }

        private void PaginationPreviousBtn_Click(object sender, RoutedEventArgs e)
        {
            // Page 1 is the lower bound, so Previous does nothing there.
            if (CurrentPage != 1)
            {
                CurrentPage--;
                LoadAllRecords(CurrentPage, _SearchBox.Text);
            }
        }

        private void PaginationFirstBtn_Click(object sender, RoutedEventArgs e)
        {
            CurrentPage = 1;
            LoadAllRecords(CurrentPage, _SearchBox.Text);
        }

        private void PaginationLastBtn_Click(object sender, RoutedEventArgs e)
        {
            // TotalPages is already whole, so the conversion does not round. Math.Max keeps the
            // page at 1 when nothing matches.
            CurrentPage = Math.Max(1, Convert.ToInt32(TotalPages));
            LoadAllRecords(CurrentPage, _SearchBox.Text);
        }

        private void PaginationNexttBtn_Click(object sender, RoutedEventArgs e)
        {
            // The int page is compared with the double total. On the last page, or when there are
            // 0 pages and the page is still 1, no further page is loaded.
            if (CurrentPage != TotalPages)
            {
                if (CurrentPage < TotalPages)
                {
                    CurrentPage++;
                    LoadAllRecords(CurrentPage, _SearchBox.Text);
                }
            }
        }

        private void _multiRecordDelete_Click(object sender, RoutedEventArgs e)
        {
            // Without delete permission no record is touched and only the access error dialog is
            // shown.
            if (new UsersM().GetCurrentUserPermissions().DeletePermissionForOrderType)
            {
                if (clist.Count(s => s.IsSelected == true) > 0)
                {
                    // Each checked order type is deleted by its ID in a separate call. The loop
                    // does not change clist, and the reload afterwards replaces it.
                    foreach (var orderType in clist)
                    {
                        if (orderType.IsSelected)
                        {
                            new OrderTypesM().Delete(Convert.ToInt32(orderType.ID));
                        }
                    }
                    _multiRecordDelete.IsEnabled = false;
                    // Reloads the same page number with the search text still applied.
                    LoadAllRecords(CurrentPage, _SearchBox.Text);
                }
            }
            else
            {
                DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "Dashboard");
            }
        }

        private void _refreshDataGrid_Click(object sender, RoutedEventArgs e)
        {
            // Refresh keeps the page number but drops the search filter, even if the search box
            // has text.
            LoadAllRecords(CurrentPage, "");
        }

        private void _addRecord_Click(object sender, RoutedEventArgs e)
        {
            if (new UsersM().GetCurrentUserPermissions().AddPermissionForOrderType)
            {
                // 0 is passed as the ID for a new order type; editing passes the selected record's
                // ID.
                OrderTypeWindow _nr = new OrderTypeWindow(0);
                _nr.ShowDialog();
                // The modal dialog must close before this reload runs.
                LoadAllRecords(CurrentPage, _SearchBox.Text);
            }
            else
            {
                DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "Dashboard");
            }
        }

        private void _searchRecords_Click(object sender, RoutedEventArgs e)
        {
            // Searching restarts at page 1, because the previous page number may be beyond the
            // filtered result count.
            CurrentPage = 1;
            LoadAllRecords(CurrentPage, _SearchBox.Text);
        }

        private void _delAllRecords_Click(object sender, RoutedEventArgs e)
        {
            // With no rows on the page, toggling select-all has no effect.
            if (clist.Count > 0)
            {
                if (_delAllRecords.IsChecked == true)
                {
                    clist.ForEach(s => s.IsSelected = true);
                    // Refresh re-reads the rows so the grid shows the changed IsSelected values.
                    ListViewPaymentMethodDetails.Items.Refresh();
                }
                else
                {
                    clist.ForEach(s => s.IsSelected = false);
                    ListViewPaymentMethodDetails.Items.Refresh();
                }
                if (clist.Count(s => s.IsSelected == true) > 0)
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

            // Handles a single row's checkbox: the delete button is enabled when any row on the
            // page is checked and disabled when none is.
            if (clist.Count(s => s.IsSelected == true) > 0)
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
            if (new UsersM().GetCurrentUserPermissions().EditPermissionForOrderType)
            {
                OrderType SelectedRecord = (OrderType)ListViewPaymentMethodDetails.SelectedItem;
                if (SelectedRecord != null)
                {
                    // Clears the selection, then opens the edit window with the record's ID
                    // converted to int.
                    ListViewPaymentMethodDetails.UnselectAll();
                    OrderTypeWindow _nr = new OrderTypeWindow(Convert.ToInt32(SelectedRecord.ID));
                    _nr.ShowDialog();
                    LoadAllRecords(CurrentPage, _SearchBox.Text);
                }
                else
                {
                    // Shown when edit is pressed with no row selected.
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
