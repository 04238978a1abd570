using System.ComponentModel;

namespace PDVNFCe.Objetos
{
    /// <summary>
    /// CRM at 1 and CRO at 2, each captioned; default zero matches neither.
    /// </summary>
    public enum enumTpDocCRMCRO
    {                                
        [Description("CRM")]
        tpDocCRM=1,
        [Description("CRO")]
        tpDocCRO=2
    }
}
