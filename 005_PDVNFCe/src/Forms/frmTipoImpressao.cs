using System;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Impressao;
using PDVNFCe.Objetos;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Como o cupom chega ao cliente: impresso completo, impresso reduzido ou digital, enviado ao
    /// telefone informado (gravado na venda).
    /// </summary>
    public partial class frmTipoImpressao : frmModelo
    {
        private readonly PDV_VD DadosVenda;

        public frmTipoImpressao(PDV_VD DadosVenda)
        {
            InitializeComponent();
            this.DadosVenda = DadosVenda;
            this.ignoraESC = true;
        }

        private void frmTipoImpressao_Load(object sender, EventArgs e)
        {
            rdbCompleta.Checked = true;
            txtTelefone.Text = DadosVenda.nr_tel_cupom;
        }

        private void txtTelefone_KeyPress(object sender, KeyPressEventArgs e)
        {
            clsFuncoes.SoNumeros(e, enumVirgulaPonto.Nenhum);
        }

        public override void Confirma()
        {
            if (rdbDigital.Checked)
            {
                string strTel = clsFuncoes.LimpaNumeros(txtTelefone.Text);
                // After LimpaNumeros the phone must have 10 or 11 digits (area code plus number).
                // Any other length keeps the form open and saves nothing.
                if (strTel.Length != 10 && strTel.Length != 11)
                {
                    clsFuncoes.Advertencia("Informe o telefone (DDD e número) para o envio do cupom.");
                    txtTelefone.Focus();
                    return;
                }
                // The number is stored only for the digital choice. The printed choices leave any
                // stored number as it was.
                DadosVenda.nr_tel_cupom = strTel;
            }

            // Both flags are assigned on every confirm, so a choice from an earlier sale never
            // carries over.
            TipoImpressao.CupomEnvaidoDigital = rdbDigital.Checked;
            TipoImpressao.ImpressaoReduzida = rdbReduzida.Checked;
            Close();
        }
    }
}
