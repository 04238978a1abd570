/*
 * Turns the quote held in clsObjetos.dsOrcamento into a sale on this form. The first row of that
 * table supplies the sale header, and every row of the same table is then registered as an item or
 * a kit. The header is built as a PDV_VD and handed to venda. Then either a non-fiscal voucher
 * receipt is opened and finished in its own dialog, or a regular sale is opened and filled. After
 * the items come the quote link, the status change, the payment and partner records and the total
 * recalculation, in that order. Any failed step cancels the sale and clears the form, and the form
 * is disabled while the sale opens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.PersistenciaDB.Produtos;
using PDVNFCe.ConcentradorPBM;

namespace PDVNFCe.Forms
{
    public partial class frmVendas : frmModelo
    {
        /// <summary>
        /// tipoPbm only changes the status label and log at the start, and at the end a value of 5
        /// skips the partner discount pass. The quote itself must already be in
        /// clsObjetos.dsOrcamento. The method returns nothing; success leaves an open sale on
        /// screen, and failure leaves the form cleared or shows a message.
        /// </summary>
        private void CarregarOrcamento(int tipoPbm = 0)
        {
            // venda is the single sale object used by every later step, so header, items, quote
            // link and totals all go through this instance.
            PersistenciaDB.Venda venda = new PersistenciaDB.Venda(clsObjetos.CN);
            PersistenciaDB.Cliente cliente = new PersistenciaDB.Cliente(clsObjetos.CN);
            Produto produto = new Produto(clsObjetos.CN);
            StringBuilder strSql = new StringBuilder();
            DataSet dsRetorno = new DataSet();

            // The form's integration objects are wired into venda before the sale is opened, so
            // later calls on venda work with the same instances the form holds. The first four are
            // passed by ref, so venda may also replace the form's references.
            venda.SetBemMaisFidelidade(ref BemMaisFidelidade);
            venda.SetApiCresceVendas(ref ApiCresceVendas);
            venda.SetApiPropz(ref ApiPropz);
            venda.SetApiReShop(ref Reshop);
            venda.SetBeltaroPromo(BeltaroPromo);

            try
            {
                PDV_VD_IT DadosProduto;
                PDV_VD DadosVenda;
                PDV_VD_ORC DadosVendaOrc;
                PDV_VD_IT_LOTE DadosLotes;
                CupomNaoFiscal objCupom = new CupomNaoFiscal(clsObjetos.CN);
                Orcamento orcamento = new Orcamento(clsObjetos.CN);


                int intQtdeDigFidel;
                long lngCdCliConsumidor;
                bool booPrescricao;

                // lngDescRegistrado is passed by ref to the stock and lot lookup only for items
                // whose tipo_desconto is 26. It is reset to 0 for every other item, so a value
                // found for one item never reaches the next RegistraProduto.
                long lngDescRegistrado = 0;

                pnlBaseMsg.Visible = false;
                txtObs.Visible = false;
                lblObs.Visible = false;

                // A positive tipoPbm only writes a status text and two log lines. Refresh and
                // Update force the label to repaint before the long load that follows.
                if (tipoPbm > 0)
                {
                    lblDsProd.Text = "Registrando os produtos Venda PBM...Aguarde..";
                    lblDsProd.Refresh();
                    lblDsProd.Update();

                    clsFuncoes.LogSistema(lblDsProd.Text);

                    clsFuncoes.LogSistema("Rotina CarregaAutorizacaoPBM");
                }

                // With no quote loaded the method returns at once, and the finally block still
                // sets Enabled back to true.
                if (clsObjetos.dsOrcamento == null)
                {
                    return;
                }

                DateTime horaRota = DateTime.Now;

                // Header columns are read from row 0 only. The loop further down walks the same
                // table, so each item row carries the header columns as well. An empty table makes
                // Rows[0] throw, and the catch block reports it.
                DataRow drOrc = clsObjetos.dsOrcamento.Tables[0].Rows[0];

                lngCdVend = ExtensionMethods.ToLong(drOrc["cd_vend"]);
                lngCdOrc = ExtensionMethods.ToLong(drOrc["cd_orc"]);
                intCdFormaPgto = ExtensionMethods.ToInt32(drOrc["cd_frm_pgto"]);
                // A DBNull card column turns into an empty string through ToString, so a quote
                // without a card leaves booVdFidelidade false.
                booVdFidelidade = drOrc["nr_cartao_fidelidade"].ToString() != string.Empty;
                booVdTrocaPontos = ExtensionMethods.ToInt32(drOrc["vd_troca_fidel"]) == 1;
                booVdTelevendas = ExtensionMethods.ToLong(drOrc["nr_ped_televd"]) > 0;


                lngCdCliConsumidor = cliente.GetClienteConsFinal();
                intQtdeDigFidel = QTDE_DIGITOS_CARTAO_FIDELIDADE;
                // GetHashCode on an enum yields its underlying integer, so this compares the
                // stored tipo_pbm with the enum values. Any type other than Nenhum or Interno
                // counts as prescription, and that forces orig_orc to TeleVendas in the header
                // below.
                booPrescricao = ExtensionMethods.ToInt32(drOrc["tipo_pbm"]) != enumTpConv.Nenhum.GetHashCode() &&
                                ExtensionMethods.ToInt32(drOrc["tipo_pbm"]) != enumTpConv.Interno.GetHashCode();
                dblPontosCliente = ExtensionMethods.ToDouble(drOrc["qtde_pontos_cliente"]);

                // A constant of 0 falls back to 20 digits. The value later cuts the loyalty card
                // with Left, both in the header and in the info label.
                intQtdeDigFidel = intQtdeDigFidel == 0 ? 20 : intQtdeDigFidel;

                // DBNull becomes null here, and a null or blank value gets a fresh Guid in the
                // initializer below. As a result, every sale built here carries some
                // uid_plataforma_beltaro.
                string uidPlataformaBeltaro = drOrc["uid_plataforma_beltaro"] == DBNull.Value ? null : drOrc["uid_plataforma_beltaro"]?.ToString();

                // The header copies the quote columns one by one. nm_comprador is stripped of
                // special characters and then cut to 40 characters. cd_cli_troca_fidel takes
                // cd_cli only when vd_troca_fidel is 1 and is 0 otherwise.
                DadosVenda = new PDV_VD()
                {
                    cd_parceiro = ExtensionMethods.ToInt32(drOrc["comunica_api_parceiro"]),
                    nome_cliente_parceiro = drOrc["nome_desconto_parceiro"].ToString(),
                    cpf_cliente_parceiro = drOrc["cpf_desconto_parceiro"].ToString(),
                    uid_plataforma_beltaro = string.IsNullOrWhiteSpace(uidPlataformaBeltaro) ? Guid.NewGuid().ToString() : uidPlataformaBeltaro,
                    nr_orc = ExtensionMethods.ToLong(drOrc["cd_orc"]),
                    cd_cli = ExtensionMethods.ToLong(drOrc["cd_cli"]),
                    nr_ped_televd = ExtensionMethods.ToLong(drOrc["nr_ped_televd"]),
                    tipo_prazo_pgto = ExtensionMethods.ToInt32(drOrc["tipo_prazo_pgto"]),
                    cd_conv = ExtensionMethods.ToLong(drOrc["cd_conv"]),
                    qt_parc_conv = ExtensionMethods.ToInt32(drOrc["qt_parc_conv"]),
                    perc_rec_conv = ExtensionMethods.ToDouble(drOrc["perc_rec_conv"]),
                    tp_perc_rec_conv = ExtensionMethods.ToInt32(drOrc["tp_perc_rec_conv"]),
                    qtd_dias_prorrog = ExtensionMethods.ToInt32(drOrc["qtd_dias_prorrog"]),
                    vd_troca_fidel = ExtensionMethods.ToInt32(drOrc["vd_troca_fidel"]),
                    cd_cli_troca_fidel = ExtensionMethods.ToInt32(drOrc["vd_troca_fidel"]) == 1 ? ExtensionMethods.ToLong(drOrc["cd_cli"]) : 0,
                    tipo_pbm = (enumTpConv)ExtensionMethods.ToInt32(drOrc["tipo_pbm"]),
                    nr_cartao_pbm = drOrc["nr_cartao_pbm"].ToString(),
                    cd_projeto_pbm = drOrc["cd_projeto_pbm"].ToString(),
                    dados_adicionais = clsFuncoes.RemoverCharEspecial(drOrc["dados_adicionais"].ToString()),
                    nm_comprador = clsFuncoes.RemoverCharEspecial(drOrc["nm_comprador"].ToString()).Left(40),
                    cd_frm_pgto = ExtensionMethods.ToInt32(drOrc["cd_frm_pgto"]),
                    vlr_frete_tot = ExtensionMethods.ToDouble(drOrc["vlr_frete_tot"]),
                    nsu_vnd = drOrc["nsu_vnd"].ToString(),
                    flag_somente_desc_contrato = ExtensionMethods.ToInt32(drOrc["flag_somente_desc_contrato"]),
                    utiliza_desc_propz_orc = ExtensionMethods.ToInt32(drOrc["utiliza_desc_propz"]),
                    orig_orc = booPrescricao ? enumTpOrc.TeleVendas : (enumTpOrc)ExtensionMethods.ToInt32(drOrc["orig_orc"]),
                    flag_solic_crm = ExtensionMethods.ToInt32(drOrc["flag_solic_crm"]),
                    tipo_frete = ExtensionMethods.ToInt32(drOrc["tipo_frete"]),
                    dt_hr_emi_orc = ExtensionMethods.ToDate(drOrc["hr_emi"]),
                };

                // Only one of these three branches sets the card or CPF. With the Propz discount
                // the card comes from the quote CPF, or from the partner CPF when the quote CPF is
                // blank or "0". Otherwise a valid CPF/CNPJ with Nortadex active fills cgc_cpf. In
                // every other case the loyalty card is used.
                if (ExtensionMethods.ToBool(DadosVenda.utiliza_desc_propz_orc))
                {
                    // DBNull.ToString gives an empty string, so a missing quote CPF reaches the
                    // partner CPF too. For example, cgc_cpf " 0 " trims to "0" and selects
                    // cpf_desconto_parceiro. LimpaNumeros is applied to whichever value is chosen.
                    DadosVenda.nr_cartao_marka = clsFuncoes.LimpaNumeros(string.IsNullOrEmpty(drOrc["cgc_cpf"]?.ToString().Trim()) || drOrc["cgc_cpf"].ToString().Trim().Equals("0")
                        ? drOrc["cpf_desconto_parceiro"]?.ToString()
                        : drOrc["cgc_cpf"]?.ToString());
                }
                else if (clsFuncoes.ValidaCNPJCPF(drOrc["cgc_cpf"].ToString()) && nortadexAtivo)
                {
                    DadosVenda.cgc_cpf = drOrc["cgc_cpf"].ToString();
                }
                else
                {
                    // Left caps the card at intQtdeDigFidel characters, 20 when the constant is 0.
                    DadosVenda.nr_cartao_marka = drOrc["nr_cartao_fidelidade"].ToString().Left(intQtdeDigFidel);

                    // Atualizacao da Venda com o codigo do cliente do Beltaro Promo
                    if(string.IsNullOrEmpty(drOrc["cd_ctr_glb_tp_fidel_linxpromo"].ToString()))
                    {
                        // An empty quote column makes the code look the code up by branch and
                        // quote number; otherwise the quote's own value is converted and used.
                        DadosVenda.cd_ctr_glb_tp_fidel_linxpromo = RetornaCtrGlbTpFidelBeltaroPromo_EstOrcBeltaroPromo(clsObjetos.intCdFilial, DadosVenda.nr_orc);
                    }else
                    {
                        DadosVenda.cd_ctr_glb_tp_fidel_linxpromo = ExtensionMethods.ToLong(drOrc["cd_ctr_glb_tp_fidel_linxpromo"]);
                    }
                }

                // This runs after all three branches, so the promo discount type is always read by
                // branch and quote number.
                DadosVenda.tipo_desconto_beltaro_promo = RetornaTipoDescontoBeltaroPromo_EstOrc(clsObjetos.intCdFilial, DadosVenda.nr_orc);

                DadosVenda.venda_dotz = ExtensionMethods.ToBool(drOrc["venda_dotz"]);

                DadosVenda.cd_cli_dep = ExtensionMethods.ToLong(drOrc["cd_cli_dep"]);

                // vlr_conv_pbm starts at zero for a sale opened from a quote.
                DadosVenda.vlr_conv_pbm = 0.0;

                // The validity date is read only when the protocol column holds text, so an empty
                // protocol leaves both fields untouched.
                if (!string.IsNullOrEmpty(drOrc["protocolo_merck"].ToString()))
                {
                    DadosVenda.protocolo_merck = drOrc["protocolo_merck"].ToString();
                    DadosVenda.validade_merck = ExtensionMethods.ToDate(drOrc["validade_merck"]);
                }

                DadosVenda.tp_vd_api = ExtensionMethods.ToInt32(drOrc["tipo_venda_fidelize"]);

                // Any API sale type other than convenioInterno copies the loyalty card into
                // nr_cartao_api.
                if (DadosVenda.tp_vd_api != enumTipoVendaConvenioApi.convenioInterno.GetHashCode())
                {
                    DadosVenda.nr_cartao_api = drOrc["nr_cartao_fidelidade"].ToString();
                }

                // Only the apiCresceVendas type takes its subtotal discount from the quote.
                // Otherwise vlr_desc keeps the value it had after construction, which is what the
                // next line logs.
                if (DadosVenda.tp_vd_api == enumTipoVendaConvenioApi.apiCresceVendas.GetHashCode())
                {
                    DadosVenda.vlr_desc = ExtensionMethods.ToDouble(drOrc["vlr_desc_sub_total_crescevendas"]);
                }

                clsFuncoes.LogSistema("Valor DadosVenda.vlr_desc :" + DadosVenda.vlr_desc.ToString());
                // Consumer identification runs only when IDENTIF_CPF_CLI_PDV is on and the quote
                // client is not the final-consumer client. An agreement sale with
                // EMITE_NM_CPF_CLI_VD_CONV reads the CPF from the quote. Otherwise, with
                // PERMITE_CPF_PDV, it reads the CPF from the local rc_cli table.
                if (IDENTIF_CPF_CLI_PDV)
                {

                    if ((lngCdCliConsumidor != DadosVenda.cd_cli) && DadosVenda.cd_conv > 0 && EMITE_NM_CPF_CLI_VD_CONV)
                    {
                        // For an API sale type other than internal agreement, the quote CPF and
                        // buyer name are masked and taken as they are. For internal agreements,
                        // the client CPF is used only when it is non-empty and validates.
                        // resp_imp_dados_consumidor is set in both cases, even when neither
                        // sub-branch fills a CPF.
                        if (DadosVenda.tp_vd_api != enumTipoVendaConvenioApi.convenioInterno.GetHashCode())
                        {
                            DadosVenda.cgc_cpf = clsFuncoes.MascaraCNPJCPF(drOrc["cgc_cpf"].ToString());
                            DadosVenda.nm_cli = drOrc["nm_comprador"].ToString();
                        }
                        else if (drOrc["cgc_cpf_cli"] != null &&
                                 drOrc["cgc_cpf_cli"].ToString() != "" &&
                                 clsFuncoes.ValidaCNPJCPF(drOrc["cgc_cpf_cli"].ToString()))
                        {
                            DadosVenda.cgc_cpf = clsFuncoes.MascaraCNPJCPF(drOrc["cgc_cpf_cli"].ToString());
                            DadosVenda.nm_cli = drOrc["nm_fant_cli"].ToString();
                        }

                        DadosVenda.resp_imp_dados_consumidor = (int)enumRespPsqCliRefEcf.RqQual;
                    }
                    else if (lngCdCliConsumidor != DadosVenda.cd_cli && PERMITE_CPF_PDV)
                    {
                        // The query is built by plain concatenation of the company and client
                        // codes. On success, row 0 is read. A CPF that is empty or fails
                        // ValidaCNPJCPF leaves cgc_cpf, nm_cli and resp_imp_dados_consumidor
                        // unchanged.
                        strSql.Clear();

                        strSql.Append(" SELECT cgc_cpf, nm_fant");
                        strSql.Append(" FROM rc_cli");
                        strSql.Append(" WHERE cd_emp = " + clsObjetos.intCdEmp.ToString());
                        strSql.Append(" AND cd_cli = " + DadosVenda.cd_cli.ToString());

                        if (clsObjetos.CN.getReg(ref dsRetorno, strSql))
                        {
                            if (dsRetorno.Tables[0].Rows[0]["cgc_cpf"] != null &&
                                dsRetorno.Tables[0].Rows[0]["cgc_cpf"].ToString() != "")
                            {
                                if (clsFuncoes.ValidaCNPJCPF(dsRetorno.Tables[0].Rows[0]["cgc_cpf"].ToString()))
                                {
                                    DadosVenda.cgc_cpf = clsFuncoes.MascaraCNPJCPF(dsRetorno.Tables[0].Rows[0]["cgc_cpf"].ToString());
                                    DadosVenda.nm_cli = dsRetorno.Tables[0].Rows[0]["nm_fant"].ToString();

                                    DadosVenda.resp_imp_dados_consumidor = (int)enumRespPsqCliRefEcf.RqQual;
                                }
                            }
                        }
                        else
                        {
                            // A failed lookup is only logged, and the sale goes on without
                            // consumer identification.
                            clsFuncoes.LogSistema($"Cliente {DadosVenda.cd_cli} não localizado na base local.");
                        }
                    }

                }

                //Fidelidade Beltaro Promo
                if (clsParametrosPromo.USA_BELTARO_PROMO && clsParametrosPromo.BELTARO_PROMO_UTILIZA_FIDELIDADE)
                {
                    // When Beltaro Promo loyalty is on, a card it holds for this quote replaces
                    // whatever card the branches above set.
                    string nrCartao = new BeltaroPromo.clsFidelidade().GetCartaoOrcamento(ExtensionMethods.ToLong(drOrc["cd_orc"]).ToString());

                    // An empty result keeps whichever card the earlier branches chose.
                    if (!string.IsNullOrEmpty(nrCartao))
                    {
                        DadosVenda.nr_cartao_marka = nrCartao;
                    }
                }

                // Delivery change is copied only when it is positive, so 0 or a negative value
                // leaves vlr_troco unchanged.
                if (ExtensionMethods.ToDouble(drOrc["vlr_troco_entrega"]) > 0)
                {
                    DadosVenda.vlr_troco = ExtensionMethods.ToDouble(drOrc["vlr_troco_entrega"]);
                }

                if (this.HABILITA_CRM_BONUS)
                {
                    // The controller receives the header built so far and returns a row from the
                    // quote or from telesales, or null. Only a non-null row fills the bonus user,
                    // PIN flag and campaign, and marks crm_bonus_oriundo_orc as 1.
                    var rowDadosOrc = new CrmBonus.Controller.CrmBonusDadosVendaController().RetornaClienteOrcOuTeleVendas(DadosVenda);
                    if (rowDadosOrc != null)
                    {
                        DadosVenda.user_id_crm_bonus = rowDadosOrc["user_id_cliente"].ToString();
                        DadosVenda.utilizou_pin_master = ExtensionMethods.ToInt32(rowDadosOrc["utilizou_pin_master"]);
                        DadosVenda.id_campanha_crm_bonus = ExtensionMethods.ToLong(rowDadosOrc["id_campanha"]);
                        DadosVenda.crm_bonus_oriundo_orc = 1;
                    }
                }

                // The header must be on venda before AbreVenda. DadosVenda and venda.DadosVenda
                // refer to the same object from here on.
                venda.DadosVenda = DadosVenda;

                if (venda.DadosVenda != null &&
                    venda.DadosVenda.tipo_pbm == enumTpConv.FarmaciaPopular &&
                    clsFuncoes.ObtemUFEmissor().Equals("SC", StringComparison.OrdinalIgnoreCase))
                {
                    // The exemption note is set only for FarmaciaPopular sales whose emitter UF is
                    // SC, compared case-insensitively.
                    venda.DadosVenda.obs_isencao_icms_farm_popular = "Isenção Programa Farmácia Popular, RICMS/SC, Anexo 2, art. 1, inciso XVIII";
                }

                // The form stays disabled while the sale opens, and is enabled again when the
                // method ends.
                this.Enabled = false;

                // A quote whose obs contains "NrNCC", or that has gift-voucher items, does not
                // open a regular sale. It opens a non-fiscal receipt for vlr_tot_it, and this
                // branch ends the load in its own dialog.
                if (drOrc["obs"].ToString().Contains("NrNCC")
                    || PersistenciaDB.Produtos.Produto.VerificaSeTemItensValePresenteOrc(lngCdOrc))
                {
                    if (objCupom.AbreCNF(ExtensionMethods.ToDouble(drOrc["vlr_tot_it"]), true))
                    {
                        string msg = "Numero resgate vale presente: " + clsFuncoes.LimpaNumeros(drOrc["obs"].ToString());
                        string msgCliente = "CPF do cliente comprador do vale compra: " + clsFuncoes.MascaraCNPJCPF(drOrc["cgc_cpf_cli"].ToString());

                        // The shared quote is released before the receipt dialog opens.
                        clsObjetos.dsOrcamento = null;

                        frmFinalizaRecebimentos objFinalizaRecebimentos = new frmFinalizaRecebimentos(enumTpCupomNaoFiscal.TpValePresente, msg, null, false, msgCliente, true);
                        objFinalizaRecebimentos.ShowDialog(this);

                        Cartoes objCartao = new Cartoes(clsObjetos.CN);
                        // Because of short-circuit evaluation, TEF receipts are printed only after
                        // the dialog was confirmed. A confirmed and printed receipt moves the
                        // quote to status 1 and clears the form. Anything else cancels the
                        // receipt, and either outcome of the cancel shows a message and returns.
                        if (objFinalizaRecebimentos.Confirmou && objCartao.ImprimeComprovantesTEF(0))
                        {
                            if (orcamento.AlteraStatusOrcamento(ExtensionMethods.ToLong(drOrc["cd_orc"]), 1))
                            {
                                Limpar();
                                return;
                            }
                        }
                        else
                        {
                            if (!objCupom.CancelaCNF())
                            {
                                clsFuncoes.Informacao("Cancelamento do Cupom não fiscal não efetuado.Favor reter o cupom.");
                                return;
                            }
                            clsFuncoes.Informacao("Cupom não fiscal cancelado. Devido a não confirmação do recebimento.");
                            return;
                        }
                    }
                    else
                    {
                        clsFuncoes.Critica("Não foi possível abrir venda não fiscal.");
                        return;
                    }
                }
                else
                {
                    //Aqui é abertura de venda do orçamento
                    if (!venda.AbreVenda(this, IncentivaVendaDotz))
                    {
                        clsFuncoes.Critica("Não foi possível abrir venda.");
                        return;
                    }
                }

                // Enabled goes back on only after a sale is open.
                this.Enabled = true;

                if (Reshop != null)
                {
                    // Any tipo_pbm other than Interno or 0 flags the Reshop object as a PBM sale.
                    // The kit branch in the loop sets the same flag again.
                    if (DadosVenda.tipo_pbm != enumTpConv.Interno && DadosVenda.tipo_pbm != 0)
                    {
                        Reshop.SePBM = true;
                    }
                }

                // The PBM session data for this quote comes from est_orc_pbm. A missing terminal,
                // session or CPF, or a zero NSU or project, sets erroDermaClubOriundoOrcamento.
                // The dermaClub object is created only for a positive project id, with the next
                // NSU, so nsu_req 41 gives 42. ProdutosEnviadosDermaClub is set true even when the
                // error flag was raised.
                if (ExtensionMethods.ToInt32(drOrc["tipo_pbm"]) == enumTpConv.DermaClub.GetHashCode())
                {
                    strSql.Clear();
                    strSql.Append(" select id_terminal, nsu_req, numero_sessao, cd_projeto_ext, cgc_cpf from est_orc_pbm ");
                    strSql.AppendFormat(" where cd_emp = {0} and cd_filial = {1} and cd_orc = {2} ", clsObjetos.intCdEmp, clsObjetos.intCdFilial, ExtensionMethods.ToLong(drOrc["cd_orc"]));

                    DataSet dsEstOrcPBM = new DataSet();

                    if (clsObjetos.CN.getReg(ref dsEstOrcPBM, strSql))
                    {
                        var idTerminal = dsEstOrcPBM.Tables[0].Rows[0]["id_terminal"].ToString();
                        var numeroSessao = dsEstOrcPBM.Tables[0].Rows[0]["numero_sessao"].ToString();
                        var nsuReq = ExtensionMethods.ToLong(dsEstOrcPBM.Tables[0].Rows[0]["nsu_req"]);
                        var idProjetoExt = ExtensionMethods.ToInt32(dsEstOrcPBM.Tables[0].Rows[0]["cd_projeto_ext"]);
                        Program.cgc_cpfDermaclub = dsEstOrcPBM.Tables[0].Rows[0]["cgc_cpf"].ToString();

                        if (string.IsNullOrEmpty(idTerminal) || string.IsNullOrEmpty(numeroSessao) || nsuReq == 0 || idProjetoExt == 0 || string.IsNullOrEmpty(Program.cgc_cpfDermaclub))
                        {
                            Program.erroDermaClubOriundoOrcamento = true;
                        }
                        else
                        {
                            clsFuncoes.LogSistema("TODAS AS INFORMAÇÕES DA TABELA EST_ORC_PBM FORAM RECEBIDAS CORRETAMENTE PELO PDV");
                        }

                        if (idProjetoExt > 0)
                        {
                            dermaClub = new DermaClub(idProjetoExt, idTerminal, numeroSessao, nsuReq + 1);
                        }

                        Program.ProdutosEnviadosDermaClub = true;
                        // The header is logged only when a DermaClub object exists.
                        if (dermaClub != null)
                        {
                            var logDermaClub = dermaClub.idTerminal.ToString() + " " + dermaClub.numeroSessao.ToString() + " " + dermaClub.nsuReq.ToString() + " " + dermaClub.idProjeto.ToString();
                            clsFuncoes.LogSistema("CABEÇALHO REQUISIÇÃO DERMA CLUB");
                            clsFuncoes.LogSistema(logDermaClub);
                        }
                    }
                    else
                    {
                        // When no est_orc_pbm data is returned, the error flag is set, and the
                        // reconnect at the end of the method handles it.
                        Program.erroDermaClubOriundoOrcamento = true;
                    }
                }
                else if (ExtensionMethods.ToInt32(drOrc["tipo_pbm"]) == enumTpConv.Interno.GetHashCode())
                {
                    strSql.Clear();
                    strSql.Append(" select id_terminal, nsu_req, numero_sessao, cd_projeto_ext, cgc_cpf from est_orc_pbm ");
                    strSql.AppendFormat(" where cd_emp = {0} and cd_filial = {1} and cd_orc = {2} ", clsObjetos.intCdEmp, clsObjetos.intCdFilial, ExtensionMethods.ToLong(drOrc["cd_orc"]));

                    DataSet dsEstOrcPBM = new DataSet();

                    // For Interno, finding the est_orc_pbm row sets the error flag and stores its
                    // CPF. That flag leads to the reconnect prompt at the end of the method.
                    if (clsObjetos.CN.getReg(ref dsEstOrcPBM, strSql))
                    {
                        Program.erroDermaClubOriundoOrcamento = true;
                        Program.cgc_cpfDermaclub =  dsEstOrcPBM.Tables[0].Rows[0]["cgc_cpf"].ToString();
                    }

                }

                // The discount list is rebuilt on every load, so items from an earlier quote are
                // not kept.
                this.itensDescontoDermaClub = new List<ItemDescontoFinalizarVenda>();

                // Both static loaders get the quote number before the item loop starts.
                PersistenciaDB.Venda.ConsultarDadosEstOrcCplPBM(lngCdOrc);
                ConcentradorPBM.NovoConcentradorPBM.DTO.ListaPbmItem.CarregaDoOrcamento(lngCdOrc);

                foreach (DataRow row in clsObjetos.dsOrcamento.Tables[0].Rows)
                {
                    // Discount items are built only while the form's dermaClub field is non-null,
                    // and only for products that ValidarProdutoInseridoDermaClub returns a result
                    // for. Such an item is handled here and is then also registered as a kit or a
                    // regular item below.
                    if (dermaClub != null)
                    {
                        if (ValidarProdutoInseridoDermaClub(ExtensionMethods.ToLong(row["cd_prod"])) != null)
                        {
                            long idCampanha = 0;
                            double qtdeVendida = ExtensionMethods.ToDouble(row["qt_aut_pbm"]);
                            idCampanha = ExtensionMethods.ToLong(row["id_campanha_pbm"]);

                            // A zero campaign or zero authorized quantity raises the error flag
                            // and clears both sent flags, but the item is still added to the list
                            // below.
                            if (idCampanha == 0 || qtdeVendida == 0)
                            {
                                Program.erroDermaClubOriundoOrcamento = true;
                                Program.ProdutosEnviadosDermaClub = false;
                                Program.ProdutosEnviadosDermaClubFinalizarVenda = false;
                            }

                            double valorDesconto;

                            // vlr_pbm wins when it is positive. For example, vlr_pbm 0 with
                            // vlr_desc 3.50 gives 3.50, and vlr_pbm 2.00 gives 2.00.
                            if (ExtensionMethods.ToDouble(row["vlr_pbm"]) <= 0)
                            {
                                valorDesconto = ExtensionMethods.ToDouble(row["vlr_desc"]);
                            }
                            else
                            {
                                valorDesconto = ExtensionMethods.ToDouble(row["vlr_pbm"]);
                            }

                            int tipoProd;

                            // tipoProd is 90 only when vlr_desc is greater than vlr_pbm, and 0
                            // otherwise, including when they are equal.
                            if (ExtensionMethods.ToDouble(row["vlr_desc"]) > ExtensionMethods.ToDouble(row["vlr_pbm"]))
                            {
                                tipoProd = 90;
                            }
                            else
                            {
                                tipoProd = 0;
                            }

                            // The product's barcode becomes codigoProduto through ToLong.
                            var codBarClienteDerm = venda.getCodBarras(ExtensionMethods.ToLong(row["cd_prod"]));

                            // descUnitario divides the chosen discount by the row quantity. For
                            // example, 6.00 over qt 3 gives 2.00. Being double division, qt 0
                            // gives Infinity or NaN rather than an exception.
                            ItemDescontoFinalizarVenda itemDesconto = new ItemDescontoFinalizarVenda()
                            {
                                idCampanha = idCampanha,
                                tipoProduto = tipoProd,
                                codigoProduto = codBarClienteDerm.ToLong(),
                                precoUnitario = ExtensionMethods.ToDouble(row["vlr_it"]),
                                qtdeVendida = qtdeVendida,
                                descTotal = valorDesconto,
                                descUnitario = valorDesconto / ExtensionMethods.ToDouble(row["qt"])
                            };

                            string logItemDerm = itemDesconto.idCampanha.ToString() + " " + itemDesconto.tipoProduto.ToString() +
                                " " + itemDesconto.codigoProduto.ToString() + " " + itemDesconto.precoUnitario.ToString() +
                                " " + itemDesconto.qtdeVendida.ToString() + " " + itemDesconto.descTotal.ToString() + " " + itemDesconto.descUnitario.ToString();

                            clsFuncoes.LogSistema("ITENS DESCONTO DERMA CLUB");
                            clsFuncoes.LogSistema(logItemDerm);

                            this.itensDescontoDermaClub.Add(itemDesconto);
                        }
                    }


                    // Kit rows are registered by RegistraProdutosKit with the row's product,
                    // seller, quantity, agreement release, protocol and discounts. A failure
                    // cancels the sale and clears the form. Before that, Reshop gets the PBM flag
                    // and the quote seller code.
                    if (ExtensionMethods.ToInt32(row["flag_prod_kit"]) == 1)
                    {
                        if (Reshop != null)
                        {
                            if (venda.DadosVenda.tipo_pbm != enumTpConv.Interno && venda.DadosVenda.tipo_pbm != 0)
                            {
                                Reshop.SePBM = true;
                            }

                            Reshop.CodVendedor = lngCdVend.ToString();
                        }

                        if (!this.RegistraProdutosKit(ExtensionMethods.ToLong(row["cd_prod"]),
                                                      ExtensionMethods.ToLong(row["cd_vend"]),
                                                      ExtensionMethods.ToDouble(row["qt"]),
                                                      ExtensionMethods.ToInt32(row["libera_vd_conv"]),
                                                      row["nr_protocolo_manipulado"].ToString(),
                                                      ExtensionMethods.ToDouble(row["perc_desc"]),
                                                      ExtensionMethods.ToDouble(row["vlr_desc"])))
                        {
                            this.CancelaVenda();
                            this.Limpar();
                            return;
                        }
                    }
                    else
                    {
                        // New item and lot objects are made for each row, so no field from the
                        // previous item carries over.
                        DadosProduto = new PDV_VD_IT();
                        DadosLotes = new PDV_VD_IT_LOTE();

                        DadosProduto.cd_emp = DadosVenda.cd_emp;
                        DadosProduto.cd_filial = DadosVenda.cd_filial;
                        // The sale number comes from the static PersistenciaDB.Venda.lngCdVd, read
                        // after the sale was opened.
                        DadosProduto.cd_vd = PersistenciaDB.Venda.lngCdVd;
                        DadosProduto.cd_prod = ExtensionMethods.ToLong(row["cd_prod"]);
                        DadosProduto.ds_prod_vd = row["ds_usual"].ToString();
                        DadosProduto.cd_barras = row["cd_barra"].ToString();
                        DadosProduto.qt_aut_pbm = ExtensionMethods.ToDouble(row["qt_aut_pbm"]);
                        DadosProduto.perc_desc_min = ExtensionMethods.ToDouble(row["perc_desc_min"]);
                        DadosProduto.tipo_desconto_beltaro_promo = ExtensionMethods.ToInt32(row["tipo_desconto_beltaro_promo_item"]);

                        var vlrDescontoIt = ExtensionMethods.ToDouble(row["vlr_desc"]);
                        var vlrIT = ExtensionMethods.ToDouble(row["vlr_it"]);
                        var qtIT = ExtensionMethods.ToDouble(row["qt"]);

                        // Recalcular o percentual de desconto no PDV
                        double vlrPercDeconto = 0;
                        // perc_desc is recomputed from vlr_desc, qt and vlr_it and written back
                        // into the row before the next call reads it. AtualizaDescontoDoItem
                        // therefore gets the recomputed percentage, not the stored one.
                        vlrPercDeconto = ReCalcularPercentualDesconto(vlrDescontoIt, qtIT, vlrIT);

                        row["perc_desc"] = vlrPercDeconto;

                        // DadosProduto is passed by ref, so the discount fields that later lines
                        // read, such as tipo_desconto and vlr_tot_it, are set by this call.
                        venda.AtualizaDescontoDoItem(ref DadosProduto, ExtensionMethods.ToDouble(row["qt"]),
                                                     DadosProduto.vl_desc_oferta,
                                                     ExtensionMethods.ToDouble(row["vlr_it"]),
                                                     ExtensionMethods.ToDouble(row["perc_desc"]),
                                                     ExtensionMethods.ToDouble(row["vlr_desc"]),
                                                     ExtensionMethods.ToInt32(row["tipo_desconto"]),
                                                     ExtensionMethods.ToInt32(row["cd_tbl_desc"]));

                        // For a PagueLeve item on a telesales quote, the quote's own discount
                        // replaces the computed one. For example, vlr_it 10.00, qt 3 and a row
                        // vlr_tot_it of 25.00 give vlrDescTV 5.00, and an item vlr_tot_it of 30.00
                        // then gives vlr_liq_it 25.00.
                        if (DadosProduto.tipo_desconto == (int)enumTipoDesconto.PagueLeve && booVdTelevendas)
                        {
                            double vlrDescTV = ExtensionMethods.ToDouble(row["vlr_it"]) * ExtensionMethods.ToDouble(row["qt"])
                                - ExtensionMethods.ToDouble(row["vlr_tot_it"]);

                            DadosProduto.vlr_liq_it = Math.Round(DadosProduto.vlr_tot_it - vlrDescTV, 2);
                        }

                        DadosProduto.cd_vend = ExtensionMethods.ToLong(row["cd_vend"]);
                        DadosProduto.st_it = enumStProdVd.stNormal;

                        DadosProduto.cd_medico_rec = ExtensionMethods.ToLong(row["cd_medico_rec"]);
                        DadosProduto.vlr_avista_pbm = Math.Round(ExtensionMethods.ToDouble(row["vlr_cliente"]), 2);

                        // A quote tipo_pbm of 16 zeroes the refund value; every other type rounds
                        // vlr_pbm to 2 places.
                        if (ExtensionMethods.ToInt32(drOrc["tipo_pbm"]) == 16)
                        {
                            DadosProduto.vlr_reembol_pbm = 0;
                        }
                        else
                        {
                            DadosProduto.vlr_reembol_pbm = Math.Round(ExtensionMethods.ToDouble(row["vlr_pbm"]), 2);
                        }

                        DadosProduto.vlr_desc_verba = Math.Round(ExtensionMethods.ToDouble(row["vlr_desc_verba"]), 2);
                        DadosProduto.perc_desc_verba = Math.Round(ExtensionMethods.ToDouble(row["perc_desc_verba"]), 2);
                       
                        DadosProduto.cd_vend_verba = ExtensionMethods.ToLong(row["cd_vend_verba"]);
                        DadosProduto.qtde_ponto_fidel = ExtensionMethods.ToDouble(row["qtde_ponto_fidel"]);
                        // The prescription date is set to the current date from GetData, not taken
                        // from the quote.
                        DadosProduto.dt_receita = ExtensionMethods.ToDate(clsFuncoes.GetData());
                        DadosProduto.libera_vd_conv = ExtensionMethods.ToInt32(row["libera_vd_conv"]);
                        DadosProduto.dependente = ExtensionMethods.ToInt32(row["venda_dependente"]);
                        DadosProduto.cd_vend_lib = ExtensionMethods.ToInt32(row["cd_vend_lib"]);

                        // An empty protocol, which includes DBNull, is stored as "0".
                        if (row["nr_protocolo_manipulado"].ToString().Equals(""))
                        {
                            DadosProduto.nr_protocolo_manipulado = "0";
                        }
                        else
                        {
                            DadosProduto.nr_protocolo_manipulado = row["nr_protocolo_manipulado"].ToString();
                        }

                        // A barcode that is empty or converts to 0 is looked up from the product
                        // code.
                        if (string.IsNullOrEmpty(row["cd_barra"].ToString()) || ExtensionMethods.ToLong(row["cd_barra"]) == 0)
                        {
                            DadosProduto.cd_barras = produto.BuscaCodigoBarras(ExtensionMethods.ToLong(row["cd_prod"]), true);
                        }

                        // For any tipo_pbm other than 5, the item takes the quote's authorization
                        // number. When the header authorization is "0", orig_orc is positive and
                        // the item carries a positive item-level number, that item-level number is
                        // used. For type 5, the item-level number is always used.
                        if (ExtensionMethods.ToInt32(drOrc["tipo_pbm"]) != 5)
                        {
                            DadosProduto.nr_autorizacao_pbm = row["nr_autr_pbm"].ToString();

                            if (drOrc["nr_autr_pbm"] != null && drOrc["nr_autr_pbm"].ToString() == "0")
                            {
                                if (ExtensionMethods.ToInt32(drOrc["orig_orc"]) > 0)
                                {
                                    if (ExtensionMethods.ToLong(row["nr_autr_pbm_item"]) > 0)
                                    {
                                        DadosProduto.nr_autorizacao_pbm = row["nr_autr_pbm_item"].ToString();
                                    }

                                }
                            }
                        }
                        else
                        {
                            DadosProduto.nr_autorizacao_pbm = row["nr_autr_pbm_item"].ToString();
                        }

                        DadosProduto.flag_direto_caixa = 0;

                        DadosProduto.cd_tbl_desc = ExtensionMethods.ToInt32(row["cd_tbl_desc"]);
                        DadosProduto.tp_tbl_desc = ExtensionMethods.ToInt32(row["tp_tbl_desc"]);

                        DadosProduto.vlr_frete_rat = ExtensionMethods.ToDouble(row["vlr_frete_rat"]);

                        if (DadosProduto.tipo_desconto == 26)
                        {
                            produto.BuscaEstoqueELoteProduto(DadosProduto.cd_barras, ref lngDescRegistrado);
                        }
                        else
                        {
                            lngDescRegistrado = 0;
                        }

                        // The first item with a verba discount copies the quote's
                        // EST_ORC_CPL_CONCOR rows into PDV_VD_IT_CONCOR. carregouDescVerba becomes
                        // true only after an insert succeeds, so with no rows the query runs again
                        // for the next verba item. Numbers are formatted by dropping dots and then
                        // turning commas into dots, so "1.234,50" is written as "1234.50".
                        if (DadosProduto.perc_desc_verba > 0 || DadosProduto.vlr_desc_verba > 0)
                        {
                            if (!this.carregouDescVerba)
                            {
                                StringBuilder sb = new StringBuilder();
                                DataSet ds = new DataSet();

                                sb.Append($@"SELECT *
                                FROM EST_ORC_CPL_CONCOR
                                WHERE CD_FILIAL = {clsObjetos.intCdFilial}
                                AND NR_ORC = {DadosVenda.nr_orc}");

                                if (clsObjetos.CN.getReg(ref ds, sb))
                                {
                                    foreach (DataRow dr in ds.Tables[0].Rows)
                                    {
                                        sb.Clear();
                                        sb.Append($@"insert into PDV_VD_IT_CONCOR (
                                                                        cd_emp, cd_filial, cd_prod, cd_vd, dt_cad, cd_vend, cd_concor, 
                                                                        vlr_concor, perc_desc, flag_consolidado, cd_it)
                                                                      values ({clsObjetos.intCdEmp}, {clsObjetos.intCdFilial}, '{dr["cd_prod"]}', {DadosVenda.cd_vd}, '{DadosVenda.dt_cad.ToString("yyyy/MM/dd")}', {dr["cd_vend"]}, '{dr["cd_concor"]}', '{ExtensionMethods.ToDouble(dr["vlr_concor"]).ToString().Replace(".", "").Replace(",", ".")}', '{ExtensionMethods.ToDouble(dr["perc_desc"]).ToString().Replace(".", "").Replace(",", ".")}', 0, {dr["cd_it"]})");
                                        try
                                        {
                                            // A false result and an exception both cancel the
                                            // sale, clear the form and end the load.
                                            if (!clsObjetos.CN.ExecutaSQL(sb))
                                            {
                                                clsFuncoes.Advertencia("Erro ao inserir registro na PDV_VD_IT_CONCOR");
                                                CancelaVenda();
                                                Limpar();
                                                return;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // A failure while inserting is reported as verba
                                            // applied on verba, and loading stops and the sale
                                            // is cancelled.
                                            clsFuncoes.Critica("Não é permitido aplicar desconto de verba sobre desconto de verba no PDV.\n" + ex);
                                            CancelaVenda();
                                            Limpar();
                                            return;
                                        }

                                        this.carregouDescVerba = true;
                                    }
                                }
                            }
                        }

                        // Post-PBM discounts use the first list entry whose CdProd matches this
                        // product. For example, a net value of 20.00 and VlrDescPosPBM 3.50 give
                        // vlr_liq_it 16.50, and vlr_desc_it rises by 3.50.
                        if (clsObjetos.lstVendaItensPbmSemTEF != null)
                        {
                            if (clsObjetos.lstVendaItensPbmSemTEF.Count > 0)
                            {
                                var vendaItem = clsObjetos.lstVendaItensPbmSemTEF.Find(it => it.CdProd == DadosProduto.cd_prod);
                                if (vendaItem != null)
                                {
                                    DadosProduto.vlr_liq_it = Math.Round(DadosProduto.vlr_liq_it - vendaItem.VlrDescPosPBM, 2);
                                    DadosProduto.vlr_desc_it = DadosProduto.vlr_desc_it + vendaItem.VlrDescPosPBM;
                                }
                            }
                        }

                        // The item must be on venda before RegistraProduto, which also receives
                        // the lot discount found above. A failure cancels the whole sale, not just
                        // the item.
                        venda.DadosVendaItem = DadosProduto;

                        if (!venda.RegistraProduto(lngDescRegistrado, false, true, true))
                        {
                            clsFuncoes.Critica("Não foi possível registrar o produto " + row["ds_usual"].ToString() + "\nA venda será cancelada.");
                            CancelaVenda();
                            Limpar();
                            return;
                        }
                        else
                        {
                            // This reads the barcode of the current item.
                            CarregaFlagPreVencido(DadosProduto.cd_barras, ExtensionMethods.ToLong(DadosVenda.cd_vd));
                        }

                        // Repainting before and after LimparProduto shows each item as it is
                        // registered and clears the product fields before the next row.
                        Refresh();
                        Update();

                        LimparProduto();

                        Refresh();
                        Update();
                    }
                }

                // CONSULTA OS DESCONTOS APLICADOS DO BELTARO PROMO E APRESENTA TELA E IMPRESSAO
                if (USA_BELTARO_PROMO)
                {
                    // The promo summary is shown once after all items are registered. Suggestions
                    // appear only when the PDV setting is on and the general one is off.
                    BeltaroPromo.clsDescontosPromo descontos = new BeltaroPromo.clsDescontosPromo();

                    if (BELTARO_PROMO_EXIBE_SUGESTAO_PDV && !BELTARO_PROMO_EXIBE_SUGESTAO)
                        ExibeSugestoes(false);

                    if (descontos.BeneficiosNaoFinanceirosAplicados != null)
                        descontos.ExibeBeneficiosNaoFinanceiros(this, true);
                }

                if (Reshop != null)
                {
                    // The Reshop discount is applied only when the engine chose ambos or reshop.
                    // SetApiReShop then passes the Reshop object to venda again, and the labels
                    // are shown only when utilizaDescReshop is true.
                    if (Reshop.TipoDescontoAplicado == enumMotorDesconto.ambos || Reshop.TipoDescontoAplicado == enumMotorDesconto.reshop)
                    {
                        venda.AplicaDescReshop(venda.DadosVenda);

                        venda.SetApiReShop(ref Reshop);

                        if (Reshop.utilizaDescReshop)
                        {
                            lblDescAplicado.Visible = true;
                            lblAtalhoPromoCode.Visible = true;
                        }
                    }
                }


                PersistenciaDB.Funcionario vendedor = new PersistenciaDB.Funcionario(clsObjetos.CN);

                // The quote's seller is kept in lgnCdVendOrcTele and shown briefly on the label.
                // lngCdVend is set back to CD_VEND_DEFAULT after the totals.
                lgnCdVendOrcTele = ExtensionMethods.ToLong(drOrc["cd_vend"]);

                lngCdVend = ExtensionMethods.ToLong(drOrc["cd_vend"]);
                lblNmVendedor.Text = RetornaLabelVendedor();

                // The link record ties the open sale number to the quote and its delivery type. It
                // must be on venda before AdicionaVinculoOrcamento.
                DadosVendaOrc = new PDV_VD_ORC();
                DadosVendaOrc.cd_emp = clsObjetos.intCdEmp;
                DadosVendaOrc.cd_filial = clsObjetos.intCdFilial;
                DadosVendaOrc.cd_vd = PersistenciaDB.Venda.lngCdVd;
                DadosVendaOrc.cd_orc = ExtensionMethods.ToLong(drOrc["cd_orc"]);
                DadosVendaOrc.tp_orc_entg = ExtensionMethods.ToInt32(drOrc["tp_orc_entg"]);

                venda.DadosVendaOrc = DadosVendaOrc;

                if (UTILIZA_CADASTRO_RECEITA)
                {
                    // Items with prescriptions are checked only when the prescription register is
                    // enabled and VerificaVendaPBM returns true.
                    if (VerificaVendaPBM())
                        this.VerificaItensComReceitaOrcamentoAddPDV(venda.DadosVenda.nr_orc);
                }

                // The writes from here to the totals run in a fixed order: link, status
                // Finalizado, procedure releases, cheques, Nortadex data, card, cash, gift
                // voucher, agreement, platform data, then totals. The first false result cancels
                // the sale, clears the form and stops the load.
                if (!venda.AdicionaVinculoOrcamento())
                {
                    CancelaVenda();
                    Limpar();
                    return;
                }

                if (!venda.AlteraStatusOrcamentos(enumStsOrc.Finalizado))
                {
                    CancelaVenda();
                    Limpar();
                    return;
                }

                if (!GravaLiberacoesProcedimentoOrcamento(ExtensionMethods.ToLong(drOrc["cd_orc"])))
                {
                    CancelaVenda();
                    Limpar();
                    return;
                }

                if (!GravaDadosChequesOrcamento(ExtensionMethods.ToLong(drOrc["cd_orc"])))
                {
                    CancelaVenda();
                    Limpar();
                    return;
                }

                if (!GravaDadosNortadex(ExtensionMethods.ToLong(drOrc["cd_orc"])))
                {
                    CancelaVenda();
                    Limpar();
                    return;
                }

                if (!GravarDadosCartao(ExtensionMethods.ToLong(drOrc["cd_orc"])))
                {
                    CancelaVenda();
                    Limpar();
                    return;
                }

                if (!GravarDadosDinheiro(ExtensionMethods.ToLong(drOrc["cd_orc"])))
                {
                    CancelaVenda();
                    Limpar();
                    return;
                }

                if (!GravarDadosValeCompra(ExtensionMethods.ToLong(drOrc["cd_orc"])))
                {
                    CancelaVenda();
                    Limpar();
                    return;
                }

                if (!GravarDadosConvenio(ExtensionMethods.ToLong(drOrc["cd_orc"])))
                {
                    CancelaVenda();
                    Limpar();
                    return;
                }

                if (HABILITA_PLATAFORMA_BELTARO)
                {
                    // Platform data is written only when HABILITA_PLATAFORMA_BELTARO is on.
                    // Otherwise the step is skipped and is not counted as a failure.
                    if (!GravarDadosPlataformaBeltaro(ExtensionMethods.ToLong(drOrc["cd_orc"])))
                    {
                        CancelaVenda();
                        Limpar();
                        return;
                    }
                }

                // Totals are recalculated after every item and payment record is written, using
                // the telesales and corporate agreement flags.
                if (!venda.AtualizaValoresVenda(booVdTelevendas, vendaFuncionalConvenioCorporativo))
                {
                    CancelaVenda();
                    Limpar();
                    return;
                }

                // The elapsed time counts from horaRota, taken just after the quote check, so it
                // includes opening the sale and all the writes.
                clsFuncoes.LogSistema("Tempo total registro de itens Orcamento: " + (DateTime.Now - horaRota).TotalSeconds);

                if (booVdFidelidade)
                {
                    // The label is cleared and rebuilt. The buyer name prefix appears only when
                    // the trimmed name is non-empty, and the card is cut to the same digit count
                    // as the header.
                    lblInfoCli.Text = string.Empty;

                    if (!string.IsNullOrEmpty(drOrc["nm_comprador"].ToString().Trim()))
                    {
                        lblInfoCli.Text = "Cliente:  " + drOrc["nm_comprador"].ToString() + " - ";
                    }

                    lblInfoCli.Text += "Cartão Fidelidade: " + drOrc["nr_cartao_fidelidade"].ToString().Left(intQtdeDigFidel);
                }

                //Verifica se aplicou Beltaro Promo
                this.VerificaSeAplicouBeltaroPromo(true, lngCdOrc.ToString());

                // Restoring the default seller means items keyed after the load no longer carry
                // the quote seller.
                lngCdVend = CD_VEND_DEFAULT;
                lblNmVendedor.Text = RetornaLabelVendedor();

                if (ApiPropz != null && ApiPropz.estaLiberadoParaFilial)
                {
                    // Partner discounts run only when the API object exists and is released for
                    // the branch, the quote did not already use that discount, and tipoPbm is not
                    // 5. Convert.ToBoolean treats any nonzero value as true.
                    if (!Convert.ToBoolean(DadosVenda.utiliza_desc_propz_orc) && tipoPbm != 5)
                    {
                        venda.AplicaDescontosVenda(DadosVenda, this, true, false);
                    }
                }

                // On the success path the shared quote is released here. The voucher path releases
                // it before its dialog, and the catch block releases it on an exception.
                clsObjetos.dsOrcamento = null;

                MostraProdutos();

                txtCdProd.Focus();

                Refresh();
                Update();

                // The error flag raised by the PBM header branches or the item checks triggers a
                // reconnect through carregaPbmDermaClub. If it is not confirmed, the sale is
                // cancelled and the form cleared.
                if (Program.erroDermaClubOriundoOrcamento)
                {
                    clsFuncoes.Informacao("Houve um erro ao carregar o Dermaclub, a conexão será refeita automaticamente. \nBasta clicar em ok e após seguir com a venda.");
                    this.carregaPbmDermaClub(true);

                    if(!this.confirmouDermaClub)
                    {
                        CancelaVenda();
                        Limpar();
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                // An exception releases the quote and shows the message. The sale is cancelled
                // only when VendaAberta reports one open, since a failure before AbreVenda has
                // nothing to cancel.
                clsObjetos.dsOrcamento = null;
                clsFuncoes.Critica("Problemas ao carregar o orçamento. \nErro: " + e.Message, e);

                if (venda.VendaAberta(false))
                {
                    CancelaVenda();
                }
            }
            finally
            {
                // finally runs after every early return as well, so the form is never left
                // disabled by this method.
                this.Enabled = true;
            }
        }
    }
}
