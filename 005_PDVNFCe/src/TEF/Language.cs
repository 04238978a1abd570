/*
 * Tag and description pair used as the items of the error response's languages list.
 */
using Newtonsoft.Json;

namespace PDVNFCe.TEF
{
    public class Language
    {
        [JsonProperty("tag")]
        public string tag { get; set; }
        [JsonProperty("description")]
        public string description { get; set; }
    }
}
