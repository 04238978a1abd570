/*
 * Drives a receipt printer through the native DarumaFrameWork.dll by P/Invoke, as the iECNFs
 * implementation. AbrePorta has to run first: it reads the "ECFNaoDisp" setting, checks that the
 * library file is present, detects the port and sets printer registers. Text and QR codes are
 * wrapped in tag markup and sent through EnviaParaImpressao, which shows an error dialog on
 * failure. After a successful send, or whenever the printer is marked unavailable, the plain
 * content is passed to clsImpSoftwareBasico.AtualizaMFD. The booImpNaoDisp flag is shared by the
 * other methods, which skip the library and report success while it is set.
 */
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace PDVNFCe.ECNFs
{
    class clsImpDaruma : iECNFs
    {
        /// <summary>
        /// Holds the last native return code from AbrePorta, AbrirGaveta and LeStatus.
        /// EnviaParaImpressao declares a local of the same name, so printing calls leave this field
        /// unchanged.
        /// </summary>
        private int intRet = 0;
        /// <summary>
        /// While true, the printing, cutting and drawer methods skip the native library and return
        /// true. It is set from configuration in AbrePorta or through ImpressoraNaoDisp.
        /// </summary>
        private bool booImpNaoDisp = false;
        /// <summary>
        /// Becomes true only after AbrePorta has finished its register setup.
        /// </summary>
        private bool booAbriuPorta = false;
        private enumImpFabricante _eFabricante = enumImpFabricante.Daruma;
        /// <summary>
        /// Maps the library file name to its file version. It stays null until ValidaDlls runs and
        /// is replaced by a new dictionary on each run.
        /// </summary>
        private Dictionary<string, string> _dicVersaoArq;

        #region Imports

        /// <summary>
        /// The methods in this region are the native entry points. The return codes of those called
        /// here are compared with enumRetDaruma values, except eBuscarPortaVelocidade, which is
        /// compared with 1.
        /// </summary>
        [DllImport("DarumaFrameWork.dll")]
        public static extern int iEnviarBMP_DUAL_DarumaFramework(string stArqOrigem);

        [DllImport("DarumaFrameWork.dll")]
        public static extern int iImprimirArquivo_DUAL_DarumaFramework(string stPath);

        [DllImport("DarumaFrameWork.dll")]
        public static extern int iAcionarGaveta_DUAL_DarumaFramework();

        [DllImport("DarumaFrameWork.dll", EntryPoint = "rStatusGaveta_DUAL_DarumaFramework")]
        public static extern int rStatusGaveta_DUAL_DarumaFramework(ref int iStatusGaveta);

        [DllImport("DarumaFrameWork.dll", EntryPoint = "rStatusDocumento_DUAL_DarumaFramework")]
        public static extern int rStatusDocumento_DUAL_DarumaFramework();

        [DllImport("DarumaFrameWork.dll")]
        public static extern int rStatusImpressora_DUAL_DarumaFramework();

        [DllImport("DarumaFrameWork.dll", EntryPoint = "rConsultaStatusImpressora_DUAL_DarumaFramework")]
        public static extern int rConsultaStatusImpressora_DUAL_DarumaFramework(string stIndice, string stTipoRetorno, StringBuilder rRetorno);

        [DllImport("DarumaFrameWork.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int regVelocidade_DUAL_DarumaFramework(string stParametro);

        [DllImport("DarumaFrameWork.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int regTermica_DUAL_DarumaFramework(string stParametro);

        [DllImport("DarumaFrameWork.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int regTabulacao_DUAL_DarumaFramework(string stParametro);

        [DllImport("DarumaFrameWork.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int regPortaComunicacao_DUAL_DarumaFramework(string stParametro);

        [DllImport("DarumaFrameWork.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int regModoGaveta_DUAL_DarumaFramework(string stParametro);

        [DllImport("DarumaFrameWork.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int regLinhasGuilhotina_DUAL_DarumaFramework(string stParametro);

        [DllImport("DarumaFrameWork.dll")]
        public static extern int regEnterFinal_DUAL_DarumaFramework(string stParametro);

        [DllImport("DarumaFrameWork.dll")]
        public static extern int regAguardarProcesso_DUAL_DarumaFramework(string stParametro);
        
        [DllImport("DarumaFrameWork.dll")]
        public static extern int iImprimirTexto_DUAL_DarumaFramework(string stTexto, int iTam);

        [DllImport("DarumaFrameWork.dll", EntryPoint = "iAutenticarDocumento_DUAL_DarumaFramework", CallingConvention = CallingConvention.StdCall)]
        public static extern int iAutenticarDocumento_DUAL_DarumaFramework(string stTexto, string stLocal, string stTimeOut);

        [DllImport("DarumaFrameWork.dll", EntryPoint = "regCodePageAutomatico_DUAL_DarumaFramework", CallingConvention = CallingConvention.StdCall)]
        public static extern int regCodePageAutomatico_DUAL_DarumaFramework(string stParametro);

        [DllImport("DarumaFrameWork.dll", EntryPoint = "regZeroCortado_DUAL_DarumaFramework", CallingConvention = CallingConvention.StdCall)]
        public static extern int regZeroCortado_DUAL_DarumaFramework(string stParametro);

        [DllImport("DarumaFrameWork.dll", EntryPoint = "rStatusGuilhotina_DUAL_DarumaFramework", CallingConvention = CallingConvention.StdCall)]
        public static extern int rStatusGuilhotina_DUAL_DarumaFramework();

        [DllImport("DarumaFrameWork.dll", EntryPoint = "iImprimirBMP_DUAL_DarumaFramework")]
        public static extern int iImprimirBMP_DUAL_DarumaFramework(string stArqOrigem);

        [DllImport("DarumaFrameWork.dll", EntryPoint = "eGerarQrCodeArquivo_DUAL_DarumaFramework")]
        public static extern int eGerarQrCodeArquivo_DUAL_DarumaFramework(string stPath, string stCodigo);

        [DllImport("DarumaFrameWork.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int eBuscarPortaVelocidade_DUAL_DarumaFramework();

        [DllImport("DarumaFrameWork.dll", EntryPoint = "iConfigurarGuilhotina_DUAL_DarumaFramework", CallingConvention = CallingConvention.StdCall)]
        public static extern int iConfigurarGuilhotina_DUAL_DarumaFramework(string iHabilitar, string iQtdeLinha);
        
        [DllImport("DarumaFrameWork.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int eDefinirProduto_Daruma(string sProduto);

        #endregion

        #region Propriedades
        public enumImpFabricante Fabricante
        {
            get
            {
                return _eFabricante;
            }

            set
            {
                _eFabricante = value;
            }
        }

        /// <summary>
        /// Exposes the dictionary filled by ValidaDlls, so it reflects the last AbrePorta call that
        /// got as far as the library check.
        /// </summary>
        public Dictionary<string, string> VersaoArquivos
        {
            get
            {
                return _dicVersaoArq;
            }

            set
            {
                _dicVersaoArq = value;
            }
        }

        public bool ImpressoraNaoDisp
        {
            get
            {
                return booImpNaoDisp;
            }

            set
            {
                booImpNaoDisp = value;
            }
        }
        #endregion

        /// <summary>
        /// Returns true without touching the library when the printer is configured as unavailable.
        /// booMostraMsg only suppresses the port-failure dialog; a missing library file is always
        /// reported by ValidaDlls.
        /// </summary>
        public bool AbrePorta(string strPortaImp, enumImpVelocidadePorta eVelocidadeImp, bool booMostraMsg = true)
        {
            // Reads the setting again on each call, passing false as the default, so a change in
            // configuration takes effect on the next open.
            booImpNaoDisp = clsFuncoes.GetConfig("Impressora", "ECFNaoDisp", false).ToBool();

            clsFuncoes.LogSistema("ECFNaoDisp = " + booImpNaoDisp.ToString());

            // Returns before ValidaDlls runs, so VersaoArquivos is not refreshed in this mode.
            if (booImpNaoDisp)
                return true;

            if (!ValidaDlls())
                return false;

            // Only a return of exactly 1 counts as having found the port. Any other value ends the
            // open with false and leaves booAbriuPorta unchanged.
            intRet = eBuscarPortaVelocidade_DUAL_DarumaFramework();

            if (intRet != 1)
            {
                if (booMostraMsg)
                    clsFuncoes.Critica("Problemas ao abrir a porta de comunicação, Impressora desligada!");
                return false;
            }

            // The results of these setup calls do not affect the value AbrePorta returns.
            eDefinirProduto_Daruma("DUAL");

            regAguardarProcesso_DUAL_DarumaFramework("0");
            regTermica_DUAL_DarumaFramework("1");
            regCodePageAutomatico_DUAL_DarumaFramework("1");

            // GetHashCode on an enum yields its underlying integer. A member whose value is 0
            // therefore sends nothing and keeps the speed the library already has.
            if (eVelocidadeImp.GetHashCode() > 0)
            {
                intRet = regVelocidade_DUAL_DarumaFramework(eVelocidadeImp.GetHashCode().ToString());
            }

            // Passes "1" as iHabilitar and "2" as iQtdeLinha.
            intRet = iConfigurarGuilhotina_DUAL_DarumaFramework("1", "2");

            booAbriuPorta = true;

            return true;
        }

        /// <summary>
        /// Returns true on both paths without calling the library.
        /// </summary>
        public bool FecharPorta()
        {
            if (booImpNaoDisp)
                return true;

            return true;
        }

        public bool ImprimeCodigoBarras(string strBuffer, enumImpTextAlign eTextAlign = enumImpTextAlign.Center)
        {

            return true;
        }

        /// <summary>
        /// Wraps the text in tags from the inside out: italic, underline, expanded, bold, then
        /// font, then alignment. For example, "X" in bold and italic, with the normal font and
        /// centred, becomes
        /// "&lt;ce&gt;&lt;n&gt;&lt;b&gt;&lt;i&gt;X&lt;/i&gt;&lt;/b&gt;&lt;/n&gt;&lt;/ce&gt;". Left
        /// alignment and any font value not listed add no tag.
        /// </summary>
        public bool ImprimeTexto(string strBuffer, enumImpTpFonte eTpFonte = enumImpTpFonte.TpFonteNormal,
                                 int intItalico = 0, int intSublinhado = 0,
                                 int intExpandido = 0, int intNegrito = 0,
                                 enumImpTextAlign eTextAlign = enumImpTextAlign.Left, int intTamFont = 0, bool imprimeLogoBeltaroCabecalho = false, bool imprimeLogoBeltaroRodape = false)
        {
            string ComandoParaImpressao = string.Empty;
            
            // An empty string returns true and is not recorded by AtualizaMFD. A null buffer does
            // not match this check.
            if (strBuffer == "")
                return true;

            if (booImpNaoDisp)
            {
                // In unavailable mode the raw text is still recorded, so that record stays
                // complete without a printer.
                clsImpSoftwareBasico.AtualizaMFD(strBuffer);
                return true;
            }

            ComandoParaImpressao = strBuffer;


            if (intItalico != 0) ComandoParaImpressao = "<i>" + ComandoParaImpressao + "</i>";
            if (intSublinhado != 0) ComandoParaImpressao = "<s>" + ComandoParaImpressao + "</s>";
            if (intExpandido != 0) ComandoParaImpressao = "<e>" + ComandoParaImpressao + "</e>";
            if (intNegrito != 0) ComandoParaImpressao = "<b>" + ComandoParaImpressao + "</b>";

            switch (eTpFonte)
            {
                case enumImpTpFonte.TpFonteCondensado:
                    ComandoParaImpressao = "<c>" + ComandoParaImpressao + "</c>";
                    break;
                case enumImpTpFonte.TpFonteNormal:
                    ComandoParaImpressao = "<n>" + ComandoParaImpressao + "</n>";
                    break;
                case enumImpTpFonte.TpFonteElite:
                    ComandoParaImpressao = "<fe>" + ComandoParaImpressao + "</fe>";
                    break;
            }

            switch (eTextAlign)
            {
                case enumImpTextAlign.Center:
                    ComandoParaImpressao = "<ce>" + ComandoParaImpressao + "</ce>";
                    break;
                case enumImpTextAlign.Right:
                    ComandoParaImpressao = "<ad>" + ComandoParaImpressao + "</ad>";
                    break;
            }
            bool ret = EnviaParaImpressao(ComandoParaImpressao, "Falha ao imprimir texto na impressora.");
            // Records the original text, not the tagged command, and only after the library
            // reports success.
            if (ret) clsImpSoftwareBasico.AtualizaMFD(strBuffer);
            return ret;
        }

        /// <summary>
        /// Sends a tagged command with 0 as the size argument. Only RetDarumaOk counts as success.
        /// Any other code adds its description to the caller's message and shows it in a dialog
        /// before returning false.
        /// </summary>
        private bool EnviaParaImpressao(String strComandoParaImpressao, String strMensagemCasoErro)
        {
            StringBuilder Mensagem = new StringBuilder(strMensagemCasoErro + "\n");

            int intRet = iImprimirTexto_DUAL_DarumaFramework(strComandoParaImpressao, 0);

            if(intRet == (int)enumRetDaruma.RetDarumaOk)
            {
                return true;
            }
            else
            {
                Mensagem.Append(RetornaDescricaoDoErro(intRet));

                clsFuncoes.Critica("Daruma DLL Framework", Mensagem.ToString());

                return false;
            }
        }
        /// <summary>
        /// Returns the text for a known code. Codes not listed in the switch give an empty string,
        /// so the dialog then shows only the caller's message.
        /// </summary>
        private string RetornaDescricaoDoErro(int intCodigoErro)
        {
            StringBuilder Mensagem = new StringBuilder("");

            switch (intCodigoErro)
            {
                case (int)enumRetDaruma.RetDarumaComErroDeEnvio:
                    Mensagem.Append(" 00: Erro de comunicação, não foi possível enviar o método.");
                    break;
                case (int)enumRetDaruma.RetDarumaOk:
                    Mensagem.Append(" 01: OK, Sucesso ao enviar o método. ");
                    break;
                case (int)enumRetDaruma.RetChaveRegistroEValorInvalida:
                    Mensagem.Append("-01: Erro de atualização de Chave.");
                    break;
                case (int)enumRetDaruma.RetLinhasEColunasInvalidas:
                    Mensagem.Append("-02: Linhas e Colunas inválidas.");
                    break;
                case (int)enumRetDaruma.RetChaveOuValorNaoEncontrados:
                    Mensagem.Append("-04: A chave ou Valor no Arquivo do Registro(Registry) não foi encontada.");
                    break;
                case (int)enumRetDaruma.RetDarumaOffLine:
                    Mensagem.Append("-50: Impressora OFF-LINE.");
                    break;
                case (int)enumRetDaruma.RetDarumaSemPapel:
                    Mensagem.Append("-51: Impressora sem papel.");
                    break;
                case (int)enumRetDaruma.RetDarumaInicializando:
                    Mensagem.Append("-52: Impressora inicializando.");
                    break;
                case (int)enumRetDaruma.RetDarumaGenerico:
                    Mensagem.Append("-27: Erro Genérico.");
                    break;
                case (int)enumRetDaruma.RetDarumaTampaAberta:
                    Mensagem.Append("-54: Tampa aberta. ");
                    break;
                case (int)enumRetDaruma.RetMetodoNaoExecutadoParametroInvalido:
                    Mensagem.Append("-99: Método não executado, parâmetro inválido.");
                    break;

            }
            return Mensagem.ToString();
        }

        /// <summary>
        /// Always returns true. The fire and status results go only to the log, with status 0
        /// written as "Fechada" and any other value as "Aberta".
        /// </summary>
        public bool AbrirGaveta()
        {
            int intStatusGaveta = 0;

            if (booImpNaoDisp)
                return true;

            /* Efetua a abertura da gaveta de dinheiro e retorna em intRet um valor numerico */
            intRet = iAcionarGaveta_DUAL_DarumaFramework();

            /* Teste de retorno */
            clsFuncoes.LogSistema("Gaveta Acionada - Retorno: " + RetornaDescricaoDoErro(intRet));

            /* Consulta o estado atual da gaveta de dinheiro */
            /* Registra no log o estado atual da gaveta de dinheiro */
            intRet = rStatusGaveta_DUAL_DarumaFramework(ref intStatusGaveta);

            /* Teste de retorno */
            clsFuncoes.LogSistema("Gaveta Status : " + ((intStatusGaveta == 0) ? "Fechada" : "Aberta") + " - " + RetornaDescricaoDoErro(intRet));

            return true;
        }

        /// <summary>
        /// Emite um QRCode com o conteúdo informado
        /// </summary>
        /// <param name="strBuffer">Conteúdo a ser impresso no QRCode</param>
        /// <param name="eTextAlign">Alinhamento do conteúdo</param>
        public bool EmiteQRCode(string strBuffer, enumImpTextAlign eTextAlign = enumImpTextAlign.Center, bool ehImpressaoQrBeltaro = false)
        {
            string strComando = string.Empty;

            
            if (booImpNaoDisp)
            {
                clsImpSoftwareBasico.AtualizaMFD(strBuffer);
                return true;
            }

            strComando = "<qrcode>" + strBuffer + "<lmodulo>3</lmodulo></qrcode>";
            switch (eTextAlign)
            {
                case enumImpTextAlign.Center:
                    strComando = "<ce>" + strComando + "</ce>";
                    break;
                case enumImpTextAlign.Right:
                    strComando = "<ad>" + strComando + "</ad>";
                    break;
            }


            bool ret = EnviaParaImpressao(strComando, "Não foi possível emitir o QRCode.");
            if (ret) clsImpSoftwareBasico.AtualizaMFD("QR Code: " + strBuffer);
            return ret;
        }

        /// <summary>
        /// Sets the cut mode with a confgui tag, then sends the cut itself. Other enum values skip
        /// the mode tag and still cut. The send results are not checked, so this returns true even
        /// after a failure dialog.
        /// </summary>
        public bool AcionaCortePapel(enumImpTpCortePapel eTpCorte)
        {
            if (booImpNaoDisp)
                return true;

            switch (eTpCorte)
            {
                case enumImpTpCortePapel.TpCorteParcial:
                    // The empty message makes any failure dialog show only the code description.
                    EnviaParaImpressao("<confgui>P</confgui>", "");
                    break;
                case enumImpTpCortePapel.TpCorteTotal:
                    EnviaParaImpressao("<confgui>T</confgui>", "");
                    break;
                default:
                    break;
            }

            EnviaParaImpressao("<gui></gui>", "");

            return true;
        }

        /// <summary>
        /// A fixed 48 columns, which callers can use to lay out receipt lines.
        /// </summary>
        public int getQtdeColImpressora()
        {
            return 48;
        }

        /// <summary>
        /// A fixed limit of 618 characters, returned without asking the printer.
        /// </summary>
        public int getTamMaximoTextoBuffer()
        {
            return 618;
        }

        /// <summary>
        /// Picks the library file name from the operating system. It looks for the file in the
        /// current working directory, not in the executable's folder.
        /// </summary>
        private bool ValidaDlls()
        {
            string strNomeDll = string.Empty;

            // The dictionary is reset before the existence check, so after a failure it is empty
            // rather than null.
            _dicVersaoArq = new Dictionary<string, string>();

            if (clsFuncoes.getSO() == enumPlataformaSO.Windows)
            {
                strNomeDll = "DarumaFrameWork.dll";
            }
            else if (clsFuncoes.getSO() == enumPlataformaSO.Linux)
            {
                strNomeDll = "libDarumaFramework.so";
            }

            // On a platform that is neither Windows nor Linux, strNomeDll stays empty and the path
            // tested is just the directory followed by "/".
            if (!System.IO.File.Exists(Environment.CurrentDirectory + "/" + strNomeDll))
            {
                clsFuncoes.Critica("Arquivo " + strNomeDll + " não encontrado na pasta: " + Environment.NewLine + Environment.CurrentDirectory);
                return false;
            }

            _dicVersaoArq.Add(strNomeDll, System.Diagnostics.FileVersionInfo.GetVersionInfo(Environment.CurrentDirectory + "/" + strNomeDll).FileVersion);

            return true;
        }

        /// <summary>
        /// Maps the native status code to an enumStImpECNF value. Offline, generic error and 0
        /// become stErro, RetDarumaOk becomes stOnline and RetDarumaSemPapel becomes stSemPapel.
        /// Any other code returns i still at 0.
        /// </summary>
        public int LeStatus()
        {
            int i = 0;
            // In unavailable mode the printer is reported online, so callers go ahead and use the
            // methods that skip the library.
            if (booImpNaoDisp)
                return enumStImpECNF.stOnline.GetHashCode();

            intRet = rStatusImpressora_DUAL_DarumaFramework();

            switch (intRet)
            {
                case (int)enumRetDaruma.RetDarumaOffLine:
                case (int)enumRetDaruma.RetDarumaGenerico:
                case 0:
                    i = enumStImpECNF.stErro.GetHashCode();
                    break;
                case (int)enumRetDaruma.RetDarumaOk:
                    {
                        i = enumStImpECNF.stOnline.GetHashCode();
                        break;
                    }

                case (int)enumRetDaruma.RetDarumaSemPapel:
                    {
                        i = enumStImpECNF.stSemPapel.GetHashCode();
                        break;
                    }
                default:
                    break;
            }

            return i;
        }

        /// <summary>
        /// Always throws NotSupportedException, so callers must not route bitmap printing here.
        /// </summary>
        public bool ImprimeBitmapArquivo(string caminhoArquivo, int modo )
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Delegates to clsImpSoftwareBasico with false as the third argument and does not check
        /// booImpNaoDisp.
        /// </summary>
        public bool ImprimeArquivoDireto(string caminhoArquivo, enumImpLocalImpressao destinoDaImpressao)
        {
            bool bln_Retorno = false;
            bln_Retorno = clsImpSoftwareBasico.ImprimeArquivoDireto(caminhoArquivo, destinoDaImpressao, false);

            // Pauses whether or not the print succeeded, before the result is returned.
            clsFuncoes.Pausa(3);

            return bln_Retorno;
        }
    }
}
