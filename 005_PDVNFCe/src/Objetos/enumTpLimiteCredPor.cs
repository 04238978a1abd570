/*
 * Credit limit basis Credito at 0, which is the default, or Fatura at 1.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTpLimiteCredPor
    {
        Credito=0,
        Fatura=1
    }
}
