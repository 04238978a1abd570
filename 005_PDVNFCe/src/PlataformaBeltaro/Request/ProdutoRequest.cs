/*
 * One product line sent in the discount calculation request, serialized under the camelCase JSON
 * names given.
 */
using Newtonsoft.Json;

namespace PDVNFCe.PlataformaBeltaro.Request
{
    /// <summary>
    /// Informações de um produto para cálculo de desconto
    /// </summary>
    public class ProdutoRequest
    {
        [JsonProperty("ean")]
        public string Ean { get; set; }

        /// <summary>
        /// PromocaoService throws ArgumentException for zero or negative quantities before any HTTP
        /// call.
        /// </summary>
        [JsonProperty("quantidade")]
        public int Quantidade { get; set; }

        /// <summary>
        /// Must be greater than zero, and Ean must be non-empty, or PromocaoService rejects the
        /// whole request.
        /// </summary>
        [JsonProperty("valorUnitarioBruto")]
        public decimal ValorUnitarioBruto { get; set; }

        [JsonProperty("percentualErp")]
        public decimal PercentualErp { get; set; }

        [JsonProperty("grupo")]
        public string Grupo { get; set; }

        [JsonProperty("fabricante")]
        public string Fabricante { get; set; }
    }
}
