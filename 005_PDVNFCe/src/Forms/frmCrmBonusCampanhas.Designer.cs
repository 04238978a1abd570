namespace PDVNFCe.Forms
{
    partial class frmCrmBonusCampanhas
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
            this.dgvCampanhas = new System.Windows.Forms.DataGridView();
            this.colCampanha = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblAjuda = new System.Windows.Forms.Label();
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
            this.lblTitulo.Text = "Campanhas CRM Bônus disponíveis";
            this.lblTitulo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dgvCampanhas
            // 
            this.dgvCampanhas.AllowUserToAddRows = false;
            this.dgvCampanhas.AllowUserToDeleteRows = false;
            this.dgvCampanhas.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvCampanhas.BackgroundColor = System.Drawing.Color.White;
            this.dgvCampanhas.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colCampanha});
            this.dgvCampanhas.MultiSelect = false;
            this.dgvCampanhas.RowHeadersVisible = false;
            this.dgvCampanhas.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvCampanhas.Location = new System.Drawing.Point(20, 140);
            this.dgvCampanhas.Name = "dgvCampanhas";
            this.dgvCampanhas.Size = new System.Drawing.Size(760, 340);
            this.dgvCampanhas.TabIndex = 2;
            // 
            // colCampanha
            // 
            this.colCampanha.HeaderText = "Campanha";
            this.colCampanha.FillWeight = 100F;
            this.colCampanha.Name = "colCampanha";
            this.colCampanha.ReadOnly = true;
            // 
            // lblAjuda
            // 
            this.lblAjuda.BackColor = System.Drawing.Color.Transparent;
            this.lblAjuda.Font = new System.Drawing.Font("Dosis", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblAjuda.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.lblAjuda.Location = new System.Drawing.Point(20, 490);
            this.lblAjuda.Name = "lblAjuda";
            this.lblAjuda.Size = new System.Drawing.Size(520, 40);
            this.lblAjuda.TabIndex = 3;
            this.lblAjuda.Text = "F2 usa a campanha selecionada. Esc segue sem campanha.";
            // 
            // frmCrmBonusCampanhas
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.dgvCampanhas);
            this.Controls.Add(this.lblAjuda);
            this.Name = "frmCrmBonusCampanhas";
            this.Text = "frmCrmBonusCampanhas";
            this.Controls.SetChildIndex(this.pictureBoxModelo, 0);
            this.Controls.SetChildIndex(this.pnlPrincipal, 0);
            this.Controls.SetChildIndex(this.lblTitulo, 0);
            this.Controls.SetChildIndex(this.dgvCampanhas, 0);
            this.Controls.SetChildIndex(this.lblAjuda, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dgvCampanhas)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.DataGridView dgvCampanhas;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCampanha;
        private System.Windows.Forms.Label lblAjuda;
    }
}
