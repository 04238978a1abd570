namespace PDVNFCe.Forms
{
    partial class frmSelecionaCartaoFidelidade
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
            this.dgvCartoes = new System.Windows.Forms.DataGridView();
            this.colCartao = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTipo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSituacao = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSaldo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCartoes)).BeginInit();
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
            this.lblTitulo.Text = "Selecione o cartão fidelidade do cliente";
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
            this.lblCliente.Text = "CPF:";
            // 
            // dgvCartoes
            // 
            this.dgvCartoes.AllowUserToAddRows = false;
            this.dgvCartoes.AllowUserToDeleteRows = false;
            this.dgvCartoes.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvCartoes.BackgroundColor = System.Drawing.Color.White;
            this.dgvCartoes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colCartao,
            this.colTipo,
            this.colSituacao,
            this.colSaldo});
            this.dgvCartoes.MultiSelect = false;
            this.dgvCartoes.RowHeadersVisible = false;
            this.dgvCartoes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvCartoes.Location = new System.Drawing.Point(20, 165);
            this.dgvCartoes.Name = "dgvCartoes";
            this.dgvCartoes.Size = new System.Drawing.Size(760, 355);
            this.dgvCartoes.TabIndex = 3;
            // 
            // colCartao
            // 
            this.colCartao.HeaderText = "Cartão";
            this.colCartao.FillWeight = 120F;
            this.colCartao.Name = "colCartao";
            this.colCartao.ReadOnly = true;
            // 
            // colTipo
            // 
            this.colTipo.HeaderText = "Tipo";
            this.colTipo.FillWeight = 60F;
            this.colTipo.Name = "colTipo";
            this.colTipo.ReadOnly = true;
            // 
            // colSituacao
            // 
            this.colSituacao.HeaderText = "Situação";
            this.colSituacao.FillWeight = 60F;
            this.colSituacao.Name = "colSituacao";
            this.colSituacao.ReadOnly = true;
            // 
            // colSaldo
            // 
            this.colSaldo.HeaderText = "Saldo";
            this.colSaldo.FillWeight = 60F;
            this.colSaldo.Name = "colSaldo";
            this.colSaldo.ReadOnly = true;
            // 
            // frmSelecionaCartaoFidelidade
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.lblCliente);
            this.Controls.Add(this.dgvCartoes);
            this.Name = "frmSelecionaCartaoFidelidade";
            this.Text = "frmSelecionaCartaoFidelidade";
            this.Controls.SetChildIndex(this.pictureBoxModelo, 0);
            this.Controls.SetChildIndex(this.pnlPrincipal, 0);
            this.Controls.SetChildIndex(this.lblTitulo, 0);
            this.Controls.SetChildIndex(this.lblCliente, 0);
            this.Controls.SetChildIndex(this.dgvCartoes, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dgvCartoes)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.Label lblCliente;
        private System.Windows.Forms.DataGridView dgvCartoes;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCartao;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTipo;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSituacao;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSaldo;
    }
}
