/*
 * Drives a Funcional Card PBM sale through the local PBM concentrator, using HTTP POST with JSON
 * bodies. IniciarSessao must run first, because it stores the token that the later calls send in a
 * Basic Authorization header. CapturaPreAutorizacaoPBM then fetches the sale for an authorization,
 * and ConverteRetorno uses it to fill operTEF with the paid values and the authorized products.
 * ConfirmaAutorizacaoPBM sends those products back through MontaSalesConfirmTransactionRequisicao
 * and stores the receipt and the final authorization, which AtualizaDadosVenda then reports
 * together with the NFC-e key and protocol. Each of the four public HTTP methods catches every
 * exception, shows a critical message, logs the endpoint with the exception and returns false.
 */
using Newtonsoft.Json;
using PDVNFCe.Basicos;
using PDVNFCe.ConcentradorPBM.FuncionalCard.DTO;
using PDVNFCe.ConcentradorPBM.NovoConcentradorPBM;
using PDVNFCe.Objetos;
using PDVNFCe.TEF;
using PDVNFCe.WS;
using System;
using System.Data;
using System.Globalization;
using static PDVNFCe.TEF.clsRespTEF.clsRespAutPBM;

namespace PDVNFCe.ConcentradorPBM.FuncionalCard
{
    public class FuncionalCard
    {
        /// <summary>
        /// Null until IniciarSessao stores a token. Calls made before that send the header as
        /// "Basic " with nothing after it.
        /// </summary>
        public string Token;
        public string UrlFuncional;
        /// <summary>
        /// The field initializer reads the configured IP when each instance is constructed. A later
        /// change to the parameter does not reach existing instances.
        /// </summary>
        public string UrlConcentrador = "http://" + clsParametros.CONCENTRADOR_PBM_IP;

        //Não é possível instanciar essa classe sem a url do PBM Funcional Card
        public FuncionalCard(string urlFuncional)
        {
            UrlFuncional = urlFuncional;
        }

        public bool IniciarSessao(string login, string password)
        {
            clsFuncoes.LogSistema("Método IniciarSessao da classe FuncionalCard", false, false);
            // Built before the try so that the catch block can include it in the log.
            string endpoint = UrlConcentrador + "/pbm/iniciarSessaoFuncional";

            try
            {
                // A fresh WebServiceUtils is created per call, so headers and the body never carry
                // over from a previous request.
                WebServiceUtils wsu = new WebServiceUtils(UrlConcentrador, string.Empty);

                wsu.Method = "POST";
                wsu.ContentType = "application/json";
                wsu.AcceptType = "application/json";
                wsu.timeOut = -1;
                wsu.jsonObject = new IniciarSessaoFuncionalRequisicao
                {
                    url = UrlFuncional,
                    login = login,
                    password = password
                };

                string retorno = wsu.CallRest(endpoint);
                // An empty or null-bodied response deserializes to null. The next line then
                // throws, and the catch returns false.
                var retornoJson = JsonConvert.DeserializeObject<IniciarSessaoFuncionalRetorno>(retorno);

                // A response without a token member leaves Token null, and the method still
                // reports success.
                this.Token = retornoJson.token;

                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Houve um erro ao se conectar com o Concentrador de PBMs!");
                clsFuncoes.LogSistema($"FuncionalCard.cs | endpoint: {endpoint} | erro: {ex}", false, false);
            }

            return false;
        }

        public string TratarAutorizacaoFuncionalCard(string autorization)
        {
            try
            {
                // Returns the decimal text of the long that ToLong produces. If any exception is
                // thrown, the input string is returned unchanged.
                return autorization.ToLong().ToString();
            }
            catch (Exception)
            {
                return autorization;
            }
        }

        public bool CapturaPreAutorizacaoPBM(ref clsOperTEF operTEF, string autorizacao, string dataCriacao, string cnpjLoja)
        {
            clsFuncoes.LogSistema("Método CapturaPreAutorizacaoPBM da classe FuncionalCard", false, false);
            string endpoint = UrlConcentrador + "/pbm/salesTransaction";

            try
            {
                WebServiceUtils wsu = new WebServiceUtils(UrlConcentrador, string.Empty);

                wsu.Method = "POST";
                wsu.ContentType = "application/json";
                wsu.AcceptType = "application/json";
                wsu.timeOut = -1;
                // Reuses the token stored by IniciarSessao. No session is opened here.
                wsu.Headers.Add("Authorization", "Basic " + Token);

                var data = Convert.ToDateTime(dataCriacao);

                var requisicao = new SalesTransactionRequisicao
                {
                    url = UrlFuncional,
                    authorizationID = TratarAutorizacaoFuncionalCard(autorizacao),
                    storeCode = cnpjLoja,
                };
                // Convert.ToDateTime parses with the current culture. Text it cannot parse throws
                // FormatException, which the catch turns into the generic connection message and
                // false.
                requisicao.SetCreatedAt(Convert.ToDateTime(dataCriacao));

                wsu.jsonObject = requisicao;

                string retorno = wsu.CallRest(endpoint);
                var retornoObj = JsonConvert.DeserializeObject<SalesTransactionRetorno>(retorno);

                // A null data or Sales_transaction throws here. That case is reported as a
                // connection error rather than with the concentrator's message.
                if (retornoObj.data.Sales_transaction.statusCode == "1")
                {
                    var erro = retornoObj.data.Sales_transaction.statusMessage;
                    clsFuncoes.Critica(erro);
                    clsFuncoes.LogSistema("FuncionalCard.cs | endpoint: " + endpoint + " | erro: " + erro, false, false);
                    return false;
                }

                // Copies the paid values and the authorized products into operTEF and into the
                // static FuncionalCardConfg values.
                if (!ConverteRetorno(ref operTEF, retornoObj))
                {
                    clsFuncoes.Critica("Houve um erro convertendo o retorno!");
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Houve um erro ao se conectar com o Concentrador de PBMs!");
                clsFuncoes.LogSistema($"FuncionalCard.cs | endpoint: {endpoint} | erro: {ex}", false, false);
            }

            return false;
        }

        public bool ConfirmaAutorizacaoPBM(ref clsOperTEF operTEF, string cnpjLoja)
        {
            clsFuncoes.LogSistema("Método ConfirmaAutorizacaoPBM da classe FuncionalCard", false, false);
            string endpoint = UrlConcentrador + "/pbm/salesConfirmTransaction";

            try
            {
                WebServiceUtils wsu = new WebServiceUtils(UrlConcentrador, string.Empty);

                wsu.Method = "POST";
                wsu.ContentType = "application/json";
                wsu.AcceptType = "application/json";
                wsu.timeOut = -1;
                wsu.Headers.Add("Authorization", "Basic " + Token);

                // The products come from operTEF.RespAutPBM.ProdsPBM, which ConverteRetorno fills.
                // CapturaPreAutorizacaoPBM must therefore have run on the same operTEF first.
                wsu.jsonObject = MontaSalesConfirmTransactionRequisicao(operTEF, cnpjLoja);

                string retorno = wsu.CallRest(endpoint);
                var retornoObj = JsonConvert.DeserializeObject<SalesConfirmTransactionRetorno>(retorno);

                // A rejection at confirmation is shown with Advertencia, whereas a rejection at
                // capture uses Critica.
                if (retornoObj.data.sales_confirmPreAuthorizedSale.statusCode == "1")
                {
                    var erro = retornoObj.data.sales_confirmPreAuthorizedSale.statusMessage;
                    clsFuncoes.Advertencia(erro);
                    clsFuncoes.LogSistema("FuncionalCard.cs | endpoint: " + endpoint + " | erro: " + erro, false, false);
                    return false;
                }

                // For example, "LINE1@LINE2" is stored as "LINE1\nLINE2". A null receipt throws
                // before anything is written, so the method returns false with operTEF unchanged.
                operTEF.RespPgto.sComprovanteLoja = retornoObj.data.sales_confirmPreAuthorizedSale.receipt.Replace("@", "\n");
                // Overwrites the captured authorization with the confirmed one. AtualizaDadosVenda
                // later sends this value.
                operTEF.RespAutPBM.sNrAutorizacaoPBM = retornoObj.data.sales_confirmPreAuthorizedSale.authorizationID;

                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Houve um erro ao se conectar com o Concentrador de PBMs!");
                clsFuncoes.LogSistema($"FuncionalCard.cs | endpoint: {endpoint} | erro: {ex}", false, false);
            }

            return false;
        }

        public bool AtualizaDadosVenda(ref clsOperTEF operTEF, DataRow dsNF, string cnpjLoja)
        {
            clsFuncoes.LogSistema("Método AtualizaDadosVenda da classe FuncionalCard", false, false);
            string endpoint = UrlConcentrador + "/pbm/salesUpdateInvoiceCode";

            try
            {
                WebServiceUtils wsu = new WebServiceUtils(UrlConcentrador, string.Empty);

                wsu.Method = "POST";
                wsu.ContentType = "application/json";
                wsu.AcceptType = "application/json";
                wsu.timeOut = -1;
                wsu.Headers.Add("Authorization", "Basic " + Token);
                // The machine's local date at the moment of this call is sent, not the sale's
                // creation date.
                string hoje = DateTime.Now.ToString("yyyy-MM-dd");
                var requisicao = new SalesUpdateInvoiceCodeRequisicao()
                {
                    storeCode = cnpjLoja,
                    invoiceCode = dsNF["chv_nfce"].ToString(),
                    authorizationID = TratarAutorizacaoFuncionalCard(operTEF.RespAutPBM.sNrAutorizacaoPBM),
                    saleDate = hoje,
                    invoiceAuthProtocol =  dsNF["aut_nfce"].ToString(),
                    url = UrlFuncional
                };

                wsu.jsonObject = requisicao;

                string retorno = wsu.CallRest(endpoint);

                var retornoObj = JsonConvert.DeserializeObject<SalesTransactionRetorno>(retorno);
               

                // The raw response is written to the system log, and the parsed object is not
                // inspected.
                clsFuncoes.LogSistema("RETORNO ATUALIZAÇÃO NOTA FUNCIONALCARD", false, false);
                clsFuncoes.LogSistema(retorno.ToString(), false, false);

                return false;
        }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Houve um erro ao se conectar com o Concentrador de PBMs!");
                clsFuncoes.LogSistema($"FuncionalCard.cs | endpoint: {endpoint} | erro: {ex}", false, false);
            }

            return false;
        }

        private bool ConverteRetorno(ref clsOperTEF operTEF, SalesTransactionRetorno retorno)
        {
            clsFuncoes.LogSistema("Método ConverteRetorno da classe FuncionalCard", false, false);
            // Zeroing first means that if the conversion on the next line throws, the shared value
            // is left at 0 rather than at the previous sale's amount.
            FuncionalCardConfg.vlrCartaoPBM = 0;
            FuncionalCardConfg.vlrCartaoPBM = retorno.data.Sales_transaction.cardPaidValue.ToDouble();
            operTEF.RespAutPBM.dblVlCartaoPBM = retorno.data.Sales_transaction.cardPaidValue.ToDouble();
            FuncionalCardConfg.vlrAvistaPBM = 0;
            FuncionalCardConfg.vlrAvistaPBM = retorno.data.Sales_transaction.moneyPaidValue.ToDouble();
            operTEF.RespAutPBM.dblVlAVistaPBM = retorno.data.Sales_transaction.moneyPaidValue.ToDouble();

            var products = retorno.data.Sales_transaction.products;
            // Products are appended to the existing ProdsPBM list, which is not cleared, so
            // converting the same response twice lists each item twice. A null products list
            // throws into the caller's catch.
            foreach(var item in products)
            {
                double percDesc = Convert.ToDouble(item.discount, CultureInfo.InvariantCulture);
                var prod = new clsMedicamentosPBM();
                prod.sCodigoMedicamento = item.ean;
                prod.sDescricaoMedicamento = item.description;
                prod.intQtdeAutorizada = item.quantity.ToInt32();
                // Converts the discount amount into a percentage of the maximum consumer price.
                // For example, a discount of 5 on a maxConsumerPrice of 20 gives 25. A
                // maxConsumerPrice of 0 yields Infinity or NaN, because this is double division.
                prod.dblPercDesc = (percDesc * 100) / item.maxConsumerPrice;
                prod.dblPrecoNaPBM = item.maxConsumerPrice;
                prod.dblVlPrecoLiquido = item.unitPrice;

                if(item.medicalPrescription != null)
                {
                    prod.intQtdeReceitada = item.medicalPrescription.quantity;
                    prod.sDtReceita = item.medicalPrescription.date;

                    if(item.medicalPrescription.prescriber != null)
                    {
                        var crmCro = item.medicalPrescription.prescriber.council;
                        prod.sCRMCRO = item.medicalPrescription.prescriber.registerNumber;
                        prod.sUFCRMCRO = item.medicalPrescription.prescriber.stateAbbr;
                        // Only the exact text "CRM" maps to tpDocCRM. Any other council, including
                        // null, becomes tpDocCRO.
                        prod.eTipoDocumentoCRMCRO = crmCro == "CRM" ? Objetos.enumTpDocCRMCRO.tpDocCRM : Objetos.enumTpDocCRMCRO.tpDocCRO;
                    }
                }

                operTEF.RespAutPBM.ProdsPBM.Add(prod);
            }

            return true;
        }

        private SalesConfirmTransactionRequisicao MontaSalesConfirmTransactionRequisicao(clsOperTEF operTEF, string cnpjLoja)
        {
            var salesConfirm = new SalesConfirmTransactionRequisicao()
            {
                url = UrlFuncional,
                authorizationID = TratarAutorizacaoFuncionalCard(operTEF.RespAutPBM.sNrAutorizacaoPBM),
                storeCode = cnpjLoja
            };

            // A new list is created on each build, so repeated confirmations do not resend earlier
            // items.
            salesConfirm.products = new System.Collections.Generic.List<SalesConfirmTransactionRequisicao.Product>();

            foreach(var item in operTEF.RespAutPBM.ProdsPBM)
            {
                var product = new SalesConfirmTransactionRequisicao.Product();
                product.ean = item.sCodigoMedicamento;
                product.maxConsumerPrice = item.dblPrecoNaPBM;
                product.unitPrice = item.dblVlPrecoLiquido;
                product.quantity = item.intQtdeAutorizada;

                // A prescription is attached only when a date was captured. The council is mapped
                // back to "CRM" or "CRO", mirroring ConverteRetorno.
                if (!string.IsNullOrEmpty(item.sDtReceita))
                {
                    product.medicalPrescription = new SalesConfirmTransactionRequisicao.MedicalPrescription()
                    {
                        date = item.sDtReceita,
                        quantity = item.intQtdeReceitada,
                        prescriber = new SalesConfirmTransactionRequisicao.Prescriber()
                        {
                            stateAbbr = item.sUFCRMCRO,
                            registerNumber = item.sCRMCRO,
                            council = item.eTipoDocumentoCRMCRO == Objetos.enumTpDocCRMCRO.tpDocCRM ? "CRM" : "CRO"
                        }
                    };
                }

                salesConfirm.products.Add(product);
            }

            return salesConfirm;
        }
    }
}
