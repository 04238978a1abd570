/*
 * Client for the Epharma routes of the PBM concentrator. Autenticar must run first because it
 * stores Token, and ValidarBeneficiario, ConsultarAutorizacaoPBM and FinalizarVenda each send that
 * Token as AuthToken. ValidarBeneficiario returns an eligibility token that the two transaction
 * calls pass on to CallRest. The authorization reply from ConsultarAutorizacaoPBM is the input
 * that FinalizarVenda turns into its request body. Each call creates a new WebServiceUtils,
 * catches every exception, reports it through clsFuncoes, and returns false or null.
 */
using System;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using Newtonsoft.Json;
using PDVNFCe.WS;

namespace PDVNFCe.ConcentradorPBM.Epharma
{
    using PDVNFCe.ConcentradorPBM.Epharma.DTO;

    public class Epharma
    {
        /// <summary>
        /// Stays null until Autenticar reads a reply; every later request sends it.
        /// </summary>
        public string Token;
        public string UrlEpharma;
        /// <summary>
        /// A field initializer, so CONCENTRADOR_PBM_IP is read once when each instance is built.
        /// Every endpoint path is appended to this value.
        /// </summary>
        public string UrlConcentrador = "http://" + clsParametros.CONCENTRADOR_PBM_IP;

        /// <summary>
        /// The methods below take their own url argument and do not read UrlEpharma.
        /// </summary>
        public Epharma(string urlEpharma)
        {
            UrlEpharma = urlEpharma;
        }


        /// <summary>
        /// Posts the credentials and keeps the returned token. Returns true only if the call
        /// succeeds and the reply has data. Any exception, including one from a reply without data,
        /// is shown through Critica and logged, returns false and leaves Token unchanged.
        /// </summary>
        public bool Autenticar(string login, string password, string cliente_id, string url)
        {
            string endpoint = UrlConcentrador + "/pbm/epharma/autenticacao";

            try
            {
                WebServiceUtils ws = new WebServiceUtils(UrlConcentrador, string.Empty);
                ws.Method = "POST";
                ws.ContentType = "application/json";
                ws.AcceptType = "application/json";
                ws.timeOut = -1;
                ws.jsonObject = new IniciarSessaoEpharmaRequisicao()
                {
                    username = login,
                    password = password,
                    clientId = cliente_id
                };

                string response = ws.CallRest(endpoint, url, "");

                var iniciarSessaoEpharmaRetorno = JsonConvert.DeserializeObject<IniciarSessaoEpharmaRetorno>(response);

                Token = iniciarSessaoEpharmaRetorno.data.token;

                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Autenticar - Erro ao conectar com Concentrador de PBMs - e-Pharma");
                clsFuncoes.LogSistema($"Epharma.cs | endpoint: {endpoint} | erro: {ex}", false, false);
            }

            return false;
        }

        /// <summary>
        /// Returns data.token for the beneficiary. convenio and beneficiario are placed in the path
        /// as given: for example, 12 and 345 give .../convenio/12/beneficiario/345/validacao.
        /// </summary>
        public string ValidarBeneficiario(string convenio, string beneficiario, string url)
        {
            string endpoint = UrlConcentrador + "/pbm/epharma/convenio/" + convenio + "/beneficiario/" + beneficiario + "/validacao";
            RetornoBeneficiario retornoBeneficiario = null;

            try
            {
                WebServiceUtils ws = new WebServiceUtils(UrlConcentrador, string.Empty);
                ws.AuthToken = Token;
                ws.Method = "GET";
                ws.AcceptType = "application/json";
                ws.ContentType = "application/json";
                ws.jsonObject = null;

                string JSONresponse = ws.CallRest(endpoint, url, "");

                // The raw reply is logged before it is parsed, so a body that fails to deserialize
                // is still recorded.
                clsFuncoes.LogSistema("ConvenioApi - JSONresponse" + JSONresponse, false, false);

                retornoBeneficiario = JsonConvert.DeserializeObject<RetornoBeneficiario>(JSONresponse);
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("ValidarBeneficiario - Erro ao conectar com Concentrador de PBMs - e-Pharma");
                clsFuncoes.LogSistema($"Epharma.cs | endpoint: {endpoint} | erro: {ex}", false, false);
            }

            // A failed call, missing data or missing token all give null here.
            return retornoBeneficiario?.data?.token;
        }

        /// <summary>
        /// Looks up an authorization by its id and the store CNPJ, and passes the eligibility token
        /// to CallRest. Returns null after any exception, so check the result before passing it to
        /// FinalizarVenda.
        /// </summary>
        public RetornoConsultaAutorizacao ConsultarAutorizacaoPBM(string autorizacao, string cnpj, string url, string elegibilityToken)
        {
            RetornoConsultaAutorizacao retornoConsultaAutorizacao = null;
            string endpoint = UrlConcentrador + "/pbm/epharma/transacao/autorizacao/" + autorizacao + "/cnpj/" + cnpj;

            try
            {
                WebServiceUtils ws = new WebServiceUtils(UrlConcentrador, string.Empty);
                ws.AuthToken = Token;
                ws.Method = "GET";
                ws.AcceptType = "application/json";
                ws.ContentType = "application/json";
                ws.jsonObject = null;

                string JSONresponse = ws.CallRest(endpoint, url, elegibilityToken);

                clsFuncoes.LogSistema("ConvenioApi - JSONresponse" + JSONresponse, false, false);

                retornoConsultaAutorizacao = JsonConvert.DeserializeObject<RetornoConsultaAutorizacao>(JSONresponse);
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("ConsultarAutorizacao - Erro ao conectar com Concentrador de PBMs - e-Pharma");
                clsFuncoes.LogSistema($"Epharma.cs | endpoint: {endpoint} | erro: {ex}", false, false);
            }

            return retornoConsultaAutorizacao;
        }

        /// <summary>
        /// Posts the finished sale. A reply that carries an error is still returned, after
        /// Advertencia shows the error and the messages are logged. The result is null only if an
        /// exception happens before the reply has been parsed.
        /// </summary>
        public RetornoFinalizarVenda FinalizarVenda(string cnpjLoja, string chaveNFCe, string url, string elegibilityToken, RetornoConsultaAutorizacao respostaConsultaAutorizacao)
        {
            RetornoFinalizarVenda respostaFinalizarVenda = null;
            string endpoint = UrlConcentrador + "/pbm/epharma/transacao/venda";

            try
            {
                WebServiceUtils ws = new WebServiceUtils(UrlConcentrador, string.Empty);
                ws.AuthToken = Token;
                ws.Method = "POST";
                ws.ContentType = "application/json";
                ws.AcceptType = "application/json";
                ws.timeOut = -1;
                // The body is built inside the try block, so an authorization reply that is null
                // or lacks data or items is caught here as an exception.
                ws.jsonObject = MontaFinalizarVendaRequisicao(cnpjLoja, chaveNFCe, respostaConsultaAutorizacao);

                string JSONresponse = ws.CallRest(endpoint, url, elegibilityToken);

                respostaFinalizarVenda = JsonConvert.DeserializeObject<RetornoFinalizarVenda>(JSONresponse);

                if (respostaFinalizarVenda.error != null)
                {
                    clsFuncoes.Advertencia(respostaFinalizarVenda.error.ToString());
                    clsFuncoes.LogSistema("Epharma.cs | endpoint: " + endpoint + " | erro: " + respostaFinalizarVenda.messages.ToString(), false, false);
                }
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("FinalizarVenda - Erro ao conectar com Concentrador de PBMs - e-Pharma");
                clsFuncoes.LogSistema($"Epharma.cs | endpoint: {endpoint} | erro: {ex}", false, false);
            }

            return respostaFinalizarVenda;
        }

        /// <summary>
        /// Builds the sale request. authorizationId and storeSequenceId are turned into strings,
        /// the fiscal document is typed as NFCe and carries the key, and the authorized items are
        /// copied in order. Throws if the reply, its data or data.items is null.
        /// </summary>
        private FinalizarVendaRequisicao MontaFinalizarVendaRequisicao(string cnpjLoja, string chaveNFCe, RetornoConsultaAutorizacao respostaConsultaAutorizacao)
        {
            FinalizarVendaRequisicao finalizarVendaRequisicao = new FinalizarVendaRequisicao()
            {
                authorizationId = respostaConsultaAutorizacao.data.authorizationId.ToString(),
                storeSequenceId = respostaConsultaAutorizacao.data.storeSequenceId.ToString(),
                storeCnpj = cnpjLoja
            };

            // fiscalReceipt and fiscalPrinter are left null; only electronicKey identifies the
            // document.
            FinalizarVendaRequisicao.FiscalDocument fiscalDocument = new FinalizarVendaRequisicao.FiscalDocument()
            {
                fiscalDocumentType = enumTipoDocumentoFiscalEpharma.NFCe.GetHashCode(),
                electronicKey = chaveNFCe
            };

            finalizarVendaRequisicao.fiscalDocument = fiscalDocument;

            finalizarVendaRequisicao.items = new System.Collections.Generic.List<FinalizarVendaRequisicao.Item>();

            foreach (RetornoConsultaAutorizacao.Item item in respostaConsultaAutorizacao.data.items)
            {
                // quantity takes approvedQuantity, so only the approved amount is sent.
                // rejectionReason, unitAcquisitionPrice and retailTransferValue are not sent.
                FinalizarVendaRequisicao.Item finalizarVendaProduto = new FinalizarVendaRequisicao.Item()
                {
                    storeMaximumPrice = item.storeMaximumPrice,
                    storePrice = item.factoryPrice,
                    categoryId = item.categoryId,
                    productName = item.productName,
                    salePrice = item.salePrice,
                    ean = item.ean,
                    quantity = item.approvedQuantity
                };

                finalizarVendaRequisicao.items.Add(finalizarVendaProduto);
            }

            return finalizarVendaRequisicao;
        }
    }
}
