namespace PDVNFCe.Forms
{
    partial class frmModelo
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
            this.pnlPrincipal = new System.Windows.Forms.Panel();
            this.btnConfirma = new System.Windows.Forms.Button();
            this.btnFechar = new System.Windows.Forms.Button();
            this.picPrincipal = new System.Windows.Forms.PictureBox();
            this.lblVersao = new System.Windows.Forms.Label();
            this.lbl_MenuFiscal = new System.Windows.Forms.Label();
            this.pictureBoxModelo = new System.Windows.Forms.PictureBox();
            this.pnlPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).BeginInit();
            this.picPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxModelo)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.btnConfirma);
            this.pnlPrincipal.Controls.Add(this.btnFechar);
            this.pnlPrincipal.Controls.Add(this.picPrincipal);
            this.pnlPrincipal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPrincipal.Location = new System.Drawing.Point(0, 0);
            this.pnlPrincipal.Name = "pnlPrincipal";
            this.pnlPrincipal.Size = new System.Drawing.Size(800, 600);
            this.pnlPrincipal.TabIndex = 0;
            // 
            // btnConfirma
            // 
            this.btnConfirma.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.btnConfirma.Font = new System.Drawing.Font("Dosis", 9.75F, System.Drawing.FontStyle.Bold);
            this.btnConfirma.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(178)))), ((int)(((byte)(0)))));
            this.btnConfirma.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnConfirma.Location = new System.Drawing.Point(548, 540);
            this.btnConfirma.Name = "btnConfirma";
            this.btnConfirma.Size = new System.Drawing.Size(117, 45);
            this.btnConfirma.TabIndex = 90;
            this.btnConfirma.Text = "&Confirma (F2)";
            this.btnConfirma.UseVisualStyleBackColor = false;
            this.btnConfirma.Visible = false;
            this.btnConfirma.Click += new System.EventHandler(this.btnConfirma_Click);
            // 
            // btnFechar
            // 
            this.btnFechar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.btnFechar.Font = new System.Drawing.Font("Dosis", 9.75F, System.Drawing.FontStyle.Bold);
            this.btnFechar.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(178)))), ((int)(((byte)(0)))));
            this.btnFechar.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnFechar.Location = new System.Drawing.Point(671, 540);
            this.btnFechar.Name = "btnFechar";
            this.btnFechar.Size = new System.Drawing.Size(117, 45);
            this.btnFechar.TabIndex = 91;
            this.btnFechar.Text = "&Fechar (Esc)";
            this.btnFechar.UseVisualStyleBackColor = false;
            this.btnFechar.Click += new System.EventHandler(this.btnFechar_Click);
            // 
            // picPrincipal
            // 
            this.picPrincipal.BackColor = System.Drawing.Color.Transparent;
            this.picPrincipal.Controls.Add(this.lblVersao);
            this.picPrincipal.Controls.Add(this.lbl_MenuFiscal);
            this.picPrincipal.Image = global::PDVNFCe.Properties.Resources.picPrincipal_Image;
            this.picPrincipal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picPrincipal.Location = new System.Drawing.Point(0, 0);
            this.picPrincipal.Name = "picPrincipal";
            this.picPrincipal.Size = new System.Drawing.Size(800, 600);
            this.picPrincipal.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picPrincipal.TabIndex = 0;
            this.picPrincipal.TabStop = false;
            // 
            // lblVersao
            // 
            this.lblVersao.BackColor = System.Drawing.Color.Transparent;
            this.lblVersao.Location = new System.Drawing.Point(558, 1);
            this.lblVersao.Name = "lblVersao";
            this.lblVersao.Size = new System.Drawing.Size(235, 19);
            this.lblVersao.TabIndex = 1;
            this.lblVersao.Text = "Vr: - IP:";
            this.lblVersao.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbl_MenuFiscal
            // 
            this.lbl_MenuFiscal.BackColor = System.Drawing.Color.Transparent;
            this.lbl_MenuFiscal.Location = new System.Drawing.Point(7, 1);
            this.lbl_MenuFiscal.Name = "lbl_MenuFiscal";
            this.lbl_MenuFiscal.Size = new System.Drawing.Size(205, 19);
            this.lbl_MenuFiscal.TabIndex = 2;
            this.lbl_MenuFiscal.Text = "Menu Fiscal [Shift + M] - PAF []";
            // 
            // pictureBoxModelo
            // 
            this.pictureBoxModelo.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxModelo.Image = global::PDVNFCe.Properties.Resources.Beltaro_Logo_New;
            this.pictureBoxModelo.Location = new System.Drawing.Point(25, 7);
            this.pictureBoxModelo.Name = "pictureBoxModelo";
            this.pictureBoxModelo.Size = new System.Drawing.Size(130, 75);
            this.pictureBoxModelo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxModelo.TabIndex = 1;
            this.pictureBoxModelo.TabStop = false;
            this.pictureBoxModelo.Visible = false;
            // 
            // frmModelo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.pictureBoxModelo);
            this.Controls.Add(this.pnlPrincipal);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "frmModelo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmModelo";
            this.pnlPrincipal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).EndInit();
            this.picPrincipal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxModelo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        protected System.Windows.Forms.Panel pnlPrincipal;
        protected System.Windows.Forms.PictureBox picPrincipal;
        protected System.Windows.Forms.PictureBox pictureBoxModelo;
        protected System.Windows.Forms.Button btnConfirma;
        protected System.Windows.Forms.Button btnFechar;
        protected System.Windows.Forms.Label lblVersao;
        protected System.Windows.Forms.Label lbl_MenuFiscal;
    }
}
