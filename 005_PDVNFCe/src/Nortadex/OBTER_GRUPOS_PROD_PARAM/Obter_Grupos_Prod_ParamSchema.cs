/*
 * Request body for fetching product groups; it carries only the CREDENCIADO access code and
 * password, which the constructors start as empty strings.
 */
namespace PDVNFCe.Nortadex.OBTER_GRUPOS_PROD_PARAM
{

    public class OBTER_GRUPOS_PROD_PARAM
    {
        public CREDENCIADO CREDENCIADO { get; set; }

        public OBTER_GRUPOS_PROD_PARAM()
        {
            CREDENCIADO = new CREDENCIADO();
        }
    }

    public class CREDENCIADO
    {
        public string CODACESSO { get; set; }

        public string SENHA { get; set; }

        public CREDENCIADO()
        {
            CODACESSO = string.Empty;
            SENHA = string.Empty;
        }
    }
}
