using PDVNFCe.PlataformaBeltaro.Infra.Http;
using PDVNFCe.PlataformaBeltaro.Request;
using PDVNFCe.PlataformaBeltaro.Response;
using PDVNFCe.PlataformaBeltaro.Services;

namespace PDVNFCe.PlataformaBeltaro.Controller
{
    /// <summary>
    /// API controller para Plataforma Beltaro Promoções (Scanntech + Coupon From Heaven).
    /// Fachada de consultas de descontos.
    /// </summary>
    public class PlataformaBeltaroApiController
    {
        private readonly IJsonDataSerializer _jsonDataSerializer;
        private readonly IBouncyCastleHttpClient _httpClient;
        private readonly IAuthTokenService _authTokenService;
        private readonly IPromocaoService _promocaoService;

        /// <summary>
        /// Builds its own dependency graph; the same serializer and HTTP client are shared by the
        /// token service and the promotion service.
        /// </summary>
        public PlataformaBeltaroApiController()
        {
            _jsonDataSerializer = new JsonDataSerializer();
            _httpClient = new BouncyCastleHttpClient();
            // Must be created before the promotion service, which needs it for bearer tokens.
            _authTokenService = new AuthTokenService(_jsonDataSerializer, _httpClient);
            _promocaoService = new PromocaoService(_jsonDataSerializer, _authTokenService, _httpClient);
        }

        /// <summary>
        /// Calcula descontos/promoções para os produtos da transação
        /// </summary>
        public CalcularDescontosResponse CalcularDescontos(CalcularDescontosRequest request)
        {
            // Validation and logging happen inside the service; exceptions reach the caller
            // unchanged.
            return _promocaoService.CalcularDescontos(request);
        }

        /// <summary>
        /// Obtém integrações de descontos habilitadas para este ponto de venda
        /// </summary>
        public ObterIntegracoesResponse ObterIntegracoesAtivas()
        {
            return _promocaoService.ObterIntegracoesAtivas();
        }
    }
}
