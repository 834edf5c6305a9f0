/*
 * Builds the unfiltered X1 report for the current sale date. Print and View both disable the
 * window, load that day's orders on a worker thread through getOrdersList, and enable it again.
 * Only a non-empty list is printed or shown in a modal ViewItemWiseReportWindow. No filter
 * caption, labels or cash-summary flag are passed; those arguments are empty strings and false.
 */
using POS.Model;
using POS.PrintingSvc;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;

namespace POS.ReportingSvc
{
    /// <summary>
    /// Interaction logic for XOneOrDailySaleShiftEndReportWindow.xaml
    /// </summary>
    public partial class XOneOrDailySaleShiftEndReportWindow : Window
    {
        /// <summary>
        /// Last fetched orders, shared by getOrdersList and the click handlers.
        /// </summary>
        List<POSSaleOrder> dfl { get; set; }
        DateTime _sDate;
        public XOneOrDailySaleShiftEndReportWindow()
        {
            InitializeComponent();
            new CommonUE().ApplyImgIcon(this);

            var sd = new SalesM().CurrentSaleDate();
            _sDate = Convert.ToDateTime(sd);
        }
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
            if (dfl != null && dfl.Count > 0)
            {
                // The sale date is both start and end. After printing the list is cleared and the
                // window stays open.
                new ItemWiseReportPrinting().PrintReport(dfl, "X1", "", "", "", _sDate.ToString("dd/MM/yyyy"), _sDate.ToString("dd/MM/yyyy"), false);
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
                // Closes this window before showing the viewer modally with the uncleared list.
                Close();
                var _win = new ViewItemWiseReportWindow(dfl, "X1", "", "", "", _sDate.ToString("dd/MM/yyyy"), _sDate.ToString("dd/MM/yyyy"), false);
                _win.ShowDialog();
            }
        }

        /// <summary>
        /// Runs the day query off the UI thread. An empty result shows the no-data dialog and is
        /// returned anyway, so callers go no further.
        /// </summary>
        private async Task<List<POSSaleOrder>> getOrdersList()
        {
            List<POSSaleOrder> dfl = null;
            await Task.Run(() => { dfl = new SalesM().SelectOrdersOnlyDateWiseStatic(_sDate.ToString("dd/MM/yyyy")); });
            if (dfl.Count > 0)
            {
                this.dfl = dfl;
            }
            else
            {
                // DialogHost_DialogClosing enables the window again when this dialog closes.
                disableAllButtons();
                DialogBox.ShowMDDialogBox("Error Message", "No Any Data Found.", "XOneReportsErrorMsg");
            }
            return dfl;
        }
        private void _CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        void disableAllButtons()
        {
            ParentWindow.IsEnabled = false;
        }
        void enableAllButtons()
        {
            ParentWindow.IsEnabled = true;
        }
    }
}
