using System;
using System.Threading;
using System.Threading.Tasks;

namespace PDVNFCe.CrmBonus.Services
{
    /// <summary>
    /// Keeps the token once obtained; RefreshAsync fetches it again.
    /// </summary>
    public class AuthTokenService : IAuthTokenService
    {
        private readonly IAuthToken _authToken;
        private readonly SemaphoreSlim _semaforo = new SemaphoreSlim(1, 1);
        private string _token;

        public AuthTokenService(IAuthToken authToken)
        {
            _authToken = authToken ?? throw new ArgumentNullException(nameof(authToken));
        }

        public async Task<string> AuthTokenAsync()
        {
            // A null or empty token triggers a fetch on each call until one is obtained.
            if (string.IsNullOrEmpty(_token))
                await RefreshAsync();

            return _token;
        }

        public async Task RefreshAsync()
        {
            // The semaphore lets only one fetch run at a time, but a caller that waited still
            // fetches again after the first finishes.
            await _semaforo.WaitAsync();
            try
            {
                // A null response leaves _token null instead of throwing.
                _token = (await _authToken.GetTokenAsync())?.AccessToken;
            }
            finally
            {
                _semaforo.Release();
            }
        }
    }
}
