using Newtonsoft.Json;

namespace PDVNFCe.CrmBonus.Response
{
    /// <summary>
    /// Either data (the sale was recorded) or a problem with title and detail.
    /// </summary>
    public class SalesTotalResponse
    {
        [JsonProperty("data")]
        public SalesTotalResponseData SalesTotalResponseData { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("detail")]
        public string Detail { get; set; }
    }
}
