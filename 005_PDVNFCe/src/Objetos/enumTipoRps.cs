/*
 * Kinds 0 to 2; NaoDefinido is 2, not the default zero.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTipoRps
    {
        Servico = 0,
        Manipulado = 1,
        NaoDefinido = 2
    }
}
