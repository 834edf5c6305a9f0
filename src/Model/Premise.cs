/*
 * Carries one premises record between the screens and PremisesM, which writes it to the Premises
 * table and reads it back from PremisesView. Several settings come in pairs, a bool and a text
 * form. The paged list fills the Yes/No text forms and the linked names. The single-record load
 * fills the bools, the linked ids and the names. So which members hold values depends on which
 * load produced the object.
 */
using System;

namespace POS.Model
{
    // Premise Basic Model
    public class Premise
    {
        #region Basic
        public String ID { get; set; }
        public bool IsSelected { get; set; }
        public String Type { get; set; }
        public String FullName { get; set; }
        public String Address { get; set; }
        /// <summary>
        /// Only the single-record load sets this from the database. The paged list leaves it false
        /// and fills isStaticTaxEnabledText with "Yes" or "No" instead, and the same split holds
        /// for the other bool and Text pairs below.
        /// </summary>
        public bool isStaticTaxEnabled { get; set; }
        public String isStaticTaxEnabledText { get; set; }
        public String TaxId { get; set; }
        public String TaxName { get; set; }
        public bool isTaxIncludedInProdPrice { get; set; }
        public String CurrencyId { get; set; }
        public String CurrencyName { get; set; }
        public bool isVmsDefaultISF { get; set; }
        public String isVmsDefaultISFText { get; set; }
        public String VMSId { get; set; }
        public String VMSName { get; set; }
        public bool isFbrDefaultISF { get; set; }
        public String isFbrDefaultISFText { get; set; }
        public String FBRId { get; set; }
        public String FBRName { get; set; }
        public bool isPraDefaultISF { get; set; }
        public String isPraDefaultISFText { get; set; }
        public bool isCloudEnabled { get; set; }
        public String isCloudEnabledText { get; set; }
        public String CloudId { get; set; }
        public String CloudName { get; set; }
        public String PRAId { get; set; }
        public String PRAName { get; set; }
        #endregion
        #region NEW
        public String NTN { get; set; }
        public String STRN { get; set; }
        public String Website { get; set; }
        public String Phone { get; set; }
        public String City { get; set; }
        public String Province { get; set; }
        public String Code { get; set; }
        public String Country { get; set; }
        public String CpName { get; set; }
        public String CpPhone { get; set; }
        public String CpEmail { get; set; }
        public String CpDesignation { get; set; }
        /// <summary>
        /// PImage is the decoded picture for display. _Image keeps the stored image text that
        /// Insert and Update write to the image column; only the single-record load fills it.
        /// </summary>
        public System.Windows.Media.Imaging.BitmapImage PImage { get; set; }
        public String _Image { get; set; }
        /// <summary>
        /// Loads turn a stored status of "1" into "Inactive / Disable" and any other value into
        /// "Active / Enable". Insert and Update pass this member to the status column as it stands.
        /// </summary>
        public String _Status { get; set; }
        public bool isActivationPremise { get; set; }
        public String _Date { get; set; }
        public String _Time { get; set; }
        public String _Year { get; set; }
        #endregion

    } // Premise

}
