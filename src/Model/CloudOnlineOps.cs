using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web.Script.Serialization;

namespace POS.Model
{
    /// <summary>
    /// Wraps JSON calls to a cloud service. Both request methods report every failure the same way,
    /// as a null result.
    /// </summary>
    public class CloudOnlineOps
    {
        /// <summary>
        /// Turns the dictionary into JSON and posts it, waiting on the call. It returns the parsed
        /// body only on HTTP 200, and null for any other status. A JSON object comes back from
        /// JavaScriptSerializer as a Dictionary&lt;string, object&gt;, which getToken and
        /// doesPropertyExist then index by key.
        /// </summary>
        public object CloudHttpPostReq(Dictionary<string, object> jsonObj, string serviceSubAddress, string token, GCloud gc)
        {
            object rtr = null;
            
            try
            {
                StringContent queryString = new StringContent(new JavaScriptSerializer().Serialize(jsonObj), Encoding.UTF8, "application/json");
                
                GetClientAndHandler(out var handler, out var client, gc.BaseAddress, token);

                // The request path is SubOfBaseAddress with serviceSubAddress appended, and a null
                // or empty sub-address adds nothing. For example, "api/" and "login" give
                // "api/login", resolved against BaseAddress.
                HttpResponseMessage response =client.PostAsync(gc.SubOfBaseAddress + (string.IsNullOrEmpty(serviceSubAddress) ? "" : serviceSubAddress), queryString).Result;
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        var content = response.Content.ReadAsStringAsync();
                        content.Wait();
                        var v = new JavaScriptSerializer().DeserializeObject(content.Result);
                        
                        rtr = v;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception gives the same null result as a status other than 200. That
                // includes a network failure or a body that is not valid JSON.
                rtr = null;
            }

            return rtr;
        }
        

        /// <summary>
        /// This is the GET form of the post method, with the same URL rule and the same null on
        /// failure, wrapped in a Task.
        /// </summary>
        public async Task<object> CloudHttpGetReq(string serviceSubAddress, string token, GCloud gc)
        {
            object rtr = null;
            try
            {
                GetClientAndHandler(out var handler, out var client, gc.BaseAddress, token);

                HttpResponseMessage response = await client.GetAsync(gc.SubOfBaseAddress+(string.IsNullOrEmpty(serviceSubAddress) ? "" : serviceSubAddress));
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var content = response.Content.ReadAsStringAsync();
                    content.Wait();
                    
                    var v = new JavaScriptSerializer().DeserializeObject(content.Result);
                    rtr = v;
                    
                }
            }
            catch (Exception ex)      // No Internet
            {
                rtr = null;
            }
            return rtr;
        }
        
        
        
        /// <summary>
        /// The access token is returned only when the response has all four token fields. In every
        /// other case the result is an empty string, so callers must test for "" and not for null.
        /// </summary>
        public string getToken(Dictionary<string, object> jsonObj, string serviceSubAddress, string token, GCloud gc)
        {
            dynamic json = this.CloudHttpPostReq(jsonObj, serviceSubAddress, token, gc);

            if (json != null
                && this.doesPropertyExist(json, "token_type")
                && this.doesPropertyExist(json, "expires_in")
                && this.doesPropertyExist(json, "access_token")
                && this.doesPropertyExist(json, "refresh_token"))
            {
                return json["access_token"];

            }

            return "";
        }

        /// <summary>
        /// The key is probed by indexing into the object. A missing dictionary key throws
        /// KeyNotFoundException, and any other exception, such as from an object that cannot be
        /// indexed, also gives false.
        /// </summary>
        public bool doesPropertyExist(dynamic obj, string name)
        {
            try
            {
                var test = obj[name];
                return true;
            }
            catch (KeyNotFoundException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// A new handler and client are built on each call. With a token, every request sends
        /// "Bearer &lt;token&gt;" as Authorization. Without one, no Authorization header is sent
        /// and the Accept headers are cleared.
        /// </summary>
        private static void GetClientAndHandler(out WebRequestHandler handler, out HttpClient client, string Addr, string token)
        {
            handler = CreateWebRequestHandler();
            client = new HttpClient(handler);

            client.BaseAddress = new Uri(Addr);
            
            if (!String.IsNullOrEmpty(token))
            {
                client.DefaultRequestHeaders.Add("Authorization", string.Format("Bearer {0}", token));

            }
            else
            {
                client.DefaultRequestHeaders.Accept.Clear();
            }
        }

        private static WebRequestHandler CreateWebRequestHandler()
        {
            var handler = new WebRequestHandler();
            return handler;
        }
    }
}
