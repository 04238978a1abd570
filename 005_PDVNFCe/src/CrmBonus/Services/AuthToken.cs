using PDVNFCe.CrmBonus.Response;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace PDVNFCe.CrmBonus.Services
{
    /// <summary>
    /// The token is the store's publishable key (authorization) given with its credentials.
    /// </summary>
    public class AuthToken : IAuthToken
    {
        private readonly IJsonDataSerializer _jsonDataSerializer;
        private readonly IStoreCredentialsService _storeCredentialsService;

        public AuthToken(IJsonDataSerializer jsonDataSerializer, IStoreCredentialsService storeCredentialsService)
        {
            _jsonDataSerializer = jsonDataSerializer ?? throw new ArgumentNullException(nameof(jsonDataSerializer));
            _storeCredentialsService = storeCredentialsService ?? throw new ArgumentNullException(nameof(storeCredentialsService));
        }

        /// <summary>
        /// No request is made for a token. The key comes straight from the store credentials, so a
        /// null Authorization gives a null AccessToken.
        /// </summary>
        public async Task<AuthTokenResponse> GetTokenAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            var credenciais = await _storeCredentialsService.GetStoreCredentialsAsync(cancellationToken);
            return new AuthTokenResponse { AccessToken = credenciais.Authorization };
        }
    }
}
