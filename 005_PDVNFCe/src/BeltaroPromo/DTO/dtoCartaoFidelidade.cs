/*
 * Carries loyalty-card data as plain settable properties with no logic. Every value, the amount
 * and point figures included, is held as text, so callers parse and format numbers themselves.
 */
namespace PDVNFCe.BeltaroPromo.DTO
{
    public class dtoCartaoFidelidade
    {
        public string cd_emp { get; set; }
        public string cd_cli { get; set; }
        public string dt_cad { get; set; }
        public string cd_usu { get; set; }
        public string nr_cartao { get; set; }
        public string nr_controle_cartao { get; set; }
        public string senha { get; set; }
        public string dt_fidelizacao { get; set; }
        public string sts_cartao { get; set; }
        public string amount { get; set; }
        public string codType { get; set; }
        public string type_promo { get; set; }
        public string type { get; set; }
        public string flag_fidelidade_beltaro_promo { get; set; }

        /// <summary>
        /// This is the only non-string member. As a bool it defaults to false, so an unset value
        /// reads as false rather than null.
        /// </summary>
        public bool create { get; set; }
        public string chargeAmount { get; set; }
        public string consumeAmount { get; set; }
        public string pontosGanhos { get; set; }
        public string pontosUsados { get; set; }
        public string saldoPontos { get; set; }

    }
}
