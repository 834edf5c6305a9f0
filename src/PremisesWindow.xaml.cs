/*
 * Edits one premises record in a five-tab window: general details, then VMS, FBR, PRA and cloud
 * settings. Previous and Next step through the tabs, and on the last tab Next acts as Save. The
 * constructor fills every combo box from ListsForCb and, given a non-zero id, loads that record
 * from PremisesM into the controls and the private id fields. TabsSettings is the only place that
 * switches tabs, and it first checks the tab being left, held in _lastIndex. Both the Save button
 * and the final Next build a Premise from the controls and call Insert when RecordID is 0 or
 * Update otherwise, then start a timer that closes the window. Each error path disables GridMain
 * while its dialog is open, and DialogHost_DialogClosing turns it back on.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using MaterialDesignThemes.Wpf;
using POS.Model;
using Microsoft.Win32;

namespace POS
{
    /// <summary>
    /// Interaction logic for PremisesWindow.xaml
    /// </summary>
    public partial class PremisesWindow : Window
    {
        /// <summary>
        /// Set only by PremisesType_Checked from the checked radio button's Content. It stays null
        /// if no type radio was ever checked, and it is saved that way.
        /// </summary>
        private string premisesType { get; set; }
        /// <summary>
        /// Base64 text of the chosen or loaded logo. Saving and leaving the first tab both require
        /// it to be non-empty, and when it is empty they open the file picker instead.
        /// </summary>
        private string premisesImage { get; set; }
        /// <summary>
        /// This id and the four below it are captured only once, when an existing record loads. The
        /// add-new handlers use them to restore the loaded selection after rebuilding a list, not
        /// the user's latest pick.
        /// </summary>
        private string premisesTaxId { get; set; }
        private string CurrencyID { get; set; }
        private string CloudID { get; set; }
        private string vMSId { get; set; }
        private string fBRId { get; set; }
        private string pRAId { get; set; }
        /// <summary>
        /// Id of the record being edited. A value of 0 means a new record: saving goes to Insert
        /// instead of Update, and the add-new handlers skip their restore step.
        /// </summary>
        private int RecordID { get; set; }

        /// <summary>
        /// Index of the tab shown or requested: 0 general, 1 VMS, 2 FBR, 3 PRA, 4 cloud. When the
        /// tab being left fails its checks, TabsSettings sets this back to that tab.
        /// </summary>
        private int _btnsIndex;
        /// <summary>
        /// Set to 1 when the Next button reads Save, so its next click stores the record instead of
        /// moving on. TabsSettings sets it to 1 only for tab 4 and to 0 for every other tab.
        /// </summary>
        private int _SaveCondition;
        /// <summary>
        /// Tab shown by the last successful TabsSettings call. It is -1 until that first call, so
        /// the first call runs none of the per-tab checks.
        /// </summary>
        private int _lastIndex = -1;

        /// <summary>
        /// An id of 0 opens an empty form, and any other id loads that record. Every list is bound
        /// and set to its first entry before the record is read, because the SelectedValue
        /// assignments below can only match items already in ItemsSource.
        /// </summary>
        public PremisesWindow(int id)
        {
            InitializeComponent();

            new CommonUE().ApplyImgIcon(this);

            // Created here but started only after a successful save. Its IsEnabled state is what
            // blocks further Save and Next clicks.
            delayforlastmessage = new DispatcherTimer();

            PremisesTax.ItemsSource = new ListsForCb().ProductTaxesDefaultList();
            PremisesTax.SelectedIndex = 0;

            PremisesCurrency.ItemsSource = new ListsForCb().CurrenciesDefaultList();
            PremisesCurrency.SelectedIndex = 0;

            VMS.ItemsSource = new ListsForCb().VMSDefaultList();
            VMS.SelectedIndex = 0;

            FBR.ItemsSource = new ListsForCb().FBRDefaultList();
            FBR.SelectedIndex = 0;

            PRA.ItemsSource = new ListsForCb().PRADefaultList();
            PRA.SelectedIndex = 0;

            GCloud.ItemsSource = new ListsForCb().CloudDefaultList();
            GCloud.SelectedIndex = 0;

            Status.ItemsSource = new ListsForCb().StatusDefaultList();
            Status.SelectedIndex = 0;

            // Raises Click on the general-info toggle, the same event a user click produces, so
            // the first tab is laid out. Because _lastIndex is still -1 at this point, no tab
            // checks run.
            _general_Info.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));

            if (id != 0)
            {
                // When SelectSingleRecord finds nothing, the else branch shows an error. RecordID
                // stays 0, so the form behaves as a new record and a later save inserts.
                var sr = new POS.Model.PremisesM().SelectSingleRecord(id);
                if (sr != null)
                {
                    RecordID = Convert.ToInt32(sr.ID);

                    // The type is matched case-insensitively through ToLower. A stored type other
                    // than these five leaves every type radio unchecked, and premisesType then
                    // stays unset.
                    if (sr.Type.ToLower().Equals("warehouse"))
                    {
                        PremisesWarehouse.IsChecked = true;
                    }
                    else if (sr.Type.ToLower().Equals("office"))
                    {
                        PremisesOffice.IsChecked = true;
                    }
                    else if (sr.Type.ToLower().Equals("store"))
                    {
                        PremisesStore.IsChecked = true;
                    }
                    else if (sr.Type.ToLower().Equals("shop"))
                    {
                        PremisesShop.IsChecked = true;
                    }
                    else if (sr.Type.ToLower().Equals("restaurant"))
                    {
                        PremisesRestaurant.IsChecked = true;
                    }

                    PremisesName.Text = sr.FullName;
                    PremisesAddress.Text = sr.Address;

                    // Each optional section restores three things together: its checkbox, the grid
                    // that checkbox enables, and the combo selection. A section saved as off
                    // therefore opens greyed out, the same state its Click handler would produce.
                    _useAStaticTax.IsChecked = sr.isStaticTaxEnabled;
                    PremisesTaxGrid.IsEnabled = sr.isStaticTaxEnabled;
                    PremisesTax.SelectedValue = sr.TaxId;
                    isTaxIncluded.IsChecked = sr.isTaxIncludedInProdPrice;

                    // The loaded currency is kept in CurrencyID so _addNewPremisesCurrency_Click
                    // can reselect it after refreshing the list.
                    PremisesCurrency.SelectedValue = sr.CurrencyId.ToString();
                    CurrencyID = sr.CurrencyId.ToString();

                    _useVMSasDefaultInvoiceSubmissionFacility.IsChecked = sr.isVmsDefaultISF;
                    VMSInvoiceGrid.IsEnabled = sr.isVmsDefaultISF;
                    VMS.SelectedValue = sr.VMSId;

                    _useFBRasDefaultInvoiceSubmissionFacility.IsChecked = sr.isFbrDefaultISF;
                    FBRInvoiceGrid.IsEnabled = sr.isFbrDefaultISF;
                    FBR.SelectedValue = sr.FBRId;

                    _usePRAasDefaultInvoiceSubmissionFacility.IsChecked = sr.isPraDefaultISF;
                    PRAInvoiceGrid.IsEnabled = sr.isPraDefaultISF;
                    PRA.SelectedValue = sr.PRAId;

                    _useCloudFacility.IsChecked = sr.isCloudEnabled;
                    CloudInvoiceGrid.IsEnabled = sr.isCloudEnabled;
                    GCloud.SelectedValue = sr.CloudId;

                    // These copies feed the reselect step of the add-new handlers. Edits made
                    // later in the form never change them.
                    premisesTaxId = sr.TaxId;
                    vMSId = sr.VMSId;
                    fBRId = sr.FBRId;
                    pRAId = sr.PRAId;
                    CloudID = sr.CloudId;

                    PremisesNTM.Text = sr.NTN;
                    PremisesSTRN.Text = sr.STRN;
                    PremisesWebsite.Text = sr.Website;
                    PremisesPhone.Text = sr.Phone;
                    PremisesCity.Text = sr.City;
                    PremisesProvince.Text = sr.Province;
                    PremisesPCodeZCode.Text = sr.Code;
                    PremisesCountry.Text = sr.Country;

                    PremisesPersonName.Text = sr.CpName;
                    PremisesPersonPhone.Text = sr.CpPhone;
                    PremisesPersonEmail.Text = sr.CpEmail;
                    PremisesPersonDesignation.Text = sr.CpDesignation;
                    // The stored base64 text is kept so that an unchanged logo is written back on
                    // save. PImage is assigned directly as the display source.
                    premisesImage = sr._Image;
                    PremisesImage.Source = sr.PImage;

                    // Status is matched by display text. FindIndex returns -1 when no entry
                    // matches, and that leaves the Status combo with no selection.
                    var index_ = new ListsForCb().StatusDefaultList().FindIndex(a => a.DisplayText == sr._Status);
                    Status.SelectedIndex = index_;
                }
                else
                {
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to locate record.", "Premises");
                }
            }
        }

        /// <summary>
        /// Lets the user pick one image file and stores its bytes as base64 in premisesImage, which
        /// both save paths and the first-tab check require. The validation paths also raise this
        /// click by code when the image is missing.
        /// </summary>
        private void _SelectImgBtn_Click(object sender, RoutedEventArgs e)
        {
            var ofd = new OpenFileDialog();
            ofd.Multiselect = false;
            ofd.Filter = "Image Files(*.jpg; *.jpeg; *.gif; *.png; *.bmp)|*.jpg; *.jpeg; *.gif; *.png; *.bmp";
            // ShowDialog returns a nullable bool, so comparing it with true treats both Cancel and
            // null as no choice.
            if (ofd.ShowDialog() == true)
            {
                // Re-enables the form that the missing-image checks disabled before they opened
                // this picker.
                GridMain.IsEnabled = true;

                // The whole file is read into memory and encoded. Every 3 bytes become 4 base64
                // characters, so a 300 KB file becomes about 400 KB of text stored with the
                // record.
                string p = Convert.ToBase64String(System.IO.File.ReadAllBytes(ofd.FileName ?? ""));

                premisesImage = p;

                // The new base64 text and a packed default image URI are both passed to
                // GetProfileImage to build the preview.
                PremisesImage.Source = new CommonUE().GetProfileImage(p, "pack://application:,,,/assets/_imgs/pos_premises.png");
            }
            else
            {
                // Cancelling leaves any earlier image in premisesImage untouched; only the message
                // is shown.
                DialogBox.ShowMDDialogBox("Error Message", "Please select a logo picture for your premises.", "Premises");
                return;
            }
        }

        private void _WinBtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Stores the label of the checked type radio as the premises type. The constructor later
        /// matches that text case-insensitively against the five known types.
        /// </summary>
        private void PremisesType_Checked(object sender, RoutedEventArgs e)
        {
            if (sender is RadioButton)
            {
                premisesType = (string)(sender as RadioButton).Content;
            }
        }

        /// <summary>
        /// Saves straight from any tab without running the per-tab checks. It requires a tax
        /// selection whether or not the static tax box is ticked, and it stores TaxId and VMSId
        /// as selected even when their boxes are unticked.
        /// </summary>
        private void _SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            // After a save has started the close timer, further clicks do nothing until the window
            // closes.
            if (delayforlastmessage.IsEnabled)
                return;
            // The checks run in order and stop at the first failure: name, tax, cloud profile,
            // then image. Each failure disables GridMain while its dialog is shown.
            if (PremisesName.Text.Equals("") || string.IsNullOrEmpty(PremisesName.Text))
            {
                GridMain.IsEnabled = false;
                PremisesName.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter name of this premises.", "Premises");
                return;
            }
            else if (PremisesTax.SelectedValue == null || PremisesTax.SelectedValue.ToString().Equals("-1"))
            {
                GridMain.IsEnabled = false;
                PremisesTax.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a tax type for this premises.", "Premises");
                return;
            }
            else if ((bool)_useCloudFacility.IsChecked && (GCloud.SelectedValue == null || GCloud.SelectedValue.ToString().Equals("-1")))
            {
                GridMain.IsEnabled = false;
                GCloud.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a Cloud profile.", "Premises");
                return;
            }
            else
            if (string.IsNullOrEmpty(premisesImage))
            {
                // When the image is missing, the file picker opens and the method returns without
                // saving. Even if a file is then chosen, the user has to click Save again.
                GridMain.IsEnabled = false;
                _SelectImgBtn.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
                return;
            }
            else if (RecordID == 0)
            {
                try
                {
                    POS.Model.Premise p = new POS.Model.Premise();

                    p.Type = premisesType;
                    p.FullName = PremisesName.Text;
                    p.Address = PremisesAddress.Text;

                    p.isStaticTaxEnabled = (bool)_useAStaticTax.IsChecked ? true : false;
                    p.TaxId = PremisesTax.SelectedValue.ToString();
                    p.isTaxIncludedInProdPrice = (bool)isTaxIncluded.IsChecked ? true : false;

                    p.CurrencyId = PremisesCurrency.SelectedValue.ToString();

                    p.isVmsDefaultISF = (bool)_useVMSasDefaultInvoiceSubmissionFacility.IsChecked ? true : false;
                    p.VMSId = VMS.SelectedValue.ToString();

                    p.isFbrDefaultISF = (bool)_useFBRasDefaultInvoiceSubmissionFacility.IsChecked ? true : false;
                    // The FBR, PRA and cloud ids are stored only when their box is ticked, and -1
                    // otherwise. The combo checks throughout this class also treat -1 as no
                    // choice.
                    p.FBRId = (bool)_useFBRasDefaultInvoiceSubmissionFacility.IsChecked ? FBR.SelectedValue.ToString() : "-1";

                    p.isPraDefaultISF = (bool)_usePRAasDefaultInvoiceSubmissionFacility.IsChecked ? true : false;
                    p.PRAId = (bool)_usePRAasDefaultInvoiceSubmissionFacility.IsChecked ? PRA.SelectedValue.ToString() : "-1";

                    p.isCloudEnabled = (bool)_useCloudFacility.IsChecked ? true : false;
                    p.CloudId = (bool)_useCloudFacility.IsChecked ? GCloud.SelectedValue.ToString() : "-1";

                    p.NTN = PremisesNTM.Text.ToString();
                    p.STRN = PremisesSTRN.Text.ToString();
                    p.Website = PremisesWebsite.Text;
                    p.Phone = PremisesPhone.Text;
                    p.City = PremisesCity.Text;
                    p.Province = PremisesProvince.Text;
                    p.Code = PremisesPCodeZCode.Text;
                    p.Country = PremisesCountry.Text;

                    p.CpName = PremisesPersonName.Text;
                    p.CpPhone = PremisesPersonPhone.Text;
                    p.CpEmail = PremisesPersonEmail.Text;
                    p.CpDesignation = PremisesPersonDesignation.Text;
                    p._Status = Status.SelectedValue.ToString();
                    p._Image = premisesImage;
                    // Marks this premises as the activation premises only when the count taken
                    // before this insert is 0 or less, that is, when no premises exists yet.
                    p.isActivationPremise = new PremisesM().GetTotalNumberOfRecords("") <= 0 ? true : false;

                    // Date, time and year are stored as separate strings. The date is month first,
                    // then day, then the four-digit year, and the time is 24-hour, so five past
                    // two in the afternoon gives "14:05:00".
                    p._Date = DateTime.Now.ToString("MM/dd/yyyy");
                    p._Time = DateTime.Now.ToString("HH:mm:ss");
                    p._Year = DateTime.Now.ToString("yyyy");

                    // Insert runs inside the try. Any exception it throws goes to the catch below,
                    // so the close timer is never started for a failed insert.
                    new PremisesM().Insert(p);

                    // With a single subscription, the timer ticks once a second and the tick
                    // handler closes the window on the second tick, about two seconds after the
                    // message appears.
                    delayforlastmessage.Tick += Delayforlastmessage_Tick;
                    delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                    delayforlastmessage.Start();
                    DialogBox.ShowMDDialogBox("Message", "A new Record has been added.", "Premises");
                }
                catch (Exception)
                {
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to add this new Record.", "Premises");
                }
            }
            else
            {
                try
                {
                    POS.Model.Premise p = new POS.Model.Premise();

                    // The update path carries the loaded ID. It assigns neither
                    // isActivationPremise nor the date, time and year fields on the new Premise
                    // object.
                    p.ID = RecordID.ToString();
                    p.Type = premisesType;
                    p.FullName = PremisesName.Text;
                    p.Address = PremisesAddress.Text;

                    p.isStaticTaxEnabled = (bool)_useAStaticTax.IsChecked ? true : false;
                    p.TaxId = PremisesTax.SelectedValue.ToString();
                    p.isTaxIncludedInProdPrice = (bool)isTaxIncluded.IsChecked ? true : false;

                    p.CurrencyId = PremisesCurrency.SelectedValue.ToString();

                    p.isVmsDefaultISF = (bool)_useVMSasDefaultInvoiceSubmissionFacility.IsChecked ? true : false;
                    p.VMSId = VMS.SelectedValue.ToString();

                    p.isFbrDefaultISF = (bool)_useFBRasDefaultInvoiceSubmissionFacility.IsChecked ? true : false;
                    p.FBRId = (bool)_useFBRasDefaultInvoiceSubmissionFacility.IsChecked ? FBR.SelectedValue.ToString() : "-1";

                    p.isPraDefaultISF = (bool)_usePRAasDefaultInvoiceSubmissionFacility.IsChecked ? true : false;
                    p.PRAId = (bool)_usePRAasDefaultInvoiceSubmissionFacility.IsChecked ? PRA.SelectedValue.ToString() : "-1";

                    p.isCloudEnabled = (bool)_useCloudFacility.IsChecked ? true : false;
                    p.CloudId = (bool)_useCloudFacility.IsChecked ? GCloud.SelectedValue.ToString() : "-1";

                    p.NTN = PremisesNTM.Text.ToString();
                    p.STRN = PremisesSTRN.Text.ToString();
                    p.Website = PremisesWebsite.Text;
                    p.Phone = PremisesPhone.Text;
                    p.City = PremisesCity.Text;
                    p.Province = PremisesProvince.Text;
                    p.Code = PremisesPCodeZCode.Text;
                    p.Country = PremisesCountry.Text;

                    p.CpName = PremisesPersonName.Text;
                    p.CpPhone = PremisesPersonPhone.Text;
                    p.CpEmail = PremisesPersonEmail.Text;
                    p.CpDesignation = PremisesPersonDesignation.Text;
                    p._Status = Status.SelectedValue.ToString();
                    p._Image = premisesImage;

                    new PremisesM().Update(p);

                    delayforlastmessage.Tick += Delayforlastmessage_Tick;
                    delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                    delayforlastmessage.Start();

                    DialogBox.ShowMDDialogBox("Message", "Record has been updated.", "Premises");
                }
                catch (Exception)
                {
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to update this new Record.", "Premises");
                }
            }
        }

        /// <summary>
        /// Starts at 1 and is incremented on each tick. It reaches 3 on the second tick, and that
        /// is when the window closes.
        /// </summary>
        int alarmCounter = 1;
        /// <summary>
        /// Timer that delays the close after a successful save. Its IsEnabled state also serves as
        /// the guard in the Save and Next handlers.
        /// </summary>
        DispatcherTimer delayforlastmessage;
        private void Delayforlastmessage_Tick(object sender, EventArgs e)
        {
            alarmCounter++;
            // Stops the timer before closing so that no further ticks reach a window that is
            // already closing.
            if (alarmCounter == 3)
            {
                delayforlastmessage.Stop();
                Close();
            }
        }

        /// <summary>
        /// Every error path disables GridMain before showing its dialog, so closing any dialog
        /// hosted here turns the form back on.
        /// </summary>
        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            GridMain.IsEnabled = true;
        }

        /// <summary>
        /// Opens the tax editor modally with id 0, then clears and rebinds the tax list so that new
        /// entries appear. The selection goes back to the first entry, or in edit mode to the tax
        /// id loaded with the record rather than the user's current pick.
        /// </summary>
        private void _addNewPremisesTax_Click(object sender, RoutedEventArgs e)
        {
            new TaxWindow(0).ShowDialog();
            PremisesTax.ItemsSource = null;
            PremisesTax.ItemsSource = new ListsForCb().ProductTaxesDefaultList();
            PremisesTax.SelectedIndex = 0;
            if (RecordID != 0)
            {
                PremisesTax.SelectedValue = premisesTaxId;
            }
        }

        /// <summary>
        /// Same refresh pattern as the tax handler, for the VMS profiles: the selection is restored
        /// from vMSId only when a record was loaded.
        /// </summary>
        private void _addNewVMSSetting_Click(object sender, RoutedEventArgs e)
        {
            new VMSSettingWindow(0).ShowDialog();
            VMS.ItemsSource = null;
            VMS.ItemsSource = new ListsForCb().VMSDefaultList();
            VMS.SelectedIndex = 0;
            if (RecordID != 0)
            {
                VMS.SelectedValue = vMSId;
            }
        }

        /// <summary>
        /// The tab buttons only set the requested index and leave the decision to TabsSettings. If
        /// the current tab fails its checks, TabsSettings puts _btnsIndex back and the visible tab
        /// does not change.
        /// </summary>
        private void _general_Info_Click(object sender, RoutedEventArgs e)
        {
            _btnsIndex = 0;
            TabsSettings(_btnsIndex);
        }

        private void _vms_Click(object sender, RoutedEventArgs e)
        {
            _btnsIndex = 1;
            TabsSettings(_btnsIndex);
        }

        private void _fbr_Click(object sender, RoutedEventArgs e)
        {
            _btnsIndex = 2;
            TabsSettings(_btnsIndex);
        }

        private void _pra_Click(object sender, RoutedEventArgs e)
        {
            _btnsIndex = 3;
            TabsSettings(_btnsIndex);
        }

        /// <summary>
        /// Going straight to the cloud tab also turns Next into Save, through case 4 of
        /// TabsSettings.
        /// </summary>
        private void _cloud_Click(object sender, RoutedEventArgs e)
        {
            _btnsIndex = 4;
            TabsSettings(_btnsIndex);
        }

        /// <summary>
        /// Stepping back always turns Save back into Next. The index is decremented before
        /// TabsSettings runs, and TabsSettings may reset it: leaving tab 4 with cloud ticked but no
        /// profile keeps _btnsIndex at 4.
        /// </summary>
        private void _PrvBtn_Click(object sender, RoutedEventArgs e)
        {
            _SaveCondition = 0;
            _NextBtn.Content = "Next";
            _NextBtn.ToolTip = "Click Here To Goto Next Step";
            if (_btnsIndex > 0)
            {
                _btnsIndex--;
                this.TabsSettings(_btnsIndex);
            }
            // Covers the case where the index was already 0 before the click, since TabsSettings
            // is not called then.
            if (_btnsIndex == 0)
            {
                _PrvBtn.IsEnabled = false;
            }
        }

        /// <summary>
        /// Saves first when _SaveCondition is 1, then tries to advance one tab. Finally, if the
        /// index is 4 while the save flag is 0, it turns the button into Save.
        /// </summary>
        private void _NextBtn_Click(object sender, RoutedEventArgs e)
        {
            if (delayforlastmessage.IsEnabled)
                return;
            if (_SaveCondition == 1)
            {
                // This path rechecks only the cloud profile, which belongs to the tab still on
                // screen. The name, tax and image checks ran in TabsSettings when tab 0 was left.
                if ((bool)_useCloudFacility.IsChecked && (GCloud.SelectedValue == null || GCloud.SelectedValue.ToString().Equals("-1")))
                {
                    GridMain.IsEnabled = false;
                    GCloud.Focus();
                    DialogBox.ShowMDDialogBox("Error Message", "Please select a Cloud profile.", "Premises");
                    return;
                }
                if (RecordID == 0)
                {
                    try
                    {
                        // The form stays disabled during the save; the closing of the success or
                        // error dialog re-enables it.
                        GridMain.IsEnabled = false;
                        POS.Model.Premise p = new POS.Model.Premise();

                        p.Type = premisesType;
                        p.FullName = PremisesName.Text;
                        p.Address = PremisesAddress.Text;

                        p.isStaticTaxEnabled = (bool)_useAStaticTax.IsChecked ? true : false;
                        // Here TaxId and VMSId are stored as -1 when their boxes are unticked, the
                        // same rule applied to FBR, PRA and cloud.
                        p.TaxId = (bool)_useAStaticTax.IsChecked ? PremisesTax.SelectedValue.ToString() : "-1";
                        p.isTaxIncludedInProdPrice = (bool)isTaxIncluded.IsChecked ? true : false;

                        p.CurrencyId = PremisesCurrency.SelectedValue.ToString();

                        p.isVmsDefaultISF = (bool)_useVMSasDefaultInvoiceSubmissionFacility.IsChecked ? true : false;
                        p.VMSId = (bool)_useVMSasDefaultInvoiceSubmissionFacility.IsChecked ? VMS.SelectedValue.ToString() : "-1";

                        p.isFbrDefaultISF = (bool)_useFBRasDefaultInvoiceSubmissionFacility.IsChecked ? true : false;
                        p.FBRId = (bool)_useFBRasDefaultInvoiceSubmissionFacility.IsChecked ? FBR.SelectedValue.ToString() : "-1";

                        p.isPraDefaultISF = (bool)_usePRAasDefaultInvoiceSubmissionFacility.IsChecked ? true : false;
                        p.PRAId = (bool)_usePRAasDefaultInvoiceSubmissionFacility.IsChecked ? PRA.SelectedValue.ToString() : "-1";

                        p.isCloudEnabled = (bool)_useCloudFacility.IsChecked ? true : false;
                        p.CloudId = (bool)_useCloudFacility.IsChecked ? GCloud.SelectedValue.ToString() : "-1";

                        p.NTN = PremisesNTM.Text.ToString();
                        p.STRN = PremisesSTRN.Text.ToString();
                        p.Website = PremisesWebsite.Text;
                        p.Phone = PremisesPhone.Text;
                        p.City = PremisesCity.Text;
                        p.Province = PremisesProvince.Text;
                        p.Code = PremisesPCodeZCode.Text;
                        p.Country = PremisesCountry.Text;

                        p.CpName = PremisesPersonName.Text;
                        p.CpPhone = PremisesPersonPhone.Text;
                        p.CpEmail = PremisesPersonEmail.Text;
                        p.CpDesignation = PremisesPersonDesignation.Text;
                        p._Status = Status.SelectedValue.ToString();
                        p._Image = premisesImage;
                        p.isActivationPremise = new PremisesM().GetTotalNumberOfRecords("") <= 0 ? true : false;

                        p._Date = DateTime.Now.ToString("MM/dd/yyyy");
                        p._Time = DateTime.Now.ToString("HH:mm:ss");
                        p._Year = DateTime.Now.ToString("yyyy");

                        // Same insert as the Save button's path. A thrown exception leaves the
                        // timer stopped, so the window stays open for another attempt.
                        new PremisesM().Insert(p);

                        delayforlastmessage.Tick += Delayforlastmessage_Tick;
                        delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                        delayforlastmessage.Start();
                        DialogBox.ShowMDDialogBox("Message", "A new Record has been added.", "Premises");
                    }
                    catch (Exception)
                    {
                        GridMain.IsEnabled = false;
                        DialogBox.ShowMDDialogBox("Error Message", "Unable to add this new Record.", "Premises");
                    }
                }
                else
                {
                    try
                    {
                        GridMain.IsEnabled = false;
                        POS.Model.Premise p = new POS.Model.Premise();

                        p.ID = RecordID.ToString();
                        p.Type = premisesType;
                        p.FullName = PremisesName.Text;
                        p.Address = PremisesAddress.Text;

                        p.isStaticTaxEnabled = (bool)_useAStaticTax.IsChecked ? true : false;
                        p.TaxId = (bool)_useAStaticTax.IsChecked ? PremisesTax.SelectedValue.ToString() : "-1";
                        p.isTaxIncludedInProdPrice = (bool)isTaxIncluded.IsChecked ? true : false;

                        p.CurrencyId = PremisesCurrency.SelectedValue.ToString();

                        p.isVmsDefaultISF = (bool)_useVMSasDefaultInvoiceSubmissionFacility.IsChecked ? true : false;
                        p.VMSId = (bool)_useVMSasDefaultInvoiceSubmissionFacility.IsChecked ? VMS.SelectedValue.ToString() : "-1";

                        p.isFbrDefaultISF = (bool)_useFBRasDefaultInvoiceSubmissionFacility.IsChecked ? true : false;
                        p.FBRId = (bool)_useFBRasDefaultInvoiceSubmissionFacility.IsChecked ? FBR.SelectedValue.ToString() : "-1";

                        p.isPraDefaultISF = (bool)_usePRAasDefaultInvoiceSubmissionFacility.IsChecked ? true : false;
                        p.PRAId = (bool)_usePRAasDefaultInvoiceSubmissionFacility.IsChecked ? PRA.SelectedValue.ToString() : "-1";

                        p.isCloudEnabled = (bool)_useCloudFacility.IsChecked ? true : false;
                        p.CloudId = (bool)_useCloudFacility.IsChecked ? GCloud.SelectedValue.ToString() : "-1";

                        p.NTN = PremisesNTM.Text.ToString();
                        p.STRN = PremisesSTRN.Text.ToString();
                        p.Website = PremisesWebsite.Text;
                        p.Phone = PremisesPhone.Text;
                        p.City = PremisesCity.Text;
                        p.Province = PremisesProvince.Text;
                        p.Code = PremisesPCodeZCode.Text;
                        p.Country = PremisesCountry.Text;

                        p.CpName = PremisesPersonName.Text;
                        p.CpPhone = PremisesPersonPhone.Text;
                        p.CpEmail = PremisesPersonEmail.Text;
                        p.CpDesignation = PremisesPersonDesignation.Text;
                        p._Status = Status.SelectedValue.ToString();
                        p._Image = premisesImage;

                        // Update runs with the loaded ID. On success the same two-tick close timer
                        // starts as for an insert.
                        new PremisesM().Update(p);

                        delayforlastmessage.Tick += Delayforlastmessage_Tick;
                        delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                        delayforlastmessage.Start();

                        DialogBox.ShowMDDialogBox("Message", "Record has been updated.", "Premises");
                    }
                    catch (Exception)
                    {
                        GridMain.IsEnabled = false;
                        DialogBox.ShowMDDialogBox("Error Message", "Unable to update this new Record.", "Premises");
                    }
                }
            }

            // After a save the index is already 4, so no tab change happens. Previous is set from
            // the index before the increment, and TabsSettings then sets it again for the new tab.
            if (_btnsIndex < 4 && _btnsIndex >= 0)
            {
                _PrvBtn.IsEnabled = _btnsIndex > 0 ? true : false;
                _btnsIndex++;
                this.TabsSettings(_btnsIndex);
            }

            // This branch is reached only when TabsSettings refused to leave tab 4. For example,
            // Previous sets the flag to 0, the cloud check keeps the index at 4, and this Next
            // click then restores Save without saving.
            if (_btnsIndex == 4 && _SaveCondition == 0)
            {
                _SaveCondition = 1;
                _NextBtn.Content = "Save";
                _NextBtn.ToolTip = "Click To Save Record";
            }
        }

        /// <summary>
        /// Switches to tab btnsIndex after checking the tab held in _lastIndex. Tab 0 needs a name,
        /// a tax when static tax is ticked, an image and a status; tabs 1 to 3 need a profile when
        /// their default box is ticked; tab 4 needs a cloud profile when cloud is ticked. A failure
        /// resets _btnsIndex, disables the form, shows a message and returns without switching.
        /// </summary>
        private void TabsSettings(int btnsIndex)
        {
            //To Avoid Empty Values !

            if (_lastIndex == 0)
            {
                if (PremisesName.Text.Equals("") || string.IsNullOrEmpty(PremisesName.Text))
                {
                    _btnsIndex = 0;
                    GridMain.IsEnabled = false;
                    PremisesName.Focus();
                    DialogBox.ShowMDDialogBox("Error Message", "Please enter name of this premises.", "Premises");
                    return;
                }
            }
            if (_lastIndex == 0)
            {
                if ((bool)_useAStaticTax.IsChecked)
                {
                    if (PremisesTax.SelectedValue == null || PremisesTax.SelectedValue.ToString().Equals("-1"))
                    {
                        _btnsIndex = 0;
                        GridMain.IsEnabled = false;
                        PremisesTax.Focus();
                        DialogBox.ShowMDDialogBox("Error Message", "Please select a tax type for this premises.", "Premises");
                        return;
                    }
                }
            }
            if (_lastIndex == 0)
            {
                // A missing image opens the file picker rather than showing a message; the tab
                // stays at 0 whether or not a file is chosen.
                if (string.IsNullOrEmpty(premisesImage))
                {
                    _btnsIndex = 0;
                    GridMain.IsEnabled = false;
                    _SelectImgBtn.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
                    return;
                }
            }
            if (_lastIndex == 0)
            {
                // The status is compared as displayed text, so the prompt entry "Select a Status"
                // counts as no status. This is checked only when leaving tab 0.
                if (Status.Text.Equals("Select a Status"))
                {
                    _btnsIndex = 0;
                    GridMain.IsEnabled = false;
                    Status.Focus();
                    DialogBox.ShowMDDialogBox("Error Message", "Please select a Status.", "Premises");
                    return;
                }
            }
            if (_lastIndex == 1)
            {
                if ((bool)_useVMSasDefaultInvoiceSubmissionFacility.IsChecked)
                {
                    if (VMS.SelectedValue == null || VMS.SelectedValue.ToString().Equals("-1"))
                    {
                        _btnsIndex = 1;
                        GridMain.IsEnabled = false;
                        VMS.Focus();
                        DialogBox.ShowMDDialogBox("Error Message", "Please select a VMS profile settings.", "Premises");
                        return;
                    }
                }
            }
            if (_lastIndex == 2)
            {
                if ((bool)_useFBRasDefaultInvoiceSubmissionFacility.IsChecked)
                {
                    if (FBR.SelectedValue == null || FBR.SelectedValue.ToString().Equals("-1"))
                    {
                        _btnsIndex = 2;
                        GridMain.IsEnabled = false;
                        FBR.Focus();
                        DialogBox.ShowMDDialogBox("Error Message", "Please select a FBR profile settings.", "Premises");
                        return;
                    }
                }
            }
            if (_lastIndex == 3)
            {
                if ((bool)_usePRAasDefaultInvoiceSubmissionFacility.IsChecked)
                {
                    if (PRA.SelectedValue == null || PRA.SelectedValue.ToString().Equals("-1"))
                    {
                        _btnsIndex = 3;
                        GridMain.IsEnabled = false;
                        PRA.Focus();
                        DialogBox.ShowMDDialogBox("Error Message", "Please select a PRA profile settings.", "Premises");
                        return;
                    }
                }
            }
            if (_lastIndex == 4)
            {
                if ((bool)_useCloudFacility.IsChecked)
                {
                    if (GCloud.SelectedValue == null || GCloud.SelectedValue.ToString().Equals("-1"))
                    {
                        _btnsIndex = 4;
                        GridMain.IsEnabled = false;
                        GCloud.Focus();
                        DialogBox.ShowMDDialogBox("Error Message", "Please select a Cloud profile.", "Premises");
                        return;
                    }
                }
            }

            // Each case records the tab in _lastIndex, sets the tab toggles and shows only that
            // tab's panel. Only case 4 sets the save flag and the Save label; values outside 0 to
            // 4 change nothing.
            switch (btnsIndex)
            {
                //(0)
                case 0:
                    {
                        _lastIndex = 0;
                        _PrvBtn.IsEnabled = false;
                        _SaveCondition = 0;
                        _NextBtn.Content = "Next";
                        _general_Info.IsChecked = true;
                        _vms.IsChecked = false;
                        _fbr.IsChecked = false;
                        _pra.IsChecked = false;
                        _cloud.IsChecked = false;

                        _general_Info_.Visibility = Visibility.Visible;
                        _vms_.Visibility = Visibility.Collapsed;
                        _fbr_.Visibility = Visibility.Collapsed;
                        _pra_.Visibility = Visibility.Collapsed;
                        _cloud_.Visibility = Visibility.Collapsed;
                    }
                    break;
                //(1)
                case 1:
                    {
                        _lastIndex = 1;
                        _PrvBtn.IsEnabled = true;
                        _SaveCondition = 0;
                        _NextBtn.Content = "Next";
                        _general_Info.IsChecked = false;
                        _vms.IsChecked = true;
                        _fbr.IsChecked = false;
                        _pra.IsChecked = false;
                        _cloud.IsChecked = false;

                        _general_Info_.Visibility = Visibility.Collapsed;
                        _vms_.Visibility = Visibility.Visible;
                        _fbr_.Visibility = Visibility.Collapsed;
                        _pra_.Visibility = Visibility.Collapsed;
                        _cloud_.Visibility = Visibility.Collapsed;
                    }
                    break;
                //(2)
                case 2:
                    {
                        _lastIndex = 2;
                        _PrvBtn.IsEnabled = true;
                        _SaveCondition = 0;
                        _NextBtn.Content = "Next";
                        _general_Info.IsChecked = false;
                        _vms.IsChecked = false;
                        _fbr.IsChecked = true;
                        _pra.IsChecked = false;
                        _cloud.IsChecked = false;

                        _general_Info_.Visibility = Visibility.Collapsed;
                        _vms_.Visibility = Visibility.Collapsed;
                        _fbr_.Visibility = Visibility.Visible;
                        _pra_.Visibility = Visibility.Collapsed;
                        _cloud_.Visibility = Visibility.Collapsed;
                    }
                    break; 
                //(3)
                case 3:
                    {
                        _lastIndex = 3;
                        _PrvBtn.IsEnabled = true;
                        _SaveCondition = 0;
                        _NextBtn.Content = "Next";
                        _general_Info.IsChecked = false;
                        _vms.IsChecked = false;
                        _fbr.IsChecked = false;
                        _pra.IsChecked = true;
                        _cloud.IsChecked = false;

                        _general_Info_.Visibility = Visibility.Collapsed;
                        _vms_.Visibility = Visibility.Collapsed;
                        _fbr_.Visibility = Visibility.Collapsed;
                        _pra_.Visibility = Visibility.Visible;
                        _cloud_.Visibility = Visibility.Collapsed;
                    }
                    break;

                //(4)
                case 4:
                    {
                        _lastIndex = 4;
                        _PrvBtn.IsEnabled = true;
                        _SaveCondition = 1;
                        _NextBtn.Content = "Save";
                        _general_Info.IsChecked = false;
                        _vms.IsChecked = false;
                        _fbr.IsChecked = false;
                        _pra.IsChecked = false;
                        _cloud.IsChecked = true;

                        _general_Info_.Visibility = Visibility.Collapsed;
                        _vms_.Visibility = Visibility.Collapsed;
                        _fbr_.Visibility = Visibility.Collapsed;
                        _pra_.Visibility = Visibility.Collapsed;
                        _cloud_.Visibility = Visibility.Visible;
                    }
                    break;
                default:

                    break;
            }
        }

        /// <summary>
        /// VMS, FBR and PRA exclude each other as the default submission facility. Ticking one
        /// while either of the others is ticked unticks it again and says which tab to visit.
        /// Unticking disables that section's grid.
        /// </summary>
        private void _useVMSasDefaultInvoiceSubmissionFacility_Click(object sender, RoutedEventArgs e)
        {
            if ((bool)_useVMSasDefaultInvoiceSubmissionFacility.IsChecked)
            {
                if ((bool)_useFBRasDefaultInvoiceSubmissionFacility.IsChecked)
                {
                    _useVMSasDefaultInvoiceSubmissionFacility.IsChecked = false;
                    GridMain.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message", "Please Disable FBR Service as Default Invoice Submission Facility by going into FBR Tab, Before you enable VMS Service.", "Premises");
                }
                else if ((bool)_usePRAasDefaultInvoiceSubmissionFacility.IsChecked)
                {
                    _useVMSasDefaultInvoiceSubmissionFacility.IsChecked = false;
                    GridMain.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message", "Please Disable PRA Service as Default Invoice Submission Facility by going into PRA Tab, Before you enable VMS Service.", "Premises");
                }
                else
                {
                    VMSInvoiceGrid.IsEnabled = true;
                }
            }
            else
            {
                VMSInvoiceGrid.IsEnabled = false;
            }
        }

        /// <summary>
        /// Enables the tax picker only while static tax is ticked. Unticking keeps the current
        /// selection in the combo.
        /// </summary>
        private void _useAStaticTax_Click(object sender, RoutedEventArgs e)
        {
            if ((bool)_useAStaticTax.IsChecked)
            {
                PremisesTaxGrid.IsEnabled = true;
            }
            else
            {
                PremisesTaxGrid.IsEnabled = false;
            }
        }

        /// <summary>
        /// Same exclusion rule as for VMS, applied to FBR: it can be ticked only while VMS and PRA
        /// are both off.
        /// </summary>
        private void _useFBRasDefaultInvoiceSubmissionFacility_Click(object sender, RoutedEventArgs e)
        {
            if ((bool)_useFBRasDefaultInvoiceSubmissionFacility.IsChecked)
            {
                if ((bool)_useVMSasDefaultInvoiceSubmissionFacility.IsChecked)
                {
                    _useFBRasDefaultInvoiceSubmissionFacility.IsChecked = false;
                    GridMain.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message", "Please Disable VMS Service as Default Invoice Submission Facility by going into VMS Tab, Before you enable FBR Service.", "Premises");
                }
                else if ((bool)_usePRAasDefaultInvoiceSubmissionFacility.IsChecked)
                {
                    _useFBRasDefaultInvoiceSubmissionFacility.IsChecked = false;
                    GridMain.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message", "Please Disable PRA Service as Default Invoice Submission Facility by going into PRA Tab, Before you enable FBR Service.", "Premises");
                }
                else
                {
                    FBRInvoiceGrid.IsEnabled = true;
                }
            }
            else
            {
                FBRInvoiceGrid.IsEnabled = false;
            }
        }

        /// <summary>
        /// Same refresh pattern for the FBR profiles: the list is rebuilt, and in edit mode the
        /// loaded fBRId is restored.
        /// </summary>
        private void _addNewFBRSetting_Click(object sender, RoutedEventArgs e)
        {
            new FBRSettingWindow(0).ShowDialog();
            FBR.ItemsSource = null;
            FBR.ItemsSource = new ListsForCb().FBRDefaultList();
            FBR.SelectedIndex = 0;
            if (RecordID != 0)
            {
                FBR.SelectedValue = fBRId;
            }
        }

        /// <summary>
        /// Same exclusion rule, applied to PRA: it can be ticked only while VMS and FBR are both
        /// off.
        /// </summary>
        private void _usePRAasDefaultInvoiceSubmissionFacility_Click(object sender, RoutedEventArgs e)
        {
            if ((bool)_usePRAasDefaultInvoiceSubmissionFacility.IsChecked)
            {
                if ((bool)_useVMSasDefaultInvoiceSubmissionFacility.IsChecked)
                {
                    _usePRAasDefaultInvoiceSubmissionFacility.IsChecked = false;
                    GridMain.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message", "Please Disable VMS Service as Default Invoice Submission Facility by going into VMS Tab, Before you enable PRA Service.", "Premises");
                }
                else if ((bool)_useFBRasDefaultInvoiceSubmissionFacility.IsChecked)
                {
                    _usePRAasDefaultInvoiceSubmissionFacility.IsChecked = false;
                    GridMain.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message", "Please Disable FBR Service as Default Invoice Submission Facility by going into FBR Tab, Before you enable PRA Service.", "Premises");
                }
                else
                {
                    PRAInvoiceGrid.IsEnabled = true;
                }
            }
            else
            {
                PRAInvoiceGrid.IsEnabled = false;
            }
        }

        /// <summary>
        /// Same refresh pattern for the PRA profiles: the list is rebuilt, and in edit mode the
        /// loaded pRAId is restored.
        /// </summary>
        private void _addNewPRASetting_Click(object sender, RoutedEventArgs e)
        {
            new PRASettingWindow(0).ShowDialog();
            PRA.ItemsSource = null;
            PRA.ItemsSource = new ListsForCb().PRADefaultList();
            PRA.SelectedIndex = 0;
            if (RecordID != 0)
            {
                PRA.SelectedValue = pRAId;
            }
        }

        /// <summary>
        /// Same refresh pattern for the currencies; in edit mode the currency loaded with the
        /// record is restored.
        /// </summary>
        private void _addNewPremisesCurrency_Click(object sender, RoutedEventArgs e)
        {
            new CurrencyWindow(0).ShowDialog();
            PremisesCurrency.ItemsSource = null;
            PremisesCurrency.ItemsSource = new ListsForCb().CurrenciesDefaultList();
            PremisesCurrency.SelectedIndex = 0;
            if (RecordID != 0)
            {
                PremisesCurrency.SelectedValue = CurrencyID;
            }
        }

        /// <summary>
        /// The cloud box is independent of the three submission facilities and can be combined with
        /// any of them; it only toggles its own grid.
        /// </summary>
        private void _useCloudFacility_Click(object sender, RoutedEventArgs e)
        {
            if ((bool)_useCloudFacility.IsChecked)
            {
                CloudInvoiceGrid.IsEnabled = true;
            }
            else
            {
                CloudInvoiceGrid.IsEnabled = false;
            }
        }

        /// <summary>
        /// Same refresh pattern for the cloud profiles; in edit mode the loaded CloudID is
        /// restored.
        /// </summary>
        private void _addNewCloudProfile_Click(object sender, RoutedEventArgs e)
        {
            new CloudWindow(0).ShowDialog();
            GCloud.ItemsSource = null;
            GCloud.ItemsSource = new ListsForCb().CloudDefaultList();
            GCloud.SelectedIndex = 0;
            if (RecordID != 0)
            {
                GCloud.SelectedValue = CloudID;
            }
        }
    }
}
