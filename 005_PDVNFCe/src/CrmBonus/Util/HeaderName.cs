/*
 * Constant HTTP header names used as dictionary or request keys.
 */
namespace PDVNFCe.CrmBonus.Util
{
    public static class HeaderName
    {
        public const string Accept = "Accept";

        public const string Authorization = "Authorization";
    }
}
