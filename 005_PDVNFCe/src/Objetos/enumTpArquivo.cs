using System.ComponentModel;

namespace PDVNFCe.Objetos
{
    /// <summary>
    /// File kinds 0 and 1, each captioned through a Description attribute.
    /// </summary>
    public enum enumTpArquivo
    {
        [Description("Arquivo LOG")]
        ArquivoLog = 0,

        [Description("Arquivo MFD")]
        ArquivoMFD = 1
    }
}
