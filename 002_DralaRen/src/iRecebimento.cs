/*
 * Dual COM interface with two read-write strings, nuAutorizacao and nuCupomFiscal.
 */
namespace DralaRen
{
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface iRecebimento
    {
        string nuAutorizacao { get; set; }
        string nuCupomFiscal { get; set; }
    }
}
