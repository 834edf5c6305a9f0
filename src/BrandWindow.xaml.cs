/*
 * Adds or edits one brand: the constructor chooses the mode from the id it gets, and the save
 * handler validates the name and status and then inserts or updates through BrandsM. Every message
 * is shown through DialogBox with the save button disabled, and DialogHost_DialogClosing turns the
 * button back on when the dialog closes. After a successful save a DispatcherTimer closes the
 * window about two seconds later.
 */
using MaterialDesignThemes.Wpf;
using POS.Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace POS {
    /// <summary>
    /// Interaction logic for BrandWindow.xaml
    /// </summary>
    public partial class BrandWindow : Window {
        /// <summary>
        /// Stays 0 unless the constructor loaded a record; 0 makes save insert, and any other value
        /// makes save update that ID.
        /// </summary>
        private int RecordID {
            get; set;
        }

        DispatcherTimer delayforlastmessage;
        /// <summary>
        /// Counts timer ticks starting from 1, and the window closes when the count reaches 3.
        /// </summary>
        int alarmCounter = 1;

        public BrandWindow(int id) {
            InitializeComponent();
            this.delayforlastmessage = new DispatcherTimer();
            Status.ItemsSource = new ListsForCb().StatusDefaultList();
            Status.SelectedIndex = 0;

            // A nonzero id with no matching record leaves RecordID at 0, so the form acts as a
            // new-record form and saving inserts.
            if(id != 0) {
                Brand record = new BrandsM().SelectSingleRecord(id, null);
                if(record != null) {
                    RecordID = id;
                    BrandName.Text = record.FullName;
                    // The index comes from a fresh list, which lines up with Status.ItemsSource
                    // only if StatusDefaultList returns the same order on each call; with no match
                    // FindIndex gives -1, which leaves no status selected.
                    var ind1 = new ListsForCb().StatusDefaultList().FindIndex(a => a.DisplayText == record._Status);
                    Status.SelectedIndex = ind1;
                }
            }
            new CommonUE().ApplyImgIcon(this);
        }

        private void _WinBtnClose_Click(object sender, RoutedEventArgs e) {
            this.Close();
        }

        private void _SaveBtn_Click(object sender, RoutedEventArgs e) {
            // Clicks are ignored while the close timer runs, which also keeps
            // Delayforlastmessage_Tick from being attached to Tick a second time.
            if (delayforlastmessage.IsEnabled)
                return;
            // The name is checked first and then the status, where the combo text "Select a
            // Status" counts as no choice; each failure disables save until its dialog closes.
            if(BrandName.Text.Equals("") || string.IsNullOrEmpty(BrandName.Text)) {
                _SaveBtn.IsEnabled = false;
                BrandName.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter brand name.", "Brand");
            }
            else if(Status.Text.Equals("Select a Status")) {
                _SaveBtn.IsEnabled = false;
                Status.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a status.", "Brand");
            }
            else {
                if(RecordID == 0) {
                    try {
                        // Date, time and year are each formatted from DateTime.Now as separate
                        // strings, in the order Insert takes them.
                        new BrandsM().Insert(BrandName.Text, Status.SelectedValue.ToString(), DateTime.Now.ToString("MM/dd/yyyy"), DateTime.Now.ToString("HH:mm:ss"), DateTime.Now.ToString("yyyy"));

                        delayforlastmessage.Tick += Delayforlastmessage_Tick;
                        // Ticks every second, and because alarmCounter starts at 1 the second tick
                        // (about 2 s) stops the timer and closes the window.
                        delayforlastmessage.Interval = new TimeSpan(hours: 0, minutes: 0, seconds: 1);
                        delayforlastmessage.Start();
                        _SaveBtn.IsEnabled = false;
                        DialogBox.ShowMDDialogBox("Message", "A new Record has been added.", "Brand");
                    }
                    catch(Exception) {
                        // The timer is not started on failure, so the window stays open for
                        // another try once the dialog closes.
                        _SaveBtn.IsEnabled = false;
                        DialogBox.ShowMDDialogBox("Error Message", "Unable to add this new Record.", "Brand");
                    }
                }
                else {
                    try {
                        new BrandsM().Update(RecordID, BrandName.Text, Status.SelectedValue.ToString());

                        delayforlastmessage.Tick += Delayforlastmessage_Tick;
                        delayforlastmessage.Interval = new TimeSpan(hours: 0, minutes: 0, seconds: 1);
                        delayforlastmessage.Start();
                        _SaveBtn.IsEnabled = false;
                        DialogBox.ShowMDDialogBox("Message", "Record has been updated.", "Brand");
                    }
                    catch(Exception) {
                        _SaveBtn.IsEnabled = false;
                        DialogBox.ShowMDDialogBox("Error Message", "Unable to update this new Record.", "Brand");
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
            _SaveBtn.IsEnabled = true;
        }
    }
}
