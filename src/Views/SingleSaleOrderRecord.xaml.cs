/*
 * Shows one sale order in full: header fields, line items, totals worked out from the items,
 * comments, and QR codes for the sale and for any refund. The order is loaded once into sr through
 * the Dispatcher, after RecordId is set. sr then serves the print, online-submission and copy
 * buttons. Until that load has run, sr is null, and the print and submit handlers check for that.
 * Each QR image is built with QRCoder as a System.Drawing bitmap, then turned into a WPF
 * BitmapSource, and the native bitmap handle is released by hand.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using POS.Model;
using POS.PrintingSvc;
using QRCoder;

namespace POS.Views
{
    /// <summary>
    /// Interaction logic for SingleSaleOrderRecord.xaml
    /// </summary>
    public partial class SingleSaleOrderRecord : UserControl
    {
        /// <summary>
        /// Used only to record exceptions thrown while submitting to an online portal.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(SingleSaleOrderRecord));
        public int RecordId;
        /// <summary>
        /// Left null until the queued load has run; handlers that use it check for null first.
        /// </summary>
        POSSaleOrder sr;

        /// <summary>
        /// Needed because Bitmap.GetHbitmap creates a GDI object that garbage collection does not
        /// free. Each QR conversion below deletes its handle through this call.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        public SingleSaleOrderRecord()
        {
            InitializeComponent();

            Dispatcher.BeginInvoke(new Action(() =>
            {

                sr = new SalesM().SelectSingleFullDetailRecord(RecordId, "");

                _SaleOrderId.Text = sr.ID;
                // Order numbers longer than 18 characters are cut to 17, so a 19-character number
                // shows its first 17. An 18-character number is shown whole. OrderNumber on the
                // next line keeps the full value, which the copy button uses.
                _OrderNumber.Text = sr.OrderNum.Length > 18 ? sr.OrderNum.Substring(0, 17) : sr.OrderNum;
                OrderNumber.Text = sr.OrderNum;
                OrderDateAndTime.Text = sr._Date + " " + sr._Time;
                OrderType.Text = sr.OrderTypeName;
                // The secondary method is appended after " & " only when it has text, for example
                // "Cash & Card". Otherwise only the primary method is shown.
                PaymentMethodType.Text = sr.PrimaryPaymentMethodName + (
                    (!string.IsNullOrEmpty(sr.SecondaryPaymentMethodName) && sr.SecondaryPaymentMethodName.Length > 0) ? " & " + sr.SecondaryPaymentMethodName : ""
                );
                CustomerFullName.Text = sr.CustomerFullName;
                EmployeeFullName.Text = sr.EmployeeFullName;
                PremisesFullName.Text = sr.PremisesFullName;
                double amt = 0;
                double disc = 0;
                double taxAmt = 0;
                // Net amount, tax and discount are summed from the items, not read from order
                // totals. An item with TotalPrice 100, TaxAmount 17 and DiscountAmount 10 adds 90
                // when tax is included in the price and 107 when it is not. Its 17 of tax is
                // counted in taxAmt either way.
                foreach(var item in sr.ProductsList)
                {
                    amt = amt + ((item.isTaxIncludedInPrice) ? (item.TotalPrice - item.DiscountAmount) : (item.TotalPrice + item.TaxAmount - item.DiscountAmount));
                    taxAmt = taxAmt + item.TaxAmount;
                    disc = disc + item.DiscountAmount;
                }

                OrderNetAmount.Text = Math.Round(amt,2).ToString();
                AmountGivenByCustomerInCash.Text = sr.AmountGivenByCustomerViaFirstPM.ToString();
                AmountGivenByCustomerViaCard.Text = sr.AmountGivenByCustomerViaSecondPM.ToString();
                BalanceOfCustomer.Text = sr.BalanceOfCustomer.ToString();
                // The percentage comes from the order, while the amount in front of it is the item
                // discount total worked out above. An order at 10% with item discounts of 12.5
                // shows "(10%) 12.5".
                Discount.Text = "(" + sr.Discount.ToString() + "%) " + Math.Round(disc, 2).ToString();
                TaxFullnameAndPercentage.Text = sr.TaxFullname.ToString() + "    (" + sr.TaxPercentage.ToString() + "%) " + Math.Round(taxAmt, 2).ToString();

                ListViewDetails.ItemsSource = sr.ProductsList;
                SaleComment.Text = sr.SaleOrderComments;
                RefundComment.Text = sr.RefundOrderComments;

                var saleQrDataStr = "";

                // One sale reference is picked for the QR code, in this order: SalePostedAt, then
                // FbrSaleRefNum, then PraSaleRefNum. A value of "0" counts as absent, the same as
                // null or empty.
                if (!string.IsNullOrEmpty(sr.SalePostedAt) && !sr.SalePostedAt.Equals("0"))
                {
                    saleQrDataStr = sr.SalePostedAt;
                }
                else if (!string.IsNullOrEmpty(sr.FbrSaleRefNum) && !sr.FbrSaleRefNum.Equals("0"))
                {
                    saleQrDataStr = sr.FbrSaleRefNum;
                }
                else if (!string.IsNullOrEmpty(sr.PraSaleRefNum) && !sr.PraSaleRefNum.Equals("0"))
                {
                    saleQrDataStr = sr.PraSaleRefNum;
                }
                if (!string.IsNullOrEmpty(saleQrDataStr))
                {
                    // Error correction level Q, with 5 pixels per QR module, sets how large the
                    // rendered image is.
                    QRCodeGenerator qrGenerator = new QRCodeGenerator();
                    QRCodeData qrCodeData = qrGenerator.CreateQrCode(saleQrDataStr, QRCodeGenerator.ECCLevel.Q);
                    QRCode qrCode = new QRCode(qrCodeData);
                    System.Drawing.Bitmap qrCodeImage = qrCode.GetGraphic(5);
                    IntPtr hBitmap = qrCodeImage.GetHbitmap();
                    var convertedBitmap =
                        Imaging.CreateBitmapSourceFromHBitmap(hBitmap,
                            IntPtr.Zero,
                            Int32Rect.Empty,
                            BitmapSizeOptions.FromEmptyOptions());
                    // The handle is deleted only after the BitmapSource has been created from it.
                    // The System.Drawing bitmap is disposed next, since neither object is needed
                    // once WPF has its copy.
                    DeleteObject(hBitmap);
                    qrCodeImage.Dispose();
                    Barcode.Source = convertedBitmap;
                    // The image is made visible only when a reference was found, so sales with no
                    // reference show no QR code.
                    Barcode.Visibility = Visibility.Visible;
                }



                // Same selection and rendering as the sale QR, using the refund references and the
                // RBarcode image.
                var refundQrDataStr = "";

                if (!string.IsNullOrEmpty(sr.RefundPostedAt) && !sr.RefundPostedAt.Equals("0"))
                {
                    refundQrDataStr = sr.RefundPostedAt;
                }
                else if (!string.IsNullOrEmpty(sr.FbrRefundRefNum) && !sr.FbrRefundRefNum.Equals("0"))
                {
                    refundQrDataStr = sr.FbrRefundRefNum;
                }
                else if (!string.IsNullOrEmpty(sr.PraRefundRefNum) && !sr.PraRefundRefNum.Equals("0"))
                {
                    refundQrDataStr = sr.PraRefundRefNum;
                }
                if (!string.IsNullOrEmpty(refundQrDataStr))
                {
                    QRCodeGenerator qrGenerator = new QRCodeGenerator();
                    QRCodeData qrCodeData = qrGenerator.CreateQrCode(refundQrDataStr, QRCodeGenerator.ECCLevel.Q);
                    QRCode qrCode = new QRCode(qrCodeData);
                    System.Drawing.Bitmap qrCodeImage = qrCode.GetGraphic(5);
                    IntPtr hBitmap = qrCodeImage.GetHbitmap();
                    var convertedBitmap =
                        Imaging.CreateBitmapSourceFromHBitmap(hBitmap,
                            IntPtr.Zero,
                            Int32Rect.Empty,
                            BitmapSizeOptions.FromEmptyOptions());
                    DeleteObject(hBitmap);
                    qrCodeImage.Dispose();
                    RBarcode.Source = convertedBitmap;
                    RBarcode.Visibility = Visibility.Visible;
                }
            }), null);
        }

        private void _printSaleOrder_Click(object sender, RoutedEventArgs e)
        {
            // The printer settings come from the premises of the logged-in employee, whose ID is
            // read from Application.Current.Properties. They do not come from the order's
            // premises. These lookups run before sr is checked.
            var employee = new ContactsM().SelectSingleContact(Convert.ToInt32(Application.Current.Properties["EmployeeId"]));
            var settings = new SettingsM().SelectSingleAppSetting(Convert.ToInt32(employee.PremisesId));
            if (sr != null)
            {
                // The receipt is printed with the "Duplicate Invoice" heading to mark it as a
                // reprint.
                new OrderPrinting().PrintReceipt(sr, settings.CustomerInvPrintOpt, settings.CustomerInvPaperSize, settings.NameOfCustomerInvPrinter, "Duplicate Invoice", false);
            }
        }

        private void _submitSaleOrderOnline_Click(object sender, RoutedEventArgs e)
        {
            if (sr == null) return;
            // The portal choice follows the premises recorded on the order, not the premises of
            // the current user.
            Premise p = new PremisesM().SelectSingleRecord(Convert.ToInt32(sr.PremisesId));
            // As in the POS, the portal is the one of the order's premises when exactly one of the
            // three flags is set. No flag, or more than one, submits nothing.
            string portal = (p == null) ? null
                : (p.isVmsDefaultISF && !p.isFbrDefaultISF && !p.isPraDefaultISF) ? "VMS"
                : (p.isFbrDefaultISF && !p.isVmsDefaultISF && !p.isPraDefaultISF) ? "FBR"
                : (p.isPraDefaultISF && !p.isVmsDefaultISF && !p.isFbrDefaultISF) ? "PRA" : null;
            if (portal == null)
            {
                DialogBox.ShowMDDialogBox("Error Message", "No default online portal is set for the premises of this sale order.", "Dashboard");
                return;
            }
            // A reference other than "0" means the sale was already accepted by the portal.
            string refNum = (portal == "VMS") ? sr.VmsSaleRefNum : (portal == "FBR") ? sr.FbrSaleRefNum : sr.PraSaleRefNum;
            if (!string.IsNullOrEmpty(refNum) && !refNum.Equals("0"))
            {
                DialogBox.ShowMDDialogBox(portal + " Online Invoice Submission Message", "This Invoice is already submitted to " + portal + " Online Portal.", "Dashboard");
                return;
            }
            // Stays false when the call throws, so an exception leads to the same error dialog as
            // a refusal from the portal.
            bool submitted = false;
            try
            {
                // Sends the whole loaded order to the one portal chosen above; the bool result
                // decides which message is shown.
                submitted = (portal == "VMS") ? Pos.SubmitVMSSale(sr) : (portal == "FBR") ? Pos.SubmitFBRSale(sr) : Pos.SubmitPRASale(sr);
            }
            catch (Exception x)
            {
                // Exceptions are only logged, at Info level, and not rethrown, so the user sees
                // just the generic failure message.
                log.Info(x);
            }
            if (submitted)
                DialogBox.ShowMDDialogBox(portal + " Online Invoice Submission Message", "This Invoice has been submitted to " + portal + " Online Portal successfully.", "Dashboard");
            else
                DialogBox.ShowMDDialogBox(portal + " Online Invoice Submission Error Message", " Sorry, Unable to submit this Invoice to " + portal + " Online Portal, May be Service is unavailable or configuration is not correct. ", "Dashboard");
        }

        private void _copySaleOrderNumber_Click(object sender, RoutedEventArgs e)
        {
            // Copies from OrderNumber rather than _OrderNumber, so the full order number is copied
            // even when the header shows a shortened one.
            Clipboard.SetText(OrderNumber.Text);
        }
    }
}
