namespace ZalreRo.ClassesNFe
{
    // Card payment exchanged with the MFE payment validator (VPE) through the Integrador.

    public class pagMFe
    {
        /// <summary>
        /// The same validator key travels in pagMFe, respFiscal and stsPag, where it is spelled
        /// chvalidador.
        /// </summary>
        public string ChvValidador { get; set; }
        public string ChvRequisicao { get; set; }
        public string Estabelecimento { get; set; }
        public string serialPOS { get; set; }
        public string Cnpj { get; set; }
        public string IcmsBase { get; set; }
        /// <summary>
        /// The amount is text, so the caller chooses its number format.
        /// </summary>
        public string ValorVenda { get; set; }
    }

    public class respPagMFe
    {
        public string CodigoAutorizacao { get; set; }
        public string Bin { get; set; }
        public string DonoCartao { get; set; }
        public string DataExpiracao { get; set; }
        public string InstituicaoFinanceira { get; set; }
        public string Parcelas { get; set; }
        /// <summary>
        /// Only the last four digits of the card are carried.
        /// </summary>
        public string UltimosQuatroDigitos { get; set; }
        public string CodigoPagamento { get; set; }
        public string ValorPagamento { get; set; }
        public string Tipo { get; set; }
    }

    public class respFiscal
    {
        public string ChvValidador { get; set; }
        /// <summary>
        /// idFila here and IdFila in stsPag name the same queue entry.
        /// </summary>
        public string idFila { get; set; }
        public string ChvAcesso { get; set; }
        public string Cnpj { get; set; }
        public string Nsu { get; set; }
        public string NumerodeAprovacao { get; set; }
        public string Bandeira { get; set; }
        public string Adquirente { get; set; }
        public string NumeroDocumento { get; set; }
        public string ImpressaoFiscal { get; set; }
    }

    public class stsPag
    {
        public string chvalidador { get; set; }
        public string IdFila { get; set; }
        public string CodigoAutorizacao { get; set; }
        public string Bin { get; set; }
        public string DonoCartao { get; set; }
        public string DataExpiracao { get; set; }
        public string InstFinanceira { get; set; }
        public string Parcelas { get; set; }
        public string CodigoPagamento { get; set; }
        public string ValorPagamento { get; set; }
        public string Tipo { get; set; }
        public string UltimosQuatroDigitos { get; set; }
    }
}
