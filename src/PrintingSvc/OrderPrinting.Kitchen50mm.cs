/*
 * Draws a kitchen ticket onto a print page and also provides a helper that renders text as a
 * scaled QR code bitmap. The drawing uses the order held in pOSSaleOrder and the header text held
 * in invoiceHeaderType. The ticket is built from top to bottom: an optional header, four
 * label/value rows, a bordered product and quantity table, and optional customer notes. A single
 * TopMargin cursor ties the blocks together, because each block draws at the current cursor and
 * then moves it down by its own height. Each sale line's product is looked up so that only
 * cookable items are printed.
 */
using Gma.QrCodeNet.Encoding;
using Gma.QrCodeNet.Encoding.Windows.Render;
using POS.Model;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;

namespace POS.PrintingSvc
{
    public partial class OrderPrinting
    {
        /// <summary>
        /// Matches the PrintPageEventHandler signature, and it reads the order from the
        /// pOSSaleOrder field, so that field must be set before printing starts.
        /// </summary>
        public void CreateReceiptForKitchen50mm(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // PremisesId goes through Convert.ToInt32, which throws on non-numeric text and turns
            // null into 0.
            Premise getPremises = new PremisesM().SelectSingleRecord(Convert.ToInt32(pOSSaleOrder.PremisesId));

            Graphics graphics = e.Graphics;
            // This is the vertical drawing cursor in page units. Every block below starts at its
            // current value and then adds the height it used.
            int TopMargin = 3;

            using (Font font1 = new Font("", 12, FontStyle.Bold, GraphicsUnit.Point))
            {
                if (!string.IsNullOrEmpty(invoiceHeaderType) || !string.IsNullOrEmpty(invoiceHeaderType))
                {
                    string message = invoiceHeaderType;
                    StringFormat stringFormatCenter = new StringFormat();
                    stringFormatCenter.Alignment = StringAlignment.Center;

                    // The height is measured with wrapping at the full 188 width, so a long header
                    // takes several lines. The int cast drops the fraction, so 37.6 becomes 37.
                    RectangleF Rect = new RectangleF(0, TopMargin, 188.0F, (int)e.Graphics.MeasureString(message, font1, 188, StringFormat.GenericTypographic).Height);
                    graphics.DrawString(message, font1, Brushes.Blue, Rect, stringFormatCenter);
                    // Adds 3 units of spacing below the header.
                    TopMargin += (int)Rect.Height + 3;

                }

            }


            using (Font font11 = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
            {
                // All four rows share one layout: the label goes in the left column from 0 to 119,
                // and the value goes in the right column from 119 to 188.
                string labelOrderType = " Order Type ";
                string valueOrderType = pOSSaleOrder.OrderTypeName;

                StringFormat stringFormatCenter = new StringFormat();
                stringFormatCenter.LineAlignment = StringAlignment.Center;
                stringFormatCenter.Alignment = StringAlignment.Near;


                // The row height comes from the value text plus 5 padding, not from the label.
                // LineAlignment Center keeps the label vertically centered when a long value
                // wraps.
                RectangleF RectLabelOrderType = new RectangleF(0, TopMargin, 119, (int)e.Graphics.MeasureString(valueOrderType, font11, 115, StringFormat.GenericTypographic).Height + 5);
                graphics.DrawString(labelOrderType, font11, Brushes.Blue, RectLabelOrderType, stringFormatCenter);

                // The value cell starts at x 119 and is 188 − 119 = 69 wide. Its height, measured
                // at that width, is what moves the cursor.
                RectangleF RectOrdertype = new RectangleF(RectLabelOrderType.Width, TopMargin, 188 - RectLabelOrderType.Width, (int)e.Graphics.MeasureString(valueOrderType, font11, (int)(188 - RectLabelOrderType.Width), StringFormat.GenericTypographic).Height + 5);
                graphics.DrawString(valueOrderType, font11, Brushes.Blue, RectOrdertype, stringFormatCenter);
                // Moves the cursor by the value cell's height, so a wrapped value pushes the next
                // row further down.
                TopMargin += (int)RectOrdertype.Height;
            }

            using (Font font11 = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
            {
                string labelOrderType = " Cashier ";
                string valueOrderType = pOSSaleOrder.EmployeeFullName;

                StringFormat stringFormatCenter = new StringFormat();
                stringFormatCenter.LineAlignment = StringAlignment.Center;
                stringFormatCenter.Alignment = StringAlignment.Near;


                // In this row the label cell's height is measured at width 69. The cursor still
                // moves by the value cell's height.
                RectangleF RectLabelOrderType = new RectangleF(0, TopMargin, 119, (int)e.Graphics.MeasureString(valueOrderType, font11, 69, StringFormat.GenericTypographic).Height + 5);
                graphics.DrawString(labelOrderType, font11, Brushes.Blue, RectLabelOrderType, stringFormatCenter);

                RectangleF RectOrdertype = new RectangleF(RectLabelOrderType.Width, TopMargin, 188 - RectLabelOrderType.Width, (int)e.Graphics.MeasureString(valueOrderType, font11, (int)(188 - RectLabelOrderType.Width), StringFormat.GenericTypographic).Height + 5);
                graphics.DrawString(valueOrderType, font11, Brushes.Blue, RectOrdertype, stringFormatCenter);
                TopMargin += (int)RectOrdertype.Height;
            }


            using (Font font11 = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
            {
                string labelOrderType = " Order # ";
                string valueOrderType = pOSSaleOrder.OrderNum;

                StringFormat stringFormatCenter = new StringFormat();
                stringFormatCenter.LineAlignment = StringAlignment.Center;
                stringFormatCenter.Alignment = StringAlignment.Near;


                RectangleF RectLabelOrderType = new RectangleF(0, TopMargin, 119, (int)e.Graphics.MeasureString(valueOrderType, font11, 115, StringFormat.GenericTypographic).Height + 5);
                graphics.DrawString(labelOrderType, font11, Brushes.Blue, RectLabelOrderType, stringFormatCenter);

                // Here the value height is measured with wrapping at 65, while the cell it is
                // drawn into is 69 wide.
                RectangleF RectOrderNum = new RectangleF(RectLabelOrderType.Width, TopMargin, 188 - RectLabelOrderType.Width, (int)e.Graphics.MeasureString(valueOrderType, font11, (int)(65), StringFormat.GenericTypographic).Height + 5);
                graphics.DrawString(valueOrderType, font11, Brushes.Blue, RectOrderNum, stringFormatCenter);
                TopMargin += (int)RectOrderNum.Height;
            }

            using (Font font11 = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
            {
                string labelOrderType = " Date & Time ";
                // Date and time are joined into one value, giving for example "12/01   &   14:30".
                string valueOrderType = pOSSaleOrder._Date + "   &   " + pOSSaleOrder._Time;

                StringFormat stringFormatCenter = new StringFormat();
                stringFormatCenter.LineAlignment = StringAlignment.Center;
                stringFormatCenter.Alignment = StringAlignment.Near;


                RectangleF RectLabelOrderType = new RectangleF(0, TopMargin, 119, (int)e.Graphics.MeasureString(valueOrderType, font11, 115, StringFormat.GenericTypographic).Height + 5);
                graphics.DrawString(labelOrderType, font11, Brushes.Blue, RectLabelOrderType, stringFormatCenter);

                RectangleF RectDate = new RectangleF(RectLabelOrderType.Width, TopMargin, 188 - RectLabelOrderType.Width, (int)e.Graphics.MeasureString(valueOrderType, font11, (int)(65), StringFormat.GenericTypographic).Height + 5);
                graphics.DrawString(valueOrderType, font11, Brushes.Blue, RectDate, stringFormatCenter);
                TopMargin += (int)RectDate.Height;
            }


            // The table header has a product column from 0 to 138 and a quantity column from 138
            // to 188, each boxed with a black border.
            using (Font font = new Font("", 11, FontStyle.Bold, GraphicsUnit.Point))
            {
                string lblProductName = " Product Name";
                string lblQty = "Qty";
                StringFormat stringFormatCenter = new StringFormat();
                stringFormatCenter.LineAlignment = StringAlignment.Center;
                stringFormatCenter.Alignment = StringAlignment.Near;
                RectangleF RectLblProductName = new RectangleF(0, TopMargin, 138, (int)e.Graphics.MeasureString(lblProductName, font, 130, StringFormat.GenericTypographic).Height + 5);
                graphics.DrawString(lblProductName, font, Brushes.Blue, RectLblProductName, stringFormatCenter);
                graphics.DrawRectangle(Pens.Black, Rectangle.Round(RectLblProductName));
                RectangleF RectLblQty = new RectangleF(RectLblProductName.Width, TopMargin, 50, (int)e.Graphics.MeasureString(lblQty, font, 45, StringFormat.GenericTypographic).Height + 5);
                graphics.DrawString(lblQty, font, Brushes.Blue, RectLblQty, stringFormatCenter);
                graphics.DrawRectangle(Pens.Black, Rectangle.Round(RectLblQty));
                // The cursor moves by the quantity cell's height so that the first product row
                // starts under the header.
                TopMargin += (int)RectLblQty.Height;
            }


            foreach (PosSaleOrderProducts data in pOSSaleOrder.ProductsList)
            {

                // Each sale line costs one product lookup. A line is printed only when
                // CookableProduct equals "Yes" exactly, since the comparison is case-sensitive.
                // Other lines take up no space on the ticket.
                if (new ProductsM().SelectSingleRecord(Convert.ToInt32(data.ProductId)).CookableProduct.Equals("Yes"))
                {
                    using (Font font = new Font("", 11, FontStyle.Bold, GraphicsUnit.Point))
                    {
                        string lblProductName = data.ProductName;
                        string lblQty = data.Quantity.ToString();
                        // Adds quantity times unit price to the totalPrice field, but only for
                        // cookable lines. For example, 2 at 4.50 adds 9.00. This method never
                        // resets that field.
                        totalPrice += data.Quantity * data.PricePerUnit;

                        // A non-empty sale note is appended in parentheses, giving for example
                        // "Burger(no onion)".
                        if (data.SaleNote.Length > 0)
                        {
                            lblProductName = lblProductName + "(" + data.SaleNote + ")";
                        }

                        // The product text wrapped at 130, plus 10 padding, gives one height used
                        // by both cells. This keeps the two bordered boxes in a row the same
                        // height.
                        int height = (int)e.Graphics.MeasureString(lblProductName, font, 130, StringFormat.GenericTypographic).Height + 10;

                        StringFormat stringFormatCenter = new StringFormat();
                        stringFormatCenter.LineAlignment = StringAlignment.Center;
                        stringFormatCenter.Alignment = StringAlignment.Near;
                        RectangleF RectLblProductName = new RectangleF(0, TopMargin, 138, (int)height);
                        graphics.DrawString(lblProductName, font, Brushes.Blue, RectLblProductName, stringFormatCenter);

                        graphics.DrawRectangle(Pens.Black, Rectangle.Round(RectLblProductName));

                        RectangleF RectLblQty = new RectangleF(RectLblProductName.Width, TopMargin, 50, (int)height);
                        graphics.DrawString(lblQty, font, Brushes.Blue, RectLblQty, stringFormatCenter);

                        graphics.DrawRectangle(Pens.Black, Rectangle.Round(RectLblQty));
                        // Moves the cursor by the shared row height so that each row's borders sit
                        // directly under the previous row's.
                        TopMargin += (int)RectLblQty.Height;
                    }
                }



            }



            // The notes block is drawn only when the comments are non-empty. It is centered both
            // ways across the full 188 width and wraps as needed.
            if (!string.IsNullOrEmpty(pOSSaleOrder.SaleOrderComments) && pOSSaleOrder.SaleOrderComments.Length > 0)
            {
                using (Font font111 = new Font("", 10, FontStyle.Bold, GraphicsUnit.Point))
                {
                    string message = " Customer Notes : " + pOSSaleOrder.SaleOrderComments;

                    StringFormat stringFormatCenter = new StringFormat();
                    stringFormatCenter.LineAlignment = StringAlignment.Center;
                    stringFormatCenter.Alignment = StringAlignment.Center;

                    RectangleF Rect = new RectangleF(0, TopMargin, 188.0F, (int)e.Graphics.MeasureString(message, font111, 188, StringFormat.GenericTypographic).Height);
                    graphics.DrawString(message, font111, Brushes.Blue, Rect, stringFormatCenter);
                    // The trailing 3 units match the header's spacing.
                    TopMargin += (int)Rect.Height + 3;

                }
            }

        }




        /// <summary>
        /// Returns a size × size bitmap that encodes content as a QR code.
        /// </summary>
        private Image GenerateQRCode(string content, int size)
        {
            // Level H is the highest QR error-correction level, so the code can still be read when
            // part of it is damaged.
            var qrEncoder = new QrEncoder(Gma.QrCodeNet.Encoding.ErrorCorrectionLevel.H);
            QrCode qrCode;
            qrEncoder.TryEncode(content, out qrCode);

            // Each module is rendered at 4 pixels, with a two-module quiet zone, black on white.
            var renderer = new GraphicsRenderer(new FixedModuleSize(4, QuietZoneModules.Two), System.Drawing.Brushes.Black, System.Drawing.Brushes.White);

            MemoryStream ms2 = new MemoryStream();
            // The matrix is written as a BMP into memory, and a Bitmap is then loaded back from
            // that stream.
            renderer.WriteToStream(qrCode.Matrix, ImageFormat.Bmp, ms2);
            var imageTemp = new Bitmap(ms2);

            // The image is resampled to exactly size by size whatever its native pixel size, so
            // module edges may be interpolated.
            var image = new Bitmap(imageTemp, new Size(new Point(size, size)));

            return image;
        }

    }
}
