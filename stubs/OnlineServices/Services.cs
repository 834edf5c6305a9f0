// Replacement for the outside FBR, PRA, VMS, cloud (OAuth token + product catalogue) and
// password-reset services that the POS program calls, for running and testing it here.
// Request and reply shapes follow the program's client code (FbrInvTml, PraInvTml,
// VMSOrderModel, CloudOnlineOps, ForgotPasswordWindow). All state is in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace OnlineServices
{
    sealed class Services
    {
        const int PerPage = 10;           // the client assumes 10 products per page
        const long MaxBody = 1 << 20;

        readonly int port;
        readonly Config config;
        readonly Catalogue catalogue;
        readonly TaxAuthority fbr = new TaxAuthority("FBR", "BuyerNTN");
        readonly TaxAuthority pra = new TaxAuthority("PRA", "BuyerPNTN");
        readonly Vms vms = new Vms();
        readonly object tokenGate = new object();
        readonly Dictionary<string, Grant> accessTokens = new Dictionary<string, Grant>(StringComparer.Ordinal);
        readonly object resetGate = new object();
        readonly Dictionary<string, string> resetCodes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public Services(int port, Config config, Catalogue catalogue)
        {
            this.port = port;
            this.config = config;
            this.catalogue = catalogue;
        }

        public void Handle(HttpListenerContext ctx)
        {
            var req = ctx.Request;
            Reply reply;
            try { reply = Route(req); }
            catch (Exception ex) { reply = new Reply(500, Json.Obj("error", "server_error", "message", ex.Message)); }
            try { reply.Send(ctx.Response); }
            catch (Exception ex) { Console.WriteLine("reply not sent: " + ex.Message); }
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss", CultureInfo.InvariantCulture) + " " + req.HttpMethod + " " + req.Url.PathAndQuery + " -> " + reply.Status);
        }

        Reply Route(HttpListenerRequest req)
        {
            string path = req.Url.AbsolutePath;
            if (path.Length > 1) path = path.TrimEnd('/');
            string allow;
            Func<Reply> handler;
            if (Is(path, "/fbr/invoice")) { allow = "POST"; handler = () => TaxInvoice(fbr, req); }
            else if (Is(path, "/pra/invoice")) { allow = "POST"; handler = () => TaxInvoice(pra, req); }
            else if (Is(path, "/vms/invoice")) { allow = "POST"; handler = () => VmsInvoice(req); }
            else if (Is(path, "/vms/verify")) { allow = "GET"; handler = () => VmsVerify(req); }
            else if (Is(path, "/pos/passwordreset.php")) { allow = "POST"; handler = () => PasswordReset(req); }
            // Cloud paths are SubOfBaseAddress + "/oauth/token" or "/connector/api/product", so
            // any prefix is accepted.
            else if (path.EndsWith("/oauth/token", StringComparison.OrdinalIgnoreCase)) { allow = "POST"; handler = () => Token(req); }
            else if (path.EndsWith("/connector/api/product", StringComparison.OrdinalIgnoreCase)) { allow = "GET"; handler = () => Products(req); }
            else return new Reply(404, Json.Obj("error", "not_found", "message", "No service at " + path));

            if (!string.Equals(req.HttpMethod, allow, StringComparison.OrdinalIgnoreCase))
                return new Reply(405, Json.Obj("error", "method_not_allowed", "message", req.HttpMethod + " is not allowed on " + path + "; use " + allow)).With("Allow", allow);
            if (req.ContentLength64 > MaxBody)
                return new Reply(413, Json.Obj("error", "too_large", "message", "The body is larger than " + MaxBody + " bytes"));
            return handler();
        }

        static bool Is(string path, string route) { return string.Equals(path, route, StringComparison.OrdinalIgnoreCase); }

        static string ReadBody(HttpListenerRequest req)
        {
            if (!req.HasEntityBody) return "";
            using (var r = new StreamReader(req.InputStream, req.ContentEncoding ?? Encoding.UTF8))
            {
                var buf = new char[8192];
                var sb = new StringBuilder();
                int n;
                while ((n = r.Read(buf, 0, buf.Length)) > 0)
                {
                    sb.Append(buf, 0, n);
                    if (sb.Length > MaxBody) throw new InvalidDataException("body too large");
                }
                return sb.ToString();
            }
        }

        static bool Near(double a, double b, double tolerance) { return Math.Abs(a - b) <= tolerance + 1e-9 * Math.Max(Math.Abs(a), Math.Abs(b)); }

        /// <summary>
        /// Dates the program sends: "yyyy-MM-dd HH:mm:ss tt" (24-hour clock followed by AM/PM) for new
        /// sales, or the database's date text for old orders. A trailing AM/PM after a 24-hour time
        /// is dropped before a second try.
        /// </summary>
        static bool ParseWhen(string s, out DateTime when)
        {
            when = default(DateTime);
            if (string.IsNullOrWhiteSpace(s)) return false;
            s = s.Trim();
            foreach (var c in new[] { CultureInfo.InvariantCulture, CultureInfo.CurrentCulture })
                if (DateTime.TryParse(s, c, DateTimeStyles.AllowWhiteSpaces, out when)) return true;
            // Day-first database text, e.g. "13/05/2024 14:05:09" or "13/05/2024 2:05:09 PM".
            if (DateTime.TryParseExact(s, new[] { "d/M/yyyy H:mm:ss", "d/M/yyyy h:mm:ss tt", "d-M-yyyy H:mm:ss", "d.M.yyyy H:mm:ss" },
                                       CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out when)) return true;
            var m = Regex.Match(s, @"^(.*\b([01]\d|2[0-3]):[0-5]\d(:[0-5]\d)?)\s*(AM|PM)$", RegexOptions.IgnoreCase);
            return m.Success && DateTime.TryParse(m.Groups[1].Value, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out when);
        }

        // ------------------------------------------------------------------ FBR / PRA

        /// <summary>
        /// One tax authority (FBR or PRA): its own invoice counter and register of accepted
        /// invoices. Both take the same invoice shape; only the buyer tax-number key differs.
        /// </summary>
        sealed class TaxAuthority
        {
            public readonly string Name, BuyerKey;
            public long Counter;
            public readonly Dictionary<string, string> Issued = new Dictionary<string, string>(StringComparer.Ordinal); // POSID|USIN|type -> number
            public TaxAuthority(string name, string buyerKey) { Name = name; BuyerKey = buyerKey; }
        }

        // Codes: 100 accepted; 101 header field; 102 item line; 103 totals; 104 duplicate; 105 reference.
        Reply TaxInvoice(TaxAuthority auth, HttpListenerRequest req)
        {
            string parseError;
            var inv = Json.ParseObject(ReadBody(req), out parseError);
            if (inv == null) return new Reply(400, TaxReply("", "400", parseError));

            var errors = new List<string>();
            string code = null;
            Action<string, string> fail = (c, m) => { if (code == null) code = c; errors.Add(m); };

            long posId, invoiceType, paymentMode;
            if (!Json.Whole(inv, "POSID", out posId) || posId <= 0) fail("101", "POSID must be a positive whole number");
            string usin = Json.Text(inv, "USIN");
            if (string.IsNullOrWhiteSpace(usin) || usin.Length > 100) fail("101", "USIN (the POS invoice number) is required, at most 100 characters");
            DateTime when;
            if (!ParseWhen(Json.Text(inv, "DateTime"), out when)) fail("101", "DateTime is missing or not a date and time");
            else if (when > DateTime.Now.AddDays(1)) fail("101", "DateTime is in the future");
            if (!Json.Whole(inv, "InvoiceType", out invoiceType) || invoiceType < 1 || invoiceType > 3) fail("101", "InvoiceType must be 1 (new), 2 (debit) or 3 (credit)");
            if (!Json.Whole(inv, "PaymentMode", out paymentMode) || paymentMode < 1 || paymentMode > 12)
                fail("101", "PaymentMode must be 1-6 (cash, card, gift voucher, loyalty card, mixed, cheque) or a sum of two of them");
            string buyerNtn = Json.Text(inv, auth.BuyerKey);
            if (!string.IsNullOrEmpty(buyerNtn) && !Regex.IsMatch(buyerNtn.Trim(), @"^\d{7}(-?\d)?$")) fail("101", auth.BuyerKey + " must be 7 digits with an optional check digit");
            string cnic = Json.Text(inv, "BuyerCNIC");
            if (!string.IsNullOrEmpty(cnic) && !Regex.IsMatch(cnic.Trim(), @"^\d{5}-?\d{7}-?\d$")) fail("101", "BuyerCNIC must be 13 digits");
            string refUsin = Json.Text(inv, "RefUSIN");

            double totalBill, totalQty, totalSale, totalTax, discount, furtherTax;
            bool headerNumbers = true;
            foreach (var k in new[] { "TotalBillAmount", "TotalQuantity", "TotalSaleValue", "TotalTaxCharged" })
            {
                double v;
                if (!Json.Number(inv, k, out v) || v < 0) { fail("101", k + " must be a number, not negative"); headerNumbers = false; }
            }
            Json.Number(inv, "TotalBillAmount", out totalBill);
            Json.Number(inv, "TotalQuantity", out totalQty);
            Json.Number(inv, "TotalSaleValue", out totalSale);
            Json.Number(inv, "TotalTaxCharged", out totalTax);
            if (inv.ContainsKey("Discount") && (!Json.Number(inv, "Discount", out discount) || discount < 0)) { fail("101", "Discount must be a number, not negative"); headerNumbers = false; }
            Json.Number(inv, "Discount", out discount);
            if (inv.ContainsKey("FurtherTax") && (!Json.Number(inv, "FurtherTax", out furtherTax) || furtherTax < 0)) { fail("101", "FurtherTax must be a number, not negative"); headerNumbers = false; }
            Json.Number(inv, "FurtherTax", out furtherTax);

            object itemsObj;
            inv.TryGetValue("Items", out itemsObj);
            var items = itemsObj as object[];
            if (items == null || items.Length == 0) { fail("101", "Items must hold at least one item line"); items = new object[0]; }
            else if (items.Length > 1000) fail("101", "At most 1000 item lines");

            double sumAmount = 0, sumSale = 0, sumTax = 0, sumDiscount = 0, sumFurther = 0, sumQty = 0;
            bool itemsOk = true;
            for (int i = 0; i < items.Length; i++)
            {
                string at = "Items[" + i + "]: ";
                var it = items[i] as Dictionary<string, object>;
                if (it == null) { fail("102", at + "not an object"); itemsOk = false; continue; }
                if (string.IsNullOrWhiteSpace(Json.Text(it, "ItemName"))) { fail("102", at + "ItemName is required"); itemsOk = false; }
                string pct = Json.Text(it, "PCTCode");
                if (pct == null || !Regex.IsMatch(pct.Replace(".", ""), @"^\d{8}$")) { fail("102", at + "PCTCode must be an 8-digit tariff code"); itemsOk = false; }
                double qty, rate, sale, amount, tax, disc = 0, further = 0;
                bool n = Json.Number(it, "Quantity", out qty) & Json.Number(it, "TaxRate", out rate) & Json.Number(it, "SaleValue", out sale)
                       & Json.Number(it, "TotalAmount", out amount) & Json.Number(it, "TaxCharged", out tax);
                if (it.ContainsKey("Discount") && !Json.Number(it, "Discount", out disc)) n = false;
                if (it.ContainsKey("FurtherTax") && !Json.Number(it, "FurtherTax", out further)) n = false;
                if (!n) { fail("102", at + "Quantity, TaxRate, SaleValue, TotalAmount and TaxCharged must be numbers (Discount, FurtherTax too when given)"); itemsOk = false; continue; }
                if (qty <= 0) { fail("102", at + "Quantity must be more than 0"); itemsOk = false; }
                if (rate < 0 || rate > 100) { fail("102", at + "TaxRate must be 0-100"); itemsOk = false; }
                if (amount < 0 || sale < 0 || tax < 0 || disc < 0 || further < 0) { fail("102", at + "amounts must not be negative"); itemsOk = false; }
                if (disc > amount + 0.01) { fail("102", at + "Discount is more than TotalAmount"); itemsOk = false; }
                if (!Near(sale, amount - disc, 0.01)) { fail("102", at + "SaleValue " + sale + " is not TotalAmount - Discount (" + (amount - disc) + ")"); itemsOk = false; }
                if (!Near(tax, sale * rate / 100, 0.01)) { fail("102", at + "TaxCharged " + tax + " is not TaxRate% of SaleValue (" + (sale * rate / 100) + ")"); itemsOk = false; }
                long lineType;
                if (it.ContainsKey("InvoiceType") && Json.Whole(it, "InvoiceType", out lineType) && lineType != 0 && lineType != invoiceType)
                { fail("102", at + "InvoiceType " + lineType + " differs from the invoice's " + invoiceType); itemsOk = false; }
                sumAmount += amount; sumSale += sale; sumTax += tax; sumDiscount += disc; sumFurther += further; sumQty += qty;
            }

            if (itemsOk && headerNumbers && items.Length > 0)
            {
                double tol = 0.01 * Math.Max(1, items.Length);
                if (!Near(totalBill, sumAmount, tol)) fail("103", "TotalBillAmount " + totalBill + " is not the sum of item TotalAmount (" + sumAmount + ")");
                if (!Near(totalSale, sumSale, tol)) fail("103", "TotalSaleValue " + totalSale + " is not the sum of item SaleValue (" + sumSale + ")");
                if (!Near(totalTax, sumTax, tol)) fail("103", "TotalTaxCharged " + totalTax + " is not the sum of item TaxCharged (" + sumTax + ")");
                if (!Near(discount, sumDiscount, tol)) fail("103", "Discount " + discount + " is not the sum of item Discount (" + sumDiscount + ")");
                if (!Near(furtherTax, sumFurther, tol)) fail("103", "FurtherTax " + furtherTax + " is not the sum of item FurtherTax (" + sumFurther + ")");
                // The program sends the number of lines here; the sum of quantities is accepted too.
                if (!Near(totalQty, items.Length, 1e-6) && !Near(totalQty, sumQty, 0.001))
                    fail("103", "TotalQuantity " + totalQty + " is neither the number of lines (" + items.Length + ") nor the sum of quantities (" + sumQty + ")");
            }
            if (errors.Count > 0) return new Reply(200, TaxReply("", code, string.Join("; ", errors)));

            lock (auth)
            {
                string key = posId + "|" + usin + "|" + invoiceType;
                string existing;
                if (auth.Issued.TryGetValue(key, out existing))
                    return new Reply(200, TaxReply("", "104", "USIN " + usin + " of type " + invoiceType + " was already accepted for POSID " + posId + " as " + existing));
                if (!string.IsNullOrEmpty(refUsin) && !auth.Issued.ContainsKey(posId + "|" + refUsin + "|1"))
                    return new Reply(200, TaxReply("", "105", "RefUSIN " + refUsin + " is not an accepted invoice of POSID " + posId));
                long n = ++auth.Counter;
                string number = auth.Name + posId + "-" + DateTime.Now.ToString("yyMMddHHmmss", CultureInfo.InvariantCulture) + "-" + n.ToString("D6", CultureInfo.InvariantCulture);
                auth.Issued[key] = number;
                Console.WriteLine(auth.Name + " accepted USIN " + usin + " (type " + invoiceType + ", " + items.Length + " lines, bill " + totalBill + ") as " + number);
                return new Reply(200, TaxReply(number, "100", null));
            }
        }

        static Dictionary<string, object> TaxReply(string number, string code, string errors)
        {
            return Json.Obj("InvoiceNumber", number, "Code", code,
                            "Response", code == "100" ? "Fiscal invoice number generated successfully." : "Invoice not accepted.",
                            "Errors", errors);
        }

        // ------------------------------------------------------------------ VMS

        /// <summary>Invoice counters and the register of signed VMS invoices.</summary>
        sealed class Vms
        {
            public long Total;
            public readonly Dictionary<string, long> PerKind = new Dictionary<string, long>(StringComparer.Ordinal);
            public readonly Dictionary<string, Dictionary<string, object>> Signed = new Dictionary<string, Dictionary<string, object>>(StringComparer.Ordinal);
            public readonly Dictionary<string, double> Refunded = new Dictionary<string, double>(StringComparer.Ordinal);
        }

        static readonly string[] InvoiceTypes = { "Normal", "Proforma", "Copy", "Training", "Advance" };
        static readonly string[] TransactionTypes = { "Sale", "Refund" };
        static readonly string[] PaymentTypes = { "Other", "Cash", "Card", "Check", "WireTransfer", "Voucher", "MobileMoney" };

        Reply VmsInvoice(HttpListenerRequest req)
        {
            string parseError;
            var inv = Json.ParseObject(ReadBody(req), out parseError);
            if (inv == null) return new Reply(400, Json.Obj("Message", parseError, "Errors", new[] { parseError }));

            string pac = Json.Text(inv, "PAC");
            if (string.IsNullOrEmpty(pac) || !Regex.IsMatch(pac, "^[A-Za-z0-9]{1,32}$"))
                return new Reply(401, Json.Obj("Message", "PAC (the device access code) is missing or malformed", "Errors", new[] { "PAC" }));

            var errors = new List<string>();
            DateTime issued;
            if (!ParseWhen(Json.Text(inv, "DateAndTimeOfIssue"), out issued)) errors.Add("DateAndTimeOfIssue is missing or not a date and time");
            string it = Json.Text(inv, "IT"), tt = Json.Text(inv, "TT"), payment = Json.Text(inv, "PaymentType");
            if (!InvoiceTypes.Contains(it)) errors.Add("IT must be one of " + string.Join(", ", InvoiceTypes));
            if (!TransactionTypes.Contains(tt)) errors.Add("TT must be Sale or Refund");
            if (!PaymentTypes.Contains(payment)) errors.Add("PaymentType must be one of " + string.Join(", ", PaymentTypes));
            string posNumber = Json.Text(inv, "InvoiceNumber");
            if (string.IsNullOrWhiteSpace(posNumber)) errors.Add("InvoiceNumber (the POS invoice number) is required");
            string reference = Json.Text(inv, "ReferentDocumentNumber");
            object optObj;
            if (inv.TryGetValue("Options", out optObj) && optObj != null)
            {
                var opt = optObj as Dictionary<string, object>;
                if (opt == null) errors.Add("Options must be an object");
                else foreach (var k in new[] { "OmitQRCodeGen", "OmitTextualRepresentation" })
                    {
                        string v = Json.Text(opt, k);
                        if (v != null && v != "0" && v != "1") errors.Add("Options." + k + " must be \"0\" or \"1\"");
                    }
            }

            object itemsObj;
            inv.TryGetValue("Items", out itemsObj);
            var items = itemsObj as object[];
            double total = 0;
            if (items == null || items.Length == 0) errors.Add("Items must hold at least one line");
            else
                for (int i = 0; i < items.Length; i++)
                {
                    string at = "Items[" + i + "]: ";
                    var line = items[i] as Dictionary<string, object>;
                    if (line == null) { errors.Add(at + "not an object"); continue; }
                    if (string.IsNullOrWhiteSpace(Json.Text(line, "Name"))) errors.Add(at + "Name is required");
                    double qty, price, amount;
                    if (!Json.Number(line, "Quantity", out qty) | !Json.Number(line, "UnitPrice", out price) | !Json.Number(line, "TotalAmount", out amount))
                    { errors.Add(at + "Quantity, UnitPrice and TotalAmount must be numbers"); continue; }
                    if (qty <= 0) errors.Add(at + "Quantity must be more than 0");
                    if (price < 0) errors.Add(at + "UnitPrice must not be negative");
                    if (!Near(amount, qty * price, 0.01)) errors.Add(at + "TotalAmount " + amount + " is not Quantity x UnitPrice (" + qty * price + ")");
                    object labels;
                    if (line.TryGetValue("Labels", out labels) && labels != null)
                    {
                        var arr = labels as object[];
                        if (arr == null || arr.Any(l => !(l is string))) errors.Add(at + "Labels must be an array of strings");
                    }
                    total += amount;
                }
            if (errors.Count > 0) return new Reply(400, Json.Obj("Message", "Invoice not signed", "Errors", errors.ToArray()));

            lock (vms)
            {
                if (tt == "Refund")
                {
                    Dictionary<string, object> sale;
                    if (string.IsNullOrEmpty(reference) || !vms.Signed.TryGetValue(reference, out sale) || (string)sale["TT"] != "Sale")
                        return new Reply(400, Json.Obj("Message", "Invoice not signed", "Errors", new[] { "ReferentDocumentNumber must be the IN of a sale signed here" }));
                    double saleTotal = (double)sale["TotalAmount"], done;
                    vms.Refunded.TryGetValue(reference, out done);
                    if (done + total > saleTotal + 0.01)
                        return new Reply(400, Json.Obj("Message", "Invoice not signed", "Errors", new[] { "Refund " + total + " exceeds what is left of sale " + reference + " (" + (saleTotal - done) + ")" }));
                    vms.Refunded[reference] = done + total;
                }
                long count = ++vms.Total;
                string kind = it + tt;
                long kindCount;
                vms.PerKind.TryGetValue(kind, out kindCount);
                vms.PerKind[kind] = ++kindCount;
                string number = pac.ToUpperInvariant() + "-" + DateTime.Now.ToString("yyMMddHHmmss", CultureInfo.InvariantCulture) + "-" + count.ToString(CultureInfo.InvariantCulture);
                string counter = kindCount + "/" + count + it.Substring(0, 1) + tt.Substring(0, 1);
                string dt = DateTimeOffset.Now.ToString("yyyy-MM-dd'T'HH:mm:ss.fffzzz", CultureInfo.InvariantCulture);
                string url = "http://127.0.0.1:" + port + "/vms/verify?IN=" + Uri.EscapeDataString(number);
                vms.Signed[number] = Json.Obj("IN", number, "IC", counter, "DT", dt, "IT", it, "TT", tt, "PaymentType", payment,
                                              "InvoiceNumber", posNumber, "ReferentDocumentNumber", reference ?? "", "TotalAmount", total,
                                              "Lines", items.Length, "PAC", pac);
                Console.WriteLine("VMS signed " + it + " " + tt + " " + posNumber + " total " + total + " as " + number + " (" + counter + ")");
                return new Reply(200, Json.Obj("IN", number, "IC", counter, "DT", dt, "VerificationUrl", url, "TotalAmount", total, "Messages", "Success"));
            }
        }

        Reply VmsVerify(HttpListenerRequest req)
        {
            string number = req.QueryString["IN"];
            lock (vms)
            {
                Dictionary<string, object> rec;
                if (string.IsNullOrEmpty(number) || !vms.Signed.TryGetValue(number, out rec))
                    return new Reply(404, Json.Obj("Message", "No invoice " + number + " was signed here", "Verified", false));
                var copy = new Dictionary<string, object>(rec);
                double refunded;
                if (vms.Refunded.TryGetValue(number, out refunded)) copy["RefundedAmount"] = refunded;
                copy["Verified"] = true;
                return new Reply(200, copy);
            }
        }

        // ------------------------------------------------------------------ Cloud

        sealed class Grant { public string Username; public DateTime ExpiresUtc; }

        static string NewToken()
        {
            var bytes = new byte[32];
            using (var rng = new RNGCryptoServiceProvider()) rng.GetBytes(bytes);
            return BitConverter.ToString(bytes).Replace("-", "").ToLowerInvariant();
        }

        static bool SameSecret(string a, string b)
        {
            if (a == null || b == null) return false;
            int diff = a.Length ^ b.Length;
            for (int i = 0; i < Math.Min(a.Length, b.Length); i++) diff |= a[i] ^ b[i];
            return diff == 0;
        }

        Reply Token(HttpListenerRequest req)
        {
            string error;
            var r = Json.ParseObject(ReadBody(req), out error);
            if (r == null) return new Reply(400, Json.Obj("error", "invalid_request", "message", error));
            string grant = Json.Text(r, "grant_type");
            if (grant != "password")
                return new Reply(400, Json.Obj("error", "unsupported_grant_type", "message", "grant_type must be \"password\""));
            if (!SameSecret(Json.Text(r, "client_id"), config.ClientId) | !SameSecret(Json.Text(r, "client_secret"), config.ClientSecret))
                return new Reply(401, Json.Obj("error", "invalid_client", "message", "Client authentication failed.")).With("WWW-Authenticate", "Bearer");

            lock (tokenGate)
            {
                Purge(accessTokens);
                string user = Json.Text(r, "username");
                if (!SameSecret(user, config.Username) | !SameSecret(Json.Text(r, "password"), config.Password))
                    return new Reply(401, Json.Obj("error", "invalid_grant", "message", "The user credentials were incorrect.")).With("WWW-Authenticate", "Bearer");
                // Unlike an OAuth 2.0 server that issues a refresh token and then accepts it with
                // grant_type "refresh_token" for a new access token, this one keeps no record of
                // the refresh token and takes only the password grant. After expires_in (3600 s),
                // a client gets a new access token only by sending its client and user credentials
                // again.
                string access = NewToken(), refresh = NewToken();
                accessTokens[access] = new Grant { Username = user, ExpiresUtc = DateTime.UtcNow.AddSeconds(Config.TokenLifetimeSeconds) };
                Console.WriteLine("cloud token issued to " + user + ", valid " + Config.TokenLifetimeSeconds + " s");
                return new Reply(200, Json.Obj("token_type", "Bearer", "expires_in", Config.TokenLifetimeSeconds, "access_token", access, "refresh_token", refresh));
            }
        }

        static void Purge(Dictionary<string, Grant> tokens)
        {
            var now = DateTime.UtcNow;
            foreach (var k in tokens.Where(t => t.Value.ExpiresUtc <= now).Select(t => t.Key).ToList()) tokens.Remove(k);
        }

        Reply Products(HttpListenerRequest req)
        {
            string auth = req.Headers["Authorization"] ?? "";
            var m = Regex.Match(auth, @"^\s*Bearer\s+(\S+)\s*$", RegexOptions.IgnoreCase);
            lock (tokenGate)
            {
                Grant g;
                if (!m.Success || !accessTokens.TryGetValue(m.Groups[1].Value, out g) || g.ExpiresUtc <= DateTime.UtcNow)
                {
                    if (m.Success) accessTokens.Remove(m.Groups[1].Value);
                    return new Reply(401, Json.Obj("error", "unauthenticated", "message", m.Success ? "The access token is invalid or expired." : "A Bearer access token is required."))
                        .With("WWW-Authenticate", m.Success ? "Bearer error=\"invalid_token\"" : "Bearer");
                }
            }

            string pageText = req.QueryString["page"];
            int page = 1;
            if (pageText != null && (!int.TryParse(pageText, NumberStyles.None, CultureInfo.InvariantCulture, out page) || page < 1))
                return new Reply(400, Json.Obj("error", "invalid_page", "message", "page must be a whole number from 1"));

            object[] all = catalogue.Products;
            int total = all.Length;
            int lastPage = Math.Max(1, (total + PerPage - 1) / PerPage);
            var data = all.Skip((int)Math.Min(int.MaxValue, (long)(page - 1) * PerPage)).Take(PerPage).ToArray();
            string basePath = "http://127.0.0.1:" + port + req.Url.AbsolutePath;
            Func<int, string> link = p => basePath + "?page=" + p;
            return new Reply(200, Json.Obj(
                "data", data,
                "links", Json.Obj("first", link(1), "last", link(lastPage), "prev", page > 1 ? link(Math.Min(page - 1, lastPage)) : null, "next", page < lastPage ? link(page + 1) : null),
                "meta", Json.Obj("current_page", page, "from", data.Length > 0 ? (object)((page - 1) * PerPage + 1) : null,
                                 "to", data.Length > 0 ? (object)((page - 1) * PerPage + data.Length) : null,
                                 "last_page", lastPage, "per_page", PerPage, "total", total, "path", basePath)));
        }

        // ------------------------------------------------------------------ Password reset

        static readonly Regex Email = new Regex(@"^[^@\s""'<>(),;:\\]+@[A-Za-z0-9](?:[A-Za-z0-9-]*[A-Za-z0-9])?(?:\.[A-Za-z0-9](?:[A-Za-z0-9-]*[A-Za-z0-9])?)+$");

        /// <summary>
        /// The program sends {"EmailAddress": "...", "PasswordResetCode": 12345} (the code as a
        /// number, 10 to 99999) and reads {error, message}. "Sending" the mail means printing it here.
        /// </summary>
        Reply PasswordReset(HttpListenerRequest req)
        {
            string parseError;
            var r = Json.ParseObject(ReadBody(req), out parseError);
            if (r == null) return new Reply(400, Json.Obj("error", true, "message", parseError));
            string email = (Json.Text(r, "EmailAddress") ?? "").Trim();
            if (email.Length == 0 || email.Length > 254 || !Email.IsMatch(email))
                return new Reply(200, Json.Obj("error", true, "message", "EmailAddress is missing or not an email address."));
            object codeObj;
            r.TryGetValue("PasswordResetCode", out codeObj);
            long code;
            string codeText = codeObj is string ? (string)codeObj : null;
            bool codeOk = Json.Whole(r, "PasswordResetCode", out code) || (codeText != null && Regex.IsMatch(codeText, @"^\d{2,6}$") && long.TryParse(codeText, out code));
            if (!codeOk || code < 10 || code > 999999)
                return new Reply(200, Json.Obj("error", true, "message", "PasswordResetCode must be a number of 2 to 6 digits."));
            lock (resetGate) resetCodes[email] = code.ToString(CultureInfo.InvariantCulture);
            Console.WriteLine("[password reset] mail to " + email + ": your password reset code is " + code + " (not actually mailed)");
            return new Reply(200, Json.Obj("error", false, "message", "A password reset code has been sent to " + email + "."));
        }
    }
}
