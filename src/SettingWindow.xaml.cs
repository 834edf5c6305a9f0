/*
 * Loads the POS application settings for the signed-in employee's premises into a WPF form, lets
 * the user edit them, and saves them back. The constructor resolves the premises id from the
 * employee, fetches the stored record and fills the controls. The colour pickers and image picker
 * keep their choices in private string properties, which the save handler validates, writes
 * through SettingsM (insert when no record was loaded, update otherwise) and applies to the
 * running app. After a successful save, a one-second timer closes the window on its second tick,
 * and further saves are ignored until then.
 */
using MaterialDesignThemes.Wpf;
using Microsoft.Win32;
using POS.Model;
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace POS
{
    /// <summary>
    /// SettingWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SettingWindow : Window
    {
        #region Properties  
        /// <summary>
        /// Colour properties hold six upper-case hex digits with no leading '#' (for example
        /// "FF8000"). A '#' is prepended whenever they are parsed back into a Color.
        /// </summary>
        private String ContactType { get; set; }              
        /// <summary>
        /// Base64 text of the chosen application icon image, either loaded from the stored record
        /// or produced by _SelectImgBtn_Click. Saving is blocked while it is null or empty.
        /// </summary>
        private String AppSettingImage { get; set; }
        /// <summary>
        /// Stays 0 when no settings record exists for the premises, and the save handler uses that
        /// to choose Insert over Update.
        /// </summary>
        private int RecordID { get; set; }          
        /// <summary>
        /// Premises id of the signed-in employee, resolved once in the constructor and used both to
        /// load the record and to tag a newly inserted one.
        /// </summary>
        private int PID { get; set; }
        /// <summary>
        /// Control background colour, set from the bbgc picker.
        /// </summary>
        private string CBGC { get; set; }
        /// <summary>
        /// Top-bar colour, derived in Bbgc_SelectedColorChanged as an 80% darker shade of the
        /// background colour rather than picked directly.
        /// </summary>
        private string CDBGC { get; set; }
        /// <summary>
        /// Control text colour, set from the btc picker.
        /// </summary>
        private string CTC { get; set; }
        /// <summary>
        /// Counts timer ticks after a save. It starts at 1, so the window closes when the second
        /// tick raises it to 3.
        /// </summary>
        int alarmCounter = 1;
        /// <summary>
        /// While this timer is running, _SaveBtn_Click returns at once, so the window cannot save
        /// again before it closes.
        /// </summary>
        DispatcherTimer delayforlastmessage;
        #endregion


        public SettingWindow()
        {        
            InitializeComponent();
            // Applies the shared window icon before the record's own icon is loaded further down.
            CommonUE commonUE = new CommonUE();
            commonUE.ApplyImgIcon(this);

            // Your lastMessage delay time in secounds
            delayforlastmessage = new DispatcherTimer();

            ContactsM contactM = new ContactsM();
            // Reads the "EmployeeId" application property, looks up that contact and takes its
            // PremisesId, so settings are kept per premises and not per employee.
            this.PID = Convert.ToInt32(contactM.SelectSingleContact(Convert.ToInt32(Application.Current.Properties["EmployeeId"].ToString()))
                .PremisesId);

            SettingsM settingsM = new SettingsM();
            // Returns null when the premises has no stored settings. In that case every control
            // keeps its XAML default and RecordID stays 0.
            POS.Model.Setting SR = settingsM.SelectSingleAppSetting(PID);
            ListsForCb listsForCb = new ListsForCb();

            // Both paper-size lists start on the first entry. When a record exists, these
            // selections are replaced by the stored sizes below.
            _customerRpaperSize.ItemsSource = listsForCb.PrinterPaperSize();
            _customerRpaperSize.SelectedIndex = 0;
             
            _kitchenRpaperSize.ItemsSource = listsForCb.PrinterPaperSize();
            _kitchenRpaperSize.SelectedIndex = 0;
            

            if (SR != null)
            {
                this.RecordID = Convert.ToInt32(SR.ID);
                _numberOfCustomerReceipts.Text = SR.NumberOfCustomerReceipts.ToString();
                _numberOfKitchenReceipts.Text = SR.NumberOfKitchenReceipts.ToString();

                _customerPrinterName.Text = SR.NameOfCustomerInvPrinter;
                _kitchenPrinterName.Text = SR.NameOfKitchenInvPrinter;

                // Boolean options are stored as the strings produced by bool?.ToString() at save
                // time. Only an exact "True" turns an option on here.
                if (SR.EnableCustomerReceipt.Equals("True"))
                {
                    _enableCustomerReceipt.IsChecked = true;
                    _numberOfCustomerReceipts.IsEnabled = true;
                }
                
                // When the printer option is checked, the printer-name box is disabled, matching
                // what _customerPrinterOption_Click does on later clicks.
                if (SR.CustomerInvPrintOpt.Equals("True"))
                {
                    _customerPrinterOption.IsChecked = true;
                    _customerPrinterName.IsEnabled = false;
                }                   

                if (SR.EnableKitchenReceipt.Equals("True"))
                {
                    _enableKitchenReceipt.IsChecked = true;
                    _numberOfKitchenReceipts.IsEnabled = true;
                }
                
                if (SR.KitchenInvPrintOpt.Equals("True")) {
                    _kitchenPrinterOption.IsChecked = true;
                    _kitchenPrinterName.IsEnabled = false;
                 }
                
                if (SR.EnablePOSWithDQW.Equals("True")) {
                    _enablePOSWithDQW.IsChecked = true;
                }
                
                if (SR.EnablePOSWithCS.Equals("True"))
                {
                    _enablePOSWithCS.IsChecked = true;
                    _posCSImages.IsEnabled = true;
                }
                
                #region Image Validation
                _posCSImages.Text = SR.CustomerScreenImgsDir;

                // These two checkboxes are always set from the record, so a stored "False" clears
                // them. The earlier options are only ever switched on.
                _enablePOSPrintConfirmation.IsChecked = (SR.EnablePOSPrintConfirmation.Equals("True")) ? true : false;
                _enablePOSWithPV.IsChecked = (SR.EnablePOSWithPV.Equals("True")) ? true : false;
            
                #endregion

                #region set printer size
                // FindIndex gives -1 when the stored size is not in the list, and a SelectedIndex
                // of -1 leaves the combo box with no selection.
                var customPrinterSize = listsForCb.PrinterPaperSize().FindIndex(a => a._Value.Equals(SR.CustomerInvPaperSize));
                _customerRpaperSize.SelectedIndex = customPrinterSize;

                var kitchenPrinterSize = listsForCb.PrinterPaperSize().FindIndex(a => a._Value.Equals(SR.KitchenInvPaperSize));
                _kitchenRpaperSize.SelectedIndex = kitchenPrinterSize;
                #endregion

                // ColorConverter throws if the stored hex text is not a valid colour. The error
                // dialog then shows, but the raw strings are still copied into the properties
                // below.
                try
                {
                    // Setting SelectedColor here also raises the pickers' SelectedColorChanged
                    // handlers, which rebuild CBGC, CDBGC and CTC from the picked values.
                    this.bbgc.SelectedColor = (Color)ColorConverter.ConvertFromString("#" + SR.ControlBackGroundColor);
                    this.btc.SelectedColor = (Color)ColorConverter.ConvertFromString("#" + SR.ControlTextColor);
                }
                catch (Exception)
                {
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to open this Record.", "Setting");
                }

                DatabaseFileVerification dbfv = new DatabaseFileVerification();             
                // The checkbox reflects whether the registry entry already exists. It is not part
                // of the settings record.
                enableDatabaseFileVerfication.IsChecked = dbfv.checkIfRegistryExist(); 

                AppIconImage.Source = SR.PCImage;
                AppSettingImage = SR.AppImageIcon;
                // These assignments come after the pickers were set, so CDBGC keeps the stored
                // top-bar colour rather than the one derived by Bbgc_SelectedColorChanged.
                CBGC = SR.ControlBackGroundColor;
                CDBGC = SR.ControlTopBarColor;
                CTC = SR.ControlTextColor;
            }
        }

        #region Event Processing

        /// <summary>
        /// Re-enable the save button when a dialog closes
        /// </summary>
        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            // Every error path in this window disables the save button before showing a dialog.
            // Closing that dialog is what makes saving possible again.
            this._SaveBtn.IsEnabled = true;
        }

        /// <summary>
        /// Close this window
        /// </summary>
        private void _WinBtnClose_Click(object sender, RoutedEventArgs e)
        {       
            Close();
        }

        /// <summary>
        /// Validates the colours and icon, then inserts or updates the record, applies the theme,
        /// and starts the close timer. On failure it disables saving and shows an error dialog.
        /// </summary>
        private void _SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            // A save has already succeeded and the window is about to close, so a second click
            // does nothing.
            if (delayforlastmessage.IsEnabled)
                return;
            if (string.IsNullOrEmpty(CBGC))
            {
                _SaveBtn.IsEnabled = false;
                bbgc.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a background color for application controls.", "Setting");
                return;
            }

            if (string.IsNullOrEmpty(CTC))
            {
                _SaveBtn.IsEnabled = false;
                btc.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a text color for application controls .", "Setting");
                return;
            }

            // With no icon chosen, the image picker is opened by raising its click event, and this
            // save stops. The user must press save again after picking an image.
            if (string.IsNullOrEmpty(AppSettingImage))
            {
                _SelectImgBtn.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
                return;
            }           

            #region Save
            // RecordID is 0 only when the constructor found no record, so the first save for a
            // premises inserts.
            if (RecordID == 0)
            {              
                try
                {
                    Setting setting = new Setting();
                    setting.PremisesId = PID.ToString();
                    setting.ControlBackGroundColor = CBGC;
                    setting.ControlTextColor = CTC;
                    setting.ControlTopBarColor = CDBGC;
                    setting.AppImageIcon = AppSettingImage;
                    setting.EnableCustomerReceipt = this._enableCustomerReceipt.IsChecked.ToString();
                    // Convert.ToInt32 throws on an empty or non-numeric box, and so does a null
                    // SelectedValue in the paper-size lines. Any such exception lands in the catch
                    // below and nothing is saved.
                    setting.NumberOfCustomerReceipts = Convert.ToInt32(this._numberOfCustomerReceipts.Text);
                    setting.CustomerInvPrintOpt = this._customerPrinterOption.IsChecked.ToString();
                    setting.NameOfCustomerInvPrinter = this._customerPrinterName.Text;
                    setting.CustomerInvPaperSize = this._customerRpaperSize.SelectedValue.ToString();
                    setting.EnableKitchenReceipt = this._enableKitchenReceipt.IsChecked.ToString();
                    setting.NumberOfKitchenReceipts = Convert.ToInt32(this._numberOfKitchenReceipts.Text);
                    setting.KitchenInvPrintOpt = this._kitchenPrinterOption.IsChecked.ToString();
                    setting.NameOfKitchenInvPrinter = this._kitchenPrinterName.Text;
                    setting.KitchenInvPaperSize = this._kitchenRpaperSize.SelectedValue.ToString();

                    setting.EnablePOSWithPV = this._enablePOSWithPV.IsChecked.ToString();
                    setting.EnablePOSPrintConfirmation = this._enablePOSPrintConfirmation.IsChecked.ToString();

                    setting.EnablePOSWithDQW = this._enablePOSWithDQW.IsChecked.ToString();
                    setting.EnablePOSWithCS = this._enablePOSWithCS.IsChecked.ToString();
                    setting.CustomerScreenImgsDir = this._posCSImages.Text;

                    SettingsM SettingsM = new SettingsM();
                    SettingsM.Insert(setting);

                    // Theme changes are applied only after Insert returns without throwing.
                    ApplyColors(CBGC, CTC, CDBGC, AppSettingImage);

                    // Set the time interval in how many seconds you need to take action
                    delayforlastmessage.Interval = new TimeSpan(0, 0, 1); //1sec
                    // The handler is subscribed here at save time, not in the constructor.
                    delayforlastmessage.Tick += Delayforlastmessage_Tick; //this line combines the behavior of the `delayforlastmessage`-object with the actual queried action (whatever you want to prompt after a few seconds)                         
                    delayforlastmessage.Start(); // start the timer after you define the time interval and peformed actions

                    // The button stays disabled until the confirmation dialog closes. By then the
                    // timer is already counting toward closing the window.
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Message", "Application Settings has been Saved.", "Setting");
                }
                catch (Exception)
                {
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to add this new Record.", "Setting");
                }
               
            }
            else
            {     
                try
                {
                    Setting setting = new Setting();                 
                        // In the update branch, the RecordID value is placed in PremisesId. The
                        // fields below mirror the insert branch one for one.
                        setting.PremisesId = RecordID.ToString();
                        setting.ControlBackGroundColor = CBGC;
                        setting.ControlTextColor = CTC;
                        setting.ControlTopBarColor = CDBGC;
                        setting.AppImageIcon = AppSettingImage;
                        setting.EnableCustomerReceipt = this._enableCustomerReceipt.IsChecked.ToString();
                        setting.NumberOfCustomerReceipts = Convert.ToInt32(this._numberOfCustomerReceipts.Text);
                        setting.CustomerInvPrintOpt = this._customerPrinterOption.IsChecked.ToString();
                        setting.NameOfCustomerInvPrinter = this._customerPrinterName.Text;
                        setting.CustomerInvPaperSize = this._customerRpaperSize.SelectedValue.ToString();
                        setting.EnableKitchenReceipt = this._enableKitchenReceipt.IsChecked.ToString();
                        setting.NumberOfKitchenReceipts = Convert.ToInt32(this._numberOfKitchenReceipts.Text);
                        setting.KitchenInvPrintOpt = this._kitchenPrinterOption.IsChecked.ToString();
                        setting.NameOfKitchenInvPrinter = this._kitchenPrinterName.Text;
                        setting.KitchenInvPaperSize = this._kitchenRpaperSize.SelectedValue.ToString();

                        setting.EnablePOSWithPV = this._enablePOSWithPV.IsChecked.ToString();
                        setting.EnablePOSPrintConfirmation = this._enablePOSPrintConfirmation.IsChecked.ToString();

                        setting.EnablePOSWithDQW = this._enablePOSWithDQW.IsChecked.ToString();
                        setting.EnablePOSWithCS = this._enablePOSWithCS.IsChecked.ToString();
                        setting.CustomerScreenImgsDir = this._posCSImages.Text;
                          
                    SettingsM SettingsM = new SettingsM();
                    SettingsM.Update(setting);

                    // Same post-save steps as the insert branch: apply the theme, start the
                    // one-second timer, and show the confirmation.
                    ApplyColors(CBGC, CTC, CDBGC, AppSettingImage);

                    // Set the time interval in how many seconds you need to take action
                    delayforlastmessage.Interval = new TimeSpan(0, 0, 1); //1sec
                    delayforlastmessage.Tick += Delayforlastmessage_Tick; //this line combines the behavior of the `delayforlastmessage`-object with the actual queried action (whatever you want to prompt after a few seconds)                         
                    delayforlastmessage.Start(); // start the timer after you define the time interval and peformed actions

                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Message", "Application Settings has been Saved.", "Setting");
                }
                catch (Exception)
                {
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to update this new Record.", "Setting");
                }
            }
            #endregion 
        }

        /// <summary>
        /// DelayForLastMessage_Tick is a function to have a delay before showing last message
        /// Add in files namespace using System.Windows.Threading;
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Delayforlastmessage_Tick(object sender, EventArgs e)
        {
            // With an interval of one second, the first tick makes the counter 2 and the second
            // makes it 3. The window therefore closes about two seconds after the save.
            alarmCounter++;

            if (alarmCounter == 3)
            {
                delayforlastmessage.Stop();
                Close();
                return;
            }
        }

        /// <summary>
        /// Apply the selected colours and icon to the application
        /// </summary>
        private void ApplyColors(string cbgc, string ctc, string cdbgc, string iconimg)
        {
            // Overwrites the application-wide Material Design primary brushes, so every window
            // that uses these resources changes colour, not just this one.
            SolidColorBrush hueLightBrush = new SolidColorBrush();
            hueLightBrush.Color = (Color)ColorConverter.ConvertFromString("#" + cbgc);
            Application.Current.Resources["PrimaryHueLightBrush"] = hueLightBrush;
            // The light and mid keys share a single brush instance built from the background
            // colour.
            Application.Current.Resources["PrimaryHueMidBrush"] = hueLightBrush;

            SolidColorBrush hueDarkBrush = new SolidColorBrush();
            hueDarkBrush.Color = (Color)ColorConverter.ConvertFromString("#" + cdbgc);
            // The dark key gets the top-bar colour, which by default is the 80% shade computed in
            // Bbgc_SelectedColorChanged.
            Application.Current.Resources["PrimaryHueDarkBrush"] = hueDarkBrush;

            SolidColorBrush hueForegroundBrush = new SolidColorBrush();
            hueForegroundBrush.Color = (Color)ColorConverter.ConvertFromString("#" + ctc);
            // All three foreground keys share one brush built from the text colour.
            Application.Current.Resources["PrimaryHueLightForegroundBrush"] = hueForegroundBrush;
            Application.Current.Resources["PrimaryHueMidForegroundBrush"] = hueForegroundBrush;
            Application.Current.Resources["PrimaryHueDarkForegroundBrush"] = hueForegroundBrush;

            // Only this window's icon is replaced here.
            this.Icon = new CommonUE().GetAppIconImage(iconimg);
        }

        /// <summary>
        /// Scale a colour down to the given percentage of its brightness
        /// </summary>
        private Color DarkerColor(Color color, float correctionfactory = 50f)
        {
            // Each channel is scaled independently to correctionfactory percent. For example, with
            // 80, R=200 becomes 200/100*80 = 160 and G=128 becomes 102.4, which the byte cast
            // truncates to 102.
            var red = (float)color.R;
            var green = (float)color.G;
            var blue = (float)color.B;

            return Color.FromRgb((byte)(red / 100 * correctionfactory), (byte)(green / 100 * correctionfactory), (byte)(blue / 100 * correctionfactory));
        }

        /// <summary>
        /// Click the buttun to add image in
        /// </summary>
        private void _SelectImgBtn_Click(object sender, RoutedEventArgs e)
        {         
            // The dialog only allows a single file, filtered to common image extensions.
            OpenFileDialog dlg = new OpenFileDialog();

            //Default value of multiselect property is false
            dlg.Multiselect = false;
            dlg.Filter = "Image Files(*.jpg; *.jpeg; *.gif; *.bmp; *.png)|*.jpg; *.jpeg; *.gif; *.bmp; *.png";

            // ShowDialog returns bool?, so comparing with true treats both false and null as a
            // cancel.
            if (dlg.ShowDialog() == true)
            {
                // dlg.FileName to read images from FilePath
                var fileBytes = File.ReadAllBytes(dlg.FileName ?? "");
                // Convert Image to Base64String
                var base64EncodedImage = Convert.ToBase64String(fileBytes);
                // The whole file is held in memory as Base64 text, and this is the form in which
                // it is saved to the record.
                AppSettingImage = base64EncodedImage;
                // The packaged logo path is passed as the second argument to GetProfileImage along
                // with the new Base64 data to update the preview.
                AppIconImage.Source = new CommonUE().GetProfileImage(base64EncodedImage, @"pack://application:,,,/assets/_imgs/appLogo.png");
            }
            else
            {
                // Cancelling the picker disables saving until the error dialog closes.
                _SaveBtn.IsEnabled = false;
                DialogBox.ShowMDDialogBox("Error Message", "Please select a icon picture for your application .", "Setting");
            }
        }

        /// <summary>        
        /// Get bbgc background colour
        /// </summary>
        private void Bbgc_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color?> e)
        {
            // SelectedColor is nullable, and a cleared picker leaves the stored colours unchanged.
            if (bbgc.SelectedColor.HasValue)
            {
                Color selectedColor = bbgc.SelectedColor.Value;
                // An 80 percent factor gives the top-bar shade. For example, picking (255,128,0)
                // yields CBGC "FF8000" and CDBGC "CC6600".
                Color darkerColor = this.DarkerColor(bbgc.SelectedColor.Value, 80);

                // The "X2" format always writes two upper-case hex digits per channel, so the
                // result is always six characters and alpha is dropped.
                CBGC = selectedColor.R.ToString("X2") + selectedColor.G.ToString("X2") + selectedColor.B.ToString("X2");
                CDBGC = darkerColor.R.ToString("X2") + darkerColor.G.ToString("X2") + darkerColor.B.ToString("X2");
            }
        }

        /// <summary>        
        /// Get ctc font colour
        /// </summary>
        private void Btc_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color?> e)
        {
            if (btc.SelectedColor.HasValue)
            {
                Color selectedColor = btc.SelectedColor.Value;                 
                // Only the RGB channels are kept, in the same six-digit form as CBGC.
                CTC = selectedColor.R.ToString("X2") + selectedColor.G.ToString("X2") + selectedColor.B.ToString("X2");
            }
        }


        /// <summary>
        /// If we type in any text that isn't a number, cancel the input
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _numberOfCustomerReceipts_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Setting Handled to true stops the typed text from reaching the box.
            e.Handled = CheckInputTextIsNumber(sender, e.Text);
        }

        /// <summary>
        /// If we type in any text that isn't a number, cancel the input
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _numberOfKitchenReceipts_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = CheckInputTextIsNumber(sender, e.Text);
        }

        /// <summary>
        /// This function if when we type in any text it will check if its number or not before we add to numerictextbox
        /// </summary>
        private bool CheckInputTextIsNumber(object sender, string Value)
        {
            // Returns true, meaning reject, when the typed text contains any character outside
            // 0-9. For example, "7" returns false and is accepted, while "a" returns true and is
            // blocked.
            var regex = new Regex("[^0-9]+");
            if (regex.IsMatch(Value))
            {
                if (!(Value == ".") || !((System.Windows.Controls.TextBox)(sender)).Text.Contains(Value))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Event handler for _enableCustomerReceipt
        /// </summary>
        private void _enableCustomerReceipt_Click(object sender, RoutedEventArgs e)
        {
            // The count box is editable only while its receipt type is enabled, matching the state
            // the constructor sets from the record.
            if (_enableCustomerReceipt.IsChecked == true)
            {
                _numberOfCustomerReceipts.IsEnabled = true;
            }
            else
            {
                _numberOfCustomerReceipts.IsEnabled = false;
            }
        }

        /// <summary>
        /// Event handler for _enableKitchenReceipt
        /// </summary>
        private void _enableKitchenReceipt_Click(object sender, RoutedEventArgs e)
        {
            if (_enableKitchenReceipt.IsChecked == true)
            {
                _numberOfKitchenReceipts.IsEnabled = true;
            }
            else
            {
                _numberOfKitchenReceipts.IsEnabled = false;
            }
        }

        /// <summary>
        /// Event handler for _customerPrinterOption
        /// </summary>
        private void _customerPrinterOption_Click(object sender, RoutedEventArgs e)
        {
            // Checking the option disables the printer-name box. The typed name is still saved
            // either way.
            if (_customerPrinterOption.IsChecked == true)
            {
                _customerPrinterName.IsEnabled = false;
            }
            else
            {
                _customerPrinterName.IsEnabled = true;
            }
        }

        /// <summary>
        /// Event handler for _kitchenPrinterOption
        /// </summary>
        private void _kitchenPrinterOption_Click(object sender, RoutedEventArgs e)
        {
            if (_kitchenPrinterOption.IsChecked == true)
            {
                _kitchenPrinterName.IsEnabled = false;
            }
            else
            {
                _kitchenPrinterName.IsEnabled = true;
            }
        }

        private void _posCSImages_GotFocus(object sender, RoutedEventArgs e)
        {
            // A Windows Forms folder browser opens every time the field gains focus, and it is
            // disposed by the using block.
            using (var fbd = new System.Windows.Forms.FolderBrowserDialog())
            {
                System.Windows.Forms.DialogResult result = fbd.ShowDialog();

                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    _posCSImages.Text = fbd.SelectedPath;
                    // Focus is cleared after both outcomes, so returning to the field raises
                    // GotFocus again and reopens the browser.
                    Keyboard.ClearFocus();
                }
                else
                {
                    // A cancelled folder choice disables saving until the error dialog is closed.
                    // The previous path is left in the box.
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message", "Please select a directory of images for Customer Screen.", "Setting");
                    Keyboard.ClearFocus();
                }
            }
        }

        private void _enablePOSWithCS_Click(object sender, RoutedEventArgs e)
        {
            // The folder field is usable only while the customer-screen option is checked.
            if (_enablePOSWithCS.IsChecked == true)
            {
                _posCSImages.IsEnabled = true;
            }
            else
            {
                _posCSImages.IsEnabled = false;
            }
        }
         
      
        /// <summary>
        /// Creates or deletes the registry entry as soon as the box is clicked, without waiting for
        /// Save and without writing to the settings record.
        /// </summary>
        private void enableDatabaseFileVerfication_Click(object sender, RoutedEventArgs e)
        {
            if (enableDatabaseFileVerfication.IsChecked == true)
            {
                DatabaseFileVerification dbfv = new DatabaseFileVerification();
                dbfv.createRegistry();
            }
            else
            {
                DatabaseFileVerification dbfv = new DatabaseFileVerification();
                dbfv.deleteRegistry();
            }
        }

        private void _copyLastSaleOrderNumber_Click(object sender, RoutedEventArgs e)
        {
            // An empty or null result is reported as an error instead of putting an empty string
            // on the clipboard.
            var lastSaleNumber = new DatabaseFileVerification().getLastSaleOrderNumber();

            if (!string.IsNullOrEmpty(lastSaleNumber))
            {
                Clipboard.SetText(lastSaleNumber);
            }
            else
            {
                DialogBox.ShowMDDialogBox("Error Message", "Either your database file verification feature is not enabled or you haven't started entering your sale.", "Setting");
            }
        }

        private void openlogFile_Click(object sender, RoutedEventArgs e)
        {
            // Opens error.log from the application's base directory in Notepad. The path is built
            // by plain string concatenation.
            System.Diagnostics.Process Proc = new System.Diagnostics.Process();
             Proc.StartInfo.FileName = @"notepad.exe";
             Proc.StartInfo.Arguments = AppDomain.CurrentDomain.BaseDirectory + "error.log"; 
             Proc.Start();
        }

         
        #endregion
    }
}
