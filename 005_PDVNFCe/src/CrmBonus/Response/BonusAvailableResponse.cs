using Newtonsoft.Json;
using PDVNFCe.CrmBonus.Request;
using System.Collections.Generic;

namespace PDVNFCe.CrmBonus.Response
{
    /// <summary>
    /// The bonuses the customer may spend on this purchase and the discount they give.
    /// </summary>
    public class BonusAvailableResponse
    {
        [JsonProperty("data")]
        public BonusAvailableResponseData Data { get; set; }
    }

    public class BonusAvailableResponseData
    {
        [JsonProperty("bonus_ids")]
        public List<string> BonusIds { get; set; }

        [JsonProperty("discount")]
        public Discount Discount { get; set; }
    }
}
