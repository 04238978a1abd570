/*
 * Implements the sales screen's operator actions: choosing the seller, product and quote lookup,
 * convênio and loyalty sales, gift card, reprint, donation, price consultation and partner
 * discounts. It also holds helpers that sort product types into ICMS or ISS and collect service
 * items for the RPS. Most actions follow one pattern: check parameters and the open-sale state
 * through a new PersistenciaDB.Venda, disable the form, show a modal dialog, re-enable the form,
 * then read the dialog's result or shared clsObjetos fields such as lstRetorno and dsOrcamento.
 * Form fields such as lngCdVend, lngCdOrc, intCdFormaPgto and DadosVendaAtual are shared, so the
 * result of one action (InformarVendedor setting the seller) is a precondition that others check.
 * Product types 10 and 11 drive tax routing, and 11 counts as a service only when
 * EMITE_MANIPULADO_COMO_SERVICO is on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PDVNFCe.Basicos;

namespace PDVNFCe.Forms
{
    partial class frmVendas
    {
        /// <summary>
        /// Returns true when at least one opportunity matches, by exact ordinal EAN, a product
        /// whose discount entry has DescontoIxledorMelhor set, and that opportunity carries card
        /// bins in BinsRequeridos or in any of its FormasPagamento. Example: descontos holds "789A"
        /// with the flag set, and an opportunity for "789A" has no BinsRequeridos but one payment
        /// form with a bin, so the result is true; the same opportunity with no bins anywhere gives
        /// false.
        /// </summary>
        private static bool ProdutoComDescontoIxledorMelhorVinculadoABin(
            System.Collections.Generic.Dictionary<string, PDVNFCe.PlataformaBeltaro.Controller.DescontoInfoDTO> descontos,
            System.Collections.Generic.List<PDVNFCe.PlataformaBeltaro.Controller.OportunidadeInfoDTO> oportunidades)
        {
            // Null inputs count as no match instead of throwing.
            if (descontos == null || oportunidades == null) return false;
            // The dictionary keys are EANs, and the set makes each lookup in the Any below
            // constant-time.
            var eansComIxledorMelhor = descontos
                .Where(kv => kv.Value.DescontoIxledorMelhor)
                .Select(kv => kv.Key)
                .ToHashSet(StringComparer.Ordinal);
            // With no flagged EAN no opportunity can match, so the scan over opportunities is
            // skipped.
            if (eansComIxledorMelhor.Count == 0) return false;
            return oportunidades.Any(op =>
                !string.IsNullOrEmpty(op.Ean)
                && eansComIxledorMelhor.Contains(op.Ean)
                && (
                    (op.BinsRequeridos != null && op.BinsRequeridos.Any())
                    || (op.FormasPagamento != null && op.FormasPagamento.Any(f => f.Bins != null && f.Bins.Any()))
                ));
        }

        /// <summary>
        /// Wraps the batch lookup BuscarFabricantesEmLote for a single product id; an id missing
        /// from the returned dictionary yields an empty string instead of an exception.
        /// </summary>
        private string GetFabricanteProduto(long idProduto)
        {
            var fabs = BuscarFabricantesEmLote(new[] { idProduto });
            return fabs.ContainsKey(idProduto) ? fabs[idProduto] : "";
        }

        /// <summary>
        /// Records in frmFinalizaVendaConfirmouOrCancelouVenda whether the finalization screen
        /// confirmed or cancelled the sale.
        /// </summary>
        private void SetConfirmaOuCancelaVenda(bool confirmaOuCancelaVenda)
        {
            frmFinalizaVendaConfirmouOrCancelouVenda = confirmaOuCancelaVenda;
        }

        /// <summary>
        /// When ItensPendentesAddReceita reports pending items, the method returns without
        /// finalizing and leaves the form state as it is. Otherwise FinalizaVenda runs with the
        /// given key event and sale code, then key blocking is lifted and the form is re-enabled
        /// and focused so the operator can go on.
        /// </summary>
        private void ReceberVenda(KeyEventArgs e = null, long cd_vd = 0)
        {
            if (ItensPendentesAddReceita())
                return;
            FinalizaVenda(e, cd_vd);
            booBloqueiaTeclas = false;
            this.Enabled = true;
            this.Focus();

        }

        /// <summary>
        /// Lets the operator choose or confirm the seller and returns true only when a seller was
        /// set in this call. A blocked sale (cash over the limit) and a default seller with no
        /// quote loaded both return false before any dialog opens. If a quote or televendas seller
        /// exists and none has been chosen yet, answering Yes adopts that seller without opening
        /// frmVendedor and skips payment selection even when abreSelPagamento is true.
        /// </summary>
        private bool InformarVendedor(bool abreSelPagamento, bool abreSelCliente, bool exibeMensagemVendaAberta)
        {
            bool confirmouOpVenda = false;
            pnlBaseMsg.Visible = false;
            int exibeMsgValor = PDVNFCe.Objetos.clsParametros.MENSAGEM_ALERTA_VALOR_SANGRIA_X_DINHEIRO;
            // Sales are blocked when the cash drawer holds more than VALOR_MAX_EM_CAIXA and the
            // alert parameter is 1; any other parameter value falls through to ValidaSangria.
            if (PDVNFCe.PersistenciaDB.Venda.BloqueiaPdvSangria == true && exibeMsgValor == 1)
            {
                PDVNFCe.Basicos.clsFuncoes.Advertencia(this,string.Format("O saldo em caixa ultrapassou o valor máximo estipulado que é de: R${0}, " +
                                                                "processo de venda bloqueado. Realize sangria do caixa.", 
                                                                (PDVNFCe.Objetos.clsParametros.VALOR_MAX_EM_CAIXA.ToString().Formatar("N2").ToDouble())));
                return false;
            }
            else
            {
                ValidaSangria();
                if (lngCdOrc == 0)
                {
                    // The default-seller lock applies only when no quote is loaded; with lngCdOrc
                    // set the operator may still pick a seller.
                    if (CD_VEND_DEFAULT > 0)
                    {
                        PDVNFCe.Basicos.clsFuncoes.Critica(this, "Existe um vendedor default configurado. Não é permitido alterar o vendedor.");
                        return confirmouOpVenda;
                    }
                }

                if (lgnCdVendOrcTele > 0 && lngCdVend == 0)
                {                    
                    if (PDVNFCe.Basicos.clsFuncoes.Pergunta(this, "Deseja manter o vendedor do orçamento/televendas no PDV?", false) == DialogResult.Yes)
                    {
                        lngCdVend = lgnCdVendOrcTele;
                        lblNmVendedor.Text = RetornaLabelVendedor();
                        confirmouOpVenda = true;
                        return confirmouOpVenda;
                    }
                }

                // The main form is disabled while the modal selector is open and re-enabled right
                // after, whatever the result.
                this.Enabled = false;
                PDVNFCe.Forms.frmVendedor oFrm = new PDVNFCe.Forms.frmVendedor(lngCdVend);
                oFrm.ShowDialog(this);
                this.Enabled = true;
                // A code of 0 means the dialog closed without a choice, so lngCdVend keeps its
                // previous value and false is returned.
                if (oFrm.CodVendedor > 0)
                {
                    lngCdVend = oFrm.CodVendedor;                                        
                    lblNmVendedor.Text = RetornaLabelVendedor();
                    confirmouOpVenda = true;
                    // The chain into payment selection runs only after a successful choice, and
                    // the convênio employee selector is turned off on this path.
                    if (abreSelPagamento)
                    {
                        InformaFormaPagamento(exibelSel_func_convenio: false, abreSelCliente: abreSelCliente, exibeMensagemVendaAberta: exibeMensagemVendaAberta);
                    }
                }
                oFrm = null;
                return confirmouOpVenda;
            }
        }

        /// <summary>
        /// Maps a product type to its tax. Services always go to ISS. Compounded products go to ISS
        /// only when EMITE_MANIPULADO_COMO_SERVICO is on. Every other type, unknown ones included,
        /// falls back to ICMS.
        /// </summary>
        private PDVNFCe.Objetos.enumTpImposto RetornarImpostoProduto(PDVNFCe.Objetos.enumTpProd tipoProduto)
        {
            PDVNFCe.Objetos.enumTpImposto tipoImposto = PDVNFCe.Objetos.enumTpImposto.tpImpostoICMS;
            switch (tipoProduto)
            {
                case PDVNFCe.Objetos.enumTpProd.tpProdServico:
                    tipoImposto = PDVNFCe.Objetos.enumTpImposto.tpImpostoISS;
                    break;
                case PDVNFCe.Objetos.enumTpProd.tpProdManipulado:
                    if (PDVNFCe.Objetos.clsParametros.EMITE_MANIPULADO_COMO_SERVICO)
                    {
                        tipoImposto = PDVNFCe.Objetos.enumTpImposto.tpImpostoISS;
                    }
                    else
                    {
                        tipoImposto = PDVNFCe.Objetos.enumTpImposto.tpImpostoICMS;
                    }
                    break;
                default:
                    tipoImposto = PDVNFCe.Objetos.enumTpImposto.tpImpostoICMS;
                    break;
            }

            return tipoImposto;
        }

        /// <summary>
        /// Returns false only for code 3, where the quote mixes ICMS and ISS items, which its items
        /// may not do at the same time; an empty quote (code 0) passes.
        /// </summary>
        private bool ValidaProdutoEmissaoNaoConjugada(DataSet ListProdutosOrc)
        {
            int ret = 0;
            ret = TipoTibutacaoOrcamento(ListProdutosOrc);
            if (ret == 3)
                return false;
            return true;
        }

        /// <summary>
        /// Classifies the rows of the quote's first table, running one type lookup per row.
        /// Example: rows of types 10 and 2 set both flags and return 3. With
        /// EMITE_MANIPULADO_COMO_SERVICO off, a type 11 row counts as ICMS. A product whose lookup
        /// fails gets -1 and is also counted as ICMS.
        /// </summary>
        private int TipoTibutacaoOrcamento(DataSet ListProdutosOrc)
        {
            bool icms = false;
            bool iss = false;

            int tpProd;
            foreach (DataRow myRow in ListProdutosOrc.Tables[0].Rows)
            {
                tpProd = SelectTpProduto(myRow["cd_prod"].ToInt32());
                // Type 11 counts as a service only when EMITE_MANIPULADO_COMO_SERVICO is on,
                // as in RetornarImpostoProduto and SeparaServicosParaRPS.
                if (tpProd == 10 || (tpProd == 11 && PDVNFCe.Objetos.clsParametros.EMITE_MANIPULADO_COMO_SERVICO))
                    iss = true;
                else
                    icms = true;
            }

            //3 - Os itens do orçamento NÃO pode ser ICMS E ISS ao mesmo tempo
            //1 - Os itens do orçamento são apenas ICMS
            //2 - Os itens do orçamento são apenas ISS
            if (icms & iss)
                return 3;
            else if (!icms & iss)
                return 2;
            else if (icms && !iss)
                return 1;
            else
                return 0;
        }

        /// <summary>
        /// Reads tp_prod for one item of the given sale by joining the sale header, its items and
        /// the product complement on company and branch keys; returns -1 when getReg reports
        /// failure.
        /// </summary>
        private int SelectTpPrimeiroProdutoVenda(long idVenda)
        {
            DataSet dsTipoImposto = new DataSet();
            StringBuilder sqlTpImposto = new StringBuilder();
            sqlTpImposto.Append($@"select p.tp_prod 
                            from pdv_vd as cp
                            inner join pdv_vd_it as it
                            on cp.cd_vd = it.cd_vd and cp.cd_emp = it.cd_emp AND cp.cd_filial = it.cd_filial 
                            inner join est_prod_cpl as p ON it.cd_emp = p.cd_emp AND it.cd_prod = p.cd_prod
                            where cp.cd_vd = {idVenda} limit 1;");

            if (!PDVNFCe.Objetos.clsObjetos.CN.getReg(ref dsTipoImposto, sqlTpImposto, 1))
            {
                return -1;
            }
            return dsTipoImposto.Tables[0].Rows[0]["tp_prod"].ToInt32();
        }

        /// <summary>
        /// Looks up a product's type by its code; -1 signals that getReg failed, and
        /// TipoTibutacaoOrcamento then treats the product as non-service.
        /// </summary>
        private int SelectTpProduto(long idProduto)
        {
            DataSet dsTipoImposto = new DataSet();
            StringBuilder sqlTpImposto = new StringBuilder();
            sqlTpImposto.Append("Select tp_prod from est_prod_cpl where cd_prod = " + idProduto.ToString());

            if (!PDVNFCe.Objetos.clsObjetos.CN.getReg(ref dsTipoImposto, sqlTpImposto, 1))
            {
                return -1;
            }

            return dsTipoImposto.Tables[0].Rows[0]["tp_prod"].ToInt32();
        }

        /// <summary>
        /// Sends the sale's service items to the provisional service receipt flow without showing
        /// its screen. A sale with no service items returns true and never creates
        /// frmReciboProvisorioServicos. Any exception during selection or sending is caught and
        /// reported as false, so callers see only success or failure.
        /// </summary>
        public static bool EnviaServicosRPS(PDVNFCe.PersistenciaDB.Venda venda)
        {
            try
            {
                List<PDVNFCe.ClassesBD.PDV_CUPOM_NAO_FISCAL_EST_RPS_IT> listServicosRPS = SeparaServicosParaRPS(venda.DadosVenda);
                if (listServicosRPS.Count > 0)
                {
                    frmReciboProvisorioServicos FrmRPS = new frmReciboProvisorioServicos();
                    return FrmRPS.EnviaServicoSemTela(listServicosRPS, venda);

                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// Builds the RPS item list from the sale item view joined to the product complement. Rows
        /// are limited to the current company, branch and sale, to those whose CD_PROD_KIT is 0,
        /// and to service types. The type filter's open parenthesis is closed by whichever branch
        /// below runs, and one of them adds type 11 when compounded products are emitted as
        /// services. When getReg fails the list stays empty, and EnviaServicosRPS reads that as
        /// nothing to send.
        /// </summary>
        private static List<PDVNFCe.ClassesBD.PDV_CUPOM_NAO_FISCAL_EST_RPS_IT> SeparaServicosParaRPS(PDVNFCe.ClassesBD.PDV_VD DadosVenda)
        {
            List<PDVNFCe.ClassesBD.PDV_CUPOM_NAO_FISCAL_EST_RPS_IT> estRpsIt = new List<PDVNFCe.ClassesBD.PDV_CUPOM_NAO_FISCAL_EST_RPS_IT>();
            StringBuilder sqlServ = new StringBuilder();
            DataSet dsServicosRPS = new DataSet();
            sqlServ.Append($@"SELECT * FROM V_PDV_VD_IT 
                                    INNER JOIN EST_PROD_CPL 
                                    ON V_PDV_VD_IT.CD_PROD = EST_PROD_CPL.CD_PROD 
                                    AND V_PDV_VD_IT.CD_EMP = EST_PROD_CPL.CD_EMP 
                                    AND V_PDV_VD_IT.CD_FILIAL =  EST_PROD_CPL.CD_FILIAL 
                                    WHERE V_PDV_VD_IT.CD_EMP = {PDVNFCe.Objetos.clsObjetos.intCdEmp}       
                                    AND V_PDV_VD_IT.CD_FILIAL = {PDVNFCe.Objetos.clsObjetos.intCdFilial}       
                                    AND V_PDV_VD_IT.CD_VD = {DadosVenda.cd_vd}       
                                    AND V_PDV_VD_IT.CD_PROD_KIT = 0 
                                    AND (EST_PROD_CPL.TP_PROD = 10");

            if (PDVNFCe.Objetos.clsParametros.EMITE_MANIPULADO_COMO_SERVICO)
            {
                sqlServ.Append(" OR EST_PROD_CPL.TP_PROD = 11)");
            }
            else
            {
                sqlServ.Append(")");
            }

            if (PDVNFCe.Objetos.clsObjetos.CN.getReg(ref dsServicosRPS, sqlServ, 1))
            {
                // cd_ctr_it numbers the items 1, 2, 3 in the order the rows come back.
                long itemContrato = 1;
                PDVNFCe.Basicos.clsFuncoes.LogSistema("Entrou RPS para preencher itens.", false, false);
                foreach (DataRow myRow in dsServicosRPS.Tables[0].Rows)
                {
                    // tx_desc is a percentage: with tot_it 50.00 and tx_desc 10 the item discount
                    // is 50.00 × 10 / 100 = 5.00, rounded to two places.
                    double descontoItem = myRow["tx_desc"].ToDouble(); 
                    // vlr_unitario receives quantity times price rounded to two decimals, so qt_it
                    // 2 and vlr_it 10.50 give 21.00, while vlr_total is taken directly from
                    // tot_it.
                    double valorBruto = (System.Math.Round(myRow["qt_it"].ToDouble() * myRow["vlr_it"].ToDouble(),2));

                    estRpsIt.Add(new PDVNFCe.ClassesBD.PDV_CUPOM_NAO_FISCAL_EST_RPS_IT()
                    {
                        vlr_unitario = valorBruto,
                        qt_it = myRow["qt_it"].ToDouble(),
                        cd_ctr_it = itemContrato,
                        vlr_total = myRow["tot_it"].ToDouble(),
                        cd_prod = myRow["cd_prod"].ToLong(),
                        vlr_desconto = System.Math.Round((myRow["tot_it"].ToDouble() * descontoItem) / 100d, 2),
                        tipo_imposto = myRow["tp_prod"].ToLong()
                    });
                    itemContrato++;
                }
            }
            return estRpsIt;
        }

        /// <summary>
        /// Returns the RPS_MODELO_INTEGRACAO parameter unchanged.
        /// </summary>
        private int ModeloIntegração()
        {
            return PDVNFCe.Objetos.clsParametros.RPS_MODELO_INTEGRACAO;
        }

        /// <summary>
        /// Opens the product search after a chain of guards, each of which shows a message and
        /// stops. They cover cash over the limit, a points-exchange sale, product lookup blocked by
        /// a branch parameter, and no seller when the operator does not pick one. They also stop
        /// when no payment form is set while discounts depend on it, and when an open external-PBM
        /// sale does not allow adding products.
        /// </summary>
        private void PesquisaProdutos()
        {
            PDVNFCe.PersistenciaDB.Venda vd = new PDVNFCe.PersistenciaDB.Venda(PDVNFCe.Objetos.clsObjetos.CN);
            pnlBaseMsg.Visible = false;

            PDVNFCe.Objetos.enumTpConv tipoConvenio;

            int exibeMsgValor = PDVNFCe.Objetos.clsParametros.MENSAGEM_ALERTA_VALOR_SANGRIA_X_DINHEIRO;
            // This branch does not return early, but the else block holds the whole search, so
            // nothing more runs.
            if (PDVNFCe.PersistenciaDB.Venda.BloqueiaPdvSangria == true && exibeMsgValor == 1)
            {
                PDVNFCe.Basicos.clsFuncoes.Advertencia(string.Format("O saldo em caixa ultrapassou o valor máximo estipulado que é de: R${0}, " +
                                                                "processo de venda bloqueado. Realize sangria do caixa.",
                                                                (PDVNFCe.Objetos.clsParametros.VALOR_MAX_EM_CAIXA.ToString().Formatar("N2").ToDouble())));
            }
            else
            {
                ValidaSangria();
                if (booVdTrocaPontos)
                {
                    PDVNFCe.Basicos.clsFuncoes.Advertencia("Não é permitido adicionar produtos em cupom de troca de pontos.");
                    return;
                }
                if (BLOQUEAR_CONSULTA_PROD_PDV)
                {
                    PDVNFCe.Basicos.clsFuncoes.Critica("Consulta de produto bloqueado por configuração de parametro por filial.Parametro:BLOQUEAR_CONSULTA_PROD_PDV.");
                    return;
                }
                if (lngCdVend == 0)
                {
                    // The seller prompt opens inline without chaining into payment selection; only
                    // a failed or cancelled choice aborts the search.
                    if (!InformarVendedor(false, false, true))
                    {
                        PDVNFCe.Basicos.clsFuncoes.Informacao("Para pesquisar o produto é necessário informar o vendedor.");
                        return;
                    }
                }

                if (USA_DESCONTO_PGTO)
                {
                    // AdicionaMaisProdutosVdPBM allows products to be added to a PBM sale before a
                    // payment form is chosen.
                    if (intCdFormaPgto == 0 && !AdicionaMaisProdutosVdPBM)
                    {
                        PDVNFCe.Basicos.clsFuncoes.Advertencia("Informe a forma de pagamento.");
                        return;
                    }
                }

                if (vd.VendaAberta(false))
                {
                    tipoConvenio = vd.GetTipoPBMVenda();
                    // Only external convênios restrict adding items; an internal convênio or none
                    // never does.
                    if (tipoConvenio != PDVNFCe.Objetos.enumTpConv.Interno && tipoConvenio != PDVNFCe.Objetos.enumTpConv.Nenhum)
                    {
                        if (!PERMITE_ADICIONAR_PROD_VD_PBM)
                        {
                            PDVNFCe.Basicos.clsFuncoes.Advertencia("Não é permitido adicionar produtos em vendas PBM.");
                            return;
                        }
                    }
                }
                this.Enabled = false;
                PDVNFCe.Objetos.clsPesquisas pesquisa = new Objetos.clsPesquisas(this);

                pesquisa.Produtos();
                this.Enabled = true;
                // The search dialog returns its choice through the shared clsObjetos.lstRetorno
                // list. The first entry's Retorno1 goes into the product code box, and
                // BuscaDadosProduto loads it as if it had been typed.
                if (PDVNFCe.Objetos.clsObjetos.lstRetorno.Count > 0)
                {
                    txtCdProd.Text = PDVNFCe.Objetos.clsObjetos.lstRetorno[0].Retorno1;
                    BuscaDadosProduto();
                    txtCdProd.Focus();
                }
            }
        }

        /// <summary>
        /// o método ira chamar a tela de doação RPS
        /// </summary>
        private void RegistraDoacao()
        {
            // A donation is registered only when no sale is open, and frmDoacao is opened with all
            // four constructor values set to 0.
            PDVNFCe.PersistenciaDB.Venda vd = new PDVNFCe.PersistenciaDB.Venda(PDVNFCe.Objetos.clsObjetos.CN);
            //Caso a venda esteja aberta a venda não é iniciada. Deve-se finalizar a venda atual, ou cancelar a venda.
            if (vd.VendaAberta(false))
            {
                PDVNFCe.Basicos.clsFuncoes.Informacao("Não é possível efetuar recebimento de doação com a venda aberta.");
            }
            else
            {
                this.Enabled = false;
                PDVNFCe.Forms.frmDoacao oFrm = new PDVNFCe.Forms.frmDoacao(0, 0, 0, 0);
                oFrm.ShowDialog(this);
                oFrm = null;
                this.Enabled = true;
            }
        }

        /// <summary>
        /// Either attaches a loyalty card to the open sale or starts a new sale through the
        /// convênio flow. When TP_INTEGRACAO_FIDEL is one of the two integration types tested
        /// below, or FIDELIDADE_BEMMAIS_LIBERADA_PARA_FILIAL is set, frmAbrirVendaFidel captures
        /// the card for the open sale; with no sale open, the operator is told to open one.
        /// Otherwise the seller and payment form are requested if missing, and AbreVenda runs with
        /// the convênio option.
        /// </summary>
        private void VendaFidelidade()
        {

            PDVNFCe.PersistenciaDB.Venda vd = new PDVNFCe.PersistenciaDB.Venda(PDVNFCe.Objetos.clsObjetos.CN);
            PDVNFCe.ClassesBD.PDV_VD DadosVenda = new ClassesBD.PDV_VD();

            if (!(TP_INTEGRACAO_FIDEL != Objetos.enumTpIntegracaoFidel.Dotz && TP_INTEGRACAO_FIDEL != PDVNFCe.Objetos.enumTpIntegracaoFidel.Zoobox) || FIDELIDADE_BEMMAIS_LIBERADA_PARA_FILIAL)
            {
                if (vd.VendaAberta(false))
                {
                    DadosVenda = new ClassesBD.PDV_VD();
                    // The dialog receives the current sale by reference and may change it before
                    // the card number is stored.
                    vd.getVendaAtual(ref DadosVenda);

                    PDVNFCe.Forms.frmAbrirVendaFidel oFrm = new PDVNFCe.Forms.frmAbrirVendaFidel(ref DadosVenda);
                    oFrm.ShowDialog(this);
                    if (oFrm.Confirmou)
                    {
                        // Only the digits of the typed card are saved, while the label shows the
                        // card as typed.
                        DadosVenda.nr_cartao_marka = PDVNFCe.Basicos.clsFuncoes.LimpaNumeros(oFrm.CartaoFidelidade);
                        vd.DadosVenda = DadosVenda;

                        // If saving fails the method returns before updating the label, so the
                        // label only shows a card that was saved.
                        if (!vd.AlteraVenda())
                        {
                            PDVNFCe.Basicos.clsFuncoes.Critica("Não foi possível alterar venda.");
                            oFrm = null;
                            return;
                        }
                        lblInfoCli.Text = "Cartão/Cpf: " + oFrm.CartaoFidelidade;

                    }
                    oFrm = null;
                }
                else
                {
                    if (TP_INTEGRACAO_FIDEL == Objetos.enumTpIntegracaoFidel.Zoobox)
                    {
                        PDVNFCe.Basicos.clsFuncoes.Informacao("Realizar Abertura da venda, para informacao do cliente ZoomBox.");
                    }
                    else
                        PDVNFCe.Basicos.clsFuncoes.Informacao("Realizar Abertura da venda, para informacao do Dotz.");
                }
            }
            else
            {
                // These prompts do not stop the flow: AbreVenda runs even when the operator
                // cancels the seller or payment selection.
                if (!booVdTelevendas && lngCdVend == 0)
                {
                    InformarVendedor(false, false, true);
                }

                if (USA_DESCONTO_PGTO)
                {
                    if (intCdFormaPgto == 0)
                    {
                        InformaFormaPagamento(exibeMensagemVendaAberta: true);
                    }
                }
                //convênio pois o frm é compartilhado e para não haver conflito na db 
                AbreVenda(PDVNFCe.Objetos.enumOpcaoDeVenda.convenio);
            }
        }

        /// <summary>
        /// Opens the cash drawer dialog with the sales form disabled while it is shown.
        /// </summary>
        private void AbreGaveta()
        {
            this.Enabled = false;
            PDVNFCe.Forms.frmAbrirGaveta oFrm = new PDVNFCe.Forms.frmAbrirGaveta();
            oFrm.ShowDialog(this);
            this.Enabled = true;
        }

        /// <summary>
        /// The action stops when VerificaVendaAberta returns true; after the gift card dialog
        /// closes, Limpar clears the screen.
        /// </summary>
        private void GiftCard()
        {
            if (VerificaVendaAberta("Gift Card"))
            {
                return;
            }

            this.Enabled = false;
            using (var giftCard = new PDVNFCe.Forms.frmGiftCard())
            {
                giftCard.ShowDialog(this);
            }

            this.Enabled = true;
            Limpar();
        }

        /// <summary>
        /// Reprints a fiscal receipt through frmDANFE. When VERIFICA_PERMISSAO_REIMPRESSAO_CUPOM is
        /// on, the current cashier must be authorized first, and a refusal re-enables the form and
        /// stops. Reprinting is refused while a sale is open, and after a reprint the screen is
        /// cleared.
        /// </summary>
        private void ImpressaoPendente()
        {
            if (VERIFICA_PERMISSAO_REIMPRESSAO_CUPOM)
            {                
                if (!objUsu.AutorizacaoUsuarios(PDVNFCe.PersistenciaDB.MovimentoCaixa.lngCdUsu, PDVNFCe.Objetos.enumOutrosProcedimentos.PermitirReimpressaoCupom, true, true))
                {
                    this.Enabled = true;
                    return;
                }                
            }
            this.Enabled = false;
            PDVNFCe.PersistenciaDB.Venda vd = new PDVNFCe.PersistenciaDB.Venda(PDVNFCe.Objetos.clsObjetos.CN);
            if (!vd.VendaAberta(false))
            {
                PDVNFCe.Forms.frmDANFE oFrm = new PDVNFCe.Forms.frmDANFE();
                oFrm.ShowDialog(this);
                this.Enabled = true;
                Limpar();
            }
            else
            {
                PDVNFCe.Basicos.clsFuncoes.Informacao("Não e possivel reimpressão de nota com uma venda em andamento.");
                this.Enabled = true;
            }
        }

        /// <summary>
        /// Loads a quote into the sale. A televendas sale ignores the action without a message. A
        /// points-exchange sale, an open external-convênio sale, or an open sale that already has a
        /// quote is refused with a message.
        /// </summary>
        private void PesquisaOrcamento()
        {
            if (booVdTelevendas) return;
            if (booVdTrocaPontos)
            {
                PDVNFCe.Basicos.clsFuncoes.Advertencia("Não é permitido adicionar mais de um orcamento em cupom de troca de pontos.");
                return;
            }

            PDVNFCe.Objetos.enumTpConv tipoConv;
            PDVNFCe.PersistenciaDB.Venda vd = new PDVNFCe.PersistenciaDB.Venda(PDVNFCe.Objetos.clsObjetos.CN);
            if (vd.VendaAberta(false))
            {
                tipoConv = vd.GetTipoPBMVenda();
                if (tipoConv != PDVNFCe.Objetos.enumTpConv.Nenhum && tipoConv != PDVNFCe.Objetos.enumTpConv.Interno)
                {
                    PDVNFCe.Basicos.clsFuncoes.Advertencia("Venda de convênio externo aberta, não poderá ser adicionado nenhum orçamento.");
                    return;
                }
                if (lngCdOrc > 0)
                {
                    PDVNFCe.Basicos.clsFuncoes.Advertencia("Não é permitido adicionar mais de um orçamento no cupom fiscal.");
                    return;
                }
            }

            this.Enabled = false;
            PDVNFCe.Forms.frmOrcamento oFrm = new PDVNFCe.Forms.frmOrcamento();
            oFrm.ShowDialog(this);
            this.Enabled = true;
            // frmOrcamento returns the chosen quote through the shared clsObjetos.dsOrcamento, and
            // null means nothing was chosen. The first row's tipo_pbm tells CarregarOrcamento how
            // to load it.
            if (PDVNFCe.Objetos.clsObjetos.dsOrcamento != null)
            {
                // The product code box stays read-only while the quote loads and is reopened
                // afterwards, unless the rule below locks it again.
                txtCdProd.ReadOnly = true;
                int intTipoPBM = PDVNFCe.Basicos.ExtensionMethods.ToInt32(PDVNFCe.Objetos.clsObjetos.dsOrcamento.Tables[0].Rows[0]["tipo_pbm"]);

                CarregarOrcamento(intTipoPBM);
                txtCdProd.ReadOnly = false;
                tipoConv = vd.GetTipoPBMVenda();
                // After loading, manual product entry stays locked for a televendas sale or PDV, a
                // points-exchange sale, or either of the two convênio types named in the
                // condition; in all other cases the box stays editable.
                if (!(!booVdTelevendas && !PDVNFCe.Objetos.clsObjetos.booPDVTelevendas && tipoConv != PDVNFCe.Objetos.enumTpConv.FarmaciaPopular && !booVdTrocaPontos) || tipoConv == PDVNFCe.Objetos.enumTpConv.PharmaLink)
                    txtCdProd.ReadOnly = true;
            }
            oFrm = null;
        }

        /// <summary>
        /// Opens the convênio sale dialog. It requires a seller unless the sale is televendas, a
        /// payment form when discounts depend on it, and no open sale, since the convênio cannot be
        /// set once the sale is open.
        /// </summary>
        private void VendaConvenio()
        {
            PDVNFCe.PersistenciaDB.Venda vd = new PDVNFCe.PersistenciaDB.Venda(PDVNFCe.Objetos.clsObjetos.CN);
            if (!booVdTelevendas && lngCdVend == 0)
            {
                PDVNFCe.Basicos.clsFuncoes.Advertencia("Informe o vendedor");
                return;
            }

            if (USA_DESCONTO_PGTO)
            {
                if (intCdFormaPgto == 0)
                {
                    PDVNFCe.Basicos.clsFuncoes.Advertencia("Informe a forma de pagamento.");
                    return;
                }
            }

            if (vd.VendaAberta(false))
            {
                PDVNFCe.Basicos.clsFuncoes.Advertencia("Não é possível informar convênio após venda aberta.");
                return;
            }

            this.Enabled = false;
            PDVNFCe.Forms.frmAbrirVendaConv oFrm = new PDVNFCe.Forms.frmAbrirVendaConv();
            oFrm.ShowDialog(this);
            oFrm = null;
            this.Enabled = true;
        }

        /// <summary>
        /// Price consultation needs both the PERMITE_CONS_PRECO_PDV parameter and user
        /// authorization for ConsultarPrecoPDV; the form is disabled before the authorization
        /// prompt and re-enabled on each exit.
        /// </summary>
        private void ConsultaPrecoProd()
        {
            if (!PERMITE_CONS_PRECO_PDV)
            {
                PDVNFCe.Basicos.clsFuncoes.Critica("A consulta de preços não está disponível para o pdv.");
                return;
            }
            this.Enabled = false;
            if (!objUsu.AutorizacaoUsuarios(PDVNFCe.PersistenciaDB.MovimentoCaixa.lngCdUsu, PDVNFCe.Objetos.enumOutrosProcedimentos.ConsultarPrecoPDV, true, false))
            {
                this.Enabled = true;
                return;
            }
            PDVNFCe.Forms.frmConsProd oFrm = new PDVNFCe.Forms.frmConsProd();
            oFrm.ShowDialog(this);
            oFrm = null;
            this.Enabled = true;
        }

        /// <summary>
        /// Seleciona parceiros para descontos
        /// </summary>
        private void HubDescontos()
        {
            var hubDescontos = new PDVNFCe.Forms.frmHubDescontos();
            hubDescontos.ShowDialog(this);
            // The partner code picks the discount flow; only Daldaren has one, and Gazeta or any
            // other code does nothing.
            int codParceiro = hubDescontos.CodParceiro.ToInt32();
            HubDescontosSelecionaParceiro(codParceiro, hubDescontos);
        }

        /// <summary>
        /// The integer partner code is cast to enumParceirosDescontos, and any value without a
        /// matching case falls through without action.
        /// </summary>
        private void HubDescontosSelecionaParceiro(int idParceiro, PDVNFCe.Forms.frmHubDescontos hubDescontos)
        {
            switch ((PDVNFCe.Objetos.enumParceirosDescontos)idParceiro)
            {
                case PDVNFCe.Objetos.enumParceirosDescontos.Daldaren:
                    DescontoDaldaren(hubDescontos);
                    break;
                case PDVNFCe.Objetos.enumParceirosDescontos.Gazeta:
                    break;
            }
        }

        /// <summary>
        /// Returns the open sale, or null when getVendaAtual fails, which callers read as no sale
        /// open.
        /// </summary>
        private PDVNFCe.ClassesBD.PDV_VD BuscaVenda()
        {
            PDVNFCe.ClassesBD.PDV_VD vendaAtual = new PDVNFCe.ClassesBD.PDV_VD();
            PDVNFCe.PersistenciaDB.Venda vd = new PDVNFCe.PersistenciaDB.Venda(PDVNFCe.Objetos.clsObjetos.CN);
            if (!vd.getVendaAtual(ref vendaAtual))
            {
                return null;
            }
            return vendaAtual;
        }
        /// <summary>
        /// Applies the partner discount to the open sale. The steps are: require an open sale, tag
        /// it with the partner code, capture the CPF, test the partner API with retries the
        /// operator controls, validate the customer when the API returned no data, register the
        /// customer locally when required, then save the sale and apply discounts. The partner
        /// fields live in memory on DadosVendaAtual and reach the database only through dp.Update.
        /// </summary>
        private void DescontoDaldaren(PDVNFCe.Forms.frmHubDescontos hubDescontos)
        {
            var apiDaldaren = new PDVNFCe.Convenio.ApiDaldaren(hubDescontos.EndpointParceiro);
            DadosVendaAtual = BuscaVenda();
            if (DadosVendaAtual == null)
            {
                PDVNFCe.Basicos.clsFuncoes.Advertencia("A venda precisa estar aberta para aplicar o desconto!");
                return;
            }
            DadosVendaAtual.cd_parceiro = hubDescontos.CodParceiro.ToInt32();
            var cpfDesconto = new PDVNFCe.Forms.frmCpfDesconto();
            cpfDesconto.ShowDialog(this);

            // A null CPF means the dialog closed without a value; nothing has been saved to the
            // database at this point.
            if (cpfDesconto.Cpf == null)
            {
                PDVNFCe.Basicos.clsFuncoes.Critica("Houve um erro ao informar o CPF!");
                return;
            }
            DadosVendaAtual.cpf_cliente_parceiro = cpfDesconto.Cpf;
            apiDaldaren.Cpf = DadosVendaAtual.cpf_cliente_parceiro;

            var tentarNovamente = true;
            var isTesteApi = apiDaldaren.TestaApi();

            // The loop repeats the availability test until it succeeds or the operator answers
            // anything other than Yes.
            while (!isTesteApi && tentarNovamente)
            {
                PDVNFCe.Basicos.clsFuncoes.Critica("A API " + hubDescontos.DescricaoParceiro + " não se encontra disponível no momento!");
                if (PDVNFCe.Basicos.clsFuncoes.Pergunta("Tentar novamente?", false) == DialogResult.Yes)
                {
                    tentarNovamente = true;
                    isTesteApi = apiDaldaren.TestaApi();
                }
                else tentarNovamente = false;
            }
            // When the API stays unavailable, the partner code and CPF are still saved to the
            // sale, but no discount is applied and the product list is not refreshed.
            if (isTesteApi == false)
            {
                PDVNFCe.PersistenciaDB.daPersistClass dp = new PDVNFCe.PersistenciaDB.daPersistClass(PDVNFCe.Objetos.clsObjetos.CN);
                if (!dp.Update(DadosVendaAtual))
                {
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Não foi possivel atualizar dados da venda!");
                }
            }
            else
            {
                // When the test left RtnDaldaren.data null, ValidaCliente decides, and a CPF it
                // rejects stops the flow before anything is saved.
                if (apiDaldaren.RtnDaldaren.data == null)
                {
                    if (!apiDaldaren.ValidaCliente())
                    {
                        PDVNFCe.Basicos.clsFuncoes.Critica("O CPF " + apiDaldaren.Cpf + " não está apto a receber descontos pela " + hubDescontos.DescricaoParceiro + "!");
                        return;
                    }
                }

                // Local registration depends on ExigeCadastro. "0" offers optional registration
                // only when the server is online. "2" makes it mandatory and aborts when the
                // server is offline or the operator declines. Any other value proceeds to the
                // discount without asking.
                if (!VerificaCpfCadastrado(apiDaldaren.Cpf))
                {
                    var cadastroSimples = new PDVNFCe.Forms.frmCadastroSimplificado(apiDaldaren.Cpf, apiDaldaren.Nome)
                    {
                        CodigoEmpresa = DadosVendaAtual.cd_emp,
                        CodigoFilial = DadosVendaAtual.cd_filial
                    };
                    // Server availability is read once and used by both branches below.
                    var isOnline = cadastroSimples.ServidorOnline;
                    var cadastrar = false;
                    if (hubDescontos.ExigeCadastro == "0" & isOnline)
                    {
                        cadastrar = PDVNFCe.Basicos.clsFuncoes.Pergunta("Deseja realizar o cadastro do cliente?", false) == DialogResult.Yes;
                    }
                    else if (hubDescontos.ExigeCadastro == "2")
                    {
                        if (isOnline == false)
                        {
                            PDVNFCe.Basicos.clsFuncoes.Informacao("O parceiro " + hubDescontos.DescricaoParceiro + " existe o cadastro do cliente para efetuar o desconto, " +
                            "porém o servidor está offline! Contate a TI");
                            return;
                        }
                        else
                        {
                            PDVNFCe.Basicos.clsFuncoes.Informacao("Para prosseguir com o desconto é necessário cadastrar o cliente!");
                            var cad = PDVNFCe.Basicos.clsFuncoes.Pergunta("Deseja realizar o cadastro do cliente?", false);
                            if (cad == DialogResult.Yes)
                            {
                                cadastrar = true;
                            }
                            else
                            {
                                return;
                            }
                        }
                    }
                    if (cadastrar)
                    {
                        cadastroSimples.ShowDialog(this);
                        // A registration dialog closed without saving cancels the discount, even
                        // when registration was optional.
                        if (cadastroSimples.CadastroRealizado == false)
                        {
                            PDVNFCe.Basicos.clsFuncoes.Advertencia("O cadastro não foi realizado, portanto o desconto não será efetivado!");
                            return;
                        }
                        PDVNFCe.Basicos.clsFuncoes.Informacao("Cadastro realizado com sucesso, prosseguindo para o desconto");
                    }
                }
                // The name from the API is stored and the sale is updated; a failed update is only
                // logged, and the discount still goes ahead.
                DadosVendaAtual.nome_cliente_parceiro = apiDaldaren.Nome;
                PDVNFCe.PersistenciaDB.daPersistClass dp = new PDVNFCe.PersistenciaDB.daPersistClass(PDVNFCe.Objetos.clsObjetos.CN);
                if (!dp.Update(DadosVendaAtual))
                {
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Não foi possivel atualizar dados da venda!");
                }
                var pdvVd = new PersistenciaDB.Venda(Objetos.clsObjetos.CN);
                // Discounts are applied with this form's Owner as parent, then MostraProdutos
                // refreshes the displayed items so the new values appear.
                pdvVd.AplicaDescontosVenda(DadosVendaAtual, Owner);
                MostraProdutos();
            }
        }
    }
}
