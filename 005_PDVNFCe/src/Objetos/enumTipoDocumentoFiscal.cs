namespace PDVNFCe.Objetos
{
    /// <summary>
    /// Fiscal document kinds; the declared order differs from value order, since CFeSCOPE is 3.
    /// </summary>
    public enum enumTipoDocumentoFiscal
    {
        NFCe = 1,
        CFe = 2,
        NFCeSCOPE = 4,
        CFeSCOPE = 3
    }
}
