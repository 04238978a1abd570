namespace PDVNFCe.Forms
{
    partial class frmDevolucaoNortadex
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            this.txtNrCupom = new System.Windows.Forms.TextBox();
            this.gridProdutosCupom = new System.Windows.Forms.DataGridView();
            this.Codigo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Produto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Quantidade = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.QuantidadeDevolvida = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ValorTotalItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CodigoBarras = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TransacaoID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.cboCaixa = new System.Windows.Forms.ComboBox();
            this.chkDevolucaoTotal = new System.Windows.Forms.CheckBox();
            this.chkDevolucaoParcial = new System.Windows.Forms.CheckBox();
            this.btnConfirmar = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridProdutosCupom)).BeginInit();
            this.SuspendLayout();
            // 
            // txtNrCupom
            // 
            this.txtNrCupom.BackColor = System.Drawing.Color.White;
            this.txtNrCupom.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtNrCupom.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNrCupom.ForeColor = System.Drawing.Color.Navy;
            this.txtNrCupom.Location = new System.Drawing.Point(707, 15);
            this.txtNrCupom.MaxLength = 14;
            this.txtNrCupom.Name = "txtNrCupom";
            this.txtNrCupom.Size = new System.Drawing.Size(118, 23);
            this.txtNrCupom.TabIndex = 63;
            this.txtNrCupom.Text = "000000";
            this.txtNrCupom.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtNrCupom.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNrCupomr_KeyDown);
            // 
            // gridProdutosCupom
            // 
            this.gridProdutosCupom.AllowUserToAddRows = false;
            this.gridProdutosCupom.AllowUserToDeleteRows = false;
            this.gridProdutosCupom.AllowUserToResizeColumns = false;
            this.gridProdutosCupom.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.gridProdutosCupom.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.gridProdutosCupom.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.gridProdutosCupom.BackgroundColor = System.Drawing.SystemColors.Control;
            this.gridProdutosCupom.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gridProdutosCupom.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridProdutosCupom.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.gridProdutosCupom.ColumnHeadersHeight = 34;
            this.gridProdutosCupom.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.gridProdutosCupom.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Codigo,
            this.Produto,
            this.Quantidade,
            this.QuantidadeDevolvida,
            this.ValorTotalItem,
            this.CodigoBarras,
            this.TransacaoID});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.NullValue = null;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridProdutosCupom.DefaultCellStyle = dataGridViewCellStyle3;
            this.gridProdutosCupom.EnableHeadersVisualStyles = false;
            this.gridProdutosCupom.GridColor = System.Drawing.Color.Gray;
            this.gridProdutosCupom.Location = new System.Drawing.Point(5, 57);
            this.gridProdutosCupom.Name = "gridProdutosCupom";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridProdutosCupom.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.gridProdutosCupom.RowHeadersVisible = false;
            this.gridProdutosCupom.RowHeadersWidth = 62;
            this.gridProdutosCupom.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopCenter;
            this.gridProdutosCupom.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.gridProdutosCupom.RowTemplate.Height = 18;
            this.gridProdutosCupom.ShowCellToolTips = false;
            this.gridProdutosCupom.ShowEditingIcon = false;
            this.gridProdutosCupom.Size = new System.Drawing.Size(815, 330);
            this.gridProdutosCupom.TabIndex = 57;
            // 
            // Codigo
            // 
            this.Codigo.DataPropertyName = "Codigo";
            this.Codigo.HeaderText = "Código";
            this.Codigo.MinimumWidth = 60;
            this.Codigo.Name = "Codigo";
            this.Codigo.ReadOnly = true;
            this.Codigo.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Codigo.Width = 60;
            // 
            // Produto
            // 
            this.Produto.DataPropertyName = "Produto";
            this.Produto.HeaderText = "Produto";
            this.Produto.MinimumWidth = 300;
            this.Produto.Name = "Produto";
            this.Produto.ReadOnly = true;
            this.Produto.Width = 300;
            // 
            // Quantidade
            // 
            this.Quantidade.DataPropertyName = "Quantidade";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopRight;
            dataGridViewCellStyle6.Format = "d";
            dataGridViewCellStyle6.NullValue = "Nao Definido";
            this.Quantidade.DefaultCellStyle = dataGridViewCellStyle6;
            this.Quantidade.HeaderText = "Quantidade";
            this.Quantidade.MinimumWidth = 120;
            this.Quantidade.Name = "Quantidade";
            this.Quantidade.ReadOnly = true;
            this.Quantidade.Width = 120;
            // 
            // QuantidadeDevolvida
            // 
            this.QuantidadeDevolvida.DataPropertyName = "QuantidadeDevolvida";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopRight;
            dataGridViewCellStyle7.Format = "d";
            dataGridViewCellStyle7.NullValue = null;
            this.QuantidadeDevolvida.DefaultCellStyle = dataGridViewCellStyle7;
            this.QuantidadeDevolvida.HeaderText = "Quantidade Devolvida";
            this.QuantidadeDevolvida.MinimumWidth = 150;
            this.QuantidadeDevolvida.Name = "QuantidadeDevolvida";
            this.QuantidadeDevolvida.Width = 150;
            // 
            // ValorTotalItem
            // 
            this.ValorTotalItem.DataPropertyName = "ValorTotalItem";
            this.ValorTotalItem.HeaderText = "CodigoBarra";
            this.ValorTotalItem.MinimumWidth = 8;
            this.ValorTotalItem.Name = "ValorTotalItem";
            this.ValorTotalItem.Visible = false;
            this.ValorTotalItem.Width = 150;
            // 
            // CodigoBarras
            // 
            this.CodigoBarras.DataPropertyName = "CodigoBarras";
            this.CodigoBarras.HeaderText = "ValorTotalItem";
            this.CodigoBarras.MinimumWidth = 8;
            this.CodigoBarras.Name = "CodigoBarras";
            this.CodigoBarras.Visible = false;
            this.CodigoBarras.Width = 150;
            // 
            // TransacaoID
            // 
            this.TransacaoID.DataPropertyName = "TransacaoID";
            this.TransacaoID.HeaderText = "TransacaoID";
            this.TransacaoID.MinimumWidth = 8;
            this.TransacaoID.Name = "TransacaoID";
            this.TransacaoID.Visible = false;
            this.TransacaoID.Width = 150;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Navy;
            this.label3.Location = new System.Drawing.Point(12, 390);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(181, 19);
            this.label3.TabIndex = 65;
            this.label3.Text = "F6 - Buscar Cupom";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label4
            // 
            this.label4.ForeColor = System.Drawing.Color.Navy;
            this.label4.Location = new System.Drawing.Point(330, 15);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(63, 24);
            this.label4.TabIndex = 66;
            this.label4.Text = "Caixa:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label5
            // 
            this.label5.ForeColor = System.Drawing.Color.Navy;
            this.label5.Location = new System.Drawing.Point(556, 15);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(145, 26);
            this.label5.TabIndex = 67;
            this.label5.Text = "Número do cupom:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cboCaixa
            // 
            this.cboCaixa.BackColor = System.Drawing.Color.White;
            this.cboCaixa.DisplayMember = "nm_term";
            this.cboCaixa.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCaixa.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cboCaixa.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboCaixa.ForeColor = System.Drawing.Color.Navy;
            this.cboCaixa.FormattingEnabled = true;
            this.cboCaixa.Location = new System.Drawing.Point(385, 15);
            this.cboCaixa.Name = "cboCaixa";
            this.cboCaixa.Size = new System.Drawing.Size(165, 27);
            this.cboCaixa.TabIndex = 68;
            this.cboCaixa.ValueMember = "cd_cx";
            // 
            // chkDevolucaoTotal
            // 
            this.chkDevolucaoTotal.AutoSize = true;
            this.chkDevolucaoTotal.ForeColor = System.Drawing.Color.Navy;
            this.chkDevolucaoTotal.Location = new System.Drawing.Point(10, 15);
            this.chkDevolucaoTotal.Name = "chkDevolucaoTotal";
            this.chkDevolucaoTotal.Size = new System.Drawing.Size(149, 24);
            this.chkDevolucaoTotal.TabIndex = 69;
            this.chkDevolucaoTotal.Text = "Devolução Total";
            this.chkDevolucaoTotal.UseVisualStyleBackColor = true;
            this.chkDevolucaoTotal.CheckedChanged += new System.EventHandler(this.chkDevolucaoTotal_CheckedChanged);
            // 
            // chkDevolucaoParcial
            // 
            this.chkDevolucaoParcial.AutoSize = true;
            this.chkDevolucaoParcial.ForeColor = System.Drawing.Color.Navy;
            this.chkDevolucaoParcial.Location = new System.Drawing.Point(163, 15);
            this.chkDevolucaoParcial.Name = "chkDevolucaoParcial";
            this.chkDevolucaoParcial.Size = new System.Drawing.Size(161, 24);
            this.chkDevolucaoParcial.TabIndex = 70;
            this.chkDevolucaoParcial.Text = "Devolução Parcial";
            this.chkDevolucaoParcial.UseVisualStyleBackColor = true;
            this.chkDevolucaoParcial.CheckedChanged += new System.EventHandler(this.chkDevolucaoParcial_CheckedChanged);
            // 
            // btnConfirmar
            // 
            this.btnConfirmar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnConfirmar.ForeColor = System.Drawing.Color.Navy;
            this.btnConfirmar.Location = new System.Drawing.Point(656, 390);
            this.btnConfirmar.Name = "btnConfirmar";
            this.btnConfirmar.Size = new System.Drawing.Size(169, 28);
            this.btnConfirmar.TabIndex = 71;
            this.btnConfirmar.Text = "Confirmar (F2)";
            this.btnConfirmar.UseVisualStyleBackColor = true;
            this.btnConfirmar.Click += new System.EventHandler(this.btnConfirmar_Click);
            // 
            // frmDevolucaoNortadex
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.ClientSize = new System.Drawing.Size(838, 434);
            this.Controls.Add(this.btnConfirmar);
            this.Controls.Add(this.chkDevolucaoParcial);
            this.Controls.Add(this.chkDevolucaoTotal);
            this.Controls.Add(this.cboCaixa);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtNrCupom);
            this.Controls.Add(this.gridProdutosCupom);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDevolucaoNortadex";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Devolução Parcial/Total Nortadex";
            this.Load += new System.EventHandler(this.frmDevolucaoNortadex_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmDevolucaoNortadex_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.gridProdutosCupom)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox txtNrCupom;
        private System.Windows.Forms.DataGridView gridProdutosCupom;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cboCaixa;
        private System.Windows.Forms.CheckBox chkDevolucaoTotal;
        private System.Windows.Forms.CheckBox chkDevolucaoParcial;
        private System.Windows.Forms.Button btnConfirmar;
        private System.Windows.Forms.DataGridViewTextBoxColumn Codigo;
        private System.Windows.Forms.DataGridViewTextBoxColumn Produto;
        private System.Windows.Forms.DataGridViewTextBoxColumn Quantidade;
        private System.Windows.Forms.DataGridViewTextBoxColumn QuantidadeDevolvida;
        private System.Windows.Forms.DataGridViewTextBoxColumn ValorTotalItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn CodigoBarras;
        private System.Windows.Forms.DataGridViewTextBoxColumn TransacaoID;
    }
}
