/*
 * Holds a benefit record as string properties only. It has the same members as dtoLoyaltyBenefit
 * without totalPoints and the items list, so there is no collection to set up and no constructor.
 */
namespace PDVNFCe.BeltaroPromo.DTO
{
    public class dtoPaymentBankRefundBenefit
    {
        public string TLOGMessage { get; set; }
        public string account { get; set; }
        public string id { get; set; }

        public string applicationMethod { get; set; }
        public string bank { get; set; }
        public string baseAmount { get; set; }
        public string benefitType { get; set; }
        public string displayMessage { get; set; }


        public string installments { get; set; }
        public string name { get; set; }
        public string nro { get; set; }
        public string order { get; set; }

        public string paymentAmount { get; set; }
        /// <summary>
        /// percent and percenttype are separate strings; nothing here checks or combines them.
        /// </summary>
        public string percent { get; set; }
        public string percenttype { get; set; }
        public string planId { get; set; }


        public string printerMessage { get; set; }
        public string tender { get; set; }
        public string type { get; set; }
        public string seq { get; set; }
    }
}
