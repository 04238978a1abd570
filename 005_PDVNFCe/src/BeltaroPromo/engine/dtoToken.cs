/*
 * Holds token-response values named as in OAuth 2.0; expires_in is the only numeric member and
 * defaults to 0.
 */
using Newtonsoft.Json;

namespace PDVNFCe.BeltaroPromo.engine
{
    public class dtoToken
    {
        public string access_token { get; set; }
        public string token_type { get; set; }
        public string refresh_token { get; set; }
        public int expires_in { get; set; }
        public string scope { get; set; }
    }
}
