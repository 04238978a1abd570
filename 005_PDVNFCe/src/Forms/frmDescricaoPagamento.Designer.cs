namespace PDVNFCe.Forms
{
    partial class frmDescricaoPagamento
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblInformacoes = new System.Windows.Forms.Label();
            this.lblCpfCnpj = new System.Windows.Forms.Label();
            this.tbDescricao = new System.Windows.Forms.TextBox();
            this.pnlPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).BeginInit();
            this.picPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxModelo)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.tbDescricao);
            this.pnlPrincipal.Controls.Add(this.lblInformacoes);
            this.pnlPrincipal.Controls.Add(this.lblCpfCnpj);
            this.pnlPrincipal.Location = new System.Drawing.Point(-8, -8);
            this.pnlPrincipal.Margin = new System.Windows.Forms.Padding(4);
            this.pnlPrincipal.Controls.SetChildIndex(this.picPrincipal, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnConfirma, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnFechar, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblCpfCnpj, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblInformacoes, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.tbDescricao, 0);
            // 
            // picPrincipal
            // 
            this.picPrincipal.BackColor = System.Drawing.Color.Transparent;
            this.picPrincipal.Controls.Add(this.lblVersao);
            this.picPrincipal.Margin = new System.Windows.Forms.Padding(4);
            // 
            // btnConfirma
            // 
            this.btnConfirma.Margin = new System.Windows.Forms.Padding(4);
            // 
            // lblVersao
            // 
            this.lblVersao.Location = new System.Drawing.Point(744, 1);
            this.lblVersao.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblVersao.Size = new System.Drawing.Size(313, 25);
            this.lblVersao.Text = "Vr: - IP:192.168.0.105";
            // 
            // lblInformacoes
            // 
            this.lblInformacoes.BackColor = System.Drawing.Color.Transparent;
            this.lblInformacoes.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold);
            this.lblInformacoes.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.lblInformacoes.Location = new System.Drawing.Point(20, 178);
            this.lblInformacoes.Name = "lblInformacoes";
            this.lblInformacoes.Size = new System.Drawing.Size(776, 38);
            this.lblInformacoes.TabIndex = 84;
            this.lblInformacoes.Text = "Informe a descrição do pagamento";
            this.lblInformacoes.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCpfCnpj
            // 
            this.lblCpfCnpj.BackColor = System.Drawing.Color.Transparent;
            this.lblCpfCnpj.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCpfCnpj.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.lblCpfCnpj.Location = new System.Drawing.Point(159, 274);
            this.lblCpfCnpj.Name = "lblCpfCnpj";
            this.lblCpfCnpj.Size = new System.Drawing.Size(176, 25);
            this.lblCpfCnpj.TabIndex = 83;
            this.lblCpfCnpj.Text = "Descrição:";
            this.lblCpfCnpj.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tbDescricao
            // 
            this.tbDescricao.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.tbDescricao.ForeColor = System.Drawing.Color.FromArgb(255, 178, 0);
            this.tbDescricao.Location = new System.Drawing.Point(341, 274);
            this.tbDescricao.Name = "tbDescricao";
            this.tbDescricao.Size = new System.Drawing.Size(183, 26);
            this.tbDescricao.TabIndex = 86;
            // 
            // frmDescricaoPagamento
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Name = "frmDescricaoPagamento";
            this.Text = "frmDescricaoPagamento";
            this.Load += new System.EventHandler(this.frmDescricaoPagamento_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmDescricaoPagamento_KeyDown);
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).EndInit();
            this.picPrincipal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxModelo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.TextBox tbDescricao;
        private System.Windows.Forms.Label lblInformacoes;
        private System.Windows.Forms.Label lblCpfCnpj;
    }
}
