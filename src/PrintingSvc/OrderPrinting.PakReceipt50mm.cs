/*
 * Draws a complete sale or refund receipt for a narrow roll onto a single print page, reading the
 * order from the pOSSaleOrder, invoiceHeaderType and totalPrice members that the partial class
 * holds. Drawing runs strictly top to bottom. A running y coordinate starts under the premises
 * logo, and each block adds its measured height to it, so moving, resizing or removing a block
 * shifts everything after it. Header rows, a boxed product table and the totals come first,
 * followed by an optional tax-authority QR code for the sale and then one for the refund. Custom
 * receipt texts from two record groups are slotted in at four fixed points, chosen by each
 * record's setting value.
 */
using POS.Model;
using QRCoder;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Management;
using System.Printing;

namespace POS.PrintingSvc
{
    public partial class OrderPrinting
    {

      

        /// <summary>
        /// Handles a PrintPage event. All data comes from class state and everything is drawn on
        /// e.Graphics. It never sets e.HasMorePages, so the whole receipt must fit on the one page
        /// it produces. The product loop adds each line's quantity times price to the totalPrice
        /// member, and the totals section reads that member afterwards, so the product loop must
        /// run before the totals.
        /// </summary>
        public void CreateReceiptForPak50MM(object sender, PrintPageEventArgs e)
        {
            
            // Loads the premises record for the order by converting PremisesId to an int. Its
            // logo, address, phone, tax numbers and full name feed the header and the closing
            // line.
            Premise premise = new PremisesM().SelectSingleRecord(Convert.ToInt32(pOSSaleOrder.PremisesId));

            // The logo is held as a WPF image, so it is encoded to BMP in memory and reloaded as a
            // GDI+ Image, which DrawImage can use.
            System.IO.MemoryStream pmstream = new System.IO.MemoryStream();
            System.Windows.Media.Imaging.BmpBitmapEncoder pencoder = new System.Windows.Media.Imaging.BmpBitmapEncoder();
            // The cast throws unless PImage is a WPF BitmapSource.
            pencoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create((System.Windows.Media.Imaging.BitmapSource)premise.PImage));
            pencoder.Save(pmstream);

            // Image.FromStream needs its stream to stay open while the Image is in use, so
            // pmstream must not be disposed before the logo is drawn.
            Image pimage = Image.FromStream(pmstream);

           
            Graphics g = e.Graphics;
            // The first text line starts at 74, which leaves 5 units below the 69-high logo drawn
            // at the top.
            int y = 74;
         
         
            int imageHeight = 69;
            int imageWidth = 80+85;
            // The logo is stretched to 165 by 69 and centred in a 195-wide strip: x = (195 - 165)
            // / 2 = 15.
            g.DrawImage(pimage, (195 - imageWidth)/2, 0, imageWidth, imageHeight);
            
            

            // Address and city share one centred line joined by a space. The block is skipped only
            // when both are empty; if just one is set, the line carries an extra space at one end.
            if (!string.IsNullOrEmpty(premise.Address) || !string.IsNullOrEmpty(premise.City))
            {
                // Each block creates its own Font inside a using statement, so the font is
                // disposed as soon as that block has been drawn.
                using (Font fontHOne = new Font("", 7, FontStyle.Bold, GraphicsUnit.Point))
                {
                    string title = premise.Address +" "+premise.City;
                    StringFormat format = new StringFormat();


                    format.Alignment = StringAlignment.Center;
                    // MeasureString with a width of 190 wraps the text and returns the wrapped
                    // height, so a long address takes as many lines as it needs. The cast to int
                    // drops the fractional part of that height.
                    RectangleF rectTitle = new RectangleF(0, y, 190, (int)e.Graphics.MeasureString(title, fontHOne, 190, StringFormat.GenericTypographic).Height);
                    g.DrawString(title, fontHOne, Brushes.Blue, rectTitle, format);
                    // Advancing y by the block height keeps the next block from overlapping this
                    // one. Every block below follows the same pattern.
                    y += (int)rectTitle.Height;

                }
            }
            
           
            // When the invoice header type is set, it is printed centred on its own line with a
            // 1-unit gap below.
            if (!string.IsNullOrEmpty(invoiceHeaderType) || !string.IsNullOrEmpty(invoiceHeaderType))
            {
                using (Font fontHOne = new Font("", 7, FontStyle.Bold, GraphicsUnit.Point))
                {
                    string title = invoiceHeaderType;
                    StringFormat format = new StringFormat();


                    format.Alignment = StringAlignment.Center;
                    RectangleF rectTitle = new RectangleF(0, y, 188, (int)e.Graphics.MeasureString(title, fontHOne, 188, StringFormat.GenericTypographic).Height);
                    g.DrawString(title, fontHOne, Brushes.Blue, rectTitle, format);
                    y = y + (int)rectTitle.Height + 1;

                }
            }
            // receiptM is reused for all four custom-text passes, and each pass calls AllRecords
            // again rather than keeping one list.
            RecieptM receiptM = new RecieptM();
            // Records from AllRecords(true, 1) go into the header. Setting "1" prints here, right
            // after the header type, and setting "2" prints after the Date & Time row.
            foreach (Reciept reciept in receiptM.AllRecords(true,1))
            {

                if (reciept.CustomTextSetting.Equals("1"))
                {


                    using (Font fontHOne = new Font("", 7, FontStyle.Bold, GraphicsUnit.Point))
                    {
                        string title = reciept.CustomText;
                        StringFormat format = new StringFormat();

                       
                        format.LineAlignment = StringAlignment.Center;
                        format.Alignment = StringAlignment.Center;
                        // The rectangle is 5 units taller than the measured text and LineAlignment
                        // is Center, so the text sits in the middle of that extra space before the
                        // further 1-unit gap.
                        RectangleF rectTitle = new RectangleF(0, y, 188, (int)e.Graphics.MeasureString(title, fontHOne, 188, StringFormat.GenericTypographic).Height + 5);
                        g.DrawString(title, fontHOne, Brushes.Blue, rectTitle, format);
                        y = y + (int)rectTitle.Height + 1;

                    }
                }

            }
            // The phone line uses the regular weight, unlike the bold lines around it.
            if (!string.IsNullOrEmpty(premise.Phone))
            {
                using (Font fontHOne = new Font("", 7, FontStyle.Regular, GraphicsUnit.Point))
                {
                    string title = premise.Phone;
                    StringFormat format = new StringFormat();


                    format.Alignment = StringAlignment.Center;
                    RectangleF rectTitle = new RectangleF(0, y, 188, (int)e.Graphics.MeasureString(title, fontHOne, 188, StringFormat.GenericTypographic).Height);
                    g.DrawString(title, fontHOne, Brushes.Blue, rectTitle, format);
                    y = y + (int)rectTitle.Height+1;

                }
            }
            // Label/value rows from here on use two boxed cells: an 80-wide label cell and a value
            // cell filling the rest of the 188 width. That gives 188 - 80 = 108, the same width
            // the value is measured at.
            if (!string.IsNullOrEmpty(premise.NTN))
            {
                using (Font fontHOne = new Font("", 7, FontStyle.Bold, GraphicsUnit.Point))
                {
                    string t2 = "National Tax Number ";
                    string t3 = premise.NTN;
                   
                    StringFormat format = new StringFormat();

                    format.LineAlignment = StringAlignment.Center;
                    format.Alignment = StringAlignment.Near;

                    int heightA = (int)e.Graphics.MeasureString(t2, fontHOne, 80, StringFormat.GenericTypographic).Height + 1;

                    int heightB = (int)e.Graphics.MeasureString(t3, fontHOne, 108, StringFormat.GenericTypographic).Height + 1;
                    // Both cells take the taller of the two measured heights so their borders line
                    // up. For example, a one-line label of height 11 beside a value that wraps to
                    // 22 gives a 22-high row for both cells.
                    RectangleF firstRectTitle = new RectangleF(0, y, 80, heightA > heightB ? heightA : heightB);
                    g.DrawString(t2, fontHOne, Brushes.Blue, firstRectTitle, format);
                    // Rectangle.Round turns the float rectangle into whole units for the border,
                    // so a border can sit up to half a unit away from the text area.
                    g.DrawRectangle(Pens.Black, Rectangle.Round(firstRectTitle));

                    RectangleF secondRectTitle = new RectangleF(firstRectTitle.Width, y, 188 - firstRectTitle.Width, heightA > heightB ? heightA : heightB);
                    g.DrawString(t3, fontHOne, Brushes.Blue, secondRectTitle, format);
                    g.DrawRectangle(Pens.Black, Rectangle.Round(secondRectTitle));
                    // y advances by the shared row height, so the next row's top border lies on
                    // this row's bottom border.
                    y += (int)secondRectTitle.Height;


                }
            }//end premises ntn


            // The STRN row uses an 8-point font, one point larger than the other label rows, and
            // is skipped when STRN is empty.
            if (!string.IsNullOrEmpty(premise.STRN))
            {
                using (Font fontHOne = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                {
                    string t2 = "STRN ";
                    string t3 = premise.STRN;

                    StringFormat format = new StringFormat();

                    format.LineAlignment = StringAlignment.Center;
                    format.Alignment = StringAlignment.Near;
                    int heightA = (int)e.Graphics.MeasureString(t2, fontHOne, 80, StringFormat.GenericTypographic).Height + 1;

                    int heightB = (int)e.Graphics.MeasureString(t3, fontHOne, 108, StringFormat.GenericTypographic).Height + 1;
                    RectangleF firstRectTitle = new RectangleF(0, y, 80, heightA > heightB ? heightA : heightB);
                    g.DrawString(t2, fontHOne, Brushes.Blue, firstRectTitle, format);
                    g.DrawRectangle(Pens.Black, Rectangle.Round(firstRectTitle));

                    RectangleF secondRectTitle = new RectangleF(firstRectTitle.Width, y, 188 - firstRectTitle.Width, heightA > heightB ? heightA : heightB);
                    g.DrawString(t3, fontHOne, Brushes.Blue, secondRectTitle, format);
                    g.DrawRectangle(Pens.Black, Rectangle.Round(secondRectTitle));
                    y += (int)secondRectTitle.Height;


                }

            }//end premises strn

            // The order type, cashier, payment method, invoice type, order number and date rows
            // are always drawn. When a value is empty, its row shows an empty boxed cell.
            using (Font fontHOne = new Font("", 7, FontStyle.Bold, GraphicsUnit.Point))
            {
                string t2 = "Order Type ";
                string t3 = pOSSaleOrder.OrderTypeName;

                StringFormat format = new StringFormat();

                // LineAlignment is left unset in these rows, so text sits at the top of each cell
                // rather than being centred vertically as in the tax-number rows.
                format.Alignment = StringAlignment.Near;
                int heightA = (int)e.Graphics.MeasureString(t2, fontHOne, 80, StringFormat.GenericTypographic).Height + 1;

                int heightB = (int)e.Graphics.MeasureString(t3, fontHOne, 108, StringFormat.GenericTypographic).Height + 1;
                // This row and the date row write the comparison the other way round, but the
                // result is still the larger of the two heights.
                RectangleF firstRectTitle = new RectangleF(0, y, 80, heightB > heightA ? heightB : heightA);
                g.DrawString(t2, fontHOne, Brushes.Blue, firstRectTitle, format);
                g.DrawRectangle(Pens.Black, Rectangle.Round(firstRectTitle));

                RectangleF secondRectTitle = new RectangleF(firstRectTitle.Width, y, 188 - firstRectTitle.Width, heightB > heightA ? heightB : heightA);
                g.DrawString(t3, fontHOne, Brushes.Blue, secondRectTitle, format);
                g.DrawRectangle(Pens.Black, Rectangle.Round(secondRectTitle));
                y += (int)secondRectTitle.Height;


            }
            using (Font fontHOne = new Font("", 7, FontStyle.Bold, GraphicsUnit.Point))
            {
                string t2 = "Cashier ";
                string t3 = pOSSaleOrder.EmployeeFullName;

                StringFormat format = new StringFormat();

                format.Alignment = StringAlignment.Near;
                int heightA = (int)e.Graphics.MeasureString(t2, fontHOne, 80, StringFormat.GenericTypographic).Height + 1;

                int heightB = (int)e.Graphics.MeasureString(t3, fontHOne, 108, StringFormat.GenericTypographic).Height + 1;
                RectangleF firstRectTitle = new RectangleF(0, y, 80, heightA > heightB ? heightA : heightB);
                g.DrawString(t2, fontHOne, Brushes.Blue, firstRectTitle, format);
                g.DrawRectangle(Pens.Black, Rectangle.Round(firstRectTitle));

                RectangleF secondRectTitle = new RectangleF(firstRectTitle.Width, y, 188 - firstRectTitle.Width, heightA > heightB ? heightA : heightB);
                g.DrawString(t3, fontHOne, Brushes.Blue, secondRectTitle, format);
                g.DrawRectangle(Pens.Black, Rectangle.Round(secondRectTitle));
                y += (int)secondRectTitle.Height;


            }

            using (Font fontHOne = new Font("", 7, FontStyle.Bold, GraphicsUnit.Point))
            {
                string t2 = "Payment Method Type ";
                // Builds the payment text from one or two methods. For example, primary "Cash"
                // with secondary "Card" gives "Cash + Card"; with no secondary the value is "Cash
                // " with a trailing space.
                string t3 = pOSSaleOrder.PrimaryPaymentMethodName + " " + (!string.IsNullOrEmpty(pOSSaleOrder.SecondaryPaymentMethodName) && pOSSaleOrder.SecondaryPaymentMethodName.Length > 0 ? "+ "+pOSSaleOrder.SecondaryPaymentMethodName:"");

                StringFormat format = new StringFormat();

                format.Alignment = StringAlignment.Near;
                int heightA = (int)e.Graphics.MeasureString(t2, fontHOne, 80, StringFormat.GenericTypographic).Height + 1;

                int heightB = (int)e.Graphics.MeasureString(t3, fontHOne, 108, StringFormat.GenericTypographic).Height + 1;
                RectangleF firstRectTitle = new RectangleF(0, y, 80, heightA > heightB ? heightA : heightB);
                g.DrawString(t2, fontHOne, Brushes.Blue, firstRectTitle, format);
                g.DrawRectangle(Pens.Black, Rectangle.Round(firstRectTitle));

                RectangleF secondRectTitle = new RectangleF(firstRectTitle.Width, y, 188 - firstRectTitle.Width, heightA > heightB ? heightA : heightB);
                g.DrawString(t3, fontHOne, Brushes.Blue, secondRectTitle, format);
                g.DrawRectangle(Pens.Black, Rectangle.Round(secondRectTitle));
                y += (int)secondRectTitle.Height;


            }
            using (Font fontHOne = new Font("", 7, FontStyle.Bold, GraphicsUnit.Point))
            {
                string t2 = "Invoice Type ";
                // Picks the invoice type from two fields. isSold equal to 1 with
                // AmountAfterOrderAdjustment equal to 0 gives "Sale Invoice". isSold 1 with any
                // other adjustment amount gives "Adjusted Sale Invoice". Any isSold other than 1
                // gives "Returned Sale Invoice".
                string t3 = pOSSaleOrder.isSold == 1 && pOSSaleOrder.AmountAfterOrderAdjustment == 0 ? "Sale Invoice" : pOSSaleOrder.isSold == 1 && pOSSaleOrder.AmountAfterOrderAdjustment != 0 ? "Adjusted Sale Invoice" : "Returned Sale Invoice"; 

                StringFormat format = new StringFormat();

                format.Alignment = StringAlignment.Near;
                int heightA = (int)e.Graphics.MeasureString(t2, fontHOne, 80, StringFormat.GenericTypographic).Height + 1;

                int heightB = (int)e.Graphics.MeasureString(t3, fontHOne, 108, StringFormat.GenericTypographic).Height + 1;
                RectangleF firstRectTitle = new RectangleF(0, y, 80, heightA > heightB ? heightA : heightB);
                g.DrawString(t2, fontHOne, Brushes.Blue, firstRectTitle, format);
                g.DrawRectangle(Pens.Black, Rectangle.Round(firstRectTitle));

                RectangleF secondRectTitle = new RectangleF(firstRectTitle.Width, y, 188 - firstRectTitle.Width, heightA > heightB ? heightA : heightB);
                g.DrawString(t3, fontHOne, Brushes.Blue, secondRectTitle, format);
                g.DrawRectangle(Pens.Black, Rectangle.Round(secondRectTitle));
                y += (int)secondRectTitle.Height;


            }
            // The order number row asks for the OCRB font family by name, so its measured heights
            // depend on which font GDI+ actually provides for that name.
            using (Font fontHOne = new Font("OCRB", 7, FontStyle.Bold, GraphicsUnit.Point))
            {
                string t2 = "Order # ";
                string t3 = pOSSaleOrder.OrderNum;

                StringFormat format = new StringFormat();

                format.Alignment = StringAlignment.Near;
                int heightA = (int)e.Graphics.MeasureString(t2, fontHOne, 80, StringFormat.GenericTypographic).Height + 1;

                int heightB = (int)e.Graphics.MeasureString(t3, fontHOne, 108, StringFormat.GenericTypographic).Height + 1;
                RectangleF firstRectTitle = new RectangleF(0, y, 80, heightA > heightB ? heightA : heightB);
                g.DrawString(t2, fontHOne, Brushes.Blue, firstRectTitle, format);
                g.DrawRectangle(Pens.Black, Rectangle.Round(firstRectTitle));

                RectangleF secondRectTitle = new RectangleF(firstRectTitle.Width, y, 188 - firstRectTitle.Width, heightA > heightB ? heightA : heightB);
                g.DrawString(t3, fontHOne, Brushes.Blue, secondRectTitle, format);
                g.DrawRectangle(Pens.Black, Rectangle.Round(secondRectTitle));
                y += (int)secondRectTitle.Height;


            }
            using (Font fontHOne = new Font("", 7, FontStyle.Bold, GraphicsUnit.Point))
            {
                string t2 = "Date & Time ";
                // Date and time are joined with "   &   " into one value, which wraps inside the
                // 108-wide cell if it is too long.
                string t3 = pOSSaleOrder._Date + "   &   " + pOSSaleOrder._Time; ;

                StringFormat format = new StringFormat();

                format.Alignment = StringAlignment.Near;
                int heightA = (int)e.Graphics.MeasureString(t2, fontHOne, 80, StringFormat.GenericTypographic).Height + 1;

                int heightB = (int)e.Graphics.MeasureString(t3, fontHOne, 108, StringFormat.GenericTypographic).Height + 1;
                RectangleF firstRectTitle = new RectangleF(0, y, 80, heightB > heightA ? heightB : heightA);
                g.DrawString(t2, fontHOne, Brushes.Blue, firstRectTitle, format);
                g.DrawRectangle(Pens.Black, Rectangle.Round(firstRectTitle));

                RectangleF secondRectTitle = new RectangleF(firstRectTitle.Width, y, 188 - firstRectTitle.Width, heightB > heightA ? heightB : heightA);
                g.DrawString(t3, fontHOne, Brushes.Blue, secondRectTitle, format);
                g.DrawRectangle(Pens.Black, Rectangle.Round(secondRectTitle));
                y += (int)secondRectTitle.Height;


            }

            // Header records with setting "2" are placed here, after the Date & Time row and
            // before the product table.
            foreach (Reciept reciept in receiptM.AllRecords(true, 1))
            {

                if (reciept.CustomTextSetting.Equals("2"))
                {


                    using (Font fontHOne = new Font("", 7, FontStyle.Bold, GraphicsUnit.Point))
                    {
                        string title = reciept.CustomText;
                        StringFormat format = new StringFormat();


                        format.LineAlignment = StringAlignment.Center;
                        format.Alignment = StringAlignment.Center;
                        // Unlike the first header pass, these rectangles add 1 rather than 5 to
                        // the measured height, so the vertical centring has less room.
                        RectangleF rectTitle = new RectangleF(0, y, 188, (int)e.Graphics.MeasureString(title, fontHOne, 188, StringFormat.GenericTypographic).Height + 1);
                        g.DrawString(title, fontHOne, Brushes.Blue, rectTitle, format);
                        y = y + (int)rectTitle.Height + 1;

                    }
                }

            }

            // Draws the column header row of the product table. The four cells are 60, 35, 45 and
            // 49 wide, 189 in total, and the product rows below reuse the same x positions.
            using (Font fontHOne = new Font("OcrB", 7, FontStyle.Bold, GraphicsUnit.Point))
            {
                string t2 = "Product Name";
                string t3 = "Qty";
                string t4 = "Price";
                string t5 = "Sub Total";



                StringFormat format = new StringFormat();

                format.Alignment = StringAlignment.Near;
                int heightA = (int)e.Graphics.MeasureString(t2, fontHOne, 60, StringFormat.GenericTypographic).Height + 1;

                int heightB = (int)e.Graphics.MeasureString(t3, fontHOne, 35, StringFormat.GenericTypographic).Height + 1;


                int heightC = (int)e.Graphics.MeasureString(t4, fontHOne, 45, StringFormat.GenericTypographic).Height + 1;


                int heightD = (int)e.Graphics.MeasureString(t5, fontHOne, 49, StringFormat.GenericTypographic).Height + 1;

                int[] heights = { heightA, heightB, heightC, heightD };
               
                // All four cells use the tallest measured height so the header row has one even
                // bottom edge. Each caption is measured at its own cell width, except "Sub Total",
                // which is measured at the 49 it is drawn in.
                RectangleF firstRectTitle = new RectangleF(0, (int)y, 60, heights.Max());
                g.DrawString(t2, fontHOne, Brushes.Blue, firstRectTitle, format);
                g.DrawRectangle(Pens.Black, Rectangle.Round(firstRectTitle));

                RectangleF secondRectTitle = new RectangleF(firstRectTitle.Width, (int)y, 35, heights.Max());
                g.DrawString(t3, fontHOne, Brushes.Blue, secondRectTitle, format);
                g.DrawRectangle(Pens.Black, Rectangle.Round(secondRectTitle));

                RectangleF thirdRectTitle = new RectangleF(firstRectTitle.Width + secondRectTitle.Width, y, 45, heights.Max());
                g.DrawString(t4, fontHOne, Brushes.Blue, thirdRectTitle, format);
                g.DrawRectangle(Pens.Black, Rectangle.Round(thirdRectTitle));

                RectangleF fourthRectTitle = new RectangleF(firstRectTitle.Width + secondRectTitle.Width + thirdRectTitle.Width, y, 49, heights.Max());
                g.DrawString(t5, fontHOne, Brushes.Blue, fourthRectTitle, format);
                g.DrawRectangle(Pens.Black, Rectangle.Round(fourthRectTitle));

                // secondRectTitle.Height equals heights.Max(), so y advances by the full header
                // row.
                y += (int)secondRectTitle.Height;
               
            }

            

            // Each product takes two rows. The first is a full-width row holding the name and any
            // sale note. The second has a blank cell under the name column, then the quantity,
            // unit price and line total.
            foreach (PosSaleOrderProducts productslist in pOSSaleOrder.ProductsList)
            {

                using (Font fontHOne = new Font("", 7, FontStyle.Bold, GraphicsUnit.Point))
                {

                    String productRow1 = productslist.ProductName;
                   
                    String productRow2 = productslist.Quantity.ToString();
                    String productRow3 = productslist.PricePerUnit.ToString();
                    // The line total is quantity times unit price rounded to 2 places, for example
                    // 2 at 7.25 gives 14.5. The rounding affects only this printed cell; the
                    // running total below uses the unrounded product.
                    String productRow4 = Math.Round(productslist.Quantity * productslist.PricePerUnit,2).ToString();


                    // The sale note goes on a second line in brackets under the name. SaleNote
                    // must not be null here because its Length is read directly.
                    if (productslist.SaleNote.Length > 0)
                    {
                        productRow1 = productRow1 + "\n(" + productslist.SaleNote + ")";
                    }

                    // totalPrice is a member rather than a local, so this loop only adds to it and
                    // its starting value comes from outside this method. Because unrounded
                    // products are summed, the printed subtotal can differ slightly from the sum
                    // of the rounded line totals.
                    totalPrice = totalPrice + (productslist.Quantity * productslist.PricePerUnit);
                   
                      
                                     
                    
                    // The name is measured at 188 but drawn in a 189-wide cell. Its height has no
                    // +1 padding, unlike the header rows.
                    int heightA = (int)e.Graphics.MeasureString(productRow1, fontHOne, 188, StringFormat.GenericTypographic).Height ;

                    int heightB = (int)e.Graphics.MeasureString(productRow2, fontHOne, 35, StringFormat.GenericTypographic).Height ;


                    int heightC = (int)e.Graphics.MeasureString(productRow3, fontHOne, 45, StringFormat.GenericTypographic).Height ;


                    int heightD = (int)e.Graphics.MeasureString(productRow4, fontHOne, 45, StringFormat.GenericTypographic).Height ;

                    // Only quantity, price and line total set the height of the second row,
                    // because the name's height was already spent on the row above.
                    int[] heights = { heightB, heightC, heightD };



                   
                   
                    StringFormat format = new StringFormat();

                    format.Alignment = StringAlignment.Near;

                    // heightA alone sets the height of the name row. A name followed by a sale
                    // note measures at least two lines.
                    RectangleF productRectTitle = new RectangleF(0, (int)y, 189, heightA);
                    g.DrawString(productRow1, fontHOne, Brushes.Blue, productRectTitle, format);
                    g.DrawRectangle(Pens.Black, Rectangle.Round(productRectTitle));

                    y = y + (int)productRectTitle.Height;

                    productRectTitle = new RectangleF(0, (int)y, 60, heights.Max());
                    // Drawing a blank string in the 60-wide cell keeps a bordered box under the
                    // name column, so the grid matches the header.
                    g.DrawString(" ", fontHOne, Brushes.Blue, productRectTitle, format);
                    g.DrawRectangle(Pens.Black, Rectangle.Round(productRectTitle));

                    RectangleF secondRectTitle = new RectangleF(60, (int)y, 35, heights.Max());
                    g.DrawString(productRow2, fontHOne, Brushes.Blue, secondRectTitle, format);
                    g.DrawRectangle(Pens.Black, Rectangle.Round(secondRectTitle));

                    RectangleF thirdRectTitle = new RectangleF(60 + secondRectTitle.Width, (int)y, 45, heights.Max());
                    g.DrawString(productRow3, fontHOne, Brushes.Blue, thirdRectTitle, format);
                    g.DrawRectangle(Pens.Black, Rectangle.Round(thirdRectTitle));

                    // Cell x positions are 0, 60, 95 and 140, matching the header columns. The
                    // line total is measured at 45 but drawn in the 49-wide cell.
                    RectangleF fourthRectTitle = new RectangleF(60 + secondRectTitle.Width + thirdRectTitle.Width, (int)y, 49, heights.Max());
                    g.DrawString(productRow4, fontHOne, Brushes.Blue, fourthRectTitle, format);
                    g.DrawRectangle(Pens.Black, Rectangle.Round(fourthRectTitle));

                    // Advances y by heights.Max(), the height of the numeric row.
                    y += (int)secondRectTitle.Height;

                    
                }

            }
           
            // Records from AllRecords(true, 2) form the footer. Setting "1" prints here, between
            // the product table and the totals, and setting "2" prints after the thank-you line.
            foreach (Reciept reciept in receiptM.AllRecords(true, 2))
            {

                if (reciept.CustomTextSetting.Equals("1"))
                {


                    using (Font fontHOne = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                    {
                        string title = reciept.CustomText;
                        StringFormat format = new StringFormat();


                        format.LineAlignment = StringAlignment.Center;
                        format.Alignment = StringAlignment.Center;
                        // Footer blocks use a width of 180 rather than 188, so their centring is
                        // on a slightly narrower strip than the header's.
                        RectangleF rectTitle = new RectangleF(0, y, 180, (int)e.Graphics.MeasureString(title, fontHOne, 180, StringFormat.GenericTypographic).Height + 1);
                        g.DrawString(title, fontHOne, Brushes.Blue, rectTitle, format);
                        // A 5-unit gap follows each of these records, wider than the 1-unit gap
                        // used elsewhere.
                        y = y + (int)rectTitle.Height + 5;

                    }
                }

            }
            using (Font fontHOne = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
            {
                // The subtotal is totalPrice rounded to 2 places, for example 199.994 prints as
                // 199.99.
                string title = "Subtotal Amount : " + Math.Round(totalPrice+0,2).ToString();
                StringFormat format = new StringFormat();


                format.LineAlignment = StringAlignment.Center;
                format.Alignment = StringAlignment.Near;
                RectangleF rectTitle = new RectangleF(0, y, 180, (int)e.Graphics.MeasureString(title, fontHOne, 180, StringFormat.GenericTypographic).Height);
                g.DrawString(title, fontHOne, Brushes.Blue, rectTitle, format);
                y += (int)rectTitle.Height ;

            }
            using (Font fontHOne = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
            {
                // The tax amount is TaxPercentage divided by 100, times the subtotal. For example,
                // 16 on 200 gives 32. The total below does not include this figure.
                string title = "Tax :   "+pOSSaleOrder.TaxPercentage.ToString() + "% "+Math.Round((pOSSaleOrder.TaxPercentage / 100) * totalPrice,2).ToString();
                StringFormat format = new StringFormat();


                format.LineAlignment = StringAlignment.Center;
                format.Alignment = StringAlignment.Near;
                RectangleF rectTitle = new RectangleF(0, y, 180, (int)e.Graphics.MeasureString(title, fontHOne, 180, StringFormat.GenericTypographic).Height );
                g.DrawString(title, fontHOne, Brushes.Blue, rectTitle, format);
                y += (int)rectTitle.Height ;

            }
            using (Font fontHOne = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
            {
                // The discount is shown as a percentage and, in brackets, as the amount it
                // removes. For example, 10 on 200 prints "10%  (-20)".
                string title = "Discount :   " + pOSSaleOrder.Discount.ToString() + "%  (-" + Math.Round((pOSSaleOrder.Discount / 100) * totalPrice, 2).ToString()+")";
                StringFormat format = new StringFormat();


                format.LineAlignment = StringAlignment.Center;
                format.Alignment = StringAlignment.Near;
                RectangleF rectTitle = new RectangleF(0, y, 180, (int)e.Graphics.MeasureString(title, fontHOne, 180, StringFormat.GenericTypographic).Height);
                g.DrawString(title, fontHOne, Brushes.Blue, rectTitle, format);
                y += (int)rectTitle.Height ;

            }

            // Draws a separator 190 units wide between the breakdown and the total, at the current
            // y without advancing it.
            g.DrawLine(Pens.Black,new Point(0,y),new Point(190,y));

            // The total is the subtotal minus the discount share, rounded to 2 places: 200 minus
            // 10% of 200 gives 180. The tax line does not enter this figure, and the change
            // calculation below uses this rounded value.
            double totalAmount = Math.Round(totalPrice - ((pOSSaleOrder.Discount / 100) * totalPrice), 2);

            // The total is the largest text on the receipt at 10 points, so its measured height is
            // greater than that of the surrounding lines.
            using (Font fontHOne = new Font("", 10, FontStyle.Bold, GraphicsUnit.Point))
            {
                string title = "Total Amount : " + totalAmount.ToString();
                StringFormat format = new StringFormat();


                format.Alignment = StringAlignment.Near;
                RectangleF rectTitle = new RectangleF(0, y, 180, (int)e.Graphics.MeasureString(title, fontHOne, 180, StringFormat.GenericTypographic).Height + 0);
                g.DrawString(title, fontHOne, Brushes.Blue, rectTitle, format);
                y += (int)rectTitle.Height;

            }
            using (Font fontHOne = new Font("", 7, FontStyle.Bold, GraphicsUnit.Point))
            {
                // Customer paid is the sum of the amounts taken through the first and second
                // payment methods.
                string title = "Customer Paid : " + (pOSSaleOrder.AmountGivenByCustomerViaFirstPM + pOSSaleOrder.AmountGivenByCustomerViaSecondPM).ToString();
                StringFormat format = new StringFormat();


                format.LineAlignment = StringAlignment.Center;
                format.Alignment = StringAlignment.Near;
                RectangleF rectTitle = new RectangleF(0, y, 180, (int)e.Graphics.MeasureString(title, fontHOne, 180, StringFormat.GenericTypographic).Height+0);
                g.DrawString(title, fontHOne, Brushes.Blue, rectTitle, format);
                y += (int)rectTitle.Height+0;

            }
            using (Font fontHOne = new Font("", 7, FontStyle.Bold, GraphicsUnit.Point))
            {
                // Change is the amount paid minus the total, shown after a literal minus sign. For
                // example, paid 200 against a total of 180 prints "-20".
                string title = "Change Paid To Customer : -" + ((pOSSaleOrder.AmountGivenByCustomerViaFirstPM + pOSSaleOrder.AmountGivenByCustomerViaSecondPM) - totalAmount).ToString();
                StringFormat format = new StringFormat();


                format.LineAlignment = StringAlignment.Center;
                format.Alignment = StringAlignment.Near;
                RectangleF rectTitle = new RectangleF(0, y, 180, (int)e.Graphics.MeasureString(title, fontHOne, 180, StringFormat.GenericTypographic).Height + 0);
                g.DrawString(title, fontHOne, Brushes.Blue, rectTitle, format);
                y += (int)rectTitle.Height + 0;

            }
            // Sale comments and refund comments each get their own centred block under the same
            // "Customer Notes" label, and both print when both are set.
            if (!string.IsNullOrEmpty(pOSSaleOrder.SaleOrderComments) && pOSSaleOrder.SaleOrderComments.Length > 0)
            {

                using (Font fontHOne = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                {
                    string title = "Customer Notes : " + pOSSaleOrder.SaleOrderComments;
                    StringFormat format = new StringFormat();


                    format.LineAlignment = StringAlignment.Center;
                    format.Alignment = StringAlignment.Center;
                    RectangleF rectTitle = new RectangleF(0, y, 180, (int)e.Graphics.MeasureString(title, fontHOne, 180, StringFormat.GenericTypographic).Height);
                    g.DrawString(title, fontHOne, Brushes.Blue, rectTitle, format);
                    // Notes blocks leave a 3-unit gap below them.
                    y = y + (int)rectTitle.Height + 3;

                }
            }
            //refund order comments
            if (!string.IsNullOrEmpty(pOSSaleOrder.RefundOrderComments) && pOSSaleOrder.RefundOrderComments.Length > 0)
            {

                using (Font fontHOne = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                {
                    string title = "Customer Notes : " + pOSSaleOrder.RefundOrderComments;
                    StringFormat format = new StringFormat();


                    format.LineAlignment = StringAlignment.Center;
                    format.Alignment = StringAlignment.Center;
                    RectangleF rectTitle = new RectangleF(0, y, 180, (int)e.Graphics.MeasureString(title, fontHOne, 180, StringFormat.GenericTypographic).Height);
                    g.DrawString(title, fontHOne, Brushes.Blue, rectTitle, format);
                    y = y + (int)rectTitle.Height + 3;

                }
            }
            // The closing line names the premises by FullName and is always printed.
            using (Font fontHOne = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
            {
                string title = "Thank you For Visiting "+premise.FullName;
                StringFormat format = new StringFormat();


                format.LineAlignment = StringAlignment.Center;
                format.Alignment = StringAlignment.Center;
                RectangleF rectTitle = new RectangleF(0, y, 180, (int)e.Graphics.MeasureString(title, fontHOne, 180, StringFormat.GenericTypographic).Height);
                g.DrawString(title, fontHOne, Brushes.Blue, rectTitle, format);
                y += (int)rectTitle.Height;

            }

            // Footer records with setting "2" are placed after the thank-you line and before the
            // fixed contact line.
            foreach (Reciept reciept in receiptM.AllRecords(true, 2))
            {

                if (reciept.CustomTextSetting.Equals("2"))
                {


                    using (Font fontHOne = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                    {
                        string title = reciept.CustomText;
                        StringFormat format = new StringFormat();


                        format.LineAlignment = StringAlignment.Center;
                        format.Alignment = StringAlignment.Center;
                        RectangleF rectTitle = new RectangleF(0, y, 180, (int)e.Graphics.MeasureString(title, fontHOne, 180, StringFormat.GenericTypographic).Height);
                        g.DrawString(title, fontHOne, Brushes.Blue, rectTitle, format);
                        y = y + (int)rectTitle.Height + 1;

                    }
                }

            }
            using (Font fontHOne = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
            {
                // A fixed contact line is always printed last, before any QR code.
                string title = " Contoso Retail(+1-555-0100)";
                StringFormat format = new StringFormat();


                format.LineAlignment = StringAlignment.Center;
                format.Alignment = StringAlignment.Center;
                RectangleF rectTitle = new RectangleF(0, y, 180, (int)e.Graphics.MeasureString(title, fontHOne, 180, StringFormat.GenericTypographic).Height);
                g.DrawString(title, fontHOne, Brushes.Blue, rectTitle, format);
                y = y + (int)rectTitle.Height + 1;

            }
   
                // At most one sale QR code is drawn, chosen in the order SalePostedAt,
                // FbrSaleRefNum, PraSaleRefNum. A value that is empty or exactly "0" is passed
                // over in favour of the next one.
                if (!string.IsNullOrEmpty(pOSSaleOrder.SalePostedAt) && !pOSSaleOrder.SalePostedAt.Equals("0"))
                {
                    using (Font fontHOne = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                    {
                        QRCodeGenerator qrGenerator = new QRCodeGenerator();
                        // ECC level Q is the QR standard's level that tolerates about a quarter of
                        // the codewords being damaged. Passing false leaves forced UTF-8 encoding
                        // off.
                        QRCodeData qrCodeData = qrGenerator.CreateQrCode(pOSSaleOrder.SalePostedAt, QRCodeGenerator.ECCLevel.Q, false);
                        QRCode qrCode = new QRCode(qrCodeData);

                        // GetGraphic(5) renders 5 pixels per module, and DrawImage then scales the
                        // bitmap to a fixed 180 by 180 square at the current y.
                        Image qrCodeImage = qrCode.GetGraphic(5);

                        // y is not advanced here; the fixed step after these branches reserves the
                        // space.
                        g.DrawImage(qrCodeImage, 0, y, 180, 180);

                    }
                }//sale fbr wise
                else if (!string.IsNullOrEmpty(pOSSaleOrder.FbrSaleRefNum) && !pOSSaleOrder.FbrSaleRefNum.Equals("0"))
                {
                    using (Font fontHOne = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                    {
                      
                        QRCodeGenerator qrGenerator = new QRCodeGenerator();
                        QRCodeData qrCodeData = qrGenerator.CreateQrCode(pOSSaleOrder.FbrSaleRefNum, QRCodeGenerator.ECCLevel.Q, false);
                        QRCode qrCode = new QRCode(qrCodeData);

                        Image qrCodeImage = qrCode.GetGraphic(5);

                        g.DrawImage(qrCodeImage, 0, y, 180, 180);

                    }
                }
                else if (!string.IsNullOrEmpty(pOSSaleOrder.PraSaleRefNum) && !pOSSaleOrder.PraSaleRefNum.Equals("0") )
                {
                    using (Font fontHOne = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                    {
                        QRCodeGenerator qrGenerator = new QRCodeGenerator();
                        QRCodeData qrCodeData = qrGenerator.CreateQrCode(pOSSaleOrder.PraSaleRefNum, QRCodeGenerator.ECCLevel.Q, false);
                        QRCode qrCode = new QRCode(qrCodeData);

                        Image qrCodeImage = qrCode.GetGraphic(5);

                        g.DrawImage(qrCodeImage, 0, y, 180, 180);

                    }
                }
           
    

            // Moves y down by 283 + 10 = 293 whether or not a sale QR code was drawn. For example,
            // from y = 600 the refund code starts at 893. That step is larger than the 180 units
            // the sale code occupies, so a gap always separates the two codes.
            y = y + 283 + 10;
            // Refund codes follow the same pattern, in the order VmsRefundRefNum, FbrRefundRefNum,
            // PraRefundRefNum. Here a value needs more than one character, so any single-character
            // value is skipped, not just "0".
            if (!string.IsNullOrEmpty(pOSSaleOrder.VmsRefundRefNum) && pOSSaleOrder.VmsRefundRefNum.Length>1)
            {
                using (Font fontHOne = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                {
                    QRCodeGenerator qrGenerator = new QRCodeGenerator();
                    QRCodeData qrCodeData = qrGenerator.CreateQrCode(pOSSaleOrder.VmsRefundRefNum, QRCodeGenerator.ECCLevel.Q, false);
                    QRCode qrCode = new QRCode(qrCodeData);

                    Image qrCodeImage = qrCode.GetGraphic(5);

                    // The refund code is the last thing drawn, so y is not advanced after it.
                    g.DrawImage(qrCodeImage, 0, y, 180, 180);

                }
            }
            else if (!string.IsNullOrEmpty(pOSSaleOrder.FbrRefundRefNum) && pOSSaleOrder.FbrRefundRefNum.Length>1)
            {
                using (Font fontHOne = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                {
                    QRCodeGenerator qrGenerator = new QRCodeGenerator();
                    QRCodeData qrCodeData = qrGenerator.CreateQrCode(pOSSaleOrder.FbrRefundRefNum, QRCodeGenerator.ECCLevel.Q, false);
                    QRCode qrCode = new QRCode(qrCodeData);

                    Image qrCodeImage = qrCode.GetGraphic(5);

                    g.DrawImage(qrCodeImage, 0, y, 180, 180);

                }
            }
            else if (!string.IsNullOrEmpty(pOSSaleOrder.PraRefundRefNum) && pOSSaleOrder.PraRefundRefNum.Length>1)
            {
                using (Font fontHOne = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                {
                    QRCodeGenerator qrGenerator = new QRCodeGenerator();
                    QRCodeData qrCodeData = qrGenerator.CreateQrCode(pOSSaleOrder.PraRefundRefNum, QRCodeGenerator.ECCLevel.Q, false);
                    QRCode qrCode = new QRCode(qrCodeData);

                    Image qrCodeImage = qrCode.GetGraphic(5);

                    g.DrawImage(qrCodeImage, 0, y, 180, 180);

                }
            }

         

        }
 
    }
    
}
