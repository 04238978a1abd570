using System;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Informa o vendedor da venda; CodVendedor fica 0 quando a tela é fechada sem confirmar.
    /// </summary>
    public partial class frmVendedor : frmModelo
    {
        public long CodVendedor { get; private set; }

        public frmVendedor(long lngCdVend)
        {
            InitializeComponent();
            txtCdVendedor.Text = lngCdVend.Formatar("000000");
        }

        private void frmVendedor_Load(object sender, EventArgs e)
        {
            txtCdVendedor.Focus();
            txtCdVendedor.SelectAll();
        }

        private void txtCdVendedor_KeyPress(object sender, KeyPressEventArgs e)
        {
            clsFuncoes.SoNumeros(e, enumVirgulaPonto.Nenhum);
        }

        private void txtCdVendedor_Leave(object sender, EventArgs e)
        {
            // A code that reads as 0 opens the employee search. The form is disabled while the
            // search runs. The first returned row's Retorno1 becomes the code.
            if (txtCdVendedor.Text.ToLong() == 0)
            {
                Enabled = false;
                new clsPesquisas(this).Funcionarios();
                Enabled = true;
                if (clsObjetos.lstRetorno.Count > 0)
                    txtCdVendedor.Text = clsObjetos.lstRetorno[0].Retorno1;
            }
            lblNmVendedor.Text = new Funcionario(clsObjetos.CN).GetNomeFuncionario(txtCdVendedor.Text.ToLong());
        }

        public override void Confirma()
        {
            // The name is looked up again here so the label always matches the code being
            // accepted. An empty name keeps the form open with focus on the code.
            lblNmVendedor.Text = new Funcionario(clsObjetos.CN).GetNomeFuncionario(txtCdVendedor.Text.ToLong());
            if (lblNmVendedor.Text == string.Empty)
            {
                txtCdVendedor.Focus();
                return;
            }
            // This is set only once a name was found, so an unknown code also leaves CodVendedor
            // at 0.
            CodVendedor = txtCdVendedor.Text.ToLong();
            Close();
        }
    }
}
