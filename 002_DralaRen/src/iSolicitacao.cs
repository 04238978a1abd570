/*
 * Dual COM interface of three read-write strings; nuAutorizacao and nuCupomFiscal repeat the names
 * used in iRecebimento.
 */
namespace DralaRen
{
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface iSolicitacao
    {
        string nuAutorizacao { get; set; }
        string nuCupomFiscal { get; set; }
        string coSolicitacaoFarmacia { get; set; }
    }
}
