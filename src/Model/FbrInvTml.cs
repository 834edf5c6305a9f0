/*
 * Invoice payload that SubmitInvoice serializes with JavaScriptSerializer, so each property name
 * becomes a JSON key unchanged. Amounts and quantities are doubles, and Items holds the invoice
 * lines as ITFFbrInvTml.
 */
using System;
using System.Collections.Generic;

namespace POS.Model
{
    public class FbrInvTml
    {
        public string InvoiceNumber { get; set; }
        public long POSID { get; set; }
        public string USIN { get; set; }
        /// <summary>
        /// A string, sent exactly as the caller formats it.
        /// </summary>
        public string DateTime { get; set; }
        public string BuyerNTN { get; set; }
        public string BuyerCNIC { get; set; }
        public string BuyerName { get; set; }
        public string BuyerPhoneNumber { get; set; }
        public double TotalBillAmount { get; set; }
        public double TotalQuantity { get; set; }
        public double TotalSaleValue { get; set; }
        public double TotalTaxCharged { get; set; }
        public double Discount { get; set; }
        public double FurtherTax { get; set; }
        public int PaymentMode { get; set; }
        public string RefUSIN { get; set; }
        public int InvoiceType { get; set; }
        public List<ITFFbrInvTml> Items { get; set; }
    }
}
