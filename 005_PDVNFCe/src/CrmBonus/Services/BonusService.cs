/*
 * Wraps four bonus operations as asynchronous calls. Each one hands its request object, the POST
 * method and a fixed relative path to the inherited SendMessageAsync, and returns the result typed
 * as the matching response class. The serializer and token service given to the constructor go
 * straight to the base class. This class keeps no state of its own.
 */
using PDVNFCe.CrmBonus.Request;
using PDVNFCe.CrmBonus.Response;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace PDVNFCe.CrmBonus.Services
{
    public class BonusService : MessageSenderService, IBonusService
    {
        public BonusService(IJsonDataSerializer jsonDataSerializer, IAuthTokenService authTokenService) 
            : base(jsonDataSerializer, authTokenService) { }

        /// <summary>
        /// When the token is omitted, default(CancellationToken) is passed, and it can never be
        /// canceled. The call then runs until the base sender finishes.
        /// </summary>
        public async Task<BonusAvailableResponse> GetAvailableBonusAsync(BonusAvailableRequest request, CancellationToken cancellationToken = default(CancellationToken))
        {
            return await SendMessageAsync<BonusAvailableResponse>(request, HttpMethod.Post, "/api/Bonus/available", cancellationToken);
        }

        public async Task<BonusCampaignResponse> GetCampaignsAsync(BonusCampaignRequest request, CancellationToken cancellationToken = default(CancellationToken))
        {
            return await SendMessageAsync<BonusCampaignResponse>(request, HttpMethod.Post, "/api/Bonus/campaigns", cancellationToken);
        }

        public async Task<BonusSubmitResponse> SubmitBonusAsync(BonusSubmitRequest request, CancellationToken cancellationToken = default(CancellationToken))
        {
            return await SendMessageAsync<BonusSubmitResponse>(request, HttpMethod.Post, "/api/Bonus/submit", cancellationToken);
        }

        public async Task<BonusCancelResponse> CancelBonusAsync(BonusCancelRequest request, CancellationToken cancellationToken = default(CancellationToken))
        {
            return await SendMessageAsync<BonusCancelResponse>(request, HttpMethod.Post, "/api/Bonus/cancel", cancellationToken);
        }
    }
}
