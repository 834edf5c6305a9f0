/*
 * A WPF window for creating or editing a purchase order: a product list, a vendor, a premises, and
 * two order flags for "received" and "paid". Rows are kept in one in-memory list that is also the
 * grid's items source, so handlers change that list and then call Items.Refresh to redraw it. The
 * received checkboxes on the rows and on the order are kept in step by recordMultiRecChecker and
 * the two toggle handlers. Saving sends the order to the model's Insert or Update. A one-second
 * timer then closes the window about two seconds later.
 */
using FoxLearn.License;
using MaterialDesignThemes.Wpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace POS
{
    public partial class PurchaseOrderWindow : Window
    {
        /// <summary>
        /// Zero means a new order, and Save inserts it; a nonzero value is set only after an
        /// existing record loads, and Save then updates it.
        /// </summary>
        private int RecordID { get; set; }
        private string OrderId { get; set; }
        /// <summary>
        /// Product rows of the order; the grid and every handler must share this same list
        /// instance.
        /// </summary>
        private List<Model.ProductPS> clist = new List<Model.ProductPS>();
        /// <summary>
        /// Starts at 1 and is raised on each timer tick; the window closes when it reaches 3, so
        /// two ticks are needed.
        /// </summary>
        private int alarmCounter = 1;
        /// <summary>
        /// While this timer runs, Save returns at once, which blocks a second save during the
        /// closing delay.
        /// </summary>
        private DispatcherTimer delayforlastmessage;

        public PurchaseOrderWindow(int id)
        {
            InitializeComponent();
            new Model.CommonUE().ApplyImgIcon(this);
            Vendors.ItemsSource = new Model.ListsForCb().PurchaseAndProductsVendorsDefaultList();
            Products.ItemsSource = new Model.ListsForCb().PurchaseOrdersProductsDefaultList();
            Premises.ItemsSource = new Model.ListsForCb().PremisesDefaultList();
            ListViewDetails.ItemsSource = clist;
            // The timer is created but not started; only a successful save starts it.
            delayforlastmessage = new DispatcherTimer();
            // An id of 0 opens an empty form for a new order.
            if (id != 0)
            {
                Model.PurchaseOrder theRecord = new Model.PurchaseOrdersM().SelectSingleFullDetailRecord(id, "");
                if(theRecord != null)
                {
                    RecordID = id;
                    PoName.Text = theRecord.PoName;
                    Vendors.SelectedValue = theRecord.VendorId;
                    Premises.SelectedValue = theRecord.PremisesId;
                    // The grid and clist are both switched to the loaded list, so rows edited by
                    // handlers are the rows shown; if clist were not replaced, handlers would
                    // change the old empty list while the grid showed this one.
                    ListViewDetails.ItemsSource = theRecord.ProductsList;
                    clist = theRecord.ProductsList;
                    // The stored flags are strings such as "True" or "False", which is how Save
                    // writes them.
                    _btnReceivedPurchasedOrder.IsChecked = Convert.ToBoolean(theRecord.IsReceivedItemsCompletely);
                    _btnPFPPurchasedOrder.IsChecked = Convert.ToBoolean(theRecord.IsPaymentPaidFully);
                    // The order-level received box is ticked if the stored flag is set, or if
                    // there is at least one row and every row is received; an empty list alone
                    // leaves it unticked.
                    _receivedAllProducts.IsChecked = 
                    (theRecord.ProductsList.Count > 0 && theRecord.ProductsList.Count(s => s.isReceived) == theRecord.ProductsList.Count) || (_btnReceivedPurchasedOrder.IsChecked == true);
                }
                else
                {
                    // RecordID stays 0 here, so a later Save would insert a new order rather than
                    // update.
                    Model.DialogBox.ShowMDDialogBox("Error Message", "Unable to locate record.", "PurchaseOrder");
                }
            }
        }

        private void _WinBtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void ListViewEmployeeDetails_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clicking a cell in the first displayed column clears the row selection instead of
            // keeping it.
            if ((Model.ProductPS)ListViewDetails.SelectedItem != null)
            {
                if (ListViewDetails.CurrentCell.Column.DisplayIndex == 0)
                {
                    ListViewDetails.UnselectAll();
                }
            }
        }

        /// <summary>
        /// Select-all toggle: marks every row selected or unselected, then enables bulk delete only
        /// if any row ends up selected; with an empty list nothing changes.
        /// </summary>
        private void _delAllRecords_Click(object sender, RoutedEventArgs e)
        {
            if (clist.Count > 0)
            {
                if (_delAllRecords.IsChecked == true)
                {
                    clist.ForEach(s => s.IsSelected = true);
                    // Items.Refresh redraws the grid so the changed IsSelected values show.
                    ListViewDetails.Items.Refresh();
                }
                else
                {
                    clist.ForEach(s => s.IsSelected = false);
                    ListViewDetails.Items.Refresh();
                }
                if (clist.Count(s => s.IsSelected) > 0)
                {
                    _multiRecordDelete.IsEnabled = true;
                }
                else
                {
                    _multiRecordDelete.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Runs after a single row checkbox is clicked and enables bulk delete while at least one
        /// row is selected.
        /// </summary>
        private void _recordMultiDelChecker_Click(object sender, RoutedEventArgs e)
        {
            if (clist.Count(s => s.IsSelected) > 0)
            {
                _multiRecordDelete.IsEnabled = true;
            }
            else
            {
                _multiRecordDelete.IsEnabled = false;
            }
        }

        /// <summary>
        /// Opens a modal editor seeded with the selected row's values, then copies every returned
        /// value back into that row object in place.
        /// </summary>
        private void _editSingleRecord_Click(object sender, RoutedEventArgs e)
        {
            var theSPRecord = (Model.ProductPS)ListViewDetails.SelectedItem;
            if (theSPRecord != null)
            {
                // The selection is cleared before the dialog opens, so the row is reached only
                // through theSPRecord afterwards.
                ListViewDetails.UnselectAll();
                UpdateProductOfPurchaseOrderWindow objUpdateProductOfPurchaseOrderWindow = new UpdateProductOfPurchaseOrderWindow(theSPRecord.ProductId, theSPRecord.Quantity, theSPRecord.PricePerUnit, theSPRecord.isReceived);
                objUpdateProductOfPurchaseOrderWindow.ShowDialog();
                theSPRecord.IsSelected = false;
                theSPRecord.ProductName = objUpdateProductOfPurchaseOrderWindow.ProductName;
                theSPRecord.ProductId = objUpdateProductOfPurchaseOrderWindow.ProductId;
                // Quantity and price are rounded to two places first, and the total is worked out
                // from the rounded values: 3.456 × 2 becomes 3.46 × 2 = 6.92.
                theSPRecord.Quantity = Math.Round(objUpdateProductOfPurchaseOrderWindow.Quantity, 2);
                theSPRecord.PricePerUnit = Math.Round(objUpdateProductOfPurchaseOrderWindow.PricePerUnit, 2);
                theSPRecord.TotalPrice = Math.Round(theSPRecord.Quantity * theSPRecord.PricePerUnit, 2);
                theSPRecord.isReceived = objUpdateProductOfPurchaseOrderWindow.ProdReceiveStatus;
                ListViewDetails.Items.Refresh();
                // The row's received flag may have changed, so the order-level received boxes are
                // derived again from all rows.
                recordMultiRecChecker();
            }
            else
            {
                Model.DialogBox.ShowMDDialogBox("Error Message", "Unable to browse selected record.", "PurchaseOrder");
            }

        }

        /// <summary>
        /// Checks product, quantity and price in that order, and stops at the first failure. Each
        /// failure disables Add before the dialog opens; DialogHost_DialogClosing enables it again.
        /// </summary>
        private void _addRecord_Click(object sender, RoutedEventArgs e)
        {
            if (Products.SelectedValue == null || Products.SelectedValue.ToString().Equals("-1"))
            {
                _addRecord.IsEnabled = false;
                Products.Focus();
                Model.DialogBox.ShowMDDialogBox("Error Message", "Please select a product.", "PurchaseOrder");
            }
            else if (ProductQuantity.Text.Equals("") || String.IsNullOrEmpty(ProductQuantity.Text))
            {
                _addRecord.IsEnabled = false;
                ProductQuantity.Focus();
                Model.DialogBox.ShowMDDialogBox("Error Message", "Please enter quantity of product.", "PurchaseOrder");
            }
            else if (!CheckDoubleNumber(ProductQuantity.Text))
            {
                _addRecord.IsEnabled = false;
                ProductQuantity.Focus();
                Model.DialogBox.ShowMDDialogBox("Error Message", "Please enter a valid number of quantity.", "PurchaseOrder");
            }
            else if (ProductUnitPrice.Text.Equals("") || String.IsNullOrEmpty(ProductUnitPrice.Text))
            {
                _addRecord.IsEnabled = false;
                ProductUnitPrice.Focus();
                Model.DialogBox.ShowMDDialogBox("Error Message", "Please enter price per unit of product.", "PurchaseOrder");
            }
            else if (!CheckDoubleNumber(ProductUnitPrice.Text))
            {
                _addRecord.IsEnabled = false;
                ProductUnitPrice.Focus();
                Model.DialogBox.ShowMDDialogBox("Error Message", "Please enter a valid number of price per unit.", "PurchaseOrder");
            }
            else
            {
                // Only the first row with this product id is found, and it is the only row whose
                // price is compared.
                var index = clist.FindIndex(x => x.ProductId.Equals(Products.SelectedValue.ToString()));
                if (index > -1)
                {
                    // Same product at the same price is merged: the entered price is rounded to
                    // two places and its text is compared with the stored price's text, so an
                    // entry of 5.50 matches a stored 5.5. A different price adds a second row for
                    // the same product.
                    if (Math.Round(Convert.ToDouble(ProductUnitPrice.Text), 2).ToString().Equals(clist[index].PricePerUnit.ToString()))
                    {
                        clist[index].Quantity = clist[index].Quantity +  Math.Round(Convert.ToDouble(ProductQuantity.Text), 2);
                        // The merged total is worked out again from the summed quantity and the
                        // stored price.
                        clist[index].TotalPrice = Math.Round(clist[index].Quantity * clist[index].PricePerUnit, 2);                   
                    }
                    else
                    {
                        // Here the total comes from the unrounded entries and is then rounded,
                        // while quantity and price are each rounded on their own.
                        clist.Add(new Model.ProductPS { ProductId = Products.SelectedValue.ToString(), IsSelected = false, 
                            ProductName = Products.Text.ToString(), 
                            Quantity = Math.Round(Convert.ToDouble(ProductQuantity.Text), 2), 
                            PricePerUnit = Math.Round(Convert.ToDouble(ProductUnitPrice.Text), 2), 
                            TotalPrice = Math.Round((Convert.ToDouble(ProductUnitPrice.Text) * Convert.ToDouble(ProductQuantity.Text)), 2),
                            isReceived = (_btnReceivedPurchasedOrderItem.IsChecked == true || _btnReceivedPurchasedOrder.IsChecked == true || _receivedAllProducts.IsChecked == true) ? true : false });
                    }                
                }
                else
                {
                    clist.Add(new Model.ProductPS { ProductId = Products.SelectedValue.ToString(), IsSelected = false, 
                        ProductName = Products.Text.ToString(), 
                        Quantity = Math.Round(Convert.ToDouble(ProductQuantity.Text), 2), 
                        PricePerUnit = Math.Round(Convert.ToDouble(ProductUnitPrice.Text), 2), 
                        TotalPrice = Math.Round((Convert.ToDouble(ProductUnitPrice.Text) * Convert.ToDouble(ProductQuantity.Text)), 2), 
                        isReceived = (_btnReceivedPurchasedOrderItem.IsChecked == true || _btnReceivedPurchasedOrder.IsChecked == true || _receivedAllProducts.IsChecked == true) ? true : false });
                }
                ListViewDetails.Items.Refresh();

                // The product, quantity, price and per-item received inputs are cleared for the
                // next entry.
                Products.SelectedValue = 0;
                ProductQuantity.Text = "";
                ProductUnitPrice.Text = "";
                _btnReceivedPurchasedOrderItem.IsChecked = false;
                // An unreceived row added to a fully received order unticks both order-level
                // received boxes here.
                recordMultiRecChecker();
            }
        }

        private void ProductUnitPrice_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = _PreviewTextInput(sender, e.Text);
        }

        private void ProductQuantity_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = _PreviewTextInput(sender, e.Text);
        }

        /// <summary>
        /// Returns true to reject the typed text. Only digits with at most one dot pass, so typing
        /// "." into "3.1" is rejected because the box already holds a dot. Letters and other signs
        /// fail the regex and are rejected.
        /// </summary>
        private bool _PreviewTextInput(object sender, string Value)
        {
            Regex regex = new Regex(@"^[0-9]*(?:\.[0-9]*)?$");
            if (regex.IsMatch(Value))
            {
                if (Value == "." && ((TextBox)sender).Text.Contains(Value))
                    return true;
                else
                    return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Validates the whole field with double.TryParse under the current culture, as a second
        /// check on the text when Add is pressed.
        /// </summary>
        private bool CheckDoubleNumber(string val)
        {
            double number;
            bool result = double.TryParse(val, out number);
            return result;
        }

        private void _multiRecordDelete_Click(object sender, RoutedEventArgs e)
        {
            // The selected rows are first copied with ToList, so clist is not changed while it is
            // being enumerated.
            clist.Where(x => x.IsSelected).ToList()
            .ForEach(theSPProduct => clist.Remove(theSPProduct));
            ListViewDetails.Items.Refresh();
            _multiRecordDelete.IsEnabled = false;
            // Select-all is unticked because no selected rows remain after removal.
            _delAllRecords.IsChecked = false;
            recordMultiRecChecker();
        }

        /// <summary>
        /// Validation runs in this order: at least one product, a name, a vendor, then a premises.
        /// Each failure disables Save until the dialog closes.
        /// </summary>
        private void _SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            // The dialog closing handler enables Save again, so this check is what stops a save
            // during the two-second close countdown.
            if (delayforlastmessage.IsEnabled)
                return;
            if(clist.Count <= 0)
            {
                _SaveBtn.IsEnabled = false;
                Model.DialogBox.ShowMDDialogBox("Error Message", "Please add products to process this purchase order.", "PurchaseOrder");
            }
            else if(PoName.Text.Equals("") || String.IsNullOrEmpty(PoName.Text))
            {
                _SaveBtn.IsEnabled = false;
                PoName.Focus();
                Model.DialogBox.ShowMDDialogBox("Error Message", "Please enter name of the purchase order.", "PurchaseOrder");
            }
            else if (Vendors.SelectedValue == null || Vendors.SelectedValue.ToString().Equals("-1"))
            {
                _SaveBtn.IsEnabled = false;
                Vendors.Focus();
                Model.DialogBox.ShowMDDialogBox("Error Message", "Please select a vendor for this purchase order.", "PurchaseOrder");
            }
            else if (Premises.SelectedValue == null || Premises.SelectedValue.ToString().Equals("-1"))
            {
                _SaveBtn.IsEnabled = false;
                Premises.Focus();
                Model.DialogBox.ShowMDDialogBox("Error Message", "Please select a premises for this purchase order.", "PurchaseOrder");
            }
            else
            {
                if(RecordID == 0)
                {
                    try
                    {
                        Random rnd = new Random();
                        // Each product row gets the order's vendor and premises ids before the
                        // list is attached to the order.
                        clist.ForEach(sr =>
                        {
                            sr.VendorId = Vendors.SelectedValue.ToString();
                            sr.PremisesId = Premises.SelectedValue.ToString();
                        });
                        // The order number is a random value from 1000 to 9999999, then "_", then
                        // the current time in MMddyyyyHHmmss form. Flags are stored as the text of
                        // the nullable checkbox values, so the constructor can read them back with
                        // Convert.ToBoolean.
                        Model.PurchaseOrder objModelPO = new Model.PurchaseOrder
                        {
                            CustomOrderNumber = rnd.Next(1000, 10000000).ToString() + "_" + DateTime.Now.ToString("MMddyyyyHHmmss"),
                            PoName = PoName.Text,
                            VendorId = Vendors.SelectedValue.ToString(),
                            PremisesId = Premises.SelectedValue.ToString(),
                            ProductsList = clist,
                            IsPaymentPaidFully = _btnPFPPurchasedOrder.IsChecked.ToString(),
                            IsReceivedItemsCompletely = _btnReceivedPurchasedOrder.IsChecked.ToString(),
                            _Date = DateTime.Now.ToString("MM/dd/yyyy"),
                            _Time = DateTime.Now.ToString("HH:mm:ss"),
                            _Year = DateTime.Now.ToString("yyyy")
                        };
                        new Model.PurchaseOrdersM().Insert(objModelPO);

                        // The timer ticks every second, so with alarmCounter starting at 1 the
                        // window closes on the second tick, about two seconds after the message
                        // appears.
                        delayforlastmessage.Tick += new EventHandler(Delayforlastmessage_Tick);
                        delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                        delayforlastmessage.Start();
                        _SaveBtn.IsEnabled = false;
                        Model.DialogBox.ShowMDDialogBox("Message", "Record has been added.", "PurchaseOrder");

                    }
                    catch (Exception)
                    {
                        _SaveBtn.IsEnabled = false;
                        Model.DialogBox.ShowMDDialogBox("Error Message", "Unable to add this new Record.", "PurchaseOrder");
                    }
                }
                else
                {
                    try
                    {
                        clist.ForEach(sr =>
                        {
                            sr.VendorId = Vendors.SelectedValue.ToString();
                            sr.PremisesId = Premises.SelectedValue.ToString();
                        });
                        // The update sends only the id, name, vendor, premises, product list and
                        // the two flags; no order number or date fields are set.
                        Model.PurchaseOrder objModelPO = new Model.PurchaseOrder
                        {
                            ID = RecordID.ToString(),
                            PoName = PoName.Text,
                            VendorId = Vendors.SelectedValue.ToString(),
                            PremisesId = Premises.SelectedValue.ToString(),
                            ProductsList = clist,
                            IsPaymentPaidFully = _btnPFPPurchasedOrder.IsChecked.ToString(),
                            IsReceivedItemsCompletely = _btnReceivedPurchasedOrder.IsChecked.ToString()
                        };
                        new Model.PurchaseOrdersM().Update(objModelPO);

                        delayforlastmessage.Tick += new EventHandler(Delayforlastmessage_Tick);
                        delayforlastmessage.Interval = new TimeSpan(0, 0, 1);
                        delayforlastmessage.Start();
                        _SaveBtn.IsEnabled = false;
                        Model.DialogBox.ShowMDDialogBox("Message", "Record has been updated.", "PurchaseOrder");
                    }
                    catch (Exception)
                    {
                        _SaveBtn.IsEnabled = false;
                        Model.DialogBox.ShowMDDialogBox("Error Message", "Unable to add this new Record.", "PurchaseOrder");
                    }
                }
            }

        }

        /// <summary>
        /// The counter is never reset, because the window closes once it reaches 3.
        /// </summary>
        private void Delayforlastmessage_Tick(object sender, EventArgs e)
        {
            alarmCounter++;
            if (alarmCounter == 3)
            {
                delayforlastmessage.Stop();
                this.Close();
            }
        }

        /// <summary>
        /// Any dialog closing enables Add and Save again, undoing the disable done before each
        /// validation or result message.
        /// </summary>
        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            _addRecord.IsEnabled = true;
            _SaveBtn.IsEnabled = true;
        }

        /// <summary>
        /// Receive-all sets every row's received flag to match, and ticks or unticks the
        /// order-level received box to agree.
        /// </summary>
        private void _receivedAllProducts_Click(object sender, RoutedEventArgs e)
        {
            if(_receivedAllProducts.IsChecked == true)
            {
                clist.ForEach(s => s.isReceived = true);
                ListViewDetails.Items.Refresh();
                _btnReceivedPurchasedOrder.IsChecked = true;
            }
            else
            {
                clist.ForEach(s => s.isReceived = false);
                ListViewDetails.Items.Refresh();
                _btnReceivedPurchasedOrder.IsChecked = false;
            }
        }

        private void _recordMultiRecChecker_Click(object sender, RoutedEventArgs e)
        {
            recordMultiRecChecker();
        }

        /// <summary>
        /// Derives both order-level received boxes from the rows: both are ticked only when the
        /// list is not empty and every row is received. An empty list unticks both.
        /// </summary>
        private void recordMultiRecChecker()
        {
            if(clist.Count > 0)
            {
                if (clist.Count(s => s.isReceived) == clist.Count)
                {
                    _receivedAllProducts.IsChecked = true;
                    _btnReceivedPurchasedOrder.IsChecked = true;
                }
                else
                {
                    _receivedAllProducts.IsChecked = false;
                    _btnReceivedPurchasedOrder.IsChecked = false;
                }               
            }
            else
            {
                _receivedAllProducts.IsChecked = false;
                _btnReceivedPurchasedOrder.IsChecked = false;
            }
        }

        /// <summary>
        /// Ticking or unticking the order-received box has the same effect as receive-all: every
        /// row and the receive-all box are set to match.
        /// </summary>
        private void _btnReceivedPurchasedOrder_Click(object sender, RoutedEventArgs e)
        {
            if(_btnReceivedPurchasedOrder.IsChecked == true)
            {
                _receivedAllProducts.IsChecked = true;
                clist.ForEach(s => s.isReceived = true);
                ListViewDetails.Items.Refresh();
            }
            else
            {
                _receivedAllProducts.IsChecked = false;
                clist.ForEach(s => s.isReceived = false);
                ListViewDetails.Items.Refresh();
            }
        }
    }
}
