namespace PDVNFCe.Forms
{
    partial class frmManutencaoTeleVd
    {
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se os recursos gerenciados devem ser descartados; caso contrário, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmManutencaoTeleVd));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.grvPedido = new System.Windows.Forms.DataGridView();
            this.Venda = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Pedido = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Cupom = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Data = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CNPJCPF = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Nome = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Valor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblAtalho1 = new System.Windows.Forms.Label();
            this.lblAtalho2 = new System.Windows.Forms.Label();
            this.lblInfo = new System.Windows.Forms.Label();
            this.pnlPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvPedido)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.lblInfo);
            this.pnlPrincipal.Controls.Add(this.lblAtalho2);
            this.pnlPrincipal.Controls.Add(this.lblAtalho1);
            this.pnlPrincipal.Controls.Add(this.grvPedido);
            this.pnlPrincipal.Location = new System.Drawing.Point(7, 7);
            this.pnlPrincipal.Controls.SetChildIndex(this.picPrincipal, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnConfirma, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.grvPedido, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblAtalho1, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblAtalho2, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblInfo, 0);
            // 
            // picPrincipal
            // 
            this.picPrincipal.BackColor = System.Drawing.Color.Transparent;
            this.picPrincipal.Image = ((System.Drawing.Image)(resources.GetObject("picPrincipal.Image")));
            // 
            // grvPedido
            // 
            this.grvPedido.AllowUserToAddRows = false;
            this.grvPedido.AllowUserToDeleteRows = false;
            this.grvPedido.AllowUserToResizeColumns = false;
            this.grvPedido.AllowUserToResizeRows = false;
            this.grvPedido.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grvPedido.BackgroundColor = System.Drawing.Color.White;
            this.grvPedido.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.grvPedido.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grvPedido.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Venda,
            this.Pedido,
            this.Cupom,
            this.Data,
            this.CNPJCPF,
            this.Nome,
            this.Valor});
            this.grvPedido.Location = new System.Drawing.Point(52, 146);
            this.grvPedido.MultiSelect = false;
            this.grvPedido.Name = "grvPedido";
            this.grvPedido.ReadOnly = true;
            this.grvPedido.RowHeadersVisible = false;
            this.grvPedido.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.Navy;
            this.grvPedido.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grvPedido.Size = new System.Drawing.Size(712, 375);
            this.grvPedido.TabIndex = 1;
            this.grvPedido.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.grvPedido_CellEnter);
            this.grvPedido.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grvPedido_KeyDown);
            // 
            // Venda
            // 
            this.Venda.DataPropertyName = "cd_vd";
            this.Venda.HeaderText = "Venda";
            this.Venda.Name = "Venda";
            this.Venda.ReadOnly = true;
            this.Venda.Visible = false;
            // 
            // Pedido
            // 
            this.Pedido.DataPropertyName = "nr_ped_televd";
            dataGridViewCellStyle1.Format = "000000";
            this.Pedido.DefaultCellStyle = dataGridViewCellStyle1;
            this.Pedido.FillWeight = 60F;
            this.Pedido.HeaderText = "Pedido";
            this.Pedido.Name = "Pedido";
            this.Pedido.ReadOnly = true;
            // 
            // Cupom
            // 
            this.Cupom.DataPropertyName = "nr_ecf";
            dataGridViewCellStyle2.Format = "000000";
            this.Cupom.DefaultCellStyle = dataGridViewCellStyle2;
            this.Cupom.FillWeight = 60F;
            this.Cupom.HeaderText = "Cupom";
            this.Cupom.Name = "Cupom";
            this.Cupom.ReadOnly = true;
            // 
            // Data
            // 
            this.Data.DataPropertyName = "dt_vd";
            dataGridViewCellStyle3.Format = "d";
            dataGridViewCellStyle3.NullValue = null;
            this.Data.DefaultCellStyle = dataGridViewCellStyle3;
            this.Data.FillWeight = 60F;
            this.Data.HeaderText = "Data";
            this.Data.Name = "Data";
            this.Data.ReadOnly = true;
            // 
            // CNPJCPF
            // 
            this.CNPJCPF.DataPropertyName = "cgc_cpf";
            this.CNPJCPF.HeaderText = "CNPJ/CPF";
            this.CNPJCPF.Name = "CNPJCPF";
            this.CNPJCPF.ReadOnly = true;
            // 
            // Nome
            // 
            this.Nome.DataPropertyName = "nm_fant";
            this.Nome.FillWeight = 230F;
            this.Nome.HeaderText = "Nome";
            this.Nome.Name = "Nome";
            this.Nome.ReadOnly = true;
            // 
            // Valor
            // 
            this.Valor.DataPropertyName = "vlr_vd";
            dataGridViewCellStyle4.Format = "N2";
            this.Valor.DefaultCellStyle = dataGridViewCellStyle4;
            this.Valor.FillWeight = 70F;
            this.Valor.HeaderText = "Valor";
            this.Valor.Name = "Valor";
            this.Valor.ReadOnly = true;
            // 
            // lblAtalho1
            // 
            this.lblAtalho1.AutoSize = true;
            this.lblAtalho1.BackColor = System.Drawing.Color.Transparent;
            this.lblAtalho1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAtalho1.ForeColor = System.Drawing.Color.Navy;
            this.lblAtalho1.Location = new System.Drawing.Point(37, 548);
            this.lblAtalho1.Name = "lblAtalho1";
            this.lblAtalho1.Size = new System.Drawing.Size(147, 16);
            this.lblAtalho1.TabIndex = 4;
            this.lblAtalho1.Text = "F2 - Confirmar Pedido";
            // 
            // lblAtalho2
            // 
            this.lblAtalho2.AutoSize = true;
            this.lblAtalho2.BackColor = System.Drawing.Color.Transparent;
            this.lblAtalho2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAtalho2.ForeColor = System.Drawing.Color.Navy;
            this.lblAtalho2.Location = new System.Drawing.Point(37, 568);
            this.lblAtalho2.Name = "lblAtalho2";
            this.lblAtalho2.Size = new System.Drawing.Size(233, 16);
            this.lblAtalho2.TabIndex = 5;
            this.lblAtalho2.Text = "F3 - Remover Pedido da Pendência";
            // 
            // lblInfo
            // 
            this.lblInfo.BackColor = System.Drawing.Color.Transparent;
            this.lblInfo.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInfo.ForeColor = System.Drawing.Color.Navy;
            this.lblInfo.Location = new System.Drawing.Point(37, 54);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(747, 15);
            this.lblInfo.TabIndex = 36;
            this.lblInfo.Text = "Informações";
            // 
            // frmManutencaoTeleVd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(831, 631);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "frmManutencaoTeleVd";
            this.Load += new System.EventHandler(this.frmManutencaoTeleVd_Load);
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvPedido)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView grvPedido;
        private System.Windows.Forms.Label lblAtalho2;
        private System.Windows.Forms.Label lblAtalho1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Venda;
        private System.Windows.Forms.DataGridViewTextBoxColumn Pedido;
        private System.Windows.Forms.DataGridViewTextBoxColumn Cupom;
        private System.Windows.Forms.DataGridViewTextBoxColumn Data;
        private System.Windows.Forms.DataGridViewTextBoxColumn CNPJCPF;
        private System.Windows.Forms.DataGridViewTextBoxColumn Nome;
        private System.Windows.Forms.DataGridViewTextBoxColumn Valor;
        private System.Windows.Forms.Label lblInfo;
    }
}
