/*
 * Finalizes and updates the register's current non-fiscal receipt and records which invoices and
 * credit installments it paid. The receipt is the one identified by lngCdCtr together with the
 * company, branch and register numbers from Objetos.clsObjetos. Finishing the receipt reloads it
 * into DadosCupomNaoFiscal, splits cash and change, saves it and prints it. Paid invoices and
 * installments go through the shared buffers DadosCupomNaoFiscalFatura and
 * DadosCupomNaoFiscalParcela, either from a server result or from the V_RECEBIMENTO_CREDIARIO view
 * when offline. Some methods always open their own transaction on _CnDB, while others open one
 * only when bControleTRN is true, so a caller can group several calls into one unit.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.SuperTroco.Helpers;

namespace PDVNFCe.PersistenciaDB
{
    public partial class CupomNaoFiscal
    {
        #region Métodos de classe

        /// <summary>
        /// Fills DsRet with the card transactions of the current receipt that are pending or
        /// confirmed and are of the TEF payment type, ordered by cd_trn_tef. The return value is
        /// whatever getReg reports.
        /// </summary>
        public bool getPagamentosRecebidosCartao(ref DataSet DsRet)
        {
            try
            {

                var Campos = "";
                // trn_pos 1, 4 and 5 map to POS, QR BELTARO and PIX SCOPE. Any other value is
                // labelled TEF. The donation total is always 0 in this query.
                Campos += "cd_trn_tef,(case when trn_pos = 1 then 'POS' when trn_pos = 4 then 'QR BELTARO' when trn_pos = 5 then 'PIX SCOPE' else 'TEF' END) as tipo_trn,";
                // vl_total_cartao adds the card amount and the card cash withdrawal. For example,
                // 50 charged with 20 withdrawn gives 70.
                Campos += "ds_bandeira,nsu_tef,vl_cartao,vl_saque_cartao,";
                Campos += "(vl_cartao+vl_saque_cartao) as vl_total_cartao,0 as vl_total_doacao";

                // The enum members are written into the SQL as their integer codes through
                // Convert.ToInt32.
                var Condicao = "cd_emp="+Objetos.clsObjetos.intCdEmp.ToString()+ " and cd_filial="+Objetos.clsObjetos.intCdFilial.ToString() + " and cd_cx="+ Objetos.clsObjetos.intNrCaixa.ToString()+ " and cd_ctr ="+ lngCdCtr.ToString() + " and st_transacao IN ( " + Convert.ToInt32(Objetos.enumCartaoStatusTransacaoTEF.Pendente).ToString()+"," + Convert.ToInt32(Objetos.enumCartaoStatusTransacaoTEF.Confirmada).ToString()+") and tipo_transacao = "+ Convert.ToInt32(Objetos.enumCartaoTpTransacaoTEF.TransacaoPgtoTEF).ToString();
                
                var Ordenacao = "cd_trn_tef";

                // The table name comes from the class name PDV_CUPOM_NAO_FISCAL_TEF, so the query
                // reads the table that matches that class.
                if (this._CnDB.getReg(ref DsRet, typeof(ClassesBD.PDV_CUPOM_NAO_FISCAL_TEF).Name,Campos, Condicao, Ordenacao, 0) == true)
                {
                    return true;
                }
                else
                {
                    return false;
                };
            }
            catch (Exception Ex)
            {
                // Only the message survives in the new Basicos.Excecao. The original stack trace
                // and exception type are not carried over.
                throw new Basicos.Excecao(Ex.Message);
            }
            finally
            {
                DsRet.Dispose();
            }
        }
        
        /// <summary>
        /// Finishes the current receipt. The steps are: optional transaction, reload, confirm
        /// pending QR Beltaro payments, set status, type, cash and change, publish the COO, save,
        /// then print. With bControleTRN, it commits only when both the update and the print
        /// succeed. Without it, commit and rollback on the normal path are left to the caller.
        /// Failures show a message, or none, and return false.
        /// </summary>
        public bool FinalizaCNF(double dblVlrTroco, string sMensagemRodape = "", double dblVlrDinh = 0, bool bControleTRN = false, Objetos.enumTpCupomNaoFiscal _eTpCupomNaoFiscal = Objetos.enumTpCupomNaoFiscal.TpRecbtoDiversos, string cpfClienteValeCompra = "")
        {
            var vRet = false;

            try
            {
                //Inicia uma transação
                if (bControleTRN == true)
                {
                    // If the transaction cannot be started, the method stops with no message and
                    // changes nothing.
                    if (this._CnDB.BeginTransacion(true) == false)
                    {
                        return false;
                    };
                }

                //Busca em memoria os dados do CNF;
                if (getCupomNaoFiscalAtual(ref DadosCupomNaoFiscal,false,false,false) == false)
                {
                    if (bControleTRN == true)
                        this._CnDB.RollbackTransacion(true);
                    Basicos.clsFuncoes.Informacao("Cupom fiscal atual não encontrado.");
                    return false;
                }

                //Verificação se existe TEFs pendente QRLINX
                if (Objetos.clsParametros.QR_BELTARO_LIBERADO_PARA_FILIAL && DadosCupomNaoFiscal.vlr_cartao > 0) 
                {
                    // The API gets _CnDB by reference, so its confirmations run on this same
                    // connection. If confirmation fails, the method rolls back when it owns the
                    // transaction and returns false without a message.
                    TEF.QrBeltaroApi beltaro = new TEF.QrBeltaroApi(ref _CnDB);
                    if (!beltaro.ConfirmarPagamentosPendentes(Objetos.enumTpCupom.CupomNaoFiscal, 0L, false))
                    {
                        if (bControleTRN == true){
                            this._CnDB.RollbackTransacion(true);
                        }

                        vRet = false;
                        return vRet;
                    }
                }

                daPersistClass vdaPersist = new daPersistClass(this._CnDB);
                Cartoes vCartoes = new Cartoes(Objetos.clsObjetos.CN);

                //Seta os campos obrigatorias para finalizar o tipo de cupom não fiscal selecionado.
                DadosCupomNaoFiscal.st_cupom = Objetos.enumStCupomNaoFiscal.stNormal;
                // The type is overwritten by the parameter, whose default is TpRecbtoDiversos.
                DadosCupomNaoFiscal.tp_cupom_nao_fiscal = _eTpCupomNaoFiscal;
                // For these four receipt types the change is taken out of the cash, so vlr_dinh
                // holds the net cash kept. For example, dblVlrDinh 100 with change 15 gives
                // vlr_dinh 85 and vlr_troco 15. If the record already holds cash, that stored
                // value is used instead and dblVlrDinh is ignored.
                if (_eTpCupomNaoFiscal == Objetos.enumTpCupomNaoFiscal.TpRecbtoRecarga || _eTpCupomNaoFiscal == Objetos.enumTpCupomNaoFiscal.TpRecbtoFatura || _eTpCupomNaoFiscal == Objetos.enumTpCupomNaoFiscal.TpRecbtoDiversos
                 || _eTpCupomNaoFiscal == Objetos.enumTpCupomNaoFiscal.TpValePresente)
                {
                    if (DadosCupomNaoFiscal.vlr_dinh == 0)
                    {
                        DadosCupomNaoFiscal.vlr_dinh = dblVlrDinh - dblVlrTroco;
                        DadosCupomNaoFiscal.vlr_troco = dblVlrTroco;
                    }
                    else
                    {
                        DadosCupomNaoFiscal.vlr_dinh = DadosCupomNaoFiscal.vlr_dinh - dblVlrTroco;
                        DadosCupomNaoFiscal.vlr_troco = dblVlrTroco;
                    }
                }
                else
                {
                    // For every other type the cash stays gross. For example, 100 and 15 store
                    // vlr_dinh 100 and vlr_troco 15. A cash value already on the record is kept
                    // unchanged.
                    if (DadosCupomNaoFiscal.vlr_dinh == 0)
                    {
                        DadosCupomNaoFiscal.vlr_dinh = dblVlrDinh;
                        DadosCupomNaoFiscal.vlr_troco = dblVlrTroco;
                    }
                    else
                    {
                        DadosCupomNaoFiscal.vlr_dinh = DadosCupomNaoFiscal.vlr_dinh;
                        DadosCupomNaoFiscal.vlr_troco = dblVlrTroco;
                    }
                }
                
                // Supply (suprimento) receipts keep the consolidation flag they were loaded with.
                // All other types are marked ready, using the enum's integer value.
                if(Objetos.enumTpCupomNaoFiscal.TpCupomSuprimentoCaixa != _eTpCupomNaoFiscal)
                    DadosCupomNaoFiscal.flag_consolidado = Objetos.enumFlagConsolidado.ProntoPraConsolidar.GetHashCode();

                //busca o número do cupom ifscal atual, caso nao haja crludo fiscal o número será igual ao codigo de controle
                if (Basicos.ExtensionMethods.ToInt32(DadosCupomNaoFiscal.nr_coo) == 0)
                { 
                    // With no COO on the receipt, the global COO takes the control code. For
                    // example, nr_coo 0 and lngCdCtr 1234 give intNrCoo 1234.
                    Objetos.clsObjetos.intNrCoo = Basicos.ExtensionMethods.ToInt32(lngCdCtr);
                }
                else
                {
                    Objetos.clsObjetos.intNrCoo = Basicos.ExtensionMethods.ToInt32(DadosCupomNaoFiscal.nr_coo);
                }

                // This runs after the type-based split above. TpSuperTroco is not in the first
                // list, so vlr_dinh at this point is still gross.
                if (DadosCupomNaoFiscal.tp_cupom_nao_fiscal == Objetos.enumTpCupomNaoFiscal.TpSuperTroco)
                {
                    if (MeioSuperTroco == PDVNFCe.SuperTroco.Helpers.Enums.MeioSuperTroco.DINHEIRO)
                    {
                        // Cash path. For example, a stored cash value of 0 with dblVlrDinh 50 and
                        // change 10 becomes 50 above and then 40 here, and the card value is
                        // cleared.
                        DadosCupomNaoFiscal.vlr_dinh = DadosCupomNaoFiscal.vlr_dinh - dblVlrTroco;
                        DadosCupomNaoFiscal.vlr_troco = dblVlrTroco;
                        DadosCupomNaoFiscal.vlr_cartao = 0;
                    }
                    else if (MeioSuperTroco == PDVNFCe.SuperTroco.Helpers.Enums.MeioSuperTroco.CARTAO)
                    {
                        // Card path: the whole receipt total moves to card, and cash and change
                        // are zeroed. Any other MeioSuperTroco value keeps the values from the
                        // first split.
                        DadosCupomNaoFiscal.vlr_cartao = DadosCupomNaoFiscal.vlr_to_cupom;
                        DadosCupomNaoFiscal.vlr_dinh = 0;
                        DadosCupomNaoFiscal.vlr_troco = 0;
                    }


                    DadosCupomNaoFiscal.flag_consolidado = Objetos.enumFlagConsolidado.ProntoPraConsolidar.GetHashCode();
                }
                

                // A zero total ends without saving or printing. Pending QR Beltaro payments confirmed
                // above are not undone here.
                if (DadosCupomNaoFiscal.vlr_to_cupom == 0)
                {
                    if (bControleTRN == true){
                        this._CnDB.RollbackTransacion(true);
                    }

                    vRet = false;
                    return vRet;
                }

                // Printing is attempted only after the row update succeeds. A failed print leaves
                // vRet false, so an owned transaction is rolled back.
                if (vdaPersist.Update<ClassesBD.PDV_CUPOM_NAO_FISCAL>(DadosCupomNaoFiscal, true) == true)
                {
                    vdaPersist.Dispose();
                    
                    if (ImprimeCNF(DadosCupomNaoFiscal, sMensagemRodape, false, cpfClienteValeCompra) == true)
                    {
                        vRet = true;
                    }
                }

                // When the caller owns the transaction, neither commit nor rollback happens here
                // on the normal path.
                if (bControleTRN == true)
                {
                    if (vRet)
                    {
                        this._CnDB.CommitTransacion(true);
                    }
                    else
                    {
                        this._CnDB.RollbackTransacion(true);
                    }
                }

                return vRet;

            }
            catch (Exception Ex)
            {
                // Unlike the normal path, this rolls back any open transaction on _CnDB, even one
                // the caller started with bControleTRN false.
                if (_CnDB.StateTrnOpen)
                    this._CnDB.RollbackTransacion(true);

                Basicos.clsFuncoes.Informacao(Ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Always opens its own transaction. It sets the receipt total, the date and the time, then
        /// saves the receipt.
        /// </summary>
        public bool AtualizaTotalCupomNaoFiscal(Double vlrtotalcupom, bool recebimentoFatura)
        {
            bool vRet = false;
            
            try
            {
                //Inicia uma transação
                if (this._CnDB.BeginTransacion(true) == false)
                {
                    return false;
                }

                //Busca em memoria os dados do CF;
                if (getCupomNaoFiscalAtual(ref DadosCupomNaoFiscal,false,false,false) == false)
                {
                    this._CnDB.RollbackTransacion(true);
                    Basicos.clsFuncoes.Informacao("Cupom fiscal atual não encontrado.");
                    return false;
                }

                daPersistClass vdaPersist = new daPersistClass(this._CnDB);

                DadosCupomNaoFiscal.vlr_to_cupom = vlrtotalcupom;
                // For invoice receipts the consolidation flag keeps its loaded value. In this
                // class, FinalizaCNF and AtualizaConsolidadoNaoFiscal are the methods that set it.
                if (!recebimentoFatura)
                {
                    DadosCupomNaoFiscal.flag_consolidado = Objetos.enumFlagConsolidado.ProntoPraConsolidar.GetHashCode();
                }
                // The date comes from the cash movement day, not the clock. Only the time comes
                // from GetHora.
                DadosCupomNaoFiscal.dt_cupom = MovimentoCaixa.sDtMovimento.ToDate();
                DadosCupomNaoFiscal.hr_cupom = Basicos.clsFuncoes.GetHora().ToDate();

                if (vdaPersist.Update<ClassesBD.PDV_CUPOM_NAO_FISCAL>(DadosCupomNaoFiscal, true) == true)
                {
                    vRet = true;
                }

                // The commit happens only when the update succeeded. Otherwise the transaction
                // opened above is rolled back.
                if (vRet)
                {
                    this._CnDB.CommitTransacion(true);
                }
                else
                {
                    this._CnDB.RollbackTransacion(true);
                }

                return vRet;

            }
            catch (Exception Ex)
            {
                if (_CnDB.StateTrnOpen)
                    this._CnDB.RollbackTransacion(true);

                Basicos.clsFuncoes.Informacao(Ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Marks the current receipt as ready to consolidate in its own transaction. It accepts
        /// only a receipt that ValidaCNFAlteracaoFlagConsolidado finds with normal status.
        /// </summary>
        public bool AtualizaConsolidadoNaoFiscal()
        {
            bool vRet = false;

            try
            {
                //Inicia uma transação
                if (this._CnDB.BeginTransacion(true) == false)
                {
                    return false;
                }

                //Busca em memoria os dados do CF;
                if (ValidaCNFAlteracaoFlagConsolidado(ref DadosCupomNaoFiscal) == false)
                {
                    this._CnDB.RollbackTransacion(true);
                    Basicos.clsFuncoes.Informacao("Cupom fiscal atual não encontrado.");
                    return false;
                }
                // The start marker is logged only after validation passes. The end marker is
                // logged after either commit or rollback, but not when an exception is caught.
                Basicos.clsFuncoes.LogSistema("======================================== Atualização da FLAG_CONSOLIDADO PDV_CUPOM_NAO_FISCAL ========================================\r\n");

                daPersistClass vdaPersist = new daPersistClass(this._CnDB);

                DadosCupomNaoFiscal.flag_consolidado = Objetos.enumFlagConsolidado.ProntoPraConsolidar.GetHashCode();

                if (vdaPersist.Update<ClassesBD.PDV_CUPOM_NAO_FISCAL>(DadosCupomNaoFiscal, true) == true)
                {
                    vRet = true;
                }

                if (vRet)
                {
                    this._CnDB.CommitTransacion(true);
                }
                else
                {
                    this._CnDB.RollbackTransacion(true);
                }
                Basicos.clsFuncoes.LogSistema("======================================== Atualização da FLAG_CONSOLIDADO PDV_CUPOM_NAO_FISCAL FIM ========================================\r\n");
                return vRet;

            }
            catch (Exception Ex)
            {
                if (_CnDB.StateTrnOpen)
                    this._CnDB.RollbackTransacion(true);

                Basicos.clsFuncoes.Informacao(Ex.Message);
                return false;
            }
        }

        
        /// <summary>
        /// Sets the current receipt's time after an offline invoice payment. It counts this
        /// client's non-fiscal receipts whose hr_cupom is later than RC_DEB_CLI.dt_hr_carga, then
        /// adds 20 minutes for each one beyond the first.
        /// </summary>
        public void AtualizaHoraCnfBaixaFaturaOffline(Int64 cd_cli)
        {
            Int64 CountCNF = 0;
            DataSet ds = new DataSet();
            System.Text.StringBuilder strB = new System.Text.StringBuilder();

            strB.Clear();
            // Because of the inner join, a receipt is counted once for each RC_DEB_CLI row of the
            // client that matches it.
            strB.Append("select count(*) as qtd from pdv_cupom_nao_fiscal ");
            strB.Append("inner join RC_DEB_CLI on pdv_cupom_nao_fiscal.cd_cli = RC_DEB_CLI.cd_cli ");
            strB.Append("where pdv_cupom_nao_fiscal.hr_cupom > RC_DEB_CLI.dt_hr_carga ");
            strB.Append("and RC_DEB_CLI.cd_cli = " + cd_cli.ToString());
            // If the query fails or qtd is not numeric, the count stays 0 and the current time is
            // used.
            if (Objetos.clsObjetos.CN.getReg(ref ds, strB, 1))
            {
                if (Basicos.ExtensionMethods.IsNumeric(ds.Tables[0].Rows[0]["qtd"]))
                {
                    CountCNF = Basicos.ExtensionMethods.ToLong(ds.Tables[0].Rows[0]["qtd"]);
                }
            }

            strB.Clear();
            DateTime dateHrCupom;
            if (CountCNF > 0)
            {
                // For example, a count of 3 gives now plus 40 minutes, and a count of 1 gives now.
                dateHrCupom = Basicos.clsFuncoes.GetHora().ToDate().AddMinutes(20 * (CountCNF - 1));
            }
            else
            {
                dateHrCupom = Basicos.clsFuncoes.GetHora().ToDate();
            }
            // The rows are chosen by company, control code, movement date and register. Branch is
            // not part of the filter. Both queries run on Objetos.clsObjetos.CN rather than _CnDB.
            strB.Append("UPDATE pdv_cupom_nao_fiscal SET hr_cupom = "+ dateHrCupom.PreparaDataHora());
            strB.Append(" WHERE CD_EMP = " + Objetos.clsObjetos.intCdEmp.ToString());
            strB.Append(" AND CD_CTR = " + lngCdCtr.ToString());
            strB.Append(" AND DT_CUPOM = " + MovimentoCaixa.sDtMovimento.PreparaData());
            strB.Append(" AND CD_CX = " + Objetos.clsObjetos.intNrCaixa.ToString());

            Objetos.clsObjetos.CN.ExecutaSQL(strB);
        }

        /// <summary>
        /// Loads the current receipt into objDadosCNF and returns true only when it exists with
        /// normal status. Whatever object the caller passed is replaced by a new one built from the
        /// key fields. Exceptions are rethrown as Basicos.Excecao with the message only.
        /// </summary>
        public bool ValidaCNFAlteracaoFlagConsolidado(ref ClassesBD.PDV_CUPOM_NAO_FISCAL objDadosCNF)
        {
            daPersistClass vdaPersist = new daPersistClass(this._CnDB);
            try
            {
                //Se ainda não tem código de controle busca o código do cupom não fiscal aberto
                if (lngCdCtr == 0)//Verifica se existe cupom não fiscal aberto
                {
                    // With no control code yet, CupomNaoFiscalAberto is asked for the open
                    // receipt. If it reports none, the method returns false.
                    if (CupomNaoFiscalAberto(false) == false)
                        return false;
                }


                objDadosCNF = new ClassesBD.PDV_CUPOM_NAO_FISCAL();
                objDadosCNF.cd_emp = Objetos.clsObjetos.intCdEmp;
                objDadosCNF.cd_filial = Objetos.clsObjetos.intCdFilial;
                objDadosCNF.cd_cx = Objetos.clsObjetos.intNrCaixa;
                objDadosCNF.cd_ctr = lngCdCtr;

                //Busca na memória os dados do cupom não fiscal;
                if (vdaPersist.Get<ClassesBD.PDV_CUPOM_NAO_FISCAL>(ref objDadosCNF))
                {
                    if (objDadosCNF.st_cupom == Objetos.enumStCupomNaoFiscal.stNormal)
                        return true;

                    // The receipt exists but is not normal, so the control code is cleared. The
                    // next call then goes back through CupomNaoFiscalAberto. A receipt that is not
                    // found leaves lngCdCtr unchanged.
                    lngCdCtr = 0;
                    return false;
                }
                else
                    return false;
            }
            catch (Exception Ex)
            {
                throw new Basicos.Excecao(Ex.Message);
            }
            finally
            {
                // The persistence object is disposed on every path, including the early returns
                // and the rethrow.
                vdaPersist.Dispose();
            }
        }

        /// <summary>
        /// Marks each item of a server payment result as paid. Invoice items update
        /// PDV_CUPOM_NAO_FISCAL_REC_FATURA by debit code, and the rest update
        /// PDV_CUPOM_NAO_FISCAL_REC_PARC_CRED by installment number. No transaction is opened here,
        /// and updates already made stay when a later item fails. An empty item list returns true.
        /// </summary>
        public bool AlteraCupomNaoFiscalFaturaBaixa(OrcSRV.faturaPaga objFaturasPagas)
        {
            try
            {

                daPersistClass vdaPersist = new daPersistClass(this._CnDB);

                foreach (OrcSRV.faturaPagaItem item in objFaturasPagas.faturaPagaItems)
                {
                    if (item.fatura)
                    {
                        // The key fields are set on the shared buffer before Get fills in the
                        // rest. After the loop, the buffer holds the last invoice processed.
                        DadosCupomNaoFiscalFatura.cd_emp = Objetos.clsObjetos.intCdEmp;
                        DadosCupomNaoFiscalFatura.cd_filial = Objetos.clsObjetos.intCdFilial;
                        DadosCupomNaoFiscalFatura.cd_ctr = lngCdCtr;
                        DadosCupomNaoFiscalFatura.cd_cx = Objetos.clsObjetos.intNrCaixa;
                        DadosCupomNaoFiscalFatura.cd_rc_deb = item.codDebito;

                        if (!vdaPersist.Get<ClassesBD.PDV_CUPOM_NAO_FISCAL_REC_FATURA>(ref DadosCupomNaoFiscalFatura))
                        {
                            Basicos.clsFuncoes.Informacao("Dados da fatura não encontrado para atualização de código de baixa.");
                            return false;
                        }

                        // Each row gets the payment control code from the server, the baixado
                        // status and the rounded paid value.
                        DadosCupomNaoFiscalFatura.cd_ctr_pgto = objFaturasPagas.cdCtrPgto;
                        DadosCupomNaoFiscalFatura.st_paga = (int)Objetos.enumSituacaoPagamento.baixado;

                        //Obtendo o Valor Pagamento arredondado com 2 casas decimais                          
                        double valorPagamento = item.vlrPago;
                        // The value is rounded to two places, away from zero, only when its
                        // invariant G15 text shows more than two decimals. For example, 12.3456
                        // becomes 12.35, while 12.5 and 12 are kept. A value printed in exponent
                        // form, such as 1E-05, has no '.' and is kept as it is.
                        string[] valorDecimal = valorPagamento.ToString("G15", System.Globalization.CultureInfo.InvariantCulture).Split('.');
                        if (valorDecimal.Length == 2 && valorDecimal[1].Length > 2)
                        {
                            DadosCupomNaoFiscalFatura.vlr_pago = Math.Round(valorPagamento, 2, MidpointRounding.AwayFromZero);
                        }
                        else
                        {
                            DadosCupomNaoFiscalFatura.vlr_pago = valorPagamento;
                        }
                        
                        if (!vdaPersist.Update<ClassesBD.PDV_CUPOM_NAO_FISCAL_REC_FATURA>(DadosCupomNaoFiscalFatura, true))
                        {
                            Basicos.clsFuncoes.Informacao("Falha ao atualizar dados do recebimento da fatura.");
                            return false;
                        }
                    }
                    else
                    {
                        DadosCupomNaoFiscalParcela.cd_emp = Objetos.clsObjetos.intCdEmp;
                        DadosCupomNaoFiscalParcela.cd_filial = Objetos.clsObjetos.intCdFilial;
                        DadosCupomNaoFiscalParcela.cd_cx = Objetos.clsObjetos.intNrCaixa;
                        DadosCupomNaoFiscalParcela.cd_ctr = lngCdCtr;
                        // The installment key is item.nrFatura passed through Formatar with a
                        // ten-digit zero mask, then converted to int.
                        DadosCupomNaoFiscalParcela.cd_ctr_parc = item.nrFatura.Formatar("0000000000").ToInt32();

                        if (!vdaPersist.Get<ClassesBD.PDV_CUPOM_NAO_FISCAL_REC_PARC_CRED>(ref DadosCupomNaoFiscalParcela))
                        {
                            Basicos.clsFuncoes.Informacao("Dados da fatura não encontrado para atualização de código de baixa.");
                            return false;
                        }
                        DadosCupomNaoFiscalParcela.cd_ctr_pgto = objFaturasPagas.cdCtrPgto;
                        DadosCupomNaoFiscalParcela.st_paga = (int)Objetos.enumSituacaoPagamento.baixado; 

                        //Obtendo o Valor Pagamento arredondado com 2 casas decimais                          
                        double valorPagamento = item.vlrPago;
                        string[] valorDecimal = valorPagamento.ToString("G15", System.Globalization.CultureInfo.InvariantCulture).Split('.');
                        // This applies the same two-decimal rule as the invoice branch above.
                        if (valorDecimal.Length == 2 && valorDecimal[1].Length > 2)
                        {
                            DadosCupomNaoFiscalParcela.vlr_pago = Math.Round(valorPagamento, 2, MidpointRounding.AwayFromZero);
                        }
                        else
                        {
                            DadosCupomNaoFiscalParcela.vlr_pago = valorPagamento;
                        }

                        if (!vdaPersist.Update<ClassesBD.PDV_CUPOM_NAO_FISCAL_REC_PARC_CRED>(DadosCupomNaoFiscalParcela, true))
                        {
                            Basicos.clsFuncoes.Informacao("Falha ao atualizar dados do recebimento da parcela.");
                            return false;
                        }
                    }
                }

                return true;
            }
            catch (Exception Ex)
            {
                Basicos.clsFuncoes.Informacao(Ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Offline counterpart of AlteraCupomNaoFiscalFaturaBaixa. It takes the paid items from
        /// V_RECEBIMENTO_CREDIARIO for this receipt, movement date and register with ST_CUPOM 0.
        /// Rows with tp_reg 0 are invoices, and all other rows are installments. Like the online
        /// version, it opens no transaction and stops at the first failure.
        /// </summary>
        public bool AlteraCupomNaoFiscalFaturaBaixaOffline()
        {
            try
            {
                daPersistClass vdaPersist = new daPersistClass(this._CnDB);
                System.Text.StringBuilder strB = new System.Text.StringBuilder();
                DataSet ds = new DataSet();

                strB.Clear();
                strB.Append(" SELECT V_RECEBIMENTO_CREDIARIO.*");
                strB.Append(" FROM V_RECEBIMENTO_CREDIARIO");
                strB.Append(" WHERE CD_EMP = " + Objetos.clsObjetos.intCdEmp.ToString());
                strB.Append(" AND CD_CTR = " + lngCdCtr.ToString());
                strB.Append(" AND DT_CUPOM = " + MovimentoCaixa.sDtMovimento.PreparaData());
                strB.Append(" AND CD_CX = " + Objetos.clsObjetos.intNrCaixa.ToString());
                strB.Append(" AND ST_CUPOM = 0 ");


                if (!Objetos.clsObjetos.CN.getReg(ref ds, strB, 1))
                {
                    // The message says the receipt will be cancelled, but this method only returns
                    // false.
                    Basicos.clsFuncoes.Critica("Debitos nao localizados para emitir comprovante de recebimento.\n Por favor validar  Visão V_RECEBIMENTO_CREDIARIO pode esta desatualizada.\nCupom não fiscal será cancelado.");
                    return false;
                }

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    if (dr["tp_reg"].ToInt32() == 0)
                    {
                        DadosCupomNaoFiscalFatura.cd_emp = Objetos.clsObjetos.intCdEmp;
                        DadosCupomNaoFiscalFatura.cd_filial = Objetos.clsObjetos.intCdFilial;
                        DadosCupomNaoFiscalFatura.cd_cx = Objetos.clsObjetos.intNrCaixa;
                        // The control code is read from the row, which the query already limits to
                        // lngCdCtr.
                        DadosCupomNaoFiscalFatura.cd_ctr = dr["cd_ctr"].ToLong();
                        DadosCupomNaoFiscalFatura.cd_rc_deb = dr["cd_rc_deb"].ToInt32();

                        if (!vdaPersist.Get<ClassesBD.PDV_CUPOM_NAO_FISCAL_REC_FATURA>(ref DadosCupomNaoFiscalFatura))
                        {
                            Basicos.clsFuncoes.Informacao("Dados da fatura não encontrado para atualização de código de baixa.");
                            return false;
                        }
                        // Offline rows get tp_pgto_offline 2, no payment control code, st_paga 1,
                        // and the credited value from the view with no rounding.
                        DadosCupomNaoFiscalFatura.tp_pgto_offline = 2;
                        DadosCupomNaoFiscalFatura.cd_ctr_pgto = 0;
                        DadosCupomNaoFiscalFatura.st_paga = 1;
                        DadosCupomNaoFiscalFatura.vlr_pago = dr["fatura_vlr_cred"].ToDouble();
                        

                        if (!vdaPersist.Update<ClassesBD.PDV_CUPOM_NAO_FISCAL_REC_FATURA>(DadosCupomNaoFiscalFatura, true))
                        {
                            Basicos.clsFuncoes.Informacao("Falha ao atualizar dados do recebimento da fatura.");
                            return false;
                        }
                    }
                    else
                    {
                        DadosCupomNaoFiscalParcela.cd_emp = Objetos.clsObjetos.intCdEmp;
                        DadosCupomNaoFiscalParcela.cd_filial = Objetos.clsObjetos.intCdFilial;
                        DadosCupomNaoFiscalParcela.cd_cx = Objetos.clsObjetos.intNrCaixa;
                        DadosCupomNaoFiscalParcela.cd_ctr = dr["cd_ctr"].ToLong();
                        // The installment key comes from the view's parcela_id, not from a
                        // formatted invoice number.
                        DadosCupomNaoFiscalParcela.cd_ctr_parc = dr["parcela_id"].ToInt32();

                        if (!vdaPersist.Get<ClassesBD.PDV_CUPOM_NAO_FISCAL_REC_PARC_CRED>(ref DadosCupomNaoFiscalParcela))
                        {
                            Basicos.clsFuncoes.Informacao("Dados da Parcela não encontrado para atualização de código de baixa.");
                            return false;
                        }

                        DadosCupomNaoFiscalParcela.tp_pgto_offline = 2;
                        DadosCupomNaoFiscalParcela.cd_ctr_pgto = 0;
                        DadosCupomNaoFiscalParcela.st_paga = 1;
                        DadosCupomNaoFiscalParcela.vlr_pago = dr["parcela_vlr_Cred"].ToDouble();

                        if (!vdaPersist.Update<ClassesBD.PDV_CUPOM_NAO_FISCAL_REC_PARC_CRED>(DadosCupomNaoFiscalParcela, true))
                        {
                            Basicos.clsFuncoes.Informacao("Falha ao atualizar dados do recebimento da parcela.");
                            return false;
                        }
                    }
                }

                return true;
            }
            catch (Exception Ex)
            {
                Basicos.clsFuncoes.Informacao(Ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Inserts the record held in DadosCupomNaoFiscalFatura, passed by reference so Add can
        /// write values back into it. It commits or rolls back only when bControleTRN is true.
        /// </summary>
        public bool AdicionaCupomNaoFiscalFatura(bool bControleTRN = false)
        {
            var vRet = false;

            try
            {
                daPersistClass vdaPersist = new daPersistClass(this._CnDB);
                //Inicia uma transação
                if (bControleTRN == true)
                {
                    if (this._CnDB.BeginTransacion(true) == false)
                    {
                        return false;
                    }
                }

                if (vdaPersist.Add<ClassesBD.PDV_CUPOM_NAO_FISCAL_REC_FATURA>(ref DadosCupomNaoFiscalFatura, false, false, true) == true)
                {
                    vdaPersist.Dispose();
                    vRet = true;
                }

                if (bControleTRN == true)
                {
                    if (vRet)
                    {
                        this._CnDB.CommitTransacion(true);
                    }
                    else
                    {
                        this._CnDB.RollbackTransacion(true);
                    }
                }

                return vRet;
            }
            catch (Exception Ex) 
            {
                // Only a transaction opened by this call is rolled back. A caller's transaction is
                // left for the caller to handle.
                if (bControleTRN == true)
                {
                    this._CnDB.RollbackTransacion(true);
                }

                Basicos.clsFuncoes.Informacao(Ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Same pattern as AdicionaCupomNaoFiscalFatura, applied to the installment record in
        /// DadosCupomNaoFiscalParcela.
        /// </summary>
        public bool AdicionaCupomNaoFiscalParcela(bool bControleTRN = false)
        {
            var vRet = false;

            try
            {
                daPersistClass vdaPersist = new daPersistClass(this._CnDB);
                //Inicia uma transação
                if (bControleTRN == true)
                {
                    if (this._CnDB.BeginTransacion(true) == false)
                    {
                        return false;
                    }
                }

                if (vdaPersist.Add<ClassesBD.PDV_CUPOM_NAO_FISCAL_REC_PARC_CRED>(ref DadosCupomNaoFiscalParcela, false, false, true) == true)
                {
                    vdaPersist.Dispose();
                    vRet = true;
                }

                if (bControleTRN == true)
                {
                    if (vRet)
                    {
                        this._CnDB.CommitTransacion(true);
                    }
                    else
                    {
                        this._CnDB.RollbackTransacion(true);
                    }
                }


                return vRet;

            }
            catch (Exception Ex)
            {
                // Only a transaction opened by this call is rolled back on error.
                if (bControleTRN == true)
                {
                    this._CnDB.RollbackTransacion(true);
                }

                Basicos.clsFuncoes.Informacao(Ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Offers to redo POS card payments already made on the current receipt. It returns their
        /// sum through dblVlrCartaoAnt and, if the operator agrees, deletes them and saves the
        /// receipt with its card total recomputed. It returns true without changing anything when
        /// no POS data is found or trn_pos reads 0. It returns false when the operator declines or
        /// the redo fails.
        /// </summary>
        public bool ExcluiPagamentosPosAnterior(ref Double dblVlrCartaoAnt)
        {
            String Campos = string.Empty;
            DataSet ds = new DataSet();
            var vRet = false;
            String Condicao = string.Empty;

            try
            {
                Campos += "cd_ctr,trn_pos,sum(vl_cartao) vl_cartao";
                Condicao = "cd_emp="+ Objetos.clsObjetos.intCdEmp.ToString()+ " and cd_filial="+ Objetos.clsObjetos.intCdFilial.ToString()+ " and cd_cx = "+ Objetos.clsObjetos.intNrCaixa.ToString() + " and cd_ctr =" + lngCdCtr.ToString()+" and trn_pos="+Convert.ToInt32(Objetos.enumCartaoTipo.POS).ToString();
                // GROUP BY is appended to the condition text, so it follows the WHERE clause that
                // getReg builds. The result is one summed row for the receipt.
                Condicao+=" group by cd_ctr,trn_pos";

                if (this._CnDB.getReg(ref ds, typeof(ClassesBD.PDV_CUPOM_NAO_FISCAL_TEF).Name, Campos, Condicao, "", 0) == false)
                {
                    Basicos.clsFuncoes.Critica("Dados do recebimento nao fiscal nao licalizado no banco de dados.");
                    return true;
                }

                if (ds.Tables[0].Rows[0]["trn_pos"].ToLong() == 0)
                {
                    Basicos.clsFuncoes.Critica("So e permitido exclusão de dados não fiscais.");
                    return true;
                }

                if (Basicos.ExtensionMethods.ToDouble(ds.Tables[0].Rows[0]["vl_cartao"]) > 0)
                {
                    // The sum is set before the question, so the caller gets it even when the
                    // operator answers No. For example, POS payments of 30 and 20 give 50.
                    dblVlrCartaoAnt = Basicos.ExtensionMethods.ToDouble(ds.Tables[0].Rows[0]["vl_cartao"]);
                }

                if (Basicos.clsFuncoes.Pergunta("Existe pagamentos de POS efetuados anteriormente, deseja refaze-los?", false) == DialogResult.No)
                {
                    return false;
                }

                vRet = false;

                // The transaction is opened only after the operator confirms, so declining leaves
                // the POS rows in place.
                if (this._CnDB.BeginTransacion(true) == false)
                {
                    return false;
                }

                Condicao = string.Empty;
                Condicao = "cd_emp=" + Objetos.clsObjetos.intCdEmp.ToString() + " and cd_filial=" + Objetos.clsObjetos.intCdFilial.ToString() + " and cd_cx = " + Objetos.clsObjetos.intNrCaixa.ToString() + " and cd_ctr =" + lngCdCtr.ToString() + " and trn_pos=" + Convert.ToInt32(Objetos.enumCartaoTipo.POS).ToString();
                // Every POS row of the receipt is deleted. If the delete fails, vRet stays false
                // and the transaction is rolled back.
                if (this._CnDB.Delete(typeof(ClassesBD.PDV_CUPOM_NAO_FISCAL_TEF).Name, Condicao) == true)
                {

                    ClassesBD.PDV_CUPOM_NAO_FISCAL vCupomNaoFiscalTmp = new ClassesBD.PDV_CUPOM_NAO_FISCAL();
                    if (getCupomNaoFiscalAtual(ref vCupomNaoFiscalTmp, false, false, false)==false)
                    {
                        this._CnDB.RollbackTransacion(true);
                        return false;
                    }

                    // The card total is recomputed after the delete and stored on a freshly loaded
                    // copy of the receipt, which is marked ready to consolidate.
                    vCupomNaoFiscalTmp.vlr_cartao = getTotalRecebimentoCartoes();
                    vCupomNaoFiscalTmp.cd_emp = Objetos.clsObjetos.intCdEmp;
                    vCupomNaoFiscalTmp.cd_filial = Objetos.clsObjetos.intCdFilial;
                    vCupomNaoFiscalTmp.cd_ctr = lngCdCtr;
                    vCupomNaoFiscalTmp.vlr_cartao = getTotalRecebimentoCartoes();
                    vCupomNaoFiscalTmp.flag_consolidado = Objetos.enumFlagConsolidado.ProntoPraConsolidar.GetHashCode();

                    // AlteraCNF receives no record argument, so the rebuilt copy is put into
                    // DadosCupomNaoFiscal before it runs.
                    DadosCupomNaoFiscal = vCupomNaoFiscalTmp;

                    if (AlteraCNF(false,false)==true)
                    {
                        vRet = true;
                    }
                }

                if(vRet==true)
                {
                    this._CnDB.CommitTransacion(true);
                }
                else
                {
                    this._CnDB.RollbackTransacion(true);
                }

                return vRet;
            }
            catch( Exception Ex)
            {
                // Any open transaction is rolled back, and the error is shown through Critica
                // together with the exception.
                if (_CnDB.StateTrnOpen)
                    this._CnDB.RollbackTransacion(true);

                Basicos.clsFuncoes.Critica(Ex.Message, Ex);
                return false;
            }
            
        }

        #endregion

    }
}
