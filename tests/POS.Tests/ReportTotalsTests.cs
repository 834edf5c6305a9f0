/*
 * Tests sale-report totals and the paged printing of report rows, without any UI or database.
 * Order and Row build the fixtures. The item-wise tests call PopulateItemsList and read
 * grossAmountOfParams, taxTotalAmount and pmList. The printing theories run against three printer
 * types. They fill psList and reportHeight through reflection, then invoke the non-public
 * CreateReportWithMorePages handler with a bitmap-backed Graphics standing as the page.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using POS.Model;
using POS.PrintingSvc;
using Xunit;

namespace POS.Tests
{
    /// <summary>
    /// Sale report totals and report page printing, which run without WPF or Jet.
    /// </summary>
    public class ReportTotalsTests
    {
        /// <summary>
        /// Builds one sold order of 2 Tea at 50, with 10 tax added on top of the price, so it is
        /// worth 2 × 50 + 10 = 110. secondMethod sets the second payment method ID. first and
        /// second are the amounts given through each method, and balance is the change handed back.
        /// </summary>
        private static POSSaleOrder Order(int secondMethod, double first, double second, double balance) => new POSSaleOrder
        {
            ID = "1", isSold = 1, OrderType = 1, OrderTypeName = "Dine In",
            FirstPaymentMethodTypeID = 1, PrimaryPaymentMethodName = "Cash", AmountGivenByCustomerViaFirstPM = first,
            SecondPaymentMethodTypeID = secondMethod, SecondaryPaymentMethodName = "Card", AmountGivenByCustomerViaSecondPM = second,
            BalanceOfCustomer = balance,
            ProductsList = new List<PosSaleOrderProducts> { new PosSaleOrderProducts { ProductId = "7", ProductName = "Tea", Quantity = 2, PricePerUnit = 50, TaxAmount = 10, isTaxIncludedInPrice = false } }
        };

        [Fact]
        public void ItemWiseTotalsStartAgainOnEachRun()
        {
            var report = new ViewReportItemWise();
            var orders = new List<POSSaleOrder> { Order(0, 110, 0, 0) };
            report.PopulateItemsList(orders);
            // Two runs over the same list must still give the single-run totals of 110 and 10, not
            // 220 and 20, so totals are reset on each call instead of carried over.
            report.PopulateItemsList(orders);
            Assert.Equal(110, report.grossAmountOfParams);
            Assert.Equal(10, report.taxTotalAmount);
        }

        [Fact]
        public void SplitPaymentChangeIsTakenOffTheSecondMethod()
        {
            // 110 due, 60 paid in cash and 55 by card, 5 handed back.
            var report = new ViewReportItemWise();
            report.PopulateItemsList(new List<POSSaleOrder> { Order(2, 60, 55, 5) });
            // Cash keeps its full 60, while the card's 55 drops by the 5 of change to 50. Entries
            // are looked up by payment method ID.
            Assert.Equal(60, report.pmList.Single(p => p.ID == "1").AmountValue);
            Assert.Equal(50, report.pmList.Single(p => p.ID == "2").AmountValue);
        }

        /// <summary>
        /// Builds a row holding a single text item of the given width, drawn in a 10-point regular
        /// font.
        /// </summary>
        private static PrintingSchema Row(string text, int width) => new PrintingSchema
        {
            isUseFont = true, fontName = "", fontSize = 10, fontStyle = FontStyle.Regular, fontSizeUnit = GraphicsUnit.Point,
            printingItems = new List<PrintingItems> { new PrintingItems { itemDataType = "txt", itemData = text, itemWidth = width } }
        };

        [Theory]
        [InlineData(typeof(OrderPrinting))]
        [InlineData(typeof(ItemWiseReportPrinting))]
        [InlineData(typeof(OrderWiseReportPrinting))]
        public void ARowTallerThanThePageIsPrintedAndPrintingEnds(System.Type printer)
        {
            object target = System.Activator.CreateInstance(printer);
            // Sixty words in a 50-wide item wrap into a block taller than the 100-high report,
            // followed by a short row that fits.
            var rows = new List<PrintingSchema> { Row(string.Concat(Enumerable.Repeat("word ", 60)), 50), Row("ok", 283) };
            printer.GetProperty("psList").SetValue(target, rows);
            printer.GetProperty("reportHeight").SetValue(target, 100);
            var handler = printer.GetMethod("CreateReportWithMorePages", BindingFlags.NonPublic | BindingFlags.Instance);
            using (var bitmap = new Bitmap(300, 300))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                var page = new Rectangle(0, 0, 300, 300);
                PrintPageEventArgs e;
                int pages = 0;
                // Each pass gives the handler a fresh page event, as a print loop would. The cap
                // of three calls stops the test from spinning if the handler keeps asking for more
                // pages.
                do
                {
                    e = new PrintPageEventArgs(graphics, page, page, null);
                    handler.Invoke(target, new object[] { null, e });
                }
                while (e.HasMorePages && ++pages < 3);
                Assert.False(e.HasMorePages);
                // Printed rows are removed from psList, so an empty list shows that both rows, the
                // oversized one included, were printed.
                Assert.Empty(rows);
            }
        }

        [Theory]
        [InlineData(typeof(OrderPrinting))]
        [InlineData(typeof(ItemWiseReportPrinting))]
        [InlineData(typeof(OrderWiseReportPrinting))]
        public void ASectionThatOverflowsKeepsOnlyItsUndrawnItemsForTheNextPage(System.Type printer)
        {
            // Under a text row, the first 50-high image fits on the 100-high page and the second does not.
            var images = new PrintingSchema { printingItems = new List<PrintingItems>
            {
                new PrintingItems { itemDataType = "img", itemData = new Bitmap(10, 10), itemWidth = 10, itemHeight = 50 },
                new PrintingItems { itemDataType = "img", itemData = new Bitmap(10, 10), itemWidth = 10, itemHeight = 50 }
            } };
            // Held before printing changes the list, so the leftover can be compared against this
            // item.
            var second = images.printingItems[1];
            object target = System.Activator.CreateInstance(printer);
            printer.GetProperty("psList").SetValue(target, new List<PrintingSchema> { Row("ok", 283), images });
            printer.GetProperty("reportHeight").SetValue(target, 100);
            using (var bitmap = new Bitmap(300, 300))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                var page = new Rectangle(0, 0, 300, 300);
                var e = new PrintPageEventArgs(graphics, page, page, null);
                printer.GetMethod("CreateReportWithMorePages", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { null, e });
                Assert.True(e.HasMorePages);
                // Only the second image remains: the first, drawn on this page, is removed from
                // the section so it is not drawn again.
                Assert.Equal(new[] { second }, images.printingItems);
            }
        }
    }
}
