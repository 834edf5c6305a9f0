/*
 * Fills a read-only summary card for one premises record with its image, counts of contacts and
 * sales, address, tax and invoice-service settings, and contact person. The caller sets RecordId
 * after construction. The constructor queues the load on the dispatcher instead of running it
 * directly, so the value is read only when the queued work runs. The edit button checks the user's
 * premises edit permission and then opens PremisesWindow for the loaded record.
 */
namespace POS.Views
{
    #region REFERENCES..
    using System;
    using System.Windows;
    using System.Windows.Controls;
    #endregion

    public partial class SinglePremiseRecord : UserControl
    {
        /// <summary>
        /// Must be set before the dispatcher runs the queued load; the same value keys the record
        /// lookup and both count queries.
        /// </summary>
        public int RecordId;
        /// <summary>
        /// Starts as an empty Premise and is replaced by the loaded record, and the edit handler
        /// reads its ID.
        /// </summary>
        private Model.Premise pm = new Model.Premise();

        public SinglePremiseRecord()
        {
            InitializeComponent();
            // BeginInvoke defers the lookup until after the constructor returns, giving the
            // creating code time to assign RecordId.
            this.Dispatcher.BeginInvoke((Action)(() =>
            {
                pm =new Model.PremisesM().SelectSingleRecord(RecordId);
                PremisesImage.ImageSource = pm.PImage;
                // Shows at most the first four characters of the name, so "Main Branch" becomes
                // "Main" and a name of four characters or fewer is shown whole.
                PreFName.Text = pm.FullName.Length > 4 ? pm.FullName.Substring(0, 4) : pm.FullName;
                // Both count queries take the premises ID as a string and show the returned number
                // as text.
                TotalContacts.Text = new Model.ContactsM().GetTotalNumberOfContactsByPremises(RecordId.ToString()).ToString();
                TotalOrders.Text = new Model.SalesM().GetTotalNumberOfRecordsByPremises(RecordId.ToString()).ToString();
                Fullname.Text = pm.FullName;
                // Each value is also set as its tooltip so the full text can be read on hover.
                Fullname.ToolTip = pm.FullName;
                Type.Text = pm.Type;
                Type.ToolTip = pm.Type;
                Address.Text = pm.Address;
                Address.ToolTip = pm.Address;
                // Boolean settings are shown as a labelled Yes or No, and the same sentence is
                // reused as the tooltip.
                UsingStaticTax.Text = "Using a Static Tax Type ? : " + (pm.isStaticTaxEnabled ? "Yes" : "No");
                UsingStaticTax.ToolTip= UsingStaticTax.Text;
                Tax.Text = pm.TaxName;
                Tax.ToolTip = pm.TaxName;
                IsTaxIncludedInProdPrice.Text = "Is Tax Included in Product Price ? : " + (pm.isTaxIncludedInProdPrice ? "Yes" : "No");
                IsTaxIncludedInProdPrice.ToolTip = IsTaxIncludedInProdPrice.Text;
                UsingVMSDefaultISF.Text = "Using VMS as Default Invoice Submmission Service ? : " + (pm.isVmsDefaultISF ? "Yes" : "No");
                UsingVMSDefaultISF.ToolTip= UsingVMSDefaultISF.Text;
                VMS.Text = pm.VMSName;
                VMS.ToolTip = pm.VMSName;
                UsingFBRDefaultISF.Text = "Using FBR as Default Invoice Submmission Service ? : " + (pm.isFbrDefaultISF ? "Yes" : "No");
                UsingFBRDefaultISF.ToolTip= UsingFBRDefaultISF.Text;
                FBR.Text = pm.FBRName;
                FBR.ToolTip = pm.FBRName;
                UsingPRADefaultISF.Text = "Using PRA as Default Invoice Submmission Service ? : " + (pm.isPraDefaultISF ? "Yes" : "No");
                UsingPRADefaultISF.ToolTip = UsingPRADefaultISF.Text;
                PRA.Text=pm.PRAName;
                PRA.ToolTip = pm.PRAName;
                Website.Text = pm.Website;
                Website.ToolTip = pm.Website;
                ContactNum.Text = pm.Phone;
                ContactNum.ToolTip = pm.Phone;
                City.Text = pm.City;
                City.ToolTip = pm.City;
                Province.Text = pm.Province;
                Province.ToolTip = pm.Province;
                ZPCode.Text = pm.Code;
                ZPCode.ToolTip = pm.Code;
                Country.Text = pm.Country;
                Country.ToolTip = pm.Country;
                CpPerson.Text = pm.CpName;
                CpPerson.ToolTip= pm.CpName;
                CpPhone.Text = pm.CpPhone;
                CpPhone.ToolTip = pm.CpPhone;
                CpEmail.Text = pm.CpEmail;
                CpEmail.ToolTip = pm.CpEmail;
                CpDesignation.Text = pm.CpDesignation;
                CpDesignation.ToolTip = pm.CpDesignation;
                Status.Text =pm._Status;
                Status.ToolTip = Status.Text;
            }));
        }

        private void _editRecord_Click(object sender, RoutedEventArgs e)
        {
            if(new Model.UsersM().GetCurrentUserPermissions().EditPermissionForPremises)
            {
                // The editor opens only when a record is present; otherwise an error dialog is
                // shown.
                if (pm!=null)
                {
                    PremisesWindow NewPremisesWindow = new PremisesWindow(Convert.ToInt32(pm.ID));
                    NewPremisesWindow.ShowDialog();
                }
                else
                {
                    Model.DialogBox.ShowMDDialogBox("Error Message", "Unable to edit record of selected premises.", "Dashboard");
                }
            }
            else
            {
                Model.DialogBox.ShowMDDialogBox("Error Message", new Model.CommonUE().accessErrorMsg, "Dashboard");
            }
        }
    }
}
