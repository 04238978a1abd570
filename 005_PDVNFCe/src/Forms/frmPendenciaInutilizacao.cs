/*
 * Lists the cancelled sales of the current company, branch and register whose NFC-e void
 * (inutilização) is still pending, and lets the operator act on them from the keyboard.
 * CarregaInutilizacaoPendente queries the database, binds the grid, and disposes the form once
 * nothing is pending. F2 resubmits the selected sale through PersistenciaDB.Venda and then reloads
 * to check whether it is still pending. F3 clears the pending flag directly in est_nfce_canc. F6
 * reloads the list. intIndex holds the row last entered in the grid and feeds the F2 and F3
 * actions.
 */
using PDVNFCe.Basicos;
using PDVNFCe.ECNFs;
using PDVNFCe.Forms;
using PDVNFCe.Objetos;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace PDVNFCe.Forms
{
    public class frmPendenciaInutilizacao : frmModelo
    {
        public bool _bConfirmou = false;

        /// <summary>
        /// Row index of the last grid cell entered; starts at 0 and is only updated for data rows.
        /// </summary>
        private int intIndex;

        #region Atributos
        private Label lblAtalho1;
        private Label lblAtalho2;
        private DataGridView grvNFCe;
        private DataGridViewTextBoxColumn Venda;
        private DataGridViewTextBoxColumn Caixa;
        private DataGridViewTextBoxColumn Serie;
        private DataGridViewTextBoxColumn Nota;
        private DataGridViewTextBoxColumn Data;
        private DataGridViewTextBoxColumn Rejeicao;
        private DataGridViewTextBoxColumn Pendente;
        private IContainer components = null;
        #endregion Atributos

        public frmPendenciaInutilizacao()
        {
            this.InitializeComponent();
            // Limpar runs the first load, so a form built with no pending rows is disposed before
            // the caller shows it.
            this.Limpar();
        }

        #region Metodos

        public void Limpar()
        {
            this.grvNFCe.ClearSelection();
            this.SetaFocoTela();
            this.CarregaInutilizacaoPendente();
        }

        private void CarregaInutilizacaoPendente(Int64 lngNrNF = 0)
        {
            StringBuilder strSQLAux = new StringBuilder();
            DataSet dtsAux = new DataSet();

            this.grvNFCe.DataSource = null;
            this.grvNFCe.Rows.Clear();
            this.grvNFCe.Refresh();
            this.grvNFCe.AutoGenerateColumns = false;

            // The CASE turns sts_pend 2 into 'SIM', and the WHERE below keeps only sts_pend = 2,
            // so every row loaded shows 'SIM' in the Pendente column.
            strSQLAux.Append(" SELECT a.cd_vd, a.cd_cx, a.cd_nf_serie, a.nr_ecf, a.dt_vd,b.ds_motivo,case when b.sts_pend = 2 then 'SIM' else 'NAO' end as sts_pend ");
            strSQLAux.Append(" FROM pdv_vd a inner join est_nfce_canc b on a.cd_emp = b.cd_emp and a.cd_filial = b.cd_filial and a.cd_vd = b.cd_vd ");
            strSQLAux.Append(" WHERE a.cd_emp = " + clsObjetos.intCdEmp.ToString());
            strSQLAux.Append("     AND a.cd_filial = " + clsObjetos.intCdFilial.ToString());
            strSQLAux.Append("     AND a.cd_cx = " + clsObjetos.intNrCaixa.ToString());
            // GetHashCode on an int-backed enum returns its numeric value, so the status is
            // compared as a number.
            strSQLAux.Append("     AND a.st_vd = " + enumStVd.stCancelada.GetHashCode().ToString());
            strSQLAux.Append("     AND b.sts_pend = 2");
            strSQLAux.Append(" ORDER BY a.dt_vd, a.nr_ecf");

            // When the query fails, the grid has already been emptied above and stays empty, but
            // the form is not disposed.
            if (!clsObjetos.CN.getReg(ref dtsAux, strSQLAux, 1))
                return;

            this.grvNFCe.DataSource = dtsAux.Tables[0];
            this.grvNFCe.ClearSelection();
            this.grvNFCe.Refresh();

            // With no pending row left the form disposes itself; callers that reload through here
            // may find the form gone afterwards.
            if (this.grvNFCe.RowCount == 0)
            {
                this.Dispose();
            }
        }
        #endregion Metodo

        #region Eventos

        private void grvNFCe_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

            this.intIndex = e.RowIndex;
        }

        /// <summary>
        /// On the grid, F3 returns without acting; removing a pending entry is only reached through
        /// the form's own KeyDown handler.
        /// </summary>
        private void grvNFCe_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2)
            {
                this.EfetuarInutilizacao(this.intIndex);
            }
            else if (e.KeyCode == Keys.F3)
            {
                return;
            }
            else if (e.KeyCode == Keys.F6)
                this.CarregaInutilizacaoPendente();
        }

        private void EfetuarInutilizacao(int intLin)
        {
            try
            {
                Int64 lngCdUsu = 0;
                String strDsCancelamento = String.Empty;
                ClassesBD.PDV_VD clsVdCanc = new ClassesBD.PDV_VD();
                PersistenciaDB.Venda objVendaD = new PersistenciaDB.Venda(clsObjetos.CN);

                clsVdCanc.cd_emp = clsObjetos.intCdEmp;
                clsVdCanc.cd_filial = clsObjetos.intCdFilial;
                // Column 0 is the hidden Venda column (cd_vd); the value is read from the grid's
                // CurrentRow.
                clsVdCanc.cd_vd = this.grvNFCe.CurrentRow.Cells[0].Value.ToLong();

                // Loads the rest of the sale by the key set above. A failure throws and ends in
                // the catch block's error message.
                if (!clsObjetos.CN.getReg<ClassesBD.PDV_VD>(ref clsVdCanc, 1))
                {
                    throw new Exception("Não foi possível encontrar os dados da venda para o cancelamento.");
                }

                // nr_ecf and cd_nf both take the Nota column (index 3); the series comes from
                // column 2.
                clsVdCanc.nr_ecf = this.grvNFCe.CurrentRow.Cells[3].Value.ToLong();
                clsVdCanc.cd_nf = this.grvNFCe.CurrentRow.Cells[3].Value.ToLong();
                clsVdCanc.cd_nf_serie = this.grvNFCe.CurrentRow.Cells[2].Value.ToString();
                clsVdCanc.st_vd = enumStVd.stCancelada;
                clsVdCanc.cd_usu_cancel = PersistenciaDB.MovimentoCaixa.lngCdUsu;

                objVendaD.DadosVenda = clsVdCanc;

                if (!objVendaD.CancelaInutilizacaoPendente())
                {
                    throw new Exception("Não foi possível cancelar a venda."); 
                }

                // The reload shows the result: if the sale still has sts_pend = 2 it reappears,
                // and the loop below finds it.
                this.CarregaInutilizacaoPendente();

                foreach (DataGridViewRow dgvLinha in this.grvNFCe.Rows)
                {
                    if (clsVdCanc.cd_vd == dgvLinha.Cells[0].Value.ToLong())
                    {
                        // Cell 4 is Pendente and cell 6 is Motivo Rejeicao, following the column
                        // order set in InitializeComponent. A reloaded row always reads 'SIM', so
                        // a match means the resubmission left the sale pending, and its rejection
                        // reason is shown instead of the receipt prompt.
                        if (dgvLinha.Cells[4].Value.ToString().ToUpper() == "SIM")
                        {
                            clsFuncoes.Informacao("Inutilização não realizada erro:   \n" + dgvLinha.Cells[6].Value.ToString());
                            this.Cursor = Cursors.Default;
                            return;
                        }
                    }
                }

                if (clsFuncoes.Pergunta("Deseja realizar a impressão do comprovante de cancelamento?", false) == DialogResult.Yes)
                {
                    objVendaD.EmitiComprovanteCancelamentoVenda(clsVdCanc.nr_ecf,clsVdCanc.cd_nf_serie,clsVdCanc.cd_usu_cancel,clsVdCanc.cd_vd);
                }

                this.Cursor = Cursors.Default;
                this.CarregaInutilizacaoPendente();
            }
            catch (Exception ex)
            {
                // Any exception from lookup, cancellation or printing ends here; MostraMsg("")
                // only pumps messages and pauses, because an empty message is not logged.
                clsFuncoes.Critica("Ocorreu um erro ao reimprimir a nota. \n" + ex.Message);
                this.MostraMsg("");
                this.Cursor = Cursors.Default;

                return;
            }
        }
        private bool CancelaPendencia(int intLin)
        {
            try
            {
                if (this.grvNFCe.RowCount == 0)
                {
                    return false;
                }

                ClassesBD.EST_NFCE_CANC clsCanc = new ClassesBD.EST_NFCE_CANC();
                PersistenciaDB.Venda objVendaD = new PersistenciaDB.Venda(clsObjetos.CN);

                clsCanc.cd_emp = clsObjetos.intCdEmp;
                clsCanc.cd_filial = clsObjetos.intCdFilial;
                // This reads the row at intLin by the column name "Venda", not through CurrentRow.
                clsCanc.cd_vd = this.grvNFCe["Venda", intLin].Value.ToLong();

                if (!clsObjetos.CN.getReg<ClassesBD.EST_NFCE_CANC>(ref clsCanc))
                {
                    return false;
                }

                PersistenciaDB.daPersistClass daPersist = new PersistenciaDB.daPersistClass(clsObjetos.CN);
                // Setting sts_pend to 0 drops the sale from the next load, because the query keeps
                // only status 2.
                clsCanc.sts_pend = 0;
                if (!daPersist.Update<ClassesBD.EST_NFCE_CANC>(clsCanc,true))
                {
                    return false;
                }

                this.Cursor = Cursors.Default;
                this.CarregaInutilizacaoPendente();

                // Disposing here happens only if the form was not already disposed by the reload
                // above.
                if (this.grvNFCe.RowCount == 0)
                {
                    this.Dispose();
                }

                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Ocorreu um erro ao cancelar a pendência de inutilização. \n" + ex.Message);
                this.MostraMsg("");
                this.Cursor = Cursors.Default;

                return false; 
            }
        }
        private bool Valida()
        {
            // Stops before the row check when the printer check fails.
            if (!clsImpSoftwareBasico.VerificaImpressoraAtiva()) return false;

            // A row counts as selected only when its Nota cell holds a numeric value.
            if (this.intIndex < 0 || !this.grvNFCe["Nota", this.intIndex].Value.IsNumeric())
            {
                clsFuncoes.Advertencia("Nenhuma nota foi selecionada.");
                this.grvNFCe.Focus();
                return false;
            }

            return true;
        }
        private void MostraMsg(string strMsg)
        {
            // DoEvents processes queued UI messages before the pause; the text is logged only when
            // it is not empty.
            Application.DoEvents();
            clsFuncoes.Pausa(0.5, true);

            if (strMsg.Length > 0)
                clsFuncoes.LogSistema(strMsg, false, false);
        }

        private void SetaFocoTela()
        {
            try
            {
                // Re-enables the form before taking focus; if that throws, focus is tried once
                // more without enabling.
                this.Enabled = true;
                this.Focus();
            }
            catch (Exception)
            {
                this.Focus();
            }
        }
        /// <summary>
        /// These keys match the shortcut labels: F2 resubmits, F3 clears the pending flag, and F6
        /// reloads.
        /// </summary>
        private void frmPendenciaInutilizacao_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2)
            {
                this.EfetuarInutilizacao(this.intIndex);
            }
            else if (e.KeyCode == Keys.F3)
            {
                this.CancelaPendencia(this.intIndex);
            }
            else if (e.KeyCode == Keys.F6)
                this.CarregaInutilizacaoPendente();
        }
        #endregion
        #region Designer
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The AddRange order fixes the column indexes the code relies on: 0 Venda, 2 Serie, 3
        /// Nota, 4 Pendente, 6 Rejeicao. Reordering the columns changes what EfetuarInutilizacao
        /// reads.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPendenciaInutilizacao));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            this.lblAtalho1 = new System.Windows.Forms.Label();
            this.lblAtalho2 = new System.Windows.Forms.Label();
            this.grvNFCe = new System.Windows.Forms.DataGridView();
            this.Venda = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Caixa = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Serie = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Nota = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Pendente = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Data = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Rejeicao = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvNFCe)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.grvNFCe);
            this.pnlPrincipal.Controls.Add(this.lblAtalho2);
            this.pnlPrincipal.Controls.Add(this.lblAtalho1);
            this.pnlPrincipal.Location = new System.Drawing.Point(7, 7);
            this.pnlPrincipal.Controls.SetChildIndex(this.picPrincipal, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnConfirma, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblAtalho1, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblAtalho2, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.grvNFCe, 0);
            // 
            // picPrincipal
            // 
            this.picPrincipal.BackColor = System.Drawing.Color.Transparent;
            this.picPrincipal.Image = ((System.Drawing.Image)(resources.GetObject("picPrincipal.Image")));
            this.picPrincipal.InitialImage = null;
            // 
            // lblAtalho1
            // 
            this.lblAtalho1.AutoSize = true;
            this.lblAtalho1.BackColor = System.Drawing.Color.Transparent;
            this.lblAtalho1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAtalho1.ForeColor = System.Drawing.Color.Navy;
            this.lblAtalho1.Location = new System.Drawing.Point(40, 570);
            this.lblAtalho1.Name = "lblAtalho1";
            this.lblAtalho1.Size = new System.Drawing.Size(170, 16);
            this.lblAtalho1.TabIndex = 40;
            this.lblAtalho1.Text = "F2 - Reenviar Inutilizacao";
            // 
            // lblAtalho2
            // 
            this.lblAtalho2.AutoSize = true;
            this.lblAtalho2.BackColor = System.Drawing.Color.Transparent;
            this.lblAtalho2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAtalho2.ForeColor = System.Drawing.Color.Navy;
            this.lblAtalho2.Location = new System.Drawing.Point(38, 588);
            this.lblAtalho2.Name = "lblAtalho2";
            this.lblAtalho2.Size = new System.Drawing.Size(242, 16);
            this.lblAtalho2.TabIndex = 41;
            this.lblAtalho2.Text = "F3 - Remover Pendencia Inutilizacao";
            // 
            // grvNFCe
            // 
            this.grvNFCe.AllowUserToAddRows = false;
            this.grvNFCe.AllowUserToDeleteRows = false;
            this.grvNFCe.AllowUserToResizeColumns = false;
            this.grvNFCe.AllowUserToResizeRows = false;
            this.grvNFCe.BackgroundColor = System.Drawing.Color.White;
            this.grvNFCe.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.grvNFCe.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.grvNFCe.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Venda,
            this.Caixa,
            this.Serie,
            this.Nota,
            this.Pendente,
            this.Data,
            this.Rejeicao});
            this.grvNFCe.Location = new System.Drawing.Point(62, 154);
            this.grvNFCe.MultiSelect = false;
            this.grvNFCe.Name = "grvNFCe";
            this.grvNFCe.ReadOnly = true;
            this.grvNFCe.RowHeadersVisible = false;
            this.grvNFCe.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.Navy;
            this.grvNFCe.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grvNFCe.Size = new System.Drawing.Size(694, 382);
            this.grvNFCe.TabIndex = 42;
            this.grvNFCe.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.grvNFCe_CellEnter);
            // 
            // Venda
            // 
            this.Venda.DataPropertyName = "cd_vd";
            this.Venda.FillWeight = 5F;
            this.Venda.HeaderText = "Venda";
            this.Venda.Name = "Venda";
            this.Venda.ReadOnly = true;
            this.Venda.Visible = false;
            this.Venda.Width = 50;
            // 
            // Caixa
            // 
            this.Caixa.DataPropertyName = "cd_cx";
            dataGridViewCellStyle1.Format = "000";
            this.Caixa.DefaultCellStyle = dataGridViewCellStyle1;
            this.Caixa.FillWeight = 5F;
            this.Caixa.HeaderText = "Caixa";
            this.Caixa.Name = "Caixa";
            this.Caixa.ReadOnly = true;
            this.Caixa.Width = 55;
            // 
            // Serie
            // 
            this.Serie.DataPropertyName = "cd_nf_serie";
            dataGridViewCellStyle2.Format = "000";
            this.Serie.DefaultCellStyle = dataGridViewCellStyle2;
            this.Serie.FillWeight = 5F;
            this.Serie.HeaderText = "Serie";
            this.Serie.Name = "Serie";
            this.Serie.ReadOnly = true;
            this.Serie.Width = 50;
            // 
            // Nota
            // 
            this.Nota.DataPropertyName = "nr_ecf";
            dataGridViewCellStyle3.Format = "000000";
            this.Nota.DefaultCellStyle = dataGridViewCellStyle3;
            this.Nota.FillWeight = 5F;
            this.Nota.HeaderText = "Nota";
            this.Nota.Name = "Nota";
            this.Nota.ReadOnly = true;
            this.Nota.Width = 60;
            // 
            // Pendente
            // 
            this.Pendente.DataPropertyName = "sts_pend";
            this.Pendente.FillWeight = 5F;
            this.Pendente.HeaderText = "Pendente";
            this.Pendente.Name = "Pendente";
            this.Pendente.ReadOnly = true;
            this.Pendente.Width = 60;
            // 
            // Data
            // 
            this.Data.DataPropertyName = "dt_vd";
            dataGridViewCellStyle4.Format = "d";
            dataGridViewCellStyle4.NullValue = null;
            this.Data.DefaultCellStyle = dataGridViewCellStyle4;
            this.Data.FillWeight = 5F;
            this.Data.HeaderText = "Data";
            this.Data.Name = "Data";
            this.Data.ReadOnly = true;
            // 
            // Rejeicao
            // 
            this.Rejeicao.DataPropertyName = "ds_motivo";
            dataGridViewCellStyle5.Format = "N2";
            this.Rejeicao.DefaultCellStyle = dataGridViewCellStyle5;
            this.Rejeicao.FillWeight = 70F;
            this.Rejeicao.HeaderText = "Motivo Rejeicao";
            this.Rejeicao.Name = "Rejeicao";
            this.Rejeicao.ReadOnly = true;
            this.Rejeicao.Width = 390;
            // 
            // frmPendenciaInutilizacao
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(831, 631);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "frmPendenciaInutilizacao";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmPendenciaInutilizacao_KeyDown);
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvNFCe)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion Designer
    }
}
