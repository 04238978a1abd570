namespace PDVNFCe.Forms
{
    partial class frmCpfNetPoints
    {
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código gerado pelo Designer de Windows Form

        /// <summary>
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnConfirma = new System.Windows.Forms.Button();
            this.txtCpfCgcNetPoints = new System.Windows.Forms.TextBox();
            this.lblAtalhoLeituraCPF = new System.Windows.Forms.Label();
            this.lblCpfCnpj = new System.Windows.Forms.Label();
            this.lblInformacoes = new System.Windows.Forms.Label();
            this.lblCNPJ = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnConfirma
            // 
            this.btnConfirma.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.btnConfirma.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnConfirma.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(178)))), ((int)(((byte)(0)))));
            this.btnConfirma.Location = new System.Drawing.Point(627, 256);
            this.btnConfirma.Margin = new System.Windows.Forms.Padding(4);
            this.btnConfirma.Name = "btnConfirma";
            this.btnConfirma.Size = new System.Drawing.Size(156, 49);
            this.btnConfirma.TabIndex = 1;
            this.btnConfirma.Text = "&Confirma (F2)";
            this.btnConfirma.UseVisualStyleBackColor = false;
            this.btnConfirma.Click += new System.EventHandler(this.btnConfirma_Click);
            // 
            // txtCpfCgcNetPoints
            // 
            this.txtCpfCgcNetPoints.BackColor = System.Drawing.SystemColors.Control;
            this.txtCpfCgcNetPoints.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCpfCgcNetPoints.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCpfCgcNetPoints.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(178)))), ((int)(((byte)(0)))));
            this.txtCpfCgcNetPoints.Location = new System.Drawing.Point(296, 140);
            this.txtCpfCgcNetPoints.Margin = new System.Windows.Forms.Padding(4);
            this.txtCpfCgcNetPoints.MaxLength = 14;
            this.txtCpfCgcNetPoints.Multiline = true;
            this.txtCpfCgcNetPoints.Name = "txtCpfCgcNetPoints";
            this.txtCpfCgcNetPoints.Size = new System.Drawing.Size(243, 30);
            this.txtCpfCgcNetPoints.TabIndex = 32;
            this.txtCpfCgcNetPoints.Text = "000.000.000-00";
            this.txtCpfCgcNetPoints.Leave += new System.EventHandler(this.txtCpfCgcNetPoints_Leave);
            // 
            // lblAtalhoLeituraCPF
            // 
            this.lblAtalhoLeituraCPF.AutoSize = true;
            this.lblAtalhoLeituraCPF.BackColor = System.Drawing.Color.Transparent;
            this.lblAtalhoLeituraCPF.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAtalhoLeituraCPF.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.lblAtalhoLeituraCPF.Location = new System.Drawing.Point(16, 256);
            this.lblAtalhoLeituraCPF.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblAtalhoLeituraCPF.Name = "lblAtalhoLeituraCPF";
            this.lblAtalhoLeituraCPF.Size = new System.Drawing.Size(312, 27);
            this.lblAtalhoLeituraCPF.TabIndex = 75;
            this.lblAtalhoLeituraCPF.Text = "F4 - Ativa leitura do CPF no pinpad";
            // 
            // lblCpfCnpj
            // 
            this.lblCpfCnpj.BackColor = System.Drawing.Color.Transparent;
            this.lblCpfCnpj.Font = new System.Drawing.Font("Dosis", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCpfCnpj.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.lblCpfCnpj.Location = new System.Drawing.Point(53, 140);
            this.lblCpfCnpj.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCpfCnpj.Name = "lblCpfCnpj";
            this.lblCpfCnpj.Size = new System.Drawing.Size(235, 31);
            this.lblCpfCnpj.TabIndex = 77;
            this.lblCpfCnpj.Text = "CPF:";
            this.lblCpfCnpj.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblInformacoes
            // 
            this.lblInformacoes.BackColor = System.Drawing.Color.Transparent;
            this.lblInformacoes.Font = new System.Drawing.Font("Dosis", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInformacoes.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.lblInformacoes.Location = new System.Drawing.Point(16, 11);
            this.lblInformacoes.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblInformacoes.Name = "lblInformacoes";
            this.lblInformacoes.Size = new System.Drawing.Size(767, 47);
            this.lblInformacoes.TabIndex = 78;
            this.lblInformacoes.Text = "Informe Dados de Fidelidade";
            this.lblInformacoes.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCNPJ
            // 
            this.lblCNPJ.AutoSize = true;
            this.lblCNPJ.BackColor = System.Drawing.Color.Transparent;
            this.lblCNPJ.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCNPJ.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.lblCNPJ.Location = new System.Drawing.Point(16, 281);
            this.lblCNPJ.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCNPJ.Name = "lblCNPJ";
            this.lblCNPJ.Size = new System.Drawing.Size(325, 27);
            this.lblCNPJ.TabIndex = 79;
            this.lblCNPJ.Text = "F5 - Ativa leitura do CNPJ no pinpad";
            this.lblCNPJ.Visible = false;
            // 
            // frmCpfNetPoints
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(799, 320);
            this.Controls.Add(this.lblCNPJ);
            this.Controls.Add(this.lblInformacoes);
            this.Controls.Add(this.lblCpfCnpj);
            this.Controls.Add(this.lblAtalhoLeituraCPF);
            this.Controls.Add(this.txtCpfCgcNetPoints);
            this.Controls.Add(this.btnConfirma);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCpfNetPoints";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmCpfNetPoints";
            this.Load += new System.EventHandler(this.frmCpfNetPoints_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmCpfNetPoints_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        protected System.Windows.Forms.Button btnConfirma;
        private System.Windows.Forms.TextBox txtCpfCgcNetPoints;
        private System.Windows.Forms.Label lblAtalhoLeituraCPF;
        private System.Windows.Forms.Label lblCpfCnpj;
        private System.Windows.Forms.Label lblInformacoes;
        private System.Windows.Forms.Label lblCNPJ;
    }
}
