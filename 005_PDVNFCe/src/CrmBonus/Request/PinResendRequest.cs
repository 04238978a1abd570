/*
 * Asks for the PIN to be sent again, identifying the customer only by user id.
 */
using Newtonsoft.Json;

namespace PDVNFCe.CrmBonus.Request
{
    public class PinResendRequest
    {
        [JsonProperty("user_id")]
        public string UserId { get; set; }

    }
}
