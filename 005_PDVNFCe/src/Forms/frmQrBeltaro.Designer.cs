namespace PDVNFCe.Forms
{
    partial class frmQrBeltaro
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmQrBeltaro));
            this.picQrCode = new System.Windows.Forms.PictureBox();
            this.lblTitulo = new System.Windows.Forms.Label();
            this.lblVisorOperador = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.lblCancelar = new System.Windows.Forms.Button();
            this.lblTentarNovamente = new System.Windows.Forms.Button();
            this.btnImprimir = new System.Windows.Forms.Button();
            this.lbl_vlr_pag = new System.Windows.Forms.Label();
            this.pnlPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).BeginInit();
            this.picPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxModelo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picQrCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.lbl_vlr_pag);
            this.pnlPrincipal.Controls.Add(this.btnImprimir);
            this.pnlPrincipal.Controls.Add(this.lblTentarNovamente);
            this.pnlPrincipal.Controls.Add(this.lblCancelar);
            this.pnlPrincipal.Controls.Add(this.pictureBox3);
            this.pnlPrincipal.Controls.Add(this.pictureBox2);
            this.pnlPrincipal.Controls.Add(this.lblVisorOperador);
            this.pnlPrincipal.Controls.Add(this.lblTitulo);
            this.pnlPrincipal.Controls.Add(this.picQrCode);
            this.pnlPrincipal.Location = new System.Drawing.Point(61, 9);
            this.pnlPrincipal.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.pnlPrincipal.Size = new System.Drawing.Size(1088, 758);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnFechar, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.picPrincipal, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.picQrCode, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblTitulo, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblVisorOperador, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnConfirma, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.pictureBox2, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.pictureBox3, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblCancelar, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblTentarNovamente, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnImprimir, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lbl_vlr_pag, 0);
            // 
            // picPrincipal
            // 
            this.picPrincipal.BackColor = System.Drawing.Color.Transparent;
            this.picPrincipal.Controls.Add(this.lbl_MenuFiscal);
            this.picPrincipal.Controls.Add(this.lblVersao);
            this.picPrincipal.Location = new System.Drawing.Point(11, 10);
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
            this.lblVersao.Location = new System.Drawing.Point(739, 7);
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
            this.lblTitulo.Location = new System.Drawing.Point(337, 81);
            this.lblTitulo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(431, 46);
            this.lblTitulo.TabIndex = 3;
            this.lblTitulo.Text = "Recebimento QR Beltaro";
            // 
            // lblVisorOperador
            // 
            this.lblVisorOperador.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(0)))), ((int)(((byte)(75)))));
            this.lblVisorOperador.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVisorOperador.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(178)))), ((int)(((byte)(0)))));
            this.lblVisorOperador.Location = new System.Drawing.Point(49, 162);
            this.lblVisorOperador.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblVisorOperador.Name = "lblVisorOperador";
            this.lblVisorOperador.Size = new System.Drawing.Size(996, 63);
            this.lblVisorOperador.TabIndex = 4;
            this.lblVisorOperador.Text = "Visor Operador";
            this.lblVisorOperador.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Location = new System.Drawing.Point(63, 361);
            this.pictureBox2.Margin = new System.Windows.Forms.Padding(4);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(80, 35);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 7;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Location = new System.Drawing.Point(60, 229);
            this.pictureBox3.Margin = new System.Windows.Forms.Padding(4);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(971, 111);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox3.TabIndex = 8;
            this.pictureBox3.TabStop = false;
            // 
            // lblCancelar
            // 
            this.lblCancelar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.lblCancelar.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCancelar.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(178)))), ((int)(((byte)(0)))));
            this.lblCancelar.Location = new System.Drawing.Point(814, 661);
            this.lblCancelar.Margin = new System.Windows.Forms.Padding(4);
            this.lblCancelar.Name = "lblCancelar";
            this.lblCancelar.Size = new System.Drawing.Size(200, 60);
            this.lblCancelar.TabIndex = 10;
            this.lblCancelar.Text = "Cancelar (&ESC)";
            this.lblCancelar.UseVisualStyleBackColor = false;
            // 
            // lblTentarNovamente
            // 
            this.lblTentarNovamente.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.lblTentarNovamente.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTentarNovamente.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(178)))), ((int)(((byte)(0)))));
            this.lblTentarNovamente.Location = new System.Drawing.Point(814, 603);
            this.lblTentarNovamente.Margin = new System.Windows.Forms.Padding(4);
            this.lblTentarNovamente.Name = "lblTentarNovamente";
            this.lblTentarNovamente.Size = new System.Drawing.Size(200, 60);
            this.lblTentarNovamente.TabIndex = 2;
            this.lblTentarNovamente.Text = "Copia e Cola (F6)";
            this.lblTentarNovamente.UseVisualStyleBackColor = false;
            // 
            // btnImprimir
            // 
            this.btnImprimir.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.btnImprimir.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnImprimir.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(178)))), ((int)(((byte)(0)))));
            this.btnImprimir.Location = new System.Drawing.Point(814, 545);
            this.btnImprimir.Margin = new System.Windows.Forms.Padding(4);
            this.btnImprimir.Name = "btnImprimir";
            this.btnImprimir.Size = new System.Drawing.Size(200, 60);
            this.btnImprimir.TabIndex = 1;
            this.btnImprimir.Text = "Imprimir (F5)";
            this.btnImprimir.UseVisualStyleBackColor = false;
            this.btnImprimir.Visible = false;
            // 
            // lbl_vlr_pag
            // 
            this.lbl_vlr_pag.AutoSize = true;
            this.lbl_vlr_pag.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbl_vlr_pag.Font = new System.Drawing.Font("Comic Sans MS", 22.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_vlr_pag.ForeColor = System.Drawing.Color.Black;
            this.lbl_vlr_pag.Location = new System.Drawing.Point(82, 505);
            this.lbl_vlr_pag.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl_vlr_pag.Name = "lbl_vlr_pag";
            this.lbl_vlr_pag.Size = new System.Drawing.Size(175, 53);
            this.lbl_vlr_pag.TabIndex = 14;
            this.lbl_vlr_pag.Text = "R$ 0,00";
            // 
            // frmQrBeltaro
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(1211, 777);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(0, 0);
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "frmQrBeltaro";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.frmQrBeltaro_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmQrBeltaro_KeyDown);
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).EndInit();
            this.picPrincipal.ResumeLayout(false);
            this.picPrincipal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxModelo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picQrCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.PictureBox picQrCode;
        private System.Windows.Forms.Label lblVisorOperador;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox3;
        protected System.Windows.Forms.Button lblTentarNovamente;
        protected System.Windows.Forms.Button lblCancelar;
        protected System.Windows.Forms.Button btnImprimir;
        private System.Windows.Forms.Label lbl_vlr_pag;
    }
}
