namespace PDVNFCe.Objetos
{
    /// <summary>
    /// QR payment state; a negative value means the payment has started.
    /// </summary>
    public enum enumTipoStPagQrBeltaro
    {
        PagamentoIniciado = -1,
        //Inativo
        PagamentoInativo = 0,
        //Ativo
        PagamentoAtivo = 2,
        //Excluído
        PagamentoExcluido = 3,
        //Cancelado
        PagamentoCancelado = 4,
        //Finalizado
        PedidoFinalizado = 5,
        //Aguardando pagamento
        AguardandoPagamento = 6,
        //Pagamentos realizados
        PagamentoRealizado = 7,
        //Pagamentos finalizados
        PagamentoFinalizado = 8,
        //Pagamentos desfeitos
        PagamentoDesfeito = 9
    }
}
