/*
 * Shows a cashier the sale items that have a post-PBM discount, lets them choose which items get
 * it and at what percentage, and writes the choices back into the shared item list. The caller
 * sets listaItensPBM before showing the form. The Load handler builds one grid row per item with a
 * configured percentage above zero. Cell events then check each edited percentage against that
 * configured cap and recompute the row's amounts. Confirma copies the marked rows back onto the
 * same item objects, resets the unmarked ones, and asks for supervisor approval either per edit or
 * once at confirmation, depending on clsParametros.DESCONTO_POS_PBM_MOMENTO_SOLICITAR_SENHA.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;

namespace PDVNFCe.Forms
{
    public class frmListaProdutosDescontoPosPbm : Form
    {
        #region Declaração
        /// <summary>
        /// Percentage held in the cell when the Percentual column was entered. CellValidated writes
        /// it back when a new value is above the cap or approval is refused, and compares against
        /// it to see whether the value changed.
        /// </summary>
        private double percentualAnterior = 0;
        #endregion

        #region Componentes
        private Button btnConfirmar;
        private DataGridView gridPBM;
        private GroupBox groupBox5;
        private Button button1;
        private Label lblTextoExplicativo;
        private Label lblMarcar;
        /// <summary>
        /// Each column's DataPropertyName matches a ProdutoPbmDesconto property, and the handlers
        /// use that name as the cell key, so renaming one side without the other breaks the
        /// lookups.
        /// </summary>
        private DataGridViewCheckBoxColumn Selecao;
        private DataGridViewTextBoxColumn Codigo;
        private DataGridViewTextBoxColumn Produto;
        private DataGridViewTextBoxColumn PercDescConfig;
        private DataGridViewTextBoxColumn Percentual;
        private DataGridViewTextBoxColumn ValorDesconto;
        private DataGridViewTextBoxColumn VlrAtualItem;
        private DataGridViewTextBoxColumn VlrTotalDesc;
        private DataGridViewTextBoxColumn CdUsuLiberaPosPbm;
        private DataGridViewTextBoxColumn DescontoAutorizado;
        private DataGridViewTextBoxColumn dblVlrReembolPbm;
        private Label lblLiberacao;
        private IContainer components = null;
        #endregion

        public frmListaProdutosDescontoPosPbm()
        {
            InitializeComponent();
            // Runs after InitializeComponent because both controls passed here are only created
            // there.
            clsFuncoes.ControlParent(groupBox5, lblLiberacao);
        }

        /// <summary>
        /// Guarda a List de itens do ProdutosOrc para ser utilizado no Init e posterior devolução
        /// </summary>
        public List<clsProdutosOrc> listaItensPBM { set; get; }

        private void FrmListaProdutosDescontoPosPbm_Load(object sender, EventArgs e)
        {
            var oVenda = new Venda(clsObjetos.CN);
            var oProduto = new PersistenciaDB.Produtos.Produto(clsObjetos.CN);
            List<ProdutoPbmDesconto> listaPbm = new List<ProdutoPbmDesconto>();

            foreach (clsProdutosOrc oProdutosOrc in listaItensPBM)
            {
                double valorDesconto = 0;
                double percentualDesconto = 0;

                oVenda.CalculaDescontoPosPBM(oProduto
                                           , 0
                                           , oProdutosOrc.CdProd
                                           , oProdutosOrc.QuantIt
                                           , oProdutosOrc.VlrPrecoTotIt
                                           , oProdutosOrc.VlrReembolPbm
                                           , oProdutosOrc.VlrConvPbm
                                           , ref valorDesconto
                                           , ref percentualDesconto);
                // Items left out here are never touched by Confirma, because it only walks grid
                // rows.
                if (percentualDesconto <= 0)
                    continue;

                ProdutoPbmDesconto linhaGridpbm = new ProdutoPbmDesconto
                {
                    Selecao = oProdutosOrc.DescontoAutorizado.ToBool(),
                    Codigo = $"{oProdutosOrc.CdProd}",
                    Produto = oProdutosOrc.DsProd,
                    PercDescConfig = $"{percentualDesconto.Formatar("N2")}",
                    Percentual = $"{oProdutosOrc.dblPercDescPosPBM.Formatar("N2")}",
                    ValorDesconto = $"{oProdutosOrc.VlrDescPosPBM.Formatar("N2")}",
                    VlrAtualItem = $"{(oProdutosOrc.VlrPrecoTotIt + oProdutosOrc.VlrDescPosPBM).Formatar("N2")}",
                    VlrTotalDesc = $"{(oProdutosOrc.VlrPrecoTotIt).Formatar("N2")}",
                    CdUsuLiberaPosPbm = oProdutosOrc.CdUsuLiberaPosPbm,
                    DescontoAutorizado = oProdutosOrc.DescontoAutorizado,
                    DblVlrReembolPbm = $"{oProdutosOrc.VlrReembolPbm.Formatar("N2")}"
                };
                listaPbm.Add(linhaGridpbm);
            }
            // When no item qualifies, the cashier is told and the form is closed.
            if (listaPbm.Count <= 0)
            {
                clsFuncoes.Informacao("Nenhum produto da lista possui Desconto Pós PBM diferente de zero!");
                Close();
            }

            gridPBM.DataSource = listaPbm;
            // Row colours are set through each row's DefaultCellStyle rather than through binding,
            // so marked rows are painted again once the data source is set.
            PintaLinhaRetornoTela();
            gridPBM.Refresh();


        }

        /// <summary>
        /// Returns false and leaves the form open when approval is refused or the cashier declines
        /// the warning about unmarked rows. On true, every grid row has been written back onto its
        /// matching object in listaItensPBM, so the caller sees the changes through that same list.
        /// </summary>
        private bool Confirma()
        {
            bool descontoLiberado = false;
            long cdUsuliberacao = MovimentoCaixa.lngCdUsu;

            // In this mode approval is requested once, here, for the whole list, and the per-edit
            // check in CellValidated only clears the row flags. When the authorizing user comes
            // back as 0, the current operator is recorded instead.
            if (clsParametros.DESCONTO_POS_PBM_MOMENTO_SOLICITAR_SENHA)
            {
                var objUsuario = new Usuario(Objetos.clsObjetos.CN);

                descontoLiberado = objUsuario.AutorizacaoUsuarios(cdUsuliberacao, enumOutrosProcedimentos.PermitirAlteraDescontoPosPBM, true, false, true);
                cdUsuliberacao = objUsuario.UsuarioAutorizacao;
                cdUsuliberacao = (cdUsuliberacao == 0) ? MovimentoCaixa.lngCdUsu : cdUsuliberacao;
                if (!descontoLiberado)
                {
                    gridPBM.Refresh();
                    gridPBM.Focus();
                    return false;
                }
            }

            // Counts rows with a percentage above zero that are not marked and would be approved,
            // either already flagged or approved just now. These are the discounts that would be
            // dropped, and they trigger the warning below.
            var pendenciasNaoSelecionadas = gridPBM.Rows.Cast<DataGridViewRow>().Where(r => r.Cells[Percentual.DataPropertyName].Value.ToDouble() > 0 && !r.Cells[Selecao.DataPropertyName].Value.ToBool() && (r.Cells[DescontoAutorizado.DataPropertyName].Value.ToBool() || descontoLiberado));
            //Gera um alerta caso existam produtos na grid com valor de desconto diferente de 0 e que não foram marcados na coluna selecionar
            if (pendenciasNaoSelecionadas.Count() > 0)
            {
                if (clsFuncoes.Pergunta("Existem produtos com desconto na lista, que não foram selecionados.\n\n"
                                     + "O desconto informado não será aplicado para os itens não selecionados.\n\n"
                                     + "Deseja proseguir?", false) == DialogResult.No)
                {
                    gridPBM.Refresh();
                    gridPBM.Focus();
                    return false;
                }
            }
            


            //Seta as marcações e descontos feitos em tela na List<>
            var itensJaAssociados = new List<clsProdutosOrc>();
            // Rows follow list order with zero-percent items skipped, so matching by product code
            // plus the exclusion list pairs rows with the right objects even when the same product
            // appears twice.
            foreach (DataGridViewRow dr in gridPBM.Rows)
            {
                //Recupera o item da List<> referente a coluna cdProd da Grid recuperada na Linha trabalhada
                clsProdutosOrc itemList = listaItensPBM.Find(it => it.CdProd == dr.Cells[Codigo.DataPropertyName].Value.ToLong() && !itensJaAssociados.Any(u => ReferenceEquals(u, it)));
                itensJaAssociados.Add(itemList);

                // The item is matched by product code, taking the first item not already matched
                // by an earlier row, as rows follow the list order. A marked
                // row keeps its discount only if it was approved earlier or approval was just
                // granted; otherwise it falls to the reset below.
                if (dr.Cells[Selecao.DataPropertyName].Value.ToBool() && (dr.Cells[DescontoAutorizado.DataPropertyName].Value.ToBool() || descontoLiberado))
                {
                    // The value is formatted to N2 and parsed again, which rounds each stored
                    // value to two decimals.
                    itemList.dblPercDescPosPBM = Convert.ToDouble(dr.Cells[Percentual.DataPropertyName].Value.ToDouble().Formatar("N2"));
                    itemList.VlrPrecoTotIt = Convert.ToDouble(dr.Cells[VlrTotalDesc.DataPropertyName].Value.ToDouble().Formatar("N2"));
                    itemList.VlrDescPosPBM = Convert.ToDouble(dr.Cells[ValorDesconto.DataPropertyName].Value.ToDouble().Formatar("N2"));
                    // With approval at confirmation, every kept row gets the user and result
                    // obtained above. Otherwise the per-row values recorded by CellValidated are
                    // kept.
                    if (clsParametros.DESCONTO_POS_PBM_MOMENTO_SOLICITAR_SENHA)
                    {
                        itemList.CdUsuLiberaPosPbm = cdUsuliberacao;
                        itemList.DescontoAutorizado = (descontoLiberado) ? 1 : 0;
                    }
                    else
                    {
                        itemList.CdUsuLiberaPosPbm = dr.Cells[CdUsuLiberaPosPbm.DataPropertyName].Value.ToLong();
                        itemList.DescontoAutorizado = dr.Cells[DescontoAutorizado.DataPropertyName].Value.ToInt32();
                    }
                }
                else
                {
                    itemList.dblPercDescPosPBM = 0;
                    itemList.VlrDescPosPBM = 0;
                    // The total is rebuilt without the post-PBM discount: quantity 3 at 10.00 with
                    // an item discount of 2.00 gives 28.00.
                    itemList.VlrPrecoTotIt = Math.Round((itemList.QuantIt * itemList.VlrPrecoIt) - itemList.VlrDescIt, 2);
                    itemList.VlrDescPosPBM = 0;
                    itemList.CdUsuLiberaPosPbm = 0;
                    itemList.DescontoAutorizado = 0;
                }
            }

            return true;
        }

        #region Grid
        /// <summary>
        /// EditedFormattedValue gives the checkbox state the click has just produced, before it is
        /// committed, so the row colour follows the tick at once. Marking a row moves focus to its
        /// percentage cell for editing.
        /// </summary>
        private void GridPBM_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (gridPBM.RowCount > 0 && e.RowIndex >= 0)
                {
                    if (gridPBM.CurrentCell.OwningColumn.Name == Selecao.DataPropertyName)
                    {
                        bool estaMarcado = Convert.ToBoolean(gridPBM.CurrentCell.EditedFormattedValue);
                        MudaCorLinhaSelecionada(estaMarcado, e.RowIndex);
                        if (estaMarcado)
                        {
                            gridPBM.CurrentCell = gridPBM.Rows[e.RowIndex].Cells[Percentual.DataPropertyName];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("GridPBM_CellContentClick" + ex.Message);
            }
        }

        /// <summary>
        /// Paints rows that arrive already marked and puts the current cell on the first row's
        /// checkbox. Unmarked rows keep the grid's default style.
        /// </summary>
        private void PintaLinhaRetornoTela()
        {
            if (gridPBM.Rows.Count > 0)
            {
                foreach (DataGridViewRow dr in gridPBM.Rows)
                {
                    bool selecionado = dr.Cells[Selecao.DataPropertyName].Value.ToBool();
                    if (selecionado)
                    {
                        MudaCorLinhaSelecionada(selecionado, dr.Index);
                    }
                }
                gridPBM.CurrentCell = gridPBM.Rows[0].Cells[Selecao.DataPropertyName];
            }
        }

        /// <summary>
        /// Marked rows show blue with white text, and their selection colours are swapped so a
        /// marked row stays visible when focused. Unmarking restores white and navy, and
        /// Color.Empty returns the selection colours to the grid default.
        /// </summary>
        private void MudaCorLinhaSelecionada(bool estaSelecionada, int linhaSelecionada)
        {
            if (estaSelecionada)
            {
                // Altera cor para mostrar ao caixa que o item esta selecionado                    
                gridPBM.Rows[linhaSelecionada].DefaultCellStyle.BackColor = Color.Blue;
                gridPBM.Rows[linhaSelecionada].DefaultCellStyle.ForeColor = Color.White;
                gridPBM.Rows[linhaSelecionada].DefaultCellStyle.SelectionBackColor = Color.White;
                gridPBM.Rows[linhaSelecionada].DefaultCellStyle.SelectionForeColor = Color.Blue;
            }
            else
            {
                gridPBM.Rows[linhaSelecionada].DefaultCellStyle.BackColor = Color.White;
                gridPBM.Rows[linhaSelecionada].DefaultCellStyle.ForeColor = Color.Navy;
                gridPBM.Rows[linhaSelecionada].DefaultCellStyle.SelectionBackColor = Color.Empty;
                gridPBM.Rows[linhaSelecionada].DefaultCellStyle.SelectionForeColor = Color.Empty;
            }
        }

        /// <summary>
        /// KeyPreview is on, so F2 and Escape reach this handler even while the grid has focus. F2
        /// closes with OK only when Confirma succeeds; Escape closes after a yes, leaving
        /// DialogResult unset.
        /// </summary>
        private void FrmListaProdutosDescontoPosPbm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2)
            {
                if (Confirma())
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            else if (e.KeyCode == Keys.Escape)
            {
                if (clsFuncoes.Pergunta("Deseja Sair Da Tela Descontos Pós PBM?", true) == DialogResult.Yes)
                    Close();
            }
        }

        /// <summary>
        /// Does the same as the single-click handler, so a fast double click on the checkbox still
        /// updates the colour and focus.
        /// </summary>
        private void GridPBM_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (gridPBM.RowCount > 0 && e.RowIndex >= 0)
                {
                    if (string.Compare(gridPBM.CurrentCell.OwningColumn.Name, Selecao.DataPropertyName) == 0)
                    {
                        bool estaMarcado = Convert.ToBoolean(gridPBM.CurrentCell.EditedFormattedValue);
                        MudaCorLinhaSelecionada(estaMarcado, e.RowIndex);
                        if (estaMarcado)
                        {
                            gridPBM.CurrentCell = gridPBM.Rows[e.RowIndex].Cells[Percentual.DataPropertyName];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("GridPBM_CellContentDoubleClick" + ex.Message);
            }
        }

        /// <summary>
        /// Recomputes the amount and discounted total from the percentage and the undiscounted
        /// value in VlrAtualItem. Math.Round is applied before dividing by 100, so the amount is
        /// rounded to cents: 12.5% of 20.00 gives 250 / 100 = 2.50, and the total is 17.50.
        /// </summary>
        private void DescontoPBM(int rowIndex)
        {
            try
            {
                double valorDesconto;
                double valor;
                double valorTotalComDesconto;
                double percentual;

                //Recupera Conteudo Das Colunas Na Linha Atual 
                percentual = gridPBM.Rows[rowIndex].Cells[Percentual.DataPropertyName].Value.ToDouble(); //Percentual
                valor = gridPBM.Rows[rowIndex].Cells[VlrAtualItem.DataPropertyName].Value.ToDouble(); // Valor
                valorDesconto = (Math.Round(percentual * valor)) / 100;
                valorTotalComDesconto = valor - valorDesconto;

                // Exibir a Porcentagem de desconto aplicado, o Valor Total da Venda com desconto e o Valor da Venda sem desconto
                gridPBM.Rows[rowIndex].Cells[ValorDesconto.DataPropertyName].Value = valorDesconto.Formatar("N2"); //Valor Desconto
                gridPBM.Rows[rowIndex].Cells[VlrTotalDesc.DataPropertyName].Value = valorTotalComDesconto.Formatar("N2"); //Valor Total Desc
                gridPBM.Rows[rowIndex].Cells[Percentual.DataPropertyName].Value = percentual.Formatar("N2"); //Percentual

                gridPBM.Refresh();
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema(" DescontoPBM - Erro : " + ex.Message);
            }

        }

        /// <summary>
        /// Runs only when leaving a Percentual cell. A value above the configured cap is replaced
        /// with the previous one. A change then either clears the row's approval, in confirmation
        /// mode, or asks for approval on the spot and reverts the value if it is refused. Only an
        /// accepted value reaches DescontoPBM. The finally block ends editing and refocuses the
        /// grid on every path past the column check.
        /// </summary>
        private void GridPBM_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            if (gridPBM.RowCount <= 0)
                return;
            if (gridPBM.Columns[gridPBM.CurrentCell.ColumnIndex].Name != Percentual.DataPropertyName)
                return;

            try
            {
                if (gridPBM.Columns[gridPBM.CurrentCell.ColumnIndex].Name == Percentual.DataPropertyName)
                {
                    try
                    {
                        var percentual = gridPBM[Percentual.DataPropertyName, e.RowIndex].Value.ToDouble();
                        double percDescConfig = gridPBM[PercDescConfig.DataPropertyName, e.RowIndex].Value.ToDouble();

                        if (percentual > percDescConfig)
                        {
                            clsFuncoes.Informacao("Valor do Percentual " + percentual.Formatar("N2") + " não pode ser maior que o Desconto " + percDescConfig.Formatar("N2") + " configurado.");
                            gridPBM[Percentual.DataPropertyName, e.RowIndex].Value = percentualAnterior.Formatar("N2");
                            return;
                        }

                        // Writes the parsed value back as N2 so the cell always shows two
                        // decimals.
                        gridPBM[Percentual.DataPropertyName, gridPBM.CurrentRow.Index].Value = percentual.Formatar("N2");

                        if (clsParametros.DESCONTO_POS_PBM_MOMENTO_SOLICITAR_SENHA)
                        {
                            if (percentual != percentualAnterior)
                            {
                                // Clearing both fields makes the row depend on the single approval
                                // requested in Confirma.
                                gridPBM[CdUsuLiberaPosPbm.DataPropertyName, gridPBM.CurrentRow.Index].Value = 0;
                                gridPBM[DescontoAutorizado.DataPropertyName, gridPBM.CurrentRow.Index].Value = 0;
                            }
                        }
                        else
                        {
                            // An unchanged value skips both the approval request and the
                            // recomputation.
                            if (percentual == percentualAnterior)
                                return;

                            var objUsuario = new Usuario(Objetos.clsObjetos.CN);
                            bool descontoLiberado = objUsuario.AutorizacaoUsuarios(MovimentoCaixa.lngCdUsu, enumOutrosProcedimentos.PermitirAlteraDescontoPosPBM, true, false, true);
                            long cdUsuliberacao = objUsuario.UsuarioAutorizacao;
                            cdUsuliberacao = (cdUsuliberacao == 0) ? MovimentoCaixa.lngCdUsu : cdUsuliberacao;

                            gridPBM[DescontoAutorizado.DataPropertyName, e.RowIndex].Value = (descontoLiberado) ? 1 : 0;
                            gridPBM[CdUsuLiberaPosPbm.DataPropertyName, e.RowIndex].Value = cdUsuliberacao;
                            if (!descontoLiberado)
                            {
                                gridPBM[CdUsuLiberaPosPbm.DataPropertyName, e.RowIndex].Value = 0;
                                gridPBM[Percentual.DataPropertyName, e.RowIndex].Value = percentualAnterior.Formatar("N2");
                                return;
                            }
                        }

                        DescontoPBM(e.RowIndex);
                    }
                    catch (Exception ex)
                    {
                        clsFuncoes.LogSistema("GridPBM_CellValidated" + ex.Message);
                    }
                }
            }
            finally
            {
                gridPBM.EndEdit();
                gridPBM.Refresh();
                gridPBM.Focus();
            }
        }
        #endregion

        /// <summary>
        /// Does what F2 does in the form's key handler.
        /// </summary>
        private void Button1_Click(object sender, EventArgs e)
        {
            if (Confirma())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// The grid reuses its editing TextBox, so each handler is removed before being added to
        /// keep it from firing once per edit session.
        /// </summary>
        private void GridPBM_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control is DataGridViewTextBoxEditingControl textBoxControl)
            {
                textBoxControl.KeyPress -= GridPBM_KeyPress;
                textBoxControl.KeyPress += GridPBM_KeyPress;

                textBoxControl.KeyDown -= GridPBM_KeyDown;
                textBoxControl.KeyDown += GridPBM_KeyDown;
            }
        }

        /// <summary>
        /// Only the Percentual column is filtered. A comma or period is rejected when the text
        /// being edited already holds a comma, which allows one decimal separator, and every other
        /// key goes to clsFuncoes.SoNumeros with ConvertePontoVirgula.
        /// </summary>
        private void GridPBM_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (gridPBM.Columns[gridPBM.CurrentCell.ColumnIndex].Name == Percentual.DataPropertyName)
            {
                if (e.KeyChar == ',' || e.KeyChar == '.')
                {
                    if (!gridPBM.CurrentCell.Selected && gridPBM[Percentual.DataPropertyName, gridPBM.CurrentRow.Index].EditedFormattedValue.ToString().Contains(","))
                    {
                        e.Handled = true;
                        return;
                    }

                    if ((gridPBM.CurrentCell.Selected && gridPBM[Percentual.DataPropertyName, gridPBM.CurrentRow.Index].EditedFormattedValue.ToString().Contains(",")))
                    {
                        e.Handled = true;
                        return;
                    }
                }
                clsFuncoes.SoNumeros(e, enumVirgulaPonto.ConvertePontoVirgula);
            }

        }

        /// <summary>
        /// F10 toggles every row: if all rows are marked they are all cleared, otherwise all are
        /// marked (with 3 rows and 2 marked, all 3 become marked). A cell in edit mode on the
        /// checkbox or percentage column is first moved to a neighbouring cell, which ends editing
        /// so the values read next are committed.
        /// </summary>
        private void GridPBM_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F10)
            {
                try
                {
                    if (gridPBM.RowCount > 0)
                    {
                        if (gridPBM.CurrentCell.IsInEditMode)
                        {
                            if (gridPBM.Columns[gridPBM.CurrentCell.ColumnIndex].Name == Selecao.DataPropertyName)
                            {
                                gridPBM.CurrentCell = gridPBM.Rows[gridPBM.CurrentCell.RowIndex].Cells[Produto.DataPropertyName];
                            }
                            else if (gridPBM.Columns[gridPBM.CurrentCell.ColumnIndex].Name == Percentual.DataPropertyName)
                            {
                                gridPBM.CurrentCell = gridPBM.Rows[gridPBM.CurrentCell.RowIndex].Cells[ValorDesconto.DataPropertyName];
                            }
                        }

                        var listaMarcados = gridPBM.Rows.Cast<DataGridViewRow>().Where(r => r.Cells[Selecao.DataPropertyName].Value.ToBool());
                        var setarTodosMarcados = true;
                        if (listaMarcados.Count() == gridPBM.Rows.Count)
                            setarTodosMarcados = false;

                        foreach (DataGridViewRow dr in gridPBM.Rows)
                        {
                            dr.Cells[Selecao.DataPropertyName].Value = setarTodosMarcados;
                            MudaCorLinhaSelecionada(setarTodosMarcados, dr.Index);
                        }
                    }
                }
                catch (Exception ex)
                {
                    clsFuncoes.LogSistema("GridPBM_KeyDown" + ex.Message);
                }
            }

        }

        /// <summary>
        /// Stores the value held on entry, before any edit, as the restore point CellValidated
        /// uses.
        /// </summary>
        private void GridPBM_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (gridPBM.RowCount <= 0)
                return;
            if (gridPBM.Columns[gridPBM.CurrentCell.ColumnIndex].Name != Percentual.DataPropertyName)
                return;

            percentualAnterior = gridPBM[Percentual.DataPropertyName, e.RowIndex].Value.ToDouble();
        }

        /// <summary>
        /// Releases the designer container's components before the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: one group box holds the title label, the F10 hint, the grid and two
        /// buttons at almost the same position. The grid's four key columns (code and the two
        /// authorization fields, plus the reimbursement value) are hidden. Only Selecao and
        /// Percentual are editable. Only button1 is wired to Confirma.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle estiloLinhasAlternadas = new DataGridViewCellStyle();
            DataGridViewCellStyle estiloCabecalhoColunas = new DataGridViewCellStyle();
            DataGridViewCellStyle estiloPadraoCelulas = new DataGridViewCellStyle();
            DataGridViewCellStyle estiloCabecalhoLinhas = new DataGridViewCellStyle();
            DataGridViewCellStyle estiloLinhas = new DataGridViewCellStyle();
            DataGridViewCellStyle estiloSelecao = new DataGridViewCellStyle();
            DataGridViewCellStyle estiloPercDescConfig = new DataGridViewCellStyle();
            DataGridViewCellStyle estiloPercentual = new DataGridViewCellStyle();
            DataGridViewCellStyle estiloValorDesconto = new DataGridViewCellStyle();
            groupBox5 = new GroupBox();
            lblLiberacao = new Label();
            lblMarcar = new Label();
            lblTextoExplicativo = new Label();
            gridPBM = new DataGridView();
            Selecao = new DataGridViewCheckBoxColumn();
            Codigo = new DataGridViewTextBoxColumn();
            Produto = new DataGridViewTextBoxColumn();
            PercDescConfig = new DataGridViewTextBoxColumn();
            Percentual = new DataGridViewTextBoxColumn();
            ValorDesconto = new DataGridViewTextBoxColumn();
            VlrAtualItem = new DataGridViewTextBoxColumn();
            VlrTotalDesc = new DataGridViewTextBoxColumn();
            CdUsuLiberaPosPbm = new DataGridViewTextBoxColumn();
            DescontoAutorizado = new DataGridViewTextBoxColumn();
            dblVlrReembolPbm = new DataGridViewTextBoxColumn();
            button1 = new Button();
            btnConfirmar = new Button();
            groupBox5.SuspendLayout();
            ((ISupportInitialize)gridPBM).BeginInit();
            SuspendLayout();
            // 
            // groupBox5
            // 
            groupBox5.BackColor = SystemColors.InactiveCaption;
            groupBox5.BackgroundImageLayout = ImageLayout.None;
            groupBox5.Controls.Add(lblLiberacao);
            groupBox5.Controls.Add(lblMarcar);
            groupBox5.Controls.Add(lblTextoExplicativo);
            groupBox5.Controls.Add(gridPBM);
            groupBox5.Controls.Add(button1);
            groupBox5.Controls.Add(btnConfirmar);
            groupBox5.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            groupBox5.ForeColor = Color.Navy;
            groupBox5.Location = new Point(2, -6);
            groupBox5.Name = "groupBox5";
            groupBox5.Size = new Size(1011, 425);
            groupBox5.TabIndex = 4;
            groupBox5.TabStop = false;
            // 
            // lblLiberacao
            // 
            lblLiberacao.AutoSize = true;
            lblLiberacao.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblLiberacao.ImageAlign = ContentAlignment.MiddleLeft;
            lblLiberacao.Location = new Point(11, 10);
            lblLiberacao.Name = "lblLiberacao";
            lblLiberacao.Size = new Size(243, 19);
            lblLiberacao.TabIndex = 18;
            lblLiberacao.Text = "Liberação - Produtos Pós PBM";
            // 
            // lblMarcar
            // 
            lblMarcar.ForeColor = Color.Navy;
            lblMarcar.Location = new Point(642, 380);
            lblMarcar.Name = "lblMarcar";
            lblMarcar.Size = new Size(199, 40);
            lblMarcar.TabIndex = 17;
            lblMarcar.Text = "F10 - Marcar/Desmarcar Todos";
            lblMarcar.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblTextoExplicativo
            // 
            lblTextoExplicativo.AutoSize = true;
            lblTextoExplicativo.ForeColor = Color.Navy;
            lblTextoExplicativo.Location = new Point(595, 405);
            lblTextoExplicativo.Name = "lblTextoExplicativo";
            lblTextoExplicativo.Size = new Size(0, 16);
            lblTextoExplicativo.TabIndex = 16;
            // 
            // gridPBM
            // 
            gridPBM.AllowUserToAddRows = false;
            gridPBM.AllowUserToDeleteRows = false;
            gridPBM.AllowUserToResizeColumns = false;
            gridPBM.AllowUserToResizeRows = false;
            estiloLinhasAlternadas.Alignment = DataGridViewContentAlignment.MiddleCenter;
            gridPBM.AlternatingRowsDefaultCellStyle = estiloLinhasAlternadas;
            gridPBM.Anchor = AnchorStyles.Top;
            gridPBM.BackgroundColor = SystemColors.Control;
            gridPBM.BorderStyle = BorderStyle.None;
            gridPBM.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            estiloCabecalhoColunas.Alignment = DataGridViewContentAlignment.MiddleCenter;
            estiloCabecalhoColunas.BackColor = SystemColors.Control;
            estiloCabecalhoColunas.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            estiloCabecalhoColunas.ForeColor = SystemColors.WindowText;
            estiloCabecalhoColunas.SelectionBackColor = SystemColors.Highlight;
            estiloCabecalhoColunas.SelectionForeColor = SystemColors.HighlightText;
            estiloCabecalhoColunas.WrapMode = DataGridViewTriState.True;
            gridPBM.ColumnHeadersDefaultCellStyle = estiloCabecalhoColunas;
            gridPBM.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            gridPBM.Columns.AddRange(new DataGridViewColumn[] {
                Selecao,
                Codigo,
                Produto,
                PercDescConfig,
                Percentual,
                ValorDesconto,
                VlrAtualItem,
                VlrTotalDesc,
                CdUsuLiberaPosPbm,
                DescontoAutorizado,
                dblVlrReembolPbm});
            estiloPadraoCelulas.Alignment = DataGridViewContentAlignment.MiddleCenter;
            estiloPadraoCelulas.BackColor = SystemColors.Window;
            estiloPadraoCelulas.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            estiloPadraoCelulas.ForeColor = Color.Navy;
            estiloPadraoCelulas.NullValue = null;
            estiloPadraoCelulas.SelectionBackColor = SystemColors.Highlight;
            estiloPadraoCelulas.SelectionForeColor = SystemColors.HighlightText;
            estiloPadraoCelulas.WrapMode = DataGridViewTriState.False;
            gridPBM.DefaultCellStyle = estiloPadraoCelulas;
            gridPBM.EnableHeadersVisualStyles = false;
            gridPBM.GridColor = Color.Gray;
            gridPBM.Location = new Point(8, 40);
            gridPBM.Name = "gridPBM";
            estiloCabecalhoLinhas.Alignment = DataGridViewContentAlignment.MiddleCenter;
            estiloCabecalhoLinhas.BackColor = SystemColors.Control;
            estiloCabecalhoLinhas.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            estiloCabecalhoLinhas.ForeColor = SystemColors.WindowText;
            estiloCabecalhoLinhas.SelectionBackColor = SystemColors.Highlight;
            estiloCabecalhoLinhas.SelectionForeColor = SystemColors.HighlightText;
            gridPBM.RowHeadersDefaultCellStyle = estiloCabecalhoLinhas;
            gridPBM.RowHeadersVisible = false;
            gridPBM.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            estiloLinhas.Alignment = DataGridViewContentAlignment.TopCenter;
            gridPBM.RowsDefaultCellStyle = estiloLinhas;
            gridPBM.RowTemplate.Height = 18;
            gridPBM.ShowCellToolTips = false;
            gridPBM.ShowEditingIcon = false;
            gridPBM.Size = new Size(984, 330);
            gridPBM.TabIndex = 5;
            gridPBM.CellContentClick += GridPBM_CellContentClick;
            gridPBM.CellContentDoubleClick += GridPBM_CellContentDoubleClick;
            gridPBM.CellEnter += GridPBM_CellEnter;
            gridPBM.CellValidated += GridPBM_CellValidated;
            gridPBM.EditingControlShowing += GridPBM_EditingControlShowing;
            gridPBM.KeyDown += GridPBM_KeyDown;
            gridPBM.KeyPress += GridPBM_KeyPress;
            // 
            // Selecao
            // 
            Selecao.DataPropertyName = "Selecao";
            estiloSelecao.Alignment = DataGridViewContentAlignment.TopCenter;
            estiloSelecao.NullValue = false;
            Selecao.DefaultCellStyle = estiloSelecao;
            Selecao.HeaderText = "S/N";
            Selecao.MinimumWidth = 40;
            Selecao.Name = "Selecao";
            Selecao.Width = 40;
            // 
            // Codigo
            // 
            Codigo.DataPropertyName = "Codigo";
            Codigo.HeaderText = "Código";
            Codigo.MinimumWidth = 214;
            Codigo.Name = "Codigo";
            Codigo.ReadOnly = true;
            Codigo.Resizable = DataGridViewTriState.True;
            Codigo.Visible = false;
            Codigo.Width = 214;
            // 
            // Produto
            // 
            Produto.DataPropertyName = "Produto";
            Produto.HeaderText = "Produto";
            Produto.MinimumWidth = 40;
            Produto.Name = "Produto";
            Produto.ReadOnly = true;
            Produto.Width = 200;
            // 
            // PercDescConfig
            // 
            PercDescConfig.DataPropertyName = "PercDescConfig";
            estiloPercDescConfig.Alignment = DataGridViewContentAlignment.TopRight;
            estiloPercDescConfig.Format = "d";
            estiloPercDescConfig.NullValue = "Nao Definido";
            PercDescConfig.DefaultCellStyle = estiloPercDescConfig;
            PercDescConfig.HeaderText = "Desconto % configurado";
            PercDescConfig.MinimumWidth = 20;
            PercDescConfig.Name = "PercDescConfig";
            PercDescConfig.ReadOnly = true;
            PercDescConfig.Width = 170;
            // 
            // Percentual
            // 
            Percentual.DataPropertyName = "Percentual";
            estiloPercentual.Alignment = DataGridViewContentAlignment.TopRight;
            estiloPercentual.Format = "d";
            estiloPercentual.NullValue = null;
            Percentual.DefaultCellStyle = estiloPercentual;
            Percentual.HeaderText = "Percentual a ser aplicado";
            Percentual.MinimumWidth = 20;
            Percentual.Name = "Percentual";
            Percentual.Width = 180;
            // 
            // ValorDesconto
            // 
            ValorDesconto.DataPropertyName = "ValorDesconto";
            estiloValorDesconto.Alignment = DataGridViewContentAlignment.TopRight;
            estiloValorDesconto.Format = "N2";
            estiloValorDesconto.NullValue = null;
            ValorDesconto.DefaultCellStyle = estiloValorDesconto;
            ValorDesconto.HeaderText = "Valor do desconto R$";
            ValorDesconto.MinimumWidth = 15;
            ValorDesconto.Name = "ValorDesconto";
            ValorDesconto.ReadOnly = true;
            ValorDesconto.Width = 163;
            // 
            // VlrAtualItem
            // 
            VlrAtualItem.DataPropertyName = "VlrAtualItem";
            VlrAtualItem.HeaderText = "Valor Atual Item";
            VlrAtualItem.Name = "VlrAtualItem";
            VlrAtualItem.ReadOnly = true;
            VlrAtualItem.Width = 130;
            // 
            // VlrTotalDesc
            // 
            VlrTotalDesc.DataPropertyName = "VlrTotalDesc";
            VlrTotalDesc.HeaderText = "Valor Total (Desc)";
            VlrTotalDesc.Name = "VlrTotalDesc";
            // 
            // CdUsuLiberaPosPbm
            // 
            CdUsuLiberaPosPbm.DataPropertyName = "CdUsuLiberaPosPbm";
            CdUsuLiberaPosPbm.HeaderText = "CdUsuLiberaPosPbm";
            CdUsuLiberaPosPbm.Name = "CdUsuLiberaPosPbm";
            CdUsuLiberaPosPbm.Visible = false;
            // 
            // DescontoAutorizado
            // 
            DescontoAutorizado.DataPropertyName = "DescontoAutorizado";
            DescontoAutorizado.HeaderText = "DescontoAutorizado";
            DescontoAutorizado.Name = "DescontoAutorizado";
            DescontoAutorizado.Visible = false;
            // 
            // dblVlrReembolPbm
            // 
            dblVlrReembolPbm.DataPropertyName = "dblVlrReembolPbm";
            dblVlrReembolPbm.HeaderText = "Valor Reemboço PBM";
            dblVlrReembolPbm.Name = "dblVlrReembolPbm";
            dblVlrReembolPbm.Visible = false;
            // 
            // button1
            // 
            button1.DialogResult = DialogResult.None;
            button1.Font = new Font("Arial", 9.75F, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, 0);
            button1.ForeColor = Color.Navy;
            button1.Location = new Point(854, 376);
            button1.Name = "button1";
            button1.Size = new Size(140, 45);
            button1.TabIndex = 12;
            button1.Text = "&Confirma (F2)";
            button1.UseVisualStyleBackColor = true;
            button1.Click += Button1_Click;
            // 
            // btnConfirmar
            // 
            btnConfirmar.DialogResult = DialogResult.Cancel;
            btnConfirmar.Font = new Font("Arial", 9.75F, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, 0);
            btnConfirmar.ForeColor = Color.Navy;
            btnConfirmar.Location = new Point(861, 376);
            btnConfirmar.Name = "btnConfirmar";
            btnConfirmar.Size = new Size(131, 45);
            btnConfirmar.TabIndex = 12;
            btnConfirmar.Text = "&Confirma (F2)";
            btnConfirmar.UseVisualStyleBackColor = true;
            // 
            // frmListaProdutosDescontoPosPbm
            // 
            AutoScaleDimensions = new SizeF(7F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.InactiveCaption;
            ClientSize = new Size(1004, 418);
            ControlBox = false;
            Controls.Add(groupBox5);
            Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            ForeColor = SystemColors.WindowText;
            FormBorderStyle = FormBorderStyle.None;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmListaProdutosDescontoPosPbm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Load += FrmListaProdutosDescontoPosPbm_Load;
            KeyDown += FrmListaProdutosDescontoPosPbm_KeyDown;
            groupBox5.ResumeLayout(false);
            groupBox5.PerformLayout();
            ((ISupportInitialize)gridPBM).EndInit();
            ResumeLayout(false);
        }

        #region Declarar Constantes
        private class ProdutoPbmDesconto
        {
            public bool Selecao { get; set; }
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
    }
}
