/*
 * Edits one order type record, either new (id 0) or loaded by ID, and saves its name, default flag
 * and status through OrderTypesM. Saving first checks the name and the status, and refuses to mark
 * the record as default when OrderTypesM reports that a default already exists. It then inserts or
 * updates based on RecordID, shows a dialog and starts a one-second timer whose handler closes the
 * window on its second tick. Error paths disable Save until the dialog-closing handler enables it
 * again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using POS.Model;
using System.Windows.Threading;

namespace POS
{
    /// <summary>
    /// Interaction logic for OrderTypeWindow.xaml
    /// </summary>
    public partial class OrderTypeWindow : Window
    {
        #region Reference Object and Private Variables
        /// <summary>
        /// ID of the loaded record, or 0 for a new one. It chooses insert or update and is passed
        /// to the default-order-type check.
        /// </summary>
        private int RecordID { get; set; }
        DispatcherTimer delayforlastmessage;
        /// <summary>
        /// Starts at 1 and the tick handler closes at 3, so closing happens on the second
        /// one-second tick.
        /// </summary>
        int alarmCounter = 1;
        #endregion

        public OrderTypeWindow(int id)
        {
            InitializeComponent();
            delayforlastmessage = new DispatcherTimer();
            Status.ItemsSource = new ListsForCb().StatusDefaultList();
            Status.SelectedIndex = 0;
            if (id != 0)
            {
                OrderType _OrderType = new OrderTypesM().SelectSingleRecord(id);
                // When no record is found nothing is shown and RecordID stays 0, so the form
                // behaves as a new entry and a save inserts.
                if (_OrderType != null)
                {
                    RecordID = id;
                    OrderTypeName.Text = _OrderType.FullName;
                    // Save passes the flag as IsChecked.ToString(), that is "True" or "False",
                    // which is the text form Convert.ToBoolean reads.
                    DefaultOrderType.IsChecked = Convert.ToBoolean(_OrderType.DefaultMethod);
                    // FindIndex gives -1 when the stored status text is not in the list, which
                    // leaves Status with no selection.
                    int statusIndex = new ListsForCb().StatusDefaultList().FindIndex(a => a.DisplayText == _OrderType._Status);
                    Status.SelectedIndex = statusIndex;
                }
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
            // While the close timer runs after a successful save, further clicks are ignored, so
            // the Tick handler is attached only once.
            if (delayforlastmessage.IsEnabled)
                return;
            // Only empty or null text is rejected, so a name of spaces alone passes.
            if (OrderTypeName.Text.Equals("")||string.IsNullOrEmpty(OrderTypeName.Text))
            {
                _SaveBtn.IsEnabled = false;
                OrderTypeName.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter order type name.", "OrderType");
                return;
            }
            if (Status.Text.Equals("Select a Status"))
            {
                _SaveBtn.IsEnabled = false;
                Status.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a status.", "OrderType");
                return;
            }

            // Checked only when the box is ticked. The current RecordID, 0 for a new record, is
            // passed to the model query, and a true result stops the save before any insert or
            // update.
            if (DefaultOrderType.IsChecked==true && new OrderTypesM().CheckAnyDefaultOrderTypeAlreadyExist(RecordID))
            {
                _SaveBtn.IsEnabled = false;
                DefaultOrderType.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "There is already a default order type, you cann't make it default method until you change the other default order type settings.", "OrderType");
                return;
            }

            if (RecordID == 0) //New Record
            {
                try
                {
                    // IsChecked is a bool?, so ToString gives "True", "False" or "" when null.
                    // Date, time and year go in as separate formatted strings.
                    new OrderTypesM().Insert(OrderTypeName.Text,DefaultOrderType.IsChecked.ToString(), Status.SelectedValue.ToString(), DateTime.Now.ToString("MM/dd/yyyy"), DateTime.Now.ToString("HH:mm:ss"), DateTime.Now.ToString("yyyy"));
                    delayforlastmessage.Tick += new EventHandler(Delayforlastmessage_Tick);
                    delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                    delayforlastmessage.Start();
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Message", "A new Record has been added.", "OrderType");
                }
                catch (Exception)
                {
                    // A failed insert keeps the window open with its values and does not start the
                    // timer.
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to add this new Record.", "OrderType");
                }
            }
            else //Updating the Record
            {
                try
                {
                    new OrderTypesM().Update(RecordID, OrderTypeName.Text, DefaultOrderType.IsChecked.ToString(), Status.SelectedValue.ToString());
                    delayforlastmessage.Tick += new EventHandler(Delayforlastmessage_Tick);
                    delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                    delayforlastmessage.Start();
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Message", "Record has been updated.", "OrderType");
                }
                catch (Exception)
                {
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to update this new Record.", "OrderType");
                }
            }
        }

        /// <summary>
        /// Worked example: the first tick raises alarmCounter from 1 to 2, and the second raises it
        /// to 3, which stops the timer before closing the window.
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
        /// Re-enables Save after any message. After a success the timer guard in the save handler
        /// still blocks a second save.
        /// </summary>
        private void DialogHost_DialogClosing(object sender, MaterialDesignThemes.Wpf.DialogClosingEventArgs eventArgs)
        {
            _SaveBtn.IsEnabled = true;
        }
        #endregion
    }
}
