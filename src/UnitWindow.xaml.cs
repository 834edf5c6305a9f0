/*
 * Edits one unit record. A nonzero id loads the name, short name and status into the form. The
 * save handler checks them, then inserts or updates through Model.UnitsM according to RecordID.
 * Failed checks and both save outcomes disable the save button and show a dialog, and
 * DialogHost_DialogClosing enables the button again. A successful save also starts a one-second
 * timer that closes the window on its second tick, and save clicks are ignored until then.
 */
using MaterialDesignThemes.Wpf;
using System;
using System.Windows;
using System.Windows.Threading;

namespace POS
{
    /// <summary>
    /// Interaction logic for UnitWindow.xaml
    /// </summary>
    public partial class UnitWindow : Window
    {
        public UnitWindow(int id)
        {
            InitializeComponent();

            // Load App select icon
            Model.CommonUE cmue = new Model.CommonUE();
            cmue.ApplyImgIcon(this);

            // Delay after add or update
            delayforlastmessage = new DispatcherTimer();


            Status.ItemsSource = new Model.ListsForCb().StatusDefaultList();
            Status.SelectedIndex = 0;

            if (id != 0)
            {
                Model.UnitsM DLRData = new Model.UnitsM();
                // The second argument is passed as null. If no record is returned, no message is
                // shown, the form stays empty and RecordID stays 0, so saving inserts a new unit.
                Model.Unit selectedrrd = DLRData.SelectSingleRecord(id, null);
                if (selectedrrd != null)
                {
                    RecordID = id;

                    UnitName.Text = selectedrrd.FullName;
                    ShortName.Text = selectedrrd.ShortName;
                    // FindIndex returns -1 when the stored status matches no DisplayText, which
                    // leaves the combo with no selection.
                    int pi = new Model.ListsForCb().StatusDefaultList().FindIndex(x => x.DisplayText == selectedrrd._Status);
                    Status.SelectedIndex = pi;
                }
            }
        }


        /// <summary>
        /// These are declared after the constructor, but field initializers such as alarmCounter =
        /// 1 run before the constructor body, so the order has no effect.
        /// </summary>
        private int RecordID { get; set; }
        private DispatcherTimer delayforlastmessage;
        private int alarmCounter = 1;


        private void _WinBtnClose_Click(object sender, RoutedEventArgs e)
        {
            // Close Record Window
            this.Close();
        }

        private void _SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            // Returns at once while the close timer runs, so the save cannot repeat during the two
            // seconds before the window closes.
            if (this.delayforlastmessage.IsEnabled)
                return;
            if (UnitName.Text.Equals("") || String.IsNullOrEmpty(UnitName.Text))
            {
                _SaveBtn.IsEnabled = false;
                UnitName.Focus();
                Model.DialogBox.ShowMDDialogBox("Error Message", "Please enter unit full name.", "Unit");
            }
            else if (ShortName.Text.Equals("") || String.IsNullOrEmpty(ShortName.Text))
            {
                _SaveBtn.IsEnabled = false;
                ShortName.Focus();
                Model.DialogBox.ShowMDDialogBox("Error Message", "Please enter unit short name.", "Unit");
            }
            else if (Status.Text.Equals("Select a Status"))
            {
                // The combo text "Select a Status" counts as no status chosen.
                _SaveBtn.IsEnabled = false;
                Status.Focus();
                Model.DialogBox.ShowMDDialogBox("Error Message", "Please select a status.", "Unit");
            }
            else
            {
                if (RecordID == 0)
                {
                    // Add new Unit Data
                    try
                    {
                        Model.UnitsM DLRData = new Model.UnitsM();
                        // Creation date, time and year are stored as separate formatted strings:
                        // MM/dd/yyyy, HH:mm:ss and yyyy.
                        DLRData.Insert(
                            UnitName.Text,
                            ShortName.Text,
                            Status.SelectedValue.ToString(),
                            DateTime.Now.ToString("MM/dd/yyyy"),
                            DateTime.Now.ToString("HH:mm:ss"),
                            DateTime.Now.ToString("yyyy")
                        );
                        this.delayforlastmessage.Tick += new EventHandler(Delayforlastmessage_Tick);
                        this.delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                        this.delayforlastmessage.Start();
                        // The button is disabled on both success and failure. Closing the message
                        // dialog turns it back on, but after a success the running timer still
                        // blocks clicks and closes the window.
                        _SaveBtn.IsEnabled = false;
                        Model.DialogBox.ShowMDDialogBox("Message", "A new Record has been added.", "Unit");
                    }
                    catch (Exception)
                    {
                        _SaveBtn.IsEnabled = false;
                        Model.DialogBox.ShowMDDialogBox("Error Message", "Unable to add this new Record.", "Unit");
                    }
                }
                else
                {
                    // Update Unit Data
                    try
                    {
                        Model.UnitsM DLRData = new Model.UnitsM();
                        DLRData.Update(
                            RecordID,
                            UnitName.Text,
                            ShortName.Text,
                            Status.SelectedValue.ToString()
                        );
                        this.delayforlastmessage.Tick += new EventHandler(Delayforlastmessage_Tick);
                        this.delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                        this.delayforlastmessage.Start();
                       _SaveBtn.IsEnabled = false;
                        Model.DialogBox.ShowMDDialogBox("Message", "Record has been updated.", "Unit");
                    }
                    catch (Exception)
                    {
                        _SaveBtn.IsEnabled = false;
                        Model.DialogBox.ShowMDDialogBox("Error Message", "Unable to update this new Record.", "Unit");
                    }
                }
            }
        }

        private void Delayforlastmessage_Tick(object sender, EventArgs e)
        {
            this.alarmCounter++;
            // alarmCounter starts at 1, so it reaches 3 on the second tick, about two seconds
            // after the save.
            if (this.alarmCounter == 3)
            {
                this.delayforlastmessage.Stop();
                this.Close();
            }
        }

        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            _SaveBtn.IsEnabled = true;
        }
    }
}
