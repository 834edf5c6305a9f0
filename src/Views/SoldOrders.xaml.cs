/*
 * Lists POS sale orders for one sale date, a page at a time, with search, paging, bulk delete and
 * opening single orders. Every action ends in LoadAll, which recomputes the page count from the
 * record total and the records-per-page combo, then loads that page into clist. The grid shows
 * clist and its row checkboxes write to clist. The calendar dialog edits the month-first text in
 * saleDateObj.DlContent, and Button_Click parses it back into the day-first SaleDate text that
 * every load filters on. While the calendar is open, the whole view is disabled.
 */
using MaterialDesignThemes.Wpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Globalization;

namespace POS.Views
{
    /// <summary>
    /// Interaction logic for soldOrders.xaml
    /// </summary>
    public partial class SoldOrders : UserControl
    {
        /// <summary>
        /// 1-based page number; the paging handlers move it and a search resets it to 1.
        /// </summary>
        private int CurrentPage = 1;
        /// <summary>
        /// Kept as a double because it comes from Math.Ceiling; the Next handler compares
        /// CurrentPage against it.
        /// </summary>
        private double TotalPages;
        private int RecordsToLoad;
        /// <summary>
        /// The orders on the current page; bulk delete reads the IsSelected flags from these same
        /// objects.
        /// </summary>
        List<Model.POSSaleOrder> clist = new List<Model.POSSaleOrder>();
        /// <summary>
        /// Carries the date text into the calendar dialog and back, as month/day/year followed by a
        /// midnight time.
        /// </summary>
        Model.DialogBox saleDateObj;
        DateTimeOffset saleDateOffsetValue;
        public SoldOrders()
        {
            InitializeComponent();
            // The current sale date seeds two forms: month-first with " 12:00 AM" for the dialog,
            // and day-first for the SaleDate text used in loads.
            DateTime sdate = Convert.ToDateTime(new Model.SalesM().CurrentSaleDate());
            saleDateObj = new Model.DialogBox() { DlContent = sdate.ToString("MM/dd/yyyy") + " 12:00 AM" };
            SaleDate.Text = sdate.ToString("dd/MM/yyyy");
            RecordsPerPage.ItemsSource = new Model.ListsForCb().RecordsPerPageDefaultList();
            // A selection is needed before SelectedValue is read, here and in every LoadAll.
            RecordsPerPage.SelectedIndex = 0;
            // RecordsToLoad is set here and again at each load from the combo box value.
            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
            _saleDateIcon.Kind = PackIconKind.CalendarMonth;
            LoadAll(1, "", SaleDate.Text);
        }
        private void LoadAll(int currentPage, string SearchParameter, string saleDate)
        {

            // The grid is detached and the bulk-delete button and select-all box are reset, so no
            // selection from the old page carries over to the new one.
            ListViewDetails.ItemsSource = null;
            clist = null;
            _multiRecordDelete.IsEnabled = false;
            _delAllRecords.IsChecked = false;
            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
            // For example, 45 matching records at 20 per page give Ceiling(2.25) = 3 pages; 0
            // records give 0 pages and the status "1 of 0 Pages".
            TotalPages = Math.Ceiling(new Model.SalesM().GetTotalNumberOfRecords(SearchParameter, saleDate) / Convert.ToDouble(RecordsPerPage.SelectedValue.ToString()));
            clist = new Model.SalesM().AllRecords(currentPage, RecordsToLoad, SearchParameter, saleDate);
            ListViewDetails.ItemsSource = clist;
            CurrentAndTotalPagesStatus.Text = currentPage.ToString() + " of " + TotalPages.ToString() + " Pages";
        }
        private void ListViewEmployeeDetails_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Model.POSSaleOrder s = (Model.POSSaleOrder)ListViewDetails.SelectedItem;
            if (s != null)
            {
                // A selection made in the first display column is undone and opens no order.
                if (ListViewDetails.CurrentCell.Column.DisplayIndex == 0) { ListViewDetails.UnselectAll(); return; }
                DashboardWindow d = Window.GetWindow(this) as DashboardWindow;
                // Column 1 of the dashboard grid is set to 410 pixels to hold the sale-order view.
                d.GridMain.ColumnDefinitions[1].Width = new GridLength(410, GridUnitType.Pixel);
                var u = new SingleSaleOrderRecord()
                {
                    RecordId = Convert.ToInt32(s.ID)
                };
                d.MultiUsersControlsLoader1.DataContext = u;
            }
        }
        private void PaginationPreviousBtn_Click(object sender, RoutedEventArgs e)
        {
            if (CurrentPage == 1) return;
            CurrentPage--;
            LoadAll(CurrentPage, _SearchBox.Text, SaleDate.Text);
        }
        private void PaginationFirstBtn_Click(object sender, RoutedEventArgs e)
        {
            CurrentPage = 1;
            LoadAll(CurrentPage, _SearchBox.Text, SaleDate.Text);
        }
        private void PaginationLastBtn_Click(object sender, RoutedEventArgs e)
        {
            // Math.Max keeps the page at 1 when TotalPages is 0.
            CurrentPage = Math.Max(1, Convert.ToInt32(TotalPages));
            LoadAll(CurrentPage, _SearchBox.Text, SaleDate.Text);
        }

        private void PaginationNexttBtn_Click(object sender, RoutedEventArgs e)
        {
            // Stops at the last page; with 0 pages it never advances.
            if (CurrentPage == TotalPages || CurrentPage >= TotalPages) return; else if (CurrentPage < TotalPages)
            {
                CurrentPage++;
                LoadAll(CurrentPage, _SearchBox.Text, SaleDate.Text);
            }
        }

        private void _multiRecordDelete_Click(object sender, RoutedEventArgs e)
        {
            // Deletion needs the POS-sale delete permission; without it only the access error
            // dialog is shown.
            if (new Model.UsersM().GetCurrentUserPermissions().DeletePermissionForPosSale)
            {
                int c = clist.Count(s => s.IsSelected == true);

                if (c > 0)
                {
                    // Each selected order is deleted separately by its ID, then the current page
                    // is reloaded, which also clears the checkboxes.
                    foreach (var s in clist)
                    {
                        if (s.IsSelected)
                        {
                            new Model.SalesM().Delete(Convert.ToInt32(s.ID));
                        }
                    }
                    _multiRecordDelete.IsEnabled = false;
                    LoadAll(CurrentPage, _SearchBox.Text, SaleDate.Text);
                }
            }
            else { Model.DialogBox.ShowMDDialogBox("Error Message", new Model.CommonUE().accessErrorMsg, "Dashboard"); }

        }

        private void _refreshDataGrid_Click(object sender, RoutedEventArgs e)
        {
            // Refresh drops the search text but keeps the current page and sale date.
            LoadAll(CurrentPage, "", SaleDate.Text);
        }

        private void _addRecord_Click(object sender, RoutedEventArgs e)
        {
            // A new sale is made on the POS screen the dashboard opens, chosen by the same setting.
            if (EmployeeSettings().EnablePOSWithPV.Equals("True")) new POSWithPV().ShowDialog(); else new Pos().ShowDialog();
            // Reloads after the POS window closes so that a sale made there shows up.
            LoadAll(CurrentPage, _SearchBox.Text, SaleDate.Text);
        }
        /// <summary>
        /// Follows the logged-in employee's id from application properties to their contact, then
        /// to its premises, and returns that premises' settings; it is looked up again on every
        /// call.
        /// </summary>
        private Model.Setting EmployeeSettings() => new Model.SettingsM().SelectSingleAppSetting(Convert.ToInt32(new Model.ContactsM().SelectSingleContact(Convert.ToInt32(Application.Current.Properties["EmployeeId"])).PremisesId));
        private void _searchRecords_Click(object sender, RoutedEventArgs e)
        {
            CurrentPage = 1;
            LoadAll(CurrentPage, _SearchBox.Text, SaleDate.Text);
        }

        private void _delAllRecords_Click(object sender, RoutedEventArgs e)
        {
            if (clist.Count > 0)
            {
                if (_delAllRecords.IsChecked == true)
                {
                    // Items.Refresh redraws the rows so that their checkboxes show the flags just
                    // set on the objects.
                    clist.ForEach(s => { s.IsSelected = true; });
                    ListViewDetails.Items.Refresh();

                }
                else
                {
                    clist.ForEach(s => { s.IsSelected = false; });
                    ListViewDetails.Items.Refresh();
                }
                // Bulk delete is enabled only while at least one order on the page is selected.
                int c = clist.Count(s => s.IsSelected == true);
                if (c > 0) { _multiRecordDelete.IsEnabled = true; } else { _multiRecordDelete.IsEnabled = false; }
            }
        }

        private void _recordMultiDelChecker_Click(object sender, RoutedEventArgs e)
        {
            // Each row checkbox click recounts the page's selected orders to set the bulk-delete
            // button.
            int c = clist.Count(s => s.IsSelected == true);
            if (c > 0) { _multiRecordDelete.IsEnabled = true; } else { _multiRecordDelete.IsEnabled = false; }
        }

        private void _editSingleRecord_Click(object sender, RoutedEventArgs e)
        {
            // The order comes from the clicked element's DataContext, not from the grid selection.
            Model.POSSaleOrder p = ((FrameworkElement)sender).DataContext as Model.POSSaleOrder;
            if (p != null)
            {
                ListViewDetails.UnselectAll();
                // An existing sale is reprinted or refunded in the old-order window, opened on this order.
                var w = new PrintOrReturnOldOrderWindow(EmployeeSettings());
                w._OrderNumber.Text = p.OrderNum;
                // Raising the search button's click once the window has loaded makes it look up
                // the prefilled order number straight away.
                w.Loaded += (o, a) => w._SearchBtn.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                w.ShowDialog();
                // Reloads after the dialog closes, so that changes made there show in the list.
                LoadAll(CurrentPage, _SearchBox.Text, SaleDate.Text);
                return;
            }
            // Reached only when the clicked element's DataContext is not a sale order.
            Model.DialogBox.ShowMDDialogBox("Error Message", "Unable to browse selected record.", "Dashboard");
        }
        private void saleDateCalendar_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            //Enable all buttons in the page.
            enableAllButtons();
        }

        private void _setSaleDate_Click(object sender, RoutedEventArgs e)
        {
            // The date button toggles: if a date is set it clears the filter and reloads;
            // otherwise it opens the calendar.
            if (!string.IsNullOrEmpty(SaleDate.Text) && SaleDate.Text.Length > 0)
            {
                //Clear values
                SaleDate.Text = "";
                LoadAll(CurrentPage, _SearchBox.Text, SaleDate.Text);
                // The icon switches to mark that no date filter is set; Button_Click switches it
                // back.
                _saleDateIcon.Kind = PackIconKind.CalendarCount;
                return;
            }
            //Disable all buttons in the page
            disableAllButtons();
            // Opens the dialog host named "saleDateCalendar" on saleDateObj; its DialogClosing
            // handler enables the view again.
            Model.DialogBox.ShowMDDialogBox(saleDateObj, "saleDateCalendar");

        }
        private void disableAllButtons()
        {
            saleOrdersSubView.IsEnabled = false;
        }
        private void enableAllButtons()
        {
            saleOrdersSubView.IsEnabled = true;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Parsed with the invariant culture because DlContent is month-first; it is then
            // rewritten day-first for SaleDate.
            saleDateOffsetValue = DateTimeOffset.Parse(saleDateObj.DlContent, CultureInfo.InvariantCulture);
            SaleDate.Text = saleDateOffsetValue.ToString("dd/MM/yyyy");
            //Update the icons on the sale date view
            _saleDateIcon.Kind = PackIconKind.CalendarMonth;
            // The current page is kept rather than reset when the date changes.
            LoadAll(CurrentPage, _SearchBox.Text, SaleDate.Text);
        }
    }
}
