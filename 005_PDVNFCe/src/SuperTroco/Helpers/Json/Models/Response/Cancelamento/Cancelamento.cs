/*
 * Root of the cancellation response, read from a single "platinum" key.
 */
using System.CodeDom.Compiler;
using Newtonsoft.Json;

namespace PDVNFCe.SuperTroco.Helpers.Json.Models.Response.Cancelamento
{
    public class Cancelamento
    {
        [JsonProperty("platinum")]
        public Platinum Platinum { get; set; }
    }
}
