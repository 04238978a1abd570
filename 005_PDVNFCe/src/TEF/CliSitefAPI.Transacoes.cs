/*
 * Runs interactive SiTef TEF operations from the point-of-sale side and handles PIN and yes/no
 * input on the pinpad. Each transaction method first makes sure communication is set up, then
 * resets a group of shared instance fields and encodes its parameters as null-terminated ASCII
 * strings. It calls IniciaFuncaoSiTefInterativo and keeps calling ContinuaFuncaoSiTefInterativo
 * while the library returns 10000, handing each round to _RotinaColeta. The final return code
 * becomes an operator message, and the -2 path can call _FinalizaOperacaoTEF. The loop fields, the
 * 20000-byte buffer and the cancel flag live on the instance and are reset at the start of each
 * transaction, so one instance carries one transaction at a time.
 */
using ZalreRo.Objetos;
using enumPlataformaSO = PDVNFCe.Objetos.enumPlataformaSO;
using PDVNFCe.Basicos;
using PDVNFCe.Forms;
using PDVNFCe.GiftCard;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.RecargaCel;
using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using static PDVNFCe.Basicos.clsComprovantes;

namespace PDVNFCe.TEF
{
    public partial class CliSitefAPI : iTEF, IDisposable, iRecargaCelular, IGiftCard
    {
        private enumGerenciadorTEF _TipoTEF = enumGerenciadorTEF.Sitef;
        /// <summary>
        /// Read at the top of every round of the start/continue loop; when true the loop ends with
        /// code -2. Every transaction method clears it on entry, on exit and in its catch, so a
        /// stale request cannot cancel the next transaction.
        /// </summary>
        private bool _bCancelamentoOperador = false;
        private enumTpEmis TpEmis = enumTpEmis.TpEmisNormal;

        /// <summary>
        /// Function code given to IniciaFuncaoSiTefInterativo; each transaction method sets it just
        /// before the start call.
        /// </summary>
        private int _iFuncaoTEF = 0;

        /// <summary>
        /// These loop fields are passed by ref to ContinuaFuncaoSiTefInterativo. The values the
        /// library writes into them stay on the instance and go back in on the next round.
        /// </summary>
        private int _iProxComando = 0;
        /// <summary>
        /// Reset to 0 before each transaction and passed by value on every continue call.
        /// </summary>
        private int _iContinua = 0;
        private int _iTipoCampo = 0;
        /// <summary>
        /// Minimum and maximum field lengths reported by the library for the current round; they
        /// are shorts because the native call takes them by ref as shorts.
        /// </summary>
        private short _sIntTamanhoMinimo = 0;
        private short _sIntTamanhoMaximo = 0;
        /// <summary>
        /// Set to 20000 before every continue call so the length the library is told matches
        /// _bBuffer.
        /// </summary>
        private int _iTamanhoBuffer = 0;
        private int _iCont = 0;
        private int _iOpcaoSel = -1;
        private int _iMedicamento = -1;
        private int _iContCheque = 0; //quantidade de cheques na operacao

        private string MensagemTelaColeta = string.Empty;

        private string _strBuffer = string.Empty;
        /// <summary>
        /// Exchange buffer reused by every ContinuaFuncaoSiTefInterativo round of every
        /// transaction. Its size must stay at or above the 20000 declared in _iTamanhoBuffer.
        /// </summary>
        private byte[] _bBuffer = new byte[20000];
        /// <summary>
        /// Cleared before each points or cancellation transaction. CancelamentoResgateDotz prints
        /// receipts only while it is false.
        /// </summary>
        private bool _bTesteComunicacao = false;
        private bool _bColetaSenha = false;
        private bool _bColetaDigitacao = false;
        private bool _bColetaNrParcela = false;


        public CliSitefAPI()
        {

        }

        /// <summary>
        /// Explicit codes: members are identified by these numbers, so reordering them changes
        /// nothing but renumbering them does.
        /// </summary>
        private enum enumOpcaoSel
        {
            eOpcaoPgtoCDC = 19,
            eOpcaoConsCDC = 36,
            eOpcaoCancelamentoTRN = 40,
            eOpcaoReimpressao = 56,
            eOpcaoPgtoChq = 61,
            eOpcaoRecargaCel = 3205,
            eOpcaoConsCheque = 10
        }

        /// <summary>
        /// No explicit values, so members number 0 through 10 in declaration order; inserting a
        /// member shifts every later value.
        /// </summary>
        private enum enumTpcomprovantes
        {
            COMPROVANTE_COMPRAS,
            COMPROVANTE_VOUCHER,
            COMPROVANTE_CHEQUE,
            COMPROVANTE_PAGAMENTO,
            COMPROVANTE_GERENCIAL,
            COMPROVANTE_CB,
            COMPROVANTE_RECARGA_CELULAR,
            COMPROVANTE_RECARGA_BONUS,
            COMPROVANTE_RECARGA_PRESENTE,
            COMPROVANTE_RECARGA_SP_TRANS,
            COMPROVANTE_MEDICAMENTOS
        }

        /// <summary>
        /// Credit codes 0 and 1 are also used by the debit enum below, so a numeric code is
        /// meaningful only together with the enum it came from.
        /// </summary>
        private enum enumCodBandeirasCredito
        {
            CARTAO_OUTRO_TIPO = 0,
            CARTAO_VISA = 1,
            CARTAO_MASTERCARD = 2,
            CARTAO_DINERS = 3,
            CARTAO_AMEX = 4,
            CARTAO_SOLLO = 5,
            CARTAO_SIDECARD = 6,
            CARTAO_PRIVATE_LABEL = 7,
            CARTAO_REDESHOP = 8,
            CARTAO_PAO_ACUCAR = 9,
            CARTAO_FININVEST = 10,
            CARTAO_JCB = 11,
            CARTAO_HIPERCARD = 12,
            CARTAO_AURA = 13,
            CARTAO_LOSANGO = 14,
            CARTAO_SOROCRED = 15,
            CARTAO_DISCOVERY = 10014,
        }

        private enum enumCodBandeirasDebito
        {
            CARTAO_DEBITO_GENERICO = 0,
            CARTAO_VOUCHER = 1,
            CARTAO_MAESTRO = 20001,
            CARTAO_ELECTRON = 20002,
            CARTAO_CABALDEBIT = 20003,
            CARTAO_TICKET = 10001,
            CARTAO_VISAVALE = 10002,
            CARTAO_SODEXHO = 10003,
            CARTAO_NUTRICASH = 10004,
            CARTAO_GREENCARD = 10005,
            CARTAO_PLANVALE = 10006,
            CARTAO_BANQUET = 10007,
            CARTAO_VEROCHEQUE = 10008,
            CARTAO_SAPORE = 10009,
            CARTAO_BNBCLUBE = 10010,
            CARTAO_VALECARD = 10011,
            CARTAO_CABAL = 10012
        }


        /// <summary>
        /// Same parameter shape as the _DisplayMensagens(ref objOperTEF, text, text) calls in this
        /// file.
        /// </summary>
        private delegate void SetLabelTextDelegate(ref clsOperTEF objOperTEF, string sMensagemParaOperador, string sMensagemCliente);

        /// <summary>
        /// Points query (function 110) or points redemption (function 838) through the interactive
        /// loop. Returns true only when the final library code is 0. Other codes are reported to
        /// the operator and logged. Any exception is caught, shown and turned into false after the
        /// cancel button and messages are cleared.
        /// </summary>
        public bool EfetuaTransacoesDotz(ref clsOperTEF objOperTEF)
        {
            bool bRetorno = false;
            try
            {
                // Lazy setup: when communication is not configured and IniciaComunicacao fails,
                // the method returns false without touching the display or the loop fields.
                if (!_bTEFConfigurado)
                {
                    if (!IniciaComunicacao())
                    {
                        return bRetorno;
                    }
                }

                _bTesteComunicacao = false;
                _bCancelamentoOperador = false;
                clsFuncoes.LogSistema("Inicio da Operação com o SITEF", false, false);

                // Only the two points operations are accepted. Any other eTpOperacaoTEF shows a
                // message and returns false before the library is called.
                switch (objOperTEF.eTpOperacaoTEF)
                {
                    case enumCartaoTpOperacaoTEF.TpOperConsultaDotz:
                        _iFuncaoTEF = 110; // "Consulta de pontos do cartão Dotz"
                        break;
                    case enumCartaoTpOperacaoTEF.TpOperResgataPontosDotz:
                        _iFuncaoTEF = 838; // "Resgata pontos cartão Dotz" 
                        break;
                    default:
                        clsFuncoes.Informacao("Operação não disponível para pagamento TEF.");
                        return false;
                }
                clsFuncoes.LogSistema("Inicio da Operação com o SITEF Tipo de Operacao " + _iFuncaoTEF.ToString(), false, false);

                //formata parametros
                objOperTEF.sDataVenda = objOperTEF.sDataVenda.FormatarData("yyyyMMdd");
                objOperTEF.sHoraVenda = objOperTEF.sHoraVenda.FormatarData("HHmmss");

                // Each argument gets a trailing '\0' so the native function receives C strings.
                // The date and time were reformatted on objOperTEF itself, so the caller sees the
                // formatted values afterwards.
                byte[] bValor = Encoding.ASCII.GetBytes(objOperTEF.dblValorPgto.Formatar("N2") + '\0');
                byte[] bData = Encoding.ASCII.GetBytes(objOperTEF.sDataVenda + '\0');
                byte[] bHora = Encoding.ASCII.GetBytes(objOperTEF.sHoraVenda + '\0');
                byte[] bCupom = Encoding.ASCII.GetBytes(objOperTEF.sNrCupom + '\0');
                byte[] bOperador = Encoding.ASCII.GetBytes(objOperTEF.sOperador + '\0');
                byte[] bbuff2 = new byte[20000];

                // Clears the operator and customer message areas before the library starts asking
                // for input.
                _DisplayMensagens(ref objOperTEF, "", "");

                // Resets the loop state left by the previous transaction. Without it, a new start
                // would go into the continue loop with the last round's command and field lengths.
                _iProxComando = 0;
                _iContinua = 0;
                _iTipoCampo = 0;
                _sIntTamanhoMinimo = 0;
                _sIntTamanhoMaximo = 0;
                _iTamanhoBuffer = 0;

                clsFuncoes.LogSistema("Iniciando transacao TEF " + "Cupom: " + objOperTEF.sNrCupom + "\nData: " + objOperTEF.sDataVenda +
                    "\nHora: " + objOperTEF.sHoraVenda +
                    "\nValor Pagto:" + objOperTEF.dblValorPgto +
                    "\nOperador:" + objOperTEF.sOperador, false, false);

                string strRet = string.Empty;
                // Empty string plus terminator encodes to a one-byte buffer holding only '\0'.
                byte[] bRet = Encoding.ASCII.GetBytes(strRet + '\0');

                // Return 10000 means the library needs another continue round; any other value
                // ends the transaction immediately and goes to the result switch.
                _intRetTEF = IniciaFuncaoSiTefInterativo(_iFuncaoTEF, bValor, bCupom, bData, bHora, bOperador, bRet);

                clsFuncoes.LogSistema("Retorno IniciaFuncaoSiTefInterativo " + _intRetTEF.ToString(), false, false);

                // One iteration is one continue round plus collection. The loop exits when the
                // library returns anything but 10000, or when the operator cancels.
                while (_intRetTEF == 10000)
                {
                    // Checked before calling the library. A cancel request takes effect at the
                    // start of the next round, forcing -2 and hiding the cancel button.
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

                    // On Linux, pending window messages are processed between rounds; on other
                    // platforms this loop does not process them.
                    if (clsFuncoes.getSO() == enumPlataformaSO.Linux)
                    {
                        Application.DoEvents();
                    }

                    _iTamanhoBuffer = 20000;
                    _intRetTEF = ContinuaFuncaoSiTefInterativo(ref _iProxComando, ref _iTipoCampo, ref _sIntTamanhoMinimo, ref _sIntTamanhoMaximo, _bBuffer, _iTamanhoBuffer, _iContinua);

                    // Only the terminal return code is logged, so the log is not filled with one
                    // line per 10000 round.
                    if (_intRetTEF != 10000)
                    {
                        clsFuncoes.LogSistema("Retorno ContinuaFuncaoSiTefInterativo " + _intRetTEF.ToString(), false, false);
                    }
                    // Runs after every round, including the one that returned the final code.
                    // Collection therefore sees the last result before the while condition ends
                    // the loop.
                    _RotinaColeta(ref objOperTEF);
                }

                // 0 is success. -12 and -6 are reported as cancelled by the customer, -4 as out of
                // memory, and -5 is only logged. -2 comes from the operator cancel above or from
                // the library. Everything else is shown as a failed payment with the raw code.
                switch (_intRetTEF)
                {
                    case 0:
                        {
                            bRetorno = true;
                            break;
                        }
                    case -12:
                    case -6:
                        {
                            clsFuncoes.Informacao("Operação cancelada pelo cliente.");
                            clsFuncoes.LogSistema("Operação cancelada pelo cliente.", false, false);
                            break;
                        }
                    case -2:
                        {
                            // Pending-operation cleanup happens only when an NSU was already
                            // recorded, for example "000123" converts to 123 and triggers the
                            // cancel finalization, while an empty or zero NSU skips it.
                            if (objOperTEF.RespPgto.sNsuTEF.ToLong() > 0)
                            {
                                _FinalizaOperacaoTEF(enumCartaoStTEFFinaliza.eStTransacaoTEFCancela, objOperTEF.sNrCupom, objOperTEF.sDataVenda, objOperTEF.sHoraVenda);
                            }
                            break;
                        }
                    case -4:
                        {
                            clsFuncoes.Informacao("Falta de memória");
                            clsFuncoes.LogSistema("Falta de memória", false, false);
                            break;
                        }
                    case -5:
                        {
                            clsFuncoes.LogSistema("Erro Sitef tipo : -5. ", false, false);
                            break;
                        }
                    default:
                        {
                            clsFuncoes.Informacao("Falha ao efetuar pagamento. \n Retorno SiTEF :" + _intRetTEF.ToString());
                            clsFuncoes.LogSistema("Falha ao efetuar pagamento. \n Retorno SiTEF : " + _intRetTEF.ToString(), false, false);
                            break;
                        }
                }
                // Same cleanup as the catch block: clear the cancel flag, hide and disable the
                // cancel button, and blank the messages, whatever the result.
                _bCancelamentoOperador = false;
                if (objOperTEF.cmdCancel != null)
                {
                    objOperTEF.cmdCancel.Visible = false;
                    objOperTEF.cmdCancel.Enabled = false;
                }
                _DisplayMensagens(ref objOperTEF, "", "");
                return bRetorno;
            }
            catch (Exception e)
            {
                // Any exception from the start or continue calls, formatting or collection lands
                // here. The UI is reset and false is returned instead of rethrowing.
                _bCancelamentoOperador = false;
                if (objOperTEF.cmdCancel != null)
                {
                    objOperTEF.cmdCancel.Visible = false;
                    objOperTEF.cmdCancel.Enabled = false;
                }
                _DisplayMensagens(ref objOperTEF, "", "");
                clsFuncoes.Informacao("Falha ao efetuar operações pagamento TEF \n" + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Cancels a previous transaction by NSU (function 200) through the same start/continue
        /// loop. It then prints the customer and store receipts held in RespPgto. Success needs
        /// both final code 0 and, when receipts are printed, a successful print.
        /// </summary>
        public bool CancelamentoResgateDotz(ref clsOperTEF objOperTEF)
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
                _iFuncaoTEF = 200; // Cancelamento por NSU

                // The value is forced to zero and date, time and operator are taken from the
                // current cash movement. These fields on the caller's objOperTEF are overwritten.
                objOperTEF.dblValorPgto = 0;
                // Unlike the points transaction (yyyyMMdd), the cancellation sends the movement
                // date as day and month only.
                objOperTEF.sDataVenda = MovimentoCaixa.sDtMovimento.FormatarData("ddMM");
                objOperTEF.sHoraVenda = clsFuncoes.GetHora().FormatarData("HHmmss");
                objOperTEF.sOperador = MovimentoCaixa.sNomeOperador;

                byte[] bValor = Encoding.ASCII.GetBytes(objOperTEF.dblValorPgto.Formatar("N2") + '\0');
                byte[] bData = Encoding.ASCII.GetBytes(objOperTEF.sDataVenda + '\0');
                byte[] bHora = Encoding.ASCII.GetBytes(objOperTEF.sHoraVenda + '\0');
                byte[] bCupom = Encoding.ASCII.GetBytes(objOperTEF.sNrCupom + '\0');
                byte[] bOperador = Encoding.ASCII.GetBytes(objOperTEF.sOperador + '\0');
                byte[] bbuff2 = new byte[20000];

                _DisplayMensagens(ref objOperTEF, "", "");

                _iProxComando = 0;
                _iContinua = 0;
                _iTipoCampo = 0;
                _sIntTamanhoMinimo = 0;
                _sIntTamanhoMaximo = 0;
                _iTamanhoBuffer = 0;


                clsFuncoes.LogSistema("Iniciando Cancelamento TEF : " + objOperTEF.sNrCupom +
                    "\nData: " + objOperTEF.sDataVenda +
                    "\nHora: " + objOperTEF.sHoraVenda, false, false);

                string strRet = string.Empty;
                byte[] bRet = Encoding.ASCII.GetBytes(strRet + '\0');

                _intRetTEF = IniciaFuncaoSiTefInterativo(_iFuncaoTEF, bValor, bCupom, bData, bHora, bOperador, bRet);
                // Same round structure as EfetuaTransacoesDotz, but the terminal code is not
                // logged here.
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

                    if (clsFuncoes.getSO() == enumPlataformaSO.Linux)
                    {
                        Application.DoEvents();
                    }
                    _iTamanhoBuffer = 20000;
                    _intRetTEF = ContinuaFuncaoSiTefInterativo(ref _iProxComando, ref _iTipoCampo, ref _sIntTamanhoMinimo, ref _sIntTamanhoMaximo, _bBuffer, _iTamanhoBuffer, _iContinua);

                    _RotinaColeta(ref objOperTEF);
                }

                // Same code mapping as the points transaction, but messages are not logged.
                switch (_intRetTEF)
                {
                    case 0:
                        {
                            bRetorno = true;
                            break;
                        }
                    case -12:
                    case -6:
                        {
                            clsFuncoes.Informacao("Operação cancelada pelo cliente.");
                            break;
                        }
                    case -2:
                        {
                            // Here -2 always triggers cancel finalization, with no check of the
                            // NSU.
                            _FinalizaOperacaoTEF(enumCartaoStTEFFinaliza.eStTransacaoTEFCancela, objOperTEF.sNrCupom, objOperTEF.sDataVenda, objOperTEF.sHoraVenda);
                            break;
                        }
                    case -4:
                        {
                            clsFuncoes.Informacao("Falta de memória");
                            break;
                        }
                    case -5:
                        {
                            break;
                        }
                    default:
                        {
                            clsFuncoes.Informacao("Falha ao efetuar pagamento. \n Retorno SiTEF :" + _intRetTEF.ToString());
                            break;
                        }
                }
                _bCancelamentoOperador = false;
                if (objOperTEF.cmdCancel != null)
                {
                    objOperTEF.cmdCancel.Visible = false;
                    objOperTEF.cmdCancel.Enabled = false;
                }
                _DisplayMensagens(ref objOperTEF, "", "");

                // Receipts are appended as customer text, two newlines, then store text, into
                // "-tef.txt" and then printed.
                if (bRetorno)
                {
                    if (!_bTesteComunicacao)
                    {
                        clsComprovantes.AdicionaComprovante(objOperTEF.RespPgto.sComprovanteCliente + "\n\n" + objOperTEF.RespPgto.sComprovanteLoja,
                            "-tef.txt", false, false, false, true);
                        // Imprimindo comprovante TEF
                        if (!clsComprovantes.ImprimeComprovantes("-tef.txt", false, null))
                        {
                            // A print failure makes the method return false even though the
                            // library already reported the cancellation as completed.
                            return false;
                        }

                    }

                }
                return bRetorno;
            }
            catch (Exception e)
            {
                _bCancelamentoOperador = false;
                if (objOperTEF.cmdCancel != null)
                {
                    objOperTEF.cmdCancel.Visible = false;
                    objOperTEF.cmdCancel.Enabled = false;
                }
                _DisplayMensagens(ref objOperTEF, "", "");
                clsFuncoes.Informacao("Falha ao efetuar operações pagamento TEF \n" + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Appends one row per supported PBM as (code, description, code). dtPBMs must already have
        /// at least three compatible columns. The numeric code comes from GetHashCode on the enum
        /// member, which for an int-based enum equals its value. Always returns true.
        /// </summary>
        public bool ListaPBMs(ref DataTable dtPBMs)
        {
            dtPBMs.Rows.Add(new object[] { enumTpConv.PrevSaude.GetHashCode(), enumTpConv.PrevSaude.GetDescription(), enumTpConv.PrevSaude.GetHashCode() });
            dtPBMs.Rows.Add(new object[] { enumTpConv.VidaLink.GetHashCode(), enumTpConv.VidaLink.GetDescription(), enumTpConv.VidaLink.GetHashCode() });
            dtPBMs.Rows.Add(new object[] { enumTpConv.EPharma.GetHashCode(), enumTpConv.EPharma.GetDescription(), enumTpConv.EPharma.GetHashCode() });
            dtPBMs.Rows.Add(new object[] { enumTpConv.TransCenter.GetHashCode(), enumTpConv.TransCenter.GetDescription(), enumTpConv.TransCenter.GetHashCode() });
            dtPBMs.Rows.Add(new object[] { enumTpConv.FuncCard.GetHashCode(), enumTpConv.FuncCard.GetDescription(), enumTpConv.FuncCard.GetHashCode() });
            dtPBMs.Rows.Add(new object[] { enumTpConv.GlobalSaude.GetHashCode(), enumTpConv.GlobalSaude.GetDescription(), enumTpConv.GlobalSaude.GetHashCode() });
            // The Interplayers row is added only with this parameter on, and uses a fixed label
            // instead of the enum description.
            if (clsParametros.ATIVAR_CONCENTRADOR_PBM_V2)
            {
                dtPBMs.Rows.Add(new object[] { enumTpConv.Interplayers.GetHashCode(), "INTERPLAYERS", enumTpConv.Interplayers.GetHashCode() });
            }
            return true;
        }

        /// <summary>
        /// Maps a numeric PBM code to its enum member and description. The int-to-enum cast never
        /// throws, so an undefined code still becomes an enum value and its description is
        /// requested. On success intCdPBM is reset to 0; only an exception yields false.
        /// </summary>
        public bool RetornaNomePBM(ref int intCdPBM, ref enumTpConv eTpPBM, ref string sDsPBM)
        {
            try
            {
                enumTpConv pbm = enumTpConv.Nenhum;
                pbm = (enumTpConv)intCdPBM;
                eTpPBM = pbm;
                intCdPBM = 0;
                sDsPBM = pbm.GetDescription();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Delegates the whole recharge flow to _RecargaCelular.
        /// </summary>
        public bool EfetuaRecargaCelular(ref clsOperTEF objOperTEF)
        {
            return _RecargaCelular(ref objOperTEF);
        }

        /// <summary>
        /// Confirms or undoes a recharge with the given status, using the cupom, date and time on
        /// objOperTEF. Returns false if communication cannot be set up or an exception occurs,
        /// after showing the message.
        /// </summary>
        public bool FinalizaRecargaCelular(ref clsOperTEF objOperTEF, enumCartaoStTEFFinaliza eStsFinalizacao)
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
                // Result of the finalization is returned as is.
                bRetorno = _FinalizaOperacaoTEF(eStsFinalizacao, objOperTEF.sNrCupom, objOperTEF.sDataVenda, objOperTEF.sHoraVenda);
                return bRetorno;
            }
            catch (Exception e)
            {
                clsFuncoes.Informacao("Falha ao finalizar transação de Recarga TEF  \n" + e.Message);
                return bRetorno;
            }
        }

        /// <summary>
        /// Passes the function code and operation through to _GiftCard.
        /// </summary>
        public bool EfetuaGiftCard(int funcao, ref clsOperTEF objOperTEF)
        {
            return _GiftCard(funcao, ref objOperTEF);
        }

        /// <summary>
        /// Gift-card counterpart of FinalizaRecargaCelular: same setup check and finalization call,
        /// different failure message.
        /// </summary>
        public bool FinalizaGiftCard(ref clsOperTEF objOperTEF, enumCartaoStTEFFinaliza eStsFinalizacao)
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
                bRetorno = _FinalizaOperacaoTEF(eStsFinalizacao, objOperTEF.sNrCupom, objOperTEF.sDataVenda, objOperTEF.sHoraVenda);
                return bRetorno;
            }
            catch (Exception e)
            {
                clsFuncoes.Informacao("Falha ao finalizar transação de Gift Card TEF  \n" + e.Message);
                return bRetorno;
            }
        }

        public void DisplayMensagem(string strMensagem)
        {

        }

        /// <summary>
        /// Only a non-empty IP_SERV_TEF replaces the stored address and reconfigures communication;
        /// an empty parameter keeps the current setup.
        /// </summary>
        public void AtualizaIPServidorTEF()
        {
            if (!string.IsNullOrEmpty(clsParametros.IP_SERV_TEF))
            {
                _sEnderecoIP = clsParametros.IP_SERV_TEF;
                _ConfiguraComunicacao();
            }
        }

        /// <summary>
        /// Gets a security key from the opening key and BIN parameters, reads the PIN from the
        /// pinpad, obtains the customer PIN through SEObtemSenhaClienteDireto, and returns a
        /// trimmed slice of the captured text. Each step's result code is logged.
        /// </summary>
        public string CapturaSenhaPinPadSitef()
        {
            string retorno = string.Empty;
            string _sChaveAbertura = clsParametros.SITEF_SENHA_CHAVE_ABERTURA.Trim();
            string _sBin = clsParametros.SITEF_SENHA_BIN.Trim();
            var SenhaCapturada = string.Empty;
            var chaveSeguranca = new StringBuilder(64);
            var binTrabalho = new StringBuilder(_sBin);
            var chaveAbertura = new StringBuilder(_sChaveAbertura);
            var senhaAberta = new StringBuilder(20);
            var senhaCapturada = new StringBuilder(20);
            var resultado = new StringBuilder(2);
            var resultado2 = new StringBuilder(2);

            // The result buffer has room for two characters; "00" counts as success for this step.
            SEObtemChaveSeguranca(chaveSeguranca, binTrabalho, chaveAbertura, resultado);
            var resultadoByte = Encoding.ASCII.GetBytes(resultado.ToString());
            // Compares only the first two ASCII characters of the result. A shorter result is
            // compared whole and so never equals "00".
            var resultadoString = resultadoByte.Length >= 2 ? Encoding.ASCII.GetString(resultadoByte, 0, 2) : resultado.ToString();
            if( resultadoString != "00" )
            {
                clsFuncoes.Critica("Não foi possível obter chave de segurança para captura de senha PinPad");
            }
            clsFuncoes.LogSistema("SEObtemChaveSeguranca: " + resultadoString, false, false);
            var senhaClienteDireto = LeSenhaDireto(chaveSeguranca, senhaAberta);
            // Uses the same security and opening keys as the first step, so both calls must
            // receive the same chaveSeguranca and chaveAbertura objects in this order.
            SEObtemSenhaClienteDireto(senhaCapturada, senhaAberta, chaveSeguranca, chaveAbertura, resultado2);
            var resultado2Byte = Encoding.ASCII.GetBytes(resultado2.ToString());
            var resultado2String = resultado2Byte.Length >= 2 ? Encoding.ASCII.GetString(resultado2Byte, 0, 2) : resultado2.ToString();
            if (resultado2String != "00")
            {
                clsFuncoes.Critica("Não foi possível obter senha do cliente pelo PinPad");
            }
            clsFuncoes.LogSistema("SEObtemSenhaClienteDireto: " + resultado2String, false, false);

            // The returned PIN is the Mid(2, 18) slice of the captured buffer, with surrounding
            // spaces removed.
            SenhaCapturada = senhaCapturada.ToString().Mid(2, 18);
            retorno = SenhaCapturada.Trim();
            return retorno;
        }

        /// <summary>
        /// Derives a number from the current local date and time down to the minute, so two calls
        /// within the same minute give the same token.
        /// </summary>
        private static Int32 CalculateTokenA()
        {
            DateTime now = DateTime.Now;

            Int32 fixedToken = now.Year % 100;
            Int32 month = now.Month;
            Int32 day = now.Day;
            Int32 hour = now.Hour;
            Int32 minute = now.Minute;

            // Example with year%100 = 24, month 3, day 15, hour 10, minute 7: part =
            // 24*3*15*11*8*8 = 760320.
            Int32 part = fixedToken * month * day * (hour + 1) * (minute + 1) * (minute + 1);
            // Depends only on the minute. It ranges from 17 (minutes 0 and 30) to 53014 (minutes
            // 29 and 59); for minute 7 it is 17+827+2531+2*11777 = 26929.
            Int32 rest = 17 + (minute % 2) * 827 + (minute % 3) * 2531 + (minute % 5) * 11777;

            // With the example values, 760320 % 26929 = 6308. When part is non-negative the result
            // lies in [0, rest).
            return part % rest;
        }

        /// <summary>
        /// Captures the PIN through the platform's PayKit collection function, using the
        /// minute-based token A and token B from the resources. The output buffer is read as a
        /// null-terminated string. Every failure is logged with its stack trace and leaves retorno
        /// empty, so the method never throws.
        /// </summary>
        public string CapturaSenhaPinPadKit()
        {
            string retorno = string.Empty;

            // Método para captura de senha do cliente PayKit
            try
            {
                // Calcula o token A de identificação de operação
                Int32 tokenA = CalculateTokenA();
                // Token B is sent as raw ASCII bytes along with its byte count.
                Byte[] tokenB = System.Text.Encoding.ASCII.GetBytes(PDVNFCe.Properties.Resources.TokenBPayKit);
                Int32 tamTokenB = tokenB.Length;
                // The native function writes at most 16 bytes here, so the PIN text can be at most
                // 16 characters.
                Byte[] buffOutput = new Byte[16];

                // Chama a função de captura de senha conforme o SO
                Int32 retColetaSenha = clsFuncoes.getSO() == enumPlataformaSO.Windows ? 
                    ColetaSenhaPayKitWindows(tokenA, tokenB, tamTokenB, buffOutput) : 
                    ColetaSenhaPayKitLinux(tokenA, tokenB, tamTokenB, buffOutput);

                // Verifica se encontrou o byte nulo (0) para finalizar a string
                Int32 tamanhoReal = Array.IndexOf(buffOutput, (byte)0);
                // If no terminating zero is found, all 16 bytes are taken as text.
                if (tamanhoReal == -1)
                    tamanhoReal = buffOutput.Length;

                retorno = System.Text.Encoding.ASCII.GetString(buffOutput, 0, tamanhoReal);

            }
            catch (DllNotFoundException dllEx)
            {
                clsFuncoes.LogSistema("Método CapturaSenhaPinPadKit - DLL não encontrada: " + dllEx.Message, false, false);
                clsFuncoes.LogSistema("StackTrace: " + dllEx.StackTrace, false, false);
            }
            catch (EntryPointNotFoundException entryEx)
            {
                clsFuncoes.LogSistema("Método CapturaSenhaPinPadKit - Função não encontrada na DLL: " + entryEx.Message, false, false);
                clsFuncoes.LogSistema("StackTrace: " + entryEx.StackTrace, false, false);
            }
            catch (BadImageFormatException imgEx)
            {
                clsFuncoes.LogSistema("Método CapturaSenhaPinPadKit - Incompatibilidade x86/x64: " + imgEx.Message, false, false);
                clsFuncoes.LogSistema("StackTrace: " + imgEx.StackTrace, false, false);
            }
            catch (AccessViolationException accessEx)
            {
                clsFuncoes.LogSistema("Método CapturaSenhaPinPadKit - Violação de acesso à memória: " + accessEx.Message, false, false);
                clsFuncoes.LogSistema("StackTrace: " + accessEx.StackTrace, false, false);
            }
            catch (System.Runtime.InteropServices.SEHException sehEx)
            {
                // SEHException derives from ExternalException, so this handler has to come before
                // the ExternalException one; the compiler rejects the reverse order.
                clsFuncoes.LogSistema($"Método CapturaSenhaPinPadKit - Exceção estruturada (SEH): {sehEx.Message} - Código: {sehEx.ErrorCode}", false, false);
                clsFuncoes.LogSistema("StackTrace: " + sehEx.StackTrace, false, false);
            }
            catch (System.Runtime.InteropServices.ExternalException extEx)
            {
                clsFuncoes.LogSistema($"Método CapturaSenhaPinPadKit - Erro externo da DLL: {extEx.Message} - Código: {extEx.ErrorCode}", false, false);
                clsFuncoes.LogSistema("StackTrace: " + extEx.StackTrace, false, false);
            }
            catch (Exception err)
            {
                clsFuncoes.LogSistema("Método CapturaSenhaPinPadKit - Erro: " + err.GetType().Name + " - " + err.Message, false, false);
                clsFuncoes.LogSistema("StackTrace: " + err.StackTrace, false, false);
                if (err.InnerException != null)
                    clsFuncoes.LogSistema("InnerException: " + err.InnerException.Message, false, false);
            }

            // Both the success and the failure paths reach this cleanup of the collected text.
            return clsFuncoes.LimpaNumeros(retorno);
        }

        /// <summary>
        /// Asks the pinpad a yes/no question. 0 is Sim, 1 is Nao, and any other return, including
        /// errors, is also treated as Sim.
        /// </summary>
        public enumRespostaPinpad CapturaSimNaoPinPad(string strMensagem)
        {
            switch (LeSimNaoPinPad(strMensagem))
            {
                case 0:
                    return enumRespostaPinpad.Sim;
                case 1:
                    return enumRespostaPinpad.Nao;
                default:
                    return enumRespostaPinpad.Sim;
            }
        }
    }
}
