using MaterialDesignThemes.Wpf;
using POS.Model;
using POS.ViewWindows;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace POS.Views
{
    /// <summary>
    /// Interaction logic for Products.xaml
    /// </summary>
    public partial class Products : UserControl
    {
        /// <summary>
        /// TotalPages is a double because it holds the result of Math.Ceiling.
        /// </summary>
        double TotalPages = 0;
        int RecordsToLoad = 0;
        private int CurrentPage = 1;
        private int categoryId;
        private int subCategoryId;

        private ObservableCollection<Model.Product> clist { get; set; }
        public Products(int categoryId,int subCategoryId)
        {
            InitializeComponent();
            this.categoryId = categoryId;
            this.subCategoryId = subCategoryId;
            // The first entry of the rows-per-page list is preselected, and RecordsToLoad is
            // parsed from its value.
            RecordsPerPage.ItemsSource = new ListsForCb().RecordsPerPageDefaultList();
            RecordsPerPage.SelectedIndex = 0;
            this.RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
            clist = new ObservableCollection<Model.Product>();
            ListViewDetails.ItemsSource = clist;
            // Delete stays disabled until at least one row is checked.
            _multiRecordDelete.IsEnabled = false;
            _delAllRecords.IsChecked = false;

        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The first load shows page 1 with no search text.
            LoadAll(1, "",categoryId,subCategoryId);
        }

        //This is the method to load data to the data grid
        async void LoadAll(int currentPage, string SearchParameter, int categoryId, int subCategoryId)
        {
            // Clearing the list before the awaits empties the grid while the loading bar is shown.
            loadingIcon.Visibility = Visibility.Visible;
            clist.Clear();
            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
            TotalPages = await getTotalPages(SearchParameter, categoryId, subCategoryId, RecordsPerPage.SelectedValue.ToString());
            List<Model.Product> getRecords = await getAllRecords(currentPage, RecordsToLoad, SearchParameter, categoryId, subCategoryId);
            await Task.Run(() =>
            {
                //to display each data in the list view
                foreach (var div in getRecords)
                {
                    // clist is bound to the grid, so it must change on the UI thread. Adding each
                    // row through the dispatcher at ContextIdle lets the grid fill in gradually
                    // while the UI stays responsive.
                    Dispatcher.Invoke(() => clist.Add(div), System.Windows.Threading.DispatcherPriority.ContextIdle);
                }
                
            });
            loadingIcon.Visibility = Visibility.Hidden;
            ListViewDetails.Items.Refresh();
            CurrentAndTotalPagesStatus.Text = currentPage.ToString() + " of " + TotalPages + " Pages";

        }
        //This is the task to return total number of pages
        private async Task<double> getTotalPages(string sp, int catId, int subCatId, string rpp)
        {
            double vtr = 0.00;
            await Task.Run(() =>
            {
                // The page count is the record count divided by rows per page, rounded up. For
                // example, 45 records at 20 per page gives 2.25, which becomes 3 pages. No
                // matching records gives 0 pages.
                vtr = Math.Ceiling(new ProductsM().GetTotalNumberOfRecords(sp, catId, subCatId, "") / Convert.ToDouble(rpp));
            });
            return vtr;
        }
        //This is the task to return all records
        private async Task<List<Model.Product>> getAllRecords(int cp, int rtl, string sp, int catId, int subCatId)
        {
            List<Model.Product> vtr = new List<Model.Product>();
            await Task.Run(() =>
            {
                vtr = new ProductsM().AllRecords(cp, rtl, sp, catId, subCatId,"","");
                // The list is sorted only after AllRecords has returned one page, so the
                // newest-first order holds within a page, not across pages.
                vtr = vtr.OrderByDescending(x => x.ID).ToList();
            });
            return vtr;
        }
        private void ListViewEmployeeDetails_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Opens the selected product in the dashboard's side panel, as the Premises view does.
            if (ListViewDetails.SelectedItem is Model.Product item && ListViewDetails.CurrentCell.Column?.DisplayIndex != 0)
            {
                var mw = Window.GetWindow(this) as DashboardWindow;
                mw.GridMain.ColumnDefinitions[1].Width = new GridLength(250, GridUnitType.Pixel);
                SingleProductRecord ed = new SingleProductRecord();
                mw.MultiUsersControlsLoader1.DataContext = ed;
                ed.RecordId = Convert.ToInt32(item.ID);
            }
        }
        //This is the for the pagination button to shift to previous page
        private void PaginationPreviousBtn_Click(object sender, RoutedEventArgs e)
        {
            // Previous stops at page 1.
            if (this.CurrentPage != 1)
            {
                //to show loading icon
                loadingIcon.Visibility = Visibility.Visible;
                this.CurrentPage--;
                LoadAll(CurrentPage, _SearchBox.Text, categoryId, subCategoryId);
            }
        }
        //This is the for the pagination button to shift to first page
        private void PaginationFirstBtn_Click(object sender, RoutedEventArgs e)
        {
            //to show loading icon
            loadingIcon.Visibility = Visibility.Visible;
            this.CurrentPage = 1;
            LoadAll(CurrentPage, _SearchBox.Text, categoryId, subCategoryId);
        }
        //This is the for the pagination button to shift to last page
        private void PaginationLastBtn_Click(object sender, RoutedEventArgs e)
        {
            //to show loading icon
            loadingIcon.Visibility = Visibility.Visible;
            // TotalPages is a whole number from Math.Ceiling, so the cast drops nothing. With no
            // matching records Math.Max keeps CurrentPage at 1.
            this.CurrentPage = Math.Max(1, (int)TotalPages);
            LoadAll(CurrentPage, _SearchBox.Text, categoryId, subCategoryId);

        }
        //This is the for the pagination button to shift to next page
        private void PaginationNexttBtn_Click(object sender, RoutedEventArgs e)
        {
            // When nothing matches, TotalPages is 0, so this check keeps Next from moving at all.
            if (this.CurrentPage != TotalPages && CurrentPage < TotalPages)
            {
                //to show loading icon
                loadingIcon.Visibility = Visibility.Visible;
                this.CurrentPage++;
                LoadAll(CurrentPage, _SearchBox.Text, categoryId, subCategoryId);
            }
        }

        async private void _multiRecordDelete_Click(object sender, RoutedEventArgs e)
        {
            // Permissions are fetched again on every click, so changes apply without reopening the
            // screen.
            if (new UsersM().GetCurrentUserPermissions().DeletePermissionForProduct)
            {
                // With no rows checked, nothing happens and no message is shown.
                if (clist.Count(s => s.IsSelected == true) > 0)
                {
                    // Deletes run off the UI thread, with one ProductsM.Delete call per checked
                    // row. The grid is reloaded afterwards, which clears the checks, so the delete
                    // button is disabled again.
                    var selectedItems = clist.Where(s => s.IsSelected).ToList();
                    await Task.Run(() =>
                    {

                        //deleting all records from the database
                        foreach (var selItem in selectedItems)
                        {
                            if (selItem.IsSelected)
                            {
                                new ProductsM().Delete(Convert.ToInt32(selItem.ID));
                            }

                        }
                    });
                    //disabling buton delete all
                    _multiRecordDelete.IsEnabled = false;
                    //loading records after deletion
                    LoadAll(CurrentPage, _SearchBox.Text, categoryId, subCategoryId);
                }
            }
            else
            {
                DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "Dashboard");
            }

        }

        /// <summary>
        /// The refresh keeps the current page but loads it with no search filter, even if the
        /// search box still has text.
        /// </summary>
        private void _refreshDataGrid_Click(object sender, RoutedEventArgs e)
        {
            //to show loading icon
            loadingIcon.Visibility = Visibility.Visible;
            //loading data to the datagrid
            LoadAll(CurrentPage, "", categoryId, subCategoryId);

        }

        private void _addRecord_Click(object sender, RoutedEventArgs e)
        {
            if (new UsersM().GetCurrentUserPermissions().AddPermissionForProduct)
            {
                // An ID of 0 with flag 0 opens an empty window for a new product.
                var res = new ProductWindow(0, 0);
                res.ShowDialog();
                LoadAll(CurrentPage, _SearchBox.Text, categoryId, subCategoryId);
            }
            else
            {
                DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "Dashboard");
            }
        }

        private void _searchRecords_Click(object sender, RoutedEventArgs e)
        {
            // The search goes back to page 1, since the filtered results may have fewer pages than
            // the current page number.
            CurrentPage = 1;
            //to load the searched records 
            LoadAll(CurrentPage, _SearchBox.Text, categoryId, subCategoryId);
        }

        private void _delAllRecords_Click(object sender, RoutedEventArgs e)
        {
            // With an empty list, the header checkbox changes nothing and the delete button keeps
            // its state.
            if (clist.Count() > 0)
            {
                // IsChecked is a nullable bool, so only an explicit true selects every row.
                if (_delAllRecords.IsChecked == true)
                {
                    //selecting all records
                    foreach (var rec in clist)
                    {
                        rec.IsSelected = true;
                    }
                    //refreshing the datagrid to display changes to the user.
                    ListViewDetails.Items.Refresh();
                }
                else
                {
                    //deselecting all records when the user uncheck the checkbox
                    foreach (var rec in clist)
                    {
                        rec.IsSelected = false;
                    }
                    //refreshing the datagrid to display changes to the user.
                    ListViewDetails.Items.Refresh();
                }
                //when all checkboxes are checked then the multi-delete button will be enabled
                if (clist.Count(s => s.IsSelected == true) > 0)
                {
                    _multiRecordDelete.IsEnabled = true;
                }
                else
                {
                    //when checkboxes are not checked then the multi-delete button will be disabled
                    _multiRecordDelete.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// This runs on a row checkbox Click. The binding updates IsSelected as soon as IsChecked
        /// changes, so the count already includes this click.
        /// </summary>
        private void _recordMultiDelChecker_Click(object sender, RoutedEventArgs e)
        {
            //when all checkboxes are checked then the multi-delete button will be enabled
            if (clist.Count(s => s.IsSelected == true) > 0)
            {
                _multiRecordDelete.IsEnabled = true;
            }
            else
            {
                //when checkboxes are not checked then the multi-delete button will be disabled
                _multiRecordDelete.IsEnabled = false;
            }
        }

        private void _editSingleRecord_Click(object sender, RoutedEventArgs e)
        {
            if (new UsersM().GetCurrentUserPermissions().EditPermissionForProduct)
            {
                // Flag 1 opens the selected product for update. The copy handler passes the same
                // ID with flag 0, so the result is saved as a new record.
                if (ListViewDetails.SelectedItem is Model.Product employees)
                {
                    //unselecting all selected items in the datagrid to avoid errors when dataset is changed
                    ListViewDetails.UnselectAll();

                    //opening product window to save product details with a flag 1 to update records
                    var res = new ProductWindow(Convert.ToInt32(employees.ID), 1);
                    // ShowDialog blocks until the window closes, so the reload picks up whatever
                    // was saved.
                    res.ShowDialog();
                    //loading all records
                    LoadAll(CurrentPage, _SearchBox.Text, categoryId, subCategoryId);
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

        private void _viewSingleRecord_Click(object sender, RoutedEventArgs e)
        {

            // This is wired to a row's MouseDoubleClick and needs no permission, because the
            // window is read-only.
            if (ListViewDetails.SelectedItem is Model.Product employees)
            {
                //to check if the cell of currently selected item is the checkbox and don't open product read only window then
                if (ListViewDetails.CurrentCell.Column.DisplayIndex == 0)
                {
                    ListViewDetails.UnselectAll();
                }
                else
                {
                    //opening product read only window
                    var empReadWindow = new ProductReadWindow(Convert.ToInt32(employees.ID));
                    empReadWindow.ShowDialog();

                }

            }
        }

        private void _copySingleRecord_Click(object sender, RoutedEventArgs e)
        {
            if (new UsersM().GetCurrentUserPermissions().AddPermissionForProduct)
            {
                if (ListViewDetails.SelectedItem is Model.Product employees)
                {
                    //unselecting all selected items in the datagrid to avoid errors when dataset is changed
                    ListViewDetails.UnselectAll();

                    //opening product window with a flag 0 to save the details as a new record
                    var res = new ProductWindow(Convert.ToInt32(employees.ID), 0);
                    res.ShowDialog();
                    //loading all records
                    LoadAll(CurrentPage, _SearchBox.Text, categoryId, subCategoryId);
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

        private async void _cloudSync_Click(object sender, RoutedEventArgs e)
        {
            // Runs the GCloud product sync (Products.CloudSync.cs), then reloads the grid.
            await OnlineProducts();
            LoadAll(CurrentPage, _SearchBox.Text, categoryId, subCategoryId);
        }
    }
}
