/*
 * Request channel codes. The numeric values are not in declaration order.
 */
namespace PDVNFCe.ConcentradorPBM.NovoConcentradorPBM.DTO
{
    public enum ECanalSolicitacao
    {
        PDV_ORCAMENTO = 1,
        TELE_PEDIDO_LOGISTICA = 4,
        ECOMMERCE = 2
    }
}
