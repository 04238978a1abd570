/*
 * Fiscal memory read selectors 0 to 2; by date is the default.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTpMemoriaFiscalECF
    {        
        tpMemoriaFiscalPorData = 0,
        tpMemoriaFiscalPorRed = 1,
        tpMemoriaFiscalPorCOO = 2
    }
}
