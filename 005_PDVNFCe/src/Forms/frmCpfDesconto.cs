using System;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// CPF do cliente para o desconto do parceiro; Cpf fica null quando a tela é fechada.
    /// </summary>
    public partial class frmCpfDesconto : frmModelo
    {
        public string Cpf { get; private set; }

        public frmCpfDesconto()
        {
            InitializeComponent();
        }

        private void frmCpfDesconto_Load(object sender, EventArgs e)
        {
            txtCpf.Focus();
        }

        private void txtCpf_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Blocks non-digit keys; pasted text is cleaned again in Confirma.
            clsFuncoes.SoNumeros(e, enumVirgulaPonto.Nenhum);
        }

        public override void Confirma()
        {
            string strCpf = clsFuncoes.LimpaNumeros(txtCpf.Text);
            // Only the length case warns here. Cpf is set only for a valid 11-digit value.
            if (strCpf.Length != 11 || !strCpf.ValidaCNPJCPF(true))
            {
                if (strCpf.Length != 11) clsFuncoes.Advertencia("Informe um CPF.");
                txtCpf.Focus();
                return;
            }
            Cpf = strCpf;
            Close();
        }
    }
}
