using System;

namespace PDVNFCe.Objetos
{
    /// <summary>
    /// Enum para Fabricante de Impressoras Nao Fiscais BEMATECH, ITAUTEC ou DARUMA
    /// </summary>
    public enum enumImpFabricante
    {
       Bematech = 0,
        Daruma = 1,
        Itautec = 2,
        Sweda = 3,
        ZPM = 4,
        Epson = 5,
        Generico = 6,
        Elgin = 7,
        Spooler = 8
    }

    /// <summary>
    /// Enum para Velocidade de Impressao
    /// </summary>
    public enum enumImpVelocidadePorta
    {
        vel9600 = 9600,
        vel19200 = 19200,
        vel38400 = 38400,
        vel57600 = 57600,
        vel115200 = 115200
    }

    public enum enumImpLocalImpressao
    {
        ImpressoraPadrao = 0,
        Spooler=1
    }


    /// <summary>
    /// Enum para Fonte de Impressao BEMATECH, ITAUTEC ou DARUMA
    /// </summary>
    public enum enumImpTpFonte
    {
        TpFonteCondensado = 1, 
        TpFonteNormal = 2, 
        TpFonteElite = 3,
        TpFonteNormalAvancada = 4
    }

    /// <summary>
    /// Enum para Alinhamento de Impressao BEMATECH, ITAUTEC ou DARUMA
    /// </summary>
    public enum enumImpTextAlign
    {
        Left = 0, 
        Center = 1, 
        Right = 2
    }

    /// <summary>
    /// Enum para Tipo de Corte de Impressao BEMATECH, ITAUTEC ou DARUMA
    /// </summary>
    public enum enumImpTpCortePapel
    {
        TpCorteParcial = 0,
        TpCorteTotal = 1
    }
}
