namespace PDVNFCe.Forms
{
    partial class frmOpcaoDescontosPromo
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOpcaoDescontosPromo));
            this.label2 = new System.Windows.Forms.Label();
            this.dgvVouchers = new System.Windows.Forms.DataGridView();
            this.benefitType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TLOGMessage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.points = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.desconto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.total = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Selecione = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.TbCodigo = new System.Windows.Forms.MaskedTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.TbValor = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.TbQtd = new System.Windows.Forms.MaskedTextBox();
            this.Tbdesc = new System.Windows.Forms.TextBox();
            this.pnlPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).BeginInit();
            this.picPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxModelo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvVouchers)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.pnlPrincipal.Controls.Add(this.groupBox1);
            this.pnlPrincipal.Controls.Add(this.dgvVouchers);
            this.pnlPrincipal.Controls.Add(this.label2);
            this.pnlPrincipal.Location = new System.Drawing.Point(7, 7);
            this.pnlPrincipal.Controls.SetChildIndex(this.picPrincipal, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnFechar, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnConfirma, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.label2, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.dgvVouchers, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.groupBox1, 0);
            // 
            // picPrincipal
            // 
            this.picPrincipal.BackColor = System.Drawing.Color.Transparent;
            this.picPrincipal.Controls.Add(this.lblVersao);
            this.picPrincipal.Location = new System.Drawing.Point(9, 8);
            this.picPrincipal.Size = new System.Drawing.Size(800, 601);
            // 
            // lblVersao
            // 
            this.lblVersao.Location = new System.Drawing.Point(553, 10);
            this.lblVersao.Text = "Vr: - IP:192.168.2.112";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Dosis", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label2.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            this.label2.Location = new System.Drawing.Point(28, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(218, 40);
            this.label2.TabIndex = 48;
            this.label2.Text = "Descontos Ativos";
            // 
            // dgvVouchers
            // 
            this.dgvVouchers.AllowUserToAddRows = false;
            this.dgvVouchers.AllowUserToDeleteRows = false;
            this.dgvVouchers.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgvVouchers.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvVouchers.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvVouchers.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.dgvVouchers.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(91, 46, 144);
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Dosis", 9.749999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvVouchers.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvVouchers.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.benefitType,
            this.TLOGMessage,
            this.points,
            this.desconto,
            this.total,
            this.Selecione});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Dosis", 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            dataGridViewCellStyle3.NullValue = null;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvVouchers.DefaultCellStyle = dataGridViewCellStyle3;
            this.dgvVouchers.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvVouchers.EnableHeadersVisualStyles = false;
            this.dgvVouchers.GridColor = System.Drawing.Color.Gray;
            this.dgvVouchers.Location = new System.Drawing.Point(33, 197);
            this.dgvVouchers.MultiSelect = false;
            this.dgvVouchers.Name = "dgvVouchers";
            this.dgvVouchers.ReadOnly = true;
            this.dgvVouchers.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Dosis", 9.749999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvVouchers.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvVouchers.RowHeadersVisible = false;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopCenter;
            this.dgvVouchers.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dgvVouchers.RowTemplate.Height = 24;
            this.dgvVouchers.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvVouchers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvVouchers.ShowCellErrors = false;
            this.dgvVouchers.ShowCellToolTips = false;
            this.dgvVouchers.ShowEditingIcon = false;
            this.dgvVouchers.Size = new System.Drawing.Size(750, 300);
            this.dgvVouchers.TabIndex = 50;
            this.dgvVouchers.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvVouchers_CellClick);
            this.dgvVouchers.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvVouchers_KeyDown);
            // 
            // benefitType
            // 
            this.benefitType.DataPropertyName = "benefitType";
            this.benefitType.HeaderText = "TIPO";
            this.benefitType.Name = "benefitType";
            this.benefitType.ReadOnly = true;
            // 
            // TLOGMessage
            // 
            this.TLOGMessage.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.TLOGMessage.DataPropertyName = "TLOGMessage";
            this.TLOGMessage.FillWeight = 421.3784F;
            this.TLOGMessage.HeaderText = "PROMOÇÃO";
            this.TLOGMessage.MinimumWidth = 200;
            this.TLOGMessage.Name = "TLOGMessage";
            this.TLOGMessage.ReadOnly = true;
            // 
            // points
            // 
            this.points.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.points.DataPropertyName = "points";
            this.points.FillWeight = 25.6893F;
            this.points.HeaderText = "PONTOS";
            this.points.Name = "points";
            this.points.ReadOnly = true;
            this.points.Width = 75;
            // 
            // desconto
            // 
            this.desconto.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.desconto.DataPropertyName = "desconto";
            this.desconto.FillWeight = 37.56936F;
            this.desconto.HeaderText = "DESC (R$)";
            this.desconto.Name = "desconto";
            this.desconto.ReadOnly = true;
            this.desconto.Width = 86;
            // 
            // total
            // 
            this.total.DataPropertyName = "total";
            this.total.HeaderText = "TOTAL";
            this.total.Name = "total";
            this.total.ReadOnly = true;
            // 
            // Selecione
            // 
            this.Selecione.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Selecione.DataPropertyName = "Selecione";
            this.Selecione.HeaderText = "SELECIONE";
            this.Selecione.Name = "Selecione";
            this.Selecione.ReadOnly = true;
            // 
            // TbCodigo
            // 
            this.TbCodigo.BackColor = System.Drawing.SystemColors.Control;
            this.TbCodigo.Enabled = false;
            this.TbCodigo.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.TbCodigo.ForeColor = System.Drawing.Color.FromArgb(255, 178, 0);
            this.TbCodigo.Location = new System.Drawing.Point(94, 48);
            this.TbCodigo.Mask = "000000000";
            this.TbCodigo.Name = "TbCodigo";
            this.TbCodigo.PromptChar = ' ';
            this.TbCodigo.Size = new System.Drawing.Size(100, 28);
            this.TbCodigo.TabIndex = 92;
            this.TbCodigo.Text = "00000";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Dosis", 9.749999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label5.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            this.label5.Location = new System.Drawing.Point(92, 27);
            this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(43, 18);
            this.label5.TabIndex = 94;
            this.label5.Text = "Código";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.TbValor);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.TbQtd);
            this.groupBox1.Controls.Add(this.TbCodigo);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.Tbdesc);
            this.groupBox1.Font = new System.Drawing.Font("Dosis", 9.749999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            this.groupBox1.Location = new System.Drawing.Point(33, 92);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox1.Size = new System.Drawing.Size(750, 100);
            this.groupBox1.TabIndex = 51;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = " ";
            // 
            // TbValor
            // 
            this.TbValor.BackColor = System.Drawing.SystemColors.Control;
            this.TbValor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TbValor.Enabled = false;
            this.TbValor.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.TbValor.ForeColor = System.Drawing.Color.FromArgb(255, 178, 0);
            this.TbValor.Location = new System.Drawing.Point(572, 47);
            this.TbValor.MaxLength = 100;
            this.TbValor.Name = "TbValor";
            this.TbValor.Size = new System.Drawing.Size(70, 28);
            this.TbValor.TabIndex = 100;
            this.TbValor.Text = "0,00";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Dosis", 9.749999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label4.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            this.label4.Location = new System.Drawing.Point(198, 27);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(59, 18);
            this.label4.TabIndex = 99;
            this.label4.Text = "Descrição";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Dosis", 9.749999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label3.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            this.label3.Location = new System.Drawing.Point(569, 27);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(55, 18);
            this.label3.TabIndex = 98;
            this.label3.Text = "R$ Valor ";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Dosis", 9.749999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label1.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            this.label1.Location = new System.Drawing.Point(502, 27);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(26, 18);
            this.label1.TabIndex = 96;
            this.label1.Text = "Qtd";
            // 
            // TbQtd
            // 
            this.TbQtd.BackColor = System.Drawing.SystemColors.Control;
            this.TbQtd.Enabled = false;
            this.TbQtd.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.TbQtd.ForeColor = System.Drawing.Color.FromArgb(255, 178, 0);
            this.TbQtd.Location = new System.Drawing.Point(506, 47);
            this.TbQtd.Mask = "000000000";
            this.TbQtd.Name = "TbQtd";
            this.TbQtd.PromptChar = ' ';
            this.TbQtd.Size = new System.Drawing.Size(60, 28);
            this.TbQtd.TabIndex = 95;
            this.TbQtd.Text = "00";
            // 
            // Tbdesc
            // 
            this.Tbdesc.BackColor = System.Drawing.SystemColors.Control;
            this.Tbdesc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Tbdesc.Enabled = false;
            this.Tbdesc.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.Tbdesc.ForeColor = System.Drawing.Color.FromArgb(255, 178, 0);
            this.Tbdesc.Location = new System.Drawing.Point(200, 48);
            this.Tbdesc.MaxLength = 100;
            this.Tbdesc.Name = "Tbdesc";
            this.Tbdesc.Size = new System.Drawing.Size(300, 28);
            this.Tbdesc.TabIndex = 93;
            this.Tbdesc.Text = "Descrição do Produto";
            // 
            // frmOpcaoDescontosPromo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(831, 631);
            this.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(0, 1);
            this.Name = "frmOpcaoDescontosPromo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).EndInit();
            this.picPrincipal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxModelo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvVouchers)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DataGridView dgvVouchers;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.MaskedTextBox TbCodigo;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox Tbdesc;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.MaskedTextBox TbQtd;
        private System.Windows.Forms.DataGridViewTextBoxColumn benefitType;
        private System.Windows.Forms.DataGridViewTextBoxColumn TLOGMessage;
        private System.Windows.Forms.DataGridViewTextBoxColumn points;
        private System.Windows.Forms.DataGridViewTextBoxColumn desconto;
        private System.Windows.Forms.DataGridViewTextBoxColumn total;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Selecione;
        private System.Windows.Forms.TextBox TbValor;
    }
}
