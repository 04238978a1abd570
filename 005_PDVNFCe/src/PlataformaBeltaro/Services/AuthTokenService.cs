/*
 * Gets and caches access tokens for the API, handing out a cached token while it still has more
 * than five minutes left. When that fails it renews the token with the cached refresh token, and
 * as a last step it logs in again with the stored credentials. Authenticate and RefreshToken both
 * post form fields through the inherited SendMessage and replace the cache only when the response
 * reports success. GetValidToken chains these three paths. The cached response is the one piece of
 * shared state, and _lockObject guards it for short reads and writes only, never during an HTTP
 * call.
 */
using System;
using System.Net.Http;
using PDVNFCe.Basicos;
using PDVNFCe.PlataformaBeltaro.Request;
using PDVNFCe.PlataformaBeltaro.Response;
using PDVNFCe.PlataformaBeltaro.Infra.Http;
using PDVNFCe.PlataformaBeltaro.Util;

namespace PDVNFCe.PlataformaBeltaro.Services
{
    /// <summary>
    /// Implementação do serviço de autenticação e gerenciamento de tokens
    /// </summary>
    public class AuthTokenService : MessageSenderService, IAuthTokenService
    {
        /// <summary>
        /// Last successful token response. It is null until the first success, and a failed call
        /// leaves the previous value in place.
        /// </summary>
        private AuthTokenResponse _currentToken;
        private readonly object _lockObject = new object();

        /// <summary>
        /// Both dependencies go to the base class, which throws ArgumentNullException if either is
        /// null.
        /// </summary>
        public AuthTokenService(IJsonDataSerializer jsonDataSerializer, IBouncyCastleHttpClient httpClient)
            : base(jsonDataSerializer, httpClient) { }

        /// <summary>
        /// Realiza autenticação inicial na API
        /// </summary>
        /// <param name="request">Dados de autenticação</param>
        /// <returns>Resposta da autenticação</returns>
        public AuthTokenResponse Authenticate(AuthTokenRequest request)
        {
            try
            {
                clsFuncoes.LogSistema("Scanntech: Iniciando autenticação com credenciais", isOracle: false, isErpCatalog: false);

                // The endpoint is empty because form-encoded mode makes SendMessage post to the
                // token URL, with this request's properties sent as form fields.
                var response = SendMessage<AuthTokenResponse>(request, HttpMethod.Post, string.Empty, isFormUrlEncoded: true);

                // A null response, such as one from an empty body, counts as a failure, so the
                // cache changes only on an explicit IsSuccess.
                if (response?.IsSuccess == true)
                {
                    lock (_lockObject)
                    {
                        _currentToken = response;
                    }
                    clsFuncoes.LogSistema("Scanntech: Autenticação realizada com sucesso", isOracle: false, isErpCatalog: false);
                }
                else
                {
                    clsFuncoes.LogSistema($"Scanntech: Falha na autenticação - {response?.Error}: {response?.ErrorDescription}", isOracle: false, isErpCatalog: false);
                }

                // Failed responses are still returned so the caller can read Error and
                // ErrorDescription. Only exceptions escape, after being logged.
                return response;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema($"Scanntech: Erro durante autenticação - {ex.GetBaseException().Message}", isOracle: false, isErpCatalog: false);
                throw;
            }
        }

        /// <summary>
        /// Renova um token usando refresh token
        /// </summary>
        /// <param name="request">Dados de renovação</param>
        /// <returns>Resposta da renovação</returns>
        public AuthTokenResponse RefreshToken(RefreshTokenRequest request)
        {
            try
            {
                clsFuncoes.LogSistema("Scanntech: Renovando token de acesso", isOracle: false, isErpCatalog: false);

                // Follows the same path as Authenticate: the request is sent as form fields to the
                // token URL.
                var response = SendMessage<AuthTokenResponse>(request, HttpMethod.Post, string.Empty, isFormUrlEncoded: true);

                if (response?.IsSuccess == true)
                {
                    lock (_lockObject)
                    {
                        _currentToken = response;
                    }
                    clsFuncoes.LogSistema("Scanntech: Token renovado com sucesso", isOracle: false, isErpCatalog: false);
                }
                else
                {
                    clsFuncoes.LogSistema($"Scanntech: Falha na renovação do token - {response?.Error}: {response?.ErrorDescription}", isOracle: false, isErpCatalog: false);
                }

                return response;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema($"Scanntech: Erro durante renovação do token - {ex.GetBaseException().Message}", isOracle: false, isErpCatalog: false);
                throw;
            }
        }

        /// <summary>
        /// Obtém um token válido, renovando automaticamente se necessário
        /// </summary>
        /// <returns>Token de acesso válido</returns>
        public string GetValidToken()
        {
            lock (_lockObject)
            {
                // IsTokenValid takes the same lock again, which the Monitor-based lock allows for
                // the thread already holding it.
                if (_currentToken != null && IsTokenValid())
                {
                    return _currentToken.AccessToken;
                }
            }

            // Second path: a refresh is tried only while the refresh token is more than five
            // minutes from its own expiry.
            if (_currentToken?.RefreshToken != null && IsRefreshTokenValid())
            {
                // Refresh throws InvalidOperationException if the refresh token is gone. A failed
                // refresh leaves the cache unchanged, so the check below fails and control falls
                // through to a full login.
                Refresh();
                lock (_lockObject)
                {
                    if (_currentToken != null && IsTokenValid())
                    {
                        return _currentToken.AccessToken;
                    }
                }
            }

            // Last path: a full login. If it fails, the cache still holds whatever it held before.
            AuthenticateWithStoredCredentials();
            
            lock (_lockObject)
            {
                // Returns null if no login has ever succeeded, or the earlier access token if this
                // login failed.
                return _currentToken?.AccessToken;
            }
        }

        /// <summary>
        /// Renova o token atual usando refresh token
        /// </summary>
        public void Refresh()
        {
            lock (_lockObject)
            {
                // The refresh token is checked under the lock so the exception fires before any
                // request is built.
                if (_currentToken?.RefreshToken == null)
                {
                    throw new InvalidOperationException("Não há refresh token disponível para renovação");
                }
            }

            // Builds a refresh_token grant from the client credentials in
            // PlataformaBeltaroApiConstants and the cached refresh token.
            var request = new RefreshTokenRequest
            {
                GrantType = "refresh_token",
                ClientId = PlataformaBeltaroApiConstants.CLIENT_ID,
                ClientSecret = PlataformaBeltaroApiConstants.CLIENT_SECRET,
                RefreshToken = _currentToken.RefreshToken
            };

            // The returned response is discarded. Success shows only through the updated cache.
            RefreshToken(request);
        }

        /// <summary>
        /// Returns true only for a non-empty access token that expires more than five minutes after
        /// the current local time. For example, at 10:00 a token expiring at 10:04 already counts
        /// as invalid.
        /// </summary>
        public bool IsTokenValid()
        {
            lock (_lockObject)
            {
                if (_currentToken == null || string.IsNullOrEmpty(_currentToken.AccessToken))
                    return false;

                return _currentToken.ExpirationTime > DateTime.Now.AddMinutes(5);
            }
        }

        /// <summary>
        /// Applies the same five-minute margin as IsTokenValid, but to the refresh token's expiry.
        /// </summary>
        private bool IsRefreshTokenValid()
        {
            lock (_lockObject)
            {
                if (_currentToken == null || string.IsNullOrEmpty(_currentToken.RefreshToken))
                    return false;

                return _currentToken.RefreshTokenExpirationTime > DateTime.Now.AddMinutes(5);
            }
        }

        /// <summary>
        /// Autentica usando credenciais armazenadas (carrega do PlataformaBeltaroApiConstants)
        /// </summary>
        private void AuthenticateWithStoredCredentials()
        {
            // Builds a password grant from the client id, secret, username and password stored in
            // PlataformaBeltaroApiConstants.
            var request = new AuthTokenRequest
            {
                GrantType = "password",
                ClientId = PlataformaBeltaroApiConstants.CLIENT_ID,
                ClientSecret = PlataformaBeltaroApiConstants.CLIENT_SECRET,
                Username = PlataformaBeltaroApiConstants.USERNAME,
                Password = PlataformaBeltaroApiConstants.PASSWORD
            };

            // The result is read back through the cache by GetValidToken, not through this return
            // value.
            Authenticate(request);
        }
    }
}
