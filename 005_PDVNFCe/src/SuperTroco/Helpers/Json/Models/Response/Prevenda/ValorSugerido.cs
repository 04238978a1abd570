/*
 * Holds one value and its paired prize, read from "valorlista" and "premiolista" inside
 * listavalorsugerido.
 */
using System.CodeDom.Compiler;
using Newtonsoft.Json;

namespace PDVNFCe.SuperTroco.Helpers.Json.Models.Response.Prevenda
{
    public class ValorSugerido
    {
        [JsonProperty("valorlista")]
        public string Valor { get; set; }

        [JsonProperty("premiolista")]
        public string Premio { get; set; }

    }
}
