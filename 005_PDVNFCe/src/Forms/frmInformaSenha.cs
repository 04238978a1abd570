/*
 * Collects a password typed into a masked text box and exposes it through Senha. The constructor
 * builds the controls and then styles the inherited confirm and close buttons. F2 on the form
 * clicks the confirm button, and Confirma copies the typed text before disposing and closing the
 * form, so callers read Senha after the dialog ends.
 */
using System.Drawing;
using System.Windows.Forms;
using PDVNFCe.Objetos;

namespace PDVNFCe.Forms
{
    public partial class frmInformaSenha : frmModelo
    {
        /// <summary>
        /// Set only in Confirma, so it stays null if Confirma never runs.
        /// </summary>
        public string Senha { get; private set; }
        public frmInformaSenha()
        {
            InitializeComponent();

            AjustaTela();
        }

        private void AjustaTela()
        {
            this.ButtonConfirma = true;
            this.ButtonFecha = true;
            this.UtilizaLogoMarca = true;

            this.btnConfirma.BackColor = Color.FromArgb( 91, 46, 144);
            this.btnConfirma.Size = new Size(117, 45);
            this.btnConfirma.ForeColor = Color.FromArgb(255, 178, 0);
            this.btnConfirma.Text = "&Confirma (F2)";

            this.btnFechar.BackColor = Color.FromArgb(91, 46, 144);
            this.btnFechar.ForeColor = Color.FromArgb(255, 178, 0);

            this.TipoLetra = enumTipoLetra.Ambos;
        }

        public override void Confirma()
        {
            this.Senha = TbSenha.Text;
            Dispose();
            Close();
        }

        private void frmInformaSenha_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2)
                this.btnConfirma.PerformClick();
        }
    }
}
