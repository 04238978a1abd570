/*
 * Settles card (TEF) payments that the point of sale recorded as pending. Pending rows are read
 * from the v_pdv_tef_pendentes view, each one is confirmed or cancelled at the TEF or recharge
 * gateway, and the new status is written to the sale's or the non-fiscal receipt's TEF record.
 * FinalizaTransacoesTEFPendentes drives this loop and can wrap it in one database transaction;
 * AlteraStatusVendaTEF and AlteraStatusCNFTEF do the per-row writes.
 * VerificaTransacoesTEFPendentes loads the pending sale or receipt code into the static
 * Venda.lngCdVd or CupomNaoFiscal.lngCdCtr, which the finalize filter reads when it is limited to
 * the current coupon. ImprimeComprovantesTEF prints the stored slip and then confirms everything
 * or cancels everything, and the two FuncoesGerenciais methods open a TEF client's administrative
 * functions only while no sale is open.
 */
using System.Linq;
using System.Text;

using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Conexao;
using PDVNFCe.TEF;
using PDVNFCe.Objetos;

using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace PDVNFCe.PersistenciaDB
{
    /// <summary>
    /// Keeps one connection given at construction; the status lookups and updates go through it, so
    /// they fall inside the transaction that FinalizaTransacoesTEFPendentes may open on it.
    /// </summary>
    public class Cartoes
    {        
     

        //-----------------------------------------------------------
        // Atributos de da Classe
        //-----------------------------------------------------------
        private readonly clsDBConexao _CnDB;
        /// <summary>
        /// Message label for TEF and recharge clients; the FuncoesGerenciais methods overwrite it
        /// with their argument, and the recharge web-service path creates an empty one if it is
        /// still null.
        /// </summary>
        private Label _lblMsg;
        /// <summary>
        /// Control code of the non-fiscal receipt being settled; FinalizaTransacoesTEFPendentes
        /// sets it before its loop and AlteraStatusCNFTEF reads it as part of the record key, so
        /// that write depends on this order.
        /// </summary>
        private long _lngCdCtrCNF;

        //-----------------------------------------------------------
        // Getters e Setters
        //-----------------------------------------------------------
        public Label lblMsg
        {
            get
            {
                return _lblMsg;
            }
            set
            {
                _lblMsg = value;
            }
        }

        /// <summary>
        /// Only stores the connection; no transaction or query is started here.
        /// </summary>
        public Cartoes(clsDBConexao ConexaoDB)
        {
            _CnDB = ConexaoDB;
        }

        /// <summary>
        /// Returns true at once when no pending row matches, false when any row fails (after
        /// showing the message), and true after all rows were settled. bControlaTRN puts all status
        /// writes in one transaction; eTpTrnFinalizacaoTEF narrows the transaction kind;
        /// bVerificaSomenteCF_ou_CNFAtual limits rows to the current sale or receipt; a positive
        /// CdCtrCNF overrides CupomNaoFiscal.lngCdCtr.
        /// </summary>
        public bool FinalizaTransacoesTEFPendentes(enumCartaoStTEFFinaliza eStTransacaoConfirma, bool bControlaTRN = false,
            enumTpTrnFinalizacaoTEF eTpTrnFinalizacaoTEF = enumTpTrnFinalizacaoTEF.Todas, enumTpCupom eTpCupom = enumTpCupom.CupomFiscal, string sObservacao = "TRANSACAO CONFIRMADA",
            bool bVerificaSomenteCF_ou_CNFAtual = true, long CdCtrCNF = 0)
        {
            string sCampos = string.Empty;
            DataSet ds = new DataSet();
            // Set only after pending rows were found, so the finally block commits or rolls back
            // only when a transaction may have been opened.
            bool bTrnPendComSucessoCF = false;
            // Becomes true only after every row was processed; the finally block commits on true
            // and rolls back on false, and it is the value returned on the normal path.
            bool bControleTrn = false;

            try
            {
                int iTpTEF = clsParametros.TP_TEF;

                // When cancelling, stored PBM/TEF receipts for the sale and the pending receipt file
                // are removed first, so none of them is printed later for a cancelled payment.
                if (eStTransacaoConfirma == enumCartaoStTEFFinaliza.eStTransacaoTEFCancela)
                {
                    Venda vndComprovantes = new Venda(clsObjetos.CN);
                    vndComprovantes.ExcluiComprovantesArmazenadosTefPbm(true);
                    clsComprovantes.ApagaComprovante("-tef.txt");
                }

                // These are the columns the loop reads: the keys for the status update and the
                // date, time, NSU, modality, brand and value handed to the gateway so it can find
                // the original transaction.
                sCampos += "cod_modalidade, cd_trn_tef,nsu_tef,nr_controle_transacao,dt_transacao,hr_transacao,trn_pos,tipo_transacao,ds_bandeira,nr_comprovante,vl_cartao";

                string wherependente;
                wherependente = string.Empty;
                // With the current-only filter, a fiscal coupon matches cd_vd against
                // Venda.lngCdVd; a non-fiscal receipt matches the same column against CdCtrCNF
                // when positive, else CupomNaoFiscal.lngCdCtr. Example: CdCtrCNF 0 and lngCdCtr 15
                // give "cd_vd =15".
                if (bVerificaSomenteCF_ou_CNFAtual)
                {
                    if (eTpCupom == enumTpCupom.CupomFiscal)
                    {
                        wherependente = "cd_emp=" + clsObjetos.intCdEmp.ToString()
                            + " and cd_filial=" + clsObjetos.intCdFilial.ToString()
                            + " and cd_cx=" + clsObjetos.intNrCaixa.ToString()
                            + " and cd_vd =" + Venda.lngCdVd.ToString()
                            + " and st_transacao = " + enumCartaoStatusTransacaoTEF.Pendente.GetHashCode().ToString();
                    }
                    else
                    {
                        if (CdCtrCNF > 0)
                        {
                            wherependente = "cd_emp=" + clsObjetos.intCdEmp.ToString()
                                + " and cd_filial=" + clsObjetos.intCdFilial.ToString()
                                + " and cd_cx=" + clsObjetos.intNrCaixa.ToString()
                                + " and cd_vd =" + CdCtrCNF.ToString()
                                + " and st_transacao = " + enumCartaoStatusTransacaoTEF.Pendente.GetHashCode().ToString();
                        }
                        else
                        {
                            wherependente = "cd_emp=" + clsObjetos.intCdEmp.ToString()
                                + " and cd_filial=" + clsObjetos.intCdFilial.ToString()
                                + " and cd_cx=" + clsObjetos.intNrCaixa.ToString()
                                + " and cd_vd =" + CupomNaoFiscal.lngCdCtr.ToString()
                                + " and st_transacao = " + enumCartaoStatusTransacaoTEF.Pendente.GetHashCode().ToString();
                        }
                    }
                }
                else
                {
                    // Without the current-only filter every pending row of this company, branch
                    // and cash register is taken, whatever sale it belongs to.
                    wherependente = "cd_emp=" + clsObjetos.intCdEmp.ToString()
                        + " and cd_filial=" + clsObjetos.intCdFilial.ToString()
                        + " and cd_cx=" + clsObjetos.intNrCaixa.ToString()
                        + " and st_transacao = " + enumCartaoStatusTransacaoTEF.Pendente.GetHashCode().ToString();
                }

                // Todas adds nothing; each other option restricts to one transaction kind and to
                // the given coupon type, and recharge also requires the recharge kind of
                // non-fiscal receipt.
                switch (eTpTrnFinalizacaoTEF)
                {
                    case enumTpTrnFinalizacaoTEF.Todas:
                        break;
                    case enumTpTrnFinalizacaoTEF.SomentePagamentos:
                        wherependente += " and tipo_transacao=" + enumCartaoTpTransacaoTEF.TransacaoPgtoTEF.GetHashCode().ToString();
                        wherependente += " and tp_cupom=" + eTpCupom.GetHashCode().ToString();
                        break;
                    case enumTpTrnFinalizacaoTEF.SomentePBM:
                        wherependente += " and tipo_transacao=" + enumCartaoTpTransacaoTEF.TransacaoPBM.GetHashCode().ToString();
                        wherependente += " and tp_cupom=" + eTpCupom.GetHashCode().ToString();
                        break;
                    case enumTpTrnFinalizacaoTEF.SomenteRecarga:
                        wherependente += " and tipo_transacao=" + enumCartaoTpTransacaoTEF.TransacaoRecargaCel.GetHashCode().ToString();
                        wherependente += " and tp_cupom=" + eTpCupom.GetHashCode().ToString();
                        wherependente += " and tp_cupom_nao_fiscal=" + enumTpCupomNaoFiscal.TpRecbtoRecarga.GetHashCode().ToString();
                        break;
                }

                // A false result from getReg is taken as nothing to settle: the method returns
                // true before any transaction is opened, and the finally block skips commit and
                // rollback because bTrnPendComSucessoCF is still false.
                if (!_CnDB.getReg(ref ds, "v_pdv_tef_pendentes", sCampos, wherependente,
                                   "cd_trn_tef", 0))
                {
                    return true;
                }

                bTrnPendComSucessoCF = true;
                // Fixes the non-fiscal receipt key used by AlteraStatusCNFTEF for the whole loop:
                // an explicit CdCtrCNF wins, otherwise the static current control code.
                _lngCdCtrCNF = CdCtrCNF > 0 ? CdCtrCNF : CupomNaoFiscal.lngCdCtr;

                if (bControlaTRN)
                {
                    // Opened only after rows are known to exist, which is the condition the
                    // finally block checks before committing or rolling back.
                    _CnDB.BeginTransacion(true);
                }

                // irow is the last index, so bEUltimaTransacao is true only for it; with three
                // rows only i == 2 passes true to the gateway.
                int irow = ds.Tables[0].Rows.Count - 1;
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++) 
                {
                    bool bEUltimaTransacao = (i == irow);

                    // The database status is written before the gateway is called; if the gateway
                    // then fails, the thrown exception sends control to the catch, which rolls
                    // that write back when bControlaTRN is set.
                    if (eTpCupom == enumTpCupom.CupomFiscal)
                    {
                        // A false result returns at once; the finally block then sees bControleTrn
                        // false and, under transaction control, rolls back and warns.
                        if (!AlteraStatusVendaTEF(ds.Tables[0].Rows[i]["cd_trn_tef"].ToLong(), ds.Tables[0].Rows[i]["trn_pos"].ToInt32(), eStTransacaoConfirma, sObservacao)) { return false; };
                    }
                    else
                    {
                        // Any coupon type other than fiscal is forced to CupomNaoFiscal here, and
                        // that value is what the gateway operation receives in eTpCupom below.
                        eTpCupom = enumTpCupom.CupomNaoFiscal;
                        if (!AlteraStatusCNFTEF(ds.Tables[0].Rows[i]["cd_trn_tef"].ToLong(), eStTransacaoConfirma, sObservacao)) { return false; };
                    }

                    // Para a transação Sitef ou PIX tem que seguir com a operação
                    enumCartaoTipo tTEF = (enumCartaoTipo)ds.Tables[0].Rows[i]["trn_pos"].ToInt32();

                    // True only for QRLINX rows when a TEF client exists and either it is the Dtef
                    // manager or the Sitef-with-Dtef-PIX parameter is on.
                    bool isPixReadLogic = clsObjetos.iTEF != null
                    && (
                        (tTEF == enumCartaoTipo.QRLINX && clsObjetos.iTEF.TipoTEF == enumGerenciadorTEF.Dtef) ||
                        (tTEF == enumCartaoTipo.QRLINX && clsParametros.UTILIZA_SITEF_COM_DTEF_PIX)
                    );

                    // Only TEF, PIXSCOPE or qualifying QRLINX rows are sent to a gateway; rows
                    // with any other trn_pos get just the database status change made above.
                    if ((tTEF == enumCartaoTipo.TEF || tTEF == enumCartaoTipo.PIXSCOPE) | isPixReadLogic)
                    {
                        // A fresh operation object carries the stored data of this row, so the
                        // gateway identifies the original transaction by control number, date,
                        // time, NSU, modality and value.
                        clsOperTEF frmOperTEF = new clsOperTEF(null, enumCartaoTpEscolha.TpCartaoAEscolher);

                        if (eStTransacaoConfirma == enumCartaoStTEFFinaliza.eStTransacaoTEFCancela)
                        {
                            clsFuncoes.LogSistema("Cancelando transacao TEF ", false);
                        }
                        else
                        {
                            clsFuncoes.LogSistema("Confirmando transacao TEF ", false);
                        }

                        frmOperTEF.sNrCupom = ds.Tables[0].Rows[i]["nr_controle_transacao"].ToString();
                        frmOperTEF.sDataVenda = ds.Tables[0].Rows[i]["dt_transacao"].ToString();
                        frmOperTEF.sHoraVenda = ds.Tables[0].Rows[i]["hr_transacao"].ToString();
                        frmOperTEF.RespPgto.sNsuTEF = ds.Tables[0].Rows[i]["nsu_tef"].ToString();
                        frmOperTEF.RespPgto.sCodModalidade = ds.Tables[0].Rows[i]["cod_modalidade"].ToString();                        
                        frmOperTEF.dblValorPgto = ds.Tables[0].Rows[i]["vl_cartao"].ToDouble();
                        frmOperTEF.eTpCupom = eTpCupom;

                        clsFuncoes.LogSistema("Controle :" + frmOperTEF.sNrCupom, false);
                        clsFuncoes.LogSistema("Data: " + frmOperTEF.sDataVenda, false);
                        clsFuncoes.LogSistema("Hora: " + frmOperTEF.sHoraVenda, false);

                        // Recharge rows go to a recharge gateway picked by parameters: the web
                        // service when RECARGA_CEL_WS, otherwise the Sitef or Scope API by
                        // GERENCIADOR_TEF. iRecarga is reset to null first so an instance from an
                        // earlier row is not reused.
                        if (ds.Tables[0].Rows[i]["tipo_transacao"].ToInt32() == enumCartaoTpTransacaoTEF.TransacaoRecargaCel.GetHashCode())
                        {
                            clsObjetos.iRecarga = null;
                            if (clsParametros.RECARGA_CEL_WS)
                            {
                                // The web-service client takes the label by ref, so an empty one
                                // is created when none was supplied.
                                if (_lblMsg == null) _lblMsg = new Label();
                                clsObjetos.iRecarga = new WS.clsRecargaWS(ref _lblMsg);
                            }
                            else
                            {
                                if (clsParametros.GERENCIADOR_TEF == enumGerenciadorTEF.Sitef.GetHashCode())
                                {
                                    clsObjetos.iRecarga = new CliSitefAPI();
                                }
                                else if (clsParametros.GERENCIADOR_TEF == enumGerenciadorTEF.Scope.GetHashCode())
                                {
                                    clsObjetos.iRecarga = new ScopeAPI();
                                }
                                else
                                {
                                    clsFuncoes.Informacao("Gateway de Recarga não disponível para este tipo de TEF.");
                                }
                            }

                            // When cancelling, a failed recharge finalization throws only outside
                            // the web-service mode; in web-service mode the failure is passed over
                            // and the loop goes on to the next row.
                            if (eStTransacaoConfirma == enumCartaoStTEFFinaliza.eStTransacaoTEFCancela)
                            {
                                if (!clsObjetos.iRecarga.FinalizaRecargaCelular(ref frmOperTEF, eStTransacaoConfirma))
                                {
                                    if (!clsParametros.RECARGA_CEL_WS)
                                    {
                                        throw new Excecao("Transacoes de recarga não confirmada\n"
                                                          +
                                                          " Favor efetuar estornos de TEF das transacoes pelo servidor TEF.");
                                    }
                                }
                            }
                            else
                            {
                                // When confirming (or any other status), a failed recharge
                                // finalization always throws, with a message that depends on
                                // whether confirmation or cancellation was asked.
                                if (!clsObjetos.iRecarga.FinalizaRecargaCelular(ref frmOperTEF, eStTransacaoConfirma))
                                {
                                    if (eStTransacaoConfirma == enumCartaoStTEFFinaliza.eStTransacaoTEFConfirma)
                                    {
                                        throw new Excecao("Transacoes de recarga pendentes de confirmação\n"
                                                          +
                                                          " Favor efetuar estornos de TEF das transacoes pelo servidor TEF.");
                                    }
                                    else
                                    {
                                        throw new Excecao("Transacoes de recarga pendentes de cancelamento \n" +
                                                          " .Favor efetuar estornos de TEF das transacoes pelo servidor TEF.");
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The second client iTEF2 handles qualifying QRLINX rows when the
                            // Sitef-with-Dtef-PIX parameter is on; all other rows use iTEF. In
                            // both cases a failure throws, ending the loop through the catch.
                            if (clsParametros.UTILIZA_SITEF_COM_DTEF_PIX & isPixReadLogic)
                            {
                                if (!clsObjetos.iTEF2.FinalizaTransacao(ref frmOperTEF, eStTransacaoConfirma, false,
                                                       ds.Tables[0].Rows[i]["ds_bandeira"].ToString(), bEUltimaTransacao))
                                {
                                    if (eStTransacaoConfirma == enumCartaoStTEFFinaliza.eStTransacaoTEFConfirma)
                                    {
                                        throw new Excecao("Transacoes TEF pendentes de confirmação\n"
                                                          +
                                                          " Favor efetuar estornos de TEF das transacoes pelo servidor TEF.");
                                    }
                                    else
                                    {
                                        throw new Excecao("Transacoes TEF pendentes de cancelamento \n" +
                                                          " .Favor efetuar estornos de TEF das transacoes pelo servidor TEF.");
                                    }
                                }
                            }
                            else
                            {
                                if (!clsObjetos.iTEF.FinalizaTransacao(ref frmOperTEF, eStTransacaoConfirma, false,
                                                    ds.Tables[0].Rows[i]["ds_bandeira"].ToString(), bEUltimaTransacao))
                                {
                                    if (eStTransacaoConfirma == enumCartaoStTEFFinaliza.eStTransacaoTEFConfirma)
                                    {
                                        throw new Excecao("Transacoes TEF pendentes de confirmação\n"
                                                          +
                                                          " Favor efetuar estornos de TEF das transacoes pelo servidor TEF.");
                                    }
                                    else
                                    {
                                        throw new Excecao("Transacoes TEF pendentes de cancelamento \n" +
                                                          " .Favor efetuar estornos de TEF das transacoes pelo servidor TEF.");
                                    }
                                }
                            }
                        }
                    }
                }

                // Reached only when every row finished without an exception or an early return.
                bControleTrn = true;
            }
            catch (Exception ex)
            {
                //Finaliza a Transacao
                if(bControlaTRN)
                {
                    // Under transaction control the status writes of this batch are rolled back;
                    // the error is shown and false returned.
                    _CnDB.RollbackTransacion(true);
                }
                clsFuncoes.Informacao(ex.Message);
                return false;
            }
            finally
            {
                //Finaliza a Transacao
                if (bTrnPendComSucessoCF && bControlaTRN)
                {
                    // Commit only after all rows were settled; otherwise the writes are rolled
                    // back and the operator is told to keep the receipt, since gateway
                    // confirmations already sent for earlier rows are not undone by the database
                    // rollback.
                    if (bControleTrn)
                    {
                        _CnDB.CommitTransacion(true);
                    }
                    else
                    {
                        _CnDB.RollbackTransacion(true);                        
                        clsFuncoes.Advertencia("Transacoes TEF não confirmadas." +
                           "Favor reter o cupom e estornos de TEF das transações que por ventura foram confirmadas.");                        
                    }
                }

                sCampos = null;
                // Disposed on every exit path, including the early returns.
                ds.Dispose();
            }

            return bControleTrn;
        }

        /// <summary>
        /// Prints the stored "-tef.txt" slip and then confirms all pending rows for the non-fiscal
        /// receipt inside one transaction. If printing fails or anything throws, every pending row
        /// is cancelled instead, the slip deleted, CupomNaoFiscal.lngCdCtr zeroed and false
        /// returned. If printing succeeds but confirmation returns false, no cancellation runs, the
        /// slip stays and false is returned.
        /// </summary>
        public bool ImprimeComprovantesTEF(long CdCtrCNF = 0)
        {          
            // Marks a failure that must lead to cancelling the pending rows below.
            bool iImpm = false;
            bool bRetorno = false;
            
            try
            {
                // Abre comprovante e solicita a impressão transacao TEF
                if (clsComprovantes.ImprimeComprovantes("-tef.txt", false))
                {
                   // The slip is deleted and bRetorno is true only when the confirmation succeeded.
                   if (FinalizaTransacoesTEFPendentes(enumCartaoStTEFFinaliza.eStTransacaoTEFConfirma,
                        true, enumTpTrnFinalizacaoTEF.Todas,
                        enumTpCupom.CupomNaoFiscal, "EFETIVADA", true,CdCtrCNF))
                   {
                    clsComprovantes.ApagaComprovante("-tef.txt");
                    bRetorno = true;
                   }
                }
                else
                {
                    clsFuncoes.Advertencia("Transação não efetuada. \n Favor reter o cupom.");
                    iImpm = true;
                }
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica(ex.Message);
                iImpm = true;
            }

            // Caso tenha ocorrido algum erro, cancela todas transacoes pendentes e deleta comprovante
            if (iImpm)
            {
                // Cancellation passes 0 as the receipt code, so the key comes from
                // CupomNaoFiscal.lngCdCtr, which is why that static is zeroed only after this
                // call; its result does not change the return value.
                FinalizaTransacoesTEFPendentes(enumCartaoStTEFFinaliza.eStTransacaoTEFCancela,
                    true, enumTpTrnFinalizacaoTEF.Todas, 
                    enumTpCupom.CupomNaoFiscal, "FALHA NA IMPRESSÃO", true, 0);
                clsComprovantes.ApagaComprovante("-tef.txt");
                CupomNaoFiscal.lngCdCtr = 0;
                bRetorno = false;
            }

            return bRetorno;
        }


        /// <summary>
        /// Opens the administrative functions of the primary client iTEF, but refuses while a sale
        /// is open. The operation carries value and installments zero, the cash movement date, the
        /// current time and the current sale code formatted with a six-zero pattern.
        /// </summary>
        public void FuncoesGerenciaisTEF(Form fowner, Label lblMensagem = null)
        {            
            try
            {
                Venda Vnd = new Venda(clsObjetos.CN);

                // VendaAberta is asked with false; a true answer stops here with an information
                // message and nothing is sent to the gateway.
                if (Vnd.VendaAberta(false)) 
                {
                    clsFuncoes.Informacao("Operação não permitida com venda aberta.");
                    return;
                }

                var objOper = new clsOperTEF(null, enumCartaoTpEscolha.TpCartaoAEscolher);
                objOper.eTpOperacaoTEF = enumCartaoTpOperacaoTEF.TpOperGerenciais;
                objOper.dblValorPgto = 0;
                objOper.intNrParc = 0;
                objOper.sDataVenda = MovimentoCaixa.sDtMovimento;
                objOper.sHoraVenda = clsFuncoes.GetHora().FormatarData("HH:mm:ss");
                objOper.sNrCupom = Venda.lngCdVd.Formatar("000000").ToString();
                objOper.sOperador = MovimentoCaixa.sNomeOperador;
                objOper.eTpCartaoEscolha = enumCartaoTpEscolha.TpCartaoAEscolher;
                objOper.eTpCupom = enumTpCupom.CupomFiscal;
                // The supplied label becomes the stored field and serves both operator and
                // customer messages; it is shown only around the gateway call.
                _lblMsg = lblMensagem;
                if (_lblMsg != null) { objOper.LabelMsgOperador = _lblMsg; }
                if (_lblMsg != null) { objOper.LabelMsgCliente = _lblMsg; }
                objOper.frmOwner = fowner;

                if (lblMensagem != null) { lblMensagem.Visible = true; }
                // The client receives the operation by ref and false as its second argument, while
                // the DTEF variant passes true.
                clsObjetos.iTEF.IniciaFuncoesGerencias(ref objOper, false);
                if (lblMensagem != null) { lblMensagem.Visible = false; }

                objOper = null;

                Vnd = null;
            }
            catch (Exception ex) 
            {
                // Any exception while building or running the operation is only shown to the
                // operator; nothing is rethrown.
                clsFuncoes.Informacao("Não foi possível abrir funções gerenciais. \n " + ex.Message);
            }
        }

        /// <summary>
        /// Same flow as FuncoesGerenciaisTEF, but through the second client iTEF2 with true as its
        /// second argument, and with log entries before the call.
        /// </summary>
        public void FuncoesGerenciaisDTEF(Form fowner, Label lblMensagem = null)
        {
            try
            {
                Venda Vnd = new Venda(clsObjetos.CN);

                if (Vnd.VendaAberta(false))
                {
                    clsFuncoes.Informacao("Operação não permitida com venda aberta.");
                    return;
                }

                clsFuncoes.LogSistema("Montagem do clsOperTEF nas FuncoesGerenciaisDTEF.",false);
                var objOper = new clsOperTEF(null, enumCartaoTpEscolha.TpCartaoAEscolher);
                objOper.eTpOperacaoTEF = enumCartaoTpOperacaoTEF.TpOperGerenciais;
                objOper.dblValorPgto = 0;
                objOper.intNrParc = 0;
                objOper.sDataVenda = MovimentoCaixa.sDtMovimento;
                objOper.sHoraVenda = clsFuncoes.GetHora().FormatarData("HH:mm:ss");
                objOper.sNrCupom = Venda.lngCdVd.Formatar("000000").ToString();
                objOper.sOperador = MovimentoCaixa.sNomeOperador;
                objOper.eTpCartaoEscolha = enumCartaoTpEscolha.TpCartaoAEscolher;
                objOper.eTpCupom = enumTpCupom.CupomFiscal;
                _lblMsg = lblMensagem;
                if (_lblMsg != null) { objOper.LabelMsgOperador = _lblMsg; }
                if (_lblMsg != null) { objOper.LabelMsgCliente = _lblMsg; }
                objOper.frmOwner = fowner;

                if (lblMensagem != null) { lblMensagem.Visible = true; }
                clsFuncoes.LogSistema("Inicia FuncoesGerencias do iTEF2.",false);
                // The whole operation object is written to the log so the values handed to iTEF2
                // can be traced.
                clsFuncoes.GeraLogObjeto<clsOperTEF>(objOper);
                clsObjetos.iTEF2.IniciaFuncoesGerencias(ref objOper, true);
                if (lblMensagem != null) { lblMensagem.Visible = false; }

                objOper = null;

                Vnd = null;
            }
            catch (Exception ex)
            {
                clsFuncoes.Informacao("Não foi possível abrir funções gerenciais. \n " + ex.Message);
            }
        }

        /// <summary>
        /// Loads the PDV_VD_TEF row keyed by company, branch, current sale Venda.lngCdVd,
        /// cd_trn_tef and trn_pos, sets its status and observation and writes it back. trn_pos 2
        /// also updates the crediário rows of the sale, and a cancellation recomputes the sale's
        /// card total. Returns true or throws, and the caller's catch turns the throw into
        /// rollback.
        /// </summary>
        private bool AlteraStatusVendaTEF(long lngCdTRNTef, int trn_pos, enumCartaoStTEFFinaliza eStTransacaoConfirma, string sObservacao)
        {            
            enumCartaoStatusTransacaoTEF enumtransacao = enumCartaoStatusTransacaoTEF.Confirmada;

            // Obtem dados das transacoes TEF       
            PDV_VD_TEF venda = new PDV_VD_TEF();
            venda.cd_emp = clsObjetos.intCdEmp;
            venda.cd_filial = clsObjetos.intCdFilial;
            venda.cd_vd = Venda.lngCdVd;
            venda.cd_trn_tef = lngCdTRNTef;
            venda.trn_pos = trn_pos;


            // The parcel query runs on clsObjetos.CN, not on _CnDB; finding no parcel row for the
            // sale throws before any status is written.
            if (venda.trn_pos == 2)
            {
                //Alterando os cadastro crediario             
                enumStatusCrediario enumStCrediario = enumStatusCrediario.Confirmada;

                List<string> listaTpDoc = new List<string>();
                List<object> listaValorDoc = new List<object>();

                string wherecredi;
                StringBuilder sqlCredi = new StringBuilder();
                DataSet ds_credi = new DataSet();
                //Select na tabela de creditos para obter a parcela
                sqlCredi.Append(" SELECT cd_parc ");
                sqlCredi.Append(" FROM pdv_vd_cred");
                sqlCredi.Append(" WHERE pdv_vd_cred.cd_emp = " + clsObjetos.intCdEmp);
                sqlCredi.Append(" AND pdv_vd_cred.cd_filial = " + clsObjetos.intCdFilial);
                sqlCredi.Append(" AND pdv_vd_cred.cd_vd = " + Venda.lngCdVd);
                if (!clsObjetos.CN.getReg(ref ds_credi, sqlCredi, 1))
                {
                    throw new Excecao("Venda CREDIARIO não encontrada para finalização.");
                }

                // Only Confirma and Cancela map to a crediário status; any other value throws
                // before the update loop.
                if (eStTransacaoConfirma == enumCartaoStTEFFinaliza.eStTransacaoTEFConfirma)
                {
                    enumStCrediario = enumStatusCrediario.Confirmada;
                }
                else
                {
                    if (eStTransacaoConfirma == enumCartaoStTEFFinaliza.eStTransacaoTEFCancela)
                    {
                        enumStCrediario = enumStatusCrediario.Cancelada;
                    }
                    else
                    {
                        throw new Excecao("Status não previsto na rotina de confirmacão ou cancelamento CREDIARIO.");
                    }
                }

                // Each parcel row triggers an update of sts_lanc_cred filtered by company, branch
                // and sale; a failed update is only logged and does not stop the TEF status
                // change.
                foreach (DataRow dr in ds_credi.Tables[0].Rows)
                {
                    wherecredi = string.Empty;
                    listaTpDoc.Clear();
                    listaValorDoc.Clear();

                    //criando where e listas para o update
                    listaTpDoc.Add("sts_lanc_cred");
                    listaValorDoc.Add(enumStCrediario.GetHashCode());

                    wherecredi = " cd_emp = " + clsObjetos.intCdEmp;
                    wherecredi += " AND cd_filial = " + clsObjetos.intCdFilial;
                    wherecredi += " AND cd_vd = " + Venda.lngCdVd;
                    //update tabela de credito
                    if (!_CnDB.Update("pdv_vd_cred", listaTpDoc, listaValorDoc, wherecredi, true))
                    {
                        clsFuncoes.LogSistema("Não foi possível efetuar atualizacao de status crediario.",false);
                    }
                }
            }

            // Atualiza transacoes TEF

            if (!_CnDB.getReg<PDV_VD_TEF>(ref venda))
            {
                // getReg receives the key fields set above and fills the rest of the record by
                // ref; if it finds nothing, this exception rolls the batch back through the
                // caller.
                throw new Excecao("Venda TEF não encontrada para finalização.");
            }

            if (eStTransacaoConfirma == enumCartaoStTEFFinaliza.eStTransacaoTEFConfirma)
            {
                enumtransacao = enumCartaoStatusTransacaoTEF.Confirmada;
            }
            else
            {
                if (eStTransacaoConfirma == enumCartaoStTEFFinaliza.eStTransacaoTEFCancela)
                {
                    enumtransacao = enumCartaoStatusTransacaoTEF.Cancelada;
                }
                else
                {
                    throw new Excecao("Status não previsto na rotina de confirmacão ou cancelamento TEF.");
                }
            }

            // The enum is stored as its underlying integer, the same form the pending filter
            // compares st_transacao with.
            venda.st_transacao = enumtransacao.GetHashCode();
            venda.obs = sObservacao;
            if (!_CnDB.UpdateClass<PDV_VD_TEF>(venda, true))
            {
                throw new Excecao("Nao foi possivel atualizar dados da transacao TEF.");
            }

            // A transação desfeita deixa de pagar a venda: o total de cartões é refeito.
            if (enumtransacao == enumCartaoStatusTransacaoTEF.Cancelada)
            {
                // Uses _CnDB, so the recomputed total is read and written inside the open
                // transaction, after this row was already marked cancelled; AlteraVenda gets true
                // only when no transaction is open on the connection. With no current sale the
                // recomputation is skipped.
                Venda vndCartao = new Venda(_CnDB);
                PDV_VD vd = new PDV_VD();
                if (vndCartao.getVendaAtual(ref vd, false))
                {
                    vd.vlr_cartao = vndCartao.getTotalRecebimentoCartoes();
                    vndCartao.DadosVenda = vd;
                    if (!vndCartao.AlteraVenda(!_CnDB.StateTrnOpen))
                        throw new Excecao("Nao foi possivel atualizar o valor em cartao da venda.");
                }
            }
            return true;
        }

        /// <summary>
        /// Metodo para alterar o Cupom não fiscal TEF
        /// </summary>
        private bool AlteraStatusCNFTEF(long lngCdTRNTef, enumCartaoStTEFFinaliza eStTransacaoConfirma, string sObservacao)
        {            
            // The key uses _lngCdCtrCNF, set by FinalizaTransacoesTEFPendentes before its loop;
            // called outside that flow it uses whatever value the field last held.
            enumCartaoStatusTransacaoTEF enumtransacao = enumCartaoStatusTransacaoTEF.Confirmada;

            // Unlike the fiscal record, this key also includes the cash register number.
            PDV_CUPOM_NAO_FISCAL_TEF venda = new PDV_CUPOM_NAO_FISCAL_TEF();
            venda.cd_emp = clsObjetos.intCdEmp;
            venda.cd_filial = clsObjetos.intCdFilial;
            venda.cd_cx = clsObjetos.intNrCaixa;
            venda.cd_ctr = _lngCdCtrCNF;
            venda.cd_trn_tef = lngCdTRNTef;

            if (!_CnDB.getReg<PDV_CUPOM_NAO_FISCAL_TEF>(ref venda))
            {
                throw new Excecao("Cupom não fiscal TEF não encontrado para finalização.");
            }

            // Same mapping as for fiscal coupons: only Confirma and Cancela are accepted, any
            // other value throws before the record is written.
            if (eStTransacaoConfirma == enumCartaoStTEFFinaliza.eStTransacaoTEFConfirma)
            {
                enumtransacao = enumCartaoStatusTransacaoTEF.Confirmada;
            }
            else
            {
                if (eStTransacaoConfirma == enumCartaoStTEFFinaliza.eStTransacaoTEFCancela)
                {
                    enumtransacao = enumCartaoStatusTransacaoTEF.Cancelada;
                }
                else
                {
                    throw new Excecao("Status não previsto na rotina de confirmacão ou cancelamento TEF.");
                }
            }

            venda.st_transacao = enumtransacao.GetHashCode();
            venda.obs = sObservacao;
            if (!_CnDB.UpdateClass<PDV_CUPOM_NAO_FISCAL_TEF>(venda, true))
            {
                throw new Excecao("Nao foi possivel atualizar dados da transacao TEF.");
            }

            return true;
        }

        /// <summary>
        /// Returns true when a pending row exists for this company, branch and cash register,
        /// optionally narrowed by kind. The first row's cd_vd is stored into Venda.lngCdVd or
        /// CupomNaoFiscal.lngCdCtr by its coupon type, which a later current-only
        /// FinalizaTransacoesTEFPendentes uses as its filter. Errors are shown and give false.
        /// </summary>
        public bool VerificaTransacoesTEFPendentes(enumTpTrnFinalizacaoTEF eTpTrnTEF = enumTpTrnFinalizacaoTEF.Todas, enumTpCupom eTpCupom = enumTpCupom.CupomFiscal,
            bool bVerificaSomenteCF_ou_CNFAtual = true)
        {
            string sCampos = string.Empty;
            DataSet ds = new DataSet();
            bool bRetorno = false;

            try
            {
                int iTpTEF = clsParametros.TP_TEF;

                sCampos += "cd_trn_tef,nr_controle_transacao,dt_transacao,hr_transacao,trn_pos,cd_vd,tp_cupom";

                string wherependente;
                wherependente = string.Empty;
                // All three branches build the same filter, with no sale restriction; the coupon
                // type takes effect only through the switch below.
                if (bVerificaSomenteCF_ou_CNFAtual)
                {
                    if (eTpCupom == enumTpCupom.CupomFiscal)
                    {
                        wherependente = "cd_emp=" + clsObjetos.intCdEmp.ToString()
                            + " and cd_filial=" + clsObjetos.intCdFilial.ToString()
                            + " and cd_cx=" + clsObjetos.intNrCaixa.ToString()
                            + " and st_transacao = " + enumCartaoStatusTransacaoTEF.Pendente.GetHashCode().ToString();
                    }
                    else
                    {
                        wherependente = "cd_emp=" + clsObjetos.intCdEmp.ToString()
                            + " and cd_filial=" + clsObjetos.intCdFilial.ToString()
                            + " and cd_cx=" + clsObjetos.intNrCaixa.ToString()
                            + " and st_transacao = " + enumCartaoStatusTransacaoTEF.Pendente.GetHashCode().ToString();
                    }
                }
                else
                {
                    wherependente = "cd_emp=" + clsObjetos.intCdEmp.ToString()
                        + " and cd_filial=" + clsObjetos.intCdFilial.ToString()
                        + " and cd_cx=" + clsObjetos.intNrCaixa.ToString()
                        + " and st_transacao = " + enumCartaoStatusTransacaoTEF.Pendente.GetHashCode().ToString();
                }

                switch (eTpTrnTEF)
                {
                    case enumTpTrnFinalizacaoTEF.Todas:
                        break;
                    case enumTpTrnFinalizacaoTEF.SomentePagamentos:
                        wherependente += " and tipo_transacao=" + enumCartaoTpTransacaoTEF.TransacaoPgtoTEF.GetHashCode().ToString();
                        wherependente += " and tp_cupom=" + eTpCupom.GetHashCode().ToString();
                        break;
                    case enumTpTrnFinalizacaoTEF.SomentePBM:
                        wherependente += " and tipo_transacao=" + enumCartaoTpTransacaoTEF.TransacaoPBM.GetHashCode().ToString();
                        wherependente += " and tp_cupom=" + eTpCupom.GetHashCode().ToString();
                        break;
                    case enumTpTrnFinalizacaoTEF.SomenteRecarga:
                        wherependente += " and tipo_transacao=" + enumCartaoTpTransacaoTEF.TransacaoRecargaCel.GetHashCode().ToString();
                        wherependente += " and tp_cupom=" + eTpCupom.GetHashCode().ToString();
                        wherependente += " and tp_cupom_nao_fiscal=" + enumTpCupomNaoFiscal.TpRecbtoRecarga.GetHashCode().ToString();
                        break;
                }

                // Only the first returned row is used to decide the coupon type and the code to
                // load.
                if (_CnDB.getReg(ref ds, "v_pdv_tef_pendentes", sCampos, wherependente))
                {
                    bRetorno = true;
                    // tp_cupom 0 means fiscal coupon, any other value non-fiscal; e.g. tp_cupom 1
                    // with cd_vd 15 sets CupomNaoFiscal.lngCdCtr to 15.
                    if (ds.Tables[0].Rows[0]["tp_cupom"].ToLong() == 0) eTpCupom = enumTpCupom.CupomFiscal;
                    else eTpCupom = enumTpCupom.CupomNaoFiscal;

                    if (eTpCupom == enumTpCupom.CupomFiscal)
                    {
                        Venda.lngCdVd = ds.Tables[0].Rows[0]["cd_vd"].ToLong();
                    }
                    else
                    {
                        CupomNaoFiscal.lngCdCtr = ds.Tables[0].Rows[0]["cd_vd"].ToLong();
                    }
                }

                // With nothing pending in the database and a Sitef client, the Sitef library
                // itself is asked for pending transactions through a new shared
                // clsObjetos.objOperTEF; that answer does not change the return value.
                if (!bRetorno && clsObjetos.iTEF.TipoTEF == enumGerenciadorTEF.Sitef)
                {
                    clsObjetos.objOperTEF = new clsOperTEF(null, enumCartaoTpEscolha.TpCartaoAEscolher);

                    ((CliSitefAPI)clsObjetos.iTEF).ExisteTransacaoPendente(ref clsObjetos.objOperTEF);
                }

                return bRetorno;
            }
            catch (Exception ex)
            {
                clsFuncoes.Informacao(ex.Message);
                return false;
            }
            finally
            {
                sCampos = null;
                // The dataset is disposed in finally, so it is released on the normal return and
                // after a caught error alike.
                ds.Dispose();
            }
        }
    }
}
