using PDVNFCe.CrmBonus.Response;
using System.Threading;
using System.Threading.Tasks;

namespace PDVNFCe.CrmBonus.Services
{
    /// <summary>
    /// Returns the store's publishable key; it takes no request and needs only a cancellation
    /// token.
    /// </summary>
    public interface IStoreCredentialsService
    {
        /// <summary>
        /// Consultar a chave de segurança publicável na loja para futuras consultas na API pública e hospedada na internet
        /// </summary>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<StoreCredentialsResponse> GetStoreCredentialsAsync(CancellationToken cancellationToken = default);
    }
}
