/*
 * Tax kinds 1 to 3, captioned ICMS, ST and RET; zero matches none.
 */
using System.ComponentModel;

namespace PDVNFCe.Objetos
{
    public enum enumTpICMS
    {      
        [Description("ICMS")]
        tpFcpIcms=1,

        [Description("ST")]
        tpFcpSt=2,

        [Description("RET")]
        tpFcpRet=3
    }
}
