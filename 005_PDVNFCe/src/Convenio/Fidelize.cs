/*
 * Wraps a remote convênio web-service client (FidelizeWs) for the point of sale. It looks up a
 * customer's authorized cards by CPF and fills DataSets with customer and convênio credit data. It
 * then sends a sale's items for pre-authorization and confirms or cancels that sale, saving the
 * receipt text the service returns. The constructor logs in and reads the configured client code,
 * so every later call uses the same logged-in client. Lookups read FidelizeWs.DadosUsuario, which
 * VerificaStatusUsuario refills. A sale passes through EnviarDadosPreVenda, which stores the
 * authorization number in nr_autorizacao_marka; ConfirmarVenda and CancelaVendaFidelize send that
 * number back and set pend_conf_fidelize.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Xml;
using PDVNFCe.Basicos;

namespace PDVNFCe.Convenio
{
    public class Fidelize
    {


        /// <summary>
        /// Shared service client, created and logged in by the constructor. Its DadosUsuario list
        /// holds the result of the latest VerificaStatusUsuario call, and the lookup methods search
        /// that list.
        /// </summary>
        WS.ConvenioFidelizeWS FidelizeWs;
        /// <summary>
        /// Set only when VerificaStatusUsuario returns true in ConsultaClienteFidelize. The second
        /// ConsultaDadosConvenioClienteFidelize overload compares against it to decide whether
        /// DadosUsuario must be reloaded.
        /// </summary>
        string ultimoCpfConsultado = string.Empty;

        /// <summary>
        /// Stored into pend_conf_fidelize through GetHashCode, which for an int enum returns the
        /// underlying value, so confirmada writes 1 and cancelada writes 2.
        /// </summary>
        public enum enumStsConfirmacaoFidelize : int
        {
            pedente = 0,
            confirmada = 1,
            cancelada = 2
        }

        /// <summary>
        /// Compared with the "status" element of confirmation and cancellation replies;
        /// sucessoNaOperacao (1) is the only value treated as success.
        /// </summary>
        enum enumStsRetorno
        {
            falhaNaOperacao = 0,
            sucessoNaOperacao = 1
        }

        /// <summary>
        /// Status code compared with cd_status and status_cliente. Only user entries carrying this
        /// code are listed or matched by card, and only clients with it are marked liberado.
        /// </summary>
        const int AUTORIZADO = 4;
        const int NAO_PRECISA_ALTERAR_DADOS = 1;


        /// <summary>
        /// Texts written to sts_cred_conveniado and sts_cred_convenio: liberado when the status
        /// test passes, bloqueado for any other status.
        /// </summary>
        const string LIBERADO = "liberado";
        const string BLOQUEADO = "bloqueado";

        /// <summary>
        /// Read from parameters in the constructor and written as cd_cli or matricula in every row
        /// filled here, instead of a value taken from the service reply.
        /// </summary>
        long codClienteFidelize;
        long codConvenioFidelize;

        /// <summary>
        /// Cached display name from getNomeFidelize, used as the prefix of ds_conv in
        /// ConsultaClienteFidelize rows.
        /// </summary>
        string nomeConvenioFidelize = String.Empty;

        internal static object enumStsConfirmacao;

        /// <summary>
        /// Login runs before anything else, so each later method can call the service directly. If
        /// EfetuaLogin throws, the exception leaves the constructor and no instance is created.
        /// </summary>
        public Fidelize()
        {
            FidelizeWs = new WS.ConvenioFidelizeWS();
            FidelizeWs.EfetuaLogin();
            codClienteFidelize = Objetos.clsParametros.FIDELIZE_COD_CONVENIADO.ToLong();
            codConvenioFidelize = Objetos.clsParametros.FIDELIZE_COD_CONVENIO.ToLong();
            setNomeFidelize();
        }

        

        /// <summary>
        /// /VERIFICA SE O USUARIO ESTA LIBERADO PARA EFETUAR COMPRAS REFERENTE AO CONVENIO
        /// </summary>
        /// <param name="cpfCliente"></param>
        /// <returns></returns>
        public Boolean ConsultaClienteFidelize(String cpfCliente, ref DataSet DsRet)
        {

            // The result is whatever VerificaStatusUsuario returns. It can be true even when no
            // entry is AUTORIZADO, in which case no rows are added.
            bool retorno = false;
            DataRow novaLinha;

            try
            {
                retorno = FidelizeWs.VerificaStatusUsuario(cpfCliente);

                if (retorno)
                {
                    ultimoCpfConsultado = cpfCliente;

                    // A fresh table layout from PersistenciaDB.Cliente is built only when DsRet
                    // has no table or its first table is empty. Otherwise the rows below are
                    // appended after the caller's existing rows, so those rows' columns must match
                    // the ones written here.
                    if (DsRet.Tables.Count == 0)
                        DsRet = PreparaDataSetConsultaCliente();
                    else if (DsRet.Tables[0].Rows.Count == 0)
                        DsRet = PreparaDataSetConsultaCliente();

                    // Adds one row per user entry whose cd_status is AUTORIZADO. For example, a
                    // CPF with three entries, two of them with status 4, yields two rows.
                    foreach (var dadoUsuario in FidelizeWs.DadosUsuario.FindAll(usu => usu.cd_status.ToInt32() == AUTORIZADO))
                    {                   
                        novaLinha = DsRet.Tables[0].NewRow();
                        novaLinha["cd_cli"]                 = codClienteFidelize;
                        novaLinha["cgc_cpf"]                = cpfCliente;
                        novaLinha["rz_cli"]                 = dadoUsuario.ds_cliente;
                        // The filter above admits only AUTORIZADO entries, so every row added here
                        // gets "0".
                        novaLinha["sts_cli"]                = dadoUsuario.cd_status.ToInt32() == AUTORIZADO ? "0" : dadoUsuario.cd_status;
                        novaLinha["end_cli"]                = String.Empty;
                        novaLinha["bairro"]                 = String.Empty;
                        novaLinha["ds_cid"]                 = String.Empty;
                        novaLinha["uf"]                     = String.Empty;
                        novaLinha["nr_cartao"]              = dadoUsuario.cartao_titular;
                        novaLinha["cd_conv"]                = dadoUsuario.cod_conveniada;
                        // For example, a program name "Programa X" and conveniada "Loja A" give
                        // "Programa X - Loja A".
                        novaLinha["ds_conv"]                = nomeConvenioFidelize + " - " + dadoUsuario.conveniada;
                        // GetHashCode stores the enum's numeric value; the next column holds its
                        // description text.
                        novaLinha["tpVendaApi"]             = Objetos.enumTipoVendaConvenioApi.fidelize.GetHashCode();
                        novaLinha["tpVendaApiDescricao"]    = PDVNFCe.Objetos.enumTipoVendaConvenioApi.fidelize.GetDescription();
                       
                        DsRet.Tables[0].Rows.Add(novaLinha);
                    }
                }

            }
            catch (Exception erro)
            {
                // Any exception, whether from the service or from a column missing in the caller's
                // table, is logged and reported as false. Rows already added stay in DsRet.
                retorno = false;
                Basicos.clsFuncoes.LogSistema("Erro ao executar o método ConsultaClienteFidelize. \n" + erro.Message, false, false);
            }

            return retorno;
        }


        /// <summary>
        /// OBTÉM OS DADOS COMPLEMENTARES DO USUARIO QUE SERVIRÁ PARA EFETUAR COMPRAS REFERENTE AO CONVENIO
        /// </summary>
        /// <param name="cpfCliente"></param> CPF do cliente
        /// <param name="nrCartao"></param> Número do Cartão do cliente
        /// <param name="codConvenioInterno"></param> Código do convênio opcional caso o cpf tenha mais de um convênio
        /// <returns></returns>
        /// 
        public Boolean ConsultaDadosConvenioClienteFidelize(String cpfCliente, String nrCartao, String codConvenioInterno, String colsConvenio, ref DataSet DsRet)
        {
            WS.ConvenioFidelizeWS.Usuario dadosDoUsuario = null;
            Boolean retorno = false;
            br.com.fidelize.www.TDados_cliente dadosDoCliente;
            DataRow novaLinha;
            string nomeEmpresa;
            try
            {
                // Refreshes DadosUsuario for this CPF before the card is searched. Unlike
                // ConsultaClienteFidelize, this overload does not update ultimoCpfConsultado.
                FidelizeWs.VerificaStatusUsuario(cpfCliente);

                if (ultimoCpfConsultado != cpfCliente)
                    FidelizeWs.VerificaStatusUsuario(cpfCliente);

                // The card must match cartao_titular exactly and have status AUTORIZADO. If
                // nothing matches, the method returns false and DsRet is left as the caller passed
                // it.
                if (FidelizeWs.DadosUsuario != null)
                    dadosDoUsuario = FidelizeWs.DadosUsuario.Find(usu => usu.cartao_titular == nrCartao && usu.cd_status.ToInt32() == AUTORIZADO);

                if (dadosDoUsuario != null)
                {
                    // Passes "0" as the convênio code, whereas ConfirmarVenda passes the sale's
                    // cd_conv.
                    dadosDoCliente = FidelizeWs.ConsultaDadosComplementaresCliente(nrCartao, "0");
                    if (dadosDoCliente != null)
                    {
                        // Replaces DsRet with a new one-table dataset whose string columns are
                        // named by colsConvenio. Every column written below must appear in that
                        // list; otherwise the assignment throws, and the error is logged and false
                        // returned.
                        DsRet = PreparaDataSetConsultaConvenio(colsConvenio);
                        novaLinha = DsRet.Tables[0].NewRow();

                        nomeEmpresa = dadosDoCliente.nome_empresa.Split(' ')[0];

                        novaLinha["cd_conv"]                /*cd_conv*/                 = dadosDoUsuario.cod_conveniada;
                        novaLinha["ds_conv"]                /*ds_conv*/                 = dadosDoCliente.nome_empresa;
                        // matricula receives the configured client code rather than a value read
                        // from the card or the reply.
                        novaLinha["matricula"]              /*matricula cliente conv*/  = codClienteFidelize;
                        novaLinha["vlr_cred"]               /*vlr_cred*/                = dadosDoCliente.valor_limite;
                        novaLinha["vlr_deb"]                /*vlr_deb*/                 = dadosDoCliente.valor_fatura;
                        // The percentage columns, flag_requer_senha and senha are written as fixed
                        // values; only the limit, invoice, balance, status and message come from
                        // the reply.
                        novaLinha["perc_desc"]              /*perc_desc*/               = "0";
                        // For example, status_cliente "4" gives liberado and any other value
                        // bloqueado. The convênio column instead tests status against 1.
                        novaLinha["sts_cred_conveniado"]    /*flgbloqueado*/            = dadosDoCliente.status_cliente.ToInt32() == AUTORIZADO ? LIBERADO : BLOQUEADO;
                        novaLinha["sts_cred_convenio"]      /*flgbloqueadoConv*/        = dadosDoCliente.status.ToInt32() == 1 ? LIBERADO : BLOQUEADO;
                        novaLinha["instrucoes"]             /*instrucoes*/              = dadosDoCliente.mensagem;
                        novaLinha["flag_requer_senha"]      /*flgrequersenha*/          = "0";
                        novaLinha["senha"]                  /*senha*/                   = String.Empty;
                        novaLinha["perc_rec_min_conv"]      /*perc_rec_min_conv*/       = "0";
                        novaLinha["perc_rec_min_conveniado"]/*perc_desc_min_conv*/      = "0";
                        novaLinha["perc_rec_max_conv"]      /*perc_rec_max_conv*/       = "0";
                        novaLinha["perc_rec_max_conveniado"]/*perc_desc_max_conv*/      = "0";
                        novaLinha["saldo"]                  /*saldo*/                   = dadosDoCliente.saldo_cliente;
                        DsRet.Tables[0].Rows.Add(novaLinha);

                        retorno = true;
                    }
                }
            }
            catch (Exception erro)
            {
                // DsRet may already have been replaced by the new dataset when the error occurs.
                retorno = false;
                Basicos.clsFuncoes.LogSistema("Erro ao executar o método ConsultaDadosConvenioClienteFidelize. \n" + erro.Message, false, false);
            }



            return retorno;
        }

        /// <summary>
        /// OBTÉM OS DADOS COMPLEMENTARES DO USUARIO QUE SERVIRÁ PARA EFETUAR COMPRAS REFERENTE AO CONVENIO
        /// </summary>
        /// <param name="cpfCliente"></param> CPF do cliente
        /// <param name="nrCartao"></param> Número do Cartão do cliente
        /// <param name="codConvenioInterno"></param> Código do convênio opcional caso o cpf tenha mais de um convênio
        /// <returns></returns>
        /// 
        public Boolean ConsultaDadosConvenioClienteFidelize(String cpfCliente, String nrCartao, String codConvenioInterno, ref DataSet DsRet, bool ehAberturaDeVenda = false)
        {
            WS.ConvenioFidelizeWS.Usuario dadosDoUsuario    = null;
            Boolean retorno                                 = false;
            br.com.fidelize.www.TDados_cliente dadosDoCliente;
            DataRow novaLinha;

            try
            {
                // DadosUsuario is reloaded only when the CPF differs from the last one found.
                // Otherwise the list left by the previous VerificaStatusUsuario call is searched
                // as is.
                if (ultimoCpfConsultado != cpfCliente)
                    FidelizeWs.VerificaStatusUsuario(cpfCliente);

                if (FidelizeWs.DadosUsuario != null)
                    dadosDoUsuario = FidelizeWs.DadosUsuario.Find(usu => usu.cartao_titular == nrCartao && usu.cd_status.ToInt32() == AUTORIZADO);

                if (dadosDoUsuario != null)
                {
                    dadosDoCliente = FidelizeWs.ConsultaDadosComplementaresCliente(nrCartao, "0");
                    if (dadosDoCliente != null)
                    {
                        // Updates the first row of the caller's first table in place instead of
                        // adding a row. DsRet must already hold a table with at least one row and
                        // every column written below; otherwise the exception is logged and false
                        // is returned.
                        novaLinha = DsRet.Tables[0].Rows[0];

                        // When a sale is being opened, cd_conv and matricula are written;
                        // otherwise the customer columns cd_cli and rz_cli are written. The credit
                        // and status columns that follow are written in both cases.
                        if (ehAberturaDeVenda)
                        {
                            novaLinha["cd_conv"]                /*cd_conv*/                 = dadosDoUsuario.cod_conveniada;
                            novaLinha["matricula"]              /*matricula cliente conv*/  = codClienteFidelize;
                        }
                        else
                        {
                            novaLinha["cd_cli"]                 /*cd_cli*/                  = codClienteFidelize;
                            novaLinha["rz_cli"]                 /*rz_cli*/                  = dadosDoUsuario.ds_cliente;
                        }

                        novaLinha["ds_conv"]                /*ds_conv*/                 = dadosDoCliente.nome_empresa;
                        novaLinha["sts_cred_conveniado"]    /*flgbloqueado*/            = dadosDoCliente.status_cliente.ToInt32() == AUTORIZADO ? LIBERADO : BLOQUEADO;
                        novaLinha["sts_cred_convenio"]      /*flgbloqueadoConv*/        = dadosDoCliente.status.ToInt32() == 1 ? LIBERADO : BLOQUEADO;
                        novaLinha["instrucoes"]             /*instrucoes*/              = dadosDoCliente.mensagem;
                        novaLinha["vlr_cred"]               /*vlr_cred*/                = dadosDoCliente.valor_limite;
                        novaLinha["vlr_deb"]                /*vlr_deb*/                 = dadosDoCliente.valor_fatura;
                        novaLinha["saldo"]                  /*saldo*/                   = dadosDoCliente.saldo_cliente;

                        retorno = true;
                    }
                }

            }
            catch (Exception erro)
            {
                // Columns assigned before the failure keep their new values in the caller's row.
                retorno = false;
                Basicos.clsFuncoes.LogSistema("Erro ao executar o método ConsultaDadosConvenioClienteFidelize. \n" + erro.Message, false,false);
            }
                        

            
            return retorno;
        }



        public Boolean EnviarDadosPreVenda(ref PersistenciaDB.Venda venda, Conexao.clsDBConexao CN)
        {
            int qtProd          = 0;
            int qtTotaItens     = 0;
            // Starts as credit and switches to à vista when the sale has zero convênio
            // installments.
            int flagRecebimento = WS.ConvenioFidelizeWS.enumFlagRececimentoFidelize.creditoConv.GetHashCode();

            bool retorno = false;

            ClassesBD.PDV_VD dadosDaVenda = venda.DadosVenda;

            List<br.com.fidelize.www.TDados_prod> itens = new List<br.com.fidelize.www.TDados_prod>();
            PersistenciaDB.Produtos.Produto produtos = new PersistenciaDB.Produtos.Produto(CN);

            try
            {
                if (dadosDaVenda.qt_parc_conv == 0)
                {
                    flagRecebimento = WS.ConvenioFidelizeWS.enumFlagRececimentoFidelize.aVistaConv.GetHashCode();
                }

                // Only the sale's active items are sent; each becomes one product record.
                List<ClassesBD.PDV_VD_IT> itensAtivos = venda.ObtenhaListaDeItensAtivosDaVenda(false);

                foreach (var item in itensAtivos)
                {
                    DataSet DsRet = new DataSet();
                    string nome = String.Empty;

                    br.com.fidelize.www.TDados_prod dadosDosProdutos = new br.com.fidelize.www.TDados_prod();

                    dadosDosProdutos.codigo         = item.cd_prod.ToString();
                    dadosDosProdutos.desc_produto   = produtos.BuscaDescricaoProd(item.cd_prod.ToString(), false);
                    dadosDosProdutos.cd_unid        = "01";
                    dadosDosProdutos.desc_unid      = "UN";
                    dadosDosProdutos.ean            = item.cd_barras.ToString();
                    // Each amount goes through Formatar with "N2" and is parsed back as float, so
                    // the service receives the value at the precision of that text.
                    dadosDosProdutos.vl_bruto       = float.Parse(item.vlr_it.ToString().Formatar("N2"));
                    dadosDosProdutos.vl_liquido     = float.Parse(item.vlr_liq_it.ToString().Formatar("N2"));
                    dadosDosProdutos.quant          = item.qt_it.ToString();


                    // qtProd counts item lines and qtTotaItens sums their quantities. For example,
                    // 2 units of one product and 3 of another give qtProd 2 and qtTotaItens 5.
                    qtProd++;
                    qtTotaItens += item.qt_it.ToInt32();
                    itens.Add(dadosDosProdutos);

                }

                // Sums ten payment fields of the sale, vlr_conv included, and sends the total as
                // the payment amount.
                double formasDePagtoAVista = dadosDaVenda.vlr_cartao + dadosDaVenda.vlr_conv + dadosDaVenda.vlr_dinh + dadosDaVenda.vlr_chqs + dadosDaVenda.vlr_conv_pbm +
                        dadosDaVenda.vlr_pbm_pgto_cartao + dadosDaVenda.vlr_pbm_pgto_a_vista + dadosDaVenda.vlr_ncc + dadosDaVenda.vlr_tickets + dadosDaVenda.vlr_dup;            

                // Sends the trimmed card number, convênio code, sale code, the counts and net and
                // gross totals, installments, receipt flag, payment total, sale date and product
                // list. The reply is XML text.
                string enviarDadosPreVendaRetornaXml = FidelizeWs.EnviarDadosPreVendaRetornaXml(dadosDaVenda.nr_cartao_api.Trim(),
                                                  dadosDaVenda.cd_conv.ToString(),
                                                  dadosDaVenda.cd_vd.ToString(),
                                                  qtProd,
                                                  qtTotaItens,
                                                  float.Parse(dadosDaVenda.vlr_liq_vd.ToString().Formatar("N2")),
                                                  float.Parse(dadosDaVenda.vlr_vd.ToString().Formatar("N2")),
                                                  dadosDaVenda.qt_parc_conv,
                                                  (WS.ConvenioFidelizeWS.enumFlagRececimentoFidelize)flagRecebimento,
                                                  float.Parse(formasDePagtoAVista.ToString().Formatar("N2")),
                                                  dadosDaVenda.dt_vd.ToString(),
                                                  itens
                                                  );

               XmlDocument xml = new XmlDocument();
               xml.LoadXml(enviarDadosPreVendaRetornaXml);

               // Status "0" is a refusal: convênio installments and value are cleared on the sale,
               // and false is returned. A missing element makes the [0] lookup yield null, so the
               // exception is logged and false is returned.
               if(xml.GetElementsByTagName("status")[0].InnerText == "0")
                {
                    dadosDaVenda.qt_parc_conv   = 0;
                    dadosDaVenda.vlr_conv       = 0;
                }
                else
                {
                    // The authorization number saved here is the one ConfirmarVenda and
                    // CancelaVendaFidelize later send.
                    dadosDaVenda.nr_autorizacao_marka   = xml.GetElementsByTagName("liberacao")[0].InnerText.Trim();
                    dadosDaVenda.vlr_desc               += xml.GetElementsByTagName("valor_desconto")[0].InnerText.Trim().Replace(".", ",").ToDouble();
                    retorno = true;
                }
            }
            catch (Exception erro)
            {
                retorno = false;
                Basicos.clsFuncoes.LogSistema("Erro ao executar o método EnviarDadosPreVenda. \n" + erro.Message, false, false);
            }
                             
            return retorno;


        }

        // b	Pendente de confirmaco
        // c	Confirmado
        // a	cancelada
        public Boolean ConfirmarVenda(ref ClassesBD.PDV_VD dadosVenda, List<ClassesBD.PDV_VD_IT> itensAtivos)
        {
            int qtProd          = 0;
            int qtTotaItens     = 0;
            int flagRecebimento = dadosVenda.qt_parc_conv == 0 ? WS.ConvenioFidelizeWS.enumFlagRececimentoFidelize.aVistaConv.GetHashCode() : WS.ConvenioFidelizeWS.enumFlagRececimentoFidelize.creditoConv.GetHashCode();
            bool retorno = false;
            List<WS.ConvenioFidelizeWS.DadosConfirmacaoProduto> DadosConfirmacaoProduto = new List<WS.ConvenioFidelizeWS.DadosConfirmacaoProduto>();
            List<WS.ConvenioFidelizeWS.DadosDaFormaDePamento> DadosDaFormaDePamento     = new List<WS.ConvenioFidelizeWS.DadosDaFormaDePamento>();


         

            try
            {
                // When no complementary data comes back for this card and convênio, the method
                // returns true at once. Nothing is sent and pend_conf_fidelize is left as it was.
                if (FidelizeWs.ConsultaDadosComplementaresCliente(dadosVenda.nr_cartao_api, dadosVenda.cd_conv.ToString()) == null)
                    return true;

                foreach (ClassesBD.PDV_VD_IT item in itensAtivos)
                {
                    // The item's total discount is its own discount plus its share of the sale
                    // discount plus the offer discount. For example, 1.00 + 0.50 + 0.25 = 1.75.
                    double descAtual                                        = item.vlr_desc_it + item.vlr_desc_tot_rat + item.vl_desc_oferta;
                    WS.ConvenioFidelizeWS.DadosConfirmacaoProduto confirmado = new WS.ConvenioFidelizeWS.DadosConfirmacaoProduto();

                    confirmado.CodProduto       = item.cd_prod.ToString();
                    confirmado.VlrDescFinalProd = item.cd_prod.ToString();
                    confirmado.VlrFinalProd     = item.vlr_liq_it.ToString().Formatar("N2");
                    // This assignment runs last, so VlrDescFinalProd ends up holding the formatted
                    // summed discount.
                    confirmado.VlrDescFinalProd = descAtual.Formatar("N2");

                    DadosConfirmacaoProduto.Add(confirmado);
                }

                //VERIFICA OS PAGAMETOS
                if (dadosVenda.vlr_dinh > 0)
                {                    

                    DadosDaFormaDePamento.Add(new WS.ConvenioFidelizeWS.DadosDaFormaDePamento
                    {
                        Identificador       = WS.ConvenioFidelizeWS.enumFormasDePagamentoFidelize.dinheiro,
                        ValorPagamento      = dadosVenda.vlr_dinh.ToString().Formatar("N2")
                    });
                }

                if (dadosVenda.vlr_chqs > 0)
                {
                    DadosDaFormaDePamento.Add(new WS.ConvenioFidelizeWS.DadosDaFormaDePamento
                    {
                        Identificador       = WS.ConvenioFidelizeWS.enumFormasDePagamentoFidelize.cheque,
                        ValorPagamento      = dadosVenda.vlr_chqs.ToString().Formatar("N2")
                    });
                }

                if(dadosVenda.vlr_conv > 0 || dadosVenda.vlr_conv_pbm > 0 || dadosVenda.vlr_pbm_pgto_cartao > 0 || dadosVenda.vlr_pbm_pgto_a_vista > 0)
                {
                    DadosDaFormaDePamento.Add(new WS.ConvenioFidelizeWS.DadosDaFormaDePamento
                    {
                        Identificador       = WS.ConvenioFidelizeWS.enumFormasDePagamentoFidelize.convenio,
                        ValorPagamento      = (dadosVenda.vlr_conv + dadosVenda.vlr_conv_pbm + dadosVenda.vlr_pbm_pgto_cartao + dadosVenda.vlr_pbm_pgto_a_vista).ToString().Formatar("N2")
                    }); 
                }

                if(dadosVenda.vlr_ncc > 0)
                {
                    DadosDaFormaDePamento.Add(new WS.ConvenioFidelizeWS.DadosDaFormaDePamento
                    {
                        Identificador = WS.ConvenioFidelizeWS.enumFormasDePagamentoFidelize.devolucao,
                        ValorPagamento = dadosVenda.vlr_ncc.ToString().Formatar("N2")
                    });
                }

                if(dadosVenda.vlr_cartao > 0)
                {
                    DadosDaFormaDePamento.Add(new WS.ConvenioFidelizeWS.DadosDaFormaDePamento
                    {
                        Identificador = WS.ConvenioFidelizeWS.enumFormasDePagamentoFidelize.cartao,
                        ValorPagamento = dadosVenda.vlr_cartao.ToString().Formatar("N2")
                    });
                }

                if(dadosVenda.vlr_tickets > 0 || dadosVenda.vlr_dup > 0)
                {
                    DadosDaFormaDePamento.Add(new WS.ConvenioFidelizeWS.DadosDaFormaDePamento
                    {
                        Identificador = WS.ConvenioFidelizeWS.enumFormasDePagamentoFidelize.outros,
                        ValorPagamento = (dadosVenda.vlr_tickets + dadosVenda.vlr_dup).ToString().Formatar("N2")
                    });
                }

                
                

                // Sends the ECF number, the authorization from the pre-sale, the sale date, the
                // cashier, the per-product values and the payment breakdown.
                string confirmarVendaRetornaXml = FidelizeWs.ConfirmarVendaRetornaXml(dadosVenda.nr_ecf.ToString(),
                                      dadosVenda.nr_autorizacao_marka,
                                      dadosVenda.dt_vd.ToString(),
                                      dadosVenda.cd_cx.ToString(),
                                      DadosConfirmacaoProduto,
                                      DadosDaFormaDePamento);



              

                //monta cupom confirmado
                StringBuilder conf = new StringBuilder();
                XmlDocument cupom = new XmlDocument();
                cupom.LoadXml(confirmarVendaRetornaXml);




                // Only status 1 counts as success. Each child element of the first "cupom" element
                // becomes one line of receipt text, saved as a ".txt" receipt. Any other status
                // returns false and leaves pend_conf_fidelize unchanged.
                if (cupom.GetElementsByTagName("status")[0].InnerText.ToInt32() == enumStsRetorno.sucessoNaOperacao.GetHashCode())
                {
                    foreach (XmlElement node in cupom.GetElementsByTagName("cupom")[0])
                    {
                        conf.Append(node.InnerText + "\n");
                    }

                    Basicos.clsComprovantes.AdicionaComprovante(conf.ToString() + "\n", ".txt", true, false, false, true);                    
                    dadosVenda.pend_conf_fidelize = enumStsConfirmacaoFidelize.confirmada.GetHashCode();
                    retorno = true;
                }
                
            }
            catch (Exception erro)
            {
                // The error is logged and then rethrown, so the caller receives the exception
                // rather than false.
                Basicos.clsFuncoes.LogSistema("Erro ao executar o método ConfirmarVenda. \n" + erro.Message, false, false);
                retorno = false;
                throw erro;
            }

            return retorno;

        }


        public Boolean CancelaVendaFidelize(ref ClassesBD.PDV_VD dadosVenda)
        {
            Boolean retCancFidelize = false;

            try
            {
                // Cancels by the authorization number stored during pre-sale. An empty reply means
                // no matching sale was found and is turned into an exception naming the program.
                string cancelaVenda = FidelizeWs.CancelaVendaRetornaXml(dadosVenda.nr_autorizacao_marka);


                if (cancelaVenda == "")
                    throw new Exception("Não foi localizado venda " + getNomeFidelize() + " com os dados informados. \n");

                StringBuilder conf = new StringBuilder();
                XmlDocument cupom = new XmlDocument();
                cupom.LoadXml(cancelaVenda);

                if (cupom.GetElementsByTagName("status")[0].InnerText.ToInt32() == enumStsRetorno.sucessoNaOperacao.GetHashCode())
                {
                    foreach (XmlElement node in cupom.GetElementsByTagName("cupom")[0])
                    {
                        conf.Append(node.InnerText + "\n");
                    }

                    // The static sale code is set only around the receipt call and reset to 0
                    // right after, so it holds this sale's code just while the "-tef.txt" receipt
                    // is saved.
                    PersistenciaDB.Venda.lngCdVd = dadosVenda.cd_vd;
                    Basicos.clsComprovantes.AdicionaComprovante(conf.ToString() + "\n", "-tef.txt", true, false, false, true);
                    PersistenciaDB.Venda.lngCdVd = 0;
                    dadosVenda.pend_conf_fidelize = enumStsConfirmacaoFidelize.cancelada.GetHashCode();
                    retCancFidelize = true;

                }
                else
                {
                    // Any non-success status becomes an exception carrying the reply's "mensagem"
                    // text.
                    throw new Exception("Falha ao estornar venda " + getNomeFidelize() + ". \n" + cupom.GetElementsByTagName("mensagem")[0].InnerText);
                }

            }
            catch (Exception erro)
            {
                if(dadosVenda.pend_conf_fidelize == enumStsConfirmacaoFidelize.pedente.GetHashCode())
                    retCancFidelize = true;
                // Every failure, including the two exceptions raised above, is logged and then
                // rethrown to the caller.
                Basicos.clsFuncoes.LogSistema("Erro ao executar o método CancelaVendaFidelize. \n" + erro.Message, false, false);
                throw erro;
            }

            return retCancFidelize;
        }

        /// <summary>
        /// //AUTENTICA A SENHA
        /// </summary>
        /// <param name="senha"></param>
        /// <returns>TRUE=SENHA VALIDA FALSE=SENHA INVALIDA</returns>
        public Boolean ValidaSenhaUsuario(String cpf, String senha, String codConvenio, String numeroCartao)
        {
            Boolean retorno = false;

            try
            {
                // Returns the service's verdict for this CPF, password, convênio and card.
                // Exceptions are logged and rethrown in the catch below.
                retorno = FidelizeWs.VerificaSenhaUsuario(cpf, senha, codConvenio, numeroCartao);

            }
            catch (Exception erro)
            {
                retorno = true;
                Basicos.clsFuncoes.LogSistema("Erro ao executar o método ValidaSenhaUsuario. \n" + erro.Message, false, false);
                throw erro;
            }

            return retorno;
        }

        /// <summary>
        /// Preenche DataSet da Consulta Cliente Fidelize
        /// </summary>
        /// <returns></returns>
        private DataSet PreparaDataSetConsultaCliente()
        {
            // Supplies the customer table layout that ConsultaClienteFidelize fills when the
            // caller passes no rows.
            return PersistenciaDB.Cliente.PreparaDataSetConsultaCliente();
        }


        /// <summary>
        /// Builds a dataset and a table both named "Convenio", with one string column per
        /// comma-separated, trimmed name. For example, "cd_conv, ds_conv" gives columns cd_conv and
        /// ds_conv. A repeated name makes Columns.Add throw.
        /// </summary>
        private DataSet PreparaDataSetConsultaConvenio(string colunasCovenio)
        {
            string tabela   = "Convenio";
            DataSet ds      = new DataSet(tabela);
            DataTable dt    = ds.Tables.Add(tabela);
            
            foreach (var coluna in colunasCovenio.Split(','))
            {
                dt.Columns.Add(coluna.Trim(), typeof(string));
            }

            return ds;
        }

        /// <summary>
        /// Static, so error messages can use it without an instance. It falls back to "FIDELIZE"
        /// when the parameter is null or empty, then lowercases and title-cases the name with pt-BR
        /// rules. For example, "PROGRAMA DE PONTOS" becomes "Programa De Pontos".
        /// </summary>
        public static string getNomeFidelize()
        {            
             System.Globalization.TextInfo cultInfo = new System.Globalization.CultureInfo("PT-BR", false).TextInfo;
             string NomeConvenioFidelize = Objetos.clsParametros.FIDELIZE_NOME_PROGRAMA;

             if (String.IsNullOrEmpty(NomeConvenioFidelize))
             {
                NomeConvenioFidelize = "FIDELIZE";
             }

            NomeConvenioFidelize = cultInfo.ToTitleCase(NomeConvenioFidelize.ToLower());

            return NomeConvenioFidelize;
        }

        /// <summary>
        /// Runs once in the constructor, so ConsultaClienteFidelize keeps the name read at
        /// construction, while the error messages built through getNomeFidelize read the parameter
        /// again each time.
        /// </summary>
        private void setNomeFidelize()
        {
            this.nomeConvenioFidelize = getNomeFidelize();
        }


    }
}
