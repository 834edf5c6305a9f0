/*
 * Invoice line with the same properties and types as ITFFbrInvTml: item code and name, PCT code,
 * quantity, tax rate and amounts as doubles, plus invoice type and a reference USIN.
 */
namespace POS.Model
{
    public class ITFPraInvTml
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
