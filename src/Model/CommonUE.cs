/*
 * Gathers helpers shared by many windows: decoding Base64 images into WPF bitmaps with fallbacks,
 * listing the dates in a range as dd/MM/yyyy text, tolerant boolean conversion, and turning a
 * nullable status into a column filter. ApplyColorsAndIcon and ApplyImgIcon read the logged-in
 * EmployeeId from Application.Current.Properties and look up that contact through ContactsM. They
 * then fetch the premises settings through SettingsM and either repaint the application-wide brush
 * resources and the window icon, or set only the icon. When no setting is found, the window gets
 * the packaged logo through GetAppIconImage(null), whose Base64 decode throws and falls back to
 * the pack URI.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;
using System.Net.Mail;

namespace POS.Model
{
    /// <summary>
    /// Class To Define Common User Methods Which Need To Be Accessible In Many Different Aspects Of Application.
    /// </summary>
    public class CommonUE
    {
        /// <summary>
        /// Always returns the same fixed message; a value assigned to it is accepted and discarded.
        /// </summary>
        public String accessErrorMsg
        {
            get { return "You don't have access to this part of application."; }
            set { }
        }

        /// <summary>
        /// Folder of the report files (HTML and PDF), one sub-folder per sale date.
        /// </summary>
        public String R_RFilesPath
        {
            // Concatenated directly onto BaseDirectory, giving a Reports entry in the executable's
            // folder; nothing here creates the folder.
            get { return AppDomain.CurrentDomain.BaseDirectory + "Reports"; }
        }

        public CommonUE()
        {

        }

        #region :: COMMON-METHODS ::

        /// <summary>
        /// Returns Profile Image in System.Windows.Media.Imaging.BitmapImage Form
        /// </summary>
        public BitmapImage GetProfileImage(string base64ImageString, string defaultString)
        {
            BitmapImage bitmapImage;
            // Tries the Base64 data first. If decoding or building the image throws, it loads
            // defaultString as a URI, and if that throws too it returns null.
            try
            {
                bitmapImage = new BitmapImage();
                // A malformed Base64 string throws FormatException here and a null one throws
                // ArgumentNullException; both send control to the fallback.
                byte[] imageByteAry = Convert.FromBase64String(base64ImageString);
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = new MemoryStream(imageByteAry);
                bitmapImage.EndInit();
            }
            catch (Exception)
            {
                try
                {
                    // A UriFormatException from a malformed defaultString is a SystemException, so
                    // it ends here with a null result.
                    bitmapImage = new BitmapImage(new Uri(defaultString));
                }
                catch (SystemException)
                {
                    bitmapImage = null;
                }
            }
            // Freezing makes a non-null bitmap read-only and usable from threads other than the
            // one that built it.
            if (!(bitmapImage is null))
                bitmapImage.Freeze();
            return bitmapImage;
        }

        public List<string> GetDateListBtwRange(DateTimeOffset startDate, DateTimeOffset endDate)
        {
            List<String> dts = new List<String>();
            try
            {
                // The span is rounded to whole days and the loop includes both ends, so 1 Jan to 3
                // Jan gives three entries: 01/01, 02/01 and 03/01. If endDate is before startDate,
                // days is negative and the list stays empty.
                TimeSpan span = endDate - startDate;
                int days = Convert.ToInt32(span.TotalDays);

                for (int i = 0; i <= days; i++)
                {
                    dts.Add(startDate.ToString("dd/MM/yyyy"));
                    startDate = startDate.AddDays(1);
                }
            }
            catch (Exception)
            {
            }
            // Any exception, such as AddDays passing DateTimeOffset.MaxValue, stops the loop, and
            // the dates collected so far are returned.
            return dts;
        }

        public Boolean ConvertToBooleanVHE(Object iValue)
        {
            Boolean oReturnValue = false;
            try
            {
                // Convert.ToBoolean accepts bool, numbers (nonzero is true) and the strings True
                // or False in any case, and null gives false. Input such as the string "1" throws
                // FormatException, which is swallowed, so the method returns false.
                oReturnValue = Convert.ToBoolean(iValue);
            }
            catch (Exception)
            {
            }
            return oReturnValue;
        }

        /// <summary>
        /// Returns Application Icon Image
        /// Sets Premises own icon if it has one or sets default icon.
        /// </summary>
        /// <param name="base64ImageString"></param>
        public BitmapImage GetAppIconImage(string base64ImageString)
        {
            BitmapImage bitmapImage;
            // Unlike GetProfileImage, this result is not frozen, and its fallback is the fixed
            // packaged logo with no second catch.
            try
            {
                bitmapImage = new BitmapImage();
                byte[] imageByteAry = Convert.FromBase64String(base64ImageString);
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = new MemoryStream(imageByteAry);
                bitmapImage.EndInit();
            }
            catch (Exception)
            {
                bitmapImage = new BitmapImage(new Uri("pack://application:,,,/assets/_imgs/gs-logo.png"));
            }
            return bitmapImage;
        }

        /// <summary>
        /// Applies Colores lo user window
        /// </summary>
        public void ApplyColorsAndIcon(Window w)
        {
            // A missing EmployeeId property becomes 0; a non-numeric value makes Convert.ToInt32
            // throw, and this method does not catch it.
            Int32 EmployeeId = Convert.ToInt32(Application.Current.Properties["EmployeeId"] == null ? "0" : Application.Current.Properties["EmployeeId"].ToString());
            ContactsM conMgr = new ContactsM();
            Contact Cons = conMgr.SelectSingleContact(EmployeeId);
            SettingsM appSetMgr = new SettingsM();
            // A missing contact and an empty PremisesId both lead to the settings lookup for
            // premises 0.
            Setting appSetting = appSetMgr.SelectSingleAppSetting(Convert.ToInt32(Cons != null ? (String.IsNullOrEmpty(Cons.PremisesId) ? "0" : Cons.PremisesId) : "0"));
            if (!(appSetting is null))
            {
                ApplyCustomColorsAndIcon(appSetting.ControlBackGroundColor, appSetting.ControlTextColor, appSetting.ControlTopBarColor, appSetting.AppImageIcon, w);
            }
            else
                w.Icon = GetAppIconImage(null);

        }

        /// <summary>
        /// Applies only icon
        /// </summary>
        public void ApplyImgIcon(Window w)
        {
            // Uses the same employee-to-premises lookup as ApplyColorsAndIcon, but leaves the
            // brush resources untouched.
            Int32 EmployeeId = Convert.ToInt32(Application.Current.Properties["EmployeeId"] == null ? "0" : Application.Current.Properties["EmployeeId"].ToString());
            ContactsM conMgr = new ContactsM();
            Contact Cons = conMgr.SelectSingleContact(EmployeeId);
            SettingsM appSetMgr = new SettingsM();
            Setting appSetting = appSetMgr.SelectSingleAppSetting(Convert.ToInt32(Cons != null ? (String.IsNullOrEmpty(Cons.PremisesId) ? "0" : Cons.PremisesId) : "0"));
            if (!(appSetting is null))
            {
                w.Icon = GetAppIconImage(appSetting.AppImageIcon);
            }
            else
                w.Icon = GetAppIconImage(null);

        }

        /// <summary>
        /// Builds an SQL equality fragment from a nullable flag: true appends '2', false appends
        /// '1', and null returns an empty string so the caller can omit the filter. For example,
        /// ("c_Status", true) gives c_Status='2'.
        /// </summary>
        public String getRecordStatus(String columnName, Boolean? recordStatus)
        {
            String recordStatusQ = columnName;
            if (recordStatus == true)
                recordStatusQ += "='2'";
            else
            if (recordStatus == false)
                recordStatusQ += "='1'";
            else
                recordStatusQ = "";
            return recordStatusQ;
        }
        #endregion

        #region :: PRIVATE-METHODS ::

        /// <summary>
        /// Each colour is a hex string without the leading #, such as FF8800; ColorConverter throws
        /// on any other form, and the exception reaches ApplyColorsAndIcon's caller. Writing into
        /// Application.Current.Resources replaces the app-level brushes under these keys, so any
        /// DynamicResource that uses them updates.
        /// </summary>
        private void ApplyCustomColorsAndIcon(String cbgc, String ctc, String cdbgc, String iconimg, Window w)
        {

            // Control Apllication Body
            SolidColorBrush brushAB = new SolidColorBrush();
            brushAB.Color = (Color)ColorConverter.ConvertFromString("#" + cbgc);
            // One body brush serves both the Light and the Mid hue keys.
            Application.Current.Resources["PrimaryHueLightBrush"] = brushAB;
            Application.Current.Resources["PrimaryHueMidBrush"] = brushAB;

            // Control Application Top Dark Bar
            SolidColorBrush brushTB = new SolidColorBrush();
            brushTB.Color = (Color)ColorConverter.ConvertFromString("#" + cdbgc);
            Application.Current.Resources["PrimaryHueDarkBrush"] = brushTB;

            SolidColorBrush brushText = new SolidColorBrush();
            brushText.Color = (Color)ColorConverter.ConvertFromString("#" + ctc);
            Application.Current.Resources["PrimaryHueLightForegroundBrush"] = brushText;
            // The single text brush becomes the foreground for all three hue keys.
            Application.Current.Resources["PrimaryHueMidForegroundBrush"] = brushText;
            Application.Current.Resources["PrimaryHueDarkForegroundBrush"] = brushText;

            w.Icon = GetAppIconImage(iconimg);

            Color myColor = (Color)ColorConverter.ConvertFromString("#" + cbgc);

            myColor = Color.FromRgb((Byte)(myColor.R * .5), (Byte)(myColor.G * .5), (Byte)(myColor.B * .5));

        }
        #endregion


    }
}
