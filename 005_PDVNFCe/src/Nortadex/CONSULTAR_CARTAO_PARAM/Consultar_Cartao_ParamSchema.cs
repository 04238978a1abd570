/*
 * Request body for looking up one card by CARTAO and CPF, with the CREDENCIADO access code and
 * password; the constructors set all four strings to empty.
 */
namespace PDVNFCe.Nortadex.CONSULTAR_CARTAO_PARAM
{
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

    public class CONSULTAR_CARTAO_PARAM
    {
        public CREDENCIADO CREDENCIADO { get; set; }

        public string CARTAO { get; set; }

        public string CPF { get; set; }

        public CONSULTAR_CARTAO_PARAM()
        {
            CREDENCIADO = new CREDENCIADO();
            CARTAO = string.Empty;
            CPF = string.Empty;
        }
    }
}
