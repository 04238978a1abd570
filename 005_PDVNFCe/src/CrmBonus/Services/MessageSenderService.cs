using PDVNFCe.CrmBonus.Util;
using PDVNFCe.Objetos;
using System;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PDVNFCe.CrmBonus.Services
{
    /// <summary>
    /// Base dos serviços: envia o pedido em JSON com o token Bearer e devolve a resposta deserializada.
    /// </summary>
    public abstract class MessageSenderService
    {
        /// <summary>
        /// One HttpClient shared by every derived service, so connections are reused; the token and
        /// headers go on each message, never on the shared client.
        /// </summary>
        private static readonly HttpClient _httpClient = new HttpClient();

        protected readonly IJsonDataSerializer _jsonDataSerializer;
        protected readonly IAuthTokenService _authTokenService;

        protected MessageSenderService(IJsonDataSerializer jsonDataSerializer, IAuthTokenService authTokenService)
        {
            _jsonDataSerializer = jsonDataSerializer ?? throw new ArgumentNullException(nameof(jsonDataSerializer));
            _authTokenService = authTokenService ?? throw new ArgumentNullException(nameof(authTokenService));
        }

        protected async Task<T> SendMessageAsync<T>(object request, HttpMethod method, string endpoint, CancellationToken cancellationToken)
        {
            // A token is requested on every call, before the request is built.
            string token = await _authTokenService.AuthTokenAsync();

            // TrimEnd keeps a trailing slash in the configured URL from doubling: "base/" +
            // "/api/x" gives "base/api/x". The endpoint is expected to start with '/'.
            using (var mensagem = new HttpRequestMessage(method, clsParametros.CRM_BONUS_URL.TrimEnd('/') + endpoint))
            {
                mensagem.Headers.Add(HeaderName.Accept, "application/json");
                mensagem.Headers.Add(HeaderName.Authorization, "Bearer " + token);
                // With a null request no body is sent, as for a GET.
                if (request != null)
                    mensagem.Content = new StringContent(_jsonDataSerializer.Serialize(request), Encoding.UTF8, "application/json");

                using (var resposta = await _httpClient.SendAsync(mensagem, cancellationToken))
                {
                    string conteudo = await resposta.Content.ReadAsStringAsync();
                    return _jsonDataSerializer.Deserialize<T>(conteudo);
                }
            }
        }
    }
}
