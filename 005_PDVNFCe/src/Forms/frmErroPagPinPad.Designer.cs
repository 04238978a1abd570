namespace PDVNFCe.Forms
{
    partial class frmErroPagPinPad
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
            this.lblTitulo = new System.Windows.Forms.Label();
            this.lblOpcoes = new System.Windows.Forms.Label();
            this.lblOpcao = new System.Windows.Forms.Label();
            this.txtOpcao = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            this.lblTitulo.BackColor = System.Drawing.Color.Transparent;
            this.lblTitulo.Font = new System.Drawing.Font("Dosis", 22F, System.Drawing.FontStyle.Bold);
            this.lblTitulo.Location = new System.Drawing.Point(12, 120);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(776, 38);
            this.lblTitulo.TabIndex = 1;
            this.lblTitulo.Text = "Falha ao conectar no PinPad";
            this.lblTitulo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblOpcoes.BackColor = System.Drawing.Color.Transparent;
            this.lblOpcoes.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.lblOpcoes.Location = new System.Drawing.Point(200, 190);
            this.lblOpcoes.Name = "lblOpcoes";
            this.lblOpcoes.Size = new System.Drawing.Size(500, 110);
            this.lblOpcoes.TabIndex = 2;
            this.lblOpcoes.Text = "1 - Exibir novamente no PinPad\r\n2 - Imprimir o QR Code na impressora\r\n3 - Desfazer o pagamento";
            this.lblOpcao.BackColor = System.Drawing.Color.Transparent;
            this.lblOpcao.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.lblOpcao.Location = new System.Drawing.Point(200, 320);
            this.lblOpcao.Name = "lblOpcao";
            this.lblOpcao.Size = new System.Drawing.Size(100, 25);
            this.lblOpcao.TabIndex = 3;
            this.lblOpcao.Text = "Opção:";
            this.txtOpcao.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.txtOpcao.Location = new System.Drawing.Point(310, 317);
            this.txtOpcao.Name = "txtOpcao";
            this.txtOpcao.Size = new System.Drawing.Size(60, 28);
            this.txtOpcao.TabIndex = 4;
            this.txtOpcao.MaxLength = 1;
            this.txtOpcao.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtOpcao_KeyPress);
            // 
            // frmErroPagPinPad
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.lblOpcoes);
            this.Controls.Add(this.lblOpcao);
            this.Controls.Add(this.txtOpcao);
            this.Name = "frmErroPagPinPad";
            this.Text = "frmErroPagPinPad";
            this.Controls.SetChildIndex(this.lblTitulo, 0);
            this.Controls.SetChildIndex(this.lblOpcoes, 0);
            this.Controls.SetChildIndex(this.lblOpcao, 0);
            this.Controls.SetChildIndex(this.txtOpcao, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.Label lblOpcoes;
        private System.Windows.Forms.Label lblOpcao;
        private System.Windows.Forms.TextBox txtOpcao;
    }
}
