/*
 * Edits one currency record in a dialog window. The constructor fills the name, sign and status
 * fields from the stored record when it is given a nonzero id. The save handler validates the
 * fields, then inserts or updates through CurrenciesM depending on whether a record was loaded.
 * Each failure disables the save button and shows a dialog, and closing that dialog re-enables the
 * button. After a successful save, a one-second timer counts two ticks and then closes the window.
 */
using MaterialDesignThemes.Wpf;
using POS.Model;
using System;
using System.Windows;
using System.Windows.Threading;

namespace POS
{
    /// <summary>
    /// Interaction logic for CurrencyWindow.xaml
    /// </summary>
    public partial class CurrencyWindow : Window
    {
        /// <summary>
        /// Started only after a successful save; while it is enabled, the save handler returns at
        /// once.
        /// </summary>
        private DispatcherTimer delayforlastmessage;
        /// <summary>
        /// Starts at 1 and goes up once per tick, so the window closes on the second tick, about
        /// two seconds after saving.
        /// </summary>
        private int alarmCounter = 1;

        #region Properties
        /// <summary>
        /// Stays 0 for a new record and is set only when the lookup succeeds, so 0 means insert and
        /// any other value means update.
        /// </summary>
        private int RecordID { get; set; }
        #endregion

        #region Constructor
        public CurrencyWindow(int id)
        {
            InitializeComponent();
            new CommonUE().ApplyImgIcon(this);
            delayforlastmessage = new DispatcherTimer();
            Status.ItemsSource = new ListsForCb().StatusDefaultList();
            Status.SelectedIndex = 0;
            if (id != 0)
            {
                Currency eu = new CurrenciesM().SelectSingleRecord(id);
                if (eu != null)
                {
                    RecordID = id;
                    CurrencyName.Text = eu.FullName;
                    CurrencySign.Text = eu.CurrencySign;

                    // FindIndex gives -1 when the stored status text matches no list entry, which
                    // leaves the combo box with no selection.
                    int sti = new ListsForCb().StatusDefaultList().FindIndex(a => a.DisplayText == eu._Status);
                    Status.SelectedIndex = sti;
                }
                else
                {
                    // The save button is re-enabled when the error dialog closes, through
                    // DialogHost_DialogClosing.
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to locate record.", "Currency");
                }
            }
        }
        #endregion

        #region Create/Edit Operations

        #region Save Record
        private void _WinBtnClose_Click(object sender, RoutedEventArgs e) { Close(); }

        private void _SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            if (delayforlastmessage.IsEnabled)
                return;
            if (CurrencyName.Text.Equals("") || string.IsNullOrEmpty(CurrencyName.Text))
            {
                _SaveBtn.IsEnabled = false;
                CurrencyName.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter currency name.", "Currency");
                return;
            }

            if (CurrencySign.Text.Equals("") || string.IsNullOrEmpty(CurrencySign.Text))
            {
                _SaveBtn.IsEnabled = false;
                CurrencySign.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter currency sign.", "Currency");
                return;
            }

            // The status list's placeholder text counts as no choice.
            if (Status.Text.Equals("Select a Status"))
            {
                _SaveBtn.IsEnabled = false;
                Status.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a status.", "Currency");
                return;
            }

            if (RecordID == 0)
            {
                try
                {
                    // Date, time and year are passed as separate strings in month/day/year,
                    // 24-hour and four-digit-year formats.
                    new CurrenciesM().Insert(CurrencyName.Text, CurrencySign.Text,
                        Status.SelectedValue.ToString(), DateTime.Now.ToString("MM/dd/yyyy"),
                        DateTime.Now.ToString("HH:mm:ss"), DateTime.Now.ToString("yyyy"));
                    // The tick handler is attached only on a successful save, and the timer guard
                    // at the top of this method keeps later clicks from attaching it again.
                    delayforlastmessage.Tick += new EventHandler(Delayforlastmessage_Tick);
                    delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                    delayforlastmessage.Start();
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Message", "A new Record has been added.", "Currency");
                }
                catch (Exception) {
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to add this new Record.", "Currency");
                }
            }
            else
            {
                try
                {
                    new CurrenciesM().Update(RecordID, CurrencyName.Text, CurrencySign.Text,
                        Status.SelectedValue.ToString());
                    delayforlastmessage.Tick += new EventHandler(Delayforlastmessage_Tick);
                    delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                    delayforlastmessage.Start();
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Message", "Record has been updated.", "Currency");
                }
                catch (Exception) {
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to update this new Record.", "Currency");
                }
            }
        }

        private void Delayforlastmessage_Tick(object sender, EventArgs e)
        {
            alarmCounter++;

            if (alarmCounter == 3)
            {
                delayforlastmessage.Stop();
                Close();
            }
        }

        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            // Every error path disables the save button while its dialog is shown, so closing any
            // dialog turns it back on; after a successful save the running timer still blocks
            // further saves.
            _SaveBtn.IsEnabled = true;
        }
        #endregion

        #endregion
    }
}
