/*
 * Implements the donation flavour of the non-fiscal receipt on top of CupomNaoFiscal, sharing that
 * base class's connection (CnDB), its current receipt data (DadosCupomNaoFiscal) and the control
 * number kept in Doacao.lngCdCtr. A donation opens with AbreCupomNaoFiscalDoacao, which creates
 * the receipt and links it to the beneficiary entity. That stores the receipt's cd_ctr so a card
 * payment can later be attached by AdicionaCupomNaoFiscalTEFDoacao. FinalizaCupomDoacao marks the
 * receipt ready for consolidation, and EmiteRelatorioDoacao prints one or more copies of the
 * donation voucher. VerificaDoacaoPendente, CancelaDoacao and ZerarControle let callers detect,
 * cancel or reset an open donation.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using PDVNFCe.Conexao;
using PDVNFCe.ClassesBD;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using Microsoft.VisualBasic;
using System.Data.OleDb;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data.SqlTypes;
using PDVNFCe.ECNFs;
using PDVNFCe.TEF;
using System.ComponentModel.DataAnnotations;


namespace PDVNFCe.PersistenciaDB
{
    public class Doacao : CupomNaoFiscal
    {
        /// <summary>
        /// Binds the instance to the application's shared connection, so every transaction opened
        /// through CnDB here runs on clsObjetos.CN.
        /// </summary>
        public Doacao()  // Construtor
        {
            CnDB = clsObjetos.CN; // Inicialização da conexão de dados.

        }

        /// <summary>
        /// Reports whether the receipt currently open at this till is a donation receipt. It
        /// returns false when no current receipt is found, when its type is anything else, or when
        /// the lookup throws.
        /// </summary>
        public bool VerificaDoacaoPendente()
        {
            PDV_CUPOM_NAO_FISCAL objCupomNaoFiscal = new PDV_CUPOM_NAO_FISCAL();
            bool iRetorno = false;

            try
            {
                if (getCupomNaoFiscalAtual(ref objCupomNaoFiscal, false, false, false))
                {
                    if (objCupomNaoFiscal.tp_cupom_nao_fiscal == enumTpCupomNaoFiscal.TpRecbtoDoacao)
                    {
                        iRetorno = true;
                    }
                }

                return iRetorno;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                objCupomNaoFiscal = null;
            }
        }

        /// <summary>
        /// Cancels the current non-fiscal receipt through the base class's CancelaCNF and passes
        /// its success straight back to the caller.
        /// </summary>
        public bool CancelaDoacao()
        {
            bool blnRetorno = false;

            if (CancelaCNF(false, false, false))
            {
                blnRetorno = true;
            }

            return blnRetorno;
        }

        /// <summary>
        /// Closes the donation receipt inside one transaction. If the transaction cannot be
        /// started, it returns false without touching DadosCupomNaoFiscal. Otherwise it returns
        /// whether the update succeeded, committing on success and rolling back on failure.
        /// </summary>
        public bool FinalizaCupomDoacao()
        {
            bool blnRetorno = false;

            if (CnDB.BeginTransacion(true))   // Inicia a transação com o banco.
            {
                daPersistClass daoPersistClass = new daPersistClass(CnDB);

                // The fields used by phone top-up receipts, plus the printer serial and
                // observation, are blanked so a donation never carries values left over from them.
                DadosCupomNaoFiscal.nr_cel_recarga = string.Empty;
                DadosCupomNaoFiscal.vlr_recarga_cel = 0;
                DadosCupomNaoFiscal.cd_oper_cel = string.Empty;
                DadosCupomNaoFiscal.nm_oper_cel = string.Empty;
                DadosCupomNaoFiscal.nr_serie_imp = string.Empty;
                DadosCupomNaoFiscal.obs_cupom = string.Empty;
                DadosCupomNaoFiscal.st_cupom = enumStCupomNaoFiscal.stNormal;


                // Flags the receipt as ready to be consolidated, the same state
                // AdicionaCupomNaoFiscalTEFDoacao sets after a card payment.
                DadosCupomNaoFiscal.flag_consolidado = (int)enumFlagConsolidado.ProntoPraConsolidar;

                // Persiste a venda no cupom não fiscal.
                if (daoPersistClass.Update(DadosCupomNaoFiscal, true))
                {
                    blnRetorno = true;
                    daoPersistClass.Dispose();
                }

                if (blnRetorno)
                {

                    // The control number is kept only when the donation has a card amount, so
                    // AdicionaCupomNaoFiscalTEFDoacao can still key the TEF record on it. A
                    // cash-only donation needs no TEF step, so the number is cleared.
                    if (DadosCupomNaoFiscal.vlr_cartao == 0)
                    {
                        Doacao.lngCdCtr = 0;
                    }

                    CnDB.CommitTransacion(true); // Finaliza a transação com o banco.
                }
                else
                {
                    CnDB.RollbackTransacion(true);
                }

                return blnRetorno;
            }

            return false;
        }

        /// <summary>
        /// Forgets the control number of the open donation; after this,
        /// AdicionaCupomNaoFiscalTEFDoacao would write its TEF record with cd_ctr 0.
        /// </summary>
        public void ZerarControle()
        {
            Doacao.lngCdCtr = 0;
        }

        /// <summary>
        /// Prints the donation voucher iVias times, taking the copy count from
        /// QTDE_VIAS_COMPR_DOACAO. A count of zero or less prints nothing and still returns true.
        /// Any missing data or printer failure returns false at once, possibly partway through a
        /// copy. Amounts come from DadosCupomNaoFiscal rather than from the codCtr record, so that
        /// instance data must belong to the same receipt.
        /// </summary>
        public bool EmiteRelatorioDoacao(long codOperCx, long codEntidade, long codCtr, bool DoacaoCartao)
        {
            int iVias = clsParametros.QTDE_VIAS_COMPR_DOACAO;
            string strMsgImpCupom = string.Empty;
            StringBuilder sSQLCmd1 = new StringBuilder();
            IDataReader iDataReader1 = null;
            long lngRetSeq = 0;

            sSQLCmd1.Clear();
            sSQLCmd1.AppendFormat(
                @"SELECT nr_coo FROM pdv_cupom_nao_fiscal " +
                  @" where pdv_cupom_nao_fiscal.cd_emp = {0} and 
                                    pdv_cupom_nao_fiscal.cd_filial = {1} and 
                                    pdv_cupom_nao_fiscal.cd_cx = {2} and 
                                    pdv_cupom_nao_fiscal.cd_ctr = {3} ",
                clsObjetos.intCdEmp,
                clsObjetos.intCdFilial,
                clsObjetos.intNrCaixa,
                codCtr);
            // Looks up the receipt's COO. If several rows match, the last one read wins; if none
            // match, lngRetSeq stays 0.
            if (clsObjetos.CN.getReg(ref iDataReader1, sSQLCmd1, false))
            {

                while (iDataReader1.Read())
                {

                    lngRetSeq = iDataReader1[0].ToInt32();

                }


                if (iDataReader1 != null)
                {
                    iDataReader1.Close();
                }

                if (iDataReader1 != null)
                {
                    iDataReader1.Dispose();
                }

            }

            while (iVias > 0)
            {
                Usuario objUsuario = new Usuario(clsObjetos.CN);
                // The voucher is numbered with the COO when one was found and with the control
                // number otherwise. For example, with nr_coo 0 and codCtr 812, intNrCoo becomes
                // 812.
                clsObjetos.intNrCoo = lngRetSeq > 0 ? (int)lngRetSeq : codCtr.ToInt32();                
                StringBuilder sSQLCmd = new StringBuilder();
                StringBuilder lstImp = new StringBuilder();
                DataSet dsEntidade = new DataSet();
                DataSet dsRazaoSocial = new DataSet();
                string strOperador = objUsuario.GetNomeOperador(codOperCx,1);

                // The entity's configured message and name are read again on every copy; a missing
                // entity aborts the whole printout.
                sSQLCmd.Append(" SELECT msg_imp_cupom_entid, nm_entid");
                sSQLCmd.Append(" FROM est_entidade_doacao");
                sSQLCmd.Append(" WHERE cd_emp = " + clsObjetos.intCdEmp.ToString());
                sSQLCmd.Append(" AND cd_entid = " + codEntidade.ToString());
                if (!clsObjetos.CN.getReg(ref dsEntidade, sSQLCmd, 1))
                {
                    clsFuncoes.Advertencia("Entidade não encontrada para montar comprovante de doação");
                    return false;
                }

                strMsgImpCupom = (dsEntidade.Tables[0].Rows[0]["msg_imp_cupom_entid"].ToString()) ?? "";
                string strNmEntidade = (dsEntidade.Tables[0].Rows[0]["nm_entid"].ToString()) ?? "";

                // A blank message is treated as not configured, and nothing more is printed for
                // this copy.
                if (strMsgImpCupom == "")
                {
                    clsFuncoes.Advertencia("Mensagem para comprovante de doação não configurada para esta entidade.");
                    return false;
                }

                // Monta a mensagem
                strMsgImpCupom = strMsgImpCupom.Replace("[RZ_FILIAL]", " " + clsObjetos.Filial.rz_filial + " ");
                // Placeholders are expanded with one space on each side. For example,
                // "Obrigado[NM_FANT]" becomes "Obrigado Loja " when nm_fant is "Loja", and each
                // "[P]" turns into a line break.
                strMsgImpCupom = strMsgImpCupom.Replace("[NM_FANT]", " " + clsObjetos.Filial.nm_fant + " ");
                strMsgImpCupom = strMsgImpCupom.Replace("[P]", "\n");

                // Cabeçalho do cupom
                if (!clsImpSoftwareBasico.ImprimeCabecalho())
                {
                    return false;
                }
                lstImp.Append("COMPROVANTE DE DOACAO");
                if (!clsObjetos.iECNF.ImprimeTexto(lstImp.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 1, enumImpTextAlign.Center, 0, false, false))
                {
                    return false;
                }
                lstImp.Clear();
                // The separator is as wide as the printer's column count, so it spans one full
                // printed line.
                lstImp.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));

                sSQLCmd.Clear();                
                // The donor's name comes from the customer linked to the receipt, joined on
                // company and customer code.
                sSQLCmd.AppendFormat(@"select pdv_cupom_nao_fiscal.cd_cli, rz_cli 
                        from rc_cli, pdv_cupom_nao_fiscal 
                        where pdv_cupom_nao_fiscal.cd_emp = rc_cli.cd_emp and 
                        pdv_cupom_nao_fiscal.cd_cli = rc_cli.cd_cli and 
                        pdv_cupom_nao_fiscal.cd_emp = {0} and 
                        pdv_cupom_nao_fiscal.cd_filial = {1} and 
                        pdv_cupom_nao_fiscal.cd_cx = {2} and 
                        pdv_cupom_nao_fiscal.cd_ctr = {3} ",
                    clsObjetos.intCdEmp,
                    clsObjetos.intCdFilial,
                    clsObjetos.intNrCaixa,
                    codCtr);

                if (!clsObjetos.CN.getReg(ref dsRazaoSocial, sSQLCmd, 1))
                {
                    clsFuncoes.Advertencia("Cliente não encontrado para montar comprovante de doação");
                    return false;
                }

                string strDoador  = "DOADOR: " + dsRazaoSocial.Tables[0].Rows[0]["rz_cli"].ToString();
                string strBenef = "ENTIDADE BENEFICIADA: " + strNmEntidade;

                lstImp.AppendLine(strDoador);
                lstImp.AppendLine(strBenef);

                lstImp.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));

                if (!clsObjetos.iECNF.ImprimeTexto(lstImp.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Left, 0, false, false))
                {
                    return false;
                }

                lstImp.Clear();
                lstImp.AppendLine(strMsgImpCupom);

                if (!clsObjetos.iECNF.ImprimeTexto(lstImp.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 1, enumImpTextAlign.Center, 0, false, false))
                {
                    return false;
                }

                lstImp.Clear();
                lstImp.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                // The total always prints. Each payment form and the change print only when
                // positive, so a cash-only donation shows no card or cheque line.
                lstImp.AppendLine("Valor da Doacao: " + DadosCupomNaoFiscal.vlr_to_cupom.Formatar("N2"));
                if(DadosCupomNaoFiscal.vlr_dinh > 0)
                {
                    lstImp.AppendLine("Valor Dinheiro: " + DadosCupomNaoFiscal.vlr_dinh.Formatar("N2"));
                }
                if(DadosCupomNaoFiscal.vlr_cartao > 0)
                {
                    lstImp.AppendLine("Valor Cartao: " + DadosCupomNaoFiscal.vlr_cartao.Formatar("N2"));
                }
                if(DadosCupomNaoFiscal.vlr_chqs > 0)
                {
                    lstImp.AppendLine("Valor Cheque: " + DadosCupomNaoFiscal.vlr_chqs.Formatar("N2"));
                }
                if(DadosCupomNaoFiscal.vlr_troco > 0)
                {
                    lstImp.AppendLine("Valor Troco: " + DadosCupomNaoFiscal.vlr_troco.Formatar("N2"));
                }
                lstImp.Append("Operador: " + strOperador);

                if (!clsObjetos.iECNF.ImprimeTexto(lstImp.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Left, 0, false, false))
                {
                    return false;
                }

                // Rodapé do cupom
                if (!clsImpSoftwareBasico.ImprimeRodape(false, false, lngRetSeq, 0, false))
                {
                    return false;
                }

                iVias--;
            }

            return true;
        }

        /// <summary>
        /// Opens a donation receipt for a customer and records which entity receives it. The method
        /// returns true only when both the receipt opening and the entity link insert succeed. It
        /// throws when codCliente is 0, before any state is changed.
        /// </summary>
        public bool AbreCupomNaoFiscalDoacao(long codCliente, long codEntidadeDoacao, double vlrRecebimento, double vlrDinheiro, double vlrCartao, long vendaVinculada)
        {
            bool blnRetorno = false;
            bool ZerarValores = true;

            if (codCliente == 0)
            {
                throw new Excecao("O código do cliente responsável pela doação não pode ser zero.");
            }

            // Replaces any previous receipt data, so the fields set here are the only ones carried
            // into AbreCNF apart from what the base class fills.
            DadosCupomNaoFiscal = new PDV_CUPOM_NAO_FISCAL();
            DadosCupomNaoFiscal.tp_cupom_nao_fiscal = enumTpCupomNaoFiscal.TpRecbtoDoacao;
            DadosCupomNaoFiscal.cd_cli = codCliente;
            DadosCupomNaoFiscal.vlr_dinh = vlrDinheiro;
            DadosCupomNaoFiscal.vlr_cartao = vlrCartao;
            DadosCupomNaoFiscal.cd_vd_doacao = vendaVinculada;
            // A card donation keeps its cash and card amounts on the receipt; without a card they
            // are zeroed when the receipt opens.
            if (vlrCartao > 0) ZerarValores = false;

            // Persiste na venda
            if (base.AbreCNF(vlrRecebimento,
                            false,
                            ZerarValores,
                            true, //imprime para o cliente,
                            false,
                            0))
            {
                blnRetorno = true;
            }


            // Persiste na venda.
            daPersistClass objDaPersist = new daPersistClass(CnDB);
            // The link row copies the receipt's key fields as they stand after AbreCNF, so it
            // shares the same company, branch, till and control number.
            PDV_CUPOM_NAO_FISCAL_EST_ENTID_DOACAO objDoacao = new PDV_CUPOM_NAO_FISCAL_EST_ENTID_DOACAO()
            {
                cd_emp = DadosCupomNaoFiscal.cd_emp,
                cd_filial = DadosCupomNaoFiscal.cd_filial,
                cd_cx = DadosCupomNaoFiscal.cd_cx,
                cd_ctr = DadosCupomNaoFiscal.cd_ctr,
                cd_entid = codEntidadeDoacao
            };


            // Monta os dados para inserção dentro de uma transação.
            if (CnDB.BeginTransacion(true))   // Inicia a transação com o banco.
            {

                // When AbreCNF failed, the insert is skipped and the transaction is rolled back
                // empty.
                if (blnRetorno && objDaPersist.Add(ref objDoacao, false, false, true))
                {
                    blnRetorno = true;
                    objDaPersist.Dispose();
                }
                else
                {
                    blnRetorno = false;
                }

                if (blnRetorno)
                {
                    // Remembers the receipt's control number for the later TEF step and for
                    // FinalizaCupomDoacao.
                    Doacao.lngCdCtr = DadosCupomNaoFiscal.cd_ctr;
                    CnDB.CommitTransacion(true); // Finaliza a transação com o banco.
                }
                else
                {
                    CnDB.RollbackTransacion(true);
                }

            }
            else
                blnRetorno = false;


            return blnRetorno;

        }



        /// <summary>
        /// Attaches a TEF card payment to the open donation and updates the receipt total, with
        /// both writes in one transaction. Doacao.lngCdCtr must still hold the control number set
        /// by AbreCupomNaoFiscalDoacao. FinalizaCupomDoacao keeps that number only when the receipt
        /// has a card amount.
        /// </summary>
        public bool AdicionaCupomNaoFiscalTEFDoacao(ref clsOperTEF objOperTEF)
        {
            bool blnRetorno = false;

            // Atualiza dados na venda.
            PDV_CUPOM_NAO_FISCAL_TEF objCnftef = new PDV_CUPOM_NAO_FISCAL_TEF();

            // Monta dados para persistência do cartão.
            objCnftef.cd_emp = clsObjetos.intCdEmp;
            objCnftef.cd_filial = clsObjetos.intCdFilial;
            objCnftef.cd_cx = clsObjetos.intNrCaixa;
            // The TEF record is keyed on the remembered control number rather than on the receipt
            // loaded below.
            objCnftef.cd_ctr = Doacao.lngCdCtr;
            objCnftef.cd_adm_cartao = objOperTEF.RespPgto.sCodAdmCartao.ToLong();
            objCnftef.nr_autorizacao = objOperTEF.RespPgto.sNrComprovante;
            objCnftef.cod_rede = objOperTEF.RespPgto.sCodRede.ToInt32();
            objCnftef.cod_modalidade = objOperTEF.RespPgto.sCodModalidade;
            objCnftef.cod_bandeira = objOperTEF.RespPgto.sCodBandeira.ToInt32();
            objCnftef.vl_cartao = objOperTEF.dblValorPgto;
            objCnftef.nsu_tef = objOperTEF.RespPgto.sNsuTEF.ToLong();
            objCnftef.vl_saque_cartao = objOperTEF.RespPgto.dblVlSaque;
            // GetHashCode on an int-backed enum returns its numeric value, so these columns store
            // the enum numbers.
            objCnftef.trn_pos = enumCartaoTipo.TEF.GetHashCode();
            objCnftef.gerenciador_tef = clsParametros.GERENCIADOR_TEF;
            objCnftef.qt_parc = objOperTEF.intNrParc;
            objCnftef.ds_bandeira = objOperTEF.RespPgto.sDsBandeira;
            objCnftef.nr_comprovante = objOperTEF.RespPgto.sNrComprovante;
            objCnftef.nr_estabelecimento = objOperTEF.RespPgto.sCodEstabelecimento;
            objCnftef.tipo_transacao = enumCartaoTpTransacaoTEF.TransacaoRecargaCel.GetHashCode();
            // The transaction and its voucher print both start as pending, with retorno_tef 0.
            objCnftef.st_transacao = enumCartaoStatusTransacaoTEF.Pendente.GetHashCode();
            objCnftef.retorno_tef = 0;
            objCnftef.sts_imp_comp = enumCartaoStatusImpComprovante.Pendente.GetHashCode();
            objCnftef.obs = string.Empty;
            objCnftef.nr_controle_transacao = objOperTEF.sNrCupom;
            objCnftef.dt_transacao = objOperTEF.sDataVenda;
            objCnftef.hr_transacao = objOperTEF.sHoraVenda;
            this.DadosCupomNaoFiscalTEF = objCnftef;

            // Atualiza dados na venda.            
            PDV_CUPOM_NAO_FISCAL objCupomNaoFiscal = new PDV_CUPOM_NAO_FISCAL();
            // Without a current receipt, nothing is written and the operator is warned.
            if (!this.getCupomNaoFiscalAtual(ref objCupomNaoFiscal, false, false, false))
            {
                clsFuncoes.Critica("Cupom não fiscal não encontrado");
                return false;
            }
            // The receipt total becomes the stored cash amount plus the card amount, so a
            // donation mixing cash and card keeps both in its total.
            objCupomNaoFiscal.vlr_to_cupom = objCupomNaoFiscal.vlr_dinh + objOperTEF.dblValorPgto;

            // Marks the receipt as ready to consolidate.
            objCupomNaoFiscal.flag_consolidado = enumFlagConsolidado.ProntoPraConsolidar.GetHashCode();

            this.DadosCupomNaoFiscal = objCupomNaoFiscal;

            // Monta os dados para inserção dentro de uma transação.
            if (clsObjetos.CN.BeginTransacion(true))   // Inicia a transação com o banco.
            {

                // The receipt update must succeed before the TEF payment insert is tried. If
                // either fails, both are rolled back together.
                if (AlteraCNF(false, false))
                {
                    if (AdicionaPagamentoTEF(false))
                    {
                        blnRetorno = true;
                    }
                }

                if (blnRetorno)
                {
                    clsObjetos.CN.CommitTransacion(true); // Finaliza a transação com o banco.
                }
                else
                {
                    clsObjetos.CN.RollbackTransacion(true);
                }

                return blnRetorno;
            }

            return false;
        }

    }
}
