using Newtonsoft.Json;

namespace PDVNFCe.CrmBonus.Request
{
    /// <summary>
    /// Undoes a redeemed bonus of the given user.
    /// </summary>
    public class BonusCancelRequest
    {
        [JsonProperty("user_id")]
        public string UserId { get; set; }

        [JsonProperty("bonus_id")]
        public string BonusId { get; set; }
    }
}
