/*
 * Sends sale totals and their cancellations through the inherited SendMessageAsync. Each request
 * is posted to a fixed relative path and comes back as the typed response, and the constructor
 * only forwards its dependencies to the base.
 */
using PDVNFCe.CrmBonus.Request;
using PDVNFCe.CrmBonus.Response;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace PDVNFCe.CrmBonus.Services
{
    public class SalesService : MessageSenderService, ISalesService
    {
        public SalesService(IJsonDataSerializer jsonDataSerializer, IAuthTokenService authTokenService) 
            : base(jsonDataSerializer, authTokenService) { }

        /// <summary>
        /// A cancellation is sent as a posted body to its own path, using POST like the submit call
        /// rather than a separate HTTP verb.
        /// </summary>
        public async Task<CancelSalesTotalResponse> CancelSaleTotalAsync(CancelSalesTotalRequest request, CancellationToken cancellationToken = default(CancellationToken))
        {
            return await SendMessageAsync<CancelSalesTotalResponse>(request, HttpMethod.Post, "/api/Sales/cancel", cancellationToken);
        }

        public async Task<SalesTotalResponse> SubmitSaleTotalAsync(SalesTotalRequest request, CancellationToken cancellationToken = default(CancellationToken))
        {
            return await SendMessageAsync<SalesTotalResponse>(request, HttpMethod.Post, "/api/Sales/total", cancellationToken);
        }
    }
}
