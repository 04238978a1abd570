using Newtonsoft.Json;

namespace PDVNFCe.CrmBonus.Response
{
    /// <summary>
    /// One campaign offered for the sale.
    /// </summary>
    public class CampaignData
    {
        [JsonProperty("id")]
        public long Id { get; set; }
    }
}
