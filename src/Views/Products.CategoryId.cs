/*
 * Resolves a product's category to a numeric ID by looking it up by short code and, when it is
 * absent, inserting it and looking it up again; a product without a category yields 0.
 */
using POS.Model;
using System;
using UserControl = System.Windows.Controls.UserControl;

namespace POS.Views
{
    /// <summary>
    /// Interaction logic for Products.xaml
    /// </summary>
    public partial class Products : UserControl
    {
        #region MyRegion

        private int GetCatId(dynamic product)
        {
            var catId = 0;
            if (product["category"] != null)
            {
                var model = new ProductsCategoryM();
                // The lookup passes 0 as its first argument and matches on the category's
                // short_code.
                ProductCategory cat = model.SelectSingleProductCategory(0, product["category"]["short_code"]);
                if (cat != null)
                {
                    catId = Convert.ToInt32(cat.ID);
                }
                else
                {
                    // The new category gets fixed colour hex values and the current date, time and
                    // year as formatted strings.
                    model.Insert(
                    product["category"]["name"],
                    product["category"]["short_code"],
                    product["category"]["description"],
                    "006400",
                    "006400",
                    "FFFFFF",
                                     " ",
                                     "2",
                                     DateTime.Now.ToString("MM/dd/yyyy"),
                                     DateTime.Now.ToString("HH:mm:ss"),
                    DateTime.Now.ToString("yyyy"));
                    // The ID is read by a second lookup on the same short code rather than from
                    // the insert, so cat.ID throws if that lookup returns null.
                    cat = model.SelectSingleProductCategory(0, product["category"]["short_code"]);
                    catId = Convert.ToInt32(cat.ID);
                }
            }

            return catId;
        }
        #endregion
    }
}
