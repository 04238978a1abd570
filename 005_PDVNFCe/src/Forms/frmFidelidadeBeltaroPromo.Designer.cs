namespace PDVNFCe.Forms
{
    partial class frmFidelidadeBeltaroPromo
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.TbBuscaCPF = new System.Windows.Forms.TextBox();
            this.TbBuscaCodigo = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnPesquisa = new System.Windows.Forms.Button();
            this.TbBuscaNome = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tbNrCartao = new System.Windows.Forms.MaskedTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbTipoCartao = new System.Windows.Forms.ComboBox();
            this.tbPrefixo = new System.Windows.Forms.MaskedTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnFidelizar = new System.Windows.Forms.Button();
            this.dgvVouchers = new System.Windows.Forms.DataGridView();
            this.type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nr_cartao = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.amount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sts = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnImprimir = new System.Windows.Forms.Button();
            this.pnlPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).BeginInit();
            this.picPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxModelo)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvVouchers)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.btnImprimir);
            this.pnlPrincipal.Controls.Add(this.dgvVouchers);
            this.pnlPrincipal.Controls.Add(this.btnFidelizar);
            this.pnlPrincipal.Controls.Add(this.groupBox2);
            this.pnlPrincipal.Controls.Add(this.groupBox1);
            this.pnlPrincipal.Controls.Add(this.lblTitulo);
            this.pnlPrincipal.Location = new System.Drawing.Point(-52, -68);
            this.pnlPrincipal.Margin = new System.Windows.Forms.Padding(5);
            this.pnlPrincipal.Size = new System.Drawing.Size(1088, 758);
            this.pnlPrincipal.Controls.SetChildIndex(this.picPrincipal, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblTitulo, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.groupBox1, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.groupBox2, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnConfirma, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnFechar, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnFidelizar, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.dgvVouchers, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnImprimir, 0);
            // 
            // picPrincipal
            // 
            this.picPrincipal.BackColor = System.Drawing.Color.Transparent;
            this.picPrincipal.Controls.Add(this.lbl_MenuFiscal);
            this.picPrincipal.Controls.Add(this.lblVersao);
            this.picPrincipal.Location = new System.Drawing.Point(5, 4);
            this.picPrincipal.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.picPrincipal.Size = new System.Drawing.Size(1066, 738);
            // 
            // btnConfirma
            // 
            this.btnConfirma.Location = new System.Drawing.Point(901, 679);
            this.btnConfirma.Margin = new System.Windows.Forms.Padding(5);
            this.btnConfirma.Size = new System.Drawing.Size(156, 50);
            // 
            // lblVersao
            // 
            this.lblVersao.Location = new System.Drawing.Point(744, 2);
            this.lblVersao.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblVersao.Size = new System.Drawing.Size(313, 25);
            this.lblVersao.Text = "Vr: - IP:203.0.113.20";
            // 
            // pictureBoxModelo
            // 
            this.pictureBoxModelo.Location = new System.Drawing.Point(25, 7);
            this.pictureBoxModelo.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pictureBoxModelo.Size = new System.Drawing.Size(130, 75);
            // 
            // lbl_MenuFiscal
            // 
            this.lbl_MenuFiscal.Location = new System.Drawing.Point(9, 9);
            this.lbl_MenuFiscal.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl_MenuFiscal.Size = new System.Drawing.Size(205, 19);
            this.lbl_MenuFiscal.Text = "Menu Fiscal [Shift + M] - PAF []";
            // 
            // lblTitulo
            // 
            this.lblTitulo.AutoSize = true;
            this.lblTitulo.Font = new System.Drawing.Font("Dosis", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitulo.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            this.lblTitulo.Location = new System.Drawing.Point(359, 70);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(353, 51);
            this.lblTitulo.TabIndex = 33;
            this.lblTitulo.Text = "Fidelidade Beltaro Promo";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.TbBuscaCPF);
            this.groupBox1.Controls.Add(this.TbBuscaCodigo);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.btnPesquisa);
            this.groupBox1.Controls.Add(this.TbBuscaNome);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Font = new System.Drawing.Font("Dosis", 9.749999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            this.groupBox1.Location = new System.Drawing.Point(141, 124);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox1.Size = new System.Drawing.Size(766, 153);
            this.groupBox1.TabIndex = 39;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Dados do Cliente";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Dosis", 8F);
            this.label6.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            this.label6.Location = new System.Drawing.Point(9, 132);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(105, 19);
            this.label6.TabIndex = 100;
            this.label6.Text = "F6 - Limpar Filtro";
            // 
            // TbBuscaCPF
            // 
            this.TbBuscaCPF.BackColor = System.Drawing.SystemColors.Control;
            this.TbBuscaCPF.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TbBuscaCPF.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TbBuscaCPF.ForeColor = System.Drawing.Color.FromArgb(255, 178, 0);
            this.TbBuscaCPF.Location = new System.Drawing.Point(146, 43);
            this.TbBuscaCPF.Margin = new System.Windows.Forms.Padding(4);
            this.TbBuscaCPF.MaxLength = 100;
            this.TbBuscaCPF.Name = "TbBuscaCPF";
            this.TbBuscaCPF.Size = new System.Drawing.Size(173, 33);
            this.TbBuscaCPF.TabIndex = 99;
            this.TbBuscaCPF.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TbBuscaCPF_KeyDown);
            this.TbBuscaCPF.Leave += new System.EventHandler(this.TbBuscaCPF_Leave);
            // 
            // TbBuscaCodigo
            // 
            this.TbBuscaCodigo.BackColor = System.Drawing.SystemColors.Control;
            this.TbBuscaCodigo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TbBuscaCodigo.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TbBuscaCodigo.ForeColor = System.Drawing.Color.FromArgb(255, 178, 0);
            this.TbBuscaCodigo.Location = new System.Drawing.Point(412, 42);
            this.TbBuscaCodigo.Margin = new System.Windows.Forms.Padding(4);
            this.TbBuscaCodigo.MaxLength = 100;
            this.TbBuscaCodigo.Name = "TbBuscaCodigo";
            this.TbBuscaCodigo.Size = new System.Drawing.Size(133, 33);
            this.TbBuscaCodigo.TabIndex = 98;
            this.TbBuscaCodigo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TbBuscaCodigo_KeyDown);
            this.TbBuscaCodigo.Leave += new System.EventHandler(this.TbBuscaCodigo_Leave);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            this.label5.Location = new System.Drawing.Point(332, 46);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(70, 27);
            this.label5.TabIndex = 94;
            this.label5.Text = "Código";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            this.label1.Location = new System.Drawing.Point(73, 94);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 27);
            this.label1.TabIndex = 93;
            this.label1.Text = "Nome";
            // 
            // btnPesquisa
            // 
            this.btnPesquisa.BackColor = System.Drawing.Color.FromArgb(91, 46, 144);
            this.btnPesquisa.Font = new System.Drawing.Font("Dosis", 9.749999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPesquisa.ForeColor = System.Drawing.Color.FromArgb(255, 178, 0);
            this.btnPesquisa.Location = new System.Drawing.Point(553, 86);
            this.btnPesquisa.Margin = new System.Windows.Forms.Padding(4);
            this.btnPesquisa.Name = "btnPesquisa";
            this.btnPesquisa.Size = new System.Drawing.Size(156, 43);
            this.btnPesquisa.TabIndex = 94;
            this.btnPesquisa.Text = "Pesquisar";
            this.btnPesquisa.UseVisualStyleBackColor = false;
            this.btnPesquisa.Click += new System.EventHandler(this.btnPesquisa_Click);
            // 
            // TbBuscaNome
            // 
            this.TbBuscaNome.BackColor = System.Drawing.SystemColors.Control;
            this.TbBuscaNome.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TbBuscaNome.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TbBuscaNome.ForeColor = System.Drawing.Color.FromArgb(255, 178, 0);
            this.TbBuscaNome.Location = new System.Drawing.Point(146, 90);
            this.TbBuscaNome.Margin = new System.Windows.Forms.Padding(4);
            this.TbBuscaNome.MaxLength = 100;
            this.TbBuscaNome.Name = "TbBuscaNome";
            this.TbBuscaNome.Size = new System.Drawing.Size(399, 33);
            this.TbBuscaNome.TabIndex = 93;
            this.TbBuscaNome.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TbBuscaNome_KeyDown);
            this.TbBuscaNome.Leave += new System.EventHandler(this.TbBuscaNome_Leave);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            this.label3.Location = new System.Drawing.Point(30, 46);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(104, 27);
            this.label3.TabIndex = 37;
            this.label3.Text = "CPF/CNPJ";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tbNrCartao);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.cbTipoCartao);
            this.groupBox2.Controls.Add(this.tbPrefixo);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Font = new System.Drawing.Font("Dosis", 9.749999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            this.groupBox2.Location = new System.Drawing.Point(141, 288);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox2.Size = new System.Drawing.Size(766, 98);
            this.groupBox2.TabIndex = 92;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Dados do Cartão";
            // 
            // tbNrCartao
            // 
            this.tbNrCartao.BackColor = System.Drawing.SystemColors.Control;
            this.tbNrCartao.Enabled = false;
            this.tbNrCartao.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.tbNrCartao.ForeColor = System.Drawing.Color.FromArgb(255, 178, 0);
            this.tbNrCartao.Location = new System.Drawing.Point(553, 41);
            this.tbNrCartao.Margin = new System.Windows.Forms.Padding(4);
            this.tbNrCartao.Mask = "00000000000000";
            this.tbNrCartao.Name = "tbNrCartao";
            this.tbNrCartao.PromptChar = ' ';
            this.tbNrCartao.Size = new System.Drawing.Size(172, 33);
            this.tbNrCartao.TabIndex = 95;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            this.label2.Location = new System.Drawing.Point(398, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(70, 27);
            this.label2.TabIndex = 95;
            this.label2.Text = "Código";
            // 
            // cbTipoCartao
            // 
            this.cbTipoCartao.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTipoCartao.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.cbTipoCartao.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            this.cbTipoCartao.FormattingEnabled = true;
            this.cbTipoCartao.Location = new System.Drawing.Point(146, 41);
            this.cbTipoCartao.Margin = new System.Windows.Forms.Padding(4);
            this.cbTipoCartao.Name = "cbTipoCartao";
            this.cbTipoCartao.Size = new System.Drawing.Size(225, 35);
            this.cbTipoCartao.TabIndex = 94;
            this.cbTipoCartao.SelectedIndexChanged += new System.EventHandler(this.cbTipoCartao_SelectedIndexChanged);
            // 
            // tbPrefixo
            // 
            this.tbPrefixo.BackColor = System.Drawing.SystemColors.Control;
            this.tbPrefixo.Enabled = false;
            this.tbPrefixo.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.tbPrefixo.ForeColor = System.Drawing.Color.FromArgb(255, 178, 0);
            this.tbPrefixo.Location = new System.Drawing.Point(478, 41);
            this.tbPrefixo.Margin = new System.Windows.Forms.Padding(4);
            this.tbPrefixo.Mask = "000";
            this.tbPrefixo.Name = "tbPrefixo";
            this.tbPrefixo.PromptChar = ' ';
            this.tbPrefixo.Size = new System.Drawing.Size(65, 33);
            this.tbPrefixo.TabIndex = 93;
            this.tbPrefixo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            this.label4.Location = new System.Drawing.Point(24, 44);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(111, 27);
            this.label4.TabIndex = 37;
            this.label4.Text = "Tipo Cartão";
            // 
            // btnFidelizar
            // 
            this.btnFidelizar.BackColor = System.Drawing.Color.FromArgb(91, 46, 144);
            this.btnFidelizar.Font = new System.Drawing.Font("Dosis", 9.749999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFidelizar.ForeColor = System.Drawing.Color.FromArgb(255, 178, 0);
            this.btnFidelizar.Location = new System.Drawing.Point(743, 681);
            this.btnFidelizar.Margin = new System.Windows.Forms.Padding(4);
            this.btnFidelizar.Name = "btnFidelizar";
            this.btnFidelizar.Size = new System.Drawing.Size(156, 55);
            this.btnFidelizar.TabIndex = 94;
            this.btnFidelizar.Text = "Fidelizar";
            this.btnFidelizar.UseVisualStyleBackColor = false;
            this.btnFidelizar.Click += new System.EventHandler(this.btnFidelizar_Click);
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
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Dosis", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvVouchers.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvVouchers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvVouchers.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.type,
            this.nr_cartao,
            this.amount,
            this.sts});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Dosis", 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.FromArgb(91, 46, 144);
            dataGridViewCellStyle3.NullValue = null;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvVouchers.DefaultCellStyle = dataGridViewCellStyle3;
            this.dgvVouchers.EnableHeadersVisualStyles = false;
            this.dgvVouchers.GridColor = System.Drawing.Color.Gray;
            this.dgvVouchers.Location = new System.Drawing.Point(37, 406);
            this.dgvVouchers.Margin = new System.Windows.Forms.Padding(4);
            this.dgvVouchers.Name = "dgvVouchers";
            this.dgvVouchers.ReadOnly = true;
            this.dgvVouchers.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Dosis", 9.749999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvVouchers.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvVouchers.RowHeadersVisible = false;
            this.dgvVouchers.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToFirstHeader;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopCenter;
            this.dgvVouchers.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dgvVouchers.RowTemplate.Height = 24;
            this.dgvVouchers.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.dgvVouchers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvVouchers.ShowCellErrors = false;
            this.dgvVouchers.ShowCellToolTips = false;
            this.dgvVouchers.ShowEditingIcon = false;
            this.dgvVouchers.Size = new System.Drawing.Size(1000, 252);
            this.dgvVouchers.TabIndex = 95;
            // 
            // type
            // 
            this.type.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.type.DataPropertyName = "type";
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.Gray;
            this.type.DefaultCellStyle = dataGridViewCellStyle6;
            this.type.HeaderText = "TIPO";
            this.type.MinimumWidth = 20;
            this.type.Name = "type";
            this.type.ReadOnly = true;
            this.type.Width = 200;
            // 
            // nr_cartao
            // 
            this.nr_cartao.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.nr_cartao.DataPropertyName = "nr_cartao";
            this.nr_cartao.HeaderText = "CÓDIGO CARTÃO";
            this.nr_cartao.MinimumWidth = 8;
            this.nr_cartao.Name = "nr_cartao";
            this.nr_cartao.ReadOnly = true;
            this.nr_cartao.Width = 200;
            // 
            // amount
            // 
            this.amount.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.amount.DataPropertyName = "amount";
            this.amount.FillWeight = 200F;
            this.amount.HeaderText = "SALDO";
            this.amount.MinimumWidth = 100;
            this.amount.Name = "amount";
            this.amount.ReadOnly = true;
            this.amount.Width = 200;
            // 
            // sts
            // 
            this.sts.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.sts.HeaderText = "STATUS";
            this.sts.MinimumWidth = 8;
            this.sts.Name = "sts";
            this.sts.ReadOnly = true;
            this.sts.Width = 200;
            // 
            // btnImprimir
            // 
            this.btnImprimir.BackColor = System.Drawing.Color.FromArgb(91, 46, 144);
            this.btnImprimir.Font = new System.Drawing.Font("Dosis", 9.749999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnImprimir.ForeColor = System.Drawing.Color.FromArgb(255, 178, 0);
            this.btnImprimir.Location = new System.Drawing.Point(579, 681);
            this.btnImprimir.Margin = new System.Windows.Forms.Padding(4);
            this.btnImprimir.Name = "btnImprimir";
            this.btnImprimir.Size = new System.Drawing.Size(156, 55);
            this.btnImprimir.TabIndex = 96;
            this.btnImprimir.Text = "Imprimir";
            this.btnImprimir.UseVisualStyleBackColor = false;
            this.btnImprimir.Click += new System.EventHandler(this.btnImprimir_Click);
            // 
            // frmFidelidadeBeltaroPromo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(1108, 777);
            this.Location = new System.Drawing.Point(0, 0);
            this.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.Name = "frmFidelidadeBeltaroPromo";
            this.Text = "frmFidelidadeBeltaroPromo";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmFidelidadeBeltaroPromo_KeyDown);
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).EndInit();
            this.picPrincipal.ResumeLayout(false);
            this.picPrincipal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxModelo)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvVouchers)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label3;
        protected System.Windows.Forms.Button btnPesquisa;
        private System.Windows.Forms.TextBox TbBuscaNome;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label4;
        protected System.Windows.Forms.Button btnFidelizar;
        private System.Windows.Forms.DataGridView dgvVouchers;
        private System.Windows.Forms.MaskedTextBox tbPrefixo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbTipoCartao;
        protected System.Windows.Forms.Button btnImprimir;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.MaskedTextBox tbNrCartao;
        private System.Windows.Forms.TextBox TbBuscaCPF;
        private System.Windows.Forms.TextBox TbBuscaCodigo;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.DataGridViewTextBoxColumn type;
        private System.Windows.Forms.DataGridViewTextBoxColumn nr_cartao;
        private System.Windows.Forms.DataGridViewTextBoxColumn amount;
        private System.Windows.Forms.DataGridViewTextBoxColumn sts;
    }
}
