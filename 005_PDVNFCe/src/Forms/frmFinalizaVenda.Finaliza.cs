/*
 * Finalizes a point-of-sale sale from the payment screen in three stages, and their order matters.
 * First it validates the payments, optional cashback and SuperTroco data, then loads the sale
 * record by company, branch, register and sale code and writes change, cash and discount into it;
 * any return in this stage leaves the fiscal sale untouched. Next, Venda.FinalizaVenda issues the
 * fiscal coupon. After that, loyalty, PBM, promotion, cashback and service integrations are
 * confirmed one by one, receipts are printed and QrBeltaro and TEF payments are settled, and many
 * of these failures cancel the issued coupon. Flags such as booBloqueiaTeclas, _bFecharTela,
 * _ConfirmouVenda and _CancelouVenda report the outcome to the rest of the form.
 */
using System;
using System.Windows.Forms;
using PDVNFCe.Convenio;
using System.Data;
using PDVNFCe.Objetos;
using PDVNFCe.Basicos;
using PDVNFCe.PersistenciaDB;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Xml.Serialization;
using PDVNFCe.ClassesBD;
using PDVNFCe.ECNFs;
using PDVNFCe.ConcentradorPBM;
using PDVNFCe.TEF;
using PDVNFCe.WS;
using PDVNFCe.SuperTroco.Domain.Models;
using PDVNFCe.PersistenciaDB.SuperTroco;

namespace PDVNFCe.Forms
{
    public partial class frmFinalizaVenda : frmModelo
    {
        /// <summary>
        /// Runs the whole checkout on the UI thread. It returns true only when the sale reached the
        /// end with its TEF transactions settled. Once the fiscal sale is finalized, any partner
        /// failure cancels the coupon through CancelarVendaComCritica. The shared PBM, DermaClub,
        /// printing and SuperTroco state is reset in the finally block once the fiscal sale is
        /// finalized or after an error, whatever the way out.
        /// </summary>
        private bool FinalizaVenda()
        {
            // _bFecharTela starts false, so the screen stays open unless a later branch sets it:
            // TEF success, the failed fiscal finalization or the Nortadex confirmation failure.
            // Keys are locked and automatic confirmation is blocked while finalization runs.
            _bFecharTela = false;
            booBloqueiaTeclas = true;
            booBloqConfirmaAuto = true;
            bool booCancela = false;
            // Set once the fiscal sale is finalized, or on an error, so that the finally block
            // resets the shared state.
            bool booLimpaEstado = false;
            // Starts false, so every early return that passes this flag back reports failure until
            // it is set further down.
            booVendaFinalizada = false;

            // Only the key fields are set on this object; getReg fills the rest from the database.
            // It is then handed to Venda and to each partner call below.
            PDV_VD vdFinaliz = new PDV_VD();

            Venda venda = new Venda(clsObjetos.CN);

            // When this setting is on, the final "Confirma" question is skipped.
            bool finalizaVenda_Opcao_SQLite = IGNORA_CONFIRMACAO_FINAL_OPERACOES;

            var superTrocoRepository = new PersistenciaDB.SuperTroco.SuperTroco(clsObjetos.CN);

            try
            {
                TotalizaRecebimentos(false);

                if (!finalizaVenda_Opcao_SQLite)
                {
                    finalizaVenda_Opcao_SQLite = lblVlrCartao.Text.ToDouble() == lblVlrTotRec.Text.ToDouble();
                    finalizaVenda_Opcao_SQLite = lblVlrConvenio.Text.ToDouble() == lblVlrTotRec.Text.ToDouble();
                    finalizaVenda_Opcao_SQLite = lblVlrCheque.Text.ToDouble() == lblVlrTotRec.Text.ToDouble();
                    finalizaVenda_Opcao_SQLite = txtVlrDinheiro.Text.ToDouble() == lblVlrTotRec.Text.ToDouble();
                    finalizaVenda_Opcao_SQLite = lblVlrValeCompra.Text.ToDouble() == lblVlrTotRec.Text.ToDouble();
                    finalizaVenda_Opcao_SQLite = txtVlrDuplicata.Text.ToDouble() == lblVlrTotRec.Text.ToDouble();
                    finalizaVenda_Opcao_SQLite = lblVlrNCC.Text.ToDouble() == lblVlrTotRec.Text.ToDouble();
                    finalizaVenda_Opcao_SQLite = lblVlrPBM.Text.ToDouble() == lblVlrTotRec.Text.ToDouble();
                    finalizaVenda_Opcao_SQLite = txtBoxOpencashbackValue.Text.ToDouble() == lblVlrTotRec.Text.ToDouble();
                }

                //validações
                if (!Valida())
                {
                    // A failed validation unlocks the keys and the form and returns false before
                    // the sale record is even read.
                    booBloqueiaTeclas = false;
                    this.Enabled = true;
                    this.Refresh();

                    return booVendaFinalizada;
                }

                // Opencashback is handled before the confirmation question, and a refusal returns
                // false in the same way as a failed validation. finalizaVendaOpencashbackDto is
                // read again after the fiscal finalization to decide whether the NCC step runs.
                if (HABILITA_OPENCASHBACK)
                {
                    if (!FinalizarVendaOpencashback())
                    {
                        booBloqueiaTeclas = false;
                        this.Enabled = true;
                        this.Refresh();

                        return booVendaFinalizada;
                    }
                }

                //se a configuração autorizar a finalização rápida
                if (!finalizaVenda_Opcao_SQLite)
                {
                    // Answering No re-enables the form and returns false without reading the sale
                    // record.
                    if (clsFuncoes.Pergunta("Confirma a finalização da venda?") == DialogResult.No)
                    {
                        this.Enabled = true;
                        return booVendaFinalizada;
                    }
                }

                // The change is read in reais (ValidaSuperTroco's minimum of R$ 10). The received and
                // sale totals have their commas stripped: they go to SuperTroco in cents ("50,00" -> "5000").
                double dVlrTroco = lblVlrTroco.Text.ToDouble();
                string sVlrTotRecebimento = lblVlrTotRec.Text.Replace(",", "");
                string sVlrItem = lblVlrTotVenda.Text.Replace(",", "");
                // The sale code is read from the static Venda.lngCdVd. It keys both the SuperTroco
                // validation here and the SuperTroco lookup after the fiscal finalization.
                long lngCdVd = Venda.lngCdVd;

                TotalizaRestanteTroco();

                // Valida informações do Super Troco, caso o parametro esteja habilitado
                if (clsObjetos.SuperTrocoIntegracao != null)
                {
                    // The comma-stripped strings are converted back to numbers, so a received
                    // total of "50,00" reaches ValidaSuperTroco as 5000.
                    var sVlrTotRecebimentoDouble = sVlrTotRecebimento.ToDouble();
                    var sVlrItemDouble = sVlrItem.ToDouble();

                    var validaSuperTroco = ValidaSuperTroco(dVlrTroco, sVlrTotRecebimentoDouble, sVlrItemDouble, lngCdVd, lblVlrSuperTroco.Text);

                    if (validaSuperTroco == false)
                    {
                        booBloqueiaTeclas = false;
                        this.Enabled = true;
                        this.Refresh();
                    }
                }

                MostraMsg("Finalizando Venda...");

                // These four fields form the key for getReg, which fills the rest of vdFinaliz
                // through ref. A missing row unlocks the form and returns false before anything
                // fiscal happens.
                vdFinaliz.cd_emp = clsObjetos.intCdEmp;
                vdFinaliz.cd_filial = clsObjetos.intCdFilial;
                vdFinaliz.cd_cx = clsObjetos.intNrCaixa;
                vdFinaliz.cd_vd = Venda.lngCdVd;

                if (!clsObjetos.CN.getReg(ref vdFinaliz))
                {
                    clsFuncoes.Critica("Não foi possível retornar dados da venda.");
                    booBloqueiaTeclas = false;
                    this.Enabled = true;
                    this.Refresh();
                    return booVendaFinalizada;
                }

                // A sale whose status is no longer in progress and that already has a coupon
                // number is refused, so the same sale is not finalized twice. This return does not
                // unlock the keys.
                if (vdFinaliz.st_vd != enumStVd.stEmAndamento && vdFinaliz.nr_ecf > 0)
                {
                    clsFuncoes.Critica("Houve um problema ao finalizar a venda. \nA venda já se encontra com o status de finalizada");
                    return booVendaFinalizada;
                }

                if (clsParametros.HABILITA_ENVIO_CUPOM_ELETRONICO)
                {
                    // The dialog is modal, so the flow waits for the operator's choice before any
                    // value below is written.
                    frmTipoImpressao tipoImpressao = new frmTipoImpressao(vdFinaliz);
                    tipoImpressao.ShowDialog();
                }

                // Everything handed back to the customer is added up. For example, 3,50 from
                // lblVlrTroco plus 0,50 from LBL_DOACAO plus 1,00 from lblVlrSuperTroco gives
                // vlr_troco 5,00.
                vdFinaliz.vlr_troco = lblVlrTroco.Text.ToDouble() + LBL_DOACAO.Text.ToDouble() + lblVlrSuperTroco.Text.ToDouble();
                // vlr_dinh guarda o dinheiro aplicado na venda (o entregue menos o troco); a nota e o cupom somam o troco de volta.
                vdFinaliz.vlr_dinh = Math.Round(vdFinaliz.vlr_dinh - lblVlrTroco.Text.ToDouble() - lblVlrSuperTroco.Text.ToDouble(), 2);
                // With CRM Bônus the sale discount is shown (and kept) in txtCrmBonus; lblVlrDescVenda is zeroed.
                vdFinaliz.vlr_desc = HABILITA_CRM_BONUS ? txtCrmBonus.Text.ToDouble() : lblVlrDescVenda.Text.ToDouble();

                // Both the screen value and the stored discount are logged, so a mismatch between
                // them can be traced later.
                clsFuncoes.LogSistema($"Valor Campo lblVlrDescVenda :{lblVlrDescVenda.Text.ToString()}" + $"\nValor DadosVenda.vlr_desc :{vdFinaliz.vlr_desc}", false);

                // venda receives the loaded sale data. LabelMsg lets it write progress messages
                // into the form's message label.
                venda.DadosVenda = vdFinaliz;
                venda.LabelMsg = lblMsg;

                //é necessário confirmar a troca de pontos no NetPoints no final da venda
                if (CONTROLE_PONTOS_EXTERNO && booVdTrocaPontos)
                {
                    // The form is disabled during the NetPoints call, and sProtocoloNetPoints
                    // receives the protocol through ref. A failed confirmation re-enables the form
                    // and returns false before the fiscal finalization, so the finally block keeps
                    // the sale's state.
                    this.Enabled = false;
                    if (TP_INTEGRACAO_FIDEL == enumTpIntegracaoFidel.NetPoints)
                    {
                        if (!venda.ConfirmaVendaNetPoints(ref sProtocoloNetPoints))
                        {
                            this.Enabled = true;
                            clsFuncoes.Critica("Não foi possível finalizar troca de pontos NetPoints.");
                            return false;
                        }
                    }
                    this.Enabled = true;
                }

                venda.SenhaNortadex = string.Empty;
                // The password is asked only when the sale is Nortadex and the password option is
                // set. A blank or whitespace-only entry aborts with false; otherwise the entered
                // text goes to venda.SenhaNortadex for the fiscal finalization.
                if (booVdNortadex && booVdNortadexPedeSenha)
                {
                    this.Enabled = false;
                    frmSenhaNetPoints Senha = new frmSenhaNetPoints(true);
                    Senha.ShowDialog(this);

                    if (Senha.Senha.Trim() == "")
                    {
                        this.Enabled = true;
                        clsFuncoes.Critica("A senha do cliente é obrigatória para a finalização da venda Nortadex.");
                        return false;
                    }

                    venda.SenhaNortadex = Senha.Senha;
                    Senha = null;
                    this.Enabled = true;
                }
                venda.ContingOffLine = booContingOffLine;
                // From here the flag is true. The failed-finalization branch and the catch block
                // set it back to false.
                booVendaFinalizada = true;
                booBloqueiaTeclas = true;
                this.Refresh();
                this.Update();
                venda.FormFinalizaVenda = this;
                venda.FECOP_POR_UF = this.FECOP_POR_UF;
                venda.codCliente = vdFinaliz.cd_cli;

                // This is the fiscal finalization. If it fails, the in-progress sale is cancelled
                // automatically, any Nortadex/QrBeltaro/TEF payments are cancelled and the lot rows
                // are removed. The screen is then marked for closing even when the cancellation
                // itself fails.
                if (!venda.FinalizaVenda(false))
                {
                    clsFuncoes.Critica("Não foi possível finalizar venda. A venda será cancelada.");
                    _ConfirmouVenda = booVendaFinalizada = false;
                    booBloqueiaTeclas = false;
                    this.Enabled = true;
                    this.Refresh();

                    SetaFocoTela();

                    vdFinaliz.cd_usu_cancel = 1;
                    // Only this result is checked afterwards. The Nortadex cancellation and the
                    // lot-row removal below run whether the automatic cancellation succeeds or
                    // not.
                    _CancelouVenda = venda.CancelaVendaEmAndamento(false, false);

                    if (booVdNortadex)
                        CancelamentoVendaQrBeltaroTefPecNortadex(vdFinaliz);

                    venda.RemoverPDV_VD_IT_LOTE(venda.DadosVenda.cd_vd);

                    _bFecharTela = true;
                    if (!_CancelouVenda)
                    {
                        clsFuncoes.Critica("Não foi possível cancelar a venda em andamento automaticamente.");
                    }
                    return booVendaFinalizada;
                }
                booLimpaEstado = true;

                if(HABILITA_CRM_BONUS)
                {
                    try
                    {
                        // CRM Bônus runs after the fiscal finalization and cannot stop the sale.
                        // An AggregateException is logged once per inner exception, and any other
                        // exception is logged with its stack trace.
                        CrmBonus.CrmBonusManager.Resolver<CrmBonus.Controller.CrmBonusDadosVendaController>()
                                                .BuscaCampanhasCrmBonus(vdFinaliz, this);
                        CrmBonus.CrmBonusManager.Resolver<CrmBonus.Controller.CrmBonusDadosVendaController>()
                                                .ConfirmaFluxoUtilizacaoCrmBonus(vdFinaliz);                            
                    }
                    catch(AggregateException e)
                    {
                        foreach (var exp in e.InnerExceptions)
                        {
                            clsFuncoes.LogSistema($"Não foi possível tratar as campanhas e confirmar vendas do crm bonus.\r\n{exp.Message}.");
                        }

                    }
                    catch(Exception ex)
                    {
                        clsFuncoes.LogSistema($"Não foi possível tratar as campanhas e confirmar vendas do crm bonus.\r\n{ex.StackTrace}");
                    }
                }

                // Beltaro Promo is the first confirmation that can cancel the issued coupon. The
                // value returned by CancelarVendaComCritica becomes this method's result.
                if (!ConfirmacaoBeltaroPromo())
                {
                    booBloqueiaTeclas = false;
                    this.Enabled = true;
                    this.Refresh();
                    return CancelarVendaComCritica(vdFinaliz.cd_vd, $"Falha ao confirmar venda Beltaro Promo.\nO Cupom Será Cancelado.");
                }

                // A non-null result means the sale carries a SuperTroco record. That record then
                // receives the fiscal coupon number nr_ecf, and its non-fiscal coupon is closed
                // with the SuperTroco value, the record's cash value and
                // clsObjetos.MeioSuperTroco.
                var superTroco = superTrocoRepository.VerificaSeVendaAtualPossuiSuperTroco(lngCdVd, false);
                if (superTroco != null)
                {
                    var repoSuperTrocoCupomNaoFiscal = new SuperTrocoCupomNaoFiscal(clsObjetos.CN);
                    superTrocoRepository.AtualizaNumeroCupomFiscalSefaz(clsObjetos.intCdEmp, clsObjetos.intCdFilial, lngCdVd, vdFinaliz.nr_ecf);
                    repoSuperTrocoCupomNaoFiscal.FechaCupomNaoFiscal(lblVlrSuperTroco.Text.ToDouble(), superTroco.ValorDinheiro.ToDouble(), clsObjetos.MeioSuperTroco);
                }

                // With a null DTO, ?. makes the comparison null > 0, which is false, so the NCC
                // step is skipped. Otherwise it runs only when the customer's used balance is
                // above zero cents.
                if (HABILITA_OPENCASHBACK && finalizaVendaOpencashbackDto?.ValorSaldoUtilizadoClienteCents > 0)
                {
                    if (!NccOpenCashBack())
                    {
                        booBloqueiaTeclas = false;
                        this.Enabled = true;
                        this.Refresh();
                        return CancelarVendaComCritica(vdFinaliz.cd_vd, $"Falha ao confirmar venda com Opencashback.\nO Cupom Será Cancelado.");
                    }
                }

                var dotzServices = new PDVNFCe.Convenio.DotzServices(clsObjetos.CN);
                // Dotz posting has no failure branch, so its outcome does not affect the sale.
                if (dotzServices.IsDotzHabilitado)
                {
                    dotzServices.PostCompra(vdFinaliz);
                }

                if (booVdNortadex)
                {
                    // The Nortadex transaction is first closed and then confirmed. Only a failed
                    // confirmation cancels the sale, and the close result is not checked.
                    if (venda.TransacaoNortadexAberta(venda.DadosVenda))
                    {
                        clsFuncoes.LogSistema("Fecha transação no Nortadex");
                        venda.ConfirmaVendaNortadex(enumNortadex.Fechar, 0);

                        clsFuncoes.LogSistema("Confirma transação no Nortadex");
                        if (!venda.ConfirmaVendaNortadex(enumNortadex.Confirmar, 0))
                        {
                            // Unlike the other partner failures, this path calls CancelaVenda
                            // directly with booCancela true, after the QrBeltaro/TEF/Nortadex
                            // cancellation. It then marks the screen for closing and returns
                            // false.
                            _CancelouVenda = booCancela = true;
                            booBloqueiaTeclas = false;
                            this.Enabled = true;
                            this.Refresh();
                            CancelamentoVendaQrBeltaroTefPecNortadex(vdFinaliz);
                            CancelaVenda(vdFinaliz.cd_vd, booCancela);
                            _bFecharTela = true;
                            return false;
                        }
                    }
                }

                // On a PBM confirmation failure, the pending TEF payments of the fiscal coupon are
                // cancelled first (payments only). Only then is the coupon cancelled.
                if (!venda.ConfirmaVendaPBMs())
                {
                    Cartoes cartoes = new Cartoes(clsObjetos.CN);

                    this.Enabled = true;
                    booBloqueiaTeclas = false;
                    this.Refresh();
                    this.Update();

                    clsFuncoes.LogSistema("Cancelando os pagamentos TEF pendentes");
                    clsFuncoes.ApresentaPopupCriticas("Falha na confirmação da PBM, Venda será cancelada! ",
                                                            vdFinaliz.nr_ecf);

                    cartoes.FinalizaTransacoesTEFPendentes(enumCartaoStTEFFinaliza.eStTransacaoTEFCancela,
                                                            true, enumTpTrnFinalizacaoTEF.SomentePagamentos,
                                                            enumTpCupom.CupomFiscal,
                                                            "FALHA NA CONFIRMACAO PBM", true);

                    return CancelarVendaComCritica(vdFinaliz.cd_vd, "Falha ao confirmar vendas PBM.");
                }

                if (Reshop != null)
                {
                    // Reshop is confirmed only when the discount engine applied was Reshop alone
                    // or both engines; any other engine value skips it.
                    if (Reshop.TipoDescontoAplicado == enumMotorDesconto.ambos || Reshop.TipoDescontoAplicado == enumMotorDesconto.reshop)
                    {
                        if (!Reshop.EnviaDadosProcessaOperacao(vdFinaliz.cd_vd))
                        {
                            booBloqueiaTeclas = false;
                            this.Enabled = true;
                            this.Refresh();

                            return CancelarVendaComCritica(vdFinaliz.cd_vd, "Falha ao confirmar venda RESHOP. O cupom sera cancelado.");
                        }
                    }
                }

                // Cresce Vendas is confirmed only when the branch is enabled and a customer CPF
                // was captured for it.
                if (CRESCE_VENDAS_LIBERADO_PARA_FILIAL && !String.IsNullOrEmpty(ApiCresceVendas.cpfCliente))
                {
                    if (!ApiCresceVendas.FinalizaVendas(vdFinaliz.cd_vd))
                    {
                        booBloqueiaTeclas = false;
                        this.Enabled = true;
                        this.Refresh();

                        return CancelarVendaComCritica(vdFinaliz.cd_vd, $"Falha ao Finalizar Venda Cresce Vendas.\nO Cupom Será Cancelado.");
                    }
                }

                // When PROPZ_ENVIA_TODAS_VENDAS_PDV is 1, every sale of an enabled branch is
                // confirmed with Propz. With any other value, only sales where ApiPropz.sCgcCpf
                // holds a document are confirmed.
                if (clsParametros.PROPZ_ENVIA_TODAS_VENDAS_PDV == 1)
                {
                    if (ApiPropz.estaLiberadoParaFilial)
                    {
                        if (!ApiPropz.ConfirmaDescontosItensVenda(vdFinaliz.cd_vd))
                        {
                            booBloqueiaTeclas = false;
                            this.Enabled = true;
                            this.Refresh();

                            return CancelarVendaComCritica(vdFinaliz.cd_vd, $"Falha ao Finalizar Venda ApiPropz.\nO Cupom Será Cancelado.");
                        }
                    }
                }
                else
                {
                    if (ApiPropz.estaLiberadoParaFilial && !String.IsNullOrEmpty(ApiPropz.sCgcCpf))
                    {
                        if (!ApiPropz.ConfirmaDescontosItensVenda(vdFinaliz.cd_vd))
                        {
                            booBloqueiaTeclas = false;
                            this.Enabled = true;
                            this.Refresh();

                            return CancelarVendaComCritica(vdFinaliz.cd_vd, $"Falha ao Finalizar Venda ApiPropz.\nO Cupom Será Cancelado.");
                        }
                    }
                }

                if (TP_INTEGRACAO_FIDEL == enumTpIntegracaoFidel.Marka && strNrCartaoFidel != string.Empty)
                {
                    // A new clsMarkaSRV replaces the shared clsObjetos.WsMarka before the sale is
                    // added.
                    clsObjetos.WsMarka = new clsMarkaSRV();
                    if (!clsObjetos.WsMarka.AdicionaVendaMarka())
                    {
                        booBloqueiaTeclas = false;
                        this.Enabled = true;
                        this.Refresh();

                        return CancelarVendaComCritica(vdFinaliz.cd_vd, "Falha ao confirmar venda Marka. O cupom sera cancelado.");
                    }
                }

                if (TP_INTEGRACAO_FIDEL == enumTpIntegracaoFidel.Zoobox && !string.IsNullOrEmpty(vdFinaliz.nr_cartao_marka))
                {
                    // The Zoobox balance is debited only for a sale whose nr_orc is zero and whose
                    // ticket value is positive.
                    if (vdFinaliz.nr_orc == 0 && vdFinaliz.vlr_tickets > 0)
                    {
                        // The decimal comma becomes a point, so "12,50" is sent as "12.50". The
                        // debit also carries strNrCartaoFidel and the cashier's user code.
                        var vlrTicketsDebitado = vdFinaliz.vlr_tickets.ToString().Formatar("N2").Replace(",", ".");

                        clsObjetos.WsZoombox = new clsZoombox();
                        if (!clsObjetos.WsZoombox.DebitaCreditoSoap(strNrCartaoFidel, vlrTicketsDebitado, MovimentoCaixa.lngCdUsu.ToString()))
                        {
                            booBloqueiaTeclas = false;
                            this.Enabled = true;
                            this.Refresh();

                            return CancelarVendaComCritica(vdFinaliz.cd_vd, "Falha ao debitar saldo Zoombox. O cupom será cancelado.");
                        }
                    }
                }

                // When NFC-e issuance is not conjugated, service items go out separately through
                // frmVendas.EnviaServicosRPS, and a failure cancels the coupon.
                if (!clsParametros.EMISSAO_NFC_E_CONJUGADA)
                {
                    if (!frmVendas.EnviaServicosRPS(venda))
                    {
                        booBloqueiaTeclas = false;
                        this.Enabled = true;
                        this.Refresh();

                        return CancelarVendaComCritica(vdFinaliz.cd_vd, "Falha ao Finalizar itens serviços/RPS. O cupom será cancelado.");
                    }
                }


                //Dermaclub
                FinalizarVendaRetorno finalizarVendaRetorno = null;

                // DermaClub is finalized only when the client object exists and at least one item
                // got its discount. Otherwise finalizarVendaRetorno stays null and is passed to
                // EmiteOutrosComprovantes anyway. Problems saving or receiving nsuHost are only
                // shown and logged, and both DermaClub fields are cleared afterwards.
                if (_dermaClub != null && _itensDescontoPBMDermaClub != null && _itensDescontoPBMDermaClub.Count > 0)
                {
                    clsFuncoes.LogSistema($"INICIANDO FINALIZAÇÃO DERMACLUB");
                    //Enviar a demaClub

                    finalizarVendaRetorno = _dermaClub.FinalizarVenda(_itensDescontoPBMDermaClub, vdFinaliz.nr_ecf);

                    clsFuncoes.LogSistema(finalizarVendaRetorno.codigoResposta + finalizarVendaRetorno.codigoResposta + finalizarVendaRetorno.msgPromocional);

                    if (!venda.atualizaItensVendaDermaClub(vdFinaliz.cd_vd, finalizarVendaRetorno.nsuHost.ToString()))
                    {
                        clsFuncoes.LogSistema("Não foi possível salvar o nsuHost da finalização da venda DermaClub");
                        clsFuncoes.Critica("Não foi possível salvar o nsuHost da finalização da venda DermaClub");
                    }
                    else if (finalizarVendaRetorno.nsuHost == null && finalizarVendaRetorno.codigoResposta == null)
                    {
                        clsFuncoes.LogSistema("Zicard não forneceu o nsuHost da finalização da venda DermaClub");
                        clsFuncoes.Critica("Zicard não forneceu o nsuHost da finalização da venda DermaClub");
                    }

                    _dermaClub = null;
                    _itensDescontoPBMDermaClub = null;
                }
                else
                {
                    clsFuncoes.LogSistema($"DERMACLUB NÃO FAZ PARTE DESSA VENDA OU OS DESCONTOS NÃO FORAM ACIONADOS");
                }


                //Atualização da Rede Credenciada
                if (clsObjetos.objOperTEF != null)
                {
                    // FuncionalCard data is updated only when the last TEF operation's PBM
                    // authorization is FuncCard and the concentrator is enabled both on this form
                    // and in its configuration. That configuration also supplies the URL and the
                    // credentials through out parameters.
                    if (clsObjetos.objOperTEF.RespAutPBM.eTipoPBM == enumTpConv.FuncCard)
                    {
                        if (usaFuncionalCardConcentrador)
                        {
                            string UrlExecucao, LoginWS, SenhaWS;
                            bool usaIpLocalMaquina;

                            bool validaFuncionalCardConcentrador = ConcentradorPBM.FuncionalCard.FuncionalCardConfg.UsaFuncionalCardConcentrador(out LoginWS, out SenhaWS, out UrlExecucao, out usaIpLocalMaquina);

                            if (validaFuncionalCardConcentrador)
                            {
                                var FuncionalCard = new ConcentradorPBM.FuncionalCard.FuncionalCard(UrlExecucao);

                                FuncionalCard.IniciarSessao(LoginWS, SenhaWS);

                                string cnpjMatriz = clsFuncoes.LimpaNumeros(clsObjetos.Filial.cgc);

                                DataSet dsDadosVenda = new DataSet();
                                dsDadosVenda = BuscaDadosNF(dsDadosVenda, vdFinaliz.cd_vd);

                                // The first row of the first table holds the sale's NF data. An
                                // empty result would throw here and be handled by the outer catch.
                                DataRow linha = dsDadosVenda.Tables[0].Rows[0];
                                FuncionalCard.AtualizaDadosVenda(ref clsObjetos.objOperTEF, linha, cnpjMatriz);
                            }
                        }
                    }
                }

                // The new PBM concentrator is used only when ATIVAR_CONCENTRADOR_PBM_V2 is on, and
                // it confirms only when its static item list exists and is not empty.
                if (clsParametros.ATIVAR_CONCENTRADOR_PBM_V2)
                {
                    var pbm = new ConcentradorPBM.NovoConcentradorPBM.NewConcentradorPBM();

                    try
                    {
                        // The concentrator's items and customer CPF and card number live in static
                        // DTOs. After confirmation they are cleared so the next sale starts
                        // without them.
                        if (ConcentradorPBM.NovoConcentradorPBM.DTO.ListaPbmItem.PbmItem != null && ConcentradorPBM.NovoConcentradorPBM.DTO.ListaPbmItem.PbmItem.Count > 0)
                        {
                            clsFuncoes.LogSistema("Iniciando Confirmação Venda Novo Concentrador PBM Tela FrmVendas.");

                            pbm.ConfirmarVendaPBM(vdFinaliz);

                            ConcentradorPBM.NovoConcentradorPBM.DTO.ListaPbmItem.PbmItem.Clear();
                            ConcentradorPBM.NovoConcentradorPBM.DTO.PbmItem.cpf_cliente = string.Empty;
                            ConcentradorPBM.NovoConcentradorPBM.DTO.PbmItem.nr_cartao_cli = string.Empty;
                        }
                    }
                    catch (Exception error)
                    {
                        // Any confirmation error first tries to cancel the PBM, and a failure of
                        // that cancellation is only logged. The same static data is then cleared,
                        // the coupon's pending TEF payments are cancelled and, last, the coupon
                        // itself.
                        booBloqueiaTeclas = false;
                        this.Enabled = true;
                        this.Refresh();

                        try
                        {
                            pbm.CancelarVendaPBM(vdFinaliz);
                        }
                        catch (Exception exc)
                        {
                            clsFuncoes.LogSistema($"Erro ao cancelar a PBM: {exc.Message}");

                        }

                        ConcentradorPBM.NovoConcentradorPBM.DTO.ListaPbmItem.PbmItem.Clear();
                        ConcentradorPBM.NovoConcentradorPBM.DTO.PbmItem.cpf_cliente = string.Empty;
                        ConcentradorPBM.NovoConcentradorPBM.DTO.PbmItem.nr_cartao_cli = string.Empty;

                        Cartoes cartoes = new Cartoes(clsObjetos.CN);

                        cartoes.FinalizaTransacoesTEFPendentes(enumCartaoStTEFFinaliza.eStTransacaoTEFCancela,
                                                        true, enumTpTrnFinalizacaoTEF.SomentePagamentos,
                                                        enumTpCupom.CupomFiscal,
                                                        "FALHA NA CONFIRMACAO CONCENTRADOR PBM", true);

                        return CancelarVendaComCritica(vdFinaliz.cd_vd,
                            $"Erro Concentrador PBM \n\r{error.StackTrace}");
                    }
                }
                try
                {
                    // The main receipts are skipped when the coupon was sent digitally, but the
                    // other receipts and the paper check still run.
                    if (!Impressao.TipoImpressao.CupomEnvaidoDigital)
                    {
                        EmiteComprovantes(venda, vdFinaliz.tp_emis);
                    }

                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Chamando o metódo de impressão comprovante de pbm dermaclub.");
                    EmiteOutrosComprovantes(finalizarVendaRetorno);

                    clsImpSoftwareBasico.VerificaPapelImpressora();
                }
                catch (Exception error)
                {
                    clsFuncoes.Critica(new string(' ', 14) + "Falha ao imprimir texto na impressora. "
                        + new string(' ', 16)
                        + "\nPor favor verificar conexão com impressora."
                        + "\nReimpressao do comprovante disponivel na tecla I da tela de venda."
                        + error);
                    clsFuncoes.LogSistema("Erro ao imprimir comprovantes: \n" + error);
                }

                // QrBeltaro payments are confirmed after printing. If the automatic cancellation also
                // fails, the message asks for a manual cancellation.
                if (QR_BELTARO_LIBERADO_PARA_FILIAL && vdFinaliz.vlr_cartao > 0)
                {
                    // This runs only when QrBeltaro is enabled for the branch and part of the sale
                    // was paid by card (vlr_cartao > 0).
                    var qrBeltaroApi = new QrBeltaroApi(ref clsObjetos.CN);
                    if (!qrBeltaroApi.ConfirmarPagamentosPendentes(enumTpCupom.CupomFiscal, 0, false))
                    {
                        var mensagem = string.Empty;
                        if (!qrBeltaroApi.CancelarPagamentos(enumTpCupom.CupomFiscal, 0, false))
                        {
                            clsFuncoes.LogSistema("Erro ao cancelar pagamentos QrBeltaro.");
                            mensagem = $"\nFavor realizar o cancelamento do pagamento manualmente.";
                        }

                        booBloqueiaTeclas = false;
                        this.Enabled = true;
                        this.Refresh();

                        return CancelarVendaComCritica(vdFinaliz.cd_vd, $"Falha ao confirmar vendas Qr Beltaro." + mensagem);
                    }
                }

                if (clsObjetos.ConfiguracoesPosConnect.Habilitado_PDV)
                {
                    var posConnect = new PDVNFCe.Integracoes.PosConnect.PosConnect();
                    // The PosConnect orders of this sale are closed by company, branch and sale
                    // code, and no result is checked.
                    posConnect.FecharPedidosPosConnectVenda(vdFinaliz.cd_emp, vdFinaliz.cd_filial, vdFinaliz.cd_vd);
                }

                // Automatic confirmation is unblocked before the TEF settlement.
                booBloqConfirmaAuto = false;
                booVendaFinalizada = true;

                // The TEF settlement decides the final result. Success marks the sale confirmed
                // and the screen for closing. Failure cancels the coupon with an empty message,
                // ignores that call's result and leaves the flag false. Change and drawer handling
                // runs after either branch.
                if (FinalizaTransacoesTEF())
                {
                    _ConfirmouVenda = true;
                    _bFecharTela = true;
                    booVendaFinalizada = true;
                }
                else
                {
                    CancelarVendaComCritica(vdFinaliz.cd_vd, "");
                    booVendaFinalizada = false;
                    booBloqueiaTeclas = false;
                    this.Enabled = true;
                    this.Refresh();
                }

                //Ações de troco e gaveta
                TrataTrocoEGaveta(vdFinaliz.cd_usu, vdFinaliz.cd_vd);
            }
            catch (Exception ex)
            {
                // Any exception from either stage lands here. It is reported, the result becomes
                // false and the cleanup flag is set. This block does not cancel a coupon that was
                // already issued.
                booBloqConfirmaAuto = false;
                clsFuncoes.Critica("Erro ao finalizar a venda. \n" + ex.Message, ex);
                booVendaFinalizada = false;
                ConcentradorPBM.FuncionalCard.FuncionalCardConfg.vlrCartaoPBM = 0;
                ConcentradorPBM.FuncionalCard.FuncionalCardConfg.vlrAvistaPBM = 0;
                booLimpaEstado = true;
            }
            finally
            {
                // Runs on every way out once the fiscal sale is finalized, the early returns
                // included, and after an error, so the next sale starts from a clean state. The
                // returns before the fiscal finalization keep it, because the sale goes on.
                if (booLimpaEstado)
                {
                    ConcentradorPBM.FuncionalCard.FuncionalCardConfg.vlrCartaoPBM = 0;
                    ConcentradorPBM.FuncionalCard.FuncionalCardConfg.vlrAvistaPBM = 0;
                    Venda.MostrarConfirmacaoCupomEletronico(false);
                    clsFuncoes.LogSistema("====================================FINAL DA VENDA ==============================");
                    _dermaClub = null;
                    _itensDescontoPBMDermaClub = null;
                    Venda.clienteInformouTelCRM = 0;
                    Impressao.TipoImpressao.ImpressaoReduzida = false;
                    Impressao.TipoImpressao.CupomEnvaidoDigital = false;
                    clsObjetos.SuperTrocoAceitacao = SuperTroco.Helpers.Enums.SuperTrocoAceitacao.NaoInformado;
                    clsObjetos.SuperTrocoCpf = string.Empty;
                    clsObjetos.SuperTrocoSugeridoAceito = null;
                }
            }

            // Reached after the TEF settlement or the catch block. At this point the flag is true
            // only when FinalizaTransacoesTEF succeeded.
            return booVendaFinalizada;
        }
    }
}
