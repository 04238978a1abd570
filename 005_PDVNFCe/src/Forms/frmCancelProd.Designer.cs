namespace PDVNFCe.Forms
{
    partial class frmCancelProd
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
            this.lblTitulo = new System.Windows.Forms.Label();
            this.lblOrcamento = new System.Windows.Forms.Label();
            this.grvItens = new System.Windows.Forms.DataGridView();
            this.pnlPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grvItens)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.lblTitulo);
            this.pnlPrincipal.Controls.Add(this.lblOrcamento);
            this.pnlPrincipal.Controls.Add(this.grvItens);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblTitulo, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblOrcamento, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.grvItens, 0);
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = System.Drawing.Color.White;
            this.lblTitulo.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitulo.ForeColor = System.Drawing.Color.Navy;
            this.lblTitulo.Location = new System.Drawing.Point(40, 90);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(500, 18);
            this.lblTitulo.TabIndex = 1;
            this.lblTitulo.Text = "Selecione o item a cancelar e tecle F2";
            // 
            // lblOrcamento
            // 
            this.lblOrcamento.BackColor = System.Drawing.Color.White;
            this.lblOrcamento.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOrcamento.ForeColor = System.Drawing.Color.Navy;
            this.lblOrcamento.Location = new System.Drawing.Point(560, 90);
            this.lblOrcamento.Name = "lblOrcamento";
            this.lblOrcamento.Size = new System.Drawing.Size(200, 18);
            this.lblOrcamento.TabIndex = 2;
            this.lblOrcamento.Text = "";
            // 
            // grvItens
            // 
            this.grvItens.Location = new System.Drawing.Point(40, 120);
            this.grvItens.Name = "grvItens";
            this.grvItens.Size = new System.Drawing.Size(720, 400);
            this.grvItens.TabIndex = 3;
            this.grvItens.AllowUserToAddRows = false;
            this.grvItens.AllowUserToDeleteRows = false;
            this.grvItens.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grvItens.MultiSelect = false;
            this.grvItens.ReadOnly = true;
            this.grvItens.RowHeadersVisible = false;
            this.grvItens.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grvItens.Columns.AddRange(new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Item", HeaderText = "Item", FillWeight = 15F }, new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Codigo", HeaderText = "Código", FillWeight = 20F }, new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Produto", HeaderText = "Produto", FillWeight = 60F }, new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Qtde", HeaderText = "Qtde", FillWeight = 15F }, new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Total", HeaderText = "Total", FillWeight = 20F });
            // 
            // frmCancelProd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ButtonConfirma = true;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Name = "frmCancelProd";
            this.Text = "Cancelamento de item";
            this.Load += new System.EventHandler(this.frmCancelProd_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grvItens)).EndInit();
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.Label lblOrcamento;
        private System.Windows.Forms.DataGridView grvItens;
    }
}
