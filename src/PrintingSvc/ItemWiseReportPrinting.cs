/*
 * Builds an item-wise sales report from a list of sale orders and prints it on a receipt printer.
 * PrintReport clears the shared lists and totals and picks an 80 mm or 50 mm layout from the
 * premises' paper-size setting. The chosen Populate method lays out the header rows, then calls
 * PopulateItemsPrintingList, which folds the orders into per-product lines, per-payment-method
 * totals for sales, discounts, returns and free orders, and per-order-type counts. The layout
 * becomes a queue of PrintingSchema rows in psList, each holding PrintingItems cells.
 * CreateReportWithMorePages drains that queue page by page and removes what it draws, so each
 * PrintPage call resumes where the last one stopped. CreateReport and CreateReport50MM instead
 * draw the same report straight onto a single page at fixed offsets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Printing;
using POS.Model;

namespace POS.PrintingSvc
{
    /// <summary>
    /// The public properties hold both the inputs of a run and the running totals that
    /// PopulateItemsPrintingList builds up, so an instance carries state from PrintReport into the
    /// page handler. The layout methods and the page handler read these fields rather than taking
    /// parameters, which means they are only meaningful after PrintReport has set them.
    /// </summary>
    public class ItemWiseReportPrinting
    {
        #region Attributes

        /// <summary>
        /// Orders to report on, as passed to PrintReport. PopulateItemsPrintingList reads every one
        /// and buckets it by isSold: 1 counts as a sale, 0 as a return, and any other value is only
        /// counted by order type.
        /// </summary>
        public List<POSSaleOrder> orderList { get; set; }

        /// <summary>
        /// One merged line per ProductId across all sold orders, with Quantity and TotalPrice
        /// summed. PricePerUnit and CategoryId stay as in the first occurrence. The list is sorted
        /// at the end of PopulateItemsPrintingList.
        /// </summary>
        public List<PosSaleOrderProducts> itemsList { get; set; }
        /// <summary>
        /// Amount actually taken per payment method over sold orders, keyed by the method type ID
        /// as a string. Its sum becomes netAmountOfParams and the Total Net Amount line, and each
        /// entry other than the default cash method gets its own line.
        /// </summary>
        public List<PaymentMethod> pmList { get; set; }

        /// <summary>
        /// Discount per payment method for sold orders with a partial discount, meaning Discount
        /// strictly between 0 and 100.
        /// </summary>
        public List<PaymentMethod> dpmList { get; set; }

        public List<PaymentMethod> apmList { get; set; }

        /// <summary>
        /// Amounts of returned orders (isSold == 0) per payment method. Their sum is added into the
        /// printed gross and also shown as a deduction.
        /// </summary>
        public List<PaymentMethod> rpmList { get; set; }

        /// <summary>
        /// Full order totals of sold orders with Discount exactly 100, per payment method.
        /// </summary>
        public List<PaymentMethod> fpmList { get; set; }

        /// <summary>
        /// Order count per OrderType ID, as a string key. Orders of every isSold value are counted.
        /// </summary>
        public List<OrderType> otList { get; set; }

        /// <summary>
        /// Print queue. A Populate method fills it in print order, and CreateReportWithMorePages
        /// removes each row once it is fully drawn. An empty list means the print job is finished.
        /// </summary>
        public List<PrintingSchema> psList { get; set; }
        /// <summary>
        /// Header text inputs copied from PrintReport's arguments. reportType and
        /// reportTypeAdditionalParam form the title, the key name/value pair prints only when both
        /// are non-empty, and the date strings are printed exactly as given, without parsing.
        /// </summary>
        public string reportType { get; set; }
        public string reportTypeAdditionalParam { get; set; }
        public string reportTypeAdditionalParamKeyName { get; set; }
        public string reportTypeAdditionalParamKeyValue { get; set; }
        public string reportFromDate { get; set; }
        public string reportToDate { get; set; }
        /// <summary>
        /// Sum of the line values of sold orders. A line value is Quantity × PricePerUnit, plus
        /// TaxAmount only when the tax is not already inside the price. The printed gross adds the
        /// returned sum from rpmList on top of this.
        /// </summary>
        public double grossAmountOfParams { get; set; }
        /// <summary>
        /// Set once, after all orders are read, to the sum of pmList. The Net Amount line prints it
        /// without rounding.
        /// </summary>
        public double netAmountOfParams { get; set; }
        public string totalDineInOrders { get; set; }
        public string totalTakeAwayOrders { get; set; }
        public string totalDeliveryOrders { get; set; }
        /// <summary>
        /// For each partly discounted sold order, adds the order total minus what was received:
        /// both payments less the customer's balance.
        /// </summary>
        public double discountOrdersTotalAmount { get; set; }
        public double adjustedOrdersTotalAmount { get; set; }
        public double returnedOrdersTotalAmount { get; set; }
        public double freeOrdersTotalAmount { get; set; }
        public double creditCardOrdersTotalAmount { get; set; }
        /// <summary>
        /// Sum of TaxAmount over every sold line, whether that tax is included in the price or
        /// added to it. PrintReport resets it to 0.
        /// </summary>
        public double taxTotalAmount { get; set; }
        /// <summary>
        /// When true, the product table is left out of the queued layouts and only the header and
        /// totals print.
        /// </summary>
        public bool printSummaryOnly { get; set; }
        /// <summary>
        /// Page height limit used by CreateReportWithMorePages, read from the default paper size's
        /// Height in hundredths of an inch. A row whose bottom would pass it moves to the next
        /// page, unless it is the first row on the page.
        /// </summary>
        public int reportHeight { get; set; }
        /// <summary>
        /// Width used to centre image rows: 283 for the "80" setting and 188 otherwise. These match
        /// the itemWidth values each layout gives its full-width rows.
        /// </summary>
        private int receiptSize { get; set; } 
        #endregion

        #region Methods
        /// <summary>
        /// Sets up everything the page handler needs. It stores the arguments, replaces every list
        /// with an empty one and zeroes the gross and tax sums, so the lists, gross and tax of a
        /// repeat call start from nothing. It then builds psList for the configured paper size and
        /// prints.
        /// </summary>
        public void PrintReport(List<POSSaleOrder> OrderList, string ReportType, string ReportTypeAdditionalParam, string ReportTypeAdditionalParamKeyName, string ReportTypeAdditionalParamKeyValue, string ReportFromDate, string ReportToDate, bool printSummaryOnly = false)
        {
            orderList = OrderList;
            reportType = ReportType;
            reportTypeAdditionalParam = ReportTypeAdditionalParam;
            reportTypeAdditionalParamKeyName = ReportTypeAdditionalParamKeyName;
            reportTypeAdditionalParamKeyValue = ReportTypeAdditionalParamKeyValue;
            reportFromDate = ReportFromDate;
            reportToDate = ReportToDate;

            // The lists must be new here because PopulateItemsPrintingList only appends entries or
            // adds to existing ones; it never clears them.
            itemsList = new List<PosSaleOrderProducts>();
            pmList = new List<PaymentMethod>();
            dpmList = new List<PaymentMethod>();
            apmList = new List<PaymentMethod>();
            rpmList = new List<PaymentMethod>();
            fpmList = new List<PaymentMethod>();
            otList = new List<OrderType>();
            psList = new List<PrintingSchema>();
            grossAmountOfParams = 0;
            taxTotalAmount = 0;

            // The logged-in employee ID comes from the WPF application's Properties bag.
            // Convert.ToInt32 turns a null entry into 0 rather than throwing. The employee's
            // PremisesId then selects the app settings.
            var employee = new ContactsM().SelectSingleContact(Convert.ToInt32(System.Windows.Application.Current.Properties["EmployeeId"]));
            // CustomerInvPaperSize must not be null, since .Equals is called on it directly in the
            // lines below.
            var setting = new SettingsM().SelectSingleAppSetting(Convert.ToInt32(employee.PremisesId));
            // Only the exact string "80" selects the 283-unit width. "50" and any other value fall
            // back to 188.
            receiptSize = setting.CustomerInvPaperSize.Equals("80") ? 283 : 188;
            this.printSummaryOnly = printSummaryOnly;

            // Layout dispatch: "80" builds the wide layout, while "50" and every unrecognised
            // value build the 50 mm one, so an unexpected setting still prints narrow.
            if (setting.CustomerInvPaperSize.Equals("80"))
            {
                PopulateItemsToBePrint80MM();
            }
            else if (setting.CustomerInvPaperSize.Equals("50"))
            {
                PopulateItemsToBePrint50MM();
            }
            else
            {
                PopulateItemsToBePrint50MM();
            }



            // The PrintDocument is disposed once Print returns. Print raises PrintPage on the
            // default printer again and again until the handler sets HasMorePages to false.
            using (PrintDocument pd = new PrintDocument())
            {

                // Read before printing so the handler knows where to break pages. It reflects the
                // printer's default paper height, not the receipt width used for layout.
                reportHeight = pd.PrinterSettings.DefaultPageSettings.PaperSize.Height;
                // Only CreateReportWithMorePages is attached, so the queue built above is what
                // gets printed.
                pd.PrintPage += CreateReportWithMorePages;
                // Print runs synchronously here. Any exception from the lookups above or from
                // printing reaches the caller, because nothing in this method catches it.
                pd.Print();
            }
        }
        #region Method #1
        /// <summary>
        /// Builds the 80 mm print queue on a 283-unit width. Rows go in print order: logo, premises
        /// address and phone, title, an optional key/value line, the date range and the print time.
        /// Unless printSummaryOnly is set, the product table follows, and then the totals block.
        /// PopulateItemsPrintingList runs midway, after the header rows and before any row that
        /// reads itemsList or the money lists.
        /// </summary>
        private void PopulateItemsToBePrint80MM()
        {
            // This local list hides the psList field. It is copied to the field only at the end,
            // so the field holds either the previous queue or the finished one, never a half-built
            // list.
            List<PrintingSchema> psList = new List<PrintingSchema>();
           

            // Logo row: a single img item. isUseFont is not set here, because the page handler's
            // font branch casts every item to string and only the other branch draws images.
            PrintingSchema _ps = new PrintingSchema();
            _ps.itemSA = StringAlignment.Center;
            _ps.printingItems = new List<PrintingItems>();
            PrintingItems _pi = new PrintingItems();

            // Looks up the employee and premises again, as PrintReport did, this time to reach the
            // premises logo.
            var CurrentEmployeeId = Convert.ToInt32(System.Windows.Application.Current.Properties["EmployeeId"].ToString());
            var employee = new ContactsM().SelectSingleContact(CurrentEmployeeId);
            var premise = new PremisesM().SelectSingleRecord(Convert.ToInt32(employee.PremisesId));
            // premise.PImage goes through a WPF BitmapFrame and is encoded as BMP into a
            // MemoryStream, so System.Drawing can load it with Image.FromStream. GDI+ needs that
            // stream to stay open for as long as the Image is used, so disposing memory before
            // printing would break drawing.
            System.IO.MemoryStream memory = new System.IO.MemoryStream();
            System.Windows.Media.Imaging.BmpBitmapEncoder encoder = new System.Windows.Media.Imaging.BmpBitmapEncoder();
            encoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(premise.PImage));
            encoder.Save(memory);
            _pi.itemDataType = "img";
            // Image.FromStream reads the BMP back as a System.Drawing Image, which the page
            // handler later draws with DrawImage.
            _pi.itemData = Image.FromStream(memory);
            // 165 × 69 is the logo box. After drawing it, the handler moves yPos down by
            // itemHeight plus 3.
            _pi.itemWidth = 165;
            _pi.itemHeight = 69;
            _ps.printingItems.Add(_pi);
            psList.Add(_ps);


            //Premise Address & City
            _ps = new PrintingSchema();
            // Text settings live on the schema, so every cell in a row shares one font and one
            // alignment. itemSA becomes the horizontal and itemLA the vertical alignment of the
            // StringFormat used to draw the row.
            _ps.isUseFont = true;
            _ps.fontName = "";
            _ps.fontSize = 11;
            _ps.fontStyle = FontStyle.Bold;
            _ps.fontSizeUnit = GraphicsUnit.Point;
            _ps.itemSA = StringAlignment.Center;
            _ps.itemLA = StringAlignment.Center;
            _ps.printingItems = new List<PrintingItems>();
            _pi = new PrintingItems();
            _pi.itemDataType = "txt";
            _pi.itemData = premise.Address + " " + premise.City;
            _pi.itemWidth = 283;
            // The handler's font branch does not read itemHeight on text items; it sizes each row
            // from the measured text instead.
            _pi.itemHeight = 69;
            _ps.printingItems.Add(_pi);
            psList.Add(_ps);

            //Premise Phone
            _ps = new PrintingSchema();
            _ps.isUseFont = true;
            _ps.fontName = "";
            _ps.fontSize = 10;
            _ps.fontStyle = FontStyle.Bold;
            _ps.fontSizeUnit = GraphicsUnit.Point;
            _ps.itemSA = StringAlignment.Center;
            _ps.itemLA = StringAlignment.Center;
            _ps.printingItems = new List<PrintingItems>();
            _pi = new PrintingItems();
            _pi.itemDataType = "txt";
            _pi.itemData = premise.Phone;
            // x 0 with width 283 spans the whole paper, and centre alignment then centres the
            // phone number inside that span.
            _pi.itemXPosition = 0;
            _pi.itemWidth = 283;
            _pi.itemHeight = 69;
            _ps.printingItems.Add(_pi);
            psList.Add(_ps);

            //Report Type Name
            _ps = new PrintingSchema();
            _ps.isUseFont = true;
            _ps.fontName = "";
            _ps.fontSize = 10;
            _ps.fontStyle = FontStyle.Bold;
            _ps.fontSizeUnit = GraphicsUnit.Point;
            _ps.itemSA = StringAlignment.Center;
            _ps.itemLA = StringAlignment.Center;
            _ps.printingItems = new List<PrintingItems>();
            _pi = new PrintingItems();
            _pi.itemDataType = "txt";
            // The title is reportType, then reportTypeAdditionalParam preceded by a space when it
            // is non-empty, then " Item Wise Sale Report". For example, "Daily" with an empty
            // parameter gives "Daily Item Wise Sale Report".
            _pi.itemData = reportType+(string.IsNullOrEmpty(reportTypeAdditionalParam)? "": " "+ reportTypeAdditionalParam)+" Item Wise Sale Report";
            _pi.itemXPosition = 0;
            _pi.itemWidth = 283;
            _pi.itemHeight = 69;
            _ps.printingItems.Add(_pi);
            psList.Add(_ps);

            // The key/value line prints only when both parts have text. If either is null or
            // empty, the whole row is dropped, not just the blank half.
            if (!string.IsNullOrEmpty(reportTypeAdditionalParamKeyName) && !string.IsNullOrEmpty(reportTypeAdditionalParamKeyValue))
            {
                _ps = new PrintingSchema();
                _ps.isUseFont = true;
                _ps.fontName = "";
                _ps.fontSize = 10;
                _ps.fontStyle = FontStyle.Bold;
                _ps.fontSizeUnit = GraphicsUnit.Point;
                _ps.itemSA = StringAlignment.Center;
                _ps.itemLA = StringAlignment.Center;
                _ps.printingItems = new List<PrintingItems>();
                _pi = new PrintingItems();
                _pi.itemDataType = "txt";
                _pi.itemData = reportTypeAdditionalParamKeyName + " : " + reportTypeAdditionalParamKeyValue;
                _pi.itemXPosition = 0;
                _pi.itemWidth = 283;
                _pi.itemHeight = 69;
                _ps.printingItems.Add(_pi);
                psList.Add(_ps);
            }

            //Report From & To Dates
            _ps = new PrintingSchema();
            _ps.isUseFont = true;
            _ps.fontName = "";
            _ps.fontSize = 10;
            _ps.fontStyle = FontStyle.Bold;
            _ps.fontSizeUnit = GraphicsUnit.Point;
            _ps.itemSA = StringAlignment.Center;
            _ps.itemLA = StringAlignment.Center;
            _ps.printingItems = new List<PrintingItems>();
            _pi = new PrintingItems();
            _pi.itemDataType = "txt";
            // The dates print exactly as the strings passed to PrintReport, e.g. "From a To b",
            // with no reformatting.
            _pi.itemData = "From " + reportFromDate + " To " + reportToDate;
            _pi.itemXPosition = 0;
            _pi.itemWidth = 283;
            _pi.itemHeight = 69;
            _ps.printingItems.Add(_pi);
            psList.Add(_ps);

            //Print Date & Time
            _ps = new PrintingSchema();
            _ps.isUseFont = true;
            _ps.fontName = "";
            // At 8 pt, this is the smallest header text.
            _ps.fontSize = 8;
            _ps.fontStyle = FontStyle.Bold;
            _ps.fontSizeUnit = GraphicsUnit.Point;
            _ps.itemSA = StringAlignment.Center;
            _ps.itemLA = StringAlignment.Center;
            _ps.printingItems = new List<PrintingItems>();
            _pi = new PrintingItems();
            _pi.itemDataType = "txt";
            // HH gives the 24-hour hour and tt appends the culture's AM/PM designator, so both
            // appear together. The stamp records when the layout was built, not when a later page
            // comes out of the printer.
            _pi.itemData = "Print Date & Time : " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss tt");
            _pi.itemXPosition = 0;
            _pi.itemWidth = 283;
            _pi.itemHeight = 69;
            _ps.printingItems.Add(_pi);
            psList.Add(_ps);


            // Must run here: the product table and totals below read itemsList and the money lists
            // that this call fills. Because PrintReport has just emptied those lists, the figures
            // reflect orderList alone.
            PopulateItemsPrintingList();

            // Summary-only skips both the column header and the item rows. The totals block
            // follows either way.
            if (!printSummaryOnly)
            {
                //Report Sold Items Header
                _ps = new PrintingSchema();
                _ps.isUseFont = true;
                _ps.fontName = "";
                _ps.fontSize = 9;
                _ps.fontStyle = FontStyle.Bold;
                _ps.fontSizeUnit = GraphicsUnit.Point;
                _ps.itemSA = StringAlignment.Near;
                _ps.itemLA = StringAlignment.Near;
                _ps.printingItems = new List<PrintingItems>();

                // Four columns across 283 units: Product Name 0–119, Qty 119–164, Price 164–219
                // and Sub Total 219–283 (119 + 45 + 55 + 64 = 283). The data rows below reuse
                // exactly these offsets and widths so the borders line up.
                _pi = new PrintingItems();
                _pi.itemDataType = "txt";
                _pi.itemData = "Product Name";
                _pi.itemWidth = 119;
                // Table cells get blue borders. The totals rows further down use white borders,
                // which leave no visible frame on white paper.
                _pi.itemBorder = Pens.Blue;
                _ps.printingItems.Add(_pi);
                _pi = new PrintingItems();
                _pi.itemDataType = "txt";
                _pi.itemData = "Qty";
                _pi.itemWidth = 45;
                _pi.itemXPosition = 119;
                _pi.itemBorder = Pens.Blue;
                _ps.printingItems.Add(_pi);
                _pi = new PrintingItems();
                _pi.itemDataType = "txt";
                _pi.itemData = "Price";
                _pi.itemWidth = 55;
                _pi.itemXPosition = 164;
                _pi.itemBorder = Pens.Blue;
                _ps.printingItems.Add(_pi);
                _pi = new PrintingItems();
                _pi.itemDataType = "txt";
                _pi.itemData = "Sub Total";
                _pi.itemWidth = 64;
                _pi.itemXPosition = 219;
                _pi.itemBorder = Pens.Blue;
                _ps.printingItems.Add(_pi);
                psList.Add(_ps);


                // One row per merged product, in the order left by the two sorts at the end of
                // PopulateItemsPrintingList.
                foreach (var dfl in itemsList)
                {
                    _ps = new PrintingSchema();
                    _ps.isUseFont = true;
                    _ps.fontName = "";
                    _ps.fontSize = 9;
                    _ps.fontStyle = FontStyle.Regular;
                    _ps.fontSizeUnit = GraphicsUnit.Point;
                    _ps.itemSA = StringAlignment.Near;
                    _ps.itemLA = StringAlignment.Near;
                    _ps.printingItems = new List<PrintingItems>();

                    _pi = new PrintingItems();
                    _pi.itemDataType = "txt";
                    // A long product name wraps inside its 119 width and makes the whole row
                    // taller, because the handler draws every cell of a row at the height of its
                    // tallest measured text.
                    _pi.itemData = dfl.ProductName;
                    _pi.itemWidth = 119;
                    _pi.itemBorder = Pens.Blue;
                    _ps.printingItems.Add(_pi);
                    _pi = new PrintingItems();
                    _pi.itemDataType = "txt";
                    // Quantity, unit price and merged total print with default ToString in the
                    // current culture, without rounding.
                    _pi.itemData = dfl.Quantity.ToString();
                    _pi.itemWidth = 45;
                    _pi.itemXPosition = 119;
                    _pi.itemBorder = Pens.Blue;
                    _ps.printingItems.Add(_pi);
                    _pi = new PrintingItems();
                    _pi.itemDataType = "txt";
                    _pi.itemData = dfl.PricePerUnit.ToString();
                    _pi.itemWidth = 55;
                    _pi.itemXPosition = 164;
                    _pi.itemBorder = Pens.Blue;
                    _ps.printingItems.Add(_pi);
                    _pi = new PrintingItems();
                    _pi.itemDataType = "txt";
                    _pi.itemData = dfl.TotalPrice.ToString();
                    _pi.itemWidth = 64;
                    _pi.itemXPosition = 219;
                    _pi.itemBorder = Pens.Blue;
                    _ps.printingItems.Add(_pi);
                    psList.Add(_ps);
                }
            }



            _ps = new PrintingSchema();
            _ps.isUseFont = true;
            _ps.fontName = "";
            _ps.fontSize = 10;
            _ps.fontStyle = FontStyle.Bold;
            _ps.fontSizeUnit = GraphicsUnit.Point;
            _ps.itemSA = StringAlignment.Near;
            _ps.itemLA = StringAlignment.Near;
            // Padding of 5 above this row separates it from the table. The handler adds
            // itemYTopPadding before a row and itemYBottomPadding after it.
            _ps.itemYTopPadding = 5;
            _ps.printingItems = new List<PrintingItems>();
            _pi = new PrintingItems();
            _pi.itemDataType = "txt";
            // The printed gross is the sold line total plus the returned amounts, rounded to 2
            // places with Math.Round's default to-even midpoint rule. For example, a gross of
            // 150.00 with returns of 20.00 prints "170".
            _pi.itemData = "Gross Amount : " + Math.Round(grossAmountOfParams + rpmList.Sum(x => x.AmountValue),2).ToString();
            _pi.itemWidth = 283;
            _pi.itemBorder = Pens.White;
            _ps.printingItems.Add(_pi);
            psList.Add(_ps);


            _ps = new PrintingSchema();
            _ps.isUseFont = true;
            _ps.fontName = "";
            _ps.fontSize = 10;
            _ps.fontStyle = FontStyle.Bold;
            _ps.fontSizeUnit = GraphicsUnit.Point;
            _ps.itemSA = StringAlignment.Near;
            _ps.itemLA = StringAlignment.Near;
            _ps.itemYTopPadding = 3;
            _ps.printingItems = new List<PrintingItems>();
            _pi = new PrintingItems();
            _pi.itemDataType = "txt";
            // netAmountOfParams is printed without Math.Round. The Total Net Amount line further
            // down rounds the same pmList sum to 2 places.
            _pi.itemData = "Net Amount : " + netAmountOfParams.ToString();
            _pi.itemWidth = 283;
            _pi.itemBorder = Pens.White;
            _ps.printingItems.Add(_pi);
            psList.Add(_ps);


            _ps = new PrintingSchema();
            _ps.isUseFont = true;
            _ps.fontName = "";
            _ps.fontSize = 10;
            _ps.fontStyle = FontStyle.Bold;
            _ps.fontSizeUnit = GraphicsUnit.Point;
            _ps.itemSA = StringAlignment.Near;
            _ps.itemLA = StringAlignment.Near;
            _ps.itemYTopPadding = 3;
            _ps.printingItems = new List<PrintingItems>();
            _pi = new PrintingItems();
            _pi.itemDataType = "txt";
            // Covers tax that was included in prices and tax that was added on top, printed
            // unrounded.
            _pi.itemData = "Tax Amount : " + taxTotalAmount.ToString();
            _pi.itemWidth = 283;
            _pi.itemBorder = Pens.White;
            _ps.printingItems.Add(_pi);
            psList.Add(_ps);


            _ps = new PrintingSchema();
            _ps.isUseFont = true;
            _ps.fontName = "";
            _ps.fontSize = 12;
            _ps.fontStyle = FontStyle.Bold;
            _ps.fontSizeUnit = GraphicsUnit.Point;
            _ps.itemSA = StringAlignment.Center;
            _ps.itemLA = StringAlignment.Center;
            _ps.itemYTopPadding = 5;
            _ps.itemYBottomPadding = 4;
            _ps.printingItems = new List<PrintingItems>();
            _pi = new PrintingItems();
            _pi.itemDataType = "txt";
            // Heading for the breakdown section: 12 pt and centred, padded 5 above and 4 below.
            _pi.itemData = "Full Report Details";
            _pi.itemWidth = 283;
            _pi.itemBorder = Pens.White;
            _ps.printingItems.Add(_pi);
            psList.Add(_ps);


            // One line per order type, in the order each type was first seen. Returned orders and
            // orders with any other isSold value are counted too.
            foreach (var dfl in otList)
            {
                _ps = new PrintingSchema();
                _ps.isUseFont = true;
                _ps.fontName = "";
                _ps.fontSize = 10;
                _ps.fontStyle = FontStyle.Bold;
                _ps.fontSizeUnit = GraphicsUnit.Point;
                _ps.itemSA = StringAlignment.Near;
                _ps.itemLA = StringAlignment.Near;
                _ps.itemYTopPadding = 2;
                _ps.itemYBottomPadding = 2;
                _ps.printingItems = new List<PrintingItems>();
                _pi = new PrintingItems();
                _pi.itemDataType = "txt";
                // OrderTypesCount is appended as is; a type named Dine In with 12 orders prints
                // "Total Dine In Orders : 12".
                _pi.itemData = "Total " + dfl.FullName + " Orders : " + dfl.OrderTypesCount;
                _pi.itemWidth = 283;
                _pi.itemBorder = Pens.White;
                _ps.printingItems.Add(_pi);
                psList.Add(_ps);
            }


            _ps = new PrintingSchema();
            _ps.isUseFont = true;
            _ps.fontName = "";
            _ps.fontSize = 10;
            _ps.fontStyle = FontStyle.Bold;
            _ps.fontSizeUnit = GraphicsUnit.Point;
            _ps.itemSA = StringAlignment.Near;
            _ps.itemLA = StringAlignment.Near;
            _ps.itemYTopPadding = 2;
            _ps.itemYBottomPadding = 2;
            _ps.printingItems = new List<PrintingItems>();
            _pi = new PrintingItems();
            _pi.itemDataType = "txt";
            // Same figure as the Gross Amount line above: sold line total plus returned amounts,
            // rounded to 2 places.
            _pi.itemData = "Total Gross Amount : " + Math.Round(grossAmountOfParams + rpmList.Sum(x=>x.AmountValue),2).ToString();
            _pi.itemWidth = 283;
            _pi.itemBorder = Pens.White;
            _ps.printingItems.Add(_pi);
            psList.Add(_ps);


            _ps = new PrintingSchema();
            _ps.isUseFont = true;
            _ps.fontName = "";
            _ps.fontSize = 10;
            _ps.fontStyle = FontStyle.Bold;
            _ps.fontSizeUnit = GraphicsUnit.Point;
            _ps.itemSA = StringAlignment.Near;
            _ps.itemLA = StringAlignment.Near;
            _ps.itemYTopPadding = 2;
            _ps.itemYBottomPadding = 2;
            _ps.printingItems = new List<PrintingItems>();
            _pi = new PrintingItems();
            _pi.itemDataType = "txt";
            // The minus sign is literal text placed before the rounded dpmList sum. The sum itself
            // is printed as computed.
            _pi.itemData = "Total Discount Amount : -" + Math.Round(dpmList.Sum(x => x.AmountValue),2).ToString();
            _pi.itemWidth = 283;
            _pi.itemBorder = Pens.White;
            _ps.printingItems.Add(_pi);
            psList.Add(_ps);


            _ps = new PrintingSchema();
            _ps.isUseFont = true;
            _ps.fontName = "";
            _ps.fontSize = 10;
            _ps.fontStyle = FontStyle.Bold;
            _ps.fontSizeUnit = GraphicsUnit.Point;
            _ps.itemSA = StringAlignment.Near;
            _ps.itemLA = StringAlignment.Near;
            _ps.itemYTopPadding = 2;
            _ps.itemYBottomPadding = 2;
            _ps.printingItems = new List<PrintingItems>();
            _pi = new PrintingItems();
            _pi.itemDataType = "txt";
            // The same rpmList total that was added into the gross is shown here as a deduction,
            // so gross minus this line gives back the sold line total.
            _pi.itemData = "Total Returned Amount : -" + Math.Round(rpmList.Sum(x => x.AmountValue),2).ToString();
            _pi.itemWidth = 283;
            _pi.itemBorder = Pens.White;
            _ps.printingItems.Add(_pi);
            psList.Add(_ps);


            _ps = new PrintingSchema();
            _ps.isUseFont = true;
            _ps.fontName = "";
            _ps.fontSize = 10;
            _ps.fontStyle = FontStyle.Bold;
            _ps.fontSizeUnit = GraphicsUnit.Point;
            _ps.itemSA = StringAlignment.Near;
            _ps.itemLA = StringAlignment.Near;
            _ps.itemYTopPadding = 2;
            _ps.itemYBottomPadding = 2;
            _ps.printingItems = new List<PrintingItems>();
            _pi = new PrintingItems();
            _pi.itemDataType = "txt";
            // Sum of fpmList, the totals of orders discounted to 100, rounded and printed after a
            // literal minus.
            _pi.itemData = "Total Free Orders Amount : -" + Math.Round(fpmList.Sum(x => x.AmountValue),2).ToString();
            _pi.itemWidth = 283;
            _pi.itemBorder = Pens.White;
            _ps.printingItems.Add(_pi);
            psList.Add(_ps);


            // Separator row: a line item on a schema with isUseFont unset, drawn by the handler's
            // non-font branch. It advances yPos by 2 for the line plus 2 + 2 of padding.
            _ps = new PrintingSchema();
            _ps.itemYTopPadding = 2;
            _ps.itemYBottomPadding = 2;
            _ps.printingItems = new List<PrintingItems>();
            _pi = new PrintingItems();
            _pi.itemDataType = "line";
            _pi.itemWidth = 283;
            _pi.itemBorder = Pens.Blue;
            _ps.printingItems.Add(_pi);
            psList.Add(_ps);


            _ps = new PrintingSchema();
            _ps.isUseFont = true;
            _ps.fontName = "";
            _ps.fontSize = 10;
            _ps.fontStyle = FontStyle.Bold;
            _ps.fontSizeUnit = GraphicsUnit.Point;
            _ps.itemSA = StringAlignment.Near;
            _ps.itemLA = StringAlignment.Near;
            _ps.itemYTopPadding = 2;
            _ps.itemYBottomPadding = 2;
            _ps.printingItems = new List<PrintingItems>();
            _pi = new PrintingItems();
            _pi.itemDataType = "txt";
            // Net is the sum across every payment method, cash included. The lines below break it
            // down, with cash held back until after the second separator.
            _pi.itemData = "Total Net Amount : " + Math.Round(pmList.Sum(x => x.AmountValue),2).ToString();
            _pi.itemWidth = 283;
            _pi.itemBorder = Pens.White;
            _ps.printingItems.Add(_pi);
            psList.Add(_ps);


            // ID of the default cash-in-hand method. pmList IDs are the method type IDs turned
            // into strings, so matching is a string comparison.
            string dcihpm = new PaymentMethodsM().GetDefaultCashInHandMethod();
            // Every method other than the default cash method gets its own line here. If dcihpm
            // matches no entry, all methods print here and the drawer line below shows 0.
            foreach (var dfl in pmList)
            {
                if (!dfl.ID.Equals(dcihpm))
                {
                    _ps = new PrintingSchema();
                    _ps.isUseFont = true;
                    _ps.fontName = "";
                    _ps.fontSize = 10;
                    _ps.fontStyle = FontStyle.Bold;
                    _ps.fontSizeUnit = GraphicsUnit.Point;
                    _ps.itemSA = StringAlignment.Near;
                    _ps.itemLA = StringAlignment.Near;
                    _ps.itemYTopPadding = 2;
                    _ps.itemYBottomPadding = 2;
                    _ps.printingItems = new List<PrintingItems>();
                    _pi = new PrintingItems();
                    _pi.itemDataType = "txt";
                    // Each per-method amount is rounded to 2 places; for example, 99.999 prints
                    // "100".
                    _pi.itemData = "Total " + dfl.FullName + " Amount : " + Math.Round(dfl.AmountValue,2).ToString(); ;
                    _pi.itemWidth = 283;
                    _pi.itemBorder = Pens.White;
                    _ps.printingItems.Add(_pi);
                    psList.Add(_ps);
                }
            }

            _ps = new PrintingSchema();
            _ps.itemYTopPadding = 2;
            _ps.itemYBottomPadding = 2;
            _ps.printingItems = new List<PrintingItems>();
            _pi = new PrintingItems();
            _pi.itemDataType = "line";
            _pi.itemWidth = 283;
            _pi.itemBorder = Pens.Blue;
            _ps.printingItems.Add(_pi);
            psList.Add(_ps);


            // The drawer line prints only when a default cash method ID exists. If pmList has no
            // entry for it, 0 is shown, and unlike the lines above, the amount is not rounded.
            if (!string.IsNullOrEmpty(dcihpm) && dcihpm.Length > 0)
            {
                _ps = new PrintingSchema();
                _ps.isUseFont = true;
                _ps.fontName = "";
                _ps.fontSize = 10;
                _ps.fontStyle = FontStyle.Bold;
                _ps.fontSizeUnit = GraphicsUnit.Point;
                _ps.itemSA = StringAlignment.Near;
                _ps.itemLA = StringAlignment.Near;
                _ps.itemYTopPadding = 2;
                _ps.itemYBottomPadding = 2;
                _ps.printingItems = new List<PrintingItems>();
                _pi = new PrintingItems();
                _pi.itemDataType = "txt";
                _pi.itemData = "Total Cash in Hand/Drawer : " + (pmList.Where(x => x.ID.Equals(dcihpm)).FirstOrDefault() == null ? 0: pmList.Where(x => x.ID.Equals(dcihpm)).FirstOrDefault().AmountValue); ;
                _pi.itemWidth = 283;
                _pi.itemBorder = Pens.White;
                _ps.printingItems.Add(_pi);
                psList.Add(_ps);
            }


            // Hands the finished queue to the field that CreateReportWithMorePages reads.
            this.psList = psList;

        }
        #endregion



        #region Method #2
        /// <summary>
        /// Builds the 50 mm queue on a 188-unit width. It has the same row order and the same
        /// midway call to PopulateItemsPrintingList as the 80 mm layout, but each product takes two
        /// rows: its name across the full width, then a figures row holding an empty first cell,
        /// Qty, Price and Sub Total.
        /// </summary>
        private void PopulateItemsToBePrint50MM()
        {
            // A local queue again, copied to the field only at the end, as in the 80 mm layout.
            List<PrintingSchema> psList = new List<PrintingSchema>();


            PrintingSchema _ps = new PrintingSchema();
            _ps.itemSA = StringAlignment.Center;
            _ps.printingItems = new List<PrintingItems>();
            PrintingItems _pi = new PrintingItems();

            // Same logo lookup and BMP round trip as the 80 mm layout. The page handler centres
            // the logo inside receiptSize, which is 188 for this layout.
            var CurrentEmployeeId = Convert.ToInt32(System.Windows.Application.Current.Properties["EmployeeId"].ToString());
            var employee = new ContactsM().SelectSingleContact(CurrentEmployeeId);
            var premise = new PremisesM().SelectSingleRecord(Convert.ToInt32(employee.PremisesId));
            System.IO.MemoryStream memory = new System.IO.MemoryStream();
            System.Windows.Media.Imaging.BmpBitmapEncoder encoder = new System.Windows.Media.Imaging.BmpBitmapEncoder();
            encoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(premise.PImage));
            encoder.Save(memory);
            _pi.itemDataType = "img";
            _pi.itemData = Image.FromStream(memory);
            _pi.itemWidth = 165;
            _pi.itemHeight = 69;
            _ps.printingItems.Add(_pi);
            psList.Add(_ps);


            //Premise Address & City
            _ps = new PrintingSchema();
            _ps.isUseFont = true;
            _ps.fontName = "";
            _ps.fontSize = 11;
            _ps.fontStyle = FontStyle.Bold;
            _ps.fontSizeUnit = GraphicsUnit.Point;
            _ps.itemSA = StringAlignment.Center;
            _ps.itemLA = StringAlignment.Center;
            _ps.printingItems = new List<PrintingItems>();
            _pi = new PrintingItems();
            _pi.itemDataType = "txt";
            _pi.itemData = premise.Address + " " + premise.City;
            // Header text rows are 188 wide, so their centring matches the narrow paper.
            _pi.itemWidth = 188;
            _pi.itemHeight = 69;
            _ps.printingItems.Add(_pi);
            psList.Add(_ps);

            //Premise Phone
            _ps = new PrintingSchema();
            _ps.isUseFont = true;
            _ps.fontName = "";
            _ps.fontSize = 10;
            _ps.fontStyle = FontStyle.Bold;
            _ps.fontSizeUnit = GraphicsUnit.Point;
            _ps.itemSA = StringAlignment.Center;
            _ps.itemLA = StringAlignment.Center;
            _ps.printingItems = new List<PrintingItems>();
            _pi = new PrintingItems();
            _pi.itemDataType = "txt";
            _pi.itemData = premise.Phone;
            _pi.itemXPosition = 0;
            _pi.itemWidth = 188;
            _pi.itemHeight = 69;
            _ps.printingItems.Add(_pi);
            psList.Add(_ps);

            //Report Type Name
            _ps = new PrintingSchema();
            _ps.isUseFont = true;
            _ps.fontName = "";
            _ps.fontSize = 10;
            _ps.fontStyle = FontStyle.Bold;
            _ps.fontSizeUnit = GraphicsUnit.Point;
            _ps.itemSA = StringAlignment.Center;
            _ps.itemLA = StringAlignment.Center;
            _ps.printingItems = new List<PrintingItems>();
            _pi = new PrintingItems();
            _pi.itemDataType = "txt";
            _pi.itemData = reportType + (string.IsNullOrEmpty(reportTypeAdditionalParam) ? "" : " " + reportTypeAdditionalParam) + " Item Wise Sale Report";
            _pi.itemXPosition = 0;
            _pi.itemWidth = 188;
            _pi.itemHeight = 69;
            _ps.printingItems.Add(_pi);
            psList.Add(_ps);

            if (!string.IsNullOrEmpty(reportTypeAdditionalParamKeyName) && !string.IsNullOrEmpty(reportTypeAdditionalParamKeyValue))
            {
                _ps = new PrintingSchema();
                _ps.isUseFont = true;
                _ps.fontName = "";
                _ps.fontSize = 10;
                _ps.fontStyle = FontStyle.Bold;
                _ps.fontSizeUnit = GraphicsUnit.Point;
                _ps.itemSA = StringAlignment.Center;
                _ps.itemLA = StringAlignment.Center;
                _ps.printingItems = new List<PrintingItems>();
                _pi = new PrintingItems();
                _pi.itemDataType = "txt";
                _pi.itemData = reportTypeAdditionalParamKeyName + " : " + reportTypeAdditionalParamKeyValue;
                _pi.itemXPosition = 0;
                _pi.itemWidth = 188;
                _pi.itemHeight = 69;
                _ps.printingItems.Add(_pi);
                psList.Add(_ps);
            }

            //Report From & To Dates
            _ps = new PrintingSchema();
            _ps.isUseFont = true;
            _ps.fontName = "";
            _ps.fontSize = 10;
            _ps.fontStyle = FontStyle.Bold;
            _ps.fontSizeUnit = GraphicsUnit.Point;
            _ps.itemSA = StringAlignment.Center;
            _ps.itemLA = StringAlignment.Center;
            _ps.printingItems = new List<PrintingItems>();
            _pi = new PrintingItems();
            _pi.itemDataType = "txt";
            _pi.itemData = "From " + reportFromDate + " To " + reportToDate;
            _pi.itemXPosition = 0;
            _pi.itemWidth = 188;
            _pi.itemHeight = 69;
            _ps.printingItems.Add(_pi);
            psList.Add(_ps);

            //Print Date & Time
            _ps = new PrintingSchema();
            _ps.isUseFont = true;
            _ps.fontName = "";
            _ps.fontSize = 8;
            _ps.fontStyle = FontStyle.Bold;
            _ps.fontSizeUnit = GraphicsUnit.Point;
            _ps.itemSA = StringAlignment.Center;
            _ps.itemLA = StringAlignment.Center;
            _ps.printingItems = new List<PrintingItems>();
            _pi = new PrintingItems();
            _pi.itemDataType = "txt";
            _pi.itemData = "Print Date & Time : " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss tt");
            _pi.itemXPosition = 0;
            _pi.itemWidth = 188;
            _pi.itemHeight = 69;
            _ps.printingItems.Add(_pi);
            psList.Add(_ps);


            // Called at the same point as in the 80 mm layout, before any row that reads itemsList
            // or the money lists.
            PopulateItemsPrintingList();

            if (!printSummaryOnly)
            {
                //Report Sold Items Header
                _ps = new PrintingSchema();
                _ps.isUseFont = true;
                _ps.fontName = "";
                _ps.fontSize = 9;
                _ps.fontStyle = FontStyle.Bold;
                _ps.fontSizeUnit = GraphicsUnit.Point;
                _ps.itemSA = StringAlignment.Near;
                _ps.itemLA = StringAlignment.Near;
                _ps.printingItems = new List<PrintingItems>();

                // Header columns across 188 units: 0–59, 59–94, 94–139 and 139–188 (59 + 35 + 45 +
                // 49 = 188). The figures rows below reuse these offsets.
                _pi = new PrintingItems();
                _pi.itemDataType = "txt";
                _pi.itemData = "Product Name";
                _pi.itemWidth = 59;
                _pi.itemBorder = Pens.Blue;
                _ps.printingItems.Add(_pi);
                _pi = new PrintingItems();
                _pi.itemDataType = "txt";
                _pi.itemData = "Qty";
                _pi.itemWidth = 35;
                _pi.itemXPosition = 59;
                _pi.itemBorder = Pens.Blue;
                _ps.printingItems.Add(_pi);
                _pi = new PrintingItems();
                _pi.itemDataType = "txt";
                _pi.itemData = "Price";
                _pi.itemWidth = 45;
                _pi.itemXPosition = 94;
                _pi.itemBorder = Pens.Blue;
                _ps.printingItems.Add(_pi);
                _pi = new PrintingItems();
                _pi.itemDataType = "txt";
                _pi.itemData = "Sub Total";
                _pi.itemWidth = 49;
                _pi.itemXPosition = 139;
                _pi.itemBorder = Pens.Blue;
                _ps.printingItems.Add(_pi);
                psList.Add(_ps);


                // Each product adds two separate schemas, a name row and a figures row, so a page
                // break can fall between a product's name and its figures.
                foreach (var dfl in itemsList)
                {



                    _ps = new PrintingSchema();
                    _ps.isUseFont = true;
                    _ps.fontName = "";
                    _ps.fontSize = 8;
                    _ps.fontStyle = FontStyle.Regular;
                    _ps.fontSizeUnit = GraphicsUnit.Point;
                    _ps.itemSA = StringAlignment.Near;
                    _ps.itemLA = StringAlignment.Near;
                    _ps.printingItems = new List<PrintingItems>();

                    // Full-width name cell. itemInnerWidth 180 is the width used to measure where
                    // the text wraps, while the cell is drawn 188 wide.
                    _pi = new PrintingItems();
                    _pi.itemDataType = "txt";
                    _pi.itemData = dfl.ProductName;
                    _pi.itemWidth = 188;
                    _pi.itemInnerWidth = 180;
                    _pi.itemBorder = Pens.Blue;
                    _ps.printingItems.Add(_pi);
                    psList.Add(_ps);
                    // The figures row is set at 9 pt, against 8 pt for the name row. Its first
                    // cell holds empty text so the borders keep the same four-column grid as the
                    // header.
                    _ps = new PrintingSchema();
                    _ps.isUseFont = true;
                    _ps.fontName = "";
                    _ps.fontSize = 9;
                    _ps.fontStyle = FontStyle.Regular;
                    _ps.fontSizeUnit = GraphicsUnit.Point;
                    _ps.itemSA = StringAlignment.Near;
                    _ps.itemLA = StringAlignment.Near;
                    _ps.printingItems = new List<PrintingItems>();


                    _pi = new PrintingItems();
                    _pi.itemDataType = "txt";
                    _pi.itemData = "";
                    _pi.itemWidth = 59;
                    _pi.itemBorder = Pens.Blue;
                    _ps.printingItems.Add(_pi);
                    _pi = new PrintingItems();
                    _pi.itemDataType = "txt";
                    _pi.itemData = dfl.Quantity.ToString();
                    _pi.itemWidth = 35;
                    _pi.itemXPosition = 59;
                    _pi.itemBorder = Pens.Blue;
                    _ps.printingItems.Add(_pi);
                    _pi = new PrintingItems();
                    _pi.itemDataType = "txt";
                    _pi.itemData = dfl.PricePerUnit.ToString();
                    _pi.itemWidth = 45;
                    _pi.itemXPosition = 94;
                    _pi.itemBorder = Pens.Blue;
                    _ps.printingItems.Add(_pi);
                    _pi = new PrintingItems();
                    _pi.itemDataType = "txt";
                    _pi.itemData = dfl.TotalPrice.ToString();
                    _pi.itemWidth = 49;
                    _pi.itemXPosition = 139;
                    _pi.itemBorder = Pens.Blue;
                    _ps.printingItems.Add(_pi);
                    psList.Add(_ps);
                }
            }



            // The totals block has the same figures and order as the 80 mm version, with rows 188
            // wide.
            _ps = new PrintingSchema();
            _ps.isUseFont = true;
            _ps.fontName = "";
            _ps.fontSize = 10;
            _ps.fontStyle = FontStyle.Bold;
            _ps.fontSizeUnit = GraphicsUnit.Point;
            _ps.itemSA = StringAlignment.Near;
            _ps.itemLA = StringAlignment.Near;
            _ps.itemYTopPadding = 5;
            _ps.printingItems = new List<PrintingItems>();
            _pi = new PrintingItems();
            _pi.itemDataType = "txt";
            _pi.itemData = "Gross Amount : " + Math.Round(grossAmountOfParams + rpmList.Sum(x => x.AmountValue), 2).ToString();
            _pi.itemWidth = 188;
            _pi.itemBorder = Pens.White;
            _ps.printingItems.Add(_pi);
            psList.Add(_ps);


            _ps = new PrintingSchema();
            _ps.isUseFont = true;
            _ps.fontName = "";
            _ps.fontSize = 10;
            _ps.fontStyle = FontStyle.Bold;
            _ps.fontSizeUnit = GraphicsUnit.Point;
            _ps.itemSA = StringAlignment.Near;
            _ps.itemLA = StringAlignment.Near;
            _ps.itemYTopPadding = 3;
            _ps.printingItems = new List<PrintingItems>();
            _pi = new PrintingItems();
            _pi.itemDataType = "txt";
            _pi.itemData = "Net Amount : " + netAmountOfParams.ToString();
            _pi.itemWidth = 188;
            _pi.itemBorder = Pens.White;
            _ps.printingItems.Add(_pi);
            psList.Add(_ps);


            _ps = new PrintingSchema();
            _ps.isUseFont = true;
            _ps.fontName = "";
            _ps.fontSize = 10;
            _ps.fontStyle = FontStyle.Bold;
            _ps.fontSizeUnit = GraphicsUnit.Point;
            _ps.itemSA = StringAlignment.Near;
            _ps.itemLA = StringAlignment.Near;
            _ps.itemYTopPadding = 3;
            _ps.printingItems = new List<PrintingItems>();
            _pi = new PrintingItems();
            _pi.itemDataType = "txt";
            _pi.itemData = "Tax Amount : " + taxTotalAmount.ToString();
            _pi.itemWidth = 188;
            _pi.itemBorder = Pens.White;
            _ps.printingItems.Add(_pi);
            psList.Add(_ps);


            _ps = new PrintingSchema();
            _ps.isUseFont = true;
            _ps.fontName = "";
            _ps.fontSize = 12;
            _ps.fontStyle = FontStyle.Bold;
            _ps.fontSizeUnit = GraphicsUnit.Point;
            _ps.itemSA = StringAlignment.Center;
            _ps.itemLA = StringAlignment.Center;
            _ps.itemYTopPadding = 5;
            _ps.itemYBottomPadding = 4;
            _ps.printingItems = new List<PrintingItems>();
            _pi = new PrintingItems();
            _pi.itemDataType = "txt";
            _pi.itemData = "Full Report Details";
            _pi.itemWidth = 188;
            _pi.itemBorder = Pens.White;
            _ps.printingItems.Add(_pi);
            psList.Add(_ps);


            // Order-type counts, one line each, as in the 80 mm layout.
            foreach (var dfl in otList)
            {
                _ps = new PrintingSchema();
                _ps.isUseFont = true;
                _ps.fontName = "";
                _ps.fontSize = 10;
                _ps.fontStyle = FontStyle.Bold;
                _ps.fontSizeUnit = GraphicsUnit.Point;
                _ps.itemSA = StringAlignment.Near;
                _ps.itemLA = StringAlignment.Near;
                _ps.itemYTopPadding = 2;
                _ps.itemYBottomPadding = 2;
                _ps.printingItems = new List<PrintingItems>();
                _pi = new PrintingItems();
                _pi.itemDataType = "txt";
                _pi.itemData = "Total " + dfl.FullName + " Orders : " + dfl.OrderTypesCount;
                _pi.itemWidth = 188;
                _pi.itemBorder = Pens.White;
                _ps.printingItems.Add(_pi);
                psList.Add(_ps);
            }


            _ps = new PrintingSchema();
            _ps.isUseFont = true;
            _ps.fontName = "";
            _ps.fontSize = 10;
            _ps.fontStyle = FontStyle.Bold;
            _ps.fontSizeUnit = GraphicsUnit.Point;
            _ps.itemSA = StringAlignment.Near;
            _ps.itemLA = StringAlignment.Near;
            _ps.itemYTopPadding = 2;
            _ps.itemYBottomPadding = 2;
            _ps.printingItems = new List<PrintingItems>();
            _pi = new PrintingItems();
            _pi.itemDataType = "txt";
            _pi.itemData = "Total Gross Amount : " + Math.Round(grossAmountOfParams + rpmList.Sum(x => x.AmountValue), 2).ToString();
            _pi.itemWidth = 188;
            _pi.itemBorder = Pens.White;
            _ps.printingItems.Add(_pi);
            psList.Add(_ps);


            _ps = new PrintingSchema();
            _ps.isUseFont = true;
            _ps.fontName = "";
            _ps.fontSize = 10;
            _ps.fontStyle = FontStyle.Bold;
            _ps.fontSizeUnit = GraphicsUnit.Point;
            _ps.itemSA = StringAlignment.Near;
            _ps.itemLA = StringAlignment.Near;
            _ps.itemYTopPadding = 2;
            _ps.itemYBottomPadding = 2;
            _ps.printingItems = new List<PrintingItems>();
            _pi = new PrintingItems();
            _pi.itemDataType = "txt";
            _pi.itemData = "Total Discount Amount : -" + Math.Round(dpmList.Sum(x => x.AmountValue), 2).ToString();
            _pi.itemWidth = 188;
            _pi.itemBorder = Pens.White;
            _ps.printingItems.Add(_pi);
            psList.Add(_ps);


            _ps = new PrintingSchema();
            _ps.isUseFont = true;
            _ps.fontName = "";
            _ps.fontSize = 10;
            _ps.fontStyle = FontStyle.Bold;
            _ps.fontSizeUnit = GraphicsUnit.Point;
            _ps.itemSA = StringAlignment.Near;
            _ps.itemLA = StringAlignment.Near;
            _ps.itemYTopPadding = 2;
            _ps.itemYBottomPadding = 2;
            _ps.printingItems = new List<PrintingItems>();
            _pi = new PrintingItems();
            _pi.itemDataType = "txt";
            _pi.itemData = "Total Returned Amount : -" + Math.Round(rpmList.Sum(x => x.AmountValue), 2).ToString();
            _pi.itemWidth = 188;
            _pi.itemBorder = Pens.White;
            _ps.printingItems.Add(_pi);
            psList.Add(_ps);


            _ps = new PrintingSchema();
            _ps.isUseFont = true;
            _ps.fontName = "";
            _ps.fontSize = 10;
            _ps.fontStyle = FontStyle.Bold;
            _ps.fontSizeUnit = GraphicsUnit.Point;
            _ps.itemSA = StringAlignment.Near;
            _ps.itemLA = StringAlignment.Near;
            _ps.itemYTopPadding = 2;
            _ps.itemYBottomPadding = 2;
            _ps.printingItems = new List<PrintingItems>();
            _pi = new PrintingItems();
            _pi.itemDataType = "txt";
            _pi.itemData = "Total Free Orders Amount : -" + Math.Round(fpmList.Sum(x => x.AmountValue), 2).ToString();
            _pi.itemWidth = 188;
            _pi.itemBorder = Pens.White;
            _ps.printingItems.Add(_pi);
            psList.Add(_ps);


            // Separator line, 188 wide, before the net total.
            _ps = new PrintingSchema();
            _ps.itemYTopPadding = 2;
            _ps.itemYBottomPadding = 2;
            _ps.printingItems = new List<PrintingItems>();
            _pi = new PrintingItems();
            _pi.itemDataType = "line";
            _pi.itemWidth = 188;
            _pi.itemBorder = Pens.Blue;
            _ps.printingItems.Add(_pi);
            psList.Add(_ps);


            _ps = new PrintingSchema();
            _ps.isUseFont = true;
            _ps.fontName = "";
            _ps.fontSize = 10;
            _ps.fontStyle = FontStyle.Bold;
            _ps.fontSizeUnit = GraphicsUnit.Point;
            _ps.itemSA = StringAlignment.Near;
            _ps.itemLA = StringAlignment.Near;
            _ps.itemYTopPadding = 2;
            _ps.itemYBottomPadding = 2;
            _ps.printingItems = new List<PrintingItems>();
            _pi = new PrintingItems();
            _pi.itemDataType = "txt";
            _pi.itemData = "Total Net Amount : " + Math.Round(pmList.Sum(x => x.AmountValue), 2).ToString();
            _pi.itemWidth = 188;
            _pi.itemBorder = Pens.White;
            _ps.printingItems.Add(_pi);
            psList.Add(_ps);


            // Cash-in-hand split as in the 80 mm layout: non-cash methods are listed here, and
            // cash goes below the second separator.
            string dcihpm = new PaymentMethodsM().GetDefaultCashInHandMethod();
            foreach (var dfl in pmList)
            {
                if (!dfl.ID.Equals(dcihpm))
                {
                    _ps = new PrintingSchema();
                    _ps.isUseFont = true;
                    _ps.fontName = "";
                    _ps.fontSize = 10;
                    _ps.fontStyle = FontStyle.Bold;
                    _ps.fontSizeUnit = GraphicsUnit.Point;
                    _ps.itemSA = StringAlignment.Near;
                    _ps.itemLA = StringAlignment.Near;
                    _ps.itemYTopPadding = 2;
                    _ps.itemYBottomPadding = 2;
                    _ps.printingItems = new List<PrintingItems>();
                    _pi = new PrintingItems();
                    _pi.itemDataType = "txt";
                    _pi.itemData = "Total " + dfl.FullName + " Amount : " + Math.Round(dfl.AmountValue, 2).ToString(); ;
                    _pi.itemWidth = 188;
                    _pi.itemBorder = Pens.White;
                    _ps.printingItems.Add(_pi);
                    psList.Add(_ps);
                }
            }

            _ps = new PrintingSchema();
            _ps.itemYTopPadding = 2;
            _ps.itemYBottomPadding = 2;
            _ps.printingItems = new List<PrintingItems>();
            _pi = new PrintingItems();
            _pi.itemDataType = "line";
            _pi.itemWidth = 188;
            _pi.itemBorder = Pens.Blue;
            _ps.printingItems.Add(_pi);
            psList.Add(_ps);


            if (!string.IsNullOrEmpty(dcihpm) && dcihpm.Length > 0)
            {
                _ps = new PrintingSchema();
                _ps.isUseFont = true;
                _ps.fontName = "";
                _ps.fontSize = 10;
                _ps.fontStyle = FontStyle.Bold;
                _ps.fontSizeUnit = GraphicsUnit.Point;
                _ps.itemSA = StringAlignment.Near;
                _ps.itemLA = StringAlignment.Near;
                _ps.itemYTopPadding = 2;
                _ps.itemYBottomPadding = 2;
                _ps.printingItems = new List<PrintingItems>();
                _pi = new PrintingItems();
                _pi.itemDataType = "txt";
                // Unrounded drawer amount, or 0 when pmList has no entry for the cash method.
                _pi.itemData = "Total Cash in Hand/Drawer : " + (pmList.Where(x => x.ID.Equals(dcihpm)).FirstOrDefault() == null ? 0 : pmList.Where(x => x.ID.Equals(dcihpm)).FirstOrDefault().AmountValue); ;
                _pi.itemWidth = 188;
                _pi.itemBorder = Pens.White;
                _ps.printingItems.Add(_pi);
                psList.Add(_ps);
            }


            // Hands the finished 50 mm queue to the page handler's field.
            this.psList = psList;
        }
        #endregion

        /// <summary>
        /// Folds orderList into the accumulators in one pass. Sold orders (isSold == 1) add their
        /// lines to itemsList, gross and tax, and their payments to pmList and to the discount or
        /// free lists. Returned orders (isSold == 0) add their payments to rpmList only. Every
        /// order, whatever isSold holds, is counted in otList. The method only adds to existing
        /// values, so the caller must empty the lists first, as PrintReport does.
        /// </summary>
        private void PopulateItemsPrintingList()
        {
            foreach (var dfl in orderList)
            {
                if (dfl.isSold == 1)
                {
                    // _amt is this order's total over its lines. The discount and free-order
                    // branches below use it to size their amounts.
                    double _amt = 0;
                    foreach (var _dfl in dfl.ProductsList)
                    {
                        // Merges by ProductId. A repeated product adds its Quantity and line value
                        // to the first entry, which keeps its first PricePerUnit and CategoryId
                        // even when later lines differ.
                        int index = itemsList.FindIndex(x => x.ProductId.Equals(_dfl.ProductId));

                        if (index > -1)
                        {
                            itemsList[index].Quantity = itemsList[index].Quantity + _dfl.Quantity;
                            // Line value is Quantity × PricePerUnit, plus TaxAmount only when tax
                            // is not inside the price. For example, 2 × 5.00 with tax 1.00 gives
                            // 11.00 when tax is extra and 10.00 when it is included.
                            itemsList[index].TotalPrice = itemsList[index].TotalPrice + ((_dfl.Quantity * _dfl.PricePerUnit) + (_dfl.isTaxIncludedInPrice ? 0: _dfl.TaxAmount));
                        }
                        else
                        {
                            itemsList.Add(new PosSaleOrderProducts()
                            {
                                ProductId = _dfl.ProductId,
                                CategoryId = _dfl.CategoryId,
                                ProductName = _dfl.ProductName,
                                PricePerUnit = Convert.ToDouble(_dfl.PricePerUnit),
                                Quantity = _dfl.Quantity,
                                TotalPrice = (_dfl.Quantity * _dfl.PricePerUnit) + (_dfl.isTaxIncludedInPrice ? 0 : _dfl.TaxAmount)
                            });
                        }
                        grossAmountOfParams = grossAmountOfParams + ((_dfl.Quantity * _dfl.PricePerUnit) + (_dfl.isTaxIncludedInPrice ? 0 : _dfl.TaxAmount));
                        _amt = _amt + ((_dfl.Quantity * _dfl.PricePerUnit) + (_dfl.isTaxIncludedInPrice ? 0 : _dfl.TaxAmount));
                        // Tax is added for every sold line, included or not. An included-tax line
                        // therefore adds its TaxAmount here but not to its line value.
                        taxTotalAmount = taxTotalAmount + _dfl.TaxAmount;
                    }

                    if (dfl.isSold > -1)
                    {
                        //Payment Methods population
                        if ((dfl.FirstPaymentMethodTypeID != 0 && dfl.FirstPaymentMethodTypeID > 0)
                            && dfl.SecondPaymentMethodTypeID == 0)
                        {
                            // Only the first method set (its ID above 0, the second exactly 0): it
                            // is credited with what was handed over less the change. For example,
                            // 100.00 given with a 20.00 balance adds 80.00.
                            int index = pmList.FindIndex(x => x.ID.Equals(dfl.FirstPaymentMethodTypeID.ToString()));
                            if (index > -1)
                            {
                                pmList[index].AmountValue += dfl.AmountGivenByCustomerViaFirstPM - dfl.BalanceOfCustomer;
                            }
                            else
                            {
                                pmList.Add(new PaymentMethod() { ID = dfl.FirstPaymentMethodTypeID.ToString(), FullName = dfl.PrimaryPaymentMethodName, AmountValue = dfl.AmountGivenByCustomerViaFirstPM - dfl.BalanceOfCustomer });
                            }
                        }
                        else if ((dfl.SecondPaymentMethodTypeID != 0 && dfl.SecondPaymentMethodTypeID > 0)
                            && dfl.FirstPaymentMethodTypeID == 0)
                        {
                            // Mirror case with only the second method set: it is credited with its
                            // own amount less the balance.
                            int index = pmList.FindIndex(x => x.ID.Equals(dfl.SecondPaymentMethodTypeID.ToString()));
                            if (index > -1)
                            {
                                pmList[index].AmountValue += dfl.AmountGivenByCustomerViaSecondPM - dfl.BalanceOfCustomer;
                            }
                            else
                            {
                                pmList.Add(new PaymentMethod() { ID = dfl.SecondPaymentMethodTypeID.ToString(), FullName = dfl.SecondaryPaymentMethodName, AmountValue = dfl.AmountGivenByCustomerViaSecondPM - dfl.BalanceOfCustomer });
                            }
                        }
                        else if (dfl.FirstPaymentMethodTypeID != 0 && dfl.FirstPaymentMethodTypeID > 0
                            && dfl.SecondPaymentMethodTypeID != 0 && dfl.SecondPaymentMethodTypeID > 0)
                        {
                            // This third case needs both IDs above 0. Any other combination, such
                            // as both 0 or a negative ID, matches none of the three branches, so
                            // the order's payment stays out of pmList and out of the discount and
                            // free lists below.
                            int index = pmList.FindIndex(x => x.ID.Equals(dfl.FirstPaymentMethodTypeID.ToString()));
                            if (index > -1)
                            {

                                // Split payment: the sum minus the second amount and the balance
                                // leaves exactly AmountGivenByCustomerViaFirstPM. So the first
                                // method gets what was handed over through it, and the balance is
                                // taken off the second. Example: 60.00 and 40.00 with a balance
                                // of 5.00 credit 60.00 and 35.00.
                                double amt = dfl.AmountGivenByCustomerViaFirstPM + dfl.AmountGivenByCustomerViaSecondPM + dfl.BalanceOfCustomer;
                                amt = amt - (dfl.AmountGivenByCustomerViaSecondPM + dfl.BalanceOfCustomer);
                                pmList[index].AmountValue += amt;
                            }
                            else
                            {
                                double amt = dfl.AmountGivenByCustomerViaFirstPM + dfl.AmountGivenByCustomerViaSecondPM + dfl.BalanceOfCustomer;
                                amt = amt - (dfl.AmountGivenByCustomerViaSecondPM + dfl.BalanceOfCustomer);
                                pmList.Add(new PaymentMethod() { ID = dfl.FirstPaymentMethodTypeID.ToString(), FullName = dfl.PrimaryPaymentMethodName, AmountValue = amt });
                            }

                            // Looked up after the first method has been added or updated, so when
                            // both IDs are equal the second share lands on that same entry.
                            int index2 = pmList.FindIndex(x => x.ID.Equals(dfl.SecondPaymentMethodTypeID.ToString()));
                            if (index2 > -1)
                            {
                                // The sum minus the first amount and the balance leaves
                                // AmountGivenByCustomerViaSecondPM less the balance.
                                double amt = dfl.AmountGivenByCustomerViaFirstPM + dfl.AmountGivenByCustomerViaSecondPM;
                                amt = amt - (dfl.AmountGivenByCustomerViaFirstPM + dfl.BalanceOfCustomer);
                                pmList[index2].AmountValue += amt;
                            }
                            else
                            {
                                double amt = dfl.AmountGivenByCustomerViaFirstPM + dfl.AmountGivenByCustomerViaSecondPM;
                                amt = amt - (dfl.AmountGivenByCustomerViaFirstPM + dfl.BalanceOfCustomer);
                                pmList.Add(new PaymentMethod() { ID = dfl.SecondPaymentMethodTypeID.ToString(), FullName = dfl.SecondaryPaymentMethodName, AmountValue = amt });
                            }
                        }


                        //Handling Discounts
                        if (dfl.Discount > 0 && dfl.Discount < 100)
                        {
                            //discount orders calculation
                            discountOrdersTotalAmount = discountOrdersTotalAmount + (_amt - (dfl.AmountGivenByCustomerViaFirstPM + dfl.AmountGivenByCustomerViaSecondPM - dfl.BalanceOfCustomer));

                            //discount amounts
                            //payment method population
                            if ((dfl.FirstPaymentMethodTypeID != 0 && dfl.FirstPaymentMethodTypeID > 0)
                                && dfl.SecondPaymentMethodTypeID == 0)
                            {
                                // Partial discount paid through the first method only: the
                                // discount is the order total minus what that method took. For
                                // example, _amt 100.00 with 95.00 given and a 5.00 balance adds
                                // 10.00 to dpmList.
                                int index = dpmList.FindIndex(x => x.ID.Equals(dfl.FirstPaymentMethodTypeID.ToString()));
                                if (index > -1)
                                {
                                    dpmList[index].AmountValue += _amt - (dfl.AmountGivenByCustomerViaFirstPM - dfl.BalanceOfCustomer);
                                }
                                else
                                {
                                    dpmList.Add(new PaymentMethod() { ID = dfl.FirstPaymentMethodTypeID.ToString(), FullName = dfl.PrimaryPaymentMethodName, AmountValue = _amt - (dfl.AmountGivenByCustomerViaFirstPM - dfl.BalanceOfCustomer) });
                                }
                            }
                            else if ((dfl.SecondPaymentMethodTypeID != 0 && dfl.SecondPaymentMethodTypeID > 0)
                                && dfl.FirstPaymentMethodTypeID == 0)
                            {
                                // The same calculation for a partial discount paid through the
                                // second method only.
                                int index = dpmList.FindIndex(x => x.ID.Equals(dfl.SecondPaymentMethodTypeID.ToString()));
                                if (index > -1)
                                {
                                    dpmList[index].AmountValue += _amt - (dfl.AmountGivenByCustomerViaSecondPM - dfl.BalanceOfCustomer);
                                }
                                else
                                {
                                    dpmList.Add(new PaymentMethod() { ID = dfl.SecondPaymentMethodTypeID.ToString(), FullName = dfl.SecondaryPaymentMethodName, AmountValue = _amt - (dfl.AmountGivenByCustomerViaSecondPM - dfl.BalanceOfCustomer) });
                                }
                            }
                            else if (dfl.FirstPaymentMethodTypeID != 0 && dfl.FirstPaymentMethodTypeID > 0
                            && dfl.SecondPaymentMethodTypeID != 0 && dfl.SecondPaymentMethodTypeID > 0)
                            {
                                // With two methods the discount comes from the rate instead:
                                // Discount / 100 of _amt, split evenly between the two methods.
                                double amt = dfl.Discount / 100;
                                int index = dpmList.FindIndex(x => x.ID.Equals(dfl.FirstPaymentMethodTypeID.ToString()));
                                if (index > -1)
                                {
                                    dpmList[index].AmountValue += (amt * _amt) / 2;
                                }
                                else
                                {
                                    dpmList.Add(new PaymentMethod() { ID = dfl.FirstPaymentMethodTypeID.ToString(), FullName = dfl.PrimaryPaymentMethodName, AmountValue = (amt * _amt) / 2 });
                                }

                                // Second half of the split. When both IDs are equal, both halves
                                // land on one dpmList entry.
                                int index2 = dpmList.FindIndex(x => x.ID.Equals(dfl.SecondPaymentMethodTypeID.ToString()));
                                if (index2 > -1)
                                {
                                    dpmList[index2].AmountValue += (amt * _amt) / 2;
                                }
                                else
                                {
                                    dpmList.Add(new PaymentMethod() { ID = dfl.SecondPaymentMethodTypeID.ToString(), FullName = dfl.SecondaryPaymentMethodName, AmountValue = (amt * _amt) / 2 });
                                }
                            }
                        }
                        // Discount of exactly 100: the whole order total goes to fpmList under the
                        // order's method or methods. A Discount above 100 matches neither this
                        // branch nor the partial one.
                        if (dfl.Discount > 0 && dfl.Discount == 100)
                        {
                            if ((dfl.FirstPaymentMethodTypeID != 0 && dfl.FirstPaymentMethodTypeID > 0)
                            && dfl.SecondPaymentMethodTypeID == 0)
                            {
                                int index = fpmList.FindIndex(x => x.ID.Equals(dfl.FirstPaymentMethodTypeID.ToString()));
                                if (index > -1)
                                {
                                    fpmList[index].AmountValue += _amt;
                                }
                                else
                                {
                                    fpmList.Add(new PaymentMethod() { ID = dfl.FirstPaymentMethodTypeID.ToString(), FullName = dfl.PrimaryPaymentMethodName, AmountValue = _amt });
                                }
                            }
                            else if ((dfl.SecondPaymentMethodTypeID != 0 && dfl.SecondPaymentMethodTypeID > 0)
                                && dfl.FirstPaymentMethodTypeID == 0)
                            {
                                int index = fpmList.FindIndex(x => x.ID.Equals(dfl.SecondPaymentMethodTypeID.ToString()));
                                if (index > -1)
                                {
                                    fpmList[index].AmountValue += _amt;
                                }
                                else
                                {
                                    fpmList.Add(new PaymentMethod() { ID = dfl.SecondPaymentMethodTypeID.ToString(), FullName = dfl.SecondaryPaymentMethodName, AmountValue = _amt });
                                }
                            }
                            else if (dfl.FirstPaymentMethodTypeID != 0 && dfl.FirstPaymentMethodTypeID > 0
                            && dfl.SecondPaymentMethodTypeID != 0 && dfl.SecondPaymentMethodTypeID > 0)
                            {
                                // A free order with two methods puts half the total on each; for
                                // example, 30.00 gives 15.00 and 15.00.
                                int index = fpmList.FindIndex(x => x.ID.Equals(dfl.FirstPaymentMethodTypeID.ToString()));
                                if (index > -1)
                                {
                                    fpmList[index].AmountValue += _amt/2;
                                }
                                else
                                {
                                    fpmList.Add(new PaymentMethod() { ID = dfl.FirstPaymentMethodTypeID.ToString(), FullName = dfl.PrimaryPaymentMethodName, AmountValue = _amt/2 });
                                }

                                int index2 = fpmList.FindIndex(x => x.ID.Equals(dfl.SecondPaymentMethodTypeID.ToString()));
                                if (index2 > -1)
                                {
                                    fpmList[index2].AmountValue += _amt/2;
                                }
                                else
                                {
                                    fpmList.Add(new PaymentMethod() { ID = dfl.SecondPaymentMethodTypeID.ToString(), FullName = dfl.SecondaryPaymentMethodName, AmountValue = _amt/2 });
                                }
                            }
                        }
                    }
                }
                else if (dfl.isSold == 0)
                {
                    // Returned order: the same three payment cases as a sale, but into rpmList. It
                    // touches no items, gross, tax or discount figures. For example, a return paid
                    // 50.00 through one method with no balance adds 50.00.
                    if (dfl.FirstPaymentMethodTypeID != 0 && dfl.FirstPaymentMethodTypeID > 0
                        && dfl.SecondPaymentMethodTypeID == 0)
                    {
                        int index = rpmList.FindIndex(x => x.ID.Equals(dfl.FirstPaymentMethodTypeID.ToString()));
                        if (index > -1)
                        {
                            rpmList[index].AmountValue += dfl.AmountGivenByCustomerViaFirstPM - dfl.BalanceOfCustomer;
                        }
                        else
                        {
                            rpmList.Add(new PaymentMethod() { ID = dfl.FirstPaymentMethodTypeID.ToString(), FullName = dfl.PrimaryPaymentMethodName, AmountValue = dfl.AmountGivenByCustomerViaFirstPM - dfl.BalanceOfCustomer });
                        }
                    }
                    else if ((dfl.SecondPaymentMethodTypeID != 0 && dfl.SecondPaymentMethodTypeID > 0)
                        && dfl.FirstPaymentMethodTypeID == 0)
                    {
                        int index = rpmList.FindIndex(x => x.ID.Equals(dfl.SecondPaymentMethodTypeID.ToString()));
                        if (index > -1)
                        {
                            rpmList[index].AmountValue += dfl.AmountGivenByCustomerViaSecondPM - dfl.BalanceOfCustomer;
                        }
                        else
                        {
                            rpmList.Add(new PaymentMethod() { ID = dfl.SecondPaymentMethodTypeID.ToString(), FullName = dfl.SecondaryPaymentMethodName, AmountValue = dfl.AmountGivenByCustomerViaSecondPM - dfl.BalanceOfCustomer });
                        }
                    }
                    else if (dfl.FirstPaymentMethodTypeID != 0 && dfl.FirstPaymentMethodTypeID > 0
                        && dfl.SecondPaymentMethodTypeID != 0 && dfl.SecondPaymentMethodTypeID > 0)
                    {
                        // With both methods the split matches sales: the first gets its full
                        // amount and the second its amount less the balance.
                        int index = rpmList.FindIndex(x => x.ID.Equals(dfl.FirstPaymentMethodTypeID.ToString()));
                        if (index > -1)
                        {

                            double amt = dfl.AmountGivenByCustomerViaFirstPM + dfl.AmountGivenByCustomerViaSecondPM + dfl.BalanceOfCustomer;
                            amt = amt - (dfl.AmountGivenByCustomerViaSecondPM + dfl.BalanceOfCustomer);
                            rpmList[index].AmountValue += amt;
                        }
                        else
                        {
                            double amt = dfl.AmountGivenByCustomerViaFirstPM + dfl.AmountGivenByCustomerViaSecondPM + dfl.BalanceOfCustomer;
                            amt = amt - (dfl.AmountGivenByCustomerViaSecondPM + dfl.BalanceOfCustomer);
                            rpmList.Add(new PaymentMethod() { ID = dfl.FirstPaymentMethodTypeID.ToString(), FullName = dfl.PrimaryPaymentMethodName, AmountValue = amt });
                        }

                        int index2 = rpmList.FindIndex(x => x.ID.Equals(dfl.SecondPaymentMethodTypeID.ToString()));
                        if (index2 > -1)
                        {
                            double amt = dfl.AmountGivenByCustomerViaFirstPM + dfl.AmountGivenByCustomerViaSecondPM;
                            amt = amt - (dfl.AmountGivenByCustomerViaFirstPM + dfl.BalanceOfCustomer);
                            rpmList[index2].AmountValue += amt;
                        }
                        else
                        {
                            double amt = dfl.AmountGivenByCustomerViaFirstPM + dfl.AmountGivenByCustomerViaSecondPM;
                            amt = amt - (dfl.AmountGivenByCustomerViaFirstPM + dfl.BalanceOfCustomer);
                            rpmList.Add(new PaymentMethod() { ID = dfl.SecondPaymentMethodTypeID.ToString(), FullName = dfl.SecondaryPaymentMethodName, AmountValue = amt });
                        }
                    }
                }


                //Order types population
                int indexotlst = otList.FindIndex(x => x.ID.Equals(dfl.OrderType.ToString()));
                // Runs for every order after the isSold branches. The type's display name comes
                // from the first order of that type.
                if (indexotlst > -1)
                {
                    otList[indexotlst].OrderTypesCount += 1;
                }
                else
                {
                    otList.Add(new OrderType() { ID = dfl.OrderType.ToString(), FullName = dfl.OrderTypeName, OrderTypesCount = 1 });
                }

            }
            // Computed once, after every order has been read, from the per-method amounts taken.
            // An empty pmList gives 0.
            netAmountOfParams = pmList.Sum(x => x.AmountValue);




            // Compares ProductIds as numbers when both parse as int, and otherwise with
            // string.Compare. For example, "9" sorts before "10" numerically, whereas a string
            // comparison would put "10" first.
            itemsList.Sort((x, y) => 
            {
                int xid, yid;
                if(int.TryParse(x.ProductId, out xid) && int.TryParse(y.ProductId, out yid))
                { return xid.CompareTo(yid); }
                return string.Compare(x.ProductId, y.ProductId);
            });
            // Then sorts by CategoryId using the same rule. This second sort sets the final order,
            // so the table comes out grouped by category.
            itemsList.Sort((x, y) => 
            {

                int xid, yid;
                if (int.TryParse(x.CategoryId, out xid) && int.TryParse(y.CategoryId, out yid))
                { return xid.CompareTo(yid); }
                return string.Compare(x.CategoryId, y.CategoryId);
            });
        }

        /// <summary>
        /// PrintPage handler that draws psList rows from the top of each page until one would pass
        /// reportHeight. Drawn items are removed from their row, and finished rows are removed from
        /// psList, so state carries between calls. Each call resumes with whatever is left, and
        /// HasMorePages stays true until the queue is empty.
        /// </summary>
        private void CreateReportWithMorePages(object sender, PrintPageEventArgs e)
        {
            // yPos restarts at 0 on every page. The handler keeps no position between calls, only
            // the shrinking queue.
            float yPos = 0;
            // Set when the current row overflows, so the page ends after this row.
            bool checkValue = false;
            // The first row of each page is drawn even if it overflows. This ensures every call
            // removes at least one row, so a row taller than the page still advances the job.
            bool isFirstSection = true;
            Graphics graphic = e.Graphics;

            // Iterates a copy so rows can be removed from psList inside the loop. The inner loops
            // copy printingItems for the same reason.
            foreach (var p in psList.ToList())
            {
                // itemMaxHeight drives the overflow test, while patternMaxHeight is how far a text
                // row moves yPos once drawn.
                int itemMaxHeight = 0;
                int patternMaxHeight = 0;

                // Top padding is added before the overflow test, so padding alone can push a row
                // onto the next page.
                yPos += p.itemYTopPadding;

                // Text row height: the tallest text cell, measured at its inner width (or full
                // width) with this row's font. Rows without text items get 0. getTxtMaxHeight
                // disposes the Font it is handed.
                int txtMaxHeight = p.printingItems.Where(x => x.itemDataType.Equals("txt")).ToList().Count() > 0 ? getTxtMaxHeight(e, new Font(p.fontName, p.fontSize, p.fontStyle, p.fontSizeUnit), p.printingItems.Where(x => x.itemDataType.Equals("txt")).ToList()) : 0;
                // Adds one unit of slack to non-empty text rows; for example, a measured 14
                // becomes 15.
                txtMaxHeight = txtMaxHeight > 0 ? txtMaxHeight + 1 : txtMaxHeight;

                // Font rows draw every item as text. itemData is cast to string, so a font row
                // must not carry an image.
                if (p.isUseFont)
                {
                    foreach (var _p in p.printingItems.ToList())
                    {
                        // A new Font is made for each item and disposed after that item is drawn.
                        // All items in the row share the same font settings.
                        using (Font f = new Font(p.fontName, p.fontSize, p.fontStyle, p.fontSizeUnit))
                        {
                            // The StringFormat is built from the row: itemLA sets the vertical and
                            // itemSA the horizontal alignment inside each cell rectangle.
                            StringFormat sf = new StringFormat();
                            sf.LineAlignment = p.itemLA;
                            sf.Alignment = p.itemSA;
                            // For the page-break test each item is measured with a space on each
                            // side. itemMaxHeight keeps the tallest height seen so far in this
                            // row.
                            var itemHeight = (int)e.Graphics.MeasureString(" " + (string)_p.itemData + " ", f, _p.itemInnerWidth > 0 ? _p.itemInnerWidth : _p.itemWidth, StringFormat.GenericTypographic).Height;
                            itemMaxHeight = itemHeight > itemMaxHeight ? itemHeight : itemMaxHeight;
                            // If the tallest cell so far would pass reportHeight, the page stops.
                            // The row stays in psList without the cells already drawn, and its
                            // other cells start the next page, unless it is the page's first row.
                            if ((yPos + itemMaxHeight) > reportHeight && !isFirstSection)
                            {
                                checkValue = true;
                                break;
                            }
                            else
                            {
                                // Each cell is drawn at its own x and width but at the shared row
                                // height txtMaxHeight, so the borders of a table row line up. For
                                // example, the 80 mm Qty cell is 15 high at x 119 and 45 wide.
                                RectangleF rf = new RectangleF(_p.itemXPosition, yPos, _p.itemWidth, txtMaxHeight);
                                graphic.DrawString((string)_p.itemData, f, Brushes.Blue, rf, sf);
                                // A null itemBorder falls back to a white pen.
                                graphic.DrawRectangle(_p.itemBorder == null ? Pens.White : _p.itemBorder, Rectangle.Round(rf));
                                // Removing the drawn item means that a row cut by a page break
                                // prints only its remaining cells on the next page.
                                p.printingItems.Remove(_p);
                                // A text row advances by its drawn height plus 1; with a measured
                                // 14 that is 15 + 1 = 16, before padding.
                                patternMaxHeight = (int)rf.Height + 1;
                            }
                        }
                    }
                }
                else
                {
                    // Non-font rows hold images and separator lines. An item of any other type is
                    // not drawn, but the row is still removed from the queue.
                    foreach (var _p in p.printingItems.ToList())
                    {
                        if (_p.itemDataType.Equals("img"))
                        {
                            // An image moves to the next page when its bottom would pass
                            // reportHeight, unless it opens the page.
                            if ((yPos + _p.itemHeight) > reportHeight && !isFirstSection)
                            {
                                checkValue = true;
                                break;
                            }
                            else
                            {
                                // Centred rows place the image at (receiptSize − itemWidth) / 2,
                                // e.g. (283 − 165) / 2 = 59 on 80 mm paper. Other rows use
                                // itemXPosition.
                                e.Graphics.DrawImage((Image)_p.itemData,(p.itemSA == StringAlignment.Center? (receiptSize - _p.itemWidth)/2: _p.itemXPosition), yPos, _p.itemWidth, _p.itemHeight);
                                // An image advances yPos itself, by its height plus 3 (69 + 3 = 72
                                // for the logo). patternMaxHeight stays 0 for such a row.
                                yPos = yPos + _p.itemHeight + 3;
                                p.printingItems.Remove(_p);
                            }
                        }
                        else if (_p.itemDataType.Equals("line"))
                        {
                            // The line runs from (itemXPosition, yPos) to (itemWidth, yPos + 2),
                            // so its right end sits 2 units lower. yPos then moves down 2, plus
                            // the row's padding.
                            graphic.DrawLine(Pens.Black, _p.itemXPosition, yPos, _p.itemWidth, yPos + 2);
                            yPos = yPos + 2;
                            p.printingItems.Remove(_p);
                        }
                    }
                }
                // Bottom padding and the text height are applied after the cells, whether or not
                // the row finished.
                yPos += p.itemYBottomPadding;
                yPos = yPos + patternMaxHeight;
                // After a break this row stays in psList with its undrawn items and opens the next
                // page.
                if (checkValue)
                {
                    break;
                }
                // A fully drawn row leaves the queue. From the second row onward, rows on this
                // page are subject to the overflow test.
                psList.Remove(p);
                isFirstSection = false;
            }

            // Another PrintPage call follows while rows remain, and printing ends once the queue
            // is empty.
            e.HasMorePages = psList.Count() > 0;
        }

        /// <summary>
        /// Returns the tallest wrapped height, truncated to int, of the given text items measured
        /// with font at each item's inner width, or at its full width when the inner width is 0 or
        /// less. It takes ownership of font and disposes it. An empty list returns 0.
        /// </summary>
        private int getTxtMaxHeight(PrintPageEventArgs e, Font font, List<PrintingItems> printingItems)
        {
            int maxHeight = 0;
            using (font)
            {
                foreach (var p in printingItems)
                {
                    // GenericTypographic measures without the extra spacing that the default
                    // StringFormat adds, so the height stays close to the text itself; the caller
                    // adds its own slack.
                    SizeF s = e.Graphics.MeasureString((string)p.itemData, font, p.itemInnerWidth > 0 ? p.itemInnerWidth : p.itemWidth, StringFormat.GenericTypographic);
                    int txtHeight = (int)s.Height;
                    maxHeight = txtHeight > maxHeight ? txtHeight : maxHeight;
                }
            }
            return maxHeight;
        }

        /// <summary>
        /// Draws the 80 mm report by hand onto one page, without psList: a fixed 283 width, with
        /// YPos advanced after each block. It never sets HasMorePages, so all output lands on a
        /// single page. It calls PopulateItemsPrintingList itself, so its totals build on whatever
        /// the lists already hold.
        /// </summary>
        private void CreateReport(object sender, PrintPageEventArgs e)
        {

            var CurrentEmployeeId = Convert.ToInt32(System.Windows.Application.Current.Properties["EmployeeId"].ToString());
            var employee = new ContactsM().SelectSingleContact(CurrentEmployeeId);
            var premise = new PremisesM().SelectSingleRecord(Convert.ToInt32(employee.PremisesId));


            System.IO.MemoryStream memory = new System.IO.MemoryStream();
            System.Windows.Media.Imaging.BmpBitmapEncoder encoder = new System.Windows.Media.Imaging.BmpBitmapEncoder();
            encoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(premise.PImage));
            encoder.Save(memory);
            Image premiseImage = Image.FromStream(memory);
            Graphics g = e.Graphics;
            // YPos starts at 74, just below the 69-high logo drawn at y 0, leaving a 5-unit gap.
            int YPos = 74;
            int itemInnerWidth = 165;
            int itemInnerHeight = 69;
            // The logo is centred at (283 − 165) / 2 = 59.
            g.DrawImage(premiseImage, (283 - itemInnerWidth) / 2, 0, itemInnerWidth, itemInnerHeight);

            // The address row is drawn when either Address or City has text; only when both are
            // empty is it skipped.
            if (!(string.IsNullOrEmpty(premise.Address) && string.IsNullOrEmpty(premise.City)))
            {
                using (Font font = new Font("", 11, FontStyle.Bold, GraphicsUnit.Point))
                {
                    string pCtn = premise.Address + " " + premise.City;
                    StringFormat sf = new StringFormat();
                    sf.Alignment = StringAlignment.Center;
                    // The rectangle's height is the measured height of the text at width 283, so
                    // wrapped text gets a taller block. YPos then moves by that height plus 3.
                    RectangleF rf = new RectangleF(0, YPos, 283, (int)e.Graphics.MeasureString(pCtn, font, 283, StringFormat.GenericTypographic).Height);
                    g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                    g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                    YPos += (int)rf.Height + 3;
                }
            }

            if (!string.IsNullOrEmpty(premise.Phone))
            {
                using (Font font = new Font("", 10, FontStyle.Regular, GraphicsUnit.Point))
                {
                    string pCtn = premise.Phone;
                    StringFormat sf = new StringFormat();
                    sf.Alignment = StringAlignment.Center;
                    RectangleF rf = new RectangleF(0, YPos, 283, (int)e.Graphics.MeasureString(pCtn, font, 283, StringFormat.GenericTypographic).Height);
                    g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                    g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                    YPos += (int)rf.Height + 3;
                }
            }


            // Here the title is underlined rather than bold.
            using (Font font = new Font("", 10, FontStyle.Underline, GraphicsUnit.Point))
            {
                string pCtn = reportType + (string.IsNullOrEmpty(reportTypeAdditionalParam) ? "" : " " + reportTypeAdditionalParam) + " Item Wise Sale Report";
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                RectangleF rf = new RectangleF(0, YPos, 283, (int)e.Graphics.MeasureString(pCtn, font, 283, StringFormat.GenericTypographic).Height);
                g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                YPos += (int)rf.Height + 3;
            }

            if (!string.IsNullOrEmpty(reportTypeAdditionalParamKeyName) && !string.IsNullOrEmpty(reportTypeAdditionalParamKeyValue))
            {
                using (Font font = new Font("", 10, FontStyle.Bold, GraphicsUnit.Point))
                {
                    string pCtn = reportTypeAdditionalParamKeyName + " : " + reportTypeAdditionalParamKeyValue;
                    StringFormat sf = new StringFormat();
                    sf.Alignment = StringAlignment.Center;
                    RectangleF rf = new RectangleF(0, YPos, 283, (int)e.Graphics.MeasureString(pCtn, font, 283, StringFormat.GenericTypographic).Height);
                    g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                    g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                    YPos += (int)rf.Height + 3;
                }
            }

            using (Font font = new Font("", 10, FontStyle.Bold, GraphicsUnit.Point))
            {
                string pCtn = "From " + reportFromDate + " To " + reportToDate;
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                RectangleF rf = new RectangleF(0, YPos, 283, (int)e.Graphics.MeasureString(pCtn, font, 283, StringFormat.GenericTypographic).Height);
                g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                YPos += (int)rf.Height + 3;
            }


            using (Font font = new Font("", 8, FontStyle.Regular, GraphicsUnit.Point))
            {
                string pCtn = "Print Date & Time : " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss tt");
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                RectangleF rf = new RectangleF(0, YPos, 283, (int)e.Graphics.MeasureString(pCtn, font, 283, StringFormat.GenericTypographic).Height);
                g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                YPos += (int)rf.Height + 3;
            }


            // Fills itemsList and the money lists before the table and totals below read them.
            PopulateItemsPrintingList();



            // The product table and the Gross, Net and Tax lines print only when printSummaryOnly
            // is false. In this method, summary-only drops those three lines as well as the table.
            if (!printSummaryOnly)
            {
                using (Font font = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                {
                    string pCtn = " Product Name";
                    string qty = "Qty";
                    string price = "Price";
                    string subTotal = "Sub Total";
                    StringFormat sf = new StringFormat();
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Alignment = StringAlignment.Near;
                    // Header cells are 119, 45 and 55 wide, then the remainder, 283 − 219 = 64.
                    // Each is its measured height plus 5, and YPos advances by the Qty cell's
                    // height.
                    RectangleF rf = new RectangleF(0, YPos, 119, (int)e.Graphics.MeasureString(pCtn, font, 119, StringFormat.GenericTypographic).Height + 5);
                    g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                    g.DrawRectangle(Pens.Black, Rectangle.Round(rf));
                    RectangleF rf1 = new RectangleF(rf.Width, YPos, 45, (int)e.Graphics.MeasureString(qty, font, 45, StringFormat.GenericTypographic).Height + 5);
                    g.DrawString(qty, font, Brushes.Blue, rf1, sf);
                    g.DrawRectangle(Pens.Black, Rectangle.Round(rf1));
                    RectangleF rf2 = new RectangleF(rf.Width + rf1.Width, YPos, 55, (int)e.Graphics.MeasureString(price, font, 55, StringFormat.GenericTypographic).Height + 5);
                    g.DrawString(price, font, Brushes.Blue, rf2, sf);
                    g.DrawRectangle(Pens.Black, Rectangle.Round(rf2));
                    RectangleF rf3 = new RectangleF(rf.Width + rf1.Width + rf2.Width, YPos, 283 - (rf.Width + rf1.Width + rf2.Width), (int)e.Graphics.MeasureString(subTotal, font, (int)(283 - (rf.Width + rf1.Width + rf2.Width)), StringFormat.GenericTypographic).Height + 5);
                    g.DrawString(subTotal, font, Brushes.Blue, rf3, sf);
                    g.DrawRectangle(Pens.Black, Rectangle.Round(rf3));
                    YPos += (int)rf1.Height;
                }
                foreach (var dfl in itemsList)
                {
                    using (Font font = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                    {
                        string pCtn = dfl.ProductName;
                        string qty = dfl.Quantity.ToString();
                        string price = dfl.PricePerUnit.ToString();
                        string subTotal = dfl.TotalPrice.ToString();



                        // Row height is the tallest of the four cells, measured slightly narrower
                        // than drawn (110, 40, 50, 60) plus 5. All four cells share that height so
                        // the borders align.
                        int val1 = (int)e.Graphics.MeasureString(pCtn, font, 110, StringFormat.GenericTypographic).Height + 5;
                        int val2 = (int)e.Graphics.MeasureString(qty, font, 40, StringFormat.GenericTypographic).Height + 5;
                        int val3 = (int)e.Graphics.MeasureString(price, font, 50, StringFormat.GenericTypographic).Height + 5;
                        int val4 = (int)e.Graphics.MeasureString(subTotal, font, 60, StringFormat.GenericTypographic).Height + 5;
                        int[] maxHeight = new int[] { val1, val2, val3, val4 };


                        StringFormat sf = new StringFormat();
                        sf.LineAlignment = StringAlignment.Center;
                        sf.Alignment = StringAlignment.Near;
                        RectangleF rf = new RectangleF(0, YPos, 119, maxHeight.Max());
                        g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                        g.DrawRectangle(Pens.Black, Rectangle.Round(rf));
                        RectangleF rf1 = new RectangleF(rf.Width, YPos, 45, maxHeight.Max());
                        g.DrawString(qty, font, Brushes.Blue, rf1, sf);
                        g.DrawRectangle(Pens.Black, Rectangle.Round(rf1));
                        RectangleF rf2 = new RectangleF(rf.Width + rf1.Width, YPos, 55, maxHeight.Max());
                        g.DrawString(price, font, Brushes.Blue, rf2, sf);
                        g.DrawRectangle(Pens.Black, Rectangle.Round(rf2));
                        RectangleF rf3 = new RectangleF(rf.Width + rf1.Width + rf2.Width, YPos, 283 - (rf.Width + rf1.Width + rf2.Width), maxHeight.Max());
                        g.DrawString(subTotal, font, Brushes.Blue, rf3, sf);
                        g.DrawRectangle(Pens.Black, Rectangle.Round(rf3));
                        YPos += (int)rf1.Height;
                    }
                }
                // Leaves 5 units between the table and the totals.
                YPos += 5;

                using (Font font = new Font("", 10, FontStyle.Regular, GraphicsUnit.Point))
                {
                    // The gross includes returned amounts, as in the queued layout. The Net and
                    // Tax lines below print unrounded.
                    string pCtn = "Gross Amount : " + Math.Round(grossAmountOfParams + rpmList.Sum(x => x.AmountValue), 2).ToString();
                    StringFormat sf = new StringFormat();
                    sf.Alignment = StringAlignment.Near;
                    RectangleF rf = new RectangleF(0, YPos, 283, (int)e.Graphics.MeasureString(pCtn, font, 283, StringFormat.GenericTypographic).Height);
                    g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                    g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                    YPos += (int)rf.Height + 3;
                }
                using (Font font = new Font("", 10, FontStyle.Regular, GraphicsUnit.Point))
                {
                    string pCtn = "Net Amount : " + netAmountOfParams.ToString();
                    StringFormat sf = new StringFormat();
                    sf.Alignment = StringAlignment.Near;
                    RectangleF rf = new RectangleF(0, YPos, 283, (int)e.Graphics.MeasureString(pCtn, font, 283, StringFormat.GenericTypographic).Height);
                    g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                    g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                    YPos += (int)rf.Height + 3;
                }
                using (Font font = new Font("", 10, FontStyle.Regular, GraphicsUnit.Point))
                {
                    string pCtn = "Tax Amount : " + taxTotalAmount.ToString();
                    StringFormat sf = new StringFormat();
                    sf.Alignment = StringAlignment.Near;
                    RectangleF rf = new RectangleF(0, YPos, 283, (int)e.Graphics.MeasureString(pCtn, font, 283, StringFormat.GenericTypographic).Height);
                    g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                    g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                    YPos += (int)rf.Height + 3;
                }
                // Leaves 10 units before the details heading.
                YPos += 10;
            }



            using (Font font = new Font("", 12, FontStyle.Bold, GraphicsUnit.Point))
            {
                string pCtn = "Full Report Details";
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                RectangleF rf = new RectangleF(0, YPos, 283, (int)e.Graphics.MeasureString(pCtn, font, 283, StringFormat.GenericTypographic).Height);
                g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                YPos += (int)rf.Height + 5;
            }


            foreach (var dfl in otList)
            {
                using (Font font = new Font("", 10, FontStyle.Bold, GraphicsUnit.Point))
                {
                    string pCtn = "Total " + dfl.FullName + " Orders : " + dfl.OrderTypesCount;
                    StringFormat sf = new StringFormat();
                    sf.Alignment = StringAlignment.Near;
                    RectangleF rf = new RectangleF(0, YPos, 283, (int)e.Graphics.MeasureString(pCtn, font, 283, StringFormat.GenericTypographic).Height);
                    g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                    g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                    YPos += (int)rf.Height + 5;
                }
            }
            using (Font font = new Font("", 9, FontStyle.Regular, GraphicsUnit.Point))
            {
                string pCtn = "Total Gross Amount : " + Math.Round(grossAmountOfParams + rpmList.Sum(x => x.AmountValue), 2).ToString();
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Near;
                RectangleF rf = new RectangleF(0, YPos, 283, (int)e.Graphics.MeasureString(pCtn, font, 283, StringFormat.GenericTypographic).Height);
                g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                YPos += (int)rf.Height + 5;
            }
            using (Font font = new Font("", 9, FontStyle.Regular, GraphicsUnit.Point))
            {
                string pCtn = "Total Discount Amount : -" + Math.Round(dpmList.Sum(x => x.AmountValue), 2).ToString();
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Near;
                RectangleF rf = new RectangleF(0, YPos, 283, (int)e.Graphics.MeasureString(pCtn, font, 283, StringFormat.GenericTypographic).Height);
                g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                YPos += (int)rf.Height + 5;
            }
            using (Font font = new Font("", 9, FontStyle.Regular, GraphicsUnit.Point))
            {
                string pCtn = "Total Returned Amount : -" + Math.Round(rpmList.Sum(x => x.AmountValue), 2).ToString();
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Near;
                RectangleF rf = new RectangleF(0, YPos, 283, (int)e.Graphics.MeasureString(pCtn, font, 283, StringFormat.GenericTypographic).Height);
                g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                YPos += (int)rf.Height + 5;
            }
            using (Font font = new Font("", 9, FontStyle.Regular, GraphicsUnit.Point))
            {
                string pCtn = "Total Free Orders Amount : -" + Math.Round(fpmList.Sum(x => x.AmountValue), 2).ToString();
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Near;
                RectangleF rf = new RectangleF(0, YPos, 283, (int)e.Graphics.MeasureString(pCtn, font, 283, StringFormat.GenericTypographic).Height);
                g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                YPos += (int)rf.Height + 5;
            }
            // Separator from (0, YPos) to (283, YPos + 2), followed by a 5-unit gap.
            g.DrawLine(Pens.Black, 0, YPos, 283, YPos + 2);
            YPos += 5;
            using (Font font = new Font("", 9, FontStyle.Regular, GraphicsUnit.Point))
            {
                string pCtn = "Total Net Amount : " + Math.Round(pmList.Sum(x => x.AmountValue), 2).ToString();
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Near;
                RectangleF rf = new RectangleF(0, YPos, 283, (int)e.Graphics.MeasureString(pCtn, font, 283, StringFormat.GenericTypographic).Height);
                g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                YPos += (int)rf.Height + 5;
            }

            // The cash method ID decides which pmList entry is held back for the drawer line.
            string dcihpm = new PaymentMethodsM().GetDefaultCashInHandMethod();
            foreach (var dfl in pmList)
            {
                if (!dfl.ID.Equals(dcihpm))
                {
                    using (Font font = new Font("", 9, FontStyle.Regular, GraphicsUnit.Point))
                    {
                        string pCtn = "Total " + dfl.FullName + " Amount : " + Math.Round(dfl.AmountValue, 2).ToString(); 
                        StringFormat sf = new StringFormat();
                        sf.Alignment = StringAlignment.Near;
                        RectangleF rf = new RectangleF(0, YPos, 283, (int)e.Graphics.MeasureString(pCtn, font, 283, StringFormat.GenericTypographic).Height);
                        g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                        g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                        YPos += (int)rf.Height + 5;
                    }
                }

            }
            g.DrawLine(Pens.Black, 0, YPos, 283, YPos + 2);
            YPos += 5;


            // The drawer total prints only when a default cash method exists, showing 0 if no
            // order used it.
            if (!string.IsNullOrEmpty(dcihpm) && dcihpm.Length > 0)
            {
                using (Font font = new Font("", 9, FontStyle.Regular, GraphicsUnit.Point))
                {
                    string pCtn = "Total Cash in Hand/Drawer : " + (pmList.Where(x => x.ID.Equals(dcihpm)).FirstOrDefault() == null ? 0 : pmList.Where(x => x.ID.Equals(dcihpm)).FirstOrDefault().AmountValue);
                    StringFormat sf = new StringFormat();
                    sf.Alignment = StringAlignment.Near;
                    RectangleF rf = new RectangleF(0, YPos, 283, (int)e.Graphics.MeasureString(pCtn, font, 283, StringFormat.GenericTypographic).Height);
                    g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                    g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                    YPos += (int)rf.Height + 5;
                }
            }

        }

        /// <summary>
        /// Single-page, hand-drawn 50 mm version. Each total is split into a label row and a value
        /// row, spaced 1 and then 5 units apart, to fit the narrow width. Each product takes a
        /// full-width name row with a figures row beneath it. Like CreateReport, it calls
        /// PopulateItemsPrintingList itself and never sets HasMorePages.
        /// </summary>
        private void CreateReport50MM(object sender, PrintPageEventArgs e)
        {

            var CurrentEmployeeId = Convert.ToInt32(System.Windows.Application.Current.Properties["EmployeeId"].ToString());
            var employee = new ContactsM().SelectSingleContact(CurrentEmployeeId);
            var premise = new PremisesM().SelectSingleRecord(Convert.ToInt32(employee.PremisesId));


            System.IO.MemoryStream memory = new System.IO.MemoryStream();
            System.Windows.Media.Imaging.BmpBitmapEncoder encoder = new System.Windows.Media.Imaging.BmpBitmapEncoder();
            encoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(premise.PImage));
            encoder.Save(memory);
            Image premiseImage = Image.FromStream(memory);
            Graphics g = e.Graphics;
            int YPos = 74;
            int itemInnerWidth = 165;
            int itemInnerHeight = 69;
            // The logo is centred across 188 with integer division: (188 − 165) / 2 = 11.
            g.DrawImage(premiseImage, (188 - itemInnerWidth) / 2, 0, itemInnerWidth, itemInnerHeight);

            if (!(string.IsNullOrEmpty(premise.Address) && string.IsNullOrEmpty(premise.City)))
            {
                using (Font font = new Font("", 11, FontStyle.Bold, GraphicsUnit.Point))
                {
                    string pCtn = premise.Address + " " + premise.City;
                    StringFormat sf = new StringFormat();
                    sf.Alignment = StringAlignment.Center;
                    RectangleF rf = new RectangleF(0, YPos, 190, (int)e.Graphics.MeasureString(pCtn, font, 188, StringFormat.GenericTypographic).Height);
                    g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                    g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                    YPos += (int)rf.Height + 3;
                }
            }

            if (!string.IsNullOrEmpty(premise.Phone))
            {
                using (Font font = new Font("", 10, FontStyle.Regular, GraphicsUnit.Point))
                {
                    string pCtn = premise.Phone;
                    StringFormat sf = new StringFormat();
                    sf.Alignment = StringAlignment.Center;
                    RectangleF rf = new RectangleF(0, YPos, 188, (int)e.Graphics.MeasureString(pCtn, font, 188, StringFormat.GenericTypographic).Height);
                    g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                    g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                    YPos += (int)rf.Height + 3;
                }
            }


            using (Font font = new Font("", 10, FontStyle.Underline, GraphicsUnit.Point))
            {
                string pCtn = reportType + (string.IsNullOrEmpty(reportTypeAdditionalParam) ? "" : " " + reportTypeAdditionalParam) + " Item Wise Sale Report";
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                RectangleF rf = new RectangleF(0, YPos, 188, (int)e.Graphics.MeasureString(pCtn, font, 188, StringFormat.GenericTypographic).Height);
                g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                YPos += (int)rf.Height + 3;
            }

            if (!string.IsNullOrEmpty(reportTypeAdditionalParamKeyName) && !string.IsNullOrEmpty(reportTypeAdditionalParamKeyValue))
            {
                using (Font font = new Font("", 10, FontStyle.Bold, GraphicsUnit.Point))
                {
                    string pCtn = reportTypeAdditionalParamKeyName + " : " + reportTypeAdditionalParamKeyValue;
                    StringFormat sf = new StringFormat();
                    sf.Alignment = StringAlignment.Center;
                    RectangleF rf = new RectangleF(0, YPos, 188, (int)e.Graphics.MeasureString(pCtn, font, 188, StringFormat.GenericTypographic).Height);
                    g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                    g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                    YPos += (int)rf.Height + 3;
                }
            }

            using (Font font = new Font("", 10, FontStyle.Bold, GraphicsUnit.Point))
            {
                string pCtn = "From " + reportFromDate + " To " + reportToDate;
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                RectangleF rf = new RectangleF(0, YPos, 188, (int)e.Graphics.MeasureString(pCtn, font, 188, StringFormat.GenericTypographic).Height);
                g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                YPos += (int)rf.Height + 3;
            }


            using (Font font = new Font("", 8, FontStyle.Regular, GraphicsUnit.Point))
            {
                string pCtn = "Print Date & Time : " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss tt");
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                RectangleF rf = new RectangleF(0, YPos, 188, (int)e.Graphics.MeasureString(pCtn, font, 188, StringFormat.GenericTypographic).Height);
                g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                YPos += (int)rf.Height + 3;
            }


            PopulateItemsPrintingList();


            if (!printSummaryOnly)
            {


                using (Font font = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                {
                    string pCtn = "Product Name";
                    string qty = "Qty";
                    string price = "Price";
                    string subTotal = "Sub Total";
                    StringFormat sf = new StringFormat();
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Alignment = StringAlignment.Near;

                    //Title row
                    int val1 = (int)e.Graphics.MeasureString(pCtn, font, 60, StringFormat.GenericTypographic).Height + 2;
                    int val2 = (int)e.Graphics.MeasureString(qty, font, 35, StringFormat.GenericTypographic).Height + 2;
                    int val3 = (int)e.Graphics.MeasureString(price, font, 45, StringFormat.GenericTypographic).Height + 2;
                    int val4 = (int)e.Graphics.MeasureString(subTotal, font, 45, StringFormat.GenericTypographic).Height + 2;
                    int[] maxHeight = new int[] { val1, val2, val3, val4 };



                    // Header cells are 60, 35 and 50 wide, with the last cell filling to 185: 185
                    // − 145 = 40. Their height is the tallest measured label plus 2.
                    RectangleF rf = new RectangleF(0, YPos, 60, maxHeight.Max());
                    g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                    g.DrawRectangle(Pens.Black, Rectangle.Round(rf));

                    RectangleF rf1 = new RectangleF(rf.Width, YPos, 35, maxHeight.Max());
                    g.DrawString(qty, font, Brushes.Blue, rf1, sf);
                    g.DrawRectangle(Pens.Black, Rectangle.Round(rf1));
                    RectangleF rf2 = new RectangleF(rf.Width + rf1.Width, YPos, 50, maxHeight.Max());
                    g.DrawString(price, font, Brushes.Blue, rf2, sf);
                    g.DrawRectangle(Pens.Black, Rectangle.Round(rf2));
                    RectangleF rf3 = new RectangleF(rf.Width + rf1.Width + rf2.Width, YPos, 185 - (rf.Width + rf1.Width + rf2.Width), maxHeight.Max());
                    g.DrawString(subTotal, font, Brushes.Blue, rf3, sf);
                    g.DrawRectangle(Pens.Black, Rectangle.Round(rf3));





                    YPos += (int)rf1.Height;
                }
                foreach (var dfl in itemsList)
                {
                    using (Font font = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                    {
                        string pCtn = dfl.ProductName;
                        string qty = dfl.Quantity.ToString();
                        string price = dfl.PricePerUnit.ToString();
                        string subTotal = dfl.TotalPrice.ToString();


                        StringFormat sf = new StringFormat();
                        sf.LineAlignment = StringAlignment.Center;
                        sf.Alignment = StringAlignment.Near;

                        // Row height comes from the name measured at 180 and the three figures at
                        // 35, 45 and 45, plus 2. Both the name row and the figures row use it.
                        int val1 = (int)e.Graphics.MeasureString(pCtn, font, 180, StringFormat.GenericTypographic).Height + 2;
                        int val2 = (int)e.Graphics.MeasureString(qty, font, 35, StringFormat.GenericTypographic).Height + 2;
                        int val3 = (int)e.Graphics.MeasureString(price, font, 45, StringFormat.GenericTypographic).Height + 2;
                        int val4 = (int)e.Graphics.MeasureString(subTotal, font, 45, StringFormat.GenericTypographic).Height + 2;
                        int[] maxHeight = new int[] { val1, val2, val3, val4 };

                        // The name row spans 185, and YPos moves down by its height before the
                        // figures row.
                        RectangleF rf = new RectangleF(0, YPos, 185, maxHeight.Max());
                        g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                        g.DrawRectangle(Pens.Black, Rectangle.Round(rf));
                        YPos += (int)rf.Height;
                        // Figures row: a blank 60-wide first cell, then Qty 35 and Price 45, with
                        // Sub Total filling the rest, 185 − 140 = 45.
                        rf = new RectangleF(0, YPos, 60, maxHeight.Max());
                        g.DrawString(" ", font, Brushes.Blue, rf, sf);
                        g.DrawRectangle(Pens.Black, Rectangle.Round(rf));
                        RectangleF rf1 = new RectangleF(rf.Width, YPos, 35, maxHeight.Max());
                        g.DrawString(qty, font, Brushes.Blue, rf1, sf);
                        g.DrawRectangle(Pens.Black, Rectangle.Round(rf1));
                        RectangleF rf2 = new RectangleF(rf.Width + rf1.Width, YPos, 45, maxHeight.Max());
                        g.DrawString(price, font, Brushes.Blue, rf2, sf);
                        g.DrawRectangle(Pens.Black, Rectangle.Round(rf2));
                        RectangleF rf3 = new RectangleF(rf.Width + rf1.Width + rf2.Width, YPos, 185 - (rf.Width + rf1.Width + rf2.Width), maxHeight.Max());
                        g.DrawString(subTotal, font, Brushes.Blue, rf3, sf);
                        g.DrawRectangle(Pens.Black, Rectangle.Round(rf3));
                        YPos += (int)rf1.Height;
                    }
                }
                YPos += 5;


                using (Font font = new Font("", 10, FontStyle.Regular, GraphicsUnit.Point))
                {
                    string pCtn = "Gross Amount : " + Math.Round(grossAmountOfParams + rpmList.Sum(x => x.AmountValue), 2).ToString();
                    StringFormat sf = new StringFormat();
                    sf.Alignment = StringAlignment.Near;

                    RectangleF rf = new RectangleF(0, YPos, 189, (int)e.Graphics.MeasureString(pCtn, font, 180, StringFormat.GenericTypographic).Height);
                    g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                    g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                    YPos += (int)rf.Height + 3;
                }
                using (Font font = new Font("", 10, FontStyle.Regular, GraphicsUnit.Point))
                {
                    string pCtn = "Net Amount : " + netAmountOfParams.ToString();
                    StringFormat sf = new StringFormat();
                    sf.Alignment = StringAlignment.Near;
                    RectangleF rf = new RectangleF(0, YPos, 189, (int)e.Graphics.MeasureString(pCtn, font, 180, StringFormat.GenericTypographic).Height);
                    g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                    g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                    YPos += (int)rf.Height + 3;
                }
                using (Font font = new Font("", 10, FontStyle.Regular, GraphicsUnit.Point))
                {
                    string pCtn = "Tax Amount : " + taxTotalAmount.ToString();
                    StringFormat sf = new StringFormat();
                    sf.Alignment = StringAlignment.Near;
                    RectangleF rf = new RectangleF(0, YPos, 189, (int)e.Graphics.MeasureString(pCtn, font, 180, StringFormat.GenericTypographic).Height);
                    g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                    g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                    YPos += (int)rf.Height + 3;
                }
                YPos += 10;
            }



            using (Font font = new Font("", 12, FontStyle.Bold, GraphicsUnit.Point))
            {
                string pCtn = "Full Report Details";
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                RectangleF rf = new RectangleF(0, YPos, 188, (int)e.Graphics.MeasureString(pCtn, font, 180, StringFormat.GenericTypographic).Height);
                g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                YPos += (int)rf.Height + 5;
            }


            foreach (var dfl in otList)
            {
                using (Font font = new Font("", 10, FontStyle.Bold, GraphicsUnit.Point))
                {
                    string pCtn = "Total " + dfl.FullName + " Orders : " + dfl.OrderTypesCount;
                    StringFormat sf = new StringFormat();
                    sf.Alignment = StringAlignment.Near;
                    RectangleF rf = new RectangleF(0, YPos, 185, (int)e.Graphics.MeasureString(pCtn, font, 180, StringFormat.GenericTypographic).Height);
                    g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                    g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                    YPos += (int)rf.Height + 5;
                }
            }
            using (Font font = new Font("", 9, FontStyle.Regular, GraphicsUnit.Point))
            {
                // Label and value go on separate rows: the value sits 1 unit below the label, then
                // 5 units separate it from the next total.
                string pCtn = "Total Gross Amount : ";
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Near;
                RectangleF rf = new RectangleF(0, YPos, 190, (int)e.Graphics.MeasureString(pCtn, font, 190, StringFormat.GenericTypographic).Height);
                g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                YPos += (int)rf.Height + 1;
                // Gross value: sold line total plus returned amounts, rounded to 2 places.
                pCtn = Math.Round(grossAmountOfParams + rpmList.Sum(x => x.AmountValue), 2).ToString();
                rf = new RectangleF(0, YPos, 185, (int)e.Graphics.MeasureString(pCtn, font, 180, StringFormat.GenericTypographic).Height);
                g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                YPos += (int)rf.Height + 5;
            }
            using (Font font = new Font("", 9, FontStyle.Regular, GraphicsUnit.Point))
            {
                string pCtn = "Total Discount Amount : ";
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Near;
                RectangleF rf = new RectangleF(0, YPos, 185, (int)e.Graphics.MeasureString(pCtn, font, 180, StringFormat.GenericTypographic).Height);
                g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                YPos += (int)rf.Height + 1;
                // Discount value: a literal minus placed before the rounded dpmList sum.
                pCtn = "-" + Math.Round(dpmList.Sum(x => x.AmountValue), 2).ToString();
                rf = new RectangleF(0, YPos, 185, (int)e.Graphics.MeasureString(pCtn, font, 180, StringFormat.GenericTypographic).Height);
                g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                YPos += (int)rf.Height + 5;
            }
            using (Font font = new Font("", 9, FontStyle.Regular, GraphicsUnit.Point))
            {
                string pCtn = "Total Returned Amount : ";
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Near;
                RectangleF rf = new RectangleF(0, YPos, 185, (int)e.Graphics.MeasureString(pCtn, font, 180, StringFormat.GenericTypographic).Height);
                g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                YPos += (int)rf.Height + 1;
                pCtn = "-" + Math.Round(rpmList.Sum(x => x.AmountValue), 2).ToString();
                rf = new RectangleF(0, YPos, 185, (int)e.Graphics.MeasureString(pCtn, font, 180, StringFormat.GenericTypographic).Height);
                g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                YPos += (int)rf.Height + 5;
            }
            using (Font font = new Font("", 9, FontStyle.Regular, GraphicsUnit.Point))
            {
                string pCtn = "Total Free Orders Amount : ";
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Near;
                RectangleF rf = new RectangleF(0, YPos, 185, (int)e.Graphics.MeasureString(pCtn, font, 180, StringFormat.GenericTypographic).Height);
                g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                YPos += (int)rf.Height + 1;
                pCtn = "-" + Math.Round(fpmList.Sum(x => x.AmountValue), 2).ToString();
                rf = new RectangleF(0, YPos, 185, (int)e.Graphics.MeasureString(pCtn, font, 180, StringFormat.GenericTypographic).Height);
                g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                YPos += (int)rf.Height + 5;
            }
            g.DrawLine(Pens.Black, 0, YPos, 283, YPos + 2);
            YPos += 5;
            using (Font font = new Font("", 9, FontStyle.Regular, GraphicsUnit.Point))
            {
                string pCtn = "Total Net Amount : ";
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Near;
                RectangleF rf = new RectangleF(0, YPos, 188, (int)e.Graphics.MeasureString(pCtn, font, 180, StringFormat.GenericTypographic).Height);
                g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                YPos += (int)rf.Height + 1;
                // Net value: the rounded sum of pmList.
                pCtn = Math.Round(pmList.Sum(x => x.AmountValue), 2).ToString();
                rf = new RectangleF(0, YPos, 188, (int)e.Graphics.MeasureString(pCtn, font, 180, StringFormat.GenericTypographic).Height);
                g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                YPos += (int)rf.Height + 5;
            }

            string dcihpm = new PaymentMethodsM().GetDefaultCashInHandMethod();
            foreach (var dfl in pmList)
            {
                if (!dfl.ID.Equals(dcihpm))
                {
                    using (Font font = new Font("", 9, FontStyle.Regular, GraphicsUnit.Point))
                    {
                        string pCtn = "Total " + dfl.FullName + " Amount : ";
                        StringFormat sf = new StringFormat();
                        sf.Alignment = StringAlignment.Near;
                        RectangleF rf = new RectangleF(0, YPos, 185, (int)e.Graphics.MeasureString(pCtn, font, 180, StringFormat.GenericTypographic).Height);
                        g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                        g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                        YPos += (int)rf.Height + 1;
                        // The per-method amount, rounded to 2 places, on its own row.
                        pCtn = Math.Round(dfl.AmountValue, 2).ToString();
                        rf = new RectangleF(0, YPos, 185, (int)e.Graphics.MeasureString(pCtn, font, 180, StringFormat.GenericTypographic).Height);
                        g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                        g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                        YPos += (int)rf.Height + 5;
                    }
                }
            }
            g.DrawLine(Pens.Black, 0, YPos, 190, YPos + 2);
            YPos += 5;

            if (!string.IsNullOrEmpty(dcihpm) && dcihpm.Length > 0)
            {
                using (Font font = new Font("", 9, FontStyle.Regular, GraphicsUnit.Point))
                {
                    string pCtn = "Total Cash in Hand/Drawer : ";
                    StringFormat sf = new StringFormat();
                    sf.Alignment = StringAlignment.Near;
                    RectangleF rf = new RectangleF(0, YPos, 188, (int)e.Graphics.MeasureString(pCtn, font, 180, StringFormat.GenericTypographic).Height);
                    g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                    g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                    // The value row follows directly below the label, without the 1-unit gap the
                    // other totals use.
                    YPos += (int)rf.Height;
                    // Unrounded drawer amount, or 0 when the cash method has no pmList entry.
                    pCtn = (pmList.Where(x => x.ID.Equals(dcihpm)).FirstOrDefault() == null ? 0 : pmList.Where(x => x.ID.Equals(dcihpm)).FirstOrDefault().AmountValue).ToString();
                    rf = new RectangleF(0, YPos, 188, (int)e.Graphics.MeasureString(pCtn, font, 180, StringFormat.GenericTypographic).Height);
                    g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
                    g.DrawRectangle(Pens.White, Rectangle.Round(rf));
                    YPos += (int)rf.Height + 5;
                }
            }

            // Closing rule drawn as text in a fixed 188 × 50 box. It is the last thing drawn, so
            // YPos is not advanced after it.
            using (Font font = new Font("", 9, FontStyle.Regular, GraphicsUnit.Point))
            {
                string pCtn = " ========================";
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Near;
                RectangleF rf = new RectangleF(0, YPos, 188, 50);
                g.DrawString(pCtn, font, Brushes.Blue, rf, sf);
            }

        }
        #endregion
    }
}
