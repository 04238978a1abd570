using System;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Telefone do cliente vinculado ao cupom (DDD e número, 10 ou 11 dígitos).
    /// </summary>
    public partial class frmTelVinculado : frmModelo
    {
        public bool Confirmou { get; private set; }
        public string telCliente { get; private set; } = string.Empty;

        public frmTelVinculado(ref PDV_VD DadosVenda)
        {
            InitializeComponent();
            txtTelefone.Text = DadosVenda.nr_tel_cupom;
        }

        private void frmTelVinculado_Load(object sender, EventArgs e)
        {
            txtTelefone.Focus();
        }

        private void txtTelefone_KeyPress(object sender, KeyPressEventArgs e)
        {
            clsFuncoes.SoNumeros(e, enumVirgulaPonto.Nenhum);
        }

        public override void Confirma()
        {
            // Non-digits are stripped before the length is counted.
            string strTel = clsFuncoes.LimpaNumeros(txtTelefone.Text);
            // 10 digits is a DDD plus an 8-digit number; 11 is a DDD plus 9 digits, e.g.
            // 11987654321.
            if (strTel.Length != 10 && strTel.Length != 11)
            {
                clsFuncoes.Advertencia("Telefone inválido: informe DDD e número.");
                txtTelefone.Focus();
                return;
            }
            // The number is returned through telCliente; DadosVenda is not written here.
            telCliente = strTel;
            Confirmou = true;
            Close();
        }
    }
}
