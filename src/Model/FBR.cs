/*
 * Holds one FBR setting row for binding: BaseAddress and SubOfBaseAddress, a numeric POSID, and
 * AskBeforeSubmit as text, with status, date, time and year kept as strings.
 */
using System;

namespace POS.Model
{
    public class FBR
    {
        public String ID { get; set; }
        public Boolean IsSelected { get; set; }
        public String FullName { get; set; }
        public String BaseAddress { get; set; }
        public String SubOfBaseAddress { get; set; }
        public long POSID { get; set; }
        public String AskBeforeSubmit { get; set; }
        public String _Status { get; set; }
        public String _Date { get; set; }
        public String _Time { get; set; }
        public String _Year { get; set; }

    }
}
