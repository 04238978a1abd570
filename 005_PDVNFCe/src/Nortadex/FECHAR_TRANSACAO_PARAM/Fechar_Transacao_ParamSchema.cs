/*
 * Request body for closing a transaction: credentials, card, CPF, TRANSID, the products with their
 * prescriber data, VALORAUT, FORMAPAGTO and SENHA_CARTAO. Every constructor fills its strings with
 * empty values and creates its nested objects, so a new request, each new PRODUTO and its
 * PRESCRITOR hold no nulls.
 */
using System.Collections.Generic;

namespace PDVNFCe.Nortadex.FECHAR_TRANSACAO_PARAM
{
    public class FECHAR_TRANSACAO_PARAM
    {
        public CREDENCIADO CREDENCIADO { get; set; }

        public string CARTAO { get; set; }

        public string CPF { get; set; }

        public string TRANSID { get; set; }

        public List<PRODUTO> PRODUTOS { get; set; }

        /// <summary>
        /// The value is text, and no number format is enforced here.
        /// </summary>
        public string VALORAUT { get; set; }

        public string FORMAPAGTO { get; set; }

        public string SENHA_CARTAO { get; set; }

        public FECHAR_TRANSACAO_PARAM()
        {
            CREDENCIADO = new CREDENCIADO();
            CARTAO = string.Empty;
            CPF = string.Empty;
            TRANSID = string.Empty;
            // The list starts empty, so products can be added directly; a request with no products
            // has an empty list, not null.
            PRODUTOS = new List<PRODUTO>();
            VALORAUT = string.Empty;
            FORMAPAGTO = string.Empty;
            SENHA_CARTAO = string.Empty;
        }
    }

    public class PRODUTO
    {
        public string CODBARRAS { get; set; }

        public PRESCRITOR PRESCRITOR { get; set; }

        public PRODUTO()
        {
            CODBARRAS = string.Empty;
            // Every product gets a prescriber object even when no prescription applies, and its
            // five fields are then empty strings.
            PRESCRITOR = new PRESCRITOR();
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

    public class PRESCRITOR
    {
        public string TIPOPRESCRITOR { get; set; }

        public string UFPRESCRITOR { get; set; }

        public string NUMPRESCRITOR { get; set; }

        public string NUMRECEITA { get; set; }

        public string DATARECEITA { get; set; }

        public PRESCRITOR()
        {
            TIPOPRESCRITOR = string.Empty;
            UFPRESCRITOR = string.Empty;
            NUMPRESCRITOR = string.Empty;
            NUMRECEITA = string.Empty;
            DATARECEITA = string.Empty;
        }
    }
}
