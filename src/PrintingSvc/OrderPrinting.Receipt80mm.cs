/*
 * Builds the whole layout of an 80 mm receipt for the current sale as an ordered list of
 * PrintingSchema rows, then stores that list on the instance. Each row holds one or more
 * PrintingItems cells, and each cell has an x offset, a width, a data type and a border. The
 * premise of the signed-in employee supplies the logo, address, phone and tax numbers, and the
 * instance's pOSSaleOrder supplies the order details, product lines and payments. Receipt
 * custom-text records are inserted at four points. Totals are summed while the product rows are
 * added, so the subtotal, tax, discount, total and change rows depend on that loop running first.
 * When a sale or refund reference is present, a QR image is added and the closing rows move to x
 * 100.
 */
using QRCoder;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media.Imaging;

namespace POS.PrintingSvc
{
    public partial class OrderPrinting
    {
        /// <summary>
        /// Rows print in the order they are appended, top to bottom. The method reads the
        /// pOSSaleOrder, invoiceHeaderType and totalPrice members, adds to totalPrice while it
        /// lists the products, and ends by replacing the psList member.
        /// </summary>
        private void PopulateItemsFor80MMToBePrinted()
        {
            // Rows are gathered in this local list and only assigned to the member on the last
            // line. If any lookup or conversion below throws, the instance keeps whatever list it
            // held before.
            List<PrintingSchema> psList = new List<PrintingSchema>();

            #region Receipt Logo
            // The premise is reached through the signed-in employee. The EmployeeId application
            // property is read as text, converted to int and used to load that contact, and the
            // contact's PremisesId then loads the premise. If the property is absent, the ToString
            // call fails before any row is built.
            POS.Model.Contact premiseObj = new Model.ContactsM().SelectSingleContact(Convert.ToInt32(System.Windows.Application.Current.Properties["EmployeeId"].ToString()));
            POS.Model.Premise premise = new Model.PremisesM().SelectSingleRecord(Convert.ToInt32(premiseObj.PremisesId));
            //Fill Logo
            PrintingSchema ps = new PrintingSchema() { itemSA = System.Drawing.StringAlignment.Center };
            ps.printingItems = new List<PrintingItems>();
            PrintingItems pi = new PrintingItems();
            // The premise image is passed to BitmapFrame.Create, written as BMP into a memory
            // stream and read back with Image.FromStream. This turns the WPF bitmap into the
            // System.Drawing.Image that img cells carry. The stream is not disposed, because an
            // image loaded with FromStream needs its stream for as long as the image is used.
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            BmpBitmapEncoder encoder = new BmpBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(premise.PImage));
            encoder.Save(ms);
            pi.itemDataType = "img";
            pi.itemData = System.Drawing.Image.FromStream(ms);
            // The logo cell is fixed at 165 by 69, whatever size the stored image has.
            pi.itemWidth = 165;
            pi.itemHeight = 69;
            ps.printingItems.Add(pi);
            psList.Add(ps);
            //Fill Address
            if (!string.IsNullOrEmpty(premise.Address) || !string.IsNullOrEmpty(premise.City))
            {
                // The address row is added when either the address or the city is non-empty. The
                // two are joined with one space, so a missing part leaves a leading or trailing
                // space in the text.
                ps = new PrintingSchema() {
                        isUseFont = true,
                        fontName= "", fontSize = 11, fontStyle = System.Drawing.FontStyle.Bold,
                        fontSizeUnit = System.Drawing.GraphicsUnit.Point,
                        itemSA = System.Drawing.StringAlignment.Center,
                        itemLA = System.Drawing.StringAlignment.Center};
                ps.printingItems = new List<PrintingItems>();
                pi = new PrintingItems();
                pi.itemDataType = "txt";
                pi.itemData =  premise.Address + " " + premise.City;
                // 283 is the full width used by every full-width cell in this layout. Rows with
                // several cells split it: 119 + 164 for label and value, 119 + 45 + 55 + 64 for
                // the product columns, and 110 + 77 + 96 for the totals row.
                pi.itemWidth = 283;
                pi.itemHeight = 69;
                ps.printingItems.Add(pi);
                psList.Add(ps);
            }
            //Invoice Type (One way)
            if (!string.IsNullOrEmpty(invoiceHeaderType))
            {
                // The header caption comes from the invoiceHeaderType member and is skipped when
                // that member is null or empty.
                ps = new PrintingSchema()
                {
                    isUseFont = true,
                    fontName = "",
                    fontSize = 12,
                    fontStyle = System.Drawing.FontStyle.Bold,
                    fontSizeUnit = System.Drawing.GraphicsUnit.Point,
                    itemSA = System.Drawing.StringAlignment.Center,
                    itemLA = System.Drawing.StringAlignment.Center
                };
                ps.printingItems = new List<PrintingItems>();
                pi = new PrintingItems();
                pi.itemDataType = "txt";
                pi.itemData = invoiceHeaderType;
                pi.itemXPosition = 0;
                pi.itemWidth = 283;
                ps.printingItems.Add(pi);
                psList.Add(ps);
            }
            //Fill Phone No
            if (!string.IsNullOrEmpty(premise.Phone))
            {
                ps = new PrintingSchema()
                {
                    isUseFont = true,
                    fontName = "",
                    fontSize = 10,
                    fontStyle = System.Drawing.FontStyle.Bold,
                    fontSizeUnit = System.Drawing.GraphicsUnit.Point,
                    itemSA = System.Drawing.StringAlignment.Center,
                    itemLA = System.Drawing.StringAlignment.Center
                };
                ps.printingItems = new List<PrintingItems>();
                pi = new PrintingItems();
                pi.itemDataType = "txt";
                // The phone row is centred in a bold size-10 font and only appears when the
                // premise has a phone.
                pi.itemData = premise.Phone;
                pi.itemXPosition = 0;
                pi.itemWidth = 283;
                ps.printingItems.Add(pi);
                psList.Add(ps);
            }
            //Receipt Settings
            List<POS.Model.Reciept> receiptList = new Model.RecieptM().AllRecords(true, 1);
            foreach (POS.Model.Reciept i in receiptList)
            {
                if(i.CustomTextSetting.Equals("1"))
                {
                    ps = new PrintingSchema()
                    {
                        isUseFont = true,
                        fontName = "",
                        fontSize = 8,
                        fontStyle = System.Drawing.FontStyle.Bold,
                        fontSizeUnit = System.Drawing.GraphicsUnit.Point,
                        itemSA = System.Drawing.StringAlignment.Center,
                        itemLA = System.Drawing.StringAlignment.Far
                    };
                    ps.printingItems = new List<PrintingItems>();
                    pi = new PrintingItems();
                    pi.itemDataType = "txt";
                    pi.itemData = i.CustomText;
                    pi.itemXPosition = 0;
                    pi.itemWidth = 283;
                    ps.printingItems.Add(pi);
                    psList.Add(ps);
                }
            }
            // NTN
            if (!string.IsNullOrEmpty(premise.NTN))
            {
                // The label/value rows from here to the date row share one pattern: a 119-wide
                // label cell at x 0 and a 164-wide value cell at x 119, both outlined with a blue
                // pen, in a bold size-7 font. The NTN and STRN rows appear only when the premise
                // has those values; order type, cashier, payment, invoice type, order number and
                // date always appear.
                ps = new PrintingSchema()
                {
                    isUseFont = true,
                    fontName = "",
                    fontSize = 7,
                    fontStyle = System.Drawing.FontStyle.Bold,
                    fontSizeUnit = System.Drawing.GraphicsUnit.Point,
                    itemSA = System.Drawing.StringAlignment.Near,  
                    itemLA = System.Drawing.StringAlignment.Far
                };
                ps.printingItems = new List<PrintingItems>();

                pi = new PrintingItems();
                pi.itemDataType = "txt";
                pi.itemData =  " National Tax Number ";
                pi.itemXPosition = 0;
                pi.itemWidth = 119;
                pi.itemInnerWidth = 109;
                pi.itemBorder = System.Drawing.Pens.Blue;
                ps.printingItems.Add(pi);

                pi = new PrintingItems();
                pi.itemDataType = "txt";
                pi.itemData = premise.NTN;
                pi.itemXPosition = 119;
                pi.itemWidth = 164;
                pi.itemBorder = System.Drawing.Pens.Blue;
                ps.printingItems.Add(pi);

                psList.Add(ps);
            }
            //STRn
            if (!string.IsNullOrEmpty(premise.STRN))
            {
                ps = new PrintingSchema()
                {
                    isUseFont = true,
                    fontName = "",
                    fontSize = 7,
                    fontStyle = System.Drawing.FontStyle.Bold,
                    fontSizeUnit = System.Drawing.GraphicsUnit.Point,
                    itemSA = System.Drawing.StringAlignment.Near,
                    itemLA = System.Drawing.StringAlignment.Far
                };
                ps.printingItems = new List<PrintingItems>();

                pi = new PrintingItems();
                pi.itemDataType = "txt";
                pi.itemData = " STRN ";
                pi.itemXPosition = 0;
                pi.itemWidth = 119;
                pi.itemBorder = System.Drawing.Pens.Blue;
                ps.printingItems.Add(pi);

                pi = new PrintingItems();
                pi.itemDataType = "txt";
                pi.itemData = premise.STRN;
                pi.itemXPosition = 119;
                pi.itemWidth = 164;
                pi.itemBorder = System.Drawing.Pens.Blue;
                ps.printingItems.Add(pi);
                psList.Add(ps);
            }
            //Order Type
            ps = new PrintingSchema()
            {
                isUseFont = true,
                fontName = "",
                fontSize = 7,
                fontStyle = System.Drawing.FontStyle.Bold,
                fontSizeUnit = System.Drawing.GraphicsUnit.Point,
                itemSA = System.Drawing.StringAlignment.Near,
                itemLA = System.Drawing.StringAlignment.Far
            };
            ps.printingItems = new List<PrintingItems>();

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            pi.itemData = " Order Type ";
            pi.itemXPosition = 0;
            pi.itemWidth = 119;
            pi.itemBorder = System.Drawing.Pens.Blue;
            ps.printingItems.Add(pi);

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            // The order type and, below it, the cashier name are taken as stored on pOSSaleOrder,
            // with no empty check, so an empty value still prints a row with a blank value cell.
            pi.itemData = pOSSaleOrder.OrderTypeName ;
            pi.itemXPosition = 119;
            pi.itemWidth = 164;
            pi.itemBorder = System.Drawing.Pens.Blue;
            ps.printingItems.Add(pi);
            psList.Add(ps);
            //Employee Name
            ps = new PrintingSchema()
            {
                isUseFont = true,
                fontName = "",
                fontSize = 7,
                fontStyle = System.Drawing.FontStyle.Bold,
                fontSizeUnit = System.Drawing.GraphicsUnit.Point,
                itemSA = System.Drawing.StringAlignment.Near,
                itemLA = System.Drawing.StringAlignment.Far
            };
            ps.printingItems = new List<PrintingItems>();

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            pi.itemData = " Cashier ";
            pi.itemXPosition = 0;
            pi.itemWidth = 119;
            pi.itemBorder = System.Drawing.Pens.Blue;
            ps.printingItems.Add(pi);

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            pi.itemData = pOSSaleOrder.EmployeeFullName ;
            pi.itemXPosition = 119;
            pi.itemWidth = 164;
            pi.itemBorder = System.Drawing.Pens.Blue;
            ps.printingItems.Add(pi);
            psList.Add(ps);
            //Payment Method Type
            ps = new PrintingSchema()
            {
                isUseFont = true,
                fontName = "",
                fontSize = 7,
                fontStyle = System.Drawing.FontStyle.Bold,
                fontSizeUnit = System.Drawing.GraphicsUnit.Point,
                itemSA = System.Drawing.StringAlignment.Near,
                itemLA = System.Drawing.StringAlignment.Far
            };
            ps.printingItems = new List<PrintingItems>();

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            pi.itemData = " Payment Method Type ";
            pi.itemXPosition = 0;
            pi.itemWidth = 119;
            pi.itemInnerWidth = 109;
            pi.itemBorder = System.Drawing.Pens.Blue;
            ps.printingItems.Add(pi);

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            // Primary method name, then a space, then "+ " and the secondary name only when the
            // secondary is non-empty. For example, Cash with Card gives "Cash + Card", and Cash
            // alone gives "Cash " with a trailing space.
            pi.itemData = pOSSaleOrder.PrimaryPaymentMethodName + " " +
                (!string.IsNullOrEmpty(pOSSaleOrder.SecondaryPaymentMethodName) && pOSSaleOrder.SecondaryPaymentMethodName.Length > 0 ?
                "+ " + pOSSaleOrder.SecondaryPaymentMethodName : "") ;
            pi.itemXPosition = 119;
            pi.itemWidth = 164;
            pi.itemBorder = System.Drawing.Pens.Blue;
            ps.printingItems.Add(pi);
            psList.Add(ps);
            //Sale Invoice
            ps = new PrintingSchema()
            {
                isUseFont = true,
                fontName = "",
                fontSize = 7,
                fontStyle = System.Drawing.FontStyle.Bold,
                fontSizeUnit = System.Drawing.GraphicsUnit.Point,
                itemSA = System.Drawing.StringAlignment.Near,
                itemLA = System.Drawing.StringAlignment.Far
            };
            ps.printingItems = new List<PrintingItems>();

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            pi.itemData = " Invoice Type ";
            pi.itemXPosition = 0;
            pi.itemWidth = 119;
            pi.itemBorder = System.Drawing.Pens.Blue;
            ps.printingItems.Add(pi);

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            // The caption depends on isSold and AmountAfterOrderAdjustment. With isSold 1 and an
            // adjustment of 0 it is "Sale Invoice". With isSold 1 and any non-zero adjustment,
            // positive or negative, it is "Adjusted Sale Invoice". Any other isSold value gives
            // "Returned Sale Invoice", whatever the adjustment.
            pi.itemData = pOSSaleOrder.isSold == 1 && pOSSaleOrder.AmountAfterOrderAdjustment == 0 ? "Sale Invoice" :
                                pOSSaleOrder.isSold == 1 && pOSSaleOrder.AmountAfterOrderAdjustment != 0 ? "Adjusted Sale Invoice" :
                                "Returned Sale Invoice";
            pi.itemXPosition = 119;
            pi.itemWidth = 164;
            pi.itemBorder = System.Drawing.Pens.Blue;
            ps.printingItems.Add(pi);
            psList.Add(ps);
            //Order Num
            ps = new PrintingSchema()
            {
                isUseFont = true,
                fontName = "",
                fontSize = 7,
                fontStyle = System.Drawing.FontStyle.Bold,
                fontSizeUnit = System.Drawing.GraphicsUnit.Point,
                itemSA = System.Drawing.StringAlignment.Near,
                itemLA = System.Drawing.StringAlignment.Far
            };
            ps.printingItems = new List<PrintingItems>();

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            pi.itemData = " Order # ";
            pi.itemXPosition = 0;
            pi.itemWidth = 119;
            pi.itemBorder = System.Drawing.Pens.Blue;
            ps.printingItems.Add(pi);

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            // The order number cell is the only value cell in this block with an itemInnerWidth,
            // 154, which is 10 less than its 164 width.
            pi.itemData = pOSSaleOrder.OrderNum ;
            pi.itemXPosition = 119;
            pi.itemWidth = 164;
            pi.itemInnerWidth = 154;
            pi.itemBorder = System.Drawing.Pens.Blue;
            ps.printingItems.Add(pi);
            psList.Add(ps);
            //Date Time
            ps = new PrintingSchema()
            {
                isUseFont = true,
                fontName = "",
                fontSize = 7,
                fontStyle = System.Drawing.FontStyle.Bold,
                fontSizeUnit = System.Drawing.GraphicsUnit.Point,
                itemSA = System.Drawing.StringAlignment.Near,
                itemLA = System.Drawing.StringAlignment.Far
            };
            ps.printingItems = new List<PrintingItems>();

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            pi.itemData = " Date & Time ";
            pi.itemXPosition = 0;
            pi.itemWidth = 119;
            pi.itemBorder = System.Drawing.Pens.Blue;
            ps.printingItems.Add(pi);

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            // Date and time are joined as stored, with "   &   " between them, and get no
            // formatting here.
            pi.itemData = pOSSaleOrder._Date + "   &   " + pOSSaleOrder._Time;
            pi.itemXPosition = 119;
            pi.itemWidth = 164;
            pi.itemBorder = System.Drawing.Pens.Blue;
            ps.printingItems.Add(pi);
            psList.Add(ps);


            #endregion

            //Receipt Custom Text For Middle
            foreach (POS.Model.Reciept i in receiptList)
            {
                // This is the second pass over the records loaded for setting 1. Entries marked
                // "2" land between the order-details block and the product table.
                if (i.CustomTextSetting.Equals("2"))
                {
                    ps = new PrintingSchema()
                    {
                        isUseFont = true,
                        fontName = "",
                        fontSize = 8,
                        fontStyle = System.Drawing.FontStyle.Bold,
                        fontSizeUnit = System.Drawing.GraphicsUnit.Point,
                        itemSA = System.Drawing.StringAlignment.Center,
                        itemLA = System.Drawing.StringAlignment.Far
                    };
                    ps.printingItems = new List<PrintingItems>();
                    pi = new PrintingItems();
                    pi.itemDataType = "txt";
                    pi.itemData = i.CustomText;
                    pi.itemXPosition = 0;
                    pi.itemWidth = 283;
                    ps.printingItems.Add(pi);
                    psList.Add(ps);
                }

            }

            #region Products List
            // Header of the product table. Its column offsets 0, 119, 164 and 219, with widths
            // 119, 45, 55 and 64, match the product rows below exactly. Changing one set without
            // the other would misalign the columns.
            ps = new PrintingSchema()
            {
                isUseFont = true,
                fontName = "",
                fontSize = 8,
                fontStyle = System.Drawing.FontStyle.Bold,
                fontSizeUnit = System.Drawing.GraphicsUnit.Point,
                itemSA = System.Drawing.StringAlignment.Near,
                itemLA = System.Drawing.StringAlignment.Center
            };
            ps.printingItems = new List<PrintingItems>();

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            pi.itemData = "Product Name";
            pi.itemWidth = 119;
            pi.itemBorder = System.Drawing.Pens.Blue;
            ps.printingItems.Add(pi);

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            pi.itemData = "Qty";
            pi.itemWidth = 45;
            pi.itemXPosition = 119;
            pi.itemBorder = System.Drawing.Pens.Blue;
            ps.printingItems.Add(pi);

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            pi.itemData = "Price";
            pi.itemWidth = 55;
            pi.itemXPosition = 164;
            pi.itemBorder = System.Drawing.Pens.Blue;
            ps.printingItems.Add(pi);

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            pi.itemData = "Sub Total";
            pi.itemWidth = 64;
            pi.itemXPosition = 219;
            pi.itemBorder = System.Drawing.Pens.Blue;
            ps.printingItems.Add(pi);
            psList.Add(ps);


            // Two tax tallies. CombinedProductsTaxAmount sums the tax of items whose price
            // excludes tax, and that tax is also added to totalPrice. IsTaxIncProductTax sums tax
            // already inside the price and is used only for the tax cell's text.
            double CombinedProductsTaxAmount = 0;
            double IsTaxIncProductTax = 0;
            foreach (Model.PosSaleOrderProducts i in pOSSaleOrder.ProductsList)
            {

                // One row per product, in a regular size-9 font; the product list is walked in its
                // stored order.
                ps = new PrintingSchema()
                {
                    isUseFont = true,
                    fontName = "",
                    fontSize = 9,
                    fontStyle = System.Drawing.FontStyle.Regular,
                    fontSizeUnit = System.Drawing.GraphicsUnit.Point,
                    itemSA = System.Drawing.StringAlignment.Near,
                    itemLA = System.Drawing.StringAlignment.Near
                };
                ps.printingItems = new List<PrintingItems>();

                pi = new PrintingItems();
                pi.itemDataType = "txt";
                // A non-empty SaleNote goes on a second line in parentheses under the product
                // name. SaleNote must not be null, because its Length is read directly.
                pi.itemData = i.SaleNote.Length > 0 ?  i.ProductName + "\n(" + i.SaleNote + ")" :  i.ProductName ;
                pi.itemWidth = 119;
                pi.itemInnerWidth = 109;
                pi.itemBorder = System.Drawing.Pens.Blue;
                ps.printingItems.Add(pi);

                pi = new PrintingItems();
                pi.itemDataType = "txt";
                pi.itemData = i.Quantity.ToString();
                pi.itemWidth = 45;
                pi.itemXPosition = 119;
                pi.itemBorder = System.Drawing.Pens.Blue;
                ps.printingItems.Add(pi);

                pi = new PrintingItems();
                pi.itemDataType = "txt";
                pi.itemData =   i.PricePerUnit.ToString();
                pi.itemWidth = 55;
                pi.itemXPosition = 164;
                pi.itemBorder = System.Drawing.Pens.Blue;
                ps.printingItems.Add(pi);

                pi = new PrintingItems();
                pi.itemDataType = "txt";
                // The line subtotal is rounded to 2 decimals for display only, while totalPrice
                // receives the unrounded product. For example, 3 × 0.333 shows as 1, but 0.999 is
                // added to the total.
                pi.itemData =       Math.Round( ((i.Quantity * i.PricePerUnit)),2)  .ToString();
                pi.itemWidth = 64;
                pi.itemXPosition = 219;
                pi.itemBorder = System.Drawing.Pens.Blue;
                ps.printingItems.Add(pi);
                psList.Add(ps);

                // totalPrice is a member, not a local. This loop only adds to it, and the
                // subtotal, discount, total and change rows all read it afterwards. For example, 2
                // × 50 with a tax of 15 not included adds 100 and then 15, giving 115. The same
                // item with tax included adds only 100, and the 15 goes to IsTaxIncProductTax.
                totalPrice += (i.Quantity * i.PricePerUnit);

                if(i.isTaxIncludedInPrice == false)
                {
                    CombinedProductsTaxAmount += i.TaxAmount;
                    totalPrice += i.TaxAmount;
                }
                else
                {
                    IsTaxIncProductTax += i.TaxAmount;
                }
            }

            //Receipt Custom Text For Middle
            foreach (POS.Model.Reciept i in new Model.RecieptM().AllRecords(true, 2))
            {
                if (i.CustomTextSetting.Equals("1"))
                {
                    ps = new PrintingSchema()
                    {
                        isUseFont = true,
                        fontName = "",
                        fontSize = 8,
                        fontStyle = System.Drawing.FontStyle.Bold,
                        fontSizeUnit = System.Drawing.GraphicsUnit.Point,
                        itemSA = System.Drawing.StringAlignment.Near,
                        itemLA = System.Drawing.StringAlignment.Near,
                        itemYTopPadding = 5
                    };
                    ps.printingItems = new List<PrintingItems>();
                    pi = new PrintingItems();
                    pi.itemDataType = "txt";
                    pi.itemData = i.CustomText;
                    pi.itemWidth = 283;
                    pi.itemBorder = System.Drawing.Pens.White;
                    ps.printingItems.Add(pi);
                    psList.Add(ps);
                }

            }


            // The totals row has three cells, 110 + 77 + 96 = 283 wide. Each cell shows a label, a
            // newline, then an amount.
            ps = new POS.PrintingSvc.PrintingSchema()
            {
                isUseFont = true,
                fontName = "",
                fontSize = 8,
                fontStyle = System.Drawing.FontStyle.Bold,
                fontSizeUnit = System.Drawing.GraphicsUnit.Point,
                itemSA = System.Drawing.StringAlignment.Near,
                itemLA = System.Drawing.StringAlignment.Near,
                itemYTopPadding = 3
            };
            ps.printingItems = new List<PrintingItems>();

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            // The subtotal is totalPrice rounded to 2 decimals. It already includes the tax of
            // items whose price excludes tax.
            pi.itemData = "Subtotal Amount \n " + Math.Round( totalPrice,2).ToString();
            pi.itemWidth = 110;
            pi.itemBorder = System.Drawing.Pens.Blue;
            ps.printingItems.Add(pi);

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            // The tax cell shows a single figure: the excluded-tax sum when it is positive,
            // otherwise the included-tax sum. For example, 15 excluded and 5 included shows 15,
            // while 0 excluded and 5 included shows 5. The percentage printed is the order's
            // TaxPercentage, not a value worked out from these amounts.
            pi.itemData = "Tax " + pOSSaleOrder.TaxPercentage.ToString() + "% \n " + ( ( CombinedProductsTaxAmount > 0)  ? Math.Round( CombinedProductsTaxAmount, 2  ) : Math.Round(IsTaxIncProductTax, 2 )).ToString();
            pi.itemWidth = 77;
            pi.itemXPosition = 110;
            pi.itemBorder = System.Drawing.Pens.Blue;
            ps.printingItems.Add(pi);

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            // The discount amount is Discount percent of totalPrice, which already includes the
            // excluded tax. For example, a Discount of 10 on a totalPrice of 115 shows "(-11.5)".
            pi.itemData = "Discount " + pOSSaleOrder.Discount.ToString() + "%  \n(-" + Math.Round( ((pOSSaleOrder.Discount / 100) * totalPrice ),2  ).ToString() + ")";
            pi.itemWidth = 96;
            pi.itemXPosition = 187;
            pi.itemBorder = System.Drawing.Pens.Blue;
            ps.printingItems.Add(pi);
            psList.Add(ps);

            // The total subtracts that same discount from totalPrice and rounds to 2 decimals, so
            // 115 − 11.5 = 103.5. The change row below compares the customer's payment against
            // this rounded value.
            double totalOrderAmount = Math.Round( ( totalPrice - ( (pOSSaleOrder.Discount / 100) * totalPrice) ),2);
            ps = new PrintingSchema()
            {
                isUseFont = true,
                fontName = "",
                fontSize = 9,
                fontStyle = System.Drawing.FontStyle.Bold,
                fontSizeUnit = System.Drawing.GraphicsUnit.Point,
                itemSA = System.Drawing.StringAlignment.Near,
                itemLA = System.Drawing.StringAlignment.Near,
                itemYTopPadding = 2,
                itemYBottomPadding=1
            };
            ps.printingItems = new List<PrintingItems>();

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            // The Total Amount cell is 150 wide rather than full width, with a white border, and
            // is the only cell in its row.
            pi.itemData = "Total Amount : " + (  totalOrderAmount ).ToString();
            pi.itemWidth = 150;
            pi.itemBorder = System.Drawing.Pens.White;
            ps.printingItems.Add(pi);
            psList.Add(ps);
            #endregion

            //Customer Notes
            if (!string.IsNullOrEmpty(pOSSaleOrder.SaleOrderComments) && pOSSaleOrder.SaleOrderComments.Length > 0)
            {
                ps = new PrintingSchema()
                {
                    itemYTopPadding = 2,
                    itemYBottomPadding = 2
                };
                ps.printingItems = new List<PrintingItems>();
                pi = new PrintingItems();
                pi.itemDataType = "line";
                pi.itemWidth = 283;
                pi.itemBorder = System.Drawing.Pens.Blue;
                ps.printingItems.Add(pi);
                psList.Add(ps);

    

                ps = new PrintingSchema()
                {
                    isUseFont = true,
                    fontName = "",
                    fontSize = 10,
                    fontStyle = System.Drawing.FontStyle.Bold,
                    fontSizeUnit = System.Drawing.GraphicsUnit.Point,
                    itemSA = System.Drawing.StringAlignment.Near,
                    itemLA = System.Drawing.StringAlignment.Near,
                    itemYTopPadding = 1,
                    itemYBottomPadding = 1
                };
                ps.printingItems = new List<PrintingItems>();
                pi = new PrintingItems();
                pi.itemDataType = "txt";
                pi.itemData = " Customer Notes : " + pOSSaleOrder.SaleOrderComments;
                pi.itemWidth = 283;
                pi.itemBorder = System.Drawing.Pens.White;
                ps.printingItems.Add(pi);
                psList.Add(ps);
            }
            else if (!string.IsNullOrEmpty(pOSSaleOrder.SaleOrderComments) && pOSSaleOrder.SaleOrderComments.Length > 0)
            {
                ps = new PrintingSchema()
                {
                    itemYTopPadding = 2,
                    itemYBottomPadding = 2
                };
                ps.printingItems = new List<PrintingItems>();
                pi = new PrintingItems();
                pi.itemDataType = "line";
                pi.itemWidth = 283;
                pi.itemBorder = System.Drawing.Pens.Blue;
                ps.printingItems.Add(pi);
                psList.Add(ps);


                ps = new PrintingSchema()
                {
                    isUseFont = true,
                    fontName = "",
                    fontSize = 10,
                    fontStyle = System.Drawing.FontStyle.Bold,
                    fontSizeUnit = System.Drawing.GraphicsUnit.Point,
                    itemSA = System.Drawing.StringAlignment.Near,
                    itemLA = System.Drawing.StringAlignment.Near,
                    itemYTopPadding = 1,
                    itemYBottomPadding = 1
                };
                ps.printingItems = new List<PrintingItems>();
                pi = new PrintingItems();
                pi.itemDataType = "txt";
                pi.itemData = " Customer Notes (Sale): " + pOSSaleOrder.SaleOrderComments;
                pi.itemWidth = 283;
                pi.itemBorder = System.Drawing.Pens.White;
                ps.printingItems.Add(pi);
                psList.Add(ps);
            }
            // The refund comment is checked separately from the sale comment, so both blocks can
            // appear, each with its own divider.
            if (!string.IsNullOrEmpty(pOSSaleOrder.RefundOrderComments) && pOSSaleOrder.RefundOrderComments.Length > 0)
            {
                ps = new PrintingSchema()
                {
                    itemYTopPadding = 2,
                    itemYBottomPadding = 2
                };
                ps.printingItems = new List<PrintingItems>();
                pi = new PrintingItems();
                pi.itemDataType = "line";
                pi.itemWidth = 283;
                pi.itemBorder = System.Drawing.Pens.Blue;
                ps.printingItems.Add(pi);
                psList.Add(ps);


                ps = new PrintingSchema()
                {
                    isUseFont = true,
                    fontName = "",
                    fontSize = 10,
                    fontStyle = System.Drawing.FontStyle.Bold,
                    fontSizeUnit = System.Drawing.GraphicsUnit.Point,
                    itemSA = System.Drawing.StringAlignment.Near,
                    itemLA = System.Drawing.StringAlignment.Near,
                    itemYTopPadding = 1,
                    itemYBottomPadding = 1
                };
                ps.printingItems = new List<PrintingItems>();
                pi = new PrintingItems();
                pi.itemDataType = "txt";
                pi.itemData = " Customer Notes (Refund): " + pOSSaleOrder.RefundOrderComments;
                pi.itemWidth = 283;
                pi.itemBorder = System.Drawing.Pens.White;
                ps.printingItems.Add(pi);
                psList.Add(ps);
            }

            #region Fill End of invoice
            // This divider is always added and opens the closing section with the QR code,
            // payments and footer.
            ps = new PrintingSchema()
            {
                itemYTopPadding = 2,
                itemYBottomPadding = 2
            };
            ps.printingItems = new List<PrintingItems>();
            pi = new PrintingItems();
            pi.itemDataType = "line";
            pi.itemWidth = 283;
            pi.itemBorder = System.Drawing.Pens.Blue;
            ps.printingItems.Add(pi);
            psList.Add(ps);

            // printQRCODE records whether any QR row was added. Every row after the QR rows reads
            // it to choose its offset, width, padding and alignment.
            bool printQRCODE = false;
            // For the sale reference, the Fbr value is used when it is non-empty and not "0".
            // Otherwise the Pra value is tried with the same test, so at most one sale QR is
            // added.
            if (!string.IsNullOrEmpty(pOSSaleOrder.FbrSaleRefNum) && pOSSaleOrder.FbrSaleRefNum.Equals("0") == false)
            {
                printQRCODE = true;
                // QRCoder encodes the reference at error-correction level Q and draws it at 5
                // pixels per module, black on white, without a quiet zone. The resulting image is
                // placed in a fixed 96 by 96 cell.
                QRCode qrCode = new QRCoder.QRCode(new QRCoder.QRCodeGenerator().CreateQrCode(pOSSaleOrder.FbrSaleRefNum, QRCodeGenerator.ECCLevel.Q));

                System.Drawing.Image img = qrCode.GetGraphic(5, "#000000", "#ffffff", false);

                ps = new PrintingSchema()
                {
                    itemYTopPadding = 1,
                    itemYBottomPadding = 1
                };
                ps.printingItems = new List<PrintingItems>();
                pi = new PrintingItems();
                pi.itemDataType = "img";
                pi.itemData = img;
                pi.itemWidth = 96;
                pi.itemHeight = 96;
                ps.printingItems.Add(pi);
                psList.Add(ps);
            }
            else if(!string.IsNullOrEmpty(pOSSaleOrder.PraSaleRefNum) && pOSSaleOrder.PraSaleRefNum.Equals("0")   == false)
            {
                printQRCODE = true;
                QRCode qrCode = new QRCoder.QRCode(new QRCoder.QRCodeGenerator().CreateQrCode( pOSSaleOrder.PraSaleRefNum, QRCodeGenerator.ECCLevel.Q));

                System.Drawing.Image img = qrCode.GetGraphic(5, "#000000", "#ffffff", false);

                ps = new PrintingSchema()
                {
                    itemYTopPadding = 1,
                    itemYBottomPadding = 1
                };
                ps.printingItems = new List<PrintingItems>();
                pi = new PrintingItems();
                pi.itemDataType = "img";
                pi.itemData = img;
                pi.itemWidth = 96;
                pi.itemHeight = 96;
                ps.printingItems.Add(pi);
                psList.Add(ps);
            }

            // The refund reference is checked on its own with a different test: the value must be
            // longer than one character, rather than differ from "0". A sale QR and a refund QR
            // can therefore both be added, one row after the other.
            if (!string.IsNullOrEmpty(pOSSaleOrder.FbrRefundRefNum )
                && pOSSaleOrder.FbrRefundRefNum.Length > 1)
            {
                printQRCODE = true;
                QRCode qrCode = new QRCoder.QRCode(new QRCoder.QRCodeGenerator().CreateQrCode(pOSSaleOrder.FbrRefundRefNum, QRCodeGenerator.ECCLevel.Q));

                System.Drawing.Image img = qrCode.GetGraphic(5, "#000000", "#ffffff", false);

                ps = new PrintingSchema()
                {
                    itemYTopPadding = 1,
                    itemYBottomPadding = 1
                };
                ps.printingItems = new List<PrintingItems>();
                pi = new PrintingItems();
                pi.itemDataType = "img";
                pi.itemData = img;
                pi.itemWidth = 96;
                pi.itemHeight = 96;
                ps.printingItems.Add(pi);
                psList.Add(ps);
            }
            else if (!string.IsNullOrEmpty(pOSSaleOrder.PraRefundRefNum)
                && pOSSaleOrder.PraRefundRefNum.Length > 1)
            {
                printQRCODE = true;
                QRCode qrCode = new QRCoder.QRCode(new QRCoder.QRCodeGenerator().CreateQrCode(pOSSaleOrder.PraRefundRefNum, QRCodeGenerator.ECCLevel.Q));

                System.Drawing.Image img = qrCode.GetGraphic(5, "#000000", "#ffffff", false);

                ps = new PrintingSchema()
                {
                    itemYTopPadding = 1,
                    itemYBottomPadding = 1
                };
                ps.printingItems = new List<PrintingItems>();
                pi = new PrintingItems();
                pi.itemDataType = "img";
                pi.itemData = img;
                pi.itemWidth = 96;
                pi.itemHeight = 96;
                ps.printingItems.Add(pi);
                psList.Add(ps);
            }
            // When a QR row was added, this row gets a top padding of −100 and its cell sits at x
            // 100, 183 wide (100 + 183 = 283), to the right of the 96-wide QR column. Without a
            // QR, the cell is full width at x 0 with padding 1.
            ps = new PrintingSchema()
            {
                isUseFont = true,
                fontName = "",
                fontSize = 9,
                fontStyle = System.Drawing.FontStyle.Bold,
                fontSizeUnit = System.Drawing.GraphicsUnit.Point,
                itemSA = System.Drawing.StringAlignment.Near,
                itemLA = System.Drawing.StringAlignment.Near,
                itemYTopPadding = (printQRCODE ?  -100 : 1  ),
                itemYBottomPadding = 1
            };
            ps.printingItems = new List<PrintingItems>();

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            // Customer Paid is the sum of the amounts given through the first and second payment
            // methods.
            pi.itemData = "Customer Paid : " + (pOSSaleOrder.AmountGivenByCustomerViaFirstPM + pOSSaleOrder.AmountGivenByCustomerViaSecondPM).ToString();
            // In both layouts the inner width is 13 less than the cell width: 170 of 183, or 270
            // of 283. The closing rows below repeat this pair.
            pi.itemWidth = printQRCODE ? 183 : 283; pi.itemInnerWidth = printQRCODE ? 170 : 270;
            pi.itemXPosition = printQRCODE ? 100 : 0;
            pi.itemBorder = System.Drawing.Pens.White;
            ps.printingItems.Add(pi);
            psList.Add(ps);


            ps = new PrintingSchema()
            {
                itemYTopPadding = 2,
                itemYBottomPadding = 2
            };
            ps.printingItems = new List<PrintingItems>();
            pi = new PrintingItems();
            pi.itemDataType = "line";
            pi.itemWidth = 283;
            // The closing dividers take the same x offset as the text rows, so with a QR they
            // start at 100, beside the image.
            pi.itemXPosition = printQRCODE ? 100 : 0;
            pi.itemBorder = System.Drawing.Pens.Blue;
            ps.printingItems.Add(pi);
            psList.Add(ps);


            // The change row and its divider appear only when the amount paid differs from
            // totalOrderAmount. The difference is printed after a "-" sign, so paying 110 against
            // a total of 103.5 prints "-6.5". With a QR, a newline separates the label from the
            // amount; otherwise " : " does.
            if (((pOSSaleOrder.AmountGivenByCustomerViaFirstPM + pOSSaleOrder.AmountGivenByCustomerViaSecondPM) - totalOrderAmount) != 0 )
            {
                ps = new PrintingSchema()
                {
                    isUseFont = true,
                    fontName = "",
                    fontSize = 9,
                    fontStyle = System.Drawing.FontStyle.Bold,
                    fontSizeUnit = System.Drawing.GraphicsUnit.Point,
                    itemSA = System.Drawing.StringAlignment.Near,
                    itemLA = System.Drawing.StringAlignment.Near,
                    itemYTopPadding = 1,
                    itemYBottomPadding = 1
                };
                ps.printingItems = new List<PrintingItems>();

                pi = new PrintingItems();
                pi.itemDataType = "txt";
                pi.itemData = "Change Paid To Customer " + (printQRCODE ? " \n " : " : ") + "-" + (
                        (pOSSaleOrder.AmountGivenByCustomerViaFirstPM 
                        + pOSSaleOrder.AmountGivenByCustomerViaSecondPM) - 
                        totalOrderAmount
                    ).ToString();
                pi.itemWidth = printQRCODE ? 183 : 283; pi.itemInnerWidth = printQRCODE ? 170 : 270;
                pi.itemXPosition = printQRCODE ? 100 : 0;
                pi.itemBorder = System.Drawing.Pens.White;
                ps.printingItems.Add(pi);
                psList.Add(ps);


                ps = new PrintingSchema()
                {
                    itemYTopPadding = 2,
                    itemYBottomPadding = 2
                };
                ps.printingItems = new List<PrintingItems>();
                pi = new PrintingItems();
                pi.itemDataType = "line";
                pi.itemWidth = 283;
                pi.itemXPosition = printQRCODE ? 100 : 0;
                pi.itemBorder = System.Drawing.Pens.Blue;
                ps.printingItems.Add(pi);
                psList.Add(ps);
            }

            // The thank-you row uses the premise FullName. It is near-aligned beside a QR and
            // centred when there is none.
            ps = new PrintingSchema()
            {
                isUseFont = true,
                fontName = "",
                fontSize = 7,
                fontStyle = System.Drawing.FontStyle.Bold,
                fontSizeUnit = System.Drawing.GraphicsUnit.Point,
                itemSA = (printQRCODE ? System.Drawing.StringAlignment.Near : System.Drawing.StringAlignment.Center),
                itemLA = System.Drawing.StringAlignment.Near,
                itemYTopPadding = 1,
                itemYBottomPadding = 1
            };
            ps.printingItems = new List<PrintingItems>();

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            pi.itemData = "Thank you For Visiting " + premise.FullName ;
            pi.itemWidth = printQRCODE ? 183 : 283; pi.itemInnerWidth = printQRCODE ? 170 : 270;
            pi.itemXPosition = printQRCODE ? 100 : 0;
            pi.itemBorder = System.Drawing.Pens.White;
            ps.printingItems.Add(pi);
            psList.Add(ps);
            //Receipt Custom Text For ButtomT
            foreach (POS.Model.Reciept i in new Model.RecieptM().AllRecords(true, 2))
            {
                if (i.CustomTextSetting.Equals("2"))
                {
                    ps = new PrintingSchema()
                    {
                        isUseFont = true,
                        fontName = "",
                        fontSize = 8,
                        fontStyle = System.Drawing.FontStyle.Bold,
                        fontSizeUnit = System.Drawing.GraphicsUnit.Point,
                        itemSA = System.Drawing.StringAlignment.Near,
                        itemLA = System.Drawing.StringAlignment.Near,
                        itemYTopPadding= 1,
                        itemYBottomPadding = 1
                    };
                    ps.printingItems = new List<PrintingItems>();
                    pi = new PrintingItems();
                    pi.itemDataType = "txt";
                    pi.itemData = i.CustomText;
                    pi.itemWidth = printQRCODE ? 183 : 283; pi.itemInnerWidth = printQRCODE ? 170 : 270;
                    pi.itemXPosition = printQRCODE ? 100 : 0;
                    pi.itemBorder = System.Drawing.Pens.White;
                    ps.printingItems.Add(pi);
                    psList.Add(ps);
                }

            }

            ps = new PrintingSchema()
            {
                isUseFont = true,
                fontName = "",
                fontSize = 8,
                fontStyle = System.Drawing.FontStyle.Bold,
                fontSizeUnit = System.Drawing.GraphicsUnit.Point,
                itemSA = (printQRCODE ? System.Drawing.StringAlignment.Near : System.Drawing.StringAlignment.Center),
                itemLA = System.Drawing.StringAlignment.Near,
                itemYTopPadding = 1,
                itemYBottomPadding = 1
            };
            ps.printingItems = new List<PrintingItems>();

            pi = new PrintingItems();
            pi.itemDataType = "txt";
            // A fixed footer line is the last row. It uses the same QR-dependent offset, width and
            // alignment as the thank-you row.
            pi.itemData = " Example POS (0000-000-0000000)" ;
            pi.itemWidth = printQRCODE ? 183 : 283; pi.itemInnerWidth = printQRCODE ? 170 : 270;
            pi.itemXPosition = printQRCODE ? 100 : 0;
            pi.itemBorder = System.Drawing.Pens.White;
            ps.printingItems.Add(pi);
            psList.Add(ps);

            #endregion
            // The finished rows are published to the instance's psList member. Nothing is printed
            // in this method.
            this.psList = psList;
        }
    }
}
