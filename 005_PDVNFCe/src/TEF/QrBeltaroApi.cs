/*
 * Sends REST requests to a remote QR payment service and keeps the local PDV_NSU_QR_BELTARO rows
 * in step with each payment's state. Every call goes through CapturaRetornoQrBeltaro, which sets
 * headers, sends the JSON, retries once on an empty reply, maps the BELTARO095/BELTARO045 replies
 * to a sentinel code and unwraps the RetornoSucesso envelope; thin wrappers only fix the path and
 * verb. AtivaEDesativaQrBeltaro must run first, since it sets clsObjetos.PosIdQrBeltaro, which the
 * payment, confirm and refund requests send. IniciaPagamentoComQrBeltaro then records a started
 * payment, builds the order from the open sale or non-fiscal coupon, and stores the returned QR
 * code. ConfirmarPagamentosPendentes and CancelarPagamentos later find those rows through
 * ListaPagamentosQrBeltaroVenda, call the service, update each row's status and queue receipts.
 * Methods that read or write the database need an instance built with a clsDBConexao.
 */
using ZalreRo;
using Newtonsoft.Json;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Conexao;
using PDVNFCe.ECNFs;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.WS;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace PDVNFCe.TEF
{
    /// <summary>
    /// Client for the QR payment service. Builds and sends the JSON requests, keeps the local
    /// PDV_NSU_QR_BELTARO records in step with the payment state, and builds the store, customer
    /// and cancellation receipts.
    /// </summary>
    public class QrBeltaroApi
    {
        #region Variavel

        /// <summary>
        /// Database connection for every query and update here. It stays null with the
        /// parameterless constructor, as used by AtivaEDesativaQrBeltaro, so on such an instance
        /// only the methods that never touch the database can run.
        /// </summary>
        clsDBConexao _CnDB;

        /// <summary>
        /// Base address of the service, filled by ObtemUrlQrBeltaroApi during construction. Every
        /// request URL is built by appending a path to this value.
        /// </summary>
        string urlQrBeltaroApi = string.Empty;

        #endregion

        #region Propriedades

        /// <summary>
        /// Holds the same validated base address as the field. It is set once in the constructor
        /// and is read-only outside the class.
        /// </summary>
        public string UrlQrBeltaroApi { get; private set; }

        #endregion

        #region Metodos

        /// <summary>
        /// Uses clsParametros.PIX_URL and falls back to the built-in address when that parameter is
        /// null or empty. The result is cached in urlQrBeltaroApi, which CapturaRetornoQrBeltaro
        /// reads directly.
        /// </summary>
        private string ObtemUrlQrBeltaroApi()
        {
            urlQrBeltaroApi = clsParametros.PIX_URL;
            if (string.IsNullOrEmpty(urlQrBeltaroApi)) {
                urlQrBeltaroApi = "https://api.linxpayhub.com.br/wallet-hub-qrlinx";
            }
            if (urlQrBeltaroApi.Last() != '/') {
                urlQrBeltaroApi = urlQrBeltaroApi + string.Empty;
            }
            return urlQrBeltaroApi;
        }

        /// <summary>
        /// Resolves the base address from clsParametros.PIX_URL on every construction. An address
        /// that clsFuncoes.ehURLValida rejects throws here, so no instance is created with an
        /// invalid address.
        /// </summary>
        public QrBeltaroApi()
        {
            string _Url = string.Empty;
            _Url = ObtemUrlQrBeltaroApi();
            if (!clsFuncoes.ehURLValida(_Url)) {
                throw new Exception("Url Qr Beltaro inválida.");
            }
            UrlQrBeltaroApi = _Url;           
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the URL check runs before the connection is
        /// stored. The ref parameter is only read. The caller's variable is never reassigned.
        /// </summary>
        public QrBeltaroApi(ref clsDBConexao _CnDB) : this()
        {
            this._CnDB = _CnDB;
        }

        /// <summary>
        /// Same as the ref overload: the URL is validated first, then the connection is kept for
        /// the database methods.
        /// </summary>
        public QrBeltaroApi(clsDBConexao _CnDB) : this()
        {
            this._CnDB = _CnDB;
        }

        /// <summary>
        /// Sends one request and fills respostaJson with the envelope whose data is of type T. It
        /// returns true for a parsed reply that has success set, and also for the sentinel reply.
        /// It returns false and sets respostaJson to null when both attempts came back empty. An
        /// envelope without success makes it throw. Every path that returns overwrites
        /// respostaJson, so the instance the caller pre-built is not kept.
        /// </summary>
        public bool CapturaRetornoQrBeltaro<T>(object jsonEnvio, string caminhoServico, string metodoConsulta, ref RetornoSucesso<T> respostaJson) where T : class
        {
            clsFuncoes.LogSistema("Método CapturaRetornoQrBeltaro###");
            string _Response;
            bool _Retorno = false;
            // Uses the field that the constructor filled through ObtemUrlQrBeltaroApi. The public
            // UrlQrBeltaroApi property is not read here.
            WebServiceUtils _WebRequest = new WebServiceUtils(urlQrBeltaroApi, string.Empty);
            // Starts from the Url reported by the request object. The service path is appended
            // further down, once the headers are set.
            StringBuilder _sbUrl = new StringBuilder(_WebRequest.Url);

            // Checks the same cached field again, after the request object is built. It throws
            // before any header is set or any request is sent.
            if (!clsFuncoes.ehURLValida(urlQrBeltaroApi))
            {
                throw new Exception("Url Qr Beltaro inválida.");
            }

            // Headers are cleared so that only the target, key, channel and content headers set
            // below are sent.
            _WebRequest.Headers.Clear();

            // This flag is read on every call, so a change takes effect on the next request. True
            // selects the production target and key. False selects the "-box" homologation target
            // and its key.
            if (clsParametros.QR_BELTARO_AMBIENTE_UTILIZACAO)
            {
                _WebRequest.Headers.Add("Apim-Company-Target", "beltaro");
                _WebRequest.Headers.Add("Ocp-Apim-Subscription-Key", "<SUBSCRIPTION_KEY_PRODUCAO>");
            }
            else
            {
                _WebRequest.Headers.Add("Apim-Company-Target", "beltaro-box");
                _WebRequest.Headers.Add("Ocp-Apim-Subscription-Key", "<SUBSCRIPTION_KEY_HOMOLOGACAO>");
            }

            // The channel header carries the branch CNPJ reduced to digits by LimpaNumeros. So
            // clsObjetos.Filial must already be loaded before any request is made.
            _WebRequest.Headers.Add("Apim-Company-Channel", "PDVNFCe - BeltaroVarejo - " + clsFuncoes.LimpaNumeros(clsObjetos.Filial.cgc));
            _WebRequest.ContentType = "application/json; charset=utf-8";
            _WebRequest.AcceptType = "application/json; charset=utf-8";
            _WebRequest.Method = metodoConsulta;
            _WebRequest.jsonObject = jsonEnvio;
            // Every endpoint uses this one timeout. The wrappers do not override it.
            _WebRequest.timeOut = 90000;

            // The path is appended verbatim. Callers pass paths that start with "/", and any query
            // string travels inside the path, as in GeradorQRBeltaro.
            _sbUrl.Append(caminhoServico);        

            _Response = _WebRequest.CallRest(_sbUrl.ToString());            

            // A reply that is empty or only whitespace gets exactly one retry after
            // clsFuncoes.Pausa(3). Whatever the second attempt returns is then used as is.
            if (string.IsNullOrEmpty(_Response.Trim()))
            {
                clsFuncoes.Pausa(3);
                _Response = _WebRequest.CallRest(_sbUrl.ToString());
            }

            // The check is case-insensitive and looks anywhere in the raw text, before any JSON
            // parsing. These replies return true with only code set. The wrappers that read .data
            // therefore return null for them, and only ConfirmaVendas tests the code.
            if (_Response.ToUpper().Contains("BELTARO095") || _Response.ToUpper().Contains("BELTARO045"))
            {
                RetornoSucesso<T> _ObjBeltaro095_BELTARO045 = new RetornoSucesso<T>();
                _ObjBeltaro095_BELTARO045.code = "BELTARO095;BELTARO045";
                respostaJson = _ObjBeltaro095_BELTARO045;
                return true;
            }

            if (!string.IsNullOrEmpty(_Response))
            {                
                clsFuncoes.LogSistema("RetornoJson: " + _Response);
                // Replaces respostaJson with a freshly deserialized envelope that carries the
                // payload of type T in data.
                respostaJson = JsonConvert.DeserializeObject<RetornoSucesso<T>>(_Response);

                clsFuncoes.GeraLogObjeto(respostaJson);
                                
                // Only the presence of success is tested, not its value, so a reply with success
                // false still returns true. When success is absent, the reply is parsed again as
                // JsonRetornoErro, and each language description becomes one line of the exception
                // message.
                if (!respostaJson.success.HasValue)
                {
                    _Retorno = false;
                    JsonRetornoErro messageError = JsonConvert.DeserializeObject<JsonRetornoErro>(_Response);
                    StringBuilder msg = new StringBuilder();
                    foreach (Language language in messageError.error.languages)
                    {
                        msg.AppendLine(language.description);
                    }
                    throw new Exception(msg.ToString());
                }

                _Retorno = true;
            }
            else
            {
                // Reached only when both attempts returned null or empty text. The false result
                // lets each wrapper skip reading data.
                clsFuncoes.LogSistema("RetornoJson: " + _Response);
                _Retorno = false;
                respostaJson = null;
            }

            return _Retorno;
        }

        /// <summary>
        /// PATCH to /v1/pos/status, sending the activation request as the body. It returns the data
        /// payload, or null for an empty or sentinel reply. Exceptions are logged with the method
        /// name and then rethrown.
        /// </summary>
        public RetornoAtivaEDesativaVenda AtivaDesativaVenda(ref AtivarEDesativarVenda venda)
        {
            RetornoAtivaEDesativaVenda _RetornoAtivaEDesativaVenda = null;
            try
            {
                string _Url = "/v1/pos/status";
                string _TypeRequest = "PATCH";

                RetornoSucesso<RetornoAtivaEDesativaVenda> _retornoSucesso = new RetornoSucesso<RetornoAtivaEDesativaVenda>();

                if (CapturaRetornoQrBeltaro<RetornoAtivaEDesativaVenda>(venda, _Url, _TypeRequest, ref _retornoSucesso))
                {
                    _RetornoAtivaEDesativaVenda = _retornoSucesso.data;
                }

                clsFuncoes.LogSistema("AtivaDesativaVenda");
                clsFuncoes.GeraLogObjeto(_retornoSucesso, "AtivaDesativaVenda RETORNO: ");
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro ao executar o método AtivaDesativaVenda \n" + ex.Message);
                throw ex;
            }
            return _RetornoAtivaEDesativaVenda;
        }

        /// <summary>
        /// Confirms captured payments. A response carrying the BELTARO095 or BELTARO045 sentinel is
        /// turned into an empty RetornoConfirmaVenda instead of null. ConfirmarPagamentosPendentes
        /// then does not treat it as a failure, but its lists stay null, so no local status is
        /// updated.
        /// </summary>
        public RetornoConfirmaVenda ConfirmaVendas(ref ConfirmarVenda confirmaVenda)
        {
            clsFuncoes.LogSistema("Método ConfirmaVendas###");
            RetornoConfirmaVenda _RetornoConfirmaVenda = null;

            try
            {
                string _Url = "/v1/payment/order/confirm";
                string _TypeRequest = "POST";

                RetornoSucesso<RetornoConfirmaVenda> _retornoSucesso = new RetornoSucesso<RetornoConfirmaVenda>();

                if (CapturaRetornoQrBeltaro<RetornoConfirmaVenda>(confirmaVenda, _Url, _TypeRequest, ref _retornoSucesso))
                {
                    if (_retornoSucesso != null && _retornoSucesso.code != null && _retornoSucesso.code.Equals("BELTARO095;BELTARO045")) {
                        _RetornoConfirmaVenda = new RetornoConfirmaVenda();
                    }
                    else
                    {
                        _RetornoConfirmaVenda = _retornoSucesso.data;                       
                    }
                    clsFuncoes.GeraLogObjeto(_retornoSucesso, "ConfirmaVendas RETORNO: ");
                }
                else
                {
                    // Empty reply after the retry. A fresh envelope is built only so the log has
                    // an object to print. The null result makes ConfirmarPagamentosPendentes
                    // report failure.
                    _RetornoConfirmaVenda = null;
                    _retornoSucesso = new RetornoSucesso<RetornoConfirmaVenda>();
                    clsFuncoes.GeraLogObjeto(_retornoSucesso, "ConfirmaVendas RETORNO: ");
                }              
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro ao executar o método ConfirmaVenda \n" + ex.Message);
                throw ex;
            }
            return _RetornoConfirmaVenda;
        }

        /// <summary>
        /// GET request that also hands the request object as the body. Because the path uses
        /// RetornaStoreCnpj, a build whose executable path contains DEBUG queries the fixed CNPJ
        /// instead of the branch's.
        /// </summary>
        public RetornoConsultaDescontoDiario ConsultaDescontoDiario(ref ConsultarDescontoDiario consultaDescontoDiario)
        {
            RetornoConsultaDescontoDiario _RetornoConsultaDescontoDiario = null;
            try
            {
                // The store CNPJ is appended as the last path segment.
                string _Url = "/v1/discount/discountday/" + RetornaStoreCnpj();
                string _TypeRequest = "GET";

                RetornoSucesso<RetornoConsultaDescontoDiario> _retornoSucesso = new RetornoSucesso<RetornoConsultaDescontoDiario>();

                if (CapturaRetornoQrBeltaro<RetornoConsultaDescontoDiario>(consultaDescontoDiario, _Url, _TypeRequest, ref _retornoSucesso))
                {
                    _RetornoConsultaDescontoDiario = _retornoSucesso.data;
                }

                clsFuncoes.LogSistema("ConsultarDescontosDiario");
                clsFuncoes.GeraLogObjeto(_retornoSucesso, "ConsultarDescontosDiario RETORNO: ");
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro ao executar o método ConsultaDescontoDiario \n" + ex.Message);
                throw ex;
            }
            return _RetornoConsultaDescontoDiario;
        }

        /// <summary>
        /// GET /v1/payment/check/{id} with no body; an empty or null id yields a path ending in
        /// "/". Unlike the other wrappers, it logs exceptions and returns null. EstornaVenda and
        /// CancelarPagamentos therefore cannot tell a service error from an empty reply.
        /// </summary>
        public RetornoConsultaSituacaoPagamento ConsultaSituacaoPagamento(string consultaSituacaoPagamento)
        {
            clsFuncoes.LogSistema("Método ConsultarSituacaoPagamento###");
            RetornoConsultaSituacaoPagamento _RetornoConsultaSituacaoPagamento = null;
            try
            {
                string _Url = "/v1/payment/check";

                _Url += string.Format("/{0}", consultaSituacaoPagamento);

                string _TypeRequest = "GET";

                RetornoSucesso<RetornoConsultaSituacaoPagamento> _retornoSucesso = new RetornoSucesso<RetornoConsultaSituacaoPagamento>();

                if (CapturaRetornoQrBeltaro<RetornoConsultaSituacaoPagamento>(null, _Url, _TypeRequest, ref _retornoSucesso))
                {
                    _RetornoConsultaSituacaoPagamento = _retornoSucesso.data;
                }

                clsFuncoes.GeraLogObjeto(_retornoSucesso, "ConsultarSituacaoPagamento RETORNO: ");
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro ao executar o método ConsultaSituacaoPagamento \n" + ex.Message);
                // The exception is not rethrown, so any request or parse failure in this check
                // reaches callers only as null.
                return null;
            }
            return _RetornoConsultaSituacaoPagamento;
        }

        /// <summary>
        /// POST /v1/payment with the order built by CriarDadosPagamento.
        /// IniciaPagamentoComQrBeltaro reads payment_id, order_id, qr_code and wallets from the
        /// payload returned here.
        /// </summary>
        public RetornoCriarPagamentoPDV IniciaPagamentoPDV(ref CriarPagamentoPDV iniciaPagamento)
        {
            RetornoCriarPagamentoPDV _RetornoIniciaPagamentoPDV = null;
            try
            {
                string _Url = "/v1/payment";
                string _TypeRequest = "POST";

                RetornoSucesso<RetornoCriarPagamentoPDV> _retornoSucesso = new RetornoSucesso<RetornoCriarPagamentoPDV>();

                if (CapturaRetornoQrBeltaro<RetornoCriarPagamentoPDV>(iniciaPagamento, _Url, _TypeRequest, ref _retornoSucesso))
                {
                    _RetornoIniciaPagamentoPDV = _retornoSucesso.data;
                }

                clsFuncoes.LogSistema("IniciaPagamentoPDV");
                clsFuncoes.GeraLogObjeto(_retornoSucesso, "IniciaPagamentoPDV RETORNO: ");
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro ao executar o método IniciaPagamentoPDV \n" + ex.Message);
                throw ex;
            }
            return _RetornoIniciaPagamentoPDV;
        }

        /// <summary>
        /// PATCH to the v2 cancel path, unlike the v1 paths used elsewhere. It returns the refund
        /// payload, whose refund_id EstornaVenda and CancelarPagamentos use to tell success.
        /// </summary>
        public RetornoEstornarPagamento EstornaPagamentos(ref EstornarPagamento estornarPagamento)
        {
            RetornoEstornarPagamento _RetornoEstornarPagamentos = null;
            try
            {
                string _Url = "/v2/payment/cancel";
                string _TypeRequest = "PATCH";

                RetornoSucesso<RetornoEstornarPagamento> _retornoSucesso = new RetornoSucesso<RetornoEstornarPagamento>();

                if (CapturaRetornoQrBeltaro<RetornoEstornarPagamento>(estornarPagamento, _Url, _TypeRequest, ref _retornoSucesso))
                {
                    _RetornoEstornarPagamentos = _retornoSucesso.data;
                }

                clsFuncoes.LogSistema("EstornarPagamentos");
                clsFuncoes.GeraLogObjeto(_retornoSucesso, "EstornarPagamentos RETORNO: ");
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro ao executar o método EstornaPagamento \n" + ex.Message);
                throw ex;
            }
            return _RetornoEstornarPagamentos;
        }

        /// <summary>
        /// GET with store_cnpj and pos_id placed in the query string as given, with no escaping. It
        /// returns the QR payload, or null for an empty or sentinel reply.
        /// </summary>
        public RetornoQrCode GeradorQRBeltaro(string cnpj, string posId)
        {
            RetornoQrCode _RetornoQrCode = null;

            try
            {
                StringBuilder _Url = new StringBuilder().AppendFormat("/v1/qrcode/search?store_cnpj={0}&pos_id={1}", cnpj, posId);
                string _TypeRequest = "GET";

                RetornoSucesso<RetornoQrCode> _retornoSucesso = new RetornoSucesso<RetornoQrCode>();

                if (CapturaRetornoQrBeltaro<RetornoQrCode>(null, _Url.ToString(), _TypeRequest, ref _retornoSucesso))
                {
                    _RetornoQrCode = _retornoSucesso.data;
                }

                clsFuncoes.LogSistema("GerarQRBeltaro");
                clsFuncoes.GeraLogObjeto(_retornoSucesso, "GerarQRBeltaro RETORNO: ");
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro ao executar o método EstornaPagamento \n" + ex.Message);
                throw ex;
            }
            return _RetornoQrCode;
        }

        /// <summary>
        /// VendaAberta must run before AtualizaDadosVenda so that the open sale is loaded before
        /// its header is refreshed. The order totals come from the sale header, and valorPag
        /// becomes the single payment entry. The ref parameter is only read.
        /// </summary>
        CriarPagamentoPDV CriarDadosPagamentoVenda(ref double valorPag)
        {
            Venda _Venda = new Venda(_CnDB);
            CriarPagamentoPDV _CriarPagamentoPDV = new CriarPagamentoPDV();
            IniciaPagamento _series = new IniciaPagamento();
            ItemDoPedido _item = new ItemDoPedido();

            _Venda.VendaAberta();
            _Venda.AtualizaDadosVenda();

            clsFuncoes.GeraLogObjeto(_Venda);

            var _listaPdvVdIt = _Venda.ObtenhaListaDeItensAtivosDaVenda();


            string _DtVd = _Venda.DadosVenda.dt_vd.FormatarData("yyyyMMdd");
            string _CdVd = _Venda.DadosVenda.cd_vd.ToString();
            // The order number is the eight-digit yyyyMMdd sale date, then ".CF.", then the sale
            // code; for sale code 1234 it ends in ".CF.1234". IniciaPagamentoComQrBeltaro stores
            // it as numberext, and refunds later send it back.
            string _NumeroPedido = _DtVd + ".CF." + _CdVd;

            _CriarPagamentoPDV.NumeroPedido = _NumeroPedido;
            _CriarPagamentoPDV.IdPos = clsObjetos.PosIdQrBeltaro;
            _CriarPagamentoPDV.Montante = _Venda.DadosVenda.vlr_vd;
            _CriarPagamentoPDV.SubTotal = _Venda.DadosVenda.vlr_liq_vd;
            _CriarPagamentoPDV.ValorDesconto = _Venda.DadosVenda.vlr_desc;
            _CriarPagamentoPDV.AdicionarValor = 0;
            _series.ValorDesconto = 0;
            _series.Valor = valorPag;
            _CriarPagamentoPDV.Pagamentos.Add(_series);

            // Adds one order item for each active sale item. Cancelled items are left out because
            // ObtenhaListaDeItensAtivosDaVenda returns only active items.
            foreach (var item in _listaPdvVdIt)
            {
                _item = new ItemDoPedido();
                _item.NomeProduto = item.ds_prod_vd;
                _item.Quantidade = item.qt_it;
                _item.Montante = item.vlr_it;
                _item.SubTotal = Math.Round(item.vlr_liq_it, 2);
                // The item discount adds the item's own discount to its share of the sale-wide
                // discount, then rounds to two places; for example 0.50 + 0.333 gives 0.83.
                _item.ValorDesconto = Math.Round(item.vlr_desc_it + item.vlr_desc_tot_rat, 2);
                _item.AdicionarValor = 0;
                // Uses the barcode as the external number, and falls back to the product code when
                // the barcode is null or empty.
                _item.NumeroExterno = String.IsNullOrEmpty(item.cd_barras) ? item.cd_prod.ToString() : item.cd_barras;
                _item.Ncm = item.ncm_prod;
                // Runs one database query per item to fetch the category description. When nothing
                // is found, the category is an empty string.
                _item.Category = BuscaDescricaoCategoria(item.cd_prod);

                _CriarPagamentoPDV.ItensDoPedido.Add(_item);
            }

            return _CriarPagamentoPDV;
        }

        /// <summary>
        /// Builds the order from the current non-fiscal coupon. The order number is the coupon
        /// date, then ".CNF.", then the COO. Unlike the sale path, the surcharge vlr_acresc is sent
        /// as AdicionarValor, both on the order and on its single item.
        /// </summary>
        CriarPagamentoPDV CriarDadosPagamentoDiversos(ref double valorPag)
        {
            CupomNaoFiscal _CNF = new CupomNaoFiscal(_CnDB);
            CriarPagamentoPDV _CriarPagamentoPDV = new CriarPagamentoPDV();
            IniciaPagamento _series = new IniciaPagamento();

            _CNF.getCupomNaoFiscalAtual();

            var _DadosCupomNaoFiscal = _CNF.DadosCupomNaoFiscal;

            string _DtCUpom = _DadosCupomNaoFiscal.dt_cupom.FormatarData("yyyyMMdd");
            string _CdCupom = _DadosCupomNaoFiscal.nr_coo.ToString();
            string _NumeroPedido = _DtCUpom + ".CNF." + _CdCupom;

            _CriarPagamentoPDV.NumeroPedido = _NumeroPedido;
            _CriarPagamentoPDV.IdPos = clsObjetos.PosIdQrBeltaro;
            _CriarPagamentoPDV.Montante = _DadosCupomNaoFiscal.vlr_to_cupom;
            _CriarPagamentoPDV.SubTotal = _DadosCupomNaoFiscal.vlr_to_cupom;
            _CriarPagamentoPDV.ValorDesconto = _DadosCupomNaoFiscal.vlr_desc;
            _CriarPagamentoPDV.AdicionarValor = _DadosCupomNaoFiscal.vlr_acresc;
            _series.ValorDesconto = 0;
            _series.Valor = valorPag;
            _CriarPagamentoPDV.Pagamentos.Add(_series);

            var _TpCupomNaoFiscal = "Diverso";
            // Chooses the item label suffix; for example TpRecbtoDoacao gives "Pagamento De
            // Doação". TpRecbtoDiversos and any type not listed keep "Diverso".
            switch (_DadosCupomNaoFiscal.tp_cupom_nao_fiscal) {
                case enumTpCupomNaoFiscal.TpRecbtoRecarga:
                    _TpCupomNaoFiscal = "De Recarga";
                    break;
                case enumTpCupomNaoFiscal.TpRecbtoDoacao:
                    _TpCupomNaoFiscal = "De Doação";
                    break;
                case enumTpCupomNaoFiscal.TpRecbtoFatura:
                    _TpCupomNaoFiscal = "De Fatura";
                    break;
                case enumTpCupomNaoFiscal.TpRecbtoFaturaTricard:
                    _TpCupomNaoFiscal = "De Fatura Tricard";
                    break;
                case enumTpCupomNaoFiscal.TpRecbtoDiversos:
                default:
                    break;
            }

            // A single synthetic item mirrors the coupon totals. It uses the COO as its external
            // number and an empty NCM, and no category is set.
            ItemDoPedido _item = new ItemDoPedido {
                NomeProduto = string.Format("Pagamento {0}", _TpCupomNaoFiscal),
                Quantidade = 1,
                Montante = _DadosCupomNaoFiscal.vlr_to_cupom,
                SubTotal = _DadosCupomNaoFiscal.vlr_to_cupom,
                ValorDesconto = _DadosCupomNaoFiscal.vlr_desc,
                AdicionarValor = _DadosCupomNaoFiscal.vlr_acresc,
                NumeroExterno = _CdCupom,
                Ncm = string.Empty,
            };

            _CriarPagamentoPDV.ItensDoPedido.Add(_item);

            return _CriarPagamentoPDV;
        }

        /// <summary>
        /// Only CupomFiscal takes the sale path. Any other enumTpCupom value is treated as a
        /// non-fiscal coupon.
        /// </summary>
        CriarPagamentoPDV CriarDadosPagamento(ref double valorPag, enumTpCupom eTpCupom)
        {
            if (eTpCupom == enumTpCupom.CupomFiscal) {
                return CriarDadosPagamentoVenda(ref valorPag);
            }
            else {
                return CriarDadosPagamentoDiversos(ref valorPag);
            }            
        }

        /// <summary>
        /// Writes the row twice. It is first inserted as PagamentoIniciado, and only after the
        /// service answers is it updated to AguardandoPagamento with the payment and order ids. If
        /// loading the sale or the service call throws, the exception propagates and the row stays
        /// in the started state with no payment id.
        /// </summary>
        public void IniciaPagamentoComQrBeltaro(ref double valorPag, ref PDV_NSU_QR_BELTARO dadosQrBeltaro, enumTpCupom eTpCupom, ref List<RetornoWallet> listaLogosQRBeltaroPIX)
        {
            RetornoConsultaSituacaoPagamento _Retorno = new RetornoConsultaSituacaoPagamento();
            GerarQRBeltaro _gerarQRBeltaro = new GerarQRBeltaro();
            RetornoCriarPagamentoPDV _retornoTransacao = new RetornoCriarPagamentoPDV();
            daPersistClass _daPersistClass = new daPersistClass(_CnDB);

            dadosQrBeltaro.id_pos = clsObjetos.PosIdQrBeltaro;
            // GetHashCode on an int-based enum returns its underlying value, so the numeric status
            // code is what is stored.
            dadosQrBeltaro.st_pagamento = enumTipoStPagQrBeltaro.PagamentoIniciado.GetHashCode();
            dadosQrBeltaro.vlr_qr_beltaro = valorPag;
            dadosQrBeltaro.tp_cupom = eTpCupom.GetHashCode();
            dadosQrBeltaro.cd_cx = clsObjetos.intNrCaixa;

            _daPersistClass.Add<PDV_NSU_QR_BELTARO>(ref dadosQrBeltaro, true, false, true);

            clsFuncoes.GeraLogObjeto(dadosQrBeltaro);

            var _inicio = CriarDadosPagamento(ref valorPag, eTpCupom);

            clsFuncoes.GeraLogObjeto(_inicio, "Inicia Pagamento");
            _retornoTransacao = IniciaPagamentoPDV(ref _inicio);
            clsFuncoes.GeraLogObjeto(_retornoTransacao, "Retorno Criação Pagamento");

            // The order number sent is kept as numberext, which EstornaVenda later sends as
            // cancel_numberext.
            dadosQrBeltaro.numberext = _inicio.NumeroPedido;
            dadosQrBeltaro.id_payment = _retornoTransacao.payment_id;
            dadosQrBeltaro.id_order = _retornoTransacao.order_id;
            dadosQrBeltaro.qr_code = _retornoTransacao.qr_code;
            // Records the POS description that was in effect when the payment started.
            dadosQrBeltaro.rg_dinamico_qr_beltaro = clsObjetos.PosDescQrBeltaro;
            dadosQrBeltaro.st_pagamento = enumTipoStPagQrBeltaro.AguardandoPagamento.GetHashCode();
            // The wallet list comes back through the ref parameter, so the caller can print the
            // wallet names under the QR code in GeraImpressaoQrBeltaro.
            listaLogosQRBeltaroPIX = _retornoTransacao.wallets;

            // Persists the same object the caller holds through ref, so the caller also sees the
            // ids, QR code and new status.
            _daPersistClass.Update<PDV_NSU_QR_BELTARO>(dadosQrBeltaro, true);
            clsFuncoes.GeraLogObjeto(dadosQrBeltaro);
        }

        /// <summary>
        /// Store copy, queued as a "-tef.txt" receipt. An empty list produces nothing. The total is
        /// the sum of vlr_qr_beltaro across all payments.
        /// </summary>
        public void GeraComprovanteQrBeltaroViaEmpresa(List<PDV_NSU_QR_BELTARO> qrBeltaro)
        {
            if (qrBeltaro.Count > 0) {
                var _Comprovante = new StringBuilder();
                double _ValorTotal = 0;
                _Comprovante.Clear();
                // Each separator is as wide as the printer's column count, so the layout follows
                // the configured printer.
                _Comprovante.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                _Comprovante.AppendLine("         COMPROVANTE QR BELTARO - VIA EMPRESA");
                _Comprovante.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));

                foreach (PDV_NSU_QR_BELTARO item in qrBeltaro) {
                    _Comprovante.AppendFormat("NSU Venda: {0}", item.cd_ctr);
                    _Comprovante.AppendLine();
                    _Comprovante.AppendFormat("ID do Pagamento: {0}", item.id_payment);
                    _Comprovante.AppendLine();
                    _Comprovante.AppendFormat("Forma Pagamento: {0}", item.payment_method);
                    _Comprovante.AppendLine();
                    _Comprovante.AppendFormat("Valor Pagamento: {0}", item.vlr_qr_beltaro.Formatar("N2"));
                    _Comprovante.AppendLine();
                    _Comprovante.AppendFormat("Carteira Utilizada: {0}", item.nome_carteira);
                    // A null id_end_to_ends is not equal to "", so it still prints the label with
                    // no value.
                    if (item.id_end_to_ends != "") {
                        _Comprovante.AppendLine();
                        _Comprovante.AppendFormat("Id-End-To-Ends: {0}", item.id_end_to_ends);
                    }
                    _Comprovante.AppendLine();
                    _Comprovante.AppendFormat("Dados Adicionais: {0}", item.report);
                    _Comprovante.AppendLine();
                    _Comprovante.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                    _ValorTotal += item.vlr_qr_beltaro;
                }

                _Comprovante.AppendFormat("Valor Total em Qr Beltaro: {0}", _ValorTotal.Formatar("N2"));
                _Comprovante.AppendLine();
                _Comprovante.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                // Queued, not printed here. It goes into the "-tef.txt" receipt set for later
                // printing.
                clsComprovantes.AdicionaComprovante(_Comprovante.ToString(), "-tef.txt", true, true, false, false);
            }
        }

        /// <summary>
        /// With ehTelaCancelamentoQrBeltaro set, the receipt prints immediately between header and
        /// footer, and any printer failure returns false. Otherwise it is queued and then printed,
        /// and the method always returns true.
        /// </summary>
        public bool GeraComprovanteCancelamentoQrBeltaro(List<PDV_NSU_QR_BELTARO> qrBeltaro, bool ehTelaCancelamentoQrBeltaro = false)
        {
            if (ehTelaCancelamentoQrBeltaro) {
                if (!clsImpSoftwareBasico.ImprimeCabecalho()) {
                    return false;
                }
            }

            var _Comprovante = new StringBuilder();
            double _ValorTotal = 0;
            _Comprovante.Clear();
            _Comprovante.AppendLine("COMPROVANTE DE CANCELAMENTO QR BELTARO");
            _Comprovante.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));

            // Unlike the store and customer copies, no end-to-end id or report line is printed. An
            // empty list still produces the title, a zero total and the refund notice.
            foreach (PDV_NSU_QR_BELTARO item in qrBeltaro) {
                _Comprovante.AppendFormat("NSU Venda: {0}", item.cd_ctr);
                _Comprovante.AppendLine();
                _Comprovante.AppendFormat("ID do Pagamento: {0}", item.id_payment);
                _Comprovante.AppendLine();
                _Comprovante.AppendFormat("Forma Pagamento: {0}", item.payment_method);
                _Comprovante.AppendLine();
                _Comprovante.AppendFormat("Valor Pagamento: {0}", item.vlr_qr_beltaro.Formatar("N2"));
                _Comprovante.AppendLine();
                _Comprovante.AppendFormat("Carteira Utilizada: {0}", item.nome_carteira);
                _Comprovante.AppendLine();
                _Comprovante.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                _ValorTotal += item.vlr_qr_beltaro;
            }

            _Comprovante.AppendLine();
            _Comprovante.AppendFormat("Valor Total em Qr Beltaro: {0}", _ValorTotal.Formatar("N2"));
            _Comprovante.AppendLine();
            _Comprovante.AppendLine("O estorno sera realizado em ate 48 horas.");

            if (ehTelaCancelamentoQrBeltaro) {
                if (!clsObjetos.iECNF.ImprimeTexto(_Comprovante.ToString())) {
                    return false;
                }
                if (!clsImpSoftwareBasico.ImprimeRodape(true)) {
                    return false;
                }
            } else {
                // Outside the cancellation screen, the receipt is queued under the "-tef.txt"
                // suffix and printed straight away, so the result does not depend on printer
                // success.
                clsComprovantes.AdicionaComprovante(_Comprovante.ToString(), "-tef.txt", true, false, false, false);
                clsComprovantes.ImprimeComprovantes("-tef.txt", false, null);
            }

            return true;
        }

        /// <summary>
        /// Prints the header, the centred QR code, a line of wallet names and the footer, in that
        /// order. It returns false at the first printer call that fails, so nothing after that
        /// point is printed.
        /// </summary>
        public bool GeraImpressaoQrBeltaro(PDV_NSU_QR_BELTARO qrBeltaro, List<RetornoWallet> listaLogosQRBeltaroPIX)
        {
            var buffer = new StringBuilder();
            bool _HoKQRBeltaro = false;
            if (!clsImpSoftwareBasico.ImprimeCabecalho()) {
                return false;
            }

            // Payloads longer than 80 characters set the flag passed to EmiteQRCode; a
            // 120-character code gives true, a 60-character one false.
            _HoKQRBeltaro = qrBeltaro.qr_code.Length > 80;
            if (!clsObjetos.iECNF.EmiteQRCode(qrBeltaro.qr_code, enumImpTextAlign.Center, _HoKQRBeltaro)) {
                return false;
            }
            // Each wallet's trading_name is prefixed with a space, so wallets A and B print as " A
            // B" on one line.
            for (int i = 0; i < listaLogosQRBeltaroPIX.Count; i++) {
                buffer.Append(" " + listaLogosQRBeltaroPIX[i].trading_name.ToString());
            }
            if (!clsObjetos.iECNF.ImprimeTexto(buffer.ToString())) {
                return false;
            }
            if (!clsImpSoftwareBasico.ImprimeRodape(false, true)) {
                return false;
            }

            return true;
        }

        public string RetornaStoreCnpj()
        {
            string _StoreCnpj;

            // Any executable path containing "DEBUG" in any letter case, such as a folder named
            // Debug, makes activation and the discount query use this fixed CNPJ. Otherwise the
            // digits of the branch CNPJ are used.
            _StoreCnpj = Application.ExecutablePath.ToUpper().Contains("DEBUG") ? "11222333000181" : clsFuncoes.LimpaNumeros(clsObjetos.Filial.cgc);

            return _StoreCnpj;
        }

        /// <summary>
        /// Static because it runs with the parameterless constructor and no database connection. On
        /// success it sets clsObjetos.PosIdQrBeltaro, which every later payment, confirm and refund
        /// request sends as IdPos.
        /// </summary>
        public static void AtivaEDesativaQrBeltaro(bool ativar = true)
        {
            string _EhParaAtivar = string.Empty;

            // The Status value sent is either "active" or "desactive".
            if (ativar) {
                _EhParaAtivar = "active";
            }
            else {
                _EhParaAtivar = "desactive";
            }
            AtivarEDesativarVenda _AtivaVenda = new AtivarEDesativarVenda();
            FormatQR _FormatoDinamico = new FormatQR();
            RetornoAtivaEDesativaVenda _Retorno = new RetornoAtivaEDesativaVenda();
            QrBeltaroApi _QrBeltaroApi = new QrBeltaroApi();

            _AtivaVenda.Status = _EhParaAtivar;
            _AtivaVenda.StoreCnpj = _QrBeltaroApi.RetornaStoreCnpj();

            // With ExibeQrBeltaroTela set, the request also sends the dynamic QR format and an
            // external code built from branch and register. For branch 3, register 12 the code is
            // "LJ3Caixa12", and the same text becomes the description when PosDescQrBeltaro is
            // empty.
            if (clsObjetos.ExibeQrBeltaroTela) {
                _AtivaVenda.PosDescricao = !string.IsNullOrEmpty(clsObjetos.PosDescQrBeltaro) ? clsObjetos.PosDescQrBeltaro : "LJ" + clsObjetos.intCdFilial.ToString() + "Caixa" + clsObjetos.intNrCaixa.ToString();
                _AtivaVenda.CdExterno = "LJ" + clsObjetos.intCdFilial.ToString() + "Caixa" + clsObjetos.intNrCaixa.ToString();
                _FormatoDinamico.type = "00000000000002";
                _FormatoDinamico.description = "Dinamico";
                _AtivaVenda.FormatarQr = _FormatoDinamico;
            }
            else {
                // Without screen display, the stored description is sent as is and may be empty.
                // The check below then decides whether anything is sent.
                _AtivaVenda.PosDescricao = clsObjetos.PosDescQrBeltaro;                
            }

            clsFuncoes.LogSistema("Parametro ExibeQrBeltaroTela: " + clsObjetos.ExibeQrBeltaroTela);
            clsFuncoes.LogSistema("Parametro PosDescQrBeltaro: " + (string.IsNullOrEmpty(clsObjetos.PosDescQrBeltaro) ? "Vazio" : clsObjetos.PosDescQrBeltaro.ToString()));

            // Nothing is sent when screen display is off and no description exists. In that case
            // PosIdQrBeltaro and PosDescQrBeltaro keep their previous values.
            if (clsObjetos.ExibeQrBeltaroTela || !string.IsNullOrEmpty(_AtivaVenda.PosDescricao)) {
                clsFuncoes.GeraLogObjeto(_AtivaVenda);
                clsFuncoes.GeraLogObjeto(_FormatoDinamico);
                _Retorno = _QrBeltaroApi.AtivaDesativaVenda(ref _AtivaVenda);
                clsFuncoes.GeraLogObjeto(_Retorno);
                clsFuncoes.LogSistema("RG Caixa Qr Beltaro: " + _Retorno.pos_description);
                // Both globals are replaced by the service's reply. The stored description becomes
                // whatever the service returns, not necessarily what was sent.
                clsObjetos.PosIdQrBeltaro = _Retorno.pos_id;
                clsObjetos.PosDescQrBeltaro = _Retorno.pos_description;
            }
        }

        /// <summary>
        /// Requests a refund for one payment, sending the current POS id and the stored order
        /// number. When no refund_id comes back, it checks the payment's remote status. A status
        /// check that returns null shows a message and returns the refund result unchanged.
        /// </summary>
        public RetornoEstornarPagamento EstornaVenda(string idPagamento, double value, string numberext)
        {
            clsFuncoes.LogSistema("Método EstornaVenda###");
            EstornarPagamento _cancelarVenda = new EstornarPagamento();

            _cancelarVenda.IdPagamento = idPagamento;
            _cancelarVenda.IdPos = clsObjetos.PosIdQrBeltaro;
            _cancelarVenda.value = value;
            _cancelarVenda.cancel_numberext = numberext;
            var _RetornoEstorno = EstornaPagamentos(ref _cancelarVenda);
            if (string.IsNullOrEmpty(_RetornoEstorno.refund_id)) {
                RetornoConsultaSituacaoPagamento _ConsultaSituacao = ConsultaSituacaoPagamento(idPagamento);
                if (_ConsultaSituacao == null) {
                    clsFuncoes.Informacao("Não foi possível consultar o pagamento na api do QrBeltaro.");
                    return _RetornoEstorno;
                }
                // For a payment already cancelled, deleted or undone, payment_id, order_id and
                // value are copied from the status check into the result. refund_id stays empty,
                // so callers that test it still see no refund.
                if (_ConsultaSituacao.payment_status.id == enumTipoStPagQrBeltaro.PagamentoCancelado.GetHashCode() ||
                    _ConsultaSituacao.payment_status.id == enumTipoStPagQrBeltaro.PagamentoExcluido.GetHashCode() ||
                    _ConsultaSituacao.payment_status.id == enumTipoStPagQrBeltaro.PagamentoDesfeito.GetHashCode()) 
                {
                    _RetornoEstorno.payment_id = _ConsultaSituacao.payment_id;                    
                    _RetornoEstorno.order_id = _ConsultaSituacao.order_id;
                    _RetornoEstorno.value = _ConsultaSituacao.value;
                }
            }
            return _RetornoEstorno;
        }

        /// <summary>
        /// Picks the sale key. The explicit codigoVenda is used for a finished sale, and the
        /// current sale otherwise. For non-fiscal coupons CupomNaoFiscal.lngCdCtr overrides both.
        /// It first looks for pending QR transaction NSUs in v_pdv_tef_pendentes, then loads the
        /// matching local rows. When that view lookup fails, it falls back to the repository lookup
        /// by sale or COO.
        /// </summary>
        public List<PDV_NSU_QR_BELTARO> ListaPagamentosQrBeltaroVenda(enumTpCupom eTpCupom = enumTpCupom.CupomFiscal,long codigoVenda = 0,  bool ehCancelVendaFinalizada = false)
        {
            List<PDV_NSU_QR_BELTARO> _ListaQrBeltaro = new List<PDV_NSU_QR_BELTARO>();
            StringBuilder _Txt = new StringBuilder();
            StringBuilder whereVendaNaoPerdida = new StringBuilder();
            DataSet _DataSet = new DataSet();
            List<string> nsues = new List<string>();
            long _CdVenda;

            if (ehCancelVendaFinalizada) {
                _CdVenda = codigoVenda;
            }
            else {
                _CdVenda = Venda.lngCdVd;
            }

            if (eTpCupom == enumTpCupom.CupomNaoFiscal) {
                _CdVenda = CupomNaoFiscal.lngCdCtr;
            }

            whereVendaNaoPerdida.Clear();
            // Limits the view to this company, branch and register, and to the day before
            // clsFuncoes.GetData() through that day. Older pending transactions are not matched
            // here and reach the repository fallback when nothing else matches.
            whereVendaNaoPerdida.Append(string.Format(" cd_emp = {0} and cd_filial = {1} and cd_cx = {2} and dt_transacao between '{3}' and '{4}'" ,
                                                                    clsObjetos.intCdEmp,
                                                                    clsObjetos.intCdFilial,
                                                                    clsObjetos.intNrCaixa,
                                                                    ExtensionMethods.ToDate(clsFuncoes.GetData()).AddDays(-1).FormatarData("yyyyMMdd"),
                                                                    clsFuncoes.GetData().FormatarData("yyyyMMdd")
                                                                   )
                                                         );

            // trn_pos restricts the view to QRLINX transactions, and tp_cupom separates fiscal
            // sales from non-fiscal coupons that might share a code.
            whereVendaNaoPerdida.Append(string.Format(" and cd_vd = {0} and trn_pos = {1} and tp_cupom = {2}", _CdVenda, enumCartaoTipo.QRLINX.GetHashCode(), eTpCupom.GetHashCode()));

            if (!_CnDB.getReg(ref _DataSet, "v_pdv_tef_pendentes", "nsu_tef", whereVendaNaoPerdida.ToString(), "cd_trn_tef")) {
                if (eTpCupom == enumTpCupom.CupomFiscal) {
                    _ListaQrBeltaro = PDV_NSU_QR_BELTARO_Repository.ConsultarPorVendaECaixa(_CdVenda, clsObjetos.intNrCaixa);
                }
                else {
                    _ListaQrBeltaro = PDV_NSU_QR_BELTARO_Repository.ConsultarPorCOOECaixa(_CdVenda, clsObjetos.intNrCaixa);
                }
                return _ListaQrBeltaro;
            }

            foreach (DataRow item in _DataSet.Tables[0].Rows) {
                nsues.Add(item["nsu_tef"].ToString());
            }

            _Txt.Clear();
            _Txt.Append("  SELECT * ");
            _Txt.Append("  FROM pdv_nsu_qr_beltaro");
            // Single quotes in the POS id are doubled, and a null id becomes empty through the ""
            // + concatenation.
            _Txt.Append(" WHERE id_pos = '" + ("" + clsObjetos.PosIdQrBeltaro).Replace("'", "''") + "'");
            // The NSUs are joined with commas; NSUs 15 and 16 give "cd_ctr in (15,16)".
            _Txt.Append(" AND cd_ctr in (" + string.Join(",", nsues.ToArray()) + ")");
            _Txt.Append(string.Format(" and tp_cupom = {0}", eTpCupom.GetHashCode()));

            _DataSet = new DataSet();

            // When no local row matches the NSUs from the view, the empty list is returned with no
            // repository fallback.
            if (!_CnDB.getReg(ref _DataSet, _Txt)) {
                return _ListaQrBeltaro;
            }

            // Sorting by cd_ctr fixes the order that ConfirmarPagamentosPendentes pairs with the
            // service's reply lists by index.
            _ListaQrBeltaro = _CnDB.DataSetToClassList<PDV_NSU_QR_BELTARO>(_DataSet).OrderBy(o => o.cd_ctr).ToList();

            return _ListaQrBeltaro;
        }

        /// <summary>
        /// Loads the row whose cd_ctr equals nsu. The same object is returned whether getReg
        /// succeeds or not, so a missing row comes back with only cd_ctr filled.
        /// </summary>
        public PDV_NSU_QR_BELTARO ObtemDadosQrBeltaro(int nsu)
        {
            PDV_NSU_QR_BELTARO _qrBeltaro = new PDV_NSU_QR_BELTARO { cd_ctr = nsu };

            if (!_CnDB.getReg<PDV_NSU_QR_BELTARO>(ref _qrBeltaro, 1)) {
                return _qrBeltaro;
            }

            return _qrBeltaro;
        }

        /// <summary>
        /// Builds one confirmation entry per row, with the payment id, the stored value and zero
        /// discount. IdPos is set inside the loop, so an empty list sends a request with no
        /// payments and no IdPos.
        /// </summary>
        public RetornoConfirmaVenda ConfirmaPagamentoQrBeltaro(List<PDV_NSU_QR_BELTARO> listaPagamento)
        {
            clsFuncoes.LogSistema("Método ConfirmaPagamentoQrBeltaro###");
            try {
                ConfirmarVenda _ConfirmarVenda = new ConfirmarVenda();

                foreach (PDV_NSU_QR_BELTARO item in listaPagamento) {
                    Pagamento _pagamento = new Pagamento();
                    _pagamento.IdPagamento = item.id_payment;
                    _pagamento.Desconto = 0;
                    _pagamento.Valor = item.vlr_qr_beltaro;

                    _ConfirmarVenda.IdPos = clsObjetos.PosIdQrBeltaro;
                    _ConfirmarVenda.Pagamentos.Add(_pagamento);
                }
                return ConfirmaVendas(ref _ConfirmarVenda);
            }
            catch (Exception e) {
                throw e;
            }
        }

        /// <summary>
        /// st_pagamento is changed on the caller's object before the update. The in-memory row
        /// therefore shows the new status even when UpdateClass returns false. The update also
        /// writes report and id_end_to_ends set by the caller.
        /// </summary>
        public bool AtualizaStatusQrBeltaro(PDV_NSU_QR_BELTARO qrBeltaro, enumTipoStPagQrBeltaro status)
        {
            bool _Atualizou = false;
            clsFuncoes.GeraLogObjeto(qrBeltaro);
            qrBeltaro.st_pagamento = (int)status;
            _Atualizou = _CnDB.UpdateClass<PDV_NSU_QR_BELTARO>(qrBeltaro, true);
            return _Atualizou;
        }

        /// <summary>
        /// Confirms every pending QR payment of the sale or coupon, copies report and end-to-end id
        /// onto each row, marks the rows finalized and queues the store and customer receipts. An
        /// empty list returns true without calling the service. Any exception is shown with
        /// clsFuncoes.Critica and returns false, not rethrown.
        /// </summary>
        public bool ConfirmarPagamentosPendentes(enumTpCupom eTpCupom = enumTpCupom.CupomFiscal, long cd_vd = 0, bool venda_finalizada = false)
        {
            clsFuncoes.LogSistema("Método ConfirmarPagamentosPendentes###");
            try {
                List<PDV_NSU_QR_BELTARO> _ListaQrBeltaro = ListaPagamentosQrBeltaroVenda(eTpCupom,cd_vd,venda_finalizada);

                if (_ListaQrBeltaro.Count > 0) {

                    var resultado = ConfirmaPagamentoQrBeltaro(_ListaQrBeltaro);
                    clsFuncoes.GeraLogObjeto(resultado);
                    // Null means an empty response. The sentinel response (BELTARO095 or
                    // BELTARO045) is not null and continues.
                    if (resultado == null) {
                        return false;
                    }

                    int _cont = 0;
                    foreach (PDV_NSU_QR_BELTARO item in _ListaQrBeltaro) {
                        if (resultado.payments != null) {
                            if (resultado.payments.Count > 0) {
                                // Index _cont assumes the service returns payments and
                                // id_end_to_ends in the same order and count as _ListaQrBeltaro. A
                                // shorter list throws ArgumentOutOfRangeException.
                                item.report = resultado.payments[_cont].report;
                            } else {
                                item.report = "";
                            }
                        }
                        // A null id_end_to_ends list leaves each row's stored value untouched. An
                        // empty list clears it to "".
                        if (resultado.id_end_to_ends != null) {
                            if (resultado.id_end_to_ends.Count > 0) {
                                item.id_end_to_ends = resultado.id_end_to_ends[_cont].id_end_to_end;
                            } else {
                                item.id_end_to_ends = "";
                            }
                        }
                        // Rows are marked finalized only when both reply lists exist. The sentinel
                        // reply has neither, so statuses stay as they were while the code still
                        // reaches DeletarArquivo and the receipts below.
                        if (resultado.id_end_to_ends != null && resultado.payments != null) {
                            if (!AtualizaStatusQrBeltaro(item, enumTipoStPagQrBeltaro.PagamentoFinalizado)) {
                                // DeletarArquivo runs before the exception, so it runs on both the
                                // failure and the success path. The catch block turns the message
                                // into a Critica prompt and a false result.
                                PDV_NSU_QR_BELTARO_Repository.DeletarArquivo();
                                throw new Exception("Erro ao Atualizar Status Pagamento QrBeltaro Pendentes de Confirmação\n Favor efetuar estornos do QrBeltaro.");
                            }
                        }
                        _cont++;
                    }
                    PDV_NSU_QR_BELTARO_Repository.DeletarArquivo();
                    // The store copy is queued before the customer copy, so the customer copy's
                    // cut marker separates the two.
                    GeraComprovanteQrBeltaroViaEmpresa(_ListaQrBeltaro);
                    GeraComprovanteQrBeltaroViaCliente(_ListaQrBeltaro);
                }
                return true;
            }
            catch (Exception ex) {
                clsFuncoes.Critica(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Only runs when QR is enabled for the branch. Each payment's remote status is checked
        /// first. When the service cannot report a payment, because the status check returned
        /// null, the method returns false.
        /// </summary>
        public bool CancelarPagamentos(enumTpCupom eTpCupom = enumTpCupom.CupomFiscal, long cdVd = 0, bool ehCancelVendaFinalizada = false)
        {
            clsFuncoes.LogSistema("Método CancelarPagamentos###");
            try {
                if (clsParametros.QR_BELTARO_LIBERADO_PARA_FILIAL) {
                    List<PDV_NSU_QR_BELTARO> _ListaQrBeltaro = ListaPagamentosQrBeltaroVenda(eTpCupom,cdVd,ehCancelVendaFinalizada);

                    if (_ListaQrBeltaro.Count > 0) {                        
                        foreach (var item in _ListaQrBeltaro) {
                            var _ConsultaSituacao = ConsultaSituacaoPagamento(item.id_payment);
                            if (_ConsultaSituacao == null) {
                                return false;
                            }
                            if (_ConsultaSituacao != null) {
                                if (_ConsultaSituacao.payment_status.id == enumTipoStPagQrBeltaro.PagamentoExcluido.GetHashCode() ||
                                    _ConsultaSituacao.payment_status.id == enumTipoStPagQrBeltaro.PagamentoCancelado.GetHashCode() ||
                                    _ConsultaSituacao.payment_status.id == enumTipoStPagQrBeltaro.PagamentoDesfeito.GetHashCode()) {
                                    // A payment already cancelled, deleted or undone is skipped,
                                    // and the remaining rows are still processed.
                                    clsFuncoes.LogSistema("Pagamento já encontra-se Estornado/Desfeito.");
                                    continue;
                                }                                
                                // The refund request is skipped only when the order's
                                // integration_type_pix id equals 9. A missing order or type counts
                                // as not 9 through the null-conditional operators. In both cases
                                // the row is then marked cancelled.
                                if (_ConsultaSituacao == null || _ConsultaSituacao.order?.integration_type_pix?.id != 9) {
                                    var _mcCancel = EstornaVenda(item.id_payment, item.vlr_qr_beltaro, item.numberext);
                                    clsFuncoes.GeraLogObjeto(_mcCancel,"Dados venda cancelada qr beltaro.");
                                    // Without a refund_id the method returns false at once. Rows
                                    // handled earlier stay cancelled, later rows are not touched,
                                    // and no receipt is produced.
                                    if (string.IsNullOrEmpty(_mcCancel.refund_id)) {
                                        return false;
                                    }
                                }
                                // A failed local update deletes the repository file and throws
                                // with a message asking for manual refunds. The catch rethrows it
                                // to the caller.
                                if (!AtualizaStatusQrBeltaro(item, enumTipoStPagQrBeltaro.PagamentoCancelado)) {
                                    PDV_NSU_QR_BELTARO_Repository.DeletarArquivo();
                                    throw new Exception("Erro ao Atualizar Status Pagamento QrBeltaro Pendentes de Cancelamento\n Favor efetuar estornos do QrBeltaro.");
                                }
                            }
                        }
                        PDV_NSU_QR_BELTARO_Repository.DeletarArquivo();
                        // The receipt lists every payment found, including any already cancelled,
                        // deleted or undone.
                        GeraComprovanteCancelamentoQrBeltaro(_ListaQrBeltaro);
                    }
                }
                return true;
            }
            catch (Exception ex) {
                // Unlike ConfirmarPagamentosPendentes, errors here propagate to the caller instead
                // of turning into false.
                throw ex;
            }
            
        }

        /// <summary>
        /// Joins the product to its category and subcategory on company and category codes, then
        /// filters by product code compared as a quoted string. Only the category description of
        /// the first returned row is used. When getReg returns false, the result is an empty
        /// string.
        /// </summary>
        string BuscaDescricaoCategoria(long codigoItem)
        {
            StringBuilder _Txt = new StringBuilder();
            DataSet _DataSet = new DataSet();
            string _DsArvMercCateg = string.Empty;

            _Txt.Clear();
            _Txt.Append("SELECT CAT.DS_ARV_MERC_CATEG,CATSUB.DS_ARV_MERC_CATEG_SUB ");
            _Txt.Append("FROM EST_PROD_EST_ARV_MERCADOLOGICA ARV ");
            _Txt.Append("INNER JOIN\tEST_ARV_MERC_CATEGORIA AS CAT ON ");
            _Txt.Append("ARV.CD_EMP = CAT.CD_EMP AND ");
            _Txt.Append("ARV.CD_ARV_MERC_CATEG = CAT.CD_ARV_MERC_CATEG ");
            _Txt.Append("INNER JOIN\tEST_ARV_MERC_CATEGORIA_SUB AS CATSUB ON  ");
            _Txt.Append("ARV.CD_EMP = CATSUB.CD_EMP AND ");
            _Txt.Append("ARV.CD_ARV_MERC_CATEG = CATSUB.CD_ARV_MERC_CATEG AND ");
            _Txt.Append("ARV.CD_ARV_MERC_CATEG_SUB = CATSUB.CD_ARV_MERC_CATEG_SUB AND ");
            _Txt.Append("ARV.CD_PROD ='" + codigoItem.ToString() + "'");

            if (!_CnDB.getReg(ref _DataSet, _Txt)) {
                clsFuncoes.LogSistema("Dados do produto não encontrado para busca de descrição da categoria qr beltaro.!");
                clsFuncoes.LogSistema("Descrição categoria vazia " + _DsArvMercCateg);
                return _DsArvMercCateg;
            }

            return _DsArvMercCateg = _DataSet.Tables[0].Rows[0]["DS_ARV_MERC_CATEG"].ToString();
        }

        /// <summary>
        /// Prints only when IMPRIME_COMPROVANTE_CLIENTE_QRLINX is set and the list is not empty.
        /// The layout matches the store copy except for the title.
        /// </summary>
        public void GeraComprovanteQrBeltaroViaCliente(List<PDV_NSU_QR_BELTARO> qrBeltaro)
        {
            if (clsParametros.IMPRIME_COMPROVANTE_CLIENTE_QRLINX) {
                if (qrBeltaro.Count > 0) {
                    var _Comprovante = new StringBuilder();
                    double _ValorTotal = 0;
                    _Comprovante.Clear();
                    _Comprovante.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                    _Comprovante.AppendLine("         COMPROVANTE QR BELTARO - VIA CLIENTE");
                    _Comprovante.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));

                    foreach (PDV_NSU_QR_BELTARO item in qrBeltaro) {
                        _Comprovante.AppendFormat("NSU Venda: {0}", item.cd_ctr);
                        _Comprovante.AppendLine();
                        _Comprovante.AppendFormat("ID do Pagamento: {0}", item.id_payment);
                        _Comprovante.AppendLine();
                        _Comprovante.AppendFormat("Forma Pagamento: {0}", item.payment_method);
                        _Comprovante.AppendLine();
                        _Comprovante.AppendFormat("Valor Pagamento: {0}", item.vlr_qr_beltaro.Formatar("N2"));
                        _Comprovante.AppendLine();
                        _Comprovante.AppendFormat("Carteira Utilizada: {0}", item.nome_carteira);
                        if (item.id_end_to_ends != "") {
                            _Comprovante.AppendLine();
                            _Comprovante.AppendFormat("Id-End-To-Ends: {0}", item.id_end_to_ends);
                        }
                        _Comprovante.AppendLine();
                        _Comprovante.AppendFormat("Dados Adicionais: {0}", item.report);
                        _Comprovante.AppendLine();
                        _Comprovante.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                        _ValorTotal += item.vlr_qr_beltaro;
                    }

                    _Comprovante.AppendFormat("Valor Total em Qr Beltaro: {0}", _ValorTotal.Formatar("N2"));
                    _Comprovante.AppendLine();
                    _Comprovante.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                    // A "<CORTE>" entry is queued just before the receipt text, so the customer
                    // copy follows a cut in the "-tef.txt" receipt set.
                    clsComprovantes.AdicionaComprovante("<CORTE>", "-tef.txt", true, false, false, false);
                    clsComprovantes.AdicionaComprovante(_Comprovante.ToString(), "-tef.txt", true, true, false, false);
                }
            }
        }

        #endregion
    }
}
