/*
 * Maps a product's unit to a local unit ID by looking it up by its actual name, and creates the
 * unit record first when no match exists.
 */
using System;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using POS.Model;

namespace POS.Views
{
    public partial class Products : UserControl
    {
        private int GetUnitId(dynamic product)
        {
            // Stays 0 when the product carries no unit entry.
            int result = 0;
            if (product["unit"] != null)
            {
                Unit unit = new UnitsM().SelectSingleRecord(0, product["unit"]["actual_name"]);
                if (unit != null)
                    result = Convert.ToInt32(unit.ID);
                else
                {
                    // An unknown unit name is added with the current date, time and year as
                    // formatted strings.
                    new UnitsM().Insert(
                        product["unit"]["actual_name"],
                        product["unit"]["short_name"],
                        "2",
                        DateTime.Now.ToString("MM/dd/yyyy"),
                        DateTime.Now.ToString("HH:mm:ss"),
                        DateTime.Now.ToString("yyyy"));
                    // The new record's ID is read back by looking the same name up again.
                    Unit unitModel = new UnitsM().SelectSingleRecord(0, product["unit"]["actual_name"]);
                    result = Convert.ToInt32(unitModel.ID);
                }
            }
            return result;
        }
    }
}
