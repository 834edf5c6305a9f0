/*
 * Presents Tax records in a paged grid with search, add, edit and bulk delete. LoadAllContacts is
 * the single reload path: it gets the filtered count and one page of rows from TaxesM, passing the
 * same null bool? to both calls, then rebinds the grid and the "x of y Pages" status. CurrentPage
 * and TotalPages bound the paging buttons, and the IsSelected flag on each Tax in clist is the
 * only record of which rows are marked for deletion. Add, edit and delete each check the current
 * user's Tax permissions before acting.
 */
using POS.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace POS.Views
{
    /// <summary>
    /// Interaction logic for Taxes.xaml
    /// </summary>
    public partial class Taxes : UserControl
    {
        private int CurrentPage = 1;
        /// <summary>
        /// Page count from the last load; 0 when the search matches no record.
        /// </summary>
        private double TotalPages;
        private int RecordsToLoad;
        /// <summary>
        /// Items of the displayed page; bulk delete and select-all read and write their IsSelected
        /// flags.
        /// </summary>
        private List<Tax> clist = new List<Tax>();

        public Taxes()
        {
            InitializeComponent();
            this.RecordsPerPage.ItemsSource = new ListsForCb().RecordsPerPageDefaultList();
            // LoadAllContacts parses SelectedValue on every call, so an entry must be selected
            // before the first load.
            this.RecordsPerPage.SelectedIndex = 0;
            this.RecordsToLoad = Convert.ToInt32(this.RecordsPerPage.SelectedValue.ToString());
            this.LoadAllContacts(1, "");
        }

        private void LoadAllContacts(int currentPage, string SearchParameter)
        {
            // Resets the grid, the select-all box and the bulk-delete button, since the freshly
            // loaded rows start with their own marks.
            this.ListViewDetails.ItemsSource = (IEnumerable)null;
            this.clist = (List<Tax>)null;
            this._multiRecordDelete.IsEnabled = false;
            this._delAllRecords.IsChecked = new bool?(false);
            this.RecordsToLoad = Convert.ToInt32(this.RecordsPerPage.SelectedValue.ToString());
            // Pages are the count over the page size, rounded up: 41 records at 20 per page gives
            // Ceiling(2.05) = 3.
            this.TotalPages = Math.Ceiling((double)new TaxesM().GetTotalNumberOfRecords(SearchParameter, new bool?()) / Convert.ToDouble(this.RecordsPerPage.SelectedValue.ToString()));
            this.clist = new TaxesM().AllRecords(currentPage, this.RecordsToLoad, SearchParameter, new bool?());
            this.ListViewDetails.ItemsSource = (IEnumerable)this.clist;
            this.CurrentAndTotalPagesStatus.Text = currentPage.ToString() + " of " + this.TotalPages.ToString() + " Pages";
        }

        private void ListViewEmployeeDetails_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // When a row is selected while the current cell sits in the first column, the
            // selection is cleared straight away.
            if (this.ListViewDetails.SelectedItem as Tax != null && this.ListViewDetails.CurrentCell.Column.DisplayIndex == 0)
                this.ListViewDetails.UnselectAll();
        }

        private void PaginationPreviousBtn_Click(object sender, RoutedEventArgs e)
        {
            if (this.CurrentPage == 1)
                return;
            --this.CurrentPage;
            this.LoadAllContacts(this.CurrentPage, this._SearchBox.Text);
        }

        private void PaginationFirstBtn_Click(object sender, RoutedEventArgs e)
        {
            this.CurrentPage = 1;
            this.LoadAllContacts(this.CurrentPage, this._SearchBox.Text);
        }

        private void PaginationLastBtn_Click(object sender, RoutedEventArgs e)
        {
            // When there are no pages, Math.Max(1, 0) still moves to page 1.
            this.CurrentPage = Math.Max(1, (int)this.TotalPages);
            this.LoadAllContacts(this.CurrentPage, this._SearchBox.Text);
        }

        private void PaginationNexttBtn_Click(object sender, RoutedEventArgs e)
        {
            // Moving past TotalPages is refused, and with 0 pages page 1 already counts as the
            // last.
            if (this.CurrentPage == this.TotalPages || (double)this.CurrentPage >= this.TotalPages)
                return;
            ++this.CurrentPage;
            this.LoadAllContacts(this.CurrentPage, this._SearchBox.Text);
        }

        private void _multiRecordDelete_Click(object sender, RoutedEventArgs e)
        {
            if (new UsersM().GetCurrentUserPermissions().DeletePermissionForTax)
            {
                if (this.clist.Count<Tax>((Func<Tax, bool>)(s => s.IsSelected)) <= 0)
                    return;
                // Issues one Delete per marked row by its ID, then reloads the current page with
                // the same search text.
                foreach (Tax tax in this.clist)
                {
                    if (tax.IsSelected)
                        new TaxesM().Delete(Convert.ToInt32(tax.ID));
                }
                this._multiRecordDelete.IsEnabled = false;
                this.LoadAllContacts(this.CurrentPage, this._SearchBox.Text);
            }
            else
                DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "Dashboard");
        }

        private void _refreshDataGrid_Click(object sender, RoutedEventArgs e)
        {
            // Refresh keeps the page number but drops the search filter.
            this.LoadAllContacts(this.CurrentPage, "");
        }

        private void _addRecord_Click(object sender, RoutedEventArgs e)
        {
            if (new UsersM().GetCurrentUserPermissions().AddPermissionForTax)
            {
                // The modal window must close before the reload runs; add opens it with 0, edit
                // with the row's ID.
                new TaxWindow(0).ShowDialog();
                this.LoadAllContacts(this.CurrentPage, this._SearchBox.Text);
            }
            else
                DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "Dashboard");
        }

        private void _searchRecords_Click(object sender, RoutedEventArgs e)
        {
            // Searching resets to page 1, as the filtered result may have fewer pages.
            this.CurrentPage = 1;
            this.LoadAllContacts(this.CurrentPage, this._SearchBox.Text);
        }

        private void _delAllRecords_Click(object sender, RoutedEventArgs e)
        {
            if (this.clist.Count <= 0)
                return;
            bool? isChecked = this._delAllRecords.IsChecked;
            bool flag1 = true;
            // Only a checked state counts as true; unchecked or null clears every mark.
            if (isChecked.GetValueOrDefault() == flag1 & isChecked.HasValue)
            {
                this.clist.ForEach((Action<Tax>)(s => s.IsSelected = true));
                // Refresh makes the grid redraw so the new IsSelected values appear.
                this.ListViewDetails.Items.Refresh();
            }
            else
            {
                this.clist.ForEach((Action<Tax>)(s => s.IsSelected = false));
                this.ListViewDetails.Items.Refresh();
            }
            if (this.clist.Count<Tax>((Func<Tax, bool>)(s => s.IsSelected)) > 0)
                this._multiRecordDelete.IsEnabled = true;
            else
                this._multiRecordDelete.IsEnabled = false;
        }

        private void _recordMultiDelChecker_Click(object sender, RoutedEventArgs e)
        {
            // Bulk delete stays enabled only while at least one row is marked.
            if (this.clist.Count<Tax>((Func<Tax, bool>)(s => s.IsSelected)) > 0)
                this._multiRecordDelete.IsEnabled = true;
            else
                this._multiRecordDelete.IsEnabled = false;
        }

        private void _editSingleRecord_Click(object sender, RoutedEventArgs e)
        {
            if (new UsersM().GetCurrentUserPermissions().EditPermissionForTax)
            {
                Tax selectedItem = this.ListViewDetails.SelectedItem as Tax;
                if (selectedItem != null)
                {
                    // The selection is cleared before the edit dialog opens; the page is reloaded
                    // when it closes.
                    this.ListViewDetails.UnselectAll();
                    new TaxWindow(Convert.ToInt32(selectedItem.ID)).ShowDialog();
                    this.LoadAllContacts(this.CurrentPage, this._SearchBox.Text);
                }
                else
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to browse selected record.", "Dashboard");
            }
            else
                DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "Dashboard");
        }
    }
}
