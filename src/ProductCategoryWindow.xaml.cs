/*
 * Edits a single product category record: the constructor loads an existing record when given a
 * nonzero id. The colour pickers and the image button keep hex colour strings and a Base64 image
 * in private properties, and the save handler validates every field before inserting or updating
 * through ProductsCategoryM. Each validation or file-dialog failure disables the save button and
 * shows a dialog, and DialogHost_DialogClosing turns the button back on when that dialog closes.
 * After a successful save, a one-second DispatcherTimer closes the window on its second tick, and
 * while that timer runs further save clicks are ignored.
 */
using Microsoft.Win32;
using POS.Model;
using Xceed.Wpf.Toolkit;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.IO;
using System.Windows.Threading;

namespace POS
{
    /// <summary>
    /// Interaction logic for ProductCategoryWindow.xaml
    /// </summary>
    public partial class ProductCategoryWindow : Window
    {
        /// <summary>
        /// Base64 text of the chosen image file, or the stored value of a loaded record; null is
        /// saved as an empty string.
        /// </summary>
        private string ProductCategoryImage { get; set; }
        /// <summary>
        /// Zero means a new record is being added; any other value is the id passed to Update.
        /// </summary>
        private int RecordID { get; set; }
        /// <summary>
        /// HSN code as loaded, so that save can skip the duplicate-code check when an existing
        /// record keeps its code.
        /// </summary>
        private string OriginalHsn { get; set; }
        /// <summary>
        /// Button background, border and text colours as six hex digits without a leading '#',
        /// filled from the loaded record or the colour pickers; save refuses to proceed while any
        /// of the three is empty.
        /// </summary>
        private string BBGC { get; set; }
        private string BBC { get; set; }
        private string BTC { get; set; }

        /// <summary>
        /// Started only after a successful save; its running state also serves as the guard at the
        /// top of _SaveBtn_Click.
        /// </summary>
        DispatcherTimer delayforlastmessage;
        /// <summary>
        /// Starts at 1, so the second one-second tick brings it to 3 and closes the window about
        /// two seconds after the save.
        /// </summary>
        int alarmCounter = 1;
        public ProductCategoryWindow(int id)
        {
            this.InitializeComponent();
            new CommonUE().ApplyImgIcon(this);
            //--
            delayforlastmessage = new DispatcherTimer();
            //--
            Status.ItemsSource = new ListsForCb().StatusDefaultList();
            Status.SelectedIndex = 0;
            //--
            if (id != 0)
            {
                // A null result means no record was returned for this id, which the else branch
                // below reports.
                ProductCategory sr = new ProductsCategoryM().SelectSingleProductCategory(id, null);

                if (sr != null)
                {
                    RecordID = id;
                    ProductCategoryName.Text = sr.ProductCategoryName;
                    ProductCategoryHSNCode.Text = sr.ProductCategoryHsnCode;
                    OriginalHsn = sr.ProductCategoryHsnCode;
                    ProductCategoryDesc.Text = sr.ProductCategoryDescription;
                    //--
                    try
                    {
                        // Stored colours lack the '#', so it is prepended for ColorConverter; if a
                        // value cannot be parsed, the exception skips that picker and any after
                        // it, while BBGC, BBC and BTC below still receive the raw stored strings.
                        bbgc.SelectedColor = (Color)ColorConverter.ConvertFromString("#" + sr.BtnBgClr);
                        bbc.SelectedColor = (Color)ColorConverter.ConvertFromString("#" + sr.BtnBorderClr);
                        btc.SelectedColor = (Color)ColorConverter.ConvertFromString("#" + sr.BtnTextClr);
                    }
                    catch (Exception)
                    {

                    }
                    //--
                    productCategoryImage.Source = sr.PCImage;
                    ProductCategoryImage = sr._Image;
                    BBGC = sr.BtnBgClr;
                    BBC = sr.BtnBorderClr;
                    BTC = sr.BtnTextClr;
                    // FindIndex returns -1 when no list entry's DisplayText matches the stored
                    // status, which leaves the combo box with no selection.
                    int sc = new ListsForCb().StatusDefaultList().FindIndex(a => a.DisplayText == sr._Status);
                    Status.SelectedIndex = sc;
                }
                else
                {
                    // The button is disabled while the message is shown; DialogHost_DialogClosing
                    // turns it back on when the message closes.
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to locate record.", "ProductCategory");
                }
            }
        }

        private void _WinBtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void _SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            // Closing the success message re-enables the save button, so this check is what stops
            // a second insert or update during the two-second wait before the window closes.
            if (delayforlastmessage.IsEnabled)
                return;
            // Each check below disables save, focuses the offending control, shows a message and
            // returns before any database call; the button comes back through
            // DialogHost_DialogClosing.
            if (ProductCategoryName.Text.Equals("") || string.IsNullOrEmpty(ProductCategoryName.Text))
            {
                _SaveBtn.IsEnabled = false;
                ProductCategoryName.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter your product category name.", "ProductCategory");
                return;
            }
            if (ProductCategoryHSNCode.Text.Equals("") || string.IsNullOrEmpty(ProductCategoryHSNCode.Text))
            {
                _SaveBtn.IsEnabled = false;
                ProductCategoryHSNCode.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter your product category HSN Code.", "ProductCategory");
                return;
            }
            //--
            if ((RecordID == 0 || ProductCategoryHSNCode.Text != OriginalHsn) && new ProductsCategoryM().CheckProductCategoryHSNCodeAlreadyExists(ProductCategoryHSNCode.Text))
            {
                _SaveBtn.IsEnabled = false;
                ProductCategoryHSNCode.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter a different HSN Code for this product category becuase this Hsn Code already Exists.", "ProductCategory");
                return;
            }
            //--
            if (ProductCategoryDesc.Text.Equals("") || string.IsNullOrEmpty(ProductCategoryDesc.Text))
            {
                _SaveBtn.IsEnabled = false;
                ProductCategoryDesc.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please enter your product category description.", "ProductCategory");
                return;
            }
            //--
            if (string.IsNullOrEmpty(BBGC))
            {
                _SaveBtn.IsEnabled = false;
                bbgc.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a background color for product category button scheme.", "ProductCategory");
                return;
            }
            if (string.IsNullOrEmpty(BBC))
            {
                _SaveBtn.IsEnabled = false;
                bbc.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a border color for product category button scheme.", "ProductCategory");
                return;
            }
            if (string.IsNullOrEmpty(BTC))
            {
                _SaveBtn.IsEnabled = false;
                btc.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a text color for product category button scheme .", "ProductCategory");
                return;
            }
            //--
            if (Status.Text.Equals("Select a Status"))
            {
                _SaveBtn.IsEnabled = false;
                Status.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a status.", "ProductCategory");
                return;
            }
            //--
            if (RecordID == 0)
            {
                //--new product category record
                try
                {
                    // Insert also receives the creation date, time and year as separate strings,
                    // formatted as month/day/year, 24-hour time and a four-digit year.
                    new ProductsCategoryM().Insert(ProductCategoryName.Text, ProductCategoryHSNCode.Text, ProductCategoryDesc.Text,
                    BBGC, BBC, BTC, (ProductCategoryImage == null ? "" : ProductCategoryImage), Status.SelectedValue.ToString(),
                DateTime.Now.ToString("MM/dd/yyyy"), DateTime.Now.ToString("HH:mm:ss"), DateTime.Now.ToString("yyyy"));

                    // After a success the timer is running and further saves return early, so the
                    // Tick handler is attached once per window.
                    delayforlastmessage.Tick += Delayforlastmessage_Tick;
                    delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                    delayforlastmessage.Start();
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Message", "A new Record has been added.", "ProductCategory");
                }
                catch (Exception)
                {
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to add this new Record.", "ProductCategory");
                }
            }
            else
            {
                //--Update product category record
                try
                {
                    // Update takes RecordID and the edited fields but no date strings.
                    new ProductsCategoryM().Update(RecordID, ProductCategoryName.Text, ProductCategoryHSNCode.Text, ProductCategoryDesc.Text,
                     BBGC, BBC, BTC, (ProductCategoryImage == null ? "" : ProductCategoryImage), Status.SelectedValue.ToString());

                    delayforlastmessage.Tick += Delayforlastmessage_Tick;
                    delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                    delayforlastmessage.Start();
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Message", "Record has been updated.", "ProductCategory");
                }
                catch (Exception)
                {
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to update this new Record.", "ProductCategory");
                }
            }
        }

        /// <summary>
        /// Each one-second tick raises alarmCounter; reaching 3, on the second tick, stops the
        /// timer and closes the window.
        /// </summary>
        private void Delayforlastmessage_Tick(object sender, EventArgs e)
        {
            alarmCounter++;
            if (alarmCounter == 3)
            {
                delayforlastmessage.Stop();
                this.Close();
            }
        }

        /// <summary>
        /// The whole file is read and stored as Base64, and the preview is built from it by
        /// CommonUE.GetProfileImage together with a pack URI to an asset image.
        /// </summary>
        private void _SelectImgBtn_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog open = new OpenFileDialog();
            open.Multiselect = false;
            open.Filter = "Image Files(*.jpg; *.jpeg; *.gif; *.bmp; *.png)|*.jpg; *.jpeg; *.gif; *.bmp; *.png";
            if (open.ShowDialog() == true)
            {
                string _CompanyLogo = Convert.ToBase64String(File.ReadAllBytes(open.FileName ?? ""));
                ProductCategoryImage = _CompanyLogo;
                productCategoryImage.Source = new CommonUE().GetProfileImage(_CompanyLogo, "pack://application:,,,/assets/_imgs/items_category.png");
            }
            else
            {
                // Cancelling the dialog keeps any earlier image but still disables save and shows
                // a message until it is dismissed.
                _SaveBtn.IsEnabled = false;
                DialogBox.ShowMDDialogBox("Error Message", "Please select a picture for your product category.", "ProductCategory");
            }
        }

        private void Bbgc_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color?> e)
        {
            // The picker holds a nullable colour; when it has no value, the previous string is
            // left as it was.
            if (bbgc.SelectedColor.HasValue)
            {
                Color _ptval = (Color)bbgc.SelectedColor;
                // Alpha is dropped and each channel becomes two uppercase hex digits, e.g. R=255,
                // G=128, B=0 gives "FF8000", the '#'-less form the constructor parses.
                BBGC = _ptval.R.ToString("X2") + _ptval.G.ToString("X2") + _ptval.B.ToString("X2");
            }
        }

        private void Bbc_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color?> e)
        {
            if (bbc.SelectedColor.HasValue)
            {
                // Same conversion as the background picker, stored in BBC.
                Color _ptval = (Color)bbc.SelectedColor;
                BBC = _ptval.R.ToString("X2") + _ptval.G.ToString("X2") + _ptval.B.ToString("X2");
            }
        }

        private void Btc_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color?> e)
        {
            if (btc.SelectedColor.HasValue)
            {
                // Same conversion as the background picker, stored in BTC.
                Color _ptval = (Color)btc.SelectedColor;
                BTC = _ptval.R.ToString("X2") + _ptval.G.ToString("X2") + _ptval.B.ToString("X2");
            }
        }

        /// <summary>
        /// Every error and success path in this window disables save before showing its dialog;
        /// this restores the button when that dialog closes.
        /// </summary>
        private void DialogHost_DialogClosing(object sender, MaterialDesignThemes.Wpf.DialogClosingEventArgs eventArgs)
        {
            _SaveBtn.IsEnabled = true;
        }
    }
}
