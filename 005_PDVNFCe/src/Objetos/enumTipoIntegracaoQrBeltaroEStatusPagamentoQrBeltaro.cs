namespace PDVNFCe.Objetos
{
    /// <summary>
    /// Tipo de integração PIX do pedido (order.integration_type_pix.id).
    /// </summary>
    public enum enumTipoIntegracaoQrBeltaroEStatusPagamentoQrBeltaro
    {
        MedioPixEDinamico = 9
    }
}
