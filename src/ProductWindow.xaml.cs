/*
 * Runs a five-tab wizard that creates, edits or copies one product record. The constructor fills
 * every lookup combo box. For a nonzero id it also loads the stored product into the controls, its
 * tax labels into tList and its price variants into pvList. Next, Previous and the tab headers all
 * go through TabsSettings, which checks the tab being left and refuses to move while a check
 * fails. On the last tab Next becomes Save: it builds a Product from the controls and has
 * ProductsM insert or update it, and a one-second timer then closes the window.
 */
using FoxLearn.License;
using Microsoft.Win32;
using POS.Model;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

using System.Printing;
using System.IO.Ports;
using Xceed.Wpf.Toolkit;
using System.IO;
using MaterialDesignThemes.Wpf;
using System.Windows.Media.Animation;

namespace POS {
    public partial class ProductWindow : Window
    {
        #region "Global Variable "

        /// <summary>
        /// Set from the Content of whichever product type radio button is checked, and saved as the
        /// product's Type.
        /// </summary>
        private string productType { get; set; }
        /// <summary>
        /// This field and the next two hold the button background, border and text colours as six
        /// hex digits with no leading '#'. They are filled from the loaded record or by the colour
        /// picker handlers, and "0" is saved while one is still null.
        /// </summary>
        private string BBGC { get; set; }
        private string BBC { get; set; }
        private string BTC { get; set; }
        /// <summary>
        /// The product picture as a Base64 string, either the chosen file's bytes or the value
        /// loaded from the record.
        /// </summary>
        private string productImage { get; set; }

        /// <summary>
        /// Index of the tab the wizard is moving to, from 0 (general) to 4 (button design). A Next
        /// click after saving pushes it to 5, which TabsSettings leaves unhandled.
        /// </summary>
        private int _btnsIndex = 0;
        /// <summary>
        /// Index of the tab currently shown, whose fields TabsSettings checks before leaving it. It
        /// is -1 until the first tab is shown, so that first call skips every check.
        /// </summary>
        private int _lastIndex = -1;
        /// <summary>
        /// 1 means the next Next click stores the record. TabsSettings sets it only on reaching tab
        /// 4, and Previous clears it.
        /// </summary>
        private int _SaveCondition = 0;

         
        /// <summary>
        /// Nonzero only when an existing product is edited in place. It stays 0 for a new product
        /// or a copy, which makes Save insert and turns on the SKU and UPC duplicate checks.
        /// </summary>
        private int RecordID { get; set; } = 0;
        /// <summary>
        /// This ID and the ones below keep the values loaded from the record. When the user adds a
        /// new lookup entry and its list is reloaded, the add-new handlers use them to restore the
        /// original selection.
        /// </summary>
        private string CategoryID { get; set; }  
        private string SubCategoryID { get; set; }  
        private string CurrencyID { get; set; }  
        private string UnitID { get; set; }  
        private string ManufacturerID { get; set; }  
        private string BrandID { get; set; }
        private string TaxID { get; set; }

        /// <summary>
        /// Configured and started only after a successful save; its ticks close the window.
        /// </summary>
        DispatcherTimer delayforlastmessage;
        /// <summary>
        /// Counts timer ticks starting from 1; the window closes when the count reaches 3.
        /// </summary>
        private int alarmCounter = 1;


        /// <summary>
        /// Tax labels shown in ListViewDetails. Only their Ids are saved, joined into a
        /// comma-separated string.
        /// </summary>
        List<TaxLabel> tList;

        /// <summary>
        /// Price variants shown in PVListViewDetails and passed to the product on save.
        /// </summary>
        List<PriceVariance> pvList;
        /// <summary>
        /// Stored variants the user has removed from pvList, deleted by ID when an existing record
        /// is updated.
        /// </summary>
        List<PriceVariance> pvdList;
        #endregion


        /// <summary>
        /// User Defined Function 
        /// </summary>

        public ProductWindow(int id,int prodCopyCondition)
        {
            // An id of 0 opens a blank form. Otherwise the product is loaded: prodCopyCondition 1
            // edits it in place, and any other value leaves RecordID at 0, so Save inserts a new
            // product seeded from the loaded values.
            InitializeComponent();

            CommonUE c0 = new CommonUE();
            c0.ApplyImgIcon(this);
            

            // Each lookup combo gets a fresh default list and starts on its first entry. For a
            // loaded record these selections are overridden further down.
            ProductCategory.ItemsSource = new ListsForCb().ProductCategoriesDefaultList();
            ProductCategory.SelectedIndex = 0;

            ProductCurrency.ItemsSource = new ListsForCb().CurrenciesDefaultList();
            ProductCurrency.SelectedIndex = 0;

            ProductUnit.ItemsSource = new ListsForCb().ProductUnitsDefaultList();
            ProductUnit.SelectedIndex = 0;

           
            ProductManufacturer.ItemsSource = new ListsForCb().ProductManufacturersDefaultList();
            ProductManufacturer.SelectedIndex = 0;

            ProductBrand.ItemsSource = new ListsForCb().ProductBrandsDefaultList();
            ProductBrand.SelectedIndex = 0;

            ProductTax.ItemsSource = new ListsForCb().ProductTaxesDefaultList();
            ProductTax.SelectedIndex = 0;

            Status.ItemsSource = new ListsForCb().StatusDefaultList();
            Status.SelectedIndex = 0;


            // Only created here; its interval, Tick handler and start are set after a save.
            delayforlastmessage = new DispatcherTimer();
            // Raising Click on the first tab header runs _general_Info_Click, which shows tab 0.
            // Since _lastIndex is still -1, no field checks run on this first call.
            _general_Info.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));

            // The tab handler raised above does not touch these lists, so creating them after it
            // is enough.
            tList = new List<TaxLabel>();

            pvList = new List<PriceVariance>();
            pvdList = new List<PriceVariance>();
            

            // The list views are bound to plain List instances, which raise no change
            // notifications. For that reason every later change to tList or pvList is followed by
            // Items.Refresh.
            ListViewDetails.ItemsSource = tList;

            PVListViewDetails.ItemsSource = pvList;
             
            if(id != 0)
            {
                Product sr = new ProductsM().SelectSingleRecord(id);

                // A null result means no stored product has this id; the else branch below handles
                // that case.
                if (sr != null)
                {

                    // Only condition 1 records the id, so saving updates this product. Any other
                    // value keeps RecordID at 0 and the window acts as a copy.
                    if(prodCopyCondition == 1)
                    {
                        RecordID = id;
                    }
                    

                    // Any Type other than "Good / Item" checks the second radio button. Either
                    // radio's Checked handler then sets productType.
                    if (sr.Type.Equals("Good / Item"))
                    {
                        ProductType.IsChecked = true;
                    }
                    else
                    {
                        ProductType_.IsChecked = true;
                    }

                    // Setting the category fires ProductCategory_SelectionChanged. The
                    // sub-category list is then rebuilt here and the stored sub-category selected
                    // explicitly, because SubCategoryID is not yet assigned when that handler
                    // runs.
                    ProductCategory.SelectedValue = sr.CategoryId.ToString();
                    CategoryID = sr.CategoryId.ToString();

                     ProductSubCategory.ItemsSource = new ListsForCb().ProductSubCategoriesListByCategory(sr.CategoryId.ToString());
                    
                    ProductSubCategory.SelectedValue = sr.SubCategoryId;
                    SubCategoryID = sr.SubCategoryId.ToString();
                    ProductName.Text = sr.FullName;
                    ProductSku.Text = sr.Sku;

                    ProductCurrency.SelectedValue = sr.CurrencyId.ToString();
                    CurrencyID = sr.CurrencyId.ToString();
                    
                    ProductUnit.SelectedValue = sr.UnitId.ToString();
                    UnitID = sr.UnitId.ToString();
                    ProductDimensions.Text = sr.Dimensions;
                    ProductWeight.Text = sr.Weight;

               

                    ProductBrand.SelectedValue = sr.BrandId.ToString();
                    BrandID = sr.BrandId.ToString();

                    ProductManufacturer.SelectedValue = sr.ManufecturerId.ToString();
                    ManufacturerID = sr.ManufecturerId.ToString();

                    ProductUpc.Text = sr.UPC;
                    ProductMPN.Text = sr.MPN;
                    ProductEAN.Text = sr.EAN;
                    ProductISBN.Text = sr.ISBN;

                    ProductSellingPrice.Text = sr.SalePrice;
                    ProductSellingDescription.Text = sr.SalePriceDesc;
                    ProductPurchasePrice.Text = sr.PurchasePrice;
                    ProductPurchaseDescription.Text = sr.PurchasePriceDesc;

                    // TaxID is stored a few lines below for the same restore after reloading the
                    // tax list.
                    ProductTax.SelectedValue = sr.TaxId.ToString();

                    // A record that uses price variation keeps the single selling and purchase
                    // fields disabled and enables the variant list instead, matching what
                    // _enablePriceVariation_Click does.
                    if (sr.CheckPriceVar.Equals("Yes"))
                    {
                        _enablePriceVariation.IsChecked = true;
                        ProductSellingPrice.IsEnabled = false;
                        ProductSellingDescription.IsEnabled = false;
                        ProductPurchasePrice.IsEnabled = false;
                        ProductPurchaseDescription.IsEnabled = false;
                        _addPriceVar.IsEnabled= true;
                        PVListViewDetails.IsEnabled = true;
                    }
                    

                    // Rebuilds tList from the stored comma-separated tax label IDs.
                    addTaxLabels(sr.TaxLabels);
                    

                    isTaxable.IsChecked = sr.isTaxable;
                    TaxID = sr.TaxId.ToString();
                    isTaxIncluded.IsChecked = sr.isTaxIncluded;
                    

                    // Each stored flag is compared with "Yes"; any other value leaves its check
                    // box at the XAML default.
                    if (sr.ReturnableProduct.Equals("Yes"))
                    {
                        _returnableProduct.IsChecked = true;
                    }
                    if (sr.CookableProduct.Equals("Yes"))
                    {
                        _cookableProduct.IsChecked = true;
                    }

                    ProductOpeningStock.Text = sr.OpeningStock;
                    ProductOpeningStockValue.Text = sr.OpeningStockValue;
                    ProductStockReorderLevel.Text = sr.ReorderValue;
                    if (sr.CheckProductInStock.Equals("Yes"))
                    {
                        _checkProductInStock.IsChecked = true;
                    }

                    if (sr.ShowSubCatCon.Equals("Yes"))
                    {
                        _rptRcptShowSCCond.IsChecked = true;
                    }
                    if (sr.CustomStyling.Equals("Yes"))
                    {
                        _btnCustomStyling.IsChecked = true;
                        bbgc.IsEnabled = true;
                        bbc.IsEnabled = true;
                        btc.IsEnabled = true;
                    }
                    if (sr.CustomPicStyling.Equals("Yes"))
                    {
                        _btnCustomPicStyling.IsChecked = true;
                    }
                    else
                    {
                        _btnCustomPicStyling.IsChecked = false;
                    }
                    // Kept as loaded, so an unchanged record saves the same colours even if the
                    // picker handlers never run.
                    BBGC = sr.CustomBtnBgColor;
                    BBC = sr.CustomBtnBrdColor;
                    BTC = sr.CustomBtnTxtColor;
                    
                    try
                    {
                        // Prefixing "#" lets ColorConverter parse the stored digits; for example
                        // "FF8000" gives R 255, G 128, B 0. Any parse failure is swallowed and
                        // leaves the pickers as they were.
                        bbgc.SelectedColor = (System.Windows.Media.Color?)ColorConverter.ConvertFromString("#" + sr.CustomBtnBgColor);
                        bbc.SelectedColor = (System.Windows.Media.Color?)ColorConverter.ConvertFromString("#" + sr.CustomBtnBrdColor);
                        btc.SelectedColor = (System.Windows.Media.Color?)ColorConverter.ConvertFromString("#" + sr.CustomBtnTxtColor);
                    }
                    catch (Exception)
                    { }

                    // The stored Base64 text is kept so that saving without choosing a new file
                    // keeps the same picture.
                    productImage = sr._Image;
                    ProfileImage.Source = sr.PImage;

                   



                    //Price Variance Code 

                    if(sr.priceVariances.Count > 0)
                    {
                        // Each variant keeps its stored ID so that a later removal can queue it
                        // for deletion.
                        // A copy's variants get ID 0, so saving inserts them under the copy.
                        foreach(var pvi in sr.priceVariances)
                        {
                            pvList.Add(new PriceVariance()
                            {
                                ID = prodCopyCondition == 1 ? pvi.ID : 0,
                                FullName = pvi.FullName,
                                PurchasePrice = pvi.PurchasePrice,
                                SellPrice = pvi.SellPrice,
                                isDefaultInDynamicSelection = pvi.isDefaultInDynamicSelection
                            });
                        }

                        // Needed because pvList raises no change notifications to the bound list
                        // view.
                        PVListViewDetails.Items.Refresh();
                    }


                    // Deferred to the window's Loaded event. The toggle is checked only when the
                    // stored status is exactly "Active / Enable".
                    this.Loaded += (s, e) =>
                    {
                        status.IsChecked = sr._Status.Equals("Active / Enable") ? true : false;
                    };
                     
                }
                else
                {
                    // No record with this id was found. Next is disabled and an error dialog is
                    // shown, and the form stays blank.
                    _NextBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to locate record.", "Product");
                }
            }

          
        }

        /// <summary>
        /// Turns a comma-separated list of tax IDs such as "3,7" into tList entries, each named
        /// from its TaxesM record. A null or empty string adds nothing. A non-numeric piece makes
        /// Convert.ToInt32 throw, and a tax that cannot be found leaves LabelName null because of
        /// the ?. operator.
        /// </summary>
        void addTaxLabels(string tl)
        {
            if (!string.IsNullOrEmpty(tl))
            {
                List<string> ort = tl.Split(',').ToList<string>();

                foreach(var t in ort)
                {
                    int tll = Convert.ToInt32(t);
                    tList.Add(new TaxLabel()
                    {
                        Id = tll,
                        LabelName = new TaxesM().SelectSingleRecord(tll)?.FullName,
                        IsSelected = false
                    });
                }
                

                ListViewDetails.Items.Refresh();
            }
        }

        /// <summary>
        /// Checks the tab being left (_lastIndex) and then shows tab btnsIndex. On the first failed
        /// check it sets _btnsIndex back to the failing tab, disables Next, shows an error and
        /// returns without switching. Tab clicks, Next and Previous are therefore all blocked the
        /// same way. Example: on tab 0 with an empty name, Next sets _btnsIndex to 1; this method
        /// finds the name empty, puts _btnsIndex back to 0 and stays on the general tab.
        /// </summary>
        private void TabsSettings(int btnsIndex)
        {

            // Leaving the general tab needs a category whose value is neither null nor -1.
            if(_lastIndex == 0)
            {
                //Validation 
                if ((ProductCategory.SelectedValue == null) ||(Convert.ToInt32(ProductCategory.SelectedValue) == -1))
                {
                    _btnsIndex = 0;
                    _NextBtn.IsEnabled = false;
                    ProductCategory.Focus();
                    DialogBox.ShowMDDialogBox("Error Message", "Please select a Category for product.","Product");
                    return;
                }
            }

            if (_lastIndex == 0)
            { 
                // Checks for an empty product name.
                if (ProductName.Text.Equals("") || string.IsNullOrEmpty(ProductName.Text))
                {
                    _btnsIndex = 0;
                    _NextBtn.IsEnabled = false;
                    ProductName.Focus();
                    DialogBox.ShowMDDialogBox("Error Message", "Please enter product Name.","Product");
                    return;
                }
            }


            if (_lastIndex == 0)
            {
                // Checks for an empty SKU.
                if (ProductSku.Text.Equals("") || string.IsNullOrEmpty(ProductSku.Text))
                {
                    _btnsIndex = 0;
                    _NextBtn.IsEnabled = false;
                    ProductSku.Focus();
                    DialogBox.ShowMDDialogBox("Error Message", "Please enter product SKU.", "Product");
                    return;
                }
            }


            if (_lastIndex == 0)
            {
                // SKU uniqueness is checked only while RecordID is 0. A new product or a copy may
                // not reuse an existing SKU, while an edited product can keep its own.
                if (new ProductsM().CheckProductAlreadyExistSku(ProductSku.Text)&&(RecordID == 0))
                {
                    _btnsIndex = 0;
                    _NextBtn.IsEnabled = false;
                    Status.Focus();
                    DialogBox.ShowMDDialogBox("Error Message", "A product already exist with the same SKU.", "Product");
                    return;
                }
            }

            if (_lastIndex == 0)
            {
                // An empty UPC skips the database check; a filled one must be unused when RecordID
                // is 0, as with the SKU.
                if (!string.IsNullOrEmpty(ProductUpc.Text))
                {
                    if (new ProductsM().CheckProductAlreadyExistUpc(ProductUpc.Text) && (RecordID == 0))
                    {
                        _btnsIndex = 0;
                        _NextBtn.IsEnabled = false;
                        Status.Focus();
                        DialogBox.ShowMDDialogBox("Error Message", "A product already exist with the same UPC.", "Product");
                        return;
                    }
                }
                    
            }


            /// Last Index 1 //


            if(_lastIndex == 1)
            {
                // With price variation off, a selling price is required. With it on, the next
                // check requires at least one variant instead.
                if (_enablePriceVariation.IsChecked == false)
                {
                    if (ProductSellingPrice.Text.Equals("") || string.IsNullOrEmpty(ProductSellingPrice.Text))
                    {
                        _btnsIndex = 1;
                        _NextBtn.IsEnabled = false;
                        ProductSellingPrice.Focus();
                        DialogBox.ShowMDDialogBox("Error Message", "Please enter product Selling price.", "Product");
                        return;
                    }
                }
            }


            if (_lastIndex == 1)
            {
                if(_enablePriceVariation.IsChecked == true && pvList.Count == 0)
                {
                    _btnsIndex = 1;
                    _NextBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message", "Please add price in different variation for your product.", "Product");
                    return;
                }
            }


            if (_lastIndex == 2)
            {
                // The tax is checked by comparing the combo's displayed text with the placeholder
                // entry's text, not by its value.
                if (ProductTax.Text.Equals("Select a Product Tax"))
                {
                    _btnsIndex = 2;
                    _NextBtn.IsEnabled = false;
                    ProductTax.Focus();
                    DialogBox.ShowMDDialogBox("Error Message", "Please select a product Tax.", "Product");
                    return;
                }
            }


            /// Last Switch For Changing Value  

            switch (btnsIndex)
            {
                case 0:
                    {

                        _lastIndex = 0;

                        _PrvBtn.IsEnabled = false;
                        _SaveCondition = 0;
                        _NextBtn.Content = "Next";
                       
                        _general_Info.BorderThickness = new Thickness(0, 0, 0, 1);
                        _sale_n_Purchase_Info.BorderThickness = new Thickness(0);
                        _tax_Info.BorderThickness = new Thickness(0);
                        _inventory_Info.BorderThickness = new Thickness(0);


                        _product_Button_Designing.BorderThickness = new Thickness(0);

                        _general_Info_.Visibility = Visibility.Visible;

                        _sale_n_Purchase_Info_.Visibility = Visibility.Collapsed;
                        _tax_Info_.Visibility = Visibility.Collapsed;
                        _inventory_Info_.Visibility = Visibility.Collapsed;

                        _product_Button_Designing_.Visibility = Visibility.Collapsed;

                        break;
                    }
                case 1:
                    {
                        _lastIndex = 1;

                        _PrvBtn.IsEnabled = true;
                     
                        _SaveCondition = 0;
                        _NextBtn.Content = "Next";

                        _general_Info.BorderThickness = new Thickness(0);
                         _sale_n_Purchase_Info.BorderThickness = new Thickness(0, 0, 0, 1);
                        _tax_Info.BorderThickness = new Thickness(0);
                        _inventory_Info.BorderThickness = new Thickness(0);

                        _product_Button_Designing.BorderThickness = new Thickness(0);

                        _general_Info_.Visibility = Visibility.Collapsed;
                        _sale_n_Purchase_Info_.Visibility = Visibility.Visible;
                        _tax_Info_.Visibility = Visibility.Collapsed;
                        _inventory_Info_.Visibility = Visibility.Collapsed;

                        _product_Button_Designing_.Visibility = Visibility.Collapsed;

                        break;
                    }


                case 2:
                    {

                        _lastIndex = 2;
                        _PrvBtn.IsEnabled = true;

                        _SaveCondition = 0;
                        _NextBtn.Content = "Next";

                        _general_Info.BorderThickness = new Thickness(0);
                        _sale_n_Purchase_Info.BorderThickness = new Thickness(0);
                        _tax_Info.BorderThickness = new Thickness(0, 0, 0, 1);
                        _inventory_Info.BorderThickness = new Thickness(0);

                        _product_Button_Designing.BorderThickness = new Thickness(0);

                        _general_Info_.Visibility = Visibility.Collapsed;
                        _sale_n_Purchase_Info_.Visibility = Visibility.Collapsed;
                        _tax_Info_.Visibility = Visibility.Visible;
                        _inventory_Info_.Visibility = Visibility.Collapsed;

                        _product_Button_Designing_.Visibility = Visibility.Collapsed;

                        break;
                    }
                case 3:
                    {

                        _lastIndex = 3;

                        _PrvBtn.IsEnabled = true;

                        _SaveCondition = 0;
                        _NextBtn.Content = "Next";

                       

                        _general_Info.BorderThickness = new Thickness(0);
                        _sale_n_Purchase_Info.BorderThickness = new Thickness(0);
                        _tax_Info.BorderThickness = new Thickness(0);
                        
                        _inventory_Info.BorderThickness = new Thickness(0, 0, 0, 1);

                        _product_Button_Designing.BorderThickness = new Thickness(0);

                        _general_Info_.Visibility = Visibility.Collapsed;

                        _sale_n_Purchase_Info_.Visibility = Visibility.Collapsed;
                        _tax_Info_.Visibility = Visibility.Collapsed;
                        _inventory_Info_.Visibility = Visibility.Visible;

                        _product_Button_Designing_.Visibility = Visibility.Collapsed;

                        break;
                    }

                case 4:
                    {
                        _lastIndex = 4;

                        _PrvBtn.IsEnabled = true;


                        // Reaching the last tab arms saving, so the next Next click stores the
                        // record, and the button reads "Save".
                        _SaveCondition = 1;
                        _NextBtn.Content = "Save";

                        _general_Info.BorderThickness = new Thickness(0);

                        _sale_n_Purchase_Info.BorderThickness = new Thickness(0);
                        _tax_Info.BorderThickness = new Thickness(0);
                        
                        _inventory_Info.BorderThickness = new Thickness(0);

                        _product_Button_Designing.BorderThickness = new Thickness(0, 0, 0, 1);

                        _general_Info_.Visibility = Visibility.Collapsed;

                        _sale_n_Purchase_Info_.Visibility = Visibility.Collapsed;
                         
                        _tax_Info_.Visibility = Visibility.Collapsed;
                        

                        _inventory_Info_.Visibility = Visibility.Collapsed;

                        _product_Button_Designing_.Visibility = Visibility.Visible;
                         
                        break;
                    }

                // Any other index, such as 5 after a save, leaves the tabs and buttons as they
                // are.
                default:
                    break;
            }
           
        }
        

        private void _WinBtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Clears saving and steps back one tab. TabsSettings still checks the tab being left, so a
        /// tab with invalid fields blocks going back as well.
        /// </summary>
        private void _PrvBtn_Click(object sender, RoutedEventArgs e)
        {
            
            _SaveCondition = 0;

            _NextBtn.Content = "Next";
            _NextBtn.ToolTip = "Click Here To Goto Next Step";

            if(_btnsIndex > 0)
            {
                _btnsIndex--;

                TabsSettings(_btnsIndex);
            }

            // Previous is disabled once the first tab is reached.
            if (_btnsIndex == 0)
            {
                _PrvBtn.IsEnabled = false;
            }

        }

        /// <summary>
        /// If saving is armed, builds a Product from every control and inserts it (RecordID 0) or
        /// updates it. In every case it then steps _btnsIndex forward. Example: on tab 3, Next
        /// moves to tab 4 and shows Save; the next click saves and pushes the index to 5, which
        /// TabsSettings ignores.
        /// </summary>
        private void _NextBtn_Click(object sender, RoutedEventArgs e)
        {
            // While the close timer runs after a save, further clicks are ignored, so the record
            // cannot be stored twice.
            if (delayforlastmessage.IsEnabled)
                return;
              
            if(_SaveCondition == 1)
            {
                if(RecordID == 0)
                {
                    try
                    {
                        Product s = new Product();

                        // Convert.ToInt32 turns a null SelectedValue into 0.
                        s.CategoryId = Convert.ToInt32(ProductCategory.SelectedValue);
                        s.SubCategoryId = Convert.ToInt32(ProductSubCategory.SelectedValue);
                        s.Type = productType;
                        s.FullName = ProductName.Text;
                        s.Sku = ProductSku.Text;

                        s.CurrencyId = Convert.ToInt32(ProductCurrency.SelectedValue);
                        s.UnitId = Convert.ToInt32(ProductUnit.SelectedValue);

                        // A null text is saved as a single space here and for the other optional
                        // text fields; the stock fields below use "0" instead.
                        s.Dimensions = ProductDimensions.Text == null ? " " : ProductDimensions.Text   ;
                        s.Weight = ProductWeight.Text == null ? " ": ProductWeight.Text;

                        s.BrandId = Convert.ToInt32(ProductBrand.SelectedValue);
                        s.ManufecturerId = Convert.ToInt32(ProductManufacturer.SelectedValue);

                        s.UPC = ProductUpc.Text == null ? " " : ProductUpc.Text;
                        s.MPN = ProductMPN.Text == null ? " " : ProductMPN.Text;
                        s.EAN = ProductEAN.Text == null ? " " : ProductEAN.Text;
                        s.ISBN = ProductISBN.Text == null ? " " : ProductISBN.Text;

                        // Nullable check states are stored as their ToString text: "True" or
                        // "False", or an empty string when the state is indeterminate.
                        s.ReturnableProduct = _returnableProduct.IsChecked.ToString();
                        s.CookableProduct = _cookableProduct.IsChecked.ToString();
                        


                        // A checked status toggle saves "2" and an unchecked one saves "1".
                        s._Status = (status.IsChecked == true) ? "2" : "1";

                        s.SalePrice = ProductSellingPrice.Text;
                        s.SalePriceDesc = ProductSellingDescription.Text == null ? " " : ProductSellingDescription.Text;
                        s.PurchasePrice = ProductPurchasePrice.Text == null ? " " : ProductPurchasePrice.Text;
                        s.PurchasePriceDesc = ProductPurchaseDescription.Text == null ? " " : ProductPurchaseDescription.Text;

                        s.CheckPriceVar = _enablePriceVariation.IsChecked.ToString();


                        s.isTaxable = (isTaxable.IsChecked == true) ? true  : false;
                        s.TaxId  = Convert.ToInt32(ProductTax.SelectedValue);
                        s.isTaxIncluded = (isTaxIncluded.IsChecked == true) ? true : false; ;
                        // Joins the Ids of all labels, selected or not; for example Ids 3 and 7
                        // give "3,7", the format addTaxLabels reads back.
                        s.TaxLabels = string.Join(",",  tList.Select(includeSelected => includeSelected.Id).ToArray()); 


                        s.OpeningStock = ProductOpeningStock.Text == null ? "0" : ProductOpeningStock.Text ;
                        s.OpeningStockValue = ProductOpeningStockValue.Text == null ? "0" : ProductOpeningStockValue.Text;
                        s.ReorderValue = ProductStockReorderLevel.Text == null ? "0" : ProductStockReorderLevel.Text;

                        s.CheckProductInStock = _checkProductInStock.IsChecked.ToString();
                        s.ShowSubCatCon = _rptRcptShowSCCond.IsChecked.ToString();
                        
                        s.CustomStyling = _btnCustomStyling.IsChecked.ToString();
                        s.CustomPicStyling = _btnCustomPicStyling.IsChecked.ToString();

                        // Colours never picked and never loaded are saved as "0".
                        s.CustomBtnBgColor = BBGC == null ? "0" : BBGC;
                        s.CustomBtnBrdColor = BBC == null ? "0" : BBC;
                        s.CustomBtnTxtColor = BTC == null ? "0" : BTC;

                        // The window's own list is passed, so newly added variants go with the
                        // product.
                        s.priceVariances = pvList;
                        s._Image = productImage == null ? " " :productImage;

                        // Date and time are stored as separate fixed-format strings, while
                        // CreatedAt and UpdatedAt use the sortable "yyyy-MM-dd HH:mm:ss" form.
                        s._Date = DateTime.Now.ToString("MM/dd/yyyy");
                        s._Time = DateTime.Now.ToString("HH:mm:ss");
                        s._Year = DateTime.Now.ToString("yyyy");
                        s.CreatedAt =  DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        s.UpdatedAt = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                        new ProductsM().Insert(s);

                        // With a one-second interval and alarmCounter starting at 1, the window
                        // closes on the second tick, about two seconds after the save.
                        delayforlastmessage.Tick += Delayforlastmessage_Tick;
                        delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                        delayforlastmessage.Start();

                        _NextBtn.IsEnabled = false;
                        DialogBox.ShowMDDialogBox("Message", "A new Record has been added.", "Product");
                    }
                    catch (Exception)
                    {
                        // Any exception while building or inserting the record lands here. The
                        // form stays open and the close timer is never started.
                        _NextBtn.IsEnabled = false;
                        DialogBox.ShowMDDialogBox("Error Message", "Unable to add this new Record.", "Product");
                    }
                }
                else
                {
                    try
                    {
                        Product s = new Product();

                        // The product is updated under the ID it was loaded with.
                        s.ID =  RecordID.ToString();
                        s.CategoryId = Convert.ToInt32(ProductCategory.SelectedValue);
                        s.SubCategoryId = Convert.ToInt32(ProductSubCategory.SelectedValue);
                        s.Type = productType;
                        s.FullName = ProductName.Text;
                        s.Sku = ProductSku.Text;

                        s.CurrencyId = Convert.ToInt32(ProductCurrency.SelectedValue);
                        s.UnitId = Convert.ToInt32(ProductUnit.SelectedValue);

                        s.Dimensions = ProductDimensions.Text == null ? " " : ProductDimensions.Text;
                        s.Weight = ProductWeight.Text == null ? " " : ProductWeight.Text;

                        s.BrandId = Convert.ToInt32(ProductBrand.SelectedValue);
                        s.ManufecturerId = Convert.ToInt32(ProductManufacturer.SelectedValue);

                        s.UPC = ProductUpc.Text == null ? " " : ProductUpc.Text;
                        s.MPN = ProductMPN.Text == null ? " " : ProductMPN.Text;
                        s.EAN = ProductEAN.Text == null ? " " : ProductEAN.Text;
                        s.ISBN = ProductISBN.Text == null ? " " : ProductISBN.Text;

                        s.ReturnableProduct = _returnableProduct.IsChecked.ToString();
                        s.CookableProduct = _cookableProduct.IsChecked.ToString();


                        s._Status = (status.IsChecked == true) ? "2" : "1";

                        s.SalePrice = ProductSellingPrice.Text;
                        s.SalePriceDesc = ProductSellingDescription.Text == null ? " " : ProductSellingDescription.Text;
                        s.PurchasePrice = ProductPurchasePrice.Text == null ? " " : ProductPurchasePrice.Text;
                        s.PurchasePriceDesc = ProductPurchaseDescription.Text == null ? " " : ProductPurchaseDescription.Text;

                        s.CheckPriceVar = _enablePriceVariation.IsChecked.ToString();


                        s.isTaxable = (isTaxable.IsChecked == true) ? true : false;
                        s.TaxId = Convert.ToInt32(ProductTax.SelectedValue);
                        s.isTaxIncluded = (isTaxIncluded.IsChecked == true) ? true : false; ;
                        s.TaxLabels = string.Join(",", tList.Select(includeSelected => includeSelected.Id).ToArray());


                        s.OpeningStock = ProductOpeningStock.Text == null ? "0" : ProductOpeningStock.Text;
                        s.OpeningStockValue = ProductOpeningStockValue.Text == null ? "0" : ProductOpeningStockValue.Text;
                        s.ReorderValue = ProductStockReorderLevel.Text == null ? "0" : ProductStockReorderLevel.Text;

                        s.CheckProductInStock = _checkProductInStock.IsChecked.ToString();
                        s.ShowSubCatCon = _rptRcptShowSCCond.IsChecked.ToString();

                        s.CustomStyling = _btnCustomStyling.IsChecked.ToString();
                        s.CustomPicStyling = _btnCustomPicStyling.IsChecked.ToString();

                        s.CustomBtnBgColor = BBGC == null ? "0" : BBGC;
                        s.CustomBtnBrdColor = BBC == null ? "0" : BBC;
                        s.CustomBtnTxtColor = BTC == null ? "0" : BTC;

                        // Variants still in the list keep their stored IDs, while added ones carry
                        // whatever ID they were created with.
                        s.priceVariances = pvList;

                        // Removed stored variants are deleted one by one by ID before the product
                        // update runs.
                        if (pvdList.Count > 0)
                        {
                            foreach(var pvrd in pvdList)
                            {
                                new ProductsM().DeletePV(pvrd.ID);
                            }
                        }

                        s._Image = productImage == null ? " " : productImage;

                        // Only UpdatedAt is set, so the update carries no new creation date or
                        // time.
                        s.UpdatedAt = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                        new ProductsM().Update(s);

                        delayforlastmessage.Tick += Delayforlastmessage_Tick;
                        delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                        delayforlastmessage.Start();
                        _NextBtn.IsEnabled = false;
                        DialogBox.ShowMDDialogBox("Message", "Record has been updated.", "Product");
                    }
                    catch (Exception)
                    {
                        // Any exception from the deletions or the update ends here, and the window
                        // stays open.
                        _NextBtn.IsEnabled = false;
                        DialogBox.ShowMDDialogBox("Error Message", "Unable to update this new Record.", "Product");
                    }
                }
            }

            // Advances one tab. Previous is enabled from the index before the increment, so
            // leaving tab 0 keeps it off until TabsSettings enables it for tab 1.
            if (_btnsIndex < 5 && _btnsIndex >= 0)
            {
                _PrvBtn.IsEnabled = (_btnsIndex > 0) ? true : false ;

                _btnsIndex++;
                TabsSettings(_btnsIndex);
            }

            
            // Makes sure the button reads Save with a matching tooltip when the last tab is
            // reached with the save flag still clear.
            if ((_btnsIndex == 4)&&(_SaveCondition == 0))
            {
                _SaveCondition = 1;
                _NextBtn.Content = "Save";
                _NextBtn.ToolTip = "Click To Save Record";
            }
            
        }

        /// <summary>
        /// Each tick raises the counter from 1; the second tick brings it to 3, stops the timer and
        /// closes the window.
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
        /// The three colour pickers are usable only while custom styling is checked, the same rule
        /// the constructor applies to a loaded record.
        /// </summary>
        private void _btnCustomSizing_Click(object sender, RoutedEventArgs e)
        {
            if (_btnCustomStyling.IsChecked == true)
            {
                bbgc.IsEnabled = true;
                bbc.IsEnabled = true;
                btc.IsEnabled = true;
            }
            else
            {

                bbgc.IsEnabled = false;
                bbc.IsEnabled = false;
                btc.IsEnabled = false;
            }
        }


        /// <summary>
        /// Tabs Section Events 
        /// </summary>

        private void _general_Info_Click(object sender, RoutedEventArgs e)
        {
            // Each tab header jumps straight to its tab through TabsSettings, so the current tab's
            // checks still apply.
            _btnsIndex = 0;
            TabsSettings(_btnsIndex);
        }

        private void _sale_n_Purchase_Info_Click(object sender, RoutedEventArgs e)
        {
            _btnsIndex = 1;
            TabsSettings(_btnsIndex);
        }

        private void _tax_Info_Click(object sender, RoutedEventArgs e)
        {
            _btnsIndex = 2;
            TabsSettings(_btnsIndex);
        }

        private void _inventory_Info_Click(object sender, RoutedEventArgs e)
        {
            _btnsIndex = 3;
            TabsSettings(_btnsIndex);
        }

        private void _product_Button_Designing_Click(object sender, RoutedEventArgs e)
        {
            _btnsIndex = 4;
            TabsSettings(_btnsIndex);
        }

        /// <summary>
        /// Ignores senders that are not radio buttons; otherwise stores the checked button's
        /// Content as the product type.
        /// </summary>
        private void ProductType_Checked(object sender, RoutedEventArgs e)
        {
            if (!(sender is RadioButton rb))
                return;

            productType = (string)rb.Content;
        }

        /// <summary>
        /// Stores the picked colour as two hex digits per channel, with alpha dropped; for example
        /// (255, 128, 0) becomes "FF8000". A cleared picker leaves BBGC unchanged.
        /// </summary>
        private void Bbgc_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<System.Windows.Media.Color?> e)
        {
            if (bbgc.SelectedColor.HasValue)
            {
                System.Windows.Media.Color scolor = bbgc.SelectedColor.Value;
                BBGC = scolor.R.ToString("X2") + scolor.G.ToString("X2") + scolor.B.ToString("X2");
            }
        }

        /// <summary>
        /// Same conversion for the border colour into BBC.
        /// </summary>
        private void Bbc_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<System.Windows.Media.Color?> e)
        {
            if (bbc.SelectedColor.HasValue)
            {
                System.Windows.Media.Color scolor = bbc.SelectedColor.Value;
                BBC = scolor.R.ToString("X2") + scolor.G.ToString("X2") + scolor.B.ToString("X2");
            }
        }

        /// <summary>
        /// Same conversion for the text colour into BTC.
        /// </summary>
        private void Btc_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<System.Windows.Media.Color?> e)
        {
            if (btc.SelectedColor.HasValue)
            {
                System.Windows.Media.Color scolor = btc.SelectedColor.Value;
                BTC = scolor.R.ToString("X2") + scolor.G.ToString("X2") + scolor.B.ToString("X2");

            }
        }

        /// <summary>
        /// Lets the user choose one image file, stores its bytes as Base64 in productImage and
        /// shows a preview. GetProfileImage is also given a packaged default image path.
        /// </summary>
        private void _SelectImgBtn_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.Multiselect = false;
            dialog.Filter = "Image Files(*.jpg; *.jpeg; *.gif; *.bmp; *.png)|*.jpg; *.jpeg; *.gif; *.bmp; *.png";

            if (dialog.ShowDialog() == true)
            {
                // A chosen file enables Next again.
                _NextBtn.IsEnabled = true;

                string img = Convert.ToBase64String(System.IO.File.ReadAllBytes(dialog.FileName));
                productImage = img;

                ProfileImage.Source = new CommonUE().GetProfileImage(img, "pack://application:,,,/assets/_imgs/system_product.png");
            }
            else
            {
                // Cancelling disables Next and shows an error; Next comes back when the dialog
                // closes.
                _NextBtn.IsEnabled = false;
                DialogBox.ShowMDDialogBox("Error Message", "Please select a picture for your product.","Product");
                return;
            }

        }

        /// <summary>
        /// Opens the category editor modally, reloads the list and selects its first entry. When
        /// editing, it restores the category loaded from the record, not any choice made since.
        /// </summary>
        private void _addNewProductCategory_Click(object sender, RoutedEventArgs e)
        {
            ProductCategoryWindow pcw = new ProductCategoryWindow(0);
            pcw.ShowDialog();

            ProductCategory.ItemsSource = null;
            ProductCategory.ItemsSource = new ListsForCb().ProductCategoriesDefaultList();
            ProductCategory.SelectedIndex = 0;

            if(RecordID != 0)
            {
                ProductCategory.SelectedValue = CategoryID;
            }

        }

        /// <summary>
        /// Reloads the sub-categories for the currently selected category after the editor closes.
        /// When editing, the loaded sub-category is selected again.
        /// </summary>
        private void _addNewProductSubCategory_Click(object sender, RoutedEventArgs e)
        {
            ProductSubCategoryWindow pscw = new ProductSubCategoryWindow(0);
            pscw.ShowDialog();

             ProductSubCategory.ItemsSource = null;
             ProductSubCategory.ItemsSource = new ListsForCb().ProductSubCategoriesListByCategory(ProductCategory.SelectedValue.ToString());
             ProductSubCategory.SelectedIndex = 0;

            if (RecordID != 0)
            {
                ProductSubCategory.SelectedValue = SubCategoryID;
            }


        }

        /// <summary>
        /// Same reload-and-restore pattern for currencies.
        /// </summary>
        private void _addNewProductCurrency_Click(object sender, RoutedEventArgs e)
        {
            CurrencyWindow cw = new CurrencyWindow(0);
            cw.ShowDialog();
            
            ProductCurrency.ItemsSource = null;
            ProductCurrency.ItemsSource = new ListsForCb().CurrenciesDefaultList();
            ProductCurrency.SelectedIndex = 0;

            if (RecordID != 0)
            {
                ProductCurrency.SelectedValue = CurrencyID;
            }

        }

        /// <summary>
        /// Same reload-and-restore pattern for units.
        /// </summary>
        private void _addNewProductUnit_Click(object sender, RoutedEventArgs e)
        {
            UnitWindow uw = new UnitWindow(0);
            uw.ShowDialog();
            
            ProductUnit.ItemsSource = null;
            ProductUnit.ItemsSource = new ListsForCb().ProductUnitsDefaultList();
            ProductUnit.SelectedIndex = 0;

            if (RecordID != 0)
            {
                ProductUnit.SelectedValue = UnitID;
            }

        }

        /// <summary>
        /// Same reload-and-restore pattern for brands.
        /// </summary>
        private void _addNewProductBrand_Click(object sender, RoutedEventArgs e)
        {
            BrandWindow bw = new BrandWindow(0);
            bw.ShowDialog();
             
            ProductBrand.ItemsSource = null;
            ProductBrand.ItemsSource = new ListsForCb().ProductBrandsDefaultList();
            ProductBrand.SelectedIndex = 0;

            if (RecordID != 0)
            {
                ProductBrand.SelectedValue = BrandID;
            }

        }

        /// <summary>
        /// Same pattern for manufacturers, except the new list is assigned without first clearing
        /// ItemsSource.
        /// </summary>
        private void _addNewProductManufacturer_Click(object sender, RoutedEventArgs e)
        {
            ManufacturerWindow mw = new ManufacturerWindow(0);
            mw.ShowDialog();

            ProductManufacturer.ItemsSource = new ListsForCb().ProductManufacturersDefaultList();
            ProductManufacturer.SelectedIndex = 0;

            if (RecordID != 0)
            {
                ProductManufacturer.SelectedValue = ManufacturerID;
            }

        }

        /// <summary>
        /// Same reload-and-restore pattern for taxes, using TaxID.
        /// </summary>
        private void _addNewProductTax_Click(object sender, RoutedEventArgs e)
        {
            TaxWindow tw = new TaxWindow(0);
            tw.ShowDialog();

            ProductTax.ItemsSource = null;
            ProductTax.ItemsSource = new ListsForCb().ProductTaxesDefaultList();
            ProductTax.SelectedIndex = 0;

            if (RecordID != 0)
            {
                ProductTax.SelectedValue = TaxID;
            }

        }

        /// <summary>
        /// Setting Handled to true stops the typed text from reaching the box, so only digits and a
        /// single decimal point get through.
        /// </summary>
        private void ProductSellingPrice_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = CheckInputTextIsNumber(sender, e.Text);
        }

        /// <summary>
        /// Returns true to reject a typed chunk, which callers store in Handled. Only the chunk is
        /// tested, not the whole text. "5" matches and is allowed; "a" fails the pattern and is
        /// rejected; "." is allowed on "3" but rejected on "3.2" because the box already contains a
        /// point. The sender must be a TextBox for the cast to succeed.
        /// </summary>
        private bool CheckInputTextIsNumber(object sender, string Value)
        {
            var regex = new Regex(@"^[0-9]*(?:\.[0-9]*)?$");

            if (regex.IsMatch(Value))
            {
                var tb = (TextBox)sender;

                if (Value == "." && tb.Text.Contains(Value))
                    return true;
                else
                    return false;

            }
            return true;
        }

        private void ProductPurchasePrice_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = CheckInputTextIsNumber(sender, e.Text);
        }

        private void ProductOpeningStock_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = CheckInputTextIsNumber(sender, e.Text);
        }

        private void ProductOpeningStockValue_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = CheckInputTextIsNumber(sender, e.Text);
        }

        private void ProductStockReorderLevel_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = CheckInputTextIsNumber(sender, e.Text);
        }

        private void ProductBtnHeigh_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = CheckInputTextIsNumber(sender, e.Text);
        }

        private void ProductBtnWdth_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = CheckInputTextIsNumber(sender, e.Text);
        }


        /// <summary>
        /// Next is disabled before each error or message dialog in this window and is turned back
        /// on here when the dialog host closes.
        /// </summary>
        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            _NextBtn.IsEnabled = true;
        }
        
        /// <summary>
        /// The header check box selects or clears every tax label row, then enables bulk delete
        /// only if at least one row ends up selected. Nothing happens while the list is empty.
        /// </summary>
        private void _delAllRecords_Click(object sender, RoutedEventArgs e)
        {
            if (tList.Count > 0)
            {
                if (_delAllRecords.IsChecked == true)
                {
                    tList.ForEach(s => s.IsSelected = true);
                    ListViewDetails.Items.Refresh();
                }
                else
                {
                    tList.ForEach(s => s.IsSelected = false);
                    ListViewDetails.Items.Refresh();
                }

                if (tList.Count(s => s.IsSelected == true) > 0)
                {
                    _multiRecordDelete.IsEnabled = true;
                }
                else
                {
                    _multiRecordDelete.IsEnabled = false;
                }

                return;
            }
        }

        /// <summary>
        /// A row check box changed; bulk delete stays enabled only while some label is selected.
        /// </summary>
        private void _recordMultiDelChecker_Click(object sender, RoutedEventArgs e)
        {
             
            if (tList.Count(s => s.IsSelected == true) > 0)
            {
                _multiRecordDelete.IsEnabled = true;
            }
            else
            {
                _multiRecordDelete.IsEnabled = false;
            }
        }

        /// <summary>
        /// Opens the label editor for the selected row, then replaces that row's Id and name with
        /// whatever label the editor reports. Without a selection it shows an error.
        /// </summary>
        private void _editSingleRecord_Click(object sender, RoutedEventArgs e)
        {
            var selectedRecord = (TaxLabel)ListViewDetails.SelectedItem;
            if (selectedRecord != null)
            {
                ListViewDetails.UnselectAll();

                TaxLabelWindow tlw = new TaxLabelWindow(selectedRecord.Id.ToString());
                tlw.ShowDialog();
                selectedRecord.Id = Convert.ToInt32(tlw.LabelId);
                selectedRecord.LabelName = new TaxesM().SelectSingleRecord(selectedRecord.Id).FullName;
                ListViewDetails.Items.Refresh();
                return;
            }

            DialogBox.ShowMDDialogBox("Error Message", "Unable to browse selected record.", "Product");
        }

        /// <summary>
        /// Adds the label picked in the editor unless its Id is already listed. For example,
        /// picking 7 when 7 is present shows the duplicate error, and an empty result adds nothing.
        /// </summary>
        private void _addTaxLabel_Click(object sender, RoutedEventArgs e)
        {
            TaxLabelWindow tlw = new TaxLabelWindow("");
            tlw.ShowDialog();

            if(!string.IsNullOrEmpty(tlw.LabelId))
            {
                if (tList.Count(s => s.Id.ToString().Equals(tlw.LabelId)) < 1)
                {
                    int si = Convert.ToInt32(tlw.LabelId);
                    tList.Add(new TaxLabel()
                    {
                        Id = si,
                        LabelName = new TaxesM().SelectSingleRecord(si).FullName,
                        IsSelected = false
                    });
                    
                    ListViewDetails.Items.Refresh();
                }
                else
                {
                    DialogBox.ShowMDDialogBox("Error Message", "A Tax Label with the same name already exist.", "Product");
                    return;
                }
            }
            
        }

        /// <summary>
        /// Removes every selected label and resets the select-all box and the delete button.
        /// </summary>
        private void _multiRecordDelete_Click(object sender, RoutedEventArgs e)
        {
            tList.RemoveAll(s => s.IsSelected == true);
            ListViewDetails.Items.Refresh();
            _delAllRecords.IsChecked = false;
            _multiRecordDelete.IsEnabled = false;
        }

        
        /// <summary>
        /// The count of variants marked default "Yes" is passed to the editor. A variant it returns
        /// is added without an ID being set here.
        /// </summary>
        private void _addPriceVar_Click(object sender, RoutedEventArgs e)
        {
            ProductPriceVarianceWindow ppvw = new ProductPriceVarianceWindow(null, pvList.Count(s => s.isDefaultInDynamicSelection.Equals("Yes")));
            ppvw.ShowDialog();

            if(ppvw.record != null)
            {
                pvList.Add(new PriceVariance()
                {
                    FullName = ppvw.record.FullName,
                    PurchasePrice = ppvw.record.PurchasePrice,
                    SellPrice = ppvw.record.SellPrice,
                    isDefaultInDynamicSelection = ppvw.record.isDefaultInDynamicSelection

                });

                PVListViewDetails.Items.Refresh();
            }
        }

        /// <summary>
        /// Copies the edited values back into the selected variant, keeping its ID, so a stored
        /// variant is updated rather than inserted.
        /// </summary>
        private void _editPVSingleRecord_Click(object sender, RoutedEventArgs e)
        {
            var selectedRecord = (PriceVariance)PVListViewDetails.SelectedItem;
            if (selectedRecord != null)
            {
                PVListViewDetails.UnselectAll();

                ProductPriceVarianceWindow tlw = new ProductPriceVarianceWindow(selectedRecord, pvList.Count(s => s.isDefaultInDynamicSelection.Equals("Yes")));
                tlw.ShowDialog();
                selectedRecord.FullName = tlw.record.FullName;
                selectedRecord.PurchasePrice = tlw.record.PurchasePrice;
                selectedRecord.SellPrice = tlw.record.SellPrice;
                selectedRecord.isDefaultInDynamicSelection  = tlw.record.isDefaultInDynamicSelection;
                PVListViewDetails.Items.Refresh();
                return;
            }

            DialogBox.ShowMDDialogBox("Error Message", "Unable to browse selected record.", "Product");
        }

        /// <summary>
        /// Select-all for the variant list, with the same enable rule for bulk delete as the tax
        /// labels.
        /// </summary>
        private void _delAllPVRecords_Click(object sender, RoutedEventArgs e)
        {
            if (pvList.Count > 0)
            {
                if (_delAllPVRecords.IsChecked == true)
                {
                    pvList.ForEach(s => s.IsSelected = true);
                    PVListViewDetails.Items.Refresh();
                }
                else
                {
                    pvList.ForEach(s => s.IsSelected = false);
                    PVListViewDetails.Items.Refresh();
                }

                if (pvList.Count(s => s.IsSelected == true) > 0)
                {
                    _multiPVRecordDelete.IsEnabled = true;
                }
                else
                {
                    _multiPVRecordDelete.IsEnabled = false;
                }

                return;
            }
        }

        /// <summary>
        /// A variant row check box changed; bulk delete stays enabled only while some variant is
        /// selected.
        /// </summary>
        private void _recordPVMultiDelChecker_Click(object sender, RoutedEventArgs e)
        {

            if (pvList.Count(s => s.IsSelected == true) > 0)
            {
                _multiPVRecordDelete.IsEnabled = true;
            }
            else
            {
                _multiPVRecordDelete.IsEnabled = false;
            }
        }

        /// <summary>
        /// Queues selected variants that have a stored ID (greater than 0) for deletion on update,
        /// then drops all selected rows from the list.
        /// </summary>
        private void _multiPVRecordDelete_Click(object sender, RoutedEventArgs e)
        {
            foreach(var selectedRecord in pvList.Where(s => (s.IsSelected == true)&&(s.ID > 0)))
            {
                pvdList.Add(selectedRecord);
            }

            pvList.RemoveAll(s => s.IsSelected == true);
            PVListViewDetails.Items.Refresh();
            _delAllPVRecords.IsChecked = false;
            _multiPVRecordDelete.IsEnabled = false;


        }

        /// <summary>
        /// Switches between a single price, entered in the four price fields, and per-variant
        /// prices in the variant list. TabsSettings checks whichever of the two is active.
        /// </summary>
        private void _enablePriceVariation_Click(object sender, RoutedEventArgs e)
        {
            if (_enablePriceVariation.IsChecked == true)
            {
                ProductSellingPrice.IsEnabled = false;
                ProductSellingDescription.IsEnabled = false;
                ProductPurchasePrice.IsEnabled = false;
                ProductPurchaseDescription.IsEnabled = false;
                _addPriceVar.IsEnabled = true;
                PVListViewDetails.IsEnabled = true;
            }
            else
            {
                ProductSellingPrice.IsEnabled = true;
                ProductSellingDescription.IsEnabled = true;
                ProductPurchasePrice.IsEnabled = true;
                ProductPurchaseDescription.IsEnabled = true;

                _addPriceVar.IsEnabled = false;
                PVListViewDetails.IsEnabled = false;
            }
        }

        /// <summary>
        /// Rebuilds the sub-category list for the new category and selects its first entry, or the
        /// stored SubCategoryID when editing. A category with no sub-categories leaves the list
        /// empty.
        /// </summary>
        private void ProductCategory_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ProductSubCategory.ItemsSource = null;

            if (ProductCategory.SelectedValue != null)
            {
                var productSubCategory = new ListsForCb().ProductSubCategoriesListByCategory(ProductCategory.SelectedValue.ToString());

                if (productSubCategory != null && productSubCategory.Count() > 0)
                {
                    ProductSubCategory.ItemsSource = productSubCategory;
                    ProductSubCategory.SelectedIndex = 0;
                    if (RecordID != 0)
                    {
                        ProductSubCategory.SelectedValue = SubCategoryID;
                    }
                }

            }
        }
    }
}
