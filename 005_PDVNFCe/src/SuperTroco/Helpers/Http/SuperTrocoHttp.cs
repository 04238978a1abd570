/*
 * Sends SuperTroco requests over HTTP and maps the replies onto response models for
 * authentication, pre-sale, sale and cancellation. Each method serializes the given object to JSON
 * and posts it to endPoint relative to uri, with the header value from Autorizacao.BasicAuth. It
 * logs the request and reply sizes, then deserializes the body into its own response type. The
 * four methods differ only in that target type, so a change to the request flow has to be repeated
 * in each one. No state is shared between calls, because every call builds its own HttpClient.
 */
using Newtonsoft.Json;
using PDVNFCe.SuperTroco.Helpers.Json.Models.Response.Autenticacao;
using PDVNFCe.SuperTroco.Helpers.Json.Models.Response.Cancelamento;
using PDVNFCe.SuperTroco.Helpers.Json.Models.Response.Prevenda;
using PDVNFCe.SuperTroco.Helpers.Json.Models.Response.Venda;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace PDVNFCe.SuperTroco.Helpers.Http
{
    public class SuperTrocoHttp
    {
        /// <summary>
        /// Posts the authentication request and returns the reply parsed as Autenticacao. The
        /// timeout is in seconds, 30 by default.
        /// </summary>
        public static async Task<Autenticacao> AutenticacaoToModel(
            object objeto,
            string uri,
            string endPoint,
            double timeout = 30)
        {
            try
            {
                HttpClient http = new HttpClient();
                // Bounds each request sent by this client. If the limit is exceeded, the post
                // fails with an exception instead of returning a model.
                http.Timeout = System.TimeSpan.FromSeconds(timeout);
                http.DefaultRequestHeaders.Add("Authorization", Autorizacao.BasicAuth);
                http.BaseAddress = new System.Uri(uri);
                string json = JsonConvert.SerializeObject(objeto);
                // Only the sizes of the outgoing JSON and of the reply, and the reply status, are
                // logged; their contents stay out of the system log.
                ZalreRo.Basicos.clsFuncoes.LogSistema("Envio ST: " + json.Length + " bytes", false, false);
                StringContent content = new StringContent(json, Encoding.UTF8, "application/json");
                // Blocking on Result waits here for the full reply. A failure surfaces as an
                // AggregateException that wraps the underlying error.
                HttpResponseMessage response = http.PostAsync(endPoint, content).Result;
                string result = response.Content.ReadAsStringAsync().Result;
                ZalreRo.Basicos.clsFuncoes.LogSistema("Resposta ST: " + (int)response.StatusCode + ", " + result.Length + " bytes", false, false);
                // The status code is only logged, not checked, so the body of an error reply is
                // also passed to the deserializer. Any fields that body lacks stay at their
                // defaults.
                Autenticacao model = JsonConvert.DeserializeObject<Autenticacao>(result);
                return model;
            }
            catch (System.Exception)
            {
                // Rethrows the same exception object with its stack trace intact, so callers see
                // timeouts, connection errors and JSON errors as they occurred.
                throw;
            }
        }

        /// <summary>
        /// Same flow as AutenticacaoToModel, with the reply parsed as Prevenda.
        /// </summary>
        public static async Task<Prevenda> PrevendaToModel(
            object objeto,
            string uri,
            string endPoint,
            double timeout = 30)
        {
            try
            {
                HttpClient http = new HttpClient();
                http.Timeout = System.TimeSpan.FromSeconds(timeout);
                http.DefaultRequestHeaders.Add("Authorization", Autorizacao.BasicAuth);
                http.BaseAddress = new System.Uri(uri);
                string json = JsonConvert.SerializeObject(objeto);
                ZalreRo.Basicos.clsFuncoes.LogSistema("Envio ST: " + json.Length + " bytes", false, false);
                StringContent content = new StringContent(json, Encoding.UTF8, "application/json");
                HttpResponseMessage response = http.PostAsync(endPoint, content).Result;
                string result = response.Content.ReadAsStringAsync().Result;
                ZalreRo.Basicos.clsFuncoes.LogSistema("Resposta ST: " + (int)response.StatusCode + ", " + result.Length + " bytes", false, false);
                Prevenda model = JsonConvert.DeserializeObject<Prevenda>(result);
                return model;
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same flow, with the reply parsed as Venda.
        /// </summary>
        public static async Task<Venda> VendaToModel(
            object objeto,
            string uri,
            string endPoint,
            double timeout = 30)
        {
            try
            {
                HttpClient http = new HttpClient();
                http.Timeout = System.TimeSpan.FromSeconds(timeout);
                http.DefaultRequestHeaders.Add("Authorization", Autorizacao.BasicAuth);
                http.BaseAddress = new System.Uri(uri);
                string json = JsonConvert.SerializeObject(objeto);
                ZalreRo.Basicos.clsFuncoes.LogSistema("Envio ST: " + json.Length + " bytes", false, false);
                StringContent content = new StringContent(json, Encoding.UTF8, "application/json");
                HttpResponseMessage response = http.PostAsync(endPoint, content).Result;
                string result = response.Content.ReadAsStringAsync().Result;
                ZalreRo.Basicos.clsFuncoes.LogSistema("Resposta ST: " + (int)response.StatusCode + ", " + result.Length + " bytes", false, false);
                Venda model = JsonConvert.DeserializeObject<Venda>(result);
                return model;
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same flow, with the reply parsed as Cancelamento.
        /// </summary>
        public static async Task<Cancelamento> CancelamentoToModel(
            object objeto,
            string uri,
            string endPoint,
            double timeout = 30)
        {
            try
            {
                HttpClient http = new HttpClient();
                http.Timeout = System.TimeSpan.FromSeconds(timeout);
                http.DefaultRequestHeaders.Add("Authorization", Autorizacao.BasicAuth);
                http.BaseAddress = new System.Uri(uri);
                string json = JsonConvert.SerializeObject(objeto);
                ZalreRo.Basicos.clsFuncoes.LogSistema("Envio ST: " + json.Length + " bytes", false, false);
                StringContent content = new StringContent(json, Encoding.UTF8, "application/json");
                HttpResponseMessage response = http.PostAsync(endPoint, content).Result;
                string result = response.Content.ReadAsStringAsync().Result;
                ZalreRo.Basicos.clsFuncoes.LogSistema("Resposta ST: " + (int)response.StatusCode + ", " + result.Length + " bytes", false, false);
                Cancelamento model = JsonConvert.DeserializeObject<Cancelamento>(result);
                return model;
            }
            catch (System.Exception)
            {
                throw;
            }
        }
    }
}
