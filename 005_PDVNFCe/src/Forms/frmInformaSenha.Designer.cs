namespace PDVNFCe.Forms
{
    partial class frmInformaSenha
    {
        /// <summary>
        /// Variável de designer necessária.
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
        /// Método necessário para suporte do Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblInformacoes = new System.Windows.Forms.Label();
            this.lblCpfCnpj = new System.Windows.Forms.Label();
            this.TbSenha = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.pnlPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).BeginInit();
            this.picPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxModelo)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Location = new System.Drawing.Point(-8, -8);
            // 
            // picPrincipal
            // 
            this.picPrincipal.BackColor = System.Drawing.Color.Transparent;
            this.picPrincipal.Controls.Add(this.lblVersao);
            this.lblVersao.Location = new System.Drawing.Point(558, 1);
            this.lblVersao.Text = "Vr: - IP:192.168.2.102";
            // 
            // lblInformacoes
            // 
            this.lblInformacoes.BackColor = System.Drawing.Color.Transparent;
            this.lblInformacoes.Font = new System.Drawing.Font("Dosis", 22F, System.Drawing.FontStyle.Bold);
            this.lblInformacoes.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.lblInformacoes.Location = new System.Drawing.Point(12, 140);
            this.lblInformacoes.Name = "lblInformacoes";
            this.lblInformacoes.Size = new System.Drawing.Size(776, 38);
            this.lblInformacoes.TabIndex = 84;
            this.lblInformacoes.Text = "Informe a senha do cliente";
            this.lblInformacoes.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCpfCnpj
            // 
            this.lblCpfCnpj.BackColor = System.Drawing.Color.Transparent;
            this.lblCpfCnpj.Font = new System.Drawing.Font("Dosis", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCpfCnpj.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.lblCpfCnpj.Location = new System.Drawing.Point(151, 236);
            this.lblCpfCnpj.Name = "lblCpfCnpj";
            this.lblCpfCnpj.Size = new System.Drawing.Size(176, 25);
            this.lblCpfCnpj.TabIndex = 83;
            this.lblCpfCnpj.Text = "Senha:";
            this.lblCpfCnpj.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbSenha
            // 
            this.TbSenha.BackColor = System.Drawing.SystemColors.Control;
            this.TbSenha.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.TbSenha.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(178)))), ((int)(((byte)(0)))));
            this.TbSenha.Location = new System.Drawing.Point(333, 233);
            this.TbSenha.Name = "TbSenha";
            this.TbSenha.PasswordChar = '•';
            this.TbSenha.Size = new System.Drawing.Size(183, 28);
            this.TbSenha.TabIndex = 85;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Dosis", 22F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.label1.Location = new System.Drawing.Point(20, 179);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(776, 38);
            this.label1.TabIndex = 84;
            this.label1.Text = "Informe a senha do cliente";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Dosis", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.label2.Location = new System.Drawing.Point(159, 275);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(176, 25);
            this.label2.TabIndex = 83;
            this.label2.Text = "Senha:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // frmInformaSenha
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.TbSenha);
            this.Controls.Add(this.lblCpfCnpj);
            this.Controls.Add(this.lblInformacoes);
            this.Name = "frmInformaSenha";
            this.Text = "frmInformaSenha";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmInformaSenha_KeyDown);
            this.Controls.SetChildIndex(this.pictureBoxModelo, 0);
            this.Controls.SetChildIndex(this.pnlPrincipal, 0);
            this.Controls.SetChildIndex(this.lblInformacoes, 0);
            this.Controls.SetChildIndex(this.lblCpfCnpj, 0);
            this.Controls.SetChildIndex(this.TbSenha, 0);
            this.pnlPrincipal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).EndInit();
            this.picPrincipal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxModelo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label lblInformacoes;
        private System.Windows.Forms.Label lblCpfCnpj;
        private System.Windows.Forms.TextBox TbSenha;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
    }
}
