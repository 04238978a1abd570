/*
 * Runs the PBM, CRM and discount flows for the sale currently open on the sales form. Each flow
 * loads the open sale and walks the user through a chain of modal dialogs. It then saves through
 * PersistenciaDB.Venda and reloads the grid with MostraProdutos. The flows share several pieces of
 * state: the static sale code PersistenciaDB.Venda.lngCdVd, the DermaClub lists and confirmation
 * flag kept as form fields, and the DermaClub flags on Program. Several flows enable the form when
 * they start and disable it on most exits. Callers should expect the form's Enabled state to
 * change.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.ConcentradorPBM;
using PDVNFCe.BeltaroPromo;
using PDVNFCe.Objetos;
using PDVNFCe.TEF;

namespace PDVNFCe.Forms {
    public partial class frmVendas : frmModelo {

        /// <summary>
        /// Loads the sale's DermaClub items and looks up the external project from the first item.
        /// It runs the credential dialog and then the authorization dialog, marks the sale as
        /// DermaClub and saves the approved discount on each item. It fills itensDescontoDermaClub,
        /// which is kept for use when the sale is finalized. escIgnorado is passed unchanged to
        /// both dialogs.
        /// </summary>
        void carregaPbmDermaClub(bool escIgnorado = false)
        {
            PersistenciaDB.Venda venda = new PersistenciaDB.Venda(clsObjetos.CN);
            PersistenciaDB.Venda objVenda = new PersistenciaDB.Venda(clsObjetos.CN);
            ClassesBD.PDV_VD vd = new PDV_VD();
            DataSet ds = new DataSet();
            StringBuilder cmd = new StringBuilder();
            StringBuilder cmdConveniencia = new StringBuilder();

            // The form is enabled at entry and is disabled again only on the branch where no sale
            // is open, so the other exits leave it enabled.
            this.Enabled = true;
            if (venda.getVendaAtual(ref vd))
            {
                // Only items belonging to the DermaClub program are returned, keyed by company,
                // branch and the static current sale code.
                var itensVenda = objVenda.ObtenhaListaDeItensDaVendaDermaClub(Objetos.clsObjetos.intCdEmp, Objetos.clsObjetos.intCdFilial, PersistenciaDB.Venda.lngCdVd);


                if (itensVenda.Count == 0)
                {
                    // An empty list while the finalize flag is set means the products were already
                    // sent. Both send flags are reset, and the three discount lists are cleared
                    // only when the cancel flag is also set.
                    if (Program.ProdutosEnviadosDermaClubFinalizarVenda) 
                    {
                        Program.ProdutosEnviadosDermaClub = false;
                        Program.ProdutosEnviadosDermaClubFinalizarVenda = false;
                        if (Program.cancelouItemDermaclub)
                        {
                            itensDescontoDermaClub = null;
                            listaProdComDesconto = null;
                            listaDescontoPBMDermaClub = null;
                            clsFuncoes.LogSistema("USUÁRIO CANCELOU ITEM DERMACLUB, OBJETOS FORAM LIMPOS PARA IMPEDIR FINALIZAÇÃO INCORRETA.");
                        }
                    } else
                    {
                        clsFuncoes.Advertencia("Nenhum item desta venda faz parte do programa de benefícios DermaClub.");
                    }

                    return;
                }

                // The external project code is looked up only for the first item's product,
                // limited to covenant clients whose rot_conv_ext is 16. That one project is used
                // for the whole request.
                cmd.Clear();
                cmd.Append(" select epp.CD_PROJETO_EXT from EST_PBM_PROJETO epp ");
                cmd.Append("    inner join EST_PBM_PROJETO_EST_PROD eppep on eppep.CD_EMP = epp.CD_EMP and eppep.CD_PROJETO = epp.CD_PROJETO ");
                cmd.Append("    inner join est_pbm_projeto_rc_cli_conv epprcc on eppep.cd_emp = epprcc.cd_emp and eppep.cd_projeto = epprcc.cd_projeto ");
                cmd.Append("    inner join rc_cli_conv rcc on rcc.cd_emp = epprcc.cd_emp and rcc.cd_conv = epprcc.cd_conv ");
                cmd.Append("    inner join rc_cli rc on rc.cd_cli = rcc.cd_cli and rc.cd_emp = rcc.cd_emp ");
                cmd.Append($"    where rc.rot_conv_ext = 16 and eppep.CD_PROD = {itensVenda[0].cd_prod}  ");

                // On failure the method returns before any sale data is touched; on success only
                // the first row's cd_projeto_ext is read.
                if (!Objetos.clsObjetos.CN.getReg(ref ds, cmd, 1))
                {
                    clsFuncoes.Advertencia("Erro ao consultar ID do Projeto");
                    return;
                }
                

                int projetoDermaClub = ds.Tables[0].Rows[0]["cd_projeto_ext"].ToInt32();
                // The terminal id is "PDV" plus the cash register number padded to five digits,
                // e.g. register 7 gives "PDV00007".
                string terminal = "PDV" + Objetos.clsObjetos.intNrCaixa.ToString().PadLeft(5, '0');
                // A random value from 0 to 999999 is formatted to six digits, e.g. 42 becomes
                // "000042".
                string nsuRandom = new Random().Next(0, 1000000).ToString("D6");
                // Request NSU = "PDV" + branch padded to 6 + register padded to 3 + the six random
                // digits; branch 12, register 3 and random 42 give "PDV000012003000042".
                string nsuReq = "PDV" + Objetos.clsObjetos.intCdFilial.ToString().PadLeft(6, '0') + Objetos.clsObjetos.intNrCaixa.ToString().PadLeft(3, '0') + nsuRandom;
                dermaClub = new ConcentradorPBM.DermaClub(projetoDermaClub, terminal, nsuReq, 1);
                // The CPF comes from Program.cgc_cpfDermaclub. When that is empty, it falls back
                // to the PBM record of the budget (nr_orc) the sale came from. If neither has a
                // value, the credential dialog receives an empty string.
                string cpf = "";
                cpf = Program.cgc_cpfDermaclub;

                if (cpf == String.Empty)
                {
                    cmd.Clear();
                    cmd.Append(" select id_terminal, nsu_req, numero_sessao, cd_projeto_ext, cgc_cpf from est_orc_pbm ");
                    cmd.AppendFormat(" where cd_emp = {0} and cd_filial = {1} and cd_orc = {2} ",
                                     Objetos.clsObjetos.intCdEmp, Objetos.clsObjetos.intCdFilial, vd.nr_orc.ToLong());
                    
                    DataSet dsEstPbmOrc = new DataSet();

                    if (Objetos.clsObjetos.CN.getReg(ref dsEstPbmOrc, cmd, 1))
                    {
                        cpf = dsEstPbmOrc.Tables[0].Rows[0]["cgc_cpf"].ToString();
                    }
                }
                

                // The DermaClub object is passed by ref, so the dialog may replace the instance
                // held in the field. Its listaDescontoRetorno result drives the rest of the flow.
                frmCredencialDermaClub TelaCredencial = new frmCredencialDermaClub(ref dermaClub, itensVenda, cpf, escIgnorado);
                TelaCredencial.ShowDialog();

                // A missing result or a status code "ERRO" ends the flow before the sale or its
                // items are changed.
                if (TelaCredencial.listaDescontoRetorno == null ||
                    TelaCredencial.listaDescontoRetorno.statusResposta.codigo == "ERRO")
                {
                    return;
                }


                listaDescontoPBMDermaClub = TelaCredencial.listaDescontoRetorno;

                // The authorization dialog works on the discount list just saved in the field. A
                // null product list means nothing was authorized, so confirmouDermaClub is
                // cleared.
                frmAutorizacaoDermaClub TelaAutorizacao = new frmAutorizacaoDermaClub(ref dermaClub, listaDescontoPBMDermaClub,escIgnorado);
                TelaAutorizacao.ShowDialog();

                if (TelaAutorizacao.listaProdutoComDesconto == null)
                {
                    confirmouDermaClub = false;
                    return;
                }

                listaProdComDesconto = TelaAutorizacao.listaProdutoComDesconto;

                var item = new ClassesBD.PDV_VD_IT();

                // The sale is tagged as a DermaClub PBM sale and saved before any item is touched.
                // If this save fails, the two list fields assigned above stay set.
                vd.tipo_pbm = enumTpConv.DermaClub;
                venda.DadosVenda = vd;

                if (!venda.AlteraVenda())
                {
                    clsFuncoes.Critica("Não foi possível alterar venda.Falha na base de dados.");
                    return;
                }



                // The finalization list is rebuilt from scratch on each run, so items from an
                // earlier run are not carried over.
                itensDescontoDermaClub = new List<ItemDescontoFinalizarVenda>();

                

                foreach (var desconto in listaProdComDesconto)
                {
                    // Each approved product is matched to its sale item by the internal code
                    // returned by the authorization.
                    item = venda.ObtemItemDaVenda(desconto.CodInterno.ToLong(), vd);

                    // tipoProd, a form field, becomes 90 when the store's share of the discount is
                    // larger than the PBM share, and 0 otherwise, including when the two are
                    // equal.
                    if (desconto.DescontoLoja > desconto.DescontoPBM)
                    {
                        tipoProd = 90;
                    } else
                    {
                        tipoProd = 0;
                    }

                    // Unit and total discounts add the PBM and store parts together. For example,
                    // PBM 2.50 plus store 1.00 with 3 units approved gives descUnitario 3.50 and
                    // descTotal 10.50.
                    itensDescontoDermaClub.Add(new ItemDescontoFinalizarVenda
                    {
                        idCampanha = desconto.IdCampanha.ToLong(),
                        tipoProduto = tipoProd,
                        codigoProduto = desconto.CodProd.ToLong(),
                        precoUnitario = desconto.PrecoTabela,
                        qtdeVendida = desconto.QuantidadeAprovada,                        
                        descTotal = (desconto.DescontoPBM + desconto.DescontoLoja) * desconto.QuantidadeAprovada,
                        descUnitario = (desconto.DescontoPBM + desconto.DescontoLoja),
                    });

                    // The item keeps its quantity, offer discount, value, discount type and table.
                    // Only the combined percentage and the total discount for the approved
                    // quantity are replaced.
                    venda.AtualizaDescontoDoItem(ref item, item.qt_it, item.vl_desc_oferta, item.vlr_it, (desconto.PercntDescPBM + desconto.PercntDescLoja),
                                                 (desconto.DescontoPBM + desconto.DescontoLoja) * desconto.QuantidadeAprovada, item.tipo_desconto, item.cd_tbl_desc);
                    // vlr_unit_pbm stores just the PBM part per unit, without the store part, next
                    // to the approved quantity.
                    item.vlr_unit_pbm = desconto.DescontoPBM;
                    item.qt_aut_pbm = desconto.QuantidadeAprovada;

                    venda.DadosVendaItem = item;

                    // The whole accumulated list is serialized on every pass, so each log entry
                    // repeats the items logged before it.
                    string cmdItensDermaclub = JsonConvert.SerializeObject(itensDescontoDermaClub);
                    clsFuncoes.LogSistema("ITENS DERMACLUB SENDO SALVOS DENTRO DO OBJETO PARA FINALIZAÇÃO", false);
                    clsFuncoes.LogSistema(cmdItensDermaclub, false);

                    // A failed registration warns and moves to the next product. The entry already
                    // added to itensDescontoDermaClub for this product stays in the list.
                    if (!venda.RegistraProduto(0, true, false, true))
                    {
                        clsFuncoes.Advertencia("Não foi possível registrar o desconto pbm dermaclub para o produto.");
                        continue;
                    }
                }


                // The confirmation flag is set after the loop whether or not every product
                // registered. The cancel flag is reset so a later empty-item run does not clear
                // the lists.
                confirmouDermaClub = true;
                Program.cancelouItemDermaclub = false;
                MostraProdutos();
                this.Refresh();
                this.Update();
            }
            else
            {
                clsFuncoes.Advertencia("Para continuar a operação é necessário abertura da venda.");
                this.Enabled = false;
            }
        }

        /// <summary>
        /// Returns true when some item under SNGPC control does not have lots covering its
        /// quantity, and records that item in informaCdIt. It returns false when no item fails the
        /// check, or when the configured validation mode skips the check.
        /// </summary>
        private bool VerificarLotes()
        {
            // The two named modes and the value 98 skip lot checking entirely.
            switch (TP_VALIDACAO_LOTE_PDV)
            {
                case (int)ZalreRo.Objetos.enumTpValidacaoLotePDV.NaoVlaida:
                case (int)ZalreRo.Objetos.enumTpValidacaoLotePDV.alterarPorGrid:
                case 98:
                    return false;
            }


            PersistenciaDB.Venda venda = new PersistenciaDB.Venda(clsObjetos.CN);
            venda.VendaAberta();
            PersistenciaDB.Produtos.Produto pedido_weha = new PersistenciaDB.Produtos.Produto(clsObjetos.CN);
            // Only items with normal status are checked, which leaves out items in the other
            // states.
            List<PDV_VD_IT> itenscarregados = venda.ObtenhaListaDeItensDaVenda(clsObjetos.intCdEmp, clsObjetos.intCdFilial,
                                                                       PersistenciaDB.Venda.lngCdVd, enumStProdVd.stNormal, "", false, false, false);
            foreach (var itens in itenscarregados)
            {
                if (VerificaControleSNGPCFinalizarVenda(itens.cd_prod))
                {
                    // The loop body returns at once, so this while acts as a single test. The
                    // first failing item stops the scan, and its cd_it is what the caller gets in
                    // informaCdIt.
                    while (!pedido_weha.ValidaQuantidadeLotesInformados(clsObjetos.intCdEmp, clsObjetos.intCdFilial, PersistenciaDB.Venda.lngCdVd, itens.cd_it, itens.qt_it))
                    {
                        informaCdIt = itens.cd_it;
                        return true;
                    }
                }
            }           
            return false;
        }

        /// <summary>
        /// Links a client to the open sale, but only for branches configured for CRM. When the link
        /// succeeds, the CRM Bonus PIN validation may change the sale, and then the sale is saved.
        /// The form is left disabled on every path where a sale is open.
        /// </summary>
        private void InformaCrm()
        {
            if(validaFilialUtilizaCRM())
            {
                PersistenciaDB.Venda venda = new PersistenciaDB.Venda(clsObjetos.CN);
                PDV_VD vd = new PDV_VD();
                this.Enabled = true;
                if (venda.getVendaAtual(ref vd))
                {
                    // The CRM Bonus check and the save run only when venda.InformaCrm reports
                    // success. Otherwise the sale is left unchanged.
                    if (venda.InformaCrm(ref vd, this))
                    {
                        CrmBonus.CrmBonusManager.Resolver<CrmBonus.Controller.CrmBonusDadosVendaController>().ValidaPinCrmBonus(ref vd, this);
                        venda.DadosVenda = vd;
                        if (!venda.AlteraVenda())
                        {
                            clsFuncoes.Critica("Não foi possível alterar a venda relacionando a mesma com o cliente");
                            this.Enabled = false;
                            return;
                        }
                    }
                    // The card number is copied into ApiPropz even when no client was linked, so
                    // it reflects whatever the sale already held.
                    ApiPropz.sCgcCpf = vd.nr_cartao_marka;
                    this.Enabled = false;
                }
                else
                {
                    clsFuncoes.Advertencia("Para continuar a operação é necessário abertura da venda.");
                    this.Enabled = false;
                }
            }
            else
            {
                clsFuncoes.Critica("Filial não está configurada para utilizar CRM na Retaguarda.");
            }
        }

        /// <summary>
        /// Applies a verba discount to the selected grid item after several checks. The parameter
        /// must allow it, the product's flags must allow it, the user must confirm and a supervisor
        /// must authorize. frmDescontoVerba then performs the change, and the grid is reloaded.
        /// </summary>
        void AplicacaoDescontoVerba()
        {
            PersistenciaDB.Venda venda = new PersistenciaDB.Venda(clsObjetos.CN);
            PDV_VD vd = new PDV_VD();
            PDV_VD_IT item = new PDV_VD_IT();
            DataSet ds = new DataSet();
            StringBuilder cmd = new StringBuilder();

            this.Enabled = true;
            if (!clsParametros.PERMITE_DESCONTO_VERBA_PDV)
            {
                clsFuncoes.Critica(
                    "A aplicação de Desconto de Verba no PDV não esta liberado para esta Filial, valide o parâmetro PERMITE_DESCONTO_VERBA_PDV.");
                this.Enabled = false;
            }
            else if (venda.getVendaAtual(ref vd))
            {
                if (!clsParametros.PERMITE_DESCONTO_VERBA_PDV)
                {
                    if (lngCdOrc != 0)
                    {
                        clsFuncoes.Critica("Não é permitida aplicação de Desconto de Verba quando venda proveniente de um Orçamento/Pedido.");
                        this.Enabled = false;
                        return;
                    }
                }

                if (grvProdutos.SelectedRows.Count == 0)
                {
                    clsFuncoes.Critica("É necessário selecionar o produto a qual será dado o desconto.");
                    this.Enabled = false;
                }
                else
                {
                    item.cd_emp = clsObjetos.intCdEmp;
                    item.cd_filial = clsObjetos.intCdFilial;
                    item.cd_vd = PersistenciaDB.Venda.lngCdVd;
                    // The first cell of the selected row holds the item code. Together with
                    // company, branch and sale code it is the key used to read the item, and a
                    // missing item throws instead of warning.
                    item.cd_it = grvProdutos.SelectedRows[0].Cells[0].Value.ToInt32();

                    if (!clsObjetos.CN.getReg<PDV_VD_IT>(ref item, 1))
                    {
                        throw new Exception("Dados do produto não encontrado.");
                    }

                    cmd.Clear();
                    cmd.Append(
                        " select flag_verba_descon, tp_desconto, vlr_tabela, perc_desc_limite, PERC_PIS, PERC_RED_VD, PERC_COFINS, vlr_custo");
                    cmd.Append(" from p_est_prod_descontos");
                    // Calls the p_est_prod_descontos function for this company, branch and
                    // product. The quantity's comma is turned into a dot so the SQL literal is a
                    // decimal whatever the culture, e.g. "1,5" becomes 1.5.
                    cmd.AppendFormat("({0},{1},{2},0,'0',0,0,{3},{4},0,0,0,0)", clsObjetos.intCdEmp,
                                    clsObjetos.intCdFilial, item.cd_prod, item.qt_it.ToString().Replace(",", "."),
                                    3);

                    if (!clsObjetos.CN.getReg(ref ds, cmd, 1))
                    {
                        clsFuncoes.Advertencia("Erro ao consultar flag_verba_descon");
                        this.Enabled = false;
                    }
                    else
                    {
                        // Verba is allowed only when flag_verba_descon is 2. The offer test
                        // compares tp_desconto with the enum member's GetHashCode, which for an
                        // enum is its underlying integer value.
                        bool pdvVerbaDesc = ds.Tables[0].Rows[0]["flag_verba_descon"].ToInt32() == 2;
                        bool descontoOferta = ds.Tables[0].Rows[0]["tp_desconto"].ToInt32() == enumTipoDesconto.TipoDescontoOferta.GetHashCode();
                        double cofins = ds.Tables[0].Rows[0]["PERC_COFINS"].ToDouble();
                        double pis = ds.Tables[0].Rows[0]["PERC_PIS"].ToDouble();
                        double icms = ds.Tables[0].Rows[0]["PERC_RED_VD"].ToDouble();
                        double vlr_custo = ds.Tables[0].Rows[0]["vlr_custo"].ToDouble();
                        // A product is refused when verba is not enabled for it, or when it is
                        // sold at an offer price and FLAG_N_DESC_VRB_PRC_OFERTA is set.
                        if (!pdvVerbaDesc || (descontoOferta && clsParametros.FLAG_N_DESC_VRB_PRC_OFERTA))
                        {
                            clsFuncoes.Critica("Produto sem Desconto de Verba.");
                            this.Enabled = false;
                        }
                        else if (clsFuncoes.Pergunta("Deseja aplicar Desconto de Verba?", false) == DialogResult.No)
                        {
                            this.Enabled = false;
                        }
                        else
                        {

                            // The authorization is requested for the PermitirDescontoVerba
                            // procedure. The authorizing user's code, the query row and the tax
                            // and cost values read above are handed to the discount dialog.
                            frmAutorizacao frmAutorizacao = new frmAutorizacao((enumOutrosProcedimentos.PermitirDescontoVerba));
                            frmAutorizacao.ShowDialog(this);


                            if (!frmAutorizacao.Autorizado)
                            {
                                this.Enabled = false;
                                return;
                            }

                            frmDescontoVerba frmDescontoVerba = new frmDescontoVerba(vd, item, ds.Tables[0].Rows[0], frmAutorizacao.CodUsuario, cofins, pis, icms, vlr_custo);
                            frmDescontoVerba.ShowDialog(this);

                            frmDescontoVerba = null;

                            MostraProdutos();
                            txtCdProd.Focus();
                            this.Refresh();
                            this.Update();

                            this.Enabled = false;
                        }
                    }
                }
            }
            else
            {
                clsFuncoes.Advertencia("Para continuar a operação é necessário abertura da venda.");
                this.Enabled = false;
            }
        }

        /// <summary>
        /// Removes the verba discount control rows for this company, branch and machine. A null
        /// host name becomes empty, and single quotes are doubled so the SQL literal stays intact,
        /// e.g. PDV'01 becomes PDV''01.
        /// </summary>
        void DeleteTempDescontoVerba()
        {
            string wh = $" cd_emp = {clsObjetos.intCdEmp} and cd_filial = {clsObjetos.intCdFilial} and hostname = '{(clsObjetos.sNomeComputador ?? "").Replace("'", "''")}' ";
            clsObjetos.CN.Delete("prc_filial_verba_desc_controle", wh);
        }

        /// <summary>
        /// Applies a discount tied to the authorizing user's job role on the selected item. It is
        /// refused for sales that came from a budget or order. Unlike the verba flow, the
        /// confirmation question comes before a generic authorization, and the percentage is then
        /// looked up for the authorizing user.
        /// </summary>
        void AplicacaoDescontoCargo()
        {
            PersistenciaDB.Venda venda = new PersistenciaDB.Venda(clsObjetos.CN);
            PDV_VD vd = new PDV_VD();
            PDV_VD_IT item = new PDV_VD_IT();
            DataSet ds = new DataSet();
            StringBuilder cmd = new StringBuilder();

            this.Enabled = true;
            if (!clsParametros.PERMITE_DESCONTO_CARGOS_PDV)
            {
                clsFuncoes.Critica("A aplicação de Desconto por Cargos no PDV não esta liberado para esta Filial, valide o parâmetro PERMITE_DESCONTO_CARGOS_PDV.");
                this.Enabled = false;
            }
            else if (venda.getVendaAtual(ref vd))
            {
                if (lngCdOrc != 0)
                {
                    clsFuncoes.Critica("Não é permitida aplicação de Desconto de Verba quando venda proveniente de um Orçamento/Pedido.");
                    this.Enabled = false;
                    return;
                }

                if (grvProdutos.SelectedRows.Count == 0)
                {
                    clsFuncoes.Critica("É necessário selecionar o produto a qual será dado o desconto.");
                    this.Enabled = false;
                }
                else
                {
                    item.cd_emp = clsObjetos.intCdEmp;
                    item.cd_filial = clsObjetos.intCdFilial;
                    item.cd_vd = PersistenciaDB.Venda.lngCdVd;
                    item.cd_it = grvProdutos.SelectedRows[0].Cells[0].Value.ToInt32();

                    if (!clsObjetos.CN.getReg<PDV_VD_IT>(ref item, 1))
                    {
                        throw new Exception("Dados do produto não encontrado.");
                    }

                    if (clsFuncoes.Pergunta("Deseja aplicar Desconto de Cargo?", false) == DialogResult.No)
                    {
                        this.Enabled = false;
                    }
                    else
                    {

                        frmAutorizacao frmAutorizacao = new frmAutorizacao();
                        frmAutorizacao.ShowDialog(this);


                        if (!frmAutorizacao.Autorizado)
                        {
                            this.Enabled = false;
                            return;
                        }

                        cmd.Clear();
                        cmd.Append(" select cd_tbl_desc_cargo, tp_nivel_perc, perc_desc");
                        cmd.Append(" from ufd_est_prod_desc_funcionario_cargo");
                        // The discount row depends on the authorizing user's code, not on the
                        // operator. A user with no role percentage for this product gets a warning
                        // and nothing changes.
                        cmd.AppendFormat("({0},{1},{2},{3})", clsObjetos.intCdEmp,
                                        clsObjetos.intCdFilial, item.cd_prod,
                                        frmAutorizacao.CodUsuario);

                        if (!clsObjetos.CN.getReg(ref ds, cmd, 1))
                        {
                            clsFuncoes.Advertencia("Usuário identificado não possui percentual de desconto cargo.");
                            this.Enabled = false;
                        }
                        else
                        {
                            frmDescontoCargo frmDescontoCargo = new frmDescontoCargo(vd, item, ds.Tables[0].Rows[0], frmAutorizacao.CodUsuario);
                            frmDescontoCargo.ShowDialog(this);

                            frmDescontoCargo = null;

                            MostraProdutos();
                            txtCdProd.Focus();
                            this.Refresh();
                            this.Update();

                            this.Enabled = false;
                        }
                    }
                }
            }
            else
            {
                clsFuncoes.Advertencia("Para continuar a operação é necessário abertura da venda.");
                this.Enabled = false;
            }
        }

        /// <summary>
        /// Checks the preconditions for opening a PBM or covenant sale, then shows the sale-option
        /// dialog and runs the chosen flow. The preconditions are the single-PBM rule, a payment
        /// method when payment discounts are in use, and a salesperson.
        /// </summary>
        void SelecioneOpcaoDeVenda()
        {
            frmOpcaoVenda frmopcaoVenda = new frmOpcaoVenda();
            PersistenciaDB.Venda venda = new PersistenciaDB.Venda(clsObjetos.CN);

            // When only one PBM per sale is allowed and one is already open, the keys and the form
            // are unlocked and no dialog is shown.
            if ((SUPORTA_MAIS_DE_UMA_PBM_MESMA_VENDA == false))
            {
                if (venda.VendaConvenioPbmAberta())
                {
                    clsFuncoes.Informacao(
                        "Opção inválida pois já existe uma venda PBM em aberta.\n        Não é permitido mais de uma PBM na mesma venda!");
                    booBloqueiaTeclas = false;
                    this.Enabled = true;
                    venda = null;
                    this.Focus();
                    return;
                }
            }

            // Uses non-short-circuit &, so all three operands are evaluated. A payment method is
            // required only outside telesales, with payment discounts enabled and no method chosen
            // yet (0).
            if (!booVdTelevendas & USA_DESCONTO_PGTO & intCdFormaPgto == 0)
            {
                if (!InformaFormaPagamento(false, false, false, true))
                {
                    clsFuncoes.Informacao("Para abrir uma venda PBM ou Convênio é necessário informar a forma de pagamento.");
                    booBloqueiaTeclas = false;
                    this.Enabled = true;
                    venda = null;
                    this.Focus();
                    return;
                }
            }

            // A positive default salesperson replaces whatever salesperson is already set. The
            // prompt below appears only when none is set after that.
            if (CD_VEND_DEFAULT > 0)
            {
                lngCdVend = CD_VEND_DEFAULT;
            }

            if (lngCdVend == 0)
            {
                    if (!InformarVendedor(false, false, true))
                    {
                        clsFuncoes.Informacao("Para abrir uma venda PBM ou Convênio é necessário informar o vendedor.");
                        this.Focus();
                        booBloqueiaTeclas = false;
                        this.Enabled = true;
                    return;
                    }
            }

            frmopcaoVenda.ShowDialog(this);
            if (frmopcaoVenda.Confirmou)
            {
                this.Focus();
                this.Show();
                txtCdProd.Focus();

                enumOpcaoDeVenda opcao = (enumOpcaoDeVenda)frmopcaoVenda.intOpcaoVenda;
                switch (opcao)
                {
                    case enumOpcaoDeVenda.convenio:                     
                        AbreVenda(enumOpcaoDeVenda.convenio);
                        break;
                    case enumOpcaoDeVenda.pbm:
                        // Without Beltaro Promo, the multi-PBM parameter is passed on so the PBM
                        // dialog opens even with a PBM already open. Both Beltaro paths pass false
                        // and open it only when none is open.
                        if (UsaBeltaroPromo())
                        {
                            BeltaroPromo.clsDescontosPromo beltaroPromo = new PDVNFCe.BeltaroPromo.clsDescontosPromo();

                            // Beltaro Promo vouchers are removed and the sale discounts are
                            // recalculated before opening PBM; PBM does not open if removal fails.
                            if (beltaroPromo.LeVouchers(PersistenciaDB.Venda.lngCdVd))
                            {
                                clsFuncoes.Critica(
                                    "Esta venda possui Voucher Beltaro Promo relacionado, o Voucher será REMOVIDO para venda tipo PBM.");

                                clsVoucher beltaroVoucher = new clsVoucher();
                                PDV_VD vd = new PDV_VD();
                                venda = new PersistenciaDB.Venda(clsObjetos.CN);
                                venda.getVendaAtual(ref vd);

                                if (beltaroVoucher.DeleteVouchersVenda(vd.cd_vd.ToString()))
                                {
                                    // Discounts are recalculated on the freshly loaded sale before
                                    // the PBM flow starts, so PBM prices are computed without the
                                    // removed vouchers.
                                    venda.AplicaDescontosVenda(vd, this, false);
                                    VendaPBM(false);
                                }
                                else
                                {
                                    clsFuncoes.Critica(
                                        "Erro ao remover os vouchers Beltaro Promo da venda! Solicite ajuda do suporte ou remova os vouchers manualmente.");
                                }
                            }
                            else
                            {
                                VendaPBM();
                            }
                        }
                        else
                        {
                            VendaPBM(SUPORTA_MAIS_DE_UMA_PBM_MESMA_VENDA);
                        }

                        break;
                    case enumOpcaoDeVenda.reimpressaoConv:
                        ReimpressaoConvPBM();
                        break;
                    case enumOpcaoDeVenda.convenioFidelize:
                        AbreVenda(enumOpcaoDeVenda.convenioFidelize);
                        break;
                }

            }
        }

        /// <summary>
        /// Opens the PBM dialog when no PBM or covenant sale is open, or when ehParaAbrirTelaPBM
        /// forces it. The non-short-circuit | means VendaConvenioPbmAberta is always queried. The
        /// chain runs through the budget dialog to CarregaAutorizacaoPBM, carrying the TEF
        /// operation object chosen in the first dialog.
        /// </summary>
        private void VendaPBM(bool ehParaAbrirTelaPBM = false)
        {
            PersistenciaDB.Funcionario objFuncionario = new PersistenciaDB.Funcionario(clsObjetos.CN);
            PersistenciaDB.Venda venda = new PersistenciaDB.Venda(clsObjetos.CN);
            if (venda.VendaConvenioPbmAberta() == false | ehParaAbrirTelaPBM)
            {
                frmAbrirVendaPBM frmAbrirVendaPBM = new frmAbrirVendaPBM();
                frmAbrirVendaPBM.ShowDialog(this);

                this.Enabled = true;
                this.Focus();
                this.Show();
                txtCdProd.Focus();
                // The PBM client code is reset before the dialogs, so it stays 0 whenever the user
                // cancels either of them.
                codigoClientePbm = 0;

                if (frmAbrirVendaPBM.Confirmou)
                {
                    // A salesperson picked in the PBM dialog replaces the current one, and the
                    // label is refreshed.
                    if (frmAbrirVendaPBM.CdVendedor > 0)
                    {
                        this.lngCdVend = frmAbrirVendaPBM.CdVendedor;
                        this.lblNmVendedor.Text = RetornaLabelVendedor();
                    }

                    clsOperTEF objOperTEF = frmAbrirVendaPBM.getobjOperTEF;
                    frmOrcamento frmOrcamento = new frmOrcamento(objOperTEF);

                    // Corporate covenant (FuncionalCard) sales pass the covenant and client codes
                    // into the budget dialog. Every other case explicitly clears that mode.
                    if (
                        (frmAbrirVendaPBM.convenioCorporativo != null) &&
                        (frmAbrirVendaPBM.convenioCorporativo.VendaConvenioCorporativo)
                       )
                    {
                        frmOrcamento.VendaConvenioCorporativoFuncionalCard = true;
                        frmOrcamento.ConvenioCodigo = frmAbrirVendaPBM.convenioCorporativo.CodigoConvenio;
                        frmOrcamento.CodigoClientePbm = frmAbrirVendaPBM.convenioCorporativo.CodigoCliente;
                    }
                    else
                    {
                        frmOrcamento.VendaConvenioCorporativoFuncionalCard = false;
                    }
                    
                    frmOrcamento.ShowDialog(this);

                    this.Enabled = true;
                    this.Focus();
                    this.Show();
                    txtCdProd.Focus();

                    // Only a confirmed budget stores its client code and starts the PBM
                    // authorization. The TEF object and corporate covenant data from the first
                    // dialog are passed along with it.
                    if (frmOrcamento.Confirmou)
                    {
                        codigoClientePbm = frmOrcamento.CodigoClientePbm;

                        CarregaAutorizacaoPBM(objOperTEF, false, false, frmAbrirVendaPBM.convenioCorporativo);
                    }

                    this.Enabled = true;
                    this.Focus();
                    this.Show();
                    txtCdProd.Focus();
                    frmOrcamento = null;
                }
                frmAbrirVendaPBM = null;
            }
            venda = null;
        }

        /// <summary>
        /// Disables the form while the covenant reprint dialog is open and re-enables and focuses
        /// it afterwards. It returns true regardless of what happened in the dialog.
        /// </summary>
        bool ReimpressaoConvPBM()
        {
            this.Enabled = false;
            frmReimpressaoConv frmReimpressaoConv = new frmReimpressaoConv();
            frmReimpressaoConv.ShowDialog(this);
            frmReimpressaoConv = null;
            this.Enabled = true;
            this.Focus();            
            return true;
        }
    }
}
