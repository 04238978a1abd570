/*
 * Carries the data of one SuperTroco operation as plain settable properties: seven Codigo
 * identifiers, the receipt text and NSU values for the sale and for its cancellation, the two
 * money amounts and the receipt time.
 */
using PDVNFCe.SuperTroco.Helpers.Functions;
using System;
namespace PDVNFCe.SuperTroco.Domain.Models
{
    public class SuperTrocoModel
    {
        /// <summary>
        /// Leaves every property at its default value, for callers that fill the properties one by
        /// one.
        /// </summary>
        public SuperTrocoModel() { }

        /// <summary>
        /// Copies each argument into the property of the same name. HoraCupom has no parameter, so
        /// it stays at DateTime.MinValue until it is set separately.
        /// </summary>
        public SuperTrocoModel(
            long codigoEmpresa,
            long codigoFilial,
            long codigoContador,
            long codigoCaixa,
            long codigoFornecedor,
            long codigoIntegracao,
            long codigoVenda,
            string cupomImpressao,
            string nsuPdv,
            string nsuPdvCancelamento,
            string cupomImpressaoCancelamento,
            double valorDinheiro,
            double valorCupom)
        {
            CodigoEmpresa = codigoEmpresa;
            CodigoFilial = codigoFilial;
            CodigoContador = codigoContador;
            CodigoCaixa = codigoCaixa;
            CodigoFornecedor = codigoFornecedor;
            CodigoIntegracao = codigoIntegracao;
            CodigoVenda = codigoVenda;
            CupomImpressao = cupomImpressao;
            NsuPdv = nsuPdv;
            NsuPdvCancelamento = nsuPdvCancelamento;
            CupomImpressaoCancelamento = cupomImpressaoCancelamento;
            ValorDinheiro = valorDinheiro;
            ValorCupom = valorCupom;
        }

        public long CodigoEmpresa { get; set; }
        public long CodigoFilial { get; set; }
        public long CodigoContador { get; set; }
        public long CodigoCaixa { get; set; }
        public long CodigoFornecedor { get; set; }
        public long CodigoIntegracao { get; set; }
        public long CodigoVenda { get; set; }
        public string CupomImpressao { get; set; }
        public string NsuPdv { get; set; }
        public string NsuPdvCancelamento { get; set; }
        public string CupomImpressaoCancelamento { get; set; }
        /// <summary>
        /// ValorDinheiro and ValorCupom are double, so amounts such as 0.1 are stored only
        /// approximately.
        /// </summary>
        public double ValorDinheiro { get; set; }
        public double ValorCupom { get; set; }
        public DateTime HoraCupom { get; set; }
    }
}
