/*
 * Holds one unit row as display strings; UnitsM turns a stored status of 1 into an inactive label.
 */
namespace POS.Model
{
    public class Unit
    {
        public string ID { get; set; }
        public bool IsSelected { get; set; }
        public string FullName { get; set; }
        public string ShortName { get; set; }
        public string _Status { get; set; }
        public string _Date { get; set; }
        public string _Time { get; set; }
        public string _Year { get; set; }
    }
}
