/*
 * Middle layer of the authentication request: places the SuperTroco payload under the "supertroco"
 * key, giving platinum.supertroco nesting.
 */
using System.CodeDom.Compiler;
using Newtonsoft.Json;
using SuperTroco = PDVNFCe.SuperTroco.Helpers.Json.Models.Request.Autenticacao.SuperTroco;

namespace PDVNFCe.SuperTroco.Helpers.Json.Models.Request.Autenticacao
{
    public class Platinum
    {
        [JsonProperty("supertroco")]
        public SuperTroco SuperTroco { get; set; }
    }
}
