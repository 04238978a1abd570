/*
 * Copies what a saved quote (orçamento) holds into the sale open at the till, and registers
 * product kits as individual sale lines. The helpers follow one pattern: read quote rows by
 * company, branch and quote code, fill a record, assign it to a new Venda persistence object, then
 * call one of its save methods. They share the static PersistenciaDB.Venda.lngCdVd as the target
 * sale key and the company, branch and connection held in clsObjetos. The form field
 * booVdTelevendas decides which payment copies run, so the sale must already be open before they
 * are called, except in RegistraProdutosKit, which opens it when needed. Return values differ by
 * helper: several report success even after errors, while the cheque, release, vale-compras and
 * nortadex copies return false to stop the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using PDVNFCe.Basicos;
using System.Windows.Forms;

using ClassesBD = PDVNFCe.ClassesBD;
using PDVNFCe.Fidelidade;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.Convenio;
using PDVNFCe.Objetos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Forms;
using System.ServiceModel;
using PDVNFCe.PersistenciaDB.Produtos;

namespace PDVNFCe.Forms
{
    public partial class frmVendas : frmModelo
    {
        /// <summary>
        /// Metodo que retorna o percentual de desconto do item, de acordo com os dados da transação Beltaro Promo.
        /// </summary>
        /// <param name="vlrDesc"></param>
        /// <param name="qt"></param>
        /// <param name="vlrIt"></param>
        /// <returns></returns>
        private static double ReCalcularPercentualDesconto(double vlrDesc, double qt, double vlrIt)
        {
            // Gives the discount as a percentage of the line gross: vlrDesc 3, qt 2 and vlrIt 15
            // give a gross of 30 and a result of 10.
            double vlrItem = qt * vlrIt;
            // A zero quantity or zero price would divide by zero, so it yields 0 percent instead.
            if (vlrItem == 0)
                return 0;

            return (vlrDesc / vlrItem) * 100;
        }

        /// <summary>
        /// Método responsável por resgatar o tipo de desconto oriundo do Beltaro Promo.
        /// </summary>
        /// <param name="cdFilial">Código da Filial</param>
        /// <param name="cdOrc">Código do Orçamento.</param>
        /// <returns>Código do Ponto Disparado.</returns>
        private int RetornaTipoDescontoBeltaroPromo_EstOrc(long cdFilial, long cdOrc)
        {
            // Any failure, including a database error, is reported as 0, so callers cannot tell
            // "no Beltaro Promo discount type" from "query failed".
            try
            {
                StringBuilder cSQL = new StringBuilder();
                cSQL.Clear();
                // Looks up one quote in est_orc_cpl by the company in clsObjetos plus the branch
                // and quote passed in.
                cSQL.Append($" SELECT tipo_desconto_beltaro_promo ");
                cSQL.Append($" FROM est_orc_cpl ");
                cSQL.Append($" WHERE cd_emp = {clsObjetos.intCdEmp.ToString()}");
                cSQL.Append($" AND cd_filial = {cdFilial.ToString()}");
                cSQL.Append($" AND cd_orc = {cdOrc.ToString()}");

                DataSet dtSet = new DataSet();
                // When getReg reports no rows, the loop is skipped and the method returns 0.
                if (clsObjetos.CN.getReg(ref dtSet, cSQL, 1))
                    foreach (DataRow linha in dtSet.Tables[0].Rows)
                    {
                        // Rows with zero or negative values are skipped, so the first positive
                        // discount type wins.
                        int tipoDesconto = linha["tipo_desconto_beltaro_promo"].ToInt32();
                        if (tipoDesconto > 0)
                            return tipoDesconto;
                    }

                return 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Efetua o retorno do Código do Programa de Fidelidade do Beltaro Promo.
        /// </summary>
        /// <param name="cdFilial">Filial</param>
        /// <param name="cdOrc">Código do Orçamento</param>
        /// <returns>Código do Programa de Fidelidade</returns>
        private long RetornaCtrGlbTpFidelBeltaroPromo_EstOrcBeltaroPromo(long cdFilial, long cdOrc)
        {
            // Errors are swallowed and mapped to 0, the same value returned when the quote has no
            // Beltaro Promo record.
            try
            {
                StringBuilder cSQL = new StringBuilder();
                cSQL.Clear();
                cSQL.Append($" SELECT cd_ctr_glb_tp_fidel_linxpromo ");
                cSQL.Append($" FROM est_orc_beltaro_promo");
                cSQL.Append($" WHERE cd_emp = {clsObjetos.intCdEmp.ToString()}");
                cSQL.Append($" AND cd_filial = {cdFilial.ToString()}");
                cSQL.Append($" AND cd_orc = {cdOrc.ToString()}");

                DataSet dtSet = new DataSet();
                // Reads Rows[0] directly, which relies on getReg returning true only when at least
                // one row came back; any further rows are ignored.
                if (clsObjetos.CN.getReg(ref dtSet, cSQL, 1))
                    return dtSet.Tables[0].Rows[0]["cd_ctr_glb_tp_fidel_linxpromo"].ToLong();

                return 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Grava os dados de detalhamento de um pagamento em convênio
        /// </summary>
        /// <param name="_lngCdOrc"></param>
        /// <returns></returns>
        private bool GravarDadosConvenio(long _lngCdOrc)
        {
            try
            {
                Venda Venda = new Venda(clsObjetos.CN);
                PDV_VD DadosVenda = new PDV_VD();
                DataSet DtSetConv = new DataSet();

                // Only telesales orders carry convênio payment data here, and other sales fall
                // through to the final true.
                if (booVdTelevendas)
                {
                    // An order with no convênio payment is not an error, so the method returns
                    // true without changing the sale.
                    if (!Venda.getConvenioPedidoTelevendas(ref DtSetConv))
                    {
                        return true;
                    }

                    if (!Venda.getVendaAtual(ref DadosVenda, false))
                    {
                        clsFuncoes.Critica("Dados da venda não encontrado");
                        return true;
                    }

                    // Picks the first payment row whose cd_moeda equals the numeric value of the
                    // convênio payment type; if none matches, First throws and the catch below
                    // logs it.
                    System.Data.DataRow dr = DtSetConv.Tables[0].Select("cd_moeda = " + enumTpFormaPgto.TpFormaPgtoConvenio.GetHashCode().ToString()).First();

                    // Copies the amount and the number of instalments onto the sale record just
                    // read, so the other sale fields keep their current values when it is saved.
                    DadosVenda.vlr_conv = dr["vlr_pagto"].ToDouble();
                    DadosVenda.qt_parc_conv = dr["qtde_parc"].ToInt32();

                    Venda.DadosVenda = DadosVenda;

                    // AdicionaConvenio works from Venda.DadosVenda, which is why the record is
                    // assigned on the line before.
                    if (!Venda.AdicionaConvenio())
                    {
                        clsFuncoes.Critica("Não foi possível efetuar o recebimento em convênio.");
                        return true;
                    }
                }

                // Every path, including the failures reported to the operator and the caught
                // exception, returns true, so a caller cannot stop the conversion on this result.
                return true;

            }
            catch (Exception e)
            {
                clsFuncoes.LogSistema(string.Format("Erro em GravarDadosconvenio: {0}", e), false, false);
                return true;
            }
        }

        /// <summary>
        /// Salva os bins recebidos no orçamento na venda.
        /// </summary>
        /// <param name="_lngCdOrc">Codigo do orçamento/venda.</param>
        /// <returns></returns>
        private bool GravarDadosPlataformaBeltaro(long _lngCdOrc)
        {
            try
            {
                Venda Venda = new Venda(clsObjetos.CN);
                PDV_VD DadosVenda = new PDV_VD();
                DataSet dtSetBins = new DataSet();
                List<string> beltaroBins = new List<string>();

                // Bins are copied only for sales that are not telesales orders.
                if (!booVdTelevendas)
                {
                    if (!Venda.GetBinsPlataformaBeltaroOrc(ref dtSetBins, _lngCdOrc))
                    {
                        return true;
                    }

                    // The sale record is read only to confirm a current sale exists; its contents
                    // are not used afterwards.
                    if (!Venda.getVendaAtual(ref DadosVenda, false))
                    {
                        clsFuncoes.Critica("Dados da venda não encontrado");
                        return true;
                    }

                    // Collects each COD_BIN value as text, one entry per quote row, in query
                    // order.
                    foreach (DataRow dr in dtSetBins.Tables[0].Rows)
                    {
                        beltaroBins.Add(dr["COD_BIN"].ToString());
                    }

                    Venda.SincronizarBinsBeltaro(beltaroBins);
                }

                return true;

            }
            catch (Exception e)
            {
                // Only the stack trace is logged, not the exception message, and the method still
                // returns true.
                clsFuncoes.LogSistema(string.Format("Erro em GravarDadosBin: {0}", e.StackTrace), false, false);
                return true;
            }
        }

        /// <summary>
        /// Método responsável por registrar na venda os itens relacionados ao Kit de produto.
        /// </summary>
        /// <param name="lngCdProd">Código do kit de produto.</param>
        /// <param name="lngCdVend">Código do vendedor.</param>
        /// <param name="dblQt">Quantidade do kit de produto.</param>
        /// <param name="intLibVdConv">Qual sessão que foi liberada a venda.</param>
        /// <param name="strProtocoloManipulado">Número do protocolo do manipulado retornado pela prevenda.</param>
        private bool RegistraProdutosKit(long lngCdProd, long lngCdVend, double dblQt, int intLibVdConv, string strProtocoloManipulado, double percDescItem, double vlrDescItem, bool booflagdiretopdv = false)
        {
            StringBuilder cSQL = new StringBuilder();
            DataSet DtSet = new DataSet();
            DataSet DtSetProd = new DataSet();
            PDV_VD DadosDeVenda;
            PDV_VD_IT DadosDeVendaIt;
            PersistenciaDB.Venda Venda = new PersistenciaDB.Venda(clsObjetos.CN);
            PersistenciaDB.Produtos.Produto Produto = new PersistenciaDB.Produtos.Produto(clsObjetos.CN);

            Venda.SetBemMaisFidelidade(ref BemMaisFidelidade);
            Venda.SetApiReShop(ref Reshop);
            Venda.SetApiCresceVendas(ref ApiCresceVendas);
            Venda.SetApiPropz(ref ApiPropz);
            Venda.SetBeltaroPromo(BeltaroPromo);

            string strWhere;
            double cdSeqKit = 0;
            double vlrProdDesc = 0;

            cSQL.Clear();
            // Reads every component of the kit with its quantity and kit price; the join matches
            // est_prod on the kit code, so ds_usual is the kit's own description on every row.
            cSQL.Append(" SELECT est_prod_kit_cpl.cd_prod,est_prod_kit_cpl.qt_prod, ");
            cSQL.Append("        est_prod_kit_cpl.vlr_prod, est_prod_kit_cpl.vlr_prod_kit, ");
            cSQL.Append("        est_prod.ds_usual ");
            cSQL.Append(" FROM est_prod_kit_cpl");
            cSQL.Append("     INNER JOIN est_prod");
            cSQL.Append("         ON est_prod_kit_cpl.cd_emp = est_prod.cd_emp");
            cSQL.Append("         AND est_prod_kit_cpl.cd_prod_kit = est_prod.cd_prod");
            cSQL.Append(" WHERE est_prod_kit_cpl.cd_emp = " + clsObjetos.intCdEmp);
            cSQL.Append(" AND est_prod_kit_cpl.cd_prod_kit = " + lngCdProd);

            // No components means the kit cannot be sold, so the method stops before opening a
            // sale or touching the screen.
            if (!clsObjetos.CN.getReg(ref DtSet, cSQL, 1))
            {
                clsFuncoes.Advertencia("Produtos do kit não encontrado. \nNão foi possível registrar o kit.");
                return false;
            }

            // Shows the kit description in the product panel; every row holds the same
            // description, so row 0 is enough.
            lblDsProd.Text = DtSet.Tables[0].Rows[0]["ds_usual"].ToString();

            cSQL.Clear();
            // Fetches the kit's table price for the current branch; coalesce turns a missing price
            // into 0, which the next check rejects.
            cSQL.Append(" SELECT coalesce(vlr_tabela,0) as vlr_tabela");
            cSQL.Append(" FROM v_pdv_vd_est_prod");
            cSQL.Append(" WHERE v_pdv_vd_est_prod.cd_emp = " + clsObjetos.intCdEmp);
            cSQL.Append(" AND v_pdv_vd_est_prod.cd_filial = " + clsObjetos.intCdFilial);
            cSQL.Append(" AND v_pdv_vd_est_prod.cd_prod = " + lngCdProd);

            if (!clsObjetos.CN.getReg(ref DtSetProd, cSQL, 1))
            {
                clsFuncoes.Advertencia("Produto " + DtSet.Tables[0].Rows[0]["ds_usual"].ToString() + " não cadastrado na filial corrente. \nNão foi possível registrar o kit.");
                return false;
            }

            if (DtSetProd.Tables[0].Rows[0]["vlr_tabela"].ToDouble() == 0)
            {
                clsFuncoes.Advertencia("Produto " + DtSet.Tables[0].Rows[0]["ds_usual"].ToString() + " sem preço definido para essa filial. \nNão foi possível registrar o kit");
                return false;
            }

            // Scopes the sequence to this sale and this kit code, so selling the same kit twice in
            // one sale gives each sale its own cd_seq_kit.
            strWhere = " cd_emp = " + clsObjetos.intCdEmp;
            strWhere += " AND cd_filial = " + clsObjetos.intCdFilial;
            strWhere += " AND cd_vd = " + PersistenciaDB.Venda.lngCdVd;
            strWhere += " AND cd_prod_kit = " + lngCdProd;

            // cd_seq_kit groups the lines of this one kit sale, and CancelaItensRegistradosKit
            // later uses it to remove them together.
            clsObjetos.CN.generateNextID(ref cdSeqKit, "pdv_vd_it", "cd_seq_kit", strWhere, false);

            // The panel values are formatted with N2 and parsed back below, so the unit and total
            // figures are computed from the two-decimal values shown to the operator.
            lblQtdeProd.Text = dblQt.Formatar("N2");
            lblPrecoProd.Text = DtSetProd.Tables[0].Rows[0]["vlr_tabela"].ToDouble().Formatar("N2");

            if (vlrDescItem != 0) {
                lblDescProd.Text = vlrDescItem.Formatar("N2");
                // A fixed discount value is spread per unit: price 50.00, quantity 2 and discount
                // 10.00 give 50 − 10/2 = 45.00 per unit and a total of 90.00.
                vlrProdDesc = Math.Round(lblPrecoProd.Text.ToDouble() - (lblDescProd.Text.ToDouble() / lblQtdeProd.Text.ToDouble()), 2);
            } else {
                lblDescProd.Text = dblPercDescPDV.Formatar("N2");
                // Without a fixed value, the form's percentage applies: price 50.00 at 10 percent
                // gives 50 − 5 = 45.00 per unit.
                vlrProdDesc = Math.Round(lblPrecoProd.Text.ToDouble() - (lblPrecoProd.Text.ToDouble() * lblDescProd.Text.ToDouble() / 100), 2);
            }
            lblTotProd.Text = (lblQtdeProd.Text.ToDouble() * vlrProdDesc).Formatar("N2");

            //se a venda ainda não foi aberta realiza a abertura da venda
            if (!Venda.VendaAberta(false))
            {
                DadosDeVenda = new PDV_VD();
                DadosDeVenda.cd_emp = clsObjetos.intCdEmp;
                DadosDeVenda.cd_filial = clsObjetos.intCdFilial;
                DadosDeVenda.cd_cx = clsObjetos.intNrCaixa;
                DadosDeVenda.cd_frm_pgto = intCdFormaPgto;

                Venda.DadosVenda = DadosDeVenda;
                if (!Venda.AbreVenda(this, false, false))
                {
                    clsFuncoes.Critica("Não foi possível abrir venda.");
                    return false;
                }
            }

            // Counts the components already registered, so the failure paths know whether there is
            // a partial kit to cancel.
            int i = 0;
            foreach (DataRow dr in DtSet.Tables[0].Rows)
            {
                DadosDeVendaIt = new PDV_VD_IT();

                // Checked per component. A zero price on a later component ends the method, and
                // the components already registered are cancelled as a group.
                if (dr["vlr_prod_kit"].ToDouble() == 0)
                {
                    clsFuncoes.Advertencia("Produto sem preço definido para essa filial. \nNão foi possível registrar o kit.");

                    if (i > 0)
                    {
                        CancelaItensRegistradosKit(cdSeqKit);
                        MostraProdutos();
                    }

                    return false;
                }

                //se passou percentual de desconto repassada pelo crescevendas
                if (percDescItem != 0)
                    dblPercDescPDV = percDescItem; 

                // Component lines always take their discount rate from dblPercDescPDV; vlrDescItem
                // only affects the panel values computed above.
                DadosDeVendaIt.cd_emp = clsObjetos.intCdEmp;
                DadosDeVendaIt.cd_filial = clsObjetos.intCdFilial;
                DadosDeVendaIt.cd_vd = PersistenciaDB.Venda.lngCdVd;
                DadosDeVendaIt.cd_prod = dr["cd_prod"].ToLong();
                DadosDeVendaIt.cd_barras = Produto.BuscaCodigoBarras(dr["cd_prod"].ToLong(), false);
                // The line quantity is the kit quantity times the component quantity per kit: 2
                // kits of a component with qt_prod 3 give 6 units.
                DadosDeVendaIt.qt_it = dblQt * (double)dr["qt_prod"].ToDouble();
                DadosDeVendaIt.vlr_it = Math.Round(dr["vlr_prod_kit"].ToDouble(), 2);
                DadosDeVendaIt.tx_desc = dblPercDescPDV;
                // Gross is the rounded component kit price times the quantity: 6 × 4.99 = 29.94;
                // at 10 percent the discount is 2.994, rounded to 2.99, leaving a net of 26.95.
                DadosDeVendaIt.vlr_tot_it = Math.Round((dr["vlr_prod_kit"].ToDouble()), 2) * DadosDeVendaIt.qt_it;
                DadosDeVendaIt.vlr_desc_it = DadosDeVendaIt.vlr_tot_it * (DadosDeVendaIt.tx_desc / 100);
                DadosDeVendaIt.vlr_desc_it = Math.Round(DadosDeVendaIt.vlr_desc_it, 2);
                DadosDeVendaIt.vlr_liq_it = Math.Round(DadosDeVendaIt.vlr_tot_it - DadosDeVendaIt.vlr_desc_it, 2);
                // The net value is held at one cent or more, so a 100 percent discount gives 0.01
                // and not 0.
                if (DadosDeVendaIt.vlr_liq_it < 0.01)
                {
                    DadosDeVendaIt.vlr_liq_it = 0.01;
                }
                DadosDeVendaIt.cd_vend = lngCdVend;
                DadosDeVendaIt.st_it = enumStProdVd.stNormal;
                DadosDeVendaIt.dt_receita = clsFuncoes.GetData().ToDate();
                DadosDeVendaIt.tipo_desconto = 0;
                DadosDeVendaIt.libera_vd_conv = intLibVdConv;
                DadosDeVendaIt.nr_protocolo_manipulado = strProtocoloManipulado;
                // These three fields tie the line to the kit code, its sequence in this sale and
                // the kit quantity, which lets the lines be found and cancelled together.
                DadosDeVendaIt.cd_prod_kit = lngCdProd;
                DadosDeVendaIt.cd_seq_kit = cdSeqKit;
                DadosDeVendaIt.qt_it_kit = dblQt;
                // The flag_direto_caixa field gets 1 when the caller passes booflagdiretopdv and 0
                // otherwise.
                if (booflagdiretopdv)
                    DadosDeVendaIt.flag_direto_caixa = 1;
                else
                    DadosDeVendaIt.flag_direto_caixa = 0;



                // RegistraProduto reads the line from Venda.DadosVendaItem, so the record must be
                // assigned first.
                Venda.DadosVendaItem = DadosDeVendaIt;

                //registra o produto
                if (!Venda.RegistraProduto(0, false, true, true, false))
                {
                    clsFuncoes.Critica("Não foi possível registrar o produto " + dr["ds_usual"].ToString());

                    //se conseguiu registrar pelo menos um produto mas não todos, desfaz o que foi registrado
                    if (i > 0)
                        CancelaItensRegistradosKit(cdSeqKit);

                    // The grid is refreshed on this failure even when nothing was registered; the
                    // zero-price failure above refreshes it only after a cancellation.
                    MostraProdutos();

                    return false;
                }

                i++;
            }

            //atualiza o grid
            MostraProdutos();

            // Clears the product panel only after the grid shows the new lines.
            LimparProduto();

            return true;
        }

        /// <summary>
        /// Metodo responsável por gravar as liberações procedimentos e outras liberações do orçamento.
        /// </summary>
        /// <param name="_lngCdOrc">Codigo do orçamento.</param>
        private bool GravaLiberacoesProcedimentoOrcamento(long _lngCdOrc)
        {
            PDV_VD_GLB_PROCD_OUTR_LIB DadosDeVendaProcd;
            StringBuilder cSQL = new StringBuilder();
            DataSet DtSetProdOutrLib = new DataSet();
            PersistenciaDB.Venda Venda = new PersistenciaDB.Venda(clsObjetos.CN);

            // Reads the procedure releases and other releases recorded on the quote, each with the
            // user who granted it.
            cSQL.Append(" SELECT cd_emp, cd_filial, cd_outr_procd, cd_usu");
            cSQL.Append(" FROM est_orc_glb_procd_outr_lib");
            cSQL.Append(" WHERE cd_emp = " + clsObjetos.intCdEmp);
            cSQL.Append(" AND cd_filial = " + clsObjetos.intCdFilial);
            cSQL.Append(" AND cd_orc = " + _lngCdOrc);

            //verifica se existem liberações no orçamento
            if (!clsObjetos.CN.getReg(ref DtSetProdOutrLib, cSQL, 1)) return true;

            // Rows are saved one at a time; if a later save fails, the releases already written
            // stay on the sale.
            foreach (DataRow dr in DtSetProdOutrLib.Tables[0].Rows)
            {
                DadosDeVendaProcd = new PDV_VD_GLB_PROCD_OUTR_LIB();

                DadosDeVendaProcd.cd_emp = clsObjetos.intCdEmp;
                DadosDeVendaProcd.cd_filial = clsObjetos.intCdFilial;
                DadosDeVendaProcd.cd_vd = PersistenciaDB.Venda.lngCdVd;
                DadosDeVendaProcd.cd_outr_procd = dr["cd_outr_procd"].ToInt32();
                DadosDeVendaProcd.cd_usu = dr["cd_usu"].ToLong();

                Venda.DadosVendaProcd = DadosDeVendaProcd;

                if (!Venda.GravaLiberacoesProcedimentoVenda())
                {
                    clsFuncoes.Critica("Não foi possível gravar as liberações do orçamento.");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Grava os dados do cheques conforme o codigo do orçamento
        /// </summary>
        /// <param name="_lngCdOrc">Codigo do orçamento.</param>
        private bool GravaDadosChequesOrcamento(long _lngCdOrc)
        {
            StringBuilder cSQL = new StringBuilder();
            DataSet DtSet = new DataSet();
            // Numbers the cheques in the order they are added, starting at 1.
            int c = 0;
            PersistenciaDB.Venda Venda = new PersistenciaDB.Venda(clsObjetos.CN);

            cSQL.Append(" select nr_chq,c1_chq,c2_chq,c3_chq,ano_chq,vlr_pag,");
            cSQL.Append("dt_vencto,cd_bc_chq,ag_chq,cpf,nr_cnt_chq,comp_chq,mes_ano_cnt_chq");
            cSQL.Append(" FROM est_orc_pag_cheque");
            cSQL.Append(" WHERE cd_emp = " + clsObjetos.intCdEmp);
            cSQL.Append(" AND cd_filial = " + clsObjetos.intCdFilial);
            cSQL.Append(" AND cd_orc = " + _lngCdOrc);

            //verifica se foi regitrado cheques no orçamento
            if (!clsObjetos.CN.getReg(ref DtSet, cSQL, 1)) return true;

            // Each cheque is checked just before it is added, so an invalid later row returns
            // false while the cheques before it are already on the sale.
            foreach (DataRow dr in DtSet.Tables[0].Rows)
            {

                //trava para evitar cheques sem informação essencial no numero do cheque
                if (dr["nr_chq"].ToString().Trim().Length == 0)
                {
                    clsFuncoes.Informacao("Numero do cheque adicionado ao pedido não é válido.Os cheques serão desconsiderados!\nCheque : " + dr["nr_chq"].ToString().Trim());
                    return false;
                }

                //trava para evitar cheques sem informação essencial no c3 do cheque
                if (dr["c3_chq"].ToString().Trim().Length == 0)
                {
                    clsFuncoes.Informacao("C3 do cheque adicionado ao pedido não é válido.Os cheques serão desconsiderados!\nC3 : " + dr["c3_chq"].ToString().Trim());
                    return false;
                }

                //trava para evitar cheques sem informação essencial no ano do cheque
                if (dr["ano_chq"].ToString().Trim().Length == 0)
                {
                    clsFuncoes.Informacao("Ano do cheque adicionado ao pedido não é válido.Os cheques serão desconsiderados!\nAno do cheque : " + dr["ano_chq"].ToString().Trim());
                    return false;
                }

                //trava para evitar cheques sem informação essencial no valor do cheque
                if (dr["vlr_pag"].ToDouble() <= 0)
                {
                    clsFuncoes.Informacao("Valor do cheque adicionado ao pedido não é válido.Os cheques serão desconsiderados!Valor do cheque : " + dr["vlr_pag"].ToDouble().ToString());
                    return false;
                }

                //trava para evitar cheques sem informação essencial no Codigo do banco
                if (!dr["cd_bc_chq"].IsNumeric())
                {
                    clsFuncoes.Informacao("Codigo do banco adicionado ao pedido não é válido.Os cheques serão desconsiderados!Codigo do banco : " + dr["cd_bc_chq"].ToString());
                    return false;
                }

                //trava para evitar cheques sem informação essencial na Compensação
                if (dr["comp_chq"].ToString().Trim().Length == 0)
                {
                    clsFuncoes.Informacao("Dados de Compensação adicionado ao pedido não é válido.Os cheques serão desconsiderados!Compensação : " + dr["comp_chq"].ToString());
                    return false;
                }

                //trava para evitar cheques sem informação essencial no número da conta
                if (dr["nr_cnt_chq"].ToString().Trim().Length == 0)
                {
                    clsFuncoes.Informacao("Número da Conta do cheque adicionado ao pedido não é válido.Os cheques serão desconsiderados!Numero da conta : " + dr["nr_cnt_chq"].ToString());
                    return false;
                }

                //trava para evitar cheques sem informação essencial no vencimento
                if (!dr["dt_vencto"].ToString().IsDate())
                {
                    clsFuncoes.Informacao("Data de vencimento do cheque adicionado ao pedido não é válida.Os cheques serão desconsiderados!Data de vencimento : " + dr["dt_vencto"].ToString());
                    return false;
                }

                c++;

                PDV_VD_CHQS DadosVendaCheque = new PDV_VD_CHQS();
                DadosVendaCheque.cd_emp = clsObjetos.intCdEmp;
                DadosVendaCheque.cd_filial = clsObjetos.intCdFilial;
                DadosVendaCheque.cd_vd = PersistenciaDB.Venda.lngCdVd;
                DadosVendaCheque.nr_ord = c;
                DadosVendaCheque.nr_chq = dr["nr_chq"].ToString().Trim();
                // The c3_chq column is stored in the sr_chq field of the sale cheque.
                DadosVendaCheque.sr_chq = dr["c3_chq"].ToString().Trim();
                DadosVendaCheque.ano_chq = dr["ano_chq"].ToString().Trim();
                DadosVendaCheque.vl_chq = dr["vlr_pag"].ToDouble();
                DadosVendaCheque.dt_vencto = dr["dt_vencto"].ToDate();
                DadosVendaCheque.cd_bc_chq = dr["cd_bc_chq"].ToInt32();
                DadosVendaCheque.ag_chq = dr["ag_chq"].ToString();
                DadosVendaCheque.cpf_cgc_emi = dr["cpf"].ToString(); //adiciona cpf do emitente
                // Emitter name, phone, authorisation and CMC7 are not held on the quote, so they
                // are written as empty strings.
                DadosVendaCheque.nm_emi = string.Empty;
                DadosVendaCheque.fone_emi = string.Empty;
                DadosVendaCheque.nr_cnt_chq = dr["nr_cnt_chq"].ToString();
                DadosVendaCheque.aut_chq = string.Empty;
                DadosVendaCheque.comp_chq = dr["comp_chq"].ToString();
                DadosVendaCheque.c1_chq = dr["c1_chq"].ToInt32();
                DadosVendaCheque.c2_chq = dr["c2_chq"].ToInt32();
                DadosVendaCheque.cmc7_chq = string.Empty;
                DadosVendaCheque.mes_ano_cnt_chq = dr["mes_ano_cnt_chq"].ToString().Trim();
                // The issue date is the current system date from clsFuncoes, not a value taken
                // from the quote.
                DadosVendaCheque.dt_emi = clsFuncoes.GetData().ToDate();

                Venda.DadosVendaCheque = DadosVendaCheque;

                // A failed add returns false with no message here.
                if (!Venda.AdicionaCheque(false, false))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Grava dados da nortadex do orçamento na venda.
        /// </summary>
        /// <param name="_lngCdOrc">Codigo do orçamento.</param>
        private bool GravaDadosNortadex(long _lngCdOrc)
        {
            PDV_VD_NORTADEX OrcamentoNortadex = new PDV_VD_NORTADEX();
            StringBuilder cSQL = new StringBuilder();
            DataSet DtSetFebra = new DataSet();
            PersistenciaDB.Venda Venda = new PersistenciaDB.Venda(clsObjetos.CN);

            // Reads the card, document, transaction and authorised amount recorded on the quote in
            // est_orc_nortadex.
            cSQL.Append(" SELECT cd_emp, cd_filial, cd_orc, id_empresa, nr_cartao, cpf_cgc,");
            cSQL.Append("     nr_transacao, vlr_aut, prog_desc, pede_senha");
            cSQL.Append(" FROM est_orc_nortadex");
            cSQL.Append(" WHERE cd_emp = " + clsObjetos.intCdEmp);
            cSQL.Append(" AND cd_filial = " + clsObjetos.intCdFilial);
            cSQL.Append(" AND cd_orc = " + _lngCdOrc);

            //Verifica se existem dados nortadex no orçamento
            if (!clsObjetos.CN.getReg(ref DtSetFebra, cSQL, 1)) return true;

            // Only the first row is copied, so the sale holds at most one such record per quote.
            DataRow dr = DtSetFebra.Tables[0].Rows[0];
            OrcamentoNortadex = new PDV_VD_NORTADEX();

            OrcamentoNortadex.cd_emp = clsObjetos.intCdEmp;
            OrcamentoNortadex.cd_filial = clsObjetos.intCdFilial;
            OrcamentoNortadex.cd_vd = PersistenciaDB.Venda.lngCdVd;
            OrcamentoNortadex.id_empresa = dr["id_empresa"].ToInt32();
            OrcamentoNortadex.nr_cartao = dr["nr_cartao"].ToString();
            OrcamentoNortadex.cpf_cgc = dr["cpf_cgc"].ToString();
            OrcamentoNortadex.nr_transacao = dr["nr_transacao"].ToString();
            OrcamentoNortadex.vlr_aut = dr["vlr_aut"].ToDouble();
            OrcamentoNortadex.prog_desc = dr["prog_desc"].ToInt32();
            OrcamentoNortadex.pede_senha = dr["pede_senha"].ToInt32();
            // GravaDadosVendaNortadex saves whatever record was assigned here.
            Venda.DadosVendaNortadex = OrcamentoNortadex;

            if (!Venda.GravaDadosVendaNortadex())
            {
                clsFuncoes.Critica("Não foi possível gravar os dados nortadex na venda.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Grava os dados de televendas na venda convertida no PDV
        /// </summary>
        /// <param name="_lngCdOrc">Codigo do orçamento.</param>
        private bool GravarDadosDinheiro(long _lngCdOrc)
        {
            try
            {
                PDV_VD DadosVenda = new PDV_VD();
                Venda Venda = new Venda(clsObjetos.CN);
                DataSet DtSetDinh = new DataSet();

                // Cash from the originating order is copied only for telesales sales.
                if (booVdTelevendas)
                {
                    if (!Venda.getDinhPedidoTelevendas(ref DtSetDinh))
                    {
                        return true;
                    }

                    if (!Venda.getVendaAtual(ref DadosVenda, false))
                    {
                        clsFuncoes.Critica("Dados da venda não encontrado");
                        return true;
                    }

                    foreach (DataRow dr in DtSetDinh.Tables[0].Rows)
                    {
                        // Rows with cd_moeda 0 are summed onto the cash already on the sale:
                        // starting at 0, rows of 20 and 30 give 20 and then 50.
                        if (dr["cd_moeda"].ToInt32() == 0)
                        {
                            DadosVenda.vlr_dinh = DadosVenda.vlr_dinh + dr["vlr_pagto"].ToDouble();
                            Venda.DadosVenda = DadosVenda;
                            // The sale is saved after each matching row, so two cash rows mean two
                            // updates.
                            if (!Venda.AlteraVenda(false))
                            {
                                clsFuncoes.Critica("Não foi possível gravar os dados de pagamento de origem do televendas na venda.");
                                // This return skips the vlrDinheiro update below, so the form
                                // field keeps its earlier value.
                                return true;
                            }
                        }
                    }

                    // Copies the final cash total into the form field vlrDinheiro once all rows
                    // are added.
                    vlrDinheiro = DadosVenda.vlr_dinh;

                    return true;
                }

                return true;
            }
            catch (Exception e)
            {
                // Exceptions are swallowed, and this method returns true on all of its paths.
                return true;
            }
        }


        private bool GravarDadosCartao(long _lngCdOrc)
        {
            try
            {
                PDV_VD DadosVenda = new PDV_VD();
                Venda Venda = new Venda(clsObjetos.CN);
                DataSet DtSetCard = new DataSet();
                // The global card flag is reset at the start of each call, including for sales
                // that are not telesales, so a flag from an earlier sale does not carry over.
                clsObjetos.booPDVTelevendasPagCartao = false;

                if (booVdTelevendas)
                {
                    if (!Venda.getCartaoPedidoTelevendas(ref DtSetCard))
                    {
                        return true;
                    }

                    // The sale record is read only to confirm a current sale exists; its contents
                    // are not used here.
                    if (!Venda.getVendaAtual(ref DadosVenda, false))
                    {
                        clsFuncoes.Critica("Dados da venda não encontrado");
                        return true;
                    }

                    foreach (DataRow dr in DtSetCard.Tables[0].Rows)
                    {
                        //Baixa com cartão
                        if (dr["cd_moeda"].ToInt32() == 3)
                        {
                            clsObjetos.booPDVTelevendasPagCartao = true;
                        }
                    }
                    return true;
                }

                return true;
            }
            catch (Exception e)
            {
                return true;
            }
        }

        /// <summary>
        /// Valida se numero do autorizador e o valor está correto e não vazio.
        /// </summary>
        /// <param name="NrAutorizador"></param>
        /// <param name="VlrValeCp"></param>
        /// <returns></returns>
        private bool ValidaValeCompra(string NrAutorizador, string VlrValeCp)
        {
            // A blank or non-numeric authorisation number is rejected.
            if (!NrAutorizador.IsNumeric())
            {
                clsFuncoes.Advertencia("Numero de autorização não informado.");
                return false;
            }

            // Only an exact zero is rejected: an empty text or a zero amount fails, while a
            // negative amount passes.
            if (VlrValeCp.ToDouble() == 0)
            {
                clsFuncoes.Advertencia("Valor do vale compras inválido.");
                return false;
            }

            return true;
        }


        /// <summary>
        /// Grava os dados de vale compras conforme o codigo do orçamento
        /// </summary>
        /// <param name="_lngCdOrc">Codigo do orçamento.</param>
        private bool GravarDadosValeCompra(long _lngCdOrc)
        {
            try
            {
                PDV_VD DadosVenda;
                PDV_VD_RC_CLI_FIDELI_VALE_COMPRA DadosVendaVlCompra;
                PersistenciaDB.Venda Venda = new PersistenciaDB.Venda(clsObjetos.CN);

                DadosVenda = new PDV_VD();
                DadosVendaVlCompra = new PDV_VD_RC_CLI_FIDELI_VALE_COMPRA();

                // The current sale is loaded before the quote is read, so a missing sale fails
                // even when the quote has no vale compras.
                if (!Venda.getVendaAtual(ref DadosVenda, false))
                {
                    clsFuncoes.Critica("Dados da venda não encontrado para atualização do valor em vale compras.");
                    return false;
                }

                StringBuilder cSQL = new StringBuilder();
                DataSet dtSet = new DataSet();

                cSQL.Append(" SELECT cd_emp, cd_filial, cd_orc, cd_ctr_vale_cp, nr_autorizador, vlr_vale_cp ");
                cSQL.Append(" FROM est_orc_rc_cli_fideli_vale_compra");
                cSQL.Append(" WHERE cd_emp = " + clsObjetos.intCdEmp);
                cSQL.Append(" AND cd_filial = " + clsObjetos.intCdFilial);
                cSQL.Append(" AND cd_orc = " + _lngCdOrc);

                //verifica se foi regitrado vale compras no orçamento
                if (!clsObjetos.CN.getReg(ref dtSet, cSQL, 1)) return true;

                // Only the first vale-compras row of the quote is copied.
                DataRow dr = dtSet.Tables[0].Rows[0];

                // Validation failures show their own warning and return false, stopping the
                // caller.
                if (!ValidaValeCompra(dr["nr_autorizador"].ToString(), dr["vlr_vale_cp"].ToString())) return false;

                DadosVendaVlCompra.cd_emp = clsObjetos.intCdEmp;
                DadosVendaVlCompra.cd_filial = clsObjetos.intCdFilial;
                DadosVendaVlCompra.cd_vd = PersistenciaDB.Venda.lngCdVd;
                DadosVendaVlCompra.cd_ctr_vale_cp = dr["cd_ctr_vale_cp"].ToLong();
                DadosVendaVlCompra.vlr_vale_cp = dr["vlr_vale_cp"].ToDouble();
                DadosVendaVlCompra.nr_autorizacao = dr["nr_autorizador"].ToString();

                // AdicionaValeCompra reads both the sale and the vale-compras link from the Venda
                // object, so both are assigned first.
                Venda.DadosVenda = DadosVenda;
                Venda.DadosVendaVlCompra = DadosVendaVlCompra;

                if (!Venda.AdicionaValeCompra(true))
                {
                    clsFuncoes.Critica("Náo foi possivel adicionar vínculo da venda com os vales compras.");
                    return false;
                }


                return true;
            }
            catch (Exception e)
            {
                // Unlike the cash and card copies, an exception here returns false.
                return false;
            }
        }

        /// <summary>
        /// Grava os dados dos vales crediario conforme o codigo do orçamento
        /// </summary>
        /// <param name="_lngCdOrc">Codigo do orçamento.</param>
        private bool GravarDadosCrediario(long _lngCdOrc)
        {
            return true;
        }

        /// <summary>
        /// Grava os dados de POS conforme o codigo do orçamento
        /// </summary>
        /// <param name="_lngCdOrc">Codigo do orçamento.</param>
        private bool GravarDadosPOS(long _lngCdOrc)
        {
            return true;
        }

    }
}
