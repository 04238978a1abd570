namespace PDVNFCe.Forms
{
    partial class frmAutorizacao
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
            this.lblProcedimento = new System.Windows.Forms.Label();
            this.lblUsuario = new System.Windows.Forms.Label();
            this.txtCdUsuario = new System.Windows.Forms.TextBox();
            this.lblNmUsuario = new System.Windows.Forms.Label();
            this.lblSenha = new System.Windows.Forms.Label();
            this.txtSenha = new System.Windows.Forms.TextBox();
            this.pnlPrincipal.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.lblProcedimento);
            this.pnlPrincipal.Controls.Add(this.lblUsuario);
            this.pnlPrincipal.Controls.Add(this.txtCdUsuario);
            this.pnlPrincipal.Controls.Add(this.lblNmUsuario);
            this.pnlPrincipal.Controls.Add(this.lblSenha);
            this.pnlPrincipal.Controls.Add(this.txtSenha);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblProcedimento, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblUsuario, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtCdUsuario, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblNmUsuario, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblSenha, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtSenha, 0);
            // 
            // lblProcedimento
            // 
            this.lblProcedimento.BackColor = System.Drawing.Color.White;
            this.lblProcedimento.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProcedimento.ForeColor = System.Drawing.Color.Navy;
            this.lblProcedimento.Location = new System.Drawing.Point(60, 120);
            this.lblProcedimento.Name = "lblProcedimento";
            this.lblProcedimento.Size = new System.Drawing.Size(680, 20);
            this.lblProcedimento.TabIndex = 1;
            this.lblProcedimento.Text = "AUTORIZAÇÃO";
            // 
            // lblUsuario
            // 
            this.lblUsuario.BackColor = System.Drawing.Color.White;
            this.lblUsuario.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUsuario.ForeColor = System.Drawing.Color.Navy;
            this.lblUsuario.Location = new System.Drawing.Point(60, 180);
            this.lblUsuario.Name = "lblUsuario";
            this.lblUsuario.Size = new System.Drawing.Size(200, 18);
            this.lblUsuario.TabIndex = 2;
            this.lblUsuario.Text = "Usuário";
            // 
            // txtCdUsuario
            // 
            this.txtCdUsuario.BackColor = System.Drawing.Color.White;
            this.txtCdUsuario.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCdUsuario.ForeColor = System.Drawing.Color.Navy;
            this.txtCdUsuario.Location = new System.Drawing.Point(270, 180);
            this.txtCdUsuario.Name = "txtCdUsuario";
            this.txtCdUsuario.Size = new System.Drawing.Size(116, 18);
            this.txtCdUsuario.TabIndex = 3;
            this.txtCdUsuario.MaxLength = 9;
            this.txtCdUsuario.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCdUsuario_KeyPress);
            this.txtCdUsuario.Leave += new System.EventHandler(this.txtCdUsuario_Leave);
            // 
            // lblNmUsuario
            // 
            this.lblNmUsuario.BackColor = System.Drawing.Color.White;
            this.lblNmUsuario.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNmUsuario.ForeColor = System.Drawing.Color.Navy;
            this.lblNmUsuario.Location = new System.Drawing.Point(400, 180);
            this.lblNmUsuario.Name = "lblNmUsuario";
            this.lblNmUsuario.Size = new System.Drawing.Size(340, 18);
            this.lblNmUsuario.TabIndex = 4;
            this.lblNmUsuario.Text = "";
            // 
            // lblSenha
            // 
            this.lblSenha.BackColor = System.Drawing.Color.White;
            this.lblSenha.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSenha.ForeColor = System.Drawing.Color.Navy;
            this.lblSenha.Location = new System.Drawing.Point(60, 220);
            this.lblSenha.Name = "lblSenha";
            this.lblSenha.Size = new System.Drawing.Size(200, 18);
            this.lblSenha.TabIndex = 5;
            this.lblSenha.Text = "Senha";
            // 
            // txtSenha
            // 
            this.txtSenha.BackColor = System.Drawing.Color.White;
            this.txtSenha.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSenha.ForeColor = System.Drawing.Color.Navy;
            this.txtSenha.Location = new System.Drawing.Point(270, 220);
            this.txtSenha.Name = "txtSenha";
            this.txtSenha.Size = new System.Drawing.Size(116, 18);
            this.txtSenha.TabIndex = 6;
            this.txtSenha.PasswordChar = '*';
            this.txtSenha.MaxLength = 40;
            // 
            // frmAutorizacao
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ButtonConfirma = true;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Name = "frmAutorizacao";
            this.Text = "Autorização";
            this.Load += new System.EventHandler(this.frmAutorizacao_Load);
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblProcedimento;
        private System.Windows.Forms.Label lblUsuario;
        private System.Windows.Forms.TextBox txtCdUsuario;
        private System.Windows.Forms.Label lblNmUsuario;
        private System.Windows.Forms.Label lblSenha;
        private System.Windows.Forms.TextBox txtSenha;
    }
}
