/*
 * Reads a From and a To date from two date pickers and gathers free orders for every day between
 * them for an item-wise report, which is printed or viewed on screen. The constructor sets the
 * thread culture's short date pattern to dd/MM/yyyy, and getOrdersList relies on that when it
 * parses the pickers' Text with the current culture. Both button handlers call getOrdersList,
 * which validates, loads orders on a worker task, and returns null or an empty list on failure. A
 * shared isCalendarOpen flag, kept by the calendar open and close handlers, stops the focus
 * handlers from reopening a dropdown while a calendar is open.
 */
using MaterialDesignThemes.Wpf;
using POS.Model;
using POS.PrintingSvc;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace POS.ReportingSvc
{
    /// <summary>
    /// Interaction logic for FreeOrdersItemWiseDSaleReportWindow.xaml
    /// </summary>
    public partial class FreeOrdersItemWiseDSaleReportWindow : Window
    {
        /// <summary>
        /// True between a calendar opening and closing, and read by the four focus handlers.
        /// </summary>
        private bool isCalendarOpen { get; set; }
        /// <summary>
        /// Orders from the last successful load, cleared after printing.
        /// </summary>
        private List<POSSaleOrder> dfl { get; set; }

        public FreeOrdersItemWiseDSaleReportWindow()
        {
            InitializeComponent();
            // Installs a changed culture on the current UI thread so the pickers show dates as
            // dd/MM/yyyy, the exact format getOrdersList parses.
            var culture = System.Globalization.CultureInfo.CreateSpecificCulture(System.Globalization.CultureInfo.CurrentCulture.Name);
            culture.DateTimeFormat.ShortDatePattern = "dd/MM/yyyy";
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;

            isCalendarOpen = false;
            Model.CommonUE CommonUE = new Model.CommonUE();
            CommonUE.ApplyImgIcon(this);
        }
        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            // Turns ParentWindow back on after an error dialog from getOrdersList closes.
            enableAllButtons();
        }
        private async void _PrintBtn_Click(object sender, RoutedEventArgs e)
        {
            disableAllButtons();
            progIndc.Visibility = Visibility.Visible;

            dfl = await getOrdersList();

            enableAllButtons();
            progIndc.Visibility = Visibility.Hidden;

            if (dfl != null && dfl.Count > 0)
            {
                ItemWiseReportPrinting itemWiseReportPrinting = new ItemWiseReportPrinting();
                // The report's range labels are the pickers' displayed text, in the dd/MM/yyyy
                // form set in the constructor.
                itemWiseReportPrinting.PrintReport(dfl, "Date Wise", "Free", "", "", dateTimePickerFrom.Text, dateTimePickerTo.Text, false);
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
                // This window closes before the viewer opens modally, and the list and labels are
                // handed over to the viewer.
                Close();
                ViewItemWiseReportWindow viewSR = new ViewItemWiseReportWindow(dfl,
                    "Date Wise", "Free", "", "", dateTimePickerFrom.Text, dateTimePickerTo.Text, false);
                viewSR.ShowDialog();
            }
        }
        private async Task<List<POSSaleOrder>> getOrdersList()
        {
            // Stays null on any validation failure and becomes a list only once both dates parse
            // and are in order.
            List<POSSaleOrder> dfl = null;
            //date validation
            if (String.IsNullOrEmpty(dateTimePickerFrom.Text))
            {
                disableAllButtons();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a start Date of Report.", "ReportsErrorMsg");
                dateTimePickerFrom.Focus();
            }
            else if (String.IsNullOrEmpty(dateTimePickerTo.Text))
            {
                disableAllButtons();
                DialogBox.ShowMDDialogBox("Error Message", "Please select an end Date of Report.", "ReportsErrorMsg");
                dateTimePickerTo.Focus();
            }
            else
            {
                // A null provider means the current culture, the one the constructor adjusted.
                // Text that does not match dd/MM/yyyy exactly makes ParseExact throw.
                DateTimeOffset startDateTimeOffsetValue = DateTimeOffset.ParseExact(dateTimePickerFrom.Text, "dd/MM/yyyy", null);
                DateTimeOffset endDateTimeOffsetValue = DateTimeOffset.ParseExact(dateTimePickerTo.Text, "dd/MM/yyyy", null);
                //end date must be greater than start day
                if (endDateTimeOffsetValue.ToUnixTimeMilliseconds() < startDateTimeOffsetValue.ToUnixTimeMilliseconds())
                {
                    // Equal dates pass and give a one-day range. Only an end earlier than the
                    // start reaches this dialog.
                    disableAllButtons();
                    DialogBox.ShowMDDialogBox("Error Message", "Please set Report End Date greater than Report Starting Date.", "ReportsErrorMsg");
                    dateTimePickerTo.Focus();
                }
                else
                {
                    dfl = new List<POSSaleOrder>();
                    CommonUE commonUE = new CommonUE();
                    // Each day string returned here becomes one SelectFreeOrdersOnlyDateWiseStatic
                    // call below.
                    List<string> allDates = commonUE.GetDateListBtwRange(startDateTimeOffsetValue, endDateTimeOffsetValue);

                    // The queries run one after another on a worker thread, so the UI stays
                    // responsive and only one thread appends to the local list.
                    await Task.Run(() =>
                    {
                        foreach (string date in allDates)
                        {
                            List<POSSaleOrder> ordersActual = new SalesM().SelectFreeOrdersOnlyDateWiseStatic(date);
                            dfl.AddRange(ordersActual);
                        }
                    });

                    if (dfl.Count > 0)
                    {
                        this.dfl = dfl;
                    }
                    else
                    {
                        // An empty list, not null, is returned, and the caller's Count check skips
                        // the report.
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
        private void disableAllButtons()
        {
            ParentWindow.IsEnabled = false;
        }
        private void enableAllButtons()
        {
            ParentWindow.IsEnabled = true;
        }
        private void dateTimePicker_GotFocus(object sender, RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            // Opens the From picker's calendar on focus unless a calendar is already open. This
            // handler always targets dateTimePickerFrom, whatever the sender.
            if (!isCalendarOpen)
            {
                dateTimePickerFrom.IsDropDownOpen = true;
            }
        }
        private void dateTimePicker_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            // Keyboard focus, for example from tabbing, opens the same From calendar under the
            // same flag check.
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
            // Clearing the flag and then removing keyboard focus keeps the picker from regaining
            // focus straight away and reopening the calendar it just closed.
            isCalendarOpen = false;
            //The idea behind Keyboard.ClearFocus() is removing the focus at all.
            Keyboard.ClearFocus();
        }
        private void dateTimePickerTo_GotFocus(object sender, RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            // Same behaviour as the From handlers, but for the To picker's calendar.
            if (!isCalendarOpen)
            {
                dateTimePickerTo.IsDropDownOpen = true;
            }
        }
        private void dateTimePickerTo_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            // The keyboard-focus counterpart for the To picker, gated by the same shared flag.
            if (!isCalendarOpen)
            {
                dateTimePickerTo.IsDropDownOpen = true;
            }
        }
    }
}
