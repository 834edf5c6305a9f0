/*
 * Changes the signed-in user's password: the save handler checks that all three boxes are filled
 * and that the two new entries match, verifies the current password through UsersM, then stores
 * the new one. mainGrid is disabled while each message dialog is shown, and
 * DialogHost_DialogClosing turns it back on. After a successful change, a one-second
 * DispatcherTimer closes the window on its second tick.
 */
using MaterialDesignThemes.Wpf;
using POS.Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace POS {
    /// <summary>
    /// Interaction logic for ChangeUserLoginPasswordWindow.xaml
    /// </summary>
    public partial class ChangeUserLoginPasswordWindow : Window {
        DispatcherTimer delayforlastmessage;
        int alarmCounter = 1;

        public ChangeUserLoginPasswordWindow() {
            InitializeComponent();
            this.delayforlastmessage = new DispatcherTimer();
            new CommonUE().ApplyImgIcon(this);
        }

        private void _SaveBtn_Click(object sender, RoutedEventArgs e) {
            // Checks run in this order and stop at the first problem, focusing the box that needs
            // attention.
            if(CurrentPassword.Password.Equals("") || string.IsNullOrEmpty(CurrentPassword.Password)) {
                CurrentPassword.Focus();
                mainGrid.IsEnabled = false;
                DialogBox.ShowMDDialogBox("Error Message", "Please enter your current password.", "ChangeUserLoginPassword");
            }
            else if(NewPassword.Password.Equals("") || string.IsNullOrEmpty(NewPassword.Password)) {
                NewPassword.Focus();
                mainGrid.IsEnabled = false;
                DialogBox.ShowMDDialogBox("Error Message", "Please enter your new password.", "ChangeUserLoginPassword");
            }
            else if(ReEnterPassword.Password.Equals("") || string.IsNullOrEmpty(ReEnterPassword.Password)) {
                ReEnterPassword.Focus();
                mainGrid.IsEnabled = false;
                DialogBox.ShowMDDialogBox("Error Message", "Please enter your new password again.", "ChangeUserLoginPassword");
            }
            else {
                // Equals compares ordinally and case-sensitively, so "Secret1" and "secret1" count
                // as a mismatch.
                if(!NewPassword.Password.Equals(ReEnterPassword.Password)) {
                    ReEnterPassword.Focus();
                    mainGrid.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message", "Entered passwords didn't match.", "ChangeUserLoginPassword");
                }
                else {
                    // Requires an "EmployeeId" entry in Application.Current.Properties; if it is
                    // missing the indexer returns null and ToString throws before any password
                    // check.
                    var userEmployeeId = Application.Current.Properties["EmployeeId"].ToString();
                    // The current password is verified first, so a wrong one leads to no
                    // ChangePassword call.
                    if(new UsersM().CheckIfCurrentPasswordMatch(userEmployeeId, CurrentPassword.Password)) {
                        try {
                            new UsersM().ChangePassword(userEmployeeId, NewPassword.Password);

                            delayforlastmessage.Tick += Delayforlastmessage_Tick;
                            // alarmCounter goes 1 to 2 on the first tick and reaches 3 on the
                            // second, about 2 seconds after the confirmation appears.
                            delayforlastmessage.Interval = new TimeSpan(hours: 0, minutes: 0, seconds: 1);
                            delayforlastmessage.Start();
                            mainGrid.IsEnabled = false;
                            DialogBox.ShowMDDialogBox("Message", "Password has been updated.", "ChangeUserLoginPassword");
                        }
                        catch(Exception) {
                            // An exception from ChangePassword leaves the timer off, so the window
                            // stays open.
                            mainGrid.IsEnabled = false;
                            DialogBox.ShowMDDialogBox("Error Message", "Unable to update the password due to unknown error.", "ChangeUserLoginPassword");
                        }
                    }
                    else {
                        CurrentPassword.Focus();
                        mainGrid.IsEnabled = false;
                        DialogBox.ShowMDDialogBox("Error Message", "You current password isn't correct.", "ChangeUserLoginPassword");
                    }
                }
            }
        }

        private void Delayforlastmessage_Tick(object sender, EventArgs e) {
            alarmCounter++;
            if(alarmCounter == 3) {
                delayforlastmessage.Stop();
                this.Close();
            }
        }

        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs) {
            // Runs whenever a message dialog closes, including the success message while the close
            // timer is still running.
            mainGrid.IsEnabled = true;
        }
    }
}
