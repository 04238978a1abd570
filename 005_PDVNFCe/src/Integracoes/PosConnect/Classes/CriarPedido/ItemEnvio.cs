namespace PDVNFCe.Integracoes.PosConnect.Classes.CriarPedido
{
    public class ItemEnvio
    {
    }
}
