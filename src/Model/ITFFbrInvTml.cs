/*
 * One line of an FbrInvTml invoice's Items list. It is serialized with the invoice, so these
 * property names become JSON keys, with quantities, rates and amounts as doubles.
 */
namespace POS.Model
{
    public class ITFFbrInvTml
    {
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public double Quantity { get; set; }
        public string PCTCode { get; set; }
        public double TaxRate { get; set; }
        public double SaleValue { get; set; }
        public double TotalAmount { get; set; }
        public double TaxCharged { get; set; }
        public double Discount { get; set; }
        public double FurtherTax { get; set; }
        public int InvoiceType { get; set; }
        public string RefUSIN { get; set; }
    }
}
