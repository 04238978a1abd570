namespace PDVNFCe.Forms
{
    partial class frmRecebtoValeCompras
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
            this.lblRestante = new System.Windows.Forms.Label();
            this.grvVales = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.grvVales)).BeginInit();
            this.SuspendLayout();
            this.lblTitulo.BackColor = System.Drawing.Color.Transparent;
            this.lblTitulo.Font = new System.Drawing.Font("Dosis", 22F, System.Drawing.FontStyle.Bold);
            this.lblTitulo.Location = new System.Drawing.Point(12, 90);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(776, 38);
            this.lblTitulo.TabIndex = 1;
            this.lblTitulo.Text = "Recebimento com Vale Compras";
            this.lblTitulo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblRestante.BackColor = System.Drawing.Color.Transparent;
            this.lblRestante.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.lblRestante.Location = new System.Drawing.Point(12, 130);
            this.lblRestante.Name = "lblRestante";
            this.lblRestante.Size = new System.Drawing.Size(776, 25);
            this.lblRestante.TabIndex = 2;
            this.lblRestante.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.grvVales.Font = new System.Drawing.Font("Dosis", 9.75F);
            this.grvVales.Location = new System.Drawing.Point(100, 170);
            this.grvVales.Name = "grvVales";
            this.grvVales.Size = new System.Drawing.Size(600, 330);
            this.grvVales.TabIndex = 3;
            this.grvVales.AllowUserToAddRows = false;
            this.grvVales.AllowUserToDeleteRows = false;
            this.grvVales.ReadOnly = true;
            this.grvVales.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grvVales.MultiSelect = false;
            this.grvVales.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            // 
            // frmRecebtoValeCompras
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.lblRestante);
            this.Controls.Add(this.grvVales);
            this.Name = "frmRecebtoValeCompras";
            this.Text = "frmRecebtoValeCompras";
            this.Load += new System.EventHandler(this.frmRecebtoValeCompras_Load);
            this.Controls.SetChildIndex(this.lblTitulo, 0);
            this.Controls.SetChildIndex(this.lblRestante, 0);
            this.Controls.SetChildIndex(this.grvVales, 0);
            ((System.ComponentModel.ISupportInitialize)(this.grvVales)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.Label lblRestante;
        private System.Windows.Forms.DataGridView grvVales;
    }
}
