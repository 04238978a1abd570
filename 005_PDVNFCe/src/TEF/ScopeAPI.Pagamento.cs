/*
 * Runs Pix and card payments through the Scope TEF library by polling its state machine and
 * answering each state. IniciaPagamentoPix starts a virtual-card purchase and hands off to
 * GerarPagamentoPix. ConsultaStatusPagamentoPix then polls ScopeStatus about every two seconds and
 * answers each Pix state with ScopeGetParam and ScopeResumeParam until the payment is authorised,
 * refused, cancelled or its QR data is read. EfetuaPagamento opens the pinpad link and the TEF
 * session when needed, starts a cheque, debit or credit operation with the amount in cents, and
 * then loops on ScopeStatus, passing each state to _RotinaColeta. _RotinaColeta reads the state's
 * parameters, shows messages, starts input collection and fetches receipts. Instance fields such
 * as _intRetTEF, _stColetaScope, the session flags and the four receipt StringBuilders carry state
 * between these methods and across calls.
 */
using PDVNFCe.ClassesBD;
using System;
using System.Net.NetworkInformation;
using System.Text;
using System.Windows.Forms;
using PDVNFCe.Objetos;
using Tulpep.NotificationWindow;
using PDVNFCe.Basicos;
using System.Linq.Expressions;
using Microsoft.Win32;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;

namespace PDVNFCe.TEF
{
    public partial class ScopeAPI : iTEF, IDisposable, RecargaCel.iRecargaCelular
    {
        /// <summary>
        /// Consutar pagamento PiX
        /// </summary>
        /// <param name="cancelarPagamento">Indica se em caso de cancelamento deve ser executado Ação 0 na coleta de atualização.</param>
        public bool ConsultaStatusPagamentoPix(ref ClassesBD.PDV_NSU_QR_BELTARO dadosQrBeltaro, ref clsOperTEF _clsOperTEF, bool cancelarPagamento)
        {
            // Returns true directly only from state 0. States 64655 and 64514 set pgtoAutorizado,
            // and the flag persists across iterations, so a later refusal, cancellation or unknown
            // state returns true after one of them has run. The two states that clear
            // continuarLaco fall through to the final return false.
            clsFuncoes.LogSistema("ScopeAPI/ConsultaStatusPagamentoPix", false, false);

            // intRetorno keeps the result of the latest Scope call. Most branches overwrite it
            // without checking it, and only a few use it to guard the next step.
            int intRetorno = -1;
            int intEstadoColeta = 0;
            // Only states 64755 and 60929 clear this flag. Every other exit from the loop is a
            // direct return.
            bool continuarLaco = true;
            bool pgtoAutorizado = false;

            // With PIX_TIPO_IMPRESSAO set to 1, one pending state is read and advanced once before
            // polling starts. The advance happens only if the read returned 0.
            if (clsParametros.PIX_TIPO_IMPRESSAO == 1)
            {
                clsFuncoes.Pausa(2, true);
                int intStatus = ScopeStatus();
                intRetorno = ScopeGetParam(intStatus, ref _stColetaScope);
                if (intRetorno == 0)
                    intRetorno = ScopeResumeParam(intStatus, string.Empty, 4, eACAO_APL.ACAO_PROXIMO_ESTADO);
            }

            do
            {
                #region INICIO DO LAÇO DO FECHAMENTO DO PAGAMENTO

                #region PROCESSAMENTO TEF

                // Each pass waits 2 seconds before asking for the status, and ST_PROGRESS adds
                // another 1.5 seconds. A transaction that stays in progress is therefore polled
                // about every 3.5 seconds, with no upper limit on the number of passes.
                clsFuncoes.Pausa(2, true);
                _intRetTEF = ScopeStatus();
                // The status is stored both in the shared _intRetTEF field and in the local copy
                // that the switch and the log lines use.
                intEstadoColeta = _intRetTEF;
                clsFuncoes.LogSistema("ScopeStatus:" + intEstadoColeta.ToString(), false, false);

                switch (intEstadoColeta)
                {
                    case ST_PROGRESS:
                        // Transação em Progresso
                        clsFuncoes.Pausa(1.5, true);
                        break;

                    case CT_INFO_RETORNA_FLUXO:
                        // The state's parameters are read first, and the flow is advanced only if
                        // that read succeeds. After a failed read, the same state comes back on
                        // the next poll.
                        intRetorno = ScopeGetParam(_intRetTEF, ref _stColetaScope);
                        if (intRetorno == 0)
                            intRetorno = ScopeResumeParam(intEstadoColeta, string.Empty, 4, eACAO_APL.ACAO_PROXIMO_ESTADO);

                        clsFuncoes.LogSistema("Entrou no case " + CT_INFO_RETORNA_FLUXO 
                                    + " (_intRetTEF: " + _intRetTEF.ToString() 
                                    + " - Estado: " + intEstadoColeta.ToString() + ")", false, false);
                        break;

                    // Refusal and cancellation show a message and return the current
                    // pgtoAutorizado value. That value is false unless an earlier state set it.
                    case 65582:
                        clsFuncoes.Informacao("Pagamento Pix Scope não autorizado.");
                        return pgtoAutorizado;

                    case CT_TRN_CANCELADA:
                        clsFuncoes.Informacao("Pagamento Pix Scope cancelado.");
                        return pgtoAutorizado;

                    // States 64765 and 64644 are only logged. The loop polls again without
                    // answering them.
                    case 64765:
                        clsFuncoes.LogSistema("Entrou no case 64765 (_intRetTEF: "
                            + _intRetTEF.ToString()
                            + " - Estado: " + intEstadoColeta.ToString() + ")", false, false);
                        break;

                    case 64644:
                        clsFuncoes.LogSistema("Entrou no case 64644 (_intRetTEF: "
                            + _intRetTEF.ToString()
                            + " - Estado: " + intEstadoColeta.ToString() + ")", false, false);
                        break;

                    case 64564:
                        // This state is answered with the payment value, formatted with two
                        // decimals and passed through LimpaNumeros. Unlike most branches, it
                        // resumes before reading the parameters, so the read applies to the status
                        // left in _intRetTEF.
                        intRetorno = ScopeResumeParam(intEstadoColeta, clsFuncoes.LimpaNumeros(dadosQrBeltaro.vlr_qr_beltaro.ToString("N2")), 4, eACAO_APL.ACAO_PROXIMO_ESTADO);
                        intRetorno = ScopeGetParam(_intRetTEF, ref _stColetaScope);

                        clsFuncoes.LogSistema("Entrou no case 64564 (_intRetTEF: "
                            + _intRetTEF.ToString()
                            + " - Estado: " + intEstadoColeta.ToString() + ")", false, false);
                        break;

                    case CT_INFO_AGUARDA_OPERADOR:
                        // Here the state is advanced without being read first, and the parameters
                        // of the resulting status are then read.
                        intRetorno = ScopeResumeParam(intEstadoColeta, string.Empty, 4, eACAO_APL.ACAO_PROXIMO_ESTADO);
                        intRetorno = ScopeGetParam(ScopeStatus(), ref _stColetaScope);
                        clsFuncoes.LogSistema("Entrou no case " + CT_INFO_AGUARDA_OPERADOR
                                    + " (_intRetTEF: " + _intRetTEF.ToString()
                                    + " - Estado: " + intEstadoColeta.ToString() + ")", false, false);
                        break;

                    case 64647:
                        // The menu items are fetched with argument 2 into a 4096-character buffer.
                        // Item 1 is selected and then confirmed by answering "1", and each step
                        // runs only if the previous one returned 0. The buffer's text is not used
                        // afterwards.
                        StringBuilder buffer = new StringBuilder(4096);

                        intRetorno = ScopeMenuRecuperaItens(2, buffer, 4096);
                        if (intRetorno == 0)
                        {
                            intRetorno = ScopeMenuSelecionaItem(1);
                        }

                        if (intRetorno == 0)
                        {
                            intRetorno = ScopeResumeParam(intEstadoColeta, "1", 4, eACAO_APL.ACAO_PROXIMO_ESTADO);
                        }

                        clsFuncoes.LogSistema("Entrou no case 64647 (_intRetTEF: "
                            + _intRetTEF.ToString()
                            + " - Estado: " + intEstadoColeta.ToString() + ")", false, false);
                        break;

                    case 64755:
                        // Recupera dados do Pix
                        ObtemQrCodePixScope(ref dadosQrBeltaro, intEstadoColeta);
                        continuarLaco = false;
                        clsFuncoes.LogSistema("Entrou no case 64755 (_intRetTEF: "
                            + _intRetTEF.ToString()
                            + " - Estado: " + intEstadoColeta.ToString() + ")", false, false);
                        break;

                    case 64540:

                        // When cancelling, the state is answered with "0". If the status then
                        // becomes 64637, it is answered with "1". That check is repeated once
                        // after a 2-second pause, so a second 64637 is also confirmed. Without
                        // cancelling, the state is answered with "1" at once.
                        if (cancelarPagamento)
                        {                           
                            intRetorno = ScopeResumeParam(intEstadoColeta, "0", 4, eACAO_APL.ACAO_PROXIMO_ESTADO);

                            intRetorno = ScopeGetParam(ScopeStatus(), ref _stColetaScope);

                            if(ScopeStatus() == 64637)
                            {
                                intRetorno = ScopeResumeParam(intEstadoColeta, "1", 4, eACAO_APL.ACAO_PROXIMO_ESTADO);
                                intRetorno = ScopeGetParam(ScopeStatus(), ref _stColetaScope);
                            }

                            clsFuncoes.Pausa(2, true);

                            if (ScopeStatus() == 64637)
                            {
                                intRetorno = ScopeResumeParam(intEstadoColeta, "1", 4, eACAO_APL.ACAO_PROXIMO_ESTADO);
                                intRetorno = ScopeGetParam(ScopeStatus(), ref _stColetaScope);
                            }
                        }
                        else
                        {
                            intRetorno = ScopeResumeParam(intEstadoColeta, "1", 4, eACAO_APL.ACAO_PROXIMO_ESTADO);
                            intRetorno = ScopeGetParam(ScopeStatus(), ref _stColetaScope);
                        }

                        clsFuncoes.LogSistema("Entrou no case 64540"
                                       + " (_intRetTEF: " + _intRetTEF.ToString()
                                       + " - Estado: " + intEstadoColeta.ToString() + ")", false, false);
                        break;

                    case 0:
                        // The authorisation number is filled in and true is returned even when
                        // capturing the transaction data fails. Only the "Transação OK" message
                        // depends on that capture.
                        if (_CapturaDadosTransacao(ref _clsOperTEF, enumTipoHandleTRN.HDL_TRANSACAO_EM_ANDAMENTO))
                        {
                            _DisplayMensagens(ref _clsOperTEF, "Transação OK...", "Transação OK...");
                        }

                        _clsOperTEF.RespPgto.sNrAutorizacao = RetornaAutorizacaoPixScope();

                        clsFuncoes.LogSistema("Entrou no case 0 (_intRetTEF: "
                            + _intRetTEF.ToString()
                            + " - Estado: " + intEstadoColeta.ToString() + ")", false, false);

                        pgtoAutorizado = true;
                        return pgtoAutorizado;

                    case 64655:
                        // O operador optou por uma nova via.

                        byte EhReimpre = 0;
                        byte via = 0;

                        // This state counts as authorised before the reprint is attempted, so the
                        // flag stays true even if the reprint calls fail.
                        pgtoAutorizado = true;

                        // The offline reprint runs only if the via type was read successfully. The
                        // parameter read after it runs only if the reprint returned 0.
                        intRetorno = ScopeObtemTipoViaReimpressao(ref EhReimpre, ref via);
                        if (intRetorno == 0)
                        {
                            intRetorno = ScopeReimpressaoOffLine();

                            if (intRetorno == 0)
                            {
                                intRetorno = ScopeGetParam(ScopeStatus(), ref _stColetaScope);
                            }
                        }

                        // The state is advanced whatever the reprint returned. If the next status
                        // is 64530, it is advanced once more, and the loop then keeps polling.
                        intRetorno = ScopeResumeParam(intEstadoColeta, string.Empty, 4, eACAO_APL.ACAO_PROXIMO_ESTADO);
                        intRetorno = ScopeGetParam(ScopeStatus(), ref _stColetaScope);

                        if (ScopeStatus() == 64530)
                        {
                            intRetorno = ScopeResumeParam(intEstadoColeta, string.Empty, 4, eACAO_APL.ACAO_PROXIMO_ESTADO);
                        }
                        intRetorno = ScopeGetParam(ScopeStatus(), ref _stColetaScope);

                        clsFuncoes.LogSistema("Entrou no case 64655 (_intRetTEF: "
                            + _intRetTEF.ToString()
                            + " - Estado: " + intEstadoColeta.ToString() + ")", false, false);
                        break;

                    case 60929:
                        // This timeout message stops the loop, so the method returns false.
                        clsFuncoes.Informacao("Timeout Server-NA Scope.");
                        continuarLaco = false;

                        break;

                    case 64514:
                        // The parameters of this state are read first; if that read fails, the
                        // state is only logged and polled again.
                        intRetorno = ScopeGetParam(_intRetTEF, ref _stColetaScope);
                        if (intRetorno == 0)
                        {
                            // The length fields are zeroed and ScopeGetCupomEx fills the header,
                            // customer, store and reduced buffers. Each buffer's capacity is
                            // passed as its size.
                            _intCupomCabecLen = 0;
                            _intCupomClienteLen = 0;
                            _intCupomLojaLen = 0;
                            _intCupomReduzidoLen = 0;
                            _byteqtdLinhasReduz = 0;

                            // The flag is set before the receipts are fetched, so a failed fetch
                            // below still returns true after showing its message.
                            pgtoAutorizado = true;

                            intRetorno = ScopeGetCupomEx(_sCupomCabec.Capacity, _sCupomCabec
                                , _sCupomCliente.Capacity, _sCupomCliente
                                , _sCupomLoja.Capacity, _sCupomLoja
                                , _sCupomReduzido.Capacity, _sCupomReduzido
                                , ref _byteqtdLinhasReduz);

                            if (intRetorno != 0)
                            {
                                clsFuncoes.Informacao("Falha ao capturar comprovante Pix.");
                                return pgtoAutorizado;
                            }

                            // Only receipts that are not blank after trimming are copied. The
                            // reduced receipt is built only when ScopeGetCupomEx reports at least
                            // one reduced line, and it joins the header and the reduced text with
                            // a newline.
                            if (_sCupomCliente.ToString().Trim().Length > 0)
                            {
                                _clsOperTEF.RespPgto.sComprovanteCliente = _sPreparaCupom(_sCupomCliente.ToString());
                            }

                            if (_sCupomLoja.ToString().Trim().Length > 0)
                            {
                                _clsOperTEF.RespPgto.sComprovanteLoja = _sPreparaCupom(_sCupomLoja.ToString());
                            }

                            if (_byteqtdLinhasReduz > 0)
                            {
                                _clsOperTEF.RespPgto.sComprovanteReduzido = _sPreparaCupom(_sCupomCabec.ToString()) + Environment.NewLine + _sPreparaCupom(_sCupomReduzido.ToString());
                            }

                            // After the receipts, the state is advanced. If the status then reads
                            // 64530, it is advanced once more, and the loop keeps polling for the
                            // final state.
                            if (intRetorno == 0)
                            {
                                intRetorno = ScopeResumeParam(intEstadoColeta, string.Empty, 4, eACAO_APL.ACAO_PROXIMO_ESTADO);
                                intRetorno = ScopeGetParam(ScopeStatus(), ref _stColetaScope);

                                if (ScopeStatus() == 64530)
                                {
                                    intRetorno = ScopeResumeParam(intEstadoColeta, string.Empty, 4, eACAO_APL.ACAO_PROXIMO_ESTADO);
                                    intRetorno = ScopeGetParam(ScopeStatus(), ref _stColetaScope);
                                }
                            }
                        }

                        clsFuncoes.LogSistema("Entrou no case 64514 (_intRetTEF: "
                            + _intRetTEF.ToString()
                            + " - Estado: " + intEstadoColeta.ToString() + ")", false, false);
                        break;

                    default:
                        // Any state without its own case is logged, the operator is asked to try
                        // again, and the method returns the current pgtoAutorizado value.
                        clsFuncoes.LogSistema("Entrou no case DEFAULT (_intRetTEF: "
                            + _intRetTEF.ToString()
                            + " - Estado: " + intEstadoColeta.ToString() + ")", false, false);
                        clsFuncoes.Informacao("Por favor, tente novamente.");

                        return pgtoAutorizado;
                }
                #endregion

                #endregion
            } while (continuarLaco);

            // Reached only after state 64755 or 60929 has cleared continuarLaco.
            return false;
        }

        public string RetornaAutorizacaoPixScope()
        {
            try
            {
                // Reads field 0x4000 of the transaction at handle 0 into a 256-character buffer,
                // using '|' as the separator. The field call's return value is not inspected. Any
                // exception yields an empty string.
                int retornoHandle = ScopeObtemHandle(0);

                StringBuilder temp = new StringBuilder(256);
                int intCampoTemp = ScopeObtemCampoExt3(retornoHandle, 0, 0, 0, 0x4000, '|', temp);

                var dados = temp.ToString().Split('|');
                // The loop returns on its first pass, so the result is the text before the first
                // '|'. For example, "123456|ABC" gives "123456", and a buffer with no '|' is
                // returned whole.
                for (int i = 0; i < dados.Length; i++)
                {
                    var dado = dados[i];

                    return dado;
                }

                return "";
            }
            catch (Exception)
            {
                return "";
            }
        }

        public bool IniciaPagamentoPix(ref ClassesBD.PDV_NSU_QR_BELTARO dadosQrBeltaro)
        {
            // The Pix sale starts only when ValidaTransacaoAbertaPix allows it. A result of 0 from
            // ScopeCompraCartaoVirtual hands over to GerarPagamentoPix, whose result is returned.
            // Any other code shows the library's error text. Exceptions are only logged, and false
            // is returned.
            try
            {
                #region VALIDAÇÃO TRANSAÇÃO PIX

                if (ValidaTransacaoAbertaPix())
                {
                    #region INICIA CAPTURA DO PAGAMENTO VIA PIX

                    _intRetTEF = ScopeCompraCartaoVirtual(0, 0, 0, 0);

                    if (_intRetTEF == 0)
                    {
                        return GerarPagamentoPix(ref dadosQrBeltaro);
                    }
                    else
                    {
                        clsFuncoes.Critica("Não foi possível iniciar o recebimento pix.\n Por favor tente novamente. " + _getDsErroScope(_intRetTEF));
                        return false;
                    }

                    #endregion
                }

                #endregion

                return false;
            }
            catch (Exception fp)
            {
                clsFuncoes.LogSistema("Erro na rotina ScopeAPI/IniciaPagamentoPix. " + fp.Message, false, false);
                return false;
            }
        }

        public bool EfetuaPagamento(ref clsOperTEF objOperTEF)
        {
            // Returns true only when the polling loop reaches a final state and the transaction
            // data is captured. Every other path, including exceptions, returns false.
            try
            {
                string sValor           = String.Empty;
                string sCdModalidade    = String.Empty;
                string sRetorno         = String.Empty;
                bool   bContinua        = false;
                bool   bResultado       = false;

                // A TEF link that is not yet configured is initialised first. An already
                // configured one only has its pinpad connection checked. Either failure aborts
                // before any session is opened.
                if (!_bTEFConfigurado)
                {
                    //Abre a comunicacao com o Pinpad
                    if (!_InicializaComunicacao())
                    {
                        return false;
                    }
                }
                else
                {
                    //Verifica se o Pinpad esta conectado na porta serial
                    if (!VerificaPinpadConectado(true))
                        return false;
                }

                // These flags are reset at the start of every payment so that a cancellation or
                // test from an earlier operation does not carry over.
                _bTesteComunicacao      = false;
                _bCancelamentoOperador  = false;

                sCdModalidade   = String.Empty;

                // The amount is sent in cents as a whole number. For example, 10.5 becomes 1050.
                // Math.Round uses round-half-to-even by default, so 12.345 becomes 1234.5 and then
                // 1234.
                sValor = Math.Round(objOperTEF.dblValorPgto * 100d).ToString();

                // Only cheque, debit and credit operations are mapped to a menu service. Any other
                // type is rejected before a session is opened.
                switch (objOperTEF.eTpOperacaoTEF)
                {
                    case enumCartaoTpOperacaoTEF.TpOperPgtoChq:
                        _eScopeMenuServico = enumScopeMenuServicos.ScopeMNU_CONSCHEQ;
                        break;

                    case enumCartaoTpOperacaoTEF.TpOperPgtoDebito:
                        _eScopeMenuServico = enumScopeMenuServicos.ScopeMNU_DEBITO;
                        break;

                    case enumCartaoTpOperacaoTEF.TpOperPgtoCredito:
                        _eScopeMenuServico = enumScopeMenuServicos.ScopeMNU_CREDITO;
                        break;

                    default:
                        clsFuncoes.Informacao("Operação não disponível para pagamento TEF.");
                        return false;
                }

                // The session is opened once and reused through the _bSessaoTEFAberta flag, and it
                // is not closed at the end of a successful payment.
                if(!_bSessaoTEFAberta)
                {
                    _intRetTEF = ScopeAbreSessaoTEF();

                    if (_intRetTEF == 0)
                    {
                        _bSessaoTEFAberta = true;
                    }
                    else
                    {
                        clsFuncoes.Critica("Não foi possível sessão Scope TEF para iniciar o pagamento");
                        return false;
                    }
                }
                

                // efetuar Venda
                switch (_eScopeMenuServico)
                {
                    case enumScopeMenuServicos.ScopeMNU_CONSCHEQ:
                        // efetuar Consulta de CHQ
                        _intRetTEF = ScopeConsultaCheque(sValor);
                        clsFuncoes.LogSistema("ScopeConsultaCheque", false, false);
                        break;

                    case enumScopeMenuServicos.ScopeMNU_DEBITO:
                        // Compra a Débito
                        _intRetTEF = ScopeCompraCartaoDebito(sValor);
                        clsFuncoes.LogSistema("ScopeCompraCartaoDebito", false, false);
                        _sCdModalidade = "01";
                        break;

                    case enumScopeMenuServicos.ScopeMNU_CREDITO:
                        // Compra a Crédito
                        _intRetTEF = ScopeCompraCartaoCredito(sValor, sCdModalidade);
                        clsFuncoes.LogSistema("ScopeCompraCartaoCredito", false, false);
                        _sCdModalidade = "02";
                        break;

                    default:
                        clsFuncoes.Informacao("Operação não disponível para pagamento TEF.");
                        return false;
                }

                // Any non-zero start result other than server off-line ends the payment here with
                // the library's error text.
                if ((_intRetTEF != 0) && (_intRetTEF != OP_SERVEROFF))
                {
                    sRetorno = ": Erro -" + _getDsErroScope(_intRetTEF);
                    clsFuncoes.LogSistema(sRetorno, false, false);
                    clsFuncoes.Critica("Não foi possível iniciar a transação.\n" + sRetorno);

                    return false;
                }

                // When the server is off-line, the message goes to the label if one exists.
                // _bTEFConfigurado is cleared so that the next payment initialises the link again.
                // The open session is closed with action 0, and its flag is cleared only if the
                // close returns 0.
                if (_intRetTEF == OP_SERVEROFF)
                {
                    sRetorno = "Servidor Scope off-line.Tente novamente...";
                    clsFuncoes.LogSistema(sRetorno, false, false);

                    if (_LabelMsg != null)
                    {
                        _LabelMsg.Text = sRetorno;
                    }

                    _bTEFConfigurado = false;
                    if (_bSessaoTEFAberta)
                    {
                        _byteAcao = 0;
                        _intRetTEF = ScopeFechaSessaoTEF(_byteAcao, ref _byteDesfezTEFTransacao);

                        if(_intRetTEF == 0)
                        {
                            _bSessaoTEFAberta = false;
                        }
                    }

                    return false;
                }

                // The coupon number, sale date and sale time are normalised through
                // FormatarTexto(6, '0'), yyyyMMdd and HHmmss before the collection loop starts.
                objOperTEF.sNrCupom             = objOperTEF.sNrCupom.FormatarTexto(6, '0');
                objOperTEF.sDataVenda           = objOperTEF.sDataVenda.FormatarData("yyyyMMdd");
                objOperTEF.sHoraVenda           = objOperTEF.sHoraVenda.FormatarData("HHmmss");

                bContinua                       = true;

                // This call is made with true before polling, while receipt states call it with
                // false.
                _ScopeAguardaOperacao(ref objOperTEF, true);

                do
                {
                    // The size limits and collection flags are cleared on every pass, so each
                    // state sets only what it needs.
                    _sIntTamanhoMinimo  = 0;
                    _sIntTamanhoMaximo  = 0;

                    _bColetaDigitacao   = false;
                    _bColetaNrParcela   = false;
                    _bColetaSenha       = false;

                    _intStatusInteracaoTEF  = ScopeStatus();

                    // The status is logged only when it differs from the previous pass, which
                    // keeps repeated ST_PROGRESS polls out of the log.
                    if(_intStatusInteracaoTEF != _intStatusIntTEFAnt)
                        clsFuncoes.LogSistema("Scope Status : " + _intStatusInteracaoTEF.ToString(), false, false);

                    _intStatusIntTEFAnt      = _intStatusInteracaoTEF;

                    // A false result from _RotinaColeta ends the payment as failed after a
                    // 0.5-second pause and cleared messages.
                    if (_RotinaColeta(ref objOperTEF))
                    {
                        // States from CT_ESTADO_INICIAL to CT_INFO_AGUARDA_OPERADOR keep the loop
                        // going unless the print status is active.
                        if ((_intStatusInteracaoTEF >= CT_ESTADO_INICIAL) && (_intStatusInteracaoTEF <= CT_INFO_AGUARDA_OPERADOR) && !_ScopeStatusImpressao())  
                        {
                            continue;
                        }

                        // Status 0 or an active print status is final. The payment succeeds only
                        // if the transaction data can be captured.
                        if (_intStatusInteracaoTEF == 0 || _ScopeStatusImpressao())
                        {
                            if (_CapturaDadosTransacao(ref objOperTEF, enumTipoHandleTRN.HDL_TRANSACAO_EM_ANDAMENTO))
                            {
                                _DisplayMensagens(ref objOperTEF, "Transação OK...", "Transação OK...");
                                bResultado = true;
                            }
                            else
                            {
                                _DisplayMensagens(ref objOperTEF,"Falha ao capturar os dados da transação", " ");
                            }

                            bContinua = false;
                        }
                        else
                        {
                            // Cancellation, and any other state except ST_PROGRESS, ends the loop
                            // as a failure. The numeric status is shown in the first message.
                            if (_intStatusInteracaoTEF == CT_TRN_CANCELADA)
                            {
                                bContinua = false;
                                
                                _DisplayMensagens(ref objOperTEF, "Operação cancelada", "Operação cancelada");
                            }
                            else
                            {
                                if (_intStatusInteracaoTEF != ST_PROGRESS)
                                {
                                    bContinua = false;

                                    _DisplayMensagens(ref objOperTEF, "Transação encerrada com retorno. " + _intStatusInteracaoTEF.ToString()
                                        , "Transação não concluída.");
                                }
                            }
                        }
                    }
                    else
                    {
                        clsFuncoes.Pausa(0.5, true);

                        _DisplayMensagens(ref objOperTEF, "", "");

                        bContinua   = false;
                        bResultado  = false;
                    }

                } while (bContinua);

                return bResultado;
            }
            catch (Exception fp)
            {
                // On any exception, the cancel button is hidden and disabled, the messages are
                // cleared, and the error text is shown before returning false.
                _bCancelamentoOperador = false;

                if (objOperTEF.cmdCancel != null)
                {
                    objOperTEF.cmdCancel.Visible = false;
                    objOperTEF.cmdCancel.Enabled = false;
                }

                _DisplayMensagens(ref objOperTEF, "", "");
                clsFuncoes.Informacao("Falha ao efetuar operações pagamento TEF \n" + fp.Message);
                return false;
            }
        }

        // ####################################### IMPLEMENTAÇÕES DO PRIVADO ###################################################
        #region IMPLEMENTAÇÕES DO PRIVADO

        private bool _RotinaColeta(ref clsOperTEF objOperTEF)
        {
            // Reads the parameters of _intStatusInteracaoTEF into _stColetaScope and keeps the
            // result in _intRetTEF, logging it only when it changes. It then acts on the status.
            // It returns false for operator cancellation, no network, a failed read in the message
            // states, a failed resume, a failed receipt fetch or a failed medication list, and
            // true otherwise. Exceptions are rethrown to EfetuaPagamento's handler.
            bool bStatusMinimo = false;
            try
            {
                _intVlrGetParam = ScopeGetParam(_intStatusInteracaoTEF, ref _stColetaScope);

                _intRetTEF = _intVlrGetParam;

                if(_intRetTEF != _intRetTEFAnt)
                    clsFuncoes.LogSistema("Retorno ScopeGetParam : " + _intRetTEF.ToString(), false, false);

                _intRetTEFAnt = _intRetTEF;

                switch (_intStatusInteracaoTEF)
                {
                    case 0:
                        if (_LabelMsg != null)
                        {
                            _LabelMsg.Text = "Transação OK";
                            clsFuncoes.LogSistema(_LabelMsg.Text, false, false);
                        }
                        break;

                    case ST_PROGRESS:
                        break;

                    // These two codes show their text in the label when one is set, and in a
                    // dialog otherwise. Returning false makes EfetuaPagamento stop its loop.
                    case 0xFF02:
                        if (_LabelMsg != null)
                        {
                            _LabelMsg.Text = "Transação cancelada pelo operador";
                        }
                        else
                        {
                            clsFuncoes.Informacao("Transação cancelada pelo operador");
                        }

                        return false;

                    case 0xFF01:
                        if (_LabelMsg != null)
                        {
                            _LabelMsg.Text = "Sem comunicação com a rede autorizadora. Tente novamente...";
                        }
                        else
                        {
                            clsFuncoes.Informacao("Sem comunicação com a rede autorizadora. Tente novamente...");
                        }

                        return false;

                    case CT_ESTADO_INICIAL:
                    case CT_COLETA_CARTAO_EM_ANDAMENTO:
                    case 64765:
                    case CT_INFO_RETORNA_FLUXO:
                        // These message states require a successful parameter read. Management
                        // operations start collection from it, and all other operations only
                        // display the messages.
                        if (_intRetTEF == 0)
                        {
                            if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperGerenciais)
                                _IniciaColeta(ref objOperTEF, false, false);
                            else
                                _DisplayMensagens(ref objOperTEF);
                        }
                        else
                        {
                            clsFuncoes.Informacao("Não foi possível retornar mensgens do Scope.");

                            return false;
                        }

                        // Verifica operadora
                        if (objOperTEF.RespAutPBM.eTipoPBM == enumTpConv.TransCenter)
                        {
                            if (_intStatusInteracaoTEF == CT_COLETA_CARTAO_EM_ANDAMENTO)
                            {
                                _DisplayMensagens(ref objOperTEF, "Consulta Medicamento \nNumero da autorização: " + objOperTEF.RespAutPBM.sNrAutorizacaoPBM, "");
                                _intVlrGetResumParam = ScopeResumeParam(_intStatusInteracaoTEF, "", 4, eACAO_APL.ACAO_CANCELAR);

                                _intRetTEF = _intVlrGetResumParam;

                                if (_intRetTEF != 0)
                                {
                                    return false;
                                }

                                clsFuncoes.Pausa(0.5, true);

                                _intStatusInteracaoTEF = ScopeStatus();
                            }
                        }

                        // Processamento do pinpad ...
                        // KEY_OK (Ativa este status)

                        _ScopeAguardaOperacaoPinPad();

                        // CT_INFO_RETORNA_FLUXO is answered with the next-state action after the
                        // pinpad wait. A non-zero resume result ends the payment.
                        if (_intStatusInteracaoTEF == CT_INFO_RETORNA_FLUXO)
                        {
                            // KEY_OK + ENTER (Desativa este status)
                            _intVlrGetResumParam = ScopeResumeParam(_intStatusInteracaoTEF, "", 4, eACAO_APL.ACAO_PROXIMO_ESTADO);
                            _intRetTEF = _intVlrGetResumParam;

                            if (_intRetTEF != 0)
                            {
                                return false;
                            }
                        }
                        break;

                    case 0xFCFF:
                        // bStatusMinimo is never changed in this method, so this call passes
                        // false, just like the default case.
                        _IniciaColeta(ref objOperTEF, false, bStatusMinimo);

                        break;

                    // Sucesso: comprovantes estao prontos para exibicao.
                    case 64514:
                    case 64539:
                    case 64546:
                    case 64582:
                    case 64593:
                        // The receipt buffers are reset and filled in the same way as in the Pix
                        // flow. Here, a failed ScopeGetCupomEx shows its return code and returns
                        // false.
                        _ScopeAguardaOperacao(ref objOperTEF, false);

                        _intCupomCabecLen       = 0;
                        _intCupomClienteLen     = 0;
                        _intCupomLojaLen        = 0;
                        _intCupomReduzidoLen    = 0;
                        _byteqtdLinhasReduz     = 0;

                        _intRetTEF = ScopeGetCupomEx(_sCupomCabec.Capacity, _sCupomCabec
                             , _sCupomCliente.Capacity, _sCupomCliente
                             , _sCupomLoja.Capacity, _sCupomLoja
                             , _sCupomReduzido.Capacity, _sCupomReduzido
                             , ref _byteqtdLinhasReduz);

                        if (_intRetTEF != 0)
                        {
                            clsFuncoes.Informacao("Falha ao capturar comprovantes \nRetorno: " + _intRetTEF.ToString());
                            return false;
                        }

                        if (_sCupomCliente.ToString().Trim().Length > 0)
                        {
                            objOperTEF.RespPgto.sComprovanteCliente = _sPreparaCupom(_sCupomCliente.ToString());
                        }

                        if (_sCupomLoja.ToString().Trim().Length > 0)
                        {
                            objOperTEF.RespPgto.sComprovanteLoja = _sPreparaCupom(_sCupomLoja.ToString());
                        }

                        if (_byteqtdLinhasReduz > 0)
                        {
                            objOperTEF.RespPgto.sComprovanteReduzido = _sPreparaCupom(_sCupomCabec.ToString()) + Environment.NewLine + _sPreparaCupom(_sCupomReduzido.ToString());
                        }

                        break;

                    case 64533:
                    case 64611:
                    case 64635:
                    case 64640:
                        // These value-collection states set _bColetaValor before collection
                        // starts. The flag is not cleared in this method.
                        _bColetaValor = true;

                        _IniciaColeta(ref objOperTEF, false, false);
                        break;

                    case 64557:
                    case 64563:
                    case 64564:

                        _bColetaValor = true;

                        _IniciaColeta(ref objOperTEF, false, false);
                        break;

                    //64580 Recuperação de lista PBM
                    case 64580:
                        // The list is loaded for the current PBM operator. A failed load ends the
                        // transaction loop.
                        clsFuncoes.LogSistema("Lista de medicamentos Autorizacao: " + objOperTEF.RespAutPBM.sNrAutorizacaoPBM, false, false);

                        if (!_CapturaListaDeMedicamentos(ref objOperTEF))
                        {
                            return false;
                        }
                        break;

                    // Recupera lista de operadoras de celular
                    case 64624:

                        // The operator list is requested in model 2. On failure, the problem is
                        // only logged, no collection starts, and true is still returned, so the
                        // state is polled again.
                        if(!_ScopeRecuperaOperadorasRecargaCelular(eREC_CEL_OPERADORAS_MODELO.REC_CEL_OPERADORAS_MODELO_2))
                        {
                            clsFuncoes.LogSistema("Não foi possível capturar lista de operadoras de celular.", false, false);
                        }
                        else
                            _IniciaColeta(ref objOperTEF, false, false);

                        break;

                    // Coleta de valor mulplos por cento.
                    case 64558:
                        // Collection starts only after the recharge values have been read, and it
                        // is marked as value collection. A failed read is only logged and returns
                        // true.
                        if (!_ScopeRecuperaValoresRecCel(ref objOperTEF))
                        {
                            clsFuncoes.LogSistema("Não foi possível capturar lista de operadoras de celular.", false, false);
                        }
                        else
                        {
                            _bColetaValor = true;
                            _IniciaColeta(ref objOperTEF, false, false);
                        }

                        break;

                    default:
                        // Any state without its own case goes to the generic collection routine.
                        _IniciaColeta(ref objOperTEF, false, false);
                        break;
                }

                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        private bool _CapturaListaDeMedicamentos(ref clsOperTEF objOperTEF)
        {
            // Five PBM operators use the standard list loader, and VidaLink uses the layout-3
            // loader. Any other _eScopeOperPBM value returns true without loading a list.
            // Exceptions are thrown again to the caller.
            try
            {
                switch (_eScopeOperPBM)
                {
                    case enumScopeOperPBM.EPharma:
                    case enumScopeOperPBM.PrevSaude:
                    case enumScopeOperPBM.FuncCard:
                    case enumScopeOperPBM.Novartis:
                    case enumScopeOperPBM.FlexMED:
                        if (!_CarregaListaMedicamentosPBMPadrao(ref objOperTEF))
                        {
                            return false;
                        }
                        break;

                    case enumScopeOperPBM.VidaLink:
                        if (!_CarregaListaMedicamentosLayout3(ref objOperTEF))
                        {
                            return false;
                        }
                        break;
                }

                return true;
            }
            catch (Exception fp)
            {
                throw fp;
            }
        }
        
        #endregion
    }
}
