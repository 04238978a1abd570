namespace PDVNFCe.Forms
{
    partial class frmDescVenda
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
            this.lblVenda = new System.Windows.Forms.Label();
            this.lblVlrVenda = new System.Windows.Forms.Label();
            this.lblPerc = new System.Windows.Forms.Label();
            this.txtPercDesc = new System.Windows.Forms.TextBox();
            this.lblValor = new System.Windows.Forms.Label();
            this.txtVlrDesc = new System.Windows.Forms.TextBox();
            this.pnlPrincipal.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.lblVenda);
            this.pnlPrincipal.Controls.Add(this.lblVlrVenda);
            this.pnlPrincipal.Controls.Add(this.lblPerc);
            this.pnlPrincipal.Controls.Add(this.txtPercDesc);
            this.pnlPrincipal.Controls.Add(this.lblValor);
            this.pnlPrincipal.Controls.Add(this.txtVlrDesc);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblVenda, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblVlrVenda, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblPerc, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtPercDesc, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblValor, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtVlrDesc, 0);
            // 
            // lblVenda
            // 
            this.lblVenda.BackColor = System.Drawing.Color.White;
            this.lblVenda.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVenda.ForeColor = System.Drawing.Color.Navy;
            this.lblVenda.Location = new System.Drawing.Point(60, 180);
            this.lblVenda.Name = "lblVenda";
            this.lblVenda.Size = new System.Drawing.Size(200, 18);
            this.lblVenda.TabIndex = 1;
            this.lblVenda.Text = "Valor da venda";
            // 
            // lblVlrVenda
            // 
            this.lblVlrVenda.BackColor = System.Drawing.Color.White;
            this.lblVlrVenda.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVlrVenda.ForeColor = System.Drawing.Color.Navy;
            this.lblVlrVenda.Location = new System.Drawing.Point(270, 180);
            this.lblVlrVenda.Name = "lblVlrVenda";
            this.lblVlrVenda.Size = new System.Drawing.Size(116, 18);
            this.lblVlrVenda.TabIndex = 2;
            this.lblVlrVenda.Text = "";
            // 
            // lblPerc
            // 
            this.lblPerc.BackColor = System.Drawing.Color.White;
            this.lblPerc.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPerc.ForeColor = System.Drawing.Color.Navy;
            this.lblPerc.Location = new System.Drawing.Point(60, 220);
            this.lblPerc.Name = "lblPerc";
            this.lblPerc.Size = new System.Drawing.Size(200, 18);
            this.lblPerc.TabIndex = 3;
            this.lblPerc.Text = "% Desconto";
            // 
            // txtPercDesc
            // 
            this.txtPercDesc.BackColor = System.Drawing.Color.White;
            this.txtPercDesc.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPercDesc.ForeColor = System.Drawing.Color.Navy;
            this.txtPercDesc.Location = new System.Drawing.Point(270, 220);
            this.txtPercDesc.Name = "txtPercDesc";
            this.txtPercDesc.Size = new System.Drawing.Size(116, 18);
            this.txtPercDesc.TabIndex = 4;
            this.txtPercDesc.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValor_KeyPress);
            this.txtPercDesc.Leave += new System.EventHandler(this.txtPercDesc_Leave);
            // 
            // lblValor
            // 
            this.lblValor.BackColor = System.Drawing.Color.White;
            this.lblValor.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblValor.ForeColor = System.Drawing.Color.Navy;
            this.lblValor.Location = new System.Drawing.Point(60, 260);
            this.lblValor.Name = "lblValor";
            this.lblValor.Size = new System.Drawing.Size(200, 18);
            this.lblValor.TabIndex = 5;
            this.lblValor.Text = "Valor do desconto";
            // 
            // txtVlrDesc
            // 
            this.txtVlrDesc.BackColor = System.Drawing.Color.White;
            this.txtVlrDesc.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtVlrDesc.ForeColor = System.Drawing.Color.Navy;
            this.txtVlrDesc.Location = new System.Drawing.Point(270, 260);
            this.txtVlrDesc.Name = "txtVlrDesc";
            this.txtVlrDesc.Size = new System.Drawing.Size(116, 18);
            this.txtVlrDesc.TabIndex = 6;
            this.txtVlrDesc.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValor_KeyPress);
            this.txtVlrDesc.Leave += new System.EventHandler(this.txtVlrDesc_Leave);
            // 
            // frmDescVenda
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ButtonConfirma = true;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Name = "frmDescVenda";
            this.Text = "Desconto na venda";
            this.Load += new System.EventHandler(this.frmDescVenda_Load);
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblVenda;
        private System.Windows.Forms.Label lblVlrVenda;
        private System.Windows.Forms.Label lblPerc;
        private System.Windows.Forms.TextBox txtPercDesc;
        private System.Windows.Forms.Label lblValor;
        private System.Windows.Forms.TextBox txtVlrDesc;
    }
}
