using PDVNFCe.Objetos;

namespace PDVNFCe.PlataformaBeltaro.Config
{
    /// <summary>
    /// Every value is read through on each access, so changes to clsParametros take effect
    /// immediately without caching.
    /// </summary>
    public static class PlataformaBeltaroConfig
    {
        public static eTipoAmbienteUtilizacaoIntegracoes PLATAFORMA_BELTARO_AMBIENTE_UTILIZACAO => clsParametros.PLATAFORMA_BELTARO_AMBIENTE_INTEGRACAO;
        public static string PLATAFORMA_BELTARO_TOKEN_URL => clsParametros.PLATAFORMA_BELTARO_TOKEN_AMBIENTE_OUTROS;
        public static string PLATAFORMA_BELTARO_MOTOR_DESCONTO_URL => clsParametros.PLATAFORMA_BELTARO_MOTOR_DESCONTO_AMBIENTE_OUTROS;
        public static string PLATAFORMA_BELTARO_CLIENT_ID => clsParametros.PLATAFORMA_BELTARO_USUARIO_IXLEDOR_ACESSO;
        public static string PLATAFORMA_BELTARO_CLIENT_SECRET => clsParametros.PLATAFORMA_BELTARO_SENHA_IXLEDOR_ACESSO;
        public static string PLATAFORMA_BELTARO_USERNAME => clsParametros.PLATAFORMA_BELTARO_USUARIO_FILIAL_ACESSO;
        public static string PLATAFORMA_BELTARO_PASSWORD => clsParametros.PLATAFORMA_BELTARO_SENHA_FILIAL_ACESSO;
        /// <summary>
        /// Read through to clsParametros like the other settings, with no range check applied here.
        /// </summary>
        public static int    PLATAFORMA_BELTARO_TIMEOUT => clsParametros.PLATAFORMA_BELTARO_TIMEOUT;
        public static int PLATAFORMA_BELTARO_VALIDADE_ORCAMENTO => clsParametros.PLATAFORMA_BELTARO_VALIDADE_ORCAMENTO;

    }
}
