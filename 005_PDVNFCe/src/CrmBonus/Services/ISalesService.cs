using PDVNFCe.CrmBonus.Request;
using PDVNFCe.CrmBonus.Response;
using System.Threading;
using System.Threading.Tasks;

namespace PDVNFCe.CrmBonus.Services
{
    /// <summary>
    /// Submission and cancellation of the sale total; these mirror the submit and cancel operations
    /// of IBonusService.
    /// </summary>
    public interface ISalesService
    {
        /// <summary>
        /// Registrar a venda total com bonificação via CPF, PIN ou cartão para consumo/baixa de uso do bônus do cliente
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<SalesTotalResponse> SubmitSaleTotalAsync(SalesTotalRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Cancelar a venda total pelos números do cartão fidelidade ou documento do cliente
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<CancelSalesTotalResponse> CancelSaleTotalAsync(CancelSalesTotalRequest request, CancellationToken cancellationToken = default);
    }
}
