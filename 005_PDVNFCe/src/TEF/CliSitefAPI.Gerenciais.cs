/*
 * Runs three interactive CliSiTef operations through one shared flow: a management function, a
 * mobile top-up and a gift-card function chosen by the caller. Each method lazily opens
 * communication, formats the sale date, time, amount, coupon and operator into NUL-terminated
 * ASCII buffers, and starts the function with IniciaFuncaoSiTefInterativo. It then calls
 * ContinuaFuncaoSiTefInterativo repeatedly while the return code is 10000, handing each step to
 * _RotinaColeta. The methods share instance state (the command, field type, size and buffer
 * fields, _intRetTEF and _bCancelamentoOperador), so only one of them may run at a time. The final
 * code is mapped to a result or message, and the cancel button is hidden on every exit path.
 */
using System;
using System.Text;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using System.Windows.Forms;

namespace PDVNFCe.TEF
{
    public partial class CliSitefAPI : iTEF, IDisposable, PDVNFCe.RecargaCel.iRecargaCelular, PDVNFCe.GiftCard.IGiftCard
    {
        #region Impressão TEF com o CliSitef*I (Interativo)
        /// <summary>
        /// Runs TEF function code 110 and returns true only when the library ends with 0 and,
        /// outside a communication test, the receipts were printed and the transaction confirmed.
        /// objOperTEF is changed in place: its date and time are reformatted, and _RotinaColeta may
        /// fill RespPgto.
        /// </summary>
        private bool _FuncoesGerenciais(ref clsOperTEF objOperTEF)
        {
            bool bRetorno = false;

            try
            {
                // Communication is opened only when the TEF is not yet configured. If it cannot be
                // opened, the method returns false before touching any state or the screen.
                if (!_bTEFConfigurado)
                {
                    if (!this.IniciaComunicacao())
                    {
                        return bRetorno;
                    }
                }
                // Cleared here so the receipt branch further down runs unless something during the
                // exchange sets the flag again.
                this._bTesteComunicacao = false;

                //Efetua a configuração Inicial para Pagamento
                _bCancelamentoOperador = false;

                // The reformatted values are written back to objOperTEF, because the same fields
                // are reused later when the transaction is cancelled or confirmed.
                objOperTEF.sDataVenda = objOperTEF.sDataVenda.FormatarData("yyyyMMdd");
                objOperTEF.sHoraVenda = objOperTEF.sHoraVenda.FormatarData("HHmmss");

                byte[] _Valor = System.Text.Encoding.ASCII.GetBytes((objOperTEF.dblValorPgto).Formatar("N2") + "\0"); //Por padrão o PDV deve enviar o valor a ser pago junto com dois caracteres 0 que serão os centavos.
                // Every argument ends with a NUL byte, since the library reads these buffers as C
                // strings. A coupon of "123" becomes the four bytes '1','2','3',0.
                byte[] _Data = System.Text.Encoding.ASCII.GetBytes(objOperTEF.sDataVenda + "\0");
                byte[] _Hora = System.Text.Encoding.ASCII.GetBytes(objOperTEF.sHoraVenda + "\0");
                byte[] _Cupom = System.Text.Encoding.ASCII.GetBytes(objOperTEF.sNrCupom + "\0");
                byte[] _sOperador = System.Text.Encoding.ASCII.GetBytes(objOperTEF.sOperador + "\0");

                // Clears the message area before the exchange writes its own prompts to it.
                this._DisplayMensagens(ref objOperTEF, "", "");

                // These are instance fields that the loop passes by ref, so values left over from
                // an earlier operation would otherwise carry into this call.
                _iProxComando = 0;
                _iContinua = 0;
                _iTipoCampo = 0;
                _sIntTamanhoMinimo = 0;
                _sIntTamanhoMaximo = 0;
                _iTamanhoBuffer = 0;

                //Inicialização da Forma de Pagamento
                _iFuncaoTEF = 110;

                clsFuncoes.LogSistema("Iniciando Funcoes Gerenciais do TEF : " +
                         objOperTEF.sNrCupom + "\n" +
                         "Data: " + objOperTEF.sDataVenda + "\n" +
                         "Hora: " + objOperTEF.sHoraVenda
                         , false, false);

                //Iniciando Funcao TEF
                string sParamAdicionais = string.Empty;
                byte[] bParamAdic = Encoding.ASCII.GetBytes(sParamAdicionais + "\0");

                // The start code decides whether the loop runs at all. Any value other than 10000
                // goes straight to the result switch.
                this._intRetTEF = IniciaFuncaoSiTefInterativo(_iFuncaoTEF, _Valor, _Cupom, _Data, _Hora, _sOperador, bParamAdic);

                // 10000 means the library wants another step. Each pass fetches the next command
                // into _bBuffer, and _RotinaColeta then acts on it.
                while (_intRetTEF == 10000)
                {
                    // In this method the cancel flag is checked only at the start of a pass, so a
                    // cancel raised during _RotinaColeta takes effect on the next pass. Forcing -2
                    // sends control to the cancel branch of the switch.
                    if (_bCancelamentoOperador == true)
                    {
                        _intRetTEF = -2;
                        //Desabilita o Botão 
                        if (objOperTEF.cmdCancel != null)
                        {
                            objOperTEF.cmdCancel.Visible = false;
                            objOperTEF.cmdCancel.Enabled = false;
                        }
                        break;
                    }

                    if (clsFuncoes.getSO() == enumPlataformaSO.Linux)
                    {
                        //No Linux , temos que Processar as mensagens pendentes na Thread
                        Application.DoEvents();
                    }

                    // The buffer size is set again on every pass because it is passed by value as
                    // the capacity of _bBuffer.
                    _iTamanhoBuffer = 20000;
                    _intRetTEF = ContinuaFuncaoSiTefInterativo(ref _iProxComando, ref _iTipoCampo, ref _sIntTamanhoMinimo, ref _sIntTamanhoMaximo, _bBuffer, _iTamanhoBuffer, _iContinua);
                    // _RotinaColeta reads the command and field fields that
                    // ContinuaFuncaoSiTefInterativo just filled, so it must run right after that
                    // call.
                    this._RotinaColeta(ref objOperTEF);
                }

                // Only 0 counts as success. -2, whether sent by the library or forced by an
                // operator cancel, finalizes the transaction as cancelled. -5 ends silently, and
                // every other code shows a message.
                switch (_intRetTEF)
                {
                    case 0:
                        //SE TIVER TEF PENDENTE NÃO TEM COMO CANCELAR (DESFAZER) DEPOIS!!!
                        bRetorno = true;

                        break;
                    case -2:
                        // The cancellation passes the coupon number with the reformatted date and
                        // time. Its own return value is not checked.
                        _FinalizaOperacaoTEF(enumCartaoStTEFFinaliza.eStTransacaoTEFCancela, objOperTEF.sNrCupom, objOperTEF.sDataVenda, objOperTEF.sHoraVenda);
                        break;
                    case -4:
                        PDVNFCe.Basicos.clsFuncoes.Informacao("Falta de memória");
                        break;
                    case -5:
                        // Nothing is shown for -5, and bRetorno stays false.
                        break;
                    case -6:
                    case -12:
                        PDVNFCe.Basicos.clsFuncoes.Informacao("Operação cancelada pelo cliente.");
                        break;
                    default:
                        PDVNFCe.Basicos.clsFuncoes.Informacao("Falha ao efetuar pagamento. \n Retorno SiTEF :" + _intRetTEF.ToString());
                        break;
                }
                // The flag is reset so a cancel from this operation cannot stop the next one at
                // its first loop check.
                this._bCancelamentoOperador = false;

                //Desabilita o Botão 
                if (objOperTEF.cmdCancel != null)
                {
                    objOperTEF.cmdCancel.Visible = false;
                    objOperTEF.cmdCancel.Enabled = false;
                }

                // Clears whatever prompt the exchange left on screen before the receipts are
                // printed or a result is returned.
                this._DisplayMensagens(ref objOperTEF, "", "");

                // Receipts are handled only on success. Customer and store copies are joined with
                // a blank line and queued under the "-tef.txt" suffix.
                if (bRetorno)
                {
                    //***Caso seja somente testar o TEF não emite comprovante*******
                    if (!this._bTesteComunicacao)
                    {
                        //***Adiciona os comprovantes em uma variavel*****
                        clsComprovantes.AdicionaComprovante(objOperTEF.RespPgto.sComprovanteCliente + "\n\n" + objOperTEF.RespPgto.sComprovanteLoja, "-tef.txt", false, false, false, true); //Adicionando log txt TEF
                                                                                                                                                                                //***Imprime Comprovantes*****************************
                        _LabelMsg.Text = "Emitindo Comprovantes...";
                        // Refresh and Update force the label to repaint at once, because printing
                        // runs on the same thread before control returns to the message loop.
                        _LabelMsg.Refresh();
                        _LabelMsg.Update();

                        clsFuncoes.LogSistema("Emitindo Comprovantes Funções Gerenciais Sitef...", false, false);

                        // Confirmation is sent only after printing succeeds. If printing fails,
                        // the method returns false without confirming and without deleting the
                        // receipt file.
                        if (clsComprovantes.ImprimeComprovantes("-tef.txt", false))
                        {
                            //***Confirma a Transação********************************      
                            if (!_FinalizaOperacaoTEF(enumCartaoStTEFFinaliza.eStTransacaoTEFConfirma, String.Empty, objOperTEF.sDataVenda, objOperTEF.sHoraVenda))
                            {
                                // If confirmation fails, the queued receipt file is deleted and
                                // the result is false, even though the receipts were already
                                // printed. Note that confirmation passes an empty coupon, unlike
                                // the cancellation call.
                                clsFuncoes.LogSistema("Confirmação da Transação não efetuada.", false, false); // Log de Erro

                                //***Apaga arquivo de comprovantes*****************
                                clsComprovantes.ApagaComprovante("-tef.txt");
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

                // Reached on any non-zero code with false, or on success with true, either after
                // confirmation or when the receipt branch was skipped.
                return bRetorno;
            }
            catch (Exception ex)
            {
                // On an exception, the screen and the cancel flag are restored just as on the
                // normal path, but no finalization is sent to the library. The caller gets false
                // after the message is shown.
                this._bCancelamentoOperador = false;

                //Desabilita o Botão 
                if (objOperTEF.cmdCancel != null)
                {
                    objOperTEF.cmdCancel.Visible = false;
                    objOperTEF.cmdCancel.Enabled = false;
                }
                this._DisplayMensagens(ref objOperTEF, "", "");
                PDVNFCe.Basicos.clsFuncoes.Informacao("Falha ao efetuar operações gerenciais \n" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Runs TEF function code 301 through the same start and continue loop as
        /// _FuncoesGerenciais. On success it returns true without printing receipts or sending a
        /// confirmation, so any later finalization is left to its caller.
        /// </summary>
        private bool _RecargaCelular(ref clsOperTEF objOperTEF)
        {
            bool bRetorno = false;

            try
            {
                if (!_bTEFConfigurado)
                {
                    if (!this.IniciaComunicacao())
                    {
                        return bRetorno;
                    }
                }
                this._bTesteComunicacao = false;

                //Efetua a configuração Inicial para Pagamento
                _bCancelamentoOperador = false;

                objOperTEF.sDataVenda = objOperTEF.sDataVenda.FormatarData("yyyyMMdd");
                objOperTEF.sHoraVenda = objOperTEF.sHoraVenda.FormatarData("HHmmss");

                byte[] _Valor = System.Text.Encoding.ASCII.GetBytes((objOperTEF.dblValorPgto).Formatar("N2") + "\0"); //Por padrão o PDV deve enviar o valor a ser pago junto com dois caracteres 0 que serão os centavos.
                byte[] _Data = System.Text.Encoding.ASCII.GetBytes(objOperTEF.sDataVenda + "\0");
                byte[] _Hora = System.Text.Encoding.ASCII.GetBytes(objOperTEF.sHoraVenda + "\0");
                byte[] _Cupom = System.Text.Encoding.ASCII.GetBytes(objOperTEF.sNrCupom + "\0");
                byte[] _sOperador = System.Text.Encoding.ASCII.GetBytes(objOperTEF.sOperador + "\0");

                this._DisplayMensagens(ref objOperTEF, "", "");

                _iProxComando = 0;
                _iContinua = 0;
                _iTipoCampo = 0;
                _sIntTamanhoMinimo = 0;
                _sIntTamanhoMaximo = 0;
                _iTamanhoBuffer = 0;

                //Inicialização da Forma de Pagamento
                _iFuncaoTEF = 301;

                // The log line is written before the library is called, so it appears even when
                // the start fails.
                clsFuncoes.LogSistema("Iniciando Recarga de Celular: " +
                         objOperTEF.sNrCupom + "\n" +
                         "Data: " + objOperTEF.sDataVenda + "\n" +
                         "Hora: " + objOperTEF.sHoraVenda
                         , false, false);

                //Iniciando Funcao TEF
                string sParamAdicionais = string.Empty;
                byte[] bParamAdic = Encoding.ASCII.GetBytes(sParamAdicionais + "\0");

                // The amount, coupon, date, time and operator buffers are the same shape as in the
                // management flow. Only the function code differs.
                _intRetTEF = IniciaFuncaoSiTefInterativo(_iFuncaoTEF, _Valor, _Cupom, _Data, _Hora, _sOperador, bParamAdic);

                while (_intRetTEF == 10000)
                {
                    if (_bCancelamentoOperador == true)
                    {
                        _intRetTEF = -2;
                        //Desabilita o Botão 
                        if (objOperTEF.cmdCancel != null)
                        {
                            objOperTEF.cmdCancel.Visible = false;
                            objOperTEF.cmdCancel.Enabled = false;
                        }
                        break;
                    }

                    if (clsFuncoes.getSO() == enumPlataformaSO.Linux)
                    {
                        //No Linux , temos que Processar as mensagens pendentes na Thread
                        Application.DoEvents();
                    }

                    _iTamanhoBuffer = 20000;
                    _intRetTEF = ContinuaFuncaoSiTefInterativo(ref _iProxComando, ref _iTipoCampo, ref _sIntTamanhoMinimo, ref _sIntTamanhoMaximo, _bBuffer, _iTamanhoBuffer, _iContinua);
                    this._RotinaColeta(ref objOperTEF);

                    // A second cancel check runs after _RotinaColeta, so a cancel raised while
                    // input is being collected breaks out before the next continue call and goes
                    // to the -2 branch.
                    if (_bCancelamentoOperador == true)
                    {
                        _intRetTEF = -2;
                        //Desabilita o Botão 
                        if (objOperTEF.cmdCancel != null)
                        {
                            objOperTEF.cmdCancel.Visible = false;
                            objOperTEF.cmdCancel.Enabled = false;
                        }
                        break;
                    }
                }

                // The mapping is the same as in _FuncoesGerenciais: 0 is success, -2 finalizes as
                // cancelled, -5 is silent, and all other codes show a message.
                switch (_intRetTEF)
                {
                    case 0:
                        //SE TIVER TEF PENDENTE NÃO TEM COMO CANCELAR (DESFAZER) DEPOIS!!!
                        bRetorno = true;

                        break;
                    case -2:
                        _FinalizaOperacaoTEF(enumCartaoStTEFFinaliza.eStTransacaoTEFCancela, objOperTEF.sNrCupom, objOperTEF.sDataVenda, objOperTEF.sHoraVenda);
                        break;
                    case -4:
                        PDVNFCe.Basicos.clsFuncoes.Informacao("Falta de memória");
                        break;
                    case -5:
                        break;
                    case -6:
                    case -12:
                        PDVNFCe.Basicos.clsFuncoes.Informacao("Operação cancelada pelo cliente.");
                        break;
                    default:
                        PDVNFCe.Basicos.clsFuncoes.Informacao("Falha ao efetuar pagamento. \n Retorno SiTEF :" + _intRetTEF.ToString());
                        break;
                }
                this._bCancelamentoOperador = false;

                //Desabilita o Botão 
                if (objOperTEF.cmdCancel != null)
                {
                    objOperTEF.cmdCancel.Visible = false;
                    objOperTEF.cmdCancel.Enabled = false;
                }

                this._DisplayMensagens(ref objOperTEF, "", "");

                // Unlike _FuncoesGerenciais, no receipts are queued or confirmed here. A true
                // result only means the library finished with 0.
                return bRetorno;
            }
            catch (Exception ex)
            {
                // The exception path shows the same management-failure text as the other two
                // methods and returns false without finalizing.
                this._bCancelamentoOperador = false;

                //Desabilita o Botão 
                if (objOperTEF.cmdCancel != null)
                {
                    objOperTEF.cmdCancel.Visible = false;
                    objOperTEF.cmdCancel.Enabled = false;
                }
                this._DisplayMensagens(ref objOperTEF, "", "");
                PDVNFCe.Basicos.clsFuncoes.Informacao("Falha ao efetuar operações gerenciais \n" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Runs the TEF function whose code the caller passes in funcao, so one routine can serve
        /// more than one gift-card operation. The result is true only when the library ends with 0.
        /// Like _RecargaCelular, it neither prints nor confirms receipts.
        /// </summary>
        private bool _GiftCard(int funcao, ref clsOperTEF objOperTEF)
        {
            bool bRetorno = false;

            try
            {
                // IniciaComunicacao is called without this. here, but it is the same instance
                // method used by the other two flows.
                if (!_bTEFConfigurado)
                {
                    if (!IniciaComunicacao())
                    {
                        return bRetorno;
                    }
                }
                _bTesteComunicacao = false;

                //Efetua a configuração Inicial para Pagamento
                _bCancelamentoOperador = false;

                objOperTEF.sDataVenda = objOperTEF.sDataVenda.FormatarData("yyyyMMdd");
                objOperTEF.sHoraVenda = objOperTEF.sHoraVenda.FormatarData("HHmmss");

                // The amount is formatted from dblValorPgto with the same call as in the other
                // flows. A zero amount is still sent as a formatted value, not omitted.
                byte[] _Valor = System.Text.Encoding.ASCII.GetBytes((objOperTEF.dblValorPgto).Formatar("N2") + "\0"); //Por padrão o PDV deve enviar o valor a ser pago junto com dois caracteres 0 que serão os centavos.
                byte[] _Data = System.Text.Encoding.ASCII.GetBytes(objOperTEF.sDataVenda + "\0");
                byte[] _Hora = System.Text.Encoding.ASCII.GetBytes(objOperTEF.sHoraVenda + "\0");
                byte[] _Cupom = System.Text.Encoding.ASCII.GetBytes(objOperTEF.sNrCupom + "\0");
                byte[] _sOperador = System.Text.Encoding.ASCII.GetBytes(objOperTEF.sOperador + "\0");

                _DisplayMensagens(ref objOperTEF, "", "");

                _iProxComando = 0;
                _iContinua = 0;
                _iTipoCampo = 0;
                _sIntTamanhoMinimo = 0;
                _sIntTamanhoMaximo = 0;
                _iTamanhoBuffer = 0;

                //Inicialização da Forma de Pagamento
                _iFuncaoTEF = funcao;

                // The log prefix is fixed whatever funcao is, so entries from different gift-card
                // codes look the same.
                clsFuncoes.LogSistema("Iniciando RecargaGiftCard: " +
                         objOperTEF.sNrCupom + "\n" +
                         "Data: " + objOperTEF.sDataVenda + "\n" +
                         "Hora: " + objOperTEF.sHoraVenda
                         , false, false);

                //Iniciando Funcao TEF
                string sParamAdicionais = string.Empty;
                byte[] bParamAdic = Encoding.ASCII.GetBytes(sParamAdicionais + "\0");

                // The sParamAdicionais buffer holds only the NUL terminator, so no extra
                // parameters are sent to the library.
                _intRetTEF = IniciaFuncaoSiTefInterativo(_iFuncaoTEF, _Valor, _Cupom, _Data, _Hora, _sOperador, bParamAdic);

                while (_intRetTEF == 10000)
                {
                    if (_bCancelamentoOperador == true)
                    {
                        _intRetTEF = -2;
                        //Desabilita o Botão 
                        if (objOperTEF.cmdCancel != null)
                        {
                            objOperTEF.cmdCancel.Visible = false;
                            objOperTEF.cmdCancel.Enabled = false;
                        }
                        break;
                    }

                    if (clsFuncoes.getSO() == enumPlataformaSO.Linux)
                    {
                        //No Linux , temos que Processar as mensagens pendentes na Thread
                        Application.DoEvents();
                    }

                    _iTamanhoBuffer = 20000;
                    _intRetTEF = ContinuaFuncaoSiTefInterativo(ref _iProxComando, ref _iTipoCampo, ref _sIntTamanhoMinimo, ref _sIntTamanhoMaximo, _bBuffer, _iTamanhoBuffer, _iContinua);
                    _RotinaColeta(ref objOperTEF);

                    // As in _RecargaCelular, this check catches a cancel raised inside
                    // _RotinaColeta before the next continue call.
                    if (_bCancelamentoOperador == true)
                    {
                        _intRetTEF = -2;
                        //Desabilita o Botão 
                        if (objOperTEF.cmdCancel != null)
                        {
                            objOperTEF.cmdCancel.Visible = false;
                            objOperTEF.cmdCancel.Enabled = false;
                        }
                        break;
                    }
                }

                // Failure messages mention payment even for gift-card codes, because the text is
                // shared with the other two flows.
                switch (_intRetTEF)
                {
                    case 0:
                        //SE TIVER TEF PENDENTE NÃO TEM COMO CANCELAR (DESFAZER) DEPOIS!!!
                        bRetorno = true;

                        break;
                    case -2:
                        _FinalizaOperacaoTEF(enumCartaoStTEFFinaliza.eStTransacaoTEFCancela, objOperTEF.sNrCupom, objOperTEF.sDataVenda, objOperTEF.sHoraVenda);
                        break;
                    case -4:
                        PDVNFCe.Basicos.clsFuncoes.Informacao("Falta de memória");
                        break;
                    case -5:
                        break;
                    case -6:
                    case -12:
                        PDVNFCe.Basicos.clsFuncoes.Informacao("Operação cancelada pelo cliente.");
                        break;
                    default:
                        PDVNFCe.Basicos.clsFuncoes.Informacao("Falha ao efetuar pagamento. \n Retorno SiTEF :" + _intRetTEF.ToString());
                        break;
                }
                this._bCancelamentoOperador = false;

                //Desabilita o Botão 
                if (objOperTEF.cmdCancel != null)
                {
                    objOperTEF.cmdCancel.Visible = false;
                    objOperTEF.cmdCancel.Enabled = false;
                }

                this._DisplayMensagens(ref objOperTEF, "", "");

                // The cancel button is hidden and the screen cleared on every path that reaches
                // here, whatever the result code.
                return bRetorno;
            }
            catch (Exception ex)
            {
                // Exceptions from the native calls or from _RotinaColeta end here. The screen is
                // reset and false is returned with the exception text shown.
                this._bCancelamentoOperador = false;

                //Desabilita o Botão 
                if (objOperTEF.cmdCancel != null)
                {
                    objOperTEF.cmdCancel.Visible = false;
                    objOperTEF.cmdCancel.Enabled = false;
                }
                this._DisplayMensagens(ref objOperTEF, "", "");
                PDVNFCe.Basicos.clsFuncoes.Informacao("Falha ao efetuar operações gerenciais \n" + ex.Message);
                return false;
            }
        }
        #endregion
    }
}
