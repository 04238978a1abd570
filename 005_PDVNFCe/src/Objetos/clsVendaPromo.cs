using PDVNFCe.BeltaroPromo;

namespace PDVNFCe.Objetos
{
    /// <summary>
    /// Cliente da venda em curso enviado ao Beltaro Promo.
    /// </summary>
    public static class clsVendaPromo
    {
        public static CustomerDTO CustomerDTO = new CustomerDTO();
    }
}
