/*
 * Draws an order-wise sale report onto one printed page, laid out top to bottom in a 283-unit-wide
 * column by a running vertical cursor, currentY. It loads the current employee's premises for the
 * logo and header, then prints a bordered block for each order in orderList: labelled detail rows,
 * a product table and that order's totals. While drawing, it folds each order into members of the
 * class: per-payment-method lists for net, discounted, free and returned amounts, a per-order-type
 * count, and running gross and net totals. The summary after the loop is built only from those
 * members, so it must follow the loop, and nothing in this method resets them before adding.
 */
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Media.Imaging;
using POS.Model;
using System.Printing;
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Printing;
using System.IO;

namespace POS.PrintingSvc
{
    public partial class OrderWiseReportPrinting
    {
        /// <summary>
        /// Runs as a print-page callback and draws the whole report onto e.Graphics in one call:
        /// header, per-order blocks and summary. HasMorePages is never set, so the print document
        /// treats this as its only page.
        /// </summary>
        void CreateReport(Object sender, PrintPageEventArgs e)
        {
            // Reads the current employee's ID from the WPF application-wide property bag. The
            // "EmployeeId" entry must already hold a number, or ToString or Convert.ToInt32 throws
            // before anything is drawn.
            var currentEmployeeId = Convert.ToInt32(System.Windows.Application.Current.Properties["EmployeeId"].ToString());
            // The employee record is used only to reach its premises, whose image, address, city
            // and phone feed the header; PremisesId is converted to int for that lookup.
            var currentEmployee = new ContactsM().SelectSingleContact(currentEmployeeId);
            var _premise = new PremisesM().SelectSingleRecord(Convert.ToInt32(currentEmployee.PremisesId));

            // PImage is a WPF bitmap, but drawing here uses System.Drawing, so its frame is
            // re-encoded as BMP into a memory stream and read back with Image.FromStream.
            MemoryStream ms = new MemoryStream();
            BmpBitmapEncoder encoder = new BmpBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(_premise.PImage));
            encoder.Save(ms);

            Image logoImage = Image.FromStream(ms);
            Graphics g = e.Graphics;

            // currentY is the vertical cursor for the whole page. It starts at 74, just under the
            // 69-unit-high logo drawn at y 0, which leaves a 5-unit gap. Every block below draws
            // at currentY and then moves it down by its own height.
            var currentY = 74;
            var imageWidth = 165;
            var imageHeight = 69;
            // Centres the 165-wide logo in the 283-wide column: (283 - 165) / 2 = 59, so the logo
            // spans x 59 to 224.
            g.DrawImage(logoImage, (283 - imageWidth) / 2, 0, imageWidth, imageHeight);

            // The address line prints if either part is present. A missing part adds nothing to
            // the concatenation, but the joining space stays, so only a City of "Town" prints "
            // Town".
            if (String.IsNullOrEmpty(_premise.Address) == false || String.IsNullOrEmpty(_premise.City) == false)
            {
                using (Font font = new Font("", 11, FontStyle.Bold, GraphicsUnit.Point))
                {
                    string value = _premise.Address + " " + _premise.City;
                    using (var stringFormat = new StringFormat { Alignment = StringAlignment.Center })
                    {
                        // Each header box follows one pattern. The text is measured wrapped to 283
                        // with GenericTypographic, the height is truncated to int, and the text is
                        // drawn centred in a box of that size. currentY then advances by the
                        // height plus 3, so a value that wraps to more lines pushes everything
                        // below further down.
                        var area = new RectangleF(0, currentY, 283, (int)(e.Graphics.MeasureString(value, font, 283, StringFormat.GenericTypographic).Height));
                        g.DrawString(value, font, Brushes.Blue, area, stringFormat);
                        // The outline uses a white pen, unlike the black borders of the order
                        // table cells further down.
                        g.DrawRectangle(Pens.White, Rectangle.Round(area));
                        currentY += (int)area.Height + 3;
                    }
                }
            }
            // Skipped entirely when Phone is null or empty, so currentY does not move and the
            // title sits directly under the address.
            if (String.IsNullOrEmpty(_premise.Phone) == false)
            {
                using (Font font = new Font("", 10, FontStyle.Regular, GraphicsUnit.Point))
                {
                    string value = _premise.Phone;
                    using (var stringFormat = new StringFormat { Alignment = StringAlignment.Center })
                    {
                        var area = new RectangleF(0, currentY, 283, (int)(e.Graphics.MeasureString(value, font, 283, StringFormat.GenericTypographic).Height));
                        g.DrawString(value, font, Brushes.Blue, area, stringFormat);
                        g.DrawRectangle(Pens.White, Rectangle.Round(area));
                        currentY += (int)area.Height + 3;
                    }
                }
            }


            using (Font font = new Font("", 10, FontStyle.Underline, GraphicsUnit.Point))
            {
                // Title text is reportType, then reportTypeAdditionalParam with a leading space
                // only when it is present, then the fixed suffix. For example, reportType "Daily"
                // with no extra parameter gives "Daily Order Wise Sale Report".
                string value = reportType + (String.IsNullOrEmpty(reportTypeAdditionalParam) ? "" : " " + reportTypeAdditionalParam) + " Order Wise Sale Report";

                using (var stringFormat = new StringFormat { Alignment = StringAlignment.Center })
                {
                    var area = new RectangleF(0, currentY, 283, (int)(e.Graphics.MeasureString(value, font, 283, StringFormat.GenericTypographic).Height));
                    g.DrawString(value, font, Brushes.Blue, area, stringFormat);
                    g.DrawRectangle(Pens.White, Rectangle.Round(area));
                    currentY += (int)area.Height + 3;
                }
            }

            // Needs both the key name and the key value. If either is null or empty, the line is
            // omitted and currentY stays where it is.
            if (String.IsNullOrEmpty(reportTypeAdditionalParamKeyName) == false && String.IsNullOrEmpty(reportTypeAdditionalParamKeyValue) == false)
            {
                using (Font font = new Font("", 10, FontStyle.Bold, GraphicsUnit.Point))
                {
                    string value = reportTypeAdditionalParamKeyName + " : " + reportTypeAdditionalParamKeyValue;
                    using (var stringFormat = new StringFormat { Alignment = StringAlignment.Center })
                    {
                        var area = new RectangleF(0, currentY, 283, (int)(e.Graphics.MeasureString(value, font, 283, StringFormat.GenericTypographic).Height));
                        g.DrawString(value, font, Brushes.Blue, area, stringFormat);
                        g.DrawRectangle(Pens.White, Rectangle.Round(area));
                        currentY += (int)area.Height + 3;
                    }
                }
            }

            using (Font font = new Font("", 10, FontStyle.Bold, GraphicsUnit.Point))
            {
                // The two range values are joined using their own ToString output; nothing here
                // reformats them.
                string value = "From " + reportFromDate + " To " + reportToDate;

                using (var stringFormat = new StringFormat { Alignment = StringAlignment.Center })
                {
                    var area = new RectangleF(0, currentY, 283, (int)(e.Graphics.MeasureString(value, font, 283, StringFormat.GenericTypographic).Height));
                    g.DrawString(value, font, Brushes.Blue, area, stringFormat);
                    g.DrawRectangle(Pens.White, Rectangle.Round(area));
                    currentY += (int)area.Height + 3;
                }
            }


            using (Font font = new Font("", 8, FontStyle.Regular, GraphicsUnit.Point))
            {
                // HH gives 24-hour hours while tt still appends the current culture's AM/PM
                // designator. In such a culture, 2:05:09 in the afternoon prints as 14:05:09 PM.
                string value = "Print Date & Time : " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss tt");

                using (var stringFormat = new StringFormat { Alignment = StringAlignment.Center })
                {
                    var area = new RectangleF(0, currentY, 283, (int)(e.Graphics.MeasureString(value, font, 283, StringFormat.GenericTypographic).Height));
                    g.DrawString(value, font, Brushes.Blue, area, stringFormat);
                    g.DrawRectangle(Pens.White, Rectangle.Round(area));
                    currentY += (int)area.Height + 3;
                }
            }
            // For each order: a block of label/value rows, a product table, four totals lines,
            // then its amounts are added to the shared payment-method and order-type lists. Blocks
            // are stacked by currentY alone.
            foreach (POSSaleOrder sol in orderList)
            {
                // totalAmount belongs to one order and restarts at zero for each. It is summed
                // from the product rows, then used for this order's total, discount and tax lines
                // and for its dpmList and fpmList amounts.
                var totalAmount = 0.0;
                using (Font font = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                {
                    string value = " Order Type ";
                    string ProductName = sol.OrderTypeName;

                    using (var stringFormat = new StringFormat())
                    {
                        stringFormat.LineAlignment = StringAlignment.Center;
                        stringFormat.Alignment = StringAlignment.Near;
                        // In label/value rows, the label cell is 119 wide at x 0 and the value
                        // cell takes the remaining 164. Both cells get the height of the value
                        // text measured at 164 wide plus 5 padding. A value that wraps to two
                        // lines therefore makes the label cell just as tall, and the pair stays
                        // aligned.
                        var area = new RectangleF(0, currentY, 119, (int)(e.Graphics.MeasureString(ProductName, font, 164, StringFormat.GenericTypographic).Height) + 5);
                        g.DrawString(value, font, Brushes.Blue, area, stringFormat);
                        g.DrawRectangle(Pens.Black, Rectangle.Round(area));

                        var area2 = new RectangleF(area.Width, currentY, 283 - area.Width, (int)(e.Graphics.MeasureString(ProductName, font, (int)(283 - area.Width), StringFormat.GenericTypographic).Height) + 5);
                        g.DrawString(ProductName, font, Brushes.Blue, area2, stringFormat);
                        g.DrawRectangle(Pens.Black, Rectangle.Round(area2));
                        // Rows in the order block advance by exactly the cell height with no extra
                        // gap, so consecutive bordered cells share their edges.
                        currentY += (int)area2.Height;
                    }
                }
                using (Font font = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                {
                    string value = " Cashier ";
                    string ProductName = sol.EmployeeFullName;

                    using (var stringFormat = new StringFormat())
                    {
                        stringFormat.LineAlignment = StringAlignment.Center;
                        stringFormat.Alignment = StringAlignment.Near;
                        var area = new RectangleF(0, currentY, 119, (int)(e.Graphics.MeasureString(ProductName, font, 164, StringFormat.GenericTypographic).Height) + 5);
                        g.DrawString(value, font, Brushes.Blue, area, stringFormat);
                        g.DrawRectangle(Pens.Black, Rectangle.Round(area));

                        var area2 = new RectangleF(area.Width, currentY, 283 - area.Width, (int)(e.Graphics.MeasureString(ProductName, font, (int)(283 - area.Width), StringFormat.GenericTypographic).Height) + 5);
                        g.DrawString(ProductName, font, Brushes.Blue, area2, stringFormat);
                        g.DrawRectangle(Pens.Black, Rectangle.Round(area2));
                        currentY += (int)area2.Height;
                    }
                }
                using (Font font = new Font("", 7, FontStyle.Bold, GraphicsUnit.Point))
                {
                    string value = " Payment Method Type ";
                    // Shows the primary method, then "+ " and the secondary method only when a
                    // secondary exists, e.g. "Cash + Card". With no secondary, the text keeps a
                    // trailing space after the primary name.
                    string ProductName = sol.PrimaryPaymentMethodName + " " + ((!String.IsNullOrEmpty(sol.SecondaryPaymentMethodName) && sol.SecondaryPaymentMethodName.Length > 0) ? "+ " + sol.SecondaryPaymentMethodName : "");

                    using (var stringFormat = new StringFormat())
                    {
                        stringFormat.LineAlignment = StringAlignment.Center;
                        stringFormat.Alignment = StringAlignment.Near;
                        var area = new RectangleF(0, currentY, 119, (int)(e.Graphics.MeasureString(ProductName, font, 164, StringFormat.GenericTypographic).Height) + 5);
                        g.DrawString(value, font, Brushes.Blue, area, stringFormat);
                        g.DrawRectangle(Pens.Black, Rectangle.Round(area));

                        var area2 = new RectangleF(area.Width, currentY, 283 - area.Width, (int)(e.Graphics.MeasureString(ProductName, font, (int)(283 - area.Width), StringFormat.GenericTypographic).Height) + 5);
                        g.DrawString(ProductName, font, Brushes.Blue, area2, stringFormat);
                        g.DrawRectangle(Pens.Black, Rectangle.Round(area2));
                        currentY += (int)area2.Height;
                    }
                }
                using (Font font = new Font("", 7, FontStyle.Bold, GraphicsUnit.Point))
                {
                    string value = " Invoice Type ";
                    // isSold 1 with a zero AmountAfterOrderAdjustment is labelled a sale, and
                    // isSold 1 with any non-zero adjustment an adjusted sale. Every other isSold
                    // value gets the returned label, yet only isSold 0 reaches the returned-amount
                    // branch further down.
                    string ProductName = (sol.isSold == 1 && sol.AmountAfterOrderAdjustment == 0) ? "Sale Invoice" : (sol.isSold == 1 && sol.AmountAfterOrderAdjustment != 0) ? "Adjusted Sale Invoice" : "Returned Sale Invoice";

                    using (var stringFormat = new StringFormat())
                    {
                        stringFormat.LineAlignment = StringAlignment.Center;
                        stringFormat.Alignment = StringAlignment.Near;
                        var area = new RectangleF(0, currentY, 119, (int)(e.Graphics.MeasureString(ProductName, font, 164, StringFormat.GenericTypographic).Height) + 5);
                        g.DrawString(value, font, Brushes.Blue, area, stringFormat);
                        g.DrawRectangle(Pens.Black, Rectangle.Round(area));

                        var area2 = new RectangleF(area.Width, currentY, 283 - area.Width, (int)(e.Graphics.MeasureString(ProductName, font, (int)(283 - area.Width), StringFormat.GenericTypographic).Height) + 5);
                        g.DrawString(ProductName, font, Brushes.Blue, area2, stringFormat);
                        g.DrawRectangle(Pens.Black, Rectangle.Round(area2));
                        currentY += (int)area2.Height;
                    }
                }
                using (Font font = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                {
                    string value = " Order # ";
                    string ProductName = sol.OrderNum;

                    using (var stringFormat = new StringFormat())
                    {
                        stringFormat.LineAlignment = StringAlignment.Center;
                        stringFormat.Alignment = StringAlignment.Near;
                        // This row measures the order number at 155 wide for both cells, rather
                        // than at the 164 used by the other label/value rows.
                        var area = new RectangleF(0, currentY, 119, (int)(e.Graphics.MeasureString(ProductName, font, 155, StringFormat.GenericTypographic).Height) + 5);
                        g.DrawString(value, font, Brushes.Blue, area, stringFormat);
                        g.DrawRectangle(Pens.Black, Rectangle.Round(area));

                        var area2 = new RectangleF(area.Width, currentY, 283 - area.Width, (int)(e.Graphics.MeasureString(ProductName, font, 155, StringFormat.GenericTypographic).Height) + 5);
                        g.DrawString(ProductName, font, Brushes.Blue, area2, stringFormat);
                        g.DrawRectangle(Pens.Black, Rectangle.Round(area2));
                        currentY += (int)area2.Height;
                    }
                }
                using (Font font = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                {
                    string value = " Date & Time ";
                    // Date and time are joined with a spaced ampersand, each through its own
                    // ToString.
                    string ProductName = sol._Date + "   &   " + sol._Time;

                    using (var stringFormat = new StringFormat())
                    {
                        stringFormat.LineAlignment = StringAlignment.Center;
                        stringFormat.Alignment = StringAlignment.Near;
                        var area = new RectangleF(0, currentY, 119, (int)(e.Graphics.MeasureString(ProductName, font, 164, StringFormat.GenericTypographic).Height) + 5);
                        g.DrawString(value, font, Brushes.Blue, area, stringFormat);
                        g.DrawRectangle(Pens.Black, Rectangle.Round(area));

                        var area2 = new RectangleF(area.Width, currentY, 283 - area.Width, (int)(e.Graphics.MeasureString(ProductName, font, 164, StringFormat.GenericTypographic).Height) + 5);
                        g.DrawString(ProductName, font, Brushes.Blue, area2, stringFormat);
                        g.DrawRectangle(Pens.Black, Rectangle.Round(area2));
                        currentY += (int)area2.Height;
                    }
                }
                using (Font font = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                {
                    // Column header row for the product table. The columns are 119, 45 and 55
                    // wide, and the last takes what remains of 283, which is 64. The product rows
                    // below reuse exactly these widths, so the grid lines up.
                    string value1 = " Product Name";
                    string value2 = "Qty";
                    string value3 = "Price";
                    string value5 = "Sub Total";
                    using (var stringFormat1 = new StringFormat())
                    {
                        stringFormat1.LineAlignment = StringAlignment.Center;
                        stringFormat1.Alignment = StringAlignment.Near;
                        var area1 = new RectangleF(0, currentY, 119, (int)(e.Graphics.MeasureString(value1, font, (int)119, StringFormat.GenericTypographic).Height) + 5);
                        g.DrawString(value1, font, Brushes.Blue, area1, stringFormat1);
                        g.DrawRectangle(Pens.Black, Rectangle.Round(area1));

                        var area2 = new RectangleF(area1.Width, currentY, 45, (int)(e.Graphics.MeasureString(value2, font, 45, StringFormat.GenericTypographic).Height) + 5);
                        g.DrawString(value2, font, Brushes.Blue, area2, stringFormat1);
                        g.DrawRectangle(Pens.Black, Rectangle.Round(area2));

                        var area3 = new RectangleF(area1.Width + area2.Width, currentY, 55, (int)(e.Graphics.MeasureString(value3, font, 55, StringFormat.GenericTypographic).Height) + 5);
                        g.DrawString(value3, font, Brushes.Blue, area3, stringFormat1);
                        g.DrawRectangle(Pens.Black, Rectangle.Round(area3));

                        var area5 = new RectangleF(area1.Width + area2.Width + area3.Width, currentY, 283 - (area1.Width + area2.Width + area3.Width), (int)(e.Graphics.MeasureString(value5, font, (int)(283 - (area1.Width + area2.Width + area3.Width)), StringFormat.GenericTypographic).Height) + 5);
                        g.DrawString(value5, font, Brushes.Blue, area5, stringFormat1);
                        g.DrawRectangle(Pens.Black, Rectangle.Round(area5));

                        // The header row advances by the height of the Qty cell alone; each header
                        // cell is sized from its own text.
                        currentY += (int)area2.Height;
                    }
                }
                // One table row per product. For an order whose ProductsList is empty, no rows are
                // drawn and totalAmount stays 0.
                foreach (PosSaleOrderProducts sop in sol.ProductsList)
                {
                    using (Font font = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
                    {
                        string value1 = sop.ProductName;
                        string value2 = sop.Quantity.ToString();
                        string value3 = sop.PricePerUnit.ToString();
                        string value5 = sop.TotalPrice.ToString();
                        // The order total is rebuilt from Quantity times PricePerUnit, not from
                        // the TotalPrice shown in the last column. The totals line therefore
                        // follows the unit price even where TotalPrice holds another figure; for
                        // example, 3 at 2.5 adds 7.5.
                        totalAmount += (sop.Quantity * sop.PricePerUnit);
                        // Each text is measured a little narrower than its cell (110, 40, 50 and
                        // 60 against cells of 119, 45, 55 and 64). Each measured height gets 5
                        // added for padding.
                        var r1 = (int)(e.Graphics.MeasureString(value1, font, (int)110, StringFormat.GenericTypographic).Height) + 5;
                        var r2 = (int)(e.Graphics.MeasureString(value2, font, 40, StringFormat.GenericTypographic).Height) + 5;
                        var r3 = (int)(e.Graphics.MeasureString(value3, font, 50, StringFormat.GenericTypographic).Height) + 5;
                        var r5 = (int)(e.Graphics.MeasureString(value5, font, 60, StringFormat.GenericTypographic).Height) + 5;
                        int[] heightAr = { r1, r2, r3, r5 };

                        using (var stringFormat1 = new StringFormat())
                        {
                            stringFormat1.LineAlignment = StringAlignment.Center;
                            stringFormat1.Alignment = StringAlignment.Near;
                            // All four cells use heightAr.Max(). When a long product name wraps to
                            // two lines, the quantity, price and subtotal cells grow with it and
                            // the row stays rectangular.
                            var area1 = new RectangleF(0, currentY, 119, heightAr.Max());
                            g.DrawString(value1, font, Brushes.Blue, area1, stringFormat1);
                            g.DrawRectangle(Pens.Black, Rectangle.Round(area1));

                            var area2 = new RectangleF(area1.Width, currentY, 45, heightAr.Max());
                            g.DrawString(value2, font, Brushes.Blue, area2, stringFormat1);
                            g.DrawRectangle(Pens.Black, Rectangle.Round(area2));

                            var area3 = new RectangleF(area1.Width + area2.Width, currentY, 55, heightAr.Max());
                            g.DrawString(value3, font, Brushes.Blue, area3, stringFormat1);
                            g.DrawRectangle(Pens.Black, Rectangle.Round(area3));

                            var area5 = new RectangleF(area1.Width + area2.Width + area3.Width, currentY, 283 - (area1.Width + area2.Width + area3.Width), heightAr.Max());
                            g.DrawString(value5, font, Brushes.Blue, area5, stringFormat1);
                            g.DrawRectangle(Pens.Black, Rectangle.Round(area5));

                            // area2 carries the shared row height, so this advances by the full
                            // row.
                            currentY += (int)area2.Height;
                        }
                    }
                    // grossAmountOfParams gets the same Quantity times PricePerUnit for every
                    // product of every order, sold or returned. It is the figure printed later as
                    // both gross amounts.
                    grossAmountOfParams += (sop.Quantity * sop.PricePerUnit);
                }
                using (Font font = new Font("", 9, FontStyle.Bold, GraphicsUnit.Point))
                {
                    // Printed as the raw double from the product loop, without the rounding
                    // applied to the summary totals.
                    string value = "Total Amount : " + totalAmount.ToString();


                    using (var stringFormat = new StringFormat())
                    {
                        stringFormat.LineAlignment = StringAlignment.Center;
                        stringFormat.Alignment = StringAlignment.Near;
                        var area = new RectangleF(0, currentY, 283, (int)(e.Graphics.MeasureString(value, font, (int)283, StringFormat.GenericTypographic).Height) + 5);
                        g.DrawString(value, font, Brushes.Blue, area, stringFormat);
                        g.DrawRectangle(Pens.Black, Rectangle.Round(area));

                        currentY += (int)area.Height;
                    }
                }
                using (Font font = new Font("", 9, FontStyle.Bold, GraphicsUnit.Point))
                {
                    // 100 - (100 - Discount) is just Discount (with 10: 100 - 90 = 10), so the
                    // amount is Discount / 100 * totalAmount. It is taken from the product total
                    // before tax.
                    string value = "Discount :   " + sol.Discount.ToString() + "%  " + ((100 - (100 - sol.Discount)) / 100 * totalAmount).ToString();


                    using (var stringFormat = new StringFormat())
                    {
                        stringFormat.LineAlignment = StringAlignment.Center;
                        stringFormat.Alignment = StringAlignment.Near;
                        var area = new RectangleF(0, currentY, 283, (int)(e.Graphics.MeasureString(value, font, (int)283, StringFormat.GenericTypographic).Height) + 5);
                        g.DrawString(value, font, Brushes.Blue, area, stringFormat);
                        g.DrawRectangle(Pens.Black, Rectangle.Round(area));

                        currentY += (int)area.Height;
                    }
                }
                using (Font font = new Font("", 9, FontStyle.Bold, GraphicsUnit.Point))
                {
                    // Same reduction as the discount line: the amount is TaxPercentage / 100 of
                    // totalAmount, the undiscounted product total.
                    string value = "Tax :   " + sol.TaxPercentage.ToString() + "%  " + ((100 - (100 - sol.TaxPercentage)) / 100 * totalAmount).ToString();

                    using (var stringFormat = new StringFormat())
                    {
                        stringFormat.LineAlignment = StringAlignment.Center;
                        stringFormat.Alignment = StringAlignment.Near;
                        var area = new RectangleF(0, currentY, 283, (int)(e.Graphics.MeasureString(value, font, (int)283, StringFormat.GenericTypographic).Height) + 5);
                        g.DrawString(value, font, Brushes.Blue, area, stringFormat);
                        g.DrawRectangle(Pens.Black, Rectangle.Round(area));

                        currentY += (int)area.Height;
                    }
                }
                using (Font font = new Font("", 9, FontStyle.Bold, GraphicsUnit.Point))
                {
                    // Sum of what was given through both methods, without taking off
                    // BalanceOfCustomer. The payment-method amounts below do subtract it.
                    string value = "Customer Paid : " + (sol.AmountGivenByCustomerViaFirstPM + sol.AmountGivenByCustomerViaSecondPM).ToString();


                    using (var stringFormat = new StringFormat())
                    {
                        stringFormat.LineAlignment = StringAlignment.Center;
                        stringFormat.Alignment = StringAlignment.Near;
                        var area = new RectangleF(0, currentY, 283, (int)(e.Graphics.MeasureString(value, font, (int)283, StringFormat.GenericTypographic).Height) + 5);
                        g.DrawString(value, font, Brushes.Blue, area, stringFormat);
                        g.DrawRectangle(Pens.Black, Rectangle.Round(area));

                        currentY += (int)area.Height;
                    }
                }

                //**************************FOR PM'S **********************
                if (sol.isSold == 1)
                {
                    // Sold orders only. The branches depend on which method IDs are positive: only
                    // the first, only the second, or both. An order where neither is positive, or
                    // where one is positive and the other negative, matches no branch and adds
                    // nothing to pmList.
                    if (sol.FirstPaymentMethodTypeID != 0 && sol.FirstPaymentMethodTypeID > 0 && sol.SecondPaymentMethodTypeID == 0)
                    {
                        // pmList works as a map keyed by the method ID's string form. FindIndex
                        // returns -1 the first time a method appears, and a new entry is created
                        // with that order's method name. Later orders with the same ID add to the
                        // existing amount and keep the first name seen.
                        int pIndex = pmList.FindIndex(x => x.ID.Equals(sol.FirstPaymentMethodTypeID.ToString()));
                        if (pIndex > -1)
                        {
                            // Adds the first-method amount less BalanceOfCustomer; given 100 with
                            // a balance of 20, it adds 80.
                            pmList[pIndex].AmountValue += (sol.AmountGivenByCustomerViaFirstPM - sol.BalanceOfCustomer);
                        }
                        else
                        {
                            pmList.Add(new PaymentMethod { ID = sol.FirstPaymentMethodTypeID.ToString(), FullName = sol.PrimaryPaymentMethodName, AmountValue = (sol.AmountGivenByCustomerViaFirstPM - sol.BalanceOfCustomer) });
                        }
                    }
                    else if (sol.SecondPaymentMethodTypeID != 0 && sol.SecondPaymentMethodTypeID > 0 && sol.FirstPaymentMethodTypeID == 0)
                    {
                        // Same as the first-method case, for an order paid only through the second
                        // method: the second amount less BalanceOfCustomer.
                        int pIndex = pmList.FindIndex(x => x.ID.Equals(sol.SecondPaymentMethodTypeID.ToString()));
                        if (pIndex > -1)
                        {
                            pmList[pIndex].AmountValue += (sol.AmountGivenByCustomerViaSecondPM - sol.BalanceOfCustomer);
                        }
                        else
                        {
                            pmList.Add(new PaymentMethod { ID = sol.SecondPaymentMethodTypeID.ToString(), FullName = sol.SecondaryPaymentMethodName, AmountValue = (sol.AmountGivenByCustomerViaSecondPM - sol.BalanceOfCustomer) });
                        }
                    }
                    else if (sol.FirstPaymentMethodTypeID != 0 && sol.FirstPaymentMethodTypeID > 0 && sol.SecondPaymentMethodTypeID != 0 && sol.SecondPaymentMethodTypeID > 0)
                    {
                        // For a split payment, the credits to the two methods sum to first +
                        // second - balance, the same net the single-method cases produce. With
                        // first 60, second 40 and balance 5, that is 60 + 35 = 95.
                        int pIndex = pmList.FindIndex(x => x.ID.Equals(sol.FirstPaymentMethodTypeID.ToString()));
                        if (pIndex > -1)
                        {
                            // The second amount and the balance are added and then subtracted
                            // again, so the first method is credited exactly
                            // AmountGivenByCustomerViaFirstPM: first 60, second 40, balance 5
                            // gives 60. The balance is taken off the second method below.
                            double amount = (sol.AmountGivenByCustomerViaFirstPM + sol.AmountGivenByCustomerViaSecondPM + sol.BalanceOfCustomer);
                            amount -= (sol.AmountGivenByCustomerViaSecondPM + sol.BalanceOfCustomer);
                            pmList[pIndex].AmountValue += amount;
                        }
                        else
                        {
                            // Same arithmetic when the first method is new to pmList, so the new
                            // entry starts at the first amount.
                            double amount = (sol.AmountGivenByCustomerViaFirstPM + sol.AmountGivenByCustomerViaSecondPM + sol.BalanceOfCustomer);
                            amount -= (sol.AmountGivenByCustomerViaSecondPM + sol.BalanceOfCustomer);
                            pmList.Add(new PaymentMethod { ID = sol.FirstPaymentMethodTypeID.ToString(), FullName = sol.PrimaryPaymentMethodName, AmountValue = (amount) });
                        }
                        // This lookup runs after the first method's entry may have just been
                        // added. If both IDs are equal, both credits land on that one entry.
                        int pIndex2 = pmList.FindIndex(x => x.ID.Equals(sol.SecondPaymentMethodTypeID.ToString()));
                        if (pIndex2 > -1)
                        {
                            // The first amount and the balance are subtracted, so the second
                            // method is credited AmountGivenByCustomerViaSecondPM less the
                            // balance: 35 in the example above. The change comes out of the
                            // second amount, as the first is always below the total.
                            double amount = (sol.AmountGivenByCustomerViaFirstPM + sol.AmountGivenByCustomerViaSecondPM);
                            amount -= (sol.AmountGivenByCustomerViaFirstPM + sol.BalanceOfCustomer);
                            pmList[pIndex2].AmountValue += amount;
                        }
                        else
                        {
                            // Same arithmetic when the second method is new to pmList: the new
                            // entry starts at the second amount less BalanceOfCustomer.
                            double amount = (sol.AmountGivenByCustomerViaFirstPM + sol.AmountGivenByCustomerViaSecondPM);
                            amount -= (sol.AmountGivenByCustomerViaFirstPM + sol.BalanceOfCustomer);
                            pmList.Add(new PaymentMethod { ID = sol.SecondPaymentMethodTypeID.ToString(), FullName = sol.SecondaryPaymentMethodName, AmountValue = (amount) });
                        }
                    }
                    //**************************FOR DISCOUNT AS PM'S**********************
                    if (sol.Discount > 0 && sol.Discount < 100)
                    {
                        // Runs only for sold orders whose Discount is strictly between 0 and 100.
                        // discountOrdersTotalAmount grows by the product total minus the net paid;
                        // a total of 250 with 200 paid and a balance of 0 adds 50. This happens
                        // before, and regardless of, which payment case below matches.
                        discountOrdersTotalAmount += (totalAmount - (sol.AmountGivenByCustomerViaFirstPM + sol.AmountGivenByCustomerViaSecondPM - sol.BalanceOfCustomer));
                        // With a single method, the discount added to dpmList for that method is
                        // the same gap between totalAmount and the net paid through it.
                        if (sol.FirstPaymentMethodTypeID != 0 && sol.FirstPaymentMethodTypeID > 0 && sol.SecondPaymentMethodTypeID == 0)
                        {
                            int pIndex = dpmList.FindIndex(x => x.ID.Equals(sol.FirstPaymentMethodTypeID.ToString()));
                            if (pIndex > -1)
                            {
                                dpmList[pIndex].AmountValue += (totalAmount - (sol.AmountGivenByCustomerViaFirstPM - sol.BalanceOfCustomer));
                            }
                            else
                            {
                                dpmList.Add(new PaymentMethod { ID = sol.FirstPaymentMethodTypeID.ToString(), FullName = sol.PrimaryPaymentMethodName, AmountValue = (totalAmount - (sol.AmountGivenByCustomerViaFirstPM - sol.BalanceOfCustomer)) });
                            }
                        }
                        else if (sol.SecondPaymentMethodTypeID != 0 && sol.SecondPaymentMethodTypeID > 0 && sol.FirstPaymentMethodTypeID == 0)
                        {
                            // Second-method-only version of the same gap, keyed by the second
                            // method's ID.
                            int pIndex = dpmList.FindIndex(x => x.ID.Equals(sol.SecondPaymentMethodTypeID.ToString()));
                            if (pIndex > -1)
                            {
                                dpmList[pIndex].AmountValue += (totalAmount - (sol.AmountGivenByCustomerViaSecondPM - sol.BalanceOfCustomer));
                            }
                            else
                            {
                                dpmList.Add(new PaymentMethod { ID = sol.SecondPaymentMethodTypeID.ToString(), FullName = sol.SecondaryPaymentMethodName, AmountValue = (totalAmount - (sol.AmountGivenByCustomerViaSecondPM - sol.BalanceOfCustomer)) });
                            }
                        }
                        else if (sol.FirstPaymentMethodTypeID != 0 && sol.FirstPaymentMethodTypeID > 0 && sol.SecondPaymentMethodTypeID != 0 && sol.SecondPaymentMethodTypeID > 0)
                        {
                            // For a split payment, the discount is recomputed from the percentage
                            // (currentDis times totalAmount) and halved between the two methods,
                            // whatever their shares of the payment. This differs from the
                            // single-method cases, which use total minus paid. With currentDis 0.1
                            // on a total of 200, that gives 20, so 10 to each.
                            double currentDis = (sol.Discount / 100);

                            int pIndex = dpmList.FindIndex(x => x.ID.Equals(sol.FirstPaymentMethodTypeID.ToString()));
                            if (pIndex > -1)
                            {
                                dpmList[pIndex].AmountValue += (currentDis * totalAmount) / 2;
                            }
                            else
                            {
                                dpmList.Add(new PaymentMethod { ID = sol.FirstPaymentMethodTypeID.ToString(), FullName = sol.PrimaryPaymentMethodName, AmountValue = ((currentDis * totalAmount) / 2) });
                            }
                            int pIndex2 = dpmList.FindIndex(x => x.ID.Equals(sol.SecondPaymentMethodTypeID.ToString()));
                            if (pIndex2 > -1)
                            {
                                dpmList[pIndex2].AmountValue += (currentDis * totalAmount) / 2;
                            }
                            else
                            {
                                dpmList.Add(new PaymentMethod { ID = sol.SecondPaymentMethodTypeID.ToString(), FullName = sol.SecondaryPaymentMethodName, AmountValue = ((currentDis * totalAmount) / 2) });
                            }
                        }
                    }
                    // A Discount of exactly 100 marks a free order. Its whole product total goes
                    // to fpmList under its single method, or half to each of two methods. A
                    // Discount of 0 or less, or above 100, adds to neither dpmList nor fpmList.
                    if (sol.Discount > 0 && sol.Discount == 100)
                    {
                        // A single-method free order puts its full totalAmount on that method.
                        if (sol.FirstPaymentMethodTypeID != 0 && sol.FirstPaymentMethodTypeID > 0 && sol.SecondPaymentMethodTypeID == 0)
                        {
                            int pIndex = fpmList.FindIndex(x => x.ID.Equals(sol.FirstPaymentMethodTypeID.ToString()));
                            if (pIndex > -1)
                            {
                                fpmList[pIndex].AmountValue += (totalAmount);
                            }
                            else
                            {
                                fpmList.Add(new PaymentMethod { ID = sol.FirstPaymentMethodTypeID.ToString(), FullName = sol.PrimaryPaymentMethodName, AmountValue = (totalAmount) });
                            }
                        }
                        else if (sol.SecondPaymentMethodTypeID != 0 && sol.SecondPaymentMethodTypeID > 0 && sol.FirstPaymentMethodTypeID == 0)
                        {
                            int pIndex = fpmList.FindIndex(x => x.ID.Equals(sol.SecondPaymentMethodTypeID.ToString()));
                            if (pIndex > -1)
                            {
                                fpmList[pIndex].AmountValue += (totalAmount);
                            }
                            else
                            {
                                fpmList.Add(new PaymentMethod { ID = sol.SecondPaymentMethodTypeID.ToString(), FullName = sol.SecondaryPaymentMethodName, AmountValue = (totalAmount) });
                            }
                        }
                        else if (sol.FirstPaymentMethodTypeID != 0 && sol.FirstPaymentMethodTypeID > 0 && sol.SecondPaymentMethodTypeID != 0 && sol.SecondPaymentMethodTypeID > 0)
                        {
                            // The halves are added to each ID separately: a total of 90 puts 45 on
                            // each method, or 90 on one entry when both IDs are the same.
                            int pIndex = fpmList.FindIndex(x => x.ID.Equals(sol.FirstPaymentMethodTypeID.ToString()));
                            if (pIndex > -1)
                            {
                                fpmList[pIndex].AmountValue += (totalAmount / 2);
                            }
                            else
                            {
                                fpmList.Add(new PaymentMethod { ID = sol.FirstPaymentMethodTypeID.ToString(), FullName = sol.PrimaryPaymentMethodName, AmountValue = ((totalAmount) / 2) });
                            }

                            int pIndex2 = fpmList.FindIndex(x => x.ID.Equals(sol.SecondPaymentMethodTypeID.ToString()));
                            if (pIndex2 > -1)
                            {
                                fpmList[pIndex2].AmountValue += (totalAmount / 2);
                            }
                            else
                            {
                                fpmList.Add(new PaymentMethod { ID = sol.SecondPaymentMethodTypeID.ToString(), FullName = sol.SecondaryPaymentMethodName, AmountValue = ((totalAmount) / 2) });
                            }
                        }
                    }
                }
                else if (sol.isSold == 0)
                {
                    //**************************FOR PM'S OF RETURNED ORDERS*********************
                    if (sol.FirstPaymentMethodTypeID != 0 && sol.FirstPaymentMethodTypeID > 0 && sol.SecondPaymentMethodTypeID == 0)
                    {
                        // Returned orders (isSold 0) use the same three payment cases and the same
                        // formulas as sold orders, but into rpmList. Their discounts are not added
                        // to dpmList or fpmList.
                        int pIndex = rpmList.FindIndex(x => x.ID.Equals(sol.FirstPaymentMethodTypeID.ToString()));
                        if (pIndex > -1)
                        {
                            rpmList[pIndex].AmountValue += (sol.AmountGivenByCustomerViaFirstPM - sol.BalanceOfCustomer);
                        }
                        else
                        {
                            rpmList.Add(new PaymentMethod { ID = sol.FirstPaymentMethodTypeID.ToString(), FullName = sol.PrimaryPaymentMethodName, AmountValue = (sol.AmountGivenByCustomerViaFirstPM - sol.BalanceOfCustomer) });
                        }
                    }
                    else if (sol.SecondPaymentMethodTypeID != 0 && sol.SecondPaymentMethodTypeID > 0 && sol.FirstPaymentMethodTypeID == 0)
                    {
                        int pIndex = rpmList.FindIndex(x => x.ID.Equals(sol.SecondPaymentMethodTypeID.ToString()));
                        if (pIndex > -1)
                        {
                            rpmList[pIndex].AmountValue += (sol.AmountGivenByCustomerViaSecondPM - sol.BalanceOfCustomer);
                        }
                        else
                        {
                            rpmList.Add(new PaymentMethod { ID = sol.SecondPaymentMethodTypeID.ToString(), FullName = sol.SecondaryPaymentMethodName, AmountValue = (sol.AmountGivenByCustomerViaSecondPM - sol.BalanceOfCustomer) });
                        }
                    }
                    else if (sol.FirstPaymentMethodTypeID != 0 && sol.FirstPaymentMethodTypeID > 0 && sol.SecondPaymentMethodTypeID != 0 && sol.SecondPaymentMethodTypeID > 0)
                    {
                        // As for sold orders, the first method gets its own amount and the second
                        // its amount less BalanceOfCustomer.
                        int pIndex = rpmList.FindIndex(x => x.ID.Equals(sol.FirstPaymentMethodTypeID.ToString()));
                        if (pIndex > -1)
                        {
                            double amount = (sol.AmountGivenByCustomerViaFirstPM + sol.AmountGivenByCustomerViaSecondPM + sol.BalanceOfCustomer);
                            amount -= (sol.AmountGivenByCustomerViaSecondPM + sol.BalanceOfCustomer);
                            rpmList[pIndex].AmountValue += amount;
                        }
                        else
                        {
                            double amount = (sol.AmountGivenByCustomerViaFirstPM + sol.AmountGivenByCustomerViaSecondPM + sol.BalanceOfCustomer);
                            amount -= (sol.AmountGivenByCustomerViaSecondPM + sol.BalanceOfCustomer);
                            rpmList.Add(new PaymentMethod { ID = sol.FirstPaymentMethodTypeID.ToString(), FullName = sol.PrimaryPaymentMethodName, AmountValue = (amount) });
                        }
                        // Like pmList, both returned credits fall on one entry when the two IDs
                        // are equal.
                        int pIndex2 = rpmList.FindIndex(x => x.ID.Equals(sol.SecondPaymentMethodTypeID.ToString()));
                        if (pIndex2 > -1)
                        {
                            double amount = (sol.AmountGivenByCustomerViaFirstPM + sol.AmountGivenByCustomerViaSecondPM);
                            amount -= (sol.AmountGivenByCustomerViaFirstPM + sol.BalanceOfCustomer);
                            rpmList[pIndex2].AmountValue += amount;
                        }
                        else
                        {
                            double amount = (sol.AmountGivenByCustomerViaFirstPM + sol.AmountGivenByCustomerViaSecondPM);
                            amount -= (sol.AmountGivenByCustomerViaFirstPM + sol.BalanceOfCustomer);
                            rpmList.Add(new PaymentMethod { ID = sol.SecondPaymentMethodTypeID.ToString(), FullName = sol.SecondaryPaymentMethodName, AmountValue = (amount) });
                        }
                    }
                }
                // Counts every order, sold or returned, per OrderType ID. The name kept is the
                // OrderTypeName of the first order of that type, and otList keeps first-seen
                // order, which is the order in which the summary prints the types.
                var currentIndex = otList.FindIndex(x => x.ID.Equals(sol.OrderType.ToString()));
                if (currentIndex > -1)
                {
                    otList[currentIndex].OrderTypesCount += 1;
                }
                else
                {
                    otList.Add(new OrderType { ID = sol.OrderType.ToString(), FullName = sol.OrderTypeName, OrderTypesCount = 1 });
                }
                // A 3-unit gap separates one order block from the next.
                currentY += 3;
                // Recomputed after every order, so after the loop it equals the sum of pmList.
                // With an empty orderList the loop never runs, and the member keeps whatever value
                // it already held.
                netAmountOfParams = pmList.Sum(x => x.AmountValue);
            }

            currentY += 5;
            using (Font font = new Font("", 10, FontStyle.Regular, GraphicsUnit.Point))
            {
                // Summary starts here. Gross is rounded to 2 decimal places for display only; the
                // member itself is not changed.
                string value = "Gross Amount : " + Math.Round(grossAmountOfParams, 2).ToString();

                using (var stringFormat = new StringFormat { Alignment = StringAlignment.Near })
                {
                    var area = new RectangleF(0, currentY, 283, (int)(e.Graphics.MeasureString(value, font, 283, StringFormat.GenericTypographic).Height));
                    g.DrawString(value, font, Brushes.Blue, area, stringFormat);
                    g.DrawRectangle(Pens.White, Rectangle.Round(area));
                    currentY += (int)area.Height + 3;
                }
            }
            using (Font font = new Font("", 10, FontStyle.Regular, GraphicsUnit.Point))
            {
                // netAmountOfParams is printed without the Math.Round used for the gross line. The
                // same net can therefore show more decimals here than in Total Net Amount below.
                string value = "Net Amount : " + netAmountOfParams.ToString();

                using (var stringFormat = new StringFormat { Alignment = StringAlignment.Near })
                {
                    var area = new RectangleF(0, currentY, 283, (int)(e.Graphics.MeasureString(value, font, 283, StringFormat.GenericTypographic).Height));
                    g.DrawString(value, font, Brushes.Blue, area, stringFormat);
                    g.DrawRectangle(Pens.White, Rectangle.Round(area));
                    currentY += (int)area.Height + 3;
                }
            }
            currentY += 10;
            using (Font font = new Font("", 12, FontStyle.Bold, GraphicsUnit.Point))
            {
                string value = "Full Report Details";

                using (var stringFormat = new StringFormat { Alignment = StringAlignment.Center })
                {
                    var area = new RectangleF(0, currentY, 283, (int)(e.Graphics.MeasureString(value, font, 283, StringFormat.GenericTypographic).Height));
                    g.DrawString(value, font, Brushes.Blue, area, stringFormat);
                    g.DrawRectangle(Pens.White, Rectangle.Round(area));
                    currentY += (int)area.Height + 5;
                }
            }

            // One line per order type in otList, in the order the types were first met, with the
            // number of orders of that type.
            foreach (OrderType ot in otList)
            {
                using (Font font = new Font("", 10, FontStyle.Bold, GraphicsUnit.Point))
                {
                    string value = "Total " + ot.FullName + " Orders : " + ot.OrderTypesCount.ToString();

                    using (var stringFormat = new StringFormat { Alignment = StringAlignment.Near })
                    {
                        var area = new RectangleF(0, currentY, 283, (int)(e.Graphics.MeasureString(value, font, 283, StringFormat.GenericTypographic).Height));
                        g.DrawString(value, font, Brushes.Blue, area, stringFormat);
                        g.DrawRectangle(Pens.White, Rectangle.Round(area));
                        currentY += (int)area.Height + 5;
                    }
                }
            }
            using (Font font = new Font("", 9, FontStyle.Regular, GraphicsUnit.Point))
            {
                // Repeats the gross figure from the first summary block, again rounded to 2
                // decimals.
                string value = "Total Gross Amount : " + Math.Round(grossAmountOfParams, 2).ToString();

                using (var stringFormat = new StringFormat { Alignment = StringAlignment.Near })
                {
                    var area = new RectangleF(0, currentY, 283, (int)(e.Graphics.MeasureString(value, font, 283, StringFormat.GenericTypographic).Height));
                    g.DrawString(value, font, Brushes.Blue, area, stringFormat);
                    g.DrawRectangle(Pens.White, Rectangle.Round(area));
                    currentY += (int)area.Height + 5;
                }
            }
            using (Font font = new Font("", 9, FontStyle.Regular, GraphicsUnit.Point))
            {
                // The discount total is the sum of dpmList, not discountOrdersTotalAmount. The
                // minus sign is literal text placed before the rounded sum.
                string value = "Total Discount Amount : -" + Math.Round(dpmList.Sum(x => x.AmountValue), 2).ToString();

                using (var stringFormat = new StringFormat { Alignment = StringAlignment.Near })
                {
                    var area = new RectangleF(0, currentY, 283, (int)(e.Graphics.MeasureString(value, font, 283, StringFormat.GenericTypographic).Height));
                    g.DrawString(value, font, Brushes.Blue, area, stringFormat);
                    g.DrawRectangle(Pens.White, Rectangle.Round(area));
                    currentY += (int)area.Height + 5;
                }
            }
            using (Font font = new Font("", 9, FontStyle.Regular, GraphicsUnit.Point))
            {
                // Sum of rpmList with a literal minus in front. A returned order's payment amounts
                // go only to rpmList, never to pmList, so they do not appear in the net totals.
                string value = "Total Returned Amount : -" + Math.Round(rpmList.Sum(x => x.AmountValue), 2).ToString();

                using (var stringFormat = new StringFormat { Alignment = StringAlignment.Near })
                {
                    var area = new RectangleF(0, currentY, 283, (int)(e.Graphics.MeasureString(value, font, 283, StringFormat.GenericTypographic).Height));
                    g.DrawString(value, font, Brushes.Blue, area, stringFormat);
                    g.DrawRectangle(Pens.White, Rectangle.Round(area));
                    currentY += (int)area.Height + 5;
                }
            }
            using (Font font = new Font("", 9, FontStyle.Regular, GraphicsUnit.Point))
            {
                // Free-order total from fpmList, which holds only orders whose Discount was
                // exactly 100.
                string value = "Total Free Orders Amount : -" + Math.Round(fpmList.Sum(x => x.AmountValue), 2).ToString();

                using (var stringFormat = new StringFormat { Alignment = StringAlignment.Near })
                {
                    var area = new RectangleF(0, currentY, 283, (int)(e.Graphics.MeasureString(value, font, 283, StringFormat.GenericTypographic).Height));
                    g.DrawString(value, font, Brushes.Blue, area, stringFormat);
                    g.DrawRectangle(Pens.White, Rectangle.Round(area));
                    currentY += (int)area.Height + 5;
                }
            }
            // The separator runs from currentY at the left to currentY + 2 at the right, so it
            // slopes by 2 units across the column.
            g.DrawLine(Pens.Black, 0, currentY, 283, currentY + 2);
            currentY += 5;
            using (Font font = new Font("", 9, FontStyle.Regular, GraphicsUnit.Point))
            {
                // Same value as the earlier Net Amount line, this time rounded to 2 decimals.
                string value = "Total Net Amount : " + Math.Round(pmList.Sum(x => x.AmountValue), 2).ToString();

                using (var stringFormat = new StringFormat { Alignment = StringAlignment.Near })
                {
                    var area = new RectangleF(0, currentY, 283, (int)(e.Graphics.MeasureString(value, font, 283, StringFormat.GenericTypographic).Height));
                    g.DrawString(value, font, Brushes.Blue, area, stringFormat);
                    g.DrawRectangle(Pens.White, Rectangle.Round(area));
                    currentY += (int)area.Height + 5;
                }
            }

            // The default cash method's ID, compared as a string with each pmList ID, decides
            // which entry is kept out of the per-method list and shown as cash in hand instead.
            string defaultCashInHandMethod = new PaymentMethodsM().GetDefaultCashInHandMethod();
            foreach (PaymentMethod pm in pmList)
            {
                // Every method except the cash one gets its own line. If the lookup returned null,
                // Equals(null) is false for every ID, so all methods are listed.
                if (!pm.ID.Equals(defaultCashInHandMethod))
                {
                    using (Font font = new Font("", 9, FontStyle.Regular, GraphicsUnit.Point))
                    {
                        string value = "Total " + pm.FullName + " Amount : " + Math.Round(pm.AmountValue, 2).ToString();

                        using (var stringFormat = new StringFormat { Alignment = StringAlignment.Near })
                        {
                            var area = new RectangleF(0, currentY, 283, (int)(e.Graphics.MeasureString(value, font, 283, StringFormat.GenericTypographic).Height));
                            g.DrawString(value, font, Brushes.Blue, area, stringFormat);
                            g.DrawRectangle(Pens.White, Rectangle.Round(area));
                            currentY += (int)area.Height + 5;
                        }
                    }
                }
            }
            g.DrawLine(Pens.Black, 0, currentY, 283, currentY + 2);
            currentY += 5;
            // The cash line is printed only when a default cash method ID was returned; with null
            // or empty, it is skipped and cash gets no line in this section.
            if (!String.IsNullOrEmpty(defaultCashInHandMethod) && defaultCashInHandMethod.Length > 0)
            {
                using (Font font = new Font("", 9, FontStyle.Regular, GraphicsUnit.Point))
                {
                    // Finds the cash method's entry in pmList and prints 0 when no sold order used
                    // it. The same Where/FirstOrDefault query runs twice, once for the null check
                    // and once for the value.
                    string value = "Total Cash in Hand/Drawer : " + (pmList.Where(x => x.ID.Equals(defaultCashInHandMethod)).FirstOrDefault() == null ? 0.0 : pmList.Where(x => x.ID.Equals(defaultCashInHandMethod)).FirstOrDefault().AmountValue).ToString();

                    using (var stringFormat = new StringFormat { Alignment = StringAlignment.Near })
                    {
                        var area = new RectangleF(0, currentY, 283, (int)(e.Graphics.MeasureString(value, font, 283, StringFormat.GenericTypographic).Height));
                        g.DrawString(value, font, Brushes.Blue, area, stringFormat);
                        g.DrawRectangle(Pens.White, Rectangle.Round(area));
                        currentY += (int)area.Height + 5;
                    }
                }
            }
        }
    }
}
