namespace PDVNFCe.Forms
{
    partial class frmVendedor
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

        private void InitializeComponent()
        {
            this.lblVendedor = new System.Windows.Forms.Label();
            this.txtCdVendedor = new System.Windows.Forms.TextBox();
            this.lblNmVendedor = new System.Windows.Forms.Label();
            this.pnlPrincipal.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.lblVendedor);
            this.pnlPrincipal.Controls.Add(this.txtCdVendedor);
            this.pnlPrincipal.Controls.Add(this.lblNmVendedor);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblVendedor, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtCdVendedor, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblNmVendedor, 0);
            // 
            // lblVendedor
            // 
            this.lblVendedor.BackColor = System.Drawing.Color.White;
            this.lblVendedor.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVendedor.ForeColor = System.Drawing.Color.Navy;
            this.lblVendedor.Location = new System.Drawing.Point(60, 200);
            this.lblVendedor.Name = "lblVendedor";
            this.lblVendedor.Size = new System.Drawing.Size(200, 18);
            this.lblVendedor.TabIndex = 1;
            this.lblVendedor.Text = "Vendedor";
            // 
            // txtCdVendedor
            // 
            this.txtCdVendedor.BackColor = System.Drawing.Color.White;
            this.txtCdVendedor.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCdVendedor.ForeColor = System.Drawing.Color.Navy;
            this.txtCdVendedor.Location = new System.Drawing.Point(270, 200);
            this.txtCdVendedor.Name = "txtCdVendedor";
            this.txtCdVendedor.Size = new System.Drawing.Size(116, 18);
            this.txtCdVendedor.TabIndex = 2;
            this.txtCdVendedor.MaxLength = 9;
            this.txtCdVendedor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCdVendedor_KeyPress);
            this.txtCdVendedor.Leave += new System.EventHandler(this.txtCdVendedor_Leave);
            // 
            // lblNmVendedor
            // 
            this.lblNmVendedor.BackColor = System.Drawing.Color.White;
            this.lblNmVendedor.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNmVendedor.ForeColor = System.Drawing.Color.Navy;
            this.lblNmVendedor.Location = new System.Drawing.Point(400, 200);
            this.lblNmVendedor.Name = "lblNmVendedor";
            this.lblNmVendedor.Size = new System.Drawing.Size(340, 18);
            this.lblNmVendedor.TabIndex = 3;
            this.lblNmVendedor.Text = "";
            // 
            // frmVendedor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ButtonConfirma = true;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Name = "frmVendedor";
            this.Text = "Vendedor";
            this.Load += new System.EventHandler(this.frmVendedor_Load);
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblVendedor;
        private System.Windows.Forms.TextBox txtCdVendedor;
        private System.Windows.Forms.Label lblNmVendedor;
    }
}
