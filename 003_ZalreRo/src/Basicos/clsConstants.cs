namespace ZalreRo.Basicos
{
    public static class clsConstants
    {
        /// <summary>
        /// Every element written by clsGerarXmlEnv is created in this namespace.
        /// </summary>
        public const string consNameSpaceNFe = "http://www.portalfiscal.inf.br/nfe";
    }
}
