/*
 * Runs PBM operations and a pending-transaction check through the CliSiTef interactive functions.
 * Most methods follow one pattern: start communication if it is not yet configured, reset the
 * shared interactive-state fields, call IniciaFuncaoSiTefInterativo with NUL-terminated ASCII
 * arguments, then call ContinuaFuncaoSiTefInterativo repeatedly while it returns 10000, reading
 * each step from the shared _bBuffer. The final return code is turned into a bool and an operator
 * message, and a -2 code triggers a cancel through _FinalizaOperacaoTEF. The fields _intRetTEF,
 * _iFuncaoTEF, _iProxComando, _iTipoCampo and _bCancelamentoOperador are shared across these
 * methods, so only one operation can run at a time. ConfirmaAutorizacaoPBM picks the route: a
 * direct concentrador call for TransCenter, or SiTef for everything else.
 */
using System;
using System.Data;
using System.Text;
using System.Timers;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Windows.Forms;

using PDVNFCe.Objetos;
using PDVNFCe.Basicos;
using PDVNFCe.ConcentradorPBM;


namespace PDVNFCe.TEF
{
    public partial class CliSitefAPI : iTEF
    {
        //--------------------------------------------------------
        public bool ExisteTransacaoPendente(ref clsOperTEF objOperTEF)
        {
            // Starts false, so every early exit, including a failed communication start, reports
            // that no pending transaction exists.
            bool bRetTipo = false;
            try
            {
                // Communication is started lazily; if IniciaComunicacao fails, nothing is sent to
                // the card client.
                if (!_bTEFConfigurado)
                    if (!IniciaComunicacao())
                        return bRetTipo;

                // The test-communication flag is shared with the other methods; it is cleared so
                // this run counts as a real operation.
                _bTesteComunicacao = false;

                // A cancel request left over from an earlier operation is discarded; every
                // operation in this file resets this flag before starting.
                _bCancelamentoOperador = false;
                // Function code passed to IniciaFuncaoSiTefInterativo for this query.
                _iFuncaoTEF = 130;
                // Every argument is a NUL-terminated ASCII byte array, so a lone "\0" sends an
                // empty value.
                byte[] bValor = Encoding.ASCII.GetBytes("\0");
                // <Cupom fiscal> max 16 caracteres
                byte[] bCupomFiscal = Encoding.ASCII.GetBytes("\0");
                // <Data do cupom fiscal> max 8 caracteres
                byte[] bDataFiscal = Encoding.ASCII.GetBytes("\0");
                // <Horario da venda> max 6 caracteres
                byte[] bHorario = Encoding.ASCII.GetBytes("\0");
                // <CPF/CNPJ do operador>
                byte[] bOperador = Encoding.ASCII.GetBytes("\0");
                // <Parametros adicionais> max 4103 caracteres
                byte[] bParamAdic = new byte[20000];

                // Inicialização dos campos da função ContinuaFuncaoSiTefInterativo
                _iProxComando = 0; _iContinua = 0; _iTipoCampo = 0; _sIntTamanhoMinimo = 0; _sIntTamanhoMaximo = 0; _iTamanhoBuffer = 0;
                // Logged before the call, so the log still shows the attempt if the call hangs or
                // throws.
                clsFuncoes.LogSistema("Iniciando a validação de transações Pendentes não salvas na PDV_VD_TEF", false, false);

                string sMotivoTransacaoPendente = string.Empty;
                // An empty string plus the terminator gives a one-byte array, the same empty
                // argument as the ones above.
                byte[] bMotivoTransacaoPendente = Encoding.ASCII.GetBytes(sMotivoTransacaoPendente + "\0");
                // The first return code decides whether the loop runs at all; any value other than
                // 10000 skips straight to the cancellations and the return.
                _intRetTEF = IniciaFuncaoSiTefInterativo(_iFuncaoTEF, bValor, bCupomFiscal, bDataFiscal, bHorario, bOperador, bMotivoTransacaoPendente);

                // Counts the field-160 steps, one per pending NSU reported by the card client.
                int iNrTransacoesPendentes = 0;
                // Stays -1 until a field-210 step arrives.
                int statusTransacaoPendente = -1;
                List<string> arrTransacoesPendentes = new List<string>();

                // These hold the latest value of their field; if several pending transactions are
                // reported, each new value overwrites the previous one.
                string NSU = string.Empty;
                string dataCupom = string.Empty;
                string horaCupom = string.Empty;
                string codigoTEF = string.Empty;

                // Unlike the PBM methods below, this loop has no check of _bCancelamentoOperador,
                // so it runs until the card client stops returning 10000.
                while (_intRetTEF == 10000)
                {
                    // On Linux, pending UI events are processed between the blocking calls so the
                    // window keeps repainting.
                    if (clsFuncoes.getSO() == enumPlataformaSO.Linux)
                        Application.DoEvents();

                    // Reset on every pass because the previous pass overwrote _iTamanhoBuffer with
                    // the length of the text it found.
                    _iTamanhoBuffer = 20000;
                    // The ref arguments come back with the next command and the field type, which
                    // the checks below use to classify the text now in _bBuffer.
                    _intRetTEF = ContinuaFuncaoSiTefInterativo(ref _iProxComando, ref _iTipoCampo, ref _sIntTamanhoMinimo, ref _sIntTamanhoMaximo, _bBuffer, _iTamanhoBuffer, _iContinua);

                    // Pega o retorno 
                    string sBuffer = Encoding.ASCII.GetString(_bBuffer);
                    // The reply ends at the first NUL. For example, a buffer starting "2\0" gives
                    // index 1 and the text "2".
                    _iTamanhoBuffer = sBuffer.IndexOf("\0");
                    // With no NUL anywhere, the whole buffer length is used.
                    if (_iTamanhoBuffer < 0)
                        _iTamanhoBuffer = _bBuffer.Length;
                    // Only a positive length cuts the string, so an index of 0 leaves the decoded
                    // buffer uncut.
                    if (_iTamanhoBuffer > 0)
                        sBuffer = sBuffer.Left(_iTamanhoBuffer).Trim();

                    sBuffer = sBuffer.Trim();

                    //210 --> Informa se existem transações pendentes 
                    if (_iTipoCampo == 210)
                    {
                        // The count is read twice from the same text. For example, "2" sets the
                        // result true and the status 2, while "0" leaves the result false.
                        bRetTipo = sBuffer.ToInt32() > 0;
                        statusTransacaoPendente = sBuffer.ToInt32();
                    }
                    // 160 --> NSU SiTEF
                    // 161 --> NSU Transação Original
                    // 163 --> Data do cupom para venda
                    // 164 --> Horario da venda
                    // 1319 --> Código TEF da transação
                    if (_iTipoCampo == 160) { iNrTransacoesPendentes++; arrTransacoesPendentes.Add(sBuffer); }
                    // NSU values collected from field 160 form the list that is cancelled after
                    // the loop, while fields 161 to 1319 only keep their latest value.
                    if (_iTipoCampo == 161) NSU = sBuffer;
                    if (_iTipoCampo == 163) dataCupom = sBuffer;
                    if (_iTipoCampo == 164) horaCupom = sBuffer;
                    if (_iTipoCampo == 1319) codigoTEF = sBuffer;
                }
                //Cancela Transações Pendentes
                arrTransacoesPendentes.ForEach(x => this._FinalizaOperacaoTEF(enumCartaoStTEFFinaliza.eStTransacaoTEFCancela, x, dataCupom, horaCupom));

                // By this point each NSU from field 160 has been cancelled through
                // _FinalizaOperacaoTEF with the last date and time seen. The result only reflects
                // whether field 210 reported a count above zero.
                return bRetTipo;
            }
            catch (Exception ex)
            {
                // Returns whatever bRetTipo held when the exception occurred, so it can be true if
                // field 210 had already been read.
                clsFuncoes.Informacao("Falha ao verificar se existem transações pendentes de confirmação TEF \n" + ex.Message);
                return bRetTipo;
            }
        }

        //--------------------------------------------------------
        /// <summary>
        /// Chama via TEF a comunicação direta com a PBM.
        /// </summary>
        private bool ConfirmaAutorizacaoPBMViaSitef(ref clsOperTEF objOperTEF, enumTpEmis tipoEmissaoDocFiscal = enumTpEmis.TpEmisNormal)
        {
            // Only a final return code of 0 turns this true.
            bool bRetTipo = false;
            // Text sent as the last argument of IniciaFuncaoSiTefInterativo; it stays empty except
            // for E-Pharma.
            string rStrRestricao = string.Empty;
            // Needed only to generate the E-Pharma access key below.
            clsNFCe objNFCe = new clsNFCe(clsObjetos.CN);
            //Tipo Emissao para Transaçoes PBM. Quando for necessário emitir DAV TEF, a consulta Venda Pbm é obrigada a somente gerar NFCe.
            TpEmis = tipoEmissaoDocFiscal;

            // Every failure inside cancels the operation through _FinalizaOperacaoTEF in the catch
            // block, then returns false.
            try
            {
                // Same lazy start as in the other methods; a failed start returns false before the
                // operation type is recorded.
                if (!_bTEFConfigurado)
                    if (!IniciaComunicacao())
                        return bRetTipo;

                // Clears the shared test flag so this run counts as a real sale.
                _bTesteComunicacao = false;

                // Any cancel request left from an earlier run would otherwise abort the loop on
                // its first pass.
                _bCancelamentoOperador = false;
                // The operation type is written onto the shared object before any step runs, so
                // step handling that reads objOperTEF sees a PBM sale.
                objOperTEF.eTpOperacaoTEF = enumCartaoTpOperacaoTEF.TpOperPBMVenda;
                // The payment value is formatted with the N2 pattern and terminated with NUL; the
                // other fields are sent as they are.
                byte[] bValor = Encoding.ASCII.GetBytes(objOperTEF.dblValorPgto.Formatar("N2") + "\0");
                byte[] bDataVenda = Encoding.ASCII.GetBytes(objOperTEF.sDataVenda + "\0");
                byte[] bHoraVenda = Encoding.ASCII.GetBytes(objOperTEF.sHoraVenda + "\0");
                byte[] bNrCupom = Encoding.ASCII.GetBytes(objOperTEF.sNrCupom + "\0");
                byte[] bOperador = Encoding.ASCII.GetBytes(objOperTEF.sOperador + "\0");
                // Restrição para Campo 171 (E-Pharma)
                if (objOperTEF.RespAutPBM.eTipoPBM == enumTpConv.EPharma)
                {
                    // GetHashCode on the enum value is used to get its numeric code for the
                    // restriction text.
                    int intCdTipoDocumentoFiscal = clsFuncoes.ObtemTipoDocumentoFiscal().GetHashCode();
                    // The key is built from the coupon number as a long and the series formatted
                    // with "000". TpEmis is passed by ref, so the generator can change the
                    // emission type kept on this instance.
                    objOperTEF.strChvePbmEpharma = objNFCe.GerarChavePbm((objOperTEF.sNrCupom.ToLong()), objOperTEF.sSeriecx.Formatar("000"), ref TpEmis);
                    // For example, a document type of 3 and a key ABC produce
                    // "{TipoDocFiscal=3;ChaveAcessoDocFiscal=ABC}".
                    rStrRestricao = "{TipoDocFiscal=" + intCdTipoDocumentoFiscal.ToString() + ";ChaveAcessoDocFiscal=" + objOperTEF.strChvePbmEpharma + "}";
                    clsFuncoes.LogSistema("Rstricao: " + rStrRestricao, false, false);
                }
                else
                {
                    // Other PBMs send an empty restriction, which becomes a lone NUL byte.
                    rStrRestricao = string.Empty;
                    clsFuncoes.LogSistema("Rstricao: " + rStrRestricao, false, false);
                }
                byte[] bRestricao = Encoding.ASCII.GetBytes(rStrRestricao + "\0");

                // <Dados TLV adicionais> max 4103 caracteres
                byte[] bParamAdic = new byte[20000];
                // Clears both message lines before the interactive steps start writing to them.
                _DisplayMensagens(ref objOperTEF, "", "");

                // Inicialização dos campos da função ContinuaFuncaoSiTefInterativo
                _iProxComando = 0; _iContinua = 0; _iTipoCampo = 0; _sIntTamanhoMinimo = 0; _sIntTamanhoMaximo = 0; _iTamanhoBuffer = 0;
                // _iMedicamento is shared state and is set back to -1 at the start of each PBM
                // run.
                _iMedicamento = -1;

                // Maps the PBM type to the function code. VidaLink sets no code because it goes
                // through _ConfirmaProdutosPBM instead. Any unlisted type shows a message and
                // returns false before anything reaches the card client.
                switch (objOperTEF.RespAutPBM.eTipoPBM)
                {
                    case enumTpConv.PrevSaude: _iFuncaoTEF = 581; break;
                    case enumTpConv.EPharma: _iFuncaoTEF = 571; break;
                    case enumTpConv.TransCenter: _iFuncaoTEF = 593; break;
                    case enumTpConv.FuncCard: _iFuncaoTEF = 561; break;
                    case enumTpConv.VidaLink: break;
                    case enumTpConv.GlobalSaude: _iFuncaoTEF = 696; break;
                    default: clsFuncoes.Informacao("Não está disponível confirmacao de Venda PBM via TEF para esta PBM"); return false;
                }

                clsFuncoes.LogSistema("Confirmando Venda PBM: " + objOperTEF.RespAutPBM.eTipoPBM.ToString() + "\n Cupom: " + objOperTEF.sNrCupom + "\nData: " + objOperTEF.sDataVenda + "\nHora: " + objOperTEF.sHoraVenda + "Campo Restricao: " + rStrRestricao, false, false);

                // For VidaLink, a false result from _ConfirmaProdutosPBM ends the method.
                // Otherwise the loop below runs on whatever _intRetTEF holds after that call.
                if (objOperTEF.RespAutPBM.eTipoPBM == enumTpConv.VidaLink)
                {
                    if (!_ConfirmaProdutosPBM(ref objOperTEF))
                        return bRetTipo;
                }
                else
                {
                    _intRetTEF = IniciaFuncaoSiTefInterativo(_iFuncaoTEF, bValor, bNrCupom, bDataVenda, bHoraVenda, bOperador, bRestricao);
                }

                // The cancel flag is checked before each step, so a cancel request is acted on
                // only between card-client calls.
                while (_intRetTEF == 10000)
                {
                    if (_bCancelamentoOperador)
                    {
                        // Forcing -2 sends the result through the cancel case below, which calls
                        // _FinalizaOperacaoTEF for this coupon.
                        _intRetTEF = -2;
                        if (objOperTEF.cmdCancel != null) { objOperTEF.cmdCancel.Visible = false; objOperTEF.cmdCancel.Enabled = false; }
                        break;
                    }

                    // On Linux, pending UI events run between the blocking calls.
                    if (clsFuncoes.getSO() == enumPlataformaSO.Linux)
                        Application.DoEvents();

                    // The buffer size is reset on every pass before the next step is requested.
                    _iTamanhoBuffer = 20000;
                    _intRetTEF = ContinuaFuncaoSiTefInterativo(ref _iProxComando, ref _iTipoCampo, ref _sIntTamanhoMinimo, ref _sIntTamanhoMaximo, _bBuffer, _iTamanhoBuffer, _iContinua);

                    // _RotinaColeta handles the command and field just returned, using the shared
                    // fields and _bBuffer, and records results on objOperTEF.
                    _RotinaColeta(ref objOperTEF);
                }
                // Only 0 counts as success. -2 cancels the coupon, -5 ends silently, and -6 and
                // -12 are reported as a customer cancel. Any other code is shown to the operator
                // with its number.
                switch (_intRetTEF)
                {
                    case 0: // Transacao Confirmada pelo Usuario
                        bRetTipo = true;
                        break;
                    case -2: // Operacao Cancelada ou Finalizada com Cancelamento
                        _FinalizaOperacaoTEF(enumCartaoStTEFFinaliza.eStTransacaoTEFCancela, objOperTEF.sNrCupom, objOperTEF.sDataVenda, objOperTEF.sHoraVenda);
                        break;
                    case -4: // Faltou Memoria durante a execucao das funcoes
                        clsFuncoes.Informacao("Falta de memória");
                        break;
                    case -5: // Falha execucao da funcao
                        break;
                    case -6:
                    case -12:
                        clsFuncoes.Informacao("Operação cancelada pelo cliente.");
                        break;
                    default:
                        clsFuncoes.Informacao("Falha ao efetuar a venda PBM. \n Retorno SiTEF :" + _intRetTEF);
                        break;
                }

                //Rotina para desbloquear caixa
                _bCancelamentoOperador = false;
                // This cleanup runs on every exit after the loop, whatever the code, so the cancel
                // button is hidden and the messages are cleared.
                if (objOperTEF.cmdCancel != null) { objOperTEF.cmdCancel.Visible = false; objOperTEF.cmdCancel.Enabled = false; }
                _DisplayMensagens(ref objOperTEF, "", "");
                return bRetTipo;
            }
            catch (Exception ex)
            {
                // Unlike a normal exit, an exception always cancels the coupon's TEF operation
                // before the caixa is unlocked.
                _FinalizaOperacaoTEF(enumCartaoStTEFFinaliza.eStTransacaoTEFCancela, objOperTEF.sNrCupom, objOperTEF.sDataVenda, objOperTEF.sHoraVenda);

                //Rotina para desbloquear caixa
                _bCancelamentoOperador = false;
                if (objOperTEF.cmdCancel != null) { objOperTEF.cmdCancel.Visible = false; objOperTEF.cmdCancel.Enabled = false; }
                _DisplayMensagens(ref objOperTEF, "", "");
                clsFuncoes.Informacao("Falha ao efetuar Venda PBM\n" + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Confirma a venda PBM chamando o Trans Center pela conexão do PDV diretamente com o Concentrador PBM.
        /// </summary>
        private bool ConfirmaAutorizacaoPBMViaConcentrador(ref clsOperTEF objOperTEF, enumTpEmis tipoEmissaoDocFiscal = enumTpEmis.TpEmisNormal)
        {
            // No SiTef call is made on this route; the result is exactly what
            // TrnCentre.ConfirmaVendaPBM returns, and objOperTEF is passed by ref so it can update
            // it.
            TrnCentre objTransCentre = new TrnCentre();
            return objTransCentre.ConfirmaVendaPBM(ref objOperTEF);
        }
        /// <summary>
        /// Verifica se a PBM Trans Center está configurada na tabela interna "pbm_credencial" como sendo o novo concentrador PBM.
        /// </summary>
        /// <returns></returns>
        public bool UsaTrnCentre_Novo_Concentrador()
        {
            try
            {
                // Looks up the credential row for the current company and branch, with
                // TransCenter's numeric enum value as the PBM type.
                DataSet dsTrnCentre = new DataSet();
                string strSQLTransCenter = string.Format(@"SELECT url
                               FROM pbm_credencial
                               WHERE cd_emp = {0}
                                 AND cd_filial = {1}
                                 AND cd_tp_pbm = {2};",
                    clsObjetos.intCdEmp,
                    clsObjetos.intCdFilial,
                    enumTpConv.TransCenter.GetHashCode());

                // A false result from getReg is logged as "not configured" and answered with
                // false.
                if (!clsObjetos.CN.getReg(ref dsTrnCentre, new StringBuilder(strSQLTransCenter), 1))
                {
                    clsFuncoes.LogSistema("PBM TransCenter não está configurada para utilizar o novo concentrador PBM. Tabela 'pbm_credencial' não possui registro com tipo TransCenter (4).", false, false);
                    return false;
                }

                // True only when at least one row came back.
                return dsTrnCentre.Tables[0].Rows.Count > 0;
            }
            catch (Exception ex)
            {
                // Any exception is logged and treated as not using the concentrador, so the caller
                // falls back to SiTef.
                clsFuncoes.LogSistema("Erro na rotina UsaTrnCentre_Novo_Concentrador: " + ex.Message, false, false);
                return false;
            }
        }
        /// <summary>
        /// O metodo chama a confirmação da venda. Se o PBM TransCenter estiver configurado para utilizar o novo concentrador(var. de retorno true), chama a confirmação da venda diretamente via PDV.
        /// </summary>
        public bool ConfirmaAutorizacaoPBM(ref clsOperTEF objOperTEF, enumTpEmis tipoEmissaoDocFiscal = enumTpEmis.TpEmisNormal)
        {
            // Both conditions must hold to use the concentrador: a credential row and a non-empty
            // CONCENTRADOR_PBM_IP. For example, TransCenter with a row but an empty IP still goes
            // through SiTef with function code 593.
            bool usaTrnCentre_Novo_Concentrador = UsaTrnCentre_Novo_Concentrador();
            bool temIP_ConcentradorPBM = !string.IsNullOrEmpty(clsParametros.CONCENTRADOR_PBM_IP);

            if (usaTrnCentre_Novo_Concentrador && temIP_ConcentradorPBM)
            {
                // Even when the concentrador is configured, it is used only for TransCenter; every
                // other PBM stays on SiTef.
                switch (objOperTEF.RespAutPBM.eTipoPBM) {
                    case enumTpConv.TransCenter:
                        return ConfirmaAutorizacaoPBMViaConcentrador(ref objOperTEF, enumTpEmis.TpEmisNormal);
                    default:
                        return ConfirmaAutorizacaoPBMViaSitef(ref objOperTEF, enumTpEmis.TpEmisNormal);
                }
            }
            else
            {
                return ConfirmaAutorizacaoPBMViaSitef(ref objOperTEF, enumTpEmis.TpEmisNormal);
            }
        }

        //--------------------------------------------------------
        /// <summary>
        /// Chama via TEF a pré-autorização dos produtos PBM.
        /// </summary>
        public bool PreAutorizacaoPBM(ref clsOperTEF objOperTEF)
        {
            // Only a final return code of 0 turns this true.
            bool bRetTipo = false;
            try
            {
                // Same lazy start; a failed start returns false before objOperTEF is changed.
                if (!_bTEFConfigurado)
                    if (!IniciaComunicacao())
                        return bRetTipo;

                _bTesteComunicacao = false;

                _bCancelamentoOperador = false;
                // The operation type is recorded on the shared object before the steps run.
                objOperTEF.eTpOperacaoTEF = enumCartaoTpOperacaoTEF.TpOperPBMPreAutorizacao;

                // The normalized date is written back onto objOperTEF, so the cancel call for -2
                // and the log both use the normalized form.
                objOperTEF.sDataVenda = objOperTEF.sDataVenda.FormatarData("yyyyMMdd");
                // The time is normalised to a 24-hour "HHmmss" value because the card client receives
                // this text as the sale time.
                objOperTEF.sHoraVenda = objOperTEF.sHoraVenda.FormatarData("HHmmss");
                // The same NUL-terminated ASCII arguments as the sale confirmation, but with an
                // empty restriction.
                byte[] bValor = Encoding.ASCII.GetBytes(objOperTEF.dblValorPgto.Formatar("N2") + "\0");
                byte[] bDataVenda = Encoding.ASCII.GetBytes(objOperTEF.sDataVenda + "\0");
                byte[] bHoraVenda = Encoding.ASCII.GetBytes(objOperTEF.sHoraVenda + "\0");
                byte[] bNrCupom = Encoding.ASCII.GetBytes(objOperTEF.sNrCupom + "\0");
                byte[] bOperador = Encoding.ASCII.GetBytes(objOperTEF.sOperador + "\0");
                string sRestricao = string.Empty;
                byte[] bRestricao = Encoding.ASCII.GetBytes(sRestricao + "\0");

                // <Dados TLV adicionais> max 4103 caracteres
                byte[] bParamAdic = new byte[20000];
                _DisplayMensagens(ref objOperTEF, "", "");

                // Inicialização dos campos da função ContinuaFuncaoSiTefInterativo
                _iProxComando = 0; _iContinua = 0; _iTipoCampo = 0; _sIntTamanhoMinimo = 0; _sIntTamanhoMaximo = 0; _iTamanhoBuffer = 0;
                // Shared state, reset to -1 before the collection loop as in the other PBM runs.
                _iMedicamento = -1;

                // Only FuncCard has a pre-authorization code here. Every other PBM gets a message
                // and false before anything is sent.
                switch (objOperTEF.RespAutPBM.eTipoPBM)
                {
                    case enumTpConv.FuncCard: _iFuncaoTEF = 563; break;
                    default: clsFuncoes.Informacao("Não está disponível Pre-Autorização via TEF para esta PBM"); return false;
                }

                clsFuncoes.LogSistema("Iniciando Pre-Autorizacao PBM: " + objOperTEF.RespAutPBM.eTipoPBM.ToString() +
                    "\n Cupom: " + objOperTEF.sNrCupom +
                    "\nData: " + objOperTEF.sDataVenda + "\nHora: " + objOperTEF.sHoraVenda, false, false);

                // The first return code decides whether the step loop runs.
                _intRetTEF = IniciaFuncaoSiTefInterativo(_iFuncaoTEF, bValor, bNrCupom, bDataVenda, bHoraVenda, bOperador, bRestricao);

                // Same loop as the sale confirmation: a cancel check first, then one step, then
                // _RotinaColeta.
                while (_intRetTEF == 10000)
                {
                    if (_bCancelamentoOperador)
                    {
                        // A cancel request is turned into -2 so the result goes through the cancel
                        // case below.
                        _intRetTEF = -2;
                        if (objOperTEF.cmdCancel != null) { objOperTEF.cmdCancel.Visible = false; objOperTEF.cmdCancel.Enabled = false; }
                        break;
                    }

                    if (clsFuncoes.getSO() == enumPlataformaSO.Linux)
                        Application.DoEvents();

                    _iTamanhoBuffer = 20000;
                    // The ref arguments return the next command and field type for _RotinaColeta
                    // to process.
                    _intRetTEF = ContinuaFuncaoSiTefInterativo(ref _iProxComando, ref _iTipoCampo, ref _sIntTamanhoMinimo, ref _sIntTamanhoMaximo, _bBuffer, _iTamanhoBuffer, _iContinua);

                    _RotinaColeta(ref objOperTEF);
                }
                // The codes map the same way as in the sale confirmation; only the message for
                // unlisted codes differs.
                switch (_intRetTEF)
                {
                    case 0: // Transacao Confirmada pelo Usuario
                        bRetTipo = true;
                        break;
                    case -2: // Operacao Cancelada ou Finalizada com Cancelamento
                        _FinalizaOperacaoTEF(enumCartaoStTEFFinaliza.eStTransacaoTEFCancela, objOperTEF.sNrCupom, objOperTEF.sDataVenda, objOperTEF.sHoraVenda);
                        break;
                    case -4: // Faltou Memoria durante a execucao das funcoes
                        clsFuncoes.Informacao("Falta de memória");
                        break;
                    case -5: // Falha execucao da funcao
                        break;
                    case -6:
                    case -12:
                        clsFuncoes.Informacao("Operação cancelada pelo cliente.");
                        break;
                    default:
                        clsFuncoes.Informacao("Falha ao efetuar Pre-autorizacao PBM. \n Retorno SiTEF :" + _intRetTEF);
                        break;
                }

                //Rotina para desbloquear caixa
                _bCancelamentoOperador = false;
                // Always runs after the loop, so the caixa is unlocked whatever the outcome.
                if (objOperTEF.cmdCancel != null) { objOperTEF.cmdCancel.Visible = false; objOperTEF.cmdCancel.Enabled = false; }
                _DisplayMensagens(ref objOperTEF, "", "");
                return bRetTipo;
            }
            catch (Exception ex)
            {
                // Exceptions cancel the coupon's TEF operation, unlock the caixa and return false.
                _FinalizaOperacaoTEF(enumCartaoStTEFFinaliza.eStTransacaoTEFCancela, objOperTEF.sNrCupom, objOperTEF.sDataVenda, objOperTEF.sHoraVenda);

                //Rotina para desbloquear caixa
                _bCancelamentoOperador = false;
                if (objOperTEF.cmdCancel != null) { objOperTEF.cmdCancel.Visible = false; objOperTEF.cmdCancel.Enabled = false; }
                _DisplayMensagens(ref objOperTEF, "", "");
                clsFuncoes.Informacao("Falha ao efetuar Venda PBM\n" + ex.Message);
                return false;
            }
        }

        //--------------------------------------------------------
        /// <summary>
        /// Chama via TEF a consulta cliente do F&F PBM.
        /// </summary>
        public bool ConsultaClientePBM(ref clsOperTEF objOperTEF)
        {
            // Only a final return code of 0 turns this true.
            bool bRetTipo = false;
            try
            {
                if (!_bTEFConfigurado)
                    if (!IniciaComunicacao())
                        return bRetTipo;

                _bTesteComunicacao = false;

                _bCancelamentoOperador = false;
                // Marks objOperTEF as a customer query before the steps run.
                objOperTEF.eTpOperacaoTEF = enumCartaoTpOperacaoTEF.TpOperPBMConsultaCliente;

                // The date and time are normalized and stored back on objOperTEF, as in the
                // pre-authorization.
                objOperTEF.sDataVenda = objOperTEF.sDataVenda.FormatarData("yyyyMMdd");
                objOperTEF.sHoraVenda = objOperTEF.sHoraVenda.FormatarData("HHmmss");
                byte[] bValor = Encoding.ASCII.GetBytes(objOperTEF.dblValorPgto.Formatar("N2") + "\0");
                byte[] bDataVenda = Encoding.ASCII.GetBytes(objOperTEF.sDataVenda + "\0");
                byte[] bHoraVenda = Encoding.ASCII.GetBytes(objOperTEF.sHoraVenda + "\0");
                byte[] bNrCupom = Encoding.ASCII.GetBytes(objOperTEF.sNrCupom + "\0");
                byte[] bOperador = Encoding.ASCII.GetBytes(objOperTEF.sOperador + "\0");
                string sRestricao = string.Empty;
                byte[] bRestricao = Encoding.ASCII.GetBytes(sRestricao + "\0");

                // <Dados TLV adicionais> max 4103 caracteres
                byte[] bParamAdic = new byte[20000];
                _DisplayMensagens(ref objOperTEF, "", "");

                // Inicialização dos campos da função ContinuaFuncaoSiTefInterativo
                _iProxComando = 0; _iContinua = 0; _iTipoCampo = 0; _sIntTamanhoMinimo = 0; _sIntTamanhoMaximo = 0; _iTamanhoBuffer = 0;
                // Shared state, reset to -1 before the collection loop reads or changes it.
                _iMedicamento = -1;

                // Customer query is mapped only for FuncCard; other PBMs return false with a
                // message.
                switch (objOperTEF.RespAutPBM.eTipoPBM)
                {
                    case enumTpConv.FuncCard: _iFuncaoTEF = 564; break;
                    default: clsFuncoes.Informacao("Consulta cliente não está disponível para esta PBM"); return false;
                }

                clsFuncoes.LogSistema("Iniciando Consulta cliente PBM: " + objOperTEF.RespAutPBM.eTipoPBM.ToString() +
                    "\n Cupom: " + objOperTEF.sNrCupom +
                    "\nData: " + objOperTEF.sDataVenda + "\nHora: " + objOperTEF.sHoraVenda, false, false);

                // The same start-then-continue sequence as the other PBM operations.
                _intRetTEF = IniciaFuncaoSiTefInterativo(_iFuncaoTEF, bValor, bNrCupom, bDataVenda, bHoraVenda, bOperador, bRestricao);

                // A cancel request is checked before each step; the collected data ends up on
                // objOperTEF through _RotinaColeta.
                while (_intRetTEF == 10000)
                {
                    if (_bCancelamentoOperador)
                    {
                        _intRetTEF = -2;
                        if (objOperTEF.cmdCancel != null) { objOperTEF.cmdCancel.Visible = false; objOperTEF.cmdCancel.Enabled = false; }
                        break;
                    }

                    if (clsFuncoes.getSO() == enumPlataformaSO.Linux)
                        Application.DoEvents();

                    _iTamanhoBuffer = 20000;
                    _intRetTEF = ContinuaFuncaoSiTefInterativo(ref _iProxComando, ref _iTipoCampo, ref _sIntTamanhoMinimo, ref _sIntTamanhoMaximo, _bBuffer, _iTamanhoBuffer, _iContinua);

                    _RotinaColeta(ref objOperTEF);
                }
                // On success, the caller reads the query results from objOperTEF; this method
                // returns only the bool.
                switch (_intRetTEF)
                {
                    case 0: // Transacao Confirmada pelo Usuario
                        bRetTipo = true;
                        break;
                    case -2: // Operacao Cancelada ou Finalizada com Cancelamento
                        _FinalizaOperacaoTEF(enumCartaoStTEFFinaliza.eStTransacaoTEFCancela, objOperTEF.sNrCupom, objOperTEF.sDataVenda, objOperTEF.sHoraVenda);
                        break;
                    case -4: // Faltou Memoria durante a execucao das funcoes
                        clsFuncoes.Informacao("Falta de memória");
                        break;
                    case -5: // Falha execucao da funcao
                        break;
                    case -6:
                    case -12:
                        clsFuncoes.Informacao("Operação cancelada pelo cliente.");
                        break;
                    default:
                        clsFuncoes.Informacao("Falha ao efetuar a Consulta cliente PBM. \n Retorno SiTEF :" + _intRetTEF);
                        break;
                }

                //Rotina para desbloquear caixa
                _bCancelamentoOperador = false;
                // Runs after the loop on every normal exit, hiding the cancel button and clearing
                // the messages.
                if (objOperTEF.cmdCancel != null) { objOperTEF.cmdCancel.Visible = false; objOperTEF.cmdCancel.Enabled = false; }
                _DisplayMensagens(ref objOperTEF, "", "");
                return bRetTipo;
            }
            catch (Exception ex)
            {
                // Exceptions cancel the coupon's TEF operation before the caixa is unlocked and
                // the error is shown.
                _FinalizaOperacaoTEF(enumCartaoStTEFFinaliza.eStTransacaoTEFCancela, objOperTEF.sNrCupom, objOperTEF.sDataVenda, objOperTEF.sHoraVenda);

                //Rotina para desbloquear caixa
                _bCancelamentoOperador = false;
                if (objOperTEF.cmdCancel != null) { objOperTEF.cmdCancel.Visible = false; objOperTEF.cmdCancel.Enabled = false; }
                _DisplayMensagens(ref objOperTEF, "", "");
                clsFuncoes.Informacao("Falha ao efetuar Consulta cliente PBM\n" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Cancels a PBM sale with one function code whatever the PBM type. Unlike the other PBM
        /// methods, it does not set the operation type, normalize the date and time, or reset
        /// _iMedicamento. It prints the receipts itself after a successful run.
        /// </summary>
        public bool CancelmentoVendaPbm(ref clsOperTEF objOperTEF)
        {
            // Stays false unless the card client ends with 0 and, when receipts are due, they also
            // print.
            bool bRetTipo = false;
            try
            {
                if (!_bTEFConfigurado)
                    if (!IniciaComunicacao())
                        return bRetTipo;

                _bTesteComunicacao = false;

                _bCancelamentoOperador = false;
                // The same code is used for every PBM type; there is no switch on eTipoPBM here.
                _iFuncaoTEF = 573;
                // Date and time are sent exactly as stored on objOperTEF, without reformatting.
                byte[] bValor = Encoding.ASCII.GetBytes(objOperTEF.dblValorPgto.Formatar("N2") + "\0");
                byte[] bDataVenda = Encoding.ASCII.GetBytes(objOperTEF.sDataVenda + "\0");
                byte[] bHoraVenda = Encoding.ASCII.GetBytes(objOperTEF.sHoraVenda + "\0");
                byte[] bNrCupom = Encoding.ASCII.GetBytes(objOperTEF.sNrCupom + "\0");
                byte[] bOperador = Encoding.ASCII.GetBytes(objOperTEF.sOperador + "\0");
                string sRestricao = string.Empty;
                byte[] bRestricao = Encoding.ASCII.GetBytes(sRestricao + "\0");

                // <Dados TLV adicionais> max 4103 caracteres
                byte[] bParamAdic = new byte[20000];
                _DisplayMensagens(ref objOperTEF, "", "");

                // Inicialização dos campos da função ContinuaFuncaoSiTefInterativo
                _iProxComando = 0; _iContinua = 0; _iTipoCampo = 0; _sIntTamanhoMinimo = 0; _sIntTamanhoMaximo = 0; _iTamanhoBuffer = 0;

                clsFuncoes.LogSistema("Iniciando Cancelamento PBM-TEF : " + objOperTEF.sNrCupom +
                    "\nData: " + objOperTEF.sDataVenda + "\nHora: " + objOperTEF.sHoraVenda, false, false);

                // The first return code decides whether the step loop runs.
                _intRetTEF = IniciaFuncaoSiTefInterativo(_iFuncaoTEF, bValor, bNrCupom, bDataVenda, bHoraVenda, bOperador, bRestricao);

                // Same cancel check and step loop as the other PBM operations.
                while (_intRetTEF == 10000)
                {
                    if (_bCancelamentoOperador)
                    {
                        _intRetTEF = -2;
                        if (objOperTEF.cmdCancel != null) { objOperTEF.cmdCancel.Visible = false; objOperTEF.cmdCancel.Enabled = false; }
                        break;
                    }

                    if (clsFuncoes.getSO() == enumPlataformaSO.Linux)
                        Application.DoEvents();

                    _iTamanhoBuffer = 20000;
                    _intRetTEF = ContinuaFuncaoSiTefInterativo(ref _iProxComando, ref _iTipoCampo, ref _sIntTamanhoMinimo, ref _sIntTamanhoMaximo, _bBuffer, _iTamanhoBuffer, _iContinua);

                    _RotinaColeta(ref objOperTEF);
                }
                // Same mapping of codes as elsewhere; the default message for unlisted codes
                // refers to a payment failure.
                switch (_intRetTEF)
                {
                    case 0: // Transacao Confirmada pelo Usuario
                        bRetTipo = true;
                        break;
                    case -2: // Operacao Cancelada ou Finalizada com Cancelamento
                        _FinalizaOperacaoTEF(enumCartaoStTEFFinaliza.eStTransacaoTEFCancela, objOperTEF.sNrCupom, objOperTEF.sDataVenda, objOperTEF.sHoraVenda);
                        break;
                    case -4: // Faltou Memoria durante a execucao das funcoes
                        clsFuncoes.Informacao("Falta de memória");
                        break;
                    case -5: // Falha execucao da funcao
                        break;
                    case -6:
                    case -12:
                        clsFuncoes.Informacao("Operação cancelada pelo cliente.");
                        break;
                    default:
                        clsFuncoes.Informacao("Falha ao efetuar pagamento. \n Retorno SiTEF :" + _intRetTEF);
                        break;
                }

                //Rotina para desbloquear caixa
                _bCancelamentoOperador = false;
                // The caixa is unlocked before the receipts are printed, so a print failure below
                // leaves the UI already released.
                if (objOperTEF.cmdCancel != null) { objOperTEF.cmdCancel.Visible = false; objOperTEF.cmdCancel.Enabled = false; }
                _DisplayMensagens(ref objOperTEF, "", "");

                // Receipts are printed only after a return code of 0 and while the shared test
                // flag is still false.
                if (bRetTipo)
                {
                    if (!_bTesteComunicacao)
                    {
                        // The customer and store receipt texts are joined with two blank lines and
                        // added under the "-tef.txt" suffix before printing.
                        clsComprovantes.AdicionaComprovante(objOperTEF.RespPgto.sComprovanteCliente + "\n\n" + objOperTEF.RespPgto.sComprovanteLoja, "-tef.txt", false, false, false, true);
                        // A print failure returns false even though the card client confirmed the
                        // cancellation.
                        if (!clsComprovantes.ImprimeComprovantes("-tef.txt", false, null))
                            return false;
                    }
                }

                return bRetTipo;
            }
            catch (Exception ex)
            {
                //Rotina para desbloquear caixa
                _bCancelamentoOperador = false;
                // Unlike the other PBM methods, the catch block here does not call
                // _FinalizaOperacaoTEF; it only unlocks the caixa and reports the error.
                if (objOperTEF.cmdCancel != null) { objOperTEF.cmdCancel.Visible = false; objOperTEF.cmdCancel.Enabled = false; }
                _DisplayMensagens(ref objOperTEF, "", "");
                clsFuncoes.Informacao("Falha ao efetuar operações pagamento TEF \n" + ex.Message);
                return false;
            }
        }


        //--------------------------------------------------------
        public bool VerificaPinpadConectado(bool apresentaMsgPinPad = true)
        {
            // The result comes from _PinPadConectado called with true.
            return _PinPadConectado(true);
        }
        /// <summary>
        /// Gets or sets the _LabelMsg field held by this partial class.
        /// </summary>
        public Label LabelMsg
        {
            get { return _LabelMsg; }
            set { _LabelMsg = value; }
        }


        //--------------------------------------------------------
        public bool IniciaFuncoesGerencias(ref clsOperTEF objOperTEF, bool ehOBJTEF2 = false)
        {
            // The result is whatever _FuncoesGerenciais returns for objOperTEF.
            return _FuncoesGerenciais(ref objOperTEF);
        }
        //--------------------------------------------------------
        public bool IniciaFuncaoGerencialEscolhida(ref clsOperTEF objOperTEF)
        {
            // With SiTef this always shows a message and returns false, so a caller cannot run a
            // chosen management function through this class.
            clsFuncoes.Informacao("Função não disponível para SITEF.");
            return false;
        }
    }
}
