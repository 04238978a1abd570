namespace PDVNFCe.Objetos
{
    /// <summary>
    /// Each Description begins with the member's own numeric value. The second enum selects the
    /// integration environment.
    /// </summary>
    public enum TipoDeEmissorExterno
    {
        [System.ComponentModel.Description("0 - Emissão Direta na SEFAZ")]
        DiretoSefaz = 0,

        [System.ComponentModel.Description("1 - Painel NFCe")]
        Painel = 1,

        [System.ComponentModel.Description("2 - MID-e")]
        MidE = 2,

        [System.ComponentModel.Description("3 - New-Painel NFCe")]
        NewPainel = 3
    }

    public enum eTipoAmbienteUtilizacaoIntegracoes
    {
        Homologacao = 0,
        Producao = 1,
        Outro = 2,
    }
}
