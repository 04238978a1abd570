namespace PDVNFCe.Forms
{
    partial class frmAutorizacaoDermaClub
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
            this.lblCliente = new System.Windows.Forms.Label();
            this.dgvDescontos = new System.Windows.Forms.DataGridView();
            this.colProduto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colQtde = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPreco = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDescPbm = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPercPbm = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValorCliente = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblAjuda = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDescontos)).BeginInit();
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
            this.lblTitulo.Text = "PBM DermaClub - descontos autorizados";
            this.lblTitulo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCliente
            // 
            this.lblCliente.BackColor = System.Drawing.Color.Transparent;
            this.lblCliente.Font = new System.Drawing.Font("Dosis", 14.25F, System.Drawing.FontStyle.Bold);
            this.lblCliente.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.lblCliente.Location = new System.Drawing.Point(20, 130);
            this.lblCliente.Name = "lblCliente";
            this.lblCliente.Size = new System.Drawing.Size(760, 28);
            this.lblCliente.TabIndex = 2;
            this.lblCliente.Text = "Cliente:";
            // 
            // dgvDescontos
            // 
            this.dgvDescontos.AllowUserToAddRows = false;
            this.dgvDescontos.AllowUserToDeleteRows = false;
            this.dgvDescontos.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvDescontos.BackgroundColor = System.Drawing.Color.White;
            this.dgvDescontos.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colProduto,
            this.colQtde,
            this.colPreco,
            this.colDescPbm,
            this.colPercPbm,
            this.colValorCliente});
            this.dgvDescontos.MultiSelect = false;
            this.dgvDescontos.RowHeadersVisible = false;
            this.dgvDescontos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvDescontos.Location = new System.Drawing.Point(20, 165);
            this.dgvDescontos.Name = "dgvDescontos";
            this.dgvDescontos.Size = new System.Drawing.Size(760, 320);
            this.dgvDescontos.TabIndex = 3;
            // 
            // colProduto
            // 
            this.colProduto.HeaderText = "Produto";
            this.colProduto.FillWeight = 170F;
            this.colProduto.Name = "colProduto";
            this.colProduto.ReadOnly = true;
            // 
            // colQtde
            // 
            this.colQtde.HeaderText = "Qtde aprov.";
            this.colQtde.FillWeight = 40F;
            this.colQtde.Name = "colQtde";
            this.colQtde.ReadOnly = true;
            // 
            // colPreco
            // 
            this.colPreco.HeaderText = "Preço";
            this.colPreco.FillWeight = 45F;
            this.colPreco.Name = "colPreco";
            this.colPreco.ReadOnly = true;
            // 
            // colDescPbm
            // 
            this.colDescPbm.HeaderText = "Desc. PBM";
            this.colDescPbm.FillWeight = 45F;
            this.colDescPbm.Name = "colDescPbm";
            this.colDescPbm.ReadOnly = true;
            // 
            // colPercPbm
            // 
            this.colPercPbm.HeaderText = "% PBM";
            this.colPercPbm.FillWeight = 35F;
            this.colPercPbm.Name = "colPercPbm";
            this.colPercPbm.ReadOnly = true;
            // 
            // colValorCliente
            // 
            this.colValorCliente.HeaderText = "Valor cliente";
            this.colValorCliente.FillWeight = 50F;
            this.colValorCliente.Name = "colValorCliente";
            this.colValorCliente.ReadOnly = true;
            // 
            // lblAjuda
            // 
            this.lblAjuda.BackColor = System.Drawing.Color.Transparent;
            this.lblAjuda.Font = new System.Drawing.Font("Dosis", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblAjuda.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.lblAjuda.Location = new System.Drawing.Point(20, 492);
            this.lblAjuda.Name = "lblAjuda";
            this.lblAjuda.Size = new System.Drawing.Size(520, 40);
            this.lblAjuda.TabIndex = 4;
            this.lblAjuda.Text = "F2 aplica os descontos autorizados à venda.";
            // 
            // frmAutorizacaoDermaClub
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.lblCliente);
            this.Controls.Add(this.dgvDescontos);
            this.Controls.Add(this.lblAjuda);
            this.Name = "frmAutorizacaoDermaClub";
            this.Text = "frmAutorizacaoDermaClub";
            this.Controls.SetChildIndex(this.pictureBoxModelo, 0);
            this.Controls.SetChildIndex(this.pnlPrincipal, 0);
            this.Controls.SetChildIndex(this.lblTitulo, 0);
            this.Controls.SetChildIndex(this.lblCliente, 0);
            this.Controls.SetChildIndex(this.dgvDescontos, 0);
            this.Controls.SetChildIndex(this.lblAjuda, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dgvDescontos)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.Label lblCliente;
        private System.Windows.Forms.DataGridView dgvDescontos;
        private System.Windows.Forms.DataGridViewTextBoxColumn colProduto;
        private System.Windows.Forms.DataGridViewTextBoxColumn colQtde;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPreco;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDescPbm;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPercPbm;
        private System.Windows.Forms.DataGridViewTextBoxColumn colValorCliente;
        private System.Windows.Forms.Label lblAjuda;
    }
}
