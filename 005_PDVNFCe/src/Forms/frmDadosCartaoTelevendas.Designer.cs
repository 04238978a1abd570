namespace PDVNFCe.Forms
{
    partial class frmDadosCartaoTelevendas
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDadosCartaoTelevendas));
            this.txtNrCartao = new System.Windows.Forms.TextBox();
            this.txtCodSeg = new System.Windows.Forms.TextBox();
            this.mskVal = new System.Windows.Forms.MaskedTextBox();
            this.btnCon = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtNrCartao
            // 
            this.txtNrCartao.BackColor = System.Drawing.Color.White;
            this.txtNrCartao.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtNrCartao.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.txtNrCartao.ForeColor = System.Drawing.Color.Navy;
            this.txtNrCartao.Location = new System.Drawing.Point(256, 151);
            this.txtNrCartao.Name = "txtNrCartao";
            this.txtNrCartao.Size = new System.Drawing.Size(474, 19);
            this.txtNrCartao.TabIndex = 18;
            this.txtNrCartao.Text = "00000000000";
            this.txtNrCartao.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNrCartao_KeyPress);
            // 
            // txtCodSeg
            // 
            this.txtCodSeg.BackColor = System.Drawing.Color.White;
            this.txtCodSeg.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtCodSeg.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.txtCodSeg.ForeColor = System.Drawing.Color.Navy;
            this.txtCodSeg.Location = new System.Drawing.Point(256, 202);
            this.txtCodSeg.Name = "txtCodSeg";
            this.txtCodSeg.PasswordChar = '*';
            this.txtCodSeg.Size = new System.Drawing.Size(126, 19);
            this.txtCodSeg.TabIndex = 20;
            this.txtCodSeg.Text = "000";
            this.txtCodSeg.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCodSeg_KeyPress);
            // 
            // mskVal
            // 
            this.mskVal.BackColor = System.Drawing.Color.White;
            this.mskVal.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.mskVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mskVal.ForeColor = System.Drawing.Color.Navy;
            this.mskVal.Location = new System.Drawing.Point(257, 179);
            this.mskVal.Mask = "##/##";
            this.mskVal.Name = "mskVal";
            this.mskVal.Size = new System.Drawing.Size(111, 13);
            this.mskVal.TabIndex = 19;
            this.mskVal.ValidatingType = typeof(System.DateTime);
            this.mskVal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.mskVal_KeyPress);
            // 
            // btnCon
            // 
            this.btnCon.Font = new System.Drawing.Font("Arial", 11.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCon.ForeColor = System.Drawing.Color.Navy;
            this.btnCon.Location = new System.Drawing.Point(658, 263);
            this.btnCon.Name = "btnCon";
            this.btnCon.Size = new System.Drawing.Size(117, 40);
            this.btnCon.TabIndex = 29;
            this.btnCon.Text = "&Confirma";
            this.btnCon.UseVisualStyleBackColor = true;
            this.btnCon.Click += new System.EventHandler(this.btnConfirma_Click);
            // 
            // frmDadosCartaoTelevendas
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(794, 311);
            this.ControlBox = false;
            this.Controls.Add(this.btnCon);
            this.Controls.Add(this.mskVal);
            this.Controls.Add(this.txtCodSeg);
            this.Controls.Add(this.txtNrCartao);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDadosCartaoTelevendas";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Dados Televendas";
            this.Load += new System.EventHandler(this.frmDadosCartaoTelevendas_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmDadosCartaoTelevendas_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.TextBox txtNrCartao;
        private System.Windows.Forms.TextBox txtCodSeg;
        private System.Windows.Forms.MaskedTextBox mskVal;
        protected System.Windows.Forms.Button btnCon;
    }
}
