/*
 * Shows an item-wise sales report for a given list of orders and exports it through Excel Interop.
 * The constructor hands the orders to ViewReportItemWise, binds the returned item rows to the
 * list, and builds summary text from that object's totals and lists. The print button passes the
 * stored constructor arguments on to ItemWiseReportPrinting. The three export handlers each call
 * _Export, which reads the same vriw totals and item list to build a one-sheet workbook (logo,
 * header lines, product table, summary and payment-method rows) and saves it as xlsx, pdf or csv.
 * The private helpers only format ranges, measure text and scale the logo for that export.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
// For Model
using POS.Model;
// For Printing Service
using POS.PrintingSvc;
using System.IO;
// For Excel Interope Application
using Microsoft.Office.Interop.Excel;
using MaterialDesignThemes.Wpf;
using System.Drawing;
using System.Windows.Media.Imaging;

namespace POS.ReportingSvc
{
    /// <summary>
    /// Interaction logic for ViewItemWiseReportWindow.xaml.
    /// </summary>
    public partial class ViewItemWiseReportWindow : System.Windows.Window
    {
        // Orders List
        public List<POSSaleOrder> orderList { get; set; }
        // Report Type For Printing
        public string reportType { get; set; }
        // Report Type Additional Param For Printing
        public string reportTypeAdditionalParam { get; set; }
        // Report Type Additional Param Key Name (i.e : Delivery Vendor or Employee Name) For Printing
        public string reportTypeAdditionalParamKeyName { get; set; }
        // Report Type Additional Param Key Value (i.e : Employee Name of whom if report has been generated) For Printing
        public string reportTypeAdditionalParamKeyValue { get; set; }
        // Report From Date For Printing
        public string reportFromDate { get; set; }
        // Report To Date For Printing
        public string reportToDate { get; set; }
        /// <summary>
        /// Microsoft Excel Export Variables
        /// </summary>       
        public Microsoft.Office.Interop.Excel.Application excel;
        /// <summary>
        /// These Interop objects are assigned again on every export, so each call replaces the
        /// previous call's references.
        /// </summary>
        public Workbook workBook;
        public Worksheet workSheet;
        public Microsoft.Office.Interop.Excel.Range cellRange;
        /// <summary>
        /// Holds the same list instance that is bound to ListViewDetails; _Export writes one table
        /// row per element.
        /// </summary>
        public List<PosSaleOrderProducts> posSaleOrderProductsForExcel { get; set; }

        /// <summary>
        /// Provides the totals and the order-type and payment-method lists that both the window
        /// text and the export read, after PopulateItemsList has been called on it in the
        /// constructor.
        /// </summary>
        public ViewReportItemWise vriw { get; set; }
        /// <summary>
        /// Copied from the constructor's viewSummaryOnly and forwarded only to printing; the export
        /// always writes the full item table.
        /// </summary>
        public bool printSummaryOnly { get; set; }

        /// <summary>
        /// Stores every report argument for later printing and export, runs the item-wise
        /// calculation once, and fills all visible text from its results, so the window shows a
        /// snapshot of the orders it was given.
        /// </summary>
        public ViewItemWiseReportWindow(
            List<POSSaleOrder> OrderList,
            string ReportType,
            string ReportTypeAdditionalParam,
            string ReportTypeAdditionalParamKeyName,
            string ReportTypeAdditionalParamKeyValue,
            string ReportFromDate,
            string ReportToDate,
            bool viewSummaryOnly = false)
        {
            // Must run before any named element such as ListViewDetails or WinTitle is touched
            // below.
            InitializeComponent();
            CommonUE cueObj = new CommonUE();
            cueObj.ApplyImgIcon(this);
            printSummaryOnly = viewSummaryOnly;
            // Summary-only mode hides the item list and the gross and net lines; tax, order types
            // and the final summary stay visible.
            if (viewSummaryOnly)
            {
                this.ListViewDetails.Visibility = Visibility.Collapsed;
                this.GrossAmount.Visibility = Visibility.Collapsed;
                this.NetAmount.Visibility = Visibility.Collapsed;
            }
            // Prefixes the XAML title, for example report type "Daily" and parameter "Sale" with
            // title "Report" gives "Daily Sale Report".
            Title = ReportType + " " + ReportTypeAdditionalParam + " " + Title;
            // With null content the null-conditional gives null, which string concatenation treats
            // as empty, so only the prefix remains.
            WinTitle.Content = ReportType + " " + ReportTypeAdditionalParam + " " + WinTitle.Content?.ToString();
            orderList = OrderList;
            reportType = ReportType;
            reportTypeAdditionalParam = ReportTypeAdditionalParam;
            reportTypeAdditionalParamKeyName = ReportTypeAdditionalParamKeyName;
            reportTypeAdditionalParamKeyValue = ReportTypeAdditionalParamKeyValue;
            reportFromDate = ReportFromDate;
            reportToDate = ReportToDate;
            vriw = new ViewReportItemWise();
            List<PosSaleOrderProducts> itemsList = new List<PosSaleOrderProducts>();
            // The vriw totals are read only after this call, so this call must stay ahead of the
            // text assignments below.
            itemsList = vriw.PopulateItemsList(orderList);
            posSaleOrderProductsForExcel = new List<PosSaleOrderProducts>();
            posSaleOrderProductsForExcel = itemsList;
            ListViewDetails.ItemsSource = itemsList;
            this.FromAndTo.Text = "From " + ReportFromDate + " To " + ReportToDate;
            // The key/value line is shown when either part is non-empty, so name "Employee Name"
            // with an empty value still shows "Employee Name : ".
            if (!(string.IsNullOrEmpty(ReportTypeAdditionalParamKeyName)) || !(string.IsNullOrEmpty(ReportTypeAdditionalParamKeyValue)))
            {
                this.AdditionalParamKeyValue.Text = ReportTypeAdditionalParamKeyName + " : " + ReportTypeAdditionalParamKeyValue;
            }
            else
            {
                this.AdditionalParamKeyValue.Visibility = Visibility.Collapsed;
            }
            // Gross adds the returned amounts (rpmList) back onto grossAmountOfParams and rounds
            // to two places, for example 100 plus returns of 15.555 gives 115.56; net is shown
            // unrounded.
            this.GrossAmount.Text = "Gross Amount : " + Math.Round(vriw.grossAmountOfParams + vriw.rpmList.Sum(x => x.AmountValue), 2);
            this.NetAmount.Text = "Net Amount : " + vriw.netAmountOfParams.ToString();
            this.TaxAmount.Text = "Tax Amount : " + Math.Round(vriw.taxTotalAmount, 2).ToString();
            // Order Types For Order Summary Table
            foreach (var ot in vriw.otList)
            {
                // One bold line per order type is appended to the orderTypes panel, in the order
                // of vriw.otList.
                TextBlock listViewItem = new TextBlock
                {
                    Text = "Total " + ot.FullName + " Orders : " + ot.OrderTypesCount,
                    Width = Double.NaN,
                    LineHeight = 1.0,
                    FontSize = 20,
                    FontWeight = FontWeights.UltraBlack,
                    Margin = new Thickness(2, 5, 2, 5),
                    TextWrapping = TextWrapping.Wrap,
                    VerticalAlignment = VerticalAlignment.Bottom
                };
                this.orderTypes.Children.Add(listViewItem);
            }

            // Order Summary for Refunds, Discounts, Free Orders & Net Amount
            this.FRGrossAmount.Text = "Total Gross Amount : " + Math.Round((vriw.grossAmountOfParams + vriw.rpmList.Sum(x => x.AmountValue)), 2);
            this.FRDiscountedAmount.Text = "Total Discount Amount : -" + Math.Round(vriw.dpmList.Sum(x => x.AmountValue), 2);
            this.FRReturnedAmount.Text = "Total Returned Amount : -" + Math.Round(vriw.rpmList.Sum(x => x.AmountValue), 2);
            this.FRFreeAmount.Text = "Total Free(Orders) Amount : -" + Math.Round(vriw.fpmList.Sum(x => x.AmountValue), 2);
            this.FRTotalNetAmount.Text = "Total Net Amount : " + Math.Round(vriw.pmList.Sum(x => x.AmountValue), 2);

            // Payment Methods
            string dcihpm = new PaymentMethodsM().GetDefaultCashInHandMethod();
            foreach (var pm in vriw.pmList)
            {
                // A payment method whose ID equals the cash-in-hand ID is skipped here.
                if (!(pm.ID.Equals(dcihpm)))
                {
                    TextBlock listViewItem = new TextBlock
                    {
                        Text = "Total " + pm.FullName + " Amount : " + Math.Round(pm.AmountValue, 2),
                        Width = Double.NaN,
                        LineHeight = 1.0,
                        FontSize = 16,
                        FontWeight = FontWeights.UltraBlack,
                        Margin = new Thickness(2, 5, 2, 5),
                        TextWrapping = TextWrapping.Wrap,
                        VerticalAlignment = VerticalAlignment.Bottom
                    };
                    this.paymentMethods.Children.Add(listViewItem);
                }
            }

            // Cash In Hand/In Drawer
            if (!(String.IsNullOrEmpty(dcihpm)) && dcihpm.Length > 0)
            {
                // if cash hand method exist .. then calculate its value contains in pmList
                this.FRCashInHand.Text = "Total Cash in Hand/Drawer : " + (vriw.pmList.Where(x => x.ID.Equals(dcihpm)).FirstOrDefault() == null ? 0 : vriw.pmList.Where(x => x.ID.Equals(dcihpm)).FirstOrDefault().AmountValue).ToString();
            }
        }

        /// <summary>
        /// Does nothing, with no message, when the order list is null or empty.
        /// </summary>
        private void _PrintBtn_Click(object sender, RoutedEventArgs e)
        {
            if (orderList != null && orderList.Count > 0)
            {
                new ItemWiseReportPrinting().PrintReport(orderList, reportType,
                        reportTypeAdditionalParam, reportTypeAdditionalParamKeyName,
                        reportTypeAdditionalParamKeyValue, reportFromDate, reportToDate, printSummaryOnly);
            }
        }
        
        private void _CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void ListViewDetails_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            // Scrolls the outer scrollView by a third of the wheel delta, so a standard notch of
            // 120 moves 40 units; a positive (upward) delta lowers the offset.
            scrollView.ScrollToVerticalOffset(scrollView.VerticalOffset - (e.Delta / 3));
        }

        // Centralized Report Orders List Exporting
        private void _Export(string fileFilter, string fileExportPopUpTitle, string fileExt)
        {
            // Any failure in the dialog, the data lookups, the image handling or Interop is caught
            // below and reported with the raw message plus a generic dialog.
            try
            {
                Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
                sfd.Filter = fileFilter;
                sfd.FilterIndex = 0;
                sfd.RestoreDirectory = true;
                sfd.CreatePrompt = true;
                sfd.Title = fileExportPopUpTitle;
                // Cancelling the save dialog is reported with the "Unable To Export" error dialog.
                if (sfd.ShowDialog() == true)
                {
                    // These are not set back in this method; DialogHost_DialogClosing re-enables
                    // the grid and hides the indicator.
                    mainGrid.IsEnabled = false;
                    progIndc.Visibility = Visibility.Visible;
                    // Throws when the EmployeeId property is missing or not numeric, which ends in
                    // the catch block.
                    int currentUserId = Convert.ToInt32(System.Windows.Application.Current.Properties["EmployeeId"].ToString());
                    Contact currentUser = new ContactsM().SelectSingleContact(currentUserId);
                    // The current user's premise supplies the logo, address and phone printed at
                    // the top of the sheet.
                    Premise restaurantLocation = new PremisesM().SelectSingleRecord(Convert.ToInt32(currentUser.PremisesId));

                    // Excel inserts pictures from a file path, so the logo is first written to a
                    // temporary file as a BMP.
                    string tempPath = System.IO.Path.GetTempFileName();

                    using (var fileStream = System.IO.File.OpenWrite(tempPath))
                    {
                        BitmapEncoder encorder = new BmpBitmapEncoder();
                        // The cast throws if PImage is not a BitmapSource, ending in the catch
                        // block.
                        encorder.Frames.Add(BitmapFrame.Create((BitmapSource)restaurantLocation.PImage));
                        encorder.Save(fileStream);
                    }

                    //load excel app
                    excel = new Microsoft.Office.Interop.Excel.Application();
                    // With alerts off Excel does not stop on prompts, such as overwrite
                    // confirmations, while it runs hidden.
                    excel.DisplayAlerts = false;
                    excel.Visible = false;
                    workBook = excel.Workbooks.Add();

                    workSheet = (Worksheet)workBook.ActiveSheet;
                    workSheet.Name = "OrdersSaleReport";
                    workSheet.Cells.Font.Size = 11;

                    // One-based sheet row of the block being written; each later block increments
                    // it first and then writes on the new row.
                    int rowCounter = 1;

                    // StoreImage
                    Microsoft.Office.Interop.Excel.Pictures pics = workSheet.Pictures(Missing.Value) as Microsoft.Office.Interop.Excel.Pictures;

                    // Insert Store Image
                    Microsoft.Office.Interop.Excel.Picture pic = pics.Insert(tempPath, Missing.Value);

                    // Resize & Resample Restaurant Logo Image
                    ScalePicture(pic, 110, 50);
                    // work sheet start row count from 1 i.e Restaurant Image
                    Range rngImage = workSheet.Range[("A" + rowCounter.ToString()), ("D" + rowCounter.ToString())];
                    rngImage.Merge(true);
                    rngImage.RowHeight = 50;
                    this.ApplyNoBorderToRange(rngImage);

                    rowCounter++;
                    // Restaurant Name and Restaurant Address
                    var fullAddress = restaurantLocation.Address + " " + restaurantLocation.City;
                    Range rngFullAddress = workSheet.Range[("A" + rowCounter.ToString()), ("D" + rowCounter.ToString())];
                    rngFullAddress.Merge(true);
                    rngFullAddress.Font.Size = 11;
                    rngFullAddress.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    rngFullAddress.VerticalAlignment = XlVAlign.xlVAlignCenter;
                    rngFullAddress.Value2 = fullAddress;
                    rngFullAddress.WrapText = true;
                    this.ApplyNoBorderToRange(rngFullAddress);
                    // RowHeight comes back as a floating-point value, so dividing and multiplying
                    // by it gives back the measured text height, plus 3; for example a measured 30
                    // becomes 33.
                    rngFullAddress.RowHeight = ((getsizeForLines(Convert.ToInt32(rngFullAddress.Width), Convert.ToInt32(rngFullAddress.Font.Size), fullAddress)) / (rngFullAddress.RowHeight)) * (rngFullAddress.RowHeight) + 3;
                    rowCounter++;

                    // Restaurant Phone
                    var restaurantPhone = restaurantLocation.Phone;
                    Range rngRestaurantPhone = workSheet.Range[("A" + rowCounter.ToString()), ("D" + rowCounter.ToString())];
                    rngRestaurantPhone.Merge(true);
                    rngRestaurantPhone.Font.Size = 9;
                    rngRestaurantPhone.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    rngRestaurantPhone.VerticalAlignment = XlVAlign.xlVAlignCenter;
                    rngRestaurantPhone.Value2 = restaurantPhone;
                    rngRestaurantPhone.WrapText = true;
                    this.ApplyNoBorderToRange(rngRestaurantPhone);
                    // Divides and multiplies by the address row's height, which again returns the
                    // measured height, here plus 2.
                    rngRestaurantPhone.RowHeight = ((getsizeForLines(Convert.ToInt32(rngRestaurantPhone.Width), Convert.ToInt32(rngRestaurantPhone.Font.Size), restaurantPhone)) / (rngFullAddress.RowHeight)) * (rngFullAddress.RowHeight) + 2;

                    rowCounter++;
                    // Builds the title line from the stored report type and parameter.
                    var reportByAndDate = reportType + " " + reportTypeAdditionalParam + " Item Wise Sale Report";
                    Range rngReportByAndDate = workSheet.Range[("A" + rowCounter.ToString()), ("D" + rowCounter.ToString())];
                    rngReportByAndDate.Merge(true);
                    rngReportByAndDate.Font.Size = 11;
                    rngReportByAndDate.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    rngReportByAndDate.VerticalAlignment = XlVAlign.xlVAlignCenter;
                    rngReportByAndDate.Value2 = reportByAndDate;
                    rngReportByAndDate.WrapText = true;
                    this.ApplyNoBorderToRange(rngReportByAndDate);
                    rngReportByAndDate.RowHeight = ((getsizeForLines(Convert.ToInt32(rngReportByAndDate.Width), Convert.ToInt32(rngReportByAndDate.Font.Size), reportByAndDate)) / (rngReportByAndDate.RowHeight)) * (rngReportByAndDate.RowHeight) + 2;

                    rowCounter++;
                    var fromAndToDates = "From " + reportFromDate + " To " + reportToDate;
                    Range rngFromAndToDates = workSheet.Range[("A" + rowCounter.ToString()), ("D" + rowCounter.ToString())];
                    rngFromAndToDates.Merge(true);
                    rngFromAndToDates.Font.Size = 10;
                    rngFromAndToDates.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    rngFromAndToDates.VerticalAlignment = XlVAlign.xlVAlignCenter;
                    rngFromAndToDates.Value2 = fromAndToDates;
                    rngFromAndToDates.WrapText = true;
                    this.ApplyNoBorderToRange(rngFromAndToDates);
                    rngFromAndToDates.RowHeight = ((getsizeForLines(Convert.ToInt32(rngFromAndToDates.Width), Convert.ToInt32(rngFromAndToDates.Font.Size), fromAndToDates)) / (rngFromAndToDates.RowHeight)) * (rngFromAndToDates.RowHeight) + 2;

                    rowCounter++;
                    // The format pairs a 24-hour hour with an AM/PM designator.
                    var printDateTime = "Print Date & Time : " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss tt");
                    Range rngPrintDateTime = workSheet.Range[("A" + rowCounter.ToString()), ("D" + rowCounter.ToString())];
                    rngPrintDateTime.Merge(true);
                    rngPrintDateTime.Font.Size = 9;
                    rngPrintDateTime.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    rngPrintDateTime.Value2 = printDateTime;
                    rngPrintDateTime.WrapText = true;
                    this.ApplyNoBorderToRange(rngPrintDateTime);
                    rowCounter++;

                    // Applying Column Names : Product Name, Qty, Price, Sub Total
                    // and then Add Row accoordingly
                    workSheet.Cells[rowCounter, 1] = " Product Name ";
                    this.ApplyBorderToCell(workSheet, rowCounter, 1);
                    workSheet.Cells[rowCounter, 2] = " Qty ";
                    this.ApplyBorderToCell(workSheet, rowCounter, 2);
                    workSheet.Cells[rowCounter, 3] = " Price ";
                    this.ApplyBorderToCell(workSheet, rowCounter, 3);
                    workSheet.Cells[rowCounter, 4] = " Sub Total ";
                    this.ApplyBorderToCell(workSheet, rowCounter, 4);
                    foreach (var rowItem in posSaleOrderProductsForExcel)
                    {
                        // for new Sale Order Product Item
                        rowCounter++;
                        workSheet.Cells[rowCounter, 1] = rowItem.ProductName;
                        this.ApplyBorderToCell(workSheet, rowCounter, 1);
                        // Measured at a fixed width of 120 and size 9 rather than the real column
                        // width, then 5 is added to the measured height.
                        int productNameSize = getsizeForLines(120, 9, rowItem.ProductName);
                        workSheet.Cells[rowCounter, 1].WrapText = true;
                        workSheet.Cells[rowCounter, 1].RowHeight = ((productNameSize / rngFullAddress.RowHeight) * (rngFullAddress.RowHeight)) + 5;
                        workSheet.Cells[rowCounter, 2] = rowItem.Quantity;
                        this.ApplyBorderToCell(workSheet, rowCounter, 2);
                        workSheet.Cells[rowCounter, 3] = rowItem.PricePerUnit;
                        this.ApplyBorderToCell(workSheet, rowCounter, 3);
                        workSheet.Cells[rowCounter, 4] = rowItem.TotalPrice;
                        this.ApplyBorderToCell(workSheet, rowCounter, 4);
                    }

                    rowCounter++;
                    // Same gross formula as the window, returns added back and rounded to two
                    // places.
                    string strGrossAmount = "Gross Amount : " + Math.Round((vriw.grossAmountOfParams + vriw.rpmList.Sum(x => x.AmountValue)), 2);
                    Range rngGrossAmount = workSheet.Range[("A" + rowCounter.ToString()), ("D" + rowCounter.ToString())];
                    rngGrossAmount.Merge(true);
                    rngGrossAmount.Font.Size = 10;
                    rngGrossAmount.Value2 = strGrossAmount;
                    rngGrossAmount.WrapText = true;
                    this.ApplyNoBorderToRange(rngGrossAmount);

                    rowCounter++;
                    string strNetAmount = "Net Amount : " + vriw.netAmountOfParams.ToString();
                    Range rngNetAmount = workSheet.Range[("A" + rowCounter.ToString()), ("D" + rowCounter.ToString())];
                    rngNetAmount.Merge(true);
                    rngNetAmount.Font.Size = 10;
                    rngNetAmount.Value2 = strNetAmount;
                    rngNetAmount.WrapText = true;
                    this.ApplyNoBorderToRange(rngNetAmount);

                    rowCounter++;
                    // Unlike the window, the tax value is not rounded here.
                    string strTaxAmount = "Tax Amount : " + vriw.taxTotalAmount.ToString();
                    Range rngTaxAmount = workSheet.Range[("A" + rowCounter.ToString()), ("D" + rowCounter.ToString())];
                    rngTaxAmount.Merge(true);
                    rngTaxAmount.Font.Size = 10;
                    rngTaxAmount.Value2 = strTaxAmount;
                    rngTaxAmount.WrapText = true;
                    this.ApplyNoBorderToRange(rngTaxAmount);

                    // Routine of Order Types
                    rowCounter++;
                    // Heading that opens the order-type and summary section.
                    var strSummaryHeading = "Full Report Detail";
                    Range rngSummaryHeading = workSheet.Range[("A" + rowCounter.ToString()), ("D" + rowCounter.ToString())];
                    rngSummaryHeading.Merge(true);
                    rngSummaryHeading.Font.Size = 13;
                    rngSummaryHeading.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    rngSummaryHeading.Value2 = strSummaryHeading;
                    rngSummaryHeading.WrapText = true;
                    this.ApplyNoBorderToRange(rngSummaryHeading);
                    // One merged row per order type, in the same order as the window.
                    foreach (var ot in vriw.otList)
                    {
                        rowCounter++;
                        string strOrderType = "Total " + ot.FullName + " Orders: " + ot.OrderTypesCount;
                        Range rngOrderType = workSheet.Range[("A" + rowCounter.ToString()), ("D" + rowCounter.ToString())];
                        rngOrderType.Merge(true);
                        rngOrderType.Font.Size = 10;
                        rngOrderType.Value2 = strOrderType;
                        rngOrderType.WrapText = true;
                        this.ApplyNoBorderToRange(rngOrderType);
                    }
                    // FInal Summary

                    rowCounter++;
                    // The final summary rows repeat the window's figures and formulas line for
                    // line.
                    string strFinalSummaryGrossTotal = "Total Gross Amount : " + Math.Round((vriw.grossAmountOfParams + vriw.rpmList.Sum(x => x.AmountValue)), 2);
                    createRangesOfSingleRow(workSheet, ("A" + rowCounter.ToString()), ("D" + rowCounter.ToString()), strFinalSummaryGrossTotal);

                    rowCounter++;
                    string strFinalSummaryDiscountTotal = "Total Discount Amount : -" + Math.Round(vriw.dpmList.Sum(x => x.AmountValue), 2);
                    createRangesOfSingleRow(workSheet, ("A" + rowCounter.ToString()), ("D" + rowCounter.ToString()), strFinalSummaryDiscountTotal);

                    rowCounter++;
                    string strFinalSummaryReturnTotal = "Total Returned Amount : -" + Math.Round(vriw.rpmList.Sum(x => x.AmountValue), 2);
                    createRangesOfSingleRow(workSheet, ("A" + rowCounter.ToString()), ("D" + rowCounter.ToString()), strFinalSummaryReturnTotal);

                    rowCounter++;
                    string strFinalSummaryFreeTotal = "Total Free(Orders) Amount : -" + Math.Round(vriw.fpmList.Sum(x => x.AmountValue), 2);
                    // The free-orders row is written bold with borders left as they are, then
                    // given a bottom edge that separates it from the net total below.
                    createRangesOfSingleRowWB(workSheet, ("A" + rowCounter.ToString()), ("D" + rowCounter.ToString()), strFinalSummaryFreeTotal);
                    AddExcelCellRangeBottomBorder(workSheet, ("A" + rowCounter.ToString()), ("D" + rowCounter.ToString()));

                    rowCounter++;
                    string strFinalSummaryNetTotal = "Total Net Amount : " + Math.Round(vriw.pmList.Sum(x => x.AmountValue), 2);
                    createRangesOfSingleRow(workSheet, ("A" + rowCounter.ToString()), ("D" + rowCounter.ToString()), strFinalSummaryNetTotal);

                    // Payment Methods Routine
                    string cihpmId = new PaymentMethodsM().GetDefaultCashInHandMethod();
                    foreach (var pm in vriw.pmList)
                    {
                        if (!(pm.ID.Equals(cihpmId)))
                        {
                            rowCounter++;
                            string strPMAmountTotal = "Total " + pm.FullName + " Amount : " + Math.Round(pm.AmountValue, 2);
                            createRangesOfSingleRow(workSheet, ("A" + rowCounter.ToString()), ("D" + rowCounter.ToString()), strPMAmountTotal);
                        }
                    }
                    // Cash In Hand/In Drawer
                    if (!(String.IsNullOrEmpty(cihpmId)) && cihpmId.Length > 0)
                    {
                        rowCounter++;
                        string strCIHAmountTotal = "Total Cash in Hand/Drawer : " + (vriw.pmList.Where(x => x.ID.Equals(cihpmId)).FirstOrDefault() == null ? 0 : vriw.pmList.Where(x => x.ID.Equals(cihpmId)).FirstOrDefault().AmountValue);
                        createRangesOfSingleRow(workSheet, ("A" + rowCounter.ToString()), ("D" + rowCounter.ToString()), strCIHAmountTotal);
                        AddExcelCellRangeTopBorder(workSheet, ("A" + rowCounter.ToString()), ("D" + rowCounter.ToString()));
                    }

                    // Autofits every column used from row 1 to the last written row.
                    cellRange = workSheet.Range[workSheet.Cells[1, 1], workSheet.Cells[rowCounter, 4]];
                    cellRange.EntireColumn.AutoFit();

                    // Center Restaurant Logo Image
                    pic.Left = (rngImage.Width - 110) / 2;

                    // The key comes from the export handlers; any other value shows the error
                    // dialog and returns.
                    if (fileExt.Equals("excel"))
                    {
                        // Save Excel File
                        workBook.SaveAs(sfd.FileName);
                    }
                    else if (fileExt.Equals("pdf"))
                    {
                        // Exports pages 1 to the sheet's page count with document properties
                        // included, print areas respected and the PDF not opened afterwards.
                        workBook.ExportAsFixedFormat(XlFixedFormatType.xlTypePDF, sfd.FileName, XlFixedFormatQuality.xlQualityStandard, true, false, 1,
                            workSheet.PageSetup.Pages.Count, false, Missing.Value);
                    }
                    else if (fileExt.Equals("csv"))
                    {
                        // CSV keeps only the cell values of the active sheet, so the logo and
                        // formatting do not appear in the file.
                        workBook.SaveAs(sfd.FileName, XlFileFormat.xlCSV);
                    }
                    else { DialogBox.ShowMDDialogBox("Error Message", "Something went wrong please contact your system administrator or Please Try again.", "ViewListItems"); return; }

                    // Closes the hidden workbook and quits that Excel instance before the success
                    // dialog is shown.
                    workBook.Close(Type.Missing, Type.Missing, Type.Missing);
                    excel.Quit();
                    DialogBox.ShowMDDialogBox("Message", "File Exported Successfully.", "ViewListItems");
                }
                else
                {
                    DialogBox.ShowMDDialogBox("Error Message", "Unable To Export File, Please Try again.", "ViewListItems");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                DialogBox.ShowMDDialogBox("Error Message", "Something went wrong please contact your system administrator or Please Try again.", "ViewListItems");
            }
        }

        /// <summary>
        /// Draws a continuous line along the bottom edge of the whole range.
        /// </summary>
        private void AddExcelCellRangeBottomBorder(Worksheet workSheets, string rangeStart, string rangeEnd)
        {
            workSheets.Range[rangeStart, rangeEnd].Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
        }

        /// <summary>
        /// Draws a continuous line along the top edge of the whole range.
        /// </summary>
        private void AddExcelCellRangeTopBorder(Worksheet workSheets, string rangeStart, string rangeEnd)
        {
            workSheets.Range[rangeStart, rangeEnd].Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
        }

        /// <summary>
        /// Writes one merged 10-point row with wrapping, made bold and borderless by
        /// ApplyNoBorderToRange.
        /// </summary>
        private void createRangesOfSingleRow(Worksheet workSheets, string rangeStart, string rangeEnd, string cellData)
        {
            Range rng = workSheets.Range[rangeStart, rangeEnd];
            rng.Merge(true);
            rng.Font.Size = 10;
            rng.Value2 = cellData;
            rng.WrapText = true;
            this.ApplyNoBorderToRange(rng);
        }

        /// <summary>
        /// Same as createRangesOfSingleRow but sets bold directly and leaves existing borders
        /// unchanged.
        /// </summary>
        private void createRangesOfSingleRowWB(Worksheet workSheets, string rangeStart, string rangeEnd, string cellData)
        {
            Range rng = workSheets.Range[rangeStart, rangeEnd];
            rng.Merge(true);
            rng.Font.Size = 10;
            rng.Font.Bold = true;
            rng.Value2 = cellData;
            rng.WrapText = true;
        }

        /// <summary>
        /// Returns the measured pixel height of the text wrapped to widthOfColumn at fontSize
        /// pixels, rounded to an int, not a count of lines; callers turn it into a row height.
        /// </summary>
        private int getsizeForLines(int widthOfColumn, int fontSize, string cellValue)
        {
            int linesExpected = 0;
            // A 1 by 1 bitmap supplies a Graphics object only for measuring; nothing is drawn on
            // it.
            using (System.Drawing.Font ff = new System.Drawing.Font("", fontSize, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel))
            {
                using (Bitmap bmp = new Bitmap(1, 1))
                {
                    using (Graphics graphics = Graphics.FromImage(bmp))
                    {
                        SizeF sf = graphics.MeasureString(cellValue, ff, widthOfColumn, StringFormat.GenericTypographic);
                        linesExpected = Convert.ToInt32(sf.Height);
                    }
                }
            }
            return linesExpected;
        }

        /// <summary>
        /// Scales by the smaller of the two ratios so the picture fits the box, then centres it on
        /// the axis with room to spare. For example 220 by 50 gives ratios 0.5 and 1, so it becomes
        /// 110 by 25 and moves down 12.5; 100 by 100 gives 1.1 and 0.5, so it becomes 50 by 50 and
        /// moves right 30.
        /// </summary>
        private void ScalePicture(Microsoft.Office.Interop.Excel.Picture pic, double width, double height)
        {
            double ratioX = width / pic.Width;
            double ratioY = height / pic.Height;
            double holdHeight = pic.Height;
            if (ratioX < ratioY)
            {
                //use X
                pic.Width = pic.Width * ratioX;
                // If changing the width already changed the height (locked aspect ratio), the
                // height is not scaled a second time.
                if (pic.Height == holdHeight)
                    pic.Height = pic.Height * ratioX;
                pic.Top += (height - pic.Height) / 2;
            }
            else
            {
                //use Ratio Y
                pic.Width = pic.Width * ratioY;
                if (pic.Height == holdHeight)
                    pic.Height = pic.Height * ratioY;
                pic.Left += (width - pic.Width) / 2;
            }
        }

        /// <summary>
        /// Cells on UsedRange are relative to its top-left cell, so x and y match sheet rows and
        /// columns only while the used range starts at A1; the cell is made bold, 9-point, with a
        /// continuous weight-2 border.
        /// </summary>
        private void ApplyBorderToCell(Worksheet workSheets, int x, int y)
        {
            Range allRng = workSheets.UsedRange;
            Range rngRange = allRng.Cells[x, y];
            rngRange.Font.Bold = true;
            rngRange.Font.Size = 9;
            Borders border = rngRange.Borders;
            border.LineStyle = XlLineStyle.xlContinuous;
            border.Weight = 2d;
        }

        /// <summary>
        /// Despite its name this bolds the cell and gives it a continuous weight-2 border, using
        /// the same UsedRange-relative indexing as ApplyBorderToCell.
        /// </summary>
        private void ApplyNoBorderToCell(Worksheet workSheets, int x, int y)
        {
            Range allRng = workSheets.UsedRange;
            Range rngRange = allRng.Cells[x, y];
            rngRange.Font.Bold = true;
            Borders border = rngRange.Borders;
            border.LineStyle = XlLineStyle.xlContinuous;
            border.Weight = 2d;
        }

        /// <summary>
        /// Every header and summary range passes through here, which is why all of them come out
        /// bold with no borders.
        /// </summary>
        private void ApplyNoBorderToRange(Range range)
        {
            Range rngRange = range;
            rngRange.Font.Bold = true;
            rngRange.Borders.LineStyle = XlLineStyle.xlLineStyleNone;
        }

        private void DialogHost_DialogOpened(object sender, DialogOpenedEventArgs eventArgs)
        {
            // While a dialog is open the main grid is disabled and the progress indicator is
            // shown.
            mainGrid.IsEnabled = false;
            progIndc.Visibility = Visibility.Visible;
        }

        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            // Reverses the opening state and also ends the busy state that _Export sets before its
            // dialogs.
            mainGrid.IsEnabled = true;
            progIndc.Visibility = Visibility.Collapsed;
        }

        #region UI Elements Events
        private void exportToPdf_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The last argument must match one of the keys tested in _Export.
            this._Export("Adobe PDF (*.pdf)|*.pdf", "Export Adobe PDF File To", "pdf");
        }

        private void exportToExcel_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this._Export("Microsoft Excel Workbook (*.xlsx)|*.xlsx", "Export Microsoft Excel Workbook File To", "excel");
        }

        private void exportToCsv_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this._Export("CSV (*.csv)|*.csv", "Export CSV File To", "csv");
        }

        #endregion
    }
}
