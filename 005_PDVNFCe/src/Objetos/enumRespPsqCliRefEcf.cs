namespace PDVNFCe.Objetos
{
    /// <summary>
    /// Answer kept in PDV_VD.resp_imp_dados_consumidor when the customer is identified on the
    /// receipt; zero means not identified.
    /// </summary>
    public enum enumRespPsqCliRefEcf
    {
        RqQual = 1
    }
}
