/*
 * Shows a borderless, topmost wait dialog with the caller's message above a marquee progress bar,
 * swallowing the Esc key.
 */
using System.Windows.Forms;
using System.Drawing;

namespace PDVNFCe.Forms
{
    public class frmAguardeProcessamento : Form
    {
        private Label lblMensagem;
        private Panel pnlConteudo;

        public frmAguardeProcessamento(string mensagem)
        {
            InitializeComponent(mensagem);
        }

        private void InitializeComponent(string mensagem)
        {
            this.Text = "Processando...";
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            this.Size = new Size(400, 120);
            this.BackColor = Color.White;
            TopMost = true;
            ShowInTaskbar = false;

            // Painel principal
            pnlConteudo = new Panel
            {
                Dock = DockStyle.Fill,
                Padding = new Padding(20)
            };

            // Label de mensagem
            lblMensagem = new Label
            {
                Text = mensagem,
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font("Arial", 10, FontStyle.Regular),
                ForeColor = Color.FromArgb(65, 30, 90),
                AutoSize = false
            };

            // Barra de progresso indeterminada
            Panel pnlProgresso = new Panel
            {
                Height = 30,
                Dock = DockStyle.Bottom,
                Padding = new Padding(10, 5, 10, 5)
            };

            ProgressBar progressBar = new ProgressBar
            {
                Dock = DockStyle.Fill,
                Style = ProgressBarStyle.Marquee,
                MarqueeAnimationSpeed = 5
            };

            pnlProgresso.Controls.Add(progressBar);

            pnlConteudo.Controls.Add(lblMensagem);
            pnlConteudo.Controls.Add(pnlProgresso);
            this.Controls.Add(pnlConteudo);

            // Ignora a tecla Esc
            KeyPreview = true;
            KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Escape)
                {
                    e.Handled = true;
                }
            };
        }
    }
}
