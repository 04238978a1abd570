namespace PDVNFCe.Integracoes.PosConnect.Classes.FecharPedido
{
    /// <summary>
    /// Any answer the service accepts; callers only test it for null.
    /// </summary>
    public class FecharPedidoResposta
    {
    }
}
