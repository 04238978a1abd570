namespace PDVNFCe.Objetos
{
    /// <summary>
    /// Onde o QR do PIX é apresentado (parâmetro PIX_TIPO_IMPRESSAO); Desfazer vem da tela de erro do pinpad.
    /// </summary>
    public enum enumTipoImpressaoPixPinPad
    {
        ExibirNoPinPad = 1,
        ImprimirNaImpressora = 2,
        Desfazer = 3
    }
}
