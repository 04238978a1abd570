/*
 * Credit note states; -1 comes before Pendente, which default zero selects.
 */
namespace PDVNFCe.Objetos

{
    public enum enumStNCC
    {
        ValePresenteNaoUtilizado =-1,
        Pendente = 0,
        Utilizada = 1
    }
}
