/*
 * Types for the discount calculation reply and the active integrations reply, bound by the
 * Newtonsoft JSON names on each property. A CalcularDescontosResponse holds a list of per-product
 * results. Each result carries an ERP suggestion, a list of integration suggestions and a list of
 * opportunities. Opportunities nest conditions, condition items with product lists, and payment
 * forms with their own bin lists. Constructors create every list, so a newly built instance never
 * has a null list, while single nested objects are left null. ObterIntegracoesResponse is itself a
 * List of IntegracaoResponse, so the integrations reply maps to a top-level JSON array rather than
 * an object.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PDVNFCe.PlataformaBeltaro.Response
{
    /// <summary>
    /// Resposta da API de cálculo de descontos/promoções
    /// </summary>
    public class CalcularDescontosResponse
    {
        [JsonProperty("transacaoErp")]
        public string TransacaoErp { get; set; }

        /// <summary>
        /// Each entry carries Ean, Grupo, Fabricante, Quantidade and ValorUnitarioBruto, the same
        /// fields a ProdutoRequest sends, so a caller can match results to request lines by them
        /// rather than by position.
        /// </summary>
        [JsonProperty("resultados")]
        public List<ResultadoProdutoResponse> Resultados { get; set; }

        public CalcularDescontosResponse()
        {
            Resultados = new List<ResultadoProdutoResponse>();
        }
    }

    /// <summary>
    /// Resultado de desconto/promoção para um produto específico
    /// </summary>
    public class ResultadoProdutoResponse
    {
        [JsonProperty("ean")]
        public string Ean { get; set; }

        [JsonProperty("fabricante")]
        public string Fabricante { get; set; }

        [JsonProperty("grupo")]
        public string Grupo { get; set; }

        [JsonProperty("quantidade")]
        public int Quantidade { get; set; }

        [JsonProperty("valorUnitarioBruto")]
        public decimal ValorUnitarioBruto { get; set; }

        /// <summary>
        /// Not created by the constructor, so it stays null unless the reply fills it; check before
        /// reading its values.
        /// </summary>
        [JsonProperty("sugeridoErp")]
        public SugeridoErpResponse SugeridoErp { get; set; }

        [JsonProperty("sugeridoIntegracoes")]
        public List<SugeridoIntegracaoResponse> SugeridoIntegracoes { get; set; }

        [JsonProperty("oportunidades")]
        public List<OportunidadeResponse> Oportunidades { get; set; }

        /// <summary>
        /// Only the two lists are created here; SugeridoErp is left null.
        /// </summary>
        public ResultadoProdutoResponse()
        {
            SugeridoIntegracoes = new List<SugeridoIntegracaoResponse>();
            Oportunidades = new List<OportunidadeResponse>();
        }
    }

    /// <summary>
    /// Sugestão do ERP (mantém preço atual com possível desconto adicional)
    /// </summary>
    public class SugeridoErpResponse
    {
        /// <summary>
        /// Nullable so that a missing percentage differs from an explicit zero.
        /// </summary>
        [JsonProperty("percentualDesconto")]
        public decimal? PercentualDesconto { get; set; }

        /// <summary>
        /// The two amount fields are non-nullable, so they read as 0 rather than null when the
        /// reply leaves them out.
        /// </summary>
        [JsonProperty("valorUnitarioLiq")]
        public decimal ValorUnitarioLiq { get; set; }

        [JsonProperty("valorTotal")]
        public decimal ValorTotal { get; set; }
    }

    /// <summary>
    /// Sugestão de desconto da integração (Descontos Scanntech)
    /// </summary>
    public class SugeridoIntegracaoResponse
    {
        /// <summary>
        /// PrecoFixo, DescontoFixo, PagarQuantidade and PercentualDesconto are each nullable, so a
        /// caller can see which discount kinds the reply filled in; no code here picks among them
        /// or requires exactly one.
        /// </summary>
        [JsonProperty("precoFixo")]
        public decimal? PrecoFixo { get; set; }

        [JsonProperty("descontoFixo")]
        public decimal? DescontoFixo { get; set; }

        [JsonProperty("pagarQuantidade")]
        public int? PagarQuantidade { get; set; }

        [JsonProperty("percentualDesconto")]
        public decimal? PercentualDesconto { get; set; }

        /// <summary>
        /// Unlike the nullable discount fields, the resulting unit and total amounts always have a
        /// value, defaulting to 0.
        /// </summary>
        [JsonProperty("valorUnitarioLiq")]
        public decimal ValorUnitarioLiq { get; set; }

        [JsonProperty("valorTotal")]
        public decimal ValorTotal { get; set; }

        /// <summary>
        /// Promocao and Beneficios are not created by this class, so either may be null.
        /// </summary>
        [JsonProperty("promocao")]
        public PromocaoResponse Promocao { get; set; }

        [JsonProperty("beneficios")]
        public BeneficiosIntegracaoResponse Beneficios { get; set; }
    }

    /// <summary>
    /// Oportunidade de desconto (Coupon From Heaven)
    /// </summary>
    public class OportunidadeResponse
    {
        /// <summary>
        /// Carries the same amount and discount fields as SugeridoIntegracaoResponse, with
        /// Condicoes in place of Beneficios.
        /// </summary>
        [JsonProperty("valorUnitarioLiq")]
        public decimal ValorUnitarioLiq { get; set; }

        [JsonProperty("valorTotal")]
        public decimal ValorTotal { get; set; }

        [JsonProperty("precoFixo")]
        public decimal? PrecoFixo { get; set; }

        [JsonProperty("descontoFixo")]
        public decimal? DescontoFixo { get; set; }

        [JsonProperty("pagarQuantidade")]
        public int? PagarQuantidade { get; set; }

        [JsonProperty("percentualDesconto")]
        public decimal? PercentualDesconto { get; set; }

        [JsonProperty("promocao")]
        public PromocaoResponse Promocao { get; set; }

        /// <summary>
        /// Null unless set, while the lists inside a CondicoesResponse start empty once it exists.
        /// </summary>
        [JsonProperty("condicoes")]
        public CondicoesResponse Condicoes { get; set; }
    }

    /// <summary>
    /// Condições da oportunidade CFH
    /// </summary>
    public class CondicoesResponse
    {
        [JsonProperty("descricao")]
        public string Descricao { get; set; }

        /// <summary>
        /// Itens and Beneficios share ItemCondicaoResponse, so each entry in either list is one
        /// quantity paired with a list of products.
        /// </summary>
        [JsonProperty("itens")]
        public List<ItemCondicaoResponse> Itens { get; set; }

        [JsonProperty("beneficios")]
        public List<ItemCondicaoResponse> Beneficios { get; set; }

        /// <summary>
        /// Each payment form keeps its own Bins list, separate from the Bins sent in
        /// CalcularDescontosRequest.
        /// </summary>
        [JsonProperty("formaPagamento")]
        public List<FormaPagamentoResponse> FormaPagamento { get; set; }

        public CondicoesResponse()
        {
            Itens = new List<ItemCondicaoResponse>();
            Beneficios = new List<ItemCondicaoResponse>();
            FormaPagamento = new List<FormaPagamentoResponse>();
        }
    }

    /// <summary>
    /// Item de condição (quantidade e lista de produtos)
    /// </summary>
    public class ItemCondicaoResponse
    {
        /// <summary>
        /// One quantity per item, stored beside the item's Produtos list rather than on each
        /// product.
        /// </summary>
        [JsonProperty("quantidade")]
        public int Quantidade { get; set; }

        [JsonProperty("produtos")]
        public List<ProdutoCondicaoResponse> Produtos { get; set; }

        public ItemCondicaoResponse()
        {
            Produtos = new List<ProdutoCondicaoResponse>();
        }
    }

    /// <summary>
    /// Produto dentro de uma condição
    /// </summary>
    public class ProdutoCondicaoResponse
    {
        /// <summary>
        /// Kept as a plain string; this code attaches no meaning to its values.
        /// </summary>
        [JsonProperty("criterio")]
        public string Criterio { get; set; }

        [JsonProperty("ean")]
        public string Ean { get; set; }

        [JsonProperty("nome")]
        public string Nome { get; set; }

        [JsonProperty("sku")]
        public string Sku { get; set; }

        [JsonProperty("grupo")]
        public string Grupo { get; set; }

        [JsonProperty("fabricante")]
        public string Fabricante { get; set; }
    }

    /// <summary>
    /// Forma de pagamento aceita na oportunidade
    /// </summary>
    public class FormaPagamentoResponse
    {
        [JsonProperty("tipoPagamento")]
        public string TipoPagamento { get; set; }

        [JsonProperty("descricao")]
        public string Descricao { get; set; }

        /// <summary>
        /// Kept as a string code with no parsing or validation here.
        /// </summary>
        [JsonProperty("codigoMoeda")]
        public string CodigoMoeda { get; set; }

        [JsonProperty("bins")]
        public List<string> Bins { get; set; }

        /// <summary>
        /// Bins starts empty, so a payment form without card bins has an empty list rather than
        /// null.
        /// </summary>
        public FormaPagamentoResponse()
        {
            Bins = new List<string>();
        }
    }

    /// <summary>
    /// Resposta da API de obtenção de integrações ativas (Endpoint 2)
    /// </summary>
    public class ObterIntegracoesResponse : List<IntegracaoResponse>
    {
    }
}
