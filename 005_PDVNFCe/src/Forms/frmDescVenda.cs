using System;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Desconto no total da venda em andamento, em percentual ou valor, com autorização de
    /// desconto na venda; grava pdv_vd.vlr_desc e recalcula o líquido.
    /// </summary>
    public partial class frmDescVenda : frmModelo
    {
        private PDV_VD vd = new PDV_VD();

        public frmDescVenda()
        {
            InitializeComponent();
        }

        private void frmDescVenda_Load(object sender, EventArgs e)
        {
            new Venda(clsObjetos.CN).getVendaAtual(ref vd, false);
            lblVlrVenda.Text = vd.vlr_vd.Formatar("N2");
            // The sale total is checked first so a zero total shows 0 instead of dividing by zero.
            // Example: total 200,00 with discount 10,00 shows 5,00%.
            txtPercDesc.Text = (vd.vlr_vd > 0 ? vd.vlr_desc / vd.vlr_vd * 100 : 0).Formatar("N2");
            txtVlrDesc.Text = vd.vlr_desc.Formatar("N2");
            txtPercDesc.Focus();
        }

        private void txtValor_KeyPress(object sender, KeyPressEventArgs e)
        {
            clsFuncoes.SoNumeros(e, enumVirgulaPonto.Virgula);
        }

        private void txtPercDesc_Leave(object sender, EventArgs e)
        {
            // Leaving the percent field recomputes the value, rounded to cents. Example: 200,00 ×
            // 12,5% = 25,00.
            txtVlrDesc.Text = Math.Round(vd.vlr_vd * txtPercDesc.Text.ToDouble() / 100, 2).Formatar("N2");
        }

        private void txtVlrDesc_Leave(object sender, EventArgs e)
        {
            txtPercDesc.Text = (vd.vlr_vd > 0 ? txtVlrDesc.Text.ToDouble() / vd.vlr_vd * 100 : 0).Formatar("N2");
        }

        public override void Confirma()
        {
            double dblVlrDesc = Math.Round(txtVlrDesc.Text.ToDouble(), 2);

            // A discount equal to the whole sale is rejected, so the net amount stays above zero.
            if (dblVlrDesc < 0 || dblVlrDesc >= vd.vlr_vd)
            {
                clsFuncoes.Advertencia("Valor de desconto inválido.");
                txtVlrDesc.Focus();
                return;
            }

            // Authorization is asked only after the value passes, and vd is untouched until it is
            // granted.
            if (!new Usuario(clsObjetos.CN).AutorizacaoUsuarios(MovimentoCaixa.lngCdUsu, enumOutrosProcedimentos.ConcederDescVenda, true))
                return;

            Venda objVenda = new Venda(clsObjetos.CN);
            vd.vlr_desc = dblVlrDesc;
            objVenda.DadosVenda = vd;
            // If AlteraVenda fails, the totals are not recomputed and the form stays open.
            if (!objVenda.AlteraVenda() || !objVenda.AtualizaValoresVenda(false, false))
            {
                clsFuncoes.Critica("Não foi possível gravar o desconto da venda.");
                return;
            }
            Close();
        }
    }
}
