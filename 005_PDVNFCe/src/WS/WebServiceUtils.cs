using Newtonsoft.Json;
using PDVNFCe.Objetos;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

namespace PDVNFCe.WS
{
    /// <summary>
    /// HTTP calls (REST/JSON, form and SOAP) over HttpWebRequest.
    /// </summary>
    public class WebServiceUtils
    {
        public string Url { get; set; }
        /// <summary>
        /// A null Method is treated as GET, both when building the query and when setting
        /// request.Method.
        /// </summary>
        public string Method { get; set; } = "GET";
        public string ContentType { get; set; } = "application/json";
        public string AcceptType { get; set; }
        public string AuthToken { get; set; }
        public object jsonObject { get; set; }
        public bool DontSerializeJson { get; set; }
        /// <summary>
        /// Milliseconds, used for both Timeout and ReadWriteTimeout.
        /// </summary>
        public int timeOut { get; set; } = 100000;
        public NameValueCollection Params { get; } = new NameValueCollection();
        public WebHeaderCollection Headers { get; } = new WebHeaderCollection();

        public WebServiceUtils(string url, string authToken)
        {
            Url = url;
            AuthToken = authToken;
        }

        public string CallRest(string url)
        {
            return CallWebService(url, true);
        }

        /// <summary>
        /// The old values are removed first, so repeated calls on one instance do not pile up
        /// duplicate headers. An empty value leaves that header out.
        /// </summary>
        public string CallRest(string endpoint, string url, string token)
        {
            Headers.Remove("url");
            Headers.Remove("elegibilityToken");
            if (!string.IsNullOrEmpty(url)) Headers.Add("url", url);
            if (!string.IsNullOrEmpty(token)) Headers.Add("elegibilityToken", token);
            return CallWebService(endpoint, true);
        }

        /// <summary>
        /// With booRetornaErro an HTTP error answer returns its body; otherwise it throws.
        /// </summary>
        public string CallWebService(string url, bool booRetornaErro)
        {
            bool booGet = Method == null || Method.ToUpper() == "GET";
            // Keys and values are URL-encoded. On GET they go into the query string; on other
            // methods they become the body only when jsonObject is null.
            string strParams = string.Join("&", Params.AllKeys.Select(k => HttpUtility.UrlEncode(k) + "=" + HttpUtility.UrlEncode(Params[k])));
            if (booGet && strParams.Length > 0)
                url += (url.Contains("?") ? "&" : "?") + strParams;

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = Method ?? "GET";
            request.Timeout = timeOut;
            request.ReadWriteTimeout = timeOut;
            request.Headers.Add(Headers);
            if (!string.IsNullOrEmpty(AcceptType)) request.Accept = AcceptType;
            if (!string.IsNullOrEmpty(AuthToken))
                request.Headers[HttpRequestHeader.Authorization] = AuthToken.Contains(" ") ? AuthToken : "Bearer " + AuthToken;

            if (!booGet)
            {
                // DontSerializeJson sends ToString() unchanged, which is how a SOAP envelope
                // string goes out as raw XML.
                string strBody = jsonObject == null ? strParams
                    : DontSerializeJson ? jsonObject.ToString() : JsonConvert.SerializeObject(jsonObject);
                byte[] body = Encoding.UTF8.GetBytes(strBody);
                request.ContentType = ContentType;
                // The length is in UTF-8 bytes, not characters, so "ção" counts as 5.
                request.ContentLength = body.Length;
                using (Stream stream = request.GetRequestStream())
                    stream.Write(body, 0, body.Length);
            }

            try
            {
                using (WebResponse response = request.GetResponse())
                    return LeResposta(response);
            }
            catch (WebException ex) when (booRetornaErro && ex.Response != null)
            {
                using (WebResponse response = ex.Response)
                    return LeResposta(response);
            }
        }

        /// <summary>
        /// SOAP 1.1 POST of an envelope; a SOAP fault answer returns its body.
        /// </summary>
        public static string CallWebService(string url, string soapXml, enumPlataformaSO so, long timeout)
        {
            WebServiceUtils ws = new WebServiceUtils(url, string.Empty)
            {
                Method = "POST",
                ContentType = "text/xml;charset=utf-8",
                AcceptType = "text/xml",
                DontSerializeJson = true,
                jsonObject = soapXml,
                timeOut = (int)timeout
            };
            // An empty SOAPAction header is still sent, because SOAP 1.1 over HTTP expects the
            // header to be present.
            ws.Headers.Add("SOAPAction", "");
            return ws.CallWebService(url, true);
        }

        private static string LeResposta(WebResponse response)
        {
            // The body is always decoded as UTF-8, whatever charset the response declares.
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                return reader.ReadToEnd();
        }
    }
}
