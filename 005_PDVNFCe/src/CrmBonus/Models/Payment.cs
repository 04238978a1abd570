using Newtonsoft.Json;

namespace PDVNFCe.CrmBonus.Models
{
    /// <summary>
    /// Payment line of the sale; amounts are strings formatted by the caller.
    /// </summary>
    public class Payment
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("system_id", NullValueHandling = NullValueHandling.Ignore)]
        public string SystemId { get; set; }

        [JsonProperty("system_name", NullValueHandling = NullValueHandling.Ignore)]
        public string SystemName { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }

        [JsonProperty("installments")]
        public string Installments { get; set; }
    }
}
