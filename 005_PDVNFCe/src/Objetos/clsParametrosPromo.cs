namespace PDVNFCe.Objetos
{
    /// <summary>
    /// Beltaro Promo parameters; filled with clsParametros by clsParametros.CarregaParametros.
    /// </summary>
    public static class clsParametrosPromo
    {
        /// <summary>
        /// Filled by the same name matching as clsParametros. The three names it shares with that
        /// class always receive the same row value.
        /// </summary>
        public static string BELTARO_PROMO_COMPANY = "";
        public static int BELTARO_PROMO_DEMONSTRA_PONTOS;
        public static bool BELTARO_PROMO_EXIBE_SUGESTAO;
        public static bool BELTARO_PROMO_EXIBE_SUGESTAO_PDV;
        public static bool BELTARO_PROMO_EXIBIR_TOTAL_DESCONTOS;
        public static string BELTARO_PROMO_GERA_CUPOM_NAO_FISCAL = "";
        public static bool BELTARO_PROMO_UTILIZA_FIDELIDADE;
        public static int BELTARO_PROMO_VALOR_BASE;
        public static string URL_BELTARO_PROMO = "";
        public static bool USA_BELTARO_PROMO;
    }
}
