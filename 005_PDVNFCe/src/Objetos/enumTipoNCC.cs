namespace PDVNFCe.Objetos
{
    /// <summary>
    /// Store-credit note usage kinds; the existing comments describe the first four values.
    /// </summary>
    public enum enumTipoNCC
    {
        Pendente = 0, //NCC gerada, sem ser utilizado em novas vendas ou para recebimento de duplicatas 
        UsadaNovaVenda = 1, //Usado em nova venda na finalização da mesma
        Amortizadas = 2,//Utilizada para recebimento de duplicatas         
        Cancelada = 3, //Cancelada da forma de pagamento na venda cancelada        
        /// <summary>
        /// The values from here on have no comments of their own; their names describe where each
        /// note came from or how it was used.
        /// </summary>
        RecebimentoDuplicata = 4,
        VendaCanceladaNoMesmoDiaDaOperação = 5,
        BaixaSemVinculo = 6,
        UsadoNovaVendaOutroDia = 7,
        RecebimentoParcelaCrediario = 8,
        NCCGeradaPorEstornoDeQuitacao = 9,
        NCCGeradapordevoluçãodeNotaFiscal = 10,
        FaturaJaBaixadaNCCGeradoEmAberto = 11,
        NCCGeradaPorCartaoBeltaroPromo = 12,
        NCCGeradaPorOpenCashBack = 13,
        ValePresente = 14
    }
}
