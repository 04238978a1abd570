using PDVNFCe.CrmBonus.Request;
using PDVNFCe.CrmBonus.Response;
using System.Threading;
using System.Threading.Tasks;

namespace PDVNFCe.CrmBonus.Services
{
    /// <summary>
    /// Bonus operations; each request takes an optional cancellation token that defaults to none.
    /// </summary>
    public interface IBonusService
    {
        /// <summary>
        /// Consultar se o cliente possui bonus disponíveis para venda. 
        /// O token para identificação do cliente é obtido por cupom fiscal nos adquirentes de pgto ou chave de segurança
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<BonusAvailableResponse> GetAvailableBonusAsync(BonusAvailableRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Consultar as campanhas promocionais do cartão fidelidade para a filial
        /// </summary>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<BonusCampaignResponse> GetCampaignsAsync(BonusCampaignRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Registrar a venda total com bonificação via CPF, PIN ou cartão para consumo/baixa de uso do bônus do cliente
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<BonusSubmitResponse> SubmitBonusAsync(BonusSubmitRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Cancelar a venda total pelos números do cartão fidelidade ou documento do cliente
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<BonusCancelResponse> CancelBonusAsync(BonusCancelRequest request, CancellationToken cancellationToken = default);
    }
}
