namespace PDVNFCe.Integracoes.PosConnect.Classes.CriarPedido
{
    /// <summary>
    /// Order item; amount is in cents.
    /// </summary>
    public class ItemEnvio
    {
        public string code { get; set; }
        public string description { get; set; }
        public long amount { get; set; }
        public int quantity { get; set; }
    }
}
