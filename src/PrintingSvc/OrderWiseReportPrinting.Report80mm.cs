/*
 * Builds the row-by-row print layout for an order-wise sales report. The header holds the premises
 * logo, address, phone, report title, optional filter, date range and print time. Each order then
 * gets a bordered block with its details, product lines, totals and notes, and report-wide totals
 * close the report. Every row is a PrintingSchema holding one or more PrintingItems placed by x
 * offset inside a 283-unit width, and the finished list is stored in the psList field. While
 * walking the orders the method adds into class-level totals and into the pmList, rpmList,
 * dpmList, fpmList and otList collections, which the closing summary rows read. None of these
 * fields is reset here, so every total starts from whatever it holds on entry.
 */
using POS.Model;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using FontStyle = System.Drawing.FontStyle;

namespace POS.PrintingSvc
{
    public partial class OrderWiseReportPrinting
    {
        /// <summary>
        /// Rows are appended in the order they should print: header, then one block per entry of
        /// orderList, then summaries. It reads the database through ContactsM, PremisesM and
        /// PaymentMethodsM. Application.Current.Properties must hold an EmployeeId entry whose
        /// ToString parses as an integer; a missing entry throws on ToString and a non-numeric one
        /// throws in Convert.ToInt32.
        /// </summary>
        private void PopulateItemsToBePrint80MM()
        {

            // This local list shadows the psList field, and nothing is published until the
            // assignment at the end of the method, so a throw partway leaves the field as it was.
            List<PrintingSchema> psList = new List<PrintingSchema>();

            // First row: the premises logo on its own, centred.
            PrintingSchema ps = new PrintingSchema();
            ps.itemSA = StringAlignment.Center;
            
            ps.printingItems = new List<PrintingItems>();
            PrintingItems pi = new PrintingItems();

            // The logged-in employee is the link to the premises whose logo, address and phone
            // head the report.
            int employeeId = Convert.ToInt32(Application.Current.Properties["EmployeeId"].ToString());
            ContactsM contactModel = new ContactsM();

            Contact employee = contactModel.SelectSingleContact(employeeId);
            PremisesM pModel = new PremisesM();
            // The premises comes from the employee's PremisesId, so two employees at different
            // premises print different headers for the same orders.
            Premise pr = pModel.SelectSingleRecord(Convert.ToInt32(employee.PremisesId));

            // PImage is a WPF image, while the print items use System.Drawing, so it is re-encoded
            // as BMP into memory and read back on the other side.
            MemoryStream ms = new MemoryStream();
            BmpBitmapEncoder encoder = new BmpBitmapEncoder();

            encoder.Frames.Add(BitmapFrame.Create(pr.PImage));
            // The encoder writes the frame into ms, leaving the stream positioned at its end.
            encoder.Save(ms);

            pi.itemDataType = "img";
            // Image.FromStream reads the BMP from ms; the stream is left open here, and GDI+ needs
            // its source stream kept open for as long as the image is in use.
            pi.itemData = Image.FromStream(ms);
            // The logo is drawn into a fixed 165 by 69 box.
            pi.itemWidth = 165;
            pi.itemHeight = 69;

            ps.printingItems.Add(pi);

            psList.Add(ps);

            // Address row, 11 pt bold and centred across the full 283 width; the following header
            // rows repeat this pattern at 10 pt.
            ps = new PrintingSchema();
            ps.isUseFont = true;
            ps.fontName = "";
            ps.fontSize = 11;
            ps.fontStyle = FontStyle.Bold;
            ps.fontSizeUnit = GraphicsUnit.Point;
            ps.itemSA = StringAlignment.Center;
            ps.itemLA = StringAlignment.Center;
            ps.printingItems = new List<PrintingItems>();
            pi = new PrintingItems();

            pi.itemDataType = "txt";
            // Address and City are joined with a single space, for example "12 High St
            // Springfield".
            pi.itemData = pr.Address + " " + pr.City;
            pi.itemWidth = 283;
            pi.itemHeight = 69;

            ps.printingItems.Add(pi);

            psList.Add(ps);

            ps = new PrintingSchema();
            ps.isUseFont = true;
            ps.fontName = "";
            ps.fontSize = 10;
            ps.fontStyle = FontStyle.Bold;
            ps.fontSizeUnit = GraphicsUnit.Point;
            ps.itemSA = StringAlignment.Center;
            ps.itemLA = StringAlignment.Center;
            ps.printingItems = new List<PrintingItems>();
            pi = new PrintingItems();

            pi.itemDataType = "txt";
            // Phone row; the x position is set to 0 explicitly, matching the other full-width
            // header rows.
            pi.itemData = pr.Phone;
            pi.itemXPosition = 0;
            pi.itemWidth = 283;
            pi.itemHeight = 69;

            ps.printingItems.Add(pi);

            psList.Add(ps);

            ps = new PrintingSchema();
            ps.isUseFont = true;
            ps.fontName = "";
            ps.fontSize = 10;
            ps.fontStyle = FontStyle.Bold;
            ps.fontSizeUnit = GraphicsUnit.Point;
            ps.itemSA = StringAlignment.Center;
            ps.itemLA = StringAlignment.Center;

            ps.printingItems = new List<PrintingItems>();
            pi = new PrintingItems();

            pi.itemDataType = "txt";
            // The title appends the extra parameter only when it is non-empty. For example,
            // reportType "Daily" with parameter "Shift" gives "Daily Shift Order Wise Sale
            // Report", and with no parameter gives "Daily Order Wise Sale Report".
            pi.itemData = reportType + (string.IsNullOrEmpty(reportTypeAdditionalParam) ? "" : (" " + reportTypeAdditionalParam)) + " Order Wise Sale Report";
            pi.itemXPosition = 0;
            pi.itemWidth = 283;
            pi.itemHeight = 69;

            ps.printingItems.Add(pi);

            psList.Add(ps);

            // The filter row is added only when both the key name and its value are non-empty,
            // printed as "Name : Value".
            if (!string.IsNullOrEmpty(reportTypeAdditionalParamKeyName) && !string.IsNullOrEmpty(reportTypeAdditionalParamKeyValue))
            {
                ps = new PrintingSchema();
                ps.isUseFont = true;
                ps.fontName = "";
                ps.fontSize = 10;
                ps.fontStyle = FontStyle.Bold;
                ps.fontSizeUnit = GraphicsUnit.Point;
                ps.itemSA = StringAlignment.Center;
                ps.itemLA = StringAlignment.Center;

                ps.printingItems = new List<PrintingItems>();
                pi = new PrintingItems();

                pi.itemDataType = "txt";
                pi.itemData = reportTypeAdditionalParamKeyName + " : " + reportTypeAdditionalParamKeyValue;
                pi.itemXPosition = 0;
                pi.itemWidth = 283;
                pi.itemHeight = 69;

                ps.printingItems.Add(pi);

                psList.Add(ps);
            }

            ps = new PrintingSchema();
            ps.isUseFont = true;
            ps.fontName = "";
            ps.fontSize = 10;
            ps.fontStyle = FontStyle.Bold;
            ps.fontSizeUnit = GraphicsUnit.Point;
            ps.itemSA = StringAlignment.Center;
            ps.itemLA = StringAlignment.Center;

            ps.printingItems = new List<PrintingItems>();
            pi = new PrintingItems();

            pi.itemDataType = "txt";
            // The range shows reportFromDate and reportToDate as their string forms, with no
            // formatting applied here.
            pi.itemData = "From " + reportFromDate + " To " + reportToDate;
            pi.itemXPosition = 0;
            pi.itemWidth = 283;
            pi.itemHeight = 69;

            ps.printingItems.Add(pi);

            psList.Add(ps);

            ps = new PrintingSchema();
            ps.isUseFont = true;
            ps.fontName = "";
            ps.fontSize = 8;
            ps.fontStyle = FontStyle.Bold;
            ps.fontSizeUnit = GraphicsUnit.Point;
            ps.itemSA = StringAlignment.Center;
            ps.itemLA = StringAlignment.Center;

            ps.printingItems = new List<PrintingItems>();
            pi = new PrintingItems();

            pi.itemDataType = "txt";
            // The print stamp uses the local clock at the moment the layout is built, not at the
            // moment of printing.
            pi.itemData = "Print Date & Time : " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss tt");
            pi.itemXPosition = 0;
            pi.itemWidth = 283;
            pi.itemHeight = 69;

            ps.printingItems.Add(pi);

            psList.Add(ps);

            // One block per order. With an empty orderList only the header, separators and summary
            // rows are produced, and the summaries show whatever the totals already held.
            foreach (POSSaleOrder orderObj in orderList)
            {
                // Per-order subtotal. It is reset for each order, unlike the report-wide totals it
                // also feeds.
                double subTotalAmountByOrder = 0;

                // Detail rows use a two-cell layout: a 119-wide label at x 0 and a 164-wide value
                // at x 119, which together fill the 283 width.
                ps = new PrintingSchema();
                ps.isUseFont = true;
                ps.fontName = "";
                ps.fontSize = 7;
                ps.fontStyle = FontStyle.Bold;
                ps.fontSizeUnit = GraphicsUnit.Point;

                ps.itemSA = StringAlignment.Near;
                ps.itemLA = StringAlignment.Far;

                ps.printingItems = new List<PrintingItems>();
                pi = new PrintingItems();

                pi.itemDataType = "txt";
                // Labels carry a leading and trailing space, keeping the text off the cell border.
                pi.itemData = " Order Type ";
                pi.itemXPosition = 0;
                pi.itemWidth = 119;
                pi.itemBorder = Pens.Blue;

                ps.printingItems.Add(pi);

                pi = new PrintingItems();

                pi.itemDataType = "txt";
                pi.itemData = orderObj.OrderTypeName;
                pi.itemXPosition = 119;
                pi.itemWidth = 164;
                pi.itemBorder = Pens.Blue;

                ps.printingItems.Add(pi);

                psList.Add(ps);

                ps = new PrintingSchema();
                ps.isUseFont = true;
                ps.fontName = "";
                ps.fontSize = 7;
                ps.fontStyle = FontStyle.Bold;
                ps.fontSizeUnit = GraphicsUnit.Point;

                ps.itemSA = StringAlignment.Near;
                ps.itemLA = StringAlignment.Far;

                ps.printingItems = new List<PrintingItems>();
                pi = new PrintingItems();

                pi.itemDataType = "txt";
                pi.itemData = " Cashier ";
                pi.itemXPosition = 0;
                pi.itemWidth = 119;
                pi.itemBorder = Pens.Blue;

                ps.printingItems.Add(pi);

                pi = new PrintingItems();

                pi.itemDataType = "txt";
                pi.itemData = orderObj.EmployeeFullName;
                pi.itemXPosition = 119;
                pi.itemWidth = 164;
                pi.itemBorder = Pens.Blue;

                ps.printingItems.Add(pi);

                psList.Add(ps);

                ps = new PrintingSchema();
                ps.isUseFont = true;
                ps.fontName = "";
                ps.fontSize = 7;
                ps.fontStyle = FontStyle.Bold;
                ps.fontSizeUnit = GraphicsUnit.Point;

                ps.itemSA = StringAlignment.Near;
                ps.itemLA = StringAlignment.Far;

                ps.printingItems = new List<PrintingItems>();
                pi = new PrintingItems();

                pi.itemDataType = "txt";
                // This label cell alone gets an inner width of 109 inside its 119 box.
                pi.itemData = " Payment Method Type ";
                pi.itemXPosition = 0;
                pi.itemWidth = 119;
                pi.itemInnerWidth = 109;
                pi.itemBorder = Pens.Blue;

                ps.printingItems.Add(pi);

                pi = new PrintingItems();

                pi.itemDataType = "txt";
                // The primary method name is always printed, and "+ Secondary" is added after a
                // space when a secondary name exists. For example, "Cash" and "Card" print as
                // "Cash + Card", while "Cash" alone prints as "Cash " with a trailing space.
                pi.itemData = orderObj.PrimaryPaymentMethodName + " " + (!string.IsNullOrEmpty(orderObj.SecondaryPaymentMethodName) && orderObj.SecondaryPaymentMethodName.Length > 0 ? ("+ " + orderObj.SecondaryPaymentMethodName) : "");
                pi.itemXPosition = 119;
                pi.itemWidth = 164;
                pi.itemBorder = Pens.Blue;

                ps.printingItems.Add(pi);

                psList.Add(ps);

                ps = new PrintingSchema();
                ps.isUseFont = true;
                ps.fontName = "";
                ps.fontSize = 7;
                ps.fontStyle = FontStyle.Bold;
                ps.fontSizeUnit = GraphicsUnit.Point;

                ps.itemSA = StringAlignment.Near;
                ps.itemLA = StringAlignment.Far;

                ps.printingItems = new List<PrintingItems>();
                pi = new PrintingItems();

                pi.itemDataType = "txt";
                pi.itemData = " Invoice Type ";
                pi.itemXPosition = 0;
                pi.itemWidth = 119;
                pi.itemBorder = Pens.Blue;

                ps.printingItems.Add(pi);

                pi = new PrintingItems();

                pi.itemDataType = "txt";
                // The invoice type is chosen in order. If isSold is 1 and
                // AmountAfterOrderAdjustment is 0, it prints "Sale Invoice". If isSold is 1 and
                // that amount is non-zero, it prints "Adjusted Sale Invoice". Any other isSold
                // value prints "Returned Sale Invoice".
                pi.itemData = (orderObj.isSold == 1 && orderObj.AmountAfterOrderAdjustment == 0 ? "Sale Invoice" : (orderObj.isSold == 1 && orderObj.AmountAfterOrderAdjustment != 0 ? "Adjusted Sale Invoice" : "Returned Sale Invoice"));
                pi.itemXPosition = 119;
                pi.itemWidth = 164;
                pi.itemBorder = Pens.Blue;

                ps.printingItems.Add(pi);

                psList.Add(ps);

                ps = new PrintingSchema();
                ps.isUseFont = true;
                ps.fontName = "";
                ps.fontSize = 7;
                ps.fontStyle = FontStyle.Bold;
                ps.fontSizeUnit = GraphicsUnit.Point;

                ps.itemSA = StringAlignment.Near;
                ps.itemLA = StringAlignment.Far;

                ps.printingItems = new List<PrintingItems>();
                pi = new PrintingItems();

                pi.itemDataType = "txt";
                pi.itemData = " Order # ";
                pi.itemXPosition = 0;
                pi.itemWidth = 119;
                pi.itemBorder = Pens.Blue;

                ps.printingItems.Add(pi);

                pi = new PrintingItems();

                pi.itemDataType = "txt";
                pi.itemData = orderObj.OrderNum;
                pi.itemXPosition = 119;
                pi.itemWidth = 164;
                // The order number value cell gets an inner width of 154 inside its 164 box.
                pi.itemInnerWidth = 154;
                pi.itemBorder = Pens.Blue;

                ps.printingItems.Add(pi);

                psList.Add(ps);

                ps = new PrintingSchema();
                ps.isUseFont = true;
                ps.fontName = "";
                ps.fontSize = 7;
                ps.fontStyle = FontStyle.Bold;
                ps.fontSizeUnit = GraphicsUnit.Point;

                ps.itemSA = StringAlignment.Near;
                ps.itemLA = StringAlignment.Far;

                ps.printingItems = new List<PrintingItems>();
                pi = new PrintingItems();

                pi.itemDataType = "txt";
                pi.itemData = " Date & Time ";
                pi.itemXPosition = 0;
                pi.itemWidth = 119;
                pi.itemBorder = Pens.Blue;

                ps.printingItems.Add(pi);

                pi = new PrintingItems();

                pi.itemDataType = "txt";
                // Date and time are joined with spaced ampersands, for example "2024-01-05   &
                // 14:30".
                pi.itemData = orderObj._Date + "   &   " + orderObj._Time;
                pi.itemXPosition = 119;
                pi.itemWidth = 164;
                pi.itemBorder = Pens.Blue;

                ps.printingItems.Add(pi);

                psList.Add(ps);

                // Product table header with four columns of widths 119, 45, 55 and 64, starting at
                // x 0, 119, 164 and 219. The product rows below must keep the same widths and
                // offsets so the columns line up.
                ps = new PrintingSchema();
                ps.isUseFont = true;
                ps.fontName = "";
                ps.fontSize = 8;
                ps.fontStyle = FontStyle.Bold;
                ps.fontSizeUnit = GraphicsUnit.Point;

                ps.itemSA = StringAlignment.Near;
                ps.itemLA = StringAlignment.Center;

                ps.printingItems = new List<PrintingItems>();
                pi = new PrintingItems();

                pi.itemDataType = "txt";
                pi.itemData = "Product Name";
                pi.itemWidth = 119;
                pi.itemBorder = Pens.Blue;

                ps.printingItems.Add(pi);

                pi = new PrintingItems();

                pi.itemDataType = "txt";
                pi.itemData = "Qty";
                pi.itemWidth = 45;
                pi.itemXPosition = 119;
                pi.itemBorder = Pens.Blue;

                ps.printingItems.Add(pi);

                pi = new PrintingItems();

                pi.itemDataType = "txt";
                pi.itemData = "Price";
                pi.itemWidth = 55;
                pi.itemXPosition = 119 + 45;
                pi.itemBorder = Pens.Blue;

                ps.printingItems.Add(pi);

                pi = new PrintingItems();

                pi.itemDataType = "txt";
                pi.itemData = "Sub Total";
                pi.itemWidth = 64;
                pi.itemXPosition = 119 + 45 + 55;
                pi.itemBorder = Pens.Blue;

                ps.printingItems.Add(pi);

                psList.Add(ps);
                
                // Tax and discount are summed per order for the summary row printed after the
                // product lines.
                double tlTaxAmount = 0;

                double tlDiscountAmount = 0;

                // One 9 pt regular row per product, using the same four column positions as the
                // header.
                foreach (PosSaleOrderProducts orderProductObj in orderObj.ProductsList)
                {
                    ps = new PrintingSchema();
                    ps.isUseFont = true;
                    ps.fontName = "";
                    ps.fontSize = 9;
                    ps.fontStyle = FontStyle.Regular;
                    ps.fontSizeUnit = GraphicsUnit.Point;

                    ps.itemSA = StringAlignment.Near;
                    ps.itemLA = StringAlignment.Near;

                    ps.printingItems = new List<PrintingItems>();
                    pi = new PrintingItems();

                    pi.itemDataType = "txt";
                    // A sale note is appended on a second line in parentheses, for example
                    // "Burger\n(no onions)". Length is read without a null check, so SaleNote is
                    // expected to be non-null.
                    pi.itemData = (orderProductObj.SaleNote.Length > 0 ? (orderProductObj.ProductName + "\n(" + orderProductObj.SaleNote + ")")
                                              : orderProductObj.ProductName);
                    pi.itemWidth = 119;
                    pi.itemInnerWidth = 109;
                    pi.itemBorder = Pens.Blue;

                    ps.printingItems.Add(pi);

                    pi = new PrintingItems();

                    pi.itemDataType = "txt";
                    // Quantity and unit price are printed with their default ToString, unrounded.
                    pi.itemData = orderProductObj.Quantity.ToString();
                    pi.itemWidth = 45;
                    pi.itemXPosition = 119;
                    pi.itemBorder = Pens.Blue;

                    ps.printingItems.Add(pi);

                    pi = new PrintingItems();

                    pi.itemDataType = "txt";
                    pi.itemData = (orderProductObj.PricePerUnit).ToString();
                    pi.itemWidth = 55;
                    pi.itemXPosition = 119 + 45;
                    pi.itemBorder = Pens.Blue;

                    ps.printingItems.Add(pi);

                    pi = new PrintingItems();

                    pi.itemDataType = "txt";
                    // Line total = quantity × unit price, plus TaxAmount only when tax is not
                    // already included in the price, rounded to 2 places. For example, 2 × 5.00
                    // with a 1.50 tax prints 11.5 when tax is excluded and 10 when it is included.
                    pi.itemData = (Math.Round((orderProductObj.Quantity * orderProductObj.PricePerUnit) + (orderProductObj.isTaxIncludedInPrice == true ? 0.00 : orderProductObj.TaxAmount), 2)).ToString();
                    pi.itemWidth = 64;
                    pi.itemXPosition = 119 + 45 + 55;
                    pi.itemBorder = Pens.Blue;

                    ps.printingItems.Add(pi);

                    psList.Add(ps);

                    // The same line total feeds both the order subtotal and the report-wide gross,
                    // so the two always agree line by line; the gross keeps the unrounded sum.
                    subTotalAmountByOrder = subTotalAmountByOrder + (orderProductObj.Quantity * orderProductObj.PricePerUnit) + (orderProductObj.isTaxIncludedInPrice == true ? 0.00 : orderProductObj.TaxAmount);
                    grossAmountOfParams += (orderProductObj.Quantity * orderProductObj.PricePerUnit) + (orderProductObj.isTaxIncludedInPrice == true ? 0.00 : orderProductObj.TaxAmount);
                    // Tax is added to both tax totals for every line, including lines whose tax is
                    // inside the price and lines of returned orders.
                    taxTotalAmount += orderProductObj.TaxAmount;
                    tlTaxAmount += orderProductObj.TaxAmount;
                    // Line discounts are summed only per order here. The report's discount total
                    // is built separately from dpmList below.
                    tlDiscountAmount += orderProductObj.DiscountAmount;
                }
                

                // Three-box summary row: subtotal at x 0 (width 110), tax at x 110 (width 77), and
                // discount at x 187 taking the remaining 96 units of the 283 width.
                ps = new PrintingSchema();
                ps.isUseFont = true;
                ps.fontName = "";
                ps.fontSize = 8;
                ps.fontStyle = FontStyle.Bold;
                ps.fontSizeUnit = GraphicsUnit.Point;

                ps.itemSA = StringAlignment.Near;
                ps.itemLA = StringAlignment.Near;

                // Extra top padding separates this summary row from the product lines above it.
                ps.itemYTopPadding = 3;

                ps.printingItems = new List<PrintingItems>();
                pi = new PrintingItems();

                pi.itemDataType = "txt";
                // The subtotal is printed rounded to 2 places on a second line under its label.
                pi.itemData = "Subtotal Amount \n " + (Math.Round(subTotalAmountByOrder, 2)).ToString();
                pi.itemWidth = 110;
                pi.itemBorder = Pens.Blue;

                ps.printingItems.Add(pi);

                pi = new PrintingItems();

                pi.itemDataType = "txt";
                // The percentage comes from the order's TaxPercentage, while the amount is the sum
                // of the line taxes, so the two are not recomputed from each other.
                pi.itemData = "Tax " + orderObj.TaxPercentage.ToString() + "% \n " + (Math.Round(tlTaxAmount, 2)).ToString();
                pi.itemWidth = 77;
                pi.itemXPosition = 110;
                pi.itemBorder = Pens.Blue;

                ps.printingItems.Add(pi);

                pi = new PrintingItems();

                pi.itemDataType = "txt";
                // The discount amount is shown on its second line inside "(-…)", for example
                // "Discount 10%  \n(-5)".
                pi.itemData = "Discount " + orderObj.Discount.ToString() + "%  \n(-" + (Math.Round(tlDiscountAmount, 2)).ToString() + ")";
                pi.itemWidth = 283 - 110 - 77;
                pi.itemXPosition = (110 + 77);
                pi.itemBorder = Pens.Blue;

                ps.printingItems.Add(pi);

                psList.Add(ps);
                // Order total = subtotal − summed line discounts, rounded to 2 places. For
                // example, a subtotal of 11.50 with 1.50 of line discounts gives 10.
                double thisOrderTotalAmount = Math.Round((subTotalAmountByOrder - tlDiscountAmount), 2);
                ps = new PrintingSchema();
                ps.isUseFont = true;
                ps.fontName = "";
                ps.fontSize = 9;
                ps.fontStyle = FontStyle.Bold;
                ps.fontSizeUnit = GraphicsUnit.Point;

                ps.itemSA = StringAlignment.Near;
                ps.itemLA = StringAlignment.Near;

                ps.itemYTopPadding = 2;
                ps.itemYBottomPadding = 1;

                ps.printingItems = new List<PrintingItems>();
                pi = new PrintingItems();

                pi.itemDataType = "txt";
                // Full-width total row with no cell divisions.
                pi.itemData = "Total Amount : " + thisOrderTotalAmount.ToString();
                pi.itemWidth = 283;
                pi.itemBorder = Pens.White;

                ps.printingItems.Add(pi);

                psList.Add(ps);

                ps = new PrintingSchema();
                ps.isUseFont = true;
                ps.fontName = "";
                ps.fontSize = 9;
                ps.fontStyle = FontStyle.Bold;
                ps.fontSizeUnit = GraphicsUnit.Point;

                ps.itemSA = StringAlignment.Near;
                ps.itemLA = StringAlignment.Near;

                ps.itemYTopPadding = 1;
                ps.itemYBottomPadding = 1;

                ps.printingItems = new List<PrintingItems>();
                pi = new PrintingItems();

                pi.itemDataType = "txt";
                // Customer paid is the sum of the amounts tendered through both methods, with
                // BalanceOfCustomer not subtracted. For example, 30 + 20 prints 50 even when 5 was
                // given back.
                pi.itemData = "Customer Paid : " + (orderObj.AmountGivenByCustomerViaFirstPM + orderObj.AmountGivenByCustomerViaSecondPM).ToString();
                pi.itemWidth = 283;
                pi.itemBorder = Pens.White;

                ps.printingItems.Add(pi);

                psList.Add(ps);
                // Sale notes, when present, get a blue separator line followed by a full-width
                // notes row.
                if (orderObj.SaleOrderComments != null && !string.IsNullOrEmpty(orderObj.SaleOrderComments) && orderObj.SaleOrderComments.Length > 0)
                {
                    ps = new PrintingSchema();
                    ps.itemYTopPadding = 2;
                    ps.itemYBottomPadding = 2;
                    ps.printingItems = new List<PrintingItems>();
                    pi = new PrintingItems();

                    // A "line" item carries no text, only a width and a pen.
                    pi.itemDataType = "line";
                    pi.itemWidth = 283;
                    pi.itemBorder = Pens.Blue;
                    ps.printingItems.Add(pi);

                    psList.Add(ps);
                    ps = new PrintingSchema();
                    ps.isUseFont = true;
                    ps.fontName = "";
                    ps.fontSize = 9;
                    ps.fontStyle = FontStyle.Bold;
                    ps.fontSizeUnit = GraphicsUnit.Point;

                    ps.itemSA = StringAlignment.Near;
                    ps.itemLA = StringAlignment.Near;

                    ps.itemYTopPadding = 1;
                    ps.itemYBottomPadding = 1;

                    ps.printingItems = new List<PrintingItems>();
                    pi = new PrintingItems();
                    pi.itemDataType = "txt";

                    pi.itemData = "Customer Notes (Sale): " + orderObj.SaleOrderComments;
                    pi.itemWidth = 283;
                    pi.itemBorder = Pens.White;

                    ps.printingItems.Add(pi);

                    psList.Add(ps);
                }
                // Refund notes follow the same separator-plus-row pattern as sale notes and can
                // appear alongside them.
                if (orderObj.RefundOrderComments != null && !string.IsNullOrEmpty(orderObj.RefundOrderComments) && orderObj.RefundOrderComments.Length > 0)
                {
                    ps = new PrintingSchema();
                    ps.itemYTopPadding = 2;
                    ps.itemYBottomPadding = 2;
                    ps.printingItems = new List<PrintingItems>();
                    pi = new PrintingItems();

                    pi.itemDataType = "line";
                    pi.itemWidth = 283;
                    pi.itemBorder = Pens.Blue;
                    ps.printingItems.Add(pi);

                    psList.Add(ps);
                    ps = new PrintingSchema();
                    ps.isUseFont = true;
                    ps.fontName = "";
                    ps.fontSize = 9;
                    ps.fontStyle = FontStyle.Bold;
                    ps.fontSizeUnit = GraphicsUnit.Point;

                    ps.itemSA = StringAlignment.Near;
                    ps.itemLA = StringAlignment.Near;

                    ps.itemYTopPadding = 1;
                    ps.itemYBottomPadding = 1;

                    ps.printingItems = new List<PrintingItems>();
                    pi = new PrintingItems();
                    pi.itemDataType = "txt";
                    pi.itemData = "Customer Notes (Refund): " + orderObj.RefundOrderComments;
                    pi.itemWidth = 283;
                    pi.itemBorder = Pens.White;

                    ps.printingItems.Add(pi);

                    psList.Add(ps);
                }

                // Payment bookkeeping depends on isSold. A value of 1 credits pmList and may add
                // discount or free amounts, 0 credits rpmList, and any other value touches none of
                // the payment lists.
                if (orderObj.isSold == 1)
                {
                    // Single first method: that method's ID must be positive and the second ID
                    // zero. It is credited with the amount tendered minus BalanceOfCustomer; for
                    // example, 50 tendered with 8 given back credits 42. Entries are keyed by the
                    // ID as a string, so repeat orders through the same method merge into one
                    // entry.
                    if (orderObj.FirstPaymentMethodTypeID != 0 && orderObj.FirstPaymentMethodTypeID > 0
                           && orderObj.SecondPaymentMethodTypeID == 0)
                    {
                        int pmIndx = pmList.FindIndex(x => x.ID.Equals(orderObj.FirstPaymentMethodTypeID.ToString()));
                        if (pmIndx > -1)
                        {
                            pmList[pmIndx].AmountValue += ((orderObj.AmountGivenByCustomerViaFirstPM) - (orderObj.BalanceOfCustomer));
                        }
                        else
                        {
                            pmList.Add(new PaymentMethod() { ID = orderObj.FirstPaymentMethodTypeID.ToString(), FullName = orderObj.PrimaryPaymentMethodName, AmountValue = ((orderObj.AmountGivenByCustomerViaFirstPM) - (orderObj.BalanceOfCustomer)) });
                        }
                    }
                    else if (orderObj.SecondPaymentMethodTypeID != 0 && orderObj.SecondPaymentMethodTypeID > 0
                        && orderObj.FirstPaymentMethodTypeID == 0)
                    {
                        int pmIndx = pmList.FindIndex(x => x.ID.Equals(orderObj.SecondPaymentMethodTypeID.ToString()));

                        if (pmIndx > -1)
                        {
                            pmList[pmIndx].AmountValue += ((orderObj.AmountGivenByCustomerViaSecondPM) - (orderObj.BalanceOfCustomer));
                        }
                        else
                        {
                            pmList.Add(new PaymentMethod() { ID = orderObj.SecondPaymentMethodTypeID.ToString(), FullName = orderObj.SecondaryPaymentMethodName, AmountValue = ((orderObj.AmountGivenByCustomerViaSecondPM) - (orderObj.BalanceOfCustomer)) });
                        }
                    }
                    else if (orderObj.FirstPaymentMethodTypeID != 0 && orderObj.FirstPaymentMethodTypeID > 0 && orderObj.SecondPaymentMethodTypeID != 0 && orderObj.SecondPaymentMethodTypeID > 0)
                    {
                        int pmIndx = pmList.FindIndex(x => x.ID.Equals(orderObj.FirstPaymentMethodTypeID.ToString()));
                        if (pmIndx > -1)
                        {
                            // This sum cancels down to AmountGivenByCustomerViaFirstPM, so with a
                            // split payment the first method is credited its full tendered amount
                            // and BalanceOfCustomer is deducted from the second method. For
                            // example, 30 via the first method, 20 via the second and a balance of
                            // 5 credit 30 and 15.
                            double amtVal = orderObj.AmountGivenByCustomerViaFirstPM + orderObj.AmountGivenByCustomerViaSecondPM + (orderObj.BalanceOfCustomer);
                            amtVal -= orderObj.AmountGivenByCustomerViaSecondPM + (orderObj.BalanceOfCustomer);

                            pmList[pmIndx].AmountValue += amtVal;

                        }
                        else
                        {
                            double amtVal = orderObj.AmountGivenByCustomerViaFirstPM + orderObj.AmountGivenByCustomerViaSecondPM + (orderObj.BalanceOfCustomer);
                            amtVal -= orderObj.AmountGivenByCustomerViaSecondPM + (orderObj.BalanceOfCustomer);

                            pmList.Add(new PaymentMethod() { ID = orderObj.FirstPaymentMethodTypeID.ToString(), FullName = orderObj.PrimaryPaymentMethodName, AmountValue = amtVal });
                        }

                        // The second lookup runs after the first method may have been added. If
                        // both IDs are equal, the second credit therefore merges into that same
                        // entry.
                        pmIndx = pmList.FindIndex(x => x.ID.Equals(orderObj.SecondPaymentMethodTypeID.ToString()));
                        if (pmIndx > -1)
                        {
                            // This cancels down to AmountGivenByCustomerViaSecondPM less the
                            // balance. Both branches of each FindIndex test
                            // compute the same value; only the merge-or-add step differs.
                            double amtVal = orderObj.AmountGivenByCustomerViaFirstPM + orderObj.AmountGivenByCustomerViaSecondPM;
                            amtVal -= orderObj.AmountGivenByCustomerViaFirstPM + (orderObj.BalanceOfCustomer);

                            pmList[pmIndx].AmountValue += amtVal;
                        }
                        else
                        {
                            double amtVal = orderObj.AmountGivenByCustomerViaFirstPM + orderObj.AmountGivenByCustomerViaSecondPM;
                            amtVal -= orderObj.AmountGivenByCustomerViaFirstPM + (orderObj.BalanceOfCustomer);

                            pmList.Add(new PaymentMethod() { ID = orderObj.SecondPaymentMethodTypeID.ToString(), FullName = orderObj.SecondaryPaymentMethodName, AmountValue = amtVal });
                        }
                    }

                    // Partial discounts only, strictly between 0 and 100; a full discount is
                    // handled by the separate block below.
                    if (orderObj.Discount > 0 && orderObj.Discount < 100)
                    {
                        // Running total of subtotal minus the net amount taken. For example, a
                        // subtotal of 100 with 100 tendered and 10 given back adds 100 − 90 = 10.
                        discountOrdersTotalAmount += subTotalAmountByOrder - ((orderObj.AmountGivenByCustomerViaFirstPM + orderObj.AmountGivenByCustomerViaSecondPM) - (orderObj.BalanceOfCustomer));

                        // For a single-method order the method's discount entry gets the same
                        // difference, computed from that method's tendered amount alone.
                        if (orderObj.FirstPaymentMethodTypeID != 0 && orderObj.FirstPaymentMethodTypeID > 0
                       && orderObj.SecondPaymentMethodTypeID == 0)
                        {
                            int dpmIndx = dpmList.FindIndex(x => x.ID.Equals(orderObj.FirstPaymentMethodTypeID.ToString()));
                            if (dpmIndx > -1)
                            {

                                dpmList[dpmIndx].AmountValue += subTotalAmountByOrder - ((orderObj.AmountGivenByCustomerViaFirstPM) - (orderObj.BalanceOfCustomer));
                            }
                            else
                            {
                                dpmList.Add(new PaymentMethod() { ID = orderObj.FirstPaymentMethodTypeID.ToString(), FullName = orderObj.PrimaryPaymentMethodName, AmountValue = subTotalAmountByOrder - ((orderObj.AmountGivenByCustomerViaFirstPM) - (orderObj.BalanceOfCustomer)) });
                            }
                        }
                        else if (orderObj.SecondPaymentMethodTypeID != 0 && orderObj.SecondPaymentMethodTypeID > 0
                            && orderObj.FirstPaymentMethodTypeID == 0)
                        {
                            int dpmIndx = dpmList.FindIndex(x => x.ID.Equals(orderObj.SecondPaymentMethodTypeID.ToString()));

                            if (dpmIndx > -1)
                            {
                                dpmList[dpmIndx].AmountValue += subTotalAmountByOrder - ((orderObj.AmountGivenByCustomerViaSecondPM) - (orderObj.BalanceOfCustomer));
                            }
                            else
                            {
                                dpmList.Add(new PaymentMethod() { ID = orderObj.SecondPaymentMethodTypeID.ToString(), FullName = orderObj.SecondaryPaymentMethodName, AmountValue = subTotalAmountByOrder - ((orderObj.AmountGivenByCustomerViaSecondPM) - (orderObj.BalanceOfCustomer)) });
                            }
                        }
                        else if (orderObj.FirstPaymentMethodTypeID != 0 && orderObj.FirstPaymentMethodTypeID > 0 && orderObj.SecondPaymentMethodTypeID != 0 && orderObj.SecondPaymentMethodTypeID > 0)
                        {
                            // For split payments the discount is not derived from the amounts
                            // paid. Instead, each method gets half of Discount / 100 × subtotal,
                            // added to the entry keyed by its ID.
                            double disAmt = orderObj.Discount / 100;

                            int dpmIndx = dpmList.FindIndex(x => x.ID.Equals(orderObj.FirstPaymentMethodTypeID.ToString()));
                            if (dpmIndx > -1)
                            {

                                dpmList[dpmIndx].AmountValue += ((disAmt * subTotalAmountByOrder) / 2);
                            }
                            else
                            {
                                dpmList.Add(new PaymentMethod() { ID = orderObj.FirstPaymentMethodTypeID.ToString(), FullName = orderObj.PrimaryPaymentMethodName, AmountValue = ((disAmt * subTotalAmountByOrder) / 2) });
                            }

                            // As with pmList, equal IDs for both methods make the second half
                            // merge into the entry just added or updated.
                            dpmIndx = dpmList.FindIndex(x => x.ID.Equals(orderObj.SecondPaymentMethodTypeID.ToString()));

                            if (dpmIndx > -1)
                            {
                                dpmList[dpmIndx].AmountValue += ((disAmt * subTotalAmountByOrder) / 2);
                            }
                            else
                            {
                                dpmList.Add(new PaymentMethod() { ID = orderObj.SecondPaymentMethodTypeID.ToString(), FullName = orderObj.SecondaryPaymentMethodName, AmountValue = (((disAmt * subTotalAmountByOrder) / 2)) });
                            }
                        }
                    }

                    // Full discount of exactly 100: the whole order subtotal is booked as a free
                    // amount in fpmList, split evenly between the methods when two are used. For
                    // example, a subtotal of 40 paid by two methods adds 20 to each. The pmList
                    // credits above still apply to these orders.
                    if (orderObj.Discount > 0 && orderObj.Discount == 100)
                    {
                        if (orderObj.FirstPaymentMethodTypeID != 0 && orderObj.FirstPaymentMethodTypeID > 0
                       && orderObj.SecondPaymentMethodTypeID == 0)
                        {
                            int fpmIndx = fpmList.FindIndex(x => x.ID.Equals(orderObj.FirstPaymentMethodTypeID.ToString()));
                            if (fpmIndx > -1)
                            {

                                fpmList[fpmIndx].AmountValue += subTotalAmountByOrder;
                            }
                            else
                            {
                                fpmList.Add(new PaymentMethod() { ID = orderObj.FirstPaymentMethodTypeID.ToString(), FullName = orderObj.PrimaryPaymentMethodName, AmountValue = subTotalAmountByOrder });
                            }
                        }
                        else if (orderObj.SecondPaymentMethodTypeID != 0 && orderObj.SecondPaymentMethodTypeID > 0
                            && orderObj.FirstPaymentMethodTypeID == 0)
                        {
                            int fpmIndx = fpmList.FindIndex(x => x.ID.Equals(orderObj.SecondPaymentMethodTypeID.ToString()));

                            if (fpmIndx > -1)
                            {
                                fpmList[fpmIndx].AmountValue += subTotalAmountByOrder;
                            }
                            else
                            {
                                fpmList.Add(new PaymentMethod() { ID = orderObj.SecondPaymentMethodTypeID.ToString(), FullName = orderObj.SecondaryPaymentMethodName, AmountValue = subTotalAmountByOrder });
                            }
                        }
                        else if (orderObj.FirstPaymentMethodTypeID != 0 && orderObj.FirstPaymentMethodTypeID > 0 && orderObj.SecondPaymentMethodTypeID != 0 && orderObj.SecondPaymentMethodTypeID > 0)
                        {
                            // For a split free order each method's entry receives half the
                            // subtotal.
                            int fpmIndx = fpmList.FindIndex(x => x.ID.Equals(orderObj.FirstPaymentMethodTypeID.ToString()));
                            if (fpmIndx > -1)
                            {

                                fpmList[fpmIndx].AmountValue += subTotalAmountByOrder / 2;
                            }
                            else
                            {
                                fpmList.Add(new PaymentMethod() { ID = orderObj.FirstPaymentMethodTypeID.ToString(), FullName = orderObj.PrimaryPaymentMethodName, AmountValue = subTotalAmountByOrder / 2 });
                            }

                            fpmIndx = fpmList.FindIndex(x => x.ID.Equals(orderObj.SecondPaymentMethodTypeID.ToString()));

                            if (fpmIndx > -1)
                            {
                                fpmList[fpmIndx].AmountValue += subTotalAmountByOrder / 2;
                            }
                            else
                            {
                                fpmList.Add(new PaymentMethod() { ID = orderObj.SecondPaymentMethodTypeID.ToString(), FullName = orderObj.SecondaryPaymentMethodName, AmountValue = subTotalAmountByOrder / 2 });
                            }
                        }
                    }

                }
                else if (orderObj.isSold == 0)
                {
                    if (orderObj.FirstPaymentMethodTypeID != 0 && orderObj.FirstPaymentMethodTypeID > 0
                        && orderObj.SecondPaymentMethodTypeID == 0)
                    {
                        int rpmIndx = rpmList.FindIndex(x => x.ID.Equals(orderObj.FirstPaymentMethodTypeID.ToString()));
                        if (rpmIndx > -1)
                        {
                            rpmList[rpmIndx].AmountValue += ((orderObj.AmountGivenByCustomerViaFirstPM) - (orderObj.BalanceOfCustomer));

                        }
                        else
                        {
                            rpmList.Add(new PaymentMethod() { ID = orderObj.FirstPaymentMethodTypeID.ToString(), FullName = orderObj.PrimaryPaymentMethodName, AmountValue = ((orderObj.AmountGivenByCustomerViaFirstPM) - (orderObj.BalanceOfCustomer)) });

                        }
                    }
                    else if (orderObj.SecondPaymentMethodTypeID != 0 && orderObj.SecondPaymentMethodTypeID > 0
                        && orderObj.FirstPaymentMethodTypeID == 0)
                    {
                        int rpmIndx = rpmList.FindIndex(x => x.ID.Equals(orderObj.SecondPaymentMethodTypeID.ToString()));
                        if (rpmIndx > -1)
                        {
                            rpmList[rpmIndx].AmountValue += ((orderObj.AmountGivenByCustomerViaSecondPM) - (orderObj.BalanceOfCustomer));
                        }
                        else
                        {
                            rpmList.Add(new PaymentMethod() { ID = orderObj.SecondPaymentMethodTypeID.ToString(), FullName = orderObj.SecondaryPaymentMethodName, AmountValue = ((orderObj.AmountGivenByCustomerViaSecondPM) - (orderObj.BalanceOfCustomer)) });
                        }
                    }
                    else if (orderObj.FirstPaymentMethodTypeID != 0 && orderObj.FirstPaymentMethodTypeID > 0 && orderObj.SecondPaymentMethodTypeID != 0 && orderObj.SecondPaymentMethodTypeID > 0)
                    {
                        // As for sales, the first method is credited its full tendered amount,
                        // while the second method is credited its own tendered amount less
                        // BalanceOfCustomer.
                        int rpmIndx = rpmList.FindIndex(x => x.ID.Equals(orderObj.FirstPaymentMethodTypeID.ToString()));
                        if (rpmIndx > -1)
                        {
                            double amtVal = orderObj.AmountGivenByCustomerViaFirstPM + orderObj.AmountGivenByCustomerViaSecondPM + orderObj.BalanceOfCustomer;
                            amtVal -= (orderObj.AmountGivenByCustomerViaSecondPM) + (orderObj.BalanceOfCustomer);

                            rpmList[rpmIndx].AmountValue += amtVal;
                        }
                        else
                        {
                            double amtVal = orderObj.AmountGivenByCustomerViaFirstPM + orderObj.AmountGivenByCustomerViaSecondPM + orderObj.BalanceOfCustomer;
                            amtVal -= (orderObj.AmountGivenByCustomerViaSecondPM) + (orderObj.BalanceOfCustomer);

                            rpmList.Add(new PaymentMethod() { ID = orderObj.FirstPaymentMethodTypeID.ToString(), FullName = orderObj.PrimaryPaymentMethodName, AmountValue = amtVal });
                        }

                        rpmIndx = rpmList.FindIndex(x => x.ID.Equals(orderObj.SecondPaymentMethodTypeID.ToString()));
                        if (rpmIndx > -1)
                        {
                            double amtVal = orderObj.AmountGivenByCustomerViaFirstPM + orderObj.AmountGivenByCustomerViaSecondPM;
                            amtVal -= orderObj.AmountGivenByCustomerViaFirstPM + (orderObj.BalanceOfCustomer);

                            rpmList[rpmIndx].AmountValue += amtVal;
                        }
                        else
                        {
                            double amtVal = orderObj.AmountGivenByCustomerViaFirstPM + orderObj.AmountGivenByCustomerViaSecondPM;
                            amtVal -= orderObj.AmountGivenByCustomerViaFirstPM + (orderObj.BalanceOfCustomer);

                            rpmList.Add(new PaymentMethod() { ID = orderObj.SecondPaymentMethodTypeID.ToString(), FullName = orderObj.SecondaryPaymentMethodName, AmountValue = amtVal });
                        }
                    }
                }
                // Orders are counted per OrderType, keyed by its string form. The display name is
                // taken from the first order seen with that key.
                int odIndx = otList.FindIndex(x => x.ID.Equals(orderObj.OrderType.ToString()));
                if (odIndx > -1)
                {
                    otList[odIndx].OrderTypesCount += 1;

                }
                else
                {
                    otList.Add(new OrderType() { ID = orderObj.OrderType.ToString(), FullName = orderObj.OrderTypeName, OrderTypesCount = 1 });

                }

                // Recomputed after every order as the sum of pmList, so after the loop it holds
                // the final sales credit total. If orderList is empty it keeps its value from
                // before the call.
                netAmountOfParams = pmList.Sum(x => x.AmountValue);
            }

            // A blue rule separates the order blocks from the report totals.
            ps = new PrintingSchema();
            ps.itemYTopPadding = 2;
            ps.itemYBottomPadding = 2;
            ps.printingItems = new List<PrintingItems>();
            pi = new PrintingItems();

            pi.itemDataType = "line";
            pi.itemWidth = 283;
            pi.itemBorder = Pens.Blue;
            ps.printingItems.Add(pi);

            psList.Add(ps);

            ps = new PrintingSchema();
            ps.isUseFont = true;
            ps.fontName = "";
            ps.fontSize = 10;
            ps.fontStyle = FontStyle.Bold;
            ps.fontSizeUnit = GraphicsUnit.Point;

            ps.itemSA = StringAlignment.Near;
            ps.itemLA = StringAlignment.Near;

            ps.itemYTopPadding = 5;

            ps.printingItems = new List<PrintingItems>();
            pi = new PrintingItems();

            pi.itemDataType = "txt";
            // The gross figure is the summed line totals. The line totals already include every
            // order in the list, returned ones as well.
            pi.itemData = "Gross Amount : " + (Math.Round(grossAmountOfParams, 2).ToString());
            // Summary rows are single full-width cells.
            pi.itemWidth = 283;
            pi.itemBorder = Pens.White;

            ps.printingItems.Add(pi);

            psList.Add(ps);

            ps = new PrintingSchema();
            ps.isUseFont = true;
            ps.fontName = "";
            ps.fontSize = 10;
            ps.fontStyle = FontStyle.Bold;
            ps.fontSizeUnit = GraphicsUnit.Point;

            ps.itemSA = StringAlignment.Near;
            ps.itemLA = StringAlignment.Near;

            ps.itemYTopPadding = 3;

            ps.printingItems = new List<PrintingItems>();
            pi = new PrintingItems();

            pi.itemDataType = "txt";
            // The net amount is printed unrounded, unlike the gross figure above it.
            pi.itemData = "Net Amount : " + netAmountOfParams.ToString();
            pi.itemWidth = 283;
            pi.itemBorder = Pens.White;

            ps.printingItems.Add(pi);

            psList.Add(ps);

            ps = new PrintingSchema();
            ps.isUseFont = true;
            ps.fontName = "";
            ps.fontSize = 10;
            ps.fontStyle = FontStyle.Bold;
            ps.fontSizeUnit = GraphicsUnit.Point;

            ps.itemSA = StringAlignment.Near;
            ps.itemLA = StringAlignment.Near;

            ps.itemYTopPadding = 3;

            ps.printingItems = new List<PrintingItems>();
            pi = new PrintingItems();

            pi.itemDataType = "txt";
            // The tax total is printed unrounded and covers every product line of every order,
            // including tax-inclusive lines and returned orders.
            pi.itemData = "Tax Amount : " + taxTotalAmount.ToString();
            pi.itemWidth = 283;
            pi.itemBorder = Pens.White;

            ps.printingItems.Add(pi);

            psList.Add(ps);


            // A 12 pt centred heading opens the detailed breakdown.
            ps = new PrintingSchema();
            ps.isUseFont = true;
            ps.fontName = "";
            ps.fontSize = 12;
            ps.fontStyle = FontStyle.Bold;
            ps.fontSizeUnit = GraphicsUnit.Point;

            ps.itemSA = StringAlignment.Center;
            ps.itemLA = StringAlignment.Center;

            ps.itemYTopPadding = 5;
            ps.itemYBottomPadding = 4;

            ps.printingItems = new List<PrintingItems>();
            pi = new PrintingItems();

            pi.itemDataType = "txt";
            pi.itemData = "Full Report Details";
            pi.itemWidth = 283;
            pi.itemBorder = Pens.White;

            ps.printingItems.Add(pi);

            psList.Add(ps);

            // One count row per order type, in the order each type was first met in orderList.
            foreach (OrderType otObj in otList)
            {
                ps = new PrintingSchema();
                ps.isUseFont = true;
                ps.fontName = "";
                ps.fontSize = 10;
                ps.fontStyle = FontStyle.Bold;
                ps.fontSizeUnit = GraphicsUnit.Point;

                ps.itemSA = StringAlignment.Near;
                ps.itemLA = StringAlignment.Near;

                ps.itemYTopPadding = 2;
                ps.itemYBottomPadding = 2;

                ps.printingItems = new List<PrintingItems>();
                pi = new PrintingItems();

                pi.itemDataType = "txt";
                pi.itemData = "Total " + otObj.FullName + " Orders : " + otObj.OrderTypesCount.ToString();
                pi.itemWidth = 283;
                pi.itemBorder = Pens.White;

                ps.printingItems.Add(pi);

                psList.Add(ps);
            }

            ps = new PrintingSchema();
            ps.isUseFont = true;
            ps.fontName = "";
            ps.fontSize = 10;
            ps.fontStyle = FontStyle.Bold;
            ps.fontSizeUnit = GraphicsUnit.Point;

            ps.itemSA = StringAlignment.Near;
            ps.itemLA = StringAlignment.Near;

            ps.itemYTopPadding = 2;
            ps.itemYBottomPadding = 2;

            ps.printingItems = new List<PrintingItems>();
            pi = new PrintingItems();

            pi.itemDataType = "txt";
            // This repeats the gross figure already printed above the breakdown.
            pi.itemData = "Total Gross Amount : " + (Math.Round(grossAmountOfParams, 2).ToString());
            pi.itemWidth = 283;
            pi.itemBorder = Pens.White;

            ps.printingItems.Add(pi);

            psList.Add(ps);

            ps = new PrintingSchema();
            ps.isUseFont = true;
            ps.fontName = "";
            ps.fontSize = 10;
            ps.fontStyle = FontStyle.Bold;
            ps.fontSizeUnit = GraphicsUnit.Point;

            ps.itemSA = StringAlignment.Near;
            ps.itemLA = StringAlignment.Near;

            ps.itemYTopPadding = 2;
            ps.itemYBottomPadding = 2;

            ps.printingItems = new List<PrintingItems>();
            pi = new PrintingItems();

            pi.itemDataType = "txt";
            // The discount total is the rounded sum of dpmList, and the leading minus sign is
            // literal text.
            pi.itemData = "Total Discount Amount : -" + (Math.Round(dpmList.Sum(x => x.AmountValue), 2).ToString());
            pi.itemWidth = 283;
            pi.itemBorder = Pens.White;

            ps.printingItems.Add(pi);

            psList.Add(ps);

            ps = new PrintingSchema();
            ps.isUseFont = true;
            ps.fontName = "";
            ps.fontSize = 10;
            ps.fontStyle = FontStyle.Bold;
            ps.fontSizeUnit = GraphicsUnit.Point;

            ps.itemSA = StringAlignment.Near;
            ps.itemLA = StringAlignment.Near;

            ps.itemYTopPadding = 2;
            ps.itemYBottomPadding = 2;

            ps.printingItems = new List<PrintingItems>();
            pi = new PrintingItems();

            pi.itemDataType = "txt";
            // The returned total is the rounded sum of rpmList, printed with a literal minus sign.
            pi.itemData = "Total Returned Amount : -" + (Math.Round(rpmList.Sum(x => x.AmountValue), 2).ToString());
            pi.itemWidth = 283;
            pi.itemBorder = Pens.White;

            ps.printingItems.Add(pi);

            psList.Add(ps);

            ps = new PrintingSchema();
            ps.isUseFont = true;
            ps.fontName = "";
            ps.fontSize = 10;
            ps.fontStyle = FontStyle.Bold;
            ps.fontSizeUnit = GraphicsUnit.Point;

            ps.itemSA = StringAlignment.Near;
            ps.itemLA = StringAlignment.Near;

            ps.itemYTopPadding = 2;
            ps.itemYBottomPadding = 2;

            ps.printingItems = new List<PrintingItems>();
            pi = new PrintingItems();

            pi.itemDataType = "txt";
            // The free-orders total is the rounded sum of fpmList, printed with a literal minus
            // sign.
            pi.itemData = "Total Free Orders Amount : -" + (Math.Round(fpmList.Sum(x => x.AmountValue), 2).ToString());
            pi.itemWidth = 283;
            pi.itemBorder = Pens.White;

            ps.printingItems.Add(pi);

            psList.Add(ps);


            ps = new PrintingSchema();
            ps.itemYTopPadding = 2;
            ps.itemYBottomPadding = 2;
            ps.printingItems = new List<PrintingItems>();
            pi = new PrintingItems();

            pi.itemDataType = "line";
            pi.itemWidth = 283;
            pi.itemBorder = Pens.Blue;
            ps.printingItems.Add(pi);

            psList.Add(ps);

            ps = new PrintingSchema();
            ps.isUseFont = true;
            ps.fontName = "";
            ps.fontSize = 10;
            ps.fontStyle = FontStyle.Bold;
            ps.fontSizeUnit = GraphicsUnit.Point;

            ps.itemSA = StringAlignment.Near;
            ps.itemLA = StringAlignment.Near;

            ps.itemYTopPadding = 2;
            ps.itemYBottomPadding = 2;

            ps.printingItems = new List<PrintingItems>();
            pi = new PrintingItems();

            pi.itemDataType = "txt";
            // This is the same pmList sum as netAmountOfParams, here rounded to 2 places.
            pi.itemData = "Total Net Amount : " + (Math.Round(pmList.Sum(x => x.AmountValue), 2).ToString());
            pi.itemWidth = 283;
            pi.itemBorder = Pens.White;

            ps.printingItems.Add(pi);

            psList.Add(ps);

            // This ID marks which payment method counts as cash in the drawer, and it is compared
            // against the string IDs stored in pmList.
            string defaultCashInHandMethod = new PaymentMethodsM().GetDefaultCashInHandMethod();

            // Every method except the cash one gets its own total row, in pmList order. If the
            // cash ID is null or empty, no entry's ID equals it, so every method is listed here.
            foreach (PaymentMethod pmObj in pmList)
            {
                if (!pmObj.ID.Equals(defaultCashInHandMethod))
                {
                    ps = new PrintingSchema();
                    ps.isUseFont = true;
                    ps.fontName = "";
                    ps.fontSize = 10;
                    ps.fontStyle = FontStyle.Bold;
                    ps.fontSizeUnit = GraphicsUnit.Point;

                    ps.itemSA = StringAlignment.Near;
                    ps.itemLA = StringAlignment.Near;

                    ps.itemYTopPadding = 2;
                    ps.itemYBottomPadding = 2;

                    ps.printingItems = new List<PrintingItems>();
                    pi = new PrintingItems();

                    pi.itemDataType = "txt";
                    // For example, a card entry with an AmountValue of 123.456 prints "Total Card
                    // Amount : 123.46".
                    pi.itemData = "Total " + pmObj.FullName + " Amount : " + Math.Round(pmObj.AmountValue, 2).ToString();
                    pi.itemWidth = 283;
                    pi.itemBorder = Pens.White;

                    ps.printingItems.Add(pi);

                    psList.Add(ps);
                }
            }

            ps = new PrintingSchema();
            ps.itemYTopPadding = 2;
            ps.itemYBottomPadding = 2;
            ps.printingItems = new List<PrintingItems>();
            pi = new PrintingItems();

            pi.itemDataType = "line";
            pi.itemWidth = 283;
            pi.itemBorder = Pens.Blue;
            ps.printingItems.Add(pi);

            psList.Add(ps);

            // The cash-in-hand row appears only when a cash method ID is configured. It is printed
            // after a separator and shows that method's pmList credit unrounded, or 0 when no sale
            // used the method.
            if (!string.IsNullOrEmpty(defaultCashInHandMethod) && defaultCashInHandMethod.Length > 0)
            {
                ps = new PrintingSchema();
                ps.isUseFont = true;
                ps.fontName = "";
                ps.fontSize = 10;
                ps.fontStyle = FontStyle.Bold;
                ps.fontSizeUnit = GraphicsUnit.Point;

                ps.itemSA = StringAlignment.Near;
                ps.itemLA = StringAlignment.Near;

                ps.itemYTopPadding = 2;
                ps.itemYBottomPadding = 2;

                ps.printingItems = new List<PrintingItems>();
                pi = new PrintingItems();

                pi.itemDataType = "txt";
                pi.itemData = "Total Cash in Hand/Drawer : " + ((pmList.Where(x => x.ID.Equals(defaultCashInHandMethod)).FirstOrDefault() == null ? 0 : pmList.Where(x => x.ID.Equals(defaultCashInHandMethod)).FirstOrDefault().AmountValue).ToString());
                pi.itemWidth = 283;
                pi.itemBorder = Pens.White;

                ps.printingItems.Add(pi);

                psList.Add(ps);
            }

            // Publishes the completed layout to the field only now, replacing any previous list as
            // a whole.
            this.psList = psList;
        }

    }
}
