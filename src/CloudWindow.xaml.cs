/*
 * Edits one cloud connection record, creating a new one or changing an existing one that the
 * constructor loads by id into the form. Both Save and Test check the fields in a fixed order,
 * show a message for the first one that is empty, and disable mainGrid until the dialog closes
 * (DialogHost_DialogClosing turns it back on). After a successful save, a one-second timer ticks
 * twice and then closes the window. Test sends the form's credentials as an OAuth password grant
 * and only reports whether a token came back. It saves nothing.
 */
using Gma.QrCodeNet.Encoding;
using POS.Model;
using System;
using System.Windows;
using System.Windows.Controls;
using MaterialDesignThemes.Wpf;
using System.Windows.Threading;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace POS
{
    /// <summary>
    /// Interaction logic for CloudWindow.xaml
    /// </summary>
    public partial class CloudWindow : Window
    {
        /// <summary>
        /// Starts only after a successful insert or update. While it is running, Save returns at
        /// once, so the same record cannot be saved twice before the window closes.
        /// </summary>
        private DispatcherTimer delayforlastmessage;
        /// <summary>
        /// Starts at 1 and goes up on each tick. The window closes when it reaches 3, which is
        /// after the second one-second tick, about two seconds after the success message appears.
        /// </summary>
        private int alarmCounter = 1;
        /// <summary>
        /// Zero means a new record that Save will insert. It is set only when the constructor finds
        /// the requested record, so any other value makes Save update that record.
        /// </summary>
        private int RecordID
        {
            get;
            set;
        }

        public CloudWindow(int id)
        {
            InitializeComponent();
            new CommonUE().ApplyImgIcon(this);
            delayforlastmessage = new DispatcherTimer();
            Status.ItemsSource = new ListsForCb().StatusDefaultList();

            Status.SelectedIndex = 0;

            POSID.PreviewTextInput += POSID_PreviewTextInput;

            // With an id of 0, or an id that matches no record, the form stays blank and Status
            // stays on index 0.
            if (id != 0)
            {
                GCloud gc = new GCloudsM().SelectSingleRecord(id);
                if(gc != null)
                {
                    RecordID = id;
                    FullName.Text = gc.FullName;
                    BaseAddress.Text = gc.BaseAddress;
                    SubOfBaseAddress.Text = gc.SubOfBaseAddress;
                    Password.Password = gc.GCPassword;
                    Username.Text = gc.GCUsername;

                    POSKey.Password = gc.PosKey.ToString();
                    POSID.Text = gc.POSID.ToString();

                    // Finds the stored status by its display text. FindIndex returns -1 when
                    // nothing matches, and setting SelectedIndex to -1 leaves no status selected.
                    int tmp = new ListsForCb().StatusDefaultList().FindIndex(c => c.DisplayText == gc._Status);
                    Status.SelectedIndex = tmp;
                    AskBeforeSubmit.IsChecked = new CommonUE().ConvertToBooleanVHE(gc.AskBeforeSubmit);
                }
            }
        }

        private void _WinBtnClose_Click(object sender, RoutedEventArgs e) { Close(); }

        /// <summary>
        /// Checks each piece of typed text before it reaches the box, which restricts POSID to
        /// digits and a decimal point.
        /// </summary>
        private void POSID_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // The pattern matches only the text being typed, not the whole content of the box. For
            // example, "7" and "." match, and "a" is rejected.
            Regex regex = new Regex(@"^[0-9]*(?:\.[0-9]*)?$");
            if (regex.IsMatch(e.Text))
            {
                // A lone "." is blocked when the box already contains one, so typing "1", ".",
                // "5", "." leaves "1.5".
                if (e.Text == "." && ((TextBox)sender).Text.Contains(e.Text))
                    e.Handled = true;
                else
                    e.Handled = false;
            }
            else
                e.Handled = true;
        }

        /// <summary>
        /// Undoes the mainGrid lock that every message in this window sets before it shows its
        /// dialog.
        /// </summary>
        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            mainGrid.IsEnabled = true;
        }

        private void _SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            if (delayforlastmessage.IsEnabled)
                return;
            // The checks stop at the first empty field, in form order: name, base address, sub
            // address, username, password, POS key, POS ID, then status. That field receives
            // focus.
            if (FullName.Text.Equals("") || string.IsNullOrEmpty(FullName.Text))
            {
                mainGrid.IsEnabled = false;
                FullName.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter Cloud entry name.", "GCloud");
                return;
            }
            else if (BaseAddress.Text.Equals("") || string.IsNullOrEmpty(BaseAddress.Text))
            {
                mainGrid.IsEnabled = false;
                BaseAddress.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter base address.", "GCloud");
                return;
            }
            else
            if (SubOfBaseAddress.Text.Equals("") || string.IsNullOrEmpty(SubOfBaseAddress.Text))
            {
                mainGrid.IsEnabled = false;
                SubOfBaseAddress.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter sub address of base address.", "GCloud");
                return;
            }
            else if (Username.Text.Equals("") || string.IsNullOrEmpty(Username.Text))
            {
                mainGrid.IsEnabled = false;
                Username.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter Cloud Username value.", "GCloud");
                return;
            }
            else if (Password.Password.Equals("") || string.IsNullOrEmpty(Password.Password))
            {
                mainGrid.IsEnabled = false;
                Password.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter Cloud Password value.", "GCloud");
                return;
            }
            else if (POSKey.Password.Equals("") || string.IsNullOrEmpty(POSKey.Password))
            {
                mainGrid.IsEnabled = false;
                POSKey.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter POS Key value.", "GCloud");
                return;
            }
            else if (POSID.Text.Equals("") || string.IsNullOrEmpty(POSID.Text))
            {
                mainGrid.IsEnabled = false;
                POSID.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter POS ID value.", "GCloud");
                return;
            }
            else
            if (Status.Text.Equals("Select a Status"))
            {
                mainGrid.IsEnabled = false;
                Status.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a status.", "GCloud");
                return;
            }


            
            // RecordID chooses the path: 0 inserts a new record, and any other value updates that
            // record.
            if (RecordID == 0)
            {
                try
                {
                    GCloudsM gc = new GCloudsM();
                    
                    GCloud _gc = new GCloud()
                    {
                        FullName = FullName.Text, 
                        BaseAddress = BaseAddress.Text, 
                        SubOfBaseAddress = SubOfBaseAddress.Text,
                        POSID = POSID.Text,
                        PosKey = POSKey.Password,
                        GCUsername = Username.Text,
                        GCPassword = Password.Password
                    };
                    // IsChecked is a nullable bool, so a null state is stored as "False". The flag
                    // is kept as the text "True" or "False".
                    _gc.AskBeforeSubmit = (AskBeforeSubmit.IsChecked == true).ToString();
                    _gc._Status = Status.SelectedValue.ToString();
                    // Only inserts stamp the date as MM/dd/yyyy, the 24-hour time, and the year,
                    // all from the local clock. Updates leave these fields out.
                    _gc._Date = DateTime.Now.ToString("MM/dd/yyyy");
                    _gc._Time = DateTime.Now.ToString("HH:mm:ss");
                    _gc._Year = DateTime.Now.ToString("yyyy");

                    gc.Insert(_gc);

                    // Starts the close countdown only when Insert did not throw. A failed save
                    // leaves the window open so the user can correct the form and try again.
                    delayforlastmessage.Tick += Delayforlastmessage_Tick;
                    delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                    delayforlastmessage.Start();
                    mainGrid.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Message", "A new Record has been added.", "GCloud");
                }
                catch (Exception ec)
                {
                    mainGrid.IsEnabled = false;
                    // The exception message is added straight after the fixed text, so the user
                    // sees the reason the insert failed.
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to add this new Record."+ec.Message, "GCloud");
                }
            }
            else
            {
                try
                {
                    GCloudsM gc = new GCloudsM();

                    // The record ID goes in as a string. Password and POS key come from the
                    // password boxes' plain values.
                    GCloud _gc = new GCloud()
                    {
                        ID = RecordID.ToString(),
                        FullName = FullName.Text,
                        BaseAddress = BaseAddress.Text,
                        SubOfBaseAddress = SubOfBaseAddress.Text,

                        POSID = POSID.Text,
                        PosKey = POSKey.Password,
                        GCUsername = Username.Text,
                        GCPassword = Password.Password
                    };
                    _gc.AskBeforeSubmit = (AskBeforeSubmit.IsChecked == true).ToString();
                    _gc._Status = Status.SelectedValue.ToString();

                    gc.Update(_gc);
                    delayforlastmessage.Tick += Delayforlastmessage_Tick;
                    delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                    delayforlastmessage.Start();
                    mainGrid.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Message", "Record has been updated.", "GCloud");
                }
                catch (Exception)
                {
                    mainGrid.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to update this new Record.", "GCloud");
                }
            }
        }

        /// <summary>
        /// Runs once per second after a successful save. At the second tick the counter reaches 3,
        /// so the timer stops and the window closes.
        /// </summary>
        private void Delayforlastmessage_Tick(object sender, EventArgs e)
        {
            alarmCounter++;
            if (alarmCounter == 3)
            {
                delayforlastmessage.Stop();
                Close();
            }
        }

        /// <summary>
        /// Checks that the entered details can obtain a token. It does not look at RecordID or the
        /// save timer, and it does not write anything.
        /// </summary>
        private void _TestBtn_Click(object sender, RoutedEventArgs e)
        {
            // Same checks as Save except username and password, which are sent even when they are
            // empty.
            if (FullName.Text.Equals("") || string.IsNullOrEmpty(FullName.Text))
            {
                mainGrid.IsEnabled = false;
                FullName.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter Cloud entry name.", "GCloud");
                return;
            }
            else if (BaseAddress.Text.Equals("") || string.IsNullOrEmpty(BaseAddress.Text))
            {
                mainGrid.IsEnabled = false;
                BaseAddress.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter base address.", "GCloud");
                return;
            }
            else
            if (SubOfBaseAddress.Text.Equals("") || string.IsNullOrEmpty(SubOfBaseAddress.Text))
            {
                mainGrid.IsEnabled = false;
                SubOfBaseAddress.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter sub address of base address.", "GCloud");
                return;
            }
            else if (POSKey.Password.Equals("") || string.IsNullOrEmpty(POSKey.Password))
            {
                mainGrid.IsEnabled = false;
                POSKey.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter POS Key value.", "GCloud");
                return;
            }
            else if (POSID.Text.Equals("") || string.IsNullOrEmpty(POSID.Text))
            {
                mainGrid.IsEnabled = false;
                POSID.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter POS ID value.", "GCloud");
                return;
            }
            else
            if (Status.Text.Equals("Select a Status"))
            {
                mainGrid.IsEnabled = false;
                Status.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a status.", "GCloud");
                return;
            }

            CloudOnlineOps cloudOnlineOps = new CloudOnlineOps();
            // OAuth password-grant fields: POSID becomes client_id, the POS key becomes
            // client_secret, and the scope is sent empty.
            Dictionary<string, object> loginInfo = new Dictionary<string, object>
            {
                { "grant_type", "password"},
                {"client_id", POSID.Text},
                {"client_secret", POSKey.Password},
                {"username", Username.Text},
                {"password", Password.Password},
                {"scope", ""}

            };
            // A temporary record that carries only the two address parts getToken needs to build
            // its request. Nothing else on it is filled in.
            GCloud gc = new GCloud();
            gc.BaseAddress = BaseAddress.Text;
            gc.SubOfBaseAddress = SubOfBaseAddress.Text;
            string result = cloudOnlineOps.getToken(loginInfo, "/oauth/token", null, gc);
            // Any non-empty token string counts as success. A null or empty result is reported as
            // wrong details.
            if (!string.IsNullOrEmpty(result))
            {
                mainGrid.IsEnabled = false;
                DialogBox.ShowMDDialogBox("Message", "Cloud connection tested successfully, Now you can save it.", "GCloud");
            }
            else
            {
                mainGrid.IsEnabled = false;
                DialogBox.ShowMDDialogBox("Error Message", "Provided details are not correct. Please enter the correct details.", "GCloud");
            }
        }
    }

    
}
