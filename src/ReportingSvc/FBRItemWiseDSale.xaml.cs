/*
 * Lets the user pick a from and to date, loads FBR sale orders for each day in that range on a
 * background task, and then either prints an item-wise report or opens a viewer window with the
 * orders. Print and View both disable ParentWindow, show the progress indicator, await
 * getOrdersList, re-enable the window and act only on a non-empty list. A failed check shows a
 * dialog with ParentWindow disabled, and DialogHost_DialogClosing enables it again. The
 * constructor sets the short date pattern that getOrdersList parses, and isCalendarOpen keeps the
 * focus handlers from reopening a calendar that is already open.
 */
using POS.Model;
using POS.PrintingSvc;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace POS.ReportingSvc
{
    /// <summary>
    /// Interaction logic for FBRItemWiseDSaleReportWindow.xaml
    /// </summary>
    public partial class FBRItemWiseDSaleReportWindow : Window
    {
        /// <summary>
        /// Orders from the last successful getOrdersList call, shared by the Print and View
        /// handlers; Print empties it after printing.
        /// </summary>
        private List<POSSaleOrder> dfl { get; set; }
        /// <summary>
        /// True between the CalendarOpened and CalendarClosed handlers; the GotFocus handlers open
        /// a dropdown only while it is false.
        /// </summary>
        private bool isCalendarOpen { get; set; }
        public FBRItemWiseDSaleReportWindow()
        {
            InitializeComponent();
            // Copies the current culture with its short date pattern set to dd/MM/yyyy and puts it
            // on the thread; the ParseExact calls in getOrdersList pass a null provider, so they
            // use this culture and expect this pattern.
            var cultureInfo = CultureInfo.CreateSpecificCulture(CultureInfo.CurrentCulture.Name);
            cultureInfo.DateTimeFormat.ShortDatePattern = "dd/MM/yyyy";
            Thread.CurrentThread.CurrentCulture = cultureInfo;
            isCalendarOpen = false;


            CommonUE ucommon = new CommonUE();
            ucommon.ApplyImgIcon(this);
        }
        /// <summary>
        /// Every failed check in getOrdersList disables ParentWindow before showing its dialog;
        /// closing that dialog enables the window again here.
        /// </summary>
        private void DialogHost_DialogClosing(object sender, MaterialDesignThemes.Wpf.DialogClosingEventArgs eventArgs)
        {
            enableAllButtons();
        }

        private async void _PrintBtn_Click(object sender, RoutedEventArgs e)
        {
            disableAllButtons();
            progIndc.Visibility = Visibility.Visible;
            dfl = await getOrdersList();
            enableAllButtons();
            progIndc.Visibility = Visibility.Hidden;
            // A null list means a check failed and an empty one means no orders; getOrdersList has
            // already shown a message for both, so nothing is printed.
            if (dfl != null && dfl.Count > 0)
            {
                ItemWiseReportPrinting orw = new ItemWiseReportPrinting();
                orw.PrintReport(dfl, "Date Wise", "FBR", "", "", dateTimePickerFrom.Text, dateTimePickerTo.Text, false);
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
                // This window closes before the viewer opens modally, so the viewer gets the
                // orders loaded here.
                Close();
                ViewItemWiseReportWindow window = new ViewItemWiseReportWindow(dfl, "Date Wise", "FBR", "", "", dateTimePickerFrom.Text, dateTimePickerTo.Text, false);
                window.ShowDialog();
            }
        }
        /// <summary>
        /// Returns null when a date is missing or the range is reversed, an empty list when no
        /// orders exist, and otherwise the orders. It also stores them in the dfl property. Each
        /// failing branch disables ParentWindow, shows a dialog and moves focus to the picker to
        /// correct.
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
                // Throws FormatException if the picker text does not match dd/MM/yyyy exactly, for
                // example typed text in another form.
                var startDateTimeOffsetValue = DateTimeOffset.ParseExact(dateTimePickerFrom.Text, "dd/MM/yyyy", null);
                var endDateTimeOffsetValue = DateTimeOffset.ParseExact(dateTimePickerTo.Text, "dd/MM/yyyy", null);
                // Equal dates pass, so 05/03/2024 to 05/03/2024 gives a one-day report; 06/03/2024
                // to 05/03/2024 is rejected.
                if (endDateTimeOffsetValue.ToUnixTimeMilliseconds() < startDateTimeOffsetValue.ToUnixTimeMilliseconds())
                {
                    disableAllButtons();
                    DialogBox.ShowMDDialogBox("Error Message", "Please set Report End Date greater than Report Starting Date.", "ReportsErrorMsg");
                    dateTimePickerTo.Focus();
                }
                else
                {
                    dfl = new List<POSSaleOrder>();
                    // The range becomes a list of dates, and each date is queried on its own;
                    // results are appended in the order that list returns them.
                    var allDates = new CommonUE().GetDateListBtwRange(startDateTimeOffsetValue, endDateTimeOffsetValue);
                    // The queries run on a thread-pool task so the UI thread stays free and the
                    // progress indicator keeps showing; dfl is filled only inside this task until
                    // the await completes.
                    await Task.Run(() =>
                    {
                        foreach (var date in allDates)
                        {
                            var list = new SalesM().SelectFBROrdersDateWise(date);
                            dfl.AddRange(list);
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
                        dateTimePickerTo.Focus();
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
            ParentWindow.IsEnabled = false;
        }
        private void enableAllButtons()
        {
            ParentWindow.IsEnabled = true;
        }

        //Date Picker Calender Operations
        private void dateTimePicker_GotFocus(object sender, RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            if (!isCalendarOpen)
                dateTimePickerFrom.IsDropDownOpen = true;
        }
        private void dateTimePicker_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            if (!isCalendarOpen)
                dateTimePickerFrom.IsDropDownOpen = true;
        }
        private void dateTimePicker_CalendarOpened(object sender, RoutedEventArgs e)
        {
            isCalendarOpen = true;
        }
        /// <summary>
        /// Keyboard focus is cleared after a calendar closes so the picker does not stay focused; a
        /// later click focuses it again, and the GotFocus handler opens the calendar.
        /// </summary>
        private void dateTimePicker_CalendarClosed(object sender, RoutedEventArgs e)
        {
            isCalendarOpen = false;
            Keyboard.ClearFocus();
        }
        /// <summary>
        /// Same as the From handlers, but opens the To picker's calendar.
        /// </summary>
        private void dateTimePickerTo_GotFocus(object sender, RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            if (!isCalendarOpen)
                dateTimePickerTo.IsDropDownOpen = true;
        }
        private void dateTimePickerTo_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            if (!isCalendarOpen)
                dateTimePickerTo.IsDropDownOpen = true;
        }
    }
}
