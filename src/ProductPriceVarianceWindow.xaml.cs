/*
 * Edits one price variant in a dialog window and hands the result back through the public record
 * property, which save replaces with a new PriceVariance built from the text boxes before closing.
 * The price boxes filter typed text through CheckInputTextIsNumber, so only digits and at most one
 * decimal point get in. The default checkbox is limited by the _checkDefaultsDS value from the
 * caller together with the record's existing default flag. Each rejection disables save and shows
 * a message, and DialogHost_DialogClosing re-enables the button.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MaterialDesignThemes.Wpf;
using POS.Model;

namespace POS
{
    /// <summary>
    /// Interaction logic for ProductPriceVarianceWindow.xaml
    /// </summary>
    public partial class ProductPriceVarianceWindow : Window
    {
        /// <summary>
        /// Supplied by the caller; zero and positive values lead to different rules in
        /// DefaultPVInDynamicSelection_Checked.
        /// </summary>
        private int _checkDefaultsDS;
        /// <summary>
        /// Read by the caller after the window closes; it holds the passed variant until a
        /// successful save replaces it, so closing without saving leaves it as given, possibly
        /// null.
        /// </summary>
        public PriceVariance record { get; set; }
        public ProductPriceVarianceWindow(PriceVariance pv, int checkDefaultsDS)
        {
            this.InitializeComponent();
            new CommonUE().ApplyImgIcon(this);
            this._checkDefaultsDS = checkDefaultsDS;

            if (pv != null)
            {
                this.record = pv;
                FullName.Text = pv.FullName;
                PurchasePrice.Text = pv.PurchasePrice.ToString();
                SellPrice.Text = pv.SellPrice.ToString();
                // The default flag is kept as the string "Yes" or "No"; anything other than "Yes"
                // leaves the box unchecked.
                DefaultPVInDynamicSelection.IsChecked = (pv.isDefaultInDynamicSelection.Equals("Yes")) ? true : false;
            }
        }
        private void _SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(FullName.Text))
            {
                _SaveBtn.IsEnabled = false;
                FullName.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please Enter Full Name.", "ProductPriceVariance");
                return;
            }
            if (string.IsNullOrEmpty(PurchasePrice.Text))
            {
                _SaveBtn.IsEnabled = false;
                PurchasePrice.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please Enter Purchase Price.", "ProductPriceVariance");
                return;
            }
            if (string.IsNullOrEmpty(SellPrice.Text))
            {
                _SaveBtn.IsEnabled = false;
                SellPrice.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please Enter Sell Price.", "ProductPriceVariance");
                return;
            }
            else
            {
                // The new object carries only these four fields; no other value from the original
                // record is copied into it.
                record = new PriceVariance
                {
                    FullName = FullName.Text,
                    PurchasePrice = Convert.ToDouble(PurchasePrice.Text),
                    SellPrice = Convert.ToDouble(SellPrice.Text),
                    isDefaultInDynamicSelection = (DefaultPVInDynamicSelection.IsChecked == true) ? "Yes" : "No"
                };

                this.Close();
            }
        }
        private void _WinBtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            _SaveBtn.IsEnabled = true;
        }

        /// <summary>
        /// Setting Handled to true rejects the typed text, so the helper returns true for input
        /// that must be blocked.
        /// </summary>
        private void PurchasePrice_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = CheckInputTextIsNumber(sender, e.Text);
        }

        private void SellPrice_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = CheckInputTextIsNumber(sender, e.Text);
        }
        private bool CheckInputTextIsNumber(object sender, String Value)
        {
            // Matches digits with at most one '.', and also the empty string; anything else, such
            // as a letter or "-", falls through to return true and is blocked.
            Regex reg = new Regex(@"^[0-9]*(?:\.[0-9]*)?$");
            if (reg.IsMatch(Value))
            {
                //can be decimal, but only 1 decimal point
                if (!(Value == ".") || !((TextBox)sender).Text.Contains(Value))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// When _checkDefaultsDS is zero, checking stays allowed if there is no record, if its flag
        /// is empty, or if it is "No". When the value is positive, checking stays allowed only if
        /// the record is already "Yes". Any other case, including zero with a record flagged "Yes"
        /// or a negative value, unchecks the box and reports an error.
        /// </summary>
        private void DefaultPVInDynamicSelection_Checked(object sender, RoutedEventArgs e)
        {
            //--------Add Price Variance
            if (this._checkDefaultsDS == 0)
            {
                if (this.record == null)
                {
                    DefaultPVInDynamicSelection.IsChecked = true;
                    return;
                }
                else if (string.IsNullOrEmpty(this.record.isDefaultInDynamicSelection))
                {
                    DefaultPVInDynamicSelection.IsChecked = true;
                    return;
                }
            }
            //--------Update Price Variance
            if (this._checkDefaultsDS > 0)
            {
                if (this.record != null && this.record.isDefaultInDynamicSelection.Equals("Yes"))
                {
                    //--allow change of default
                    DefaultPVInDynamicSelection.IsChecked = true;
                    return;
                }
            }
            //--------Add or Update Price Variance
            if (this._checkDefaultsDS == 0)
            {
                if (this.record != null && this.record.isDefaultInDynamicSelection.Equals("No"))
                {
                    //--allow change of default
                    DefaultPVInDynamicSelection.IsChecked = true;
                    return;
                }
            }
            //--do not allow change of default
            DefaultPVInDynamicSelection.IsChecked = false;
            // Save stays disabled until the message is dismissed, and focus moves to the sell
            // price box.
            this._SaveBtn.IsEnabled = false;
            SellPrice.Focus();
            DialogBox.ShowMDDialogBox("Error Message", "You can not set more than one default price variant.", "ProductPriceVariance");
        }
    }
}
