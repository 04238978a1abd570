/*
 * Generic envelope: data carries the typed payload, such as a RetornoQrCode, beside success,
 * message and code.
 */
using Newtonsoft.Json;

namespace PDVNFCe.TEF
{
    public class RetornoSucesso<T>
    {
        /// <summary>
        /// Nullable, so a missing key stays null rather than false.
        /// </summary>
        [JsonProperty("success")]
        public bool? success { get; set; }
        [JsonProperty("message")]
        public string message { get; set; }
        [JsonProperty("code")]
        public string code { get; set; }
        [JsonProperty("data")]
        public T data { get; set; }

    }

}
