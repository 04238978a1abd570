/*
 * Result of ConfirmarAutorizacao. cdCodigo is the service's inAutorizacaoSolicitacao, or "999" on
 * a local failure, and all fields start empty.
 */
using System.Runtime.InteropServices;

namespace DralaRen
{
   [ClassInterface(ClassInterfaceType.None)]
   public class RetornoConfirmacao : iRetornoConfirmacao
    {
        public string cdCodigo { get; set; }
        public string statusConfirmacao { get; set; }
        public string descMensagemErro { get; set; }

        public RetornoConfirmacao()
        {
            cdCodigo = string.Empty;
            statusConfirmacao = string.Empty;
            descMensagemErro = string.Empty;
        }

    }
}
