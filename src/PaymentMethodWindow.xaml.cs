/*
 * Edits one payment method record, new when id is 0 or loaded by ID, including an optional pair of
 * split-payment methods, default flags and a type code. SplitPaymentFrom_SelectionChanged rebuilds
 * and shows or hides the SplitPaymentWith list as the first choice changes. The save handler
 * checks the name, status, default flags, the "cash" wording and split consistency in that order,
 * then inserts or updates through PaymentMethodsM. A successful save starts a one-second timer
 * that closes the window on its second tick, and every error disables Save until the dialog
 * closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using POS.Model;
using System.Windows.Threading;
using System.Linq;

namespace POS
{
    /// <summary>
    /// Interaction logic for PaymentMethodWindow.xaml
    /// </summary>
    public partial class PaymentMethodWindow : Window
    {
        #region Reference Object and Private Variables
        /// <summary>
        /// ID of the loaded record, or 0 for a new one. It chooses insert or update and is passed
        /// to both default checks.
        /// </summary>
        private int RecordID { get; set; }
        DispatcherTimer delayforlastmessage;
        /// <summary>
        /// Starts at 1 and the tick handler closes at 3, which takes two one-second ticks.
        /// </summary>
        int alarmCounter = 1;
        #endregion

        public PaymentMethodWindow(int id)
        {
            InitializeComponent();
            delayforlastmessage = new DispatcherTimer();
            // Both lists start on their first entry and are replaced below for an existing record.
            PaymentMethodTypeForFBRnPRA.ItemsSource = new ListsForCb().PaymentMethodsListFromPRAnFBRDefaultList();
            PaymentMethodTypeForFBRnPRA.SelectedIndex = 0;
            Status.ItemsSource = new ListsForCb().StatusDefaultList();
            Status.SelectedIndex = 0;
            if (id != 0)
            {
                PaymentMethod _PaymentMethod = new PaymentMethodsM().SelectSingleRecord(id);
                if (_PaymentMethod != null)
                {
                    RecordID = id;
                    PaymentMethodName.Text = _PaymentMethod.FullName;
                    // A stored SplitFrom above 0 means the record splits payments. Each list is
                    // built by passing PMDefaultList the value chosen on the other side.
                    if (_PaymentMethod.SplitFrom>0)
                    {
                        SplitPaymentFrom.ItemsSource = new ListsForCb().PMDefaultList(_PaymentMethod.SplitWith);
                        SplitPaymentFrom.SelectedValue = _PaymentMethod.SplitFrom;
                        SplitPaymentWith.ItemsSource = new ListsForCb().PMDefaultList(_PaymentMethod.SplitFrom);
                        // SplitPaymentWith is made visible and filled after SplitPaymentFrom is
                        // selected, so its list and value are the last ones applied.
                        SplitPaymentWith.Visibility = Visibility.Visible;
                        SplitPaymentWith.SelectedValue = _PaymentMethod.SplitWith;
                    }
                    else
                    {
                        // A record without a split gets the From list for its own ID, with the
                        // first entry selected.
                        SplitPaymentFrom.ItemsSource = new ListsForCb().PMDefaultList(id);
                        SplitPaymentFrom.SelectedIndex = 0;
                    }
                    DefaultPaymentMethod.IsChecked = Convert.ToBoolean(_PaymentMethod.DefaultMethod);
                    DefaultCashInHandPaymentMethod.IsChecked = Convert.ToBoolean(_PaymentMethod.DefaultCashInHandPaymentMethod);
                    // FindIndex returns -1 when the stored status text is not in the list, which
                    // leaves Status with no selection.
                    int statusIndex = new ListsForCb().StatusDefaultList().FindIndex(a => a.DisplayText == _PaymentMethod._Status);
                    // The stored type number is applied directly as a position in the combo box.
                    PaymentMethodTypeForFBRnPRA.SelectedIndex = _PaymentMethod.PaymentMethodTypeForFBRnPRA;
                    Status.SelectedIndex = statusIndex;
                }
            }
            else
            {
                // A new record builds the From list with id 0.
                SplitPaymentFrom.ItemsSource = new ListsForCb().PMDefaultList(id);
                SplitPaymentFrom.SelectedIndex = 0;
            }
            new CommonUE().ApplyImgIcon(this);
        }

        #region Cross Button

        private void _WinBtnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        #endregion

        #region Save New Record

        private void _SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            // Ignores clicks while the close timer is running after a successful save, so the Tick
            // handler is attached only once.
            if (delayforlastmessage.IsEnabled)
                return;
            // Only empty or null text is rejected, so a name of spaces alone passes.
            if (PaymentMethodName.Text.Equals("") || string.IsNullOrEmpty(PaymentMethodName.Text))
            {
                _SaveBtn.IsEnabled = false;
                PaymentMethodName.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter payment method name.", "PaymentMethod");
                return;
            }
            if (Status.Text.Equals("Select a Status"))
            {
                _SaveBtn.IsEnabled = false;
                Status.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a status.", "PaymentMethod");
                return;
            }

            // The current RecordID, 0 for a new record, goes to the model query, and a true result
            // stops the save before any write.
            if (DefaultPaymentMethod.IsChecked==true && new PaymentMethodsM().CheckAnyDefaultPaymentMethodAlreadyExist(RecordID))
            {
                _SaveBtn.IsEnabled = false;
                DefaultPaymentMethod.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "There is already a default payment method, you cann't make it default method until you change the other record's default payment method settings.", "PaymentMethod");
                return;
            }

            // The name is lowered before searching, so "Petty Cash" passes while "Card" is
            // refused.
            if (DefaultCashInHandPaymentMethod.IsChecked==true && !PaymentMethodName.Text.ToLower().Contains("cash"))
            {
                _SaveBtn.IsEnabled = false;
                DefaultCashInHandPaymentMethod.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "You have selected this payment method as 'Known as Cash in Hand Payment Method', but there is no 'cash' phrase in Payment Method Name.", "PaymentMethod");
                return;
            }

            if (DefaultCashInHandPaymentMethod.IsChecked == true && new PaymentMethodsM().CheckAnyDefaultCashInHandPaymentMethodAlreadyExist(RecordID))
            {
                _SaveBtn.IsEnabled = false;
                DefaultCashInHandPaymentMethod.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "There is already a default 'Cash in Hand Payment Method', you cann't make it default 'Cash in Hand Payment Method' until you change the other record's 'Cash in Hand Payment Method'.", "PaymentMethod");
                return;
            }

            // Convert.ToInt32 turns a null SelectedValue into 0, so an empty combo box counts as
            // no choice. Either both split sides are chosen or neither is.
            if (Convert.ToInt32(SplitPaymentFrom.SelectedValue)>0 && Convert.ToInt32(SplitPaymentWith.SelectedValue) == 0)
            {
                _SaveBtn.IsEnabled = false;
                SplitPaymentWith.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "You haven't selected a payment method, which split payments with other payment methods, kindly select a payment method which Split Payments With .", "PaymentMethod");
                return;
            }
            if (Convert.ToInt32(SplitPaymentFrom.SelectedValue)==0 && Convert.ToInt32(SplitPaymentWith.SelectedValue)>0)
            {
                _SaveBtn.IsEnabled = false;
                SplitPaymentFrom.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "You haven't selected a payment method, which split payments from other payment methods, kindly select a payment method which Split Payments From .", "PaymentMethod");
                return;

            }

            if (RecordID == 0) //New Record
            {
                try
                {
                    // A hidden SplitPaymentWith is sent as "0" whatever it holds. The IsChecked
                    // flags become "True" or "False" text.
                    new PaymentMethodsM().Insert(PaymentMethodName.Text,SplitPaymentFrom.SelectedValue.ToString(), SplitPaymentWith.IsVisible==true? SplitPaymentWith.SelectedValue.ToString() : "0",DefaultPaymentMethod.IsChecked.ToString(), DefaultCashInHandPaymentMethod.IsChecked.ToString(),PaymentMethodTypeForFBRnPRA.SelectedValue.ToString(), Status.SelectedValue.ToString(), DateTime.Now.ToString("MM/dd/yyyy"), DateTime.Now.ToString("HH:mm:ss"), DateTime.Now.ToString("yyyy"));
                    delayforlastmessage.Tick += new EventHandler(Delayforlastmessage_Tick);
                    delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                    delayforlastmessage.Start();
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Message", "A new Record has been added.", "PaymentMethod");
                }
                catch (Exception)
                {
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to add this new Record.", "PaymentMethod");
                }
            }
            else //Updating the Record
            {
                try
                {
                    // Update sends the same fields as insert except for the date, time and year
                    // strings.
                    new PaymentMethodsM().Update(RecordID, PaymentMethodName.Text, SplitPaymentFrom.SelectedValue.ToString(), SplitPaymentWith.IsVisible == true ? SplitPaymentWith.SelectedValue.ToString() : "0", DefaultPaymentMethod.IsChecked.ToString(), DefaultCashInHandPaymentMethod.IsChecked.ToString(), PaymentMethodTypeForFBRnPRA.SelectedValue.ToString(), Status.SelectedValue.ToString());
                    delayforlastmessage.Tick += new EventHandler(Delayforlastmessage_Tick);
                    delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                    delayforlastmessage.Start();
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Message", "Record has been updated.", "PaymentMethod");
                }
                catch (Exception)
                {
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to update this new Record.", "PaymentMethod");
                }
            }
        }

        /// <summary>
        /// The first tick raises alarmCounter from 1 to 2; the second raises it to 3, stopping the
        /// timer before the window closes.
        /// </summary>
        private void Delayforlastmessage_Tick(object sender, EventArgs e)
        {
            alarmCounter++;
            if (alarmCounter == 3)
            {
                delayforlastmessage.Stop();
                Close();
            }
        }

        /// <summary>
        /// Re-enables Save after any message. After a success the timer guard still blocks a second
        /// save.
        /// </summary>
        private void DialogHost_DialogClosing(object sender, MaterialDesignThemes.Wpf.DialogClosingEventArgs eventArgs)
        {
            _SaveBtn.IsEnabled = true;
        }
        #endregion

        /// <summary>
        /// A null or empty selection converts to 0 and takes the hide branch.
        /// </summary>
        private void SplitPaymentFrom_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int SelectedValue = Convert.ToInt32(SplitPaymentFrom.SelectedValue);
            if (SelectedValue>0)
            {
                // The With list is built from the chosen From value and shown with its first entry
                // selected.
                SplitPaymentWith.ItemsSource = new ListsForCb().PMDefaultList(SelectedValue);
                SplitPaymentWith.SelectedIndex = 0;
                SplitPaymentWith.Visibility = Visibility.Visible;
            }
            else if (SelectedValue==0)
            {
                // With no From choice, the With list keeps only entries whose _Value is "0" and is
                // hidden, so save sends "0" for it.
                SplitPaymentWith.ItemsSource = new ListsForCb().PMDefaultList(0).Where(o => o._Value.Equals("0")).ToList();
                SplitPaymentWith.SelectedIndex = 0;
                SplitPaymentWith.Visibility = Visibility.Hidden;
            }
        }
    }
}
