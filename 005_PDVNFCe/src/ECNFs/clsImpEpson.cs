using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Text.RegularExpressions;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;

namespace PDVNFCe.ECNFs
{
    /// <summary>
    /// Impressora nao fiscal ESC/POS sem DLL do fabricante: os comandos vao direto para a porta
    /// serial (COMn, /dev/tty*) ou para o arquivo/dispositivo informado em PortaImpressora.
    /// </summary>
    public class clsImpEpson : iECNFs
    {
        private bool booImpNaoDisp = false;
        private enumImpFabricante _eFabricante = enumImpFabricante.Epson;
        private Dictionary<string, string> _dicVersaoArq = new Dictionary<string, string>();
        private SerialPort serial;
        private Stream porta;
        /// <summary>
        /// Code page 850 must match the ESC t 2 sent in AbrePorta; change both together.
        /// </summary>
        private Encoding encoding = Encoding.GetEncoding(850);

        public enumImpFabricante Fabricante { get { return _eFabricante; } set { _eFabricante = value; } }
        public Dictionary<string, string> VersaoArquivos { get => _dicVersaoArq; set => _dicVersaoArq = value; }
        public bool ImpressoraNaoDisp { get => booImpNaoDisp; set => booImpNaoDisp = value; }

        public bool AbrePorta(string strPortaImp, enumImpVelocidadePorta eVelocidadeImp, bool booMostraMsg = true)
        {
            // Read on every open. When true no port is opened, and the print calls only update the
            // MFD record or return true.
            booImpNaoDisp = clsFuncoes.GetConfig("Impressora", "ECFNaoDisp", false).ToBool();
            clsFuncoes.LogSistema("ECFNaoDisp = " + booImpNaoDisp.ToString(), false, false);

            if (booImpNaoDisp) return true;

            try
            {
                // Releases any port left from an earlier open before opening again.
                FecharPorta();
                // "COM3" or "/dev/ttyUSB0", in any case, opens as serial; any other value is
                // written as a file or device path.
                if (Regex.IsMatch(strPortaImp, @"^(COM\d+|/dev/tty\w+)$", RegexOptions.IgnoreCase))
                {
                    serial = new SerialPort(strPortaImp);
                    // A zero enum value keeps the SerialPort default baud rate.
                    if ((int)eVelocidadeImp > 0) serial.BaudRate = (int)eVelocidadeImp;
                    // Bounds the wait for the status byte in LeStatus to 1 second.
                    serial.ReadTimeout = 1000;
                    serial.Open();
                    porta = serial.BaseStream;
                }
                else
                {
                    porta = new FileStream(strPortaImp, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite);
                    // Appends, so a plain file accumulates the raw ESC/POS stream instead of being
                    // overwritten.
                    if (porta.CanSeek) porta.Seek(0, SeekOrigin.End);
                }
                // ESC @ reinicia a impressora, ESC t 2 seleciona a pagina de codigo 850
                return Envia(new byte[] { 27, 64, 27, 116, 2 });
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("AbrePorta: " + ex.Message, false, false);
                if (booMostraMsg) clsFuncoes.Critica("Problemas ao abrir a porta de comunicação.");
                // Releases a half-opened port; the caller gets false.
                FecharPorta();
                return false;
            }
        }

        public bool FecharPorta()
        {
            porta?.Dispose();
            serial?.Dispose();
            porta = null;
            serial = null;
            return true;
        }

        public bool ImprimeTexto(string strBuffer, enumImpTpFonte eTpFonte = enumImpTpFonte.TpFonteNormal,
            int intItalico = 0, int intSublinhado = 0, int intExpandido = 0, int intNegrito = 0,
            enumImpTextAlign eTextAlign = enumImpTextAlign.Left, int intTamFont = 0, bool imprimeLogoBeltaroCabecalho = false, bool imprimeLogoBeltaroRodape = false)
        {
            // An empty text prints nothing and leaves the MFD untouched.
            if (strBuffer == "") return true;

            if (booImpNaoDisp)
            {
                clsImpSoftwareBasico.AtualizaMFD(strBuffer);
                return true;
            }

            // The trailing LF prints the line before the reset commands that follow.
            if (!strBuffer.EndsWith("\n")) strBuffer += "\n";

            // ESC a alinhamento, ESC M fonte (B = condensada), ESC - sublinhado, ESC E negrito,
            // GS ! largura dupla; o texto volta ao padrao depois de impresso
            var bytes = new List<byte> { 27, 97, (byte)eTextAlign, 27, 77, (byte)(eTpFonte == enumImpTpFonte.TpFonteCondensado ? 1 : 0),
                27, 45, (byte)(intSublinhado != 0 ? 1 : 0), 27, 69, (byte)(intNegrito != 0 ? 1 : 0), 29, 33, (byte)(intExpandido != 0 ? 16 : 0) };
            bytes.AddRange(encoding.GetBytes(strBuffer));
            // Font, underline, bold and width are reset after the text, but alignment is not; each
            // call sends its own.
            bytes.AddRange(new byte[] { 27, 77, 0, 27, 45, 0, 27, 69, 0, 29, 33, 0 });

            if (!Envia(bytes.ToArray()))
            {
                clsFuncoes.Critica("Falha ao imprimir texto na impressora.\nPor favor verificar conexao com impressora.");
                return false;
            }

            // The MFD is updated only after a successful send.
            clsImpSoftwareBasico.AtualizaMFD(strBuffer);
            return true;
        }

        public bool EmiteQRCode(string strBuffer, enumImpTextAlign eTextAlign = enumImpTextAlign.Center, bool ehImpressaoQrBeltaro = false)
        {
            if (booImpNaoDisp)
            {
                clsImpSoftwareBasico.AtualizaMFD(strBuffer);
                return true;
            }

            byte[] dados = encoding.GetBytes(strBuffer);
            // The length covers the data plus the 3 bytes 49 80 48 and goes out low byte first:
            // 300 data bytes give 303, sent as 47 and 1.
            int tam = dados.Length + 3;
            // GS ( k: modelo 2, modulo 4, correcao M, grava os dados e imprime
            var bytes = new List<byte> { 27, 97, (byte)eTextAlign, 29, 40, 107, 4, 0, 49, 65, 50, 0, 29, 40, 107, 3, 0, 49, 67, 4,
                29, 40, 107, 3, 0, 49, 69, 49, 29, 40, 107, (byte)(tam % 256), (byte)(tam / 256), 49, 80, 48 };
            bytes.AddRange(dados);
            bytes.AddRange(new byte[] { 29, 40, 107, 3, 0, 49, 81, 48, 10 });

            if (!Envia(bytes.ToArray()))
            {
                clsFuncoes.Critica("Não foi possível emitir o QRCode.");
                return false;
            }
            clsImpSoftwareBasico.AtualizaMFD("QR Code: " + strBuffer);
            return true;
        }

        public bool ImprimeCodigoBarras(string strBuffer, enumImpTextAlign eTextAlign = enumImpTextAlign.Center)
        {
            if (booImpNaoDisp)
            {
                clsImpSoftwareBasico.AtualizaMFD(strBuffer);
                return true;
            }

            // GS h altura, GS w largura, GS H texto abaixo, GS k 73 CODE128 conjunto B
            byte[] dados = encoding.GetBytes("{B" + strBuffer);
            // The length byte includes the "{B" prefix, so a 10-character code sends 12.
            var bytes = new List<byte> { 27, 97, (byte)eTextAlign, 29, 104, 50, 29, 119, 2, 29, 72, 2, 29, 107, 73, (byte)dados.Length };
            bytes.AddRange(dados);
            bytes.Add(10);

            if (!Envia(bytes.ToArray()))
            {
                clsFuncoes.Critica("Não foi possível emitir o Codigo de Barra.");
                return false;
            }
            clsImpSoftwareBasico.AtualizaMFD("Codigo Barra " + strBuffer);
            return true;
        }

        public bool AcionaCortePapel(enumImpTpCortePapel eTpCorte)
        {
            if (booImpNaoDisp) return true;
            // GS V 65 avanca e corta total, GS V 66 avanca e corta parcial
            return Envia(new byte[] { 29, 86, (byte)(eTpCorte == enumImpTpCortePapel.TpCorteTotal ? 65 : 66), 3 });
        }

        public bool AbrirGaveta()
        {
            if (booImpNaoDisp) return true;
            // ESC p 0 pulses drawer pin 0: 10 units on and 100 off, in 2 ms units.
            if (!Envia(new byte[] { 27, 112, 0, 10, 100 }))
            {
                clsFuncoes.Critica("Não foi possivel abrir a gaveta.");
                return false;
            }
            return true;
        }

        public int getQtdeColImpressora()
        {
            return 48;
        }

        public int getTamMaximoTextoBuffer()
        {
            return 618;
        }

        /// <summary>
        /// So a porta serial responde; em arquivo/dispositivo o status e sempre online.
        /// </summary>
        public int LeStatus()
        {
            // Only a serial port can answer, so a file or device port always reports online.
            if (booImpNaoDisp || serial == null) return (int)enumStImpECNF.stOnline;
            try
            {
                // DLE EOT 4: sensor de papel, bits 5/6 sem papel, bits 2/3 pouco papel
                serial.DiscardInBuffer();
                // The send result is ignored; if nothing answers, the read times out and the
                // result is stErro.
                Envia(new byte[] { 16, 4, 4 });
                // Only a timeout is caught; any other read error reaches the caller.
                int st = serial.ReadByte();
                // Out of paper is checked first, so a status of 0x6C gives stSemPapel.
                if ((st & 0x60) != 0) return (int)enumStImpECNF.stSemPapel;
                if ((st & 0x0C) != 0) return (int)enumStImpECNF.stPoucoPapel;
                return (int)enumStImpECNF.stOnline;
            }
            catch (TimeoutException)
            {
                return (int)enumStImpECNF.stErro;
            }
        }

        public bool ImprimeBitmapArquivo(string caminhoArquivo, int modo)
        {
            throw new NotSupportedException();
        }

        public bool ImprimeArquivoDireto(string caminhoArquivo, enumImpLocalImpressao destinoDaImpressao)
        {
            bool retorno = clsImpSoftwareBasico.ImprimeArquivoDireto(caminhoArquivo, destinoDaImpressao, false);
            clsFuncoes.Pausa(3, true);
            return retorno;
        }

        private bool Envia(byte[] bytes)
        {
            try
            {
                // With no open port this throws and returns false; the public methods check
                // booImpNaoDisp before getting here.
                porta.Write(bytes, 0, bytes.Length);
                // Flush pushes the bytes to the device before reporting success.
                porta.Flush();
                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Envia: " + ex.Message, false, false);
                return false;
            }
        }
    }
}
