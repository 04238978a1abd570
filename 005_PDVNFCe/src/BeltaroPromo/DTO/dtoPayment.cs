/*
 * Holds one payment's data; every member, amount and installments included, is a string that stays
 * null until assigned.
 */
namespace PDVNFCe.BeltaroPromo.DTO
{
    public class dtoPayment
    {
        public string id { get; set; }
        public string plan { get; set; }
        public string amount { get; set; }
        public string type { get; set; }
        public string bank { get; set; }
        public string installments { get; set; }
        public string prefix { get; set; }
        public string payCreditCampaign { get; set; }
    }
}
