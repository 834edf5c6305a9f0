/*
 * Provides a window that adds or edits one receipt custom text record, either for the header or
 * the footer. The constructor picks the mode from its condition argument and, for a nonzero id,
 * loads the existing record through RecieptM. The Save handler validates the input, then inserts
 * or updates through RecieptM. After a successful save, or when the record cannot be found, a
 * one-second timer closes the window after a short delay, and closing any dialog re-enables the
 * Save button.
 */
using MaterialDesignThemes.Wpf;
using System;
using System.Windows;
using System.Windows.Threading;
using POS.Model;

namespace POS
{
    /// <summary>
    /// Interaction logic for RecieptCustomTextWindow.xaml
    /// </summary>
    public partial class RecieptCustomTextWindow : Window
    {
        /// <summary>
        /// Shared by every path that closes the window after a message, and also used as a flag:
        /// while it runs, Save does nothing.
        /// </summary>
        private DispatcherTimer delayforlastmessage;
        private int RecordID { get; set; }
        private int Condition { get; set; }

        /// <summary>
        /// Starts at 1, so the window closes on the second tick, about two seconds after the timer
        /// starts.
        /// </summary>
        int alarmCounter = 1;
        public RecieptCustomTextWindow(int condition, int id)
        {
            InitializeComponent();
            delayforlastmessage = new DispatcherTimer();
            // Condition 1 means header and 2 means footer; any other value leaves Condition at 0
            // and the setting list unfilled.
            if (condition == 1)
            {
                this.Condition = 1;
                this.Title = "Reciept Header Custom Text Information";
                TopBarTitleText.Content = "Reciept Header Custom Text Information";
                CustomTextSetting.ItemsSource = new ListsForCb().HeaderCustomTextSettings();
            }
            else if (condition == 2)
            {
                this.Condition = 2;
                this.Title = "Reciept Footer Custom Text Information";
                TopBarTitleText.Content = "Reciept Footer Custom Text Information";
                CustomTextSetting.ItemsSource = new ListsForCb().FooterCustomTextSettings();
            }

            if (id != 0)
            {
                var sd = new RecieptM().SelectSingleRecord(id);
                if (sd != null)
                {
                    // RecordID is set only when the record exists, so it stays 0 (insert mode) for
                    // a new record or a missing one.
                    this.RecordID = id;
                    CustomText.Text = sd.CustomText; 
                    // The setting is selected by its value converted to string, so it must match
                    // the item values the list supplies.
                    CustomTextSetting.SelectedValue = sd.CustomTextSetting.ToString(); 
                }
                else
                {
                    // When the record is missing, the window reports the error and closes on its
                    // own, and Save stays blocked while the timer runs.
                    delayforlastmessage.Tick += Delayforlastmessage_Tick;
                    delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                    delayforlastmessage.Start();
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to locate record.", "RecieptCustomText");
                }
            }

            new CommonUE().ApplyImgIcon(this);
        }

        private void _WinBtnClose_Click(object sender, RoutedEventArgs e) { Close(); }

        private void _SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            // Stops a second insert or update during the delay before closing, because closing the
            // dialog turns the Save button back on.
            if (delayforlastmessage.IsEnabled)
                return;
            if (string.IsNullOrEmpty(CustomText.Text))
            {
                _SaveBtn.IsEnabled = false;
                CustomText.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please Enter Custom Text Value.", "RecieptCustomText");
                return;
            }

            // The combo box text still equals the placeholder when no setting has been chosen.
            if (CustomTextSetting.Text.Equals("Select a Setting"))
            {
                _SaveBtn.IsEnabled = false;
                CustomText.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please Enter Custom Text Value.", "RecieptCustomText");
                return;
            }
            if (this.RecordID == 0)
            {
                try
                {
                    // A new record stores which receipt part it belongs to and its creation date,
                    // time and year as formatted strings.
                    var stk = new Reciept
                    {
                        CustomText = CustomText.Text,
                        CustomTextSetting = Convert.ToInt32(CustomTextSetting.SelectedValue).ToString(),
                        PlaceToShow = Condition,
                        _Date = DateTime.Now.ToString("MM/dd/yyyy"),
                        _Time = DateTime.Now.ToString("HH:mm:ss"),
                        _Year = DateTime.Now.ToString("yyyy")
                    };
                    new RecieptM().Insert(stk);
                    delayforlastmessage.Tick += Delayforlastmessage_Tick;
                    delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                    delayforlastmessage.Start();
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Message", "A new Record has been added.", "RecieptCustomText");
                }
                catch (Exception)
                {
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to add this new Record.", "RecieptCustomText");
                    return;
                }
            }
            else
            {
                try
                {
                    // An update sends only the ID, text and setting, so PlaceToShow and the date
                    // fields are not given values here.
                    var stk = new Reciept
                    {
                        ID = RecordID.ToString(),
                        CustomText = CustomText.Text,
                        CustomTextSetting = Convert.ToInt32(CustomTextSetting.SelectedValue).ToString(),
                    };

                    new RecieptM().Update(stk);
                    delayforlastmessage.Tick += Delayforlastmessage_Tick;
                    delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                    delayforlastmessage.Start();

                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Message", "Record has been updated.", "RecieptCustomText");
                }
                catch (Exception)
                {
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to update this new Record.", "RecieptCustomText");
                    return;
                }
            }
        }

        private void Delayforlastmessage_Tick(object sender, EventArgs e)
        {
            // Worked example: the count goes 1 to 2 on the first tick and 2 to 3 on the second,
            // which stops the timer and closes the window.
            alarmCounter++;
            if (alarmCounter == 3)
            {
                delayforlastmessage.Stop();
                Close();
            }
        }

        /// <summary>
        /// Re-enables Save whenever a dialog closes, so the user can correct the input and try
        /// again.
        /// </summary>
        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            _SaveBtn.IsEnabled = true;
        }
    }
}
