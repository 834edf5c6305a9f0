/*
 * Lays out the kitchen ticket for a sale order in two ways. CreateReceiptForKitchen draws it
 * directly onto a page as a PrintPage handler. PopulateItemsForKitchen80MM and
 * PopulateItemsForKitchen50MM describe the same ticket as a list of PrintingSchema rows, 283 or
 * 188 units wide, and store that list in psList. All three read the shared pOSSaleOrder and
 * invoiceHeaderType fields and emit rows in the same order: an optional header, order type,
 * cashier, order number, date and time, a product/quantity table and optional customer notes. Only
 * order lines whose product record has CookableProduct equal to "Yes" get a table row, and
 * deciding that costs one ProductsM lookup per line.
 */
namespace POS.PrintingSvc
{
    using POS.Model;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Printing;

    public partial class OrderPrinting
    {
        #region Kitchen Printing

        /// <summary>
        /// Draws the whole ticket onto e.Graphics in one pass. It never sets e.HasMorePages, so the
        /// printing system treats this call as the last page. pOSSaleOrder must already be set,
        /// because its fields are read with no null checks.
        /// </summary>
        public void CreateReceiptForKitchen(object sender, PrintPageEventArgs e)
        {
            PremisesM premisesM = new PremisesM();
            premisesM.SelectSingleRecord(Convert.ToInt32(pOSSaleOrder.PremisesId));

            Graphics g = e.Graphics;
            // newlineYPos is the running top edge of the next row. Each block draws at this
            // position and then moves it down by the height it used, so the blocks must stay in
            // this order or rows will overlap. It starts 3 units below the top of the page.
            int newlineYPos = 3;


            // Extra gap added only after the header and after the customer notes. The label/value
            // rows and the table rows sit flush against one another.
            float lineGapFactor = 3;
            // The header line prints only when invoiceHeaderType has at least one character.
            if (!string.IsNullOrEmpty(this.invoiceHeaderType) || !string.IsNullOrEmpty(this.invoiceHeaderType))
            {
                using (var font = new Font("", 12, FontStyle.Bold, GraphicsUnit.Point))
                {

                    string itemData = this.invoiceHeaderType;



                    StringFormat format3 = new StringFormat();
                    format3.Alignment = StringAlignment.Center;

                    // The header spans the full 283-wide ticket. Its height comes from the text
                    // measured with wrapping at width 270, using GenericTypographic so no extra
                    // padding is counted. The (int) cast drops the fraction, so a measured 19.6
                    // becomes 19.
                    RectangleF rectangleF3 = new RectangleF(0, newlineYPos, 283, (int)e.Graphics.MeasureString(itemData, font, 270, StringFormat.GenericTypographic).Height);
                    g.DrawString(itemData, font, Brushes.Blue, rectangleF3, format3);

                    // Moves past the header plus the 3-unit gap. A 19-high header drawn at 3 puts
                    // the next row at 3 + 19 + 3 = 25.
                    newlineYPos = newlineYPos + (int)rectangleF3.Height + (int)lineGapFactor;

                }
            }


            // This block and the three after it each draw one label/value row. The label cell runs
            // from x=0 to 119, and the value cell runs from 119 to the right edge at 283, making
            // it 164 wide.
            using (var font = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
            {
                string itemData = " Order Type ";
                string itemData2 = pOSSaleOrder.OrderTypeName;

                StringFormat format3 = new StringFormat();
                format3.LineAlignment = StringAlignment.Center;
                format3.Alignment = StringAlignment.Near;

                // The label cell's height comes from measuring the value, not the label, so both
                // cells in the row share one height. The extra 5 leaves room around the vertically
                // centred text.
                RectangleF rectangleF3 = new RectangleF(0, newlineYPos, 119, (int)e.Graphics.MeasureString(itemData2, font, 164, StringFormat.GenericTypographic).Height + 5);
                g.DrawString(itemData, font, Brushes.Blue, rectangleF3, format3);

                // The value cell starts where the label cell ends and takes the rest of the 283
                // width. Because it is measured at that same width, a long order type name wraps
                // onto more lines and makes the row taller.
                RectangleF rectangleF4 = new RectangleF(rectangleF3.Width, newlineYPos, 283 - rectangleF3.Width, (int)e.Graphics.MeasureString(itemData2, font, (int)(283 - rectangleF3.Width), StringFormat.GenericTypographic).Height + 5);
                g.DrawString(itemData2, font, Brushes.Blue, rectangleF4, format3);

                // Only the value cell's height moves the cursor. That height equals the label
                // cell's, because both measure itemData2 at width 164.
                newlineYPos = newlineYPos + (int)rectangleF4.Height;
            }

            using (var font = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
            {
                string itemData = " Cashier ";
                // Same two-cell layout as the order type row, with the employee's full name as the
                // value.
                string itemData2 = pOSSaleOrder.EmployeeFullName;

                StringFormat format3 = new StringFormat();
                format3.LineAlignment = StringAlignment.Center;
                format3.Alignment = StringAlignment.Near;

                RectangleF rectangleF3 = new RectangleF(0, newlineYPos, 119, (int)e.Graphics.MeasureString(itemData2, font, 164, StringFormat.GenericTypographic).Height + 5);
                g.DrawString(itemData, font, Brushes.Blue, rectangleF3, format3);

                RectangleF rectangleF4 = new RectangleF(rectangleF3.Width, newlineYPos, 283 - rectangleF3.Width, (int)e.Graphics.MeasureString(itemData2, font, (int)(283 - rectangleF3.Width), StringFormat.GenericTypographic).Height + 5);
                g.DrawString(itemData2, font, Brushes.Blue, rectangleF4, format3);

                newlineYPos = newlineYPos + (int)rectangleF4.Height;
            }

            using (var font = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
            {
                string itemData = " Order # ";
                string itemData2 = pOSSaleOrder.OrderNum;

                StringFormat format3 = new StringFormat();
                format3.LineAlignment = StringAlignment.Center;
                format3.Alignment = StringAlignment.Near;

                // Both cells measure the order number at width 155, so their heights still match
                // each other.
                RectangleF rectangleF3 = new RectangleF(0, newlineYPos, 119, (int)e.Graphics.MeasureString(itemData2, font, 155, StringFormat.GenericTypographic).Height + 5);
                g.DrawString(itemData, font, Brushes.Blue, rectangleF3, format3);

                RectangleF rectangleF4 = new RectangleF(rectangleF3.Width, newlineYPos, 283 - rectangleF3.Width, (int)e.Graphics.MeasureString(itemData2, font, 155, StringFormat.GenericTypographic).Height + 5);
                g.DrawString(itemData2, font, Brushes.Blue, rectangleF4, format3);

                newlineYPos = newlineYPos + (int)rectangleF4.Height;
            }

            using (var font = new Font("", 8, FontStyle.Bold, GraphicsUnit.Point))
            {
                string itemData = " Date & Time ";
                // _Date and _Time are joined with "   &   " between them, so each appears exactly
                // as its own string form gives it.
                string itemData2 = pOSSaleOrder._Date + "   &   " + pOSSaleOrder._Time;

                StringFormat format3 = new StringFormat();
                format3.LineAlignment = StringAlignment.Center;
                format3.Alignment = StringAlignment.Near;

                RectangleF rectangleF3 = new RectangleF(0, newlineYPos, 119, (int)e.Graphics.MeasureString(itemData2, font, 164, StringFormat.GenericTypographic).Height + 5);
                g.DrawString(itemData, font, Brushes.Blue, rectangleF3, format3);

                RectangleF rectangleF4 = new RectangleF(rectangleF3.Width, newlineYPos, 283 - rectangleF3.Width, (int)e.Graphics.MeasureString(itemData2, font, 164, StringFormat.GenericTypographic).Height + 5);
                g.DrawString(itemData2, font, Brushes.Blue, rectangleF4, format3);

                newlineYPos = newlineYPos + (int)rectangleF4.Height;
            }


            //Table Headers 
            using (var font = new Font("", 11, FontStyle.Bold, GraphicsUnit.Point))
            {
                // Header row of the product table, in 11pt bold. It has a 230-wide Product Name
                // cell at x=0 and a 50-wide Qty cell at x=230, each outlined in black.
                string itemData = " Product Name";
                string itemDataQty = "Qty";

                StringFormat format3 = new StringFormat();
                format3.LineAlignment = StringAlignment.Center;
                format3.Alignment = StringAlignment.Near;

                // The name header's height is its text measured at width 119, plus 5. The Qty cell
                // measures its own text, so the two header heights can differ, and the cursor
                // advances by the Qty cell's height.
                RectangleF rectangleF3 = new RectangleF(0, newlineYPos, 230, (int)e.Graphics.MeasureString(itemData, font, 119, StringFormat.GenericTypographic).Height + 5);
                g.DrawString(itemData, font, Brushes.Blue, rectangleF3, format3);
                // Rectangle.Round rounds X, Y, width and height to whole numbers so the border can
                // be drawn with integer coordinates.
                g.DrawRectangle(Pens.Black, Rectangle.Round(rectangleF3));

                RectangleF rectangleF4 = new RectangleF(rectangleF3.Width, newlineYPos, 50, (int)e.Graphics.MeasureString(itemDataQty, font, 45, StringFormat.GenericTypographic).Height + 5);
                g.DrawString(itemDataQty, font, Brushes.Blue, rectangleF4, format3);
                g.DrawRectangle(Pens.Black, Rectangle.Round(rectangleF4));
                newlineYPos = newlineYPos + (int)rectangleF4.Height;
            }
            //Table Items
            foreach (PosSaleOrderProducts posSaleProduct in pOSSaleOrder.ProductsList)
            {
                Product productsM;
                // Each order line triggers its own SelectSingleRecord call by ProductId, which
                // fetches the catalogue record that the kitchen filter reads.
                productsM = new ProductsM().SelectSingleRecord(Convert.ToInt32(posSaleProduct.ProductId), null, null);

                // Only lines whose product is marked cookable reach the ticket. The value is
                // compared against the exact text "Yes", so other spellings or casings leave the
                // line off.
                if (productsM.CookableProduct.Equals("Yes"))
                {
                    using (var font = new Font("", 11, FontStyle.Bold, GraphicsUnit.Point))
                    {
                        string itemData = posSaleProduct.ProductName;
                        string itemDataQty = posSaleProduct.Quantity.ToString();

                        // Adds quantity × PricePerUnit for each printed line to the class field
                        // totalPrice; for example, 3 × 4.50 adds 13.50. The field is not cleared
                        // here, so the sum builds on whatever it held before this page was drawn.
                        totalPrice = totalPrice + (posSaleProduct.Quantity * posSaleProduct.PricePerUnit);

                        // A sale note is appended in brackets straight after the name, with no
                        // space. A note "no onion" turns "Burger" into "Burger(no onion)".
                        // SaleNote's Length is read, so it must not be null.
                        if (posSaleProduct.SaleNote.Length > 0)
                        {
                            itemData = itemData + "(" + posSaleProduct.SaleNote + ")";
                        }

                        // Row height is the name text wrapped at width 200, truncated to an int,
                        // plus 10 units of padding. A measured 17.6 gives 17 + 10 = 27. The
                        // quantity cell reuses this height, so the row's two borders line up.
                        int itemHeight = (int)e.Graphics.MeasureString(itemData, font, 200, StringFormat.GenericTypographic).Height + 10;

                        StringFormat format3 = new StringFormat();
                        format3.LineAlignment = StringAlignment.Center;
                        format3.Alignment = StringAlignment.Near;

                        // Item name cell: x=0, 200 wide. The quantity cell that follows is at
                        // x=200 and is 50 wide.
                        RectangleF rectangleF3 = new RectangleF(0, (float)newlineYPos, 200, (float)itemHeight);
                        g.DrawString(itemData, font, Brushes.Blue, rectangleF3, format3);
                        g.DrawRectangle(Pens.Black, Rectangle.Round(rectangleF3));

                        RectangleF rectangleF4 = new RectangleF(rectangleF3.Width, newlineYPos, 50, itemHeight);
                        g.DrawString(itemDataQty, font, Brushes.Blue, rectangleF4, format3);
                        g.DrawRectangle(Pens.Black, Rectangle.Round(rectangleF4));

                        newlineYPos = newlineYPos + (int)rectangleF4.Height;
                    }
                }
            }

            // Customer notes print only when SaleOrderComments has at least one character.
            if (!string.IsNullOrEmpty(pOSSaleOrder.SaleOrderComments) && pOSSaleOrder.SaleOrderComments.Length > 0)
            {
                using (var font = new Font("", 10, FontStyle.Bold, GraphicsUnit.Point))
                {
                    // Notes get a label prefix and are centred both ways across the full 283
                    // width. They are measured at that same width, so long notes wrap over several
                    // lines.
                    string itemData = " Customer Notes : " + pOSSaleOrder.SaleOrderComments;
                    StringFormat format3 = new StringFormat();
                    format3.LineAlignment = StringAlignment.Center;
                    format3.Alignment = StringAlignment.Center;
                    RectangleF rectangleF3 = new RectangleF(0, newlineYPos, 283, (int)e.Graphics.MeasureString(itemData, font, 283, StringFormat.GenericTypographic).Height);
                    g.DrawString(itemData, font, Brushes.Blue, rectangleF3, format3);
                    // Same 3-unit trailing gap as the header. It is added to the cursor but
                    // nothing is drawn after it.
                    newlineYPos = newlineYPos + (int)rectangleF3.Height + (int)lineGapFactor;
                }
            }
        }

        /// <summary>
        /// Describes the 283-wide ticket as data rather than drawing it. Each PrintingSchema is one
        /// row carrying a font and alignment, and it holds PrintingItems cells positioned by
        /// itemXPosition and itemWidth. Rows follow the same order and the same cookable filter as
        /// CreateReceiptForKitchen.
        /// </summary>
        public void PopulateItemsForKitchen80MM()
        {
            // Rows are collected in this local list and assigned to psList only at the end. Until
            // then psList keeps its earlier value, and if a product lookup throws, psList is left
            // as it was.
            List<PrintingSchema> PrntSchemaList = new List<PrintingSchema>();
            PrintingSchema psitem = new PrintingSchema();
            PrintingItems pitem = new PrintingItems();

            PremisesM premisesM = new PremisesM();
            premisesM.SelectSingleRecord(Convert.ToInt32(pOSSaleOrder.PremisesId));


            // Optional header row: one 12pt bold cell spanning the full 283 width, centred both
            // ways. itemXPosition is not assigned for this cell.
            if (!string.IsNullOrEmpty(this.invoiceHeaderType))
            {
                psitem = new PrintingSchema();
                psitem.isUseFont = true;
                psitem.fontName = "";
                psitem.fontSize = 12;
                psitem.fontStyle = FontStyle.Bold;
                psitem.fontSizeUnit = GraphicsUnit.Point;
                psitem.itemSA = StringAlignment.Center;
                psitem.itemLA = StringAlignment.Center;

                psitem.printingItems = new List<PrintingItems>();
                pitem = new PrintingItems();
                pitem.itemDataType = "txt";
                pitem.itemData = this.invoiceHeaderType;
                pitem.itemWidth = 283;
                psitem.printingItems.Add(pitem);

                PrntSchemaList.Add(psitem);
            }

            // Label/value rows: the label cell is at x=0 with width 119 and the value cell is at
            // x=119 with width 164, together filling 283. Both are centred both ways in 8pt bold,
            // and itemBorder is not assigned for either.
            psitem = new PrintingSchema();
            psitem.isUseFont = true;
            psitem.fontName = "";
            psitem.fontSize = 8;
            psitem.fontStyle = FontStyle.Bold;
            psitem.fontSizeUnit = GraphicsUnit.Point;
            psitem.itemSA = StringAlignment.Center;
            psitem.itemLA = StringAlignment.Center;

            psitem.printingItems = new List<PrintingItems>();
            pitem = new PrintingItems();
            pitem.itemDataType = "txt";
            pitem.itemData = " Order Type ";
            pitem.itemXPosition = 0;
            pitem.itemWidth = 119;
            psitem.printingItems.Add(pitem);
            pitem = new PrintingItems();
            pitem.itemDataType = "txt";
            // Reads the same order fields as the drawn ticket, so both outputs carry the same
            // values.
            pitem.itemData = pOSSaleOrder.OrderTypeName;
            pitem.itemXPosition = 119;
            pitem.itemWidth = 164;
            psitem.printingItems.Add(pitem);

            PrntSchemaList.Add(psitem);

            psitem = new PrintingSchema();
            psitem.isUseFont = true;
            psitem.fontName = "";
            psitem.fontSize = 8;
            psitem.fontStyle = FontStyle.Bold;
            psitem.fontSizeUnit = GraphicsUnit.Point;
            psitem.itemSA = StringAlignment.Center;
            psitem.itemLA = StringAlignment.Center;

            psitem.printingItems = new List<PrintingItems>();
            pitem = new PrintingItems();
            pitem.itemDataType = "txt";
            pitem.itemData = " Cashier ";
            pitem.itemXPosition = 0;
            pitem.itemWidth = 119;
            psitem.printingItems.Add(pitem);
            pitem = new PrintingItems();
            pitem.itemDataType = "txt";
            pitem.itemData = pOSSaleOrder.EmployeeFullName;
            pitem.itemXPosition = 119;
            pitem.itemWidth = 164;
            psitem.printingItems.Add(pitem);

            PrntSchemaList.Add(psitem);

            psitem = new PrintingSchema();
            psitem.isUseFont = true;
            psitem.fontName = "";
            psitem.fontSize = 8;
            psitem.fontStyle = FontStyle.Bold;
            psitem.fontSizeUnit = GraphicsUnit.Point;
            psitem.itemSA = StringAlignment.Center;
            psitem.itemLA = StringAlignment.Center;

            psitem.printingItems = new List<PrintingItems>();
            pitem = new PrintingItems();
            pitem.itemDataType = "txt";
            pitem.itemData = " Order # ";
            pitem.itemXPosition = 0;
            pitem.itemWidth = 119;
            psitem.printingItems.Add(pitem);
            pitem = new PrintingItems();
            pitem.itemDataType = "txt";
            pitem.itemData = pOSSaleOrder.OrderNum;
            pitem.itemXPosition = 119;
            pitem.itemWidth = 164;
            psitem.printingItems.Add(pitem);

            PrntSchemaList.Add(psitem);

            psitem = new PrintingSchema();
            psitem.isUseFont = true;
            psitem.fontName = "";
            psitem.fontSize = 8;
            psitem.fontStyle = FontStyle.Bold;
            psitem.fontSizeUnit = GraphicsUnit.Point;
            psitem.itemSA = StringAlignment.Center;
            psitem.itemLA = StringAlignment.Center;

            psitem.printingItems = new List<PrintingItems>();
            pitem = new PrintingItems();
            pitem.itemDataType = "txt";
            pitem.itemData = " Date & Time ";
            pitem.itemXPosition = 0;
            pitem.itemWidth = 119;
            psitem.printingItems.Add(pitem);
            pitem = new PrintingItems();
            pitem.itemDataType = "txt";
            // Date and time are joined with "   &   ", exactly as in the drawn ticket.
            pitem.itemData = pOSSaleOrder._Date + "   &   " + pOSSaleOrder._Time;
            pitem.itemXPosition = 119;
            pitem.itemWidth = 164;
            psitem.printingItems.Add(pitem);

            PrntSchemaList.Add(psitem);

            //Table Headers 
            psitem = new PrintingSchema();
            psitem.isUseFont = true;
            psitem.fontName = "";
            psitem.fontSize = 8;
            psitem.fontStyle = FontStyle.Bold;
            psitem.fontSizeUnit = GraphicsUnit.Point;
            // Near alignment left-aligns the header text, while the Center line alignment keeps it
            // vertically centred in the row.
            psitem.itemSA = StringAlignment.Near;
            psitem.itemLA = StringAlignment.Center;

            // Four bordered header cells whose widths add up to 283: Product Name is 119 at x=0,
            // Qty is 45 at 119, Price is 55 at 164 and Sub Total is 64 at 219. Each cell's X is
            // the previous cell's X plus its width.
            psitem.printingItems = new List<PrintingItems>();
            pitem = new PrintingItems();
            pitem.itemDataType = "txt";
            pitem.itemData = "Product Name";
            pitem.itemWidth = 119;
            pitem.itemBorder = Pens.Blue;
            psitem.printingItems.Add(pitem);
            pitem = new PrintingItems();
            pitem.itemDataType = "txt";
            pitem.itemData = "Qty";
            pitem.itemWidth = 45;
            pitem.itemXPosition = 119;
            pitem.itemBorder = Pens.Blue;
            psitem.printingItems.Add(pitem);
            pitem = new PrintingItems();
            pitem.itemDataType = "txt";
            pitem.itemData = "Price";
            pitem.itemWidth = 55;
            pitem.itemXPosition = 164;
            pitem.itemBorder = Pens.Blue;
            psitem.printingItems.Add(pitem);
            pitem = new PrintingItems();
            pitem.itemDataType = "txt";
            pitem.itemData = "Sub Total";
            pitem.itemWidth = 64;
            pitem.itemXPosition = 219;
            pitem.itemBorder = Pens.Blue;
            psitem.printingItems.Add(pitem);

            PrntSchemaList.Add(psitem);

            //Table Items
            foreach (PosSaleOrderProducts posSaleProduct in pOSSaleOrder.ProductsList)
            {
                Product productsM;
                // Each order line triggers a separate product lookup by ProductId, as in the drawn
                // ticket.
                productsM = new ProductsM().SelectSingleRecord(Convert.ToInt32(posSaleProduct.ProductId), null, null);

                // Only lines whose product's CookableProduct is exactly "Yes" get a row.
                if (productsM.CookableProduct.Equals("Yes"))
                {
                    // Item rows use 11pt regular text aligned to the top-left of their cells,
                    // unlike the bold, centred rows above.
                    psitem = new PrintingSchema();
                    psitem.isUseFont = true;
                    psitem.fontName = "";
                    psitem.fontSize = 11;
                    psitem.fontStyle = FontStyle.Regular;
                    psitem.fontSizeUnit = GraphicsUnit.Point;
                    psitem.itemSA = StringAlignment.Near;
                    psitem.itemLA = StringAlignment.Near;

                    psitem.printingItems = new List<PrintingItems>();
                    pitem = new PrintingItems();
                    pitem.itemDataType = "txt";
                    // A sale note goes on its own line in brackets. "Burger" with the note "no
                    // onion" becomes "Burger", then "(no onion)" on the next line. SaleNote's
                    // Length is read, so it must not be null.
                    pitem.itemData = posSaleProduct.SaleNote.Length > 0 ? posSaleProduct.ProductName + "\n(" + posSaleProduct.SaleNote + ")" : posSaleProduct.ProductName;
                    // The name cell gives its width through itemInnerWidth = 200 with itemWidth 0.
                    // The quantity cell starts at x=200 and is 83 wide, so it reaches the 283
                    // edge.
                    pitem.itemWidth = 0;
                    pitem.itemInnerWidth = 200;
                    pitem.itemBorder = Pens.Blue;
                    psitem.printingItems.Add(pitem);
                    pitem = new PrintingItems();
                    pitem.itemDataType = "txt";
                    pitem.itemData = posSaleProduct.Quantity.ToString();
                    pitem.itemWidth = 83;
                    pitem.itemXPosition = 200;
                    pitem.itemBorder = Pens.Blue;
                    psitem.printingItems.Add(pitem);

                    PrntSchemaList.Add(psitem);
                }
            }

            // The notes row is added only when SaleOrderComments has at least one character.
            if (!string.IsNullOrEmpty(pOSSaleOrder.SaleOrderComments) && pOSSaleOrder.SaleOrderComments.Length > 0)
            {
                psitem = new PrintingSchema();
                psitem.isUseFont = true;
                psitem.fontName = "";
                psitem.fontSize = 10;
                psitem.fontStyle = FontStyle.Bold;
                psitem.fontSizeUnit = GraphicsUnit.Point;
                psitem.itemSA = StringAlignment.Center;
                psitem.itemLA = StringAlignment.Center;

                psitem.printingItems = new List<PrintingItems>();
                pitem = new PrintingItems();
                pitem.itemDataType = "txt";
                // A label prefix plus the comments, placed in one centred cell that is 283 wide.
                pitem.itemData = " Customer Notes : " + pOSSaleOrder.SaleOrderComments;
                pitem.itemXPosition = 0;
                pitem.itemWidth = 283;
                psitem.printingItems.Add(pitem);

                PrntSchemaList.Add(psitem);
            }

            // Replaces psList with the finished rows. Calling the method again swaps in a new list
            // instead of adding to the old one.
            psList = PrntSchemaList;
        }

        /// <summary>
        /// Builds the same kind of row list for a 188-wide layout. The header and the notes span
        /// 188. Label cells are 80 wide, and value cells are 108 wide at x=80, each with a blue
        /// border. Rows follow the same order and cookable filter as the 80MM method.
        /// </summary>
        public void PopulateItemsForKitchen50MM()
        {
            List<PrintingSchema> PrntSchemaList = new List<PrintingSchema>();
            PrintingSchema psitem = new PrintingSchema();
            PrintingItems pitem = new PrintingItems();

            if (!string.IsNullOrEmpty(this.invoiceHeaderType))
            {
                psitem = new PrintingSchema();
                psitem.isUseFont = true;
                psitem.fontName = "";
                psitem.fontSize = 12;
                psitem.fontStyle = FontStyle.Bold;
                psitem.fontSizeUnit = GraphicsUnit.Point;
                psitem.itemSA = StringAlignment.Center;
                psitem.itemLA = StringAlignment.Center;

                psitem.printingItems = new List<PrintingItems>();
                pitem = new PrintingItems();
                pitem.itemDataType = "txt";
                pitem.itemData = this.invoiceHeaderType;
                // The header cell spans the full 188 width of this layout.
                pitem.itemWidth = 188;
                psitem.printingItems.Add(pitem);

                PrntSchemaList.Add(psitem);
            }

            psitem = new PrintingSchema();
            psitem.isUseFont = true;
            psitem.fontName = "";
            psitem.fontSize = 8;
            psitem.fontStyle = FontStyle.Bold;
            psitem.fontSizeUnit = GraphicsUnit.Point;
            psitem.itemSA = StringAlignment.Center;
            psitem.itemLA = StringAlignment.Center;

            psitem.printingItems = new List<PrintingItems>();
            pitem = new PrintingItems();
            pitem.itemDataType = "txt";
            pitem.itemData = " Order Type ";
            pitem.itemXPosition = 0;
            // 80 + 108 = 188, so the label and value cells together fill the ticket width.
            pitem.itemWidth = 80;
            pitem.itemBorder = Pens.Blue;
            psitem.printingItems.Add(pitem);
            pitem = new PrintingItems();
            pitem.itemDataType = "txt";
            pitem.itemData = pOSSaleOrder.OrderTypeName;
            pitem.itemXPosition = 80;
            pitem.itemWidth = 108;
            pitem.itemBorder = Pens.Blue;
            psitem.printingItems.Add(pitem);

            PrntSchemaList.Add(psitem);

            psitem = new PrintingSchema();
            psitem.isUseFont = true;
            psitem.fontName = "";
            psitem.fontSize = 8;
            psitem.fontStyle = FontStyle.Bold;
            psitem.fontSizeUnit = GraphicsUnit.Point;
            psitem.itemSA = StringAlignment.Center;
            psitem.itemLA = StringAlignment.Center;

            psitem.printingItems = new List<PrintingItems>();
            pitem = new PrintingItems();
            pitem.itemDataType = "txt";
            pitem.itemData = " Cashier ";
            pitem.itemXPosition = 0;
            pitem.itemWidth = 80;
            pitem.itemBorder = Pens.Blue;
            psitem.printingItems.Add(pitem);
            pitem = new PrintingItems();
            pitem.itemDataType = "txt";
            pitem.itemData = pOSSaleOrder.EmployeeFullName;
            pitem.itemXPosition = 80;
            pitem.itemWidth = 108;
            pitem.itemBorder = Pens.Blue;
            psitem.printingItems.Add(pitem);

            PrntSchemaList.Add(psitem);

            psitem = new PrintingSchema();
            psitem.isUseFont = true;
            psitem.fontName = "";
            psitem.fontSize = 8;
            psitem.fontStyle = FontStyle.Bold;
            psitem.fontSizeUnit = GraphicsUnit.Point;
            psitem.itemSA = StringAlignment.Center;
            psitem.itemLA = StringAlignment.Center;

            psitem.printingItems = new List<PrintingItems>();
            pitem = new PrintingItems();
            pitem.itemDataType = "txt";
            pitem.itemData = " Order # ";
            pitem.itemXPosition = 0;
            pitem.itemWidth = 80;
            pitem.itemBorder = Pens.Blue;
            psitem.printingItems.Add(pitem);
            pitem = new PrintingItems();
            pitem.itemDataType = "txt";
            pitem.itemData = pOSSaleOrder.OrderNum;
            pitem.itemXPosition = 80;
            pitem.itemWidth = 108;
            pitem.itemBorder = Pens.Blue;
            psitem.printingItems.Add(pitem);

            PrntSchemaList.Add(psitem);

            psitem = new PrintingSchema();
            psitem.isUseFont = true;
            psitem.fontName = "";
            psitem.fontSize = 8;
            psitem.fontStyle = FontStyle.Bold;
            psitem.fontSizeUnit = GraphicsUnit.Point;
            psitem.itemSA = StringAlignment.Center;
            psitem.itemLA = StringAlignment.Center;

            psitem.printingItems = new List<PrintingItems>();
            pitem = new PrintingItems();
            pitem.itemDataType = "txt";
            pitem.itemData = " Date & Time ";
            pitem.itemXPosition = 0;
            pitem.itemWidth = 80;
            pitem.itemBorder = Pens.Blue;
            psitem.printingItems.Add(pitem);
            pitem = new PrintingItems();
            pitem.itemDataType = "txt";
            // The date and time are joined the same way as in the other two layouts.
            pitem.itemData = pOSSaleOrder._Date + "   &   " + pOSSaleOrder._Time;
            pitem.itemXPosition = 80;
            pitem.itemWidth = 108;
            pitem.itemBorder = Pens.Blue;
            psitem.printingItems.Add(pitem);

            PrntSchemaList.Add(psitem);

            //Table Headers 
            psitem = new PrintingSchema();
            psitem.isUseFont = true;
            psitem.fontName = "";
            psitem.fontSize = 8;
            psitem.fontStyle = FontStyle.Bold;
            psitem.fontSizeUnit = GraphicsUnit.Point;
            psitem.itemSA = StringAlignment.Near;
            psitem.itemLA = StringAlignment.Center;

            // Only two table columns are laid out here: Product Name, 119 wide, and Qty, 61 wide
            // at x=119, together reaching x=180.
            psitem.printingItems = new List<PrintingItems>();
            pitem = new PrintingItems();
            pitem.itemDataType = "txt";
            pitem.itemData = "Product Name";
            pitem.itemWidth = 119;
            pitem.itemBorder = Pens.Blue;
            psitem.printingItems.Add(pitem);
            pitem = new PrintingItems();
            pitem.itemDataType = "txt";
            pitem.itemData = "Qty";
            pitem.itemWidth = 61;
            pitem.itemXPosition = 119;
            pitem.itemBorder = Pens.Blue;
            psitem.printingItems.Add(pitem);

            PrntSchemaList.Add(psitem);

            //Table Items
            foreach (PosSaleOrderProducts posSaleProduct in pOSSaleOrder.ProductsList)
            {
                Product productsM;
                // Each order line is looked up by ProductId to read its cookable flag.
                productsM = new ProductsM().SelectSingleRecord(Convert.ToInt32(posSaleProduct.ProductId), null, null);

                if (productsM.CookableProduct.Equals("Yes"))
                {
                    psitem = new PrintingSchema();
                    psitem.isUseFont = true;
                    psitem.fontName = "";
                    // Item rows are 11pt regular text aligned top-left, matching the 80MM rows.
                    psitem.fontSize = 11;
                    psitem.fontStyle = FontStyle.Regular;
                    psitem.fontSizeUnit = GraphicsUnit.Point;
                    psitem.itemSA = StringAlignment.Near;
                    psitem.itemLA = StringAlignment.Near;

                    psitem.printingItems = new List<PrintingItems>();
                    pitem = new PrintingItems();
                    pitem.itemDataType = "txt";
                    // Same bracketed note on a new line as the 80MM rows, but here the name cell
                    // uses itemWidth 119 directly, matching its header column.
                    pitem.itemData = posSaleProduct.SaleNote.Length > 0 ? posSaleProduct.ProductName + "\n(" + posSaleProduct.SaleNote + ")" : posSaleProduct.ProductName;
                    pitem.itemWidth = 119;
                    pitem.itemBorder = Pens.Blue;
                    psitem.printingItems.Add(pitem);
                    pitem = new PrintingItems();
                    pitem.itemDataType = "txt";
                    // The quantity cell sits at x=119 and is 61 wide, matching the Qty header cell
                    // above it.
                    pitem.itemData = posSaleProduct.Quantity.ToString();
                    pitem.itemWidth = 61;
                    pitem.itemXPosition = 119;
                    pitem.itemBorder = Pens.Blue;
                    psitem.printingItems.Add(pitem);

                    PrntSchemaList.Add(psitem);
                }
            }

            // The notes row is added only when SaleOrderComments has at least one character.
            if (!string.IsNullOrEmpty(pOSSaleOrder.SaleOrderComments) && pOSSaleOrder.SaleOrderComments.Length > 0)
            {
                psitem = new PrintingSchema();
                psitem.isUseFont = true;
                psitem.fontName = "";
                psitem.fontSize = 10;
                psitem.fontStyle = FontStyle.Bold;
                psitem.fontSizeUnit = GraphicsUnit.Point;
                psitem.itemSA = StringAlignment.Center;
                psitem.itemLA = StringAlignment.Center;

                psitem.printingItems = new List<PrintingItems>();
                pitem = new PrintingItems();
                pitem.itemDataType = "txt";
                pitem.itemData = " Customer Notes : " + pOSSaleOrder.SaleOrderComments;
                pitem.itemXPosition = 0;
                // The notes span the full 188 width of this layout.
                pitem.itemWidth = 188;
                psitem.printingItems.Add(pitem);

                PrntSchemaList.Add(psitem);
            }

            // Assigns this 50MM list to the same psList field that the 80MM method writes, so
            // whichever method ran last decides its contents.
            psList = PrntSchemaList;
        }
        #endregion
    }
}
