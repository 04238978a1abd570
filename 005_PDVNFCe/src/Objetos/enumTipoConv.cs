/*
 * Agreement kinds 0, 1, 2 and 4; value 3 has no member.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTipoConv
    {
        APrazo = 0,
        AVista = 1,
        PBM = 2,
        Consignet = 4
    }
}
