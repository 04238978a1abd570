/*
 * Root of the pre-sale request, serialized as a single "platinum" key.
 */
using System.CodeDom.Compiler;
using Newtonsoft.Json;

namespace PDVNFCe.SuperTroco.Helpers.Json.Models.Request.PreVenda
{
    public class PreVenda
    {
        [JsonProperty("platinum")]
        public Platinum Platinum { get; set; }
    }
}
