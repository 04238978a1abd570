/*
 * Sends sales, sale reversals and customer look-ups to the Marka loyalty SOAP service and writes
 * the answers back into the PDV's shared state. Each public operation builds a SOAP envelope with
 * one of the private Soap* builders, which all embed the login block prepared in the constructor.
 * It then posts the envelope through EnviaWS, which returns only the <return> element of the reply
 * as a string. Callers reload that string into an XmlDocument and count the call as successful
 * only when return/msgerro reads "OK", ignoring case. Customer balances land in static fields of
 * clsObjetos, and sale confirmation is recorded in the envio_marka column of the PDV_VD row for
 * Venda.lngCdVd.
 */
using System;
using System.Data;
using System.Xml;
using System.Text;
using System.IO;
using System.Net;

using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;

namespace PDVNFCe.WS
{
    /// <summary>
    /// Each instance reads the login parameters once, at construction, so a change to clsParametros
    /// takes effect only for instances created afterwards.
    /// </summary>
    public class clsMarkaSRV
    {
        private string MsgErro = string.Empty;
        /// <summary>
        /// Login block spliced verbatim into the dadosLogin element of every envelope; it is a run
        /// of sibling elements with no root of its own.
        /// </summary>
        private string strDadosLogin = string.Empty;

        /// <summary>
        /// Builds the login block in the order login, senha, idloja, idmaquina, idcliente;
        /// idmaquina is always the literal "orcamento". The parameter values are concatenated
        /// without escaping, so they must already be valid XML text or the later LoadXml of each
        /// envelope throws.
        /// </summary>
        public clsMarkaSRV()
        {
            strDadosLogin = string.Empty;
            strDadosLogin = strDadosLogin + "<login>" + clsParametros.ID_LOGIN_MARKA + "</login>";
            strDadosLogin = strDadosLogin + "<senha>" + clsParametros.SENHA_LOGIN_MARKA + "</senha>";
            strDadosLogin = strDadosLogin + "<idloja>" + clsParametros.ID_FILIAL_MARKA + "</idloja>";
            strDadosLogin = strDadosLogin + "<idmaquina>orcamento</idmaquina>";
            strDadosLogin = strDadosLogin + "<idcliente>" + clsParametros.ID_EMP_MARKA + "</idcliente>";
        }

        /// <summary>
        /// Probes the service with a look-up for CPF "0" and reports whether it answered msgerro
        /// OK. It has no try/catch, so a network failure or an unparsable reply surfaces as an
        /// exception; when called from BuscaPontosFidelidadeMarka, that method's own handler
        /// catches it.
        /// </summary>
        public bool ConsultaDisponibilidadeMarka()
        {
                var soapEnvelopeXml = SoapConsultaCadastroPorCPF("0");
                var doc = new XmlDocument();
                String strRetorno = string.Empty;

                strRetorno = EnviaWS(soapEnvelopeXml, "ConsultaCadastroPorCPF");
                doc.LoadXml(strRetorno);

                // SelectSingleNode("return") works from the document root because EnviaWS hands
                // back just the <return> element.
                if (doc.SelectSingleNode("return").SelectSingleNode("msgerro").InnerText.ToUpper() != "OK")
                {
                    return false;
                }

                return true; 
        }

        /// <summary>
        /// Resolves the customer's CPF locally, asks the service for that CPF's balances and stores
        /// them in clsObjetos.sCgcCpfMarka, strsaldoMarka, strsaldoresgateMarka, sCartaoMarka and
        /// strRetorno. CodouCartaoFidel is a loyalty card number when sTipoConsultaCliente is
        /// TpConsPorCartao, otherwise a customer code. On the database and service failure paths
        /// the shared fields are reset to empty or "0" and strRetorno to false; the two early
        /// returns and the exception path leave them untouched. Every failure returns false.
        /// </summary>
        public bool BuscaPontosFidelidadeMarka(string CodouCartaoFidel, enumTpConsFidel sTipoConsultaCliente)
        {
            Boolean bRetorno;

            try
            {
                bRetorno = false;
                StringBuilder sSql = new StringBuilder();
                DataSet TmpdData = new DataSet();

                var soapEnvelopeXml = new XmlDocument();

                Cliente _ClsCliente= new Cliente(clsObjetos.CN);
                if (sTipoConsultaCliente == enumTpConsFidel.TpConsPorCdCli)
                {
                    // A customer code equal to the one from GetClienteConsFinal is never looked
                    // up: the method returns false silently, with no message and no network call.
                    if (PDVNFCe.Basicos.ExtensionMethods.ToLong(CodouCartaoFidel) == _ClsCliente.GetClienteConsFinal())
                    {
                        return false;
                    }
                }

                // The availability probe runs before the database query, so an unreachable service
                // gets its own message and no customer data is read.
                if (!ConsultaDisponibilidadeMarka())
                {
                    clsFuncoes.Critica("Não foi possivel conectar com os servidores do MARKA para consultar saldo de descontos.");
                    return false;
                }


                sSql.Clear();
                sSql.Append(" SELECT RC_CLI.CGC_CPF");
                if (sTipoConsultaCliente == enumTpConsFidel.TpConsPorCartao)
                {
                    sSql.Append(" FROM RC_CLI, RC_CLI_FIDELI_CARTAO");
                    sSql.Append(" WHERE RC_CLI.CD_EMP = RC_CLI_FIDELI_CARTAO.CD_EMP");
                    sSql.Append(" AND RC_CLI.CD_CLI = RC_CLI_FIDELI_CARTAO.CD_CLI");
                    sSql.Append(" AND RC_CLI.CD_EMP = " + clsObjetos.intCdEmp.ToString());
                    // The card number is embedded as a quoted SQL literal with single quotes
                    // doubled; for example, 12'3 is sent as '12''3'. A null card becomes an empty
                    // string and so matches only an empty NR_CARTAO.
                    sSql.Append(" AND RC_CLI_FIDELI_CARTAO.NR_CARTAO = '" + (CodouCartaoFidel ?? string.Empty).Replace("'", "''") + "'");
                }
                else
                {
                    sSql.Append(" FROM RC_CLI");
                    sSql.Append(" WHERE RC_CLI.CD_EMP = " + clsObjetos.intCdEmp.ToString());
                    // The customer code is converted with ToLong before concatenation, so only its
                    // numeric value reaches the SQL text.
                    sSql.Append(" AND RC_CLI.CD_CLI = " + PDVNFCe.Basicos.ExtensionMethods.ToLong(CodouCartaoFidel).ToString());
                }


                // Only CGC_CPF from the first returned row is used; SoapConsultaCadastroPorCPF
                // later passes it through clsFuncoes.LimpaNumeros.
                if (!clsObjetos.CN.getReg(ref TmpdData, sSql, 1))
                {
                    clsFuncoes.Critica("Não foi possivel identificar o cliente para o MARKA.");
                    clsObjetos.sCgcCpfMarka = string.Empty;
                    clsObjetos.strsaldoMarka = "0";
                    clsObjetos.strsaldoresgateMarka = "0";
                    clsObjetos.sCartaoMarka = "0";
                    clsObjetos.strRetorno = false;
                    clsFuncoes.LogSistema("Finalizado consulta dados cliente marka", false, false);
                    return false;
                }

                clsFuncoes.LogSistema("Iniciando Consulta Cliente Marka.", false, false);
                soapEnvelopeXml = SoapConsultaCadastroPorCPF(TmpdData.Tables[0].Rows[0]["CGC_CPF"].ToString());
                var doc = new XmlDocument();
                String strRetorno = string.Empty;

                strRetorno = EnviaWS(soapEnvelopeXml, "ConsultaCadastroPorCPF");
                doc.LoadXml(strRetorno);
                clsFuncoes.LogSistema("Carregando Dados Saldo Marka.", false, false);
                if (doc.SelectSingleNode("return").SelectSingleNode("msgerro").InnerText.ToUpper() != "OK")
                {
                    clsObjetos.sCgcCpfMarka = string.Empty;
                    clsObjetos.strsaldoMarka = "0";
                    clsObjetos.strsaldoresgateMarka = "0";
                    clsObjetos.sCartaoMarka = "0";
                    clsObjetos.strRetorno = false;
                    // The service's own msgerro text is appended to the message shown to the
                    // operator.
                    clsFuncoes.Critica("Problemas ao enviar consulta cliente marka.\nErro: " + doc.SelectSingleNode("return").SelectSingleNode("msgerro").InnerText);
                    return false;
                }

                // Balances are stored as the raw strings returned by the service; no numeric
                // parsing happens here.
                clsObjetos.sCgcCpfMarka = doc.SelectSingleNode("return").SelectSingleNode("cpf").InnerText;
                clsObjetos.strsaldoMarka = doc.SelectSingleNode("return").SelectSingleNode("saldo").InnerText;
                clsObjetos.strsaldoresgateMarka = doc.SelectSingleNode("return").SelectSingleNode("saldoresgate").InnerText;
                clsObjetos.sCartaoMarka = doc.SelectSingleNode("return").SelectSingleNode("cartao").InnerText;
                clsObjetos.strRetorno = true;

                clsFuncoes.LogSistema("Finalizado consulta dados cliente marka", false, false);

                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Problemas ao enviar consulta cliente marka.\n" + ex.Message);
                return false;
            }            
        }


        /// <summary>
        /// Reads the current sale (Venda.lngCdVd for the shared company and branch) and builds the
        /// InserirVenda payload: one vendaitem per returned row, plus sale totals and computed
        /// points. It posts the payload and records the outcome in PDV_VD.envio_marka: 1 when the
        /// service answered OK and any redeemed value was stored, 0 when the service rejected the
        /// sale. After a rejection the method still returns true if the flag update worked, so its
        /// result reflects the local bookkeeping. False comes from an empty sale query, a failed
        /// voucher registration, a failed flag update or any exception.
        /// </summary>
        public bool AdicionaVendaMarka()
        {
            try
            {
                Venda _ClsVenda = new Venda(clsObjetos.CN);
                StringBuilder oSql = new StringBuilder();
                StringBuilder sbVendaMarka = new StringBuilder();
                StringBuilder sbItensVendaMarka = new StringBuilder();
                DataSet ds = new DataSet();
                Double dValRateioTicket = 0;
                Double dValLiqItem = 0;
                Double dPts = 0;
                String sPts = String.Empty;
                String strnaopontuar = String.Empty;
                Boolean bRetorno = true;
                int intITemSequencial = 0;

                // Each row carries one product's summed quantity and net value, with the sale
                // columns repeated. vlr_it is the net unit price rounded to two places; for
                // example, 3 units totalling 10.00 give 3.33. Because GROUP BY also lists qt_it,
                // vlr_liq_it, vlr_it and qtde_ponto_fidel, lines of one product are merged only
                // when those columns match.
                oSql.Append(" SELECT pdv_vd_it.cd_prod, sum(pdv_vd_it.qt_it) as qt_it, sum(pdv_vd_it.vlr_liq_it) as vlr_liq_it, round(sum(pdv_vd_it.vlr_liq_it) / sum(pdv_vd_it.qt_it),2) as vlr_it,");
                oSql.Append("     est_prod.ds_prod, max(pdv_vd_it.cd_vend) as cd_vend, pdv_vd.nr_autorizacao_marka,");
                oSql.Append("     pdv_vd.nr_ecf, pdv_vd.vlr_liq_vd, pdv_vd.vlr_tickets, pdv_vd_it.qtde_ponto_fidel,");
                oSql.Append("     pdv_vd.dt_vd, pdv_vd.vlr_dinh, pdv_vd.vlr_dup, pdv_vd.vlr_conv, pdv_vd.vlr_chqs, pdv_vd.vlr_cartao, pdv_vd.nr_cartao_marka");
                oSql.Append(" FROM pdv_vd");
                oSql.Append("     INNER JOIN pdv_vd_it");
                oSql.Append("         ON pdv_vd.cd_emp = pdv_vd_it.cd_emp");
                oSql.Append("         AND pdv_vd.cd_filial = pdv_vd_it.cd_filial");
                oSql.Append("         AND pdv_vd.cd_vd = pdv_vd_it.cd_vd");
                oSql.Append("     INNER JOIN est_prod");
                oSql.Append("         ON pdv_vd_it.cd_emp = est_prod.cd_emp");
                oSql.Append("         AND pdv_vd_it.cd_prod = est_prod.cd_prod");
                oSql.Append(" WHERE pdv_vd.cd_emp = " + clsObjetos.intCdEmp.ToString());
                oSql.Append("     AND pdv_vd.cd_filial = " + clsObjetos.intCdFilial.ToString());
                oSql.Append("     AND pdv_vd.cd_vd = " + Venda.lngCdVd.ToString());
                oSql.Append(" GROUP BY pdv_vd_it.cd_prod, pdv_vd_it.qt_it, pdv_vd_it.vlr_liq_it, pdv_vd_it.qtde_ponto_fidel, pdv_vd_it.vlr_it,");
                oSql.Append("     est_prod.ds_prod, pdv_vd.nr_autorizacao_marka, pdv_vd.nr_ecf, pdv_vd.vlr_liq_vd, pdv_vd.vlr_tickets,");
                oSql.Append("     pdv_vd.dt_vd, pdv_vd.vlr_dinh, pdv_vd.vlr_dup, pdv_vd.vlr_conv, pdv_vd.vlr_chqs, pdv_vd.vlr_cartao, pdv_vd.nr_cartao_marka");

                if (!clsObjetos.CN.getReg(ref ds, oSql, 1))
                {
                    clsFuncoes.Critica("Não foi possível retornar dados do cupom para inserir venda marka.");
                    return false;
                }

                // Sale values (redeemed amount, card, totals, payment columns, authorisation
                // number) are read from the first row, since they repeat in every row.
                DataRow dtrLinha = ds.Tables[0].Rows[0];

                // dValRateioTicket is the redeemed value still to be taken off scoring items; it
                // shrinks as items, in row order, absorb it.
                if (dtrLinha["vlr_tickets"].ToDouble() > 0)
                {
                    dValRateioTicket = dtrLinha["vlr_tickets"].ToDouble();
                }
                else
                {
                    dValRateioTicket = 0;
                }

                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    intITemSequencial += 1;

                    dValLiqItem = row["vlr_liq_it"].ToDouble();

                    // qtde_ponto_fidel is the item value that earns one point. Zero marks a
                    // non-scoring item: such items earn no points and do not consume the redeemed
                    // value.
                    if (Convert.ToInt32(row["qtde_ponto_fidel"]) != 0)
                    {
                        if (dValRateioTicket > 0)
                        {
                            // Worked example with 30.00 redeemed: an item of 20.00 drops to 0
                            // (20-30, clamped) and leaves 10.00 to spread. A following item of
                            // 50.00 becomes 40.00, and the remainder drops to 0 (10-50, clamped).
                            dValLiqItem = Math.Round((dValLiqItem - dValRateioTicket), 2);
                            dValRateioTicket = Math.Round((dValRateioTicket - row["vlr_liq_it"].ToDouble()), 2);
                            if (dValLiqItem < 0)
                            {
                                dValLiqItem = 0;
                            }

                            if (dValRateioTicket < 0)
                            {
                                dValRateioTicket = 0;
                            }
                        }

                        if (dValLiqItem > 0)
                        {
                            // Points accumulate across items without rounding; for example, 40.00
                            // with qtde_ponto_fidel 10 adds 4. sPts stays empty when no item
                            // scores, and pontostotal is then sent empty.
                            dPts = dPts + (dValLiqItem / (row["qtde_ponto_fidel"].ToDouble()));
                            sPts = dPts.ToString();
                            strnaopontuar = string.Empty;
                        }
                        else
                        {
                            strnaopontuar = "1";
                        }
                    }
                    else
                    {
                        strnaopontuar = "1";
                    }

                    // Only the product description is escaped for XML. AppendFormat formats the
                    // numeric values with the current culture, so the decimal separator follows
                    // the machine's regional settings.
                    sbItensVendaMarka.AppendFormat(@"<vendaitem>
                                               <id_item>{0}</id_item>
                                               <produto>{1}</produto>
                                               <codigoproduto>{2}</codigoproduto>
                                               <quantidade>{3}</quantidade>
                                               <valor>{4}</valor>
                                               <naopontuar>{5}</naopontuar>
                                           </vendaitem>", intITemSequencial, System.Security.SecurityElement.Escape(row["ds_prod"].ToString()), row["cd_prod"].ToLong(), row["qt_it"].ToDouble(), row["vlr_it"].ToDouble(), strnaopontuar);

                }

                // The sale elements follow the items block in a fixed order. The sale-level
                // naopontuar repeats the value left by the last item in the loop.
                sbVendaMarka.Append("<items>" + sbItensVendaMarka.ToString() + "</items>");
                // id_vendapdv is the sale's nr_autorizacao_marka; EstornaVendaMarka sends its
                // argument in an element of the same name.
                sbVendaMarka.AppendFormat("<id_vendapdv>{0}</id_vendapdv>", dtrLinha["nr_autorizacao_marka"].ToString());
                sbVendaMarka.AppendFormat("<datahora>{0}</datahora>", clsFuncoes.GetDataHora(0).Formatar("yyyy-MM-dd HH:mm:ss"));
                if (dtrLinha["nr_cartao_marka"].ToString().Length > 0)
                {
                    sbVendaMarka.AppendFormat("<cartao>{0}</cartao>", dtrLinha["nr_cartao_marka"].ToString());
                }
                else
                {
                    sbVendaMarka.AppendFormat("<cartao>0</cartao>");
                }
                sbVendaMarka.AppendFormat("<valortotal>{0}</valortotal>", dtrLinha["vlr_liq_vd"].ToDouble());
                if (dtrLinha["vlr_tickets"].ToDouble() > 0)
                {
                    sbVendaMarka.AppendFormat("<valor_resgate>{0}</valor_resgate>", dtrLinha["vlr_tickets"].ToDouble());
                }
                else
                {
                    sbVendaMarka.AppendFormat("<valor_resgate>0</valor_resgate>");
                }
                sbVendaMarka.AppendFormat("<cupom>{0}</cupom>", dtrLinha["nr_ecf"].ToString());
                // Only one payment form is reported: the first positive one in the order cash,
                // card, cheque, convenio, redeemed tickets, duplicata. For example, cash 0, card
                // 50.00 and tickets 30.00 give Cartao. When all are zero, no formapagamento
                // element is written.
                if (dtrLinha["vlr_dinh"].ToDouble() > 0)
                {
                    sbVendaMarka.Append("<formapagamento>Dinheiro</formapagamento>");
                }
                else if (dtrLinha["vlr_cartao"].ToDouble() > 0)
                {
                    sbVendaMarka.Append("<formapagamento>Cartao</formapagamento>");
                }
                else if (dtrLinha["vlr_chqs"].ToDouble() > 0)
                {
                    sbVendaMarka.Append("<formapagamento>Cheque</formapagamento>");
                }
                else if (dtrLinha["vlr_conv"].ToDouble() > 0)
                {
                    sbVendaMarka.Append("<formapagamento>Convenio</formapagamento>");
                }
                else if (dtrLinha["vlr_tickets"].ToDouble() > 0)
                {
                    sbVendaMarka.Append("<formapagamento>Cartao Marka</formapagamento>");
                }
                else if (dtrLinha["vlr_dup"].ToDouble() > 0)
                {
                    sbVendaMarka.Append("<formapagamento>Duplicata</formapagamento>");
                }
                sbVendaMarka.Append("<cartaoamigo></cartaoamigo>");
                sbVendaMarka.Append("<pontosextras>0.00</pontosextras>");
                sbVendaMarka.AppendFormat("<naopontuar>{0}</naopontuar>", strnaopontuar);
                sbVendaMarka.AppendFormat("<pontostotal>{0}</pontostotal>", sPts);
                // codatendente is the cd_vend of the first row, the highest salesperson code
                // recorded for that product. codvendedor is the logged-in cashier's user code from
                // MovimentoCaixa.
                sbVendaMarka.AppendFormat("<codatendente>{0}</codatendente>", dtrLinha["cd_vend"].ToString());
                sbVendaMarka.AppendFormat("<codvendedor>{0}</codvendedor>", MovimentoCaixa.lngCdUsu);

                var soapEnvelopeXml = SoapInserirVenda(sbVendaMarka.ToString());
                var doc = new XmlDocument();
                String strRetorno = string.Empty;

                strRetorno = EnviaWS(soapEnvelopeXml, "InserirVenda");
                doc.LoadXml(strRetorno);

                // On OK with a redeemed amount, the voucher is registered locally before the
                // receipt text is printed. If registration fails, the method returns false at once
                // and envio_marka is not touched.
                if (doc.SelectSingleNode("return").SelectSingleNode("msgerro").InnerText.ToUpper() == "OK")
                {
                    if (dtrLinha["vlr_tickets"].ToDouble() > 0)
                    {
                        if (!_ClsVenda.AdicionaValeComprasMarka(Venda.lngCdVd, 0, dtrLinha["vlr_tickets"].ToDouble(), dtrLinha["nr_autorizacao_marka"].ToString()))
                        {
                            bRetorno = false;//não atualizar flag de envio marka
                            return false;
                        }
                        // The receipt text from the reply is trimmed; an empty one is ignored by
                        // MontaComprovanteMarka.
                        MontaComprovanteMarka(doc.SelectSingleNode("return").SelectSingleNode("comprovante").InnerText.Trim());
                        bRetorno = true;//atualizar flag de envio marka
                    }
                    else
                    {
                        bRetorno = true;//atualizar flag de envio marka
                    }
                }
                else
                {
                    bRetorno = false;
                    clsFuncoes.Critica("Não foi possivel confirmar a venda Marka. \nRetorno: " + doc.SelectSingleNode("return").SelectSingleNode("msgerro").InnerText);
                }

                //altera flag de envio Marka na venda
                if (!bRetorno)
                {
                    PDV_VD _dtbVendas = new PDV_VD();

                    _dtbVendas.cd_emp = clsObjetos.intCdEmp;
                    _dtbVendas.cd_filial = clsObjetos.intCdFilial;
                    _dtbVendas.cd_vd = Venda.lngCdVd;
                    // The PDV_VD row is reloaded by its key (company, branch, sale), so
                    // AlteraVenda writes back the current record with envio_marka changed.
                    if (!clsObjetos.CN.getReg(ref _dtbVendas, 1))
                    {
                        clsFuncoes.Critica("Dados da venda não encontrado para a atualização do parametro de envio marka.");
                        return false;
                    }
                    _dtbVendas.envio_marka = 0;
                    _ClsVenda.DadosVenda = _dtbVendas;
                    if (!_ClsVenda.AlteraVenda(true))
                    {
                        clsFuncoes.Critica("Não foi possivel alterar o parametro de envio marka.");
                        return false;
                    }
                }
                else
                {
                    PDV_VD _dtbVendas = new PDV_VD();
                    _dtbVendas.cd_emp = clsObjetos.intCdEmp;
                    _dtbVendas.cd_filial = clsObjetos.intCdFilial;
                    _dtbVendas.cd_vd = Venda.lngCdVd;
                    if (!clsObjetos.CN.getReg(ref _dtbVendas, 1))
                    {
                        clsFuncoes.Critica("Dados da venda não encontrado para a atualização do parametro de envio marka.");
                        return false;
                    }
                    _dtbVendas.envio_marka = 1;
                    _ClsVenda.DadosVenda = _dtbVendas;
                    if (!_ClsVenda.AlteraVenda(true))
                    {
                        clsFuncoes.Critica("Não foi possivel alterar o parametro de envio marka.");
                        return false;
                    }

                    //imprime saldo marka antes de imprimir cupom.
                    if (clsParametros.FLAG_IMP_SALDO_MARKA == "1")
                    {
                        Forms.frmBrowserMarka frmmarka = new Forms.frmBrowserMarka(doc.SelectSingleNode("return").SelectSingleNode("url").InnerText);
                        frmmarka.ShowDialog();
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                clsFuncoes.Critica("Ocorreu um erro ao confirmar a venda Marka.\nErro: " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Hands non-empty receipt text to clsComprovantes.AdicionaComprovante as a ".txt" entry;
        /// an empty string does nothing. The result is always true.
        /// </summary>
        public bool MontaComprovanteMarka(String comprovante = "")
        {
            if (comprovante.ToString().Length == 0)
                return true;

            clsComprovantes.AdicionaComprovante(comprovante.ToString(), ".txt", false, false, false, true);

            return true;
        }

        /// <summary>
        /// Reverses a sale on the service only when TP_INTEGRACAO_FIDEL is Marka and pid is not
        /// empty; otherwise nothing is sent and true is returned. A reply other than OK, or any
        /// exception, shows a message and returns false.
        /// </summary>
        public bool EstornaVendaMarka(String pid = "")
        {
            try
            {
                if (clsParametros.TP_INTEGRACAO_FIDEL == enumTpIntegracaoFidel.Marka && pid != "")
                {
                    var soapEnvelopeXml2 = SoapEstornaVenda(pid);
                    var doc2 = new XmlDocument();
                    String strRetorno = string.Empty;

                    strRetorno = EnviaWS(soapEnvelopeXml2, "EstornaVenda");
                    doc2.LoadXml(strRetorno);

                    if (doc2.SelectSingleNode("return").SelectSingleNode("msgerro").InnerText.ToUpper() != "OK")
                    {
                        clsFuncoes.Critica("Não foi possivel estornar Venda Marka.");
                        return false;
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                clsFuncoes.Critica("Ocorreu um erro ao estornar a venda Marka. \nErro: " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Builds the EstornaVenda envelope with strID inserted unescaped into id_vendapdv. LoadXml
        /// throws if the resulting text is not well-formed, before anything is sent.
        /// </summary>
        private XmlDocument SoapEstornaVenda(string strID)
        {
            var soapEnvelopeDocument = new XmlDocument();
            StringBuilder sbXml = new StringBuilder();
            string strXml = string.Empty;

            sbXml.AppendFormat(@"<Envelope xmlns=""http://schemas.xmlsoap.org/soap/envelope/"">
                                      <Body>
                                          <EstornaVenda xmlns=""Linker20"">
                                              <id_vendapdv>{0}</id_vendapdv>
                                              <dadosLogin>{1}</dadosLogin>
                                          </EstornaVenda>
                                      </Body>
                                  </Envelope>", strID, strDadosLogin);

            soapEnvelopeDocument.LoadXml(sbXml.ToString());

            return soapEnvelopeDocument;
        }


        /// <summary>
        /// strDadosVenda must already be an XML fragment, such as the items block and sale fields
        /// built by AdicionaVendaMarka, because it is inserted as markup inside &lt;venda&gt;.
        /// </summary>
        private XmlDocument SoapInserirVenda(string strDadosVenda)
        {
            var soapEnvelopeDocument = new XmlDocument();
            StringBuilder sbXml = new StringBuilder();
            string strXml = string.Empty;

            sbXml.AppendFormat(@"<Envelope xmlns=""http://schemas.xmlsoap.org/soap/envelope/"">
                                      <Body>
                                          <InserirVenda xmlns=""Linker20"">
                                              <venda>{0}</venda>
                                              <dadosLogin>{1}</dadosLogin>
                                          </InserirVenda>
                                      </Body>
                                  </Envelope>", strDadosVenda, strDadosLogin);

            soapEnvelopeDocument.LoadXml(sbXml.ToString());

            return soapEnvelopeDocument;
        }


        /// <summary>
        /// Unlike the other two envelopes, this one declares the operation in the urn:fidelidade
        /// namespace instead of Linker20. The CPF passes through clsFuncoes.LimpaNumeros before
        /// insertion.
        /// </summary>
        private XmlDocument SoapConsultaCadastroPorCPF(string strCPF)
        {
            var soapEnvelopeDocument = new XmlDocument();
            string strXml = string.Empty;
            StringBuilder sbXml = new StringBuilder();

            sbXml.AppendFormat(@"<Envelope xmlns=""http://schemas.xmlsoap.org/soap/envelope/"">
                                      <Body>
                                          <ConsultaCadastroPorCPF xmlns = ""urn:fidelidade"">
                                              <CPF>{0}</CPF>
                                              <dadosLogin>{1}</dadosLogin>
                                          </ConsultaCadastroPorCPF>
                                      </Body>
                                  </Envelope>", clsFuncoes.LimpaNumeros(strCPF), strDadosLogin);

            soapEnvelopeDocument.LoadXml(sbXml.ToString());

            return soapEnvelopeDocument;
        }

        /// <summary>
        /// Posts an envelope to clsParametros.URL_CARTAO_MARKA and returns the outer XML of the
        /// first &lt;return&gt; element found in the raw reply text. HTTP errors are rethrown as a
        /// plain Exception whose message is the server's error body when present, otherwise the
        /// WebException message; any other exception propagates unchanged.
        /// </summary>
        private String EnviaWS(XmlDocument soapEnvelopeXml, String strAction)
        {
            try
            {
                var requestXml = string.Empty;
                var endpoint = clsParametros.URL_CARTAO_MARKA;
                var request = CreateWebRequest(endpoint, endpoint.Replace("?wsdl", "") + "/" + strAction);
                var resultXml = string.Empty;

                InsertSoapEnvelopeIntoWebRequest(soapEnvelopeXml, request);

                // The response is requested asynchronously but waited for synchronously, bounded
                // by request.Timeout. When the wait expires, the request is aborted and
                // EndGetResponse then throws a WebException, handled below.
                var asyncResult = request.BeginGetResponse(null, null);

                if (!asyncResult.AsyncWaitHandle.WaitOne(request.Timeout))
                {
                    request.Abort();
                }

                using (var webResponse = request.EndGetResponse(asyncResult))
                {
                    using (var responseStream = new StreamReader(webResponse.GetResponseStream()))
                    {
                        resultXml = responseStream.ReadToEnd();
                    }
                }

                // The reply is cut by text search rather than parsed as SOAP; 9 is the length of
                // "</return>", so the substring runs from the opening tag through the closing one.
                // For example, "<s:Body><r><return><msgerro>OK</msgerro></return></r>" yields
                // "<return><msgerro>OK</msgerro></return>".
                var firstTag = resultXml.IndexOf("<return>");
                var lastTag = resultXml.IndexOf("</return>") + 9;

                // An empty or whitespace reply gets its own message here.
                if (resultXml.Trim() == "")
                    throw new Exception("Não foi retornado nenhum resultado do WebService.");

                var xmlRetorno = new XmlDocument();

                xmlRetorno.LoadXml(resultXml.Substring(firstTag, lastTag - firstTag));

                return xmlRetorno.OuterXml;
            }
            catch (WebException e)
            {
                string strRetornoErro = e.Message;

                // Reading e.Response lets the caller see a SOAP fault body sent with an HTTP error
                // status.
                if (e.Response != null)
                {
                    using (var stream = new StreamReader(e.Response.GetResponseStream()))
                    {
                        strRetornoErro = stream.ReadToEnd();
                    }
                }

                throw new Exception(strRetornoErro);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Prepares a POST with a text/xml UTF-8 content type; InsertSoapEnvelopeIntoWebRequest
        /// writes the body separately.
        /// </summary>
        private HttpWebRequest CreateWebRequest(string url, string action)
        {
            var webRequest = (HttpWebRequest)WebRequest.Create(url);

            webRequest.ContentType = "text/xml;charset=\"utf-8\"";
            webRequest.Accept = "text/xml";
            webRequest.Method = "POST";

            return webRequest;
        }

        /// <summary>
        /// Serialises the envelope into the request stream. Disposing the stream finishes the body,
        /// and this must happen before BeginGetResponse in EnviaWS.
        /// </summary>
        private void InsertSoapEnvelopeIntoWebRequest(XmlDocument soapEnvelopeXml, HttpWebRequest webRequest)
        {
            using (var stream = webRequest.GetRequestStream())
                soapEnvelopeXml.Save(stream);
        }

    }
}
