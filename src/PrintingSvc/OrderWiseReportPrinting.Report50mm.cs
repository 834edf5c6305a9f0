/*
 * Builds the row-by-row layout of an order-wise sale report as a list of PrintingSchema rows and
 * stores it in the class's psList field. A header comes first: premise image, address, phone,
 * title, an optional filter line, the date range and the print time. Then each order in orderList
 * gets a block of label/value rows, a product table and its totals. While walking the orders, the
 * method adds into class fields: gross and tax totals, per-payment-method lists for net,
 * discounted, free and returned amounts, and per-order-type counts. The closing summary rows read
 * those accumulators, so they must come after the order loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.IO;
using System.Drawing;
using POS.Model;
using System.Windows.Media.Imaging;
using System.Printing;
using System.Windows.Controls;
using System.Management;
using Xceed.Wpf.Toolkit;

namespace POS.PrintingSvc
{
    public partial class OrderWiseReportPrinting
    {
        /// <summary>
        /// Each PrintingSchema is one printed row. It holds font settings, the itemSA and itemLA
        /// alignments, optional top and bottom padding, and a list of PrintingItems cells. Each
        /// cell carries a type ("img", "txt" or "line"), data, x position, width and border pen.
        /// The tPS and tPI variables are reused for every row, with a fresh object assigned before
        /// each one is filled. Running totals and payment-method lists are added to with += and Add
        /// and are never cleared here, so the printed totals include whatever those fields already
        /// held when the method was called.
        /// </summary>
        private void PopulateItemsToBePrint50MM()
        {
            // Rows are collected in print order in this local list. It is only assigned to the
            // psList field on the last line, so an exception partway through leaves that field as
            // it was.
            List<PrintingSchema> psList = new List<PrintingSchema>();

            // The first row holds only the premise image, with itemSA set to Center and no font
            // settings, because it contains no text.
            PrintingSchema tPS = new PrintingSchema();
            tPS.itemSA = System.Drawing.StringAlignment.Center;
            tPS.printingItems = new List<PrintingItems>();
            PrintingItems tPI = new PrintingItems();
            // The logged-in employee ID is read from the WPF Application.Current.Properties bag by
            // string conversion. A missing entry fails at ToString and a non-numeric one fails in
            // Convert.ToInt32. The employee's PremisesId then selects which premise supplies the
            // logo, address and phone for the header.
            int loggedinUserID = Convert.ToInt32(Application.Current.Properties["EmployeeId"].ToString());
            Contact loggedinEmp = new ContactsM().SelectSingleContact(loggedinUserID);
            Premise premise = new PremisesM().SelectSingleRecord(Convert.ToInt32(loggedinEmp.PremisesId));
            // The premise image is re-encoded as BMP into a memory stream so that
            // System.Drawing.Image.FromStream can load it, because the cell data is a
            // System.Drawing image rather than a WPF bitmap. GDI+ needs a source stream to stay
            // open for the whole life of an Image loaded from it, so disposing this stream before
            // printing would break the image.
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            var encoder = new BmpBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(premise.PImage));
            encoder.Save(stream);
            tPI.itemDataType = "img";
            tPI.itemData = System.Drawing.Image.FromStream(stream);
            // The image cell is 165 wide and 69 high. That is narrower than the 188 width used by
            // every full-row text cell below.
            tPI.itemWidth = 165;
            tPI.itemHeight = 69 * 1;
            tPS.printingItems.Add(tPI);
            psList.Add(tPS);

            // Address and city are joined by a single space. This row uses the largest header
            // font, 11 pt bold; the following header rows drop to 10 pt and the print-time row to
            // 8 pt.
            tPS = new PrintingSchema();
            tPS.isUseFont = true;
            tPS.fontName = "";
            tPS.fontSize = 11;
            tPS.fontStyle = System.Drawing.FontStyle.Bold;
            tPS.fontSizeUnit = System.Drawing.GraphicsUnit.Point;
            tPS.itemSA = System.Drawing.StringAlignment.Center;
            tPS.itemLA = System.Drawing.StringAlignment.Center;
            tPS.printingItems = new List<PrintingItems>();
            tPI = new PrintingItems();
            tPI.itemDataType = "txt";
            // A null Address or City adds nothing to the text, but the joining space is still
            // printed.
            tPI.itemData = premise.Address + " " + premise.City;
            tPI.itemWidth = 188;
            tPI.itemHeight = 69 * 1;
            tPS.printingItems.Add(tPI);
            psList.Add(tPS);

            tPS = new PrintingSchema();
            tPS.isUseFont = true;
            tPS.fontName = "";
            tPS.fontSize = 10;
            tPS.fontStyle = System.Drawing.FontStyle.Bold;
            tPS.fontSizeUnit = System.Drawing.GraphicsUnit.Point;
            tPS.itemSA = System.Drawing.StringAlignment.Center;
            tPS.itemLA = System.Drawing.StringAlignment.Center;
            tPS.printingItems = new List<PrintingItems>();
            tPI = new PrintingItems();
            tPI.itemDataType = "txt";
            // The phone row sets itemXPosition to 0 explicitly. Together with the 188 width, this
            // puts it across the full row like the other centred header lines.
            tPI.itemData = premise.Phone;
            tPI.itemXPosition = 0;
            tPI.itemWidth = 188;
            tPI.itemHeight = 69 * 1;
            tPS.printingItems.Add(tPI);
            psList.Add(tPS);

            tPS = new PrintingSchema();
            tPS.isUseFont = true;
            tPS.fontName = "";
            tPS.fontSize = 10;
            tPS.fontStyle = System.Drawing.FontStyle.Bold;
            tPS.fontSizeUnit = System.Drawing.GraphicsUnit.Point;
            tPS.itemSA = System.Drawing.StringAlignment.Center;
            tPS.itemLA = System.Drawing.StringAlignment.Center;
            tPS.printingItems = new List<PrintingItems>();
            tPI = new PrintingItems();
            tPI.itemDataType = "txt";
            // Title text is built by concatenation. With reportType R and additional parameter P
            // it reads "R P Order Wise Sale Report". A null or empty parameter drops both the
            // parameter and its leading space, giving "R Order Wise Sale Report".
            tPI.itemData = reportType + (string.IsNullOrEmpty(reportTypeAdditionalParam) ? "" : " " + reportTypeAdditionalParam) + " Order Wise Sale Report";
            tPI.itemXPosition = 0;
            tPI.itemWidth = 188;
            tPI.itemHeight = 69 * 1;
            tPS.printingItems.Add(tPI);
            psList.Add(tPS);


            // This filter row is printed as "name : value" only when both the key name and the key
            // value are non-empty. A name without a value, or a value without a name, prints no
            // row at all.
            if (!string.IsNullOrEmpty(reportTypeAdditionalParamKeyName) && !string.IsNullOrEmpty(reportTypeAdditionalParamKeyValue))
            {
                tPS = new PrintingSchema();
                tPS.isUseFont = true;
                tPS.fontName = "";
                tPS.fontSize = 10;
                tPS.fontStyle = System.Drawing.FontStyle.Bold;
                tPS.fontSizeUnit = System.Drawing.GraphicsUnit.Point;
                tPS.itemSA = System.Drawing.StringAlignment.Center;
                tPS.itemLA = System.Drawing.StringAlignment.Center;
                tPS.printingItems = new List<PrintingItems>();
                tPI = new PrintingItems();
                tPI.itemDataType = "txt";
                tPI.itemData = reportTypeAdditionalParamKeyName + " : " + reportTypeAdditionalParamKeyValue;
                tPI.itemXPosition = 0;
                tPI.itemWidth = 188;
                tPI.itemHeight = 69 * 1;
                tPS.printingItems.Add(tPI);
                psList.Add(tPS);
            }

            tPS = new PrintingSchema();
            tPS.isUseFont = true;
            tPS.fontName = "";
            tPS.fontSize = 10;
            tPS.fontStyle = System.Drawing.FontStyle.Bold;
            tPS.fontSizeUnit = System.Drawing.GraphicsUnit.Point;
            tPS.itemSA = System.Drawing.StringAlignment.Center;
            tPS.itemLA = System.Drawing.StringAlignment.Center;
            tPS.printingItems = new List<PrintingItems>();
            tPI = new PrintingItems();
            tPI.itemDataType = "txt";
            // The two report dates are inserted with their own string conversion, so the printed
            // format depends on their type and on the current culture.
            tPI.itemData = "From " + reportFromDate + " To " + reportToDate;
            tPI.itemXPosition = 0;
            tPI.itemWidth = 188;
            tPI.itemHeight = 69 * 1;
            tPS.printingItems.Add(tPI);
            psList.Add(tPS);

            tPS = new PrintingSchema();
            tPS.isUseFont = true;
            tPS.fontName = "";
            tPS.fontSize = 8;
            tPS.fontStyle = System.Drawing.FontStyle.Bold;
            tPS.fontSizeUnit = System.Drawing.GraphicsUnit.Point;
            tPS.itemSA = System.Drawing.StringAlignment.Center;
            tPS.itemLA = System.Drawing.StringAlignment.Center;
            tPS.printingItems = new List<PrintingItems>();
            tPI = new PrintingItems();
            tPI.itemDataType = "txt";
            // The stamp is taken from the local clock when this layout is built, not when the
            // printer receives it.
            tPI.itemData = "Print Date & Time : " + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss tt");
            tPI.itemXPosition = 0;
            tPI.itemWidth = 188;
            tPI.itemHeight = 69 * 1;
            tPS.printingItems.Add(tPI);
            psList.Add(tPS);

            // Each order produces its own block and also feeds the report-wide accumulators.
            // OrderTotal, taxAmount and discAmount restart at zero for every order.
            // grossAmountOfParams, taxTotalAmount and the payment-method and order-type lists keep
            // growing across orders.
            foreach (POSSaleOrder order in orderList)
            {
                double OrderTotal = 0;

                // Each label/value row has a label cell from x 0 to 80 and a value cell from 80 to
                // 188, so the six rows that follow line up as a two-column table. Their itemSA is
                // Near and their itemLA is Far, unlike the centred header rows.
                tPS = new PrintingSchema();
                tPS.isUseFont = true;
                tPS.fontName = "";
                tPS.fontSize = 7;
                tPS.fontStyle = System.Drawing.FontStyle.Bold;
                tPS.fontSizeUnit = System.Drawing.GraphicsUnit.Point;
                tPS.itemSA = System.Drawing.StringAlignment.Near;
                tPS.itemLA = System.Drawing.StringAlignment.Far;
                tPS.printingItems = new List<PrintingItems>();
                tPI = new PrintingItems();
                tPI.itemDataType = "txt";
                tPI.itemData = " Order Type ";
                tPI.itemXPosition = 0;
                tPI.itemWidth = 80;
                // Blue border pens outline every cell of the order block and the product table.
                // The later free-standing total rows switch to white pens.
                tPI.itemBorder = System.Drawing.Pens.Blue;
                tPS.printingItems.Add(tPI);
                tPI = new PrintingItems();
                tPI.itemDataType = "txt";
                tPI.itemData = order.OrderTypeName;
                tPI.itemXPosition = 80;
                tPI.itemWidth = 108;
                tPI.itemBorder = System.Drawing.Pens.Blue;
                tPS.printingItems.Add(tPI);
                psList.Add(tPS);

                tPS = new PrintingSchema();
                tPS.isUseFont = true;
                tPS.fontName = "";
                tPS.fontSize = 7;
                tPS.fontStyle = System.Drawing.FontStyle.Bold;
                tPS.fontSizeUnit = System.Drawing.GraphicsUnit.Point;
                tPS.itemSA = System.Drawing.StringAlignment.Near;
                tPS.itemLA = System.Drawing.StringAlignment.Far;
                tPS.printingItems = new List<PrintingItems>();
                tPI = new PrintingItems();
                tPI.itemDataType = "txt";
                tPI.itemData = " Cashier ";
                tPI.itemXPosition = 0;
                tPI.itemWidth = 80;
                tPI.itemBorder = System.Drawing.Pens.Blue;
                tPS.printingItems.Add(tPI);
                tPI = new PrintingItems();
                tPI.itemDataType = "txt";
                tPI.itemData = order.EmployeeFullName;
                tPI.itemXPosition = 80;
                tPI.itemWidth = 108;
                tPI.itemBorder = System.Drawing.Pens.Blue;
                tPS.printingItems.Add(tPI);
                psList.Add(tPS);

                tPS = new PrintingSchema();
                tPS.isUseFont = true;
                tPS.fontName = "";
                tPS.fontSize = 7;
                tPS.fontStyle = System.Drawing.FontStyle.Bold;
                tPS.fontSizeUnit = System.Drawing.GraphicsUnit.Point;
                tPS.itemSA = System.Drawing.StringAlignment.Near;
                tPS.itemLA = System.Drawing.StringAlignment.Far;
                tPS.printingItems = new List<PrintingItems>();
                tPI = new PrintingItems();
                tPI.itemDataType = "txt";
                tPI.itemData = " Payment Method Type ";
                tPI.itemXPosition = 0;
                tPI.itemWidth = 80;
                tPI.itemBorder = System.Drawing.Pens.Blue;
                tPS.printingItems.Add(tPI);
                tPI = new PrintingItems();
                tPI.itemDataType = "txt";
                // The text is the primary method name, then a space, then "+ " and the secondary
                // name when one is present. With primary "Cash" and secondary "Card" this prints
                // "Cash + Card". With no secondary it prints "Cash" followed by a trailing space.
                tPI.itemData = order.PrimaryPaymentMethodName + " " +
                    ((!string.IsNullOrEmpty(order.SecondaryPaymentMethodName) && order.SecondaryPaymentMethodName.Length > 0) ? "+ " + order.SecondaryPaymentMethodName : "");
                tPI.itemXPosition = 80;
                tPI.itemWidth = 108;
                tPI.itemBorder = System.Drawing.Pens.Blue;
                tPS.printingItems.Add(tPI);
                psList.Add(tPS);

                tPS = new PrintingSchema();
                tPS.isUseFont = true;
                tPS.fontName = "";
                tPS.fontSize = 7;
                tPS.fontStyle = System.Drawing.FontStyle.Bold;
                tPS.fontSizeUnit = System.Drawing.GraphicsUnit.Point;
                tPS.itemSA = System.Drawing.StringAlignment.Near;
                tPS.itemLA = System.Drawing.StringAlignment.Far;
                tPS.printingItems = new List<PrintingItems>();
                tPI = new PrintingItems();
                tPI.itemDataType = "txt";
                tPI.itemData = " Invoice Type ";
                tPI.itemXPosition = 0;
                tPI.itemWidth = 80;
                tPI.itemBorder = System.Drawing.Pens.Blue;
                tPS.printingItems.Add(tPI);
                tPI = new PrintingItems();
                tPI.itemDataType = "txt";
                // The invoice type is chosen by a nested conditional. isSold 1 with an
                // AmountAfterOrderAdjustment of 0 prints as a sale, and isSold 1 with any non-zero
                // adjustment prints as an adjusted sale. Every other isSold value, not only 0,
                // prints as a returned sale invoice.
                tPI.itemData = order.isSold == 1 && order.AmountAfterOrderAdjustment == 0 ? "Sale Invoice" : order.isSold == 1 && order.AmountAfterOrderAdjustment != 0 ? "Adjusted Sale Invoice" : "Returned Sale Invoice";
                tPI.itemXPosition = 80;
                tPI.itemWidth = 108;
                tPI.itemBorder = System.Drawing.Pens.Blue;
                tPS.printingItems.Add(tPI);
                psList.Add(tPS);

                tPS = new PrintingSchema();
                tPS.isUseFont = true;
                tPS.fontName = "";
                tPS.fontSize = 7;
                tPS.fontStyle = System.Drawing.FontStyle.Bold;
                tPS.fontSizeUnit = System.Drawing.GraphicsUnit.Point;
                tPS.itemSA = System.Drawing.StringAlignment.Near;
                tPS.itemLA = System.Drawing.StringAlignment.Far;
                tPS.printingItems = new List<PrintingItems>();
                tPI = new PrintingItems();
                tPI.itemDataType = "txt";
                tPI.itemData = " Order # ";
                tPI.itemXPosition = 0;
                tPI.itemWidth = 80;
                tPI.itemBorder = System.Drawing.Pens.Blue;
                tPS.printingItems.Add(tPI);
                tPI = new PrintingItems();
                tPI.itemDataType = "txt";
                tPI.itemData = order.OrderNum;
                tPI.itemXPosition = 80;
                tPI.itemWidth = 108;
                // Among the label/value rows, only the order-number cell sets itemInnerWidth: 98,
                // against a cell width of 108.
                tPI.itemInnerWidth = 98;
                tPI.itemBorder = System.Drawing.Pens.Blue;
                tPS.printingItems.Add(tPI);
                psList.Add(tPS);

                tPS = new PrintingSchema();
                tPS.isUseFont = true;
                tPS.fontName = "";
                tPS.fontSize = 7;
                tPS.fontStyle = System.Drawing.FontStyle.Bold;
                tPS.fontSizeUnit = System.Drawing.GraphicsUnit.Point;
                tPS.itemSA = System.Drawing.StringAlignment.Near;
                tPS.itemLA = System.Drawing.StringAlignment.Far;
                tPS.printingItems = new List<PrintingItems>();
                tPI = new PrintingItems();
                tPI.itemDataType = "txt";
                tPI.itemData = " Date & Time ";
                tPI.itemXPosition = 0;
                tPI.itemWidth = 80;
                tPI.itemBorder = System.Drawing.Pens.Blue;
                tPS.printingItems.Add(tPI);
                tPI = new PrintingItems();
                tPI.itemDataType = "txt";
                // Date and time come from separate order values, joined by an ampersand with three
                // spaces on each side.
                tPI.itemData = order._Date + "   &   " + order._Time;
                tPI.itemXPosition = 80;
                tPI.itemWidth = 108;
                tPI.itemBorder = System.Drawing.Pens.Blue;
                tPS.printingItems.Add(tPI);
                psList.Add(tPS);

                // Table header columns are Product Name at x 0 (width 59), Qty at 59 (width 35),
                // Price at 94 (width 45) and Sub Total at 139, whose width is 188 - 60 - 35 - 45 +
                // 1 = 49. The last column therefore ends at 139 + 49 = 188. The product rows below
                // repeat these exact offsets and widths, so changing a column means changing both
                // the header and the product row.
                tPS = new PrintingSchema();
                tPS.isUseFont = true;
                tPS.fontName = "";
                tPS.fontSize = 7;
                tPS.fontStyle = System.Drawing.FontStyle.Bold;
                tPS.fontSizeUnit = System.Drawing.GraphicsUnit.Point;
                tPS.itemSA = System.Drawing.StringAlignment.Near;
                tPS.itemLA = System.Drawing.StringAlignment.Center;
                tPS.printingItems = new List<PrintingItems>();
                tPI = new PrintingItems();
                tPI.itemDataType = "txt";
                tPI.itemData = "Product Name";
                tPI.itemWidth = 60 - 1;
                tPI.itemBorder = System.Drawing.Pens.Blue;
                tPS.printingItems.Add(tPI);
                tPI = new PrintingItems();
                tPI.itemDataType = "txt";
                tPI.itemData = "Qty";
                tPI.itemWidth = 35;
                tPI.itemXPosition = 60 - 1;
                tPI.itemBorder = System.Drawing.Pens.Blue;
                tPS.printingItems.Add(tPI);
                tPI = new PrintingItems();
                tPI.itemDataType = "txt";
                tPI.itemData = "Price";
                tPI.itemWidth = 45;
                tPI.itemXPosition = 60 + 35 - 1;
                tPI.itemBorder = System.Drawing.Pens.Blue;
                tPS.printingItems.Add(tPI);
                tPI = new PrintingItems();
                tPI.itemDataType = "txt";
                tPI.itemData = "Sub Total";
                tPI.itemWidth = 188 - 60 - 35 - 45 + 1;
                tPI.itemXPosition = 60 + 35 + 45 - 1;
                tPI.itemBorder = System.Drawing.Pens.Blue;
                tPS.printingItems.Add(tPI);
                psList.Add(tPS);

                // These per-order tax and discount sums are printed in this order's footer.
                // taxAmount receives the same TaxAmount values that are also added to the
                // report-wide taxTotalAmount.
                double taxAmount = 0;
                double discAmount = 0;
                // Each product prints two rows: a full-width row with its name, then a four-column
                // row. An empty ProductsList prints the table header with no product rows and a
                // subtotal of 0.
                foreach (PosSaleOrderProducts product in order.ProductsList)
                {
                    tPS = new PrintingSchema();
                    tPS.isUseFont = true;
                    tPS.fontName = "";
                    tPS.fontSize = 7;
                    tPS.fontStyle = System.Drawing.FontStyle.Regular;
                    tPS.fontSizeUnit = System.Drawing.GraphicsUnit.Point;
                    tPS.itemSA = System.Drawing.StringAlignment.Near;
                    tPS.itemLA = System.Drawing.StringAlignment.Near;
                    tPS.printingItems = new List<PrintingItems>();
                    tPI = new PrintingItems();
                    tPI.itemDataType = "txt";
                    // When SaleNote has text, it is printed in parentheses on a second line under
                    // the product name. The cell's itemInnerWidth of 180 is 8 less than its 188
                    // width.
                    tPI.itemData = product.SaleNote.Length > 0 ? (product.ProductName + "\n(" + product.SaleNote + ")") : product.ProductName;
                    tPI.itemWidth = 188;
                    tPI.itemInnerWidth = 188 - 8;
                    tPI.itemBorder = System.Drawing.Pens.Blue;
                    tPS.printingItems.Add(tPI);
                    psList.Add(tPS);

                    tPS = new PrintingSchema();
                    tPS.isUseFont = true;
                    tPS.fontName = "";
                    tPS.fontSize = 7;
                    tPS.fontStyle = System.Drawing.FontStyle.Regular;
                    tPS.fontSizeUnit = System.Drawing.GraphicsUnit.Point;
                    tPS.itemSA = System.Drawing.StringAlignment.Near;
                    tPS.itemLA = System.Drawing.StringAlignment.Near;
                    tPS.printingItems = new List<PrintingItems>();
                    tPI = new PrintingItems();
                    tPI.itemDataType = "txt";
                    tPI.itemData = " ";
                    // The first cell of the numeric row holds only a space. This keeps the name
                    // column empty so the quantity, price and subtotal cells sit under their
                    // headers.
                    tPI.itemWidth = 60 - 1;
                    tPI.itemBorder = System.Drawing.Pens.Blue;
                    tPS.printingItems.Add(tPI);
                    tPI = new PrintingItems();
                    tPI.itemDataType = "txt";
                    tPI.itemData = product.Quantity.ToString();
                    tPI.itemWidth = 35;
                    tPI.itemXPosition = 60 - 1;
                    tPI.itemBorder = System.Drawing.Pens.Blue;
                    tPS.printingItems.Add(tPI);
                    tPI = new PrintingItems();
                    tPI.itemDataType = "txt";
                    tPI.itemData = product.PricePerUnit.ToString();
                    tPI.itemWidth = 45;
                    tPI.itemXPosition = 60 + 35 - 1;
                    tPI.itemBorder = System.Drawing.Pens.Blue;
                    tPS.printingItems.Add(tPI);
                    tPI = new PrintingItems();
                    tPI.itemDataType = "txt";
                    // The line total is quantity times unit price, plus TaxAmount only when
                    // isTaxIncludedInPrice is not true, rounded to 2 places for display. Example:
                    // 3 × 2.50 with 0.75 tax not included prints 8.25; with the tax included it
                    // prints 7.5.
                    tPI.itemData = Math.Round(((product.Quantity * product.PricePerUnit) + (product.isTaxIncludedInPrice == true ? 0 : product.TaxAmount)), 2).ToString();
                    tPI.itemWidth = 188 - 60 - 35 - 45 + 1;
                    tPI.itemXPosition = 60 + 35 + 45 - 1;
                    tPI.itemBorder = System.Drawing.Pens.Blue;
                    tPS.printingItems.Add(tPI);
                    psList.Add(tPS);

                    // The same unrounded line total is added to the order total and to the report
                    // gross, so rounding happens only when values are printed. Gross receives
                    // every product of every order, whatever its isSold value.
                    OrderTotal += ((product.Quantity * product.PricePerUnit) + (product.isTaxIncludedInPrice == true ? 0 : product.TaxAmount));
                    grossAmountOfParams += ((product.Quantity * product.PricePerUnit) + (product.isTaxIncludedInPrice == true ? 0 : product.TaxAmount));
                    // taxTotalAmount and taxAmount add TaxAmount whether or not it was included in
                    // the price.
                    taxTotalAmount += product.TaxAmount;
                    taxAmount += product.TaxAmount;
                    // discAmount is the sum of each product's DiscountAmount. The order's Discount
                    // percentage is printed beside it but plays no part in this sum.
                    discAmount += product.DiscountAmount;
                }
                // The footer row has two cells: the subtotal (sum of line totals) from x 0 to 110
                // and the tax cell from 110 to 188. The "\n" in each cell puts the amount under
                // its label. The tax percentage comes from order.TaxPercentage, while the tax
                // amount is the summed product TaxAmount.
                tPS = new PrintingSchema();
                tPS.isUseFont = true;
                tPS.fontName = "";
                tPS.fontSize = 8;
                tPS.fontStyle = System.Drawing.FontStyle.Bold;
                tPS.fontSizeUnit = System.Drawing.GraphicsUnit.Point;
                tPS.itemSA = System.Drawing.StringAlignment.Near;
                tPS.itemLA = System.Drawing.StringAlignment.Near;
                // Padding is set only on footer and summary rows. The order header and product
                // rows leave it at its defaults.
                tPS.itemYTopPadding = 1;
                tPS.printingItems = new List<PrintingItems>();
                tPI = new PrintingItems();
                tPI.itemDataType = "txt";
                tPI.itemData = "Subtotal Amount \n " + Math.Round(OrderTotal, 2).ToString();
                tPI.itemWidth = 110;
                tPI.itemBorder = System.Drawing.Pens.Blue;
                tPS.printingItems.Add(tPI);
                tPI = new PrintingItems();
                tPI.itemDataType = "txt";
                tPI.itemData = "Tax " + order.TaxPercentage.ToString() + "% \n " + Math.Round(taxAmount, 2).ToString();
                tPI.itemWidth = 78;
                tPI.itemXPosition = 110;
                tPI.itemBorder = System.Drawing.Pens.Blue;
                tPS.printingItems.Add(tPI);
                psList.Add(tPS);

                tPS = new PrintingSchema();
                tPS.isUseFont = true;
                tPS.fontName = "";
                tPS.fontSize = 9;
                tPS.fontStyle = System.Drawing.FontStyle.Bold;
                tPS.fontSizeUnit = System.Drawing.GraphicsUnit.Point;
                tPS.itemSA = System.Drawing.StringAlignment.Near;
                tPS.itemLA = System.Drawing.StringAlignment.Near;
                tPS.itemYTopPadding = 1;
                tPS.printingItems = new List<PrintingItems>();
                tPI = new PrintingItems();
                tPI.itemDataType = "txt";
                // Example: a Discount of 10 with product discounts summing to 4.5 prints "Discount
                // 10%  (-4.5)".
                tPI.itemData = "Discount " + order.Discount.ToString() + "%  (-" + Math.Round(discAmount, 2).ToString() + ")";
                tPI.itemWidth = 188;
                tPI.itemBorder = System.Drawing.Pens.Blue;
                tPS.printingItems.Add(tPI);
                psList.Add(tPS);

                // The final amount is OrderTotal less the product discounts, rounded to 2 places.
                // For example, OrderTotal 45 with discAmount 4.5 prints 40.5. Tax is not added
                // here because the line totals already carry any tax that was not included in the
                // price.
                double finalOrderAmount = Math.Round(OrderTotal - discAmount, 2);
                tPS = new PrintingSchema();
                tPS.isUseFont = true;
                tPS.fontName = "";
                tPS.fontSize = 9;
                tPS.fontStyle = System.Drawing.FontStyle.Bold;
                tPS.fontSizeUnit = System.Drawing.GraphicsUnit.Point;
                tPS.itemSA = System.Drawing.StringAlignment.Near;
                tPS.itemLA = System.Drawing.StringAlignment.Near;
                tPS.itemYTopPadding = 2;
                tPS.itemYBottomPadding = 1;
                tPS.printingItems = new List<PrintingItems>();
                tPI = new PrintingItems();
                tPI.itemDataType = "txt";
                tPI.itemData = "Total Amount : " + finalOrderAmount.ToString();
                tPI.itemWidth = 188;
                tPI.itemBorder = System.Drawing.Pens.White;
                tPS.printingItems.Add(tPI);
                psList.Add(tPS);

                tPS = new PrintingSchema();
                tPS.isUseFont = true;
                tPS.fontName = "";
                tPS.fontSize = 9;
                tPS.fontStyle = System.Drawing.FontStyle.Bold;
                tPS.fontSizeUnit = System.Drawing.GraphicsUnit.Point;
                tPS.itemSA = System.Drawing.StringAlignment.Near;
                tPS.itemLA = System.Drawing.StringAlignment.Near;
                tPS.itemYTopPadding = 1;
                tPS.itemYBottomPadding = 1;
                tPS.printingItems = new List<PrintingItems>();
                tPI = new PrintingItems();
                tPI.itemDataType = "txt";
                // Customer Paid is the raw sum of the amounts given through both methods, before
                // BalanceOfCustomer is taken off. The payment-method totals below subtract the
                // balance instead.
                tPI.itemData = "Customer Paid : " + (order.AmountGivenByCustomerViaFirstPM + order.AmountGivenByCustomerViaSecondPM).ToString();
                tPI.itemWidth = 188;
                tPI.itemBorder = System.Drawing.Pens.White;
                tPS.printingItems.Add(tPI);
                psList.Add(tPS);

                // Sale comments print as a separator row followed by the note. An order with no
                // sale comment prints neither row.
                if (!string.IsNullOrEmpty(order.SaleOrderComments) && order.SaleOrderComments.Length > 0)
                {
                    tPS = new PrintingSchema();
                    tPS.itemYTopPadding = 2;
                    tPS.itemYBottomPadding = 2;
                    tPS.printingItems = new List<PrintingItems>();
                    tPI = new PrintingItems();
                    // A "line" cell carries only a width and a border pen. Its row leaves
                    // isUseFont unset and has no text.
                    tPI.itemDataType = "line";
                    tPI.itemWidth = 188;
                    tPI.itemBorder = System.Drawing.Pens.Blue;
                    tPS.printingItems.Add(tPI);
                    psList.Add(tPS);

                    tPS = new PrintingSchema();
                    tPS.isUseFont = true;
                    tPS.fontName = "";
                    tPS.fontSize = 9;
                    tPS.fontStyle = System.Drawing.FontStyle.Bold;
                    tPS.fontSizeUnit = System.Drawing.GraphicsUnit.Point;
                    tPS.itemSA = System.Drawing.StringAlignment.Near;
                    tPS.itemLA = System.Drawing.StringAlignment.Near;
                    tPS.itemYTopPadding = 1;
                    tPS.itemYBottomPadding = 1;
                    tPS.printingItems = new List<PrintingItems>();
                    tPI = new PrintingItems();
                    tPI.itemDataType = "txt";
                    tPI.itemData = "Customer Notes (Sale): " + order.SaleOrderComments;
                    tPI.itemWidth = 188;
                    tPI.itemBorder = System.Drawing.Pens.White;
                    tPS.printingItems.Add(tPI);
                    psList.Add(tPS);
                }
                // Refund comments use the same separator-and-note pattern. An order with both
                // kinds of note prints the sale note first and the refund note second.
                if (!string.IsNullOrEmpty(order.RefundOrderComments) && order.RefundOrderComments.Length > 0)
                {
                    tPS = new PrintingSchema();
                    tPS.itemYTopPadding = 2;
                    tPS.itemYBottomPadding = 2;
                    tPS.printingItems = new List<PrintingItems>();
                    tPI = new PrintingItems();
                    tPI.itemDataType = "line";
                    tPI.itemWidth = 188;
                    tPI.itemBorder = System.Drawing.Pens.Blue;
                    tPS.printingItems.Add(tPI);
                    psList.Add(tPS);

                    tPS = new PrintingSchema();
                    tPS.isUseFont = true;
                    tPS.fontName = "";
                    tPS.fontSize = 9;
                    tPS.fontStyle = System.Drawing.FontStyle.Bold;
                    tPS.fontSizeUnit = System.Drawing.GraphicsUnit.Point;
                    tPS.itemSA = System.Drawing.StringAlignment.Near;
                    tPS.itemLA = System.Drawing.StringAlignment.Near;
                    tPS.itemYTopPadding = 1;
                    tPS.itemYBottomPadding = 1;
                    tPS.printingItems = new List<PrintingItems>();
                    tPI = new PrintingItems();
                    tPI.itemDataType = "txt";
                    tPI.itemData = "Customer Notes (Refund): " + order.RefundOrderComments;
                    tPI.itemWidth = 188;
                    tPI.itemBorder = System.Drawing.Pens.White;
                    tPS.printingItems.Add(tPI);
                    psList.Add(tPS);
                }

                // Only isSold 1 feeds pmList (net), dpmList (discount) and fpmList (free orders),
                // and only isSold 0 feeds rpmList (returned). An order with any other isSold value
                // adds to none of these lists. It still counts toward gross, tax and order types.
                if(order.isSold == 1)
                {
                    // Entries are keyed by the payment-method ID converted to a string. FindIndex
                    // either finds an entry to add to or a new one is appended, so this code never
                    // adds the same ID twice. There are three cases: first method only, second
                    // method only, or both. An order whose IDs fit none of them, such as both 0 or
                    // a negative ID, adds nothing. In the single-method case the credit is the
                    // amount given less BalanceOfCustomer; 50 given with a balance of 5 credits
                    // 45.
                    if(order.FirstPaymentMethodTypeID != 0 && order.FirstPaymentMethodTypeID > 0 && order.SecondPaymentMethodTypeID == 0)
                    {
                        int pmIndex = pmList.FindIndex(x => x.ID.Equals(order.FirstPaymentMethodTypeID.ToString()));
                        if (pmIndex > -1)
                        {
                            pmList[pmIndex].AmountValue += (order.AmountGivenByCustomerViaFirstPM - order.BalanceOfCustomer);
                        }
                        else
                        {
                            pmList.Add(new PaymentMethod()
                            {
                                ID = order.FirstPaymentMethodTypeID.ToString(),
                                FullName = order.PrimaryPaymentMethodName,
                                AmountValue = (order.AmountGivenByCustomerViaFirstPM - order.BalanceOfCustomer),
                            });
                        }
                    }
                    else if (order.SecondPaymentMethodTypeID != 0 && order.SecondPaymentMethodTypeID > 0 && order.FirstPaymentMethodTypeID == 0)
                    {
                        // Second-method-only orders are credited the same way, using the second
                        // amount and SecondaryPaymentMethodName for a new entry.
                        int pmIndex = pmList.FindIndex(x => x.ID.Equals(order.SecondPaymentMethodTypeID.ToString()));
                        if (pmIndex > -1)
                        {
                            pmList[pmIndex].AmountValue += (order.AmountGivenByCustomerViaSecondPM - order.BalanceOfCustomer);
                        }
                        else
                        {
                            pmList.Add(new PaymentMethod()
                            {
                                ID = order.SecondPaymentMethodTypeID.ToString(),
                                FullName = order.SecondaryPaymentMethodName,
                                AmountValue = (order.AmountGivenByCustomerViaSecondPM - order.BalanceOfCustomer),
                            });
                        }
                    }
                    else if (order.FirstPaymentMethodTypeID != 0 && order.FirstPaymentMethodTypeID > 0 && order.SecondPaymentMethodTypeID != 0 && order.SecondPaymentMethodTypeID > 0)
                    {
                        // For a split payment, each method is looked up and credited separately.
                        // When both IDs are equal, the same entry receives both parts.
                        int pmIndex = pmList.FindIndex(x => x.ID.Equals(order.FirstPaymentMethodTypeID.ToString()));
                        if (pmIndex > -1)
                        {
                            // In the two-method case this reduces to the first-method amount
                            // alone: (F + S + B) - (S + B) = F. With F = 30, S = 20 and B = 5, the
                            // first method is credited 30. The customer's balance is
                            // subtracted from the second method below.
                            double tempDef = ((order.AmountGivenByCustomerViaFirstPM + order.AmountGivenByCustomerViaSecondPM + order.BalanceOfCustomer) - (order.AmountGivenByCustomerViaSecondPM + order.BalanceOfCustomer));
                            pmList[pmIndex].AmountValue += tempDef;
                        }
                        else
                        {
                            double tempDef = ((order.AmountGivenByCustomerViaFirstPM + order.AmountGivenByCustomerViaSecondPM + order.BalanceOfCustomer) - (order.AmountGivenByCustomerViaSecondPM + order.BalanceOfCustomer));
                            pmList.Add(new PaymentMethod()
                            {
                                ID = order.FirstPaymentMethodTypeID.ToString(),
                                FullName = order.PrimaryPaymentMethodName,
                                AmountValue = tempDef,
                            });
                        }
                        // The list is searched again after the first method may have been
                        // appended. When both IDs match, the entry just created for the first
                        // method is found here.
                        pmIndex = pmList.FindIndex(x => x.ID.Equals(order.SecondPaymentMethodTypeID.ToString()));
                        if (pmIndex > -1)
                        {
                            // Reduces to the second-method amount less the balance: (F + S) -
                            // (F + B) = S - B. With F = 30, S = 20 and B = 5, the second method is
                            // credited 15, so the two methods get 45 together.
                            double tempDef = (order.AmountGivenByCustomerViaFirstPM + order.AmountGivenByCustomerViaSecondPM) - (order.AmountGivenByCustomerViaFirstPM  + order.BalanceOfCustomer);
                            pmList[pmIndex].AmountValue += tempDef;
                        }
                        else
                        {
                            double tempDef = (order.AmountGivenByCustomerViaFirstPM + order.AmountGivenByCustomerViaSecondPM) - (order.AmountGivenByCustomerViaFirstPM + order.BalanceOfCustomer);
                            pmList.Add(new PaymentMethod()
                            {
                                ID = order.SecondPaymentMethodTypeID.ToString(),
                                FullName = order.SecondaryPaymentMethodName,
                                AmountValue = tempDef,
                            });
                        }
                    }


                    // A Discount strictly between 0 and 100 goes into dpmList, and exactly 100
                    // goes into fpmList below. A Discount of 0, a negative one or one above 100
                    // goes into neither list.
                    if (order.Discount>0 && order.Discount < 100)
                    {
                        // discountOrdersTotalAmount adds OrderTotal less what was kept, which is
                        // both amounts given minus the balance. For example, OrderTotal 50 with 40
                        // given and a balance of 0 adds 10. This method adds to the field but does
                        // not print it.
                        discountOrdersTotalAmount += OrderTotal - (order.AmountGivenByCustomerViaFirstPM + order.AmountGivenByCustomerViaSecondPM - order.BalanceOfCustomer);
                        if (order.FirstPaymentMethodTypeID != 0 && order.FirstPaymentMethodTypeID > 0 && order.SecondPaymentMethodTypeID == 0)
                        {
                            int pmIndex = dpmList.FindIndex(x => x.ID.Equals(order.FirstPaymentMethodTypeID.ToString()));
                            if (pmIndex > -1)
                            {
                                // A single-method discount is that same difference, credited to
                                // the one method. OrderTotal 50 with 48 given through the first
                                // method and a balance of 3 gives 50 - (48 - 3) = 5.
                                dpmList[pmIndex].AmountValue += (OrderTotal - (order.AmountGivenByCustomerViaFirstPM - order.BalanceOfCustomer));
                            }
                            else
                            {
                                dpmList.Add(new PaymentMethod()
                                {
                                    ID = order.FirstPaymentMethodTypeID.ToString(),
                                    FullName = order.PrimaryPaymentMethodName,
                                    AmountValue = (OrderTotal - (order.AmountGivenByCustomerViaFirstPM - order.BalanceOfCustomer)),
                                });
                            }
                        }
                        else if (order.SecondPaymentMethodTypeID != 0 && order.SecondPaymentMethodTypeID > 0 && order.FirstPaymentMethodTypeID == 0)
                        {
                            int pmIndex = dpmList.FindIndex(x => x.ID.Equals(order.SecondPaymentMethodTypeID.ToString()));
                            if (pmIndex > -1)
                            {
                                dpmList[pmIndex].AmountValue += (OrderTotal - (order.AmountGivenByCustomerViaSecondPM - order.BalanceOfCustomer));
                            }
                            else
                            {
                                dpmList.Add(new PaymentMethod()
                                {
                                    ID = order.SecondPaymentMethodTypeID.ToString(),
                                    FullName = order.SecondaryPaymentMethodName,
                                    AmountValue = (OrderTotal - (order.AmountGivenByCustomerViaSecondPM - order.BalanceOfCustomer)),
                                });
                            }
                        }
                        else if (order.FirstPaymentMethodTypeID != 0 && order.FirstPaymentMethodTypeID > 0 && order.SecondPaymentMethodTypeID != 0 && order.SecondPaymentMethodTypeID > 0)
                        {
                            // For split payments the discount comes from the percentage instead
                            // and is divided evenly. A discPercent of 0.1 on an OrderTotal of 60
                            // gives 6, so each method receives 3.
                            double discPercent = order.Discount / 100;
                            int pmIndex = dpmList.FindIndex(x => x.ID.Equals(order.FirstPaymentMethodTypeID.ToString()));
                            if (pmIndex > -1)
                            {
                                dpmList[pmIndex].AmountValue += (discPercent * OrderTotal)/2;
                            }
                            else
                            {
                                dpmList.Add(new PaymentMethod()
                                {
                                    ID = order.FirstPaymentMethodTypeID.ToString(),
                                    FullName = order.PrimaryPaymentMethodName,
                                    AmountValue = (discPercent * OrderTotal) / 2,
                                });
                            }
                            pmIndex = dpmList.FindIndex(x => x.ID.Equals(order.SecondPaymentMethodTypeID.ToString()));
                            if (pmIndex > -1)
                            {
                                dpmList[pmIndex].AmountValue += (discPercent * OrderTotal) / 2;
                            }
                            else
                            {
                                dpmList.Add(new PaymentMethod()
                                {
                                    ID = order.SecondPaymentMethodTypeID.ToString(),
                                    FullName = order.SecondaryPaymentMethodName,
                                    AmountValue = (discPercent * OrderTotal) / 2,
                                });
                            }
                        }
                    }
                    // Fully discounted orders record the whole OrderTotal against their method.
                    // For split payments it is halved, so an OrderTotal of 30 gives 15 to each
                    // method. These orders are not added to discountOrdersTotalAmount.
                    if (order.Discount > 0 && order.Discount == 100)
                    {
                        if (order.FirstPaymentMethodTypeID != 0 && order.FirstPaymentMethodTypeID > 0 && order.SecondPaymentMethodTypeID == 0)
                        {
                            int pmIndex = fpmList.FindIndex(x => x.ID.Equals(order.FirstPaymentMethodTypeID.ToString()));
                            if (pmIndex > -1)
                            {
                                fpmList[pmIndex].AmountValue += OrderTotal;
                            }
                            else
                            {
                                fpmList.Add(new PaymentMethod()
                                {
                                    ID = order.FirstPaymentMethodTypeID.ToString(),
                                    FullName = order.PrimaryPaymentMethodName,
                                    AmountValue = OrderTotal,
                                });
                            }
                        }
                        else if (order.SecondPaymentMethodTypeID != 0 && order.SecondPaymentMethodTypeID > 0 && order.FirstPaymentMethodTypeID == 0)
                        {
                            int pmIndex = fpmList.FindIndex(x => x.ID.Equals(order.SecondPaymentMethodTypeID.ToString()));
                            if (pmIndex > -1)
                            {
                                fpmList[pmIndex].AmountValue += OrderTotal;
                            }
                            else
                            {
                                fpmList.Add(new PaymentMethod()
                                {
                                    ID = order.SecondPaymentMethodTypeID.ToString(),
                                    FullName = order.SecondaryPaymentMethodName,
                                    AmountValue = OrderTotal,
                                });
                            }
                        }
                        else if (order.FirstPaymentMethodTypeID != 0 && order.FirstPaymentMethodTypeID > 0 && order.SecondPaymentMethodTypeID != 0 && order.SecondPaymentMethodTypeID > 0)
                        {
                            int pmIndex = fpmList.FindIndex(x => x.ID.Equals(order.FirstPaymentMethodTypeID.ToString()));
                            if (pmIndex > -1)
                            {
                                fpmList[pmIndex].AmountValue += (OrderTotal / 2);
                            }
                            else
                            {
                                fpmList.Add(new PaymentMethod()
                                {
                                    ID = order.FirstPaymentMethodTypeID.ToString(),
                                    FullName = order.PrimaryPaymentMethodName,
                                    AmountValue = (OrderTotal / 2),
                                });
                            }
                            pmIndex = fpmList.FindIndex(x => x.ID.Equals(order.SecondPaymentMethodTypeID.ToString()));
                            if (pmIndex > -1)
                            {
                                fpmList[pmIndex].AmountValue += (OrderTotal / 2);
                            }
                            else
                            {
                                fpmList.Add(new PaymentMethod()
                                {
                                    ID = order.SecondPaymentMethodTypeID.ToString(),
                                    FullName = order.SecondaryPaymentMethodName,
                                    AmountValue = (OrderTotal / 2),
                                });
                            }
                        }
                    }
                }
                else if(order.isSold == 0)
                {
                    // Returned orders (isSold 0) are credited to rpmList with the same three-case
                    // formulas as pmList. Single-method orders get the amount given minus the
                    // balance. Split orders give the first method its full amount and the second
                    // method its amount minus the balance.
                    if (order.FirstPaymentMethodTypeID != 0 && order.FirstPaymentMethodTypeID > 0 && order.SecondPaymentMethodTypeID == 0)
                    {
                        int pmIndex = rpmList.FindIndex(x => x.ID.Equals(order.FirstPaymentMethodTypeID.ToString()));
                        if (pmIndex > -1)
                        {
                            rpmList[pmIndex].AmountValue += (order.AmountGivenByCustomerViaFirstPM - order.BalanceOfCustomer);
                        }
                        else
                        {
                            rpmList.Add(new PaymentMethod()
                            {
                                ID = order.FirstPaymentMethodTypeID.ToString(),
                                FullName = order.PrimaryPaymentMethodName,
                                AmountValue = (order.AmountGivenByCustomerViaFirstPM - order.BalanceOfCustomer),
                            });
                        }
                    }
                    else if (order.SecondPaymentMethodTypeID != 0 && order.SecondPaymentMethodTypeID > 0 && order.FirstPaymentMethodTypeID == 0)
                    {
                        int pmIndex = rpmList.FindIndex(x => x.ID.Equals(order.SecondPaymentMethodTypeID.ToString()));
                        if (pmIndex > -1)
                        {
                            rpmList[pmIndex].AmountValue += (order.AmountGivenByCustomerViaSecondPM - order.BalanceOfCustomer);
                        }
                        else
                        {
                            rpmList.Add(new PaymentMethod()
                            {
                                ID = order.SecondPaymentMethodTypeID.ToString(),
                                FullName = order.SecondaryPaymentMethodName,
                                AmountValue = (order.AmountGivenByCustomerViaSecondPM - order.BalanceOfCustomer),
                            });
                        }
                    }
                    else if (order.FirstPaymentMethodTypeID != 0 && order.FirstPaymentMethodTypeID > 0 && order.SecondPaymentMethodTypeID != 0 && order.SecondPaymentMethodTypeID > 0)
                    {
                        // The algebra matches the sold split case: with 30 and 20 given and a
                        // balance of 5, the first method gets 30 and the second gets 15.
                        int pmIndex = rpmList.FindIndex(x => x.ID.Equals(order.FirstPaymentMethodTypeID.ToString()));
                        if (pmIndex > -1)
                        {
                            double tempDef = ((order.AmountGivenByCustomerViaFirstPM + order.AmountGivenByCustomerViaSecondPM + order.BalanceOfCustomer) - (order.AmountGivenByCustomerViaSecondPM + order.BalanceOfCustomer));
                            rpmList[pmIndex].AmountValue += tempDef;
                        }
                        else
                        {
                            double tempDef = ((order.AmountGivenByCustomerViaFirstPM + order.AmountGivenByCustomerViaSecondPM + order.BalanceOfCustomer) - (order.AmountGivenByCustomerViaSecondPM + order.BalanceOfCustomer));
                            rpmList.Add(new PaymentMethod()
                            {
                                ID = order.FirstPaymentMethodTypeID.ToString(),
                                FullName = order.PrimaryPaymentMethodName,
                                AmountValue = tempDef,
                            });
                        }
                        pmIndex = rpmList.FindIndex(x => x.ID.Equals(order.SecondPaymentMethodTypeID.ToString()));
                        if (pmIndex > -1)
                        {
                            double tempDef = (order.AmountGivenByCustomerViaFirstPM + order.AmountGivenByCustomerViaSecondPM) - (order.AmountGivenByCustomerViaFirstPM + order.BalanceOfCustomer);
                            rpmList[pmIndex].AmountValue += tempDef;
                        }
                        else
                        {
                            double tempDef = (order.AmountGivenByCustomerViaFirstPM + order.AmountGivenByCustomerViaSecondPM) - (order.AmountGivenByCustomerViaFirstPM + order.BalanceOfCustomer);
                            rpmList.Add(new PaymentMethod()
                            {
                                ID = order.SecondPaymentMethodTypeID.ToString(),
                                FullName = order.SecondaryPaymentMethodName,
                                AmountValue = tempDef,
                            });
                        }
                    }
                }

                // Order types are counted for every order, whatever its isSold value. They are
                // keyed by OrderType as a string and labelled with the OrderTypeName of the first
                // order seen with that ID.
                int otIndex = otList.FindIndex(x => x.ID.Equals(order.OrderType.ToString()));
                if (otIndex > -1)
                {
                    otList[otIndex].OrderTypesCount += 1;
                }
                else
                {
                    otList.Add(new OrderType()
                    {
                        ID = order.OrderType.ToString(),
                        FullName = order.OrderTypeName,
                        OrderTypesCount = 1,
                    });
                }

                // netAmountOfParams is recomputed from the whole of pmList after each order, so
                // after the loop it equals the sum of all net payment-method amounts. If orderList
                // is empty, the loop never runs and the field keeps its previous value.
                netAmountOfParams = (pmList.Sum(x => x.AmountValue));
            }

            // The summary section reads only the accumulated fields and lists, not any per-order
            // variables.
            tPS = new PrintingSchema();
            tPS.itemYTopPadding = 2;
            tPS.itemYBottomPadding = 2;
            tPS.printingItems = new List<PrintingItems>();
            tPI = new PrintingItems();
            tPI.itemDataType = "line";
            tPI.itemWidth = 188;
            tPI.itemBorder = System.Drawing.Pens.Blue;
            tPS.printingItems.Add(tPI);
            psList.Add(tPS);

            tPS = new PrintingSchema();
            tPS.isUseFont = true;
            tPS.fontName = "";
            tPS.fontSize = 10;
            tPS.fontStyle = System.Drawing.FontStyle.Bold;
            tPS.fontSizeUnit = System.Drawing.GraphicsUnit.Point;
            tPS.itemSA = System.Drawing.StringAlignment.Near;
            tPS.itemLA = System.Drawing.StringAlignment.Near;
            tPS.itemYTopPadding = 5;
            tPS.printingItems = new List<PrintingItems>();
            tPI = new PrintingItems();
            tPI.itemDataType = "txt";
            // Gross Amount is rounded to 2 places. The Net Amount and Tax Amount rows below print
            // their values without Math.Round.
            tPI.itemData = "Gross Amount : " + (Math.Round(grossAmountOfParams, 2)).ToString();
            tPI.itemWidth = 188;
            tPI.itemBorder = System.Drawing.Pens.White;
            tPS.printingItems.Add(tPI);
            psList.Add(tPS);

            tPS = new PrintingSchema();
            tPS.isUseFont = true;
            tPS.fontName = "";
            tPS.fontSize = 10;
            tPS.fontStyle = System.Drawing.FontStyle.Bold;
            tPS.fontSizeUnit = System.Drawing.GraphicsUnit.Point;
            tPS.itemSA = System.Drawing.StringAlignment.Near;
            tPS.itemLA = System.Drawing.StringAlignment.Near;
            tPS.itemYTopPadding = 3;
            tPS.printingItems = new List<PrintingItems>();
            tPI = new PrintingItems();
            tPI.itemDataType = "txt";
            tPI.itemData = "Net Amount : " + (netAmountOfParams).ToString();
            tPI.itemWidth = 188;
            tPI.itemBorder = System.Drawing.Pens.White;
            tPS.printingItems.Add(tPI);
            psList.Add(tPS);

            tPS = new PrintingSchema();
            tPS.isUseFont = true;
            tPS.fontName = "";
            tPS.fontSize = 10;
            tPS.fontStyle = System.Drawing.FontStyle.Bold;
            tPS.fontSizeUnit = System.Drawing.GraphicsUnit.Point;
            tPS.itemSA = System.Drawing.StringAlignment.Near;
            tPS.itemLA = System.Drawing.StringAlignment.Near;
            tPS.itemYTopPadding = 3;
            tPS.printingItems = new List<PrintingItems>();
            tPI = new PrintingItems();
            tPI.itemDataType = "txt";
            // taxTotalAmount includes product TaxAmount from every order, sold or returned, and
            // whether or not the tax was part of the price.
            tPI.itemData = "Tax Amount : " + (taxTotalAmount).ToString();
            tPI.itemWidth = 188;
            tPI.itemBorder = System.Drawing.Pens.White;
            tPS.printingItems.Add(tPI);
            psList.Add(tPS);

            tPS = new PrintingSchema();
            tPS.isUseFont = true;
            tPS.fontName = "";
            tPS.fontSize = 12;
            tPS.fontStyle = System.Drawing.FontStyle.Bold;
            tPS.fontSizeUnit = System.Drawing.GraphicsUnit.Point;
            tPS.itemSA = System.Drawing.StringAlignment.Center;
            tPS.itemLA = System.Drawing.StringAlignment.Center;
            tPS.itemYTopPadding = 5;
            tPS.itemYBottomPadding = 4;
            tPS.printingItems = new List<PrintingItems>();
            tPI = new PrintingItems();
            tPI.itemDataType = "txt";
            tPI.itemData = "Full Report Details";
            tPI.itemWidth = 188;
            tPI.itemBorder = System.Drawing.Pens.White;
            tPS.printingItems.Add(tPI);
            psList.Add(tPS);

            // One count row is printed per distinct order type, in the order the types were first
            // met. Any entries otList already held come first.
            foreach (OrderType order in otList)
            {
                tPS = new PrintingSchema();
                tPS.isUseFont = true;
                tPS.fontName = "";
                tPS.fontSize = 10;
                tPS.fontStyle = System.Drawing.FontStyle.Bold;
                tPS.fontSizeUnit = System.Drawing.GraphicsUnit.Point;
                tPS.itemSA = System.Drawing.StringAlignment.Near;
                tPS.itemLA = System.Drawing.StringAlignment.Near;
                tPS.itemYTopPadding = 2;
                tPS.itemYBottomPadding = 2;
                tPS.printingItems = new List<PrintingItems>();
                tPI = new PrintingItems();
                tPI.itemDataType = "txt";
                tPI.itemData = "Total " + order.FullName + " Orders : " + order.OrderTypesCount.ToString();
                tPI.itemWidth = 188;
                tPI.itemBorder = System.Drawing.Pens.White;
                tPS.printingItems.Add(tPI);
                psList.Add(tPS);
            }

            tPS = new PrintingSchema();
            tPS.isUseFont = true;
            tPS.fontName = "";
            tPS.fontSize = 10;
            tPS.fontStyle = System.Drawing.FontStyle.Bold;
            tPS.fontSizeUnit = System.Drawing.GraphicsUnit.Point;
            tPS.itemSA = System.Drawing.StringAlignment.Near;
            tPS.itemLA = System.Drawing.StringAlignment.Near;
            tPS.itemYTopPadding = 2;
            tPS.itemYBottomPadding = 2;
            tPS.printingItems = new List<PrintingItems>();
            tPI = new PrintingItems();
            tPI.itemDataType = "txt";
            // This repeats the same rounded gross figure that is printed above the "Full Report
            // Details" heading.
            tPI.itemData = "Total Gross Amount : " + (Math.Round(grossAmountOfParams, 2)).ToString();
            tPI.itemWidth = 188;
            tPI.itemBorder = System.Drawing.Pens.White;
            tPS.printingItems.Add(tPI);
            psList.Add(tPS);

            tPS = new PrintingSchema();
            tPS.isUseFont = true;
            tPS.fontName = "";
            tPS.fontSize = 10;
            tPS.fontStyle = System.Drawing.FontStyle.Bold;
            tPS.fontSizeUnit = System.Drawing.GraphicsUnit.Point;
            tPS.itemSA = System.Drawing.StringAlignment.Near;
            tPS.itemLA = System.Drawing.StringAlignment.Near;
            tPS.itemYTopPadding = 2;
            tPS.itemYBottomPadding = 2;
            tPS.printingItems = new List<PrintingItems>();
            tPI = new PrintingItems();
            tPI.itemDataType = "txt";
            // The discount, returned and free totals are each the rounded sum of their list's
            // AmountValue, printed after a literal "-". For example, a dpmList sum of 12.5 prints
            // "Total Discount Amount : -12.5". An empty list prints "-0".
            tPI.itemData = "Total Discount Amount : -" + Math.Round(dpmList.Sum(x => x.AmountValue), 2).ToString();
            tPI.itemWidth = 188;
            tPI.itemBorder = System.Drawing.Pens.White;
            tPS.printingItems.Add(tPI);
            psList.Add(tPS);

            tPS = new PrintingSchema();
            tPS.isUseFont = true;
            tPS.fontName = "";
            tPS.fontSize = 10;
            tPS.fontStyle = System.Drawing.FontStyle.Bold;
            tPS.fontSizeUnit = System.Drawing.GraphicsUnit.Point;
            tPS.itemSA = System.Drawing.StringAlignment.Near;
            tPS.itemLA = System.Drawing.StringAlignment.Near;
            tPS.itemYTopPadding = 2;
            tPS.itemYBottomPadding = 2;
            tPS.printingItems = new List<PrintingItems>();
            tPI = new PrintingItems();
            tPI.itemDataType = "txt";
            tPI.itemData = "Total Returned Amount : -" + Math.Round(rpmList.Sum(x => x.AmountValue), 2).ToString();
            tPI.itemWidth = 188;
            tPI.itemBorder = System.Drawing.Pens.White;
            tPS.printingItems.Add(tPI);
            psList.Add(tPS);

            tPS = new PrintingSchema();
            tPS.isUseFont = true;
            tPS.fontName = "";
            tPS.fontSize = 10;
            tPS.fontStyle = System.Drawing.FontStyle.Bold;
            tPS.fontSizeUnit = System.Drawing.GraphicsUnit.Point;
            tPS.itemSA = System.Drawing.StringAlignment.Near;
            tPS.itemLA = System.Drawing.StringAlignment.Near;
            tPS.itemYTopPadding = 2;
            tPS.itemYBottomPadding = 2;
            tPS.printingItems = new List<PrintingItems>();
            tPI = new PrintingItems();
            tPI.itemDataType = "txt";
            tPI.itemData = "Total Free Orders Amount : -" + Math.Round(fpmList.Sum(x => x.AmountValue), 2).ToString();
            tPI.itemWidth = 188;
            tPI.itemBorder = System.Drawing.Pens.White;
            tPS.printingItems.Add(tPI);
            psList.Add(tPS);

            tPS = new PrintingSchema();
            tPS.itemYTopPadding = 2;
            tPS.itemYBottomPadding = 2;
            tPS.printingItems = new List<PrintingItems>();
            tPI = new PrintingItems();
            tPI.itemDataType = "line";
            tPI.itemWidth = 188;
            tPI.itemBorder = System.Drawing.Pens.Blue;
            tPS.printingItems.Add(tPI);
            psList.Add(tPS);

            tPS = new PrintingSchema();
            tPS.isUseFont = true;
            tPS.fontName = "";
            tPS.fontSize = 10;
            tPS.fontStyle = System.Drawing.FontStyle.Bold;
            tPS.fontSizeUnit = System.Drawing.GraphicsUnit.Point;
            tPS.itemSA = System.Drawing.StringAlignment.Near;
            tPS.itemLA = System.Drawing.StringAlignment.Near;
            tPS.itemYTopPadding = 2;
            tPS.itemYBottomPadding = 2;
            tPS.printingItems = new List<PrintingItems>();
            tPI = new PrintingItems();
            tPI.itemDataType = "txt";
            // This is the rounded form of the same pmList sum that netAmountOfParams holds after
            // the last order.
            tPI.itemData = "Total Net Amount : " + (Math.Round(pmList.Sum(x => x.AmountValue), 2)).ToString();
            tPI.itemWidth = 188;
            tPI.itemBorder = System.Drawing.Pens.White;
            tPS.printingItems.Add(tPI);
            psList.Add(tPS);

            
            // The result is compared with payment-method ID strings. Every pmList entry whose ID
            // differs from it gets its own row here, and the matching entry is reported separately
            // below as cash in hand.
            var defaultCashInHandMethod = new PaymentMethodsM().GetDefaultCashInHandMethod();
            foreach (PaymentMethod pay in pmList)
            {
                // When the default method is null, no ID equals it. Every method then gets a row
                // here, and the cash-in-hand row below is skipped.
                if (!pay.ID.Equals(defaultCashInHandMethod))
                {
                    tPS = new PrintingSchema();
                    tPS.isUseFont = true;
                    tPS.fontName = "";
                    tPS.fontSize = 10;
                    tPS.fontStyle = System.Drawing.FontStyle.Bold;
                    tPS.fontSizeUnit = System.Drawing.GraphicsUnit.Point;
                    tPS.itemSA = System.Drawing.StringAlignment.Near;
                    tPS.itemLA = System.Drawing.StringAlignment.Near;
                    tPS.itemYTopPadding = 2;
                    tPS.itemYBottomPadding = 2;
                    tPS.printingItems = new List<PrintingItems>();
                    tPI = new PrintingItems();
                    tPI.itemDataType = "txt";
                    // Each non-cash method's amount is rounded to 2 places. Rows follow pmList
                    // order, which is the order the methods were first credited.
                    tPI.itemData = "Total " + pay.FullName + " Amount : " + Math.Round(pay.AmountValue, 2).ToString();
                    tPI.itemWidth = 188;
                    tPI.itemBorder = System.Drawing.Pens.White;
                    tPS.printingItems.Add(tPI);
                    psList.Add(tPS);
                }
            }

            tPS = new PrintingSchema();
            tPS.itemYTopPadding = 2;
            tPS.itemYBottomPadding = 2;
            tPS.printingItems = new List<PrintingItems>();
            tPI = new PrintingItems();
            tPI.itemDataType = "line";
            tPI.itemWidth = 188;
            tPI.itemBorder = System.Drawing.Pens.Blue;
            tPS.printingItems.Add(tPI);
            psList.Add(tPS);

            // This row is printed only when a default cash method ID exists. It shows 0 when no
            // pmList entry has that ID; otherwise it shows that entry's AmountValue, unrounded.
            if (!string.IsNullOrEmpty(defaultCashInHandMethod) && defaultCashInHandMethod.Length > 0)
            {
                tPS = new PrintingSchema();
                tPS.isUseFont = true;
                tPS.fontName = "";
                tPS.fontSize = 10;
                tPS.fontStyle = System.Drawing.FontStyle.Bold;
                tPS.fontSizeUnit = System.Drawing.GraphicsUnit.Point;
                tPS.itemSA = System.Drawing.StringAlignment.Near;
                tPS.itemLA = System.Drawing.StringAlignment.Near;
                tPS.itemYTopPadding = 2;
                tPS.itemYBottomPadding = 2;
                tPS.printingItems = new List<PrintingItems>();
                tPI = new PrintingItems();
                tPI.itemDataType = "txt";
                tPI.itemData = "Total Cash in Hand/Drawer : " + (pmList.Where(x => x.ID.Equals(defaultCashInHandMethod)).FirstOrDefault() == null ? "0" : (pmList.Where(x => x.ID.Equals(defaultCashInHandMethod)).FirstOrDefault().AmountValue).ToString());
                tPI.itemWidth = 188;
                tPI.itemBorder = System.Drawing.Pens.White;
                tPS.printingItems.Add(tPI);
                psList.Add(tPS);
            }

            // Publishing the finished list to the psList field is the last step. It happens only
            // after every row and summary total has been built.
            this.psList = psList;
        }
    }
}
