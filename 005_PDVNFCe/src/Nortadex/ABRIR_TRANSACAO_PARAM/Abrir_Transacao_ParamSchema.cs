/*
 * Request body for opening a transaction: a CREDENCIADO pair of access code and password plus
 * card, CPF, operator, clerk number and CNPJ strings, with the constructors filling every one so a
 * new instance holds no nulls.
 */
namespace PDVNFCe.Nortadex.ABRIR_TRANSACAO_PARAM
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

    public class ABRIR_TRANSACAO_PARAM
    {
        public CREDENCIADO CREDENCIADO { get; set; }

        public string CARTAO { get; set; }

        public string CPF { get; set; }

        public string OPERADOR { get; set; }

        public string NUM_BALCONISTA { get; set; }

        public string CNPJ { get; set; }

        public ABRIR_TRANSACAO_PARAM()
        {
            // The nested credentials are created here, so callers can set CREDENCIADO.CODACESSO
            // directly without a null check.
            CREDENCIADO = new CREDENCIADO();
            CARTAO = string.Empty;
            CPF = string.Empty;
            OPERADOR = string.Empty;
            NUM_BALCONISTA = string.Empty;
            CNPJ = string.Empty;
        }
    }
}
