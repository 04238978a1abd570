namespace PDVNFCe.Forms
{
    partial class frmAbrirMovOperador
    {
        private System.Windows.Forms.Label lblDataDia;
        private System.Windows.Forms.Label lblNmOperador;
        private System.Windows.Forms.TextBox txtCdOperador;
        private System.Windows.Forms.TextBox txtSenha;
        private System.Windows.Forms.TextBox txtValor;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAbrirMovOperador));
            this.lblDataDia = new System.Windows.Forms.Label();
            this.lblNmOperador = new System.Windows.Forms.Label();
            this.txtCdOperador = new System.Windows.Forms.TextBox();
            this.txtSenha = new System.Windows.Forms.TextBox();
            this.txtValor = new System.Windows.Forms.TextBox();
            this.pnlPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.txtValor);
            this.pnlPrincipal.Controls.Add(this.lblDataDia);
            this.pnlPrincipal.Controls.Add(this.lblNmOperador);
            this.pnlPrincipal.Controls.Add(this.txtCdOperador);
            this.pnlPrincipal.Controls.Add(this.txtSenha);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnConfirma, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.picPrincipal, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtSenha, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtCdOperador, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblNmOperador, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblDataDia, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtValor, 0);
            // 
            // picPrincipal
            // 
            this.picPrincipal.BackColor = System.Drawing.Color.Transparent;
            this.picPrincipal.Image = ((System.Drawing.Image)(resources.GetObject("picPrincipal.Image")));
            this.picPrincipal.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // lblDataDia
            // 
            this.lblDataDia.BackColor = System.Drawing.Color.White;
            this.lblDataDia.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDataDia.ForeColor = System.Drawing.Color.Navy;
            this.lblDataDia.Location = new System.Drawing.Point(269, 206);
            this.lblDataDia.Name = "lblDataDia";
            this.lblDataDia.Size = new System.Drawing.Size(147, 13);
            this.lblDataDia.TabIndex = 15;
            this.lblDataDia.Text = "01/03/2015";
            this.lblDataDia.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblNmOperador
            // 
            this.lblNmOperador.BackColor = System.Drawing.Color.White;
            this.lblNmOperador.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNmOperador.ForeColor = System.Drawing.Color.Navy;
            this.lblNmOperador.Location = new System.Drawing.Point(268, 266);
            this.lblNmOperador.Name = "lblNmOperador";
            this.lblNmOperador.Size = new System.Drawing.Size(470, 15);
            this.lblNmOperador.TabIndex = 17;
            this.lblNmOperador.Text = "Operador";
            // 
            // txtCdOperador
            // 
            this.txtCdOperador.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtCdOperador.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCdOperador.ForeColor = System.Drawing.Color.Navy;
            this.txtCdOperador.Location = new System.Drawing.Point(265, 236);
            this.txtCdOperador.MaxLength = 9;
            this.txtCdOperador.Name = "txtCdOperador";
            this.txtCdOperador.Size = new System.Drawing.Size(148, 15);
            this.txtCdOperador.TabIndex = 16;
            this.txtCdOperador.Text = "000000";
            this.txtCdOperador.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtCdOperador.Enter += new System.EventHandler(this.txtCdOperador_Enter);
            this.txtCdOperador.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCdOperador_KeyPress);
            this.txtCdOperador.Leave += new System.EventHandler(this.txtCdOperador_Leave);
            // 
            // txtSenha
            // 
            this.txtSenha.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSenha.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSenha.ForeColor = System.Drawing.Color.Navy;
            this.txtSenha.Location = new System.Drawing.Point(265, 298);
            this.txtSenha.MaxLength = 40;
            this.txtSenha.Name = "txtSenha";
            this.txtSenha.PasswordChar = '*';
            this.txtSenha.Size = new System.Drawing.Size(148, 15);
            this.txtSenha.TabIndex = 18;
            this.txtSenha.Text = "123456";
            this.txtSenha.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtSenha.Enter += new System.EventHandler(this.txtSenha_Enter);
            // 
            // txtValor
            // 
            this.txtValor.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtValor.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtValor.ForeColor = System.Drawing.Color.Navy;
            this.txtValor.Location = new System.Drawing.Point(269, 326);
            this.txtValor.MaxLength = 10;
            this.txtValor.Name = "txtValor";
            this.txtValor.Size = new System.Drawing.Size(144, 15);
            this.txtValor.TabIndex = 19;
            this.txtValor.Text = "0,00";
            this.txtValor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtValor.Enter += new System.EventHandler(this.txtValor_Enter);
            this.txtValor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValor_KeyPress);
            this.txtValor.Leave += new System.EventHandler(this.txtValor_Leave);
            // 
            // frmAbrirMovOperador
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ButtonConfirma = true;
            this.ClientSize = new System.Drawing.Size(831, 631);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "frmAbrirMovOperador";
            this.Load += new System.EventHandler(this.frmAbrirMovOperador_Load);
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
