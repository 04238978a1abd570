/*
 * Request model for cancelling products of a transaction. The constructors set every string
 * property to empty and build the nested CREDENCIADO, so a new object has no null strings and no
 * null CREDENCIADO.
 */
namespace PDVNFCe.Nortadex.CANCELAR_PRODTRANS_PARAM
{
    using System.Collections.Generic;

    public class CREDENCIADO
    {
        public CREDENCIADO()
        {
            CODACESSO = string.Empty;
            SENHA = string.Empty;
        }
        
        public string CODACESSO { get; set; }

        public string SENHA { get; set; }
    }

    public class CANCELAR_PRODTRANS_PARAM
    {
        public CANCELAR_PRODTRANS_PARAM()
        {
            this.CREDENCIADO = new CREDENCIADO();
            TRANSID = string.Empty;
            OPERADOR = string.Empty;
            VALORTOTALCANC = string.Empty;
        }

        public CREDENCIADO CREDENCIADO { get; set; }

        public string TRANSID { get; set; }

        public string OPERADOR { get; set; }

        /// <summary>
        /// The constructor does not set this, so PRODUTOS stays null until the caller assigns a
        /// list; a fresh object needs a new List&lt;PRODUTO&gt; before items can be added.
        /// </summary>
        public List<PRODUTO> PRODUTOS { get; set; }

        public string VALORTOTALCANC { get; set; }
    }

    public class PRODUTO
    {
        public PRODUTO()
        {
            CODBARRAS = string.Empty;
            QTDECANC = string.Empty;
            VLRUNIT = string.Empty;
        }

        public string CODBARRAS { get; set; }

        public string QTDECANC { get; set; }

        public string VLRUNIT { get; set; }
    }
}
