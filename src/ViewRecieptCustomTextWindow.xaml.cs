/*
 * Shows, read-only, a receipt record's custom text and where that text is placed relative to the
 * default header or footer rows.
 */
using MaterialDesignThemes.Wpf;
using POS.Model;
using System.Windows;
using System.Windows.Controls;

namespace POS
{
    /// <summary>
    /// Interaction logic for ViewRecieptCustomTextWindow.xaml
    /// </summary>
    public partial class ViewRecieptCustomTextWindow : Window
    {
        public ViewRecieptCustomTextWindow(int condition, int id)
        {
            InitializeComponent();
            // With id 0, or no record found, both text blocks keep their XAML content.
            if (id != 0)
            {
                Reciept sr = new RecieptM().SelectSingleRecord(id);
                if (sr != null)
                {
                    CustomText.Text = "Custom Text : " + sr.CustomText;
                    // A condition of 1 selects header wording; any other value selects footer
                    // wording. A setting of "1" means before, and anything else means after. For
                    // example, condition 2 with setting "1" gives "Show Before Default Footer
                    // Row/Values".
                    CustomTextSetting.Text = "Custom Text Option : " + ((condition == 1) ? sr.CustomTextSetting.Equals("1") ? "Show Before Default Header Row/Values" : "Show After Default Header Row/Values" : sr.CustomTextSetting.Equals("1") ? "Show Before Default Footer Row/Values" : "Show After Default Footer Row/Values");
                }
            }
            new CommonUE().ApplyImgIcon(this);
        }

        private void _WinBtnClose_Click(object sender, RoutedEventArgs e) { Close(); }
    }
}
