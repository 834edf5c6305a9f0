/*
 * Window that creates or edits one PRA record. The constructor fills the status list, attaches a
 * numeric filter to the POS ID box and, for a nonzero id, loads that record into the fields.
 * Saving checks the fields in a fixed order and stops at the first empty one; it disables Save and
 * shows a dialog, and closing the dialog turns Save back on. A valid form is inserted or updated
 * depending on RecordID, then a one-second timer closes the window after its second tick. While
 * that timer runs, further save clicks are ignored.
 */
using MaterialDesignThemes.Wpf;
using POS.Model;
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace POS
{
    /// <summary>
    /// Interaction logic for PRASettingWindow.xaml
    /// </summary>
    public partial class PRASettingWindow : Window
    {
        /// <summary>
        /// Delays closing so the success message stays visible; its IsEnabled flag also serves as
        /// the "already saved" guard in _SaveBtn_Click.
        /// </summary>
        DispatcherTimer delayforlastmessage;
        public PRASettingWindow(int id)
        {
            InitializeComponent();
            new CommonUE().ApplyImgIcon(this);
            this.delayforlastmessage = new DispatcherTimer();
            //Load
            Status.ItemsSource = new ListsForCb().StatusDefaultList();
            Status.SelectedIndex = 0;
            POSID.PreviewTextInput += new TextCompositionEventHandler(this.POSID_PreviewTextInput);
            // An id of 0 opens an empty form, and RecordID stays 0, which makes Save insert.
            if (id != 0)
            {
                PRA model = new PRAsM().SelectSingleRecord(id);
                if (model != null)
                {
                    // RecordID is set only when the lookup returns a record, so an unknown id
                    // leaves the window in insert mode with empty fields.
                    this.RecordID = id;
                    FullName.Text = model.FullName;
                    BaseAddress.Text = model.BaseAddress;
                    SubOfBaseAddress.Text = model.SubOfBaseAddress;
                    POSID.Text = model.POSID.ToString();                    
                    // FindIndex returns -1 when no entry's DisplayText matches the stored status,
                    // and that index clears the combo's selection.
                    int index = new ListsForCb().StatusDefaultList().FindIndex(a => a.DisplayText == model._Status);
                    Status.SelectedIndex = index;
                    AskBeforeSubmit.IsChecked = new CommonUE().ConvertToBooleanVHE(model.AskBeforeSubmit);                                      
                }
            }
        }

        private void _WinBtnClose_Click(object sender, RoutedEventArgs e) { Close(); }

        /// <summary>
        /// Zero means insert and any other value is the key of the record being updated.
        /// </summary>
        private int RecordID { get; set; }
        /// <summary>
        /// Starts at 1, and each timer tick adds one, so the window closes on the second tick (1 →
        /// 2 → 3).
        /// </summary>
        private int alarmCounter = 1;
        private void POSID_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Only the typed fragment in e.Text is tested, not the box's resulting text. For
            // example, "7" and "." match, while "a" or "-" do not.
            Regex regex = new Regex(@"^[0-9]*(?:\.[0-9]*)?$");
            if (regex.IsMatch(e.Text))
            {
                // If the text is a . then we need to ensure that the existing
                // text does not already contains a . otherwise the user could
                // type ".." which should not be allowed.
                if (e.Text == "." && ((TextBox)sender).Text.Contains(e.Text))
                {
                    e.Handled = true;
                }
                else
                {
                    e.Handled = false;
                }
            }
            else
            {
                // Marking the event handled discards the keystroke before it reaches the TextBox.
                e.Handled = true;
            }
        }
        /// <summary>
        /// Each validation or result dialog disables Save, and this re-enables it when any dialog
        /// on the host closes.
        /// </summary>
        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            _SaveBtn.IsEnabled = true;
        }
        private void _SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            // After a successful save the timer is running, and returning here prevents the same
            // record from being written twice before the window closes.
            if (this.delayforlastmessage.IsEnabled)
                return;
            // The checks run in field order and stop at the first failure, so only the earliest
            // empty field gets focus and a message.
            if (FullName.Text.Equals("") || string.IsNullOrEmpty(FullName.Text))
            {
                _SaveBtn.IsEnabled = false;
                FullName.Focus();                
                DialogBox.ShowMDDialogBox("Error Message", "Please enter PRA entry name.","PRA");
                return;
            }
            if (BaseAddress.Text.Equals("") || string.IsNullOrEmpty(BaseAddress.Text))
            {
                _SaveBtn.IsEnabled = false;
                BaseAddress.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter base address.", "PRA");
                return;
            }
            if (SubOfBaseAddress.Text.Equals("") || string.IsNullOrEmpty(SubOfBaseAddress.Text))
            {
                _SaveBtn.IsEnabled = false;
                SubOfBaseAddress.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter sub address of base address.", "PRA");
                return;
            }
            if (POSID.Text.Equals("") || string.IsNullOrEmpty(POSID.Text))
            {
                _SaveBtn.IsEnabled = false;
                POSID.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter POS ID value.", "PRA");
                return;
            }           
            // Compares the displayed text against the prompt entry to detect that no real status
            // was chosen.
            if (Status.Text.Equals("Select a Status"))
            {
                _SaveBtn.IsEnabled = false;
                Status.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a status.", "PRA");
                return;
            }

            //Insert
            if (this.RecordID == 0)
            {
                // Convert.ToInt64 throws on input the key filter lets through, such as "." or
                // "1.5", and on values beyond long's range. The catch then reports failure and
                // keeps the form open.
                try
                {
                    PRAsM pra = new PRAsM();
                    // Date, time and year stamps are filled only on insert, and the update model
                    // below leaves them unset.
                    PRA model = new PRA
                    {                       
                        FullName = FullName.Text,
                        BaseAddress = BaseAddress.Text,
                        SubOfBaseAddress = SubOfBaseAddress.Text,
                        POSID = Convert.ToInt64(POSID.Text),
                        AskBeforeSubmit = (AskBeforeSubmit.IsChecked == true).ToString(),
                        _Status = Status.SelectedValue.ToString(),
                        _Date = DateTime.Now.ToString("MM/dd/yyyy"),
                        _Time = DateTime.Now.ToString("HH:mm:ss"),
                        _Year = DateTime.Now.ToString("yyyy"),
                    };
                    pra.Insert(model);
                    // A one-second interval with the counter rule means the window closes about
                    // two seconds after the message appears.
                    this.delayforlastmessage.Tick += new EventHandler(this.Delayforlastmessage_Tick);
                    this.delayforlastmessage.Interval = new System.TimeSpan(0, 0, 1);
                    this.delayforlastmessage.Start();
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Message", "A new Record has been added.", "PRA");                    
                }
                catch (Exception)
                {
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to add this new Record.", "PRA");
                    return;
                }
            }
            else
            {
                try
                {
                    PRAsM pra = new PRAsM();
                    // The record key is passed as the string form of RecordID.
                    PRA model = new PRA
                    {
                        ID = this.RecordID.ToString(),
                        FullName = FullName.Text,
                        BaseAddress = BaseAddress.Text,
                        SubOfBaseAddress = SubOfBaseAddress.Text,
                        POSID = Convert.ToInt64(POSID.Text),
                        AskBeforeSubmit = (AskBeforeSubmit.IsChecked == true).ToString(),
                        _Status = Status.SelectedValue.ToString(),
                    };
                    pra.Update(model);
                    this.delayforlastmessage.Tick += new EventHandler(this.Delayforlastmessage_Tick);
                    this.delayforlastmessage.Interval = new System.TimeSpan(0, 0, 1);
                    this.delayforlastmessage.Start();
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Message", "Record has been updated.", "PRA");                    
                }
                catch (Exception)
                {
                    _SaveBtn.IsEnabled = false;
                    // Save stays disabled until the error dialog closes, and the form remains open
                    // so the values can be corrected.
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to update this new Record.", "PRA");
                    return;
                }
            }
        }
        private void Delayforlastmessage_Tick(object sender, System.EventArgs e)
        {
            alarmCounter++;
            if (alarmCounter == 3)
            {
                // Stopping before Close keeps the timer from ticking again into a closed window.
                this.delayforlastmessage.Stop();
                Close();
            }
        }
    }
}
