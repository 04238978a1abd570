/*
 * Lets a salesperson authorize a requested discount percentage by entering their code and
 * password. The constructor stores the percentage and Load shows it, while leaving the code field
 * either opens an employee search (code zero) or looks up the typed code's name through
 * BuscaVendedor. Confirma runs Valida, and only when every check passes does it set Confirmou and
 * dispose the form, so callers can read Confirmou to learn whether the discount was authorized.
 */
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using System;
using System.Data;
using System.Windows.Forms;

namespace PDVNFCe.Forms
{
    public partial class frmLiberaDesc : frmModelo
    {
        private double _dblPercDesc = 0;
        private bool _Confirmou = false;
        public bool Confirmou
        {
            get
            {
                return _Confirmou;
            }

            set
            {
                _Confirmou = value;
            }
        }

        public frmLiberaDesc(double dblPercDesc)
        {
            InitializeComponent();
            // Limpar runs before _dblPercDesc is stored, so the label briefly holds the default
            // until Load writes the real value; it also empties the password field.
            Limpar();
            _dblPercDesc = dblPercDesc;
        }

        private void frmLiberaDesc_Load(object sender, EventArgs e)
        {
            // Valida parses the limit check back from this label's text, so the displayed,
            // formatted value is what gets compared.
            lblPercDesc.Text = _dblPercDesc.Formatar("N2");
            txtCdVendedor.Focus();
        }

        private void Limpar()
        {
            lblPercDesc.Text = "0,00";
            txtCdVendedor.Text = "000000";
            lblNmVendedor.Text = "Nome do vendedor";
            txtSenha.Text = string.Empty;
        }

        private void txtCdVendedor_Enter(object sender, EventArgs e)
        {
            txtCdVendedor.SelectAll();
        }

        private void txtCdVendedor_KeyPress(object sender, KeyPressEventArgs e)
        {
            clsFuncoes.SoNumeros(e, enumVirgulaPonto.Nenhum);
        }

        private void txtCdVendedor_Leave(object sender, EventArgs e)
        {
            lblNmVendedor.Text = string.Empty;

            // A zero code opens the employee search with the form disabled, and the search results
            // are read from the shared clsObjetos.lstRetorno list: Retorno1 of the first entry is
            // the code and Retorno2 is the name.
            if (txtCdVendedor.Text.ToLong() == 0)
            {
                Enabled = false;
                clsPesquisas pesquisas = new clsPesquisas(this);
                pesquisas.Funcionarios();
                Enabled = true;

                if (clsObjetos.lstRetorno.Count > 0)
                {
                    txtCdVendedor.Text = clsObjetos.lstRetorno[0].Retorno1;
                    lblNmVendedor.Text = clsObjetos.lstRetorno[0].Retorno2;
                }
                else
                {
                    // An empty search result resets the field and returns early, so BuscaVendedor
                    // is skipped.
                    txtCdVendedor.Text = "000000";
                    lblNmVendedor.Text = string.Empty;
                    txtCdVendedor.Focus();
                    return;
                }
            }
            BuscaVendedor();
        }

        private void BuscaVendedor()
        {
            Funcionario cFunc = new Funcionario(clsObjetos.CN);

            // The code is normalized to six digits before the lookup, and the same text is used
            // later by Valida.
            txtCdVendedor.Text = txtCdVendedor.Text.ToLong().Formatar("000000");
            lblNmVendedor.Text = cFunc.GetNomeFuncionario(txtCdVendedor.Text.ToLong());

            // An empty name means no employee matched, so the code is reset to zero and focus
            // returns to the field.
            if (lblNmVendedor.Text == "")
            {
                txtCdVendedor.Text = "000000";
                lblNmVendedor.Text = string.Empty;
                txtCdVendedor.Focus();
            }
        }

        private void txtSenha_Enter(object sender, EventArgs e)
        {
            txtSenha.SelectAll();
        }
        public override void Confirma()
        {
            if (!Valida()) return;
            _Confirmou = true;
            Dispose();
        }

        /// <summary>
        /// Runs the checks in order: code present, password present, employee found, discount
        /// permission, password match, then the percentage limit. The first failure warns the user,
        /// focuses the relevant field and returns false.
        /// </summary>
        private bool Valida()
        {
            DataSet ds = new DataSet();
            Usuario cUser = new Usuario(clsObjetos.CN);
            Funcionario cFunc = new Funcionario(clsObjetos.CN);

            if (txtCdVendedor.Text.ToLong() == 0)
            {
                clsFuncoes.Advertencia("Vendedor não informado!");
                txtCdVendedor.Focus();
                return false;
            }

            if (txtSenha.Text.Trim() == "")
            {
                clsFuncoes.Advertencia("Senha não informada.");
                txtSenha.Focus();
                return false;
            }

            if (!cFunc.Get(ref ds, txtCdVendedor.Text.ToDouble(), "senha, libera_desc, perc_desc"))
            {
                clsFuncoes.Advertencia("Vendedor não encontrado!");
                txtCdVendedor.Focus();
                return false;
            }

            // Row 0 of the dataset filled by Get above supplies both libera_desc and perc_desc.
            if (ds.Tables[0].Rows[0]["libera_desc"].ToInt32() == 0)
            {
                clsFuncoes.Advertencia("Vendedor sem autorização para essa transação!");
                txtCdVendedor.Focus();
                return false;
            }

            // The passwords are compared without regard to case, because both sides are
            // uppercased.
            if (txtSenha.Text.ToUpper() != cUser.GetSenhaUsuario(txtCdVendedor.Text.ToDouble(), "").ToUpper())
            {
                clsFuncoes.Informacao("Senha não confere!");
                txtSenha.Focus();
                return false;
            }

            // Equal values pass: with perc_desc 10, a request of 10,00 is accepted and 10,01 is
            // rejected.
            if (ds.Tables[0].Rows[0]["perc_desc"].ToDouble() < lblPercDesc.Text.ToDouble())
            {
                clsFuncoes.Advertencia("Desconto acima do permitido para este vendedor.");
                txtCdVendedor.Focus();
                return false;
            }
            return true;
        }
    }
}
