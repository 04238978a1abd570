namespace PDVNFCe.Forms
{
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    public class frmHomolog : frmModelo
    {
        private System.Windows.Forms.Label lblInformacaoOpcoes;
        private System.ComponentModel.IContainer components = null;

        public frmHomolog(long NrNota)
        {
            this.InitializeComponent();
            if (NrNota > 0L)
            {
                this.lblInformacaoOpcoes.Text = this.lblInformacaoOpcoes.Text.Substring(0, 5) + " [" + NrNota.ToString() + "]" + this.lblInformacaoOpcoes.Text.Substring(5, this.lblInformacaoOpcoes.Text.Length - 5);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblInformacaoOpcoes = new System.Windows.Forms.Label();
            this.pnlPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.lblInformacaoOpcoes);
            this.pnlPrincipal.Location = new System.Drawing.Point(7, 7);
            this.pnlPrincipal.Controls.SetChildIndex(this.picPrincipal, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnConfirma, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblInformacaoOpcoes, 0);
            // 
            // picPrincipal
            // 
            this.picPrincipal.BackColor = System.Drawing.Color.Transparent;
            // 
            // lblInformacaoOpcoes
            // 
            this.lblInformacaoOpcoes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInformacaoOpcoes.Font = new System.Drawing.Font("Arial", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInformacaoOpcoes.ForeColor = System.Drawing.Color.DarkRed;
            this.lblInformacaoOpcoes.Location = new System.Drawing.Point(73, 136);
            this.lblInformacaoOpcoes.Name = "lblInformacaoOpcoes";
            this.lblInformacaoOpcoes.Size = new System.Drawing.Size(676, 316);
            this.lblInformacaoOpcoes.TabIndex = 43;
            this.lblInformacaoOpcoes.Text = "NFC-e emitida em ambiente de Homologação da SEFAZ e não terá efeitos fiscais. Fav" +
    "or reter o cupom e entrar em contato com o departamento de TI.";
            this.lblInformacaoOpcoes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // frmHomolog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(831, 631);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "frmHomolog";
            this.pnlPrincipal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
