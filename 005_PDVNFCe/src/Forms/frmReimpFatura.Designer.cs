namespace PDVNFCe.Forms
{
    partial class frmReimpFatura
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
            this.lblCodCli = new System.Windows.Forms.Label();
            this.txtCodCli = new System.Windows.Forms.TextBox();
            this.grvRecebimentos = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.grvRecebimentos)).BeginInit();
            this.SuspendLayout();
            this.lblTitulo.BackColor = System.Drawing.Color.Transparent;
            this.lblTitulo.Font = new System.Drawing.Font("Dosis", 22F, System.Drawing.FontStyle.Bold);
            this.lblTitulo.Location = new System.Drawing.Point(12, 90);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(776, 38);
            this.lblTitulo.TabIndex = 1;
            this.lblTitulo.Text = "Reimpressão de Recebimento de Fatura";
            this.lblTitulo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblCodCli.BackColor = System.Drawing.Color.Transparent;
            this.lblCodCli.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.lblCodCli.Location = new System.Drawing.Point(50, 143);
            this.lblCodCli.Name = "lblCodCli";
            this.lblCodCli.Size = new System.Drawing.Size(176, 25);
            this.lblCodCli.TabIndex = 2;
            this.lblCodCli.Text = "Cliente:";
            this.lblCodCli.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.txtCodCli.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.txtCodCli.Location = new System.Drawing.Point(232, 140);
            this.txtCodCli.Name = "txtCodCli";
            this.txtCodCli.Size = new System.Drawing.Size(100, 28);
            this.txtCodCli.TabIndex = 3;
            this.txtCodCli.MaxLength = 9;
            this.txtCodCli.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCodCli_KeyDown);
            this.txtCodCli.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCodCli_KeyPress);
            this.grvRecebimentos.Font = new System.Drawing.Font("Dosis", 9.75F);
            this.grvRecebimentos.Location = new System.Drawing.Point(50, 180);
            this.grvRecebimentos.Name = "grvRecebimentos";
            this.grvRecebimentos.Size = new System.Drawing.Size(700, 340);
            this.grvRecebimentos.TabIndex = 4;
            this.grvRecebimentos.AllowUserToAddRows = false;
            this.grvRecebimentos.AllowUserToDeleteRows = false;
            this.grvRecebimentos.ReadOnly = true;
            this.grvRecebimentos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grvRecebimentos.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grvRecebimentos.MultiSelect = false;
            // 
            // frmReimpFatura
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.lblCodCli);
            this.Controls.Add(this.txtCodCli);
            this.Controls.Add(this.grvRecebimentos);
            this.Name = "frmReimpFatura";
            this.Text = "frmReimpFatura";
            this.Controls.SetChildIndex(this.lblTitulo, 0);
            this.Controls.SetChildIndex(this.lblCodCli, 0);
            this.Controls.SetChildIndex(this.txtCodCli, 0);
            this.Controls.SetChildIndex(this.grvRecebimentos, 0);
            ((System.ComponentModel.ISupportInitialize)(this.grvRecebimentos)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.Label lblCodCli;
        private System.Windows.Forms.TextBox txtCodCli;
        private System.Windows.Forms.DataGridView grvRecebimentos;
    }
}
