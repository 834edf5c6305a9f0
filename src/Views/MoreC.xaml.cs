/*
 * Fills a menu of extra sections with the total counts of shifts and VMS records and hides each
 * entry the current user lacks permission for. Choosing shifts or VMS swaps the content shown in
 * the hosting DashboardWindow, and choosing settings opens a modal window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using POS.Model;

namespace POS.Views
{
    /// <summary>
    /// Interaction logic for MoreC.xaml
    /// </summary>
    public partial class MoreC : UserControl
    {

        public MoreC()
        {
            InitializeComponent();

            // An empty search string is passed, so each count covers all records.
            totalShifts.Text = new ShiftsM().GetTotalNumberOfRecords("").ToString();
            totalVMS.Text = new VMSsM().GetTotalNumberOfRecords("").ToString();

            // Permissions are fetched again for each check. The settings entry is shown only with
            // update permission for premises.
            if (!new UsersM().GetCurrentUserPermissions().ViewPermissionForShift)
            {
                _Shift_MI_.Visibility = Visibility.Collapsed;
            }
            if (!new UsersM().GetCurrentUserPermissions().ViewPermissionForVMS)
            {
                _VMS_MI_.Visibility = Visibility.Collapsed;
            }
            if (!new UsersM().GetCurrentUserPermissions().UpdatePermissionForPremises)
            {
                _Setting_MI_.Visibility = Visibility.Collapsed;
            }
        
        }

        private void ShiftsListItem_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // These steps work only when the control is hosted in a DashboardWindow.
            DashboardWindow dashboardWindow = Window.GetWindow(this) as DashboardWindow;
            dashboardWindow.DashboardCT.Text = "Shifts";
            // Column 1 of the dashboard grid is collapsed to zero width before the new control is
            // set as the loader's DataContext.
            dashboardWindow.GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            Shifts _shifts = new Shifts();
            dashboardWindow.MultiUsersControlsLoader.DataContext = _shifts;
        }

        private void VmsListItem_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DashboardWindow dashboardWindow = Window.GetWindow(this) as DashboardWindow;
            dashboardWindow.DashboardCT.Text = "VMS";
            dashboardWindow.GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            VMSSettings _vmsSettings = new VMSSettings();
            dashboardWindow.MultiUsersControlsLoader.DataContext = _vmsSettings;
        }

        private void ApplicationSettingsListItem_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // ShowDialog blocks until the settings window is closed.
            SettingWindow sW = new SettingWindow();
            sW.ShowDialog();
        }
    }
}
