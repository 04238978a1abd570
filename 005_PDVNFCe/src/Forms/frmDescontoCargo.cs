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
    /// Desconto por cargo num item: percentual até o do cargo do usuário que autorizou
    /// (tabela cd_tbl_desc_cargo); grava o item, o usuário que liberou e os totais.
    /// </summary>
    public partial class frmDescontoCargo : frmModelo
    {
        private readonly PDV_VD vd;
        private PDV_VD_IT item;
        private readonly double dblPercCargo;
        private readonly int intCdTblDesc;
        private readonly long lngCdUsu;

        public frmDescontoCargo(PDV_VD vd, PDV_VD_IT item, DataRow drDesconto, long lngCdUsu)
        {
            InitializeComponent();
            this.vd = vd;
            this.item = item;
            this.lngCdUsu = lngCdUsu;
            // perc_desc is the cargo's ceiling for this item's discount.
            this.dblPercCargo = drDesconto["perc_desc"].ToDouble();
            this.intCdTblDesc = drDesconto["cd_tbl_desc_cargo"].ToInt32();
        }

        private void frmDescontoCargo_Load(object sender, EventArgs e)
        {
            lblProduto.Text = item.cd_prod.ToString() + " - " + item.ds_prod_vd;
            lblVlrItem.Text = item.vlr_it.Formatar("N2");
            lblPercLimite.Text = dblPercCargo.Formatar("N2");
            // The field starts at the full cargo percentage, which the user can lower.
            txtPercDesc.Text = dblPercCargo.Formatar("N2");
            txtPercDesc.Focus();
        }

        private void txtPercDesc_KeyPress(object sender, KeyPressEventArgs e)
        {
            clsFuncoes.SoNumeros(e, enumVirgulaPonto.Virgula);
        }

        public override void Confirma()
        {
            double dblPerc = txtPercDesc.Text.ToDouble();

            // Zero is rejected, and so is anything above the cargo rate.
            if (dblPerc <= 0 || dblPerc > dblPercCargo)
            {
                clsFuncoes.Advertencia("Percentual de desconto deve ser maior que zero e até " + dblPercCargo.Formatar("N2") + "%.");
                txtPercDesc.Focus();
                return;
            }

            Venda objVenda = new Venda(clsObjetos.CN);
            // The value is derived from quantity, unit price and percent. The cargo table code
            // replaces the item's discount table code.
            objVenda.AtualizaDescontoDoItem(ref item, item.qt_it, item.vl_desc_oferta, item.vlr_it, dblPerc,
                objVenda.CalculaValorDesconto(item.qt_it, item.vlr_it, dblPerc), item.tipo_desconto, intCdTblDesc);
            // Set after AtualizaDescontoDoItem, which takes the item by ref, and before
            // persisting, so the approving user is saved with it.
            item.cd_vend_lib = lngCdUsu;

            // On failure the item is not closed out and the user can retry.
            if (!objVenda.PersisteProdutosAlterados(new List<PDV_VD_IT> { item }, true))
            {
                clsFuncoes.Critica("Não foi possível gravar o desconto de cargo da venda " + vd.cd_vd.ToString() + ".");
                return;
            }
            Close();
        }
    }
}
