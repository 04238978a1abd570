/*
 * Holds one catalog discount entry as four text values, each null until set.
 */
namespace PDVNFCe.BeltaroPromo.DTO
{
    public class dtoDescontosCatalogo
    {
        public string code { get; set; }
        public string discountType { get; set; }
        public string discountValue { get; set; }
        public string points { get; set; }
    }
}
