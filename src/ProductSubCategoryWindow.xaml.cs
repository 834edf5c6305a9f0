/*
 * Adds or edits one product sub-category record in a WPF window. The constructor fills the
 * Category and Status combo boxes and, for a nonzero id, loads the stored record into the form and
 * remembers its HSN code and category. The save handler checks the fields in a fixed order, then
 * calls Insert or Update on Model.ProductSubCategoryM. After a successful save it starts a
 * one-second timer that closes the window. Error branches usually disable the save button, and
 * DialogHost_DialogClosing turns it back on when the message dialog closes.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Win32;

namespace POS
{
    /// <summary>
    /// Interaction logic for ProductSubCategoryWindow.xaml.
    /// </summary>
    public partial class ProductSubCategoryWindow : Window
    {
        /// <summary>
        /// Runs only after a successful save, ticking once per second, and while it is enabled
        /// further save clicks are ignored.
        /// </summary>
        private DispatcherTimer delayforlastmessage;
        /// <summary>
        /// Base64 text of the chosen image; when it is null the save calls pass an empty string
        /// instead.
        /// </summary>
        private string SubCategoryImage { get; set; }
        private int RecordID { get; set; }
        private string CategoryID { get; set; }
        /// <summary>
        /// The HSN code as loaded, so an edit that keeps the same code skips the duplicate check.
        /// </summary>
        private string OriginalHsn { get; set; }

        /// <summary>
        /// Starts at 1 and counts timer ticks; Delayforlastmessage_Tick closes the window when it
        /// reaches 3.
        /// </summary>
        private int alarmCounter = 1;

        /// <summary>
        /// An id of 0 opens an empty form for a new record, and any other id tries to load that
        /// record.
        /// </summary>
        public ProductSubCategoryWindow(int id)
        {
            InitializeComponent();
            new Model.CommonUE().ApplyImgIcon(this);

            delayforlastmessage = new DispatcherTimer();
            Category.ItemsSource = new Model.ListsForCb().ProductCategoriesDefaultList();
            Category.SelectedIndex = 0;
            Status.ItemsSource = new Model.ListsForCb().StatusDefaultList();
            Status.SelectedIndex = 0;

            if (id != 0)
            {
                var v = new Model.ProductSubCategoryM().SelectSingleProductSubCategory(id, null);
                if (v != null)
                {
                    RecordID = id;
                    // Kept so _addNewCategory_Click can reselect this category after it reloads
                    // the list.
                    CategoryID = v.CategoryId.ToString();
                    SubCategoryName.Text = v.SubCategoryName;
                    SubCategoryHsn.Text = v.CategoryHsnCode;
                    OriginalHsn = v.CategoryHsnCode;
                    SubCategoryDesc.Text = v.SubCategoryDescription;
                    Category.SelectedValue = v.CategoryId;
                    subCategoryImage.Source = v.PCImage;
                    SubCategoryImage = v._Image;

                    // Matches the record's status text against DisplayText; with no match
                    // FindIndex returns -1, which leaves Status with no selection.
                    var p = new Model.ListsForCb().StatusDefaultList().FindIndex(a => a.DisplayText == v._Status);
                    Status.SelectedIndex = p;
                }
                else
                {
                    // When the record is missing, RecordID stays 0 and save is disabled until the
                    // dialog closes.
                    _SaveBtn.IsEnabled = false;
                    Model.DialogBox.ShowMDDialogBox("Error Message", "Unable to locate record.", "ProductSubCategory");
                }
            }
        }

        private void _WinBtnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void _SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            // Blocks a second insert or update during the delay before the window closes.
            if (delayforlastmessage.IsEnabled)
                return;
            // A null selection or a value of -1 both count as no category chosen.
            if (Category.SelectedValue == null || Convert.ToInt32(Category.SelectedValue) == -1)
            {
                Category.Focus();
                Model.DialogBox.ShowMDDialogBox("Error Message", "Please select a Category for Sub Category.", "ProductSubCategory");
                return;
            }
            else if (SubCategoryName.Text.Equals("") || string.IsNullOrEmpty(SubCategoryName.Text))
            {
                _SaveBtn.IsEnabled = false;
                SubCategoryName.Focus();
                Model.DialogBox.ShowMDDialogBox("Error Message", "Please enter your Sub Category name.", "ProductSubCategory");
                return;
            }
            else if (SubCategoryHsn.Text.Equals("") || string.IsNullOrEmpty(SubCategoryHsn.Text))
            {
                _SaveBtn.IsEnabled = false;
                SubCategoryHsn.Focus();
                Model.DialogBox.ShowMDDialogBox("Error Message", "Please enter your Sub Category HSN Code.", "ProductSubCategory");
                return;
            }
            else if ((RecordID == 0 || SubCategoryHsn.Text != OriginalHsn) && new Model.ProductSubCategoryM().CheckHSNExistsInSubCategories(SubCategoryHsn.Text))
            {
                _SaveBtn.IsEnabled = false;
                SubCategoryHsn.Focus();
                Model.DialogBox.ShowMDDialogBox("Error Message", "Please enter a different HSN Code for this Sub Category becuase this Hsn Code already Exists.", "ProductSubCategory");
                return;
            }
            else if (SubCategoryDesc.Text.Equals("") || string.IsNullOrEmpty(SubCategoryDesc.Text))
            {
                _SaveBtn.IsEnabled = false;
                SubCategoryDesc.Focus();
                Model.DialogBox.ShowMDDialogBox("Error Message", "Please enter your Sub Category description.", "ProductSubCategory");
                return;
            }
            else if (Status.Text.Equals("Select a Status"))
            {
                _SaveBtn.IsEnabled = false;
                Status.Focus();
                Model.DialogBox.ShowMDDialogBox("Error Message", "Please select a status.", "ProductSubCategory");
                return;
            }

            if (RecordID == 0)
            {
                try
                {
                    // New records also get the current date (MM/dd/yyyy), time (HH:mm:ss) and year
                    // as strings.
                    new Model.ProductSubCategoryM().Insert(Category.SelectedValue.ToString(), SubCategoryName.Text, SubCategoryHsn.Text,
                        SubCategoryDesc.Text, SubCategoryImage == null ? "" : SubCategoryImage,
                        Status.SelectedValue.ToString(), DateTime.Now.ToString("MM/dd/yyyy"),
                        DateTime.Now.ToString("HH:mm:ss"), DateTime.Now.ToString("yyyy"));

                    // The tick handler is attached on each successful save; the guard at the top
                    // of this method keeps a second save from running while the timer is on.
                    delayforlastmessage.Tick += Delayforlastmessage_Tick;
                    delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                    delayforlastmessage.Start();

                    _SaveBtn.IsEnabled = false;
                    Model.DialogBox.ShowMDDialogBox("Message", "A new Record has been added.", "ProductSubCategory");
                }
                catch (Exception)
                {
                    _SaveBtn.IsEnabled = false;
                    Model.DialogBox.ShowMDDialogBox("Error Message", "Unable to add this new Record.", "ProductSubCategory");
                }
            }
            else
            {
                try
                {
                    // Updates pass RecordID and no date fields.
                    new Model.ProductSubCategoryM().Update(RecordID, Category.SelectedValue.ToString(), SubCategoryName.Text,
                        SubCategoryHsn.Text, SubCategoryDesc.Text, SubCategoryImage == null ? "" : SubCategoryImage,
                        Status.SelectedValue.ToString());

                    delayforlastmessage.Tick += Delayforlastmessage_Tick;
                    delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                    delayforlastmessage.Start();

                    _SaveBtn.IsEnabled = false;
                    Model.DialogBox.ShowMDDialogBox("Message", "Record has been updated.", "ProductSubCategory");
                }
                catch (Exception)
                {
                    _SaveBtn.IsEnabled = false;
                    Model.DialogBox.ShowMDDialogBox("Error Message", "Unable to update this new Record.", "ProductSubCategory");
                }
            }
        }

        /// <summary>
        /// Worked example: alarmCounter goes from 1 to 2 on the first tick and from 2 to 3 on the
        /// second, so the window closes about two seconds after the save.
        /// </summary>
        private void Delayforlastmessage_Tick(object sender, EventArgs e)
        {
            alarmCounter++;
            if (alarmCounter == 3)
            {
                delayforlastmessage.Stop();
                Close();
            }
        }

        private void _SelectImgBtn_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Multiselect = false;
            ofd.Filter = "Image Files(*.jpg; *.jpeg; *.gif; *.bmp; *.png)|*.jpg; *.jpeg; *.gif; *.bmp; *.png";

            if (ofd.ShowDialog() == true)
            {
                // Reads the whole file into memory and stores it as base64, which is the form the
                // save calls send on.
                var test = Convert.ToBase64String(File.ReadAllBytes(ofd.FileName ?? ""));
                SubCategoryImage = test;
                // The pack URI is the fallback image passed to GetProfileImage.
                subCategoryImage.Source = new Model.CommonUE().GetProfileImage(test, "pack://application:,,,/assets/_imgs/items_category.png");
            }
            else
            {
                // Cancelling the file dialog keeps any image chosen before and shows a message;
                // save comes back on when that message closes.
                _SaveBtn.IsEnabled = false;
                Model.DialogBox.ShowMDDialogBox("Error Message", "Please select a picture for your sub category.", "ProductSubCategory");
            }
        }

        private void DialogHost_DialogClosing(object sender, MaterialDesignThemes.Wpf.DialogClosingEventArgs eventArgs)
        {
            // Runs when any dialog closes, including the success message; after a save the timer
            // guard still stops a repeat.
            _SaveBtn.IsEnabled = true;
        }

        private void _addNewCategory_Click(object sender, RoutedEventArgs e)
        {
            // Modal, so the list reload below runs only after the category window closes and picks
            // up any category added there.
            ProductCategoryWindow _cat = new ProductCategoryWindow(0);
            _cat.ShowDialog();

            Category.ItemsSource = null;
            Category.ItemsSource = new Model.ListsForCb().ProductCategoriesDefaultList();
            Category.SelectedIndex = 0;

            if (RecordID != 0)
            {
                // On an edit, puts back the record's own category, since the reload reset the
                // selection to index 0.
                Category.SelectedValue = CategoryID;
            }
        }
    }
}
