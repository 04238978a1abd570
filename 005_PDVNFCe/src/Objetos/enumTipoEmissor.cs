using System.ComponentModel;

namespace PDVNFCe.Objetos
{
    /// <summary>
    /// Emitter kinds NFCe 0, MFE 1 and SAT 2, with identical Description captions.
    /// </summary>
    public enum enumTipoEmissor
    {
        [Description("NFCe")]
        NFCe = 0,

        [Description("MFE")]
        MFE = 1,

        [Description("SAT")]
        SAT = 2
    }
}
