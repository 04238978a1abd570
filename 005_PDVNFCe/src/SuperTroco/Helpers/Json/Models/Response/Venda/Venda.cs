/*
 * Root of the sale response, read from a single "platinum" key.
 */
using System.CodeDom.Compiler;
using Newtonsoft.Json;

namespace PDVNFCe.SuperTroco.Helpers.Json.Models.Response.Venda
{
    public class Venda
    {
        [JsonProperty("platinum")]
        public Platinum Platinum { get; set; }
    }
}
