namespace PDVNFCe.Forms
{
    partial class frmAbrirVendaFidel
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
            this.lblNrVenda = new System.Windows.Forms.Label();
            this.lblCartao = new System.Windows.Forms.Label();
            this.txtCartao = new System.Windows.Forms.TextBox();
            this.pnlPrincipal.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.lblVenda);
            this.pnlPrincipal.Controls.Add(this.lblNrVenda);
            this.pnlPrincipal.Controls.Add(this.lblCartao);
            this.pnlPrincipal.Controls.Add(this.txtCartao);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblVenda, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblNrVenda, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblCartao, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtCartao, 0);
            // 
            // lblVenda
            // 
            this.lblVenda.BackColor = System.Drawing.Color.White;
            this.lblVenda.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVenda.ForeColor = System.Drawing.Color.Navy;
            this.lblVenda.Location = new System.Drawing.Point(60, 190);
            this.lblVenda.Name = "lblVenda";
            this.lblVenda.Size = new System.Drawing.Size(200, 18);
            this.lblVenda.TabIndex = 1;
            this.lblVenda.Text = "Venda";
            // 
            // lblNrVenda
            // 
            this.lblNrVenda.BackColor = System.Drawing.Color.White;
            this.lblNrVenda.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNrVenda.ForeColor = System.Drawing.Color.Navy;
            this.lblNrVenda.Location = new System.Drawing.Point(270, 190);
            this.lblNrVenda.Name = "lblNrVenda";
            this.lblNrVenda.Size = new System.Drawing.Size(200, 18);
            this.lblNrVenda.TabIndex = 2;
            this.lblNrVenda.Text = "";
            // 
            // lblCartao
            // 
            this.lblCartao.BackColor = System.Drawing.Color.White;
            this.lblCartao.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCartao.ForeColor = System.Drawing.Color.Navy;
            this.lblCartao.Location = new System.Drawing.Point(60, 230);
            this.lblCartao.Name = "lblCartao";
            this.lblCartao.Size = new System.Drawing.Size(200, 18);
            this.lblCartao.TabIndex = 3;
            this.lblCartao.Text = "Cartão / CPF";
            // 
            // txtCartao
            // 
            this.txtCartao.BackColor = System.Drawing.Color.White;
            this.txtCartao.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCartao.ForeColor = System.Drawing.Color.Navy;
            this.txtCartao.Location = new System.Drawing.Point(270, 230);
            this.txtCartao.Name = "txtCartao";
            this.txtCartao.Size = new System.Drawing.Size(200, 18);
            this.txtCartao.TabIndex = 4;
            this.txtCartao.MaxLength = 20;
            this.txtCartao.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCartao_KeyPress);
            // 
            // frmAbrirVendaFidel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ButtonConfirma = true;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Name = "frmAbrirVendaFidel";
            this.Text = "Venda fidelidade";
            this.Load += new System.EventHandler(this.frmAbrirVendaFidel_Load);
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblVenda;
        private System.Windows.Forms.Label lblNrVenda;
        private System.Windows.Forms.Label lblCartao;
        private System.Windows.Forms.TextBox txtCartao;
    }
}
