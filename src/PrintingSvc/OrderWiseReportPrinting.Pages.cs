/*
 * Lays out and prints a multi-page item-wise sales report for the premises of the employee whose
 * id is stored in the application properties. PopulateItemsToBePrint builds psList as an ordered
 * list of rows. Each row is a PrintingSchema holding a font, alignments, vertical padding and one
 * or more cells (text, image or line) placed by x position and width. CreateReportWithMorePages is
 * the PrintPage handler that walks psList from the top, draws rows while they fit under
 * reportHeight, removes what it has drawn and sets HasMorePages while rows remain. psList is
 * therefore the state the two methods share, and printing consumes it. getTxtMaxHeight supplies
 * one common height for all text cells of a row so that they line up as a single table line.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;

namespace POS.PrintingSvc
{
    public partial class OrderWiseReportPrinting
    {
        /// <summary>
        /// y is the top of the next row and restarts at 0 on every page. Each row advances it by
        /// its top padding, bottom padding and drawn height, and the row must stay within
        /// reportHeight.
        /// </summary>
        void CreateReportWithMorePages(object sender, PrintPageEventArgs e)
        {
            float y = 0;
            // Set when a cell or image does not fit; it stops both the cell loop and the row loop
            // so the remainder waits for the next page.
            bool isNeedNewPage = false;
            bool isFirstSection = true;

            Graphics g = e.Graphics;
            // Iterates over a copy so rows can be removed from psList inside the loop. A row is
            // removed only after all of it has been drawn. The first row that does not fit stays
            // in the list and the loop stops. The next page call starts again at y = 0 from that
            // row. Printing empties psList, so PopulateItemsToBePrint must run again before the
            // report is printed a second time.
            // A page's first row is drawn even when it does not fit, so printing ends.
            foreach (var item in psList.ToList())
            {
                // tempHeight grows to the tallest cell measured so far in the row and is used only
                // for the fit check. innerHeight is what the row actually adds to y after its
                // cells are drawn.
                int tempHeight = 0;
                int innerHeight = 0;

                y += item.itemYTopPadding;

                // Only "txt" cells are measured, with the row's own font, and a row with no text
                // cells gets 0. The Font created here is disposed inside getTxtMaxHeight.
                int txtMaxHeight = item.printingItems.Where(x => x.itemDataType.Equals("txt")).ToList().Count() <= 0 ? 0 : getTxtMaxHeight(e, new Font(item.fontName, item.fontSize, item.fontStyle, item.fontSizeUnit), item.printingItems.Where(x => x.itemDataType.Equals("txt")).ToList());
                // One unit of slack is added to a non-zero height. For example, measured heights
                // 14 and 28 give 29, which becomes the rectangle height of every cell in the row.
                txtMaxHeight = txtMaxHeight > 0 ? (txtMaxHeight + 1) : txtMaxHeight;

                if (item.isUseFont)
                {
                    foreach (var item2 in item.printingItems.ToList())
                    {
                        // A fresh Font is built for each cell from the row settings and disposed
                        // at the end of the block.
                        using (Font font = new Font(item.fontName, item.fontSize, item.fontStyle, item.fontSizeUnit))
                        {
                            // Drawing uses the row's line and horizontal alignment. Measuring
                            // below uses GenericTypographic instead, so the two can differ
                            // slightly.
                            StringFormat sf = new StringFormat();
                            sf.LineAlignment = item.itemLA;
                            sf.Alignment = item.itemSA;
                            // The fit check measures the text with a space on each side. It wraps
                            // to itemInnerWidth when that is positive and to itemWidth otherwise,
                            // as getTxtMaxHeight does.
                            int thisItemHeight = (int)e.Graphics.MeasureString(" " + item2.itemData + " ", font, item2.itemInnerWidth > 0 ? item2.itemInnerWidth : item2.itemWidth, StringFormat.GenericTypographic).Height + 0;
                            // Running maximum, so a later short cell never lowers the height a
                            // taller earlier cell needed.
                            tempHeight = thisItemHeight > tempHeight ? thisItemHeight : tempHeight;

                            // When a row does not fit, no further cells are drawn. The row stays
                            // in psList without the cells already drawn, and the rest is printed
                            // on the next page.
                            if ((y + tempHeight) > reportHeight && !isFirstSection)
                            {
                                isNeedNewPage = true;
                                break;
                            }

                            
                            // Every cell gets the shared row height txtMaxHeight rather than its
                            // own measurement. A one-line price beside a wrapped product name is
                            // therefore boxed as tall as the name.
                            RectangleF rect1 = new RectangleF((float)item2.itemXPosition, (float)y, (float)item2.itemWidth, (float)txtMaxHeight);                            
                            g.DrawString((string)item2.itemData, font, Brushes.Blue, rect1, sf);
                            // A cell without a border pen is outlined in white. The rectangle is
                            // rounded to whole units before drawing.
                            g.DrawRectangle(item2.itemBorder == null ? Pens.White : item2.itemBorder, System.Drawing.Rectangle.Round(rect1));
                            // The drawn cell is removed from the row, so a row continued on the
                            // next page redraws only its undrawn cells.
                            item.printingItems.Remove(item2);

                            // Always txtMaxHeight + 1 for text rows; for example 29 gives 30. It
                            // is the same value for every cell of the row.
                            innerHeight = (int)rect1.Height + 1;
                        }
                    }

                    // Leaves the row loop before the row's padding is counted and before the row
                    // is removed from psList.
                    if (isNeedNewPage)
                        break;
                }
                else
                {
                    foreach (var item2 in item.printingItems.ToList())
                    {

                        // Images are checked against their fixed itemHeight, not a measured size.
                        if (item2.itemDataType.Equals("img"))
                        {
                            if ((y + item2.itemHeight) > reportHeight && !isFirstSection)
                            {
                                isNeedNewPage = true;
                                break;
                            }
                            else
                            {
                                // With the row's horizontal alignment set to Center, the image is
                                // centred across receiptSize. For example, a receiptSize of 283
                                // and a width of 165 give x = (283 − 165) / 2 = 59. Otherwise
                                // itemXPosition is used.
                                g.DrawImage((Image)item2.itemData, (float)(item.itemSA == StringAlignment.Center ? (receiptSize - item2.itemWidth) / 2 : item2.itemXPosition), y, (float)item2.itemWidth, (float)item2.itemHeight);
                                // Image rows move y down inside the loop by the image height plus
                                // a 3-unit gap, because innerHeight stays 0 for them.
                                y = y + (float)item2.itemHeight + 3;
                                item.printingItems.Remove(item2);
                            }
                        }
                        else if (item2.itemDataType.Equals("line"))
                        {
                            // Line cells have no fit check. The line runs from (itemXPosition, y)
                            // to (itemWidth, y + 2), so the second x is itemWidth itself. With x 0
                            // and width 283 it spans 0 to 283 and drops 2 units.
                            g.DrawLine(Pens.Black, item2.itemXPosition, y, item2.itemWidth, y + 2);
                            y += 2;
                            item.printingItems.Remove(item2);
                        }
                    }
                }

                // A text row's total advance is top padding + bottom padding + txtMaxHeight + 1;
                // image and line rows have already moved y inside the loop.
                y += item.itemYBottomPadding;
                y += innerHeight;

                if (isNeedNewPage)
                    break;

                // A row leaves psList only once all its cells are drawn.
                psList.Remove(item);
                isFirstSection = false;
            }

            // The print job asks for another page while any row, or part of a row, is still
            // queued.
            e.HasMorePages = psList.Count() > 0;
        }

        /// <summary>
        /// Returns the tallest wrapped height among the given cells, truncated to an int, and 0 for
        /// an empty list. Each itemData is cast to string, so only text cells may be passed.
        /// </summary>
        int getTxtMaxHeight(PrintPageEventArgs e, Font font, List<PrintingItems> printingItems)
        {
            int maxHeight = 0;
            // The font passed in is disposed here, so callers must hand over a font they do not
            // use again.
            using (font)
            {
                foreach (var item in printingItems)
                {
                    int thisItemHeight = (int)e.Graphics.MeasureString((string)item.itemData, font, item.itemInnerWidth > 0 ? item.itemInnerWidth : item.itemWidth, StringFormat.GenericTypographic).Height;
                    maxHeight = thisItemHeight > maxHeight ? thisItemHeight : maxHeight;
                }
            }
            return maxHeight;
        }


        /// <summary>
        /// Rebuilds the whole row list, in top-to-bottom paper order, from the premises record, the
        /// report parameters and the lists filled for this report. It then replaces psList, so it
        /// must run before each print.
        /// </summary>
        void PopulateItemsToBePrint()
        {
            List<PrintingSchema> pSchemaList = new List<PrintingSchema>();

            #region Img
            PrintingSchema pSchema = new PrintingSchema();
            pSchema.printingItems = new List<PrintingItems>();
            PrintingItems imgPrintingItem = new PrintingItems();

            #region Company Img

            // The employee id comes from the WPF application properties. A missing entry or a
            // non-numeric value throws here, before any rows are built.
            int employeeId = Convert.ToInt32(System.Windows.Application.Current.Properties["EmployeeId"].ToString());
            Model.Contact employee = new Model.ContactsM().SelectSingleContact(employeeId);
            // The premises come from the employee's PremisesId, so address, phone and logo follow
            // whoever is stored as EmployeeId.
            Model.Premise premiseModel = new Model.PremisesM().SelectSingleRecord(Convert.ToInt32(employee.PremisesId));            

            // The WPF bitmap in PImage is re-encoded as BMP into memory so that System.Drawing can
            // load it as an Image. The stream is left open, because GDI+ needs a stream-loaded
            // Image's stream for that Image's lifetime.
            MemoryStream ms = new MemoryStream();
            System.Windows.Media.Imaging.BmpBitmapEncoder enc = new System.Windows.Media.Imaging.BmpBitmapEncoder();
            enc.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(premiseModel.PImage));
            enc.Save(ms);

            imgPrintingItem.itemDataType = "img";
            imgPrintingItem.itemData = Image.FromStream(ms);
            // The logo is drawn in a fixed 165 × 69 box whatever the source size, so other aspect
            // ratios are stretched.
            imgPrintingItem.itemWidth = 165;
            imgPrintingItem.itemHeight = 69;
            pSchema.printingItems.Add(imgPrintingItem);
            pSchemaList.Add(pSchema);
            #endregion

            #region Premises
            pSchema = new PrintingSchema();
            // isUseFont true sends the row through the text branch of CreateReportWithMorePages.
            pSchema.isUseFont = true;
            pSchema.fontName = "";
            pSchema.fontSize = 11;
            pSchema.fontStyle = FontStyle.Bold;
            pSchema.fontSizeUnit = GraphicsUnit.Point;
            pSchema.itemSA = StringAlignment.Center;
            pSchema.itemLA = StringAlignment.Center;
            pSchema.printingItems = new List<PrintingItems>();
            imgPrintingItem = new PrintingItems();
            imgPrintingItem.itemDataType = "txt";
            imgPrintingItem.itemData = premiseModel.Address + " " + premiseModel.City;
            // 283 is the full width used by every single-cell row. itemHeight is not read by the
            // text branch, so the 69 here has no effect on layout.
            imgPrintingItem.itemWidth = 283;
            imgPrintingItem.itemHeight = 69;
            pSchema.printingItems.Add(imgPrintingItem);
            pSchemaList.Add(pSchema);

            pSchema = new PrintingSchema();
            pSchema.isUseFont = true;
            pSchema.fontName = "";
            pSchema.fontSize = 10;
            pSchema.fontStyle = FontStyle.Bold;
            pSchema.fontSizeUnit = GraphicsUnit.Point;
            pSchema.itemSA = StringAlignment.Center;
            pSchema.itemLA = StringAlignment.Center;
            pSchema.printingItems = new List<PrintingItems>();
            imgPrintingItem = new PrintingItems();
            imgPrintingItem.itemDataType = "txt";
            imgPrintingItem.itemData = premiseModel.Phone;
            imgPrintingItem.itemXPosition = 0;
            imgPrintingItem.itemWidth = 283;
            imgPrintingItem.itemHeight = 69;
            pSchema.printingItems.Add(imgPrintingItem);
            pSchemaList.Add(pSchema);
            #endregion

            #region Report Name & Type
            pSchema = new PrintingSchema();
            pSchema.isUseFont = true;
            pSchema.fontName = "";
            pSchema.fontSize = 10;
            pSchema.fontStyle = FontStyle.Bold;
            pSchema.fontSizeUnit = GraphicsUnit.Point;
            pSchema.itemSA = StringAlignment.Center;
            pSchema.itemLA = StringAlignment.Center;
            pSchema.printingItems = new List<PrintingItems>();
            imgPrintingItem = new PrintingItems();
            imgPrintingItem.itemDataType = "txt";
            // For example, reportType "Daily" with no additional parameter gives "Daily Item Wise
            // Sale Report"; a non-empty parameter is inserted after one space.
            imgPrintingItem.itemData = reportType + (string.IsNullOrEmpty(reportTypeAdditionalParam) ? "" : " " + reportTypeAdditionalParam) + " Item Wise Sale Report";
            imgPrintingItem.itemXPosition = 0;
            imgPrintingItem.itemWidth = 283;
            imgPrintingItem.itemHeight = 69;
            pSchema.printingItems.Add(imgPrintingItem);
            pSchemaList.Add(pSchema);

            // The key/value line is added only when both the name and the value are non-empty.
            if (!string.IsNullOrEmpty(reportTypeAdditionalParamKeyName) && !string.IsNullOrEmpty(reportTypeAdditionalParamKeyValue))
            {
                pSchema = new PrintingSchema();
                pSchema.isUseFont = true;
                pSchema.fontName = "";
                pSchema.fontSize = 10;
                pSchema.fontStyle = FontStyle.Bold;
                pSchema.fontSizeUnit = GraphicsUnit.Point;
                pSchema.itemSA = StringAlignment.Center;
                pSchema.itemLA = StringAlignment.Center;
                pSchema.printingItems = new List<PrintingItems>();
                imgPrintingItem = new PrintingItems();
                imgPrintingItem.itemDataType = "txt";
                imgPrintingItem.itemData = reportTypeAdditionalParamKeyName + " : " + reportTypeAdditionalParamKeyValue;
                imgPrintingItem.itemXPosition = 0;
                imgPrintingItem.itemWidth = 283;
                imgPrintingItem.itemHeight = 69;
                pSchema.printingItems.Add(imgPrintingItem);
                pSchemaList.Add(pSchema);
            }
            #endregion

            #endregion

            // Runs after the header rows are built and before itemsList and the amount lists are
            // read below.
            PopulateItemsPrintingList();

            #region Print List Headings
            // With printSummaryOnly set, the column headings and per-item rows are skipped and
            // only the totals follow the header.
            if (!printSummaryOnly)
            {
                pSchema = new PrintingSchema();
                pSchema.isUseFont = true;
                pSchema.fontName = "";
                pSchema.fontSize = 9;
                pSchema.fontStyle = FontStyle.Bold;
                pSchema.fontSizeUnit = GraphicsUnit.Point;
                pSchema.itemSA = StringAlignment.Near;
                pSchema.itemLA = StringAlignment.Near;
                pSchema.printingItems = new List<PrintingItems>();
                imgPrintingItem = new PrintingItems();
                imgPrintingItem.itemDataType = "txt";
                imgPrintingItem.itemData = "Product Name";
                // The four columns sit at x 0, 119, 164 and 219 with widths 119, 45, 55 and 64.
                // Together they fill the 283-unit width exactly, and each item row below repeats
                // this geometry so its cells fall under the headings.
                imgPrintingItem.itemWidth = 119;
                imgPrintingItem.itemBorder = Pens.Blue;
                pSchema.printingItems.Add(imgPrintingItem);
                imgPrintingItem = new PrintingItems();
                imgPrintingItem.itemDataType = "txt";
                imgPrintingItem.itemData = "Qty";
                imgPrintingItem.itemWidth = 45;
                imgPrintingItem.itemXPosition = 119;
                imgPrintingItem.itemBorder = Pens.Blue;
                pSchema.printingItems.Add(imgPrintingItem);
                imgPrintingItem = new PrintingItems();
                imgPrintingItem.itemDataType = "txt";
                imgPrintingItem.itemData = "Price";
                imgPrintingItem.itemWidth = 55;
                imgPrintingItem.itemXPosition = 164;
                imgPrintingItem.itemBorder = Pens.Blue;
                pSchema.printingItems.Add(imgPrintingItem);
                imgPrintingItem = new PrintingItems();
                imgPrintingItem.itemDataType = "txt";
                imgPrintingItem.itemData = "Sub Total";
                imgPrintingItem.itemWidth = 64;
                imgPrintingItem.itemXPosition = 219;
                imgPrintingItem.itemBorder = Pens.Blue;
                pSchema.printingItems.Add(imgPrintingItem);
                pSchemaList.Add(pSchema);
                #endregion
                #region Print List Items
                // One four-cell row per item. A product name that wraps makes the whole row
                // taller, because all cells share the row's measured height.
                foreach (var item in itemsList)
                {
                    pSchema = new PrintingSchema();
                    pSchema.isUseFont = true;
                    pSchema.fontName = "";
                    pSchema.fontSize = 9;
                    pSchema.fontStyle = FontStyle.Regular;
                    pSchema.fontSizeUnit = GraphicsUnit.Point;
                    pSchema.itemSA = StringAlignment.Near;
                    pSchema.itemLA = StringAlignment.Near;
                    pSchema.printingItems = new List<PrintingItems>();
                    imgPrintingItem = new PrintingItems();
                    imgPrintingItem.itemDataType = "txt";
                    imgPrintingItem.itemData = item.ProductName;
                    imgPrintingItem.itemWidth = 119;
                    imgPrintingItem.itemBorder = Pens.Blue;
                    pSchema.printingItems.Add(imgPrintingItem);
                    imgPrintingItem = new PrintingItems();
                    imgPrintingItem.itemDataType = "txt";
                    imgPrintingItem.itemData = item.Quantity.ToString();
                    imgPrintingItem.itemWidth = 45;
                    imgPrintingItem.itemXPosition = 119;
                    imgPrintingItem.itemBorder = Pens.Blue;
                    pSchema.printingItems.Add(imgPrintingItem);
                    imgPrintingItem = new PrintingItems();
                    imgPrintingItem.itemDataType = "txt";
                    imgPrintingItem.itemData = item.PricePerUnit.ToString();
                    imgPrintingItem.itemWidth = 55;
                    imgPrintingItem.itemXPosition = 164;
                    imgPrintingItem.itemBorder = Pens.Blue;
                    pSchema.printingItems.Add(imgPrintingItem);
                    imgPrintingItem = new PrintingItems();
                    imgPrintingItem.itemDataType = "txt";
                    imgPrintingItem.itemData = item.TotalPrice.ToString();
                    imgPrintingItem.itemWidth = 64;
                    imgPrintingItem.itemXPosition = 219;
                    imgPrintingItem.itemBorder = Pens.Blue;
                    pSchema.printingItems.Add(imgPrintingItem);
                    pSchemaList.Add(pSchema);
                }
            }
            #endregion

            pSchema = new PrintingSchema();
            pSchema.isUseFont = true;
            pSchema.fontName = "";
            pSchema.fontSize = 10;
            pSchema.fontStyle = FontStyle.Bold;
            pSchema.fontSizeUnit = GraphicsUnit.Point;
            pSchema.itemSA = StringAlignment.Near;
            pSchema.itemLA = StringAlignment.Near;
            pSchema.itemYTopPadding = 5;
            pSchema.printingItems = new List<PrintingItems>();
            imgPrintingItem = new PrintingItems();
            imgPrintingItem.itemDataType = "txt";
            // The gross figure adds the rpmList amounts back onto grossAmountOfParams and rounds
            // to 2 places. For example, 250 plus returns of 10.5 and 4.25 prints 264.75.
            imgPrintingItem.itemData = "Gross Amount : " + Math.Round(grossAmountOfParams + rpmList.Sum(x => x.AmountValue), 2);
            imgPrintingItem.itemWidth = 283;
            imgPrintingItem.itemBorder = Pens.White;
            pSchema.printingItems.Add(imgPrintingItem);
            pSchemaList.Add(pSchema);

            pSchema = new PrintingSchema();
            pSchema.isUseFont = true;
            pSchema.fontName = "";
            pSchema.fontSize = 10;
            pSchema.fontStyle = FontStyle.Bold;
            pSchema.fontSizeUnit = GraphicsUnit.Point;
            pSchema.itemSA = StringAlignment.Near;
            pSchema.itemLA = StringAlignment.Near;
            pSchema.itemYTopPadding = 3;
            pSchema.printingItems = new List<PrintingItems>();
            imgPrintingItem = new PrintingItems();
            imgPrintingItem.itemDataType = "txt";
            // Net and tax amounts are printed with their default string format, without rounding.
            imgPrintingItem.itemData = "Net Amount : " + netAmountOfParams;
            imgPrintingItem.itemWidth = 283;
            imgPrintingItem.itemBorder = Pens.White;
            pSchema.printingItems.Add(imgPrintingItem);
            pSchemaList.Add(pSchema);


            pSchema = new PrintingSchema();
            pSchema.isUseFont = true;
            pSchema.fontName = "";
            pSchema.fontSize = 10;
            pSchema.fontStyle = FontStyle.Bold;
            pSchema.fontSizeUnit = GraphicsUnit.Point;
            pSchema.itemSA = StringAlignment.Near;
            pSchema.itemLA = StringAlignment.Near;
            pSchema.itemYTopPadding = 3;
            pSchema.printingItems = new List<PrintingItems>();
            imgPrintingItem = new PrintingItems();
            imgPrintingItem.itemDataType = "txt";
            imgPrintingItem.itemData = "Tax Amount : " + taxTotalAmount;
            imgPrintingItem.itemWidth = 283;
            imgPrintingItem.itemBorder = Pens.White;
            pSchema.printingItems.Add(imgPrintingItem);
            pSchemaList.Add(pSchema);

            #region Grid Headings
            // A larger centred heading, with 5 units above and 4 below, separates the summary
            // amounts from the detailed totals.
            pSchema = new PrintingSchema();
            pSchema.isUseFont = true;
            pSchema.fontName = "";
            pSchema.fontSize = 12;
            pSchema.fontStyle = FontStyle.Bold;
            pSchema.fontSizeUnit = GraphicsUnit.Point;
            pSchema.itemSA = StringAlignment.Center;
            pSchema.itemLA = StringAlignment.Center;
            pSchema.itemYTopPadding = 5;
            pSchema.itemYBottomPadding = 4;
            pSchema.printingItems = new List<PrintingItems>();
            imgPrintingItem = new PrintingItems();
            imgPrintingItem.itemDataType = "txt";
            imgPrintingItem.itemData = "Full Report Details";
            imgPrintingItem.itemWidth = 283;
            imgPrintingItem.itemBorder = Pens.White;
            pSchema.printingItems.Add(imgPrintingItem);
            pSchemaList.Add(pSchema);

            // One line per order type, showing its name and count.
            foreach (var item in otList)
            {
                pSchema = new PrintingSchema();
                pSchema.isUseFont = true;
                pSchema.fontName = "";
                pSchema.fontSize = 10;
                pSchema.fontStyle = FontStyle.Bold;
                pSchema.fontSizeUnit = GraphicsUnit.Point;
                pSchema.itemSA = StringAlignment.Near;
                pSchema.itemLA = StringAlignment.Near;
                pSchema.itemYTopPadding = 2;
                pSchema.itemYBottomPadding = 2;
                pSchema.printingItems = new List<PrintingItems>();
                imgPrintingItem = new PrintingItems();
                imgPrintingItem.itemDataType = "txt";
                imgPrintingItem.itemData = "Total " + item.FullName + " Orders : " + item.OrderTypesCount;
                imgPrintingItem.itemWidth = 283;
                imgPrintingItem.itemBorder = Pens.White;
                pSchema.printingItems.Add(imgPrintingItem);
                pSchemaList.Add(pSchema);
            }
            #endregion

            pSchema = new PrintingSchema();
            pSchema.isUseFont = true;
            pSchema.fontName = "";
            pSchema.fontSize = 10;
            pSchema.fontStyle = FontStyle.Bold;
            pSchema.fontSizeUnit = GraphicsUnit.Point;
            pSchema.itemSA = StringAlignment.Near;
            pSchema.itemLA = StringAlignment.Near;
            pSchema.itemYTopPadding = 2;
            pSchema.itemYBottomPadding = 2;
            pSchema.printingItems = new List<PrintingItems>();
            imgPrintingItem = new PrintingItems();
            imgPrintingItem.itemDataType = "txt";
            // The same gross calculation as above, repeated under the detailed heading.
            imgPrintingItem.itemData = "Total Gross Amount : " + Math.Round(grossAmountOfParams + rpmList.Sum(x => x.AmountValue), 2);
            imgPrintingItem.itemWidth = 283;
            imgPrintingItem.itemBorder = Pens.White;
            pSchema.printingItems.Add(imgPrintingItem);
            pSchemaList.Add(pSchema);

            pSchema = new PrintingSchema();
            pSchema.isUseFont = true;
            pSchema.fontName = "";
            pSchema.fontSize = 10;
            pSchema.fontStyle = FontStyle.Bold;
            pSchema.fontSizeUnit = GraphicsUnit.Point;
            pSchema.itemSA = StringAlignment.Near;
            pSchema.itemLA = StringAlignment.Near;
            pSchema.itemYTopPadding = 2;
            pSchema.itemYBottomPadding = 2;
            pSchema.printingItems = new List<PrintingItems>();
            imgPrintingItem = new PrintingItems();
            imgPrintingItem.itemDataType = "txt";
            // The minus sign is literal text in front of the rounded discount sum. The returned
            // and free-order lines below follow the same pattern.
            imgPrintingItem.itemData = "Total Discount Amount : -" + Math.Round(dpmList.Sum(x => x.AmountValue), 2);
            imgPrintingItem.itemWidth = 283;
            imgPrintingItem.itemBorder = Pens.White;
            pSchema.printingItems.Add(imgPrintingItem);
            pSchemaList.Add(pSchema);

            pSchema = new PrintingSchema();
            pSchema.isUseFont = true;
            pSchema.fontName = "";
            pSchema.fontSize = 10;
            pSchema.fontStyle = FontStyle.Bold;
            pSchema.fontSizeUnit = GraphicsUnit.Point;
            pSchema.itemSA = StringAlignment.Near;
            pSchema.itemLA = StringAlignment.Near;
            pSchema.itemYTopPadding = 2;
            pSchema.itemYBottomPadding = 2;
            pSchema.printingItems = new List<PrintingItems>();
            imgPrintingItem = new PrintingItems();
            imgPrintingItem.itemDataType = "txt";
            imgPrintingItem.itemData = "Total Returned Amount : -" + Math.Round(rpmList.Sum(x => x.AmountValue), 2);
            imgPrintingItem.itemWidth = 283;
            imgPrintingItem.itemBorder = Pens.White;
            pSchema.printingItems.Add(imgPrintingItem);
            pSchemaList.Add(pSchema);

            pSchema = new PrintingSchema();
            pSchema.isUseFont = true;
            pSchema.fontName = "";
            pSchema.fontSize = 10;
            pSchema.fontStyle = FontStyle.Bold;
            pSchema.fontSizeUnit = GraphicsUnit.Point;
            pSchema.itemSA = StringAlignment.Near;
            pSchema.itemLA = StringAlignment.Near;
            pSchema.itemYTopPadding = 2;
            pSchema.itemYBottomPadding = 2;
            pSchema.printingItems = new List<PrintingItems>();
            imgPrintingItem = new PrintingItems();
            imgPrintingItem.itemDataType = "txt";
            imgPrintingItem.itemData = "Total Free Orders Amount : -" + Math.Round(fpmList.Sum(x => x.AmountValue), 2);
            imgPrintingItem.itemWidth = 283;
            imgPrintingItem.itemBorder = Pens.White;
            pSchema.printingItems.Add(imgPrintingItem);
            pSchemaList.Add(pSchema);

            #region Line Seperator
            pSchema = new PrintingSchema();
            // A separator row advances y by 6 in all: 2 of top padding, 2 for the line and 2 of
            // bottom padding.
            pSchema.isUseFont = false;
            pSchema.itemYTopPadding = 2;
            pSchema.itemYBottomPadding = 2;
            pSchema.printingItems = new List<PrintingItems>();
            imgPrintingItem = new PrintingItems();
            imgPrintingItem.itemDataType = "line";
            imgPrintingItem.itemWidth = 283;
            imgPrintingItem.itemBorder = Pens.Blue;
            pSchema.printingItems.Add(imgPrintingItem);
            pSchemaList.Add(pSchema);
            #endregion

            pSchema = new PrintingSchema();
            pSchema.isUseFont = true;
            pSchema.fontName = "";
            pSchema.fontSize = 10;
            pSchema.fontStyle = FontStyle.Bold;
            pSchema.fontSizeUnit = GraphicsUnit.Point;
            pSchema.itemSA = StringAlignment.Near;
            pSchema.itemLA = StringAlignment.Near;
            pSchema.itemYTopPadding = 2;
            pSchema.itemYBottomPadding = 2;
            pSchema.printingItems = new List<PrintingItems>();
            imgPrintingItem = new PrintingItems();
            imgPrintingItem.itemDataType = "txt";
            // This sum covers every entry in pmList, including the default cash-in-hand method
            // that is listed separately below.
            imgPrintingItem.itemData = "Total Net Amount : " + Math.Round(pmList.Sum(x => x.AmountValue), 2);
            imgPrintingItem.itemWidth = 283;
            imgPrintingItem.itemBorder = Pens.White;
            pSchema.printingItems.Add(imgPrintingItem);
            pSchemaList.Add(pSchema);

            // Dcihpm is compared with each payment method ID to single out the default
            // cash-in-hand method.
            string Dcihpm = new Model.PaymentMethodsM().GetDefaultCashInHandMethod();
            foreach (var item in pmList)
            {
                // The default cash method is left out here because it gets its own "Cash in
                // Hand/Drawer" line after the separator.
                if (!item.ID.Equals(Dcihpm))
                {
                    pSchema = new PrintingSchema();
                    pSchema.isUseFont = true;
                    pSchema.fontName = "";
                    pSchema.fontSize = 10;
                    pSchema.fontStyle = FontStyle.Bold;
                    pSchema.fontSizeUnit = GraphicsUnit.Point;
                    pSchema.itemSA = StringAlignment.Near;
                    pSchema.itemLA = StringAlignment.Near;
                    pSchema.itemYTopPadding = 2;
                    pSchema.itemYBottomPadding = 2;
                    pSchema.printingItems = new List<PrintingItems>();
                    imgPrintingItem = new PrintingItems();
                    imgPrintingItem.itemDataType = "txt";
                    imgPrintingItem.itemData = "Total " + item.FullName + " Amount : " + Math.Round(item.AmountValue, 2);
                    imgPrintingItem.itemWidth = 283;
                    imgPrintingItem.itemBorder = Pens.White;
                    pSchema.printingItems.Add(imgPrintingItem);
                    pSchemaList.Add(pSchema);
                }
            }

            #region Line Seperator
            pSchema = new PrintingSchema();
            pSchema.isUseFont = false;
            pSchema.itemYTopPadding = 2;
            pSchema.itemYBottomPadding = 2;
            pSchema.printingItems = new List<PrintingItems>();
            imgPrintingItem = new PrintingItems();
            imgPrintingItem.itemDataType = "line";
            imgPrintingItem.itemWidth = 283;
            imgPrintingItem.itemBorder = Pens.Blue;
            pSchema.printingItems.Add(imgPrintingItem);
            pSchemaList.Add(pSchema);
            #endregion

            // The cash line is printed only when a default cash-in-hand method id was returned.
            if (!string.IsNullOrEmpty(Dcihpm) && Dcihpm.Length > 0)
            {
                pSchema = new PrintingSchema();
                pSchema.isUseFont = true;
                pSchema.fontName = "";
                pSchema.fontSize = 10;
                pSchema.fontStyle = FontStyle.Bold;
                pSchema.fontSizeUnit = GraphicsUnit.Point;
                pSchema.itemSA = StringAlignment.Near;
                pSchema.itemLA = StringAlignment.Near;
                pSchema.itemYTopPadding = 2;
                pSchema.itemYBottomPadding = 2;
                pSchema.printingItems = new List<PrintingItems>();
                imgPrintingItem = new PrintingItems();
                imgPrintingItem.itemDataType = "txt";
                // Shows the AmountValue of the matching pmList entry, unrounded, or 0 when no
                // entry matches.
                imgPrintingItem.itemData = "Total Cash in Hand/Drawer : " + (pmList.Where(x => x.ID.Equals(Dcihpm)).FirstOrDefault() == null ? 0 : pmList.Where(x => x.ID.Equals(Dcihpm)).FirstOrDefault().AmountValue);
                imgPrintingItem.itemWidth = 283;
                imgPrintingItem.itemBorder = Pens.White;
                pSchema.printingItems.Add(imgPrintingItem);
                pSchemaList.Add(pSchema);
            }

            // Replaces psList entirely, so rows left over from an unfinished earlier print are
            // dropped.
            psList = pSchemaList;
        }
    }
}
