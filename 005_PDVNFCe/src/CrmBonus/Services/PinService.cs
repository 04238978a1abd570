/*
 * Exposes three PIN operations as asynchronous calls. Each forwards its request, HTTP POST and a
 * fixed relative path to the inherited SendMessageAsync, and returns the result as its own
 * response type. The class holds nothing beyond what its constructor hands to the base.
 */
using PDVNFCe.CrmBonus.Request;
using PDVNFCe.CrmBonus.Response;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace PDVNFCe.CrmBonus.Services
{
    public class PinService : MessageSenderService, IPinService
    {
        public PinService(IJsonDataSerializer jsonDataSerializer, IAuthTokenService authTokenService) 
            : base(jsonDataSerializer, authTokenService) { }

        public async Task<PinSendResponse> SendPinAsync(PinSendRequest request, CancellationToken cancellationToken = default(CancellationToken))
        {
            return await SendMessageAsync<PinSendResponse>(request, HttpMethod.Post, "/api/Pin/send", cancellationToken);
        }

        public async Task<PinValidateResponse> ValidatePinAsync(PinValidateRequest request, CancellationToken cancellationToken = default(CancellationToken))
        {
            return await SendMessageAsync<PinValidateResponse>(request, HttpMethod.Post, "/api/Pin/validate", cancellationToken);
        }

        /// <summary>
        /// Resend posts to its own path with its own request type rather than calling SendPinAsync
        /// again.
        /// </summary>
        public async Task<PinResendResponse> ResendPinAsync(PinResendRequest request, CancellationToken cancellationToken = default(CancellationToken))
        {
            return await SendMessageAsync<PinResendResponse>(request, HttpMethod.Post, "/api/Pin/resend", cancellationToken);
        }
    }
}
