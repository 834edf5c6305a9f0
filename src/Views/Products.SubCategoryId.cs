/*
 * Turns a product's sub-category, read by key from a dynamic object, into a local numeric ID. It
 * looks the sub-category up by short code and inserts it first when no match is found.
 */
using FontAwesome.WPF;
using MaterialDesignThemes.Wpf;
using MaterialDesignThemes.Wpf.Converters;
using System;
using System.Windows;
using System.Windows.Controls;
using POS.Model;
using Microsoft.CSharp.RuntimeBinder;
namespace POS.Views
{
    public partial class Products : UserControl
    {
        /// <summary>
        /// Returns 0 when the product has no sub_category entry.
        /// </summary>
        private int GetSubCatId(dynamic product)
        {
            int id = 0;
            if (product["sub_category"] != null)
            {


                ProductSubCategory sub = new ProductSubCategoryM().SelectSingleProductSubCategory(0, product["sub_category"]["short_code"]);
                if (sub != null)
                {
                    id = Convert.ToInt32(sub.ID);

                }
                else
                {
                    // The new sub-category is tied to its parent through GetCatId. Date, time and
                    // year are stamped from the current clock.
                    new ProductSubCategoryM().Insert(GetCatId(product).ToString(),
                        product["sub_category"]["name"],
                        product["sub_category"]["short_code"],
                        product["sub_category"]["description"],
                        " ",
                        "2",
                        DateTime.Now.ToString("MM/dd/yyyy"),
                        DateTime.Now.ToString("HH:mm:ss"),
                        DateTime.Now.ToString("yyyy"));
                    // Reads the row back by the same short code to get the ID that the insert
                    // assigned.
                    ProductSubCategory ss = new ProductSubCategoryM().SelectSingleProductSubCategory(0, product["sub_category"]["short_code"]);

                    id = Convert.ToInt32(ss.ID);
                }

            }
            return id;
        }
         
    }
}
