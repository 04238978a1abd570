using Newtonsoft.Json;

namespace PDVNFCe.CrmBonus.Response
{
    /// <summary>
    /// Data (the user the PIN was sent to) or a problem with title and detail.
    /// </summary>
    public class PinSendResponse
    {
        [JsonProperty("data")]
        public PinResponseData Data { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("detail")]
        public string Detail { get; set; }
    }

    public class PinResponseData
    {
        [JsonProperty("user_id")]
        public string UserId { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }
    }
}
