/*
 * Edits one manufacturer record, either a new one (id 0) or an existing one loaded by ID, and
 * saves it through ManufacturersM. The save handler checks the name and the status, then inserts
 * or updates depending on RecordID. It then shows a dialog and starts a one-second timer whose
 * handler closes the window on its second tick. Every error path disables the save button and
 * relies on the dialog-closing handler to enable it again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using POS.Model;
using System.Windows.Threading;

namespace POS
{
    /// <summary>
    /// Interaction logic for ManufacturerWindow.xaml
    /// </summary>
    public partial class ManufacturerWindow : Window
    {
        #region Reference Object and Private Variables

        /// <summary>
        /// ID of the record being edited. It stays 0 for a new record and decides between insert
        /// and update in the save handler.
        /// </summary>
        private int RecordID { get; set; }

        private String ProfileImg { get; set; }
        /// <summary>
        /// Started only after a successful save. While it is enabled, further save clicks are
        /// ignored, and its ticks count toward closing the window.
        /// </summary>
        DispatcherTimer delayforlastmessage;
        /// <summary>
        /// Starts at 1 and the tick handler closes at 3, so the window closes on the second tick,
        /// about two seconds after the timer starts.
        /// </summary>
        int alarmCounter = 1;
        #endregion

        public ManufacturerWindow(int id)
        {
            InitializeComponent(); new CommonUE().ApplyImgIcon(this);
            delayforlastmessage = new DispatcherTimer();
            // Status starts on the first entry of the default list and is replaced below when an
            // existing record is found.
            Status.ItemsSource = new ListsForCb().StatusDefaultList();
            Status.SelectedIndex = 0;

            if (id!=0)
            {
                Manufacturer _Manufacturer = new ManufacturersM().SelectSingleManufacturer(id);
                if (_Manufacturer != null)
                {
                    RecordID = id;
                    ManufacturerName.Text = _Manufacturer.FullName;                    
                    // A fresh copy of the same list is searched for the stored status text.
                    // FindIndex returns -1 when nothing matches, which leaves the combo box with
                    // no selection.
                    int statusIndex = new ListsForCb().StatusDefaultList().FindIndex(a => a.DisplayText==_Manufacturer._Status);                    
                    Status.SelectedIndex = statusIndex;
                }
                else
                {
                    // The lookup returned null, so RecordID stays 0 and the save button is
                    // disabled while the error is shown.
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to locate record.", "Manufacturer");
                }
            }
        }

        #region Cross Button

        private void _WinBtnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        #endregion

        #region Save New Record

        private void _SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            // After a successful save the close timer is running, so repeated clicks do nothing.
            // This also keeps the Tick handler from being attached a second time.
            if (delayforlastmessage.IsEnabled)
                return;
            // Only empty or null text is rejected, so a name made only of spaces passes.
            if (ManufacturerName.Text.Equals("") || string.IsNullOrEmpty(ManufacturerName.Text))
            {
                _SaveBtn.IsEnabled = false;
                ManufacturerName.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter manufacturer name.", "Manufacturer");
                return;
            }
            // Compares the displayed text with the prompt entry's text rather than checking the
            // selected index.
            if (Status.Text.Equals("Select a Status"))
            {
                _SaveBtn.IsEnabled = false;
                Status.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a status.", "Manufacturer");
                return;
            }

            if (RecordID == 0) //New Record
            {
                try
                {
                    // Date, time and year are passed as separate strings. In these custom formats
                    // "/" is replaced by the current culture's date separator.
                    new ManufacturersM().Insert(ManufacturerName.Text, Status.SelectedValue.ToString(), DateTime.Now.ToString("MM/dd/yyyy"), DateTime.Now.ToString("HH:mm:ss"), DateTime.Now.ToString("yyyy"));
                    delayforlastmessage.Tick += new EventHandler(Delayforlastmessage_Tick);
                    delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                    delayforlastmessage.Start();
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Message", "A new Record has been added.", "Manufacturer");
                }
                catch (Exception)
                {
                    // A failed insert leaves the window open with the entered values and does not
                    // start the timer, so the user can try again once the dialog closes.
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to add this new Record.", "Manufacturer");
                }
            }
            else //Updating the Record
            {
                try
                {
                    new ManufacturersM().Update(RecordID, ManufacturerName.Text, Status.SelectedValue.ToString());
                    delayforlastmessage.Tick += new EventHandler(Delayforlastmessage_Tick);
                    delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                    delayforlastmessage.Start();
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Message", "Record has been updated.", "Manufacturer");
                }
                catch (Exception)
                {
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to update this new Record.", "Manufacturer");
                }
            }
        }
        /// <summary>
        /// Worked example: the first tick moves alarmCounter from 1 to 2 and nothing happens. The
        /// second tick moves it to 3, which stops the timer so no further ticks fire, then closes.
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
        /// Runs after every message, success or error. After a success the timer guard in the save
        /// handler still blocks another save.
        /// </summary>
        private void DialogHost_DialogClosing(object sender, MaterialDesignThemes.Wpf.DialogClosingEventArgs eventArgs)
        {
            _SaveBtn.IsEnabled = true;
        }
        #endregion
    }
}
