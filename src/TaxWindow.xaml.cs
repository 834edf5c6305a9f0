/*
 * Edits one tax record. A nonzero id loads the stored record into the form. The save handler
 * checks the fields in order, then inserts or updates through Model.TaxesM depending on RecordID.
 * A failed check disables the save button and shows a dialog, and DialogHost_DialogClosing enables
 * the button again. After a successful save a one-second DispatcherTimer closes the window on its
 * second tick, and save clicks are ignored while the timer is enabled.
 */
using MaterialDesignThemes.Wpf;
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace POS
{
    /// <summary>
    /// Interaction logic for TaxWindow.xaml
    /// </summary>
    public partial class TaxWindow : Window
    {
        
        /// <summary>
        /// Created in the constructor but started only after a successful save. While it runs,
        /// IsEnabled makes the save handler return at once, so one save cannot be sent twice.
        /// </summary>
        private DispatcherTimer delayforlastmessage;
        /// <summary>
        /// Zero means a new record and selects the insert branch. It becomes nonzero only when the
        /// constructor finds the record for the given id.
        /// </summary>
        private int RecordID { get; set; }
        /// <summary>
        /// Starts at 1 and goes up on each tick, so the window closes on the second one-second
        /// tick, about two seconds after the save.
        /// </summary>
        private int alarmCounter = 1;

        public TaxWindow(int id)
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
                Model.TaxesM DLRData = new Model.TaxesM();
                Model.Tax selectedrrd = DLRData.SelectSingleRecord(id);
                // If no record comes back, RecordID stays 0 and the fields keep their defaults, so
                // a later save takes the insert branch.
                if (selectedrrd != null)
                {
                    RecordID = id;

                    TaxName.Text = selectedrrd.FullName;
                    TaxLabel.Text = selectedrrd.Label;
                    DefaultTaxMethodInDynamicSelection.IsChecked = new Model.CommonUE().ConvertToBooleanVHE(selectedrrd.isDefaultInDynamicSelection);
                    TaxPercentage.Text = selectedrrd.Percentage;
                    // The stored status text is matched against DisplayText in a fresh copy of the
                    // list. When nothing matches, FindIndex returns -1, and setting SelectedIndex
                    // to -1 leaves the combo with no selection.
                    int pi = new Model.ListsForCb().StatusDefaultList().FindIndex(x => x.DisplayText == selectedrrd._Status);
                    Status.SelectedIndex = pi;
                }
                else
                {
                    Model.DialogBox.ShowMDDialogBox("Error Message", "Unable to locate record.", "Tax");
                }
            }
        }


        // Window control

        private void _WinBtnClose_Click(object sender, RoutedEventArgs e)
        {
            // Close Record Window
            this.Close();
        }


        // Add button

        private void _SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            if (this.delayforlastmessage.IsEnabled)
                return;
            // Checks stop at the first failure, so each click reports only one problem.
            if (TaxName.Text.Equals("") || String.IsNullOrEmpty(TaxName.Text))
            {
                _SaveBtn.IsEnabled = false;
                TaxName.Focus();
                Model.DialogBox.ShowMDDialogBox("Error Message", "Please enter tax name.", "Tax");
            }
            else if (TaxLabel.Text.Equals("") || String.IsNullOrEmpty(TaxLabel.Text))
            {
                _SaveBtn.IsEnabled = false;
                TaxLabel.Focus();
                Model.DialogBox.ShowMDDialogBox("Error Message", "Please enter tax label.", "Tax");
            }
            else if (TaxPercentage.Text.Equals("") || String.IsNullOrEmpty(TaxPercentage.Text))
            {
                _SaveBtn.IsEnabled = false;
                TaxPercentage.Focus();
                Model.DialogBox.ShowMDDialogBox("Error Message", "Please enter tax percentage.", "Tax");
            }
            else if (Status.Text.Equals("Select a Status"))
            {
                // Reached when the combo shows the text "Select a Status", which counts as no
                // status chosen.
                _SaveBtn.IsEnabled = false;
                Status.Focus();
                Model.DialogBox.ShowMDDialogBox("Error Message", "Please select a status.", "Tax");
            }
            else if (DefaultTaxMethodInDynamicSelection.IsChecked == true && new Model.TaxesM().CheckAnyDefaultTaxTypeAlreadyExist(RecordID))
            {
                // Reached only when the box is checked and CheckAnyDefaultTaxTypeAlreadyExist
                // returns true for RecordID, which is 0 when adding a new tax.
                _SaveBtn.IsEnabled = false;
                DefaultTaxMethodInDynamicSelection.Focus();
                Model.DialogBox.ShowMDDialogBox("Error Message", "There is already a default tax type for dynamic selection, you cann't make it default method until you change the other default tax type settings.", "Tax");
            }
            else
            {
                if (RecordID == 0)
                {
                    // Add new Tax Data
                    try
                    {
                        Model.TaxesM DLRData = new Model.TaxesM();
                        // The checkbox goes in as the text of bool?.ToString, "True" or "False".
                        // Date, time and year are three separate strings, each from its own
                        // DateTime.Now read.
                        DLRData.Insert(
                            TaxName.Text,
                            TaxLabel.Text,
                            TaxPercentage.Text,
                            DefaultTaxMethodInDynamicSelection.IsChecked.ToString(),
                            Status.SelectedValue.ToString(),
                            DateTime.Now.ToString("MM/dd/yyyy"),
                            DateTime.Now.ToString("HH:mm:ss"),
                            DateTime.Now.ToString("yyyy")
                        );
                        // The timer fires every second, and Delayforlastmessage_Tick closes the
                        // window on the second tick.
                        this.delayforlastmessage.Tick += new EventHandler(Delayforlastmessage_Tick);
                        this.delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                        this.delayforlastmessage.Start();
                        Model.DialogBox.ShowMDDialogBox("Message", "A new Record has been added.", "Tax");
                    }
                    catch (Exception)
                    {
                        // On failure the timer is not started, so the window stays open with the
                        // fields as entered.
                        Model.DialogBox.ShowMDDialogBox("Error Message", "Unable to add this new Record.", "Tax");
                    }
                }
                else
                {
                    // Update Tax Data
                    try
                    {
                        Model.TaxesM DLRData = new Model.TaxesM();
                        // The update sends no date fields, only the edited values keyed by
                        // RecordID.
                        DLRData.Update(
                            RecordID,
                            TaxName.Text,
                            TaxLabel.Text,
                            TaxPercentage.Text,
                            DefaultTaxMethodInDynamicSelection.IsChecked.ToString(),
                            Status.SelectedValue.ToString()
                        );
                        this.delayforlastmessage.Tick += new EventHandler(Delayforlastmessage_Tick);
                        this.delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                        this.delayforlastmessage.Start();
                        Model.DialogBox.ShowMDDialogBox("Message", "Record has been updated.", "Tax");
                    }
                    catch (Exception)
                    {
                        Model.DialogBox.ShowMDDialogBox("Error Message", "Unable to update this new Record.", "Tax");
                    }
                }
            }
        }

        private void Delayforlastmessage_Tick(object sender, EventArgs e)
        {
            this.alarmCounter++;
            if (this.alarmCounter == 3)
            {
                this.delayforlastmessage.Stop();
                this.Close();
            }
        }

        /// <summary>
        /// Each chunk of typed text is matched on its own. "7" passes and "x" fails the pattern.
        /// "." is refused if the box already holds a point, so "12.5" can be typed but a second
        /// point cannot.
        /// </summary>
        private void TaxPercentage_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Input is numeric and one decimal point only
            Regex regex = new Regex(@"^[0-9]*(?:\.[0-9]*)?$");

            // Check if number is valid
            if (regex.IsMatch(e.Text))
            {
                // Check only one decimal point
                if (e.Text == "." && ((TextBox)sender).Text.Contains(e.Text))
                {
                    // Invalid
                    e.Handled = true;
                }
                else
                {
                    // Valid
                    e.Handled = false;
                }
            }
            else
            {
                // Invalid
                e.Handled = true;
            }
        }

        /// <summary>
        /// Re-enables the save button that a failed check disabled.
        /// </summary>
        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            _SaveBtn.IsEnabled = true;
        }
    }
}
