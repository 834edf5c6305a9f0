/*
 * Holds one sale order as a flat record: header fields, payment details across two method slots,
 * tax, customer, table, premises, employee and shift references, integration reference fields, and
 * the order's product lines. ViewReportItemWise reads the payment slots, BalanceOfCustomer,
 * Discount, isSold, OrderType and ProductsList to build its report. No member has logic, so every
 * value is whatever the caller set.
 */
using System.Collections.Generic;

namespace POS.Model
{
    public class POSSaleOrder
    {
        public string ID { get; set; }
        public bool IsSelected { get; set; }
        public string OrderNum { get; set; }
        public int OrderType { get; set; }
        public string OrderTypeName { get; set; }
        /// <summary>
        /// An ID of 0 marks the slot as unused; the report picks its payment branch by which of the
        /// two IDs is positive.
        /// </summary>
        public int FirstPaymentMethodTypeID { get; set; }
        public int SecondPaymentMethodTypeID { get; set; }
        public string
            PrimaryPaymentMethodName { get; set; }
        public string SecondaryPaymentMethodName { get; set; }
        /// <summary>
        /// The report records this amount less BalanceOfCustomer when only the first method is
        /// used.
        /// </summary>
        public double AmountGivenByCustomerViaFirstPM { get; set; }
        public double AmountGivenByCustomerViaSecondPM { get; set; }
        public double
            AmountAfterOrderAdjustment { get; set; }
        /// <summary>
        /// The report subtracts this from the amounts given before it credits them to a payment
        /// method.
        /// </summary>
        public double BalanceOfCustomer { get; set; }
        /// <summary>
        /// The report reads this as a percentage: strictly between 0 and 100 is a discounted order,
        /// and exactly 100 is a free order.
        /// </summary>
        public double Discount { get; set; }

        public string TaxId { get; set; }
        public string TaxFullname { get; set; }
        public double TaxPercentage { get; set; }
        public string CustomerId { get; set; }
        public string CustomerFullName { get; set; }
        public string TableId { get; set; }
        public string TableFullName { get; set; }
        public string CustomerTinNtn { get; set; }
        public string PremisesId { get; set; }
        public string PremisesFullName { get; set; }
        public string EmployeeId { get; set; }
        public string EmployeeFullName { get; set; }
        public string EmployeeTin { get; set; }
        public string ShiftId { get; set; }
        public string ShiftFullName { get; set; }
        /// <summary>
        /// The report sums lines and payments when this is 1, fills rpmList when it is 0, and only
        /// counts other values by order type.
        /// </summary>
        public int isSold { get; set; }
        public string SaleOrderComments { get; set; }
        public string RefundOrderComments { get; set; }
        // VMS Integration Fields.
        public string VmsSaleRefNum { get; set; }
        public string VmsDateAndTime { get; set; }
        public string VmsInvoiceCounter { get; set; }
        public string SalePostedAt { get; set; }
        public string VmsRefundRefNum { get; set; }
        public string VmsRefundDateAndTime { get; set; }
        public string VmsRefundInvoiceCounter { get; set; }
        public string RefundPostedAt { get; set; }
        public string FbrSaleRefNum { get; set; }
        public string FbrSaleDateAndTime { get; set; }
        public string FbrRefundRefNum { get; set; }
        public string FbrRefundDateAndTime { get; set; }
        public string PraSaleRefNum { get; set; }
        public string PraSaleDateAndTime { get; set; }
        public string PraRefundRefNum { get; set; }
        public string PraRefundDateAndTime { get; set; }
        /// <summary>
        /// The report iterates this list for every order with isSold 1, so it must be non-null
        /// there.
        /// </summary>
        public List<PosSaleOrderProducts> ProductsList { get; set; }
        public string _Time { get; set; }
        public string _Date { get; set; }
        public string _Month { get; set; }
        public string _Year { get; set; }
        public string _DateAndTime { get; set; }
    }
}
