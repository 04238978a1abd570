/*
 * Sends the current point-of-sale sale to the Opencashback service as an order, edits or cancels
 * that order, and mirrors the service's answers into the pdv_vd_opencashback table and the sale's
 * vlr_opencashback field. EnviarPreVendaOpenCashback builds the order from the sale's items in
 * integer cents, first cancelling any order already recorded for the sale, and writes the returned
 * external id into the shared DTO. RecalcularSaldoUtilizadoAposAplicacaoDesconto later uses that
 * id to resend the combined discount and lowers the cashback used if the new limit is smaller. All
 * methods are static and take the connection, company and branch from clsObjetos. Amounts travel
 * to the service as int cents and into SQL as dot-decimal strings.
 */
using PDVNFCe.Basicos;
using System.Data;
using System.Windows.Forms;
using System.Globalization;
using System.Linq;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.PersistenciaDB.Produtos;
using System.Collections.Generic;
using System;
using System.Text;

namespace PDVNFCe.OpenCashBack.DTO
{
    public class OpenCashBackBase
    {
        /// <summary>
        /// Returns null when no current sale is found, otherwise the service response. The ref DTO
        /// must already hold DocumentoCliente and DadosVendaAtual, whose vlr_desc supplies the
        /// sale-wide discount; ExternalId and ValorDescontoAplicadoItensCents are written back into
        /// it. The local table is written only when ClienteTemCadastroNaOpencashback is true.
        /// </summary>
        public static SaleResponse EnviarPreVendaOpenCashback(ref FinalizaVendaOpencashbackDto finalizaVendaOpencashbackDto)
        {

            // BuscaVenda returns null when the current sale is not found. Nothing is sent then.
            PDV_VD dadosVenda = BuscaVenda();

            if (dadosVenda == null)
                return null;

            // If a row for this sale already exists, CancelaOpenCashBack cancels the earlier order
            // at the service, marks it CONFIRMADO = 2 and zeroes the sale's vlr_opencashback
            // before the new order is built; its result is not checked.
            if (VerificaVendaOpenCashBack() != null)
                CancelaOpenCashBack(dadosVenda);

            Venda venda = new Venda(clsObjetos.CN);
            Produto produto = new Produto(clsObjetos.CN);

            // Items are fetched by company, branch and sale code, keeping only those with status
            // stNormal.
            List<PDV_VD_IT> itensVenda = venda.ObtenhaListaDeItensDaVenda(clsObjetos.intCdEmp, clsObjetos.intCdFilial,
                dadosVenda.cd_vd, enumStProdVd.stNormal, "", false, false, false);

            // A new GUID is generated on every call, so resending a sale creates a new order
            // instead of reusing the old id. DeliveryDate is the sale time followed by a literal
            // Z; no time zone conversion is done here.
            var saleRequest = new SaleRequest()
            {
                ExternalId = Guid.NewGuid().ToString(),
                Document = finalizaVendaOpencashbackDto.DocumentoCliente,
                Filial = clsObjetos.intCdFilial + "-" + clsObjetos.Filial.rz_filial,
                DeliveryDate = dadosVenda.hr_vd.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture)
            };

            if (itensVenda != null)
            {
                // With a null or empty item list, Items and Seller stay unset and Total keeps its
                // initial value, so the order carries only the sale-wide discount added below.
                if (itensVenda.Any())
                {
                    saleRequest.Items = new List<Item>();

                    foreach (var item in itensVenda)
                    {
                        // ConvertToCents rounds to the nearest cent. For example, 10.999
                        // becomes 1100.
                        var valorItemEmCents = ConvertToCents(item.vlr_it);

                        saleRequest.Items.Add(new Item
                        {
                            Id = item.cd_prod.ToString(),
                            Description = item.ds_prod_vd,
                            Price = valorItemEmCents,
                            Quantity = item.qt_it.ToInt32()
                        });

                        // The total is the quantity times the unit price in cents. A fractional
                        // quantity is kept when multiplying, so 2.5 units are counted as 2.5.
                        saleRequest.Total += (int)Math.Round(item.qt_it * valorItemEmCents, MidpointRounding.AwayFromZero);
                        // Item discounts are summed in cents, e.g. discounts of 1.25 and 0.50 add
                        // 125 + 50 = 175.
                        saleRequest.Discount += ConvertToCents(item.vlr_desc_it);
                    }

                    // The seller is taken from the first item only.
                    saleRequest.Seller = itensVenda[0].cd_vend.ToString();
                }
            }

            // The item-only sum is saved before vlr_desc is added, e.g. 175 item cents and a sale
            // discount of 3.00 send Discount 475 while 175 is stored for the later recalculation.
            finalizaVendaOpencashbackDto.ValorDescontoAplicadoItensCents = saleRequest.Discount;
            saleRequest.Discount += ConvertToCents(finalizaVendaOpencashbackDto.DadosVendaAtual.vlr_desc);
            SaleResponse resposta;

            // The response is used without a null check, so the API call has to return an object
            // here.
            resposta = OpenCashBackApi.CriarPedidoOpenCashBack(saleRequest);

            // Later edit and cancel calls address the order by this id returned from the service,
            // not by the GUID sent.
            finalizaVendaOpencashbackDto.ExternalId = resposta.ExternalId;

            if (finalizaVendaOpencashbackDto.ClienteTemCadastroNaOpencashback)
            {
                int duploFatorAutenticacao = resposta.TwoFactor ? 1 : 0;
                // A null SaldoDisponivelTotal is stored as 0; 12.34 becomes 1234 cents and is
                // written back as 12.34 through ConvertToDecimal.
                int saldoTotal = finalizaVendaOpencashbackDto.SaldoDisponivelTotal != null ? ConvertToCents(finalizaVendaOpencashbackDto.SaldoDisponivelTotal.Value) : 0;

                string sqlInsert = string.Empty;

                // The cancellation above only marks the row, so it still exists and is updated in
                // place, resetting cashback_utilizado and confirmado to 0.
                if (VerificaVendaOpenCashBack() != null)
                {
                    // Single quotes in the external id are doubled to fit the quoted SQL literal;
                    // this UPDATE matches rows by cd_vd alone.
                    sqlInsert = string.Format(@"UPDATE pdv_vd_opencashback set
                                    id_externo = '{0}',
                                    cashback_utilizado = 0,
                                    cashback_saldo_total = {1},
                                    cashback_limite_venda = {2},
                                    autentic_dois_fatores = {3},
                                    confirmado = 0
                                    WHERE cd_vd = {4}", resposta.ExternalId?.Replace("'", "''"),
                                    ConvertToDecimal(saldoTotal),
                                    ConvertToDecimal(resposta.CashbackLimit),
                                    duploFatorAutenticacao, finalizaVendaOpencashbackDto.DadosVendaAtual.cd_vd);
                }
                else
                {
                    DataSet dsVendaOpenCashBack = new DataSet();
                    sqlInsert = string.Format(@"INSERT INTO public.pdv_vd_opencashback
                                            (cd_emp, 
                                             cd_filial, 
                                             cd_vd, 
                                             id_externo, 
                                             cashback_utilizado, 
                                             cashback_saldo_total, 
                                             cashback_limite_venda, 
                                             autentic_dois_fatores, 
                                             confirmado)
                                             VALUES(
                                             {0}, 
                                             {1}, 
                                             {2},
                                             '{3}', 
                                             0, 
                                             {4}, 
                                             {5}, 
                                             {6}, 
                                             0)", dadosVenda.cd_emp, dadosVenda.cd_filial,
                                                dadosVenda.cd_vd, resposta.ExternalId?.Replace("'", "''"),
                                                ConvertToDecimal(saldoTotal),
                                                ConvertToDecimal(resposta.CashbackLimit),
                                                duploFatorAutenticacao);
                }

                // A failed write is only logged; the service response is still returned to the
                // caller.
                if (!clsObjetos.CN.ExecutaSQL(sqlInsert))
                {
                    clsFuncoes.LogSistema(@"Não foi gravar dados na tabela PDV_VD_OPENCASHBACK", false, false);
                }
            }

            return resposta;
        }

        /// <summary>
        /// Reloads the current sale into the DTO and sends the order's new total discount to the
        /// service. If the cashback chosen by the customer now exceeds the returned limit, it caps
        /// the choice at that limit and saves it on the sale. A reply without ExternalId is logged
        /// and the caller's DTO is replaced by an empty one; exceptions, including a null sale from
        /// BuscaVenda, are logged and swallowed.
        /// </summary>
        public static void RecalcularSaldoUtilizadoAposAplicacaoDesconto(ref FinalizaVendaOpencashbackDto finalizaVendaOpencashbackDto)
        {
            finalizaVendaOpencashbackDto.DadosVendaAtual = BuscaVenda();
            int valorUtilizarAntesDesconto = finalizaVendaOpencashbackDto.ValorSaldoUtilizadoClienteCents;
            EditSaleResponse retornoOpenCashBack = new EditSaleResponse();
            double valorArredondado;

            try
            {
                var dadosEditarPedido = new EditSaleRequest();

                // Only the discount is sent: the item discounts saved at creation plus the freshly
                // reloaded vlr_desc, e.g. 175 + 300 = 475 cents.
                dadosEditarPedido.Discount = finalizaVendaOpencashbackDto.ValorDescontoAplicadoItensCents + ConvertToCents(finalizaVendaOpencashbackDto.DadosVendaAtual.vlr_desc);

                retornoOpenCashBack = OpenCashBackApi.EditarPedidoOpenCashBack(dadosEditarPedido, finalizaVendaOpencashbackDto.ExternalId);

                // An empty ExternalId in the reply is treated as a failed edit.
                if (!string.IsNullOrEmpty(retornoOpenCashBack.ExternalId))
                {
                    // Example: 1500 cents chosen and a limit of 1200 returned set the DTO to 1200
                    // and the sale's vlr_opencashback to 12.00. An equal or higher limit leaves
                    // everything unchanged.
                    if (valorUtilizarAntesDesconto > retornoOpenCashBack.CashbackLimit)
                    {
                        finalizaVendaOpencashbackDto.ValorSaldoUtilizadoClienteCents = retornoOpenCashBack.CashbackLimit;
                        valorArredondado = Math.Round(finalizaVendaOpencashbackDto.ValorSaldoUtilizadoClienteCents / 100d, 2);
                        AlteraValorOpencashbackNaVenda(finalizaVendaOpencashbackDto.DadosVendaAtual, valorArredondado);
                        MessageBox.Show("Valor de cashback será recalculado devido a aplicação de desconto.");
                    }
                }
                else
                {
                    clsFuncoes.LogSistema($"Não foi possível atualizar a venda na Opencashback, após aplicação do desconto.", false, false);
                    // Because the parameter is ref, the caller loses the ExternalId and all
                    // balances held in its DTO.
                    finalizaVendaOpencashbackDto = new FinalizaVendaOpencashbackDto();
                }

            }
            catch (Exception err)
            {
                clsFuncoes.LogSistema($"Erro ao tentar enviar confirmação de venda para Opencashback. {err}", false, false);
            }
        }

        /// <summary>
        /// Returns the pdv_vd_opencashback rows for the company, the branch and the sale code in
        /// the static Venda.lngCdVd, or null when getReg returns false. Callers treat any non-null
        /// result as an existing row.
        /// </summary>
        public static DataRowCollection VerificaVendaOpenCashBack()
        {
            Venda venda = new Venda(clsObjetos.CN);
            StringBuilder sbSQL = new StringBuilder();
            DataSet dsOpenCashBack = new DataSet();

            // The sale code comes from Venda.lngCdVd, not from a sale passed in, so that static
            // value has to point at the current sale.
            sbSQL.Append($@"SELECT * FROM PDV_VD_OPENCASHBACK 
                             WHERE cd_emp = {clsObjetos.intCdEmp}
                             AND cd_filial = {clsObjetos.intCdFilial}
                             AND cd_vd = {Venda.lngCdVd}");
            
            if (clsObjetos.CN.getReg(ref dsOpenCashBack, sbSQL, 1))
            {
                return dsOpenCashBack.Tables[0].Rows;
            }
            else
            {
                return null;
            }
        }

        #region BLOCOS PRIVADOS

        /// <summary>
        /// Loads the current sale through getVendaAtual. On failure it shows an error to the user,
        /// logs it and returns null.
        /// </summary>
        private static PDV_VD BuscaVenda()
        {
            PDV_VD PDVVendaAtual = new PDV_VD();
            Venda venda = new Venda(PDVNFCe.Objetos.clsObjetos.CN);

            if (!venda.getVendaAtual(ref PDVVendaAtual, false))
            {
                clsFuncoes.Critica("Não foi possível encontrar a venda atual");
                clsFuncoes.LogSistema("BuscaVenda() - Erro buscar a venda para finalizá-la", false, false);
                return null;
            }
            else
                return PDVVendaAtual;
        }

        /// <summary>
        /// Resends the item list, totals and discounts for the order identified by the DTO's
        /// ExternalId. When the customer is registered, it stores the returned accumulated, used
        /// and limit cashback in the local row. Here Price is the item total vlr_tot_it and Total
        /// is their plain sum, with no multiplication by quantity. Errors are logged and the last
        /// response, or an empty one, is returned.
        /// </summary>
        private static EditSaleResponse AtualizarVendaOpencashback(FinalizaVendaOpencashbackDto finalizaVendaOpencashbackDto) {
            EditSaleResponse respostaOpencashback = new EditSaleResponse();
            try
            {
                var saleRequest = new EditSaleRequest();
                Venda venda = new Venda(PDVNFCe.Objetos.clsObjetos.CN);
                Produto produto = new Produto(PDVNFCe.Objetos.clsObjetos.CN);

                List<PDV_VD_IT> itensVenda = venda.ObtenhaListaDeItensDaVenda(PDVNFCe.Objetos.clsObjetos.intCdEmp, PDVNFCe.Objetos.clsObjetos.intCdFilial,
                    finalizaVendaOpencashbackDto.DadosVendaAtual.cd_vd, enumStProdVd.stNormal, "", false, false, false);

                if (itensVenda != null)
                {
                    if (itensVenda.Any())
                    {
                        saleRequest.Items = new List<Item>();
                        foreach (var item in itensVenda)
                        {
                            var valorItemEmCents = ConvertToCents(item.vlr_tot_it);

                            saleRequest.Items.Add(new Item
                            {
                                Id = item.cd_prod.ToString(),
                                Description = item.ds_prod_vd,
                                Price = valorItemEmCents,
                                Quantity = item.qt_it.ToInt32()
                            });

                            saleRequest.Total += valorItemEmCents;
                            saleRequest.Discount += ConvertToCents(item.vlr_desc_it);
                        }

                        // Seller joins the first item's seller code and the DTO's Vendedor, e.g.
                        // code 7 and Vendedor "X" give "7 - X".
                        saleRequest.Seller = itensVenda[0].cd_vend.ToString() + " - " + finalizaVendaOpencashbackDto.Vendedor;
                    }
                }

                // As in creation, only the item discounts are kept in the DTO before the sale-wide
                // discount is added.
                finalizaVendaOpencashbackDto.ValorDescontoAplicadoItensCents = saleRequest.Discount;
                saleRequest.Discount += ConvertToCents(finalizaVendaOpencashbackDto.DadosVendaAtual.vlr_desc);

                respostaOpencashback = OpenCashBackApi.EditarPedidoOpenCashBack(saleRequest, finalizaVendaOpencashbackDto.ExternalId);

                if (finalizaVendaOpencashbackDto.ClienteTemCadastroNaOpencashback)
                {
                    DataSet dsVendaOpenCashBack = new DataSet();

                    // The three cashback values come back in cents and are written as dot-decimal
                    // amounts; the row is matched by cd_vd only.
                    string sqlInsert = string.Format(@"UPDATE pdv_vd_opencashback SET
                                    CASHBACK_ACUMULADO = {0},
                                    CASHBACK_UTILIZADO = {1},
                                    CASHBACK_LIMITE_VENDA = {2}
                                    WHERE cd_vd = {3}", ConvertToDecimal(respostaOpencashback.CashbackReceived),
                                                        ConvertToDecimal(respostaOpencashback.Cashback),
                                                        ConvertToDecimal(respostaOpencashback.CashbackLimit),
                                                        finalizaVendaOpencashbackDto.DadosVendaAtual.cd_vd);


                    // A failed update is only logged, and the response is still returned.
                    if (!clsObjetos.CN.ExecutaSQL(sqlInsert))
                    {
                        clsFuncoes.LogSistema(@"Não foi possivel atualizar o status para concluido na tabela PDV_VD_OPENCASHBACK", false, false);
                    }
                }
            }
            catch (Exception err)
            {
                clsFuncoes.LogSistema($"Erro ao tentar enviar confirmação de venda para Opencashback. {err}", false, false);
            }
            return respostaOpencashback;
        }

        /// <summary>
        /// Multiplies by 100, rounds exact halves away from zero and casts to int, e.g. 0.125 gives
        /// 12.5 and then 13.
        /// </summary>
        public static int ConvertToCents(double value) => (int)Math.Round(value * 100, MidpointRounding.AwayFromZero);

        /// <summary>
        /// Decimal overload: 2.345m gives 234.5 and then 235. Amounts beyond the int range, above
        /// 21,474,836.47, make the cast throw OverflowException.
        /// </summary>
        public static int ConvertToCents(decimal value) => (int)Math.Round(value * 100, MidpointRounding.AwayFromZero);

        /// <summary>
        /// Turns cents back into an amount string with a dot separator whatever the machine
        /// culture, so it can be embedded in SQL, e.g. 1234 cents is written as 12.34.
        /// </summary>
        public static string ConvertToDecimal(int value) => (value.ToDecimal() / 100).ToString(System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));

        /// <summary>
        /// Sends only a status change to "cancelled" for the order with this external id and
        /// returns the reply, which the caller below does not inspect.
        /// </summary>
        private static EditSaleResponse EnviarCancelamentoIntegracaoOpencashback(string externalId)
        {
            EditSaleRequest dadosEditarPedido = new EditSaleRequest();

            dadosEditarPedido.Status = "cancelled";

            var retornoOpenCashBack = OpenCashBackApi.EditarPedidoOpenCashBack(dadosEditarPedido, externalId);

            return retornoOpenCashBack;
        }

        /// <summary>
        /// Cancels every order recorded for the sale's cd_vd at the service, marks the rows
        /// CONFIRMADO = 2 and then zeroes the sale's vlr_opencashback. Returns true when skipped or
        /// done. It returns false, after showing an error, if anything throws, including a failed
        /// sale update.
        /// </summary>
        public static bool CancelaOpenCashBack(PDV_VD dadosVenda)
        {
            try
            {
                // The sale is left untouched when the customer code's text is empty or when the
                // feature flag in clsObjetos is off; both cases count as success.
                if (string.IsNullOrEmpty(dadosVenda.cd_cli.ToString()))
                    return true;

                if (!clsObjetos.openCashBackHabilitado)
                    return true;

                string sqlUpdate = string.Format(@"SELECT  pvocb.cd_vd,
                                    pvocb.id_externo

                                FROM pdv_vd_opencashback pvocb

                            WHERE pvocb.cd_vd = {0}", dadosVenda.cd_vd);

                DataSet ds = new DataSet();

                if (clsObjetos.CN.getReg(ref ds, new StringBuilder(sqlUpdate), 1))
                {
                    // Each row's external id is cancelled on its own, but the UPDATE marks all
                    // rows with this cd_vd at once, so with several rows it runs once per row.
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        EnviarCancelamentoIntegracaoOpencashback(row["id_externo"].ToString());

                        sqlUpdate = string.Format(@"UPDATE pdv_vd_opencashback SET CONFIRMADO = 2 WHERE cd_vd = {0}", dadosVenda.cd_vd);

                        if (!clsObjetos.CN.ExecutaSQL(sqlUpdate))
                        {
                            clsFuncoes.LogSistema(@"Não foi possivel atualizar o status para cancelado na tabela PDV_VD_OPENCASHBACK", false, false);
                        }

                    }
                }

                // This runs even when no row was found, so every path that is not skipped zeroes
                // the sale's cashback. A failed save throws and is caught below, giving false.
                AlteraValorOpencashbackNaVenda(dadosVenda, 0);

                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica($"Falha ao tentar cancelar venda com Opencashback. \n" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Writes the new amount into the sale through a Venda wrapper and saves it with
        /// AlteraVenda(true). A false result becomes an exception, so callers have to expect a
        /// throw.
        /// </summary>
        private static void AlteraValorOpencashbackNaVenda(PDV_VD dadosVenda, double novoValorOpencashback)
        {
            Venda venda = new Venda(clsObjetos.CN);
            venda.DadosVenda = dadosVenda;
            venda.DadosVenda.vlr_opencashback = novoValorOpencashback;
            if (!venda.AlteraVenda(true))
            {
                throw new Exception("Não foi possivel atualizar a venda");
            }
        }
        #endregion
    }
}
