namespace PDVNFCe.Forms
{
    partial class frmDoacao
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
            this.lblEntidade = new System.Windows.Forms.Label();
            this.cboEntidade = new System.Windows.Forms.ComboBox();
            this.lblValor = new System.Windows.Forms.Label();
            this.txtVlrDoacao = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            this.lblTitulo.BackColor = System.Drawing.Color.Transparent;
            this.lblTitulo.Font = new System.Drawing.Font("Dosis", 22F, System.Drawing.FontStyle.Bold);
            this.lblTitulo.Location = new System.Drawing.Point(12, 120);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(776, 38);
            this.lblTitulo.TabIndex = 1;
            this.lblTitulo.Text = "Doação";
            this.lblTitulo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblEntidade.BackColor = System.Drawing.Color.Transparent;
            this.lblEntidade.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.lblEntidade.Location = new System.Drawing.Point(100, 206);
            this.lblEntidade.Name = "lblEntidade";
            this.lblEntidade.Size = new System.Drawing.Size(176, 25);
            this.lblEntidade.TabIndex = 2;
            this.lblEntidade.Text = "Entidade:";
            this.lblEntidade.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cboEntidade.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.cboEntidade.Location = new System.Drawing.Point(282, 203);
            this.cboEntidade.Name = "cboEntidade";
            this.cboEntidade.Size = new System.Drawing.Size(400, 28);
            this.cboEntidade.TabIndex = 3;
            this.cboEntidade.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lblValor.BackColor = System.Drawing.Color.Transparent;
            this.lblValor.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.lblValor.Location = new System.Drawing.Point(100, 256);
            this.lblValor.Name = "lblValor";
            this.lblValor.Size = new System.Drawing.Size(176, 25);
            this.lblValor.TabIndex = 4;
            this.lblValor.Text = "Valor:";
            this.lblValor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.txtVlrDoacao.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.txtVlrDoacao.Location = new System.Drawing.Point(282, 253);
            this.txtVlrDoacao.Name = "txtVlrDoacao";
            this.txtVlrDoacao.Size = new System.Drawing.Size(150, 28);
            this.txtVlrDoacao.TabIndex = 5;
            this.txtVlrDoacao.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtVlrDoacao_KeyPress);
            // 
            // frmDoacao
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.lblEntidade);
            this.Controls.Add(this.cboEntidade);
            this.Controls.Add(this.lblValor);
            this.Controls.Add(this.txtVlrDoacao);
            this.Name = "frmDoacao";
            this.Text = "frmDoacao";
            this.Load += new System.EventHandler(this.frmDoacao_Load);
            this.Controls.SetChildIndex(this.lblTitulo, 0);
            this.Controls.SetChildIndex(this.lblEntidade, 0);
            this.Controls.SetChildIndex(this.cboEntidade, 0);
            this.Controls.SetChildIndex(this.lblValor, 0);
            this.Controls.SetChildIndex(this.txtVlrDoacao, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.Label lblEntidade;
        private System.Windows.Forms.ComboBox cboEntidade;
        private System.Windows.Forms.Label lblValor;
        private System.Windows.Forms.TextBox txtVlrDoacao;
    }
}
