/*
 * Posts a VMSOrderModel as JSON to the endpoint described by a VMS record, authenticating with a
 * client certificate from the current user's personal store. SubmitInvoice builds the client
 * through GetClientAndHandler, which calls CreateWebRequestHandler, which calls
 * GetClientCertificate. It then blocks on the asynchronous calls and returns the parsed reply, or
 * null.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Web.Script.Serialization;

namespace POS.Model
{
    public class VMSOnlineInvoiceSubmission
    {
        public object SubmitInvoice(VMSOrderModel vom, VMS v)
        {
            object ret = null;
            try {
                // The model is serialized with JavaScriptSerializer and sent as a UTF-8 JSON body.
                var serializedItem = new JavaScriptSerializer().Serialize(vom);
                var content = new StringContent(serializedItem, Encoding.UTF8, "application/json");
                HttpClient client;
                WebRequestHandler handler;
                GetClientAndHandler(out handler, out client, v.InstalledCertificateName, v.BaseAddress);
                // The path resolves relative to BaseAddress, and a null path posts to the base
                // itself. Calling .Result blocks the calling thread until the response arrives.
                var res = client.PostAsync(v.SubOfBaseAddress ?? "", content).Result;

                // Only 200 OK is read; any other status leaves ret null.
                if (res.StatusCode == HttpStatusCode.OK)
                {
                    var myContent = res.Content.ReadAsStringAsync();
                    myContent.Wait();
                    // The reply becomes a loose object graph rather than a typed model.
                    ret = new JavaScriptSerializer().DeserializeObject(myContent.Result);
                }
            } catch (Exception) {
                // Any exception yields null, such as a bad BaseAddress, a network failure or no
                // matching certificate. So callers see the same result as for a non-OK reply.
                ret = null;
            }
            return ret;
        }

        static void GetClientAndHandler(out WebRequestHandler handler,
                                        out HttpClient client, string IC, string Addr)
        {
            handler = CreateWebRequestHandler(IC);
            client = new HttpClient(handler);
            client.BaseAddress = new Uri(Addr);
            client.DefaultRequestHeaders.Accept.Clear();
        }

        static WebRequestHandler CreateWebRequestHandler(string IC)
        {
            var handler = new WebRequestHandler();
            X509Certificate2 certificate = GetClientCertificate(IC);

            // With the Manual option the handler sends the certificate added below instead of
            // choosing one itself.
            handler.ClientCertificateOptions = ClientCertificateOption.Manual;
            handler.ClientCertificates.Add(certificate);
            return handler;
        }

        static X509Certificate2 GetClientCertificate(string IC)
        {
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.OpenExistingOnly);
            // Searches the personal store by subject name, keeps only valid certificates and takes
            // the first. When none match, the indexer throws, and SubmitInvoice turns that into
            // null.
            return store.Certificates.Find(X509FindType.FindBySubjectName, IC, true)[0];
        }
    }
}
