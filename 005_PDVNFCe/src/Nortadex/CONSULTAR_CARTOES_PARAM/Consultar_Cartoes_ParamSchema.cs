/*
 * Request body for listing cards by company: credentials, EMPRES_ID and NOME_CARTAO.
 */
namespace PDVNFCe.Nortadex.CONSULTAR_CARTOES_PARAM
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

    public class CONSULTAR_CARTOES_PARAM
    {
        public CREDENCIADO CREDENCIADO { get; set; }

        public string EMPRES_ID { get; set; }

        /// <summary>
        /// The constructor does not set NOME_CARTAO, so it stays null unless a caller assigns it,
        /// unlike the other strings here.
        /// </summary>
        public string NOME_CARTAO { get; set; }

        public CONSULTAR_CARTOES_PARAM()
        {
            CREDENCIADO = new CREDENCIADO();
            EMPRES_ID = string.Empty;
        }
    }
}
