namespace PDVNFCe.Objetos
{
    /// <summary>
    /// Return codes of the Daruma DUAL framework (DarumaFrameWork.dll).
    /// </summary>
    public enum enumRetDaruma
    {
        /// <summary>
        /// Zero is a send error, not success. Only 1 means success, and every other failure code is
        /// negative.
        /// </summary>
        RetDarumaComErroDeEnvio = 0,
        RetDarumaOk = 1,
        RetChaveRegistroEValorInvalida = -1,
        RetLinhasEColunasInvalidas = -2,
        RetChaveOuValorNaoEncontrados = -4,
        RetDarumaGenerico = -27,
        RetDarumaOffLine = -50,
        RetDarumaSemPapel = -51,
        RetDarumaInicializando = -52,
        RetDarumaTampaAberta = -54,
        RetMetodoNaoExecutadoParametroInvalido = -99
    }
}
