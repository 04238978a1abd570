/*
 * Operator session open at 0, which is the default, or closed at 1.
 */
namespace PDVNFCe.Objetos
{
    public enum enumStsMovOperador
    {
        StsMovimentoAberto = 0,
        StsMovimentoFechado = 1
    }
}
