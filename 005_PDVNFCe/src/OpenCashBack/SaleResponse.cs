using Newtonsoft.Json;
using System;

namespace PDVNFCe.OpenCashBack
{
    /// <summary>
    /// Reply to an order; amounts are in cents. An empty ExternalId means the call failed.
    /// </summary>
    public class SaleResponse
    {
        [JsonProperty("external_id")]
        public String ExternalId { get; set; }

        [JsonProperty("two_factor")]
        public bool TwoFactor { get; set; }

        [JsonProperty("cashback_limit")]
        public int CashbackLimit { get; set; }

        [JsonProperty("cashback")]
        public int Cashback { get; set; }

        [JsonProperty("cashback_received")]
        public int CashbackReceived { get; set; }
    }

    /// <summary>
    /// Customer's wallet as given by /customers/{document}/wallet.
    /// </summary>
    public class Wallet : WalletEdit
    {
    }

    /// <summary>
    /// Reply of /auth/login.
    /// </summary>
    public class TokenInfo
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("access_token_expire_at")]
        public DateTime AccessTokenExpireAt { get; set; }
    }
}
