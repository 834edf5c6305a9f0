/*
 * Opens the sales report windows from a small shortcut window, one button per report. Each report
 * button disables ParentWindow, shows the report window modally, and enables ParentWindow again
 * once that window closes. The Z1 and Z2 buttons first check the result of
 * SalesM.GerSaleOpeningClosingStatus. They open their report only when that result is false.
 * Otherwise they show an error dialog, and DialogHost_DialogClosing enables ParentWindow again
 * when that dialog closes.
 */
using POS.Model;
using POS.ReportingSvc;
using System.Windows;
using System.Windows.Controls;
using MaterialDesignThemes.Wpf;

namespace POS
{
    /// <summary>
    /// Interaction logic for POSReportsShortcut.xaml
    /// </summary>
    public partial class POSReportsShortcut : Window
    {
        /// <summary>
        /// Applies the shared window icon through CommonUE after InitializeComponent, so the
        /// window's elements already exist when the icon is set.
        /// </summary>
        public POSReportsShortcut()
        {
            InitializeComponent();
            CommonUE commonUE = new CommonUE();
            commonUE.ApplyImgIcon(this);
        }

        /// <summary>
        /// Opens the X1 report. ShowDialog blocks until the report window closes, so ParentWindow
        /// is only enabled again after the user is done with the report.
        /// </summary>
        private void xOneReport_Click(object sender, RoutedEventArgs e)
        {
            this.ParentWindow.IsEnabled = false;
            XOneOrDailySaleShiftEndReportWindow xOneOrDailySaleShiftEndReportWindow = new XOneOrDailySaleShiftEndReportWindow();
            xOneOrDailySaleShiftEndReportWindow.ShowDialog();
            this.ParentWindow.IsEnabled = true;
        }

        /// <summary>
        /// Works the same way as xOneReport_Click, but opens the BYPMnOT variant of the X1 report.
        /// There is no sale-status check here, unlike the Z report buttons.
        /// </summary>
        private void cxOneReport_Click(object sender, RoutedEventArgs e)
        {
            this.ParentWindow.IsEnabled = false;
            XOneOrDailyBYPMnOTSaleShiftEndReportWindow xOneOrDailyBYPMnOTSaleShiftEndReportWindow = new XOneOrDailyBYPMnOTSaleShiftEndReportWindow();
            xOneOrDailyBYPMnOTSaleShiftEndReportWindow.ShowDialog();
            this.ParentWindow.IsEnabled = true;
        }

        private void zOneReport_Click(object sender, RoutedEventArgs e)
        {
            // A true status blocks the report and leads to the error branch below. A false status
            // opens the Z1 report.
            if (!new SalesM().GerSaleOpeningClosingStatus())
            {
                this.ParentWindow.IsEnabled = false;
                ZOneOrDailySaleEndReportWindow zOneOrDailySaleEndReportWindow = new ZOneOrDailySaleEndReportWindow();
                zOneOrDailySaleEndReportWindow.ShowDialog();
                this.ParentWindow.IsEnabled = true;
            }
            else
            {
                // ParentWindow is left disabled here because ShowMDDialogBox does not block like
                // ShowDialog. It is enabled again only in DialogHost_DialogClosing.
                this.ParentWindow.IsEnabled = false;
                DialogBox.ShowMDDialogBox("Error Message ", "Unable to Open Window, Please Close the day sale first to get Z1 Sale Reports at the end of Sale Day .", "ReportsErrorMsg");
            }
        }

        /// <summary>
        /// Uses the same status check and error text as zOneReport_Click, but opens the BYPMnOT Z1
        /// window.
        /// </summary>
        private void czOneReport_Click(object sender, RoutedEventArgs e)
        {
            if (!new SalesM().GerSaleOpeningClosingStatus())
            {
                this.ParentWindow.IsEnabled = false;
                ZOneOrDailyBYPMnOTSaleEndReportWindow zOneOrDailyBYPMnOTSaleEndReportWindow = new ZOneOrDailyBYPMnOTSaleEndReportWindow();
                zOneOrDailyBYPMnOTSaleEndReportWindow.ShowDialog();
                this.ParentWindow.IsEnabled = true;
            }
            else
            {
                this.ParentWindow.IsEnabled = false;
                DialogBox.ShowMDDialogBox("Error Message ", "Unable to Open Window, Please Close the day sale first to get Z1 Sale Reports at the end of Sale Day .", "ReportsErrorMsg");
            }
        }

        /// <summary>
        /// Uses the same check as the Z1 buttons, but opens the monthly Z2 report, and its error
        /// text refers to the end of the sale month.
        /// </summary>
        private void zTwoReport_Click(object sender, RoutedEventArgs e)
        {
            if (!new SalesM().GerSaleOpeningClosingStatus())
            {
                this.ParentWindow.IsEnabled = false;
                ZTwoOrMonthlySaleEndReportWindow zTwoOrMonthlySaleEndReportWindow = new ZTwoOrMonthlySaleEndReportWindow();
                zTwoOrMonthlySaleEndReportWindow.ShowDialog();
                this.ParentWindow.IsEnabled = true;
            }
            else
            {
                this.ParentWindow.IsEnabled = false;
                DialogBox.ShowMDDialogBox("Error Message ", "Unable to Open Window, Please Close the day sale first to get Z2 Sale Reports at the end of Sale Month .", "ReportsErrorMsg");
            }
        }

        /// <summary>
        /// Works like zTwoReport_Click, but opens the BYPMnOT variant of the Z2 report.
        /// </summary>
        private void czTwoReport_Click(object sender, RoutedEventArgs e)
        {
            if (!new SalesM().GerSaleOpeningClosingStatus())
            {
                this.ParentWindow.IsEnabled = false;
                ZTwoOrMonthlyByPMnOTSaleEndReportWindow zTwoOrMonthlyByPMnOTSaleEndReportWindow = new ZTwoOrMonthlyByPMnOTSaleEndReportWindow();
                zTwoOrMonthlyByPMnOTSaleEndReportWindow.ShowDialog();
                this.ParentWindow.IsEnabled = true;
            }
            else
            {
                this.ParentWindow.IsEnabled = false;
                DialogBox.ShowMDDialogBox("Error Message ", "Unable to Open Window, Please Close the day sale first to get Z2 Sale Reports at the end of Sale Month .", "ReportsErrorMsg");
            }
        }

        private void _CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Enables ParentWindow when a dialog on the host closes. This pairs with the disabling in
        /// the error branches, which do not enable it themselves.
        /// </summary>
        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            ParentWindow.IsEnabled = true;
        }
    }
}
