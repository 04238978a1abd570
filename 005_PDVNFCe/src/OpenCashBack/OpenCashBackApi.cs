/*
 * Calls the OpenCashBack REST service synchronously. It logs in for a bearer token, looks up a
 * customer wallet, creates and edits orders, and requests and validates a two-factor token. The
 * token and its expiry are cached in clsObjetos and reused until they lapse. Most calls share one
 * static HttpClient whose headers AddHeadersOpencashback sets before each request, while login and
 * edit build their own clients. Every public call blocks on .Result, logs the stack trace on
 * exceptions, and returns an empty object or false instead of throwing.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace PDVNFCe.OpenCashBack
{
    public class OpenCashBackApi
    {
        /// <summary>
        /// Shared by every call except login and edit, so its default headers persist between
        /// requests.
        /// </summary>
        private static readonly HttpClient client = new HttpClient();
        /// <summary>
        /// Read once, when the type is first used; a later change to clsObjetos.urlOpenCashBack
        /// does not reach these calls.
        /// </summary>
        private static readonly string baseUrl = clsObjetos.urlOpenCashBack;

        // Função que gera o token
        private static string GetToken()
        {
            try
            {
                // Reuses the cached token while its expiry is still ahead of the local clock. A
                // token expiring at 10:00 is reused at 09:59 and refreshed at 10:00, where Compare
                // returns 0.
                if (!string.IsNullOrEmpty(clsObjetos.accessTokenOpenCashBack)
                    && DateTime.Compare(clsObjetos.accessTokenOpenCashBackExpireAt, DateTime.Now) > 0)
                {
                    return clsObjetos.accessTokenOpenCashBack;
                }

                // A separate client, so the login neither depends on nor alters the shared
                // client's Authorization header.
                using (var client = new HttpClient())
                {
                    string url = baseUrl + "/auth/login";

                    string jsonBody = $@"{{ 
                                ""email"": ""{clsObjetos.emailOpenCashBack}"", 
                                ""password"": ""{clsObjetos.senhaOpenCashBack}""
                            }}";
                    client.DefaultRequestHeaders.Accept.Add(
                        new MediaTypeWithQualityHeaderValue("application/json"));
                    client.DefaultRequestHeaders.Add("x-ock-terminal", clsObjetos.ockTerminalHeaderOpenCashBack);
                    client.DefaultRequestHeaders.Add("x-ock-up-version", clsObjetos.ockUpVersionHeaderOpenCashBack);

                    HttpResponseMessage response =
                        client.PostAsync(url, new StringContent(jsonBody, Encoding.UTF8, "application/json")).Result;

                    if (response.IsSuccessStatusCode)
                    {
                        string jsonResult = response.Content.ReadAsStringAsync().Result;

                        TokenInfo tokenInfo = JsonHelper.DeserializeJson<TokenInfo>(jsonResult);

                        // Caches the token so later calls skip the login until the expiry passes.
                        clsObjetos.accessTokenOpenCashBack = tokenInfo.AccessToken;
                        clsObjetos.accessTokenOpenCashBackExpireAt = tokenInfo.AccessTokenExpireAt;

                        return tokenInfo.AccessToken;
                    }

                    // A failed login yields an empty string, which callers still send as the
                    // Bearer value.
                    return string.Empty;
                }
            }
            catch (Exception exAuth)
            {
                clsFuncoes.LogSistema($"Erro na chamada /auth/login do Opencashback. Mensagem: {exAuth.StackTrace}", false, false);
                return string.Empty;
            }
        }

        /// <summary>
        /// Fetches the wallet for a document number. A non-success status and an exception both
        /// return a new, empty Wallet, so callers can't tell the two apart from the result.
        /// </summary>
        public static Wallet VerificaCadastroOpenCashBack(string documentNumber)
        {
            try
            {
                string url = baseUrl + "/customers/" + documentNumber + "/wallet";

                // Must run before the request so the shared client carries a current token.
                AddHeadersOpencashback();

                HttpResponseMessage response = client.GetAsync(url).Result;

                if (response.IsSuccessStatusCode)
                {
                    // Ler o conteúdo da resposta como string
                    string jsonResult = response.Content.ReadAsStringAsync().Result;
                    var UserExist = JsonHelper.DeserializeJson<Wallet>(jsonResult);
                    return UserExist;
                }

                return new Wallet();
            }
            catch (Exception exApi)
            {
                clsFuncoes.LogSistema($"Erro na chamada /wallet do Opencashback. Mensagem: {exApi.StackTrace}", false, false);
                return new Wallet();
            }
        }

        /// <summary>
        /// Posts the serialized sale to /orders and maps a success body to SaleResponse; any other
        /// outcome returns an empty SaleResponse.
        /// </summary>
        public static SaleResponse CriarPedidoOpenCashBack(SaleRequest sale)
        {
            try
            {
                string url = baseUrl + "/orders";

                AddHeadersOpencashback();

                var solicitacao = JsonConvert.SerializeObject(sale);

                HttpResponseMessage response =
                    client.PostAsync(url, new StringContent(solicitacao, Encoding.UTF8, "application/json")).Result;

                if (response.IsSuccessStatusCode)
                {
                    string jsonResult = response.Content.ReadAsStringAsync().Result;
                    var saleResult = JsonHelper.DeserializeJson<SaleResponse>(jsonResult);

                    return saleResult;
                }

                return new SaleResponse();
            }
            catch (Exception exApi)
            {
                clsFuncoes.LogSistema($"Erro na chamada post /orders do Opencashback. Mensagem: {exApi.StackTrace}", false, false);
                return new SaleResponse();
            }
        }

        /// <summary>
        /// Sends a PATCH to /orders/{externalId} on its own client, setting the terminal and
        /// version headers on the request itself rather than on client defaults.
        /// </summary>
        public static EditSaleResponse EditarPedidoOpenCashBack(EditSaleRequest ediSaleRequest, string externalId)
        {
            try
            {
                string url = baseUrl + "/orders/" + externalId;
                using (var client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", GetToken());
                    var bodyJsonEdit = JsonConvert.SerializeObject(ediSaleRequest);
                    var request = new HttpRequestMessage(new HttpMethod("PATCH"), baseUrl + "/orders/" + externalId);
                    request.Content = new StringContent(bodyJsonEdit, Encoding.UTF8, "application/json");
                    request.Headers.Add("x-ock-terminal", clsObjetos.ockTerminalHeaderOpenCashBack);
                    request.Headers.Add("x-ock-up-version", clsObjetos.ockUpVersionHeaderOpenCashBack);

                    var response = client.SendAsync(request).Result;

                    if (response.IsSuccessStatusCode)
                    {
                        var jsonResult = response.Content.ReadAsStringAsync().Result;
                        // Null JSON values are skipped, so the matching properties keep their
                        // defaults instead of being set to null.
                        var settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
                        var retornoJson = JsonHelper.DeserializeJson<EditSaleResponse>(jsonResult, settings);

                        return retornoJson;
                    }

                    return new EditSaleResponse();
                }
            }
            catch (Exception exApi)
            {
                clsFuncoes.LogSistema($"Erro na chamada patch /orders do Opencashback. Mensagem: {exApi.StackTrace}", false, false);
                return new EditSaleResponse();
            }
        }

        /// <summary>
        /// Asks the service to send a two-factor token for the order. Only 201 Created counts as
        /// success, and any other status returns false.
        /// </summary>
        public static bool TokenDoisFatoresOpenCashBack(string externalId)
        {
            try
            {
                string url = baseUrl + "/orders/" + externalId + "/token";

                AddHeadersOpencashback();

                // No body is sent with this POST.
                HttpResponseMessage response = client.PostAsync(url, null).Result;

                return response.StatusCode == HttpStatusCode.Created;
            }
            catch (Exception exApi)
            {
                clsFuncoes.LogSistema($"Erro na chamada /orders/{{externalId}}/token do Opencashback. Mensagem: {exApi.StackTrace}", false, false);
                return false;
            }
        }

        /// <summary>
        /// Posts the token typed by the customer. Only 204 No Content counts as valid, so a 200
        /// with a body would still return false.
        /// </summary>
        public static bool ValidarTokenOpenCashBack(string externalId, string cellphoneToken)
        {
            try
            {
                TokenValidateRequest tokenValidateRequest = new TokenValidateRequest();
                tokenValidateRequest.Token = cellphoneToken;
                var bodyTokenValidate = JsonConvert.SerializeObject(tokenValidateRequest);

                string url = baseUrl + "/orders/" + externalId + "/token/validate";

                var content = new StringContent(bodyTokenValidate, Encoding.UTF8, "application/json");

                AddHeadersOpencashback();

                HttpResponseMessage response = client.PostAsync(url, content).Result;

                return response.StatusCode == HttpStatusCode.NoContent;
            }
            catch (Exception exApi)
            {
                clsFuncoes.LogSistema($"Erro na chamada /orders/{{externalId}}/token/validate do Opencashback. Mensagem: {exApi.StackTrace}", false, false);
                return false;
            }
        }

        /// <summary>
        /// Sets a fresh Bearer token on the shared client on every call, since the cached one may
        /// have been renewed. The terminal and version headers are added only once, so values
        /// changed later in clsObjetos are not picked up by this client.
        /// </summary>
        private static void AddHeadersOpencashback()
        {
            var token = GetToken();

            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);

            if (!client.DefaultRequestHeaders.Contains("x-ock-terminal"))
                client.DefaultRequestHeaders.Add("x-ock-terminal", clsObjetos.ockTerminalHeaderOpenCashBack);

            if (!client.DefaultRequestHeaders.Contains("x-ock-up-version"))
                client.DefaultRequestHeaders.Add("x-ock-up-version", clsObjetos.ockUpVersionHeaderOpenCashBack);
        }
    }
}
