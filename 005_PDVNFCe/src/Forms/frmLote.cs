/*
 * Lets the operator split the quantity of one sold item across stock lots and saves each part as a
 * lot record for the current sale. Candidate lots go into LotesPossiveis and the combo box from
 * two sources: lots already saved for this item, which are also put in the grid on Load, and
 * unexpired lots read from est_prod_cpl_lote on Shown. F5 adds or grows a grid row from the typed
 * lot and quantity, F3 can register a new lot, and Delete removes a row; the grid's Qtde column is
 * the only record of what has been assigned. After such changes VerificaQtdeItensComLote compares
 * that sum with the sold quantity and, when they match, calls Confirma, which writes every grid
 * row through UpdateOrInsertClass and closes the form.
 */
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Lote;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.PersistenciaDB.Produtos;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;


namespace PDVNFCe.Forms
{
    /// <summary>
    /// Tela de identificação de lote informado
    /// </summary>
    public class frmLote : frmModelo
    {
        #region Propriedades

        /// <summary>
        /// Candidate lots, matched against typed numbers without regard to case. The same list
        /// object is passed by ref to frmIdentificaLote, so lots it appends show up here, and
        /// AdicionaLoteInformado overwrites Quantidade on the entries it picks.
        /// </summary>
        List<LoteProduto> LotesPossiveis;

        /// <summary>
        /// Quantidade de itens
        /// </summary>
        public double QuantidadeComLoteInformado
        {
            // Recomputed from the grid on every read, so rows added, merged or deleted are
            // reflected with no separate counter to keep in step.
            get { return ObtemQuantidadeItensLoteInformado(); }
        }

        /// <summary>
        /// Produto a ser informado o lote
        /// </summary>
        public PDV_VD_IT Produto;

        private Form _frmOwner;
        /// <summary>
        /// Form utilizado para utilizar o Dialog
        /// </summary>
        public Form FrmOwner
        {
            // Falls back to this form when no owner was assigned. CadastraNovoLote passes the
            // _frmOwner field, not this property, to ShowDialog.
            get
            {
                if (_frmOwner == null)
                    return this;
                return _frmOwner;
            }
            set
            {
                _frmOwner = value;
            }
        }

        #endregion

        #region Eventos

        private IContainer components = null;

        /// <summary>
        /// Contrutor da tela
        /// </summary>
        /// <param name="produto">produto vendido</param>
        public frmLote(PDV_VD_IT produto)
        {
            InitializeComponent();

            ButtonConfirma = true;
            ButtonFecha = false;
            UtilizaLogoMarca = true;
            this.btnConfirma.BackColor = Color.FromArgb(91, 46, 144);
            this.btnConfirma.Size = new System.Drawing.Size(117, 45);
            this.btnConfirma.ForeColor = Color.FromArgb(255, 178, 00);
            this.btnConfirma.Text = "&Confirma (F2)";
            this.btnFechar.BackColor = Color.FromArgb(91, 46, 144);
            this.btnFechar.ForeColor = Color.FromArgb(255, 178, 00);

            clsFuncoes.ControlParent(picPrincipal, lblFormaPgto);
            clsFuncoes.ControlParent(picPrincipal, lblInformacao);
            clsFuncoes.ControlParent(picPrincipal, lblTitulo);

            // Created before any loading; both Load and Shown append to it.
            LotesPossiveis = new List<LoteProduto>();
            Produto = produto;
            this.lblDescProduto.Text = Produto.ds_prod_vd.ToUpper();
            this.lblQtdeVendida.Text = Produto.qt_it.Formatar("N2");
            Limpar();

        }

        /// <summary>
        /// Carrega a lista de lotes possíveis nos itens do ComboBox
        /// </summary>
        private void frmLote_Load(object sender, EventArgs e)
        {
            // Load runs before Shown, so lots already saved for this item are in the grid before
            // CarregaLotes queries stock.
            Limpar();
            PreencheLoteNaGrid();
            grvLoteProd.Focus();

            this.cbNrLote.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.cbNrLote.AutoCompleteSource = AutoCompleteSource.ListItems;
            // Both members point at LoteProduto.Numero because the combo holds LoteProduto
            // objects; lookups elsewhere compare cbNrLote.Text with Numero.
            this.cbNrLote.DisplayMember = "Numero";
            this.cbNrLote.ValueMember = "Numero";

            Show();
            Show();
            this.Activate();
            Application.DoEvents();
        }

        /// <summary>
        /// Limpa os campos de quantidade de lote e do combobox
        /// </summary>
        private void Limpar()
        {
            // Keeps the grid on its fixed columns, whose names NrLote and Qtde are used by every
            // cell lookup in this class.
            grvLoteProd.AutoGenerateColumns = false;
            cbNrLote.SelectedValue = null;
            cbNrLote.Text = string.Empty;
            txtQtde.Text = "0,00";
            cbNrLote.Focus();
        }

        /// <summary>
        /// Carrega os lotes cadastrados dentro da validade
        /// </summary>
        private void CarregaLotes()
        {
            StringBuilder cmd = new StringBuilder();
            DataSet ds = new DataSet();
            // When VALIDA_QTDE_LOTE is set, rows with zero or negative quantity are dropped before
            // the sum.
            bool ValidarQuantidadeLote = clsParametros.VALIDA_QTDE_LOTE;
            Limpar();
            cmd.Clear();
            {
                cmd.Append(" SELECT cd_lote, sum(qtde_lote) as qtde_lote, dt_fabr, dt_valid, nr_lote");
                cmd.Append(" FROM est_prod_cpl_lote");
                cmd.Append(" WHERE cd_emp = " + clsObjetos.intCdEmp);
                cmd.Append(" AND cd_filial = " + clsObjetos.intCdFilial);
                // Only lots valid today or later; the result is ordered by earliest expiry, then
                // by larger summed quantity.
                cmd.Append(" AND (dt_valid >= now()::date)");
                if (ValidarQuantidadeLote == true)
                {
                    cmd.Append(" AND qtde_lote > 0");
                }
                cmd.Append(" AND cd_prod = " + Produto.cd_prod);
                cmd.Append(" GROUP BY cd_lote, nr_lote, dt_fabr, dt_valid");
                cmd.Append(" ORDER BY dt_valid, qtde_lote DESC");
            }

            // When getReg reports false, the new-lot flow starts at once instead of filling the
            // combo.
            if (!clsObjetos.CN.getReg(ref ds, cmd, 1))
            {
                CadastraNovoLote();
            }
            else
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    LoteProduto lote = new LoteProduto
                    {
                        Codigo = row["cd_lote"].ToLong(),
                        Numero = row["nr_lote"].ToString(),
                        Quantidade = row["qtde_lote"].ToString().Formatar("N3").ToDouble(),
                        Fabricacao = row["dt_fabr"].ToDate(),
                        Validade = row["dt_valid"].ToDate()
                    };

                    LotesPossiveis.Add(lote);
                    cbNrLote.Items.Add(lote);
                }
            }
        }

        /// <summary>
        /// Finaliza a tela
        /// </summary>
        public override void Confirma()
        {
            // Rounding both sides to three decimals keeps float noise out of the comparison, e.g.
            // 0.1 + 0.2 becomes 0.3. Only a shortfall is checked here; ValidaQuntidade refuses
            // entries that would pass the sold quantity.
            if (Math.Round(QuantidadeComLoteInformado, 3) < Math.Round(Produto.qt_it.ToDouble(), 3))
            {
                double faltam = Produto.qt_it.ToDouble() - QuantidadeComLoteInformado;
                // With 5 sold and 3.5 assigned, faltam is 1.5 and the text reads faltam; a
                // remainder of 1 or less reads falta.
                clsFuncoes.Advertencia(String.Format("Informe corretamente o lote de todos os itens vendidos do produto {0}.\nAinda {1} {2}.", Produto.ds_prod_vd.ToUpper(), faltam > 1 ? "faltam" : "falta", faltam));
                this.cbNrLote.Focus();
                return;
            }

            try
            {
                foreach (DataGridViewRow row in grvLoteProd.Rows)
                {
                    // Each grid row must map back to a candidate lot by number to get its code and
                    // dates; the saved quantity comes from the row. On a miss the loop stops with
                    // earlier rows already written.
                    LoteProduto lote = LotesPossiveis.Find(lotePossivel => lotePossivel.Numero.ToUpper() == row.Cells["NrLote"].Value.ToString().ToUpper());
                    if (lote == null)
                    {
                        clsFuncoes.Critica(String.Format("Falha ao salvar o lote de número {0}.", row.Cells["NrLote"].Value.ToString().ToUpper()));
                        return;
                    }

                    // The record is tied to the current sale through Venda.lngCdVd and to the item
                    // through Produto.cd_it.
                    PDV_VD_IT_LOTE loteProduto = new PDV_VD_IT_LOTE
                    {
                        nr_lote = lote.Numero,
                        cd_lote = lote.Codigo.ToLong(),
                        dt_fabr = lote.Fabricacao,
                        qtde_lote = row.Cells["Qtde"].Value.ToString().Formatar("N3").ToDouble(),
                        dt_valid = lote.Validade,
                        cd_emp = clsObjetos.intCdEmp,
                        cd_filial = clsObjetos.intCdFilial,
                        cd_it = Produto.cd_it,
                        cd_vd = Venda.lngCdVd
                    };

                    // A failed save of one row shows an error and keeps the screen open.
                    if (!clsObjetos.CN.UpdateOrInsertClass(loteProduto, true, false, true))
                    {
                        clsFuncoes.Critica("Falha ao salvar informações do lote.");
                        return;
                    }
                }
            }
            catch (Exception exp)
            {
                clsFuncoes.Critica("Falha ao salvar informações do lote.");
                clsFuncoes.LogSistema(exp.Message, false, false);
                return;
            }

            // The form is disposed and closed after the loop once every row was saved.
            base.Dispose();
            Close();
        }

        /// <summary>
        /// Evento do teclado dentro do grid
        /// </summary>
        private void grvLoteProduto_KeyDown(object sender, KeyEventArgs e)
        {
            // The grid blocks user deletion, so this handler is the only way to take a row out.
            // The total is then recomputed, which re-enables the combo and quantity box when it no
            // longer matches.
            if (e.KeyCode == Keys.Delete && grvLoteProd.CurrentRow != null && grvLoteProd.CurrentRow.Index >= 0)
            {
                double qtde = grvLoteProd.CurrentRow.Cells["Qtde"].Value.ToString().Formatar("N3").ToDouble();
                grvLoteProd.Rows.Remove(grvLoteProd.CurrentRow);
                VerificaQtdeItensComLote();
                cbNrLote.Focus();
            }
        }

        /// <summary>
        /// Evento de validação dos lotes informados
        /// </summary>
        private bool ValidaNumeroLote()
        {
            // Both sides are upper-cased, so abc matches ABC.
            string numeroLote = cbNrLote.Text.ToUpper();
            bool existe = LotesPossiveis.Find(lote => lote.Numero.ToUpper() == numeroLote) != null;

            if (!existe)
            {
                clsFuncoes.Advertencia("Número de lote inválido.");
                cbNrLote.Focus();
            }
            return existe;
        }

        /// <summary>
        /// Metodo que verifica se a quantidade precisa fechar, ou tem itens faltando serem informados
        /// </summary>
        private bool VerificaQtdeItensComLote()
        {
            // Reaching the exact sold quantity saves and closes at once through Confirma; any
            // other total keeps entry open. Returns true only in the first case.
            if (Math.Round(QuantidadeComLoteInformado, 3) == Math.Round(Produto.qt_it.ToDouble(), 3))
            {
                Confirma();
                return true;
            }
            else
            {
                cbNrLote.Enabled = txtQtde.Enabled = true;
                return false;
            }
        }

        /// <summary>
        /// Metodo que valida quantidade
        /// </summary>
        private bool ValidaQuntidade(double? quantidade = null)
        {
            // Without an argument the typed text is read; a passed value goes through the same
            // three-decimal text round trip.
            if (quantidade == null)
            {
                quantidade = txtQtde.Text.Formatar("N3").ToDouble();
            }
            else
            {
                quantidade = quantidade.ToString().Formatar("N3").ToDouble();
            }

            if (quantidade <= 0)
            {
                clsFuncoes.Advertencia("A quatidade informada deve ser maior que zero.");
                return false;
            }

            // Refuses any entry once the total is already complete.
            if (Math.Round(QuantidadeComLoteInformado, 3) == Math.Round(Produto.qt_it.ToDouble(), 3))
            {
                clsFuncoes.Advertencia("A quantidade de itens vendidos deste produto já foi atingida.");
                return false;
            }

            // Example: 5 sold, 3 assigned; 2.5 gives 5.5 and is refused, 2 gives exactly 5 and is
            // accepted.
            if (Math.Round(quantidade.Value + QuantidadeComLoteInformado, 3) > Math.Round(Produto.qt_it.ToDouble(), 3))
            {
                clsFuncoes.Advertencia(String.Format("Quantidade inválida.\nA quantidade máxima de itens é {0}.", Produto.qt_it.ToString().Formatar("N3")));
                return false;
            }

            return true;
        }
        #endregion

        private void txtQtde_Leave(object sender, EventArgs e)
        {
            // An empty box becomes zero; anything else is reparsed and shown with three decimals.
            if (string.IsNullOrEmpty(txtQtde.Text))
            {
                txtQtde.Text = "0,000";
            }
            else
            {
                txtQtde.Text = txtQtde.Text.ToDouble().Formatar("N3");
            }
        }

        private void frmLote_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter is swallowed and only moves focus to the confirm button.
                e.SuppressKeyPress = true;
                btnConfirma.Focus();
            }

            else if (e.KeyCode == Keys.Escape)
            {
                // Escape is swallowed and sets the inherited ignoraESC flag.
                e.SuppressKeyPress = true;
                e.Handled = true;
                ignoraESC = true;
            }

            else if (e.KeyCode == Keys.F2)
            {
                Confirma();
            }

            else if (e.KeyCode == Keys.F3)
            {
                CadastraNovoLote();
            }

            else if (e.KeyCode == Keys.F5)
            {
                AdicionaLoteInformado();
            }
        }

        /// <summary>
        /// Runs on F3 and when the stock query reports false. It first confirms if the total is
        /// already complete, and opens frmIdentificaLote only while the combo holds no lots.
        /// </summary>
        private void CadastraNovoLote()
        {
            Limpar();
            bool adicionado = VerificaQtdeItensComLote();
            if (adicionado)
                return;


            if (cbNrLote.Items.Count > 0)
            {
                return;
            }

            // The dialog receives the product and the shared list by ref; the lot it leaves last
            // in the list is taken as the new one.
            frmIdentificaLote frmIdLotePro = new frmIdentificaLote(ref Produto, ref LotesPossiveis);
            frmIdLotePro.ShowDialog(_frmOwner);
            frmIdLotePro = null;

            if (LotesPossiveis.Count > 0)
            {
                LoteProduto lote = LotesPossiveis[LotesPossiveis.Count - 1];
                // Nothing new when the combo already has as many entries as the list, or when its
                // last entry carries the same number.
                if (cbNrLote.Items.Count == LotesPossiveis.Count)
                    return;

                if (cbNrLote.Items.Count > 0)
                {
                    LoteProduto itemCb = (LoteProduto)cbNrLote.Items[cbNrLote.Items.Count - 1];
                    if (itemCb.Numero == lote.Numero)
                        return;
                }
                cbNrLote.Items.Add(lote);

                double temp2 = QuantidadeComLoteInformado.Formatar("N3").ToDouble() + lote.Quantidade.Formatar("N3").ToDouble();
                // A quantity that fits goes straight into the grid, which may complete the item
                // and confirm; otherwise the lot is selected so the operator types a smaller
                // amount.
                if (!ValidaQuntidade(lote.Quantidade))
                {
                    cbNrLote.SelectedIndex = cbNrLote.Items.Count - 1;
                    txtQtde.Focus();
                }
                else
                    AdicionaLoteNaGrid(lote);

            }
        }

        private void AdicionaLoteInformado()
        {
            try
            {
                // Number and quantity are both checked before anything changes.
                if (!ValidaNumeroLote())
                    return;

                if (!ValidaQuntidade())
                    return;

                double qtde = txtQtde.Text.Formatar("N3").ToDouble();
                LoteProduto lote = new LoteProduto();
                // The found entry is the same object the combo holds, so setting Quantidade here
                // changes the candidate itself.
                lote = LotesPossiveis.Find(l => l.Numero.ToUpper() == cbNrLote.Text.ToUpper());
                lote.Quantidade = qtde;

                bool loteIgual = false;
                // A number already in the grid grows that row instead of adding a second one; e.g.
                // a row at 2,000 plus 1,5 typed becomes 3,500.
                foreach (DataGridViewRow row in grvLoteProd.Rows)
                {
                    double qtdelote = row.Cells["Qtde"].Value.ToString().Formatar("N3").ToDouble();
                    if (row.Cells["NrLote"].Value.ToString().ToUpper() == cbNrLote.Text.ToUpper())
                    {
                        row.Cells["Qtde"].Value = (qtde + qtdelote).Formatar("N3");
                        loteIgual = true;
                        break;
                    }
                }

                // New rows go through AdicionaLoteNaGrid, which checks the total and clears the
                // fields; the merge path does both itself.
                if (!loteIgual)
                    AdicionaLoteNaGrid(lote, true);
                else
                {
                    VerificaQtdeItensComLote();
                    Limpar();
                }
            }
            catch (Exception exp)
            {
                // Failures are only logged with their stack trace; no message is shown.
                clsFuncoes.LogSistema(exp.StackTrace, false, false);
            }
        }

        private void PreencheLoteNaGrid()
        {
            DataSet ds = new DataSet();
            Produto produto = new Produto(clsObjetos.CN);
            // Reads lots already recorded for this sale item, so a reopened screen starts with its
            // earlier split.
            produto.ObtemLotesItemVenda(ref ds, clsObjetos.intCdEmp, clsObjetos.intCdFilial, Venda.lngCdVd, Produto.cd_it);

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                LoteProduto lote = new LoteProduto
                {
                    Codigo = row["cd_lote"].ToLong(),
                    Numero = row["nr_lote"].ToString(),
                    Fabricacao = row["dt_fabr"].ToDate(),
                    Quantidade = row["qtde_lote"].ToString().Formatar("N3").ToDouble(),
                    Validade = row["dt_valid"].ToDate()
                };
                // Added without the total check, so a complete earlier split does not confirm
                // while the form is still loading.
                AdicionaLoteNaGrid(lote, false, true);
                LotesPossiveis.Add(lote);
                cbNrLote.Items.Add(lote);
            }
        }

        private void AdicionaLoteNaGrid(LoteProduto loteProduto, bool limparCampos = false, bool NaoVerificarQuantidade = false)
        {
            if (loteProduto != null)
            {
                // With rows present the new one goes before the last row: [A, B] plus C gives [A,
                // C, B]; an empty grid inserts at 0.
                int insIndex = grvLoteProd.Rows.Count > 0 ? grvLoteProd.Rows.Count - 1 : 0;
                grvLoteProd.Rows.Insert(insIndex, new object[] {
                    loteProduto.Numero,
                    loteProduto.Quantidade.Formatar("N3"),
                    loteProduto.Fabricacao.ToString("dd/MM/yyyy"),
                    loteProduto.Validade.ToString("dd/MM/yyyy")
                });
            }

            if (!NaoVerificarQuantidade)
            {
                VerificaQtdeItensComLote();
            }

            if (limparCampos)
            {
                Limpar();
            }
        }

        private void frmLote_Shown(object sender, EventArgs e)
        {
            CarregaLotes();
        }

        private double ObtemQuantidadeItensLoteInformado()
        {
            double valor = 0;
            // An empty grid gives 0. Each cell holds text, parsed through the three-decimal
            // format.
            foreach (DataGridViewRow row in grvLoteProd.Rows)
            {
                valor = valor + row.Cells["Qtde"].Value.ToString().Formatar("N3").ToDouble();
            }
            return valor;
        }

        /// <summary>
        /// Always returns false; within this class the form closes only at the end of Confirma.
        /// </summary>
        public override bool Fechar()
        {
            return false;
        }

        /// <summary>
        /// Releases the component container, then lets the base form dispose the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires Load, Shown and the two KeyDown handlers. The grid is
        /// read-only and forbids user add and delete, so rows change only through this class's
        /// code.
        /// </summary>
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            this.grvLoteProd = new System.Windows.Forms.DataGridView();
            this.NrLote = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Qtde = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Fabricacao = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Validade = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblFormaPgto = new System.Windows.Forms.Label();
            this.lblTitulo = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblDescProduto = new System.Windows.Forms.Label();
            this.lblQtdeVendida = new System.Windows.Forms.Label();
            this.lblInformacao = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.cbNrLote = new System.Windows.Forms.ComboBox();
            this.txtQtde = new System.Windows.Forms.TextBox();
            this.pnlPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).BeginInit();
            this.picPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxModelo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvLoteProd)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.txtQtde);
            this.pnlPrincipal.Controls.Add(this.cbNrLote);
            this.pnlPrincipal.Controls.Add(this.label6);
            this.pnlPrincipal.Controls.Add(this.label5);
            this.pnlPrincipal.Controls.Add(this.label4);
            this.pnlPrincipal.Controls.Add(this.lblInformacao);
            this.pnlPrincipal.Controls.Add(this.lblQtdeVendida);
            this.pnlPrincipal.Controls.Add(this.lblDescProduto);
            this.pnlPrincipal.Controls.Add(this.label3);
            this.pnlPrincipal.Controls.Add(this.label2);
            this.pnlPrincipal.Controls.Add(this.lblTitulo);
            this.pnlPrincipal.Controls.Add(this.lblFormaPgto);
            this.pnlPrincipal.Controls.Add(this.grvLoteProd);
            this.pnlPrincipal.Location = new System.Drawing.Point(7, 7);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnFechar, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.picPrincipal, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.grvLoteProd, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblFormaPgto, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblTitulo, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.label2, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.label3, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblDescProduto, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblQtdeVendida, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblInformacao, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.label4, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.label5, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.label6, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnConfirma, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.cbNrLote, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtQtde, 0);
            // 
            // picPrincipal
            // 
            this.picPrincipal.BackColor = System.Drawing.Color.Transparent;
            this.picPrincipal.Controls.Add(this.lblVersao);
            this.picPrincipal.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // btnConfirma
            // 
            this.btnConfirma.Text = "&Confirma (F2)";
            // 
            // lblVersao
            // 
            this.lblVersao.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.lblVersao.Location = new System.Drawing.Point(558, 1);
            this.lblVersao.Text = "Vr: - IP:203.0.113.10";
            // 
            // grvLoteProd
            // 
            this.grvLoteProd.AllowUserToAddRows = false;
            this.grvLoteProd.AllowUserToDeleteRows = false;
            this.grvLoteProd.AllowUserToResizeColumns = false;
            this.grvLoteProd.AllowUserToResizeRows = false;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.Window;
            this.grvLoteProd.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            this.grvLoteProd.BackgroundColor = System.Drawing.Color.White;
            this.grvLoteProd.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.grvLoteProd.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Dosis", 11.25F, System.Drawing.FontStyle.Bold);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grvLoteProd.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.grvLoteProd.ColumnHeadersHeight = 24;
            this.grvLoteProd.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.grvLoteProd.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.NrLote,
            this.Qtde,
            this.Fabricacao,
            this.Validade});
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Dosis", 9.749999F);
            dataGridViewCellStyle8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grvLoteProd.DefaultCellStyle = dataGridViewCellStyle8;
            this.grvLoteProd.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.grvLoteProd.EnableHeadersVisualStyles = false;
            this.grvLoteProd.GridColor = System.Drawing.Color.Gray;
            this.grvLoteProd.Location = new System.Drawing.Point(43, 327);
            this.grvLoteProd.MultiSelect = false;
            this.grvLoteProd.Name = "grvLoteProd";
            this.grvLoteProd.ReadOnly = true;
            this.grvLoteProd.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Dosis", 9.749999F, System.Drawing.FontStyle.Bold);
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grvLoteProd.RowHeadersDefaultCellStyle = dataGridViewCellStyle9;
            this.grvLoteProd.RowHeadersVisible = false;
            this.grvLoteProd.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopCenter;
            this.grvLoteProd.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.grvLoteProd.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grvLoteProd.Size = new System.Drawing.Size(690, 150);
            this.grvLoteProd.TabIndex = 2;
            this.grvLoteProd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grvLoteProduto_KeyDown);
            // 
            // NrLote
            // 
            this.NrLote.DataPropertyName = "nr_lote";
            dataGridViewCellStyle4.Format = "000";
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.Gray;
            this.NrLote.DefaultCellStyle = dataGridViewCellStyle4;
            this.NrLote.FillWeight = 61.54822F;
            this.NrLote.HeaderText = "Nº Lote";
            this.NrLote.Name = "NrLote";
            this.NrLote.ReadOnly = true;
            this.NrLote.Width = 140;
            // 
            // Qtde
            // 
            this.Qtde.DataPropertyName = "qtde_lote";
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.Gray;
            this.Qtde.DefaultCellStyle = dataGridViewCellStyle5;
            this.Qtde.FillWeight = 63.45178F;
            this.Qtde.HeaderText = "Qtde";
            this.Qtde.Name = "Qtde";
            this.Qtde.ReadOnly = true;
            this.Qtde.Width = 140;
            // 
            // Fabricacao
            // 
            this.Fabricacao.DataPropertyName = "dt_fabr";
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.Gray;
            this.Fabricacao.DefaultCellStyle = dataGridViewCellStyle6;
            this.Fabricacao.HeaderText = "Fabricação";
            this.Fabricacao.Name = "Fabricacao";
            this.Fabricacao.ReadOnly = true;
            this.Fabricacao.Width = 205;
            // 
            // Validade
            // 
            this.Validade.DataPropertyName = "dt_valid";
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.Color.Gray;
            this.Validade.DefaultCellStyle = dataGridViewCellStyle7;
            this.Validade.HeaderText = "Validade";
            this.Validade.Name = "Validade";
            this.Validade.ReadOnly = true;
            this.Validade.Width = 205;
            // 
            // lblFormaPgto
            // 
            this.lblFormaPgto.BackColor = System.Drawing.Color.Transparent;
            this.lblFormaPgto.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.lblFormaPgto.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.lblFormaPgto.Location = new System.Drawing.Point(39, 502);
            this.lblFormaPgto.Name = "lblFormaPgto";
            this.lblFormaPgto.Size = new System.Drawing.Size(733, 24);
            this.lblFormaPgto.TabIndex = 3;
            this.lblFormaPgto.Text = "F3-Informar Lote Não Cadastrado              F5-Adicionar à Lista ";
            // 
            // lblTitulo
            // 
            this.lblTitulo.AutoSize = true;
            this.lblTitulo.BackColor = System.Drawing.Color.Transparent;
            this.lblTitulo.Font = new System.Drawing.Font("Dosis", 24F, System.Drawing.FontStyle.Bold);
            this.lblTitulo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.lblTitulo.Location = new System.Drawing.Point(40, 47);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(314, 44);
            this.lblTitulo.TabIndex = 4;
            this.lblTitulo.Text = "Informar Lote Produto";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.White;
            this.label2.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.label2.Location = new System.Drawing.Point(40, 204);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 22);
            this.label2.TabIndex = 5;
            this.label2.Text = "Produto";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.White;
            this.label3.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.label3.Location = new System.Drawing.Point(633, 203);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(97, 22);
            this.label3.TabIndex = 6;
            this.label3.Text = "Qtde Vendida";
            // 
            // lblDescProduto
            // 
            this.lblDescProduto.BackColor = System.Drawing.SystemColors.Window;
            this.lblDescProduto.Font = new System.Drawing.Font("Dosis ExtraBold", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescProduto.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(178)))), ((int)(((byte)(0)))));
            this.lblDescProduto.Location = new System.Drawing.Point(44, 228);
            this.lblDescProduto.Name = "lblDescProduto";
            this.lblDescProduto.Size = new System.Drawing.Size(581, 18);
            this.lblDescProduto.TabIndex = 7;
            this.lblDescProduto.Text = "Descricao do produto";
            // 
            // lblQtdeVendida
            // 
            this.lblQtdeVendida.BackColor = System.Drawing.SystemColors.Window;
            this.lblQtdeVendida.Font = new System.Drawing.Font("Dosis ExtraBold", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQtdeVendida.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(178)))), ((int)(((byte)(0)))));
            this.lblQtdeVendida.Location = new System.Drawing.Point(637, 228);
            this.lblQtdeVendida.Name = "lblQtdeVendida";
            this.lblQtdeVendida.Size = new System.Drawing.Size(76, 18);
            this.lblQtdeVendida.TabIndex = 8;
            this.lblQtdeVendida.Text = "Qtde";
            // 
            // lblInformacao
            // 
            this.lblInformacao.AutoSize = true;
            this.lblInformacao.BackColor = System.Drawing.Color.Transparent;
            this.lblInformacao.Font = new System.Drawing.Font("Dosis", 13F, System.Drawing.FontStyle.Bold);
            this.lblInformacao.ForeColor = System.Drawing.Color.Red;
            this.lblInformacao.Location = new System.Drawing.Point(47, 145);
            this.lblInformacao.Name = "lblInformacao";
            this.lblInformacao.Size = new System.Drawing.Size(661, 24);
            this.lblInformacao.TabIndex = 9;
            this.lblInformacao.Text = "Indique corretamente as informações do lote de CADA ITEM para prosseguir com a ve" +
    "nda.";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.White;
            this.label4.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.label4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.label4.Location = new System.Drawing.Point(40, 300);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(125, 22);
            this.label4.TabIndex = 10;
            this.label4.Text = "Lotes Informados";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.White;
            this.label5.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.label5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.label5.Location = new System.Drawing.Point(41, 251);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(58, 22);
            this.label5.TabIndex = 11;
            this.label5.Text = "Nº Lote";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.White;
            this.label6.Font = new System.Drawing.Font("Dosis", 12F, System.Drawing.FontStyle.Bold);
            this.label6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(46)))), ((int)(((byte)(144)))));
            this.label6.Location = new System.Drawing.Point(187, 251);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 22);
            this.label6.TabIndex = 12;
            this.label6.Text = "Qtde";
            // 
            // cbNrLote
            // 
            this.cbNrLote.FormattingEnabled = true;
            this.cbNrLote.Location = new System.Drawing.Point(44, 273);
            this.cbNrLote.Name = "cbNrLote";
            this.cbNrLote.Size = new System.Drawing.Size(121, 21);
            this.cbNrLote.TabIndex = 15;
            // 
            // txtQtde
            // 
            this.txtQtde.Location = new System.Drawing.Point(188, 273);
            this.txtQtde.Name = "txtQtde";
            this.txtQtde.Size = new System.Drawing.Size(100, 20);
            this.txtQtde.TabIndex = 16;
            this.txtQtde.Leave += new System.EventHandler(this.txtQtde_Leave);
            // 
            // frmLote
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ButtonConfirma = true;
            this.ClientSize = new System.Drawing.Size(831, 631);
            this.Name = "frmLote";
            this.Load += new System.EventHandler(this.frmLote_Load);
            this.Shown += new System.EventHandler(this.frmLote_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmLote_KeyDown);
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).EndInit();
            this.picPrincipal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxModelo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvLoteProd)).EndInit();
            this.ResumeLayout(false);
        }

        private DataGridView grvLoteProd;
        private Label lblFormaPgto;
        private Label lblQtdeVendida;
        private Label lblDescProduto;
        private Label label3;
        private Label label2;
        private Label lblTitulo;
        private Label lblInformacao;
        private Label label6;
        private Label label5;
        private Label label4;
        private TextBox txtQtde;
        private ComboBox cbNrLote;
        /// <summary>
        /// The names NrLote and Qtde are the keys used by row.Cells lookups; renaming these columns
        /// breaks those lookups.
        /// </summary>
        private DataGridViewTextBoxColumn NrLote;
        private DataGridViewTextBoxColumn Qtde;
        private DataGridViewTextBoxColumn Fabricacao;
        private DataGridViewTextBoxColumn Validade;
    }
}
