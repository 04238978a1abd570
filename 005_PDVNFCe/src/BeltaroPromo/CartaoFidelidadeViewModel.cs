/*
 * Holds one loyalty card record as five string properties: id, type, code type, amount and status.
 */
using System;

namespace PDVNFCe.BeltaroPromo
{
    public class CartaoFidelidadeViewModel
    {
        public string Id { get; set; }
        public string Type { get; set; }
        public string CodType { get; set; }
        public string Amount { get; set; }
        public string Status { get; set; }
    }
}
