using Newtonsoft.Json;

namespace PDVNFCe.PlataformaBeltaro.Request
{
    /// <summary>
    /// Dados de autenticação (grant password) enviados como formulário ao servidor de tokens
    /// </summary>
    public class AuthTokenRequest
    {
        [JsonProperty("grant_type")]
        public string GrantType { get; set; }

        [JsonProperty("client_id")]
        public string ClientId { get; set; }

        [JsonProperty("client_secret")]
        public string ClientSecret { get; set; }

        [JsonProperty("username")]
        public string Username { get; set; }

        [JsonProperty("password")]
        public string Password { get; set; }
    }
}
