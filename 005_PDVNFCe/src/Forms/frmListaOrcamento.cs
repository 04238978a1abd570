/*
 * Lists the open quotes in est_orc for the current company, branch and one issue date, and opens
 * the one the cashier picks in frmOrcamento. Limpar sets the type filter, date and basket box at
 * construction, and Load then runs BuscaOrcamentos, which rebuilds lstOrcamento, binds it to the
 * grid and colors the rows. Grid row indexes are used directly as indexes into lstOrcamento, so
 * the list and the bound rows must stay in the same order. Double-click or Enter on a row goes
 * through CarregaOrcamento, which marks the quote, corrects its loyalty card and shows
 * frmOrcamento modally. Typing a basket number opens a quote directly. In both paths this form is
 * hidden while the quote form is open and closes afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using PDVNFCe.BeltaroPromo;
using PDVNFCe.BeltaroPromo.DTO;


namespace PDVNFCe.Forms
{
    public partial class frmListaOrcamento : Forms.frmModelo
    {
        /// <summary>
        /// Row model bound to grvOrcamentos. The designer columns pick CodOrcamento, CpfCgcCliente,
        /// NomeCliente, NrPedidoTelevenda and Valor by DataPropertyName, while Fidelidade, Entrega
        /// and Televenda only drive row colors in DestacaCorOrcamentos.
        /// </summary>
        public class ListaOrcamento
        {
            public long CodOrcamento { get; set; }
            public string CpfCgcCliente { get; set; }
            public string NomeCliente { get; set; }
            public double Valor { get; set; }
            /// <summary>
            /// True when nr_cartao_fidelidade is numeric, so an empty or non-numeric card number
            /// counts as no card.
            /// </summary>
            public bool Fidelidade { get; set; }
            public bool Entrega { get; set; }
            public bool Televenda { get; set; }
            /// <summary>
            /// Zero when the quote has no televendas order; Televenda is derived from the same
            /// column, so the two always agree.
            /// </summary>
            public long NrPedidoTelevenda { get; set; }
            /// <summary>
            /// Uso no PBM Delivery + Entregador
            /// </summary>
            public bool ehPBMDelivery { get; set; }
        }

        #region Variáveis

        /// <summary>
        /// Rebuilt by each BuscaOrcamentos that passes validation; entry i is the quote shown in
        /// grid row i, which CellEnter and CarregaOrcamento rely on.
        /// </summary>
        List<ListaOrcamento> lstOrcamento;
        /// <summary>
        /// Date text captured on entering mskDataMov; Return reloads only when the text differs
        /// from it.
        /// </summary>
        string strDataMovAnt;
        /// <summary>
        /// Filter index at focus entry or after the last successful load; leaving the combo reloads
        /// only when the selection differs from it.
        /// </summary>
        int intTipoOrcAnt;
        /// <summary>
        /// Set before a quote is opened so a second double-click or Enter cannot start another
        /// CarregaOrcamento; cleared only when the code is not positive or opening fails.
        /// </summary>
        bool blnbloqueiateclas;
        /// <summary>
        /// Set from the chosen row once frmOrcamento returns, just before this form closes.
        /// </summary>
        public bool ehPBMDelivery = false;

        #endregion

        #region Construção e Destruição

        /// <summary>
        /// Limpar runs here, before Load, so the filter, date and basket box already hold their
        /// defaults when the first search validates them.
        /// </summary>
        public frmListaOrcamento()
        {
            InitializeComponent();

            // Each legend and info label is passed with picPrincipal to clsFuncoes.ControlParent;
            // the color squares are not.
            clsFuncoes.ControlParent(picPrincipal, lblAtalho);
            clsFuncoes.ControlParent(picPrincipal, lblInfo);
            clsFuncoes.ControlParent(picPrincipal, lblLegFidelidade);
            clsFuncoes.ControlParent(picPrincipal, lblLegEntrega);
            clsFuncoes.ControlParent(picPrincipal, lblLegTelevendas);
            
            Limpar();
        }

        /// <summary>
        /// The first search runs on Load; focus then goes to the basket box when Limpar left it
        /// enabled, otherwise to the grid.
        /// </summary>
        private void frmListaOrcamento_Load(object sender, EventArgs e)
        {
            BuscaOrcamentos();

            if (!txtNrCesta.Enabled)
            {
                grvOrcamentos.Focus();
            }
            else
            {
                txtNrCesta.Focus();
            }
        }

        #endregion

        #region Procedimentos"
        
        /// <summary>
        /// Resets the filter items, date, basket box, info text and grid, then applies the
        /// value-column and basket parameters.
        /// </summary>
        private void Limpar()
        {
            // Read before the items are rebuilt, since the value is used as an index into the four
            // items added below.
            int intOrcDef = clsFuncoes.GetConfig("ParametrosCaixa", "OrcamentoDefault", false).ToInt32();

            cboTipoOrc.Items.Clear();
            cboTipoOrc.Items.Add("Todos");
            cboTipoOrc.Items.Add("Somente Balcão");
            cboTipoOrc.Items.Add("Somente Televendas");
            cboTipoOrc.Items.Add("Somente Televendas Balcão");


            if (intOrcDef > 3) cboTipoOrc.SelectedIndex = 0;
            else cboTipoOrc.SelectedIndex = intOrcDef;

            // Starts from MovimentoCaixa.sDtMovimento in dd/MM/yyyy, the shape the ##/##/#### mask
            // holds.
            mskDataMov.Text = MovimentoCaixa.sDtMovimento.FormatarData("dd/MM/yyyy");
            txtNrCesta.Text = string.Empty;

            lblInfo.Text = string.Empty;

            // Columns come only from the designer, bound by DataPropertyName, so properties such
            // as Fidelidade never appear as columns.
            grvOrcamentos.AutoGenerateColumns = false;
            grvOrcamentos.DataSource = null;
            grvOrcamentos.Refresh();

            // Index 4 is the valor column, the last of the five designer columns.
            if (!clsParametros.MOSTRA_VL_ORC_LST) grvOrcamentos.Columns[4].Visible = false;

            // Without the basket parameter the box stays disabled, which makes Load and
            // picPrincipal_Click send focus to the grid instead.
            if (!clsParametros.FLAG_USA_CESTA)
            {
                txtNrCesta.Enabled = false;
            }
        }
       
        /// <summary>
        /// Validates the filters, queries est_orc for the selected date, maps each row into a new
        /// lstOrcamento, binds it and colors the rows. When validation fails it returns before
        /// touching the list or grid, so the previous result stays shown.
        /// </summary>
        private void BuscaOrcamentos()
        {
            try
            {
                StringBuilder strSQL = new StringBuilder();
                DataSet dsOrcamento = new DataSet();
                if (!Valida()) return;

                // Replaced rather than cleared; if the query then fails, the list stays empty
                // while the grid is unbound.
                lstOrcamento = new List<ListaOrcamento>();

                Cursor = Cursors.WaitCursor;

                // Unbinding first means a failed query leaves an empty grid rather than stale
                // rows.
                grvOrcamentos.DataSource = null;
                strSQL.Append(" SELECT cd_orc, cgc_cpf, nm_cli, vlr_prod, nr_cartao_fidelidade, nr_ped_televd, tp_orc_entg, tp_orc ");
                strSQL.Append(" FROM est_orc");
                strSQL.Append(" WHERE cd_emp = " + clsObjetos.intCdEmp.ToString());
                strSQL.Append(" AND cd_filial = " + clsObjetos.intCdFilial.ToString());
                strSQL.Append(" AND dt_emi = " + mskDataMov.Text.PreparaData());
                // Only statuses 0 and 3 are listed; CarregaOrcamento writes 3 when a quote is
                // opened and 0 when opening fails, so an opened quote still appears here.
                strSQL.Append(" AND sts_orc in ('0', '3') ");
                // The two excluded type codes come from enumTpOrc through GetHashCode, which for
                // an enum yields its underlying integer value.
                strSQL.Append(" AND tp_orc not in (" + enumTpOrc.PreVD.GetHashCode().ToString() + "," + enumTpOrc.Perdido.GetHashCode().ToString() + ")");

                if (cboTipoOrc.SelectedIndex == 1) //Somente orçamento balcão
                {
                    strSQL.Append(" AND coalesce(nr_ped_televd,0) = 0");
                }
                else if (cboTipoOrc.SelectedIndex == 2)  //Somente orçamento televendas
                {
                    strSQL.Append(" AND coalesce(nr_ped_televd,0) > 0");
                }
                else if (cboTipoOrc.SelectedIndex == 3)  //Somente orçamento televendas Balcão 
                {
                    // Index 3 narrows index 2 further to rows whose entrega_balcao casts to 1.
                    strSQL.Append(" AND coalesce(nr_ped_televd,0) > 0 and cast(entrega_balcao as integer) = 1");
                }


                // Sorted by client name, then code; binding a List does not re-sort, which keeps
                // row i aligned with lstOrcamento[i].
                strSQL.Append(" ORDER BY nm_cli, cd_orc");

                // On a failed read the method returns without updating intTipoOrcAnt or coloring,
                // leaving the grid empty.
                if (!clsObjetos.CN.getReg(ref dsOrcamento, strSQL, 1))
                {
                    Cursor = Cursors.Default;
                    return;
                }

                foreach (DataRow dRow in dsOrcamento.Tables[0].Rows)
                {
                    ListaOrcamento objCarregaListaOrcamento = new ListaOrcamento();

                    objCarregaListaOrcamento.CodOrcamento = dRow["cd_orc"].ToLong();
                    // The document number is stored already masked by clsFuncoes.MascaraCNPJCPF,
                    // ready for display.
                    objCarregaListaOrcamento.CpfCgcCliente = clsFuncoes.MascaraCNPJCPF(dRow["cgc_cpf"].ToString());
                    objCarregaListaOrcamento.NomeCliente = dRow["nm_cli"].ToString();
                    objCarregaListaOrcamento.Valor = dRow["vlr_prod"].ToDouble();
                    objCarregaListaOrcamento.Fidelidade = (dRow["nr_cartao_fidelidade"].IsNumeric() ? true : false);
                    // Any positive tp_orc_entg marks the quote for delivery.
                    objCarregaListaOrcamento.Entrega = (dRow["tp_orc_entg"].ToInt32() > 0 ? true : false);
                    objCarregaListaOrcamento.Televenda = (dRow["nr_ped_televd"].ToLong() > 0 ? true : false);
                    objCarregaListaOrcamento.NrPedidoTelevenda = dRow["nr_ped_televd"].ToLong();
                    // Compares tp_orc with the PbmDelivery enum value; the flag is later passed to
                    // frmOrcamento.
                    objCarregaListaOrcamento.ehPBMDelivery = (dRow["tp_orc"].ToInt32() == enumTpOrc.PbmDelivery.GetHashCode() ? true : false);

                    lstOrcamento.Add(objCarregaListaOrcamento);
                }

                grvOrcamentos.DataSource = lstOrcamento;
                grvOrcamentos.Refresh();
                // Clearing the selection after binding leaves no row highlighted until the user
                // moves into the grid.
                grvOrcamentos.ClearSelection();

                // Recording the index here keeps cboTipoOrc_Leave from reloading again for the
                // filter just applied.
                intTipoOrcAnt = cboTipoOrc.SelectedIndex;

                DestacaCorOrcamentos();

                Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                // Any exception restores the cursor before reporting through clsFuncoes.Critica,
                // so the form does not stay in the busy state.
                Cursor = Cursors.Default;
                clsFuncoes.Critica(ex.Message, ex);
            }
        }

        /// <summary>
        /// Checks the filter first, then the date, focusing the first invalid control; a date
        /// cleared by mskDataMov_Leave fails here.
        /// </summary>
        private Boolean Valida()
        {
            if (cboTipoOrc.SelectedIndex < 0)
            {
                clsFuncoes.Advertencia("Selecione um tipo de orçamento.");
                cboTipoOrc.Focus();
                return false;
            }

            if (!mskDataMov.Text.IsDate())
            {
                clsFuncoes.Advertencia("Data de Movimentação inválida.");
                mskDataMov.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Colors each row from its lstOrcamento entry. Checks run in the order loyalty, delivery,
        /// televendas, and each overwrites the previous color, so a loyalty quote that is also
        /// televendas shows the teal televendas color. Colors are read from the legend squares, so
        /// changing a square's BackColor changes the rows too.
        /// </summary>
        private void DestacaCorOrcamentos()
        {
            // Rows.Count matches lstOrcamento.Count because the grid is bound to that list and
            // does not allow adding rows.
            for (int i = 0; i < grvOrcamentos.Rows.Count; i++)
            {
                if (lstOrcamento[i].Fidelidade)
                {
                    grvOrcamentos.Rows[i].DefaultCellStyle.ForeColor = lblCorFidelidade.BackColor;
                    grvOrcamentos.Rows[i].DefaultCellStyle.Font = new Font(grvOrcamentos.Font, FontStyle.Bold);
                }

                if (lstOrcamento[i].Entrega)
                {
                    grvOrcamentos.Rows[i].DefaultCellStyle.ForeColor = lblCorEntrega.BackColor;
                    grvOrcamentos.Rows[i].DefaultCellStyle.Font = new Font(grvOrcamentos.Font, FontStyle.Bold);
                }

                if (lstOrcamento[i].Televenda)
                {
                    grvOrcamentos.Rows[i].DefaultCellStyle.ForeColor = lblCorTelevendas.BackColor;
                    grvOrcamentos.Rows[i].DefaultCellStyle.Font = new Font(grvOrcamentos.Font, FontStyle.Bold);
                }
            }

            grvOrcamentos.Refresh();
        }

        /// <summary>
        /// F6 reloads with the current filters; F2 and Escape are only logged.
        /// </summary>
        private void frmListaOrcamento_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F2:
                    clsFuncoes.LogSistema("frmListaOrcamento_KeyDown Tecla pressionada na Tela Lista de Atendimentos:  " + e.KeyCode.ToString(), false, false);
                    break;

                case Keys.F6:
                    BuscaOrcamentos();
                    break;

                case Keys.Escape:
                    clsFuncoes.LogSistema("frmListaOrcamento_KeyDown Tecla pressionada na Tela Lista de Atendimentos:  " + e.KeyCode.ToString(), false, false);
                    break;
            }
        }

        /// <summary>
        /// Header double-clicks have RowIndex -1 and are ignored; the lock is set before
        /// CarregaOrcamento so a second click while the quote opens does nothing.
        /// </summary>
        private void grvOrcamentos_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (blnbloqueiateclas) return;

            if (e.RowIndex < 0) return;
            blnbloqueiateclas = true;
            CarregaOrcamento(e.RowIndex);
        }

        private void grvOrcamentos_KeyDown(object sender, KeyEventArgs e)
        {
            if (blnbloqueiateclas) return;


            // Enter opens the current row; with no current row, such as in an empty grid, nothing
            // happens.
            if (e.KeyCode == Keys.Return && grvOrcamentos.CurrentRow != null)
            {
                blnbloqueiateclas = true;
                CarregaOrcamento(grvOrcamentos.CurrentRow.Index);
            }
        }
        

        /// <summary>
        /// Fills in the Beltaro Promo loyalty card on quote Cd_Orc when the quote has no card
        /// number, and only when both Beltaro Promo parameters are on. Any exception is logged and
        /// swallowed, so CarregaOrcamento goes on to open the quote either way.
        /// </summary>
        private void ValidaCorrigeCartaoPromo(Int64 Cd_Orc)
        {
            try
            {
                if (clsParametros.USA_BELTARO_PROMO && clsParametros.BELTARO_PROMO_UTILIZA_FIDELIDADE)
                {
                    #region Procedimento Correção cartão fidelidade

                    //este codigo corrige e coloca o cartao do cliente no orcamento.
                    //Estes codigos duplicados para validar com orcamento novo e antigo.

                    var strSQL = new StringBuilder();
                    DataSet ds = new DataSet();
                    // Read by quote code; a quote that already has a card number matches neither
                    // branch below and is left as is.
                    strSQL.Append("SELECT nr_cartao_fidelidade, cd_cli, cgc_cpf, cd_ctr_glb_tp_fidel_linxpromo, tipo_desconto_beltaro_promo FROM est_orc WHERE cd_orc = " + Cd_Orc.ToString());

                    if (clsObjetos.CN.getReg(ref ds, strSQL, 1))
                    {
                        foreach (DataRow dRow in ds.Tables[0].Rows)
                        {
                            // Old-style quote: no card number and no card type code. The cashier
                            // picks the card, and tipo_desconto_beltaro_promo value 2 is passed to
                            // the picker as a regional card.
                            if (dRow["nr_cartao_fidelidade"].ToString().Trim() == "" && (dRow["cd_ctr_glb_tp_fidel_linxpromo"] == null || dRow["cd_ctr_glb_tp_fidel_linxpromo"].ToInt32() == 0))
                            {
                                //Orcamento antigo vai aqui pois nao tem cd_ctr_glb_tp_fidel_linxpromo
                                bool cartaoEhRegional = false;
                                if (dRow["tipo_desconto_beltaro_promo"].ToString().IsNumeric())
                                {
                                    if (dRow["tipo_desconto_beltaro_promo"].ToLong() == 2) //Verifica se é regional
                                    {
                                        cartaoEhRegional = true;
                                    }
                                }

                                frmSelecionaCartaoFidelidade pSelecionaCartaoFidelidade = new frmSelecionaCartaoFidelidade(dRow["cgc_cpf"].ToString(), dRow["cd_cli"].ToString(), cartaoEhRegional, true);

                                // The picker dialog is shown only when
                                // AutoCorrecaoCarregaOracamentoAbrirTela is true, and
                                // CartaoSelecionado is checked whether or not it was shown.
                                if (pSelecionaCartaoFidelidade.AutoCorrecaoCarregaOracamentoAbrirTela)
                                {
                                    clsFuncoes.Informacao("ATENÇÃO! Será aberto uma nova tela para selecionar o cartão Beltaro Promo correto do cliente.");
                                    pSelecionaCartaoFidelidade.ShowDialog(this);
                                }

                                if (pSelecionaCartaoFidelidade.CartaoSelecionado != null)
                                {
                                    //Alterar no banco somente.
                                    string strfidelideNr;
                                    long lngfidelideCdTpCtr;
                                    dtoCartaoFidelidade pcartaoFidelidade = pSelecionaCartaoFidelidade.CartaoSelecionado;

                                    clsFidelidade objFid = new clsFidelidade();

                                    objFid.GetTipoCartao();

                                    List<dtoTipoCartao> lstTipoCartaoFidelidade = objFid.ListaTiposCartao;
                                    // The card type is matched to the selected card by type name,
                                    // ignoring case.
                                    dtoTipoCartao tipoCartaoSelecionado = lstTipoCartaoFidelidade.Find(x => x.tpCartao.ToUpper() == pcartaoFidelidade.type.ToUpper()
                                  );

                                    // Strips the type prefix only when the card number is longer
                                    // than the prefix and starts with it. Example: prefix 12 with
                                    // card 123456 gives 3456, while card 993456 or card 12 is kept
                                    // whole.
                                    if (tipoCartaoSelecionado.prefixoCartao.Length < pcartaoFidelidade.nr_cartao.Length)
                                    {
                                        if (pcartaoFidelidade.nr_cartao.Substring(0, tipoCartaoSelecionado.prefixoCartao.Length) == tipoCartaoSelecionado.prefixoCartao)
                                        {
                                            //Cartões que no cadastro não colocaram o prefixo (os regionais por exemplo)
                                            strfidelideNr = pcartaoFidelidade.nr_cartao.Remove(0, tipoCartaoSelecionado.prefixoCartao.Length);
                                        }
                                        else
                                        {
                                            //Cartões que no cadastro contem o prefixo.
                                            strfidelideNr = pcartaoFidelidade.nr_cartao;
                                        }
                                    }
                                    else
                                    {
                                        //Cartões que no cadastro contem o prefixo.
                                        strfidelideNr = pcartaoFidelidade.nr_cartao;
                                    }

                                    // The stored type code comes from the matched card type, not
                                    // from the quote row.
                                    lngfidelideCdTpCtr = tipoCartaoSelecionado.codigoCTR;

                                    strSQL.Clear();
                                    // Single quotes in the number are doubled for the SQL literal,
                                    // and a null number is written as empty.
                                    strSQL.AppendFormat("update est_orc set nr_cartao_fidelidade = '{0}', cd_ctr_glb_tp_fidel_linxpromo = {1} where cd_orc = {2} ", (strfidelideNr ?? string.Empty).Replace("'", "''"), lngfidelideCdTpCtr, Cd_Orc);
                                    clsObjetos.CN.ExecutaSQL(strSQL);
                                }
                            }
                            else if (dRow["nr_cartao_fidelidade"].ToString().Trim() == "" && dRow["cd_ctr_glb_tp_fidel_linxpromo"].ToLong() > 0)
                            {
                                //Orcamento novo vai aqui pois tem o código do tipo de cartão.

                                if (!string.IsNullOrEmpty(dRow["cgc_cpf"].ToString())) //Só valida se o cliente tem CPF.
                                {
                                    // Here the quote already names a card type. The card comes
                                    // from the client's Beltaro Promo cards without any dialog,
                                    // provided the document passes ValidaCNPJCPF after non-digits
                                    // are removed.
                                    if (clsFuncoes.ValidaCNPJCPF(clsFuncoes.LimpaNumeros(dRow["cgc_cpf"].ToString()), false))
                                    {
                                        string strfidelideNr;
                                        long lngfidelideCdTpCtr;

                                        CustomerDTO customerBeltaro = new CustomerDTO();

                                        customerBeltaro.cpf = clsFuncoes.LimpaNumeros(dRow["cgc_cpf"].ToString());
                                        customerBeltaro.cd_cli = dRow["cd_cli"].ToString();

                                        clsPromo objPromo = new clsPromo();

                                        objPromo.ConsultaCartoesFidelidade(customerBeltaro);

                                        List<dtoCartaoFidelidade> listaCartoesFidelidade = objPromo.ListaCartoesFidelidades;

                                        clsFidelidade objFid = new clsFidelidade();

                                        objFid.GetTipoCartao();

                                        List<dtoTipoCartao> lstTipoCartao = objFid.ListaTiposCartao;

                                        // The type is found by the code stored on the quote, then
                                        // the client's card of that type is found by type name,
                                        // ignoring case.
                                        dtoTipoCartao tipoCartaoSelecionado = lstTipoCartao.Find(x => x.codigoCTR == dRow["cd_ctr_glb_tp_fidel_linxpromo"].ToLong());

                                        dtoCartaoFidelidade cartaoFidelidadeSelecionado = listaCartoesFidelidade.Find(x => x.type.ToUpper() == tipoCartaoSelecionado.tpCartao.ToUpper());

                                        // Same prefix rule as in the old-style branch above.
                                        if (tipoCartaoSelecionado.prefixoCartao.Length < cartaoFidelidadeSelecionado.nr_cartao.Length)
                                        {
                                            if (cartaoFidelidadeSelecionado.nr_cartao.Substring(0, tipoCartaoSelecionado.prefixoCartao.Length) == tipoCartaoSelecionado.prefixoCartao)
                                            {
                                                //Cartões que no cadastro não colocaram o prefixo (os regionais por exemplo)
                                                strfidelideNr = cartaoFidelidadeSelecionado.nr_cartao.Remove(0, tipoCartaoSelecionado.prefixoCartao.Length);
                                            }
                                            else
                                            {
                                                //Cartões que no cadastro contem o prefixo.
                                                strfidelideNr = cartaoFidelidadeSelecionado.nr_cartao;
                                            }
                                        }
                                        else
                                        {
                                            //Cartões que no cadastro contem o prefixo.
                                            strfidelideNr = cartaoFidelidadeSelecionado.nr_cartao;
                                        }

                                        lngfidelideCdTpCtr = tipoCartaoSelecionado.codigoCTR;

                                        // Logs the type code read from the quote before the update
                                        // below overwrites it.
                                        clsFuncoes.LogSistema("cd_ctr_glb_tp_fidel_linxpromo antes do update: " + dRow["cd_ctr_glb_tp_fidel_linxpromo"].ToLong().ToString(), false, false);

                                        strSQL.Clear();
                                        strSQL.AppendFormat("update est_orc set nr_cartao_fidelidade = '{0}', cd_ctr_glb_tp_fidel_linxpromo = {1} where cd_orc = {2} ", (strfidelideNr ?? string.Empty).Replace("'", "''"), lngfidelideCdTpCtr, Cd_Orc);
                                        clsObjetos.CN.ExecutaSQL(strSQL);


                                    }
                                }
                            }
                        }
                    }
                    #endregion
                }

            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro na rotina: ValidaCorrigeCartaoPromoTrocaPontos. " + ex.Message, false, false);
            }
        }

        /// <summary>
        /// Opens the quote at lstOrcamento[intIndice]. Status 3 is written first, then the loyalty
        /// card is corrected, then frmOrcamento is shown modally while this form is hidden and
        /// disabled. After the dialog closes, this form records ehPBMDelivery and closes itself. A
        /// non-positive code only releases the lock.
        /// </summary>
        private void CarregaOrcamento(int intIndice)
        {
            Orcamento objOrcamento = new Orcamento(clsObjetos.CN);

            try
            {
                if (lstOrcamento[intIndice].CodOrcamento > 0)
                {
                    Cursor = Cursors.WaitCursor;
                    this.Enabled = false;

                    // Written before anything else so the catch below can return the quote to
                    // status 0 if a later step throws.
                    objOrcamento.AlteraStatusOrcamento(lstOrcamento[intIndice].CodOrcamento, 3);

                    ValidaCorrigeCartaoPromo(lstOrcamento[intIndice].CodOrcamento);

                    // The quote form receives the code and the row's ehPBMDelivery flag.
                    frmOrcamento frm = new frmOrcamento(lstOrcamento[intIndice].CodOrcamento, lstOrcamento[intIndice].ehPBMDelivery);

                    this.Visible = false;
                    frm.ShowDialog(this);
                    this.Enabled = true;
                    this.Cursor = Cursors.Default;

                    // Set after the dialog returns and before Close, so the public field reflects
                    // the quote that was opened.
                    ehPBMDelivery = lstOrcamento[intIndice].ehPBMDelivery;

                    this.Close();
                    this.Dispose();
                }
                else
                {
                    blnbloqueiateclas = false;
                }
            }
            catch (Exception erro)
            {
                // Any exception after the status change puts the quote back to status 0. The form
                // is enabled again and the lock flag released, and a hidden form is closed.
                this.Enabled = true;
                this.Cursor = Cursors.Default;
                blnbloqueiateclas = false;
                if (!this.Visible) this.Close();
                objOrcamento.AlteraStatusOrcamento(lstOrcamento[intIndice].CodOrcamento, 0);
                clsFuncoes.LogSistema(erro.Message.ToString() + ">> objOrcamento.AlteraStatusOrcamento: " + 0, false, false);
            }
        }

        /// <summary>
        /// Shows the televendas order number of the entered row, or leaves the label empty.
        /// Example: order 42 shows Pedido Televendas Nº 000042.
        /// </summary>
        private void grvOrcamentos_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            lblInfo.Text = string.Empty;
            if (e.RowIndex < 0) return;

            if (lstOrcamento[e.RowIndex].NrPedidoTelevenda > 0)
                lblInfo.Text = "Pedido Televendas Nº " + lstOrcamento[e.RowIndex].NrPedidoTelevenda.Formatar("000000");


        }

        /// <summary>
        /// Remembers the selection on entry so Leave can tell whether it changed.
        /// </summary>
        private void cboTipoOrc_Enter(object sender, EventArgs e)
        {
            intTipoOrcAnt = cboTipoOrc.SelectedIndex;
        }

        private void cboTipoOrc_Leave(object sender, EventArgs e)
        {
            // Changing the filter alone does not reload; the search runs when focus leaves the
            // combo with a different index.
            if (intTipoOrcAnt != cboTipoOrc.SelectedIndex) BuscaOrcamentos();
        }

        /// <summary>
        /// An invalid date is replaced by the movement date before being remembered as the previous
        /// value.
        /// </summary>
        private void mskDataMov_Enter(object sender, EventArgs e)
        {
            if (!mskDataMov.Text.IsDate()) mskDataMov.Text = MovimentoCaixa.sDtMovimento.FormatarData("dd/MM/yyyy");

            strDataMovAnt = mskDataMov.Text;

            // SelectAll is posted with BeginInvoke so it runs after the focus change has finished
            // and is not undone by it.
            this.BeginInvoke((MethodInvoker)delegate
            {
                mskDataMov.SelectAll();
            });
        }

        private void mskDataMov_KeyDown(object sender, KeyEventArgs e)
        {
            // Return reloads only for a valid date that differs from the one at entry; once valid,
            // the text is then reformatted.
            if (e.KeyCode == Keys.Return)
            {
                if (mskDataMov.Text.IsDate())
                {
                    if (mskDataMov.Text != strDataMovAnt) BuscaOrcamentos();
                    mskDataMov.Text = mskDataMov.Text.FormatarData("dd/MM/yyyy");
                }
            }
        }

        private void mskDataMov_Leave(object sender, EventArgs e)
        {
            // Leaving never reloads. An invalid date is cleared, which makes the next search fail
            // in Valida, and a valid one is reformatted to dd/MM/yyyy.
            if (!mskDataMov.Text.IsDate()) { mskDataMov.Text = string.Empty; }
            else mskDataMov.Text = mskDataMov.Text.FormatarData("dd/MM/yyyy"); ;
        }

        #endregion

        /// <summary>
        /// Clicking the background image sends focus the same way Load does.
        /// </summary>
        private void picPrincipal_Click(object sender, EventArgs e)
        {
            if (!txtNrCesta.Enabled)
            {
                grvOrcamentos.Focus();
            }
            else
            {
                txtNrCesta.Focus();
            }
        }

        private void grvOrcamentos_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Opens a quote by basket number. Unlike CarregaOrcamento, this path changes no quote
        /// status, skips the loyalty card correction and passes false for the PBM delivery flag.
        /// </summary>
        private void txtNrCesta_KeyDown(object sender, KeyEventArgs e)
        {
            // While the box is read-only or booBloqueiaTeclas is set, every key is swallowed.
            if (txtNrCesta.ReadOnly || booBloqueiaTeclas)
            {
                e.Handled = true;
                return;
            }

            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;

                // Blank or whitespace-only text does nothing.
                if (txtNrCesta.Text.Trim().Length > 0)
                {
                    Orcamento objOrcamento = new Orcamento(clsObjetos.CN);
                    long lngCdOrc = 0;

                    // lngCdOrc receives the found quote code by ref.
                    if (objOrcamento.BuscaOrcamentoPeloNumeroCesta(txtNrCesta.Text, ref lngCdOrc))
                    {
                        frmOrcamento frm = new frmOrcamento(lngCdOrc, false);

                        this.Visible = false;
                        frm.ShowDialog(this);
                        this.Enabled = true;
                        this.Cursor = Cursors.Default;

                        this.Close();
                        this.Dispose();

                        objOrcamento = null;
                    }
                    else
                    {
                        // Not found: tells the user, clears the box and returns focus for another
                        // try.
                        clsFuncoes.Informacao("Cesta não localizada.");

                        objOrcamento = null;
                        txtNrCesta.Text = string.Empty;
                        txtNrCesta.Focus();
                    }

                }
            }
        }
    }
}
