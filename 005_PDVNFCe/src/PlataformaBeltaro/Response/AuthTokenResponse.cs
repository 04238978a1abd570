using System;
using Newtonsoft.Json;

namespace PDVNFCe.PlataformaBeltaro.Response
{
    /// <summary>
    /// Resposta do servidor de tokens (access_token, refresh_token e validades)
    /// </summary>
    public class AuthTokenResponse
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }

        [JsonProperty("error")]
        public string Error { get; set; }

        [JsonProperty("error_description")]
        public string ErrorDescription { get; set; }

        public DateTime ExpirationTime { get; set; }

        public DateTime RefreshTokenExpirationTime { get; set; }

        /// <summary>
        /// The server sends lifetimes in seconds; they become absolute times when read.
        /// </summary>
        [JsonProperty("expires_in")]
        private int ExpiresIn { set { ExpirationTime = DateTime.Now.AddSeconds(value); } }

        [JsonProperty("refresh_expires_in")]
        private int RefreshExpiresIn { set { RefreshTokenExpirationTime = DateTime.Now.AddSeconds(value); } }

        public bool IsSuccess
        {
            get { return string.IsNullOrEmpty(Error) && !string.IsNullOrEmpty(AccessToken); }
        }
    }
}
