/*
 * Turns the current sale order into a receipt layout. The layout is an ordered list of
 * PrintingSchema rows, and each row holds PrintingItems cells that are text ("txt"), an image
 * ("img") or a horizontal rule ("line"). Each cell has an x offset and a width inside a band 188
 * units wide. Premises data (logo, address, phone, tax numbers and name) is found through the
 * employee id stored in the WPF application properties. Order facts, totals and QR payloads come
 * from the pOSSaleOrder field, and an optional heading comes from invoiceHeaderType. Custom text
 * records from RecieptM are inserted at four fixed points. Nothing is drawn here: the finished
 * list replaces psList only at the very end.
 */
using POS.Model;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Linq.Expressions;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace POS.PrintingSvc

{
public partial class OrderPrinting
    {

        /// <summary>
        /// Builds the rows top to bottom in the order they will print: logo, shop details, order
        /// facts, item table, totals, payment, notes, footer text and QR codes. pOSSaleOrder must
        /// be loaded before the call, including a non-null ProductsList, because every section
        /// reads it directly. Each section creates a fresh PrintingSchema and fresh PrintingItems
        /// and appends them, so the order of items inside a row is its left-to-right cell order.
        /// Because the result is assigned only on the last line, an exception from any lookup or
        /// conversion leaves psList as it was.
        /// </summary>
        void PopulateItemsFor50MMToBePrinted()
        {
            // Rows are gathered in this local list and handed to psList in a single assignment at
            // the end, so psList never holds a half-built receipt.
            List<PrintingSchema> tempPsList = new List<PrintingSchema>();
            // This first row carries only the logo image, so it sets a centered alignment but no
            // font settings.
            PrintingSchema ps = new PrintingSchema();
            ps.itemSA = StringAlignment.Center;
            ps.printingItems = new List<PrintingItems>();
            // ps and pi act as the "current row" and "current cell". Every later section reassigns
            // both before filling them, so no setting carries over from one row into the next.
            PrintingItems pi = new PrintingItems();

            // Application.Current.Properties returns null for a key that was never set, so
            // ToString throws here when "EmployeeId" is missing. Convert.ToInt32 throws when the
            // stored text is not a whole number.
            int UserID = Convert.ToInt32(Application.Current.Properties["EmployeeId"].ToString());
            // The logged-in employee's contact record supplies PremisesId. That premises record
            // then drives the logo, address, phone, tax rows and the thank-you line.
            Contact GetLoggedInEmp = new ContactsM().SelectSingleContact(UserID);
            Premise premises = new PremisesM().SelectSingleRecord(Convert.ToInt32(GetLoggedInEmp.PremisesId));

            #region Print Logo
            // The stream is not disposed because an Image created by Image.FromStream needs its
            // source stream to stay open for as long as the image is used.
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            // premises.PImage is a WPF bitmap, and the printing items hold System.Drawing images.
            // The WPF frame is therefore encoded to BMP bytes in memory and read back through
            // GDI+.
            BmpBitmapEncoder encoder = new BmpBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(premises.PImage));
            encoder.Save(ms);
            pi.itemDataType = "img";
            pi.itemData = System.Drawing.Image.FromStream(ms);
            // The 165 by 69 box keeps the logo inside the 188-unit width that every full-width row
            // below uses.
            pi.itemWidth = 165;
            pi.itemHeight = 69;
            ps.printingItems.Add(pi);
            tempPsList.Add(ps);
            #endregion

            #region Print Address
            // This row prints when either part exists. The two parts are joined with a space, and
            // a null part concatenates as empty text. For example, a null Address with City
            // "North" prints " North".
            if (!string.IsNullOrEmpty(premises.Address) || !string.IsNullOrEmpty(premises.City))
            {
                ps = new PrintingSchema();
                ps.isUseFont = true;
                ps.fontName = "";
                ps.fontSize = 7;
                ps.fontStyle = System.Drawing.FontStyle.Bold;
                ps.fontSizeUnit = GraphicsUnit.Point;
                ps.itemSA = StringAlignment.Center;
                ps.itemLA = StringAlignment.Center;
                ps.printingItems = new List<PrintingItems>();
                pi = new PrintingItems();
                pi.itemDataType = "txt";
                pi.itemData = premises.Address + " " + premises.City;
                pi.itemWidth = 188;
                ps.printingItems.Add(pi);
                tempPsList.Add(ps);
            }
            #endregion
            #region Print Invoice Header
            // invoiceHeaderType is a class field. When it is null or empty, no header row is added
            // and the rows below simply move up.
            if (!string.IsNullOrEmpty(invoiceHeaderType))
            {
                ps = new PrintingSchema();
                ps.isUseFont = true;
                ps.fontName = "";
                ps.fontSize = 7;
                ps.fontStyle = System.Drawing.FontStyle.Bold;
                ps.fontSizeUnit = GraphicsUnit.Point;
                ps.itemSA = StringAlignment.Center;
                ps.itemLA = StringAlignment.Center;
                ps.printingItems = new List<PrintingItems>();
                pi = new PrintingItems();
                pi.itemDataType = "txt";
                pi.itemData = invoiceHeaderType;
                pi.itemXPosition = 0;
                pi.itemWidth = 188;
                ps.printingItems.Add(pi);
                tempPsList.Add(ps);
            }
            #endregion
            #region Print Phone
            // The phone row is added only when the premises record has a phone value; otherwise
            // the section is skipped entirely.
            if (!string.IsNullOrEmpty(premises.Phone))
            {
                ps = new PrintingSchema();
                ps.isUseFont = true;
                ps.fontName = "";
                ps.fontSize = 7;
                ps.fontStyle = System.Drawing.FontStyle.Bold;
                ps.fontSizeUnit = GraphicsUnit.Point;
                ps.itemSA = StringAlignment.Center;
                ps.itemLA = StringAlignment.Center;
                ps.printingItems = new List<PrintingItems>();
                pi = new PrintingItems();
                pi.itemDataType = "txt";
                pi.itemData = premises.Phone; 
                pi.itemXPosition = 0;
                pi.itemWidth = 188;
                ps.printingItems.Add(pi);
                tempPsList.Add(ps);
            }
            #endregion

            #region CustomTextField1

            // Records from AllRecords(true, 1) are used twice. Entries whose CustomTextSetting is
            // "1" print here, right after the phone row. Entries whose setting is "2" print after
            // the Date & Time row, where the same list is fetched again.
            List<Reciept> custList = new RecieptM().AllRecords(true, 1);

            foreach (Reciept rc in custList)
            {
                // The setting is compared as exact text, so values such as "01" or " 1" do not
                // match. Calling Equals on a null CustomTextSetting throws.
                if(rc.CustomTextSetting.Equals("1"))
                {
                    ps = new PrintingSchema();
                    ps.isUseFont = true;
                    ps.fontName = "";
                    ps.fontSize = 7;
                    ps.fontStyle = System.Drawing.FontStyle.Bold;
                    ps.fontSizeUnit = GraphicsUnit.Point;
                    ps.itemSA = StringAlignment.Center;
                    ps.itemLA = StringAlignment.Far;
                    ps.printingItems = new List<PrintingItems>();
                    pi = new PrintingItems();
                    pi.itemDataType = "txt";
                    pi.itemData = rc.CustomText;
                    pi.itemXPosition = 0;
                    pi.itemWidth = 188;
                    ps.printingItems.Add(pi);
                    tempPsList.Add(ps);
                }
            }
            #endregion

            #region Print NTN
            // The two-cell label/value rows start here. The label cell sits at x 0 with width 80
            // and the value cell at x 80 with width 108, and 80 + 108 = 188 spans the full band.
            // Every row down to Date & Time reuses this split, so changing one width means
            // changing the matching offset as well.
            if (!string.IsNullOrEmpty(premises.NTN))
            {
                ps = new PrintingSchema();
                ps.isUseFont = true;
                ps.fontName = "";
                ps.fontSize = 7;
                ps.fontStyle = System.Drawing.FontStyle.Bold;
                ps.fontSizeUnit = GraphicsUnit.Point;
                ps.itemSA = StringAlignment.Near;
                ps.itemLA = StringAlignment.Center;
                ps.printingItems = new List<PrintingItems>();

                pi = new PrintingItems();
                pi.itemDataType = "txt";
                pi.itemData = "National Tax Number ";
                pi.itemXPosition = 0;
                pi.itemWidth = 80;
                // Only this label cell sets itemInnerWidth. The STRN label row below leaves it at
                // its default.
                pi.itemInnerWidth = 80;
                pi.itemBorder = Pens.Blue;
                ps.printingItems.Add(pi);

                pi = new PrintingItems();
                pi.itemDataType = "txt";
                pi.itemData = premises.NTN;
                pi.itemXPosition = 80;
                pi.itemWidth = 108;
                pi.itemBorder = Pens.Blue;
                ps.printingItems.Add(pi);

                tempPsList.Add(ps);
            }
            #endregion
            #region Print STRN
            // Like NTN, the STRN row is skipped when the premises record has no value for it.
            if (!string.IsNullOrEmpty(premises.STRN))
            {
                ps = new PrintingSchema();
                ps.isUseFont = true;
                ps.fontName = "";
                ps.fontSize = 7;
                ps.fontStyle = System.Drawing.FontStyle.Bold;
                ps.fontSizeUnit = GraphicsUnit.Point;
                ps.itemSA = StringAlignment.Near;
                ps.itemLA = StringAlignment.Far;
                ps.printingItems = new List<PrintingItems>();

                pi = new PrintingItems();
                pi.itemDataType = "txt";
                pi.itemData = " STRN ";
                pi.itemXPosition = 0;
                pi.itemWidth = 80;
                pi.itemBorder = Pens.Blue;
                ps.printingItems.Add(pi);

                pi = new PrintingItems();
                pi.itemDataType = "txt";
                pi.itemData = premises.STRN;
                pi.itemXPosition = 80;
                pi.itemWidth = 108;
                pi.itemBorder = Pens.Blue;
                ps.printingItems.Add(pi);

                tempPsList.Add(ps);
            }
            #endregion

            #region Print Order Type
            // Unlike the NTN and STRN rows, the order type row is always printed. An empty
            // OrderTypeName still produces the row, with a blank value cell.
            ps = new PrintingSchema();
            ps.isUseFont = true;
            ps.fontName = "";
            ps.fontSize = 7;
            ps.fontStyle = System.Drawing.FontStyle.Bold;
            ps.fontSizeUnit = GraphicsUnit.Point;
            ps.itemSA = StringAlignment.Near;
            ps.itemLA = StringAlignment.Far;
            ps.printingItems = new List<PrintingItems>();

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            pi.itemData = " Order Type ";
            pi.itemXPosition = 0;
            pi.itemWidth = 80;
            pi.itemBorder = Pens.Blue;
            ps.printingItems.Add(pi);

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            pi.itemData = pOSSaleOrder.OrderTypeName;
            pi.itemXPosition = 80;
            pi.itemWidth = 108;
            pi.itemBorder = Pens.Blue;
            ps.printingItems.Add(pi);

            tempPsList.Add(ps);
            #endregion

            #region Cashier

            // The cashier name comes from the order's EmployeeFullName, not from the contact
            // looked up at the top. A receipt printed by a different logged-in user therefore
            // still shows the order's own cashier.
            ps = new PrintingSchema();
            ps.isUseFont = true;
            ps.fontName = "";
            ps.fontSize = 7;
            ps.fontStyle = System.Drawing.FontStyle.Bold;
            ps.fontSizeUnit = GraphicsUnit.Point;
            ps.itemSA = StringAlignment.Near;
            ps.itemLA = StringAlignment.Far;
            ps.printingItems = new List<PrintingItems>();

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            pi.itemData = " Cashier ";
            pi.itemXPosition = 0;
            pi.itemWidth = 80;
            pi.itemBorder = Pens.Blue;
            ps.printingItems.Add(pi);

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            pi.itemData = pOSSaleOrder.EmployeeFullName;
            pi.itemXPosition = 80;
            pi.itemWidth = 108;
            pi.itemBorder = Pens.Blue;
            ps.printingItems.Add(pi);

            tempPsList.Add(ps);

            #endregion
            #region Payment Type from -> to

            ps = new PrintingSchema();
            ps.isUseFont = true;
            ps.fontName = "";
            ps.fontSize = 7;
            ps.fontStyle = System.Drawing.FontStyle.Bold;
            ps.fontSizeUnit = GraphicsUnit.Point;
            ps.itemSA = StringAlignment.Near;
            ps.itemLA = StringAlignment.Center;
            ps.printingItems = new List<PrintingItems>();

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            pi.itemData = " Payment Method Type ";
            pi.itemXPosition = 0;
            pi.itemWidth = 80;
            pi.itemBorder = Pens.Blue;
            ps.printingItems.Add(pi);

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            // The secondary method is appended after "+ " only when it has text. "Cash" with
            // "Card" prints "Cash + Card". "Cash" alone prints "Cash " with a trailing space,
            // because the joining space is always added.
            pi.itemData = pOSSaleOrder.PrimaryPaymentMethodName + " " + (!string.IsNullOrEmpty(pOSSaleOrder.SecondaryPaymentMethodName) && pOSSaleOrder.SecondaryPaymentMethodName.Length > 0 ? "+ " + pOSSaleOrder.SecondaryPaymentMethodName : "");
            pi.itemXPosition = 80;
            pi.itemWidth = 108;
            pi.itemBorder = Pens.Blue;
            ps.printingItems.Add(pi);

            tempPsList.Add(ps);

            #endregion

            #region Invoice Type 
            ps = new PrintingSchema();
            ps.isUseFont = true;
            ps.fontName = "";
            ps.fontSize = 7;
            ps.fontStyle = System.Drawing.FontStyle.Bold;
            ps.fontSizeUnit = GraphicsUnit.Point;
            ps.itemSA = StringAlignment.Near;
            ps.itemLA = StringAlignment.Far;
            ps.printingItems = new List<PrintingItems>();

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            pi.itemData = " Invoice Type ";
            pi.itemXPosition = 0;
            pi.itemWidth = 80;
            pi.itemBorder = Pens.Blue;
            ps.printingItems.Add(pi);

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            // The invoice type is chosen by two fields. isSold 1 with AmountAfterOrderAdjustment 0
            // gives "Sale Invoice". isSold 1 with any non-zero adjustment (for example 250) gives
            // "Adjusted Sale Invoice". Any other isSold value gives "Returned Sale Invoice",
            // whatever the adjustment.
            pi.itemData = pOSSaleOrder.isSold == 1 && pOSSaleOrder.AmountAfterOrderAdjustment == 0 ? "Sale Invoice" : (pOSSaleOrder.isSold == 1 && pOSSaleOrder.AmountAfterOrderAdjustment != 0 ? "Adjusted Sale Invoice" : "Returned Sale Invoice");
            pi.itemXPosition = 80;
            pi.itemWidth = 108;
            pi.itemBorder = Pens.Blue;
            ps.printingItems.Add(pi);

            tempPsList.Add(ps);
            #endregion Invoice Type

            #region Order Num
            ps = new PrintingSchema();
            ps.isUseFont = true;
            ps.fontName = "";
            ps.fontSize = 7;
            ps.fontStyle = System.Drawing.FontStyle.Bold;
            ps.fontSizeUnit = GraphicsUnit.Point;
            ps.itemSA = StringAlignment.Near;
            ps.itemLA = StringAlignment.Center;
            ps.printingItems = new List<PrintingItems>();

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            pi.itemData = " Order # ";
            pi.itemXPosition = 0;
            pi.itemWidth = 80;
            pi.itemBorder = Pens.Blue;
            ps.printingItems.Add(pi);

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            pi.itemData = pOSSaleOrder.OrderNum;
            pi.itemXPosition = 80;
            pi.itemWidth = 108;
            // The order number cell sets an inner width of 100 inside its 108-unit cell; the other
            // value cells in this block leave itemInnerWidth unset.
            pi.itemInnerWidth = 100;
            pi.itemBorder = Pens.Blue;
            ps.printingItems.Add(pi);

            tempPsList.Add(ps);
            #endregion

            #region Date&Time
            ps = new PrintingSchema();
            ps.isUseFont = true;
            ps.fontName = "";
            ps.fontSize = 7;
            ps.fontStyle = System.Drawing.FontStyle.Bold;
            ps.fontSizeUnit = GraphicsUnit.Point;
            ps.itemSA = StringAlignment.Near;
            ps.itemLA = StringAlignment.Center;
            ps.printingItems = new List<PrintingItems>();

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            pi.itemData = "Date & Time ";
            pi.itemXPosition = 0;
            pi.itemWidth = 80;
            pi.itemBorder = Pens.Blue;
            ps.printingItems.Add(pi);

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            // The order's date and time strings are printed as stored, joined by "   &   ". No
            // formatting is applied here, so their appearance depends entirely on how pOSSaleOrder
            // filled _Date and _Time.
            pi.itemData = pOSSaleOrder._Date + "   &   " + pOSSaleOrder._Time;
            pi.itemXPosition = 80;
            pi.itemWidth = 108;
            pi.itemBorder = Pens.Blue;
            ps.printingItems.Add(pi);

            tempPsList.Add(ps);
            #endregion

            // The same group 1 records are fetched again. This time only the entries with setting
            // "2" are printed, placing them between the order facts and the item table.
            custList = new RecieptM().AllRecords(true, 1);
            foreach (Reciept rc in custList)
            {
                if (rc.CustomTextSetting.Equals("2"))
                {
                    ps = new PrintingSchema();
                    ps.isUseFont = true;
                    ps.fontName = "";
                    ps.fontSize = 7;
                    ps.fontStyle = System.Drawing.FontStyle.Bold;
                    ps.fontSizeUnit = GraphicsUnit.Point;
                    ps.itemSA = StringAlignment.Center;
                    ps.itemLA = StringAlignment.Far;
                    ps.printingItems = new List<PrintingItems>();
                    pi = new PrintingItems();
                    pi.itemDataType = "txt";
                    pi.itemData = rc.CustomText;
                    pi.itemXPosition = 0;
                    pi.itemWidth = 188;
                    ps.printingItems.Add(pi);
                    tempPsList.Add(ps);
                }
            }
            #region Items List 
            #region Items List (Headers)
            // The item table grid is Product Name 0–59, Qty 59–94, Price 94–139 and Sub Total
            // 139–188. The widths 59 + 35 + 45 + 49 = 188 fill the band. The value rows inside the
            // loop repeat these exact offsets and widths so each figure lines up under its
            // heading.
            ps = new PrintingSchema();
            ps.isUseFont = true;
            ps.fontName = "";
            ps.fontSize = 7;
            ps.fontStyle = System.Drawing.FontStyle.Bold;
            ps.fontSizeUnit = GraphicsUnit.Point;
            ps.itemSA = StringAlignment.Near;
            ps.itemLA = StringAlignment.Center;
            ps.printingItems = new List<PrintingItems>();

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            pi.itemData = "Product Name";
            pi.itemWidth = 59;
            pi.itemBorder = Pens.Blue;
            ps.printingItems.Add(pi);

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            pi.itemData = "Qty";
            pi.itemWidth = 35;
            pi.itemXPosition = 59;
            pi.itemBorder = Pens.Blue;
            ps.printingItems.Add(pi);

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            pi.itemData = "Price";
            pi.itemWidth = 45;
            pi.itemXPosition = 94;
            pi.itemBorder = Pens.Blue;
            ps.printingItems.Add(pi);

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            pi.itemData = "Sub Total";
            pi.itemWidth = 49;
            pi.itemXPosition = 139;
            pi.itemBorder = Pens.Blue;
            ps.printingItems.Add(pi);

            tempPsList.Add(ps);
            #endregion
            // Tax is tallied in two separate totals. Tax not included in the price is counted in
            // totalTaxAmount and also added to totalPrice. Tax already included in PricePerUnit is
            // only counted in totalTaxAmountInclusive, so it is never added to totalPrice twice.
            double totalTaxAmount = 0;
            double totalTaxAmountInclusive = 0;
            // Each product produces two rows: a full-width name row, then a value row laid on the
            // header grid. A receipt with 3 products therefore adds 6 rows here.
            foreach (PosSaleOrderProducts item in pOSSaleOrder.ProductsList)
            {
                #region Items List
                #region Items List (Product Name)
                ps = new PrintingSchema();
                ps.isUseFont = true;
                ps.fontName = "";
                ps.fontSize = 7;
                ps.fontStyle = System.Drawing.FontStyle.Regular;
                ps.fontSizeUnit = GraphicsUnit.Point;
                ps.itemSA = StringAlignment.Near;
                ps.itemLA = StringAlignment.Near;
                ps.printingItems = new List<PrintingItems>();

                pi = new PrintingItems();
                pi.itemDataType = "txt";
                // A non-empty SaleNote goes on a second line in parentheses, so "Tea" with the
                // note "no sugar" prints "Tea", then "(no sugar)" beneath it. SaleNote.Length
                // throws if the note is null.
                pi.itemData = item.SaleNote.Length > 0 ? item.ProductName + "\n(" + item.SaleNote + ")" : item.ProductName;
                pi.itemWidth = 188;
                pi.itemInnerWidth = 180;
                pi.itemBorder = Pens.Blue;
                ps.printingItems.Add(pi);
                tempPsList.Add(ps);
                #endregion
                #region Items List Values
                ps = new PrintingSchema();
                ps.isUseFont = true;
                ps.fontName = "";
                ps.fontSize = 7;
                ps.fontStyle = System.Drawing.FontStyle.Regular;
                ps.fontSizeUnit = GraphicsUnit.Point;
                ps.itemSA = StringAlignment.Near;
                ps.itemLA = StringAlignment.Near;
                ps.printingItems = new List<PrintingItems>();

                pi = new PrintingItems();
                pi.itemDataType = "txt";
                // The name already sits on the row above, so a single space fills the Product Name
                // column. This keeps four cells in the row, matching the header columns.
                pi.itemData = " ";
                pi.itemWidth = 59;
                pi.itemBorder = Pens.Blue;
                ps.printingItems.Add(pi);

                pi = new PrintingItems();
                pi.itemDataType = "txt";
                pi.itemData = item.Quantity.ToString();
                pi.itemWidth = 35;
                pi.itemXPosition = 59;
                pi.itemBorder = Pens.Blue;
                ps.printingItems.Add(pi);

                pi = new PrintingItems();
                pi.itemDataType = "txt";
                pi.itemData = item.PricePerUnit.ToString();
                pi.itemWidth = 45;
                pi.itemXPosition = 94;
                pi.itemBorder = Pens.Blue;
                ps.printingItems.Add(pi);
                pi = new PrintingItems();
                pi.itemDataType = "txt";
                // The line total is rounded to two places for display only. For example, quantity
                // 3 at price 12.5 shows 37.5. totalPrice below adds the unrounded product.
                pi.itemData = Math.Round(item.Quantity * item.PricePerUnit, 2).ToString();
                pi.itemWidth = 49;
                pi.itemXPosition = 139;
                pi.itemBorder = Pens.Blue;
                ps.printingItems.Add(pi);

                tempPsList.Add(ps);

                #endregion

                // totalPrice is a class field that this method only adds to, so whatever value it
                // holds on entry becomes part of the subtotal, discount and total. For example,
                // starting from 0 with 2 × 50 and an exclusive tax of 16, it ends at 116, and
                // totalTaxAmount ends at 16.
                totalPrice += (item.Quantity * item.PricePerUnit);
                if (!item.isTaxIncludedInPrice)
                {
                    totalTaxAmount += item.TaxAmount;
                    totalPrice += item.TaxAmount;
                }
                else
                {
                    totalTaxAmountInclusive += item.TaxAmount;
                }
                #endregion
            }
            // Records from AllRecords(true, 2) are also used twice. Entries with setting "1" print
            // here, between the item table and the subtotal, in 8-point bold with 5 units of top
            // padding. Entries with setting "2" print after the thank-you line.
            custList = new RecieptM().AllRecords(true, 2);

            foreach (Reciept rc in custList)
            {
                if (rc.CustomTextSetting.Equals("1"))
                {
                    ps = new PrintingSchema();
                    ps.isUseFont = true;
                    ps.fontName = "";
                    ps.fontSize = 8;
                    ps.fontStyle = System.Drawing.FontStyle.Bold;
                    ps.fontSizeUnit = GraphicsUnit.Point;
                    ps.itemSA = StringAlignment.Near;
                    ps.itemLA = StringAlignment.Near;
                    ps.itemYTopPadding = 5;
                    ps.printingItems = new List<PrintingItems>();
                    pi = new PrintingItems();
                    pi.itemDataType = "txt";
                    pi.itemData = rc.CustomText;
                    pi.itemWidth = 188;
                    pi.itemBorder = Pens.White;
                    ps.printingItems.Add(pi);
                    tempPsList.Add(ps);
                }
            }
            #region Sub total
            ps = new PrintingSchema();
            ps.isUseFont = true;
            ps.fontName = "";
            ps.fontSize = 9;
            ps.fontStyle = System.Drawing.FontStyle.Bold;
            ps.fontSizeUnit = GraphicsUnit.Point;
            ps.itemSA = StringAlignment.Near;
            ps.itemLA = StringAlignment.Near;
            ps.itemYTopPadding = 1;
            ps.printingItems = new List<PrintingItems>();

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            // The subtotal already includes exclusive tax, because that tax was added into
            // totalPrice inside the loop.
            pi.itemData = "Subtotal Amount \n " + Math.Round(totalPrice, 2);
            pi.itemWidth = 110;
            pi.itemBorder = Pens.Blue;
            ps.printingItems.Add(pi);
            pi = new PrintingItems();
            pi.itemDataType = "txt";
            // The tax cell shows the exclusive tax total whenever it is above zero, and otherwise
            // the inclusive total. In the example above, TaxPercentage 16 prints "Tax 16%" with 16
            // beneath. If every product had inclusive tax, the inclusive sum is shown instead.
            // When both kinds are present, only the exclusive sum appears.
            pi.itemData = "Tax " + pOSSaleOrder.TaxPercentage + "% \n " + (totalTaxAmount > 0 ? Math.Round(totalTaxAmount, 2) : Math.Round(totalTaxAmountInclusive, 2));
            pi.itemWidth = 78;
            pi.itemXPosition = 110;
            pi.itemBorder = Pens.Blue;
            ps.printingItems.Add(pi);
            tempPsList.Add(ps);
            #endregion
            #region Discount Amount
            ps = new PrintingSchema();
            ps.isUseFont = true;
            ps.fontName = "";
            ps.fontSize = 9;
            ps.fontStyle = System.Drawing.FontStyle.Bold;
            ps.fontSizeUnit = GraphicsUnit.Point;
            ps.itemSA = StringAlignment.Near;
            ps.itemLA = StringAlignment.Near;
            ps.itemYTopPadding = 1;
            ps.printingItems = new List<PrintingItems>();

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            // The discount is treated as a percentage of totalPrice, including exclusive tax. With
            // a Discount of 10 held as a floating value and a totalPrice of 116, the text reads
            // "Discount 10%  (-11.6)".
            pi.itemData = "Discount " + pOSSaleOrder.Discount + "%  (-" + Math.Round(((pOSSaleOrder.Discount / 100) * totalPrice), 2) + ")";
            pi.itemWidth = 188;
            pi.itemBorder = Pens.White;
            ps.printingItems.Add(pi);

            tempPsList.Add(ps);
            #endregion

            #region Total Amount separator
            // Separator rows have no font. They hold one "line" cell across the full 188 width,
            // with 2 units of padding above and below. The same pattern is repeated wherever a
            // rule is needed further down.
            ps = new PrintingSchema();
            ps.itemYTopPadding = 2;
            ps.itemYBottomPadding = 2;
            ps.printingItems = new List<PrintingItems>();

            pi = new PrintingItems();
            pi.itemDataType = "line";
            pi.itemWidth = 188;
            pi.itemBorder = Pens.Blue;
            ps.printingItems.Add(pi);

            tempPsList.Add(ps);
            #endregion
            #region Total Amount
            // The total is recomputed with the same discount formula as the discount line. With
            // 116 and 10 percent it gives 104.4. This rounded value is printed and also drives the
            // change calculation below.
            double totalAMount = Math.Round(totalPrice - ((pOSSaleOrder.Discount / 100) * totalPrice), 2);
            ps = new PrintingSchema();

            ps.isUseFont = true;
            ps.fontName = "";
            ps.fontSize = 9;
            ps.fontStyle = System.Drawing.FontStyle.Bold;
            ps.fontSizeUnit = GraphicsUnit.Point;
            ps.itemSA = StringAlignment.Near;
            ps.itemLA = StringAlignment.Near;
            ps.itemYTopPadding = 2;
            ps.itemYBottomPadding = 1;
            ps.printingItems = new List<PrintingItems>();

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            pi.itemData = "Total Amount : " + totalAMount;
            pi.itemWidth = 188;
            pi.itemBorder = Pens.White;
            ps.printingItems.Add(pi);

            tempPsList.Add(ps);
            #endregion

            #region Comments (sale) *Optional 

            // Sale notes get their own separator first and print in 10-point bold, the largest
            // text on the receipt. When there are no notes, neither the rule nor the text row is
            // added.
            if (!string.IsNullOrEmpty(pOSSaleOrder.SaleOrderComments) && pOSSaleOrder.SaleOrderComments.Length > 0)
            {
                ps = new PrintingSchema();
                ps.itemYTopPadding = 2;
                ps.itemYBottomPadding = 2;
                ps.printingItems = new List<PrintingItems>();

                pi = new PrintingItems();
                pi.itemDataType = "line";
                pi.itemWidth = 188;
                pi.itemBorder = Pens.Blue;
                ps.printingItems.Add(pi);

                tempPsList.Add(ps);

                ps = new PrintingSchema();
                ps.isUseFont = true;
                ps.fontName = "";
                ps.fontSize = 10;
                ps.fontStyle = System.Drawing.FontStyle.Bold;
                ps.fontSizeUnit = GraphicsUnit.Point;
                ps.itemSA = StringAlignment.Near;
                ps.itemLA = StringAlignment.Near;
                ps.itemYTopPadding = 1;
                ps.itemYBottomPadding = 1;
                ps.printingItems = new List<PrintingItems>();

                pi = new PrintingItems();
                pi.itemDataType = "txt";
                pi.itemData = " Customer Notes (Sale): " + pOSSaleOrder.SaleOrderComments;
                pi.itemWidth = 188;
                pi.itemBorder = Pens.White;
                ps.printingItems.Add(pi);

                tempPsList.Add(ps);
            }
            #endregion
            #region Comments (Refund) *Optional 

            // Refund notes follow the same pattern, independently of the sale notes. A receipt can
            // carry both blocks, each with its own separator above it.
            if (!string.IsNullOrEmpty(pOSSaleOrder.RefundOrderComments) && pOSSaleOrder.RefundOrderComments.Length > 0)
            {
                ps = new PrintingSchema();
                ps.itemYTopPadding = 2;
                ps.itemYBottomPadding = 2;
                ps.printingItems = new List<PrintingItems>();

                pi = new PrintingItems();
                pi.itemDataType = "line";
                pi.itemWidth = 188;
                pi.itemBorder = Pens.Blue;
                ps.printingItems.Add(pi);

                tempPsList.Add(ps);

                ps = new PrintingSchema();
                ps.isUseFont = true;
                ps.fontName = "";
                ps.fontSize = 10;
                ps.fontStyle = System.Drawing.FontStyle.Bold;
                ps.fontSizeUnit = GraphicsUnit.Point;
                ps.itemSA = StringAlignment.Near;
                ps.itemLA = StringAlignment.Near;
                ps.itemYTopPadding = 1;
                ps.itemYBottomPadding = 1;
                ps.printingItems = new List<PrintingItems>();

                pi = new PrintingItems();
                pi.itemDataType = "txt";
                pi.itemData = " Customer Notes (Refund): " + pOSSaleOrder.RefundOrderComments;
                pi.itemWidth = 188;
                pi.itemBorder = Pens.White;
                ps.printingItems.Add(pi);

                tempPsList.Add(ps);
            }
            #endregion

            #region data separator
            ps = new PrintingSchema();
            ps.itemYTopPadding = 2;
            ps.itemYBottomPadding = 2;
            ps.printingItems = new List<PrintingItems>();

            pi = new PrintingItems();
            pi.itemDataType = "line";
            pi.itemWidth = 188;
            pi.itemBorder = Pens.Blue;
            ps.printingItems.Add(pi);

            tempPsList.Add(ps);
            #endregion

            #region Customer Paid
            ps = new PrintingSchema();

            ps.isUseFont = true;
            ps.fontName = "";
            ps.fontSize = 9;
            ps.fontStyle = System.Drawing.FontStyle.Bold;
            ps.fontSizeUnit = GraphicsUnit.Point;
            ps.itemSA = StringAlignment.Near;
            ps.itemLA = StringAlignment.Near;
            ps.itemYTopPadding = 1;
            ps.itemYBottomPadding = 1;
            ps.printingItems = new List<PrintingItems>();

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            // The amount paid is the sum of the amounts given through the first and second payment
            // methods, printed without rounding.
            pi.itemData = "Customer Paid : " + (pOSSaleOrder.AmountGivenByCustomerViaFirstPM + pOSSaleOrder.AmountGivenByCustomerViaSecondPM);
            pi.itemWidth = 188;
            pi.itemInnerWidth = 180;
            pi.itemBorder = Pens.White;
            ps.printingItems.Add(pi);

            tempPsList.Add(ps);
            #endregion

            #region data separator
            ps = new PrintingSchema();
            ps.itemYTopPadding = 2;
            ps.itemYBottomPadding = 2;
            ps.printingItems = new List<PrintingItems>();

            pi = new PrintingItems();
            pi.itemDataType = "line";
            pi.itemWidth = 188;
            pi.itemBorder = Pens.Blue;
            ps.printingItems.Add(pi);

            tempPsList.Add(ps);
            #endregion

            #region Change Paid To Customer
            // The change row and its trailing separator appear only when the amount paid is not
            // exactly equal to the total. For example, a payment of 120 against a total of 104.4
            // prints "Change Paid To Customer : -15.6". The minus sign is literal text placed in
            // front of the difference.
            if (pOSSaleOrder.AmountGivenByCustomerViaFirstPM + pOSSaleOrder.AmountGivenByCustomerViaSecondPM - totalAMount != 0)
            {
                ps = new PrintingSchema();
                ps.isUseFont = true;
                ps.fontName = "";
                ps.fontSize = 8;
                ps.fontStyle = System.Drawing.FontStyle.Bold;
                ps.fontSizeUnit = GraphicsUnit.Point;
                ps.itemSA = StringAlignment.Near;
                ps.itemLA = StringAlignment.Near;
                ps.itemYTopPadding = 1f;
                ps.itemYBottomPadding = 1f;
                ps.printingItems = new List<PrintingItems>();

                pi = new PrintingItems();
                pi.itemDataType = "txt";
                pi.itemData = "Change Paid To Customer : -" + (pOSSaleOrder.AmountGivenByCustomerViaFirstPM + pOSSaleOrder.AmountGivenByCustomerViaSecondPM - totalAMount);
                pi.itemWidth = 188;
                pi.itemInnerWidth = 180;
                pi.itemBorder = Pens.White;
                ps.printingItems.Add(pi);

                tempPsList.Add(ps);
                #region data separator
                ps = new PrintingSchema();
                ps.itemYTopPadding = 2;
                ps.itemYBottomPadding = 2;
                ps.printingItems = new List<PrintingItems>();

                pi = new PrintingItems();
                pi.itemDataType = "line";
                pi.itemWidth = 188;
                pi.itemBorder = Pens.Blue;
                ps.printingItems.Add(pi);

                tempPsList.Add(ps);
                #endregion
            }
            #endregion

            #region Thank you Message
            // The closing line names the shop by premises.FullName and is centered in 7-point
            // bold.
            ps = new PrintingSchema();

            ps.isUseFont = true;
            ps.fontName = "";
            ps.fontSize = 7;
            ps.fontStyle = System.Drawing.FontStyle.Bold;
            ps.fontSizeUnit = GraphicsUnit.Point;
            ps.itemSA = StringAlignment.Center;
            ps.itemLA = StringAlignment.Near;
            ps.itemYTopPadding = 1f;
            ps.itemYBottomPadding = 1f;
            ps.printingItems = new List<PrintingItems>();

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            pi.itemData = "Thank you For Visiting " + premises.FullName;
            pi.itemWidth = 188;
            pi.itemInnerWidth = 180;
            pi.itemBorder = Pens.White;
            ps.printingItems.Add(pi);
            tempPsList.Add(ps);
            #endregion
            // The group 2 list is fetched again, and only its setting "2" entries print here,
            // after the thank-you message.
            custList =  new RecieptM().AllRecords(true, 2);

            foreach (Reciept rc in custList)
            {
                if (rc.CustomTextSetting.Equals("2"))
                {
                    ps = new PrintingSchema();
                    ps.isUseFont = true;
                    ps.fontName = "";
                    ps.fontSize = 8;
                    ps.fontStyle = System.Drawing.FontStyle.Bold;
                    ps.fontSizeUnit = GraphicsUnit.Point;
                    ps.itemSA = StringAlignment.Near;
                    ps.itemLA = StringAlignment.Near;
                    ps.itemYTopPadding = 1f;
                    ps.itemYBottomPadding = 1f;
                    ps.printingItems = new List<PrintingItems>();
                    pi = new PrintingItems();
                    pi.itemDataType = "txt";
                    pi.itemData = rc.CustomText;
                    pi.itemWidth = 188;
                    pi.itemBorder = Pens.White;
                    ps.printingItems.Add(pi);
                    tempPsList.Add(ps);
                }
            }
            // A fixed footer text row prints on every receipt, centered in 8-point bold, before
            // any QR code.
            ps = new PrintingSchema();

            ps.isUseFont = true;
            ps.fontName = "";
            ps.fontSize = 8;
            ps.fontStyle = System.Drawing.FontStyle.Bold;
            ps.fontSizeUnit = GraphicsUnit.Point;
            ps.itemSA = StringAlignment.Center;
            ps.itemLA = StringAlignment.Near;
            ps.itemYTopPadding = 1f;
            ps.itemYBottomPadding = 1f;
            ps.printingItems = new List<PrintingItems>();

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            pi.itemData = " Example Retail (0000-000-0000000)";
            pi.itemWidth = 188;
            pi.itemInnerWidth = 180;
            pi.itemBorder = Pens.White;
            ps.printingItems.Add(pi);
            tempPsList.Add(ps);

            #region QR Code
            // At most one sale QR code is printed. Its payload is the first of SalePostedAt,
            // FbrSaleRefNum and PraSaleRefNum that is non-empty and not "0". For example,
            // SalePostedAt "0" with FbrSaleRefNum "ABC123" encodes "ABC123".
            if (!string.IsNullOrEmpty(pOSSaleOrder.SalePostedAt) && !pOSSaleOrder.SalePostedAt.Equals("0"))
            {
                QRCoder.QRCodeGenerator qrGenerator = new QRCoder.QRCodeGenerator();
                // ECC level Q lets a reader recover the code with roughly a quarter of its
                // codewords damaged, which helps on thermal paper. GetGraphic(5) renders each
                // module as 5 pixels, and the item then fits the image into a 96 by 96 box.
                QRCoder.QRCodeData qrCodeData = qrGenerator.CreateQrCode(pOSSaleOrder.SalePostedAt, QRCoder.QRCodeGenerator.ECCLevel.Q);
                QRCoder.QRCode qrCode = new QRCoder.QRCode(qrCodeData);
                System.Drawing.Image qrCodeImage = qrCode.GetGraphic(5);
                ps = new PrintingSchema();
                ps.itemSA = StringAlignment.Center;
                ps.itemYTopPadding = 1f;
                ps.itemYBottomPadding = 1f;
                ps.printingItems = new List<PrintingItems>();

                pi = new PrintingItems();
                pi.itemDataType = "img";
                pi.itemData = qrCodeImage;
                // A fixed 96 by 96 square, centered in its row, keeps the code the same printed
                // size whatever its payload length.
                pi.itemWidth = 96;
                pi.itemHeight = 96;
                ps.printingItems.Add(pi);
                tempPsList.Add(ps);
            }
            else if (!string.IsNullOrEmpty(pOSSaleOrder.FbrSaleRefNum) && !pOSSaleOrder.FbrSaleRefNum.Equals("0"))
            {
                QRCoder.QRCodeGenerator qrGenerator = new QRCoder.QRCodeGenerator();
                QRCoder.QRCodeData qrCodeData = qrGenerator.CreateQrCode(pOSSaleOrder.FbrSaleRefNum, QRCoder.QRCodeGenerator.ECCLevel.Q);
                QRCoder.QRCode qrCode = new QRCoder.QRCode(qrCodeData);
                System.Drawing.Image qrCodeImage = qrCode.GetGraphic(5);
                ps = new PrintingSchema();
                ps.itemSA = StringAlignment.Center;
                ps.itemYTopPadding = 1f;
                ps.itemYBottomPadding = 1f;
                ps.printingItems = new List<PrintingItems>();

                pi = new PrintingItems();
                pi.itemDataType = "img";
                pi.itemData = qrCodeImage;
                pi.itemWidth = 96;
                pi.itemHeight = 96;
                ps.printingItems.Add(pi);
                tempPsList.Add(ps);
            }
            else if (!string.IsNullOrEmpty(pOSSaleOrder.PraSaleRefNum) && !pOSSaleOrder.PraSaleRefNum.Equals("0"))
            {
                QRCoder.QRCodeGenerator qrGenerator = new QRCoder.QRCodeGenerator();
                QRCoder.QRCodeData qrCodeData = qrGenerator.CreateQrCode(pOSSaleOrder.PraSaleRefNum, QRCoder.QRCodeGenerator.ECCLevel.Q);
                QRCoder.QRCode qrCode = new QRCoder.QRCode(qrCodeData);
                System.Drawing.Image qrCodeImage = qrCode.GetGraphic(5);
                ps = new PrintingSchema();
                ps.itemSA = StringAlignment.Center;
                ps.itemYTopPadding = 1f;
                ps.itemYBottomPadding = 1f;
                ps.printingItems = new List<PrintingItems>();

                pi = new PrintingItems();
                pi.itemDataType = "img";
                pi.itemData = qrCodeImage;
                pi.itemWidth = 96;
                pi.itemHeight = 96;
                ps.printingItems.Add(pi);
                tempPsList.Add(ps);
            }
            #endregion QR code

            #region Refund QR Code
            // Refund QR codes form a separate chain, so one receipt can show both a sale code and
            // a refund code. This chain tests Length > 1 instead of comparing with "0", so any
            // single-character value, "0" included, is skipped. The order of preference is
            // VmsRefundRefNum, then FbrRefundRefNum, then PraRefundRefNum.
            if (!string.IsNullOrEmpty(pOSSaleOrder.VmsRefundRefNum) && pOSSaleOrder.VmsRefundRefNum.Length > 1)
            {
                QRCoder.QRCodeGenerator qrGenerator = new QRCoder.QRCodeGenerator();
                QRCoder.QRCodeData qrCodeData = qrGenerator.CreateQrCode(pOSSaleOrder.VmsRefundRefNum, QRCoder.QRCodeGenerator.ECCLevel.Q);
                QRCoder.QRCode qrCode = new QRCoder.QRCode(qrCodeData);
                System.Drawing.Image qrCodeImage = qrCode.GetGraphic(5);
                ps = new PrintingSchema();
                ps.itemSA = StringAlignment.Center;
                ps.itemYTopPadding = 1f;
                ps.itemYBottomPadding = 1f;
                ps.printingItems = new List<PrintingItems>();

                pi = new PrintingItems();
                pi.itemDataType = "img";
                pi.itemData = qrCodeImage;
                pi.itemWidth = 96;
                pi.itemHeight = 96;
                ps.printingItems.Add(pi);
                tempPsList.Add(ps);
            }
            else if (!string.IsNullOrEmpty(pOSSaleOrder.FbrRefundRefNum) && pOSSaleOrder.FbrRefundRefNum.Length > 1)
            {
                QRCoder.QRCodeGenerator qrGenerator = new QRCoder.QRCodeGenerator();
                QRCoder.QRCodeData qrCodeData = qrGenerator.CreateQrCode(pOSSaleOrder.FbrRefundRefNum, QRCoder.QRCodeGenerator.ECCLevel.Q);
                QRCoder.QRCode qrCode = new QRCoder.QRCode(qrCodeData);
                System.Drawing.Image qrCodeImage = qrCode.GetGraphic(5);
                ps = new PrintingSchema();
                ps.itemSA = StringAlignment.Center;
                ps.itemYTopPadding = 1f;
                ps.itemYBottomPadding = 1f;
                ps.printingItems = new List<PrintingItems>();

                pi = new PrintingItems();
                pi.itemDataType = "img";
                pi.itemData = qrCodeImage;
                pi.itemWidth = 96;
                pi.itemHeight = 96;
                ps.printingItems.Add(pi);
                tempPsList.Add(ps);
            }
            else if (!string.IsNullOrEmpty(pOSSaleOrder.PraRefundRefNum) && pOSSaleOrder.PraRefundRefNum.Length > 1)
            {
                QRCoder.QRCodeGenerator qrGenerator = new QRCoder.QRCodeGenerator();
                QRCoder.QRCodeData qrCodeData = qrGenerator.CreateQrCode(pOSSaleOrder.PraRefundRefNum, QRCoder.QRCodeGenerator.ECCLevel.Q);
                QRCoder.QRCode qrCode = new QRCoder.QRCode(qrCodeData);
                System.Drawing.Image qrCodeImage = qrCode.GetGraphic(5);
                ps = new PrintingSchema();
                ps.itemSA = StringAlignment.Center;
                ps.itemYTopPadding = 1f;
                ps.itemYBottomPadding = 1f;
                ps.printingItems = new List<PrintingItems>();

                pi = new PrintingItems();
                pi.itemDataType = "img";
                pi.itemData = qrCodeImage;
                pi.itemWidth = 96;
                pi.itemHeight = 96;
                ps.printingItems.Add(pi);
                tempPsList.Add(ps);
            }
            #endregion Refund QR code
            // The finished layout replaces psList in a single assignment.
            psList = tempPsList;
            #endregion
        }
    }
}
