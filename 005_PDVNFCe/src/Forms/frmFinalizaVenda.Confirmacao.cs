/*
 * Finishes a point-of-sale transaction on the payment form and handles what follows it: recording
 * the duplicata amount, confirming promo cards, vouchers and loyalty points, cancelling, and
 * printing the extra receipts. Confirma is the main path. It locks the form, checks the licence
 * and asks for consent in non-fiscal mode, runs FinalizaVenda, and then resolves whether the sale
 * was confirmed or cancelled. Its finally block runs the loyalty calls, resets the current sale id
 * and closes the form. Most helpers rebuild the sale key from company, branch and till in
 * clsObjetos plus the static PersistenciaDB.Venda.lngCdVd, then read the row with getReg. For that
 * reason lngCdVd must still hold the sale until the finally block clears it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using System.Text;
using System.Resources;
using PDVNFCe.NFCe;

using PDVNFCe.Objetos;
using PDVNFCe.Impressao;
using PDVNFCe.Convenio;
using RestSharp;
using Newtonsoft.Json;
using PDVNFCe.Fidelidade;
using PDVNFCe.BeltaroPromo;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.ConcentradorPBM;
using PDVNFCe.ClassesBD;
using PDVNFCe.SuperTroco;
using PDVNFCe.SuperTroco.Helpers.Enums;

namespace PDVNFCe.Forms
{
    public partial class frmFinalizaVenda : frmModelo
    {
        #region Eventos

        /// <summary>
        /// Runs when focus leaves the duplicata field, and Fechar also calls it with null
        /// arguments. Text that is non-numeric or negative becomes "0,00"; any other value is
        /// reformatted to N2. The value is saved as vlr_dup on the stored sale and the totals are
        /// recalculated. If the sale row can't be read or saved, the field reverts to dblVlrDupAnt
        /// and the totals are left as they were.
        /// </summary>
        private void txtVlrDuplicata_Leave(object sender, EventArgs e)
        {
            if (!txtVlrDuplicata.Text.IsNumeric())
            {
                txtVlrDuplicata.Text = "0,00";
            }
            if (txtVlrDuplicata.Text.ToDouble() < 0)
            {
                txtVlrDuplicata.Text = "0,00";
            }
            txtVlrDuplicata.Text = txtVlrDuplicata.Text.ToDouble().Formatar("N2");
            // Fechar reads ReadOnly == false as a duplicata edit still in progress, so the field
            // must be locked once the value is taken.
            txtVlrDuplicata.ReadOnly = true;
            // The key matches the one used across this form: company, branch and till from
            // clsObjetos plus the current sale id.
            var objVd = new PersistenciaDB.Venda(Objetos.clsObjetos.CN);
            var dadosVenda = new ClassesBD.PDV_VD();
            dadosVenda.cd_emp = Objetos.clsObjetos.intCdEmp;
            dadosVenda.cd_filial = Objetos.clsObjetos.intCdFilial;
            dadosVenda.cd_cx = Objetos.clsObjetos.intNrCaixa;
            dadosVenda.cd_vd = PersistenciaDB.Venda.lngCdVd;
            // getReg fills dadosVenda from the database by key and returns false when no row
            // matches.
            if (!Objetos.clsObjetos.CN.getReg(ref dadosVenda))
            {
                clsFuncoes.Critica("Dados da venda não encontrado");
                txtVlrDuplicata.Text = dblVlrDupAnt.Formatar("N2");
                return;
            }
            dadosVenda.vlr_dup = (double)txtVlrDuplicata.Text.ToDouble();
            objVd.DadosVenda = dadosVenda;
            // AlteraVenda(true) writes the whole PDV_VD row back, so the fields read by getReg
            // above are saved together with the new vlr_dup.
            if (objVd.AlteraVenda(true) == false)
            {
                clsFuncoes.Critica("Não foi possível efetuar o recebimento em duplicata.");
                txtVlrDuplicata.Text = dblVlrDupAnt.Formatar("N2");
                return;
            }
            // The flag is held true only while the totals are recalculated, the same flag Confirma
            // raises for its whole run.
            booBloqConfirmaAuto = true;
            TotalizaRecebimentos(false, false);
            booBloqConfirmaAuto = false;
        }

        /// <summary>
        /// Locks the form, finalizes the sale and settles its outcome. Each early return in
        /// non-fiscal mode re-enables the form and the keys. The finally block resets the cursor
        /// and flags, and when _bFecharTela is set it runs the loyalty calls, clears lngCdVd and
        /// may close the form. Exceptions are only logged.
        /// </summary>
        public override void Confirma()
        {
            try
            {
                // Disabling the form and blocking keys keeps the operator from starting a second
                // confirmation while this one runs. The finally block does not undo Enabled or
                // booBloqueiaTeclas.
                Cursor = Cursors.WaitCursor;
                booBloqConfirmaAuto = true;
                booBloqueiaTeclas = true;
                this.Enabled = false;
                // In non-fiscal mode the licence must validate and the operator must agree to a
                // series D record before anything is finalized.
                if (FLAG_PDV_SEM_VALOR_FISCAL)
                {
                    if (!ValidaLicenca())
                    {
                        this.Enabled = true;
                        this.booBloqueiaTeclas = false;
                        this.Refresh();
                        return;
                    }
                    if (clsFuncoes.Pergunta("Deseja gerar registro de nota série D?") == DialogResult.No)
                    {
                        this.Enabled = true;
                        this.booBloqueiaTeclas = false;
                        this.Refresh();
                        return;
                    }
                    // Set only on the non-fiscal path and always cleared in the finally block, so
                    // it lasts for this single confirmation.
                    booContingOffLine = true;
                }

                clsFuncoes.LogSistema("Método Confirma frmFinalizaVenda");

                FinalizaVenda();

                var objVd = new PersistenciaDB.Venda(Objetos.clsObjetos.CN);
                // Neither flag is set, yet the stored sale is no longer open: the code treats the
                // sale as cancelled and closes the form unless F2 was pressed.
                if (!(_CancelouVenda || _ConfirmouVenda))
                {
                    if (objVd.VendaAberta() == false)
                    {
                        _CancelouVenda = true;
                        booBloqueiaTeclas = true;

                        if (!ehTeclaF2Pressionada)
                        {
                            clsFuncoes.LogSistema("Não foi tecla F2 pressionada finalização venda.");
                            this.Close();
                            this.Dispose();
                        }
                    }
                }
                else
                {
                    // The consolidated flag is updated only once the sale has ended as confirmed
                    // or cancelled.
                    AtualizaFlagConsolidado(objVd);                   
                }
                confirmaOuCancelaVenda(_CancelouVenda || _ConfirmouVenda);
            }
            catch (Exception ex)
            {
                // Only the message is logged and nothing is shown to the operator; the finally
                // block still runs.
                clsFuncoes.LogSistema(ex.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
                booBloqConfirmaAuto = false;
                booContingOffLine = false;

                clsFuncoes.LogSistema($"Finally CD_VD: {PersistenciaDB.Venda.lngCdVd} ");

                // Closing work runs only when _bFecharTela was set during finalization; otherwise
                // the message label is cleared.
                if (_bFecharTela == true)
                {
                    // Runs before lngCdVd is reset, so the loyalty calls still see the finished
                    // sale.
                    FinalizaApisDesc();

                    clsFuncoes.LogSistema($"Confirma >> Antes if >> this.vendaFuncionalConvenioCorporativo: {this.vendaFuncionalConvenioCorporativo}");
                    if (this.vendaFuncionalConvenioCorporativo)
                    {
                        var objVd = new PersistenciaDB.Venda(Objetos.clsObjetos.CN);
                        // The sale id and till are passed explicitly and read before the id is
                        // zeroed below.
                        objVd.AtualizaTipoPBMFuncionalCorporativo(PersistenciaDB.Venda.lngCdVd, Objetos.clsObjetos.intNrCaixa);
                        clsFuncoes.LogSistema($"Confirma >> this.vendaFuncionalConvenioCorporativo: {this.vendaFuncionalConvenioCorporativo}");
                    }

                    // Clearing the static id ends the sale for every helper that builds its key
                    // from lngCdVd; any later call in this form would look up sale 0.
                    PersistenciaDB.Venda.lngCdVd = 0;

                    clsFuncoes.LogSistema($"Finally Fecha Tela CD_VD: {PersistenciaDB.Venda.lngCdVd} ");

                    booBloqueiaTeclas = true;
                    // With F2 pressed the form stays open; otherwise it is closed and disposed
                    // here.
                    if (ehTeclaF2Pressionada == false)
                    {
                        clsFuncoes.LogSistema("Não foi tecla F2 pressionada finalização venda.");
                        this.Close();
                        this.Dispose();
                    }
                }
                else
                    MostraMsg(string.Empty);
            }
        }

        /// <summary>
        /// Calls the loyalty services after a sale. A failure in the first-purchase confirmation is
        /// logged and does not stop the popup step.
        /// </summary>
        private void FinalizaApisDesc()
        {
            if (BemMaisFidelidade.estaLiberadoParaFilial)
            {
                try
                {
                    this.BemMaisFidelidade.ConfirmarPrimeiraCompra();
                    //chama API de fidelidade
                }
                catch (Exception ex)
                {
                    clsFuncoes.LogSistema("Erro ao chamar this.BemMaisFidelidade.ConfirmarPrimeiraCompra(). /n" + ex.Message);
                }
            }
            // The popup needs the branch flag and a customer CPF; an empty CPF skips it.
            if (CRESCE_VENDAS_LIBERADO_PARA_FILIAL && !string.IsNullOrEmpty(ApiCresceVendas.cpfCliente))
            {
                ApresentaPopupCresceVendas();
            }
        }

        #region Cartões Beltaro Promo

        /// <summary>
        /// Debits the Beltaro Promo card balances. If less was debited than the amount shown, the
        /// shown value is lowered to what was really debited and the totals are refreshed, so the
        /// operator can cover the difference.
        /// </summary>
        private bool ConfirmaCartaoBeltaroPromo()
        {
            // Cards are loaded lazily, only when no list is held yet.
            if (CartoesBeltaro == null)
                CarregaCartao();
            if (DescontaSaldoCartoes() == false)
            {
                clsFuncoes.Critica("O uso de um ou mais cartões Beltaro Promo não foram efetivados.");
                clsFuncoes.LogSistema("O uso de um ou mais cartões Beltaro Promo não foram efetivados.");
                // Recalculating after a short debit shows the lowered card value, so the remaining
                // balance appears for other payment forms.
                TotalizaRecebimentos(false, false);
                return false;
            }

            return true;
        }
        #endregion

        #region BeltaroPromo
        /// <summary>
        /// Applies the Beltaro Promo discounts as confirmed, writes loyalty point credits and debits,
        /// prints the points slip, then commits the discounts. The mapversion is stored on the sale
        /// only after the commit succeeds.
        /// </summary>
        private bool ConfirmaBeltaroPromo()
        {
            // Both helpers are created fresh, so no promo state carries over from earlier calls.
            BeltaroPromo.clsDescontosPromo _linxpromo = new BeltaroPromo.clsDescontosPromo();
            BeltaroPromo.clsFidelidade _Fidelidade = new BeltaroPromo.clsFidelidade();
            var DadosVenda = new ClassesBD.PDV_VD();
            DadosVenda.cd_emp = Objetos.clsObjetos.intCdEmp;
            DadosVenda.cd_filial = Objetos.clsObjetos.intCdFilial;
            DadosVenda.cd_cx = Objetos.clsObjetos.intNrCaixa;
            DadosVenda.cd_vd = PersistenciaDB.Venda.lngCdVd;
            // On a read failure the form and keys are re-enabled before returning false, since the
            // confirmation that disabled them stops here.
            if (!Objetos.clsObjetos.CN.getReg(ref DadosVenda))
            {
                clsFuncoes.Critica("Não foi possível retornar dados da venda.");
                booBloqueiaTeclas = false;
                this.Enabled = true;
                this.Refresh();
                return false;
            }
            PersistenciaDB.Venda objVd = new PersistenciaDB.Venda(Objetos.clsObjetos.CN);
            PersistenciaDB.Produtos.Produto objPro = new PersistenciaDB.Produtos.Produto(Objetos.clsObjetos.CN);
            var listaDeItens = objVd.ObtenhaListaDeItensDaVenda(Objetos.clsObjetos.intCdEmp, Objetos.clsObjetos.intCdFilial, DadosVenda.cd_vd);
            var isVendaConfirmada = true;
            // The discounts are applied with the sale flagged as confirmed. The results used below
            // (errors, loyalty card, points, map version) are read from _linxpromo afterwards.
            _linxpromo.AplicaDescontosPromo(false, isVendaConfirmada, false, DadosVenda);

            // When the error list comes back null, both the error list and the point-exchange list
            // are replaced with empty lists.
            if (_linxpromo.ErrosBeltaroPromo == null)
            {
                _linxpromo.ErrosBeltaroPromo = new List<BeltaroPromo.DTO.dtoErro>();
                _linxpromo.TrocaDePontos = new List<BeltaroPromo.BeneficioDTO>();
            }

            // Points are only written when a loyalty card with a number is attached.
            if (_linxpromo.CartaoFidelidade != null && !string.IsNullOrEmpty(_linxpromo.CartaoFidelidade.nr_cartao))
            {
                try
                {
                    // If either point record fails to save, the sale's Beltaro Promo item rows are
                    // deleted and the sale is not confirmed.
                    if (!_Fidelidade.GravaCreditoPontosBeltaroPromoBaseDados(_linxpromo, DadosVenda.cd_vd, DadosVenda.cd_ctr_glb_tp_fidel_linxpromo))
                    {
                        clsFuncoes.LogSistema("A venda BeltaroPromo não foi efetivada foi erro na base de dados local.");
                        var pdv_vd_it_beltaro_promo = new BeltaroPromo.clsItem();
                        pdv_vd_it_beltaro_promo.DeletePdv_vd_it_beltaro_promo(DadosVenda.cd_vd);
                        return false;
                    }
                    if (!_Fidelidade.GravaDebitoPontosBeltaroPromoBaseDados(_linxpromo, DadosVenda.cd_vd, DadosVenda.cd_ctr_glb_tp_fidel_linxpromo))
                    {
                        clsFuncoes.LogSistema("A venda BeltaroPromo não foi efetivada foi erro na base de dados local.");
                        var pdv_vd_it_beltaro_promo = new BeltaroPromo.clsItem();
                        pdv_vd_it_beltaro_promo.DeletePdv_vd_it_beltaro_promo(DadosVenda.cd_vd);
                        return false;
                    }

                    // Point strings are parsed and any value of zero or less counts as 0. The slip
                    // shows the net balance; for example, 120 earned and 20 used print "100".
                    // Nothing is printed when neither value is positive.
                    if (_linxpromo.CartaoFidelidade.pontosGanhos != null || _linxpromo.CartaoFidelidade.pontosUsados != null)
                    {
                        double pontosUsados = 0, pontosGanhos = 0;
                        if (_linxpromo.CartaoFidelidade.pontosGanhos != null && _linxpromo.CartaoFidelidade.pontosGanhos.ToDouble() > 0)
                            pontosGanhos = _linxpromo.CartaoFidelidade.pontosGanhos.ToDouble();
                        if (_linxpromo.CartaoFidelidade.pontosUsados != null && _linxpromo.CartaoFidelidade.pontosUsados.ToDouble() > 0)
                            pontosUsados = _linxpromo.CartaoFidelidade.pontosUsados.ToDouble();
                        if (pontosGanhos > 0 || pontosUsados > 0)
                            _Fidelidade.ImprimirFidelidadeFinalizacaoVenda(
                            _linxpromo.CartaoFidelidade.amount
                            , (pontosGanhos - pontosUsados).ToString()
                            , Objetos.clsVendaPromo.CustomerDTO.cpf
                            , _linxpromo.CartaoFidelidade.nr_cartao);
                    }
                }
                catch (Exception ex)
                {
                    clsFuncoes.LogSistema("ERRO PONTUAÇÃO LINXPROMO " + ex.Message);
                }
            }
            // If the commit fails, the sale's promo item rows are deleted only when earned points
            // parse above zero. Any exception in that check, including one from a missing loyalty
            // card, is ignored before returning false.
            if (!_linxpromo.CommitDescontos(listaDeItens, DadosVenda.cd_vd))
            {
                clsFuncoes.Critica("A venda BeltaroPromo não foi efetivada.");
                clsFuncoes.LogSistema("A venda BeltaroPromo não foi efetivada.");
                var pdv_vd_it_beltaro_promo = new BeltaroPromo.clsItem();

                try
                {
                    if (_linxpromo.CartaoFidelidade.pontosGanhos != null && _linxpromo.CartaoFidelidade.pontosGanhos.ToInt32() > 0)
                        pdv_vd_it_beltaro_promo.DeletePdv_vd_it_beltaro_promo(DadosVenda.cd_vd);
                }
                catch { }

                return false;
            }
            // A null map version is stored as 0, and it is written only after the commit
            // succeeded.
            DadosVenda.mapversion_linxpromo = _linxpromo.MapVersion is null ? 0 : _linxpromo.MapVersion.ToInt32();
            objVd.DadosVenda = DadosVenda;
            // The method returns true once the commit has succeeded, whatever this save returns.
            objVd.AlteraVenda(true);
            return true;
        }

        /// <summary>
        /// Stores the card value on the sale and updates the label. DescontaSaldoCartoes compares
        /// the next debit against this label.
        /// </summary>
        private void AtualizaValorCartoesBeltaro(double valorDescontado)
        {
            var dadosVenda = BuscaVenda();
            dadosVenda.vlr_cartoes_beltaro = valorDescontado;
            lblVlrCartoesPromo.Text = valorDescontado.Formatar("N2");
            AtualizaVenda(dadosVenda);
        }

        /// <summary>
        /// Stores the same field as AtualizaValorCartoesBeltaro but leaves the label untouched.
        /// </summary>
        private void AtualizaValorBeltaroPromo(double valorDescontado)
        {
            var dadosVenda = BuscaVenda();
            dadosVenda.vlr_cartoes_beltaro = valorDescontado;
            AtualizaVenda(dadosVenda);
        }

        /// <summary>
        /// Throws when the save fails, so callers must catch or let it reach Confirma's handler.
        /// </summary>
        private void AtualizaVenda(ClassesBD.PDV_VD DadosVenda)
        {
            var objVenda = new PersistenciaDB.Venda(Objetos.clsObjetos.CN);
            objVenda.DadosVenda = DadosVenda;

            if (!objVenda.AlteraVenda(true))
            {
                throw new Exception("Não foi possivel atualizar a venda");
            }
        }

        /// <summary>
        /// Reports and returns false only when ValidaDescontosBeltaroPromo returns false.
        /// </summary>
        private bool ConfirmaVoucherBeltaroPromo()
        {
            if (!ValidaDescontosBeltaroPromo())
            {
                clsFuncoes.LogSistema("O uso de um ou mais Vouchers Beltaro Promo não foram efetivados.");
                clsFuncoes.Critica("O uso de um ou mais Vouchers Beltaro Promo não foram efetivados.");                
                return false;
            }

            return true;
        }
      
        /// <summary>
        /// Re-applies the promo discounts to the sale's items. If the applied-benefit list exists
        /// but is empty, it offers to delete the sale's vouchers. It returns false only when the
        /// sale row can't be read; a null benefit list skips the question.
        /// </summary>
        private bool ValidaDescontosBeltaroPromo()
        {
            var pdv_vd = new ClassesBD.PDV_VD();
            pdv_vd.cd_emp = Objetos.clsObjetos.intCdEmp;
            pdv_vd.cd_filial = Objetos.clsObjetos.intCdFilial;
            pdv_vd.cd_cx = Objetos.clsObjetos.intNrCaixa;
            pdv_vd.cd_vd = PersistenciaDB.Venda.lngCdVd;
            if (!Objetos.clsObjetos.CN.getReg(ref pdv_vd))
            {
                clsFuncoes.Critica("Não foi possível retornar dados da venda.");
                booBloqueiaTeclas = false;
                Enabled = true;
                this.Refresh();
                return false;
            }
            var _linxpromo = new BeltaroPromo.clsDescontosPromo();
            PersistenciaDB.Venda objVd = new PersistenciaDB.Venda(Objetos.clsObjetos.CN);
            PersistenciaDB.Produtos.Produto objPro = new PersistenciaDB.Produtos.Produto(Objetos.clsObjetos.CN);
            var listaDeItens = objVd.ObtenhaListaDeItensDaVenda(Objetos.clsObjetos.intCdEmp, Objetos.clsObjetos.intCdFilial, pdv_vd.cd_vd);
            _linxpromo.PDVAplicaDescontosPromo(listaDeItens, false, pdv_vd);
            if (_linxpromo.ListaBeneficiosAplicados != null && _linxpromo.ListaBeneficiosAplicados.Count == 0
                && DialogResult.Yes == clsFuncoes.Pergunta("Erro BeltaroPromo: O uso de um ou mais vouchers Beltaro Promo não foram aplicados! Deseja remover os vouchers da venda?"))
            {
                var voucher = new BeltaroPromo.clsVoucher();
                voucher.DeleteVouchersVenda(PersistenciaDB.Venda.lngCdVd.ToString());
                return true;
            }
            return true;

        }

        /// <summary>
        /// Debits the card balances and compares the amount debited with the value on the label.
        /// For example, with the label at 50,00: a debit of 30 gives false and sets both label and
        /// stored value to 30, while a debit of 50 or more gives true and changes nothing.
        /// </summary>
        private bool DescontaSaldoCartoes()
        {
            var dadosvenda = BuscaVenda();
            BeltaroPromo.clsCartaoPromo cartaoPromo = new BeltaroPromo.clsCartaoPromo(dadosvenda);
            var valorDescontado = cartaoPromo.DescontaSaldoCartoes(CartoesBeltaro);
            var pvValorUsadoCartoes = lblVlrCartoesPromo.Text.ToDouble();
            bool confirmouDesconto = valorDescontado >= pvValorUsadoCartoes;
            if (!confirmouDesconto)
            {
                AtualizaValorCartoesBeltaro(valorDescontado);
            }
            return confirmouDesconto;
        }

        #endregion
        /// <summary>
        /// Returns false while keys are blocked. If the cash or duplicata field is still editable,
        /// it commits that value, moves focus to the confirm button and returns false, so the form
        /// only closes on a later request. Cash is checked before duplicata.
        /// </summary>
        public override bool Fechar()
        {
            if (this.booBloqueiaTeclas)
                return false;

            if (!txtVlrDinheiro.ReadOnly)
            {
                txtVlrDinheiro.ReadOnly = true;
                txtVlrDinheiro_Leave(null, null);
                btnConfirma.Focus();
                return false;
            }
            if (!txtVlrDuplicata.ReadOnly)
            {
                txtVlrDuplicata.ReadOnly = true;
                txtVlrDuplicata_Leave(null, null);
                btnConfirma.Focus();
                return false;
            }

            return true;
        }
        #endregion

        #region Métodos
        /// <summary>
        /// Refreshing the label and the form forces the text to paint at once, even while a long
        /// step holds the UI thread; only non-empty messages are logged.
        /// </summary>
        private void MostraMsg(string strMsg)
        {
            lblMsg.Text = strMsg;
            lblMsg.Refresh();
            lblMsg.Update();

            this.Refresh();
            this.Update();
            if (!string.IsNullOrEmpty(strMsg))
            {
                clsFuncoes.LogSistema(strMsg);
            }
        }
        #region Reemitir comprovantes
        /// <summary>
        /// Cancels a finished sale, reading it by company, branch and sale id without the till. On
        /// success it offers a cancellation receipt. On failure, an automatic cancellation warns
        /// the operator to keep the coupon. When RETER_CUPOM_TEF is set, the operator must pass an
        /// authorization for that procedure.
        /// </summary>
        private void CancelaVenda(long lngCdVd, bool cancelamentoAutomaticoPDV = false)
        {
            PDV_VD pdv_vd = new PDV_VD();
            PersistenciaDB.Venda objVd = new PersistenciaDB.Venda(Objetos.clsObjetos.CN);
            PersistenciaDB.Usuario objUsu = new PersistenciaDB.Usuario(Objetos.clsObjetos.CN);

            long lngCdUsu = 0;
            string strNrNFiscNFCe = string.Empty;
            long lngNrECF = 0;

            pdv_vd.cd_emp = Objetos.clsObjetos.intCdEmp;
            pdv_vd.cd_filial = Objetos.clsObjetos.intCdFilial;
            pdv_vd.cd_vd = lngCdVd;

            if (Objetos.clsObjetos.CN.getReg(ref pdv_vd) == false)
            {
                clsFuncoes.Critica("Não foi possivel buscar os dados da venda para o cancelamento.");
                return;
            }

            // The sale is marked cancelled with cancelling user 1 and st_canc_paf set to 1 before
            // CancelaVendaFinalizada persists it.
            pdv_vd.cd_usu_cancel = 1;
            pdv_vd.st_canc_paf = 1;
            pdv_vd.st_vd = enumStVd.stCancelada;
            // Values are copied before the call because the cancellation receipt needs them
            // afterwards.
            lngCdUsu = pdv_vd.cd_usu_cancel;
            strNrNFiscNFCe = pdv_vd.cd_nf_serie;
            lngNrECF = pdv_vd.nr_ecf;
            objVd.DadosVenda = pdv_vd;
            if (objVd.CancelaVendaFinalizada(cancelamentoAutomaticoPDV))
            {
                if (clsFuncoes.Pergunta("Deseja realizar a impressão do comprovante de cancelamento?") == DialogResult.Yes)
                {
                    objVd.EmitiComprovanteCancelamentoVenda(lngNrECF, strNrNFiscNFCe, lngCdUsu, lngCdVd);
                    this.Enabled = true;
                }
            }
            else
            {
                if (cancelamentoAutomaticoPDV)
                {
                    var mensagemAtencao = "Não foi possível enviar cancelamento do cupom para sefaz\n Favor reter o cupom e realizar devolução ou cancelamento da nota  manualmente!";
                    clsFuncoes.Critica(mensagemAtencao);
                    clsFuncoes.ApresentaPopupCriticas(mensagemAtencao, pdv_vd.nr_ecf);
                }

                if (Objetos.clsParametros.RETER_CUPOM_TEF)
                {
                    clsFuncoes.LogSistema("Pedido Senha Retenção de Cupom.");

                    // The loop repeats until the authorization succeeds, and the form stays
                    // disabled during each attempt.
                    while (true)
                    {
                        this.Enabled = false;
                        if (objUsu.AutorizacaoUsuarios(PersistenciaDB.MovimentoCaixa.lngCdUsu, enumOutrosProcedimentos.RetencaoCupomTEF, true, false, true))
                            break;

                        this.Enabled = true;
                    }
                    this.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Returns the cashback rows for the current sale, limited to confirmed rows by default, or
        /// null when the query fails. The result goes straight into the receipt printing at the end
        /// of EmiteOutrosComprovantes.
        /// </summary>
        private DataRowCollection VerificaVendaOpenCashBack(bool confirmado = true)
        {
            var objVd = new PersistenciaDB.Venda(Objetos.clsObjetos.CN);

            var sb = new StringBuilder();
            var ds = new DataSet();
            sb.Append($@"SELECT * FROM PDV_VD_OPENCASHBACK 
                             WHERE cd_emp = {Objetos.clsObjetos.intCdEmp}
                             AND cd_filial = {Objetos.clsObjetos.intCdFilial}
                             AND cd_vd = {PersistenciaDB.Venda.lngCdVd}");

            if (confirmado)
                sb.Append(" AND CONFIRMADO = 1");

            if (Objetos.clsObjetos.CN.getReg(ref ds, sb, 1))
            {
                return ds.Tables[0].Rows;
            }

            return null;
        }
        #endregion
        /// <summary>
        /// Prints the optional receipts in a fixed order after the sale. When a DermaClub result is
        /// passed without nsuHost, it logs and returns before any other receipt is printed.
        /// </summary>
        private void EmiteOutrosComprovantes(FinalizarVendaRetorno finalizarVendaRetornoDermaClub = null)
        {
            PersistenciaDB.Venda objVd = new PersistenciaDB.Venda(Objetos.clsObjetos.CN);
            if (finalizarVendaRetornoDermaClub != null)
            {
                if (!finalizarVendaRetornoDermaClub.nsuHost.HasValue)
                {
                    clsFuncoes.LogSistema("Comprovante DermaClub Não Foi Impresso, porque retornoDermaclub era NULL");
                    return;
                }

                objVd.EmiteComprovanteDermaClub(finalizarVendaRetornoDermaClub);
            }

            if (booVdTrocaPontos == true)
                objVd.EmiteComprovanteTrocaPontos();

            if (objVd.VendaConvenio() == true)
            {
                // A configured count of 0 prints one copy. With CUPOM_VINCULADO_OPCIONAL and more
                // than one copy, the operator is asked after the first; with 3 copies, answering
                // No prints only 1.
                int intQtdeVia = QTDE_VIAS_COMPR_CONV;
                if (intQtdeVia == 0)
                    intQtdeVia = 1;

                for (int x = 0; x < intQtdeVia; x++)
                {
                    objVd.EmiteComprovanteConvenio();
                    if (Objetos.clsParametros.CUPOM_VINCULADO_OPCIONAL && intQtdeVia > 1 && x == 0
                        && clsFuncoes.Pergunta("Deseja imprimir as demais vias do comprovante de convênio?") == DialogResult.No)
                    {
                        break;
                    }
                }
            }
            if (objVd.VendaCrediario() == true)
            {
                int intQtdeVia = QTDE_VIAS_COMPR_CRED;
                if (intQtdeVia == 0)
                    intQtdeVia = 1;

                // Each copy builds a new Faturas and uses the same count rules as the agreement
                // receipt.
                for (int x = 0; x < intQtdeVia; x++)
                {
                    Faturas objFatura = new Faturas();
                    objFatura.MontaComprovanteRecebimentoCrediario();
                    objFatura = null;

                    if (Objetos.clsParametros.CUPOM_VINCULADO_OPCIONAL && intQtdeVia > 1 && x == 0
                        && clsFuncoes.Pergunta("Deseja imprimir as demais vias do comprovante de crediário?") == DialogResult.No)
                    {
                        break;
                    }
                }
            }

            if (objVd.VendaValeCompra() == true)
            {
                int vias = 2;
                if (vias == 0)
                    vias = 1;
                // Two copies are attempted. For each failed copy the operator may retry once, and
                // that retry passes true and omits the customer CPF.
                for (int x = 0; x < vias; x++)
                {
                    if (!objVd.MontaComprovanteValeCompra(false, null, cpfClienteValeCompra))
                    {
                        if (clsFuncoes.Pergunta("Não foi possivel montar comprovante Vale Compra.\nDeseja tentar montar novamente o comprovante?") == DialogResult.Yes)
                        {
                            if (!objVd.MontaComprovanteValeCompra(true))
                            {
                                clsFuncoes.Critica("Não foi possivel montar comprovante Vale Compra.");
                            }
                        }
                    }
                }
            }

            if (IMP_REL_COMP_ENTG == true && objVd.VendaEntrega(PersistenciaDB.Venda.lngCdVd) == true)
            {
                // The delivery receipt needs both the parameter and a delivery sale, and it uses
                // the net sale value shown on the form.
                int intQtdeVia = EMITE_COMP_ENTG_DUAS_VIAS ? 2 : 1;
                for (int x = 0; x < intQtdeVia; x++)
                {
                    objVd.EmiteComprovanteEntrega(lngNrOrc, lblVlrLiqVenda.Text.ToDouble());
                }
            }
            if (sProtocoloNetPoints != "")
            {
                objVd.MontaComprovanteNetPoints(sProtocoloNetPoints);
            }

            if (HABILITA_INFO_ADICIONAIS_CUPOM == true)
            {
                // The number of additional-info copies follows the delivery two-copies parameter.
                int intQtdeVia = EMITE_COMP_ENTG_DUAS_VIAS ? 2 : 1;
                for (int x = 0; x < intQtdeVia; x++)
                {
                    objVd.MontaComprovanteDadosAdicionais();
                }
            }

            // The SuperTroco receipt needs an active integration and an acceptance of Sim.
            if (Objetos.clsObjetos.SuperTrocoIntegracao != null)
            {
                if (Objetos.clsObjetos.SuperTrocoAceitacao == SuperTrocoAceitacao.Sim)
                    objVd.EmiteComprovanteSuperTroco(PersistenciaDB.Venda.lngCdVd);
            }

            var rot = VerificaVendaOpenCashBack();
            clsComprovantes.ImprimeComprovantes(".txt", true, rot);
        }

        #endregion

        /// <summary>
        /// Reads the key string under the current user's registry; a missing value becomes an empty
        /// string. An empty or invalid key opens frmSerial modally, and the result follows its
        /// Confirmou flag.
        /// </summary>
        private bool ValidaLicenca()
        {
            string strChv = (Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\XpVd\register", "Key", null)?.ToString() ?? "").ToString().Trim();

            if (strChv.Length == 0 || clsFuncoes.ValidaSerial(strChv, 98) == false)
            {
                this.Enabled = false;

                var ffrmSerial = new frmSerial();
                ffrmSerial.ShowDialog(this);
                this.Enabled = true;

                if (!ffrmSerial.Confirmou)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Any exception from focusing or showing the form is ignored.
        /// </summary>
        private void SetaFocoTela()
        {
            try
            {
                this.Focus();
                this.Show();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The parameter skips the check. Otherwise the password is asked again until it succeeds
        /// or the operator declines a retry, and the last attempt's result is returned.
        /// </summary>
        public bool ValidaSenhaCliente()
        {
            if (IGNORAR_SOLICITACAO_SENHA_COMPRA)
            {
                return true;
            }

            var sucessoSenha = clsFuncoes.VerificaSenhaCliente(this);

            while (!sucessoSenha)
            {
                var dialogResult = clsFuncoes.Pergunta("Para proseguir com a venda é necessário confirmar a senha. Deseja tentar novamente?");

                if (dialogResult == DialogResult.No)
                {
                    break;
                }

                sucessoSenha = clsFuncoes.VerificaSenhaCliente(this);
            }

            return sucessoSenha;
        }
    }
}
