using Newtonsoft.Json;
using System.Collections.Generic;

namespace PDVNFCe.CrmBonus.Response
{
    /// <summary>
    /// The service wraps the result in a "data" object.
    /// </summary>
    public class BonusSubmitResponse
    {
        [JsonProperty("data")]
        public BonusSubmitResponseData BonusSubmitResponseData { get; set; }
    }

    public class BonusSubmitResponseData
    {
        [JsonProperty("bonus_id")]
        public string BonusId { get; set; }

        [JsonProperty("bonus_sku")]
        public List<string> BonusSku { get; set; }
    }
}
