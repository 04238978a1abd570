/*
 * Links the point-of-sale sale lines to the Beltaro Promo engine held in MotorPromo.
 * SetProdutosPDV turns sale items (PDV_VD_IT) into ItemDTO request lines. The Le* methods then
 * read the sale's customer, events, prescriptions, loyalty card, payment and vouchers into the
 * properties, and EnviaDescontos sends them all in one evaluation. Returned benefits are written
 * onto the sale lines by CarregaPdvComDescontos or taken off again by DescarregaDescontosPdv. Each
 * entry point sets the DadosPromo flags and status before calling the engine, and closing methods
 * move through finish, commit or rollback. Results are kept in the properties, so the display and
 * commit methods rely on an earlier discount request.
 */
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Forms;
using PDVNFCe.BeltaroPromo.DTO;
using PDVNFCe.Objetos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace PDVNFCe.BeltaroPromo
{
    /// <summary>
    /// One instance holds the state of a discount round: the inputs read for the request, the
    /// engine and what it returned. Its methods are not independent; CommitDescontos, for example,
    /// decides whether to contact the engine from the benefit lists left by an earlier
    /// EnviaDescontos.
    /// </summary>
    public class clsDescontosPromo
    {
        /// <summary>
        /// Replaced by LeVouchers, LeVouchersOrcamento and ImportaVouchersOrcamento. When it is
        /// empty the voucher path skips the request.
        /// </summary>
        public List<VoucherCupomDTO> ListaVouchersDTO { get; private set; }
        /// <summary>
        /// The sale lines that discounts are written to or reverted on. After SetProdutosPDV it is
        /// the caller's list; after LeProdutos it is a list freshly read from the database.
        /// </summary>
        public List<PDV_VD_IT> ListaProdutosPDV { get; private set; }
        public List<EventDTO> ListaEventosDTO { get; private set; }
        public List<EventDTO> ListaReceitasDTO { get; private set; }
        public List<dtoCartaoFidelidade> ListaCartoesFidelidadeDTO { get; private set; }
        public List<dtoCartao> ListaCartoesDTO { get; private set; }
        /// <summary>
        /// Request lines built from ListaProdutosPDV, one per sale line and in the same order.
        /// After a request, EnviaDescontos swaps in the list returned by the engine, which the
        /// resume and suggestion screens then read.
        /// </summary>
        public List<ItemDTO> ListaProdutosDTO { get; private set; }
        public dtoPayment MeioPagamento { get; private set; }
        /// <summary>
        /// Null when the sale has no loyalty card number. When loyalty is switched off it keeps its
        /// earlier value, which is null for a new instance.
        /// </summary>
        public dtoCartaoFidelidade CartaoFidelidade { get; private set; }
        public List<dtoMensagemPersonalizada> MensagensPersonalizadas { get; set; }
        /// <summary>
        /// Financial benefits from the last request. CarregaPdvComDescontos applies them to the
        /// lines through TotalizadorDescontosPromo.
        /// </summary>
        public List<BeneficioDTO> ListaBeneficiosAplicados { get; private set; }
        /// <summary>
        /// Vouchers, gifts, bank refunds, payment plans and loyalty points granted by the engine.
        /// ExibeBeneficiosNaoFinanceiros announces several of them, and CommitDescontos counts
        /// several of these lists as pending work.
        /// </summary>
        public BeneficiosNaoFinanceirosDTO BeneficiosNaoFinanceirosAplicados { get; private set; }
        public List<SuggestDTO> ListaSugestoes { get; private set; }
        public List<dtoErro> ErrosBeltaroPromo { get; set; }
        /// <summary>
        /// Points exchanges offered by the engine. An entry counts as effective only when its
        /// usedPoints is above zero and it lists items.
        /// </summary>
        public List<BeneficioDTO> TrocaDePontos { get; set; }
        /// <summary>
        /// The single engine of the instance. Its DadosPromo flags stay as the last call left them,
        /// so each entry point sets every flag its request depends on before calling it.
        /// </summary>
        public clsPromo MotorPromo { get; set; }
        /// <summary>
        /// Copied from the engine after each EnviaDescontos.
        /// </summary>
        public string MapVersion { get; set; }

        /// <summary>
        /// ListaReceitasDTO, MeioPagamento, CartaoFidelidade, the two card lists and
        /// MensagensPersonalizadas are not created here. They stay null until their readers run.
        /// </summary>
        public clsDescontosPromo()
        {
            ListaProdutosDTO = new List<ItemDTO>();
            ListaProdutosPDV = new List<PDV_VD_IT>();
            ListaVouchersDTO = new List<VoucherCupomDTO>();
            ListaSugestoes = new List<SuggestDTO>();
            ListaEventosDTO = new List<EventDTO>();
            BeneficiosNaoFinanceirosAplicados = new BeneficiosNaoFinanceirosDTO();
            ListaBeneficiosAplicados = new List<BeneficioDTO>();
            TrocaDePontos = new List<BeneficioDTO>();
            MotorPromo = new clsPromo();
            ErrosBeltaroPromo = new List<dtoErro>();
        }

        /// <summary>
        /// Takes the caller's list by reference, not a copy, so later line changes by
        /// CarregaPdvComDescontos and DescarregaDescontosPdv show up in it. The DTOs are rebuilt at
        /// once, so the two lists line up by position.
        /// </summary>
        public void SetProdutosPDV(List<PDV_VD_IT> listaItensPDV)
        {               
            ListaProdutosPDV = listaItensPDV;
            ConvertePdvParaDto();
        }        

        /// <summary>
        /// Voucher path of the discount request. Benefits come only from the vouchers stored for
        /// the sale given, or the current sale when none is given, and the request is sent with init set.
        /// </summary>
        public List<PDV_VD_IT> PDVAplicaDescontosPromo(List<PDV_VD_IT> listaItensPDV, bool mensagem = true, PDV_VD dadosVendaAtual = null)
        {
            // With no sale given, the current one is read. If that fails the operator is told, but
            // the run goes on with a blank PDV_VD, whose cd_vd then selects the vouchers.
            if (dadosVendaAtual == null)
            {
                dadosVendaAtual = new PDV_VD();
                if (!new PersistenciaDB.Venda(clsObjetos.CN).getVendaAtual(ref dadosVendaAtual))
                {
                    clsFuncoes.Informacao("Dados da venda atual não encontrados.");
                }
            }
            SetProdutosPDV(listaItensPDV);
            // Cleared before the request so that a result from an earlier round cannot make
            // CarregaPdvComDescontos run.
            ListaBeneficiosAplicados = new List<BeneficioDTO>();
            if (LeVouchers(dadosVendaAtual.cd_vd))
            {
                // If there are vouchers but no sale lines, nothing is sent and the list comes back
                // unchanged, without reverting anything.
                if (ListaVouchersDTO.Count > 0 && ListaProdutosDTO.Count > 0)
                {
                    MotorPromo.DadosPromo.response = true;
                    MotorPromo.DadosPromo.evaluate = true;
                    MotorPromo.DadosPromo.suggest = true;
                    MotorPromo.DadosPromo.init = true;
                    MotorPromo.DadosPromo.status = "init";
                    // Passing false for AberturaVendaDiretoPDV means the loyalty card is read
                    // without the direct-PDV points switch.
                    EnviaDescontos(dadosVendaAtual, false);

                    if (ListaBeneficiosAplicados.Count > 0)
                    {
                        // Writes the returned benefits onto ListaProdutosPDV, which is the same
                        // list object the caller passed.
                        CarregaPdvComDescontos();
                    }
                    else
                    {
                        // This round gave no benefit, so lines marked with tipo_desconto 32 by an
                        // earlier round are taken back to the table price.
                        DescarregaDescontosPdv(listaItensPDV);
                        if (mensagem) clsFuncoes.Informacao("Nenhum item foi beneficiado com o voucher!");
                    }
                    // ListaProdutosPDV is still the caller's list here, because EnviaDescontos
                    // does not reload lines, so the same object comes back carrying its changes.
                    return ListaProdutosPDV;
                }
            }
            else
            {
                // No stored vouchers, or a failed voucher read: earlier promo discounts are taken
                // off the lines.
                DescarregaDescontosPdv(listaItensPDV);
            }            
            return ListaProdutosPDV;
        }

        /// <summary>
        /// Reverts lines marked 32 to the table price and clears every discount on them. Each
        /// product is looked up by cd_prod and cd_it in ListaProdutosPDV, so it must exist there, and
        /// each line of a repeated product code is reverted on its own.
        /// </summary>
        public void DescarregaDescontosPdv(List<PDV_VD_IT> listaProdutosPdv)
        {
            int pos = 0;

            foreach (var produto in listaProdutosPdv)
            {
                // Called with ListaProdutosPDV itself, or with the list just handed to
                // SetProdutosPDV, so each line finds itself by its cd_prod and cd_it pair.
                pos = ListaProdutosPDV.FindIndex(x => x.cd_prod == produto.cd_prod && x.cd_it == produto.cd_it);

                if (ListaProdutosPDV[pos].tipo_desconto == 32)
                {
                    // Returns the table price as text, or "0" when the product has no price row;
                    // in that case the line drops to zero.
                    var vlrTabela = GetValorProdutoTabela(produto.cd_prod.ToString());

                    ListaProdutosPDV[pos].vl_desc_oferta = 0;
                    ListaProdutosPDV[pos].vlr_desc_it = 0;
                    ListaProdutosPDV[pos].vlr_it = Math.Round(vlrTabela.ToDouble(), 2);
                    // The total is the table price times this line's quantity. For example, a
                    // table price of 12.50 and a quantity of 2 give vlr_it 12.50 and vlr_tot_it
                    // 25.00.
                    ListaProdutosPDV[pos].vlr_tot_it = Math.Round(vlrTabela.ToDouble() * produto.qt_it, 2);

                    var vlrLiq = Math.Round(ListaProdutosPDV[pos].vlr_tot_it - ListaProdutosPDV[pos].vlr_desc_it, 2);
                    // With the discount cleared, the net equals the total. A negative net would be
                    // replaced by 0.1 per unit, for example 0.3 for three units.
                    ListaProdutosPDV[pos].vlr_liq_it = vlrLiq < 0 ? 0.1 * ListaProdutosPDV[pos].qt_it : vlrLiq;

                    // Clearing the marker stops a later revert from touching the line again, and
                    // lets ConvertePdvParaDto price it as a normal line.
                    ListaProdutosPDV[pos].tipo_desconto = 0;
                }
            }
        }

        /// <summary>
        /// Performs the same revert on the caller's list in place. Here lines are located by
        /// cd_prod only, and vl_desc_oferta is left as it is.
        /// </summary>
        public void DescarregaDescontosPromo(ref List<PDV_VD_IT> listaProdutosPdv)
        {
            int pos = 0;

            foreach (var produto in listaProdutosPdv)
            {
                pos = listaProdutosPdv.FindIndex(x => x.cd_prod == produto.cd_prod);

                if (listaProdutosPdv[pos].tipo_desconto == 32)
                {
                    var vlrTabela = GetValorProdutoTabela(produto.cd_prod.ToString());
                    listaProdutosPdv[pos].vlr_desc_it = 0;
                    listaProdutosPdv[pos].vlr_it = Math.Round(vlrTabela.ToDouble(), 2);
                    listaProdutosPdv[pos].vlr_tot_it = Math.Round(vlrTabela.ToDouble() * produto.qt_it, 2);

                    var vlrLiq = Math.Round(listaProdutosPdv[pos].vlr_tot_it - listaProdutosPdv[pos].vlr_desc_it, 2);
                    listaProdutosPdv[pos].vlr_liq_it = vlrLiq < 0 ? 0.1 * listaProdutosPdv[pos].qt_it : vlrLiq;

                    listaProdutosPdv[pos].tipo_desconto = 0;
                }
            }
        }

        /// <summary>
        /// Reads the budget number recorded on the sale for the current company and branch. Returns
        /// 0 when getReg returns false.
        /// </summary>
        private long GetOrcamentoVenda(long cdVd)
        {
            StringBuilder SQL = new StringBuilder();
            SQL.Append(String.Format("select nr_orc from pdv_vd where cd_emp = {0} and cd_filial = {1} and cd_vd = {2}",
                                       clsObjetos.intCdEmp, clsObjetos.intCdFilial, cdVd));
            System.Data.DataSet ds = new System.Data.DataSet();
            if (clsObjetos.CN.getReg(ref ds, SQL, 1))
            {               
                return ds.Tables[0].Rows[0]["nr_orc"].ToLong();
            }
            else
            {                
                return 0;
            }        
        }

        /// <summary>
        /// Looks up the promo price stored for a product in the budget the sale came from: first
        /// the sale's nr_orc, then the est_orc_cpl row for that budget and product. Any exception
        /// is logged and gives 0, so callers treat 0 as having no budget price.
        /// </summary>
        public double GetValorPraticadoTrocaPontosOrcamentoPromo(long cdVd, long cdProd)
        {
            try
            {
                var nrOrc = GetOrcamentoVenda(cdVd);
                if (nrOrc > 0)
                {                    
                    StringBuilder SQL = new StringBuilder();
                    SQL.Append(String.Format("select vlr_praticado_promo from est_orc_cpl where cd_emp = {0} and cd_filial = {1} and cd_orc = {2}  and cd_prod = {3}",
                                               clsObjetos.intCdEmp, clsObjetos.intCdFilial, nrOrc, cdProd));
                    System.Data.DataSet ds = new System.Data.DataSet();
                    if (clsObjetos.CN.getReg(ref ds, SQL, 1))
                    {                        
                        return ds.Tables[0].Rows[0]["vlr_praticado_promo"].ToDouble();
                    }
                    else
                    {
                        return 0;
                    }
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro na rotina de consultar o valor praticado com o promo no orçamento. " + ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Builds one ItemDTO per sale line. Prices get two decimals and have their dots removed.
        /// The price sent depends on whether the line already carries a promo discount
        /// (tipo_desconto 32), on BELTARO_PROMO_VALOR_BASE, and on the line's points-exchange mode.
        /// </summary>
        private void ConvertePdvParaDto()
        {
            ListaProdutosDTO = new List<ItemDTO>();
            var Funcao = new clsItem();
            if(ListaProdutosPDV.Count > 0 && ListaProdutosPDV != null)
            {
                foreach (var item in this.ListaProdutosPDV)
                {
                    ItemDTO dadosPrint = new ItemDTO();
                    dadosPrint.descricao = item.ds_prod_vd.ToString();
                    dadosPrint.code = item.cd_barras.ToString();

                    // Lines discounted in an earlier round are priced from vlr_tot_it, which is
                    // vlr_it times quantity, rather than from vlr_liq_it. That way the promo
                    // discount already written into vlr_desc_it is not part of the price sent.
                    if (item.tipo_desconto == 32)
                    {
                        if (clsParametrosPromo.BELTARO_PROMO_VALOR_BASE == 2)
                        {
                            // tipo_desconto_beltaro_promo 2 is the points-exchange mode set by
                            // AtivarTrocaPontosBeltaroPromoVenda. A positive budget price takes
                            // precedence; 0 means no budget, no row, or a failed query.
                            if (item.tipo_desconto_beltaro_promo == 2)
                            {
                                var vlrPraticadoTrocaPontos = GetValorPraticadoTrocaPontosOrcamentoPromo(item.cd_vd, item.cd_prod);
                                if (vlrPraticadoTrocaPontos > 0)
                                {
                                    dadosPrint.unitaryPrice = vlrPraticadoTrocaPontos.Formatar("N2").Replace(".", "");
                                }
                                else
                                {
                                    // With no budget price, the line goes out at vlr_tot_it per
                                    // unit, without tx_desc.
                                    dadosPrint.unitaryPrice = ((item.vlr_tot_it / item.qt_it)).Formatar("N2").Replace(".", "");
                                }                                
                            }
                            else
                            {
                                // Unit price less the line's tx_desc percent. For example,
                                // vlr_tot_it 20 over 2 units with tx_desc 10 gives 10 - 1 = 9.
                                dadosPrint.unitaryPrice = ((item.vlr_tot_it / item.qt_it) - ((item.vlr_tot_it / item.qt_it) * (item.tx_desc / 100))).Formatar("N2").Replace(".", "");
                            }
                            // Zero here makes xprice fall back to unitaryPrice times quantity
                            // below.
                            dadosPrint.xpriceDescOferta = "0";                            
                        }
                        else
                        {
                            // Other BELTARO_PROMO_VALOR_BASE values send the gross unit price. For
                            // example, vlr_tot_it 20 over 2 units gives 10.
                            dadosPrint.unitaryPrice = ((item.vlr_tot_it / item.qt_it)).Formatar("N2").Replace(".", "");
                            dadosPrint.xpriceDescOferta = "0";
                        }                          
                    }
                    else
                    {
                        // Starts as the line's whole net value. The last else below turns it into
                        // a per-unit price; the other two branches keep it or replace it with the
                        // budget price.
                        dadosPrint.unitaryPrice = (item.vlr_liq_it).Formatar("N2").Replace(".", "");
                        var vlrOrig = GetValorProdutoOferta(item.cd_prod.ToString()).ToDouble();
                        if (clsParametrosPromo.BELTARO_PROMO_VALOR_BASE == 1 && vlrOrig > 0)
                        {
                            // The difference between that net value and the offer price, for
                            // example 18 and 8 give 10. When it is positive, this value, not
                            // unitaryPrice, is multiplied by quantity to give xprice.
                            dadosPrint.xpriceDescOferta = (dadosPrint.unitaryPrice.ToDouble()- vlrOrig).ToString();
                        }
                        else if (clsParametrosPromo.BELTARO_PROMO_VALOR_BASE == 2 && item.tipo_desconto_beltaro_promo == 2)
                        {
                            var vlrPraticadoTrocaPontos = GetValorPraticadoTrocaPontosOrcamentoPromo(item.cd_vd, item.cd_prod);
                            if (vlrPraticadoTrocaPontos > 0)
                            {
                                dadosPrint.unitaryPrice = vlrPraticadoTrocaPontos.Formatar("N2").Replace(".", "");
                            }
                            dadosPrint.xpriceDescOferta = "0";                            
                        }
                        else
                        {
                            // Net per unit, for example vlr_liq_it 18 over 2 units gives 9.
                            dadosPrint.unitaryPrice = (item.vlr_liq_it / item.qt_it).Formatar("N2").Replace(".", "");
                            dadosPrint.xpriceDescOferta = "0";
                        }
                    }
                    dadosPrint.cd_tbl_dsc = item.cd_tbl_desc.ToString();
                    dadosPrint.qty = item.qt_it.ToString();
                    // A difference that is not positive, or the "0" set by the other branches,
                    // makes xprice be based on unitaryPrice instead.
                    if (dadosPrint.xpriceDescOferta.ToDouble() > 0)
                    {
                        // For example, a difference of 10 and a quantity of 2 give 20.
                        dadosPrint.xprice = ((dadosPrint.xpriceDescOferta.ToDouble()) * (dadosPrint.qty.ToDouble())).Formatar("N2").Replace(".", "");
                    }
                    else
                    {
                        dadosPrint.xprice =  ((dadosPrint.unitaryPrice.ToDouble()) * (dadosPrint.qty.ToDouble())).Formatar("N2").Replace(".", "");
                    }
                    // The manufacturer name, or "0" when the product has no manufacturer row.
                    dadosPrint.supplier = GetFabricanteProduto(item.cd_prod.ToString());
                    // Hierarchy levels and brand are copied only for keys present in the returned
                    // dictionary. Missing keys leave those DTO fields unset.
                    var valores = Funcao.GetArvoreProduto(item.cd_prod.ToString());

                    string valor;
                    if (valores.TryGetValue("level1", out valor)) { dadosPrint.level1 = valor; }
                    if (valores.TryGetValue("level2", out valor)) { dadosPrint.level2 = valor; }
                    if (valores.TryGetValue("level3", out valor)) { dadosPrint.level3 = valor; }
                    if (valores.TryGetValue("level6", out valor)) { dadosPrint.level6 = valor; }
                    if (valores.TryGetValue("level7", out valor)) { dadosPrint.level7 = valor; }
                    if (valores.TryGetValue("brand", out valor)) { dadosPrint.brand = valor; }
                    dadosPrint.stock = Funcao.SelectEstoque(item.cd_prod.ToString());
                    dadosPrint.codeSmall = item.cd_prod.ToString();
                    // Lot and expiry are sent only for lines with flag_pre_vencidos set.
                    if (item.flag_pre_vencidos.ToBool())
                    {
                        dadosPrint.lote = Funcao.LotePreVencido(item.cd_prod.ToString());
                        dadosPrint.vencimento = Funcao.ObtemVencimentoLote(dadosPrint.lote).ToString();
                    }
                    // cd_it together with codeSmall lets CarregaPdvComDescontos find the sale line
                    // again for each item the engine returns.
                    dadosPrint.cd_it = item.cd_it.ToString();                  
                    dadosPrint.discountable = "true";
                    ListaProdutosDTO.Add(dadosPrint);
                }
            }
        }

        /// <summary>
        /// Spreads the benefits over the sale lines. Each totalled item from
        /// TotalizadorDescontosPromo is matched back by product and item code. Its benefit sum,
        /// plus whatever discount the chosen base already leaves out, becomes vlr_desc_it, and the
        /// line is then marked 32.
        /// </summary>
        private void CarregaPdvComDescontos()
        {
            var listaItensPromoTotalizada = TotalizadorDescontosPromo();

            var pos = 0;
            foreach (var iten in listaItensPromoTotalizada)
            {
                pos = ListaProdutosPDV.FindIndex(x => x.cd_prod == iten.codeSmall.ToInt32() && x.cd_it == iten.cd_it.ToInt32());
                // Items with no value after benefits received nothing, and their lines stay as
                // they are.
                if (iten.valorComBeneficiosAplicados != null)
                {
                    decimal vlrPromo = iten.somaBeneficiosAplicados.ToDecimal();
                    // When a budget promo price exists, it is the base whatever tipo_desconto and
                    // BELTARO_PROMO_VALOR_BASE are.
                    var vlrPraticadoPromoTrocaPontos = GetValorPraticadoTrocaPontosOrcamentoPromo(ListaProdutosPDV[pos].cd_vd, ListaProdutosPDV[pos].cd_prod).ToDecimal();
                    decimal vlrPdv;
                    if (vlrPraticadoPromoTrocaPontos > 0)
                    {
                        // Budget price times quantity, for example 7.50 × 2 = 15.
                        vlrPdv = vlrPraticadoPromoTrocaPontos * (decimal)ListaProdutosPDV[pos].qt_it;
                    }
                    else
                    {
                        if (ListaProdutosPDV[pos].tipo_desconto == 32)
                        {

                            if (clsParametrosPromo.BELTARO_PROMO_VALOR_BASE == 2)
                            {
                                // Gross line value less the tx_desc percent. For example, vlr_it
                                // 10, qt 2 and tx_desc 10 give 20 - 2 = 18.
                                vlrPdv = (decimal)ListaProdutosPDV[pos].vlr_it * (decimal)ListaProdutosPDV[pos].qt_it - ((decimal)ListaProdutosPDV[pos].vlr_it * (decimal)ListaProdutosPDV[pos].qt_it) * (decimal)(ListaProdutosPDV[pos].tx_desc / 100);
                            }
                            else
                            {
                                vlrPdv = (decimal)ListaProdutosPDV[pos].vlr_it * (decimal)ListaProdutosPDV[pos].qt_it;
                            }
                        }
                        else
                        {
                            if (clsParametrosPromo.BELTARO_PROMO_VALOR_BASE == 2)
                            {
                                // vlr_liq_it is already the net for the whole quantity, so it is
                                // not multiplied again.
                                vlrPdv = (decimal)ListaProdutosPDV[pos].vlr_liq_it;

                            }
                            else
                            {
                                vlrPdv = (decimal)ListaProdutosPDV[pos].vlr_it * (decimal)ListaProdutosPDV[pos].qt_it;
                            }
                        }
                    }
                    // The part of the gross line value that the base leaves out, for example 20 -
                    // 18 = 2. It is added to the promo benefit so that this discount is kept.
                    decimal descUnitario = ((decimal)ListaProdutosPDV[pos].vlr_it * (decimal)ListaProdutosPDV[pos].qt_it) - vlrPdv;
                    
                    // A benefit at or above the base would leave nothing, so the discount is
                    // capped at the stored vlr_tot_it less 0.01 per unit. For example, with
                    // vlr_tot_it 20 and two units, a benefit of 25 becomes 19.98 and the net
                    // becomes 0.02.
                    if (vlrPromo >= vlrPdv)
                    {
                        vlrPromo = vlrPromo - (vlrPromo - ListaProdutosPDV[pos].vlr_tot_it.ToDecimal() + (0.01).ToDecimal() * ListaProdutosPDV[pos].qt_it.ToDecimal());
                        ListaProdutosPDV[pos].vlr_desc_it = Math.Round(vlrPromo.ToDouble(), 2);
                    }
                    else
                    {
                        // For example, a benefit of 5 plus the 2 above gives vlr_desc_it 7; with
                        // vlr_tot_it 20 the net is then 13.
                        vlrPromo = vlrPromo + descUnitario;
                        ListaProdutosPDV[pos].vlr_desc_it = Math.Round(vlrPromo.ToDouble(), 2);
                    }

                    // Recomputed from vlr_it after the cap above, which used the vlr_tot_it value
                    // stored before this step.
                    ListaProdutosPDV[pos].vlr_tot_it = Math.Round(ListaProdutosPDV[pos].qt_it * ListaProdutosPDV[pos].vlr_it, 2);
                                        
                    var vlrLiq = Math.Round(ListaProdutosPDV[pos].vlr_tot_it - ListaProdutosPDV[pos].vlr_desc_it, 2);
                    // The same floor as on revert: a negative net becomes 0.1 per unit.
                    ListaProdutosPDV[pos].vlr_liq_it = vlrLiq < 0 ? 0.1 * ListaProdutosPDV[pos].qt_it : vlrLiq;

                    // Marks the line so that a later revert or DTO build recognises the promo
                    // discount.
                    ListaProdutosPDV[pos].tipo_desconto = 32;
                }
            }
        }

        /// <summary>
        /// Joins est_prod_fabric to est_prod by cd_fabric. An id that does not parse becomes 0
        /// through TryParse, and a missing row gives "0".
        /// </summary>
        private string GetFabricanteProduto(string idProduto)
        {
            long cdProd;
            long.TryParse(idProduto, out cdProd);
			StringBuilder SQL = new StringBuilder();
            SQL.Append(String.Format("select nm_fabric FROM est_prod_fabric epf INNER JOIN est_prod ep ON epf.cd_fabric = ep.cd_fabric where cd_emp = {0} and cd_prod = {1}", clsObjetos.intCdEmp, cdProd));
            System.Data.DataSet ds = new System.Data.DataSet();
            if (clsObjetos.CN.getReg(ref ds, SQL, 1))
            {                
                return ds.Tables[0].Rows[0]["nm_fabric"].ToString();
            }
            else
            {                
                return "0";
            }
        }

        private string GetValorProdutoTabela(string idProduto)
        {
            long cdProd;
            long.TryParse(idProduto, out cdProd);
			StringBuilder SQL = new StringBuilder();
            SQL.Append(String.Format("SELECT vlr_tabela FROM public.est_prod_preco where cd_emp = {0} and cd_filial = {1} and cd_prod = {2}", clsObjetos.intCdEmp, clsObjetos.intCdFilial, cdProd));
            System.Data.DataSet ds = new System.Data.DataSet();
            if (clsObjetos.CN.getReg(ref ds, SQL, 1))
            {           
                return ds.Tables[0].Rows[0]["vlr_tabela"].ToDouble().ToString("N2");
            }
            else
            {
                return "0";
            }
        }

        /// <summary>
        /// The same lookup for vlr_oferta. ConvertePdvParaDto treats "0" as having no offer price.
        /// </summary>
        private string GetValorProdutoOferta(string idProduto)
        {
            long cdProd;
            long.TryParse(idProduto, out cdProd);
			StringBuilder SQL = new StringBuilder();
            SQL.Append(String.Format("SELECT vlr_oferta FROM public.est_prod_preco where cd_emp = {0} and cd_filial = {1} and cd_prod = {2}", clsObjetos.intCdEmp, clsObjetos.intCdFilial, cdProd));
            System.Data.DataSet ds = new System.Data.DataSet();
            if (clsObjetos.CN.getReg(ref ds, SQL, 1))
            {    
                return ds.Tables[0].Rows[0]["vlr_oferta"].ToDouble().ToString("N2");
            }
            else
            {
                return "0";
            }
        }

        /// <summary>
        /// Replaces ListaVouchersDTO with the vouchers stored for the sale. False means there are
        /// none, or an error occurred; errors are logged and shown to the operator. The voucher
        /// path of the request runs only on true.
        /// </summary>
        public bool LeVouchers(long cd_vd)
        {
            var vouchers = new clsVoucher();
            try
            {                
                ListaVouchersDTO = vouchers.getVouchersVenda(false, cd_vd);
                if (ListaVouchersDTO.Count <= 0) return false;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("ERRO BELTARO PROMO" + ex);
                clsFuncoes.Critica("Erro ao processar vouchers Beltaro Promo! Operação Cancelada. " + ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fills the static clsVendaPromo.CustomerDTO, which every request reads. It is reset
        /// first, so after an exception it holds an empty DTO. A null cpf means no identified
        /// customer and gives false.
        /// </summary>
        public bool LeCustomer(PDV_VD dadosVendaAtual)
        {
            clsVendaPromo.CustomerDTO = new CustomerDTO();
            var customer = new clsCustomer();
            try
            {
                
                clsVendaPromo.CustomerDTO =  customer.CapturaCliente(dadosVendaAtual);
                if (clsVendaPromo.CustomerDTO.cpf == null) return false;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("ERRO BELTARO PROMO" + ex);
                clsFuncoes.Critica("Erro ao processar clientes Beltaro Promo! Promoção Customer Cancelada.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Switches the sale to tipo_desconto_beltaro_promo 2, both in memory and in pdv_vd. A sale
        /// already in that mode is left alone. Errors are only logged.
        /// </summary>
        public void AtivarTrocaPontosBeltaroPromoVenda(PDV_VD dadosVendaAtual)
        {
            try
            {
                if (dadosVendaAtual.tipo_desconto_beltaro_promo != 2)
                {
                    dadosVendaAtual.tipo_desconto_beltaro_promo = 2;
                    StringBuilder SQL = new StringBuilder();
                    SQL.AppendFormat("update pdv_vd set tipo_desconto_beltaro_promo = {0} where cd_filial = {1} and cd_vd = {2} and cd_emp = {3}", dadosVendaAtual.tipo_desconto_beltaro_promo,
                                                                                                                                  dadosVendaAtual.cd_filial, dadosVendaAtual.cd_vd, dadosVendaAtual.cd_emp);
                    clsObjetos.CN.ExecutaSQL(SQL);
                }                
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro na rotina AtivarTrocaPontosBeltaroPromoVenda: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns false whenever BELTARO_PROMO_UTILIZA_FIDELIDADE is off. Otherwise it returns
        /// true unless an exception occurs: with no card number CartaoFidelidade becomes null, and
        /// otherwise the card is fetched by number and cd_ctr_glb_tp_fidel_linxpromo.
        /// </summary>
        public bool LeCartaoFidelidade(PDV_VD dadosVendaAtual, bool AberturaVendaDiretoPDV)
        {
            if (clsParametrosPromo.BELTARO_PROMO_UTILIZA_FIDELIDADE)
            {
                var dadosCartao = new clsFidelidade();
                try
                {
                    if (dadosVendaAtual.nr_cartao_marka != null & dadosVendaAtual.nr_cartao_marka != "")
                    {
                        // The sale was opened straight at the PDV with points exchange allowed
                        // there. The card is then always fetched with the flag set to true, and a
                        // positive balance switches the sale into points-exchange mode.
                        if (AberturaVendaDiretoPDV && clsParametros.HABILITAR_TROCA_PONTOS_BELTARO_PROMO_DIRETO_PDV)
                        {
                            CartaoFidelidade = dadosCartao.GetCartaoFidelidadeById(dadosVendaAtual.nr_cartao_marka, dadosVendaAtual.cd_ctr_glb_tp_fidel_linxpromo, true, clsVendaPromo.CustomerDTO);
                            // Dots in amount are turned into commas before conversion. A null card
                            // compares false, so nothing is switched.
                            if (CartaoFidelidade?.amount.Replace(".",",").ToDouble() > 0)
                            {                                
                                AtivarTrocaPontosBeltaroPromoVenda(dadosVendaAtual);
                            }
                        }
                        else
                        {
                            // Otherwise the flag is true only for sales already in mode 2 or 3.
                            CartaoFidelidade = dadosCartao.GetCartaoFidelidadeById(dadosVendaAtual.nr_cartao_marka, dadosVendaAtual.cd_ctr_glb_tp_fidel_linxpromo,
                                                                               dadosVendaAtual.tipo_desconto_beltaro_promo == 3 || dadosVendaAtual.tipo_desconto_beltaro_promo == 2, clsVendaPromo.CustomerDTO);
                        }
                    }
                    else
                        CartaoFidelidade = null;
                    return true;
                }
                catch (Exception ex)
                {
                    clsFuncoes.LogSistema("ERRO BELTARO PROMO" + ex);
                    clsFuncoes.Critica("Erro ao processar cartão fidelidade da venda Beltaro Promo! Descontos fidelidade cancelados.");
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Reads the payment only when USA_DESCONTO_PGTO is on. A null payment is still stored but
        /// gives false. When the option is off, MeioPagamento keeps its earlier value.
        /// </summary>
        public bool LeMeioPagamento(PDV_VD dadosVendaAtual)
        {
            if(clsParametros.USA_DESCONTO_PGTO)
            {
                MeioPagamento = new dtoPayment();
                var payment = new clsPayment();
                try
                {
                    MeioPagamento = payment.ObtenhaPagamento(dadosVendaAtual);
                    if (MeioPagamento == null) return false;
                }
                catch (Exception ex)
                {
                    clsFuncoes.LogSistema("ERRO BELTARO PROMO" + ex);
                    clsFuncoes.Critica("Erro ao processar clientes Beltaro Promo! Promoção Customer Cancelada.");
                    return false;
                }               

                return true;
            }

            return false;
        }

        /// <summary>
        /// The list is reset before the read, so an exception leaves it empty, is reported to the
        /// operator and returns false.
        /// </summary>
        public bool LeEventos(bool consumidorIdentificado, PDV_VD dadosVendaAtual)
        {
            ListaEventosDTO = new List<EventDTO>();
            var eventDTO = new clsEventos();
            try
            {
                
                ListaEventosDTO = eventDTO.CapturaEventos(consumidorIdentificado, dadosVendaAtual);
                if (ListaEventosDTO.Count < 0) return false;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("ERRO BELTARO PROMO" + ex);
                clsFuncoes.Critica("Erro ao processar eventos Beltaro Promo!");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Built from ListaProdutosDTO, so it must run after SetProdutosPDV has rebuilt the DTOs
        /// for the current lines. An exception leaves the list empty.
        /// </summary>
        public bool LeReceitas()
        {
            ListaReceitasDTO = new List<EventDTO>();
            var eventDTO = new clsEventos();
            try
            {
                
                ListaReceitasDTO = eventDTO.CapturaReceitas(ListaProdutosDTO);
                if (ListaReceitasDTO.Count < 0) return false;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("ERRO BELTARO PROMO" + ex);
                clsFuncoes.Critica("Erro ao processar receitas Beltaro Promo!");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reloads only normal items from the database. The DTOs are rebuilt even when none exist.
        /// </summary>
        public bool LeProdutos(PDV_VD dadosVendaAtual)
        {            
            var daVenda = new PersistenciaDB.Venda(clsObjetos.CN);
            try
            {
                // Replaces ListaProdutosPDV with a new list from the database, so a list passed
                // earlier through SetProdutosPDV no longer receives line changes. On an exception,
                // both lists keep their earlier content.
                ListaProdutosPDV = daVenda.ObtenhaListaDeItensDaVenda(clsObjetos.intCdEmp, clsObjetos.intCdFilial, dadosVendaAtual.cd_vd, enumStProdVd.stNormal, "", false, false, false);
                SetProdutosPDV(ListaProdutosPDV);
                
                if (ListaProdutosPDV.Count > 0) {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("ERRO BELTARO PROMO" + ex);
                clsFuncoes.Critica("Erro ao processar produtos da venda Beltaro Promo! Conexão Cancelada.");
                return false;
            }

        }

        /// <summary>
        /// Builds the final request from the stored sale: lines from the database, customer,
        /// events, prescriptions, the vouchers of cd_vd and the payment. The loyalty card is not
        /// read again, so the CartaoFidelidade from an earlier request is sent. On success the
        /// engine's results replace the stored ones; on failure only the errors are copied.
        /// </summary>
        public bool FinalizaDescontosBeltaroPromo(long cd_vd)
        {
            PDV_VD dadosVendaAtual = new PDV_VD();
            PersistenciaDB.Venda daVenda = new PersistenciaDB.Venda(clsObjetos.CN);

            // A failed read only informs the operator; the lines are then read for the blank
            // sale's cd_vd.
            if (!daVenda.getVendaAtual(ref dadosVendaAtual))
            {
                clsFuncoes.Informacao("Dados da venda atual não encontrados.");
            }

            LeProdutos(dadosVendaAtual);
            // Without lines nothing reaches the engine, false is returned, and ErrosBeltaroPromo
            // keeps its earlier content.
            if (ListaProdutosDTO.Count > 0)
            {
                LeCustomer(dadosVendaAtual);
                // Events are read as for an identified customer only when cpf is neither null nor
                // empty.
                LeEventos(clsVendaPromo.CustomerDTO.cpf != null && clsVendaPromo.CustomerDTO.cpf != "", dadosVendaAtual);
                LeReceitas();
                LeVouchers(cd_vd);
                LeMeioPagamento(dadosVendaAtual);

                // The same list object is passed on. Unlike in EnviaDescontos, the result is not
                // copied back into ListaProdutosDTO.
                var listaDtoChange = ListaProdutosDTO;
                if (MotorPromo.FinalizaBeltaroPromo(listaDtoChange, ListaVouchersDTO, ListaCartoesDTO, clsVendaPromo.CustomerDTO, 
                                                 ListaEventosDTO, ListaReceitasDTO, MeioPagamento, CartaoFidelidade))
                {
                    ListaBeneficiosAplicados = MotorPromo.BeneficiosAplicados;
                    ListaSugestoes = MotorPromo.ListaSugestoes;
                    BeneficiosNaoFinanceirosAplicados = MotorPromo.BeneficiosNaoFinanceirosAplicados;
                    ErrosBeltaroPromo = MotorPromo.ErrosBeltaroPromo;
                    return true;
                }
                else
                {
                    ErrosBeltaroPromo = MotorPromo.ErrosBeltaroPromo;
                    return false;
                }
            }
            else return false;
        }

        /// <summary>
        /// Sends a request with status "sales" to refresh benefits, suggestions and exchanges
        /// without touching the sale lines. The results stay in the properties for the display
        /// methods.
        /// </summary>
        public void ConsultaDescontosPromo(bool trocaPontos)
        {
            PDV_VD dadosVendaAtual = new PDV_VD();
            PersistenciaDB.Venda daVenda = new PersistenciaDB.Venda(clsObjetos.CN);

            if (!daVenda.getVendaAtual(ref dadosVendaAtual))
            {
                clsFuncoes.Informacao("Dados da venda atual não encontrados.");
            }
            // Results are cleared first, so a sale without lines ends with empty benefit lists.
            // ListaSugestoes keeps its earlier value.
            ListaBeneficiosAplicados = new List<BeneficioDTO>();
            TrocaDePontos = new List<BeneficioDTO>();
            BeneficiosNaoFinanceirosAplicados = new BeneficiosNaoFinanceirosDTO();

            LeProdutos(dadosVendaAtual);
            if (ListaProdutosDTO.Count > 0)
            {
                MotorPromo.DadosPromo.response = true;
                MotorPromo.DadosPromo.evaluate = true;
                // Suggestions follow BELTARO_PROMO_EXIBE_SUGESTAO, unlike the voucher path, which
                // always asks for them.
                MotorPromo.DadosPromo.suggest = clsParametrosPromo.BELTARO_PROMO_EXIBE_SUGESTAO;
                MotorPromo.DadosPromo.init = false;
                MotorPromo.DadosPromo.status = "sales";                
                EnviaDescontos(dadosVendaAtual, false);
            }            
        }

        /// <summary>
        /// The main discount request. It reloads the stored sale lines, asks the engine, and writes
        /// or reverts the promo discounts on ListaProdutosPDV, which is returned. With
        /// DesfazerTrocaProntos_SeNecessario set and no effective points exchange, lines still in
        /// points-exchange mode are reset and repriced through the normal discount rules.
        /// </summary>
        public List<PDV_VD_IT> AplicaDescontosPromo(bool mensagem = true, bool init = false, bool DesfazerTrocaProntos_SeNecessario = false, PDV_VD dadosVendaAtual = null, 
                                                    bool AberturaVendaDiretoPDV = false)
        {
            // trocaPontosVazia turns true when at least one exchange has usedPoints above zero and
            // a non-empty items list.
            bool trocaPontosVazia = false;
            ListaBeneficiosAplicados = new List<BeneficioDTO>();
            BeneficiosNaoFinanceirosAplicados = new BeneficiosNaoFinanceirosDTO();
            TrocaDePontos = new List<BeneficioDTO>();
            PersistenciaDB.Venda daVenda = new PersistenciaDB.Venda(clsObjetos.CN);
            if (dadosVendaAtual == null)
            {
                dadosVendaAtual = new PDV_VD();
                if (!daVenda.getVendaAtual(ref dadosVendaAtual))
                {
                    clsFuncoes.Informacao("Dados da venda atual não encontrados.");
                }
            }

            LeProdutos(dadosVendaAtual);
            // Only sales with lines are sent; otherwise results stay cleared and the lines come
            // back untouched.
            if (ListaProdutosDTO.Count > 0)
            {
                MotorPromo.DadosPromo.response = true;
                MotorPromo.DadosPromo.evaluate = true;
                MotorPromo.DadosPromo.init = init;
                MotorPromo.DadosPromo.suggest = clsParametrosPromo.BELTARO_PROMO_EXIBE_SUGESTAO;
                MotorPromo.DadosPromo.status = "sales";
                EnviaDescontos(dadosVendaAtual, AberturaVendaDiretoPDV);

                if (MotorPromo.TrocaDePontos != null && MotorPromo.TrocaDePontos.Count > 0)
                {
                    foreach (var troca in MotorPromo.TrocaDePontos)
                    {
                        if (troca.usedPoints.ToDouble() > 0)
                        {
                            if (troca.items != null && troca.items.Count > 0)
                            {
                                trocaPontosVazia = true;
                            }
                        }
                    }
                }

                // Either benefits or an effective exchange are written onto the lines; otherwise
                // earlier promo discounts are reverted.
                if (MotorPromo.BeneficiosAplicados.Count > 0 | trocaPontosVazia)
                {
                    CarregaPdvComDescontos();
                }
                else
                {
                    DescarregaDescontosPdv(ListaProdutosPDV);
                    if (ListaBeneficiosAplicados.Count == 0)
                    {
                        // The notice appears only when it was asked for and the sale has vouchers.
                        if (mensagem && ListaVouchersDTO != null && ListaVouchersDTO.Count > 0) clsFuncoes.Informacao("Nenhum desconto Beltaro Promo foi aplicado aos itens.");
                    }
                }
                if (DesfazerTrocaProntos_SeNecessario)
                {
                    // The block below runs once for every line still in mode 2. Each pass clears
                    // that line's mode, reloads the sale and its items, reprices them and
                    // reapplies the sale discounts.
                    if (!trocaPontosVazia)
                    {
                        foreach (PDV_VD_IT item in ListaProdutosPDV)
                        {
                            if (item.tipo_desconto_beltaro_promo == 2)
                            {
                                // Reloads the sale so that the cd_vd and discount data used below
                                // are current.
                                daVenda.getVendaAtual(ref dadosVendaAtual);

                                // The mode is cleared on the line and persisted before the items
                                // are reloaded, so the reloaded list already reflects it.
                                item.tipo_desconto_beltaro_promo = 0;
                                daVenda.PersisteProdutosAlterados(ListaProdutosPDV, true, false);

                                var produto = new PersistenciaDB.Produtos.Produto(clsObjetos.CN);
                                System.Data.DataSet ds = new DataSet();
                                DataRow r;
                                var listaProd = daVenda.ObtenhaListaDeItensDaVenda(clsObjetos.intCdEmp, clsObjetos.intCdFilial, dadosVendaAtual.cd_vd, enumStProdVd.stNormal);
                                foreach (PDV_VD_IT prod in listaProd)
                                {
                                    PDV_VD_IT itProd = prod;
                                    var OrigemProd = clsFuncoesProduto.TipoProduto(clsObjetos.intCdEmp, clsObjetos.intCdFilial, itProd.cd_prod);
                                    // TipoDescontoPbm lines, tpProdManipulado products and lines
                                    // with a net of 0.01 or less keep their prices.
                                    if (itProd.tipo_desconto != (int)enumTipoDesconto.TipoDescontoPbm && OrigemProd != (int)enumTpProd.tpProdManipulado
                                        && itProd.vlr_liq_it > 0.01)
                                    {
                                        if (produto.BuscaDadosProduto(ref ds, itProd.cd_prod, itProd.cd_barras, dadosVendaAtual.cd_conv, dadosVendaAtual.nr_cartao_marka,
                                                                        dadosVendaAtual.cd_cli, itProd.qt_it, dadosVendaAtual.cd_frm_pgto, 0))
                                        {
                                            r = ds.Tables[0].Rows[0];
                                            // A percent discount on the table price. For example,
                                            // 2 units at 10.00 with perc_desc 15 give 3.00.
                                            double vlrDescProd = Math.Round(itProd.qt_it * r["vlr_tabela"].ToDouble() * (r["perc_desc"].ToDouble() / 100), 2);
                                            daVenda.AtualizaDescontoDoItem(ref itProd, itProd.qt_it, r["vlr_oferta"].ToDouble(), r["vlr_tabela"].ToDouble(), r["perc_desc"].ToDouble(), vlrDescProd,
                                                                            r["tp_desconto"].ToInt32(), r["cd_tbl_desc"].ToInt32());
                                        }

                                        // One row per repriced line records the unit gross and
                                        // unit net. For example, a net of 17 over 2 units gives
                                        // vlr_item_liq 8.5.
                                        var promoTemp = new EST_PROD_DESCONTO_TEMP
                                        {
                                            cd_ctr_vd = PersistenciaDB.Venda.lngCdVd,
                                            cd_emp = clsObjetos.intCdEmp,
                                            cd_filial = clsObjetos.intCdFilial,
                                            cd_it = itProd.cd_it,
                                            cd_prod = itProd.cd_prod,
                                            qt_it = itProd.qt_it,
                                            vlr_item = itProd.vlr_it,
                                            vlr_item_liq = itProd.vlr_liq_it / itProd.qt_it
                                        };

                                        // A failed write is only logged, and the loop goes on with
                                        // the next line.
                                        if (!clsObjetos.CN.UpdateOrInsertClass(promoTemp, true, false, true))
                                        {
                                            clsFuncoes.LogSistema("Erro ao inserir na tabela EST_PROD_DESCONTO_TEMP ");
                                        }
                                    }
                                }

                                daVenda.PersisteProdutosAlterados(listaProd, true, false);
                                daVenda.getVendaAtual(ref dadosVendaAtual);
                                // Reapplies the sale-level discounts to the refreshed sale.
                                daVenda.AplicaDescontosVenda(dadosVendaAtual);
                            }
                        }

                    }
                }                
                // Returns the list read by LeProdutos, not a list passed in by the caller.
                return ListaProdutosPDV;
            }
            else return ListaProdutosPDV;
        }

        /// <summary>
        /// Creates the resume form without showing it and reads its computed item list. Each entry
        /// carries codeSmall, cd_it and the benefit totals for that item.
        /// </summary>
        public List<ItemDTO> TotalizadorDescontosPromo()
        {
            var totalizadorPromo = new frmResumoDescontosPromo(ListaBeneficiosAplicados, TrocaDePontos, ListaProdutosDTO);            
            return totalizadorPromo.ListaItensComDados;
        }        

        /// <summary>
        /// Runs the discount request with the exchange undo enabled. It then lets the operator pick
        /// a points exchange, and finally shows the discount resume. Returns true when both
        /// features are off or no form decides otherwise, false after switching to mode 0, and
        /// otherwise the cancela flag of the last form shown.
        /// </summary>
        public bool ExibeTrocaPontos_Descontos_Beltaro_Promo(frmVendas vendas)
        {
            bool cancela = true;
            if (!clsParametrosPromo.BELTARO_PROMO_UTILIZA_FIDELIDADE && !clsParametrosPromo.BELTARO_PROMO_EXIBIR_TOTAL_DESCONTOS)
            {
                return cancela;
            }

            var daPersist = new PersistenciaDB.daPersistClass(clsObjetos.CN);
            var daVenda = new PersistenciaDB.Venda(clsObjetos.CN);
            PDV_VD dadosVendaAtual = new PDV_VD();
            if (!daVenda.getVendaAtual(ref dadosVendaAtual))
            {
                clsFuncoes.Informacao("Dados da venda atual não encontrados.");
            }
            var temDadosExib = false;
            // The mode at entry, compared later with the chosen one to decide whether the lines
            // must be recomputed.
            var tipoDescoto = dadosVendaAtual.tipo_desconto_beltaro_promo;

            // No message, init off, and lines in mode 2 are undone when no exchange applies.
            AplicaDescontosPromo(false,false,true, dadosVendaAtual);
            if (clsParametrosPromo.BELTARO_PROMO_UTILIZA_FIDELIDADE)
            {
                if (MotorPromo.TrocaDePontos != null)
                {
                    double usedPoints = 0;

                    foreach (var troca in MotorPromo.TrocaDePontos)
                    {
                        usedPoints += troca.usedPoints.Replace(".", ",").ToDouble();
                    }

                    // The selection form opens only when there are exchanges and their usedPoints
                    // add up to more than zero.
                    if (MotorPromo.TrocaDePontos.Count > 0 && usedPoints > 0)
                    {
                        // The form receives the sale's current mode and the card, and reports back
                        // the chosen tipoDesconto and cancela.
                        frmSelecionaTrocaPontos trocaPontos = new frmSelecionaTrocaPontos(TrocaDePontos, ListaProdutosDTO, dadosVendaAtual.tipo_desconto_beltaro_promo, CartaoFidelidade);
                        trocaPontos.ShowDialog(vendas);

                        // The chosen mode is stored on the sale only when it changed.
                        if (dadosVendaAtual.tipo_desconto_beltaro_promo != trocaPontos.tipoDesconto)
                        {
                            dadosVendaAtual.tipo_desconto_beltaro_promo = trocaPontos.tipoDesconto;
                            daPersist.Update<PDV_VD>(dadosVendaAtual, true);
                        }

                        // A choice different from the mode at entry triggers a new request under
                        // that mode.
                        if (tipoDescoto != trocaPontos.tipoDesconto)
                        {
                            // A choice of 0 clears tipo_desconto_beltaro_promo on every returned
                            // line and reprices through the same steps as in AplicaDescontosPromo.
                            // The sale discounts are then reapplied with the sales form, and false
                            // is returned without showing the resume.
                            var temVendaAnterior = trocaPontos.tipoDesconto == 0;
                            var listaItens = AplicaDescontosPromo(false, false, false, dadosVendaAtual);
                            if (temVendaAnterior)
                            {
                                foreach (var item in listaItens)
                                {
                                    item.tipo_desconto_beltaro_promo = 0;
                                }
                            }
                            if (temVendaAnterior)
                            {
                                daVenda.PersisteProdutosAlterados(listaItens, true, false);

                                var produto = new PersistenciaDB.Produtos.Produto(clsObjetos.CN);
                                System.Data.DataSet ds = new DataSet();
                                DataRow r;
                                var listaProd = daVenda.ObtenhaListaDeItensDaVenda(clsObjetos.intCdEmp, clsObjetos.intCdFilial, dadosVendaAtual.cd_vd, enumStProdVd.stNormal);
                                foreach (PDV_VD_IT prod in listaProd)
                                {
                                    PDV_VD_IT itProd = prod;
                                    var OrigemProd = clsFuncoesProduto.TipoProduto(clsObjetos.intCdEmp, clsObjetos.intCdFilial, itProd.cd_prod);
                                    if (itProd.tipo_desconto != (int)enumTipoDesconto.TipoDescontoPbm && OrigemProd != (int)enumTpProd.tpProdManipulado
                                        && itProd.vlr_liq_it > 0.01)
                                    {
                                        if (produto.BuscaDadosProduto(ref ds, itProd.cd_prod, itProd.cd_barras, dadosVendaAtual.cd_conv, dadosVendaAtual.nr_cartao_marka,
                                                                    dadosVendaAtual.cd_cli, itProd.qt_it, dadosVendaAtual.cd_frm_pgto, 0))
                                        {
                                            r = ds.Tables[0].Rows[0];
                                            double vlrDescProd = Math.Round(itProd.qt_it * r["vlr_tabela"].ToDouble() * (r["perc_desc"].ToDouble() / 100), 2);
                                            daVenda.AtualizaDescontoDoItem(ref itProd, itProd.qt_it, r["vlr_oferta"].ToDouble(), r["vlr_tabela"].ToDouble(), r["perc_desc"].ToDouble(), vlrDescProd,
                                                                            r["tp_desconto"].ToInt32(), r["cd_tbl_desc"].ToInt32());
                                        }

                                        var promoTemp = new EST_PROD_DESCONTO_TEMP
                                        {
                                            cd_ctr_vd = PersistenciaDB.Venda.lngCdVd,
                                            cd_emp = clsObjetos.intCdEmp,
                                            cd_filial = clsObjetos.intCdFilial,
                                            cd_it = itProd.cd_it,
                                            cd_prod = itProd.cd_prod,
                                            qt_it = itProd.qt_it,
                                            vlr_item = itProd.vlr_it,
                                            vlr_item_liq = itProd.vlr_liq_it / itProd.qt_it
                                        };

                                        if (!clsObjetos.CN.UpdateOrInsertClass(promoTemp, true, false, true))
                                        {
                                            clsFuncoes.LogSistema("Erro ao inserir na tabela EST_PROD_DESCONTO_TEMP ");
                                        }
                                    }
                                }
                                daVenda.PersisteProdutosAlterados(listaProd, true, false);                               
                                daVenda.getVendaAtual(ref dadosVendaAtual);
                                daVenda.AplicaDescontosVenda(dadosVendaAtual, vendas, false, false);

                                return false;
                            }
                            else
                                daVenda.PersisteProdutosAlterados(listaItens, true, false);
                            // For any other new mode, the lines are saved and the form's cancela
                            // decides: false returns at once, true goes on to the resume.
                            cancela = trocaPontos.cancela;
                            if (!cancela)
                            {
                                return cancela;

                            }

                        }
                        else
                        {
                            // The mode did not change; the form's cancela alone decides whether to
                            // stop here.
                            cancela = trocaPontos.cancela;
                            if (!cancela)
                            {
                                return cancela;
                            }
                        }
                    }
                }
                
            }
            // The resume is shown when there are financial benefits, or an exchange with used
            // points and items. This is the same test as in AplicaDescontosPromo.
            if (clsParametrosPromo.BELTARO_PROMO_EXIBIR_TOTAL_DESCONTOS)
            {
                if (MotorPromo.TrocaDePontos != null)
                {
                    if (MotorPromo.TrocaDePontos.Count > 0)
                    {
                        foreach (var troca in MotorPromo.TrocaDePontos)
                        {
                            if (troca.usedPoints.ToDouble() > 0)
                            {
                                if (troca.items != null && troca.items.Count > 0)
                                {
                                    temDadosExib = true;
                                }

                            }
                        }
                    }
                }
                if (MotorPromo.BeneficiosAplicados.Count > 0 | temDadosExib)
                {
                    //mostra tela de resumo dos descontos aplicados
                    var rem = new frmResumoDescontosPromo(ListaBeneficiosAplicados, TrocaDePontos, ListaProdutosDTO);
                    rem.ShowDialog(vendas);
                    // The resume's cancela becomes the result.
                    cancela = rem.cancela;
                }
            }

            return cancela;
        }

        /// <summary>
        /// Reads every input and sends one evaluation using the flags the caller already set, then
        /// copies the engine's results into the properties. LeReceitas needs the current DTOs, and
        /// LeVouchers runs last, so the voucher list sent is freshly read even if a caller read it
        /// earlier. With no lines nothing is sent and the previous results stay.
        /// </summary>
        public void EnviaDescontos(PDV_VD dadosVendaAtual, bool AberturaVendaDiretoPDV)
        {
            if (ListaProdutosDTO.Count > 0)
            {
                LeCustomer(dadosVendaAtual);
                LeEventos(clsVendaPromo.CustomerDTO.cpf != null && clsVendaPromo.CustomerDTO.cpf != "", dadosVendaAtual);
                LeCartaoFidelidade(dadosVendaAtual, AberturaVendaDiretoPDV);
                LeMeioPagamento(dadosVendaAtual);
                LeReceitas();
                LeVouchers(dadosVendaAtual.cd_vd);

                var listaDtoChange = ListaProdutosDTO;
                // The DTO list is passed by ref, so the engine may hand back a different list,
                // which is stored in ListaProdutosDTO below.
                MotorPromo.getDiscountsPromo(ref listaDtoChange, ListaVouchersDTO, clsVendaPromo.CustomerDTO,
                                             ListaEventosDTO, ListaReceitasDTO, MeioPagamento, CartaoFidelidade);
                MapVersion = MotorPromo.MapVersion;                
                ListaBeneficiosAplicados = MotorPromo.BeneficiosAplicados;
                ListaSugestoes = MotorPromo.ListaSugestoes;
                BeneficiosNaoFinanceirosAplicados = MotorPromo.BeneficiosNaoFinanceirosAplicados;
                ListaProdutosDTO = listaDtoChange;
                TrocaDePontos = MotorPromo.TrocaDePontos;
                ErrosBeltaroPromo = MotorPromo.ErrosBeltaroPromo;
                MensagensPersonalizadas = MotorPromo.MensagensPersonalizadas;
            }
        }

        /// <summary>
        /// Closes the promo transaction only when the last request left something to record:
        /// exchanges, financial benefits or non-financial benefits. Otherwise it returns true
        /// without contacting the engine. After a successful finish, the voucher print prompt runs
        /// before the commit; a failed finish sends a rollback.
        /// </summary>
        public bool CommitDescontos(List<PDV_VD_IT> listaItensPDV, long cd_vd)
        {
            if ((TrocaDePontos != null && TrocaDePontos.Count > 0) 
                || (ListaBeneficiosAplicados != null && ListaBeneficiosAplicados.Count > 0)
                || (BeneficiosNaoFinanceirosAplicados.Vouchers != null && BeneficiosNaoFinanceirosAplicados.Vouchers.Count > 0)
                || (BeneficiosNaoFinanceirosAplicados.Brindes != null && BeneficiosNaoFinanceirosAplicados.Brindes.Count > 0)
                || (BeneficiosNaoFinanceirosAplicados.PlanoPagamento != null && BeneficiosNaoFinanceirosAplicados.PlanoPagamento.Count > 0)
                || (BeneficiosNaoFinanceirosAplicados.PontosFactorCartaoFidelidade != null && BeneficiosNaoFinanceirosAplicados.PontosFactorCartaoFidelidade.Count > 0)
                || (BeneficiosNaoFinanceirosAplicados.PontosLoyaltyCartaoFidelidade != null && BeneficiosNaoFinanceirosAplicados.PontosLoyaltyCartaoFidelidade.Count > 0)
                )
            {
                // FinalizaDescontosBeltaroPromo reads the lines from the database again, so these
                // DTOs are replaced before sending.
                SetProdutosPDV(listaItensPDV);
                MotorPromo.DadosPromo.response = true;
                MotorPromo.DadosPromo.evaluate = false;
                MotorPromo.DadosPromo.suggest = false;
                MotorPromo.DadosPromo.init = false;
                MotorPromo.DadosPromo.status = "finish";
                if (FinalizaDescontosBeltaroPromo(cd_vd))
                {
                    ImpressaoBeneficioVoucher();

                    MotorPromo.DadosPromo.status = "commit";
                    MotorPromo.DadosPromo.init = true;                    
                    // The commit goes out with init set again, and its result is the method's
                    // result.
                    return MotorPromo.CommitTransaction();
                }
                else EnviaRollbackFinish();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Asks the engine to roll back. Used after a failed finish or a failed commit.
        /// </summary>
        public bool EnviaRollbackFinish()
        {
            return MotorPromo.setRollbackVoucherPromo();
        }

        /// <summary>
        /// Opens the voucher screen modally, owned by the sales form and given the sale total.
        /// </summary>
        public void GerenciaVouchers(frmVendas vendas,double vlrTotVenda)
        {
            var frm = new frmVoucherPromo(vlrTotVenda);
            frm.ShowDialog(vendas);            
        }

        /// <summary>
        /// Offers printing only when vouchers were granted. After each print the operator confirms:
        /// Yes or Cancel end the loop, while No or any other answer prints again.
        /// </summary>
        private void ImpressaoBeneficioVoucher()
        {
            if (BeneficiosNaoFinanceirosAplicados.Vouchers.Count > 0)
            {
                var MensagemImpressao = clsFuncoes.PerguntaYNC("Você ganhou voucher(s). Deseja imprimir?");
                if (MensagemImpressao == DialogResult.Yes)
                {
                    var foi = false;
                    while (!foi)
                    {
                        var voucherBrinde = new clsVoucher();
                        if (!voucherBrinde.ImprimirVoucher(BeneficiosNaoFinanceirosAplicados.Vouchers))
                        {
                            clsFuncoes.LogSistema("Erro impressão Brinde Beltaro Promo");
                            clsFuncoes.Critica("Erro ao realizar a impressão!");
                        }

                        MensagemImpressao = clsFuncoes.PerguntaYNC("O voucher foi impresso corretamente?");
                        if (MensagemImpressao == DialogResult.Yes || MensagemImpressao == DialogResult.Cancel)
                        {
                            foi = true;
                        }
                        else if (MensagemImpressao == DialogResult.No)
                        {
                            foi = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces ListaVouchersDTO with a budget's vouchers. Each voucher with a barcode is
        /// validated by the engine under "loyaltyValidation" and stored for cd_vd when valid. True
        /// means only that the budget had vouchers, whatever the inserts did; any exception gives
        /// false without a message.
        /// </summary>
        public bool LeVouchersOrcamento(string cd_orc, long cd_vd)
        {
            var vouchers = new clsVoucher();
            try
            {
                ListaVouchersDTO = vouchers.getVouchersOrcamento(cd_orc);
                if (ListaVouchersDTO.Count > 0)
                {
                    var promo = new PromoDTO();
                    promo.response = true;
                    promo.evaluate = true;
                    promo.suggest = true;
                    promo.init = true;
                    promo.status = "loyaltyValidation";
                    var objPromo = new clsPromo(promo);
                    foreach (var vou in ListaVouchersDTO)
                    {
                        if (!string.IsNullOrEmpty(vou.barcode))
                        {
                            // Invalid vouchers are skipped silently, and the loop goes on with the
                            // next one.
                            var val = objPromo.getVoucherById(vou.barcode);
                            if (!val.error)
                            {
                                vouchers.InsertVoucher(val, cd_vd);
                            }
                        }
                    }
                    return true;
                }
                else return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Like LeVouchersOrcamento, but sends with suggest and init off and validates every
        /// voucher's barcode. It stops at the first voucher that validates and is inserted,
        /// returning true. It returns false when none gets in, or on any exception.
        /// </summary>
        public bool ImportaVouchersOrcamento(string cd_orc, long cd_vd)
        {
            var vouchers = new clsVoucher();
            try
            {
                ListaVouchersDTO = vouchers.getVouchersOrcamento(cd_orc);
                if (ListaVouchersDTO.Count > 0)
                {
                    var promo = new PromoDTO();
                    promo.response = true;
                    promo.evaluate = true;
                    promo.suggest = false;
                    promo.init = false;
                    promo.status = "loyaltyValidation";
                    var objPromo = new clsPromo(promo);
                    foreach (var vou in ListaVouchersDTO)
                    {
                        var val = objPromo.getVoucherById(vou.barcode);
                        if (!val.error)
                        {
                            if (vouchers.InsertVoucher(val, cd_vd))
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Refreshes suggestions and shows the suggestion form when they fit the last item. If that
        /// item's seq is 1, the form opens when any suggestion is of type customer, event or item.
        /// Otherwise it opens when the last suggestion's seqItem equals that seq. Failing both, it
        /// opens when exibeFinal is set. Returns the form's cancela, or false when no form opens.
        /// </summary>
        public bool ExibeSugestoesPromo(frmVendas vendas, bool exibeFinal = false)
        {
            ConsultaDescontosPromo(false);

            if (ListaSugestoes != null && ListaSugestoes.Count > 0)
            {
                var pos1 = 0;
                var pos2 = 0;
                pos1 = (ListaSugestoes.Count() - 1);
                pos2 = (ListaProdutosDTO.Count()- 1);
                if (ListaProdutosDTO[pos2].seq == 1)
                {
                    foreach(var sugestao in ListaSugestoes)
                    {
                        // The first suggestion of one of these types opens the form with the full
                        // list, so at most one form is shown.
                        if (sugestao.tipo_sugest == "customer" || sugestao.tipo_sugest == "event" || sugestao.tipo_sugest == "item")
                        {
                            var frm = new frmSugestPromo(ListaSugestoes, ListaProdutosDTO, ListaEventosDTO);
                            frm.ShowDialog(vendas);
                            return frm.cancela;
                        }
                    }
                }
                else if (ListaSugestoes[pos1].seqItem == ListaProdutosDTO[pos2].seq)
                {
                    var frm = new frmSugestPromo(ListaSugestoes, ListaProdutosDTO, ListaEventosDTO);
                    frm.ShowDialog(vendas);
                    return frm.cancela;
                }                
                
                if (exibeFinal)
                {
                    var frm = new frmSugestPromo(ListaSugestoes, ListaProdutosDTO, ListaEventosDTO);
                    frm.ShowDialog(vendas);
                    return frm.cancela;
                }
            }
            return false;
        }

        /// <summary>
        /// Announces non-financial benefits tied to the last line in ListaProdutosDTO: an entry is
        /// shown when its seq equals that line's seq. Each kind sits in its own try with an empty
        /// catch, so a failure in one, such as a missing list, does not stop the others.
        /// </summary>
        public void ExibeBeneficiosNaoFinanceiros(frmVendas vendas,bool executar_consulta_promo)
        {
            if (executar_consulta_promo)
            {
                ConsultaDescontosPromo(false);
            }

            try
            {
                if (BeneficiosNaoFinanceirosAplicados != null && BeneficiosNaoFinanceirosAplicados.Vouchers.Count > 0)
                {
                    // Only the last voucher's seq is compared; when it matches, every voucher with
                    // that seq is shown.
                    string seqVou = BeneficiosNaoFinanceirosAplicados.Vouchers[BeneficiosNaoFinanceirosAplicados.Vouchers.Count - 1].seq.ToString();
                    string seqItem = ListaProdutosDTO[ListaProdutosDTO.Count - 1].seq.ToString();

                    if (seqItem == seqVou)
                    {
                        var vouchers = BeneficiosNaoFinanceirosAplicados.Vouchers.FindAll(x => x.seq == seqItem.ToInt32());
                        foreach (var vou in vouchers)
                        {
                            clsFuncoes.Informacao("Você ganhou um Voucher da promoção:\n" + vou.displayMessage);
                        }
                    }
                }
            }
            catch
            { }

            try
            {
                if (BeneficiosNaoFinanceirosAplicados != null && BeneficiosNaoFinanceirosAplicados.Brindes.Count > 0)
                {
                    int seqBrindes = BeneficiosNaoFinanceirosAplicados.Brindes[BeneficiosNaoFinanceirosAplicados.Brindes.Count - 1].seq;
                    int seqItem = ListaProdutosDTO[ListaProdutosDTO.Count - 1].seq;

                    if (seqItem == seqBrindes)
                    {
                        // All gifts with the matching seq are listed in one question. Answering
                        // Yes prints every granted gift, not only these.
                        var vales = BeneficiosNaoFinanceirosAplicados.Brindes.FindAll(x => x.seq == seqItem);
                        var temp = "";
                        foreach (var vale in vales)
                        {
                            temp = temp + "\n" + vale.giftType;
                        }
                        if (DialogResult.Yes == clsFuncoes.Pergunta("Você ganhou um Vale Brinde: " + temp + "\n\nDeseja imprimir o comprovante?"))
                            ImpressaoBeneficioBrinde();
                    }
                }
            }
            catch
            { }

            try
            {
                if (BeneficiosNaoFinanceirosAplicados != null && BeneficiosNaoFinanceirosAplicados.ReembolsoBancario.Count > 0)
                {
                    // Only the last refund entry is compared and shown; its id is shown instead
                    // when displayMessage is null.
                    string seqReem = BeneficiosNaoFinanceirosAplicados.ReembolsoBancario[BeneficiosNaoFinanceirosAplicados.ReembolsoBancario.Count - 1].seq.ToString();
                    string seqItem = ListaProdutosDTO[ListaProdutosDTO.Count - 1].seq.ToString();

                    if (seqItem == seqReem)
                    {
                        var resultBancario = "Você ganhou o benefício Reembolso Bancário " +
                                              "\nBanco: " + BeneficiosNaoFinanceirosAplicados.ReembolsoBancario[BeneficiosNaoFinanceirosAplicados.ReembolsoBancario.Count - 1].bank.ToString() +
                                              "\nPorcetangem: " + BeneficiosNaoFinanceirosAplicados.ReembolsoBancario[BeneficiosNaoFinanceirosAplicados.ReembolsoBancario.Count - 1].percent.ToString() + "% " +
                                              "\nParcelas: " + BeneficiosNaoFinanceirosAplicados.ReembolsoBancario[BeneficiosNaoFinanceirosAplicados.ReembolsoBancario.Count - 1].installments.ToString() +
                                              "\nValor base: R$" + BeneficiosNaoFinanceirosAplicados.ReembolsoBancario[BeneficiosNaoFinanceirosAplicados.ReembolsoBancario.Count - 1].baseAmount.ToString();
                        if (BeneficiosNaoFinanceirosAplicados.ReembolsoBancario[BeneficiosNaoFinanceirosAplicados.ReembolsoBancario.Count - 1].displayMessage != null)
                            resultBancario = resultBancario + "\n\n" + BeneficiosNaoFinanceirosAplicados.ReembolsoBancario[BeneficiosNaoFinanceirosAplicados.ReembolsoBancario.Count - 1].displayMessage.ToString();
                        else
                            resultBancario = resultBancario + "\n\n" +BeneficiosNaoFinanceirosAplicados.ReembolsoBancario[BeneficiosNaoFinanceirosAplicados.ReembolsoBancario.Count - 1].id.ToString();
                        clsFuncoes.Informacao(resultBancario);
                    }
                }
            }
            catch
            { }

            try
            {
                if (BeneficiosNaoFinanceirosAplicados != null && BeneficiosNaoFinanceirosAplicados.PlanoPagamento.Count > 0)
                {
                    // The same pattern for payment plans, again using only the last entry.
                    string seqPlano = BeneficiosNaoFinanceirosAplicados.PlanoPagamento[BeneficiosNaoFinanceirosAplicados.PlanoPagamento.Count - 1].seq.ToString();
                    string seqItem = ListaProdutosDTO[ListaProdutosDTO.Count - 1].seq.ToString();
                    if (seqItem == seqPlano)
                    {
                        var resultPlano = "Você ganhou um benefício de Plano de Pagamento: " +
                                            "\nPlano de pagamento: " + BeneficiosNaoFinanceirosAplicados.PlanoPagamento[BeneficiosNaoFinanceirosAplicados.PlanoPagamento.Count - 1].planId.ToString() +
                                            "\nTipo de pagamento: " + BeneficiosNaoFinanceirosAplicados.PlanoPagamento[BeneficiosNaoFinanceirosAplicados.PlanoPagamento.Count - 1].type.ToString() +
                                            "\nMeio de pagamento: " + BeneficiosNaoFinanceirosAplicados.PlanoPagamento[BeneficiosNaoFinanceirosAplicados.PlanoPagamento.Count - 1].tender.ToString() +
                                            "\nParcelas: " + BeneficiosNaoFinanceirosAplicados.PlanoPagamento[BeneficiosNaoFinanceirosAplicados.PlanoPagamento.Count - 1].installments.ToString();
                        if (BeneficiosNaoFinanceirosAplicados.PlanoPagamento[BeneficiosNaoFinanceirosAplicados.PlanoPagamento.Count - 1].displayMessage != null)
                            resultPlano = resultPlano + "\n\n" + BeneficiosNaoFinanceirosAplicados.PlanoPagamento[BeneficiosNaoFinanceirosAplicados.PlanoPagamento.Count - 1].displayMessage.ToString();
                        else
                            resultPlano = resultPlano + "\n\n" + BeneficiosNaoFinanceirosAplicados.PlanoPagamento[BeneficiosNaoFinanceirosAplicados.PlanoPagamento.Count - 1].id.ToString();                        
                        clsFuncoes.Informacao(resultPlano);
                    }
                }
            }
            catch
            { }

            // Custom messages sit outside any try. Every message whose seq equals the last line's
            // seq is shown as a critical message.
            if (MensagensPersonalizadas != null && MensagensPersonalizadas.Count > 0)
            {
                int seqItem = ListaProdutosDTO[ListaProdutosDTO.Count - 1].seq;
                foreach (var men in MensagensPersonalizadas)
                {
                    int seqMen = men.seq;
                    if (seqItem == seqMen)
                    {
                        clsFuncoes.Critica(men.msg);
                    }
                }
            }
        }

        /// <summary>
        /// The same confirm-and-reprint loop as for vouchers, printing the whole gift list.
        /// </summary>
        private void ImpressaoBeneficioBrinde()
        {
            if (BeneficiosNaoFinanceirosAplicados != null && BeneficiosNaoFinanceirosAplicados.Brindes.Count > 0)
            {
                var foi = false;
                while (!foi)
                {
                    var voucherBrinde = new clsBrinde();
                    if (!voucherBrinde.ImprimirBrinde(BeneficiosNaoFinanceirosAplicados.Brindes))
                    {
                        clsFuncoes.LogSistema("Erro impressão Brinde Beltaro Promo");
                        clsFuncoes.Critica("Erro ao realizar a impressão!");
                    }
                    var MensagemImpressao = clsFuncoes.PerguntaYNC("O brinde foi impresso corretamente?");
                    if (MensagemImpressao == DialogResult.Yes || MensagemImpressao == DialogResult.Cancel)
                    {
                        foi = true;
                    }
                    else if (MensagemImpressao == DialogResult.No)
                    {
                        foi = false;
                    }
                }
            }
        }

        /// <summary>
        /// The single-gift version of the loop above.
        /// </summary>
        private void ImpressaoBeneficioBrinde(dtoBrinde brinde)
        {
                var foi = false;
                while (!foi)
                {
                    var voucherBrinde = new clsBrinde();
                    if (!voucherBrinde.ImprimirBrinde(brinde))
                    {
                        clsFuncoes.LogSistema("Erro impressão Brinde Beltaro Promo");
                        clsFuncoes.Critica("Erro ao realizar a impressão!");
                    }
                    var MensagemImpressao = clsFuncoes.PerguntaYNC("O brinde foi impresso corretamente?");
                    if (MensagemImpressao == DialogResult.Yes || MensagemImpressao == DialogResult.Cancel)
                    {
                        foi = true;
                    }
                    else if (MensagemImpressao == DialogResult.No)
                    {
                        foi = false;
                    }
                }
        }        

        /// <summary>
        /// Opens the loyalty form modally over the sales screen; the overload below does the same
        /// over the main menu.
        /// </summary>
        public void FidelizaBeltaroPromo(frmVendas vendas)
        {
            var frm = new frmFidelidadeBeltaroPromo(vendas);
            frm.ShowDialog(vendas);
        }

        public void FidelizaBeltaroPromo(mdiMenu vendas)
        {
            var frm = new frmFidelidadeBeltaroPromo(vendas);
            frm.ShowDialog(vendas);
        }

        /// <summary>
        /// A single "loyaltyActivation" call with trx off. The evaluate and suggest flags keep
        /// whatever the last request set.
        /// </summary>
        public bool FidelizaCliente(dtoCartaoFidelidade dadosCartao, CustomerDTO customer, DateTime DataCriacao)
        {
            MotorPromo.DadosPromo.status = "loyaltyActivation";
            MotorPromo.DadosPromo.trx = false;
            MotorPromo.DadosPromo.init = true;
            MotorPromo.DadosPromo.response = true;
            return MotorPromo.FidelizaClienteBeltaroPromo(customer, dadosCartao, DataCriacao);            
        }

        /// <summary>
        /// Three steps on a cleared transaction: create the card, assign it to the customer under
        /// "loyaltyAssign", then send the same call again under "commit". Any step returning false
        /// stops the chain with false.
        /// </summary>
        public bool AtivaCartaoFidelidade(dtoCartaoFidelidade dadosCartao, CustomerDTO customer, DateTime DataCriacao)
        {
            MotorPromo.ClearTransaction();
            MotorPromo.DadosPromo.trx = false;
            MotorPromo.DadosPromo.init = true;
            MotorPromo.DadosPromo.response = true;
            if (MotorPromo.CriaCartaoFidelidade(dadosCartao, DataCriacao))
            {
                MotorPromo.DadosPromo.status = "loyaltyAssign";
                MotorPromo.DadosPromo.init = false;
                if (MotorPromo.FidelizaClienteBeltaroPromo(customer, dadosCartao, DataCriacao))
                {
                    MotorPromo.DadosPromo.status = "commit";
                    if (MotorPromo.FidelizaClienteBeltaroPromo(customer, dadosCartao, DataCriacao))
                        return true;
                    else return false;
                }
                else return false;
            }
            else return false;
        }

        /// <summary>
        /// Returns true whatever CadastraCustomer does.
        /// </summary>
        public bool CadastraCliente(CustomerDTO customer)
        {
            MotorPromo.CadastraCustomer(customer);
            return true;
        }

        /// <summary>
        /// Resets the card list; it is filled from the engine only when the customer exists.
        /// </summary>
        public bool ConsultaCliente(CustomerDTO customer)
        {
            ListaCartoesFidelidadeDTO = new List<dtoCartaoFidelidade>();
            if(MotorPromo.ExisteCustomerConsole(customer))
            {
                ListaCartoesFidelidadeDTO = MotorPromo.ListaCartoesFidelidades;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Removes the vouchers stored for the sale.
        /// </summary>
        public void CancelaVenda(string cd_vd)
        {
            var vouchers = new clsVoucher();
            vouchers.DeleteVouchersVenda(cd_vd);
        }

        /// <summary>
        /// Sends the sale's vouchers with the current DTOs under whatever status the caller set.
        /// Returns false when the sale has no vouchers, has no lines, or the read fails.
        /// </summary>
        private bool EnviaCommitFinish(long cd_vd)
        {
            if (LeVouchers(cd_vd))
            {
                if (ListaVouchersDTO.Count > 0 && ListaProdutosDTO.Count > 0)
                {
                    return MotorPromo.setCommitVoucherPromo(ListaVouchersDTO, ListaProdutosDTO);
                }
            }
            return false;
        }

        /// <summary>
        /// A two-phase close for voucher sales: a finish call, then a commit call with the same
        /// data. A false from either phase sends a rollback and returns false.
        /// </summary>
        public bool PDVCommitPromo(List<PDV_VD_IT> listaItensPDV, long cd_vd)
        {            
            SetProdutosPDV(listaItensPDV);            
            MotorPromo.DadosPromo.response = true;
            MotorPromo.DadosPromo.evaluate = false;
            MotorPromo.DadosPromo.suggest = false;
            MotorPromo.DadosPromo.init = true;
            MotorPromo.DadosPromo.status = "finish";
            if (EnviaCommitFinish(cd_vd))
            {
                MotorPromo.DadosPromo.status = "commit";
                // The same call repeated under "commit"; its true is the only path to success.
                if (EnviaCommitFinish(cd_vd)) return true;
            }
            EnviaRollbackFinish();
            return false;
        }
    }
}
