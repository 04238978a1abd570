/*
 * Holds payment-plan benefit data entirely as strings, rates, amounts and installment counts
 * included. Some members are named differently from the other benefit DTOs, such as banco and
 * porcento.
 */
namespace PDVNFCe.BeltaroPromo.DTO
{
    public class dtoPaymentPlanBenefit
    {
        public string TLOGMessage { get; set; }
        public string concurso { get; set; }
        public string limitAmount { get; set; }
        public string planejar { get; set; }

        public string id { get; set; }
        public string type { get; set; }
        public string planId { get; set; }
        public string tender { get; set; }

        public string installments { get; set; }
        public string displayMessage { get; set; }
        public string banco { get; set; }
        public string porcento { get; set; }
        public string percenttype { get; set; }

        /// <summary>
        /// This identifier with accented letters is legal C#, but any code that refers to it by
        /// name must use those exact characters.
        /// </summary>
        public string prestações { get; set; }
        public string paymentAmount { get; set; }
        public string NominalAnnualRate { get; set; }
        public string effectiveMonthlyRate { get; set; }
        public string totalFinancialCostAssumed { get; set; }
        public string seq { get; set; }

    }
}
