using Newtonsoft.Json;

namespace PDVNFCe.CrmBonus.Response
{
    /// <summary>
    /// Body returned when a sale total is cancelled; only the message is read.
    /// </summary>
    public class CancelSalesTotalResponse
    {
        [JsonProperty("message")]
        public string Message { get; set; }
    }
}
