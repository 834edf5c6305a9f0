/*
 * Adds or edits a contact record whose type (for example "employee") is passed in by the caller
 * and shown in the header label. The constructor fills three drop-downs and, given a non-zero id,
 * loads the contact into the form. Save requires a premises, a salutation, a picked profile image
 * and a status, then inserts or updates and closes the window about two seconds later through a
 * one-second timer. The chosen image file is stored as a Base64 string. Each message disables the
 * Save button until its dialog closes.
 */
using Gma.QrCodeNet.Encoding;
using POS.Model;
using System;
using System.Windows;
using System.Windows.Controls;
using MaterialDesignThemes.Wpf;
using System.Windows.Threading;
using Microsoft.Win32;
using System.IO;

namespace POS
{
    /// <summary>
    /// Interaction logic for ContactWindow.xaml
    /// </summary>
    public partial class ContactWindow : Window
    {
        /// <summary>
        /// Fixed by the caller for this window and passed to both Insert and Update.
        /// </summary>
        private string ContactType
        {
            get;
            set;
        }

        /// <summary>
        /// Base64 text of the chosen image file's bytes, or the stored value when a contact is
        /// loaded. Save will not proceed while it is empty.
        /// </summary>
        private string ProfileImg
        {
            get;
            set;
        }

        private int RecordID
        {
            get;
            set;
        }

        /// <summary>
        /// Running only after a successful save. Save checks it because closing the success dialog
        /// turns the Save button back on.
        /// </summary>
        private DispatcherTimer delayforlastmessage;
        /// <summary>
        /// Goes from 1 to 3 over two ticks, and the window closes at 3.
        /// </summary>
        private int alarmCounter = 1;

        public ContactWindow(string Contacttype, int id)
        {
            InitializeComponent();
            new CommonUE().ApplyImgIcon(this);
            ContactType = Contacttype;
            ContactT.Content = "Record Information Type : " + ContactType;
            Premises.ItemsSource = new ListsForCb().PremisesDefaultList();
            Status.ItemsSource = new ListsForCb().StatusDefaultList();
            Salutation.ItemsSource = new ListsForCb().SalutationDefaultList();
            Premises.SelectedIndex = 0;
            Salutation.SelectedIndex = 0;
            Status.SelectedIndex = 0;
            delayforlastmessage = new DispatcherTimer();
            // RecordID is set only if the contact exists. Otherwise it stays 0 and Save inserts a
            // new contact.
            if(id != 0)
            {
                Contact c = new ContactsM().SelectSingleContact(id);
                if(c != null)
                {
                    RecordID = id;
                    // Premises is matched by its value, the premises id as text. The other two
                    // lists are matched by index below.
                    Premises.SelectedValue = c.PremisesId.ToString();
                    FirstName.Text = c.FirstName;
                    MiddleName.Text = c.MiddleName;
                    LastName.Text = c.LastName;
                    Designation.Text = c.Designation;
                    ContactNum.Text = c.ContactNum;
                    OptContactNum.Text = c.OptlContactNum;
                    TinNtn.Text = c.TinNtn;
                    Email.Text = c.EmailAddr;
                    CNIC.Text = c.CnicNicn;
                    Address.Text = c.Address;
                    ProfileImg = c._Image;
                    ProfileImage.Source = c.PImage;

                    // Salutation is matched on _Value and status on DisplayText. A value with no
                    // match gives -1, which leaves that box with no selection.
                    int tmp = new ListsForCb().SalutationDefaultList().FindIndex(a => a._Value == c.Salutation);
                    Salutation.SelectedIndex = tmp;

                    tmp = new ListsForCb().StatusDefaultList().FindIndex(a => a.DisplayText == c._Status);
                    Status.SelectedIndex = tmp;
                }
            }
        }

        private void _WinBtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void _SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            if (delayforlastmessage.IsEnabled)
                return;
            // A missing selection, or the value "-1", means no premises has been chosen.
            if (Premises.SelectedValue == null || Premises.SelectedValue.ToString().Equals("-1"))
            {
                _SaveBtn.IsEnabled = false;
                Premises.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please choose a premises.", "AddNewEmployee");
                return;
            }
            if (Salutation.Text.Equals("Select a salutation"))
            {
                _SaveBtn.IsEnabled = false;
                Salutation.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please choose a salutation.", "AddNewEmployee");
                return;
            }
            else if(string.IsNullOrEmpty(ProfileImg))
            {
                _SaveBtn.IsEnabled = false;
                _SelectImgBtn.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                return;
            }
            else
            if (Status.Text.Equals("Select a Status"))
            {
                _SaveBtn.IsEnabled = false;
                Status.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a status.", "AddNewEmployee");
                return;
            }



            if (RecordID == 0)
            {
                try
                {
                    ContactsM c = new ContactsM();
                    // The flag before the date stamps is true only when the contact type is
                    // "employee" (ignoring case) and the count of Employee contacts is 0 or less,
                    // that is, for the first employee added.
                    c.Insert(Premises.SelectedValue.ToString(), Salutation.Text, FirstName.Text, MiddleName.Text, LastName.Text, Designation.Text, ContactNum.Text, OptContactNum.Text, TinNtn.Text, Email.Text, CNIC.Text, ContactType, Address.Text, ProfileImg == null ? "" : ProfileImg, Status.SelectedValue.ToString(), ((ContactType.ToLower().Equals("employee") && new ContactsM().GetTotalNumberOfContacts("", "Employee") <= 0)?true:false), DateTime.Now.ToString("MM/dd/yyyy"), DateTime.Now.ToString("HH:mm:ss"), DateTime.Now.ToString("yyyy"));

                    // Starts the close countdown only after Insert returns without throwing.
                    delayforlastmessage.Tick += new EventHandler(delayforlastmessagefunc);
                    delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                    delayforlastmessage.Start();
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Message", "A new Record has been added.", "AddNewEmployee");
                }
                catch (Exception)
                {
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to add this new Record.", "AddNewEmployee");
                }
            }
            else
            {
                try
                {
                    ContactsM c = new ContactsM();
                    // Updates send the same fields keyed by RecordID, without the first-employee
                    // flag or date stamps.
                    c.Update(RecordID, Premises.SelectedValue.ToString(), Salutation.Text, FirstName.Text, MiddleName.Text, LastName.Text, Designation.Text, ContactNum.Text, OptContactNum.Text, TinNtn.Text, Email.Text, CNIC.Text, ContactType, Address.Text, ProfileImg == null ? "" : ProfileImg, Status.SelectedValue.ToString());
                    delayforlastmessage.Tick += new EventHandler(delayforlastmessagefunc);
                    delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                    delayforlastmessage.Start();
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Message", "Record has been updated.", "AddNewEmployee");
                }
                catch (Exception)
                {
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to update this new Record.", "AddNewEmployee");
                }
            }
        }

        /// <summary>
        /// Closes the window on the second tick, when the counter reaches 3.
        /// </summary>
        private void delayforlastmessagefunc(object sender, EventArgs e)
        {
            alarmCounter++;
            if (alarmCounter == 3)
            {
                delayforlastmessage.Stop();
                Close();
            }
        }

        private void _SelectImgBtn_Click(object sender, RoutedEventArgs e)
        {
            // open images for display ... gets the file names
            OpenFileDialog cd = new OpenFileDialog();
            cd.Multiselect = false;
            // Only jpg, jpeg, gif and bmp files are offered.
            cd.Filter = "Image Files(*.jpg; *.jpeg; *.gif; *.bmp)|*.jpg; *.jpeg; *.gif; *.bmp";
            if (cd.ShowDialog() == true)
            {
                _SaveBtn.IsEnabled = true;
                // The whole file is read into memory and Base64-encoded, so the stored text is
                // about a third larger than the file.
                string fifr = Convert.ToBase64String(File.ReadAllBytes(cd.FileName));
                ProfileImg = fifr;
                // Passes the built-in system_user image path along with the new Base64 data for
                // the preview.
                ProfileImage.Source = new CommonUE().GetProfileImage(fifr, @"pack://application:,,,/assets/_imgs/system_user.png");
            }
            else
            {
                // Cancelling the picker disables Save and shows a message. Closing that message
                // turns Save back on.
                _SaveBtn.IsEnabled = false;
                DialogBox.ShowMDDialogBox("Error Message", "Please select a picture for your profile.", "AddNewEmployee");
                return;
            }
        }

        /// <summary>
        /// Turns Save back on after any message, including the success message. The timer check in
        /// Save still blocks a second save.
        /// </summary>
        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            _SaveBtn.IsEnabled = true;
        }
    }
}
