namespace PDVNFCe.Forms
{
    partial class frmLiberaDesc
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLiberaDesc));
            this.lblPercDesc = new System.Windows.Forms.Label();
            this.lblNmVendedor = new System.Windows.Forms.Label();
            this.txtCdVendedor = new System.Windows.Forms.TextBox();
            this.txtSenha = new System.Windows.Forms.TextBox();
            this.pnlPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.lblPercDesc);
            this.pnlPrincipal.Controls.Add(this.lblNmVendedor);
            this.pnlPrincipal.Controls.Add(this.txtCdVendedor);
            this.pnlPrincipal.Controls.Add(this.txtSenha);
            this.pnlPrincipal.Location = new System.Drawing.Point(7, 7);
            this.pnlPrincipal.Controls.SetChildIndex(this.picPrincipal, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnConfirma, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtSenha, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtCdVendedor, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblNmVendedor, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblPercDesc, 0);
            // 
            // picPrincipal
            // 
            this.picPrincipal.BackColor = System.Drawing.Color.Transparent;
            this.picPrincipal.Image = ((System.Drawing.Image)(resources.GetObject("picPrincipal.Image")));
            // 
            // lblPercDesc
            // 
            this.lblPercDesc.BackColor = System.Drawing.Color.White;
            this.lblPercDesc.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPercDesc.ForeColor = System.Drawing.Color.Navy;
            this.lblPercDesc.Location = new System.Drawing.Point(290, 199);
            this.lblPercDesc.Name = "lblPercDesc";
            this.lblPercDesc.Size = new System.Drawing.Size(115, 16);
            this.lblPercDesc.TabIndex = 19;
            this.lblPercDesc.Text = "0,00";
            this.lblPercDesc.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblNmVendedor
            // 
            this.lblNmVendedor.BackColor = System.Drawing.Color.White;
            this.lblNmVendedor.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNmVendedor.ForeColor = System.Drawing.Color.Navy;
            this.lblNmVendedor.Location = new System.Drawing.Point(284, 251);
            this.lblNmVendedor.Name = "lblNmVendedor";
            this.lblNmVendedor.Size = new System.Drawing.Size(470, 15);
            this.lblNmVendedor.TabIndex = 21;
            this.lblNmVendedor.Text = "Nome do vendedor";
            // 
            // txtCdVendedor
            // 
            this.txtCdVendedor.BackColor = System.Drawing.Color.White;
            this.txtCdVendedor.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtCdVendedor.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCdVendedor.ForeColor = System.Drawing.Color.Navy;
            this.txtCdVendedor.Location = new System.Drawing.Point(284, 224);
            this.txtCdVendedor.MaxLength = 9;
            this.txtCdVendedor.Name = "txtCdVendedor";
            this.txtCdVendedor.Size = new System.Drawing.Size(116, 15);
            this.txtCdVendedor.TabIndex = 20;
            this.txtCdVendedor.Text = "000000";
            this.txtCdVendedor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtCdVendedor.Enter += new System.EventHandler(this.txtCdVendedor_Enter);
            this.txtCdVendedor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCdVendedor_KeyPress);
            this.txtCdVendedor.Leave += new System.EventHandler(this.txtCdVendedor_Leave);
            // 
            // txtSenha
            // 
            this.txtSenha.BackColor = System.Drawing.Color.White;
            this.txtSenha.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSenha.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSenha.ForeColor = System.Drawing.Color.Navy;
            this.txtSenha.Location = new System.Drawing.Point(286, 278);
            this.txtSenha.MaxLength = 40;
            this.txtSenha.Name = "txtSenha";
            this.txtSenha.PasswordChar = '*';
            this.txtSenha.Size = new System.Drawing.Size(116, 15);
            this.txtSenha.TabIndex = 22;
            this.txtSenha.Text = "123456";
            this.txtSenha.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtSenha.Enter += new System.EventHandler(this.txtSenha_Enter);
            // 
            // frmLiberaDesc
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ButtonConfirma = true;
            this.ClientSize = new System.Drawing.Size(831, 631);
            this.Name = "frmLiberaDesc";
            this.Load += new System.EventHandler(this.frmLiberaDesc_Load);
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblPercDesc;
        private System.Windows.Forms.Label lblNmVendedor;
        private System.Windows.Forms.TextBox txtCdVendedor;
        private System.Windows.Forms.TextBox txtSenha;
    }
}
