/*
 * Holds a selectable label with an integer ID and a name.
 */
namespace POS.Model
{
    public class TaxLabel
    {
        public int Id { get; set; }
        public string LabelName { get; set; }
        public bool IsSelected { get; set; }
    }
}
