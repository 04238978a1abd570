using System.Windows.Forms;
namespace PDVNFCe.Forms
{
    partial class frmListaOrcamento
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

        #region Código gerado pelo Windows Form Designer

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmListaOrcamento));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            this.grvOrcamentos = new System.Windows.Forms.DataGridView();
            this.numero = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cnpjcpf = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nome = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nrpedidotelevenda = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.valor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mskDataMov = new System.Windows.Forms.MaskedTextBox();
            this.lblAtalho = new System.Windows.Forms.Label();
            this.lblLegTelevendas = new System.Windows.Forms.Label();
            this.lblLegEntrega = new System.Windows.Forms.Label();
            this.lblLegFidelidade = new System.Windows.Forms.Label();
            this.lblInfo = new System.Windows.Forms.Label();
            this.cboTipoOrc = new System.Windows.Forms.ComboBox();
            this.lblCorFidelidade = new System.Windows.Forms.Label();
            this.lblCorEntrega = new System.Windows.Forms.Label();
            this.lblCorTelevendas = new System.Windows.Forms.Label();
            this.txtNrCesta = new System.Windows.Forms.TextBox();
            this.pnlPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvOrcamentos)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.txtNrCesta);
            this.pnlPrincipal.Controls.Add(this.lblCorTelevendas);
            this.pnlPrincipal.Controls.Add(this.lblCorEntrega);
            this.pnlPrincipal.Controls.Add(this.lblCorFidelidade);
            this.pnlPrincipal.Controls.Add(this.cboTipoOrc);
            this.pnlPrincipal.Controls.Add(this.lblInfo);
            this.pnlPrincipal.Controls.Add(this.lblLegFidelidade);
            this.pnlPrincipal.Controls.Add(this.lblLegEntrega);
            this.pnlPrincipal.Controls.Add(this.lblLegTelevendas);
            this.pnlPrincipal.Controls.Add(this.lblAtalho);
            this.pnlPrincipal.Controls.Add(this.mskDataMov);
            this.pnlPrincipal.Controls.Add(this.grvOrcamentos);
            this.pnlPrincipal.Location = new System.Drawing.Point(7, 7);
            this.pnlPrincipal.TabIndex = 0;
            this.pnlPrincipal.Controls.SetChildIndex(this.btnConfirma, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.picPrincipal, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.grvOrcamentos, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.mskDataMov, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblAtalho, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblLegTelevendas, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblLegEntrega, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblLegFidelidade, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblInfo, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.cboTipoOrc, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblCorFidelidade, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblCorEntrega, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblCorTelevendas, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtNrCesta, 0);
            // 
            // picPrincipal
            // 
            this.picPrincipal.BackColor = System.Drawing.Color.Transparent;
            this.picPrincipal.Image = ((System.Drawing.Image)(resources.GetObject("picPrincipal.Image")));
            this.picPrincipal.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picPrincipal.Click += new System.EventHandler(this.picPrincipal_Click);
            // 
            // grvOrcamentos
            // 
            this.grvOrcamentos.AllowUserToAddRows = false;
            this.grvOrcamentos.AllowUserToDeleteRows = false;
            this.grvOrcamentos.AllowUserToResizeColumns = false;
            this.grvOrcamentos.AllowUserToResizeRows = false;
            this.grvOrcamentos.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grvOrcamentos.BackgroundColor = System.Drawing.Color.White;
            this.grvOrcamentos.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grvOrcamentos.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.grvOrcamentos.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grvOrcamentos.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.numero,
            this.cnpjcpf,
            this.nome,
            this.nrpedidotelevenda,
            this.valor});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grvOrcamentos.DefaultCellStyle = dataGridViewCellStyle2;
            this.grvOrcamentos.Location = new System.Drawing.Point(67, 181);
            this.grvOrcamentos.MultiSelect = false;
            this.grvOrcamentos.Name = "grvOrcamentos";
            this.grvOrcamentos.ReadOnly = true;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.grvOrcamentos.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.grvOrcamentos.RowHeadersVisible = false;
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Navy;
            this.grvOrcamentos.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.grvOrcamentos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grvOrcamentos.Size = new System.Drawing.Size(685, 352);
            this.grvOrcamentos.TabIndex = 2;
            this.grvOrcamentos.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grvOrcamentos_CellContentClick);
            this.grvOrcamentos.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grvOrcamentos_CellDoubleClick);
            this.grvOrcamentos.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.grvOrcamentos_CellEnter);
            this.grvOrcamentos.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grvOrcamentos_KeyDown);
            // 
            // numero
            // 
            this.numero.DataPropertyName = "CodOrcamento";
            dataGridViewCellStyle5.Format = "000000";
            this.numero.DefaultCellStyle = dataGridViewCellStyle5;
            this.numero.FillWeight = 49.94533F;
            this.numero.HeaderText = "Número";
            this.numero.MaxInputLength = 32000;
            this.numero.Name = "numero";
            this.numero.ReadOnly = true;
            // 
            // cnpjcpf
            // 
            this.cnpjcpf.DataPropertyName = "CpfCgcCliente";
            this.cnpjcpf.FillWeight = 95.27042F;
            this.cnpjcpf.HeaderText = "Cnpj/Cpf";
            this.cnpjcpf.Name = "cnpjcpf";
            this.cnpjcpf.ReadOnly = true;
            // 
            // nome
            // 
            this.nome.DataPropertyName = "NomeCliente";
            this.nome.FillWeight = 230.4099F;
            this.nome.HeaderText = "Nome/Razão social";
            this.nome.Name = "nome";
            this.nome.ReadOnly = true;
            // 
            // nrpedidotelevenda
            // 
            this.nrpedidotelevenda.DataPropertyName = "NrPedidoTelevenda";
            dataGridViewCellStyle6.Format = "000000";
            this.nrpedidotelevenda.DefaultCellStyle = dataGridViewCellStyle6;
            this.nrpedidotelevenda.FillWeight = 85F;
            this.nrpedidotelevenda.HeaderText = "Ped. televendas";
            this.nrpedidotelevenda.Name = "nrpedidotelevenda";
            this.nrpedidotelevenda.ReadOnly = true;
            // 
            // valor
            // 
            this.valor.DataPropertyName = "Valor";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.valor.DefaultCellStyle = dataGridViewCellStyle7;
            this.valor.FillWeight = 65.5418F;
            this.valor.HeaderText = "Valor";
            this.valor.Name = "valor";
            this.valor.ReadOnly = true;
            // 
            // mskDataMov
            // 
            this.mskDataMov.BackColor = System.Drawing.Color.White;
            this.mskDataMov.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.mskDataMov.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mskDataMov.ForeColor = System.Drawing.Color.Navy;
            this.mskDataMov.Location = new System.Drawing.Point(357, 128);
            this.mskDataMov.Mask = "##/##/####";
            this.mskDataMov.Name = "mskDataMov";
            this.mskDataMov.PromptChar = ' ';
            this.mskDataMov.Size = new System.Drawing.Size(113, 13);
            this.mskDataMov.TabIndex = 1;
            this.mskDataMov.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.mskDataMov.ValidatingType = typeof(System.DateTime);
            this.mskDataMov.Enter += new System.EventHandler(this.mskDataMov_Enter);
            this.mskDataMov.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mskDataMov_KeyDown);
            this.mskDataMov.Leave += new System.EventHandler(this.mskDataMov_Leave);
            // 
            // lblAtalho
            // 
            this.lblAtalho.AutoSize = true;
            this.lblAtalho.BackColor = System.Drawing.Color.Transparent;
            this.lblAtalho.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAtalho.ForeColor = System.Drawing.Color.Navy;
            this.lblAtalho.Location = new System.Drawing.Point(37, 569);
            this.lblAtalho.Name = "lblAtalho";
            this.lblAtalho.Size = new System.Drawing.Size(126, 16);
            this.lblAtalho.TabIndex = 3;
            this.lblAtalho.Text = "F6 - Atualizar Lista";
            // 
            // lblLegTelevendas
            // 
            this.lblLegTelevendas.AutoSize = true;
            this.lblLegTelevendas.BackColor = System.Drawing.Color.Transparent;
            this.lblLegTelevendas.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLegTelevendas.ForeColor = System.Drawing.Color.Navy;
            this.lblLegTelevendas.Location = new System.Drawing.Point(704, 576);
            this.lblLegTelevendas.Name = "lblLegTelevendas";
            this.lblLegTelevendas.Size = new System.Drawing.Size(80, 16);
            this.lblLegTelevendas.TabIndex = 7;
            this.lblLegTelevendas.Text = "Televendas";
            // 
            // lblLegEntrega
            // 
            this.lblLegEntrega.AutoSize = true;
            this.lblLegEntrega.BackColor = System.Drawing.Color.Transparent;
            this.lblLegEntrega.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLegEntrega.ForeColor = System.Drawing.Color.Navy;
            this.lblLegEntrega.Location = new System.Drawing.Point(582, 576);
            this.lblLegEntrega.Name = "lblLegEntrega";
            this.lblLegEntrega.Size = new System.Drawing.Size(91, 16);
            this.lblLegEntrega.TabIndex = 6;
            this.lblLegEntrega.Text = "Para Entrega";
            // 
            // lblLegFidelidade
            // 
            this.lblLegFidelidade.AutoSize = true;
            this.lblLegFidelidade.BackColor = System.Drawing.Color.Transparent;
            this.lblLegFidelidade.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLegFidelidade.ForeColor = System.Drawing.Color.Navy;
            this.lblLegFidelidade.Location = new System.Drawing.Point(467, 576);
            this.lblLegFidelidade.Name = "lblLegFidelidade";
            this.lblLegFidelidade.Size = new System.Drawing.Size(81, 16);
            this.lblLegFidelidade.TabIndex = 5;
            this.lblLegFidelidade.Text = "Fidelizados";
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.BackColor = System.Drawing.Color.Transparent;
            this.lblInfo.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInfo.ForeColor = System.Drawing.Color.Navy;
            this.lblInfo.Location = new System.Drawing.Point(36, 587);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(80, 16);
            this.lblInfo.TabIndex = 4;
            this.lblInfo.Text = "Informação";
            // 
            // cboTipoOrc
            // 
            this.cboTipoOrc.BackColor = System.Drawing.Color.White;
            this.cboTipoOrc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTipoOrc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cboTipoOrc.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboTipoOrc.ForeColor = System.Drawing.Color.Navy;
            this.cboTipoOrc.FormattingEnabled = true;
            this.cboTipoOrc.Location = new System.Drawing.Point(98, 123);
            this.cboTipoOrc.Name = "cboTipoOrc";
            this.cboTipoOrc.Size = new System.Drawing.Size(187, 22);
            this.cboTipoOrc.TabIndex = 0;
            this.cboTipoOrc.Enter += new System.EventHandler(this.cboTipoOrc_Enter);
            this.cboTipoOrc.Leave += new System.EventHandler(this.cboTipoOrc_Leave);
            // 
            // lblCorFidelidade
            // 
            this.lblCorFidelidade.BackColor = System.Drawing.Color.Maroon;
            this.lblCorFidelidade.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblCorFidelidade.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblCorFidelidade.Location = new System.Drawing.Point(448, 576);
            this.lblCorFidelidade.Name = "lblCorFidelidade";
            this.lblCorFidelidade.Size = new System.Drawing.Size(16, 16);
            this.lblCorFidelidade.TabIndex = 8;
            // 
            // lblCorEntrega
            // 
            this.lblCorEntrega.BackColor = System.Drawing.Color.Green;
            this.lblCorEntrega.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblCorEntrega.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblCorEntrega.Location = new System.Drawing.Point(565, 576);
            this.lblCorEntrega.Name = "lblCorEntrega";
            this.lblCorEntrega.Size = new System.Drawing.Size(16, 16);
            this.lblCorEntrega.TabIndex = 9;
            // 
            // lblCorTelevendas
            // 
            this.lblCorTelevendas.BackColor = System.Drawing.Color.Teal;
            this.lblCorTelevendas.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblCorTelevendas.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblCorTelevendas.Location = new System.Drawing.Point(687, 576);
            this.lblCorTelevendas.Name = "lblCorTelevendas";
            this.lblCorTelevendas.Size = new System.Drawing.Size(16, 16);
            this.lblCorTelevendas.TabIndex = 10;
            // 
            // txtNrCesta
            // 
            this.txtNrCesta.BackColor = System.Drawing.Color.White;
            this.txtNrCesta.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtNrCesta.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNrCesta.ForeColor = System.Drawing.Color.Navy;
            this.txtNrCesta.Location = new System.Drawing.Point(608, 127);
            this.txtNrCesta.MaxLength = 14;
            this.txtNrCesta.Name = "txtNrCesta";
            this.txtNrCesta.Size = new System.Drawing.Size(144, 14);
            this.txtNrCesta.TabIndex = 14;
            this.txtNrCesta.Text = "123456789012345";
            this.txtNrCesta.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtNrCesta.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNrCesta_KeyDown);
            // 
            // frmListaOrcamento
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(831, 631);
            this.Name = "frmListaOrcamento";
            this.Load += new System.EventHandler(this.frmListaOrcamento_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmListaOrcamento_KeyDown);
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvOrcamentos)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView grvOrcamentos;
        private System.Windows.Forms.Label lblAtalho;
        private System.Windows.Forms.MaskedTextBox mskDataMov;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Label lblLegFidelidade;
        private System.Windows.Forms.Label lblLegEntrega;
        private System.Windows.Forms.Label lblLegTelevendas;
        private System.Windows.Forms.ComboBox cboTipoOrc;
        private System.Windows.Forms.Label lblCorTelevendas;
        private System.Windows.Forms.Label lblCorEntrega;
        private System.Windows.Forms.Label lblCorFidelidade;
        private DataGridViewTextBoxColumn numero;
        private DataGridViewTextBoxColumn cnpjcpf;
        private DataGridViewTextBoxColumn nome;
        private DataGridViewTextBoxColumn nrpedidotelevenda;
        private DataGridViewTextBoxColumn valor;
        private TextBox txtNrCesta;

    }
}
