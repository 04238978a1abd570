using Newtonsoft.Json;
using System.Collections.Generic;

namespace PDVNFCe.TEF
{
    /// <summary>
    /// Request body that confirms a sale, listing each payment already created for it.
    /// </summary>
    public class ConfirmarVenda
    {
        /// <summary>
        /// The list starts empty so payments can be added without a null check, and an unfilled
        /// request sends "payments": [].
        /// </summary>
        public ConfirmarVenda()
        {
            Pagamentos = new List<Pagamento>();
        }

        [JsonProperty("pos_id")] // Pos_id(obrigatório), id do pos que será enviado na ativação das vendas pelo qrcode.
        public string IdPos { get; set; }
        [JsonProperty("payments")]
        public List<Pagamento> Pagamentos { get; set; }
    }

    /// <summary>
    /// One confirmed payment; amounts are doubles, so totals built from several payments can carry
    /// binary rounding.
    /// </summary>
    public class Pagamento
    {
        [JsonProperty("payment_id")] // o ID deve ser do pagamento realmente criado
        public string IdPagamento { get; set; }
        [JsonProperty("discount_value")]
        public double Desconto { get; set; } // valor de desconto para PIX ou de qualquer outro método de pagamento
        [JsonProperty("value")]
        public double Valor { get; set; }  // valor de cada pagamento se for mais de 1.
    }

}
