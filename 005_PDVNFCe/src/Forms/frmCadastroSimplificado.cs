using System;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Cadastro simplificado de cliente no servidor central (clsClienteSimplificado).
    /// </summary>
    public partial class frmCadastroSimplificado : frmModelo
    {
        private readonly clsClienteSimplificado objCadastro = new clsClienteSimplificado();

        /// <summary>
        /// These are read from clsObjetos when the form is created; callers may set other values
        /// before confirming.
        /// </summary>
        public long CodigoEmpresa { get; set; } = clsObjetos.intCdEmp;
        public long CodigoFilial { get; set; } = clsObjetos.intCdFilial;
        public bool ServidorOnline => objCadastro.SqlServerOnline;
        public bool CadastroRealizado { get; private set; }
        public dtoClienteSimplificado ClienteCadastrado { get; private set; }

        public frmCadastroSimplificado()
        {
            InitializeComponent();
            this.TipoLetra = enumTipoLetra.Ambos;
        }

        public frmCadastroSimplificado(string strCpf, string strNome) : this()
        {
            txtCpf.Text = strCpf;
            txtNome.Text = strNome;
        }

        private void frmCadastroSimplificado_Load(object sender, EventArgs e)
        {
            txtCpf.Focus();
        }

        public override void Confirma()
        {
            // Only digits are kept, so a masked entry such as 123.456.789-09 is checked as 11
            // digits.
            string strCpf = clsFuncoes.LimpaNumeros(txtCpf.Text);
            DateTime dtNasc;

            if (!strCpf.ValidaCNPJCPF(true))
            {
                txtCpf.Focus();
                return;
            }
            if (txtNome.Text.Trim() == string.Empty)
            {
                clsFuncoes.Advertencia("Informe o nome do cliente.");
                txtNome.Focus();
                return;
            }
            // The birth date is optional and only checked for a valid format with the current
            // culture; it is saved as typed, not as the parsed date.
            if (txtDtNasc.Text.Trim() != string.Empty && !DateTime.TryParse(txtDtNasc.Text, out dtNasc))
            {
                clsFuncoes.Advertencia("Data de nascimento inválida.");
                txtDtNasc.Focus();
                return;
            }

            // cd_cid always comes from the current branch, never from the CEP typed in.
            objCadastro.Cliente = new dtoClienteSimplificado()
            {
                cd_emp = CodigoEmpresa,
                cd_filial = CodigoFilial,
                cgc_cpf = strCpf,
                rz_cli = txtNome.Text.Trim(),
                dt_nasc = txtDtNasc.Text.Trim(),
                email = txtEmail.Text.Trim(),
                cep = clsFuncoes.LimpaNumeros(txtCep.Text),
                end_cli = txtEndereco.Text.Trim(),
                numero = txtNumero.Text.Trim(),
                bairro = txtBairro.Text.Trim(),
                cd_cid = clsObjetos.Filial.cd_cid
            };

            // On failure the form stays open and CadastroRealizado stays false, so callers must
            // check it rather than the dialog closing.
            if (!objCadastro.CadastraCliente())
                return;

            ClienteCadastrado = objCadastro.Cliente;
            CadastroRealizado = true;
            Close();
        }
    }
}
