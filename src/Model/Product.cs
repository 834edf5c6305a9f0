/*
 * Holds one product record together with display names of its related records, its pricing, tax
 * and stock settings, button styling, an image and record-keeping timestamps. It has no behaviour
 * of its own: every member is an auto-property that starts at its type's default value (null, 0 or
 * false) until a caller sets it.
 */
using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace POS.Model
{
    public class Product
    {
        /// <summary>
        /// Selection flag for list views; it is not a table column.
        /// </summary>
        public bool IsSelected { get; set; }
        /// <summary>
        /// The key is a string here, while the related-record keys below are ints.
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// Each related record (category, sub-category, currency, unit, manufacturer, brand) is
        /// held both as an int id and as a name, and nothing in this class keeps the pair in step.
        /// </summary>
        public int CategoryId { get; set; }
        public string CategoryName { get; set; }
        public int SubCategoryId { get; set; }
        public string SubCategoryName { get; set; }
        public string Type { get; set; }
        public string FirstAB { get; set; }
        public string FullName { get; set; }
        public string Sku { get; set; }
        public int CurrencyId { get; set; }
        public string CurrencyName { get; set; }
        public string CurrencySign { get; set; }
        public int UnitId { get; set; }
        public string UnitName { get; set; }
        public string Dimensions { get; set; }
        public string Weight { get; set; }
        public int ManufecturerId { get; set; }
        public string ManufecturerName { get; set; }
        public int BrandId { get; set; }
        public string BrandName { get; set; } 
        public string UPC { get; set; }
        public string MPN { get; set; }
        public string EAN { get; set; }
        public string ISBN { get; set; }
        public string ReturnableProduct { get; set; }
        public string CookableProduct { get; set; }
        /// <summary>
        /// Prices, stock figures and yes/no settings such as ReturnableProduct are strings, so
        /// callers must parse them before doing arithmetic or tests.
        /// </summary>
        public string SalePrice { get; set; }
        public string SalePriceDesc { get; set; }
        public string PurchasePrice { get; set; }
        public string PurchasePriceDesc { get; set; }
        public string CheckPriceVar { get; set; }
        /// <summary>
        /// Unlike the string flags above, tax settings use real bool, int and double types.
        /// </summary>
        public bool isTaxable { get; set; }
        public int TaxId { get; set; }
        public bool isTaxIncluded { get; set; }
        public string TaxLabels { get; set; }
        public string TaxName { get; set; }
        public double TaxPercentage { get; set; }
        public string OpeningStock { get; set; }
        public string OpeningStockValue { get; set; }
        public string ReorderValue { get; set; }
        public string CheckProductInStock { get; set; }
        public string ShowSubCatCon { get; set; }
        public string CustomStyling { get; set; }
        public string CustomPicStyling { get; set; }
        public string CustomBtnBgColor { get; set; }
        public string CustomBtnBrdColor { get; set; }
        public string CustomBtnTxtColor { get; set; }
        /// <summary>
        /// A WPF BitmapImage ready for binding, kept beside the stored image string _Image.
        /// </summary>
        public BitmapImage PImage { get; set; }
        /// <summary>
        /// Not initialised here, so it is null until a caller assigns a list.
        /// </summary>
        public List<PriceVariance> priceVariances { get; set; }
        public int C_Id { get; set; }
        public int C_V_Id { get; set; }
        public string _Image { get; set; }
        public string _Status { get; set; }
        public string _Date { get; set; }
        public string _Time { get; set; }
        public string _Year { get; set; }
        public string CreatedAt { get; set; }
        public string UpdatedAt { get; set; }
    }
}
