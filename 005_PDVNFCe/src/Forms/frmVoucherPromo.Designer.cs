namespace PDVNFCe.Forms
{
    partial class frmVoucherPromo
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
            this.lblTotalVenda = new System.Windows.Forms.Label();
            this.lblVoucher = new System.Windows.Forms.Label();
            this.txtVoucher = new System.Windows.Forms.TextBox();
            this.lblAjuda = new System.Windows.Forms.Label();
            this.dgvVouchers = new System.Windows.Forms.DataGridView();
            this.colCodigo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTipo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvVouchers)).BeginInit();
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
            this.lblTitulo.Text = "Vouchers Beltaro Promo";
            this.lblTitulo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblTotalVenda
            // 
            this.lblTotalVenda.BackColor = System.Drawing.Color.Transparent;
            this.lblTotalVenda.Font = new System.Drawing.Font("Dosis", 14.25F, System.Drawing.FontStyle.Bold);
            this.lblTotalVenda.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.lblTotalVenda.Location = new System.Drawing.Point(20, 130);
            this.lblTotalVenda.Name = "lblTotalVenda";
            this.lblTotalVenda.Size = new System.Drawing.Size(400, 28);
            this.lblTotalVenda.TabIndex = 2;
            this.lblTotalVenda.Text = "Total da venda:";
            // 
            // lblVoucher
            // 
            this.lblVoucher.BackColor = System.Drawing.Color.Transparent;
            this.lblVoucher.Font = new System.Drawing.Font("Dosis", 14.25F, System.Drawing.FontStyle.Bold);
            this.lblVoucher.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.lblVoucher.Location = new System.Drawing.Point(20, 165);
            this.lblVoucher.Name = "lblVoucher";
            this.lblVoucher.Size = new System.Drawing.Size(130, 28);
            this.lblVoucher.TabIndex = 3;
            this.lblVoucher.Text = "Voucher:";
            // 
            // txtVoucher
            // 
            this.txtVoucher.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.txtVoucher.Location = new System.Drawing.Point(155, 163);
            this.txtVoucher.Name = "txtVoucher";
            this.txtVoucher.Size = new System.Drawing.Size(300, 28);
            this.txtVoucher.TabIndex = 4;
            this.txtVoucher.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtVoucher_KeyDown);
            // 
            // lblAjuda
            // 
            this.lblAjuda.BackColor = System.Drawing.Color.Transparent;
            this.lblAjuda.Font = new System.Drawing.Font("Dosis", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblAjuda.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.lblAjuda.Location = new System.Drawing.Point(465, 165);
            this.lblAjuda.Name = "lblAjuda";
            this.lblAjuda.Size = new System.Drawing.Size(315, 28);
            this.lblAjuda.TabIndex = 5;
            this.lblAjuda.Text = "Enter inclui / Del exclui o voucher";
            // 
            // dgvVouchers
            // 
            this.dgvVouchers.AllowUserToAddRows = false;
            this.dgvVouchers.AllowUserToDeleteRows = false;
            this.dgvVouchers.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvVouchers.BackgroundColor = System.Drawing.Color.White;
            this.dgvVouchers.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colCodigo,
            this.colId,
            this.colTipo});
            this.dgvVouchers.MultiSelect = false;
            this.dgvVouchers.RowHeadersVisible = false;
            this.dgvVouchers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvVouchers.Location = new System.Drawing.Point(20, 200);
            this.dgvVouchers.Name = "dgvVouchers";
            this.dgvVouchers.Size = new System.Drawing.Size(760, 320);
            this.dgvVouchers.TabIndex = 6;
            this.dgvVouchers.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvVouchers_KeyDown);
            // 
            // colCodigo
            // 
            this.colCodigo.HeaderText = "Código";
            this.colCodigo.FillWeight = 120F;
            this.colCodigo.Name = "colCodigo";
            this.colCodigo.ReadOnly = true;
            // 
            // colId
            // 
            this.colId.HeaderText = "Id";
            this.colId.FillWeight = 80F;
            this.colId.Name = "colId";
            this.colId.ReadOnly = true;
            // 
            // colTipo
            // 
            this.colTipo.HeaderText = "Tipo";
            this.colTipo.FillWeight = 80F;
            this.colTipo.Name = "colTipo";
            this.colTipo.ReadOnly = true;
            // 
            // frmVoucherPromo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.lblTotalVenda);
            this.Controls.Add(this.lblVoucher);
            this.Controls.Add(this.txtVoucher);
            this.Controls.Add(this.lblAjuda);
            this.Controls.Add(this.dgvVouchers);
            this.Name = "frmVoucherPromo";
            this.Text = "frmVoucherPromo";
            this.Controls.SetChildIndex(this.pictureBoxModelo, 0);
            this.Controls.SetChildIndex(this.pnlPrincipal, 0);
            this.Controls.SetChildIndex(this.lblTitulo, 0);
            this.Controls.SetChildIndex(this.lblTotalVenda, 0);
            this.Controls.SetChildIndex(this.lblVoucher, 0);
            this.Controls.SetChildIndex(this.txtVoucher, 0);
            this.Controls.SetChildIndex(this.lblAjuda, 0);
            this.Controls.SetChildIndex(this.dgvVouchers, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dgvVouchers)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.Label lblTotalVenda;
        private System.Windows.Forms.Label lblVoucher;
        private System.Windows.Forms.TextBox txtVoucher;
        private System.Windows.Forms.Label lblAjuda;
        private System.Windows.Forms.DataGridView dgvVouchers;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCodigo;
        private System.Windows.Forms.DataGridViewTextBoxColumn colId;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTipo;
    }
}
