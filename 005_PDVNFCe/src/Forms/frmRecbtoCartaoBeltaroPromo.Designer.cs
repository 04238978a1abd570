namespace PDVNFCe.Forms
{
    partial class frmRecbtoCartaoBeltaroPromo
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
            this.lblTitulo = new System.Windows.Forms.Label();
            this.tbIdentificacao = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.dgvCartoes = new System.Windows.Forms.DataGridView();
            this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.amount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.desconto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.remover = new System.Windows.Forms.DataGridViewButtonColumn();
            this.type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.utilizado = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.lblRestante = new System.Windows.Forms.Label();
            this.pnlPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).BeginInit();
            this.picPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxModelo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCartoes)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.lblRestante);
            this.pnlPrincipal.Controls.Add(this.dgvCartoes);
            this.pnlPrincipal.Controls.Add(this.label4);
            this.pnlPrincipal.Controls.Add(this.tbIdentificacao);
            this.pnlPrincipal.Controls.Add(this.lblTitulo);
            this.pnlPrincipal.Location = new System.Drawing.Point(7, 7);
            this.pnlPrincipal.Controls.SetChildIndex(this.picPrincipal, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnConfirma, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnFechar, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblTitulo, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.tbIdentificacao, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.label4, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.dgvCartoes, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblRestante, 0);
            // 
            // picPrincipal
            // 
            this.picPrincipal.BackColor = System.Drawing.Color.Transparent;
            this.picPrincipal.Controls.Add(this.lblVersao);
            // 
            // lblVersao
            // 
            this.lblVersao.Location = new System.Drawing.Point(558, 1);
            this.lblVersao.Text = "Vr: - IP:192.168.1.108";
            // 
            // lblTitulo
            // 
            this.lblTitulo.AutoSize = true;
            this.lblTitulo.Font = new System.Drawing.Font("Dosis", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitulo.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            this.lblTitulo.Location = new System.Drawing.Point(306, 82);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(248, 40);
            this.lblTitulo.TabIndex = 4;
            this.lblTitulo.Text = "Cartões Beltaro Promo";
            // 
            // tbIdentificacao
            // 
            this.tbIdentificacao.BackColor = System.Drawing.SystemColors.Control;
            this.tbIdentificacao.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbIdentificacao.Font = new System.Drawing.Font("Dosis", 9.749999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbIdentificacao.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            this.tbIdentificacao.Location = new System.Drawing.Point(370, 136);
            this.tbIdentificacao.MaxLength = 70;
            this.tbIdentificacao.Name = "tbIdentificacao";
            this.tbIdentificacao.Size = new System.Drawing.Size(230, 24);
            this.tbIdentificacao.TabIndex = 0;
            this.tbIdentificacao.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbIdentificacao_KeyDown);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            this.label4.Location = new System.Drawing.Point(222, 137);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(143, 22);
            this.label4.TabIndex = 51;
            this.label4.Text = "Identificação Cartão";
            // 
            // dgvCartoes
            // 
            this.dgvCartoes.AllowUserToAddRows = false;
            this.dgvCartoes.AllowUserToDeleteRows = false;
            this.dgvCartoes.AllowUserToOrderColumns = true;
            this.dgvCartoes.AllowUserToResizeColumns = false;
            this.dgvCartoes.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgvCartoes.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvCartoes.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvCartoes.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.dgvCartoes.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(91, 46, 144);
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Dosis", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvCartoes.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvCartoes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvCartoes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.id,
            this.amount,
            this.desconto,
            this.remover,
            this.type,
            this.utilizado});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Dosis", 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            dataGridViewCellStyle3.NullValue = null;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvCartoes.DefaultCellStyle = dataGridViewCellStyle3;
            this.dgvCartoes.EnableHeadersVisualStyles = false;
            this.dgvCartoes.GridColor = System.Drawing.Color.Gray;
            this.dgvCartoes.Location = new System.Drawing.Point(39, 185);
            this.dgvCartoes.MultiSelect = false;
            this.dgvCartoes.Name = "dgvCartoes";
            this.dgvCartoes.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Dosis", 9.749999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvCartoes.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvCartoes.RowHeadersVisible = false;
            this.dgvCartoes.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopCenter;
            this.dgvCartoes.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dgvCartoes.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.Gray;
            this.dgvCartoes.RowTemplate.Height = 24;
            this.dgvCartoes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvCartoes.ShowCellToolTips = false;
            this.dgvCartoes.ShowEditingIcon = false;
            this.dgvCartoes.Size = new System.Drawing.Size(750, 300);
            this.dgvCartoes.TabIndex = 52;
            this.dgvCartoes.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgvCartoes_CellBeginEdit);
            this.dgvCartoes.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvCartoes_CellContentClick);
            this.dgvCartoes.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvCartoes_CellLeave);
            this.dgvCartoes.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvCartoes_CellValueChanged);
            // 
            // id
            // 
            this.id.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.id.DataPropertyName = "id";
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.Gray;
            this.id.DefaultCellStyle = dataGridViewCellStyle6;
            this.id.HeaderText = "CÓDIGO";
            this.id.MinimumWidth = 20;
            this.id.Name = "id";
            this.id.ReadOnly = true;
            // 
            // amount
            // 
            this.amount.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.amount.DataPropertyName = "amount";
            this.amount.HeaderText = "SALDO";
            this.amount.Name = "amount";
            this.amount.ReadOnly = true;
            // 
            // desconto
            // 
            this.desconto.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.desconto.DataPropertyName = "desconto";
            this.desconto.HeaderText = "VALOR A DESCONTAR";
            this.desconto.Name = "desconto";
            this.desconto.ReadOnly = true;
            // 
            // remover
            // 
            this.remover.HeaderText = "REMOVER CARTÃO";
            this.remover.Name = "remover";
            this.remover.ReadOnly = true;
            // 
            // type
            // 
            this.type.DataPropertyName = "type";
            this.type.HeaderText = "type";
            this.type.Name = "type";
            this.type.ReadOnly = true;
            this.type.Visible = false;
            // 
            // utilizado
            // 
            this.utilizado.HeaderText = "utilizado";
            this.utilizado.Name = "utilizado";
            this.utilizado.ReadOnly = true;
            this.utilizado.TrueValue = "utilizado";
            this.utilizado.Visible = false;
            // 
            // lblRestante
            // 
            this.lblRestante.AutoSize = true;
            this.lblRestante.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRestante.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            this.lblRestante.Location = new System.Drawing.Point(24, 576);
            this.lblRestante.Name = "lblRestante";
            this.lblRestante.Size = new System.Drawing.Size(126, 22);
            this.lblRestante.TabIndex = 53;
            this.lblRestante.Text = "Restante: R$ 0,00";
            // 
            // frmRecbtoCartaoBeltaroPromo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(831, 631);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "frmRecbtoCartaoBeltaroPromo";
            this.Text = "frmValePresente";
            this.Load += new System.EventHandler(this.frmRecbtoCartaoBeltaroPromo_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbIdentificacao_KeyDown);
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).EndInit();
            this.picPrincipal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxModelo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCartoes)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.TextBox tbIdentificacao;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.DataGridView dgvCartoes;
        private System.Windows.Forms.Label lblRestante;
        private System.Windows.Forms.DataGridViewTextBoxColumn id;
        private System.Windows.Forms.DataGridViewTextBoxColumn amount;
        private System.Windows.Forms.DataGridViewTextBoxColumn desconto;
        private System.Windows.Forms.DataGridViewButtonColumn remover;
        private System.Windows.Forms.DataGridViewTextBoxColumn type;
        private System.Windows.Forms.DataGridViewCheckBoxColumn utilizado;
    }
}
