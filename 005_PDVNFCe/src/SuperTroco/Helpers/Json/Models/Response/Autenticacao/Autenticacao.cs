/*
 * Root of the authentication response, read from a single "platinum" key.
 */
using System.CodeDom.Compiler;
using Newtonsoft.Json;

namespace PDVNFCe.SuperTroco.Helpers.Json.Models.Response.Autenticacao
{
    public class Autenticacao
    {
        [JsonProperty("platinum")]
        public Platinum Platinum { get; set; }
    }
}
