/*
 * Row object for the GCloud table, filled and saved by GCloudsM. Every field is a string,
 * including POSID. After AllRecords, _Status and AskBeforeSubmit hold display text, and PosKey and
 * GCPassword are left unset.
 */
using FoxLearn.License;
using System.Data.OleDb;
using System.Management;
using System.Windows;

namespace POS.Model
{
    public class GCloud
    {
        public string ID { get; set; }
        public bool IsSelected { get; set; }
        public string FullName { get; set; }
        public string BaseAddress { get; set; }
        public string SubOfBaseAddress { get; set; }
        public string POSID { get; set; }
        public string PosKey { get; set; }
        public string GCUsername { get; set; }
        public string GCPassword { get; set; }
        public string _Status { get; set; }
        public string AskBeforeSubmit { get; set; }
        public string _Date { get; set; }
        public string _Time { get; set; }
        public string _Year { get; set; }

    }
}
