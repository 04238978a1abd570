namespace PDVNFCe.Forms
{
    partial class frmLotePDV
    {
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Método necessário para suporte do Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlBase = new System.Windows.Forms.Panel();
            this.btnConfirma = new System.Windows.Forms.Button();
            this.panelGrid = new System.Windows.Forms.Panel();
            this.gridLote = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblInserirLote = new System.Windows.Forms.Label();
            this.txtLote = new System.Windows.Forms.TextBox();
            this.btnDeletar = new System.Windows.Forms.Button();
            this.pnlBase.SuspendLayout();
            this.panelGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridLote)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlBase
            // 
            this.pnlBase.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.pnlBase.Controls.Add(this.btnDeletar);
            this.pnlBase.Controls.Add(this.btnConfirma);
            this.pnlBase.Controls.Add(this.panelGrid);
            this.pnlBase.Controls.Add(this.lblInserirLote);
            this.pnlBase.Controls.Add(this.txtLote);
            this.pnlBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBase.Location = new System.Drawing.Point(0, 0);
            this.pnlBase.Name = "pnlBase";
            this.pnlBase.Size = new System.Drawing.Size(250, 284);
            this.pnlBase.TabIndex = 52;
            // 
            // btnConfirma
            // 
            this.btnConfirma.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConfirma.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnConfirma.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnConfirma.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnConfirma.Location = new System.Drawing.Point(108, 256);
            this.btnConfirma.Name = "btnConfirma";
            this.btnConfirma.Size = new System.Drawing.Size(138, 24);
            this.btnConfirma.TabIndex = 3;
            this.btnConfirma.Text = "Confirma - F2";
            this.btnConfirma.UseVisualStyleBackColor = true;
            this.btnConfirma.Click += new System.EventHandler(this.btnConfirma_Click);
            // 
            // panelGrid
            // 
            this.panelGrid.Controls.Add(this.gridLote);
            this.panelGrid.Location = new System.Drawing.Point(3, 50);
            this.panelGrid.Name = "panelGrid";
            this.panelGrid.Size = new System.Drawing.Size(247, 200);
            this.panelGrid.TabIndex = 2;
            // 
            // gridLote
            // 
            this.gridLote.AllowUserToDeleteRows = false;
            this.gridLote.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            this.gridLote.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridLote.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2});
            this.gridLote.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridLote.Location = new System.Drawing.Point(0, 0);
            this.gridLote.Name = "gridLote";
            this.gridLote.ReadOnly = true;
            this.gridLote.RowHeadersVisible = false;
            this.gridLote.Size = new System.Drawing.Size(247, 200);
            this.gridLote.TabIndex = 0;
            this.gridLote.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridLote_CellClick);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "N° do Lote";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 200;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "Qtde";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Width = 50;
            // 
            // lblInserirLote
            // 
            this.lblInserirLote.AutoSize = true;
            this.lblInserirLote.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInserirLote.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.lblInserirLote.Location = new System.Drawing.Point(79, 6);
            this.lblInserirLote.Name = "lblInserirLote";
            this.lblInserirLote.Size = new System.Drawing.Size(80, 15);
            this.lblInserirLote.TabIndex = 1;
            this.lblInserirLote.Text = "Inserir Lote";
            // 
            // txtLote
            // 
            this.txtLote.Location = new System.Drawing.Point(6, 26);
            this.txtLote.Name = "txtLote";
            this.txtLote.Size = new System.Drawing.Size(240, 20);
            this.txtLote.TabIndex = 0;
            this.txtLote.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtLote_KeyDown);
            // 
            // btnDeletar
            // 
            this.btnDeletar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeletar.BackColor = System.Drawing.Color.Crimson;
            this.btnDeletar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDeletar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDeletar.ForeColor = System.Drawing.Color.White;
            this.btnDeletar.Location = new System.Drawing.Point(6, 256);
            this.btnDeletar.Name = "btnDeletar";
            this.btnDeletar.Size = new System.Drawing.Size(76, 24);
            this.btnDeletar.TabIndex = 4;
            this.btnDeletar.Text = "Excluir";
            this.btnDeletar.UseVisualStyleBackColor = false;
            this.btnDeletar.Visible = false;
            this.btnDeletar.Click += new System.EventHandler(this.btnDeletar_Click);
            // 
            // frmLotePDV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.ClientSize = new System.Drawing.Size(250, 284);
            this.ControlBox = false;
            this.Controls.Add(this.pnlBase);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(800, 200);
            this.Name = "frmLotePDV";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "frmLotePDV";
            this.Load += new System.EventHandler(this.frmLotePDV_Load);
            this.pnlBase.ResumeLayout(false);
            this.pnlBase.PerformLayout();
            this.panelGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridLote)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlBase;
        private System.Windows.Forms.Panel panelGrid;
        private System.Windows.Forms.Label lblInserirLote;
        private System.Windows.Forms.TextBox txtLote;
        private System.Windows.Forms.DataGridView gridLote;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.Button btnConfirma;
        private System.Windows.Forms.Button btnDeletar;
    }
}
