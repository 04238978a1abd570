namespace PDVNFCe.Forms
{
    partial class frmCancelVenda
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
            this.lblTitulo = new System.Windows.Forms.Label();
            this.lblVenda = new System.Windows.Forms.Label();
            this.lblNrVenda = new System.Windows.Forms.Label();
            this.lblValor = new System.Windows.Forms.Label();
            this.lblVlrVenda = new System.Windows.Forms.Label();
            this.pnlPrincipal.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.lblTitulo);
            this.pnlPrincipal.Controls.Add(this.lblVenda);
            this.pnlPrincipal.Controls.Add(this.lblNrVenda);
            this.pnlPrincipal.Controls.Add(this.lblValor);
            this.pnlPrincipal.Controls.Add(this.lblVlrVenda);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblTitulo, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblVenda, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblNrVenda, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblValor, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblVlrVenda, 0);
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = System.Drawing.Color.White;
            this.lblTitulo.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitulo.ForeColor = System.Drawing.Color.Navy;
            this.lblTitulo.Location = new System.Drawing.Point(60, 150);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(680, 20);
            this.lblTitulo.TabIndex = 1;
            this.lblTitulo.Text = "Confirma o cancelamento da venda em andamento? (F2)";
            // 
            // lblVenda
            // 
            this.lblVenda.BackColor = System.Drawing.Color.White;
            this.lblVenda.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVenda.ForeColor = System.Drawing.Color.Navy;
            this.lblVenda.Location = new System.Drawing.Point(60, 200);
            this.lblVenda.Name = "lblVenda";
            this.lblVenda.Size = new System.Drawing.Size(200, 18);
            this.lblVenda.TabIndex = 2;
            this.lblVenda.Text = "Venda";
            // 
            // lblNrVenda
            // 
            this.lblNrVenda.BackColor = System.Drawing.Color.White;
            this.lblNrVenda.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNrVenda.ForeColor = System.Drawing.Color.Navy;
            this.lblNrVenda.Location = new System.Drawing.Point(270, 200);
            this.lblNrVenda.Name = "lblNrVenda";
            this.lblNrVenda.Size = new System.Drawing.Size(200, 18);
            this.lblNrVenda.TabIndex = 3;
            this.lblNrVenda.Text = "";
            // 
            // lblValor
            // 
            this.lblValor.BackColor = System.Drawing.Color.White;
            this.lblValor.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblValor.ForeColor = System.Drawing.Color.Navy;
            this.lblValor.Location = new System.Drawing.Point(60, 240);
            this.lblValor.Name = "lblValor";
            this.lblValor.Size = new System.Drawing.Size(200, 18);
            this.lblValor.TabIndex = 4;
            this.lblValor.Text = "Valor";
            // 
            // lblVlrVenda
            // 
            this.lblVlrVenda.BackColor = System.Drawing.Color.White;
            this.lblVlrVenda.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVlrVenda.ForeColor = System.Drawing.Color.Navy;
            this.lblVlrVenda.Location = new System.Drawing.Point(270, 240);
            this.lblVlrVenda.Name = "lblVlrVenda";
            this.lblVlrVenda.Size = new System.Drawing.Size(200, 18);
            this.lblVlrVenda.TabIndex = 5;
            this.lblVlrVenda.Text = "";
            // 
            // frmCancelVenda
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ButtonConfirma = true;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Name = "frmCancelVenda";
            this.Text = "Cancelamento da venda";
            this.Load += new System.EventHandler(this.frmCancelVenda_Load);
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.Label lblVenda;
        private System.Windows.Forms.Label lblNrVenda;
        private System.Windows.Forms.Label lblValor;
        private System.Windows.Forms.Label lblVlrVenda;
    }
}
