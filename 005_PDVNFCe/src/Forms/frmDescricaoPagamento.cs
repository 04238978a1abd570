/*
 * Asks for a free-text payment description. Load focuses the text box and F2 clicks the confirm
 * button. Confirma copies the text into DescricaoPagamento, then disposes and closes the form, so
 * the property stays null unless Confirma runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PDVNFCe.Objetos;

namespace PDVNFCe.Forms
{
    public partial class frmDescricaoPagamento : PDVNFCe.Forms.frmModelo
    {
        public string DescricaoPagamento { get; set; }
        public frmDescricaoPagamento()
        {
            InitializeComponent();

            ButtonConfirma = true;
            ButtonFecha = true;
            UtilizaLogoMarca = true;

            btnConfirma.BackColor = Color.FromArgb(91, 46, 144);//Custom
            btnConfirma.Size = new Size(117, 45);
            btnConfirma.ForeColor = Color.FromArgb(255, 178, 0);
            btnConfirma.Text = "&Confirma (F2)";

            btnFechar.BackColor = Color.FromArgb(91, 46, 144);
            btnFechar.ForeColor = Color.FromArgb(255, 178, 0);
        }

        private void frmDescricaoPagamento_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.F2) btnConfirma.PerformClick();
        }

        private void frmDescricaoPagamento_Load(object sender, EventArgs e)
        {
            tbDescricao.Focus();
        }

        public override void Confirma()
        {
            // Copied first so the caller reads the string from the form after its controls are
            // disposed.
            DescricaoPagamento = tbDescricao.Text;
            Dispose();
            Close();

        }
    }
}
