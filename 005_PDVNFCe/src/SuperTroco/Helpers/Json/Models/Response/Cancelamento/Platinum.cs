/*
 * Holds the cancellation response payload found under the "supertroco" key.
 */
using System.CodeDom.Compiler;
using Newtonsoft.Json;

namespace PDVNFCe.SuperTroco.Helpers.Json.Models.Response.Cancelamento
{
    public class Platinum
    {
        [JsonProperty("supertroco")]
        public SuperTroco SuperTroco { get; set; }
    }
}
