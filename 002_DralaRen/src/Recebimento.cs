/*
 * Holds the authorization and fiscal coupon numbers that confirmarRecebimento copies into the
 * request. Both start as empty strings.
 */
using System.Runtime.InteropServices;

namespace DralaRen
{
    [ClassInterface(ClassInterfaceType.None)]
    public class Recebimento : iRecebimento
    {
        public string nuAutorizacao { get; set; }
        public string nuCupomFiscal { get; set; }

        public Recebimento()
        {
            nuAutorizacao = string.Empty;
            nuCupomFiscal = string.Empty;
        }
    }
}
