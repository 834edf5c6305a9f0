/*
 * Posts one invoice as JSON to the address stored in a PRA record and returns the parsed reply.
 * SubmitInvoice serializes the invoice and builds a new HttpClient whose base is the record's
 * BaseAddress. It then posts to SubOfBaseAddress relative to that base and blocks until the reply
 * arrives. Only a 200 reply yields a value. Any other status has its body logged, any thrown error
 * is logged, and both return null.
 */
using log4net;
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Script.Serialization;

namespace POS.Model {
	public class PRAOnlineInvoiceSubmission {
		private static readonly ILog log = LogManager.GetLogger(typeof(PRAOnlineInvoiceSubmission));

		public object SubmitInvoice(PraInvTml pit, PRA v) {
			object d = null;
			try {
				StringContent content = new StringContent(new JavaScriptSerializer().Serialize(pit), Encoding.UTF8, "application/json");
				GetClientAndHandler(out WebRequestHandler handler, out HttpClient client, v.BaseAddress);
				// A null SubOfBaseAddress becomes an empty relative path, so the post goes to
				// BaseAddress itself.
				HttpResponseMessage response = client.PostAsync(v.SubOfBaseAddress ?? "", content).Result;
				if (response.StatusCode == HttpStatusCode.OK) {
					var result = response.Content.ReadAsStringAsync();
					result.Wait();
					d = new JavaScriptSerializer().DeserializeObject(result.Result);
				} else {
					var resultDetail = response.Content.ReadAsStringAsync();
					resultDetail.Wait();
					log.Error(resultDetail.Result.ToString());
				}
			} catch (Exception e) {
				log.Error(e); d = null;
			}
			return d;
		}

		private static void GetClientAndHandler(out WebRequestHandler handler, out HttpClient client, string Addr) {
			handler = CreateWebRequestHandler();
			client = new HttpClient(handler);
			client.BaseAddress = new Uri(Addr);
			client.DefaultRequestHeaders.Accept.Clear();
		}

		private static WebRequestHandler CreateWebRequestHandler() {
			var handler = new WebRequestHandler();
			return handler;
		}
	}
}
