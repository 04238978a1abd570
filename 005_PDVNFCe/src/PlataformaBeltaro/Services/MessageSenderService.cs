/*
 * Base for API-calling services. SendMessage builds a request, sends it through the injected
 * client, logs the exchange and deserializes the body into the requested type. In form-encoded
 * mode it always targets the token URL and flattens the request's properties into form fields.
 * Otherwise it appends the endpoint to the promotions URL and sends JSON. A body is attached only
 * for POST and PUT. Non-success statuses are logged but still deserialized and returned, and
 * exceptions are logged with their inner chain and then rethrown.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Linq;
using PDVNFCe.Basicos;
using PDVNFCe.PlataformaBeltaro.Infra.Http;
using PDVNFCe.PlataformaBeltaro.Util;

namespace PDVNFCe.PlataformaBeltaro.Services
{
    /// <summary>
    /// Serviço base para envio de mensagens HTTP
    /// </summary>
    public abstract class MessageSenderService
    {
        protected readonly IJsonDataSerializer _jsonDataSerializer;
        protected readonly IBouncyCastleHttpClient _httpClient;

        protected MessageSenderService(IJsonDataSerializer jsonDataSerializer, IBouncyCastleHttpClient httpClient)
        {
            this._jsonDataSerializer = jsonDataSerializer ?? throw new ArgumentNullException(nameof(jsonDataSerializer));
            _httpClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
        }
      
        /// <summary>
        /// Envia uma mensagem HTTP e retorna a resposta deserializada
        /// </summary>
        protected TResponse SendMessage<TResponse>(object request, HttpMethod method, string endpoint, Dictionary<string, string> headers = null, bool isFormUrlEncoded = false)
        {
            // The URL is computed before the try block so the catch can include it in its log. In
            // form-encoded mode the endpoint argument is ignored.
            var url = isFormUrlEncoded ? PlataformaBeltaroApiConstants.TOKEN_API_URL : PlataformaBeltaroApiConstants.PROMOCOES_API_URL + endpoint;
            try
            {
                var verb = MapHttpMethod(method);

                // The comparer is case-insensitive, so a caller header such as "accept" replaces
                // the default Accept instead of adding a second entry.
                var finalHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
                {
                    ["Accept"] = "application/json"
                };

                if (headers != null)
                {
                    foreach (var kv in headers)
                        finalHeaders[kv.Key] = kv.Value;
                }

                byte[] bodyBytes = null;
                string contentType = null;

                // GET and DELETE never carry a body, even when a request object is given.
                if (request != null && (method == HttpMethod.Post || method == HttpMethod.Put))
                {
                    if (isFormUrlEncoded)
                    {
                        var f = BuildFormUrlEncoded(ConvertToFormData(request));
                        bodyBytes = Encoding.UTF8.GetBytes(f);
                        contentType = "application/x-www-form-urlencoded";
                    }
                    else
                    {
                        var j = _jsonDataSerializer.Serialize(request);
                        // Only JSON bodies are logged; form-encoded bodies are not written to the
                        // log.
                        clsFuncoes.LogSistema("Json Envio Integração Beltaro classe:" + request.GetType().Name + " \r\n" + j + "\r\n end-point:" + url, isOracle: false, isErpCatalog: false);
                        bodyBytes = Encoding.UTF8.GetBytes(j);
                        contentType = "application/json; charset=utf-8";
                    }
                }

                var httpRequest = new Infra.Http.HttpRequest
                {
                    Method = verb,
                    Url = url,
                    Headers = finalHeaders,
                    Body = bodyBytes,
                    ContentType = contentType,
                    TimeoutSeconds = PlataformaBeltaroApiConstants.TIMEOUT
                };

                var httpResponse = _httpClient.Send(httpRequest);
                // A null body becomes an empty string, which Deserialize turns into
                // default(TResponse).
                var responseContent = httpResponse.BodyText ?? string.Empty;

                // A failing status does not throw. The body is still deserialized so that any
                // error fields reach the caller.
                if (!httpResponse.IsSuccessful)
                {
                    clsFuncoes.LogSistema(
                        $"Scanntech API Error - Status: {httpResponse.StatusCode}, Content: {responseContent}",
                        isOracle: false, isErpCatalog: false);
                }

                // Token responses are logged as a fixed placeholder instead of their content.
                clsFuncoes.LogSistema("Json Retorno Integração Beltaro classe:" + typeof(TResponse).Name + " \r\n" + (isFormUrlEncoded ? "[conteúdo de token omitido]" : responseContent) + "\r\n end-point:" + url, isOracle: false, isErpCatalog: false);
                return _jsonDataSerializer.Deserialize<TResponse>(responseContent);
            }
            catch (Exception ex)
            {
                // This catch also covers NotSupportedException from MapHttpMethod and errors from
                // serialization, sending and deserialization.
                clsFuncoes.LogSistema($"Erro ao enviar requisição para Scanntech API ({url}): {FormatarErroDetalhado(ex)}", isOracle: false, isErpCatalog: false);
                throw;
            }
        }

        /// <summary>
        /// Only GET, POST, PUT and DELETE are mapped. Any other verb throws before a request is
        /// built.
        /// </summary>
        private static string MapHttpMethod(HttpMethod method)
        {
            if (method == HttpMethod.Get) return "GET";
            if (method == HttpMethod.Post) return "POST";
            if (method == HttpMethod.Put) return "PUT";
            if (method == HttpMethod.Delete) return "DELETE";
            throw new NotSupportedException("HttpMethod não suportado: " + method.Method);
        }

        /// <summary>
        /// Joins pairs as key=value separated by '&amp;', URL-encoding both parts in UTF-8, with
        /// null values sent as empty. For example, {"grant_type":"password","username":"a b"}
        /// becomes "grant_type=password&amp;username=a+b".
        /// </summary>
        private static string BuildFormUrlEncoded(Dictionary<string, string> data)
        {
            var sb = new StringBuilder();
            bool first = true;
            foreach (var kv in data)
            {
                if (!first) sb.Append('&');
                sb.Append(HttpUtility.UrlEncode(kv.Key, Encoding.UTF8));
                sb.Append('=');
                sb.Append(HttpUtility.UrlEncode(kv.Value ?? string.Empty, Encoding.UTF8));
                first = false;
            }
            return sb.ToString();
        }
        /// <summary>
        /// Formata exceção completa (incluindo inner e AggregateException) para log
        /// </summary>
        private static string FormatarErroDetalhado(Exception ex)
        {
            if (ex == null) return string.Empty;

            var sb = new System.Text.StringBuilder();
            Exception current = ex;
            int depth = 0;

            // For an AggregateException, the nested aggregates are flattened and up to five inner
            // messages are joined with " | ". If there are none, the method falls back to the
            // outer exception's type and message.
            var aggregate = current as System.AggregateException;
            if (aggregate != null)
            {
                var inner = aggregate.Flatten().InnerExceptions;
                for (int i = 0; i < inner.Count && depth < 5; i++, depth++)
                {
                    if (sb.Length > 0) sb.Append(" | ");
                    sb.AppendFormat("[{0}] {1}: {2}", depth, inner[i].GetType().Name, inner[i].Message);
                }
                return sb.Length > 0 ? sb.ToString() : ex.GetType().Name + ": " + ex.Message;
            }

            // Otherwise it walks the InnerException chain up to depth five, producing text such as
            // "[0] HttpRequestException: x -> [1] IOException: y".
            while (current != null && depth < 5)
            {
                if (sb.Length > 0) sb.Append(" -> ");
                sb.AppendFormat("[{0}] {1}: {2}", depth, current.GetType().Name, current.Message);
                current = current.InnerException;
                depth++;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Converte objeto para dados form-urlencoded
        /// </summary>
        private Dictionary<string, string> ConvertToFormData(object obj)
        {
            var formData = new Dictionary<string, string>();
            // Reads the object's public instance properties through reflection.
            var properties = obj.GetType().GetProperties();
            
            foreach (var prop in properties)
            {
                var value = prop.GetValue(obj);
                // Properties with null values are skipped, so they produce no form field.
                if (value != null)
                {
                    var jsonAttr = prop.GetCustomAttributes(typeof(Newtonsoft.Json.JsonPropertyAttribute), false)
                                      .FirstOrDefault() as Newtonsoft.Json.JsonPropertyAttribute;
                    
                    // The field name comes from the JsonProperty name when one is present,
                    // otherwise from the lowercased property name. For example, a ClientId
                    // property without the attribute becomes "clientid".
                    var key = jsonAttr?.PropertyName ?? prop.Name.ToLower();
                    formData[key] = value.ToString();
                }
            }
            
            return formData;
        }
    }
}
