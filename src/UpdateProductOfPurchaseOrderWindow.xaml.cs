/*
 * Lets the user pick a purchase-order product and edit its quantity, unit price and received flag,
 * then returns the results through public properties. The constructor fills the form from its
 * arguments. The save handler and Window_Closing run the same checks, so any close, including the
 * close button, is cancelled while the input is invalid. Valid input sets the properties before
 * the window closes. A failed check disables the save button until DialogHost_DialogClosing
 * enables it again.
 */
using MaterialDesignThemes.Wpf;
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;

namespace POS
{
    /// <summary>
    /// Interaction logic for UpdateProductOfPurchaseOrderWindow.xaml
    /// </summary>
    public partial class UpdateProductOfPurchaseOrderWindow : Window
    {

        /// <summary>
        /// These five properties are written only when the form passes its checks, so after the
        /// window closes they hold the values last shown in the form.
        /// </summary>
        public string ProductId { get; set; }
        public string ProductName { get; set; }
        public double Quantity { get; set; }
        public double PricePerUnit { get; set; }
        public bool ProdReceiveStatus { get; set; }

        public UpdateProductOfPurchaseOrderWindow(string productid, double productquantity, double productunitprice, bool Prodreceivestatus)
        {
            InitializeComponent();

            // Load App select icon
            Model.CommonUE cmue = new Model.CommonUE();
            cmue.ApplyImgIcon(this);

            Products.ItemsSource = new Model.ListsForCb().PurchaseOrdersProductsDefaultList();
            // Selects the list entry whose value equals productid. The checks treat a selected
            // value of "-1" as no product chosen.
            Products.SelectedValue = productid;
            ProductQuantity.Text = productquantity.ToString();
            ProductUnitPrice.Text = productunitprice.ToString();
            ProductReceiveStatus.IsChecked = Prodreceivestatus;
        }

        private void _WinBtnClose_Click(object sender, RoutedEventArgs e) { Close(); }

        private void ProductQuantity_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Refuses any typed text that holds a character other than a digit or a point. Several
            // points still get through, so "1.2.3" can be typed but then fails CheckDoubleNumber.
            Regex regex = new Regex("[^0-9.]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        private void ProductUnitPrice_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^0-9.]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        private void _SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            // Checks stop at the first failure. Quantity and price must be non-empty and parse as
            // doubles.
            if (Products.SelectedValue.ToString().Equals("-1"))
            {
                _SaveBtn.IsEnabled = false;
                Products.Focus();
                Model.DialogBox.ShowMDDialogBox("Error Message", "Please select a product.", "PurchaseOrderProductUpdate");
            }
            else if (ProductQuantity.Text.Equals("") || String.IsNullOrEmpty(ProductQuantity.Text))
            {
                _SaveBtn.IsEnabled = false;
                ProductQuantity.Focus();
                Model.DialogBox.ShowMDDialogBox("Error Message", "Please enter quantity of product.", "PurchaseOrderProductUpdate");
            }
            else if (!CheckDoubleNumber(ProductQuantity.Text))
            {
                _SaveBtn.IsEnabled = false;
                ProductQuantity.Focus();
                Model.DialogBox.ShowMDDialogBox("Error Message", "Please enter a valid number of quantity.", "PurchaseOrderProductUpdate");
            }
            else if (ProductUnitPrice.Text.Equals("") || String.IsNullOrEmpty(ProductUnitPrice.Text))
            {
                _SaveBtn.IsEnabled = false;
                ProductUnitPrice.Focus();
                Model.DialogBox.ShowMDDialogBox("Error Message", "Please enter price per unit of product.", "PurchaseOrderProductUpdate");
            }
            else if (!CheckDoubleNumber(ProductUnitPrice.Text))
            {
                _SaveBtn.IsEnabled = false;
                ProductUnitPrice.Focus();
                Model.DialogBox.ShowMDDialogBox("Error Message", "Please enter a valid number of price per unit.", "PurchaseOrderProductUpdate");
            }
            else
            {
                // Update product and quantity to purchase
                ProductId = Products.SelectedValue.ToString();
                ProductName = Products.Text.ToString();
                // Both texts already passed CheckDoubleNumber, so these conversions read text that
                // TryParse accepted.
                Quantity = Convert.ToDouble(ProductQuantity.Text);
                PricePerUnit = Convert.ToDouble(ProductUnitPrice.Text);
                // A null IsChecked counts as false.
                ProdReceiveStatus = ProductReceiveStatus.IsChecked == true;
                // Close raises Window_Closing, which checks the form again and sets the same
                // properties before letting the window close.
                this.Close();
            }
        }

        /// <summary>
        /// Returns whether double.TryParse accepts the text. The parsed number is discarded.
        /// </summary>
        private bool CheckDoubleNumber(string val)
        {
            double num;
            bool isDoubleNumber = double.TryParse(val, out num);
            return isDoubleNumber;
        }

        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            _SaveBtn.IsEnabled = true;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Runs for every close request, whether from the save button, the close button or
            // elsewhere. Setting e.Cancel to true keeps the window open while the input fails a
            // check.
            if (Products.SelectedValue.ToString().Equals("-1"))
            {
                e.Cancel = true;
                _SaveBtn.IsEnabled = false;
                Products.Focus();
                Model.DialogBox.ShowMDDialogBox("Error Message", "Please select a product.", "PurchaseOrderProductUpdate");
            }
            else if (ProductQuantity.Text.Equals("") || String.IsNullOrEmpty(ProductQuantity.Text))
            {
                e.Cancel = true;
                _SaveBtn.IsEnabled = false;
                ProductQuantity.Focus();
                Model.DialogBox.ShowMDDialogBox("Error Message", "Please enter quantity of product.", "PurchaseOrderProductUpdate");
            }
            else if (!CheckDoubleNumber(ProductQuantity.Text))
            {
                e.Cancel = true;
                _SaveBtn.IsEnabled = false;
                ProductQuantity.Focus();
                Model.DialogBox.ShowMDDialogBox("Error Message", "Please enter a valid number of quantity.", "PurchaseOrderProductUpdate");
            }
            else if (ProductUnitPrice.Text.Equals("") || String.IsNullOrEmpty(ProductUnitPrice.Text))
            {
                e.Cancel = true;
                _SaveBtn.IsEnabled = false;
                ProductUnitPrice.Focus();
                Model.DialogBox.ShowMDDialogBox("Error Message", "Please enter price per unit of product.", "PurchaseOrderProductUpdate");
            }
            else if (!CheckDoubleNumber(ProductUnitPrice.Text))
            {
                e.Cancel = true;
                _SaveBtn.IsEnabled = false;
                ProductUnitPrice.Focus();
                Model.DialogBox.ShowMDDialogBox("Error Message", "Please enter a valid number of price per unit.", "PurchaseOrderProductUpdate");
            }
            else
            {
                // Update product and quantity to purchase
                ProductId = Products.SelectedValue.ToString();
                ProductName = Products.Text.ToString();
                Quantity = Convert.ToDouble(ProductQuantity.Text);
                PricePerUnit = Convert.ToDouble(ProductUnitPrice.Text);
                ProdReceiveStatus = ProductReceiveStatus.IsChecked == true;
                // Valid input lets the close go ahead with the properties just set.
                e.Cancel = false;
            }
        }
    }
}
