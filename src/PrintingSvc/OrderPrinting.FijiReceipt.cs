/*
 * Draws a fiscal receipt onto a single printed page. It loads the premises record for the current
 * sale order and draws its logo. It then moves one running vertical cursor, yAxis, down a
 * 283-unit-wide layout through a header banner, seller and buyer rows, an item table, totals, a
 * tax table, fiscal device (SDC) details, a closing banner and a QR code. Each block measures its
 * text with MeasureString, draws it into a rectangle at the cursor and then moves the cursor down
 * by that rectangle's height, so every block depends on the ones above it having updated yAxis.
 * Order data comes from the class member pOSSaleOrder, the running total goes into the class
 * member totalPrice, and the tax rows are read from the class member t_list once every item line
 * has been drawn and passed to calculateTaxes. The isSold flag chooses between sale and refund
 * wording, reference fields and signs throughout.
 */
using POS.Model;
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;

namespace POS.PrintingSvc
{
    public partial class OrderPrinting
    {
        /// <summary>
        /// Serves as a PrintPage handler and lays out the whole receipt in one call. It leaves
        /// e.HasMorePages at its default, so this is the only page of the job, and anything below
        /// the page's bottom edge does not carry over to another page.
        /// </summary>
        public void CreateReceiptForFiji(object sender, PrintPageEventArgs e)
        {
            // Looks up the premises using the order's PremisesId. Convert.ToInt32 throws if that
            // value cannot be converted, and the rest of the method reads p's fields directly, so
            // a premises record for that id must exist.
            global::POS.Model.Premise p = new POS.Model.PremisesM().SelectSingleRecord(Convert.ToInt32(pOSSaleOrder.PremisesId));
            // Wraps p.PImage in a WPF BitmapFrame and encodes it as BMP into memory, because the
            // page itself is drawn with GDI+ and needs a System.Drawing.Image.
            var encoder = new BmpBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(p.PImage));

            // The memory stream is not disposed in this method. GDI+ needs the source stream of an
            // Image created by Image.FromStream to stay open while that image is in use, which
            // includes the DrawImage call below.
            MemoryStream STR = new MemoryStream();
            encoder.Save(STR);

            Image SecurityImage = Image.FromStream(STR);

         
            // All coordinates below are in this Graphics object's current page units. Every
            // full-width block uses 283 as its width, and the narrower columns are fixed slices of
            // that width.
            Graphics Canvas = e.Graphics;
            // Top edge of the next block. It starts at 74, just below the logo, which is drawn
            // from 0 to 69, leaving a 5-unit gap.
            int yAxis = 74;
            // Holds the logo's drawn width, 165. The drawn height is 165 − 96 = 69.
            int start_y = 165;
            int height = start_y-96;
            // Centres the logo horizontally: x = (283 − 165) / 2 = 59 with integer division, so
            // the logo spans x 59 to 224. It is scaled to 165 × 69 whatever its pixel size is.
            Canvas.DrawImage(SecurityImage, (283 - start_y) / 2, 0, start_y, height);
           
            //------------------------------------------------------------------------------
            //================================   Header	 ====================================
            //------------------------------------------------------------------------------
            if (!string.IsNullOrEmpty(p.Address) || !string.IsNullOrEmpty(p.City))
            {
                // The banner is printed only when the premises has an address or a city. When both
                // are empty, the seller rows start directly at y 74.
                using (Font font = new Font("", 9, FontStyle.Bold, GraphicsUnit.Point))
                {
                    string label = "============ Fiscal Invoice ============";
                    StringFormat format = new StringFormat();
                    format.Alignment = StringAlignment.Center;
                    // The banner's rectangle spans the full width at the banner's measured height.
                    // The (int) cast drops the fraction, for example 14.7 becomes 14, and 3 units
                    // of spacing are added after it.
                    RectangleF recLabel = new RectangleF(0, yAxis, 283, (int)e.Graphics.MeasureString(label, font, 283, StringFormat.GenericTypographic).Height);
                    Canvas.DrawString(label, font, Brushes.Blue, recLabel, format);
                    yAxis = yAxis + (int)recLabel.Height+3;
                }
            }
            //------------------------------------------------------------------------------
            //===============================   BIN	 NO	 ====================================
            //------------------------------------------------------------------------------
            if (!string.IsNullOrEmpty(p.NTN))
            {
                // Printed only when p.NTN is non-empty; otherwise the following rows move up by
                // this row's height.
                using (Font font = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                {
                    string label = " TIN : ";
                    string value = p.NTN;
                    StringFormat formatLabel = new StringFormat();
                    formatLabel.LineAlignment = StringAlignment.Center;
                    formatLabel.Alignment = StringAlignment.Near;
					// Label/value rows use a 119-wide label column and a 164-wide value column
					// (283 − 119). The label's height comes from measuring the value, not the
					// label, at the value column's width, so both halves get the same height. With
					// LineAlignment Center, the label is centred vertically beside a value that
					// wraps onto several lines. Five units of padding are added to that height.
					RectangleF recLabel = new RectangleF(0, yAxis, 119, (int)e.Graphics.MeasureString(value, font, 164, StringFormat.GenericTypographic).Height + 5);
                    Canvas.DrawString(label, font, Brushes.Blue, recLabel, formatLabel);
                    

                    // The value starts where the label column ends, at x 119, and wraps within the
                    // remaining 164 units.
                    RectangleF recValue = new RectangleF(recLabel.Width, yAxis, 283 - recLabel.Width, (int)e.Graphics.MeasureString(value, font, (int)(283 - recLabel.Width), StringFormat.GenericTypographic).Height + 5);
                    Canvas.DrawString(value, font, Brushes.Blue, recValue, formatLabel);

                    // Moves the cursor by the value row's height only. No extra gap is added; the
                    // 5-unit padding inside the rectangle separates consecutive rows.
                    yAxis += (int)recValue.Height;
                }
            }
            // Uses the same layout as the TIN row and is skipped when p.STRN is empty.
            if (!string.IsNullOrEmpty(p.STRN))
            {
                using (Font font = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                {
                    string label = " STRN ";
                    string value = p.STRN;
                    StringFormat formatLabel = new StringFormat();
                    formatLabel.LineAlignment = StringAlignment.Center;
                    formatLabel.Alignment = StringAlignment.Near;
					RectangleF recLabel = new RectangleF(0, yAxis, 119, (int)e.Graphics.MeasureString(value, font, 164, StringFormat.GenericTypographic).Height + 5);
                    Canvas.DrawString(label, font, Brushes.Blue, recLabel, formatLabel);

                    RectangleF recValue = new RectangleF(recLabel.Width, yAxis, 283 - recLabel.Width, (int)e.Graphics.MeasureString(value, font, (int)(283 - recLabel.Width), StringFormat.GenericTypographic).Height + 5);
                    Canvas.DrawString(value, font, Brushes.Blue, recValue, formatLabel);

                    yAxis += (int)recValue.Height;
                }
            }

            //------------------------------------------------------------------------------
            //================================   company  ====================================
            //------------------------------------------------------------------------------
            using (Font font = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
            {
                string label = " Company : ";
                // This row and the Store, Address, District and Cashier TIN rows are drawn without
                // any check. With an empty value they still move the cursor by at least the 5-unit
                // padding.
                string value = p.FullName;
                StringFormat formatLabel = new StringFormat();
                formatLabel.LineAlignment = StringAlignment.Center;
                formatLabel.Alignment = StringAlignment.Near;
				RectangleF recLabel = new RectangleF(0, yAxis, 119, (int)e.Graphics.MeasureString(value, font, 164, StringFormat.GenericTypographic).Height + 5);
                Canvas.DrawString(label, font, Brushes.Blue, recLabel, formatLabel);
                
                RectangleF recValue = new RectangleF(recLabel.Width, yAxis, 283 - recLabel.Width, (int)e.Graphics.MeasureString(value, font, (int)(283 - recLabel.Width), StringFormat.GenericTypographic).Height + 5);
                Canvas.DrawString(value, font, Brushes.Blue, recValue, formatLabel);

                yAxis += (int)recValue.Height;
            }
            //------------------------------------------------------------------------------
            //===============================   STORE  ====================================
            //------------------------------------------------------------------------------
            using (Font font = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
            {
                string label = " Store ";
                // Reads the same p.FullName field as the Company row above.
                string value = p.FullName;
                StringFormat formatLabel = new StringFormat();
                formatLabel.LineAlignment = StringAlignment.Center;
                formatLabel.Alignment = StringAlignment.Near;

                RectangleF recLabel = new RectangleF(0, yAxis, 119, (int)e.Graphics.MeasureString(value, font, 164, StringFormat.GenericTypographic).Height + 5);
                Canvas.DrawString(label, font, Brushes.Blue, recLabel, formatLabel);

                RectangleF recValue = new RectangleF(recLabel.Width, yAxis, 283 - recLabel.Width, (int)e.Graphics.MeasureString(value, font, (int)(283 - recLabel.Width), StringFormat.GenericTypographic).Height + 5);
                Canvas.DrawString(value, font, Brushes.Blue, recValue, formatLabel);

                yAxis += (int)recValue.Height;
            }

            //------------------------------------------------------------
            //==============================   Address   =================
            //------------------------------------------------------------
            using (Font font = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
            {
                string label = " Address ";
                string value = p.Address;
                StringFormat formatLabel = new StringFormat();
                formatLabel.LineAlignment = StringAlignment.Center;
                formatLabel.Alignment = StringAlignment.Near;

                RectangleF recLabel = new RectangleF(0, yAxis, 119, (int)e.Graphics.MeasureString(value, font, 164, StringFormat.GenericTypographic).Height + 5);
                Canvas.DrawString(label, font, Brushes.Blue, recLabel, formatLabel);

                RectangleF recValue = new RectangleF(recLabel.Width, yAxis, 283 - recLabel.Width, (int)e.Graphics.MeasureString(value, font, (int)(283 - recLabel.Width), StringFormat.GenericTypographic).Height + 5);
                Canvas.DrawString(value, font, Brushes.Blue, recValue, formatLabel);

                yAxis += (int)recValue.Height;
            }

            //------------------------------------------------------------
            //===============================   District	 ==================
            //------------------------------------------------------------
            using (Font font = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
            {
                string label = " District ";
                // Together with Address, this field decides whether the Fiscal Invoice banner at
                // the top was printed.
                string value = p.City;
                StringFormat formatLabel = new StringFormat();
                formatLabel.LineAlignment = StringAlignment.Center;
                formatLabel.Alignment = StringAlignment.Near;

                RectangleF recLabel = new RectangleF(0, yAxis, 119, (int)e.Graphics.MeasureString(value, font, 164, StringFormat.GenericTypographic).Height + 5);
                Canvas.DrawString(label, font, Brushes.Blue, recLabel, formatLabel);

                RectangleF recValue = new RectangleF(recLabel.Width, yAxis, 283 - recLabel.Width, (int)e.Graphics.MeasureString(value, font, (int)(283 - recLabel.Width), StringFormat.GenericTypographic).Height + 5);
                Canvas.DrawString(value, font, Brushes.Blue, recValue, formatLabel);

                yAxis += (int)recValue.Height;
            }
            //------------------------------------------------------------------------------
            //================================	 Cashier TIN	 ====================================
            //------------------------------------------------------------------------------
            using (Font font = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
            {
                string label = " Cashier TIN ";
                // Taken from the sale order rather than the premises record.
                string value = pOSSaleOrder.EmployeeTin;
                StringFormat formatLabel = new StringFormat();
                formatLabel.LineAlignment = StringAlignment.Center;
                formatLabel.Alignment = StringAlignment.Near;

                RectangleF recLabel = new RectangleF(0, yAxis, 119, (int)e.Graphics.MeasureString(value, font, 164, StringFormat.GenericTypographic).Height + 5);
                Canvas.DrawString(label, font, Brushes.Blue, recLabel, formatLabel);

                RectangleF recValue = new RectangleF(recLabel.Width, yAxis, 283 - recLabel.Width, (int)e.Graphics.MeasureString(value, font, (int)(283 - recLabel.Width), StringFormat.GenericTypographic).Height + 5);
                Canvas.DrawString(value, font, Brushes.Blue, recValue, formatLabel);

                yAxis += (int)recValue.Height;
            }

            //------------------------------------------------------------------------------
            //================================	 Buyer TIN / NTN 	 ====================================
            //------------------------------------------------------------------------------
            if (!string.IsNullOrEmpty(pOSSaleOrder.CustomerTinNtn))
            {
                // Printed only when the order carries a buyer TIN/NTN, so receipts without one are
                // one row shorter.
                using (Font font = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                {
                    string label = " Buyer TIN / NTN";
                    string value = pOSSaleOrder.CustomerTinNtn;
                    StringFormat formatLabel = new StringFormat();
                    formatLabel.LineAlignment = StringAlignment.Center;
                    formatLabel.Alignment = StringAlignment.Near;

                    RectangleF recLabel = new RectangleF(0, yAxis, 119, (int)e.Graphics.MeasureString(value, font, 164, StringFormat.GenericTypographic).Height + 5);
                    Canvas.DrawString(label, font, Brushes.Blue, recLabel, formatLabel);

                    RectangleF recValue = new RectangleF(recLabel.Width, yAxis, 283 - recLabel.Width, (int)e.Graphics.MeasureString(value, font, (int)(283 - recLabel.Width), StringFormat.GenericTypographic).Height + 5);
                    Canvas.DrawString(value, font, Brushes.Blue, recValue, formatLabel);

                    yAxis += (int)recValue.Height;
                }
            }
            //------------------------------------------------------------------------------
            //==============================   POS Number  ====================================
            //------------------------------------------------------------------------------
            using (Font font = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
            {
                string label = " POS Number ";
                string value = pOSSaleOrder.OrderNum;
                StringFormat formatLabel = new StringFormat();
                formatLabel.LineAlignment = StringAlignment.Center;
                formatLabel.Alignment = StringAlignment.Near;

                // Both rectangles of this row are measured at width 155 rather than the 164 used
                // by the other rows, while the value is still drawn in the 164-wide column. A
                // value that fits in 164 but not in 155 gets a taller row than its drawn text
                // needs.
                RectangleF recLabel = new RectangleF(0, yAxis, 119, (int)e.Graphics.MeasureString(value, font, 155, StringFormat.GenericTypographic).Height + 5);
                Canvas.DrawString(label, font, Brushes.Blue, recLabel, formatLabel);

                RectangleF recValue = new RectangleF(recLabel.Width, yAxis, 283 - recLabel.Width, (int)e.Graphics.MeasureString(value, font, 155, StringFormat.GenericTypographic).Height + 5);
                Canvas.DrawString(value, font, Brushes.Blue, recValue, formatLabel);

                yAxis += (int)recValue.Height;
            }
            //------------------------------------------------------------------------------
            //============================== POS Time /Date    ==============================
            //------------------------------------------------------------------------------
            using (Font font = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
            {
                string label = " POS Time ";
                // The order's _Date and _Time values are joined with "   &   " and printed in
                // whatever string form they already have.
                string value = pOSSaleOrder._Date + "   &   " + pOSSaleOrder._Time;
                StringFormat formatLabel = new StringFormat();
                formatLabel.LineAlignment = StringAlignment.Center;
                formatLabel.Alignment = StringAlignment.Near;

                RectangleF recLabel = new RectangleF(0, yAxis, 119, (int)e.Graphics.MeasureString(value, font, 164, StringFormat.GenericTypographic).Height + 5);
                Canvas.DrawString(label, font, Brushes.Blue, recLabel, formatLabel);

                RectangleF recValue = new RectangleF(recLabel.Width, yAxis, 283 - recLabel.Width, (int)e.Graphics.MeasureString(value, font, 164, StringFormat.GenericTypographic).Height + 5);
                Canvas.DrawString(value, font, Brushes.Blue, recValue, formatLabel);

                yAxis += (int)recValue.Height;

            }
            // Shown only on refunds (isSold 0) that carry a VmsSaleRefNum. On sales this field is
            // not shown here and appears instead as the SDC Invoice No further down.
            if (pOSSaleOrder.isSold == 0 && !string.IsNullOrEmpty(pOSSaleOrder.VmsSaleRefNum))
            {
                using (Font font = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                {
                    string label = " Ref No ";
                    string value = pOSSaleOrder.VmsSaleRefNum;
                    StringFormat formatLabel = new StringFormat();
                    formatLabel.LineAlignment = StringAlignment.Center;
                    formatLabel.Alignment = StringAlignment.Near;

                    RectangleF recLabel = new RectangleF(0, yAxis, 119, (int)e.Graphics.MeasureString(value, font, 164, StringFormat.GenericTypographic).Height + 5);
                    Canvas.DrawString(label, font, Brushes.Blue, recLabel, formatLabel);

                    RectangleF recValue = new RectangleF(recLabel.Width, yAxis, 283 - recLabel.Width, (int)e.Graphics.MeasureString(value, font, 164, StringFormat.GenericTypographic).Height + 5);
                    Canvas.DrawString(value, font, Brushes.Blue, recValue, formatLabel);

                    yAxis += (int)recValue.Height;

                }

            }
            //------------------------------------------------------------------------------
            //==============================   Fiscal Invoice  ==============================
            //------------------------------------------------------------------------------
            using (Font font = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
            {
                // Draws a blank centred line that serves only as vertical spacing: the cursor
                // moves down by its measured height plus 1. The same spacer is repeated after the
                // item rows, after the payment method and after the tax total.
                string label = "";
                StringFormat format = new StringFormat();
                format.LineAlignment = StringAlignment.Center;
                format.Alignment = StringAlignment.Center;
                RectangleF recLabel = new RectangleF(0, yAxis, 283, (int)e.Graphics.MeasureString(label, font, 283, StringFormat.GenericTypographic).Height);
                Canvas.DrawString(label, font, Brushes.Blue, recLabel, format);
                yAxis = yAxis + (int)recLabel.Height + 1;
            }
            //------------------------------------------------------------

            //------------------------------------------------------------------------------
            //===============================   Sale / Refund flag	 ================================
            //------------------------------------------------------------------------------
            using (Font font = new Font("", 9, FontStyle.Bold, GraphicsUnit.Point))
            {
                // Only isSold == 1 prints the sale banner. Any other value prints the refund
                // banner. The refund-specific fields elsewhere test for exactly 0, so a value
                // other than 0 or 1 would get the refund banner together with the sale fields.
                string label = (pOSSaleOrder.isSold == 1) ? "------------- Normal Sale -------------" : "------------ Normal Refund ------------";
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                RectangleF recLabel = new RectangleF(0, yAxis, 283, (int)e.Graphics.MeasureString(label, font, 283, StringFormat.GenericTypographic).Height);
                Canvas.DrawString(label, font, Brushes.Blue, recLabel, format);
                yAxis = yAxis + (int)recLabel.Height + 1;
            }
            //------------------------------------------------------------
            //===================   Items    =========================
            //=====================================================================
            using (Font font = new Font("", 9, FontStyle.Bold, GraphicsUnit.Point))
            {
                string label = "Items";
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;

                RectangleF recLabel = new RectangleF(0, yAxis, 283, (int)e.Graphics.MeasureString(label, font, 283, StringFormat.GenericTypographic).Height);
                Canvas.DrawString(label, font, Brushes.Blue, recLabel, format);
                // The "Items" heading is followed by 2 units of spacing instead of the 1 used
                // after the other centred lines.
                yAxis = yAxis + (int)recLabel.Height + 2;
            }


            //===========================   products and Prices ================
            //------------------------------------------------------------
            using (Font font = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
            {
                string colHeading = " Product Name";
                string colQty = "Qty";
                string colPrice = "Price";
                string colSubTotal = "Sub Total";
                StringFormat stringFormat = new StringFormat();
                stringFormat.LineAlignment = StringAlignment.Center;
                stringFormat.Alignment = StringAlignment.Near;

                // Sets the item table's columns: name 0–119, Qty 119–164, Price 164–219 and Sub
                // Total 219–283 (283 − 219 = 64 wide). The item rows below repeat these x
                // positions and widths, so a change here must be copied there.
                RectangleF recHedProductName = new RectangleF(0, yAxis, 119, (int)e.Graphics.MeasureString(colHeading, font, 119, StringFormat.GenericTypographic).Height + 5);
                Canvas.DrawString(colHeading, font, Brushes.Blue, recHedProductName, stringFormat);

                RectangleF recQty = new RectangleF(recHedProductName.Width, yAxis, 45, (int)e.Graphics.MeasureString(colQty, font, 45, StringFormat.GenericTypographic).Height + 5);
                Canvas.DrawString(colQty, font, Brushes.Blue, recQty, stringFormat);

                RectangleF recPrice = new RectangleF(recHedProductName.Width + recQty.Width, yAxis, 55, (int)e.Graphics.MeasureString(colPrice, font, 55, StringFormat.GenericTypographic).Height + 5);
                Canvas.DrawString(colPrice, font, Brushes.Blue, recPrice, stringFormat);

                RectangleF recSubTotal = new RectangleF(recHedProductName.Width + recQty.Width + recPrice.Width, yAxis, 283 - (recHedProductName.Width + recQty.Width + recPrice.Width), (int)e.Graphics.MeasureString(colSubTotal, font, (int)(283 - (recHedProductName.Width + recQty.Width + recPrice.Width)), StringFormat.GenericTypographic).Height + 5);
                Canvas.DrawString(colSubTotal, font, Brushes.Blue, recSubTotal, stringFormat);
                // The header row moves the cursor by the Qty cell's height, not by the tallest of
                // its four cells.
                yAxis += (int)recQty.Height;
            }

            // Each product line draws one row. It also adds its subtotal to totalPrice and passes
            // it to calculateTaxes. This loop finishes before the totals and the tax table are
            // drawn.
            foreach (var item in pOSSaleOrder.ProductsList)
            {
                using (Font font = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                {
                    //add tax detail to label
                    string label = item.ProductName + " (" + addTaxLabels(item.TaxLabels) + ")";
                    string quantity = item.Quantity.ToString();
                    string unitPrice = item.PricePerUnit.ToString();
                    // The subtotal is Quantity × PricePerUnit converted with the default ToString,
                    // so its format depends on the numeric type and the current culture. For
                    // example, 2 units at 3.5 print the product 7 in that type's default form.
                    string subTotal = ((item.Quantity * item.PricePerUnit)).ToString();
                    // totalPrice is a class member that this method only adds to and never resets.
                    // The Total Purchase line therefore shows the value it held on entry plus this
                    // order's line subtotals, and refund lines add positively as well.
                    totalPrice += (item.Quantity * item.PricePerUnit);

                    // Cells are measured at widths slightly narrower than the columns they are
                    // drawn in: 110 against 119, 40 against 45, 50 against 55, and 60 against 64.
                    int nameHeight = (int)e.Graphics.MeasureString(label, font, 110, StringFormat.GenericTypographic).Height + 5;
                    int qtyHeight = (int)e.Graphics.MeasureString(quantity, font, 40, StringFormat.GenericTypographic).Height + 5;
                    int priceHeight = (int)e.Graphics.MeasureString(unitPrice, font, 50, StringFormat.GenericTypographic).Height + 5;
                    int subtotalHeight = (int)e.Graphics.MeasureString(subTotal, font, 60, StringFormat.GenericTypographic).Height + 5;
                    // The tallest of the four measured heights becomes the height of every cell in
                    // the row. For example, if the name wraps to 33 and each number measures 18,
                    // all four cells get 33, and the numbers are centred vertically beside the
                    // wrapped name.
                    int[] heights = new int[] { nameHeight, qtyHeight, priceHeight, subtotalHeight };
                    StringFormat stringFormatCols = new StringFormat();
                    stringFormatCols.LineAlignment = StringAlignment.Center;
                    stringFormatCols.Alignment = StringAlignment.Near;

                    RectangleF recProName = new RectangleF(0, yAxis, 119, (int)heights.Max());
                    Canvas.DrawString(label, font, Brushes.Blue, recProName, stringFormatCols);

                    RectangleF recQty = new RectangleF(recProName.Width, yAxis, 45, (int)heights.Max());
                    Canvas.DrawString(quantity, font, Brushes.Blue, recQty, stringFormatCols);

                    RectangleF recPrice = new RectangleF(recProName.Width + recQty.Width, yAxis, 55, (int)heights.Max());
                    Canvas.DrawString(unitPrice, font, Brushes.Blue, recPrice, stringFormatCols);

                    RectangleF recSubTotal = new RectangleF(recProName.Width + recQty.Width + recPrice.Width, yAxis, 283 - (recProName.Width + recQty.Width + recPrice.Width), (int)heights.Max());
                    // On refunds (isSold 0) only the printed subtotal gets a leading "-", for
                    // example "-7". The quantity, the unit price, totalPrice and the value passed
                    // to calculateTaxes stay unsigned.
                    Canvas.DrawString(((pOSSaleOrder.isSold == 0) ? "-" : "") + subTotal, font, Brushes.Blue, recSubTotal, stringFormatCols);
                    yAxis += (int)recQty.Height;
                    // Called after the row is drawn, with the line's tax labels and the unsigned
                    // subtotal as a string rather than a number.
                    calculateTaxes(item.TaxLabels, subTotal);
                }
            }

            using (Font font = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
            {
                string label = "";
                StringFormat format = new StringFormat();
                format.LineAlignment = StringAlignment.Center;
                format.Alignment = StringAlignment.Center;
                RectangleF recLabel = new RectangleF(0, yAxis, 283, (int)e.Graphics.MeasureString(label, font, 283, StringFormat.GenericTypographic).Height);
                Canvas.DrawString(label, font, Brushes.Blue, recLabel, format);
                yAxis = yAxis + (int)recLabel.Height + 1;
            }

            //===========================   Total Purchase ===========================
            //------------------------------------------------------------
            using (Font font = new Font("", 9, FontStyle.Bold, GraphicsUnit.Point))
            {
                string separator = "===================================";
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;

                // A full-width line of '=' separates the item rows from the purchase total and
                // payment method.
                RectangleF recseparator = new RectangleF(0, yAxis, 283, (int)e.Graphics.MeasureString(separator, font, 283, StringFormat.GenericTypographic).Height);
                Canvas.DrawString(separator, font, Brushes.Blue, recseparator, format);
                yAxis = yAxis + (int)recseparator.Height + 1;
            }

            using (Font font = new Font("", 9, FontStyle.Bold, GraphicsUnit.Point))
            {
                // Prints totalPrice in its default string form without rounding, whereas the tax
                // amounts below are rounded to 2 places.
                string label = "Total Purchase : " + totalPrice.ToString();
                StringFormat stringFormat = new StringFormat();
                stringFormat.LineAlignment = StringAlignment.Center;
                stringFormat.Alignment = StringAlignment.Near;

                RectangleF recProductName = new RectangleF(0, yAxis, 283, (int)e.Graphics.MeasureString(label, font, 283, StringFormat.GenericTypographic).Height + 5);
                Canvas.DrawString(label, font, Brushes.Blue, recProductName, stringFormat);

                yAxis += (int)recProductName.Height;
            }
            //===========================   payment mode =====================
            //------------------------------------------------------------
            using (Font font = new Font("", 9, FontStyle.Bold, GraphicsUnit.Point))
            {
                // Adds "+ " and the secondary method only when one is present. For example, "Cash"
                // with "Card" prints "Payment Method : Cash + Card", while "Cash" alone prints
                // "Payment Method : Cash " with a trailing space.
                string label = "Payment Method : " + pOSSaleOrder.PrimaryPaymentMethodName + " " + ((!string.IsNullOrEmpty(pOSSaleOrder.SecondaryPaymentMethodName) && pOSSaleOrder.SecondaryPaymentMethodName.Length > 0) ? "+ " + pOSSaleOrder.SecondaryPaymentMethodName : "");
                StringFormat stringFormat = new StringFormat();
                stringFormat.LineAlignment = StringAlignment.Center;
                stringFormat.Alignment = StringAlignment.Near;

                RectangleF recProductName = new RectangleF(0, yAxis, 283, (int)e.Graphics.MeasureString(label, font, 283, StringFormat.GenericTypographic).Height + 5);
                Canvas.DrawString(label, font, Brushes.Blue, recProductName, stringFormat);

                yAxis += (int)recProductName.Height;
            }

            using (Font font = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
            {
                string label = "";
                StringFormat format = new StringFormat();
                format.LineAlignment = StringAlignment.Center;
                format.Alignment = StringAlignment.Center;
                RectangleF recLabel = new RectangleF(0, yAxis, 283, (int)e.Graphics.MeasureString(label, font, 283, StringFormat.GenericTypographic).Height);
                Canvas.DrawString(label, font, Brushes.Blue, recLabel, format);
                yAxis = yAxis + (int)recLabel.Height + 1;
            }
            //===========================   Tax Detail   ==============
            //------------------------------------------------------------
            using (Font font = new Font("", 9, FontStyle.Bold, GraphicsUnit.Point))
            {
                string separator = "-----------------------------------";
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;

                // A dashed full-width line opens the tax table.
                RectangleF recseparator = new RectangleF(0, yAxis, 283, (int)e.Graphics.MeasureString(separator, font, 283, StringFormat.GenericTypographic).Height);
                Canvas.DrawString(separator, font, Brushes.Blue, recseparator, format);
                yAxis = yAxis + (int)recseparator.Height + 1;
            }

            using (Font font = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
            {
                string label = " Lable";
                string name = "Name";
                string rate = "Rate";
                string tax = "Tax";
                StringFormat stringFormat = new StringFormat();
                stringFormat.LineAlignment = StringAlignment.Center;
                stringFormat.Alignment = StringAlignment.Near;

                // Sets the tax table's columns: Lable 0–45, Name 45–164, Rate 164–219 and Tax
                // 219–283. They differ from the item table's columns despite the same total width,
                // and the row loop below repeats these positions.
                RectangleF recLable = new RectangleF(0, yAxis, 45, (int)e.Graphics.MeasureString(label, font, 45, StringFormat.GenericTypographic).Height + 5);
                Canvas.DrawString(label, font, Brushes.Blue, recLable, stringFormat);

                RectangleF recprices_name = new RectangleF(recLable.Width, yAxis, 119, (int)e.Graphics.MeasureString(name, font, 119, StringFormat.GenericTypographic).Height + 5);
                Canvas.DrawString(name, font, Brushes.Blue, recprices_name, stringFormat);

                RectangleF recRate = new RectangleF(recLable.Width + recprices_name.Width, yAxis, 55, (int)e.Graphics.MeasureString(rate, font, 55, StringFormat.GenericTypographic).Height + 5);
                Canvas.DrawString(rate, font, Brushes.Blue, recRate, stringFormat);

                RectangleF recTax = new RectangleF(recLable.Width + recprices_name.Width + recRate.Width, yAxis, 283 - (recLable.Width + recprices_name.Width + recRate.Width), (int)e.Graphics.MeasureString(tax, font, (int)(283 - (recLable.Width + recprices_name.Width + recRate.Width)), StringFormat.GenericTypographic).Height + 5);
                Canvas.DrawString(tax, font, Brushes.Blue, recTax, stringFormat);

                // The header row moves the cursor by the Name cell's height. The data rows below
                // do the same, so a tax name that wraps sets the row height.
                yAxis += (int)recprices_name.Height;
            }

            // Starts at 0 on every call. It adds up the unrounded amounts and is rounded only once
            // for printing, so Total Tax can differ from the sum of the printed rows: three
            // amounts of 0.333 each print as 0.33, but the total prints as 1.
            double total_taxes = 0;
            // t_list is a class member that this method only reads. Each entry supplies a tax Id
            // and its totalAmount. With an empty list, only the header and a Total Tax of 0 are
            // printed.
            foreach (var item in t_list)
            {
                using (Font font = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                {
                    // Makes one lookup through TaxesM per row. The returned record's Label,
                    // FullName and Percentage are read directly, so a record for every Id is
                    // required.
                    Tax tax = new TaxesM().SelectSingleRecord(item.Id);
                    string label = tax.Label;
                    string name = tax.FullName;
                    // Adds "%" to the percentage in its default string form, so 15 prints as
                    // "15%".
                    string rate = tax.Percentage+"%";
                    // Rounds each row's amount to 2 decimals for display only. Math.Round's
                    // default rule sends an exact midpoint to the even neighbour.
                    string tm = Math.Round(item.totalAmount,2).ToString();
                    total_taxes += item.totalAmount;
                    StringFormat stringFormat = new StringFormat();
                    stringFormat.LineAlignment = StringAlignment.Center;
                    stringFormat.Alignment = StringAlignment.Near;

                    RectangleF recLable = new RectangleF(0, yAxis, 45, (int)e.Graphics.MeasureString(label, font, 45, StringFormat.GenericTypographic).Height + 5);
                    Canvas.DrawString(label, font, Brushes.Blue, recLable, stringFormat);

                    RectangleF recprices_name = new RectangleF(recLable.Width, yAxis, 119, (int)e.Graphics.MeasureString(name, font, 119, StringFormat.GenericTypographic).Height + 5);
                    Canvas.DrawString(name, font, Brushes.Blue, recprices_name, stringFormat);

                    RectangleF recRate = new RectangleF(recLable.Width + recprices_name.Width, yAxis, 55, (int)e.Graphics.MeasureString(rate, font, 55, StringFormat.GenericTypographic).Height + 5);
                    Canvas.DrawString(rate, font, Brushes.Blue, recRate, stringFormat);

                    // The amount column takes the remaining 283 − 219 = 64 units, which matches
                    // the Sub Total column of the item table.
                    RectangleF recTotalAmount = new RectangleF(recLable.Width + recprices_name.Width + recRate.Width, yAxis, 283 - (recLable.Width + recprices_name.Width + recRate.Width), (int)e.Graphics.MeasureString(tm, font, (int)(283 - (recLable.Width + recprices_name.Width + recRate.Width)), StringFormat.GenericTypographic).Height + 5);
                    Canvas.DrawString(tm, font, Brushes.Blue, recTotalAmount, stringFormat);

                    yAxis += (int)recprices_name.Height;
                }
            }


            using (Font font = new Font("", 9, FontStyle.Bold, GraphicsUnit.Point))
            {
                // Uses the same two-decimal rounding as the rows, applied to the unrounded sum.
                string label = "Total Tax : " + Math.Round(total_taxes, 2).ToString();
                StringFormat stringFormat = new StringFormat();
                stringFormat.LineAlignment = StringAlignment.Center;
                stringFormat.Alignment = StringAlignment.Near;

                RectangleF recTotalTax = new RectangleF(0, yAxis, 283, (int)e.Graphics.MeasureString(label, font, 283, StringFormat.GenericTypographic).Height + 5);
                Canvas.DrawString(label, font, Brushes.Blue, recTotalTax, stringFormat);

                yAxis += (int)recTotalTax.Height;
            }
           


            using (Font font = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
            {
                string label = "";
                StringFormat format = new StringFormat();
                format.LineAlignment = StringAlignment.Center;
                format.Alignment = StringAlignment.Center;
                RectangleF recLabel = new RectangleF(0, yAxis, 283, (int)e.Graphics.MeasureString(label, font, 283, StringFormat.GenericTypographic).Height);
                Canvas.DrawString(label, font, Brushes.Blue, recLabel, format);
                yAxis = yAxis + (int)recLabel.Height + 1;
            }

            using (Font font = new Font("", 9, FontStyle.Bold, GraphicsUnit.Point))
            {
                string separator = "===================================";
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;

                // A second '=' line separates the tax block from the fiscal device details.
                RectangleF recseparator = new RectangleF(0, yAxis, 283, (int)e.Graphics.MeasureString(separator, font, 283, StringFormat.GenericTypographic).Height);
                Canvas.DrawString(separator, font, Brushes.Blue, recseparator, format);
                yAxis = yAxis + (int)recseparator.Height + 1;
            }

            //===========================   SDC detail ===========================
            //------------------------------------------------------------
            if (!string.IsNullOrEmpty((pOSSaleOrder.isSold == 0) ? pOSSaleOrder.VmsRefundDateAndTime : pOSSaleOrder.VmsDateAndTime))
            {
                using (Font font = new Font("", 9, FontStyle.Bold, GraphicsUnit.Point))
                {
                    DateTimeOffset date = new DateTimeOffset();
                    // DateTimeOffset.Parse throws a FormatException for a string it cannot read,
                    // which ends the handler before the remaining lines and the QR code are drawn.
                    date = DateTimeOffset.Parse((pOSSaleOrder.isSold == 0) ? pOSSaleOrder.VmsRefundDateAndTime : pOSSaleOrder.VmsDateAndTime);
                    // Formats the time as day/month/year with a 24-hour clock. The '/' in a custom
                    // format becomes the current culture's date separator, and the time is shown
                    // in the offset's own clock without conversion.
                    string label = "SDC Time : " + date.ToString("dd/MM/yyyy HH:mm:ss");
                    StringFormat stringFormat = new StringFormat();
                    stringFormat.LineAlignment = StringAlignment.Center;
                    stringFormat.Alignment = StringAlignment.Near;

                    RectangleF recProductName = new RectangleF(0, yAxis, 283, (int)e.Graphics.MeasureString(label, font, 283, StringFormat.GenericTypographic).Height + 5);
                    Canvas.DrawString(label, font, Brushes.Blue, recProductName, stringFormat);

                    yAxis += (int)recProductName.Height;
                }
            }
            using (Font font = new Font("", 9, FontStyle.Bold, GraphicsUnit.Point))
            {
                // Picks the refund reference when isSold is 0 and the sale reference otherwise.
                // There is no check that it is present; string concatenation treats null as empty,
                // so a missing reference prints only the label.
                string label = "SDC Invoice No : " + ((pOSSaleOrder.isSold == 0) ? pOSSaleOrder.VmsRefundRefNum : pOSSaleOrder.VmsSaleRefNum);
                StringFormat stringFormat = new StringFormat();
                stringFormat.LineAlignment = StringAlignment.Center;
                stringFormat.Alignment = StringAlignment.Near;

                RectangleF recProductName = new RectangleF(0, yAxis, 283, (int)e.Graphics.MeasureString(label, font, 283, StringFormat.GenericTypographic).Height + 5);
                Canvas.DrawString(label, font, Brushes.Blue, recProductName, stringFormat);

                yAxis += (int)recProductName.Height;
            }
            using (Font font = new Font("", 9, FontStyle.Bold, GraphicsUnit.Point))
            {
                // Chosen by the same isSold test; string concatenation converts the counter to its
                // default string form.
                string label = "SDC Invoice Counter : " + ((pOSSaleOrder.isSold == 0) ? pOSSaleOrder.VmsRefundInvoiceCounter : pOSSaleOrder.VmsInvoiceCounter);
                StringFormat stringFormat = new StringFormat();
                stringFormat.LineAlignment = StringAlignment.Center;
                stringFormat.Alignment = StringAlignment.Near;

                RectangleF recProductName = new RectangleF(0, yAxis, 283, (int)e.Graphics.MeasureString(label, font, 283, StringFormat.GenericTypographic).Height + 5);
                Canvas.DrawString(label, font, Brushes.Blue, recProductName, stringFormat);

                yAxis += (int)recProductName.Height;
            }


            //------------------------------------------------------------------------------
            //============================	 End of Invoice	 ============================
            //------------------------------------------------------------------------------
            using (Font font = new Font("", 9, FontStyle.Bold, GraphicsUnit.Point))
            {
                string label = "====== END OF FISCAL INVOICE ======";
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                // Placed 285 units below the cursor, that is under the 283-high QR code that is
                // drawn next at the same yAxis, with a 2-unit gap. The cursor is not advanced for
                // either block, so both positions depend on this shared offset even though the
                // banner is drawn first.
                RectangleF recLabel = new RectangleF(0, yAxis + 285, 283, (int)e.Graphics.MeasureString(label, font, 283, StringFormat.GenericTypographic).Height);
                Canvas.DrawString(label, font, Brushes.Blue, recLabel, format);
            }
            //============================	 QR Code	 ==================================
            //------------------------------------------------------------------------------
            using (Font font = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
            {
                // Encodes pOSSaleOrder.SalePostedAt into a QR code at error-correction level Q,
                // which can recover about a quarter of damaged codewords. It is rendered at 5
                // pixels per module before scaling.
                Image DataToEncode = new QRCoder.QRCode(new QRCoder.QRCodeGenerator().CreateQrCode(pOSSaleOrder.SalePostedAt, QRCoder.QRCodeGenerator.ECCLevel.Q)).GetGraphic(5);
                // Scales the code to a 283 × 283 square that fills the full width at the current
                // cursor. Its printed size does not depend on the payload; a longer payload only
                // makes each module smaller.
                Canvas.DrawImage(DataToEncode, 0, yAxis, 283, 283);
            }
        }
    }
}
