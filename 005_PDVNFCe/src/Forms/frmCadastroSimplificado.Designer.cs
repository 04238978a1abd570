namespace PDVNFCe.Forms
{
    partial class frmCadastroSimplificado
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
            this.lblCpf = new System.Windows.Forms.Label();
            this.txtCpf = new System.Windows.Forms.TextBox();
            this.lblNome = new System.Windows.Forms.Label();
            this.txtNome = new System.Windows.Forms.TextBox();
            this.lblDtNasc = new System.Windows.Forms.Label();
            this.txtDtNasc = new System.Windows.Forms.TextBox();
            this.lblEmail = new System.Windows.Forms.Label();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.lblCep = new System.Windows.Forms.Label();
            this.txtCep = new System.Windows.Forms.TextBox();
            this.lblEndereco = new System.Windows.Forms.Label();
            this.txtEndereco = new System.Windows.Forms.TextBox();
            this.lblNumero = new System.Windows.Forms.Label();
            this.txtNumero = new System.Windows.Forms.TextBox();
            this.lblBairro = new System.Windows.Forms.Label();
            this.txtBairro = new System.Windows.Forms.TextBox();
            this.pnlPrincipal.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.lblCpf);
            this.pnlPrincipal.Controls.Add(this.txtCpf);
            this.pnlPrincipal.Controls.Add(this.lblNome);
            this.pnlPrincipal.Controls.Add(this.txtNome);
            this.pnlPrincipal.Controls.Add(this.lblDtNasc);
            this.pnlPrincipal.Controls.Add(this.txtDtNasc);
            this.pnlPrincipal.Controls.Add(this.lblEmail);
            this.pnlPrincipal.Controls.Add(this.txtEmail);
            this.pnlPrincipal.Controls.Add(this.lblCep);
            this.pnlPrincipal.Controls.Add(this.txtCep);
            this.pnlPrincipal.Controls.Add(this.lblEndereco);
            this.pnlPrincipal.Controls.Add(this.txtEndereco);
            this.pnlPrincipal.Controls.Add(this.lblNumero);
            this.pnlPrincipal.Controls.Add(this.txtNumero);
            this.pnlPrincipal.Controls.Add(this.lblBairro);
            this.pnlPrincipal.Controls.Add(this.txtBairro);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblCpf, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtCpf, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblNome, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtNome, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblDtNasc, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtDtNasc, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblEmail, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtEmail, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblCep, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtCep, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblEndereco, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtEndereco, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblNumero, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtNumero, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblBairro, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtBairro, 0);
            // 
            // lblCpf
            // 
            this.lblCpf.BackColor = System.Drawing.Color.White;
            this.lblCpf.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCpf.ForeColor = System.Drawing.Color.Navy;
            this.lblCpf.Location = new System.Drawing.Point(60, 110);
            this.lblCpf.Name = "lblCpf";
            this.lblCpf.Size = new System.Drawing.Size(200, 18);
            this.lblCpf.TabIndex = 1;
            this.lblCpf.Text = "CPF";
            // 
            // txtCpf
            // 
            this.txtCpf.BackColor = System.Drawing.Color.White;
            this.txtCpf.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCpf.ForeColor = System.Drawing.Color.Navy;
            this.txtCpf.Location = new System.Drawing.Point(270, 110);
            this.txtCpf.Name = "txtCpf";
            this.txtCpf.Size = new System.Drawing.Size(150, 18);
            this.txtCpf.TabIndex = 2;
            this.txtCpf.MaxLength = 14;
            // 
            // lblNome
            // 
            this.lblNome.BackColor = System.Drawing.Color.White;
            this.lblNome.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNome.ForeColor = System.Drawing.Color.Navy;
            this.lblNome.Location = new System.Drawing.Point(60, 150);
            this.lblNome.Name = "lblNome";
            this.lblNome.Size = new System.Drawing.Size(200, 18);
            this.lblNome.TabIndex = 3;
            this.lblNome.Text = "Nome";
            // 
            // txtNome
            // 
            this.txtNome.BackColor = System.Drawing.Color.White;
            this.txtNome.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNome.ForeColor = System.Drawing.Color.Navy;
            this.txtNome.Location = new System.Drawing.Point(270, 150);
            this.txtNome.Name = "txtNome";
            this.txtNome.Size = new System.Drawing.Size(450, 18);
            this.txtNome.TabIndex = 4;
            this.txtNome.MaxLength = 60;
            // 
            // lblDtNasc
            // 
            this.lblDtNasc.BackColor = System.Drawing.Color.White;
            this.lblDtNasc.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDtNasc.ForeColor = System.Drawing.Color.Navy;
            this.lblDtNasc.Location = new System.Drawing.Point(60, 190);
            this.lblDtNasc.Name = "lblDtNasc";
            this.lblDtNasc.Size = new System.Drawing.Size(200, 18);
            this.lblDtNasc.TabIndex = 5;
            this.lblDtNasc.Text = "Nascimento";
            // 
            // txtDtNasc
            // 
            this.txtDtNasc.BackColor = System.Drawing.Color.White;
            this.txtDtNasc.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDtNasc.ForeColor = System.Drawing.Color.Navy;
            this.txtDtNasc.Location = new System.Drawing.Point(270, 190);
            this.txtDtNasc.Name = "txtDtNasc";
            this.txtDtNasc.Size = new System.Drawing.Size(116, 18);
            this.txtDtNasc.TabIndex = 6;
            this.txtDtNasc.MaxLength = 10;
            // 
            // lblEmail
            // 
            this.lblEmail.BackColor = System.Drawing.Color.White;
            this.lblEmail.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEmail.ForeColor = System.Drawing.Color.Navy;
            this.lblEmail.Location = new System.Drawing.Point(60, 230);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(200, 18);
            this.lblEmail.TabIndex = 7;
            this.lblEmail.Text = "E-mail";
            // 
            // txtEmail
            // 
            this.txtEmail.BackColor = System.Drawing.Color.White;
            this.txtEmail.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtEmail.ForeColor = System.Drawing.Color.Navy;
            this.txtEmail.Location = new System.Drawing.Point(270, 230);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(450, 18);
            this.txtEmail.TabIndex = 8;
            this.txtEmail.MaxLength = 80;
            // 
            // lblCep
            // 
            this.lblCep.BackColor = System.Drawing.Color.White;
            this.lblCep.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCep.ForeColor = System.Drawing.Color.Navy;
            this.lblCep.Location = new System.Drawing.Point(60, 270);
            this.lblCep.Name = "lblCep";
            this.lblCep.Size = new System.Drawing.Size(200, 18);
            this.lblCep.TabIndex = 9;
            this.lblCep.Text = "CEP";
            // 
            // txtCep
            // 
            this.txtCep.BackColor = System.Drawing.Color.White;
            this.txtCep.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCep.ForeColor = System.Drawing.Color.Navy;
            this.txtCep.Location = new System.Drawing.Point(270, 270);
            this.txtCep.Name = "txtCep";
            this.txtCep.Size = new System.Drawing.Size(116, 18);
            this.txtCep.TabIndex = 10;
            this.txtCep.MaxLength = 9;
            // 
            // lblEndereco
            // 
            this.lblEndereco.BackColor = System.Drawing.Color.White;
            this.lblEndereco.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEndereco.ForeColor = System.Drawing.Color.Navy;
            this.lblEndereco.Location = new System.Drawing.Point(60, 310);
            this.lblEndereco.Name = "lblEndereco";
            this.lblEndereco.Size = new System.Drawing.Size(200, 18);
            this.lblEndereco.TabIndex = 11;
            this.lblEndereco.Text = "Endereço";
            // 
            // txtEndereco
            // 
            this.txtEndereco.BackColor = System.Drawing.Color.White;
            this.txtEndereco.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtEndereco.ForeColor = System.Drawing.Color.Navy;
            this.txtEndereco.Location = new System.Drawing.Point(270, 310);
            this.txtEndereco.Name = "txtEndereco";
            this.txtEndereco.Size = new System.Drawing.Size(450, 18);
            this.txtEndereco.TabIndex = 12;
            this.txtEndereco.MaxLength = 60;
            // 
            // lblNumero
            // 
            this.lblNumero.BackColor = System.Drawing.Color.White;
            this.lblNumero.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNumero.ForeColor = System.Drawing.Color.Navy;
            this.lblNumero.Location = new System.Drawing.Point(60, 350);
            this.lblNumero.Name = "lblNumero";
            this.lblNumero.Size = new System.Drawing.Size(200, 18);
            this.lblNumero.TabIndex = 13;
            this.lblNumero.Text = "Número";
            // 
            // txtNumero
            // 
            this.txtNumero.BackColor = System.Drawing.Color.White;
            this.txtNumero.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNumero.ForeColor = System.Drawing.Color.Navy;
            this.txtNumero.Location = new System.Drawing.Point(270, 350);
            this.txtNumero.Name = "txtNumero";
            this.txtNumero.Size = new System.Drawing.Size(116, 18);
            this.txtNumero.TabIndex = 14;
            this.txtNumero.MaxLength = 10;
            // 
            // lblBairro
            // 
            this.lblBairro.BackColor = System.Drawing.Color.White;
            this.lblBairro.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBairro.ForeColor = System.Drawing.Color.Navy;
            this.lblBairro.Location = new System.Drawing.Point(60, 390);
            this.lblBairro.Name = "lblBairro";
            this.lblBairro.Size = new System.Drawing.Size(200, 18);
            this.lblBairro.TabIndex = 15;
            this.lblBairro.Text = "Bairro";
            // 
            // txtBairro
            // 
            this.txtBairro.BackColor = System.Drawing.Color.White;
            this.txtBairro.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBairro.ForeColor = System.Drawing.Color.Navy;
            this.txtBairro.Location = new System.Drawing.Point(270, 390);
            this.txtBairro.Name = "txtBairro";
            this.txtBairro.Size = new System.Drawing.Size(300, 18);
            this.txtBairro.TabIndex = 16;
            this.txtBairro.MaxLength = 40;
            // 
            // frmCadastroSimplificado
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ButtonConfirma = true;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Name = "frmCadastroSimplificado";
            this.Text = "Cadastro de cliente";
            this.Load += new System.EventHandler(this.frmCadastroSimplificado_Load);
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblCpf;
        private System.Windows.Forms.TextBox txtCpf;
        private System.Windows.Forms.Label lblNome;
        private System.Windows.Forms.TextBox txtNome;
        private System.Windows.Forms.Label lblDtNasc;
        private System.Windows.Forms.TextBox txtDtNasc;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.Label lblCep;
        private System.Windows.Forms.TextBox txtCep;
        private System.Windows.Forms.Label lblEndereco;
        private System.Windows.Forms.TextBox txtEndereco;
        private System.Windows.Forms.Label lblNumero;
        private System.Windows.Forms.TextBox txtNumero;
        private System.Windows.Forms.Label lblBairro;
        private System.Windows.Forms.TextBox txtBairro;
    }
}
