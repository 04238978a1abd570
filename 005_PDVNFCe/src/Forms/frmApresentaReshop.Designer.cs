namespace PDVNFCe.Forms
{
    partial class frmApresentaReshop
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
            this.lblSaldo = new System.Windows.Forms.Label();
            this.lblMensagens = new System.Windows.Forms.Label();
            this.dgvCampanhas = new System.Windows.Forms.DataGridView();
            this.colSeleciona = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNome = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDescricao = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDesconto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblCupom = new System.Windows.Forms.Label();
            this.txtCupom = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCampanhas)).BeginInit();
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
            this.lblTitulo.Text = "Fidelidade Reshop";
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
            // lblSaldo
            // 
            this.lblSaldo.BackColor = System.Drawing.Color.Transparent;
            this.lblSaldo.Font = new System.Drawing.Font("Dosis", 14.25F, System.Drawing.FontStyle.Bold);
            this.lblSaldo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.lblSaldo.Location = new System.Drawing.Point(20, 160);
            this.lblSaldo.Name = "lblSaldo";
            this.lblSaldo.Size = new System.Drawing.Size(760, 28);
            this.lblSaldo.TabIndex = 3;
            this.lblSaldo.Text = "Saldo:";
            // 
            // lblMensagens
            // 
            this.lblMensagens.BackColor = System.Drawing.Color.Transparent;
            this.lblMensagens.Font = new System.Drawing.Font("Dosis", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblMensagens.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.lblMensagens.Location = new System.Drawing.Point(20, 190);
            this.lblMensagens.Name = "lblMensagens";
            this.lblMensagens.Size = new System.Drawing.Size(760, 50);
            this.lblMensagens.TabIndex = 4;
            // 
            // dgvCampanhas
            // 
            this.dgvCampanhas.AllowUserToAddRows = false;
            this.dgvCampanhas.AllowUserToDeleteRows = false;
            this.dgvCampanhas.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvCampanhas.BackgroundColor = System.Drawing.Color.White;
            this.dgvCampanhas.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSeleciona,
            this.colId,
            this.colNome,
            this.colDescricao,
            this.colDesconto});
            this.dgvCampanhas.MultiSelect = false;
            this.dgvCampanhas.RowHeadersVisible = false;
            this.dgvCampanhas.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvCampanhas.Location = new System.Drawing.Point(20, 245);
            this.dgvCampanhas.Name = "dgvCampanhas";
            this.dgvCampanhas.Size = new System.Drawing.Size(760, 235);
            this.dgvCampanhas.TabIndex = 5;
            // 
            // colSeleciona
            // 
            this.colSeleciona.HeaderText = "Usar";
            this.colSeleciona.FillWeight = 25F;
            this.colSeleciona.Name = "colSeleciona";
            // 
            // colId
            // 
            this.colId.HeaderText = "Id";
            this.colId.FillWeight = 30F;
            this.colId.Name = "colId";
            this.colId.ReadOnly = true;
            // 
            // colNome
            // 
            this.colNome.HeaderText = "Campanha";
            this.colNome.FillWeight = 150F;
            this.colNome.Name = "colNome";
            this.colNome.ReadOnly = true;
            // 
            // colDescricao
            // 
            this.colDescricao.HeaderText = "Descrição";
            this.colDescricao.FillWeight = 180F;
            this.colDescricao.Name = "colDescricao";
            this.colDescricao.ReadOnly = true;
            // 
            // colDesconto
            // 
            this.colDesconto.HeaderText = "Desconto";
            this.colDesconto.FillWeight = 50F;
            this.colDesconto.Name = "colDesconto";
            this.colDesconto.ReadOnly = true;
            // 
            // lblCupom
            // 
            this.lblCupom.BackColor = System.Drawing.Color.Transparent;
            this.lblCupom.Font = new System.Drawing.Font("Dosis", 14.25F, System.Drawing.FontStyle.Bold);
            this.lblCupom.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.lblCupom.Location = new System.Drawing.Point(20, 492);
            this.lblCupom.Name = "lblCupom";
            this.lblCupom.Size = new System.Drawing.Size(200, 28);
            this.lblCupom.TabIndex = 6;
            this.lblCupom.Text = "Cupom (promocode):";
            // 
            // txtCupom
            // 
            this.txtCupom.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.txtCupom.Location = new System.Drawing.Point(225, 490);
            this.txtCupom.Name = "txtCupom";
            this.txtCupom.Size = new System.Drawing.Size(250, 28);
            this.txtCupom.TabIndex = 7;
            // 
            // frmApresentaReshop
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.lblCliente);
            this.Controls.Add(this.lblSaldo);
            this.Controls.Add(this.lblMensagens);
            this.Controls.Add(this.dgvCampanhas);
            this.Controls.Add(this.lblCupom);
            this.Controls.Add(this.txtCupom);
            this.Name = "frmApresentaReshop";
            this.Text = "frmApresentaReshop";
            this.Controls.SetChildIndex(this.pictureBoxModelo, 0);
            this.Controls.SetChildIndex(this.pnlPrincipal, 0);
            this.Controls.SetChildIndex(this.lblTitulo, 0);
            this.Controls.SetChildIndex(this.lblCliente, 0);
            this.Controls.SetChildIndex(this.lblSaldo, 0);
            this.Controls.SetChildIndex(this.lblMensagens, 0);
            this.Controls.SetChildIndex(this.dgvCampanhas, 0);
            this.Controls.SetChildIndex(this.lblCupom, 0);
            this.Controls.SetChildIndex(this.txtCupom, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dgvCampanhas)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.Label lblCliente;
        private System.Windows.Forms.Label lblSaldo;
        private System.Windows.Forms.Label lblMensagens;
        private System.Windows.Forms.DataGridView dgvCampanhas;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colSeleciona;
        private System.Windows.Forms.DataGridViewTextBoxColumn colId;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNome;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDescricao;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDesconto;
        private System.Windows.Forms.Label lblCupom;
        private System.Windows.Forms.TextBox txtCupom;
    }
}
