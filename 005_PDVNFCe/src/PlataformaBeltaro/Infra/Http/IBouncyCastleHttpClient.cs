/*
 * Declares a single synchronous operation that sends an HttpRequest and returns an HttpResponse.
 */
namespace PDVNFCe.PlataformaBeltaro.Infra.Http

{
    public interface IBouncyCastleHttpClient
    {
        HttpResponse Send(HttpRequest request);
    }
}
