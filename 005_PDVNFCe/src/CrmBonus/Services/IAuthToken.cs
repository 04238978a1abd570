using PDVNFCe.CrmBonus.Request;
using PDVNFCe.CrmBonus.Response;
using System.Threading;
using System.Threading.Tasks;

namespace PDVNFCe.CrmBonus.Services
{
    /// <summary>
    /// Fetches a fresh access token from the service.
    /// </summary>
    public interface IAuthToken
    {

        /// <summary>
        /// Método responsável por obter as credenciais (Usar apenas em caso de Obtenção de token)
        /// </summary>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<AuthTokenResponse> GetTokenAsync(CancellationToken cancellationToken = default);
    }
}
