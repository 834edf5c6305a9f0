/*
 * Shows a past sale order, found by the number typed in or as the latest order, reprints it as a
 * duplicate invoice, and runs its refund. The search and last-order handlers load the order into
 * _pOSSaleOrder, which every other handler reads. loadData then fills the labels, the line list,
 * the totals and up to two QR images. A refund marks the order returned, reloads and redisplays
 * it, and then sends a refund invoice to the VMS, FBR or PRA service, chosen by which single
 * submission flag the premises has set, either at once or after a confirmation dialog. Each path
 * ends by offering to print, and printing from that offer clears the loaded order.
 */
using MaterialDesignThemes.Wpf;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace POS
{
    public partial class PrintOrReturnOldOrderWindow : Window
    {
        /// <summary>
        /// GetHbitmap in loadData returns a GDI bitmap handle that the caller owns. This import
        /// lets that handle be released once WPF has built its BitmapSource from it, so repeated
        /// loads do not pile up GDI handles.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Dialog model shown when a refund is requested. Its DlContent starts empty and is the
        /// second argument that ReturnSaleOrder receives in _acceptRefundSubmit_Click.
        /// </summary>
        POS.Model.DialogBox refundConfirmationObj = new Model.DialogBox { DlTitle = " Do you want to submit a Refund for this Sale ? ", DlContent = "" };
        /// <summary>
        /// The loaded order shared by every handler. It is null until a search or last-order load
        /// succeeds, and it goes back to null after a failed lookup or after printing from the
        /// confirmation dialog.
        /// </summary>
        Model.POSSaleOrder _pOSSaleOrder;
        /// <summary>
        /// Both print paths take the print option, paper size and printer name from these settings,
        /// which the caller supplies once.
        /// </summary>
        Model.Setting _posSettings;
        public PrintOrReturnOldOrderWindow(Model.Setting _posSettings)
        {
            InitializeComponent();
            var CommonUE = new POS.Model.CommonUE();
            CommonUE.ApplyImgIcon(this);
            this._posSettings = _posSettings;
        }


        private void _WinBtnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Prints the loaded order with the "Duplicate Invoice" caption and leaves it loaded,
        /// unlike _acceptPrint_Click, which clears it afterwards.
        /// </summary>
        private void _PrintBtn_Click(object sender, RoutedEventArgs e)
        {
            if (_pOSSaleOrder == null)
            {
                // Print is disabled before the error dialog opens. DialogHost_DialogClosing turns
                // it back on when that dialog shuts.
                _PrintBtn.IsEnabled = false;
                _OrderNumber.Focus();
                POS.Model.DialogBox.ShowMDDialogBox("Error Message", "you haven't loaded any order to print.", "PrintOldOrder");
                return;
            }
            var oOrderPrinting = new POS.PrintingSvc.OrderPrinting();
            oOrderPrinting.PrintReceipt(_pOSSaleOrder, _posSettings.CustomerInvPrintOpt, _posSettings.CustomerInvPaperSize, _posSettings.NameOfCustomerInvPrinter, "Duplicate Invoice", false);
            
        }

        /// <summary>
        /// Re-enables Print and Search, undoing the disabling that each error path does just before
        /// it shows its dialog.
        /// </summary>
        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            _PrintBtn.IsEnabled = true;
            _SearchBtn.IsEnabled = true;
        }

        private void _SearchBtn_Click(object sender, RoutedEventArgs e)
        {
            // An empty box stops the lookup before any database call; Search stays disabled until
            // the error dialog closes.
            if (string.IsNullOrEmpty(_OrderNumber.Text))
            {
                _SearchBtn.IsEnabled = false;
                _OrderNumber.Focus();
                POS.Model.DialogBox.ShowMDDialogBox("Error Message", "Please enter order number.", "PrintOldOrder");
                return;
            }
            var SalesM = new POS.Model.SalesM();
            // Passes 0 as the first argument and the typed text as the second. The refund path
            // later calls the same method with the order's ID and null.
            _pOSSaleOrder = SalesM.SelectSingleFullDetailRecord(0, _OrderNumber.Text);
            // A failed lookup has already overwritten _pOSSaleOrder with null, so Print refuses to
            // run until another order loads, and Return is switched off.
            if (_pOSSaleOrder == null)
            {
                _SearchBtn.IsEnabled = false;
                _ReturnOrderBtn.IsEnabled = false;
                _OrderNumber.Focus();
                POS.Model.DialogBox.ShowMDDialogBox("Error Message", "unable to find any order against this number.", "PrintOldOrder");
                return;
            }
            // Return and Print are enabled only after a successful load, because both read
            // _pOSSaleOrder.
            _ReturnOrderBtn.IsEnabled = true;
            _PrintBtn.IsEnabled = true;
            loadData();

        }

        /// <summary>
        /// Works like the search handler but loads whatever SelectLastNewOrder returns, so no order
        /// number is needed.
        /// </summary>
        private void _PrintLastOrderBtn_Click(object sender, RoutedEventArgs e)
        {

            var SalesM = new POS.Model.SalesM();
            _pOSSaleOrder = SalesM.SelectLastNewOrder();
            if (_pOSSaleOrder == null)
            {
                _SearchBtn.IsEnabled = false;
                _ReturnOrderBtn.IsEnabled = false;
                _OrderNumber.Focus();
                POS.Model.DialogBox.ShowMDDialogBox("Error Message", "unable to find any new or last order.", "PrintOldOrder");
                return;
            }
            _ReturnOrderBtn.IsEnabled = true;
            _PrintBtn.IsEnabled = true;
            loadData();
        }

        /// <summary>
        /// Fills every label from _pOSSaleOrder and its premises, binds the product lines, computes
        /// the totals, and builds the sale and refund QR images. The caller must have set
        /// _pOSSaleOrder to a non-null order first.
        /// </summary>
        private void loadData()
        {
            var PremisesM = new POS.Model.PremisesM();
            Model.Premise premise = PremisesM.SelectSingleRecord(Convert.ToInt32(_pOSSaleOrder.PremisesId));
            NTN.Text = " National Tax Number : " + premise.NTN;
            STRN.Text = " Sales Tax Registration Number : " + premise.STRN;
            PremiseName.Text = " Premises Name : " + premise.FullName;
            OrderType.Text = " Order Type : " + _pOSSaleOrder.OrderTypeName;            
            CashierName.Text = " Cashier : " + _pOSSaleOrder.EmployeeFullName;
            CustomerName.Text = " Customer : " + _pOSSaleOrder.CustomerFullName;
            // The secondary method is appended with " & " only when it is non-empty, giving "A" or
            // "A & B".
            PaymentMethodType.Text = " Payment Method Type : "+_pOSSaleOrder.PrimaryPaymentMethodName + ((!string.IsNullOrEmpty(_pOSSaleOrder.SecondaryPaymentMethodName)) && _pOSSaleOrder.SecondaryPaymentMethodName.Length > 0 ? " & " + _pOSSaleOrder.SecondaryPaymentMethodName:"");
            // isSold 1 with adjustment 0 gives "Sale Invoice", and isSold 1 with adjustment 50
            // gives "Adjusted Sale Invoice". Any isSold other than 1 gives "Returned Sale
            // Invoice".
            InvoiceType.Text = " Invoice Type : " + (_pOSSaleOrder.isSold == 1 && _pOSSaleOrder.AmountAfterOrderAdjustment == 0 ? "Sale Invoice" : (_pOSSaleOrder.isSold == 1 && _pOSSaleOrder.AmountAfterOrderAdjustment != 0 ? "Adjusted Sale Invoice" : "Returned Sale Invoice"));
            OrderNumber.Text = " Order # : " + _pOSSaleOrder.OrderNum;
            DateAndDate.Text = " Date & Time : " + _pOSSaleOrder._Date + " " + _pOSSaleOrder._Time;
            PosListViewDetails.ItemsSource = _pOSSaleOrder.ProductsList;
            // All five running totals start at zero, so an order with no lines shows 0 for gross,
            // net, tax and discount.
            Double _SubTotalAmountWithOutTax = 0, _toBeRefundedWithDiscount = 0, _DicsountedOnTotal = 0, _TaxedOnTotal = 0, _TotalPriceWithOutTax = 0;
            foreach (POS.Model.PosSaleOrderProducts spolVar in _pOSSaleOrder.ProductsList)
            {
                // The gross total adds tax from TaxPercentage when it is not already included. A
                // line with TotalPrice 100 at 10% adds 110 when tax is excluded and 100 when it is
                // included.
                _TotalPriceWithOutTax += spolVar.isTaxIncludedInPrice ? spolVar.TotalPrice : (spolVar.TotalPrice + (spolVar.TotalPrice * (spolVar.TaxPercentage / 100)));
                // The net total uses the stored TaxAmount and subtracts the line discount. With
                // TotalPrice 100, TaxAmount 10 and discount 5, it adds 105 when tax is excluded
                // and 95 when it is included.
                _SubTotalAmountWithOutTax += spolVar.isTaxIncludedInPrice ? (spolVar.TotalPrice - spolVar.DiscountAmount) : (spolVar.TotalPrice +spolVar.TaxAmount - spolVar.DiscountAmount);
                _TaxedOnTotal += spolVar.TaxAmount;
                _DicsountedOnTotal += spolVar.DiscountAmount;
                // This runs after the sums above so they use the stored price. From then on the
                // line holds a tax-inclusive total, for example 100 becomes 110, and that is what
                // the list view shows.
                spolVar.TotalPrice += spolVar.isTaxIncludedInPrice?0: spolVar.TaxAmount;
            }
            // The lines were changed in place after ItemsSource was set, so the view must be
            // refreshed to show the new TotalPrice values.
            PosListViewDetails.Items.Refresh();
            GrossTotalAmount.Text = " Gross Total Amount : " + _TotalPriceWithOutTax.ToString();
            NetTotalAmount.Text = " Net Total Amount : " + _SubTotalAmountWithOutTax.ToString();
            // Shows the order-level discount percentage next to the summed line discounts, rounded
            // to 2 decimals.
            Discount.Text = " Discount : " + _pOSSaleOrder.Discount + "%    " + Math.Round(_DicsountedOnTotal, 2);
            Tax.Text = " Tax : " + _pOSSaleOrder.TaxPercentage + "%    " + Math.Round(_TaxedOnTotal, 2);
            AdjustedAmount.Text = " Adjusted Amount on Order : " + _pOSSaleOrder.AmountAfterOrderAdjustment;
            // Adds the amounts paid through the first and second payment methods.
            CustomerPaid.Text = " Customer Paid : " + (_pOSSaleOrder.AmountGivenByCustomerViaFirstPM + _pOSSaleOrder.AmountGivenByCustomerViaSecondPM);

            OrderInformation.Visibility = Visibility.Visible;
            var QRGenerator = new QRCoder.QRCodeGenerator();
            QRCoder.QRCodeData QRCodeData = null;
            // Only one sale reference is encoded, checked in this order: the posted URL, then the
            // FBR number, then the PRA number. Empty and "0" both count as absent.
            if (!string.IsNullOrEmpty(_pOSSaleOrder.SalePostedAt) && !_pOSSaleOrder.SalePostedAt.Equals("0"))
            {
                QRCodeData = QRGenerator.CreateQrCode(_pOSSaleOrder.SalePostedAt, QRCoder.QRCodeGenerator.ECCLevel.Q);
            }
            else if (!string.IsNullOrEmpty(_pOSSaleOrder.FbrSaleRefNum) && !_pOSSaleOrder.FbrSaleRefNum.Equals("0"))
            {
                QRCodeData = QRGenerator.CreateQrCode(_pOSSaleOrder.FbrSaleRefNum, QRCoder.QRCodeGenerator.ECCLevel.Q);
            }
            else if (!string.IsNullOrEmpty(_pOSSaleOrder.PraSaleRefNum) && !_pOSSaleOrder.PraSaleRefNum.Equals("0"))
            {
                QRCodeData = QRGenerator.CreateQrCode(_pOSSaleOrder.PraSaleRefNum, QRCoder.QRCodeGenerator.ECCLevel.Q);
            }
            if (QRCodeData != null)
            {
                QRCoder.QRCode QRCode = new QRCoder.QRCode(QRCodeData);
                // GetGraphic(5) draws each QR module as 5 by 5 pixels.
                Bitmap QRBitmapImage = QRCode.GetGraphic(5);
                IntPtr hBitmap = QRBitmapImage.GetHbitmap();
                ImageSource ImageSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero,
                                                        Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                // After the BitmapSource exists, the GDI handle and the System.Drawing bitmap are
                // both released.
                DeleteObject(hBitmap);
                QRBitmapImage.Dispose();
                Barcode.Source = ImageSource;
                // The QR and its caption become visible only when a reference was found. Nothing
                // here hides them again when a later order has no reference.
                SaleQR.Visibility = Visibility.Visible;
                Barcode.Visibility = Visibility.Visible;
            }
            // Builds the refund QR with the same rules and order of preference, using the refund
            // fields.
            QRCoder.QRCodeData RQRCodeData = null;
            if (!string.IsNullOrEmpty(_pOSSaleOrder.RefundPostedAt) && !_pOSSaleOrder.RefundPostedAt.Equals("0"))
            {
                RQRCodeData = QRGenerator.CreateQrCode(_pOSSaleOrder.RefundPostedAt, QRCoder.QRCodeGenerator.ECCLevel.Q);
            }
            else if (!string.IsNullOrEmpty(_pOSSaleOrder.FbrRefundRefNum) && !_pOSSaleOrder.FbrRefundRefNum.Equals("0"))
            {
                RQRCodeData = QRGenerator.CreateQrCode(_pOSSaleOrder.FbrRefundRefNum, QRCoder.QRCodeGenerator.ECCLevel.Q);
            }
            else if (!string.IsNullOrEmpty(_pOSSaleOrder.PraRefundRefNum) && !_pOSSaleOrder.PraRefundRefNum.Equals("0"))
            {
                RQRCodeData = QRGenerator.CreateQrCode(_pOSSaleOrder.PraRefundRefNum, QRCoder.QRCodeGenerator.ECCLevel.Q);
            }
            if (RQRCodeData != null)
            {
                QRCoder.QRCode QRCode = new QRCoder.QRCode(RQRCodeData);
                Bitmap QRBitmapImage = QRCode.GetGraphic(5);
                IntPtr hBitmap = QRBitmapImage.GetHbitmap();
                ImageSource ImageSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero,
                                                        Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                DeleteObject(hBitmap);
                QRBitmapImage.Dispose();
                RBarcode.Source = ImageSource;
                RefundQR.Visibility = Visibility.Visible;
                RBarcode.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// A non-zero isSold opens the refund confirmation, and 0 means the order has already been
        /// returned. This reads _pOSSaleOrder directly, so the button is only enabled after a
        /// successful load.
        /// </summary>
        private void _ReturnOrderBtn_Click(object sender, RoutedEventArgs e)
        {

            if (_pOSSaleOrder.isSold != 0)
            {
                POS.Model.DialogBox.ShowMDDialogBox(refundConfirmationObj, "RefundConfirmation");
            }
            else if (_pOSSaleOrder.isSold == 0)
            {
                POS.Model.DialogBox.ShowMDDialogBox("Error Message", "You can not refund a already refunded sale order.", "PrintOldOrder");
            }

        }

        /// <summary>
        /// Accept handler of the VMS confirmation dialog that _acceptRefundSubmit_Click opens when
        /// the VMS record asks before submitting.
        /// </summary>
        private void _acceptOnlineSubmit_Click(object sender, RoutedEventArgs e)
        {
            submitVMSRefund();
        }

        /// <summary>
        /// Builds a refund invoice for the VMS service from the loaded order, its premises and the
        /// VMS record those premises point to. On success it stores the returned references on the
        /// order and in the database, then offers to print.
        /// </summary>
        private void submitVMSRefund()
        {
            var PremisesM = new POS.Model.PremisesM();
            Model.Premise premise = PremisesM.SelectSingleRecord(Convert.ToInt32(_pOSSaleOrder.PremisesId));
            var VMSsM = new POS.Model.VMSsM();
            var VMS = VMSsM.SelectSingleRecord(Convert.ToInt32(premise.VMSId));
            Model.VMSOrderModel vmsOrderModel = new Model.VMSOrderModel();
            vmsOrderModel.DateAndTimeOfIssue = _pOSSaleOrder._DateAndTime;
            vmsOrderModel.Cashier = _pOSSaleOrder.EmployeeTin;
            vmsOrderModel.BD = _pOSSaleOrder.CustomerTinNtn;
            vmsOrderModel.BuyerCostCenterId = "";
            // The invoice is always sent as a "Normal" "Refund" paid in "Cash", whatever the
            // order's own payment methods were.
            vmsOrderModel.IT = "Normal";
            vmsOrderModel.TT = "Refund";
            vmsOrderModel.PaymentType = "Cash";
            vmsOrderModel.InvoiceNumber = _pOSSaleOrder.OrderNum;
            // Links the refund to the original sale through the sale's VMS reference and the
            // sale's own date and time.
            vmsOrderModel.ReferentDocumentNumber = _pOSSaleOrder.VmsSaleRefNum;
            vmsOrderModel.ReferentDocumentDateAndTime = _pOSSaleOrder._DateAndTime;
            vmsOrderModel.PAC = VMS.PAC;
            // Both options are set to "1" in the request, and the QR used later comes from the
            // VerificationUrl in the reply.
            vmsOrderModel.Options = new Model.VMSOptions { OmitQRCodeGen = "1", OmitTextualRepresentation = "1" };
            List<Model.VMSProductList> list = new List<Model.VMSProductList>();
            foreach (Model.PosSaleOrderProducts productVariable in _pOSSaleOrder.ProductsList)
            {
                Model.VMSProductList vmsProductList = new Model.VMSProductList();
                vmsProductList.Name = productVariable.ProductName;
                vmsProductList.Quantity = productVariable.Quantity;
                vmsProductList.UnitPrice = productVariable.PricePerUnit;
                // Tax ids are turned into labels and split on commas. An order line with no tax
                // ids gives an array holding one empty string, because "".Split(',') returns [""].
                vmsProductList.Labels = addTaxLabels(productVariable.TaxLabels).Split(',');
                // The line amount is quantity times unit price, with no discount applied.
                vmsProductList.TotalAmount = productVariable.Quantity * productVariable.PricePerUnit;
                list.Add(vmsProductList);
            }
            vmsOrderModel.Items = list;
            vmsOrderModel.Hash = "";
            dynamic VMSOnlineInvoiceSubmission = new POS.Model.VMSOnlineInvoiceSubmission().SubmitInvoice(vmsOrderModel, VMS);
            // Success means a non-null reply holding both "IN" and "VerificationUrl". "DT" and
            // "IC" are then read without their own check.
            if (VMSOnlineInvoiceSubmission != null && doesPropertyExist(VMSOnlineInvoiceSubmission, "IN") && doesPropertyExist(VMSOnlineInvoiceSubmission, "VerificationUrl"))
            {
                _pOSSaleOrder.VmsRefundRefNum = (string)VMSOnlineInvoiceSubmission["IN"];
                _pOSSaleOrder.VmsRefundDateAndTime = (string)VMSOnlineInvoiceSubmission["DT"];
                _pOSSaleOrder.VmsRefundInvoiceCounter = (string)VMSOnlineInvoiceSubmission["IC"];
                // Storing the verification URL in RefundPostedAt makes it the first source
                // loadData tries for the refund QR.
                _pOSSaleOrder.RefundPostedAt = (string)VMSOnlineInvoiceSubmission["VerificationUrl"];
                // The database update comes before the print prompt, so the references are saved
                // whether or not the user prints.
                new POS.Model.SalesM().VMSRefundOrderUpdate(_pOSSaleOrder.ID, _pOSSaleOrder.VmsRefundRefNum, _pOSSaleOrder.VmsRefundDateAndTime, _pOSSaleOrder.VmsRefundInvoiceCounter, _pOSSaleOrder.RefundPostedAt);
                printConfirmationMessageBox();
                return;
            }
            // A null reply or a missing key ends here without changing the order.
            POS.Model.DialogBox.ShowMDDialogBox("VMS Online Invoice Submission Error Message", " Sorry, Unable to submit this Invoice to VMS Online Portal, May be Service is unavailable or configuration is not correct. ", "ErrorVMSOnlineInvoiceSubmitConfirmation");
        }

        private void _acceptFBROnlineSubmit_Click(object sender, RoutedEventArgs e)
        {
            submitFBRRefund();
        }

        /// <summary>
        /// Builds a refund invoice for the FBR service from the loaded order and the FBR record of
        /// its premises. Only a reply with Code "100" is stored and persisted.
        /// </summary>
        private void submitFBRRefund()
        {
            var PremisesM = new POS.Model.PremisesM();
            Model.Premise premise = PremisesM.SelectSingleRecord(Convert.ToInt32(_pOSSaleOrder.PremisesId));
            var FBRsM = new POS.Model.FBRsM();
            var FBR = FBRsM.SelectSingleRecord(Convert.ToInt32(premise.FBRId));
            Double _TBRWithVAT = _pOSSaleOrder.ProductsList.Sum(x => x.Quantity * x.PricePerUnit);
            Double _TDV = (_pOSSaleOrder.Discount / 100) * _TBRWithVAT;
            Double _TSVWithOutVat = _TBRWithVAT - _TDV;
            Model.FbrInvTml fbrInvTml = new Model.FbrInvTml();
            fbrInvTml.InvoiceNumber = "";
            fbrInvTml.POSID = FBR.POSID;
            fbrInvTml.USIN = _pOSSaleOrder.OrderNum;
            fbrInvTml.DateTime = _pOSSaleOrder._DateAndTime;
            fbrInvTml.TotalBillAmount = _TBRWithVAT;
            // TotalQuantity counts order lines, so the two lines above give 2, not 3 units.
            fbrInvTml.TotalQuantity = _pOSSaleOrder.ProductsList.Count;
            fbrInvTml.TotalSaleValue = _TSVWithOutVat;
            fbrInvTml.TotalTaxCharged = (_pOSSaleOrder.TaxPercentage / 100) * _TSVWithOutVat;
            fbrInvTml.Discount = _TDV;
            fbrInvTml.FurtherTax = 0;
            // The payment mode is the sum of the two methods' FBR/PRA codes. The second one adds 0
            // when SecondPaymentMethodTypeID is 0 or less, and codes 1 and 2 would give 3.
            fbrInvTml.PaymentMode = new POS.Model.PaymentMethodsM().SelectSingleRecord(_pOSSaleOrder.FirstPaymentMethodTypeID).PaymentMethodTypeForFBRnPRA + (_pOSSaleOrder.SecondPaymentMethodTypeID > 0 ? new POS.Model.PaymentMethodsM().SelectSingleRecord(_pOSSaleOrder.SecondPaymentMethodTypeID).PaymentMethodTypeForFBRnPRA : 0);
            fbrInvTml.RefUSIN = null;
            // InvoiceType 3 is set on the header and on every item, with RefUSIN null in both.
            fbrInvTml.InvoiceType = 3;
            List<Model.ITFFbrInvTml> list = new List<Model.ITFFbrInvTml>();
            foreach (Model.PosSaleOrderProducts productVariable in _pOSSaleOrder.ProductsList)
            {
                Model.ITFFbrInvTml iTFFbrInvTml = new Model.ITFFbrInvTml();
                iTFFbrInvTml.ItemName = productVariable.ProductName;
                iTFFbrInvTml.ItemCode = productVariable.ProductCode;
                iTFFbrInvTml.Quantity = productVariable.Quantity;
                iTFFbrInvTml.PCTCode = "00000000";
                iTFFbrInvTml.TaxRate = _pOSSaleOrder.TaxPercentage;
                // Each item repeats the header arithmetic on its own amount. A 2×50 line gives
                // TotalAmount 100, a 10% discount of 10, SaleValue 90, and at 17% TaxCharged 15.3.
                var _BRTWithvat = productVariable.Quantity * productVariable.PricePerUnit;
                double _DPV = (_pOSSaleOrder.Discount / 100) * _BRTWithvat;
                iTFFbrInvTml.SaleValue = _BRTWithvat - _DPV;
                iTFFbrInvTml.TotalAmount = _BRTWithvat;
                iTFFbrInvTml.TaxCharged = (_pOSSaleOrder.TaxPercentage/100) * (_BRTWithvat - _DPV);
                iTFFbrInvTml.Discount = _DPV;
                iTFFbrInvTml.FurtherTax = 0;
                iTFFbrInvTml.InvoiceType = 3;
                iTFFbrInvTml.RefUSIN = null;
                list.Add(iTFFbrInvTml);
            }
            fbrInvTml.Items = list;
            dynamic FBROnlineInvoiceSubmission = new POS.Model.FBROnlineInvoiceSubmission().SubmitInvoice(fbrInvTml, FBR);
            // The reply must contain "InvoiceNumber" and "Code" before the code is read. Only
            // "100" leads to storing the result.
            if (FBROnlineInvoiceSubmission != null && doesPropertyExist(FBROnlineInvoiceSubmission, "InvoiceNumber") && doesPropertyExist(FBROnlineInvoiceSubmission, "Code"))
            {
                if (Convert.ToString(FBROnlineInvoiceSubmission["Code"]).Equals("100"))
                {
                    _pOSSaleOrder.FbrRefundRefNum = (string)FBROnlineInvoiceSubmission["InvoiceNumber"];
                    // The refund time is the local clock. "HH" is a 24-hour value and "tt" still
                    // appends AM or PM.
                    _pOSSaleOrder.FbrRefundDateAndTime = DateTime.Now.ToString("yyyy-MM-dd") + " " + DateTime.Now.ToString("HH:mm:ss tt");
                    new POS.Model.SalesM().FBRRefundOrderUpdate(_pOSSaleOrder.ID, _pOSSaleOrder.FbrRefundRefNum, _pOSSaleOrder.FbrRefundDateAndTime);
                    printConfirmationMessageBox();
                    return;
                }
                // The reply had both keys but a code other than "100". The order is left
                // unchanged.
                POS.Model.DialogBox.ShowMDDialogBox("FBR Online Invoice Submission Error Message", " Sorry, Unable to submit this Invoice to Fbr Online Portal, May be Service is unavailable or configuration is not correct.  ", "ErrorFBROnlineInvoiceSubmitConfirmation");
                return;
            }
            // The reply was null or lacked a key.
            POS.Model.DialogBox.ShowMDDialogBox("FBR Online Invoice Submission Error Message", " Sorry, Unable to submit this Invoice to Fbr Online Portal, May be Service is unavailable or configuration is not correct. ", "ErrorFBROnlineInvoiceSubmitConfirmation");
        }

        private void _acceptPRAOnlineSubmit_Click(object sender, RoutedEventArgs e)
        {
            submitPRARefund();
        }

        /// <summary>
        /// Mirrors submitFBRRefund step for step, with the same totals and item arithmetic. It uses
        /// the premises' PRA record, the PRA invoice types and the PRA refund fields.
        /// </summary>
        private void submitPRARefund()
        {
            var PremisesM = new POS.Model.PremisesM();
            Model.Premise premise = PremisesM.SelectSingleRecord(Convert.ToInt32(_pOSSaleOrder.PremisesId));
            var PRAsM = new POS.Model.PRAsM();
            var PRA = PRAsM.SelectSingleRecord(Convert.ToInt32(premise.PRAId));
            Double _TBRWithVAT = _pOSSaleOrder.ProductsList.Sum(x => x.Quantity * x.PricePerUnit);
            Double _TDV = (_pOSSaleOrder.Discount / 100) * _TBRWithVAT;
            Double _TSVWithOutVat = _TBRWithVAT - _TDV;
            Model.PraInvTml praInvTml = new Model.PraInvTml();
            praInvTml.InvoiceNumber = "";
            praInvTml.POSID = PRA.POSID;
            praInvTml.USIN = _pOSSaleOrder.OrderNum;
            praInvTml.DateTime = _pOSSaleOrder._DateAndTime;
            praInvTml.TotalBillAmount = _TBRWithVAT;
            praInvTml.TotalQuantity = _pOSSaleOrder.ProductsList.Count;
            praInvTml.TotalSaleValue = _TSVWithOutVat;
            praInvTml.TotalTaxCharged = (_pOSSaleOrder.TaxPercentage / 100) * _TSVWithOutVat;
            praInvTml.Discount = _TDV;
            praInvTml.FurtherTax = 0;
            praInvTml.PaymentMode = new POS.Model.PaymentMethodsM().SelectSingleRecord(_pOSSaleOrder.FirstPaymentMethodTypeID).PaymentMethodTypeForFBRnPRA + (_pOSSaleOrder.SecondPaymentMethodTypeID > 0 ? new POS.Model.PaymentMethodsM().SelectSingleRecord(_pOSSaleOrder.SecondPaymentMethodTypeID).PaymentMethodTypeForFBRnPRA : 0);
            praInvTml.RefUSIN = null;
            praInvTml.InvoiceType = 3;
            List<Model.ITFPraInvTml> list = new List<Model.ITFPraInvTml>();
            foreach (Model.PosSaleOrderProducts productVariable in _pOSSaleOrder.ProductsList)
            {
                Model.ITFPraInvTml iTFPraInvTml = new Model.ITFPraInvTml();
                iTFPraInvTml.ItemName = productVariable.ProductName;
                iTFPraInvTml.ItemCode = productVariable.ProductCode;
                iTFPraInvTml.Quantity = productVariable.Quantity;
                iTFPraInvTml.PCTCode = "00000000";
                iTFPraInvTml.TaxRate = _pOSSaleOrder.TaxPercentage;
                var _BRTWithvat = productVariable.Quantity * productVariable.PricePerUnit;
                double _DPV = (_pOSSaleOrder.Discount / 100) * _BRTWithvat;
                iTFPraInvTml.SaleValue = _BRTWithvat - _DPV;
                iTFPraInvTml.TotalAmount = _BRTWithvat;
                iTFPraInvTml.TaxCharged = (_pOSSaleOrder.TaxPercentage / 100) * (_BRTWithvat - _DPV);
                iTFPraInvTml.Discount = _DPV;
                iTFPraInvTml.FurtherTax = 0;
                iTFPraInvTml.InvoiceType = 3;
                iTFPraInvTml.RefUSIN = null;
                list.Add(iTFPraInvTml);
            }
            praInvTml.Items = list;
            dynamic PRAOnlineInvoiceSubmission = new POS.Model.PRAOnlineInvoiceSubmission().SubmitInvoice(praInvTml, PRA);
            // Same success test as the FBR path: both keys present and Code "100".
            if (PRAOnlineInvoiceSubmission != null && doesPropertyExist(PRAOnlineInvoiceSubmission, "InvoiceNumber") && doesPropertyExist(PRAOnlineInvoiceSubmission, "Code"))
            {
                if (Convert.ToString(PRAOnlineInvoiceSubmission["Code"]).Equals("100"))
                {
                    _pOSSaleOrder.PraRefundRefNum = (string)PRAOnlineInvoiceSubmission["InvoiceNumber"];
                    _pOSSaleOrder.PraRefundDateAndTime = DateTime.Now.ToString("yyyy-MM-dd") + " " + DateTime.Now.ToString("HH:mm:ss tt");
                    new POS.Model.SalesM().PRARefundOrderUpdate(_pOSSaleOrder.ID, _pOSSaleOrder.PraRefundRefNum, _pOSSaleOrder.PraRefundDateAndTime);
                    printConfirmationMessageBox();
                    return;
                }
                POS.Model.DialogBox.ShowMDDialogBox("PRA Online Invoice Submission Error Message", " Sorry, Unable to submit this Invoice to PRA Online Portal, May be Service is unavailable or configuration is not correct.  ", "ErrorPRAOnlineInvoiceSubmitConfirmation");
                return;
            }
            POS.Model.DialogBox.ShowMDDialogBox("PRA Online Invoice Submission Error Message", " Sorry, Unable to submit this Invoice to PRA Online Portal, May be Service is unavailable or configuration is not correct. ", "ErrorPRAOnlineInvoiceSubmitConfirmation");
        }

        /// <summary>
        /// Opens the print prompt and moves focus to it. Its accept button runs _acceptPrint_Click.
        /// </summary>
        private void printConfirmationMessageBox()
        {
            POS.Model.DialogBox.ShowMDDialogBox("Print Invoice Confirmation Message ", "Do you want to print this order invoice ? ", "_PrintConfirmation");
            _PrintConfirmation.Focus();
        }

        /// <summary>
        /// Closing this dialog host leads to the print prompt, so every submission outcome ends
        /// with the offer to print.
        /// </summary>
        private void DialogHost_DialogClosing_1(object sender, DialogClosingEventArgs eventArgs)
        {
            printConfirmationMessageBox();
        }

        private void DialogHost_DialogClosing_2(object sender, DialogClosingEventArgs eventArgs)
        {
            printConfirmationMessageBox();
        }

        private void DialogHost_DialogClosing_3(object sender, DialogClosingEventArgs eventArgs)
        {
            printConfirmationMessageBox();
        }

        /// <summary>
        /// Turns a comma-separated list of tax ids, such as "3,7", into a comma-joined list of the
        /// labels of those taxes that exist. Ids with no record are skipped, and null or empty
        /// input gives "".
        /// </summary>
        private string addTaxLabels(string tl)
        {
            string labels = "";
            if (!string.IsNullOrEmpty(tl))
            {
                List<string> taxIds = tl.Split(',').ToList();
                List<string> taxLabels = new List<string>();
                foreach (string taxId in taxIds)
                {
                    // Each piece must be an integer, otherwise Convert.ToInt32 throws out of the
                    // refund submission.
                    int id = Convert.ToInt32(taxId);
                    var tax = new POS.Model.TaxesM().SelectSingleRecord(id);
                    if (tax != null)
                        taxLabels.Add(tax.Label);
                }
                labels = string.Join(",", taxLabels.ToArray());
            }
            return labels;
        }

        /// <summary>
        /// Checks a key by indexing the reply. A KeyNotFoundException means the key is absent; any
        /// other exception from the indexer is not caught and propagates.
        /// </summary>
        public static bool doesPropertyExist(dynamic obj, string name)
        {
            try
            {
                var value = obj[name];
            }
            catch (KeyNotFoundException e)
            {
                // if it does not
                return false;
            }
            // if it does
            return true;
        }

        /// <summary>
        /// Declining online submission still leads to the print prompt, with the same text used by
        /// printConfirmationMessageBox.
        /// </summary>
        private void _cancelOnlineSubmit_Click(object sender, RoutedEventArgs e)
        {
            POS.Model.DialogBox.ShowMDDialogBox("Print Invoice Confirmation Message ", "Do you want to print this order invoice ? ", "_PrintConfirmation");
        }

        /// <summary>
        /// Prints the duplicate invoice, then clears the loaded order and disables Return, so
        /// another refund needs a fresh search.
        /// </summary>
        private void _acceptPrint_Click(object sender, RoutedEventArgs e)
        {
            if(_pOSSaleOrder != null)
            {
                var oOrderPrinting = new POS.PrintingSvc.OrderPrinting();
                oOrderPrinting.PrintReceipt(_pOSSaleOrder, _posSettings.CustomerInvPrintOpt, _posSettings.CustomerInvPaperSize, _posSettings.NameOfCustomerInvPrinter, "Duplicate Invoice", false);
                _pOSSaleOrder = null;
                _ReturnOrderBtn.IsEnabled = false;
            }
        }

        /// <summary>
        /// Returns the whole order, shows it again, and then picks the submission service from the
        /// premises flags. The caller must have loaded an order, because _pOSSaleOrder is read at
        /// once.
        /// </summary>
        private void _acceptRefundSubmit_Click(object sender, RoutedEventArgs e)
        {
            // A refund goes ahead only when every line is returnable. An order with no lines
            // passes, since 0 equals 0.
            int rps =  _pOSSaleOrder.ProductsList.Count(s => s.ReturnableProduct == true);
            if (rps == _pOSSaleOrder.ProductsList.Count)
            {
                // The returned flag is written to the database before the order is read back, so
                // the reload and loadData see the returned state.
                new POS.Model.SalesM().ReturnSaleOrder(Convert.ToInt32(_pOSSaleOrder.ID), refundConfirmationObj.DlContent);
                _pOSSaleOrder.isSold = 0;
                // loadData adds each line's tax into its TotalPrice, so the order is read again first.
                _pOSSaleOrder = new POS.Model.SalesM().SelectSingleFullDetailRecord(Convert.ToInt32(_pOSSaleOrder.ID), null);
                loadData();
                var PremisesM = new POS.Model.PremisesM();
                Model.Premise premise = PremisesM.SelectSingleRecord(Convert.ToInt32(_pOSSaleOrder.PremisesId));
                // Each branch needs exactly one of the three flags set. When none or more than one
                // is set, the code falls through to the final else and only offers to print.
                if (premise.isVmsDefaultISF && !premise.isFbrDefaultISF && !premise.isPraDefaultISF)
                {
                    var VMsMR = new POS.Model.VMSsM();
                    var VMS = VMsMR.SelectSingleRecord(Convert.ToInt32(premise.VMSId));
                    // When the premises have no matching VMS record, nothing is submitted and the
                    // print prompt is offered.
                    if (_pOSSaleOrder != null && VMS != null)
                    {
                        // When the record asks before submitting, this shows a confirmation and
                        // returns. Submission then waits on that dialog's accept handler.
                        if (new POS.Model.CommonUE().ConvertToBooleanVHE(VMS.AskBeforeSubmit))
                        {
                            POS.Model.DialogBox.ShowMDDialogBox("VMS Online Invoice Submission Message", "Do you want to submit this invoice to VMS online portal ? ", "VMSOnlineInvoiceSubmitConfirmation");
                            return;
                        }
                        submitVMSRefund();
                        return;
                    }
                    printConfirmationMessageBox();
                }
                else if (premise.isFbrDefaultISF && !premise.isVmsDefaultISF && !premise.isPraDefaultISF)
                {
                    // Same decision as the VMS branch, using the FBR record and submitFBRRefund.
                    var FBsMR = new POS.Model.FBRsM();
                    var FBR = FBsMR.SelectSingleRecord(Convert.ToInt32(premise.FBRId));
                    if (_pOSSaleOrder != null && FBR != null)
                    {
                        if (new POS.Model.CommonUE().ConvertToBooleanVHE(FBR.AskBeforeSubmit))
                        {
                            POS.Model.DialogBox.ShowMDDialogBox("FBR Online Invoice Submission Message", "Do you want to submit this invoice to FBR online portal ? ", "FBROnlineInvoiceSubmitConfirmation");
                            return;
                        }
                        submitFBRRefund();
                        return;
                    }
                    printConfirmationMessageBox();
                } else if (premise.isPraDefaultISF && !premise.isVmsDefaultISF && !premise.isFbrDefaultISF)
                {
                    // Same decision again, using the PRA record and submitPRARefund.
                    var PRsMR = new POS.Model.PRAsM();
                    var PRA = PRsMR.SelectSingleRecord(Convert.ToInt32(premise.PRAId));
                    if (_pOSSaleOrder != null && PRA != null)
                    {
                        if (new POS.Model.CommonUE().ConvertToBooleanVHE(PRA.AskBeforeSubmit))
                        {
                            POS.Model.DialogBox.ShowMDDialogBox("PRA Online Invoice Submission Message", "Do you want to submit this invoice to PRA online portal ? ", "PRAOnlineInvoiceSubmitConfirmation");
                            return;
                        }
                        submitPRARefund();
                        return;
                    }
                    printConfirmationMessageBox();
                }
                else
                {
                    // No single service is set up for these premises, so the refund stays local
                    // and only printing is offered.
                    printConfirmationMessageBox();
                }
            }
            else
            {
                // Reached when at least one line is not returnable. The order is left untouched.
                POS.Model.DialogBox.ShowMDDialogBox("Error Message", "You can not refund a sale order which consists more than one non-returnable products.", "PrintOldOrder");
            }
        }

        /// <summary>
        /// Copies the loaded order number to the clipboard, and does nothing when no order is
        /// loaded.
        /// </summary>
        private void _copySaleOrderNumber_Click(object sender, RoutedEventArgs e)
        {
            if (_pOSSaleOrder != null)
                Clipboard.SetText(_pOSSaleOrder.OrderNum);
        }
    }
}
