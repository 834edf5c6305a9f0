/*
 * Draws a one-page sales receipt for the current sale order (pOSSaleOrder) onto the print
 * graphics: logo, premises details, order facts, custom texts, a line-item table, totals, notes
 * and up to two QR codes. Every block is placed by a single running vertical cursor, offset, which
 * each block advances by its measured height, so the blocks must stay in this order. The premises
 * record comes from PremisesM and the custom texts from RecieptM. Line amounts accumulate into the
 * class field totalPrice, which the subtotal, tax, discount and total lines then read.
 */
using POS.Model;
using QRCoder;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;

namespace POS.PrintingSvc
{
    public partial class OrderPrinting
    {

        /// <summary>
        /// Matches the PrintPageEventHandler signature and draws everything onto e.Graphics,
        /// leaving e.HasMorePages unchanged, so any content below the page bottom is not printed.
        /// The layout is 283 units wide: full-width blocks use 0..283, and two-column rows split it
        /// 119 and 164. Needs pOSSaleOrder and invoiceHeaderType to be set on the instance before
        /// printing, and reads and updates totalPrice.
        /// </summary>
        public void CreateReceiptForPak(object sender, PrintPageEventArgs e)
        {
            // PremisesId is converted to int and the matching premises supplies the logo, address,
            // phone, tax numbers and name used below.
            var premise = new PremisesM().SelectSingleRecord(Convert.ToInt32(pOSSaleOrder.PremisesId));
            var image = premise.PImage;
            // PImage must be a WPF BitmapSource for this cast. It is encoded as BMP into a memory
            // stream so System.Drawing can load it, because Graphics.DrawImage cannot take a WPF
            // image directly.
            var encoder = new BmpBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create((BitmapSource)image));
            var stream = new MemoryStream();
            encoder.Save(stream);
            // The stream is not rewound after encoder.Save, so loading relies on Image.FromStream
            // reading from the start of the stream.
            Image imageBp = Image.FromStream(stream);
            Graphics g = e.Graphics;

            // The cursor starts just below the logo: the logo is 69 tall and drawn at y 0, and 74
            // leaves a 5-unit gap.
            int offset = 74;
            var imWidth = 165;
            var imHeight = 69;
            // Centres the 165-wide logo horizontally: (283 - 165) / 2 = 59, so it spans x 59..224.
            g.DrawImage(imageBp, (283 - imWidth) / 2, 0, imWidth, imHeight);

            // Assigned only once the discount is known, then reused by the total and change lines.
            double finalPrice;

            // Draws the line if either part is present. A missing part leaves a stray space, e.g.
            // Address "Main St" and empty City gives "Main St ".
            if (!string.IsNullOrEmpty(premise.Address) || !string.IsNullOrEmpty(premise.City))
            {
                using (var f1 = new Font("", 10, FontStyle.Bold, GraphicsUnit.Point))
                {
                    string line = premise.Address + " " + premise.City;
                    StringFormat stringFormat1 = new StringFormat();
                    stringFormat1.Alignment = StringAlignment.Center;
                    // The height is measured with a 270-wide wrap but drawn in a 283-wide box, and
                    // it is truncated to int. Wrapping in the box can therefore differ slightly
                    // from the measurement.
                    RectangleF linesRectangle = new RectangleF(0, offset, 283, (int)e.Graphics.MeasureString(line, f1, 270, StringFormat.GenericTypographic).Height);
                    g.DrawString(line, f1, Brushes.Blue, linesRectangle, stringFormat1);
                    // Moves the cursor below the block plus a 3-unit gap. Each later block follows
                    // the same pattern so the next block starts where this one ended.
                    offset += (int)linesRectangle.Height + 3;
                }
            }


            // Draws the header title only when invoiceHeaderType is non-empty. At 12 pt bold, it
            // is the largest text apart from the total.
            if (!string.IsNullOrEmpty(invoiceHeaderType) || !string.IsNullOrEmpty(invoiceHeaderType))
            {
                using (var f1 = new Font("", 12, FontStyle.Bold, GraphicsUnit.Point))
                {
                    string line = invoiceHeaderType;
                    StringFormat stringFormat1 = new StringFormat();
                    stringFormat1.Alignment = StringAlignment.Center;
                    RectangleF linesRectangle = new RectangleF(0, offset, 283, (int)e.Graphics.MeasureString(line, f1, 270, StringFormat.GenericTypographic).Height);
                    g.DrawString(line, f1, Brushes.Blue, linesRectangle, stringFormat1);
                    offset += (int)linesRectangle.Height + 3;
                }
            }

            // Custom text entries from AllRecords(true, 1) with CustomTextSetting "1" go here,
            // under the header. The same query is repeated at the order facts with setting "2",
            // and AllRecords(true, 2) supplies the two blocks near the totals.
            List<Reciept> customText = new RecieptM().AllRecords(true, 1).ToList();
            foreach (var item in customText)
            {
                // Equals is called on CustomTextSetting, so every returned record needs a non-null
                // setting. Any value other than "1" is skipped here.
                if (item.CustomTextSetting.Equals("1"))
                {
                    using (var f1 = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                    {
                        string line = item.CustomText;
                        StringFormat stringFormat1 = new StringFormat();
                        stringFormat1.LineAlignment = StringAlignment.Center;
                        stringFormat1.Alignment = StringAlignment.Center;
                        // Adds 5 to the measured height as padding, and the text is centred both
                        // ways inside that box. The cursor then moves by the padded height plus 3.
                        RectangleF RectangleF1 = new RectangleF(0, offset, 283, (int)e.Graphics.MeasureString(line, f1, 283, StringFormat.GenericTypographic).Height + 5);
                        g.DrawString(line, f1, Brushes.Blue, RectangleF1, stringFormat1);
                        offset += (int)RectangleF1.Height + 3;
                    }
                }
            }

            // Draws the phone centred in regular weight, only if present.
            if (!string.IsNullOrEmpty(premise.Phone))
            {
                using (var f1 = new Font("", 10, FontStyle.Regular, GraphicsUnit.Point))
                {
                    string line = premise.Phone;
                    StringFormat stringFormat1 = new StringFormat();
                    stringFormat1.Alignment = StringAlignment.Center;
                    RectangleF linesRectangle = new RectangleF(0, offset, 283, (int)e.Graphics.MeasureString(line, f1, 283, StringFormat.GenericTypographic).Height);
                    g.DrawString(line, f1, Brushes.Blue, linesRectangle, stringFormat1);
                    offset += (int)linesRectangle.Height + 3;
                }
            }

            // Starts the boxed two-column rows: a label cell 119 wide at x 0 and a value cell
            // filling the remaining 164. Both cells are outlined in black.
            if (!string.IsNullOrEmpty(premise.NTN))
            {
                using (var f1 = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                {
                    string line = " National Tax Number ";
                    string line2 = premise.NTN;
                    StringFormat stringFormat1 = new StringFormat();
                    stringFormat1.LineAlignment = StringAlignment.Center;
                    stringFormat1.Alignment = StringAlignment.Near;
                    // Each cell is measured at its own column width, and 1 is added after
                    // truncation. Label 12.4 tall gives 13; a value wrapping to two lines at 25.8
                    // gives 26.
                    var height1 = (int)e.Graphics.MeasureString(line, f1, 119, StringFormat.GenericTypographic).Height + 1;
                    var height2 = (int)e.Graphics.MeasureString(line2, f1, 164, StringFormat.GenericTypographic).Height + 1;
                    // Both cells take the taller of the two heights so their outlines line up. In
                    // the example above both cells are 26 tall.
                    RectangleF RectangleF1 = new RectangleF(0, offset, 119, height2 > height1 ? height2 : height1);
                    g.DrawString(line, f1, Brushes.Blue, RectangleF1, stringFormat1);
                    g.DrawRectangle(Pens.Black, Rectangle.Round(RectangleF1));

                    // Starts the value cell at x = 119, the label cell's width, giving a width of
                    // 283 - 119 = 164.
                    RectangleF RectangleF2 = new RectangleF(RectangleF1.Width, offset, 283 - RectangleF1.Width, height2 > height1 ? height2 : height1);
                    g.DrawString(line2, f1, Brushes.Blue, RectangleF2, stringFormat1);
                    g.DrawRectangle(Pens.Black, Rectangle.Round(RectangleF2));
                    // No extra gap is added here, so consecutive boxed rows share their borders
                    // and form a table.
                    offset += (int)RectangleF2.Height;
                }
            }


            // Same boxed row as the tax number above, drawn only when STRN is non-empty.
            if (!string.IsNullOrEmpty(premise.STRN))
            {
                using (var f1 = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                {
                    string line = " STRN ";
                    string line2 = premise.STRN;
                    StringFormat stringFormat1 = new StringFormat();
                    stringFormat1.LineAlignment = StringAlignment.Center;
                    stringFormat1.Alignment = StringAlignment.Near;
                    var height1 = (int)e.Graphics.MeasureString(line, f1, 119, StringFormat.GenericTypographic).Height + 1;
                    var height2 = (int)e.Graphics.MeasureString(line2, f1, 164, StringFormat.GenericTypographic).Height + 1;
                    RectangleF RectangleF1 = new RectangleF(0, offset, 119, height2 > height1 ? height2 : height1);
                    g.DrawString(line, f1, Brushes.Blue, RectangleF1, stringFormat1);
                    g.DrawRectangle(Pens.Black, Rectangle.Round(RectangleF1));

                    RectangleF RectangleF2 = new RectangleF(RectangleF1.Width, offset, 283 - RectangleF1.Width, height2 > height1 ? height2 : height1);
                    g.DrawString(line2, f1, Brushes.Blue, RectangleF2, stringFormat1);
                    g.DrawRectangle(Pens.Black, Rectangle.Round(RectangleF2));
                    offset += (int)RectangleF2.Height;
                }

            }

            // From here the order-type, cashier, payment, invoice-type, order-number and date rows
            // are drawn unconditionally, even if the value is empty.
            using (var f1 = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
            {
                string line = " Order Type ";
                string line2 = pOSSaleOrder.OrderTypeName;
                StringFormat stringFormat1 = new StringFormat();
                stringFormat1.LineAlignment = StringAlignment.Center;
                stringFormat1.Alignment = StringAlignment.Near;
                var height1 = (int)e.Graphics.MeasureString(line, f1, 119, StringFormat.GenericTypographic).Height + 1;
                var height2 = (int)e.Graphics.MeasureString(line2, f1, 164, StringFormat.GenericTypographic).Height + 1;
                RectangleF RectangleF1 = new RectangleF(0, offset, 119, height2 > height1 ? height2 : height1);
                g.DrawString(line, f1, Brushes.Blue, RectangleF1, stringFormat1);
                g.DrawRectangle(Pens.Black, Rectangle.Round(RectangleF1));

                RectangleF RectangleF2 = new RectangleF(RectangleF1.Width, offset, 283 - RectangleF1.Width, height2 > height1 ? height2 : height1);
                g.DrawString(line2, f1, Brushes.Blue, RectangleF2, stringFormat1);
                g.DrawRectangle(Pens.Black, Rectangle.Round(RectangleF2));
                offset += (int)RectangleF2.Height;
            }

            // The cashier value is EmployeeFullName as stored on the order.
            using (var f1 = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
            {
                string line = " Cashier ";
                string line2 = pOSSaleOrder.EmployeeFullName;
                StringFormat stringFormat1 = new StringFormat();
                stringFormat1.LineAlignment = StringAlignment.Center;
                stringFormat1.Alignment = StringAlignment.Near;
                var height1 = (int)e.Graphics.MeasureString(line, f1, 119, StringFormat.GenericTypographic).Height + 1;
                var height2 = (int)e.Graphics.MeasureString(line2, f1, 164, StringFormat.GenericTypographic).Height + 1;
                RectangleF RectangleF1 = new RectangleF(0, offset, 119, height2 > height1 ? height2 : height1);
                g.DrawString(line, f1, Brushes.Blue, RectangleF1, stringFormat1);
                g.DrawRectangle(Pens.Black, Rectangle.Round(RectangleF1));

                RectangleF RectangleF2 = new RectangleF(RectangleF1.Width, offset, 283 - RectangleF1.Width, height2 > height1 ? height2 : height1);
                g.DrawString(line2, f1, Brushes.Blue, RectangleF2, stringFormat1);
                g.DrawRectangle(Pens.Black, Rectangle.Round(RectangleF2));
                offset += (int)RectangleF2.Height;
            }


            // The payment and invoice-type rows use a 7 pt font, one point smaller than the
            // neighbouring rows.
            using (var f1 = new Font("", 7, FontStyle.Bold, GraphicsUnit.Point))
            {
                string line = " Payment Method Type ";
                // The secondary method is appended only when non-empty. "Cash" with "Card" gives
                // "Cash + Card", and "Cash" alone gives "Cash " with a trailing space.
                string payments = pOSSaleOrder.PrimaryPaymentMethodName + " " + (!string.IsNullOrEmpty(pOSSaleOrder.SecondaryPaymentMethodName) && pOSSaleOrder.SecondaryPaymentMethodName.Length > 0
                    ? "+ " + pOSSaleOrder.SecondaryPaymentMethodName : "");
                string line2 = payments;
                StringFormat stringFormat1 = new StringFormat();
                stringFormat1.LineAlignment = StringAlignment.Center;
                stringFormat1.Alignment = StringAlignment.Near;
                var height1 = (int)e.Graphics.MeasureString(line, f1, 119, StringFormat.GenericTypographic).Height + 1;
                var height2 = (int)e.Graphics.MeasureString(line2, f1, 164, StringFormat.GenericTypographic).Height + 1;
                RectangleF RectangleF1 = new RectangleF(0, offset, 119, height2 > height1 ? height2 : height1);
                g.DrawString(line, f1, Brushes.Blue, RectangleF1, stringFormat1);
                g.DrawRectangle(Pens.Black, Rectangle.Round(RectangleF1));

                RectangleF RectangleF2 = new RectangleF(RectangleF1.Width, offset, 283 - RectangleF1.Width, height2 > height1 ? height2 : height1);
                g.DrawString(line2, f1, Brushes.Blue, RectangleF2, stringFormat1);
                g.DrawRectangle(Pens.Black, Rectangle.Round(RectangleF2));
                offset += (int)RectangleF2.Height;
            }


            // Label row for the invoice kind, which is derived from the sold flag and the
            // adjustment amount.
            using (var f1 = new Font("", 7, FontStyle.Bold, GraphicsUnit.Point))
            {
                string line = " Invoice Type ";
                // isSold 1 with AmountAfterOrderAdjustment 0 gives "Sale Invoice". isSold 1 with
                // any other amount gives "Adjusted Sale Invoice". Every other isSold value gives
                // "Returned Sale Invoice".
                string line2 = pOSSaleOrder.isSold == 1 && pOSSaleOrder.AmountAfterOrderAdjustment == 0 ? "Sale Invoice" : pOSSaleOrder.isSold == 1 && pOSSaleOrder.AmountAfterOrderAdjustment != 0 ? "Adjusted Sale Invoice" : "Returned Sale Invoice";
                StringFormat stringFormat1 = new StringFormat();
                stringFormat1.LineAlignment = StringAlignment.Center;
                stringFormat1.Alignment = StringAlignment.Near;
                var height1 = (int)e.Graphics.MeasureString(line, f1, 119, StringFormat.GenericTypographic).Height + 1;
                var height2 = (int)e.Graphics.MeasureString(line2, f1, 164, StringFormat.GenericTypographic).Height + 1;
                RectangleF RectangleF1 = new RectangleF(0, offset, 119, height2 > height1 ? height2 : height1);
                g.DrawString(line, f1, Brushes.Blue, RectangleF1, stringFormat1);
                g.DrawRectangle(Pens.Black, Rectangle.Round(RectangleF1));

                RectangleF RectangleF2 = new RectangleF(RectangleF1.Width, offset, 283 - RectangleF1.Width, height2 > height1 ? height2 : height1);
                g.DrawString(line2, f1, Brushes.Blue, RectangleF2, stringFormat1);
                g.DrawRectangle(Pens.Black, Rectangle.Round(RectangleF2));
                offset += (int)RectangleF2.Height;
            }

            // Order number row, using the same two-column layout as the rows above.
            using (var f1 = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
            {
                string line = " Order # ";
                string line2 = pOSSaleOrder.OrderNum;
                StringFormat stringFormat1 = new StringFormat();
                stringFormat1.LineAlignment = StringAlignment.Center;
                stringFormat1.Alignment = StringAlignment.Near;
                var height1 = (int)e.Graphics.MeasureString(line, f1, 119, StringFormat.GenericTypographic).Height + 1;
                // The value here is measured at width 154, not 164 as in the other rows, while the
                // cell is still 164 wide.
                var height2 = (int)e.Graphics.MeasureString(line2, f1, 154, StringFormat.GenericTypographic).Height + 1;
                RectangleF RectangleF1 = new RectangleF(0, offset, 119, height2 > height1 ? height2 : height1);
                g.DrawString(line, f1, Brushes.Blue, RectangleF1, stringFormat1);
                g.DrawRectangle(Pens.Black, Rectangle.Round(RectangleF1));

                RectangleF RectangleF2 = new RectangleF(RectangleF1.Width, offset, 283 - RectangleF1.Width, height2 > height1 ? height2 : height1);
                g.DrawString(line2, f1, Brushes.Blue, RectangleF2, stringFormat1);
                g.DrawRectangle(Pens.Black, Rectangle.Round(RectangleF2));
                offset += (int)RectangleF2.Height;
            }


            // Date and time row, built from the order's stored date and time strings.
            using (var f1 = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
            {
                string line = " Date & Time ";
                // _Date and _Time are joined with "   &   " between them as they are, with no date
                // formatting applied here.
                string line2 = pOSSaleOrder._Date + "   &   " + pOSSaleOrder._Time;
                StringFormat stringFormat1 = new StringFormat();
                stringFormat1.LineAlignment = StringAlignment.Center;
                stringFormat1.Alignment = StringAlignment.Near;
                var height1 = (int)e.Graphics.MeasureString(line, f1, 119, StringFormat.GenericTypographic).Height + 1;
                var height2 = (int)e.Graphics.MeasureString(line2, f1, 164, StringFormat.GenericTypographic).Height + 1;
                RectangleF RectangleF1 = new RectangleF(0, offset, 119, height2 > height1 ? height2 : height1);
                g.DrawString(line, f1, Brushes.Blue, RectangleF1, stringFormat1);
                g.DrawRectangle(Pens.Black, Rectangle.Round(RectangleF1));

                RectangleF RectangleF2 = new RectangleF(RectangleF1.Width, offset, 283 - RectangleF1.Width, height2 > height1 ? height2 : height1);
                g.DrawString(line2, f1, Brushes.Blue, RectangleF2, stringFormat1);
                g.DrawRectangle(Pens.Black, Rectangle.Round(RectangleF2));
                offset += (int)RectangleF2.Height;
            }

            // Fetches the same records again and draws only those with setting "2", between the
            // order facts and the item table.
            customText = new RecieptM().AllRecords(true, 1).ToList();
            foreach (var item in customText)
            {
                if (item.CustomTextSetting.Equals("2"))
                {
                    using (var f1 = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                    {
                        string line = item.CustomText;
                        StringFormat stringFormat1 = new StringFormat();
                        stringFormat1.LineAlignment = StringAlignment.Center;
                        stringFormat1.Alignment = StringAlignment.Center;
                        RectangleF RectangleF1 = new RectangleF(0, offset, 283, (int)e.Graphics.MeasureString(line, f1, 283, StringFormat.GenericTypographic).Height + 5);
                        g.DrawString(line, f1, Brushes.Blue, RectangleF1, stringFormat1);
                        offset += (int)RectangleF1.Height + 3;
                    }
                }
            }

            // Header row of the four-column item table. The columns are 119, 45 and 55 wide, and
            // the last takes the rest: 283 - 219 = 64.
            using (var f1 = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
            {
                string line = " Product Name";
                string line2 = "Qty";
                string line3 = "Price";
                string line4 = "Sub Total";
                StringFormat stringFormat1 = new StringFormat();
                stringFormat1.LineAlignment = StringAlignment.Center;
                stringFormat1.Alignment = StringAlignment.Near;
                // Each header cell is sized from its own measured height plus 5. The short
                // single-line captions are expected to come out the same height.
                RectangleF RectangleF1 = new RectangleF(0, offset, 119, (int)e.Graphics.MeasureString(line, f1, 119, StringFormat.GenericTypographic).Height + 5);
                g.DrawString(line, f1, Brushes.Blue, RectangleF1, stringFormat1);
                g.DrawRectangle(Pens.Black, Rectangle.Round(RectangleF1));

                RectangleF RectangleF2 = new RectangleF(RectangleF1.Width, offset, 45, (int)e.Graphics.MeasureString(line2, f1, 45, StringFormat.GenericTypographic).Height + 5);
                g.DrawString(line2, f1, Brushes.Blue, RectangleF2, stringFormat1);
                g.DrawRectangle(Pens.Black, Rectangle.Round(RectangleF2));

                RectangleF RectangleF3 = new RectangleF(RectangleF1.Width + RectangleF2.Width, offset, 55, (int)e.Graphics.MeasureString(line3, f1, 55, StringFormat.GenericTypographic).Height + 5);
                g.DrawString(line3, f1, Brushes.Blue, RectangleF3, stringFormat1);
                g.DrawRectangle(Pens.Black, Rectangle.Round(RectangleF3));

                // The last column's x and width are derived from the first three, so changing an
                // earlier width keeps the table ending at 283.
                RectangleF RectangleF4 = new RectangleF(RectangleF1.Width + RectangleF2.Width + RectangleF3.Width, offset, 283 - (RectangleF1.Width + RectangleF2.Width + RectangleF3.Width), (int)e.Graphics.MeasureString(line4, f1, (int)(283 - (RectangleF1.Width + RectangleF2.Width + RectangleF3.Width)), StringFormat.GenericTypographic).Height + 5);
                g.DrawString(line4, f1, Brushes.Blue, RectangleF4, stringFormat1);
                g.DrawRectangle(Pens.Black, Rectangle.Round(RectangleF4));
                // Advances by the Qty cell's height, on the assumption that all header cells share
                // that height.
                offset += (int)RectangleF2.Height;

            }


            // One row per product in the order list. ProductsList must be non-null for the loop.
            foreach (var item in pOSSaleOrder.ProductsList)
            {
                using (var f1 = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                {
                    string line1 = item.ProductName;
                    string line2 = item.Quantity.ToString();
                    string line3 = item.PricePerUnit.ToString();
                    // The line amount is quantity times unit price, rounded to 2 places for
                    // display. For example, 3 × 2.5 prints as 7.5.
                    string line4 = Math.Round(item.Quantity * item.PricePerUnit, 2).ToString();

                    // Appends the note in parentheses on a second line of the product cell.
                    // Reading Length requires SaleNote to be non-null, and an empty note adds
                    // nothing.
                    if (item.SaleNote.Length > 0)
                    {
                        line1 = line1 + "\n(" + item.SaleNote + ")";
                    }

                    // Adds the unrounded line amount to the class-level totalPrice, so the
                    // subtotal reflects the sum of raw amounts rounded once, not the sum of
                    // rounded lines.
                    totalPrice = totalPrice + (item.Quantity * item.PricePerUnit);
                    // Cells are measured narrower than drawn (110/40/50/60 against 119/45/55/64),
                    // which leaves some margin for the wrapped text. Each height gets +5 padding.
                    var height1 = (int)e.Graphics.MeasureString(line1, f1, 110, StringFormat.GenericTypographic).Height + 5;
                    var height2 = (int)e.Graphics.MeasureString(line2, f1, 40, StringFormat.GenericTypographic).Height + 5;
                    var height3 = (int)e.Graphics.MeasureString(line3, f1, 50, StringFormat.GenericTypographic).Height + 5;
                    var height4 = (int)e.Graphics.MeasureString(line4, f1, 60, StringFormat.GenericTypographic).Height + 5;
                    // The row takes the tallest cell's height so all four outlines align. A
                    // product with a note that wraps to three lines makes the whole row three
                    // lines tall.
                    var maxHeight = new[] { height1, height2, height3, height4 }.Max();
                    StringFormat stringFormat1 = new StringFormat();
                    stringFormat1.LineAlignment = StringAlignment.Center;
                    stringFormat1.Alignment = StringAlignment.Near;

                    RectangleF rect = new RectangleF(0, offset, 119, maxHeight);
                    g.DrawString(line1, f1, Brushes.Blue, rect, stringFormat1);
                    g.DrawRectangle(Pens.Black, Rectangle.Round(rect));

                    RectangleF rect1 = new RectangleF(rect.Width, offset, 45, maxHeight);
                    g.DrawString(line2, f1, Brushes.Blue, rect1, stringFormat1);
                    g.DrawRectangle(Pens.Black, Rectangle.Round(rect1));

                    RectangleF rect2 = new RectangleF(rect.Width + rect1.Width, offset, 55, maxHeight);
                    g.DrawString(line3, f1, Brushes.Blue, rect2, stringFormat1);
                    g.DrawRectangle(Pens.Black, Rectangle.Round(rect2));

                    // The amount column starts at 119 + 45 + 55 = 219 and is 64 wide.
                    RectangleF rect3 = new RectangleF(rect.Width + rect1.Width + rect2.Width, offset, 283 - (rect.Width + rect1.Width + rect2.Width), maxHeight);
                    g.DrawString(line4, f1, Brushes.Blue, rect3, stringFormat1);
                    g.DrawRectangle(Pens.Black, Rectangle.Round(rect3));
                    // rect1.Height equals maxHeight, so the cursor moves down by the full row
                    // height.
                    offset += (int)rect1.Height;
                }

            }

            // AllRecords(true, 2) with setting "1" places text under the item table, before the
            // subtotal. The gap after each block is 5 here instead of 3.
            customText = new RecieptM().AllRecords(true, 2).ToList();
            foreach (var item in customText)
            {
                if (item.CustomTextSetting.Equals("1"))
                {
                    using (var f1 = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                    {
                        string line = item.CustomText;
                        StringFormat stringFormat1 = new StringFormat();
                        stringFormat1.LineAlignment = StringAlignment.Center;
                        stringFormat1.Alignment = StringAlignment.Center;
                        RectangleF RectangleF1 = new RectangleF(0, offset, 283, (int)e.Graphics.MeasureString(line, f1, 283, StringFormat.GenericTypographic).Height + 5);
                        g.DrawString(line, f1, Brushes.Blue, RectangleF1, stringFormat1);
                        // The cursor moves by the padded height plus 5.
                        offset += (int)RectangleF1.Height + 5;
                    }
                }
            }


            // The subtotal is totalPrice rounded to 2 places, left-aligned across the full width.
            using (var f1 = new Font("", 9, FontStyle.Bold, GraphicsUnit.Point))
            {
                string line = "Subtotal Amount : " + Math.Round(totalPrice, 2).ToString();
                StringFormat stringFormat1 = new StringFormat();
                stringFormat1.LineAlignment = StringAlignment.Center;
                stringFormat1.Alignment = StringAlignment.Near;
                RectangleF RectangleF1 = new RectangleF(0, offset, 283, (int)e.Graphics.MeasureString(line, f1, 283, StringFormat.GenericTypographic).Height);
                g.DrawString(line, f1, Brushes.Blue, RectangleF1, stringFormat1);
                offset += (int)RectangleF1.Height;
            }

            using (var f1 = new Font("", 9, FontStyle.Bold, GraphicsUnit.Point))
            {
                // Shows the tax percent and TaxPercentage/100 × totalPrice. For example, 16% on
                // 200 prints "16% 32". This amount is not used in finalPrice below.
                string line = "Tax :   " + pOSSaleOrder.TaxPercentage.ToString() + "% " + Math.Round(((pOSSaleOrder.TaxPercentage / 100d) * totalPrice), 2).ToString();
                StringFormat stringFormat1 = new StringFormat();
                stringFormat1.LineAlignment = StringAlignment.Center;
                stringFormat1.Alignment = StringAlignment.Near;
                RectangleF RectangleF1 = new RectangleF(0, offset, 283, (int)e.Graphics.MeasureString(line, f1, 283, StringFormat.GenericTypographic).Height);
                g.DrawString(line, f1, Brushes.Blue, RectangleF1, stringFormat1);
                offset += (int)RectangleF1.Height;
            }


            using (var f1 = new Font("", 9, FontStyle.Bold, GraphicsUnit.Point))
            {
                // Shows the discount percent and its amount in parentheses. For example, 10% on
                // 200 prints "10%  (-20)".
                string line = "Discount :   " + pOSSaleOrder.Discount.ToString() + "%  (-" + Math.Round(((pOSSaleOrder.Discount / 100d) * totalPrice), 2).ToString() + ")";
                StringFormat stringFormat1 = new StringFormat();
                stringFormat1.LineAlignment = StringAlignment.Center;
                stringFormat1.Alignment = StringAlignment.Near;
                RectangleF RectangleF1 = new RectangleF(0, offset, 283, (int)e.Graphics.MeasureString(line, f1, 283, StringFormat.GenericTypographic).Height);
                g.DrawString(line, f1, Brushes.Blue, RectangleF1, stringFormat1);
                offset += (int)RectangleF1.Height;
            }

            // A separator line from x 0 to 280 sits directly under the discount line, just above
            // the total.
            g.DrawLine(Pens.Black, 0, offset, 280, offset);

            // finalPrice is totalPrice minus the discount share, rounded to 2 places. With
            // totalPrice 200 and Discount 10, that is 200 - 20 = 180. Tax does not enter this
            // figure.
            finalPrice = Math.Round(totalPrice - ((pOSSaleOrder.Discount / 100d) * totalPrice), 2);
            using (var f1 = new Font("", 12, FontStyle.Bold, GraphicsUnit.Point))
            {
                string line = "Total Amount : " + finalPrice.ToString();
                StringFormat stringFormat1 = new StringFormat();
                stringFormat1.LineAlignment = StringAlignment.Center;
                stringFormat1.Alignment = StringAlignment.Near;
                RectangleF RectangleF1 = new RectangleF(0, offset, 283, (int)e.Graphics.MeasureString(line, f1, 283, StringFormat.GenericTypographic).Height);
                g.DrawString(line, f1, Brushes.Blue, RectangleF1, stringFormat1);
                offset += (int)RectangleF1.Height;
            }

            using (var f1 = new Font("", 9, FontStyle.Bold, GraphicsUnit.Point))
            {
                // The amount paid is the sum of what the customer gave through the first and
                // second payment methods.
                string line = "Customer Paid : " + (pOSSaleOrder.AmountGivenByCustomerViaFirstPM + pOSSaleOrder.AmountGivenByCustomerViaSecondPM).ToString();
                StringFormat stringFormat1 = new StringFormat();
                stringFormat1.LineAlignment = StringAlignment.Center;
                stringFormat1.Alignment = StringAlignment.Near;
                RectangleF RectangleF1 = new RectangleF(0, offset, 283, (int)e.Graphics.MeasureString(line, f1, 283, StringFormat.GenericTypographic).Height);
                g.DrawString(line, f1, Brushes.Blue, RectangleF1, stringFormat1);
                offset += (int)RectangleF1.Height;
            }

            using (var f1 = new Font("", 9, FontStyle.Bold, GraphicsUnit.Point))
            {
                // The change is paid minus finalPrice, printed after a literal "-". With 200 paid
                // and a total of 180 it reads ": -20". The subtraction is not rounded.
                string line = "Change Paid To Customer  : -" + ((pOSSaleOrder.AmountGivenByCustomerViaFirstPM + pOSSaleOrder.AmountGivenByCustomerViaSecondPM) - finalPrice).ToString();
                StringFormat stringFormat1 = new StringFormat();
                stringFormat1.LineAlignment = StringAlignment.Center;
                stringFormat1.Alignment = StringAlignment.Near;
                RectangleF RectangleF1 = new RectangleF(0, offset, 283, (int)e.Graphics.MeasureString(line, f1, 283, StringFormat.GenericTypographic).Height);
                g.DrawString(line, f1, Brushes.Blue, RectangleF1, stringFormat1);
                offset += (int)RectangleF1.Height;
            }


            // The sale comments are printed centred and only when non-empty. The Length check
            // repeats what IsNullOrEmpty already ensures.
            if (!string.IsNullOrEmpty(pOSSaleOrder.SaleOrderComments) && pOSSaleOrder.SaleOrderComments.Length > 0)
            {
                using (var f1 = new Font("", 10, FontStyle.Bold, GraphicsUnit.Point))
                {
                    string line = " Customer Notes : " + pOSSaleOrder.SaleOrderComments;
                    StringFormat stringFormat1 = new StringFormat();
                    stringFormat1.LineAlignment = StringAlignment.Center;
                    stringFormat1.Alignment = StringAlignment.Center;
                    RectangleF RectangleF1 = new RectangleF(0, offset, 283, (int)e.Graphics.MeasureString(line, f1, 283, StringFormat.GenericTypographic).Height);
                    g.DrawString(line, f1, Brushes.Blue, RectangleF1, stringFormat1);
                    offset += (int)RectangleF1.Height + 3;
                }
            }

            // Refund comments use the same "Customer Notes" caption. If both kinds of comment
            // exist, both blocks are printed one after the other.
            if (!string.IsNullOrEmpty(pOSSaleOrder.RefundOrderComments) && pOSSaleOrder.RefundOrderComments.Length > 0)
            {
                using (var f1 = new Font("", 10, FontStyle.Bold, GraphicsUnit.Point))
                {
                    string line = " Customer Notes : " + pOSSaleOrder.RefundOrderComments;
                    StringFormat stringFormat1 = new StringFormat();
                    stringFormat1.LineAlignment = StringAlignment.Center;
                    stringFormat1.Alignment = StringAlignment.Center;
                    RectangleF RectangleF1 = new RectangleF(0, offset, 283, (int)e.Graphics.MeasureString(line, f1, 283, StringFormat.GenericTypographic).Height);
                    g.DrawString(line, f1, Brushes.Blue, RectangleF1, stringFormat1);
                    offset += (int)RectangleF1.Height + 3;
                }
            }

            // Closing line built from the premises FullName. It has no extra gap, so the next
            // block starts immediately below it.
            using (var f1 = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
            {
                string line = "Thank you For Visiting " + premise.FullName;
                StringFormat stringFormat1 = new StringFormat();
                stringFormat1.LineAlignment = StringAlignment.Center;
                stringFormat1.Alignment = StringAlignment.Center;
                RectangleF RectangleF1 = new RectangleF(0, offset, 283, (int)e.Graphics.MeasureString(line, f1, 283, StringFormat.GenericTypographic).Height);
                g.DrawString(line, f1, Brushes.Blue, RectangleF1, stringFormat1);
                offset += (int)RectangleF1.Height;
            }

            // AllRecords(true, 2) with setting "2" places text after the thank-you line.
            customText = new RecieptM().AllRecords(true, 2).ToList();
            foreach (var item in customText)
            {
                if (item.CustomTextSetting.Equals("2"))
                {
                    using (var f1 = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                    {
                        string line = item.CustomText;
                        StringFormat stringFormat1 = new StringFormat();
                        stringFormat1.LineAlignment = StringAlignment.Center;
                        stringFormat1.Alignment = StringAlignment.Center;
                        // Unlike the other custom text blocks, this one adds no +5 padding to the
                        // measured height.
                        RectangleF RectangleF1 = new RectangleF(0, offset, 283, (int)e.Graphics.MeasureString(line, f1, 283, StringFormat.GenericTypographic).Height);
                        g.DrawString(line, f1, Brushes.Blue, RectangleF1, stringFormat1);
                        offset += (int)RectangleF1.Height + 3;
                    }
                }
            }

            // A fixed footer line is drawn centred on every receipt, above the QR codes.
            using (var f1 = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
            {
                string line = " Example POS (000-555-0100)";
                StringFormat stringFormat1 = new StringFormat();
                stringFormat1.LineAlignment = StringAlignment.Center;
                stringFormat1.Alignment = StringAlignment.Center;
                RectangleF RectangleF1 = new RectangleF(0, offset, 283, (int)e.Graphics.MeasureString(line, f1, 283, StringFormat.GenericTypographic).Height);
                g.DrawString(line, f1, Brushes.Blue, RectangleF1, stringFormat1);
                offset += (int)RectangleF1.Height + 3;
            }

            // The first QR code encodes the first usable value among SalePostedAt, FbrSaleRefNum
            // and PraSaleRefNum. A value is usable if it is non-empty and not exactly "0". If none
            // qualifies, no code is drawn.
            if (!string.IsNullOrEmpty(pOSSaleOrder.SalePostedAt) && !pOSSaleOrder.SalePostedAt.Equals("0"))
            {

                using (var f1 = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                {
                    QRCodeGenerator qrGenerator = new QRCodeGenerator();
                    // Error correction level Q is chosen when building the QR data from the
                    // string.
                    QRCodeData qrCodeData = qrGenerator.CreateQrCode(pOSSaleOrder.SalePostedAt, QRCodeGenerator.ECCLevel.Q);
                    QRCode qrCode = new QRCode(qrCodeData);
                    // GetGraphic(5) renders 5 pixels per module. The bitmap is then scaled into
                    // the square below, whatever its native size.
                    Image image1 = qrCode.GetGraphic(5);
                    // Draws the code as a 283 × 283 square spanning the full receipt width at the
                    // current cursor.
                    g.DrawImage(image1, 0, offset, 283, 283);
                }
            }
            else if (!string.IsNullOrEmpty(pOSSaleOrder.FbrSaleRefNum) && !pOSSaleOrder.FbrSaleRefNum.Equals("0"))
            {
                using (var f1 = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                {
                    QRCodeGenerator qrGenerator = new QRCodeGenerator();
                    QRCodeData qrCodeData = qrGenerator.CreateQrCode(pOSSaleOrder.FbrSaleRefNum, QRCodeGenerator.ECCLevel.Q);
                    QRCode qrCode = new QRCode(qrCodeData);
                    Image image1 = qrCode.GetGraphic(5);
                    g.DrawImage(image1, 0, offset, 283, 283);
                }
            }
            else if (!string.IsNullOrEmpty(pOSSaleOrder.PraSaleRefNum) && !pOSSaleOrder.PraSaleRefNum.Equals("0"))
            {
                using (var f1 = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                {
                    QRCodeGenerator qrGenerator = new QRCodeGenerator();
                    QRCodeData qrCodeData = qrGenerator.CreateQrCode(pOSSaleOrder.PraSaleRefNum, QRCodeGenerator.ECCLevel.Q);
                    QRCode qrCode = new QRCode(qrCodeData);
                    Image image1 = qrCode.GetGraphic(5);
                    g.DrawImage(image1, 0, offset, 283, 283);
                }
            }

            // Reserves the 283-unit square plus a 10-unit gap whether or not a sale QR code was
            // drawn, so the refund code always starts 293 units lower.
            offset = offset + 283 + 10;

            // The second QR code is for refunds: VmsRefundRefNum, then FbrRefundRefNum, then
            // PraRefundRefNum. Here a value counts only if it is longer than one character, so "0"
            // or any other single character is skipped.
            if (!string.IsNullOrEmpty(pOSSaleOrder.VmsRefundRefNum) && pOSSaleOrder.VmsRefundRefNum.Length > 1)
            {
                using (var f1 = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                {
                    QRCodeGenerator qrGenerator = new QRCodeGenerator();
                    QRCodeData qrCodeData = qrGenerator.CreateQrCode(pOSSaleOrder.VmsRefundRefNum, QRCodeGenerator.ECCLevel.Q);
                    QRCode qrCode = new QRCode(qrCodeData);
                    Image image1 = qrCode.GetGraphic(5);
                    // The refund code is the last thing drawn, and offset is not advanced after
                    // it.
                    g.DrawImage(image1, 0, offset, 283, 283);
                }
            }
            else if (!string.IsNullOrEmpty(pOSSaleOrder.FbrRefundRefNum) && pOSSaleOrder.FbrRefundRefNum.Length > 1)
            {
                using (var f1 = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                {
                    QRCodeGenerator qrGenerator = new QRCodeGenerator();
                    QRCodeData qrCodeData = qrGenerator.CreateQrCode(pOSSaleOrder.FbrRefundRefNum, QRCodeGenerator.ECCLevel.Q);
                    QRCode qrCode = new QRCode(qrCodeData);
                    Image image1 = qrCode.GetGraphic(5);
                    g.DrawImage(image1, 0, offset, 283, 283);
                }
            }
            else if (!string.IsNullOrEmpty(pOSSaleOrder.PraRefundRefNum) && pOSSaleOrder.PraRefundRefNum.Length > 1)
            {
                using (var f1 = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                {
                    QRCodeGenerator qrGenerator = new QRCodeGenerator();
                    QRCodeData qrCodeData = qrGenerator.CreateQrCode(pOSSaleOrder.PraRefundRefNum, QRCodeGenerator.ECCLevel.Q);
                    QRCode qrCode = new QRCode(qrCodeData);
                    Image image1 = qrCode.GetGraphic(5);
                    g.DrawImage(image1, 0, offset, 283, 283);
                }
            }
        }
    }
}
