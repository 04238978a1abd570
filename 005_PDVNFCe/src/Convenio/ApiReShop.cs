/*
 * Connects the point-of-sale to a remote loyalty and discount service over HTTP with JSON, through
 * two WebServiceUtils clients. One client handles calls made during a sale; the other, created
 * only by the constructor that takes a true CargaDados flag, uploads batches of closed sales.
 * During a sale the caller runs ConsultaClienteReshop, then EnviaDadosConsultaCampanha for each
 * item, then EnviaDadosProcessaOperacao at closing. Those calls share Token, NrLoja, CodVendedor,
 * the chosen campaigns and coupon, and NSU_VendaAtiva, which is also stored on the sale row.
 * EnviaDadosProcessaOperacaoDevolucao cancels a sale's NSU, and ConsolidarVendas uploads unsent
 * sales, then writes each sale id to a table that later runs skip. The nested classes are the
 * request and reply shapes that Newtonsoft.Json maps.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using PDVNFCe.WS;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using PDVNFCe.Basicos;
using PDVNFCe.Forms;

namespace PDVNFCe.Convenio
{
    /// <summary>
    /// Instance state carries what one call leaves for the next: the bearer tokens, the operator's
    /// campaign and coupon choices, the redemption password and amount, and the transaction number
    /// of the sale in progress.
    /// </summary>
    public class ApiReShop
    {
        /// <summary>
        /// Base address cache shared by ObtemUrlReshop and ObtemUrlReshopCarga. Both methods read
        /// and write this one field, and each constructor calls only one of them.
        /// </summary>
        private string url = string.Empty;
        private string User = string.Empty;
        private string pwd = string.Empty;
        /// <summary>
        /// Client for the sale-time endpoints. It is created only when the default constructor
        /// resolves a non-empty URL, so it stays null on instances built for bulk loading or with
        /// no valid address configured.
        /// </summary>
        private WebServiceUtils ws;
        /// <summary>
        /// Client for the bulk-upload endpoints. It is created only by ApiReShop(true) when the
        /// bulk-load URL resolves; AcessaTokenConsolida, EnviaConsolidacaoVendas and
        /// FinalizaConsolidacaoVendas all go through it.
        /// </summary>
        private WebServiceUtils wsCarga;
        public bool utilizaDescReshop = false;
        /// <summary>
        /// Password typed in the redemption dialog opened by ConsultaClienteReshop.
        /// EnviaDadosProcessaOperacao copies it into SenhaAutorizacao, and ProcessaOperacao
        /// replaces it with asterisks in its log copy.
        /// </summary>
        public string senhaDoResgate = string.Empty;
        /// <summary>
        /// Redemption amount returned by the same dialog, cast to float, and sent as
        /// ValorResgateFidelidade when the sale is processed.
        /// </summary>
        public float vlrResgateFidelidade = 0;
        
        /// <summary>
        /// Retorna o Token de acesso caso esteja vazio retorna null.
        /// </summary>
        public string Token { get; private set; }

        /// <summary>
        /// Document last passed to ConsultaClienteReshop. It is assigned before the request starts,
        /// so it holds the value even when the lookup throws.
        /// </summary>
        public string CpfCliente { get; private set; }

        /// <summary>
        /// Coupon code typed in the campaign presentation screen. It is copied into Promocode on
        /// every campaign query that this instance builds.
        /// </summary>
        public string PromoCode { get; private set; } = null;

        public string token_type { get; private set; }

        /// <summary>
        /// Transaction number of the sale in progress. A new token or a registered-customer lookup
        /// clears it, and each campaign query overwrites it first from the sale row and then from
        /// the reply. When non-empty it is preferred over the stored NSU_VND for processing,
        /// confirming and cancelling.
        /// </summary>
        public string NSU_VendaAtiva { get; private set; } = "";

        /// <summary>
        /// Service user name, read from configuration by both constructors and posted as a form
        /// field by AcessaToken.
        /// </summary>
        public string Usuario { get; private set; } = null;

        /// <summary>
        /// Service password, read from configuration by both constructors and posted by AcessaToken
        /// alongside Usuario.
        /// </summary>
        public string PwdUser { get; private set; } = null;

        /// <summary>
        /// Store code set by the caller and null until then. It goes into the query string of the
        /// lookup, statement, cancel and confirm calls, and into CodigoLoja of each campaign query.
        /// </summary>
        public string NrLoja { get; set; } = null;

        /// <summary>
        /// Campaign ids ticked by the operator in the presentation screen. Each id becomes one
        /// Campanhasopcionais entry of the next campaign query; null means none are sent.
        /// </summary>
        public List<int> IdCampanhaOpc { get; set; } = null;

        /// <summary>
        /// Base URL resolved by the default constructor; it stays empty when no valid address is
        /// configured, and PreencheDadosBuscaDesc then logs a support message.
        /// </summary>
        public string UrlReshop { get; private set; } = "";
        
        /// <summary>
        /// Base URL resolved by ApiReShop(true); it stays empty when the bulk-load key is missing
        /// or invalid.
        /// </summary>
        public string UrlReshopCarga { get; private set; } = "";

        /// <summary>
        /// Seller code set by the caller. It is appended to lookup queries, and
        /// EnviaDadosConsultaCampanha calls ToString on it, so it has to be set before a campaign
        /// query.
        /// </summary>
        public string CodVendedor { get; set; } = null;

        /// <summary>
        /// Set by ConsultaClienteReshop from the reply's ClienteCadastrado flag.
        /// </summary>
        public bool ClienteCadastrado { get; private set; } = false;

        /// <summary>
        /// Set to true by ConsultaClienteReshop whenever the reply is read, registered customer or
        /// not.
        /// </summary>
        public bool ClienteConsultado { get; private set; } = false;

        /// <summary>
        /// Copied from the reply's Fidelizado flag, and only when the customer is registered;
        /// otherwise it keeps its previous value.
        /// </summary>
        public bool EhClienteFidelizado { get; private set; } = false;

        /// <summary>
        /// When true, EnviaDadosConsultaCampanha still queries campaigns, but it leaves the
        /// caller's discount unchanged and does not store the NSU on the sale.
        /// </summary>
        public bool SePBM { get; set; } = false;
        
        /// <summary>
        /// Bearer token for the bulk-upload endpoints, held apart from Token. It is set by
        /// AcessaTokenConsolida and sent by EnviaConsolidacaoVendas and FinalizaConsolidacaoVendas.
        /// </summary>
        private string TokenConsolida {get; set; } = null;
        /// <summary>
        /// Discount engine read from branch configuration. Only the values ambos and reshop let
        /// either constructor set up a client, a URL and credentials.
        /// </summary>
        public Objetos.enumMotorDesconto TipoDescontoAplicado { get; private set; }

        /// <summary>
        /// Subtotal discount from the last campaign reply that activated a campaign whose item list
        /// was present but empty. AtualizaNsuVenda writes it into the sale's vlr_desc.
        /// </summary>
        public double ValorCashBack { get; private set; } = 0;

        /// <summary>
        /// Retorna a URL do Reshop Web Service,
        /// devem ser configuradas nas Opções Especiais do PDV as chaves:
        /// 
        /// RESHOP_URL - URL do Reshop caso este ambiente seja consolidado.
        /// RESHOP_URL_FIL - URL do Reshop caso este n seja consolidado.
        /// 
        /// 
        /// Nota.: Caso nehuma seja informada ou possua alguma inválida
        /// retorna vazio
        /// 
        /// </summary>
        /// <returns></returns>
        private string ObtemUrlReshop() {

            // The main configured URL is tried first and is dropped back to empty when ehURLValida
            // rejects it, so the fallback below still gets its turn.
            if (string.IsNullOrEmpty(this.url))
            {
                this.url = PDVNFCe.Objetos.clsParametros.RESHOP_URL;

                if (!clsFuncoes.ehURLValida(this.url))
                {
                    this.url = string.Empty;
                }

            }

            // The fallback key is read only when the first key produced nothing usable; when both
            // fail, the result is empty and the constructor creates no client.
            if (string.IsNullOrEmpty(this.url))
            {
                this.url = PDVNFCe.Objetos.clsParametros.RESHOP_URL_FIL;

                if (!clsFuncoes.ehURLValida(this.url))
                {
                    this.url = string.Empty;
                }

            }

            if (this.url.Length > 0 && this.url.Last() != '/')
                this.url += "";


            // The cached value is returned, so a later call on the same instance skips both
            // configuration reads.
            return this.url;

        }

        /// <summary>
        /// Retorna a URL do Reshop Web Service de Carga,
        /// devem ser configuradas nas Opções Especiais do PDV as chaves:
        /// 
        /// RESHOP_URL_FIL_CONSOLID_VND - URL do Reshop caso este n seja consolidado e use a carga de vendas.
        /// 
        /// 
        /// Nota.: Caso nehuma seja informada ou possua alguma inválida
        /// retorna vazio
        /// 
        /// </summary>
        /// <returns></returns>
        private string ObtemUrlReshopCarga()
        {

            // This resolver reads the same url field as ObtemUrlReshop, so the bulk-load key is
            // consulted only while that field is still empty. ApiReShop(true) calls only this
            // resolver, so it starts from an empty field.
            if (string.IsNullOrEmpty(this.url))
            {
                // The bulk-load key is the only source here: there is no fallback key, and an
                // invalid address leaves the result empty.
                this.url = PDVNFCe.Objetos.clsParametros.RESHOP_URL_FIL_CONSOLID_VND;

                if (!clsFuncoes.ehURLValida(this.url))
                {
                    this.url = string.Empty;
                }

            }
            
            if (this.url.Length > 0 && this.url.Last() != '/')
                this.url += "";


            return this.url;

        }


        /// <summary>
        /// No construtor da classe ApiReShop,
        /// a URL onde o serviço Reshop está hospedado e os dados de acesso
        /// são obtidos das Opções Especiais do PDV.
        /// </summary>
        public ApiReShop()
        {
            // The engine setting is read before anything else. For any value other than ambos or
            // reshop, the instance ends up with no client, no URL and no credentials.
            TipoDescontoAplicado = PDVNFCe.Objetos.clsParametros.MOTOR_DE_DESCONTO_FILIAL;

            if (TipoDescontoAplicado == PDVNFCe.Objetos.enumMotorDesconto.ambos || TipoDescontoAplicado == Objetos.enumMotorDesconto.reshop)
            {
                string URL = string.Empty;

                // The main URL is resolved and copied to UrlReshop, which the
                // PreencheDadosBuscaDesc call below checks.
                URL = ObtemUrlReshop();

                UrlReshop = URL;
                
                if (UrlReshop != "")
                {
                    // The client is built on the resolved base address; each request method then
                    // appends its own path to ws.Url.
                    ws = new WebServiceUtils(URL, "");
                }

                // The credentials are loaded before the token request that the constructor makes
                // next.
                Usuario = PDVNFCe.Objetos.clsParametros.RESHOP_USER;
                PwdUser = PDVNFCe.Objetos.clsParametros.RESHOP_SENHA;

                //Preenche usuario e password caso ainda nao existam.
                PreencheDadosBuscaDesc();

            }
        }

        /// <summary>
        /// No construtor da classe ApiReShop para carga de dados,
        /// a URL onde o serviço Reshop está hospedado e os dados de acesso
        /// são obtidos das Opções Especiais do PDV.
        /// </summary>
        public ApiReShop(bool CargaDados)
        {
            // This constructor applies the same engine check, but it resolves the bulk-load
            // address and requests the bulk-load token instead of the sale-time one.
            TipoDescontoAplicado = PDVNFCe.Objetos.clsParametros.MOTOR_DE_DESCONTO_FILIAL;

            if (TipoDescontoAplicado == PDVNFCe.Objetos.enumMotorDesconto.ambos || TipoDescontoAplicado == Objetos.enumMotorDesconto.reshop)
            {
                // With CargaDados false, the constructor returns right after reading the engine,
                // leaving both clients, the URLs and the credentials unset.
                if (!CargaDados)
                {
                    return;
                }

                string URL = string.Empty;

                // The bulk-load URL is resolved and copied to UrlReshopCarga, which
                // PreencheDadosEnviaConsolid checks.
                URL = ObtemUrlReshopCarga();

                UrlReshopCarga = URL;

                if (UrlReshopCarga != "")
                {
                    // wsCarga is built on the bulk-load base address; the sale-time client ws
                    // stays null on this instance.
                    wsCarga = new WebServiceUtils(URL, "");
                }

                Usuario = PDVNFCe.Objetos.clsParametros.RESHOP_USER;
                PwdUser = PDVNFCe.Objetos.clsParametros.RESHOP_SENHA;

                //Preenche usuario e password caso ainda nao existam.
                PreencheDadosEnviaConsolid();
            }
        }

        /// <summary>
        /// Realiza a conexão com o Reshop, dependendo dos dados de acesso
        /// retorna Verdadeiro caso a conexão seja bem sucedida e o Token seja gerado
        /// </summary>
        /// <returns>Verdadeiro caso a conexão seja bem sucedida e o Token seja gerado</returns>
        public bool AcessaToken() {

            // retorno stays false unless the reply is read and the token fields are assigned.
            bool retorno = false;

            StringBuilder urlBuild;

            try {

                // The token endpoint takes a form-encoded POST and returns JSON, so the method
                // sets the content and accept types on the shared client before the call.
                ws.Method = "POST";

                urlBuild = new StringBuilder(ws.Url);
                urlBuild.Append("/token");

                ws.ContentType = "application/x-www-form-urlencoded";
                ws.AcceptType = "application/json";

                // Params is cleared first because the same client object keeps the parameters of
                // earlier calls. The three fields form a password-grant body: user, password and
                // grant_type=password.
                ws.Params.Clear();
                ws.Params.Add("username", this.Usuario);
                ws.Params.Add("password", this.PwdUser);
                ws.Params.Add("grant_type", "password");

                // The full URL is ws.Url followed by /token; the reply text comes back as a string
                // that is parsed next.
                string retornoCons = ws.CallWebService(urlBuild.ToString(), true);

                // A reply that is not valid JSON, or any exception from the call, lands in the
                // catch below, and the method then returns false.
                ResultToken oResult = Newtonsoft.Json.JsonConvert.DeserializeObject<ResultToken>(retornoCons);

                clsFuncoes.LogSistema("AcessaToken", false, false);
                clsFuncoes.LogSistema("AcessaToken RETORNO: " + oResult?.error_description, false, false);

                if (oResult.error_description != "")
                {
                    NSU_VendaAtiva = "";
                    // The token obtained here feeds the Bearer header of each sale-time request
                    // that follows.
                    Token = oResult.access_token;
                    token_type = oResult.access_token;
                    retorno = true;
                }

            }
            catch (Exception excep) {
                // Failures are only logged; callers learn of them through the false return value.
                clsFuncoes.LogSistema("Erro ao executar o método AcessaToken \n" + excep.Message, false, false);
            }

            return retorno;

        }

        /// <summary>
        /// Consulta o cliente no Reshop e apresenta as campanhas ou o resgate de fidelidade.
        /// </summary>
        /// 
        /// <param name="IdFidelidadeCliente">
        /// CPF ou CNPJ do cliente.
        /// </param>
        /// <param name="owner">
        /// Formulário dono das telas apresentadas.
        /// </param>
        /// <param name="ehResgate">
        /// Indica se deve apresentar a tela de resgate de fidelidade.</param>
        /// <param name="valorRecebimento">
        /// Valor do recebimento usado no resgate.</param>
        /// <returns>Verdadeiro caso faça a consulta sem erros e falso em caso de erro.</returns>
        public bool ConsultaClienteReshop(string IdFidelidadeCliente, Form owner, bool ehResgate = false, double valorRecebimento = 0)
        {
            // The method returns true once the reply has been read, even for an unregistered
            // document; false means an exception was raised.
            bool retorno = false;
            StringBuilder urlBuild;

            // CpfCliente is assigned before the request, so it is kept even if the lookup fails.
            CpfCliente = IdFidelidadeCliente;

            try
            {

                // This is a GET whose parameters travel in the query string, built by hand on top
                // of the base URL.
                ws.Method = "GET";

                urlBuild = new StringBuilder(ws.Url);
                urlBuild.Append("/api/fidelidade/ConsultaCliente?");

                ws.ContentType = "application/x-www-form-urlencoded";
                ws.AcceptType = "application/json";
                // The Bearer header uses the Token obtained when the instance was constructed.
                ws.AuthToken = "Bearer " + Token;

                // Params is cleared so that the form fields of earlier calls, such as the token
                // credentials, are not sent along.
                ws.Params.Clear();
                urlBuild.AppendFormat("documentoFidelidade={0}",IdFidelidadeCliente);
                urlBuild.AppendFormat("&codigoLoja={0}", NrLoja);
                urlBuild.AppendFormat("&codigoVendedor={0}", CodVendedor);
                // consultaCompleta is sent as the fixed text false.
                urlBuild.AppendFormat("&consultaCompleta={0}", "false");

                clsFuncoes.LogSistema("Reshop - ConsultaCliente \n" + urlBuild.ToString(), false, false);
                string retornoCons = ws.CallRest(urlBuild.ToString());

                // The reply is mapped to ConsultaCliente; its lists start empty when the JSON
                // omits them, because that class's constructor creates them.
                ConsultaCliente oResult = Newtonsoft.Json.JsonConvert.DeserializeObject<ConsultaCliente>(retornoCons);

                clsFuncoes.LogSistema("VerificaCliente RESHOP ENVIO: DocumentoFidelidade=" + IdFidelidadeCliente, false, false);
                clsFuncoes.LogSistema("VerificaCliente RESHOP RETORNO: " + retornoCons, false, false);

                // The whole reply object is also written to the log through GeraLogObjeto.
                clsFuncoes.GeraLogObjeto<ConsultaCliente>(oResult);

                // Both branches mark the lookup as done and return true. Only a registered
                // customer clears NSU_VendaAtiva and records the Fidelizado flag.
                if (oResult.ClienteCadastrado) {
                    EhClienteFidelizado = oResult.Fidelizado;
                    NSU_VendaAtiva = string.Empty;
                    ClienteConsultado = true;
                    ClienteCadastrado = true;
                    retorno = true;
                }
                else
                {
                    ClienteConsultado = true;
                    ClienteCadastrado = false;
                    retorno = true;
                }

                if (oResult != null)
                {
                    // ehResgate chooses the dialog. The redemption screen receives
                    // valorRecebimento and returns a password and an amount; the presentation
                    // screen returns the ticked campaign ids and a coupon code.
                    if (ehResgate)
                    {
                        // The dialog is built from the full reply, so it can show the balances and
                        // redemption settings that the reply carries.
                        frmResgateFidelidadeReshop frmResgate = new frmResgateFidelidadeReshop(oResult, valorRecebimento);

                        // ShowDialog is modal, so the fields read on the next lines hold what the
                        // operator left when the dialog closed.
                        frmResgate.ShowDialog(owner);
                        this.senhaDoResgate = frmResgate.senhaResgate;
                        // The dialog's amount is cast to float to fit vlrResgateFidelidade, which
                        // is later sent as ValorResgateFidelidade.
                        this.vlrResgateFidelidade = (float)frmResgate.vlrResgateFidelidade;
                        frmResgate = null;
                    }
                    else
                    {
                        // The presentation screen receives the reply, including its
                        // CampanhasOpcionais list of offered campaigns.
                        frmApresentaReshop frmAprReshop = new frmApresentaReshop(oResult);
                        frmAprReshop.ShowDialog(owner);

                        //Captura os codigos das Campanhas selecionadas pelo operador.
                        IdCampanhaOpc = frmAprReshop.IdCampanhaReshop;
                        // The coupon code replaces any earlier PromoCode, so the next campaign
                        // query carries the value from this screen.
                        PromoCode = frmAprReshop.CupomDesconto;

                        frmAprReshop = null;
                    }
                }

            }
            catch (Exception excep)
            {
                // The log text names VerificaCliente; retorno keeps false when the exception
                // happens before it is set.
                clsFuncoes.LogSistema("Erro ao executar o método VerificaCliente \n" + excep.Message, false, false);
            }

            return retorno;

        }

        /// <summary>
        /// Consulta as campanhas do cliente.
        /// </summary>
        /// 
        /// <param name="IdFidelidadeCliente">
        /// CPF ou CNPJ do cliente.
        /// </param>
        /// <returns>Verdadeiro caso faça a consulta sem erros e falso em caso de erro.</returns>
        private bool ConsultaClienteCampanhaReshop(string IdFidelidadeCliente)
        {
            bool retorno = false;
            StringBuilder urlBuild;

            try
            {

                // This GET follows the same pattern as ConsultaClienteReshop, but its query string
                // carries only the customer document.
                ws.Method = "GET";

                urlBuild = new StringBuilder(ws.Url);
                urlBuild.Append("/api/fidelidade/ConsultaClienteCampanha?");

                ws.ContentType = "application/x-www-form-urlencoded";
                ws.AcceptType = "application/json";
                // The request is authorised with the sale-time Token, like the other sale-time
                // calls.
                ws.AuthToken = "Bearer " + Token;

                ws.Params.Clear();
                urlBuild.AppendFormat("documentoFidelidade={0}", IdFidelidadeCliente);

                clsFuncoes.LogSistema("Reshop - ConsultaCliente \n" + urlBuild.ToString(), false, false);
                // This call goes through CallWebService with the flag true, while
                // ConsultaClienteReshop uses CallRest.
                string retornoCons = ws.CallWebService(urlBuild.ToString(), true);

                // The reply is mapped to RetornoCampanha, whose constructor starts every list
                // empty.
                RetornoCampanha oResult = Newtonsoft.Json.JsonConvert.DeserializeObject<RetornoCampanha>(retornoCons);

                clsFuncoes.LogSistema("VerificaCliente RESHOP ENVIO: DocumentoFidelidade=" + IdFidelidadeCliente, false, false);
                clsFuncoes.LogSistema("VerificaCliente RESHOP RETORNO: " + retornoCons, false, false);

                retorno = false;
            }
            catch (Exception excep)
            {
                clsFuncoes.LogSistema("Erro ao executar o método VerificaCliente \n" + excep.Message, false, false);
            }

            return retorno;

        }

        /// <summary>
        /// Consulta o extrado de pontos do cliente.
        /// </summary>
        /// <param name="IdFidelidadeCliente"></param>
        /// <returns>Verdadeiro caso a operação ocorra sem erros e falso caso contrário.</returns>
        private bool ConsultaExtratoFidelidade(string IdFidelidadeCliente)
        {
            bool retorno = false;
            StringBuilder urlBuild;

            try
            {

                // This GET follows the same pattern as the customer lookup, with the document,
                // store and seller codes in the query string.
                ws.Method = "GET";

                urlBuild = new StringBuilder(ws.Url);
                urlBuild.Append("/api/Fidelidade/ExtratoFidelidade?");

                ws.ContentType = "application/x-www-form-urlencoded";
                ws.AcceptType = "application/json";
                ws.AuthToken = "Bearer " + Token;

                ws.Params.Clear();
                urlBuild.AppendFormat("documentoFidelidade={0}", IdFidelidadeCliente);
                urlBuild.AppendFormat("&codigoLoja={0}", NrLoja);
                urlBuild.AppendFormat("&codigoVendedor={0}", CodVendedor);

                clsFuncoes.LogSistema("Reshop - ConsultaExtratoFidelidade \n" + urlBuild.ToString(), false, false);
                // The statement reply is fetched through CallWebService and logged with the
                // document that was sent.
                string retornoCons = ws.CallWebService(urlBuild.ToString(), true);

                // The reply is mapped to RetornoExtratoFidelidade, whose Transacoes list starts
                // empty.
                RetornoExtratoFidelidade oResult = Newtonsoft.Json.JsonConvert.DeserializeObject<RetornoExtratoFidelidade>(retornoCons);

                clsFuncoes.LogSistema("ConsultaExtratoFidelidade RESHOP ENVIO: DocumentoFidelidade=" + IdFidelidadeCliente, false, false);
                clsFuncoes.LogSistema("ConsultaExtratoFidelidade RESHOP RETORNO: " + retornoCons, false, false);

                retorno = false;
            }
            catch (Exception excep)
            {
                clsFuncoes.LogSistema("Erro ao executar o método VerificaCliente \n" + excep.Message, false, false);
            }

            return retorno;

        }

        /// <summary>
        /// Consulta as campanhas aplicáveis à venda e retorna o maior desconto de item.
        /// </summary>
        /// <param name="Campanha">Dados da venda para consulta.</param>
        /// <param name="Desconto">Desconto retornado.</param>
        /// <returns>Verdadeiro caso faça a consulta sem erros e falso em caso de erro.</returns>
        private bool ConsultaCampanha(CampanhaReshop Campanha, ref float Desconto)
        {
            // retorno turns true only when the service reports Resultado; Desconto is changed only
            // on that success path or reset on a reported failure.
            bool retorno = false;
            StringBuilder urlBuild;
            RetornoCampanha oResult;
            List<Iten> ltItemAux = null;
            Iten IItemAux = null;

            try
            {

                // This is a POST with a JSON body: the CampanhaReshop object is handed to the
                // client through jsonObject, and Params is cleared on the next lines.
                ws.Method = "POST";
                ws.ContentType = "application/json; charset=utf-8";
                ws.AuthToken = "Bearer " + Token;

                urlBuild = new StringBuilder(ws.Url);
                urlBuild.Append("/api/fidelidade/ConsultaCampanha");

                ws.Params.Clear();
                ws.jsonObject = Campanha;

                // The request is serialized here, indented, for the log line only; the request
                // itself carries jsonObject.
                string requisicao = Newtonsoft.Json.JsonConvert.SerializeObject(ws.jsonObject, Newtonsoft.Json.Formatting.Indented);

                clsFuncoes.LogSistema(String.Format("ConsultaCampanha - Envio RESHOP: {0}", requisicao), false, false);
                
                string retornoCons = ws.CallRest(urlBuild.ToString());

                clsFuncoes.LogSistema(String.Format("ConsultaCampanha - RESHOP: {0}", retornoCons), false, false);

                // The reply is mapped to RetornoCampanha. Its Log text is written out below, so a
                // reply that maps to null reaches the catch and the method returns false.
                oResult = Newtonsoft.Json.JsonConvert.DeserializeObject<RetornoCampanha>(retornoCons);

                clsFuncoes.GeraLogObjeto<RetornoCampanha>(oResult);

                clsFuncoes.LogSistema(String.Format("ConsultaCampanha - LOG RESHOP: {0}",oResult.Log), false, false);

                // One list gathers the items of every activated campaign, so the maximum taken
                // below covers all campaigns seen so far.
                ltItemAux = new List<Iten>();

                if (oResult.Resultado)
                {

                    // On success the reply's Nsu becomes the sale's transaction number, which
                    // AtualizaNsuVenda may later persist.
                    NSU_VendaAtiva = oResult.Nsu;

                    foreach (CampanhasAtivada campanhas in oResult.CampanhasAtivadas)
                    {

                        // A campaign with items adds them to the running list. A campaign whose
                        // Itens list is present but empty is treated as a subtotal discount
                        // instead.
                        if (campanhas.Itens != null)
                        {

                            if (campanhas.Itens.Count > 0)
                            {

                                foreach (Iten IItem in campanhas.Itens)
                                {

                                    IItemAux = new Iten();

                                    IItemAux = IItem;

                                    // The list holds the reply's own item objects, in reply order.
                                    ltItemAux.Add(IItemAux);

                                }

                                if (ltItemAux.Count > 0)
                                {

                                    // Desconto becomes the single largest ValorTotalDescontoItem,
                                    // not a sum. For example, items with 2.50 and 4.00 give 4.00;
                                    // the maximum is recomputed after each campaign over the
                                    // growing list.
                                    Desconto = ltItemAux.OrderByDescending(o => o.ValorTotalDescontoItem).First().ValorTotalDescontoItem;

                                }

                            }
                            else
                            {
                                // A later subtotal campaign overwrites the ValorCashBack set by an
                                // earlier one in the same reply.
                                ValorCashBack = campanhas.ValorDescontoSubtotal;
                            }

                        }

                    }

                    // Success returns true even when no campaign was activated; Desconto then
                    // keeps the value the caller passed in.
                    retorno = true;
                }
                else
                {
                    // When the service reports failure, the discount is reset to zero and false is
                    // returned.
                    Desconto = 0;
                    retorno = false;
                }

            }
            catch (Exception excep)
            {
                // An exception is only logged; any discount or NSU already set before it stays as
                // it was.
                clsFuncoes.LogSistema("Erro ao executar o método ConsultaCampanha Reshop.\n" + excep.Message, false, false);
            }

            return retorno;

        }

        /// <summary>
        /// Consulta as campanhas para a devolução e guarda o NSU retornado.
        /// </summary>
        /// <param name="Campanha">Dados da venda para consulta.</param>
        /// <returns>Verdadeiro caso faça a consulta sem erros e falso em caso de erro.</returns>
        private bool ConsultaCampanhaDevolucao(CampanhaReshop Campanha)
        {
            bool retorno = false;
            StringBuilder urlBuild;
            RetornoCampanha oResult;

            try
            {

                // This POST sends the same campaign query as ConsultaCampanha, but only the NSU is
                // taken from the reply.
                ws.Method = "POST";
                ws.ContentType = "application/json; charset=utf-8";
                ws.AuthToken = "Bearer " + Token;

                urlBuild = new StringBuilder(ws.Url);
                urlBuild.Append("/api/fidelidade/ConsultaCampanha");

                ws.Params.Clear();
                ws.jsonObject = Campanha;

                string requisicao = Newtonsoft.Json.JsonConvert.SerializeObject(ws.jsonObject, Newtonsoft.Json.Formatting.Indented);

                clsFuncoes.LogSistema(String.Format("ConsultaCampanha - Envio RESHOP: {0}", requisicao), false, false);

                // This call goes through CallWebService with the flag true, while ConsultaCampanha
                // uses CallRest.
                string retornoCons = ws.CallWebService(urlBuild.ToString(), true);

                clsFuncoes.LogSistema(String.Format("ConsultaCampanha - RESHOP: {0}", retornoCons), false, false);

                oResult = Newtonsoft.Json.JsonConvert.DeserializeObject<RetornoCampanha>(retornoCons);

                // On success the reply's Nsu replaces NSU_VendaAtiva; any discounts in the reply
                // are not read.
                if (oResult.Resultado)
                {

                    NSU_VendaAtiva = oResult.Nsu;
                    retorno = true;
                }
                else
                {
                    retorno = false;
                }

            }
            catch (Exception excep)
            {
                clsFuncoes.LogSistema("Erro ao executar o método ConsultaCampanha Reshop.\n" + excep.Message, false, false);
            }

            return retorno;

        }

        /// <summary>
        /// Envia a operação da venda para processamento no Reshop.
        /// </summary>
        /// <param name="Processocartao">Dados da operação.</param>
        /// <returns>Verdadeiro caso faça a operação sem erros e falso em caso de erro.</returns>
        private bool ProcessaOperacao(ProcessaCartao Processocartao)
        {
            // retorno turns true only when the reply's Result flag is set.
            bool retorno = false;
            StringBuilder urlBuild;
            try
            {

                // This is a POST with the ProcessaCartao object as its JSON body, authorised with
                // the sale-time Token.
                ws.Method = "POST";
                ws.ContentType = "application/json; charset=utf-8";
                ws.AuthToken = "Bearer " + Token;

                urlBuild = new StringBuilder(ws.Url);
                urlBuild.Append("/api/fidelidade/ProcessaOperacao");

                ws.Params.Clear();
                ws.jsonObject = Processocartao;

                // The log copy is built as a JObject so that SenhaAutorizacao can be replaced with
                // asterisks; the object assigned to jsonObject keeps the real password.
                Newtonsoft.Json.Linq.JObject objLog = Newtonsoft.Json.Linq.JObject.FromObject(Processocartao);
                objLog["SenhaAutorizacao"] = "***";
                string requisicao = objLog.ToString(Newtonsoft.Json.Formatting.Indented);

                clsFuncoes.LogSistema(String.Format("ProcessaOperacao - Envio RESHOP: {0}", requisicao), false, false);

                clsFuncoes.LogSistema("Reshop - ProcessaOperacao \n" + urlBuild.ToString(), false, false);
                // The request goes through CallRest, and its reply text is logged in full below.
                string retornoCons = ws.CallRest(urlBuild.ToString());

                clsFuncoes.LogSistema(String.Format("ProcessaOperacao - RESHOP: {0}", retornoCons), false, false);

                RetornoProcessaOperacao oResult = Newtonsoft.Json.JsonConvert.DeserializeObject<RetornoProcessaOperacao>(retornoCons);

                // Success is read from Result; the reply also carries a Resultado flag, which is
                // not checked here.
                if (oResult.Result)
                {
                    retorno = true;
                }

            }
            catch (Exception excep)
            {
                clsFuncoes.LogSistema("Erro ao executar o método ProcessaOperacao Reshop.\n" + excep.Message, false, false);
            }

            return retorno;

        }

        /// <summary>
        /// Cancela a operação do NSU informado.
        /// </summary>
        /// <param name="NSU">NSU para ser cancelado.</param>
        /// <param name="Motivo">Motivo do cancelamento do NSU.</param>
        /// <returns>Verdadeiro caso faça o cancelamento sem erros e falso em caso de erro.</returns>
        public bool CancelaOperacao(string NSU, string Motivo)
        {
            bool retorno = false;
            StringBuilder urlBuild;

            try
            {
                // A null or empty reason is replaced with fixed text, so the motivoCancelamento
                // parameter is never blank.
                if (String.IsNullOrEmpty(Motivo))
                {
                    Motivo = "NAO INFORMADO";
                }
                urlBuild = new StringBuilder(ws.Url);
                urlBuild.Append("/api/fidelidade/CancelaOperacao?");

                // This GET carries the store code, the NSU and the reason in its query string.
                ws.Method  = "GET";
                ws.ContentType = "application/x-www-form-urlencoded";
                ws.AcceptType = "application/json";
                ws.AuthToken = "Bearer " + Token;

                ws.Params.Clear();
                urlBuild.AppendFormat("codigoLoja={0}", NrLoja);
                urlBuild.AppendFormat("&nsu={0}", NSU);
                // The reason is appended exactly as typed.
                urlBuild.AppendFormat("&motivoCancelamento={0}", Motivo);

                clsFuncoes.LogSistema("Reshop - CancelaOperacao \n" + urlBuild.ToString(), false, false);
                string retornoCons = ws.CallRest(urlBuild.ToString());

                // Cancel and confirm replies share RetornoProcessamento, and success is taken from
                // its Result flag.
                RetornoProcessamento oResult = Newtonsoft.Json.JsonConvert.DeserializeObject<RetornoProcessamento>(retornoCons);

                if (oResult.Result)
                {
                    retorno = true;
                }

            }
            catch (Exception excep)
            {
                clsFuncoes.LogSistema("Erro ao executar o método CancelaOperacao \n" + excep.Message, false, false);
            }

            return retorno;

        }

        /// <summary>
        /// Confirma a operação do NSU informado.
        /// </summary>
        /// <returns>Retorna true caso confirme sem erros e false caso erro.</returns>
        public bool ConfirmaOperacao(string NSU)
        {
            bool retorno = false;

            StringBuilder urlBuild;

            try
            {

                // The base URL is built first; the method and headers are set on the shared client
                // next.
                urlBuild = new StringBuilder(ws.Url);
                urlBuild.Append("/api/fidelidade/ConfirmaOperacao?");

                ws.Method = "GET";
                ws.ContentType = "application/x-www-form-urlencoded";
                ws.AcceptType = "application/json";
                ws.AuthToken = "Bearer " + Token;

                // The query carries the store code, the NSU being confirmed and a fixed
                // confirma=True flag.
                urlBuild.AppendFormat("codigoLoja={0}", NrLoja);
                urlBuild.AppendFormat("&nsu={0}", NSU);
                urlBuild.AppendFormat("&confirma={0}","True");


                clsFuncoes.LogSistema("Reshop - ConfirmaOperacao \n" + urlBuild.ToString(), false, false);
                string retornoCons = ws.CallRest(urlBuild.ToString());

                // The reply is read as RetornoProcessamento, and only its Result flag decides the
                // return value.
                RetornoProcessamento oResult = Newtonsoft.Json.JsonConvert.DeserializeObject<RetornoProcessamento>(retornoCons);

                if (oResult.Result)
                {
                    retorno = true;
                }

            }
            catch (Exception excep)
            {
                clsFuncoes.LogSistema("Erro ao executar o método ConfirmaOperacao \n" + excep.Message, false, false);
            }

            return retorno;

        }

        /// <summary>
        /// Inicia a operação de consolidação no Reshop e obtém o Token de envio de carga.
        /// </summary>
        /// <returns>Verdadeiro caso a conexão seja bem sucedida e o Token seja gerado</returns>
        public bool AcessaTokenConsolida()
        {

            // This is the bulk-load counterpart of AcessaToken; it runs on wsCarga and stores its
            // token in TokenConsolida.
            bool retorno = false;

            StringBuilder urlBuild;

            string strBrandName = String.Empty;
            string strBrandType = String.Empty;

            try
            {

                // Brand name and brand type come from configuration and identify the tenant
                // operation that this call starts.
                strBrandName = clsParametros.RESHOP_CONSOLID_BRAND_NAME;
                strBrandType = clsParametros.RESHOP_CONSOLID_BRAND_TYPE;

                // wsCarga is set only by ApiReShop(true), so this method needs an instance built
                // that way; otherwise the access lands in the catch and false is returned.
                urlBuild = new StringBuilder(wsCarga.Url);
                urlBuild.Append("/api/integrador/StartTenantOperation?");
                urlBuild.AppendFormat("brandName={0}", strBrandName);
                urlBuild.AppendFormat("&brandType={0}", strBrandType);

                wsCarga.ContentType = "application/x-www-form-urlencoded";
                wsCarga.AcceptType = "application/json";
                // This GET sends no Bearer header, since it is the call that obtains the bulk-load
                // token.
                wsCarga.Method = "GET";

                wsCarga.Params.Clear();
                
                string retornoCons = wsCarga.CallWebService(urlBuild.ToString(), true);

                // The reply is read with the same ResultToken shape as the sale-time token.
                ResultToken oResult = Newtonsoft.Json.JsonConvert.DeserializeObject<ResultToken>(retornoCons);

                clsFuncoes.LogSistema("AcessaToken", false, false);
                clsFuncoes.LogSistema("AcessaToken RETORNO: " + oResult?.error_description, false, false);

                if (oResult.error_description != "")
                {
                    // Only TokenConsolida is set here; Token and NSU_VendaAtiva are left
                    // unchanged.
                    TokenConsolida = oResult.access_token;
                    retorno = true;
                }

            }
            catch (Exception excep)
            {
                clsFuncoes.LogSistema("Erro ao executar o método AcessaToken de Consolidacao \n" + excep.Message, false, false);
            }

            return retorno;

        }

        /// <summary>
        /// Finaliza a operação de consolidação de vendas no Reshop.
        /// </summary>
        /// <returns>Verdadeiro caso faça a operação sem erros e falso em caso de erro.</returns>
        private bool FinalizaConsolidacaoVendas()
        {
            bool retorno = false;
            StringBuilder urlBuild;
            try
            {

                // This GET closes the tenant operation that AcessaTokenConsolida started,
                // authorised with TokenConsolida.
                wsCarga.Method = "GET";
                wsCarga.ContentType = "application/json; charset=utf-8";
                wsCarga.AuthToken = "Bearer " + TokenConsolida;

                urlBuild = new StringBuilder(wsCarga.Url);
                urlBuild.Append("/api/integrador/FinishTenantOperation");

                wsCarga.Params.Clear();
                // jsonObject is set to null, so the sale batch left on the client by
                // EnviaConsolidacaoVendas is cleared before this request.
                wsCarga.jsonObject = null;

                clsFuncoes.LogSistema("Reshop - EnviaConsolidacaoVendas \n" + urlBuild.ToString(), false, false);
                string retornoCons = wsCarga.CallWebService(urlBuild.ToString(), true);

                clsFuncoes.LogSistema(String.Format("EnviaConsolidacaoVendas - RESHOP: {0}", retornoCons), false, false);

                // The reply is read as RetornoProcessaOperacao, and its Result flag decides the
                // return value.
                RetornoProcessaOperacao oResult = Newtonsoft.Json.JsonConvert.DeserializeObject<RetornoProcessaOperacao>(retornoCons);

                if (oResult.Result)
                {
                    retorno = true;
                }

            }
            catch (Exception excep)
            {
                clsFuncoes.LogSistema("Erro ao executar o método ProcessaOperacao Reshop.\n" + excep.Message, false, false);
            }

            return retorno;

        }


        /// <summary>
        /// Envia as vendas consolidadas para o Reshop e finaliza a operação.
        /// </summary>
        /// <param name="Vendas">Vendas a serem enviadas.</param>
        /// <returns>Verdadeiro caso faça a operação sem erros e falso em caso de erro.</returns>
        private bool EnviaConsolidacaoVendas(ConsolidacaoVenda Vendas)
        {
            bool retorno = false;
            StringBuilder urlBuild;
            try
            {

                // This POST uploads the whole ConsolidacaoVenda batch as one JSON body, authorised
                // with TokenConsolida.
                wsCarga.Method = "POST";
                wsCarga.ContentType = "application/json; charset=utf-8";
                wsCarga.AuthToken = "Bearer " + TokenConsolida;

                urlBuild = new StringBuilder(wsCarga.Url);
                urlBuild.Append("/api/integrador/UploadSale");

                wsCarga.Params.Clear();
                wsCarga.jsonObject = Vendas;

                // The full batch is serialized again, indented, for the log, so large periods
                // produce long log entries.
                string requisicao = Newtonsoft.Json.JsonConvert.SerializeObject(wsCarga.jsonObject, Newtonsoft.Json.Formatting.Indented);

                clsFuncoes.LogSistema(String.Format("EnviaConsolidacaoVendas - Envio RESHOP: {0}", requisicao), false, false);

                clsFuncoes.LogSistema("Reshop - EnviaConsolidacaoVendas \n" + urlBuild.ToString(), false, false);
                string retornoCons = wsCarga.CallWebService(urlBuild.ToString(), true) ;

                clsFuncoes.LogSistema(String.Format("EnviaConsolidacaoVendas - RESHOP: {0}", retornoCons), false, false);

                RetornoProcessaOperacao oResult = Newtonsoft.Json.JsonConvert.DeserializeObject<RetornoProcessaOperacao>(retornoCons);

                // The finish call runs only after a successful upload. Its own result is not
                // checked, so retorno reflects the upload alone.
                if (oResult.Result)
                {
                    FinalizaConsolidacaoVendas();
                    retorno = true;
                }

            }
            catch (Exception excep)
            {
                clsFuncoes.LogSistema("Erro ao executar o método ProcessaOperacao Reshop.\n" + excep.Message, false, false);
            }

            return retorno;

        }

        /// <summary>
        /// Veifica os dados do cliente e dados do produto a ser dado desconto.
        /// Retorna true caso a consulta seja executada sem erros, caso contrário false.
        /// </summary>
        /// <param name="IdCliente"></param>
        /// <param name="Produto"></param>
        /// <param name="DadosVenda"></param>
        /// <param name="valorDesconto"></param>
        /// <returns></returns>
        public bool EnviaDadosConsultaCampanha(string IdCliente, ref PDV_VD_IT Produto, ClassesBD.PDV_VD DadosVenda,ref double valorDesconto)
        {
            // The method builds a one-item campaign query from the given sale item and its sale
            // header, sends it through ConsultaCampanha, and may store the returned NSU on the
            // sale.
            CampanhaReshop Campanha = new CampanhaReshop();
            Iten IProduto = new Iten();
            Campanhasopcionais cmCamp;
            float fltDesconto = 0;

            try
            {

                Campanha.DocumentoFidelidade = IdCliente;
                Campanha.CodigoLoja = NrLoja;
                // The current time is formatted and parsed back, which drops fractions of a
                // second: 10:15:30.742 becomes 10:15:30.
                Campanha.DataHora = DateTime.Parse(DateTime.Now.FormatarData("yyyy-MM-dd HH:mm:ss"));
                // The sale category is the sale's payment-form code in text form.
                Campanha.CategoriaVenda = DadosVenda.cd_frm_pgto.ToString();
                Campanha.Promocode = PromoCode;
                // The quantity is only the current item's quantity, not the sale total.
                Campanha.QtdeTotal = (float)Produto.qt_it;

                // NSU_VendaAtiva is overwritten from the sale row before each query, so the NSU
                // stored for the sale is chained as TransacaoAssociada.
                NSU_VendaAtiva = DadosVenda.nsu_vnd;

                // The document is written into the caller's sale object; the database only sees it
                // if AtualizaNsuVenda later saves that object.
                DadosVenda.cgc_cpf = IdCliente;
                
                // A null or empty NSU is sent as an empty TransacaoAssociada rather than null.
                if (string.IsNullOrEmpty(NSU_VendaAtiva)) {
                    Campanha.TransacaoAssociada = string.Empty;
                }
                else
                {
                    Campanha.TransacaoAssociada = NSU_VendaAtiva;
                }

                // Gross and net values both use the item total, since no discount has been applied
                // yet.
                Campanha.ValorBruto = (float)Produto.vlr_tot_it;
                Campanha.ValorLiquido = (float)Produto.vlr_tot_it;

                IProduto.CodigoProduto = Produto.cd_prod.ToString();
                // CodVendedor must be set before this call, because ToString is called on it
                // directly.
                IProduto.CodigoVendedor = CodVendedor.ToString();
                IProduto.Item = Produto.cd_it.ToString();
                // An item that is not yet saved has cd_it 0. Its number is taken as the sale's
                // highest CD_IT plus one: stored items 1 to 3 give 4, and a sale with no stored
                // items gives 1 through COALESCE.
                if (IProduto.Item == "0") {

                    StringBuilder sb = new StringBuilder();
                    DataSet dsItens = new DataSet();

                    sb.Clear();
                    sb.Append("SELECT (COALESCE(MAX(CD_IT),0)+1) as cod FROM PDV_VD_IT WHERE ");
                    sb.Append(" PDV_VD_IT.CD_EMP = "+ Produto.cd_emp.ToString());
                    sb.Append(" AND PDV_VD_IT.CD_FILIAL = " + Produto.cd_filial.ToString());
                    sb.Append(" AND PDV_VD_IT.CD_VD = " + Produto.cd_vd.ToString());

                    // If the query returns nothing, Item stays "0" and is sent that way.
                    if (clsObjetos.CN.getReg(ref dsItens, sb, 1))
                    {
                        IProduto.Item = dsItens.Tables[0].Rows[0]["cod"].ToString();
                    }

                }
                // The NCM, unit price, quantity and net value come straight from the sale item,
                // cast to float.
                IProduto.Ncm = Produto.ncm_prod;
                IProduto.PrecoUnitario = (float)Produto.vlr_it;
                IProduto.Qtde = (float)Produto.qt_it;
                IProduto.ValorLiquido = (float)Produto.vlr_tot_it;

                Campanha.Itens.Add(IProduto);

                PDVNFCe.Convenio.ApiReShop.Pagamento Pgto;

                // One payment entry is sent, with Tipo equal to the sale's payment-form code.
                // BinCartao and Vencimento stay null, so the JSON leaves them out.
                Pgto = new Pagamento();

                Pgto.Tipo = DadosVenda.cd_frm_pgto;
                
                Campanha.Pagamentos.Add(Pgto);



                //Capta o IdCampanha Selecionado pelo operador na seleção de opcionais.
                if (IdCampanhaOpc != null)
                {

                    // Each ticked campaign id is sent as a Campanhasopcionais entry holding only
                    // IdCampanha.
                    foreach (int Item in IdCampanhaOpc)
                    {
                        cmCamp = new Campanhasopcionais();
                        cmCamp.IdCampanha = Item;
                        Campanha.CampanhasOpcionais.Add(cmCamp);
                    }

                }

                // The discount reaches the caller, and the NSU is persisted, only when the query
                // succeeds and SePBM is false; otherwise valorDesconto keeps its input value.
                if (ConsultaCampanha(Campanha, ref fltDesconto))
                {
                    if (!SePBM)
                    {
                        valorDesconto = fltDesconto;
                        // AtualizaNsuVenda saves the sale only while its nsu_vnd is still empty,
                        // so in practice it writes on the first successful item of a sale.
                        AtualizaNsuVenda(DadosVenda);
                    }
                }

                // The method returns true whenever no exception occurs, even when ConsultaCampanha
                // itself reported a failure.
                return true;
            }
            catch (Exception excep)
            {
                clsFuncoes.LogSistema("Erro ao executar o método EnviaDadosConsultaCampanha \n" + excep.Message, false, false);
                // An exception is only logged, and false is returned.
                return false;
            }
        }

        /// <summary>
        /// Prepara os dados do cupom e envia para Processar a Operação da Ativação do Cupom
        /// </summary>
        /// <param name="lngCdVd"></param>
        /// <returns></returns>
        public bool EnviaDadosProcessaOperacao(long lngCdVd)
        {
            // The method reads the finished sale from the database, builds a ProcessaCartao with
            // totals, payments and items, then processes and confirms it. Both remote calls must
            // succeed for it to return true.
            DataSet dtsVendaPDVToReshop = new DataSet();
            StringBuilder sbQueryVndPDVToReshop = new StringBuilder();

            sbQueryVndPDVToReshop.Clear();

            // The query returns one row per item of the sale, joined with its header. Scalar
            // subqueries repeat the sale-wide gross, net, discount and quantity totals of items
            // with ST_IT = 1 on every row, so header values are read from row 0.
            sbQueryVndPDVToReshop.Append("SELECT PDV_VD_IT.CD_IT, ");
            sbQueryVndPDVToReshop.Append(" PDV_VD_IT.CD_PROD,PDV_VD_IT.QT_IT, PDV_VD_IT.VLR_IT, PDV_VD_IT.VLR_TOT_IT, ");
            sbQueryVndPDVToReshop.Append(" PDV_VD_IT.VLR_DESC_IT,PDV_VD_IT.CD_BARRAS, PDV_VD_IT.VLR_DESC_TOT_RAT, PDV_VD_IT.TOT_IT, ");
            sbQueryVndPDVToReshop.Append(" PDV_VD.VLR_CARTAO, PDV_VD.VLR_CHQS, PDV_VD.VLR_CONV, PDV_VD.VLR_DESC, PDV_VD.VLR_DINH, PDV_VD.VLR_DUP, PDV_VD.vlr_ncc,PDV_VD.vlr_conv,PDV_VD.vlr_conv_pbm, ");
            sbQueryVndPDVToReshop.Append(" PDV_VD.VLR_TICKETS, PDV_VD.VLR_TROCO,PDV_VD.FLAG_NFCE, PDV_VD.CGC_CPF, PDV_VD_IT.VLR_LIQ_IT,PDV_VD.NR_ECF, ");
            sbQueryVndPDVToReshop.Append(" PDV_VD.CD_EMP,PDV_VD.CD_FILIAL, PDV_VD.CD_NF,PDV_VD.CD_CX, PDV_VD.CD_VD, PDV_VD.DT_VD, PDV_VD.HR_VD, ");
            sbQueryVndPDVToReshop.Append(" PDV_VD.CD_NF_SERIE ,PDV_VD.VLR_VD, PDV_VD.VLR_LIQ_VD ,PDV_VD.VLR_DESC_ITENS,ST_IT,PDV_VD_IT.CD_VEND,PDV_VD.DT_VD,PDV_VD.HR_VD,");
            sbQueryVndPDVToReshop.Append(" (SELECT SUM(PDV_VD_IT.VLR_TOT_IT) FROM PDV_VD_IT WHERE PDV_VD.CD_EMP = PDV_VD_IT.CD_EMP AND ");
            sbQueryVndPDVToReshop.Append(" PDV_VD.CD_FILIAL = PDV_VD_IT.CD_FILIAL AND PDV_VD.CD_VD = PDV_VD_IT.CD_VD and PDV_VD_IT.ST_IT = 1 ) AS TOT_VND_BRT, ");
            sbQueryVndPDVToReshop.Append(" (SELECT SUM(PDV_VD_IT.VLR_LIQ_IT) FROM PDV_VD_IT WHERE PDV_VD.CD_EMP = PDV_VD_IT.CD_EMP AND ");
            sbQueryVndPDVToReshop.Append(" PDV_VD.CD_FILIAL = PDV_VD_IT.CD_FILIAL AND PDV_VD.CD_VD = PDV_VD_IT.CD_VD and PDV_VD_IT.ST_IT = 1 ) AS TOT_VND_LIQ, ");
            sbQueryVndPDVToReshop.Append(" (SELECT SUM(PDV_VD_IT.VLR_DESC_IT) FROM PDV_VD_IT WHERE PDV_VD.CD_EMP = PDV_VD_IT.CD_EMP AND ");
            sbQueryVndPDVToReshop.Append(" PDV_VD.CD_FILIAL = PDV_VD_IT.CD_FILIAL AND PDV_VD.CD_VD = PDV_VD_IT.CD_VD and PDV_VD_IT.ST_IT = 1 ) AS TOT_DESC_VND, ");
            sbQueryVndPDVToReshop.Append(" PDV_VD.NSU_VND,PDV_VD.CD_FRM_PGTO,");
            sbQueryVndPDVToReshop.Append(" (SELECT SUM(PDV_VD_IT.QT_IT) FROM PDV_VD_IT WHERE PDV_VD.CD_EMP = PDV_VD_IT.CD_EMP AND PDV_VD.CD_FILIAL = PDV_VD_IT.CD_FILIAL AND PDV_VD.CD_VD = PDV_VD_IT.CD_VD  and PDV_VD_IT.ST_IT = 1 ) AS QTDE_ITEMS");
            sbQueryVndPDVToReshop.Append(" FROM PDV_VD_IT,PDV_VD ");
            sbQueryVndPDVToReshop.Append(" WHERE PDV_VD.CD_EMP = PDV_VD_IT.CD_EMP AND ");
            sbQueryVndPDVToReshop.Append(" PDV_VD.CD_FILIAL = PDV_VD_IT.CD_FILIAL AND ");
            sbQueryVndPDVToReshop.Append(" PDV_VD.CD_VD = PDV_VD_IT.CD_VD AND ");
            // Company, branch and till come from the session globals, and the sale id from the
            // parameter.
            sbQueryVndPDVToReshop.Append(" PDV_VD.CD_EMP = " + clsObjetos.intCdEmp.ToString());
            sbQueryVndPDVToReshop.Append(" AND PDV_VD.CD_FILIAL = " + clsObjetos.intCdFilial.ToString());
            sbQueryVndPDVToReshop.Append(" AND PDV_VD.CD_CX = " + clsObjetos.intNrCaixa.ToString());
            sbQueryVndPDVToReshop.Append(" AND PDV_VD.CD_VD = " + lngCdVd.ToString());
            // The outer filter keeps only items with the stNormal status, matching the status used
            // inside the total subqueries.
            sbQueryVndPDVToReshop.Append(" AND PDV_VD_IT.ST_IT = " + enumStProdVd.stNormal.GetHashCode().ToString()  );

            long NumeroNota;
            string SerieNota;
            ProcessaCartao ProcessoCartao;
            Itens ItemDoProcesso;
            Pagamento PagtoDoProcesso;
            ItensDevolvido ItemDevolvido;

            try
            {

                // If getReg finds no rows, the operator is warned that the sale could not be
                // totalled and the method returns false.
                if (clsObjetos.CN.getReg(ref dtsVendaPDVToReshop, sbQueryVndPDVToReshop, 1))
                {

                    NumeroNota = 0;
                    SerieNota = "";

                    ProcessoCartao = new ProcessaCartao();

                    // A non-empty NSU_VendaAtiva wins; otherwise the NSU stored on the sale row is
                    // used.
                    if (string.IsNullOrEmpty(NSU_VendaAtiva))
                    {
                        ProcessoCartao.TransacaoAssociada = dtsVendaPDVToReshop.Tables[0].Rows[0]["NSU_VND"].ToString();
                    }
                    else
                    {
                        ProcessoCartao.TransacaoAssociada = NSU_VendaAtiva;
                    }

                    ProcessoCartao.DocumentoFidelidade = dtsVendaPDVToReshop.Tables[0].Rows[0]["CGC_CPF"].ToString();
                    // CodigoLoja here is the branch id from the session globals, not the NrLoja
                    // property used by the other calls.
                    ProcessoCartao.CodigoLoja = clsObjetos.intCdFilial.ToString();

                    ProcessoCartao.CodigoTerminal = clsObjetos.intNrCaixa.ToString();
                    // The sale's date and time come from HR_VD, formatted and then parsed to a
                    // DateTime.
                    ProcessoCartao.DataHora = DateTime.Parse(dtsVendaPDVToReshop.Tables[0].Rows[0]["HR_VD"].FormatarData("yyyy-MM-dd HH:mm:ss"));
                    ProcessoCartao.TipoVenda = 1;
                    ProcessoCartao.CategoriaVenda = dtsVendaPDVToReshop.Tables[0].Rows[0]["CD_FRM_PGTO"].ToString();
                    // QtdeTotal is the sum of item quantities from the QTDE_ITEMS subquery, cast
                    // to float.
                    ProcessoCartao.QtdeTotal = (float)dtsVendaPDVToReshop.Tables[0].Rows[0]["QTDE_ITEMS"].ToDouble();

                    // A non-zero NR_ECF is used as the fiscal number. Zero asks the persistence
                    // layer for the current note number, and NumeroNota starts at 0 in case that
                    // lookup leaves it unchanged.
                    if (dtsVendaPDVToReshop.Tables[0].Rows[0]["NR_ECF"].ToInt32() != 0)
                    {
                        ProcessoCartao.NumeroFiscal = dtsVendaPDVToReshop.Tables[0].Rows[0]["NR_ECF"].ToInt32();
                    }
                    else
                    {
                        PDVNFCe.PersistenciaDB.Venda venda = new PersistenciaDB.Venda(clsObjetos.CN);
                        clsFuncoes.LogSistema("Buscando Proxima nota para informar RESHOP - EnviaDadosProcessaOperacao", false, false);
                        venda.BuscaNumeroNotaAtual(ref NumeroNota, ref SerieNota);

                        ProcessoCartao.NumeroFiscal = NumeroNota;
                    }

                    // Gross, discount and net values are the sale-wide subquery totals read from
                    // the first row.
                    ProcessoCartao.ValorBruto = (float)dtsVendaPDVToReshop.Tables[0].Rows[0]["TOT_VND_BRT"].ToDouble();
                    ProcessoCartao.ValorDescontosUnico = (float)dtsVendaPDVToReshop.Tables[0].Rows[0]["TOT_DESC_VND"].ToDouble();
                    // Both discount fields carry the same total, taken from the sum of
                    // VLR_DESC_IT.
                    ProcessoCartao.ValorDescontos = ProcessoCartao.ValorDescontosUnico;
                    ProcessoCartao.ValorLiquido = (float)dtsVendaPDVToReshop.Tables[0].Rows[0]["TOT_VND_LIQ"].ToDouble();                    
                    // The operation number joins branch, fiscal number and till. For example,
                    // branch 3, fiscal 1520 and till 2 give LJ3CF1520CX2.
                    ProcessoCartao.NumeroOperacao = "LJ" + ProcessoCartao.CodigoLoja + "CF" + ProcessoCartao.NumeroFiscal.ToString() + "CX" + clsObjetos.intNrCaixa.ToString();
                    // The redemption password and amount left by the dialog in
                    // ConsultaClienteReshop are sent with the sale; both stay at their defaults if
                    // no redemption was made.
                    ProcessoCartao.SenhaAutorizacao = this.senhaDoResgate;
                    ProcessoCartao.ValorResgateFidelidade = (float)this.vlrResgateFidelidade;
                    ProcessoCartao.ProtocoloOffline = "";


                    //Monta opções de Pagamento.
                    if (dtsVendaPDVToReshop.Tables[0].Rows[0]["VLR_DINH"].ToDouble() > 0)
                    {
                        // Each payment column with a positive amount adds one entry dated from
                        // DT_VD; zero or negative columns add nothing.
                        PagtoDoProcesso = new Pagamento();
                        PagtoDoProcesso.Tipo = 1;//Dinheiro
                        PagtoDoProcesso.Valor = (float)dtsVendaPDVToReshop.Tables[0].Rows[0]["VLR_DINH"].ToDouble();
                        PagtoDoProcesso.Vencimento = DateTime.Parse(dtsVendaPDVToReshop.Tables[0].Rows[0]["DT_VD"].FormatarData("yyyy-MM-dd HH:mm:ss"));
                        ProcessoCartao.Pagamentos.Add(PagtoDoProcesso);
                    }

                    if (dtsVendaPDVToReshop.Tables[0].Rows[0]["VLR_CARTAO"].ToDouble() > 0)
                    {
                        PagtoDoProcesso = new Pagamento();
                        // The card amount is sent with payment type 3.
                        PagtoDoProcesso.Tipo = 3;
                        PagtoDoProcesso.Valor = (float)dtsVendaPDVToReshop.Tables[0].Rows[0]["VLR_CARTAO"].ToDouble();
                        PagtoDoProcesso.Vencimento = DateTime.Parse(dtsVendaPDVToReshop.Tables[0].Rows[0]["DT_VD"].FormatarData("yyyy-MM-dd HH:mm:ss"));
                        ProcessoCartao.Pagamentos.Add(PagtoDoProcesso);
                    }

                    if (dtsVendaPDVToReshop.Tables[0].Rows[0]["VLR_CHQS"].ToDouble() > 0)
                    {
                        PagtoDoProcesso = new Pagamento();
                        // The cheque amount is sent with payment type 2.
                        PagtoDoProcesso.Tipo = 2;
                        PagtoDoProcesso.Valor = (float)dtsVendaPDVToReshop.Tables[0].Rows[0]["VLR_CHQS"].ToDouble();
                        PagtoDoProcesso.Vencimento = DateTime.Parse(dtsVendaPDVToReshop.Tables[0].Rows[0]["DT_VD"].FormatarData("yyyy-MM-dd HH:mm:ss"));
                        ProcessoCartao.Pagamentos.Add(PagtoDoProcesso);
                    }

                    if (dtsVendaPDVToReshop.Tables[0].Rows[0]["VLR_DUP"].ToDouble() > 0)
                    {
                        PagtoDoProcesso = new Pagamento();
                        // Duplicates, tickets, vlr_conv, vlr_ncc and vlr_conv_pbm each become a
                        // separate entry with type 18.
                        PagtoDoProcesso.Tipo = 18;//Nao Identificado.
                        PagtoDoProcesso.Valor = (float)dtsVendaPDVToReshop.Tables[0].Rows[0]["VLR_DUP"].ToDouble();
                        PagtoDoProcesso.Vencimento = DateTime.Parse(dtsVendaPDVToReshop.Tables[0].Rows[0]["DT_VD"].FormatarData("yyyy-MM-dd HH:mm:ss"));
                        ProcessoCartao.Pagamentos.Add(PagtoDoProcesso);
                    }

                    if (dtsVendaPDVToReshop.Tables[0].Rows[0]["VLR_TICKETS"].ToDouble() > 0)
                    {
                        PagtoDoProcesso = new Pagamento();
                        PagtoDoProcesso.Tipo = 18;//Nao Identificado.
                        PagtoDoProcesso.Valor = (float)dtsVendaPDVToReshop.Tables[0].Rows[0]["VLR_TICKETS"].ToDouble();
                        PagtoDoProcesso.Vencimento = DateTime.Parse(dtsVendaPDVToReshop.Tables[0].Rows[0]["DT_VD"].FormatarData("yyyy-MM-dd HH:mm:ss"));
                        ProcessoCartao.Pagamentos.Add(PagtoDoProcesso);
                    }

                    if (dtsVendaPDVToReshop.Tables[0].Rows[0]["vlr_conv"].ToDouble() > 0)
                    {
                        PagtoDoProcesso = new Pagamento();
						PagtoDoProcesso.Tipo = 18;//Nao Identificado.
                        PagtoDoProcesso.Valor = (float)dtsVendaPDVToReshop.Tables[0].Rows[0]["vlr_conv"].ToDouble();
                        PagtoDoProcesso.Vencimento = DateTime.Parse(dtsVendaPDVToReshop.Tables[0].Rows[0]["DT_VD"].FormatarData("yyyy-MM-dd HH:mm:ss"));
                        ProcessoCartao.Pagamentos.Add(PagtoDoProcesso);
                    }

                    if (dtsVendaPDVToReshop.Tables[0].Rows[0]["vlr_ncc"].ToDouble() > 0)
                    {
                        PagtoDoProcesso = new Pagamento();
						PagtoDoProcesso.Tipo = 18;//Nao Identificado.
                        PagtoDoProcesso.Valor = (float)dtsVendaPDVToReshop.Tables[0].Rows[0]["vlr_ncc"].ToDouble();
                        PagtoDoProcesso.Vencimento = DateTime.Parse(dtsVendaPDVToReshop.Tables[0].Rows[0]["DT_VD"].FormatarData("yyyy-MM-dd HH:mm:ss"));
                        ProcessoCartao.Pagamentos.Add(PagtoDoProcesso);
                    }

                    if (dtsVendaPDVToReshop.Tables[0].Rows[0]["vlr_conv_pbm"].ToDouble() > 0)
                    {
                        PagtoDoProcesso = new Pagamento();
                        PagtoDoProcesso.Tipo = 18;//Nao Identificado.
                        PagtoDoProcesso.Valor = (float)dtsVendaPDVToReshop.Tables[0].Rows[0]["vlr_conv_pbm"].ToDouble();
                        PagtoDoProcesso.Vencimento = DateTime.Parse(dtsVendaPDVToReshop.Tables[0].Rows[0]["DT_VD"].FormatarData("yyyy-MM-dd HH:mm:ss"));
                        ProcessoCartao.Pagamentos.Add(PagtoDoProcesso);
                    }


                    //Monta opções de Itens vendidos.
                    foreach(DataRow linha in dtsVendaPDVToReshop.Tables[0].Rows)
                    {

                        // Only rows with status 1 become items; the query above already filters on
                        // the item status.
                        if(linha["st_it"].ToInt32()== 1)
                        {
                            ItemDoProcesso = new Itens();

                            ItemDoProcesso.Item = linha["cd_it"].ToString();
                            ItemDoProcesso.ValorUnitario = (float)linha["VLR_IT"].ToDouble();
                            ItemDoProcesso.CodigoVendedor = linha["CD_VEND"].ToString();
                            ItemDoProcesso.CodigoProduto = linha["CD_PROD"].ToString();
                            ItemDoProcesso.EanSku = linha["CD_BARRAS"].ToString();
                            ItemDoProcesso.Qtde = (float)linha["QT_IT"].ToDouble();
                            // ValorOriginal and PrecoUnitario both repeat the unit price VLR_IT.
                            ItemDoProcesso.ValorOriginal = (float)linha["VLR_IT"].ToDouble();
                            ItemDoProcesso.PrecoUnitario = (float)linha["VLR_IT"].ToDouble();
                            ItemDoProcesso.ValorLiquido = (float)linha["VLR_TOT_IT"].ToDouble();
                            ItemDoProcesso.ValorEfetivo = (float)linha["VLR_LIQ_IT"].ToDouble();
                            // The unit discount is the item total minus its net value. For
                            // example, a total of 10.00 and a net of 8.50 give 1.50, which is
                            // repeated in ValorTotalDescontoItem.
                            ItemDoProcesso.ValorDescontoUnico = ItemDoProcesso.ValorLiquido - ItemDoProcesso.ValorEfetivo;
                            ItemDoProcesso.ValorTotalDescontoItem = ItemDoProcesso.ValorDescontoUnico;
                            ItemDoProcesso.Result = true;
                            ItemDoProcesso.Message = "";

                            ProcessoCartao.Itens.Add(ItemDoProcesso);

                        }

                    }
                    

                    // Processing must succeed before confirmation is tried. Confirmation uses
                    // TransacaoAssociada, the NSU chosen above.
                    if (!ProcessaOperacao(ProcessoCartao))
                    {
                        return false;
                    }

                    // A failed confirmation returns false, even though the processing call has
                    // already succeeded.
                    if (!ConfirmaOperacao(ProcessoCartao.TransacaoAssociada))
                    {
                        return false;
                    }

                }
                else
                {
                    // This warning is raised when the sale query finds no rows.
                    clsFuncoes.Critica("Não foi possível totalizar venda.");
                    return false;
                }


            }
            catch (Exception excep)
            {
                // Exceptions are reported to the operator through Critica rather than the log, and
                // false is returned.
                clsFuncoes.Critica("Não foi possível enviar dados para Processar a Operacao da venda Reshop. \n" + excep.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Prepara os dados do cupom e envia para Processar a Operação da devolução do Cupom
        /// </summary>
        /// <param name="lngCdVd"></param>
        /// <param name="Motivo"></param>
        /// <returns></returns>
        public bool EnviaDadosProcessaOperacaoDevolucao(long lngCdVd, string Motivo)
        {
            // The method finds the NSU of a sale and cancels it with the given reason; nothing
            // else from the query is sent.
            DataSet dtsVendaPDVToReshop = new DataSet();
            StringBuilder sbQueryVndPDVToReshop = new StringBuilder();
            string NSU = string.Empty;

            sbQueryVndPDVToReshop.Clear();

            // The query follows the same join as the sale path but has no item status filter; only
            // NSU_VND from the first row is read.
            sbQueryVndPDVToReshop.Append("SELECT PDV_VD_IT.CD_IT, ");
            sbQueryVndPDVToReshop.Append(" PDV_VD_IT.CD_PROD,PDV_VD_IT.QT_IT, PDV_VD_IT.VLR_IT, PDV_VD_IT.VLR_TOT_IT, ");
            sbQueryVndPDVToReshop.Append(" PDV_VD_IT.VLR_DESC_IT,PDV_VD_IT.CD_BARRAS, PDV_VD_IT.VLR_DESC_TOT_RAT, PDV_VD_IT.TOT_IT, ");
            sbQueryVndPDVToReshop.Append(" PDV_VD.VLR_CARTAO, PDV_VD.VLR_CHQS, PDV_VD.VLR_CONV, PDV_VD.VLR_DESC, PDV_VD.VLR_DINH, PDV_VD.VLR_DUP, ");
            sbQueryVndPDVToReshop.Append(" PDV_VD.VLR_TICKETS, PDV_VD.VLR_TROCO,PDV_VD.FLAG_NFCE, PDV_VD.CGC_CPF, PDV_VD_IT.VLR_LIQ_IT,PDV_VD.NR_ECF, ");
            sbQueryVndPDVToReshop.Append(" PDV_VD.CD_EMP,PDV_VD.CD_FILIAL, PDV_VD.CD_NF,PDV_VD.CD_CX, PDV_VD.CD_VD, PDV_VD.DT_VD, PDV_VD.HR_VD, ");
            sbQueryVndPDVToReshop.Append(" PDV_VD.CD_NF_SERIE ,PDV_VD.VLR_VD, PDV_VD.VLR_LIQ_VD ,PDV_VD.VLR_DESC_ITENS,PDV_VD_IT.CD_VEND,PDV_VD.HR_VD,");
            sbQueryVndPDVToReshop.Append(" (SELECT SUM(PDV_VD_IT.VLR_TOT_IT) FROM PDV_VD_IT WHERE PDV_VD.CD_EMP = PDV_VD_IT.CD_EMP AND ");
            sbQueryVndPDVToReshop.Append(" PDV_VD.CD_FILIAL = PDV_VD_IT.CD_FILIAL AND PDV_VD.CD_VD = PDV_VD_IT.CD_VD and PDV_VD_IT.ST_IT = 1 ) AS TOT_VND_BRT, ");
            sbQueryVndPDVToReshop.Append(" (SELECT SUM(PDV_VD_IT.VLR_LIQ_IT) FROM PDV_VD_IT WHERE PDV_VD.CD_EMP = PDV_VD_IT.CD_EMP AND ");
            sbQueryVndPDVToReshop.Append(" PDV_VD.CD_FILIAL = PDV_VD_IT.CD_FILIAL AND PDV_VD.CD_VD = PDV_VD_IT.CD_VD and PDV_VD_IT.ST_IT = 1 ) AS TOT_VND_LIQ, ");
            sbQueryVndPDVToReshop.Append(" (SELECT SUM(PDV_VD_IT.VLR_DESC_IT) FROM PDV_VD_IT WHERE PDV_VD.CD_EMP = PDV_VD_IT.CD_EMP AND ");
            sbQueryVndPDVToReshop.Append(" PDV_VD.CD_FILIAL = PDV_VD_IT.CD_FILIAL AND PDV_VD.CD_VD = PDV_VD_IT.CD_VD and PDV_VD_IT.ST_IT = 1 ) AS TOT_DESC_VND, ");
            sbQueryVndPDVToReshop.Append(" PDV_VD.NSU_VND,");
            sbQueryVndPDVToReshop.Append(" (SELECT SUM(PDV_VD_IT.QT_IT) FROM PDV_VD_IT WHERE PDV_VD.CD_EMP = PDV_VD_IT.CD_EMP AND PDV_VD.CD_FILIAL = PDV_VD_IT.CD_FILIAL AND PDV_VD.CD_VD = PDV_VD_IT.CD_VD) AS QTDE_ITEMS");
            sbQueryVndPDVToReshop.Append(" FROM PDV_VD_IT,PDV_VD ");
            sbQueryVndPDVToReshop.Append(" WHERE PDV_VD.CD_EMP = PDV_VD_IT.CD_EMP AND ");
            sbQueryVndPDVToReshop.Append(" PDV_VD.CD_FILIAL = PDV_VD_IT.CD_FILIAL AND ");
            sbQueryVndPDVToReshop.Append(" PDV_VD.CD_VD = PDV_VD_IT.CD_VD AND ");
            sbQueryVndPDVToReshop.Append(" PDV_VD.CD_EMP = " + clsObjetos.intCdEmp.ToString());
            sbQueryVndPDVToReshop.Append(" AND PDV_VD.CD_FILIAL = " + clsObjetos.intCdFilial.ToString());
            sbQueryVndPDVToReshop.Append(" AND PDV_VD.CD_CX = " + clsObjetos.intNrCaixa.ToString());
            sbQueryVndPDVToReshop.Append(" AND PDV_VD.CD_VD = " + lngCdVd.ToString());
            
            try
            {

                if (clsObjetos.CN.getReg(ref dtsVendaPDVToReshop, sbQueryVndPDVToReshop, 1))
                {

                    // A non-empty NSU_VendaAtiva wins over the NSU stored on the sale row, just as
                    // in the sale path.
                    if (string.IsNullOrEmpty(NSU_VendaAtiva))
                    {
                        NSU = dtsVendaPDVToReshop.Tables[0].Rows[0]["NSU_VND"].ToString();
                    }
                    else
                    {
                        NSU = NSU_VendaAtiva;
                    }

                    // The cancellation's own result decides the return value; Motivo may be empty,
                    // because CancelaOperacao substitutes fixed text.
                    if (!CancelaOperacao(NSU, Motivo))
                    {
                        return false;
                    }

                }
                else
                {
                    // No rows for the sale means there is no NSU to cancel, so the operator is
                    // warned and false is returned.
                    clsFuncoes.Critica("Não foi possível totalizar venda.");
                    return false;
                }

            }
            catch (Exception excep)
            {
                // Exceptions are reported to the operator through Critica, and false is returned.
                clsFuncoes.Critica("Não foi possível Enviar Estorno de Reshop da venda. \n" + excep.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// The method saves the NSU and the cash-back discount on the sale only while its nsu_vnd
        /// is empty. Later items of the same sale find the NSU already stored, and the row is not
        /// saved again.
        /// </summary>
        private void AtualizaNsuVenda(ClassesBD.PDV_VD DadosVenda)
        {

            if (string.IsNullOrEmpty(DadosVenda.nsu_vnd)) {
                DadosVenda.nsu_vnd = NSU_VendaAtiva;
                // vlr_desc is overwritten with ValorCashBack, which stays 0 unless a reply carried
                // a campaign with an empty item list.
                DadosVenda.vlr_desc = ValorCashBack;
                PDVNFCe.PersistenciaDB.daPersistClass daPersist = new PersistenciaDB.daPersistClass(clsObjetos.CN);

                // A failed update is only logged; the in-memory sale object keeps the new values
                // either way.
                if (!daPersist.Update<ClassesBD.PDV_VD>(DadosVenda, true))
                {
                    clsFuncoes.LogSistema("Reshop - Não foi possível alterar os dados da venda.", false, false);
                }
            }

        }

        /// <summary>
        /// Called by the default constructor. It logs a support message when no URL was resolved,
        /// then still tries the token and logs again if that fails.
        /// </summary>
        private void PreencheDadosBuscaDesc()
        {

            if (string.IsNullOrEmpty(this.UrlReshop))
            {
                PDVNFCe.Basicos.clsFuncoes.LogSistema("Dados de acesso ao Token RESHOP, \nSolicite ao depto de suporte a configuração do mesmo!", false, false);
            }


            // AcessaToken catches its own exceptions, so a missing client or a bad reply only
            // shows up here as false and a log entry.
            if (!AcessaToken())
            {
                PDVNFCe.Basicos.clsFuncoes.LogSistema("Dados de acesso ao Token RESHOP, \nSolicite ao depto de suporte a configuração do mesmo!", false, false);
            }

        }

        /// <summary>
        /// Called by ApiReShop(true). It logs when no bulk-load URL was resolved, then tries the
        /// bulk-load token and logs if that fails.
        /// </summary>
        private void PreencheDadosEnviaConsolid()
        {

            if (string.IsNullOrEmpty(this.UrlReshopCarga))
            {
                clsFuncoes.LogSistema("Dados de acesso ao Token de Envio de Carga RESHOP, \nSolicite ao depto de suporte a configuração do mesmo!", false, false);
            }


            if (!AcessaTokenConsolida())
            {
                clsFuncoes.LogSistema("Erro ao acessar Dados do Token de Envio de Carga RESHOP, \nSolicite ao depto de suporte a configuração do mesmo!", false, false);
            }

        }

        /// <summary>
        /// Consolidar as venda do periodo informado no Reshop 
        /// </summary>
        /// <param name="DataIni"></param>
        /// <param name="DataFim"></param>
        /// <returns>true ou false em caso de erro.</returns>
        public bool ConsolidarVendas(DateTime DataIni, DateTime DataFim, bool fechaDia=false) {
            
            //Acessa o Token apenas nesse momento.
            if (!AcessaTokenConsolida())
            {
                // A fresh bulk-load token is requested for each run; if that fails, nothing is
                // queried or sent.
                return false;
            }

            StringBuilder sb = new StringBuilder();
            DataSet dtsRetorno = new DataSet();
            DataSet dtsRetornoPagto = new DataSet();
            DateTime dtHoje = DateTime.Now;

            // The query reads the V_NFCE view with a subquery that sums the quantity of every row
            // of the same sale into QTDE_ITEMS.
            sb.Append("SELECT *,");
            sb.Append(" (SELECT SUM(qt_it) FROM v_nfce V WHERE V.CD_EMP = V_NFCE.CD_EMP AND V.CD_FILIAL = V_NFCE.CD_FILIAL AND V.CD_VD = V_NFCE.CD_VD) AS QTDE_ITEMS");
            sb.Append("  FROM V_NFCE ");
            sb.Append(" WHERE CD_EMP =" + clsObjetos.intCdEmp.ToString());
            sb.Append(" AND CD_FILIAL = " + clsObjetos.intCdFilial.ToString());
            
            // fechaDia limits the run to this till's sales; otherwise every till of the branch is
            // included.
            if (fechaDia)
            {
                sb.Append(" AND CD_CX = " + clsObjetos.intNrCaixa.ToString());
            }

            // Sales already recorded in PDV_VD_RESHOP_CONSLD are excluded, so a rerun over the
            // same period sends only new sales.
            sb.Append(" AND CD_VD NOT IN (SELECT CD_VD FROM PDV_VD_RESHOP_CONSLD) ");
            // The dates are compared as yyyy-MM-dd text with BETWEEN, which includes both ends of
            // the range.
            sb.Append(" AND DT_VD BETWEEN '" + DataIni.FormatarData("yyyy-MM-dd") + "' AND '" + DataFim.FormatarData("yyyy-MM-dd") + "'");

            try
            {

                // No rows counts as success: the operator is told there is nothing to send, and
                // true is returned.
                if (!clsObjetos.CN.getReg(ref dtsRetorno, sb, 1))
                {
                    clsFuncoes.Critica("Não Existe vendas neste periodo, ou todas as vendas ja foram enviadas.");
                    return true;
                }

                ConsolidacaoVenda ConsolVend = new ConsolidacaoVenda();

                // The batch declares a single sale category, code 1, described as VENDA.
                SaleCategory Categ = new SaleCategory();
                Categ.Code = "1";
                Categ.Description = "VENDA";
                ConsolVend.SaleCategory.Add(Categ);

                Sale Sal;
                SaleItem ItemSal;
                SalePayment PagamentoSal;
                SaleItemSalesman ItemSalesman;

                // nrNotaFiscal is compared with the fiscal number before a sale header and its
                // payments are added to the batch.
                string nrNotaFiscal = string.Empty;

                foreach (DataRow linha in dtsRetorno.Tables[0].Rows)
                {
                    if (nrNotaFiscal != dtsRetorno.Tables[0].Rows[0]["NR_ECF"].ToString())
                    {
                        Sal = new Sale();
                        Sal.SaleType = 1;
                        Sal.StoreCode = clsObjetos.intCdFilial.ToString();
                        Sal.StoreDocument = clsObjetos.Filial.cgc;
                        Sal.SaleCategoryCode = "1";
                        Sal.CustomerDocument = dtsRetorno.Tables[0].Rows[0]["CGC_CPF"].ToString();
                        Sal.SaleDate = DateTime.Parse(dtsRetorno.Tables[0].Rows[0]["HR_VD"].FormatarData("yyyy-MM-dd HH:mm:ss"));
                        Sal.SaleNumber = "LJ" + clsObjetos.intCdFilial.ToString() + "CF" + dtsRetorno.Tables[0].Rows[0]["NR_ECF"].ToString() + "CX" + clsObjetos.intNrCaixa.ToString();
                        // The quantity text is parsed to double and cast to Int32, which
                        // truncates: 2.5 becomes 2.
                        Sal.TotalQuantity = (Int32)dtsRetorno.Tables[0].Rows[0]["QTDE_ITEMS"].ToString().ToDouble();
                        Sal.Subtotal = (float)dtsRetorno.Tables[0].Rows[0]["VLR_TOT_IT"].ToDouble();
                        Sal.Cancel = "0";
                        Sal.DateTime = DateTime.Parse(dtsRetorno.Tables[0].Rows[0]["HR_VD"].FormatarData("yyyy-MM-dd HH:mm:ss"));
                        Sal.Discount = (float)dtsRetorno.Tables[0].Rows[0]["VLR_DESC_IT"].ToDouble();
                        Sal.Increase = 0;
                        Sal.Total = (float)dtsRetorno.Tables[0].Rows[0]["VLR_LIQ_IT"].ToDouble();
                        Sal.LoyaltyTotal = 0;
                        Sal.UnicoVitrineSale = false;
                        Sal.TerminalCode = clsObjetos.intNrCaixa.ToString();
                        Sal.SalesmanCode = "";
                        ConsolVend.Sale.Add(Sal);

                        nrNotaFiscal = dtsRetorno.Tables[0].Rows[0]["NR_ECF"].ToString();

                        // Payments follow the same column-to-type pattern as
                        // EnviaDadosProcessaOperacao, adding one SalePayment per positive amount.
                        if (dtsRetorno.Tables[0].Rows[0]["VLR_DINH"].ToDouble() > 0)
                        {
                            PagamentoSal = new SalePayment();
                            PagamentoSal.StoreCode = clsObjetos.intCdFilial.ToString();
                            PagamentoSal.StoreDocument = clsObjetos.Filial.cgc;
                            PagamentoSal.SaleDate = DateTime.Parse(dtsRetorno.Tables[0].Rows[0]["HR_VD"].FormatarData("yyyy-MM-dd HH:mm:ss"));
                            PagamentoSal.SaleNumber = "LJ" + clsObjetos.intCdFilial.ToString() + "CF" + dtsRetorno.Tables[0].Rows[0]["NR_ECF"].ToString() + "CX" + clsObjetos.intNrCaixa.ToString();
                            PagamentoSal.PaymentType = 1;
                            PagamentoSal.Date = DateTime.Parse(dtsRetorno.Tables[0].Rows[0]["HR_VD"].FormatarData("yyyy-MM-dd HH:mm:ss"));
                            PagamentoSal.Value = (float)dtsRetorno.Tables[0].Rows[0]["VLR_DINH"].ToDouble();
                            PagamentoSal.SourcePaymentCode = "";
                            ConsolVend.SalePayment.Add(PagamentoSal);
                        }

                        if (dtsRetorno.Tables[0].Rows[0]["VLR_CARTAO"].ToDouble() > 0)
                        {
                            PagamentoSal = new SalePayment();
                            PagamentoSal.StoreCode = clsObjetos.intCdFilial.ToString();
                            PagamentoSal.StoreDocument = clsObjetos.Filial.cgc;
                            PagamentoSal.SaleDate = DateTime.Parse(dtsRetorno.Tables[0].Rows[0]["HR_VD"].FormatarData("yyyy-MM-dd HH:mm:ss"));
                            PagamentoSal.SaleNumber = "LJ" + clsObjetos.intCdFilial.ToString() + "CF" + dtsRetorno.Tables[0].Rows[0]["NR_ECF"].ToString() + "CX" + clsObjetos.intNrCaixa.ToString();
                            PagamentoSal.PaymentType = 3;
                            PagamentoSal.Date = DateTime.Parse(dtsRetorno.Tables[0].Rows[0]["HR_VD"].FormatarData("yyyy-MM-dd HH:mm:ss"));
                            PagamentoSal.Value = (float)dtsRetorno.Tables[0].Rows[0]["VLR_CARTAO"].ToDouble();
                            PagamentoSal.SourcePaymentCode = "";
                            ConsolVend.SalePayment.Add(PagamentoSal);
                        }

                        if (dtsRetorno.Tables[0].Rows[0]["VLR_CHQS"].ToDouble() > 0)
                        {
                            PagamentoSal = new SalePayment();
                            PagamentoSal.StoreCode = clsObjetos.intCdFilial.ToString();
                            PagamentoSal.StoreDocument = clsObjetos.Filial.cgc;
                            PagamentoSal.SaleDate = DateTime.Parse(dtsRetorno.Tables[0].Rows[0]["HR_VD"].FormatarData("yyyy-MM-dd HH:mm:ss"));
                            PagamentoSal.SaleNumber = "LJ" + clsObjetos.intCdFilial.ToString() + "CF" + dtsRetorno.Tables[0].Rows[0]["NR_ECF"].ToString() + "CX" + clsObjetos.intNrCaixa.ToString();
                            PagamentoSal.PaymentType = 2;
                            PagamentoSal.Date = DateTime.Parse(dtsRetorno.Tables[0].Rows[0]["HR_VD"].FormatarData("yyyy-MM-dd HH:mm:ss"));
                            PagamentoSal.Value = (float)dtsRetorno.Tables[0].Rows[0]["VLR_CHQS"].ToDouble();
                            PagamentoSal.SourcePaymentCode = "";
                            ConsolVend.SalePayment.Add(PagamentoSal);
                        }

                        if (dtsRetorno.Tables[0].Rows[0]["VLR_DUP"].ToDouble() > 0)
                        {
                            PagamentoSal = new SalePayment();
                            PagamentoSal.StoreCode = clsObjetos.intCdFilial.ToString();
                            PagamentoSal.StoreDocument = clsObjetos.Filial.cgc;
                            PagamentoSal.SaleDate = DateTime.Parse(dtsRetorno.Tables[0].Rows[0]["HR_VD"].FormatarData("yyyy-MM-dd HH:mm:ss"));
                            PagamentoSal.SaleNumber = "LJ" + clsObjetos.intCdFilial.ToString() + "CF" + dtsRetorno.Tables[0].Rows[0]["NR_ECF"].ToString() + "CX" + clsObjetos.intNrCaixa.ToString();
                            PagamentoSal.PaymentType = 18;//Nao Identificado.
                            PagamentoSal.Date = DateTime.Parse(dtsRetorno.Tables[0].Rows[0]["HR_VD"].FormatarData("yyyy-MM-dd HH:mm:ss"));
                            PagamentoSal.Value = (float)dtsRetorno.Tables[0].Rows[0]["VLR_DUP"].ToDouble();
                            PagamentoSal.SourcePaymentCode = "";
                            ConsolVend.SalePayment.Add(PagamentoSal);
                        }

                        if (dtsRetorno.Tables[0].Rows[0]["VLR_TICKETS"].ToDouble() > 0)
                        {
                            PagamentoSal = new SalePayment();
                            PagamentoSal.StoreCode = clsObjetos.intCdFilial.ToString();
                            PagamentoSal.StoreDocument = clsObjetos.Filial.cgc;
                            PagamentoSal.SaleDate = DateTime.Parse(dtsRetorno.Tables[0].Rows[0]["HR_VD"].FormatarData("yyyy-MM-dd HH:mm:ss"));
                            PagamentoSal.SaleNumber = "LJ" + clsObjetos.intCdFilial.ToString() + "CF" + dtsRetorno.Tables[0].Rows[0]["NR_ECF"].ToString() + "CX" + clsObjetos.intNrCaixa.ToString();
                            PagamentoSal.PaymentType = 18;//Nao Identificado.
                            PagamentoSal.Date = DateTime.Parse(dtsRetorno.Tables[0].Rows[0]["HR_VD"].FormatarData("yyyy-MM-dd HH:mm:ss"));
                            PagamentoSal.Value = (float)dtsRetorno.Tables[0].Rows[0]["VLR_TICKETS"].ToDouble();
                            PagamentoSal.SourcePaymentCode = "";
                            ConsolVend.SalePayment.Add(PagamentoSal);
                        }


                        if (dtsRetorno.Tables[0].Rows[0]["vlr_conv"].ToDouble() > 0)
                        {
                            PagamentoSal = new SalePayment();
                            PagamentoSal.StoreCode = clsObjetos.intCdFilial.ToString();
                            PagamentoSal.StoreDocument = clsObjetos.Filial.cgc;
                            PagamentoSal.SaleDate = DateTime.Parse(dtsRetorno.Tables[0].Rows[0]["HR_VD"].FormatarData("yyyy-MM-dd HH:mm:ss"));
                            PagamentoSal.SaleNumber = "LJ" + clsObjetos.intCdFilial.ToString() + "CF" + dtsRetorno.Tables[0].Rows[0]["NR_ECF"].ToString() + "CX" + clsObjetos.intNrCaixa.ToString();
                            PagamentoSal.PaymentType = 18;
                            PagamentoSal.Date = DateTime.Parse(dtsRetorno.Tables[0].Rows[0]["HR_VD"].FormatarData("yyyy-MM-dd HH:mm:ss"));
                            PagamentoSal.Value = (float)dtsRetorno.Tables[0].Rows[0]["VLR_CONV"].ToDouble();
                            PagamentoSal.SourcePaymentCode = "";
                            ConsolVend.SalePayment.Add(PagamentoSal);

                        }

                        if (dtsRetorno.Tables[0].Rows[0]["VLR_CONV_PBM"].ToDouble() > 0)
                        {
                            PagamentoSal = new SalePayment();
                            PagamentoSal.StoreCode = clsObjetos.intCdFilial.ToString();
                            PagamentoSal.StoreDocument = clsObjetos.Filial.cgc;
                            PagamentoSal.SaleDate = DateTime.Parse(dtsRetorno.Tables[0].Rows[0]["HR_VD"].FormatarData("yyyy-MM-dd HH:mm:ss"));
                            PagamentoSal.SaleNumber = "LJ" + clsObjetos.intCdFilial.ToString() + "CF" + dtsRetorno.Tables[0].Rows[0]["NR_ECF"].ToString() + "CX" + clsObjetos.intNrCaixa.ToString();
                            PagamentoSal.PaymentType = 18;//PBM - Nao Identificado.
                            PagamentoSal.Date = DateTime.Parse(dtsRetorno.Tables[0].Rows[0]["HR_VD"].FormatarData("yyyy-MM-dd HH:mm:ss"));
                            PagamentoSal.Value = (float)dtsRetorno.Tables[0].Rows[0]["VLR_CONV_PBM"].ToDouble();
                            PagamentoSal.SourcePaymentCode = "";
                            ConsolVend.SalePayment.Add(PagamentoSal);

                        }

                        if (dtsRetorno.Tables[0].Rows[0]["VLR_NCC"].ToDouble() > 0)
                        {
                            PagamentoSal = new SalePayment();
                            PagamentoSal.StoreCode = clsObjetos.intCdFilial.ToString();
                            PagamentoSal.StoreDocument = clsObjetos.Filial.cgc;
                            PagamentoSal.SaleDate = DateTime.Parse(dtsRetorno.Tables[0].Rows[0]["HR_VD"].FormatarData("yyyy-MM-dd HH:mm:ss"));
                            PagamentoSal.SaleNumber = "LJ" + clsObjetos.intCdFilial.ToString() + "CF" + dtsRetorno.Tables[0].Rows[0]["NR_ECF"].ToString() + "CX" + clsObjetos.intNrCaixa.ToString();
                            PagamentoSal.PaymentType = 18;//Nao Identificado.
                            PagamentoSal.Date = DateTime.Parse(dtsRetorno.Tables[0].Rows[0]["HR_VD"].FormatarData("yyyy-MM-dd HH:mm:ss"));
                            PagamentoSal.Value = (float)dtsRetorno.Tables[0].Rows[0]["VLR_NCC"].ToDouble();
                            PagamentoSal.SourcePaymentCode = "";
                            ConsolVend.SalePayment.Add(PagamentoSal);

                        }

                    }

                    // Every row adds one SaleItem, whatever its status, with its own seller,
                    // quantity, price, product and item number.
                    ItemSal = new SaleItem();
                    ItemSal.StoreCode = clsObjetos.intCdFilial.ToString();
                    ItemSal.StoreDocument = clsObjetos.Filial.cgc;
                    ItemSal.SaleDate = DateTime.Parse(dtsRetorno.Tables[0].Rows[0]["HR_VD"].FormatarData("yyyy-MM-dd HH:mm:ss"));
                    ItemSal.SaleNumber = "LJ" + clsObjetos.intCdFilial.ToString() + "CF" + dtsRetorno.Tables[0].Rows[0]["NR_ECF"].ToString() + "CX" + clsObjetos.intNrCaixa.ToString();
                    ItemSal.SalesmanCode = linha["CD_VEND"].ToString();
                    // The quantity is truncated to an integer in the same way as TotalQuantity.
                    ItemSal.Quantity = (Int32)linha["QT_IT"].ToString().ToDouble();
                    ItemSal.Price = (float)linha["VLR_IT"].ToDouble();
                    // A status of "1" is sent as Cancel "0"; any other status, including empty, is
                    // sent as "1".
                    ItemSal.Cancel = linha["ST_IT"].ToString() == "1" ? "0" : "1";
                    ItemSal.ItemRepresentation = 0;
                    ItemSal.ItemValue = (float)linha["VLR_IT"].ToDouble();
                    ItemSal.EffectiveValue = 0;
                    ItemSal.ProductCode = linha["CD_PROD"].ToString();
                    ItemSal.ProductClassification = "";
                    ItemSal.ItemNumber = linha["CD_IT"].ToString();
                    ConsolVend.SaleItem.Add(ItemSal);

                    //Carrega Vendedore Itens.
                    ItemSalesman = new SaleItemSalesman();
                    // Every row also adds one SaleItemSalesman, linked to the item by ItemNumber.
                    ItemSalesman.StoreCode = clsObjetos.intCdFilial.ToString();
                    ItemSalesman.StoreDocument = clsObjetos.Filial.cgc;
                    ItemSalesman.SaleDate = DateTime.Parse(dtsRetorno.Tables[0].Rows[0]["HR_VD"].FormatarData("yyyy-MM-dd HH:mm:ss"));
                    ItemSalesman.SaleNumber = "LJ" + clsObjetos.intCdFilial.ToString() + "CF" + dtsRetorno.Tables[0].Rows[0]["NR_ECF"].ToString() + "CX" + clsObjetos.intNrCaixa.ToString();
                    ItemSalesman.ItemNumber = linha["CD_IT"].ToString();
                    ConsolVend.SaleItemSalesman.Add(ItemSalesman);
                }

                // If the upload fails, nothing is recorded locally, so the same sales are picked
                // up again on the next run.
                if (!EnviaConsolidacaoVendas(ConsolVend))
                {
                    clsFuncoes.Critica("Não foi possível Enviar Dados Consolidacao Vendas para o Reshop.");
                    return false;
                }
                
                // Each row written here records its cd_vd and the send date, so the NOT IN filter
                // excludes these sales next time.
                foreach (DataRow linha in dtsRetorno.Tables[0].Rows)
                {
                    PDV_VD_RESHOP_CONSLD gravaVendConsld = new PDV_VD_RESHOP_CONSLD();

                    gravaVendConsld.cd_vd = linha["CD_VD"].ToLong();
                    gravaVendConsld.data_envio = clsFuncoes.GetData().ToDate();

                    // A failure partway through returns false; the records already written stay in
                    // place.
                    if (!clsObjetos.CN.UpdateOrInsertClass(gravaVendConsld, true, false, true))
                    {
                        clsFuncoes.Critica("Não foi possível gravar os Dados de Consolidacao das Vendas Reshop.");
                        return false;
                    }
                }


            }
            catch (Exception excep)
            {
                // Any exception, including one from building the batch, is reported through
                // Critica, and false is returned.
                clsFuncoes.Critica("Não foi possível Enviar Dados Consolidacao Vendas para o Reshop. \n" + excep.Message);
                return false;
            }

            return true;
        }


        #region Classes Envio

        // Classe Consulta Cliente.


        public class ConsultaCliente
        {

            /// <summary>
            /// Every list is created up front, so a reply that omits an array leaves that list
            /// empty instead of null.
            /// </summary>
            public ConsultaCliente()
            {
                Telefones = new List<TeleFone>();
                Enderecos = new List<Endereco>();
                Redes = new List<Rede>();
                CampanhasOpcionais = new List<CampanhasOpcionais>();
                CamposCadastro = new List<CamposCadastro>();
                PontosVencer = new List<PontosVencer>();
                MensagensExibir = new List<string>();
            }

            public bool Resultado { get; set; }
            public string Mensagem { get; set; }
            /// <summary>
            /// This flag decides whether ConsultaClienteReshop treats the customer as registered.
            /// </summary>
            public bool ClienteCadastrado { get; set; }
            public int Id { get; set; }
            public int CustomerInfoId { get; set; }
            public string Documento { get; set; }
            public string NumeroFidelidade { get; set; }
            public DateTime? DataCriacao { get; set; }
            public DateTime? DataUltimaModificacao { get; set; }
            public string Nome { get; set; }
            public string Documento2 { get; set; }
            public DateTime? DataNascimento { get; set; }
            public int Sexo { get; set; }
            /// <summary>
            /// Declared as object, so any JSON shape in this field deserializes without error.
            /// </summary>
            public object NextExpirationDate { get; set; }
            public int EstadoCivil { get; set; }
            public string Profissao { get; set; }
            public float SaldoAtual { get; set; }
            public float SaldoEmProcessamento { get; set; }
            public float SaldoMonetario { get; set; }
            public float SaldoMonetarioEmProcessamento { get; set; }
            /// <summary>
            /// Copied into EhClienteFidelizado when the customer is registered.
            /// </summary>
            public bool Fidelizado { get; set; }
            public int IdPrograma { get; set; }
            public string NomeProgramaFidelidade { get; set; }
            public bool OcultaMensagemFidelidade { get; set; }
            public bool EnviaCadastroVendedor { get; set; }
            public bool RateioDescontoVitrine { get; set; }
            public string CategoriaFidelidade { get; set; }
            public string CategoriaCliente { get; set; }
            public float ValorMinimoCompra { get; set; }
            public bool PontuacaoPorVenda { get; set; }
            public DateTime? DataAdesao { get; set; }
            public bool ResgateDesconto { get; set; }
            public bool ResgateCreditoDesconto { get; set; }
            public float ValorPonto { get; set; }
            public float SaldoMinimoPontos { get; set; }
            public bool PermiteCredito { get; set; }
            public bool PermiteResgate { get; set; }
            public bool PermiteResgateProduto { get; set; }
            public bool SenhaNoResgate { get; set; }
            public bool SenhaNoCredito { get; set; }
            public float ValorLimiteDesconto { get; set; }
            public bool CadastroAlterado { get; set; }
            public bool PossuiApp { get; set; }
            public bool SmsToken { get; set; }
            public bool PossuiCampanhaRemarcacao { get; set; }
            public bool SugereResgateFidelidade { get; set; }
            public float SaldoCredito { get; set; }
            public string WebserviceSaldoTroca { get; set; }
            public float SaldoTroca { get; set; }
            public bool GiftBloqueioResgate { get; set; }

            public List<TeleFone> Telefones { get; set; }
            public List<Endereco> Enderecos { get; set; }
            public List<Rede> Redes { get; set; }
            /// <summary>
            /// The element type is CampanhasOpcionais, the offered-campaign shape defined below,
            /// not Campanhasopcionais, which only carries an id.
            /// </summary>
            public List<CampanhasOpcionais> CampanhasOpcionais { get; set; }
            public List<CamposCadastro> CamposCadastro { get; set; }
            public List<PontosVencer> PontosVencer { get; set; }
            public List<string> MensagensExibir { get; set; }

            /// <summary>
            /// Result and Message sit alongside Resultado and Mensagem; the reply can fill either
            /// pair.
            /// </summary>
            public bool Result { get; set; }
            public string Message { get; set; }

        }

        /// <summary>
        /// Phone entry of the customer lookup reply.
        /// </summary>
        public class TeleFone
        {
            public int Id { get; set; }
            public int TipoTelefone { get; set; }
            public string Ddi { get; set; }
            public string Ddd { get; set; }
            public string Telefone { get; set; }
            /// <summary>
            /// Declared as object, so the extension accepts a number, text or null.
            /// </summary>
            public object Ramal { get; set; }
            public bool AceitaComunicacao { get; set; }
            public bool Result { get; set; }
            public string Message { get; set; }
        }

        /// <summary>
        /// Address entry of the customer lookup reply.
        /// </summary>
        public class Endereco
        {
            public int Id { get; set; }
            public string Cep { get; set; }
            public string Logradouro { get; set; }
            public string Numero { get; set; }
            public string Complemento { get; set; }
            public string Bairro { get; set; }
            public string Cidade { get; set; }
            public string Uf { get; set; }
            public string Pais { get; set; }
            /// <summary>
            /// Latitude and longitude are declared as object, so any numeric or text form is
            /// accepted.
            /// </summary>
            public object Latitude { get; set; }
            public object Longitude { get; set; }
            public bool AceitaComunicacao { get; set; }
            public bool Result { get; set; }
            public string Message { get; set; }
        }

        /// <summary>
        /// Network or contact-channel entry of the customer lookup reply.
        /// </summary>
        public class Rede
        {
            public int Id { get; set; }
            public int TipoRede { get; set; }
            public string Endereco { get; set; }
            public bool AceitaComunicacao { get; set; }
            public bool Result { get; set; }
            public string Message { get; set; }
        }

        /// <summary>
        /// Offered campaign in the lookup reply, with its discount values and flags; the
        /// presentation screen receives these within the reply.
        /// </summary>
        public class CampanhasOpcionais
        {
            public int IdCampanha { get; set; }
            public string Nome { get; set; }
            public string Descricao { get; set; }
            public DateTime Vencimento { get; set; }
            public bool Promocode { get; set; }
            public bool Exclusiva { get; set; }
            public bool Restrita { get; set; }
            public float ValorDesconto { get; set; }
            public float PercentualDesconto { get; set; }
            public bool InibeResgate { get; set; }
            public bool SolicitaTokenApp { get; set; }
            public bool Result { get; set; }
            public string Message { get; set; }
            public bool Offline { get; set; }
        }

        /// <summary>
        /// Registration field requested for a campaign in the customer lookup reply.
        /// </summary>
        public class CamposCadastro
        {
            public int IdCampanha { get; set; }
            public int IdCampo { get; set; }
            public string Titulo { get; set; }
            public int TipoDado { get; set; }
            public int TamMinimo { get; set; }
            public int TamMaximo { get; set; }
            public bool Result { get; set; }
            public string Message { get; set; }
            public bool Offline { get; set; }
        }

        /// <summary>
        /// Points due to expire on DataVencimento, with their monetary value.
        /// </summary>
        public class PontosVencer
        {
            public DateTime DataVencimento { get; set; }
            public float Pontos { get; set; }
            public float Valor { get; set; }
        }
        
        //Classe Token

        public class ResultToken
        {
            /// <summary>
            /// The property names keep the snake_case and lower-case forms of the token reply, so
            /// Newtonsoft.Json maps them without attributes.
            /// </summary>
            public string access_token { get; set; }
            public string token_type { get; set; }
            public int expires_in { get; set; }
            public string userName { get; set; }
            public string issued { get; set; }
            public string expires { get; set; }
            public int UId { get; set; }
            public int TenantId { get; set; }
            public string UserEmail { get; set; }
            public DateTime IssuedDateTime { get; set; }
            public DateTime ExpiresDateTime { get; set; }
            public string error { get; set; }
            /// <summary>
            /// AcessaToken and AcessaTokenConsolida both test this field to decide whether to
            /// accept the token.
            /// </summary>
            public string error_description { get; set; }
        }


        //Classe Consulta Campanha.

        public class CampanhaReshop
        {

            /// <summary>
            /// The lists are created here, so EnviaDadosConsultaCampanha can add items, payments
            /// and campaigns directly.
            /// </summary>
            public CampanhaReshop()
            {
                Itens = new List<Iten>();
                ItensDevolvidos = new List<ItensDevolvido>();
                Pagamentos = new List<Pagamento>();
                CampanhasOpcionais = new List<Campanhasopcionais>();
            }

            public string DocumentoFidelidade { get; set; }
            public string CodigoLoja { get; set; }
            public DateTime DataHora { get; set; }
            public float QtdeTotal { get; set; }
            public float ValorBruto { get; set; }
            public float ValorLiquido { get; set; }
            /// <summary>
            /// The NSU of the sale in progress, or empty for a sale that has none yet.
            /// </summary>
            public string TransacaoAssociada { get; set; }
            public string Promocode { get; set; }
            public string CategoriaVenda { get; set; }

            public List<Iten> Itens { get; set; }
            public List<ItensDevolvido> ItensDevolvidos { get; set; }
            public List<Pagamento> Pagamentos { get; set; }
            public List<Campanhasopcionais> CampanhasOpcionais { get; set; }
        }

        /// <summary>
        /// Request-side campaign reference; only IdCampanha is serialized for each campaign the
        /// operator ticked.
        /// </summary>
        public class Campanhasopcionais
        {
            public int IdCampanha { get; set; }
        }

        /// <summary>
        /// Item shape shared by campaign requests and campaign replies; ConsultaCampanha reads
        /// ValorTotalDescontoItem from reply items.
        /// </summary>
        public class Iten
        {
            public string Item { get; set; }
            public string CodigoVendedor { get; set; }
            public string Ncm { get; set; }
            public string CodigoProduto { get; set; }
            public string CodigoSku { get; set; }
            public float Qtde { get; set; }
            public float PrecoUnitario { get; set; }
            public float ValorLiquido { get; set; }
            public float ValorDescontoItem { get; set; }
            public float ValorOriginal { get; set; }
            public float ValorTotalDescontoItem { get; set; }
        }

        /// <summary>
        /// Returned-item shape, serialized as the ItensDevolvidos list of the request objects.
        /// </summary>
        public class ItensDevolvido
        {
            public string Item { get; set; }
            public string CodigoVendedor { get; set; }
            public string Ncm { get; set; }
            public string CodigoProduto { get; set; }
            public string CodigoSku { get; set; }
            public float Qtde { get; set; }
            public float PrecoUnitario { get; set; }
            public float ValorLiquido { get; set; }

        }

        /// <summary>
        /// Payment entry shared by campaign queries and operation processing.
        /// </summary>
        public class Pagamento
        {
            public int Tipo { get; set; }
            /// <summary>
            /// Null BinCartao and Vencimento are left out of the JSON. The campaign query sets
            /// neither, while the processing path sets Vencimento on each entry.
            /// </summary>
            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string BinCartao { get; set; }
            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public DateTime? Vencimento { get; set; }
            /// <summary>
            /// A value type, so an unset amount is serialized as 0 rather than omitted.
            /// </summary>
            public float Valor { get; set; }
        }


        //Classe Processa Cartão

        public class ProcessaCartao
        {

            /// <summary>
            /// The lists are created here, so the processing path can add payments and items
            /// without null checks.
            /// </summary>
            public ProcessaCartao()
            {
                Itens = new List<Itens>();
                ItensDevolvidos = new List<ItensDevolvido>();
                Pagamentos = new List<Pagamento>();
            }

            public string DocumentoFidelidade { get; set; }
            public string CodigoLoja { get; set; }
            public string CodigoTerminal { get; set; }
            public DateTime DataHora { get; set; }
            public int TipoVenda { get; set; }
            public string CategoriaVenda { get; set; }
            public float QtdeTotal { get; set; }
            public float ValorBruto { get; set; }
            public float ValorDescontos { get; set; }
            public float ValorDescontosUnico { get; set; }
            public float ValorLiquido { get; set; }
            public float ValorCreditoFidelidade { get; set; }
            public float PontosResgateFidelidade { get; set; }
            public float ValorResgateFidelidade { get; set; }
            /// <summary>
            /// A long, to hold either NR_ECF or the note number returned by BuscaNumeroNotaAtual.
            /// </summary>
            public long NumeroFiscal { get; set; }
            public string NumeroOperacao { get; set; }
            public string TransacaoAssociada { get; set; }
            /// <summary>
            /// The real password travels in the request; only the log copy is masked.
            /// </summary>
            public string SenhaAutorizacao { get; set; }
            public string ProtocoloOffline { get; set; }
            
            public List<Itens> Itens { get; set; }
            public List<ItensDevolvido> ItensDevolvidos { get; set; }
            public List<Pagamento> Pagamentos { get; set; }
        }

        /// <summary>
        /// Item shape of the processing request, filled from the sale's stored items.
        /// </summary>
        public class Itens
        {
            public string Item { get; set; }
            public string CodigoVendedor { get; set; }
            public float ValorUnitario { get; set; }
            public float ValorDescontoItem { get; set; }
            /// <summary>
            /// Declared as object; the processing path fills it with the barcode text.
            /// </summary>
            public object EanSku { get; set; }
            public string CodigoProduto { get; set; }
            public string CodigoSku { get; set; }
            public float Qtde { get; set; }
            public float ValorOriginal { get; set; }
            public float PrecoUnitario { get; set; }
            public float ValorLiquido { get; set; }
            public float DescontoOriginal { get; set; }
            public float ValorDescontoUnico { get; set; }
            public float ValorTotalDescontoItem { get; set; }
            public float ValorEfetivo { get; set; }
            public bool Result { get; set; }
            public string Message { get; set; }
        }


        //Classe Retorno Campanha.

        public class RetornoCampanha
        {

            /// <summary>
            /// The lists start empty, so a reply that omits them can still be iterated;
            /// ConsultaCampanha loops over CampanhasAtivadas directly.
            /// </summary>
            public RetornoCampanha()
            {
                CampanhasAtivadas = new List<CampanhasAtivada>();
                CampanhasConflito = new List<CampanhasAtivada>();
                CampanhasBrindeAdicionar = new List<CampanhasAtivada>();
                CamposCadastro = new List<CampanhaCampoCadastro>();               

            }
            public bool Resultado { get; set; }
            public string Mensagem { get; set; }
            /// <summary>
            /// The transaction number that ConsultaCampanha and ConsultaCampanhaDevolucao copy into
            /// NSU_VendaAtiva.
            /// </summary>
            public string Nsu { get; set; }
            public int QtdeCampanhasAtivadas { get; set; }
            public int QtdeCampanhasPromocode { get; set; }
            public int QtdeCampanhasConflito { get; set; }
            public int QtdeCampanhasBrindeAdicionar { get; set; }
            public float TotalDesconto { get; set; }
            public object ValidaCampanhaErro { get; set; }
            /// <summary>
            /// ConsultaCampanha writes this text to the system log after each query.
            /// </summary>
            public string Log { get; set; }
            public bool AtivacaoOffline { get; set; }

            public List<CampanhasAtivada> CampanhasAtivadas { get; set; }
            public List<CampanhasAtivada> CampanhasConflito { get; set; }
            public List<CampanhasAtivada> CampanhasBrindeAdicionar { get; set; }
            public List<CampanhaCampoCadastro> CamposCadastro { get; set; }

            public bool Result { get; set; }
            public string Message { get; set; }
        }

        /// <summary>
        /// IdCampo and TipoDado are bytes (0 to 255) and the sizes are 16-bit integers (up to
        /// 32767), so values outside those ranges cannot be stored in these fields.
        /// </summary>
        public class CampanhaCampoCadastro
        {
            public int IdCampanha { get; set; }
            public byte IdCampo { get; set; }
            public string Titulo { get; set; }
            public byte TipoDado { get; set; }
            public Int16 TamMinimo { get; set; }
            public Int16 TamMaximo { get; set; }
        }
               
        public class CampanhasAtivada
        {

            /// <summary>
            /// The lists are created here, so ConsultaCampanha can test Itens.Count when the reply
            /// omits the array.
            /// </summary>
            public CampanhasAtivada()
            {
                Itens = new List<Iten>();
                Devolucoes = new List<Devolucoes>();
                BeneficiosProduto = new List<CampanhaBeneficioProduto>();
                RegrasPagamento = new List<CampanhaRegraPagamento>();
            }

            public int Id { get; set; }
            /// <summary>
            /// Nullable, so a null tenant in the reply is accepted.
            /// </summary>
            public int? TenantId { get; set; }
            public int QtdeAtivacoes { get; set; }
            public string NomeCampanha { get; set; }
            public string DescricaoCampanha { get; set; }
            public string DescricaoComercial { get; set; }
            public int OrdemCampanha { get; set; }
            public object Foto { get; set; }
            public string Recibo { get; set; }
            /// <summary>
            /// Becomes ValorCashBack when this campaign's Itens list is present but empty.
            /// </summary>
            public float ValorDescontoSubtotal { get; set; }
            public float PontosFidelidadeAdicionar { get; set; }
            public object NomeCampanhaDestino { get; set; }
            public float PercentualDescontoDestino { get; set; }
            public float ValorDescontoDestino { get; set; }
            public object Vencimento { get; set; }
            public bool Promocode { get; set; }
            public bool Exclusiva { get; set; }
            public bool Restrita { get; set; }
            public bool InibeResgate { get; set; }
            public bool SolicitaTokenApp { get; set; }
            public int ConflictBehavior { get; set; }
            public int IdConflito { get; set; }
            public object BenefitPromocode { get; set; }
            public int QuantidadeBrindes { get; set; }
            public float ValorDescontoCompleto { get; set; }
            public List<CampanhaBeneficioProduto> BeneficiosProduto { get; set; }
            public List<CampanhaRegraPagamento> RegrasPagamento { get; set; }
            /// <summary>
            /// The campaign's discounted items; ConsultaCampanha takes the largest
            /// ValorTotalDescontoItem across all of them.
            /// </summary>
            public List<Iten> Itens { get; set; }
            public List<Devolucoes> Devolucoes { get; set; }

            public bool Result { get; set; }
            public string Message { get; set; }
        }

        /// <summary>
        /// Product benefit of an activated campaign; Quantidade is decimal, unlike the float
        /// quantities elsewhere.
        /// </summary>
        public class CampanhaBeneficioProduto
        {
            private string _CodigoProduto;
            private string _Ncm;
            private decimal _Quantidade;


            public string CodigoProduto
            {
                get { return _CodigoProduto; }
                set { _CodigoProduto = value; }
            }

            public string Ncm
            {
                get { return _Ncm; }
                set { _Ncm = value; }
            }

            public decimal Quantidade
            {
                get { return _Quantidade; }
                set { _Quantidade = value; }
            }

            public bool ItemPromocional { get; set; }

            public string DescricaoPromocional { get; set; }
        }

        /// <summary>
        /// Payment rule of an activated campaign, with a byte payment type, an optional card BIN
        /// and minimum value and percentage.
        /// </summary>
        public class CampanhaRegraPagamento
        {
           
            private byte _Tipo;
            private string _BinCartao;
            private decimal _ValorMinimo;
            private decimal _PercentualMinimo;

            public byte Tipo
            {
                get { return _Tipo; }
                set { _Tipo = value; }
            }

            public string BinCartao
            {
                get { return _BinCartao; }
                set { _BinCartao = value; }
            }

            public decimal ValorMinimo
            {
                get { return _ValorMinimo; }
                set { _ValorMinimo = value; }
            }

            public decimal PercentualMinimo
            {
                get { return _PercentualMinimo; }
                set { _PercentualMinimo = value; }
            }
        }

        /// <summary>
        /// Returned-item entry of an activated campaign reply.
        /// </summary>
        public class Devolucoes
        {
            public string Item { get; set; }
            public float ValorUnitario { get; set; }
            public float ValorDescontoItem { get; set; }
            public object EanSku { get; set; }
            public string CodigoProduto { get; set; }
            public string CodigoSku { get; set; }
            public float Qtde { get; set; }
            public float ValorOriginal { get; set; }
            public float DescontoOriginal { get; set; }
            public float ValorTotalDescontoItem { get; set; }
            public bool Result { get; set; }
            public string Message { get; set; }
        }

        //Extrado de Fidelidade.
        public class RetornoExtratoFidelidade
        {
            /// <summary>
            /// The transaction list is created up front, so a reply without transactions leaves it
            /// empty.
            /// </summary>
            public RetornoExtratoFidelidade()
            {
                Transacoes = new List<Transaco>();
            }

            public bool Resultado { get; set; }
            public string Mensagem { get; set; }
            public List<Transaco> Transacoes { get; set; }

            public bool Result { get; set; }
            public string Message { get; set; }
            public bool IsException { get; set; }
            public bool Offline { get; set; }
        }

        /// <summary>
        /// One statement line with the points and values credited or debited, and its validity
        /// window.
        /// </summary>
        public class Transaco
        {
            public DateTime DataHora { get; set; }
            public string Loja { get; set; }
            public string NumeroVenda { get; set; }
            public string Nsu { get; set; }
            public int PontosCreditados { get; set; }
            public int PontosDebitados { get; set; }
            public int TipoTransacao { get; set; }
            public DateTime InicioVigencia { get; set; }
            public DateTime FimVigencia { get; set; }
            public bool Expirada { get; set; }
            public string Categoria { get; set; }
            public int ValorCreditado { get; set; }
            public int ValorDebitado { get; set; }
            public int ValorPago { get; set; }
            public int DescontoCampanha { get; set; }
            public bool Result { get; set; }
            public string Message { get; set; }
            public bool IsException { get; set; }
            public bool Offline { get; set; }
        }


        //Processa Operação
        public class RetornoProcessaOperacao
        {
            /// <summary>
            /// Reply shape for processing and for the bulk upload and finish calls, all of which
            /// decide on Result.
            /// </summary>
            public bool Resultado { get; set; }
            public string Mensagem { get; set; }
            public string Nsu { get; set; }
            public float PontosCreditados { get; set; }
            public float ValorCreditado { get; set; }
            public float PontosDebitados { get; set; }
            public float ValorDebitado { get; set; }
            public object MensagemCampanha { get; set; }
            public object Recibo { get; set; }
            public int IdTransacao { get; set; }
            public object PreSaleId { get; set; }

            public bool Result { get; set; }
            public string Message { get; set; }
        }

        //Classe de Processamento.
        public class RetornoProcessamento
        {
            /// <summary>
            /// Reply shape for cancel and confirm, which decide on Result.
            /// </summary>
            public bool Resultado { get; set; }
            public string Mensagem { get; set; }
            public bool Result { get; set; }
            public string Message { get; set; }
        }

        #endregion   
    }
}
