/*
 * Runs a mobile top-up receipt through the non-fiscal coupon base class. AbreCupomNaoFiscalRecarga
 * opens a coupon of the top-up type for the final-consumer customer. VerificaRecargaPendente
 * reports whether the current coupon is such a top-up. AdicionaCupomNaoFiscalTEFRecarga writes the
 * approved card payment and top-up details, and CancelaRecarga cancels the coupon. The methods
 * share the base class state DadosCupomNaoFiscal, DadosCupomNaoFiscalTEF and lngCdCtr, so a coupon
 * has to exist before the TEF step can find it.
 */
using System;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;


namespace PDVNFCe.PersistenciaDB
{
    public class Recarga : CupomNaoFiscal
    {
        public Recarga()
        {
            // Binds the inherited persistence methods to the shared application connection.
            CnDB = clsObjetos.CN;
        }

        /// <summary>
        /// Returns true only when a current coupon is found and its type is the top-up receipt. A
        /// missing coupon, another coupon type or any exception all give false.
        /// </summary>
        public bool VerificaRecargaPendente()
        {
            var cnf = new PDV_CUPOM_NAO_FISCAL();

            bool pendente = false;

            try
            {
                if (getCupomNaoFiscalAtual(ref cnf))
                {
                    if (cnf.tp_cupom_nao_fiscal == enumTpCupomNaoFiscal.TpRecbtoRecarga)
                    {
                        pendente = true;
                    }
                }

                return pendente;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                cnf = null;
            }
        }

        public bool CancelaRecarga()
        {
            bool bRetorno = false;

            // Passes false to CancelaCNF and returns its result unchanged.
            if (CancelaCNF(false))
            {
                bRetorno = true;
            }

            return bRetorno;
        }

        public bool AbreCupomNaoFiscalRecarga()
        {
            bool bRetorno = false;
            var objCli = new Cliente(clsObjetos.CN);

            // Replaces any previous coupon data, so the new coupon starts from a blank record that
            // carries only the type and customer.
            DadosCupomNaoFiscal = new PDV_CUPOM_NAO_FISCAL();

            DadosCupomNaoFiscal.tp_cupom_nao_fiscal = enumTpCupomNaoFiscal.TpRecbtoRecarga;
            DadosCupomNaoFiscal.cd_cli = objCli.GetClienteConsFinal();

            if (AbreCNF(0, false, false, false))
            {
                bRetorno = true;
            }

            return bRetorno;
        }

        /// <summary>
        /// Fills the TEF payment record from the approved transaction, reloads the current coupon,
        /// overwrites its totals with the top-up value, and saves both in one database transaction.
        /// Returns false without writing anything if no current coupon is found or the transaction
        /// cannot start.
        /// </summary>
        public bool AdicionaCupomNaoFiscalTEFRecarga(ref TEF.clsOperTEF objOperTEF)
        {
            bool bRetorno = false;
            var pgtoTEFRecarga = new PDV_CUPOM_NAO_FISCAL_TEF();

            pgtoTEFRecarga.cd_emp = clsObjetos.intCdEmp;
            pgtoTEFRecarga.cd_filial = clsObjetos.intCdFilial;
            pgtoTEFRecarga.cd_cx = clsObjetos.intNrCaixa;
            pgtoTEFRecarga.cd_ctr = lngCdCtr;
            pgtoTEFRecarga.cd_adm_cartao = ExtensionMethods.ToLong(objOperTEF.RespPgto.sCodAdmCartao);
            pgtoTEFRecarga.nr_autorizacao = objOperTEF.RespPgto.sNrComprovante;
            pgtoTEFRecarga.cod_rede = ExtensionMethods.ToInt32(objOperTEF.RespPgto.sCodRede);
            pgtoTEFRecarga.cod_modalidade = objOperTEF.RespPgto.sCodModalidade;
            pgtoTEFRecarga.cod_bandeira = ExtensionMethods.ToInt32(objOperTEF.RespPgto.sCodBandeira);
            pgtoTEFRecarga.vl_cartao = objOperTEF.dblValorPgto;
            pgtoTEFRecarga.nsu_tef = ExtensionMethods.ToLong(objOperTEF.RespPgto.sNsuTEF);
            pgtoTEFRecarga.vl_saque_cartao = objOperTEF.RespPgto.dblVlSaque;
            pgtoTEFRecarga.trn_pos = (int)enumCartaoTipo.TEF;
            pgtoTEFRecarga.gerenciador_tef = clsParametros.GERENCIADOR_TEF;
            pgtoTEFRecarga.qt_parc = objOperTEF.intNrParc;
            pgtoTEFRecarga.ds_bandeira = objOperTEF.RespPgto.sDsBandeira;
            pgtoTEFRecarga.nr_comprovante = objOperTEF.RespPgto.sNrComprovante;
            pgtoTEFRecarga.nr_estabelecimento = objOperTEF.RespPgto.sCodEstabelecimento;
            // The payment is stored as a phone top-up with both its transaction status and its
            // receipt-printing status marked pending.
            pgtoTEFRecarga.tipo_transacao = (int)enumCartaoTpTransacaoTEF.TransacaoRecargaCel;
            pgtoTEFRecarga.st_transacao = (int)enumCartaoStatusTransacaoTEF.Pendente;
            pgtoTEFRecarga.retorno_tef = 0;
            pgtoTEFRecarga.sts_imp_comp = (int)enumCartaoStatusImpComprovante.Pendente;
            pgtoTEFRecarga.obs = string.Empty;
            pgtoTEFRecarga.nr_controle_transacao = objOperTEF.sNrCupom;
            pgtoTEFRecarga.dt_transacao = objOperTEF.sDataVenda;
            pgtoTEFRecarga.hr_transacao = objOperTEF.sHoraVenda;

            DadosCupomNaoFiscalTEF = pgtoTEFRecarga;

            var cnfRecarga = new PDV_CUPOM_NAO_FISCAL();
            if (!getCupomNaoFiscalAtual(ref cnfRecarga))
            {
                clsFuncoes.Critica("Cupom não fiscal não encontrado");
                return false;
            }

            // The coupon total and the top-up value both come from the top-up amount in the TEF
            // response, not from dblValorPgto.
            cnfRecarga.vlr_to_cupom = objOperTEF.RespPgto.dblValorRecarga;
            cnfRecarga.vlr_recarga_cel = objOperTEF.RespPgto.dblValorRecarga;
            cnfRecarga.cd_oper_cel = objOperTEF.RespPgto.sNrOperCel.Trim().Left(5);
            cnfRecarga.nm_oper_cel = objOperTEF.RespPgto.sOperadoraCel;
            cnfRecarga.nr_autorizacao_cel = objOperTEF.RespPgto.sNsuTEF;
            cnfRecarga.nr_cel_recarga = objOperTEF.RespPgto.sNrCelRecarga;
            // The coupon is flagged as ready for consolidation only in the same saved update that
            // stores the top-up data.
            cnfRecarga.flag_consolidado = (int)enumFlagConsolidado.ProntoPraConsolidar;

            DadosCupomNaoFiscal = cnfRecarga;


            if (!clsObjetos.CN.BeginTransacion())
            {
                return false;
            }

            // Updates the coupon before inserting the payment. If either step fails, the rollback
            // below undoes both, so a coupon is never left with top-up data but no payment.
            if (AlteraCNF(false, false))
            {
                if (AdicionaPagamentoTEF(false))
                {
                    bRetorno = true;
                }
            }

            if (bRetorno)
            {
                clsObjetos.CN.CommitTransacion();
            }
            else
            {
                clsObjetos.CN.RollbackTransacion();
            }

            return bRetorno;
        }
    }
}
