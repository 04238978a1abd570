/*
 * Parameter scope Empresa 0, which is the default, Filial 1, or Ambos 2.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTpParametro
    {
        Empresa=0,
        Filial=1,
        Ambos = 2
    }
}
