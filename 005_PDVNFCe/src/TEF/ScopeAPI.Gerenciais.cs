/*
 * Runs Scope TEF operations outside the normal card sale: management functions chosen by the
 * operator, phone recharge, and PBM medicine consultation and purchase. Each entry point follows
 * the same order. It makes sure communication is initialised (_bTEFConfigurado) and a Scope
 * session is open (_bSessaoTEFAberta), starts one Scope call, and handles that call's immediate
 * return code. It then polls ScopeStatus in a loop, handing each prompt to _RotinaColeta until a
 * final status is reached. The methods share class state: _intRetTEF, _intStatusInteracaoTEF,
 * _intStatusIntTEFAnt, the collection flags and the session flags. Two helpers read one
 * transaction field and cut it at the '|' terminator.
 */
using System;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using Tulpep.NotificationWindow;
using System.Text;
using Npgsql;
using PDVNFCe.RecargaCel;
using System.Drawing.Printing;
using static PDVNFCe.TEF.ScopeAPI;

namespace PDVNFCe.TEF
{
    public partial class ScopeAPI : iTEF, IDisposable, RecargaCel.iRecargaCelular
    {
        /// <summary>
        /// Maps the operator's chosen operation to a Scope menu service and runs it through to a
        /// final status. Returns true only when the polling loop sees status 0 or a print status
        /// while _RotinaColeta keeps succeeding. Any exception is turned into a false return after
        /// the cancel button is hidden.
        /// </summary>
        public bool IniciaFuncaoGerencialEscolhida(ref clsOperTEF objOperTEF)
        {

            // Stays false unless the success branch inside the polling loop sets it.
            bool retornoFuncao = false;
            try
            {
                string strValor = string.Empty;
                string strCupomFiscal = string.Empty;
                string strRetorno = string.Empty;
                bool bPermaneceFuncaoGerencial = false;

                // Only these seven operation types are accepted. Both debit and credit
                // cancellation map to the same ScopeMNU_CANCEL service. Any other type returns
                // false before communication or a session is touched.
                switch (objOperTEF.eTpOperacaoTEF)
                {
                    case enumCartaoTpOperacaoTEF.TpOperPgtoChq:
                        _eScopeMenuServico = enumScopeMenuServicos.ScopeMNU_CONSCHEQ; // Pagamento Cheque
                        break;
                    case enumCartaoTpOperacaoTEF.TpOperGerenciaisCancPgtoDebito:
                    case enumCartaoTpOperacaoTEF.TpOperGerenciaisCancPgtoCredito:
                        _eScopeMenuServico = enumScopeMenuServicos.ScopeMNU_CANCEL; // Cancelamento
                        break;
                    case enumCartaoTpOperacaoTEF.TpOperGerenciaisConsCDC:
                        _eScopeMenuServico = enumScopeMenuServicos.ScopeMNU_CONSCDC; // Consulta CDC
                        break;
                    case enumCartaoTpOperacaoTEF.TpOperGerenciaisCompraCDC:
                        _eScopeMenuServico = enumScopeMenuServicos.ScopeMNU_COMPCDC; // Compra CDC
                        break;
                    case enumCartaoTpOperacaoTEF.TpOperGerenciaisReimpressao:
                        _eScopeMenuServico = enumScopeMenuServicos.ScopeMNU_REIMPCOMPON; // Reimpressão
                        break;
                    case enumCartaoTpOperacaoTEF.TpOperGerenciaisResumoVendas:
                        _eScopeMenuServico = enumScopeMenuServicos.ScopeMNU_RESUMOPER;
                        break;
                    case enumCartaoTpOperacaoTEF.TpOperGerenciaisPreAutorizacaoCredito:
                        _eScopeMenuServico = enumScopeMenuServicos.ScopeMNU_PREAUTCRED;
                        break;
                    default:
                        clsFuncoes.Informacao("Operação não disponível para as funções gerenciais TEF.");
                        return false;
                }


                // True for CANCEL, CONSCHEQ, CONSCDC, COMPCDC and PREAUTCRED, so only those
                // services need an amount. REIMPCOMPON and RESUMOPER skip the amount check. For
                // example, a reprint with dblValorPgto 0 goes straight on to communication.
                if (!(_eScopeMenuServico != enumScopeMenuServicos.ScopeMNU_CANCEL &&
                    _eScopeMenuServico != enumScopeMenuServicos.ScopeMNU_CONSCHEQ &&  // Pagamento Cheque
                    _eScopeMenuServico != enumScopeMenuServicos.ScopeMNU_CONSCDC &&
                    _eScopeMenuServico != enumScopeMenuServicos.ScopeMNU_COMPCDC) ||
                    _eScopeMenuServico == enumScopeMenuServicos.ScopeMNU_PREAUTCRED)
                {
                    // The amount is asked for only when the caller did not supply one. A zero
                    // after asking means the operator gave no valid value, so the operation stops.
                    if (objOperTEF.dblValorPgto == 0)
                        _ColetaValorGerencial(ref objOperTEF);
                    if (objOperTEF.dblValorPgto == 0)
                    {
                        clsFuncoes.Informacao("Valor inválido!");
                        return false;
                    }
                }

                // The first use initialises communication. Later uses only verify that the pinpad
                // is connected, passing true to VerificaPinpadConectado.
                if (!_bTEFConfigurado)
                {
                    // Inicializa a comunicação com TEF.
                    if (!_InicializaComunicacao())
                    {
                        return false;
                    }
                }
                else
                {
                    if (!VerificaPinpadConectado(true))
                    { return false; }
                }



                // The session flag stays set across calls, so a session opened here is reused by
                // the next management function, recharge or PBM call instead of being opened
                // again.
                if (!_bSessaoTEFAberta)
                {
                    // Abre sessão TEF.
                    _intRetTEF = ScopeAbreSessaoTEF();
                    // A return of 0 from ScopeAbreSessaoTEF means the session is open. Any other
                    // code stops the function without touching the flag.
                    if (_intRetTEF == 0)
                    {
                        _bSessaoTEFAberta = true;
                    }
                    else
                    {
                        clsFuncoes.Critica("Não foi possível sessão Scope TEF para iniciar as funções gerenciais");
                        return false;
                    }
                }


                // The amount is sent in cents as text. For example, 12.5 becomes "1250". The
                // receipt number passed to Scope is always empty here.
                strValor = (objOperTEF.dblValorPgto * 100).ToString();
                strCupomFiscal = string.Empty;
                // The second switch dispatches on the service chosen above. Each branch stores the
                // start code in _intRetTEF and logs which call was made. Reprint and sales summary
                // take no amount.
                switch (_eScopeMenuServico)
                {
                    case enumScopeMenuServicos.ScopeMNU_CANCEL:
                        _intRetTEF = ScopeCancelamento(strValor, strCupomFiscal);
                        clsFuncoes.LogSistema("Scope - Cancelamento transacao", false, false);
                        break;
                    case enumScopeMenuServicos.ScopeMNU_CONSCHEQ:
                        _intRetTEF = ScopeConsultaCheque(strValor);
                        clsFuncoes.LogSistema("Scope - Consulta de cheque", false, false);
                        break;
                    case enumScopeMenuServicos.ScopeMNU_COMPCDC:
                        _intRetTEF = ScopeCompraCDC(strValor);
                        clsFuncoes.LogSistema("Scope - Compra CDC", false, false);
                        break;
                    case enumScopeMenuServicos.ScopeMNU_GARANTCHEQ:
                        _intRetTEF = ScopeGarantiaDescontoCheque(strValor);
                        clsFuncoes.LogSistema("Scope - Garantia de cheque", false, false);
                        break;
                    case enumScopeMenuServicos.ScopeMNU_REIMPCOMPON:
                        _intRetTEF = ScopeReimpressaoComprovante();
                        clsFuncoes.LogSistema("Scope - Reimpressao", false, false);
                        break;
                    case enumScopeMenuServicos.ScopeMNU_CONSCDC:
                        _intRetTEF = ScopeConsultaCDC(strValor, strCupomFiscal);
                        clsFuncoes.LogSistema("Scope - Consulta CDC", false, false);
                        break;
                    case enumScopeMenuServicos.ScopeMNU_RESUMOPER:
                        _intRetTEF = ScopeResumoVendas();
                        clsFuncoes.LogSistema("Scope - Resumo de vendas", false, false);
                        break;
                    case enumScopeMenuServicos.ScopeMNU_PREAUTCRED:
                        _intRetTEF = ScopePreAutorizacaoCredito(strValor, strCupomFiscal);
                        clsFuncoes.LogSistema("Scope - Pre-autorizacao de credito", false, false);
                        break;
                    default:
                        clsFuncoes.Informacao("Operação não disponível para funções gerenciais TEF.");
                        return false;
                }

                // A nonzero code other than OP_SERVEROFF means the call was refused. Its
                // description from _getDsErroScope is logged and shown, and nothing is polled.
                if ((_intRetTEF != 0) && (_intRetTEF != OP_SERVEROFF))
                {
                    strRetorno = ": Erro -" + _getDsErroScope(_intRetTEF);
                    clsFuncoes.LogSistema(strRetorno, false, false);
                    clsFuncoes.Critica("Não foi possível iniciar a transação.\n" + strRetorno);
                    return false;
                }
                else if ((_intRetTEF == OP_SERVEROFF))
                {
                    strRetorno = "Servidor Scope off-line.Tente novamente...";
                    clsFuncoes.LogSistema(strRetorno,false, false);
                    if (_LabelMsg != null)
                    {
                        _LabelMsg.Text = strRetorno;
                    }
                    _bTEFConfigurado = false;

                    // Fecha sessão TEF.
                    if (_bSessaoTEFAberta)
                    {
                        // Closes the session with action 0. The open flag is cleared only if the
                        // close returns 0, so a failed close leaves the session marked open for
                        // reuse.
                        _byteAcao = 0;
                        _intRetTEF = ScopeFechaSessaoTEF(_byteAcao, ref _byteDesfezTEFTransacao);
                        if (_intRetTEF == 0)
                        {
                            _bSessaoTEFAberta = false;
                        }
                    }
                    return false;
                }

                // Stamps the operation with the cash movement date, the current time as HH:mm:ss
                // and the sale code as six digits. This happens only after Scope has accepted the
                // start.
                objOperTEF.sDataVenda = MovimentoCaixa.sDtMovimento;
                objOperTEF.sHoraVenda = clsFuncoes.GetHora().FormatarData("HH:mm:ss");
                objOperTEF.sNrCupom = Venda.lngCdVd.Formatar("000000").ToString();

                // Set before the loop. Only the terminal branches below clear it.
                bPermaneceFuncaoGerencial = true;
                _ScopeAguardaOperacao(ref objOperTEF, true);
                do
                {
                    // The collection flags and size limits are reset on every pass, so a prompt
                    // from an earlier status is not acted on again unless the current status asks
                    // for it.
                    _sIntTamanhoMinimo = 0;
                    _sIntTamanhoMaximo = 0;
                    _bColetaDigitacao = false;
                    _bColetaNrParcela = false;
                    _bColetaSenha = false;
                    _bColetaIndiceOpcao = false;
                    _bColetaValor = false;

                    _intStatusInteracaoTEF = ScopeStatus();

                    // The status is logged only when it changes, which keeps repeated polls of the
                    // same status out of the log.
                    if (_intStatusInteracaoTEF != _intStatusIntTEFAnt)
                        clsFuncoes.LogSistema("Scope Status : " + _intStatusInteracaoTEF.ToString(), false, false);

                    _intStatusIntTEFAnt = _intStatusInteracaoTEF;

                    _ScopeAguardaOperacao(ref objOperTEF);
                    // A false return from _RotinaColeta ends the loop as a failure through the
                    // else branch, even if a status looked successful.
                    if (_RotinaColeta(ref objOperTEF))
                    {
                        // A status outside the CT_ESTADO_INICIAL to CT_INFO_AGUARDA_OPERADOR
                        // range, or a pending print, counts as a result. Statuses inside the range
                        // mean Scope is still interacting, so the loop polls again.
                        if (!(_intStatusInteracaoTEF >= CT_ESTADO_INICIAL && _intStatusInteracaoTEF <= CT_INFO_AGUARDA_OPERADOR)
                           || _ScopeStatusImpressao())
                        {
                            // Status 0 or a print status is success. It sets the return value and
                            // leaves the loop.
                            if (_intStatusInteracaoTEF == 0 || _ScopeStatusImpressao())
                            {
                                _DisplayMensagens(ref objOperTEF, "Transação OK...", "Transação OK...");
                                retornoFuncao = true;
                                bPermaneceFuncaoGerencial = false;
                            }
                            else if (_intStatusInteracaoTEF == CT_TRN_CANCELADA)
                            {
                                _DisplayMensagens(ref objOperTEF, "Operação cancelada", "Operação cancelada");
                            }
                            else
                            {
                                // ST_PROGRESS keeps polling. Any other unrecognised status ends
                                // the loop with false and shows its numeric code to the operator.
                                if (!(_intStatusInteracaoTEF == ST_PROGRESS))
                                {
                                    bPermaneceFuncaoGerencial = false;
                                    _DisplayMensagens(ref objOperTEF, "Transação encerrada com retorno. " + _intStatusInteracaoTEF.ToString(), "Transação não concluída.");
                                }
                            }
                        }
                    }
                    else
                    {
                        // Waits half a second before clearing the messages, so the last prompt
                        // stays visible briefly.
                        clsFuncoes.Pausa(0.5, true);
                        _DisplayMensagens(ref objOperTEF, "", "");
                        bPermaneceFuncaoGerencial = false;
                        retornoFuncao = false;
                    }
                } while (bPermaneceFuncaoGerencial);
                

                return retornoFuncao;
            }
            catch (Exception ae)
            {
                // The exception path resets operator cancellation and hides and disables the
                // cancel button if one was given. The next operation then starts with a clean
                // screen state.
                _bCancelamentoOperador = false;
                if (objOperTEF.cmdCancel != null)
                {
                    objOperTEF.cmdCancel.Visible = false;
                    objOperTEF.cmdCancel.Enabled = false;
                }
                _DisplayMensagens(ref objOperTEF, "", "");
                clsFuncoes.Informacao("Falha ao efetuar funções gerenciais \n" + ae.Message);
                return false;
            }
        }

        /// <summary>
        /// Runs a phone recharge through ScopeRecargaCelular. It has the same session handling as
        /// the management functions, but it normalises the receipt fields first and captures the
        /// transaction data on success. When TEF is already configured it does not check the
        /// pinpad.
        /// </summary>
        private bool _RecargaCelular(ref clsOperTEF objOperTEF)
        {

            bool retornoFuncao = false;
            try
            {
                string strValor = string.Empty;
                string strCupomFiscal = string.Empty;
                string strRetorno = string.Empty;
                bool bPermaneceFuncaoGerencial = false;

                // Configura os dados da operação TEF
                objOperTEF.eTpOperacaoTEF = enumCartaoTpOperacaoTEF.TpOperRecargaCel;
                // The receipt number is padded to six characters with '0', and the date and time
                // are reformatted to compact yyyyMMdd and HHmmss.
                objOperTEF.sNrCupom = objOperTEF.sNrCupom.FormatarTexto(6, '0');
                objOperTEF.sDataVenda = objOperTEF.sDataVenda.FormatarData("yyyyMMdd");
                objOperTEF.sHoraVenda = objOperTEF.sHoraVenda.FormatarData("HHmmss");

                // Only the first use initialises communication. There is no pinpad check in the
                // else case here.
                if (!_bTEFConfigurado)
                {
                    // Inicializa a comunicação com TEF.
                    if (!_InicializaComunicacao())
                    {
                        return false;
                    }
                }


                if (!_bSessaoTEFAberta)
                {
                    // Abre sessão TEF.
                    _intRetTEF = ScopeAbreSessaoTEF();
                    if (_intRetTEF == 0)
                    {
                        _bSessaoTEFAberta = true;
                    }
                    else
                    {
                        clsFuncoes.Critica("Não foi possível sessão Scope TEF para iniciar as funções gerenciais");
                        return false;
                    }
                }


                // strValor and strCupomFiscal are prepared, but ScopeRecargaCelular takes no
                // arguments.
                strValor = (objOperTEF.dblValorPgto * 100).ToString();
                strCupomFiscal = string.Empty;
                _intRetTEF = ScopeRecargaCelular();
                // Same start-code handling as the management functions: a refusal is logged and
                // shown, and an offline server clears _bTEFConfigurado and tries to close the
                // session.
                if ((_intRetTEF != 0) && (_intRetTEF != OP_SERVEROFF))
                {
                    strRetorno = ": Erro -" + _getDsErroScope(_intRetTEF);
                    clsFuncoes.LogSistema(strRetorno,  false, false);
                    clsFuncoes.Critica("Não foi possível iniciar a transação.\n" + strRetorno);
                    return false;
                }
                else if ((_intRetTEF == OP_SERVEROFF))
                {
                    strRetorno = "Servidor Scope off-line.Tente novamente...";
                    clsFuncoes.LogSistema(strRetorno,  false, false);
                    if (_LabelMsg != null)
                    {
                        _LabelMsg.Text = strRetorno;
                    }
                    _bTEFConfigurado = false;

                    // Fecha sessão TEF.
                    if (_bSessaoTEFAberta)
                    {
                        // The session is marked closed only when ScopeFechaSessaoTEF returns 0.
                        _byteAcao = 0;
                        _intRetTEF = ScopeFechaSessaoTEF(_byteAcao, ref _byteDesfezTEFTransacao);
                        if (_intRetTEF == 0)
                        {
                            _bSessaoTEFAberta = false;
                        }
                    }
                    return false;
                }

                bPermaneceFuncaoGerencial = true;
                // _ScopeAguardaOperacao is called once with true before polling. Unlike the other
                // loops, it is not called again on each pass.
                _ScopeAguardaOperacao(ref objOperTEF, true);
                do
                {
                    _sIntTamanhoMinimo = 0;
                    _sIntTamanhoMaximo = 0;
                    _bColetaDigitacao = false;
                    _bColetaNrParcela = false;
                    _bColetaSenha = false;
                    _bColetaIndiceOpcao = false;
                    _bColetaValor = false;

                    // Waits one second before each ScopeStatus poll, so the recharge loop checks
                    // status at most about once per second.
                    clsFuncoes.Pausa(1, true);
                    _intStatusInteracaoTEF = ScopeStatus();
                    if (_intStatusInteracaoTEF != _intStatusIntTEFAnt)
                    {
                        // The log text names the recharge, so its status changes can be told apart
                        // from other operations in the log.
                        clsFuncoes.LogSistema("Scope Status recarga celular: " + _intStatusInteracaoTEF.ToString(), false, false);
                    }
                    _intStatusIntTEFAnt = _intStatusInteracaoTEF;

                    if (_RotinaColeta(ref objOperTEF))
                    {
                        if (!(_intStatusInteracaoTEF >= CT_ESTADO_INICIAL && _intStatusInteracaoTEF <= CT_INFO_AGUARDA_OPERADOR)
                        || _ScopeStatusImpressao())
                        {
                            // Success here also needs _CapturaDadosTransacao to read the
                            // in-progress transaction handle into objOperTEF. If the capture
                            // fails, the loop still ends, but the return stays false.
                            if (_intStatusInteracaoTEF == 0 || _ScopeStatusImpressao())
                            {
                                if (_CapturaDadosTransacao(ref objOperTEF, enumTipoHandleTRN.HDL_TRANSACAO_EM_ANDAMENTO))
                                {
                                    _DisplayMensagens(ref objOperTEF, "Transação OK...", "Transação OK...");
                                    retornoFuncao = true;
                                }else
                                {
                                    _DisplayMensagens(ref objOperTEF, "Falha ao capturar os dados da transação", " ");
                                }
                                
                                bPermaneceFuncaoGerencial = false;
                            }
                            else if (_intStatusInteracaoTEF == CT_TRN_CANCELADA)
                            {
                                _DisplayMensagens(ref objOperTEF, "Operação cancelada", "Operação cancelada");
                            }
                            else
                            {
                                // Any final status other than ST_PROGRESS ends the recharge with
                                // false.
                                if (!(_intStatusInteracaoTEF == ST_PROGRESS))
                                {
                                    bPermaneceFuncaoGerencial = false;
                                    _DisplayMensagens(ref objOperTEF, "Transação encerrada com retorno. " + _intStatusInteracaoTEF.ToString(), "Transação não concluída.");
                                }
                            }
                        }
                    }
                    else
                    {
                        // A failed collection ends the recharge with false after a half-second
                        // pause and cleared messages.
                        clsFuncoes.Pausa(0.5, true);
                        _DisplayMensagens(ref objOperTEF, "", "");
                        bPermaneceFuncaoGerencial = false;
                        retornoFuncao = false;
                    }
                } while (bPermaneceFuncaoGerencial);


                return retornoFuncao;
            }
            catch (Exception ae)
            {
                // On an exception the cancel button is hidden and the recharge-specific failure
                // text is shown.
                _bCancelamentoOperador = false;
                if (objOperTEF.cmdCancel != null)
                {
                    objOperTEF.cmdCancel.Visible = false;
                    objOperTEF.cmdCancel.Enabled = false;
                }
                _DisplayMensagens(ref objOperTEF, "", "");
                clsFuncoes.Informacao("Falha ao efetuar recarga de celular \n" + ae.Message);
                return false;
            }
        }

        /// <summary>
        /// Reads one field, selected by intMascDadosTRN, from the transaction handle. Returns true
        /// when ScopeObtemCampoExt returns 0, with strRetorno set to the text before the first '|'.
        /// For example, "1234|" gives "1234", but text without any '|' gives an empty string. On a
        /// nonzero code strRetorno is left unchanged and false is returned.
        /// </summary>
        private bool _ScopeColetaCampo(int intHandle, int intMascDadosTRN, ref string strRetorno)
        {
            try
            {
                // The buffer starts with capacity 128 and is filled by the Scope call.
                StringBuilder sDados = new StringBuilder(128);
                char chNEWLINE = '|';

                // Passes (char)0 as the field separator and '|' as the line terminator that the
                // code below cuts at.
                _intRetTEF = ScopeObtemCampoExt(intHandle, intMascDadosTRN, (char)0, chNEWLINE, sDados);
                if (_intRetTEF != 0)
                {
                    return false;
                }
                strRetorno = sDados.ToString().Trim();
                // An empty or blank result is returned as empty with true, so callers must tell an
                // empty field apart from a failed read through the return value.
                if ((strRetorno.Trim().Length > 0))
                {
                    if (!(strRetorno.IndexOf(chNEWLINE) < 0))
                    {
                        strRetorno = strRetorno.Left(strRetorno.IndexOf(chNEWLINE));
                    }
                    else
                    {
                        strRetorno = string.Empty;
                    }

                }

            }
            catch (Exception ex)
            {
                // Exceptions are only logged, never shown to the operator, and false is returned.
                clsFuncoes.LogSistema("Falha ao buscar dados da transação \n" + ex.Message, false, false);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same as _ScopeColetaCampo but calls ScopeObtemCampoExt2, which takes an extra argument
        /// passed here as 0 before the mask. Truncation at '|' and the empty-result rules are
        /// identical.
        /// </summary>
        private bool _ScopeColetaCampoExt2(int intHandle, int intMascDadosTRN, ref string strRetorno)
        {
            try
            {
                StringBuilder sDados = new StringBuilder(128);
                char chNEWLINE = '|';

                // A nonzero return leaves strRetorno as the caller passed it.
                _intRetTEF = ScopeObtemCampoExt2(intHandle, 0, intMascDadosTRN, (char)0,  chNEWLINE, sDados);
                if (_intRetTEF != 0)
                {
                    return false;
                }
                strRetorno = sDados.ToString().Trim();
                // Text without a '|' terminator is discarded and returned as empty.
                if ((strRetorno.Trim().Length > 0))
                {
                    if (!(strRetorno.IndexOf(chNEWLINE) < 0))
                    {
                        strRetorno = strRetorno.Left(strRetorno.IndexOf(chNEWLINE));
                    }
                    else
                    {
                        strRetorno = string.Empty;
                    }

                }

            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Falha ao buscar dados da transação \n" + ex.Message, false, false);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Starts a PBM medicine consultation through ScopeConsultaMedicamento for the network code
        /// in RespPgto.sCodRede. It then polls like the management functions and returns true only
        /// on status 0 or a print status.
        /// </summary>
        public bool CapturaPreAutorizacaoPBM(ref clsOperTEF objOperTEF)
        {

            bool retornoFuncao = false;
            try
            {
                string strValor = string.Empty;
                string strCupomFiscal = string.Empty;
                string strRetorno = string.Empty;
                bool bPermaneceFuncaoGerencial = false;

                // Configura os dados da operação TEF
                objOperTEF.eTpOperacaoTEF = enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao;

                try
                {
                    // sCodRede must be numeric. Its integer value is cast to enumScopeOperPBM and
                    // kept in _eScopeOperPBM, which ConfirmaAutorizacaoPBM also sets before it
                    // calls Scope.
                    if (!objOperTEF.RespPgto.sCodRede.IsNumeric())
                    {
                        clsFuncoes.Informacao("Não foi informado a PBM corretamente para captura de pre-autorização");
                        return false;
                    }

                    _eScopeOperPBM = (enumScopeOperPBM)objOperTEF.RespPgto.sCodRede.ToInt32();
                }
                catch (Exception)
                {
                    clsFuncoes.Informacao("Não foi informado a PBM corretamente para captura de pre-autorização");
                    return false;
                }


                // Unlike the management functions, there is no pinpad check when TEF is already
                // configured.
                if (!_bTEFConfigurado)
                {
                    // Inicializa a comunicação com TEF.
                    if (!_InicializaComunicacao())
                    {
                        return false;
                    }
                }

                if (!_bSessaoTEFAberta)
                {
                    // Abre sessão TEF.
                    _intRetTEF = ScopeAbreSessaoTEF();
                    if (_intRetTEF == 0)
                    {
                        _bSessaoTEFAberta = true;
                    }
                    else
                    {
                        clsFuncoes.Critica("Não foi possível sessão Scope TEF para iniciar as funções gerenciais");
                        return false;
                    }
                }


                // strValor is computed in cents, but neither Scope call below receives it.
                strValor = (objOperTEF.dblValorPgto * 100).ToString();
                strCupomFiscal = string.Empty;
                _intRetTEF = ScopeConfigura(1, 1);
                // The consultation is sent with the PBM agreement type and the network chosen
                // above. Only this call's return code is checked below.
                _intRetTEF = ScopeConsultaMedicamento((int)enumScopeTpConvenio.enumScopeTpConvPBM, _eScopeOperPBM.GetHashCode().ToInt32());
                if ((_intRetTEF != 0) && (_intRetTEF != OP_SERVEROFF))
                {
                    strRetorno = ": Erro -" + _getDsErroScope(_intRetTEF);
                    clsFuncoes.LogSistema(strRetorno, false, false);
                    clsFuncoes.Critica("Não foi possível iniciar a transação.\n" + strRetorno);
                    return false;
                }
                else if ((_intRetTEF == OP_SERVEROFF))
                {
                    strRetorno = "Servidor Scope off-line.Tente novamente...";
                    clsFuncoes.LogSistema(strRetorno, false, false);
                    if (_LabelMsg != null)
                    {
                        _LabelMsg.Text = strRetorno;
                    }
                    _bTEFConfigurado = false;

                    // Fecha sessão TEF.
                    if (_bSessaoTEFAberta)
                    {
                        _byteAcao = 0;
                        _intRetTEF = ScopeFechaSessaoTEF(_byteAcao, ref _byteDesfezTEFTransacao);
                        if (_intRetTEF == 0)
                        {
                            _bSessaoTEFAberta = false;
                        }
                    }
                    return false;
                }

                bPermaneceFuncaoGerencial = true;
                // The wait routine is called with true before the loop and again without it on
                // every pass.
                _ScopeAguardaOperacao(ref objOperTEF, true);
                do
                {
                    _sIntTamanhoMinimo = 0;
                    _sIntTamanhoMaximo = 0;
                    _bColetaDigitacao = false;
                    _bColetaNrParcela = false;
                    _bColetaSenha = false;
                    _bColetaIndiceOpcao = false;
                    _bColetaValor = false;

                    _intStatusInteracaoTEF = ScopeStatus();

                    if (_intStatusInteracaoTEF != _intStatusIntTEFAnt)
                        clsFuncoes.LogSistema("Scope Status : " + _intStatusInteracaoTEF.ToString(), false, false);

                    _intStatusIntTEFAnt = _intStatusInteracaoTEF;

                    _ScopeAguardaOperacao(ref objOperTEF);
                    if (_RotinaColeta(ref objOperTEF))
                    {
                        if (!(_intStatusInteracaoTEF >= CT_ESTADO_INICIAL && _intStatusInteracaoTEF <= CT_INFO_AGUARDA_OPERADOR)
                           || _ScopeStatusImpressao())
                        {
                            // Success needs status 0 or a print status. Consultation results are
                            // not captured here.
                            if (_intStatusInteracaoTEF == 0 || _ScopeStatusImpressao())
                            {
                                _DisplayMensagens(ref objOperTEF, "Transação OK...", "Transação OK...");
                                retornoFuncao = true;
                                bPermaneceFuncaoGerencial = false;
                            }
                            else if (_intStatusInteracaoTEF == CT_TRN_CANCELADA)
                            {
                                _DisplayMensagens(ref objOperTEF, "Operação cancelada", "Operação cancelada");
                            }
                            else
                            {
                                if (!(_intStatusInteracaoTEF == ST_PROGRESS))
                                {
                                    bPermaneceFuncaoGerencial = false;
                                    _DisplayMensagens(ref objOperTEF, "Transação encerrada com retorno. " + _intStatusInteracaoTEF.ToString(), "Transação não concluída.");
                                }
                            }
                        }
                    }
                    else
                    {
                        // A failed collection ends the consultation with false.
                        clsFuncoes.Pausa(0.5, true);
                        _DisplayMensagens(ref objOperTEF, "", "");
                        bPermaneceFuncaoGerencial = false;
                        retornoFuncao = false;
                    }
                } while (bPermaneceFuncaoGerencial);


                return retornoFuncao;
            }
            catch (Exception ae)
            {
                // Any exception hides and disables the cancel button and returns false with the
                // management-function failure text.
                _bCancelamentoOperador = false;
                if (objOperTEF.cmdCancel != null)
                {
                    objOperTEF.cmdCancel.Visible = false;
                    objOperTEF.cmdCancel.Enabled = false;
                }
                _DisplayMensagens(ref objOperTEF, "", "");
                clsFuncoes.Informacao("Falha ao efetuar funções gerenciais \n" + ae.Message);
                return false;
            }
        }

        /// <summary>
        /// Sends the PBM medicine purchase through ScopeCompraMedicamento for the network in
        /// sCodRede and the formatted receipt number, then polls to a final status. Returns true
        /// only on status 0 or a print status.
        /// </summary>
        public bool ConfirmaAutorizacaoPBM(ref clsOperTEF objOperTEF, enumTpEmis tipoEmissaoDocFiscal = enumTpEmis.TpEmisNormal)
        {
            bool retornoFuncao = false;
            try
            {
                string strRetorno = string.Empty;
                bool bPermaneceFuncaoGerencial = false;

                // The receipt number is padded to six characters with '0', and the sale date and
                // time are reformatted to yyyyMMdd and HHmmss before being sent.
                objOperTEF.eTpOperacaoTEF = enumCartaoTpOperacaoTEF.TpOperPBMVenda;
                objOperTEF.sNrCupom = objOperTEF.sNrCupom.FormatarTexto(6, '0');
                objOperTEF.sDataVenda = objOperTEF.sDataVenda.FormatarData("yyyyMMdd");
                objOperTEF.sHoraVenda = objOperTEF.sHoraVenda.FormatarData("HHmmss");

                try
                {
                    // The same numeric network check as CapturaPreAutorizacaoPBM. It overwrites
                    // the shared _eScopeOperPBM.
                    if (!objOperTEF.RespPgto.sCodRede.IsNumeric())
                    {
                        clsFuncoes.Informacao("Não foi informado a PBM corretamente para captura de pre-autorização");
                        return false;
                    }

                    _eScopeOperPBM = (enumScopeOperPBM)objOperTEF.RespPgto.sCodRede.ToInt32();
                }
                catch (Exception)
                {
                    clsFuncoes.Informacao("Não foi informado a PBM corretamente para captura de pre-autorização");
                    return false;
                }

                // Communication is initialised only on first use, and the session is opened only
                // when none is open.
                if (!_bTEFConfigurado)
                {
                    // Inicializa a comunicação com TEF.
                    if (!_InicializaComunicacao())
                    {
                        return false;
                    }
                }

                if (!_bSessaoTEFAberta)
                {
                    // Abre sessão TEF.
                    _intRetTEF = ScopeAbreSessaoTEF();
                    if (_intRetTEF == 0)
                    {
                        _bSessaoTEFAberta = true;
                    }
                    else
                    {
                        clsFuncoes.Critica("Não foi possível sessão Scope TEF para iniciar as funções gerenciais");
                        return false;
                    }
                }

               

                // Logs the agreement type, network and receipt number before the purchase is sent,
                // so the log records what was requested even if the call fails.
                clsFuncoes.LogSistema("Enviando compra de medicamento...", false, false);
                clsFuncoes.LogSistema("TipoConvenio: " + enumScopeTpConvenio.enumScopeTpConvPBM.GetHashCode().ToString(), false, false);
                clsFuncoes.LogSistema("Rede: " + _eScopeOperPBM.ToString(), false, false);
                clsFuncoes.LogSistema("Numero Cupom: " + objOperTEF.sNrCupom.ToString(), false, false);

                // The purchase carries the six-character receipt number formatted above.
                _intRetTEF = ScopeCompraMedicamento((int)enumScopeTpConvenio.enumScopeTpConvPBM, _eScopeOperPBM.GetHashCode().ToInt32(), objOperTEF.sNrCupom.ToString());
                // A refusal is logged and shown. An offline server clears _bTEFConfigurado and
                // closes the session when possible.
                if ((_intRetTEF != 0) && (_intRetTEF != OP_SERVEROFF))
                {
                    strRetorno = ": Erro -" + _getDsErroScope(_intRetTEF);
                    clsFuncoes.LogSistema(strRetorno, false, false);
                    clsFuncoes.Critica("Não foi possível iniciar a transação.\n" + strRetorno);
                    return false;
                }
                else if ((_intRetTEF == OP_SERVEROFF))
                {
                    strRetorno = "Servidor Scope off-line.Tente novamente...";
                    clsFuncoes.LogSistema(strRetorno, false, false);
                    if (_LabelMsg != null)
                    {
                        _LabelMsg.Text = strRetorno;
                    }
                    _bTEFConfigurado = false;

                    // Fecha sessão TEF.
                    if (_bSessaoTEFAberta)
                    {
                        _byteAcao = 0;
                        _intRetTEF = ScopeFechaSessaoTEF(_byteAcao, ref _byteDesfezTEFTransacao);
                        if (_intRetTEF == 0)
                        {
                            _bSessaoTEFAberta = false;
                        }
                    }
                    return false;
                }

                // Same polling rules as the consultation: status 0 or print means success,
                // cancelled keeps polling, ST_PROGRESS keeps polling, and any other final status
                // ends with false.
                bPermaneceFuncaoGerencial = true;
                _ScopeAguardaOperacao(ref objOperTEF, true);
                do
                {
                    _sIntTamanhoMinimo = 0;
                    _sIntTamanhoMaximo = 0;
                    _bColetaDigitacao = false;
                    _bColetaNrParcela = false;
                    _bColetaSenha = false;
                    _bColetaIndiceOpcao = false;
                    _bColetaValor = false;

                    _intStatusInteracaoTEF = ScopeStatus();

                    if (_intStatusInteracaoTEF != _intStatusIntTEFAnt)
                        clsFuncoes.LogSistema("Scope Status : " + _intStatusInteracaoTEF.ToString(), false, false);

                    _intStatusIntTEFAnt = _intStatusInteracaoTEF;

                    _ScopeAguardaOperacao(ref objOperTEF);
                    if (_RotinaColeta(ref objOperTEF))
                    {
                        if (!(_intStatusInteracaoTEF >= CT_ESTADO_INICIAL && _intStatusInteracaoTEF <= CT_INFO_AGUARDA_OPERADOR)
                           || _ScopeStatusImpressao())
                        {
                            // No transaction data is captured on success, unlike the phone
                            // recharge.
                            if (_intStatusInteracaoTEF == 0 || _ScopeStatusImpressao())
                            {
                                _DisplayMensagens(ref objOperTEF, "Transação OK...", "Transação OK...");
                                retornoFuncao = true;
                                bPermaneceFuncaoGerencial = false;
                            }
                            else if (_intStatusInteracaoTEF == CT_TRN_CANCELADA)
                            {
                                _DisplayMensagens(ref objOperTEF, "Operação cancelada", "Operação cancelada");
                            }
                            else
                            {
                                if (!(_intStatusInteracaoTEF == ST_PROGRESS))
                                {
                                    bPermaneceFuncaoGerencial = false;
                                    _DisplayMensagens(ref objOperTEF, "Transação encerrada com retorno. " + _intStatusInteracaoTEF.ToString(), "Transação não concluída.");
                                }
                            }
                        }
                    }
                    else
                    {
                        // A false return from _RotinaColeta ends the purchase with false after a
                        // half-second pause.
                        clsFuncoes.Pausa(0.5, true);
                        _DisplayMensagens(ref objOperTEF, "", "");
                        bPermaneceFuncaoGerencial = false;
                        retornoFuncao = false;
                    }
                } while (bPermaneceFuncaoGerencial);


                return retornoFuncao;
            }
            catch (Exception ae)
            {
                // On an exception, operator cancellation is reset and the cancel button is hidden,
                // so the next operation starts with a clean screen state.
                _bCancelamentoOperador = false;
                if (objOperTEF.cmdCancel != null)
                {
                    objOperTEF.cmdCancel.Visible = false;
                    objOperTEF.cmdCancel.Enabled = false;
                }
                _DisplayMensagens(ref objOperTEF, "", "");
                clsFuncoes.Informacao("Falha ao efetuar funções gerenciais \n" + ae.Message);
                return false;
            }
        }
    }
}
