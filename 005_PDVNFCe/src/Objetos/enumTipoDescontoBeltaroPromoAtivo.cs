namespace PDVNFCe.Objetos
{
    /// <summary>
    /// Four modes 0 to 3; 3 equals 1 plus 2, mirroring its combined name.
    /// </summary>
    public enum enumTipoDescontoBeltaroPromoAtivo
    {
        Promocoes = 0,
        TrocaPontosCatalogo = 1,
        TrocaPontosCartao = 2,
        TrocaPontosCartaoCatalogo = 3
    }
}
