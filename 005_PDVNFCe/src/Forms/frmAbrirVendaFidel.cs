using System;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Informa o cartão fidelidade (ou CPF) da venda aberta; quem chama grava o cartão na venda.
    /// </summary>
    public partial class frmAbrirVendaFidel : frmModelo
    {
        /// <summary>
        /// Stays false when the form is closed in any way other than a successful Confirma.
        /// </summary>
        public bool Confirmou { get; private set; }
        public string CartaoFidelidade { get; private set; } = string.Empty;

        public frmAbrirVendaFidel(ref PDV_VD DadosVenda)
        {
            InitializeComponent();
            // Prefills the card already stored on the sale, so reopening the form shows it for
            // editing.
            lblNrVenda.Text = DadosVenda.cd_vd.ToString();
            txtCartao.Text = DadosVenda.nr_cartao_marka;
        }

        private void frmAbrirVendaFidel_Load(object sender, EventArgs e)
        {
            txtCartao.Focus();
        }

        private void txtCartao_KeyPress(object sender, KeyPressEventArgs e)
        {
            clsFuncoes.SoNumeros(e, enumVirgulaPonto.Nenhum);
        }

        public override void Confirma()
        {
            // Input with no digits is rejected and the form stays open on the field.
            if (clsFuncoes.LimpaNumeros(txtCartao.Text) == string.Empty)
            {
                clsFuncoes.Advertencia("Informe o cartão fidelidade ou CPF.");
                txtCartao.Focus();
                return;
            }
            CartaoFidelidade = txtCartao.Text.Trim();
            Confirmou = true;
            Close();
        }
    }
}
