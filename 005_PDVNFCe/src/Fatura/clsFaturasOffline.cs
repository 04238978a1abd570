/*
 * Backs the offline settlement mode of the invoice interface for the point-of-sale, working only
 * on the local PDV database. It reads a customer's stored debt XML, credit-account settings, note
 * text and computed interest, each by building SQL text in a StringBuilder and running it through
 * clsObjetos.CN.getReg. A false return from getReg is handled as "no record": the method shows or
 * logs a message and returns false. The confirm, reverse and query settlement methods return true
 * without any work. The receipt printer reads the current control code from CupomNaoFiscal and the
 * movement date and operator from MovimentoCaixa, so those must be set before it is called.
 */
using Microsoft.VisualBasic;
using PDVNFCe.Basicos;
using PDVNFCe.Conexao;
using PDVNFCe.ECNFs;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using PDVNFCe.OrcSRV;
using PDVNFCe.PersistenciaDB;
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace PDVNFCe.Fatura
{
    /// <summary>
    /// Offline implementation of iFaturas. Reads go through the shared clsObjetos.CN connection,
    /// and the settlement mode is fixed at construction.
    /// </summary>
    public class clsFaturasOffline : iFaturas
    {
        public PDV_CUPOM_NAO_FISCAL DadosCupomNaoFiscal = null;

        private clsDBConexao _CnDB;
        /// <summary>
        /// Always offline for this class. TpBaixaFatura exposes it so callers can tell which
        /// settlement path they hold.
        /// </summary>
        private enumTipoBaixaFat eTipoBaixaFatura = enumTipoBaixaFat.offline;
        public clsFaturasOffline(clsDBConexao ConexaoDB)
        {
            this._CnDB = ConexaoDB;
        }

        /// <summary>
        /// Static, so these movement values are shared by every instance and outlive any single
        /// object.
        /// </summary>
        public static long lngCdMovimento = 0;
        public static String sDtMovimento = string.Empty;
        public static long lngCdUsu = 0;
        public static String sNomeOperador = string.Empty;

        #region "Metodos Faturas"

        /// <summary>
        /// Retorna o xml das faturas de acordo com o parametro de entrada intCodCli
        /// </summary>
        /// <param name="objFaturas"></param>
        /// <param name="intCodCli"></param>
        /// <returns></returns>
        public bool getFaturas(ref FAT_XML objFaturas, int intCodCli)
        {
            StringBuilder strBuilder = new StringBuilder();

            Cliente objCliente = new Cliente(clsObjetos.CN);

            DataSet dsFaturas = new DataSet();
            string strFaturasxml = string.Empty;

            #region "Consulta na base local do pdv"

            // Convert_from decodes the stored FAT_XML bytes as UTF-8 text so the column can be
            // parsed as an XML string.
            strBuilder.Append(" SELECT Convert_from(FAT_XML, 'UTF-8') AS FAT_XML ");
            strBuilder.Append(" FROM RC_DEB_CLI ");
            // Company and client codes are concatenated as numeric literals. intCodCli is an int,
            // so it always renders as a plain number.
            strBuilder.Append(" WHERE CD_EMP = " + clsObjetos.intCdEmp);
            strBuilder.Append(" AND CD_CLI = " + intCodCli);

            if (!clsObjetos.CN.getReg(ref dsFaturas, strBuilder, 1))
            {

                // No row means no debts. The ref argument is left exactly as the caller passed it.
                clsFuncoes.Informacao("Não existem débitos para este cliente.");

                return false;

            }
            #endregion

            // Only the first row is read. The lower-case name still matches the FAT_XML alias
            // because DataRow column lookup ignores case.
            strFaturasxml = dsFaturas.Tables[0].Rows[0]["fat_xml"].ToString();

            //Verifica se a string xml esta retornando no formato correto
            if (!clsFuncoes.ValidaFormatoXml(strFaturasxml))
            {
                objFaturas = new FAT_XML();
                objFaturas.FormatoXmlValido = false;
                objFaturas.valorRetornado = strFaturasxml;
                return true;
            }

            // Deserialization replaces whatever object the caller passed in with a new FAT_XML.
            objFaturas = clsFuncoes.FromXml<FAT_XML>(strFaturasxml);
            objFaturas.FormatoXmlValido = true;

            return true;
        }

        public bool getDadosClienteCrediario(ref DataSet objDadosCrediarioCli, int intCodCliCred)
        {
            #region "Consulta na base local do pdv"
            StringBuilder strBuilder = new StringBuilder();
            DataSet dsDadosClienteCred = new DataSet();
            Cliente objCliente = new Cliente(clsObjetos.CN);
            // Pulls credit limits, current debts, installment rules, billing dates, password
            // flags, discount and late-interest rates from the V_RC_CLI_CREDIARIO view.
            strBuilder.Append(" SELECT  cd_emp,cd_cli,end_cli,cgc_cpf,rz_cli,vlr_lim_cred,vlr_deb_cred,vlr_lim_parc_cred, ");
            strBuilder.Append(" vlr_deb_parc_cred, cd_mdl_vd, qtde_max_parc_vd, sts_cred, vlr_lim_fat_cred, vlr_deb_fat_cred, ");
            strBuilder.Append(" nr_cartao_antigo, ds_mdl_vd, dt_ult_fecha, dt_prox_fecha, nr_cartao, ds_mot_bloq_cli, ");
            strBuilder.Append(" dia_vencto, tipo_mdl_vd, tp_vencto, tp_fecha, vlr_min_parc, flag_requer_senha, senha, ");
            strBuilder.Append(" exige_senha_compra, tp_perc_desc, perc_desc_pontual, perc_juros_atraso, perc_juros_multa ");
            strBuilder.Append(" FROM V_RC_CLI_CREDIARIO");
            strBuilder.Append(" WHERE CD_EMP = " + clsObjetos.intCdEmp);
            strBuilder.Append(" AND CD_CLI = " + intCodCliCred);

            // On failure the operator sees a critical message and the caller's DataSet is not
            // replaced.
            if (!clsObjetos.CN.getReg(ref dsDadosClienteCred, strBuilder, 1))
            {
                clsFuncoes.Critica("Cliente não localizado como Crediario.");
                return false;
            }
            #endregion

            // The whole DataSet is handed back, so callers read Tables[0].Rows[0] for the client's
            // fields.
            objDadosCrediarioCli = dsDadosClienteCred;
            return true;

        }

        public bool getDadosMensageCliente(ref string msgCliCred, int intCodCliCred)
        {
            #region "Consulta na base local do pdv"
            StringBuilder strBuilder = new StringBuilder();
            DataSet dsDadosClienteCred = new DataSet();
            // The customer message shown at the counter comes from the OBS column of rc_cli.
            strBuilder.Append(" SELECT  obs from rc_cli");
            strBuilder.Append(" WHERE CD_EMP = " + clsObjetos.intCdEmp);
            strBuilder.Append(" AND CD_CLI = " + intCodCliCred);

            // Unlike the other lookups, a missing customer is only written to the system log and
            // never shown to the operator.
            if (!clsObjetos.CN.getReg(ref dsDadosClienteCred, strBuilder, 1))
            {
                clsFuncoes.LogSistema("Cadastro do cliente na tabela RC_CLI não encontrado. Coluna da tabela RC_CLI utilizada para exibição da mensagem é : OBS.", false, false);
                return false;
            }

            // Whitespace-only notes count as empty. For example, OBS = "   " trims to length 0, so
            // msgCliCred becomes empty and false is returned. A true return therefore means there
            // is text to display.
            if (dsDadosClienteCred.Tables[0].Rows[0]["obs"].ToString().Trim().Length > 0)
            {
                // The untrimmed text is returned, so any leading or trailing spaces reach the
                // caller.
                msgCliCred = dsDadosClienteCred.Tables[0].Rows[0]["obs"].ToString();
                return true;
            }
            // msgCliCred is cleared only here. When the record is missing, it keeps the caller's
            // value.
            msgCliCred = string.Empty;
            return false;
            #endregion

        }
        public bool getJurosCli(ref DataSet objJurosCli, int intCodCliCred, string vlrliquido, string dtVencto, string dtprorrogacao, string dtpagamento, double jurosPagosAnt, double jurosPagosAmort, double amortJuros)
        {
            #region "Consulta Juros Cliente na base local do pdv"
            StringBuilder strBuilder = new StringBuilder();
            DataSet dsJurosCli = new DataSet();
            Cliente objCliente = new Cliente(clsObjetos.CN);

            // Each date string becomes a quoted SQL date literal in yyyy-MM-dd form, or the bare
            // keyword null when empty. This lets the database function receive NULL for absent
            // extension, payment or due dates.
            if (dtprorrogacao != "")
            {
                dtprorrogacao = "'" + dtprorrogacao.ToDate().FormatarData("yyyy-MM-dd") + "'";
            }
            else
            {
                dtprorrogacao = "null";
            }

            if (dtpagamento != "")
            {
                dtpagamento = "'" + dtpagamento.ToDate().FormatarData("yyyy-MM-dd") + "'";
            }
            else
            {
                dtpagamento = "null";
            }

            if (dtVencto != "")
            {
                dtVencto = "'" + dtVencto.ToDate().FormatarData("yyyy-MM-dd") + "'";
            }
            else
            {
                dtVencto = "null";
            }

            // ufd_juros_cli is called as a table function. Its arguments are, in order: client,
            // net value, due date, extension date, payment date, previous interest paid, amortized
            // interest paid and interest amortization.
            strBuilder.Append(" SELECT *");
            strBuilder.Append(" FROM ufd_juros_cli (");
            // vlrliquido is inserted verbatim, so the caller must pass it already in SQL numeric
            // form. amortJuros uses the invariant culture so 12.5 prints as "12.5" and not "12,5",
            // which would split the argument list.
            strBuilder.Append(intCodCliCred + "," + vlrliquido + "," + dtVencto + "," + dtprorrogacao + "," + dtpagamento + "," + jurosPagosAnt.ToStr() + "," + jurosPagosAmort.ToStr() + "," + amortJuros.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")");

            // An empty result reports the same critical message as the credit-account lookup and
            // leaves the ref DataSet unchanged.
            if (!clsObjetos.CN.getReg(ref dsJurosCli, strBuilder, 1))
            {
                clsFuncoes.Critica("Cliente não localizado como Crediario.");
                return false;
            }
            #endregion

            objJurosCli = dsJurosCli;
            return true;

        }
        #endregion

        #region "Metodos Recebimento"

        public enumTipoBaixaFat TpBaixaFatura { get { return this.eTipoBaixaFatura; } }
        /// <summary>
        /// Returns true without reading or changing objFaturasPagas or the database.
        /// </summary>
        public bool ConfirmaBaixaFatura(ref faturaPaga objFaturasPagas)
        {
            return true;
        }

        /// <summary>
        /// Returns true without using the protocol hash or cancellation history.
        /// </summary>
        public bool EstornarBaixaFatura(String sHashProtocolo, String sHistCancel)
        {
            return true;
        }

        /// <summary>
        /// Returns true immediately. None of the timeout, totals or protocol arguments are read.
        /// </summary>
        public bool ConsultaBaixaFatura(ref faturaPaga objFaturasPagas, int intTimeout = -1, double vlrTotalDebitos = 0, double vlrTotalPagto = 0, String hashProtocolo = "")
        {
            return true;
        }

        /// <summary>
        /// Prints the client copy and then the company copy of the payment receipt for the current
        /// control code. Returns false on an empty query, any printer call failing, or any
        /// exception, and true only after both copies are fully printed.
        /// </summary>
        public bool EmiteComprovanteRecebimento(int intCodCli, string strHashProtocolo, string strNomeCli, int intReimpressao, ref faturaPaga objFaturasPagas)
        {
            try
            {
                StringBuilder builder = new StringBuilder();
                StringBuilder strBuild = new StringBuilder();

                DataSet dsRetorno = new DataSet();

                double vlrTitulo = 0;
                double vlrTotalTitulo = 0;
                double vlrTotalDescontos = 0;
                double vlrPago = 0;
                double vlrjuros = 0;
                double vlrrestante = 0;
                double vlrDevido = 0;


              

                // Sets the shared receipt number to the same control code that the query below
                // filters on.
                clsObjetos.intNrCoo = CupomNaoFiscal.lngCdCtr.ToInt32();

                strBuild.Clear();

                // Loads the paid items of this non-fiscal receipt: same company, control code,
                // movement date, cash register and ST_CUPOM = 0. Each row is one paid invoice or
                // installment.
                strBuild.Append(" SELECT V_RECEBIMENTO_CREDIARIO.*");
                strBuild.Append(" FROM V_RECEBIMENTO_CREDIARIO");
                strBuild.Append(" WHERE CD_EMP = " + clsObjetos.intCdEmp);
                strBuild.Append(" AND CD_CTR = " + CupomNaoFiscal.lngCdCtr);
                strBuild.Append(" AND DT_CUPOM = " + MovimentoCaixa.sDtMovimento.PreparaData());
                strBuild.Append(" AND CD_CX = " + clsObjetos.intNrCaixa);
                strBuild.Append(" AND ST_CUPOM = 0 ");

                // With no rows nothing is printed and false is returned before any printer output.
                if (!clsObjetos.CN.getReg(ref dsRetorno, strBuild, 1))
                {
                    clsFuncoes.Critica("Debitos nao localizados para emitir comprovante de recebimento.");
                    return false;
                }


                
                // Pass 1 prints the client copy and pass 2 the company copy. Both use the same
                // rows, so the two copies carry identical figures.
                for (int i = 1; i <= 2; i++)
                {
                    builder.Clear();
                    // Totals are reset on every pass. Without the reset, the company copy would
                    // print twice the client copy's amounts.
                    vlrDevido = 0;
                    vlrTotalTitulo = 0;
                    vlrTotalDescontos = 0;
                    vlrPago = 0;
                    vlrjuros = 0;
                    vlrrestante = 0;


                    clsObjetos.intNrCoo = CupomNaoFiscal.lngCdCtr.ToInt32();

                    // Header fields such as branch, date, time and payment code are taken from the
                    // first row only.
                    DataRow rw = dsRetorno.Tables[0].Rows[0];

                    // The header is printed first, then the centered title block. Any ImprimeTexto
                    // failure aborts the method, possibly after part of a copy is already printed.
                    clsImpSoftwareBasico.ImprimeCabecalho();

                    // Imprimir resumo financeiro

                    builder.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                    builder.AppendLine();
                    builder.AppendLine("COMPROVANTE DE PAGAMENTO DE FATURA");
                    builder.AppendLine();

                    if (!clsObjetos.iECNF.ImprimeTexto(builder.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Center,0,false))
                    {
                        return false;
                    }
                    builder.Clear();

                    if (i == 1)
                    {
                        builder.AppendLine("1 VIA - CLIENTE");
                    }
                    else
                    {
                        builder.AppendLine("2 VIA - EMPRESA");

                    }
                    // Separator width follows the printer's column count, so the dash line spans
                    // one full printed line.
                    builder.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));

                    // The client code is zero-padded to ten digits, for example 42 becomes
                    // 0000000042.
                    builder.AppendLine("COD:" + intCodCli.Formatar("0000000000"));
                    builder.AppendLine("CLIENTE:" + strNomeCli.ToString());
                    builder.AppendLine("FILIAL:" + rw["cd_filial"].ToDouble().Formatar("0000"));
                    builder.AppendLine("OPERADOR DE CAIXA: " + MovimentoCaixa.sNomeOperador);
                    builder.AppendLine("DATA: " + rw["dt_cupom"].ToDate().FormatarData("dd/MM/yyyy"));
                    builder.AppendLine("HORA: " + rw["hr_cupom"].ToDate().FormatarData("HH:mm:ss"));


                    // With the simplified-receipt parameter off, each row gets its own detail
                    // block. With it on, the else branch only accumulates and only totals are
                    // printed.
                    if (!clsParametros.EMITE_COMP_PGTO_FATURA_SIMP)
                    {
                        builder.AppendLine();
                        builder.AppendLine("FATURAS PAGAS");
                        builder.AppendLine();

                        if (!clsObjetos.iECNF.ImprimeTexto(builder.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Center, 0, false))
                        {
                            return false;
                        }
                        builder.Clear();

                        foreach (DataRow dr in dsRetorno.Tables[0].Rows)
                        {
                            vlrTitulo = 0;

                            // tp_reg 0 marks an invoice row using FATURA_* columns. Any other
                            // value is an installment row using PARCELA_* columns.
                            if (dr["tp_reg"].ToDouble() == 0)
                            {               
                                // Per invoice: original value, value with interest, discount,
                                // credited amount (FATURA_VLR_CRED into vlrjuros) and interest
                                // (VLRJUROS into vlrrestante) are each summed.
                                vlrTotalTitulo += dr["VLR_ORIGINAL"].ToDouble();
                                vlrPago += dr["FATURA_VLR"].ToDouble();
                                vlrTotalDescontos += dr["VLR_DESC"].ToDouble();
                                vlrjuros += dr["FATURA_VLR_CRED"].ToDouble();
                                vlrrestante += dr["VLRJUROS"].ToDouble();
                                // The remaining balance is the value with interest minus the
                                // credited amount. For example, 120.00 − 80.00 = 40.00, which is
                                // also added to vlrDevido.
                                vlrTitulo = dr["FATURA_VLR"].ToDouble() - dr["FATURA_VLR_CRED"].ToDouble();
                                vlrDevido += vlrTitulo;

                                builder.AppendLine("FATURA: " + dr["NRFATURA"].ToString());
                                builder.AppendLine("VALOR PRINCIPAL: " + dr["VLR_ORIGINAL"].ToDouble().Formatar("N2"));
                                builder.AppendLine("VALOR COM JUROS: " + dr["FATURA_VLR"].ToDouble().Formatar("N2"));
                                builder.AppendLine("VALOR DESCONTO: " + dr["VLR_DESC"].ToDouble().Formatar("N2"));
                                // The paid amount shown is card plus cash from the row, not the
                                // credited column.
                                builder.AppendLine("VALOR PAGO: " + (dr["VLR_CARTAO"].ToDouble() + dr["VLR_DINH"].ToDouble()).Formatar("N2"));
                                
                                // Credit below principal plus interest means interest is still
                                // open. Example: principal 100, interest 20, credit 110 gives
                                // vlrPagto 10, so 10 of interest remains. Credit 90 gives vlrPagto
                                // −10, so all 20 remains. Credit of 120 or more prints the full 20
                                // as paid.
                                if (dr["FATURA_VLR_CRED"].ToDouble() < (dr["VLR_ORIGINAL"].ToDouble() + dr["VLRJUROS"].ToDouble()))
                                {
                                    double vlrPagto = dr["FATURA_VLR_CRED"].ToDouble() - dr["VLR_ORIGINAL"].ToDouble();
                                    double juros;
                                    if (vlrPagto > 0)
                                    {
                                        juros = dr["VLRJUROS"].ToDouble() - vlrPagto.ToDouble();
                                    }
                                    else
                                    {
                                        juros = dr["VLRJUROS"].ToDouble();
                                    }

                                    builder.AppendLine("JUROS RESTANTE: " + juros.Formatar("N2"));
                                }
                
                                else
                                {
                                    builder.AppendLine("JUROS PAGO: " + dr["VLRJUROS"].ToDouble().Formatar("N2"));
                                }
                                builder.AppendLine("VALOR RESTANTE: " + vlrTitulo.Formatar("N2"));

                                // Origin branch is zero-padded to two digits.
                                builder.AppendLine("ORIGEM TITULO FILIAL:" + dr["FILIAL_ORIGEM"].ToDouble().Formatar("00"));
                                builder.AppendLine("TITULO GERADO NO DIA: " + dr["DT_LANCTO"].ToDate().FormatarData("dd/MM/yyyy"));
                                builder.AppendLine("N° TITULO: " + dr["nrdoc"].ToString());
                                builder.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                            }
                            else
                            {
                                // For installments, PARCELA_VLR feeds both the principal and the
                                // with-interest sums, so those two lines print the same amount.
                                vlrTotalTitulo += dr["PARCELA_VLR"].ToDouble();
                                vlrPago += dr["PARCELA_VLR"].ToDouble();
                                vlrTotalDescontos += dr["VLR_DESC"].ToDouble();
                                vlrjuros += dr["PARCELA_VLR_CRED"].ToDouble();
                                vlrrestante += dr["VLRJUROS"].ToDouble();
                                vlrTitulo = dr["PARCELA_VLR"].ToDouble() - dr["PARCELA_VLR_CRED"].ToDouble();
                                vlrDevido += vlrTitulo;

                                builder.AppendLine("PARCELA: " + dr["PARCELA_ID"].ToString());
                                builder.AppendLine("VALOR PRINCIPAL: " + (dr["PARCELA_VLR"].ToDouble()).Formatar("N2"));
                                builder.AppendLine("VALOR COM JUROS: " + dr["PARCELA_VLR"].ToDouble().Formatar("N2"));
                                builder.AppendLine("VALOR DESCONTO: " + dr["VLR_DESC"].ToDouble().Formatar("N2"));
                                builder.AppendLine("VALOR PAGO: " + dr["PARCELA_VLR_CRED"].ToDouble().Formatar("N2"));

                                // With positive interest, the printed value is the gap between
                                // credit and interest either way. Credit 30 and interest 5 prints
                                // 25; credit 3 and interest 5 prints 2. Zero or negative interest
                                // prints VLRJUROS unchanged.
                                if (dr["VLRJUROS"].ToDouble() > 0)
                                {
                                    if(dr["PARCELA_VLR_CRED"].ToDouble() > dr["VLRJUROS"].ToDouble())
                                        builder.AppendLine("JUROS PAGO: " + (dr["PARCELA_VLR_CRED"].ToDouble() - dr["VLRJUROS"].ToDouble()).Formatar("N2"));
                                    else
                                    {
                                        builder.AppendLine("JUROS PAGO: " + (dr["VLRJUROS"].ToDouble() - dr["PARCELA_VLR_CRED"].ToDouble()).Formatar("N2"));
                                    }
                                }
                                else
                                {
                                    builder.AppendLine("JUROS PAGO: " + (dr["VLRJUROS"].ToDouble()).Formatar("N2"));
                                }

                                builder.AppendLine("VALOR RESTANTE: " + vlrTitulo.Formatar("N2"));
                                builder.AppendLine("ORIGEM TITULO FILIAL:" + dr["FILIAL_ORIGEM"].ToDouble().Formatar("00"));
                                builder.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                            }
                        }                    
                    }

                    else
                    {
                        // Simplified mode repeats the same per-type accumulation without detail
                        // lines, so its totals match the detailed copy.
                        foreach (DataRow dr in dsRetorno.Tables[0].Rows)
                        {
                            vlrTitulo = 0;

                            if (dr["tp_reg"].ToDouble() == 0)
                            {
                                vlrTotalTitulo += dr["VLR_ORIGINAL"].ToDouble();
                                vlrPago += dr["FATURA_VLR"].ToDouble();
                                vlrTotalDescontos += dr["VLR_DESC"].ToDouble();
                                vlrjuros += dr["FATURA_VLR_CRED"].ToDouble();
                                vlrrestante += dr["VLRJUROS"].ToDouble();
                                vlrTitulo = dr["FATURA_VLR"].ToDouble() - dr["FATURA_VLR_CRED"].ToDouble();
                                vlrDevido += vlrTitulo;
                            }

                            else
                            {
                                vlrTotalTitulo += dr["PARCELA_VLR"].ToDouble();
                                vlrPago += dr["PARCELA_VLR"].ToDouble();
                                vlrTotalDescontos += dr["VLR_DESC"].ToDouble();
                                vlrjuros += dr["PARCELA_VLR_CRED"].ToDouble();
                                vlrrestante += dr["VLRJUROS"].ToDouble();
                                vlrTitulo = dr["PARCELA_VLR"].ToDouble() - dr["PARCELA_VLR_CRED"].ToDouble();
                                vlrDevido += vlrTitulo;

                            }

                            

                        }


                    }

                    // TOTAL GERAL and VALOR FATURAS both print the original-value sum. The amount
                    // received prints vlrjuros (the summed credits), VALOR JUROS prints
                    // vlrrestante (the summed VLRJUROS), and VALOR RESTANTE prints vlrDevido.
                    builder.AppendLine("TOTAL GERAL:" + vlrTotalTitulo.ToDouble().Formatar("N2"));
                    builder.AppendLine("VALOR FATURAS:" + vlrTotalTitulo.ToDouble().Formatar("N2"));
                    builder.AppendLine("VALOR COM JUROS:" + vlrPago.ToDouble().Formatar("N2"));
                    builder.AppendLine("VALOR DESCONTOS:" + vlrTotalDescontos.ToDouble().Formatar("N2"));
                    builder.AppendLine("VALOR JUROS:" + vlrrestante.ToDouble().Formatar("N2"));
                    builder.AppendLine("VALOR RESTANTE:" + vlrDevido.ToDouble().Formatar("N2"));
                    builder.AppendLine("RECEBEMOS A IMPORTANCIA DE R$:" + vlrjuros.ToDouble().Formatar("N2"));
                    // The payment code comes from the first row, padded to ten digits. The
                    // protocol is the caller's hash, printed as given.
                    builder.AppendLine("COD.PGTO.:" + rw["cd_ctr_pgto"].ToDouble().Formatar("0000000000"));
                    builder.AppendLine("Protocolo.:" + strHashProtocolo);
                    builder.AppendLine("DATA DE EMISSAO:" + rw["dt_cupom"].ToDate().FormatarData("dd/MM/yyyy") + " " + rw["hr_cupom"].ToDate().FormatarData("HH:mm:ss"));

                    // Append rather than AppendLine keeps a trailing newline off the last
                    // separator.
                    builder.Append(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));

                    #region Impresssão de Recebimento Crediário

                    if (!String.IsNullOrEmpty(builder.ToString()))
                    {
                        // The body is printed left-aligned, then ImprimeRodape closes this copy
                        // before the next pass starts.
                        if (!clsObjetos.iECNF.ImprimeTexto(builder.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Left,0,false))
                        {
                            return false;
                        }

                        if (!clsImpSoftwareBasico.ImprimeRodape(false, false))
                        {
                            return false;
                        }
                    }
                    #endregion

                }
            }
            catch(Exception)
            {
                // Any exception, such as a missing column or a failed conversion, shows one
                // generic message and returns false. Anything already printed stays printed.
                clsFuncoes.Critica("Não foi possivel emitir comprovante de recebimento.");
                return false;
            }            
            // Reached only after both copies printed their body and footer.
            return true;
        }
        #endregion
    }
}
