/*
 * Holds one product's purchase and sell prices, with a row id, a selection flag and the
 * isDefaultInDynamicSelection text.
 */
namespace POS.Model {
	public class PriceVariance {
		public int ID { get; set; }
		public bool IsSelected { get; set; }
		public string ProdId { get; set; }
		public string FullName { get; set; }
		public double PurchasePrice { get; set; }
		public double SellPrice { get; set; }
		public string isDefaultInDynamicSelection { get; set; }
	}
}
