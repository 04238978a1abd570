using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Convenio;
using PDVNFCe.Objetos;
using PDVNFCe.OpenCashBack.DTO;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.TEF;
using Npgsql;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace PDVNFCe.Forms
{
    public partial class frmVendas : frmModelo
    {
        #region TELA

        /// <summary>
        /// Deixa a tela pronta para uma nova venda: grade, rótulos e o estado da venda anterior.
        /// </summary>
        private void Limpar()
        {
            lngCdOrc = 0;
            lgnCdVendOrcTele = 0;
            // The salesperson resets to CD_VEND_DEFAULT; the label is empty only when that value
            // is 0.
            lngCdVend = CD_VEND_DEFAULT;
            intCdFormaPgto = 0;
            codigoClientePbm = 0;
            booVdOperador = false;
            booVdFidelidade = false;
            booVdTrocaPontos = false;
            booVdTelevendas = false;
            booBloqDescBalcao = false;
            dblPontosCliente = 0;
            transacaoNortadexAberta = false;
            vendaFuncionalConvenioCorporativo = false;
            carregouDescVerba = false;
            IncentivaVendaDotz = false;
            // This is set back to true so InformaFormaPagamento may again ask for the customer on
            // the next sale.
            PERGUNTA_CLIENTE = true;
            AdicionaMaisProdutosVdPBM = false;
            DadosVendaAtual = null;
            BeltaroPromo = null;
            // Cleared so quantities from this sale do not count toward the next sale's family
            // limits.
            VendaProcessor.produtosVendidos.Clear();
            VendaProcessor.familiasProduto.Clear();

            grvProdutos.Rows.Clear();
            lblNrVenda.Text = string.Empty;
            lblInfoCli.Text = string.Empty;
            lblInfoConv.Text = string.Empty;
            lblInfoVdOper.Text = string.Empty;
            lblTotQtdeItens.Text = "0";
            lblTotQtdeProd.Text = 0.Formatar("N3");
            lblValorTotalDescontos.Text = 0.Formatar("N2");
            lblTotVenda.Text = 0.Formatar("N2");
            lblDescAplicado.Visible = false;
            lblAtalhoPromoCode.Visible = false;
            lblVoucherBeltaroPromo.Visible = false;
            lblPropz.Visible = false;
            lblCaixa.Text = "Caixa: " + clsObjetos.intNrCaixa.ToString();
            lblDataMov.Text = MovimentoCaixa.sDtMovimento;
            lblNmOperador.Text = MovimentoCaixa.sNomeOperador;
            lblNmVendedor.Text = RetornaLabelVendedor();
            lblModeloImp.Text = clsObjetos.Emissor.ToString();
            lblnfHomolog.Visible = !AMBIENTE_PRODUCAO_NFCE;
            // Run last, so the quantity returns to 1 and the typed discount is discarded.
            LimparProduto();
        }

        /// <summary>
        /// Limpa o produto em digitação; a quantidade volta a 1 e o desconto digitado é descartado.
        /// </summary>
        private void LimparProduto()
        {
            txtCdProd.Text = string.Empty;
            txtCdProd.ReadOnly = false;
            lblQtdeProd.Text = "1";
            lblPrecoProd.Text = string.Empty;
            lblDescProd.Text = string.Empty;
            lblTotProd.Text = string.Empty;
            dblPercDescPDV = 0;
            intcdit = 0;
        }

        /// <summary>
        /// Mostra na grade os itens ativos da venda em andamento e os totais da venda.
        /// </summary>
        private void MostraProdutos()
        {
            Venda venda = new Venda(clsObjetos.CN);
            // The grid is cleared before the open-sale check, so with no sale it stays empty while
            // the total labels keep their last values.
            grvProdutos.Rows.Clear();
            if (!venda.VendaAberta(false))
                return;

            List<PDV_VD_IT> itens = venda.ObtenhaListaDeItensDaVenda(clsObjetos.intCdEmp, clsObjetos.intCdFilial, Venda.lngCdVd);
            foreach (PDV_VD_IT item in itens)
            {
                grvProdutos.Rows.Add(item.cd_it, item.ds_prod_vd, item.vlr_frete_rat.Formatar("N2"), item.qt_it.Formatar("N3"),
                    item.vlr_it.Formatar("N2"), item.vlr_desc_it.Formatar("N2"), item.vlr_liq_it.Formatar("N2"));
            }
            if (grvProdutos.Rows.Count > 0)
                grvProdutos.CurrentCell = grvProdutos.Rows[grvProdutos.Rows.Count - 1].Cells[0];

            lblNrVenda.Text = Venda.lngCdVd.ToString();
            // This counts item rows, not units. Units are the qt_it sum shown with 3 decimals.
            lblTotQtdeItens.Text = itens.Count.ToString();
            lblTotQtdeProd.Text = itens.Sum(it => it.qt_it).Formatar("N3");
            lblValorTotalDescontos.Text = itens.Sum(it => it.vlr_desc_it).Formatar("N2");
            // The sale total adds the apportioned freight to each net value. For example, a net
            // value of 10.00 with 1.50 of freight shows 11.50.
            lblTotVenda.Text = itens.Sum(it => it.vlr_liq_it + it.vlr_frete_rat).Formatar("N2");
            lblNmVendedor.Text = RetornaLabelVendedor();
        }

        private string RetornaLabelVendedor()
        {
            // Code 0 means there is no salesperson, so no name lookup is done.
            if (lngCdVend == 0)
                return string.Empty;
            return lngCdVend.ToString() + " - " + new Funcionario(clsObjetos.CN).GetNomeFuncionario(lngCdVend);
        }

        private void MostraAtalhos()
        {
            clsFuncoes.Informacao(
                "F2 Receber venda | F3 Vendedor | F4 Pesquisa produtos | F5 Funções TEF | F6 Orçamento\n" +
                "F7 Opções de venda (Shift: DermaClub) | F8 Consulta preço (Shift: Propz) | F9 Desconto | F10 Cancela item | F11 Cancela venda\n" +
                "C Convênio | F Fidelidade | G Gaveta | I Reimpressão | L Lista orçamentos | M Mescla orçamentos | P Forma de pagamento\n" +
                "R Recarga celular | S Serviços | T Telefone | V Venda do operador | W Receita | Espaço Pesquisa produto\n" +
                "Ctrl+D Doação | Ctrl+F Nortadex | Ctrl+G Gift card | Ctrl+O Pontos Dotz | Ctrl+P Recebimentos diversos\n" +
                "Ctrl+R Fatura | Ctrl+S Saldo Dotz | Ctrl+T Contingência | Ctrl+X Promo code | Ctrl+Shift+I Identifica consumidor");
        }

        private void frmVendas_Activated(object sender, EventArgs e)
        {
            // Reread on every activation, so a change made in another form shows on return.
            lblModoContg.Visible = clsFuncoes.GetConfig(PDVXML.ParametrosCaixa, PDVXML.SecaoCaixa.ContigenciaManual, false).ToBool();
            MostraAvisoFechamentoCaixa();
            if (txtCdProd.Enabled && !txtCdProd.ReadOnly)
                txtCdProd.Focus();
        }

        /// <summary>
        /// Enter registra o produto digitado. "3*789..." registra 3 unidades.
        /// </summary>
        private void txtCdProd_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return || txtCdProd.ReadOnly || txtCdProd.Text.Trim().Length == 0)
                return;

            // SuppressKeyPress stops the Enter key from being processed further by the text box.
            e.SuppressKeyPress = true;
            // Only a single '*' splits the text. "3*7891234" gives quantity 3 and code 7891234.
            // "2*3*789" has three parts, so the whole text is looked up as a code.
            string[] partes = txtCdProd.Text.Trim().Split('*');
            if (partes.Length == 2)
            {
                lblQtdeProd.Text = partes[0];
                txtCdProd.Text = partes[1];
                // A quantity of zero or less, or an empty code after '*' ("3*"), discards the
                // entry instead of registering it.
                if (lblQtdeProd.Text.ToDouble() <= 0 || txtCdProd.Text.Length == 0)
                {
                    LimparProduto();
                    return;
                }
            }
            BuscaDadosProduto();
        }

        #endregion

        #region ABERTURA E RECUPERACAO

        /// <summary>
        /// Recupera na tela a venda que ficou em andamento neste caixa.
        /// </summary>
        private void VerificaVendaPendente()
        {
            // This runs before the open-sale check, so it runs on every call even when there is no
            // sale to recover.
            VerificaInutilizacaoPendente();

            Venda venda = new Venda(clsObjetos.CN);
            if (!venda.VendaAberta())
                return;

            DadosVendaAtual = venda.DadosVenda;
            lngCdOrc = DadosVendaAtual.nr_orc;
            intCdFormaPgto = DadosVendaAtual.cd_frm_pgto;
            booVdTelevendas = DadosVendaAtual.nr_ped_televd > 0;
            booVdTrocaPontos = DadosVendaAtual.vd_troca_fidel == 1;
            // The salesperson comes from the last item. With no items, or with code 0, the current
            // salesperson is kept.
            PDV_VD_IT ultimo = venda.ObtenhaListaDeItensDaVenda(clsObjetos.intCdEmp, clsObjetos.intCdFilial, Venda.lngCdVd).LastOrDefault();
            if (ultimo != null && ultimo.cd_vend > 0)
                lngCdVend = ultimo.cd_vend;
            // A document that parses to zero is treated as no customer.
            if (!string.IsNullOrEmpty(DadosVendaAtual.cgc_cpf) && DadosVendaAtual.cgc_cpf.ToLong() > 0)
                lblInfoCli.Text = "CPF/CNPJ: " + DadosVendaAtual.cgc_cpf.MascaraCNPJCPF();

            MostraProdutos();
            clsFuncoes.Informacao("A venda " + Venda.lngCdVd.ToString() + " estava em andamento e foi recuperada.");
        }

        /// <summary>
        /// Mostra o diagnóstico da configuração do caixa; sem a confirmação a tela de venda não abre.
        /// </summary>
        private void ValidaConfiguracaoCaixa()
        {
            using (frmDiagnosticoConfiguracao frm = new frmDiagnosticoConfiguracao())
            {
                frm.ShowDialog(this);
                // Any ending other than confirming, including closing the dialog, sets
                // booErroLoad.
                if (!frm.Confirmou)
                    booErroLoad = true;
            }
        }

        /// <summary>
        /// Mensagem de observação do PDV; "null" quando não há mensagem.
        /// </summary>
        private string BuscaMsgObservacao()
        {
            string msg = clsParametros.MSG_OBSERVACAO_PDV;
            // This returns the four-letter text "null", not a null reference.
            return string.IsNullOrWhiteSpace(msg) ? "null" : msg;
        }

        private void ValidaSangria()
        {
            MostraAvisoSangria(VALOR_INF_SANGRIA);
            // The warning shows once until FinalizaVenda resets informouMsgSangria. A parameter
            // value of 1 or less never triggers it.
            if (!informouMsgSangria && clsParametros.MENSAGEM_ALERTA_VALOR_SANGRIA_X_DINHEIRO > 1 && Venda.BloqueiaPdvSangria)
            {
                clsFuncoes.Advertencia($"O saldo em caixa ultrapassou o valor máximo estipulado que é de: R${clsParametros.VALOR_MAX_EM_CAIXA.Formatar("N2")}. Realize sangria do caixa.");
                informouMsgSangria = true;
            }
        }

        /// <summary>
        /// Com venda em andamento a função não pode ser usada: avisa e devolve true.
        /// </summary>
        private bool VerificaVendaAberta(string funcao)
        {
            // The result is inverted: true means the function is blocked.
            if (!new Venda(clsObjetos.CN).VendaAberta(false))
                return false;
            clsFuncoes.Informacao("Não é possível utilizar " + funcao + " com uma venda em andamento.");
            return true;
        }

        private bool VerificaVendaPBM()
        {
            return new Venda(clsObjetos.CN).VendaConvenioPbmAberta();
        }

        #endregion

        #region FORMA DE PAGAMENTO E FINALIZACAO

        /// <summary>
        /// Escolhe a forma de pagamento da venda (e antes o vendedor, e depois o cliente, quando pedido).
        /// Devolve false quando nenhuma forma foi escolhida.
        /// </summary>
        private bool InformaFormaPagamento(bool exibelSel_func_convenio = false, bool abreSelCliente = false, bool exibeMensagemVendaAberta = false, bool somenteFormaPagamento = false)
        {
            Venda venda = new Venda(clsObjetos.CN);
            PDV_VD vd = new PDV_VD();
            // When the open sale already has a payment method, nothing is asked again and the
            // result is true.
            if (venda.VendaAberta(false) && venda.getVendaAtual(ref vd, false) && vd.cd_frm_pgto > 0)
            {
                if (exibeMensagemVendaAberta)
                    clsFuncoes.Advertencia("A forma de pagamento já foi informada na venda em andamento.");
                return true;
            }

            // The salesperson is asked only when none is chosen, the sale is not telesales, and
            // more than the payment method was requested.
            if (exibelSel_func_convenio && !somenteFormaPagamento && lngCdVend == 0 && !booVdTelevendas)
                InformarVendedor(false, false, exibeMensagemVendaAberta);

            frmFormaPgto frm = new frmFormaPgto();
            frm.ShowDialog(this);
            // A code of zero or less means the dialog was left without a choice, and the previous
            // payment values are kept.
            if (frm.FormaPgto <= 0)
                return false;

            intCdFormaPgto = frm.FormaPgto;
            booBloqDescBalcao = frm.BloqueiaDescBalcao;

            // The customer is asked about only while no sale is open yet.
            if (abreSelCliente && !somenteFormaPagamento && PERGUNTA_CLIENTE && !venda.VendaAberta(false)
                && clsFuncoes.Pergunta("Deseja informar o cliente/convênio da venda?") == DialogResult.Yes)
            {
                AbreVenda(enumOpcaoDeVenda.convenio);
            }
            return true;
        }

        /// <summary>
        /// Abre a tela de recebimento da venda. Quando ela termina a venda (confirmada ou cancelada),
        /// a tela é limpa para a próxima.
        /// </summary>
        private void FinalizaVenda(KeyEventArgs e, long cd_vd)
        {
            Venda venda = new Venda(clsObjetos.CN);
            // A zero sale code and a sale that is no longer open are both refused.
            if (cd_vd == 0 || !venda.VendaAberta(false))
            {
                clsFuncoes.Informacao("Não existe venda em andamento.");
                return;
            }

            double valorVenda = RetornaValorProdVenda();
            // Limits and address are checked against the product value before any external service
            // is called. Returning here leaves the sale open and untouched.
            if (!ValidaLimitesEmissao(valorVenda) || !ValidaEnderecoCliente(valorVenda))
                return;
            ConsultarClienteLGPD();
            // Venda pelo cartão (Ctrl+F): os produtos são validados no Nortadex, que dá o valor autorizado; os totais
            // gravados são os que o recebimento Nortadex desconta.
            if (transacaoNortadexAberta && venda.AtualizaValoresVenda(false, false))
                using (var nortadex = new PDVNFCe.Nortadex.clsWsConvenioNortadex()) nortadex.ValidarProdutosVenda();
            // The Fidelize release must succeed before the receipt screen opens.
            if (!EnviaPreVendaFidelize(venda))
                return;
            if (HABILITA_OPENCASHBACK)
                finalizaVendaOpencashbackDto = ConsultaCarteiraOpenCashBack();

            // The flag is reset so that only the callback passed to this dialog run can mark the
            // sale as finished.
            frmFinalizaVendaConfirmouOrCancelouVenda = false;
            // The DermaClub constructor is used only when both the DermaClub data and its item
            // list are set.
            frmFinalizaVenda frm = (dermaClub != null && itensDescontoDermaClub != null)
                ? new frmFinalizaVenda(SetConfirmaOuCancelaVenda, finalizaVendaOpencashbackDto, dermaClub, itensDescontoDermaClub, e)
                : new frmFinalizaVenda(SetConfirmaOuCancelaVenda, finalizaVendaOpencashbackDto, e);
            frm.SetBemMaisFidelidade(ref BemMaisFidelidade);
            frm.SetApiReShop(ref Reshop);
            frm.SetApiCresceVendas(ref ApiCresceVendas);
            frm.SetApiPropz(ref ApiPropz);
            if (UsaBeltaroPromo())
                frm.SetBeltaroPromo(BeltaroPromo);
            frm.ShowDialog(this);

            // The screen is cleared when the callback reported an end, or when the sale is no
            // longer open. Otherwise the sale continues and only the grid is refreshed.
            if (frmFinalizaVendaConfirmouOrCancelouVenda || !venda.VendaAberta(false))
            {
                itensDescontoDermaClub = null;
                dermaClub = null;
                // These per-sale notices are reset so the next sale can show them again.
                Venda.clienteInformouTelCRM = 0;
                informouMsgSangria = false;
                Limpar();
            }
            else
            {
                MostraProdutos();
            }
        }

        /// <summary>
        /// Venda Fidelize ainda sem liberação: os itens vão ao Fidelize antes do recebimento; a liberação e o
        /// desconto dados ficam na venda. False quando o Fidelize não libera a venda.
        /// </summary>
        private bool EnviaPreVendaFidelize(Venda venda)
        {
            PDV_VD vd = new PDV_VD();
            // Non-Fidelize sales, and sales that already hold nr_autorizacao_marka, pass straight
            // through, so the pre-sale is sent only once.
            if (!venda.getVendaAtual(ref vd, false) || vd.tp_vd_api != (int)enumTipoVendaConvenioApi.fidelize || !string.IsNullOrEmpty(vd.nr_autorizacao_marka))
                return true;
            // Totals are recalculated and reread so Fidelize receives the current values.
            if (!venda.AtualizaValoresVenda(false, false) || !venda.getVendaAtual(ref vd, false))
                return false;
            venda.DadosVenda = vd;
            if (!new PDVNFCe.Convenio.Fidelize().EnviarDadosPreVenda(ref venda, clsObjetos.CN))
            {
                clsFuncoes.Advertencia("Venda não liberada pelo " + PDVNFCe.Convenio.Fidelize.getNomeFidelize() + ".");
                return false;
            }
            // The sale changed by Fidelize is saved and its totals recalculated. If either step
            // fails, receipt is blocked.
            return venda.AlteraVenda() && venda.AtualizaValoresVenda(false, false);
        }

        /// <summary>
        /// Carteira OpenCashBack do CPF/CNPJ da venda, lida antes do recebimento. Com saldo, o pedido já vai ao
        /// OpenCashBack e o recebimento mostra o saldo e quanto dele a venda pode usar; sem saldo (a carteira vazia
        /// também é a de quem não tem cadastro) ou sem CPF, o pedido vai na finalização.
        /// </summary>
        private FinalizaVendaOpencashbackDto ConsultaCarteiraOpenCashBack()
        {
            PDV_VD vd = new PDV_VD();
            new Venda(clsObjetos.CN).getVendaAtual(ref vd, false);
            // A null document becomes empty, so LimpaNumeros always gets a string.
            var dto = new FinalizaVendaOpencashbackDto { DocumentoCliente = clsFuncoes.LimpaNumeros(vd.cgc_cpf ?? ""), DadosVendaAtual = vd };
            // With no CPF/CNPJ, the wallet is not queried.
            if (dto.DocumentoCliente.ToLong() == 0)
                return dto;
            var carteira = PDVNFCe.OpenCashBack.OpenCashBackApi.VerificaCadastroOpenCashBack(dto.DocumentoCliente);
            // Balance and CashbackLimit come in cents: a balance of 1250 becomes 12.50.
            dto.SaldoDisponivelTotal = carteira.Balance / 100d;
            dto.ClienteTemCadastroNaOpencashback = carteira.Balance > 0;
            if (dto.ClienteTemCadastroNaOpencashback)
            {
                var pedido = OpenCashBackBase.EnviarPreVendaOpenCashback(ref dto);
                // Without an order, the dto keeps the total balance, but
                // SaldoDisponivelCompraAtual and the two-factor flag stay unset.
                if (pedido == null)
                    return dto;
                dto.SaldoDisponivelCompraAtual = pedido.CashbackLimit / 100d;
                dto.UtilizaDuploFatorAutenticacao = pedido.TwoFactor;
            }
            return dto;
        }

        #endregion

        #region ITENS

        /// <summary>
        /// Item normal da venda com o produto; false quando o produto não está na venda.
        /// </summary>
        private bool RetornaProdutoVenda(ref PDV_VD_IT item, long cdProd)
        {
            Venda venda = new Venda(clsObjetos.CN);
            PDV_VD vd = new PDV_VD();
            if (!venda.getVendaAtual(ref vd, false))
                return false;
            PDV_VD_IT encontrado = venda.ObtemItemDaVenda(cdProd, vd);
            if (encontrado == null)
                return false;
            item = encontrado;
            return true;
        }

        private bool validaItemInseridoDescVerba(long cdProd)
        {
            PDV_VD_IT item = null;
            return RetornaProdutoVenda(ref item, cdProd) && (item.perc_desc_verba > 0 || item.vlr_desc_verba > 0);
        }

        private PDV_VD_IT UltimoItemVenda()
        {
            return new Venda(clsObjetos.CN).ObtenhaListaDeItensDaVenda(clsObjetos.intCdEmp, clsObjetos.intCdFilial, Venda.lngCdVd).LastOrDefault();
        }

        /// <summary>
        /// Grava no último item o EAN lido, quando é um código de barras válido.
        /// </summary>
        private void GravarEAN(long codigoLido)
        {
            // Formatted with a 13-zero mask, so a code read as 7891234 is compared and stored as
            // 0000007891234.
            string ean = codigoLido.Formatar(new string('0', 13));
            PDV_VD_IT item = UltimoItemVenda();
            // Codes shorter than 8 digits are never stored. An item that already has this EAN is
            // left alone, and so is an item marked pre-expired, which keeps its own barcode.
            if (item == null || codigoLido.ToString().Length < 8 || item.cd_barras == ean || item.flag_pre_vencidos == 1)
                return;
            if (!new PersistenciaDB.Produtos.Produto(clsObjetos.CN).ValidaCodigoBarras(ean, false))
                return;
            item.cd_barras = ean;
            // A failed write is only logged; the sale goes on without the EAN.
            if (!clsObjetos.CN.UpdateClass<PDV_VD_IT>(item))
                clsFuncoes.LogSistema("Não foi possível gravar o EAN " + ean + " no item " + item.cd_it);
        }

        /// <summary>
        /// Avisa quando o produto registrado tem lote pré-vencido à venda com outro código de barras.
        /// </summary>
        private void ApresentaPopPupPreVencidos(long codigoLido)
        {
            PDV_VD_IT item = UltimoItemVenda();
            // An item already sold as pre-expired gets no notice.
            if (item == null || item.flag_pre_vencidos == 1)
                return;

            DataSet ds = new DataSet();
            StringBuilder sql = new StringBuilder();
            sql.Append(" SELECT COUNT(1) AS qt FROM est_prod_cd_barra");
            sql.Append(" WHERE cd_emp = @cd_emp AND cd_prod = @cd_prod");
            sql.Append(" AND flag_pre_vencidos = 1");
            // Any barcode of this product flagged as pre-expired triggers the notice.
            if (clsObjetos.CN.getReg(ref ds, sql, new[] { new NpgsqlParameter("cd_emp", clsObjetos.intCdEmp), new NpgsqlParameter("cd_prod", item.cd_prod) }, 1) && ds.Tables[0].Rows[0]["qt"].ToInt32() > 0)
                clsFuncoes.Informacao("O produto " + item.ds_prod_vd + " possui unidade(s) pré-vencida(s) com desconto.\nOfereça ao cliente.");
        }

        /// <summary>
        /// Marca como pré-vencido o item da venda lançado com o código de barras de um lote pré-vencido.
        /// </summary>
        private void CarregaFlagPreVencido(string cdBarra, long cdVd)
        {
            // An empty code, or one that parses to zero, does nothing.
            if (string.IsNullOrEmpty(cdBarra) || cdBarra.ToLong() == 0)
                return;

            DataSet ds = new DataSet();
            // The flag is read from the first row returned for this barcode.
            if (!new PersistenciaDB.Produtos.Produto(clsObjetos.CN).BuscaProduto(ref ds, cdBarra) || ds.Tables[0].Rows[0]["flag_pre_vencidos"].ToInt32() != 1)
                return;

            Venda venda = new Venda(clsObjetos.CN);
            // Only items with this exact barcode that are not yet flagged are updated, so a
            // repeated call changes nothing twice.
            foreach (PDV_VD_IT item in venda.ObtenhaListaDeItensDaVenda(clsObjetos.intCdEmp, clsObjetos.intCdFilial, cdVd).Where(it => it.cd_barras == cdBarra && it.flag_pre_vencidos == 0))
            {
                item.flag_pre_vencidos = 1;
                clsObjetos.CN.UpdateClass<PDV_VD_IT>(item);
            }
        }

        /// <summary>
        /// Refaz a contagem de limite por família com os itens já lançados (vindos do orçamento).
        /// </summary>
        private void CarregaFamiliaProdutosORC()
        {
            Venda venda = new Venda(clsObjetos.CN);
            PersistenciaDB.Produtos.Produto produto = new PersistenciaDB.Produtos.Produto(clsObjetos.CN);
            // The lists are rebuilt from scratch so items already counted are not counted twice.
            VendaProcessor.produtosVendidos.Clear();
            VendaProcessor.familiasProduto.Clear();

            foreach (PDV_VD_IT item in venda.ObtenhaListaDeItensDaVenda(clsObjetos.intCdEmp, clsObjetos.intCdFilial, Venda.lngCdVd))
            {
                DataSet ds = new DataSet();
                // DadosVendaAtual must already be set; its agreement, card and customer drive the
                // product lookup.
                if (!produto.BuscaDadosProduto(ref ds, item.cd_prod, "", DadosVendaAtual.cd_conv, DadosVendaAtual.nr_cartao_marka, DadosVendaAtual.cd_cli, item.qt_it, intCdFormaPgto))
                    continue;
                DataRow dr = ds.Tables[0].Rows[0];
                // A family limit of zero or less means the product is not tracked.
                if (dr["qtde_limite_venda_familia"].ToInt32() <= 0)
                    continue;
                // There is one entry per family code; its limit comes from the first item of that
                // family.
                if (!VendaProcessor.familiasProduto.Any(fp => fp.Codigo == dr["cd_familia"].ToInt32()))
                    VendaProcessor.familiasProduto.Add(new FamiliaProdutoF { Codigo = dr["cd_familia"].ToInt32(), LimiteVendas = dr["qtde_limite_venda_familia"].ToInt32() });
                // Convert.ToInt32 rounds a fractional quantity to the nearest even integer, so 2.5
                // counts as 2 and 3.5 as 4 toward the family limit.
                VendaProcessor.produtosVendidos.Add(new ProdutoF { Codigo = item.cd_prod.ToInt32(), Familia = dr["cd_familia"].ToInt32(), Quantidade = Convert.ToInt32(item.qt_it) });
            }
            // The flag is set even when no item had a family limit.
            CarregaFamiliaProdutos = true;
        }

        private Dictionary<long, string> BuscarFabricantesEmLote(IEnumerable<long> produtos)
        {
            Dictionary<long, string> fabricantes = new Dictionary<long, string>();
            // Empty input returns an empty dictionary without querying the database.
            if (!produtos.Any())
                return fabricantes;

            DataSet ds = new DataSet();
            StringBuilder sql = new StringBuilder();
            sql.Append(" SELECT ep.cd_prod, epf.nm_fabric FROM est_prod ep");
            sql.Append(" INNER JOIN est_prod_fabric epf ON epf.cd_fabric = ep.cd_fabric");
            sql.Append(" WHERE ep.cd_emp = @cd_emp AND ep.cd_prod = ANY(@produtos)");
            // Distinct codes go in one array for = ANY, so there is a single round trip. Products
            // not found are simply absent from the result.
            if (clsObjetos.CN.getReg(ref ds, sql, new[] { new NpgsqlParameter("cd_emp", clsObjetos.intCdEmp), new NpgsqlParameter("produtos", produtos.Distinct().ToArray()) }, 1))
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                    fabricantes[dr["cd_prod"].ToLong()] = dr["nm_fabric"].ToString();
            }
            return fabricantes;
        }

        #endregion

        #region RECEITA, SNGPC E LOTE

        private bool ItemExigeReceita(PDV_VD_IT item)
        {
            return UTILIZA_CADASTRO_RECEITA && clsFuncoesProduto.GetParametrosCadastroReceita(item.cd_prod);
        }

        private static bool ItemComReceita(PDV_VD_IT item)
        {
            // Any one of prescription number, prescription code or CRM counts as a prescription
            // being informed.
            return item.nr_receita > 0 || item.cd_receita > 0 || item.crm_cro > 0;
        }

        /// <summary>
        /// Pinta na grade os itens que pedem receita: verde com a receita informada, vermelho sem ela.
        /// </summary>
        private void ItensComSemReceitaCadastradaGrid()
        {
            if (!UTILIZA_CADASTRO_RECEITA)
                return;

            // This assumes cd_it is unique within the sale, because a repeated cd_it makes
            // ToDictionary throw.
            Dictionary<int, PDV_VD_IT> itens = new Venda(clsObjetos.CN).ObtenhaListaDeItensDaVenda(clsObjetos.intCdEmp, clsObjetos.intCdFilial, Venda.lngCdVd).ToDictionary(it => it.cd_it);
            foreach (DataGridViewRow row in grvProdutos.Rows)
            {
                PDV_VD_IT item;
                // Rows whose item is missing, or whose item needs no prescription, keep their
                // current colour.
                if (!itens.TryGetValue(row.Cells[0].Value.ToInt32(), out item) || !ItemExigeReceita(item))
                    continue;
                row.DefaultCellStyle.BackColor = ItemComReceita(item) ? Color.LightGreen : Color.LightCoral;
            }
        }

        /// <summary>
        /// true quando algum item que pede receita ainda está sem ela (a venda não pode ser recebida).
        /// </summary>
        private bool ItensPendentesAddReceita()
        {
            if (!UTILIZA_CADASTRO_RECEITA)
                return false;

            List<string> pendentes = new Venda(clsObjetos.CN).ObtenhaListaDeItensDaVenda(clsObjetos.intCdEmp, clsObjetos.intCdFilial, Venda.lngCdVd)
                .Where(it => ItemExigeReceita(it) && !ItemComReceita(it)).Select(it => it.cd_it + " - " + it.ds_prod_vd).ToList();
            if (pendentes.Count == 0)
                return false;

            clsFuncoes.Advertencia("Informe a receita (tecla W) dos itens:\n" + string.Join("\n", pendentes));
            return true;
        }

        /// <summary>
        /// Itens do orçamento carregado que pedem receita e chegaram sem ela.
        /// </summary>
        private void VerificaItensComReceitaOrcamentoAddPDV(long nrOrc)
        {
            MostraProdutos();
            ItensComSemReceitaCadastradaGrid();
            // Pending prescriptions are warned about and logged, but loading the order goes on.
            if (ItensPendentesAddReceita())
                clsFuncoes.LogSistema("Orçamento " + nrOrc + " com itens sem receita informada.");
        }

        /// <summary>
        /// Tecla W: informa a receita (número, CRM e UF do prescritor) do item selecionado.
        /// </summary>
        private void InformarReceitaPBM_CRM()
        {
            if (grvProdutos.CurrentRow == null)
            {
                clsFuncoes.Informacao("Selecione o item da venda.");
                return;
            }

            PDV_VD_IT item = new Venda(clsObjetos.CN).ObtenhaListaDeItensDaVenda(clsObjetos.intCdEmp, clsObjetos.intCdFilial, Venda.lngCdVd)
                .FirstOrDefault(it => it.cd_it == grvProdutos.CurrentRow.Cells[0].Value.ToInt32());
            if (item == null)
                return;

            string nrReceita = SolicitarProtocolo("Número da receita do item " + item.ds_prod_vd, "Receita");
            string crm = SolicitarProtocolo("CRM do prescritor", "Receita");
            string uf = SolicitarProtocolo("UF do CRM", "Receita");
            // The prescription number and CRM must parse to positive integers, and the UF must be
            // exactly two characters after trimming. Otherwise nothing is saved.
            if (nrReceita.ToInt32() <= 0 || crm.ToInt32() <= 0 || uf.Trim().Length != 2)
            {
                clsFuncoes.Advertencia("Receita não informada: número, CRM e UF são obrigatórios.");
                return;
            }

            item.nr_receita = nrReceita.ToInt32();
            item.crm_cro = crm.ToInt32();
            item.uf_crm_cro = uf.Trim().ToUpper();
            // This is the date of recording, not the date written on the prescription.
            item.dt_receita = clsFuncoes.GetData().ToDate();
            // A failed save is reported, but the grid is refreshed anyway.
            if (!clsObjetos.CN.UpdateClass<PDV_VD_IT>(item))
                clsFuncoes.Critica("Não foi possível gravar a receita do item.");
            MostraProdutos();
            ItensComSemReceitaCadastradaGrid();
        }

        private bool VerificaControleSNGPCFinalizarVenda(long cdProd)
        {
            return clsFuncoesProduto.TemControleSNGPC(cdProd);
        }

        void ValidaLoteItem(long codigoProduto)
        {
            Venda venda = new Venda(clsObjetos.CN);
            // Either lot control or a pharmaceutical product requires lot validation.
            if (venda.ControlaInsercaoDeLote(codigoProduto) || venda.VerificaProdutoFarmaceutico(codigoProduto))
                ValidaLote();
        }

        /// <summary>
        /// Pede o lote dos itens com controle de lote que ainda não têm todos os lotes informados.
        /// </summary>
        void InserirLoteProduto()
        {
            Venda venda = new Venda(clsObjetos.CN);
            // One lot dialog opens per item whose informed lots do not yet cover its quantity.
            foreach (PDV_VD_IT item in ItensSemLote().Where(it => venda.ControlaInsercaoDeLote(it.cd_prod)))
            {
                using (frmLote frm = new frmLote(item))
                    frm.ShowDialog(this);
            }
        }

        void InserirLoteProdFarmaceutico()
        {
            Venda venda = new Venda(clsObjetos.CN);
            foreach (PDV_VD_IT item in ItensSemLote().Where(it => venda.VerificaProdutoFarmaceutico(it.cd_prod)))
            {
                using (frmLotePDV frm = new frmLotePDV(item))
                    frm.ShowDialog(this);
            }
        }

        private List<PDV_VD_IT> ItensSemLote()
        {
            PersistenciaDB.Produtos.Produto produto = new PersistenciaDB.Produtos.Produto(clsObjetos.CN);
            // An item is listed while its informed lots do not match its qt_it.
            return new Venda(clsObjetos.CN).ObtenhaListaDeItensDaVenda(clsObjetos.intCdEmp, clsObjetos.intCdFilial, Venda.lngCdVd)
                .Where(it => !produto.ValidaQuantidadeLotesInformados(clsObjetos.intCdEmp, clsObjetos.intCdFilial, Venda.lngCdVd, it.cd_it, it.qt_it)).ToList();
        }

        #endregion

        #region DADOS DA VENDA

        private bool AtualizarDadosVendaCrmBonus(PDV_VD vd)
        {
            return GravaDadosVendaAtual(vd);
        }

        private bool AtualizarDadosVendaPlataformaBeltaro(PDV_VD vd)
        {
            return GravaDadosVendaAtual(vd);
        }

        private bool AtualizarDadosVendaFormaPagamento(PDV_VD vd)
        {
            return GravaDadosVendaAtual(vd);
        }

        private bool GravaDadosVendaAtual(PDV_VD vd)
        {
            Venda venda = new Venda(clsObjetos.CN);
            venda.DadosVenda = vd;
            return venda.AlteraVenda();
        }

        private bool VerificaSeOriundoTeleVendaEIntegracaoCrmBonus()
        {
            PDV_VD vd = new PDV_VD();
            return new Venda(clsObjetos.CN).getVendaAtual(ref vd, false) && vd.nr_ped_televd > 0 && vd.crm_bonus_oriundo_orc == 1;
        }

        private bool validaFilialUtilizaCRM()
        {
            if (!HABILITA_CRM_BONUS)
                clsFuncoes.Informacao("Filial não utiliza CRM Bônus (parâmetro HABILITA_CRM_BONUS).");
            return HABILITA_CRM_BONUS;
        }

        private void IdentificaClienteAtalho()
        {
            Venda venda = new Venda(clsObjetos.CN);
            PDV_VD vd = new PDV_VD();
            if (!venda.VendaAberta(false) || !venda.getVendaAtual(ref vd))
            {
                clsFuncoes.Informacao("Não existe venda em andamento para identificar o consumidor.");
                return;
            }

            using (frmIdentificaConsumidor frm = new frmIdentificaConsumidor(ref vd, false))
            {
                frm.ShowDialog(this);
                if (frm.cd_cli_identificado > 0)
                    vd.cd_cli = frm.cd_cli_identificado;
            }
            // Without a CPF/CNPJ nothing is saved, and a customer code picked in the dialog is
            // dropped with the rest.
            if (string.IsNullOrEmpty(vd.cgc_cpf) || vd.cgc_cpf.ToLong() == 0)
                return;

            if (!GravaDadosVendaAtual(vd))
            {
                clsFuncoes.Critica("Não foi possível alterar venda.Falha na base de dados.");
                return;
            }
            // DadosVendaAtual and the label change only after the save succeeds, so the screen
            // never shows an unsaved customer.
            DadosVendaAtual = vd;
            lblInfoCli.Text = "CPF/CNPJ: " + vd.cgc_cpf.MascaraCNPJCPF();
        }

        private void AtivarGeracaoPontosDozt()
        {
            if (VerificaVendaAberta("a geração de pontos Dotz"))
                return;
            // Only possible between sales. Limpar sets it back to false, so the choice applies to
            // a single sale.
            IncentivaVendaDotz = !IncentivaVendaDotz;
            clsFuncoes.Informacao(IncentivaVendaDotz ? "Geração de pontos Dotz ativada para a próxima venda." : "Geração de pontos Dotz desativada.");
        }

        #endregion

        #region PBM

        /// <summary>
        /// Carrega na venda a autorização PBM (orçamento em clsObjetos.dsOrcamento). Devolve true
        /// quando a autorização não pôde ser carregada.
        /// </summary>
        private bool CarregaAutorizacaoPBM(clsOperTEF objOperTEF, bool booAdicionaMaisProdutos, bool ehListaEsperaPBMDelivery, ConvenioCorporativo convenioCorporativo)
        {
            // These are stored before any check, so they stay set even when loading fails.
            clsObjetos.objOperTEF = objOperTEF;
            AdicionaMaisProdutosVdPBM = booAdicionaMaisProdutos;
            vendaFuncionalConvenioCorporativo = convenioCorporativo != null && convenioCorporativo.VendaConvenioCorporativo;

            if (clsObjetos.dsOrcamento == null || clsObjetos.dsOrcamento.Tables[0].Rows.Count == 0)
            {
                // Venda Fidelize: aberta por frmAbrirVenda com o cliente já consultado, sem orçamento PBM.
                if (objOperTEF?.RespAutPBM.eTipoPBM == enumTpConv.Fidelize)
                    return !new Venda(clsObjetos.CN).VendaAberta(false);
                clsFuncoes.Advertencia("Autorização PBM não encontrada.");
                return true;
            }

            clsFuncoes.LogSistema("CarregaAutorizacaoPBM" + (ehListaEsperaPBMDelivery ? " (lista de espera PBM delivery)" : ""));
            CarregarOrcamento(clsObjetos.dsOrcamento.Tables[0].Rows[0]["tipo_pbm"].ToInt32());
            // Success is judged by whether a sale is open after the order is loaded.
            return !new Venda(clsObjetos.CN).VendaAberta(false);
        }

        private void CredencialPBM()
        {
            VendaPBM(true);
        }

        private void AutorizadorNewConcentradorPBM()
        {
            if (!clsParametros.ATIVAR_CONCENTRADOR_PBM_V2)
            {
                clsFuncoes.Informacao("Concentrador PBM não habilitado (parâmetro ATIVAR_CONCENTRADOR_PBM_V2).");
                return;
            }
            VendaPBM(false);
        }

        #endregion

        #region BELTARO PROMO

        private bool UsaBeltaroPromo()
        {
            // Created once and reused until Limpar sets it to null.
            if (USA_BELTARO_PROMO && BeltaroPromo == null)
                BeltaroPromo = new PDVNFCe.BeltaroPromo.clsDescontosPromo();
            return USA_BELTARO_PROMO;
        }

        private void ExibeSugestoes(bool exibeFinal)
        {
            if (UsaBeltaroPromo())
                BeltaroPromo.ExibeSugestoesPromo(this, exibeFinal);
        }

        /// <summary>
        /// Traz para a venda os vouchers Beltaro Promo do orçamento.
        /// </summary>
        private bool VerificaSeAplicouBeltaroPromo(bool importaVouchers, string cdOrc)
        {
            // An order code that parses to zero returns false without touching vouchers.
            if (!UsaBeltaroPromo() || cdOrc.ToLong() == 0)
                return false;

            bool aplicou = importaVouchers ? BeltaroPromo.ImportaVouchersOrcamento(cdOrc, Venda.lngCdVd) : BeltaroPromo.LeVouchersOrcamento(cdOrc, Venda.lngCdVd);
            if (aplicou)
            {
                lblVoucherBeltaroPromo.Text = "Voucher Beltaro Promo aplicado";
                lblVoucherBeltaroPromo.Visible = true;
            }
            return aplicou;
        }

        private void CadastrarCupomPromo()
        {
            Venda venda = new Venda(clsObjetos.CN);
            PDV_VD vd = new PDV_VD();
            // Vouchers are managed on a new instance using the total shown on screen; the
            // discounts are then applied through the BeltaroPromo field.
            new PDVNFCe.BeltaroPromo.clsDescontosPromo().GerenciaVouchers(this, lblTotVenda.Text.ToDouble());
            if (UsaBeltaroPromo())
                venda.SetBeltaroPromo(BeltaroPromo);
            if (venda.VendaAberta(false) && venda.getVendaAtual(ref vd))
            {
                venda.AplicaDescontosVenda(vd, this, false);
                MostraProdutos();
            }
        }

        private void FidelizaBeltaroPromo()
        {
            new PDVNFCe.BeltaroPromo.clsDescontosPromo().FidelizaBeltaroPromo(this);
        }

        /// <summary>
        /// Shift+P: venda de vale presente (cartão Beltaro Promo) em cupom não fiscal.
        /// </summary>
        private void VendaValePresente()
        {
            if (VerificaVendaAberta("a venda de vale presente"))
                return;

            string cartao = SolicitarProtocolo("Identificação do cartão vale presente", "Vale Presente");
            double valor = SolicitarProtocolo("Valor do vale presente", "Vale Presente").ToDouble();
            if (string.IsNullOrWhiteSpace(cartao) || valor <= 0)
                return;

            ValePresente vale = new ValePresente();
            // The card is checked before the coupon is opened, so an invalid card leaves nothing
            // to undo.
            var dadosCartao = vale.ConsultaCartao(cartao, false);
            if (dadosCartao.error)
            {
                clsFuncoes.Advertencia("Cartão vale presente inválido.");
                return;
            }

            vale.DadosCupomNaoFiscal.tp_cupom_nao_fiscal = enumTpCupomNaoFiscal.TpValePresente;
            vale.DadosCupomNaoFiscal.cd_cli = new Cliente(clsObjetos.CN).GetClienteConsFinal();
            if (!vale.AbreCNF(valor, true))
                return;

            using (frmFinalizaRecebimentos frm = new frmFinalizaRecebimentos(enumTpCupomNaoFiscal.TpValePresente, "Vale presente: " + cartao))
            {
                frm.ShowDialog(this);
                // The card is recharged only after the receipt is confirmed, and committed only if
                // the recharge succeeds. Otherwise the transaction is rolled back and any open
                // coupon is cancelled.
                if (frm.Confirmou && !vale.RecarregaCartao(cartao, valor, dadosCartao.type).error)
                {
                    vale.CommitTransaction();
                    vale.RegistraInformacoesValePresente(cartao, "");
                }
                else
                {
                    vale.RollbackTransaction();
                    if (vale.CupomNaoFiscalAberto())
                        vale.CancelaCNF();
                }
            }
            Limpar();
        }

        #endregion

        #region RECEBIMENTOS E PESQUISA

        private void RecebimentoFatura()
        {
            if (VerificaVendaAberta("o recebimento de fatura"))
                return;
            using (frmOpcaoFatura frm = new frmOpcaoFatura())
                frm.ShowDialog(this);
            Limpar();
        }

        private void RecargaCelular()
        {
            if (VerificaVendaAberta("a recarga de celular"))
                return;

            Recarga recarga = new Recarga();
            if (!recarga.AbreCupomNaoFiscalRecarga())
                return;
            if (clsParametros.RECARGA_CEL_WS)
            {
                clsObjetos.iRecarga = new WS.clsRecargaWS(ref lblDsProd);
                // The non-fiscal coupon control number serves as the coupon number for the
                // recharge.
                clsOperTEF objOperTEF = new clsOperTEF(this) { sNrCupom = CupomNaoFiscal.lngCdCtr.ToString(), sDataVenda = clsFuncoes.GetData(), sHoraVenda = clsFuncoes.GetHora() };
                if (!clsObjetos.iRecarga.EfetuaRecargaCelular(ref objOperTEF) || !recarga.AdicionaCupomNaoFiscalTEFRecarga(ref objOperTEF))
                {
                    recarga.CancelaRecarga();
                    Limpar();
                    return;
                }
            }
            using (frmFinalizaRecebimentos frm = new frmFinalizaRecebimentos(enumTpCupomNaoFiscal.TpRecbtoRecarga))
                frm.ShowDialog(this);
            // A recharge still pending after the receipt screen was not paid for, so it is
            // cancelled.
            if (recarga.VerificaRecargaPendente())
                recarga.CancelaRecarga();
            Limpar();
        }

        private void RecebimentoServicos()
        {
            if (VerificaVendaAberta("o recebimento de serviços"))
                return;
            if (!FILIAL_EMITE_RPS_PDV)
            {
                clsFuncoes.Informacao("Filial não emite RPS no PDV (parâmetro FILIAL_EMITE_RPS_PDV).");
                return;
            }
            using (frmReciboProvisorioServicos frm = new frmReciboProvisorioServicos())
                frm.ShowDialog(this);
            Limpar();
        }

        /// <summary>
        /// Ctrl+P: recebimento diverso (valor avulso) em cupom não fiscal.
        /// </summary>
        private void RecebimentoDiversos()
        {
            if (VerificaVendaAberta("o recebimento diverso"))
                return;

            double valor = SolicitarProtocolo("Valor do recebimento", "Recebimentos Diversos").ToDouble();
            if (valor <= 0)
                return;

            CupomNaoFiscal cupom = new CupomNaoFiscal(clsObjetos.CN);
            cupom.DadosCupomNaoFiscal.tp_cupom_nao_fiscal = enumTpCupomNaoFiscal.TpRecbtoDiversos;
            cupom.DadosCupomNaoFiscal.cd_cli = new Cliente(clsObjetos.CN).GetClienteConsFinal();
            if (!cupom.AbreCNF(valor))
                return;
            using (frmFinalizaRecebimentos frm = new frmFinalizaRecebimentos(enumTpCupomNaoFiscal.TpRecbtoDiversos))
                frm.ShowDialog(this);
            // A coupon still open after the dialog was not finalised, so it is cancelled.
            if (cupom.CupomNaoFiscalAberto())
                cupom.CancelaCNF();
            Limpar();
        }

        private bool VerificaPesquisaSatisfacaoSeJaFoiInserida()
        {
            // With the survey disabled this returns true, as if it were already answered, so it is
            // never asked.
            if (!clsParametros.PESQUISA_DE_SATISFACAO)
                return true;
            PDV_VD_PESQ_ATEND pesquisa = new PDV_VD_PESQ_ATEND { cd_emp = clsObjetos.intCdEmp, cd_filial = clsObjetos.intCdFilial, cd_vd = Venda.lngCdVd };
            return clsObjetos.CN.getReg<PDV_VD_PESQ_ATEND>(ref pesquisa, 0);
        }

        private void ChamarPesqSatisfacao()
        {
            using (frmPesquisaSatisfacao frm = new frmPesquisaSatisfacao())
                frm.ShowDialog(this);
        }

        #endregion
    }
}
