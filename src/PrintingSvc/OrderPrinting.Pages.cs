/*
 * Lays out queued receipt sections onto printed pages, drawing text rows, images and rules from
 * top to bottom with a running vertical carriage. The page handler consumes psList and each
 * section's printingItems as it draws, so whatever is left after one call is what the next call
 * prints. Text sections place all their items on a single row whose height comes from the tallest
 * text item, measured by the utility method.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;

namespace POS.PrintingSvc
{
    public partial class OrderPrinting
    {
        #region Events

        /// <summary>
        /// The print document calls this once per page; the carriage restarts at zero, and drawing
        /// stops once a section other than the page's first would pass reportHeight.
        /// </summary>
        private void CreateReportWithMorePages(object sender, PrintPageEventArgs e)
        {
            float itemCarriage = 0;
            bool isMorePages = false;
            bool isFirstSection = true;
            Graphics graph = e.Graphics;
            // Iterating over a ToList copy lets the loop remove sections from psList without
            // breaking the enumeration.
            foreach (var ps in psList.ToList())
            {
                int maxRowHeight = 0;
                int itemRowHeight = 0;
                itemCarriage += ps.itemYTopPadding;
                // This is the tallest "txt" item measured with the section font, or 0 when the
                // section has no text items; getTxtMaxHeight disposes the font created here.
                int itemTxtMaxHeight = ps.printingItems.Where(x => x.itemDataType.Equals("txt")).ToList().Count() > 0
                    ? getTxtMaxHeight(e, new Font(ps.fontName, ps.fontSize, ps.fontStyle, ps.fontSizeUnit), ps.printingItems.Where(x => x.itemDataType.Equals("txt")).ToList())
                    : 0;
                // One unit of spacing is added only when there is text: a tallest item of 17 gives
                // 18, and the row advance at the end of the loop becomes 19.
                itemTxtMaxHeight = itemTxtMaxHeight > 0 ? itemTxtMaxHeight + 1 : itemTxtMaxHeight;
                if (ps.isUseFont)
                {
                    foreach (var pi in ps.printingItems.ToList())
                    {
                        using (var itemFont = new Font(ps.fontName, ps.fontSize, ps.fontStyle, ps.fontSizeUnit))
                        {
                            var stringFormat = new StringFormat();
                            stringFormat.LineAlignment = ps.itemLA;
                            stringFormat.Alignment = ps.itemSA;
                            // The overflow test measures the text with a space on each side, so it
                            // can differ from the row height actually drawn.
                            int itemHeight = (int)e.Graphics.MeasureString(" " + (string)pi.itemData + " ", itemFont, pi.itemInnerWidth > 0 ? pi.itemInnerWidth : pi.itemWidth, StringFormat.GenericTypographic).Height;
                            maxRowHeight = itemHeight > maxRowHeight ? itemHeight : maxRowHeight;
                            if (itemCarriage + maxRowHeight > reportHeight && !isFirstSection)
                            {
                                isMorePages = true;
                                break;
                            }
                            // The carriage does not move between items, so every item in the row
                            // shares the same top and the same height.
                            var itemRect = new RectangleF(pi.itemXPosition, itemCarriage, pi.itemWidth, itemTxtMaxHeight);
                            graph.DrawString((string)pi.itemData, itemFont, Brushes.Blue, itemRect, stringFormat);
                            graph.DrawRectangle(pi.itemBorder == null ? Pens.White : pi.itemBorder, Rectangle.Round(itemRect));
                            ps.printingItems.Remove(pi);
                            itemRowHeight = (int)itemRect.Height + 1;
                        }
                    }
                    if (isMorePages)
                        break;
                }
                else
                {

                    foreach (var pi in ps.printingItems.ToList())
                    {
                        if (pi.itemDataType.Equals("img"))
                        {
                            if (itemCarriage + pi.itemHeight > reportHeight && !isFirstSection)
                            {
                                isMorePages = true;
                                break;
                            }
                            // Centering ignores itemXPosition: a receiptSize of 280 and a width of
                            // 200 give x = 40. Each image then moves the carriage down by its
                            // height plus 3.
                            graph.DrawImage((Image)pi.itemData, ps.itemSA == StringAlignment.Center ? (receiptSize - pi.itemWidth) / 2 : pi.itemXPosition, itemCarriage, pi.itemWidth, pi.itemHeight);
                            itemCarriage = itemCarriage + pi.itemHeight + 3;
                            ps.printingItems.Remove(pi);
                        }
                        else if (pi.itemDataType.Equals("line"))
                        {
                            // The line ends at x = itemWidth, so itemWidth acts as an end
                            // coordinate here. Lines skip the overflow test and advance the
                            // carriage by 2.
                            graph.DrawLine(Pens.Black, pi.itemXPosition, itemCarriage, pi.itemWidth, itemCarriage + 2);
                            itemCarriage += 2;
                            ps.printingItems.Remove(pi);
                        }
                    }
                }
                itemCarriage += ps.itemYBottomPadding;
                // For text sections the row height is added after the bottom padding; image and
                // line sections leave it at 0.
                itemCarriage += itemRowHeight;
                if (isMorePages)
                    break;
                // Removing a finished section is what lets the next page resume; a section that
                // overflowed stays in the list, without the items already drawn, and starts the
                // next page from its first undrawn item. The first section of a page is always
                // drawn, even when taller than the page.
                psList.Remove(ps);
                isFirstSection = false;
            }
            // Setting this to true makes the print document call the handler again for the next
            // page.
            e.HasMorePages = psList.Count() > 0;
        }

        #endregion

        #region Utility Methods

        /// <summary>
        /// Returns the tallest wrapped height, truncated to int, using the inner width when it is
        /// positive, or 0 for an empty list. It disposes the font it is given, so callers must not
        /// reuse it.
        /// </summary>
        private int getTxtMaxHeight(PrintPageEventArgs e, Font font, List<PrintingItems> printingItems)
        {
            int result = 0;
            using (font)
            {
                foreach (var pi in printingItems)
                {
                    int itemHeight = (int)e.Graphics.MeasureString((string)pi.itemData, font, pi.itemInnerWidth > 0 ? pi.itemInnerWidth : pi.itemWidth, StringFormat.GenericTypographic).Height;
                    result = itemHeight > result ? itemHeight : result;
                }
            }
            return result;
        }

        #endregion
    }
}
