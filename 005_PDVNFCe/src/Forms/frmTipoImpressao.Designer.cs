namespace PDVNFCe.Forms
{
    partial class frmTipoImpressao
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
            this.rdbCompleta = new System.Windows.Forms.RadioButton();
            this.rdbReduzida = new System.Windows.Forms.RadioButton();
            this.rdbDigital = new System.Windows.Forms.RadioButton();
            this.lblTelefone = new System.Windows.Forms.Label();
            this.txtTelefone = new System.Windows.Forms.TextBox();
            this.pnlPrincipal.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.lblTitulo);
            this.pnlPrincipal.Controls.Add(this.rdbCompleta);
            this.pnlPrincipal.Controls.Add(this.rdbReduzida);
            this.pnlPrincipal.Controls.Add(this.rdbDigital);
            this.pnlPrincipal.Controls.Add(this.lblTelefone);
            this.pnlPrincipal.Controls.Add(this.txtTelefone);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblTitulo, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.rdbCompleta, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.rdbReduzida, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.rdbDigital, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblTelefone, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtTelefone, 0);
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = System.Drawing.Color.White;
            this.lblTitulo.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitulo.ForeColor = System.Drawing.Color.Navy;
            this.lblTitulo.Location = new System.Drawing.Point(60, 130);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(680, 18);
            this.lblTitulo.TabIndex = 1;
            this.lblTitulo.Text = "Como o cliente recebe o cupom?";
            // 
            // rdbCompleta
            // 
            this.rdbCompleta.BackColor = System.Drawing.Color.White;
            this.rdbCompleta.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdbCompleta.ForeColor = System.Drawing.Color.Navy;
            this.rdbCompleta.Location = new System.Drawing.Point(60, 170);
            this.rdbCompleta.Name = "rdbCompleta";
            this.rdbCompleta.Size = new System.Drawing.Size(300, 22);
            this.rdbCompleta.TabIndex = 2;
            this.rdbCompleta.Text = "Impresso completo";
            // 
            // rdbReduzida
            // 
            this.rdbReduzida.BackColor = System.Drawing.Color.White;
            this.rdbReduzida.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdbReduzida.ForeColor = System.Drawing.Color.Navy;
            this.rdbReduzida.Location = new System.Drawing.Point(60, 200);
            this.rdbReduzida.Name = "rdbReduzida";
            this.rdbReduzida.Size = new System.Drawing.Size(300, 22);
            this.rdbReduzida.TabIndex = 3;
            this.rdbReduzida.Text = "Impresso reduzido";
            // 
            // rdbDigital
            // 
            this.rdbDigital.BackColor = System.Drawing.Color.White;
            this.rdbDigital.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdbDigital.ForeColor = System.Drawing.Color.Navy;
            this.rdbDigital.Location = new System.Drawing.Point(60, 230);
            this.rdbDigital.Name = "rdbDigital";
            this.rdbDigital.Size = new System.Drawing.Size(300, 22);
            this.rdbDigital.TabIndex = 4;
            this.rdbDigital.Text = "Digital (telefone)";
            // 
            // lblTelefone
            // 
            this.lblTelefone.BackColor = System.Drawing.Color.White;
            this.lblTelefone.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTelefone.ForeColor = System.Drawing.Color.Navy;
            this.lblTelefone.Location = new System.Drawing.Point(60, 270);
            this.lblTelefone.Name = "lblTelefone";
            this.lblTelefone.Size = new System.Drawing.Size(200, 18);
            this.lblTelefone.TabIndex = 5;
            this.lblTelefone.Text = "Telefone (DDD)";
            // 
            // txtTelefone
            // 
            this.txtTelefone.BackColor = System.Drawing.Color.White;
            this.txtTelefone.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtTelefone.ForeColor = System.Drawing.Color.Navy;
            this.txtTelefone.Location = new System.Drawing.Point(270, 270);
            this.txtTelefone.Name = "txtTelefone";
            this.txtTelefone.Size = new System.Drawing.Size(150, 18);
            this.txtTelefone.TabIndex = 6;
            this.txtTelefone.MaxLength = 11;
            this.txtTelefone.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTelefone_KeyPress);
            // 
            // frmTipoImpressao
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ButtonConfirma = true;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Name = "frmTipoImpressao";
            this.Text = "Cupom";
            this.Load += new System.EventHandler(this.frmTipoImpressao_Load);
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.RadioButton rdbCompleta;
        private System.Windows.Forms.RadioButton rdbReduzida;
        private System.Windows.Forms.RadioButton rdbDigital;
        private System.Windows.Forms.Label lblTelefone;
        private System.Windows.Forms.TextBox txtTelefone;
    }
}
