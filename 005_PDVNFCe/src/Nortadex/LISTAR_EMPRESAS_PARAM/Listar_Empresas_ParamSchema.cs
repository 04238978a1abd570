/*
 * Request body for listing companies, carrying only the access code and password in CREDENCIADO,
 * both started empty by its constructor.
 */
namespace PDVNFCe.Nortadex.LISTAR_EMPRESAS_PARAM
{

    public class LISTAR_EMPRESAS_PARAM
    {
        public CREDENCIADO CREDENCIADO { get; set; }

        public LISTAR_EMPRESAS_PARAM()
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
