/*
 * Shows a popup listing the programs under which a product can be sold, each with its own
 * instructions. The constructor stores the product code, the description and a caller-supplied
 * DataSet, and the Load event then fills the screen. The grid is bound to that DataSet's first
 * table, and the instructions of the selected row go into a read-only text box. A database query
 * reads the program name linked to the product and the current company.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using PDVNFCe.Objetos;

namespace PDVNFCe.Forms {
    public class frmPopupPBM : frmModelo {
        private Label label1;
        private DataGridView dgvPbms;
        private Label lbDsProd;
        private Label label2;
        private RichTextBox rtInstrucoes;
        private Label label4;
        protected Button BtnFecha;
        private DataGridViewTextBoxColumn ds_conv;
        private DataGridViewTextBoxColumn instrucoes;
        private Label lblPrograma;
        private Label label3;

        private long cd_prod { get; set; }
        private string ds_prod { get; set; }
        private DataSet dsPbms = new DataSet();
        private IContainer components = null;

        public frmPopupPBM() {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to this() so the controls exist before the fields are set; the data is only read
        /// later, when the form loads.
        /// </summary>
        public frmPopupPBM(long cd_prod, string ds_prod, DataSet dsPbms) : this() {
            this.cd_prod = cd_prod;
            this.ds_prod = ds_prod;
            this.dsPbms = dsPbms;
        }

        private void CarregaDados() {
            // With auto-generation off, only the two designer columns appear, bound by
            // DataPropertyName, so the table must supply "ds_conv" and "instrucoes".
            dgvPbms.AutoGenerateColumns = false;
            dgvPbms.DataSource = dsPbms.Tables[0];
            lbDsProd.Text = ds_prod;

            if (dgvPbms.SelectedRows.Count > 0)
                rtInstrucoes.Text = dgvPbms.SelectedRows[0].Cells["instrucoes"].Value.ToString();

            System.Text.StringBuilder create = new System.Text.StringBuilder();
            DataSet dsPrograma = new DataSet();
            // Both values are inserted straight into the SQL text; cd_prod is a long and intCdEmp
            // is formatted as given.
            create.Append(string.Format(@"SELECT epp.ds_projeto 
                                FROM est_pbm_projeto epp 
                                JOIN est_pbm_projeto_est_prod eppep ON epp.cd_emp = eppep.cd_emp AND epp.cd_projeto = eppep.cd_projeto
                                WHERE eppep.cd_prod = {0}
                                AND eppep.cd_emp = {1}
            ", cd_prod, clsObjetos.intCdEmp));

           // If getReg reports failure, lblPrograma keeps its designer text.
           if (!clsObjetos.CN.getReg(ref dsPrograma, create, 1))
                return;

            // Only the first returned row is used, so when several projects match the product, one
            // name is shown.
            DataRow drPrograma = dsPrograma.Tables[0].Rows[0];
            if(drPrograma != null) {
                    var ds_programa = drPrograma["ds_projeto"];
                    lblPrograma.Text = ds_programa.ToString();
            }
        }

        private void frmPopupPBM_Load(object sender, EventArgs e) {
            CarregaDados();
            Refresh();
        }

        private void BtnFecha_Click(object sender, EventArgs e) {
            Dispose();
            Close();
        }

        /// <summary>
        /// MultiSelect is off, so there is at most one selected row whose hidden instructions fill
        /// the text box.
        /// </summary>
        private void dgvPbms_SelectionChanged(object sender, EventArgs e) {
            if (dgvPbms.SelectedRows.Count > 0)
                rtInstrucoes.Text = dgvPbms.SelectedRows[0].Cells["instrucoes"].Value.ToString();
        }

        private void dgvPbms_Click(object sender, EventArgs e)
        {

        }

        private void dgvPbms_CellEnter(object sender, DataGridViewCellEventArgs e)
        {

        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The "instrucoes" column is bound but not visible; it only carries the text for
        /// rtInstrucoes.
        /// </summary>
        private void InitializeComponent() {
            DataGridViewCellStyle estiloAlternado = new DataGridViewCellStyle();
            DataGridViewCellStyle estiloCabecalho = new DataGridViewCellStyle();
            DataGridViewCellStyle estiloPadrao = new DataGridViewCellStyle();
            DataGridViewCellStyle estiloCabecalhoLinha = new DataGridViewCellStyle();
            DataGridViewCellStyle estiloLinhas = new DataGridViewCellStyle();
            this.label1 = new Label();
            this.dgvPbms = new DataGridView();
            this.ds_conv = new DataGridViewTextBoxColumn();
            this.instrucoes = new DataGridViewTextBoxColumn();
            this.label2 = new Label();
            this.lbDsProd = new Label();
            this.label4 = new Label();
            this.rtInstrucoes = new RichTextBox();
            this.BtnFecha = new Button();
            this.label3 = new Label();
            this.lblPrograma = new Label();
            this.pnlPrincipal.SuspendLayout();
            ((ISupportInitialize)(this.picPrincipal)).BeginInit();
            this.picPrincipal.SuspendLayout();
            ((ISupportInitialize)(this.pictureBoxModelo)).BeginInit();
            ((ISupportInitialize)(this.dgvPbms)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.lblPrograma);
            this.pnlPrincipal.Controls.Add(this.label3);
            this.pnlPrincipal.Controls.Add(this.BtnFecha);
            this.pnlPrincipal.Controls.Add(this.rtInstrucoes);
            this.pnlPrincipal.Controls.Add(this.label4);
            this.pnlPrincipal.Controls.Add(this.lbDsProd);
            this.pnlPrincipal.Controls.Add(this.label2);
            this.pnlPrincipal.Controls.Add(this.dgvPbms);
            this.pnlPrincipal.Controls.Add(this.label1);
            this.pnlPrincipal.Location = new Point(-96, -51);
            this.pnlPrincipal.Margin = new Padding(5, 5, 5, 5);
            this.pnlPrincipal.Controls.SetChildIndex(this.picPrincipal, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnConfirma, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnFechar, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.label1, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.dgvPbms, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.label2, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lbDsProd, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.label4, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.rtInstrucoes, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.BtnFecha, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.label3, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblPrograma, 0);
            // 
            // picPrincipal
            // 
            this.picPrincipal.BackColor = Color.Transparent;
            this.picPrincipal.Controls.Add(this.lbl_MenuFiscal);
            this.picPrincipal.Controls.Add(this.lblVersao);
            this.picPrincipal.Margin = new Padding(4, 4, 4, 4);
            // 
            // btnConfirma
            // 
            this.btnConfirma.Margin = new Padding(4, 4, 4, 4);
            // 
            // lblVersao
            // 
            this.lblVersao.Location = new Point(558, 13);
            this.lblVersao.Margin = new Padding(4, 0, 4, 0);
            this.lblVersao.Text = "Vr: - IP:192.168.100.110";
            // 
            // lbl_MenuFiscal
            // 
            this.lbl_MenuFiscal.Location = new Point(2, 2);
            this.lbl_MenuFiscal.Size = new Size(161, 15);
            this.lbl_MenuFiscal.Text = "Menu Fiscal [Shift + M] - PAF []";
            // 
            // label1
            // 
            this.label1.Font = new Font("Microsoft Sans Serif", 21.75F, FontStyle.Bold);
            this.label1.ForeColor = Color.FromArgb(91, 46, 144);
            this.label1.Location = new Point(11, 44);
            this.label1.Name = "label1";
            this.label1.Size = new Size(796, 37);
            this.label1.TabIndex = 7;
            this.label1.Text = "Este produto pode ser vendido nestas PBMs";
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // dgvPbms
            // 
            this.dgvPbms.AllowUserToAddRows = false;
            this.dgvPbms.AllowUserToDeleteRows = false;
            this.dgvPbms.AllowUserToOrderColumns = true;
            this.dgvPbms.AllowUserToResizeColumns = false;
            this.dgvPbms.AllowUserToResizeRows = false;
            estiloAlternado.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dgvPbms.AlternatingRowsDefaultCellStyle = estiloAlternado;
            this.dgvPbms.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvPbms.BackgroundColor = SystemColors.Window;
            this.dgvPbms.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            this.dgvPbms.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            estiloCabecalho.Alignment = DataGridViewContentAlignment.MiddleCenter;
            estiloCabecalho.BackColor = Color.FromArgb(91, 46, 144);
            estiloCabecalho.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            estiloCabecalho.ForeColor = SystemColors.Window;
            estiloCabecalho.SelectionBackColor = SystemColors.Highlight;
            estiloCabecalho.SelectionForeColor = SystemColors.HighlightText;
            estiloCabecalho.WrapMode = DataGridViewTriState.True;
            this.dgvPbms.ColumnHeadersDefaultCellStyle = estiloCabecalho;
            this.dgvPbms.ColumnHeadersHeight = 29;
            this.dgvPbms.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvPbms.Columns.AddRange(new DataGridViewColumn[] {
                this.ds_conv,
                this.instrucoes});
            estiloPadrao.Alignment = DataGridViewContentAlignment.MiddleCenter;
            estiloPadrao.BackColor = SystemColors.Window;
            estiloPadrao.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            estiloPadrao.ForeColor = Color.FromArgb(91, 46, 144);
            estiloPadrao.NullValue = null;
            estiloPadrao.SelectionBackColor = SystemColors.Highlight;
            estiloPadrao.SelectionForeColor = SystemColors.HighlightText;
            estiloPadrao.WrapMode = DataGridViewTriState.False;
            this.dgvPbms.DefaultCellStyle = estiloPadrao;
            this.dgvPbms.EnableHeadersVisualStyles = false;
            this.dgvPbms.GridColor = Color.Gray;
            this.dgvPbms.Location = new Point(22, 146);
            this.dgvPbms.Margin = new Padding(30, 30, 30, 30);
            this.dgvPbms.MultiSelect = false;
            this.dgvPbms.Name = "dgvPbms";
            this.dgvPbms.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            estiloCabecalhoLinha.Alignment = DataGridViewContentAlignment.MiddleCenter;
            estiloCabecalhoLinha.BackColor = SystemColors.Control;
            estiloCabecalhoLinha.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            estiloCabecalhoLinha.ForeColor = SystemColors.WindowText;
            estiloCabecalhoLinha.SelectionBackColor = SystemColors.Highlight;
            estiloCabecalhoLinha.SelectionForeColor = SystemColors.HighlightText;
            estiloCabecalhoLinha.WrapMode = DataGridViewTriState.True;
            this.dgvPbms.RowHeadersDefaultCellStyle = estiloCabecalhoLinha;
            this.dgvPbms.RowHeadersVisible = false;
            this.dgvPbms.RowHeadersWidth = 51;
            this.dgvPbms.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            estiloLinhas.Alignment = DataGridViewContentAlignment.TopCenter;
            this.dgvPbms.RowsDefaultCellStyle = estiloLinhas;
            this.dgvPbms.RowTemplate.Height = 18;
            this.dgvPbms.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvPbms.ShowCellToolTips = false;
            this.dgvPbms.ShowEditingIcon = false;
            this.dgvPbms.Size = new Size(250, 390);
            this.dgvPbms.TabIndex = 8;
            this.dgvPbms.CellEnter += new DataGridViewCellEventHandler(this.dgvPbms_CellEnter);
            this.dgvPbms.SelectionChanged += new EventHandler(this.dgvPbms_SelectionChanged);
            this.dgvPbms.Click += new EventHandler(this.dgvPbms_Click);
            // 
            // ds_conv
            // 
            this.ds_conv.DataPropertyName = "ds_conv";
            this.ds_conv.HeaderText = "Desc. PBM";
            this.ds_conv.MinimumWidth = 6;
            this.ds_conv.Name = "ds_conv";
            this.ds_conv.ReadOnly = true;
            this.ds_conv.Width = 247;
            // 
            // instrucoes
            // 
            this.instrucoes.DataPropertyName = "instrucoes";
            this.instrucoes.HeaderText = "instrucoes";
            this.instrucoes.MinimumWidth = 6;
            this.instrucoes.Name = "instrucoes";
            this.instrucoes.Visible = false;
            this.instrucoes.Width = 125;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label2.ForeColor = Color.FromArgb(91, 46, 144);
            this.label2.Location = new Point(20, 93);
            this.label2.Name = "label2";
            this.label2.Size = new Size(82, 20);
            this.label2.TabIndex = 71;
            this.label2.Text = "Produto: ";
            // 
            // lbDsProd
            // 
            this.lbDsProd.AutoSize = true;
            this.lbDsProd.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lbDsProd.ForeColor = Color.Red;
            this.lbDsProd.Location = new Point(108, 90);
            this.lbDsProd.Name = "lbDsProd";
            this.lbDsProd.Size = new Size(110, 24);
            this.lbDsProd.TabIndex = 72;
            this.lbDsProd.Text = "PRODUTO";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label4.ForeColor = Color.FromArgb(91, 46, 144);
            this.label4.Location = new Point(287, 146);
            this.label4.Name = "label4";
            this.label4.Size = new Size(195, 20);
            this.label4.TabIndex = 73;
            this.label4.Text = "Instruções do convênio";
            // 
            // rtInstrucoes
            // 
            this.rtInstrucoes.BackColor = SystemColors.Window;
            this.rtInstrucoes.BorderStyle = BorderStyle.None;
            this.rtInstrucoes.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.rtInstrucoes.ForeColor = Color.Red;
            this.rtInstrucoes.Location = new Point(292, 175);
            this.rtInstrucoes.Margin = new Padding(9, 9, 9, 9);
            this.rtInstrucoes.Name = "rtInstrucoes";
            this.rtInstrucoes.ReadOnly = true;
            this.rtInstrucoes.Size = new Size(500, 360);
            this.rtInstrucoes.TabIndex = 74;
            this.rtInstrucoes.Text = "";
            // 
            // BtnFecha
            // 
            this.BtnFecha.BackColor = Color.FromArgb(91, 46, 144);
            this.BtnFecha.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.BtnFecha.ForeColor = Color.FromArgb(255, 178, 0);
            this.BtnFecha.Location = new Point(352, 551);
            this.BtnFecha.Name = "BtnFecha";
            this.BtnFecha.Size = new Size(117, 45);
            this.BtnFecha.TabIndex = 1;
            this.BtnFecha.Text = "Fechar";
            this.BtnFecha.UseVisualStyleBackColor = false;
            this.BtnFecha.Click += new EventHandler(this.BtnFecha_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label3.ForeColor = Color.FromArgb(91, 46, 144);
            this.label3.Location = new Point(20, 117);
            this.label3.Name = "label3";
            this.label3.Size = new Size(91, 20);
            this.label3.TabIndex = 87;
            this.label3.Text = "Programa:\r\n";
            // 
            // lblPrograma
            // 
            this.lblPrograma.AutoSize = true;
            this.lblPrograma.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblPrograma.ForeColor = Color.FromArgb(91, 46, 144);
            this.lblPrograma.Location = new Point(108, 117);
            this.lblPrograma.Name = "lblPrograma";
            this.lblPrograma.Size = new Size(161, 20);
            this.lblPrograma.TabIndex = 88;
            this.lblPrograma.Text = "Nome do programa\r\n";
            // 
            // frmPopupPBM
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.InactiveCaption;
            this.ClientSize = new Size(831, 631);
            this.ForeColor = Color.FromArgb(91, 46, 144);
            this.Location = new Point(0, 0);
            this.Margin = new Padding(4, 4, 4, 4);
            this.Name = "frmPopupPBM";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "frmPopupPBM";
            this.Load += new EventHandler(this.frmPopupPBM_Load);
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            ((ISupportInitialize)(this.picPrincipal)).EndInit();
            this.picPrincipal.ResumeLayout(false);
            this.picPrincipal.PerformLayout();
            ((ISupportInitialize)(this.pictureBoxModelo)).EndInit();
            ((ISupportInitialize)(this.dgvPbms)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
