/*
 * Renders receipt content through the Windows print spooler, or through the Linux lp utility for
 * the cash drawer, behind the iECNFs printer interface. AbrePorta must run first: it reads
 * configuration, builds the PrintDocument and empties the queue. ImprimeTexto, EmiteQRCode and
 * ImprimeCodigoBarras then only append clsTexto items to lstTexto. AcionaCortePapel prints that
 * queue through PrintDocument_PrintPage, which lays items top to bottom and splits them across
 * pages using the shared itemAtualImpressao cursor. When the "printer unavailable" flag is set,
 * content is only handed to clsImpSoftwareBasico.AtualizaMFD and nothing is queued or printed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;

using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using PDVNFCe.Properties;

using ZXing;
using ZXing.Common;

namespace PDVNFCe.ECNFs
{
    /// <summary>
    /// Queues receipt content in memory and draws it on the configured spooler printer; raw byte
    /// output is used only for the cash drawer command.
    /// </summary>
    public class clsImpSpooler : iECNFs
    {
        /// <summary>
        /// Index of the next lstTexto item to draw; it persists between PrintPage calls so a new
        /// page resumes where the previous one stopped.
        /// </summary>
        private int itemAtualImpressao = 0;
        private int intRet = 0;
        /// <summary>
        /// When true, every print method returns true right after passing content to AtualizaMFD,
        /// without queuing anything.
        /// </summary>
        private bool booImpNaoDisp = false;
        private bool booAbriuPorta = false;
        /// <summary>
        /// Selects ImprimeTextoNormal when true and ImprimeTextoReduzido when false; it is loaded
        /// from clsParametros in AbrePorta.
        /// </summary>
        private bool imprimirTextoExpandido = false;
        /// <summary>
        /// Printer name given to AbrePorta; it is used both as the PrintDocument printer name and
        /// as the target of the drawer command.
        /// </summary>
        private string portaSerialImpressora = string.Empty;

        private enumImpFabricante _eFabricante = enumImpFabricante.Spooler;

        private System.Collections.Generic.Dictionary<string, string> _dicVersaoArq;


        /// <summary>
        /// Replaced in AbrePorta by a configured instance with the PrintPage handler attached.
        /// </summary>
        private PrintDocument printer = new PrintDocument();
        /// <summary>
        /// Queue of items built by the print methods and consumed in order by
        /// PrintDocument_PrintPage; AcionaCortePapel clears it after printing.
        /// </summary>
        private List<clsTexto> lstTexto = new List<clsTexto>();
        private System.Windows.Forms.PictureBox pictBarcode;

        /// <summary>
        /// Marshalled as the Win32 DOC_INFO_1 structure for StartDocPrinter; with sequential layout
        /// the field order must stay name, output file, data type.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public class DOCINFOA
        {
            [MarshalAs(UnmanagedType.LPStr)] public string pDocName;
            [MarshalAs(UnmanagedType.LPStr)] public string pOutputFile;
            [MarshalAs(UnmanagedType.LPStr)] public string pDataType;
        }

        /// <summary>
        /// One queued print item: text with a font, an image, or both; the flags tell PrintPage how
        /// to size and place it.
        /// </summary>
        private class clsTexto
        {
            public string Texto { get; set; }
            public Font Font { get; set; }
            public Bitmap Imagem { get; set; }
            public float EspacoLinha { get; set; }
            /// <summary>
            /// Marks a QR code image, which PrintPage reserves 172 units of height for.
            /// </summary>
            public bool ImpressaoQrBeltaro { get; set; }
            public bool ImpressaoLogoBeltaroCabecalho { get; set; }
            public bool ImpressaoLogoBeltaroRodape { get; set; }
            /// <summary>
            /// Shifts this line's text right so it sits beside the header logo instead of under it.
            /// </summary>
            public bool AlinhamentoLogoBeltaroCabecalho { get; set; }
            public bool AlinhamentoLogoBeltaroRodape { get; set; }
        }

        #region Metodos Spooler
        /// <summary>
        /// When the function is called, the spooler opens the printer and returns a handle to the printer object.
        /// </summary>
        /// <param name="szPrinter">Pointer to a null-terminated string that specifies the name of the printer or print server.</param>
        /// <param name="hPrinter">Pointer to a buffer that receives the printer object's handle.</param>
        /// <param name="pd">Reserved; must be NULL. </param>
        /// <returns></returns>
        [DllImport("winspool.Drv", EntryPoint = "OpenPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool OpenPrinter([MarshalAs(UnmanagedType.LPStr)] string szPrinter, out IntPtr hPrinter, IntPtr pd);

        /// <summary>
        /// Resets the default data type, environment, and other printer settings from the registry.
        /// </summary>
        /// <param name="hPrinter">Handle to the printer.</param>
        /// <returns></returns>
        [DllImport("winspool.Drv", EntryPoint = "ClosePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool ClosePrinter(IntPtr hPrinter);

        /// <summary>
        /// The StartDocPrinter function notifies the print spooler that a document is to be spooled for printing. 
        /// </summary>
        /// <param name="hPrinter">Handle to the printer.</param>
        /// <param name="level">Specifies the version of the structure to which the pDocInfo parameter points. This parameter can be one of the following values. Value Meaning 1 Use a DOC_INFO_1 structure.</param>
        /// <param name="di">Pointer to a DOC_INFO_1 structure that contains the names of the document to be printed, the output file, and the data type.</param>
        /// <returns></returns>
        [DllImport("winspool.Drv", EntryPoint = "StartDocPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool StartDocPrinter(IntPtr hPrinter, Int32 level, [In, MarshalAs(UnmanagedType.LPStruct)] DOCINFOA di);

        /// <summary>
        /// The EndDocPrinter function ends a print job by closing the spooler's print file. 
        /// </summary>
        /// <param name="hPrinter">Handle to the printer.</param>
        /// <returns></returns>
        [DllImport("winspool.Drv", EntryPoint = "EndDocPrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool EndDocPrinter(IntPtr hPrinter);

        /// <summary>
        /// The StartPagePrinter function notifies the spooler that the application is beginning a new page. 
        /// </summary>
        /// <param name="hPrinter">Handle to the printer.</param>
        /// <returns></returns>
        [DllImport("winspool.Drv", EntryPoint = "StartPagePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool StartPagePrinter(IntPtr hPrinter);

        /// <summary>
        /// The EndPagePrinter function notifies the spooler that the application is at the end of a page.
        /// </summary>
        /// <param name="hPrinter">Handle to the printer.</param>
        /// <returns></returns>
        [DllImport("winspool.Drv", EntryPoint = "EndPagePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool EndPagePrinter(IntPtr hPrinter);

        /// <summary>
        /// The WritePrinter function notifies the print spooler that data should be written to the specified printer.
        /// </summary>
        /// <param name="hPrinter">Handle to the printer.</param>
        /// <param name="pBytes">Pointer to a buffer that contains the data to be written to the spool file. </param>
        /// <param name="dwCount">Specifies the number of bytes to write to the spool file.</param>
        /// <param name="dwWritten">Receives the number of bytes that WritePrinter writes to the spool file.</param>
        /// <returns></returns>
        [DllImport("winspool.Drv", EntryPoint = "WritePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool WritePrinter(IntPtr hPrinter, IntPtr pBytes, Int32 dwCount, out Int32 dwWritten);
        #endregion

        public clsImpSpooler()
        {
        }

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

        /// <summary>
        /// Also overwritten by AbrePorta from the "Impressora/ECFNaoDisp" configuration entry.
        /// </summary>
        public bool ImpressoraNaoDisp
        {
            get { return booImpNaoDisp; }
            set { booImpNaoDisp = value; }
        }

        /// <summary>
        /// Must be called before any printing method; it reads the unavailable flag and the text
        /// mode, then either returns early or rebuilds the print document. Returns true in both
        /// cases.
        /// </summary>
        public bool AbrePorta(string strPortaImp, enumImpVelocidadePorta eVelocidadeImp, bool booMostraMsg = true)
        {
            // A configuration value of true makes the whole class a no-op printer, with content
            // only recorded through AtualizaMFD.
            booImpNaoDisp = clsFuncoes.GetConfig("Impressora", "ECFNaoDisp", false).ToBool();
            imprimirTextoExpandido = clsParametros.IMPRESSAO_SPOOLER_CUPOM_EXPANDIDO;
            portaSerialImpressora = strPortaImp;

            clsFuncoes.LogSistema("ECFNaoDisp = " + this.booImpNaoDisp.ToString(), false, false);
            clsFuncoes.LogSistema("Porta Serial Impressora Spooler Impressão: " + this.portaSerialImpressora, false, false);

            if (booImpNaoDisp)
                return true;

            intRet = 1;
            if ((!(intRet == 1)))
            {
                if (booMostraMsg)
                    clsFuncoes.Critica("Problemas ao conectar com a impressora.\nImpressora: " + strPortaImp);
                return false;
            }
            else
            {
                // Define e atualiza as configurações da impressora
                this.printer = new PrintDocument();
                printer.PrinterSettings.PrinterName = strPortaImp;
                printer.PrinterSettings.DefaultPageSettings.Margins.Left = 0;
                printer.PrinterSettings.DefaultPageSettings.Margins.Top = 0;
                printer.PrinterSettings.DefaultPageSettings.Margins.Right = 0;
                printer.PrinterSettings.DefaultPageSettings.Margins.Bottom = 0;
                // PaperSize width and height are given in hundredths of an inch by
                // System.Drawing.Printing.
                printer.PrinterSettings.DefaultPageSettings.PaperSize = new PaperSize("Cupom width 80mm 300cm", 80, 300);
                // StandardPrintController prints without showing a progress dialog.
                printer.PrintController = new StandardPrintController();
                printer.DocumentName =  "Gestão PDVNFCe";
                // The handler is attached to a fresh PrintDocument on each call, so repeated
                // AbrePorta calls do not stack handlers.
                printer.PrintPage += new PrintPageEventHandler(PrintDocument_PrintPage);
                // Starting a new queue discards anything queued before the port was reopened.
                lstTexto = new List<clsTexto>();
                this.booAbriuPorta = true;
                return true;
            }
        }
       
        /// <summary>
        /// Chooses the drawer routine by operating system; on any other platform, or when an
        /// exception is thrown, it logs as needed and returns false.
        /// </summary>
        public bool AbrirGaveta()
        {
            try
            {
                if (clsFuncoes.getSO() == enumPlataformaSO.Windows)
                {
                    return AbrirGavetaWindows();
                }
                else if (clsFuncoes.getSO() == enumPlataformaSO.Linux)
                {
                    return AbrirGavetaLinux();
                }
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " " + ex.StackTrace, false, false);
            }

            return false;
        }

        /// <summary>
        /// Only dispatches by imprimirTextoExpandido; both paths queue text and return true, and
        /// neither prints until AcionaCortePapel.
        /// </summary>
        public bool ImprimeTexto(string strBuffer, enumImpTpFonte eTpFonte = enumImpTpFonte.TpFonteNormal, int intItalico = 0, int intSublinhado = 0, int intExpandido = 0, int intNegrito = 0, enumImpTextAlign eTextAlign = enumImpTextAlign.Left, int intTamFont = 0 , bool imprimeLogoBeltaroCabecalho = false, bool imprimeLogoBeltaroRodape = false)
        {
            if (imprimirTextoExpandido)
            {
                return ImprimeTextoNormal(strBuffer, eTpFonte, intItalico, intSublinhado, intExpandido, intNegrito, eTextAlign, intTamFont, imprimeLogoBeltaroCabecalho, imprimeLogoBeltaroRodape);
            }
            else
            {
                return ImprimeTextoReduzido(strBuffer, eTpFonte, intItalico, intSublinhado, intExpandido, intNegrito, eTextAlign, intTamFont, imprimeLogoBeltaroCabecalho, imprimeLogoBeltaroRodape);
            }
        }

        /// <summary>
        /// Wraps each source line at a fixed width, optionally attaches a logo to the first piece,
        /// centers and picks a font, then queues one clsTexto per piece. Empty input returns true
        /// with nothing queued.
        /// </summary>
        private bool ImprimeTextoReduzido(string strBuffer, enumImpTpFonte eTpFonte = enumImpTpFonte.TpFonteNormal, int intItalico = 0, int intSublinhado = 0, int intExpandido = 0, int intNegrito = 0, enumImpTextAlign eTextAlign = enumImpTextAlign.Left, int intTamFont = 0 , bool imprimeLogoBeltaroCabecalho = false, bool imprimeLogoBeltaroRodape = false)
        {
            FontStyle styFont = FontStyle.Regular;

            if (strBuffer == "")
                return true;

            if (booImpNaoDisp)
            {
                clsImpSoftwareBasico.AtualizaMFD(strBuffer);
                return true;
            }

            // A run of exactly getQtdeColImpressora() dashes, 48, becomes the same number of
            // underscores.
            strBuffer = strBuffer.Replace(new string('-', this.getQtdeColImpressora()), new string('_', this.getQtdeColImpressora()));

            // A buffer ending in "\r\n" loses those two characters, so the split below does not
            // produce an empty final line.
            if (strBuffer.Right(2) == "\n" || strBuffer.Right(2) == "\r\n")
                strBuffer = strBuffer.Left(strBuffer.Length - 2);

            // Each flag overwrites the previous style, so bold wins over underline, and underline
            // wins over italic.
            if (intItalico != 0)
                styFont = FontStyle.Italic;

            if (intSublinhado != 0)
                styFont = FontStyle.Underline;

            if (intNegrito != 0)
                styFont = FontStyle.Bold;


            foreach (string linha in strBuffer.Split('\n'))
            {
                int tamMaxColuna;

                // The footer-logo width takes precedence over the header-logo width when both
                // flags are set.
                if (imprimeLogoBeltaroRodape)
                    tamMaxColuna = 40;
                else if (imprimeLogoBeltaroCabecalho)
                    tamMaxColuna = 30;
                else
                    tamMaxColuna = 50;

                // Each source line is cut into pieces of at most tamMaxColuna characters; for
                // example a 75-character line with no logo gives pieces of 50 and 25.
                List<string> lstLinhas = clsFuncoes.GeraListaMesmoComprimento(linha, tamMaxColuna);

                int ultimoItem = 0;

                foreach (string strLinha in lstLinhas)
                {
                    clsTexto oTexto = new clsTexto();

                    // Only the first piece of each source line carries the logo image, but every
                    // piece gets the alignment flag so wrapped text stays clear of the logo.
                    if (imprimeLogoBeltaroCabecalho || imprimeLogoBeltaroRodape)
                    {
                        if (ultimoItem == 0)
                        {
                            oTexto.ImpressaoLogoBeltaroCabecalho = imprimeLogoBeltaroCabecalho;
                            oTexto.ImpressaoLogoBeltaroRodape = imprimeLogoBeltaroRodape;
                            if (imprimeLogoBeltaroCabecalho && clsParametros.IMPRIMIR_LOGO_PROPRIA)
                            {
                                oTexto.Imagem = this.RetornaLogoPropria();
                            }
                            else
                            {
                                if (imprimeLogoBeltaroCabecalho)
                                {
                                    oTexto.Imagem = Resources.Beltaro_Logo_New;
                                }
                                else
                                {
                                    oTexto.Imagem = Resources.Logo_Beltaro_25x16;
                                }
                            }
                        }

                        if (imprimeLogoBeltaroCabecalho)
                        {
                            oTexto.AlinhamentoLogoBeltaroCabecalho = true;
                        }
                        if (imprimeLogoBeltaroRodape)
                        {
                            oTexto.AlinhamentoLogoBeltaroRodape = true;
                        }
                    }
                    ultimoItem++;
                    string msg = strLinha;

                    switch (eTextAlign)
                    {
                        case enumImpTextAlign.Center:
                            // Font size 9 centers within 37 columns and any other size within 48;
                            // for example a 5-character line at size 7 gets (48 - 5) / 2 = 21
                            // leading spaces.
                            int tamLinha = intTamFont == 9 ? 37 : this.getQtdeColImpressora();
                            if ((tamLinha - strLinha.Length) > 0)
                            {
                                msg = new String(' ', ((tamLinha - strLinha.Length) / 2).ToInt32()) + msg;
                            }
                            break;
                        case enumImpTextAlign.Right:
                            break;
                    }

                    // A size of 0 is replaced by the mode's default and stays set for the
                    // remaining pieces of this call.
                    if (eTpFonte == enumImpTpFonte.TpFonteCondensado)
                    {
                        if (intTamFont == 0)
                        {
                            intTamFont = 7;
                        }
                        oTexto.Texto = msg;
                        oTexto.Font = new Font("Open Sans", intTamFont, styFont);
                    }
                    else if (intExpandido != 0)
                    {
                        if (intTamFont == 0)
                        {
                            intTamFont = 10;
                        }
                        oTexto.Texto = msg;
                        // Expanded text is always bold here, ignoring the style computed from the
                        // flags, and gets a line spacing of 8.
                        oTexto.Font = new Font("Courier New", intTamFont, FontStyle.Bold);
                        oTexto.EspacoLinha = 8;
                    }
                    else
                    {
                        if (intTamFont == 0)
                        {
                            intTamFont = 7;
                        }
                        oTexto.Texto = msg;
                        oTexto.Font = new Font("Consolas", intTamFont, FontStyle.Bold);
                    }

                    lstTexto.Add(oTexto);
                }
            }

            // The whole buffer, not each wrapped piece, is passed to AtualizaMFD once after
            // queuing.
            clsImpSoftwareBasico.AtualizaMFD(strBuffer);

            return true;
        }

        /// <summary>
        /// Loads logo_propria.png from the executable's folder and falls back to the bundled header
        /// logo when the file is missing or loading throws.
        /// </summary>
        public Bitmap RetornaLogoPropria()
        {
            string imagemLogoPropriaCaminho = String.Empty;
            string sistemaOperacional = String.Empty;

            try
            {
                if (clsFuncoes.getSO() == enumPlataformaSO.Windows)
                {
                    sistemaOperacional = "Windows";
                    // The separator is chosen by platform because StartupPath has no trailing
                    // separator.
                    imagemLogoPropriaCaminho = System.Windows.Forms.Application.StartupPath + @"\logo_propria.png";
                }
                else
                {
                    sistemaOperacional = "Linux";
                    imagemLogoPropriaCaminho = System.Windows.Forms.Application.StartupPath + @"/logo_propria.png";
                }


                if (System.IO.File.Exists(imagemLogoPropriaCaminho))
                {
                    clsFuncoes.LogSistema("S.O: " + sistemaOperacional + " - logo encontrada: " + imagemLogoPropriaCaminho, false, false);
                    return new Bitmap(imagemLogoPropriaCaminho);
                }
                else
                {
                    clsFuncoes.LogSistema("S.O: " + sistemaOperacional + " - logo não encontrada: " + imagemLogoPropriaCaminho, false, false);
                    // Returns the same bundled image used when own-logo printing is off, so
                    // callers always get a bitmap.
                    return Resources.Beltaro_Logo_New;
                }
            }
            catch(Exception ex)
            {
                clsFuncoes.LogSistema("Logo do cliente não encontrada na pasta do executável do PDV-NFCe. Nome do arquivo esperado: logo_propria.png. Dimensões recomendadas: 25x16. " + ex.Message, false, false);
                return Resources.Beltaro_Logo_New;
            }
        }

        /// <summary>
        /// Same queuing flow as ImprimeTextoReduzido, but the wrap width is derived from the
        /// printer's column count minus room for logos, and centering depends on font size.
        /// </summary>
        private bool ImprimeTextoNormal(string strBuffer, enumImpTpFonte eTpFonte = enumImpTpFonte.TpFonteNormal, int intItalico = 0, int intSublinhado = 0, int intExpandido = 0, int intNegrito = 0, enumImpTextAlign eTextAlign = enumImpTextAlign.Left, int intTamFont = 0 , bool imprimeLogoBeltaroCabecalho = false, bool imprimeLogoBeltaroRodape = false)
        {
            FontStyle styFont = FontStyle.Regular;
            int qtdeCol;

            if (strBuffer == "")
                return true;

            if (booImpNaoDisp)
            {
                clsImpSoftwareBasico.AtualizaMFD(strBuffer);
                return true;
            }


            // A full-width run of dashes becomes underscores, which the alignment step below
            // always prints left-aligned.
            strBuffer = strBuffer.Replace(new string('-', this.getQtdeColImpressora()), new string('_', this.getQtdeColImpressora()));

            if (strBuffer.Right(2) == "\n" || strBuffer.Right(2) == "\r\n")
            {
                strBuffer = strBuffer.Left(strBuffer.Length - 2);
            }

            // Line endings are normalized before splitting so no piece keeps a trailing carriage
            // return.
            strBuffer = strBuffer.Replace("\r\n", "\n");

            // XOR from Regular sets each requested style bit once, so underline and bold combine.
            if (intSublinhado != 0)
            {
                styFont ^= FontStyle.Underline;
            }

            if (intNegrito != 0)
            {
                styFont ^= FontStyle.Bold;
            }


            foreach (string linha in strBuffer.Split('\n'))
            {
                qtdeCol = 0;

                // Centered lines longer than 48 characters wrap at 46 instead of 48.
                if (eTextAlign == enumImpTextAlign.Center && linha.Length > 48)
                {
                    qtdeCol = 46;
                }
                else
                {
                    qtdeCol = this.getQtdeColImpressora();
                }

                // The logo reductions add up: a footer logo gives 48 - 8 = 40 columns, a header
                // logo 48 - 14 = 34, and both 26.
                if (imprimeLogoBeltaroRodape)
                {
                    qtdeCol -= 8; //Diminui o número de colunas na recepção do PDV-NFCe para acomodar o logo
                }

                if (imprimeLogoBeltaroCabecalho)
                {
                    qtdeCol -= 14; //Diminui o número de colunas na recepção do PDV-NFCe para acomodar o logo
                }

                // split linhas do texto
                List<string> lstLinhas = clsFuncoes.GeraListaMesmoComprimento(linha, qtdeCol);

                int ultimoItem = 0;


                foreach (string strLinha in lstLinhas)
                {
                    clsTexto oTexto = new clsTexto();

                    // Logo Beltaro
                    string msg = strLinha;

                    if (imprimeLogoBeltaroCabecalho || imprimeLogoBeltaroRodape)
                    {
                        // Only the first piece of each source line gets the image; the alignment
                        // flags below go on every piece.
                        if (ultimoItem == 0)
                        {
                            oTexto.ImpressaoLogoBeltaroCabecalho = imprimeLogoBeltaroCabecalho;
                            oTexto.ImpressaoLogoBeltaroRodape = imprimeLogoBeltaroRodape;

                            if (imprimeLogoBeltaroCabecalho && clsParametros.IMPRIMIR_LOGO_PROPRIA)
                            {
                                oTexto.Imagem = this.RetornaLogoPropria();
                            }
                            else
                            {
                                if (imprimeLogoBeltaroCabecalho)
                                {
                                    oTexto.Imagem = Resources.Beltaro_Logo_New;
                                }
                                else
                                {
                                    oTexto.Imagem = (Resources.Logo_Beltaro_25x16);
                                }
                            }
                        }


                        if (imprimeLogoBeltaroCabecalho)
                        {
                            oTexto.AlinhamentoLogoBeltaroCabecalho = true;
                        }
                        if (imprimeLogoBeltaroRodape)
                        {
                            oTexto.AlinhamentoLogoBeltaroRodape = true;
                        }
                    }


                    ultimoItem++;


                    // Once a piece contains an underscore, eTextAlign stays Left for all later
                    // pieces and lines in this call.
                    if (msg.Contains("_"))
                    {
                        eTextAlign = enumImpTextAlign.Left;
                    }

                    switch (eTextAlign)
                    {
                        case enumImpTextAlign.Center:
                            // The centering width is estimated as 288 divided by the font size.
                            // For example, size 7 gives 41 columns and size 0 uses the default
                            // size 7. The condition tests the whole source line, while the
                            // padding uses the wrapped piece.
                            int tamLinha = (int)(Math.Floor((double)288 / (intTamFont == 0 ? 7 : intTamFont))).ToInt32();
                            if ((tamLinha - linha.Length) > 0)
                            {
                                // For example size 8 gives a width of 36, and a 20-character piece
                                // is prefixed with (36 - 20) / 2 = 8 spaces.
                                msg = new String(' ', ((tamLinha - strLinha.Length) / 2).ToInt32()) + msg;
                            }
                            break;
                        case enumImpTextAlign.Right:
                            break;
                    }

                    // Size 0 becomes 7 in every mode; unlike the reduced path, expanded text here
                    // keeps the computed style.
                    if (eTpFonte == enumImpTpFonte.TpFonteCondensado)
                    {
                        if (intTamFont == 0)
                        {
                            intTamFont = 7;
                        }
                        oTexto.Texto = msg;
                        oTexto.Font = new Font("Roboto Mono Medium", intTamFont, styFont);
                    }
                    else if (intExpandido != 0)
                    {
                        if (intTamFont == 0)
                        {
                            intTamFont = 7;
                        }
                        oTexto.Texto = msg;
                        oTexto.Font = new Font("Courier New", intTamFont, styFont);
                        oTexto.EspacoLinha = 8;
                    }
                    else
                    {
                        if (intTamFont == 0)
                        {
                            intTamFont = 7;
                        }
                        oTexto.Texto = msg;
                        oTexto.Font = new Font("Roboto Mono Medium", intTamFont, styFont);
                    }


                    lstTexto.Add(oTexto);
                }
            }

            // Records the buffer after line-ending normalization.
            clsImpSoftwareBasico.AtualizaMFD(strBuffer);

            return true;
        }

        /// <summary>
        /// Triggers the actual print: resets the cursor, prints the whole queue through PrintPage,
        /// then empties it. The cut type is not read here.
        /// </summary>
        public bool AcionaCortePapel(enumImpTpCortePapel eTpCorte)
        {
            if (booImpNaoDisp)
            {
                return true;
            }
            else
            {
                this.itemAtualImpressao = 0;
                // Print raises PrintPage synchronously, once per page, until HasMorePages is
                // false.
                this.printer.Print();
                this.lstTexto.Clear();
                return true;
            }
        }

        /// <summary>
        /// Renders the text as a QR bitmap and queues it as its own item. If generation throws, the
        /// raw text is queued in a size-6 font instead, and true is returned either way.
        /// </summary>
        public bool EmiteQRCode(string strBuffer, enumImpTextAlign eTextAlign = enumImpTextAlign.Center, bool ehImpressaoQrBeltaro = false)
        {
            try
            {
                if (booImpNaoDisp)
                {
                    clsImpSoftwareBasico.AtualizaMFD(strBuffer);
                    return true;
                }


                BarcodeWriter barcodeWriter = new BarcodeWriter();
                // 165 units square with no quiet zone; PrintPage reserves 172 units for it, a
                // 12-unit gap plus 160.
                EncodingOptions encodingOptions = new EncodingOptions() { Width = 165, Height = 165, Margin = 0 };
                barcodeWriter.Options = encodingOptions;
                barcodeWriter.Format = BarcodeFormat.QR_CODE;
                Bitmap bitmap = new Bitmap(barcodeWriter.Write(strBuffer));
                clsTexto oTexto = new clsTexto();
                // This flag makes PrintPage size and place the image as a QR code rather than a
                // logo or generic image.
                oTexto.ImpressaoQrBeltaro = true;
                oTexto.Imagem = bitmap;
                this.lstTexto.Add(oTexto);

                clsImpSoftwareBasico.AtualizaMFD("QR Code: " + strBuffer);

                return true;
            }
            catch (Exception ex)
            {
                clsTexto oTexto = new clsTexto();
                oTexto.Texto = strBuffer;
                oTexto.Font = new Font("Courier New", 6, FontStyle.Regular);
                this.lstTexto.Add(oTexto);

                clsFuncoes.LogSistema("Ocorreu um erro ao gerar o QR CODE. \n" + ex.Message, false, false);

                // Callers see success even on fallback; the failure is only in the log.
                return true;
            }
        }

        public bool FecharPorta()
        {
            return true;
        }

        /// <summary>
        /// Returns 48 whether or not expanded text is on; the value sets the dash-replacement
        /// length, default centering width, barcode width and normal wrap width.
        /// </summary>
        public int getQtdeColImpressora()
        {
            int colunas = 48;

            if (imprimirTextoExpandido)
            {
                colunas = 48;
            }

            return colunas;
        }

        /// <summary>
        /// Fixed 618-character limit reported to callers.
        /// </summary>
        public int getTamMaximoTextoBuffer()
        {
            return 618;
        }

        /// <summary>
        /// Always reports online; the real printer state is not queried.
        /// </summary>
        public int LeStatus()
        {
            return (int)enumStImpECNF.stOnline;
        }

        /// <summary>
        /// Draws queued items from itemAtualImpressao down the page. Before drawing, each item's
        /// height is estimated; if it would pass the bottom margin and the page already has
        /// content, the method requests another page and returns with the cursor unchanged.
        /// </summary>
        private void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            // These local flags reset on each page, so each logo kind is drawn at most once per
            // page.
            bool logoBeltaroImpresso = false;
            bool qrCodeBeltaroImpresso = false;

            float heigthPosition = 0;
            // yPosition is -1, so each text line advances by its font height minus one unit, and
            // text is drawn one unit left of the edge.
            float xPosition = -1, yPosition = -1;
            string textoAExibir = null;

            SolidBrush drawBrush = new SolidBrush(Color.Black);



            // Bottom of the margin area, used as the page's usable height.
            float linesPerPage = e.MarginBounds.Bottom;

            int wCharsLine;

            // The loop keeps the shared cursor so a later PrintPage call resumes at the first item
            // that did not fit.
            while (this.itemAtualImpressao < this.lstTexto.Count)
            {
                clsTexto oTexto = this.lstTexto[this.itemAtualImpressao];
                Font font = oTexto.Font;
                wCharsLine = getQtdeColImpressora();

                // Incrementa o espaco em pixel da impressao com base nos dados a serem impressos
                int auxIndex = 0;
                float itemHeight = 0;

                // Image heights must match the advances applied when drawing: 20 + 5 = 25 for
                // barcodes, 12 + 160 = 172 for QR codes, 20 + 106 = 126 for other images, and 0
                // for logos, which overlay nearby text.
                if (oTexto.Imagem != null)
                {
                    if (oTexto.Imagem.Height == 20)
                    {
                        itemHeight = 25;
                    }
                    else if (oTexto.ImpressaoQrBeltaro)
                    {
                        itemHeight = 172;
                    }
                    else if (oTexto.ImpressaoLogoBeltaroCabecalho || oTexto.ImpressaoLogoBeltaroRodape)
                    {
                        itemHeight = 0;
                    }
                    else
                    {
                        itemHeight = 126;
                    }
                }

                if (oTexto.Font != null)
                {
                    // For example a font that measures 12 units high adds 12 + (-1) = 11.
                    itemHeight += yPosition + font.GetHeight(e.Graphics);
                }

                // The heigthPosition > 0 test lets an item taller than the page still print at the
                // top of a new page instead of requesting empty pages forever.
                if (heigthPosition + itemHeight > linesPerPage && heigthPosition > 0)
                {
                    e.HasMorePages = true;
                    drawBrush.Dispose();

                    return;
                }

                if (oTexto.Imagem != null)
                {
                    // Height 20 matches the bitmaps produced by ImprimeCodigoBarras.
                    if (oTexto.Imagem.Height == 20)
                    {
                        e.Graphics.DrawImage(oTexto.Imagem, 1, heigthPosition += 20);
                        heigthPosition += 5;
                    }
                    else
                    {
                        if (oTexto.ImpressaoQrBeltaro)
                        {
                            // The += inside the call moves the position down 12 before drawing,
                            // then 160 more below the code.
                            e.Graphics.DrawImage(oTexto.Imagem, 50, heigthPosition += 12);
                            heigthPosition += 160;
                        }
                        else if (oTexto.ImpressaoLogoBeltaroCabecalho)
                        {
                            // The header logo is drawn at a fixed spot near the page top
                            // regardless of the current position, and does not advance it.
                            if (!logoBeltaroImpresso)
                            {
                                e.Graphics.DrawImage(oTexto.Imagem, 6, 20);
                                heigthPosition += 0;

                                logoBeltaroImpresso = true;
                            }
                        }
                        else if (oTexto.ImpressaoLogoBeltaroRodape)
                        {
                            // The footer logo is drawn at the right, 5 units below the current
                            // position, without advancing it.
                            if (!qrCodeBeltaroImpresso)
                            {
                                e.Graphics.DrawImage(oTexto.Imagem, 230, heigthPosition + 5);
                                heigthPosition += 0;

                                qrCodeBeltaroImpresso = true;
                            }
                        }
                        else
                        {
                            // Other images are drawn 20 units lower, then the position moves a
                            // further 106 past them.
                            e.Graphics.DrawImage(oTexto.Imagem, 80, heigthPosition += 20);
                            heigthPosition += 106;
                        }
                    }
                }

                if (oTexto.Font != null)
                {
                    textoAExibir = Convert.ToString(oTexto.Texto);
                    // The position advances before drawing, so the string's top sits one line
                    // height below the previous item.
                    heigthPosition += yPosition + font.GetHeight(e.Graphics);

                    if (oTexto.AlinhamentoLogoBeltaroCabecalho)
                    {
                        // Header-logo lines are shifted 95 units right to leave space for the logo
                        // drawn at the left.
                        e.Graphics.DrawString(textoAExibir, font, drawBrush, xPosition + 95, heigthPosition, new StringFormat());
                    }
                    else if (oTexto.AlinhamentoLogoBeltaroRodape)
                    {
                        e.Graphics.DrawString(textoAExibir, font, drawBrush, xPosition, heigthPosition, new StringFormat());
                    }
                    else
                    {
                        e.Graphics.DrawString(textoAExibir, font, drawBrush, xPosition, heigthPosition, new StringFormat());
                    }

                    auxIndex += wCharsLine;
                }

                // The cursor advances only after an item is drawn, so an item that did not fit is
                // retried on the next page.
                this.itemAtualImpressao++;
            }

            drawBrush.Dispose();
            e.HasMorePages = false;
            // Resetting here lets a later Print start from the first item if the queue was not
            // cleared.
            this.itemAtualImpressao = 0;
        }

        /// <summary>
        /// Queues a Code 128 barcode image with no human-readable text; on failure it queues the
        /// raw text in a size-6 font and still returns true.
        /// </summary>
        public bool ImprimeCodigoBarras(string strBuffer, enumImpTextAlign eTextAlign = enumImpTextAlign.Center)
        {
            try
            {
                if (booImpNaoDisp)
                {
                    clsImpSoftwareBasico.AtualizaMFD(strBuffer);
                    return true;
                }


                BarcodeWriter barcodeWriter = new BarcodeWriter();
                // Height 20 is what PrintPage uses to recognize barcode images and reserve 25
                // units for them.
                EncodingOptions encodingOptions = new EncodingOptions() { Width = this.getQtdeColImpressora(), Height = 20, Margin = 0, PureBarcode = true };
                barcodeWriter.Options = encodingOptions;
                barcodeWriter.Format = BarcodeFormat.CODE_128;
                Bitmap bitmap = new Bitmap(barcodeWriter.Write(strBuffer));
                clsTexto oTexto = new clsTexto();
                oTexto.Imagem = bitmap;
                oTexto.EspacoLinha = 1;
                this.lstTexto.Add(oTexto);

                clsImpSoftwareBasico.AtualizaMFD("QR Code: " + strBuffer);

                return true;
            }
            catch (Exception ex)
            {
                clsTexto oTexto = new clsTexto();
                oTexto.Texto = strBuffer;
                oTexto.Font = new Font("Courier New", 6, FontStyle.Regular);
                this.lstTexto.Add(oTexto);

                clsFuncoes.LogSistema("Ocorreu um erro ao gerar o QR CODE. \n" + ex.Message, false, false);

                return true;
            }
        }

        /// <summary>
        /// The mode argument is not read; the file is handed to clsImpSoftwareBasico with the
        /// Spooler destination.
        /// </summary>
        public bool ImprimeBitmapArquivo(string caminhoArquivo, int modo)
        {
            return clsImpSoftwareBasico.ImprimeArquivoDireto(caminhoArquivo, enumImpLocalImpressao.Spooler, true);
        }

        /// <summary>
        /// Delegates the file to clsImpSoftwareBasico, then pauses for 3 before returning its
        /// result.
        /// </summary>
        public bool ImprimeArquivoDireto(string caminhoArquivo, enumImpLocalImpressao destinoDaImpressao)
        {
            bool retorno = false;

            retorno = clsImpSoftwareBasico.ImprimeArquivoDireto(caminhoArquivo, destinoDaImpressao, false);
            clsFuncoes.Pausa(3, true);

            return retorno;
        }


        #region Métodos Utilizados na impressão via Spooler
        /// <summary>
        /// Copies the bytes into unmanaged memory for WritePrinter and frees that memory once the
        /// send finishes.
        /// </summary>
        private bool SendBytesToPrinter(string sPrinterName, byte[] data)
        {
            bool bSuccess = false;

            IntPtr pUnmanagedBytes = Marshal.AllocCoTaskMem(data.Length);
            Marshal.Copy(data, 0, pUnmanagedBytes, data.Length);

            bSuccess = SendBytesToPrinter(sPrinterName, pUnmanagedBytes, data.Length);

            Marshal.FreeCoTaskMem(pUnmanagedBytes);

            return bSuccess;
        }

        /// <summary>
        /// Opens the printer, starts a RAW document and a page, writes the bytes, then ends page
        /// and document and closes in reverse order. Each end or close call runs only if its
        /// matching start succeeded.
        /// </summary>
        private static bool SendBytesToPrinter(string sPrinterName, IntPtr pBytes, Int32 dwCount)
        {
            int dwError = 0;

            Int32 dwWritten = 0;
            IntPtr hPrinter = new IntPtr(0);
            DOCINFOA di = new DOCINFOA();
            bool bSuccess = false;

            di.pDocName = "Spooler Document";
            // RAW makes the spooler pass the bytes to the device without rendering.
            di.pDataType = "RAW";

            // Success means only that WritePrinter returned true; a failure at any earlier step
            // leaves bSuccess false.
            if (OpenPrinter(sPrinterName.Normalize(), out hPrinter, IntPtr.Zero))
            {
                if (StartDocPrinter(hPrinter, 1, di))
                {
                    if (StartPagePrinter(hPrinter))
                    {
                        bSuccess = WritePrinter(hPrinter, pBytes, dwCount, out dwWritten);
                        EndPagePrinter(hPrinter);
                    }
                    EndDocPrinter(hPrinter);
                }
                ClosePrinter(hPrinter);
            }

            // GetLastWin32Error is available because the imports set SetLastError; it reflects the
            // last failing winspool call.
            if (!bSuccess)
            {
                dwError = Marshal.GetLastWin32Error();
                clsFuncoes.LogSistema(string.Format("Erro: {0} {1}", System.Reflection.MethodBase.GetCurrentMethod().Name, dwError), false, false);
            }

            return bSuccess;
        }

        /// <summary>
        /// Sends the five drawer command bytes as a raw spooler job to the printer name stored by
        /// AbrePorta.
        /// </summary>
        private bool AbrirGavetaWindows()
        {
            byte[] pBytes = new byte[] { 27, 112, 0, 10, 100 };
            bool bSuccess = false;

            bSuccess = this.SendBytesToPrinter(this.portaSerialImpressora, pBytes);

            return bSuccess;
        }

        /// <summary>
        /// Writes the drawer command bytes to a temporary file and submits it with lp; success
        /// means lp exited with code 0. The temporary file is deleted in every case.
        /// </summary>
        private bool AbrirGavetaLinux()
        {
            // Bytes do comando para abrir a gaveta
            byte[] comandoGaveta = new byte[] { 27, 112, 0, 10, 100 };
            // GetTempFileName creates an empty file, so the finally block has a file to delete
            // even if writing fails.
            string caminhoArquivoTemporario = System.IO.Path.GetTempFileName();

            try
            {
                // Cria um arquivo temporário com o comando
                System.IO.File.WriteAllBytes(caminhoArquivoTemporario, comandoGaveta);

                // Backslashes and double quotes are escaped because the printer name is placed
                // inside a quoted command-line argument.
                string nomeImpressora = (portaSerialImpressora ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"");

                // Inicializa o processo para enviar o comando para a impressora
                var processStartInfo = new System.Diagnostics.ProcessStartInfo
                {
                    FileName = "lp", // Nome do utilitário de impressão no Linux
                    Arguments = $"-d \"{nomeImpressora}\" \"{caminhoArquivoTemporario}\"",
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                };

                using (var process = System.Diagnostics.Process.Start(processStartInfo))
                {
                    // Waits for lp to finish so its exit code can be read; output is redirected
                    // and not read.
                    process.WaitForExit();
                    return process.ExitCode == 0;

                }
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " " + ex.StackTrace, false, false);
                return false;
            }
            finally
            {
                // Remove o arquivo temporário
                if (System.IO.File.Exists(caminhoArquivoTemporario))
                {
                    System.IO.File.Delete(caminhoArquivoTemporario);
                }
            }
        }

    }
    #endregion
}
