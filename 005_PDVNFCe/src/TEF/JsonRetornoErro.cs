/*
 * Error response shape: an error object holding a list of Language entries, each with a tag and a
 * description.
 */
using Newtonsoft.Json;

namespace PDVNFCe.TEF
{
    public class JsonRetornoErro
    {
        [JsonProperty("error")]
        public Error error { get; set; }
    }

    public class Error
    {
        [JsonProperty("languages")]
        public System.Collections.Generic.List<Language> languages { get; set; }
    }
}
