namespace PDVNFCe.Forms
{
    partial class frmOrcamento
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
            this.lblOrc = new System.Windows.Forms.Label();
            this.txtCdOrc = new System.Windows.Forms.TextBox();
            this.lblTipo = new System.Windows.Forms.Label();
            this.lblCliente = new System.Windows.Forms.Label();
            this.grvItens = new System.Windows.Forms.DataGridView();
            this.lblTot = new System.Windows.Forms.Label();
            this.lblTotal = new System.Windows.Forms.Label();
            this.pnlPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grvItens)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.lblOrc);
            this.pnlPrincipal.Controls.Add(this.txtCdOrc);
            this.pnlPrincipal.Controls.Add(this.lblTipo);
            this.pnlPrincipal.Controls.Add(this.lblCliente);
            this.pnlPrincipal.Controls.Add(this.grvItens);
            this.pnlPrincipal.Controls.Add(this.lblTot);
            this.pnlPrincipal.Controls.Add(this.lblTotal);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblOrc, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtCdOrc, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblTipo, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblCliente, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.grvItens, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblTot, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblTotal, 0);
            // 
            // lblOrc
            // 
            this.lblOrc.BackColor = System.Drawing.Color.White;
            this.lblOrc.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOrc.ForeColor = System.Drawing.Color.Navy;
            this.lblOrc.Location = new System.Drawing.Point(40, 90);
            this.lblOrc.Name = "lblOrc";
            this.lblOrc.Size = new System.Drawing.Size(120, 18);
            this.lblOrc.TabIndex = 1;
            this.lblOrc.Text = "Orçamento";
            // 
            // txtCdOrc
            // 
            this.txtCdOrc.BackColor = System.Drawing.Color.White;
            this.txtCdOrc.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCdOrc.ForeColor = System.Drawing.Color.Navy;
            this.txtCdOrc.Location = new System.Drawing.Point(170, 90);
            this.txtCdOrc.Name = "txtCdOrc";
            this.txtCdOrc.Size = new System.Drawing.Size(116, 18);
            this.txtCdOrc.TabIndex = 2;
            this.txtCdOrc.MaxLength = 12;
            this.txtCdOrc.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCdOrc_KeyPress);
            // 
            // lblTipo
            // 
            this.lblTipo.BackColor = System.Drawing.Color.White;
            this.lblTipo.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTipo.ForeColor = System.Drawing.Color.Navy;
            this.lblTipo.Location = new System.Drawing.Point(300, 90);
            this.lblTipo.Name = "lblTipo";
            this.lblTipo.Size = new System.Drawing.Size(150, 18);
            this.lblTipo.TabIndex = 3;
            this.lblTipo.Text = "";
            // 
            // lblCliente
            // 
            this.lblCliente.BackColor = System.Drawing.Color.White;
            this.lblCliente.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCliente.ForeColor = System.Drawing.Color.Navy;
            this.lblCliente.Location = new System.Drawing.Point(460, 90);
            this.lblCliente.Name = "lblCliente";
            this.lblCliente.Size = new System.Drawing.Size(300, 18);
            this.lblCliente.TabIndex = 4;
            this.lblCliente.Text = "";
            // 
            // grvItens
            // 
            this.grvItens.Location = new System.Drawing.Point(40, 120);
            this.grvItens.Name = "grvItens";
            this.grvItens.Size = new System.Drawing.Size(720, 370);
            this.grvItens.TabIndex = 5;
            this.grvItens.AllowUserToAddRows = false;
            this.grvItens.AllowUserToDeleteRows = false;
            this.grvItens.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grvItens.MultiSelect = false;
            this.grvItens.ReadOnly = true;
            this.grvItens.RowHeadersVisible = false;
            this.grvItens.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grvItens.Columns.AddRange(new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Codigo", HeaderText = "Código", FillWeight = 20F }, new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Produto", HeaderText = "Produto", FillWeight = 60F }, new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Qtde", HeaderText = "Qtde", FillWeight = 15F }, new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Unitario", HeaderText = "Unitário", FillWeight = 20F }, new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "Total", HeaderText = "Total", FillWeight = 20F });
            // 
            // lblTot
            // 
            this.lblTot.BackColor = System.Drawing.Color.White;
            this.lblTot.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTot.ForeColor = System.Drawing.Color.Navy;
            this.lblTot.Location = new System.Drawing.Point(480, 500);
            this.lblTot.Name = "lblTot";
            this.lblTot.Size = new System.Drawing.Size(150, 18);
            this.lblTot.TabIndex = 6;
            this.lblTot.Text = "Total";
            // 
            // lblTotal
            // 
            this.lblTotal.BackColor = System.Drawing.Color.White;
            this.lblTotal.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotal.ForeColor = System.Drawing.Color.Navy;
            this.lblTotal.Location = new System.Drawing.Point(640, 500);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new System.Drawing.Size(120, 18);
            this.lblTotal.TabIndex = 7;
            this.lblTotal.Text = "";
            // 
            // frmOrcamento
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ButtonConfirma = true;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Name = "frmOrcamento";
            this.Text = "Orçamento";
            this.Load += new System.EventHandler(this.frmOrcamento_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grvItens)).EndInit();
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblOrc;
        private System.Windows.Forms.TextBox txtCdOrc;
        private System.Windows.Forms.Label lblTipo;
        private System.Windows.Forms.Label lblCliente;
        private System.Windows.Forms.DataGridView grvItens;
        private System.Windows.Forms.Label lblTot;
        private System.Windows.Forms.Label lblTotal;
    }
}
