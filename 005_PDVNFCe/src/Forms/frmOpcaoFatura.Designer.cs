using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PDVNFCe.Forms
{
    public partial class frmOpcaoFatura
    {
        private TextBox txtOpcaoFatura;
        private Label lblOpcao1;
        private Label lblOpcoesFaturas;
        private Label lblTitleFaturas;
        private PictureBox pictureBox1;
        private Label lblDsProd;
        private Label lblRecebimentoTricard;

        //Descartar substituições de formulários para limpar a lista de componentes.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        //Exigido pelo Windows Form Designer
        private IContainer components = null;

        //OBSERVAÇÃO: o procedimento a seguir é exigido pelo Windows Form Designer
        //Pode ser modificado usando o Windows Form Designer.  
        //Não o modifique usando o editor de códigos.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(frmOpcaoFatura));
            txtOpcaoFatura = new TextBox();
            lblOpcao1 = new Label();
            lblOpcoesFaturas = new Label();
            lblTitleFaturas = new Label();
            pictureBox1 = new PictureBox();
            lblDsProd = new Label();
            lblRecebimentoTricard = new Label();
            pnlPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)picPrincipal).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            //
            //pnlPrincipal
            //
            pnlPrincipal.Controls.Add(lblRecebimentoTricard);
            pnlPrincipal.Controls.Add(lblDsProd);
            pnlPrincipal.Controls.Add(txtOpcaoFatura);
            pnlPrincipal.Controls.Add(lblOpcao1);
            pnlPrincipal.Controls.Add(lblOpcoesFaturas);
            pnlPrincipal.Controls.Add(lblTitleFaturas);
            pnlPrincipal.Controls.Add(pictureBox1);
            pnlPrincipal.Location = new Point(7, 7);
            pnlPrincipal.Controls.SetChildIndex(picPrincipal, 0);
            pnlPrincipal.Controls.SetChildIndex(btnConfirma, 0);
            pnlPrincipal.Controls.SetChildIndex(pictureBox1, 0);
            pnlPrincipal.Controls.SetChildIndex(lblTitleFaturas, 0);
            pnlPrincipal.Controls.SetChildIndex(lblOpcoesFaturas, 0);
            pnlPrincipal.Controls.SetChildIndex(lblOpcao1, 0);
            pnlPrincipal.Controls.SetChildIndex(txtOpcaoFatura, 0);
            pnlPrincipal.Controls.SetChildIndex(lblDsProd, 0);
            pnlPrincipal.Controls.SetChildIndex(lblRecebimentoTricard, 0);
            //
            //picPrincipal
            //
            picPrincipal.BackColor = Color.Transparent;
            picPrincipal.Image = (Image)resources.GetObject("picPrincipal.Image");
            picPrincipal.Location = new Point(3, 5);
            //
            //btnConfirma
            //
            btnConfirma.Location = new Point(676, 561);
            //
            //txtOpcaoFatura
            //
            txtOpcaoFatura.AcceptsTab = true;
            txtOpcaoFatura.BackColor = Color.White;
            txtOpcaoFatura.BorderStyle = BorderStyle.FixedSingle;
            txtOpcaoFatura.Font = new Font("Arial", 10.0f, System.Drawing.FontStyle.Bold);
            txtOpcaoFatura.ForeColor = Color.Navy;
            txtOpcaoFatura.Location = new Point(448, 391);
            txtOpcaoFatura.Name = "txtOpcaoFatura";
            txtOpcaoFatura.RightToLeft = RightToLeft.Yes;
            txtOpcaoFatura.Size = new Size(90, 23);
            txtOpcaoFatura.TabIndex = 1;
            //
            //lblOpcao1
            //
            lblOpcao1.AutoSize = true;
            lblOpcao1.BackColor = Color.Transparent;
            lblOpcao1.Font = new Font("Microsoft Sans Serif", 12.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            lblOpcao1.ForeColor = Color.Navy;
            lblOpcao1.Location = new Point(240, 392);
            lblOpcao1.Name = "lblOpcao1";
            lblOpcao1.Size = new Size(203, 20);
            lblOpcao1.TabIndex = 21;
            lblOpcao1.Text = "Digite a opção desejada";
            //
            //lblOpcoesFaturas
            //
            lblOpcoesFaturas.AutoEllipsis = true;
            lblOpcoesFaturas.AutoSize = true;
            lblOpcoesFaturas.BackColor = Color.Transparent;
            lblOpcoesFaturas.Font = new Font("Tahoma", 15.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            lblOpcoesFaturas.ForeColor = Color.DarkSlateGray;
            lblOpcoesFaturas.ImageAlign = ContentAlignment.MiddleLeft;
            lblOpcoesFaturas.Location = new Point(244, 229);
            lblOpcoesFaturas.Name = "lblOpcoesFaturas";
            lblOpcoesFaturas.Size = new Size(327, 108);
            lblOpcoesFaturas.TabIndex = 20;
            lblOpcoesFaturas.Text = " 1 - Recebimento de Fatura\r\n 2 - Estorno de Fatura\r\n 3 - Reimpressão de Fatura\r\n 4 - Recebimento Fatura TriCard\r\n";
            lblOpcoesFaturas.TextAlign = ContentAlignment.MiddleLeft;
            lblOpcoesFaturas.UseCompatibleTextRendering = true;
            lblOpcoesFaturas.UseMnemonic = false;
            //
            //lblTitleFaturas
            //
            lblTitleFaturas.AutoEllipsis = true;
            lblTitleFaturas.AutoSize = true;
            lblTitleFaturas.BackColor = Color.Transparent;
            lblTitleFaturas.Font = new Font("Tahoma", 18f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            lblTitleFaturas.ForeColor = Color.Navy;
            lblTitleFaturas.Location = new Point(256, 148);
            lblTitleFaturas.Name = "lblTitleFaturas";
            lblTitleFaturas.Size = new Size(302, 35);
            lblTitleFaturas.TabIndex = 19;
            lblTitleFaturas.Text = "Operações Com Faturas";
            lblTitleFaturas.TextAlign = ContentAlignment.MiddleCenter;
            lblTitleFaturas.UseCompatibleTextRendering = true;
            lblTitleFaturas.UseMnemonic = false;
            //
            //pictureBox1
            //
            pictureBox1.BackColor = Color.Transparent;
            pictureBox1.Image = Properties.Resources.FrameInternoLimpo;
            pictureBox1.InitialImage = Properties.Resources.FrameInternoLimpo;
            pictureBox1.Location = new Point(204, 132);
            pictureBox1.Margin = new Padding(5);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(402, 352);
            pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBox1.TabIndex = 18;
            pictureBox1.TabStop = false;
            //
            //lblDsProd
            //
            lblDsProd.Font = new System.Drawing.Font("Tahoma", 14.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblDsProd.ForeColor = Color.FromArgb(0, 0, 64);
            lblDsProd.Location = new Point(8, 35);
            lblDsProd.Name = "lblDsProd";
            lblDsProd.Size = new Size(500, 24);
            lblDsProd.TabIndex = 22;
            lblDsProd.Text = "\r\n";
            //
            //lblRecebimentoTricard
            //
            lblRecebimentoTricard.Font = new System.Drawing.Font("Tahoma", 14.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblRecebimentoTricard.ForeColor = Color.DarkRed;
            lblRecebimentoTricard.Location = new Point(8, 7);
            lblRecebimentoTricard.Name = "lblRecebimentoTricard";
            lblRecebimentoTricard.Size = new Size(649, 24);
            lblRecebimentoTricard.TabIndex = 23;
            lblRecebimentoTricard.Text = "Recebimento Fatura TriCard - Em andamento";
            lblRecebimentoTricard.Visible = false;
            //
            //frmOpcaoFatura
            //
            AutoScaleDimensions = new SizeF(6.0f, 13.0f);
            ButtonConfirma = true;
            ClientSize = new Size(831, 631);
            Name = "frmOpcaoFatura";
            Load += frmOpcaoFatura_Load;
            pnlPrincipal.ResumeLayout(false);
            pnlPrincipal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)picPrincipal).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
        }
    }
}
