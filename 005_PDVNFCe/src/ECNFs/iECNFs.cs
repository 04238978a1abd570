/*
 * Contract for a non-fiscal receipt printer driver. It covers opening and closing the port,
 * printing text with font, alignment and style flags, QR codes, barcodes, bitmaps and raw files,
 * and cutting paper. It also opens the cash drawer, reads status and reports column and buffer
 * limits. Boolean results report success. ImpressoraNaoDisp carries the printer-unavailable flag.
 */
using System;
using System.Collections.Generic;
using PDVNFCe.Objetos;

namespace PDVNFCe.ECNFs
{
    public interface iECNFs
    {
        enumImpFabricante Fabricante { get; set; }
        Dictionary<String, String> VersaoArquivos { get; set; }

        bool AbrePorta(string strPortaImp, enumImpVelocidadePorta eVelocidadeImp, Boolean booMostraMsg = true);
        bool FecharPorta();
        /// <summary>
        /// The style arguments are ints where 0, the default, leaves that style off. The logo flags
        /// default to false.
        /// </summary>
        bool ImprimeTexto(string strBuffer, enumImpTpFonte eTpFonte = enumImpTpFonte.TpFonteNormal,
            int intItalico = 0, int intSublinhado = 0, int intExpandido = 0, int intNegrito = 0,
            enumImpTextAlign eTextAlign = enumImpTextAlign.Left, int intTamFont = 0, bool imprimeLogoBeltaroCabecalho = false, bool imprimeLogoBeltaroRodape = false);
        bool EmiteQRCode(string strBuffer, enumImpTextAlign eTextAlign = enumImpTextAlign.Center, bool ehImpressaoQrBeltaro = false);
        bool AcionaCortePapel(enumImpTpCortePapel eTpCorte);
        int getQtdeColImpressora();
        int getTamMaximoTextoBuffer();
        bool AbrirGaveta();
        int LeStatus();
        bool ImpressoraNaoDisp { get; set; }
        bool ImprimeCodigoBarras(string strBuffer, enumImpTextAlign eTextAlign = enumImpTextAlign.Center);
        bool ImprimeBitmapArquivo(String caminhoArquivo, int modo);
        bool ImprimeArquivoDireto(String caminhoArquivo, enumImpLocalImpressao destinoDaImpressao);
    }  
}
