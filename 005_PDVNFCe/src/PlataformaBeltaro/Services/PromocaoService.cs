/*
 * Sends the discount calculation and active-integration queries through the inherited SendMessage.
 * CalcularDescontos first validates the request, then gets a token and posts the request object as
 * the body. ObterIntegracoesAtivas sends a GET with no body. Both calls build the same bearer and
 * Accept headers and log before and after the call. On any exception, each method logs the
 * innermost message and rethrows it unchanged.
 */
using PDVNFCe.Basicos;
using PDVNFCe.PlataformaBeltaro.Infra.Http;
using PDVNFCe.PlataformaBeltaro.Request;
using PDVNFCe.PlataformaBeltaro.Response;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace PDVNFCe.PlataformaBeltaro.Services
{
    /// <summary>
    /// Fachada de consultas de promoções (Plataforma Beltaro Promoções).
    /// </summary>
    public class PromocaoService : MessageSenderService, IPromocaoService
    {
        /// <summary>
        /// Set once in the constructor; a null argument throws at construction rather than on the
        /// first call.
        /// </summary>
        private readonly IAuthTokenService _authTokenService;
        public PromocaoService(IJsonDataSerializer jsonDataSerializer, IAuthTokenService authTokenService, IBouncyCastleHttpClient httpClient)
            : base(jsonDataSerializer, httpClient)
        {
            _authTokenService = authTokenService ?? throw new ArgumentNullException(nameof(authTokenService));
        }

        public CalcularDescontosResponse CalcularDescontos(CalcularDescontosRequest request)
        {
            try
            {
                // Validation runs inside the try, so a rejected request is also logged by the
                // catch before its exception reaches the caller.
                if (request == null) throw new ArgumentNullException(nameof(request));
                if (string.IsNullOrEmpty(request.TransacaoErp)) throw new ArgumentException("TransacaoErp é obrigatório", nameof(request));
                if (request.Produtos == null || !request.Produtos.Any()) throw new ArgumentException("Lista de produtos não pode estar vazia", nameof(request));

                // Products are checked in order and the first bad one ends the call; with
                // quantities 2 and 0, the second throws and nothing is sent.
                foreach (var produto in request.Produtos)
                {
                    if (string.IsNullOrEmpty(produto.Ean)) throw new ArgumentException("EAN do produto é obrigatório");
                    if (produto.Quantidade <= 0) throw new ArgumentException("Quantidade do produto deve ser maior que zero");
                    if (produto.ValorUnitarioBruto <= 0) throw new ArgumentException("Valor unitário bruto deve ser maior que zero");
                }

                // The token is fetched only after validation passes, so an invalid request never
                // reaches the auth service.
                var token = _authTokenService.GetValidToken();
                var headers = new Dictionary<string, string>
                {
                    { "Authorization", "Bearer " + token },
                    { "Accept", "application/json" }
                };

                clsFuncoes.LogSistema(string.Format("Scanntech - Calculando descontos para transação: {0} com {1} produtos", request.TransacaoErp, request.Produtos.Count), false, false);
                // The request object itself is the POST body; the same headers dictionary carries
                // the bearer token.
                var response = SendMessage<CalcularDescontosResponse>(request, HttpMethod.Post, "/acoes-pdv/transacoes/calcular-descontos", headers, false);
                clsFuncoes.LogSistema("Scanntech - Descontos calculados com sucesso para transação: " + request.TransacaoErp, false, false);
                return response;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro ao calcular descontos Scanntech: " + ex.GetBaseException().Message, false, false);
                // The bare throw keeps the original exception and stack trace; GetBaseException
                // only shapes the logged message.
                throw;
            }
        }

        public ObterIntegracoesResponse ObterIntegracoesAtivas()
        {
            try
            {
                var token = _authTokenService.GetValidToken();
                var headers = new Dictionary<string, string>
                {
                    { "Authorization", "Bearer " + token },
                    { "Accept", "application/json" }
                };

                clsFuncoes.LogSistema("Scanntech - Obtendo integrações ativas", false, false);
                // A GET carries no body, so null is passed in place of a request object.
                var response = SendMessage<ObterIntegracoesResponse>(null, HttpMethod.Get, "/acoes-pdv/integracoes", headers, false);
                // response?.Count ?? 0 logs 0 when the reply comes back null; that null is still
                // returned to the caller.
                clsFuncoes.LogSistema(string.Format("Scanntech - Integrações ativas obtidas com sucesso. Total: {0}", response?.Count ?? 0), false, false);
                return response;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro ao obter integrações ativas Scanntech: " + ex.GetBaseException().Message, false, false);
                throw;
            }
        }
    }
}
