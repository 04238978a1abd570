namespace ZalreRo.Objetos
{
    /// <summary>
    /// MID-e return codes that mean the note was authorised.
    /// </summary>
    public enum enumMidSefazSucesso
    {
        Autorizado = 100,
        AutorizadoForaDePrazo = 150
    }
}
