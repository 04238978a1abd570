/*
 * Root of the cancellation request, serialized as a single "platinum" key.
 */
using System.CodeDom.Compiler;
using Newtonsoft.Json;

namespace PDVNFCe.SuperTroco.Helpers.Json.Models.Request.Cancelamento
{
    public class Cancelamento
    {
        [JsonProperty("platinum")]
        public Platinum Platinum { get; set; }
    }
}
