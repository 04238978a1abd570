namespace PDVNFCe.Forms
{
    partial class frmListaClientesEncontrados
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
            this.grvClientes = new System.Windows.Forms.DataGridView();
            this.pnlPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grvClientes)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.lblTitulo);
            this.pnlPrincipal.Controls.Add(this.grvClientes);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblTitulo, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.grvClientes, 0);
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = System.Drawing.Color.White;
            this.lblTitulo.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitulo.ForeColor = System.Drawing.Color.Navy;
            this.lblTitulo.Location = new System.Drawing.Point(40, 90);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(720, 18);
            this.lblTitulo.TabIndex = 1;
            this.lblTitulo.Text = "";
            // 
            // grvClientes
            // 
            this.grvClientes.Location = new System.Drawing.Point(40, 120);
            this.grvClientes.Name = "grvClientes";
            this.grvClientes.Size = new System.Drawing.Size(720, 400);
            this.grvClientes.TabIndex = 2;
            this.grvClientes.AllowUserToAddRows = false;
            this.grvClientes.AllowUserToDeleteRows = false;
            this.grvClientes.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grvClientes.MultiSelect = false;
            this.grvClientes.ReadOnly = true;
            this.grvClientes.RowHeadersVisible = false;
            this.grvClientes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grvClientes.Columns.AddRange(new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Codigo", HeaderText = "Código", FillWeight = 20F }, new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Cliente", HeaderText = "Cliente", FillWeight = 60F }, new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "CodConv", HeaderText = "Convênio", FillWeight = 20F }, new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Convenio", HeaderText = "Descrição", FillWeight = 50F });
            this.grvClientes.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grvClientes_CellDoubleClick);
            // 
            // frmListaClientesEncontrados
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ButtonConfirma = true;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Name = "frmListaClientesEncontrados";
            this.Text = "Clientes encontrados";
            this.Load += new System.EventHandler(this.frmListaClientesEncontrados_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grvClientes)).EndInit();
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.DataGridView grvClientes;
    }
}
