/*
 * Checks the PIN the customer entered, paired with the user id it belongs to.
 */
using Newtonsoft.Json;

namespace PDVNFCe.CrmBonus.Request
{
    public class PinValidateRequest
    {
        [JsonProperty("pin")]
        public string Pin { get; set; }

        [JsonProperty("user_id")]
        public string UserId { get; set; }

    }
}
