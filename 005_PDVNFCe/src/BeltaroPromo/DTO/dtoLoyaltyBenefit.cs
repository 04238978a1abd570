/*
 * Holds a benefit record: string properties for amounts, percentages, messages and identifiers,
 * plus a list of ItemDTO. Its member set equals dtoFactorLoyaltyBenefit's, so copying between the
 * two is a property-for-property assignment.
 */
using System.Collections.Generic;

namespace PDVNFCe.BeltaroPromo.DTO
{
    public class dtoLoyaltyBenefit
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
        /// Creating the list here means a new object reports zero items instead of throwing on
        /// items.Count.
        /// </summary>
        public dtoLoyaltyBenefit()
        {
            this.items = new List<ItemDTO>();
        }          
    }
}
