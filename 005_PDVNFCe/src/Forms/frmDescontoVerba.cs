using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Desconto de verba num item: percentual até o limite do produto (perc_desc_limite), sem
    /// deixar o preço, descontados PIS, COFINS e ICMS, abaixo do custo. Grava o item e os totais.
    /// </summary>
    public partial class frmDescontoVerba : frmModelo
    {
        private readonly PDV_VD vd;
        private PDV_VD_IT item;
        private readonly double dblPercLimite;
        private readonly long lngCdUsu;
        private readonly double dblPercImpostos;
        private readonly double dblVlrCusto;

        public frmDescontoVerba(PDV_VD vd, PDV_VD_IT item, DataRow drDesconto, long lngCdUsu, double dblCofins, double dblPis, double dblIcms, double dblVlrCusto)
        {
            InitializeComponent();
            this.vd = vd;
            this.item = item;
            this.lngCdUsu = lngCdUsu;
            this.dblPercLimite = drDesconto["perc_desc_limite"].ToDouble();
            // Tax rates are summed as percentages. Example: COFINS 7,6 + PIS 1,65 + ICMS 18 gives
            // 27,25.
            this.dblPercImpostos = dblCofins + dblPis + dblIcms;
            this.dblVlrCusto = dblVlrCusto;
        }

        private void frmDescontoVerba_Load(object sender, EventArgs e)
        {
            lblProduto.Text = item.cd_prod.ToString() + " - " + item.ds_prod_vd;
            lblVlrItem.Text = item.vlr_it.Formatar("N2");
            lblPercLimite.Text = dblPercLimite.Formatar("N2");
            // Starts from the item's current verba percentage, so a first-time item shows 0,00.
            txtPercDesc.Text = item.perc_desc_verba.Formatar("N2");
            txtPercDesc.Focus();
        }

        private void txtPercDesc_KeyPress(object sender, KeyPressEventArgs e)
        {
            clsFuncoes.SoNumeros(e, enumVirgulaPonto.Virgula);
        }

        public override void Confirma()
        {
            double dblPerc = txtPercDesc.Text.ToDouble();

            // The upper bound is the product's perc_desc_limite, not a cargo rate.
            if (dblPerc <= 0 || dblPerc > dblPercLimite)
            {
                clsFuncoes.Advertencia("Percentual de desconto de verba deve ser maior que zero e até " + dblPercLimite.Formatar("N2") + "%.");
                txtPercDesc.Focus();
                return;
            }

            // The check is per unit. Example: price 10,00 at 20% gives 8,00, and after 27,25%
            // taxes 5,82. A cost above 5,82 is rejected.
            double dblPrecoLiq = item.vlr_it * (1 - dblPerc / 100);
            // A cost of zero or less skips the cost floor entirely.
            if (dblVlrCusto > 0 && dblPrecoLiq * (1 - dblPercImpostos / 100) < dblVlrCusto)
            {
                clsFuncoes.Advertencia("O desconto deixa o preço abaixo do custo do produto.");
                txtPercDesc.Focus();
                return;
            }

            Venda objVenda = new Venda(clsObjetos.CN);
            double dblVlrDesc = objVenda.CalculaValorDesconto(item.qt_it, item.vlr_it, dblPerc);
            // Unlike the cargo discount, the item keeps its own cd_tbl_desc.
            objVenda.AtualizaDescontoDoItem(ref item, item.qt_it, item.vl_desc_oferta, item.vlr_it, dblPerc, dblVlrDesc, item.tipo_desconto, item.cd_tbl_desc);
            // The verba fields are filled after the ref call, so they are what gets persisted
            // alongside the user who granted the discount.
            item.perc_desc_verba = dblPerc;
            item.vlr_desc_verba = dblVlrDesc;
            item.cd_vend_verba = lngCdUsu;

            if (!objVenda.PersisteProdutosAlterados(new List<PDV_VD_IT> { item }, true))
            {
                clsFuncoes.Critica("Não foi possível gravar o desconto de verba da venda " + vd.cd_vd.ToString() + ".");
                return;
            }
            Close();
        }
    }
}
