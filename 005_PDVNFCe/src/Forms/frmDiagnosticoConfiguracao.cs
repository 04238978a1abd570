/*
 * Checks whether the cash register is set up well enough to issue NFCe notes, and shows the result
 * as a list of checks the operator must clear before confirming. ValidaConfiguracaoCaixa runs when
 * the form loads and again on each Diagnóstico click. It collects one row per check from the
 * PersistenciaDB.Caixa queries into a DataTable, binds that table to the grid, paints failing rows
 * red and reports whether every row passed. That result decides whether Confirm is enabled.
 * Confirma sets the Confirmou flag that callers read after the form closes, and Escape or F12
 * clears it.
 */
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PDVNFCe.Forms
{
    public class frmDiagnosticoConfiguracao : frmModelo
    {
        private long _LngCdProd = 0;
        private long lngCdProdAnt;
        private Dictionary<string, bool> lstConfig;

        /// <summary>
        /// Stays false unless Confirma ran; a failed diagnostic or Escape/F12 sets it back to
        /// false.
        /// </summary>
        public bool Confirmou
        {
            get { return _bConfirmou; }
            set { _bConfirmou = value; }
        }

        public bool _bConfirmou = false;

        private IContainer components = null;
        private DataGridView grvDiagnosticoConfiguracao;
        private Button btnDiagnostico;

        public frmDiagnosticoConfiguracao()
        {
            InitializeComponent();
            Limpar();
        }

        /// <summary>
        /// Runs from the constructor, before Load, so Confirm starts disabled until a diagnostic
        /// passes.
        /// </summary>
        private void Limpar()
        {
            grvDiagnosticoConfiguracao.DataSource = null;
            grvDiagnosticoConfiguracao.Rows.Clear();
            grvDiagnosticoConfiguracao.Refresh();
            btnConfirma.Enabled = false;
            btnConfirma.Text = "&Confirma(F2)";
        }        

        /// <summary>
        /// Load starts the first diagnostic automatically; the operator can run it again with
        /// btnDiagnostico after fixing the setup.
        /// </summary>
        private void frmDiagnosticoConfiguracao_Load(object sender, System.EventArgs e)
        {            
            if (ValidaConfiguracaoCaixa() == false)
            {
                clsFuncoes.Critica("Foram encontrados problemas na configuração do caixa para a emissão de notas.");
                _bConfirmou = false;
                btnConfirma.Enabled = false;
            }
            else { btnConfirma.Enabled = true; }
        }

        /// <summary>
        /// Runs the same check as on load, but its message says that sales cannot start while any
        /// check fails.
        /// </summary>
        private void btnDiagnostico_Click(object sender, EventArgs e)
        {
            if (ValidaConfiguracaoCaixa() == false)
            {
                clsFuncoes.Critica("Existe pendencia de configuração.\n Não é possivel abertura de processo de venda.");
                _bConfirmou = false;
                btnConfirma.Enabled = false;
            }
            else { btnConfirma.Enabled = true; }
        }

        /// <summary>
        /// Builds a two-column table (text and pass flag) and returns true only when every row's
        /// flag is true. The columns are untyped, so the flags are stored as the strings "True" and
        /// "False" and read back with Convert.ToBoolean.
        /// </summary>
        private bool ValidaConfiguracaoCaixa()
        {
            PersistenciaDB.Caixa oCaixa = new PersistenciaDB.Caixa(clsObjetos.CN);
            DataSet dsTemp = new DataSet();
            DataTable dtb = new DataTable();
            dtb.Columns.Add("Diagnostico");
            dtb.Columns.Add("Status");

            List<string> lstStatus = new List<string>();

            // If the configuration query fails, this returns false at once without touching the
            // grid, so any earlier result stays on screen while the caller disables Confirm.
            if (oCaixa.DiagnosticoConfiguracaoCaixa(ref dsTemp) == false)
            {
                clsFuncoes.Informacao("Falha no diagnostico das Configurações do Caixa.\n" +
                    "          Cadastro do Caixa - Não encontrado");
                return false;
            }
            if (oCaixa.Certificadodigital(ref lstStatus) == false)
            {
                    bool Prod = false;
                    // Certificate failures block only when the executable path does not contain
                    // DEBUG. Inside such a path each message is recorded as passing and only a
                    // warning is shown. For example, C:\App\bin\Debug\PDV.exe upper-cases to a
                    // path containing DEBUG, so Prod is true.
                    if (Application.ExecutablePath.ToUpper().Contains("DEBUG"))
                    {
                        Prod = true;
                        clsFuncoes.Critica("Atenção - Certifidado pode estar inválido.");
                    }
                    foreach (string certif in lstStatus)
                    {
                        dtb.Rows.Add(" Certificado Digital - " + certif, Prod);
                    }                
            }
            else
            {
                dtb.Rows.Add("Certificado Digital - OK", true);
            }

            // Reached only after the query reported success; every check below reads this first
            // row of the first table.
            DataRow dr = dsTemp.Tables[0].Rows[0];

            if (ExtensionMethods.IsNumeric(dr["cd_cx"]) == false)
            {
                dtb.Rows.Add("Cadastro do Caixa - Não encontrado", false);
            }
            else { dtb.Rows.Add("Cadastro do Caixa - OK", true); }

            // DBNull converts to an empty string, so a null column fails the same way as a blank
            // one.
            if (dr["cd_nf_serie"].ToString() == "")
            {
                dtb.Rows.Add("Cadastro de Serie - Não encontrado", false);
            }
            else { dtb.Rows.Add("Cadastro de Serie - OK", true); }            

            if (dr["cd_nf"].ToString() == "")
            {
                dtb.Rows.Add("Numero da Nota NFCE - Não encontrado ou zerado.", false);
            }
            else { dtb.Rows.Add("Numero da Nota NFCE - OK", true); }            
            
            if (ExtensionMethods.IsNumeric(dr["cd_filial"]) == false)
            {
                dtb.Rows.Add("Cadastro da Filial - Não encontrado", false);
            }
            else { dtb.Rows.Add("Cadastro da Filial - OK", true); }

            if (ExtensionMethods.IsNumeric(dr["codigocidcadastrofilial"]) == false)
            {
                dtb.Rows.Add("Filial sem vinculo de codigo de cidade.", false);
            }
            else { dtb.Rows.Add("Vinculo de cidade no codigo da Filial - OK", true); }            

            if (ExtensionMethods.IsNumeric(dr["cd_cid"]) == false)
            {
                dtb.Rows.Add("Cadastro da Cidade não encontrado.", false);
            }
            else { dtb.Rows.Add("Cadastro da Cidade - OK", true); }

            if (dr["cd_municipio_ibge"].ToString() == "")
            {
                dtb.Rows.Add("Cidade sem vinculo com o codigo IBGE.", false);
            }
            else { dtb.Rows.Add("Cidade com o codigo IBGE - OK", true); }

            if (dr["url_consulta_nfce"].ToString() == "")
            {
                dtb.Rows.Add("Parametro por Filial da Url do QRCODE não definido.", false);
            }
            else { dtb.Rows.Add("Parametro por Filial da Url de Consulta do QRCODE - OK", true); }

            if (dr["ambiente_producao_nfce"].ToString() == "")
            {
                dtb.Rows.Add("Ambiente de Emissão de nota não definido.", false);
            }
            else
            {
                string ambiente = dr["ambiente_producao_nfce"].ToString();
                // The value "0" means homologation, and any other non-empty value, such as "1", is
                // shown as production. Both count as passing, because this check only reports
                // which environment is set.
                if (ambiente == "0")
                {
                    ambiente = "HOMOLOGACAO";
                    dtb.Rows.Add("Ambiente Emissão de NFCE: " + ambiente, true);
                }
                else
                {
                    ambiente = "PRODUCAO";
                    dtb.Rows.Add("Ambiente Emissão de NFCE: " + ambiente, true);
                }
            }
            

            if (oCaixa.VerificaNumeracaoNota(true) == false)
            {
                dtb.Rows.Add("Caixa bloqueado por tentativa de emissão de nota com duplicidade de numeração", false);                
            }
            else { dtb.Rows.Add("Numeração de notas ok", true); }

            // Adds a row only on failure; a passing responsible-technician check leaves no line in
            // the grid.
            if (oCaixa.VerificaResponsavelTecnico() == false)
            {
                dtb.Rows.Add("Os dados do responsável técnico não encontrados para transmissão de NFCe", false);
            }

            grvDiagnosticoConfiguracao.DataSource = dtb;
            // The flag column is hidden, but the grid still holds it, and the loops below read it
            // at index 1.
            grvDiagnosticoConfiguracao.Columns[1].Visible = false;

            DestacaCorConfiguracao();
            grvDiagnosticoConfiguracao.Refresh();

            // Stops at the first failing row; DestacaCorConfiguracao has already coloured every
            // row.
            for (int i = 0; i < grvDiagnosticoConfiguracao.Rows.Count; i++)
            {
                if (Convert.ToBoolean(grvDiagnosticoConfiguracao.Rows[i].Cells[1].Value) == false)
                {
                    return false;
                }
            }
            return true;
        }

        private void DestacaCorConfiguracao()
        {
            for (int i = 0; i < grvDiagnosticoConfiguracao.Rows.Count; i++)
            {
                if (Convert.ToBoolean(grvDiagnosticoConfiguracao.Rows[i].Cells[1].Value) == false)
                {
                    grvDiagnosticoConfiguracao.Rows[i].DefaultCellStyle.BackColor = Color.Red;
                }
            }
        }

        /// <summary>
        /// Sets the flag before Close so the caller sees true once the dialog returns.
        /// </summary>
        public override void Confirma()
        {
            _bConfirmou = true;
            this.Cursor = Cursors.Default;
            Close();
        }

        private void frmDiagnosticoConfiguracao_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // PerformClick does nothing while Confirm is disabled, so F2 cannot confirm a failed
            // diagnostic.
            if (e.KeyCode == System.Windows.Forms.Keys.F2) btnConfirma.PerformClick();
            // Escape and F12 only clear the flag here; they do not close the form.
            if (e.KeyCode == System.Windows.Forms.Keys.Escape ||
                e.KeyCode == System.Windows.Forms.Keys.F12)
            {
                _bConfirmou = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// AllowUserToAddRows is false, so Rows.Count counts only diagnostic rows. A new-row
        /// placeholder would have a null flag, which Convert.ToBoolean reads as false.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDiagnosticoConfiguracao));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.grvDiagnosticoConfiguracao = new System.Windows.Forms.DataGridView();
            this.btnDiagnostico = new System.Windows.Forms.Button();
            this.pnlPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).BeginInit();
            this.picPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grvDiagnosticoConfiguracao)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.btnDiagnostico);
            this.pnlPrincipal.Controls.Add(this.grvDiagnosticoConfiguracao);
            this.pnlPrincipal.Location = new System.Drawing.Point(7, 7);
            this.pnlPrincipal.Controls.SetChildIndex(this.picPrincipal, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnConfirma, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.grvDiagnosticoConfiguracao, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnDiagnostico, 0);
            // 
            // picPrincipal
            // 
            this.picPrincipal.BackColor = System.Drawing.Color.Transparent;
            this.picPrincipal.Image = ((System.Drawing.Image)(resources.GetObject("picPrincipal.Image")));
            // 
            // btnConfirma
            // 
            this.btnConfirma.Location = new System.Drawing.Point(662, 563);
            // 
            // grvDiagnosticoConfiguracao
            // 
            this.grvDiagnosticoConfiguracao.AllowUserToAddRows = false;
            this.grvDiagnosticoConfiguracao.AllowUserToDeleteRows = false;
            this.grvDiagnosticoConfiguracao.AllowUserToResizeColumns = false;
            this.grvDiagnosticoConfiguracao.AllowUserToResizeRows = false;
            this.grvDiagnosticoConfiguracao.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grvDiagnosticoConfiguracao.BackgroundColor = System.Drawing.Color.White;
            this.grvDiagnosticoConfiguracao.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.grvDiagnosticoConfiguracao.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Navy;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grvDiagnosticoConfiguracao.DefaultCellStyle = dataGridViewCellStyle2;
            this.grvDiagnosticoConfiguracao.GridColor = System.Drawing.Color.Gray;
            this.grvDiagnosticoConfiguracao.Location = new System.Drawing.Point(63, 219);
            this.grvDiagnosticoConfiguracao.MultiSelect = false;
            this.grvDiagnosticoConfiguracao.Name = "grvDiagnosticoConfiguracao";
            this.grvDiagnosticoConfiguracao.ReadOnly = true;
            this.grvDiagnosticoConfiguracao.RowHeadersVisible = false;
            this.grvDiagnosticoConfiguracao.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grvDiagnosticoConfiguracao.Size = new System.Drawing.Size(693, 306);
            this.grvDiagnosticoConfiguracao.TabIndex = 49;
            // 
            // btnDiagnostico
            // 
            this.btnDiagnostico.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDiagnostico.ForeColor = System.Drawing.Color.Navy;
            this.btnDiagnostico.Location = new System.Drawing.Point(641, 146);
            this.btnDiagnostico.Name = "btnDiagnostico";
            this.btnDiagnostico.Size = new System.Drawing.Size(117, 40);
            this.btnDiagnostico.TabIndex = 47;
            this.btnDiagnostico.Text = "&Diagnóstico";
            this.btnDiagnostico.UseVisualStyleBackColor = true;
            this.btnDiagnostico.Click += new System.EventHandler(this.btnDiagnostico_Click);
            // 
            // frmDiagnosticoConfiguracao
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ButtonConfirma = true;
            this.ClientSize = new System.Drawing.Size(831, 631);
            this.Name = "frmDiagnosticoConfiguracao";
            this.Load += new System.EventHandler(this.frmDiagnosticoConfiguracao_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmDiagnosticoConfiguracao_KeyDown);
            this.pnlPrincipal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).EndInit();
            this.picPrincipal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grvDiagnosticoConfiguracao)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
