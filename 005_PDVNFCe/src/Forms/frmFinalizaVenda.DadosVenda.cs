/*
 * Reads the current sale from pdv_vd and its items, stores its flags and limits in
 * frmFinalizaVenda fields, and fills the total, discount and net-value labels. MostraDadosVenda
 * sets valorLiquido and booVdTelevendas, which the televendas loaders further down read.
 * MostraFormasPgto colors a legend of payment types for the sale's chosen payment form and shows
 * it through HabilitaLegendaFormaPgto. The three televendas loaders each reload the sale with
 * Venda.getVendaAtual, run a receipt for the order's stored payments and save the new card value
 * with AlteraVenda. EnableFormaPgtoTeleVendas switches the manual payment inputs on or off.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.PersistenciaDB.Produtos;

namespace PDVNFCe.Forms
{
    public partial class frmFinalizaVenda : frmModelo
    {
        /// <summary>
        /// Runs one grouped query over the sale header and its normal-status items, then copies the
        /// single result row into form fields and labels. On a failed or throwing query it shows an
        /// error and returns before touching any field or label.
        /// </summary>
        private void MostraDadosVenda()
        {
            StringBuilder sqlVendaItens = new StringBuilder();
            DataSet dsVendaItens = new DataSet();
            Venda TblVenda = new Venda(clsObjetos.CN);
            Produto TblProdutos = new Produto(clsObjetos.CN);
            Produto TblProdutos2 = new Produto(clsObjetos.CN);
            bool booGrava = true;

            #region SQL

            sqlVendaItens.Clear();
            sqlVendaItens.Append(" SELECT");
            sqlVendaItens.Append("     pdv_vd.vlr_desc,");
            sqlVendaItens.Append("     pdv_vd.vlr_desc_promo,");
            sqlVendaItens.Append("     pdv_vd.vd_troca_fidel,");
            sqlVendaItens.Append("     pdv_vd.nr_ped_televd,");
            // vlr_total adds the item discounts back onto the net sum; net here already includes
            // each item's share of freight (vlr_frete_rat).
            sqlVendaItens.Append("     sum(pdv_vd_it.vlr_liq_it + pdv_vd_it.vlr_frete_rat) + sum(coalesce(pdv_vd_it.vlr_desc_it, 0)) as vlr_total,");
            sqlVendaItens.Append("     sum(pdv_vd_it.vlr_liq_it + pdv_vd_it.vlr_frete_rat) as vlr_liq_it,");
            sqlVendaItens.Append("     sum(coalesce(pdv_vd_it.vlr_desc_it, 0)) as vlr_desc_it,");
            // Item-level bonus discounts, shown in txtCrmBonus when HABILITA_CRM_BONUS is on and
            // the header discount is zero.
            sqlVendaItens.Append("     sum(pdv_vd_it.vlr_desc_crm_bonus_sku + pdv_vd_it.vlr_desc_crm_bonus_default) as vlr_desc_itens_crm_bonus,");
            sqlVendaItens.Append("     pdv_vd.tipo_prazo_pgto,");
            sqlVendaItens.Append("     pdv_vd.cd_conv,");
            sqlVendaItens.Append("     pdv_vd.tipo_pbm,");
            sqlVendaItens.Append("     pdv_vd.perc_rec_conv,");
            sqlVendaItens.Append("     pdv_vd.tp_perc_rec_conv,");
            sqlVendaItens.Append("     pdv_vd.cd_cli,");
            sqlVendaItens.Append("     pdv_vd.nr_cartao_marka,");
            sqlVendaItens.Append("     pdv_vd.nr_orc,");
            // The left join leaves these columns null when the sale has no row in pdv_vd_nortadex;
            // coalesce turns them into 0 so the checks below read "not this kind of sale".
            sqlVendaItens.Append("     coalesce(pdv_vd_nortadex.cd_vd, 0) as vd_nortadex,");
            sqlVendaItens.Append("     coalesce(pdv_vd_nortadex.prog_desc, 0) as prog_desc_nortadex,");
            sqlVendaItens.Append("     coalesce(pdv_vd_nortadex.vlr_aut, 0) as vlr_aut_nortadex,");
            sqlVendaItens.Append("     coalesce(pdv_vd_nortadex.pede_senha, 0) as pede_senha_nortadex,");
            sqlVendaItens.Append("     pdv_vd.nr_cartao_marka,");
            sqlVendaItens.Append("     pdv_vd.nr_orc,");
            sqlVendaItens.Append("     pdv_vd.chv_nfce,");
            sqlVendaItens.Append("     pdv_vd.tp_emis");
            sqlVendaItens.Append(" FROM pdv_vd");
            sqlVendaItens.Append("     INNER JOIN pdv_vd_it");
            sqlVendaItens.Append("         ON pdv_vd.cd_emp = pdv_vd_it.cd_emp");
            sqlVendaItens.Append("         AND pdv_vd.cd_filial = pdv_vd_it.cd_filial");
            sqlVendaItens.Append("         AND pdv_vd.cd_vd = pdv_vd_it.cd_vd");
            sqlVendaItens.Append("     LEFT JOIN pdv_vd_nortadex");
            sqlVendaItens.Append("         ON pdv_vd.cd_emp = pdv_vd_nortadex.cd_emp");
            sqlVendaItens.Append("         AND pdv_vd.cd_filial = pdv_vd_nortadex.cd_filial");
            sqlVendaItens.Append("         AND pdv_vd.cd_vd = pdv_vd_nortadex.cd_vd");
            // Filters by company, branch, register and sale code, so the GROUP BY over header
            // columns gives one group per sale; only items whose st_it equals stNormal count
            // toward the sums.
            sqlVendaItens.Append(" WHERE pdv_vd.cd_emp = " + clsObjetos.intCdEmp);
            sqlVendaItens.Append("     AND pdv_vd.cd_filial = " + clsObjetos.intCdFilial);
            sqlVendaItens.Append("     AND pdv_vd.cd_cx = " + clsObjetos.intNrCaixa);
            sqlVendaItens.Append("     AND pdv_vd.cd_vd = " + Venda.lngCdVd);
            sqlVendaItens.Append("     AND pdv_vd_it.st_it = " + enumStProdVd.stNormal.GetHashCode());
            sqlVendaItens.Append(" GROUP BY pdv_vd.vlr_desc,pdv_vd.vlr_desc_promo, pdv_vd.vd_troca_fidel, pdv_vd.nr_ped_televd, pdv_vd.cd_conv,");
            sqlVendaItens.Append("     pdv_vd.tipo_prazo_pgto, pdv_vd.tipo_pbm, pdv_vd.perc_rec_conv, pdv_vd.tp_perc_rec_conv, pdv_vd.cd_cli,");
            sqlVendaItens.Append("     pdv_Vd.nr_cartao_marka, pdv_vd.nr_orc, pdv_vd_nortadex.cd_vd, pdv_vd_nortadex.prog_desc,");
            sqlVendaItens.Append("     pdv_vd_nortadex.vlr_aut, pdv_vd_nortadex.pede_senha, ");
            sqlVendaItens.Append("     pdv_vd.nr_cartao_marka, pdv_vd.nr_orc,pdv_vd.chv_nfce, pdv_vd.tp_emis ");

            #endregion

            #region Executa o select acima

            try
            {
                if (!clsObjetos.CN.getReg(ref dsVendaItens, sqlVendaItens, 1))
                {
                    clsFuncoes.Critica("Não foi possível totalizar venda.");
                    return;
                }

            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Não foi possível retornar dados da venda. \n" + ex.Message);
                return;
            }

            #endregion

            // Only the first row is read; every header column it holds is also a GROUP BY key.
            DataRow drwVendaItens = dsVendaItens.Tables[0].Rows[0];
            // tipo_pbm is cast straight to enumTpConv; the convênio rules below apply only when
            // this is Nenhum or Interno.
            eTpConv = (enumTpConv)drwVendaItens["tipo_pbm"].ToInt32();
            booVdTrocaPontos = drwVendaItens["vd_troca_fidel"].ToInt32() == 1;
            // Any positive nr_ped_televd marks the sale as televendas, which the CarregaValores...
            // methods check before doing anything.
            booVdTelevendas = drwVendaItens["nr_ped_televd"].ToLong() > 0;
            lngCdCli = drwVendaItens["cd_cli"].ToLong();
            lngNrOrc = drwVendaItens["nr_orc"].ToLong();
            strNrCartaoFidel = drwVendaItens["nr_cartao_marka"].ToString().Trim();

            // vd_nortadex is 0 when the left join found no pdv_vd_nortadex row, so these flags are
            // set only for sales that have one; they are only ever set to true here, never reset
            // to false.
            if (drwVendaItens["vd_nortadex"].ToLong() > 0)
            {
                booVdNortadex = true;
                dblVlrAutNortadex = drwVendaItens["vlr_aut_nortadex"].ToDouble();
               
                if (drwVendaItens["prog_desc_nortadex"].ToInt32() == 1)
                    booVdNortadexProgDesc = true;
                
                if (drwVendaItens["pede_senha_nortadex"].ToInt32() == 1)
                    booVdNortadexPedeSenha = true;
            }

            if (drwVendaItens["tipo_prazo_pgto"] != null && drwVendaItens["tipo_prazo_pgto"].ToInt32() == 1)
                booBlqPgtoPrazo = true;

            // Convênio limits: tp_perc_rec_conv 0 stores perc_rec_conv as a minimum percent, any
            // other value stores it as a maximum percent.
            if (eTpConv == enumTpConv.Nenhum || eTpConv == enumTpConv.Interno)
            {
                // Verifica se é venda convenio, e pegar parâmetros do valor máximo 
                if (drwVendaItens["cd_conv"].ToLong() > 0)
                {
                    if (drwVendaItens["tp_perc_rec_conv"].ToInt32() == 0)
                    {
                        // Valor de desconto do convênio
                        dblPercMinRecConv = drwVendaItens["perc_rec_conv"].ToDouble();
                    }
                    else
                    {
                        // Valor de vendas do convênio
                        dblPercMaxRecConv = drwVendaItens["perc_rec_conv"].ToDouble();
                    }
                    //Verificar limite maximo para vendas em convenio
                    DataTable dtLimiteConvenio = TblVenda.getValorMaximoPermitidoEmConvenio();
                    // When libera_vd_conv is false the allowed convênio value becomes 0; when the
                    // lookup returns null, dblVlrMaxRecConv keeps whatever value the field already
                    // held.
                    if (dtLimiteConvenio != null)
                    {
                        booGrava = Convert.ToBoolean(dtLimiteConvenio.Rows[0]["libera_vd_conv"]);
                        dblVlrMaxRecConv = booGrava ? Convert.ToDouble(dtLimiteConvenio.Rows[0]["vlr_max_conv"]) : 0;
                    }

                    // Scales the convênio ceiling by the maximum percent, e.g. vlr_max_conv 500
                    // with perc_rec_conv 30 gives Math.Round(500 * 0.30, 2) = 150.00.
                    if (dblPercMinRecConv == 0 && dblPercMaxRecConv > 0)
                    {
                        //verificar o valor limite que pode ser vendido em convenio
                        dblVlrMaxRecConv = Math.Round(dblVlrMaxRecConv * (dblPercMaxRecConv / 100), 2);
                    }
                }
            }

            // valorLiquido keeps the net item sum (freight included) as a number;
            // CarregaValoresCrediarioTelevendas caps the televendas installment at this value.
            valorLiquido = drwVendaItens["vlr_liq_it"].ToDouble();
            lblVlrTotVenda.Text = drwVendaItens["vlr_liq_it"].ToDouble().Formatar("N2");

            // Loyalty discount for BemMaisFidelidade customers: the returned percent is applied to
            // the total shown in lblVlrTotVenda.
            if (BemMaisFidelidade.ClientePossuiBemMais == true)
            {
                String vlrRetonorVendaBemMais = String.Empty;
                Double vlrDescontoBemMais = BemMaisFidelidade.DescontoFinalVenda(ref vlrRetonorVendaBemMais).ToDouble();

                if (vlrDescontoBemMais > 0)
                {
                    // Turns the percent into money from the label text, e.g. total 200.00 and 10%
                    // give 20.00.
                    double OldvlrDescontoBemMais = lblVlrTotVenda.Text.ToDouble() * vlrDescontoBemMais / 100;
                    clsFuncoes.Informacao(string.Format("Parabéns cliente Bem Mais. \n VOCÊ GANHOU {0}% nessa compra. \n {1}", vlrDescontoBemMais.Formatar("N2"), vlrRetonorVendaBemMais));

                    clsFuncoes.LogSistema(string.Format("Desconto {0} BEM MAIS...", vlrRetonorVendaBemMais), false);
                    clsFuncoes.LogSistema(string.Format("Percentual do Desconto: {0}", vlrDescontoBemMais.Formatar("N2")), false);
                    clsFuncoes.LogSistema(String.Format("Valor do Desconto Anterior : {0}", drwVendaItens["vlr_desc"].ToDouble().Formatar("N2")), false);
                    clsFuncoes.LogSistema(String.Format("Valor do Desconto Kit      : {0}", drwVendaItens["vlr_desc_promo"].ToDouble().Formatar("N2")), false);
                    clsFuncoes.LogSistema(String.Format("Valor do Desconto BEM MAIS : {0}", ((double)OldvlrDescontoBemMais).Formatar("N2")), false);

                    // Adds the loyalty discount onto vlr_desc in the in-memory row only, so the
                    // discount labels below include it; nothing in this method writes the row back
                    // to the database.
                    drwVendaItens["vlr_desc"] = (drwVendaItens["vlr_desc"].ToDouble() + OldvlrDescontoBemMais.ToDouble()).ToString();
                }
            }

            // With CRM bonus on, the bonus box takes the discount's place: lblVlrDescVenda is
            // forced to 0 and disabled, and the net value is total minus the bonus box.
            if (HABILITA_CRM_BONUS)
            {
                this.lblCrmBonus.Visible = true;
                this.txtCrmBonus.Visible = true;
                this.txtCrmBonus.Enabled = false;
                this.lblVlrDescVenda.Enabled = false;
                // Moves the bonus controls into the slot of whichever row is hidden, the F12 row
                // first, then the open-cashback row; when both are visible they keep their
                // designer positions.
                if (!this.lblF12.Visible)
                {
                    this.lblCrmBonus.Location = this.lblF12.Location;
                    this.txtCrmBonus.Location = this.lblVlrCrediario.Location;
                }
                else if (!this.lblOpencashbackValue.Visible)
                {
                    this.lblCrmBonus.Location = this.lblOpencashbackValue.Location;
                    this.txtCrmBonus.Location = this.txtBoxOpencashbackValue.Location;
                }

                lblVlrDescVenda.Text = 0.Formatar("N2");
                // A positive header discount (loyalty discount included) is shown as the bonus;
                // otherwise the item bonus sum is used, e.g. total 100.00, vlr_desc 0 and item
                // bonus 15.00 give a net of 85.00.
                if (drwVendaItens["vlr_desc"].ToDouble() > 0)
                {
                    //tem o mesmo valor do campo lblVlrDescVenda
                    this.txtCrmBonus.Text = drwVendaItens["vlr_desc"].ToDouble().Formatar("N2");
                    this.lblVlrLiqVenda.Text = (lblVlrTotVenda.Text.ToDouble() - txtCrmBonus.Text.ToDouble()).Formatar("N2");
                }
                else
                {
                    this.txtCrmBonus.Text = drwVendaItens["vlr_desc_itens_crm_bonus"].ToDouble().Formatar("N2");
                    this.lblVlrLiqVenda.Text = (lblVlrTotVenda.Text.ToDouble() - txtCrmBonus.Text.ToDouble()).Formatar("N2");
                }
            }
            else
            {
                // Without CRM bonus the header discount goes into the discount label and the net
                // is total minus discount, both read back from the formatted label text.
                lblVlrDescVenda.Text = drwVendaItens["vlr_desc"].ToDouble().Formatar("N2");
                this.lblVlrLiqVenda.Text = ((double)lblVlrTotVenda.Text.ToDouble() - lblVlrDescVenda.Text.ToDouble()).Formatar("N2");
            }


            // For EPharma sales, keeps the emission type and NFC-e key stored on the sale; any
            // tp_emis other than TpEmisNormal is treated as contingency.
            if (drwVendaItens["tipo_pbm"].ToInt32() == enumTpConv.EPharma.GetHashCode())
            {
                eTpConv = enumTpConv.EPharma;

                if (drwVendaItens["tp_emis"].ToInt32() == enumTpEmis.TpEmisNormal.GetHashCode())
                {
                    TpEmisEpharma = enumTpEmis.TpEmisNormal;
                }
                else
                {
                    TpEmisEpharma = enumTpEmis.TpEmisConting;
                }

                strChaveEpharma = drwVendaItens["chv_nfce"].ToString();
            }

        }

        /// <summary>
        /// Shows which payment types the sale's payment form allows, only when USA_DESCONTO_PGTO is
        /// on. The query gives one row per currency type linked to pdv_vd.cd_frm_pgto; with no
        /// payment form chosen (cd_frm_pgto 0) or a failed query, the caption is cleared and the
        /// legend is left as it is.
        /// </summary>
        private void MostraFormasPgto()
        {
            StringBuilder sqlVendaItens = new StringBuilder();
            DataSet dsVendaItens = new DataSet();

            if (!USA_DESCONTO_PGTO)
                return;

            #region SQL

            sqlVendaItens.Append(" SELECT pdv_vd.cd_frm_pgto, est_forma_pgto.ds_frm_pgto, est_forma_pgto_moeda.cd_tp_moeda");
            sqlVendaItens.Append(" FROM pdv_vd");
            sqlVendaItens.Append("     INNER JOIN est_forma_pgto");
            sqlVendaItens.Append("         ON pdv_vd.cd_emp = est_forma_pgto.cd_emp");
            sqlVendaItens.Append("         AND pdv_vd.cd_frm_pgto = est_forma_pgto.cd_frm_pgto");
            sqlVendaItens.Append("     INNER JOIN est_forma_pgto_moeda");
            sqlVendaItens.Append("         ON est_forma_pgto.cd_emp = est_forma_pgto_moeda.cd_emp");
            sqlVendaItens.Append("         AND est_forma_pgto.cd_frm_pgto = est_forma_pgto_moeda.cd_frm_pgto");
            sqlVendaItens.Append(" WHERE pdv_vd.cd_emp = " + clsObjetos.intCdEmp);
            sqlVendaItens.Append(" AND pdv_vd.cd_filial = " + clsObjetos.intCdFilial);
            sqlVendaItens.Append(" AND pdv_vd.cd_vd = " + Venda.lngCdVd);
            sqlVendaItens.Append(" AND pdv_vd.cd_frm_pgto > 0");

            #endregion

            #region Executa o select acima

            if (!clsObjetos.CN.getReg(ref dsVendaItens, sqlVendaItens, 1))
                lblFormaPgto.Text = "";
            else
            {
                // Every legend swatch is reset to Maroon first, so only the types found in this
                // query end up Green.
                lblFormaPgto.Text = "Forma de pagamento: " + dsVendaItens.Tables[0].Rows[0]["ds_frm_pgto"].ToString();
                lblCorDinheiro.BackColor = Color.Maroon;
                lblCorCheque.BackColor = Color.Maroon;
                lblCorCartao.BackColor = Color.Maroon;
                lblCorValeCompra.BackColor = Color.Maroon;
                lblCorConvenio.BackColor = Color.Maroon;
                lblCorDuplicata.BackColor = Color.Maroon;
                lblCorNCC.BackColor = Color.Maroon;
                lblCorValePresente.BackColor = Color.Maroon;
                lblCorCrediario.BackColor = Color.Maroon;
                lblCorDescontoF8.BackColor = Color.Maroon;
                lblCorOpencashback.BackColor = Color.Maroon;

                // The F8 discount swatch turns green only when rounding discounts and discounts
                // are both allowed, regardless of the payment form.
                if (PERMITE_DESC_ARREDON && PERMITE_DESCONTOS)
                {
                    lblCorDescontoF8.BackColor = Color.Green;

                }


                HabilitaLegendaFormaPgto(true);


                foreach (DataRow drw in dsVendaItens.Tables[0].Rows)
                {
                    // Several rows can mark several swatches; both cheque kinds share one swatch,
                    // and currency types without a case here leave every swatch unchanged.
                    switch ((enumTpFormaPgto)drw["cd_tp_moeda"].ToInt32())
                    {
                        case enumTpFormaPgto.TpFormaPgtoDinheiro:
                            {
                                lblCorDinheiro.BackColor = Color.Green;
                                break;
                            }
                        case enumTpFormaPgto.TpFormaPgtoChequeAVista:
                        case enumTpFormaPgto.TpFormaPgtoChequeAPrazo:
                            {
                                lblCorCheque.BackColor = Color.Green;
                                break;
                            }
                        case enumTpFormaPgto.TpFormaPgtoCartao:
                            {
                                lblCorCartao.BackColor = Color.Green;
                                break;
                            }
                        case enumTpFormaPgto.TpFormaPgtoConvenio:
                            {
                                lblCorConvenio.BackColor = Color.Green;
                                break;
                            }
                        case enumTpFormaPgto.TpFormaPgtoCrediario:
                            {
                                lblCorCrediario.BackColor = Color.Green;
                                break;
                            }
                        case enumTpFormaPgto.TpFormaPgtoValeCompra:
                            {
                                lblCorValeCompra.BackColor = Color.Green;
                                break;
                            }
                        case enumTpFormaPgto.TpFormaPgtoDuplicata:
                            {
                                lblCorDuplicata.BackColor = Color.Green;
                                break;
                            }
                        case enumTpFormaPgto.TpFormaPgtoNCC:
                            {
                                lblCorNCC.BackColor = Color.Green;
                                break;
                            }
                    }
                }

                // The gift-voucher swatch turns green when either the form's or
                // clsParametrosPromo's USA_BELTARO_PROMO flag is set.
                if (this.USA_BELTARO_PROMO)
                {
                    lblCorValePresente.BackColor = Color.Green;
                }

                if (clsParametrosPromo.USA_BELTARO_PROMO)
                {
                    lblCorValePresente.BackColor = Color.Green;
                }
            }
            #endregion
        }

        #region Funcoes de Altera Venda
        
        /// <summary>
        /// Locks the manual payment inputs for televendas sales; the card field can stay enabled,
        /// as decided in EnableFormaPgtoTeleVendas.
        /// </summary>
        private void BloqueiaFormasPgtoTeleVendas()
        {
            EnableFormaPgtoTeleVendas(false);
        }
        /// <summary>
        /// Returns true at once for non-televendas sales. Otherwise it reloads the sale, reads the
        /// order's crediário plan and runs RecebimentoCrediarioTele with the payment capped at
        /// valorLiquido. Only a failed sale load, a failed plan read or a failed AlteraVenda
        /// returns false; when the receipt call returns false the method still ends with true.
        /// </summary>
        private bool CarregaValoresCrediarioTelevendas()
        {
            Venda TblVenda = new Venda(clsObjetos.CN);
            DataSet dsCrediario = new DataSet();

            #region Grava Crediario
            if (booVdTelevendas)
            {
                #region Carrega Venda
                PDVNFCe.ClassesBD.PDV_VD cPDVVD = new PDVNFCe.ClassesBD.PDV_VD();
                if (!TblVenda.getVendaAtual(ref cPDVVD, false))
                {
                    clsFuncoes.Critica("Não foi possível retornar dados da venda para verificar se é uma venda crediario.");
                    return false;
                }
                #endregion

                if (!TblVenda.getCrediarioPedidoTelevendas(ref dsCrediario))
                    return false;

                DataRow drwTeleVendasCrediario = dsCrediario.Tables[0].Rows[0];
                Double vlrParcela = 0;
                Double vlrPagamento = 0;
                // Caps the payment at the sale's net value, e.g. vlr_pagto 120.00 with
                // valorLiquido 100.00 gives 100.00 for both installment and payment; 80.00 stays
                // 80.00.
                if (drwTeleVendasCrediario["vlr_pagto"].ToDouble() > valorLiquido)
                {
                    vlrParcela = valorLiquido;
                    vlrPagamento = valorLiquido;
                }
                else
                {
                    vlrParcela = drwTeleVendasCrediario["vlr_pagto"].ToDouble();
                    vlrPagamento = drwTeleVendasCrediario["vlr_pagto"].ToDouble();
                }
                // The form is re-enabled on every path after this call, whether the receipt
                // succeeds, the save fails or the receipt is refused.
                if (RecebimentoCrediarioTele(vlrParcela, drwTeleVendasCrediario["qtde_parc"].ToInt32(),
                    vlrPagamento, false, cPDVVD.cd_cli))
                {
                    // The card value stores the capped payment, the same value as the installment.
                    cPDVVD.vlr_cartao = vlrPagamento;
                    TblVenda.DadosVenda = cPDVVD;
                    if (!TblVenda.AlteraVenda(false))
                    {
                        this.Enabled = true;
                        return false;
                    }

                    this.Enabled = true;
                    return true;
                }

                this.Enabled = true;
            }
            #endregion

            return true;
        }
        /// <summary>
        /// For televendas sales with no card value yet, runs RecebimentoPosTelevendas for each card
        /// payment row of the order. Returns true when at least one row was received and saved, or
        /// when vlr_cartao is already positive, which counts as already recorded; non-televendas
        /// sales and failed loads return false.
        /// </summary>
        private bool CarregaValoresPagPosTelevendasCartao()
        {
            Venda TblVenda = new Venda(clsObjetos.CN);
            DataSet dsCrediario = new DataSet();
            bool grava = false;

            #region Grava Crediario
            if (booVdTelevendas)
            {
                #region Carrega Venda
                PDVNFCe.ClassesBD.PDV_VD cPDVVD = new PDVNFCe.ClassesBD.PDV_VD();
                if (!TblVenda.getVendaAtual(ref cPDVVD, false))
                {
                    clsFuncoes.Critica("Não foi possível retornar dados da venda para verificar se é uma venda POS.");
                    return grava;
                }
                #endregion

                if (!TblVenda.getPosPedidoTelevendasCartao(ref dsCrediario))
                    return grava;
                if (cPDVVD.vlr_cartao <= 0)
                {
                    foreach (DataRow drwTeleVendasC2 in dsCrediario.Tables[0].Rows)
                    {
                        if (RecebimentoPosTelevendas(drwTeleVendasC2))
                        {
                            // Each accepted row adds to vlr_cartao and is saved right away, e.g.
                            // rows of 50.00 and 30.00 save 50.00, then 80.00; a failed save
                            // returns false with the earlier rows already stored.
                            cPDVVD.vlr_cartao += drwTeleVendasC2["vlr_pag"].ToDouble();
                            TblVenda.DadosVenda = cPDVVD;
                            if (!TblVenda.AlteraVenda(false))
                            {
                                return false;
                            }
                            grava = true;
                        }
                    }
                }
                else
                {
                    grava = true;
                }
            }
            #endregion

            return grava;
        }

        /// <summary>
        /// Same flow as the card version, but reads the order's Pix rows and receives them with
        /// RecebimentoPosTelevendasPix; the received amounts also add to vlr_cartao.
        /// </summary>
        private bool CarregaValoresPagPosTelevendasPix()
        {
            Venda TblVenda = new Venda(clsObjetos.CN);
            DataSet dsCrediario = new DataSet();
            bool grava = false;

            #region Grava Crediario
            if (booVdTelevendas)
            {
                #region Carrega Venda
                PDVNFCe.ClassesBD.PDV_VD cPDVVD = new PDVNFCe.ClassesBD.PDV_VD();
                if (!TblVenda.getVendaAtual(ref cPDVVD, false))
                {
                    clsFuncoes.Critica("Não foi possível retornar dados da venda para verificar se é uma venda POS.");
                    return grava;
                }
                #endregion

                if (!TblVenda.getPosPedidoTelevendasPix(ref dsCrediario))
                    return grava;
                // A positive vlr_cartao, whether from card or Pix, skips every Pix receipt and
                // returns true.
                if (cPDVVD.vlr_cartao <= 0)
                {
                    foreach (DataRow drwTeleVendasCrediario in dsCrediario.Tables[0].Rows)
                    {
                        if (RecebimentoPosTelevendasPix(drwTeleVendasCrediario))
                        {
                            cPDVVD.vlr_cartao += drwTeleVendasCrediario["vlr_pag"].ToDouble();
                            TblVenda.DadosVenda = cPDVVD;
                            if (!TblVenda.AlteraVenda(false))
                            {
                                return false;
                            }
                            grava = true;
                        }
                    }
                }
                else
                {
                    grava = true;
                }
            }
            #endregion

            return grava;
        }

        #endregion End Funcoes de Altera Venda
        #region Atualiza Controles
        /// <summary>
        /// Shows or hides the payment-type legend swatches and the liberado/bloqueado key labels
        /// together.
        /// </summary>
        private void HabilitaLegendaFormaPgto(bool booHabilita)
        {
            lblCorDinheiro.Visible = booHabilita;
            lblCorCheque.Visible = booHabilita;
            lblCorCartao.Visible = booHabilita;
            lblCorValeCompra.Visible = booHabilita;
            lblCorConvenio.Visible = booHabilita;
            lblCorDuplicata.Visible = booHabilita;
            lblCorNCC.Visible = booHabilita;
            lblCorLiberado.Visible = booHabilita;
            lblCorBloqueado.Visible = booHabilita;
            lblLiberado.Visible = booHabilita;
            lblBloqueado.Visible = booHabilita;
            lblCorValePresente.Visible = booHabilita;
            lblCorDescontoF8.Visible = booHabilita;
        }
        /// <summary>
        /// Sets every manual payment input to booHabilita, except the card field and the
        /// open-cashback box.
        /// </summary>
        private void EnableFormaPgtoTeleVendas(bool booHabilita)
        {
            txtVlrDinheiro.Enabled = booHabilita;
            lblVlrCheque.Enabled = booHabilita;
            // The card field stays enabled when BloquearAlterarVlrTeleVendasOrcamento is false and
            // the card label already holds a positive value; otherwise it follows booHabilita.
            lblVlrCartao.Enabled = !BloquearAlterarVlrTeleVendasOrcamento && lblVlrCartao.Text.ToDouble() > 0 ? true : booHabilita;
            lblVlrValeCompra.Enabled = booHabilita;
            lblVlrConvenio.Enabled = booHabilita;
            txtVlrDuplicata.Enabled = booHabilita;
            lblVlrNCC.Enabled = booHabilita;
            lblVlrCartoesPromo.Enabled = booHabilita;
            // The open-cashback box is always disabled here, whatever booHabilita is.
            this.txtBoxOpencashbackValue.Enabled = false;

            // Refresh then Update repaints the changed controls at once instead of waiting for the
            // next message-loop paint.
            this.Refresh();
            this.Update();
        }
        #endregion
    }
}
