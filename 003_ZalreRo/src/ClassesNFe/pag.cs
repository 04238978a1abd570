using System;
using ZalreRo.Objetos;

namespace ZalreRo.ClassesNFe
{
    /// <summary>
    /// One payment of the note (detPag), with its card group.
    /// </summary>
    public class pag
    {
        public enumTipoPagamento indPag { get; set; }
        public enumFormaPagamento tPag { get; set; }
        public string xPag { get; set; }
        public double vPag { get; set; }
        public DateTime? dPag { get; set; }
        public double vTroco { get; set; }
        public int tpIntegra { get; set; }
        public string CNPJ { get; set; }
        public enumBandeiraCartao tBand { get; set; }
        public string cAut { get; set; }
        public string CNPJReceb { get; set; }
        public string idTermPag { get; set; }
        public bool CardPix { get; set; }

        /// <summary>
        /// Sets the optional tags of NT 2023.004 that the register's parameters turn on: the
        /// payment date, the receiver's CNPJ with the payment terminal, and the card group for PIX.
        /// </summary>
        public void ConfigurarTagsParaEnvioXmlSefaz(bool enviarDataPag, bool enviarCnpjRecebIdTermPag = false, bool enviarTagCardPix = false, string cnpjReceb = "", string idTermPag = "")
        {
            dPag = enviarDataPag ? DateTime.Today : (DateTime?)null;
            CNPJReceb = enviarCnpjRecebIdTermPag ? cnpjReceb : null;
            this.idTermPag = enviarCnpjRecebIdTermPag ? idTermPag : null;
            CardPix = enviarTagCardPix;
        }
    }
}
