namespace PDVNFCe.Forms
{
    using PDVNFCe.Basicos;
    using PDVNFCe.Objetos;
    using PDVNFCe.PersistenciaDB;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Resources;
    using System.Text;
    using System.Windows.Forms;

    public class frmMesclaOrcamentos : frmModelo
    {
        private int rowIndex;
        private DataGridView dtmesclaOrcamentos;
        private DataGridViewTextBoxColumn numero;
        private DataGridViewTextBoxColumn nomeRazaoSocial;
        private DataGridViewTextBoxColumn Valor;
        private DataGridViewTextBoxColumn TipoOrc;
        private Label lblInfoEnterSpaceMouse;
        private Label lblInfoN;
        private static Color SelectedColor = Color.Yellow;
        private static Color DefaultColor = Color.White;
        private int indiceGreen = -1;
        private bool VALIDA_NOME_ORCAMENTO_MESCLAR = clsParametros.VALIDA_NOME_ORCAMENTO_MESCLAR;
        private IContainer components = null;

        public frmMesclaOrcamentos()
        {
            this.InitializeComponent();
        }

        private void frmMesclaOrcamentos_Load(object sender, EventArgs e)
        {
            this.Limpar();
            this.BuscaOrcamentos();
        }

        private void Limpar()
        {
            this.dtmesclaOrcamentos.DataSource = null;
            this.dtmesclaOrcamentos.Rows.Clear();
            this.dtmesclaOrcamentos.Refresh();
            this.btnConfirma.Text = "&Confirma (F2)";
            this.dtmesclaOrcamentos.Focus();
            lblInfoN.Visible = VALIDA_NOME_ORCAMENTO_MESCLAR;
        }

        private void AlternaLinhaSelecionada()
        {
            if (dtmesclaOrcamentos.CurrentRow == null) return;
            Color newColor = dtmesclaOrcamentos.CurrentRow.Cells[0].Style.BackColor == SelectedColor ? DefaultColor : SelectedColor;
            for (int i = 0; i < 4; i++)
            {
                dtmesclaOrcamentos.CurrentRow.Cells[i].Style.BackColor = newColor;
            }
        }

        private void dtmesclaOrcamentos_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) return;
            AlternaLinhaSelecionada();
        }

        private void dtmesclaOrcamentos_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Space:
                    AlternaLinhaSelecionada();
                    break;
                case Keys.Enter:
                    AlternaLinhaSelecionada();
                    break;
                default:
                    break;
            }
        }

        private void frmMesclaOrcamentos_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F2:
                    this.btnConfirma.PerformClick();
                    break;
                case Keys.F6: // Busca
                    this.BuscaOrcamentos();
                    break;
                case Keys.F3: // Novo
                    this.Limpar();
                    break;
                case Keys.N:
                    //Se parametro estiver false o botao de adicionar por Nome não deve funcionar.
                    if (VALIDA_NOME_ORCAMENTO_MESCLAR)
                        MarcarDesmarcarLinhaGreen();
                    break;
                case Keys.F4:
                    break;
                case Keys.F5:
                    break;
            }
        }

        private void BuscaOrcamentos()
        {
            try
            {
                StringBuilder strSQL = new StringBuilder();
                DataSet ds = new DataSet();

                strSQL.Append(" SELECT CD_ORC, NM_CLI, VLR_PROD, ");
                strSQL.Append(" CASE WHEN TIPO_PBM = -1 THEN 'NORMAL' ELSE 'PBM' END TIPO_PBM ");
                strSQL.Append(" FROM EST_ORC ");
                strSQL.AppendFormat(" WHERE cd_emp = {0} AND CD_FILIAL = {1} AND DT_EMI = {2} ", clsObjetos.intCdEmp, clsObjetos.intCdFilial, MovimentoCaixa.sDtMovimento.PreparaData());
                strSQL.Append(" AND (STS_ORC = '0' or STS_ORC = '3') ");
                strSQL.Append(" AND NR_PED_TELEVD = 0 ");
                strSQL.AppendFormat(" AND TP_ORC NOT IN ({0}, {1}) ", enumTpOrc.PreVD.GetHashCode(), enumTpOrc.Perdido.GetHashCode());
                strSQL.Append(" ORDER BY NM_CLI");

                if (!clsObjetos.CN.getReg(ref ds, strSQL, 1))
                {
                    throw new Excecao("\nOrçamentos não foram encontrados.");
                }

                btnConfirma.Enabled = btnConfirma.Enabled || ds.Tables[0].Rows.Count > 0;
                this.dtmesclaOrcamentos.DataSource = null;
                this.dtmesclaOrcamentos.Rows.Clear();
                this.dtmesclaOrcamentos.Refresh();
                this.dtmesclaOrcamentos.AutoGenerateColumns = false;
                this.dtmesclaOrcamentos.DataSource = ds.Tables[0];
            }
            catch (Exception erro)
            {
                clsFuncoes.Critica(erro.Message);
                btnConfirma.Enabled = false;
            }
        }

        private Boolean Valida()
        {
            int qtdesel = 0;
            foreach (DataGridViewRow dgvRow in dtmesclaOrcamentos.Rows)
            {
                if (dgvRow.Cells[0].Style.BackColor == Color.Yellow || dgvRow.Cells[0].Style.BackColor == Color.Green)
                {
                    qtdesel++;
                }
            }

            if (qtdesel < 2)
            {
                clsFuncoes.Critica("Selecione pelo menos dois orçamentos para serem mesclados.");
                return false;
            }

            return true;
        }

        private string ListaOrcamentos()
        {
            if (VALIDA_NOME_ORCAMENTO_MESCLAR)
                return ListaOrdenadaSelecaoNome();
            else
                return ListaOrdenadaRegistrosGrid();
        }

        private string ListaOrdenadaRegistrosGrid()
        {
            List<string> selecionados = new List<string>();
            foreach (DataGridViewRow dgvRow in dtmesclaOrcamentos.Rows)
            {
                if (dgvRow.Cells[0].Style.BackColor == Color.Yellow)
                {
                    selecionados.Add(dgvRow.Cells[0].Value.ToString());
                }
            }

            string strNorcs = String.Join(",", selecionados);
            clsFuncoes.LogSistema("Numeros Orçamentos selecionados para mesclar: " + strNorcs, false, false);
            return strNorcs;
        }

        private string ListaOrdenadaSelecaoNome()
        {
            List<string> selecionados = new List<string>();
            List<string> consumidorFinal = new List<string>();
            List<string> nomes = new List<string>();
            string IndiceOrcGreen = string.Empty;
            int qtde = 0;

            foreach (DataGridViewRow dgvRow in dtmesclaOrcamentos.Rows)
            {
                if (dgvRow.Cells[0].Style.BackColor == Color.Yellow)
                {
                    var valorDaColuna = dgvRow.Cells["nomeRazaoSocial"].Value.ToString();
                    //verificar se eh consumidor Final.
                    if (valorDaColuna.Contains("CONSUMIDOR FINAL"))
                    {
                        consumidorFinal.Add(dgvRow.Cells[0].Value.ToString());
                    }
                    else//se nao for consumidor final
                    {
                        if (!nomes.Contains(valorDaColuna))
                        {
                            qtde++;
                            nomes.Add(valorDaColuna);
                        }
                        selecionados.Add(dgvRow.Cells[0].Value.ToString());
                    }
                }
                else if (String.IsNullOrEmpty(IndiceOrcGreen) && dgvRow.Cells[0].Style.BackColor == Color.Green)
                {
                    IndiceOrcGreen = dgvRow.Cells[0].Value.ToString();
                }
            }

            if (IndiceOrcGreen.ToInt32() == 0 && qtde > 1)
            {
                clsFuncoes.Informacao(
                    "Existem orçamentos com Nomes/Razões Sociais diferentes. Selecione o orçamento que será usado para criar o novo orçamento com a tecla N.");
                return "";
            }

            selecionados.AddRange(consumidorFinal);
            if (!string.IsNullOrEmpty(IndiceOrcGreen))
            {
                selecionados.Insert(0, IndiceOrcGreen);
            }

            string strNorcs = String.Join(",", selecionados);
            clsFuncoes.LogSistema("Números de Orçamentos selecionados para mesclar: " + strNorcs, false, false);
            return strNorcs;
        }

        private string MesclarOrcamentos()
        {
            IDataReader idr = null;
            try
            {
                string strNorcs = string.Empty;
                strNorcs = ListaOrcamentos();

                if (!System.Text.RegularExpressions.Regex.IsMatch(strNorcs, @"^[0-9,]*$"))
                {
                    return "";
                }

                //verificar se Qtde de produto está dentro do permitido para fília.

                if (!ValidaQtdeFamilia(strNorcs))
                {
                    return "";
                }
   
                if(strNorcs == "")
                {
                    return "";
                }

                StringBuilder strSQL = new StringBuilder();
                long ret = 0;

                strSQL.Clear();
                strSQL.Append(" SELECT * FROM f_mesclar_orcamentos ");
                strSQL.Append("(" + clsObjetos.intCdEmp.ToString() + ","
                    + clsObjetos.intCdFilial.ToString() + ",'"
                    + strNorcs + "')");

                if (!clsObjetos.CN.getReg(ref idr, strSQL, false))
                {
                    throw new Excecao("Não foi possivel mesclar orcamentos.");
                }

                while (idr.Read())
                {
                    ret = idr[0].ToLong();
                }

                return ret.ToString();
            }
            catch (Exception erro)
            {
                clsFuncoes.Critica("Falha ao executar  função : F_MESCLAR_ORCAMENTOS no postgres. \n" + erro.Message.ToString());
                return "";
            }
            finally
            {
                idr?.Close();
                idr?.Dispose();
            }
        }

        public override void Confirma()
        {
            try
            {
                string numeroOrc = string.Empty;
                if (!this.Valida())
                {
                    this.dtmesclaOrcamentos.CurrentCell = this.dtmesclaOrcamentos.Rows[0].Cells[0];
                    return;
                }

                numeroOrc = MesclarOrcamentos();

                if (numeroOrc.ToInt32() == 0)
                {
                    throw new Excecao("Não foi possivel baixar mesclagem de orcamento.");
                }

                this.Cursor = Cursors.WaitCursor;
                this.Enabled = false;
                frmOrcamento frmOrcamento = new frmOrcamento(numeroOrc.ToLong(), false);
                this.Visible = false;
                frmOrcamento.ShowDialog(this);

                this.Enabled = true;
                this.Cursor = Cursors.Default;
                this.Dispose();
            }
            catch (Exception erro)
            {
                this.Cursor = Cursors.Default;
                clsFuncoes.Critica(erro.Message);
            }
        }

        private void MarcarDesmarcarLinhaGreen()
        {
            if (dtmesclaOrcamentos.CurrentRow == null) return;
            bool ValidaNomeCliente = !dtmesclaOrcamentos.CurrentRow.Cells["nomeRazaoSocial"].Value.ToString().Contains("CONSUMIDOR");

            if (ValidaNomeCliente) //Selecionar apenas se os nomes forem diferentes.
            {
                //Remover orçamento indice anterior, se já foi selecionado outro verde.
                if (indiceGreen >= 0 && indiceGreen < dtmesclaOrcamentos.Rows.Count && dtmesclaOrcamentos.Rows[indiceGreen].Cells[0].Style.BackColor == Color.Green)
                {
                    dtmesclaOrcamentos.Rows[indiceGreen].Cells[0].Style.BackColor = Color.Yellow;
                    dtmesclaOrcamentos.Rows[indiceGreen].Cells[1].Style.BackColor = Color.Yellow;
                    dtmesclaOrcamentos.Rows[indiceGreen].Cells[2].Style.BackColor = Color.Yellow;
                    dtmesclaOrcamentos.Rows[indiceGreen].Cells[3].Style.BackColor = Color.Yellow;
                }
                //Marcar novo indice green.
                dtmesclaOrcamentos.CurrentRow.Cells[0].Style.BackColor = Color.Green;
                dtmesclaOrcamentos.CurrentRow.Cells[1].Style.BackColor = Color.Green;
                dtmesclaOrcamentos.CurrentRow.Cells[2].Style.BackColor = Color.Green;
                dtmesclaOrcamentos.CurrentRow.Cells[3].Style.BackColor = Color.Green;
                indiceGreen = dtmesclaOrcamentos.CurrentRow.Index;
            }
        }

        private bool ValidaQtdeFamilia(string nOrcs)
        {
            StringBuilder strSQL = new StringBuilder();
            StringBuilder strSQLFamilia = new StringBuilder();
            DataSet dsFamilia = new DataSet();
            DataSet dsFamiliaLimiteVenda = new DataSet();

            strSQL.Clear();
            strSQL.Append("SELECT a.cd_arv_merc_familia, f.ds_arv_merc_familia, SUM(b.qt) AS total ");
            strSQL.Append("FROM est_prod_est_arv_mercadologica a ");
            strSQL.Append("INNER JOIN est_orc_cpl b ON a.cd_prod = b.cd_prod ");
            strSQL.Append("INNER JOIN est_arv_merc_familia f ON a.cd_arv_merc_familia = f.cd_arv_merc_familia ");
            strSQL.Append("WHERE b.cd_orc IN (" + nOrcs + ") ");
            strSQL.Append("GROUP BY a.cd_arv_merc_familia, f.ds_arv_merc_familia;");//Consultar a quantide por familia dos produtos que serao mesclados.

            if (clsObjetos.CN.getReg(ref dsFamilia, strSQL, 1))
            {

                // Loop através dos resultados e realiza a validação de como esta na tabela. 
                foreach (DataRow rowF in dsFamilia.Tables[0].Rows)
                {
                    int familia = rowF["cd_arv_merc_familia"].ToInt32();
                    string desFamilia = rowF["ds_arv_merc_familia"].ToString();
                    Decimal qtde = rowF["total"].ToDecimal();
                    int qtdeTotal =  Convert.ToInt32(qtde); 

                    //Consultar se familia tem limite de venda
                    strSQLFamilia.Clear();
                    strSQLFamilia.Append("SELECT MAX(qtde_limite_venda) AS qtde_limite_venda ");
                    strSQLFamilia.Append("FROM est_arv_merc_familia ");
                    strSQLFamilia.Append($"WHERE cd_arv_merc_familia = {familia} ");

                    if (clsObjetos.CN.getReg(ref dsFamiliaLimiteVenda, strSQLFamilia, 1))
                    {
                        DataRow rowLimiteVenda = dsFamiliaLimiteVenda.Tables[0].Rows[0];
                        int qtdeLimiteVenda = rowLimiteVenda["qtde_limite_venda"].ToInt32();

                        if ((qtdeLimiteVenda > 0) && (qtdeTotal > qtdeLimiteVenda))
                        {
                            clsFuncoes.Advertencia($"Não será possível MESCLAR estes orçamentos\n Família: {familia} - {desFamilia} possui limite de venda.\nEssa mesclagem extrapola o limite permitido! ");
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMesclaOrcamentos));
            DataGridViewCellStyle dgvCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            this.dtmesclaOrcamentos = new DataGridView();
            this.numero = new DataGridViewTextBoxColumn();
            this.nomeRazaoSocial = new DataGridViewTextBoxColumn();
            this.Valor = new DataGridViewTextBoxColumn();
            this.TipoOrc = new DataGridViewTextBoxColumn();
            this.lblInfoEnterSpaceMouse = new Label();
            this.lblInfoN = new Label();
            this.pnlPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).BeginInit();
            this.picPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxModelo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtmesclaOrcamentos)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(lblInfoN);
            this.pnlPrincipal.Controls.Add(this.lblInfoEnterSpaceMouse);
            this.pnlPrincipal.Controls.Add(this.dtmesclaOrcamentos);
            this.pnlPrincipal.Location = new System.Drawing.Point(7, 7);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnFechar, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.picPrincipal, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnConfirma, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.dtmesclaOrcamentos, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblInfoEnterSpaceMouse, 0);
            this.pnlPrincipal.Controls.SetChildIndex(lblInfoN, 0);
            // 
            // picPrincipal
            // 
            this.picPrincipal.BackColor = System.Drawing.Color.Transparent;
            this.picPrincipal.Controls.Add(this.lbl_MenuFiscal);
            this.picPrincipal.Controls.Add(this.lblVersao);
            this.picPrincipal.Image = ((System.Drawing.Image)(resources.GetObject("picPrincipal.Image")));
            this.lblVersao.Location = new System.Drawing.Point(558, 4);
            this.lblVersao.Text = "Vr: - IP:203.0.113.150";
            this.lbl_MenuFiscal.Location = new System.Drawing.Point(2, 2);
            this.lbl_MenuFiscal.Size = new System.Drawing.Size(161, 15);
            this.lbl_MenuFiscal.Text = "Menu Fiscal [Shift + M] - PAF []";
            // 
            // dtmesclaOrcamentos
            // 
            this.dtmesclaOrcamentos.AllowUserToAddRows = false;
            this.dtmesclaOrcamentos.AllowUserToDeleteRows = false;
            this.dtmesclaOrcamentos.AllowUserToResizeColumns = false;
            this.dtmesclaOrcamentos.AllowUserToResizeRows = false;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.TopCenter;
            this.dtmesclaOrcamentos.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dtmesclaOrcamentos.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dtmesclaOrcamentos.BackgroundColor = System.Drawing.Color.White;
            this.dtmesclaOrcamentos.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dtmesclaOrcamentos.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.TopCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dtmesclaOrcamentos.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dtmesclaOrcamentos.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtmesclaOrcamentos.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.numero,
            this.nomeRazaoSocial,
            this.Valor,
            this.TipoOrc});
            this.dtmesclaOrcamentos.EditMode = DataGridViewEditMode.EditProgrammatically;
            this.dtmesclaOrcamentos.Location = new System.Drawing.Point(67, 146);
            this.dtmesclaOrcamentos.Name = "dtmesclaOrcamentos";
            this.dtmesclaOrcamentos.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.TopCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dtmesclaOrcamentos.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dtmesclaOrcamentos.RowHeadersVisible = false;
            this.dtmesclaOrcamentos.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dtmesclaOrcamentos.RowTemplate.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            this.dtmesclaOrcamentos.RowTemplate.Height = 18;
            this.dtmesclaOrcamentos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dtmesclaOrcamentos.ShowCellErrors = false;
            this.dtmesclaOrcamentos.ShowCellToolTips = false;
            this.dtmesclaOrcamentos.ShowEditingIcon = false;
            this.dtmesclaOrcamentos.ShowRowErrors = false;
            this.dtmesclaOrcamentos.Size = new System.Drawing.Size(688, 395);
            this.dtmesclaOrcamentos.TabIndex = 1;
            this.dtmesclaOrcamentos.CellDoubleClick += new DataGridViewCellEventHandler(this.dtmesclaOrcamentos_CellDoubleClick);
            this.dtmesclaOrcamentos.KeyDown += new KeyEventHandler(this.dtmesclaOrcamentos_KeyDown);
            // 
            // numero
            // 
            this.numero.DataPropertyName = "cd_orc";
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.TopCenter;
            this.numero.DefaultCellStyle = dataGridViewCellStyle5;
            this.numero.HeaderText = "Numero";
            this.numero.MinimumWidth = 80;
            this.numero.Name = "numero";
            this.numero.ReadOnly = true;
            // 
            // nomeRazaoSocial
            // 
            this.nomeRazaoSocial.DataPropertyName = "nm_cli";
            this.nomeRazaoSocial.HeaderText = "Nome/Razão Social";
            this.nomeRazaoSocial.MinimumWidth = 300;
            this.nomeRazaoSocial.Name = "nomeRazaoSocial";
            this.nomeRazaoSocial.ReadOnly = true;
            // 
            // Valor
            // 
            this.Valor.DataPropertyName = "VLR_PROD";
            dgvCellStyle1.Format = "N2";
            dgvCellStyle1.NullValue = "0";
            this.Valor.DefaultCellStyle = dgvCellStyle1;
            this.Valor.HeaderText = "Valor";
            this.Valor.MinimumWidth = 80;
            this.Valor.Name = "Valor";
            this.Valor.ReadOnly = true;
            // 
            // TipoOrc
            // 
            this.TipoOrc.DataPropertyName = "TIPO_PBM";
            this.TipoOrc.HeaderText = "Tipo Orc";
            this.TipoOrc.MinimumWidth = 10;
            this.TipoOrc.Name = "TipoOrc";
            this.TipoOrc.ReadOnly = true;
            // 
            // lblInfoEnterSpaceMouse
            // 
            this.lblInfoEnterSpaceMouse.BackColor = System.Drawing.Color.Transparent;
            this.lblInfoEnterSpaceMouse.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInfoEnterSpaceMouse.ForeColor = System.Drawing.Color.Maroon;
            this.lblInfoEnterSpaceMouse.Location = new System.Drawing.Point(15, 569);
            this.lblInfoEnterSpaceMouse.Name = "lblInfoEnterSpaceMouse";
            this.lblInfoEnterSpaceMouse.Size = new System.Drawing.Size(459, 16);
            this.lblInfoEnterSpaceMouse.TabIndex = 20;
            this.lblInfoEnterSpaceMouse.Text = "Selecione os orçamento para mesclar com ENTER, SPACE ou MOUSE.";
            // 
            // lblInfoN
            // 
            this.lblInfoN.BackColor = System.Drawing.Color.Transparent;
            this.lblInfoN.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInfoN.ForeColor = System.Drawing.Color.ForestGreen;
            this.lblInfoN.Location = new System.Drawing.Point(15, 588);
            this.lblInfoN.Name = "lblInfoN";
            this.lblInfoN.Size = new System.Drawing.Size(459, 16);
            this.lblInfoN.TabIndex = 21;
            this.lblInfoN.Text = "Selecione o registro para gerar o novo com N(nomes diferentes).";
            // 
            // frmMesclaOrcamentos
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "frmMesclaOrcamentos";
            this.ButtonConfirma = true;
            this.ClientSize = new System.Drawing.Size(831, 631);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "frmMesclaOrcamentos";
            this.Load += new System.EventHandler(this.frmMesclaOrcamentos_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMesclaOrcamentos_KeyDown);
            this.pnlPrincipal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).EndInit();
            this.picPrincipal.ResumeLayout(false);
            this.picPrincipal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxModelo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtmesclaOrcamentos)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
