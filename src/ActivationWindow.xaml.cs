/*
 * Activates the application from a key, either typed in by the user or fetched from an online
 * service, and saves the resulting license to Key.lic in the current directory. The typed path
 * validates and disassembles the key against the machine id shown in productId. The cloud path
 * sends the machine id, exchanges the returned message for a product key, and checks fields read
 * from the validated key bytes before saving. After a typed-key success, a one-second timer closes
 * the window on its second tick. If premises, employee contacts and users are all empty at that
 * point, it then opens their setup windows in turn.
 */
using FoxLearn.License;
using MaterialDesignThemes.Wpf;
using POS.Model;
using System;
using System.IO;
using System.Windows;
using System.Windows.Threading;

namespace POS
{
    /// <summary>
    /// Interaction logic for ActivationWindow.xaml
    /// </summary>
    public partial class ActivationWindow : Window
    {
        /// <summary>
        /// Timer that delays closing so the success message can be read; it is started only after a
        /// typed key has been saved.
        /// </summary>
        private DispatcherTimer delayforlastmessage;
        /// <summary>
        /// Starts at 1 and rises on each tick, so the window closes on the second tick, about two
        /// seconds after Start.
        /// </summary>
        private int alarmCounter = 1;

        public ActivationWindow()
        {
            InitializeComponent();
            delayforlastmessage = new DispatcherTimer();
            _ActivateBtn.Focus();
            // The typed-key KeyManager is built from this machine id, so a key validates only
            // against the id shown here.
            productId.Text = ComputerInfo.GetComputerId();
            CommonUE commonUE = new CommonUE();
            commonUE.ApplyImgIcon(this);
        }

        private void _ActivateBtn_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(activationKey.Text))
            {
                // The button stays disabled while the dialog is open; DialogHost_DialogClosing
                // turns it back on.
                _ActivateBtn.IsEnabled = false;
                _ActivateBtn.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter activation key.", "Activate");
                return;
            }
            var keyManager = new KeyManager(productId.Text);
            String userKey = activationKey.Text;
            // ValidKey takes the key by ref, and the value left in userKey after the call is what
            // gets disassembled and saved.
            if (keyManager.ValidKey(ref userKey))
            {
                var kv = new KeyValuesClass();
                // If disassembly fails, nothing is saved and no message is shown.
                if (keyManager.DisassembleKey(userKey, ref kv))
                {
                    var licInfo = new LicenseInfo();
                    licInfo.ProductKey = userKey;
                    licInfo.FullName = "POS";
                    // The expiry date is copied only for time-limited keys; for other types Day,
                    // Month and Year keep their defaults.
                    if (kv.Type == LicenseType.TimeLimit)
                    {
                        licInfo.Day = kv.Expiration.Day;
                        licInfo.Month = kv.Expiration.Month;
                        licInfo.Year = kv.Expiration.Year;
                    }
                    // The license path is built from the process's current working directory,
                    // which need not be the executable's folder.
                    var filename = string.Format("{0}\\Key.lic", Directory.GetCurrentDirectory());
                    keyManager.SaveSuretyFile(filename, licInfo);
                    _ActivateBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Message", "Your Application has been activated.", "Activate");
                    // The tick handler is attached only here, so the timer never runs unless a
                    // license file was just saved.
                    delayforlastmessage.Tick += new EventHandler(Delayforlastmessage_Tick);
                    delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                    delayforlastmessage.Start();
                }
            }
            else
            {
                _ActivateBtn.IsEnabled = false;
                DialogBox.ShowMDDialogBox("Error Message", "Your Activation key is invalid.", "Activate");

            }
        }

        private void Delayforlastmessage_Tick(object sender, EventArgs e)
        {
            alarmCounter++;
            // Stopping at exactly 3 means no further ticks arrive, so the setup check below runs
            // once.
            if (alarmCounter == 3)
            {
                delayforlastmessage.Stop();
                this.Close();
                // Setup runs only when all three counts are zero or less. Each window is modal, so
                // premises, then an employee contact, then a user are created in that order.
                if (new PremisesM().GetTotalNumberOfRecords("") <= 0 && new ContactsM().GetTotalNumberOfContacts("", "Employee") <= 0 && new UsersM().GetTotalNumberOfRecords("") <= 0)
                {
                    PremisesWindow premisesWindow = new PremisesWindow(0);
                    premisesWindow.ShowDialog();
                    ContactWindow contactWindow = new ContactWindow("Employee", 0);
                    contactWindow.ShowDialog();
                    UserWindow userWindow = new UserWindow(0);
                    userWindow.ShowDialog();
                }
            }
        }

        private void _WinBtnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Fires when a dialog of the host closes and re-enables the Activate button that was
        /// disabled before each message.
        /// </summary>
        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            _ActivateBtn.IsEnabled = true;
        }

        /// <summary>
        /// Disables the grid and shows the spinner until the end. The service calls and key parsing
        /// run inside Task.Run, and their results are read back on the UI thread after each await.
        /// </summary>
        private async void _ActivateCloudBtn_Click(object sender, RoutedEventArgs e)
        {
            this.MainGrid.IsEnabled = false;
            loadingIcon.Visibility = Visibility.Visible;

            string computerInfo = "";
            dynamic result = null;
            await System.Threading.Tasks.Task.Run(() =>
            {
                computerInfo = POS.Licensing.ComputerInfo.GetComputerId();
                POS.Licensing.CloudLicesneActivation cloudLic = new POS.Licensing.CloudLicesneActivation();
                result = cloudLic.SubmitSoftwareId(computerInfo);
            });

            // Goes on only when the response has both "error" and "message" keys; the message
            // value becomes the input of the second request.
            if (result != null && doesPropertyExist(result, "error", null) && doesPropertyExist(result, "message", null))
            {
                await System.Threading.Tasks.Task.Run(() =>
                {
                    result = new POS.Licensing.CloudLicesneActivation().SubmitSoftwareProductId(result["message"]);
                });

                if (result != null && doesPropertyExist(result, "error", null) && doesPropertyExist(result, "message", null))
                {
                    // The second response's message is treated as the product key to validate and
                    // save.
                    string productId = result["message"];
                    byte[] hBytes = new byte[2];
                    byte[] pBytes = new byte[2];
                    byte[] vBytes = new byte[2];
                    byte[] eBytes = new byte[2];
                    byte[] tBytes = new byte[2];
                    byte[] dBytes = new byte[5];
                    byte[] rBytes = new byte[2];
                    byte[] fBytes = new byte[2];
                    POS.Licensing.KeyManager km = null;
                    await System.Threading.Tasks.Task.Run(() =>
                    {
                        // The KeyManager here is built from the hex form of the machine id, while
                        // the raw id was what went to the service.
                        computerInfo = POS.Licensing.ComputerInfo.GetHexString(computerInfo);
                        km = new POS.Licensing.KeyManager(computerInfo);
                        byte[] key = km.ValidKey(ref productId);
                        using (System.IO.MemoryStream ms = new System.IO.MemoryStream(key))
                        {
                            // Each read fills only the first byte of a two-byte buffer and leaves
                            // the second at zero. On a little-endian machine, BitConverter.ToInt16
                            // then yields that byte's value; for example, a byte of 4 gives 4.
                            ms.Read(hBytes, 0, 1);
                            ms.Read(pBytes, 0, 1);
                            ms.Read(vBytes, 0, 1);
                            ms.Read(eBytes, 0, 1);
                            ms.Read(tBytes, 0, 1);
                            // Four bytes are read into a five-byte buffer, so its last byte stays
                            // zero.
                            ms.Read(dBytes, 0, 4);
                            ms.Read(rBytes, 0, 1);
                            ms.Read(fBytes, 0, 1);
                            byte[] authKey = ms.ToArray();
                        }
                    });
                    short hValue = BitConverter.ToInt16(hBytes, 0);
                    short pValue = BitConverter.ToInt16(pBytes, 0);
                    short vValue = BitConverter.ToInt16(vBytes, 0);
                    short eValue = BitConverter.ToInt16(eBytes, 0);
                    short tValue = BitConverter.ToInt16(tBytes, 0);
                    short rValue = BitConverter.ToInt16(fBytes, 0);
                    bool validKey = true;
                    // Each field must equal a fixed expected value. Any mismatch rejects the key
                    // and shows the cloud-profile error instead of saving.
                    if (hValue != 4 || pValue != 2 || vValue != 2 ||
                        tValue != 0 || rValue != 1)
                    {
                        validKey = false;
                    }
                    if (validKey)
                    {
                        var kv = new POS.Licensing.KeyValuesClass();
                        // DisassembleKey's return value is not checked here; kv is used as it
                        // stands afterwards.
                        km.DisassembleKey(productId, ref kv);
                        var licInfo = new POS.Licensing.LicenseInfo();
                        licInfo.ProductKey = productId;
                        licInfo.FullName = "POS";
                        if (kv.Type == POS.Licensing.LicenseType.TimeLimit)
                        {
                            licInfo.Day = kv.Expiration.Day;
                            licInfo.Month = kv.Expiration.Month;
                            licInfo.Year = kv.Expiration.Year;
                        }
                        var filename = string.Format("{0}\\Key.lic", Directory.GetCurrentDirectory());
                        km.SaveSuretyFile(filename, licInfo);
                        DialogBox.ShowMDDialogBox("Message", "Your Application has been activated.", "Activate");
                    }
                    else
                    {
                        DialogBox.ShowMDDialogBox("Error Message", "Unable to activate your application, kindly contact your system administrator to check your cloud profile of your license.", "Activate");
                    }
                }
                else
                {
                    DialogBox.ShowMDDialogBox("Error Message", "Online activation service not working, kindly contact your system administrator.", "Activate");
                }
            }
            else
            {
                DialogBox.ShowMDDialogBox("Error Message", "Online activation service not working, kindly contact your system administrator.", "Activate");
            }
            // Runs after every message branch, restoring the grid and hiding the spinner.
            this.MainGrid.IsEnabled = true;
            loadingIcon.Visibility = Visibility.Collapsed;

        }

        /// <summary>
        /// Tests for a key by indexing and treating KeyNotFoundException as absent; any other
        /// exception propagates. With a non-empty subname, the dotted key name + "." + subname must
        /// also exist; for example, "error" and "code" check "error.code".
        /// </summary>
        public static Boolean doesPropertyExist(dynamic obj, string name, string subname)
        {
            try
            {
                var value = obj[name];
                if (!String.IsNullOrEmpty(subname))
                    value = obj[name + "." + subname];
                return true;
            }
            catch (System.Collections.Generic.KeyNotFoundException)
            {
                return false;
            }
        }
    }
}
