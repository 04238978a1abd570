/*
 * Runs three interactive CliSiTef dialogs: a check query, a correspondent-banking transaction and
 * a card-data read. Each method first makes sure communication is configured and clears the
 * operator-cancel flag. It then resets the shared loop fields and passes value, coupon, date, time
 * and operator as null-terminated ASCII byte arrays to IniciaFuncaoSiTefInterativo. While the
 * return is 10000 it keeps calling ContinuaFuncaoSiTefInterativo and hands each step to
 * _RotinaColeta. The final code is mapped to a result and user messages, and on -2 the transaction
 * is finalized as cancelled. Because the fields _intRetTEF, _iProxComando, _bBuffer and
 * _bCancelamentoOperador are instance state shared by all three methods, only one dialog can run
 * at a time on an instance.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using PDVNFCe.Basicos;

namespace PDVNFCe.TEF
{
    public partial class CliSitefAPI : iTEF, IDisposable, RecargaCel.iRecargaCelular, GiftCard.IGiftCard
    {
        /// <summary>
        /// Returns true only when the dialog ends with code 0. Only the check-payment operation
        /// type is accepted; any other type shows a message and returns false before any native
        /// call. The caller's date and time fields are overwritten with the compact formats sent to
        /// the dialog.
        /// </summary>
        public bool ConsultaCheques(ref clsOperTEF objOperTEF)
        {
            // Stays false on every path except a final code of 0, including the early return when
            // IniciaComunicacao fails.
            bool bRetorno = false;
            try
            {
                // Communication is configured lazily on first use; if that fails the method
                // returns false without touching any UI control.
                if (!_bTEFConfigurado)
                {
                    if (!IniciaComunicacao())
                    {
                        return bRetorno;
                    }
                }
                // The cancel flag is cleared before the loop because a value left true by an
                // earlier operation would abort this dialog on its first pass with -2.
                _bTesteComunicacao = false;
                _bCancelamentoOperador = false;
                switch (objOperTEF.eTpOperacaoTEF)
                {
                    case Objetos.enumCartaoTpOperacaoTEF.TpOperPgtoChq:
                        // _iFuncaoTEF is a shared field; it is the function code handed to
                        // IniciaFuncaoSiTefInterativo below.
                        _iFuncaoTEF = 1;
                        break;
                    default:
                        Basicos.clsFuncoes.Informacao("Operação não disponível para consulta de cheques TEF.");
                        return false;
                }

                // Date and time are rewritten in place on the caller's object, so after this call
                // sDataVenda is yyyyMMdd and sHoraVenda is HHmmss, and the same values are reused
                // later by the cancel finalization.
                objOperTEF.sDataVenda = objOperTEF.sDataVenda.FormatarData("yyyyMMdd");
                // The "HH" pattern is the 24-hour hour field, so an afternoon time such as
                // 15:30:00 is formatted as 153000.
                objOperTEF.sHoraVenda = objOperTEF.sHoraVenda.FormatarData("HHmmss");

                // Each argument is ASCII text plus a NUL byte, so the native call receives a
                // C-style string; a coupon "123" becomes 4 bytes. The value uses double.ToString()
                // with the current culture, while the correspondent-banking method formats it
                // through Formatar("N2").
                byte[] bValor = Encoding.ASCII.GetBytes(objOperTEF.dblValorPgto.ToString() + "\0");
                byte[] bData = Encoding.ASCII.GetBytes(objOperTEF.sDataVenda + "\0");
                byte[] bHora = Encoding.ASCII.GetBytes(objOperTEF.sHoraVenda + "\0");
                byte[] bCupom = Encoding.ASCII.GetBytes(objOperTEF.sNrCupom + "\0");
                byte[] bOperador = Encoding.ASCII.GetBytes(objOperTEF.sOperador + "\0");
                byte[] bParamAdic = new byte[20000];

                // The labels are optional. When present they are shown and emptied before the
                // dialog starts, and they are hidden again on both the normal and the exception
                // exit.
                if (objOperTEF.LabelMsgOperador != null)
                {
                    objOperTEF.LabelMsgOperador.Visible = true;
                    objOperTEF.LabelMsgOperador.Text = string.Empty;
                }

                if (objOperTEF.LabelMsgCliente != null)
                {
                    objOperTEF.LabelMsgCliente.Visible = true;
                    objOperTEF.LabelMsgCliente.Text = string.Empty;
                }             
                

                // These fields are passed by ref to every ContinuaFuncaoSiTefInterativo call and
                // carry state between passes, so they are zeroed here to keep values from a
                // previous operation out of the first step.
                _iProxComando = 0;
                _iContinua = 0;
                _iTipoCampo = 0;
                _sIntTamanhoMinimo = 0;
                _sIntTamanhoMaximo = 0;
                _iTamanhoBuffer = 0;

                Basicos.clsFuncoes.LogSistema("Iniciando consulta de cheques: " + objOperTEF.sNrCupom + "\nData: " + objOperTEF.sDataVenda + "\nHora: " + objOperTEF.sHoraVenda);

                // The process code is empty, so its byte array is a single NUL and is passed as
                // the last start argument.
                string sCodIntProcessoTEF = string.Empty;

                byte[] bCodIntProcessoTEF = Encoding.ASCII.GetBytes(sCodIntProcessoTEF + "\0");
                // A start code of 10000 enters the collection loop; any other code skips straight
                // to the result switch below.
                _intRetTEF = IniciaFuncaoSiTefInterativo(_iFuncaoTEF, bValor, bCupom, bData, bHora,
                                                        bOperador, bCodIntProcessoTEF);

                // Each pass checks the cancel flag before calling into the library, so a
                // cancellation recorded while the previous step was handled stops the dialog
                // before another native step runs.
                while (_intRetTEF == 10000)
                {
                    if (_bCancelamentoOperador)
                    {
                        // Forcing -2 routes the switch below into the cancel-finalization branch,
                        // the same as a cancel reported by the library.
                        _intRetTEF = -2;
                        if(objOperTEF.cmdCancel != null)
                        {
                            objOperTEF.cmdCancel.Visible = false;
                            objOperTEF.cmdCancel.Enabled = false;
                        }
                        break;
                    }
                    // On Linux, pending UI events are pumped between steps with
                    // Application.DoEvents; other platforms skip this call.
                    if(Basicos.clsFuncoes.getSO() == Objetos.enumPlataformaSO.Linux)
                    {
                        Application.DoEvents();
                    }
                    // The size argument tells the native side how much of _bBuffer it may use, and
                    // it is set again before every call.
                    _iTamanhoBuffer = 20000;
                    _intRetTEF = ContinuaFuncaoSiTefInterativo(ref _iProxComando, ref _iTipoCampo,
                                                                ref _sIntTamanhoMinimo, ref _sIntTamanhoMaximo,
                                                                _bBuffer, _iTamanhoBuffer, _iContinua);

                    // _RotinaColeta runs after every step, including the one that returns a code
                    // other than 10000 and ends the loop, working from the shared command,
                    // field-type, size and buffer fields.
                    _RotinaColeta(ref objOperTEF);
                }

                // Only 0 sets the result to true. On -2 the transaction is finalized as cancelled;
                // -12 and -6 both report a customer cancellation; -5 ends without any message; any
                // other code shows the generic failure text with the number.
                switch (_intRetTEF)
                {
                    case 0:
                        bRetorno = true;
                        break;
                    case -2:
                        // Finalization receives the same coupon and the reformatted date and time
                        // that were sent when the dialog started.
                        _FinalizaOperacaoTEF(Objetos.enumCartaoStTEFFinaliza.eStTransacaoTEFCancela, objOperTEF.sNrCupom, objOperTEF.sDataVenda, objOperTEF.sHoraVenda);
                        break;
                    case -12:
                    case -6:
                        Basicos.clsFuncoes.Informacao("Operação cancelada pelo cliente.");
                        break;
                    case -4:
                        Basicos.clsFuncoes.Informacao("Falta de memória");
                        break;
                    case -5:
                        break;
                    default:
                        Basicos.clsFuncoes.Informacao("Falha ao efetuar pagamento. \n Retorno SiTEF :" + _intRetTEF.ToString());
                        break;
                }
                // This cleanup runs after every switch branch, so the flag is cleared and the
                // cancel button and labels are hidden whether the dialog succeeded or failed.
                _bCancelamentoOperador = false;
                if(objOperTEF.cmdCancel != null)
                {
                    objOperTEF.cmdCancel.Visible = false;
                    objOperTEF.cmdCancel.Enabled = false;
                }

                if (objOperTEF.LabelMsgOperador != null)
                {
                    objOperTEF.LabelMsgOperador.Visible = false;
                }

                if (objOperTEF.LabelMsgCliente != null)
                {
                    objOperTEF.LabelMsgCliente.Visible = false;
                }

                return bRetorno;
            }
            catch (Exception ex)
            {
                // The exception path repeats the UI cleanup and returns false without attempting
                // any finalization, even if the dialog had already started.
                _bCancelamentoOperador = false;
                if (objOperTEF.cmdCancel != null)
                {
                    objOperTEF.cmdCancel.Visible = false;
                    objOperTEF.cmdCancel.Enabled = false;
                }

                if (objOperTEF.LabelMsgOperador != null)
                {
                    objOperTEF.LabelMsgOperador.Visible = false;
                }

                if (objOperTEF.LabelMsgCliente != null)
                {
                    objOperTEF.LabelMsgCliente.Visible = false;
                }

                Basicos.clsFuncoes.Informacao("Falha ao efetuar operações pagamento TEF \n"+ ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Runs the correspondent-banking function. Unlike the check query, it sets the value,
        /// date, time and operator on the caller's object from the open cash movement and the
        /// current time, and it writes each outcome to the system log as well.
        /// </summary>
        public bool EfetuaTransacoesCorrespondenteBancario(ref clsOperTEF objOperTEF)
        {
            bool bRetorno = false;
            try
            {
                if (!_bTEFConfigurado)
                {
                    if (!IniciaComunicacao())
                    {
                        return bRetorno;
                    }
                }
                _bTesteComunicacao = false;
                _bCancelamentoOperador = false;
                
                Basicos.clsFuncoes.LogSistema("Inicio da Operação com o SITEF");

                Objetos.enumCodigoFuncaoSitef tipo = Objetos.enumCodigoFuncaoSitef.CorrespondenteBancario;

                // For an int-backed enum, GetHashCode returns its numeric value, so the function
                // code sent is the value of CorrespondenteBancario.
                _iFuncaoTEF = tipo.GetHashCode();
                Basicos.clsFuncoes.LogSistema(string.Format("Inicio da Operação com o SITEF Tipo de Operacao {0}...", tipo.GetDescription()));

                // The value is forced to 0 whatever the caller set, so the transaction always
                // starts without an amount.
                objOperTEF.dblValorPgto = 0;
                // The date is the cash movement date rather than today, so a movement opened on an
                // earlier day sends that earlier date.
                objOperTEF.sDataVenda = PersistenciaDB.MovimentoCaixa.sDtMovimento.FormatarData("yyyyMMdd");
                objOperTEF.sHoraVenda = Basicos.clsFuncoes.GetHora().FormatarData("HHmmss");
                objOperTEF.sOperador = PersistenciaDB.MovimentoCaixa.sNomeOperador;

                byte[] bValor = Encoding.ASCII.GetBytes(objOperTEF.dblValorPgto.Formatar("N2") + "\0");
                byte[] bData = Encoding.ASCII.GetBytes(objOperTEF.sDataVenda + "\0");
                byte[] bHora = Encoding.ASCII.GetBytes(objOperTEF.sHoraVenda + "\0");
                byte[] bCupom = Encoding.ASCII.GetBytes(objOperTEF.sNrCupom + "\0");
                byte[] bOperador = Encoding.ASCII.GetBytes(objOperTEF.sOperador + "\0");
                byte[] bParamAdic = new byte[20000];

                // Message display goes through _DisplayMensagens here, once before the dialog and
                // again on every exit path.
                _DisplayMensagens(ref objOperTEF);

                _iProxComando = 0;
                _iContinua = 0;
                _iTipoCampo = 0;
                _sIntTamanhoMinimo = 0;
                _sIntTamanhoMaximo = 0;
                _iTamanhoBuffer = 0;

                // The whole object is logged after normalization, so the log records exactly the
                // values that are passed to the start call.
                Basicos.clsFuncoes.GeraLogObjeto<clsOperTEF>(objOperTEF, "Iniciando transacao TEF");

                string sCodIntProcessoTEF = string.Empty;

                byte[] bCodIntProcessoTEF = Encoding.ASCII.GetBytes(sCodIntProcessoTEF + "\0");
                _intRetTEF = IniciaFuncaoSiTefInterativo(_iFuncaoTEF, bValor, bCupom, bData, bHora,
                     bOperador, bCodIntProcessoTEF);

                // The start code is always logged. Inside the loop only codes other than 10000 are
                // logged, so there is no log line for each ordinary step.
                Basicos.clsFuncoes.LogSistema("Retorno IniciaFuncaoSiTefInterativo " + _intRetTEF.ToString());

                while (_intRetTEF == 10000)
                {
                    if (_bCancelamentoOperador)
                    {
                        _intRetTEF = -2;
                        if (objOperTEF.cmdCancel != null)
                        {
                            objOperTEF.cmdCancel.Visible = false;
                            objOperTEF.cmdCancel.Enabled = false;
                        }
                        break;
                    }
                    if (Basicos.clsFuncoes.getSO() == Objetos.enumPlataformaSO.Linux)
                    {
                        Application.DoEvents();
                    }
                    _iTamanhoBuffer = 20000;
                    _intRetTEF = ContinuaFuncaoSiTefInterativo(ref _iProxComando, ref _iTipoCampo,
                                                                ref _sIntTamanhoMinimo, ref _sIntTamanhoMaximo,
                                                                _bBuffer, _iTamanhoBuffer, _iContinua);
                    if (_intRetTEF != 10000)
                    {
                        Basicos.clsFuncoes.LogSistema("Retorno ContinuaFuncaoSiTefInterativo " + _intRetTEF.ToString());
                    }

                    _RotinaColeta(ref objOperTEF);
                }

                // This mapping matches the check query, but every branch also writes to the log,
                // and -5 is logged without showing a message to the user.
                switch (_intRetTEF)
                {
                    case 0:
                        bRetorno = true;
                        break;
                    case -2:
                        // Here the cancel finalization runs on every -2. LeDadosCartao runs it
                        // only when a transaction NSU was filled in.
                        _FinalizaOperacaoTEF(Objetos.enumCartaoStTEFFinaliza.eStTransacaoTEFCancela, objOperTEF.sNrCupom, objOperTEF.sDataVenda, objOperTEF.sHoraVenda);
                        break;
                    case -12:
                    case -6:
                        Basicos.clsFuncoes.Informacao("Operação cancelada pelo cliente.");
                        Basicos.clsFuncoes.LogSistema("Operação cancelada pelo cliente.");
                        break;
                    case -4:
                        Basicos.clsFuncoes.Informacao("Falta de memória");
                        Basicos.clsFuncoes.LogSistema("Falta de memória");
                        break;
                    case -5:
                        Basicos.clsFuncoes.LogSistema("Erro Sitef tipo : -5. ");
                        break;
                    default:
                        Basicos.clsFuncoes.Informacao("Falha ao efetuar pagamento. \n Retorno SiTEF :" + _intRetTEF.ToString());

                        Basicos.clsFuncoes.LogSistema("Falha ao efetuar pagamento. \n Retorno SiTEF : " + _intRetTEF.ToString());
                        break;
                }
                _bCancelamentoOperador = false;
                if (objOperTEF.cmdCancel != null)
                {
                    objOperTEF.cmdCancel.Visible = false;
                    objOperTEF.cmdCancel.Enabled = false;
                }
                _DisplayMensagens(ref objOperTEF);
                return bRetorno;
            }
            catch (Exception ex)
            {
                _bCancelamentoOperador = false;
                if (objOperTEF.cmdCancel != null)
                {
                    objOperTEF.cmdCancel.Visible = false;
                    objOperTEF.cmdCancel.Enabled = false;
                }
                _DisplayMensagens(ref objOperTEF);
                Basicos.clsFuncoes.Informacao("Falha ao efetuar operações pagamento TEF \n" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Reads card data with function 431. Missing date, time, coupon and operator are filled
        /// with defaults written back to the caller's object. The value is fixed at "0.00", extra
        /// parameters are empty, and each known error code shows and logs its own message.
        /// </summary>
        public bool LeDadosCartao(ref clsOperTEF objOperTEF)
        {
            bool bRetorno = false;
            try
            {
                if (!_bTEFConfigurado)
                {
                    if (!IniciaComunicacao())
                    {
                        return bRetorno;
                    }
                }
                _bTesteComunicacao = false;
                _bCancelamentoOperador = false;

                Basicos.clsFuncoes.LogSistema("Inicio da Operação LeDadosCartao com o SITEF");
                
                _iFuncaoTEF = 431;

                Basicos.clsFuncoes.LogSistema("Inicio da Operação com o SITEF - Função: " + _iFuncaoTEF.ToString());

                // An empty date uses today's date; otherwise the caller's date is reformatted. The
                // time below follows the same rule, so an empty time at 14:05:09 becomes "140509".
                if (string.IsNullOrEmpty(objOperTEF.sDataVenda))
                {
                    objOperTEF.sDataVenda = DateTime.Now.FormatarData("yyyyMMdd");
                }
                else
                {
                    objOperTEF.sDataVenda = objOperTEF.sDataVenda.FormatarData("yyyyMMdd");
                }

                if (string.IsNullOrEmpty(objOperTEF.sHoraVenda))
                {
                    objOperTEF.sHoraVenda = DateTime.Now.FormatarData("HHmmss");
                }
                else
                {
                    objOperTEF.sHoraVenda = objOperTEF.sHoraVenda.FormatarData("HHmmss");
                }
                // The placeholder coupon "000000" and operator "0000" are written back to the
                // object, so any later finalization sends the same values that started the dialog.
                if (string.IsNullOrEmpty(objOperTEF.sNrCupom))
                {
                    objOperTEF.sNrCupom = "000000";
                }

                if (string.IsNullOrEmpty(objOperTEF.sOperador))
                {
                    objOperTEF.sOperador = "0000";
                }

                // The amount is the literal "0.00" whatever dblValorPgto holds, because no payment
                // is made when card data is only read.
                byte[] bValor = Encoding.ASCII.GetBytes("0.00" + "\0");
                byte[] bData = Encoding.ASCII.GetBytes(objOperTEF.sDataVenda + "\0");
                byte[] bHora = Encoding.ASCII.GetBytes(objOperTEF.sHoraVenda + "\0");
                byte[] bCupom = Encoding.ASCII.GetBytes(objOperTEF.sNrCupom + "\0");
                byte[] bOperador = Encoding.ASCII.GetBytes(objOperTEF.sOperador + "\0");
                // The additional-parameters argument is an empty string, so a single NUL byte goes
                // into the last start argument.
                byte[] bParamAdic = Encoding.ASCII.GetBytes("" + "\0");

                _DisplayMensagens(ref objOperTEF);

                _iProxComando = 0;
                _iContinua = 0;
                _iTipoCampo = 0;
                _sIntTamanhoMinimo = 0;
                _sIntTamanhoMaximo = 0;
                _iTamanhoBuffer = 0;

                Basicos.clsFuncoes.LogSistema("Iniciando LeDadosCartao TEF - Função: " + _iFuncaoTEF.ToString());

                _intRetTEF = IniciaFuncaoSiTefInterativo(_iFuncaoTEF, bValor, bCupom, bData, bHora,
                     bOperador, bParamAdic);

                Basicos.clsFuncoes.LogSistema("Retorno IniciaFuncaoSiTefInterativo " + _intRetTEF.ToString());

                while (_intRetTEF == 10000)
                {
                    if (_bCancelamentoOperador)
                    {
                        _intRetTEF = -2;
                        if (objOperTEF.cmdCancel != null)
                        {
                            objOperTEF.cmdCancel.Visible = false;
                            objOperTEF.cmdCancel.Enabled = false;
                        }
                        break;
                    }
                    if (Basicos.clsFuncoes.getSO() == Objetos.enumPlataformaSO.Linux)
                    {
                        Application.DoEvents();
                    }
                    _iTamanhoBuffer = 20000;
                    _intRetTEF = ContinuaFuncaoSiTefInterativo(ref _iProxComando, ref _iTipoCampo,
                                                                ref _sIntTamanhoMinimo, ref _sIntTamanhoMaximo,
                                                                _bBuffer, _iTamanhoBuffer, _iContinua);
                    if (_intRetTEF != 10000)
                    {
                        Basicos.clsFuncoes.LogSistema("Retorno ContinuaFuncaoSiTefInterativo " + _intRetTEF.ToString());
                    }

                    _RotinaColeta(ref objOperTEF);
                }

                // Every branch except 0 leaves the result false, and each known code both shows
                // and logs a specific message.
                switch (_intRetTEF)
                {
                    case 0:
                        bRetorno = true;
                        Basicos.clsFuncoes.LogSistema("Sucesso na execução da função LeDadosCartao.");
                        break;
                    case -1:
                        Basicos.clsFuncoes.Informacao("Módulo não inicializado. O PDV tentou chamar alguma rotina sem antes executar a função configuração.");
                        Basicos.clsFuncoes.LogSistema("Módulo não inicializado. O PDV tentou chamar alguma rotina sem antes executar a função configuração.");
                        break;
                    case -2:
                        // The cancellation is finalized only when the NSU in RespPgto converts to
                        // a number greater than zero. If no NSU was collected, only the cancel
                        // message is shown and logged.
                        if (objOperTEF.RespPgto.sNsuTEF.ToLong() > 0)
                        {
                            _FinalizaOperacaoTEF(Objetos.enumCartaoStTEFFinaliza.eStTransacaoTEFCancela, objOperTEF.sNrCupom, objOperTEF.sDataVenda, objOperTEF.sHoraVenda);
                        }
                        Basicos.clsFuncoes.Informacao("Operação cancelada pelo operador.");
                        Basicos.clsFuncoes.LogSistema("Operação cancelada pelo operador.");
                        break;
                    case -3:
                        Basicos.clsFuncoes.Informacao("O parâmetro função / modalidade é inexistente/inválido.");
                        Basicos.clsFuncoes.LogSistema("O parâmetro função / modalidade é inexistente/inválido.");
                        break;
                    case -4:
                        Basicos.clsFuncoes.Informacao("Falta de memória");
                        Basicos.clsFuncoes.LogSistema("Falta de memória");
                        break;
                    // Unlike the other two methods, -5 here also shows a message to the user and
                    // not just a log line.
                    case -5:
                        Basicos.clsFuncoes.Informacao("Erro de comunicação SITEF");
                        Basicos.clsFuncoes.LogSistema("Erro Sitef tipo : -5. ");
                        break;
                    case -6:
                        Basicos.clsFuncoes.Informacao("Operação cancelada pelo cliente.");
                        Basicos.clsFuncoes.LogSistema("Operação cancelada pelo cliente.");
                        break;
                    case -8:
                        Basicos.clsFuncoes.Informacao("A Dll CliSiTef não possui a implementação da função necessária, provavelmente está desatualizada (a CliSiTefI é mais recente).");
                        Basicos.clsFuncoes.LogSistema("A Dll CliSiTef não possui a implementação da função necessária, provavelmente está desatualizada (a CliSiTefI é mais recente).");
                        break;
                    case -9:
                        Basicos.clsFuncoes.Informacao("A automação chamou a rotina ContinuaFuncaoSiTefInterativo sem antes iniciar uma função iterativa.");
                        Basicos.clsFuncoes.LogSistema("A automação chamou a rotina ContinuaFuncaoSiTefInterativo sem antes iniciar uma função iterativa.");
                        break;
                    case -10:
                        Basicos.clsFuncoes.Informacao("Algum parâmetro obrigatório não foi passado pela automação comercial.");
                        Basicos.clsFuncoes.LogSistema("Algum parâmetro obrigatório não foi passado pela automação comercial.");
                        break;
                    case -12:
                        Basicos.clsFuncoes.Informacao("Erro na execução da rotina iterativa. Provavelmente o processo iterativo anterior não foi executado até o final (enquanto o retorno for igual a 10000).");
                        Basicos.clsFuncoes.LogSistema("Erro na execução da rotina iterativa. Provavelmente o processo iterativo anterior não foi executado até o final (enquanto o retorno for igual a 10000).");
                        break;
                    case -13:
                        Basicos.clsFuncoes.Informacao("Documento fiscal não encontrado nos registros da CliSiTef. Retornado em funções de consulta tais como ObtemQuantidadeTransaçõesPendentes.");
                        Basicos.clsFuncoes.LogSistema("Documento fiscal não encontrado nos registros da CliSiTef. Retornado em funções de consulta tais como ObtemQuantidadeTransaçõesPendentes.");
                        break;
                    case -15:
                        Basicos.clsFuncoes.Informacao("Operação cancelada pela automação comercial.");
                        Basicos.clsFuncoes.LogSistema("Operação cancelada pela automação comercial.");
                        break;
                    case -20:
                        Basicos.clsFuncoes.Informacao("Parâmetro inválido passado para a função.");
                        Basicos.clsFuncoes.LogSistema("Parâmetro inválido passado para a função.");
                        break;
                    case -21:
                        Basicos.clsFuncoes.Informacao("Utilizada uma palavra proibida, por exemplo SENHA, para coletar dados em aberto no pinpad. Por exemplo na função ObtemDadoPinpadDiretoEx.");
                        Basicos.clsFuncoes.LogSistema("Utilizada uma palavra proibida, por exemplo SENHA, para coletar dados em aberto no pinpad. Por exemplo na função ObtemDadoPinpadDiretoEx.");
                        break;
                    case -25:
                        Basicos.clsFuncoes.Informacao("Erro no Correspondente Bancário: Deve realizar sangria.");
                        Basicos.clsFuncoes.LogSistema("Erro no Correspondente Bancário: Deve realizar sangria.");
                        break;
                    case -30:
                        Basicos.clsFuncoes.Informacao("Erro de acesso ao arquivo. Certifique-se que o usuário que roda a aplicação tem direitos de leitura/escrita.");
                        Basicos.clsFuncoes.LogSistema("Erro de acesso ao arquivo. Certifique-se que o usuário que roda a aplicação tem direitos de leitura/escrita.");
                        break;
                    case -40:
                        Basicos.clsFuncoes.Informacao("Transação negada pelo servidor SiTef.");
                        Basicos.clsFuncoes.LogSistema("Transação negada pelo servidor SiTef.");
                        break;
                    case -41:
                        Basicos.clsFuncoes.Informacao("Dados inválidos.");
                        Basicos.clsFuncoes.LogSistema("Dados inválidos.");
                        break;
                    case -43:
                        Basicos.clsFuncoes.Informacao("Problema na execução de alguma das rotinas no pinpad.");
                        Basicos.clsFuncoes.LogSistema("Problema na execução de alguma das rotinas no pinpad.");
                        break;
                    case -50:
                        Basicos.clsFuncoes.Informacao("Transação não segura.");
                        Basicos.clsFuncoes.LogSistema("Transação não segura.");
                        break;
                    case -100:
                        Basicos.clsFuncoes.Informacao("Erro interno do módulo.");
                        Basicos.clsFuncoes.LogSistema("Erro interno do módulo.");
                        break;
                    // The loop exits on any code other than 10000, so every code not listed above,
                    // positive or negative, lands here with its number in the message.
                    default:
                        Basicos.clsFuncoes.Informacao("Falha ao ler dados do cartão. \n Retorno SiTEF :" + _intRetTEF.ToString());
                        Basicos.clsFuncoes.LogSistema("Falha ao ler dados do cartão. \n Retorno SiTEF : " + _intRetTEF.ToString());
                        break;
                }
                // This final cleanup runs after every branch, clearing the cancel flag and hiding
                // the cancel button before the messages are updated.
                _bCancelamentoOperador = false;
                if (objOperTEF.cmdCancel != null)
                {
                    objOperTEF.cmdCancel.Visible = false;
                    objOperTEF.cmdCancel.Enabled = false;
                }
                _DisplayMensagens(ref objOperTEF);
                return bRetorno;
            }
            catch (Exception ex)
            {
                // The exception path resets the flag, the cancel button and the messages, then
                // reports the error and returns false without finalizing any transaction.
                _bCancelamentoOperador = false;
                if (objOperTEF.cmdCancel != null)
                {
                    objOperTEF.cmdCancel.Visible = false;
                    objOperTEF.cmdCancel.Enabled = false;
                }
                _DisplayMensagens(ref objOperTEF);
                Basicos.clsFuncoes.Informacao("Falha ao ler dados do cartão TEF \n" + ex.Message);
                return false;
            }
        }
    }
}
