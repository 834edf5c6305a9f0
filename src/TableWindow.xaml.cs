/*
 * Adds or edits a table record that has a name and a status. The constructor loads the status list
 * and, for a nonzero id, the stored record. Save checks the name and status, then inserts or
 * updates through TablesM, shows a message and starts a one-second timer whose second tick closes
 * the window. While that timer runs, closing the message dialog leaves Save disabled.
 */
using POS.Model;
using System;
using System.Windows;
using System.Windows.Threading;

namespace POS
{
    public partial class TableWindow : Window
    {
        /// <summary>
        /// Zero means a new table. It stays zero when the given id is not found, so Save then
        /// inserts instead of updating.
        /// </summary>
        private int RecordID { get; set; }
        private DispatcherTimer delayforlastmessage;
        /// <summary>
        /// Starts at 1 so that the window closes when the second one-second tick brings it to 3.
        /// </summary>
        private int alarmCounter = 1;

        public TableWindow(int id)
        {
            this.InitializeComponent();
            new CommonUE().ApplyImgIcon(this);
            this.delayforlastmessage = new DispatcherTimer();
            this.Status.ItemsSource = new ListsForCb().StatusDefaultList();
            // The first status in the list is the default, and loading a record below overrides
            // it.
            this.Status.SelectedIndex = 0;
            if (id != 0)
            {
                Table sr = new TablesM().SelectSingleRecord(id);
                if (sr != null)
                {
                    this.RecordID = id;
                    this.TableName.Text = sr.FullName;
                    // Matched by display text. No match gives -1 and leaves the status box with no
                    // selection.
                    int idx = new ListsForCb().StatusDefaultList().FindIndex(a => a.DisplayText == sr._Status);
                    this.Status.SelectedIndex = idx;
                }
            }
        }

        private void _WinBtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void _SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            // Each failed check disables Save, focuses the field and shows a message. The
            // dialog-closing handler enables Save again.
            if (this.TableName.Text.Equals("") || string.IsNullOrEmpty(this.TableName.Text))
            {
                _SaveBtn.IsEnabled = false;
                this.TableName.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter unit name.", "Table");
                return;
            }            
            else if (this.Status.Text.Equals("Select a Status"))
            {
                _SaveBtn.IsEnabled = false;
                this.Status.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a status.", "Table");
                return;
            }
            else
            {
                if(this.RecordID == 0)
                {
                    try
                    {
                        // Insert takes the name, the status value and a creation stamp made of the
                        // date (MM/dd/yyyy), the 24-hour time and the year.
                        new TablesM().Insert(this.TableName.Text, this.Status.SelectedValue.ToString(), DateTime.Now.ToString("MM/dd/yyyy"), DateTime.Now.ToString("HH:mm:ss"), DateTime.Now.ToString("yyyy"));

                        this.delayforlastmessage.Tick += new EventHandler(Delayforlastmessage_Tick);
                        this.delayforlastmessage.Interval = new TimeSpan(days: 0, hours: 0, minutes: 0, seconds: 1, milliseconds: 0);
                        this.delayforlastmessage.Start();
                        this._SaveBtn.IsEnabled = false;
                        DialogBox.ShowMDDialogBox("Message", "A new Record has been added.", "Table");
                    }
                    catch(Exception ec)
                    {
                        _SaveBtn.IsEnabled = false;
                        DialogBox.ShowMDDialogBox("Error Message", "Unable to add this new Record.", "Table");
                    }
                }
                else
                {
                    try
                    {
                        // Update changes only the name and status of the loaded record.
                        new TablesM().Update(this.RecordID, this.TableName.Text, this.Status.SelectedValue.ToString());
                        this.delayforlastmessage.Tick += new EventHandler(Delayforlastmessage_Tick);
                        this.delayforlastmessage.Interval = new TimeSpan(days: 0, hours: 0, minutes: 0, seconds: 1, milliseconds: 0);
                        this.delayforlastmessage.Start();
                        this._SaveBtn.IsEnabled = false;
                        DialogBox.ShowMDDialogBox("Message", "Record has been updated.", "Table");
                    }
                    catch(Exception ec)
                    {
                        _SaveBtn.IsEnabled = false;
                        DialogBox.ShowMDDialogBox("Error Message", "Unable to update this new Record.", "Table");
                    }
                }
            }
        }

        private void Delayforlastmessage_Tick(object sender, EventArgs e)
        {
            this.alarmCounter++;
            // After two ticks, about two seconds after the message, the timer stops and the window
            // closes.
            if (this.alarmCounter == 3)
            {
                this.delayforlastmessage.Stop();
                this.Close();
            }
        }

        /// <summary>
        /// Save is enabled again when a message dialog closes, unless the window is about to close.
        /// </summary>
        private void DialogHost_DialogClosing(object sender, MaterialDesignThemes.Wpf.DialogClosingEventArgs eventArgs)
        {
            if (!this.delayforlastmessage.IsEnabled)
                this._SaveBtn.IsEnabled = true;
        }
    }    
}
