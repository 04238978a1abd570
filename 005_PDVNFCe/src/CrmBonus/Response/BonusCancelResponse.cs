using Newtonsoft.Json;

namespace PDVNFCe.CrmBonus.Response
{
    /// <summary>
    /// Body returned when a bonus is cancelled; only the message is read.
    /// </summary>
    public class BonusCancelResponse
    {
        [JsonProperty("message")]
        public string Message { get; set; }
    }
}
