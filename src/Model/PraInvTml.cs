/*
 * Carries one invoice for PRA submission. SubmitInvoice serializes the whole object with
 * JavaScriptSerializer, so each public property name becomes a JSON key, and renaming one changes
 * what is sent. Items is serialized as a nested array of ITFPraInvTml objects.
 */
using System;
using System.Collections.Generic;

namespace POS.Model {
	public class PraInvTml {
		public string InvoiceNumber { get; set; }
		public long POSID { get; set; }
		public string USIN { get; set; }
		public string DateTime { get; set; }
		public string BuyerPNTN { get; set; }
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
		public List<ITFPraInvTml> Items { get; set; }
	}
}
