/*
 * Card holder Ativo at 0, which is the default, or Inativo at 1.
 */
namespace PDVNFCe.Objetos
{
    public enum enumStusClienteCartaoConvenio
    {
        Ativo = 0,
        Inativo = 1,
    }
}
