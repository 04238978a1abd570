/*
 * Drives a receipt printer through the native SI300 library via P/Invoke, behind the iECNFs
 * interface. AbrePorta must run first: it reads the ECFNaoDisp setting, and when that is set, most
 * device calls skip the hardware and either send their text to clsImpSoftwareBasico.AtualizaMFD or
 * just return true. Otherwise AbrePorta checks that the library file exists, records its file
 * version, and asks the library to find a port. Text and QR codes are wrapped in tag markup and
 * printed through SI300_iImprimirTexto. State is shared through booImpNaoDisp and booAbriuPorta.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Text;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;

namespace PDVNFCe.ECNFs
{
    /// <summary>
    /// Several methods in the Não Implementado region answer with fixed results instead of asking
    /// the device.
    /// </summary>
    class clsImpSweda : iECNFs
    {
        /// <summary>
        /// Holds the return code of the most recent SI300 call; each method overwrites it.
        /// </summary>
        private int intRet = 0;
        /// <summary>
        /// Loaded from configuration in AbrePorta and also writable through ImpressoraNaoDisp; when
        /// true, most public methods return before touching the DLL.
        /// </summary>
        private Boolean booImpNaoDisp = false;
        /// <summary>
        /// Set only after SI300_eBuscarPortaVelocidade reports success, so FecharPorta closes only
        /// a port that was actually opened.
        /// </summary>
        private Boolean booAbriuPorta = false;
        /// <summary>
        /// Filled by ValidaDlls with the library file name and its FileVersion; a new dictionary
        /// replaces any previous one each time ValidaDlls runs.
        /// </summary>
        private Dictionary<string, string> _dicVersaoArq;
        private enumImpFabricante _eFabricante = enumImpFabricante.Sweda;

        #region "Imports para uso no dispositivo"

        [DllImport("SI300.DLL", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SI300_eBuscarPortaVelocidade();

        [DllImport("SI300.DLL", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SI300_rConsultaStatusImpressora(string indice, string retorno, ref string ret);

        [DllImport("SI300.DLL", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SI300_rStatusGuilhotina();

        [DllImport("SI300.DLL", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SI300_rStatusDocumento();

        [DllImport("SI300.DLL", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SI300_fecharPorta();

        [DllImport("SI300.DLL", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SI300_regEnterFinal(string valor);

        [DllImport("SI300.DLL", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SI300_regTabulacao(string tab);

        [DllImport("SI300.DLL", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SI300_regPortaComunicacao(StringBuilder porta);

        [DllImport("SI300.DLL", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SI300_regCodePageAutomatico(string value);

        [DllImport("SI300.DLL", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SI300_regModoGaveta(string status);

        [DllImport("SI300.DLL", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SI300_iAcionarGaveta();

        [DllImport("SI300.DLL", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SI300_iImprimirTexto(string texto, int tamanho);

        [DllImport("SI300.DLL", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SI300_iImprimirImagem(string arq);

        [DllImport("SI300.DLL", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SI300_iCarregarBMPMemoria(string pszpath, int tipo);

        [DllImport("SI300.DLL", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SI300_iImprimirBMPMemoria();

        [DllImport("SI300.DLL", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SI300_iImprimirXML(string pszPath,
                                                    string ptAutorizacao,
                                                    string dhRecto,
                                                    int tpCupom,
                                                    string CIDTOKEN,
                                                    string CSC,
                                                    int viaEstabelecimento,
                                                    bool Endereco);

        #endregion

        #region "Interface"

        public enumImpFabricante Fabricante
        {
            get { return _eFabricante; }
            set { _eFabricante = value; }
        }

        public System.Collections.Generic.Dictionary<string, string> VersaoArquivos
        {
            get { return _dicVersaoArq; }
            set { _dicVersaoArq = value; }
        }

        public Boolean ImpressoraNaoDisp
        {
            get { return booImpNaoDisp; }
            set { booImpNaoDisp = value; }
        }

        /// <summary>
        /// Returns true with no hardware access when ECFNaoDisp is configured, which lets every
        /// later call take its no-device path.
        /// </summary>
        public Boolean AbrePorta(String strPortaImp, enumImpVelocidadePorta eVelocidadeImp, Boolean booMostraMsg = true)
        {
            // Obter da configuração algumas informações
            booImpNaoDisp = PDVNFCe.Basicos.clsFuncoes.GetConfig("Impressora", "ECFNaoDisp", false).ToBool();
            // The flag value is logged before the early return, so the log shows it in both modes.
            PDVNFCe.Basicos.clsFuncoes.LogSistema("ECFNaoDisp = " + booImpNaoDisp.ToString(), false, false);

            if (booImpNaoDisp)
                return true;

            //Verificar se consegue puxar a versão da DLL
            if (!ValidaDlls()) return false;

            //Abrir a porta usando a porta padrão
            intRet = SI300_eBuscarPortaVelocidade();

            // A zero or negative code from the port search counts as failure; the error message is
            // shown only when booMostraMsg is true.
            if (intRet <= 0)
            {
                if (booMostraMsg)
                    PDVNFCe.Basicos.clsFuncoes.Critica("Problemas ao abrir a porta de comunicação.");

                return false;
            }

            booAbriuPorta = true;

            return true;
        }

        /// <summary>
        /// Always returns true; any result of SI300_fecharPorta is kept only in intRet.
        /// </summary>
        public Boolean FecharPorta()
        {
            if (booImpNaoDisp)
                return true;

            if (booAbriuPorta)
                intRet = SI300_fecharPorta();

            return true;
        }

        public Boolean ImprimeTexto(String strBuffer, enumImpTpFonte eTpFonte = enumImpTpFonte.TpFonteNormal,
                                    int intItalico = 0, int intSublinhado = 0, int intExpandido = 0,
                                    int intNegrito = 0, enumImpTextAlign eTextAlign = enumImpTextAlign.Left,
                                    int intTamFont = 0, Boolean imprimeLogoBeltaroCabecalho = false, Boolean imprimeLogoBeltaroRodape = false)

        {
            String strBufferFormatado = String.Empty;

            // Empty input returns success before the no-device check, so nothing is sent to
            // AtualizaMFD either.
            if (strBuffer == "")
            {
                return true;
            }

            if (booImpNaoDisp)
            {
                clsImpSoftwareBasico.AtualizaMFD(strBuffer);
                return true;
            }

            // A request for normal font is printed condensed; only the expanded flag below yields
            // normal font, and it overrides Elite as well.
            if (eTpFonte == enumImpTpFonte.TpFonteNormal)
                eTpFonte = enumImpTpFonte.TpFonteCondensado;

            // Any run of 56 hyphens (getQtdeColImpressora) is swapped for 56 underscores; shorter
            // runs are untouched, and the swapped text is also what AtualizaMFD receives.
            strBuffer = strBuffer.Replace(new string('-', getQtdeColImpressora()), new string('_', getQtdeColImpressora()));

            strBufferFormatado = strBuffer;
            // Tags nest in a fixed order: italic innermost, then underline, bold, font, and
            // alignment outermost.
            if (intItalico != 0)
                strBufferFormatado = "<i>" + strBufferFormatado + "</i>";

            if (intSublinhado != 0)
                strBufferFormatado = "<s>" + strBufferFormatado + "</s>";

            if (intExpandido != 0)
            {
                eTpFonte = enumImpTpFonte.TpFonteNormal;
            }

            if (intNegrito != 0)
                strBufferFormatado = "<b>" + strBufferFormatado + "</b>";

            switch (eTpFonte)
            {
                case enumImpTpFonte.TpFonteCondensado:
                    strBufferFormatado = "<c>" + strBufferFormatado + "</c>";
                    break;
                case enumImpTpFonte.TpFonteNormal:
                    strBufferFormatado = "<n>" + strBufferFormatado + "</n>";
                    break;
                case enumImpTpFonte.TpFonteElite:
                    strBufferFormatado = "<fe>" + strBufferFormatado + "</fe>";
                    break;
                default:
                    break;
            }

            // Left alignment adds no tag.
            switch (eTextAlign)
            {
                case enumImpTextAlign.Center:
                    strBufferFormatado = "<ce>" + strBufferFormatado + "</ce>";
                    break;
                case enumImpTextAlign.Right:
                    strBufferFormatado = "<ad>" + strBufferFormatado + "</ad>";
                    break;
            }

            // Registered with "0" before every text print; EmiteQRCode does not make this call.
            SI300_regEnterFinal("0");

            strBufferFormatado = "<cespl>40</cespl>" + strBufferFormatado;

            //Imprimir o conteúdo do buffer
            intRet = SI300_iImprimirTexto(strBufferFormatado, 0);

            // Only a return code of exactly 1 is success; on failure the code is shown to the user
            // and AtualizaMFD is skipped.
            if (intRet != 1)
            {
                PDVNFCe.Basicos.clsFuncoes.Critica("Falha ao imprimir texto na impressora." + intRet.ToString());
                return false;
            }
            else
            {
                clsImpSoftwareBasico.AtualizaMFD(strBuffer);
            }

            return true;
        }

        public Boolean AbrirGaveta()
        {
            if (booImpNaoDisp)
                return true;

            // As with text, only a return code of 1 counts as the drawer opening.
            intRet = SI300_iAcionarGaveta();

            if (intRet != 1)
            {
                PDVNFCe.Basicos.clsFuncoes.Critica("Não foi possivel abrir a gaveta.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// The QR payload goes inside a &lt;qrcode&gt; tag with a fixed &lt;lmodulo&gt; value of 3
        /// and is printed through the same text call as ordinary text.
        /// </summary>
        public Boolean EmiteQRCode(String strBuffer, enumImpTextAlign eTextAlign = enumImpTextAlign.Center, Boolean ehImpressaoQrBeltaro = false)
        {
            String strBufferFormatado = String.Empty;
            if (booImpNaoDisp)
            {
                clsImpSoftwareBasico.AtualizaMFD(strBuffer);
                return true;
            }

            // Unlike ImprimeTexto, no font tag or <cespl> prefix is added.
            strBufferFormatado = "<qrcode>" + strBuffer + "<lmodulo>3</lmodulo></qrcode>";

            switch (eTextAlign)
            {
                case enumImpTextAlign.Center:
                    strBufferFormatado = "<ce>" + strBufferFormatado + "</ce>";
                    break;
                case enumImpTextAlign.Right:
                    strBufferFormatado = "<ad>" + strBufferFormatado + "</ad>";
                    break;
            }

            intRet = SI300_iImprimirTexto(strBufferFormatado, 0);

            // Any positive return code counts as success here, which is looser than the exact 1
            // that ImprimeTexto requires.
            if (intRet <= 0)
            {
                PDVNFCe.Basicos.clsFuncoes.Critica("Não foi possível emitir o QRCode.");
                return false;
            }
            else
            {
                // The mirrored text is labelled "QR Code: " followed by the raw payload, not the
                // markup.
                clsImpSoftwareBasico.AtualizaMFD("QR Code: " + strBuffer);
            }

            return true;
        }

        /// <summary>
        /// eTpCorte is not used: every cut request sends the same &lt;gui&gt;&lt;/gui&gt; text.
        /// </summary>
        public Boolean AcionaCortePapel(enumImpTpCortePapel eTpCorte)
        {
            if (booImpNaoDisp)
                return true;

            // Tive que mandar uma instrução de corte de papel antes da impressão pos-corte
            // pois na integração NFCe o corte somente ocorre após impressão de um texto
            intRet = SI300_iImprimirTexto("<gui></gui>", 0);

            // Returns true whatever the DLL reports.
            return true;
        }

        /// <summary>
        /// Fixed width that ImprimeTexto uses for the hyphen replacement.
        /// </summary>
        public int getQtdeColImpressora()
        {
            return 56;
        }
        /// <summary>
        /// Fixed value given to callers; nothing in this class enforces it.
        /// </summary>
        public int getTamMaximoTextoBuffer()
        {
            return 618;
        }

        #endregion

        #region "Metodos Auxiliares internos da classe"

        /// <summary>
        /// Looks for the library file in Environment.CurrentDirectory, not on the system search
        /// path, and picks the file name from clsFuncoes.getSO.
        /// </summary>
        private Boolean ValidaDlls()
        {
            String strNomeDll = String.Empty;

            _dicVersaoArq = new Dictionary<string, string>();

            if (clsFuncoes.getSO() == enumPlataformaSO.Windows)
            {
                strNomeDll = "SI300.dll";
            }
            else if (clsFuncoes.getSO() == enumPlataformaSO.Linux)
            {
                strNomeDll = "SI300.so";
            }

            // A missing file shows an error and stops AbrePorta before any DLL call is made.
            if (!File.Exists(Environment.CurrentDirectory + @"/" + strNomeDll))
            {
                clsFuncoes.Critica("Arquivo " + strNomeDll + " não encontrado na pasta: " + Environment.NewLine + Environment.CurrentDirectory);
                return false;
            }

            // Dictionary.Add cannot hit a duplicate key here, because the dictionary was recreated
            // at the start of this method.
            _dicVersaoArq.Add(strNomeDll, FileVersionInfo.GetVersionInfo(Environment.CurrentDirectory + @"/" + strNomeDll).FileVersion);

            return true;
        }

        #endregion

        #region "Não Implementado"
        /// <summary>
        /// Always reports stOnline without querying the printer, so callers cannot detect paper or
        /// cover problems through this method.
        /// </summary>
        public int LeStatus()
        {
            return (int)enumStImpECNF.stOnline;
        }
        /// <summary>
        /// Returns true without printing anything.
        /// </summary>
        public bool ImprimeCodigoBarras(String strBuffer, enumImpTextAlign eTextAlign = enumImpTextAlign.Center)
        {
            return true;
        }
        /// <summary>
        /// Callers must not use this for bitmap printing; it always throws NotSupportedException.
        /// </summary>
        public bool ImprimeBitmapArquivo(string caminhoArquivo, int modo)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Printing is handed to clsImpSoftwareBasico.ImprimeArquivoDireto with false as the last
        /// argument; booImpNaoDisp is not checked here.
        /// </summary>
        public bool ImprimeArquivoDireto(string caminhoArquivo, enumImpLocalImpressao destinoDaImpressao)
        {
            Boolean booRet = false;

            booRet = clsImpSoftwareBasico.ImprimeArquivoDireto(caminhoArquivo, destinoDaImpressao, false);

            // The pause runs whether or not the delegated print succeeded, and the delegated
            // result is returned unchanged.
            PDVNFCe.Basicos.clsFuncoes.Pausa(3, true);

            return booRet;
        }

        #endregion


    }
}
