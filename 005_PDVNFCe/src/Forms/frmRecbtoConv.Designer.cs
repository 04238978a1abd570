namespace PDVNFCe.Forms
{
    partial class frmRecbtoConv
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
            this.lblVlrVenda = new System.Windows.Forms.Label();
            this.lblValor = new System.Windows.Forms.Label();
            this.txtValor = new System.Windows.Forms.TextBox();
            this.lblParcelas = new System.Windows.Forms.Label();
            this.txtParcelas = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            this.lblTitulo.BackColor = System.Drawing.Color.Transparent;
            this.lblTitulo.Font = new System.Drawing.Font("Dosis", 22F, System.Drawing.FontStyle.Bold);
            this.lblTitulo.Location = new System.Drawing.Point(12, 120);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(776, 38);
            this.lblTitulo.TabIndex = 1;
            this.lblTitulo.Text = "Recebimento em Convênio";
            this.lblTitulo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblVlrVenda.BackColor = System.Drawing.Color.Transparent;
            this.lblVlrVenda.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.lblVlrVenda.Location = new System.Drawing.Point(12, 170);
            this.lblVlrVenda.Name = "lblVlrVenda";
            this.lblVlrVenda.Size = new System.Drawing.Size(776, 25);
            this.lblVlrVenda.TabIndex = 2;
            this.lblVlrVenda.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblValor.BackColor = System.Drawing.Color.Transparent;
            this.lblValor.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.lblValor.Location = new System.Drawing.Point(100, 223);
            this.lblValor.Name = "lblValor";
            this.lblValor.Size = new System.Drawing.Size(176, 25);
            this.lblValor.TabIndex = 3;
            this.lblValor.Text = "Valor:";
            this.lblValor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.txtValor.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.txtValor.Location = new System.Drawing.Point(282, 220);
            this.txtValor.Name = "txtValor";
            this.txtValor.Size = new System.Drawing.Size(150, 28);
            this.txtValor.TabIndex = 4;
            this.txtValor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNumerico_KeyPress);
            this.lblParcelas.BackColor = System.Drawing.Color.Transparent;
            this.lblParcelas.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.lblParcelas.Location = new System.Drawing.Point(100, 263);
            this.lblParcelas.Name = "lblParcelas";
            this.lblParcelas.Size = new System.Drawing.Size(176, 25);
            this.lblParcelas.TabIndex = 5;
            this.lblParcelas.Text = "Parcelas:";
            this.lblParcelas.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.txtParcelas.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.txtParcelas.Location = new System.Drawing.Point(282, 260);
            this.txtParcelas.Name = "txtParcelas";
            this.txtParcelas.Size = new System.Drawing.Size(50, 28);
            this.txtParcelas.TabIndex = 6;
            this.txtParcelas.MaxLength = 2;
            this.txtParcelas.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNumerico_KeyPress);
            // 
            // frmRecbtoConv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.lblVlrVenda);
            this.Controls.Add(this.lblValor);
            this.Controls.Add(this.txtValor);
            this.Controls.Add(this.lblParcelas);
            this.Controls.Add(this.txtParcelas);
            this.Name = "frmRecbtoConv";
            this.Text = "frmRecbtoConv";
            this.Controls.SetChildIndex(this.lblTitulo, 0);
            this.Controls.SetChildIndex(this.lblVlrVenda, 0);
            this.Controls.SetChildIndex(this.lblValor, 0);
            this.Controls.SetChildIndex(this.txtValor, 0);
            this.Controls.SetChildIndex(this.lblParcelas, 0);
            this.Controls.SetChildIndex(this.txtParcelas, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.Label lblVlrVenda;
        private System.Windows.Forms.Label lblValor;
        private System.Windows.Forms.TextBox txtValor;
        private System.Windows.Forms.Label lblParcelas;
        private System.Windows.Forms.TextBox txtParcelas;
    }
}
