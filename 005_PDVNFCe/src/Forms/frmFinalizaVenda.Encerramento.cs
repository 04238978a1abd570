/*
 * Runs the closing steps of a sale on the finalize-sale form. It confirms earned or spent cashback
 * with OpenCashback, including token two-factor checks, and zeroes the cashback amount whenever
 * that fails. It also cancels the sale with a message, handles change, the cash drawer and card
 * donations, and prints the DANFE and PBM receipts. It confirms or cancels pending TEF
 * transactions around receipt printing, takes credit-plan installments for telesales, and turns
 * telesales card and Pix rows into PDV_VD_TEF records. The methods share form state such as
 * finalizaVendaOpencashbackDto, _CancelouVenda, _bFecharTela and lngCdCli, the static
 * Venda.lngCdVd and the clsObjetos.CN connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Security.AccessControl;
using System.Text;
using System.Web.UI;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Newtonsoft.Json;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.ConcentradorPBM;
using PDVNFCe.Objetos;
using PDVNFCe.OpenCashBack;
using PDVNFCe.OpenCashBack.DTO;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.TEF;
using Tulpep.NotificationWindow;

namespace PDVNFCe.Forms
{
    public partial class frmFinalizaVenda : frmModelo
    {
        /// <summary>
        /// Returns true only when EnviarConfirmacaoVendaOpencashback gives back a non-null sale.
        /// Every path that gives up calls ZerarValoresOpencashbackNaVenda, so the sale is not left
        /// holding a cashback discount that was never authorized. The catch block also clears the
        /// value and reports the error.
        /// </summary>
        private bool FinalizarVendaOpencashback()
        {
            bool retorno = false;
            try
            {
                var venda = BuscaVenda();
                // The token check runs only when the customer spends balance (more than 0 cents).
                // A sale that only earns cashback skips straight to the pre-sale and confirmation
                // steps.
                if (finalizaVendaOpencashbackDto.UtilizaDuploFatorAutenticacao && finalizaVendaOpencashbackDto.ValorSaldoUtilizadoClienteCents > 0)
                {
                    EnviarTokenOpencashback();
                    // EnviarTokenOpencashback reports its outcome through TokenEnviado on the
                    // shared DTO, not through a return value.
                    if (!finalizaVendaOpencashbackDto.TokenEnviado)
                    {
                        MessageBox.Show("Ocorreu uma falha ao tentar utilizar saldo do opencashback.");
                        ZerarValoresOpencashbackNaVenda();
                        return retorno;
                    }

                    // The PIN pad is tried first. An empty answer falls back to
                    // AutenticaPermissaoTokenFarmacia, and a second empty answer abandons the
                    // cashback.
                    var token = ConfirmacaoTokenOpencasbackPinPad();
                    if (string.IsNullOrEmpty(token))
                    {
                        token = AutenticaPermissaoTokenFarmacia();
                        if (string.IsNullOrEmpty(token))
                        {
                            ZerarValoresOpencashbackNaVenda();
                            return retorno;
                        }
                    }

                    // The API verdict is stored on the DTO so the rest of the flow can read it.
                    finalizaVendaOpencashbackDto.TokenValido = OpenCashBackApi.ValidarTokenOpenCashBack(finalizaVendaOpencashbackDto.ExternalId, token);
                    if (!finalizaVendaOpencashbackDto.TokenValido)
                    {
                        if (clsFuncoes.Pergunta("Token informado pelo cliente não confere.\n Gostaria de tentar novamente?") ==
                            DialogResult.Yes)
                        {
                            // A retry restarts the whole method. BuscaVenda and
                            // EnviarTokenOpencashback run again, so a new token goes out on each
                            // attempt, and the retry's result becomes this call's result.
                            retorno = FinalizarVendaOpencashback();
                        }
                        else
                        {
                            ZerarValoresOpencashbackNaVenda();
                        }
                        return retorno;
                    }
                }

                // The pre-sale is sent only for a customer without an OpenCashback registration or
                // with a total available balance of exactly 0. It is passed by ref, so the call
                // may replace the DTO the later steps use.
                if (!finalizaVendaOpencashbackDto.ClienteTemCadastroNaOpencashback ||
                     finalizaVendaOpencashbackDto.SaldoDisponivelTotal == 0)
                {
                    OpenCashBackBase.EnviarPreVendaOpenCashback(ref finalizaVendaOpencashbackDto);
                }

                // Confirmation uses the sale read at the start of this call.
                var editSale = EnviarConfirmacaoVendaOpencashback(venda);

                if (editSale != null)
                    retorno = true;

                // Converts cents to a dot-separated amount. For 50: 0.50 formats as "0.50",
                // TrimStart('0') gives ".50", and the prefix restores "0.50". For 5 the result is
                // "0.05". For 1234 the result is "12.34"; TrimStart('.') changes nothing there,
                // since the text starts with a digit.
                var cashback = editSale.CashbackReceived < 100
                    ? "0" + (editSale.CashbackReceived / 100.0M).ToString("0.00", CultureInfo.InvariantCulture).TrimStart('0')
                    : (editSale.CashbackReceived / 100.0M).ToString("0.00", CultureInfo.InvariantCulture).TrimStart('0').TrimStart('.');

                // The earned-cashback message is shown only to customers registered with
                // OpenCashback.
                if (finalizaVendaOpencashbackDto.ClienteTemCadastroNaOpencashback)
                {
                    clsFuncoes.Informacao("Nesta compra você acumulou R$ " + cashback + " de Cashback.");
                }

            }
            catch (Exception e)
            {
                clsFuncoes.Critica("Falha ao tentar finalizar venda com Opencashback. \n" + e.Message);
                ZerarValoresOpencashbackNaVenda();
                retorno = false;
            }
            return retorno;
        }

        /// <summary>
        /// Reloads the current sale, sets vlr_opencashback to 0, and saves it with
        /// AlteraVenda(true). It throws if the save fails. TotalizaRecebimentos(false, false) then
        /// recomputes the payment totals so the form no longer counts the removed cashback.
        /// </summary>
        private void ZerarValoresOpencashbackNaVenda()
        {
            Venda venda = new Venda(clsObjetos.CN);
            venda.DadosVenda = BuscaVenda();
            venda.DadosVenda.vlr_opencashback = 0.00;

            if (!venda.AlteraVenda(true))
            {
                throw new Exception("Não foi possivel atualizar a venda");
            }
            TotalizaRecebimentos(false, false);
        }

        /// <summary>
        /// Always returns false, so a caller can end with return CancelarVendaComCritica(...). An
        /// empty or null message skips the critical dialog. _CancelouVenda is set before
        /// CancelaVenda runs, with its question flag on, and _bFecharTela is then set so the form
        /// can close afterwards.
        /// </summary>
        private bool CancelarVendaComCritica(long CodigoDaVenda, string msgComplemento)
        {
            if (!string.IsNullOrEmpty(msgComplemento))
            {
                clsFuncoes.Critica(msgComplemento);
            }

            _CancelouVenda = true;
            bool bPergunta = true;
            CancelaVenda(CodigoDaVenda, bPergunta);
            _bFecharTela = true;
            return false;

        }

        /// <summary>
        /// The drawer is opened first, using the cash typed in txtVlrDinheiro, and then the form is
        /// disabled. Card donations are settled before the change dialog. On success the form stays
        /// disabled; only the catch block re-enables it, after logging the exception.
        /// </summary>
        private void TrataTrocoEGaveta(long codigoUsuario, long CdVnd)
        {
            try
            {
                double vl_doacao = 0.00;
                double vl_troco = 0.00;
                double valorPago = this.txtVlrDinheiro.Text.ToDouble();

                AbrirGavetaFinalizacaoVenda(valorPago);
                this.Enabled = false;
                // The card donation total comes from the TEF rows of sale CdVnd. The change amount
                // is read from the label the form already computed.
                vl_doacao = ExisteDoacaoCartao(CdVnd);
                vl_troco = this.lblVlrTroco.Text.ToDouble();
                if (vl_doacao > 0)
                {
                    CriaDoacaoCartao(CdVnd, codigoUsuario);
                }
                if (vl_troco > 0)
                {
                    // The change dialog and the optional donation question appear only when change
                    // is above 0. A payment with exact cash or by card shows neither.
                    frmTroco frmTroco = new frmTroco(vl_troco.ToDouble());
                    if (frmTroco != null)
                    {
                        frmTroco.ShowDialog(this);
                        frmTroco = null;
                    }
                    // The donation question depends on the DOACAO_FAZER_PERGUNTA_DOACAO_TROCO
                    // setting. The donation form gets the form's current customer, the change
                    // amount and the operator.
                    if (DOACAO_FAZER_PERGUNTA_DOACAO_TROCO)
                    {
                        if (clsFuncoes.Pergunta("O cliente gostaria de fazer uma doação?") == DialogResult.Yes)
                        {
                            frmDoacao frmDoacao = new frmDoacao(lngCdCli, vl_troco, 1, codigoUsuario);
                            if (frmDoacao != null)
                            {
                                frmDoacao.ShowDialog(this);
                                frmDoacao = null;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                clsFuncoes.LogSistema(string.Format("Falha ao tratar troco e abertura de gaveta: {0}", e.ToString()), false, false);
                this.Enabled = true;
            }
        }

        /// <summary>
        /// Sums vl_total_doacao over every pdv_vd_tef row of this company, branch and sale. It
        /// returns 0 when getReg reports false or when any exception is thrown; the exception is
        /// logged first.
        /// </summary>
        private double ExisteDoacaoCartao(long cd_venda)
        {
            System.Text.StringBuilder sqlComand = new System.Text.StringBuilder();
            System.Data.DataSet ds = new System.Data.DataSet();
            double vl_doacao = 0;
            try
            {
                // The company, branch and sale codes are numeric values formatted into the SQL
                // text.
                sqlComand.AppendFormat(@"select  sum(vl_total_doacao) as doacao 
                                                 from pdv_vd_tef 
                                                 where cd_emp = {0} and 
                                                 cd_filial = {1} and
                                                 cd_vd = {2}
                                ", clsObjetos.intCdEmp, clsObjetos.intCdFilial, cd_venda);
                if (clsObjetos.CN.getReg(ref ds, sqlComand, false))
                {
                    // An aggregate SUM without GROUP BY yields one row, so row 0 holds the total.
                    System.Data.DataRow dataRow = ds.Tables[0].Rows[0];
                    vl_doacao = dataRow["doacao"].ToDouble();
                }
            }
            catch (Exception e)
            {
                clsFuncoes.LogSistema(string.Format("Falha ao tratar troco e abertura de gaveta: {0}", e.Message), false, false);
                return vl_doacao;
            }
            return vl_doacao;
        }

        /// <summary>
        /// Reads the temporary donation row for the sale. It opens a non-fiscal donation receipt,
        /// finalizes it as a donation receipt, and prints the donation report. r starts true and
        /// becomes false only if all three steps succeed. When r is still true, including when no
        /// row was found, the exception lands in the catch block, which resets the cursor and shows
        /// the operator the message telling them to keep the receipt and reverse the charge.
        /// </summary>
        private void CriaDoacaoCartao(long cd_vend, long Usuario)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                System.Data.DataSet ds = new System.Data.DataSet();
                System.Text.StringBuilder sqlComand = new System.Text.StringBuilder();
                sqlComand.AppendFormat(@"select cd_entid,cd_cli,vlr_doacao
                                                 from pdv_vd_tmp_doacao 
                                                 where cd_emp = {0} and 
                                                 cd_filial = {1} and
                                                 cd_vd = {2}
                                ", clsObjetos.intCdEmp, clsObjetos.intCdFilial, cd_vend);
                bool r = true;
                if (clsObjetos.CN.getReg(ref ds, sqlComand, false))
                {
                    // Only the first temporary donation row of the sale is used.
                    System.Data.DataRow dataRow = ds.Tables[0].Rows[0];
                    Doacao doacao = new Doacao();
                    // vlr_doacao is passed in two argument positions of AbreCupomNaoFiscalDoacao.
                    if (doacao.AbreCupomNaoFiscalDoacao(dataRow["cd_cli"].ToLong(), dataRow["cd_entid"].ToLong(),
                        dataRow["vlr_doacao"].ToDouble(), 0, dataRow["vlr_doacao"].ToDouble(), cd_vend))
                    {
                        if (doacao.FinalizaCNF(0, "", 0, true, enumTpCupomNaoFiscal.TpRecbtoDoacao))
                        {
                            if (doacao.EmiteRelatorioDoacao(Usuario, dataRow["cd_entid"].ToLong(), doacao.DadosCupomNaoFiscal.cd_ctr, false))
                            {
                                // Both branches clear r. FLAG_ABRIR_GAVETA_FINALIZACAO_DOACAO only
                                // decides whether the drawer opens again for the donation.
                                if (FLAG_ABRIR_GAVETA_FINALIZACAO_DOACAO)
                                {
                                    r = false;
                                    AbrirGaveta();
                                }
                                else
                                {
                                    r = false;
                                }
                            }
                        }
                    }
                }
                this.Cursor = Cursors.Default;
                if (r)
                {
                    throw new Exception("Ocorreu um erro ao finalizar a doação em cartão. \nFavor RETER o cupom e realizar os estornos necessários.");
                }
            }
            catch (Exception e)
            {
                this.Cursor = Cursors.Default;
                clsFuncoes.Critica(e.Message, e);
            }
        }

        /// <summary>
        /// Printing failures are logged and shown as status text but never thrown, so the sale
        /// still finishes. Both DANFE calls use the static Venda.lngCdVd, not a code read from
        /// objVenda. The PBM receipt step runs after the DANFE step whatever its outcome.
        /// </summary>
        private void EmiteComprovantes(Venda objVenda, enumTpEmis tp_emis = enumTpEmis.TpEmisNormal, FinalizarVendaRetorno retornoDermaClub = null)
        {
            clsNFCe NFCe = new clsNFCe(clsObjetos.CN);
            bool rDanfe = false;
            bool erroEmissao = false;
            if (clsObjetos.Emissor != enumTipoEmissor.MFE)
            {
                MostraMsg("Emitindo DANFE NFCe...");
                // For NFCe the receipt is printed when combined emission is set or the sale has
                // resale products (services alone go to the RPS).
                if (clsParametros.EMISSAO_NFC_E_CONJUGADA || objVenda.ContemProdutosRevendaAndServicoNaVenda())
                {
                    // The receipt counter is taken from the sale's nr_ecf before the DANFE is
                    // printed. A null sale, null sale data or null nr_ecf leaves it at 0.
                    clsObjetos.intNrCoo = (int)(objVenda?.DadosVenda?.nr_ecf).GetValueOrDefault();
                    if (!NFCe.EmiteDANFE(ref rDanfe, Venda.lngCdVd, false, 0, false, tp_emis))
                    {
                        MostraMsg("Falha ao emitir DANFE...");
                        clsFuncoes.LogSistema("Não foi possível emitir o DANFE da NFCe.");
                        clsFuncoes.Pausa(0.3);
                        erroEmissao = true;
                    }
                }
            }
            else
            {
                // For the MFe emitter the DANFE is always attempted, with no check for combined
                // emission or resale products.
                MostraMsg("Emitindo DANFE MFe...");
                Mfe MFe = new Mfe(clsObjetos.CN);
                if (!MFe.EmiteDANFE(Venda.lngCdVd, false, 0))
                {
                    MostraMsg("Falha ao emitir DANFE...");
                    clsFuncoes.LogSistema("Não foi possível emitir o DANFE da MFe.");
                    clsFuncoes.Pausa(0.3);
                    erroEmissao = true;
                }
            }

            if (erroEmissao == false)
            {
                MostraMsg("DANFE emitido com sucesso...");
                clsFuncoes.Pausa(0.2);
            }



            // PBM receipts are printed only when the sale has an agreement type other than 0 and
            // other than Interno. Their text is read from the files with the "-pbm.txt" suffix.
            if ((int)eTpConv != 0 && eTpConv != enumTpConv.Interno)
            {
                MostraMsg("Emitindo comprovantes vendas PBM. Aguarde...");
                if (!clsComprovantes.ImprimeComprovantes("-pbm.txt",false))
                {
                    MostraMsg("Falha ao emitir comprovantes da PBM...");
                    clsFuncoes.LogSistema("Não foi possível emitir os comprovantes da PBM.");
                }
                MostraMsg("Comprovantes vendas PBM emitido...");
            }
        }

        /// <summary>
        /// The order depends on the TEF manager. With Scope, the pending transactions are confirmed
        /// first and the receipts printed afterwards. With any other manager, the receipts are
        /// printed first and the transactions confirmed only if printing succeeded. Each failure
        /// shows a warning and cancels all pending transactions. An exception only shows the
        /// message and returns false, with no cancellation.
        /// </summary>
        private bool FinalizaTransacoesTEF()
        {
            Cartoes cartoes = new Cartoes(clsObjetos.CN);
            try
            {
                if ((clsObjetos.iTEF != null) && clsObjetos.iTEF.TipoTEF == enumGerenciadorTEF.Scope)
                {
                    
                    // For Scope, a failed confirmation is also cancelled under the status text
                    // "FALHA NA IMPRESSAO".
                    if (cartoes.FinalizaTransacoesTEFPendentes(enumCartaoStTEFFinaliza.eStTransacaoTEFConfirma, true, enumTpTrnFinalizacaoTEF.Todas, enumTpCupom.CupomFiscal, "EFETIVADA", true, 0L)) 
                    {
                        clsComprovantes.ImprimeComprovantes("-tef.txt");
                        return true;
                    }

                    clsFuncoes.Advertencia("Transação não efetuada. \n Favor reter o cupom caso nao hava cancelamento.");
                    cartoes.FinalizaTransacoesTEFPendentes(enumCartaoStTEFFinaliza.eStTransacaoTEFCancela, true, enumTpTrnFinalizacaoTEF.Todas, enumTpCupom.CupomFiscal, "FALHA NA IMPRESSAO", true, 0L);
                                                
                    return false;
                }
                // The && short-circuits. When printing fails, confirmation is never tried, and
                // control falls through to the warning and cancellation below.
                if (clsComprovantes.ImprimeComprovantes("-tef.txt") && cartoes.FinalizaTransacoesTEFPendentes(enumCartaoStTEFFinaliza.eStTransacaoTEFConfirma, true, enumTpTrnFinalizacaoTEF.Todas, enumTpCupom.CupomFiscal, "EFETIVADA", true, 0L))
                {
                                        
                    return true;
                }

                clsFuncoes.Advertencia("Transação não efetuada. \n Favor reter o cupom caso nao hava cancelamento.");
                cartoes.FinalizaTransacoesTEFPendentes(enumCartaoStTEFFinaliza.eStTransacaoTEFCancela, true, enumTpTrnFinalizacaoTEF.Todas, enumTpCupom.CupomFiscal, "FALHA NA IMPRESSAO", true, 0L);
                                
                return false;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Previous credit-plan payments of the sale are deleted first; if that fails, nothing else
        /// happens. The final-consumer customer cannot pay by credit plan. Otherwise the result is
        /// the Confirmou flag of the modal installment form. The lngCdCli parameter hides the
        /// form's member of the same name used in TrataTrocoEGaveta.
        /// </summary>
        private bool RecebimentoCrediarioTele(double valorvenda, int qtparc, double valortotalvenda, bool validasenhacliente, long lngCdCli)
        {
            Cliente cliente = new Cliente(clsObjetos.CN);
            Venda venda = new Venda(clsObjetos.CN);

            if (!venda.ExcluiPagamentosCrediarioAnterior(false))
            {
                return false;
            }
            if (lngCdCli != cliente.GetClienteConsFinal())
            {
                // The form stays disabled after the installment dialog whether or not it was
                // confirmed. Only the final-consumer rejection re-enables it here.
                this.Enabled = false;
                frmRecbtoCrediario frmRecbtoCrediario = new frmRecbtoCrediario(qtparc, valorvenda, valortotalvenda,
                    validasenhacliente, true);
                frmRecbtoCrediario.ShowDialog(this);
                if (frmRecbtoCrediario.Confirmou)
                {
                    frmRecbtoCrediario = null;
                    return true;
                }
                else
                {
                    frmRecbtoCrediario = null;
                    return false;
                }
            }
            else
            {
                clsFuncoes.Critica("Operação não permitida para cliente consumidor final.");
                this.Enabled = true;
                return false;
            }
        }

        /// <summary>
        /// Records a telesales card payment, already captured on a POS, as a confirmed PDV_VD_TEF
        /// row for the sale in Venda.lngCdVd. The row's amount, installments, authorization, NSU,
        /// card administrator, brand and e-commerce NSU are copied into a clsOperTEF. That object
        /// is then mapped field by field onto the record and saved with AdicionaTransacaoTEF(true),
        /// whose result is returned.
        /// </summary>
        private bool RecebimentoPosTelevendas(DataRow dataRow) 
        {
            Venda venda = new Venda(clsObjetos.CN);
            TEF.clsOperTEF dadosRecebimento = new TEF.clsOperTEF(null, enumCartaoTpEscolha.TpCartaoAEscolher);
            System.Data.DataSet ds = new System.Data.DataSet();
            dadosRecebimento.dblValorPgto = dataRow["vlr_pag"].ToDouble();
                            
            dadosRecebimento.eTpOperacaoTEF = enumCartaoTpOperacaoTEF.TpOperPgtoCredito;

            dadosRecebimento.intNrParc = dataRow["qtde_parc"].ToInt32();
            dadosRecebimento.sDataVenda = MovimentoCaixa.sDtMovimento;
            dadosRecebimento.sHoraVenda = clsFuncoes.GetHora().FormatarData("HH:mm:ss");
            dadosRecebimento.eTpCartaoEscolha = enumCartaoTpEscolha.TpCartaoAEscolher;
            dadosRecebimento.eTpCupom = enumTpCupom.CupomFiscal;
            dadosRecebimento.sOperador = MovimentoCaixa.sNomeOperador;
            // The next note number becomes the coupon number, which is later stored as
            // nr_controle_transacao.
            dadosRecebimento.sNrCupom = venda.getProximoNumeroNota().ToString();

            dadosRecebimento.RespPgto.sCodAdmCartao = dataRow["cd_ctr_adm_cartao_gestao_por_parcela"].ToString();
            dadosRecebimento.RespPgto.dblVlSaque = 0;
            dadosRecebimento.RespPgto.sNrAutorizacao = dataRow["nr_autorizacao"].ToString();
            dadosRecebimento.RespPgto.sNrComprovante = dataRow["nr_autorizacao"].ToString();
            dadosRecebimento.RespPgto.sNrDocumento = dataRow["nsu"].ToString();
            dadosRecebimento.RespPgto.sNsuTEF = dataRow["nsu"].ToString();


            dadosRecebimento.sDataVenda = dadosRecebimento.sDataVenda.FormatarData("yyyyMMdd"); //Retirar caracteres
            dadosRecebimento.sHoraVenda = dadosRecebimento.sHoraVenda.FormatarData("HHmmss");

            // The operation is fixed as credit above, so the modality here resolves to "0200".
            if (dadosRecebimento.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPgtoDebito)
            {
                dadosRecebimento.RespPgto.sCodModalidade = "0100";
            }
            else
            {
                dadosRecebimento.RespPgto.sCodModalidade = "0200";
            }

            enumCartaoTipo tipo_trn;
            
            tipo_trn = enumCartaoTipo.POS;
            PDV_VD_TEF venda_tef = new PDV_VD_TEF();

            venda_tef.cd_emp = clsObjetos.intCdEmp;
            venda_tef.cd_filial = clsObjetos.intCdFilial;
            venda_tef.cd_vd = Venda.lngCdVd;
            venda_tef.cd_adm_cartao = dadosRecebimento.RespPgto.sCodAdmCartao.ToLong();
            
            // A receipt number or NSU that converts to 0 is replaced with "1", so neither is
            // stored as 0.
            if(dadosRecebimento.RespPgto.sNrComprovante.ToInt32() == 0)
            {
                dadosRecebimento.RespPgto.sNrComprovante = "1";
            }

            if (dadosRecebimento.RespPgto.sNsuTEF.ToLong() == 0)
            {
                dadosRecebimento.RespPgto.sNsuTEF = "1";
            }


            // A zero authorization of at most one character, such as "0" or "", is replaced by the
            // receipt number. For example, nr_autorizacao "0" makes the receipt "1" above, and "1"
            // is stored here. A value like "0000" is longer than one character and is kept as it
            // is.
            if (dadosRecebimento.RespPgto.sNrAutorizacao.ToInt32() == 0 && dadosRecebimento.RespPgto.sNrAutorizacao.Length <= 1)
            {
                venda_tef.nr_autorizacao = dadosRecebimento.RespPgto.sNrComprovante;
            }
            else
            {
                venda_tef.nr_autorizacao = dadosRecebimento.RespPgto.sNrAutorizacao;
            }
            
            venda_tef.cod_rede = dadosRecebimento.RespPgto.sCodRede.ToInt32();
            venda_tef.cod_modalidade = dadosRecebimento.RespPgto.sCodModalidade;
            venda_tef.cod_bandeira = dadosRecebimento.RespPgto.sCodBandeira.ToInt32();
            venda_tef.vl_cartao = dadosRecebimento.dblValorPgto;
            // After the substitution above, the NSU no longer converts to 0, so the converted NSU
            // is what gets stored.
            if (dadosRecebimento.RespPgto.sNsuTEF.ToLong() == 0)
            {
                venda_tef.nsu_tef = 0L;
            }
            else
            {
                venda_tef.nsu_tef = dadosRecebimento.RespPgto.sNsuTEF.ToLong();
            }
            venda_tef.vl_saque_cartao = dadosRecebimento.RespPgto.dblVlSaque;
            // GetHashCode on these enum values gives their numeric value, which is what the
            // numeric columns hold.
            venda_tef.trn_pos = tipo_trn.GetHashCode();
            venda_tef.gerenciador_tef = GERENCIADOR_TEF;
            venda_tef.qt_parc = dadosRecebimento.intNrParc;
            venda_tef.ds_bandeira = dataRow["bandeira"].ToString();
            venda_tef.nr_comprovante = dadosRecebimento.RespPgto.sNrComprovante;
            venda_tef.nr_estabelecimento = dadosRecebimento.RespPgto.sCodEstabelecimento;
            venda_tef.tipo_transacao = enumCartaoTpTransacaoTEF.TransacaoPgtoTEF.GetHashCode();
            venda_tef.nsu_autr_ecom = dataRow["nsu_autr_ecom"].ToString();
            
            //Se o status do cartão for pendente, o mesmo deve ser confirmado após a venda
            //caso contrario (POS) ja vai confirmada direto
            if (tipo_trn == enumCartaoTipo.TEF)
            {
                venda_tef.st_transacao = enumCartaoStatusTransacaoTEF.Pendente.GetHashCode();
            }
            else
            {
                // tipo_trn is fixed to POS, so the record is always stored as Confirmada. It is
                // never left Pendente, the state other card transactions in this form are settled
                // from.
                venda_tef.st_transacao = enumCartaoStatusTransacaoTEF.Confirmada.GetHashCode();
                if (dadosRecebimento.sIdterminalPos == 0)
                {
                    venda_tef.id_terminal_pos = 0;
                }
                else
                {
                    venda_tef.id_terminal_pos = dadosRecebimento.sIdterminalPos.ToInt32();
                }
            }
            venda_tef.retorno_tef = 0;
                        
            // The receipt-print status starts as Pendente.
            venda_tef.sts_imp_comp = enumCartaoStatusImpComprovante.Pendente.GetHashCode();//Status Pendente
            venda_tef.obs = "";

            venda_tef.nr_controle_transacao = dadosRecebimento.sNrCupom;

            // A date or time that fails validation is reformatted and stripped of special
            // characters before it is stored.
            if (clsFuncoes.ValidaData(dadosRecebimento.sDataVenda))
            {
                venda_tef.dt_transacao = dadosRecebimento.sDataVenda;
            }
            else
            {
                venda_tef.dt_transacao = clsFuncoes.RemoverCharEspecial(dadosRecebimento.sDataVenda.FormatarData("yyyyMMdd"));
            }
            if (clsFuncoes.ValidaHora(dadosRecebimento.sHoraVenda))
            {
                venda_tef.hr_transacao = dadosRecebimento.sHoraVenda;
            }
            else
            {
                venda_tef.hr_transacao = clsFuncoes.RemoverCharEspecial(dadosRecebimento.sHoraVenda.FormatarData("HH:mm:ss"));
            }

            // An empty MFe payment id is stored as 0.
            if (string.IsNullOrEmpty(dadosRecebimento.sIdpgtoMfe))
            {
                venda_tef.idpgto_mfe = 0;
            }
            else
            {
                venda_tef.idpgto_mfe = dadosRecebimento.sIdpgtoMfe.ToInt32();
            }

            venda.DadosVendaTEF = venda_tef;
            if (!venda.AdicionaTransacaoTEF(true))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Same mapping as RecebimentoPosTelevendas, applied to a Pix row. It uses the Pix QR
        /// operation, a single installment, the e-commerce Pix card administrator, and nr_transacao
        /// as both authorization and receipt number. The NSU and document number start as "0". The
        /// result is again the outcome of AdicionaTransacaoTEF(true).
        /// </summary>
        private bool RecebimentoPosTelevendasPix(DataRow dataRow)
        {
            Venda venda = new Venda(clsObjetos.CN);
            TEF.clsOperTEF dadosRecebimento = new TEF.clsOperTEF(null, enumCartaoTpEscolha.TpCartaoAEscolher);
            System.Data.DataSet ds = new System.Data.DataSet();
            dadosRecebimento.dblValorPgto = dataRow["vlr_pag"].ToDouble();

            dadosRecebimento.eTpOperacaoTEF = enumCartaoTpOperacaoTEF.TpOperQrBeltaroPix;

            dadosRecebimento.intNrParc = 1;
            dadosRecebimento.sDataVenda = MovimentoCaixa.sDtMovimento;
            dadosRecebimento.sHoraVenda = clsFuncoes.GetHora().FormatarData("HH:mm:ss");
            dadosRecebimento.eTpCartaoEscolha = enumCartaoTpEscolha.TpCartaoAEscolher;
            dadosRecebimento.eTpCupom = enumTpCupom.CupomFiscal;
            dadosRecebimento.sOperador = MovimentoCaixa.sNomeOperador;
            dadosRecebimento.sNrCupom = venda.getProximoNumeroNota().ToString();

            dadosRecebimento.RespPgto.sCodAdmCartao = Venda.RetornaAdmCartaoEcommercePix().ToString();
            dadosRecebimento.RespPgto.dblVlSaque = 0;
            dadosRecebimento.RespPgto.sNrAutorizacao = dataRow["nr_transacao"].ToString();
            dadosRecebimento.RespPgto.sNrComprovante = dataRow["nr_transacao"].ToString();
            dadosRecebimento.RespPgto.sNrDocumento = "0";
            dadosRecebimento.RespPgto.sNsuTEF = "0";


            dadosRecebimento.sDataVenda = dadosRecebimento.sDataVenda.FormatarData("yyyyMMdd"); //Retirar caracteres
            dadosRecebimento.sHoraVenda = dadosRecebimento.sHoraVenda.FormatarData("HHmmss");

            // The operation is Pix, not debit, so the modality resolves to "0200".
            if (dadosRecebimento.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPgtoDebito)
            {
                dadosRecebimento.RespPgto.sCodModalidade = "0100";
            }
            else
            {
                dadosRecebimento.RespPgto.sCodModalidade = "0200";
            }

            enumCartaoTipo tipo_trn;

            tipo_trn = enumCartaoTipo.POS;
            PDV_VD_TEF venda_tef = new PDV_VD_TEF();

            venda_tef.cd_emp = clsObjetos.intCdEmp;
            venda_tef.cd_filial = clsObjetos.intCdFilial;
            venda_tef.cd_vd = Venda.lngCdVd;
            venda_tef.cd_adm_cartao = dadosRecebimento.RespPgto.sCodAdmCartao.ToLong();

            if (dadosRecebimento.RespPgto.sNrComprovante.ToInt32() == 0)
            {
                dadosRecebimento.RespPgto.sNrComprovante = "1";
            }

            // The NSU was set to "0" above, so it always becomes "1" here, and 1 is what nsu_tef
            // stores.
            if (dadosRecebimento.RespPgto.sNsuTEF.ToLong() == 0)
            {
                dadosRecebimento.RespPgto.sNsuTEF = "1";
            }


            // An nr_transacao of "0" or "" has already turned the receipt number into "1", and
            // that becomes the stored authorization.
            if (dadosRecebimento.RespPgto.sNrAutorizacao.ToInt32() == 0 && dadosRecebimento.RespPgto.sNrAutorizacao.Length <= 1)
            {
                venda_tef.nr_autorizacao = dadosRecebimento.RespPgto.sNrComprovante;
            }
            else
            {
                venda_tef.nr_autorizacao = dadosRecebimento.RespPgto.sNrAutorizacao;
            }

            venda_tef.cod_rede = dadosRecebimento.RespPgto.sCodRede.ToInt32();
            venda_tef.cod_modalidade = dadosRecebimento.RespPgto.sCodModalidade;
            venda_tef.cod_bandeira = dadosRecebimento.RespPgto.sCodBandeira.ToInt32();
            venda_tef.vl_cartao = dadosRecebimento.dblValorPgto;
            if (dadosRecebimento.RespPgto.sNsuTEF.ToLong() == 0)
            {
                venda_tef.nsu_tef = 0L;
            }
            else
            {
                venda_tef.nsu_tef = dadosRecebimento.RespPgto.sNsuTEF.ToLong();
            }
            venda_tef.vl_saque_cartao = dadosRecebimento.RespPgto.dblVlSaque;
            venda_tef.trn_pos = tipo_trn.GetHashCode();
            venda_tef.gerenciador_tef = GERENCIADOR_TEF;
            venda_tef.qt_parc = dadosRecebimento.intNrParc;
            // For Pix, ds_bandeira holds the row's cnpj_adquirente value instead of a card brand,
            // and nsu_autr_ecom is fixed to "0".
            venda_tef.ds_bandeira = dataRow["cnpj_adquirente"].ToString();
            venda_tef.nr_comprovante = dadosRecebimento.RespPgto.sNrComprovante;
            venda_tef.nr_estabelecimento = dadosRecebimento.RespPgto.sCodEstabelecimento;
            venda_tef.tipo_transacao = enumCartaoTpTransacaoTEF.TransacaoPgtoTEF.GetHashCode();
            venda_tef.nsu_autr_ecom = "0";

            //Se o status do cartão for pendente, o mesmo deve ser confirmado após a venda
            //caso contrario (POS) ja vai confirmada direto
            if (tipo_trn == enumCartaoTipo.TEF)
            {
                venda_tef.st_transacao = enumCartaoStatusTransacaoTEF.Pendente.GetHashCode();
            }
            else
            {
                // As with the card variant, the POS type stores the Pix payment as Confirmada
                // straight away.
                venda_tef.st_transacao = enumCartaoStatusTransacaoTEF.Confirmada.GetHashCode();
                if (dadosRecebimento.sIdterminalPos == 0)
                {
                    venda_tef.id_terminal_pos = 0;
                }
                else
                {
                    venda_tef.id_terminal_pos = dadosRecebimento.sIdterminalPos.ToInt32();
                }
            }
            venda_tef.retorno_tef = 0;

            venda_tef.sts_imp_comp = enumCartaoStatusImpComprovante.Pendente.GetHashCode();//Status Pendente
            venda_tef.obs = "";

            venda_tef.nr_controle_transacao = dadosRecebimento.sNrCupom;

            if (clsFuncoes.ValidaData(dadosRecebimento.sDataVenda))
            {
                venda_tef.dt_transacao = dadosRecebimento.sDataVenda;
            }
            else
            {
                venda_tef.dt_transacao = clsFuncoes.RemoverCharEspecial(dadosRecebimento.sDataVenda.FormatarData("yyyyMMdd"));
            }
            if (clsFuncoes.ValidaHora(dadosRecebimento.sHoraVenda))
            {
                venda_tef.hr_transacao = dadosRecebimento.sHoraVenda;
            }
            else
            {
                venda_tef.hr_transacao = clsFuncoes.RemoverCharEspecial(dadosRecebimento.sHoraVenda.FormatarData("HH:mm:ss"));
            }

            if (string.IsNullOrEmpty(dadosRecebimento.sIdpgtoMfe))
            {
                venda_tef.idpgto_mfe = 0;
            }
            else
            {
                venda_tef.idpgto_mfe = dadosRecebimento.sIdpgtoMfe.ToInt32();
            }

            venda.DadosVendaTEF = venda_tef;
            // Returns false when the TEF record cannot be added, so the caller can stop the
            // telesales payment.
            if (!venda.AdicionaTransacaoTEF(true))
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
