using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PDVNFCe.CrmBonus.Response
{
    /// <summary>
    /// Data is a list of campaigns, or another shape when the service has none to offer.
    /// </summary>
    public class BonusCampaignResponse
    {
        [JsonProperty("data")]
        public JToken Data { get; set; }
    }
}
