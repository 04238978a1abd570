namespace PDVNFCe.Forms
{
    partial class frmResumoDescontosPromo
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
            this.dgvItens = new System.Windows.Forms.DataGridView();
            this.colCodigo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDescricao = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colQtde = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDesconto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValorFinal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPromocao = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblTotalDesconto = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgvItens)).BeginInit();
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
            this.lblTitulo.Text = "Resumo dos descontos Beltaro Promo";
            this.lblTitulo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dgvItens
            // 
            this.dgvItens.AllowUserToAddRows = false;
            this.dgvItens.AllowUserToDeleteRows = false;
            this.dgvItens.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvItens.BackgroundColor = System.Drawing.Color.White;
            this.dgvItens.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colCodigo,
            this.colDescricao,
            this.colQtde,
            this.colValor,
            this.colDesconto,
            this.colValorFinal,
            this.colPromocao});
            this.dgvItens.MultiSelect = false;
            this.dgvItens.RowHeadersVisible = false;
            this.dgvItens.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvItens.Location = new System.Drawing.Point(20, 135);
            this.dgvItens.Name = "dgvItens";
            this.dgvItens.Size = new System.Drawing.Size(760, 340);
            this.dgvItens.TabIndex = 2;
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
            this.colDescricao.FillWeight = 160F;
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
            // colValor
            // 
            this.colValor.HeaderText = "Valor";
            this.colValor.FillWeight = 55F;
            this.colValor.Name = "colValor";
            this.colValor.ReadOnly = true;
            // 
            // colDesconto
            // 
            this.colDesconto.HeaderText = "Desconto";
            this.colDesconto.FillWeight = 55F;
            this.colDesconto.Name = "colDesconto";
            this.colDesconto.ReadOnly = true;
            // 
            // colValorFinal
            // 
            this.colValorFinal.HeaderText = "Valor final";
            this.colValorFinal.FillWeight = 55F;
            this.colValorFinal.Name = "colValorFinal";
            this.colValorFinal.ReadOnly = true;
            // 
            // colPromocao
            // 
            this.colPromocao.HeaderText = "Promoção";
            this.colPromocao.FillWeight = 120F;
            this.colPromocao.Name = "colPromocao";
            this.colPromocao.ReadOnly = true;
            // 
            // lblTotalDesconto
            // 
            this.lblTotalDesconto.BackColor = System.Drawing.Color.Transparent;
            this.lblTotalDesconto.Font = new System.Drawing.Font("Dosis", 14.25F, System.Drawing.FontStyle.Bold);
            this.lblTotalDesconto.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.lblTotalDesconto.Location = new System.Drawing.Point(20, 485);
            this.lblTotalDesconto.Name = "lblTotalDesconto";
            this.lblTotalDesconto.Size = new System.Drawing.Size(500, 30);
            this.lblTotalDesconto.TabIndex = 3;
            this.lblTotalDesconto.Text = "Total de descontos: 0,00";
            // 
            // frmResumoDescontosPromo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.dgvItens);
            this.Controls.Add(this.lblTotalDesconto);
            this.Name = "frmResumoDescontosPromo";
            this.Text = "frmResumoDescontosPromo";
            this.Controls.SetChildIndex(this.pictureBoxModelo, 0);
            this.Controls.SetChildIndex(this.pnlPrincipal, 0);
            this.Controls.SetChildIndex(this.lblTitulo, 0);
            this.Controls.SetChildIndex(this.dgvItens, 0);
            this.Controls.SetChildIndex(this.lblTotalDesconto, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dgvItens)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.DataGridView dgvItens;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCodigo;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDescricao;
        private System.Windows.Forms.DataGridViewTextBoxColumn colQtde;
        private System.Windows.Forms.DataGridViewTextBoxColumn colValor;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDesconto;
        private System.Windows.Forms.DataGridViewTextBoxColumn colValorFinal;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPromocao;
        private System.Windows.Forms.Label lblTotalDesconto;
    }
}
