namespace PDVNFCe.Forms
{
    partial class frmConsPDV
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConsPDV));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.cboCampos = new System.Windows.Forms.ComboBox();
            this.grvResultado = new System.Windows.Forms.DataGridView();
            this.btnConfirmar = new System.Windows.Forms.Button();
            this.btnDesmarcaTodos = new System.Windows.Forms.Button();
            this.btnDesmarcaItem = new System.Windows.Forms.Button();
            this.btnCancela = new System.Windows.Forms.Button();
            this.lstItensSel = new System.Windows.Forms.ListView();
            this.txtProcura = new System.Windows.Forms.TextBox();
            this.mskDt1 = new System.Windows.Forms.MaskedTextBox();
            this.mskDt2 = new System.Windows.Forms.MaskedTextBox();
            this.lblInfo = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblAviso = new System.Windows.Forms.Label();
            this.pnlList = new System.Windows.Forms.Panel();
            this.lblQtReg = new System.Windows.Forms.Label();
            this.btnPesquisa = new System.Windows.Forms.Button();
            this.pnlPeriodo = new System.Windows.Forms.Panel();
            this.lblInfoSrv = new System.Windows.Forms.Label();
            this.pnlPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvResultado)).BeginInit();
            this.pnlList.SuspendLayout();
            this.pnlPeriodo.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.lblInfoSrv);
            this.pnlPrincipal.Controls.Add(this.pnlPeriodo);
            this.pnlPrincipal.Controls.Add(this.btnPesquisa);
            this.pnlPrincipal.Controls.Add(this.lblQtReg);
            this.pnlPrincipal.Controls.Add(this.pnlList);
            this.pnlPrincipal.Controls.Add(this.lblAviso);
            this.pnlPrincipal.Controls.Add(this.lblInfo);
            this.pnlPrincipal.Controls.Add(this.txtProcura);
            this.pnlPrincipal.Controls.Add(this.grvResultado);
            this.pnlPrincipal.Controls.Add(this.cboCampos);
            this.pnlPrincipal.Location = new System.Drawing.Point(7, 7);
            this.pnlPrincipal.TabIndex = 0;
            this.pnlPrincipal.Controls.SetChildIndex(this.btnConfirma, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.picPrincipal, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.cboCampos, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.grvResultado, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtProcura, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblInfo, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblAviso, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.pnlList, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblQtReg, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnPesquisa, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.pnlPeriodo, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblInfoSrv, 0);
            // 
            // picPrincipal
            // 
            this.picPrincipal.BackColor = System.Drawing.Color.Transparent;
            this.picPrincipal.Image = ((System.Drawing.Image)(resources.GetObject("picPrincipal.Image")));
            this.picPrincipal.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // cboCampos
            // 
            this.cboCampos.BackColor = System.Drawing.Color.White;
            this.cboCampos.DisplayMember = "Descricao";
            this.cboCampos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCampos.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cboCampos.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboCampos.ForeColor = System.Drawing.Color.Navy;
            this.cboCampos.FormattingEnabled = true;
            this.cboCampos.Location = new System.Drawing.Point(283, 196);
            this.cboCampos.Name = "cboCampos";
            this.cboCampos.Size = new System.Drawing.Size(253, 22);
            this.cboCampos.TabIndex = 1;
            this.cboCampos.SelectedIndexChanged += new System.EventHandler(this.cboCampos_SelectedIndexChanged);
            // 
            // grvResultado
            // 
            this.grvResultado.AllowUserToAddRows = false;
            this.grvResultado.AllowUserToDeleteRows = false;
            this.grvResultado.AllowUserToResizeColumns = false;
            this.grvResultado.AllowUserToResizeRows = false;
            this.grvResultado.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grvResultado.BackgroundColor = System.Drawing.Color.White;
            this.grvResultado.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.grvResultado.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Navy;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grvResultado.DefaultCellStyle = dataGridViewCellStyle1;
            this.grvResultado.Location = new System.Drawing.Point(72, 305);
            this.grvResultado.MultiSelect = false;
            this.grvResultado.Name = "grvResultado";
            this.grvResultado.ReadOnly = true;
            this.grvResultado.RowHeadersVisible = false;
            this.grvResultado.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grvResultado.Size = new System.Drawing.Size(672, 151);
            this.grvResultado.TabIndex = 6;
            this.grvResultado.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grvResultado_CellDoubleClick);
            this.grvResultado.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grvResultado_KeyDown);
            // 
            // btnConfirmar
            // 
            this.btnConfirmar.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnConfirmar.ForeColor = System.Drawing.Color.Navy;
            this.btnConfirmar.Location = new System.Drawing.Point(601, 15);
            this.btnConfirmar.Name = "btnConfirmar";
            this.btnConfirmar.Size = new System.Drawing.Size(114, 32);
            this.btnConfirmar.TabIndex = 1;
            this.btnConfirmar.Text = "&Confirma";
            this.btnConfirmar.UseVisualStyleBackColor = true;
            this.btnConfirmar.Click += new System.EventHandler(this.btnConfirmar_Click);
            // 
            // btnDesmarcaTodos
            // 
            this.btnDesmarcaTodos.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDesmarcaTodos.ForeColor = System.Drawing.Color.Navy;
            this.btnDesmarcaTodos.Location = new System.Drawing.Point(474, 15);
            this.btnDesmarcaTodos.Name = "btnDesmarcaTodos";
            this.btnDesmarcaTodos.Size = new System.Drawing.Size(114, 32);
            this.btnDesmarcaTodos.TabIndex = 3;
            this.btnDesmarcaTodos.Text = "Desmarca &Todos";
            this.btnDesmarcaTodos.UseVisualStyleBackColor = true;
            this.btnDesmarcaTodos.Click += new System.EventHandler(this.btnDesmarcaTodos_Click);
            // 
            // btnDesmarcaItem
            // 
            this.btnDesmarcaItem.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDesmarcaItem.ForeColor = System.Drawing.Color.Navy;
            this.btnDesmarcaItem.Location = new System.Drawing.Point(474, 63);
            this.btnDesmarcaItem.Name = "btnDesmarcaItem";
            this.btnDesmarcaItem.Size = new System.Drawing.Size(114, 32);
            this.btnDesmarcaItem.TabIndex = 4;
            this.btnDesmarcaItem.Text = "D&esmarca Item";
            this.btnDesmarcaItem.UseVisualStyleBackColor = true;
            this.btnDesmarcaItem.Click += new System.EventHandler(this.btnDesmarcaItem_Click);
            // 
            // btnCancela
            // 
            this.btnCancela.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancela.ForeColor = System.Drawing.Color.Navy;
            this.btnCancela.Location = new System.Drawing.Point(602, 63);
            this.btnCancela.Name = "btnCancela";
            this.btnCancela.Size = new System.Drawing.Size(114, 32);
            this.btnCancela.TabIndex = 2;
            this.btnCancela.Text = "Ca&ncela";
            this.btnCancela.UseVisualStyleBackColor = true;
            this.btnCancela.Click += new System.EventHandler(this.btnCancela_Click);
            // 
            // lstItensSel
            // 
            this.lstItensSel.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.lstItensSel.BackColor = System.Drawing.Color.White;
            this.lstItensSel.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstItensSel.ForeColor = System.Drawing.Color.Navy;
            this.lstItensSel.FullRowSelect = true;
            this.lstItensSel.Location = new System.Drawing.Point(5, 3);
            this.lstItensSel.MultiSelect = false;
            this.lstItensSel.Name = "lstItensSel";
            this.lstItensSel.Size = new System.Drawing.Size(451, 104);
            this.lstItensSel.TabIndex = 0;
            this.lstItensSel.UseCompatibleStateImageBehavior = false;
            this.lstItensSel.View = System.Windows.Forms.View.Details;
            this.lstItensSel.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lstItensSel_ItemSelectionChanged);
            // 
            // txtProcura
            // 
            this.txtProcura.BackColor = System.Drawing.Color.White;
            this.txtProcura.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtProcura.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtProcura.ForeColor = System.Drawing.Color.Navy;
            this.txtProcura.Location = new System.Drawing.Point(286, 225);
            this.txtProcura.MaxLength = 200;
            this.txtProcura.Name = "txtProcura";
            this.txtProcura.Size = new System.Drawing.Size(466, 15);
            this.txtProcura.TabIndex = 3;
            this.txtProcura.Enter += new System.EventHandler(this.txtProcura_Enter);
            this.txtProcura.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtProcura_KeyDown);
            this.txtProcura.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtProcura_KeyPress);
            // 
            // mskDt1
            // 
            this.mskDt1.BackColor = System.Drawing.Color.White;
            this.mskDt1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mskDt1.ForeColor = System.Drawing.Color.Navy;
            this.mskDt1.Location = new System.Drawing.Point(0, 0);
            this.mskDt1.Mask = "##/##/####";
            this.mskDt1.Name = "mskDt1";
            this.mskDt1.Size = new System.Drawing.Size(80, 21);
            this.mskDt1.TabIndex = 0;
            this.mskDt1.Enter += new System.EventHandler(this.mskDt1_Enter);
            // 
            // mskDt2
            // 
            this.mskDt2.BackColor = System.Drawing.Color.White;
            this.mskDt2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mskDt2.ForeColor = System.Drawing.Color.Navy;
            this.mskDt2.Location = new System.Drawing.Point(115, 0);
            this.mskDt2.Mask = "##/##/####";
            this.mskDt2.Name = "mskDt2";
            this.mskDt2.Size = new System.Drawing.Size(80, 21);
            this.mskDt2.TabIndex = 2;
            this.mskDt2.Enter += new System.EventHandler(this.mskDt2_Enter);
            this.mskDt2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mskDt2_KeyDown);
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.BackColor = System.Drawing.Color.Transparent;
            this.lblInfo.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblInfo.Location = new System.Drawing.Point(281, 249);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(310, 16);
            this.lblInfo.TabIndex = 5;
            this.lblInfo.Text = "Obs.: Essa consulta está limitada a 100 registros";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Navy;
            this.label2.Location = new System.Drawing.Point(91, 4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(16, 16);
            this.label2.TabIndex = 1;
            this.label2.Text = "à";
            // 
            // lblAviso
            // 
            this.lblAviso.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblAviso.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAviso.ForeColor = System.Drawing.Color.Navy;
            this.lblAviso.Location = new System.Drawing.Point(246, 353);
            this.lblAviso.Name = "lblAviso";
            this.lblAviso.Size = new System.Drawing.Size(352, 48);
            this.lblAviso.TabIndex = 7;
            this.lblAviso.Text = "Critério Solicitado não encontrado!";
            this.lblAviso.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlList
            // 
            this.pnlList.Controls.Add(this.lstItensSel);
            this.pnlList.Controls.Add(this.btnCancela);
            this.pnlList.Controls.Add(this.btnDesmarcaItem);
            this.pnlList.Controls.Add(this.btnDesmarcaTodos);
            this.pnlList.Controls.Add(this.btnConfirmar);
            this.pnlList.Location = new System.Drawing.Point(41, 493);
            this.pnlList.Name = "pnlList";
            this.pnlList.Size = new System.Drawing.Size(735, 110);
            this.pnlList.TabIndex = 0;
            // 
            // lblQtReg
            // 
            this.lblQtReg.AutoSize = true;
            this.lblQtReg.BackColor = System.Drawing.Color.Transparent;
            this.lblQtReg.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQtReg.ForeColor = System.Drawing.Color.Navy;
            this.lblQtReg.Location = new System.Drawing.Point(62, 468);
            this.lblQtReg.Name = "lblQtReg";
            this.lblQtReg.Size = new System.Drawing.Size(63, 16);
            this.lblQtReg.TabIndex = 8;
            this.lblQtReg.Text = "lblQtReg";
            // 
            // btnPesquisa
            // 
            this.btnPesquisa.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPesquisa.ForeColor = System.Drawing.Color.Navy;
            this.btnPesquisa.Location = new System.Drawing.Point(551, 187);
            this.btnPesquisa.Name = "btnPesquisa";
            this.btnPesquisa.Size = new System.Drawing.Size(114, 32);
            this.btnPesquisa.TabIndex = 4;
            this.btnPesquisa.Text = "&Pesquisa";
            this.btnPesquisa.UseVisualStyleBackColor = true;
            this.btnPesquisa.Click += new System.EventHandler(this.btnPesquisa_Click);
            // 
            // pnlPeriodo
            // 
            this.pnlPeriodo.BackColor = System.Drawing.Color.White;
            this.pnlPeriodo.Controls.Add(this.label2);
            this.pnlPeriodo.Controls.Add(this.mskDt2);
            this.pnlPeriodo.Controls.Add(this.mskDt1);
            this.pnlPeriodo.Location = new System.Drawing.Point(282, 223);
            this.pnlPeriodo.Name = "pnlPeriodo";
            this.pnlPeriodo.Size = new System.Drawing.Size(196, 21);
            this.pnlPeriodo.TabIndex = 2;
            // 
            // lblInfoSrv
            // 
            this.lblInfoSrv.AutoSize = true;
            this.lblInfoSrv.BackColor = System.Drawing.Color.Transparent;
            this.lblInfoSrv.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInfoSrv.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblInfoSrv.Location = new System.Drawing.Point(20, 18);
            this.lblInfoSrv.Name = "lblInfoSrv";
            this.lblInfoSrv.Size = new System.Drawing.Size(200, 16);
            this.lblInfoSrv.TabIndex = 9;
            this.lblInfoSrv.Text = "Consulta ONLine com a Matriz";
            // 
            // frmConsPDV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(831, 631);
            this.Name = "frmConsPDV";
            this.Load += new System.EventHandler(this.frmConsPDV_Load);
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvResultado)).EndInit();
            this.pnlList.ResumeLayout(false);
            this.pnlPeriodo.ResumeLayout(false);
            this.pnlPeriodo.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btnCancela;
        private System.Windows.Forms.Button btnDesmarcaItem;
        private System.Windows.Forms.Button btnDesmarcaTodos;
        private System.Windows.Forms.Button btnConfirmar;
        private System.Windows.Forms.DataGridView grvResultado;
        private System.Windows.Forms.ComboBox cboCampos;
        private System.Windows.Forms.Label lblAviso;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.MaskedTextBox mskDt2;
        private System.Windows.Forms.MaskedTextBox mskDt1;
        private System.Windows.Forms.TextBox txtProcura;
        private System.Windows.Forms.Panel pnlList;
        private System.Windows.Forms.Label lblQtReg;
        private System.Windows.Forms.Button btnPesquisa;
        private System.Windows.Forms.Panel pnlPeriodo;
        private System.Windows.Forms.ListView lstItensSel;
        private System.Windows.Forms.Label lblInfoSrv;
    }
}
