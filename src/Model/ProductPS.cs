/*
 * Holds one product line with quantity, unit price, total, vendor and premises ids, and a received
 * flag; TotalPrice is stored as given rather than computed.
 */
namespace POS.Model
{
    public class ProductPS
    {
        public bool IsSelected { get; set; }
        public string ID { get; set; }
        public string ProductId { get; set; }
        public string ProductName { get; set; }
        public double Quantity { get; set; }
        public double PricePerUnit { get; set; }
        public double TotalPrice { get; set; }
        public string VendorId { get; set; }
        public string PremisesId { get; set; }
        public bool isReceived { get; set; }
    }
}
