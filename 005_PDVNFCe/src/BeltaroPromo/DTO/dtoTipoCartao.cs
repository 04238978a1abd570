/*
 * Describes a card type; codigoCTR is a long defaulting to 0, and the rest are strings defaulting
 * to null.
 */
namespace PDVNFCe.BeltaroPromo.DTO
{
    public class dtoTipoCartao
    {
        public long codigoCTR{ get; set; }
        public string tpCartao { get; set; }
        public string dsCartao { get; set; }
        public string prefixoCartao { get; set; }
        public string sts_tp_cartao { get; set; }
    }
}
