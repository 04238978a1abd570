namespace PDVNFCe.Forms
{
    partial class frmPixScope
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPixScope));
            this.picQrCode = new System.Windows.Forms.PictureBox();
            this.lblTitulo = new System.Windows.Forms.Label();
            this.lblVisorOperador = new System.Windows.Forms.Label();
            this.lblCancelar = new System.Windows.Forms.Button();
            this.lblCopiaCola = new System.Windows.Forms.Button();
            this.btnImprimir = new System.Windows.Forms.Button();
            this.btnConfirmaPagamento = new System.Windows.Forms.Button();
            this.lbl_vlr_pag = new System.Windows.Forms.Label();
            this.pnlPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).BeginInit();
            this.picPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxModelo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picQrCode)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.lbl_vlr_pag);
            this.pnlPrincipal.Controls.Add(this.btnConfirmaPagamento);
            this.pnlPrincipal.Controls.Add(this.btnImprimir);
            this.pnlPrincipal.Controls.Add(this.lblCopiaCola);
            this.pnlPrincipal.Controls.Add(this.lblCancelar);
            this.pnlPrincipal.Controls.Add(this.lblVisorOperador);
            this.pnlPrincipal.Controls.Add(this.lblTitulo);
            this.pnlPrincipal.Controls.Add(this.picQrCode);
            this.pnlPrincipal.Location = new System.Drawing.Point(9, 7);
            this.pnlPrincipal.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.pnlPrincipal.Size = new System.Drawing.Size(1083, 751);
            this.pnlPrincipal.Controls.SetChildIndex(this.picPrincipal, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.picQrCode, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblTitulo, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblVisorOperador, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblCancelar, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblCopiaCola, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnImprimir, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnConfirmaPagamento, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lbl_vlr_pag, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnFechar, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnConfirma, 0);
            // 
            // picPrincipal
            // 
            this.picPrincipal.BackColor = System.Drawing.Color.Transparent;
            this.picPrincipal.Controls.Add(this.lblVersao);
            this.picPrincipal.Controls.Add(this.lbl_MenuFiscal);
            this.picPrincipal.Location = new System.Drawing.Point(5, 7);
            this.picPrincipal.Margin = new System.Windows.Forms.Padding(5);
            this.picPrincipal.Size = new System.Drawing.Size(1066, 738);
            // 
            // btnConfirma
            // 
            this.btnConfirma.Location = new System.Drawing.Point(901, 679);
            this.btnConfirma.Margin = new System.Windows.Forms.Padding(5);
            this.btnConfirma.Size = new System.Drawing.Size(156, 49);
            // 
            // lblVersao
            // 
            this.lblVersao.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.lblVersao.Location = new System.Drawing.Point(751, 1);
            this.lblVersao.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblVersao.Size = new System.Drawing.Size(313, 25);
            this.lblVersao.Text = "Vr: - IP:10.172.192.48";
            // 
            // lbl_MenuFiscal
            // 
            this.lbl_MenuFiscal.Location = new System.Drawing.Point(7, 5);
            this.lbl_MenuFiscal.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl_MenuFiscal.Size = new System.Drawing.Size(205, 19);
            this.lbl_MenuFiscal.Text = "Menu Fiscal [Shift + M] - PAF []";
            // 
            // picQrCode
            // 
            this.picQrCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picQrCode.Location = new System.Drawing.Point(347, 361);
            this.picQrCode.Margin = new System.Windows.Forms.Padding(4);
            this.picQrCode.Name = "picQrCode";
            this.picQrCode.Size = new System.Drawing.Size(379, 350);
            this.picQrCode.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picQrCode.TabIndex = 2;
            this.picQrCode.TabStop = false;
            // 
            // lblTitulo
            // 
            this.lblTitulo.AutoSize = true;
            this.lblTitulo.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitulo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.lblTitulo.Location = new System.Drawing.Point(370, 84);
            this.lblTitulo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(346, 46);
            this.lblTitulo.TabIndex = 3;
            this.lblTitulo.Text = "Recebimento PIX";
            // 
            // lblVisorOperador
            // 
            this.lblVisorOperador.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(0)))), ((int)(((byte)(75)))));
            this.lblVisorOperador.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVisorOperador.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(178)))), ((int)(((byte)(0)))));
            this.lblVisorOperador.Location = new System.Drawing.Point(49, 162);
            this.lblVisorOperador.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblVisorOperador.Name = "lblVisorOperador";
            this.lblVisorOperador.Size = new System.Drawing.Size(996, 63);
            this.lblVisorOperador.TabIndex = 4;
            this.lblVisorOperador.Text = "Visor Operador";
            this.lblVisorOperador.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCancelar
            // 
            this.lblCancelar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.lblCancelar.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCancelar.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(178)))), ((int)(((byte)(0)))));
            this.lblCancelar.Location = new System.Drawing.Point(55, 647);
            this.lblCancelar.Margin = new System.Windows.Forms.Padding(4);
            this.lblCancelar.Name = "lblCancelar";
            this.lblCancelar.Size = new System.Drawing.Size(170, 64);
            this.lblCancelar.TabIndex = 9;
            this.lblCancelar.Text = "&Cancelar\r\n (Esc)";
            this.lblCancelar.UseVisualStyleBackColor = false;
            this.lblCancelar.Click += new System.EventHandler(this.lblCancelar_Click);
            // 
            // lblCopiaCola
            // 
            this.lblCopiaCola.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.lblCopiaCola.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCopiaCola.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(178)))), ((int)(((byte)(0)))));
            this.lblCopiaCola.Location = new System.Drawing.Point(908, 649);
            this.lblCopiaCola.Margin = new System.Windows.Forms.Padding(4);
            this.lblCopiaCola.Name = "lblCopiaCola";
            this.lblCopiaCola.Size = new System.Drawing.Size(156, 62);
            this.lblCopiaCola.TabIndex = 10;
            this.lblCopiaCola.Text = "Copia e Cola";
            this.lblCopiaCola.UseVisualStyleBackColor = false;
            this.lblCopiaCola.Click += new System.EventHandler(this.lblCopiaCola_Click);
            // 
            // btnImprimir
            // 
            this.btnImprimir.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.btnImprimir.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnImprimir.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(178)))), ((int)(((byte)(0)))));
            this.btnImprimir.Location = new System.Drawing.Point(744, 649);
            this.btnImprimir.Margin = new System.Windows.Forms.Padding(4);
            this.btnImprimir.Name = "btnImprimir";
            this.btnImprimir.Size = new System.Drawing.Size(156, 62);
            this.btnImprimir.TabIndex = 11;
            this.btnImprimir.Text = "Imprimir";
            this.btnImprimir.UseVisualStyleBackColor = false;
            this.btnImprimir.Visible = false;
            this.btnImprimir.Click += new System.EventHandler(this.btnImprimir_Click);
            // 
            // btnConfirmaPagamento
            // 
            this.btnConfirmaPagamento.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.btnConfirmaPagamento.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnConfirmaPagamento.ForeColor = System.Drawing.Color.Black;
            this.btnConfirmaPagamento.Location = new System.Drawing.Point(42, 465);
            this.btnConfirmaPagamento.Margin = new System.Windows.Forms.Padding(4);
            this.btnConfirmaPagamento.Name = "btnConfirmaPagamento";
            this.btnConfirmaPagamento.Size = new System.Drawing.Size(211, 127);
            this.btnConfirmaPagamento.TabIndex = 12;
            this.btnConfirmaPagamento.Text = "Clique aqui após o cliente realizar o pagamento";
            this.btnConfirmaPagamento.UseVisualStyleBackColor = false;
            this.btnConfirmaPagamento.Click += new System.EventHandler(this.btnConfirmaPagamento_Click);
            // 
            // lbl_vlr_pag
            // 
            this.lbl_vlr_pag.AutoSize = true;
            this.lbl_vlr_pag.Font = new System.Drawing.Font("Comic Sans MS", 19.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_vlr_pag.ForeColor = System.Drawing.Color.Black;
            this.lbl_vlr_pag.Location = new System.Drawing.Point(450, 309);
            this.lbl_vlr_pag.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl_vlr_pag.Name = "lbl_vlr_pag";
            this.lbl_vlr_pag.Size = new System.Drawing.Size(152, 45);
            this.lbl_vlr_pag.TabIndex = 13;
            this.lbl_vlr_pag.Text = "R$ 0,00";
            // 
            // frmPixScope
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(1101, 765);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(0, 0);
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "frmPixScope";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.frmPixScope_load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmPixScope_KeyDown);
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).EndInit();
            this.picPrincipal.ResumeLayout(false);
            this.picPrincipal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxModelo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picQrCode)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.PictureBox picQrCode;
        private System.Windows.Forms.Label lblVisorOperador;
        protected System.Windows.Forms.Button lblCopiaCola;
        protected System.Windows.Forms.Button lblCancelar;
        protected System.Windows.Forms.Button btnImprimir;
        protected System.Windows.Forms.Button btnConfirmaPagamento;
        private System.Windows.Forms.Label lbl_vlr_pag;
    }
}
