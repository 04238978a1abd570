/*
 * Collects one batch for a sale item. The operator types a lot number, quantity, and manufacture
 * and expiry dates, and confirming appends a new LoteProduto to the list the caller passed in. The
 * form keeps the caller's list object itself, so the caller sees the added item once the form
 * closes, and Escape closes without adding anything. On confirm the checks run in order (lot
 * number, quantity, then dates) and stop at the first failure with a warning. The lot's Codigo
 * comes from a database lookup and falls back to 0.
 */
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Lote;
using PDVNFCe.Objetos;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PDVNFCe.Forms
{
    public class frmIdentificaLote : Form
    {
        /// <summary>
        /// Supplies the product code for the lot lookup and the description shown in txtNome.
        /// </summary>
        private PDV_VD_IT Produto;
        /// <summary>
        /// Same list instance the caller supplied; btnConfirmar_Click adds the new lot to it.
        /// </summary>
        private List<LoteProduto> LotesPossiveis;
        private GroupBox groupBox5;
        private Button bntConfigPinpad;
        private Button btnConfirmar;
        private Label lblDtValidade;
        private Label lblDtFabricacao;
        private Label label2;
        private Label lblNumLote;
        private MaskedTextBox mskDtValidade;
        private MaskedTextBox mskDtFabricacao;
        private MaskedTextBox mskQtdeLote;
        private MaskedTextBox mskNumLote;
        private Label lblNome;
        public TextBox txtNome;
        private IContainer components = null;

        public frmIdentificaLote(ref PDV_VD_IT produto, ref List<LoteProduto> lotesPossiveis)
        {
            InitializeComponent();
            Produto = produto;
            LotesPossiveis = lotesPossiveis;
        }

        private void frmIdentificaLote_Load(object sender, EventArgs e)
        {
            // Starts at zero so ValidaQtdeLote blocks confirming until a positive quantity is
            // typed.
            mskQtdeLote.Text = "0,000";
            txtNome.Text = Produto.ds_prod_vd.ToUpper();
        }
        /// <summary>
        /// Both texts must parse as dates, manufacture must be strictly earlier than expiry, and
        /// expiry may be today but not earlier; each failure warns and returns false.
        /// </summary>
        private bool ValidaDatas()
        {
            bool blnRetorno = false;
            if (!mskDtFabricacao.Text.IsDate())
            {
                clsFuncoes.Advertencia("Data de fabricação inválida.");
                return blnRetorno;
            }
            if (!mskDtValidade.Text.IsDate())
            {
                clsFuncoes.Advertencia("Data de validade inválida.");
                return blnRetorno;
            }
            DateTime Fabricacao = mskDtFabricacao.Text.ToDate();
            DateTime Validade = mskDtValidade.Text.ToDate();
            // Equal days also fail here, so a lot made and expiring on the same day is rejected.
            if (Fabricacao >= Validade)
            {
                clsFuncoes.Advertencia("A data de fabricação deve ser menor que a data de validade.");
                mskDtFabricacao.Focus();
                return blnRetorno;
            }
            if (Validade < clsFuncoes.GetData().ToDate())
            {
                clsFuncoes.Advertencia("A data de validade deve ser maior que a data de atual.");
                mskDtValidade.Focus();
                return blnRetorno;
            }
            blnRetorno = true;
            return blnRetorno;
        }

        private void frmIdentificaLote_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so these keys reach the form whichever field has focus.
            if (e.KeyCode == Keys.F2 || e.KeyCode == Keys.F5)
            {
                btnConfirmar_Click(null, null);
            }

            // Closing here leaves LotesPossiveis unchanged, so no lot is registered.
            if (e.KeyCode == Keys.Escape)
            {
                Dispose();
                this.Close();
            }
        }
        private bool ValidaNrLote()
        {
            if (string.IsNullOrEmpty(mskNumLote.Text.Trim()))
            {
                clsFuncoes.Advertencia("O número do lote deve ser informado.");
                return false;
            }

            return true;
        }
        private bool ValidaQtdeLote()
        {
            if (mskQtdeLote.Text.ToDouble() <= 0)
            {
                clsFuncoes.Advertencia("A quantidade do lote deve ser maior que zero.");
                return false;
            }

            return true;
        }

        private void FormataDecimal(ref MaskedTextBox campo)
        {
            if (!campo.Text.IsNumeric()) campo.Text = "0,000";
            campo.Text = campo.Text.ToDouble().Formatar("N3");
        }

        private void mskQtdeLote_Leave(object sender, EventArgs e)
        {
            FormataDecimal(ref mskQtdeLote);
        }

        private void btnConfirmar_Click(object sender, EventArgs e)
        {
            if (!ValidaNrLote()) return;
            if (!ValidaQtdeLote()) return;
            if (!ValidaDatas()) return;
            // The lookup and Numero both use the same Left(20) value, so the stored number matches
            // the one searched.
            LoteProduto Lote = new LoteProduto
            {
                Codigo = RetornaCdLoteProdutoLote(Produto.cd_prod, mskNumLote.Text.ToString().Left(20)),
                Quantidade = mskQtdeLote.Text.Formatar("N3").ToDouble(),
                Numero = mskNumLote.Text.ToString().Left(20),
                Validade = mskDtValidade.Text.ToDate(),
                Fabricacao = mskDtFabricacao.Text.ToDate()
            };

            // Only reached after all three checks pass, so the list never receives an unvalidated
            // lot.
            LotesPossiveis.Add(Lote);

            Dispose();
            this.Close();
        }

        private void mskNumLote_Leave(object sender, EventArgs e)
        {
            // Spaces are removed, then RemoverCharEspecial and uppercasing are applied, so later
            // checks and the saved Numero see the normalized text.
            mskNumLote.Text = clsFuncoes.RemoverCharEspecial(mskNumLote.Text.Replace(" ", string.Empty)).ToUpper();
        }

        private void frmIdentificaLote_Shown(object sender, EventArgs e)
        {
            // Puts the cursor in the first field the operator must fill.
            mskNumLote.Focus();
        }

        /// <summary>
        /// Returns the highest cd_lote registered for this product and lot number in the current
        /// company and branch. Returns 0 when getReg reports no result, or when an exception
        /// occurs, which is logged.
        /// </summary>
        private long RetornaCdLoteProdutoLote(long cd_prod, string nr_lote)
        {
            try
            {
                System.Text.StringBuilder _SQL = new System.Text.StringBuilder();
                System.Data.DataSet objdsConsulta = new System.Data.DataSet();
                using (objdsConsulta)
                {
                    _SQL.Clear();
                    _SQL.Append(" SELECT cd_lote ");
                    _SQL.Append(" FROM est_prod_cpl_lote");
                    _SQL.Append(" WHERE cd_emp = " + clsObjetos.intCdEmp.ToString());
                    _SQL.Append(" AND cd_filial = " + clsObjetos.intCdFilial.ToString());
                    _SQL.Append(" AND cd_prod = " + cd_prod.ToString());
                    // Single quotes in the lot number are doubled so the text stays inside the SQL
                    // string literal, and null becomes an empty string.
                    _SQL.Append(" AND nr_lote = '" + (nr_lote ?? string.Empty).Replace("'", "''") + "'");
                    _SQL.Append(" ORDER BY cd_lote DESC");

                    // Because of the descending order, row 0 holds the highest matching cd_lote.
                    if (clsObjetos.CN.getReg(ref objdsConsulta, _SQL, 1))
                        return objdsConsulta.Tables[0].Rows[0]["cd_lote"].ToLong();
                    else
                        return 0;
                }
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro na rotina RetornaCdLoteProdutoLote. " + ex.Message, false, false);
                return 0;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox5 = new GroupBox();
            this.mskDtValidade = new MaskedTextBox();
            this.mskDtFabricacao = new MaskedTextBox();
            this.mskQtdeLote = new MaskedTextBox();
            this.mskNumLote = new MaskedTextBox();
            this.lblDtValidade = new Label();
            this.lblDtFabricacao = new Label();
            this.label2 = new Label();
            this.lblNumLote = new Label();
            this.lblNome = new Label();
            this.txtNome = new TextBox();
            this.btnConfirmar = new Button();
            this.bntConfigPinpad = new Button();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.mskDtValidade);
            this.groupBox5.Controls.Add(this.mskDtFabricacao);
            this.groupBox5.Controls.Add(this.mskQtdeLote);
            this.groupBox5.Controls.Add(this.mskNumLote);
            this.groupBox5.Controls.Add(this.lblDtValidade);
            this.groupBox5.Controls.Add(this.lblDtFabricacao);
            this.groupBox5.Controls.Add(this.label2);
            this.groupBox5.Controls.Add(this.lblNumLote);
            this.groupBox5.Controls.Add(this.lblNome);
            this.groupBox5.Controls.Add(this.txtNome);
            this.groupBox5.Controls.Add(this.btnConfirmar);
            this.groupBox5.Controls.Add(this.bntConfigPinpad);
            this.groupBox5.Font = new Font("Dosis ExtraBold", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.groupBox5.ForeColor = Color.Navy;
            this.groupBox5.Location = new Point(12, 12);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new Size(310, 241);
            this.groupBox5.TabIndex = 4;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Pin Pad";
            // 
            // mskDtValidade
            // 
            this.mskDtValidade.BackColor = SystemColors.ControlLight;
            this.mskDtValidade.ForeColor = Color.FromArgb(255, 178, 0);
            this.mskDtValidade.Location = new Point(91, 158);
            this.mskDtValidade.Mask = "00/00/0000";
            this.mskDtValidade.Name = "mskDtValidade";
            this.mskDtValidade.Size = new Size(151, 28);
            this.mskDtValidade.TabIndex = 30;
            // 
            // mskDtFabricacao
            // 
            this.mskDtFabricacao.BackColor = SystemColors.ControlLight;
            this.mskDtFabricacao.ForeColor = Color.FromArgb(255, 178, 0);
            this.mskDtFabricacao.Location = new Point(91, 130);
            this.mskDtFabricacao.Mask = "00/00/0000";
            this.mskDtFabricacao.Name = "mskDtFabricacao";
            this.mskDtFabricacao.Size = new Size(151, 28);
            this.mskDtFabricacao.TabIndex = 29;
            this.mskDtFabricacao.ValidatingType = typeof(DateTime);
            // 
            // mskQtdeLote
            // 
            this.mskQtdeLote.BackColor = SystemColors.ControlLight;
            this.mskQtdeLote.ForeColor = Color.FromArgb(255, 178, 0);
            this.mskQtdeLote.Location = new Point(91, 102);
            this.mskQtdeLote.Name = "mskQtdeLote";
            this.mskQtdeLote.Size = new Size(151, 28);
            this.mskQtdeLote.TabIndex = 28;
            this.mskQtdeLote.Leave += new EventHandler(this.mskQtdeLote_Leave);
            // 
            // mskNumLote
            // 
            this.mskNumLote.BackColor = SystemColors.ControlLight;
            this.mskNumLote.ForeColor = Color.FromArgb(255, 178, 0);
            this.mskNumLote.Location = new Point(91, 70);
            this.mskNumLote.Name = "mskNumLote";
            this.mskNumLote.Size = new Size(151, 28);
            this.mskNumLote.TabIndex = 27;
            this.mskNumLote.Leave += new EventHandler(this.mskNumLote_Leave);
            // 
            // lblDtValidade
            // 
            this.lblDtValidade.AutoSize = true;
            this.lblDtValidade.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblDtValidade.ForeColor = Color.FromArgb(91, 46, 144);
            this.lblDtValidade.Location = new Point(16, 162);
            this.lblDtValidade.Name = "lblDtValidade";
            this.lblDtValidade.Size = new Size(55, 15);
            this.lblDtValidade.TabIndex = 24;
            this.lblDtValidade.Text = "Validade";
            // 
            // lblDtFabricacao
            // 
            this.lblDtFabricacao.AutoSize = true;
            this.lblDtFabricacao.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblDtFabricacao.ForeColor = Color.FromArgb(91, 46, 144);
            this.lblDtFabricacao.Location = new Point(16, 134);
            this.lblDtFabricacao.Name = "lblDtFabricacao";
            this.lblDtFabricacao.Size = new Size(70, 15);
            this.lblDtFabricacao.TabIndex = 22;
            this.lblDtFabricacao.Text = "Fabricação";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label2.ForeColor = Color.FromArgb(91, 46, 144);
            this.label2.Location = new Point(16, 106);
            this.label2.Name = "label2";
            this.label2.Size = new Size(72, 15);
            this.label2.TabIndex = 20;
            this.label2.Text = "Quantidade";
            // 
            // lblNumLote
            // 
            this.lblNumLote.AutoSize = true;
            this.lblNumLote.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblNumLote.ForeColor = Color.FromArgb(91, 46, 144);
            this.lblNumLote.Location = new Point(16, 74);
            this.lblNumLote.Name = "lblNumLote";
            this.lblNumLote.Size = new Size(47, 15);
            this.lblNumLote.TabIndex = 18;
            this.lblNumLote.Text = "Nº Lote";
            // 
            // lblNome
            // 
            this.lblNome.AutoSize = true;
            this.lblNome.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblNome.ForeColor = Color.FromArgb(91, 46, 144);
            this.lblNome.Location = new Point(16, 46);
            this.lblNome.Name = "lblNome";
            this.lblNome.Size = new Size(52, 15);
            this.lblNome.TabIndex = 16;
            this.lblNome.Text = "Produto";
            // 
            // txtNome
            // 
            this.txtNome.BackColor = SystemColors.Control;
            this.txtNome.Enabled = false;
            this.txtNome.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.txtNome.ForeColor = Color.FromArgb(255, 178, 0);
            this.txtNome.Location = new Point(91, 42);
            this.txtNome.Name = "txtNome";
            this.txtNome.ReadOnly = true;
            this.txtNome.Size = new Size(151, 21);
            this.txtNome.TabIndex = 15;
            // 
            // btnConfirmar
            // 
            this.btnConfirmar.BackColor = Color.FromArgb(91, 46, 144);
            this.btnConfirmar.Font = new Font("Dosis ExtraBold", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnConfirmar.ForeColor = Color.FromArgb(255, 178, 0);
            this.btnConfirmar.Location = new Point(189, 192);
            this.btnConfirmar.Name = "btnConfirmar";
            this.btnConfirmar.Size = new Size(112, 43);
            this.btnConfirmar.TabIndex = 12;
            this.btnConfirmar.Text = "&Confirma (F2)";
            this.btnConfirmar.UseVisualStyleBackColor = false;
            this.btnConfirmar.Click += new EventHandler(this.btnConfirmar_Click);
            // 
            // bntConfigPinpad
            // 
            this.bntConfigPinpad.ForeColor = Color.FromArgb(91, 46, 144);
            this.bntConfigPinpad.Location = new Point(7, 0);
            this.bntConfigPinpad.Name = "bntConfigPinpad";
            this.bntConfigPinpad.Size = new Size(88, 36);
            this.bntConfigPinpad.TabIndex = 13;
            this.bntConfigPinpad.Text = "Lote";
            // 
            // frmIdentificaLote
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ControlLight;
            this.ClientSize = new Size(335, 265);
            this.ControlBox = false;
            this.Controls.Add(this.groupBox5);
            this.ForeColor = SystemColors.Window;
            this.FormBorderStyle = FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmIdentificaLote";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Cadastrar Lote";
            this.Load += new EventHandler(this.frmIdentificaLote_Load);
            this.Shown += new EventHandler(this.frmIdentificaLote_Shown);
            this.KeyUp += new KeyEventHandler(this.frmIdentificaLote_KeyUp);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
