/*
 * Plain data holders for an order: VMSOrderModel carries issue time, cashier, payment type,
 * invoice and reference document fields, options, a hash and a list of line items. No member
 * computes anything; values are only stored and read back.
 */
using System;
using System.Collections.Generic;

namespace POS.Model
{
    public class VMSOrderModel
    {
        // Step Two parameters
        public String DateAndTimeOfIssue { get; set; }
        public String Cashier { get; set; }
        public String BD { get; set; }
        public String BuyerCostCenterId { get; set; }
        public String IT { get; set; }
        public String TT { get; set; }
        public String PaymentType { get; set; }
        public String InvoiceNumber { get; set; }
        public String ReferentDocumentNumber { get; set; }
        public String ReferentDocumentDateAndTime { get; set; }
        public String PAC { get; set; }
        public VMSOptions Options { get; set; }
        /// <summary>
        /// Each VMSProductList is one line item. Its TotalAmount is stored as given, not derived
        /// from Quantity and UnitPrice. Items, Options and Labels stay null until assigned.
        /// </summary>
        public List<VMSProductList> Items { get; set; }
        public String Hash { get; set; }
    }

    public class VMSProductList
    {
        public String Name { get; set; }
        public Double Quantity { get; set; }
        public Double UnitPrice { get; set; }
        public String[] Labels { get; set; }
        public Double TotalAmount { get; set; }
    }
}
