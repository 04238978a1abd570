using System.Windows.Forms;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Pergunta se o token da farmácia (OpenCashBack) pode ser usado: S / F2 responde "Sim",
    /// N responde "Não", Esc desiste.
    /// </summary>
    public partial class frmPermitirTokenFarmacia : frmModelo
    {
        public string ValorRetornado { get; private set; }

        public frmPermitirTokenFarmacia()
        {
            InitializeComponent();
            ButtonConfirma = true;
            ButtonFecha = true;
        }

        public override void Confirma()
        {
            Responde("Sim");
        }

        private void Responde(string strResposta)
        {
            ValorRetornado = strResposta;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void frmPermitirTokenFarmacia_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.S)
            {
                e.Handled = true;
                Responde("Sim");
            }
            else if (e.KeyCode == Keys.N)
            {
                e.Handled = true;
                Responde("Não");
            }
        }
    }
}
