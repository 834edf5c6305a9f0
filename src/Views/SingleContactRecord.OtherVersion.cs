/*
 * User control that, once loaded, fetches one contact by the id given through RecordId and fills
 * its fields. The query runs on a BackgroundWorker, and every control update is marshalled back
 * through Dispatcher.Invoke. Images move between System.Drawing and WPF through in-memory streams:
 * a packaged placeholder is loaded first, and a stored picture replaces it when present. Employee
 * contacts also show their login name and role, taken from a JSON field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace POS.Views
{
    /// <summary>
    /// Interaction logic for SingleContactRecord.xaml
    /// </summary>
    public partial class SingleContactRecord : UserControl
    {
        /// <summary>
        /// Only builds the markup; all data loading waits for the Loaded event.
        /// </summary>
        public SingleContactRecord()
        {
            InitializeComponent();
        }

        ///ContactId Properity to Add Contact and Update The Contact
        int _RecordId = 0;
        /// <summary>
        /// Write-only, so callers can set the id but not read it back. It must be set before Loaded
        /// fires, because the worker reads _RecordId then.
        /// </summary>
        public int RecordId
        {
            set
            {
                _RecordId = value;
            }
        }

        /// <summary>
        /// ContactImage is replaced when a stored picture exists, while DefaultImage keeps the
        /// placeholder.
        /// </summary>
        private System.Drawing.Image ContactImage = null, DefaultImage = null;
        /// <summary>
        /// Both fields start from the same packaged placeholder image.
        /// </summary>
        public void LoadDefaultFace()
        {
            ContactImage = GetImage("pack://application:,,,/POS;component/Images/adduser.jpg");
            DefaultImage = GetImage("pack://application:,,,/POS;component/Images/adduser.jpg");
        }

        /// <summary>
        /// Decodes a pack URI image, re-encodes it as PNG into memory and hands the bytes to
        /// System.Drawing.
        /// </summary>
        private System.Drawing.Image GetImage(String imageLoc)
        {
            var uri = new Uri(imageLoc, UriKind.RelativeOrAbsolute);
            var src = BitmapFrame.Create(uri);
            var enc = new System.Windows.Media.Imaging.PngBitmapEncoder();
            enc.Frames.Add(BitmapFrame.Create(src));
            // The stream is left open because System.Drawing.Image.FromStream needs its stream for
            // the image's whole lifetime.
            var ms = new System.IO.MemoryStream();
            enc.Save(ms);
            return System.Drawing.Image.FromStream(ms);
        }

        //Backgroud processing worker to Queue Select the Query Date.
        System.ComponentModel.BackgroundWorker ViewContactBW = new System.ComponentModel.BackgroundWorker();
        /// <summary>
        /// Written by the worker thread and read inside the dispatcher callback that follows.
        /// </summary>
        Model.Contact contactModel = null;
        //When user control loaded update the View
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            //Loading the default header
            LoadDefaultFace();

            //Worker start doing background work to display stock pagination
            ViewContactBW.WorkerReportsProgress = true;
            // The DoWork handler is attached on each Loaded event before the worker starts.
            ViewContactBW.WorkerSupportsCancellation = true;

            // Runs on a pool thread; only the database query runs here, and every control write is
            // passed to the dispatcher.
            ViewContactBW.DoWork += (se, ev) =>
            {
                //Creating the Object from The model
                contactModel = new Model.ContactsM().SelectSingleContact(_RecordId);
                //Adding Controls with their respective Data and their properties
                this.Dispatcher.Invoke(() =>
                {
                    // All assignments from here on run on the UI thread inside Invoke, which
                    // blocks the worker until they finish.
                    SGNumber.Content = contactModel.SGroupNumber;

                    FirstName.Text = contactModel.CFirstName;
                    LastName.Text = contactModel.CLastName;

                    CBankName.Text = contactModel.BankName;
                    CBankAccTitle.Text = contactModel.BankAccountTitle;
                    CBankAccNo.Text = contactModel.BankAccountNumber;

                    Address.Text = contactModel.CAddress;

                    CMobile.Text = contactModel.CMobile;
                    CPhone.Text = contactModel.CPhone;

                    // Without a stored picture, nothing is assigned and the control keeps whatever
                    // image its markup shows.
                    if (contactModel.PImage != null)
                    {
                        // ImageConverter turns a byte array into a System.Drawing image.
                        System.Drawing.ImageConverter _IC = new System.Drawing.ImageConverter();
                        ContactImage = (System.Drawing.Image)_IC.ConvertFrom(contactModel.PImage);
                        // ConvertImage turns the System.Drawing image back into a WPF ImageSource.
                        ContactProfilePicture.ImageSource = ConvertImage(ContactImage);
                    }

                    // Formatted with the current culture's short date pattern.
                    ViewCreatedDate.Text = Convert.ToDateTime(contactModel.CreatedDate).ToShortDateString();

                    // Only contacts whose type is exactly Employee show the user details panel.
                    if (contactModel.ContactType.Equals("Employee"))
                    {
                        var jss = new JavaScriptSerializer();
                        ViewUserDetails.Visibility = Visibility.Visible;
                        // EmployeeUserDetails holds JSON that must map onto Model.User.
                        Model.User empUser = jss.Deserialize<Model.User>(contactModel.EmployeeUserDetails);
                        UserNameText.Text = empUser.UserName.ToString();
                        // The role name is looked up by the RoleId taken from that JSON.
                        UserRoleText.Content = new Model.ContactsM().GetRoleNameForEmployeeUser(empUser.RoleId);
                    }

                    // Set last, so bindings in the details panel see the same loaded contact.
                    ViewContactDetails.DataContext = contactModel;
                });
            };

            // Starts the background query once the handler is attached.
            ViewContactBW.RunWorkerAsync();
        }

        /// <summary>
        /// Converts a System.Drawing image to a WPF BitmapImage by writing it as BMP into memory.
        /// </summary>
        private System.Windows.Media.ImageSource ConvertImage(System.Drawing.Image ContactImage)
        {
            var bi = new System.Windows.Media.Imaging.BitmapImage();
            bi.BeginInit();
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            ContactImage.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
            // Rewinding to the start is required, because Save leaves the position at the end and
            // BitmapImage reads from the current position.
            ms.Position = 0;
            bi.StreamSource = ms;
            // EndInit decodes the stream that was set between BeginInit and EndInit.
            bi.EndInit();
            System.Windows.Media.ImageSource _CIS = bi;
            return _CIS;
        }
    }
}
