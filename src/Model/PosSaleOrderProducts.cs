/*
 * Holds one product line of a sale order: identity, category, quantity, unit price, tax and
 * discount figures, and price-variance data. ViewReportItemWise merges these lines by ProductId
 * and also returns instances of this type as its report rows.
 */
using System.Collections.Generic;

namespace POS.Model
{
    public class PosSaleOrderProducts
    {
        public string ID { get; set; }
        public bool IsSelected { get; set; }
        public string OrderId { get; set; }
        /// <summary>
        /// The report uses this as the merge key and calls Equals on it, so it must be non-null.
        /// </summary>
        public string ProductId { get; set; }
        public string ProductName { get; set; }
        public string ProductCode { get; set; }
        public string CategoryId { get; set; }
        public string CategoryName { get; set; }
        public string TaxId { get; set; }
        public string TaxName { get; set; }
        public double TaxPercentage { get; set; }
        /// <summary>
        /// The report adds this to a line amount only when isTaxIncludedInPrice is false, but
        /// always adds it to taxTotalAmount.
        /// </summary>
        public double TaxAmount { get; set; }
        public double DiscountPercentage { get; set; }
        /// <summary>
        /// The report subtracts this only for lines of orders with isSold 0.
        /// </summary>
        public double DiscountAmount { get; set; }
        public bool isTaxable { get; set; }
        public bool isTaxIncludedInPrice { get; set; }
        public double Quantity { get; set; }
        public double PricePerUnit { get; set; }
        public string TaxLabels { get; set; }
        public double TotalPrice { get; set; }

        public int PriceVarianceId { get; set; }
        public string PriceVarianceName { get; set; }
        public string PriceVarianceBP { get; set; }
        public List<PriceVariance> PriceVariances { get; set; }
        public bool ReturnableProduct { get; set; }

        public string SaleNote { get; set; }
        public string _Time { get; set; }
        public string _Date { get; set; }
        public string _Month { get; set; }
        public string _Year { get; set; }
        public string _DateAndTime { get; set; }
    }
}
