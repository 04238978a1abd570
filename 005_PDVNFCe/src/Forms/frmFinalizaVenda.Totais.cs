/*
 * Runs the totals side of the sale-closing form: opening the sale discount dialog, reloading the
 * payment amounts stored on the sale row into the form, working out what is still owed or the
 * change, and checking the sale before it may close. TotalizaRecebimentos is the hub. It reloads
 * the amounts from pdv_vd, sums the controls, derives the remaining amount or change, and may
 * trigger confirmation on its own. The form's label and textbox texts are the shared state: later
 * steps parse back numbers that earlier steps wrote, so the order of calls matters. Valida chains
 * the closing checks and stops at the first one that fails. The cash field's Leave handler saves
 * the amount to the sale row and re-totals while holding off automatic confirmation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using PDVNFCe.ECNFs;
using PDVNFCe.NFCe;
using System.Net.NetworkInformation;
using System.Net.Http;
using RestSharp;
using PDVNFCe.BeltaroPromo;
using PDVNFCe.OpenCashBack.DTO;


namespace PDVNFCe.Forms
{
    public partial class frmFinalizaVenda : frmModelo
    {
        #region DESCONTOS DA VENDA

        /// <summary>
        /// Opens the discount dialog only after every guard passes: troca-de-pontos sales,
        /// televendas sales (unless PERMITE_DESC_TELEVENDAS_PDV allows them), the rounding-discount
        /// and general discount switches, and a zero net value. On return, the displayed sale data
        /// and the receipt totals are rebuilt so that they show the new discount.
        /// </summary>
        private void DescontoVenda()
        {
            // When CRM bonus is enabled, the discount action returns silently with no warning.
            if (HABILITA_CRM_BONUS) return;
            if (this.lblVlrLiqVenda.Text.ToDouble() == 0) return;

            if (booVdTrocaPontos)
                clsFuncoes.Advertencia("Operação não permitida para troca de pontos!");
            else
            {
                if (!PERMITE_DESC_TELEVENDAS_PDV)
                {
                    if (booVdTelevendas || clsObjetos.booPDVTelevendas)
                    {
                        clsFuncoes.Advertencia("Qualquer alteração na venda de origem do televendas, \nsó podera ser efetuada no sistema do televendas.");
                        return;
                    }
                }

                if (!PERMITE_DESC_ARREDON)
                {
                    clsFuncoes.Advertencia("Desconto de arredondamento não permitido.");
                    return;
                }

                if (!PERMITE_DESCONTOS)
                {
                    clsFuncoes.Advertencia("Desconto bloqueado.");
                    return;
                }

                if (lblVlrLiqVenda.Text.ToDouble() == 0)
                {
                    clsFuncoes.Advertencia("Valor da venda inválido.");
                    return;
                }

                // The form is disabled while the modal dialog is open, so no payment field can
                // change underneath it.
                this.Enabled = false;
                var frmConfDescVenda = new frmDescVenda();
                frmConfDescVenda.ShowDialog(this);
                frmConfDescVenda = null;

                this.Enabled = true;
                // A discount lowers the net value, so any cashback balance already applied is
                // recalculated through the DTO reference before the totals are rebuilt.
                if (HABILITA_OPENCASHBACK && finalizaVendaOpencashbackDto.ValorSaldoUtilizadoClienteCents > 0)
                {
                    OpenCashBack.DTO.OpenCashBackBase.RecalcularSaldoUtilizadoAposAplicacaoDesconto(ref finalizaVendaOpencashbackDto);
                }
                MostraDadosVenda();
                TotalizaRecebimentos();

            }

        }
        #endregion

        #region TOTALIZA RECEBIMENTOS

        /// <summary>
        /// Verifica se situação a forma de recebimento esta ativa e aceita recebimento
        /// </summary>
        /// <param name="strFormaRecto"></param>
        /// <returns>True ou False</returns>
        private bool ValidaFormaRecto(string strFormaRecto)
        {
            // An empty setting counts as enabled. For example, a missing entry gives "" and
            // returns true, "true" returns true, and "3" returns true because it is a positive
            // integer. Any other text is decided by ToBool.
            string strConfig = clsFuncoes.GetConfig("RecebimentosPDV", strFormaRecto, false).Trim();
            return ((strConfig == "" || strConfig.ToLower() == "true") || strConfig.ToInt32() > 0) || strConfig.ToBool();
        }

        /// <summary>
        /// Faz o totalizador dos recebimentos que fora pago na venda
        /// </summary>
        /// <param name="ehPagPosTeleVenda"></param>
        /// <param name="escCartao"></param>
        private void TotalizaRecebimentos(bool ehPagPosTeleVenda = false, bool escCartao = false)
        {
            // This order is required. The controls are first refreshed from the database, then
            // summed into lblVlrTotRec, and TotalizaRestanteTroco reads that label back.
            AtualizarValoresVenda();
            lblVlrTotRec.Text = CalcularTotalRecebido().Formatar();
            // Invalidate plus Update repaints the total at once, without waiting for the message
            // loop.
            lblVlrTotRec.Invalidate();
            lblVlrTotRec.Update();

            TotalizaRestanteTroco(escCartao);
            AtualizarControlesPagamento(ehPagPosTeleVenda);

        }

        /// <summary>
        /// Reads the in-progress sale row for this company, branch, register and sale code and
        /// copies each payment column into its control. If no row is found, the controls keep their
        /// previous values.
        /// </summary>
        private void AtualizarValoresVenda()
        {
            StringBuilder strsql = new StringBuilder();
            DataSet ds = new DataSet();
            strsql.Append("SELECT vlr_desc, vlr_dinh, vlr_chqs, vlr_cartao, vlr_tickets,");
            strsql.Append(" vlr_conv, vlr_dup, vlr_ncc, vlr_conv_pbm, vlr_cartoes_beltaro, tipo_pbm, vlr_opencashback");
            strsql.Append(" FROM pdv_vd");
            strsql.Append($" WHERE pdv_vd.cd_emp = {clsObjetos.intCdEmp}");
            strsql.Append($" AND pdv_vd.cd_filial = {clsObjetos.intCdFilial}");
            strsql.Append($" AND pdv_vd.cd_cx = {clsObjetos.intNrCaixa}");
            strsql.Append($" AND pdv_vd.cd_vd = {PersistenciaDB.Venda.lngCdVd}");
            strsql.Append($" AND pdv_vd.st_vd = {enumStVd.stEmAndamento.GetHashCode()}");

            if (clsObjetos.CN.getReg(ref ds, strsql, 1))
            {
                DataRow dRow = ds.Tables[0].Rows[0];
                // Invoke runs the control updates on the UI thread, so this method can also be
                // reached off that thread.
                this.Invoke((MethodInvoker)(() =>
                {
                    txtVlrDinheiro.Text = dRow["vlr_dinh"].ToDouble().Formatar();
                    lblVlrCheque.Text = dRow["vlr_chqs"].ToDouble().Formatar();
                    lblVlrCartao.Text = dRow["vlr_cartao"].ToDouble().Formatar();
                    lblVlrValeCompra.Text = dRow["vlr_tickets"].ToDouble().Formatar();
                    lblVlrConvenio.Text = dRow["vlr_conv"].ToDouble().Formatar();
                    txtVlrDuplicata.Text = dRow["vlr_dup"].ToDouble().Formatar();
                    lblVlrNCC.Text = dRow["vlr_ncc"].ToDouble().Formatar();
                    lblVlrPBM.Text = dRow["vlr_conv_pbm"].ToDouble().Formatar();
                    lblVlrCartoesPromo.Text = dRow["vlr_cartoes_beltaro"].ToDouble().Formatar();
                    lblVlrDescVenda.Text = dRow["vlr_desc"].ToDouble().Formatar();
                    // The super-troco value does not come from the sale row but from the accepted
                    // suggestion held in clsObjetos. It shows zero when there is none.
                    lblVlrSuperTroco.Text = clsObjetos.SuperTrocoSugeridoAceito == null ? "0,00" :
                    PDVNFCe.SuperTroco.Helpers.Functions.FormatacaoFunction.TextoContinuoParaDecimal(clsObjetos.SuperTrocoSugeridoAceito.Valor.ToDouble()).ToString();
                    if (HABILITA_OPENCASHBACK)
                    {
                        txtBoxOpencashbackValue.Text = dRow["vlr_opencashback"].ToDouble().Formatar();
                        if (finalizaVendaOpencashbackDto != null)
                        {
                            // This keeps the cashback DTO's cents in step with the amount stored
                            // on the sale, so later recalculations start from the saved value.
                            finalizaVendaOpencashbackDto.ValorSaldoUtilizadoClienteCents = OpenCashBackBase.ConvertToCents(dRow["vlr_opencashback"].ToDouble());
                        }
                    }
                }));
            }
            this.Refresh();
            this.Update();
        }
        /// <summary>
        /// Sums the ten payment controls exactly as they are displayed. The discount and
        /// super-troco labels are not part of the received total, so AtualizarValoresVenda must run
        /// first or stale text is summed.
        /// </summary>
        private double CalcularTotalRecebido()
        {
            double valorTotal = txtVlrDinheiro.Text.ToDouble() +
                                lblVlrCheque.Text.ToDouble() +
                                lblVlrCartao.Text.ToDouble() +
                                lblVlrValeCompra.Text.ToDouble() +
                                lblVlrConvenio.Text.ToDouble() +
                                txtVlrDuplicata.Text.ToDouble() +
                                lblVlrNCC.Text.ToDouble() +
                                lblVlrPBM.Text.ToDouble() +
                                lblVlrCartoesPromo.Text.ToDouble() +
                                txtBoxOpencashbackValue.Text.ToDouble();

            return valorTotal;
        }
        /// <summary>
        /// Both branches depend on lblVlrRestante, so this must run after TotalizaRestanteTroco.
        /// The second branch acts like pressing F2 when nothing is left to pay, unless automatic
        /// confirmation is blocked or the card-escape flag is set.
        /// </summary>
        private void AtualizarControlesPagamento(bool ehPagPosTeleVenda)
        {
            // This applies only after a post-televendas payment that settles the sale while
            // auto-confirm is blocked. The payment inputs are frozen instead of confirming.
            if (ehPagPosTeleVenda && lblVlrRestante.Text.ToDouble() == 0 && booBloqConfirmaAuto)
            {
                BloquearControlesPagamento();
            }

            if (lblVlrRestante.Text.ToDouble() == 0 && !booBloqConfirmaAuto && !_booEscFormRecebimentoCartao)
            {
                ehTeclaF2Pressionada = true;
                btnConfirma.PerformClick();
            }
        }

        private void BloquearControlesPagamento()
        {
            txtVlrDinheiro.Enabled = false;
            lblVlrCheque.Enabled = false;
            lblVlrCartao.Enabled = false;
            lblVlrValeCompra.Enabled = false;
            lblVlrConvenio.Enabled = false;
            txtVlrDuplicata.Enabled = false;
            lblVlrNCC.Enabled = false;
            lblVlrPBM.Enabled = false;
            txtBoxOpencashbackValue.Enabled = false;
        }

        /// <summary>
        /// Both results are reset to zero first, so only one of "remaining" or "change" is ever
        /// non-zero after a call.
        /// </summary>
        private void TotalizaRestanteTroco(bool escCartao = false)
        {
            lblVlrRestante.Text = "0,00";
            lblVlrTroco.Text = "0,00";
            // The card donation for this sale is formatted into its label and then parsed back, so
            // the arithmetic uses the same rounded value the operator sees.
            LBL_DOACAO.Text = ExisteDoacaoCartao(PersistenciaDB.Venda.lngCdVd).Formatar();
            double vlrTotRec = lblVlrTotRec.Text.ToDouble();
            double vlrTotLiq = lblVlrLiqVenda.Text.ToDouble();
            double vlrDoacao = LBL_DOACAO.Text.ToDouble();
            double vlrSuperTroco = lblVlrSuperTroco.Text.ToDouble();

            //Limpa o valor do super troco caso por ventura seja inserido em cartao
            if (escCartao)
            {
                lblVlrSuperTroco.Text = "0,00";

                if (clsObjetos.SuperTrocoAceitacao == PDVNFCe.SuperTroco.Helpers.Enums.SuperTrocoAceitacao.Sim)
                {
                    if (clsObjetos.SuperTrocoSugeridoAceito != null)
                    {
                        clsObjetos.SuperTrocoSugeridoAceito.Valor = "0,00";
                    }
                }


                vlrSuperTroco = lblVlrSuperTroco.Text.ToDouble();
            }


            // Donation and super-troco are taken out of what was received before it is compared
            // with the net sale. Example: net 100, received 80, nothing deducted gives a remaining
            // amount of 20.00.
            if (vlrTotRec - vlrDoacao - vlrSuperTroco < vlrTotLiq)
            {
                lblVlrRestante.Text = (vlrTotLiq - (vlrTotRec - vlrDoacao - vlrSuperTroco)).Formatar();
            }
            else if (vlrTotRec > vlrTotLiq)
            {
                double vlrDinheiro = txtVlrDinheiro.Text.ToDouble();
                double vlrCartao = lblVlrCartao.Text.ToDouble();

                if (vlrDinheiro + vlrCartao >= (vlrTotRec - vlrTotLiq))
                {
                    lblVlrTroco.Text = ((vlrTotRec - vlrDoacao - vlrSuperTroco) - vlrTotLiq).Formatar();
                }
            }

        }

        #endregion

        #region VALIDAÇÃO PARA FINALIZAR VENDA

        /// <summary>
        /// Runs the closing checks in order: active printer, non-zero value, enough received, card
        /// change, overpayment, change ratio, convênio, product total, promo vouchers and maximum
        /// change. Most rejections clear booBloqueiaTeclas, refresh and re-enable the form before
        /// returning false.
        /// </summary>
        private bool Valida()
        {
            //Caso não tenha impressora ativa, eu nem gero a NFCe e CFe
            if (!ECNFs.clsImpSoftwareBasico.VerificaImpressoraAtiva())
            {
                booBloqueiaTeclas = false;
                this.Refresh();
                this.Enabled = true;
                return false;
            }

            // A zero net value from empty text returns false without a message. Any other zero
            // value shows a warning first.
            if(lblVlrLiqVenda.Text.ToDouble() == 0 )
            {
                if(string.IsNullOrEmpty(lblVlrLiqVenda.Text))
                {
                    booBloqueiaTeclas = false;
                    this.Refresh();
                    this.Enabled = true;
                    return false;
                }
                else
                {
                    clsFuncoes.Advertencia("Valor da venda inválido.");
                    booBloqueiaTeclas = false;
                    this.Refresh();
                    this.Enabled = true;
                    return false;
                }
            }

            // Both sides are rounded to two decimals so that small fractions in the doubles do not
            // reject an exact payment. The donation is subtracted because it is not payment for
            // the sale.
            if (Math.Round(lblVlrLiqVenda.Text.ToDouble(), 2) > Math.Round(lblVlrTotRec.Text.ToDouble() - LBL_DOACAO.Text.ToDouble(), 2))
            {
                if (LBL_DOACAO.Text.ToDouble() > 0)
                {
                    clsFuncoes.Advertencia("Valor dos recebimentos menos a doação menor que o valor da venda.");
                }
                else
                {
                    clsFuncoes.Advertencia("Valor dos recebimentos menor que o valor da venda.");
                }
                booBloqueiaTeclas = false;
                this.Refresh();
                this.Enabled = true;
                return false;
            }

            // Change that comes from a card overpayment is only allowed if
            // PERMITE_TROCO_VENDA_SEM_DINHEIRO is set, and then only after the operator confirms
            // it.
            if (lblVlrCartao.Text.ToDouble() > lblVlrLiqVenda.Text.ToDouble() && lblVlrTroco.Text.ToDouble() > 0)
            {
                if (PERMITE_TROCO_VENDA_SEM_DINHEIRO)
                {
                    if (clsFuncoes.Pergunta("Atenção. O valor do recebimento em cartão é maior que o valor líquido da venda, gerando um troco de " +
                                lblVlrTroco.Text.ToDouble().ToString() + " reais. Tem certeza que deseja continuar?", false) == DialogResult.No)
                    {
                        booBloqueiaTeclas = false;
                        this.Refresh();
                        this.Enabled = true;
                        return false;
                    }
                }
                else
                {
                    clsFuncoes.Advertencia("O valor do recebimento em cartão é maior que o valor líquido da venda, gerando um troco de " +
                                lblVlrTroco.Text.ToDouble().ToString() + " reais. Operação não permitida.");
                    return false;
                }
            }


            //Faz a verificação para somente o dinheiro e o cartao lançado na venda
            if (lblVlrLiqVenda.Text.ToDouble() < lblVlrTotRec.Text.ToDouble() &&
               LBL_DOACAO.Text.ToDouble() == 0 &&
               lblVlrSuperTroco.Text.ToDouble() == 0)
            {
                // When there is no donation or super-troco, cash plus card must be strictly
                // greater than the surplus. Example: net 100, duplicata 90 and cash 30 gives a
                // surplus of 20, and 30 > 20 passes. Duplicata 110 and cash 10 gives 10 <= 20,
                // which is rejected.
                if (txtVlrDinheiro.Text.ToDouble() + lblVlrCartao.Text.ToDouble() <= lblVlrTotRec.Text.ToDouble() - lblVlrLiqVenda.Text.ToDouble())
                {
                    clsFuncoes.Advertencia("Valor dos recebimentos superior ao valor da venda.");
                    booBloqueiaTeclas = false;
                    this.Refresh();
                    this.Enabled = true;
                    return false;
                }

            }

            // The change is divided by net plus donation plus super-troco. Example: change 1010 on
            // a net of 10 gives 101, which is over 100, so the operator must confirm.
            if (lblVlrTroco.Text.ToDouble() / (lblVlrLiqVenda.Text.ToDouble() + LBL_DOACAO.Text.ToDouble() + lblVlrSuperTroco.Text.ToDouble()) > 100)
            {
                if (clsFuncoes.Pergunta("Valor do TROCO é 100 vezes maior que o valor da venda. Deseja continuar mesmo assim?", true) == DialogResult.No)
                {
                    booBloqueiaTeclas = false;
                    this.Refresh();
                    this.Enabled = true;
                    return false;
                }
            }

            if (!ValidaRecebimentoConvenio())
            {
                booBloqueiaTeclas = false;
                this.Refresh();
                this.Enabled = true;
                return false;
            }

            if (!ValidaTotalProdVenda()) 
            {
                booBloqueiaTeclas = false;
                this.Refresh();
                this.Enabled = true;
                return false;
            }

            if (!ValidaBeltaroPromo())
            {
                booBloqueiaTeclas = false;
                this.Refresh();
                this.Enabled = true;
                return false;
            }
            // VALOR_MAXIMO_TROCO is the limit that is compared. The amount in the message text is
            // fixed.
            if(lblVlrTroco.Text.ToDouble() > VALOR_MAXIMO_TROCO)
            {
                clsFuncoes.Advertencia("Não é possível finalizar a venda, devido ao valor do troco ser superior à R$ 1.000,00 reais!");
                booBloqueiaTeclas = false;
                this.Refresh();
                this.Enabled = true;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Recomputes the item total from the database as the sum of net item value plus
        /// apportioned freight over normal-status items, and compares it, rounded to two places,
        /// with the displayed total. If no row comes back, which the inner join gives when there
        /// are no normal items, the check passes.
        /// </summary>
        private bool ValidaTotalProdVenda()
        {
            StringBuilder strsql = new StringBuilder();
            DataSet ds = new DataSet();
            strsql.Clear();

            strsql.Append("SELECT pdv_vd.vlr_tot_prod, ");
            strsql.Append("     COALESCE(SUM(pdv_vd_it.vlr_liq_it + pdv_vd_it.vlr_frete_rat), 0) as it, ");
            strsql.Append("     SUM(pdv_vd_it.vlr_tot_it) as tot, ");
            strsql.Append("     COALESCE(pdv_vd.vlr_frete_tot,0) as frete, pdv_vd.cd_vd, pdv_vd.st_vd, pdv_vd.vlr_liq_vd ");
            strsql.Append(" FROM pdv_vd,pdv_vd_it ");
            strsql.Append(" WHERE ");
            strsql.Append("     pdv_vd.cd_emp = pdv_vd_it.cd_emp AND ");
            strsql.Append("     pdv_vd.cd_filial = pdv_vd_it.cd_filial AND  ");
            strsql.Append("     pdv_vd.cd_vd = pdv_vd_it.cd_vd");
            strsql.Append(" AND pdv_vd.cd_emp = " + clsObjetos.intCdEmp.ToString());
            strsql.Append(" AND pdv_vd.cd_filial = " + clsObjetos.intCdFilial.ToString());
            strsql.Append(" AND pdv_vd.cd_cx = " + clsObjetos.intNrCaixa.ToString());
            strsql.Append(" AND pdv_vd.cd_vd = " + PersistenciaDB.Venda.lngCdVd.ToString());
            strsql.Append(" AND pdv_vd.st_vd = " + ((int)enumStVd.stEmAndamento).ToString());
            strsql.Append(" AND pdv_vd_it.st_it = " + ((int)enumStProdVd.stNormal).ToString());
            strsql.Append(" GROUP BY vlr_tot_prod, pdv_vd.cd_vd, pdv_vd.st_vd, pdv_vd.vlr_liq_vd, pdv_vd.vlr_frete_tot ");

            if (clsObjetos.CN.getReg(ref ds, strsql, 1))
            {
                DataRow row = ds.Tables[0].Rows[0];
                decimal vlrItem = Math.Round(row["it"].ToDecimal(), 2);
                // Both sides are compared at two decimals. Any difference is written to the system
                // log before the warning appears.
                if (lblVlrTotVenda.Text.Formatar("N2").ToDouble() != vlrItem.ToDouble())
                {
                    clsFuncoes.LogSistema($"lblVlrTotVenda.Text: {lblVlrTotVenda.Text.Formatar("N2").ToDouble()} - vlrItem: {vlrItem.ToDouble()}");
                    clsFuncoes.Advertencia("Totais dos Produtos não esta condizente com o total da venda.");
                    booBloqueiaTeclas = false;
                    this.Refresh();
                    this.Enabled = true;
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Only when the promo feature is on and the sale has vouchers loaded does
        /// ConfirmaVoucherBeltaroPromo decide. Otherwise the check passes.
        /// </summary>
        private bool ValidaBeltaroPromo()
        {
            if (USA_BELTARO_PROMO)
            {
                var beltaroPromo = new clsDescontosPromo();
                if (beltaroPromo != null)
                {
                    beltaroPromo.LeVouchers(PersistenciaDB.Venda.lngCdVd);

                    if (beltaroPromo.ListaVouchersDTO.Count > 0)
                    {
                        //Fluxo normal da Venda
                        if (!ConfirmaVoucherBeltaroPromo()) { return false; }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// The voucher is confirmed first and the card second. A false result from either one
        /// cancels the sale closing.
        /// </summary>
        private bool ConfirmacaoBeltaroPromo()
        {
            //Fluxo True da validação, se retornar false a finalização da venda é cancelada
            if (clsParametrosPromo.USA_BELTARO_PROMO)
            {
                //Primeiro vou confirmar o voucher
                if (!ConfirmaBeltaroPromo()) return false;
                if (!ConfirmaCartaoBeltaroPromo()) { return false; }
            }

            return true;
        }

        /// <summary>
        /// The NCC is generated for the amount in the cashback field first. Only if that succeeds
        /// is the sale reloaded, given the amount and saved. A failure leaves the sale row
        /// untouched.
        /// </summary>
        private bool NccOpenCashBack()
        {
            OpenCashBack.clsOpenCashBack openCashBack = new OpenCashBack.clsOpenCashBack(BuscaVenda());
            var valorConvertidoOpenCashBack = txtBoxOpencashbackValue.Text.ToDouble();

            if (!openCashBack.GeraNCC(valorConvertidoOpenCashBack)) return false;
            var vendaOpencashBack = BuscaVenda();
            vendaOpencashBack.vlr_opencashback = valorConvertidoOpenCashBack;
            AtualizaVenda(vendaOpencashBack);
            txtBoxOpencashbackValue.Text = valorConvertidoOpenCashBack.Formatar("N2");
            return true;
        }

        /// <summary>
        /// Looks up the sale's vouchers by calling getVouchersVenda with true. If there are any,
        /// the operator chooses whether to delete them by barcode. Every path returns true, so this
        /// never blocks the sale.
        /// </summary>
        private bool ValidaVouchersInativosVenda(long cd_vd)
        {

            clsVoucher clsVouchers = new clsVoucher();

            List<VoucherCupomDTO> listaVouchers = clsVouchers.getVouchersVenda(true, cd_vd);

            if (listaVouchers.Count == 0) return true;

            if (clsFuncoes.Pergunta("Um ou mais vouchers não foram consumidos.\nDeseja removê-los da venda?", false) == DialogResult.No)
                return true;

            //Deleota os vouchers da venda com status inativo
            foreach (VoucherCupomDTO voucher in listaVouchers)
                clsVouchers.DeleteVoucher(voucher.barcode, cd_vd);

            return true;
        }

        /// <summary>
        /// The minimum and maximum convênio rules are checked independently. Each applies only when
        /// its percentage is greater than zero, and both use dblVlrMaxRecConv as the base.
        /// </summary>
        private bool ValidaRecebimentoConvenio()
        {
            if (dblPercMinRecConv > 0)
            {
                // A zero maximum means no product allows convênio, so the minimum can never be met
                // and the sale is stopped before the percentage is worked out.
                if (dblVlrMaxRecConv == 0)
                {
                    clsFuncoes.Advertencia("Valor máximo permitido para recebimento em convênio zerado \nFavor verificar se os produtos estão liberados para recebimento em convênio");
                    booBloqueiaTeclas = false;
                    this.Refresh();
                    this.Enabled = true;
                    return false;
                }
                if (lblVlrConvenio.Text.ToDouble() == 0)
                {
                    clsFuncoes.Advertencia("Esse convênio exige que seja recebido no mínimo \n" + dblPercMinRecConv.ToString() + "% do valor da venda em Convênio");
                    booBloqueiaTeclas = false;
                    this.Refresh();
                    this.Enabled = true;
                    return false;
                }

                // Rounds through two-decimal text and then Math.Round. Example: maximum 200,
                // minimum 10% gives 20.00, so a convênio payment of 15 is rejected. The result is
                // stored in the field dblVlrMinRecConv.
                dblVlrMinRecConv = Math.Round(((dblVlrMaxRecConv * dblPercMinRecConv) / 100).ToString().Formatar("N2").ToDouble(), 2);
                if (dblVlrMinRecConv > lblVlrConvenio.Text.ToDouble())
                {
                    clsFuncoes.Advertencia("Esse convênio exige que seja recebido no mínimo " + dblPercMinRecConv.ToString() + "% do valor da venda em Convênio \nTotalizando o valor mínimo de: " + dblVlrMinRecConv.Formatar("N2"));
                    clsFuncoes.LogSistema($"dblVlrMinRecConv: {dblVlrMinRecConv.ToString()} - lblVlrConvenio: {lblVlrConvenio.Text.ToDouble().ToString()}");
                    booBloqueiaTeclas = false;
                    this.Refresh();
                    this.Enabled = true;
                    return false;
                }
            }

            if (dblPercMaxRecConv > 0)
            {
                // The already computed maximum amount is used as the ceiling, rounded to two
                // places.
                if (lblVlrConvenio.Text.ToDouble() > Math.Round(dblVlrMaxRecConv, 2))
                {

                    clsFuncoes.Advertencia("Esse convênio só permite recebimento no percentual máximo de " + dblPercMaxRecConv.ToString() + "% da venda \nTotalizando o valor máximo de: " + dblVlrMaxRecConv.Formatar("N2"));
                    booBloqueiaTeclas = false;
                    this.Refresh();
                    this.Enabled = true;
                    return false;
                }
            }
            return true;
        }
        private void txtVlrDinheiro_Enter(object sender, EventArgs e)
        {
            // The whole amount is selected on entry, so typing replaces it instead of appending to
            // it.
            txtVlrDinheiro.SelectAll();
        }
        private void txtVlrDinheiro_KeyPress(object sender, KeyPressEventArgs e)
        {
            clsFuncoes.SoNumeros(e, enumVirgulaPonto.ConvertePontoVirgula);
        }
        /// <summary>
        /// Cleans up the typed cash amount, saves it on the sale row and re-totals. When the sale
        /// row cannot be read or saved, the text reverts to dblVlrDinhAnt.
        /// </summary>
        private void txtVlrDinheiro_Leave(object sender, EventArgs e)
        {
            if (booVendaFinalizada) return;
            if (lblVlrLiqVenda.Text.ToDouble() == 0 ) return;

            // Text that is not numeric or is negative becomes zero before formatting, so only a
            // valid non-negative amount is ever saved.
            if (!txtVlrDinheiro.Text.IsNumeric()) txtVlrDinheiro.Text = "0,00";
            if (txtVlrDinheiro.Text.ToDouble() < 0) txtVlrDinheiro.Text = "0,00";

            txtVlrDinheiro.Text = txtVlrDinheiro.Text.ToDouble().Formatar("N2");
            txtVlrDinheiro.ReadOnly = true;
            // Only the key fields are set here. getReg fills in the rest of the row, so the update
            // writes back the current values except for vlr_dinh.
            PersistenciaDB.Venda clsVenda = new PersistenciaDB.Venda(clsObjetos.CN);
            PDV_VD dadosVenda = new ClassesBD.PDV_VD
            {
                cd_emp = clsObjetos.intCdEmp,
                cd_filial = clsObjetos.intCdFilial,
                cd_cx = clsObjetos.intNrCaixa,
                cd_vd = PersistenciaDB.Venda.lngCdVd,
            };

            if (!clsObjetos.CN.getReg(ref dadosVenda, 1))
            {
                clsFuncoes.Critica("Dados da venda não encontrado");
                txtVlrDinheiro.Text = dblVlrDinhAnt.Formatar("N2");
                return;
            }

            // An unchanged amount skips both the database write and the re-total.
            if (dadosVenda.vlr_dinh == txtVlrDinheiro.Text.ToDouble()) return; //Mesmo valor

            dadosVenda.vlr_dinh = txtVlrDinheiro.Text.ToDouble();
            clsVenda.DadosVenda = dadosVenda;
            if (!clsVenda.AlteraVenda())
            {
                clsFuncoes.Critica("Não foi possível efetuar o recebimento em dinheiro.");
                txtVlrDinheiro.Text = dblVlrDinhAnt.Formatar("N2");
                return;
            }

            // The flag holds off automatic confirmation in AtualizarControlesPagamento while cash
            // is being entered. It is then cleared so later totals can confirm on their own.
            booBloqConfirmaAuto = true;
            TotalizaRecebimentos();
            booBloqConfirmaAuto = false;
        }
        private void txtVlrDuplicata_Enter(object sender, EventArgs e)
        {
            // The whole amount is selected on entry, so a new value replaces the old one.
            txtVlrDuplicata.SelectAll();
        }
        private void txtVlrDuplicata_KeyPress(object sender, KeyPressEventArgs e)
        {
            clsFuncoes.SoNumeros(e, enumVirgulaPonto.ConvertePontoVirgula);
        }
        #endregion
    }
}
