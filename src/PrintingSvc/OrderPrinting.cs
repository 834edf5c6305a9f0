/*
 * Prints a sale order as a receipt by storing the order and its settings in fields, running one
 * item-population routine chosen by paper size and a kitchen flag, and then sending a
 * PrintDocument whose pages come from CreateReportWithMorePages. PrintReceipt sets every field
 * those routines read, so it must run before they do.
 */
using POS.Model;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows;

namespace POS.PrintingSvc
{
    public partial class OrderPrinting        
    {
        public POSSaleOrder pOSSaleOrder { get; set; }  

        public double totalPrice { get; set; }

        private List<ClcltdTaxes> t_list { get; set; }

        public List<PrintingSchema> psList { get; set; }

        public int reportHeight { get; set; }

        private string invoiceHeaderType { get; set; }

        private int receiptSize { get; set; }

        /// <summary>
        /// To Print Receipt
        /// </summary>
        public void PrintReceipt(POSSaleOrder _pOSSaleOrder, string printerOpt,string paperSize,string printerName,string invoiceHeaderType,bool cookableProducts)
        {
            pOSSaleOrder = _pOSSaleOrder;
            this.invoiceHeaderType = invoiceHeaderType;
            // A paperSize of exactly "80" gives 283; "50", any other value or a different case
            // gives 188.
            receiptSize = paperSize.Equals("80") ? 283 : 188;

            // A new empty list on each call keeps taxes from an earlier receipt from carrying
            // over.
            t_list = new List<ClcltdTaxes>();

            if (cookableProducts)
            {
                if (paperSize.Equals("80"))
                {
                    PopulateItemsForKitchen80MM();
                }
                else if (paperSize.Equals("50"))
                {
                    PopulateItemsForKitchen50MM();
                }
                else
                {
                    PopulateItemsForKitchen50MM();
                }
            }
            else
            {
                if (paperSize.Equals("80"))
                {
                    PopulateItemsFor80MMToBePrinted();
                }
                else if (paperSize.Equals("50"))
                {
                    PopulateItemsFor50MMToBePrinted();
                }
                else
                {
                    PopulateItemsFor50MMToBePrinted();
                }
            }


            using (PrintDocument PD = new PrintDocument())
            {
                // The height is read before any printer name is assigned, so it comes from the
                // settings the document started with.
                reportHeight = PD.PrinterSettings.DefaultPageSettings.PaperSize.Height;
                // Only the exact string "False" selects the named printer; any other value keeps
                // the default one.
                if (printerOpt.Equals("False"))
                {
                    PD.PrinterSettings.PrinterName = printerName;
                }
               
                PD.PrintPage += CreateReportWithMorePages;
                PD.Print();
            }
        }
    }
}
