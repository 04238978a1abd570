namespace PDVNFCe.Forms
{
    partial class frmRecbtoNCC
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
            this.lblCodNCC = new System.Windows.Forms.Label();
            this.txtCodNCC = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            this.lblTitulo.BackColor = System.Drawing.Color.Transparent;
            this.lblTitulo.Font = new System.Drawing.Font("Dosis", 22F, System.Drawing.FontStyle.Bold);
            this.lblTitulo.Location = new System.Drawing.Point(12, 120);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(776, 38);
            this.lblTitulo.TabIndex = 1;
            this.lblTitulo.Text = "Recebimento com NCC";
            this.lblTitulo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblRestante.BackColor = System.Drawing.Color.Transparent;
            this.lblRestante.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.lblRestante.Location = new System.Drawing.Point(12, 170);
            this.lblRestante.Name = "lblRestante";
            this.lblRestante.Size = new System.Drawing.Size(776, 25);
            this.lblRestante.TabIndex = 2;
            this.lblRestante.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblCodNCC.BackColor = System.Drawing.Color.Transparent;
            this.lblCodNCC.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.lblCodNCC.Location = new System.Drawing.Point(100, 233);
            this.lblCodNCC.Name = "lblCodNCC";
            this.lblCodNCC.Size = new System.Drawing.Size(176, 25);
            this.lblCodNCC.TabIndex = 3;
            this.lblCodNCC.Text = "Código da NCC:";
            this.lblCodNCC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.txtCodNCC.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.txtCodNCC.Location = new System.Drawing.Point(282, 230);
            this.txtCodNCC.Name = "txtCodNCC";
            this.txtCodNCC.Size = new System.Drawing.Size(150, 28);
            this.txtCodNCC.TabIndex = 4;
            this.txtCodNCC.MaxLength = 12;
            this.txtCodNCC.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCodNCC_KeyPress);
            // 
            // frmRecbtoNCC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.lblRestante);
            this.Controls.Add(this.lblCodNCC);
            this.Controls.Add(this.txtCodNCC);
            this.Name = "frmRecbtoNCC";
            this.Text = "frmRecbtoNCC";
            this.Controls.SetChildIndex(this.lblTitulo, 0);
            this.Controls.SetChildIndex(this.lblRestante, 0);
            this.Controls.SetChildIndex(this.lblCodNCC, 0);
            this.Controls.SetChildIndex(this.txtCodNCC, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.Label lblRestante;
        private System.Windows.Forms.Label lblCodNCC;
        private System.Windows.Forms.TextBox txtCodNCC;
    }
}
