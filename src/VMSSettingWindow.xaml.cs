/*
 * Edits one VMS entry: its name, base and sub address, PAC, installed certificate name, status and
 * an ask-before-submit flag. The constructor loads a stored entry when given a nonzero id. The
 * save handler checks the five text fields and then the status, in that order, before inserting or
 * updating through VMSsM. RecordID chooses between insert and update. A one-second timer closes
 * the window two ticks after a successful save and blocks repeat clicks while it runs. Each
 * message disables saving until its dialog closes.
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
    /// Interaction logic for VMSSettingWindow.xaml
    /// </summary>
    public partial class VMSSettingWindow : Window
    {
        /// <summary>
        /// Set only when a stored entry loads, so 0 always leads to an insert.
        /// </summary>
        private int RecordID { get; set; }
        /// <summary>
        /// Enabled from a successful save until the window closes. The click handler returns at
        /// once while it runs.
        /// </summary>
        private DispatcherTimer delayforlastmessage;
        /// <summary>
        /// Reaching 3 takes two ticks, so the window closes about two seconds after the save.
        /// </summary>
        private int alarmCounter = 1;
        public VMSSettingWindow(int id)
        {
            InitializeComponent();
            new CommonUE().ApplyImgIcon(this);
            delayforlastmessage = new DispatcherTimer();

            Status.ItemsSource = new ListsForCb().StatusDefaultList();
            Status.SelectedIndex = 0;
            if (id != 0)
            {
                // There is no try block here, so an exception while loading or copying fields
                // leaves the constructor.
                VMS srList = new VMSsM().SelectSingleRecord(id);
                if (srList != null)
                {
                    RecordID = id;
                    FullName.Text = srList.FullName;
                    BaseAddress.Text = srList.BaseAddress;
                    SubOfBaseAddress.Text = srList.SubOfBaseAddress;
                    PAC.Text = srList.PAC;
                    InstalledCertificateName.Text = srList.InstalledCertificateName;
                    // If no status item's display text equals the stored _Status, FindIndex
                    // returns -1 and the combo box shows no selection.
                    int selectedIndex = new ListsForCb().StatusDefaultList().FindIndex(x => x.DisplayText == srList._Status);
                    Status.SelectedIndex = selectedIndex;
                    // The stored string is turned back into the check box state by
                    // ConvertToBooleanVHE.
                    AskBeforeSubmit.IsChecked = new CommonUE().ConvertToBooleanVHE(srList.AskBeforeSubmit);
                }
            }
        }

        private void _WinBtnClose_Click(object sender, RoutedEventArgs e) { Close(); }

        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            _SaveBtn.IsEnabled = true;
        }

        private void _SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            if (delayforlastmessage.IsEnabled)
                return;
            // Only the first empty field is reported and focused; the fields after it are not
            // checked until the next click.
            if (FullName.Text.Equals("") || string.IsNullOrEmpty(FullName.Text))
            {
                _SaveBtn.IsEnabled = false;
                FullName.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter vms entry name.", "VMS");
            }
            else if (BaseAddress.Text.Equals("") || string.IsNullOrEmpty(BaseAddress.Text))
            {
                _SaveBtn.IsEnabled = false;
                BaseAddress.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter base address.", "VMS");
            }
            else if (SubOfBaseAddress.Text.Equals("") || string.IsNullOrEmpty(SubOfBaseAddress.Text))
            {
                _SaveBtn.IsEnabled = false;
                SubOfBaseAddress.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter sub address of base address.", "VMS");
            }
            else if (PAC.Text.Equals("") || string.IsNullOrEmpty(PAC.Text))
            {
                _SaveBtn.IsEnabled = false;
                PAC.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter PAC value.", "VMS");
            }
            else if (InstalledCertificateName.Text.Equals("") || string.IsNullOrEmpty(InstalledCertificateName.Text))
            {
                _SaveBtn.IsEnabled = false;
                InstalledCertificateName.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter installed certficate name.", "VMS");
            }
            else if (Status.Text.Equals("Select a Status"))
            {
                _SaveBtn.IsEnabled = false;
                Status.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a status.", "VMS");
            }
            else
            {
                if (RecordID == 0)
                {
                    try
                    {
                        VMSsM myM = new VMSsM();
                        // AskBeforeSubmit is stored as "True" or "False". A null IsChecked fails
                        // the == true test and saves as "False". Date, time and year come from the
                        // local clock as separate strings.
                        VMS vms = new VMS
                        {
                            FullName = FullName.Text,
                            BaseAddress = BaseAddress.Text,
                            SubOfBaseAddress = SubOfBaseAddress.Text,
                            PAC = PAC.Text,
                            InstalledCertificateName = InstalledCertificateName.Text,
                            AskBeforeSubmit = (AskBeforeSubmit.IsChecked == true).ToString(),
                            _Status = Status.SelectedValue.ToString(),
                            _Date = DateTime.Now.ToString("MM/dd/yyyy"),
                            _Time = DateTime.Now.ToString("HH:mm:ss"),
                            _Year = DateTime.Now.ToString("yyyy"),
                        };
                        myM.Insert(vms);
                        // The timer starts before the message appears, so the countdown runs while
                        // the dialog is open.
                        delayforlastmessage.Tick += Delayforlastmessage_Tick; ;
                        delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                        delayforlastmessage.Start();
                        _SaveBtn.IsEnabled = false;
                        DialogBox.ShowMDDialogBox("Message", "A new Record has been added.", "VMS");
                    }
                    catch (Exception)
                    {
                        // A failed insert leaves the timer off, so the window stays open for
                        // another try once the dialog closes.
                        _SaveBtn.IsEnabled = false;
                        DialogBox.ShowMDDialogBox("Error Message", "Unable to add this new Record.", "VMS");
                    }
                }
                else
                {
                    try
                    {

                        VMSsM myM = new VMSsM();
                        // The update sends the id and the editable fields, but no date, time or
                        // year.
                        VMS vms = new VMS
                        {
                            ID = RecordID.ToString(),
                            FullName = FullName.Text,
                            BaseAddress = BaseAddress.Text,
                            SubOfBaseAddress = SubOfBaseAddress.Text,
                            PAC = PAC.Text,
                            InstalledCertificateName = InstalledCertificateName.Text,
                            AskBeforeSubmit = (AskBeforeSubmit.IsChecked == true).ToString(),
                            _Status = Status.SelectedValue.ToString(),
                        };
                        myM.Update(vms);
                        delayforlastmessage.Tick += Delayforlastmessage_Tick;
                        delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                        delayforlastmessage.Start();
                        _SaveBtn.IsEnabled = false;
                        DialogBox.ShowMDDialogBox("Message", "Record has been updated.", "VMS");                      
                    }
                    catch (Exception)
                    {
                        _SaveBtn.IsEnabled = false;
                        DialogBox.ShowMDDialogBox("Error Message", "Unable to update this new Record.", "VMS");
                    }
                }
            }
        }

        /// <summary>
        /// Ticks once a second. The first tick moves the counter from 1 to 2, and the second moves
        /// it to 3, which stops the timer and closes the window.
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
    }
}
