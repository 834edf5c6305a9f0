/*
 * Holds one premises' application settings: colours and window icon path, customer and kitchen
 * receipt printing options, and POS and customer-screen switches. The switches are kept as strings
 * and the receipt counts as ints, which is how SettingsM writes them to the AppSettings table and
 * reads them back.
 */
using System.Windows.Media.Imaging;

namespace POS.Model
{
    public class Setting
    {
        public string ID { get; set; }
        public string PremisesId { get; set; }


        //App Settings
        public string ControlBackGroundColor { get; set; }
        public string ControlTextColor { get; set; }
        public string ControlTopBarColor { get; set; }
        public string AppImageIcon { get; set; }

        //customer Invoice
        public string EnableCustomerReceipt { get; set; }
        public int NumberOfCustomerReceipts { get; set; }
        public string CustomerInvPrintOpt { get; set; }
        public string NameOfCustomerInvPrinter { get; set; }
        public string CustomerInvPaperSize { get; set; }
        //kitchen invoice
        public string EnableKitchenReceipt { get; set; }
        public int NumberOfKitchenReceipts { get; set; }
        public string KitchenInvPrintOpt { get; set; }
        public string NameOfKitchenInvPrinter { get; set; }
        public string KitchenInvPaperSize { get; set; }


        //POS && Customer Screen
        public string EnablePOSWithPV { get; set; }
        public string EnablePOSPrintConfirmation { get; set; }
        public string EnablePOSWithDQW { get; set; }
        public string EnablePOSWithCS { get; set; }
        public string CustomerScreenImgsDir { get; set; }

        /// <summary>
        /// Only SettingsM.SelectSingleAppSetting sets this, from the stored icon path. Insert and
        /// Update never write it.
        /// </summary>
        public BitmapImage PCImage { get; set; }
    }
}
