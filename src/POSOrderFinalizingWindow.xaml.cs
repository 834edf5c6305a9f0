/*
 * A WPF dialog that finalizes a POS sale. It shows the order's details, lets the cashier set a
 * percentage discount, recomputes each product's discount and tax and the grand total, and takes
 * the amount received through one payment method or split across two. The constructor loads the
 * payment method, order type, cashier and tax records, then calls ChangeTotalPriceandItemsCount,
 * which sets AmountToBeReceive and pre-fills the first amount box. focusPoint sends on-screen
 * keypad input to the right box through EnterValue, EnterDot and RemoveCharacter_Click. The caller
 * reads the outcome after Close from amountPaidViaFPM, amountPaidViaSPM, orderComments,
 * BalanceAmount and posDiscount.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using POS.Model;

namespace POS
{
    /// <summary>
    /// Interaction logic for POSOrderFinalizingWindow.xaml
    /// </summary>
    public partial class POSOrderFinalizingWindow : Window
    {
        /// <summary>
        /// Live amounts, re-parsed from both boxes on every text change to show the change due; the
        /// public amountPaidViaFPM/SPM below are set only by the close and pay handlers.
        /// </summary>
        private double AmountPaidViaFPM = 0;
        private double AmountPaidViaSPM = 0;
        public int firstPaymentMethodID { get; set; }
        public int secondPaymentMethodID { get; set; }
        public double amountPaidViaFPM { get; set; }
        public double amountPaidViaSPM { get; set; }
        /// <summary>
        /// Which box the keypad writes to: 1 is the first-method amount box, 2 the second-method
        /// box, 3 the discount box; the GotFocus handlers set it.
        /// </summary>
        private int focusPoint = 1;
        public string orderComments { get; set; }
        /// <summary>
        /// Grand total after discount and tax, set by ChangeTotalPriceandItemsCount; it is 0 until
        /// that first runs at the end of the constructor.
        /// </summary>
        private double AmountToBeReceive = 0;
        private double _totalAmount = 0;
        /// <summary>
        /// Result for the caller: -1 when the window is closed or cancelled, otherwise the change
        /// due, rounded to cents and never negative.
        /// </summary>
        public double BalanceAmount = 0;
        public double posDiscount = 0;


        /// <summary>
        /// True while the pre-filled amount is selected, so the next keypad digit replaces it
        /// instead of being appended.
        /// </summary>
        private bool selectAllActive
        {
            get;
            set;
        }

        private PaymentMethod pm;
        /// <summary>
        /// A new list holding the caller's product objects; ChangeTotalPriceandItemsCount writes
        /// discount and tax values onto those objects.
        /// </summary>
        public List<Model.PosSaleOrderProducts> ps;
        private CustomerScreenWindow csw = null;
        /// <summary>
        /// When true, every taxable product is taxed at taxPercentage from the tax record instead
        /// of its own TaxPercentage.
        /// </summary>
        bool isTaxDynamic = false;
        double taxPercentage = 0;

        public POSOrderFinalizingWindow(double tp,int _paymentMethod, string customerName, int orderTypeID, List<Model.PosSaleOrderProducts> ps, int taxID, bool isTaxDynamic,
            CustomerScreenWindow csw)
        {
            InitializeComponent();
            Model.CommonUE imgIcon = new Model.CommonUE();
            imgIcon.ApplyImgIcon(this);

            this.isTaxDynamic = isTaxDynamic;
            this.ps = ps.ToList();

            this.csw = csw;
            // _paymentMethod must match a record, because pm is read without a null check.
            pm = (new Model.PaymentMethodsM()).SelectSingleRecord(_paymentMethod);
            // A method with both SplitFrom and SplitWith set splits the payment across those two
            // methods and shows the second box; otherwise the chosen method alone fills the first
            // box.
            if (pm.SplitFrom > 0 && pm.SplitWith > 0)
            {
                firstPaymentMethodID = pm.SplitFrom;
                PaymentMethod firstPaymentMethod = (new Model.PaymentMethodsM()).SelectSingleRecord(pm.SplitFrom);
                MaterialDesignThemes.Wpf.HintAssist.SetHint(amountReceivedFromClientViaPPM,
                " Enter Receiving Amount ( Via " + firstPaymentMethod.FullName + " ) ");
                amountReceivedFromClientViaPPM.Focus();
                // AmountToBeReceive is still 0 here, so the box shows 0 selected until
                // ChangeTotalPriceandItemsCount writes the real total.
                amountReceivedFromClientViaPPM.Text = AmountToBeReceive.ToString();
                amountReceivedFromClientViaPPM.SelectAll();
                selectAllActive = true;


                PaymentMethod secondPaymentMethod = (new Model.PaymentMethodsM()).SelectSingleRecord(pm.SplitWith);
                if (secondPaymentMethod != null)
                {
                    amountReceivedFromClientViaSPM.Visibility = Visibility.Visible;
                    // The second box starts disabled; AmountReceivedFromClient_TextChanged enables
                    // it only when the first amount is positive but below the total.
                    amountReceivedFromClientViaSPM.IsEnabled = false;
                    secondPaymentMethodID = Convert.ToInt32(secondPaymentMethod.ID);
                    MaterialDesignThemes.Wpf.HintAssist.SetHint(amountReceivedFromClientViaSPM,
                " Enter Receiving Amount ( Via " + secondPaymentMethod.FullName + " ) ");
                }
                

            }
            else
            {
                firstPaymentMethodID = Convert.ToInt32(pm.ID);
                MaterialDesignThemes.Wpf.HintAssist.SetHint(amountReceivedFromClientViaPPM,
                " Enter Receiving Amount ( Via " + pm.FullName + " ) ");
                amountReceivedFromClientViaPPM.Focus();
                amountReceivedFromClientViaPPM.Text = AmountToBeReceive.ToString();
                amountReceivedFromClientViaPPM.SelectAll();
                selectAllActive = true;
            }

            PaymentMethod.Text = pm.FullName;
            Customer.Text = customerName;
            var ot = new OrderTypesM().SelectSingleRecord(orderTypeID);
            OrderType.Text = ot != null ? ot.FullName : "";
            // The cashier is looked up from the EmployeeId entry in the application properties.
            var cs = new ContactsM().SelectSingleContact(Convert.ToInt32(Application.Current.Properties["EmployeeId"]));
            Cashier.Text = cs != null ? cs.FullName : "";
            PosListViewDetails.ItemsSource = ps;
            Model.Tax t = new TaxesM().SelectSingleRecord(taxID);
            TaxPercentage.Text = t != null ? t.Percentage + "%" : "";
            // Falls back to 0 when the tax record is missing or has no percentage.
            taxPercentage = t != null && t.Percentage != null ? Convert.ToDouble(t.Percentage) : 0.00;

            TaxValue.Text = Math.Round(ps.Sum(s => s.TaxAmount), 2).ToString();
            NetTotal.Text = tp.ToString();
            // Recomputes discount, tax and totals, sets AmountToBeReceive and pre-fills the first
            // amount box.
            ChangeTotalPriceandItemsCount();
        }

        /// <summary>
        /// Zeroes both paid amounts and sets BalanceAmount to -1 so the caller treats the sale as
        /// not paid, but keeps the typed comments.
        /// </summary>
        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            amountPaidViaFPM = 0;
            amountPaidViaSPM = 0;
            orderComments = commentsOnOrder.Text;
            BalanceAmount = -1;
            Close();
        }


        /// <summary>
        /// e.Text is only the new input, so the pattern lets through digits and dots; a dot is
        /// refused when the box already has one, so "12.5" plus "." is blocked.
        /// </summary>
        private void AmountReceivedFromClient_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("^[0-9]*(?:\\.[0-9]*)?$");

            if (regex.IsMatch(e.Text))
            {
                if (!(e.Text == "." && ((TextBox)sender).Text.Contains(e.Text)))
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Also called with null arguments from ChangeTotalPriceandItemsCount, so it reads the
        /// boxes directly and never uses sender or e.
        /// </summary>
        private void AmountReceivedFromClient_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (focusPoint == 1)
            {
                // A leading dot becomes "0." so the text parses, and the caret is put back at the
                // end.
                if (amountReceivedFromClientViaPPM.Text.StartsWith("."))
                {
                    Keyboard.ClearFocus();
                    amountReceivedFromClientViaPPM.Text = "0.";
                    amountReceivedFromClientViaPPM.Focus();
                    amountReceivedFromClientViaPPM.SelectionStart = amountReceivedFromClientViaPPM.Text.Length;
                }
            }
            else if (focusPoint == 2)
            {
                if (amountReceivedFromClientViaSPM.Text.StartsWith("."))
                {
                    Keyboard.ClearFocus();
                    amountReceivedFromClientViaSPM.Text = "0.";
                    amountReceivedFromClientViaSPM.Focus();
                    amountReceivedFromClientViaSPM.SelectionStart = amountReceivedFromClientViaSPM.Text.Length;
                }
            }
            // Invariant culture makes "." the decimal separator whatever the machine's locale.
            AmountPaidViaFPM = string.IsNullOrEmpty(amountReceivedFromClientViaPPM.Text) ? 0 : Double.Parse(amountReceivedFromClientViaPPM.Text, CultureInfo.InvariantCulture);
            AmountPaidViaSPM = string.IsNullOrEmpty(amountReceivedFromClientViaSPM.Text) ? 0 : Double.Parse(amountReceivedFromClientViaSPM.Text, CultureInfo.InvariantCulture);

            // Worked cases with a total of 50: first 60 with the second box shown gives change 10
            // and locks the second box; first 30 plus second 25 gives 5; an empty first box gives
            // -50.
            if (AmountPaidViaFPM > 0)
            {
                if (AmountPaidViaFPM >= AmountToBeReceive && amountReceivedFromClientViaSPM.IsVisible)
                {
                    // Disabling the second box leaves its text in place, but PayForOrder_Click
                    // counts it only while the box is enabled.
                    amountReceivedFromClientViaSPM.IsEnabled = false;
                    amountNeedToReturnToClientInCash.Text = (Math.Round(AmountPaidViaFPM - AmountToBeReceive, 2)).ToString();
                }
                else
                {
                    amountReceivedFromClientViaSPM.IsEnabled = true;
                    amountNeedToReturnToClientInCash.Text = (Math.Round(AmountPaidViaFPM + AmountPaidViaSPM - AmountToBeReceive, 2)).ToString();
                }
            }
            else
            {
                amountReceivedFromClientViaSPM.IsEnabled = false;
                amountNeedToReturnToClientInCash.Text = (Math.Round(AmountPaidViaFPM - AmountToBeReceive, 2)).ToString();
            }
        }

        /// <summary>
        /// Each digit button feeds its character to EnterValue, which writes it to the box chosen
        /// by focusPoint.
        /// </summary>
        private void EnterOne_Click(object sender, RoutedEventArgs e)
        {
            EnterValue("1");
        }
        private void EnterTwo_Click(object sender, RoutedEventArgs e)
        {
            EnterValue("2");
        }
        private void EnterThree_Click(object sender, RoutedEventArgs e)
        {
            EnterValue("3");
        }
        private void EnterFour_Click(object sender, RoutedEventArgs e)
        {
            EnterValue("4");
        }
        private void EnterFive_Click(object sender, RoutedEventArgs e)
        {
            EnterValue("5");
        }
        private void EnterSix_Click(object sender, RoutedEventArgs e)
        {
            EnterValue("6");
        }
        private void EnterSeven_Click(object sender, RoutedEventArgs e)
        {
            EnterValue("7");
        }
        private void EnterEight_Click(object sender, RoutedEventArgs e)
        {
            EnterValue("8");
        }
        private void EnterNine_Click(object sender, RoutedEventArgs e)
        {
            EnterValue("9");
        }
        private void EnterZero_Click(object sender, RoutedEventArgs e)
        {
            EnterValue("0");
        }
        /// <summary>
        /// Adds a dot only when the target box has none; otherwise it just refocuses that box with
        /// the caret at the end.
        /// </summary>
        private void EnterDot_Click(object sender, RoutedEventArgs e)
        {
                if (focusPoint == 1)
                {
                    if (!amountReceivedFromClientViaPPM.Text.Contains("."))
                    {
                        EnterValue(".");
                    }
                    else
                    {
                        amountReceivedFromClientViaPPMBoxFocus();
                    }
                }
                else if (focusPoint == 2)
                {
                    if (!amountReceivedFromClientViaSPM.Text.Contains("."))
                    {
                        EnterValue(".");
                    }
                    else
                    {
                        amountReceivedFromClientViaSPMBoxFocus();
                    }
                }
            else if (focusPoint == 3)
            {
                if (!discountTextbox.Text.Contains("."))
                {
                    EnterValue(".");
                }
                else
                {
                    DscntBoxFocus();
                }
            }
        }
        /// <summary>
        /// Drops the last character of the focused box, leaves an empty box empty, and refocuses
        /// it.
        /// </summary>
        private void RemoveCharacter_Click(object sender, RoutedEventArgs e)
        {
            
            if (focusPoint == 1)
            {
                focusPoint = 1;
                amountReceivedFromClientViaPPM.Text = amountReceivedFromClientViaPPM.Text.Length > 0 ? amountReceivedFromClientViaPPM.Text.Substring(0, amountReceivedFromClientViaPPM.Text.Length - 1) : "";
                amountReceivedFromClientViaPPMBoxFocus();
            }
            else if (focusPoint == 2)
            {
                focusPoint = 2;
                amountReceivedFromClientViaSPM.Text = amountReceivedFromClientViaSPM.Text.Length > 0 ? amountReceivedFromClientViaSPM.Text.Substring(0, amountReceivedFromClientViaSPM.Text.Length - 1) : "";
                amountReceivedFromClientViaSPMBoxFocus();
            }
            else if (focusPoint == 3)
            {
                focusPoint = 3;
                discountTextbox.Text = discountTextbox.Text.Length > 0 ? discountTextbox.Text.Substring(0, discountTextbox.Text.Length - 1) : "";
                DscntBoxFocus();
            }
        }

        /// <summary>
        /// Re-reads both amounts from their boxes; the second counts only while its box is enabled.
        /// </summary>
        private void PayForOrder_Click(object sender, RoutedEventArgs e)
        {
            amountPaidViaFPM = string.IsNullOrEmpty(amountReceivedFromClientViaPPM.Text) ? 0 : Double.Parse(amountReceivedFromClientViaPPM.Text, CultureInfo.InvariantCulture);
            amountPaidViaSPM = amountReceivedFromClientViaSPM.IsEnabled ? (string.IsNullOrEmpty(amountReceivedFromClientViaSPM.Text) ? 0 : Double.Parse(amountReceivedFromClientViaSPM.Text, CultureInfo.InvariantCulture)) : 0;

            // Both sides are rounded to cents, so a total of 19.999 needs 20.00, and
            // floating-point noise cannot refuse an exact payment.
            if (Math.Round((amountPaidViaFPM + amountPaidViaSPM), 2) >= Math.Round(AmountToBeReceive, 2))
            {
                orderComments = commentsOnOrder.Text;
                BalanceAmount = Math.Round((amountPaidViaFPM + amountPaidViaSPM), 2) - Math.Round(AmountToBeReceive, 2);
                
                Close();
            }
            else
            {
                // The pay button stays disabled until DialogHost_DialogClosing re-enables it when
                // the error dialog closes.
                posOrderPR.IsEnabled = false;
                DialogBox.ShowMDDialogBox("Error Message ", "You have entered less amount, Please enter correct amount ! ", "POSOrderFinalize");
            }
        }

        /// <summary>
        /// Marks the sale as not completed without changing the paid amounts or comments.
        /// </summary>
        private void CancelOrder_Click(object sender, RoutedEventArgs e)
        {
            BalanceAmount = -1;
            Close();
        }

        /// <summary>
        /// Appends a keypad character to the box chosen by focusPoint.
        /// </summary>
        private void EnterValue(string IC)
        {
            if (focusPoint == 1)
            {
                // Clears the pre-filled total on the first keypad entry so the digit starts a new
                // amount.
                if (selectAllActive)
                {
                    amountReceivedFromClientViaPPM.Text = "";
                    selectAllActive = false;
                }
                focusPoint = 1;
                if (IC.Equals(".") && amountReceivedFromClientViaPPM.Text.Length == 0)
                {
                    amountReceivedFromClientViaPPM.Text = "0.";
                }
                else
                {
                    amountReceivedFromClientViaPPM.Text = amountReceivedFromClientViaPPM.Text + IC;
                }
            }
            else if (focusPoint == 2)
            {
                focusPoint = 2;
                amountReceivedFromClientViaSPM.Text = amountReceivedFromClientViaSPM.Text + IC;
            }           
            else if (focusPoint == 3)
            {
                 focusPoint = 3;
                if (IC.Equals(".") && discountTextbox.Text.Length == 0)
                {
                    discountTextbox.Text = "0.";
                    DscntBoxFocus();
                }
                else { 
                    // Keeps the discount below 101: "10" plus "0" gives 100 and is accepted, while
                    // "100" plus "0" gives 1000 and is refused.
                    if (Convert.ToDouble(discountTextbox.Text + IC) < 101)
                    {
                        discountTextbox.Text = discountTextbox.Text + IC;
                    }
                    else
                    {
                        DscntBoxFocus();
                    }
                }
            }

        }
        /// <summary>
        /// The GotFocus handlers record which box has focus, so keypad buttons write to the box the
        /// cashier last selected.
        /// </summary>
        private void AmountReceivedFromClientInCash_GotFocus(object sender, RoutedEventArgs e)
        {
            focusPoint = 1;
        }      
        private void AmountReceivedFromClientTCard_GotFocus(object sender, RoutedEventArgs e)
        {
            focusPoint = 2;
        }
        private void discountTextbox_GotFocus(object sender, RoutedEventArgs e)
        {
            focusPoint = 3;
        }

        /// <summary>
        /// When the second box is hidden, keypad input goes back to the first box.
        /// </summary>
        private void AmountReceivedFromClientTCard_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (amountReceivedFromClientViaSPM.IsVisible == false)
            {
                focusPoint = 1;
            }
        }

        private void PM_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void OT_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void loadOrderTypes()
        {
        }
        private void DialogHost_DialogClosing(object sender, MaterialDesignThemes.Wpf.DialogClosingEventArgs eventArgs)
        {
            posOrderPR.IsEnabled = true;
        }

        /// <summary>
        /// Any key pressed in the first box ends the replace-on-first-digit mode, so later keypad
        /// digits are appended.
        /// </summary>
        private void amountReceivedFromClientViaPPM_KeyUpAndDown(object sender, KeyEventArgs e)
        {
            if (selectAllActive)
            {
                selectAllActive = false;
            }
        }

        /// <summary>
        /// The main grid is disabled while the modal DiscountWindow is open; its current percentage
        /// is passed in, with an empty box taken as 0.
        /// </summary>
        private void DiscntBtn_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            mainGrid.IsEnabled = false;
            DiscountWindow dw = new DiscountWindow(Convert.ToDouble(string.IsNullOrEmpty(discountTextbox.Text) ? "0" : discountTextbox.Text));
            dw.ShowDialog();
            // Writing the new value also fires discountTextbox_TextChanged, which recalculates as
            // well; the customer screen, when present, is sent the discount text.
            discountTextbox.Text = dw._discountVal.ToString();
            ChangeTotalPriceandItemsCount();
            mainGrid.IsEnabled = true;

            if (csw != null)
            {
                csw._discountValue(discountTextbox.Text);
            }
        }

        /// <summary>
        /// Recomputes every product for the current discount percentage; text that cannot be
        /// converted leaves the percentage at 0.
        /// </summary>
        private void ChangeTotalPriceandItemsCount()
        {
            double gt = 0;
            double subtotal = 0;
            double tax = 0;
            double discount = 0;
            double discountPercentage = 0;
            try
            {
                discountPercentage = string.IsNullOrEmpty(discountTextbox.Text) ? 0 : Convert.ToDouble(discountTextbox.Text);
            }
            catch ( FormatException )
            {
            }
            catch ( OverflowException )
            {
            }
            foreach (Model.PosSaleOrderProducts p in ps)
            {
                p.DiscountPercentage = discountPercentage;
                p.DiscountAmount = (p.TotalPrice) * (p.DiscountPercentage / 100);
                // Tax is charged on the discounted price. Example: TotalPrice 100, discount 10%
                // and tax 5% give DiscountAmount 10 and TaxAmount 4.5.
                p.TaxAmount = p.isTaxable ? ((p.TotalPrice - p.DiscountAmount) * (isTaxDynamic ? taxPercentage : p.TaxPercentage) / 100)  : 0; 
                discount += p.DiscountAmount;
                tax += p.TaxAmount;
                // Continuing the example: a tax-exclusive product adds 100 + 4.5 - 10 = 94.5, and
                // a tax-inclusive one adds 90.
                gt += p.isTaxIncludedInPrice ? 
                            p.TotalPrice - p.DiscountAmount 
                            : (p.TotalPrice + p.TaxAmount) - p.DiscountAmount;
                // The gross total leaves out the discount: 104.5 for the tax-exclusive example and
                // 100 for the tax-inclusive one.
                subtotal += p.isTaxIncludedInPrice ? p.TotalPrice : (p.TotalPrice + p.TaxAmount);
            }
            TaxValue.Text = Math.Round(tax,2).ToString();
            DiscntPercentage.Text = Math.Round(discountPercentage, 2).ToString() + "%";
            DiscntValue.Text = Math.Round(discount, 2).ToString();
            NetTotal.Text = Math.Round(gt, 2).ToString();
            TotalPriceValue.Text = Math.Round(gt, 2).ToString();
            // Kept unrounded; PayForOrder_Click rounds it when comparing.
            AmountToBeReceive = gt;
            // Refreshes the change and second-box state against the new total before the first box
            // is overwritten.
            AmountReceivedFromClient_TextChanged(null,null);
            TotalPriceValue.Text = Math.Round(gt, 2).ToString();
            _totalAmount = gt;
            GrossTotal.Text = subtotal.ToString();
            // Resets the first amount to the new rounded total, replacing what was typed, so
            // paying in full through the first method is the default.
            amountReceivedFromClientViaPPM.Text = Math.Round(gt, 2).ToString(CultureInfo.InvariantCulture);
            posDiscount = string.IsNullOrEmpty(discountTextbox.Text) ? 0 : Convert.ToDouble(discountTextbox.Text);

            if (csw != null)
            {
                csw._discountValue(discountTextbox.Text);
            }
        }

        /// <summary>
        /// Same filter as the amount boxes, and also refuses input that would push the discount
        /// above 100, so "10" plus "5" is blocked; a lone "." is let through because it cannot be
        /// converted.
        /// </summary>
        private void discountTextbox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("^[0-9]*(?:\\.[0-9]*)?$");

            if (regex.IsMatch(e.Text))
            {
                if (!(e.Text == "." && ((TextBox)sender).Text.Contains(e.Text)))
                {
                    if ((((TextBox)sender).Text + e.Text).Equals(".", StringComparison.CurrentCulture))
                    {
                        e.Handled = false;
                    }
                    else
                    {
                        e.Handled = Convert.ToDouble(((TextBox)sender).Text + e.Text) > 100 ? true : false;
                    }
                }
                else
                {
                    e.Handled = true;
                }
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// A leading dot becomes "0."; setting that text fires this handler again, and the second
        /// pass takes the else branch and recalculates the totals.
        /// </summary>
        private void discountTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (discountTextbox.Text.StartsWith("."))
            {
                Keyboard.ClearFocus();
                discountTextbox.Text = "0.";
                DiscntPercentage.Text = "0.%";
                DscntBoxFocus();
            }
            else
            {
                DscntBoxFocus();
                ChangeTotalPriceandItemsCount();
            }
        }
        /// <summary>
        /// These focus helpers put the caret at the end so the next typed character is appended.
        /// </summary>
        private void DscntBoxFocus()
        {
            discountTextbox.Focus();
            discountTextbox.SelectionStart = discountTextbox.Text.Length;
        }

        private void amountReceivedFromClientViaPPMBoxFocus()
        {
            amountReceivedFromClientViaPPM.Focus();
            amountReceivedFromClientViaPPM.SelectionStart = amountReceivedFromClientViaPPM.Text.Length;
        }

        private void amountReceivedFromClientViaSPMBoxFocus()
        {
            amountReceivedFromClientViaSPM.Focus();
            amountReceivedFromClientViaSPM.SelectionStart = amountReceivedFromClientViaSPM.Text.Length;
        }
    }
}
