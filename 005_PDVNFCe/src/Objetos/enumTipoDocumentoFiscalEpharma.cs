using System.ComponentModel;

namespace PDVNFCe.Objetos
{
    /// <summary>
    /// Fiscal document codes spaced a hundred apart, 100 to 300, each with a Description caption.
    /// </summary>
    public enum enumTipoDocumentoFiscalEpharma
    {
        [Description("Cupom Fiscal")]
        CupomFiscal = 100,

        [Description("NFCe")]
        NFCe = 200,

        [Description("SAT")]
        SAT = 300

    }
}
