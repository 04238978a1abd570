using System.Threading.Tasks;

namespace PDVNFCe.CrmBonus.Services
{
    /// <summary>
    /// Gives the current token and refreshes it on demand.
    /// </summary>
    public interface IAuthTokenService
    {
        /// <summary>
        /// Método responsável por obter o token atual
        /// </summary>
        /// <returns>Retorna o token atual</returns>
        Task<string> AuthTokenAsync();

        /// <summary>
        /// Método responsável por realizar a atualização do token
        /// </summary>
        /// <returns></returns>
        Task RefreshAsync();
    }
}
