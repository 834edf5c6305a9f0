/*
 * Decides whether a dynamic products result has "data" and "meta" properties and a "total" under
 * "meta", using the property checks of CloudOnlineOps.
 */
using POS.Model;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Controls;
using MaterialDesignThemes.Wpf;
using System.Xaml;
using Microsoft.Win32;
using System.Net.NetworkInformation;


namespace POS.Views
{
    /// <summary>
    /// Interaction logic for Products.xaml
    /// </summary>
    public partial class Products : UserControl
    {

        private bool checkDataExists(CloudOnlineOps co, dynamic products)
        {
            // The && chain stops early, so a null products is never indexed. A null "meta" is
            // replaced by an empty ExpandoObject, so the "total" check runs on an object with no
            // members instead of on null.
            if (products != null
                && co.doesPropertyExist(products, "data")
                && co.doesPropertyExist(products, "meta")
                && co.doesPropertyExist(products["meta"] != null ? products["meta"] : new System.Dynamic.ExpandoObject(), "total"))
            {
                return true;
            }
            return false;
        }
    }
}
