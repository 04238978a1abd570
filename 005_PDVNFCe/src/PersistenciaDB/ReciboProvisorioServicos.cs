using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.VisualBasic;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;

namespace PDVNFCe.PersistenciaDB
{
    /// <summary>
    /// Provisional service receipt (RPS) built on top of the non-fiscal receipt. It keeps the open
    /// receipt, its EST_RPS header and the sale items linked together in the database.
    /// </summary>
    public class ReciboProvisorioServicos : CupomNaoFiscal
    {
        PDV_CUPOM_NAO_FISCAL_EST_RPS cumpoEstRps;

        public ReciboProvisorioServicos()
        {
            CnDB = clsObjetos.CN;
        }

        public bool VerificaCNFeRpsPendente()
        {
            PDV_CUPOM_NAO_FISCAL vDadosCNFAberto = new PDV_CUPOM_NAO_FISCAL();
            var returnValue = false;

            try
            {
                if (getCupomNaoFiscalAtual(ref vDadosCNFAberto))
                {
                    // verifica se caso exista o CN aberto, verifica se é do tipo RPS
                    if (vDadosCNFAberto.tp_cupom_nao_fiscal == enumTpCupomNaoFiscal.TpRecbtoServicos)
                    {
                        returnValue = InsereOuAlteraDadosRPS(vDadosCNFAberto);

                        DadosCupomNaoFiscal = vDadosCNFAberto;
                    }
                }


                return returnValue;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro ao ReciboProvisorioServicos.VerificaRpsPendente: \n" + ex, false);

                return false;
            }
            finally
            {
                vDadosCNFAberto = null;
            }
        }

        private bool InsereOuAlteraDadosRPS(PDV_CUPOM_NAO_FISCAL DadosCNFAberto)
        {
            // The same EST_RPS key object is reused across calls. Only the four key fields are
            // refreshed before the upsert.
            if (cumpoEstRps == null)
            {
                cumpoEstRps = new PDV_CUPOM_NAO_FISCAL_EST_RPS();
            }

            cumpoEstRps.cd_ctr = DadosCNFAberto.cd_ctr;
            cumpoEstRps.cd_cx = DadosCNFAberto.cd_cx;
            cumpoEstRps.cd_emp = DadosCNFAberto.cd_emp;
            cumpoEstRps.cd_filial = DadosCNFAberto.cd_filial;

            return CnDB.UpdateOrInsertClass(cumpoEstRps, true, false, true);
        }

        public bool CancelaRps()
        {
            var returnValue = false;

            if (CancelaCNF())
            {
                returnValue = true;
            }

            return returnValue;
        }

        public bool AbreCupomNaoFiscalRps()
        {
            var returnValue = false;
            Cliente vClassCliente = new Cliente(clsObjetos.CN);

            // Only integration model 0 starts a fresh receipt with the final-consumer customer.
            // Other models open the receipt with whatever DadosCupomNaoFiscal already holds.
            if (clsParametros.RPS_MODELO_INTEGRACAO == 0)
            {
                DadosCupomNaoFiscal = new PDV_CUPOM_NAO_FISCAL();

                DadosCupomNaoFiscal.tp_cupom_nao_fiscal = enumTpCupomNaoFiscal.TpRecbtoServicos;
                DadosCupomNaoFiscal.cd_cli = vClassCliente.GetClienteConsFinal();
            }

            

            if (AbreCNF(0))
            {
                // caso o modelo de integração seja de preenchimento em tela, 
                // não existem as informações de serviço, esses serão preenchidos após o click em confirmar do frm_AddItem no metodo "AdicionaItem"
                if (clsParametros.RPS_MODELO_INTEGRACAO == 1)
                {
                    returnValue = true;
                }
                else
                {
                    // modelo de integração por aparato ou api 
                    returnValue = InsereOuAlteraDadosRPS(DadosCupomNaoFiscal);
                }
            }

            return returnValue;
        }

        public bool AdicionaServicoAoRps(List<PDV_CUPOM_NAO_FISCAL_EST_RPS_IT> servico)
        {
            var returnValue = false;

            foreach (var ItemDeServico in servico)
            {
                returnValue |= !AdicionaServicoAoPdvCupomNaoFiscal(ItemDeServico);
            }

            return !returnValue;
        }

        public bool AdicionaServicoAoPdvCupomNaoFiscal(PDV_CUPOM_NAO_FISCAL_EST_RPS_IT servico, PDV_VD dadosVenda = null)
        {
            try
            {
                InicializaDadosCupomNaoFiscal(servico, dadosVenda);

                // The transaction starts only after initialization, so the EST_RPS key row written
                // while checking for a pending receipt is stored outside this transaction.
                if (!CnDB.BeginTransacion())
                {
                    return false;
                }

                // verifica se o cupom não físcal já existe no banco, caso não exista ele será inserido
                if (AlteraCNFEAtualizaItens(servico))
                {
                    CnDB.CommitTransacion();

                    return true;
                }


                CnDB.RollbackTransacion();
                return false;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro ao adicionar serviço ao cupom não fiscal ou EST_RPS: " + ex.Message, false);

                // Exceptions roll back the open transaction and are reported as false, so callers
                // never see them.
                CnDB.RollbackTransacion();
                return false;
            }
        }

        private void InicializaDadosCupomNaoFiscal(PDV_CUPOM_NAO_FISCAL_EST_RPS_IT servico, PDV_VD dadosVenda = null)
        {
            // Reloads the open receipt from the database. DadosCupomNaoFiscal is replaced only
            // when that receipt is of the service type; otherwise the current instance data stays
            // in use.
            VerificaCNFeRpsPendente();

            // não ta populando o codigo do caixa de maneira diferente da que é setada
            // no dadosCupomNaoFiscal
            servico.cd_ctr = DadosCupomNaoFiscal.cd_ctr;
            servico.cd_cx = DadosCupomNaoFiscal.cd_cx;
            servico.cd_emp = DadosCupomNaoFiscal.cd_emp;
            servico.cd_filial = DadosCupomNaoFiscal.cd_filial;

            // The receipt total is the sum of its services: this service is added to the total
            // reloaded above, less what the same item held when it is being replaced.
            var itemGravado = new PDV_CUPOM_NAO_FISCAL_EST_RPS_IT { cd_emp = servico.cd_emp, cd_filial = servico.cd_filial, cd_cx = servico.cd_cx, cd_ctr = servico.cd_ctr, cd_ctr_it = servico.cd_ctr_it };
            CnDB.getReg(ref itemGravado);
            DadosCupomNaoFiscal.vlr_to_cupom += servico.vlr_total - itemGravado.vlr_total; // atualiza o valor total do cupom não físcal com o servico

            // atualiza os dados do vlr_total e os valoes de vlr_dinh, vlr_cartao e vlr_chqs proporcionalmente
            AtualizaDadosValorCupomNaoFiscalServicoSemTela(DadosCupomNaoFiscal, dadosVenda);

            // The receipt is queued in the list that AlteraCNF persists later, so this must run
            // before AlteraCNFEAtualizaItens.
            ListaPDV_CUPOM_NAO_FISCAL.Add(DadosCupomNaoFiscal);
        }

        private bool AlteraCNFEAtualizaItens(PDV_CUPOM_NAO_FISCAL_EST_RPS_IT servico)
        {
            if (AlteraCNF(false, false) && AtualizaItensDeServico(servico))
            {
                return true;
            }

            return false;
        }

        private bool AtualizaItensDeServico(PDV_CUPOM_NAO_FISCAL_EST_RPS_IT servico)
        {
            return CnDB.UpdateOrInsertClass(servico, true, true, true);
        }

        // linha criada como opção para calcular os proporcionais do tipo de
        // pagamentos em cima do valor total do recibo provisorio
        private void AtualizaDadosValorCupomNaoFiscalServicoSemTela(PDV_CUPOM_NAO_FISCAL cupomNaoFiscal, PDV_VD dadosVenda)
        {
            // With no sale data, the payment fields of the receipt are left as they are.
            if (dadosVenda != null)
            {
                var vlrTotalDinh = 0d;
                var vlrTotalCartao = 0d;
                var vlrTotalChqs = 0d;

                var totalTipoPagamentos = (dadosVenda.vlr_dinh + dadosVenda.vlr_cartao + dadosVenda.vlr_chqs);

                // When the payments fit inside the receipt total, they are copied unchanged. A
                // zero payment sum also lands here, which keeps the division below from running
                // with a zero divisor.
                if (totalTipoPagamentos <= cupomNaoFiscal.vlr_to_cupom)
                {
                    vlrTotalDinh = dadosVenda.vlr_dinh;
                    vlrTotalCartao = dadosVenda.vlr_cartao;
                    vlrTotalChqs = dadosVenda.vlr_chqs;
                }
                else
                {
                    // Payments are scaled down so that their sum matches the receipt total. For
                    // example, with a total of 100 and payments of 90 cash and 60 card (150), the
                    // ratio is 0.6667, giving 60 cash and 40 card.
                    var vlrDecimalPercentual = cupomNaoFiscal.vlr_to_cupom / totalTipoPagamentos;

                    vlrTotalDinh = (dadosVenda.vlr_dinh) * vlrDecimalPercentual;
                    vlrTotalCartao = (dadosVenda.vlr_cartao) * vlrDecimalPercentual;
                    vlrTotalChqs = (dadosVenda.vlr_chqs) * vlrDecimalPercentual;
                }
                //valores de pagamento

                cupomNaoFiscal.vlr_dinh = Math.Round((vlrTotalDinh), 2);
                cupomNaoFiscal.vlr_cartao = Math.Round((vlrTotalCartao), 2);
                cupomNaoFiscal.vlr_chqs = Math.Round((vlrTotalChqs), 2);
            }
        }

        public bool AdicionaServicoAoEstRps(
            PDV_CUPOM_NAO_FISCAL_EST_RPS_IT servico,
            PDV_VD dadosVenda
            )
        {
            daPersistClass vClass = new daPersistClass(CnDB);
            bool returnValue = false;

            DataSet vDs = new DataSet();
            System.Text.StringBuilder vSQL = new System.Text.StringBuilder();
            Venda vClassVenda = new Venda(CnDB);

            // Uses the first normal sale item whose product matches the service. Its values feed
            // the tax fields filled in further down. With no sale (cd_vd 0, the S receipt), the
            // service's own values stand in for the item.
            PDV_VD_IT vDadosVenda = vClassVenda.ObtenhaListaDeItensDaVenda(clsObjetos.intCdEmp, clsObjetos.intCdFilial, dadosVenda.cd_vd,
                enumStProdVd.stNormal)
                .FirstOrDefault(p => p.cd_prod == servico.cd_prod) ?? new PDV_VD_IT { vlr_liq_it = servico.vlr_total, vlr_desc_it = servico.vlr_desconto };

            Collection vResProduto =
                CnDB.RetCampos("EST_PROD_CPL p Inner Join EST_PROD as l on l.cd_prod = p.cd_prod",
                "p.nr_serv_mun, p.tp_prod, p.perc_pis, p.perc_cofins, l.ds_usual as desc_servico",
                $"p.cd_prod = {servico.cd_prod} And p.cd_emp = {clsObjetos.intCdEmp} And p.cd_filial = {clsObjetos.intCdFilial}"
                );

            EST_RPS_IT RPS_IT = new EST_RPS_IT()
            {
                rps_id = DadosEST_RPS.id,
                cd_emp = clsObjetos.intCdEmp,
                cd_filial = clsObjetos.intCdFilial,
                CD_PROD = servico.cd_prod.ToInt32(),
                QTD_SERV = servico.qt_it.ToInt32(),
                VLR_UNITARIO = servico.vlr_unitario,
                VLR_DESCONTO = servico.vlr_desconto,
                VLR_TOTAL = servico.vlr_total,
                VLR_ISS_RETIDO = 0,
                ITEM_LISTA_SERVICO = vResProduto["nr_serv_mun"].ToString(),
                DESC_SERVICO = vResProduto["desc_servico"].ToString(),
                CD_MUN_INCIDENCIA = 0,
                SERIE_PRESTACAO = 0,
                SERV_TRIBUTAVEL = 1,
                TP_RECOLHIMENTO = 0,
                CD_CNAE = clsObjetos.Filial.cnae.ToInt32()
            };

            vSQL.Clear();
            vSQL.Append(string.Format(
                "SELECT VALOR FROM EST_RPS_CONFIG WHERE CD_FILIAL = {0} " +
                " AND PARAM ='CD_TRIB_MUNICIPIO'", clsObjetos.intCdFilial));

            if (CnDB.getReg(ref vDs, vSQL))
            {
                var conf = vDs.Tables[0].Rows[0]["VALOR"].ToString();
                // An empty configuration value becomes municipal taxation code 0.
                RPS_IT.CD_TRIB_MUNICIPIO = !string.IsNullOrEmpty(conf) ? conf.ToInt32() : 0;
            }

            // The item id is reserved before the transaction starts.
            if (!vClass.NextID(ref RPS_IT))
            {
                return returnValue;
            }

            // Everything from the RPS item insert up to AlteraCNF shares this one transaction.
            if (!CnDB.BeginTransacion())
            {
                return returnValue;
            }
            if (vClass.Add(ref RPS_IT))
            {
                // Limpando a memória
                vClass.Dispose();
                returnValue = true;
            }
            else
            {
                CnDB.RollbackTransacion();
                return returnValue = false;
            }

            // PDV_VD_IT_EST_RPS

            PDV_VD_IT_EST_RPS outVDEST = new PDV_VD_IT_EST_RPS()
            {
                id = DadosEST_RPS.id,
                cd_emp = dadosVenda.cd_emp,
                cd_filial = dadosVenda.cd_filial,
                cd_vd = dadosVenda.cd_vd.ToInt32(),
                cd_it = vDadosVenda.cd_it
            };

            // With no sale there is no sale item to link.
            returnValue = dadosVenda.cd_vd == 0 || CnDB.UpdateOrInsertClass(outVDEST, true, true, true);

            // só adiciona ao EST_RPS caso tenha incluído em AdicionaServicoAoPdvCupomNaoFiscal
            if (returnValue)
            {
                // regimeTributacao:
                // 1 - Microempresa municipal
                // 2 - Estimativa
                // 3 - Sociedade de Profissionais
                // 4 - Cooperativa
                // 5 - Microempresário Individual (MEI)
                // 6 - Microempresário e Empresa de Pequeno Porte (ME EPP)
                // 7 - Autorizado pela Sec. de Finanças
                // 12 - Nenhum para posterior regra;
                DadosEST_RPS.reg_esp_trib = (clsParametros.NFSE_REGIME_ESP_TRIBUTACAO == 0) ? 12 : clsParametros.NFSE_REGIME_ESP_TRIBUTACAO;

                // The header holds the value of this single item, not a sum over items.
                DadosEST_RPS.vlr_servicos = RPS_IT.VLR_TOTAL;
                DadosEST_RPS.status = enumStCupomNaoFiscal.stNormal.GetHashCode();
                DadosEST_RPS.dt_emis = clsFuncoes.GetData().ToDate(); // esse dt_emis = dt_autorizacao, ele será utilizado para montar a trama no momento do envio
                DadosEST_RPS.opt_simples = clsObjetos.Filial.flag_micro_empresa;

                // Para o integrador gerar a nota tem que ter
                DadosEST_RPS.vlr_base_calculo = vDadosVenda.vlr_base_calc;
                // PIS and COFINS are percentages of the item's net value. For example, a net value
                // of 200 at 1.65% gives 3.30.
                DadosEST_RPS.vlr_cofins = Math.Round((vDadosVenda.vlr_liq_it * vResProduto["perc_cofins"].ToDouble() / 100), 2);
                DadosEST_RPS.vlr_pis = Math.Round((vDadosVenda.vlr_liq_it * vResProduto["perc_pis"].ToDouble() / 100), 2);
                DadosEST_RPS.vlr_liquido_nfse = vDadosVenda.vlr_liq_it;

                DadosEST_RPS.vlr_desc_incondicionado = vDadosVenda.vlr_desc_it;
                DadosEST_RPS.vlr_desc_condicionado = dadosVenda.vlr_desc;

                DadosEST_RPS.perc_alq_iss = vDadosVenda.tx_icms_it;

                DadosEST_RPS.vlr_red_bc = vDadosVenda.vlr_base_calc;
                DadosEST_RPS.vlr_aprox_imposto = vDadosVenda.vlr_imposto_uf_it;
                DadosEST_RPS.perc_alq_aprox_imposto = vDadosVenda.tx_imposto_uf_it;

                DadosEST_RPS.vlr_iss = vDadosVenda.vlr_liq_it;
                DadosEST_RPS.vlr_iss_ret = vDadosVenda.vlr_icms_ret;
                DadosEST_RPS.cd_nt_op_servico = 1;
                DadosEST_RPS.incent_fiscal = 2;
                DadosEST_RPS.trib_mun = clsObjetos.Filial.cd_regime_trib_sn;
                DadosEST_RPS.trib_prest = 0;
                DadosEST_RPS.vlr_deducoes = 0.0;
                DadosEST_RPS.vlr_inss = 0.0;
                DadosEST_RPS.vlr_ir = 0.0;
                DadosEST_RPS.vlr_csll = 0.0;
                DadosEST_RPS.vlr_otr_retencoes = 0.0;
                DadosEST_RPS.vlr_repasse = 0.0;

                // The RPS number is taken from the header id.
                DadosEST_RPS.num_rps = DadosEST_RPS.id.ToInt32();

                // Série da NFS-e
                vSQL.Clear();
                vSQL.Append(string.Format(
                    "SELECT VALOR FROM EST_RPS_CONFIG WHERE CD_FILIAL = {0} " +
                    " AND PARAM ='RPS_SERIE'", clsObjetos.intCdFilial));

                if (CnDB.getReg(ref vDs, vSQL))
                {
                    var serieRPS = vDs.Tables[0].Rows[0]["VALOR"].ToString();
                    // An empty series setting is stored as series 0.
                    DadosEST_RPS.serie_rps = !string.IsNullOrEmpty(serieRPS) ? serieRPS.ToInt32() : 0;
                }

                // Product type 10 maps to service and 11 to compounded; any other type is marked
                // as undefined.
                switch (vResProduto["tp_prod"].ToInt32())
                {
                    case 10:
                        DadosEST_RPS.tp_rps = enumTipoRps.Servico.GetHashCode();
                        break;
                    case 11:
                        DadosEST_RPS.tp_rps = enumTipoRps.Manipulado.GetHashCode();
                        break;
                    default:
                        DadosEST_RPS.tp_rps = enumTipoRps.NaoDefinido.GetHashCode();
                        break;
                }

                // Tomador
                // Todas as informações do tomador será buscado na tabela rc_cli, cd_cid é utilizado
                // pois não haverá verificação antes do requestAutorizar para identificar o cd_municipio
                // caso esteja inconsistente o cadastro na tabela rc_cid.

                vSQL.Clear();
                vSQL.Append(string.Format(
                    @"SELECT rc_cli.*, glb_cid.cd_municipio_ibge FROM rc_cli 
                                 INNER JOIN glb_cid ON glb_cid.cd_cid = rc_cli.cd_cid 
                                 WHERE rc_cli.cd_cli = {0}  
                                 and rc_cli.cd_emp ={1}"
                    , dadosVenda.cd_cli, clsObjetos.intCdEmp));

                if (CnDB.getReg(ref vDs, vSQL))
                {
                    DadosEST_RPS.rz_tomador = vDs.Tables[0].Rows[0]["rz_cli"].ToString();
                    DadosEST_RPS.end_tomador = vDs.Tables[0].Rows[0]["end_cli"].ToString();
                    DadosEST_RPS.cnpj_tomador = vDs.Tables[0].Rows[0]["cgc_cpf"].ToString();
                    DadosEST_RPS.nr_tomador = vDs.Tables[0].Rows[0]["numero"].ToString();
                    DadosEST_RPS.cpl_tomador = vDs.Tables[0].Rows[0]["complemento_residencial"].ToString();
                    DadosEST_RPS.bairro_tomador = vDs.Tables[0].Rows[0]["bairro"].ToString();

                    // Interpolation turns DBNull into an empty string. When the city has no IBGE
                    // code, the internal city code is sent instead.
                    if (string.IsNullOrEmpty($"{vDs.Tables[0].Rows[0]["cd_municipio_ibge"]}"))
                    {
                        DadosEST_RPS.cd_mun_tomador = vDs.Tables[0].Rows[0]["cd_cid"].ToString();
                    }
                    else
                    {
                        DadosEST_RPS.cd_mun_tomador = vDs.Tables[0].Rows[0]["cd_municipio_ibge"].ToString();
                    }

                    DadosEST_RPS.cep_tomador = vDs.Tables[0].Rows[0]["cep"].ToString();
                    DadosEST_RPS.tel_tomador = vDs.Tables[0].Rows[0]["tel"].ToString();
                    DadosEST_RPS.email_tomador = vDs.Tables[0].Rows[0]["email"].ToString();

                    // This lookup reuses vDs and overwrites the customer row, so every customer
                    // field must be read before this point.
                    if (!string.IsNullOrEmpty($"{vDs.Tables[0].Rows[0]["cd_cid"]}"))
                    {
                        vSQL.Clear();
                        vSQL.Append(" SELECT ds_cid, uf FROM glb_cid WHERE cd_cid = " +
                            vDs.Tables[0].Rows[0]["cd_cid"].ToString() + " ");

                        if (CnDB.getReg(ref vDs, vSQL))
                        {
                            DadosEST_RPS.uf_tomador = vDs.Tables[0].Rows[0]["uf"].ToString();
                            DadosEST_RPS.cidade_tomador = vDs.Tables[0].Rows[0]["ds_cid"].ToString();
                        }
                    }
                }

                // Prestador

                vSQL.Clear();

                DadosEST_RPS.cnpj_prestador = clsFuncoes.MascaraCNPJCPF(clsObjetos.Filial.cgc);
                DadosEST_RPS.insc_mun_prestador = clsObjetos.Filial.insc_muni;
                DadosEST_RPS.end_prestador = clsObjetos.Filial.end_filial;
                DadosEST_RPS.cpl_prestador = clsObjetos.Filial.complemento;
                DadosEST_RPS.bairro_prestador = clsObjetos.Filial.bairro;
                DadosEST_RPS.cep_prestador = clsObjetos.Filial.cep;
                DadosEST_RPS.tel_prestador = clsObjetos.Filial.tel;
                DadosEST_RPS.rz_prestador = clsObjetos.Filial.rz_filial;
                DadosEST_RPS.cd_pais_prestador = "1058";
                // The area code is the first two digits of the branch phone number once it is
                // reduced to digits.
                DadosEST_RPS.ddd_prestador = clsFuncoes.LimpaNumeros(clsObjetos.Filial.tel).Left(2);
                DadosEST_RPS.email_prestador = clsObjetos.Filial.email;
                DadosEST_RPS.nr_prestador = clsObjetos.Filial.numero;

                vSQL.Clear();
                vSQL.Append($" SELECT ds_cid, uf FROM glb_cid WHERE cd_cid = {clsObjetos.Filial.cd_cid} ");

                // The branch city and state are set only when the city row is found; otherwise
                // they keep their earlier values.
                if (CnDB.getReg(ref vDs, vSQL))
                {
                    DadosEST_RPS.uf_prestador = vDs.Tables[0].Rows[0]["uf"].ToString();
                    DadosEST_RPS.cidade_prestador = vDs.Tables[0].Rows[0]["ds_cid"].ToString();
                }

                // The initial value is copied from the ISS value set above.
                DadosEST_RPS.vlr_inicial = DadosEST_RPS.vlr_iss;
                DadosEST_RPS.vlr_multa = 0.0;
                DadosEST_RPS.vlr_juros = 0.0;
                DadosEST_RPS.vlr_ipi = 0.0;
                DadosEST_RPS.pgto_parc_antecip = 0;

                // The header is queued here so that AlteraCNF persists it and the emission time
                // can be stamped after commit.
                ListaEST_RPS.Add(DadosEST_RPS);

                #region[Tributação IBS e CBS]
                // Failures in the IBS/CBS block are only logged. The receipt is still saved
                // without that row.
                try
                {
                    // IBS/CBS rows are written only when the tax-reform flag is enabled.
                    if (clsParametros.HABILITAR_REFORMA_TRIBUTARIA)
                    {
                        DataSet fp = new DataSet();
                        if (vClassVenda.BuscaDadosImpostosIBS_CBS(ref fp, servico.cd_prod))
                        {
                            // Rates are rounded to two decimals. The tax values start at zero and
                            // are computed right after the object is built.
                            EST_RPS_IT_IBS_CBS it = new EST_RPS_IT_IBS_CBS
                            {
                                //pkey
                                rps_id = RPS_IT.rps_id,
                                rps_it_id = RPS_IT.id,

                                //fkeys
                                finNFSe = 0,                                                //FIXO - Finalidade de emissão da NFS-e - (0-Normal,1-Complementar,2-Ajuste,3-Redução de valor)
                                indFinal = 1,                                               //FIXO - Indica Consumidor Final
                                indDest = 0,                                                //FIXO - Indica o destinatário do DPS nas operações de prestação/tomada de serviço (0-Tomador/1-Intermediário)

                                //Referente ao cadastro do produto/serviço
                                cIndOp = fp.Tables[0].Rows[0]["CD_IND_OPER"].ToString(),   //OPcional => Código indicador de operação de fornecimento - Tabela Nacional                                            
                                cst = fp.Tables[0].Rows[0]["CST_IBS_CBS"].ToString(),       //Opcional referente a planilha de valores da reforma tributária <Atual Portaria cTrib>
                                cClassTrib = fp.Tables[0].Rows[0]["CLASS_TRIB_IBS_CBS"].ToString(),
                                cCredPres = "",                                             //Opcional
                                cstReg = "",                                                //Opcional
                                cClassTribReg = "",                                         //Opcional
                                pDifUf = Math.Round((fp.Tables[0].Rows[0]["PERC_IBS_UF_DIFERIMENTO"]).ToDecimal(), 2),  //Opcional percentual de diferimento
                                pDifMun = Math.Round((fp.Tables[0].Rows[0]["PERC_IBS_MUN_DIFERIMENTO"]).ToDecimal(), 2),  //Opcional percentual de diferimento
                                pDifCbs = Math.Round((fp.Tables[0].Rows[0]["PERC_CBS_DIFERIMENTO"]).ToDecimal(), 2),      //Opcional percentual de diferimento
                                tpOper = 0,                                                                                //Tipo de operação
                                refNFSe = "",                                               //Referencia da NFSe <chave de acesso da NFSe que está referenciando>
                                tpEnteGov = 0,                                              //FIXO - Tipo do ente governamental (0-VAZIO) -- unico aceito no cenario antigo

                                //C.8 Informações IBSCBS - Valores Base de Cálculo e Valores Calculados 
                                cLocalidadeIncid = this.DadosEST_RPS.cd_mun_tomador,        //cd Localidade de incidencia municipal - Obrigatorio caso ja esteja em vigencia -- está no XTDNS0091-SCH-v1-00.xsd			
                                xLocalidadeIncid = this.DadosEST_RPS.cidade_tomador,        //Obrigatorio caso ja esteja em vigencia -- está no XTDNS0091-SCH-v1-00.xsd		
                                vBc = Math.Round(this.DadosEST_RPS.vlr_iss.ToDecimal(), 2),                               //Valor da B.C.: Será registrada a BC geral que é usada como referência do cálculo da alíquota
                                vCalcReeRepRes = 0.00M,//FIXO                               //Valor utilizado no cálculo do valor do IBS e CBS após a Redução, no caso do motivo de ressarcimento (indTotal=2 - Devolução de Venda)
                                pIbsUf = Math.Round((fp.Tables[0].Rows[0]["PERC_IBS_UF"]).ToDecimal(), 2),                //IVA Inferido
                                pRedAliqUf = Math.Round((fp.Tables[0].Rows[0]["PERC_IBS_UF_RED"]).ToDecimal(), 2),        //IVA Result
                                pAliqEfetUf = Math.Round((fp.Tables[0].Rows[0]["PERC_IBS_UF_RED_EFET"]).ToDecimal(), 2),  //IVA Sugerida
                                pIbsMun = Math.Round((fp.Tables[0].Rows[0]["PERC_IBS_MUN"]).ToDecimal(), 2),              //IVA Inferido
                                pRedAliqMun = Math.Round((fp.Tables[0].Rows[0]["PERC_IBS_MUN_RED"]).ToDecimal(), 2),      //IVA Result
                                pAliqEfetMun = Math.Round((fp.Tables[0].Rows[0]["PERC_IBS_MUN_RED_EFET"]).ToDecimal(), 2),//IVA Sugerida
                                pCbs = Math.Round((fp.Tables[0].Rows[0]["PERC_CBS"]).ToDecimal(), 2),                     // CBS INFERIDA
                                pRedAliqCbs = Math.Round((fp.Tables[0].Rows[0]["PERC_CBS_RED"]).ToDecimal(), 2),          // CBS RESULT
                                pAliqEfetCbs = Math.Round((fp.Tables[0].Rows[0]["PERC_CBS_RED_EFET"]).ToDecimal(), 2),    // CBS
                                vTotNF = DadosEST_RPS.vlr_liquido_nfse.ToDecimal(),          //Informar o total da venda, serviços, etc... de onde está saindo o valor da BC                                 

                                // O campo tot_pRedAliqCbs Percentual de utilização de Crédito Acumulado do CBS - pRedAliqCbs
                                // no xml vem zerado quando o cnpj não vai na trigger de regulares que nao vai seguir os valores das aliquotas corretas
                                pRedAliqCompraGov = 0.00M,//FIXO                             //Percentual de redução da Compra Governamental
                                pEfetIbsUfRegular = 0.00M,//FIXO                             //Alíquota efetiva do IBS relativa ao Estado Regra
                                vTribIbsUfRegular = 0.00M,//FIXO                             //Tributo da Operação IBS – Estado
                                pEfetIbsMunRegular = 0.00M,//FIXO                            //Alíquota efetiva do IBS relativa ao Município Regra
                                vTribIbsMunRegular = 0.00M,//FIXO                            //Tributo da Operação IBS – Município
                                pEfetCbsRegular = 0.00M,//FIXO                               //Alíquota efetiva da CBS Regra
                                vTribCbsRegular = 0.00M,//FIXO                               //Tributo da Operação
                                pEfetIbsUfCompraGov = 0.00M,//FIXO                          //Alíquota efetiva do IBS relativa ao Estado Compra
                                vTribIbsUfCompraGov = 0.00M,//FIXO                          //Tributo IBS – Estado considerando a Compra
                                pEfetIbsMunCompraGov = 0.00M,//FIXO                         //Alíquota efetiva do IBS relativa ao Município Compra
                                vTribIbsMunCompraGov = 0.00M,//FIXO                         //Tributo IBS – Município considerando a Compra
                                pEfetCbsCompraGov = 0.00M,//FIXO                            //Alíquota efetiva da CBS relativa â Compra
                                vTribCbsCompraGov = 0.00M,//FIXO                            //Tributo da Operação relativo â Compra
                                pCredPresumidoIbs = 0.00M,//FIXO                            //Percentual de crédito presumido do Tributo IBS_CBS – IBS
                                vCredPresumidoIbs = 0.00M,//FIXO                            //Valor de Crédito presumido do Tributo IBS_CBS – IBS
                                pCredPresumidoCbs = 0.00M,//FIXO                            //Percentual de crédito presumido do Tributo IBS_CBS – Cbs                                                                                                                                  
                                vCredPresumidoCbs = 0.00M,//FIXO                            //Valor de Crédito presumido do Tributo IBS_CBS – Cbs
                                vDifIbsUf = 0.00M,//FIXO                                    //Valor do diferimento IBS - Estado
                                vDifIbsMun = 0.00M,//FIXO                                   //Valor do diferimento IBS - Município
                                vDifCbs = 0.00M,//FIXO                                      //Valor do diferimento CBS
                                tot_pAliqEfeRegIbsUf = 0.00M,
                                tot_vTribRegIbsUf = 0.00M,
                                tot_pAliqEfeRegIbsMun = 0.00M,
                                tot_vTribRegIbsMun = 0.00M,
                                tot_pAliqEfeRegCbs = 0.00M,
                                tot_vTribRegCbs = 0.00M,
                                tot_pIbsUf = Math.Round((fp.Tables[0].Rows[0]["PERC_IBS_UF"]).ToDecimal(), 2),            //IVA Sugerida
                                tot_vIbsUf = 0.00M,//FIXO                                    //Valor Total do IBS Estadual - calcular
                                tot_pIbsMun = Math.Round((fp.Tables[0].Rows[0]["PERC_IBS_MUN"]).ToDecimal(), 2),          //IVA Sugerida
                                tot_vIbsMun = 0.00M,//FIXO                                    //Valor Total do IBS Municipal - calcular
                                tot_pCbs = Math.Round((fp.Tables[0].Rows[0]["PERC_CBS"]).ToDecimal(), 2),                 //CBS                                
                                tot_vCbs = 0.00M,//FIXO                                      //Valor Total da CBS - calcular                                                    
                                tot_vIbsTot = 0.00M,//FIXO                                   //Valor Total do IBS - calcular
                                tot_pCredPresIbs = 0.00M,                                     //FIXO: Percentual do crédito presumido do IBS - 0
                                tot_vCredPresIbs = 0.00M,                                     //FIXO: Valor do crédito presumido do IBS - 0
                                tot_vDifUf = 0.00M,//FIXO                                    //Total diferimento Estadual
                                tot_vDifMun = 0.00M,//FIXO                                   //Total diferimento Municipal
                            };

                            // CST 011, 200 and 515 use the reduced effective rates; all other CSTs
                            // use the full rates.
                            bool RedPcAliqTrue = it.cst == "011" || it.cst == "200" || it.cst == "515";

                            if (RedPcAliqTrue)
                            {
                                // For example, a base of 200 at an effective CBS rate of 0.9%
                                // gives 1.80.
                                it.tot_vCbs = Math.Round((it.vBc * fp.Tables[0].Rows[0]["PERC_CBS_RED_EFET"].ToDecimal() / 100), 2);   //CBS INFERIDA
                                it.tot_vIbsUf = Math.Round((it.vBc * fp.Tables[0].Rows[0]["PERC_IBS_UF_RED_EFET"].ToDecimal() / 100), 2); //IBS INFERIDA
                                it.tot_vIbsMun = Math.Round((it.vBc * fp.Tables[0].Rows[0]["PERC_IBS_MUN_RED_EFET"].ToDecimal() / 100), 2);//IBS INFERIDA
                            }
                            else
                            {
                                it.tot_vCbs = Math.Round((it.vBc * fp.Tables[0].Rows[0]["PERC_CBS"].ToDecimal() / 100), 2);   //CBS INFERIDA
                                it.tot_vIbsUf = Math.Round((it.vBc * fp.Tables[0].Rows[0]["PERC_IBS_UF"].ToDecimal() / 100), 2); //IBS INFERIDA
                                it.tot_vIbsMun = Math.Round((it.vBc * fp.Tables[0].Rows[0]["PERC_IBS_MUN"].ToDecimal() / 100), 2);//IBS INFERIDA
                            }

                            // The total IBS is the sum of the state and municipal IBS only; CBS is
                            // not included.
                            it.tot_vIbsTot = it.tot_vIbsUf + it.tot_vIbsMun;                                                                 //IBS TOTAL
                            // The deferral is a percentage of the tax already computed. For
                            // example, 40% of 1.80 gives 0.72.
                            it.vDifIbsUf = Math.Round((fp.Tables[0].Rows[0]["PERC_IBS_UF_DIFERIMENTO"].ToDecimal() / 100 * (it.tot_vIbsUf)), 2);   //CALCULO DO IBS ESTADUAL DIFERIMENTO
                            it.vDifIbsMun = Math.Round((fp.Tables[0].Rows[0]["PERC_IBS_MUN_DIFERIMENTO"].ToDecimal() / 100 * (it.tot_vIbsMun)), 2); //CALCULO DO IBS MUNICIPAL DIFERIMENTO
                            it.vDifCbs = Math.Round((fp.Tables[0].Rows[0]["PERC_CBS_DIFERIMENTO"].ToDecimal() / 100 * (it.tot_vCbs)), 2);       //CALCULO DO CBS DIFERIMENTO

                            // Only the IBS deferrals are copied into the totals, because no CBS
                            // deferral total is kept here.
                            it.tot_vDifMun = it.vDifIbsMun;
                            it.tot_vDifUf = it.vDifIbsUf;

                            // This insert runs inside the transaction that is still open, so it
                            // commits or rolls back together with the receipt.
                            vClass.Add(ref it);
                        }
                        else
                        {
                            // Missing IBS/CBS data only warns the operator; issuing the receipt
                            // continues.
                            clsFuncoes.Informacao($"Não foi encontrado informações de impostos IBS e CBS para o serviço de código: {servico.cd_prod}, por favor revise as configurações do serviço no módulo de Configurações e a carga da tabela EST_TRIB_IBS_CBS.");
                        }
                    }
                }
                catch (Exception ex)
                {
                    clsFuncoes.LogSistema($"Erro na geração da tabela EST_RPS_IT_IBS_CBS. {ex.Message}", false);
                }
                #endregion

                // The receipt and the queued EST_RPS header are persisted last. The commit depends
                // on this call alone.
                returnValue = AlteraCNF(false, true);

                if (returnValue)
                {
                    CnDB.CommitTransacion();

                    // The emission time is stamped only after the commit, so that it records the
                    // moment the data was stored.
                    foreach (var rpsCreate in ListaEST_RPS)
                    {
                        AtualizarDataHoraEmissaoEst_Rps(rpsCreate.id, rpsCreate.num_rps);
                    }                    
                }
                else
                {
                    CnDB.RollbackTransacion();
                }

            }

            return returnValue;
        }

        private void AtualizarDataHoraEmissaoEst_Rps(long id, int num_rps)
        {
            try
            {
                // A zero id or number means the row was never numbered, and nothing is updated.
                if (id > 0 && num_rps > 0)
                {
                    CnDB.ExecutaSQL($"update est_rps set dt_emis = current_timestamp where id = {id} and num_rps  = {num_rps}");
                }
            }
            catch (Exception ex)
            {
                // Errors here are only logged, because the receipt is already committed.
                clsFuncoes.LogSistema("Erro na rotina AtualizarDataHoraEmissaoEst_Rps: " + ex.Message, false);
            }
        }
    }
}
