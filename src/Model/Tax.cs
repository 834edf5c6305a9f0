/*
 * Holds one tax row as strings for display; the paged listing adds a trailing "%" to Percentage
 * and shows the default flag as Yes or No.
 */
namespace POS.Model
{
    public class Tax
    {
        public string ID { get; set; }
        public bool IsSelected { get; set; }
        public string FullName { get; set; }
        public string Label { get; set; }
        public string Percentage { get; set; }
        public string isDefaultInDynamicSelection { get; set; }
        /// <summary>
        /// Holds text, not the stored code: a stored 1 shows as inactive.
        /// </summary>
        public string _Status { get; set; }
        public string _Date { get; set; }
        public string _Time { get; set; }
        public string _Year { get; set; }
    }
}
