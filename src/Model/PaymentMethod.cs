/*
 * Holds one payment method's values for display: text id, name, status and date fields, with
 * SplitFrom and SplitWith integers each paired with a name string, the FBRnPRA type as both number
 * and name, and an amount.
 */
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Data.OleDb;


namespace POS.Model
{
    public class PaymentMethod
    {
        public string ID { get; set; } = null;
        public bool IsSelected { get; set; } = false;
        public string FullName { get; set; } = null;
        public int SplitFrom { get; set; } = 0;
        public string SplitFromName { get; set; } = null;
        public int SplitWith { get; set; } = 0;
        public string SplitWithName { get; set; } = null;
        public string DefaultMethod { get; set; } = null;
        public string DefaultCashInHandPaymentMethod { get; set; } = null;
        public string PaymentMethodTypeNameForFBRnPRA { get; set; } = null;
        public int PaymentMethodTypeForFBRnPRA { get; set; } = 0;
        public string _Status { get; set; } = null;
        /// <summary>
        /// The amount starts at 0.00 and the other numbers at 0, while text fields start null until
        /// they are set.
        /// </summary>
        public double AmountValue { get; set; } = 0.00;
        public string _Date { get; set; } = null;
        public string _Time { get; set; } = null;
        public string _Year { get; set; } = null;

    }
}
