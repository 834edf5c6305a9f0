/*
 * Shows a date-range sales report one order at a time, and exports the same data to Excel, PDF or
 * CSV by driving Excel through automation. The constructor stores the report parameters and fills
 * the header labels. Window_Loaded then awaits genOrdersList, which builds each order's text lines
 * and product grid on the UI thread and afterwards fills the summary totals from a
 * ViewReportItemWise object kept in vriw. The three export handlers all go through _Export, which
 * reads the same orderList and vriw, so exporting relies on the load having finished. Print passes
 * the stored parameters to OrderWiseReportPrinting, and small helpers format Excel ranges, measure
 * wrapped text height and fit the logo picture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using POS.PrintingSvc;
using POS.Model;
using Microsoft.Win32;
using Microsoft.Office.Interop.Excel;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Drawing;
using System.Reflection;
using System.IO;
using DataGrid = System.Windows.Controls.DataGrid;
using Window = System.Windows.Window;
using Application = Microsoft.Office.Interop.Excel.Application;
using Border = System.Windows.Controls.Border;
using Brushes = System.Windows.Media.Brushes;
using Font = System.Drawing.Font;
using FontStyle = System.Drawing.FontStyle;
using Action = System.Action;

namespace POS.ReportingSvc
{
    public partial class ViewOrderWiseReportWindow : Window
    {
        /// <summary>
        /// Orders passed in by the caller. genOrdersList rewrites each product's TotalPrice in
        /// place, so the export and print paths later read the adjusted value.
        /// </summary>
        public List<POSSaleOrder> orderList { get; set; }
        /// <summary>
        /// Excel automation objects for the export in progress. _Export creates them afresh on
        /// every run, and after a successful save it closes the workbook and quits Excel.
        /// </summary>
        public Application excel;
        public Workbook workBook;
        public Worksheet workSheet;
        /// <summary>
        /// Block from A1 to the last written row of column D; it is used to auto-fit the column
        /// widths.
        /// </summary>
        public Range cellRange;

        /// <summary>
        /// Report labels kept from the constructor so that the export title, the date row and the
        /// print call can reuse them after the window is built.
        /// </summary>
        public string reportType { get; set; }
        public string reportTypeAdditionalParam { get; set; }
        public string reportTypeAdditionalParamKeyName { get; set; }
        public string reportTypeAdditionalParamKeyValue { get; set; }
        public string reportFromDate { get; set; }
        public string reportToDate { get; set; }

        /// <summary>
        /// Summary totals (gross, net, tax, order-type counts and per-method amounts) filled by
        /// genOrdersList. _Export reads them as well, so this stays null until the on-screen load
        /// has finished.
        /// </summary>
        public ViewReportItemWise vriw { get; set; }

        /// <summary>
        /// Each title is prefixed as ReportType, a space, ReportTypeAdditionalParam, a space, then
        /// the existing title, so "Daily" and "Shop" turn "Report" into "Daily Shop Report".
        /// </summary>
        public ViewOrderWiseReportWindow(List<POSSaleOrder> OrderList, string ReportType, string ReportTypeAdditionalParam, string ReportTypeAdditionalParamKeyName, string ReportTypeAdditionalParamKeyValue, string ReportFromDate, string ReportToDate)
        {
            // InitializeComponent has to run first, because it creates the named elements used
            // below, such as WinTitle, FromAndTo and AdditionalParamKeyValue.
            this.InitializeComponent();
            CommonUE commonUE = new CommonUE();
            commonUE.ApplyImgIcon(this);

            this.Title = ReportType + " " + ReportTypeAdditionalParam + " " + this.Title;
            this.WinTitle.Content = ReportType + " " + ReportTypeAdditionalParam + " " + this.WinTitle.Content;
            this.orderList = OrderList;
            this.reportType = ReportType;
            this.reportTypeAdditionalParam = ReportTypeAdditionalParam;
            this.reportTypeAdditionalParamKeyName = ReportTypeAdditionalParamKeyName;
            this.reportTypeAdditionalParamKeyValue = ReportTypeAdditionalParamKeyValue;
            this.reportFromDate = ReportFromDate;
            this.reportToDate = ReportToDate;

            // The date strings are shown exactly as passed in; they are not parsed or reformatted.
            FromAndTo.Text = "From " + ReportFromDate + " To " + ReportToDate;

            // The key/value line is shown when either part is non-empty, so a name with no value
            // reads "Name : ". When both parts are empty the line is collapsed and takes no space.
            if (!string.IsNullOrEmpty(ReportTypeAdditionalParamKeyName) || !string.IsNullOrEmpty(ReportTypeAdditionalParamKeyValue))
            {
                AdditionalParamKeyValue.Text = ReportTypeAdditionalParamKeyName + " : " + ReportTypeAdditionalParamKeyValue;
            }
            else
            {
                AdditionalParamKeyValue.Visibility = Visibility.Collapsed;
            }

        }

        /// <summary>
        /// Builds the on-screen report. The loop runs inside Task.Run, but every control is created
        /// in Dispatcher.Invoke, because WPF elements must be made and added on the UI thread.
        /// Invoke waits for each call to finish, so orders are added one at a time in list order.
        /// ContextIdle priority lets rendering and input run between orders. The returned string is
        /// always null; Window_Loaded only waits for completion.
        /// </summary>
        private async Task<string> genOrdersList(List<POSSaleOrder> orderList)
        {
            await Task.Run(() =>
            {
                foreach (POSSaleOrder order in orderList)
                {
                    // Each order becomes a block in ordersList: the header lines, a product grid,
                    // the total lines, and a bordered "Customer Paid" line that separates it from
                    // the next order.
                    this.Dispatcher.Invoke(new Action(() => {

                        TextBlock premiseName = new TextBlock();
                        premiseName.FontSize = 16;
                        premiseName.FontWeight = FontWeights.Bold;
                        premiseName.Text = " Premises Name : " + order.PremisesFullName;
                        premiseName.Margin = new Thickness(0, 5, 0, 5);
                        ordersList.Children.Add(premiseName);

                        TextBlock orderType = new TextBlock();
                        orderType.FontSize = 16;
                        orderType.FontWeight = FontWeights.Bold;
                        orderType.Text = " Order Type : " + order.OrderTypeName;
                        orderType.Margin = new Thickness(0, 5, 0, 5);
                        ordersList.Children.Add(orderType);

                        TextBlock cashier = new TextBlock();
                        cashier.FontSize = 16;
                        cashier.FontWeight = FontWeights.Bold;
                        cashier.Text = " Cashier : " + order.EmployeeFullName;
                        cashier.Margin = new Thickness(0, 5, 0, 5);
                        ordersList.Children.Add(cashier);

                        TextBlock customer = new TextBlock();
                        customer.FontSize = 16;
                        customer.FontWeight = FontWeights.Bold;
                        customer.Text = " Customer : " + order.CustomerFullName;
                        customer.Margin = new Thickness(0, 5, 0, 5);
                        ordersList.Children.Add(customer);

                        TextBlock payMethodType = new TextBlock();
                        payMethodType.FontSize = 16;
                        payMethodType.FontWeight = FontWeights.Bold;
                        // The secondary method is appended as "+ name" only when it is non-empty,
                        // giving for example "Cash + Card". Without one, the text ends with the
                        // trailing space.
                        payMethodType.Text = " Payment Method Type : " + order.PrimaryPaymentMethodName + " " + ((!String.IsNullOrEmpty(order.SecondaryPaymentMethodName)) && (order.SecondaryPaymentMethodName.Length > 0) ? "+ " + order.SecondaryPaymentMethodName: "");
                        payMethodType.Margin = new Thickness(0, 5, 0, 5);
                        ordersList.Children.Add(payMethodType);

                        TextBlock invoiceType = new TextBlock();
                        invoiceType.FontSize = 16;
                        invoiceType.FontWeight = FontWeights.Bold;
                        // isSold == 1 with AmountAfterOrderAdjustment 0 is labelled a sale, and
                        // isSold == 1 with any other adjustment an adjusted sale. Every other
                        // isSold value is labelled a returned sale; the export uses the same rule.
                        invoiceType.Text = " Invoice Type : " + (order.isSold == 1 && order.AmountAfterOrderAdjustment == 0 ? "Sale Invoice" : order.isSold == 1 && order.AmountAfterOrderAdjustment != 0 ? "Adjusted Sale Invoice" : "Returned Sale Invoice");
                        invoiceType.Margin = new Thickness(0, 5, 0, 5);
                        ordersList.Children.Add(invoiceType);

                        TextBlock orderNum = new TextBlock();
                        orderNum.FontSize = 16;
                        orderNum.FontWeight = FontWeights.Bold;
                        orderNum.Text = " Order # : " + order.OrderNum;
                        orderNum.Margin = new Thickness(0, 5, 0, 5);
                        ordersList.Children.Add(orderNum);

                        TextBlock dateTime = new TextBlock();
                        dateTime.FontSize = 16;
                        dateTime.FontWeight = FontWeights.Bold;
                        dateTime.Text = " Date & Time : " + order._Date + " " + order._Time;
                        dateTime.Margin = new Thickness(0, 5, 0, 5);
                        ordersList.Children.Add(dateTime);

                        // Each order gets its own DataGrid. The wheel handler hands scrolling to
                        // the outer scroll viewer, so the page still scrolls while the pointer is
                        // over a grid.
                        DataGrid dg = new DataGrid();
                        dg.PreviewMouseWheel += ProductsDataGrid_PreviewMouseWheel;
                        // Columns are declared by hand, so only these four product properties
                        // appear, whatever else PosSaleOrderProducts holds.
                        dg.AutoGenerateColumns = false;
                        dg.EnableColumnVirtualization = true;
                        dg.EnableRowVirtualization = true;
                        dg.Margin = new Thickness(0, 5, 0, 5);

                        DataGridTextColumn productName = new DataGridTextColumn();
                        productName.Header = "Product Name";
                        productName.Binding = new System.Windows.Data.Binding("ProductName");
                        dg.Columns.Add(productName);

                        DataGridTextColumn productQty = new DataGridTextColumn();
                        productQty.Header = "Quantity";
                        productQty.Binding = new System.Windows.Data.Binding("Quantity");
                        dg.Columns.Add(productQty);

                        DataGridTextColumn productPricePerUnit = new DataGridTextColumn();
                        productPricePerUnit.Header = "Price Per Unit";
                        productPricePerUnit.Binding = new System.Windows.Data.Binding("PricePerUnit");
                        dg.Columns.Add(productPricePerUnit);

                        DataGridTextColumn productTotalPrice = new DataGridTextColumn();
                        productTotalPrice.Header = "Total Price";
                        productTotalPrice.Binding = new System.Windows.Data.Binding("TotalPrice");
                        dg.Columns.Add(productTotalPrice);

                        // The per-order totals are summed over the products before the grid is
                        // bound.
                        double _discountAmount = 0, _taxAmount = 0, _grossAmount = 0, _netAmount = 0;
                        foreach (PosSaleOrderProducts p in order.ProductsList)
                        {
                            // Gross adds TotalPrice as it stands when tax is already inside the
                            // price. Otherwise it adds TotalPrice plus TaxPercentage percent of
                            // it.
                            _grossAmount += (p.isTaxIncludedInPrice ? p.TotalPrice : p.TotalPrice + (p.TotalPrice * (p.TaxPercentage / 100)));
                            // Net always takes off the discount and adds TaxAmount only when tax
                            // is not included. With TotalPrice 100, TaxAmount 10 and
                            // DiscountAmount 5, net grows by 95 if tax is included and by 105 if
                            // not.
                            _netAmount += (p.isTaxIncludedInPrice ? p.TotalPrice - p.DiscountAmount : (p.TotalPrice) + p.TaxAmount - p.DiscountAmount);
                            _taxAmount += p.TaxAmount;
                            _discountAmount += p.DiscountAmount;
                            // TotalPrice is overwritten on the shared product object, with tax
                            // added when it was not included, then rounded to 2 places; for
                            // example 100 with TaxAmount 10 becomes 110. The sums above read the
                            // old value. The grid, the Excel Sub Total column and printing all see
                            // the new value, so this must run only once for a given list.
                            p.TotalPrice = Math.Round(p.TotalPrice + (p.isTaxIncludedInPrice ? 0 : p.TaxAmount), 2);
                        }
                        // The grid is bound after the loop, so it shows the adjusted TotalPrice
                        // values.
                        dg.ItemsSource = order.ProductsList;
                        ordersList.Children.Add(dg);

                        TextBlock grossAmount = new TextBlock();
                        grossAmount.FontSize = 16;
                        grossAmount.FontWeight = FontWeights.Bold;
                        grossAmount.Text = " Gross Amount : " + Math.Round(_grossAmount, 2);
                        grossAmount.Margin = new Thickness(0, 5, 0, 5);
                        ordersList.Children.Add(grossAmount);

                        TextBlock discount = new TextBlock();
                        discount.FontSize = 16;
                        discount.FontWeight = FontWeights.Bold;
                        // The percentage comes from the order's Discount field, while the amount
                        // after it is the summed DiscountAmount of the products; neither is
                        // computed from the other.
                        discount.Text = " Discount : " + order.Discount.ToString() + "%    -" + Math.Round(_discountAmount, 2);
                        discount.Margin = new Thickness(0, 5, 0, 5);
                        ordersList.Children.Add(discount);

                        TextBlock tax = new TextBlock();
                        tax.FontSize = 16;
                        tax.FontWeight = FontWeights.Bold;
                        tax.Text = " Tax : " + order.TaxPercentage.ToString() + "%    " + Math.Round(_taxAmount, 2);
                        tax.Margin = new Thickness(0, 5, 0, 5);
                        ordersList.Children.Add(tax);

                        TextBlock netAmount = new TextBlock();
                        netAmount.FontSize = 16;
                        netAmount.FontWeight = FontWeights.Bold;
                        // Net is shown unrounded, unlike gross, discount and tax above.
                        netAmount.Text = " Net Amount : " + _netAmount;
                        netAmount.Margin = new Thickness(0, 5, 0, 5);
                        ordersList.Children.Add(netAmount);

                        TextBlock amountGivenByCustomer = new TextBlock();
                        amountGivenByCustomer.FontSize = 16;
                        amountGivenByCustomer.FontWeight = FontWeights.Bold;
                        // Customer Paid is the sum of the amounts given through the first and
                        // second payment methods.
                        amountGivenByCustomer.Text = " Customer Paid : " + (order.AmountGivenByCustomerViaFirstPM + order.AmountGivenByCustomerViaSecondPM);
                        amountGivenByCustomer.Margin = new Thickness(0, 5, 0, 20);

                        // Wrapping the last line in a Border with only a bottom edge draws the
                        // separator under each order. The 20-unit bottom margins give the gap
                        // before the next block.
                        Border bdr2 = new Border();
                        bdr2.BorderBrush = Brushes.Black;
                        bdr2.BorderThickness = new Thickness(0, 0, 0, 1);
                        bdr2.Margin = new Thickness(0, 0, 0, 20);
                        bdr2.Child = amountGivenByCustomer;
                        ordersList.Children.Add(bdr2);



                    }), System.Windows.Threading.DispatcherPriority.ContextIdle);


                }

                // The summary is built after all the order blocks, on the background thread, from
                // the same orderList, whose TotalPrice values have already been adjusted above.
                vriw = new ViewReportItemWise();
                vriw.PopulateItemsList(orderList);
                // The summary labels are filled in one more UI-thread call, after every order
                // block has been queued and run.
                this.Dispatcher.Invoke(new Action(() => {

                    // Gross here is grossAmountOfParams plus the summed AmountValue of rpmList,
                    // the same sum shown below as the returned amount. The identical expression is
                    // repeated for Total Gross Amount and in the export.
                    GrossAmount.Text = "Gross Amount : " + Math.Round(vriw.grossAmountOfParams + vriw.rpmList.Sum(x => x.AmountValue), 2);
                    NetAmount.Text = "Net Amount : " + vriw.netAmountOfParams;
                    TaxAmount.Text = "Tax Amount : " + Math.Round(vriw.taxTotalAmount, 2);
                    // One line per otList entry, for example "Total Dine In Orders : 12", added to
                    // the orderTypes panel.
                    foreach (OrderType ot in vriw.otList)
                    {
                        TextBlock fieldValueTB = new TextBlock();
                        var customer = "Total " + ot.FullName + " Orders : " + ot.OrderTypesCount;
                        fieldValueTB.Text = customer;
                        // A width of NaN makes the text block size itself to its content.
                        fieldValueTB.Width = double.NaN;

                        fieldValueTB.LineHeight = 1;
                        fieldValueTB.FontSize = 20;
                        fieldValueTB.FontWeight = FontWeights.UltraBlack;
                        fieldValueTB.Margin = new Thickness(2, 5, 2, 5);
                        fieldValueTB.TextWrapping = TextWrapping.Wrap;
                        fieldValueTB.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        orderTypes.Children.Add(fieldValueTB);
                    }

                    FRGrossAmount.Text = "Total Gross Amount : " + Math.Round(vriw.grossAmountOfParams + vriw.rpmList.Sum(x => x.AmountValue), 2);
                    FRDiscountedAmount.Text = "Total Discount Amount : -" + Math.Round(vriw.dpmList.Sum(x => x.AmountValue), 2);
                    FRReturnedAmount.Text = "Total Returned Amount : -" + Math.Round(vriw.rpmList.Sum(x => x.AmountValue), 2);
                    FRFreeAmount.Text = "Total Free(Orders) Amount : -" + Math.Round(vriw.fpmList.Sum(x => x.AmountValue), 2);
                    FRTotalNetAmount.Text = "Total Net Amount : " + Math.Round(vriw.pmList.Sum(x => x.AmountValue), 2);
                    
                    // The default cash-in-hand method id is looked up once. That method is left
                    // out of the per-method lines and gets its own line after them.
                    string dcihpm = new PaymentMethodsM().GetDefaultCashInHandMethod();
                    foreach (PaymentMethod pm in vriw.pmList)
                    {
                        // A method whose ID equals dcihpm is skipped here; every other entry of
                        // pmList gets a rounded total line.
                        if (!pm.ID.Equals(dcihpm))
                        {
                            String fieldValue = "Total " + pm.FullName + " Amount : " + Math.Round(pm.AmountValue, 2);
                            TextBlock fieldValueTB = new TextBlock();
                            fieldValueTB.Text = fieldValue;
                            fieldValueTB.Width = double.NaN;

                            fieldValueTB.LineHeight = 1;
                            fieldValueTB.FontSize = 16;
                            fieldValueTB.FontWeight = FontWeights.UltraBlack;
                            fieldValueTB.Margin = new Thickness(2, 5, 2, 5);
                            fieldValueTB.TextWrapping = TextWrapping.Wrap;
                            fieldValueTB.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                            paymentMethods.Children.Add(fieldValueTB);
                        }
                    }

                    // The cash-in-hand line is written only when a default method id exists. If
                    // pmList has no entry with that id, the line shows 0.
                    if (!string.IsNullOrEmpty(dcihpm) && dcihpm.Length > 0)
                    {
                        FRCashInHand.Text = "Total Cash in Hand/Drawer : " + (vriw.pmList.Where(x => x.ID.Equals(dcihpm)).FirstOrDefault() == null ? 0: vriw.pmList.Where(x => x.ID.Equals(dcihpm)).FirstOrDefault().AmountValue);
                    }
                    
                }), System.Windows.Threading.DispatcherPriority.ContextIdle);
                

            });

            // Reached only after both the per-order calls and the summary call have run, since
            // each Invoke waits for its work to finish.
            return null;
        }

        /// <summary>
        /// A child DataGrid would otherwise handle the wheel itself. This moves the outer
        /// scrollView instead.
        /// </summary>
        private void ProductsDataGrid_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Integer division gives a third of the delta, so a standard notch of 120 moves the
            // offset by 40, scrolling up for positive deltas.
            scrollView.ScrollToVerticalOffset(scrollView.VerticalOffset - e.Delta / 3);
        }

        /// <summary>
        /// Printing runs only when there is at least one order. It uses the stored parameters, not
        /// the on-screen controls.
        /// </summary>
        private void _PrintBtn_Click(object sender, RoutedEventArgs e)
        {
            if (orderList != null && orderList.Count > 0)
            {
                OrderWiseReportPrinting owp = new OrderWiseReportPrinting();

                owp.PrintReport(orderList, reportType, reportTypeAdditionalParam, reportTypeAdditionalParamKeyName, reportTypeAdditionalParamKeyValue, reportFromDate, reportToDate);
            }
        }

        private void _CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            // Closing the window does not touch any Excel objects; those exist only during
            // _Export.
            this.Close();
        }

        /// <summary>
        /// This is async void, so the window can render the progress indicator while genOrdersList
        /// runs. The window stays disabled for the whole build.
        /// </summary>
        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            disableAllButtons();
            progIndc.Visibility = Visibility.Visible;
            // res is not used; the await only marks when every order block and the summary are in
            // place.
            string res = await genOrdersList(orderList);
            enableAllButtons();
            progIndc.Visibility = Visibility.Collapsed;
            // ordersList is made visible only after the build completes.
            ordersList.Visibility = Visibility.Visible; 
        }

        /// <summary>
        /// Disables the whole ParentWindow element tree rather than single buttons, which also
        /// blocks the export and print triggers during the load.
        /// </summary>
        private void disableAllButtons()
        {
            ParentWindow.IsEnabled = false;
        }

        private void enableAllButtons()
        {
            ParentWindow.IsEnabled = true;
        }

        /// <summary>
        /// Builds the report in a hidden Excel instance and saves it in the format chosen by
        /// fileExt: "excel", "pdf" or "csv". It reads orderList, the report fields and vriw, so
        /// genOrdersList must have completed. The sheet uses columns A to D: a logo row, the
        /// premises address and phone, the title, the date range and print time, then one block per
        /// order and the summary.
        /// </summary>
        private void _Export(string fileFilter, string fileExportPopUpTitle, string fileExt)
        {
            try
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                //for pdf pass this parameter: "Adobe PDF(*.pdf)|*.pdf"
                saveFileDialog.Filter = fileFilter;
                saveFileDialog.FilterIndex = 0;
                saveFileDialog.RestoreDirectory = true;
                // CreatePrompt asks before creating a file that does not exist yet.
                // RestoreDirectory puts the working directory back after the dialog closes.
                saveFileDialog.CreatePrompt = true;
                saveFileDialog.Title = fileExportPopUpTitle;
                // ShowDialog returns false or null on cancel, and both lead to the "Unable To
                // Export" message.
                bool? fileOpen = saveFileDialog.ShowDialog();
                if (fileOpen == true)
                {
                    // This method never sets ParentWindow back to enabled. Of the code shown, only
                    // enableAllButtons and DialogHost_DialogClosing do that.
                    ParentWindow.IsEnabled = false;
                    progIndc.Visibility = Visibility.Visible;
                    // The signed-in employee's premises, found through the EmployeeId application
                    // property, supplies the logo, address and phone. A missing property or record
                    // throws, and the catch block handles it.
                    int cashierId = Convert.ToInt32(App.Current.Properties["EmployeeId"].ToString());
                    Model.Contact employee = new ContactsM().SelectSingleContact(cashierId);
                    Premise premise = new PremisesM().SelectSingleRecord(Convert.ToInt32(employee.PremisesId));

                    System.IO.MemoryStream memImageLogoStream = new System.IO.MemoryStream();
                    BmpBitmapEncoder bme = new BmpBitmapEncoder();
                    // The premises image is encoded as BMP and written to a new temporary file,
                    // because Pictures.Insert below takes a file path.
                    bme.Frames.Add(
                        System.Windows.Media.Imaging.BitmapFrame.Create(premise.PImage)
                    );
                    string tmpLogoPath = System.IO.Path.GetTempFileName();
                    System.IO.Stream stream = System.IO.File.OpenWrite(tmpLogoPath);
                    bme.Save(stream);
                    stream.Close();

                    // DisplayAlerts false stops Excel from showing prompts, such as on overwriting
                    // an existing file during SaveAs. Visible false keeps the instance hidden.
                    excel = new Application();
                    excel.DisplayAlerts = false;
                    excel.Visible = false;
                    workBook = (Workbook)(excel.Workbooks.Add(Type.Missing));
                    workSheet = (Worksheet)workBook.ActiveSheet;
                    // Every cell starts at size 11; the rows below override this with 9, 10 or 13.
                    workSheet.Name = "OrdersSaleReport";
                    workSheet.Cells.Font.Size = 11;

                    // rowcount is the 1-based sheet row being written. Each header row is written
                    // at rowcount and then moves it on, but the print-time row does not, because
                    // the order loop advances it first.
                    int rowcount = 1;

                    object missing = System.Reflection.Missing.Value;
                    Microsoft.Office.Interop.Excel.Picture pic = ((Pictures)workSheet.Pictures(missing)).Insert(tmpLogoPath, missing);
                    // The logo is fitted inside 110 by 50 points, the same 50 that is used as the
                    // height of row 1 below.
                    ScalePicture(pic, 110, 50);

                    // Row 1 is left without text and merged across A to D to hold the logo.
                    Range printText = workSheet.Range["A" + rowcount.ToString(), "D" + rowcount.ToString()];
                    printText.Merge(true);
                    printText.RowHeight = 50;
                    ApplyNoBorderToRange(printText);
                    rowcount++;

                    String dtTimeFromDbText = premise.Address + " " + premise.City;
                    Range dateTimeFromDbText = workSheet.Range["A" + rowcount.ToString(), "D" + rowcount.ToString()];
                    dateTimeFromDbText.Merge(true);
                    dateTimeFromDbText.Font.Size = 11;
                    dateTimeFromDbText.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                    dateTimeFromDbText.VerticalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                    dateTimeFromDbText.Value2 = dtTimeFromDbText.ToString();
                    dateTimeFromDbText.WrapText = true;
                    ApplyNoBorderToRange(dateTimeFromDbText);
                    // The row height comes from measuring the wrapped text. The measured height is
                    // divided by the current row height and multiplied back, which returns the
                    // measured value (for example 30 / 15 × 15 = 30), and then 3 is added as
                    // padding.
                    double hghhh= Math.Round((int)this.getsizeForLines((int)dateTimeFromDbText.Width, (int)dateTimeFromDbText.Font.Size, dtTimeFromDbText.ToString()) / (dateTimeFromDbText.RowHeight) * dateTimeFromDbText.RowHeight, 2);
                    dateTimeFromDbText.RowHeight = hghhh + 3;
                    rowcount++;

                    String premisesNumText = premise.Phone;
                    Range premisesNum = workSheet.Range["A" + rowcount.ToString(), "D" + rowcount.ToString()];
                    premisesNum.Merge(true);
                    premisesNum.Font.Size = 9;
                    premisesNum.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                    premisesNum.VerticalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                    premisesNum.Value2 = premisesNumText.ToString();
                    premisesNum.WrapText = true;
                    ApplyNoBorderToRange(premisesNum);
                    // Same measurement as the address row, with 2 points of padding at font size
                    // 9.
                    double hght = Math.Round((int)this.getsizeForLines((int)premisesNum.Width, (int)premisesNum.Font.Size, premisesNumText.ToString()) / (premisesNum.RowHeight) * premisesNum.RowHeight, 2);
                    premisesNum.RowHeight = hght + 2;
                    rowcount++;

                    String titleOfPrintReport = reportType + " " + reportTypeAdditionalParam + " Order Wise Sale Report";
                    Range reportTitle = workSheet.Range["A" + rowcount.ToString(), "D" + rowcount.ToString()];
                    reportTitle.Merge(true);
                    reportTitle.Font.Size = 11;
                    reportTitle.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                    reportTitle.VerticalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                    reportTitle.Value2 = titleOfPrintReport.ToString();
                    reportTitle.WrapText = true;
                    ApplyNoBorderToRange(reportTitle);
                    double hghtReportTitle = Math.Round((int)this.getsizeForLines((int)reportTitle.Width, (int)reportTitle.Font.Size, titleOfPrintReport.ToString()) / (reportTitle.RowHeight) * reportTitle.RowHeight, 2);
                    reportTitle.RowHeight = hghtReportTitle + 2;
                    rowcount++;

                    String dt = "From " + reportFromDate + " To " + reportToDate;
                    Range datefromto = workSheet.Range["A" + rowcount.ToString(), "D" + rowcount.ToString()];
                    datefromto.Merge(true);
                    datefromto.Font.Size = 10;
                    datefromto.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                    datefromto.VerticalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                    datefromto.Value2 = dt.ToString();
                    datefromto.WrapText = true;
                    ApplyNoBorderToRange(datefromto);
                    double hghtDateFromTo = Math.Round((int)this.getsizeForLines((int)datefromto.Width, (int)datefromto.Font.Size, dt.ToString()) / (datefromto.RowHeight) * datefromto.RowHeight, 2);
                    datefromto.RowHeight = hghtDateFromTo + 2;
                    rowcount++;

                    // The pattern combines 24-hour HH with the tt AM/PM designator.
                    String dateTime = "Print Date & Time : " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss tt");
                    Range exportDate = workSheet.Range["A" + rowcount.ToString(), "D" + rowcount.ToString()];
                    exportDate.Merge(true);
                    exportDate.Font.Size = 9;
                    exportDate.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                    exportDate.Value2 = dateTime.ToString();
                    exportDate.WrapText = true;
                    ApplyNoBorderToRange(exportDate);

                    // Each order block starts with rowcount++, so it begins on the row after the
                    // print-time row or after the previous block.
                    foreach (POSSaleOrder order in orderList)
                    {
                        double _subTotalAmount = 0;
                        
                        rowcount++;
                        Range orderType = workSheet.Range["A" + rowcount.ToString(), "D" + rowcount.ToString()];
                        orderType.Merge(true);
                        orderType.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
                        orderType.VerticalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                        orderType.Value2 = " Order Type : " + order.OrderTypeName;
                        orderType.WrapText = true;
                        ApplyNoBorderToRange(orderType);
                        orderType.Font.Size = 9;
                        // startRowcount marks the order's first row, so the heavy bottom edge
                        // drawn at the end of the block spans the whole block.
                        int startRowcount = rowcount;
                        rowcount++;

                        Range cashier = workSheet.Range["A" + rowcount.ToString(), "D" + rowcount.ToString()];
                        cashier.Merge(true);
                        cashier.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
                        cashier.VerticalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                        cashier.Value2 = " Cashier : " + order.EmployeeFullName;
                        cashier.WrapText = true;
                        ApplyNoBorderToRange(cashier);
                        cashier.Font.Size = 9;
                        rowcount++;

                        Range customer = workSheet.Range["A" + rowcount.ToString(), "D" + rowcount.ToString()];
                        customer.Merge(true);
                        customer.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
                        customer.VerticalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                        // This row, held in the range named customer, carries the payment method
                        // text. The exported order header has no customer or premises line, unlike
                        // the screen.
                        customer.Value2 = " Payment Method Type : " + order.PrimaryPaymentMethodName + " " + ((!String.IsNullOrEmpty(order.SecondaryPaymentMethodName)) && (order.SecondaryPaymentMethodName.Length > 0) ? "+ " + order.SecondaryPaymentMethodName : "");
                        customer.WrapText = true;
                        ApplyNoBorderToRange(customer);
                        customer.Font.Size = 9;
                        rowcount++;

                        Range invoiceType = workSheet.Range["A" + rowcount.ToString(), "D" + rowcount.ToString()];
                        invoiceType.Merge(true);
                        invoiceType.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
                        invoiceType.VerticalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                        invoiceType.Value2 = " Invoice Type : " + (order.isSold == 1 && order.AmountAfterOrderAdjustment == 0 ? "Sale Invoice" : order.isSold == 1 && order.AmountAfterOrderAdjustment != 0 ? "Adjusted Sale Invoice" : "Returned Sale Invoice");
                        invoiceType.WrapText = true;
                        ApplyNoBorderToRange(invoiceType);
                        invoiceType.Font.Size = 9;
                        rowcount++;

                        Range ordernums = workSheet.Range["A" + rowcount.ToString(), "D" + rowcount.ToString()];
                        ordernums.Merge(true);
                        ordernums.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
                        ordernums.VerticalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                        ordernums.Value2 = " Order # : " + order.OrderNum;
                        ordernums.WrapText = true;
                        ApplyNoBorderToRange(ordernums);
                        ordernums.Font.Size = 9;
                        rowcount++;

                        Range dateTimes = workSheet.Range["A" + rowcount.ToString(), "D" + rowcount.ToString()];
                        dateTimes.Merge(true);
                        dateTimes.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
                        dateTimes.VerticalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                        dateTimes.Value2 = " Date & Time : " + order._Date + "   &   " + order._Time;
                        dateTimes.WrapText = true;
                        ApplyNoBorderToRange(dateTimes);
                        dateTimes.Font.Size = 9;
                        rowcount++;

                        // Header row of the product table: one bold, bordered cell per column.
                        workSheet.Cells[rowcount, 1] = " Product Name ";
                        ApplyBorderToCell(workSheet, rowcount, 1);
                        workSheet.Cells[rowcount, 2] = " Qty ";
                        ApplyBorderToCell(workSheet, rowcount, 2);
                        workSheet.Cells[rowcount, 3] = " Price ";
                        ApplyBorderToCell(workSheet, rowcount, 3);
                        workSheet.Cells[rowcount, 4] = " Sub Total ";
                        ApplyBorderToCell(workSheet, rowcount, 4);

                        foreach (PosSaleOrderProducts pr in order.ProductsList)
                        {
                            rowcount++;

                            workSheet.Cells[rowcount, 1] = pr.ProductName;
                            ApplyBorderToCell(workSheet, rowcount, 1);

                            // Product name height is measured at width 120 and font size 9. The
                            // divide and multiply by the address row height cancel out, and 5
                            // points of padding are added.
                            var y = getsizeForLines(120, 9, pr.ProductName);
                            double productRowHeight = y / dateTimeFromDbText.RowHeight;
                            productRowHeight = productRowHeight * dateTimeFromDbText.RowHeight;
                            workSheet.Cells[rowcount, 1].WrapText = true;
                            workSheet.Cells[rowcount, 1].RowHeight = productRowHeight + 5;

                            workSheet.Cells[rowcount, 2] = pr.Quantity;
                            ApplyBorderToCell(workSheet, rowcount, 2);
                            workSheet.Cells[rowcount, 3] = pr.PricePerUnit;
                            ApplyBorderToCell(workSheet, rowcount, 3);
                            // TotalPrice here is the value already adjusted on screen, so it
                            // includes tax whenever tax was not part of the price.
                            workSheet.Cells[rowcount, 4] = pr.TotalPrice;
                            ApplyBorderToCell(workSheet, rowcount, 4);
                            // The subtotal is rebuilt from Quantity × PricePerUnit rather than
                            // from the Sub Total column; for example 2 × 50 adds 100.
                            _subTotalAmount += pr.Quantity * pr.PricePerUnit;
                        }

                        rowcount++;

                        // Subtotal and discount share one row (A to B and C to D), and the next
                        // row holds the total and tax. The newline in the text, with WrapText,
                        // puts the label and the value on two lines within a 23-point row.
                        Range totalAmountSubTotalTV = workSheet.Range["A" + rowcount.ToString(), "B" + rowcount.ToString()];
                        totalAmountSubTotalTV.Merge(true);
                        totalAmountSubTotalTV.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                        totalAmountSubTotalTV.VerticalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                        totalAmountSubTotalTV.Value2 = " Subtotal Amount : \n " + Math.Round(_subTotalAmount, 2);
                        totalAmountSubTotalTV.WrapText = true;
                        ApplyNoBorderToRange(totalAmountSubTotalTV);
                        totalAmountSubTotalTV.Font.Size = 9;
                        totalAmountSubTotalTV.RowHeight = 23;

                        Range discountTV = workSheet.Range["C" + rowcount.ToString(), "D" + rowcount.ToString()];
                        discountTV.Merge(true);
                        discountTV.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                        discountTV.VerticalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                        // The discount amount is order.Discount percent of the subtotal.
                        discountTV.Value2 = " Discount : " + order.Discount.ToString() + "% \n (-" + Math.Round((order.Discount / 100) * _subTotalAmount, 2) + ")";
                        discountTV.WrapText = true;
                        ApplyNoBorderToRange(discountTV);
                        discountTV.Font.Size = 9;
                        discountTV.RowHeight = 23;

                        // Total is the subtotal less that discount, rounded to 2 places. Tax is
                        // not added into it.
                        double total = Math.Round((_subTotalAmount) - (order.Discount / 100) * _subTotalAmount, 2);

                        rowcount++;

                        Range totalAmountTV = workSheet.Range["A" + rowcount.ToString(), "B" + rowcount.ToString()];
                        totalAmountTV.Merge(true);
                        totalAmountTV.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                        totalAmountTV.VerticalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                        totalAmountTV.Value2 = "Total Amount : \n " + total;
                        totalAmountTV.WrapText = true;
                        ApplyNoBorderToRange(totalAmountTV);
                        totalAmountTV.Font.Size = 9;
                        totalAmountTV.RowHeight = 23;

                        Range taxTV = workSheet.Range["C" + rowcount.ToString(), "D" + rowcount.ToString()];
                        taxTV.Merge(true);
                        taxTV.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                        taxTV.VerticalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                        // Tax is TaxPercentage percent of the subtotal before the discount.
                        taxTV.Value2 = " Tax : " + order.TaxPercentage.ToString() + "% \n " + Math.Round((order.TaxPercentage / 100) * _subTotalAmount, 2);
                        taxTV.WrapText = true;
                        ApplyNoBorderToRange(taxTV);
                        taxTV.Font.Size = 9;
                        taxTV.RowHeight = 23;

                        // Borders[xlEdgeBottom] on a multi-row range draws only under its last
                        // row, giving one line under the whole order. Its weight of 4 is heavier
                        // than the 2 used on the product cells.
                        Microsoft.Office.Interop.Excel.Border OrderBorder = workSheet.Range["A" + startRowcount.ToString(), "D" + rowcount.ToString()].Borders[XlBordersIndex.xlEdgeBottom];
                        OrderBorder.LineStyle = XlLineStyle.xlContinuous;
                        OrderBorder.Weight = 4d;
                    }

                    rowcount++;

                    // The summary rows reuse the totals in vriw with the same expressions as the
                    // on-screen labels. Net and tax are written unrounded here.
                    string grossAmount = "Gross Amount : " + Math.Round(vriw.grossAmountOfParams + vriw.rpmList.Sum(x => x.AmountValue), 2);
                    Range grossAmountText = workSheet.Range["A" + rowcount.ToString(), "D" + rowcount.ToString()];
                    grossAmountText.Merge(true);
                    grossAmountText.Font.Size = 10;
                    grossAmountText.Value2 = grossAmount;
                    grossAmountText.WrapText = true;
                    ApplyNoBorderToRange(grossAmountText);
                    rowcount++;

                    string netAmount = "Net Amount : " + vriw.netAmountOfParams;
                    Range netAmountText = workSheet.Range["A" + rowcount.ToString(), "D" + rowcount.ToString()];
                    netAmountText.Merge(true);
                    netAmountText.Font.Size = 10;
                    netAmountText.Value2 = netAmount;
                    netAmountText.WrapText = true;
                    ApplyNoBorderToRange(netAmountText);
                    rowcount++;

                    string taxAmountStr = "Tax Amount : " + vriw.taxTotalAmount;
                    Range taxAmountText = workSheet.Range["A" + rowcount.ToString(), "D" + rowcount.ToString()];
                    taxAmountText.Merge(true);
                    taxAmountText.Font.Size = 10;
                    taxAmountText.Value2 = taxAmountStr;
                    taxAmountText.WrapText = true;
                    ApplyNoBorderToRange(taxAmountText);
                    rowcount++;

                    // Heading for the order-type counts and the grand totals that follow.
                    string fullReportTitle = "Full Report Detail";
                    Range fullRepoTitle = workSheet.Range["A" + rowcount.ToString(), "D" + rowcount.ToString()];
                    fullRepoTitle.Merge(true);
                    fullRepoTitle.Font.Size = 13;
                    fullRepoTitle.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                    fullRepoTitle.Value2 = fullReportTitle;
                    fullRepoTitle.WrapText = true;
                    ApplyNoBorderToRange(fullRepoTitle);

                    foreach (OrderType ot in vriw.otList)
                    {
                        rowcount++;
                        string totalOrders = "Total " + ot.FullName + " Orders: " + ot.OrderTypesCount;
                        Range totalOrdersText = workSheet.Range["A" + rowcount.ToString(), "D" + rowcount.ToString()];
                        totalOrdersText.Merge(true);
                        totalOrdersText.Font.Size = 10;
                        totalOrdersText.Value2 = totalOrders;
                        totalOrdersText.WrapText = true;
                        ApplyNoBorderToRange(totalOrdersText);
                    }

                    // Moves past the last order-type row, or past the heading when otList is
                    // empty, so the totals start on the next row.
                    rowcount++;

                    {
                        string totalGrossAmount = "Total Gross Amount : " + Math.Round(vriw.grossAmountOfParams + vriw.rpmList.Sum(x => x.AmountValue), 2);
                        this.createRangesOfSingleRow(workSheet, "A" + rowcount.ToString(), "D" + rowcount.ToString(), totalGrossAmount);
                        rowcount++;

                        string totalDiscountAmount = "Total Discount Amount : -" + Math.Round(vriw.dpmList.Sum(x => x.AmountValue), 2);
                        this.createRangesOfSingleRow(workSheet, "A" + rowcount.ToString(), "D" + rowcount.ToString(), totalDiscountAmount);
                        rowcount++;

                        string totalReturnedAmount = "Total Returned Amount : -" + Math.Round(vriw.rpmList.Sum(x => x.AmountValue), 2);
                        this.createRangesOfSingleRow(workSheet, "A" + rowcount.ToString(), "D" + rowcount.ToString(), totalReturnedAmount);
                        rowcount++;
                        // The free-amount row uses the bold variant, which keeps existing borders,
                        // and then gets a bottom line separating the deductions from the net
                        // total.
                        string totalFreeAmount = "Total Free(Orders) Amount : -" + Math.Round(vriw.fpmList.Sum(x => x.AmountValue), 2);
                        this.createRangesOfSingleRowWB(workSheet, "A" + rowcount.ToString(), "D" + rowcount.ToString(), totalFreeAmount);
                        AddExcelCellRangeBottomBorder(workSheet, "A" + rowcount.ToString(), "D" + rowcount.ToString());
                        rowcount++;

                        string totalNetAmount = "Total Net Amount : " + Math.Round(vriw.pmList.Sum(x => x.AmountValue), 2);
                        this.createRangesOfSingleRow(workSheet, "A" + rowcount.ToString(), "D" + rowcount.ToString(), totalNetAmount);

                        // Same rule as on screen: the default cash-in-hand method is skipped in
                        // the list and written last on its own row.
                        String dcihpm = new PaymentMethodsM().GetDefaultCashInHandMethod();
                        foreach (PaymentMethod pm in vriw.pmList)
                        {
                            if (!pm.ID.Equals(dcihpm))
                            {
                                rowcount++;
                                string pMethodAmount = "Total " + pm.FullName + " Amount : " + Math.Round(pm.AmountValue, 2);
                                this.createRangesOfSingleRow(workSheet, "A" + rowcount.ToString(), "D" + rowcount.ToString(), pMethodAmount);
                            }
                        }

                        if (!string.IsNullOrEmpty(dcihpm) && dcihpm.Length > 0)
                        {
                            rowcount++;
                            string cashInHand = "Total Cash in Hand/Drawer : " + (vriw.pmList.Where(x => x.ID.Equals(dcihpm)).FirstOrDefault() == null ? 0 : vriw.pmList.Where(x => x.ID.Equals(dcihpm)).FirstOrDefault().AmountValue);
                            this.createRangesOfSingleRow(workSheet, "A" + rowcount.ToString(), "D" + rowcount.ToString(), cashInHand);
                            // The top border is added after createRangesOfSingleRow because that
                            // helper clears every border on the range; the reverse order would
                            // erase it.
                            AddExcelCellRangeTopBorder(workSheet, "A" + rowcount.ToString(), "D" + rowcount.ToString());
                        }
                        
                    }

                    // The columns are auto-fitted across everything written, from A1 to column D
                    // of the last row.
                    cellRange = (Microsoft.Office.Interop.Excel.Range)workSheet.Range[workSheet.Cells[1, 1], workSheet.Cells[rowcount, 4]];
                    cellRange.EntireColumn.AutoFit();

                    // The logo is centred over merged row 1 only after auto-fit, because auto-fit
                    // changes the column widths and so that row's width. With a 300-point row, the
                    // left edge is 150 − 55 = 95.
                    pic.Left = (printText.Width / 2) - (110 / 2);


                    // Any fileExt other than the three handled values shows the error dialog and
                    // returns.
                    if (fileExt.Equals("excel"))
                    {
                        // Saved in Excel's default workbook format to the path picked in the
                        // dialog.
                        workBook.SaveAs(saveFileDialog.FileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    }
                    else if (fileExt.Equals("pdf"))
                    {
                        // Exports pages 1 through the sheet's page count as standard-quality PDF,
                        // including document properties, honouring print areas, and not opening
                        // the file afterwards.
                        workBook.ExportAsFixedFormat(Microsoft.Office.Interop.Excel.XlFixedFormatType.xlTypePDF, saveFileDialog.FileName, Microsoft.Office.Interop.Excel.XlFixedFormatQuality.xlQualityStandard, true, false, 1, workSheet.PageSetup.Pages.Count, false, System.Reflection.Missing.Value);
                    }
                    else if (fileExt.Equals("csv"))
                    {
                        // xlCSV writes only the active sheet's cell values, so merges, borders,
                        // fonts and the logo are not kept.
                        workBook.SaveAs(saveFileDialog.FileName, Microsoft.Office.Interop.Excel.XlFileFormat.xlCSV, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                    } else
                    {
                        DialogBox.ShowMDDialogBox(title: "Error Message", message: "Something went wrong please contact your system administrator or Please Try again.", identifier: "ViewListItems");
                        return;
                    }

                    // The workbook is closed and Excel quit before the success message is shown.
                    workBook.Close(Type.Missing, Type.Missing, Type.Missing);
                    excel.Quit();
                    DialogBox.ShowMDDialogBox(title: "Message", message: "File Exported Successfully.", identifier: "ViewListItems");

                }
                else
                {
                    DialogBox.ShowMDDialogBox(title: "Error Message", message: "Unable To Export File, Please Try again.", identifier: "ViewListItems");
                }
            }
            catch (Exception ex)
            {
                // Any failure shows the same generic message, whether vriw is null, the premises
                // image is missing or Excel cannot be started. The exception itself is not
                // displayed.
                DialogBox.ShowMDDialogBox(title: "Error Message", message: "Something went wrong please contact your system administrator or Please Try again.", identifier: "ViewListItems");
            }

        }

        /// <summary>
        /// Draws one continuous line along the bottom edge of the whole range, not under each row.
        /// </summary>
        private void AddExcelCellRangeBottomBorder(Worksheet workSheets, string rangeStart, string rangeEnd)
        {
            workSheets.Range[rangeStart, rangeEnd].Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
        }
        private void AddExcelCellRangeTopBorder(Worksheet workSheets, string rangeStart, string rangeEnd)
        {
            workSheets.Range[rangeStart, rangeEnd].Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
        }

        /// <summary>
        /// Writes one merged, wrapped line of size-10 text. ApplyNoBorderToRange makes it bold and
        /// clears every border on the range, so any border must be added after this call.
        /// </summary>
        private void createRangesOfSingleRow(Worksheet workSheets, string rangeStart, string rangeEnd, string cellData)
        {
            Range rangeOfCell = workSheets.Range[rangeStart, rangeEnd];
            rangeOfCell.Merge(true);
            rangeOfCell.Font.Size = 10;
            rangeOfCell.Value2 = cellData;
            rangeOfCell.WrapText = true;
            ApplyNoBorderToRange(rangeOfCell);
        }
        /// <summary>
        /// Same as createRangesOfSingleRow, but sets bold directly and leaves any existing borders
        /// on the range as they are.
        /// </summary>
        private void createRangesOfSingleRowWB(Worksheet workSheets, string rangeStart, string rangeEnd, string cellData)
        {
            Range rangeOfCell = workSheets.Range[rangeStart, rangeEnd];
            rangeOfCell.Merge(true);
            rangeOfCell.Font.Size = 10;
            rangeOfCell.Font.Bold = true;
            rangeOfCell.Value2 = cellData;
            rangeOfCell.WrapText = true;
        }

        /// <summary>
        /// Returns the height that cellValue takes when wrapped to widthOfColumn, as a whole
        /// number. The 1×1 bitmap only supplies a Graphics object for MeasureString. The font is in
        /// pixel units, and GenericTypographic drops GDI+'s extra padding. Convert.ToInt32 rounds
        /// halves to even, so 24.5 becomes 24.
        /// </summary>
        private int getsizeForLines(int widthOfColumn, int fontSize, string cellValue)
        {
            int lineHigh = 0;
            using (var font = new Font("", fontSize, System.Drawing.FontStyle.Regular, GraphicsUnit.Pixel))
            using (var img = new Bitmap(1, 1))
            using (var g = Graphics.FromImage(img))
            {
                var stringSize = g.MeasureString(cellValue, font, widthOfColumn, StringFormat.GenericTypographic);
                lineHigh = Convert.ToInt32(stringSize.Height);
            }
            return lineHigh;
        }

        /// <summary>
        /// Fits the picture inside width by height while keeping its proportions, using the smaller
        /// scale factor, and centres it along the other axis. The height check covers pictures
        /// whose height already followed the width change, so they are not scaled twice. For a 220
        /// × 50 picture in a 110 × 50 box, the factors are 0.5 and 1: the width becomes 110, the
        /// height 25, and Top moves down by 12.5.
        /// </summary>
        void ScalePicture(Microsoft.Office.Interop.Excel.Picture pic, double width, double height)
        {
            double wid = width / pic.Width;
            double hei = height / pic.Height;
            double orgHeight = pic.Height;

            if (wid < hei)
            {
                pic.Width *= wid;
                if (pic.Height == orgHeight)
                {
                    pic.Height *= wid;
                }
                pic.Top = pic.Top + ((height - pic.Height) / 2);
            }
            else
            {
                pic.Width *= hei;
                if (pic.Height == orgHeight)
                {
                    pic.Height *= hei;
                }
                // When the height is the limit, the picture is centred horizontally; _Export later
                // sets Left again to centre it over row 1.
                pic.Left = pic.Left + ((width - pic.Width) / 2);
            }
        }

        /// <summary>
        /// Bolds cell (x, y), sets it to size 9 and draws a continuous weight-2 border around it.
        /// The cell is looked up inside UsedRange, whose indexes count from its own top-left cell.
        /// They match sheet rows and columns because the formatted row 1, starting at A1, is part
        /// of the used range.
        /// </summary>
        private void ApplyBorderToCell(Worksheet workSheets, int x, int y)
        {
            Microsoft.Office.Interop.Excel.Range used = workSheets.UsedRange;
            Range j = used.Cells[x, y];
            j.Font.Bold = true;
            j.Font.Size = 9;
            Microsoft.Office.Interop.Excel.Borders borders = j.Borders;
            borders.LineStyle = XlLineStyle.xlContinuous;
            borders.Weight = 2d;
        }

        /// <summary>
        /// Besides clearing borders, this makes the text bold, so every header and summary row
        /// written through it comes out bold.
        /// </summary>
        private void ApplyNoBorderToRange(Range range)
        {
            Range rows = range;
            rows.Font.Bold = true;
            rows.Borders.LineStyle = XlLineStyle.xlLineStyleNone;
        }

        /// <summary>
        /// Disables the window and shows the progress indicator while a dialog is open. Closing the
        /// dialog reverses both, which is the code shown that brings the window back after an
        /// export message.
        /// </summary>
        private void DialogHost_DialogOpened(object sender, MaterialDesignThemes.Wpf.DialogOpenedEventArgs eventArgs)
        {
            ParentWindow.IsEnabled = false;
            progIndc.Visibility = Visibility.Visible;
        }

        private void DialogHost_DialogClosing(object sender, MaterialDesignThemes.Wpf.DialogClosingEventArgs eventArgs)
        {
            ParentWindow.IsEnabled = true;
            progIndc.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Each export trigger passes a Save dialog filter, a dialog title, and the key that
        /// _Export matches to pick the output format.
        /// </summary>
        private void exportToPdf_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _Export("Adobe PDF (*.pdf)|*.pdf", "Export Adobe PDF File To", "pdf");
        }

        private void exportToExcel_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _Export("Microsoft Excel Workbook (*.xlsx)|*.xlsx", "Export Microsoft Excel Workbook File To", "excel");
        }

        private void exportToCsv_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _Export("CSV (*.csv)|*.csv", "Export CSV File To", "csv");
        }
    }
}
