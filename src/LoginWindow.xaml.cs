using log4net;
using MaterialDesignThemes.Wpf;
using POS.Model;
using System;
using System.Reflection;
using System.Windows;

namespace POS
{
    /// <summary>
    /// Interaction logic for LoginWindow.xaml. First window of the application (StartupUri) and
    /// the one the dashboard's log-out opens again.
    /// </summary>
    public partial class LoginWindow : Window
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private const string DialogId = "Login";

        public LoginWindow()
        {
            InitializeComponent();
            // The icon comes from the database, so it is read only when the database answers.
            if (new DbConn().CheckServerConn())
                new CommonUE().ApplyImgIcon(this);
        }

        /// <summary>
        /// Runs once the window is on screen, when its DialogHost is loaded and can show messages.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            if (!PassesLicenceGate())
                return;
            CheckDatabase();
            userName.Focus();
        }

        /// <summary>
        /// True when Key.lic holds a valid offline or cloud key. Otherwise the file is deleted,
        /// this window is hidden and the activation window opened in its place.
        /// </summary>
        private bool PassesLicenceGate()
        {
            if (IsActivated())
                return true;

            Activation activation = new Activation();
            activation.deleteActivationFile();
            Hide();
            ActivationWindow activationWindow = new ActivationWindow();
            activationWindow.Closed += ActivationWindow_Closed;
            activationWindow.Show();
            return false;
        }

        private static bool IsActivated()
        {
            Activation activation = new Activation();
            // Both checks throw when Key.lic is missing or unreadable: that counts as not activated.
            try
            {
                if (activation.checkActivation())
                    return true;
            }
            catch (Exception ex)
            {
                log.Info("Offline licence check failed: " + ex.Message);
            }
            try
            {
                if (activation.checkCloudActivation())
                    return true;
            }
            catch (Exception ex)
            {
                log.Info("Cloud licence check failed: " + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// The activation window only closes itself (offline activation then runs the first-time
        /// setup), so the hidden login comes back here: shown again when a valid key was saved,
        /// otherwise closed, which ends the application.
        /// </summary>
        private void ActivationWindow_Closed(object sender, EventArgs e)
        {
            if (IsActivated())
            {
                Show();
                CheckDatabase();
                userName.Focus();
            }
            else
            {
                Close();
            }
        }

        private bool CheckDatabase()
        {
            if (new DbConn().CheckServerConn())
                return true;
            log.Error("Unable to connect to the database.");
            MainGrid.IsEnabled = false;
            DialogBox.ShowMDDialogBox("Error Message", "Unable to connect to the database, kindly contact your system administrator.", DialogId);
            return false;
        }

        private void _LoginBtn_Click(object sender, RoutedEventArgs e)
        {
            if (!PassesLicenceGate())
                return;

            if (string.IsNullOrEmpty(userName.Text))
            {
                userName.Focus();
                MainGrid.IsEnabled = false;
                DialogBox.ShowMDDialogBox("Error Message", "Please enter your username.", DialogId);
                return;
            }
            if (string.IsNullOrEmpty(passWord.Password))
            {
                passWord.Focus();
                MainGrid.IsEnabled = false;
                DialogBox.ShowMDDialogBox("Error Message", "Please enter your password.", DialogId);
                return;
            }
            if (!CheckDatabase())
                return;

            User u;
            try
            {
                u = new UsersM().VerifyCredentials(userName.Text, passWord.Password);
            }
            catch (Exception ex)
            {
                log.Error("Login failed: " + ex.Message, ex);
                MainGrid.IsEnabled = false;
                DialogBox.ShowMDDialogBox("Error Message", "Unable to verify your credentials, kindly contact your system administrator.", DialogId);
                return;
            }
            if (u == null)
            {
                passWord.Clear();
                passWord.Focus();
                MainGrid.IsEnabled = false;
                DialogBox.ShowMDDialogBox("Error Message", "Invalid username or password.", DialogId);
                return;
            }

            Application.Current.Properties["UserId"] = u.ID;
            Application.Current.Properties["RoleId"] = u.RoleId;
            Application.Current.Properties["EmployeeId"] = u.EmployeeId;
            // The dashboard is shown before this window closes so the application keeps a window
            // open; its log-out opens a new LoginWindow.
            new DashboardWindow().Show();
            Close();
        }

        /// <summary>
        /// The forgot-password window closes itself when done, so the login stays open behind it.
        /// </summary>
        private void _ForgotPassword_Click(object sender, RoutedEventArgs e)
        {
            // It reads the database from its constructor on.
            if (!CheckDatabase())
                return;
            ForgotPasswordWindow forgotPasswordWindow = new ForgotPasswordWindow();
            forgotPasswordWindow.Owner = this;
            forgotPasswordWindow.ShowDialog();
        }

        private void _WinBtnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            MainGrid.IsEnabled = true;
        }
    }
}
