/*
 * Request body for validating payment methods for a company, holding the CREDENCIADO access code
 * and password and EMPRES_ID, all started as empty strings by the constructors.
 */
namespace PDVNFCe.Nortadex.VALIDAR_FORMASPAGTO_PARAM
{

    public class VALIDAR_FORMASPAGTO_PARAM
    {
        public CREDENCIADO CREDENCIADO { get; set; }

        public string EMPRES_ID { get; set; }

        public VALIDAR_FORMASPAGTO_PARAM()
        {
            CREDENCIADO = new CREDENCIADO();
            EMPRES_ID = string.Empty;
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
