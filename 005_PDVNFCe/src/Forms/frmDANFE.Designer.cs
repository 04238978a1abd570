namespace PDVNFCe.Forms
{
    partial class frmDANFE
    {
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código gerado pelo Windows Form Designer

        /// <summary>
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDANFE));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.lblInfo = new System.Windows.Forms.Label();
            this.grvNFCe = new System.Windows.Forms.DataGridView();
            this.Venda = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Caixa = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Serie = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Nota = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Tipo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Data = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CNPJCPF = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Nome = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Valor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblAtalho2 = new System.Windows.Forms.Label();
            this.lblAtalho1 = new System.Windows.Forms.Label();
            this.txtNrNota = new System.Windows.Forms.TextBox();
            this.pnlPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).BeginInit();
            this.picPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxModelo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvNFCe)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.txtNrNota);
            this.pnlPrincipal.Controls.Add(this.lblAtalho2);
            this.pnlPrincipal.Controls.Add(this.lblAtalho1);
            this.pnlPrincipal.Controls.Add(this.grvNFCe);
            this.pnlPrincipal.Controls.Add(this.lblInfo);
            this.pnlPrincipal.Location = new System.Drawing.Point(7, 7);
            this.pnlPrincipal.TabIndex = 0;
            this.pnlPrincipal.Controls.SetChildIndex(this.btnFechar, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.picPrincipal, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnConfirma, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblInfo, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.grvNFCe, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblAtalho1, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblAtalho2, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtNrNota, 0);
            // 
            // picPrincipal
            // 
            this.picPrincipal.BackColor = System.Drawing.Color.Transparent;
            this.picPrincipal.Controls.Add(this.lblVersao);
            this.picPrincipal.Controls.Add(this.lbl_MenuFiscal);
            this.picPrincipal.Image = ((System.Drawing.Image)(resources.GetObject("picPrincipal.Image")));
            // 
            // lblVersao
            // 
            this.lblVersao.Location = new System.Drawing.Point(558, 1);
            this.lblVersao.Text = "Vr: - IP:192.168.200.3";
            // 
            // lbl_MenuFiscal
            // 
            this.lbl_MenuFiscal.Location = new System.Drawing.Point(2, 2);
            this.lbl_MenuFiscal.Size = new System.Drawing.Size(161, 15);
            this.lbl_MenuFiscal.Text = "Menu Fiscal [Shift + M] - PAF []";
            // 
            // lblInfo
            // 
            this.lblInfo.BackColor = System.Drawing.Color.Transparent;
            this.lblInfo.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInfo.ForeColor = System.Drawing.Color.Navy;
            this.lblInfo.Location = new System.Drawing.Point(34, 49);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(747, 15);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "Informações";
            // 
            // grvNFCe
            // 
            this.grvNFCe.AllowUserToAddRows = false;
            this.grvNFCe.AllowUserToDeleteRows = false;
            this.grvNFCe.AllowUserToResizeColumns = false;
            this.grvNFCe.AllowUserToResizeRows = false;
            this.grvNFCe.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grvNFCe.BackgroundColor = System.Drawing.Color.White;
            this.grvNFCe.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.grvNFCe.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grvNFCe.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Venda,
            this.Caixa,
            this.Serie,
            this.Nota,
            this.Tipo,
            this.Data,
            this.CNPJCPF,
            this.Nome,
            this.Valor});
            this.grvNFCe.Location = new System.Drawing.Point(52, 170);
            this.grvNFCe.MultiSelect = false;
            this.grvNFCe.Name = "grvNFCe";
            this.grvNFCe.ReadOnly = true;
            this.grvNFCe.RowHeadersVisible = false;
            this.grvNFCe.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.Navy;
            this.grvNFCe.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grvNFCe.Size = new System.Drawing.Size(712, 362);
            this.grvNFCe.TabIndex = 2;
            this.grvNFCe.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.grvNFCe_CellEnter);
            this.grvNFCe.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grvNFCe_KeyDown);
            // 
            // Venda
            // 
            this.Venda.DataPropertyName = "cd_vd";
            this.Venda.HeaderText = "Venda";
            this.Venda.Name = "Venda";
            this.Venda.ReadOnly = true;
            this.Venda.Visible = false;
            // 
            // Caixa
            // 
            this.Caixa.DataPropertyName = "cd_cx";
            dataGridViewCellStyle1.Format = "000";
            this.Caixa.DefaultCellStyle = dataGridViewCellStyle1;
            this.Caixa.FillWeight = 9.437372F;
            this.Caixa.HeaderText = "Caixa";
            this.Caixa.Name = "Caixa";
            this.Caixa.ReadOnly = true;
            // 
            // Serie
            // 
            this.Serie.DataPropertyName = "cd_nf_serie";
            dataGridViewCellStyle2.Format = "000";
            this.Serie.DefaultCellStyle = dataGridViewCellStyle2;
            this.Serie.FillWeight = 10.27733F;
            this.Serie.HeaderText = "Serie";
            this.Serie.Name = "Serie";
            this.Serie.ReadOnly = true;
            // 
            // Nota
            // 
            this.Nota.DataPropertyName = "nr_ecf";
            dataGridViewCellStyle3.Format = "000000";
            this.Nota.DefaultCellStyle = dataGridViewCellStyle3;
            this.Nota.FillWeight = 15.92094F;
            this.Nota.HeaderText = "Nota";
            this.Nota.Name = "Nota";
            this.Nota.ReadOnly = true;
            // 
            // Tipo
            // 
            this.Tipo.DataPropertyName = "tipo";
            this.Tipo.FillWeight = 11.79672F;
            this.Tipo.HeaderText = "Tipo";
            this.Tipo.MinimumWidth = 12;
            this.Tipo.Name = "Tipo";
            this.Tipo.ReadOnly = true;
            // 
            // Data
            // 
            this.Data.DataPropertyName = "dt_vd";
            dataGridViewCellStyle4.Format = "d";
            dataGridViewCellStyle4.NullValue = null;
            this.Data.DefaultCellStyle = dataGridViewCellStyle4;
            this.Data.FillWeight = 17.96739F;
            this.Data.HeaderText = "Data";
            this.Data.Name = "Data";
            this.Data.ReadOnly = true;
            // 
            // CNPJCPF
            // 
            this.CNPJCPF.DataPropertyName = "cgc_cpf";
            this.CNPJCPF.FillWeight = 23.92457F;
            this.CNPJCPF.HeaderText = "CNPJ/CPF";
            this.CNPJCPF.Name = "CNPJCPF";
            this.CNPJCPF.ReadOnly = true;
            // 
            // Nome
            // 
            this.Nome.DataPropertyName = "nm_cli";
            this.Nome.FillWeight = 52.80776F;
            this.Nome.HeaderText = "Nome";
            this.Nome.MinimumWidth = 20;
            this.Nome.Name = "Nome";
            this.Nome.ReadOnly = true;
            // 
            // Valor
            // 
            this.Valor.DataPropertyName = "vlr_liq_vd";
            dataGridViewCellStyle5.Format = "N2";
            this.Valor.DefaultCellStyle = dataGridViewCellStyle5;
            this.Valor.FillWeight = 14.97258F;
            this.Valor.HeaderText = "Valor";
            this.Valor.Name = "Valor";
            this.Valor.ReadOnly = true;
            // 
            // lblAtalho2
            // 
            this.lblAtalho2.AutoSize = true;
            this.lblAtalho2.BackColor = System.Drawing.Color.Transparent;
            this.lblAtalho2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAtalho2.ForeColor = System.Drawing.Color.Navy;
            this.lblAtalho2.Location = new System.Drawing.Point(34, 563);
            this.lblAtalho2.Name = "lblAtalho2";
            this.lblAtalho2.Size = new System.Drawing.Size(216, 16);
            this.lblAtalho2.TabIndex = 40;
            this.lblAtalho2.Text = "F3 - Remover Nota da Pendência";
            // 
            // lblAtalho1
            // 
            this.lblAtalho1.AutoSize = true;
            this.lblAtalho1.BackColor = System.Drawing.Color.Transparent;
            this.lblAtalho1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAtalho1.ForeColor = System.Drawing.Color.Navy;
            this.lblAtalho1.Location = new System.Drawing.Point(34, 546);
            this.lblAtalho1.Name = "lblAtalho1";
            this.lblAtalho1.Size = new System.Drawing.Size(183, 16);
            this.lblAtalho1.TabIndex = 39;
            this.lblAtalho1.Text = "F2 - Confirmar Reimpressão";
            // 
            // txtNrNota
            // 
            this.txtNrNota.BackColor = System.Drawing.Color.White;
            this.txtNrNota.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtNrNota.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNrNota.ForeColor = System.Drawing.Color.Navy;
            this.txtNrNota.Location = new System.Drawing.Point(194, 140);
            this.txtNrNota.MaxLength = 9;
            this.txtNrNota.Name = "txtNrNota";
            this.txtNrNota.Size = new System.Drawing.Size(113, 15);
            this.txtNrNota.TabIndex = 1;
            this.txtNrNota.Text = "000000";
            this.txtNrNota.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtNrNota.Enter += new System.EventHandler(this.txtNrNota_Enter);
            this.txtNrNota.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNrNota_KeyPress);
            this.txtNrNota.Leave += new System.EventHandler(this.txtNrNota_Leave);
            // 
            // frmDANFE
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(831, 631);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "frmDANFE";
            this.Load += new System.EventHandler(this.frmDANFE_Load);
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).EndInit();
            this.picPrincipal.ResumeLayout(false);
            this.picPrincipal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxModelo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvNFCe)).EndInit();
            this.ResumeLayout(false);

        }
        
        #endregion

        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.DataGridView grvNFCe;
        private System.Windows.Forms.Label lblAtalho2;
        private System.Windows.Forms.Label lblAtalho1;
        private System.Windows.Forms.TextBox txtNrNota;
        private System.Windows.Forms.DataGridViewTextBoxColumn Venda;
        private System.Windows.Forms.DataGridViewTextBoxColumn Caixa;
        private System.Windows.Forms.DataGridViewTextBoxColumn Serie;
        private System.Windows.Forms.DataGridViewTextBoxColumn Nota;
        private System.Windows.Forms.DataGridViewTextBoxColumn Tipo;
        private System.Windows.Forms.DataGridViewTextBoxColumn Data;
        private System.Windows.Forms.DataGridViewTextBoxColumn CNPJCPF;
        private System.Windows.Forms.DataGridViewTextBoxColumn Nome;
        private System.Windows.Forms.DataGridViewTextBoxColumn Valor;
    }
}
