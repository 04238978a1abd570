/*
 * Request body for confirming a transaction: credentials, card, CPF, the TRANSID being confirmed
 * and the DOCFISCAL value, all started as empty strings by the constructors.
 */
namespace PDVNFCe.Nortadex.CONFIRMAR_TRANSACAO_PARAM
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

    public class CONFIRMAR_TRANSACAO_PARAM
    {
        public CREDENCIADO CREDENCIADO { get; set; }

        public string CARTAO { get; set; }

        public string CPF { get; set; }

        /// <summary>
        /// TRANSID is held as text, not as a number, and no format is checked here.
        /// </summary>
        public string TRANSID { get; set; }

        public string DOCFISCAL { get; set; }

        public CONFIRMAR_TRANSACAO_PARAM()
        {
            CREDENCIADO = new CREDENCIADO();
            CARTAO = string.Empty;
            CPF = string.Empty;
            TRANSID = string.Empty;
            DOCFISCAL = string.Empty;
        }
    }
}
