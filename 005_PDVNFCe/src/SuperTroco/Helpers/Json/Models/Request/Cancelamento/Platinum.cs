/*
 * Places the cancellation payload under "supertroco" inside the "platinum" object.
 */
using System.CodeDom.Compiler;
using Newtonsoft.Json;

namespace PDVNFCe.SuperTroco.Helpers.Json.Models.Request.Cancelamento
{
    public class Platinum
    {
        [JsonProperty("supertroco")]
        public SuperTroco SuperTroco { get; set; }
    }

}
