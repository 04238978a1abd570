using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;

namespace PDVNFCe.TEF
{
    /// <summary>
    /// Configuração da CliSiTef, membros de iTEF e as funções da biblioteca CliSiTef.
    /// </summary>
    public partial class CliSitefAPI
    {
        private const string _DllCliSitef = "CliSiTef32I.dll";

        private int _intRetTEF = 0;
        private bool _bTEFConfigurado = false;
        private string _sEnderecoIP = string.Empty;
        private string _sIdTerminalTEF = string.Empty;
        private string _sCdEmpTEF = string.Empty;
        private Label _LabelMsg = new Label();
        private int _TpComprovante = 0;
        private Dictionary<string, string> _dicVersaoArq;
        private SortedList ListBandeirasCredito;
        private SortedList ListBandeirasDebito;

        public enumGerenciadorTEF TipoTEF
        {
            get { return this._TipoTEF; }
        }

        public Dictionary<string, string> VersaoArquivos
        {
            get { return this._dicVersaoArq; }
            set { this._dicVersaoArq = value; }
        }

        public bool IniciaComunicacao()
        {
            this._sEnderecoIP = clsParametros.IP_SERV_TEF;
            // Configuration has to succeed before the pinpad is checked.
            if (!_ConfiguraComunicacao())
                return false;

            return _PinPadConectado(true);
        }

        public bool FinalizaComunicacao()
        {
            // This only clears the flag; the next operation runs the whole configuration again.
            _bTEFConfigurado = false;
            return true;
        }

        public void Dispose()
        {
            FinalizaComunicacao();
        }

        /// <summary>
        /// Configura a CliSiTef com o servidor (IP_SERV_TEF), a loja (CD_EMP_TEF_SCOPE) e o terminal (PDV_CX.id_term_tef).
        /// </summary>
        private bool _ConfiguraComunicacao()
        {
            daPersistClass ClassePersiste = new daPersistClass(clsObjetos.CN);
            PDV_CX tCaixa = new PDV_CX();
            DataSet ds = new DataSet();

            try
            {
                _bTEFConfigurado = false;
                _sCdEmpTEF = clsParametros.CD_EMP_TEF_SCOPE.Formatar("00000000");

                tCaixa.cd_emp = clsObjetos.intCdEmp;
                tCaixa.cd_filial = clsObjetos.intCdFilial;
                tCaixa.cd_cx = clsObjetos.intNrCaixa;
                // When the cash register row is not found, the terminal id keeps whatever an
                // earlier call left in it.
                if (ClassePersiste.Get(ref tCaixa, ref ds, "id_term_tef"))
                {
                    _sIdTerminalTEF = ds.Tables[0].Rows[0]["id_term_tef"].ToString().Trim();
                }

                if (string.IsNullOrEmpty(_sEnderecoIP) || string.IsNullOrEmpty(_sIdTerminalTEF))
                {
                    clsFuncoes.Critica("Servidor SiTef (IP_SERV_TEF) ou terminal TEF do caixa (id_term_tef) não informado.");
                    return false;
                }

                _intRetTEF = ConfiguraIntSiTefInterativo(_sEnderecoIP, _sCdEmpTEF, _sIdTerminalTEF, 0);
                clsFuncoes.LogSistema("ConfiguraIntSiTefInterativo: " + _sEnderecoIP + " Loja: " + _sCdEmpTEF + " Terminal: " + _sIdTerminalTEF + " Retorno: " + _intRetTEF, false);
                // On a non-zero return _bTEFConfigurado stays false, so the next pinpad read tries
                // to configure again.
                if (_intRetTEF != 0)
                {
                    clsFuncoes.Critica("Falha ao configurar a comunicação com o SiTef.\nRetorno TEF: " + _intRetTEF + "\nVerifique o arquivo CliSiTef.ini");
                    return false;
                }

                // The version list is rebuilt on every configuration. It holds an entry only when
                // the library file sits in the current directory.
                _dicVersaoArq = new Dictionary<string, string>();
                string sArquivo = Path.Combine(Environment.CurrentDirectory, clsFuncoes.getSO() == enumPlataformaSO.Windows ? _DllCliSitef : "libclisitef.so");
                if (File.Exists(sArquivo))
                    _dicVersaoArq.Add(Path.GetFileName(sArquivo), FileVersionInfo.GetVersionInfo(sArquivo).FileVersion);

                _bTEFConfigurado = true;
                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("CliSitefAPI._ConfiguraComunicacao " + ex, false);
                clsFuncoes.Critica("Falha ao carregar a biblioteca CliSiTef.");
                return false;
            }
        }

        /// <summary>
        /// Responde uma coleta com o dado já informado na operação (campos da PBM); o que não se conhece é pedido na tela de coleta.
        /// </summary>
        private void _ColetaAutomatica(ref clsOperTEF objOperTEF)
        {
            string sResposta = null;

            // Only these two field types can be answered from the PBM data. Any other type, or an
            // empty value, falls back to the collection screen.
            if (_iTipoCampo == 4014)
                sResposta = objOperTEF.RespAutPBM.sDadosComplementaresDigitados;
            else if (_iTipoCampo == 4031)
                sResposta = objOperTEF.RespAutPBM.sCodigoOperadoraSel;

            if (string.IsNullOrEmpty(sResposta))
            {
                _IniciaColeta(MensagemTelaColeta, TypeCode.String, ref objOperTEF);
                return;
            }

            _strBuffer = sResposta + "\0";
            // The response text is null-terminated so the library reads only the answer and
            // ignores the padding after it.
            _bBuffer = Encoding.UTF8.GetBytes(_strBuffer.PadRight(20000 - _strBuffer.Length, ' '));
        }

        /// <summary>
        /// Lê o dado pedido (CPF, CNPJ, telefone, senha ou token) digitado no pinpad, pela função 789 da CliSiTef.
        /// </summary>
        public bool LeDadosPinPad(ref clsDadosPinPad objDadosPinPad)
        {
            try
            {
                // This connects on first use. It fails without calling the library when
                // configuration or the pinpad check fails.
                if (!_bTEFConfigurado)
                {
                    if (!IniciaComunicacao())
                        return false;
                }

                // Date and time come from the same timestamp, so they always agree: the first 8
                // characters are the date and the last 6 are the time.
                string sAgora = DateTime.Now.ToString("yyyyMMddHHmmss");
                string sTipo = ((int)objDadosPinPad.etpDadosColeta).ToString();

                // The shared state is reset on every call, so a previous exchange cannot leak into
                // this one.
                _iProxComando = 0;
                _iTipoCampo = 0;
                _iContinua = 0;
                _iTamanhoBuffer = 20000;
                _intRetTEF = IniciaFuncaoSiTefInterativo(789, Encoding.ASCII.GetBytes("0\0"), Encoding.ASCII.GetBytes("0\0"),
                                                         Encoding.ASCII.GetBytes(sAgora.Substring(0, 8) + "\0"), Encoding.ASCII.GetBytes(sAgora.Substring(8) + "\0"),
                                                         Encoding.ASCII.GetBytes("\0"), Encoding.ASCII.GetBytes("\0"));

                Array.Clear(_bBuffer, 0, _bBuffer.Length);
                while (_intRetTEF == 10000)
                {
                    _intRetTEF = ContinuaFuncaoSiTefInterativo(ref _iProxComando, ref _iTipoCampo, ref _sIntTamanhoMinimo, ref _sIntTamanhoMaximo, _bBuffer, _iTamanhoBuffer, _iContinua);
                    // The loop keeps going only while the library returns 10000. Any other value
                    // ends it and becomes the result checked below.
                    if (_intRetTEF != 10000)
                        break;

                    string sBuffer = Encoding.ASCII.GetString(_bBuffer).Split('\0')[0].Trim();
                    // The buffer is cleared after reading, so the next call sends an empty answer
                    // unless a case below fills it.
                    Array.Clear(_bBuffer, 0, _bBuffer.Length);
                    switch (_iProxComando)
                    {
                        // Only a non-empty buffer replaces the typed data, so the last non-empty
                        // value wins.
                        case 0:
                            if (sBuffer.Length > 0)
                                objDadosPinPad.sDadosDigitados = sBuffer;
                            break;
                        case 1:
                        case 2:
                        case 3:
                            if (objDadosPinPad.LabelMsgOperador != null)
                            {
                                objDadosPinPad.LabelMsgOperador.Text = sBuffer;
                                objDadosPinPad.LabelMsgOperador.Refresh();
                            }
                            break;
                        case 29:
                        case 30:
                            // For these commands the answer written back is the numeric code of
                            // the requested data type, null-terminated.
                            byte[] bTipo = Encoding.ASCII.GetBytes(sTipo + "\0");
                            Array.Copy(bTipo, _bBuffer, bTipo.Length);
                            break;
                    }
                    // -1 is passed only when the operator asked to cancel; otherwise 0 lets the
                    // exchange go on.
                    _iContinua = _bCancelamentoOperador ? -1 : 0;
                }

                // Success needs both a final return of 0 and some typed data. A zero return with
                // nothing typed still counts as failure.
                return _intRetTEF == 0 && !string.IsNullOrEmpty(objDadosPinPad.sDadosDigitados);
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("CliSitefAPI.LeDadosPinPad " + ex, false);
                return false;
            }
        }

        public void DisplayMensagemPinpad(string strMensagem)
        {
            try
            {
                // Exceptions, for example when the library cannot be loaded, are logged and not
                // thrown to the caller.
                EscreveMensagemPermanentePinPad(strMensagem);
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("CliSitefAPI.DisplayMensagemPinpad " + ex.Message, false);
            }
        }

        [DllImport(_DllCliSitef, CharSet = CharSet.Ansi)]
        private static extern int ConfiguraIntSiTefInterativo(string IPSiTef, string IdLoja, string IdTerminal, short Reservado);

        /// <summary>
        /// The byte-array arguments are passed as-is, so every caller has to null-terminate them.
        /// </summary>
        [DllImport(_DllCliSitef)]
        private static extern int IniciaFuncaoSiTefInterativo(int Funcao, byte[] Valor, byte[] CupomFiscal, byte[] DataFiscal, byte[] HoraFiscal, byte[] Operador, byte[] ParamAdic);

        [DllImport(_DllCliSitef)]
        private static extern int ContinuaFuncaoSiTefInterativo(ref int ProximoComando, ref int TipoCampo, ref short TamanhoMinimo, ref short TamanhoMaximo, byte[] Buffer, int TamBuffer, int Continua);

        [DllImport(_DllCliSitef)]
        private static extern void FinalizaTransacaoSiTefInterativo(int Confirma, byte[] CupomFiscal, byte[] DataFiscal, byte[] HoraFiscal);

        [DllImport(_DllCliSitef)]
        private static extern int IniciaFuncaoSiTefInterativoConsultaVidalink(byte[] CodigoAutorizacao, byte[] TipoConsulta, byte[] CupomFiscal, byte[] DataFiscal, byte[] HoraFiscal, byte[] Operador);

        [DllImport(_DllCliSitef)]
        private static extern int IniciaFuncaoSiTefInterativoVendaVidalink(byte[] CodigoAutorizacao, int QtdeProdutos, byte[] CupomFiscal, byte[] DataFiscal, byte[] HoraFiscal, byte[] Operador);

        [DllImport(_DllCliSitef)]
        private static extern int InformaProdutoVendaVidalink(int Indice, byte[] CodigoProduto, int Quantidade, byte[] ValorVenda);

        [DllImport(_DllCliSitef)]
        private static extern int VerificaPresencaPinPad();

        [DllImport(_DllCliSitef, CharSet = CharSet.Ansi)]
        private static extern int LeSimNaoPinPad(string Mensagem);

        [DllImport(_DllCliSitef, CharSet = CharSet.Ansi)]
        private static extern int EscreveMensagemPermanentePinPad(string Mensagem);

        [DllImport(_DllCliSitef, CharSet = CharSet.Ansi)]
        private static extern int LeSenhaDireto(StringBuilder ChaveSeguranca, StringBuilder SenhaCliente);

        [DllImport(_DllCliSitef, CharSet = CharSet.Ansi)]
        private static extern void SEObtemChaveSeguranca(StringBuilder ChaveSeguranca, StringBuilder BinTrabalho, StringBuilder ChaveAbertura, StringBuilder Resultado);

        [DllImport(_DllCliSitef, CharSet = CharSet.Ansi)]
        private static extern void SEObtemSenhaClienteDireto(StringBuilder SenhaCliente, StringBuilder SenhaAberta, StringBuilder ChaveSeguranca, StringBuilder ChaveAbertura, StringBuilder Resultado);

        /// <summary>
        /// Both imports bind the same entry point under different library names; only the one for
        /// the running platform can load.
        /// </summary>
        [DllImport("PayKit.dll", EntryPoint = "ColetaSenhaPayKit")]
        private static extern int ColetaSenhaPayKitWindows(int TokenA, byte[] TokenB, int TamTokenB, byte[] Saida);

        [DllImport("libpaykit.so", EntryPoint = "ColetaSenhaPayKit")]
        private static extern int ColetaSenhaPayKitLinux(int TokenA, byte[] TokenB, int TamTokenB, byte[] Saida);
    }
}
