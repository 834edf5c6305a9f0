/*
 * Lists contacts of one type in a paged grid, the type being the public ContactsType string that
 * is passed into every ContactsM count and fetch. The constructor queues the first load on the
 * dispatcher, so a ContactsType set right after construction is in place when it runs. Every
 * handler ends in LoadAllContacts after moving CurrentPage, opening ContactWindow modally or
 * deleting flagged rows, and add, edit and delete each read the current user's flag for Employee,
 * Customer or Vendor. Selecting a row also fills a side panel in the hosting DashboardWindow.
 */
using POS.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace POS.Views
{
    public partial class Contacts : UserControl
    {
        double TotalPages = 0; int CurrentPage = 1, RecordsToLoad = 0;
        /// <summary>
        /// Must be set before the queued first load runs; any value other than Employee, Customer
        /// or Vendor makes every permission check return false.
        /// </summary>
        public string ContactsType = "";
        List<Contact> clist = new List<Contact>();
        public Contacts()
        {
            InitializeComponent();   
            // BeginInvoke defers this block until the dispatcher reaches it, after the constructor
            // and the caller's following statements have run.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                RecordsPerPage.ItemsSource = new ListsForCb().RecordsPerPageDefaultList();
                RecordsPerPage.SelectedIndex = 0;
                RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
                LoadAllContacts(CurrentPage, ContactsType, _ContactsSearchBox.Text);
            }));
        }

        private void _editContact_Click(object sender, RoutedEventArgs e)
        {
            if (HasEditPermission())
            {
                // The record ID comes from the clicked button's Tag, not from the grid selection,
                // and is read back through ContactsM; a null result shows the error dialog instead
                // of opening the window.
                Contact contact = new ContactsM().SelectSingleContact(Convert.ToInt32((sender as Button).Tag));
                if (contact != null)
                {
                    ListViewEmployeeDetails.UnselectAll();
                    ContactWindow contactWindow = new ContactWindow(ContactsType, Convert.ToInt32(contact.ID));
                    contactWindow.ShowDialog();
                    LoadAllContacts(CurrentPage, ContactsType, _ContactsSearchBox.Text);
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

        /// <summary>
        /// Matching is exact and case-sensitive; ContactsType picks which of the three edit flags
        /// is read, and permissions are fetched anew on each call.
        /// </summary>
        bool HasEditPermission()
        {
            if(ContactsType.Equals("Employee"))
            {
              return new UsersM().GetCurrentUserPermissions().EditPermissionForEmployee;
            }
            else if(ContactsType.Equals("Customer"))
            {
                return new UsersM().GetCurrentUserPermissions().EditPermissionForCustomer;
            }
            else if(ContactsType.Equals("Vendor"))
            {
                return new UsersM().GetCurrentUserPermissions().EditPermissionForVendor;
            }
            return false;
        }

        /// <summary>
        /// The ContactsType parameter hides the field of the same name; every caller here passes
        /// the field. Pages are matching contacts over page size, rounded up: 21 contacts at 20 per
        /// page gives 2 pages and the status "1 of 2 Pages".
        /// </summary>
        private void LoadAllContacts(int currentPage, string ContactsType, string SearchParameter)
        {
            ListViewEmployeeDetails.ItemsSource = null; clist = null; _multiRecordDelete.IsEnabled = false;
            _delAllContacts.IsChecked = false;
            RecordsToLoad = Convert.ToInt32(RecordsPerPage.SelectedValue.ToString());
            TotalPages = Math.Ceiling(new ContactsM().GetTotalNumberOfContacts(SearchParameter, ContactsType) / Convert.ToDouble(RecordsPerPage.SelectedValue.ToString()));
            clist = new ContactsM().AllContacts(currentPage, RecordsToLoad,SearchParameter , ContactsType);

            ListViewEmployeeDetails.ItemsSource = clist;
            CurrentAndTotalPagesStatus.Text = currentPage.ToString() + " of " + TotalPages.ToString() + " Pages";
        }
        
        private void ListViewEmployeeDetails_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Contact contact = (Contact)ListViewEmployeeDetails.SelectedItem;
            if(contact != null)
            {
                // A click in the first displayed column only clears the selection; any other
                // column opens the detail panel.
                if (ListViewEmployeeDetails.CurrentCell.Column.DisplayIndex == 0) ListViewEmployeeDetails.UnselectAll();
                else
                {


                    // The control has to be hosted in a DashboardWindow; its second grid column is
                    // widened to 250 pixels to show the panel.
                    DashboardWindow dashboardcontrol = Window.GetWindow(this) as DashboardWindow;
                    dashboardcontrol.GridMain.ColumnDefinitions[1].Width = new GridLength(250, GridUnitType.Pixel);

                {
                    // A new SingleContactRecord becomes the panel's DataContext first and only
                    // then receives the contact ID as RecordId.
                    SingleContactRecord singlecontact = new SingleContactRecord(); dashboardcontrol.MultiUsersControlsLoader1.DataContext = singlecontact; singlecontact.RecordId = Convert.ToInt32(contact.ID);
                }
                }
            }
            
        }

        private void PaginationPreviousBtn_Click(object sender, RoutedEventArgs e)
        {
            if (CurrentPage != 1)
            {
                CurrentPage--;
                LoadAllContacts(CurrentPage, ContactsType, _ContactsSearchBox.Text);
            }
        }

        private void PaginationFirstBtn_Click(object sender, RoutedEventArgs e)
        {
            CurrentPage = 1;
            LoadAllContacts(CurrentPage, ContactsType, _ContactsSearchBox.Text);
        }

        private void PaginationLastBtn_Click(object sender, RoutedEventArgs e)
        {
            // Math.Max keeps page 1 when no contacts match and TotalPages is 0.
            CurrentPage = Math.Max(1, (int)TotalPages);
            LoadAllContacts(CurrentPage , ContactsType, _ContactsSearchBox.Text);
        }

        private void PaginationNexttBtn_Click(object sender, RoutedEventArgs e)
        {
            // Moves forward only while CurrentPage is below TotalPages.
            if (CurrentPage != TotalPages && CurrentPage < TotalPages) 
            {
                CurrentPage++;
                LoadAllContacts(CurrentPage, ContactsType, _ContactsSearchBox.Text);
            }
        }
       
        private void _addNewContact_Click(object sender, RoutedEventArgs e)
        {
            if (HasAddPermission())
            {
                // The add path passes 0 with the contact type where edit passes the contact's ID;
                // the grid reloads once ShowDialog returns.
                ContactWindow contactWindow = new ContactWindow(ContactsType, 0);
                contactWindow.ShowDialog();
                LoadAllContacts(CurrentPage, ContactsType, _ContactsSearchBox.Text);
            }
            else
            {
                DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "Dashboard");
            }
        }

        bool HasAddPermission()
        {
            if (ContactsType.Equals("Employee"))
            {
                return new UsersM().GetCurrentUserPermissions().AddPermissionForEmployee;
            }
            else if (ContactsType.Equals("Customer"))
            {
                return new UsersM().GetCurrentUserPermissions().AddPermissionForCustomer;
            }
            else if (ContactsType.Equals("Vendor"))
            {
                return new UsersM().GetCurrentUserPermissions().AddPermissionForVendor;
            }
            return false;

        }
        private void _contactMultiDelChecker_Click(object sender, RoutedEventArgs e)
        {
            if (clist.Count(s => s.IsSelected) > 0) _multiRecordDelete.IsEnabled = true;
            else _multiRecordDelete.IsEnabled = false;
        }

        private void _multiRecordDelete_Click(object sender, RoutedEventArgs e)
        {
            if (HasDeletePermission())
            {
                // Deletes flagged contacts one ContactsM call at a time, then reloads the current
                // page once; with none flagged nothing happens.
                if (clist.Count(s => s.IsSelected) > 0)
                {
                    foreach (Contact contact in clist)
                    {
                        if (contact.IsSelected)
                        {
                            new ContactsM().Delete(Convert.ToInt32(contact.ID));
                        }
                    }
                    _multiRecordDelete.IsEnabled = false;
                    LoadAllContacts(CurrentPage, ContactsType, _ContactsSearchBox.Text);
                }
            }
            else
            {
                DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "Dashboard");
            }
        }

        /// <summary>
        /// Same exact type matching as the edit and add checks, reading the delete flags.
        /// </summary>
        bool HasDeletePermission()
        {
            if (ContactsType.Equals("Employee"))
            {
                return new UsersM().GetCurrentUserPermissions().DeletePermissionForEmployee;
            }
            else if (ContactsType.Equals("Customer"))
            {
                return new UsersM().GetCurrentUserPermissions().DeletePermissionForCustomer;
            }
            else if (ContactsType.Equals("Vendor"))
            {
                return new UsersM().GetCurrentUserPermissions().DeletePermissionForVendor;
            }
            return false;
        }

        /// <summary>
        /// Reloads the current page with an empty search parameter; the search box keeps its text.
        /// </summary>
        private void _refreshDataGrid_Click(object sender, RoutedEventArgs e) { LoadAllContacts(CurrentPage, ContactsType, ""); }

        private void _delAllContacts_Click(object sender, RoutedEventArgs e)
        {
            // Copies the select-all box's state to every loaded contact, refreshes the grid so the
            // checkboxes redraw, and enables the delete button if anything is now flagged.
            if (clist.Count > 0)
            {
                if (_delAllContacts.IsChecked == true)
                {
                    clist.ForEach(delegate (Contact s) { s.IsSelected = true; });
                    ListViewEmployeeDetails.Items.Refresh();
                }
                else
                {
                    clist.ForEach(delegate (Contact s) { s.IsSelected = false; });
                    ListViewEmployeeDetails.Items.Refresh();
                }
                if (clist.Count(s => s.IsSelected) > 0) { _multiRecordDelete.IsEnabled = true; }
                else { _multiRecordDelete.IsEnabled = false; }
            }
        }

        private void _searchContacts_Click(object sender, RoutedEventArgs e)
        {
            // Back to page 1 so the new filter is never shown from a page beyond its own count.
            CurrentPage = 1;
            LoadAllContacts(CurrentPage, ContactsType, _ContactsSearchBox.Text);
        }
    }
}
