/*
 * Request body for the discount calculation call. The constructor creates every list and an
 * IntegracoesRequest whose Habilitadas starts with SCANNTECH, so a new instance serializes with
 * empty arrays instead of nulls.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PDVNFCe.PlataformaBeltaro.Request
{
    /// <summary>
    /// Requisição para cálculo de descontos/promoções
    /// </summary>
    public class CalcularDescontosRequest
    {
        [JsonProperty("transacaoErp")]
        public string TransacaoErp { get; set; }

        [JsonProperty("integracoes")]
        public IntegracoesRequest Integracoes { get; set; }

        [JsonProperty("produtos")]
        public List<ProdutoRequest> Produtos { get; set; }

        [JsonProperty("bins")]
        public List<string> Bins { get; set; }

        /// <summary>
        /// Callers can Add products and bins directly, but PromocaoService still rejects a request
        /// whose Produtos list is empty.
        /// </summary>
        public CalcularDescontosRequest()
        {
            Produtos = new List<ProdutoRequest>();
            Integracoes = new IntegracoesRequest();
            Bins = new List<string>();
        }
    }
}
