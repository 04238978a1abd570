/*
 * Body for token validation, serialized as a single token field.
 */
using Newtonsoft.Json;
using System;

namespace PDVNFCe.OpenCashBack
{
    public class TokenValidateRequest
    {
        [JsonProperty("token")]
        public String Token { get; set; }
    }
}
