/*
 * Prints an order-wise sales report. PrintReport copies its arguments into the public properties,
 * empties the payment-method and order-type lists, and reads the paper size from the settings of
 * the employee's premises. It then runs the 80 mm or 50 mm populate step and starts a
 * PrintDocument whose PrintPage event is handled by CreateReportWithMorePages. The populate steps
 * and the page handler share data only through these properties, so every property must be set
 * before Print is called.
 */
using FoxLearn.License;
using POS.Model;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Printing;

namespace POS.PrintingSvc
{
    public partial class OrderWiseReportPrinting
    {
        //Variables and Objects --- Start
        #region
        //System
        public List<POSSaleOrder> orderList { get; set; }
        public List<PosSaleOrderProducts> itemsList { get; set; }
        public List<PaymentMethod> pmList { get; set; }
        public List<PaymentMethod> dpmList { get; set; }
        public List<PaymentMethod> apmList { get; set; }
        public List<PaymentMethod> rpmList { get; set; }
        public List<PaymentMethod> fpmList { get; set; }
        public List<OrderType> otList { get; set; }
        public List<PrintingSchema> psList { get; set; }
        public string reportType { get; set; }
        public string reportTypeAdditionalParam { get; set; }
        public string reportTypeAdditionalParamKeyName { get; set; }
        public string reportTypeAdditionalParamKeyValue { get; set; }
        public string reportFromDate { get; set; }
        public string reportToDate { get; set; }
        public double grossAmountOfParams { get; set; }
        public double netAmountOfParams { get; set; }
        public string totalDineInOrders { get; set; }
        public string totalTakeAwayOrders { get; set; }
        public string totalDeliveryOrders { get; set; }
        public double discountOrdersTotalAmount { get; set; }
        public double adjustedOrdersTotalAmount { get; set; }
        public double returnedOrdersTotalAmount { get; set; }
        public double freeOrdersTotalAmount { get; set; }
        public double creditCardOrdersTotalAmount { get; set; }
        public double taxTotalAmount { get; set; }
        public bool printSummaryOnly { get; set; }
        public int reportHeight { get; set; }
        /// <summary>
        /// Print width picked from the paper setting in PrintReport: 283 for 80 mm paper, and 188
        /// for every other value.
        /// </summary>
        private int receiptSize { get; set; }
        //System
        #endregion
        //Variables and Objects --- End

        //POS Receipt STARTS HERE...!!!
        public void PrintReport(List<POSSaleOrder> OrderList, string ReportType, string ReportTypeAdditionalParam, string ReportTypeAdditionalParamKeyName, string ReportTypeAdditionalParamKeyValue, string ReportFromDate, string ReportToDate)
        {
            orderList = OrderList;
            reportType = ReportType;
            reportTypeAdditionalParam = ReportTypeAdditionalParam;
            reportTypeAdditionalParamKeyName = ReportTypeAdditionalParamKeyName;
            reportTypeAdditionalParamKeyValue = ReportTypeAdditionalParamKeyValue;
            reportFromDate = ReportFromDate;
            reportToDate = ReportToDate;

            // The five payment-method lists and otList get new empty lists on each call, so
            // entries left from an earlier report on the same instance are dropped.
            pmList = new List<PaymentMethod>();
            dpmList = new List<PaymentMethod>();
            apmList = new List<PaymentMethod>();
            rpmList = new List<PaymentMethod>();
            fpmList = new List<PaymentMethod>();
            otList = new List<OrderType>();

            // The employee id comes from the WPF application properties; Convert.ToInt32 turns a
            // missing (null) entry into 0.
            Contact cont = new ContactsM().SelectSingleContact((Convert.ToInt32(System.Windows.Application.Current.Properties["EmployeeId"])));
            Setting appSetting = new SettingsM().SelectSingleAppSetting(Convert.ToInt32(cont.PremisesId));

            // Exact string match. For example, "80" gives 283, while "50", " 80" or an empty
            // setting give 188.
            receiptSize = (appSetting.CustomerInvPaperSize.Equals("80")) ? 283 : 188;

            // Only "80" selects the 80 mm layout. "50" and any other value fall back to the 50 mm
            // layout, which matches the 188 width set above.
            if (appSetting.CustomerInvPaperSize.Equals("80"))
            {
                PopulateItemsToBePrint80MM();
            }
            else if (appSetting.CustomerInvPaperSize.Equals("50"))
            {
                PopulateItemsToBePrint50MM();
            }
            else
            {
                PopulateItemsToBePrint50MM();
            }
                                 
            // Reset before each print, so a value left from an earlier call on this instance is
            // not reused.
            printSummaryOnly = false;
            using (PrintDocument printDocument = new PrintDocument())
            {
                // Height of the default paper size in hundredths of an inch, taken before Print
                // starts raising PrintPage events.
                reportHeight = printDocument.PrinterSettings.DefaultPageSettings.PaperSize.Height;
                // Print raises PrintPage once per page and returns after the last page. The using
                // block then disposes the document.
                printDocument.PrintPage += new PrintPageEventHandler(CreateReportWithMorePages);
                printDocument.Print();
            }
        }
        //POS Receipt ENDS HERE...!!!
        //Populate Items To Be Print To Printer --- Start
        #region
        private void PopulateItemsPrintingList()
        {
        }
        #endregion
        //Populate Items To Be Print To Printer --- End
    }
}
