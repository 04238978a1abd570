namespace PDVNFCe.Integracoes.AceiteLGPD
{
    public static class Enumeradores
    {
        /// <summary>
        /// Customer's LGPD consent kept in RC_CLI.ACEITE_LGPD and PDV_ACEITE_LGPD_RC_CLI.ACEITE_LGPD;
        /// a null column reads as AceiteNaoInformado.
        /// </summary>
        public enum eAceiteLGPD
        {
            AceiteNaoInformado = 0,
            Aceite = 1,
            NaoAceite = 2
        }
    }
}
