using PDVNFCe.Basicos;
using PDVNFCe.Objetos;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Usuário e senha do vendedor no Farmácia Popular, quando o orçamento não os traz.
    /// </summary>
    public partial class frmSenhaFarmPop : frmModelo
    {
        public bool Confirmou { get; private set; }
        public string Usuario { get; private set; } = string.Empty;
        public string Senha { get; private set; } = string.Empty;

        public frmSenhaFarmPop()
        {
            InitializeComponent();
            ButtonConfirma = true;
            ButtonFecha = true;
            TipoLetra = enumTipoLetra.Ambos;
        }

        /// <summary>
        /// Only the user name is trimmed; the password is kept exactly as typed, spaces included.
        /// Closing any other way leaves Confirmou false and both fields empty.
        /// </summary>
        public override void Confirma()
        {
            if (txtUsuario.Text.Trim() == "" || txtSenha.Text == "")
            {
                clsFuncoes.Advertencia("Informe o usuário e a senha do vendedor.");
                return;
            }

            Usuario = txtUsuario.Text.Trim();
            Senha = txtSenha.Text;
            Confirmou = true;
            Close();
        }
    }
}
