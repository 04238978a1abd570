/*
 * Payment codes 1 to 6, with the same members and values as the next two payment enums.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTpPagApiCrmBonus
    {
        Dinheiro = 1,
        CartãoDebito = 2,
        CartãoCredito = 3,
        Cheque = 4,
        ValeRefeicao = 5,
        Outros = 6
    }
}
