/*
 * Builds a customer's item-wise sale report over a range of days picked with two date pickers,
 * either printed or opened in a viewer window. The constructor fills the customer list with a
 * placeholder at index 0. It also gives the current thread a culture whose short date pattern is
 * dd/MM/yyyy, and getOrdersList relies on that culture when it parses the picker texts.
 * getOrdersList checks the inputs, queries orders date by date on a background task and returns
 * them to the Print and View handlers. The focus and calendar handlers open a picker's drop-down
 * when it gets focus and use isCalendarOpen so an open calendar is not reopened.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Globalization;
using System.Threading;
using MaterialDesignThemes.Wpf;
using POS.Model;
using POS.PrintingSvc;

namespace POS.ReportingSvc
{
    /// <summary>
    /// Interaction logic for CustomerItemWiseDSaleReportWindow.xaml
    /// </summary>
    public partial class CustomerItemWiseDSaleReportWindow : Window
    {
        private List<POSSaleOrder> dfl { get; set; }

        /// <summary>
        /// True between a CalendarOpened and a CalendarClosed event; the handlers for both pickers
        /// share this one flag.
        /// </summary>
        private bool isCalendarOpen { get; set; }

        public CustomerItemWiseDSaleReportWindow()
        {
            InitializeComponent();
            new CommonUE().ApplyImgIcon(this);
            List<ListsForCb> customers = new ListsForCb().CutomersDefaultList();
            customers[0].DisplayText = "Select a Customer";
            Customers.ItemsSource = customers;
            Customers.SelectedIndex = 0;
            // A specific culture with the current culture's name is created so it can be changed.
            // Only its short date pattern is changed before it becomes the UI thread's culture.
            CultureInfo specificCulture = CultureInfo.CreateSpecificCulture(CultureInfo.CurrentCulture.Name);
            specificCulture.DateTimeFormat.ShortDatePattern = "dd/MM/yyyy";
            Thread.CurrentThread.CurrentCulture = specificCulture;
            isCalendarOpen = false;
        }

        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            enableAllButtons();
        }

        private async void _PrintBtn_Click(object sender, RoutedEventArgs e)
        {
            disableAllButtons();
            progIndc.Visibility = Visibility.Visible;
            // null means a check failed and an empty list means no orders were found; neither case
            // reaches the printer.
            dfl = await getOrdersList();
            enableAllButtons();
            progIndc.Visibility = Visibility.Hidden;
            if (dfl != null && dfl.Count > 0)
            {
                // The picker texts go to the report as its range labels without reformatting.
                new ItemWiseReportPrinting().PrintReport(dfl, "Date Wise", "Customer", " Customer ", Customers.Text, 
                    dateTimePickerFrom.Text, dateTimePickerTo.Text, false);
                dfl.Clear();
            }
        }

        private async void _ViewBtn_Click(object sender, RoutedEventArgs e)
        {
            disableAllButtons();
            progIndc.Visibility = Visibility.Visible;
            dfl = await getOrdersList();
            enableAllButtons();
            progIndc.Visibility = Visibility.Hidden;
            if (dfl != null && dfl.Count > 0)
            {
                // This window closes first, and the orders go to the modal report window.
                this.Close();
                ViewItemWiseReportWindow viewItemWiseReportWindow = new ViewItemWiseReportWindow(dfl, "Date Wise", "Customer", " Customer ", Customers.Text,
                    dateTimePickerFrom.Text, dateTimePickerTo.Text, false);
                viewItemWiseReportWindow.ShowDialog();
            }
        }

        private async Task<List<POSSaleOrder>> getOrdersList()
        {
            List<POSSaleOrder> dfl = null;
            // An empty picker text means no date was chosen; the checks stop at the first failure
            // and leave dfl null.
            if (string.IsNullOrEmpty(dateTimePickerFrom.Text))
            {
                disableAllButtons();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a start Date of Report.", "ReportsErrorMsg");
                dateTimePickerFrom.Focus();
            }
            else if (string.IsNullOrEmpty(dateTimePickerTo.Text))
            {
                disableAllButtons();
                DialogBox.ShowMDDialogBox("Error Message", "Please select an end Date of Report.", "ReportsErrorMsg");
                dateTimePickerTo.Focus();
            }
            else if (Customers.Text.Equals("Select a Customer"))
            {
                this.ParentWindow.IsEnabled = false;
                Customers.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a Customer.", "ReportsErrorMsg");
            }
            else
            {
                // A null provider means the current thread culture, the one set in the
                // constructor, so '/' in the pattern matches that culture's date separator.
                DateTimeOffset startDateTimeOffsetValue = DateTimeOffset.ParseExact(dateTimePickerFrom.Text, "dd/MM/yyyy", null);
                DateTimeOffset endDateTimeOffsetValue = DateTimeOffset.ParseExact(dateTimePickerTo.Text, "dd/MM/yyyy", null);
                // Picking the same day for start and end passes; an end day before the start day
                // shows an error and returns null.
                if (endDateTimeOffsetValue.ToUnixTimeMilliseconds() < startDateTimeOffsetValue.ToUnixTimeMilliseconds())
                {
                    disableAllButtons();
                    DialogBox.ShowMDDialogBox("Error Message", "Please set Report End Date greater than Report Starting Date.", "ReportsErrorMsg");
                    dateTimePickerTo.Focus();
                }
                else
                {
                    dfl = new List<POSSaleOrder>();
                    var allDates = new CommonUE().GetDateListBtwRange(startDateTimeOffsetValue, endDateTimeOffsetValue);
                    // The customer id is read on the UI thread before the background task starts,
                    // since controls cannot be read inside Task.Run.
                    string cId = Customers.SelectedValue.ToString();
                    await Task.Run(() =>
                    {
                        // One query runs per date, in sequence on a single thread, so appends to
                        // the list never overlap.
                        foreach (var aDate in allDates)
                        {
                            var df = new SalesM().SelectCustomerOrdersOnlyDateWise(aDate, cId);
                            dfl.AddRange(df);
                        }
                    });
                    if (dfl.Count > 0)
                    {
                        this.dfl = dfl;
                    }
                    else
                    {
                        // The list returned here is empty rather than null.
                        disableAllButtons();
                        DialogBox.ShowMDDialogBox("Error Message", "No Any Data Found.", "ReportsErrorMsg");
                        dateTimePickerTo.Focus();
                    }
                }
            }
            return dfl;
        }

        private void _CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        void disableAllButtons()
        {
            this.ParentWindow.IsEnabled = false;
        }

        void enableAllButtons()
        {
            this.ParentWindow.IsEnabled = true;
        }

        /// <summary>
        /// Opens the from picker's drop-down whichever element raised the event, unless a calendar
        /// is already open.
        /// </summary>
        private void dateTimePicker_GotFocus(object sender, RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            if (!isCalendarOpen)
            {
                dateTimePickerFrom.IsDropDownOpen = true;
            }
        }

        private void dateTimePicker_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            if (!isCalendarOpen)
            {
                dateTimePickerFrom.IsDropDownOpen = true;
            }
        }

        private void dateTimePicker_CalendarOpened(object sender, RoutedEventArgs e)
        {
            isCalendarOpen = true;
        }

        private void dateTimePicker_CalendarClosed(object sender, RoutedEventArgs e)
        {
            // Clearing keyboard focus means the next focus on a picker raises the focus handlers
            // again.
            isCalendarOpen = false;
            Keyboard.ClearFocus();
        }

        /// <summary>
        /// These two handlers match the from-picker handlers but open dateTimePickerTo.
        /// </summary>
        private void dateTimePickerTo_GotFocus(object sender, RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            if (!isCalendarOpen)
            {
                dateTimePickerTo.IsDropDownOpen = true;
            }
        }

        private void dateTimePickerTo_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            if (!isCalendarOpen)
            {
                dateTimePickerTo.IsDropDownOpen = true;
            }
        }
    }
}
