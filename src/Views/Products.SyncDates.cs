/*
 * Compares two timestamp strings, and maps a dynamic product's brand name to a local brand ID,
 * inserting the brand first when it is missing.
 */
using POS.Model;
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace POS.Views {
    public partial class Products : UserControl {
        bool compareDates(string cloudDate, string localDate) {

            // Both strings must match this exact format, or ParseExact throws a FormatException.
            DateTimeOffset cDate = DateTimeOffset.ParseExact(cloudDate, "yyyy-MM-dd HH:mm:ss", null);
            DateTimeOffset lDate = DateTimeOffset.ParseExact(localDate, "yyyy-MM-dd HH:mm:ss", null);

            // Strictly later only, so equal timestamps return false.
            return cDate.ToUnixTimeMilliseconds() > lDate.ToUnixTimeMilliseconds();
        }

        int GetBrandId(dynamic product) {
            // This stays 0 when the product has no brand.
            int id = 0;
            if (product["brand"] != null) {
                Brand brand = new BrandsM().SelectSingleRecord(0, product["brand"]["name"]);
                if (brand != null) {
                    id = Convert.ToInt32(brand.ID);
                } else {
                    new BrandsM().Insert(product["brand"]["name"], "2", DateTime.Now.ToString("MM/dd/yyyy"), DateTime.Now.ToString("HH:mm:ss"), DateTime.Now.ToString("yyyy"));
                    // Reads the brand back after inserting it, to get its assigned ID.
                    brand = new BrandsM().SelectSingleRecord(0, product["brand"]["name"]);
                    id = Convert.ToInt32(brand.ID);
                }
            }
            return id;
        }
    }
}
