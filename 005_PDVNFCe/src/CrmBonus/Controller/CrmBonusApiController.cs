/*
 * Exposes the CRM bonus operations as async methods: sending, validating and resending a PIN,
 * looking up available bonuses and campaigns, submitting and cancelling a bonus, and submitting
 * and cancelling a sale total. Each method forwards its request unchanged to one service. The
 * constructor wires every dependency by hand. One JSON serializer is shared by the credentials
 * service, the token and the three feature services. The PIN, bonus and sales services also share
 * one token service built over that single token.
 */
using PDVNFCe.CrmBonus.Request;
using PDVNFCe.CrmBonus.Response;
using PDVNFCe.CrmBonus.Services;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace PDVNFCe.CrmBonus.Controller
{
    public class CrmBonusApiController
    {
        private readonly IJsonDataSerializer _jsonDataSerializer;
        private readonly IAuthToken _authToken;
        private readonly IAuthTokenService _authTokenService;
        private readonly IPinService _pinService;
        private readonly IBonusService _bonusService;
        private readonly ISalesService _salesService;
        private readonly IStoreCredentialsService _storeCredentialsService;

        public CrmBonusApiController()
        {
            // Built first because every later service receives this same instance. These lines
            // follow constructor dependencies, so moving one above a field it reads would pass
            // null, since unassigned readonly fields start as null.
            _jsonDataSerializer  = new JsonDataSerializer();
            _storeCredentialsService = new StoreCredentialsService(_jsonDataSerializer);
            // The token takes the credentials service, so credentials must exist before the token,
            // and the token before the token service the feature services receive.
            _authToken = new AuthToken(_jsonDataSerializer, _storeCredentialsService);
            _authTokenService = new AuthTokenService(_authToken);
            _pinService = new PinService(_jsonDataSerializer, _authTokenService);
            _bonusService = new BonusService(_jsonDataSerializer, _authTokenService);
            _salesService = new SalesService(_jsonDataSerializer, _authTokenService);
        }

        public async Task<PinSendResponse> SendPinAsync(PinSendRequest request)
        {
            // default(CancellationToken) equals CancellationToken.None, so a caller cannot cancel
            // this request through this class; every method below does the same.
            return await _pinService.SendPinAsync(request, default(CancellationToken));
        }

        public async Task<PinValidateResponse> ValidatePinAsync(PinValidateRequest request)
        {
            return await _pinService.ValidatePinAsync(request, default(CancellationToken));
        }

        public async Task<PinResendResponse> ResendPinAsync(PinResendRequest request)
        {
            return await _pinService.ResendPinAsync(request, default(CancellationToken));
        }

        public async Task<BonusAvailableResponse> GetAvailableBonusAsync(BonusAvailableRequest request)
        {
            return await _bonusService.GetAvailableBonusAsync(request, default(CancellationToken));
        }

        public async Task<BonusCampaignResponse> GetBonusCampaignsAsync(BonusCampaignRequest request)
        {
            return await _bonusService.GetCampaignsAsync(request, default(CancellationToken));
        }

        public async Task<BonusSubmitResponse> SubmitBonusAsync(BonusSubmitRequest request)
        {
            return await _bonusService.SubmitBonusAsync(request, default(CancellationToken));
        }

        public async Task<BonusCancelResponse> CancelBonusAsync(BonusCancelRequest request)
        {
            return await _bonusService.CancelBonusAsync(request, default(CancellationToken));
        }

        public async Task<SalesTotalResponse> SubmitSaleTotalAsync(SalesTotalRequest request)
        {
            return await _salesService.SubmitSaleTotalAsync(request, default(CancellationToken));
        }

        public async Task<CancelSalesTotalResponse> CancelSaleTotalAsync(Request.CancelSalesTotalRequest request)
        {
            return await _salesService.CancelSaleTotalAsync(request, default(CancellationToken));
        }
    }
}
