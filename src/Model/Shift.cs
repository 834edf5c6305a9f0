/*
 * Carries one shift between ShiftsM and its callers. After a read, _Status holds display text, but
 * Insert and Update store it as given. ShiftsM never writes IsSelected.
 */
namespace POS.Model
{
    public class Shift
    {
        public string ID { get; set; }
        public bool IsSelected { get; set; }
        public string PremisesId { get; set; }
        public string PremisesName { get; set; }
        public string FullName { get; set; }
        public string StartTime { get; set; }
        public string StartTimePrd { get; set; }
        public string EndTime { get; set; }
        public string EndTimePrd { get; set; }
        public string DateOptions { get; set; }
        
        public string _Status { get; set; }
        public string _Date { get; set; }
        public string _Time { get; set; }
        public string _Year { get; set; }
    }
}
