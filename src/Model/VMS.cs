/*
 * Holds one integration endpoint record. VMSOnlineInvoiceSubmission uses BaseAddress as the client
 * base, SubOfBaseAddress as the relative post path, and InstalledCertificateName to pick the
 * client certificate.
 */
using System.Security.Cryptography.X509Certificates;

namespace POS.Model
{
    public class VMS
    {
        public string ID { get; set; }
        public bool IsSelected { get; set; }
        public string FullName { get; set; }
        public string BaseAddress { get; set; }
        public string SubOfBaseAddress { get; set; }
        public string PAC { get; set; }
        public string InstalledCertificateName { get; set; }
        public string AskBeforeSubmit { get; set; }
        public string _Status { get; set; }
        public string _Date { get; set; }
        public string _Time { get; set; }
        public string _Year { get; set; }
    }
}
