/*
 * Exercises the program's invoice and cloud clients against the fixture's local server, which is
 * started once per class and shared by every test here. Helpers build invoices the way the sale
 * code fills them, as well as a cloud settings row and a token request. Each test either checks
 * the server's reply fields or breaks one setting: a closed port, a wrong path, wrong credentials,
 * a missing PAC or an uninstalled certificate name. The failing cases then check that the client
 * returns null or an empty token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using POS.Model;
using Xunit;

namespace POS.Tests
{
    /// <summary>
    /// The program's own clients for the FBR, PRA, VMS and cloud services, pointed by the settings
    /// rows' addresses at the replacement server (stubs/OnlineServices).
    /// </summary>
    public class OnlineServicesTests : IClassFixture<OnlineServicesFixture>
    {
        private readonly OnlineServicesFixture server;
        public OnlineServicesTests(OnlineServicesFixture server) { this.server = server; }

        /// <summary>
        /// Each read asks for a new free port, so nothing listens there and requests fail as they
        /// would against a server that is down.
        /// </summary>
        private static string Closed => "http://127.0.0.1:" + OnlineServicesFixture.FreePort() + "/";
        /// <summary>
        /// A fresh order number per invoice, so the server never treats invoices from different
        /// tests as a repeat.
        /// </summary>
        private static string OrderNumber() => "T" + Guid.NewGuid().ToString("N").Substring(0, 10);

        /// <summary>
        /// The invoice as SubmitFBRSale/SubmitPRASale fill it: lines (quantity x unit price), the
        /// order's discount and tax percents applied per line and to the totals, TotalQuantity the
        /// number of lines.
        /// </summary>
        private static FbrInvTml Invoice(long posId, double discount, double tax, params (string name, double qty, double price)[] lines)
        {
            // With Tea 2 x 100 and Cup 1 x 50, discount 10 and tax 16: bill is 250, off is 25,
            // final is 225 and the tax total is 36.
            double bill = lines.Sum(l => l.qty * l.price), off = discount / 100 * bill, final = bill - off;
            return new FbrInvTml
            {
                InvoiceNumber = "", POSID = posId, USIN = OrderNumber(),
                DateTime = DateTime.Now.ToString("yyyy-MM-dd") + " " + DateTime.Now.ToString("HH:mm:ss tt"),
                TotalBillAmount = bill, TotalQuantity = lines.Length, TotalSaleValue = final, TotalTaxCharged = tax / 100 * final,
                Discount = off, FurtherTax = 0, PaymentMode = 1, RefUSIN = null, InvoiceType = 1,
                Items = lines.Select(l =>
                {
                    // The same percents apply per line: Tea gives value 200, discount 20, sale
                    // value 180 and tax 28.8, and Cup gives 50, 5, 45 and 7.2. The line taxes
                    // therefore sum to the total of 36.
                    double value = l.qty * l.price, lineOff = discount / 100 * value;
                    return new ITFFbrInvTml
                    {
                        ItemName = l.name, ItemCode = "C-" + l.name, Quantity = l.qty, PCTCode = "00000000", TaxRate = tax,
                        SaleValue = value - lineOff, TotalAmount = value, TaxCharged = tax / 100 * (value - lineOff),
                        Discount = lineOff, FurtherTax = 0, InvoiceType = 1, RefUSIN = null
                    };
                }).ToList()
            };
        }

        /// <summary>Submits through FBROnlineInvoiceSubmission or PRAOnlineInvoiceSubmission.</summary>
        private static object Submit(string authority, FbrInvTml inv, string baseAddress, string sub)
        {
            // FBR takes the invoice as built.
            if (authority == "FBR")
                return new FBROnlineInvoiceSubmission().SubmitInvoice(inv, new FBR { BaseAddress = baseAddress, SubOfBaseAddress = sub, POSID = inv.POSID });
            var js = new JavaScriptSerializer();
            // The PRA client needs a PraInvTml, so the invoice is converted through JSON, which
            // carries over the properties whose names match.
            return new PRAOnlineInvoiceSubmission().SubmitInvoice(js.Deserialize<PraInvTml>(js.Serialize(inv)), new PRA { BaseAddress = baseAddress, SubOfBaseAddress = sub, POSID = inv.POSID });
        }

        /// <summary>
        /// Each row splits the same endpoint's path differently between base address and
        /// sub-address, including a null sub-address, so only the client's joining of the two
        /// varies.
        /// </summary>
        [Theory]
        [InlineData("FBR", "", "fbr/invoice")]
        [InlineData("FBR", "fbr/invoice", null)]
        [InlineData("PRA", "", "pra/invoice")]
        [InlineData("PRA", "pra/", "invoice")]
        public void TaxInvoiceIsAcceptedWithAnInvoiceNumber(string authority, string basePath, string sub)
        {
            var inv = Invoice(1234, 10, 16, ("Tea", 2, 100), ("Cup", 1, 50));
            var reply = Assert.IsType<Dictionary<string, object>>(Submit(authority, inv, server.Base + basePath, sub));
            // Code 100 means accepted; Convert.ToString lets the code come back as either a number
            // or a string.
            Assert.Equal("100", Convert.ToString(reply["Code"]));
            Assert.StartsWith(authority, (string)reply["InvoiceNumber"]);
        }

        [Theory]
        [InlineData("FBR")]
        [InlineData("PRA")]
        public void TaxServiceRejectsABadOrRepeatedInvoice(string authority)
        {
            var inv = Invoice(55, 0, 16, ("Tea", 3, 120));
            // Accepted on this first send, so the next send of the same invoice repeats an order
            // number the server has already seen.
            Assert.Equal("100", Convert.ToString(((Dictionary<string, object>)Submit(authority, inv, server.Base, authority.ToLower() + "/invoice"))["Code"]));
            // The same order sent again, and one whose tax total is not the lines' tax.
            var again = (Dictionary<string, object>)Submit(authority, inv, server.Base, authority.ToLower() + "/invoice");
            // Built afresh, so it has a new order number and differs from an acceptable invoice
            // only in a tax total 5 above the lines' tax.
            var badTax = Invoice(55, 0, 16, ("Tea", 3, 120));
            badTax.TotalTaxCharged += 5;
            var bad = (Dictionary<string, object>)Submit(authority, badTax, server.Base, authority.ToLower() + "/invoice");
            // Code 104 marks the repeat and 103 the tax mismatch, both with an empty invoice
            // number.
            Assert.Equal(new[] { "104", "" }, new[] { Convert.ToString(again["Code"]), (string)again["InvoiceNumber"] });
            Assert.Equal(new[] { "103", "" }, new[] { Convert.ToString(bad["Code"]), (string)bad["InvoiceNumber"] });
        }

        [Theory]
        [InlineData("FBR", "down")]
        [InlineData("FBR", "404")]
        [InlineData("PRA", "down")]
        [InlineData("PRA", "404")]
        public void TaxSubmissionGivesNullWhenServerIsDownOrAnswersNot200(string authority, string failure)
        {
            var inv = Invoice(1, 0, 16, ("Tea", 1, 100));
            // The "down" rows send to a closed port, while the "404" rows reach the live server on
            // a path it does not serve.
            Assert.Null(failure == "down" ? Submit(authority, inv, Closed, authority.ToLower() + "/invoice")
                                          : Submit(authority, inv, server.Base, authority.ToLower() + "/no-such-service"));
        }

        /// <summary>The VMS invoice as SubmitVMSSale fills it (a line without tax labels has one empty label).</summary>
        private static VMSOrderModel VmsInvoice(string pac)
        {
            string now = DateTime.Now.ToString("yyyy-MM-dd") + " " + DateTime.Now.ToString("HH:mm:ss tt");
            // Tea's total is 3 x 2.5 = 7.5, and Cup carries two labels. The PAC passed in is
            // copied onto the invoice so it matches the settings row.
            return new VMSOrderModel
            {
                DateAndTimeOfIssue = now, Cashier = "123456789", BD = "", BuyerCostCenterId = "", IT = "Normal", TT = "Sale", PaymentType = "Cash",
                InvoiceNumber = OrderNumber(), ReferentDocumentNumber = "", ReferentDocumentDateAndTime = now, PAC = pac,
                Options = new VMSOptions { OmitQRCodeGen = "1", OmitTextualRepresentation = "1" }, Hash = "",
                Items = new List<VMSProductList>
                {
                    new VMSProductList { Name = "Tea", Quantity = 3, UnitPrice = 2.5, Labels = "".Split(','), TotalAmount = 3 * 2.5 },
                    new VMSProductList { Name = "Cup", Quantity = 1, UnitPrice = 40, Labels = "A,B".Split(','), TotalAmount = 40 }
                }
            };
        }

        [Fact]
        public void VmsSaleIsSignedWithTheInstalledCertificate()
        {
            // Installs the fixture's certificate on first use and names it in the settings row.
            var vms = new VMS { BaseAddress = server.Base, SubOfBaseAddress = "vms/invoice", PAC = "PAC01", InstalledCertificateName = server.VmsCertificateName() };
            var reply = Assert.IsType<Dictionary<string, object>>(new VMSOnlineInvoiceSubmission().SubmitInvoice(VmsInvoice(vms.PAC), vms));
            // The returned IN starts with the PAC and a dash, and IC, DT and VerificationUrl must
            // all be filled.
            Assert.StartsWith("PAC01-", (string)reply["IN"]);
            Assert.All(new[] { "IC", "DT", "VerificationUrl" }, k => Assert.False(string.IsNullOrEmpty((string)reply[k])));
        }

        [Theory]
        [InlineData("no certificate")]
        [InlineData("PAC not set")]
        [InlineData("server down")]
        public void VmsSubmissionGivesNull(string failure)
        {
            // Each row breaks one setting: a certificate name that was never installed, an empty
            // PAC, or a closed port; the others stay valid.
            var vms = new VMS
            {
                BaseAddress = failure == "server down" ? Closed : server.Base, SubOfBaseAddress = "vms/invoice", PAC = failure == "PAC not set" ? "" : "PAC01",
                InstalledCertificateName = failure == "no certificate" ? "pos-vms-not-installed" : server.VmsCertificateName()
            };
            Assert.Null(new VMSOnlineInvoiceSubmission().SubmitInvoice(VmsInvoice(vms.PAC), vms));
        }

        /// <summary>The settings row and the login body as Products.CloudSync.cs builds them.</summary>
        private GCloud Cloud(string baseAddress = null, string password = OnlineServicesFixture.Password, string posKey = OnlineServicesFixture.PosKey) => new GCloud
        {
            BaseAddress = baseAddress ?? server.Base, SubOfBaseAddress = "cloud", POSID = OnlineServicesFixture.ClientId, PosKey = posKey,
            GCUsername = OnlineServicesFixture.User, GCPassword = password
        };

        /// <summary>
        /// Sends a password-grant request with the row's client id, POS key, user and password to
        /// /oauth/token. A refused or failed request gives an empty string, as CloudTokenIsRefused
        /// asserts.
        /// </summary>
        private static string Token(GCloud gc) => new CloudOnlineOps().getToken(new Dictionary<string, object>
        {
            { "grant_type", "password" }, { "client_id", gc.POSID }, { "client_secret", gc.PosKey },
            { "username", gc.GCUsername }, { "password", gc.GCPassword }, { "scope", "" }
        }, "/oauth/token", null, gc);

        [Fact]
        public async Task CloudSyncGetsATokenAndEveryProductPage()
        {
            var gc = Cloud();
            var co = new CloudOnlineOps();
            string token = Token(gc);
            Assert.False(string.IsNullOrEmpty(token));
            // The first page, fetched with no page parameter, also carries meta.total.
            dynamic first = await co.CloudHttpGetReq("/connector/api/product", token, gc);
            decimal total = first["meta"]["total"];
            // Pages are taken to hold ten products: 12 products give Math.Ceiling(1.2) = 2, so the
            // loop fetches only page 2.
            int pages = Convert.ToInt32(Math.Ceiling(total / 10));
            var ids = new List<int>(((object[])first["data"]).Select(p => (int)((Dictionary<string, object>)p)["id"]));
            for (int i = 2; i <= pages; i++)
            {
                dynamic page = await co.CloudHttpGetReq($"/connector/api/product?page={i}", token, gc);
                ids.AddRange(((object[])page["data"]).Select(p => (int)((Dictionary<string, object>)p)["id"]));
            }
            Assert.Equal(OnlineServicesFixture.Products, (int)total);
            // Comparing with 1..12 in order checks that no page was skipped or repeated.
            Assert.Equal(Enumerable.Range(1, OnlineServicesFixture.Products), ids);
        }

        [Theory]
        [InlineData("wrong password")]
        [InlineData("wrong POS key")]
        [InlineData("server down")]
        public void CloudTokenIsRefused(string failure)
        {
            // Each row breaks exactly one thing: the password, the POS key, or the address.
            var gc = Cloud(failure == "server down" ? Closed : null, failure == "wrong password" ? "nope" : OnlineServicesFixture.Password,
                           failure == "wrong POS key" ? "nope" : OnlineServicesFixture.PosKey);
            Assert.Equal("", Token(gc));
        }

        [Theory]
        [InlineData("expired or wrong token")]
        [InlineData("server down")]
        public async Task CloudProductPageGivesNull(string failure)
        {
            var gc = Cloud(failure == "server down" ? Closed : null);
            // For "server down", a real token is first fetched from the live server, so only the
            // address fails; otherwise a made-up token goes to the live server.
            Assert.Null(await new CloudOnlineOps().CloudHttpGetReq("/connector/api/product", failure == "server down" ? Token(Cloud()) : "not-a-token", gc));
        }
    }
}
