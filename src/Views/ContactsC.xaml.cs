/*
 * Shows how many employees, customers, vendors and POS users exist, and hides each menu item whose
 * view permission the current user lacks. Clicking an item changes the hosting DashboardWindow: it
 * sets the title text, collapses the grid's second column and assigns a fresh data object to
 * MultiUsersControlsLoader's DataContext. Each count and each permission check creates its own
 * model object and queries again. The three contact counts differ only in the category string
 * passed to GetTotalNumberOfContacts.
 */
using POS.Model;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace POS.Views
{
    /// <summary>
    /// Interaction logic for ContactsC.xaml
    /// </summary>
    public partial class ContactsC : UserControl
    {
        public ContactsC()
        {
            InitializeComponent();
            // The second argument picks the contact category. The same three category strings are
            // set as ContactsType by the click handlers below.
            totalEmployees.Text = new ContactsM().GetTotalNumberOfContacts("", "Employee").ToString();
            totalCustomers.Text = new ContactsM().GetTotalNumberOfContacts("", "Customer").ToString();
            totalVendors.Text = new ContactsM().GetTotalNumberOfContacts("", "Vendor").ToString();
            totalUsers.Text = new UsersM().GetTotalNumberOfRecords("").ToString();

            // Permissions are fetched again for every check. Collapsed, rather than hidden, means
            // the item takes no space in the menu layout.
            if (!new UsersM().GetCurrentUserPermissions().ViewPermissionForEmployee)
                _Employees_MI_.Visibility = Visibility.Collapsed;
            if (!new UsersM().GetCurrentUserPermissions().ViewPermissionForCustomer)
                _Customer_MI_.Visibility = Visibility.Collapsed;
            if (!new UsersM().GetCurrentUserPermissions().ViewPermissionForVendor)
                _Vendor_MI_.Visibility = Visibility.Collapsed;
            if (!new UsersM().GetCurrentUserPermissions().ViewPermissionForUser)
                _User_MI_.Visibility = Visibility.Collapsed;
        }
        private void EmployeesListItem_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The cast expects this control to sit inside a DashboardWindow. The lines after it
            // use MainWindow without a null check.
            DashboardWindow MainWindow = Window.GetWindow(this) as DashboardWindow;
            MainWindow.DashboardCT.Text = "Employees";
            // A width of 0 pixels collapses the dashboard grid's second column, leaving the space
            // to the other columns.
            MainWindow.GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            Contacts contacts = new Contacts();
            contacts.ContactsType = "Employee";
            // The loader gets a new Contacts object each time, so nothing from an earlier category
            // carries over through this object.
            MainWindow.MultiUsersControlsLoader.DataContext = contacts;
        }
        private void CustomersListItem_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DashboardWindow MainWindow = Window.GetWindow(this) as DashboardWindow;
            MainWindow.DashboardCT.Text = "Customers";
            MainWindow.GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            Contacts contacts = new Contacts();
            contacts.ContactsType = "Customer";
            MainWindow.MultiUsersControlsLoader.DataContext = contacts;
        }
        private void VendorsListItem_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DashboardWindow MainWindow = Window.GetWindow(this) as DashboardWindow;
            MainWindow.DashboardCT.Text = "Vendors";
            MainWindow.GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            Contacts contacts = new Contacts();
            contacts.ContactsType = "Vendor";
            MainWindow.MultiUsersControlsLoader.DataContext = contacts;
        }
        private void UsersListItem_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DashboardWindow MainWindow = Window.GetWindow(this) as DashboardWindow;
            MainWindow.DashboardCT.Text = "POS Users";
            MainWindow.GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            // Unlike the contact handlers, no category is set here. A plain Users object is passed
            // instead.
            Users users = new Users();
            MainWindow.MultiUsersControlsLoader.DataContext = users;
        }
    }
}
