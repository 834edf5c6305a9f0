/*
 * Asks for the quantity of one product. It shows the product's category, subcategory and name,
 * accepts only digits, and leaves the result in productQuantity: the parsed number after Enter, 0
 * after Cancel, and untouched by the close button.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Text.RegularExpressions;
using POS.Model;

namespace POS
{
    /// <summary>
    /// Interaction logic for POSDPQWindow.xaml
    /// </summary>
    public partial class POSDPQWindow : Window
    {
        public POSDPQWindow(Product p)
        {
            InitializeComponent();
          
            productCatName.Text = p.CategoryName;
            productSubCatName.Text = p.SubCategoryName;
            productName.Text = p.FullName;
            productQty.Focus();
            // Puts the caret after any preset text, so typing appends to it.
            productQty.SelectionStart = productQty.Text.Length;

        }

        public int productQuantity { get; set; }

        private void EnterProdQty_Click(object sender, RoutedEventArgs e)
        {
            int qty;
            // Empty text, or a number beyond int range such as 9999999999, fails to parse and
            // keeps the window open.
            if (!int.TryParse(productQty.Text, out qty))
            {
                productQty.Focus();
                return;
            }
            productQuantity = qty;
            Close();
        }

        private void CancelProdQty_Click(object sender, RoutedEventArgs e)
        {
            productQuantity = 0;
            Close();
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void DialogHost_DialogClosing(object sender, MaterialDesignThemes.Wpf.DialogClosingEventArgs eventArgs)
        {
        }

        private void productQty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // A typed chunk containing any non-digit is marked handled, so it is not inserted.
            Regex regex = new Regex("[^0-9]+"); //regex that matches disallowed text
            e.Handled = regex.IsMatch(e.Text);
        }
    }
}
