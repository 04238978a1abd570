/*
 * Manages a non-fiscal receipt at a cash register through its whole life: opening its database
 * record, finding and loading the one in progress, updating it, attaching card (TEF) payments,
 * printing it and cancelling it. The static counter lngCdCtr holds the control number of the
 * active receipt and is shared by every instance. The open and lookup methods set it, and a
 * successful cancel or a failed status check resets it to zero. When RPS integration is on and the
 * caller flags an RPS sale, several methods work on an EST_RPS record instead of
 * PDV_CUPOM_NAO_FISCAL. Methods that take a transaction flag either open their own transaction on
 * the shared connection or, when passed false, join one the caller already opened.
 */
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Conexao;
using PDVNFCe.ECNFs;
using PDVNFCe.Objetos;
using PDVNFCe.SuperTroco.Helpers;
using Enums = PDVNFCe.SuperTroco.Helpers.Enums;
using PDVNFCe.TEF;
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace PDVNFCe.PersistenciaDB
{
    public partial class CupomNaoFiscal
    {
        #region Variaveis

        /// <summary>
        /// Connection used for transactions and for every daPersistClass created here. The
        /// parameterless constructor leaves it unset, so assign it through CnDB before calling any
        /// method that touches the database through it.
        /// </summary>
        private clsDBConexao _CnDB;

        /// <summary>
        /// Working copy of the current receipt. getCupomNaoFiscalAtual and AbreCNF fill it,
        /// AlteraCNF writes it back and CancelaCNF edits its status before saving.
        /// </summary>
        public PDV_CUPOM_NAO_FISCAL DadosCupomNaoFiscal;
        public PDV_CUPOM_NAO_FISCAL_REC_FATURA DadosCupomNaoFiscalFatura;
        public PDV_CUPOM_NAO_FISCAL_REC_PARC_CRED DadosCupomNaoFiscalParcela;
        /// <summary>
        /// Row inserted as-is by AdicionaPagamentoTEF, so the caller must fill it before that call.
        /// </summary>
        public PDV_CUPOM_NAO_FISCAL_TEF DadosCupomNaoFiscalTEF;
        /// <summary>
        /// RPS counterpart of DadosCupomNaoFiscal, used when the RPS model flag is on and the call
        /// is an RPS sale. AbreCNF recreates it and AlteraCNF updates it.
        /// </summary>
        public EST_RPS DadosEST_RPS;

        /// <summary>
        /// Control number of the active receipt, or the id of the active EST_RPS in RPS mode. It is
        /// static, so all instances see the same value. Zero means none is known yet, and
        /// getCupomNaoFiscalAtual then searches the database for an in-progress record before
        /// loading.
        /// </summary>
        public static Int64 lngCdCtr = 0;
        public List<PDV_CUPOM_NAO_FISCAL> ListaPDV_CUPOM_NAO_FISCAL;
        public List<EST_RPS> ListaEST_RPS;

        public Enums.MeioSuperTroco MeioSuperTroco;

        #endregion Variaveis

        #region Propriedades

        public clsDBConexao CnDB
        {
            get
            {
                return _CnDB;
            }
            set
            {
                _CnDB = value;
            }
        }

        #endregion Propriedades

        /// <summary>
        /// Leaves ListaPDV_CUPOM_NAO_FISCAL, ListaEST_RPS and DadosEST_RPS null, unlike the
        /// parameterless constructor. Only the receipt, TEF, invoice and instalment data objects
        /// are created here.
        /// </summary>
        public CupomNaoFiscal(clsDBConexao ConexaoDB)
        {
            _CnDB = ConexaoDB;

            DadosCupomNaoFiscal = new PDV_CUPOM_NAO_FISCAL();
            DadosCupomNaoFiscalTEF = new PDV_CUPOM_NAO_FISCAL_TEF();
            DadosCupomNaoFiscalFatura = new PDV_CUPOM_NAO_FISCAL_REC_FATURA();
            DadosCupomNaoFiscalParcela = new PDV_CUPOM_NAO_FISCAL_REC_PARC_CRED();
        }

        /// <summary>
        /// Creates every data object and list but sets no connection, so CnDB has to be assigned
        /// afterwards.
        /// </summary>
        public CupomNaoFiscal()
        {
            DadosCupomNaoFiscal = new PDV_CUPOM_NAO_FISCAL();
            DadosCupomNaoFiscalTEF = new PDV_CUPOM_NAO_FISCAL_TEF();
            DadosCupomNaoFiscalFatura = new PDV_CUPOM_NAO_FISCAL_REC_FATURA();
            DadosCupomNaoFiscalParcela = new PDV_CUPOM_NAO_FISCAL_REC_PARC_CRED();
            ListaPDV_CUPOM_NAO_FISCAL = new List<PDV_CUPOM_NAO_FISCAL>();
            ListaEST_RPS = new List<EST_RPS>();
            DadosEST_RPS = new EST_RPS();
        }

        /// <summary>
        /// Marks one specific receipt, identified by company, branch, register and control number,
        /// as cancelled and ready to consolidate, and clears its nr_ecf_uuid. It runs on the global
        /// clsObjetos.CN connection rather than _CnDB and does not change lngCdCtr. Errors are
        /// logged and reported as false.
        /// </summary>
        public bool CancelaCNFSuperTroco(long codigoEmpresa, long codigoFilial, long codigoCaixa, long contador)
        {
            var strSQL = new StringBuilder();

            try
            {
                strSQL.AppendFormat(@"
                    update
                        pdv_cupom_nao_fiscal
                    set
                        st_cupom = {0},
                        flag_consolidado = {1},
                        nr_ecf_uuid = null
                    where
                        cd_emp = {2} and
                        cd_filial = {3} and
                        cd_cx = {4} and
                        cd_ctr = {5}                   
                    ",
                    enumStCupomNaoFiscal.stCancelado.GetHashCode(),
                    enumFlagConsolidado.ProntoPraConsolidar.GetHashCode(),
                    codigoEmpresa,
                    codigoFilial,
                    codigoCaixa,
                    contador
                );

                // The boolean from ExecutaSQL is returned directly as the result.
                return clsObjetos.CN.ExecutaSQL(strSQL);
            }
            catch (Exception e)
            {
                clsFuncoes.LogSistema("Erro na rotina CancelaCNFSuperTroco: " + e.Message, false, false);

                return false;
            }
        }

        /// <summary>
        /// Cancels the active receipt. It loads the receipt, marks it cancelled, saves it and
        /// cancels pending TEF transactions, all in one transaction. It then commits, prints a
        /// cancellation receipt and resets lngCdCtr. Any failure before the commit rolls back and
        /// warns the user.
        /// </summary>
        public bool CancelaCNF(Boolean RecebimentoFatura = false, Boolean CancelamentoTransacaoAberta = false, Boolean IsVendaRPS = false)
        {
            Boolean blnExecuto = false;

            // This RPS route needs both the RPS model flag and the NFS-e integration flag, whereas
            // other methods here check only the RPS model flag.
            if (clsParametros.RPS_MODELO_INTEGRACAO == 1 && clsParametros.INTEGRACAO_NFSE == 1 && IsVendaRPS)
            {
                return CancelaEstRps(IsVendaRPS);
            }

            //É necessário carregar o cupom ativo antes de entrar na transação
            if (!getCupomNaoFiscalAtual(ref DadosCupomNaoFiscal, RecebimentoFatura, CancelamentoTransacaoAberta))
            {
                clsFuncoes.Informacao("Dados do cupom não fiscal não encontrado para cancelamento.");
                return false;
            }

            // The QrBeltaro payments are cancelled before the local transaction begins, so a failure
            // here leaves the receipt untouched in the database.
            if (clsParametros.QR_BELTARO_LIBERADO_PARA_FILIAL)
            {
                QrBeltaroApi qrBeltaro = new QrBeltaroApi(ref clsObjetos.CN);
                if (!qrBeltaro.CancelarPagamentos(enumTpCupom.CupomNaoFiscal, 0, false))
                {
                    clsFuncoes.Informacao("Dados do pagamento QrBeltaro para cancelamento do cupom não fiscal não foi encontrado.");
                    return false;
                }
            }

            // The status change exists only in memory until AlteraCNF saves it inside the
            // transaction below.
            DadosCupomNaoFiscal.st_cupom = enumStCupomNaoFiscal.stCancelado;
            DadosCupomNaoFiscal.flag_consolidado = enumFlagConsolidado.ProntoPraConsolidar.GetHashCode();
            // Picks the receipt number used for printing. If the record has no nr_coo, the control
            // number is used instead; for example, nr_coo 0 with lngCdCtr 125 gives intNrCoo 125,
            // and nr_coo 87 gives 87.
            if (DadosCupomNaoFiscal.nr_coo.ToInt32() == 0)
            {
                clsObjetos.intNrCoo = lngCdCtr.ToInt32();
            }
            else
            {
                clsObjetos.intNrCoo = DadosCupomNaoFiscal.nr_coo.ToInt32();
            }

            // The transaction opens here, so AlteraCNF and CancelaTransacoesTEFPendentes are
            // called with false to work inside it rather than open their own.
            if (!CnDB.BeginTransacion())
            {
                return false;
            }

            // The pending TEF transactions are cancelled only after the receipt update succeeds,
            // and both must succeed for the commit.
            if (AlteraCNF(false, IsVendaRPS))
            {
                if (CancelaTransacoesTEFPendentes(false))
                {
                    blnExecuto = true;
                }
            }
            // Runs whether or not the steps above succeeded. It uses the global connection and
            // matches rows by lngCdCtr, so it must run before the counter is reset further down.
            if (RecebimentoFatura)
            {
                CancelaTransacoesTEFPOSConfirmadas();
            }
            if (blnExecuto)
            {
                // The commit comes before printing, so a failed print cannot undo the cancellation
                // already saved.
                _CnDB.CommitTransacion();
                if (ImprimeCNF(DadosCupomNaoFiscal, "CANCELAMENTO DE CUPOM NAO FISCAL.", true))
                {
                    blnExecuto = true;
                }

                // Clears the active receipt so the next lookup searches the database again.
                lngCdCtr = 0;
            }
            else
            {
                _CnDB.RollbackTransacion();
                clsFuncoes.Advertencia("Não foi possível cancelar o cupom não fiscal.");
            }

            return blnExecuto;
        }

        /// <summary>
        /// Sets every confirmed POS card transaction of the active receipt on this register to
        /// cancelled, matching rows by the current lngCdCtr. Errors are only logged and never reach
        /// the caller.
        /// </summary>
        private void CancelaTransacoesTEFPOSConfirmadas()
        {
            try
            {
                string strSQL = string.Empty;
                strSQL += "UPDATE pdv_cupom_nao_fiscal_tef SET st_transacao = " + enumCartaoStatusTransacaoTEF.Cancelada.GetHashCode().ToString();
                strSQL += " WHERE cd_emp=" + clsObjetos.intCdEmp.ToString() + " and cd_filial=" + clsObjetos.intCdFilial.ToString() + " and cd_cx=" + clsObjetos.intNrCaixa.ToString();
                strSQL += " and cd_ctr =" + lngCdCtr.ToString() + " and st_transacao = " + enumCartaoStatusTransacaoTEF.Confirmada.GetHashCode().ToString();
                strSQL += " and trn_pos=" + enumCartaoTipo.POS.GetHashCode().ToString();
                clsObjetos.CN.ExecutaSQL(strSQL);
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro ao atualizar cancelamento de transações TEF POS confirmadas. " + ex.Message, false, false);
            }
        }

        /// <summary>
        /// Hands the work to Cartoes.FinalizaTransacoesTEFPendentes in cancel mode, for every kind
        /// of transaction on a non-fiscal receipt. bControlaTRN is passed through, so false keeps
        /// the work inside the caller's transaction.
        /// </summary>
        public bool CancelaTransacoesTEFPendentes(bool bControlaTRN = false)
        {
            bool bExecuto = false;

            Cartoes CartaoPersistencia = new Cartoes(this.CnDB);
            if (CartaoPersistencia.FinalizaTransacoesTEFPendentes(enumCartaoStTEFFinaliza.eStTransacaoTEFCancela, bControlaTRN, enumTpTrnFinalizacaoTEF.Todas, enumTpCupom.CupomNaoFiscal, "CANCELAMENTO DE USUARIO", true))
            {
                bExecuto = true;
            }
            CartaoPersistencia = null;

            return bExecuto;
        }

        /// <summary>
        /// Prints a receipt through clsImpSoftwareBasico.RegistraCNF. When DadosCNF is null it
        /// first loads the receipt currently in progress, and it fails if none exists. The receipt
        /// is passed by ref, so the printing routine may change the caller's object.
        /// </summary>
        public bool ImprimeCNF(PDV_CUPOM_NAO_FISCAL DadosCNF, String sMensagemRodape = "", Boolean booCancelamento = false, String cpfClienteValeCompra = "")
        {
            if (DadosCNF == null )
            {
                DadosCNF = new PDV_CUPOM_NAO_FISCAL();
                if (!getCupomNaoFiscalAtual(ref DadosCNF))
                {
                    clsFuncoes.Informacao("Cupom não fiscal não encontrado para impressão.");
                    DadosCNF = null;
                    return false;
                }
            }

            // The description printed on the receipt comes from the receipt's non-fiscal type.
            string strDescricaoCNF = getDescricaoTotalizadorNaoFiscal(DadosCNF.tp_cupom_nao_fiscal);
            string stringComprovanteServicos = string.Empty;

            // A services receipt needs an extra text block. If building that block throws, the
            // receipt is not printed at all.
            if (DadosCNF.tp_cupom_nao_fiscal == enumTpCupomNaoFiscal.TpRecbtoServicos)
            {
                try
                {
                    stringComprovanteServicos = MontaDadosCupomServicos();
                }
                catch (Exception)
                {
                    clsFuncoes.Critica("Não foi possivel montar comprovante de recebimento do RPS.");
                    return false;
                }
            }
            
            if (!clsImpSoftwareBasico.RegistraCNF(ref DadosCNF, strDescricaoCNF, sMensagemRodape, booCancelamento, stringComprovanteServicos, cpfClienteValeCompra))
            {
                clsFuncoes.Informacao("Não foi possível emitir o Cupom não fiscal.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Looks for an in-progress record and, on a hit, stores its number in lngCdCtr. In RPS
        /// mode it searches EST_RPS by company and branch and returns false whether or not a record
        /// is found, so only lngCdCtr and the log show a hit. Otherwise it returns true when an
        /// in-progress receipt exists on this register.
        /// </summary>
        public Boolean CupomNaoFiscalAberto(Boolean IsVendaRPS = false)
        {
            bool booCupomEncontado = false;
            string strFiltro = string.Empty;
            DataSet rsCupomNF = new DataSet();
            daPersistClass PersistenciaDB = new daPersistClass(_CnDB);

            try
            {
                //Verifica se existe um cupom não fiscal de recebimento EM ANDAMENTO na CAIXA atual
                if (clsParametros.RPS_MODELO_INTEGRACAO == 1 && IsVendaRPS)
                {
                    EST_RPS estRps = new EST_RPS();
                    strFiltro = $"cd_emp={clsObjetos.intCdEmp} and cd_filial={clsObjetos.intCdFilial} and status={(int)enumStCupomNaoFiscal.stEmAndamento}";
                    if (PersistenciaDB.Get(estRps, ref rsCupomNF, "id", strFiltro))
                    {
                        lngCdCtr = rsCupomNF.Tables[0].Rows[0]["id"].ToLong();
                        clsFuncoes.LogSistema("EST_RPS em andamento de id: " + lngCdCtr, false, false);
                        booCupomEncontado = false;
                    }
                    else
                    {
                        booCupomEncontado = false;
                    }
                }
                else
                {   
                    PDV_CUPOM_NAO_FISCAL pdvcupomnaofiscal = new PDV_CUPOM_NAO_FISCAL();
                    // Includes the register number, so only receipts opened on this cash register
                    // count. When several match, the first returned row sets the counter.
                    strFiltro = $"cd_emp={clsObjetos.intCdEmp} and cd_filial={clsObjetos.intCdFilial} and cd_cx={clsObjetos.intNrCaixa} and st_cupom={(int)enumStCupomNaoFiscal.stEmAndamento}";
                    if (PersistenciaDB.Get(pdvcupomnaofiscal, ref rsCupomNF, "cd_ctr", strFiltro))
                    {
                        lngCdCtr = rsCupomNF.Tables[0].Rows[0]["cd_ctr"].ToLong();
                        booCupomEncontado = true;
                    }
                    else
                    {
                        booCupomEncontado = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any error is rethrown as Excecao carrying only the original message.
                throw new Excecao(ex.Message);
            }
            finally
            {
                rsCupomNF.Dispose();
                PersistenciaDB.Dispose();
            }

            return booCupomEncontado;
        }

        /// <summary>
        /// Returns false at once only when both RPS flags are 0; if either is on, it queries
        /// EST_RPS. Returns true when an in-progress EST_RPS exists for this company and branch, on
        /// any register, and leaves lngCdCtr untouched.
        /// </summary>
        public bool VerificaSeTemRpsPendente()
        {
            if (clsParametros.RPS_MODELO_INTEGRACAO == 0 && clsParametros.INTEGRACAO_NFSE == 0) return false;

            DataSet rsRPS = new DataSet();
            daPersistClass PersistenciaDB = new daPersistClass(_CnDB);
            EST_RPS estRps = new EST_RPS();

            try
            { 
                string strFiltro = $"cd_emp={clsObjetos.intCdEmp} and cd_filial={clsObjetos.intCdFilial} and status={enumStCupomNaoFiscal.stEmAndamento.GetHashCode()}";
                return PersistenciaDB.Get(estRps, ref rsRPS, "id", strFiltro);
            }
            catch (Exception ex)
            {
                throw new Excecao(ex.Message);
            }
        }

        /// <summary>
        /// Returns the highest control number on this register and stores it in lngCdCtr as a side
        /// effect. By default status is ignored. With IgnoraStatusCupom false, only receipts with
        /// StatusCupom count; for example, with numbers 10, 11 and 12 where only 11 is in progress,
        /// the default gives 12 and the status filter gives 11.
        /// </summary>
        public Int64 UltimoCupomNaoFiscal(Boolean IgnoraStatusCupom = true, enumStCupomNaoFiscal StatusCupom = enumStCupomNaoFiscal.stEmAndamento)
        {
            DataSet rsCupomNF = new DataSet();
            daPersistClass PersistenciaDB = new daPersistClass(_CnDB);
            PDV_CUPOM_NAO_FISCAL pdvcupomnaofiscal = new PDV_CUPOM_NAO_FISCAL();
            string strFiltro = string.Empty;

            strFiltro = $"cd_emp={clsObjetos.intCdEmp} and cd_filial={clsObjetos.intCdFilial} and cd_cx = {clsObjetos.intNrCaixa}";
            if (!IgnoraStatusCupom)
            {
                strFiltro += $" and st_cupom ={(int)StatusCupom}";
            }

            try
            {
                if (PersistenciaDB.Get(pdvcupomnaofiscal, ref rsCupomNF, $"MAX(cd_ctr) AS  cd_ctr", strFiltro))
                {
                    lngCdCtr = rsCupomNF.Tables[0].Rows[0]["cd_ctr"].ToLong();
                    return lngCdCtr;
                }
                // Returns 0 when the query reports no result; in that case lngCdCtr keeps its
                // previous value.
                return 0;
            }
            catch (Exception ex)
            {
                throw new Excecao(ex.Message);
            }
            finally
            {
                rsCupomNF.Dispose();
                PersistenciaDB.Dispose();
            }
        }

        /// <summary>
        /// Saves DadosCupomNaoFiscal, or DadosEST_RPS for an RPS sale, through
        /// daPersistClass.Update. With bControlaTRN true it opens, commits or rolls back its own
        /// transaction; with false it leaves the caller's transaction alone.
        /// </summary>
        public Boolean AlteraCNF(Boolean bControlaTRN = true, Boolean IsVendaRPS = false)
        {
            Boolean booRet = false;

            try
            {
                if (bControlaTRN)
                {
                    //Abre o controle de transação
                    if (!_CnDB.BeginTransacion())
                    {
                        return false;
                    }
                }

                daPersistClass PersistenciaDB = new daPersistClass(_CnDB);


                // A zero total stops the save only when this method owns the transaction. Called
                // with false, as CancelaCNF does, the update still runs.
                if (DadosCupomNaoFiscal.vlr_to_cupom == 0)
                {
                    if (bControlaTRN)
                    {
                        _CnDB.RollbackTransacion();
                        return booRet;
                    }
                }

                // Only the record matching the mode is saved; the other data object is not
                // written.
                if (clsParametros.RPS_MODELO_INTEGRACAO == 1 && IsVendaRPS)
                {
                    if (PersistenciaDB.Update(DadosEST_RPS))
                    {
                        PersistenciaDB.Dispose();
                        booRet = true;
                    }
                }
                else
                {
                    if (PersistenciaDB.Update(DadosCupomNaoFiscal))
                    {
                        PersistenciaDB.Dispose();
                        booRet = true;
                    }
                }

                if (bControlaTRN)
                {
                    if (booRet)
                    {
                        _CnDB.CommitTransacion();
                    }
                    else
                    {
                        _CnDB.RollbackTransacion();
                    }
                }
                return booRet;
            }
            catch (Exception Ex)
            {
                // Rolls back only when it owns the transaction and one is still open; a caller's
                // transaction is left for the caller to resolve.
                if (bControlaTRN)
                {
                    if (_CnDB.StateTrnOpen)
                    {
                        _CnDB.RollbackTransacion();
                    }
                }
                clsFuncoes.Informacao(Ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Loads the current receipt into DadosCupomNaoFiscal itself.
        /// </summary>
        public Boolean getCupomNaoFiscalAtual(Boolean RectoFat = false, Boolean TransacaoAberta = false, Boolean IsVendaRPS = false)
        {
            return getCupomNaoFiscalAtual(ref DadosCupomNaoFiscal, RectoFat, TransacaoAberta, IsVendaRPS);
        }

        /// <summary>
        /// Loads the receipt numbered lngCdCtr on this register and checks its status. If the
        /// counter is zero, it first looks for an in-progress record. With RectoFat, only a normal
        /// (finished) receipt is accepted. With TransacaoAberta, any status is accepted as long as
        /// the counter is positive. Otherwise only an in-progress receipt is accepted. A status
        /// that fails a check resets lngCdCtr to 0, so the next call searches again.
        /// </summary>
        public bool getCupomNaoFiscalAtual(
            ref PDV_CUPOM_NAO_FISCAL objDadosCNF, 
            bool RectoFat = false, 
            bool TransacaoAberta = false, 
            Boolean IsVendaRPS = false
            )
        {
            daPersistClass PersistenciaDB = new daPersistClass(_CnDB);
            try
            {
                if (lngCdCtr == 0)
                {
                    if (!CupomNaoFiscalAberto(IsVendaRPS:IsVendaRPS))
                    {
                        return false;
                    }
                }

                // Replaces the caller's object with a new one, so data the caller had set in it is
                // lost. The record is then read by its key fields.
                objDadosCNF = new PDV_CUPOM_NAO_FISCAL();
                objDadosCNF.cd_emp = clsObjetos.intCdEmp;
                objDadosCNF.cd_filial = clsObjetos.intCdFilial;
                objDadosCNF.cd_cx = clsObjetos.intNrCaixa;
                objDadosCNF.cd_ctr = lngCdCtr;

                if (PersistenciaDB.Get(ref objDadosCNF))
                {
                    if (RectoFat)
                    {
                        if (objDadosCNF.st_cupom == enumStCupomNaoFiscal.stNormal)
                        {
                            return true;
                        }
                        else
                        {
                            lngCdCtr = 0;
                            return false;
                        }
                    }
                    // This status-free check is reached only when RectoFat is false.
                    if (TransacaoAberta)
                    {
                        if (lngCdCtr > 0)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }

                    if (objDadosCNF.st_cupom == enumStCupomNaoFiscal.stEmAndamento)
                    {
                        return true;
                    }
                    else
                    {
                        lngCdCtr = 0;
                        return false;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                throw new Excecao(ex.Message);
            }
            finally
            {
                PersistenciaDB.Dispose();
            }
        }
        
        /// <summary>
        /// Opens a new non-fiscal receipt, or an EST_RPS record for an RPS sale, and makes it the
        /// active one in lngCdCtr. An in-progress record found first is cancelled without asking
        /// for a donation; for anything else the user is asked, and declining aborts. The movement
        /// date must be valid and equal to today.
        /// </summary>
        public Boolean AbreCNF(double dblvalorRecebimento = 0, Boolean RecebimentoValePresente = false, Boolean ZerarValores = false, Boolean ehDoacao = false, Boolean IsVendaRPS = false, double vlrSuperTroco = 0)
        {
            Boolean blnExecuto = false;

            // Because CupomNaoFiscalAberto sets lngCdCtr on a hit, the CancelaCNF calls below act
            // on the record just found.
            if (CupomNaoFiscalAberto(IsVendaRPS))
            {
                if (ehDoacao)
                {
                    clsFuncoes.Informacao("Já existe um cupom não fiscal aberto, e será cancelado para criar a doação.");
                    if (!CancelaCNF(IsVendaRPS: IsVendaRPS))
                    {
                        return blnExecuto;
                    }
                }
                else
                {
                    clsFuncoes.Informacao("Já existe um cupom não fiscal aberto.");
                    if (clsFuncoes.Pergunta("Deseja realizar o cancelamento deste registro não fiscal? ") == DialogResult.Yes)
                    {
                        if (!CancelaCNF(IsVendaRPS: IsVendaRPS))
                        {
                            return blnExecuto;
                        }
                    }
                    else
                    {
                        return blnExecuto; ;
                    }
                }
            }

            try
            {
                //Limpar o comprovante.
                clsComprovantes.ApagaComprovante(true);

                //Verifica se é uma data válida
                if (!MovimentoCaixa.sDtMovimento.IsDate())
                {
                    clsFuncoes.Advertencia("Data do movimento inválida.");
                    return false;
                }

                ////Verifica se a data do movimento é hoje
                if (MovimentoCaixa.sDtMovimento.ToDate() != clsFuncoes.GetData().ToDate())
                {
                    clsFuncoes.Advertencia("Data do movimento diferente da data atual. \nEfetue um fechamento de caixa");
                    return false;
                }

                daPersistClass PersistenciaDB = new daPersistClass(_CnDB);
                // The RPS branch gets an id from NextID outside the transaction, then inserts
                // inside it. The counter is set to that id only when the insert succeeds.
                if (clsParametros.RPS_MODELO_INTEGRACAO == 1 && IsVendaRPS)
                {
                    DadosEST_RPS = new EST_RPS();
                    DadosEST_RPS.tp_rps = 7;
                    DadosEST_RPS.cd_emp = clsObjetos.intCdEmp;
                    DadosEST_RPS.cd_filial = clsObjetos.intCdFilial;
                    DadosEST_RPS.dt_comp = DateTime.Now;
                    DadosEST_RPS.status = (int)enumStCupomNaoFiscal.stEmAndamento;

                    if (!PersistenciaDB.NextID(ref DadosEST_RPS))
                    {
                        return false;
                    }

                    if (!_CnDB.BeginTransacion())
                    {
                        return false;
                    }

                    //Dispara a rotina de gravação passando a estrutura com os dados a serem gravados, e os campos (Atributos) que vão ser gravados
                    if (PersistenciaDB.Add(ref DadosEST_RPS, false))
                    {
                        PersistenciaDB.Dispose();
                        blnExecuto = true;
                    }

                    if (blnExecuto)
                    {   
                        lngCdCtr = DadosEST_RPS.id;
                        _CnDB.CommitTransacion();
                    }
                    else
                    {
                        _CnDB.RollbackTransacion();
                    }
                }
                else
                {
                    // DadosCupomNaoFiscal is not recreated, so fields the caller set earlier, such
                    // as the type, amounts or hash, are kept; only the fields below are
                    // overwritten.
                    DadosCupomNaoFiscal.cd_emp = clsObjetos.intCdEmp;
                    DadosCupomNaoFiscal.cd_filial = clsObjetos.intCdFilial;
                    DadosCupomNaoFiscal.cd_cx = clsObjetos.intNrCaixa;
                    DadosCupomNaoFiscal.cd_mov = MovimentoCaixa.lngCdMovimento;
                    DadosCupomNaoFiscal.dt_cupom = MovimentoCaixa.sDtMovimento.ToDate();
                    DadosCupomNaoFiscal.st_cupom = enumStCupomNaoFiscal.stEmAndamento;
                    DadosCupomNaoFiscal.cd_usu = MovimentoCaixa.lngCdUsu;
                    DadosCupomNaoFiscal.hr_cupom = clsFuncoes.GetHora().ToDate();
                    DadosCupomNaoFiscal.dt_cad = clsFuncoes.GetData().ToDate();
                    DadosCupomNaoFiscal.flag_nfce = clsObjetos.bflagNFce ? 1 : 0;
                    DadosCupomNaoFiscal.vs_pdv = clsFuncoes.GetVersaoPDV();

                    // Chooses the stored version text: the executing assembly's title when
                    // EXIBIR_VERSAO_INTERNA is 1, otherwise the normal PDV version.
                    if (clsParametros.EXIBIR_VERSAO_INTERNA == 1)
                    {
                        DadosCupomNaoFiscal.vs_pdv_rc = Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyTitleAttribute>().Title;
                    }
                    else
                    {
                        DadosCupomNaoFiscal.vs_pdv_rc = clsFuncoes.GetVersaoPDV();
                    }

                    // Only cash, cheque and card totals are cleared; the receipt total is kept.
                    if (ZerarValores)
                    {
                        DadosCupomNaoFiscal.vlr_cartao = 0;
                        DadosCupomNaoFiscal.vlr_chqs = 0;
                        DadosCupomNaoFiscal.vlr_dinh = 0;
                    }
                    if (RecebimentoValePresente)
                    {
                        DadosCupomNaoFiscal.tp_cupom_nao_fiscal = enumTpCupomNaoFiscal.TpValePresente;
                    }

                    // The order of these checks matters: a non-zero vlrSuperTroco overwrites the
                    // rounded amount and is stored unrounded. For example, 10.456 becomes 10.46,
                    // but with vlrSuperTroco 5 the total ends as 5.
                    if (dblvalorRecebimento > 0)
                    {
                        DadosCupomNaoFiscal.vlr_to_cupom = Math.Round(dblvalorRecebimento.ToDouble(), 2);
                    }


                    if (vlrSuperTroco != 0)
                    {
                        DadosCupomNaoFiscal.vlr_to_cupom = vlrSuperTroco;
                    }
                    
                    // Checked after the gift-voucher flag, so a donation's type wins if both are
                    // set.
                    if (ehDoacao)
                    {
                        DadosCupomNaoFiscal.tp_cupom_nao_fiscal = enumTpCupomNaoFiscal.TpRecbtoDoacao;
                    }

                    //Busca o próximo ID para usar no Insert
                    if (!PersistenciaDB.NextID(ref DadosCupomNaoFiscal))
                    {
                        return false;
                    }

                    //Transforma o cupom de impressão em um sequencial.
                    DadosCupomNaoFiscal.nr_coo = DadosCupomNaoFiscal.cd_ctr;


                    //Verifica se o cupom é referente a pagamento de fatura mais de uma fatura na leitura do produto, vai ser necessário transforma o hash
                    //em um hash para cada um de cupom de pagamento de fatura
                    if (DadosCupomNaoFiscal.tp_cupom_nao_fiscal == enumTpCupomNaoFiscal.TpRecbtoFatura)
                    {
                        // An invoice-payment receipt must already carry a hash, and a blank one
                        // aborts the opening. The receipt number, formatted with the pattern
                        // 000000, is appended so each receipt gets its own hash.
                        if (DadosCupomNaoFiscal.hash_protocolo.Trim().Length > 0)
                        {
                            DadosCupomNaoFiscal.hash_protocolo += DadosCupomNaoFiscal.nr_coo.Formatar("000000");
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        DadosCupomNaoFiscal.hash_protocolo = string.Empty;
                    }
                    // Only the insert is transactional; NextID and the field setup above run
                    // outside it.
                    if (!_CnDB.BeginTransacion())
                    {
                        return false;
                    }

                    //Dispara a rotina de gravação passando a estrutura com os dados a serem gravados, e os campos (Atributos) que vão ser gravados
                    if (PersistenciaDB.Add(ref DadosCupomNaoFiscal, false))
                    {
                        PersistenciaDB.Dispose();
                        blnExecuto = true;
                    }

                    if (blnExecuto)
                    {
                        // The counter is updated only after a successful insert, so a failed
                        // opening leaves the previous value.
                        lngCdCtr = DadosCupomNaoFiscal.cd_ctr;
                        _CnDB.CommitTransacion();
                    }
                    else
                    {
                        _CnDB.RollbackTransacion();
                    }
                }

                return blnExecuto;
            }
            catch (Exception Ex)
            {
                // Rolls back any open transaction before reporting the error.
                if (_CnDB.StateTrnOpen)
                {
                    _CnDB.RollbackTransacion();
                }

                // SQLSTATE 23505 is a unique-key violation. Here it means the EST_RPS primary key
                // collided, and the user may retry by calling this method again with the same
                // arguments, which fetches a new id. Retries continue as long as the user keeps
                // answering yes.
                if (Ex.Message.Contains("23505") && Ex.Message.Contains("est_rps_pkey"))
                {
                    if (clsFuncoes.Pergunta("Falha ao gerar o RPS. Deseja tentar novamente?") == DialogResult.Yes)
                    {
                        return AbreCNF(dblvalorRecebimento, RecebimentoValePresente, ZerarValores, ehDoacao, IsVendaRPS, vlrSuperTroco);
                    }

                    clsFuncoes.Informacao(Ex.Message);
                    return false;
                }
                clsFuncoes.Informacao(Ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Records a card payment on the active receipt. It inserts DadosCupomNaoFiscalTEF, then
        /// recalculates the receipt's card total from its TEF rows and updates the receipt. The
        /// current receipt must be in progress, or nothing is written.
        /// </summary>
        public Boolean AdicionaPagamentoTEF(Boolean bControleTRN = true)
        {
            Boolean blnRetorno = false;
            PDV_CUPOM_NAO_FISCAL pdvcupomnaofiscal = new PDV_CUPOM_NAO_FISCAL();
            try
            {
                if (!getCupomNaoFiscalAtual(ref pdvcupomnaofiscal))
                {
                    clsFuncoes.Informacao("Dados do cupom nao fiscal atual não encontrados.");
                    return false;
                }

                if (bControleTRN)
                {
                    //Abre o controle de transação
                    if (!_CnDB.BeginTransacion())
                    {
                        return false;
                    }
                }
                daPersistClass PersistenciaDB = new daPersistClass(_CnDB);

                if (PersistenciaDB.Add(ref DadosCupomNaoFiscalTEF, true, false, true))
                {
                    pdvcupomnaofiscal.cd_emp = clsObjetos.intCdEmp;
                    pdvcupomnaofiscal.cd_filial = clsObjetos.intCdFilial;
                    pdvcupomnaofiscal.cd_ctr = lngCdCtr;
                    // The insert comes first, so the sum read on the same connection already
                    // includes the new payment.
                    pdvcupomnaofiscal.vlr_cartao = getTotalRecebimentoCartoes();

                    // Every receipt type except a cash-register supply is marked ready to
                    // consolidate.
                    if(pdvcupomnaofiscal.tp_cupom_nao_fiscal != enumTpCupomNaoFiscal.TpCupomSuprimentoCaixa)
                    {
                        pdvcupomnaofiscal.flag_consolidado = enumFlagConsolidado.ProntoPraConsolidar.GetHashCode();
                    }
                    if (PersistenciaDB.Update(pdvcupomnaofiscal, true))
                    {
                        PersistenciaDB.Dispose();
                        blnRetorno = true;
                    }
                }

                if (bControleTRN)
                {
                    if (blnRetorno)
                    {
                        _CnDB.CommitTransacion();
                    }
                    else
                    {
                        _CnDB.RollbackTransacion();
                    }
                }
                return blnRetorno;
            }
            catch (Exception Ex)
            {
                // In the catch, any error rolls back unconditionally when this method owns the
                // transaction, without checking whether one is open.
                if (bControleTRN)
                {
                    _CnDB.RollbackTransacion();
                }
                clsFuncoes.Informacao(Ex.Message);
                return false;
            }
        }  //Fim da fução AdicionaPagamentoTEF

        /// <summary>
        /// Inserts a miscellaneous-receipt row supplied by the caller. By default it joins the
        /// caller's transaction; pass true to have it open and close its own.
        /// </summary>
        public Boolean AdicionaRecebimentoDiversos(ref PDV_CUPOM_NAO_FISCAL_EST_RECB_PDV DadosRecebimentoPdv, Boolean bControleTRN = false)
        {
            Boolean blnRetorno = false;

            try
            {
                if (bControleTRN)
                {
                    //Abre o controle de transação
                    if (!_CnDB.BeginTransacion())
                    {
                        return false;
                    }
                }
                daPersistClass PersistenciaDB = new daPersistClass(_CnDB);

                if (PersistenciaDB.Add(ref DadosRecebimentoPdv, false))
                {
                    PersistenciaDB.Dispose();
                    blnRetorno = true;
                }

                if (bControleTRN)
                {
                    if (blnRetorno)
                    {
                        _CnDB.CommitTransacion();
                    }
                    else
                    {
                        _CnDB.RollbackTransacion();
                    }
                }
                return blnRetorno;
            }
            catch (Exception Ex)
            {
                if (bControleTRN)
                {
                    _CnDB.RollbackTransacion();
                }

                clsFuncoes.Informacao(Ex.Message);
                return false;
            }
        }  //Fim da fução AdicionaRecebimentoDiversos

        /// <summary>
        /// Sums vl_cartao over the active receipt's TEF rows on this register that are pending or
        /// confirmed. For example, 50 confirmed, 30 pending and 20 cancelled give 80. The coalesce
        /// makes the result 0 when no rows match.
        /// </summary>
        public Double getTotalRecebimentoCartoes()
        {
            string strCampos = string.Empty;
            DataSet rsRecebimento = new DataSet();
            try
            {
                strCampos += "coalesce(sum(vl_cartao),0) as vl_total_cartao";

                string strFiltro = $"cd_emp={clsObjetos.intCdEmp} and cd_filial={clsObjetos.intCdFilial} and cd_cx={clsObjetos.intNrCaixa} and cd_ctr ={lngCdCtr} and st_transacao IN ({enumCartaoStatusTransacaoTEF.Pendente.GetHashCode()},{enumCartaoStatusTransacaoTEF.Confirmada.GetHashCode()})";

                // The table name is taken from the name of the PDV_CUPOM_NAO_FISCAL_TEF type.
                if (_CnDB.getReg(ref rsRecebimento, typeof(PDV_CUPOM_NAO_FISCAL_TEF).Name, strCampos, strFiltro, "", 0))
                {
                    return rsRecebimento.Tables[0].Rows[0]["vl_total_cartao"].ToDouble();
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception ex)
            {
                throw new Excecao(ex.Message);
            }
            finally
            {
                strCampos = null;
                rsRecebimento.Dispose();
            }
        }
    } //Fim da classe CupomNaoFiscal
}
