/*
 * Shows a customer's balance with the currency sign of the given premises in front of it, next to
 * that premises' name, and closes when its button is pressed.
 */
using POS.Model;
using System;
using System.Windows;

namespace POS
{
    /// <summary>
    /// Interaction logic for FinalPOSSaleMessageWindow.xaml
    /// </summary>
    public partial class FinalPOSSaleMessageWindow : Window
    {
        public FinalPOSSaleMessageWindow(string balanaceOfCustomer,string premisesId)
        {
            InitializeComponent();
            new CommonUE().ApplyImgIcon(this);
            // premisesId must be numeric text, because Convert.ToInt32 throws otherwise. When no
            // premises is found, the sign and the name stay empty and the balance shows with a
            // leading space.
            var RecordObj = new PremisesM().SelectSingleRecord(Convert.ToInt32(premisesId));
            string currencySign = "";
            if (RecordObj != null)
            {
                var RecordObj2 = new CurrenciesM().SelectSingleRecord(Convert.ToInt32(RecordObj.CurrencyId));
                currencySign = RecordObj2 != null ? RecordObj2.CurrencySign : "";
            }
            blanaceAmount.Text = currencySign + " " + balanaceOfCustomer;
            premisesFullName.Text = RecordObj!=null?RecordObj.FullName:"";
            // Focus starts on the close button so the keyboard can dismiss the window at once.
            _CloseBtn.Focus();
        }

        private void _CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
