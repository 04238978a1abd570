using Newtonsoft.Json;

namespace PDVNFCe.PlataformaBeltaro.Request
{
    /// <summary>
    /// Dados de renovação (grant refresh_token) enviados como formulário ao servidor de tokens
    /// </summary>
    public class RefreshTokenRequest
    {
        [JsonProperty("grant_type")]
        public string GrantType { get; set; }

        [JsonProperty("client_id")]
        public string ClientId { get; set; }

        [JsonProperty("client_secret")]
        public string ClientSecret { get; set; }

        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }
    }
}
