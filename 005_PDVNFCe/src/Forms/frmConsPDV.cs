/*
 * Provides a search dialog: the user picks a field from clsObjetos.lstPesquisa, types a value or a
 * date range, and btnPesquisa_Click adds a matching condition to the caller's fixed criterion and
 * runs it, either through clsObjetos.WsOrc when online or through clsObjetos.CN locally, with at
 * most 100 rows. Grid and list columns are laid out from clsObjetos.lstFormato by MontaGride,
 * before and after each search. SelecionaItem either returns the chosen row at once and closes
 * (when _bytTpCons is 0) or adds it to the pick list in pnlList. The chosen rows reach the caller
 * through the shared clsObjetos.lstRetorno, which confirm and cancel both replace with a new list
 * before closing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;

using PDVNFCe.Objetos;
using PDVNFCe.WS;
using PDVNFCe.Basicos;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Classe para pesquisa diversas no PDV!
    /// </summary>
    public partial class frmConsPDV : frmModelo
    {
        /// <summary>
        /// Query parts used when no ready SQL is given; _strCriterio is the caller's fixed filter,
        /// and the user's condition is joined to it with AND.
        /// </summary>
        String _strCampos = String.Empty,
               _strTabelas = String.Empty,
               _strCriterio = String.Empty; 
        
        /// <summary>
        /// Ready SELECT text passed to the second constructor; while it stays empty,
        /// btnPesquisa_Click builds the query from _strCampos and _strTabelas instead.
        /// </summary>
        StringBuilder _strSql = new StringBuilder();
        
        /// <summary>
        /// When true, searches go to clsObjetos.WsOrc instead of the local connection
        /// clsObjetos.CN.
        /// </summary>
        Boolean _booConsOnline = false;
        
        /// <summary>
        /// _bytTpCons 0 means one row is returned and the form closes; any other value shows
        /// pnlList and collects rows. The _bytColRet fields are grid column indexes copied into
        /// each returned mtzRetorno.
        /// </summary>
        Byte _bytTpCons = 0,
             _bytColRet1 = 0,
             _bytColRet2 = 0,
             _bytColRet3 = 0,
             _bytColRet4 = 0;
       
        /// <summary>
        /// Index of the selected item in lstItensSel, or -1 when none is selected;
        /// btnDesmarcaItem_Click depends on it.
        /// </summary>
        Int32 _intIndice = -1;

        /// <summary>
        /// Set once by the first constructor from the result of InicializaServidoresWS; the second
        /// constructor leaves it false, so its online searches are never blocked by it.
        /// </summary>
        Boolean _bServidorForaDoAr = false;

        /// <summary>
        /// When true, four columns per row are returned instead of two.
        /// </summary>
        Boolean _ehConsultaMedico = false;

        #region Construtor

        /// <summary>
        /// By default columns 0 and 1 are returned, and columns 2 and 3 as well in medical mode.
        /// </summary>
        public frmConsPDV(String strCampos,
                          String strTabelas,
                          String strCriterio,
                          Byte bytTpCons = 0,
                          Boolean booConsOnline = false,
                          Byte bytColRet1 = 0,
                          Byte bytColRet2 = 1,
                          Byte bytColRet3 = 2,
                          Byte bytColRet4 = 3,
                          Boolean ehConsultaMed = false)
        {
            InitializeComponent();
            
            _strCampos = strCampos;
            _strTabelas = strTabelas;
            _strCriterio = strCriterio;
            _booConsOnline = booConsOnline;
            _bytTpCons = bytTpCons;
            _bytColRet1 = bytColRet1;
            _bytColRet2 = bytColRet2;

            // Outside medical mode _bytColRet3 and _bytColRet4 stay 0 and are never read.
            if(ehConsultaMed)
            {
                _bytColRet3 = bytColRet3;
                _bytColRet4 = bytColRet4;
                _ehConsultaMedico = ehConsultaMed;
            }

            cboCampos.Items.Clear();
            // lstPesquisa must hold at least one entry, since index 0 is selected here and the
            // selected index is used to read lstPesquisa elsewhere.
            cboCampos.DataSource = clsObjetos.lstPesquisa;
            cboCampos.SelectedIndex = 0;

            // Any nonzero _bytTpCons shows the pick list with its confirm and unmark buttons.
            pnlList.Visible = _bytTpCons.ToBool();

            // Type 1 creates the grid columns and the two pick list columns before any data is
            // loaded.
            MontaGride(1);

            lblAviso.Visible = false;

            if (booConsOnline)
            {
                clsConexaoWS clWs = new clsConexaoWS();
                // Server availability is checked only here; btnPesquisa_Click reads the cached
                // result instead of checking again.
                _bServidorForaDoAr = !clWs.InicializaServidoresWS(enumServidorWS.enumServidorWSOrc);
                clWs = null;
            }
        }

        /// <summary>
        /// Same setup as the first constructor, but the query starts from a ready SELECT; no server
        /// check is made here.
        /// </summary>
        public frmConsPDV(StringBuilder strSql,
                          String strCriterio,
                          Byte bytTpCons = 0,
                          Boolean booConsOnline = false,
                          Byte bytColRet1 = 0,
                          Byte bytColRet2 = 1,
                          Byte bytColRet3 = 2,
                          Byte bytColRet4 = 3,
                          Boolean ehConsultaMed = false)
        {
            InitializeComponent();
            
            _strSql = strSql;
            _strCriterio = strCriterio;
            _booConsOnline = booConsOnline;
            _bytTpCons = bytTpCons;
            _bytColRet1 = bytColRet1;
            _bytColRet2 = bytColRet2;

            if(ehConsultaMed)
            {
                _bytColRet3 = bytColRet3;
                _bytColRet4 = bytColRet4;
                _ehConsultaMedico = ehConsultaMed;
            }

            cboCampos.Items.Clear();
            cboCampos.DataSource = clsObjetos.lstPesquisa;
            cboCampos.SelectedIndex = 0;

            // Convert.ToBoolean turns any nonzero byte into true, so every mode other than 0 shows
            // the list.
            pnlList.Visible = Convert.ToBoolean(_bytTpCons);

            MontaGride(1);

            lblAviso.Visible = false;
        }

        #endregion
        #region Funcoes Private

        /// <summary>
        /// With bytTipo 1 one column is added per lstFormato entry, and the first two become the
        /// pick list headers; with 0 the columns already in the grid, generated from a bound result
        /// table, are only renamed, resized and formatted. The grid must have at least as many
        /// columns as lstFormato has entries, or the indexing throws.
        /// </summary>
        private void MontaGride(Byte bytTipo = 0)
        {
            Int32 a = 0;
            foreach (mtzFormato ft in clsObjetos.lstFormato)
            {
                // Columns are added only in setup mode; after a search the bound table has already
                // created them.
                if (bytTipo == 1)
                    grvResultado.Columns.Add("", ft.Descricao);

                grvResultado.Columns[a].HeaderText = ft.Descricao;
                grvResultado.Columns[a].Width = ft.Tamanho;
                grvResultado.Columns[a].DefaultCellStyle.Format = ft.Formato;
                
                a++;
            }
            
            grvResultado.Columns[0].Width = clsObjetos.lstFormato[0].Tamanho;
            
            if (bytTipo == 1)
            {
                // The pick list shows only the first two grid columns, with fixed widths of 70 and
                // 360.
                lstItensSel.Columns.Add(grvResultado.Columns[0].HeaderText);
                lstItensSel.Columns[0].Width = 70;
                lstItensSel.Columns.Add(grvResultado.Columns[1].HeaderText);
                lstItensSel.Columns[1].Width = 360;
            }
        }

        /// <summary>
        /// Returns false at the first failed check, after warning the user and focusing the control
        /// concerned; btnPesquisa_Click stops when it does.
        /// </summary>
        private Boolean Valida()
        {
            if (cboCampos.SelectedIndex < 0)
            {
                clsFuncoes.Advertencia("Informe o campo de pesquisa.");
                cboCampos.Focus();
                return false;
            }

            // Fields at indexes 1 to 3 accept only digits, e.g. "12a" is rejected; this runs
            // before the visibility checks below, whichever input is shown.
            if (cboCampos.SelectedIndex == 1 || cboCampos.SelectedIndex == 2 || cboCampos.SelectedIndex == 3)
            {
                if (!txtProcura.Text.IsNumeric())
                {
                    clsFuncoes.Advertencia("Informe apenas numeros para pesquisar.");
                    cboCampos.Focus();
                    return false;
                }
            }

            // The text must have at least three characters after trimming, e.g. "ab" is rejected
            // while "abc" passes.
            if (txtProcura.Visible)
            {
                if (txtProcura.Text.Trim() == "")
                {
                    clsFuncoes.Advertencia("Informe valores para pesquisa!");
                    txtProcura.Focus();
                    return false;
                }
                else if (txtProcura.Text.Trim().Length < 3)
                {
                    clsFuncoes.Advertencia("Digite pelo menos três letras para a pesquisa!");
                    txtProcura.Focus();
                    return false;
                }
            }

            // Both dates must parse, and a final date earlier than the initial date is rejected;
            // equal dates are accepted.
            if (pnlPeriodo.Visible)
            {
                if (!mskDt1.Text.IsDate())
                {
                    clsFuncoes.Advertencia("Data inicial inválida.");
                    mskDt1.Focus();
                    return false;
                }

                if (!mskDt2.Text.IsDate())
                {
                    clsFuncoes.Advertencia("Data final inválida.");
                    mskDt2.Focus();
                    return false;
                }

                if (Convert.ToDateTime(mskDt2.Text) < Convert.ToDateTime(mskDt1.Text))
                {
                    clsFuncoes.Advertencia("Data final menor que a data inicial.");
                    mskDt2.Focus();
                    return false;
                }
            }

            return true;
        }
        
        #endregion
        #region Eventos Componentes

        /// <summary>
        /// Rebuilds lstRetorno from every item in the pick list; if the list is empty, the form
        /// closes with an empty result.
        /// </summary>
        private void btnConfirmar_Click(object sender, EventArgs e)
        {
            clsObjetos.lstRetorno = new List<mtzRetorno>();

            if (lstItensSel.Items.Count > 0)
            {
                for (Int32 a = 0; a < lstItensSel.Items.Count; a++)
                {
                    // Sub-items 2 and 3 exist only on items added by SelecionaItem in medical
                    // mode.
                    if (_ehConsultaMedico)
                    { 
                        clsObjetos.lstRetorno.Add(new mtzRetorno(lstItensSel.Items[a].Text,
                                                                 lstItensSel.Items[a].SubItems[1].Text,
                                                                 lstItensSel.Items[a].SubItems[2].Text,
                                                                 lstItensSel.Items[a].SubItems[3].Text));
                        continue;

                    }
                    clsObjetos.lstRetorno.Add(new mtzRetorno(lstItensSel.Items[a].Text,
                                                             lstItensSel.Items[a].SubItems[1].Text,String.Empty,String.Empty));
                }
            }
            this.Close();
        }

        /// <summary>
        /// A BETWEEN field swaps the text box for the date range panel; every other search type
        /// uses the text box.
        /// </summary>
        private void cboCampos_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (clsObjetos.lstPesquisa[cboCampos.SelectedIndex].TipoPesq == "BETWEEN")
            {
                pnlPeriodo.Visible = true;
                txtProcura.Visible = false;
            }
            else
            {
                pnlPeriodo.Visible = false;
                txtProcura.Visible = true;
            }
        }

        /// <summary>
        /// An empty result list tells the caller that nothing was chosen.
        /// </summary>
        private void btnCancela_Click(object sender, EventArgs e)
        {
            clsObjetos.lstRetorno = new List<mtzRetorno>();
            this.Close();
        }

        /// <summary>
        /// Builds and runs the search, then shows the rows or a short not-found notice; any
        /// exception restores the cursor and the button and is passed to clsFuncoes.Critica.
        /// </summary>
        private void btnPesquisa_Click(object sender, EventArgs e)
        {
            try
            {
                // In online mode a server found down at construction blocks every search.
                if (_booConsOnline &
                    _bServidorForaDoAr)
                {
                    clsFuncoes.Informacao("Servidor fora do Ar.");
                    return;
                }

                clsConsulta clConsulta = new clsConsulta();

                if (!Valida())
                    return;

                Cursor = Cursors.WaitCursor;
                btnPesquisa.Enabled = false;
                // Lets the wait cursor and the disabled button show before the query blocks the UI
                // thread.
                Application.DoEvents();

                lblQtReg.Text = String.Empty;
                grvResultado.DataSource = null;
                grvResultado.Refresh();

                clConsulta.strCampos = _strCampos;
                clConsulta.strTabelas = _strTabelas;
                clConsulta.strCriterio = _strCriterio;
                clConsulta.strOrdem = String.Empty;

                // With a fixed criterion of "A = 1" and a LIKE search on NOME for "abc", the
                // result is "A = 1 AND NOME LIKE 'abc%'".
                if (_strCriterio.Length > 0)
                    clConsulta.strCriterio += " AND ";

                if (clsObjetos.lstPesquisa[cboCampos.SelectedIndex].TipoPesq == "BETWEEN")
                {
                    // Dates are written as yyyyMMdd text inside quotes.
                    clConsulta.strCriterio += clsObjetos.lstPesquisa[cboCampos.SelectedIndex].Campo
                                            + " BETWEEN '" + Convert.ToDateTime(mskDt1.Text).ToString("yyyyMMdd") + "' AND '" + Convert.ToDateTime(mskDt2.Text).ToString("yyyyMMdd") + "'";
                }
                else
                    if (clsObjetos.lstPesquisa[cboCampos.SelectedIndex].TipoPesq == "LIKE")
                {
                    // Single quotes in the typed text are doubled so the value stays one literal,
                    // and a trailing % matches values starting with the text.
                    clConsulta.strCriterio += clsObjetos.lstPesquisa[cboCampos.SelectedIndex].Campo
                                            + " LIKE '" + txtProcura.Text.Replace("'", "''") + "%'";
                }
                else
                        if (clsObjetos.lstPesquisa[cboCampos.SelectedIndex].TipoPesq == "=")
                {
                    // Numeric input is compared unquoted; any other input is quoted, with its
                    // single quotes doubled.
                    if (txtProcura.Text.IsNumeric()) //Se for numerico, para funcionar no BD
                    {
                        clConsulta.strCriterio += clsObjetos.lstPesquisa[cboCampos.SelectedIndex].Campo
                                            + " = " + txtProcura.Text;
                    }
                    else
                    {
                        clConsulta.strCriterio += clsObjetos.lstPesquisa[cboCampos.SelectedIndex].Campo
                                            + " = '" + txtProcura.Text.Replace("'", "''") + "'";
                    }
                }
                else
                        if (clsObjetos.lstPesquisa[cboCampos.SelectedIndex].TipoPesq == "=''")
                {
                    clConsulta.strCriterio += clsObjetos.lstPesquisa[cboCampos.SelectedIndex].Campo
                                            + " = '" + txtProcura.Text.Replace("'", "''") + "'";
                }

                // Results are always ordered by the chosen search field.
                clConsulta.strOrdem = clsObjetos.lstPesquisa[cboCampos.SelectedIndex].Campo;

                StringBuilder _strSql2 = new StringBuilder();

                if (_strSql.Length > 0)
                {
                    // A copy is made so the stored SELECT is not changed by the clauses appended
                    // below.
                    _strSql2 = new StringBuilder(_strSql.ToString());

                    if (clsObjetos.CN.TpProvider == TipoBD.SQLServer
                        || _booConsOnline)
                        if (_strSql2.ToString().IndexOf("TOP 100") < 0)
                        {
                            // The replacement is limited to the first six characters, so the ready
                            // SQL must begin with SELECT for the limit to be inserted.
                            _strSql2.Replace("SELECT", "SELECT TOP 100", 0, 6);
                        }
                    
                    // WHERE and ORDER BY are appended to the end, so the ready SQL must not
                    // already contain them.
                    if (clConsulta.strCriterio.Length > 0)
                        _strSql2.Append(" WHERE " + clConsulta.strCriterio);
                    if (clConsulta.strOrdem.Length > 0)
                        _strSql2.Append(" ORDER BY " + clConsulta.strOrdem);

                    //CONDICAO PARA QUERY DE POSTGRESQL
                    if (clsObjetos.CN.TpProvider == TipoBD.pgSQL && !_booConsOnline)
                        _strSql2.Append(" LIMIT 100");
                    
                    if (_booConsOnline)
                    {
                        clsObjetos.WsOrc.getConsultaSql(ref clConsulta.dsRet, _strSql2, -1);
                    }
                    else
                        clsObjetos.CN.getReg(ref clConsulta.dsRet, _strSql2, 1);
                }
                else
                {
                    if (_booConsOnline)
                    {
                        // Online queries built from parts always use the TOP 100 form.
                        _strSql2.Append("SELECT TOP 100 ");
                        _strSql2.Append(clConsulta.strCampos + " FROM " + clConsulta.strTabelas);
                        if (clConsulta.strCriterio.Length > 0)
                        {
                            _strSql2.Append(" WHERE " + clConsulta.strCriterio);
                        }
                        if (clConsulta.strOrdem.Length > 0)
                        {
                            _strSql2.Append(" ORDER BY " + clConsulta.strOrdem);
                        }
                        clsObjetos.WsOrc.getConsultaSql(ref clConsulta.dsRet, _strSql2,-1);                        
                    }
                    else
                        clsObjetos.CN.getReg(ref clConsulta.dsRet, clConsulta.strTabelas, clConsulta.strCampos, clConsulta.strCriterio, clConsulta.strOrdem, 100);
                }

                // Clearing the columns first lets the bound table create its own, which
                // MontaGride(0) then restyles from lstFormato.
                if (clConsulta.dsRet.Tables[0].Rows.Count > 0)
                {
                    grvResultado.Columns.Clear();

                    grvResultado.DataSource = clConsulta.dsRet.Tables[0];

                    grvResultado.Refresh();

                    grvResultado.Focus();

                    MontaGride(0);
                }
                else
                {
                    // The notice is shown for a pause and then hidden again before focus returns
                    // to the search text.
                    lblAviso.Visible = true;
                    clsFuncoes.Pausa(1, true);
                    lblAviso.Visible = false;

                    txtProcura.Focus();
                    Application.DoEvents();
                }

                // The count is padded to six digits, e.g. 37 rows show as 000037.
                lblQtReg.Text = "Números de registros encontrados..: " + string.Format("{0:000000}", clConsulta.dsRet.Tables[0].Rows.Count);
                Application.DoEvents();

                btnPesquisa.Enabled = true;
                Cursor = Cursors.Default;
            }
            catch (Exception erro)
            {
                Cursor = Cursors.Default;
                clsFuncoes.Critica(erro.Message, erro);
                btnPesquisa.Enabled = true;
            }
        }

        /// <summary>
        /// Clears the whole pick list and resets the remembered selection.
        /// </summary>
        private void btnDesmarcaTodos_Click(object sender, EventArgs e)
        {
            lstItensSel.Items.Clear();
            _intIndice = -1;
        }

        private void btnDesmarcaItem_Click(object sender, EventArgs e)
        {
            // Unmarking needs a selected item, which _intIndice holds.
            if (_intIndice < 0)
            {
                clsFuncoes.Advertencia("Escolha um item para ser removido!");
                return;
            }
            lstItensSel.Items[_intIndice].Remove();
            _intIndice = -1;
        }

        /// <summary>
        /// Deselecting an item clears _intIndice only if it was the remembered one, so the order of
        /// the select and deselect events does not lose a new selection.
        /// </summary>
        private void lstItensSel_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (e.IsSelected)
                _intIndice = e.ItemIndex;
            else if (_intIndice == e.ItemIndex)
                _intIndice = -1;
        }

        private void txtProcura_Enter(object sender, EventArgs e)
        {
            txtProcura.SelectAll();
        }

        private void mskDt1_Enter(object sender, EventArgs e)
        {
            // SelectAll is queued with BeginInvoke so it runs after the masked box finishes
            // handling focus, and the selection is not replaced by the control's own caret
            // placement.
            this.BeginInvoke((MethodInvoker)delegate
            {
                mskDt1.SelectAll();
            });
        }
        
        private void mskDt2_Enter(object sender, EventArgs e)
        {
            this.BeginInvoke((MethodInvoker)delegate
            {
                mskDt2.SelectAll();
            });
        }

        /// <summary>
        /// A double-click on a header gives a negative row index, which SelecionaItem ignores.
        /// </summary>
        private void grvResultado_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            SelecionaItem(e.RowIndex);
        }

        /// <summary>
        /// In single mode the row's return columns are added to lstRetorno and the form closes;
        /// otherwise the row is added to the pick list unless an item with the same text is already
        /// there.
        /// </summary>
        private void SelecionaItem(Int32 intLinha)
        {
            Int32 a;

            if (intLinha < 0) return;

            if (_bytTpCons == 0)
            {
                if (_ehConsultaMedico)
                    clsObjetos.lstRetorno.Add(new mtzRetorno(grvResultado[_bytColRet1, intLinha].Value.ToString(),
                                                             grvResultado[_bytColRet2, intLinha].Value.ToString(),
                                                             grvResultado[_bytColRet3, intLinha].Value.ToString(),
                                                             grvResultado[_bytColRet4, intLinha].Value.ToString()));
                else
                    clsObjetos.lstRetorno.Add(new mtzRetorno(grvResultado[_bytColRet1, intLinha].Value.ToString(),
                                                            grvResultado[_bytColRet2, intLinha].Value.ToString(),String.Empty,String.Empty));
                
                Close();
                return;
            }
            
            if (lstItensSel.Items.Count > 0)
            {
                for (a = 0; a < lstItensSel.Items.Count; a++)
                {
                    // The duplicate check compares the row's first grid column, as formatted, with
                    // each list item's text.
                    if (grvResultado[0, intLinha].FormattedValue.ToString() == lstItensSel.Items[a].Text)
                    {
                        clsFuncoes.Advertencia("Item já informado na lista!");
                        return;
                    }
                }
            }

            // Formatted values are used, so the list shows what the grid shows after lstFormato
            // formats are applied.
            ListViewItem item = new ListViewItem(grvResultado[_bytColRet1, intLinha].FormattedValue.ToString());
                        item.SubItems.Add(grvResultado[_bytColRet2, intLinha].FormattedValue.ToString());

            if (_ehConsultaMedico)
            {
                item.SubItems.Add(grvResultado[_bytColRet3, intLinha].FormattedValue.ToString());
                item.SubItems.Add(grvResultado[_bytColRet4, intLinha].FormattedValue.ToString());
            }

            lstItensSel.Items.Add(item);

            lstItensSel.Refresh();
        }

        /// <summary>
        /// Enter in the search box runs the search as if the button were clicked.
        /// </summary>
        private void txtProcura_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                btnPesquisa.PerformClick();
        }

        private void mskDt2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return) 
            {
                btnPesquisa.PerformClick();
            }
        }

        /// <summary>
        /// The server notice appears only in online mode, when WsOrc exists and its status is not
        /// Online.
        /// </summary>
        private void frmConsPDV_Load(object sender, EventArgs e)
        {
            clsFuncoes.ControlParent(picPrincipal, lblInfo);
            clsFuncoes.ControlParent(picPrincipal, lblQtReg);
            clsFuncoes.ControlParent(picPrincipal, pnlList);

            lblQtReg.Text = String.Empty;
            lblAviso.Visible = false;
            lblInfoSrv.Visible = false;
            cboCampos.Focus();
            
            if (_booConsOnline)
            {
                if (clsObjetos.WsOrc != null
                    && clsObjetos.WsOrc.StatusServidor != enumStWS.Online)
                    lblInfoSrv.Visible = true;
            }

        }

        /// <summary>
        /// Typing * sends a % instead, so a wildcard can be placed inside the text of a LIKE
        /// search.
        /// </summary>
        private void txtProcura_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == clsFuncoes.Asc("*"))
            {
                e.Handled = true;
                SendKeys.Send("{%}");
            }
        }

        /// <summary>
        /// Enter on the grid picks the current row, the same as a double-click.
        /// </summary>
        private void grvResultado_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return &&
                grvResultado.CurrentRow != null)
            {
                SelecionaItem(grvResultado.CurrentRow.Index);
            }
        }
        #endregion
    }
}
