/*
 * Runs card payments and PBM pre-authorization captures through the CliSiTef interactive protocol,
 * and handles pinpad checks, on-screen messages and transaction finalization. An operation first
 * makes sure the TEF is configured, then resets the shared protocol fields. It converts the sale
 * data to null-terminated ASCII and calls IniciaFuncaoSiTefInterativo. While the return code is
 * 10000 it keeps calling ContinuaFuncaoSiTefInterativo and hands each step to _RotinaColeta,
 * checking a cancel flag that the UI sets through CancelarOperacao before each step. The final
 * code becomes a user message, and _FinalizaOperacaoTEF confirms or cancels with the library.
 * Because the protocol state lives in instance fields, one instance can run only one operation at
 * a time.
 */
using System;
using System.Net.Http;
using System.Data;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using PDVNFCe.ConcentradorPBM;
using System.Net.Sockets;
using System.Text;
using System.Drawing.Imaging;
using System.ServiceModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Dynamic;

namespace PDVNFCe.TEF
{
    public partial class CliSitefAPI : iTEF, System.IDisposable, RecargaCel.iRecargaCelular, GiftCard.IGiftCard
    {
        /// <summary>
        /// Finaliza a operação com o SitEF
        /// </summary>
        /// <param name="eStTransacaoConfirma"></param>
        /// <param name="sNrCupom"></param>
        /// <param name="sDataFiscal"></param>
        /// <param name="sHora"></param>
        /// <returns></returns>
        private bool _FinalizaOperacaoTEF(Objetos.enumCartaoStTEFFinaliza eStTransacaoConfirma,
                                         string sNrCupom, string sDataFiscal,
                                          string sHora)
        {
            // Returns true whenever the native finish call returns without throwing. The native
            // call's own return value is not read.
            try
            {
                // For an enum, GetHashCode yields its underlying integer, which is the
                // confirm/cancel code passed to the native finish call.
                int iFinaliza = eStTransacaoConfirma.GetHashCode();


                // The native library reads C-style strings, so each text argument is ASCII-encoded
                // with a trailing "\0". Date and time are expected already formatted by the
                // caller, as yyyyMMdd and HHmmss the way the payment and capture methods prepare
                // them.
                byte[] bDtFiscal = Encoding.ASCII.GetBytes(sDataFiscal + "\0");
                byte[] bHrFiscal = Encoding.ASCII.GetBytes(sHora + "\0");

                clsFuncoes.LogSistema("FinalizacaoOperacaoSitef:Dados: Cupom: " + sNrCupom + " DataCupom: " + sDataFiscal + " Hora: " + sHora, false);

                sDataFiscal = sDataFiscal + "\0";
                sHora = sHora + "\0";

                // The coupon number goes in the same null-terminated form as the date and time
                // built above.
                FinalizaTransacaoSiTefInterativo(iFinaliza, Encoding.ASCII.GetBytes(sNrCupom + "\0"), bDtFiscal, bHrFiscal);

                clsFuncoes.LogSistema("FinalizacaoOperacaoSitef realizado com sucesso.", false);
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, such as a failure to load or call the native library, is logged
                // and turned into false. Every caller in this file ignores this result.
                clsFuncoes.LogSistema("FinalizacaoOperacaoSitef não foi realizado .\n" + ex.Message, false);
                return false;
            }
        }
       
        /// <summary>
        /// Efetua a checagem se o pinpad está conectado.
        /// </summary>
        /// <returns>
        /// true se o pinpad está conectado;
        /// false caso o pinpad não estja.
        /// </returns>
        private bool _PinPadConectado(bool apresentaMsgPinPad = true)
        {
            // Starts as false, so any code other than 1 reports the pinpad as absent. That
            // includes codes not listed below and the exception path.
            bool retorno = false;
            try
            {
                // The result is stored in the shared _intRetTEF field, overwriting the last return
                // code left by any earlier operation.
                _intRetTEF = VerificaPresencaPinPad();
                switch (_intRetTEF)
                {
                    case 1:
                        retorno = true;
                        break;
                    case 2:
                        // apresentaMsgPinPad lets a caller probe silently. When it is false, codes
                        // 2 and 0 only produce a false result, with no message.
                        if (apresentaMsgPinPad)
                            clsFuncoes.Informacao("Biblioteca de acesso ao pinpad não encontrada.");
                        break;
                    case 0:
                        if (apresentaMsgPinPad)
                            clsFuncoes.Informacao("Pinpad não encontrado.\nVerifique as configurações no arquivo Clisitef.ini");
                        break;
                }
            }
            catch (Exception ex)
            {
                // The exception path always shows a critical message, whatever apresentaMsgPinPad
                // says.
                clsFuncoes.LogSistema("ClisitefAPI._PinPadConectado " + ex, false);
                clsFuncoes.Critica("Falha ao realizar comunicação com Pinpad.");
            }
            return retorno;
        }

        /// <summary>
        /// EfetuaPagamento and the SiTef capture path call IniciaComunicacao whenever this is
        /// false.
        /// </summary>
        public bool TEFConfigurado
        {
            get { return _bTEFConfigurado; }
        }

        /// <summary>
        /// Write-only switch the UI uses to request cancellation. The interactive loops check it
        /// before every step and turn it into return code -2. It is cleared when an operation
        /// starts and again when it ends, so a value set while no operation is running is
        /// discarded.
        /// </summary>
        public bool CancelarOperacao
        {
            set { this._bCancelamentoOperador = value; }
        }

        /// <summary>
        /// Exibe as mensagens do Sitef.
        /// </summary>
        /// <param name="objOperTEF">
        /// Objeto de operações TEF.
        /// </param>
        /// <param name="sMensagemParaOperador">
        /// Mensagem para operador.
        /// </param>
        /// <param name="sMensagemCliente">
        /// Mensagem para o cliente.
        /// </param>
        private void _DisplayMensagens(ref clsOperTEF objOperTEF,
                                        string sMensagemParaOperador = "",
                                        string sMensagemCliente = "")
        {
            // Each label is optional, and a null label is simply skipped.
            if (objOperTEF.LabelMsgOperador != null)
            {
                objOperTEF.LabelMsgOperador.Visible = true;
                // When called from a thread other than the label's UI thread, the update is posted
                // with BeginInvoke and the method returns at once. In that case the customer label
                // and the form refresh are not done in this call.
                if (objOperTEF.LabelMsgOperador.InvokeRequired)
                {
                    objOperTEF.LabelMsgOperador.BeginInvoke(new SetLabelTextDelegate(_DisplayMensagens), new object[] { sMensagemParaOperador });
                    return;
                }
                // The library's "\n" line breaks become Environment.NewLine so multi-line messages
                // wrap correctly in the label.
                objOperTEF.LabelMsgOperador.Text = sMensagemParaOperador.Replace("\n", Environment.NewLine);
                objOperTEF.LabelMsgOperador.Refresh();
                objOperTEF.LabelMsgOperador.Update();
            }

            if (objOperTEF.LabelMsgCliente != null)
            {
                objOperTEF.LabelMsgCliente.Visible = true;
                if (objOperTEF.LabelMsgCliente.InvokeRequired)
                {
                    objOperTEF.LabelMsgCliente.BeginInvoke(new SetLabelTextDelegate(_DisplayMensagens), new object[] { sMensagemCliente });
                    return;
                }
                objOperTEF.LabelMsgCliente.Text = sMensagemCliente.Replace("\n", Environment.NewLine);
                objOperTEF.LabelMsgCliente.Refresh();
                objOperTEF.LabelMsgCliente.Update();
            }

            // Repainting the owner form makes the new text visible even while the calling thread
            // stays busy in the interactive loop.
            if (objOperTEF.frmOwner != null)
            {
                objOperTEF.frmOwner.Refresh();
                objOperTEF.frmOwner.Update();
            }

            // On Linux the pending window messages are pumped explicitly so the repaint actually
            // happens.
            if (clsFuncoes.getSO() == enumPlataformaSO.Linux)
            {
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Efetua um pagamento no Sitef.
        /// </summary>
        /// <param name="objOperTEF">
        /// Objeto de operações TEF.
        /// </param>
        /// <returns>
        /// True se a passgem foi efetuada com sucesso.
        /// False se não.
        /// </returns>
        public bool EfetuaPagamento(ref clsOperTEF objOperTEF)
        {
            // Stays false unless the final SiTef return code is 0.
            bool bRetorno = false;
            
            try
            {
                // Verifica se o Tef foi configurado
                if (!this._bTEFConfigurado)
                {
                    // When TEF is not configured, it tries IniciaComunicacao once. If that fails,
                    // it returns false without showing a message here.
                    if (!this.IniciaComunicacao()) return bRetorno;
                }

                // Clears the communication-test flag and any stale cancel request before the new
                // operation starts.
                this._bTesteComunicacao = false;
                this._bCancelamentoOperador = false;

                clsFuncoes.LogSistema("Inicio da Operação com o SITEF", false);

                // Maps the requested operation type to the SiTef function code. Any other type,
                // such as a PBM operation, is refused with a message before anything is sent to
                // the library.
                switch (objOperTEF.eTpOperacaoTEF)
                {
                    // The generic payment sets function code 0 so the client offers every payment
                    // type.
                    case enumCartaoTpOperacaoTEF.TpOperPgtoGenerico:
                        this._iFuncaoTEF = 0;
                        break;

                    case enumCartaoTpOperacaoTEF.TpOperPgtoChq:
                        this._iFuncaoTEF = 1;
                        break;

                    case enumCartaoTpOperacaoTEF.TpOperPgtoDebito:
                        this._iFuncaoTEF = 2;
                        break;

                    case enumCartaoTpOperacaoTEF.TpOperPgtoCredito:
                        this._iFuncaoTEF = 3;
                        break;

                    default:
                        clsFuncoes.Informacao("Operação não disponível para pagamento TEF.");
                        bRetorno = false;
                        return bRetorno;
                }

                clsFuncoes.LogSistema("Inicio da Operação com o SITEF Tipo de Operacao " + this._iFuncaoTEF.ToString(), false);

                // The client expects the date as yyyyMMdd and the time as HHmmss; e.g. a sale at
                // 14:05:09 gives "140509", using a 24-hour hour.
                objOperTEF.sDataVenda = objOperTEF.sDataVenda.FormatarData("yyyyMMdd");
                objOperTEF.sHoraVenda = objOperTEF.sHoraVenda.FormatarData("HHmmss");

                // The value is sent as text with the "N2" format, which gives two decimal places.
                // Because objOperTEF is passed by ref, the date and time formatted above stay in
                // the caller's object. The cancel finalization in the -2 case reuses them.
                byte[] bValor = Encoding.ASCII.GetBytes(objOperTEF.dblValorPgto.Formatar("N2") + "\0");
                byte[] bDtFiscal = Encoding.ASCII.GetBytes(objOperTEF.sDataVenda + "\0");
                byte[] bHrFiscal = Encoding.ASCII.GetBytes(objOperTEF.sHoraVenda + "\0");
                byte[] bNrCupom = Encoding.ASCII.GetBytes(objOperTEF.sNrCupom + "\0");
                byte[] bOper = Encoding.ASCII.GetBytes(objOperTEF.sOperador + "\0");
                
                // Clears both message labels before the library starts sending its own prompts.
                this._DisplayMensagens(ref objOperTEF, "",  "");

                // These fields are passed by ref to every ContinuaFuncaoSiTefInterativo call,
                // which updates them. They are reset here so values left by an earlier operation
                // do not reach the first step.
                this._iProxComando = 0;
                this._iContinua = 0;
                this._iTipoCampo = 0;
                this._sIntTamanhoMinimo = 0;
                this._sIntTamanhoMaximo = 0;
                this._iTamanhoBuffer = 0;

                clsFuncoes.LogSistema("Iniciando pagamento TEF Cupom: " + objOperTEF.sNrCupom + "\nData: " + objOperTEF.sDataVenda + "\nHora: " + objOperTEF.sHoraVenda + "\nValor Pagto:" + objOperTEF.dblValorPgto.ToString() + "\nOperador:" + objOperTEF.sOperador, false);

                // The restriction list depends only on the installment count. intNrParc of 0 or 1
                // sends the first list, and any larger count sends the second. For example,
                // intNrParc = 3 sends "[16;24;26;34;35;36]".
                string sRestrincao = string.Empty;

                if(objOperTEF.intNrParc <= 1)
                {
                    sRestrincao = "[10;17;18;19;27;28;34;35;36]";
                    clsFuncoes.LogSistema("Restricoes enviadas:" + sRestrincao, false);
                }
                else
                {
                    sRestrincao = "[16;24;26;34;35;36]";
                    clsFuncoes.LogSistema("Restricoes enviadas:" + sRestrincao, false);
                }

                // The chosen list is passed as the null-terminated additional-parameters argument
                // of the start call.
                byte[] bParamAdic = Encoding.ASCII.GetBytes(sRestrincao + "\0");
                // The start call's return code becomes the first value tested by the loop below.
                this._intRetTEF = IniciaFuncaoSiTefInterativo(this._iFuncaoTEF, bValor, bNrCupom, bDtFiscal, bHrFiscal, bOper, bParamAdic);

                clsFuncoes.LogSistema("Retorno IniciaFuncaoSiTefInterativo " + this._intRetTEF.ToString(), false);

                // A return of 10000 means the library expects another step. The loop keeps
                // stepping until any other code comes back, and that code is the operation's
                // result.
                while (this._intRetTEF == 10000)
                {
                    // Cancellation is checked before each step. The loop exits without calling the
                    // library again, and the forced code -2 is then handled as an operator cancel
                    // by the switch below.
                    if (this._bCancelamentoOperador)
                    {
                        this._intRetTEF = -2;
                         
                        //Esconde o botão de cancelar da interface.
                        if (objOperTEF.cmdCancel != null)
                        {
                            objOperTEF.cmdCancel.Visible = false;
                            objOperTEF.cmdCancel.Enabled = false;
                        }
                        break;
                    }

                    // On Linux, pending UI events are processed between steps so the form stays
                    // responsive and a cancel request can be set.
                    if (clsFuncoes.getSO() == enumPlataformaSO.Linux)
                    {
                        Application.DoEvents();
                    }

                    // Tells the library how many bytes of _bBuffer it may use in this step.
                    this._iTamanhoBuffer = 20000;
                    this._intRetTEF = ContinuaFuncaoSiTefInterativo(ref this._iProxComando,
                                                                     ref this._iTipoCampo, ref this._sIntTamanhoMinimo,
                                                                     ref this._sIntTamanhoMaximo, this._bBuffer, this._iTamanhoBuffer,
                                                                     this._iContinua);

                    // Only the final, non-10000 code is logged, so the log does not get one line
                    // per step.
                    if (this._intRetTEF != 10000) clsFuncoes.LogSistema("Retorno ContinuaFuncaoSiTefInterativo " + this._intRetTEF.ToString(), false);

                    // _RotinaColeta runs after every step, including the one whose code ends the
                    // loop. It receives objOperTEF by ref.
                    this._RotinaColeta(ref objOperTEF);
                }

                // Only 0 counts as success. Every other code shows a message to the operator and
                // writes a log line.
                switch (this._intRetTEF)
                {
                    case 0:
                        bRetorno = true;
                        clsFuncoes.LogSistema("Sucesso na execução da função.", false);
                        break;

                    case -1:
                        clsFuncoes.Informacao("Módulo não inicializado. O PDV tentou chamar alguma rotina sem antes executar a função configuração.");
                        clsFuncoes.LogSistema("Módulo não inicializado. O PDV tentou chamar alguma rotina sem antes executar a função configuração.", false);
                        break;

                    case -2:
                        // A cancel finalization is sent only if the payment response already holds
                        // an NSU that converts to a number greater than 0. Otherwise only the
                        // message is shown.
                        if (objOperTEF.RespPgto.sNsuTEF.ToLong() > 0)
                        {
                            this._FinalizaOperacaoTEF(enumCartaoStTEFFinaliza.eStTransacaoTEFCancela, objOperTEF.sNrCupom, objOperTEF.sDataVenda, objOperTEF.sHoraVenda);
                        }
                        clsFuncoes.Informacao("Operação cancelada pelo operador.");
                        clsFuncoes.LogSistema("Operação cancelada pelo operador.", false);
                        break;

                    case -3:
                        clsFuncoes.Informacao("O parâmetro função / modalidade é inexistente/inválido.");
                        clsFuncoes.LogSistema("O parâmetro função / modalidade é inexistente/inválido.", false);
                        break;

                    case -4:
                        clsFuncoes.Informacao("Falta de memória");
                        clsFuncoes.LogSistema("Falta de memória", false);
                        break;

                    case -5:
                        clsFuncoes.Informacao("Erro de comunicação SITEF");
                        clsFuncoes.LogSistema("Erro Sitef tipo : -5. ", false);
                        break;

                    case -6:
                        clsFuncoes.Informacao("Operação cancelada pelo cliente.");
                        clsFuncoes.LogSistema("Operação cancelada pelo cliente.", false);
                        break;

                    case -8:
                        clsFuncoes.Informacao("A Dll CliSiTef não possui a implementação da função necessária, provavelmente está desatualizada (a CliSiTefI é mais recente).");
                        clsFuncoes.LogSistema("A Dll CliSiTef não possui a implementação da função necessária, provavelmente está desatualizada (a CliSiTefI é mais recente).", false);
                        break;

                    case -9:
                        clsFuncoes.Informacao("A automação chamou a rotina ContinuaFuncaoSiTefInterativo sem antes iniciar uma função iterativa.");
                        clsFuncoes.LogSistema("A automação chamou a rotina ContinuaFuncaoSiTefInterativo sem antes iniciar uma função iterativa.", false);
                        break;

                    case -10:
                        clsFuncoes.Informacao("Algum parâmetro obrigatório não foi passado pela automação comercial.");
                        clsFuncoes.LogSistema("Algum parâmetro obrigatório não foi passado pela automação comercial.", false);
                        break;

                    case -12:
                        clsFuncoes.Informacao("Erro na execução da rotina iterativa. Provavelmente o processo iterativo anterior não foi executado até o final (enquanto o retorno for igual a 10000).");
                        clsFuncoes.LogSistema("Erro na execução da rotina iterativa. Provavelmente o processo iterativo anterior não foi executado até o final (enquanto o retorno for igual a 10000).", false);
                        break;

                    case -13:
                        clsFuncoes.Informacao("Documento fiscal não encontrado nos registros da CliSiTef. Retornado em funções de consulta tais como ObtemQuantidadeTransaçõesPendentes.");
                        clsFuncoes.LogSistema("Documento fiscal não encontrado nos registros da CliSiTef. Retornado em funções de consulta tais como ObtemQuantidadeTransaçõesPendentes.", false);
                        break;

                    case -15:
                        clsFuncoes.Informacao("Operação cancelada pela automação comercial.");
                        clsFuncoes.LogSistema("Operação cancelada pela automação comercial.", false);
                        break;

                    case -20:
                        clsFuncoes.Informacao("Parâmetro inválido passado para a função.");
                        clsFuncoes.LogSistema("Parâmetro inválido passado para a função.", false);
                        break;

                    case -21:
                        clsFuncoes.Informacao("Utilizada uma palavra proibida, por exemplo SENHA, para coletar dados em aberto no pinpad. Por exemplo na função ObtemDadoPinpadDiretoEx.");
                        clsFuncoes.LogSistema("Utilizada uma palavra proibida, por exemplo SENHA, para coletar dados em aberto no pinpad. Por exemplo na função ObtemDadoPinpadDiretoEx.", false);
                        break;

                    case -25:
                        clsFuncoes.Informacao("Erro no Correspondente Bancário: Deve realizar sangria.");
                        clsFuncoes.LogSistema("Erro no Correspondente Bancário: Deve realizar sangria.", false);
                        break;

                    case -30:
                        clsFuncoes.Informacao("Erro de acesso ao arquivo. Certifique-se que o usuário que roda a aplicação tem direitos de leitura/escrita.");
                        clsFuncoes.LogSistema("Erro de acesso ao arquivo. Certifique-se que o usuário que roda a aplicação tem direitos de leitura/escrita.", false);
                        break;

                    case -40:
                        clsFuncoes.Informacao("Transação negada pelo servidor SiTef.");
                        clsFuncoes.LogSistema("Transação negada pelo servidor SiTef.", false);
                        break;

                    case -41:
                        clsFuncoes.Informacao("Dados inválidos.");
                        clsFuncoes.LogSistema("Dados inválidos.", false);
                        break;

                    case -43:
                        clsFuncoes.Informacao("Problema na execução de alguma das rotinas no pinpad.");
                        clsFuncoes.LogSistema("Problema na execução de alguma das rotinas no pinpad.", false);
                        break;

                    case -100:
                        clsFuncoes.Informacao("Erro interno do módulo.");
                        clsFuncoes.LogSistema("Erro interno do módulo.", false);
                        break;

                    case -50:
                        clsFuncoes.Informacao("Transação não segura.");
                        clsFuncoes.LogSistema("Transação não segura.", false);
                        break;

                    // These codes share the default branch, whose message includes the raw code.
                    // For example, a return of -27 shows "Retorno SiTEF :-27".
                    case -42:
                    case -29:
                    case -28:
                    case -27:
                    case -26:
                    case -24:
                    case -23:
                    case -22:
                    case -19:
                    case -18:
                    case -17:
                    case -16:
                    case -14:
                    case -11:
                    case -7:
                    default:
                        clsFuncoes.Informacao("Falha ao efetuar pagamento. \n Retorno SiTEF :" + this._intRetTEF.ToString());
                        clsFuncoes.LogSistema("Falha ao efetuar pagamento. \n Retorno SiTEF : " + this._intRetTEF.ToString(), false);
                        break;
                }

                // Normal-path cleanup: clear the cancel flag, hide the cancel button and blank the
                // labels. The catch block repeats this, so the UI ends in the same state either
                // way.
                this._bCancelamentoOperador = false;

                //Esconde o botão de cancelar da interface.
                if (objOperTEF.cmdCancel != null)
                {
                    objOperTEF.cmdCancel.Visible = false;
                    objOperTEF.cmdCancel.Enabled = false;
                }

                this._DisplayMensagens(ref objOperTEF, "",  "");
            }
            catch (Exception ex)
            {
                // On an exception the same UI cleanup runs, the exception message is shown, and
                // false is returned. No finalization call is made on this path.
                this._bCancelamentoOperador = false;
                
                //Esconde o botão de cancelar da interface.
                if (objOperTEF.cmdCancel != null)
                {
                    objOperTEF.cmdCancel.Visible = false;
                    objOperTEF.cmdCancel.Enabled = false;
                }

                this._DisplayMensagens(ref objOperTEF,"",  "");

                clsFuncoes.Informacao("Falha ao efetuar operações pagamento TEF \n" + ex.Message);
                return false;
            }

            return bRetorno;
        }

        #region CAPTURA PRE-AUTORIZACAO

        private bool CapturaPreAutorizacaoPBMViaConcentrador(ref clsOperTEF objOperTEF)
        {
            // A new TrnCentre is created for each call, and the SiTef interactive loop is not used
            // on this route.
            TrnCentre trnCentre = new TrnCentre();

            // Copies the TEF address, terminal and company settings from this instance into
            // objOperTEF so TrnCentre has them. The session result is returned directly, with no
            // finalization from this class.
            objOperTEF.sEnderecoIP = this._sEnderecoIP;
            objOperTEF.sIdTerminalTEF = this._sIdTerminalTEF;
            objOperTEF.sCdEmpTEF = this._sCdEmpTEF;
            
            return trnCentre.IniciaSessao(ref objOperTEF);
        }        

        private bool CapturaPreAutorizacaoPBMViaSitef(ref clsOperTEF objOperTEF)
        {
            // Stays false unless the final SiTef return code is 0. It also decides between confirm
            // and cancel when the operation is finalized.
            bool bRetorno = false;
            
            try
            {
                // Verifica se o Tef foi configurado
                if (!this._bTEFConfigurado)
                {
                    // When TEF is not configured, it tries IniciaComunicacao once and returns
                    // false if that fails. No finalization is sent in that case.
                    if (!this.IniciaComunicacao()) return bRetorno;
                }

                this._bTesteComunicacao = false;
                // sAtivaRestricao stays empty in this method. The additional parameter is
                // therefore just "\0", unless SelecionaOperadoraTRNCentre replaces bParamAdic.
                string sAtivaRestricao = string.Empty;
                this._bCancelamentoOperador = false;


                // The operation type is forced to PBM capture, whatever the caller had set.
                objOperTEF.eTpOperacaoTEF = enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao;


                // Uses the same yyyyMMdd and HHmmss formats as the payment path. Since the fields
                // are overwritten in objOperTEF, every later finalization call reuses the
                // formatted values.
                objOperTEF.sDataVenda = objOperTEF.sDataVenda.FormatarData("yyyyMMdd");
                objOperTEF.sHoraVenda = objOperTEF.sHoraVenda.FormatarData("HHmmss");

                byte[] bValor = Encoding.ASCII.GetBytes(objOperTEF.dblValorPgto.Formatar("N2") + "\0");
                byte[] bDtFiscal = Encoding.ASCII.GetBytes(objOperTEF.sDataVenda + "\0");
                byte[] bHrFiscal = Encoding.ASCII.GetBytes(objOperTEF.sHoraVenda + "\0");
                byte[] bNrCupom = Encoding.ASCII.GetBytes(objOperTEF.sNrCupom + "\0");
                byte[] bOper = Encoding.ASCII.GetBytes(objOperTEF.sOperador + "\0");

                // For EPharma, the emission type is copied into objOperTEF before the request is
                // sent.
                if (objOperTEF.RespAutPBM.eTipoPBM == enumTpConv.EPharma)
                {
                    int tpDoc = clsFuncoes.ObtemTipoDocumentoFiscal().GetHashCode();
                    objOperTEF.tpEmis = TpEmis;
                }

                byte[] bParamAdic = Encoding.ASCII.GetBytes(sAtivaRestricao + "\0");
                
                // For TransCenter, every request argument is passed by ref, so
                // SelecionaOperadoraTRNCentre may replace any of them. If it returns false, the
                // method stops before any SiTef function starts and sends no finalization.
                if (objOperTEF.RespAutPBM.eTipoPBM == enumTpConv.TransCenter)
                {
                    if(!this.SelecionaOperadoraTRNCentre(ref objOperTEF, ref bValor, ref bDtFiscal, ref bHrFiscal, ref bNrCupom, ref bOper, ref bParamAdic))
                    {
                        return false;
                    }
                }
                
                this._DisplayMensagens(ref objOperTEF,"",  "");

                // Resets the shared protocol fields, including _iMedicamento, so nothing from an
                // earlier operation reaches the first step.
                this._iProxComando = 0;
                this._iContinua = 0;
                this._iTipoCampo = 0;
                this._sIntTamanhoMinimo = 0;
                this._sIntTamanhoMaximo = 0;
                this._iTamanhoBuffer = 0;
                this._iMedicamento = -1;

                // Maps the PBM type to a SiTef function code. Types not listed are refused with a
                // message before any start call, and no finalization follows.
                switch (objOperTEF.RespAutPBM.eTipoPBM)
                {
                    case enumTpConv.FuncCard:
                        this._iFuncaoTEF = 560;
                        break;

                    case enumTpConv.EPharma:
                        this._iFuncaoTEF = 570;
                        break;

                    case enumTpConv.PrevSaude:
                        this._iFuncaoTEF = 580;
                        break;

                    case enumTpConv.VidaLink:
                        this._iFuncaoTEF = 0;
                        break;

                    case enumTpConv.TransCenter:
                        this._iFuncaoTEF = 591; //Troca Codigo Autorizacao
                        break;

                    case enumTpConv.GlobalSaude:
                        this._iFuncaoTEF = 695;
                        break;

                    default:
                        clsFuncoes.Informacao("Esta PBM não está disponível via SiTEf");
                        return false; 
                }

                clsFuncoes.LogSistema("Iniciando Captura de pre-autorizacao PBM: " + objOperTEF.sNrCupom + "\nData: " + objOperTEF.sDataVenda + "\nHora: " + objOperTEF.sHoraVenda + "\n Campo Restricao: " + sAtivaRestricao, false);
                // VidaLink uses its own start function. It receives the authorization number and a
                // query type sent as the text "1\0", with no value or restriction parameter.
                if (objOperTEF.RespAutPBM.eTipoPBM == enumTpConv.VidaLink)
                {
                    byte[] bCodigoAutorizacao = Encoding.ASCII.GetBytes(objOperTEF.RespAutPBM.sNrAutorizacaoPBM + "\0");
                    int iHistorico = 1;
                    byte[] bTipoConsulta = Encoding.ASCII.GetBytes(iHistorico.ToString() + "\0");
                    this._intRetTEF = IniciaFuncaoSiTefInterativoConsultaVidalink(bCodigoAutorizacao, bTipoConsulta, bNrCupom, bDtFiscal, bHrFiscal, bOper);
                }
                else
                {
                    // Every other PBM type uses the generic start call with the function code
                    // chosen above.
                    this._intRetTEF = IniciaFuncaoSiTefInterativo(this._iFuncaoTEF, bValor, bNrCupom, bDtFiscal, bHrFiscal, bOper, bParamAdic);
                }

                // Same stepping loop as the payment path: it runs while the code is 10000 and
                // checks the cancel flag before each step. Return codes are not logged here.
                while (this._intRetTEF == 10000)
                {
                    if (this._bCancelamentoOperador)
                    {
                        this._intRetTEF = -2;

                        //Esconde o botão de cancelar da interface.
                        if (objOperTEF.cmdCancel != null)
                        {
                            objOperTEF.cmdCancel.Visible = false;
                            objOperTEF.cmdCancel.Enabled = false;
                        }
                        break;
                    }

                    if (clsFuncoes.getSO() == enumPlataformaSO.Linux)
                    {
                        Application.DoEvents();
                    }

                    this._iTamanhoBuffer = 20000;
                    this._intRetTEF = ContinuaFuncaoSiTefInterativo(ref this._iProxComando,
                                                                     ref this._iTipoCampo, ref this._sIntTamanhoMinimo,
                                                                     ref this._sIntTamanhoMaximo, this._bBuffer, this._iTamanhoBuffer,
                                                                     this._iContinua);

                    this._RotinaColeta(ref objOperTEF);
                }

                // This mapping differs from the payment path. Codes -2 and -5 show no message
                // here, and -12 is reported as a customer cancellation.
                switch (this._intRetTEF)
                {
                    case 0:
                        bRetorno = true;
                        break;

                    case -100:
                        clsFuncoes.Informacao("Falha ao efetuar captura de pre-autorização PBM.Verifique se o número da pre-autorização foi digitado corretamente. \n Retorno SiTEF :" + this._intRetTEF.ToString());
                        break;

                    case -2:
                        // An operator cancel sends a cancel finalization immediately. Because
                        // bRetorno stays false, the finalization after cleanup also cancels.
                        this._FinalizaOperacaoTEF(enumCartaoStTEFFinaliza.eStTransacaoTEFCancela, objOperTEF.sNrCupom, objOperTEF.sDataVenda, objOperTEF.sHoraVenda);
                        break;

                    case -12:
                        clsFuncoes.Informacao("Operação cancelada pelo cliente.");
                        break;

                    case -4:
                        clsFuncoes.Informacao("Falta de memória");
                        break;

                    case -5:
                        break;

                    default:
                        clsFuncoes.Informacao("Falha ao efetuar captura de pre-autorização PBM. \n Retorno SiTEF :" + this._intRetTEF.ToString());
                        break;
                }

                // The UI cleanup comes before finalization, so the cancel button is already hidden
                // while the finish call runs.
                this._bCancelamentoOperador = false;
                //Esconde o botão de cancelar da interface.
                if (objOperTEF.cmdCancel != null)
                {
                    objOperTEF.cmdCancel.Visible = false;
                    objOperTEF.cmdCancel.Enabled = false;
                }
                this._DisplayMensagens(ref objOperTEF,"",  "");

                // Every run that gets past the loop ends with a finalization: confirm when the
                // final code was 0, cancel for any other code.
                if (bRetorno)
                    this._FinalizaOperacaoTEF(enumCartaoStTEFFinaliza.eStTransacaoTEFConfirma, objOperTEF.sNrCupom, objOperTEF.sDataVenda, objOperTEF.sHoraVenda);
                else
                    this._FinalizaOperacaoTEF(enumCartaoStTEFFinaliza.eStTransacaoTEFCancela, objOperTEF.sNrCupom, objOperTEF.sDataVenda, objOperTEF.sHoraVenda);

                // bTransacaoOK mirrors the return value. It is set only on this normal path; the
                // catch block leaves it unchanged.
                objOperTEF.RespAutPBM.bTransacaoOK = bRetorno;
                return bRetorno;
            }
            catch (Exception ex)
            {
                //Finaliza a operação com sitef independente do retorno obtido.
                if (bRetorno)
                    this._FinalizaOperacaoTEF(enumCartaoStTEFFinaliza.eStTransacaoTEFConfirma, objOperTEF.sNrCupom, objOperTEF.sDataVenda, objOperTEF.sHoraVenda);
                else
                    this._FinalizaOperacaoTEF(enumCartaoStTEFFinaliza.eStTransacaoTEFCancela, objOperTEF.sNrCupom, objOperTEF.sDataVenda, objOperTEF.sHoraVenda);
                
                // After finalizing, the exception path does the same UI cleanup as the normal
                // path, shows the exception message and returns false.
                this._bCancelamentoOperador = false;
                //Esconde o botão de cancelar da interface.
                if (objOperTEF.cmdCancel != null)
                {
                    objOperTEF.cmdCancel.Visible = false;
                    objOperTEF.cmdCancel.Enabled = false;
                }
                this._DisplayMensagens(ref objOperTEF,"",  "");
                
                clsFuncoes.Informacao("Falha ao efetuar captura de pre-autorizacao PBM\n" + ex.Message);
                return false;
            }
        }

        public bool CapturaPreAutorizacaoPBM(ref clsOperTEF objOperTEF)
        {
            // Both conditions are read on every call, so changing the concentrator setting or the
            // IP parameter takes effect on the next capture.
            bool bUsaTrn_Centre_Novo_Concentrador = this.UsaTrnCentre_Novo_Concentrador();
            bool konst_Concentrador_PBM_IP_Preenchido = !string.IsNullOrEmpty(clsParametros.CONCENTRADOR_PBM_IP);

            // Only TransCenter, and only when the new-concentrator flag is on and the concentrator
            // IP is non-empty, goes through the concentrator. All other cases go through SiTef,
            // including TransCenter when either condition fails.
            if (bUsaTrn_Centre_Novo_Concentrador && konst_Concentrador_PBM_IP_Preenchido)
            {
                switch(objOperTEF.RespAutPBM.eTipoPBM)
                {
                    case enumTpConv.TransCenter:
                        return CapturaPreAutorizacaoPBMViaConcentrador(ref objOperTEF);
                    default:
                        return CapturaPreAutorizacaoPBMViaSitef(ref objOperTEF);
                }
            }
            else
            {
                return CapturaPreAutorizacaoPBMViaSitef(ref objOperTEF);
            }
        }
        #endregion
    }
}
