/*
 * Request body for validating products within a transaction: credentials, card, CPF, TRANSID and a
 * PRODUTOS list. Each item carries its barcode, description, quantity, price fields, group,
 * BLOQ_DESC and ORIGEM_DESCONTO, all as strings.
 */
using System.Collections.Generic;

namespace PDVNFCe.Nortadex.VALIDAR_PRODUTOS_PARAM
{
    public class PRODUTO
    {
        public string CODBARRAS { get; set; }

        public string DESCRICAO { get; set; }

        public string QTDE { get; set; }

        public string PRCUNITBRU { get; set; }

        public string PRCUNITLIQ { get; set; }

        public string PRCFABRICA { get; set; }

        public string GRUPO { get; set; }
        /// <summary>
        /// The constructor does not set BLOQ_DESC, so it stays null unless assigned, while the
        /// other product strings start empty.
        /// </summary>
        public string BLOQ_DESC { get; set; }

        public string ORIGEM_DESCONTO { get; set; }

        public PRODUTO()
        {
            CODBARRAS = string.Empty;
            DESCRICAO = string.Empty;
            QTDE = string.Empty;
            PRCUNITBRU = string.Empty;
            PRCUNITLIQ = string.Empty;
            PRCFABRICA = string.Empty;
            GRUPO = string.Empty;
            ORIGEM_DESCONTO = string.Empty;
        }
    }

    public class VALIDAR_PRODUTOS_PARAM
    {
        public CREDENCIADO CREDENCIADO { get; set; }

        public string CARTAO { get; set; }

        public string CPF { get; set; }

        public string TRANSID { get; set; }

        /// <summary>
        /// The constructor does not create this list, so it is null until a caller assigns one,
        /// unlike FECHAR_TRANSACAO_PARAM.PRODUTOS.
        /// </summary>
        public List<PRODUTO> PRODUTOS { get; set; }

        public VALIDAR_PRODUTOS_PARAM()
        {
            CREDENCIADO = new CREDENCIADO();
            CARTAO = string.Empty;
            CPF = string.Empty;
            TRANSID = string.Empty;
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
