/*
 * Handles returning a Nortadex sale coupon, in full or in part. Loading the form resets the
 * cash-register list, the grid and the loaded sale. F6 or Enter in the coupon box runs
 * PesquisarCupom, which validates the coupon, fills the grid with one ProdutosCupom per item and
 * records the sale keys in VendaCarregada. F2 or the button runs Confirma, which sends the
 * returned quantities to the Nortadex service and, on success, marks the sale so it cannot be
 * returned again. The two checkboxes act as an exclusive pair that sets every returned quantity to
 * zero or to the sold quantity.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PDVNFCe.Basicos;

namespace PDVNFCe.Forms
{
    public partial class frmDevolucaoNortadex : Form
    {
        /// <summary>
        /// Key of the sale found by the last search; Confirma uses it to build the UPDATE that tags
        /// the sale as returned.
        /// </summary>
        private class Venda
        {
            public long cd_filial;
            public long cd_emp;
            public long cd_vd;

            /// <summary>
            /// Zero in every field means no sale is loaded yet.
            /// </summary>
            public Venda()
            {
                cd_emp = 0;
                cd_filial = 0;
                cd_vd = 0;
            }
        }

        /// <summary>
        /// One grid row. The property names match the grid columns' DataPropertyName values, so the
        /// grid binds to them directly; only QuantidadeDevolvida is editable among the visible
        /// columns.
        /// </summary>
        private class ProdutosCupom
        {
            public string Codigo { get; set; }
            public string Produto { get; set; }
            public long Quantidade { get; set; }
            public long QuantidadeDevolvida { get; set; }
            public string CodigoBarras { get; set; }
            /// <summary>
            /// Holds the per-unit value (vlr_liq_it / qt_it from the query), not the line total,
            /// and Confirma multiplies it by the returned quantity.
            /// </summary>
            public double ValorTotalItem { get; set; }
            public string TransacaoID { get; set; }
        }


        /// <summary>
        /// Replaced with a fresh Venda at the start of every search and by Limpar, so a failed
        /// search leaves zeros rather than the previous sale's keys.
        /// </summary>
        private Venda VendaCarregada;

        public frmDevolucaoNortadex()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Binds an empty list rather than null, so the later "is List&lt;ProdutosCupom&gt;" checks
        /// still match and then find Count == 0.
        /// </summary>
        private void LimpaGrade()
        {
            List<ProdutosCupom> ListaProdutosCupom = new List<ProdutosCupom>();
            this.CarregaGradeDataSource(ListaProdutosCupom);
        }

        private void CarregaGradeDataSource(List<ProdutosCupom> DataSourceListaCupons)
        {
            this.gridProdutosCupom.DataSource = DataSourceListaCupons;
            this.gridProdutosCupom.Refresh();
        }

        /// <summary>
        /// Puts the form back in its start state. Parcial is unchecked before Total is checked, so
        /// the Total handler finds Parcial already off and does not bounce back.
        /// </summary>
        private void Limpar()
        {
            this.CarregaCaixas();
            this.LimpaGrade();
            this.VendaCarregada = new Venda();

            this.chkDevolucaoParcial.Checked = false;
            this.chkDevolucaoTotal.Checked = true;

            this.txtNrCupom.Text = "000000";
            this.txtNrCupom.Focus();
        }

        /// <summary>
        /// Shows the rejection, binds the given list (always an empty one at the call sites) so no
        /// stale items stay in the grid, and returns focus for a new coupon number.
        /// </summary>
        private void ExibeCriticaMontaGrade(string MensagemCritica, List<ProdutosCupom> DataSourceGrade)
        {
            Basicos.clsFuncoes.Critica(MensagemCritica);
            this.CarregaGradeDataSource(DataSourceGrade);
            this.txtNrCupom.Focus();
        }

        private void PesquisarCupom()
        {
            List<ProdutosCupom> ListaProdutosCupom = new List<ProdutosCupom>();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.Data.DataSet ds = new System.Data.DataSet(); ;

            // Reset before validation, so every rejection path below leaves no sale loaded for
            // Confirma.
            this.VendaCarregada = new Venda();

            // Rejects non-numeric text and zero; the default "000000" counts as zero.
            if (!this.txtNrCupom.Text.IsNumeric() || this.txtNrCupom.Text.ToLong() == 0)
            {
                this.ExibeCriticaMontaGrade("Número do cupom inválido.", ListaProdutosCupom);
            }
            else
            {
                // The returned-quantity column is seeded from the mode at search time: 0 in
                // partial mode, the full sold quantity otherwise. For example, an item with qt_it
                // 3 starts at 0 or 3.
                sb.Append(" SELECT pdv_vd_it.cd_prod, est_prod.ds_usual, pdv_vd_it.qt_it, " + (this.chkDevolucaoParcial.Checked ? "0" : "pdv_vd_it.qt_it") + " qt_it_devolvido, pdv_vd_nortadex.nr_transacao, pdv_vd_it.vlr_liq_it/pdv_vd_it.qt_it vlr_it, pdv_vd.st_vd, ");
                sb.Append(" pdv_vd.cd_filial, pdv_vd.cd_vd, pdv_vd.cd_emp, pdv_vd.dados_adicionais ");
                sb.Append(" FROM pdv_vd ");
                sb.Append(" INNER JOIN pdv_vd_it on pdv_vd.cd_filial = pdv_vd_it.cd_filial and pdv_vd.cd_vd = pdv_vd_it.cd_vd ");
                // LEFT JOIN keeps sales that have no Nortadex row; for those, nr_transacao comes
                // back empty and the first check below rejects the coupon.
                sb.Append(" LEFT JOIN pdv_vd_nortadex on pdv_vd.cd_filial = pdv_vd_nortadex.cd_filial and pdv_vd.cd_vd = pdv_vd_nortadex.cd_vd ");
                sb.Append(" INNER JOIN est_prod on pdv_vd_it.cd_prod = est_prod.cd_prod ");
                sb.Append(" WHERE pdv_vd.cd_emp = " + Objetos.clsObjetos.intCdEmp.ToString());
                sb.Append(" AND pdv_vd.cd_filial = " + Objetos.clsObjetos.intCdFilial.ToString());
                sb.Append(" AND pdv_vd.cd_cx = " + this.cboCaixa.SelectedValue?.ToString());
                sb.Append(" AND pdv_vd.nr_ecf = " + this.txtNrCupom.Text.ToLong().ToString());

                // The four checks below read only the first row. That works because every row
                // carries the same sale-level columns, with a sale row repeated for each item.
                if (Objetos.clsObjetos.CN.getReg(ref ds, sb, 1))
                {
                    if (string.IsNullOrEmpty(ds.Tables[0].Rows[0]["nr_transacao"].ToString()))
                    {
                        this.ExibeCriticaMontaGrade("Cupom não é Nortadex.", ListaProdutosCupom);
                        return;
                    }

                    // A status of -1 is rejected as a sale still in progress, and a status of 2
                    // below as a cancelled one, following the messages shown.
                    if (ds.Tables[0].Rows[0]["st_vd"].ToInt32() == -1)
                    {
                        this.ExibeCriticaMontaGrade("Não é possível devolver cupons em andamento.", ListaProdutosCupom);
                        return;
                    }

                    if (ds.Tables[0].Rows[0]["st_vd"].ToInt32() == 2)
                    {
                        this.ExibeCriticaMontaGrade("Não é possível devolver cupons cancelados.", ListaProdutosCupom);
                        return;
                    }

                    // Looks for the marker that Confirma appends after a successful return, so a
                    // coupon can be returned through this screen only once.
                    if(ds.Tables[0].Rows[0]["dados_adicionais"].ToString().Contains("-NORTADEX DEVOLVIDO"))
                    {
                        this.ExibeCriticaMontaGrade("Cupom já foi devolvido uma vez no Nortadex.", ListaProdutosCupom);
                        return;
                    }

                    foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
                    {
                        // Overwritten on every row with the same sale key; after the loop it holds
                        // that one sale.
                        this.VendaCarregada.cd_emp = dr["cd_emp"].ToLong();
                        this.VendaCarregada.cd_filial = dr["cd_filial"].ToLong();
                        this.VendaCarregada.cd_vd = dr["cd_vd"].ToLong();

                        // Each item costs one extra query for its bar code.
                        ProdutosCupom produto = new ProdutosCupom
                        {
                            Codigo = dr["cd_prod"].ToString(),
                            Produto = dr["ds_usual"].ToString(),
                            Quantidade = dr["qt_it"].ToFloat().ToLong(),
                            QuantidadeDevolvida = dr["qt_it_devolvido"].ToFloat().ToLong(),
                            ValorTotalItem = dr["vlr_it"].ToFloat().ToDouble(),
                            CodigoBarras = RetornaCodigoBarrasProduto(dr["cd_prod"].ToString().ToLong()),
                            TransacaoID = dr["nr_transacao"].ToString()
                        };

                        ListaProdutosCupom.Add(produto);
                    }
                }
                else
                {
                    // The coupon was not found; the empty list bound below then clears the grid.
                    Basicos.clsFuncoes.Critica("Cupom não encontrado.");
                }

                this.CarregaGradeDataSource(ListaProdutosCupom);
            }
        }

        private void frmDevolucaoNortadex_Load(object sender, EventArgs e)
        {
            this.Limpar();
        }

        /// <summary>
        /// Returns the first bar code of the product whose flag_pre_vencidos is 0, or "" when none
        /// exists. That empty bar code is then sent as CODBARRAS.
        /// </summary>
        private string RetornaCodigoBarrasProduto(long cd_prod)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.Data.DataSet ds = new System.Data.DataSet();

            sb.Append(" SELECT cd_barra FROM est_prod_cd_barra ");
            sb.Append(" WHERE est_prod_cd_barra.cd_prod = " + cd_prod.ToString());
            sb.Append(" AND est_prod_cd_barra.flag_pre_vencidos = 0 LIMIT 1");
            if (Objetos.clsObjetos.CN.getReg(ref ds, sb, 1))
            {
                return ds.Tables[0].Rows[0]["cd_barra"].ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Fills the register combo with a "NOVO CAIXA" entry of value 0 plus this company and
        /// branch's registers, sorted by cd_cx. The 0 entry therefore comes first.
        /// </summary>
        private void CarregaCaixas()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.Data.DataSet ds = new System.Data.DataSet();

            // The DataSource is cleared before the members are set, so the new binding picks up
            // cd_cx and nm_term.
            this.cboCaixa.DataSource = null;
            this.cboCaixa.ValueMember = "cd_cx";
            this.cboCaixa.DisplayMember = "nm_term";

            // With no open connection, only the "NOVO CAIXA" entry is offered and the database is
            // not queried.
            if (Objetos.clsObjetos.CN == null || !Objetos.clsObjetos.CN.StateOpen)
            {
                System.Data.DataTable dtNovoCaixa = new System.Data.DataTable();
                dtNovoCaixa.Columns.Add("cd_cx");
                dtNovoCaixa.Columns.Add("nm_term");
                dtNovoCaixa.Rows.Add(0, "NOVO CAIXA");

                this.cboCaixa.DataSource = dtNovoCaixa;
                return;
            }

            sb.Append(" SELECT 0 as cd_cx, 'NOVO CAIXA' as nm_term");
            sb.Append(" UNION ALL");
            sb.Append(" SELECT cd_cx, nm_term");
            sb.Append(" FROM pdv_cx");
            sb.Append(" WHERE cd_emp = " + Objetos.clsObjetos.intCdEmp.ToString());
            sb.Append(" AND cd_filial = " + Objetos.clsObjetos.intCdFilial.ToString());
            sb.Append(" ORDER BY cd_cx");

            // If the query fails, the combo keeps the null DataSource set above and stays empty.
            if (!Objetos.clsObjetos.CN.getReg(ref ds, sb, 1))
            {
                ds.Dispose();
                return;
            }
            
            this.cboCaixa.DataSource = ds.Tables[0];
            this.cboCaixa.Refresh();

            // With real registers present, nothing is preselected unless the configured register
            // below picks one.
            if (ds.Tables[0].Rows.Count > 1)
                this.cboCaixa.SelectedIndex = -1;

            string s_caixa = Basicos.clsFuncoes.GetConfig(Basicos.PDVXML.ParametrosCaixa, Basicos.PDVXML.SecaoCaixa.Caixa);
            if(s_caixa.Length > 0)
            {
                // Selects the register saved in the caixa configuration, matched against the cd_cx
                // values.
                this.cboCaixa.SelectedValue = Basicos.clsFuncoes.GetConfig(Basicos.PDVXML.ParametrosCaixa, Basicos.PDVXML.SecaoCaixa.Caixa).ToInt32();
            }
        }

        /// <summary>
        /// Returns true only when the Nortadex service accepts the cancellation. Every other path,
        /// including the user's "No", returns false, and the caller then keeps the form open.
        /// </summary>
        private bool Confirma()
        {
            if (this.gridProdutosCupom.DataSource is List<ProdutosCupom> gridProdutosCupom)
            {
                if (gridProdutosCupom.Count > 0)
                {
                    if (Basicos.clsFuncoes.Pergunta("Confirma a devolução do cupom Nortadex?") == DialogResult.Yes)
                    {
                        Nortadex.CANCELAR_PRODTRANS_PARAM.CANCELAR_PRODTRANS_PARAM CancelarProdutos = new Nortadex.CANCELAR_PRODTRANS_PARAM.CANCELAR_PRODTRANS_PARAM
                        {
                            PRODUTOS = new List<Nortadex.CANCELAR_PRODTRANS_PARAM.PRODUTO>()
                        };

                        CancelarProdutos.CREDENCIADO.CODACESSO = Objetos.clsParametros.CODIGO_ACESSO_PEC_NORTADEX;
                        CancelarProdutos.CREDENCIADO.SENHA = Objetos.clsParametros.SENHA_ACESSO_PEC_NORTADEX;
                        CancelarProdutos.OPERADOR = Objetos.clsParametros.OPERADOR_PEC_NORTADEX + " [" + Objetos.clsObjetos.strVersaoPDV + "]";

                        double TotalReembolso = 0;

                        foreach (ProdutosCupom produtoscupom in gridProdutosCupom)
                        {
                            if (produtoscupom.QuantidadeDevolvida > 0)
                            {
                                Nortadex.CANCELAR_PRODTRANS_PARAM.PRODUTO prod = new Nortadex.CANCELAR_PRODTRANS_PARAM.PRODUTO
                                {
                                    CODBARRAS = produtoscupom.CodigoBarras
                                };

                                // Assigned again for every item; all items of one coupon carry the
                                // same nr_transacao, so the final value is that transaction.
                                CancelarProdutos.TRANSID = produtoscupom.TransacaoID;

                                // Caps the quantity at what was sold. Example: 5 typed against 3
                                // sold at 2.50 sends QTDECANC "3" and adds 7.50 to the refund.
                                if (produtoscupom.QuantidadeDevolvida > produtoscupom.Quantidade)
                                {
                                    prod.QTDECANC = produtoscupom.Quantidade.ToString();
                                    TotalReembolso += produtoscupom.Quantidade * produtoscupom.ValorTotalItem;
                                }
                                else
                                {
                                    prod.QTDECANC = produtoscupom.QuantidadeDevolvida.ToString();
                                    TotalReembolso += produtoscupom.QuantidadeDevolvida * produtoscupom.ValorTotalItem;
                                }

                                // Sends the amount as a cents string with no separator. 12.5
                                // formats as "12.50" or "12,50" depending on the culture, and both
                                // become "1250".
                                prod.VLRUNIT = produtoscupom.ValorTotalItem.ToString("0.00").Replace(".", "").Replace(",", "");

                                CancelarProdutos.PRODUTOS.Add(prod);
                            }
                        }

                        CancelarProdutos.VALORTOTALCANC = TotalReembolso.ToString("0.00").Replace(".", "").Replace(",", "");

                        // Reached when every row has a returned quantity of 0 or less, for example
                        // in partial mode with nothing typed in.
                        if (CancelarProdutos.PRODUTOS.Count == 0)
                        {
                            Basicos.clsFuncoes.Critica("Não há produtos com quantidade devolvida na grade.");
                            return false;
                        }
                        else
                        {
                            Nortadex.clsWsConvenioNortadex objCancelarProdutosTransacao = new Nortadex.clsWsConvenioNortadex();
                            bool CancelarProdutosNortadex = objCancelarProdutosTransacao.CancelarProdutosTransacaoConfirmada(CancelarProdutos);

                            if (CancelarProdutosNortadex)
                            {
                                string strDados = string.Empty;
                                // Appends the marker that PesquisarCupom checks, which blocks a
                                // second return of this sale. It uses the keys saved in
                                // VendaCarregada by the last search.
                                strDados = "UPDATE PDV_VD SET dados_adicionais = CONCAT(dados_adicionais,'-NORTADEX DEVOLVIDO') WHERE ";
                                strDados += "cd_vd = " + this.VendaCarregada.cd_vd.ToString() + " and cd_emp = " + this.VendaCarregada.cd_emp.ToString() + " and cd_filial = " + this.VendaCarregada.cd_filial.ToString();

                                Objetos.clsObjetos.CN.ExecutaSQL(strDados);
                            }

                            return CancelarProdutosNortadex;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    Basicos.clsFuncoes.Critica("Insira um cupom fiscal Nortadex válido.");
                    this.txtNrCupom.Focus();
                    return false;
                }
            }
            else
            {
                Basicos.clsFuncoes.Critica("Insira um cupom fiscal Nortadex válido.");
                this.txtNrCupom.Focus();
                return false;
            }
        }

        /// <summary>
        /// The form has KeyPreview on, so these keys work whatever control has focus. F2 repeats
        /// the button's path, and F6 runs the search.
        /// </summary>
        private void frmDevolucaoNortadex_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2)
            {
                if (this.Confirma())
                {
                    Basicos.clsFuncoes.Informacao("Cupom devolvido com sucesso no Nortadex.");
                    this.Close();
                }
            }
            else if (e.KeyCode == Keys.F6)
            {
                this.PesquisarCupom();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                if (Basicos.clsFuncoes.Pergunta("Deseja sair da tela de Devolução Parcial/Total Nortadex?") == DialogResult.Yes)
                {
                    this.Close();
                }
            }
        }

        private void txtNrCupomr_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.PesquisarCupom();
            }
        }

        /// <summary>
        /// Edits the bound items in place. The list items raise no change notifications, so Refresh
        /// repaints the cells with the new values.
        /// </summary>
        private void AtualizaGradeDevolucaoTotal()
        {
            if (this.gridProdutosCupom.DataSource is List<ProdutosCupom> gridProdutosCupom)
            {
                if (gridProdutosCupom.Count > 0)
                {
                    foreach (ProdutosCupom produtoscupom in (List<ProdutosCupom>)this.gridProdutosCupom.DataSource)
                    {
                        produtoscupom.QuantidadeDevolvida = produtoscupom.Quantidade;
                    }

                    this.gridProdutosCupom.Refresh();
                }
            }
        }

        private void AtualizaGradeDevolucaoParcial()
        {
            if (this.gridProdutosCupom.DataSource is List<ProdutosCupom> gridProdutosCupom)
            {
                if (gridProdutosCupom.Count > 0)
                {
                    foreach (ProdutosCupom produtoscupom in (List<ProdutosCupom>)this.gridProdutosCupom.DataSource)
                    {
                        produtoscupom.QuantidadeDevolvida = 0;
                    }

                    this.gridProdutosCupom.Refresh();
                }
            }
        }

        /// <summary>
        /// Called from chkDevolucaoParcial's handler when checking Total unchecks Parcial. Example:
        /// checking Parcial sets Total to false and fires this handler, which sees Parcial checked
        /// and zeroes the grid. Unchecking the only checked box re-checks it, so exactly one box
        /// stays on.
        /// </summary>
        private void chkDevolucaoTotal_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkDevolucaoTotal.Checked)
            {
                this.chkDevolucaoParcial.Checked = false;
            }

            if (!this.chkDevolucaoTotal.Checked && !this.chkDevolucaoParcial.Checked)
            {
                this.chkDevolucaoTotal.Checked = true;
            }

            if (this.chkDevolucaoParcial.Checked)
            {
                this.AtualizaGradeDevolucaoParcial();
            }
        }

        /// <summary>
        /// Mirrors the Total handler. When checking Total unchecks Parcial, this handler runs, sees
        /// Total checked and fills each returned quantity with the sold quantity.
        /// </summary>
        private void chkDevolucaoParcial_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkDevolucaoParcial.Checked)
            {
                this.chkDevolucaoTotal.Checked = false;
            }

            if (!this.chkDevolucaoTotal.Checked && !this.chkDevolucaoParcial.Checked)
            {
                this.chkDevolucaoParcial.Checked = true;
            }

            if (this.chkDevolucaoTotal.Checked)
            {
                this.AtualizaGradeDevolucaoTotal();
            }
        }

        private void btnConfirmar_Click(object sender, EventArgs e)
        {
            if (this.Confirma())
            {
                Basicos.clsFuncoes.Informacao("Cupom devolvido com sucesso no Nortadex.");
                this.Close();
            }
        }
    }
}
