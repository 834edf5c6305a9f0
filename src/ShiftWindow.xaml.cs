/*
 * Edits a single shift record. The constructor fills the premises, date-option and status combo
 * boxes and, for a nonzero id, loads the stored shift into them. Start and end times are chosen
 * through two clock dialogs, and their closing handlers parse the dialog text into the two
 * DateTimeOffset fields; those fields are the values actually saved, and the text boxes only
 * mirror them. Save checks the fields in a fixed order, then inserts or updates through ShiftsM,
 * shows a message and starts a one-second timer that closes the window on its second tick. Save
 * stays disabled while a dialog is open and is enabled again when it closes.
 */
using POS.Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Globalization;

namespace POS
{
    public partial class ShiftWindow : Window
    {
        /// <summary>
        /// Zero means a new shift. It is set to the loaded id only when the record is found, and
        /// Save chooses insert or update by it.
        /// </summary>
        private int RecordID { get; set; }
        /// <summary>
        /// Start of the shift on a calendar day. Only its time of day is saved, but the
        /// end-before-start check in Save compares the full instants.
        /// </summary>
        private DateTimeOffset startDateTimeOffsetValue;
        private DateTimeOffset endDateTimeOffsetValue;
        /// <summary>
        /// Runs only after a successful save. Save returns at once while it is enabled, so the
        /// record is not saved again while the window waits to close.
        /// </summary>
        private DispatcherTimer delayforlastmessage;
        /// <summary>
        /// Content object for the start-time clock dialog. DlContent holds a "MM/dd/yyyy hh:mm tt"
        /// string that StartTimePopUp_DialogClosing parses, and it starts as today at midnight.
        /// </summary>
        private DialogBox startTimeObj = new DialogBox { DlContent = DateTime.Now.ToString("MM/dd/yyyy") + " 12:00 AM" };
        private DialogBox endTimeObj = new DialogBox { DlContent = DateTime.Now.ToString("MM/dd/yyyy") + " 12:00 AM" };
        /// <summary>
        /// Counts timer ticks. Starting at 1 and closing at 3 means the window closes on the second
        /// tick.
        /// </summary>
        private int alarmCounter = 1;

        public ShiftWindow(int id)
        {
            this.InitializeComponent();
            new CommonUE().ApplyImgIcon(this);
            this.delayforlastmessage = new DispatcherTimer();
            this.Premises.ItemsSource = new ListsForCb().PremisesDefaultList();
            this.setDateOptions.ItemsSource = new ListsForCb().ShiftDateOptionsDefaultList();
            this.Status.ItemsSource = new ListsForCb().StatusDefaultList();
            if (id != 0)
            {
                Shift sr = new ShiftsM().SelectSingleRecord(id);
                if (sr != null)
                {
                    this.RecordID = id;                    
                    this.Premises.SelectedValue = sr.PremisesId;
                    this.ShiftName.Text = sr.FullName;
                    this.ShiftStartTime.Text = sr.StartTime + " " + sr.StartTimePrd;
                    // The stored time is split into "hh:mm" and an AM/PM part, so it is rejoined
                    // with today's date and parsed in the invariant culture. For example, "09:30"
                    // and "PM" become today at 21:30. Both times get the same date, which the
                    // end-before-start check in Save depends on.
                    this.startDateTimeOffsetValue = DateTimeOffset.Parse(DateTime.Now.ToString("MM/dd/yyyy") + " " + sr.StartTime + " " + sr.StartTimePrd, CultureInfo.InvariantCulture);
                    this.ShiftEndTime.Text = sr.EndTime + " " + sr.EndTimePrd;
                    this.endDateTimeOffsetValue = DateTimeOffset.Parse(DateTime.Now.ToString("MM/dd/yyyy") + " " + sr.EndTime + " " + sr.EndTimePrd, CultureInfo.InvariantCulture);
                    this.setDateOptions.SelectedValue = sr.DateOptions;
                    // Status is matched by its display text. If nothing matches, FindIndex gives
                    // -1 and the combo box is left with no selection.
                    int idx = new ListsForCb().StatusDefaultList().FindIndex(a => a.DisplayText == sr._Status);
                    this.Status.SelectedIndex = idx;
                    return;
                }
                // Reached when the id is unknown. RecordID stays 0 and the defaults in the else
                // branch are not applied, so the combo boxes have no selection.
                DialogBox.ShowMDDialogBox("Error Message", "Unable to locate record.", "Shift");
                return;
            }
            else
            {
                // New shifts start with the first entry of each list selected.
                this.Premises.SelectedIndex = 0;
                this.setDateOptions.SelectedIndex = 0;
                this.Status.SelectedIndex = 0;                
            }
        }

        private void _SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            if (this.delayforlastmessage.IsEnabled)
                return;
            // Checks run top to bottom and stop at the first failure. Each failure disables Save,
            // focuses a field and shows a message, and the dialog-closing handler enables Save
            // again. A value of "-1" counts as no choice.
            if(this.Premises.SelectedValue == null || this.Premises.SelectedValue.ToString().Equals("-1"))
            {
                _SaveBtn.IsEnabled = false;
                this.Premises.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a premises for this shift.", "Shift");
                return;
            }
            else if (string.IsNullOrEmpty(this.ShiftName.Text) || this.ShiftName.Text.Equals(""))
            {
                _SaveBtn.IsEnabled = false;
                this.ShiftName.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter name of this shift.", "Shift");
                return;
            }            
            else if (string.IsNullOrEmpty(this.ShiftName.Text) || this.ShiftName.Text.Equals(""))
            {
                _SaveBtn.IsEnabled = false;
                this.ShiftName.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter name of this shift.", "Shift");
                return;
            }
            else if (string.IsNullOrEmpty(this.ShiftStartTime.Text) || this.ShiftStartTime.Text.Equals(""))
            {
                // A missing start time opens the clock dialog instead of showing an error, and
                // Save is enabled again when that dialog closes.
                _setShiftStartTime.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                return;
            }
            else if (string.IsNullOrEmpty(this.ShiftEndTime.Text) || this.ShiftEndTime.Text.Equals(""))
            {
                _setShiftEndTime.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                return;
            }           
            else if (this.setDateOptions.SelectedValue == null || this.setDateOptions.SelectedValue.ToString().Equals("-1"))
            {
                _SaveBtn.IsEnabled = false;
                this.Status.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a date option for this Shift.", "Shift");
                return;
            }
            else if (this.Status.Text.Equals("Select a Status"))
            {
                _SaveBtn.IsEnabled = false;
                this.Status.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a status.", "Shift");
                return;
            }
            else if(endDateTimeOffsetValue.ToUnixTimeMilliseconds() < startDateTimeOffsetValue.ToUnixTimeMilliseconds())
            {
                _SaveBtn.IsEnabled = false;
                this.ShiftEndTime.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please set Shift End Time greater than Shift Starting Time.", "Shift");
                return;
            }
            else
            {
                if (this.RecordID == 0)
                {
                    try
                    {
                        Shift sr = new Shift();
                        sr.PremisesId = this.Premises.SelectedValue.ToString();
                        sr.FullName = this.ShiftName.Text;
                        // Times are saved as a 12-hour "hh:mm" part plus a separate "tt" part. For
                        // example, 14:05 is stored as "02:05" and "PM".
                        sr.StartTime = startDateTimeOffsetValue.ToString("hh:mm");
                        sr.StartTimePrd = startDateTimeOffsetValue.ToString("tt");

                        sr.EndTime = endDateTimeOffsetValue.ToString("hh:mm");
                        sr.EndTimePrd = endDateTimeOffsetValue.ToString("tt");
                        sr.DateOptions = this.setDateOptions.SelectedValue.ToString();
                        sr._Status = this.Status.SelectedValue.ToString();
                        // Creation stamp made of the date as MM/dd/yyyy, the 24-hour HH:mm:ss time
                        // and the year. Only inserts set these.
                        sr._Date = DateTime.Now.ToString("MM/dd/yyyy");
                        sr._Time = DateTime.Now.ToString("HH:mm:ss");
                        sr._Year = DateTime.Now.ToString("yyyy");
                        new ShiftsM().Insert(sr);
                        // The timer then closes the window through Delayforlastmessage_Tick after
                        // the success message.
                        this.delayforlastmessage.Tick += new EventHandler(Delayforlastmessage_Tick);
                        this.delayforlastmessage.Interval = new TimeSpan(days: 0, hours: 0, minutes: 0, seconds: 1, milliseconds: 0);
                        this.delayforlastmessage.Start();
                        this._SaveBtn.IsEnabled = false;
                        DialogBox.ShowMDDialogBox("Message", "A new Record has been added.", "Shift");
                    }
                    catch (Exception ec)
                    {
                        _SaveBtn.IsEnabled = false;
                        DialogBox.ShowMDDialogBox("Error Message", "Unable to add this new Record.", "Shift");
                    }
                }
                else
                {
                    try
                    {
                        Shift sr = new Shift();
                        // The update carries the loaded id as a string and no creation stamp.
                        sr.ID = this.RecordID.ToString();
                        sr.PremisesId = this.Premises.SelectedValue.ToString();
                        sr.FullName = this.ShiftName.Text;
                        sr.StartTime = startDateTimeOffsetValue.ToString("hh:mm");
                        sr.StartTimePrd = startDateTimeOffsetValue.ToString("tt");

                        sr.EndTime = endDateTimeOffsetValue.ToString("hh:mm");
                        sr.EndTimePrd = endDateTimeOffsetValue.ToString("tt");
                        sr.DateOptions = this.setDateOptions.SelectedValue.ToString();
                        sr._Status = this.Status.SelectedValue.ToString();
                        new ShiftsM().Update(sr);

                        this.delayforlastmessage.Tick += new EventHandler(Delayforlastmessage_Tick);
                        this.delayforlastmessage.Interval = new TimeSpan(days: 0, hours: 0, minutes: 0, seconds: 1, milliseconds: 0);
                        this.delayforlastmessage.Start();
                        this._SaveBtn.IsEnabled = false;
                        DialogBox.ShowMDDialogBox("Message", "Record has been updated.", "Shift");
                    }
                    catch (Exception ec)
                    {
                        _SaveBtn.IsEnabled = false;
                        DialogBox.ShowMDDialogBox("Error Message", "Unable to add this new Record.", "Shift");
                    }
                }
            }            
        }

        private void Delayforlastmessage_Tick(object sender, EventArgs e)
        {
            // With the one-second interval, the first tick takes the counter to 2 and the second
            // to 3. The window therefore closes about two seconds after the message.
            this.alarmCounter++;
            if (this.alarmCounter == 3)
            {
                this.delayforlastmessage.Stop();
                this.Close();
            }
        }

        private void _WinBtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void StartTimePopUp_DialogClosing(object sender, MaterialDesignThemes.Wpf.DialogClosingEventArgs eventArgs)
        {
            // Reads back whatever the clock dialog left in DlContent, parsed in the invariant
            // culture. The text box shows the same value as "hh:mm tt".
            startDateTimeOffsetValue = DateTimeOffset.Parse(startTimeObj.DlContent, CultureInfo.InvariantCulture);
            this.ShiftStartTime.Text = startDateTimeOffsetValue.ToString("hh:mm tt");
            this._SaveBtn.IsEnabled = true;
        }

        private void _setShiftStartTime_Click(object sender, RoutedEventArgs e)
        {
            // When editing, the dialog is preloaded with the current start time so the clock opens
            // there. For a new shift it keeps its last content, which is today at midnight at
            // first.
            if(this.RecordID != 0)
            {
                _SaveBtn.IsEnabled = false;
                startTimeObj.DlContent = startDateTimeOffsetValue.ToString("MM/dd/yyyy hh:mm tt");
                DialogBox.ShowMDDialogBox(startTimeObj, "StartTimeClock");
                return;
            }           
            _SaveBtn.IsEnabled = false;            
            DialogBox.ShowMDDialogBox(startTimeObj, "StartTimeClock");
        }

        /// <summary>
        /// Mirrors the start-time button for the end time, using endTimeObj and the "EndTimeClock"
        /// dialog.
        /// </summary>
        private void _setShiftEndTime_Click(object sender, RoutedEventArgs e)
        {
            if (this.RecordID != 0)
            {
                _SaveBtn.IsEnabled = false;
                endTimeObj.DlContent = endDateTimeOffsetValue.ToString("MM/dd/yyyy hh:mm tt");
                DialogBox.ShowMDDialogBox(endTimeObj, "EndTimeClock");
                return;
            }
            _SaveBtn.IsEnabled = false;
            DialogBox.ShowMDDialogBox(endTimeObj, "EndTimeClock");
        }

        private void EndTimePopUp_DialogClosing(object sender, MaterialDesignThemes.Wpf.DialogClosingEventArgs eventArgs)
        {
            // Mirrors the start-time handler for the end time. Save is enabled again once the time
            // is taken.
            endDateTimeOffsetValue = DateTimeOffset.Parse(endTimeObj.DlContent, CultureInfo.InvariantCulture);
            this.ShiftEndTime.Text = endDateTimeOffsetValue.ToString("hh:mm tt");
            this._SaveBtn.IsEnabled = true;
        }

        private void DialogHost_DialogClosing(object sender, MaterialDesignThemes.Wpf.DialogClosingEventArgs eventArgs)
        {
            // Any other dialog, such as an error or success message, enables Save again when it
            // closes.
            this._SaveBtn.IsEnabled = true;
        }
    }    
}
