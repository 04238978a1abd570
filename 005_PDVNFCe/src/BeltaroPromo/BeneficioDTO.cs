/*
 * Plain data holders for promotion results: BeneficioDTO carries one benefit with its fields and
 * affected items, BeneficiosNaoFinanceirosDTO groups non-financial benefits into one list per
 * kind, and dtoBrinde describes a single gift. No logic runs here beyond constructors that start
 * the lists empty.
 */
using System.Collections.Generic;

namespace PDVNFCe.BeltaroPromo
{
    public class BeneficioDTO
    {
        public string TLOGMessage { get; set; }
        public string account { get; set; }
        public string applicationMethod { get; set; }
        /// <summary>
        /// Amounts, points and factor are kept as text, so any arithmetic on them needs parsing by
        /// the caller, which must also handle empty or malformed values.
        /// </summary>
        public string baseAmount { get; set; }
        public string benefitType { get; set; }
        public string discountAmount { get; set; }
        public string displayMessage { get; set; }
        public string name { get; set; }
        public string nroBenefit { get; set; }
        public string order { get; set; }
        public string printerMessage { get; set; }
        public string prorationMethod { get; set; }
        public string unit { get; set; }
        public string code { get; set; }
        public string id { get; set; }
        public string nroPromo { get; set; }
        public string type { get; set; }
        public string totalPoints { get; set; }

        public bool alteraValorProduto { get; set; }
        public string usedPoints { get; set; }
        public string factor { get; set; }

        public List<ItemDTO> items { get; set; }
        public BeneficioDTO()
        {
            // Starting with an empty list lets callers add or iterate items without a null check;
            // items is null only if something assigns null later.
            items = new List<ItemDTO>();
        }
    }

    public class BeneficiosNaoFinanceirosDTO
    {
        public List<VoucherCupomDTO> Vouchers { get; set; }
        public List<dtoBrinde> Brindes { get; set; }
        public List<DTO.dtoPaymentPlanBenefit> PlanoPagamento { get; set; }
        public List<DTO.dtoPaymentBankRefundBenefit> ReembolsoBancario { get; set; }
        public List<DTO.dtoFactorLoyaltyBenefit> PontosFactorCartaoFidelidade { get; set; }
        public List<DTO.dtoLoyaltyBenefit> PontosLoyaltyCartaoFidelidade { get; set; }

        public BeneficiosNaoFinanceirosDTO()
        {
            // Each of the six lists is created empty, so a benefit set with no entries of some
            // kind still enumerates cleanly.
            Vouchers = new List<VoucherCupomDTO>();
            Brindes = new List<dtoBrinde>();
            PlanoPagamento = new List<DTO.dtoPaymentPlanBenefit>();
            ReembolsoBancario = new List<DTO.dtoPaymentBankRefundBenefit>();
            PontosFactorCartaoFidelidade = new List<DTO.dtoFactorLoyaltyBenefit>();
            PontosLoyaltyCartaoFidelidade = new List<DTO.dtoLoyaltyBenefit>();
        }
    }

    public class dtoBrinde
    {
        public string TLOGMessage { get; set; }
        public string account { get; set; }
        public string applicationMethod { get; set; }
        public string baseAmount { get; set; }
        public string displayMessage { get; set; }
        public string giftId { get; set; }
        public string giftType { get; set; }
        public string order { get; set; }
        public string printerMessage { get; set; }
        /// <summary>
        /// Quantity is text while seq is an int, so only seq can be compared or sorted numerically
        /// without parsing.
        /// </summary>
        public string qty { get; set; }
        public int seq { get; set; }
    }
}
