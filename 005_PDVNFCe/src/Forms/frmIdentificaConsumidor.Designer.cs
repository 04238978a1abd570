namespace PDVNFCe.Forms
{
    partial class frmIdentificaConsumidor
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
            this.lblObrigatorio = new System.Windows.Forms.Label();
            this.lblCgcCpf = new System.Windows.Forms.Label();
            this.txtCgcCpf = new System.Windows.Forms.TextBox();
            this.lblNome = new System.Windows.Forms.Label();
            this.txtNome = new System.Windows.Forms.TextBox();
            this.pnlPrincipal.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.lblObrigatorio);
            this.pnlPrincipal.Controls.Add(this.lblCgcCpf);
            this.pnlPrincipal.Controls.Add(this.txtCgcCpf);
            this.pnlPrincipal.Controls.Add(this.lblNome);
            this.pnlPrincipal.Controls.Add(this.txtNome);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblObrigatorio, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblCgcCpf, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtCgcCpf, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblNome, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtNome, 0);
            // 
            // lblObrigatorio
            // 
            this.lblObrigatorio.BackColor = System.Drawing.Color.White;
            this.lblObrigatorio.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblObrigatorio.ForeColor = System.Drawing.Color.Navy;
            this.lblObrigatorio.Location = new System.Drawing.Point(60, 150);
            this.lblObrigatorio.Name = "lblObrigatorio";
            this.lblObrigatorio.Size = new System.Drawing.Size(680, 20);
            this.lblObrigatorio.TabIndex = 1;
            this.lblObrigatorio.Text = "";
            // 
            // lblCgcCpf
            // 
            this.lblCgcCpf.BackColor = System.Drawing.Color.White;
            this.lblCgcCpf.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCgcCpf.ForeColor = System.Drawing.Color.Navy;
            this.lblCgcCpf.Location = new System.Drawing.Point(60, 190);
            this.lblCgcCpf.Name = "lblCgcCpf";
            this.lblCgcCpf.Size = new System.Drawing.Size(200, 18);
            this.lblCgcCpf.TabIndex = 2;
            this.lblCgcCpf.Text = "CPF/CNPJ";
            // 
            // txtCgcCpf
            // 
            this.txtCgcCpf.BackColor = System.Drawing.Color.White;
            this.txtCgcCpf.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCgcCpf.ForeColor = System.Drawing.Color.Navy;
            this.txtCgcCpf.Location = new System.Drawing.Point(270, 190);
            this.txtCgcCpf.Name = "txtCgcCpf";
            this.txtCgcCpf.Size = new System.Drawing.Size(150, 18);
            this.txtCgcCpf.TabIndex = 3;
            this.txtCgcCpf.MaxLength = 14;
            this.txtCgcCpf.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCgcCpf_KeyPress);
            this.txtCgcCpf.Leave += new System.EventHandler(this.txtCgcCpf_Leave);
            // 
            // lblNome
            // 
            this.lblNome.BackColor = System.Drawing.Color.White;
            this.lblNome.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNome.ForeColor = System.Drawing.Color.Navy;
            this.lblNome.Location = new System.Drawing.Point(60, 230);
            this.lblNome.Name = "lblNome";
            this.lblNome.Size = new System.Drawing.Size(200, 18);
            this.lblNome.TabIndex = 4;
            this.lblNome.Text = "Nome";
            // 
            // txtNome
            // 
            this.txtNome.BackColor = System.Drawing.Color.White;
            this.txtNome.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNome.ForeColor = System.Drawing.Color.Navy;
            this.txtNome.Location = new System.Drawing.Point(270, 230);
            this.txtNome.Name = "txtNome";
            this.txtNome.Size = new System.Drawing.Size(400, 18);
            this.txtNome.TabIndex = 5;
            this.txtNome.MaxLength = 60;
            // 
            // frmIdentificaConsumidor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ButtonConfirma = true;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Name = "frmIdentificaConsumidor";
            this.Text = "Identificação do consumidor";
            this.Load += new System.EventHandler(this.frmIdentificaConsumidor_Load);
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblObrigatorio;
        private System.Windows.Forms.Label lblCgcCpf;
        private System.Windows.Forms.TextBox txtCgcCpf;
        private System.Windows.Forms.Label lblNome;
        private System.Windows.Forms.TextBox txtNome;
    }
}
