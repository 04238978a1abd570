/*
 * Turns the current sale's items into a discount-calculation request for the platform, sends it
 * through the resolved API controller and writes the result back onto the sale.
 * AplicaDescontosVenda drives the flow. It reads the items, and CriarProdutos builds one product
 * entry per item, looking up group and manufacturer with one query each.
 * CriarRequisicaoCalculoDescontos adds the active integration names and card BINs.
 * ExtrairInformacoesDesconto folds the response into one DescontoInfoDTO per EAN, and
 * ExtrairOportunidades turns it into a flat list of opportunities. The controller keeps the keys
 * of items already sent and the transaction id they belong to, so repeated calls on one instance
 * skip resending an unchanged sale. DescontoInfoDTO derives the discount amount and effective
 * percentage from its accumulated totals, using CustomRound2 for the two-decimal rounding.
 */
using PDVNFCe.ClassesBD;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.PlataformaBeltaro;
using PDVNFCe.PlataformaBeltaro.Controller;
using PDVNFCe.PlataformaBeltaro.Request;
using PDVNFCe.PlataformaBeltaro.Response;
using PDVNFCe.Conexao;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
namespace PDVNFCe.PlataformaBeltaro.Controller
{
    public class PlataformaBeltaroDadosVendaController
    {
        private readonly clsDBConexao _conexaoDB;
        /// <summary>
        /// Keys of the form "{cd_barras}_{cd_it}" for items already sent in the current
        /// transaction; CriarProdutos reads and fills it, and AplicaDescontosVenda clears it when
        /// the transaction id changes.
        /// </summary>
        public HashSet<string> itensJaIntegrados { get; set; } = new HashSet<string>();
        /// <summary>
        /// Transaction id of the sale whose items are recorded in itensJaIntegrados; it starts
        /// null, so the first sale with a non-null id clears the set.
        /// </summary>
        private string _transacaoAtual;

        public PlataformaBeltaroDadosVendaController()
        {
            _conexaoDB = new clsDBConexao();

            // The connection is opened with argument 1; a failure is only logged, so the
            // controller is still constructed.
            if (!clsDBInteracao.AbreConexao(ref _conexaoDB, 1))
            {
                clsFuncoes.LogSistema("PlataformaBeltaro: Falha ao conectar na base de dados do pdv.");
            }
        }

        public CalcularDescontosRequest CriarRequisicaoCalculoDescontos(
            string transacaoErp,
            List<ProdutoRequest> produtos,
            List<string> bins = null)
        {
            // An empty transaction id is an error, while a null or empty product list yields null,
            // which AplicaDescontosVenda treats as nothing to send.
            if (string.IsNullOrEmpty(transacaoErp))
                throw new ArgumentException("TransacaoErp é obrigatório", nameof(transacaoErp));

            if (produtos == null || !produtos.Any())
            {
                return null;
            }

            // Every active integration's name is sent upper-cased in Habilitadas, e.g. "Abc" goes
            // out as "ABC".
            var integracao = PlataformaBeltaroManager.Resolver<PlataformaBeltaroApiController>().ObterIntegracoesAtivas();

            List<string> habilitadas = new List<string>();
            foreach (var item in integracao)
            {
                habilitadas.Add(item.Nome.ToUpper());
            }

            var request = new CalcularDescontosRequest
            {
                TransacaoErp = transacaoErp,
                Integracoes = new IntegracoesRequest
                {
                    Habilitadas = habilitadas
                },
                Produtos = produtos
            };

            // Bins is assigned only when there is at least one, so an empty or null list leaves
            // the property as CalcularDescontosRequest initialises it.
            if (bins != null && bins.Any())
            {
                request.Bins = bins;
            }

            return request;
        }

        public List<ProdutoRequest> CriarProdutos(List<PDV_VD_IT> listItem)
        {
            // listItem must not be null. The result is an empty list when every item's key is
            // already recorded, which makes CriarRequisicaoCalculoDescontos return null.
            var produtos = new List<ProdutoRequest>(listItem.Count);

            bool temItensParaIntegrar = listItem.Any(w => !itensJaIntegrados
                .Contains($"{w.cd_barras}_{w.cd_it}"));

            // If even one item is new, the loop below sends all items again, not only the new
            // ones, and records every key.
            if (!temItensParaIntegrar)
                return produtos;

            foreach (var item in listItem)
            {
                // Busca departamento e fabricante do produto
                var departamentoFabricante = RetornaGrupoAndFabricante(item.cd_prod);

                var produtoRequest = new ProdutoRequest
                {
                    Ean = clsFuncoes.RemoverZerosEsquerda(item.cd_barras),
                    Quantidade = item.qt_it.ToInt32(),
                    ValorUnitarioBruto = item.vlr_it.ToDecimal(),
                    PercentualErp = item.tx_desc.ToDecimal(),
                    Grupo = departamentoFabricante?.Item1 ?? "",
                    Fabricante = departamentoFabricante?.Item2 ?? ""
                };

                produtos.Add(produtoRequest);
                itensJaIntegrados.Add($"{item.cd_barras}_{item.cd_it}");
            }

            return produtos;
        }

        /// <summary>
        /// Sends the sale's items (and the card BINs stored for it) to the platform and applies,
        /// as the item's percent discount, each promotion that beats the program's own price. A
        /// failure is logged and leaves the items as they are.
        /// </summary>
        public Dictionary<string, DescontoInfoDTO> AplicaDescontosVenda(PDV_VD dadosVenda, ref List<OportunidadeInfoDTO> oportunidades)
        {
            var descontos = new Dictionary<string, DescontoInfoDTO>();
            try
            {
                // A new sale (new transaction id) sends its items again.
                if (dadosVenda.uid_plataforma_beltaro != _transacaoAtual)
                    LimparHistoricoIntegracao();
                // Recorded before the request is built, so items marked by CriarProdutos count as
                // sent for this transaction even if the API call then fails; they are sent again
                // only when a new item appears or the id changes.
                _transacaoAtual = dadosVenda.uid_plataforma_beltaro;
                // Only items with status stNormal are read, so only those are priced and updated.
                var venda = new Venda(clsObjetos.CN);
                var itens = venda.ObtenhaListaDeItensDaVenda(clsObjetos.intCdEmp, clsObjetos.intCdFilial, dadosVenda.cd_vd, enumStProdVd.stNormal, "");
                var request = CriarRequisicaoCalculoDescontos(dadosVenda.uid_plataforma_beltaro, CriarProdutos(itens), venda.ObterBinsGravadosVenda(dadosVenda.cd_vd));
                // Null means there is nothing to send (empty sale or all items already sent); the
                // caller's oportunidades list is left as it was.
                if (request == null)
                    return descontos;

                var response = PlataformaBeltaroManager.Resolver<PlataformaBeltaroApiController>().CalcularDescontos(request);
                descontos = ExtrairInformacoesDesconto(response);
                // oportunidades is replaced only after a response arrives; on an early return or
                // an exception the caller keeps its own list.
                oportunidades = ExtrairOportunidades(response);
                for (int i = 0; i < itens.Count; i++)
                {
                    var item = itens[i];
                    // Skips items with no entry for their EAN, with no discount, or where the
                    // program's own price was better. Sale lines sharing an EAN share one
                    // DescontoInfoDTO, so each receives the same percentage and the same amount,
                    // computed over the EAN's summed quantity.
                    if (!descontos.TryGetValue(clsFuncoes.RemoverZerosEsquerda(item.cd_barras), out DescontoInfoDTO desconto) || !desconto.TemDesconto || desconto.DescontoIxledorMelhor)
                        continue;
                    // The name is set on the DTO that the returned dictionary holds, so the caller
                    // receives it too.
                    desconto.NomeProduto = item.ds_prod_vd;
                    // Percentage and amount come from the DTO's computed properties, which also
                    // round ValorTotalComDesconto in place when first read.
                    venda.AtualizaDescontoDoItem(ref item, item.qt_it, 0, item.vlr_it, (double)desconto.PercentualDescontoEfetivo, (double)desconto.ValorDesconto,
                        enumTipoDesconto.TipoDescontoPromocao.GetHashCode(), 0);
                }
                // The whole list is persisted, including the items the loop skipped.
                venda.PersisteProdutosAlterados(itens, true);
                venda.GravaDescintegracaoBeltaro(itens, descontos);
            }
            catch (Exception ex)
            {
                // Any failure, from the item read through persistence, is logged with its
                // innermost message. The method then returns whatever descontos held, which is
                // empty if the failure came before extraction.
                clsFuncoes.LogSistema("PlataformaBeltaro: descontos não calculados - " + ex.GetBaseException().Message);
            }
            return descontos;
        }

        public void LimparHistoricoIntegracao()
        {
            // After this, the next CriarProdutos call sends every item.
            itensJaIntegrados.Clear();
        }

        public List<OportunidadeInfoDTO> ExtrairOportunidades(CalcularDescontosResponse response)
        {
            // Builds one OportunidadeInfoDTO per opportunity of every result, tagged with that
            // result's EAN; a null response or result list gives an empty list, and NomeProduto is
            // left empty.
            var retorno = new List<OportunidadeInfoDTO>();

            if (response?.Resultados == null)
                return retorno;

            foreach (var resultado in response.Resultados)
            {
                if (resultado.Oportunidades == null || !resultado.Oportunidades.Any())
                    continue;

                foreach (var oport in resultado.Oportunidades)
                {
                    var oportunidade = new OportunidadeInfoDTO
                    {
                        Ean = resultado.Ean,
                        NomeProduto = string.Empty,
                        ValorUnitarioLiq = oport.ValorUnitarioLiq,
                        ValorTotal = oport.ValorTotal,
                        DescontoFixo = oport.DescontoFixo,
                        PercentualDesconto = oport.PercentualDesconto,
                        PrecoFixo = oport.PrecoFixo,
                        PagarQuantidade = oport.PagarQuantidade
                    };

                    // Extrair promoção
                    if (oport.Promocao != null)
                    {
                        oportunidade.TituloPromocao = oport.Promocao.Titulo;
                        oportunidade.DescricaoPromocao = oport.Promocao.Descricao;
                        oportunidade.TipoPromocao = oport.Promocao.TipoPromocao;
                        oportunidade.IntegracaoPromocaoId = oport.Promocao.IntegracaoPromocaoId;
                        oportunidade.Integracao = oport.Promocao.Integracao;
                    }

                    // Extrair condições
                    if (oport.Condicoes != null)
                    {
                        oportunidade.DescricaoCondicao = oport.Condicoes.Descricao;

                        // Produtos condição (benefícios)
                        if (oport.Condicoes.Itens != null && oport.Condicoes.Itens.Any())
                        {
                            // Only the first condition item feeds QuantidadeRequerida and
                            // ProdutosBeneficios.
                            var itemCondicao = oport.Condicoes.Itens.First();
                            oportunidade.QuantidadeRequerida = itemCondicao.Quantidade;
                            oportunidade.ProdutosBeneficios = itemCondicao.Produtos;
                        }

                        // Brindes grátis
                        if (oport.Condicoes.Beneficios != null && oport.Condicoes.Beneficios.Any())
                        {
                            var brinde = oport.Condicoes.Beneficios.First();
                            // When both condition items and gifts exist, the gift quantity
                            // overwrites the QuantidadeRequerida set just above.
                            oportunidade.QuantidadeRequerida = brinde.Quantidade;
                            oportunidade.ProdutosBrindes = brinde.Produtos;
                        }

                        // Forma de pagamento
                        if (oport.Condicoes.FormaPagamento != null && oport.Condicoes.FormaPagamento.Any())
                        {
                            // The first payment form fills the single required-payment fields,
                            // while the loop below copies every form into FormasPagamento.
                            var formaPagamento = oport.Condicoes.FormaPagamento.First();
                            oportunidade.TipoPagamentoRequerido = formaPagamento.TipoPagamento;
                            oportunidade.DescricaoPagamento = formaPagamento.Descricao;

                            // BINs are trimmed, filtered by length and deduplicated; a null list
                            // becomes an empty one.
                            oportunidade.BinsRequeridos = formaPagamento.Bins?
                                .Select(bin => bin.Trim())
                                .Where(bin => bin.Length != 8)
                                .Distinct()
                                .ToList() ?? new List<string>();

                            foreach (var op in oport.Condicoes.FormaPagamento)
                            {
                                oportunidade.FormasPagamento.Add(new FormaPagamentoInfoDTO
                                {
                                    TipoPagamento = op.TipoPagamento,
                                    Descricao = op.Descricao,
                                    CodigoMoeda = op.CodigoMoeda,
                                    Bins = op.Bins?
                                        .Select(bin => bin.Trim())
                                        .Where(bin => bin.Length != 8)
                                        .Distinct()
                                        .ToList() ?? new List<string>(),
                                    Selecionado = false
                                });
                            }
                        }
                    }

                    retorno.Add(oportunidade);
                }
            }

            return retorno;
        }

        public Dictionary<string, DescontoInfoDTO> ExtrairInformacoesDesconto(CalcularDescontosResponse response)
        {
            // Merges results by EAN, so several result lines for one EAN add into one DTO:
            // QuantidadeOriginal sums every line, QuantidadeAut only the lines whose promotion is
            // applied. Only the first suggested integration of each result is considered.
            var descontosPorEan = new Dictionary<string, DescontoInfoDTO>();

            if (response?.Resultados == null) return descontosPorEan;

            foreach (var resultado in response.Resultados)
            {
                bool temIntegracao = resultado.SugeridoIntegracoes?.Any() ?? false;

                if (!descontosPorEan.TryGetValue(resultado.Ean, out var descontoInfo))
                {
                    // Gross unit price and ERP total come from the first result seen for the EAN;
                    // later lines with the same EAN do not change them.
                    descontoInfo = new DescontoInfoDTO
                    {
                        Ean = resultado.Ean,
                        QuantidadeOriginal = 0,
                        QuantidadeAut = 0,
                        ValorUnitarioBrutoOriginal = resultado.ValorUnitarioBruto,
                        ValorTotalSugeridoErp = resultado.SugeridoErp.ValorTotal,
                        TemDesconto = false,
                        ValorTotalComDesconto = 0
                    };
                    descontosPorEan[resultado.Ean] = descontoInfo;
                }

                descontoInfo.QuantidadeOriginal += resultado.Quantidade;

                if (temIntegracao)
                {
                    var sugIntegracao = resultado.SugeridoIntegracoes.First();

                    // Comparar valor unitário líquido
                    decimal valorErpLiquido = resultado.SugeridoErp?.ValorUnitarioLiq ?? 0;
                    decimal valorIntegracaoLiquido = sugIntegracao.ValorUnitarioLiq;

                    // Se ERP tem preço melhor, NÃO aplicar benefício
                    bool ignorarPromocao = valorErpLiquido < valorIntegracaoLiquido;

                    // Equal prices apply the promotion. For example, ERP net 4.50 against
                    // integration 4.80 ignores it, and 4.80 against 4.50 applies it.
                    if (ignorarPromocao)
                    {
                        // The entry is marked as discounted but also flagged
                        // DescontoIxledorMelhor, which AplicaDescontosVenda skips. The ERP total
                        // and the platform's rounded total are kept side by side for comparison.
                        descontoInfo.TemDesconto = true;
                        descontoInfo.DescontoIxledorMelhor = true;

                        descontoInfo.ValorTotalComDesconto += resultado.SugeridoErp?.ValorTotal ?? 0;
                        // Overwritten by each line, so the last line for the EAN sets the unit
                        // value.
                        descontoInfo.ValorUnitarioComDesconto = resultado.SugeridoErp?.ValorUnitarioLiq ?? 0;

                        descontoInfo.ValorTotalLiqIxledorAnterior += resultado.SugeridoErp?.ValorTotal ?? 0;
                        descontoInfo.ValorTotalLiqPlataformaBeltaro += DescontoInfoDTO.CustomRound2(sugIntegracao.ValorTotal);
                    }
                    else
                    {
                        descontoInfo.TemDesconto = true;

                        // Acumular valores com desconto
                        descontoInfo.ValorTotalComDesconto += sugIntegracao.ValorTotal;
                        descontoInfo.ValorTotalItemComDesconto += DescontoInfoDTO.CustomRound2(sugIntegracao.ValorTotal);
                        // Overwritten per line, so the last applied line for the EAN wins.
                        descontoInfo.ValorUnitarioComDesconto = sugIntegracao.ValorUnitarioLiq;

                        // Definir tipo de desconto (pega da última integração aplicada)
                        descontoInfo.PercentualDesconto = sugIntegracao.PercentualDesconto;
                        descontoInfo.PrecoFixo = sugIntegracao.PrecoFixo;
                        descontoInfo.DescontoFixo = sugIntegracao.DescontoFixo;

                        //se ignorar a promocao nao soma a quantidade e pagar quantidade
                        descontoInfo.QuantidadeAut += resultado.Quantidade;
                        // Paid units sum across applied lines, with a missing value counted as 0;
                        // e.g. lines paying 2 and 1 give 3.
                        descontoInfo.PagarQuantidade = (descontoInfo.PagarQuantidade ?? 0) + (sugIntegracao.PagarQuantidade ?? 0);

                        // Informações da promoção
                        if (sugIntegracao.Promocao != null)
                        {
                            descontoInfo.IntegracaoPromocaoId = sugIntegracao.Promocao.IntegracaoPromocaoId;
                            descontoInfo.TituloPromocao = sugIntegracao.Promocao.Titulo;
                            descontoInfo.DescricaoPromocao = sugIntegracao.Promocao.Descricao;
                            descontoInfo.TipoPromocao = sugIntegracao.Promocao.TipoPromocao;
                            descontoInfo.Integracao = sugIntegracao.Promocao.Integracao;
                            descontoInfo.ChaveCancelamento = sugIntegracao.Promocao.ChaveCancelamento;
                        }
                    }
                }
                else
                {
                    // SE NÃO TIVER DESCONTO:
                    // ValorTotalComDesconto = acumula do ERP (será igual ao original)
                    if(descontoInfo.TipoPromocao != "PRECO_FIXO")
                    {
                        // Once a PRECO_FIXO promotion is recorded for this EAN, the ERP total is
                        // no longer added, because ValorDesconto and PercentualDescontoEfetivo
                        // already add the units beyond PagarQuantidade at the gross price.
                        descontoInfo.ValorTotalComDesconto += resultado.SugeridoErp.ValorTotal;
                    }
                }
            }

            return descontosPorEan;
        }

        /// <summary>
        /// NOVO: Retorna Tuple (Departamento, Fabricante) em uma única query
        /// </summary>
        private Tuple<string, string> RetornaGrupoAndFabricante(long cdProd)
        {
            // The inner joins mean a product lacking a merchandise line or a manufacturer gives no
            // row and so a null result; with several rows only the first is used.
            StringBuilder sb1 = new StringBuilder();
            DataSet dsItem = new DataSet();

            sb1.Append($@"
                            SELECT
                                LINHA.DS_ARV_MERC_LINHA AS GRUPO,
                                FAB.NM_FABRIC AS FABRICANTE
                            FROM
                                EST_PROD_EST_ARV_MERCADOLOGICA ARV
                            INNER JOIN EST_ARV_MERC_LINHA AS LINHA
                                ON ARV.CD_EMP = LINHA.CD_EMP
                                AND ARV.CD_ARV_MERC_LINHA = LINHA.CD_ARV_MERC_LINHA
                            INNER JOIN EST_PROD AS EP
                                ON ARV.CD_PROD = EP.CD_PROD
                            INNER JOIN EST_PROD_FABRIC AS FAB
                                ON EP.CD_FABRIC = FAB.CD_FABRIC
                            WHERE
                                ARV.CD_PROD = {cdProd}");

            // A failed query is logged and returns null, and an empty result returns null without
            // logging.
            if (!clsObjetos.CN.getReg(ref dsItem, sb1, 1))
            {
                clsFuncoes.LogSistema("Dados da venda não encontrados para Confirmação de exclusão de itens integrados ao Crm BÔNUS!");
                return null;
            }

            if (dsItem.Tables.Count == 0 || dsItem.Tables[0].Rows.Count == 0)
                return null;

            DataRow dr = dsItem.Tables[0].Rows[0];

            string grupo = dr["GRUPO"].ToString();
            string fabricante = dr["FABRICANTE"].ToString();

            return Tuple.Create(grupo, fabricante);
        }
    }

    /// <summary>
    /// DTO para informações de desconto por EAN
    /// </summary>
    public class DescontoInfoDTO
    {
        public string Ean { get; set; }
        public string NomeProduto { get; set; }
        public string Fabricante { get; set; }

        // Quantidade sugerida pelo ERP
        public int QuantidadeOriginal { get; set; }
        /// <summary>
        /// Sum of quantities from result lines whose promotion was applied; lines where the
        /// program's price won are not counted.
        /// </summary>
        public int QuantidadeAut { get; set; }

        // Valores originais
        public decimal ValorUnitarioBrutoOriginal { get; set; }

        // Resultados do desconto
        public bool TemDesconto { get; set; }
        /// <summary>
        /// Set when the program's own net unit price was lower than the platform's;
        /// AplicaDescontosVenda skips such entries even though TemDesconto is true.
        /// </summary>
        public bool DescontoIxledorMelhor { get; set; }
        // Espelho dos campos sugeridosIntegracoes
        public decimal ValorUnitarioComDesconto { get; set; }
        /// <summary>
        /// Sum of applied promotion totals, or ERP totals for lines without a promotion; rounded in
        /// place by CustomRound2 whenever ValorDesconto or PercentualDescontoEfetivo is read.
        /// </summary>
        public decimal ValorTotalComDesconto { get; set; }
        public decimal ValorTotalItemComDesconto { get; set; }
        public decimal ValorTotalSugeridoErp { get; set; } // soh grava para usar como referencia e saber o desconto do ERP em caso de preco fixo

        // Tipo de desconto aplicado
        public decimal? PercentualDesconto { get; set; }
        public decimal? PrecoFixo { get; set; }
        public decimal? DescontoFixo { get; set; }
        /// <summary>
        /// Summed paid units across applied lines; when null, the discount properties treat all of
        /// QuantidadeOriginal as paid.
        /// </summary>
        public int? PagarQuantidade { get; set; }

        // Informações da promoção aplicada
        public string IntegracaoPromocaoId { get; set; }
        public string TituloPromocao { get; set; }
        public string DescricaoPromocao { get; set; }
        public string TipoPromocao { get; set; }
        public string Integracao { get; set; }
        public string ChaveCancelamento { get; set; }

        /// <summary>
        /// Totals kept only when the program's price won: its own ERP totals against the platform's
        /// rounded totals.
        /// </summary>
        public decimal ValorTotalLiqIxledorAnterior { get; set; }
        public decimal ValorTotalLiqPlataformaBeltaro { get; set; }

        /// <summary>
        /// Discount in currency over the EAN's whole quantity: gross total minus the rounded
        /// discounted total, never below 0, and 0 when TemDesconto is false. Example: 3 units at
        /// 5.10 (15.30), PRECO_FIXO, PagarQuantidade 2 and ValorTotalComDesconto 8.00 give 8.00 +
        /// 5.10 = 13.10, so the discount is 2.20.
        /// </summary>
        public decimal ValorDesconto
        {
            get
            {
                if (!TemDesconto)
                    return 0;

                int qtdOriginal = this.QuantidadeOriginal; // ex: 3
                int qtdUsada = PagarQuantidade ?? this.QuantidadeOriginal; // ex: 2 ou 1
                decimal valorUnitario = this.ValorUnitarioBrutoOriginal; // ex: 5.10

                decimal valorTotalOriginal = qtdOriginal * valorUnitario; // 3 × 5.10 = 15.30

                // 🔑 NOVO: Aplicar arredondamento no ValorTotalComDesconto antes de somar
                this.ValorTotalComDesconto = CustomRound2(this.ValorTotalComDesconto);
                decimal valorTotalComDesconto = this.ValorTotalComDesconto;

                // Se for PRECO_FIXO e tem item sem promo, somar ele no total
                if (TipoPromocao == "PRECO_FIXO")
                {
                    if (qtdOriginal > qtdUsada)
                    {
                        int qtdSemPromo = qtdOriginal - qtdUsada;
                        valorTotalComDesconto += qtdSemPromo * valorUnitario;
                    }
                }

                // Desconto = Valor Inicial - Total com desconto
                return Math.Max(0, valorTotalOriginal - valorTotalComDesconto);
            }
        }

        /// <summary>
        /// The same reduction as ValorDesconto, expressed as an unrounded percentage of the gross
        /// total. With the 2.20 off 15.30 example it gives about 14.38.
        /// </summary>
        public decimal PercentualDescontoEfetivo
        {
            get
            {
                // A zero price or zero quantity returns 0, which also keeps the division below
                // from dividing by zero.
                if (!TemDesconto || ValorUnitarioBrutoOriginal <= 0 || QuantidadeOriginal <= 0)
                    return 0;

                int qtdOriginal = this.QuantidadeOriginal; // ex: 3
                int qtdUsada = PagarQuantidade ?? this.QuantidadeOriginal; // ex: 2 ou 1
                decimal valorUnitario = this.ValorUnitarioBrutoOriginal; // ex: 5.10

                decimal valorTotalOriginal = qtdOriginal * valorUnitario; // 3 × 5.10 = 15.30

                // 🔑 NOVO: Aplicar arredondamento no ValorTotalComDesconto antes de somar
                this.ValorTotalComDesconto = CustomRound2(this.ValorTotalComDesconto);
                decimal valorTotalComDesconto = this.ValorTotalComDesconto;

                // Se for PRECO_FIXO e tem item sem promo, somar eles no total
                if (TipoPromocao == "PRECO_FIXO")
                {
                    if (qtdOriginal > qtdUsada)
                    {
                        int qtdSemPromo = qtdOriginal - qtdUsada;
                        valorTotalComDesconto += qtdSemPromo * valorUnitario;
                    }
                }

                // Desconto em R$
                decimal descontoEmReais = valorTotalOriginal - valorTotalComDesconto;

                // Percentual = (Desconto / Valor Total Original) × 100
                if (valorTotalOriginal <= 0)
                    return 0;

                decimal percentual = (descontoEmReais / valorTotalOriginal) * 100m;

                return percentual;
            }
        }

        /// <summary>
        /// Rounds to two decimals by truncating, then adds 0.01 only when the third decimal is 6 or
        /// more. It works on the absolute value and restores the sign, so 1.235 gives 1.23, 1.236
        /// gives 1.24 and -1.236 gives -1.24. Digits after the third are ignored, so 1.2359 gives
        /// 1.23.
        /// </summary>
        public static decimal CustomRound2(decimal value)
        {
            // Determinar o sinal
            decimal sign = Math.Sign(value);
            decimal absValue = Math.Abs(value);

            // ticks holds the value in thousandths, so its last digit is the third decimal.
            long ticks = (long)Math.Floor(absValue * 1000.0m + 0.000000001m);

            int thirdDigit = (int)(ticks % 10);

            decimal result = Math.Floor(absValue * 100.0m) / 100.0m;

            if (thirdDigit >= 6)
            {
                result += 0.01m;
            }

            return sign * result;
        }
    }

    /// <summary>
    /// DTO para informações de oportunidade
    /// </summary>
    public class OportunidadeInfoDTO
    {
        // Identificação
        public string Ean { get; set; }
        public string NomeProduto { get; set; }

        // Informações da promoção
        public string TituloPromocao { get; set; }
        public string DescricaoPromocao { get; set; }
        public string DescricaoCondicao { get; set; }

        // Condições para atingir o benefício
        public int QuantidadeRequerida { get; set; }
        public string TipoPagamentoRequerido { get; set; }
        public string DescricaoPagamento { get; set; }
        public List<string> BinsRequeridos { get; set; }

        // Benefício que será ganho
        public decimal? DescontoFixo { get; set; }
        public decimal? PercentualDesconto { get; set; }
        public decimal? PrecoFixo { get; set; }
        public int? PagarQuantidade { get; set; }
        public decimal ValorUnitarioLiq { get; set; }
        public decimal ValorTotal { get; set; }

        // Tipo da oportunidade
        public string TipoPromocao { get; set; }
        public string IntegracaoPromocaoId { get; set; }
        public string Integracao { get; set; }

        // Produtos sugeridos
        public List<ProdutoCondicaoResponse> ProdutosBeneficios { get; set; }
        public List<ProdutoCondicaoResponse> ProdutosBrindes { get; set; }

        // Formas de pagamento aceitas
        public List<FormaPagamentoInfoDTO> FormasPagamento { get; set; }

        /// <summary>
        /// Collections start empty so ExtrairOportunidades can add to FormasPagamento directly and
        /// readers need not check for null.
        /// </summary>
        public OportunidadeInfoDTO()
        {
            BinsRequeridos = new List<string>();
            ProdutosBeneficios = new List<ProdutoCondicaoResponse>();
            ProdutosBrindes = new List<ProdutoCondicaoResponse>();
            FormasPagamento = new List<FormaPagamentoInfoDTO>();
        }

        /// <summary>
        /// Monta descrição resumida da oportunidade
        /// </summary>
        public string DescricaoResumida
        {
            // DescontoFixo takes precedence over PercentualDesconto, and a missing or zero value
            // adds nothing. E.g. DescontoFixo 2 appends " - Desconto de R$ " plus 2 formatted with
            // N2 after the title.
            get
            {
                var sb = new System.Text.StringBuilder();

                if (!string.IsNullOrEmpty(TituloPromocao))
                    sb.Append(TituloPromocao);

                // PRIORIDADE 1 — primeiro DescontoFixo
                if (DescontoFixo.HasValue && DescontoFixo.Value > 0)
                    sb.Append($" - Desconto de R$ {DescontoFixo.Value:N2}");
                // PRIORIDADE 2 — se não tiver, PercentualDesconto
                else if (PercentualDesconto.HasValue && PercentualDesconto.Value > 0)
                    sb.Append($" - Desconto de {PercentualDesconto.Value:N2}%");

                return sb.ToString();
            }
        }

        /// <summary>
        /// Monta descrição do benefício
        /// </summary>
        public string DescricaoBeneficio
        {
            get
            {
                // Falls back from the condition text to the promotion text to a fixed message only
                // when values are null; an empty string is returned as is.
                return DescricaoCondicao ?? DescricaoPromocao ?? "Benefício disponível";
            }
        }
    }

    /// <summary>
    /// Informações de forma de pagamento para oportunidades
    /// </summary>
    public class FormaPagamentoInfoDTO
    {
        public string TipoPagamento { get; set; }
        public string Descricao { get; set; }
        public string CodigoMoeda { get; set; }
        public List<string> Bins { get; set; }
        public bool Selecionado { get; set; }

        public FormaPagamentoInfoDTO()
        {
            Bins = new List<string>();
            Selecionado = false;
        }

        public string TipoPagamentoFormatado
        {
            get
            {
                if (string.IsNullOrEmpty(TipoPagamento))
                    return "-";

                // The comparison ignores case through ToUpper; an unknown type is shown as
                // received.
                switch (TipoPagamento.ToUpper())
                {
                    case "CARTAO_CREDITO":
                        return "Cartão de Crédito";
                    case "CARTAO_DEBITO":
                        return "Cartão de Débito";
                    case "VALE":
                        return "Vale";
                    default:
                        return TipoPagamento;
                }
            }
        }
    }
}
