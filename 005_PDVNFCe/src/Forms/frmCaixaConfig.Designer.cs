namespace PDVNFCe.Forms
{
    partial class frmCaixaConfig
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblTitulo = new System.Windows.Forms.Label();
            this.lblHost = new System.Windows.Forms.Label();
            this.txtHost = new System.Windows.Forms.TextBox();
            this.lblDataBase = new System.Windows.Forms.Label();
            this.txtDataBase = new System.Windows.Forms.TextBox();
            this.lblUserName = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblPort = new System.Windows.Forms.Label();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.lblCaixa = new System.Windows.Forms.Label();
            this.txtEmpresa = new System.Windows.Forms.TextBox();
            this.txtFilial = new System.Windows.Forms.TextBox();
            this.txtCaixa = new System.Windows.Forms.TextBox();
            this.grpImpressora = new System.Windows.Forms.GroupBox();
            this.lblFabricante = new System.Windows.Forms.Label();
            this.cboFabricante = new System.Windows.Forms.ComboBox();
            this.lblVelocidade = new System.Windows.Forms.Label();
            this.cboVelocidade = new System.Windows.Forms.ComboBox();
            this.lblPortaImpressora = new System.Windows.Forms.Label();
            this.txtPortaImpressora = new System.Windows.Forms.TextBox();
            this.pnlPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).BeginInit();
            this.grpImpressora.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.lblTitulo);
            this.pnlPrincipal.Controls.Add(this.lblHost);
            this.pnlPrincipal.Controls.Add(this.txtHost);
            this.pnlPrincipal.Controls.Add(this.lblDataBase);
            this.pnlPrincipal.Controls.Add(this.txtDataBase);
            this.pnlPrincipal.Controls.Add(this.lblUserName);
            this.pnlPrincipal.Controls.Add(this.txtUserName);
            this.pnlPrincipal.Controls.Add(this.lblPassword);
            this.pnlPrincipal.Controls.Add(this.txtPassword);
            this.pnlPrincipal.Controls.Add(this.lblPort);
            this.pnlPrincipal.Controls.Add(this.txtPort);
            this.pnlPrincipal.Controls.Add(this.lblCaixa);
            this.pnlPrincipal.Controls.Add(this.txtEmpresa);
            this.pnlPrincipal.Controls.Add(this.txtFilial);
            this.pnlPrincipal.Controls.Add(this.txtCaixa);
            this.pnlPrincipal.Controls.Add(this.grpImpressora);
            this.pnlPrincipal.Controls.SetChildIndex(this.picPrincipal, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnConfirma, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnFechar, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblTitulo, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblHost, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtHost, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblDataBase, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtDataBase, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblUserName, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtUserName, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblPassword, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtPassword, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblPort, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtPort, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblCaixa, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtEmpresa, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtFilial, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtCaixa, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.grpImpressora, 0);
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = System.Drawing.Color.Transparent;
            this.lblTitulo.Font = new System.Drawing.Font("Dosis", 18F, System.Drawing.FontStyle.Bold);
            this.lblTitulo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.lblTitulo.Location = new System.Drawing.Point(12, 80);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(776, 38);
            this.lblTitulo.TabIndex = 0;
            this.lblTitulo.Text = "Configuração do caixa";
            this.lblTitulo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblHost
            // 
            this.lblHost.BackColor = System.Drawing.Color.Transparent;
            this.lblHost.Location = new System.Drawing.Point(150, 153);
            this.lblHost.Name = "lblHost";
            this.lblHost.Size = new System.Drawing.Size(170, 20);
            this.lblHost.TabIndex = 1;
            this.lblHost.Text = "Servidor:";
            this.lblHost.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtHost
            // 
            this.txtHost.Location = new System.Drawing.Point(330, 150);
            this.txtHost.Name = "txtHost";
            this.txtHost.Size = new System.Drawing.Size(250, 20);
            this.txtHost.TabIndex = 2;
            // 
            // lblDataBase
            // 
            this.lblDataBase.BackColor = System.Drawing.Color.Transparent;
            this.lblDataBase.Location = new System.Drawing.Point(150, 185);
            this.lblDataBase.Name = "lblDataBase";
            this.lblDataBase.Size = new System.Drawing.Size(170, 20);
            this.lblDataBase.TabIndex = 3;
            this.lblDataBase.Text = "Base de dados:";
            this.lblDataBase.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtDataBase
            // 
            this.txtDataBase.Location = new System.Drawing.Point(330, 182);
            this.txtDataBase.Name = "txtDataBase";
            this.txtDataBase.Size = new System.Drawing.Size(250, 20);
            this.txtDataBase.TabIndex = 4;
            // 
            // lblUserName
            // 
            this.lblUserName.BackColor = System.Drawing.Color.Transparent;
            this.lblUserName.Location = new System.Drawing.Point(150, 217);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(170, 20);
            this.lblUserName.TabIndex = 5;
            this.lblUserName.Text = "Usuário:";
            this.lblUserName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(330, 214);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(250, 20);
            this.txtUserName.TabIndex = 6;
            // 
            // lblPassword
            // 
            this.lblPassword.BackColor = System.Drawing.Color.Transparent;
            this.lblPassword.Location = new System.Drawing.Point(150, 249);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(170, 20);
            this.lblPassword.TabIndex = 7;
            this.lblPassword.Text = "Senha:";
            this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(330, 246);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(250, 20);
            this.txtPassword.TabIndex = 8;
            // 
            // lblPort
            // 
            this.lblPort.BackColor = System.Drawing.Color.Transparent;
            this.lblPort.Location = new System.Drawing.Point(150, 281);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(170, 20);
            this.lblPort.TabIndex = 9;
            this.lblPort.Text = "Porta:";
            this.lblPort.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtPort
            // 
            this.txtPort.Location = new System.Drawing.Point(330, 278);
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(250, 20);
            this.txtPort.TabIndex = 10;
            // 
            // lblCaixa
            // 
            this.lblCaixa.BackColor = System.Drawing.Color.Transparent;
            this.lblCaixa.Location = new System.Drawing.Point(150, 313);
            this.lblCaixa.Name = "lblCaixa";
            this.lblCaixa.Size = new System.Drawing.Size(170, 20);
            this.lblCaixa.Text = "Empresa / Filial / Caixa:";
            this.lblCaixa.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtEmpresa
            // 
            this.txtEmpresa.Location = new System.Drawing.Point(330, 310);
            this.txtEmpresa.Name = "txtEmpresa";
            this.txtEmpresa.Size = new System.Drawing.Size(76, 20);
            this.txtEmpresa.TabIndex = 11;
            // 
            // txtFilial
            // 
            this.txtFilial.Location = new System.Drawing.Point(417, 310);
            this.txtFilial.Name = "txtFilial";
            this.txtFilial.Size = new System.Drawing.Size(76, 20);
            this.txtFilial.TabIndex = 12;
            // 
            // txtCaixa
            // 
            this.txtCaixa.Location = new System.Drawing.Point(504, 310);
            this.txtCaixa.Name = "txtCaixa";
            this.txtCaixa.Size = new System.Drawing.Size(76, 20);
            this.txtCaixa.TabIndex = 13;
            // 
            // grpImpressora
            // 
            this.grpImpressora.BackColor = System.Drawing.Color.Transparent;
            this.grpImpressora.Controls.Add(this.lblFabricante);
            this.grpImpressora.Controls.Add(this.cboFabricante);
            this.grpImpressora.Controls.Add(this.lblVelocidade);
            this.grpImpressora.Controls.Add(this.cboVelocidade);
            this.grpImpressora.Controls.Add(this.lblPortaImpressora);
            this.grpImpressora.Controls.Add(this.txtPortaImpressora);
            this.grpImpressora.Location = new System.Drawing.Point(150, 350);
            this.grpImpressora.Name = "grpImpressora";
            this.grpImpressora.Size = new System.Drawing.Size(500, 125);
            this.grpImpressora.TabIndex = 14;
            this.grpImpressora.TabStop = false;
            this.grpImpressora.Text = "Impressora";
            // 
            // lblFabricante
            // 
            this.lblFabricante.Location = new System.Drawing.Point(10, 27);
            this.lblFabricante.Name = "lblFabricante";
            this.lblFabricante.Size = new System.Drawing.Size(160, 20);
            this.lblFabricante.TabIndex = 0;
            this.lblFabricante.Text = "Fabricante:";
            this.lblFabricante.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cboFabricante
            // 
            this.cboFabricante.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFabricante.Location = new System.Drawing.Point(180, 25);
            this.cboFabricante.Name = "cboFabricante";
            this.cboFabricante.Size = new System.Drawing.Size(250, 21);
            this.cboFabricante.TabIndex = 1;
            // 
            // lblVelocidade
            // 
            this.lblVelocidade.Location = new System.Drawing.Point(10, 59);
            this.lblVelocidade.Name = "lblVelocidade";
            this.lblVelocidade.Size = new System.Drawing.Size(160, 20);
            this.lblVelocidade.TabIndex = 2;
            this.lblVelocidade.Text = "Velocidade da porta:";
            this.lblVelocidade.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cboVelocidade
            // 
            this.cboVelocidade.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboVelocidade.Location = new System.Drawing.Point(180, 57);
            this.cboVelocidade.Name = "cboVelocidade";
            this.cboVelocidade.Size = new System.Drawing.Size(250, 21);
            this.cboVelocidade.TabIndex = 3;
            // 
            // lblPortaImpressora
            // 
            this.lblPortaImpressora.Location = new System.Drawing.Point(10, 91);
            this.lblPortaImpressora.Name = "lblPortaImpressora";
            this.lblPortaImpressora.Size = new System.Drawing.Size(160, 20);
            this.lblPortaImpressora.TabIndex = 4;
            this.lblPortaImpressora.Text = "Porta da impressora:";
            this.lblPortaImpressora.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtPortaImpressora
            // 
            this.txtPortaImpressora.Location = new System.Drawing.Point(180, 89);
            this.txtPortaImpressora.Name = "txtPortaImpressora";
            this.txtPortaImpressora.Size = new System.Drawing.Size(250, 20);
            this.txtPortaImpressora.TabIndex = 5;
            // 
            // frmCaixaConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ButtonConfirma = true;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Name = "frmCaixaConfig";
            this.Text = "Configuração do caixa";
            this.Load += new System.EventHandler(this.frmCaixaConfig_Load);
            this.grpImpressora.ResumeLayout(false);
            this.grpImpressora.PerformLayout();
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.Label lblHost;
        private System.Windows.Forms.TextBox txtHost;
        private System.Windows.Forms.Label lblDataBase;
        private System.Windows.Forms.TextBox txtDataBase;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.TextBox txtPort;
        private System.Windows.Forms.Label lblCaixa;
        private System.Windows.Forms.TextBox txtEmpresa;
        private System.Windows.Forms.TextBox txtFilial;
        private System.Windows.Forms.TextBox txtCaixa;
        private System.Windows.Forms.GroupBox grpImpressora;
        private System.Windows.Forms.Label lblFabricante;
        private System.Windows.Forms.ComboBox cboFabricante;
        private System.Windows.Forms.Label lblVelocidade;
        private System.Windows.Forms.ComboBox cboVelocidade;
        private System.Windows.Forms.Label lblPortaImpressora;
        private System.Windows.Forms.TextBox txtPortaImpressora;
    }
}
