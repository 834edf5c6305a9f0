/*
 * Shows one product's stored details, read-only, and opens the product editor for users who are
 * allowed to edit. The constructor queues the loading work on the Dispatcher instead of running it
 * at once. By the time it runs, the creator has had the chance to set RecordId. The product is
 * then fetched once into the field p, and each detail goes into a TextBlock whose tooltip repeats
 * the same text. The tax column is resolved through addTaxLabels, and the edit handler reuses p
 * instead of querying again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using POS.Model;
using System.Drawing.Printing;
using System.Linq;
using System.Collections.Generic;

namespace POS.Views
{
    /// <summary>
    /// Interaction logic for SingleProductRecord.xaml
    /// </summary>
    public partial class SingleProductRecord : UserControl
    {
        /// <summary>
        /// Read only inside the queued load, so it must be set before the dispatcher runs that
        /// work, for example in an object initializer right after construction.
        /// </summary>
        public int RecordId { get; set; }

        /// <summary>
        /// Starts as an empty Product so the edit handler has a non-null object even before the
        /// load runs; the load then replaces it.
        /// </summary>
        Product p = new Product();
        public SingleProductRecord()
        {
            InitializeComponent();

            // BeginInvoke queues this lambda and returns, so the constructor finishes first and a
            // RecordId assigned after `new` is seen here.
            Dispatcher.BeginInvoke(new Action(() => {
                p = new ProductsM().SelectSingleRecord(RecordId);

                CategoryName.Text = p.CategoryName;
                CategoryName.ToolTip = CategoryName.Text;
                ProductType.Text = p.Type;
                ProductType.ToolTip = ProductType.Text;
                ProductName.Text = p.FullName;
                ProductName.ToolTip = ProductName.Text;
                ProductSKU.Text = p.Sku;
                ProductSKU.ToolTip = ProductSKU.Text;
                ProductCurrency.Text = p.CurrencyName;
                ProductCurrency.ToolTip = ProductCurrency.Text;
                ProductUnit.Text = p.UnitName;
                ProductUnit.ToolTip = ProductUnit.Text;
                ProductDimensions.Text = p.Dimensions;
                ProductDimensions.ToolTip = ProductDimensions.Text;
                ProductWeight.Text = p.Weight;
                ProductWeight.ToolTip = ProductWeight.Text;
                ProductManufacturer.Text = p.ManufecturerName;
                ProductManufacturer.ToolTip = ProductManufacturer.Text;
                ProductBrand.Text = p.BrandName;
                ProductBrand.ToolTip = ProductBrand.Text;
                ProductUPC.Text = p.UPC;
                ProductUPC.ToolTip = ProductUPC.Text;
                ProductMPN.Text = p.MPN;
                ProductMPN.ToolTip = ProductMPN.Text;
                ProductEAN.Text = p.EAN;
                ProductEAN.ToolTip = ProductEAN.Text;
                ProductISBN.Text = p.ISBN;
                ProductISBN.ToolTip = ProductISBN.Text;
                ProductReturnable.Text = p.ReturnableProduct;
                ProductReturnable.ToolTip = ProductReturnable.Text;
                ProductSalePrice.Text = p.SalePrice;
                ProductSalePrice.ToolTip = ProductSalePrice.Text;
                ProductSalePriceDescription.Text = p.SalePriceDesc;
                ProductSalePriceDescription.ToolTip = ProductSalePriceDescription.Text;
                ProductPurchasePrice.Text = p.PurchasePrice;
                ProductPurchasePrice.ToolTip = p.PurchasePrice;
                ProductPurchasePriceDescription.Text = p.PurchasePriceDesc;
                ProductPurchasePriceDescription.ToolTip = p.PurchasePriceDesc;
                ProductSaleTax.Text = p.TaxName;
                ProductSaleTax.ToolTip = p.TaxName;
                ProductTaxLabels.Text = addTaxLabels(p.TaxLabels);
                ProductTaxLabels.ToolTip = ProductTaxLabels.Text;
                ProductOpeningStock.Text = p.OpeningStock;
                ProductOpeningStock.ToolTip = p.OpeningStock;
                ProductOpeningStockValue.Text = p.OpeningStockValue;
                ProductOpeningStockValue.ToolTip = p.OpeningStockValue;
                ProductReorderValue.Text = p.ReorderValue;
                ProductReorderValue.ToolTip = p.ReorderValue;
                CheckProductBeforeSell.Text = p.CheckProductInStock;
                CheckProductBeforeSell.ToolTip = CheckProductBeforeSell.Text;
                ProductButtonCustomStyling.Text = p.CustomStyling;
                ProductButtonCustomStyling.ToolTip = ProductButtonCustomStyling.Text;
                ProductButtonCustomPicStyling.Text = p.CustomPicStyling;
                ProductButtonCustomPicStyling.ToolTip = ProductButtonCustomPicStyling.Text;
                // The stored button colour values carry no leading "#", so one is added for both
                // the text and the tooltip.
                ProductButtonBackgroundColor.Text = "#" + p.CustomBtnBgColor;
                ProductButtonBackgroundColor.ToolTip = "#" + p.CustomBtnBgColor;
                ProductButtonBorderColor.Text = "#" + p.CustomBtnBrdColor;
                ProductButtonBorderColor.ToolTip = "#" + p.CustomBtnBrdColor;
                ProductButtonTextColor.Text = "#" + p.CustomBtnTxtColor;
                ProductButtonTextColor.ToolTip = "#" + p.CustomBtnTxtColor;


                ProductImage.ImageSource = p.PImage;
                // Names of 7 or more characters are cut to their first 6, so "Coffee Beans" shows
                // as "Coffee". A 6-character name is shown whole.
                ProductShortName.Text = p.FullName.Length >= 7 ? p.FullName.Substring(0, 6) : p.FullName;




            }), null);
        }

        /// <summary>
        /// Turns a comma-separated list of tax IDs into a comma-separated list of tax names, for
        /// example "3,7" into "NameOf3,NameOf7", joined with no spaces. A null or empty input gives
        /// "". Each ID costs one TaxesM lookup.
        /// </summary>
        private string addTaxLabels(string tl)
        {
            string returnStr = "";
            if (!string.IsNullOrEmpty(tl))
            {
                List<string> x = tl.Split(',').ToList<string>();
                List<string> labels = new List<string>();
                foreach (var item in x)
                {
                    // Each item must be an integer string; a blank or non-numeric item makes
                    // Convert.ToInt32 throw, which stops the whole load.
                    int taxID = Convert.ToInt32(item);
                    var tax = new TaxesM().SelectSingleRecord(taxID);
                    // IDs that no longer match a tax record are dropped silently instead of
                    // leaving a gap in the list.
                    if (tax != null)
                        labels.Add(tax.FullName);
                }
                returnStr = string.Join(",", labels.ToArray());
            }
            return returnStr;
        }

        /////////////////// PRODUCTS OPTIONS RELATED EVENTS
        private void _editProduct_Click(object sender, RoutedEventArgs e)
        {
            var up = new UsersM();

            // Permissions are re-read on every click, so a change in the current user's rights
            // takes effect without reloading this view.
            var gcpr = up.GetCurrentUserPermissions();

            if (gcpr.EditPermissionForProduct)
            {

                // Uses the product already loaded for display rather than fetching it again by
                // RecordId.
                var product = p;

                if (product != null)
                {
                    // ShowDialog blocks until the editor closes. The fields in this view are not
                    // refreshed afterwards, so edits made there appear only when the view is built
                    // again.
                    ProductWindow db = new ProductWindow(Convert.ToInt32(product.ID), 1);
                    db.ShowDialog();
                }
                else
                {
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to edit selected record.", "Dashboard");
                }
            }
            else
                DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "Dashboard");
        }

    }
}
