namespace PDVNFCe.Forms
{
    /// <summary>
    /// Abertura da venda de convênio: a abertura de venda com o convênio do cliente obrigatório.
    /// </summary>
    public partial class frmAbrirVendaConv : frmAbrirVenda
    {
        public frmAbrirVendaConv() : base(false, false)
        {
            booExigeConvenio = true;
            Text = "Venda Convênio";
        }
    }
}
