namespace PDVNFCe.Forms
{
    partial class frmPesquisaSatisfacao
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
            this.components = new System.ComponentModel.Container();
            this.lblPesquisaSatis = new System.Windows.Forms.LinkLabel();
            this.lblVersao = new System.Windows.Forms.Label();
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.SuspendLayout();
            // 
            // lblPesquisaSatis
            // 
            this.lblPesquisaSatis.ActiveLinkColor = System.Drawing.Color.Navy;
            this.lblPesquisaSatis.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPesquisaSatis.AutoSize = true;
            this.lblPesquisaSatis.Font = new System.Drawing.Font("Arial Black", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPesquisaSatis.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lblPesquisaSatis.LinkColor = System.Drawing.Color.Navy;
            this.lblPesquisaSatis.Location = new System.Drawing.Point(59, 42);
            this.lblPesquisaSatis.Name = "lblPesquisaSatis";
            this.lblPesquisaSatis.Size = new System.Drawing.Size(496, 33);
            this.lblPesquisaSatis.TabIndex = 0;
            this.lblPesquisaSatis.TabStop = true;
            this.lblPesquisaSatis.Text = "Aguardando Pesquisa de Satisfação ";
            this.lblPesquisaSatis.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblVersao
            // 
            this.lblVersao.BackColor = System.Drawing.Color.Transparent;
            this.lblVersao.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVersao.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.lblVersao.Location = new System.Drawing.Point(338, 9);
            this.lblVersao.Name = "lblVersao";
            this.lblVersao.Size = new System.Drawing.Size(270, 16);
            this.lblVersao.TabIndex = 5;
            this.lblVersao.Text = "Versão PDV :";
            this.lblVersao.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // frmPesquisaSatisfacao
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.ClientSize = new System.Drawing.Size(620, 105);
            this.ControlBox = false;
            this.Controls.Add(this.lblVersao);
            this.Controls.Add(this.lblPesquisaSatis);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPesquisaSatisfacao";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Pesquisa Satisfacao";
            this.Load += new System.EventHandler(this.frmPesquisaSatisfacao_Load);
            this.Shown += new System.EventHandler(this.frmPesquisaSatisfacao_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmPesquisaSatisfacao_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
