/*
 * Links a sale to an external bonus partner. It identifies the customer by PIN and spreads the
 * bonus over the items, offers campaigns, confirms the bonus used and the sale totals, cancels
 * them, and resends totals left waiting. Each request is built from the sale's items, the first
 * row of the v_nfce_env query from BuscaDadosVenda (used for payments) and the PDV_VD record.
 * Answers go back to PDV_VD by UPDATE, and the send state of the totals is kept in
 * PDV_VD_CRM_BONUS_TOTALS for the retry pass. BuscaDadosCliente fills _dadosCrmBonusDto, which
 * PreencheCustomer then reads.
 */
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Conexao;
using PDVNFCe.CrmBonus.Dtos;
using PDVNFCe.CrmBonus.Models;
using PDVNFCe.CrmBonus.Request;
using PDVNFCe.CrmBonus.Response;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using static PDVNFCe.Basicos.ExtensionMethods;
using Formatting = Newtonsoft.Json.Formatting;

namespace PDVNFCe.CrmBonus.Controller
{
    /// <summary>
    /// Holds one database connection and one Venda for its lifetime. The per-sale methods load
    /// items through _venda and run queries through _conexaoDB, filtered by the company, branch and
    /// register held in clsObjetos.
    /// </summary>
    public class CrmBonusDadosVendaController
    {
        private readonly clsDBConexao _conexaoDB;
        private readonly Venda _venda;
        /// <summary>
        /// Customer data for the Customer block of the sales-total request. It is replaced with a
        /// fresh instance before each BuscaDadosCliente call, so nothing carries over from a
        /// previous sale, and PreencheCustomer reads it afterwards.
        /// </summary>
        private DadosCrmBonusDto _dadosCrmBonusDto;
        /// <summary>
        /// Static with one slot, so across all instances only one confirmation flow started by
        /// ConfirmaFluxoUtilizacaoCrmBonus runs at a time; the others wait in WaitAsync.
        /// </summary>
        private static readonly SemaphoreSlim _semaforoCrmBonus = new SemaphoreSlim(1, 1);

        public CrmBonusDadosVendaController()
        {
            _conexaoDB = new clsDBConexao();
            // A failed open is only logged and the instance is still built; later calls keep using
            // _conexaoDB and report their failures through their own false returns and catch
            // blocks.
            if (!clsDBInteracao.AbreConexao(ref _conexaoDB, 1, false))
            {
                clsFuncoes.LogSistema("CrmBonus: Falha ao conectar na base de dados do pdv.", false, false);
            }

            _venda = new Venda(_conexaoDB);
            _dadosCrmBonusDto = new DadosCrmBonusDto();
        }

        /// <summary>
        /// Asks the partner for campaigns that fit the current sale. When some come back, the
        /// operator picks one in a dialog and the chosen campaign id is saved on PDV_VD. Errors are
        /// only logged, and the sale goes on without a campaign.
        /// </summary>
        public void BuscaCampanhasCrmBonus(PDV_VD _dadosVenda, Form _frmOwner)
        {
            try
            {
                // An empty partner user id means ValidaPinCrmBonus did not identify the customer.
                // Sales that carry a tele-sales order number are skipped as well.
                if (string.IsNullOrEmpty(_dadosVenda.user_id_crm_bonus) || _dadosVenda.nr_ped_televd > 0)
                    return;

                var bonusCampaignRequest = new BonusCampaignRequest();
                // Only items in normal state are loaded; BuscaDadosVenda filters the view on the
                // same state through st_it.
                var ItensVenda = _venda.ObtenhaListaDeItensDaVenda(clsObjetos.intCdEmp, clsObjetos.intCdFilial, _dadosVenda.cd_vd, enumStProdVd.stNormal, "");
                var dsVenda = new DataSet();

                // BuscaDadosVenda logs and returns false when the view query fails; there is then
                // no row to read payments from, so no request is sent.
                if (!BuscaDadosVenda(_dadosVenda, ref dsVenda))
                    return;

                bonusCampaignRequest.SalesType = "IN_STORE";
                bonusCampaignRequest.FirstPurchase = false;
                bonusCampaignRequest.UserId = _dadosVenda.user_id_crm_bonus;
                bonusCampaignRequest.Items = new List<CampaignItem>();

                foreach (var item in ItensVenda)
                {
                    var bonusCampaignItem = new CampaignItem();
                    bonusCampaignItem.Sku = item.cd_prod.ToString();
                    // Sent with a decimal dot whatever the current culture, so 12,5 goes as "12.50".
                    bonusCampaignItem.ValueOf = item.vlr_tot_it.ToString("0.00", CultureInfo.InvariantCulture);
                    bonusCampaignItem.ValuePer = item.vlr_liq_it.ToString("0.00", CultureInfo.InvariantCulture);
                    // The quantity goes as a whole number through ToLong, never with a decimal
                    // part.
                    bonusCampaignItem.Quantity = item.qt_it.ToLong().ToString();

                    bonusCampaignRequest.Items.Add(bonusCampaignItem);
                }

                // Payment amounts come from the first row of the view result only, because
                // RetornaDadosPagamento reads sale-level payment columns.
                bonusCampaignRequest.Payments = RetornaDadosPagamento(dsVenda.Tables[0].Rows[0]);
                // CrmDiscounts takes the sale discount vlr_desc when it is above zero; otherwise
                // it sums the per-item SKU and default bonus discounts. Example: vlr_desc 0, one
                // item with a 1.50 SKU bonus and another with a 2.25 default bonus give "3.75".
                // OtherDiscounts sums the items' own vlr_desc_it.
                bonusCampaignRequest.Totals = new CrmBonus.Models.Totals
                {
                    Subtotal =  _dadosVenda.vlr_vd.ToString("0.00", CultureInfo.InvariantCulture),
                    CrmDiscounts = _dadosVenda.vlr_desc > 0 ?
                        _dadosVenda.vlr_desc.ToString("0.00", CultureInfo.InvariantCulture) : ItensVenda.Sum(x => (x.vlr_desc_crm_bonus_sku + x.vlr_desc_crm_bonus_default)).ToString("0.00", CultureInfo.InvariantCulture),
                    OtherDiscounts = ItensVenda.Sum(x => x.vlr_desc_it).ToString("0.00", CultureInfo.InvariantCulture),
                    Total = _dadosVenda.vlr_liq_vd.ToString("0.00", CultureInfo.InvariantCulture)
                };

                // Task.Run followed by .Result blocks the calling thread until the call ends. An
                // exception thrown inside reaches the catch wrapped in AggregateException, which
                // is why that catch logs each inner exception.
                var response = Task.Run(async () => await CrmBonusManager.Resolver<CrmBonusApiController>().GetBonusCampaignsAsync(bonusCampaignRequest)).Result;

                // Campaigns are read only when Data is a JSON array; any other token type leaves
                // the sale unchanged.
                if (response != null && response?.Data.Type == Newtonsoft.Json.Linq.JTokenType.Array)
                {
                    if (response?.Data.Type == Newtonsoft.Json.Linq.JTokenType.Array)
                    {
                        var lsitOfDataCampaign = response?.Data.ToObject<List<CampaignData>>();
                        if (lsitOfDataCampaign != null && lsitOfDataCampaign.Count > 0)
                        {
                            // The form gets _dadosVenda by ref, so id_campanha_crm_bonus as the
                            // form leaves it is what AtualizarDadosVendaCampanha writes to PDV_VD.
                            var frmCampanhas = new Forms.frmCrmBonusCampanhas(lsitOfDataCampaign, ref _dadosVenda);
                            frmCampanhas.ShowDialog(_frmOwner);
                            AtualizarDadosVendaCampanha(_dadosVenda);
                        }
                    }
                }

            }
            catch (StoreCredentialsException e)
            {
                // Credential errors are logged with their plain message and end the method like
                // any other failure.
                clsFuncoes.LogSistema($"{"Metódo " + MethodInfo.GetCurrentMethod().Name}{" \r\n" + e.Message}", false, false);
            }
            catch (Exception e)
            {
                // An AggregateException from a blocking .Result is unfolded, so each inner message
                // is logged instead of the wrapper's text.
                if (e is AggregateException ae)
                    foreach (var ex in ae.InnerExceptions)
                        clsFuncoes.LogSistema($"{"Metódo " + MethodInfo.GetCurrentMethod().Name}{" \r\n" + ex.Message + "."}", false, false);
                else
                    clsFuncoes.LogSistema($"{"Metódo " + MethodInfo.GetCurrentMethod().Name}{" \r\n" + e.Message + "."}", false, false);
            }
        }

        /// <summary>
        /// Identifies the customer at the partner by a PIN sent to him (typed by the operator in the
        /// customer password screen) and spreads the bonus he may spend over the sale's items. A
        /// refusal shows the partner's detail and leaves the sale without bonus.
        /// </summary>
        public bool ValidaPinCrmBonus(ref PDV_VD _dadosVenda, Form _frmOwner)
        {
            try
            {
                // Items are loaded once and used both for the PIN request and for spreading the
                // bonus below, so both steps see the same list in the same order.
                var ItensVenda = _venda.ObtenhaListaDeItensDaVenda(clsObjetos.intCdEmp, clsObjetos.intCdFilial, _dadosVenda.cd_vd, enumStProdVd.stNormal, "");
                // The customer is identified only by the digits of the sale's CPF. GrossValue is
                // the sum of the items' net values: items of 30.00 and 70.00 give "100.00".
                var pinSendRequest = new PinSendRequest
                {
                    Customer = new Customer { CountryCode = 55, DocumentType = "CPF", DocumentNumber = clsFuncoes.LimpaNumeros(_dadosVenda.cgc_cpf) },
                    GrossValue = ItensVenda.Sum(x => x.vlr_liq_it).ToString("0.00", CultureInfo.InvariantCulture),
                    Items = ItensVenda.Select(item => new ItensCrmBonus { Sku = $"{item.cd_prod}", ValueOf = item.vlr_tot_it.ToString("0.00", CultureInfo.InvariantCulture),
                        ValuePer = item.vlr_liq_it.ToString("0.00", CultureInfo.InvariantCulture), Quantity = item.qt_it.ToLong().ToString() }).ToList()
                };
                var enviado = Task.Run(async () => await CrmBonusManager.Resolver<CrmBonusApiController>().SendPinAsync(pinSendRequest)).Result;
                // A missing UserId counts as not sent, whatever else came back. The operator sees
                // the partner's Detail when present, otherwise a fixed text.
                if (string.IsNullOrEmpty(enviado?.Data?.UserId))
                {
                    clsFuncoes.Critica("CRM Bônus: " + (enviado?.Detail ?? "PIN não enviado ao cliente."));
                    return false;
                }

                string pin;
                // The form is disposed on leaving the block. Senha is read after ShowDialog
                // returns, and whatever it holds, including an empty text, is sent for validation.
                using (var frmPin = new Forms.frmSenhaNetPoints(true))
                {
                    frmPin.ShowDialog(_frmOwner);
                    pin = frmPin.Senha;
                }
                // The UserId from the send step ties the validation to that customer; a null Data
                // is treated as a refusal.
                var validado = Task.Run(async () => await CrmBonusManager.Resolver<CrmBonusApiController>().ValidatePinAsync(new PinValidateRequest { Pin = pin, UserId = enviado.Data.UserId })).Result;
                if (validado?.Data == null)
                {
                    clsFuncoes.Critica("CRM Bônus: " + (validado?.Detail ?? "PIN não validado."));
                    return false;
                }

                // This answer is not checked. A null response or null fields give an empty bonus
                // id list and a bonus of 0, so every item gets a zero default discount while the
                // user id is still stored.
                var disponivel = Task.Run(async () => await CrmBonusManager.Resolver<CrmBonusApiController>().GetAvailableBonusAsync(new BonusAvailableRequest { UserId = enviado.Data.UserId })).Result;
                _dadosVenda.user_id_crm_bonus = enviado.Data.UserId;
                // The bonus ids are kept as one comma-separated text; ConfirmaUtilizacaoBonusAsync
                // splits it on commas to build BonusIds.
                _dadosVenda.bonus_ids_crm_bonus = string.Join(",", disponivel?.Data?.BonusIds ?? new List<string>());

                // The bonus is spread over the items by their net value; the last one takes the rounding.
                double bonus = disponivel?.Data?.Discount?.Default ?? 0, total = ItensVenda.Sum(x => x.vlr_liq_it), restante = bonus;
                // Example: a bonus of 10.00 over three items of net 10.00 each. The first two
                // items get round(10*10/30, 2) = 3.33, which leaves restante at 3.34; the last
                // item takes that whole, so the parts add up to exactly 10.00. When total is 0 the
                // loop does not run and no item changes.
                for (int i = 0; i < ItensVenda.Count && total > 0; i++)
                {
                    ItensVenda[i].vlr_desc_crm_bonus_default = i == ItensVenda.Count - 1 ? Math.Round(restante, 2) : Math.Round(bonus * ItensVenda[i].vlr_liq_it / total, 2);
                    // Every item gets the same full list of bonus ids, not a share of it.
                    ItensVenda[i].bonus_used_crm_bonus = _dadosVenda.bonus_ids_crm_bonus;
                    restante -= ItensVenda[i].vlr_desc_crm_bonus_default;
                }
                // The save decides the result, so a failed save returns false even though the PIN
                // was validated and the user id was already set on _dadosVenda.
                return _venda.PersisteProdutosAlterados(ItensVenda, false);
            }
            catch (Exception e)
            {
                // For an AggregateException only the first inner exception's message is shown; any
                // other exception shows its own message.
                clsFuncoes.Critica("CRM Bônus: " + (e is AggregateException ae ? ae.InnerException : e).Message);
                return false;
            }
        }

        /// <summary>
        /// Returns at once. The submit and sales-total steps run later on the thread pool, so the
        /// caller gets no result or error from them; each step catches and logs its own failures.
        /// </summary>
        public void ConfirmaFluxoUtilizacaoCrmBonus(PDV_VD _dadosVenda)
        {
            // Dispara a execução em uma nova thread, perdendo a sincronia
            // e mantendo um fluxo de execução paralelo
            Task.Run(async () =>
            {
                // Espera a disponibilidade em fila
                await _semaforoCrmBonus.WaitAsync();

                try
                {
                    // Submit runs first because it stores bonus_id_retorno_crm_bonus on the sale,
                    // and the sales-total step splits that field into GeneratedBonusIds.
                    await CrmBonusManager.Resolver<CrmBonusDadosVendaController>().ConfirmaUtilizacaoBonusAsync(_dadosVenda);
                    await CrmBonusManager.Resolver<CrmBonusDadosVendaController>().ConfirmaVendasBonusAsync(_dadosVenda);
                }
                finally
                {
                    // Released in finally, so a failing step cannot leave the semaphore held and
                    // block every later flow.
                    _semaforoCrmBonus.Release();
                }
            });
        }

        /// <summary>
        /// Tells the partner which campaign and bonus ids the sale used, along with items, payments
        /// and totals, and saves the returned bonus ids on PDV_VD. Once the request has been tried,
        /// a totals-state row is written as Pendente, on success and on failure alike.
        /// </summary>
        public async Task ConfirmaUtilizacaoBonusAsync(PDV_VD _dadosVenda)
        {
            var crmBonusTotals = new PDV_VD_CRM_BONUS_TOTALS
            {
                cd_emp = _dadosVenda.cd_emp,
                cd_filial = _dadosVenda.cd_filial,
                cd_cx = _dadosVenda.cd_cx,
                cd_vd = _dadosVenda.cd_vd,
                dt_vd = _dadosVenda.dt_vd,
                sts_envio_crm_bonus = eTipoStatusEnvioCrmBonus.Pendente.GetHashCode()
            };

            try
            {
                // There is nothing to confirm without an identified customer or a chosen campaign.
                // No totals-state row is written on this path, nor when BuscaDadosVenda fails
                // below.
                if (string.IsNullOrEmpty(_dadosVenda.user_id_crm_bonus) || _dadosVenda.id_campanha_crm_bonus == 0)
                    return;

                var bonusSubmitRequest = new BonusSubmitRequest();
                var ItensVenda = _venda.ObtenhaListaDeItensDaVenda(clsObjetos.intCdEmp, clsObjetos.intCdFilial, _dadosVenda.cd_vd, enumStProdVd.stNormal, "");
                var dsVenda = new DataSet();

                if (!BuscaDadosVenda(_dadosVenda, ref dsVenda))
                    return;

                bonusSubmitRequest.SalesType = "IN_STORE";
                bonusSubmitRequest.UserId = _dadosVenda.user_id_crm_bonus;
                bonusSubmitRequest.CampaignId = _dadosVenda.id_campanha_crm_bonus.ToString();
                // Only a utilizou_pin_master value of 1 sends true.
                bonusSubmitRequest.PinMaster = _dadosVenda.utilizou_pin_master == 1 ? true : false;
                bonusSubmitRequest.SellerName = MovimentoCaixa.sNomeOperador;
                // Splits the comma list saved by ValidaPinCrmBonus; an empty text gives a list
                // holding one empty string.
                bonusSubmitRequest.BonusIds = _dadosVenda.bonus_ids_crm_bonus.Split(',').ToList();
                // Invoice and terminal come from nr_ecf and the register number: nr_ecf 845 on
                // register 3 gives "NF-845" and "3".
                bonusSubmitRequest.Invoice = $"NF-{_dadosVenda.nr_ecf}";
                bonusSubmitRequest.Terminal = $"{clsObjetos.intNrCaixa}";
                // InternalOrderId is the register number followed by cd_vd with no separator, so
                // register 3 and sale 1520 give "31520". The sales-total and cancel requests build
                // it the same way.
                bonusSubmitRequest.InternalOrderId = $"{clsObjetos.intNrCaixa}{_dadosVenda.cd_vd}";
                // The text is empty when the sale has no tele-sales order.
                bonusSubmitRequest.ReferentialOrderId = _dadosVenda.nr_ped_televd > 0 ? $"{_dadosVenda.nr_ped_televd}" : "";
                
                bonusSubmitRequest.Items = new List<SubmitItem>();

                foreach (var item in ItensVenda)
                {
                    var bonusSubmitItem = new SubmitItem();
                    bonusSubmitItem.Sku = $"{item.cd_prod}";
                    bonusSubmitItem.ValueOf = item.vlr_tot_it.ToString("0.00", CultureInfo.InvariantCulture);
                    bonusSubmitItem.ValuePer = item.vlr_liq_it.ToString("0.00", CultureInfo.InvariantCulture);
                    bonusSubmitItem.Quantity = item.qt_it.ToLong().ToString();

                    bonusSubmitRequest.Items.Add(bonusSubmitItem);
                }

                bonusSubmitRequest.Payments = RetornaDadosPagamento(dsVenda.Tables[0].Rows[0]);
                bonusSubmitRequest.Totals = new CrmBonus.Models.Totals
                {
                    Subtotal = _dadosVenda.vlr_vd.ToString("0.00", CultureInfo.InvariantCulture),
                    CrmDiscounts = _dadosVenda.vlr_desc > 0 ?
                        _dadosVenda.vlr_desc.ToString("0.00", CultureInfo.InvariantCulture) : ItensVenda.Sum(x => (x.vlr_desc_crm_bonus_sku + x.vlr_desc_crm_bonus_default)).ToString("0.00", CultureInfo.InvariantCulture),
                    OtherDiscounts = ItensVenda.Sum(x => x.vlr_desc_it).ToString("0.00", CultureInfo.InvariantCulture),
                    Total = _dadosVenda.vlr_liq_vd.ToString("0.00", CultureInfo.InvariantCulture)
                };

                // The call is awaited directly, so failures reach the catches as their own
                // exception types rather than as AggregateException.
                var bonusSubmitResponse = await CrmBonusManager.Resolver<CrmBonusApiController>().SubmitBonusAsync(bonusSubmitRequest);

                if (bonusSubmitResponse != null && bonusSubmitResponse.BonusSubmitResponseData != null)
                {
                    // The stored value starts with BonusId, and each BonusSku is appended after a
                    // comma. BonusId "A" with SKUs "B" and "C" becomes "A,B,C"; a null BonusId
                    // with SKU "B" gives ",B". CancelaUtilizacaoBonus later sends this whole text
                    // as BonusId.
                    _dadosVenda.bonus_id_retorno_crm_bonus = bonusSubmitResponse?.BonusSubmitResponseData?.BonusId;

                    if (bonusSubmitResponse?.BonusSubmitResponseData?.BonusSku != null && bonusSubmitResponse.BonusSubmitResponseData.BonusSku.Any())
                    {
                        foreach (var bonusSku in bonusSubmitResponse.BonusSubmitResponseData.BonusSku)
                        {
                            _dadosVenda.bonus_id_retorno_crm_bonus = _dadosVenda.bonus_id_retorno_crm_bonus + "," + bonusSku;
                        }
                    }

                    // A failed update is only logged; the value is still set on _dadosVenda in
                    // memory.
                    if (!AtualizarBonusSubmitRetorno(_dadosVenda))
                    {
                        clsFuncoes.LogSistema($"{"Metódo " + MethodInfo.GetCurrentMethod().Name}{" \r\nNão foi possível atualizar dados da venda! Crm Bonus."}", false, false);
                    }
                }

                // Stored after any answer, including a null one. The row holds Pendente here, and
                // ConfirmaVendasBonusAsync later writes the same sale keys with its own status.
                _conexaoDB.UpdateOrInsertClass(crmBonusTotals, false, false, true);
            }
            catch (StoreCredentialsException e)
            {
                clsFuncoes.LogSistema($"{"Metódo " + MethodInfo.GetCurrentMethod().Name}{" \r\n" + e.Message}", false, false);
            }
            catch (Exception e)
            {
                if (e is AggregateException ae)
                    foreach (var ex in ae.InnerExceptions)
                        clsFuncoes.LogSistema($"{"Metódo " + MethodInfo.GetCurrentMethod().Name}{" \r\n" + ex.Message + "."}", false, false);
                else
                    clsFuncoes.LogSistema($"{"Metódo " + MethodInfo.GetCurrentMethod().Name}{" \r\n" + e.Message + "."}", false, false);
                
                // The catch writes the same Pendente row, so a failed submit still leaves a state
                // row; the StoreCredentialsException catch above does not write it.
                _conexaoDB.UpdateOrInsertClass(crmBonusTotals, false, false, true);
            }
        }

        /// <summary>
        /// Sends the sale totals with the generated bonus ids and the customer, and tracks the
        /// outcome in PDV_VD_CRM_BONUS_TOTALS. The row is AguardandoEnvio before sending, then
        /// Enviado with the returned SaleId, or Pendente with the error detail. Rows left as
        /// AguardandoEnvio are resent by ConfirmaReenvioVendasBonusAsync.
        /// </summary>
        public async Task ConfirmaVendasBonusAsync(PDV_VD _dadosVenda)
        {
            var crmBonusTotals = new PDV_VD_CRM_BONUS_TOTALS
            {
                cd_emp = _dadosVenda.cd_emp,
                cd_filial = _dadosVenda.cd_filial,
                cd_cx = _dadosVenda.cd_cx,
                cd_vd = _dadosVenda.cd_vd,
                dt_vd = _dadosVenda.dt_vd,
                sts_envio_crm_bonus = eTipoStatusEnvioCrmBonus.AguardandoEnvio.GetHashCode()
            };

            try
            {
                var salesTotalRequest = new SalesTotalRequest();
                var ItensVenda = _venda.ObtenhaListaDeItensDaVenda(clsObjetos.intCdEmp, clsObjetos.intCdFilial, _dadosVenda.cd_vd, enumStProdVd.stNormal, "");
                
                // Written before anything can fail. A sale whose send ends in an exception, an
                // empty answer or a failed BuscaDadosVenda stays AguardandoEnvio, and the retry
                // pass picks it up.
                _conexaoDB.UpdateOrInsertClass(crmBonusTotals, false, false, true);

                var dsVenda = new DataSet();

                if (!BuscaDadosVenda(_dadosVenda, ref dsVenda))
                    return;

                // Reset before BuscaDadosCliente so that a sale without customer data does not
                // reuse the previous sale's customer.
                _dadosCrmBonusDto = new DadosCrmBonusDto();

                BuscaDadosCliente(_dadosVenda);

                salesTotalRequest.SalesType = "IN_STORE";
                salesTotalRequest.SellerName = MovimentoCaixa.sNomeOperador;
                // bonus_id_retorno_crm_bonus comes from the submit step. If it is null, Split
                // throws and the catch stores the row as AguardandoEnvio for the retry pass.
                salesTotalRequest.GeneratedBonusIds = _dadosVenda.bonus_id_retorno_crm_bonus.Split(',').ToList();
                salesTotalRequest.InternalOrderId = $"{clsObjetos.intNrCaixa}{_dadosVenda.cd_vd}";
                salesTotalRequest.ReferentialOrderId = _dadosVenda.nr_ped_televd > 0 ? $"{_dadosVenda.nr_ped_televd}" : "";
                salesTotalRequest.Invoice = $"NF-{_dadosVenda.nr_ecf}";
                salesTotalRequest.Terminal = $"{clsObjetos.intNrCaixa}";
                // Null when the sale has no mobile number or no CPF digits.
                salesTotalRequest.Customer = PreencheCustomer();
                salesTotalRequest.Items = new List<ItensCrmBonus>();

                foreach (var item in ItensVenda)
                {
                    ItensCrmBonus itensCrmBonus = new ItensCrmBonus();
                    itensCrmBonus.Sku = $"{item.cd_prod}";
                    itensCrmBonus.ValueOf = item.vlr_tot_it.ToString("0.00", CultureInfo.InvariantCulture);
                    itensCrmBonus.ValuePer = item.vlr_liq_it.ToString("0.00", CultureInfo.InvariantCulture);
                    itensCrmBonus.Quantity = item.qt_it.ToLong().ToString();

                    salesTotalRequest.Items.Add(itensCrmBonus);
                }

                salesTotalRequest.Payments = RetornaDadosPagamento(dsVenda.Tables[0].Rows[0]);
                salesTotalRequest.Totals = new CrmBonus.Models.Totals
                {
                    Subtotal =  _dadosVenda.vlr_vd.ToString("0.00", CultureInfo.InvariantCulture),
                    CrmDiscounts = _dadosVenda.vlr_desc > 0 ?
                        _dadosVenda.vlr_desc.ToString("0.00", CultureInfo.InvariantCulture) : ItensVenda.Sum(x => (x.vlr_desc_crm_bonus_sku + x.vlr_desc_crm_bonus_default)).ToString("0.00", CultureInfo.InvariantCulture),
                    OtherDiscounts = ItensVenda.Sum(x => x.vlr_desc_it).ToString("0.00", CultureInfo.InvariantCulture),
                    Total = _dadosVenda.vlr_liq_vd.ToString("0.00", CultureInfo.InvariantCulture)
                };

                var responseSalesTotal = await CrmBonusManager.Resolver<CrmBonusApiController>().SubmitSaleTotalAsync(salesTotalRequest);

                // Success is judged by the presence of SalesTotalResponseData alone.
                if (responseSalesTotal != null && responseSalesTotal.SalesTotalResponseData != null)
                {
                    _dadosVenda.sale_id_crm_bonus = responseSalesTotal.SalesTotalResponseData.SaleId;

                    if (!AtualizarBonusTotalSalesRetorno(_dadosVenda))
                    {
                        clsFuncoes.LogSistema($"{"Metódo " + MethodInfo.GetCurrentMethod().Name}{" \r\nNão foi possível atualizar dados da venda! Crm Bonus."}", false, false);
                    }

                    // Enviado is written once the SaleId has been passed to the PDV_VD update,
                    // whatever that update returned.
                    crmBonusTotals.sts_envio_crm_bonus = eTipoStatusEnvioCrmBonus.Enviado.GetHashCode();
                    _conexaoDB.UpdateOrInsertClass(crmBonusTotals, false, false, true);
                }
                else if (responseSalesTotal != null &&
                    !string.IsNullOrEmpty(responseSalesTotal.Title) &&
                    !string.IsNullOrEmpty(responseSalesTotal.Detail))
                {
                    // An error answer needs both Title and Detail, and Detail is cut with Mid(0,
                    // 99) before it is stored. Pendente rows are not selected by
                    // ObtemVendasAguardandoEnvioCrmBonus. A non-null answer with no data, title or
                    // detail changes nothing, so the row stays AguardandoEnvio.
                    crmBonusTotals.descricao_erro = responseSalesTotal.Detail.Mid(0, 99);
                    crmBonusTotals.sts_envio_crm_bonus = eTipoStatusEnvioCrmBonus.Pendente.GetHashCode();
                    _conexaoDB.UpdateOrInsertClass(crmBonusTotals, false, false, true);
                }
            }
            catch (StoreCredentialsException e)
            {
                clsFuncoes.LogSistema($"{"Metódo " + MethodInfo.GetCurrentMethod().Name}{" \r\n" + e.Message}", false, false);
            }
            catch (Exception e)
            {
                if (e is AggregateException ae)
                    foreach (var ex in ae.InnerExceptions)
                        clsFuncoes.LogSistema($"{"Metódo " + MethodInfo.GetCurrentMethod().Name}{" \r\n" + ex.Message + "."}", false, false);
                else
                    clsFuncoes.LogSistema($"{"Metódo " + MethodInfo.GetCurrentMethod().Name}{" \r\n" + e.Message + "."}", false, false);

                // Writes the object as it stands, normally with AguardandoEnvio, so the sale is
                // retried.
                _conexaoDB.UpdateOrInsertClass(crmBonusTotals, false, false, true);
            }
        }

        /// <summary>
        /// Retry pass: for each totals-state row of this register that is still AguardandoEnvio, it
        /// reloads the sale and resends its totals. Every handled outcome (sale not found, view not
        /// found, success, error answer) sets Enviado so the row is not tried again. A null answer,
        /// or one without data, title and detail, leaves the row waiting.
        /// </summary>
        public async Task ConfirmaReenvioVendasBonusAsync()
        {
            try
            {
                var listCrmBonus = ObtemVendasAguardandoEnvioCrmBonus();

                foreach (var crmBonus in listCrmBonus)
                {
                    var _dadosVenda = new PDV_VD();
                    // st_vd = 0 is part of the filter, so a sale stored with any other st_vd value
                    // counts as not found and its row is closed below.
                    var sql = $"cd_emp = {crmBonus.cd_emp} and cd_filial = {crmBonus.cd_filial} and cd_vd = {crmBonus.cd_vd} and cd_cx = {crmBonus.cd_cx} and st_vd = 0 ";
                    
                    // getReg fills _dadosVenda from PDV_VD through the ref parameter; the later
                    // steps read cd_vd, nr_ecf and the partner fields from it.
                    if (_conexaoDB.getReg(ref _dadosVenda, 1, sql) == false)
                    {
                        clsFuncoes.LogSistema("Não foi possível encontrar venda para envio do totals crm bonus", false, false);
                        clsFuncoes.GeraLogObjeto(crmBonus, "Dados venda tabela crm bonus");
                        // Setting Enviado stops a sale that cannot be found from being retried on
                        // every pass; the row object is logged for tracing.
                        crmBonus.sts_envio_crm_bonus = eTipoStatusEnvioCrmBonus.Enviado.GetHashCode();
                        _conexaoDB.UpdateOrInsertClass(crmBonus, false, false, true);
                        continue;
                    }
                        
                    // Items and BuscaDadosVenda use the company, branch and register from
                    // clsObjetos. This matches the row, because ObtemVendasAguardandoEnvioCrmBonus
                    // selects only rows of that register.
                    var ItensVenda = _venda.ObtenhaListaDeItensDaVenda(clsObjetos.intCdEmp, clsObjetos.intCdFilial, _dadosVenda.cd_vd, enumStProdVd.stNormal, "");
                    var dsVenda = new DataSet();

                    var salesTotalRequest = new SalesTotalRequest();

                    if (!BuscaDadosVenda(_dadosVenda, ref dsVenda))
                    {
                        crmBonus.sts_envio_crm_bonus = eTipoStatusEnvioCrmBonus.Enviado.GetHashCode();
                        _conexaoDB.UpdateOrInsertClass(crmBonus, false, false, true);
                        continue;
                    }

                    // Reset for each sale inside the loop, so one sale's customer data is not sent
                    // with the next.
                    _dadosCrmBonusDto = new DadosCrmBonusDto();

                    BuscaDadosCliente(_dadosVenda);

                    salesTotalRequest.SalesType = "IN_STORE";
                    salesTotalRequest.SellerName = MovimentoCaixa.sNomeOperador;
                    // A null bonus_id_retorno_crm_bonus gives an empty list here.
                    salesTotalRequest.GeneratedBonusIds = _dadosVenda.bonus_id_retorno_crm_bonus?.Split(',').ToList() ?? new List<string>();
                    salesTotalRequest.InternalOrderId = $"{clsObjetos.intNrCaixa}{_dadosVenda.cd_vd}";
                    salesTotalRequest.ReferentialOrderId = _dadosVenda.nr_ped_televd > 0 ? $"{_dadosVenda.nr_ped_televd}" : "";
                    salesTotalRequest.Invoice = $"NF-{_dadosVenda.nr_ecf}";
                    salesTotalRequest.Terminal = $"{clsObjetos.intNrCaixa}";
                    salesTotalRequest.Customer = PreencheCustomer();
                    salesTotalRequest.Items = new List<ItensCrmBonus>();

                    foreach (var item in ItensVenda)
                    {
                        ItensCrmBonus itensCrmBonus = new ItensCrmBonus();
                        itensCrmBonus.Sku = $"{item.cd_prod}";
                        itensCrmBonus.ValueOf = item.vlr_tot_it.ToString("0.00", CultureInfo.InvariantCulture);
                        itensCrmBonus.ValuePer = item.vlr_liq_it.ToString("0.00", CultureInfo.InvariantCulture);
                        itensCrmBonus.Quantity = item.qt_it.ToLong().ToString();

                        salesTotalRequest.Items.Add(itensCrmBonus);
                    }

                    salesTotalRequest.Payments = RetornaDadosPagamento(dsVenda.Tables[0].Rows[0]);

                    salesTotalRequest.Totals = new CrmBonus.Models.Totals
                    {
                        Subtotal = _dadosVenda.vlr_vd.ToString("0.00", CultureInfo.InvariantCulture),
                        CrmDiscounts = _dadosVenda.vlr_desc > 0 ?
                        _dadosVenda.vlr_desc.ToString("0.00", CultureInfo.InvariantCulture) : ItensVenda.Sum(x => (x.vlr_desc_crm_bonus_sku + x.vlr_desc_crm_bonus_default)).ToString("0.00", CultureInfo.InvariantCulture),
                        OtherDiscounts = ItensVenda.Sum(x => x.vlr_desc_it).ToString("0.00", CultureInfo.InvariantCulture),
                        Total = _dadosVenda.vlr_liq_vd.ToString("0.00", CultureInfo.InvariantCulture)
                    };

                    // Sales are sent one at a time. An exception leaves the loop through the outer
                    // catch, and the remaining rows stay AguardandoEnvio for the next pass.
                    var responseSalesTotal = await CrmBonusManager.Resolver<CrmBonusApiController>().SubmitSaleTotalAsync(salesTotalRequest);

                    if (responseSalesTotal != null && responseSalesTotal.SalesTotalResponseData != null)
                    {
                        _dadosVenda.sale_id_crm_bonus = responseSalesTotal.SalesTotalResponseData.SaleId;

                        if (!AtualizarBonusTotalSalesRetorno(_dadosVenda))
                        {
                            clsFuncoes.LogSistema($"{"Metódo " + MethodInfo.GetCurrentMethod().Name}{" \r\nNão foi possível atualizar dados da venda! Crm Bonus."}", false, false);
                        }

                        crmBonus.sts_envio_crm_bonus = eTipoStatusEnvioCrmBonus.Enviado.GetHashCode();
                        _conexaoDB.UpdateOrInsertClass(crmBonus, false, false, true);
                    }
                    else if (responseSalesTotal != null && 
                        !string.IsNullOrEmpty(responseSalesTotal.Title) && 
                        !string.IsNullOrEmpty(responseSalesTotal.Detail))
                    {
                        // Here an error answer closes the row as Enviado and keeps the partner's
                        // detail in descricao_erro.
                        crmBonus.descricao_erro = responseSalesTotal.Detail.Mid(0, 99);
                        crmBonus.sts_envio_crm_bonus = eTipoStatusEnvioCrmBonus.Enviado.GetHashCode();
                        _conexaoDB.UpdateOrInsertClass(crmBonus, false, false, true);

                    }
                }
            }
            catch (StoreCredentialsException e)
            {
                clsFuncoes.LogSistema($"{"Metódo " + MethodInfo.GetCurrentMethod().Name}{" \r\n" + e.Message}", false, false);
            }
            catch (Exception e)
            {
                if (e is AggregateException ae)
                    foreach (var ex in ae.InnerExceptions)
                        clsFuncoes.LogSistema($"{"Metódo " + MethodInfo.GetCurrentMethod().Name}{" \r\n" + ex.Message + "."}", false, false);
                else
                    clsFuncoes.LogSistema($"{"Metódo " + MethodInfo.GetCurrentMethod().Name}{" \r\n" + e.Message + "."}", false, false);
            }
        }

        /// <summary>
        /// Asks the partner to cancel the bonus use recorded for the sale. Nothing is sent unless
        /// both the user id and the stored return ids are present. The answer's Message is logged,
        /// and nothing is written locally.
        /// </summary>
        public void CancelaUtilizacaoBonus(ref PDV_VD _dadosVenda)
        {
            try
            {
                if (string.IsNullOrEmpty(_dadosVenda.user_id_crm_bonus) || string.IsNullOrEmpty(_dadosVenda.bonus_id_retorno_crm_bonus))
                    return;

                var bonusCancelRequest = new BonusCancelRequest();
                bonusCancelRequest.UserId = _dadosVenda.user_id_crm_bonus;
                // The whole comma-joined text built in ConfirmaUtilizacaoBonusAsync goes as a
                // single BonusId value.
                bonusCancelRequest.BonusId = _dadosVenda.bonus_id_retorno_crm_bonus;
                var response = Task.Run(async () => await CrmBonusManager.Resolver<CrmBonusApiController>().CancelBonusAsync(bonusCancelRequest)).Result;

                if (response != null && !string.IsNullOrEmpty(response.Message))
                {
                    clsFuncoes.LogSistema($"{"Metódo " + MethodInfo.GetCurrentMethod().Name}{" \r\n" + response.Message + "."}", false, false);
                }
            }
            catch (StoreCredentialsException e)
            {
                clsFuncoes.LogSistema($"{"Metódo " + MethodInfo.GetCurrentMethod().Name}{" \r\n" + e.Message}", false, false);
            }
            catch (Exception e)
            {
                if (e is AggregateException ae)
                    foreach (var ex in ae.InnerExceptions)
                        clsFuncoes.LogSistema($"{"Metódo " + MethodInfo.GetCurrentMethod().Name}{" \r\n" + ex.Message + "."}", false, false);
                else
                    clsFuncoes.LogSistema($"{"Metódo " + MethodInfo.GetCurrentMethod().Name}{" \r\n" + e.Message + "."}", false, false);
            }
        }

        /// <summary>
        /// Cancels the sales-total record by InternalOrderId; only sales with a partner user id are
        /// cancelled.
        /// </summary>
        public void CancelaVendasBonus(ref PDV_VD _dadosVenda)
        {
            try
            {
                if (string.IsNullOrEmpty(_dadosVenda.user_id_crm_bonus))
                    return;
                
                var cancelSalesTotalRequest = new CancelSalesTotalRequest();
                // Built from the current register number and cd_vd in the same way as in the
                // submit and sales-total requests, so it matches those ids only when run on the
                // same register.
                cancelSalesTotalRequest.InternalOrderId = $"{clsObjetos.intNrCaixa}{_dadosVenda.cd_vd}";

                var response = Task.Run(async () => await CrmBonusManager.Resolver<CrmBonusApiController>().CancelSaleTotalAsync(cancelSalesTotalRequest)).Result;

                if (response != null && !string.IsNullOrEmpty(response.Message))
                {
                    clsFuncoes.LogSistema($"{"Metódo " + MethodInfo.GetCurrentMethod().Name}{" \r\n" + response.Message + "."}", false, false);
                }
            }
            catch (StoreCredentialsException e)
            {
                clsFuncoes.LogSistema($"{"Metódo " + MethodInfo.GetCurrentMethod().Name}{" \r\n" + e.Message}", false, false);
            }
            catch (Exception e)
            {
                if (e is AggregateException ae)
                    foreach (var ex in ae.InnerExceptions)
                        clsFuncoes.LogSistema($"{"Metódo " + MethodInfo.GetCurrentMethod().Name}{" \r\n" + ex.Message + "."}", false, false);
                else
                    clsFuncoes.LogSistema($"{"Metódo " + MethodInfo.GetCurrentMethod().Name}{" \r\n" + e.Message + "."}", false, false);
            }
        }

        /// <summary>
        /// Loads the customer data that feeds _dadosCrmBonusDto. For a sale from a quote, the
        /// partner CPF is first taken from the quote's row. Without a CPF nothing is loaded and the
        /// DTO stays as the caller reset it, so PreencheCustomer returns null.
        /// </summary>
        public void BuscaDadosCliente(PDV_VD _dadosVenda)
        {
            if (_dadosVenda.nr_orc > 0)
            {
                // RetornaClienteOrcOuTeleVendas checks the tele-sales order first, so a sale with
                // both numbers set uses the tele-sales row.
                DataRow rowClienteOrcTele = RetornaClienteOrcOuTeleVendas(_dadosVenda);
                if (rowClienteOrcTele != null)
                    _dadosVenda.cpf_cliente_parceiro = rowClienteOrcTele["cgc_cpf"].ToString();
            }

            if (String.IsNullOrEmpty(_dadosVenda.cpf_cliente_parceiro))
                return;

            // Failures while reading the customer are logged and the send goes on, either without
            // customer data or with whatever fields were filled before the error.
            try
            {
                PreencheDadosClienteCrmBonus(_dadosVenda);
            }
            catch (Exception e)
            {
                clsFuncoes.LogSistema($"Erro na rotina BuscaDadosCliente CrmBonus: {e.Message}", false, false);
            }
        }

        private void PreencheDadosClienteCrmBonus(PDV_VD dadosVenda)
        {
            if (dadosVenda == null)
                return;

            // The quote or tele-sales row takes precedence. For a plain sale that lookup logs and
            // returns null, and the row saved for this sale in PDV_VD_CPL_CRM_BONUS is used
            // instead.
            DataRow rowCliente = RetornaClienteOrcOuTeleVendas(dadosVenda) ?? RetornaClientePDVCRMBonus(dadosVenda);

            if (rowCliente != null)
            {
                // The mobile number is kept as digits only, the form that ValidaCelular checks
                // later.
                _dadosCrmBonusDto.Celular = clsFuncoes.LimpaNumeros(rowCliente["celular_cli"].ToString().Trim());
                _dadosCrmBonusDto.NomeCliente = clsFuncoes.RemoverCharEspecial(rowCliente["nome_cliente"].ToString());
                _dadosCrmBonusDto.Email = rowCliente["email_cli"].ToString();
                // The birth date is kept only when the column holds digits, then formatted as
                // dd/MM/yyyy; PreencheCustomer formats it once more.
                _dadosCrmBonusDto.DtNascimento = string.IsNullOrEmpty(clsFuncoes.LimpaNumeros(rowCliente["dt_nasc_cli"].ToString())) ? string.Empty : rowCliente["dt_nasc_cli"].ToDate().FormatarData("dd/MM/yyyy");
                _dadosCrmBonusDto.CPF = rowCliente["cgc_cpf"].ToString();
                // SexoCli is cleared here, which makes PreencheCustomer send Gender as null for
                // this data.
                _dadosCrmBonusDto.SexoCli = null;
                // Null when the sale has no agreement code or the agreement is not found.
                _dadosCrmBonusDto.CustomData = RetornaDadosConvenioCliente(dadosVenda);
            }
        }

        /// <summary>
        /// Builds the Customer block from _dadosCrmBonusDto. A field that fails its check goes as
        /// an empty text rather than dropping the whole customer. The phone is checked by
        /// ValidaCelular, the email by ValidaEmail after lowercasing, and the CPF by ValidaCNPJCPF.
        /// </summary>
        private Customer PreencheCustomer()
        {
            // Without a mobile number or any CPF digits there is no customer block at all, and the
            // request carries Customer as null.
            if (string.IsNullOrEmpty(_dadosCrmBonusDto.Celular) || string.IsNullOrEmpty(clsFuncoes.LimpaNumeros(_dadosCrmBonusDto.CPF)))
                return null;
            
            // Gender maps SexoCli 0 to "M" and any other value to "F"; a null SexoCli stays null.
            Customer customer = new Customer()
            {
                CountryCode = 55,
                Phone = ValidaCelular(_dadosCrmBonusDto.Celular) ? _dadosCrmBonusDto.Celular : "",
                Name = _dadosCrmBonusDto.NomeCliente?.ToUpper(),
                Email = ValidaEmail(_dadosCrmBonusDto.Email?.ToLower()) ? _dadosCrmBonusDto.Email?.ToLower() : "",
                Birth = string.IsNullOrEmpty(clsFuncoes.LimpaNumeros(_dadosCrmBonusDto.DtNascimento)) ? string.Empty : _dadosCrmBonusDto.DtNascimento.ToDate().FormatarData("dd/MM/yyyy"),
                Gender = _dadosCrmBonusDto?.SexoCli != null ? (_dadosCrmBonusDto.SexoCli == 0 ? "M" : "F") : null,
                DocumentType = "CPF",
                DocumentNumber = clsFuncoes.ValidaCNPJCPF(clsFuncoes.LimpaNumeros(_dadosCrmBonusDto.CPF), false) ? clsFuncoes.LimpaNumeros(_dadosCrmBonusDto.CPF) : "",
                CustomData = _dadosCrmBonusDto.CustomData
            };
            
            return customer;
        }

        /// <summary>
        /// Strips every non-digit, then requires an optional 55 prefix, a two-digit area code not
        /// starting with 0, the digit 9 and eight more digits. "(11) 91234-5678" becomes
        /// 11912345678 and matches, and so does 5511912345678. 1134567890 fails, because no 9
        /// follows the area code.
        /// </summary>
        private bool ValidaCelular(string celular)
        {
            if (string.IsNullOrEmpty(celular)) return false;
            string digitosApenas = Regex.Replace(celular, @"[^\d]", "");
            Regex regex = new Regex(@"^(?:55)?([1-9][0-9])9\d{8}$");
            return regex.IsMatch(digitosApenas);
        }

        private bool ValidaEmail(string email)
        {
            if (string.IsNullOrEmpty(email)) return false;
            Regex regex = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");
            return regex.IsMatch(email) && email.Length <= 100;
        }

        /// <summary>
        /// Returns the sale's agreement as custom data, with the keys conv_cli (code) and convenio
        /// (description), taken from the first RC_CLI_CONV row for cd_conv. Returns null when
        /// cd_conv is 0 or the query fails.
        /// </summary>
        private Dictionary<string, string> RetornaDadosConvenioCliente(PDV_VD dadosVenda)
        {
            if (dadosVenda.cd_conv == 0) return null;

            var strSQL = new StringBuilder();
            DataSet dsConvenioCliente = new DataSet();
            Dictionary<string, string> crmConvenio = new Dictionary<string, string>();
            
            strSQL.Clear();
            strSQL.Append($"SELECT CD_CONV ,DS_CONV FROM RC_CLI_CONV WHERE CD_CONV = {dadosVenda.cd_conv}");

            if (!_conexaoDB.getReg(ref dsConvenioCliente, strSQL, 1))
                return null;

            crmConvenio.Add("conv_cli", dsConvenioCliente.Tables[0].Rows[0]["CD_CONV"].ToString());
            crmConvenio.Add("convenio", dsConvenioCliente.Tables[0].Rows[0]["DS_CONV"].ToString());

            return crmConvenio;
        }

        /// <summary>
        /// Returns the customer row saved in EST_ORC_CPL_CRM_BONUS for the sale's tele-sales order
        /// or, when there is none, for its quote. Only the first row is returned. It logs and
        /// returns null when neither number is set, the query fails or no row exists.
        /// </summary>
        internal DataRow RetornaClienteOrcOuTeleVendas(PDV_VD dadosVenda)
        {
            var strSQL = new StringBuilder();
            DataSet _dsCliente = new DataSet();

            strSQL.Clear();

            if (dadosVenda.nr_ped_televd > 0)
                strSQL.AppendFormat("SELECT * FROM EST_ORC_CPL_CRM_BONUS WHERE CD_EMP = {0} AND CD_FILIAL = {1} AND CD_PED_TELEVD = {2}", clsObjetos.intCdEmp, clsObjetos.intCdFilial, dadosVenda.nr_ped_televd);
            else if (dadosVenda.nr_orc > 0)
                strSQL.AppendFormat("SELECT * FROM EST_ORC_CPL_CRM_BONUS WHERE CD_EMP = {0} AND CD_FILIAL = {1} AND CD_ORC = {2}", clsObjetos.intCdEmp, clsObjetos.intCdFilial, dadosVenda.nr_orc);
            else
            {
                clsFuncoes.LogSistema("Não é venda oriunda orçamento/tele-vendas: nr_ped_televd e nr_orc estão zerados.", false, false);
                return null;
            }

            if (!_conexaoDB.getReg(ref _dsCliente, strSQL, 1))
            {
                clsFuncoes.LogSistema("Erro ao buscar dados do cliente CRM bônus.", false, false);
                return null;
            }
            
            if (_dsCliente.Tables.Count == 0 || _dsCliente.Tables[0].Rows.Count == 0)
            {
                clsFuncoes.LogSistema("Nenhum dado encontrado na tabela EST_ORC_CPL_CRM_BONUS.", false, false);
                return null;
            }
            
            return _dsCliente.Tables[0].Rows[0];
        }

        /// <summary>
        /// Returns the customer row saved for this sale on this register in PDV_VD_CPL_CRM_BONUS.
        /// Only the first row is returned, and a failed query gives null.
        /// </summary>
        private DataRow RetornaClientePDVCRMBonus(PDV_VD dadosVenda)
        {
            var strSQL = new StringBuilder();

            DataSet dtView = new DataSet();

            strSQL.Clear();
            strSQL.Append($@"SELECT * FROM PDV_VD_CPL_CRM_BONUS WHERE cd_emp = {clsObjetos.intCdEmp} and cd_filial = {clsObjetos.intCdFilial} and cd_vd = {dadosVenda.cd_vd} and cd_cx = {clsObjetos.intNrCaixa}");

            if (!_conexaoDB.getReg(ref dtView, strSQL, 1))
            {
                clsFuncoes.LogSistema("Não tem Dados do cliente crm bônus para envio!", false, false);
                return null;
            }

            return dtView.Tables[0].Rows[0];
        }

        /// <summary>
        /// Loads the sale from the v_nfce_env view, filtered to normal-state items, ordered by
        /// cd_it and joined with the card data of PDV_VD_TEF. On failure it sets dataSet to null
        /// and returns false, so callers return before touching Tables[0].
        /// </summary>
        private bool BuscaDadosVenda(PDV_VD _dadosVenda, ref DataSet dataSet)
        {
            var strSQL = new StringBuilder();
            var dataSetToReturn = true;

            strSQL.Clear();

            strSQL.Append(" SELECT v_nfce_env.nr_ecf, v_nfce_env.dt_vd, v_nfce_env.cd_cli, v_nfce_env.cd_vd, v_nfce_env.cgc_cpf, v_nfce_env.nm_cli, ");
            strSQL.Append("     v_nfce_env.vlr_dinh, v_nfce_env.vlr_chqs, v_nfce_env.vlr_cartao_debito, v_nfce_env.vlr_cartao_credito, v_nfce_env.vlr_qr_beltaro,");
            strSQL.Append("     v_nfce_env.vlr_crediario, v_nfce_env.vlr_conv, v_nfce_env.vlr_dup, v_nfce_env.vlr_tickets, v_nfce_env.vlr_ncc, v_nfce_env.vlr_conv_pbm,");
            strSQL.Append("     v_nfce_env.vlr_desc, v_nfce_env.vlr_to_bruto_it, v_nfce_env.vlr_to_liq_it, v_nfce_env.vlr_to_liq_vd, v_nfce_env.ean, v_nfce_env.cd_it,");
            strSQL.Append("     v_nfce_env.cd_prod, v_nfce_env.ds_prod, v_nfce_env.ncm_prod, v_nfce_env.cd_un_vd, v_nfce_env.qt_it, v_nfce_env.vlr_it, ");
            strSQL.Append("     v_nfce_env.vlr_tot_it, v_nfce_env.vlr_desc_it, v_nfce_env.vlr_frete_tot, v_nfce_env.vlr_frete_rat,");
            strSQL.Append("     v_nfce_env.cd_trib_fc, v_nfce_env.tipo_imposto, v_nfce_env.tx_icms_it, v_nfce_env.vlr_liq_it, v_nfce_env.cd_nf_serie, v_nfce_env.cd_vend,");
            strSQL.Append("     v_nfce_env.vlr_imposto, v_nfce_env.vlr_imposto_uf, v_nfce_env.vlr_imposto_mun, v_nfce_env.vlr_desc_tot_rat, v_nfce_env.partner_promotion_id,");
            strSQL.Append("     v_nfce_env.inf_cpl_nfce, v_nfce_env.homolog_nfce, v_nfce_env.url_danfe_nfce, v_nfce_env.chv_nfce, v_nfce_env.aut_nfce, ");
            strSQL.Append("     v_nfce_env.sts_pend, v_nfce_env.ds_motivo, v_nfce_env.dt_emi, v_nfce_env.vlr_troco, v_nfce_env.cd_prod_kit, v_nfce_env.end_cli, ");
            strSQL.Append("     tef.qt_parc, tef.ds_bandeira ");
            strSQL.Append(" FROM v_nfce_env ");
            // The LEFT JOIN keeps the sale when it has no card transaction. qt_parc and
            // ds_bandeira then come back as DBNull, which RetornaDadosPagamento turns into empty
            // text through ToString.
            strSQL.Append(" LEFT JOIN PDV_VD_TEF tef ON tef.cd_emp = v_nfce_env.cd_emp ");
            strSQL.Append("     AND tef.cd_filial = v_nfce_env.cd_filial ");
            strSQL.Append("     AND tef.cd_vd = v_nfce_env.cd_vd ");
            strSQL.Append(" WHERE v_nfce_env.cd_emp = " + clsObjetos.intCdEmp.ToString());
            strSQL.Append(" AND v_nfce_env.cd_filial = " + clsObjetos.intCdFilial.ToString());
            strSQL.Append(" AND v_nfce_env.cd_cx = " + clsObjetos.intNrCaixa.ToString());
            strSQL.Append(" AND v_nfce_env.cd_vd = " + _dadosVenda.cd_vd.ToString());
            strSQL.Append(" AND v_nfce_env.st_it = " + enumStProdVd.stNormal.GetHashCode().ToString());
            strSQL.Append(" ORDER BY v_nfce_env.cd_it");
            
            if (!_conexaoDB.getReg(ref dataSet, strSQL, 1))
            {
                clsFuncoes.LogSistema("Dados da venda v_nfce_env não encontrado para Confirmação Api Crm BÔNUS!", false, false);
                dataSet = null;
                dataSetToReturn = false;
            }

            return dataSetToReturn;
        }

        /// <summary>
        /// Saves only the chosen campaign id on the PDV_VD row for this sale and register, and
        /// returns the result of ExecutaSQL.
        /// </summary>
        private bool AtualizarDadosVendaCampanha(PDV_VD _dadosVenda)
        {
           var sql = $@"
                UPDATE PDV_VD
                SET id_campanha_crm_bonus = {_dadosVenda.id_campanha_crm_bonus}
                WHERE cd_emp = {clsObjetos.intCdEmp} AND cd_filial = {clsObjetos.intCdFilial} AND cd_vd = {_dadosVenda.cd_vd} AND cd_cx = {clsObjetos.intNrCaixa}";

            return _conexaoDB.ExecutaSQL(sql);
        }

        /// <summary>
        /// Stores the returned bonus ids on PDV_VD. Single quotes are doubled, so O'B is written as
        /// 'O''B', and a null value ends up as an empty text between the quotes.
        /// </summary>
        private bool AtualizarBonusSubmitRetorno(PDV_VD _dadosVenda)
        {
            var sql = $@"
                            UPDATE PDV_VD
                            SET  bonus_id_retorno_crm_bonus = '{_dadosVenda.bonus_id_retorno_crm_bonus?.Replace("'", "''")}'
                            WHERE cd_emp = {clsObjetos.intCdEmp} AND cd_filial = {clsObjetos.intCdFilial} AND cd_vd = {_dadosVenda.cd_vd} AND cd_cx = {clsObjetos.intNrCaixa}";

            return _conexaoDB.ExecutaSQL(sql);
        }

        /// <summary>
        /// Stores the SaleId from the sales-total answer in the same way, with quotes doubled.
        /// </summary>
        private bool AtualizarBonusTotalSalesRetorno(PDV_VD _dadosVenda)
        {
            var sql = $@"
                            UPDATE PDV_VD
                            SET  sale_id_crm_bonus = '{_dadosVenda.sale_id_crm_bonus?.Replace("'", "''")}'
                            WHERE cd_emp = {clsObjetos.intCdEmp} AND cd_filial = {clsObjetos.intCdFilial} AND cd_vd = {_dadosVenda.cd_vd} AND cd_cx = {clsObjetos.intNrCaixa}";

            return _conexaoDB.ExecutaSQL(sql);
        }

        /// <summary>
        /// Lists the totals-state rows of this company, branch and register that are still
        /// AguardandoEnvio. A failed query is only logged, and the conversion still runs on
        /// whatever the DataSet holds. Any exception is logged and the empty list is returned, so
        /// the retry pass then does nothing.
        /// </summary>
        private List<PDV_VD_CRM_BONUS_TOTALS> ObtemVendasAguardandoEnvioCrmBonus()
        {
            List<PDV_VD_CRM_BONUS_TOTALS> crmBonusTotals = new List<PDV_VD_CRM_BONUS_TOTALS>();

            try
            {
                var strSQL = new StringBuilder();
                DataSet dsCrmBonusTotals = new DataSet();

                strSQL.Append(" SELECT * ");
                strSQL.Append(" FROM PDV_VD_CRM_BONUS_TOTALS");
                strSQL.Append(" WHERE cd_emp = " + clsObjetos.intCdEmp.ToString());
                strSQL.Append(" AND cd_filial = " + clsObjetos.intCdFilial.ToString());
                strSQL.Append(" AND cd_cx = " + clsObjetos.intNrCaixa.ToString());
                strSQL.Append(" AND sts_envio_crm_bonus = " + eTipoStatusEnvioCrmBonus.AguardandoEnvio.GetHashCode().ToString());
                
                if (!_conexaoDB.getReg(ref dsCrmBonusTotals, strSQL, 1))
                    clsFuncoes.LogSistema("Não foi possível encontrar vendas pendente crm bonus.", false, false);

                crmBonusTotals = _conexaoDB.DataSetToClassList<PDV_VD_CRM_BONUS_TOTALS>(dsCrmBonusTotals);
            }
            catch (Exception e)
            {
                clsFuncoes.LogSistema($"Erro ao encontrar vendas pendente crm bonus.\r\n {e.StackTrace}", false, false);
            }

            return crmBonusTotals;
        }

        /// <summary>
        /// Turns the payment columns of one view row into partner payments: one entry for each
        /// column above zero, in a fixed order. Several columns share a type and the Outros id, so
        /// a type can appear more than once. Example: vlr_dinh 30 and vlr_cartao_credito 70 give
        /// CASH "30.00" with installments "1" and CREDIT_CARD "70.00" with the qt_parc
        /// installments.
        /// </summary>
        private List<PDVNFCe.CrmBonus.Models.Payment> RetornaDadosPagamento(DataRow dRowVd)
        {
            PDVNFCe.CrmBonus.Models.Payment crmBonusPagamento;
            List<PDVNFCe.CrmBonus.Models.Payment> crmBonusPagamentos = new List<PDVNFCe.CrmBonus.Models.Payment>();

            if (dRowVd["vlr_dinh"].ToDouble() > 0)
            {
                crmBonusPagamento = new PDVNFCe.CrmBonus.Models.Payment();
                crmBonusPagamento.Id = enumTpPagApiCrmBonus.Dinheiro.GetHashCode().ToString();
                crmBonusPagamento.SystemId = enumTpPagApiCrmBonus.Dinheiro.GetHashCode().ToString();
                crmBonusPagamento.SystemName = string.Empty;
                crmBonusPagamento.Type = "CASH";
                crmBonusPagamento.Value = dRowVd["vlr_dinh"].ToDouble().ToString("0.00", CultureInfo.InvariantCulture);
                crmBonusPagamento.Installments = "1";

                crmBonusPagamentos.Add(crmBonusPagamento);
            }

            if (dRowVd["vlr_chqs"].ToDouble() > 0)
            {
                crmBonusPagamento = new PDVNFCe.CrmBonus.Models.Payment();
                crmBonusPagamento.Id = enumTpPagApiCrmBonus.Cheque.GetHashCode().ToString();
                crmBonusPagamento.SystemId = enumTpPagApiCrmBonus.Cheque.GetHashCode().ToString();
                crmBonusPagamento.SystemName = string.Empty;
                crmBonusPagamento.Type = "CHECK";
                crmBonusPagamento.Value = dRowVd["vlr_chqs"].ToDouble().ToString("0.00", CultureInfo.InvariantCulture);
                
                crmBonusPagamento.Installments = "1";

                crmBonusPagamentos.Add(crmBonusPagamento);
            }

            if (dRowVd["vlr_cartao_debito"].ToDouble() > 0)
            {
                crmBonusPagamento = new PDVNFCe.CrmBonus.Models.Payment();
                crmBonusPagamento.Id = enumTpPagApiCrmBonus.CartãoDebito.GetHashCode().ToString();
                crmBonusPagamento.SystemId = enumTpPagApiCrmBonus.CartãoDebito.GetHashCode().ToString();
                // Debit and credit both take the card brand and installment count from the joined
                // card row; with no card row both are empty texts.
                crmBonusPagamento.SystemName = dRowVd["ds_bandeira"].ToString();
                crmBonusPagamento.Type = "DEBIT_CARD";
                crmBonusPagamento.Value = dRowVd["vlr_cartao_debito"].ToDouble().ToString("0.00", CultureInfo.InvariantCulture);
                crmBonusPagamento.Installments = dRowVd["qt_parc"].ToString();

                crmBonusPagamentos.Add(crmBonusPagamento);
            }

            if (dRowVd["vlr_cartao_credito"].ToDouble() > 0)
            {
                crmBonusPagamento = new PDVNFCe.CrmBonus.Models.Payment();
                crmBonusPagamento.Id = enumTpPagApiCrmBonus.CartãoCredito.GetHashCode().ToString();
                crmBonusPagamento.SystemId = enumTpPagApiCrmBonus.CartãoCredito.GetHashCode().ToString();
                crmBonusPagamento.SystemName = dRowVd["ds_bandeira"].ToString();
                crmBonusPagamento.Type = "CREDIT_CARD";
                crmBonusPagamento.Value = dRowVd["vlr_cartao_credito"].ToDouble().ToString("0.00", CultureInfo.InvariantCulture);
                crmBonusPagamento.Installments = dRowVd["qt_parc"].ToString();

                crmBonusPagamentos.Add(crmBonusPagamento);
            }

            // The QR payment column goes as PIX with the Outros id, carrying the joined card brand
            // as SystemName.
            if (dRowVd["vlr_qr_beltaro"].ToDouble() > 0)
            {
                crmBonusPagamento = new PDVNFCe.CrmBonus.Models.Payment();
                crmBonusPagamento.Id = enumTpPagApiCrmBonus.Outros.GetHashCode().ToString();
                crmBonusPagamento.SystemId = enumTpPagApiCrmBonus.Outros.GetHashCode().ToString();
                crmBonusPagamento.SystemName = dRowVd["ds_bandeira"].ToString();
                crmBonusPagamento.Type = "PIX";
                crmBonusPagamento.Value = dRowVd["vlr_qr_beltaro"].ToDouble().ToString("0.00", CultureInfo.InvariantCulture);
                crmBonusPagamento.Installments = "1";

                crmBonusPagamentos.Add(crmBonusPagamento);
            }

            // Store credit here, tickets and vlr_ncc below all go as STORE_CREDIT entries, one for
            // each column above zero.
            if (dRowVd["vlr_crediario"].ToDouble() > 0)
            {
                crmBonusPagamento = new PDVNFCe.CrmBonus.Models.Payment();
                crmBonusPagamento.Id = enumTpPagApiCrmBonus.Outros.GetHashCode().ToString();
                crmBonusPagamento.SystemId = enumTpPagApiCrmBonus.Outros.GetHashCode().ToString();
                crmBonusPagamento.SystemName = string.Empty;
                crmBonusPagamento.Type = "STORE_CREDIT";
                crmBonusPagamento.Value = dRowVd["vlr_crediario"].ToDouble().ToString("0.00", CultureInfo.InvariantCulture);
                crmBonusPagamento.Installments = "1";

                crmBonusPagamentos.Add(crmBonusPagamento);
            }

            // Agreement amounts, here and vlr_conv_pbm below, go as LOYALTY_PROGRAM; only this one
            // carries the card brand.
            if (dRowVd["vlr_conv"].ToDouble() > 0)
            {
                crmBonusPagamento = new PDVNFCe.CrmBonus.Models.Payment();
                crmBonusPagamento.Id = enumTpPagApiCrmBonus.Outros.GetHashCode().ToString();
                crmBonusPagamento.SystemId = enumTpPagApiCrmBonus.Outros.GetHashCode().ToString();
                crmBonusPagamento.SystemName = dRowVd["ds_bandeira"].ToString();
                crmBonusPagamento.Type = "LOYALTY_PROGRAM";
                crmBonusPagamento.Value = dRowVd["vlr_conv"].ToDouble().ToString("0.00", CultureInfo.InvariantCulture);
                crmBonusPagamento.Installments = "1";

                crmBonusPagamentos.Add(crmBonusPagamento);
            }

            if (dRowVd["vlr_dup"].ToDouble() > 0)
            {
                crmBonusPagamento = new PDVNFCe.CrmBonus.Models.Payment();
                crmBonusPagamento.Id = enumTpPagApiCrmBonus.Outros.GetHashCode().ToString();
                crmBonusPagamento.SystemId = enumTpPagApiCrmBonus.Outros.GetHashCode().ToString();
                crmBonusPagamento.SystemName = string.Empty;
                crmBonusPagamento.Type = "UNSPECIFIED_ELECTRONIC_PAYMENT";
                crmBonusPagamento.Value = dRowVd["vlr_dup"].ToDouble().ToString("0.00", CultureInfo.InvariantCulture);
                crmBonusPagamento.Installments = "1";

                crmBonusPagamentos.Add(crmBonusPagamento);
            }

            if (dRowVd["vlr_tickets"].ToDouble() > 0)
            {
                crmBonusPagamento = new PDVNFCe.CrmBonus.Models.Payment();
                crmBonusPagamento.Id = enumTpPagApiCrmBonus.Outros.GetHashCode().ToString();
                crmBonusPagamento.SystemId = enumTpPagApiCrmBonus.Outros.GetHashCode().ToString();
                crmBonusPagamento.SystemName = string.Empty;
                crmBonusPagamento.Type = "STORE_CREDIT";
                crmBonusPagamento.Value = dRowVd["vlr_tickets"].ToDouble().ToString("0.00", CultureInfo.InvariantCulture);
                crmBonusPagamento.Installments = "1";

                crmBonusPagamentos.Add(crmBonusPagamento);
            }

            if (dRowVd["vlr_ncc"].ToDouble() > 0)
            {
                crmBonusPagamento = new PDVNFCe.CrmBonus.Models.Payment();
                crmBonusPagamento.Id = enumTpPagApiCrmBonus.Outros.GetHashCode().ToString();
                crmBonusPagamento.SystemId = enumTpPagApiCrmBonus.Outros.GetHashCode().ToString();
                crmBonusPagamento.SystemName = string.Empty;
                crmBonusPagamento.Type = "STORE_CREDIT";
                crmBonusPagamento.Value = dRowVd["vlr_ncc"].ToDouble().ToString("0.00", CultureInfo.InvariantCulture);
                crmBonusPagamento.Installments = "1";

                crmBonusPagamentos.Add(crmBonusPagamento);
            }

            if (dRowVd["vlr_conv_pbm"].ToDouble() > 0)
            {
                crmBonusPagamento = new PDVNFCe.CrmBonus.Models.Payment();
                crmBonusPagamento.Id = enumTpPagApiCrmBonus.Outros.GetHashCode().ToString();
                crmBonusPagamento.SystemId = enumTpPagApiCrmBonus.Outros.GetHashCode().ToString();
                crmBonusPagamento.SystemName = string.Empty;
                crmBonusPagamento.Type = "LOYALTY_PROGRAM";
                crmBonusPagamento.Value = dRowVd["vlr_conv_pbm"].ToDouble().ToString("0.00", CultureInfo.InvariantCulture);
                crmBonusPagamento.Installments = "1";

                crmBonusPagamentos.Add(crmBonusPagamento);
            }

            // The list is empty when every payment column is zero or below.
            return crmBonusPagamentos;
        }
    }
}
