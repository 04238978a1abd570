namespace PDVNFCe.Forms
{
    partial class frmPesquisas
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnPesquisarClientes = new System.Windows.Forms.Button();
            this.lblTitulo = new System.Windows.Forms.Label();
            this.txtPesq = new System.Windows.Forms.TextBox();
            this.grvPesq = new System.Windows.Forms.DataGridView();
            this.codigo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descricao = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Cd_Conv = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Desc_Conv = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grvPesq)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.panel1.Controls.Add(this.btnPesquisarClientes);
            this.panel1.Controls.Add(this.lblTitulo);
            this.panel1.Controls.Add(this.txtPesq);
            this.panel1.Controls.Add(this.grvPesq);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(641, 340);
            this.panel1.TabIndex = 0;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // btnPesquisarClientes
            // 
            this.btnPesquisarClientes.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPesquisarClientes.Location = new System.Drawing.Point(478, 44);
            this.btnPesquisarClientes.Name = "btnPesquisarClientes";
            this.btnPesquisarClientes.Size = new System.Drawing.Size(150, 34);
            this.btnPesquisarClientes.TabIndex = 1;
            this.btnPesquisarClientes.Text = "Pesquisar (F6)";
            this.btnPesquisarClientes.UseVisualStyleBackColor = true;
            this.btnPesquisarClientes.Visible = false;
            this.btnPesquisarClientes.Click += new System.EventHandler(this.btnPesquisarClientes_Click);
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = System.Drawing.Color.Transparent;
            this.lblTitulo.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitulo.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.lblTitulo.Location = new System.Drawing.Point(12, 9);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(517, 23);
            this.lblTitulo.TabIndex = 6;
            this.lblTitulo.Text = "Pesquisa de ...";
            this.lblTitulo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtPesq
            // 
            this.txtPesq.BackColor = System.Drawing.Color.White;
            this.txtPesq.Location = new System.Drawing.Point(12, 51);
            this.txtPesq.Name = "txtPesq";
            this.txtPesq.Size = new System.Drawing.Size(460, 22);
            this.txtPesq.TabIndex = 0;
            this.txtPesq.TextChanged += new System.EventHandler(this.txtPesq_TextChanged);
            this.txtPesq.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPesq_KeyDown);
            this.txtPesq.Leave += new System.EventHandler(this.txtPesq_Leave);
            // 
            // grvPesq
            // 
            this.grvPesq.AllowUserToAddRows = false;
            this.grvPesq.AllowUserToDeleteRows = false;
            this.grvPesq.AllowUserToResizeColumns = false;
            this.grvPesq.AllowUserToResizeRows = false;
            this.grvPesq.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grvPesq.BackgroundColor = System.Drawing.Color.White;
            this.grvPesq.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.grvPesq.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.grvPesq.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.codigo,
            this.descricao,
            this.Cd_Conv,
            this.Desc_Conv});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Navy;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grvPesq.DefaultCellStyle = dataGridViewCellStyle1;
            this.grvPesq.Location = new System.Drawing.Point(12, 89);
            this.grvPesq.Margin = new System.Windows.Forms.Padding(4);
            this.grvPesq.MultiSelect = false;
            this.grvPesq.Name = "grvPesq";
            this.grvPesq.ReadOnly = true;
            this.grvPesq.RowHeadersVisible = false;
            this.grvPesq.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grvPesq.Size = new System.Drawing.Size(616, 241);
            this.grvPesq.TabIndex = 2;
            this.grvPesq.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grvPesq_CellDoubleClick);
            this.grvPesq.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grvPesq_KeyDown);
            this.grvPesq.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.grvPesq_KeyPress);
            // 
            // codigo
            // 
            this.codigo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopRight;
            dataGridViewCellStyle2.Format = "0000";
            this.codigo.DefaultCellStyle = dataGridViewCellStyle2;
            this.codigo.FillWeight = 30.45685F;
            this.codigo.HeaderText = "Código";
            this.codigo.Name = "codigo";
            this.codigo.ReadOnly = true;
            this.codigo.Width = 77;
            // 
            // descricao
            // 
            this.descricao.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.descricao.FillWeight = 169.5432F;
            this.descricao.HeaderText = "Descrição";
            this.descricao.Name = "descricao";
            this.descricao.ReadOnly = true;
            this.descricao.Width = 96;
            // 
            // Cd_Conv
            // 
            this.Cd_Conv.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Cd_Conv.HeaderText = "Cód. Conv.";
            this.Cd_Conv.Name = "Cd_Conv";
            this.Cd_Conv.ReadOnly = true;
            this.Cd_Conv.Visible = false;
            // 
            // Desc_Conv
            // 
            this.Desc_Conv.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Desc_Conv.HeaderText = "Desc. Conv.";
            this.Desc_Conv.Name = "Desc_Conv";
            this.Desc_Conv.ReadOnly = true;
            this.Desc_Conv.Visible = false;
            // 
            // frmPesquisas
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(641, 343);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPesquisas";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Pesquisas";
            this.Load += new System.EventHandler(this.frmPesquisas_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmPesquisas_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmPesquisas_KeyPress);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grvPesq)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridView grvPesq;
        private System.Windows.Forms.TextBox txtPesq;
        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.DataGridViewTextBoxColumn codigo;
        private System.Windows.Forms.DataGridViewTextBoxColumn descricao;
        private System.Windows.Forms.DataGridViewTextBoxColumn Cd_Conv;
        private System.Windows.Forms.DataGridViewTextBoxColumn Desc_Conv;
        private System.Windows.Forms.Button btnPesquisarClientes;
    }
}
