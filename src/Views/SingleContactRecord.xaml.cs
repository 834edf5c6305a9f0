/*
 * Profile card for one contact. It shows the contact's id, picture, names, designation, phone
 * numbers, tax number, email, address, premises and status. The constructor queues the load on the
 * dispatcher, so a RecordId set by the creator right after construction is the one used. The edit
 * button opens ContactWindow only when the current user holds the edit permission for the
 * contact's type.
 */
namespace POS.Views
{
    #region REFERENCES..
    using System;
    using System.Windows;
    using System.Windows.Controls;
    #endregion

    public partial class SingleContactRecord : UserControl
    {
        /// <summary>
        /// Plain field read by the queued load; it has to be assigned before the dispatcher runs
        /// that work, as the dashboard does right after creating the control.
        /// </summary>
        public int RecordId;
        /// <summary>
        /// Starts as an empty Contact and is replaced when the queued load runs, so the edit button
        /// works with the empty one until then.
        /// </summary>
        private Model.Contact ee = new Model.Contact();

        public SingleContactRecord()
        {
            InitializeComponent();
            // BeginInvoke returns at once; the lambda runs later, after the code that created the
            // control has finished.
            this.Dispatcher.BeginInvoke((Action)(() =>
            {
                // A lookup that returns null leaves every field blank and makes the edit button
                // show an error.
                ee = new Model.ContactsM().SelectSingleContact(RecordId);
                if (ee != null)
                {
                    // The id is shown as text, the same value the edit button later converts to an
                    // int.
                    _ContactId.Text = ee.ID;
                    // PImage is used directly as an ImageSource.
                    ProfileImage.ImageSource = ee.PImage;

                    // The short greeting keeps at most four letters of the first name, so abcdefg
                    // becomes abcd, while shorter names are kept whole.
                    SalFName.Text = ee.Salutation + " " + (ee.FirstName.Length > 4 ? ee.FirstName.Substring(0,4) : ee.FirstName);
                    // Parts are joined with single spaces, so an empty middle name leaves a double
                    // space.
                    Fullname.Text = ee.Salutation + " " + ee.FirstName + " " + ee.MiddleName + " " + ee.LastName;
                    Fullname.ToolTip = Fullname.Text;
                    Designation.Text = ee.Designation;
                    Designation.ToolTip = ee.Designation;
                    ContactNum.Text = ee.ContactNum;
                    ContactNum.ToolTip = ee.ContactNum;
                    OptContactNum.Text = ee.OptlContactNum;
                    OptContactNum.ToolTip = ee.OptlContactNum;
                    _Tin.Text = ee.TinNtn;
                    _Tin.ToolTip = ee.TinNtn;
                    EmailAddr.Text = ee.EmailAddr;
                    EmailAddr.ToolTip = ee.EmailAddr;
                    Address.Text = ee.Address;
                    Address.ToolTip = ee.Address;
                    PremiseName.Text = ee.PremisesName;
                    PremiseName.ToolTip = ee.PremisesName;
                    Status.Text = ee._Status;
                    Status.ToolTip = Status.Text;
                }
            }));
        }

        private void _editContact_Click(object sender, RoutedEventArgs e)
        {
            // A null contact enters the outer branch so the inner else can report it. A non-null
            // contact needs HasEditPermission, which requires a non-null ContactType.
            if (ee == null || HasEditPermission(ee.ContactType))
            {
                if (ee != null)
                {
                    ContactWindow NewContactWindow = new ContactWindow(ee.ContactType, Convert.ToInt32(ee.ID));
                    NewContactWindow.ShowDialog();
                }
                else
                {
                    // With ee null, the conditional access yields null, so the message ends with
                    // selected followed by a period.
                    Model.DialogBox.ShowMDDialogBox("Error Message", "Unable to edit record of selected" + ee?.ContactType + ".", "Dashboard");
                }
            }
            else
            {
                Model.DialogBox.ShowMDDialogBox("Error Message", new Model.CommonUE().accessErrorMsg, "Dashboard");
            }
        }

        /// <summary>
        /// Maps the contact type to the matching edit permission, fetched fresh on each call. Only
        /// Employee, Customer and Vendor are recognised.
        /// </summary>
        private bool HasEditPermission(string ContactsType)
        {
            if (ContactsType.Equals("Employee"))
            {
                return new Model.UsersM().GetCurrentUserPermissions().EditPermissionForEmployee;
            }
            else if (ContactsType.Equals("Customer"))
            {
                return new Model.UsersM().GetCurrentUserPermissions().EditPermissionForCustomer;
            }
            else if (ContactsType.Equals("Vendor"))
            {
                return new Model.UsersM().GetCurrentUserPermissions().EditPermissionForVendor;
            }

            // Any other type string gets no edit permission.
            return false;
        }
    }
}
