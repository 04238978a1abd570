using PDVNFCe.Objetos;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Senha digitada pelo cliente (NetPoints / Nortadex). Fechada sem confirmar, a senha fica vazia.
    /// </summary>
    public partial class frmSenhaNetPoints : frmModelo
    {
        public string Senha { get; private set; } = string.Empty;

        public frmSenhaNetPoints(bool booSenhaCliente)
        {
            InitializeComponent();
            ButtonConfirma = true;
            ButtonFecha = true;
            TipoLetra = enumTipoLetra.Ambos;

            if (!booSenhaCliente)
            {
                lblTitulo.Text = "Informe a senha";
            }
        }

        public override void Confirma()
        {
            Senha = txtSenha.Text;
            Close();
        }
    }
}
