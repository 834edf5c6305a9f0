namespace POS.Model
{
    /// <summary>
    /// A tax and the amount of it calculated over a receipt.
    /// </summary>
    public class ClcltdTaxes
    {
        public int Id { get; set; }
        public double totalAmount { get; set; }
    }
}
