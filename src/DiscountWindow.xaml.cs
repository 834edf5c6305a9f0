/*
 * Collects a discount percentage from 0 to 100 with an on-screen keypad or the keyboard and
 * returns it through _discountVal, which the caller reads after the window closes. The starting
 * value is shown fully selected, and selectAllActive makes the first keypad press replace it
 * rather than append to it. Typed input is filtered in the preview handler, while TextChanged
 * rewrites a leading dot as "0." and keeps the caret at the end.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Text.RegularExpressions;
using POS.Model;
using System.Windows.Media.Animation;

namespace POS
{
    /// <summary>
    /// Interaction logic for DiscountWindow.xaml
    /// </summary>
    public partial class DiscountWindow : Window
    {
        public double _discountVal { get; set; }
        /// <summary>
        /// Cleared by the first keypad entry or any key event, after which input is appended;
        /// deleting a character leaves it set.
        /// </summary>
        private bool selectAllActive { get; set; }

        public DiscountWindow(double discountVal)
        {
            InitializeComponent();
            new CommonUE().ApplyImgIcon(this);
            _discountVal = discountVal;
            discountValue.Focus();
            discountValue.Text = discountVal.ToString();
            discountValue.SelectAll();
            selectAllActive = true;
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e) { Close(); }
        private void EnterOne_Click(object sender, RoutedEventArgs e) { EnterValue("1"); }
        private void EnterTwo_Click(object sender, RoutedEventArgs e) { EnterValue("2"); }
        private void EnterThree_Click(object sender, RoutedEventArgs e) { EnterValue("3"); }
        private void EnterFour_Click(object sender, RoutedEventArgs e) { EnterValue("4"); }
        private void EnterFive_Click(object sender, RoutedEventArgs e) { EnterValue("5"); }
        private void EnterSix_Click(object sender, RoutedEventArgs e) { EnterValue("6"); }
        private void EnterSeven_Click(object sender, RoutedEventArgs e) { EnterValue("7"); }
        private void EnterEight_Click(object sender, RoutedEventArgs e) { EnterValue("8"); }
        private void EnterNine_Click(object sender, RoutedEventArgs e) { EnterValue("9"); }
        private void EnterZero_Click(object sender, RoutedEventArgs e) { EnterValue("0"); }
        private void EnterDot_Click(object sender, RoutedEventArgs e) 
        {
            if (!discountValue.Text.Contains("."))
            {
                EnterValue(".");
            }
        }

        private void RemoveCharacter_Click(object sender, RoutedEventArgs e)
        {
            discountValue.Text = discountValue.Text.Length > 0 ?
                discountValue.Text.Substring(0, discountValue.Text.Length - 1) : "";
        }

        /// <summary>
        /// Rounds to two decimals, and empty text means no discount; closing or cancelling instead
        /// keeps the value passed to the constructor.
        /// </summary>
        private void PayForOrder_Click(object sender, RoutedEventArgs e) {
            if (discountValue.Text.Length > 0)
            {
                _discountVal = Math.Round(Convert.ToDouble(discountValue.Text), 2);
                Close();
            }
            else
            {
                _discountVal = 0;
                Close();
            }
        }

        private void CancelOrder_Click(object sender, RoutedEventArgs e) { Close(); }

        private void EnterValue(string IC)
        {
            if (selectAllActive)
            {
                discountValue.Text = "";
                selectAllActive = false;
            }

            if (IC.Equals(".") && discountValue.Text.Length == 0)
            {
                discountValue.Text = "0.";
                return;
            }
            // The keypad accepts a character while the result stays below 101. With "10", a "0"
            // gives 100 and is kept, but another "0" would give 1000 and is dropped.
            double dClickValue = Convert.ToDouble(discountValue.Text + IC);
            if (dClickValue < 101)
            {
                discountValue.Text = discountValue.Text + IC;
            }
        }

        private void discountValue_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The pattern checks only the typed chunk. A second dot and any result over 100 are
            // rejected below by testing the whole text with the chunk added at the end.
            Regex regex = new Regex("^[0-9]*(?:\\.[0-9]*)?$");
            if (regex.IsMatch(e.Text))
            {
                if (e.Text == "." && ((TextBox)sender).Text.Contains(e.Text))
                {
                    e.Handled = true;
                }
                else
                {
                    // A lone dot is let through so TextChanged can turn it into "0.".
                    if (((TextBox)sender).Text + e.Text == ".")
                    {
                        e.Handled = false;
                    }
                    else
                    {
                        e.Handled = Convert.ToDouble(((TextBox)sender).Text + e.Text) > 100;
                    }
                }
            }
            else
            {
                e.Handled = true;
            }
        }

        private void discountValue_KeyUpAndDown(object sender, KeyEventArgs e)
        {
            if (selectAllActive)
            {
                selectAllActive = false;
            }
        }

        private void discountValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Setting Text here raises TextChanged again, and that call takes the other branch
            // because the text no longer starts with a dot.
            if (discountValue.Text.StartsWith("."))
            {
                Keyboard.ClearFocus();
                discountValue.Text = "0.";
                discountValue.Focus();
                discountValue.SelectionStart = discountValue.Text.Length;
            }
            else
            {
                // Keeping the caret at the end matches the preview check, which treats new
                // characters as appended.
                discountValue.Focus();
                discountValue.SelectionStart = discountValue.Text.Length;
            }
        }
    }
}
