using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using System;
using System.Data;
using System.Text;

namespace PDVNFCe.Fatura
{
    /// <summary>
    /// Implements iFaturas by running SQL and payment operations through clsObjetos.WsOrc, with
    /// customer notes and receipt data read from the local connection clsObjetos.CN.
    /// </summary>
    public class clsFaturasWS : iFaturas
    {

        #region Atributos

        // Define tipo da baixa, online ou pos venda.
        private enumTipoBaixaFat eTipoBaixaFatura = enumTipoBaixaFat.online;

        #endregion Atributos

        #region Construtor

        /// <summary>
        /// Holds no state beyond eTipoBaixaFatura, which starts as online and is never changed
        /// here, so TpBaixaFatura always reports online.
        /// </summary>
        public clsFaturasWS()
        {

        }

        #endregion Construtor

        #region Propriedades Publicas

        // Método chamado pela tela para obter Débito do Cliente Online do ERP
        /// <summary>
        /// Método chamado pela tela para obter Débito do Cliente Online do ERP/WS
        /// </summary>
        /// <param name="objFaturas">Objeto FAT_XML para armazenamento das Faturas</param>
        /// <param name="intCodCli">Código de Cliente</param>
        /// <returns>Retorna valor true para sucesso e false para erro na requisição</returns>
        public bool getFaturas(ref FAT_XML objFaturas, int intCodCli)
        {
            // Builds a FOR XML query over UFD_RC_DEB_CLI_PDV and sends it through
            // WsOrc.getConsultaSql; the returned rows are joined into one XML string and
            // deserialised into FAT_XML.
            var sbSql = new StringBuilder();
            var dtsFaturas = new DataSet();
            PDVNFCe.PersistenciaDB.Cliente objCli = new PDVNFCe.PersistenciaDB.Cliente(clsObjetos.CN);
            var xmlFaturas = string.Empty;
            var xmlStr = new StringBuilder();

            // Preenche a string de consulta na view local
            sbSql.Clear();
            // Each date and amount column that may be zero or negative goes through CASE so that
            // only positive values come back and everything else is 0.
            sbSql.Append(" SELECT NR_FATURA,CD_CLI, ");
            sbSql.Append(" CASE WHEN DT_LANCTO > 0 THEN DT_LANCTO ELSE 0 END DT_LANCTO, ");
            sbSql.Append(" CASE WHEN DT_FECHA > 0 THEN DT_FECHA ELSE 0 END DT_FECHA, ");
            sbSql.Append(" CASE WHEN DT_VENCTO> 0 THEN DT_VENCTO ELSE 0 END DT_VENCTO, ");
            sbSql.Append(" CASE WHEN DT_PRORROG > 0 THEN DT_PRORROG ELSE 0 END DT_PRORROG, ");
            sbSql.Append(" CASE WHEN DT_PAG > 0 THEN DT_PAG ELSE 0 END DT_PAG, ");
            sbSql.Append(" JUROS_PAGOS_ANT,JUROS_PAGOS_AMORT,PARCELA,VLR_LIQUIDO,VLR_ENCARGOS, ");
            sbSql.Append(" CASE WHEN VLR_TOTAL > 0 THEN VLR_TOTAL ELSE 0 END VLR_TOTAL,DS_TP_LANC, ");
            sbSql.Append(" CD_FILIAL,CD_RC_DEB,CD_CX,TP_REG,PARC_COM_PGTO,	");
            sbSql.Append(" CASE WHEN AMORT_JUROS > 0 THEN AMORT_JUROS ELSE 0 END AMORT_JUROS, ");
            sbSql.Append(" CASE WHEN VLR_DESC > 0 THEN VLR_DESC ELSE 0 END VLR_DESC,NR_DOC, ");
            // MOEDAS holds the XML returned per debit by UFD_RC_DEB_CLI_PDV_MOEDAS_XML and is
            // nested inside each RC_DEB element.
            sbSql.Append(" dbo.UFD_RC_DEB_CLI_PDV_MOEDAS_XML(cd_emp, cd_filial, cd_rc_deb) as MOEDAS, ");
            sbSql.Append(" PERC_DESC_PONTUAL,TP_PERC_DESC FROM ");
            // The company and customer codes are integers turned into text, so nothing but digits
            // goes into the SQL; the third argument is always 0.
            sbSql.Append(" UFD_RC_DEB_CLI_PDV (" + clsObjetos.intCdEmp.ToString() + "," + intCodCli.ToString() + "," + 0.ToString() + ") as FAT_XML ");
            // Only open debits whose net value is still above zero after rounding to two places
            // are listed, and each one becomes an RC_DEB element under the FAT_XML root.
            sbSql.Append(" WHERE round(VLR_LIQUIDO,2) > 0 FOR XML RAW ('RC_DEB') , ROOT('FAT_XML'), ELEMENTS ");

            // Chama a WS para retornar o Xml de faturas 
            if (clsObjetos.WsOrc.getConsultaSql(ref dtsFaturas, sbSql, -1))
            {
                // A large FOR XML result can be split across several rows of the first column, so
                // every row is appended in order before parsing.
                foreach (DataRow dr in dtsFaturas.Tables[0].Rows)
                {
                    xmlStr.Append(dr[0].ToString());
                }

                xmlFaturas = xmlStr.ToString();

                // Verifica se o Xml de faturas é valido.
                if (!clsFuncoes.ValidaFormatoXml(xmlFaturas))
                {
                    objFaturas = new FAT_XML();
                    objFaturas.FormatoXmlValido = false;
                    objFaturas.valorRetornado = xmlFaturas;
                    return true;
                }

                // Pega o XML de faturas retornado do WS e armazena o em um objeto
                objFaturas = clsFuncoes.FromXml<FAT_XML>(xmlFaturas);
                objFaturas.FormatoXmlValido = true;

                return true;
            }

            // This message appears whenever the service query fails, whatever the cause, including
            // a connection error.
            clsFuncoes.Informacao("Não existem débitos para este cliente.");

            return false;
        }

        /// <summary>
        /// Método chamado pela tela para obter Débito do Cliente Online do ERP/WS
        /// </summary>
        /// <param name="objDadosCrediarioCli">DataSet para armazenamento dos dados do cliente</param>
        /// <param name="intCodCliCred">Código do cliente para buscar débitos</param>
        /// <returns>Dados do cliente e débitos em dataset para exibição na tela de clientes Crediario</returns>
        public bool getDadosClienteCrediario(ref DataSet objDadosCrediarioCli, int intCodCliCred)
        {
            // Returns the V_RC_CLI_CREDIARIO rows for this company and customer as they are; on
            // success the caller's DataSet is replaced by the service result.
            var sbSql = new StringBuilder();
            var dtsDadosClientCrediario = new DataSet();
            PDVNFCe.PersistenciaDB.Cliente objCli = new PDVNFCe.PersistenciaDB.Cliente(clsObjetos.CN);

            // Preenche a string de consulta na view local
            sbSql.Append(" SELECT V_RC_CLI_CREDIARIO.*");
            sbSql.Append(" FROM V_RC_CLI_CREDIARIO");
            sbSql.Append(" WHERE CD_EMP = " + clsObjetos.intCdEmp.ToString());
            sbSql.Append(" AND CD_CLI = " + intCodCliCred.ToString());

            // Chama a WS para retornar os dados de clientes e faturas.
            if (clsObjetos.WsOrc.getConsultaSql(ref dtsDadosClientCrediario, sbSql, -1))
            {
                objDadosCrediarioCli = dtsDadosClientCrediario;
                return true;
            }

            clsFuncoes.Critica("Cliente não localizado como Crediario.");
            return false;
        }

        /// <summary>
        /// Reads the OBS note for the customer from the local RC_CLI table. Returns true only when
        /// the note is not blank after trimming; a blank note clears msgCliCred and returns false.
        /// </summary>
        public bool getDadosMensageCliente(ref string msgCliCred, int intCodCliCred)
        {
            var sbSql = new StringBuilder();
            var dtsDadosClientCrediario = new DataSet();

            // Preenche a string de consulta na tabela local
            sbSql.Append(" SELECT  obs from rc_cli");
            sbSql.Append(" WHERE CD_EMP = " + clsObjetos.intCdEmp.ToString());
            sbSql.Append(" AND CD_CLI = " + intCodCliCred.ToString());

            // Consulta a observação do cliente na base local.
            if (clsObjetos.CN.getReg(ref dtsDadosClientCrediario, sbSql, 1))
            {
                // getReg is asked for one row, and only row 0 is read.
                if (dtsDadosClientCrediario.Tables[0].Rows[0]["obs"].ToString().Trim().Length > 0)
                {
                    msgCliCred = dtsDadosClientCrediario.Tables[0].Rows[0]["obs"].ToString();
                    return true;
                }
                else
                {
                    msgCliCred = string.Empty;
                    return false;
                }
            }
            else
            {
                // When no RC_CLI record is found, msgCliCred is left as the caller set it; the
                // event is only logged and no message is shown.
                clsFuncoes.LogSistema("Cadastro do cliente na tabela RC_CLI não encontrado. Coluna da tabela RC_CLI utilizada para exibição da mensagem é : OBS.", false, false);
                return false;
            }
        }

        // Retorna o Tipo da baixa da fatura
        public enumTipoBaixaFat TpBaixaFatura
        {
            get
            {
                return eTipoBaixaFatura;
            }
        }

        /// <summary>
        /// Does nothing: the parameters are ignored, objJurosCli is not filled and the method
        /// always returns true.
        /// </summary>
        public bool getJurosCli(ref DataSet objJurosCli, int intCodCliCred, string vlrliquido,
                                string dtVencto, string dtprorrogacao, string dtpagamento,
                                double jurosPagosAnt, double jurosPagosAmort, double amortJuros)
        {
            return true;
        }

        // Dispara o método da WS que irá confirmar a baixa e debitar os valores pagos do cliente Cliente.
        /// <summary>
        /// Envia faturas selecionadas para confirmação de pagamento obtendo a numeração de cada fatura paga do ERP/WS
        /// </summary>
        /// <param name="objFaturasPagas">Resultado da Baixa de Faturas obtendo do WS os pagamentos efetivados.</param>
        /// <returns>Retorna valor true para obtenção de pagamentos feitos e false para erro na requisição</returns>
        public bool ConfirmaBaixaFatura(ref PDVNFCe.OrcSRV.faturaPaga objFaturasPagas)
        {
            // A timeout of -1 is passed, the same value used by the other service calls in this
            // class.
            return clsObjetos.WsOrc.ConfirmaBaixaFatura(ref objFaturasPagas, -1);
        }

        // Consulta a Baixa de faturas que foi efetuada.
        /// <summary>
        /// Consulta a Baixa de faturas que foi efetuada.
        /// </summary>
        /// <param name="objFaturasPagas">Resultado da Baixa de Faturas obtendo do WS os pagamentos efetivados.</param>
        /// <param name="intTimeout">Tempo para timeout da conexão com o Web Service</param>
        /// <param name="vlrTotalDebitos">Total dos Débitos a serem pagos.</param>
        /// <param name="vlrTotalPagto">Total pago dos débitos.</param>
        /// <param name="hashProtocolo">Hash Protocolo.</param>
        /// <returns></returns>
        public bool ConsultaBaixaFatura(ref PDVNFCe.OrcSRV.faturaPaga objFaturasPagas, int intTimeout = -1, double vlrTotalDebitos = 0, double vlrTotalPagto = 0, string hashProtocolo = "")
        {

            // The totals and hashProtocolo are passed to ConsultaFaturasPagas as they are; the
            // defaults 0 and empty string are used when the caller leaves them out.
            return clsObjetos.WsOrc.ConsultaFaturasPagas(ref objFaturasPagas, intTimeout, vlrTotalDebitos, vlrTotalPagto, hashProtocolo);
        }

        // Método chamado pela tela para Estornar pagamento de fatura
        /// <summary>
        /// Estorna o pagamento de faturas feitas
        /// </summary>
        /// <param name="sHashProtocolo">Hash Protocolo do Recebimento a ser cancelado.</param>
        /// <param name="sHistCancel">Histórico do cancelamento.</param>
        /// <returns>Retorna valor true se o cancelamento fio efetuado e false se não foi efetuado o cancelamento do recebimento.</returns>
        public bool EstornarBaixaFatura(string sHashProtocolo, string sHistCancel)
        {
            // The result of the service call is returned as it is; no receipt is printed and no
            // local data is changed here.
            return clsObjetos.WsOrc.EstornaBaixaFatura(sHashProtocolo, sHistCancel, -1);
        }

        /// <summary>
        /// Emite comprovante de recebimento de crediario.
        /// </summary>
        /// <param name="strHashProtocolo">Hash Protocolo da transação de pagamento.</param>
        /// <param name="intReimpressao">Parâmetro que define reimpressão de comprovante</param>
        /// <returns>True se comprovante for emitido e false se não foi emitido.</returns>
        public bool EmiteComprovanteRecebimento(int intCodCli, string strHashProtocolo, string strNomeCli, int intReimpressao, ref PDVNFCe.OrcSRV.faturaPaga objFaturasPagas)
        {
            // Prints two copies (customer and store) of the payment receipt. Any exception in
            // between is caught, shown to the operator and reported as false.
            try
            {
                var sbSql = new StringBuilder();

                double dblVlrSoma = 0;
                double dblVlrComJuros = 0;
                double dblVlrDesc = 0;
                double dblVlrFpgCred = 0;
                double dblVlrTotJuros = 0;
                double dblVlrRestante = 0;

                var sbCupomNaoFiscal = new StringBuilder();

                DataSet objDSRecPgto = new DataSet();

                // Consultar se cupom foi gerado junto do comprovante ou precisa ser gerado
                sbSql.Clear();
                sbSql.Append(" SELECT V_RECEBIMENTO_CREDIARIO.*");
                sbSql.Append(" FROM V_RECEBIMENTO_CREDIARIO");
                sbSql.Append(" WHERE CD_EMP = " + clsObjetos.intCdEmp.ToString());

                // A reprint looks up the receipt by payment control code. A new receipt instead
                // uses the current non-fiscal coupon, the cash movement date, this till and
                // ST_CUPOM = 0.
                if (intReimpressao == 1)
                {
                    sbSql.Append(" AND CD_CTR_PGTO = " + objFaturasPagas.cdCtrPgto.ToString());
                }
                else
                {
                    sbSql.Append(" AND CD_CTR = " + PersistenciaDB.CupomNaoFiscal.lngCdCtr.ToString());
                    sbSql.Append(" AND DT_CUPOM = " + PersistenciaDB.MovimentoCaixa.sDtMovimento.PreparaData());
                    sbSql.Append(" AND CD_CX = " + clsObjetos.intNrCaixa.ToString());
                    sbSql.Append(" AND ST_CUPOM = 0 ");
                }

                // If no row comes back, nothing is printed; every later step reads Rows[0] and
                // relies on at least one row being present.
                if (!clsObjetos.CN.getReg(ref objDSRecPgto, sbSql, 1))
                {
                    clsFuncoes.Critica("Debitos nao localizados para emitir comprovante de recebimento.");
                    return false;
                }

                // EMITIR VIA DO CLIENTE E EMPRESA
                var intQtdeVias = 2;

                // Every total is reset at the top of each pass so the store copy does not add its
                // amounts on top of the customer copy's.
                for (int i = 1; i <= intQtdeVias; i++)
                {

                    // Reiniciar Valores.
                    sbCupomNaoFiscal.Clear();
                    dblVlrSoma = 0;
                    dblVlrComJuros = 0;
                    dblVlrDesc = 0;
                    dblVlrFpgCred = 0;
                    dblVlrTotJuros = 0;
                    dblVlrRestante = 0;

                    // Move Cupom Para variável de numero do cupom
                    clsObjetos.intNrCoo = PersistenciaDB.CupomNaoFiscal.lngCdCtr.ToInt32();

                    if (intReimpressao == 1)
                    {
                        sbCupomNaoFiscal.AppendLine(new string('-', (int)clsObjetos.iECNF.getQtdeColImpressora()));
                        sbCupomNaoFiscal.AppendLine();
                        sbCupomNaoFiscal.AppendLine("REIMPRESSAO DE COMPROVANTE");
                        sbCupomNaoFiscal.AppendLine();
                        // A failed print ends the method with false right away; when that happens
                        // on the second pass, the customer copy has already been printed.
                        if (!clsObjetos.iECNF.ImprimeTexto(sbCupomNaoFiscal.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Center, 0, false, false)) return false;
                        sbCupomNaoFiscal.Clear();
                    }

                    sbCupomNaoFiscal.AppendLine(new string('-', (int)clsObjetos.iECNF.getQtdeColImpressora()));
                    sbCupomNaoFiscal.AppendLine();
                    sbCupomNaoFiscal.AppendLine("COMPROVANTE DE PAGAMENTO DE FATURA");
                    sbCupomNaoFiscal.AppendLine();
                    if (!clsObjetos.iECNF.ImprimeTexto(sbCupomNaoFiscal.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Center, 0, false, false)) return false;

                    sbCupomNaoFiscal.Clear();
                    if (i == 1)
                    {
                        sbCupomNaoFiscal.AppendLine("1 VIA - CLIENTE");
                    }
                    else
                    {
                        sbCupomNaoFiscal.AppendLine("2 VIA - EMPRESA");
                    }

                    sbCupomNaoFiscal.AppendLine(new string('-', (int)clsObjetos.iECNF.getQtdeColImpressora()));
                    sbCupomNaoFiscal.AppendLine("COD:" + intCodCli.Formatar("0000000000"));
                    sbCupomNaoFiscal.AppendLine("CLIENTE:" + strNomeCli.ToString());
                    sbCupomNaoFiscal.AppendLine("FILIAL:" + clsObjetos.intCdFilial.Formatar("0000"));
                    sbCupomNaoFiscal.AppendLine("OPERADOR DE CAIXA: " + PersistenciaDB.MovimentoCaixa.sNomeOperador);
                    sbCupomNaoFiscal.AppendLine("DATA: " + PersistenciaDB.MovimentoCaixa.sDtMovimento.ToDate().FormatarData("dd/MM/yyyy"));
                    sbCupomNaoFiscal.AppendLine("HORA: " + clsFuncoes.GetHora().ToDate().FormatarData("HH:mm:ss"));

                    // When the simplified-receipt parameter is off, every invoice or instalment is
                    // listed; when it is on, only the totals below are printed.
                    if (!clsParametros.EMITE_COMP_PGTO_FATURA_SIMP)
                    {
                        sbCupomNaoFiscal.AppendLine();
                        sbCupomNaoFiscal.AppendLine("FATURAS PAGAS");
                        sbCupomNaoFiscal.AppendLine();
                        if (!clsObjetos.iECNF.ImprimeTexto(sbCupomNaoFiscal.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Center, 0, false, false)) return false;

                        sbCupomNaoFiscal.Clear();

                        // Preenche os valores unitarios
                        foreach (DataRow drRecPgto in objDSRecPgto.Tables[0].Rows)
                        {
                            // tp_reg 0 rows use the FATURA_* columns and are labelled by invoice
                            // number; all other rows use PARCELA_* columns and are labelled by
                            // instalment ID.
                            if (drRecPgto["tp_reg"].ToDouble() == 0)
                            {
                                dblVlrSoma += drRecPgto["FATURA_VLR"].ToDouble();
                                dblVlrComJuros += drRecPgto["FATURA_VLR"].ToDouble();
                                dblVlrDesc += drRecPgto["VLR_DESC"].ToDouble();
                                dblVlrFpgCred += drRecPgto["FATURA_VLR_CRED"].ToDouble();
                                dblVlrTotJuros += drRecPgto["VLRJUROS"].ToDouble();
                                // Here the remaining amount adds value minus amount paid. For
                                // example, value 100.00 with 120.00 paid adds -20.00, the same as
                                // the per-line "VALOR RESTANTE" printed below.
                                if (drRecPgto["FATURA_VLR_CRED"].ToDouble() > drRecPgto["FATURA_VLR"].ToDouble())
                                {
                                    dblVlrRestante += drRecPgto["FATURA_VLR"].ToDouble() - drRecPgto["FATURA_VLR_CRED"].ToDouble();
                                }
                                else
                                {
                                    dblVlrRestante += drRecPgto["FATURA_VLR"].ToDouble() - drRecPgto["FATURA_VLR_CRED"].ToDouble();
                                }

                                // Imprimir valor nas faturas.
                                sbCupomNaoFiscal.AppendLine("FATURA: " + drRecPgto["nrfatura"].ToString());
                                sbCupomNaoFiscal.AppendLine("VALOR PRINCIPAL: " + drRecPgto["FATURA_VLR"].ToDouble().Formatar("N2"));
                                // "VALOR COM JUROS" prints the same principal value; the interest
                                // appears only on the "JUROS PAGO" line.
                                sbCupomNaoFiscal.AppendLine("VALOR COM JUROS: " + drRecPgto["FATURA_VLR"].ToDouble().Formatar("N2"));
                                sbCupomNaoFiscal.AppendLine("VALOR DESCONTO: " + drRecPgto["VLR_DESC"].ToDouble().Formatar("N2"));
                                sbCupomNaoFiscal.AppendLine("VALOR PAGO: " + drRecPgto["FATURA_VLR_CRED"].ToDouble().Formatar("N2"));

                                if (drRecPgto["VLRJUROS"].ToDouble() > 0)
                                {
                                    // When the amount paid does not exceed the interest, the
                                    // difference is printed. For example, interest 10.00 with 4.00
                                    // paid prints 6.00.
                                    if (drRecPgto["FATURA_VLR_CRED"].ToDouble() > drRecPgto["VLRJUROS"].ToDouble())
                                        sbCupomNaoFiscal.AppendLine("JUROS PAGO: " + drRecPgto["VLRJUROS"].ToDouble().Formatar("N2"));
                                    else
                                        sbCupomNaoFiscal.AppendLine("JUROS PAGO: " + (drRecPgto["VLRJUROS"].ToDouble() - drRecPgto["FATURA_VLR_CRED"].ToDouble()).Formatar("N2"));
                                }
                                else
                                    sbCupomNaoFiscal.AppendLine("JUROS PAGO: " + drRecPgto["VLRJUROS"].ToDouble().Formatar("N2"));

                                sbCupomNaoFiscal.AppendLine("VALOR RESTANTE: " + (drRecPgto["FATURA_VLR"].ToDouble() - drRecPgto["FATURA_VLR_CRED"].ToDouble()).Formatar("N2"));
                                sbCupomNaoFiscal.AppendLine("ORIGEM TITULO FILIAL:" + drRecPgto["FILIAL_ORIGEM"].ToDouble().Formatar("00"));
                                sbCupomNaoFiscal.AppendLine(new string('-', (int)clsObjetos.iECNF.getQtdeColImpressora()));
                            }
                            else
                            {
                                // Each amount is rounded to two places through N2 formatting
                                // before it is added, so these totals can differ by cents from the
                                // unrounded sums on tp_reg 0 rows. Whether the round trip works
                                // depends on the current culture's number format.
                                dblVlrSoma += drRecPgto["PARCELA_VLR"].ToDouble().Formatar("N2").ToDouble();
                                dblVlrComJuros += drRecPgto["PARCELA_VLR"].ToDouble().Formatar("N2").ToDouble();
                                dblVlrDesc += drRecPgto["VLR_DESC"].ToDouble().Formatar("N2").ToDouble();
                                dblVlrFpgCred += drRecPgto["PARCELA_VLR_CRED"].ToDouble().Formatar("N2").ToDouble();
                                dblVlrTotJuros += drRecPgto["VLRJUROS"].ToDouble().Formatar("N2").ToDouble();
                                // Both branches compute value minus paid, so overpayment on an
                                // instalment reduces the remaining total, as in the tp_reg 0 case
                                // above.
                                if (drRecPgto["PARCELA_VLR_CRED"].ToDouble() > drRecPgto["PARCELA_VLR"].ToDouble())
                                {
                                    dblVlrRestante += drRecPgto["PARCELA_VLR"].ToDouble() - drRecPgto["PARCELA_VLR_CRED"].ToDouble();
                                }
                                else
                                {
                                    dblVlrRestante += drRecPgto["PARCELA_VLR"].ToDouble() - drRecPgto["PARCELA_VLR_CRED"].ToDouble();
                                }

                                // Imprimir valor nas parcelas.
                                sbCupomNaoFiscal.AppendLine("PARCELA: " + drRecPgto["PARCELA_ID"].ToString());
                                sbCupomNaoFiscal.AppendLine("VALOR PRINCIPAL: " + drRecPgto["PARCELA_VLR"].ToDouble().Formatar("N2"));
                                sbCupomNaoFiscal.AppendLine("VALOR COM JUROS: " + drRecPgto["PARCELA_VLR"].ToDouble().Formatar("N2"));
                                sbCupomNaoFiscal.AppendLine("VALOR DESCONTO: " + drRecPgto["VLR_DESC"].ToDouble().Formatar("N2"));
                                sbCupomNaoFiscal.AppendLine("VALOR PAGO: " + drRecPgto["PARCELA_VLR_CRED"].ToDouble().Formatar("N2"));

                                if (drRecPgto["VLRJUROS"].ToDouble() > 0)
                                {
                                    if (drRecPgto["PARCELA_VLR_CRED"].ToDouble() > drRecPgto["VLRJUROS"].ToDouble())
                                        sbCupomNaoFiscal.AppendLine("JUROS PAGO: " + drRecPgto["VLRJUROS"].ToDouble().Formatar("N2"));
                                    else
                                        sbCupomNaoFiscal.AppendLine("JUROS PAGO: " + (drRecPgto["VLRJUROS"].ToDouble() - drRecPgto["PARCELA_VLR_CRED"].ToDouble()).Formatar("N2"));
                                }
                                else
                                    sbCupomNaoFiscal.AppendLine("JUROS PAGO: " + drRecPgto["VLRJUROS"].ToDouble().Formatar("N2"));

                                sbCupomNaoFiscal.AppendLine("VALOR RESTANTE: " + (drRecPgto["PARCELA_VLR"].ToDouble() - drRecPgto["PARCELA_VLR_CRED"].ToDouble()).Formatar("N2"));
                                sbCupomNaoFiscal.AppendLine("ORIGEM TITULO FILIAL:" + drRecPgto["FILIAL_ORIGEM"].ToDouble().Formatar("00"));
                                sbCupomNaoFiscal.AppendLine(new string('-', (int)clsObjetos.iECNF.getQtdeColImpressora()));
                            }
                        }

                    }
                    else // Preenche os valores totais
                    {
                        // In the simplified receipt the remaining amount is always value minus
                        // paid, so it can be negative, the same as on the itemised tp_reg 0
                        // path.
                        foreach (DataRow drRecPgto in objDSRecPgto.Tables[0].Rows)
                        {
                            if (drRecPgto["tp_reg"].ToDouble() == 0)
                            {
                                dblVlrSoma += drRecPgto["FATURA_VLR"].ToDouble();
                                dblVlrComJuros += drRecPgto["FATURA_VLR"].ToDouble();
                                dblVlrDesc += drRecPgto["VLR_DESC"].ToDouble();
                                dblVlrFpgCred += drRecPgto["FATURA_VLR_CRED"].ToDouble();
                                dblVlrTotJuros += drRecPgto["VLRJUROS"].ToDouble();
                                dblVlrRestante += drRecPgto["FATURA_VLR"].ToDouble() - drRecPgto["FATURA_VLR_CRED"].ToDouble();
                            }
                            else
                            {
                                dblVlrSoma += drRecPgto["PARCELA_VLR"].ToDouble();
                                dblVlrComJuros += drRecPgto["PARCELA_VLR"].ToDouble();
                                dblVlrDesc += drRecPgto["VLR_DESC"].ToDouble();
                                dblVlrFpgCred += drRecPgto["PARCELA_VLR_CRED"].ToDouble();
                                dblVlrTotJuros += drRecPgto["VLRJUROS"].ToDouble();
                                dblVlrRestante += drRecPgto["PARCELA_VLR"].ToDouble() - drRecPgto["PARCELA_VLR_CRED"].ToDouble();
                            }
                        }
                    }

                    // "TOTAL GERAL" and "VALOR FATURAS" both print dblVlrSoma, and "VALOR COM
                    // JUROS" holds the same principal sum.
                    sbCupomNaoFiscal.AppendLine("TOTAL GERAL: " + dblVlrSoma.ToDouble().Formatar("N2"));
                    sbCupomNaoFiscal.AppendLine("VALOR FATURAS: " + dblVlrSoma.ToDouble().Formatar("N2"));
                    sbCupomNaoFiscal.AppendLine("VALOR COM JUROS: " + dblVlrComJuros.ToDouble().Formatar("N2"));
                    sbCupomNaoFiscal.AppendLine("VALOR DESCONTOS: " + dblVlrDesc.ToDouble().Formatar("N2"));
                    sbCupomNaoFiscal.AppendLine("VALOR JUROS: " + dblVlrTotJuros.ToDouble().Formatar("N2"));
                    sbCupomNaoFiscal.AppendLine("VALOR RESTANTE: " + dblVlrRestante.ToDouble().Formatar("N2"));
                    // The amount received is taken from vlr_tot_cupom on the first row only, not
                    // from the totals added up above.
                    sbCupomNaoFiscal.AppendLine("RECEBEMOS A IMPORTANCIA DE R$: " + objDSRecPgto.Tables[0].Rows[0]["vlr_tot_cupom"].ToDouble().Formatar("N2"));
                    clsFuncoes.LogSistema("*************RECEBEMOS A IMPORTANCIA*************" +
                                            "\n\rvlr_tot_cupom: " + objDSRecPgto.Tables[0].Rows[0]["vlr_tot_cupom"].ToDouble().Formatar("N2") +
                                            "\n\rvlr_pago: " + objDSRecPgto.Tables[0].Rows[0]["vlr_pago"].ToDouble().Formatar("N2") +
                                            "\n\rvlr_pago_parc: " + objDSRecPgto.Tables[0].Rows[0]["vlr_pago_parc"].ToDouble().Formatar("N2") +
                                            "\n\rparcela_vlr_cred: " + objDSRecPgto.Tables[0].Rows[0]["parcela_vlr_cred"].ToDouble().Formatar("N2"), false, false);

                    sbCupomNaoFiscal.AppendLine("COD.PGTO.: " + objFaturasPagas.cdCtrPgto.ToString());
                    // The protocol passed by the caller takes precedence; when it is empty, the
                    // first row's hash_protocolo is printed instead.
                    if (strHashProtocolo != "")
                    {
                        sbCupomNaoFiscal.AppendLine("Protocolo.: " + strHashProtocolo);
                    }
                    else
                    {
                        sbCupomNaoFiscal.AppendLine("Protocolo.: " + objDSRecPgto.Tables[0].Rows[0]["hash_protocolo"]?.ToString());
                    }

                    sbCupomNaoFiscal.AppendLine("DATA DE EMISSAO: " + PersistenciaDB.MovimentoCaixa.sDtMovimento.ToDate().FormatarData("dd/MM/yyyy") + " " + clsFuncoes.GetHora().ToDate().FormatarData("HH:mm:ss"));
                    sbCupomNaoFiscal.Append(new string('-', (int)clsObjetos.iECNF.getQtdeColImpressora()));
                    if (!clsObjetos.iECNF.ImprimeTexto(sbCupomNaoFiscal.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Left, 0, false, false)) return false;

                    // Imprime Rodape.
                    if (!ECNFs.clsImpSoftwareBasico.ImprimeRodape(false, false, 0, 0, false)) return false;
                }
            }
            catch (Exception)
            {
                clsFuncoes.Critica("Não foi possivel emitir comprovante de recebimento.");
                return false;
            }

            return true;
        }

        #endregion Propriedades Publicas

    }
}
