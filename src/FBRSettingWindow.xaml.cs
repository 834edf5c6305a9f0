/*
 * Add-or-edit form for one FBR record. The constructor fills the status list and, for a nonzero id
 * whose record is found, copies that record into the fields and remembers its id. Save checks the
 * inputs in order and stops at the first empty one, then inserts when no id was remembered and
 * updates otherwise. A successful save starts a one-second timer whose second tick closes the
 * window, and while that timer runs further saves are ignored. Every message dialog is shown with
 * the save button disabled, and the dialog's closing handler turns it back on.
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
    /// Interaction logic for FBRSettingWindow.xaml
    /// </summary>
    public partial class FBRSettingWindow : Window
    {
        /// <summary>
        /// Started only after a successful insert or update. While it is enabled, _SaveBtn_Click
        /// returns at once until the window closes.
        /// </summary>
        private DispatcherTimer delayforlastmessage;
        /// <summary>
        /// Stays 0 unless the constructor loaded an existing record. 0 means the save inserts a new
        /// row, and any other value means it updates that row.
        /// </summary>
        private int RecordID { get; set; }
        /// <summary>
        /// Starts at 1 so the timer's second tick raises it to 3 and closes the window, about two
        /// seconds after the save message appears.
        /// </summary>
        private int alarmCounter = 1;

        public FBRSettingWindow(int id)
        {
            InitializeComponent();
            new CommonUE().ApplyImgIcon(this);
            delayforlastmessage = new DispatcherTimer();
            Status.ItemsSource = new ListsForCb().StatusDefaultList();
            Status.SelectedIndex = 0;
            POSID.PreviewTextInput += POSID_PreviewTextInput;
            if (id != 0)
            {
                FBR sr = new FBRsM().SelectSingleRecord(id);
                if (sr != null)
                {
                    RecordID = id;
                    FullName.Text = sr.FullName;
                    BaseAddress.Text = sr.BaseAddress;
                    SubOfBaseAddress.Text = sr.SubOfBaseAddress;
                    POSID.Text = sr.POSID.ToString();
                    // Maps the stored status text back to a position in a freshly built copy of
                    // the same default list. FindIndex gives -1 when no entry matches, which
                    // leaves nothing selected.
                    int idx = new ListsForCb().StatusDefaultList().FindIndex(a => a.DisplayText == sr._Status);
                    Status.SelectedIndex = idx;
                    AskBeforeSubmit.IsChecked = new CommonUE().ConvertToBooleanVHE(sr.AskBeforeSubmit);
                }
            }
        }

        private void _WinBtnClose_Click(object sender, RoutedEventArgs e) { Close(); }

        private void POSID_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The regex tests only the typed chunk, not the whole box text. Digits pass, and a dot
            // passes only while the box does not already contain one.
            Regex regex = new Regex("^[0-9]*(?:\\.[0-9]*)?$");

            if (regex.IsMatch(e.Text))
            {
                if (!(e.Text == "." && ((TextBox)sender).Text.Contains(e.Text)))
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }
            else
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Every failure and success path disables the save button before it shows its dialog, so
        /// closing the dialog is what allows another save attempt.
        /// </summary>
        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            _SaveBtn.IsEnabled = true;
        }
        private void _SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            // A save has already succeeded and the window is about to close, so further clicks do
            // nothing.
            if (delayforlastmessage.IsEnabled)
                return;
            // Checks run in field order, and only the first failing field gets focus and a
            // message.
            if (FullName.Text.Equals("") || string.IsNullOrEmpty(FullName.Text))
            {
                _SaveBtn.IsEnabled = false;
                FullName.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter FBR entry name.", "FBR");
            }
            else if (BaseAddress.Text.Equals("") || string.IsNullOrEmpty(BaseAddress.Text))
            {
                _SaveBtn.IsEnabled = false;
                BaseAddress.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter base address.", "FBR");
            }
            else if (SubOfBaseAddress.Text.Equals("") || string.IsNullOrEmpty(SubOfBaseAddress.Text))
            {
                _SaveBtn.IsEnabled = false;
                SubOfBaseAddress.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter sub address of base address.", "FBR");
            }
            else if (POSID.Text.Equals("") || string.IsNullOrEmpty(POSID.Text))
            {
                _SaveBtn.IsEnabled = false;
                POSID.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter POS ID value.", "FBR");
            }
            else if (Status.Text.Equals("Select a Status"))
            {
                _SaveBtn.IsEnabled = false;
                Status.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a status.", "FBR");
            }
            else
            {
                if (RecordID == 0)
                {
                    try
                    {
                        FBRsM oBj = new FBRsM();
                        // Convert.ToInt64 throws on POS ID text that is not a whole number, for
                        // example "12.5", which the input filter allows. That exception ends in
                        // the catch below, and nothing is inserted.
                        FBR sBJ = new FBR()
                        {
                            FullName = FullName.Text,
                            BaseAddress = BaseAddress.Text,
                            SubOfBaseAddress = SubOfBaseAddress.Text,
                            POSID = Convert.ToInt64(POSID.Text),
                            AskBeforeSubmit = (AskBeforeSubmit.IsChecked == true).ToString()
                        };
                        sBJ._Status = Status.SelectedValue.ToString();
                        // Date, time and year are stamped from the clock only on insert. The
                        // update branch leaves them out.
                        sBJ._Date = DateTime.Now.ToString("MM/dd/yyyy");
                        sBJ._Time = DateTime.Now.ToString("HH:mm:ss");
                        sBJ._Year = DateTime.Now.ToString("yyyy");
                        oBj.Insert(sBJ);
                        // The handler is attached only after the insert returns, so a failed save
                        // leaves the timer idle and the window open.
                        delayforlastmessage.Tick += Delayforlastmessage_Tick;
                        delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                        delayforlastmessage.Start();
                        _SaveBtn.IsEnabled = false;
                        DialogBox.ShowMDDialogBox("Message", "A new Record has been added.", "FBR");
                    }
                    catch (Exception)
                    {
                        _SaveBtn.IsEnabled = false;
                        DialogBox.ShowMDDialogBox("Error Message", "Unable to add this new Record.", "FBR");
                    }
                }
                else
                {
                    try
                    {
                        FBRsM oBj = new FBRsM();
                        // Same fields as the insert, plus the remembered ID as text so the update
                        // targets that row.
                        FBR sBJ = new FBR()
                        {
                            ID = RecordID.ToString(),
                            FullName = FullName.Text,
                            BaseAddress = BaseAddress.Text,
                            SubOfBaseAddress = SubOfBaseAddress.Text,
                            POSID = Convert.ToInt64(POSID.Text),
                            AskBeforeSubmit = (AskBeforeSubmit.IsChecked == true).ToString()
                        };
                        sBJ._Status = Status.SelectedValue.ToString();
                        oBj.Update(sBJ);
                        delayforlastmessage.Tick += Delayforlastmessage_Tick;
                        delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                        delayforlastmessage.Start();
                        _SaveBtn.IsEnabled = false;
                        DialogBox.ShowMDDialogBox("Message", "Record has been updated.", "FBR");
                    }
                    catch (Exception)
                    {
                        _SaveBtn.IsEnabled = false;
                        DialogBox.ShowMDDialogBox("Error Message", "Unable to update this new Record.", "FBR");
                    }
                }
            }
        }
        private void Delayforlastmessage_Tick(object sender, EventArgs e)
        {
            alarmCounter++;
            if (alarmCounter == 3)
            {
                // Stop the timer before closing so it does not keep ticking.
                delayforlastmessage.Stop();
                this.Close();
            }
        }
    }
}
