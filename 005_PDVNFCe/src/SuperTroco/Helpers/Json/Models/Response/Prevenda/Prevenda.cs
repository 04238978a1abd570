/*
 * Root of the pre-sale response, read from a single "platinum" key.
 */
using System.CodeDom.Compiler;
using Newtonsoft.Json;

namespace PDVNFCe.SuperTroco.Helpers.Json.Models.Response.Prevenda
{
    public class Prevenda
    {
        [JsonProperty("platinum")]
        public Platinum Platinum { get; set; }
    }

}
