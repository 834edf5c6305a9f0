/*
 * Shows one product read-only in a five-panel window that is paged with Previous/Next or with the
 * panel header buttons. The constructor loads the product by id through ProductsM and copies its
 * fields into controls. It turns each "Yes"/other string into a checked toggle and a matching bool
 * field, and fills two lists bound to list views. TabsSettings is the single place that switches
 * panels; _btnsIndex holds the current panel and _SaveCondition marks when Next should close the
 * window. The toggle click handlers put each toggle back to its loaded bool, and the
 * PreviewTextInput handlers filter typed text through CheckInputTextIsNumber.
 */
using MaterialDesignThemes.Wpf;
using POS.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace POS.ViewWindows
{
    public partial class ProductReadWindow : Window
    {
        /// <summary>
        /// Current panel, 0 to 4, shared by the header buttons, Previous and Next; TabsSettings
        /// turns it into the visible panel.
        /// </summary>
        private int _btnsIndex;
        /// <summary>
        /// Set by TabsSettings to the index it last showed.
        /// </summary>
        private int _lastIndex;
        /// <summary>
        /// When 1, the next Next click closes the window; TabsSettings sets it to 1 only on panel 4
        /// and to 0 on every other panel.
        /// </summary>
        private int _SaveCondition;
        /// <summary>
        /// Counts ticks of delayforlastmessage; it starts at 1, so Delayforlastmessage_Tick reaches
        /// 3 and closes the window on the second tick.
        /// </summary>
        private int alarmCounter = 1;
        private System.Windows.Threading.DispatcherTimer delayforlastmessage;
        /// <summary>
        /// These flags keep the state loaded from the product, so the click handlers can put the
        /// matching toggle back after the user clicks it.
        /// </summary>
        private bool _CheckProductInStock { get; set; }
        private bool _ReturnableProduct { get; set; }
        private bool _BtnShowSubCatCon { get; set; }
        private bool _BtnCustomPicStyling { get; set; }
        private bool _BtnCustomStyling { get; set; }
        /// <summary>
        /// Plain lists used as ItemsSource; List&lt;T&gt; sends no change notices, so each batch of
        /// adds is followed by Items.Refresh on the bound list view.
        /// </summary>
        private List<TaxLabel> tList;
        private List<PriceVariance> pvList;

        public ProductReadWindow(int id)
        {
            // Must run first, because every named control used below is created here.
            this.InitializeComponent();
            new CommonUE().ApplyImgIcon(this);
            delayforlastmessage = new System.Windows.Threading.DispatcherTimer();
            // Raising Click runs _general_Info_Click, which sets _btnsIndex to 0 and calls
            // TabsSettings(0), so the window opens on the first panel with Previous disabled.
            _general_Info.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));

            tList = new List<TaxLabel>();
            pvList = new List<PriceVariance>();

            // Bound while still empty; addTaxLabels and the price-variance loop add to these same
            // instances and then refresh the views.
            this.ListViewDetails.ItemsSource = tList;
            this.PVListViewDetails.ItemsSource = pvList;

            // An id of 0 skips loading, leaving every control as the XAML defines it.
            if (id != 0)
            {
                // A null result goes to the else branch, which disables Next and shows an error
                // dialog.
                Product _Product = new ProductsM().SelectSingleRecord(id, null, null);
                if (_Product != null)
                {
                    ProductType.Text = _Product.Type;
                    ProductCategory.Text = _Product.CategoryName;
                    ProductName.Text = _Product.FullName;
                    ProductSku.Text = _Product.Sku;
                    ProductCurrency.Text = _Product.CurrencyName;
                    ProductUnit.Text = _Product.UnitName;
                    ProductDimensions.Text = _Product.Dimensions;
                    ProductWeight.Text = _Product.Weight;
                    ProductBrand.Text = _Product.BrandName;
                    ProductManufacturer.Text = _Product.ManufecturerName;
                    ProductUpc.Text = _Product.UPC;
                    ProductMPN.Text = _Product.MPN;
                    ProductEAN.Text = _Product.EAN;
                    ProductISBN.Text = _Product.ISBN;

                    ProductSellingPrice.Text = _Product.SalePrice;
                    ProductSellingDescription.Text = _Product.SalePriceDesc;
                    ProductPurchasePrice.Text = _Product.PurchasePrice;
                    ProductPurchaseDescription.Text = _Product.PurchasePriceDesc;

                    ProductTax.Text = _Product.TaxName;
                    // The comparison is exact and case-sensitive. With price variation on, the
                    // single price fields are disabled and the variance list takes their place;
                    // any other value leaves the XAML enabled states as they are.
                    if (_Product.CheckPriceVar.Equals("Yes"))
                    {
                        _enablePriceVariation.IsChecked = true;
                        ProductSellingPrice.IsEnabled = false;
                        ProductSellingDescription.IsEnabled = false;
                        ProductPurchasePrice.IsEnabled = false;
                        ProductPurchaseDescription.IsEnabled = false ;
                        PVListViewDetails.IsEnabled = true;
                    }

                    // The product keeps its tax labels as one comma-separated id string, which
                    // addTaxLabels splits into list rows.
                    addTaxLabels(_Product.TaxLabels);

                    isTaxable.IsChecked = _Product.isTaxable;
                    isTaxIncluded.IsChecked = _Product.isTaxIncluded;

                    // Both branches set the bool field, because _returnableProduct_Click restores
                    // the toggle from it on every click.
                    if (_Product.ReturnableProduct.Equals("Yes"))
                    {
                        _returnableProduct.IsChecked = true;
                        this._ReturnableProduct = true;
                    }
                    else
                    {
                        this._ReturnableProduct = false;
                    }

                    ProductOpeningStock.Text = _Product.OpeningStock;
                    ProductOpeningStockValue.Text = _Product.OpeningStockValue;
                    ProductStockReorderLevel.Text = _Product.ReorderValue;
                    if (_Product.CheckProductInStock.Equals("Yes"))
                    {
                        _checkProductInStock.IsChecked = true;
                        this._CheckProductInStock = true;
                    }
                    else
                    {
                        this._CheckProductInStock = false;
                    }

                    // Custom styling also enables the three color pickers for button background,
                    // border and text.
                    if (_Product.CustomStyling.Equals("Yes"))
                    {
                        _btnCustomStyling.IsChecked = true;
                        this._BtnCustomStyling = true;
                        bbgc.IsEnabled = true; 
                        bbc.IsEnabled = true;
                        btc.IsEnabled = true;
                    }
                    else
                    {
                        this._BtnCustomStyling = false;
                    }

                    if (_Product.CustomPicStyling.Equals("Yes"))
                    {
                        _btnCustomPicStyling.IsChecked = true;
                        this._BtnCustomPicStyling = true;
                    }
                    else
                    {
                        _btnCustomPicStyling.IsChecked = false;
                        this._BtnCustomPicStyling = false;
                    }

                    if (_Product.ShowSubCatCon.Equals("Yes"))
                    {
                        _rptRcptShowSCCond.IsChecked = true;
                        this._BtnShowSubCatCon = true;
                    }
                    else
                    {
                        this._BtnShowSubCatCon = false;
                    }

                    // Colors are stored without a leading '#', so one is added, e.g. "FF0000"
                    // becomes "#FF0000" (red). A malformed value makes ConvertFromString throw,
                    // and the exception is swallowed. Pickers set before the failing one keep
                    // their new color, and the rest keep their defaults.
                    try
                    {
                        this.bbgc.SelectedColor = (Color)ColorConverter.ConvertFromString("#" + _Product.CustomBtnBgColor);
                        this.bbc.SelectedColor = (Color)ColorConverter.ConvertFromString("#" + _Product.CustomBtnBrdColor);
                        this.btc.SelectedColor = (Color)ColorConverter.ConvertFromString("#" + _Product.CustomBtnTxtColor);
                    } catch (Exception) {  }

                    ProfileImage.Source = _Product.PImage;

                    // Each variance is copied into a new object with only ID, FullName,
                    // PurchasePrice, SellPrice and isDefaultInDynamicSelection set; the refresh
                    // then shows the added rows.
                    if (_Product.priceVariances.Count > 0)
                    {
                        foreach (PriceVariance pv in _Product.priceVariances)
                        {
                            pvList.Add(new PriceVariance()
                            {
                                ID = pv.ID,
                                FullName = pv.FullName,
                                PurchasePrice = pv.PurchasePrice,
                                SellPrice = pv.SellPrice,
                                isDefaultInDynamicSelection = pv.isDefaultInDynamicSelection
                            }); 
                        }
                        this.PVListViewDetails.Items.Refresh();
                    }

                    Status.Text = _Product._Status;
                }
                else
                {
                    // Next stays disabled until DialogHost_DialogClosing sets it back to enabled.
                    _NextBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to locate record.", "Product");
                }
            }
        }

        /// <summary>
        /// Turns a comma-separated id string such as "3,7" into two TaxLabel rows with Id 3 and Id
        /// 7. Each name is looked up through TaxesM, and the null-conditional leaves LabelName null
        /// when no tax is found. A null or empty string adds nothing and skips the refresh. A piece
        /// that is not an integer makes Convert.ToInt32 throw, and nothing here catches it.
        /// </summary>
        private void addTaxLabels(string tl)
        {
            if (!string.IsNullOrEmpty(tl))
            {
                foreach (string val in tl.Split(',').ToList())
                {
                    int _taxId = Convert.ToInt32(val);

                    tList.Add(new TaxLabel()
                    {
                        Id = _taxId,
                        LabelName = new TaxesM().SelectSingleRecord(_taxId)?.FullName,
                        IsSelected = false
                    });
                }
                this.ListViewDetails.Items.Refresh();
            }
            
        }

        /// <summary>
        /// One case per panel, 0 to 4. Each case underlines only its own header with a 1-pixel
        /// bottom border and shows only its own panel, collapsing the other four. Panels 0 to 3 set
        /// the Next label to "View Next" with _SaveCondition 0; panel 4 sets "Finish" with
        /// _SaveCondition 1. Any other index matches no case and changes nothing.
        /// </summary>
        private void TabsSettings(int btnsIndex)
        {
            switch (btnsIndex)
            {
                // Previous is disabled only here, since panel 0 has nothing before it.
                case 0:
                    {
                        _lastIndex = 0;
                        _PrvBtn.IsEnabled = false;
                        _SaveCondition = 0;
                        _NextBtn.Content = "View Next";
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
                        _NextBtn.Content = "View Next";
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
                        _NextBtn.Content = "View Next";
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
                        _NextBtn.Content = "View Next";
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
                // The last panel arms _SaveCondition, so the next Next click closes the window.
                case 4:
                    {
                        _lastIndex = 4;
                        _PrvBtn.IsEnabled = true;
                        _SaveCondition = 1;
                        _NextBtn.Content = "Finish";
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
            }
        }

        private void _WinBtnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Steps back one panel unless already on panel 0. The "Next" label set here is replaced
        /// with "View Next" when TabsSettings runs. For example, from index 4, _btnsIndex becomes
        /// 3, TabsSettings(3) shows the inventory panel and _SaveCondition goes back to 0.
        /// </summary>
        private void _PrvBtn_Click(object sender, RoutedEventArgs e)
        {
            _SaveCondition = 0;
            _NextBtn.Content = "Next";
            _NextBtn.ToolTip = "Click Here To Goto Next Step";
            if (_btnsIndex > 0)
            {
                _btnsIndex--;
                TabsSettings(_btnsIndex);
            }
            if (_btnsIndex == 0)
            {
                _PrvBtn.IsEnabled = false;
            }
        }

        /// <summary>
        /// Trace from index 3: the bounds check passes, _btnsIndex becomes 4, and TabsSettings(4)
        /// shows the last panel, sets "Finish" and arms _SaveCondition. The next click then calls
        /// Close, and the method keeps running after that call.
        /// </summary>
        private void _NextBtn_Click(object sender, RoutedEventArgs e)
        {
            if (_SaveCondition == 1)
            {
                Close();
            }
            // The check allows 0 to 4 to step forward; stepping from 4 gives 5, which TabsSettings
            // matches to no case.
            if (_btnsIndex < 5 && _btnsIndex >= 0)
            {
                _PrvBtn.IsEnabled = _btnsIndex > 0 ? true : false;
                _btnsIndex++;
                TabsSettings(_btnsIndex);
            }
            // Sets the closing label and tooltip when the last panel is showing but _SaveCondition
            // is still 0.
            if (_btnsIndex == 4 && _SaveCondition == 0)
            {
                _SaveCondition = 1;
                _NextBtn.Content = "Finish";
                _NextBtn.ToolTip = "Click To Close Window";
            }
        }

        /// <summary>
        /// The timer is stopped before Close so it does not tick again.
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
        
        /// <summary>
        /// The window is view-only, so each click on the custom styling toggle puts it back to the
        /// state loaded from the product.
        /// </summary>
        private void _btnCustomSizing_Click(object sender, RoutedEventArgs e)
        {
            if (this._BtnCustomStyling)
                _btnCustomStyling.IsChecked = true;
            else
                _btnCustomStyling.IsChecked = false;
        }

        /// <summary>
        /// Each header button jumps straight to its panel and also sets _btnsIndex, so Previous and
        /// Next continue from the panel shown.
        /// </summary>
        private void _general_Info_Click(object sender, RoutedEventArgs e)
        {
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
        /// Marking the event handled stops the Checked event from routing any further.
        /// </summary>
        private void ProductType_Checked(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// SelectedColor is a Color?, so it is checked for a value before reading it.
        /// </summary>
        private void Bbgc_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color?> e)
        {
            if (bbgc.SelectedColor != null)
            {
                Color color = bbgc.SelectedColor.Value;
            }
        }

        private void Bbc_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color?> e)
        {
            if (bbc.SelectedColor != null)
            {
                Color color = bbc.SelectedColor.Value;
            }
        }

        private void Btc_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color?> e)
        {
            if (btc.SelectedColor != null)
            {
                Color color = btc.SelectedColor.Value;
            }
        }

        /// <summary>
        /// Setting Handled to true blocks the typed text; CheckInputTextIsNumber returns true to
        /// reject.
        /// </summary>
        private void ProductSellingPrice_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = CheckInputTextIsNumber(sender, e.Text);
        }

        /// <summary>
        /// Returns true to reject. Text passes the pattern if it is digits with at most one dot,
        /// e.g. "5" or "." pass and "a" fails. A lone "." is also rejected when the box already
        /// holds a dot, so "1.5" cannot become "1.5.". The sender is cast to TextBox, so this is
        /// only for handlers attached to text boxes.
        /// </summary>
        private Boolean CheckInputTextIsNumber(object sender, string Value)
        {
            Regex regex = new Regex("^[0-9]*(?:\\.[0-9]*)?$");
            if (regex.IsMatch(Value))
            {
                if (Value == "." && ((TextBox)sender).Text.Contains(Value))
                    return true;
                else
                    return false;
            }
            else
            {
                return true;
            }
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
        /// Re-enables Next, which the constructor disables when the product cannot be found.
        /// </summary>
        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            _NextBtn.IsEnabled = true;
        }

        /// <summary>
        /// The stock-check toggle is restored from the value loaded from the product, so user
        /// clicks do not change it.
        /// </summary>
        private void _checkProductInStock_Click(object sender, RoutedEventArgs e)
        {
            if (this._CheckProductInStock)
            {
                _checkProductInStock.IsChecked = true;
            }
            else
            {
                _checkProductInStock.IsChecked = false;
            }
        }

        /// <summary>
        /// The returnable toggle is restored the same way from _ReturnableProduct.
        /// </summary>
        private void _returnableProduct_Click(object sender, RoutedEventArgs e)
        {
            if (this._ReturnableProduct)
            {
                _returnableProduct.IsChecked = true;
            }
            else
            {
                _returnableProduct.IsChecked = false;
            }
        }
    }
}
