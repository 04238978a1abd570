/*
 * Root of the sale request, serialized as a single "platinum" key.
 */
using System.CodeDom.Compiler;
using Newtonsoft.Json;

namespace PDVNFCe.SuperTroco.Helpers.Json.Models.Request.Venda
{
    public class Venda
    {
        [JsonProperty("platinum")]
        public Platinum Platinum { get; set; }
    }
}
