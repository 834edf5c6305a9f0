/*
 * Shows and edits a sale note for one product: the constructor copies the given note into
 * productSaleNote and the text box. Only the save button writes the edited text back before
 * closing, so a caller reading productSaleNote afterwards gets the original note if the window was
 * closed any other way.
 */
using System.Windows;
using POS.Model;

namespace POS
{
    /// <summary>
    /// Interaction logic for ProductSaleNoteWindow.xaml
    /// </summary>
    public partial class ProductSaleNoteWindow : Window
    {
        public string productId { get; set; }
        public string productSaleNote { get; set; }
        public ProductSaleNoteWindow(string productId, string saleNote)
        {
            this.InitializeComponent();
            this.productId = productId;
            this.productSaleNote = saleNote;
            noteOnSaleProduct.Text = saleNote;
            noteOnSaleProduct.Focus();
            new CommonUE().ApplyImgIcon(this);
        }

        private void _saveNote_Click(object sender, RoutedEventArgs e)
        {
            productSaleNote = noteOnSaleProduct.Text;
            this.Close();
        }

        private void _closeNote_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
