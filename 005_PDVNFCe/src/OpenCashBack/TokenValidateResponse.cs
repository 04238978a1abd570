/*
 * Plain holder for a status code, message and error, with no JSON names mapped.
 */
namespace PDVNFCe.OpenCashBack
{
    public class TokenValidateResponse
    {
        public int StatusCode { get; set; }
        public string Message { get; set; }
        public string Error { get; set; }
    }
}
