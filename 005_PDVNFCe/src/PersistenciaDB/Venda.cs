/*
 * Applies loyalty, partner and campaign discounts to the items of the current sale, and keeps the
 * per-sale card BIN and discount records of the Beltaro integration. Each Valida* method lists the
 * sale's normal items and passes each one to an Aplica* method. That method asks an external
 * engine (BemMais, Reshop, CresceVendas, Propz) or a database function for a discount and writes
 * it through AtualizaDescontoDoItem; items reported back are gathered in ItensVendaAlterados. The
 * partner path passes the current item through the DadosVendaItem field rather than a parameter,
 * so its query must be built and applied for the same item in sequence. The BIN methods work on
 * pdv_vd_beltaro_integracao_bins: SincronizarBinsBeltaro replaces a sale's list, the TEF
 * validators compare a card's first six digits against it and store its last four, and the removal
 * methods clear it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using zalneLio;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Conexao;
using PDVNFCe.Convenio;
using PDVNFCe.Fidelidade;
using PDVNFCe.Forms;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB.Produtos;
using PDVNFCe.PlataformaBeltaro.Controller;
using Tulpep.NotificationWindow;

namespace PDVNFCe.PersistenciaDB
{
    public partial class Venda
    {
        /// <summary>
        /// Applies the BemMais loyalty price or rate to one item when the customer has BemMais and
        /// the loyalty object reports a better discount for the item's merchandise tree. It returns
        /// true whenever such a discount was reported, even if the item ends up unchanged.
        /// </summary>
        private bool AplicaDescontoBemMais(ref PDV_VD_IT produtoVenda)
        {
            var aplicadoDesconto = false;
            if (BemMaisFidelidade != null)
            {
                clsFuncoes.LogSistema($"BemMaisFidelidade.ClientePossuiBemMais:{BemMaisFidelidade.ClientePossuiBemMais}");
                if (BemMaisFidelidade.ClientePossuiBemMais)
                {
                    var arvMercProduto =
                        Produto.BuscaArvMercPorProduto(produtoVenda.cd_prod.ToLong(), _CnDB);
                    // The current net unit price is derived from the line: vlr_liq_it 9.00 and
                    // qt_it 2 give 4.50. Both desconto and precoBemMais start from the item's
                    // current values, so the loyalty call can overwrite either one through ref.
                    var precoAnterior = Math.Round(((produtoVenda.vlr_liq_it)/produtoVenda.qt_it), 2);
                    var desconto = produtoVenda.tx_desc;
                    var precoBemMais = precoAnterior;
                    // ExisteMelhorDescontoParaProduto may change the rate, the unit price, or
                    // both; the branches below decide which of the two drives the update.
                    if (BemMaisFidelidade.ExisteMelhorDescontoParaProduto(arvMercProduto, ref desconto, ref precoBemMais))
                    {
                        clsFuncoes.LogSistema("Alterado a taxa de desconto. Aplicando desconto FIDELIDADE BEM MAIS");

                        clsFuncoes.LogSistema("Preço Unitário Anterior: " + precoAnterior);
                        clsFuncoes.LogSistema("Preço Unitário Novo    : " + precoBemMais);

                        clsFuncoes.LogSistema("Desconto Anterior (%)  : " + produtoVenda.tx_desc);
                        clsFuncoes.LogSistema("Desconto Novo     (%)  : " + desconto);

                        clsFuncoes.LogSistema($"Tipo Desconto Anterior : " +
                                              (enumTipoDesconto)produtoVenda.tipo_desconto);
                        clsFuncoes.LogSistema(
                            $"Tipo Desconto Novo     : " + enumTipoDesconto.TipoDescontoFidelidade);
                        var valorTotalDesconto = 0d;
                        // An unchanged price means the engine answered with a rate. The new line
                        // total then comes from CalculaValorDesconto, and only when the new rate
                        // is above the item's current tx_desc.
                        if (precoBemMais == precoAnterior)
                        {
                            if (produtoVenda.tx_desc < desconto)
                            {
                                valorTotalDesconto = Math.Round(CalculaValorDesconto(produtoVenda.qt_it,
                                    produtoVenda.vlr_it, desconto), 2);
                                // From here on, precoBemMais is only used for the log line that
                                // follows.
                                precoBemMais = Math.Round(produtoVenda.vlr_it - valorTotalDesconto, 2);
                                clsFuncoes.LogSistema("Novo preço calculado   : " + precoBemMais);
                            }
                        }
                        else if (precoBemMais < precoAnterior)
                        {
                            // A lower price with an unchanged rate means the engine answered with
                            // a price, and the discount is rebuilt from it. With vlr_it 5.00,
                            // precoBemMais 4.00 and qt_it 3, the rounded unit difference 1.00
                            // times 3 gives 3.00, and the rate is 1.00 / 5.00 × 100 = 20.
                            if (produtoVenda.tx_desc == desconto)
                            {
                                valorTotalDesconto = (Math.Round(produtoVenda.vlr_it - precoBemMais, 2)) * produtoVenda.qt_it;
                                desconto = Math.Round((produtoVenda.vlr_it - precoBemMais) / produtoVenda.vlr_it * 100, 2);
                                clsFuncoes.LogSistema("Novo desconto calculado: " + desconto);
                            }
                        }
                        
                        clsFuncoes.LogSistema("Valor Desconto Anterior: " + produtoVenda.vlr_desc_it);
                        clsFuncoes.LogSistema("Valor Desconto Novo    : " + valorTotalDesconto);
                        
                        // If neither branch above matched, the item keeps its current discount.
                        if (valorTotalDesconto > 0)
                            AtualizaDescontoDoItem(ref produtoVenda, produtoVenda.qt_it, produtoVenda.vl_desc_oferta,
                                produtoVenda.vlr_it, desconto,
                                valorTotalDesconto, enumTipoDesconto.TipoDescontoFidelidade.GetHashCode(), 0);

                        aplicadoDesconto = true;
                    }
                }
            }
            return aplicadoDesconto;
        }

        /// <summary>
        /// Runs the Reshop check over every normal-status item of the sale. Each item for which
        /// AplicaDescontoReshop returned true goes into ItensVendaAlterados, including items whose
        /// discount was not raised.
        /// </summary>
        private void ValidaDescontosReshop(PDV_VD DadosVenda)
        {
            var itensVenda = ObtenhaListaDeItensDaVenda(clsObjetos.intCdEmp, clsObjetos.intCdFilial,
                DadosVenda.cd_vd, enumStProdVd.stNormal);

            foreach (PDV_VD_IT itemVenda in itensVenda)
            {
                // A foreach variable cannot be passed by ref, so it is copied to a local first;
                // the list receives whatever the local holds after the call.
                PDV_VD_IT produtoVenda = itemVenda;
                if (AplicaDescontoReshop(ref produtoVenda, DadosVenda))
                {
                    ItensVendaAlterados.Add(produtoVenda);
                }
            }
        }

        /// <summary>
        /// Works in two modes. With updateListDescProdParceiros it only runs ufd_get_desc_parceiro
        /// for the sale. Otherwise, and only for a sale whose partner code is above zero, it
        /// queries partner discounts item by item.
        /// </summary>
        private void ValidaDescontosParceiro(PDV_VD DadosVenda, bool updateListDescProdParceiros = false)
        {
            var sql = new StringBuilder();

            if (updateListDescProdParceiros)
            {
                sql.Clear();
                sql.Append(string.Format("select * from ufd_get_desc_parceiro({0},{1},{2})", clsObjetos.intCdEmp, clsObjetos.intCdFilial, DadosVenda.cd_vd));
                
                // Task.Run followed by Wait runs the call on a pool thread but still blocks the
                // caller until it finishes; the call's result is not read.
                Task.Run(() => clsObjetos.CN.ExecutaFuncao(sql)).Wait();
            }
            else
            {
                if (DadosVenda.cd_parceiro > 0)
                {
                    var itensVenda = ObtenhaListaDeItensDaVenda(clsObjetos.intCdEmp, clsObjetos.intCdFilial,
                        DadosVenda.cd_vd, enumStProdVd.stNormal, string.Empty, true);

                    foreach (PDV_VD_IT itemVenda in itensVenda)
                    {
                        // The item is stored in the DadosVendaItem field because
                        // AplicaDescontoParceiro reads the current item from there, not from a
                        // parameter.
                        DadosVendaItem = itemVenda;

                        var idCampanha = 0;
                        // Items that already carry a positive perc_desc_verba are skipped and keep
                        // their discount.
                        if (DadosVendaItem.perc_desc_verba <= 0)
                        {
                            sql.Clear();
                            sql.Append(" SELECT vlr_tabela, perc_desc,cd_prod");
                            sql.Append(" FROM p_est_prod_descontos");
                            // Placeholders are filled out of order, with {9} and {10} taken from
                            // the last two arguments. The card number has single quotes doubled
                            // and becomes "0" when empty. The quantity is sent as a quoted string
                            // with a dot decimal separator, so 1,5 becomes '1.5'. idCampanha is
                            // always 0 here.
                            sql.AppendFormat("({0},{1},{2},{3},'{4}',1,{5},{6},{9},0,0,{7},0,{10},{8})",
                                clsObjetos.intCdEmp, clsObjetos.intCdFilial, DadosVendaItem.cd_prod, DadosVenda.cd_conv,
                                string.IsNullOrEmpty(DadosVenda.nr_cartao_marka) ? "0" : DadosVenda.nr_cartao_marka.Replace("'", "''"),
                                DadosVenda.cd_cli, "'" + DadosVendaItem.qt_it.ToString().Replace(",", ".") + "'",
                                DadosVenda.cd_frm_pgto, idCampanha, 3, DadosVenda.cd_parceiro);

                            AplicaDescontoParceiro(sql);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same loop as ValidaDescontosReshop, but each item goes through the CresceVendas check
        /// instead.
        /// </summary>
        private void ValidaDescontosCresceVendas(PDV_VD DadosVenda)
        {
            var itensVenda = ObtenhaListaDeItensDaVenda(clsObjetos.intCdEmp, clsObjetos.intCdFilial,
                DadosVenda.cd_vd, enumStProdVd.stNormal);
            
            foreach (PDV_VD_IT itemVenda in itensVenda)
            {
                PDV_VD_IT produtoVenda = itemVenda;
                if (AplicaDescontoCresceVendas(ref produtoVenda, DadosVenda))
                {
                    ItensVendaAlterados.Add(produtoVenda);
                }
            }
        }

        /// <summary>
        /// Asks Reshop for a campaign discount on one item when the configured engine is Reshop or
        /// both. It returns true whenever the query succeeded, and rewrites the item only when the
        /// returned value is larger than the item's current discount.
        /// </summary>
        private bool AplicaDescontoReshop(ref PDV_VD_IT produtoVenda, PDV_VD DadosVenda)
        {
            var aplicaDesconto = false;
            var DescontoCalculado = 0d;

            var CpfCliente = string.Empty;

            // CpfCliente starts empty, so the card number nr_cartao_marka is tried first and
            // cgc_cpf is the fallback.
            if (string.IsNullOrEmpty(CpfCliente))
            {
                CpfCliente = DadosVenda.nr_cartao_marka;
            }

            if (string.IsNullOrEmpty(CpfCliente))
            {
                CpfCliente = DadosVenda.cgc_cpf;
            }

            if (Reshop.TipoDescontoAplicado == enumMotorDesconto.ambos || Reshop.TipoDescontoAplicado == enumMotorDesconto.reshop)
            {
                if (Reshop.EnviaDadosConsultaCampanha(CpfCliente, ref produtoVenda, DadosVenda,
                ref DescontoCalculado))
                {
                    if (DescontoCalculado > produtoVenda.vlr_desc_it)
                    {
                        // The returned value is a total for the line and is turned into a
                        // percentage of the gross line. For example, 3.00 over qt_it 2 × vlr_it
                        // 10.00 gives 15.
                        var descontoReshop =
                            Math.Round(
                                (DescontoCalculado/
                                 (produtoVenda.qt_it*produtoVenda.vlr_it)*
                                 100), 2);

                        AtualizaDescontoDoItem(ref produtoVenda, produtoVenda.qt_it, produtoVenda.vl_desc_oferta,
                            produtoVenda.vlr_it, descontoReshop,
                            DescontoCalculado, enumTipoDesconto.TipoDescontoReshop.GetHashCode(), 0);

                        // The utilizaDescReshop flag is set only when a Reshop discount was
                        // actually written, not merely when the query succeeded.
                        Reshop.utilizaDescReshop = true;
                    }
                    aplicaDesconto = true;
                }
            }
            return aplicaDesconto;
        }

        /// <summary>
        /// Applies the partner discount from the first row of the query built by
        /// ValidaDescontosParceiro to the item held in DadosVendaItem, then calls RegistraProduto.
        /// Any exception, including one raised by a result without rows, is only logged.
        /// </summary>
        private void AplicaDescontoParceiro(StringBuilder sql)
        {
            try
            {
                var ds = new DataSet();
                var produtoVenda = new PDV_VD_IT();

                // When GetNewReg reports failure, the item is left untouched.
                if (!_CnDB.GetNewReg(ref ds, sql))
                    return;

                produtoVenda = DadosVendaItem;

                var descontoParceiro = ds.Tables[0].Rows[0]["perc_desc"].ToDouble();
                var total = ds.Tables[0].Rows[0]["vlr_tabela"].ToDouble();
                // The base is the table price from the query, not the item's vlr_it. For example,
                // vlr_tabela 10.00 and perc_desc 5 give 0.50 per unit, and times qt_it 3 that is
                // 1.50 for the line.
                var totalDesconto = (total * descontoParceiro) / 100;
                totalDesconto = totalDesconto * produtoVenda.qt_it;

                AtualizaDescontoDoItem(ref produtoVenda, produtoVenda.qt_it, produtoVenda.vl_desc_oferta,
                    produtoVenda.vlr_it, descontoParceiro,
                    totalDesconto, enumTipoDesconto.TipoDescontoParceiro.GetHashCode(), 0);

                // RegistraProduto is called only after AtualizaDescontoDoItem has written the
                // partner discount; a false result simply ends the method.
                if (!RegistraProduto(0, true, true, true, false))
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema(ex.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Requests a CresceVendas pre-sale discount for one item and returns true whenever
        /// IniciaPreVendas succeeded. The item is rewritten only when the discount is positive and,
        /// if the branch flag asks for the check, not below the item's current discount.
        /// </summary>
        private bool AplicaDescontoCresceVendas(ref PDV_VD_IT produtoVenda, PDV_VD dadosVenda)
        {
            var aplicaDesconto = false;
            var descontoCalculado = 0d;
            var temMelhorDesconto = false;

            // The CPF lives on ApiCresceVendas and is only filled while empty. Once one item sets
            // it, later items and calls keep it; the card number wins over cgc_cpf.
            if (string.IsNullOrEmpty(ApiCresceVendas.cpfCliente))
            {
                ApiCresceVendas.cpfCliente = dadosVenda.nr_cartao_marka;
            }

            if (string.IsNullOrEmpty(ApiCresceVendas.cpfCliente))
            {
                ApiCresceVendas.cpfCliente = dadosVenda.cgc_cpf;
            }

            // Nothing happens unless CresceVendas is enabled for the branch and some customer
            // identifier was found.
            if (clsParametros.CRESCE_VENDAS_LIBERADO_PARA_FILIAL && !string.IsNullOrEmpty(ApiCresceVendas.cpfCliente))
            {
                if (ApiCresceVendas.IniciaPreVendas(ref produtoVenda, ref descontoCalculado, ref dadosVenda))
                {
                    if (clsParametros.CRESCE_VENDAS_VERIFICA_MELHOR_DESCONTO)
                    {
                        // With CRESCE_VENDAS_VERIFICA_MELHOR_DESCONTO off, any positive
                        // CresceVendas discount replaces the current one, even a larger existing
                        // discount.
                        if (produtoVenda.vlr_desc_it > descontoCalculado)
                        {
                            temMelhorDesconto = true;
                        }
                    }

                    if (descontoCalculado > 0.0 && !temMelhorDesconto)
                    {
                        // Uses the same conversion as Reshop: 2.00 over 4 units at 2.50 (10.00
                        // gross) gives 20.
                        var descontoCresceVendas =
                                Math.Round((descontoCalculado / (produtoVenda.qt_it * produtoVenda.vlr_it) * 100), 2);

                        AtualizaDescontoDoItem(ref produtoVenda, produtoVenda.qt_it, produtoVenda.vl_desc_oferta,
                            produtoVenda.vlr_it, descontoCresceVendas,
                            descontoCalculado, enumTipoDesconto.TipoDescontoCresceVendas.GetHashCode(), 0);

                        ApiCresceVendas.utilizaDescCresceVendas = true;
                    }

                    aplicaDesconto = true;
                }
            }

            return aplicaDesconto;
        }

        /// <summary>
        /// Fetches Propz discounts for the given items and persists the resulting list. It then
        /// either opens the best-discount dialog or, when started from the shortcut, warns that
        /// nothing was found. A null or empty list does nothing at all.
        /// </summary>
        private void ValidaDescontosPropz(long cdVenda, PDV_VD DadosVenda, Form owner, List<PDV_VD_IT> ItensVenda)
        {
            if (ItensVenda == null || ItensVenda.Count == 0)
                return;

            // BuscaDescontosItens receives the list by ref, so the list persisted and inspected
            // afterwards is whichever one it leaves in ItensVenda.
            ApiPropz.BuscaDescontosItens(cdVenda, DadosVenda, ref ItensVenda);
            PersisteProdutosAlterados(ItensVenda, true);

            long InformarCRM = clienteInformouTelCRM;
            bool TemDescontoPropz = ItensVenda.Any(x => x.tipo_desconto == enumTipoDesconto.TipoDescontoApiPropz.GetHashCode());


            // The dialog also opens without any Propz item when utiliza_desc_propz_orc is 1 or
            // clienteInformouTelCRM is 1.
            if (TemDescontoPropz|| DadosVenda.utiliza_desc_propz_orc == 1 || InformarCRM == 1)
            {
                using (frmAplicarMelhorDesconto form = new frmAplicarMelhorDesconto(ItensVenda))
                {
                    form.ShowDialog(owner);
                    // retornarAoPdvTelaMelhorDesconto keeps the dialog's answer so the caller can
                    // read it afterwards.
                    retornarAoPdvTelaMelhorDesconto = form.retornarAoPDV;
                }
            }
            else
            {
                if (Program.chamadoPeloAtalho)
                {
                    MessageBox.Show("Nenhum produto da lista contém desconto exclusivo propz",
                                        "Retorno Propz", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Resetting chamadoPeloAtalho keeps this warning from appearing on later runs
                    // that did not come from the shortcut.
                    Program.chamadoPeloAtalho = false;
                }
            }
            // SetApiPropz runs on both paths, and only after any dialog has closed.
            SetApiPropz(ref ApiPropz);
        }


        /// <summary>
        /// Writes one PDV_VD_IT_BELTARO_INTEGRACAO row per applicable discount entry, pairing each
        /// entry with a sale item by barcode. An exception stops the remaining entries and is only
        /// logged.
        /// </summary>
        public void GravaDescintegracaoBeltaro(List<PDV_VD_IT> itensVenda, Dictionary<string, DescontoInfoDTO> informacoesDesconto)
        {
            try
            {
                var itensProcessados = new Dictionary<string, int>();                

                foreach (DescontoInfoDTO desconto in informacoesDesconto.Values)
                {
                    // Entries without a discount, and entries where DescontoIxledorMelhor is set,
                    // are not recorded.
                    if (!desconto.TemDesconto || desconto.DescontoIxledorMelhor)
                        continue;

                    // Items are tried in cd_it order and skipped once used, keyed by barcode plus
                    // cd_it, so repeated entries for one EAN land on different lines. With the EAN
                    // on items 3 and 7, the first entry takes 3, the second takes 7, and a third
                    // finds nothing and is dropped.
                    PDV_VD_IT produto = itensVenda
                        .Where(p => p.cd_barras.Equals(desconto.Ean))
                        .OrderBy(p => p.cd_it)
                        .Where(p => !itensProcessados.ContainsKey($"{p.cd_barras}_{p.cd_it}"))
                        .FirstOrDefault();

                    if (produto != null)
                    {
                        itensProcessados.Add($"{produto.cd_barras}_{produto.cd_it}", produto.cd_it);

                        var itItBeltaroInt = new PDV_VD_IT_BELTARO_INTEGRACAO()
                        {
                            cd_emp = clsObjetos.intCdEmp,
                            cd_filial = clsObjetos.intCdFilial,
                            cd_vd = lngCdVd,
                            cd_it = produto.cd_it,
                            cd_prod = produto.cd_prod,
                            qt_desc_item = desconto.QuantidadeAut,
                            ean = produto.cd_barras,
                            produto_descricao = desconto.NomeProduto,
                            valor_itec = desconto.ValorTotalLiqIxledorAnterior,
                            valor_aplicado_integracao = desconto.ValorTotalLiqPlataformaBeltaro,
                            integracao = desconto.Integracao,
                            id_promocao = desconto.IntegracaoPromocaoId,
                            titulo_promocao = desconto.TituloPromocao
                        };

                        _CnDB.UpdateOrInsertClass(itItBeltaroInt);
                    }
                }                
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema($"Erro ao Insert/Update tabela PDV_VD_IT_BELTARO_INTEGRACAO\n\r{ex.Message}");
            }
        }

        /// <summary>
        /// Deletes only this sale's rows whose integracao is 'SCANNTECH'; rows of other
        /// integrations stay. A failed statement and an exception are both just logged.
        /// </summary>
        public void RemoverDescontosIntegracaoBeltaro(long cdVd)
        {
            try
            {
                StringBuilder sql = new StringBuilder();
                sql.Append($@"DELETE FROM PDV_VD_IT_BELTARO_INTEGRACAO WHERE 
                            cd_emp = {clsObjetos.intCdEmp} AND 
                            cd_filial = {clsObjetos.intCdFilial} AND 
                            cd_vd = {cdVd} AND 
                            integracao = 'SCANNTECH'");
                
                if (!_CnDB.ExecutaSQL(sql))
                {
                    clsFuncoes.LogSistema("Erro ao remover registros da tabela PDV_VD_IT_BELTARO_INTEGRACAO");
                }
                else
                {
                    clsFuncoes.LogSistema($"Registros de descontos da integração Scanntech removidos para venda {cdVd}");
                }
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema($"Erro ao remover descontos da integração Scanntech: {ex.Message}");
            }
        }

        /// <summary>
        /// Sincroniza os bins do Beltaro para a venda atual, removendo bins não mais selecionados
        /// e inserindo novos bins selecionados
        /// </summary>
        /// <param name="binsSelecionados">Lista de bins selecionados para a venda</param>
        public void SincronizarBinsBeltaro(List<string> binsSelecionados)
        {
            try
            {
                // The result of this delete is not checked, so the insert step below runs even if
                // the delete failed.
                var sql = new StringBuilder();
                
                // Primeiro, remove todos os bins existentes para esta venda
                // Isso garante uma sincronização limpa
                sql.Append($@"DELETE FROM pdv_vd_beltaro_integracao_bins WHERE 
                            cd_emp = {clsObjetos.intCdEmp} AND 
                            cd_filial = {clsObjetos.intCdFilial} AND 
                            cd_vd = {lngCdVd}");
                
                _CnDB.ExecutaSQL(sql);

                // Se não há bins selecionados, encerra aqui
                if (!binsSelecionados.Any())
                {
                    // An empty list therefore leaves the sale with no BINs at all. A null list
                    // throws inside Any and ends in the catch, after the delete has already run.
                    return;
                }

                // Insere os novos bins selecionados
                sql.Clear();
                foreach (var bin in binsSelecionados)
                {
                    // Garante que o bin tenha exatamente 6 dígitos
                    string binFormatado = clsFuncoes.LimpaNumeros(bin);
                    // The cleaned value is cut or zero-padded to six characters: 41111111 keeps
                    // 411111, and 4111 becomes 004111.
                    if (binFormatado.Length > 6)
                        binFormatado = binFormatado.Substring(0, 6);
                    else if (binFormatado.Length < 6)
                        binFormatado = binFormatado.PadLeft(6, '0');

                    // All inserts are appended to one command string, each ending with a
                    // semicolon, and run in a single ExecutaSQL call. ultimos_4_digitos stays NULL
                    // until a TEF validation fills it.
                    sql.Append($@"INSERT INTO pdv_vd_beltaro_integracao_bins 
                                (cd_emp, cd_filial, cd_vd, cod_bin, ultimos_4_digitos) 
                                VALUES ({clsObjetos.intCdEmp}, {clsObjetos.intCdFilial}, {lngCdVd}, 
                                '{binFormatado}', NULL); ");
                }

                if (!_CnDB.ExecutaSQL(sql))
                {
                    clsFuncoes.LogSistema("Erro ao inserir BINs na tabela pdv_vd_beltaro_integracao_bins");
                }
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema($"Erro ao sincronizar BINs Beltaro: {ex.Message}");
            }
        }

        /// <summary>
        /// Valida ou insere bin do cartão para venda
        /// </summary>
        /// <param name="numeroCartaoCompleto">Número do cartão completo</param>
        /// <param name="cdTrnTef">Código da transação TEF</param>
        /// <returns>True se validação foi bem-sucedida, False caso contrário</returns>
        public bool ValidarInsertUpdateBinCartaoTEF(string numeroCartaoCompleto, long cdTrnTef)
        {
            // Returns true when no usable card number is given. Returns true when the BIN is
            // already listed for the sale, after storing its last four digits and the TEF code.
            // Returns true after inserting the BIN when the lookup query fails. Returns false when
            // the lookup succeeds but finds no row, or when a write fails.
            try
            {
                if (string.IsNullOrEmpty(numeroCartaoCompleto))
                    return true; // Se não há número de cartão, considera válido

                // Limpa o número do cartão e extrai o BIN
                string numeroCartaoLimpo = clsFuncoes.LimpaNumeros(numeroCartaoCompleto);
                if (numeroCartaoLimpo.Length < 6)
                    return true; // Se cartão muito curto, considera válido

                // A cleaned 1234567890123456 gives BIN 123456 and last digits 3456. The length is
                // at least 6 here, so ultimos4Digitos is never null.
                string binCartao = numeroCartaoLimpo.Substring(0, 6);
                string ultimos4Digitos = numeroCartaoLimpo.Length >= 4 ? 
                    numeroCartaoLimpo.Substring(numeroCartaoLimpo.Length - 4) : null;

                // Verifica se o BIN do cartão está na lista de BINs da venda
                var sql = new StringBuilder();
                var ds = new DataSet();
                sql.Append("SELECT cod_bin FROM pdv_vd_beltaro_integracao_bins ");
                sql.Append($"WHERE cd_emp = {clsObjetos.intCdEmp} AND cd_filial = {clsObjetos.intCdFilial} AND cd_vd = {lngCdVd} ");
                sql.Append($"AND cod_bin = '{binCartao}' limit 1");                

                // The insert branch runs only when getReg returns false; a successful query with
                // zero rows falls through to the final false.
                if (_CnDB.getReg(ref ds, sql))
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Atualiza com os últimos 4 dígitos do cartão e o código da transação TEF
                        if (!string.IsNullOrEmpty(ultimos4Digitos))
                        {
                            sql.Clear();
                            sql.Append($"UPDATE pdv_vd_beltaro_integracao_bins SET ultimos_4_digitos = '");
                            sql.Append(ultimos4Digitos);
                            // The TEF code is written without quotes, so cdTrnTef goes into the
                            // statement as a number.
                            sql.Append($"', cd_trn_tef = {cdTrnTef}");
                            sql.Append($" WHERE cd_emp = {clsObjetos.intCdEmp} AND cd_filial = {clsObjetos.intCdFilial} AND cd_vd = {lngCdVd} AND cod_bin = '{binCartao}'");

                            if (!_CnDB.ExecutaSQL(sql))
                            {
                                clsFuncoes.LogSistema("Erro ao atualizar BINs na tabela pdv_vd_beltaro_integracao_bins");
                                return false;
                            }

                        }
                        return true;
                    }
                }
                else
                {
                    sql.Clear();
                    sql.Append("INSERT INTO pdv_vd_beltaro_integracao_bins (cd_emp, cd_filial, cd_vd, cod_bin, ultimos_4_digitos, cd_trn_tef) ");
                    sql.Append($"VALUES ({clsObjetos.intCdEmp}, {clsObjetos.intCdFilial}, {lngCdVd}, '{binCartao}', '{ultimos4Digitos}', {cdTrnTef}); ");

                    if (!_CnDB.ExecutaSQL(sql))
                    {
                        clsFuncoes.LogSistema("Erro ao inserir BINs na tabela pdv_vd_beltaro_integracao_bins");
                        return false;
                    }
                    return true;
                }



                return false; // Bin não encontrado, não passa na validação
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema($"Erro ao validar BIN do cartão TEF: {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// Valida se o bin do cartão TEF está na lista de bins da venda atual
        /// </summary>
        /// <param name="numeroCartaoCompleto">Número do cartão completo</param>
        /// <param name="cdVd">Código da venda</param>
        /// <returns>True se o bin está na lista de bins selecionados, False caso contrário</returns>
        public bool ValidarBinCartaoTEF(string numeroCartaoCompleto, long cdVd)
        {
            // Unlike ValidarInsertUpdateBinCartaoTEF, this method never inserts; it only checks
            // the BIN and updates the stored last four digits.
            try
            {
                if (string.IsNullOrEmpty(numeroCartaoCompleto))
                    return true; // Se não há número de cartão, considera válido

                // Limpa o número do cartão e extrai o BIN
                string numeroCartaoLimpo = clsFuncoes.LimpaNumeros(numeroCartaoCompleto);
                if (numeroCartaoLimpo.Length < 6)
                    return true; // Se cartão muito curto, considera válido

                string binCartao = numeroCartaoLimpo.Substring(0, 6);
                string ultimos4Digitos = numeroCartaoLimpo.Length >= 4 ? 
                    numeroCartaoLimpo.Substring(numeroCartaoLimpo.Length - 4) : null;

                // Verifica se o BIN do cartão está na lista de BINs da venda
                var sql = new StringBuilder();
                var ds = new DataSet();
                
                // Primeiro verifica se existem bins gravados para esta venda
                List<string> binsGravados = ObterBinsGravadosVenda(lngCdVd);
                // The stored BINs are read for the sale in lngCdVd, while the lookup and update
                // below use the cdVd argument.
                bool existemBinsGravados = binsGravados != null && binsGravados.Any();
                
                // Se não existem bins gravados, permite venda; se existem bins gravados, exige match
                if (!existemBinsGravados)
                {
                    // A sale with no stored BINs accepts any card.
                    return true; // Permite venda quando não há bins configurados
                }
                else
                {
                    sql.Append("SELECT cod_bin FROM pdv_vd_beltaro_integracao_bins ");
                    sql.Append($"WHERE cd_emp = {clsObjetos.intCdEmp} AND cd_filial = {clsObjetos.intCdFilial} AND cd_vd = {cdVd} ");
                    sql.Append($"AND cod_bin = '{binCartao}' limit 1");
                }
                
                if (_CnDB.getReg(ref ds, sql))
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Atualiza com os últimos 4 dígitos do cartão
                        if (!string.IsNullOrEmpty(ultimos4Digitos))
                        {
                            sql.Clear();
                            sql.Append($"UPDATE pdv_vd_beltaro_integracao_bins SET ultimos_4_digitos = '");
                            sql.Append(ultimos4Digitos);
                            sql.Append($"' WHERE cd_emp = {clsObjetos.intCdEmp} AND cd_filial = {clsObjetos.intCdFilial} AND cd_vd = {cdVd} AND cod_bin = '{binCartao}'");
                            // The update's result is ignored, so a matched BIN returns true even
                            // if storing the last digits failed.
                            _CnDB.ExecutaSQL(sql);
                        }
                        return true;
                    }
                }

                // This return is reached when the lookup query fails or finds no row.
                return false; // Bin não encontrado, não passa na validação
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema($"Erro ao validar BIN do cartão TEF: {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// Remove todos os BINs relacionados a uma venda específica
        /// </summary>
        /// <param name="cdVd">Código da venda</param>
        public void RemoverTodosBinsVenda(long cdVd)
        {
            // Deletes every BIN row for cdVd, then removes the SCANNTECH discount rows for the
            // sale in lngCdVd. The delete's outcome is not checked, so the second step runs
            // regardless.
            try
            {
                var sql = new StringBuilder();
                sql.Append($@"DELETE FROM pdv_vd_beltaro_integracao_bins WHERE 
                            cd_emp = {clsObjetos.intCdEmp} AND 
                            cd_filial = {clsObjetos.intCdFilial} AND 
                            cd_vd = {cdVd}");
                
                _CnDB.ExecutaSQL(sql);

                RemoverDescontosIntegracaoBeltaro(lngCdVd);
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema($"Erro ao remover BINs da venda: {ex.Message}");
            }
        }

        public void RemoverTodosBinsVendaQueNaoForamSelecionados(long cdVd, string binCartao)
        {
            try
            {
                var sql = new StringBuilder();
                // Keeps only the given BIN and deletes the sale's other BIN rows; single quotes in
                // binCartao are doubled before it is placed inside the literal.
                sql.Append($@"DELETE FROM pdv_vd_beltaro_integracao_bins WHERE 
                            cd_emp = {clsObjetos.intCdEmp} AND 
                            cd_filial = {clsObjetos.intCdFilial} AND 
                            cd_vd = {cdVd} AND  
                            cod_bin <> '{binCartao?.Replace("'", "''")}'");

                _CnDB.ExecutaSQL(sql);

            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema($"Erro ao remover BINs da venda: {ex.Message}");
            }
        }

        /// <summary>
        /// Obtém a lista de BINs gravados para uma venda específica
        /// </summary>
        /// <param name="cdVd">Código da venda</param>
        /// <returns>Lista de BINs gravados</returns>
        public List<string> ObterBinsGravadosVenda(long cdVd)
        {
            // Returns the distinct, non-empty BINs stored for the sale in ascending order. A
            // failed query or an exception yields an empty list, never null.
            try
            {
                var binsGravados = new List<string>();
                var sql = new StringBuilder();
                var ds = new DataSet();
                sql.Append("SELECT DISTINCT cod_bin FROM pdv_vd_beltaro_integracao_bins ");
                sql.Append($"WHERE cd_emp = {clsObjetos.intCdEmp} AND cd_filial = {clsObjetos.intCdFilial} AND cd_vd = {cdVd} ");
                sql.Append("ORDER BY cod_bin");

                if (_CnDB.getReg(ref ds, sql))
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            string bin = row["cod_bin"].ToString();
                            if (!string.IsNullOrEmpty(bin))
                            {
                                binsGravados.Add(bin);
                            }
                        }
                    }
                }

                return binsGravados;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema($"Erro ao obter BINs gravados da venda: {ex.Message}");
                return new List<string>();
            }
        }
    }
}
