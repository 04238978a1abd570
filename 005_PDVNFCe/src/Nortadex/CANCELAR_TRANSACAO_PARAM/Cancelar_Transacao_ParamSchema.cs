/*
 * Request body for cancelling a transaction, identified by TRANSID together with the operator and
 * the credentials, with every field starting as an empty string.
 */
namespace PDVNFCe.Nortadex.CANCELAR_TRANSACAO_PARAM
{
    /// <summary>
    /// This is a distinct type from the same-named CREDENCIADO classes in the other request
    /// namespaces, so an instance from one request cannot be assigned to another.
    /// </summary>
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

    public class CANCELAR_TRANSACAO_PARAM
    {
        public CREDENCIADO CREDENCIADO { get; set; }

        public string TRANSID { get; set; }

        public string OPERADOR { get; set; }

        public CANCELAR_TRANSACAO_PARAM()
        {
            CREDENCIADO = new CREDENCIADO();
            TRANSID = string.Empty;
            OPERADOR = string.Empty;
        }
    }
}
