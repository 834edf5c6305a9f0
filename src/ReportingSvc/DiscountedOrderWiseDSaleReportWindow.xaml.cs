/*
 * Collects discounted sale orders between two picked dates, optionally narrowed to one discount
 * value, and prints an order-wise report or opens it in a view window. getOrdersList checks the
 * pickers, parses their text as dd/MM/yyyy, loads each day's orders on a worker thread and filters
 * them. The constructor's culture setting and the calendar focus handlers make the pickers open on
 * focus and show dates in the pattern the parser uses.
 */
using MaterialDesignThemes.Wpf;
using POS.Model;
using POS.PrintingSvc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace POS.ReportingSvc
{
    /// <summary>
    /// Interaction logic for DiscountedOrderWiseDSaleReportWindow.xaml
    /// </summary>
    public partial class DiscountedOrderWiseDSaleReportWindow : Window
    {
        #region list of all properties used
        /// <summary>
        /// Last non-empty result of getOrdersList. It is emptied after printing.
        /// </summary>
        private List<POSSaleOrder> dfl { get; set; }
        /// <summary>
        /// The CalendarOpened and CalendarClosed handlers set and clear this, and the focus
        /// handlers open a drop-down only while it is false.
        /// </summary>
        private bool isCalendarOpen { get; set; }
        #endregion

        public DiscountedOrderWiseDSaleReportWindow()
        {
            InitializeComponent();
            // This copies the current culture and forces its short date pattern to dd/MM/yyyy on
            // this thread, so that short-date text matches what getOrdersList parses with a null
            // provider.
            System.Globalization.CultureInfo cultureInfo = System.Globalization.CultureInfo.CreateSpecificCulture(System.Globalization.CultureInfo.CurrentCulture.Name);
            cultureInfo.DateTimeFormat.ShortDatePattern = "dd/MM/yyyy";
            System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;
            isCalendarOpen = false;
            CommonUE commonUE = new CommonUE();
            commonUE.ApplyImgIcon(this);
        }

        /// <summary>
        /// Error paths disable ParentWindow before showing a dialog, and closing the dialog enables
        /// it again.
        /// </summary>
        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            this.enableAllButtons();
        }

        /// <summary>
        /// Prints only when orders came back, using the pickers' text as the report's date labels,
        /// then empties the list.
        /// </summary>
        private async void _PrintBtn_Click(object sender, RoutedEventArgs e)
        {
            this.disableAllButtons();
            this.progIndc.Visibility = Visibility.Visible;

            dfl = await this.getOrdersList();

            this.enableAllButtons();
            this.progIndc.Visibility = Visibility.Collapsed;

            if (dfl != null && dfl.Count > 0)
            {
                OrderWiseReportPrinting orderWiseReportPrinting = new OrderWiseReportPrinting();
                orderWiseReportPrinting.PrintReport(dfl, "Date Wise", "Discount", " Discount ", Discounts.Text, dateTimePickerFrom.Text, dateTimePickerTo.Text);
                dfl.Clear();
            }
        }

        /// <summary>
        /// On success this window closes before the view window opens modally with the list.
        /// </summary>
        private async void _ViewBtn_Click(object sender, RoutedEventArgs e)
        {
            this.disableAllButtons();
            this.progIndc.Visibility = Visibility.Visible;

            dfl = await this.getOrdersList();

            this.enableAllButtons();
            this.progIndc.Visibility = Visibility.Collapsed;

            if (dfl != null && dfl.Count > 0)
            {
                Close();
                ViewOrderWiseReportWindow viewOrderWiseReportWindow = new ViewOrderWiseReportWindow(dfl, "Date Wise", "Discount", " Discount ", Discounts.Text, dateTimePickerFrom.Text, dateTimePickerTo.Text);
                viewOrderWiseReportWindow.ShowDialog();
            }
        }

        /// <summary>
        /// Returns null, after showing an error, when a picker is empty or the end is before the
        /// start. Otherwise it returns a list, possibly empty, of each day's orders that pass the
        /// discount filter.
        /// </summary>
        private async System.Threading.Tasks.Task<List<POSSaleOrder>> getOrdersList()
        {
            List<POSSaleOrder> dfl = null;
            if (string.IsNullOrEmpty(dateTimePickerFrom.Text))
            {
                this.disableAllButtons();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a start Date of Report.", "ReportsErrorMsg");
                dateTimePickerFrom.Focus();
                return dfl;
            }
            else if (string.IsNullOrEmpty(dateTimePickerTo.Text))
            {
                this.disableAllButtons();
                DialogBox.ShowMDDialogBox("Error Message", "Please select an end Date of Report.", "ReportsErrorMsg");
                dateTimePickerTo.Focus();
                return dfl;
            }

            // A null provider means the current thread culture. ParseExact throws a
            // FormatException if the text is not exactly in dd/MM/yyyy form.
            DateTimeOffset startDateTimeOffsetValue = DateTimeOffset.ParseExact(dateTimePickerFrom.Text, "dd/MM/yyyy", null);
            DateTimeOffset endDateTimeOffsetValue = DateTimeOffset.ParseExact(dateTimePickerTo.Text, "dd/MM/yyyy", null);
            // Only a strictly earlier end date is rejected, so a single-day range is allowed.
            if (endDateTimeOffsetValue.ToUnixTimeMilliseconds() < startDateTimeOffsetValue.ToUnixTimeMilliseconds())
            {
                this.disableAllButtons();
                DialogBox.ShowMDDialogBox("Error Message", "Please set Report End Date greater than Report Starting Date.", "ReportsErrorMsg");
                dateTimePickerTo.Focus();
                return dfl;
            }

            dfl = new List<POSSaleOrder>();
            List<string> allDates = new CommonUE().GetDateListBtwRange(startDateTimeOffsetValue, endDateTimeOffsetValue);
            // No check rejects an empty Discounts box here. Empty or non-numeric text fails to
            // parse, which sets anyDiscount and keeps all discounted orders. A numeric value keeps
            // only exact Discount matches.
            bool anyDiscount = !double.TryParse(Discounts.Text, out double discount);
            // The days are loaded sequentially on a thread-pool thread. Filter values were read
            // beforehand because controls cannot be used from this thread.
            await System.Threading.Tasks.Task.Run(() =>
            {
                foreach (string allDate in allDates)
                {
                    List<POSSaleOrder> dfl2 = new SalesM().SelectDiscountedOrdersOnlyDateWiseStatic(allDate);
                    dfl.AddRange(dfl2.Where(x => anyDiscount || x.Discount == discount));
                }
            });

            if (dfl.Count > 0)
            {
                this.dfl = dfl;
            }
            else
            {
                this.disableAllButtons();
                DialogBox.ShowMDDialogBox("Error Message", "No Any Data Found.", "ReportsErrorMsg");
                dateTimePickerTo.Focus();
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

        /// <summary>
        /// Focusing opens the From picker's calendar unless a calendar is already marked open.
        /// </summary>
        private void dateTimePicker_GotFocus(object sender, RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            if (!this.isCalendarOpen)
            {
                dateTimePickerFrom.IsDropDownOpen = true;
            }
        }

        private void dateTimePicker_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            if (!this.isCalendarOpen)
            {
                dateTimePickerFrom.IsDropDownOpen = true;
            }
        }

        void dateTimePicker_CalendarOpened(object sender, RoutedEventArgs e)
        {
            this.isCalendarOpen = true;
        }

        /// <summary>
        /// Clearing keyboard focus means a picker has to gain focus again, which raises these
        /// handlers, before its calendar opens automatically again.
        /// </summary>
        void dateTimePicker_CalendarClosed(object sender, RoutedEventArgs e)
        {
            this.isCalendarOpen = false;
            Keyboard.ClearFocus();
        }

        /// <summary>
        /// These do the same for the To picker, using the same open flag.
        /// </summary>
        private void dateTimePickerTo_GotFocus(object sender, RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            if (!this.isCalendarOpen)
            {
                dateTimePickerTo.IsDropDownOpen = true;
            }
        }

        private void dateTimePickerTo_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            if (!this.isCalendarOpen)
            {
                dateTimePickerTo.IsDropDownOpen = true;
            }
        }
    }
}
