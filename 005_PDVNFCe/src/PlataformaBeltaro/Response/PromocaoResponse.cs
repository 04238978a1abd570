/*
 * Promotion metadata and benefit lists nested inside the discount calculation reply.
 * PromocaoResponse names the promotion behind an integration suggestion or an opportunity, and
 * BeneficiosIntegracaoResponse lists the products a promotion benefit covers. Every field is a
 * string bound to its camelCase JSON name.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PDVNFCe.PlataformaBeltaro.Response
{
    /// <summary>
    /// Informações da promoção que originou o desconto
    /// </summary>
    public class PromocaoResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("integracao")]
        public string Integracao { get; set; }

        [JsonProperty("titulo")]
        public string Titulo { get; set; }

        [JsonProperty("descricao")]
        public string Descricao { get; set; }

        [JsonProperty("tipoPromocao")]
        public string TipoPromocao { get; set; }

        [JsonProperty("integracaoPromocaoId")]
        public string IntegracaoPromocaoId { get; set; }

        /// <summary>
        /// Carried as an opaque string; nothing in this code reads or changes it.
        /// </summary>
        [JsonProperty("chaveCancelamento")]
        public string ChaveCancelamento { get; set; }
    }

    /// <summary>
    /// Informações de benefícios da promoção (desconto em identicos Scanntech)
    /// </summary>
    public class BeneficiosIntegracaoResponse
    {
        [JsonProperty("itens")]
        public List<ItemBeneficioResponse> Itens { get; set; }

        /// <summary>
        /// Itens starts empty so a new instance never exposes a null list.
        /// </summary>
        public BeneficiosIntegracaoResponse()
        {
            Itens = new List<ItemBeneficioResponse>();
        }
    }

    /// <summary>
    /// Item de benefício da promoção Scanntech
    /// </summary>
    public class ItemBeneficioResponse
    {
        [JsonProperty("criterio")]
        public string Criterio { get; set; }

        [JsonProperty("nome")]
        public string Nome { get; set; }

        /// <summary>
        /// Named codigoBarras here, whereas the request and result types use the key ean for the
        /// same kind of code.
        /// </summary>
        [JsonProperty("codigoBarras")]
        public string CodigoBarras { get; set; }

        [JsonProperty("sku")]
        public string Sku { get; set; }

        [JsonProperty("grupo")]
        public string Grupo { get; set; }

        [JsonProperty("fabricante")]
        public string Fabricante { get; set; }
    }
}
