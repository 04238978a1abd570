using Newtonsoft.Json;
using System.Collections.Generic;

namespace PDVNFCe.TEF
{
    /// <summary>
    /// Request body that creates a payment for a sale, with its payment lines and order items.
    /// </summary>
    public class CriarPagamentoPDV
    {

        /// <summary>
        /// Both lists start empty, so a request with no payments or items serializes as empty
        /// arrays rather than null.
        /// </summary>
        public CriarPagamentoPDV()
        {
            Pagamentos = new List<IniciaPagamento>();
            ItensDoPedido = new List<ItemDoPedido>();

        }

        [JsonProperty("order_numberext")]
        public string NumeroPedido { get; set; } // parametro obrigatorio aonde envía a numeração da venda realizada
        [JsonProperty("pos_id")]
        public string IdPos { get; set; }
        /// <summary>
        /// Amount is the sale total after discount and additions. Example: subtotal 100, discount
        /// 10 and addition 5 give 95.
        /// </summary>
        [JsonProperty("amount")]
        public double Montante { get; set; } // Valor total da venda incluido o desconto
        [JsonProperty("subtotal")]
        public double SubTotal { get; set; } // Valor total se catalogo não informado, se catalogo informado o valor total deve ser coberto pelo catalogo.
        [JsonProperty("discount_value")]
        public double ValorDesconto { get; set; }  // valor dos descontos, caso não tenha pode ser enviado zerado
        [JsonProperty("add_value")]
        public double AdicionarValor { get; set; }  // valor dos Adicionais, caso não tenha pode ser enviado zerado

        [JsonProperty("payments")]
        public List<IniciaPagamento> Pagamentos { get; set; }

        [JsonProperty("order_items")]
        public List<ItemDoPedido> ItensDoPedido { get; set; }

    }

    /// <summary>
    /// One payment line of a new sale; when a sale is split, each line carries its own share in
    /// Valor.
    /// </summary>
    public class IniciaPagamento
    {

        [JsonProperty("discount_value")]
        public double ValorDesconto { get; set; } // valor de desconto para PIX ou de qualquer outro método de pagamento
        [JsonProperty("value")]
        public double Valor { get; set; }  // valor de cada pagamento se for mais de 1.
    }

    /// <summary>
    /// One order item, serialized under "order_items" with the same amount, subtotal, discount and
    /// addition fields as the sale itself.
    /// </summary>
    public class ItemDoPedido
    {

        [JsonProperty("name")]
        public string NomeProduto { get; set; }

        /// <summary>
        /// Quantity is a double, so fractional amounts such as weighed goods can be sent.
        /// </summary>
        [JsonProperty("quantity")]
        public double Quantidade { get; set; }
        [JsonProperty("amount")]
        public double Montante { get; set; } // Valor total da venda incluido o desconto
        [JsonProperty("subtotal")]
        public double SubTotal { get; set; } // Valor total se catalogo não informado, se catalogo informado o valor total deve ser coberto pelo catalogo.
        [JsonProperty("discount_value")]
        public double ValorDesconto { get; set; }  // valor dos descontos, caso não tenha pode ser enviado zerado
        [JsonProperty("add_value")]
        public double AdicionarValor { get; set; }  // valor dos Adicionais, caso não tenha pode ser enviado zerado
        [JsonProperty("number_external")]
        public string NumeroExterno { get; set; }
        [JsonProperty("ncm")]
        public string Ncm { get; set; }
        [JsonProperty("category")]
        public string Category { get; set; }
    }
}
