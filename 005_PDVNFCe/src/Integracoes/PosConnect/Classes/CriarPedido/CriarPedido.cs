namespace PDVNFCe.Integracoes.PosConnect.Classes.CriarPedido
{
    /// <summary>
    /// Order created on the service; CriarPagamentoPosConnectVenda stores it as PENDENTE.
    /// </summary>
    public class CriarPedidoResposta
    {
        public string id { get; set; }
        public string status { get; set; }
        public Poi_Payment_Settings_Resposta poi_payment_settings { get; set; }
    }
}
