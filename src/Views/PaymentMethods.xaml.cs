/*
 * Lists payment methods one page at a time in a data grid and lets the user search, page through,
 * add, edit and bulk-delete them. All handlers funnel into LoadAllContacts, which takes the page
 * size from RecordsPerPage, gets the matching count and one page of rows from PaymentMethodsM, and
 * rebinds ListViewPaymentMethodDetails. The handlers share CurrentPage, TotalPages and clist:
 * paging buttons step CurrentPage within the TotalPages found by the last load, and the tick
 * handlers set IsSelected on the page's rows in clist. Adding, editing and deleting each check the
 * matching payment-method permission of the current user first and otherwise show an error dialog.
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
    /// Interaction logic for PaymentMethods.xaml
    /// </summary>
    public partial class PaymentMethods : UserControl
    {
        //For handling table pagination
        private int CurrentPage = 1;

        /// <summary>
        /// Page count from the latest load, a double because it is produced by Math.Ceiling.
        /// </summary>
        double TotalPages;
        /// <summary>
        /// Rows per page, re-parsed from the RecordsPerPage selection at each load.
        /// </summary>
        int RecordsToLoad;
        /// <summary>
        /// Payment methods on the visible page only; bulk delete acts on those with IsSelected set.
        /// </summary>
        List<PaymentMethod> clist = new List<PaymentMethod>();
        public PaymentMethods()
        {
            InitializeComponent();
            // Binding the list and selecting its first entry must happen before loading, since
            // LoadAllContacts converts RecordsPerPage.SelectedValue and calling ToString on a null
            // selection throws.
            RecordsPerPage.ItemsSource = new ListsForCb().RecordsPerPageDefaultList();
            RecordsPerPage.SelectedIndex = 0;
            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
            // First load: page one, empty search.
            LoadAllContacts(1, "");
        }

        /// <summary>
        /// Replaces the grid contents with one page of matching payment methods and resets the
        /// header tick and bulk-delete button, as new rows come in unticked.
        /// </summary>
        private void LoadAllContacts(int currentPage, string SearchParameter)
        {

            ListViewPaymentMethodDetails.ItemsSource = null;
            clist = null;
            _multiRecordDelete.IsEnabled = false;
            _delAllRecords.IsChecked = false;
            //Calculate Total Pages
            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
            // The second argument is null both here and in AllRecords, so the count and the
            // fetched page use the same filter. Example: 7 matches at 5 per page gives 7 / 5 =
            // 1.4, rounded up to 2 pages.
            TotalPages = Math.Ceiling(new PaymentMethodsM().GetTotalNumberOfRecords(SearchParameter, null) / Convert.ToDouble(RecordsPerPage.SelectedValue.ToString()));
           
            //Fetch the Records
            clist = new PaymentMethodsM().AllRecords(currentPage, RecordsToLoad, SearchParameter, null);
            ListViewPaymentMethodDetails.ItemsSource = clist;
            CurrentAndTotalPagesStatus.Text = currentPage + " of " + TotalPages + " Pages";
        }
        /// <summary>
        /// When the current cell is in the first column the row is unselected, so clicks there do
        /// not leave a row selected for editing.
        /// </summary>
        private void ListViewPaymentMethodDetails_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PaymentMethod userModel = (PaymentMethod)ListViewPaymentMethodDetails.SelectedItem;
            if (userModel != null)
            {
                if (ListViewPaymentMethodDetails.CurrentCell.Column.DisplayIndex == 0)
                {
                    ListViewPaymentMethodDetails.UnselectAll();
                }
            }
        }

        private void PaginationPreviousBtn_Click(object sender, RoutedEventArgs e)
        {
            // Page one is the floor; the current search text is kept while moving back.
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
            // With no records TotalPages is 0, and Math.Max turns that into page one.
            CurrentPage = Math.Max(1, (int)TotalPages);
            LoadAllContacts(CurrentPage, this._SearchBox.Text);
        }

        /// <summary>
        /// Advances only when CurrentPage is less than TotalPages: with 2 pages, page 1 moves to 2
        /// and page 2 does not move.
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
            // Requires the payment-method delete permission; otherwise an error dialog appears and
            // no record is touched.
            if (new UsersM().GetCurrentUserPermissions().DeletePermissionForPaymentMethod)
            {

                int count = clist.Count(s => s.IsSelected);
                // With no ticked rows the click does nothing.
                if (count > 0)
                {
                    foreach (var item in clist)
                    {
                        if (item.IsSelected)
                        {
                            // One delete call per ticked row of the visible page, by the row's ID.
                            new PaymentMethodsM().Delete(Convert.ToInt32(item.ID));
                        }
                    } _multiRecordDelete.IsEnabled = false;
                    // Reloading the current page with the current search drops the deleted rows
                    // and clears the bulk controls.
                    LoadAllContacts(CurrentPage, this._SearchBox.Text);
                }
            }
            else
            { DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "Dashboard"); }
        }

        private void _refreshDataGrid_Click(object sender, RoutedEventArgs e)
        {
            // Reloads the current page number with an empty search, whatever the search box holds.
            LoadAllContacts(CurrentPage, "");
        }

        private void _addRecord_Click(object sender, RoutedEventArgs e)
        {
            if (new UsersM().GetCurrentUserPermissions().AddPermissionForPaymentMethod)
            {
                // Passing 0 opens the window for a new payment method; ShowDialog waits for it to
                // close before the grid reloads.
                PaymentMethodWindow pw = new PaymentMethodWindow(0);
                pw.ShowDialog();
                LoadAllContacts(CurrentPage, this._SearchBox.Text);
            }
            else
            { DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "Dashboard"); }
        }

        private void _searchRecords_Click(object sender, RoutedEventArgs e)
        {
            // Searching resets to page one because the previous page number may be past the end of
            // the new results.
            CurrentPage = 1;
            LoadAllContacts(CurrentPage, this._SearchBox.Text);
        }

        /// <summary>
        /// Header checkbox: sets IsSelected on every row of the visible page to match its tick,
        /// then enables bulk delete when at least one row is ticked.
        /// </summary>
        private void _delAllRecords_Click(object sender, RoutedEventArgs e)
        {
            // With an empty page nothing changes.
            if (clist.Count > 0)
            {
                if (_delAllRecords.IsChecked == true)
                {
                    clist.ForEach(s => s.IsSelected = true);
                    // Items.Refresh re-renders the rows so the changed IsSelected values appear.
                    ListViewPaymentMethodDetails.Items.Refresh();
                }
                else
                {
                    clist.ForEach(s => s.IsSelected = false);
                    ListViewPaymentMethodDetails.Items.Refresh();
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
        /// Counts the rows in clist with IsSelected set and enables bulk delete only while that
        /// count is above zero.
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
            if (new UsersM().GetCurrentUserPermissions().EditPermissionForPaymentMethod)
            {
                // Uses the grid's selected row; if none is selected, as after a first-column
                // click, an error dialog is shown.
                PaymentMethod cm = (PaymentMethod)ListViewPaymentMethodDetails.SelectedItem;
                if (cm != null)
                {
                    ListViewPaymentMethodDetails.UnselectAll();
                    // Opens the window on the selected record's ID; the page reloads with the
                    // current search once the modal window closes.
                    PaymentMethodWindow npw = new PaymentMethodWindow(Convert.ToInt32(cm.ID));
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
