/*
 * Lists purchase orders a page at a time with a search box, using the same load, paging,
 * permission and bulk delete pattern as the subcategory list. LoadAll is the single point that
 * recomputes the page count, fetches the current page into clist and binds it. Every handler
 * adjusts CurrentPage or the selection, then calls it. Selecting a row outside the first column
 * opens that order's details in the dashboard's side column.
 */
using POS.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace POS.Views
{
    public partial class PurchasedOrders : UserControl
    {

        private int CurrentPage = 1;
        private double TotalPages;
        private int RecordsToLoad;
        /// <summary>
        /// Holds only the current page's orders; select-all and bulk delete act on this list alone.
        /// </summary>
        private List<PurchaseOrder> clist = new List<PurchaseOrder>();
        public PurchasedOrders()
        {
            InitializeComponent();
            RecordsPerPage.ItemsSource = new ListsForCb().RecordsPerPageDefaultList();
            RecordsPerPage.SelectedIndex = 0;
            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
            LoadAll(1, "");
        }
        private void LoadAll(int currentPage, string SearchParameter)
        {
            ListViewDetails.ItemsSource = null;
            clist = null;
            _multiRecordDelete.IsEnabled = false;
            _delAllRecords.IsChecked = false;
            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
            // Same rounding as the subcategory list: 21 orders at 10 per page gives 3 pages.
            TotalPages = Math.Ceiling(new PurchaseOrdersM().GetTotalNumberOfRecords(SearchParameter) / Convert.ToDouble(RecordsPerPage.SelectedValue.ToString()));
            clist = new PurchaseOrdersM().AllRecords(currentPage, RecordsToLoad, SearchParameter);
            ListViewDetails.ItemsSource = clist;

            CurrentAndTotalPagesStatus.Text = currentPage.ToString() + " of " + TotalPages.ToString() + " Pages";
        }

        private void ListViewEmployeeDetails_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var item = (PurchaseOrder)ListViewDetails.SelectedItem;
            if (item != null)
            {
                // A selection made from the first column is undone and opens no details.
                if ((ListViewDetails.CurrentCell.Column.DisplayIndex) == 0)
                {
                    ListViewDetails.UnselectAll();
                    return;
                }

                var mw = Window.GetWindow(this) as DashboardWindow;
                // Widens the dashboard's second column to 410 pixels to make room for the detail
                // panel.
                mw.GridMain.ColumnDefinitions[1].Width = new GridLength(410, GridUnitType.Pixel);

                var c = new SinglePurchaseOrderRecord();
                mw.MultiUsersControlsLoader1.DataContext = c;
                // RecordId is set after the control is already assigned as the DataContext.
                c.RecordId = Convert.ToInt32(item.ID);
            }
        }
        private void PaginationPreviousBtn_Click(object sender, RoutedEventArgs e)
        {

            // Previous stops at page 1.
            if (CurrentPage != 1)
            {
                CurrentPage--;
                this.LoadAll(CurrentPage, _SearchBox.Text);
            }
        }
        private void PaginationFirstBtn_Click(object sender, RoutedEventArgs e)
        {

            CurrentPage = 1;
            this.LoadAll(1, _SearchBox.Text);
        }

        private void PaginationLastBtn_Click(object sender, RoutedEventArgs e)
        {
            // Math.Max keeps the page at 1 when TotalPages is 0.
            CurrentPage = Math.Max(1, Convert.ToInt32(TotalPages));
            this.LoadAll(CurrentPage, _SearchBox.Text);
        }

        private void PaginationNexttBtn_Click(object sender, RoutedEventArgs e)
        {

            // Next moves only while CurrentPage is below TotalPages.
            if (CurrentPage != TotalPages && CurrentPage < TotalPages)
            {
                CurrentPage++;
                this.LoadAll(CurrentPage, _SearchBox.Text);
            }

        }

        private void _multiRecordDelete_Click(object sender, RoutedEventArgs e)
        {
            if (new UsersM().GetCurrentUserPermissions().DeletePermissionForPurchaseOrder)
            {
                // Each ticked order is deleted with its own call; with none ticked nothing
                // happens.
                if (clist.Count(s => s.IsSelected) > 0)
                {
                    foreach (PurchaseOrder row in clist)
                    {

                        if (row.IsSelected)
                        {
                            new PurchaseOrdersM().Delete(Convert.ToInt32(row.ID));
                        }
                    }
                    _multiRecordDelete.IsEnabled = false;
                    // Reloads the same page number with the current search text.
                    this.LoadAll(CurrentPage, _SearchBox.Text);
                }
            }
            else
            {
                DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "Dashboard");
            }
        }

        private void _refreshDataGrid_Click(object sender, RoutedEventArgs e)
        {
            // Reloads the current page number with an empty search text rather than the search
            // box's text.
            this.LoadAll(CurrentPage, "");
        }

        private void _addRecord_Click(object sender, RoutedEventArgs e)
        {
            if (new UsersM().GetCurrentUserPermissions().AddPermissionForPurchaseOrder)
            {
                // Passes 0, where editing passes the order's ID.
                var prow = new PurchaseOrderWindow(0);
                prow.ShowDialog();
                this.LoadAll(CurrentPage, _SearchBox.Text);
            }
            else
            {
                DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "Dashboard");
            }
        }

        private void _searchRecords_Click(object sender, RoutedEventArgs e)
        {
            // Resets to page 1 before the filtered load.
            this.CurrentPage = 1;
            this.LoadAll(CurrentPage, _SearchBox.Text);
        }

        private void _delAllRecords_Click(object sender, RoutedEventArgs e)
        {
            // Select-all affects only the loaded page and does nothing when it is empty.
            if (clist.Count > 0)
            {
                if ((_delAllRecords.IsChecked == true))
                {
                    clist.ForEach(s => s.IsSelected = true);
                    // Forces the grid to re-read the items so the check boxes match IsSelected.
                    ListViewDetails.Items.Refresh();
                }
                else

                {
                    clist.ForEach(s => s.IsSelected = false);
                    ListViewDetails.Items.Refresh();

                }

                // Enables bulk delete only when at least one order is ticked.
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
            // Recounts the ticked orders after a single row's check box click.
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
            if (new UsersM().GetCurrentUserPermissions().EditPermissionForPurchaseOrder)
            {
                var item = (PurchaseOrder)ListViewDetails.SelectedItem;
                if (item != null)
                {
                    // Clearing the selection here makes the selection handler see null, so it
                    // opens no detail panel.
                    ListViewDetails.UnselectAll();
                    var prow = new PurchaseOrderWindow(Convert.ToInt32(item.ID));
                    prow.ShowDialog();
                    // Runs after the modal dialog closes, so any edits show up in the list.
                    this.LoadAll(CurrentPage, _SearchBox.Text);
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
