/*
 * Root of the authentication request, serialized as a single "platinum" key.
 */
using System.CodeDom.Compiler;
using Newtonsoft.Json;

namespace PDVNFCe.SuperTroco.Helpers.Json.Models.Request.Autenticacao
{
    public class Autenticacao
    {
        [JsonProperty("platinum")]
        public Platinum Platinum { get; set; }
    }
}
