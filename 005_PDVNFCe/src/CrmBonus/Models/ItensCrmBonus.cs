/*
 * Describes one sale item for the CRM bonus requests. Values and quantity travel as strings under
 * the snake_case JSON names the attributes set.
 */
using Newtonsoft.Json;

namespace PDVNFCe.CrmBonus.Models
{
    public class ItensCrmBonus
    {
        [JsonProperty("sku")]
        public string Sku { get; set; }

        [JsonProperty("value_of")]
        public string ValueOf { get; set; }

        [JsonProperty("value_per")]
        public string ValuePer { get; set; }

        [JsonProperty("quantity")]
        public string Quantity { get; set; }
    }
}
