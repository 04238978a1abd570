namespace PDVNFCe.Forms
{
    partial class frmDescontoVerba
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
            this.lblProduto = new System.Windows.Forms.Label();
            this.lblPreco = new System.Windows.Forms.Label();
            this.lblVlrItem = new System.Windows.Forms.Label();
            this.lblLimite = new System.Windows.Forms.Label();
            this.lblPercLimite = new System.Windows.Forms.Label();
            this.lblPerc = new System.Windows.Forms.Label();
            this.txtPercDesc = new System.Windows.Forms.TextBox();
            this.pnlPrincipal.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.lblProduto);
            this.pnlPrincipal.Controls.Add(this.lblPreco);
            this.pnlPrincipal.Controls.Add(this.lblVlrItem);
            this.pnlPrincipal.Controls.Add(this.lblLimite);
            this.pnlPrincipal.Controls.Add(this.lblPercLimite);
            this.pnlPrincipal.Controls.Add(this.lblPerc);
            this.pnlPrincipal.Controls.Add(this.txtPercDesc);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblProduto, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblPreco, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblVlrItem, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblLimite, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblPercLimite, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblPerc, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtPercDesc, 0);
            // 
            // lblProduto
            // 
            this.lblProduto.BackColor = System.Drawing.Color.White;
            this.lblProduto.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProduto.ForeColor = System.Drawing.Color.Navy;
            this.lblProduto.Location = new System.Drawing.Point(60, 150);
            this.lblProduto.Name = "lblProduto";
            this.lblProduto.Size = new System.Drawing.Size(680, 20);
            this.lblProduto.TabIndex = 1;
            this.lblProduto.Text = "";
            // 
            // lblPreco
            // 
            this.lblPreco.BackColor = System.Drawing.Color.White;
            this.lblPreco.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPreco.ForeColor = System.Drawing.Color.Navy;
            this.lblPreco.Location = new System.Drawing.Point(60, 190);
            this.lblPreco.Name = "lblPreco";
            this.lblPreco.Size = new System.Drawing.Size(200, 18);
            this.lblPreco.TabIndex = 2;
            this.lblPreco.Text = "Preço unitário";
            // 
            // lblVlrItem
            // 
            this.lblVlrItem.BackColor = System.Drawing.Color.White;
            this.lblVlrItem.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVlrItem.ForeColor = System.Drawing.Color.Navy;
            this.lblVlrItem.Location = new System.Drawing.Point(270, 190);
            this.lblVlrItem.Name = "lblVlrItem";
            this.lblVlrItem.Size = new System.Drawing.Size(116, 18);
            this.lblVlrItem.TabIndex = 3;
            this.lblVlrItem.Text = "";
            // 
            // lblLimite
            // 
            this.lblLimite.BackColor = System.Drawing.Color.White;
            this.lblLimite.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLimite.ForeColor = System.Drawing.Color.Navy;
            this.lblLimite.Location = new System.Drawing.Point(60, 230);
            this.lblLimite.Name = "lblLimite";
            this.lblLimite.Size = new System.Drawing.Size(200, 18);
            this.lblLimite.TabIndex = 4;
            this.lblLimite.Text = "% Máximo";
            // 
            // lblPercLimite
            // 
            this.lblPercLimite.BackColor = System.Drawing.Color.White;
            this.lblPercLimite.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPercLimite.ForeColor = System.Drawing.Color.Navy;
            this.lblPercLimite.Location = new System.Drawing.Point(270, 230);
            this.lblPercLimite.Name = "lblPercLimite";
            this.lblPercLimite.Size = new System.Drawing.Size(116, 18);
            this.lblPercLimite.TabIndex = 5;
            this.lblPercLimite.Text = "";
            // 
            // lblPerc
            // 
            this.lblPerc.BackColor = System.Drawing.Color.White;
            this.lblPerc.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPerc.ForeColor = System.Drawing.Color.Navy;
            this.lblPerc.Location = new System.Drawing.Point(60, 270);
            this.lblPerc.Name = "lblPerc";
            this.lblPerc.Size = new System.Drawing.Size(200, 18);
            this.lblPerc.TabIndex = 6;
            this.lblPerc.Text = "% Desconto";
            // 
            // txtPercDesc
            // 
            this.txtPercDesc.BackColor = System.Drawing.Color.White;
            this.txtPercDesc.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPercDesc.ForeColor = System.Drawing.Color.Navy;
            this.txtPercDesc.Location = new System.Drawing.Point(270, 270);
            this.txtPercDesc.Name = "txtPercDesc";
            this.txtPercDesc.Size = new System.Drawing.Size(116, 18);
            this.txtPercDesc.TabIndex = 7;
            this.txtPercDesc.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPercDesc_KeyPress);
            // 
            // frmDescontoVerba
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ButtonConfirma = true;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Name = "frmDescontoVerba";
            this.Text = "Desconto de verba";
            this.Load += new System.EventHandler(this.frmDescontoVerba_Load);
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblProduto;
        private System.Windows.Forms.Label lblPreco;
        private System.Windows.Forms.Label lblVlrItem;
        private System.Windows.Forms.Label lblLimite;
        private System.Windows.Forms.Label lblPercLimite;
        private System.Windows.Forms.Label lblPerc;
        private System.Windows.Forms.TextBox txtPercDesc;
    }
}
