using System;
using System.Collections.Generic;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Cancela um item da venda em andamento, com autorização de cancelamento de produto. Com a
    /// Propz ativa os descontos dos itens que ficam são buscados de novo.
    /// </summary>
    public partial class frmCancelProd : frmModelo
    {
        private readonly int intCdItem;
        private readonly long lngCdOrc;
        private Convenio.ApiPropz ApiPropz;
        private List<PDV_VD_IT> lstItens = new List<PDV_VD_IT>();

        /// <param name="intCdItem">Item selecionado na grade de vendas (coluna Item).</param>
        public frmCancelProd(int intCdItem, long lngCdOrc)
        {
            InitializeComponent();
            this.intCdItem = intCdItem;
            this.lngCdOrc = lngCdOrc;
        }

        public void SetApiPropz(ref Convenio.ApiPropz ApiPropz)
        {
            this.ApiPropz = ApiPropz;
        }

        /// <summary>
        /// Loads the items of Venda.lngCdVd; lngCdOrc is only shown on the label. Grid rows are
        /// added in list order, which Confirma relies on.
        /// </summary>
        private void frmCancelProd_Load(object sender, EventArgs e)
        {
            lstItens = new Venda(clsObjetos.CN).ObtenhaListaDeItensDaVenda(clsObjetos.intCdEmp, clsObjetos.intCdFilial, Venda.lngCdVd);

            grvItens.Rows.Clear();
            foreach (PDV_VD_IT it in lstItens)
            {
                int intLinha = grvItens.Rows.Add(it.cd_it, it.cd_prod, it.ds_prod_vd, it.qt_it.Formatar("N3"), it.vlr_liq_it.Formatar("N2"));
                // Preselects the row of the item chosen in the sales grid. If no item matches, the
                // grid keeps its default current cell.
                if (it.cd_it == intCdItem)
                    grvItens.CurrentCell = grvItens.Rows[intLinha].Cells[0];
            }
            lblOrcamento.Text = lngCdOrc > 0 ? "Orçamento: " + lngCdOrc.ToString() : string.Empty;
            grvItens.Focus();
        }

        public override void Confirma()
        {
            if (grvItens.CurrentRow == null)
            {
                clsFuncoes.Advertencia("Selecione o item a cancelar.");
                return;
            }

            Usuario objUsu = new Usuario(clsObjetos.CN);
            if (!objUsu.AutorizacaoUsuarios(MovimentoCaixa.lngCdUsu, enumOutrosProcedimentos.CancelarProduto, true))
                return;

            // Grid row index equals the list index only while rows are never sorted or removed.
            PDV_VD_IT item = lstItens[grvItens.CurrentRow.Index];
            item.st_it = enumStProdVd.stCancelado;
            // Credits the cancellation to the authorizing user when one was given, otherwise to
            // the operator.
            item.cd_usu_cancel = objUsu.UsuarioAutorizacao > 0 ? objUsu.UsuarioAutorizacao : MovimentoCaixa.lngCdUsu;

            Venda objVenda = new Venda(clsObjetos.CN);
            objVenda.DadosVendaItem = item;
            if (!objVenda.CancelaProduto())
            {
                clsFuncoes.Critica("Não foi possível cancelar item.");
                return;
            }

            // Runs only after CancelaProduto has succeeded, so the reread list reflects the
            // cancellation. Discounts are recalculated and persisted for the remaining items.
            if (ApiPropz != null && ApiPropz.estaLiberadoParaFilial)
            {
                PDV_VD vd = new PDV_VD();
                if (objVenda.getVendaAtual(ref vd, false))
                {
                    List<PDV_VD_IT> lstRestantes = objVenda.ObtenhaListaDeItensDaVenda(vd.cd_emp, vd.cd_filial, vd.cd_vd);
                    ApiPropz.BuscaDescontosItens(vd.cd_vd, vd, ref lstRestantes);
                    objVenda.PersisteProdutosAlterados(lstRestantes, true);
                }
            }
            // Closes even when Propz is off or there is no current sale.
            Close();
        }
    }
}
