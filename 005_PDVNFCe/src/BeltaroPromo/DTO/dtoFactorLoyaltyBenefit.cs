/*
 * Holds one benefit record as string properties plus a list of ItemDTO entries. Its members match
 * dtoLoyaltyBenefit one for one. Amounts, percentages and totalPoints are all strings, so
 * arithmetic on them needs parsing first.
 */
using System.Collections.Generic;

namespace PDVNFCe.BeltaroPromo.DTO
{
    public class dtoFactorLoyaltyBenefit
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
        public string percent { get; set; }
        public string percenttype { get; set; }
        public string planId { get; set; }


        public string printerMessage { get; set; }
        public string tender { get; set; }
        public string type { get; set; }
        public string seq { get; set; }
        public string totalPoints { get; set; }


        public List<ItemDTO> items { get; set; }

        /// <summary>
        /// Starts items as an empty list, so code can add to it or count it at once; only an
        /// explicit assignment of null makes it null.
        /// </summary>
        public dtoFactorLoyaltyBenefit()
        {
            this.items = new List<ItemDTO>();
        }
    }
}
