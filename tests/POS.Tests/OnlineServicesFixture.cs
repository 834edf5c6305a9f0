/*
 * Starts a local test server process for one test class and tears it down afterwards. The
 * constructor writes a credentials file and a product list into a private temp folder. It then
 * starts the server under mono with a free port and both file paths, and waits until the server
 * answers HTTP. VmsCertificateName creates a client certificate on demand and caches it under a
 * lock. Dispose undoes both: it stops the process, removes the certificate from the store and its
 * trust file, and deletes the temp folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Threading;

namespace POS.Tests
{
    /// <summary>
    /// Runs stubs/OnlineServices (the replacement FBR/PRA/VMS/cloud server) on a free 127.0.0.1
    /// port with its own credentials and a 12-product catalogue, for the tests of one class; and,
    /// on first request, puts a self-signed client certificate for the VMS client in the user's
    /// store (CurrentUser\My, made with openssl), trusted so that a validOnly search finds it.
    /// Everything is removed again in Dispose.
    /// </summary>
    public sealed class OnlineServicesFixture : IDisposable
    {
        /// <summary>
        /// These values go into the credentials file the server reads, so logins built from them
        /// succeed; changing one changes both sides together.
        /// </summary>
        public const string ClientId = "7", PosKey = "pos-key-test", User = "cloud.test@example.com", Password = "cloud-pass-test";
        /// <summary>
        /// Ids 1 to Products are written to the catalogue, and the cloud sync test expects exactly
        /// these ids back, in order.
        /// </summary>
        public const int Products = 12;

        /// <summary>
        /// A fresh GUID per fixture keeps separate runs from sharing files; Dispose deletes the
        /// whole folder.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "pos-online-" + Guid.NewGuid().ToString("N"));
        private readonly Process server;
        /// <summary>
        /// Guards creation of the single shared certificate when tests call VmsCertificateName
        /// concurrently.
        /// </summary>
        private readonly object certGate = new object();
        /// <summary>
        /// Set only after the certificate is in the store; Dispose removes it from the store only
        /// when non-null.
        /// </summary>
        private X509Certificate2 certificate;
        /// <summary>
        /// Path of the copied root file under Mono, null otherwise; Dispose deletes it when set.
        /// </summary>
        private string trustFile;

        /// <summary>"http://127.0.0.1:PORT/" of the running server.</summary>
        public string Base { get; }

        public OnlineServicesFixture()
        {
            Directory.CreateDirectory(dir);
            string credentials = Path.Combine(dir, "credentials.json"), products = Path.Combine(dir, "products.json");
            File.WriteAllText(credentials, "{\"client_id\":\"" + ClientId + "\",\"client_secret\":\"" + PosKey + "\",\"username\":\"" + User + "\",\"password\":\"" + Password + "\"}");
            File.WriteAllText(products, "[" + string.Join(",", Enumerable.Range(1, Products).Select(i =>
                "{\"id\":" + i + ",\"name\":\"Product " + i + "\",\"sku\":\"SKU-" + i + "\",\"brand\":null,\"unit\":null,\"category\":null,\"sub_category\":null," +
                "\"created_at\":\"2024-01-02 09:00:00\",\"updated_at\":\"2024-03-01 16:00:30\"}")) + "]");
            // Climbs five folders from the test assembly's folder to reach the server's Debug
            // build, so the test output layout must keep that depth.
            string exe = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(OnlineServicesFixture).Assembly.Location),
                "..", "..", "..", "..", "..", "stubs", "OnlineServices", "bin", "Debug", "net48", "OnlineServices.exe"));
            if (!File.Exists(exe)) throw new FileNotFoundException("build the solution first", exe);

            // A port found free may be taken before the server binds it: then try another.
            for (int attempt = 0; attempt < 3 && server == null; attempt++)
            {
                int port = FreePort();
                // The server takes the port, the catalogue path and the credentials path as its
                // three arguments, in that order.
                var p = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + port + " \"" + products + "\" \"" + credentials + "\"")
                { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
                // Both streams are redirected and read asynchronously into empty handlers, so the
                // child never blocks on a full pipe; the text is discarded.
                p.OutputDataReceived += (s, e) => { };
                p.ErrorDataReceived += (s, e) => { };
                p.BeginOutputReadLine();
                p.BeginErrorReadLine();
                // A process that never answers or has exited is killed, and the loop tries a new
                // port, up to three attempts in all.
                if (Answers(port, p)) { server = p; Base = "http://127.0.0.1:" + port + "/"; }
                else Stop(p);
            }
            if (server == null) throw new InvalidOperationException("OnlineServices did not start");
        }

        /// <summary>A 127.0.0.1 port nothing listens on (a server that is down).</summary>
        public static int FreePort()
        {
            // Binding to port 0 lets the system pick an unused port; stopping the listener frees
            // it again, so the number stays free only until something else takes it.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        private static bool Answers(int port, Process p)
        {
            // Any HTTP reply, whatever its status, counts as up; connection errors and two-second
            // timeouts are swallowed and retried every 100 ms until 30 seconds pass or the process
            // exits.
            using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(2) })
                for (var end = DateTime.UtcNow.AddSeconds(30); DateTime.UtcNow < end && !p.HasExited; Thread.Sleep(100))
                    try { client.GetAsync("http://127.0.0.1:" + port + "/").Result.Dispose(); return true; }
                    catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Subject name (CN) of a client certificate present and valid in CurrentUser\My. Under Mono
        /// the self-signed root is made trusted by its file in Mono's user trust folder.
        /// </summary>
        public string VmsCertificateName()
        {
            lock (certGate)
            {
                // Later calls reuse the cached certificate and return its CN, so every test in the
                // class sees the same name.
                if (certificate != null) return certificate.GetNameInfo(X509NameType.SimpleName, false);
                // A random suffix keeps the CN distinct from certificates left in the same store
                // by other runs.
                string name = "pos-vms-test-" + Guid.NewGuid().ToString("N").Substring(0, 8);
                string key = Path.Combine(dir, "vms.key"), pem = Path.Combine(dir, "vms.pem"), pfx = Path.Combine(dir, "vms.pfx");
                // Makes an unencrypted RSA key and a self-signed certificate valid for two days
                // with that CN.
                OpenSsl("req -x509 -newkey rsa:2048 -nodes -days 2 -subj /CN=" + name + " -keyout \"" + key + "\" -out \"" + pem + "\"");
                // Mono reads only the older PKCS#12 encryption.
                OpenSsl("pkcs12 -export -in \"" + pem + "\" -inkey \"" + key + "\" -out \"" + pfx + "\" -passout pass:pw -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1");
                // Mono.Runtime resolves only when running on Mono, so the trust folder is written
                // only there.
                if (Type.GetType("Mono.Runtime") != null)
                {
                    string trust = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "new-certs", "Trust");
                    Directory.CreateDirectory(trust);
                    // The file is named by the certificate's OpenSSL subject hash plus ".0", which
                    // openssl prints on stdout; this is the hashed-name convention of such trust
                    // folders.
                    trustFile = Path.Combine(trust, OpenSsl("x509 -subject_hash -noout -in \"" + pem + "\"").Trim() + ".0");
                    File.Copy(pem, trustFile, true);
                }
                // Loads key and certificate from the PKCS#12 file, using the password given at
                // export.
                var cert = new X509Certificate2(pfx, "pw");
                using (var store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
                {
                    store.Open(OpenFlags.ReadWrite);
                    store.Add(cert);
                }
                // Cached only after the store add succeeds.
                certificate = cert;
                return name;
            }
        }

        private static string OpenSsl(string args)
        {
            using (var p = Process.Start(new ProcessStartInfo("openssl", args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true }))
            {
                // Stderr is read in the background while stdout is read to the end, so neither
                // full pipe can stall openssl.
                var err = p.StandardError.ReadToEndAsync();
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                // A nonzero exit throws with openssl's error text; otherwise stdout is returned.
                if (p.ExitCode != 0) throw new InvalidOperationException("openssl " + args + ": " + err.Result);
                return output;
            }
        }

        private static void Stop(Process p)
        {
            // Kill can throw if the process exits between the check and the call; that is ignored,
            // and the wait is capped at five seconds.
            try { if (!p.HasExited) { p.Kill(); p.WaitForExit(5000); } } catch (Exception) { }
            p.Dispose();
        }

        public void Dispose()
        {
            if (server != null) Stop(server);
            if (certificate != null)
                using (var store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
                {
                    store.Open(OpenFlags.ReadWrite);
                    store.Remove(certificate);
                }
            if (trustFile != null) File.Delete(trustFile);
            // An IOException, such as a file still held open, leaves the folder behind rather than
            // failing the run.
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }
    }
}
