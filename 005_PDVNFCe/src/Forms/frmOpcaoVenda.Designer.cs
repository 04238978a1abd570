namespace PDVNFCe.Forms
{
    partial class frmOpcaoVenda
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOpcaoVenda));
            this.txtCdOpcao = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblTitleConvenio = new System.Windows.Forms.Label();
            this.lblOpcoesConvenio = new System.Windows.Forms.Label();
            this.lblOpcao1 = new System.Windows.Forms.Label();
            this.pnlPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).BeginInit();
            this.picPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxModelo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.txtCdOpcao);
            this.pnlPrincipal.Controls.Add(this.lblOpcao1);
            this.pnlPrincipal.Controls.Add(this.lblOpcoesConvenio);
            this.pnlPrincipal.Controls.Add(this.lblTitleConvenio);
            this.pnlPrincipal.Controls.Add(this.pictureBox1);
            this.pnlPrincipal.Location = new System.Drawing.Point(7, 7);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnFechar, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.picPrincipal, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnConfirma, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.pictureBox1, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblTitleConvenio, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblOpcoesConvenio, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblOpcao1, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtCdOpcao, 0);
            // 
            // picPrincipal
            // 
            this.picPrincipal.BackColor = System.Drawing.Color.Transparent;
            this.picPrincipal.Controls.Add(this.lblVersao);
            this.picPrincipal.Image = ((System.Drawing.Image)(resources.GetObject("picPrincipal.Image")));
            this.picPrincipal.Location = new System.Drawing.Point(13, 12);
            this.picPrincipal.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            // 
            // lblVersao
            // 
            this.lblVersao.Location = new System.Drawing.Point(558, 9);
            this.lblVersao.Text = "Vr: - IP:192.168.0.15";
            // 
            // txtCdOpcao
            // 
            this.txtCdOpcao.BackColor = System.Drawing.Color.White;
            this.txtCdOpcao.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCdOpcao.Location = new System.Drawing.Point(446, 401);
            this.txtCdOpcao.MaxLength = 1;
            this.txtCdOpcao.Name = "txtCdOpcao";
            this.txtCdOpcao.Size = new System.Drawing.Size(125, 26);
            this.txtCdOpcao.TabIndex = 13;
            this.txtCdOpcao.TabStop = false;
            this.txtCdOpcao.Text = "1";
            this.txtCdOpcao.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtCdOpcao.TextChanged += new System.EventHandler(this.txtCdOpcao_TextChanged);
            this.txtCdOpcao.Enter += new System.EventHandler(this.txtCdOpcao_Enter);
            this.txtCdOpcao.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCdOpcao_KeyPress);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox1.Image = global::PDVNFCe.Properties.Resources.FrameInternoLimpo;
            this.pictureBox1.InitialImage = global::PDVNFCe.Properties.Resources.FrameInternoLimpo;
            this.pictureBox1.Location = new System.Drawing.Point(214, 138);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(5);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(390, 345);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 14;
            this.pictureBox1.TabStop = false;
            // 
            // lblTitleConvenio
            // 
            this.lblTitleConvenio.AutoEllipsis = true;
            this.lblTitleConvenio.AutoSize = true;
            this.lblTitleConvenio.BackColor = System.Drawing.Color.Transparent;
            this.lblTitleConvenio.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitleConvenio.ForeColor = System.Drawing.Color.Navy;
            this.lblTitleConvenio.Location = new System.Drawing.Point(291, 147);
            this.lblTitleConvenio.Name = "lblTitleConvenio";
            this.lblTitleConvenio.Size = new System.Drawing.Size(209, 35);
            this.lblTitleConvenio.TabIndex = 15;
            this.lblTitleConvenio.Text = "Opção Convênio";
            this.lblTitleConvenio.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblTitleConvenio.UseCompatibleTextRendering = true;
            this.lblTitleConvenio.UseMnemonic = false;
            // 
            // lblOpcoesConvenio
            // 
            this.lblOpcoesConvenio.AutoEllipsis = true;
            this.lblOpcoesConvenio.AutoSize = true;
            this.lblOpcoesConvenio.BackColor = System.Drawing.Color.Transparent;
            this.lblOpcoesConvenio.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOpcoesConvenio.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.lblOpcoesConvenio.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblOpcoesConvenio.Location = new System.Drawing.Point(232, 220);
            this.lblOpcoesConvenio.Name = "lblOpcoesConvenio";
            this.lblOpcoesConvenio.Size = new System.Drawing.Size(347, 108);
            this.lblOpcoesConvenio.TabIndex = 16;
            this.lblOpcoesConvenio.Text = "1 - Venda Convênio\r\n2 - Venda PBM\r\n3 - Reimp. Comprovante Convênio\r\n4 - Venda Fidelize\r\n";
            this.lblOpcoesConvenio.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblOpcoesConvenio.UseCompatibleTextRendering = true;
            this.lblOpcoesConvenio.UseMnemonic = false;
            // 
            // lblOpcao1
            // 
            this.lblOpcao1.AutoSize = true;
            this.lblOpcao1.BackColor = System.Drawing.Color.Transparent;
            this.lblOpcao1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOpcao1.ForeColor = System.Drawing.Color.Navy;
            this.lblOpcao1.Location = new System.Drawing.Point(228, 404);
            this.lblOpcao1.Name = "lblOpcao1";
            this.lblOpcao1.Size = new System.Drawing.Size(203, 20);
            this.lblOpcao1.TabIndex = 17;
            this.lblOpcao1.Text = "Digite a opção desejada";
            // 
            // frmOpcaoVenda
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ButtonConfirma = true;
            this.ClientSize = new System.Drawing.Size(831, 631);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "frmOpcaoVenda";
            this.Load += new System.EventHandler(this.frmOpcaoVenda_Load);
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).EndInit();
            this.picPrincipal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxModelo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TextBox txtCdOpcao;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblTitleConvenio;
        private System.Windows.Forms.Label lblOpcoesConvenio;
        private System.Windows.Forms.Label lblOpcao1;
    }
}
