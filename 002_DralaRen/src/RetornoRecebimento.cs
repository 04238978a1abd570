/*
 * Result of confirmarRecebimento, copied field by field from the service reply. When the call
 * fails, codigoRetorno is "999" and mensagemRetorno carries the exception text. All fields start
 * empty.
 */
using System.Runtime.InteropServices;

namespace DralaRen
{
    [ClassInterface(ClassInterfaceType.None)]
    public class RetornoRecebimento : iRetornoRecebimento
    {
        public string codigoRetorno { get; set; }
        public string statusRecebimento { get; set; }
        public string mensagemRetorno { get; set; }
        public string CupomVinculado { get; set; }

        public RetornoRecebimento()
        {
            codigoRetorno = string.Empty;
            statusRecebimento = string.Empty;
            mensagemRetorno = string.Empty;
            CupomVinculado = string.Empty;
        }
    }
}
