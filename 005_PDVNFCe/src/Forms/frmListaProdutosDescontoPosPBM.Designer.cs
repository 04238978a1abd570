using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PDVNFCe.Basicos;

namespace PDVNFCe.Forms
{
    public class frmListaProdutosDescontoPosPBM : frmModelo, IDisposable
    {
        private System.Windows.Forms.Label lblLiberacao;
        private System.Windows.Forms.DataGridView gridPBM;
        private System.Windows.Forms.Label lblMarcar;
        private System.Windows.Forms.Button button1;

        private System.Windows.Forms.DataGridViewTextBoxColumn Codigo;
        private System.Windows.Forms.DataGridViewTextBoxColumn Produto;
        private System.Windows.Forms.DataGridViewTextBoxColumn PercDescConfig;
        private System.Windows.Forms.DataGridViewTextBoxColumn Percentual;
        private System.Windows.Forms.DataGridViewTextBoxColumn ValorDesconto;
        private System.Windows.Forms.DataGridViewTextBoxColumn VlrAtualItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn VlrTotalDesc;
        private System.Windows.Forms.DataGridViewTextBoxColumn CdUsuLiberaPosPbm;
        private System.Windows.Forms.DataGridViewTextBoxColumn DescontoAutorizado;
        private System.Windows.Forms.DataGridViewTextBoxColumn dblVlrReembolPbm;


        #region DTO

        private class ProdutoPbmDesconto
        {
            public string Codigo { get; set; }
            public string Produto { get; set; }
            public string PercDescConfig { get; set; }
            public string Percentual { get; set; }
            public string ValorDesconto { get; set; }
            public string VlrAtualItem { get; set; }
            public string VlrTotalDesc { get; set; }
            public long CdUsuLiberaPosPbm { get; set; }
            public int DescontoAutorizado { get; set; }
            public string DblVlrReembolPbm { get; set; }
        }

        #endregion

        #region Atributos
        double percentualAnterior = 0.0;
        #endregion

        public System.Collections.Generic.List<PDVNFCe.PersistenciaDB.clsProdutosOrc> listaItensPBM { get; set; }

        public long cdOrcamento { get; set; }

        public frmListaProdutosDescontoPosPBM()
        {
            InitializeComponent();
        }

        #region Designer / Zona Crítica

        private void frmListaProddutosPosPBM_Load(object sender, EventArgs e)
        {
            PDVNFCe.PersistenciaDB.Venda vendaNegocios = new PersistenciaDB.Venda(Objetos.clsObjetos.CN);
            PDVNFCe.PersistenciaDB.Produtos.Produto produtoNegocios = new PersistenciaDB.Produtos.Produto(Objetos.clsObjetos.CN);
            var lstProdutoDescontoPbm = new System.Collections.Generic.List<ProdutoPbmDesconto>();

            foreach (PDVNFCe.PersistenciaDB.clsProdutosOrc it in listaItensPBM)
            {
                var percDesconto = 0.0;
                var vlrAtualItem = 0.0;
                vendaNegocios.CalculaDescontoPosPBM(produtoNegocios, cdOrcamento, it.CdProd, it.QuantIt, it.VlrPrecoTotIt, it.VlrReembolPbm, it.VlrConvPbm, ref vlrAtualItem, ref percDesconto);
                if (percDesconto <= 0.0)
                    continue;

                var produtoPbmDesconto = new ProdutoPbmDesconto
                {
                    Codigo = it.CdProd.ToString(),
                    Produto = it.DsProd,
                    PercDescConfig = Basicos.ExtensionMethods.Formatar(percDesconto, "N2"),
                    Percentual = Basicos.ExtensionMethods.Formatar(it.dblPercDescPosPBM, "N2"),
                    ValorDesconto = Basicos.ExtensionMethods.Formatar(it.VlrDescPosPBM, "N2"),
                    VlrAtualItem = Basicos.ExtensionMethods.Formatar(it.VlrPrecoTotIt + it.VlrDescPosPBM, "N2"),
                    VlrTotalDesc = Basicos.ExtensionMethods.Formatar(it.VlrPrecoTotIt, "N2"),
                    CdUsuLiberaPosPbm = it.CdUsuLiberaPosPbm,
                    DescontoAutorizado = it.DescontoAutorizado,
                    DblVlrReembolPbm = Basicos.ExtensionMethods.Formatar(it.VlrReembolPbm, "N2")
                };

                lstProdutoDescontoPbm.Add(produtoPbmDesconto);
            }

            if (lstProdutoDescontoPbm.Count <= 0)
            {
                Basicos.clsFuncoes.Informacao("Nenhum produto da lista possui Desconto Pós PBM diferente de zero!");
                Close();
            }

            gridPBM.DataSource = lstProdutoDescontoPbm;
            gridPBM.Refresh();
        }

        public bool Confirma()
        {
            var vlrConvPbm = 0d;
            var percDesconto = 0.0;
            var bSenha = false;
            var codUsuario = PDVNFCe.PersistenciaDB.MovimentoCaixa.lngCdUsu;

            if (Objetos.clsParametros.DESCONTO_POS_PBM_MOMENTO_SOLICITAR_SENHA)
            {
                PDVNFCe.PersistenciaDB.Usuario usuarioNegocios = new PersistenciaDB.Usuario(Objetos.clsObjetos.CN);
                bSenha = usuarioNegocios.AutorizacaoUsuarios(codUsuario, Objetos.enumOutrosProcedimentos.PermitirAlteraDescontoPosPBM, true, false, true);

                codUsuario = usuarioNegocios.UsuarioAutorizacao;
                codUsuario = (codUsuario == 0) ? (PDVNFCe.PersistenciaDB.MovimentoCaixa.lngCdUsu) : codUsuario;

                if (bSenha == false)
                {
                    gridPBM.Refresh();
                    gridPBM.Focus();
                    return false;
                }
            }

            gridPBM.Refresh();
            gridPBM.Focus();
            var itensJaAssociados = new System.Collections.Generic.List<PDVNFCe.PersistenciaDB.clsProdutosOrc>();
            foreach (DataGridViewRow dr in gridPBM.Rows)
            {
                PDVNFCe.PersistenciaDB.clsProdutosOrc itOrc = listaItensPBM.Find(it => it.CdProd == dr.Cells[Codigo.DataPropertyName].Value.ToLong() && !itensJaAssociados.Exists(u => ReferenceEquals(u, it)));
                itensJaAssociados.Add(itOrc);

                if (dr.Cells[DescontoAutorizado.DataPropertyName].Value.ToBool() || bSenha)
                {
                    //Liberação pelo Usuario
                    itOrc.dblPercDescPosPBM = Convert.ToDouble(Basicos.ExtensionMethods.Formatar(dr.Cells[Percentual.DataPropertyName].Value.ToDouble(), "N2"));
                    itOrc.VlrPrecoTotIt = Convert.ToDouble(Basicos.ExtensionMethods.Formatar(dr.Cells[VlrTotalDesc.DataPropertyName].Value.ToDouble(), "N2"));
                    itOrc.VlrDescPosPBM = Convert.ToDouble(Basicos.ExtensionMethods.Formatar(dr.Cells[ValorDesconto.DataPropertyName].Value.ToDouble(), "N2"));

                    if (Objetos.clsParametros.DESCONTO_POS_PBM_MOMENTO_SOLICITAR_SENHA)
                    {
                        itOrc.CdUsuLiberaPosPbm = codUsuario;
                        itOrc.DescontoAutorizado = (bSenha) ? 1 : 0;
                    }
                    else
                    {
                        itOrc.CdUsuLiberaPosPbm = dr.Cells[CdUsuLiberaPosPbm.DataPropertyName].Value.ToLong();
                        itOrc.DescontoAutorizado = dr.Cells[DescontoAutorizado.DataPropertyName].Value.ToInt32();
                    }
                }
                else
                {
                    itOrc.dblPercDescPosPBM = 0.0;
                    itOrc.VlrDescPosPBM = 0.0;
                    itOrc.VlrPrecoTotIt = Math.Round((itOrc.QuantIt * itOrc.VlrPrecoIt - itOrc.VlrDescIt), 2);
                    itOrc.VlrDescPosPBM = 0.0;
                    itOrc.CdUsuLiberaPosPbm = 0;
                    itOrc.DescontoAutorizado = 0;
                }
            }

            return true;
        }

        private void frmListaProddutosPosPBM_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2)
            {
                if (Confirma())
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
        }

        #region GridPBM
        private void MudaCorLinhaSelecionada(bool estaSelecionada, int linhaSelecionada)
        {
            if (estaSelecionada)
            {
                gridPBM.Rows[linhaSelecionada].DefaultCellStyle.BackColor = Color.Blue;
                gridPBM.Rows[linhaSelecionada].DefaultCellStyle.ForeColor = Color.White;
                gridPBM.Rows[linhaSelecionada].DefaultCellStyle.SelectionBackColor = Color.White;
                gridPBM.Rows[linhaSelecionada].DefaultCellStyle.SelectionForeColor = Color.Blue;
            }
            else //Formatar gridPBM para o estilo normal
            {
                gridPBM.Rows[linhaSelecionada].DefaultCellStyle.BackColor = Color.White;
                gridPBM.Rows[linhaSelecionada].DefaultCellStyle.ForeColor = Color.Navy;
                gridPBM.Rows[linhaSelecionada].DefaultCellStyle.SelectionBackColor = Color.Empty;
                gridPBM.Rows[linhaSelecionada].DefaultCellStyle.SelectionForeColor = Color.Empty;
            }
        }
        private void DescontoPBM(int rowIndex)
        {
            try
            {
                var valorDesconto = 0d;
                var valorTotalDesc = 0d;
                var vlrAtualItem = 0d;
                var percentualAplicado = 0d;

                percentualAplicado = gridPBM.Rows[rowIndex].Cells[Percentual.DataPropertyName].Value.ToDouble();
                vlrAtualItem = gridPBM.Rows[rowIndex].Cells[VlrAtualItem.DataPropertyName].Value.ToDouble();

                Basicos.clsFuncoes.LogSistema($"percentualAplicado: {percentualAplicado} - vlrAtualItem: {vlrAtualItem}", false, false);
                gridPBM.Refresh();

                valorDesconto = Math.Round(percentualAplicado * vlrAtualItem) / 100;
                valorTotalDesc = vlrAtualItem - valorDesconto;
                Basicos.clsFuncoes.LogSistema($"valorDesconto: {valorDesconto} - valorTotalDesc: {valorTotalDesc}", false, false);

                gridPBM.Rows[rowIndex].Cells[ValorDesconto.DataPropertyName].Value = Basicos.ExtensionMethods.Formatar(valorDesconto, "N2");
                gridPBM.Rows[rowIndex].Cells[VlrTotalDesc.DataPropertyName].Value = Basicos.ExtensionMethods.Formatar(valorTotalDesc, "N2");
                gridPBM.Rows[rowIndex].Cells[Percentual.DataPropertyName].Value = Basicos.ExtensionMethods.Formatar(percentualAplicado, "N2");
                gridPBM.Refresh();

                return;
            }
            catch (Exception ex)
            {
                Basicos.clsFuncoes.LogSistema(" DescontoPBM - Erro : " + ex.Message, false, false);
            }
        }

        //Evento para marca o Percentual na celula.
        private void gridPBM_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            if (Basicos.clsFuncoes.getSO() == Objetos.enumPlataformaSO.Windows)
            {
                try
                {
                    Basicos.clsFuncoes.LogSistema("*******CellValidated - Inicio*******", false, false);

                    if (!(gridPBM.RowCount > 0))
                        return;

                    if (gridPBM.Columns[e.ColumnIndex].Name != Percentual.DataPropertyName)
                        return;

                    var percentualNovo = gridPBM[Percentual.DataPropertyName, e.RowIndex].Value.ToDouble();
                    var descConf = gridPBM[PercDescConfig.DataPropertyName, e.RowIndex].Value.ToDouble();
                    Basicos.clsFuncoes.LogSistema($"percentualNovo: {percentualNovo} - descConf: {descConf}", false, false);

                    if (percentualNovo > descConf)
                    {
                        Basicos.clsFuncoes.Informacao("Valor do Percentual " + Basicos.ExtensionMethods.Formatar(percentualNovo, "N2") + @" não pode ser maior que o Desconto " + Basicos.ExtensionMethods.Formatar(descConf, "N2") + " configurado.");
                        gridPBM[Percentual.DataPropertyName, e.RowIndex].Value = Basicos.ExtensionMethods.Formatar(percentualAnterior, "N2");
                        return;
                    }

                    gridPBM[Percentual.DataPropertyName, gridPBM.CurrentRow.Index].Value = Basicos.ExtensionMethods.Formatar(percentualNovo, "N2");

                    //==========================================================
                    if (Objetos.clsParametros.DESCONTO_POS_PBM_MOMENTO_SOLICITAR_SENHA)
                    {
                        if (percentualNovo != percentualAnterior)
                        {
                            gridPBM[CdUsuLiberaPosPbm.DataPropertyName, gridPBM.CurrentRow.Index].Value = 0;
                            gridPBM[DescontoAutorizado.DataPropertyName, gridPBM.CurrentRow.Index].Value = 0;
                        }
                    }
                    else
                    {
                        //==========================================================

                        if (percentualNovo == percentualAnterior)
                            return;

                        PDVNFCe.PersistenciaDB.Usuario usuarioNegocios = new PersistenciaDB.Usuario(Objetos.clsObjetos.CN);
                        var bSenha = usuarioNegocios.AutorizacaoUsuarios(PDVNFCe.PersistenciaDB.MovimentoCaixa.lngCdUsu, Objetos.enumOutrosProcedimentos.PermitirAlteraDescontoPosPBM, true, false, true);

                        var codUsuario = usuarioNegocios.UsuarioAutorizacao;
                        codUsuario = (codUsuario == 0) ? (PDVNFCe.PersistenciaDB.MovimentoCaixa.lngCdUsu) : codUsuario;

                        gridPBM[DescontoAutorizado.DataPropertyName, e.RowIndex].Value = (bSenha) ? 1 : 0;
                        gridPBM[CdUsuLiberaPosPbm.DataPropertyName, e.RowIndex].Value = codUsuario;

                        if (!bSenha)
                        {
                            gridPBM[CdUsuLiberaPosPbm.DataPropertyName, e.RowIndex].Value = 0;
                            gridPBM[Percentual.DataPropertyName, e.RowIndex].Value = Basicos.ExtensionMethods.Formatar(percentualAnterior, "N2");
                            return;
                        }

                        //==========================================================
                    }
                    DescontoPBM(e.RowIndex);


                }
                catch (Exception ex)
                {
                    Basicos.clsFuncoes.LogSistema("GridPBM_CellValidated" + ex.Message, false, false);
                }
                finally
                {
                    //============================================================
                    //Formatar a tabela após as mudanças feitas no DATAGRID
                    gridPBM.EndEdit();
                    gridPBM.Refresh();
                    gridPBM.Focus();
                    //============================================================
                }
                Basicos.clsFuncoes.LogSistema("*******CellValidated - Fim*******", false, false);
            }
        }

        private void gridPBM_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (!(gridPBM.RowCount > 0))
                return;

            if (gridPBM.Columns[gridPBM.CurrentCell.ColumnIndex].Name == Percentual.DataPropertyName)
            {
                percentualAnterior = gridPBM[Percentual.DataPropertyName, e.RowIndex].Value.ToDouble();
            }
        }

        private void gridPBM_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Basicos.clsFuncoes.getSO() == Objetos.enumPlataformaSO.Windows)
            {
                if (gridPBM.Columns[gridPBM.CurrentCell.ColumnIndex].Name == Percentual.DataPropertyName)
                {
                    if (e.KeyChar == ',' || e.KeyChar == '.')
                    {
                        if (!gridPBM.CurrentCell.Selected && (gridPBM[Percentual.DataPropertyName, gridPBM.CurrentRow.Index].EditedFormattedValue.ToString().Contains(",")))
                        {
                            e.Handled = true;
                            return;
                        }
                        else if (gridPBM.CurrentCell.Selected && (gridPBM[Percentual.DataPropertyName, gridPBM.CurrentRow.Index].EditedFormattedValue.ToString().Contains(",")))
                        {
                            e.Handled = true;
                            return;
                        }
                    }

                    Basicos.clsFuncoes.SoNumeros(e, Objetos.enumVirgulaPonto.ConvertePontoVirgula);
                }
            }
        }
        #endregion
        private void button1_Click(object sender, EventArgs e)
        {
            if (Confirma())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }


        public override bool Fechar()
        {
            if (Basicos.clsFuncoes.Pergunta("Deseja Sair da Tela Descontos Pós PBM?", true) == DialogResult.No)
                return false;
            else
                return true;
        }

        /***********************************************************
         * Funções necessárias para formatar celula no linux
         **********************************************************/
        private void gridPBM_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
            if (Basicos.clsFuncoes.getSO() == Objetos.enumPlataformaSO.Linux)
            {
                try
                {
                    Basicos.clsFuncoes.LogSistema("*******Linux >> gridPBM_CellLeave - Inicio*******", false, false);

                    if (!(gridPBM.RowCount > 0))
                        return;

                    Basicos.clsFuncoes.LogSistema("gridPBM_CellLeave - 1", false, false);

                    if (gridPBM.Columns[e.ColumnIndex].Name != Percentual.DataPropertyName)
                        return;

                    var percentualNovo = gridPBM[Percentual.DataPropertyName, e.RowIndex].Value.ToDouble();
                    var descConf = gridPBM[PercDescConfig.DataPropertyName, e.RowIndex].Value.ToDouble();
                    Basicos.clsFuncoes.LogSistema($"percentualNovo: {percentualNovo} - descConf: {descConf}", false, false);

                    if (percentualNovo > descConf)
                    {
                        Basicos.clsFuncoes.Informacao("Valor do Percentual " + Basicos.ExtensionMethods.Formatar(percentualNovo, "N2") + @" não pode ser maior que o Desconto " + Basicos.ExtensionMethods.Formatar(descConf, "N2") + " configurado.");
                        gridPBM[Percentual.DataPropertyName, e.RowIndex].Value = Basicos.ExtensionMethods.Formatar(percentualAnterior, "N2");
                        return;
                    }

                    gridPBM[Percentual.DataPropertyName, gridPBM.CurrentRow.Index].Value = Basicos.ExtensionMethods.Formatar(percentualNovo, "N2");

                    Basicos.clsFuncoes.LogSistema("gridPBM_CellLeave - 2", false, false);
                    //==========================================================
                    if (Objetos.clsParametros.DESCONTO_POS_PBM_MOMENTO_SOLICITAR_SENHA)
                    {
                        if (percentualNovo != percentualAnterior)
                        {
                            gridPBM[CdUsuLiberaPosPbm.DataPropertyName, gridPBM.CurrentRow.Index].Value = 0;
                            gridPBM[DescontoAutorizado.DataPropertyName, gridPBM.CurrentRow.Index].Value = 0;
                        }
                    }
                    else
                    {
                        //==========================================================
                        Basicos.clsFuncoes.LogSistema("gridPBM_CellLeave - 3", false, false);
                        if (percentualNovo == percentualAnterior)
                            return;

                        Basicos.clsFuncoes.LogSistema("gridPBM_CellLeave - 4", false, false);
                        PDVNFCe.PersistenciaDB.Usuario usuarioNegocios = new PersistenciaDB.Usuario(Objetos.clsObjetos.CN);
                        var bSenha = usuarioNegocios.AutorizacaoUsuarios(PDVNFCe.PersistenciaDB.MovimentoCaixa.lngCdUsu, Objetos.enumOutrosProcedimentos.PermitirAlteraDescontoPosPBM, true, false, true);

                        var codUsuario = usuarioNegocios.UsuarioAutorizacao;
                        codUsuario = (codUsuario == 0) ? (PDVNFCe.PersistenciaDB.MovimentoCaixa.lngCdUsu) : codUsuario;

                        Basicos.clsFuncoes.LogSistema("gridPBM_CellLeave - 5", false, false);
                        gridPBM[DescontoAutorizado.DataPropertyName, e.RowIndex].Value = (bSenha) ? 1 : 0;
                        gridPBM[CdUsuLiberaPosPbm.DataPropertyName, e.RowIndex].Value = codUsuario;
                        Basicos.clsFuncoes.LogSistema("gridPBM_CellLeave - 6", false, false);

                        if (!bSenha)
                        {
                            gridPBM[CdUsuLiberaPosPbm.DataPropertyName, e.RowIndex].Value = 0;
                            gridPBM[Percentual.DataPropertyName, e.RowIndex].Value = Basicos.ExtensionMethods.Formatar(percentualAnterior, "N2");
                            Basicos.clsFuncoes.LogSistema("gridPBM_CellLeave - 7", false, false);
                            return;
                        }
                        //==========================================================
                    }
                    DescontoPBM(e.RowIndex);
                    Basicos.clsFuncoes.LogSistema("gridPBM_CellLeave - 8", false, false);


                }
                catch (Exception ex)
                {
                    Basicos.clsFuncoes.LogSistema("gridPBM_CellLeave" + ex.Message, false, false);
                }
                finally
                {
                    Basicos.clsFuncoes.LogSistema("gridPBM_CellLeave - 9", false, false);
                    //============================================================
                    //Formatar a tabela após as mudanças feitas no DATAGRID
                    gridPBM.EndEdit();
                    gridPBM.Refresh();
                    gridPBM.Focus();
                    Basicos.clsFuncoes.LogSistema("gridPBM_CellLeave - 10", false, false);
                    //============================================================
                }
            }
        }
        /***********************************************************
       * Fim - Funções necessárias para formatar celula no linux
       **********************************************************/
        #endregion

        #region Designer generado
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            this.lblLiberacao = new System.Windows.Forms.Label();
            this.gridPBM = new System.Windows.Forms.DataGridView();
            this.lblMarcar = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.Codigo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Produto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PercDescConfig = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Percentual = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ValorDesconto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.VlrAtualItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.VlrTotalDesc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CdUsuLiberaPosPbm = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DescontoAutorizado = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dblVlrReembolPbm = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).BeginInit();
            this.picPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxModelo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridPBM)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.button1);
            this.pnlPrincipal.Controls.Add(this.lblMarcar);
            this.pnlPrincipal.Controls.Add(this.gridPBM);
            this.pnlPrincipal.Controls.Add(this.lblLiberacao);
            this.pnlPrincipal.Location = new System.Drawing.Point(7, 7);
            this.pnlPrincipal.Controls.SetChildIndex(this.picPrincipal, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnConfirma, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnFechar, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblLiberacao, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.gridPBM, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblMarcar, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.button1, 0);
            // 
            // picPrincipal
            // 
            this.picPrincipal.BackColor = System.Drawing.Color.Transparent;
            this.picPrincipal.Controls.Add(this.lbl_MenuFiscal);
            this.picPrincipal.Controls.Add(this.lblVersao);
            this.lblVersao.Location = new System.Drawing.Point(558, 5);
            this.lblVersao.Text = "Vr: - IP:192.168.0.15";
            // 
            // btnFechar
            // 
            this.btnFechar.Visible = true;
            // 
            // lbl_MenuFiscal
            // 
            this.lbl_MenuFiscal.Location = new System.Drawing.Point(2, 2);
            this.lbl_MenuFiscal.Size = new System.Drawing.Size(148, 14);
            this.lbl_MenuFiscal.Text = "Menu Fiscal [Shift + M] - PAF []";
            // 
            // lblLiberacao
            // 
            this.lblLiberacao.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLiberacao.AutoSize = true;
            this.lblLiberacao.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLiberacao.ForeColor = System.Drawing.Color.Navy;
            this.lblLiberacao.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblLiberacao.Location = new System.Drawing.Point(14, 15);
            this.lblLiberacao.Name = "lblLiberacao";
            this.lblLiberacao.Size = new System.Drawing.Size(243, 19);
            this.lblLiberacao.TabIndex = 19;
            this.lblLiberacao.Text = "Liberação - Produtos Pós PBM";
            // 
            // gridPBM
            // 
            this.gridPBM.AllowUserToAddRows = false;
            this.gridPBM.AllowUserToDeleteRows = false;
            this.gridPBM.AllowUserToResizeColumns = false;
            this.gridPBM.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.gridPBM.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.gridPBM.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridPBM.BackgroundColor = System.Drawing.SystemColors.Control;
            this.gridPBM.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gridPBM.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridPBM.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.gridPBM.ColumnHeadersHeight = 35;
            this.gridPBM.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.gridPBM.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Codigo,
            this.Produto,
            this.PercDescConfig,
            this.Percentual,
            this.ValorDesconto,
            this.VlrAtualItem,
            this.VlrTotalDesc,
            this.CdUsuLiberaPosPbm,
            this.DescontoAutorizado,
            this.dblVlrReembolPbm});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Navy;
            dataGridViewCellStyle3.NullValue = null;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridPBM.DefaultCellStyle = dataGridViewCellStyle3;
            this.gridPBM.EnableHeadersVisualStyles = false;
            this.gridPBM.GridColor = System.Drawing.Color.Gray;
            this.gridPBM.Location = new System.Drawing.Point(12, 41);
            this.gridPBM.Name = "gridPBM";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridPBM.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.gridPBM.RowHeadersVisible = false;
            this.gridPBM.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopCenter;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridPBM.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.gridPBM.RowTemplate.Height = 18;
            this.gridPBM.ShowCellToolTips = false;
            this.gridPBM.ShowEditingIcon = false;
            this.gridPBM.Size = new System.Drawing.Size(792, 482);
            this.gridPBM.TabIndex = 20;
            this.gridPBM.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridPBM_CellEnter);
            this.gridPBM.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridPBM_CellLeave);
            this.gridPBM.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridPBM_CellValidated);
            this.gridPBM.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.gridPBM_KeyPress);
            // 
            // lblMarcar
            // 
            this.lblMarcar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMarcar.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblMarcar.ForeColor = System.Drawing.Color.Navy;
            this.lblMarcar.Location = new System.Drawing.Point(15, 552);
            this.lblMarcar.Name = "lblMarcar";
            this.lblMarcar.Size = new System.Drawing.Size(439, 40);
            this.lblMarcar.TabIndex = 21;
            this.lblMarcar.Text = "Será aplicado quando Valor do desconto for maior que zero.";
            this.lblMarcar.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.DialogResult = System.Windows.Forms.DialogResult.None;
            this.button1.Font = new System.Drawing.Font("Arial", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.ForeColor = System.Drawing.Color.Navy;
            this.button1.Location = new System.Drawing.Point(664, 550);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(126, 45);
            this.button1.TabIndex = 22;
            this.button1.Text = "&Confirma (F2)";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // Codigo
            // 
            this.Codigo.DataPropertyName = "Codigo";
            this.Codigo.HeaderText = "Código";
            this.Codigo.MinimumWidth = 214;
            this.Codigo.Name = "Codigo";
            this.Codigo.ReadOnly = true;
            this.Codigo.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Codigo.Visible = false;
            this.Codigo.Width = 214;
            // 
            // Produto
            // 
            this.Produto.DataPropertyName = "Produto";
            this.Produto.HeaderText = "Produto";
            this.Produto.MinimumWidth = 40;
            this.Produto.Name = "Produto";
            this.Produto.ReadOnly = true;
            this.Produto.Width = 150;
            // 
            // PercDescConfig
            // 
            this.PercDescConfig.DataPropertyName = "PercDescConfig";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopRight;
            dataGridViewCellStyle6.Format = "d";
            dataGridViewCellStyle6.NullValue = "Nao Definido";
            this.PercDescConfig.DefaultCellStyle = dataGridViewCellStyle6;
            this.PercDescConfig.HeaderText = "Desconto %" +
    " configurado";
            this.PercDescConfig.MinimumWidth = 20;
            this.PercDescConfig.Name = "PercDescConfig";
            this.PercDescConfig.ReadOnly = true;
            this.PercDescConfig.Width = 120;
            // 
            // Percentual
            // 
            this.Percentual.DataPropertyName = "Percentual";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopRight;
            dataGridViewCellStyle7.Format = "d";
            dataGridViewCellStyle7.NullValue = null;
            this.Percentual.DefaultCellStyle = dataGridViewCellStyle7;
            this.Percentual.HeaderText = "Percentual a ser aplicado";
            this.Percentual.MinimumWidth = 20;
            this.Percentual.Name = "Percentual";
            this.Percentual.Width = 120;
            // 
            // ValorDesconto
            // 
            this.ValorDesconto.DataPropertyName = "ValorDesconto";
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopRight;
            dataGridViewCellStyle8.Format = "N2";
            dataGridViewCellStyle8.NullValue = null;
            this.ValorDesconto.DefaultCellStyle = dataGridViewCellStyle8;
            this.ValorDesconto.HeaderText = "Valor do d" +
    "esconto R$";
            this.ValorDesconto.MinimumWidth = 15;
            this.ValorDesconto.Name = "ValorDesconto";
            this.ValorDesconto.ReadOnly = true;
            this.ValorDesconto.Width = 120;
            // 
            // VlrAtualItem
            // 
            this.VlrAtualItem.DataPropertyName = "VlrAtualItem";
            this.VlrAtualItem.HeaderText = "Valor Atual Item";
            this.VlrAtualItem.Name = "VlrAtualItem";
            this.VlrAtualItem.ReadOnly = true;
            this.VlrAtualItem.Width = 120;
            // 
            // VlrTotalDesc
            // 
            this.VlrTotalDesc.DataPropertyName = "VlrTotalDesc";
            this.VlrTotalDesc.HeaderText = "Valor Total (Desc)";
            this.VlrTotalDesc.Name = "VlrTotalDesc";
            this.VlrTotalDesc.Width = 120;
            // 
            // CdUsuLiberaPosPbm
            // 
            this.CdUsuLiberaPosPbm.DataPropertyName = "CdUsuLiberaPosPbm";
            this.CdUsuLiberaPosPbm.HeaderText = "CdUsuLiberaPosPbm";
            this.CdUsuLiberaPosPbm.Name = "CdUsuLiberaPosPbm";
            this.CdUsuLiberaPosPbm.Visible = false;
            // 
            // DescontoAutorizado
            // 
            this.DescontoAutorizado.DataPropertyName = "DescontoAutorizado";
            this.DescontoAutorizado.HeaderText = "DescontoAutorizado";
            this.DescontoAutorizado.Name = "DescontoAutorizado";
            this.DescontoAutorizado.Visible = false;
            // 
            // dblVlrReembolPbm
            // 
            this.dblVlrReembolPbm.DataPropertyName = "dblVlrReembolPbm";
            this.dblVlrReembolPbm.HeaderText = "Valor Reemboço PBM";
            this.dblVlrReembolPbm.Name = "dblVlrReembolPbm";
            this.dblVlrReembolPbm.Visible = false;
            // 
            // frmListaProdutosDescontoPosPBM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(831, 631);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "frmListaProdutosDescontoPosPBM";
            this.Load += new System.EventHandler(this.frmListaProddutosPosPBM_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmListaProddutosPosPBM_KeyDown);
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).EndInit();
            this.picPrincipal.ResumeLayout(false);
            this.picPrincipal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxModelo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridPBM)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
