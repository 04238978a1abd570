/*
 * Places the pre-sale payload under "supertroco" inside "platinum".
 */
using System.CodeDom.Compiler;
using Newtonsoft.Json;

namespace PDVNFCe.SuperTroco.Helpers.Json.Models.Request.PreVenda
{
    public class Platinum
    {
        [JsonProperty("supertroco")]
        public SuperTroco SuperTroco { get; set; }
    }

}
