namespace PDVNFCe.SuperTroco.Helpers.Enums
{
    /// <summary>
    /// Ação que será tomada pelo usuário para aceitação da SuperTroco
    /// </summary>
    public enum SuperTrocoAceitacao
    {
        /// <summary>
        /// Zero means no answer was recorded, so a default-initialised value never counts as
        /// acceptance.
        /// </summary>
        NaoInformado = 0,
        Sim = 1,
        Nao = 2
    }

    /// <summary>
    /// This is the customer's answer to a suggested donation amount; Outras = 3 means the customer
    /// chose a value other than the one offered.
    /// </summary>
    public enum EscolhaDoClienteNaSugestao
    {
        NaoInformado = 0,
        Sim = 1,
        Nao = 2,
        Outras = 3
    }

    /// <summary>
    /// Meio de pagamento escolhido para
    /// realizar o super troco
    /// </summary>
    public enum MeioSuperTroco
    {
        NAOINFORMADO = 0,
        DINHEIRO = 1,
        CARTAO = 2
    }
}
