namespace PDVNFCe.Forms
{
    partial class frmSelecionaTrocaPontos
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
            this.lblCartao = new System.Windows.Forms.Label();
            this.dgvTrocas = new System.Windows.Forms.DataGridView();
            this.colCodigo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDescricao = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colQtde = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPontos = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDesconto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPromocao = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.chkUsarPontos = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTrocas)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = System.Drawing.Color.Transparent;
            this.lblTitulo.Font = new System.Drawing.Font("Dosis", 20F, System.Drawing.FontStyle.Bold);
            this.lblTitulo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.lblTitulo.Location = new System.Drawing.Point(12, 90);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(776, 38);
            this.lblTitulo.TabIndex = 1;
            this.lblTitulo.Text = "Troca de pontos Beltaro Promo";
            this.lblTitulo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCartao
            // 
            this.lblCartao.BackColor = System.Drawing.Color.Transparent;
            this.lblCartao.Font = new System.Drawing.Font("Dosis", 14.25F, System.Drawing.FontStyle.Bold);
            this.lblCartao.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.lblCartao.Location = new System.Drawing.Point(20, 130);
            this.lblCartao.Name = "lblCartao";
            this.lblCartao.Size = new System.Drawing.Size(760, 28);
            this.lblCartao.TabIndex = 2;
            this.lblCartao.Text = "Cartão:";
            // 
            // dgvTrocas
            // 
            this.dgvTrocas.AllowUserToAddRows = false;
            this.dgvTrocas.AllowUserToDeleteRows = false;
            this.dgvTrocas.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvTrocas.BackgroundColor = System.Drawing.Color.White;
            this.dgvTrocas.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colCodigo,
            this.colDescricao,
            this.colQtde,
            this.colPontos,
            this.colDesconto,
            this.colPromocao});
            this.dgvTrocas.MultiSelect = false;
            this.dgvTrocas.RowHeadersVisible = false;
            this.dgvTrocas.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvTrocas.Location = new System.Drawing.Point(20, 162);
            this.dgvTrocas.Name = "dgvTrocas";
            this.dgvTrocas.Size = new System.Drawing.Size(760, 300);
            this.dgvTrocas.TabIndex = 3;
            // 
            // colCodigo
            // 
            this.colCodigo.HeaderText = "Código";
            this.colCodigo.FillWeight = 60F;
            this.colCodigo.Name = "colCodigo";
            this.colCodigo.ReadOnly = true;
            // 
            // colDescricao
            // 
            this.colDescricao.HeaderText = "Descrição";
            this.colDescricao.FillWeight = 170F;
            this.colDescricao.Name = "colDescricao";
            this.colDescricao.ReadOnly = true;
            // 
            // colQtde
            // 
            this.colQtde.HeaderText = "Qtde";
            this.colQtde.FillWeight = 40F;
            this.colQtde.Name = "colQtde";
            this.colQtde.ReadOnly = true;
            // 
            // colPontos
            // 
            this.colPontos.HeaderText = "Pontos";
            this.colPontos.FillWeight = 55F;
            this.colPontos.Name = "colPontos";
            this.colPontos.ReadOnly = true;
            // 
            // colDesconto
            // 
            this.colDesconto.HeaderText = "Desconto";
            this.colDesconto.FillWeight = 55F;
            this.colDesconto.Name = "colDesconto";
            this.colDesconto.ReadOnly = true;
            // 
            // colPromocao
            // 
            this.colPromocao.HeaderText = "Promoção";
            this.colPromocao.FillWeight = 110F;
            this.colPromocao.Name = "colPromocao";
            this.colPromocao.ReadOnly = true;
            // 
            // chkUsarPontos
            // 
            this.chkUsarPontos.BackColor = System.Drawing.Color.Transparent;
            this.chkUsarPontos.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.chkUsarPontos.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.chkUsarPontos.Location = new System.Drawing.Point(20, 475);
            this.chkUsarPontos.Name = "chkUsarPontos";
            this.chkUsarPontos.Size = new System.Drawing.Size(500, 30);
            this.chkUsarPontos.TabIndex = 4;
            this.chkUsarPontos.Text = "Utilizar troca de pontos nesta venda";
            // 
            // frmSelecionaTrocaPontos
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.lblCartao);
            this.Controls.Add(this.dgvTrocas);
            this.Controls.Add(this.chkUsarPontos);
            this.Name = "frmSelecionaTrocaPontos";
            this.Text = "frmSelecionaTrocaPontos";
            this.Controls.SetChildIndex(this.pictureBoxModelo, 0);
            this.Controls.SetChildIndex(this.pnlPrincipal, 0);
            this.Controls.SetChildIndex(this.lblTitulo, 0);
            this.Controls.SetChildIndex(this.lblCartao, 0);
            this.Controls.SetChildIndex(this.dgvTrocas, 0);
            this.Controls.SetChildIndex(this.chkUsarPontos, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTrocas)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.Label lblCartao;
        private System.Windows.Forms.DataGridView dgvTrocas;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCodigo;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDescricao;
        private System.Windows.Forms.DataGridViewTextBoxColumn colQtde;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPontos;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDesconto;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPromocao;
        private System.Windows.Forms.CheckBox chkUsarPontos;
    }
}
