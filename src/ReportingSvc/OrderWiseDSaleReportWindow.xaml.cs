/*
 * Builds a date-wise order report from two date pickers. The constructor sets the thread culture's
 * short date pattern to dd/MM/yyyy. getOrdersList reads the pickers' text, checks that both are
 * set and in order, then collects on a background task the orders for every date string CommonUE
 * returns for the range. Print and View both await it, then pass the list and the raw picker texts
 * to OrderWiseReportPrinting or ViewOrderWiseReportWindow. The focus handlers open a picker's
 * calendar when it gains focus, and isCalendarOpen, shared by both pickers, keeps a calendar from
 * being opened again while one is open.
 */
using FontAwesome.WPF;
using MaterialDesignThemes.Wpf;
using POS.Model;
using POS.PrintingSvc;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace POS.ReportingSvc
{
    /// <summary>
    /// Interaction logic for OrderWiseDSaleReportWindow.xaml
    /// </summary>
    public partial class OrderWiseDSaleReportWindow : Window
    {
        /// <summary>
        /// Result of the latest getOrdersList call: null after a failed check, empty when no orders
        /// matched, otherwise the orders.
        /// </summary>
        private List<POSSaleOrder> dfl { get; set; }

        /// <summary>
        /// Set by CalendarOpened and cleared by CalendarClosed; one flag serves both pickers.
        /// </summary>
        private bool isCalendarOpen { get; set; }

        public OrderWiseDSaleReportWindow()
        {
            InitializeComponent();

            // The copy keeps the current culture's other settings and changes only its short date
            // pattern. It is assigned to the current thread, so it stays in effect there after
            // this window closes.
            CultureInfo cultureInfo = CultureInfo.CreateSpecificCulture(CultureInfo.CurrentCulture.Name);
            cultureInfo.DateTimeFormat.ShortDatePattern = "dd/MM/yyyy";
            Thread.CurrentThread.CurrentCulture = cultureInfo;

            isCalendarOpen = false;

            new CommonUE().ApplyImgIcon(this);
        }

        /// <summary>
        /// Every error path in getOrdersList disables ParentWindow before showing its dialog;
        /// closing that dialog enables it again.
        /// </summary>
        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            enableAllButtons();
        }

        /// <summary>
        /// ParentWindow is disabled and progIndc shown during the load, then both are restored. The
        /// picker texts go to PrintReport unchanged as range labels, and the list is cleared once
        /// PrintReport returns.
        /// </summary>
        private async void _PrintBtn_Click(object sender, RoutedEventArgs e)
        {
            disableAllButtons();
            progIndc.Visibility = Visibility.Visible;

            dfl = await getOrdersList();

            enableAllButtons();
            progIndc.Visibility = Visibility.Collapsed;

            if (dfl != null && dfl.Count > 0)
            {
                new OrderWiseReportPrinting().PrintReport(dfl, "Date Wise", "", "", "", dateTimePickerFrom.Text, dateTimePickerTo.Text);

                dfl.Clear();
            }
        }

        private async void _ViewBtn_Click(object sender, RoutedEventArgs e)
        {
            disableAllButtons();
            progIndc.Visibility = Visibility.Visible;

            dfl = await getOrdersList();

            enableAllButtons();
            progIndc.Visibility = Visibility.Collapsed;

            if (dfl != null && dfl.Count > 0)
            {
                // Closing first means the modal view opens after this window is gone; ShowDialog
                // blocks this handler until the view closes.
                Close();

                ViewOrderWiseReportWindow viewOrderWiseReportWindow = new ViewOrderWiseReportWindow(dfl, "Date Wise", "", "", "", dateTimePickerFrom.Text, dateTimePickerTo.Text);
                viewOrderWiseReportWindow.ShowDialog();
            }
        }

        /// <summary>
        /// Returns null when a picker is empty or the range is reversed, an empty list when no
        /// orders matched, and otherwise the collected orders, which are also stored in the dfl
        /// property.
        /// </summary>
        private async Task<List<POSSaleOrder>> getOrdersList()
        {
            List<POSSaleOrder> dfl = null;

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
                // A null provider makes ParseExact use the thread culture set in the constructor.
                // The text must match dd/MM/yyyy exactly, e.g. "05/03/2024"; an empty picker never
                // gets here because of the checks above.
                DateTimeOffset startDateTimeOffsetValue = DateTimeOffset.ParseExact(dateTimePickerFrom.Text, "dd/MM/yyyy", null);
                DateTimeOffset endDateTimeOffsetValue = DateTimeOffset.ParseExact(dateTimePickerTo.Text, "dd/MM/yyyy", null);

                // Only an end before the start fails; the same date on both pickers gives a
                // one-day range.
                if (endDateTimeOffsetValue.ToUnixTimeMilliseconds() < startDateTimeOffsetValue.ToUnixTimeMilliseconds())
                {
                    disableAllButtons();

                    DialogBox.ShowMDDialogBox("Error Message", "Please set Report End Date greater than Report Starting Date.", "ReportsErrorMsg");
                    dateTimePickerTo.Focus();
                }
                else
                {
                    dfl = new List<POSSaleOrder>();

                    List<string> allDates = new CommonUE().GetDateListBtwRange(startDateTimeOffsetValue, endDateTimeOffsetValue);

                    // Dates are queried one after another inside a single task, so dfl is appended
                    // to by one thread only and no control is read there.
                    await Task.Run(() =>
                    {
                        foreach (string date in allDates)
                        {
                            List<POSSaleOrder> dfl2 = new SalesM().SelectOrdersOnlyDateWise(date);
                            dfl.AddRange(dfl2);
                        }
                    });

                    if (dfl.Count > 0)
                    {
                        this.dfl = dfl;
                    }
                    else
                    {
                        disableAllButtons();

                        DialogBox.ShowMDDialogBox("Error Message", "No Any Data Found.", "ReportsErrorMsg");
                        dateTimePickerFrom.Focus();
                    }
                }
            }

            return dfl;
        }

        private void _CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void disableAllButtons()
        {
            this.ParentWindow.IsEnabled = false;
        }

        private void enableAllButtons()
        {
            this.ParentWindow.IsEnabled = true;
        }

        /// <summary>
        /// Opens dateTimePickerFrom's calendar unless a calendar is already open, whichever element
        /// raised the event.
        /// </summary>
        private void dateTimePicker_GotFocus(object sender, RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            if (!isCalendarOpen)
            {
                dateTimePickerFrom.IsDropDownOpen = true;
            }
        }

        private void dateTimePicker_GotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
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

        /// <summary>
        /// Clearing keyboard focus leaves no picker focused, so the next click or tab into one
        /// raises its focus events and opens its calendar again.
        /// </summary>
        private void dateTimePicker_CalendarClosed(object sender, RoutedEventArgs e)
        {
            isCalendarOpen = false;

            System.Windows.Input.Keyboard.ClearFocus();
        }

        /// <summary>
        /// Same guard as the from picker's handlers, but it opens dateTimePickerTo.
        /// </summary>
        private void dateTimePickerTo_GotFocus(object sender, RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            if (!isCalendarOpen)
            {
                dateTimePickerTo.IsDropDownOpen = true;
            }
        }

        private void dateTimePickerTo_GotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            if (!isCalendarOpen)
            {
                dateTimePickerTo.IsDropDownOpen = true;
            }
        }
    }
}
