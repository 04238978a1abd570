using Newtonsoft.Json;

namespace PDVNFCe.CrmBonus.Request
{
    /// <summary>
    /// Asks which bonuses the given user can spend.
    /// </summary>
    public class BonusAvailableRequest
    {
        [JsonProperty("user_id")]
        public string UserId { get; set; }
    }
}
