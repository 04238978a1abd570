/*
 * Handles the non-fiscal receipt used for gift-card top-ups, building on the CupomNaoFiscal base
 * class. AbreCupomNaoFiscalGiftCard opens a gift-card receipt for the final-consumer client. Once
 * a card transaction is approved, AdicionaCupomNaoFiscalTEFGiftCard records the payment and
 * updates the open receipt in one database transaction. That call needs an open receipt, because
 * it fails when getCupomNaoFiscalAtual finds none. VerificaRecargaGiftCardPendente reports whether
 * the open receipt is a gift-card top-up, and CancelaGiftCard cancels it through the base class.
 */
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using PDVNFCe.TEF;
using System;

namespace PDVNFCe.PersistenciaDB
{
    public class RecargaGiftCard : CupomNaoFiscal
    {
        public RecargaGiftCard() : base()
        {
            // Points the inherited CnDB at the shared connection clsObjetos.CN, the same
            // connection on which AdicionaCupomNaoFiscalTEFGiftCard begins its transaction.
            CnDB = clsObjetos.CN;
        }

        /// <summary>
        /// Returns true only when an open receipt exists and its type is TpGiftCard. When there is
        /// no receipt, the type differs or an exception is thrown, it returns false.
        /// </summary>
        public bool VerificaRecargaGiftCardPendente()
        {
            PDV_CUPOM_NAO_FISCAL clsCnf = new PDV_CUPOM_NAO_FISCAL();
            bool status = false;

            try
            {
                if (getCupomNaoFiscalAtual(ref clsCnf))
                {
                    if (clsCnf.tp_cupom_nao_fiscal == enumTpCupomNaoFiscal.TpGiftCard)
                    {
                        status = true;
                    }
                }

                return status;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                clsCnf = null;
            }
        }

        public bool CancelaGiftCard()
        {
            bool status = false;

            if (CancelaCNF(false))
            {
                status = true;
            }

            return status;
        }

        public bool AbreCupomNaoFiscalGiftCard()
        {
            bool status = false;

            // The receipt is always opened for the client returned by GetClienteConsFinal.
            Cliente cliPBM = new Cliente(clsObjetos.CN);

            DadosCupomNaoFiscal = new PDV_CUPOM_NAO_FISCAL()
            {
                tp_cupom_nao_fiscal = enumTpCupomNaoFiscal.TpGiftCard,
                cd_cli = cliPBM.GetClienteConsFinal()
            };

            if (AbreCNF())
            {
                status = true;
            }

            return status;
        }

        /// <summary>
        /// Copies the card-response fields into a TEF payment record. The record is marked as a
        /// miscellaneous-receipt transaction, with both the transaction status and the
        /// receipt-print status pending.
        /// </summary>
        public bool AdicionaCupomNaoFiscalTEFGiftCard(ref clsOperTEF objOperTEF)
        {
            bool status = false;

            PDV_CUPOM_NAO_FISCAL_TEF clsCnfTEF = new PDV_CUPOM_NAO_FISCAL_TEF();

            clsCnfTEF.cd_emp = clsObjetos.intCdEmp;
            clsCnfTEF.cd_filial = clsObjetos.intCdFilial;
            clsCnfTEF.cd_cx = clsObjetos.intNrCaixa;
            // The control number comes from the static CupomNaoFiscal.lngCdCtr, so the record is
            // tied to the receipt the base class currently holds.
            clsCnfTEF.cd_ctr = CupomNaoFiscal.lngCdCtr;
            clsCnfTEF.cd_adm_cartao = objOperTEF.RespPgto.sCodAdmCartao.ToLong();
            clsCnfTEF.nr_autorizacao = objOperTEF.RespPgto.sNrComprovante;
            clsCnfTEF.cod_rede = objOperTEF.RespPgto.sCodRede.ToInt32();
            clsCnfTEF.cod_modalidade = objOperTEF.RespPgto.sCodModalidade;
            clsCnfTEF.cod_bandeira = objOperTEF.RespPgto.sCodBandeira.ToInt32();
            clsCnfTEF.nsu_tef = objOperTEF.RespPgto.sNsuTEF.ToLong();
            clsCnfTEF.vl_cartao = objOperTEF.dblValorPgto;
            clsCnfTEF.vl_saque_cartao = objOperTEF.RespPgto.dblVlSaque;
            clsCnfTEF.trn_pos = enumCartaoTipo.TEF.GetHashCode();
            clsCnfTEF.gerenciador_tef = clsParametros.GERENCIADOR_TEF;
            clsCnfTEF.qt_parc = objOperTEF.intNrParc;
            clsCnfTEF.ds_bandeira = objOperTEF.RespPgto.sDsBandeira;
            clsCnfTEF.nr_comprovante = objOperTEF.RespPgto.sNrComprovante;
            clsCnfTEF.nr_estabelecimento = objOperTEF.RespPgto.sCodEstabelecimento;
            clsCnfTEF.tipo_transacao = enumCartaoTpTransacaoTEF.TransacaoRecebimentoDiverso.GetHashCode();
            clsCnfTEF.st_transacao = enumCartaoStatusTransacaoTEF.Pendente.GetHashCode();
            clsCnfTEF.retorno_tef = 0;
            clsCnfTEF.sts_imp_comp = enumCartaoStatusImpComprovante.Pendente.GetHashCode();
            clsCnfTEF.obs = string.Empty;
            clsCnfTEF.nr_controle_transacao = objOperTEF.sNrCupom;
            clsCnfTEF.dt_transacao = objOperTEF.sDataVenda;
            clsCnfTEF.hr_transacao = objOperTEF.sHoraVenda;
            DadosCupomNaoFiscalTEF = clsCnfTEF;

            PDV_CUPOM_NAO_FISCAL clsCnf = new PDV_CUPOM_NAO_FISCAL();

            // If no receipt is open, the method fails before any transaction starts.
            // DadosCupomNaoFiscalTEF has already been replaced at this point.
            if (!getCupomNaoFiscalAtual(ref clsCnf))
            {
                clsFuncoes.Critica("Cupom não fiscal não encontrado");
                return false;
            }

            // The receipt total becomes the card payment amount, and the receipt is flagged as
            // ready to consolidate.
            clsCnf.vlr_to_cupom = objOperTEF.dblValorPgto;
            clsCnf.flag_consolidado = enumFlagConsolidado.ProntoPraConsolidar.GetHashCode();
            DadosCupomNaoFiscal = clsCnf;

            if(!clsObjetos.CN.BeginTransacion())
            {
                return false;
            }

            // A transação já está aberta aqui (como em Recarga): as gravações não abrem outra.
            if(AlteraCNF(false))
            {
                // The payment is added only after the receipt update succeeds. If either step
                // fails, status stays false.
                if(AdicionaPagamentoTEF(false))
                {
                    status = true;
                }
            }

            // Both writes are committed together or rolled back together, so a failed payment
            // never leaves the receipt total changed.
            if(status)
            {
                clsObjetos.CN.CommitTransacion();
            }
            else
            {
                clsObjetos.CN.RollbackTransacion();
            }

            return status;
        }
    }
}
