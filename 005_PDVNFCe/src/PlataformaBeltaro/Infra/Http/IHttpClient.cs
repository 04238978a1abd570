using System.Collections.Generic;

namespace PDVNFCe.PlataformaBeltaro.Infra.Http
{
    /// <summary>
    /// Transport-neutral request description; TimeoutSeconds is left to the sender to interpret.
    /// </summary>
    public class HttpRequest
    {
        public string Method { get; set; }            // "GET","POST",...
        public string Url { get; set; }
        public IDictionary<string, string> Headers { get; set; }
        public byte[] Body { get; set; }
        public string ContentType { get; set; }
        public int TimeoutSeconds { get; set; }
    }

    public class HttpResponse
    {
        public int StatusCode { get; set; }
        public string ReasonPhrase { get; set; }
        public IDictionary<string, string> Headers { get; set; }
        public byte[] BodyRaw { get; set; }
        /// <summary>
        /// Holds text only after gzip or deflate decoding has already been applied to BodyRaw.
        /// </summary>
        public string BodyText { get; set; }          // texto apos descompressao quando aplicavel
        public bool IsSuccessful
        {
            // Only 2xx counts as success, so 3xx redirects are reported as failures.
            get { return StatusCode >= 200 && StatusCode < 300; }
        }
    }
}
