namespace PDVNFCe.Forms
{
    partial class frmAbrirVenda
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
            this.lblCli = new System.Windows.Forms.Label();
            this.txtCdCli = new System.Windows.Forms.TextBox();
            this.lblNmCli = new System.Windows.Forms.Label();
            this.lblConv = new System.Windows.Forms.Label();
            this.txtCdConv = new System.Windows.Forms.TextBox();
            this.lblDsConv = new System.Windows.Forms.Label();
            this.lblCartao = new System.Windows.Forms.Label();
            this.txtCartaoFidelidade = new System.Windows.Forms.TextBox();
            this.pnlPrincipal.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.lblCli);
            this.pnlPrincipal.Controls.Add(this.txtCdCli);
            this.pnlPrincipal.Controls.Add(this.lblNmCli);
            this.pnlPrincipal.Controls.Add(this.lblConv);
            this.pnlPrincipal.Controls.Add(this.txtCdConv);
            this.pnlPrincipal.Controls.Add(this.lblDsConv);
            this.pnlPrincipal.Controls.Add(this.lblCartao);
            this.pnlPrincipal.Controls.Add(this.txtCartaoFidelidade);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblCli, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtCdCli, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblNmCli, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblConv, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtCdConv, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblDsConv, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblCartao, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtCartaoFidelidade, 0);
            // 
            // lblCli
            // 
            this.lblCli.BackColor = System.Drawing.Color.White;
            this.lblCli.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCli.ForeColor = System.Drawing.Color.Navy;
            this.lblCli.Location = new System.Drawing.Point(60, 170);
            this.lblCli.Name = "lblCli";
            this.lblCli.Size = new System.Drawing.Size(200, 18);
            this.lblCli.TabIndex = 1;
            this.lblCli.Text = "Cliente";
            // 
            // txtCdCli
            // 
            this.txtCdCli.BackColor = System.Drawing.Color.White;
            this.txtCdCli.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCdCli.ForeColor = System.Drawing.Color.Navy;
            this.txtCdCli.Location = new System.Drawing.Point(270, 170);
            this.txtCdCli.Name = "txtCdCli";
            this.txtCdCli.Size = new System.Drawing.Size(116, 18);
            this.txtCdCli.TabIndex = 2;
            this.txtCdCli.MaxLength = 9;
            this.txtCdCli.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNumeros_KeyPress);
            this.txtCdCli.Leave += new System.EventHandler(this.txtCdCli_Leave);
            // 
            // lblNmCli
            // 
            this.lblNmCli.BackColor = System.Drawing.Color.White;
            this.lblNmCli.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNmCli.ForeColor = System.Drawing.Color.Navy;
            this.lblNmCli.Location = new System.Drawing.Point(400, 170);
            this.lblNmCli.Name = "lblNmCli";
            this.lblNmCli.Size = new System.Drawing.Size(340, 18);
            this.lblNmCli.TabIndex = 3;
            this.lblNmCli.Text = "";
            // 
            // lblConv
            // 
            this.lblConv.BackColor = System.Drawing.Color.White;
            this.lblConv.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblConv.ForeColor = System.Drawing.Color.Navy;
            this.lblConv.Location = new System.Drawing.Point(60, 210);
            this.lblConv.Name = "lblConv";
            this.lblConv.Size = new System.Drawing.Size(200, 18);
            this.lblConv.TabIndex = 4;
            this.lblConv.Text = "Convênio";
            // 
            // txtCdConv
            // 
            this.txtCdConv.BackColor = System.Drawing.Color.White;
            this.txtCdConv.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCdConv.ForeColor = System.Drawing.Color.Navy;
            this.txtCdConv.Location = new System.Drawing.Point(270, 210);
            this.txtCdConv.Name = "txtCdConv";
            this.txtCdConv.Size = new System.Drawing.Size(116, 18);
            this.txtCdConv.TabIndex = 5;
            this.txtCdConv.MaxLength = 9;
            this.txtCdConv.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNumeros_KeyPress);
            this.txtCdConv.Leave += new System.EventHandler(this.txtCdConv_Leave);
            // 
            // lblDsConv
            // 
            this.lblDsConv.BackColor = System.Drawing.Color.White;
            this.lblDsConv.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDsConv.ForeColor = System.Drawing.Color.Navy;
            this.lblDsConv.Location = new System.Drawing.Point(400, 210);
            this.lblDsConv.Name = "lblDsConv";
            this.lblDsConv.Size = new System.Drawing.Size(340, 18);
            this.lblDsConv.TabIndex = 6;
            this.lblDsConv.Text = "";
            // 
            // lblCartao
            // 
            this.lblCartao.BackColor = System.Drawing.Color.White;
            this.lblCartao.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCartao.ForeColor = System.Drawing.Color.Navy;
            this.lblCartao.Location = new System.Drawing.Point(60, 250);
            this.lblCartao.Name = "lblCartao";
            this.lblCartao.Size = new System.Drawing.Size(200, 18);
            this.lblCartao.TabIndex = 7;
            this.lblCartao.Text = "Cartão fidelidade";
            // 
            // txtCartaoFidelidade
            // 
            this.txtCartaoFidelidade.BackColor = System.Drawing.Color.White;
            this.txtCartaoFidelidade.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCartaoFidelidade.ForeColor = System.Drawing.Color.Navy;
            this.txtCartaoFidelidade.Location = new System.Drawing.Point(270, 250);
            this.txtCartaoFidelidade.Name = "txtCartaoFidelidade";
            this.txtCartaoFidelidade.Size = new System.Drawing.Size(200, 18);
            this.txtCartaoFidelidade.TabIndex = 8;
            this.txtCartaoFidelidade.MaxLength = 20;
            this.txtCartaoFidelidade.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNumeros_KeyPress);
            // 
            // frmAbrirVenda
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ButtonConfirma = true;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Name = "frmAbrirVenda";
            this.Text = "Abertura de venda";
            this.Load += new System.EventHandler(this.frmAbrirVenda_Load);
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblCli;
        private System.Windows.Forms.TextBox txtCdCli;
        private System.Windows.Forms.Label lblNmCli;
        private System.Windows.Forms.Label lblConv;
        private System.Windows.Forms.TextBox txtCdConv;
        private System.Windows.Forms.Label lblDsConv;
        private System.Windows.Forms.Label lblCartao;
        private System.Windows.Forms.TextBox txtCartaoFidelidade;
    }
}
