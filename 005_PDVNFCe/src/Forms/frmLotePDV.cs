/*
 * Lets the operator scan lot numbers for one sale item, count how many units come from each lot,
 * and save those lots against the current sale. On load the grid is filled from
 * Program.LotesRecuperados. Each Enter in the lot box checks the typed lot against the database,
 * then either raises the count of a matching row or adds a new row with count 1. Escape, F2 or the
 * confirm button compare the grid total with the item quantity and warn when they differ. They
 * then call Confirma, which reloads the valid lots and writes one PDV_VD_IT_LOTE record per grid
 * row. Clicking a row shows the delete button, which removes that lot from the database and the
 * grid.
 */
#region USINGS

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;

#endregion

namespace PDVNFCe.Forms
{
    public partial class frmLotePDV : Form
    {
        #region VARIAVEIS

        /// <summary>
        /// VARIAVEIS
        /// </summary>
        private string lote = "";
        /// <summary>
        /// lote and qtde hold the lot number and count of the last clicked row; btnDeletar_Click
        /// reads them to build its delete filter.
        /// </summary>
        private int qtde = 0;
        /// <summary>
        /// Filled by ValidaLoteProduto and PreencheLotesPossiveis from the same query; Confirma
        /// looks up grid rows in it by lot number.
        /// </summary>
        public List<Lote.LoteProduto> LotesPossiveis;
        /// <summary>
        /// The sale item whose qt_it sets how many lot units must be entered, and whose cd_prod and
        /// cd_it key the queries and the saved rows.
        /// </summary>
        public PDV_VD_IT Produto;

        #endregion

        #region CONSTRUTOR

        /// <summary>
        /// Construtor
        /// </summary>
        public frmLotePDV(PDV_VD_IT produto)
        {
            InitializeComponent();

            this.LotesPossiveis = new List<Lote.LoteProduto>();

            this.Produto = produto;
        }

        #endregion CONSTRUTOR

        #region FUNCOES

        /// <summary>
        /// Formata posiçoes e tamanhos das colunas do DataGridView
        /// </summary>
        private void FormatarDG()
        {
            // Reapplies the same widths the designer sets, after rows have been added or changed.
            gridLote.Columns[0].Width = 200;
            gridLote.Columns[1].Width = 50;
        }

        #endregion FUNCOES

        #region EVENTOS

        /// <summary>
        /// Evento de carregamento do formulario
        /// </summary>
        private void frmLotePDV_Load(object sender, EventArgs e)
        {
            // Clears any binding so rows can be added directly, because DataGridView rejects
            // Rows.Add while a DataSource is bound.
            gridLote.DataSource = null;
            
            // Restores lots entered earlier for this item, then applies the column widths.
            PreencherLoteNaGrid();

            FormatarDG();
        }

        /// <summary>
        /// Evento KeyDown do campo Lote
        /// </summary>
        private void txtLote_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter registers one unit of the typed lot and then empties the box for the next
            // scan.
            if (e.KeyValue.Equals((int)Keys.Enter))
            {
                ImplementaQtdeItensComLote();

                Limpar();
            }

            // Escape follows the same flow as F2 and the confirm button. When the totals match it
            // finishes directly. Otherwise it asks first, with No as the default, before leaving
            // with a partial count.
            if (e.KeyValue.Equals((int)Keys.Escape))
            {
                if (ValidaQuntidadeLoteInserida())
                {
                    Confirma();
                }
                else
                {
                    var result =
                    MessageBox.Show(
                        "Quantidade de lotes informados difere a quantidade do produto vendido" +
                        "\nVocê poderá voltar ao PDV, mas não poderá fechar a venda" +
                        "\nsem bipar todos os lotes." +
                        "\nDESEJA REALMENTE VOLTAR AO PDV?",
                        "Alerta", MessageBoxButtons.YesNo,
                            MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);

                    if (result == DialogResult.Yes)
                    {
                        Confirma();
                    }
                    else
                    {
                        txtLote.Focus();
                    }
                }

            }

            if (e.KeyCode == Keys.F2)
            {

                if (ValidaQuntidadeLoteInserida())
                {
                    Confirma();
                }
                else
                {
                    var result =
                        MessageBox.Show(
                            "Quantidade de lotes informados difere a quantidade do produto vendido" +
                            "\nVocê poderá voltar ao PDV, mas não poderá fechar a venda" +
                            "\nsem bipar todos os lotes." +
                            "\nDESEJA REALMENTE VOLTAR AO PDV?",
                            "Alerta", MessageBoxButtons.YesNo,
                            MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);

                    if (result == DialogResult.Yes)
                    {
                        Confirma();
                    }
                    else
                    {
                        txtLote.Focus();
                    }
                }
            }

        }

        /// <summary>
        /// Limpa campos
        /// </summary>
        private void Limpar()
        {
            txtLote.Text = "";
            FormatarDG();
            txtLote.Focus();
        }

        /// <summary>
        /// Implementa a quantidade de itens com Lote
        /// </summary>
        private void ImplementaQtdeItensComLote()
        {   
            // Sums column 1 over the rows whose count cell is not empty. Example: qt_it 3 with
            // rows counting 2 and 1 sums to 3, so the scan is refused with a warning.
            double quantidadeItem = this.Produto.qt_it;
            double quantidadeRegistrada = 0;

            foreach (var item in gridLote.Rows.Cast<DataGridViewRow>().Where(t => !string.IsNullOrEmpty( t.Cells[1].Value?.ToString())))
            {
                quantidadeRegistrada += Convert.ToDouble(item.Cells[1].Value);
            }

            if(quantidadeRegistrada >= quantidadeItem)
            {
                clsFuncoes.Advertencia($"Você já bipou todos os lotes desse produto.\nA quantidade de lotes a serem bipados é {this.Produto.qt_it.ToString()}.");
                return;
            }

            // Walks the rows from the top. A row whose lot text equals the typed text exactly
            // (case-sensitive, unlike Confirma) gets its count raised by one. Otherwise the first
            // row with no lot value adds a new row with count 1, after database validation. The
            // loop stops at whichever comes first.
            foreach (DataGridViewRow item in gridLote.Rows)
            {
                if ((string)item.Cells[0].Value == txtLote.Text)
                {
                    // Raising the count in place keeps a single row per lot number.
                    var qtde = item.Cells[1].Value.ToInt32();

                    qtde++;

                    item.Cells[1].Value = qtde;

                    break;
                }
                else
                {
                    if (item.Cells[0].Value == null)
                    {
                        AdicionaLoteNaGrid(txtLote.Text, 1);

                        break;
                    }
                    else if (item.Cells[0].Value != item.Cells[0].Value)
                    {
                        AdicionaLoteNaGrid(txtLote.Text, 1);

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Queries this product's lots for the current company and branch that have not passed
        /// their validity date, ordered by validity date. Available quantity is qtde_prod minus
        /// qtde_lote. When VALIDA_QTDE_LOTE is set, only lots with positive qtde_prod are returned.
        /// Returns true at the first row whose nr_lote equals txtLote.Text exactly. Returns false
        /// when the query fails or no row matches. Rows read up to the match are appended to
        /// LotesPossiveis.
        /// </summary>
        private bool ValidaLoteProduto()
        {
            var query             = new StringBuilder();
            var ds                = new DataSet();
            var vendaApenasComEst = clsParametros.VALIDA_QTDE_LOTE;

            query.Clear();
            query.Append(" SELECT\tEPCL.cd_lote, (EPCL.qtde_prod - EPCL.qtde_lote) as qtd_disponivel, dt_fabr, dt_valid, nr_lote");
            query.Append(" FROM EST_PROD_CPL_LOTE AS EPCL NATURAL JOIN ( SELECT CD_PROD, NR_REG_MS FROM EST_PROD WHERE CD_PROD = " + this.Produto.cd_prod.ToString() + ") AS EP");
            query.Append(" WHERE EPCL.CD_EMP = " + clsObjetos.intCdEmp);
            query.Append(" AND EPCL.CD_FILIAL = " + clsObjetos.intCdFilial);
            query.Append(" AND CD_PROD = " + this.Produto.cd_prod.ToString());
            query.Append(" AND EPCL.DT_VALID >= CURRENT_TIMESTAMP");
            if (vendaApenasComEst) { query.Append(" AND EPCL.QTDE_PROD > 0"); }
            query.Append(" ORDER BY EPCL.DT_VALID");

            // getReg fills ds; a false return counts as an invalid lot.
            if (!clsObjetos.CN.getReg(ref ds, query))
            {
                return false;
            }

            foreach (DataRow data in ds.Tables[0].Rows)
            {
                var lote = new Lote.LoteProduto
                {
                    Numero = data["nr_lote"].ToString(),
                    Quantidade = data["qtd_disponivel"].ToDouble(),
                    Fabricacao = data["dt_fabr"].ToDate(),
                    Validade = data["dt_valid"].ToDate(),
                    Codigo = data["cd_lote"].ToLong()
                };

                LotesPossiveis.Add(lote);

                if (txtLote.Text == data["nr_lote"].ToString())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Runs the same query as ValidaLoteProduto but loads every row into LotesPossiveis without
        /// stopping. The available quantity is passed through an N3-formatted string before being
        /// converted. A failed query leaves the list unchanged.
        /// </summary>
        private void PreencheLotesPossiveis()
        {
            var query             = new StringBuilder();
            var ds                = new DataSet();
            var vendaApenasComEst = clsParametros.VALIDA_QTDE_LOTE;

            query.Clear();
            query.Append(" SELECT\tEPCL.cd_lote, (EPCL.qtde_prod - EPCL.qtde_lote) as qtd_disponivel, dt_fabr, dt_valid, nr_lote");
            query.Append(" FROM EST_PROD_CPL_LOTE AS EPCL NATURAL JOIN ( SELECT CD_PROD, NR_REG_MS FROM EST_PROD WHERE CD_PROD = " + this.Produto.cd_prod.ToString() + ") AS EP");
            query.Append(" WHERE EPCL.CD_EMP = " + clsObjetos.intCdEmp);
            query.Append(" AND EPCL.CD_FILIAL = " + clsObjetos.intCdFilial);
            query.Append(" AND CD_PROD = " + this.Produto.cd_prod.ToString());
            query.Append(" AND EPCL.DT_VALID >= CURRENT_TIMESTAMP");
            if (vendaApenasComEst) { query.Append(" AND EPCL.QTDE_PROD > 0"); }
            query.Append(" ORDER BY EPCL.DT_VALID");

            if (clsObjetos.CN.getReg(ref ds, query))
            {
                
                foreach (DataRow data in ds.Tables[0].Rows)
                {
                    var lote = new Lote.LoteProduto
                    {
                        Numero = data["nr_lote"].ToString(),
                        Quantidade = data["qtd_disponivel"].ToString().Formatar("N3").ToDouble(),
                        Fabricacao = data["dt_fabr"].ToDate(),
                        Validade = data["dt_valid"].ToDate(),
                        Codigo = data["cd_lote"].ToLong()
                    };

                    LotesPossiveis.Add(lote);
                }
            }

        }

        /// <summary>
        /// Adiciona o Lote na Grid
        /// </summary>
        private void AdicionaLoteNaGrid(string lote, int qtd)
        {

            // ValidaLoteProduto checks txtLote.Text rather than the lot argument, so callers pass
            // the same text that is in the box.
            if (ValidaLoteProduto())
            {

                gridLote.Rows.Add(lote, qtd.ToString());
            }
            else
            {
                clsFuncoes.Critica($"Lote informado inválido");
            }

        }

        /// <summary>
        /// Valida se a quntidade de lotes inseridos chegou ao limite
        /// </summary>
        /// <returns></returns>
        private bool ValidaQuntidadeLoteInserida()
        {
            // Compares the summed counts with qt_it exactly, so both fewer and more units return
            // false. Example: qt_it 2 with one row counting 2 returns true; a single row counting
            // 1 returns false.
            double quantidadeItem = this.Produto.qt_it;
            double quantidadeRegistrada = 0;

            foreach (var item in gridLote.Rows.Cast<DataGridViewRow>().Where(t => !string.IsNullOrEmpty(t.Cells[1].Value?.ToString())))
            {
                quantidadeRegistrada += Convert.ToDouble(item.Cells[1].Value);
            }

            if (quantidadeRegistrada == quantidadeItem)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Confirma
        /// </summary>
        public void Confirma()
        {
            // Any exception raised while saving is reported to the user and logged, then execution
            // continues to Dispose and Close.
            try
            {
                // Loads the valid lots so each grid row can be turned into a record with its lot
                // code and dates.
                PreencheLotesPossiveis();

                foreach (DataGridViewRow loteProduto in gridLote.Rows)
                {
                    // The first row without a lot value ends the loop, so no rows after it are
                    // saved.
                    if (loteProduto.Cells[0].Value == null)
                    {
                        break;
                    }
                    // Lot numbers are matched case-insensitively by comparing their upper-case
                    // forms.
                    var lotePossivel = this.LotesPossiveis.Find(possivel => possivel.Numero.ToUpper() == loteProduto.Cells[0].Value.ToString().ToUpper());

                    // A grid lot not found among the valid lots shows an error and returns before
                    // Dispose and Close run, so the form stays open. Records already written for
                    // earlier rows remain saved.
                    if (lotePossivel == null)
                    {
                        clsFuncoes.Critica(string.Format("Falha ao salvar o lote de número {0}.", loteProduto.Cells[0].Value.ToString().ToUpper()));

                        return;
                    }

                    // One record per grid row, keyed by company, branch, sale (Venda.lngCdVd) and
                    // item, with the row's scanned count as qtde_lote.
                    var pdv_vd_it_lote = new PDV_VD_IT_LOTE()
                    {
                        nr_lote = lotePossivel.Numero,
                        cd_lote = lotePossivel.Codigo.ToInt32(),
                        dt_fabr = lotePossivel.Fabricacao,
                        qtde_lote = loteProduto.Cells[1].Value.ToString().Formatar("N3").ToDouble(),
                        dt_valid = lotePossivel.Validade,
                        cd_emp = clsObjetos.intCdEmp,
                        cd_filial = clsObjetos.intCdFilial,
                        cd_it = this.Produto.cd_it,
                        cd_vd = Venda.lngCdVd
                    };

                    // A failed save shows an error, but the loop carries on with the next row.
                    if (!clsObjetos.CN.UpdateOrInsertClass(pdv_vd_it_lote, true, false, true))
                    {
                        clsFuncoes.Critica("Falha ao salvar informações do lote.");
                    }
                }

            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Falha ao salvar informações do lote.");
                clsFuncoes.LogSistema(ex.Message, false, false);
            }

            // Reached after a full pass, after row save failures, or after a caught exception.
            Dispose();

            Close();
        }

        /// <summary>
        /// Preenche o Lote na Grid
        /// </summary>
        private void PreencherLoteNaGrid()
        {
            // Entries are read as Lote.LoteProdutoPDV and added to the grid as text in the lot and
            // count columns.
            foreach (Lote.LoteProdutoPDV lote in Program.LotesRecuperados)
            {
                gridLote.Rows.Add(lote.Numero.ToString(),  lote.Quantidade.ToString());
            }
        }

        /// <summary>
        /// Same check and prompt as the Escape and F2 keys in txtLote_KeyDown.
        /// </summary>
        private void btnConfirma_Click(object sender, EventArgs e)
        {
            if (ValidaQuntidadeLoteInserida())
            {
                Confirma();
            }
            else
            {
                var result =
                    MessageBox.Show("Quantidade de lotes informados difere a quantidade do produto vendido" +
                                    "\nVocê poderá voltar ao PDV, mas não poderá fechar a venda" +
                                    "\nsem bipar todos os lotes." +
                                    "\nDESEJA REALMENTE VOLTAR AO PDV?",
                        "Alerta", MessageBoxButtons.YesNo,
                        MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);

                if (result == DialogResult.Yes)
                {
                    Confirma();
                }
                else
                {
                    txtLote.Focus();
                }
            }

        }

        #endregion EVENTOS

        /// <summary>
        /// On Yes, deletes from pdv_vd_it_lote the row that matches company, branch, current sale,
        /// the clicked lot number and count, with single quotes in the lot doubled. It then removes
        /// the current grid row. The button is hidden after either answer, so a row must be clicked
        /// again before the next delete.
        /// </summary>
        private void btnDeletar_Click(object sender, EventArgs e)
        {
            var result =
                  MessageBox.Show("Deseja EXCLUIR o LOTE selecionado?",
                      "Alerta", MessageBoxButtons.YesNo,
                      MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);

            if (result == DialogResult.Yes)
            {
                string deletarlote = $" cd_emp = {clsObjetos.intCdEmp} and cd_filial = {clsObjetos.intCdFilial} and nr_lote = '{(lote ?? "").Replace("'", "''")}' and qtde_lote = {qtde} and cd_vd = {Venda.lngCdVd} ";
                clsObjetos.CN.Delete("pdv_vd_it_lote", deletarlote);

                gridLote.Rows.Remove(gridLote.CurrentRow);
            }

            btnDeletar.Visible = false;
        }

        /// <summary>
        /// When the clicked row's lot or count cell is empty, reading it throws. The warning is
        /// shown and this call does not make the delete button visible.
        /// </summary>
        private void gridLote_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                lote = gridLote.CurrentRow.Cells[0].Value.ToString();
                qtde = gridLote.CurrentRow.Cells[1].Value.ToInt32();

                btnDeletar.Visible = true;

            }
            catch (Exception ex)
            {
                clsFuncoes.Advertencia("Não é possível excluir um lote vazio!" + ex.Message);
            }

        }
    }
}
