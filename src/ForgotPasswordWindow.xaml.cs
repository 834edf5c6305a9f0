/*
 * Drives a three-step password reset for an employee found by email address. The first click sends
 * a random numeric code to a remote service and saves it for that contact; the second checks the
 * typed code against the stored one; the third saves a new password and then closes the window
 * after a short timer. Each step hides its own input and button and shows the next pair, so each
 * later step becomes reachable only after the one before succeeds. Every error dialog is shown
 * with its button disabled, and closing the dialog enables the buttons again.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Net.Http;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Web.Script.Serialization;

namespace POS
{
    /// <summary>
    /// Interaction logic for ForgotPasswordWindow.xaml
    /// </summary>
    public partial class ForgotPasswordWindow : Window
    {
        /// <summary>
        /// Set by the first step and read by the verify and save steps, which only become visible
        /// once it holds a contact.
        /// </summary>
        Model.Contact cntct;
        Model.User usr;
         
        DispatcherTimer delayforlastmessage;
        /// <summary>
        /// Tick count for the close delay; it starts at 1, so the window closes on the second tick.
        /// </summary>
        int alarmCounter = 1;

        public ForgotPasswordWindow()
        {
            InitializeComponent(); 
            new Model.CommonUE().ApplyImgIcon(this);
            delayforlastmessage = new DispatcherTimer();
        }

        private void _forgotPasswordBtn_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(emailId.Text))
            {
                // The button stays disabled until the dialog closes and DialogHost_DialogClosing
                // enables it again.
                _forgotPasswordBtn.IsEnabled = false;
                emailId.Focus();
                Model.DialogBox.ShowMDDialogBox("Error Message", "Please enter employee email address.", "ForgotPassword");
                return;
            }
            
            cntct = new Model.ContactsM().SelectSingleContactByEmail(emailId.Text);
            if (cntct == null)
            {
                _forgotPasswordBtn.IsEnabled = false;
                emailId.Focus();
                Model.DialogBox.ShowMDDialogBox("Error Message", "unable to find any employee associated to this email address.", "ForgotPassword");
                return;
            }

            try
            {
                int min = 10, max = 100000;
                byte[] randomBytes = new byte[4];
                using (var rng = new RNGCryptoServiceProvider())
                {
                    rng.GetBytes(randomBytes);
                }
                // Maps four random bytes into the range 10 to 99999 by taking the remainder modulo
                // 99990 and adding 10; for example, an unsigned value of 200000 gives 200000 %
                // 99990 = 20, so the code is "30".
                int verificationVal = min + (int)(BitConverter.ToUInt32(randomBytes, 0) % (uint)(max - min));
                string passwdResetCode = verificationVal.ToString();
                
                var dataobj = SubmitResetPasswordRequest(emailId.Text, passwdResetCode);
                // The reply must be a JSON object that has both "error" and "message"; a null
                // reply or a missing key counts as a send failure.
                if (dataobj != null && doesPropertyExist(dataobj, "error") && doesPropertyExist(dataobj, "message"))
                {
                    if (System.Convert.ToBoolean(dataobj["error"]) == true)
                    {
                        _forgotPasswordBtn.IsEnabled = false;
                        Model.DialogBox.ShowMDDialogBox("Error Message", "unable to send request to your provided email address, check your internet connection.", "ForgotPassword");
                    }
                    else
                    { 
                        // The code is stored only after the service reports no error, so the
                        // verify step compares against a code that was actually sent.
                        new Model.UsersM().updateResetPasswordCode(cntct.ID, passwdResetCode);
                        emailId.Visibility = Visibility.Hidden;
                        _forgotPasswordBtn.Visibility = Visibility.Hidden;
                        verificationCode.Visibility = Visibility.Visible;
                        _verifycodeBtn.Visibility = Visibility.Visible;
                    }
                }
                else 
                {
                    _forgotPasswordBtn.IsEnabled = false;
                    Model.DialogBox.ShowMDDialogBox("Error Message", "unable to send request to your provided email address, check your internet connection.", "ForgotPassword");
                }
            }
            catch (Exception)
            {
                _forgotPasswordBtn.IsEnabled = false;
                Model.DialogBox.ShowMDDialogBox("Error Message", "unable to send request to your provided email address, check your internet connection.", "ForgotPassword");
            }

        }

        /// <summary>
        /// Posts the email address and reset code as JSON to the configured service and waits
        /// synchronously for the reply. It returns the deserialized body only for HTTP 200, and
        /// null for any other status or any exception.
        /// </summary>
        public dynamic SubmitResetPasswordRequest(string emailAddr, string passResetCode)
        {
            dynamic answer = null;
            try
            {
                // The reset code is written without quotes, so it is sent as a JSON number.
                StringContent newJsonData = new StringContent("{\"EmailAddress\" : \"" + emailAddr + "\"," +
                                                               "\"PasswordResetCode\" : " + passResetCode + "}",
                                                               Encoding.UTF8, "application/json");
                HttpClient client;
                WebRequestHandler handler;
                GetClientAndHandler(out handler, out client, System.Configuration.ConfigurationManager.AppSettings["PasswordResetServiceAddress"]);
                // The path is relative and is resolved against the BaseAddress taken from the
                // PasswordResetServiceAddress app setting.
                HttpResponseMessage mailResponse = client.PostAsync("/pos/passwordreset.php", newJsonData).Result;
                if (mailResponse.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var contents = mailResponse.Content.ReadAsStringAsync();
                    contents.Wait();
                    answer = new JavaScriptSerializer().DeserializeObject(contents.Result);
                }
            }
            catch (Exception )
            {
                answer = null;
            }
            return answer;
        }

        /// <summary>
        /// Builds an HttpClient over a new WebRequestHandler, gives it a base address and clears
        /// the default Accept headers.
        /// </summary>
        private static void GetClientAndHandler(out WebRequestHandler handler, out HttpClient client, string Addr)
        {
            handler = CreateWebRequestHandler();
            client = new HttpClient(handler);
            client.BaseAddress = new Uri(Addr);
            client.DefaultRequestHeaders.Accept.Clear();
        }

        private static WebRequestHandler CreateWebRequestHandler()
        {
            WebRequestHandler handler = new WebRequestHandler(); 

            return handler;
        }

        /// <summary>
        /// Looks in the current user's personal store for certificates whose subject name matches
        /// the argument, keeping only valid ones, and returns the first match.
        /// </summary>
        private static X509Certificate2 GetClientCertificate(string IC)
        {
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.OpenExistingOnly);
            var certCollection = store.Certificates.Find(X509FindType.FindBySubjectName, IC, true);
            return certCollection[0];
        }

        private void _verifycodeBtn_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(verificationCode.Text))
            {
                _verifycodeBtn.IsEnabled = false;
                verificationCode.Focus();
                Model.DialogBox.ShowMDDialogBox("Error Message", "Please enter verification code.", "ForgotPassword");
                return;
            }
            // Uses the contact chosen in the first step; a null result means the code did not
            // match.
            usr = new Model.UsersM().VerifyResetPasswordVerificationCode(cntct.ID, verificationCode.Text);
            if (usr == null)
            {
                _verifycodeBtn.IsEnabled = false;
                verificationCode.Focus();
                Model.DialogBox.ShowMDDialogBox("Error Message", "entered verification code is not valid.", "ForgotPassword");
                return;
            }

            verificationCode.Visibility = Visibility.Hidden;
            _verifycodeBtn.Visibility = Visibility.Hidden;
            PassWord.Visibility = Visibility.Visible;
            _saveBtn.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Indexes the object by name and treats only KeyNotFoundException as absence; with the
        /// dictionary that JavaScriptSerializer gives for a JSON object, a missing key throws that
        /// exception, and any other exception is passed to the caller.
        /// </summary>
        public static bool doesPropertyExist(dynamic obj, string name)
        {
            try
            {
                var value = obj[name];
                return true;
            }
            catch (KeyNotFoundException)
            {
                return false;
            }
        }

        /// <summary>
        /// Enables all three buttons when any dialog closes, undoing the disabling done before each
        /// error or message dialog.
        /// </summary>
        private void DialogHost_DialogClosing(object sender, MaterialDesignThemes.Wpf.DialogClosingEventArgs eventArgs)
        {
            _forgotPasswordBtn.IsEnabled = true;
            _verifycodeBtn.IsEnabled = true;
            _saveBtn.IsEnabled = true;
        }

        private void _saveBtn_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(PassWord.Password))
            {
                _saveBtn.IsEnabled = false;
                PassWord.Focus();
                Model.DialogBox.ShowMDDialogBox("Error Message", "Please enter new password.", "ForgotPassword");
                return;
            }
            // The password is saved before the timer starts, so a failure inside the try block
            // below does not undo it.
            new Model.UsersM().ChangePassword(cntct.ID, PassWord.Password);

            try
            {
                // Adds the tick handler on each successful save before starting a one-second
                // timer.
                delayforlastmessage.Tick += new EventHandler(delayforlastmessage_Tick);
                delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                delayforlastmessage.Start();

                Model.DialogBox.ShowMDDialogBox("Message", "A new password has been saved.", "ForgotPassword");
                _saveBtn.IsEnabled = false;
            }
            catch (Exception)
            {
                _saveBtn.IsEnabled = false;
                Model.DialogBox.ShowMDDialogBox("Error Message", "Unable to save new password.", "ForgotPassword");
            }
        }

        private void delayforlastmessage_Tick(object sender, EventArgs e)
        {
            alarmCounter = alarmCounter + 1;
            // With the counter starting at 1, the window closes about two seconds after the
            // success message.
            if (alarmCounter == 3)
            {
                delayforlastmessage.Stop();
                this.Close();
            }
        }
    }
}
