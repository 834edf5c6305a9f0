/*
 * Carries one purchase order between PurchaseOrdersM and its callers: the header fields, vendor
 * and premises ids with their display names, and the order's product lines.
 */
using System.Collections.Generic;

namespace POS.Model
{
    public class PurchaseOrder
    {
        public string ID { get; set; }
        public bool IsSelected { get; set; }
        public string CustomOrderNumber { get; set; }
        public string PoName { get; set; }
        public string VendorId { get; set; }
        public string VendorName { get; set; }
        public string PremisesId { get; set; }
        public string PremisesName { get; set; }
        public List<ProductPS> ProductsList { get; set; }
        /// <summary>
        /// Holds "Yes" or "No" after AllRecords, but the stored column text after
        /// SelectSingleFullDetailRecord.
        /// </summary>
        public string IsPaymentPaidFully { get; set; }
        public string IsReceivedItemsCompletely { get; set; }

        public string _Date { get; set; }
        public string _Time { get; set; }
        public string _Year { get; set; }

        }
    }
