/*
 * Sends one invoice to a remote service. SubmitInvoice serializes the FbrInvTml to JSON and builds
 * a new HttpClient from the FBR record's BaseAddress. It posts the JSON to SubOfBaseAddress and,
 * on HTTP 200, turns the reply back into generic objects. Each step blocks on its task rather than
 * awaiting it. A non-200 reply returns null, and so does any exception, which is logged first, so
 * callers cannot tell the two apart.
 */
using log4net;
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web.Script.Serialization;

namespace POS.Model
{
    public class FBROnlineInvoiceSubmission
    {
        private static ILog log = LogManager.GetLogger(typeof(FBROnlineInvoiceSubmission));
        public object SubmitInvoice(FbrInvTml fit, FBR v)
        {
            Object obj = null;

            try
            {
                var js = new JavaScriptSerializer();

                var jsonLines = js.Serialize(fit);

                var httpContent = new StringContent(jsonLines, Encoding.UTF8, "application/json");

                HttpClient client = null;
                WebRequestHandler handler = null;
                GetClientAndHandler(out handler, out client, v.BaseAddress);

                // A null SubOfBaseAddress becomes an empty relative path, so the post goes to
                // BaseAddress itself.
                HttpResponseMessage result = client.PostAsync(v.SubOfBaseAddress ?? "", httpContent).Result;
                if (result.StatusCode == HttpStatusCode.OK)
                {
                    Task<string> stringAPIResponse = result.Content.ReadAsStringAsync();
                    stringAPIResponse.Wait();

                    // With no target type given, DeserializeObject returns dictionaries for JSON
                    // objects and object arrays for JSON arrays.
                    obj = js.DeserializeObject(stringAPIResponse.Result);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                obj = null;
            }
            return obj;
        }
        private static void GetClientAndHandler(out WebRequestHandler handler, out HttpClient client, string Addr)
        {
            handler = CreateWebRequestHandler();
            client = new HttpClient(handler);
            client.BaseAddress = new Uri(Addr);
            // Clearing leaves no Accept header on the request; the body's content type comes from
            // the StringContent instead.
            client.DefaultRequestHeaders.Accept.Clear();
        }

        private static WebRequestHandler CreateWebRequestHandler()
        {
            return new WebRequestHandler();
        }
    }
}
