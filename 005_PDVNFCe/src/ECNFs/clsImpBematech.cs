/*
 * Drives a receipt printer through the native MP2032 library as an iECNFs implementation.
 * AbrePorta reads the ECFNaoDisp setting, checks that the native library file exists, then
 * configures and opens the port. When that setting is on, most printing methods skip the printer
 * entirely, and the text ones only pass their content to clsImpSoftwareBasico.AtualizaMFD.
 * ImprimeTexto does not print right away: it appends escape sequences and text to the shared
 * stringDeImpressao buffer, which FechaCupom sends in chunks through BematechTX and then replaces.
 * QR code, barcode and bitmap printing call FechaCupom first so buffered text comes out ahead of
 * them, and AcionaCortePapel flushes a non-empty buffer before cutting.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using ZXing;
using ZXing.Common;
using System.Runtime.InteropServices;
using System.Text;

namespace PDVNFCe.ECNFs
{
    class clsImpBematech : iECNFs
    {
        /// <summary>
        /// Result of the most recent native call, shared by all methods; checks read it right after
        /// their own call, and most treat values above zero as success while ImprimeBitmapArquivo
        /// requires exactly 1.
        /// </summary>
        private int intRet = 0;
        /// <summary>
        /// When true, printing methods return without touching the port; AbrePorta loads it from
        /// configuration, and the ImpressoraNaoDisp property can overwrite it.
        /// </summary>
        private bool booImpNaoDisp = false;
        /// <summary>
        /// Ends up true only when the native IniciaPorta returned a positive value, and FecharPorta
        /// calls the native FechaPorta only in that case.
        /// </summary>
        private bool booAbriuPorta = false;
        /// <summary>
        /// Remembered by AbrePorta together with velocidadePorta, so the private parameterless
        /// AbrePorta can reopen with the same port and speed.
        /// </summary>
        private string porta = string.Empty;
        private enumImpVelocidadePorta velocidadePorta;
        private enumImpFabricante _eFabricante = enumImpFabricante.Bematech;
        /// <summary>
        /// Replaced on every ValidaDlls call; holds the native library file name mapped to its file
        /// version.
        /// </summary>
        private Dictionary<string, string> _dicVersaoArq = null;

        /// <summary>
        /// Pending printer output built by ImprimeTexto and sent and replaced by FechaCupom; it
        /// stays empty while the printer is marked unavailable, because ImprimeTexto returns before
        /// appending.
        /// </summary>
        private StringBuilder stringDeImpressao = new StringBuilder();
        private List<clsTexto> lstTexto = new List<clsTexto>();
        /// <summary>
        /// One piece of output with text, font, image and line spacing; in this class only the
        /// barcode path fills it, setting Imagem and EspacoLinha.
        /// </summary>
        private class clsTexto
        {
            public string Texto { get; set; }
            public Font Font { get; set; }
            public Bitmap Imagem { get; set; }
            public float EspacoLinha { get; set; }
        }

        #region Chamadas DLL
        /// <summary>
        /// Native entry points are resolved by name on first call, so AbrePorta checks for the
        /// library file through ValidaDlls before calling any of them; each returns an int status.
        /// </summary>
        [DllImport("MP2032.dll")]
        public static extern int AcionaGuilhotina(enumImpTpCortePapel parcial_full);
        [DllImport("MP2032.dll")]
        public static extern int AjustaLarguraPapel(int iWidth);
        [DllImport("MP2032.dll")]
        public static extern int AutenticaDoc(String texto, int tempo);
        [DllImport("MP2032.dll")]
        public static extern int BematechTX(String texto);
        [DllImport("MP2032.dll")]
        public static extern int ComandoTX(String comando, int tComando);
        [DllImport("MP2032.dll")]
        public static extern int ConfiguraModeloImpressora(int model);
        [DllImport("MP2032.dll")]
        public static extern int ConfiguraTamanhoExtrato(int tamanho);
        [DllImport("MP2032.dll")]
        public static extern int ConfiguraTaxaSerial(int taxa);
        [DllImport("MP2032.dll")]
        public static extern int DocumentInserted();
        /// <summary>
        /// EsperaImpressao is the only import declared with the Cdecl calling convention; the
        /// others use the default.
        /// </summary>
        [DllImport("MP2032.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int EsperaImpressao(int modo);
        [DllImport("MP2032.dll")]
        public static extern int FechaPorta();
        [DllImport("MP2032.dll")]
        public static extern int FormataTX(String texto, enumImpTpFonte TipoLetra, int italico, int sublinhado, int expandido, int enfatizado);
        [DllImport("MP2032.dll")]
        public static extern int HabilitaEsperaImpressao(int espera);
        [DllImport("MP2032.dll")]
        public static extern int HabilitaExtratoLongo(int ExLongo);
        [DllImport("MP2032.dll")]
        public static extern int HabilitaPresenterRetratil(int iFlag);
        /// <summary>
        /// Shares its name with the instance wrapper IniciaPorta(string, bool), and overload
        /// resolution picks between them by argument count.
        /// </summary>
        [DllImport("MP2032.dll")]
        public static extern int IniciaPorta(String porta);
        [DllImport("MP2032.dll")]
        public static extern int Le_Status();
        [DllImport("MP2032.dll")]
        public static extern int Le_Status_gaveta();
        [DllImport("MP2032.dll")]
        public static extern int PrinterReset();
        [DllImport("MP2032.dll")]
        public static extern int ProgramaPresenterRetratil(int iTempo);
        [DllImport("MP2032.dll")]
        public static extern int SelecionaQualidadeImpressao(int TipoQualidade);
        [DllImport("MP2032.dll")]
        public static extern int AtualizaFirmware(String Local);
        [DllImport("MP2032.dll")]
        public static extern int VerificaPapelPresenter();
        [DllImport("MP2032.dll")]
        public static extern int CaracterGrafico(String Buffer, int TamBuffer);
        [DllImport("MP2032.dll")]
        public static extern int Status_Porta();


        /*Ativar os códigos de barras*/
        [DllImport("MP2032.dll")]
        public static extern int ConfiguraCodigoBarras(int Altura, int Largura, int Posicao, int Fonte, int Margem);
        [DllImport("MP2032.dll")]
        public static extern int ImprimeCodigoBarrasCODABAR(String texto);
        [DllImport("MP2032.dll")]
        public static extern int ImprimeCodigoBarrasCODE128(String texto);
        [DllImport("MP2032.dll")]
        public static extern int ImprimeCodigoBarrasCODE39(String texto);
        [DllImport("MP2032.dll")]
        public static extern int ImprimeCodigoBarrasCODE93(String texto);
        [DllImport("MP2032.dll")]
        public static extern int ImprimeCodigoBarrasEAN13(String texto);
        [DllImport("MP2032.dll")]
        public static extern int ImprimeCodigoBarrasEAN8(String texto);
        [DllImport("MP2032.dll")]
        public static extern int ImprimeCodigoBarrasISBN(String texto);
        [DllImport("MP2032.dll")]
        public static extern int ImprimeCodigoBarrasITF(String texto);
        [DllImport("MP2032.dll")]
        public static extern int ImprimeCodigoBarrasMSI(String texto);
        [DllImport("MP2032.dll")]
        public static extern int ImprimeCodigoBarrasPDF417(int nCorrecaoErros, int altura, int Largura, int nColunasImpressas, String texto);
        [DllImport("MP2032.dll")]
        public static extern int ImprimeCodigoBarrasPLESSEY(String texto);
        [DllImport("MP2032.dll")]
        public static extern int ImprimeCodigoBarrasUPCA(String texto);
        [DllImport("MP2032.dll")]
        public static extern int ImprimeCodigoBarrasUPCE(String texto);
        [DllImport("MP2032.dll")]
        public static extern int SelectDithering(int iType);
        [DllImport("MP2032.dll")]
        public static extern int ImprimeBitmap(String sFileName, int iMode);
        [DllImport("MP2032.dll")]
        public static extern int ImprimeBmpEspecial(string sFileName, int xScale, int yScale, int iAngle);
        [DllImport("MP2032.dll")]
        public static extern int DefineNVBitmap(int iQtde, string cImagem);
        [DllImport("MP2032.dll")]
        public static extern int PrintNVBitmap(int iIndice, string iModo);
        [DllImport("MP2032.dll")]
        public static extern int Define1NVBitmap(string cImagem);
        [DllImport("MP2032.dll")]
        public static extern int DefineDLBitmap(string cImagem);
        [DllImport("MP2032.dll")]
        public static extern int PrintDLBitmap(int iModo);

        /// <summary>
        /// EmiteQRCode calls this with fixed parameter values and the caller's text as the last
        /// argument.
        /// </summary>
        [DllImport("MP2032.dll")]
        public static extern int ImprimeCodigoQRCODE(int errorCorrectionLevel, int moduleSize, int codeType, int QRCodeVersion, int encodingModes, String codeQr);
        #endregion

        #region Propriedades
        /// <summary>
        /// Pega ou Seta Fabricante.
        /// </summary>
        public enumImpFabricante Fabricante { get { return _eFabricante; } set { _eFabricante = value; } }
        public Dictionary<string, string> VersaoArquivos { get => _dicVersaoArq; set => _dicVersaoArq = value; }
        /// <summary>
        /// Setting this to true makes later printing calls behave as if the printer were
        /// unavailable, until AbrePorta reloads the value from configuration.
        /// </summary>
        public bool ImpressoraNaoDisp { get => booImpNaoDisp; set => booImpNaoDisp = value; }
        #endregion

        #region Metodos
        /// <summary>
        /// Reads the availability setting before anything else, so an unavailable printer returns
        /// true without the library check or any native call. Otherwise it sets a fixed model, sets
        /// the serial rate when the speed enum's value is positive, and opens the port. The
        /// configuration sequence is sent only on success. HabilitaEsperaImpressao(0) runs whether
        /// or not the port opened.
        /// </summary>
        public bool AbrePorta(string strPortaImp, enumImpVelocidadePorta eVelocidadeImp, bool booMostraMsg = true)
        {
            bool result = false;

            // A missing setting falls back to false, which means the printer is used.
            booImpNaoDisp = clsFuncoes.GetConfig("Impressora", "ECFNaoDisp", false).ToBool();
            porta = strPortaImp;
            velocidadePorta = eVelocidadeImp;

            clsFuncoes.LogSistema($"ECFNaoDisp = {booImpNaoDisp.ToString()}", false, false);

            if (booImpNaoDisp) return true; // Se esta selecionado outra impressora nao prossegue.
            if (!ValidaDlls()) return false; //Valida Dll's e SO do servidor

            // Passes the fixed model value 7 to the library before the port is opened; the stored
            // intRet is not checked.
            intRet = ConfiguraModeloImpressora(7);

               // GetHashCode on an enum returns its underlying integer, so each speed member's
               // value is sent directly as the rate; a member worth 0 leaves the rate unset.
               if (eVelocidadeImp.GetHashCode() > 0)
               {
                   intRet = ConfiguraTaxaSerial(eVelocidadeImp.GetHashCode());
               }
                result = IniciaPorta(strPortaImp, booMostraMsg);

            if (result)
            {
                ComandoConfigEscBema();
            }

            HabilitaEsperaImpressao(0);

            return result;
        }

        /// <summary>
        /// Inicia porta de comunicacao com a impressora
        /// </summary>
        /// <param name="Porta"></param>
        /// <returns></returns>
        public bool IniciaPorta(string Porta, bool MostraMsg)
        {
            intRet = IniciaPorta(Porta);
            booAbriuPorta = true;

            if (!(intRet > 0))
            {
                if (MostraMsg) clsFuncoes.Critica("Problemas ao abrir a porta de comunicação.");
                booAbriuPorta = false;
            }

            return booAbriuPorta;
        }

        /// <summary>
        /// Reopens with the port and speed stored by the last public AbrePorta call; both are empty
        /// or default until that call has run once.
        /// </summary>
        private bool AbrePorta(bool booMostraMsg = true)
        {
            return AbrePorta(porta, velocidadePorta, booMostraMsg);
        }

        /// <summary>
        /// Fecha a porta de comunicao com a impressora
        /// </summary>
        /// <returns></returns>
        public bool FecharPorta()
        {
            if (booImpNaoDisp) return true;
            if (booAbriuPorta) intRet = FechaPorta();
            return true;
        }

        /// <summary>
        /// Imprime texto.
        /// </summary>
        /// <param name="strBuffer"></param>
        /// <param name="eTpFonte"></param>
        /// <param name="intItalico"></param>
        /// <param name="intSublinhado"></param>
        /// <param name="intExpandido"></param>
        /// <param name="intNegrito"></param>
        /// <param name="eTextAlign"></param>
        /// <param name="intTamFont"></param>
        /// <returns></returns>
        public bool ImprimeTextoAnt(string strBuffer, enumImpTpFonte eTpFonte = enumImpTpFonte.TpFonteNormal, int intItalico = 0, int intSublinhado = 0, 
            int intExpandido = 0, int intNegrito = 0, enumImpTextAlign eTextAlign = enumImpTextAlign.Left, int intTamFont = 0)
        {
            string strCharAlign = string.Empty;

            // Empty text returns true before AtualizaMFD, so nothing is recorded for it.
            if (strBuffer == "") return true;

            if (booImpNaoDisp)
            {
                clsImpSoftwareBasico.AtualizaMFD(strBuffer);
                return true;
            }

            //Enumeracao da propriedade para definicao do Alinhamento do texto
            switch (eTextAlign)
            {
                case enumImpTextAlign.Left:
                    strCharAlign = $"{clsFuncoes.Chr(27)}{clsFuncoes.Chr(97)}{clsFuncoes.Chr(0)}";
                    break;
                case enumImpTextAlign.Center:
                    strCharAlign = $"{clsFuncoes.Chr(27)}{clsFuncoes.Chr(97)}{clsFuncoes.Chr(1)}";
                    break;
                case enumImpTextAlign.Right:
                    strCharAlign = $"{clsFuncoes.Chr(27)}{clsFuncoes.Chr(97)}{clsFuncoes.Chr(2)}";
                    break;
            }


            // An alignment value outside the three cases leaves the sequence empty, so a
            // zero-length command is sent.
            intRet = ComandoTX(strCharAlign, strCharAlign.Length);


            strCharAlign = $"{clsFuncoes.Chr(27)}{clsFuncoes.Chr(51)}{clsFuncoes.Chr(16)}";
            intRet = ComandoTX(strCharAlign,strCharAlign.Length); 

            if (strBuffer.Right(2) != "\n") strBuffer += "\n"; //Pula linha. Obs: \n tem que ta na primeira posicao da string

            EsperaImpressao(0);

            intRet = FormataTX(strBuffer, eTpFonte, intItalico, intSublinhado, intExpandido, intNegrito);

            if (!(intRet > 0))
            {
                clsFuncoes.Critica(clsFuncoes.ReplicaStr(" ", 14) + "Falha ao imprimir texto na impressora. " + clsFuncoes.ReplicaStr(" ", 16)
                + "\n" + "Por favor verificar conexao com impressora."
                + "\n" + "Reimpressao do comprovante disponivel na tecla I da tela de venda.");

                return false;
            }

            clsImpSoftwareBasico.AtualizaMFD(strBuffer);
            return true;
        }

        /// <summary>
        /// Buffers instead of printing. Each call appends a fixed line-spacing sequence, the
        /// alignment sequence, and the text wrapped in style sequences. Nothing reaches the printer
        /// until FechaCupom runs. Apart from empty input, it always returns true, so print failures
        /// surface only from FechaCupom.
        /// </summary>
        public bool ImprimeTexto(string strBuffer, enumImpTpFonte eTpFonte = enumImpTpFonte.TpFonteNormal, 
            int intItalico = 0, int intSublinhado = 0, int intExpandido = 0, int intNegrito = 0, 
            enumImpTextAlign eTextAlign = enumImpTextAlign.Left, int intTamFont = 0, bool imprimeLogoBeltaroCabecalho = false, bool imprimeLogoBeltaroRodape = false)
        {
            string strCharAlign = string.Empty;
            string impressao = string.Empty;

            if (strBuffer == "")
                return true;

            if (booImpNaoDisp)
            {
                clsImpSoftwareBasico.AtualizaMFD(strBuffer);
                return true;
            }

            // Prefixed on every call, so each buffered piece carries its own line spacing
            // regardless of what earlier pieces set.
            stringDeImpressao.Append($"{clsFuncoes.Chr(27)}{clsFuncoes.Chr(51)}{clsFuncoes.Chr(18)}");

            //Enumeracao da propriedade para definicao do Alinhamento do texto
            switch (eTextAlign)
            {
                case enumImpTextAlign.Left:
                    stringDeImpressao.Append($"{AlinhamentoEsquerda()}");
                    break;
                case enumImpTextAlign.Center:
                    stringDeImpressao.Append($"{AlinhamentoCentralizado()}");
                    break;
                case enumImpTextAlign.Right:
                    stringDeImpressao.Append($"{AlinhamentoDireita()}");
                    break;
            }

            // When the tail returned by Right(2) holds no newline, one is appended so each call
            // ends its own printed line; AtualizaMFD later receives this extended text.
            if (!strBuffer.Right(2).Contains("\n")) strBuffer += "\n"; //Pula linha. Obs: \n tem que ta na primeira posicao da string

            // Only the condensed, normal and advanced-normal font types fill impressao; any other
            // value leaves it empty, so only the spacing and alignment bytes get buffered.
            switch (eTpFonte)
            {
                case enumImpTpFonte.TpFonteCondensado:
                    impressao = FormataCondensado(strBuffer);
                    break;
                case enumImpTpFonte.TpFonteNormal:
                case enumImpTpFonte.TpFonteNormalAvancada:
                    impressao = FormataNormal(strBuffer);
                    break;
            }

            // Styles wrap one another in this order, so bold ends up outermost: for example,
            // italic plus bold on "A\n" gives ESC E, ESC 4, "A\n", ESC 5, ESC F.
            if (intItalico == 1)
            {
                impressao = FormataItalico(impressao);
            }
            if (intSublinhado == 1)
            {
                impressao = FormataSublinhado(impressao);
            }
            if (intExpandido == 1)
            {
                impressao = FormataExpandido(impressao);
            }
            if (intNegrito == 1)
            {
                impressao = FormataNegrito(impressao);
            }

            stringDeImpressao.Append(impressao);
            clsImpSoftwareBasico.AtualizaMFD(strBuffer);

            return true;
        }

        /// <summary>
        /// Each style helper surrounds the text with an on sequence and a matching off sequence, so
        /// the style covers only this piece and does not leak into later buffered text.
        /// </summary>
        private string FormataItalico(string texto)
        {
            return $"{clsFuncoes.Chr(27)}{clsFuncoes.Chr(52)}{texto}{clsFuncoes.Chr(27)}{clsFuncoes.Chr(53)}";
        }
        private string FormataNegrito(string texto)
        {
            return $"{clsFuncoes.Chr(27)}{clsFuncoes.Chr(69)}{texto}{clsFuncoes.Chr(27)}{clsFuncoes.Chr(70)}";
        }

        /// <summary>
        /// Condensed mode uses single control bytes before and after the text rather than ESC
        /// pairs.
        /// </summary>
        private string FormataCondensado(string texto)
        {
            return $"{clsFuncoes.Chr(15)}{texto}{clsFuncoes.Chr(18)}";
        }
        private string FormataSublinhado(string texto)
        {
            return $"{clsFuncoes.Chr(27)}{clsFuncoes.Chr(45)}{clsFuncoes.Chr(49)}{texto}{clsFuncoes.Chr(27)}{clsFuncoes.Chr(45)}{clsFuncoes.Chr(48)}";
        }
        private string FormataExpandido(string texto)
        {
            return $"{clsFuncoes.Chr(27)}{clsFuncoes.Chr(87)}{clsFuncoes.Chr(49)}{texto}{clsFuncoes.Chr(27)}{clsFuncoes.Chr(87)}{clsFuncoes.Chr(48)}";
        }
        /// <summary>
        /// Normal type adds no bytes and returns the text unchanged.
        /// </summary>
        private string FormataNormal(string texto)
        {
            return $"{texto}";
        }
        
        /// <summary>
        /// Retornar a string para imprimir com alinhamento para Esquerda
        /// </summary>
        /// <returns></returns>
        private string AlinhamentoEsquerda()
        {
            return $"{clsFuncoes.Chr(27)}{clsFuncoes.Chr(97)}{clsFuncoes.Chr(48)}";
        }

        /// <summary>
        /// Retornar a string para imprimir com alinhamento para Centralizado
        /// </summary>
        /// <returns></returns>
        private string AlinhamentoCentralizado()
        {
            return $"{clsFuncoes.Chr(27)}{clsFuncoes.Chr(97)}{clsFuncoes.Chr(1)}";
        }

        /// <summary>
        /// Retornar a string para imprimir com alinhamento para Direita
        /// </summary>
        /// <returns></returns>
        private string AlinhamentoDireita()
        {
            return $"{clsFuncoes.Chr(27)}{clsFuncoes.Chr(97)}{clsFuncoes.Chr(2)}";
        }

        /// <summary>
        /// Fecha o cupom imprimindo os textos posicionados, usado para impressoras nao fiscais para melhorar a impressao, reduzindo o tempo de impressao
        /// </summary>
        /// <returns></returns>
        public bool FechaCupom()
        {
            bool returnValue = true;
            try
            {
                if (string.IsNullOrEmpty(stringDeImpressao.ToString()))
                {
                    return true; // Entra aqui se a impressora nao esta disponivel
                }

                string impressao = stringDeImpressao.ToString();
                // Logs the whole pending buffer, escape bytes included, before any of it is sent.
                clsFuncoes.LogSistema("FechaCupom() >> impressao01: " + impressao, false, false);
                int maximoCharPorImpressao = 50 * getQtdeColImpressora();
                while (impressao.Length > 0)
                {
                    if (impressao.Length <= maximoCharPorImpressao)
                    {
                        intRet = BematechTX(impressao);
                        clsFuncoes.LogSistema($"if >> FechaCupom() >> intRet: {intRet}", false, false);
                        impressao = string.Empty;
                    }
                    else
                    {
                        // Remove(limit - 1) keeps the first limit - 1 characters for this send,
                        // and the next line drops the same count, so no character is skipped or
                        // sent twice.
                        intRet = BematechTX(impressao.Remove(maximoCharPorImpressao - 1));
                        clsFuncoes.LogSistema($"else >> FechaCupom() >> intRet: {intRet}", false, false);
                        impressao = impressao.Remove(0, maximoCharPorImpressao - 1);
                        clsFuncoes.LogSistema("FechaCupom() >> impressao02: " + impressao, false, false);
                    }
                }

                if (!(intRet > 0))
                {
                    returnValue = false;
                    clsFuncoes.Critica(clsFuncoes.ReplicaStr(" ", 14) + "Falha ao imprimir texto na impressora. " + clsFuncoes.ReplicaStr(" ", 16)
                    + "\n" + "Por favor verificar conexao com impressora."
                    + "\n" + "Reimpressao do comprovante disponivel na tecla I da tela de venda.");
                }

                // Replaced even when the last send failed, so the failed content is not retried;
                // when an exception is thrown instead, this line is skipped and the buffer keeps
                // its content.
                stringDeImpressao = new StringBuilder();

                return returnValue;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("FechaCupom_error: " + ex, false, false);
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Evento para disparar cmd gaveta
        /// </summary>
        /// <returns></returns>
        public bool AbrirGaveta()
        {
            string strComando = string.Empty;
            //Função para Abrir Gaveta
            if (booImpNaoDisp) return true;

            ComandoConfigEscBema();
            strComando = $"{clsFuncoes.Chr(27)}{clsFuncoes.Chr(118)}{clsFuncoes.Chr(140)}";
            intRet = ComandoTX(strComando, strComando.Length);

            return true;
        }

        /// <summary>
        /// Fixed byte sequence sent after the port opens and again before each drawer command; its
        /// result is stored in intRet but never checked.
        /// </summary>
        private void ComandoConfigEscBema()
        {
            string commandSend = string.Empty;
            commandSend = $"{clsFuncoes.Chr(29)}{clsFuncoes.Chr(249)}{clsFuncoes.Chr(32)}{clsFuncoes.Chr(0)}{clsFuncoes.Chr(27)}{clsFuncoes.Chr(116)}{clsFuncoes.Chr(8)}";
            intRet = ComandoTX(commandSend, commandSend.Length);
        }

        /// <summary>
        /// Sends the same sequence as the Center case of the alignment switches, right away rather
        /// than through the buffer.
        /// </summary>
        private void ComandoCentralizar()
        {
            string commandSend = string.Empty;
            commandSend = $"{clsFuncoes.Chr(27)}{clsFuncoes.Chr(97)}{clsFuncoes.Chr(1)}";
            intRet = ComandoTX(commandSend, commandSend.Length);
        }

        /// <summary>
        /// Evento para imprimr o QRCode
        /// </summary>
        /// <param name="strBuffer"></param>
        /// <param name="eTextAlign"></param>
        /// <returns></returns>
        public bool EmiteQRCode(string strBuffer, enumImpTextAlign eTextAlign = enumImpTextAlign.Center, bool ehImpressaoQrBeltaro = false)
        {
            string strCharAlign = string.Empty;

            if (booImpNaoDisp)
            {
                clsImpSoftwareBasico.AtualizaMFD(strBuffer);
                return true;
            }

            if (!FechaCupom())
            {
                throw new Exception("Erro ao fechar cupom.");
            }

            //Enumeracao da propriedade para definicao do Alinhamento do texto
            switch (eTextAlign)
            {
                case enumImpTextAlign.Left:
                    strCharAlign = $"{clsFuncoes.Chr(27)}{clsFuncoes.Chr(97)}{clsFuncoes.Chr(0)}";
                    break;
                case enumImpTextAlign.Center:
                    strCharAlign = $"{clsFuncoes.Chr(27)}{clsFuncoes.Chr(97)}{clsFuncoes.Chr(1)}";
                    break;
                case enumImpTextAlign.Right:
                    strCharAlign = $"{clsFuncoes.Chr(27)}{clsFuncoes.Chr(97)}{clsFuncoes.Chr(2)}";
                    break;
            }

            intRet = ComandoTX(strCharAlign, strCharAlign.Length);

            // Fixed values passed straight to ImprimeCodigoQRCODE; no caller can change them.
            int intCorrecaoErros = 1;
            int intModuleSize = 4;
            int intCodeType = 0;
            int QRCodeVersion = 10;
            int encodingModes = 1;

            intRet = ImprimeCodigoQRCODE(intCorrecaoErros, intModuleSize, intCodeType, QRCodeVersion, encodingModes, strBuffer);

            if (!(intRet > 0))
            {
                clsFuncoes.Critica("Não foi possível emitir o QRCode.");
                return false;
            }
            clsImpSoftwareBasico.AtualizaMFD("QR Code: " + strBuffer);
            return true;
        }

        /// <summary>
        /// Evento para imprimr o codigo de barra
        /// </summary>
        /// <param name="strBuffer"></param>
        /// <param name="eTextAlign"></param>
        /// <returns></returns>
        public bool ImprimeCodigoBarras(string strBuffer, enumImpTextAlign eTextAlign = enumImpTextAlign.Center)
        {
            string strCharAlign = string.Empty;
            int intLarguraBarra = 0;
            int intAltura = 0;
            int intMargem = 0;
            int intCaraterImp = 0;
            int intPosiImp = 0;

            if (booImpNaoDisp)
            {
                clsImpSoftwareBasico.AtualizaMFD(strBuffer);
                return true;
            }

            if (!FechaCupom())
            {
                throw new Exception("Erro ao fechar cupom.");
            }

            //Enumeracao da propriedade para definicao do Alinhamento do texto
            switch (eTextAlign)
            {
                case enumImpTextAlign.Left:
                    strCharAlign = $"{clsFuncoes.Chr(27)}{clsFuncoes.Chr(97)}{clsFuncoes.Chr(0)}";
                    break;
                case enumImpTextAlign.Center:
                    strCharAlign = $"{clsFuncoes.Chr(27)}{clsFuncoes.Chr(97)}{clsFuncoes.Chr(1)}";
                    break;
                case enumImpTextAlign.Right:
                    strCharAlign = $"{clsFuncoes.Chr(27)}{clsFuncoes.Chr(97)}{clsFuncoes.Chr(2)}";
                    break;
            }

            intRet = ComandoTX(strCharAlign, strCharAlign.Length);

            if (clsFuncoes.getSO() == enumPlataformaSO.Windows)
            {
                intLarguraBarra = 1; //Variavel retirada porque impressora nao usa esse recurso de largura por isso fica 1 sem componente no formulario
                intAltura = 4; //Variavel retirada porque impressora nao usa esse recurso de altura por isso fica 4 sem componente no formulario
                intMargem = 0; //Variavel retirada porque impressora nao usa esse recurso de margem por isso fica 0 sem componente no formulario
                intCaraterImp = 10; //Variavel retirada porque impressora nao usa esse recurso de posicao por isso fica 10 sem componente no formulario
                intPosiImp = 1; //Variavel retirada porque impressora nao usa esse recurso de posicao por isso fica 1 sem componente no formulario

                BarcodeWriter codigoDeBarras = new BarcodeWriter();
                // PureBarcode leaves out the human-readable text, and Margin 0 removes the quiet
                // zone from the rendered image.
                var options = new EncodingOptions { Width = 15, Height = 20, Margin = 0, PureBarcode = true };
                codigoDeBarras.Options = options;

                codigoDeBarras.Format = BarcodeFormat.CODE_128;
                // The Bitmap constructor rescales the rendered code to 230 by 20 pixels whatever
                // size ZXing produced.
                Bitmap bitMap = new Bitmap(codigoDeBarras.Write(strBuffer), 230, 20);
                clsTexto textoSend = new clsTexto();
                textoSend.Imagem = bitMap;
                textoSend.EspacoLinha = 1f;
                // The image is written to a BMP file whose path is built from the current
                // directory, and ImprimeBitmap then prints that same file.
                textoSend.Imagem.Save(System.IO.Directory.GetCurrentDirectory() + "codBar.bmp", System.Drawing.Imaging.ImageFormat.Bmp);
                clsImpSoftwareBasico.AtualizaMFD("QR Code: " + strBuffer);
                ImprimeBitmap(System.IO.Directory.GetCurrentDirectory() + "codBar.bmp", 0);
            }
            else
            {
                string comandoPrintCode = string.Empty;
                // The data length is split into the two bytes placed just before the data: 30
                // characters give pL 30, pH 0, and 300 characters give pL 45, pH 1.
                int pL = strBuffer.Length % 255;
                int pH = strBuffer.Length / 255;
                // Fixed parameter bytes come first, then the two length bytes, the data and a
                // newline; the whole string goes out in one ComandoTX call.
                comandoPrintCode = $"{clsFuncoes.Chr(29)}{clsFuncoes.Chr(107)}{clsFuncoes.Chr(81)}{clsFuncoes.Chr(1)}{clsFuncoes.Chr(6)}{clsFuncoes.Chr(8)}{clsFuncoes.Chr(1)}{clsFuncoes.Chr(pL)}{clsFuncoes.Chr(pH)}{strBuffer}{"\n"}";
                intRet = ComandoTX(comandoPrintCode, comandoPrintCode.Length);
            }
            

            if (!(intRet > 0))
            {
                clsFuncoes.Critica("Não foi possível emitir o Codigo de Barra.");
                return false;
            }
            clsImpSoftwareBasico.AtualizaMFD("Codigo Barra " + strBuffer);
            return true;
        }

        /// <summary>
        /// Evento para acionar o corte de papel
        /// </summary>
        /// <param name="eTpCorte"></param>
        /// <returns></returns>
        public bool AcionaCortePapel(enumImpTpCortePapel eTpCorte)
        {
            string strCharCorte = string.Empty;

            if (booImpNaoDisp) return true;
            if (!string.IsNullOrEmpty(stringDeImpressao.ToString()))
            {
                FechaCupom();
            }
            switch (eTpCorte)
            {
                case enumImpTpCortePapel.TpCorteTotal:
                    strCharCorte = $"{clsFuncoes.Chr(27)}{clsFuncoes.Chr(119)}";
                    break;
                case enumImpTpCortePapel.TpCorteParcial:
                    strCharCorte = $"{clsFuncoes.Chr(27)}{clsFuncoes.Chr(109)}";
                    break;
            }
            if (strCharCorte.Length > 0)
            {
                intRet = ComandoTX(strCharCorte, strCharCorte.Length);
            }

            return true;
        }

        /// <summary>
        /// Fixed column count; FechaCupom multiplies it by 50 to size each send.
        /// </summary>
        public int getQtdeColImpressora()
        {
            return 48;
        }
        /// <summary>
        /// Fixed value returned to callers; nothing in this class reads it.
        /// </summary>
        public int getTamMaximoTextoBuffer()
        {
            return 618;
        }

        /// <summary>
        /// Valida a existencia da Dll e do S.O.
        /// </summary>
        /// <returns></returns>
        private bool ValidaDlls()
        {
            string strDll = string.Empty;

            _dicVersaoArq = new Dictionary<string, string>();
            //Validacao de SO
            if (clsFuncoes.getSO() == enumPlataformaSO.Windows)
            {
                strDll = "mp2032.dll";
            }
            else if (clsFuncoes.getSO() == enumPlataformaSO.Linux)
            {
                strDll = "libmp2032.so";
            }
            if (!File.Exists(Environment.CurrentDirectory + "/" + strDll))
            {
                clsFuncoes.Critica("Arquivo " + strDll + " não encontrado na pasta: " + Environment.NewLine + Environment.CurrentDirectory);
                return false;
            }
            else
            {
                _dicVersaoArq.Add(strDll, FileVersionInfo.GetVersionInfo(Environment.CurrentDirectory + "/" + strDll).FileVersion);
            }

            return true;
        }

        /// <summary>
        /// When the printer is marked unavailable, returns the underlying value of stOnline so
        /// callers treat it as online; otherwise returns the native status unchanged.
        /// </summary>
        public int LeStatus()
        {
            if (booImpNaoDisp) return enumStImpECNF.stOnline.GetHashCode();
            return Le_Status();
        }

        /// <summary>
        /// Delegates to clsImpSoftwareBasico with false as the last argument, then calls
        /// clsFuncoes.Pausa(3, true) before returning the delegate's result.
        /// </summary>
        public bool ImprimeArquivoDireto(string caminhoArquivo, enumImpLocalImpressao destinoDaImpressao)
        {
            bool retorno = false;
            retorno = clsImpSoftwareBasico.ImprimeArquivoDireto(caminhoArquivo, destinoDaImpressao, false);
            clsFuncoes.Pausa(3, true);
            return retorno;
        }

        /// <summary>
        /// Flushes buffered text first and throws if that fails. It then sends the file to the
        /// default printer through ImprimeArquivoDireto, whose result is not used. After that it
        /// centers and prints the same file with the native ImprimeBitmap. Only a native result of
        /// exactly 1 counts as success.
        /// </summary>
        public bool ImprimeBitmapArquivo(string caminhoArquivo, int modo)
        {
            bool retorno = true;
            if (!FechaCupom())
            {
                throw new Exception("Erro ao fechar cupom.");
            }

            ImprimeArquivoDireto(caminhoArquivo, enumImpLocalImpressao.ImpressoraPadrao);
            ComandoCentralizar();
            intRet = ImprimeBitmap(caminhoArquivo, modo); //Este comando que efetivamente ira mandar a impressao por isso nao esta armazenando em string texto.
            if (intRet != 1)
            {
                retorno = false;
                clsFuncoes.Critica("ImprimeBitmapArquivo - Houve um erro ao imprimir arquivo.");
            }
            return retorno;
        }

    }
}
