// Replacement for the outside FBR, PRA, VMS, cloud (OAuth token + product catalogue) and
// password-reset services that the POS program calls, for running and testing it here.
// It is not those services: it answers the same requests with the same reply shapes, doing the
// work itself (checks, counters, tokens, paging) and keeping its state in memory.
//
// Usage: OnlineServices.exe <port> [products.json] [credentials.json]
// Listens on http://127.0.0.1:<port>/ only. Paths default to the files beside the exe.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;

namespace OnlineServices
{
    static class Program
    {
        static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || args.Length > 3 || !int.TryParse(args[0], NumberStyles.None, CultureInfo.InvariantCulture, out port) || port < 1 || port > 65535)
            {
                Console.Error.WriteLine("usage: OnlineServices.exe <port 1-65535> [products.json] [credentials.json]");
                return 2;
            }
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            string productsPath = args.Length > 1 ? args[1] : Path.Combine(dir, "products.json");
            string credentialsPath = args.Length > 2 ? args[2] : Path.Combine(dir, "credentials.json");

            Config config;
            Catalogue catalogue;
            try
            {
                config = Config.Load(credentialsPath);
                catalogue = new Catalogue(productsPath);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("startup failed: " + ex.Message);
                return 1;
            }

            var services = new Services(port, config, catalogue);
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port.ToString(CultureInfo.InvariantCulture) + "/");
            try { listener.Start(); }
            catch (Exception ex)
            {
                Console.Error.WriteLine("cannot listen on 127.0.0.1:" + port + ": " + ex.Message);
                return 1;
            }
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; listener.Stop(); };

            string b = "http://127.0.0.1:" + port;
            Console.WriteLine("Online services replacement listening on " + b + "/");
            Console.WriteLine("  POST " + b + "/fbr/invoice               FBR invoice (FbrInvTml)");
            Console.WriteLine("  POST " + b + "/pra/invoice               PRA invoice (PraInvTml)");
            Console.WriteLine("  POST " + b + "/vms/invoice               VMS invoice (VMSOrderModel)");
            Console.WriteLine("  GET  " + b + "/vms/verify?IN=...         VMS verification page");
            Console.WriteLine("  POST " + b + "/<any>/oauth/token         cloud token");
            Console.WriteLine("  GET  " + b + "/<any>/connector/api/product?page=N   cloud products (Bearer)");
            Console.WriteLine("  POST " + b + "/pos/passwordreset.php     password reset mail");
            Console.WriteLine("Products: " + catalogue.Path + " (" + catalogue.Products.Length + "), credentials: " + Path.GetFullPath(credentialsPath));

            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { break; }
                ThreadPool.QueueUserWorkItem(_ => services.Handle(ctx));
            }
            return 0;
        }
    }

    /// <summary>Cloud client and user credentials.</summary>
    sealed class Config
    {
        public string ClientId, ClientSecret, Username, Password;
        public const int TokenLifetimeSeconds = 3600;

        public static Config Load(string path)
        {
            var o = new JavaScriptSerializer().DeserializeObject(File.ReadAllText(path)) as Dictionary<string, object>;
            if (o == null) throw new InvalidDataException(path + ": expected a JSON object");
            var c = new Config
            {
                ClientId = Json.Text(o, "client_id"),
                ClientSecret = Json.Text(o, "client_secret"),
                Username = Json.Text(o, "username"),
                Password = Json.Text(o, "password"),
            };
            foreach (var kv in new[] { ("client_id", c.ClientId), ("client_secret", c.ClientSecret), ("username", c.Username), ("password", c.Password) })
                if (string.IsNullOrEmpty(kv.Item2)) throw new InvalidDataException(path + ": \"" + kv.Item1 + "\" is missing or empty");
            return c;
        }
    }

    /// <summary>
    /// The products served to the cloud sync, read at start from a JSON file (an array, or an
    /// object with a "data" array).
    /// </summary>
    sealed class Catalogue
    {
        public readonly string Path;
        public readonly object[] Products;

        public Catalogue(string path)
        {
            Path = System.IO.Path.GetFullPath(path);
            object root = new JavaScriptSerializer { MaxJsonLength = int.MaxValue }.DeserializeObject(File.ReadAllText(Path));
            object data = null;
            Products = root as object[] ?? ((root as Dictionary<string, object>)?.TryGetValue("data", out data) == true ? data as object[] : null);
            if (Products == null) throw new InvalidDataException(Path + ": expected an array of products or {\"data\": [...]}");
        }
    }

    /// <summary>Small helpers over JavaScriptSerializer's Dictionary/object[] trees.</summary>
    static class Json
    {
        public static string Text(Dictionary<string, object> o, string key)
        {
            object v;
            if (o == null || !o.TryGetValue(key, out v) || v == null) return null;
            if (v is string) return (string)v;
            if (v is int || v is long || v is decimal || v is double) return Convert.ToString(v, CultureInfo.InvariantCulture);
            return null;
        }

        /// <summary>True only for a JSON number (not a string) that is finite.</summary>
        public static bool Number(Dictionary<string, object> o, string key, out double value)
        {
            value = 0;
            object v;
            if (o == null || !o.TryGetValue(key, out v) || v == null) return false;
            if (!(v is int || v is long || v is decimal || v is double || v is float)) return false;
            value = Convert.ToDouble(v, CultureInfo.InvariantCulture);
            return !double.IsNaN(value) && !double.IsInfinity(value);
        }

        public static bool Whole(Dictionary<string, object> o, string key, out long value)
        {
            double d;
            value = 0;
            if (!Number(o, key, out d) || d != Math.Floor(d) || Math.Abs(d) > 9e15) return false;
            value = (long)d;
            return true;
        }

        public static string Serialize(object o)
        {
            return new JavaScriptSerializer { MaxJsonLength = int.MaxValue }.Serialize(o);
        }

        /// <summary>Parses a body that must be one JSON object; null with a reason otherwise.</summary>
        public static Dictionary<string, object> ParseObject(string text, out string error)
        {
            error = null;
            if (string.IsNullOrWhiteSpace(text)) { error = "empty body, a JSON object is expected"; return null; }
            try
            {
                var o = new JavaScriptSerializer().DeserializeObject(text) as Dictionary<string, object>;
                if (o == null) error = "the body must be a JSON object";
                return o;
            }
            catch (Exception ex)
            {
                error = "malformed JSON: " + ex.Message;
                return null;
            }
        }

        public static Dictionary<string, object> Obj(params object[] kv)
        {
            var d = new Dictionary<string, object>();
            for (int i = 0; i + 1 < kv.Length; i += 2) d[(string)kv[i]] = kv[i + 1];
            return d;
        }
    }

    /// <summary>One HTTP reply: status, JSON body and extra headers.</summary>
    sealed class Reply
    {
        public int Status;
        public object Body;
        public Dictionary<string, string> Headers = new Dictionary<string, string>();
        public Reply(int status, object body) { Status = status; Body = body; }
        public Reply With(string header, string value) { Headers[header] = value; return this; }

        public void Send(HttpListenerResponse r)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(Json.Serialize(Body));
            r.StatusCode = Status;
            r.ContentType = "application/json; charset=utf-8";
            foreach (var h in Headers) r.AddHeader(h.Key, h.Value);
            r.ContentLength64 = bytes.Length;
            r.OutputStream.Write(bytes, 0, bytes.Length);
            r.OutputStream.Close();
        }
    }
}
