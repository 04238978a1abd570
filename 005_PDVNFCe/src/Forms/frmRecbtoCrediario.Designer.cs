namespace PDVNFCe.Forms
{
    partial class frmRecbtoCrediario
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblTitulo = new System.Windows.Forms.Label();
            this.lblValor = new System.Windows.Forms.Label();
            this.lblQtMax = new System.Windows.Forms.Label();
            this.lblParcelas = new System.Windows.Forms.Label();
            this.txtParcelas = new System.Windows.Forms.TextBox();
            this.lstParcelas = new System.Windows.Forms.ListBox();
            this.lblSenha = new System.Windows.Forms.Label();
            this.txtSenha = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            this.lblTitulo.BackColor = System.Drawing.Color.Transparent;
            this.lblTitulo.Font = new System.Drawing.Font("Dosis", 22F, System.Drawing.FontStyle.Bold);
            this.lblTitulo.Location = new System.Drawing.Point(12, 90);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(776, 38);
            this.lblTitulo.TabIndex = 1;
            this.lblTitulo.Text = "Recebimento no Crediário";
            this.lblTitulo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblValor.BackColor = System.Drawing.Color.Transparent;
            this.lblValor.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.lblValor.Location = new System.Drawing.Point(12, 130);
            this.lblValor.Name = "lblValor";
            this.lblValor.Size = new System.Drawing.Size(776, 25);
            this.lblValor.TabIndex = 2;
            this.lblValor.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblQtMax.BackColor = System.Drawing.Color.Transparent;
            this.lblQtMax.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.lblQtMax.Location = new System.Drawing.Point(12, 160);
            this.lblQtMax.Name = "lblQtMax";
            this.lblQtMax.Size = new System.Drawing.Size(776, 25);
            this.lblQtMax.TabIndex = 3;
            this.lblQtMax.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblParcelas.BackColor = System.Drawing.Color.Transparent;
            this.lblParcelas.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.lblParcelas.Location = new System.Drawing.Point(100, 203);
            this.lblParcelas.Name = "lblParcelas";
            this.lblParcelas.Size = new System.Drawing.Size(176, 25);
            this.lblParcelas.TabIndex = 4;
            this.lblParcelas.Text = "Parcelas:";
            this.lblParcelas.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.txtParcelas.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.txtParcelas.Location = new System.Drawing.Point(282, 200);
            this.txtParcelas.Name = "txtParcelas";
            this.txtParcelas.Size = new System.Drawing.Size(50, 28);
            this.txtParcelas.TabIndex = 5;
            this.txtParcelas.MaxLength = 2;
            this.txtParcelas.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtParcelas_KeyPress);
            this.txtParcelas.TextChanged += new System.EventHandler(this.txtParcelas_TextChanged);
            this.lstParcelas.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.lstParcelas.Location = new System.Drawing.Point(282, 240);
            this.lstParcelas.Name = "lstParcelas";
            this.lstParcelas.Size = new System.Drawing.Size(300, 200);
            this.lstParcelas.TabIndex = 6;
            this.lblSenha.BackColor = System.Drawing.Color.Transparent;
            this.lblSenha.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.lblSenha.Location = new System.Drawing.Point(100, 463);
            this.lblSenha.Name = "lblSenha";
            this.lblSenha.Size = new System.Drawing.Size(176, 25);
            this.lblSenha.TabIndex = 7;
            this.lblSenha.Text = "Senha do cliente:";
            this.lblSenha.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.txtSenha.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.txtSenha.Location = new System.Drawing.Point(282, 460);
            this.txtSenha.Name = "txtSenha";
            this.txtSenha.Size = new System.Drawing.Size(150, 28);
            this.txtSenha.TabIndex = 8;
            this.txtSenha.PasswordChar = '•';
            // 
            // frmRecbtoCrediario
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.lblValor);
            this.Controls.Add(this.lblQtMax);
            this.Controls.Add(this.lblParcelas);
            this.Controls.Add(this.txtParcelas);
            this.Controls.Add(this.lstParcelas);
            this.Controls.Add(this.lblSenha);
            this.Controls.Add(this.txtSenha);
            this.Name = "frmRecbtoCrediario";
            this.Text = "frmRecbtoCrediario";
            this.Controls.SetChildIndex(this.lblTitulo, 0);
            this.Controls.SetChildIndex(this.lblValor, 0);
            this.Controls.SetChildIndex(this.lblQtMax, 0);
            this.Controls.SetChildIndex(this.lblParcelas, 0);
            this.Controls.SetChildIndex(this.txtParcelas, 0);
            this.Controls.SetChildIndex(this.lstParcelas, 0);
            this.Controls.SetChildIndex(this.lblSenha, 0);
            this.Controls.SetChildIndex(this.txtSenha, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.Label lblValor;
        private System.Windows.Forms.Label lblQtMax;
        private System.Windows.Forms.Label lblParcelas;
        private System.Windows.Forms.TextBox txtParcelas;
        private System.Windows.Forms.ListBox lstParcelas;
        private System.Windows.Forms.Label lblSenha;
        private System.Windows.Forms.TextBox txtSenha;
    }
}
