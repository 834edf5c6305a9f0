/*
 * Holds one product category as ProductsCategoryM reads it: the text columns, a display-ready
 * image, a status label and an IsSelected flag that the loaders always set to false.
 */
using System.Windows.Media.Imaging;

namespace POS.Model
{
    public class ProductCategory
    {
        public bool IsSelected { get; set; }
        public string ID { get; set; }
        public string ProductCategoryName { get; set; }
        public string ProductCategoryHsnCode { get; set; }
        public string ProductCategoryDescription { get; set; }
        public string BtnBgClr { get; set; }
        public string BtnBorderClr { get; set; }
        public string BtnTextClr { get; set; }
        /// <summary>
        /// Built from the stored _Image string through CommonUE, with a packaged default image path
        /// passed in.
        /// </summary>
        public BitmapImage PCImage { get; set; }
        public string _Image { get; set; }
        public string _Status { get; set; }
        public string _Date { get; set; }
        public string _Time { get; set; }
        public string _Year { get; set; }
    }
}
