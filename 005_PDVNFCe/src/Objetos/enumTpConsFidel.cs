/*
 * Loyalty lookup keys TpConsPorCartao 0 and TpConsPorCdCli 1; zero is the default.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTpConsFidel
    {
        TpConsPorCartao=0,
        TpConsPorCdCli=1
    }
}
