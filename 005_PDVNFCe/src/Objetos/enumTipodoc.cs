/*
 * Document type codes declared out of numeric order, with gaps between 1 and 16.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTipodoc
    {
        Tp_Cartoes_Cred = 12,
        Tp_Cartoes_Debi = 16,
        Tp_Cheques = 6,
        Tp_Dinheiro = 1,
        Tp_Convenio = 15,
        Tp_Duplicatas = 14,
        tp_Tickets = 13
    }
}
