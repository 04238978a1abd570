/*
 * Holds the three values ConfirmarAutorizacao copies into its confirmation request. Each starts as
 * an empty string.
 */
using System.Runtime.InteropServices;

namespace DralaRen
{
    [ClassInterface(ClassInterfaceType.None)]
    public class Solicitacao : iSolicitacao
    {
        public string nuAutorizacao { get; set; }
        public string nuCupomFiscal { get; set; }
        public string coSolicitacaoFarmacia { get; set; }

        public Solicitacao()
        {
            nuAutorizacao = string.Empty;
            nuCupomFiscal = string.Empty;
            coSolicitacaoFarmacia = string.Empty;
        }
    }
}
