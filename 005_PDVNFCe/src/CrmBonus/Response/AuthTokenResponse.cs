namespace PDVNFCe.CrmBonus.Response
{
    /// <summary>
    /// Token sent as Bearer on every call; it is the store's publishable key.
    /// </summary>
    public class AuthTokenResponse
    {
        public string AccessToken { get; set; }
    }
}
