/*
 * Edits one user account. The constructor fills the form from a stored record when given a nonzero
 * id; otherwise it leaves the defaults. The save handler checks the fields in order and then
 * inserts or updates through UsersM. RecordID decides between insert and update. After a
 * successful save, a one-second timer closes the window two ticks later. Any message shown
 * disables the save button until the dialog closing handler turns it back on.
 */
using MaterialDesignThemes.Wpf;
using POS.Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace POS
{
    /// <summary>
    /// Interaction logic for UserWindow.xaml
    /// </summary>
    public partial class UserWindow : Window
    {
        /// <summary>
        /// Stays 0 for a new user. It holds the id only when SelectSingleRecord returned a record,
        /// so a nonzero id with no match still saves as an insert.
        /// </summary>
        private int RecordID { get; set; }
        /// <summary>
        /// Started only after a successful insert or update. While it is enabled, the click handler
        /// ignores further saves.
        /// </summary>
        private DispatcherTimer delayforlastmessage;
        /// <summary>
        /// Starts at 1, so the second tick raises it to 3 and closes the window about two seconds
        /// after the save.
        /// </summary>
        private int alarmCounter = 1;
        public UserWindow(int id)
        {
            InitializeComponent();
            new CommonUE().ApplyImgIcon(this);
            delayforlastmessage = new DispatcherTimer();

            // The lists are bound before any record loads, so the SelectedValue assignments below
            // can match an item.
            Employees.ItemsSource = new ListsForCb().EmployeesDefaultList();
            Roles.ItemsSource = new ListsForCb().RolesDefaultList();
            Status.ItemsSource = new ListsForCb().StatusDefaultList();

            Employees.SelectedIndex = 0;
            Roles.SelectedIndex = 0;
            Status.SelectedIndex = 0;
            if (id != 0)
            {
                User srList = new UsersM().SelectSingleRecord(id);
                if (srList != null)
                {
                    // Any exception while copying fields is caught and ignored, so the window
                    // still opens with whichever fields were set before it.
                    try
                    {
                        RecordID = id;
                        UserName.Text = srList.Username;
                        PassWord.Password = srList.Password;
                        Employees.SelectedValue = srList.EmployeeId;
                        Roles.SelectedValue = srList.RoleId;
                        // Matches the loaded _Status against each item's display text. With no
                        // match, FindIndex returns -1, which leaves the combo box with no
                        // selection.
                        int selectedIndex = new ListsForCb().StatusDefaultList().FindIndex(x => x.DisplayText == srList._Status);
                        Status.SelectedIndex = selectedIndex;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        private void _SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            if (delayforlastmessage.IsEnabled)
                return;
            // The checks run in order, and only the first failing field is reported and focused.
            if (UserName.Text.Equals("") || string.IsNullOrEmpty(UserName.Text))
            {
                _SaveBtn.IsEnabled = false;
                UserName.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter username.", "User");
            }
            else if (PassWord.Password.Equals("") || string.IsNullOrEmpty(PassWord.Password))
            {
                _SaveBtn.IsEnabled = false;
                PassWord.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter password.", "User");
            }
            else if (Employees.SelectedValue == null || Convert.ToInt32(Employees.SelectedValue) == -1)
            {
                _SaveBtn.IsEnabled = false;
                Employees.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please choose an employee.", "User");
            }
            else if (Roles.SelectedValue == null || Convert.ToInt32(Roles.SelectedValue) == -1)
            {
                _SaveBtn.IsEnabled = false;
                Roles.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please choose an Role.", "User");
            }
            else if (Status.Text.Equals("Select a Status"))
            {
                _SaveBtn.IsEnabled = false;
                Status.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a Status.", "User");
            }
            else
            {
                if (RecordID == 0)
                {
                    try
                    {
                        UsersM myM = new UsersM();
                        // isActivationUser is true only when GetTotalNumberOfRecords("") returns
                        // 0. Date, time and year are stored as separate local-clock strings.
                        User user = new User
                        {
                            Username = UserName.Text,
                            Password = PassWord.Password,
                            EmployeeId = Employees.SelectedValue.ToString(),
                            RoleId = Roles.SelectedValue.ToString(),
                            isActivationUser = (myM.GetTotalNumberOfRecords("") > 0) ? false : true,
                            _Status = Status.SelectedValue.ToString(),
                            _Date = DateTime.Now.ToString("MM/dd/yyyy"),
                            _Time = DateTime.Now.ToString("HH:mm:ss"),
                            _Year = DateTime.Now.ToString("yyyy"),
                        };
                        myM.Insert(user);
                        // The timer starts before the message appears, so the close countdown runs
                        // while the dialog is on screen.
                        delayforlastmessage.Tick += Delayforlastmessage_Tick; ;
                        delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                        delayforlastmessage.Start();
                        DialogBox.ShowMDDialogBox("Message", "A new Record has been added.", "User");
                        _SaveBtn.IsEnabled = false;
                    }
                    catch (Exception)
                    {
                        // A failed insert never starts the timer, so the window stays open and the
                        // button comes back when the dialog closes.
                        _SaveBtn.IsEnabled = false;
                        DialogBox.ShowMDDialogBox("Error Message", "Unable to add this new Record.", "User");
                    }
                }
                else
                {
                    try
                    {

                        UsersM myM = new UsersM();
                        // The update carries the id and the editable fields, but no date, time,
                        // year or activation flag.
                        User user = new User
                        {
                            ID = RecordID.ToString(),
                            Username = UserName.Text,
                            Password = PassWord.Password,
                            EmployeeId = Employees.SelectedValue.ToString(),
                            RoleId = Roles.SelectedValue.ToString(),
                            _Status = Status.SelectedValue.ToString(),
                        };
                        myM.Update(user);
                        delayforlastmessage.Tick += Delayforlastmessage_Tick;
                        delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                        delayforlastmessage.Start();
                        _SaveBtn.IsEnabled = false;
                        DialogBox.ShowMDDialogBox("Message", "Record has been updated.", "User");
                    }
                    catch (Exception)
                    {
                        _SaveBtn.IsEnabled = false;
                        DialogBox.ShowMDDialogBox("Error Message", "Unable to update this new Record.", "User");
                    }
                }
            }
        }

        private void _WinBtnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        /// <summary>
        /// The counter goes from 1 to 2 on the first tick and from 2 to 3 on the second, where the
        /// timer stops and the window closes.
        /// </summary>
        private void Delayforlastmessage_Tick(object sender, EventArgs e)
        {
            alarmCounter++;
            if (alarmCounter == 3)
            {
                delayforlastmessage.Stop();
                this.Close();
            }
        }

        /// <summary>
        /// Runs for every dialog in the host. After a success, the timer check in the click handler
        /// still blocks a second save.
        /// </summary>
        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            _SaveBtn.IsEnabled = true;
        }
    }
}
