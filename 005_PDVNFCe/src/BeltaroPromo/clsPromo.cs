/*
 * Builds XML requests for a remote promotion and loyalty-card service, sends them as GET requests
 * and loads the replies into this instance's public collections and DTOs. Each request starts with
 * MontaCabecalhoXML, which copies the DadosPromo settings into a root "message" element, and
 * MontaCorpoXML plus the MontaElemento helpers add numbered body elements. CallService sends the
 * text and keeps an accepted reply in xmlResponse, which the Le methods then parse. Public methods
 * set DadosPromo.status before the header is built. These settings, like the static offline flag,
 * carry over into later calls. ReportError turns reply codes into messages.
 */
using PDVNFCe.ClassesBD;
using PDVNFCe.BeltaroPromo.DTO;
using PDVNFCe.Basicos;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using dtoCartaoFidelidade = PDVNFCe.BeltaroPromo.DTO.dtoCartaoFidelidade;
using dtoPayment = PDVNFCe.BeltaroPromo.DTO.dtoPayment;

namespace PDVNFCe.BeltaroPromo
{
    public class clsPromo
    {
        /// <summary>
        /// Holds the ack code of the last reply read by the XmlDocument overload of CallService, or
        /// "000" when that call failed on an invalid URI. PushRequest hands it to ReportError when
        /// a request fails. It is assigned only when a code is available, so otherwise it keeps the
        /// value from an earlier call.
        /// </summary>
        private string returnRequest { get; set; }
        public string returnCode { get; set; }
        /// <summary>
        /// Result of the last PushRequest or setCommitVoucherPromo call. setCommitVoucherPromo also
        /// clears it when the reply carries an error element, even though the request itself went
        /// through.
        /// </summary>
        public bool successfulCommunication { get; set; }
        private string Endpoint { get; set; }
        /// <summary>
        /// The last parsed reply that contained a "message" element. Each CallService overload
        /// replaces it only on such a reply, so callers read it only after CallService returned
        /// true; otherwise it can still hold an older reply. Nested requests, such as getVoucher
        /// inside getDiscountsPromo, replace it too.
        /// </summary>
        private XmlDocument xmlResponse { get; set; }
        /// <summary>
        /// Non-financial results of the last evaluation: vouchers, gifts, payment plans, bank
        /// refunds and loyalty point awards, each filled by LeBeneficiosAplicados.
        /// </summary>
        public BeneficiosNaoFinanceirosDTO BeneficiosNaoFinanceirosAplicados { get; set; }
        /// <summary>
        /// Settings copied into every header. Public methods change status, init, evaluate, offline
        /// and response on it and never restore them, so a later request on the same instance
        /// inherits whatever the previous one left.
        /// </summary>
        public PromoDTO DadosPromo { get; set; }
        public CustomerDTO Customer { get; set; }
        public List<dtoMensagemPersonalizada> MensagensPersonalizadas { get; set; }
        public List<SuggestDTO> ListaSugestoes { get; set; }
        public List<dtoCartao> ListaCartoes { get; set; }
        public List<dtoCartaoFidelidade> ListaCartoesFidelidades { get; set; }
        /// <summary>
        /// Financial benefits from the last evaluation (discounts, new prices, catalog
        /// redemptions). Each one carries the item lines it applies to, identified by seq.
        /// </summary>
        public List<BeneficioDTO> BeneficiosAplicados { get; set; }
        /// <summary>
        /// Point-redemption benefits (RedeemPointsBenefit) from the last evaluation, kept apart
        /// from BeneficiosAplicados.
        /// </summary>
        public List<BeneficioDTO> TrocaDePontos { get; set; }
        /// <summary>
        /// Errors read by the last LeErros call. LeErros replaces the list each time, so it never
        /// mixes errors from two replies.
        /// </summary>
        public List<dtoErro> ErrosBeltaroPromo { get; set; }
        public List<dtoDescontosCatalogo> DescontosCatalogo { get; set; }
        public List<VoucherCupomDTO> VouchersParticipants { get; set; }
        /// <summary>
        /// Static, so all instances share it. MontaCabecalhoXML sets it to the same text as
        /// DateTime on every header, and ResetDateTime clears both.
        /// </summary>
        private static string MessageId { get; set; }
        /// <summary>
        /// Static text of the last header timestamp. The name hides System.DateTime inside this
        /// class, so the type must be written as System.DateTime here.
        /// </summary>
        private static string DateTime { get; set; }
        /// <summary>
        /// Static switch checked by the string overload of CallService: once true, that overload
        /// returns false without sending anything, for every instance. It is set when the operator
        /// declines to retry after a connection failure, and nothing in this class sets it back to
        /// false.
        /// </summary>
        public static bool FlagPromoOffline { get; set; }
        /// <summary>
        /// The mapversion attribute of the reply's first message element, copied by
        /// getDiscountsPromo after each successful evaluation.
        /// </summary>
        public string MapVersion { get; set; }

        /// <summary>
        /// Uses the caller's settings as they are, including their endpoint, so requests can target
        /// an address other than the configured one.
        /// </summary>
        public clsPromo(PromoDTO promoDTO)
        {
            DadosPromo = promoDTO;
            Endpoint = promoDTO.endpoint;
        }

        /// <summary>
        /// Builds the settings from the sale's company and branch, and takes the endpoint from the
        /// configured service URL.
        /// </summary>
        public clsPromo(PDV_VD DadosVenda)
        {
            var promoDTO = GeraPromoDTO(DadosVenda);
            DadosPromo = promoDTO;
            Endpoint = clsParametrosPromo.URL_BELTARO_PROMO;
        }

        /// <summary>
        /// Same as the sale-based constructor, but company and branch come from the global session
        /// values in clsObjetos.
        /// </summary>
        public clsPromo()
        {
            var promoDTO = GeraPromoDTO();
            DadosPromo = promoDTO;
            Endpoint = clsParametrosPromo.URL_BELTARO_PROMO;
        }

        /// <summary>
        /// Clears the shared timestamp and message id. MontaCabecalhoXML assigns both again before
        /// using them, so the next header still carries a fresh timestamp.
        /// </summary>
        public static void ResetDateTime()
        {
            DateTime = null;
            MessageId = null;
        }

        /// <summary>
        /// Creates the root "message" element from DadosPromo but leaves it detached. Callers
        /// append body elements to it and then append it to doc, so each request stays a
        /// single-rooted document. DataHora lets a caller stamp the message with a given time
        /// instead of the current one.
        /// </summary>
        private XmlElement MontaCabecalhoXML(ref XmlDocument doc, System.Nullable<System.DateTime> DataHora = default(System.DateTime?))
        {
            // The timestamp uses the format "yyyy/MM/dd HH:mm:ss". The '/' in a .NET custom format
            // is the culture's date separator, so the Replace turns it into '-' only when the
            // current culture writes '/'; under such a culture the result reads "yyyy-MM-dd
            // HH:mm:ss".
            if (DataHora == null)
                DateTime = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss").Replace('/', '-').Trim();
            else
                DateTime = DataHora?.ToString("yyyy/MM/dd HH:mm:ss").Replace('/', '-').Trim();

            // The message id is the timestamp text itself, so two headers built within the same
            // second carry the same id.
            MessageId = DateTime;

            XmlElement message = doc.CreateElement("message");
            message.SetAttribute("companyId", DadosPromo.companyId);
            message.SetAttribute("store", DadosPromo.store);
            message.SetAttribute("terminal", DadosPromo.terminal);
            message.SetAttribute("messageId", MessageId);
            message.SetAttribute("date-time", DateTime);

            // void-trx and mapversion are written only when trx renders as the text "true". An
            // empty mapversion is sent as "0", so the attribute is never blank.
            if (DadosPromo.trx.ToString() == "true")
            {
                message.SetAttribute("void-trx", "true");
                if (!string.IsNullOrEmpty(DadosPromo.mapversion))
                    message.SetAttribute("mapversion", DadosPromo.mapversion);
                else
                    message.SetAttribute("mapversion", "0");
            }

            // These three flags are always written, whatever their values; the attributes that
            // follow are added only when set.
            message.SetAttribute("response", DadosPromo.response.ToString());
            message.SetAttribute("init-tck", DadosPromo.init.ToString());
            message.SetAttribute("evaluate", DadosPromo.evaluate.ToString());

            // msg-version and status appear only when non-empty, and offline only when true.
            // status tells the service which operation the message carries, for example
            // "loyaltyvalidation", "commit" or "rollback".
            if (!string.IsNullOrEmpty(DadosPromo.msgversion))
            {
                message.SetAttribute("msg-version", DadosPromo.msgversion);
            }

            if (!string.IsNullOrEmpty(DadosPromo.status))
            {
                message.SetAttribute("status", DadosPromo.status);
            }

            if (DadosPromo.offline)
            {
                message.SetAttribute("offline", DadosPromo.offline.ToString());
            }
            // With suggest on, suggest-extended takes precedence. Only without it are suggest-seq
            // and suggest-seq-type sent, and both only when suggestseq is non-empty.
            if (DadosPromo.suggest)
            {
                if (DadosPromo.suggestextended.ToString() == "true")
                {
                    message.SetAttribute("suggest", "true");
                    message.SetAttribute("suggest-extended", DadosPromo.suggestextended.ToString());
                }
                else
                {
                    message.SetAttribute("suggest", "true");
                    if (!string.IsNullOrEmpty(DadosPromo.suggestseq))
                    {
                        message.SetAttribute("suggest-seq", DadosPromo.suggestseq);
                        message.SetAttribute("suggest-seq-type", DadosPromo.suggestSeqType);
                    }
                }

            }
            
            // suggest-per-type needs both the flag rendering as "true" and a non-empty filter
            // type. If either is missing, neither attribute is written.
            if ((DadosPromo.suggestpertype.ToString() == "true") && (!string.IsNullOrEmpty(DadosPromo.suggestpertype.ToString())) && (!string.IsNullOrEmpty(DadosPromo.suggestfiltertype)))
            {
                message.SetAttribute("suggest-per-type", "true");
                message.SetAttribute("suggest-filter-type", DadosPromo.suggestfiltertype);
            }

            return message;
        }

        /// <summary>
        /// Creates one body element with its seq attribute but does not attach it. tipoElemento
        /// picks the kind: 0 item, 1 coupon, 2 loyaltycard, 3 customer, 4 payment, 5 event.
        /// tipoComando 0 gives the "-add" form and any other value the "-void" form. For example
        /// (doc, 3, 0, 2) yields a customer-add element with seq="2". An unknown kind yields a bare
        /// "error" element without seq.
        /// </summary>
        private XmlElement MontaCorpoXML(ref XmlDocument doc, int tipoElemento, int tipoComando, int seq)
        {

            switch (tipoElemento)
            {
                case 0:

                    var item = tipoComando == 0 ? doc.CreateElement("item-add") : doc.CreateElement("item-void");
                    item.SetAttribute("seq",seq.ToString());
                    return item;
                
                case 1:

                    var cupom = tipoComando == 0 ? doc.CreateElement("coupon-add") : doc.CreateElement("coupon-void");
                    cupom.SetAttribute("seq", seq.ToString());
                    return cupom;
                
                case 2:
                    var card = tipoComando == 0 ? doc.CreateElement("loyaltycard-add") : doc.CreateElement("loyaltycard-void");
                    card.SetAttribute("seq", seq.ToString());
                    return card;

                case 3:
                    var customer = tipoComando == 0 ? doc.CreateElement("customer-add") : doc.CreateElement("customer-void");
                    customer.SetAttribute("seq", seq.ToString());
                    return customer;

                case 4:
                    var meioPagamento= tipoComando == 0 ? doc.CreateElement("payment-add") : doc.CreateElement("payment-void");
                    meioPagamento.SetAttribute("seq", seq.ToString());
                    return meioPagamento;

                case 5:
                    var evento= tipoComando == 0 ? doc.CreateElement("event-add") : doc.CreateElement("event-void");
                    evento.SetAttribute("seq", seq.ToString());
                    return evento;

                default:
                    XmlElement error = doc.CreateElement("error");
                    return error;


            }
        }

        /// <summary>
        /// Copies the item's pricing, identification and classification into an item-add element.
        /// Each optional attribute is written only when its value is non-empty, so the service
        /// receives no blank attributes.
        /// </summary>
        private void MontaElementoItemXML(ref XmlElement item, ItemDTO itemDTO)
        {
            // unitprice is sent with ',' replaced by '.', so "10,99" goes out as "10.99".
            item.SetAttribute("unitprice", itemDTO.unitaryPrice.Replace(",","."));

            string xPrice = "";
            // A positive offer price replaces the regular xprice; zero or a negative value falls
            // back to xprice. Under a culture that groups thousands with '.' and uses ',' for
            // decimals, 1234.5 is formatted as "1.234,50", the group dot is dropped to give
            // "1234,50", and the next step sends "1234.50".
            if (itemDTO.xpriceDescOferta.ToDouble() > 0)
            {
                // Enviar o produto com oferta de mercado para aplicar nas promoções
                xPrice = itemDTO.xpriceDescOferta.ToDouble().ToString("N2").Replace(".", "");
            }
            else xPrice = itemDTO.xprice.ToDouble().ToString("N2").Replace(".", "");

            item.SetAttribute("xprice", xPrice.Replace(",", "."));
            // qty is sent exactly as held in the DTO, without the comma conversion applied to the
            // prices.
            item.SetAttribute("qty", itemDTO.qty);
            if (!string.IsNullOrEmpty(itemDTO.codeSmall))
            {
                item.SetAttribute("codeSmall", itemDTO.codeSmall);
            }

            if (!string.IsNullOrEmpty(itemDTO.code))
            {
                item.SetAttribute("code", itemDTO.code);
            }

            if (!string.IsNullOrEmpty(itemDTO.magnitude))
            {
                item.SetAttribute("magnitude", itemDTO.magnitude);
            }


            // brand, supplier and the level1 to level7 texts lose every '&'. The string overload
            // of CallService appends the serialized XML to the URL unencoded, where the '&' of an
            // escaped "&amp;" would end the request parameter.
            if (!string.IsNullOrEmpty(itemDTO.brand))
            {
                item.SetAttribute("brand", itemDTO.brand.Replace("&", ""));
            }


            if (!string.IsNullOrEmpty(itemDTO.supplier))
            {
                item.SetAttribute("supplier", itemDTO.supplier.Replace("&", ""));
            }

            // discountable, discontinuous, lowTurnover, keyProduct and stock pass through
            // unchanged when present.
            if (!string.IsNullOrEmpty(itemDTO.discountable))
            {
                item.SetAttribute("discountable", itemDTO.discountable);
            }


            if (!string.IsNullOrEmpty(itemDTO.level1))
            {
                item.SetAttribute("level1", itemDTO.level1.Replace("&", ""));
            }


            if (!string.IsNullOrEmpty(itemDTO.level2))
            {
                item.SetAttribute("level2", itemDTO.level2.Replace("&", ""));
            }


            if (!string.IsNullOrEmpty(itemDTO.level3))
            {
                item.SetAttribute("level3", itemDTO.level3.Replace("&", ""));
            }


            if (!string.IsNullOrEmpty(itemDTO.level4))
            {
                item.SetAttribute("level4", itemDTO.level4.Replace("&", ""));
            }


            if (!string.IsNullOrEmpty(itemDTO.level5))
            {
                item.SetAttribute("level5", itemDTO.level5.Replace("&", ""));
            }


            if (!string.IsNullOrEmpty(itemDTO.level6))
            {
                item.SetAttribute("level6", itemDTO.level6.Replace("&", ""));
            }


            if (!string.IsNullOrEmpty(itemDTO.level7))
            {
                item.SetAttribute("level7", itemDTO.level7.Replace("&", ""));
            }

            if (!string.IsNullOrEmpty(itemDTO.discontinuous))
            {
                item.SetAttribute("discontinuous", itemDTO.discontinuous);
            }

            if (!string.IsNullOrEmpty(itemDTO.lowTurnover))
            {
                item.SetAttribute("lowTurnover", itemDTO.lowTurnover);
            }

            if (!string.IsNullOrEmpty(itemDTO.keyProduct))
            {
                item.SetAttribute("keyProduct", itemDTO.keyProduct);
            }

            if (!string.IsNullOrEmpty(itemDTO.applyCatalogRedeem))
            {
                /*
                Apagar o atributo pois se o PDV enviar o atributo com valor, o PROMO ignora os outros
                descontos da venda e ignora as outras promoções a participar no cupom apenas aplica o
                catalogo com desconto
                */
            }

            if (!string.IsNullOrEmpty(itemDTO.stock))
            {
                item.SetAttribute("stock", itemDTO.stock);
            }

            // The expiry date is written twice, as vencimento and as expirationDate, and the batch
            // below as lote and batchNumber. Either attribute name reaches the service with the
            // same value.
            if (!string.IsNullOrEmpty(itemDTO.vencimento))
            {
                item.SetAttribute("vencimento", itemDTO.vencimento);
                item.SetAttribute("expirationDate", itemDTO.vencimento);
            }


            if (!string.IsNullOrEmpty(itemDTO.lote))
            {
                item.SetAttribute("lote", itemDTO.lote);
                item.SetAttribute("batchNumber", itemDTO.lote);
            }
        }

        /// <summary>
        /// Fills a coupon element. qty is always "1", so several identical coupons must be sent as
        /// separate elements. Callers pass the voucher barcode as id, and id, type and amount are
        /// each left out when empty.
        /// </summary>
        private void MontaElementoCupomXML(ref XmlElement cupom, string id = null, string type = null, string amount = null)
        {
            if (!string.IsNullOrEmpty(type))
            {
                cupom.SetAttribute("type", type);

            }
            if (!string.IsNullOrEmpty(amount))
            {
                cupom.SetAttribute("amount", amount);

            }
            cupom.SetAttribute("qty", "1");
            if (!string.IsNullOrEmpty(id))
            {
                cupom.SetAttribute("id", id);
            }
            
        }

        private XmlElement MontaElementoLoyaltyCardXML(ref XmlElement card, string id = null, string seq = null, string type = null, string amount = null, string chargeAmount = null, string consumeAmount = null, string status = null, string nextExpDate = null, string nextExpValue = null, string reason = null)
        {
            if (!string.IsNullOrEmpty(id))
            {
                card.SetAttribute("id", id);
            }
            if (!string.IsNullOrEmpty(type))
            {
                card.SetAttribute("type", type);
            }
            if (!string.IsNullOrEmpty(amount))
            {
                card.SetAttribute("amount", amount);
            }
            if (chargeAmount != null && chargeAmount.ToDouble() > 0)
            {
                string chargeAmountEnvio = chargeAmount.ToString().Replace(",", ".");
                card.SetAttribute("chargeAmount", chargeAmountEnvio);
            }
            if (consumeAmount != null && consumeAmount.ToDouble() > 0)
            {

                string chargeAmountEnvio = consumeAmount.ToString().Replace(",", ".");
                card.SetAttribute("consumeAmount", chargeAmountEnvio);
            }
            if (!string.IsNullOrEmpty(status))
            {
                card.SetAttribute("status", status);
            }
            if (!string.IsNullOrEmpty(nextExpDate))
            {
                card.SetAttribute("nextExpDate", nextExpDate);
            }
            if (!string.IsNullOrEmpty(nextExpValue))
            {
                card.SetAttribute("nextExpValue", nextExpValue);
            }
            if (!string.IsNullOrEmpty(reason))
            {
                card.SetAttribute("reason", reason);
            }
            // seq is set last, so a seq argument overwrites the seq attribute that MontaCorpoXML
            // already put on the element.
            if (!string.IsNullOrEmpty(seq))
            {
                card.SetAttribute("seq", seq);
            }
            return card;
        }

        /// <summary>
        /// Fills a customer element; each optional value is written only when non-empty.
        /// remnainingAmount and remainingAmount are separate parameters and write separate
        /// attributes under those exact names.
        /// </summary>
        private void MontaElementoCustomerXML(ref XmlElement customer, string type = null, string id = null, string remnainingAmount = null, string points = null, string email = null, string name = null, string lastName = null, string identifier = null, string cardNumber = null,string creditCampaignCode = null, string profileCode = null,string segment = null,string remainingAmount = null, string amount = null, string identifierType = null)
        {
            if (!string.IsNullOrEmpty(type))
            {
                customer.SetAttribute("type", type);
            }
            if (!string.IsNullOrEmpty(id))
            {
                customer.SetAttribute("id", id);
            }
            if (!string.IsNullOrEmpty(remnainingAmount))
            {
                customer.SetAttribute("remnainingAmount", remnainingAmount);
            }
            if (!string.IsNullOrEmpty(points))
            {
                customer.SetAttribute("points", points);
            }
            if (!string.IsNullOrEmpty(email))
            {
                customer.SetAttribute("email", email);
            }
            if (!string.IsNullOrEmpty(name))
            {
                customer.SetAttribute("name", name);
            }
            if (!string.IsNullOrEmpty(identifier))
            {
                customer.SetAttribute("identifier", identifier);
            }
            if (!string.IsNullOrEmpty(cardNumber))
            {
                customer.SetAttribute("cardNumber", cardNumber);
            }
            if (!string.IsNullOrEmpty(creditCampaignCode))
            {
                customer.SetAttribute("creditCampaignCode", creditCampaignCode);
            }
            if (!string.IsNullOrEmpty(profileCode))
            {
                customer.SetAttribute("profileCode", profileCode);
            }
            if (!string.IsNullOrEmpty(segment))
            {
                customer.SetAttribute("segment", segment);
            }
            if (!string.IsNullOrEmpty(remainingAmount))
            {
                customer.SetAttribute("remainingAmount", remainingAmount);
            }
            if (!string.IsNullOrEmpty(amount))
            {
                customer.SetAttribute("amount", amount);
            }
            if (!string.IsNullOrEmpty(identifierType))
            {
                customer.SetAttribute("identifierType", identifierType);
            }
        }

        /// <summary>
        /// Fills a payment element with the non-empty values and returns the same element. Callers
        /// in this class pass only id and plan.
        /// </summary>
        private XmlElement MontaElementoPaymentXML(ref XmlElement meioPagamento, string type = null, string id = null, string plan = null, string amount = null, string bank = null, string itemamount = null, string balance = null)
        {
            if (!string.IsNullOrEmpty(type))
            {
                meioPagamento.SetAttribute("type", type);
            }
            if (!string.IsNullOrEmpty(id))
            {
                meioPagamento.SetAttribute("id", id);
            }
            if (!string.IsNullOrEmpty(plan))
            {
                meioPagamento.SetAttribute("plan", plan);
            }
            if (!string.IsNullOrEmpty(amount))
            {
                meioPagamento.SetAttribute("amount", amount);
            }
            if (!string.IsNullOrEmpty(bank))
            {
                meioPagamento.SetAttribute("bank", bank);
            }
            if (!string.IsNullOrEmpty(itemamount))
            {
                meioPagamento.SetAttribute("itemamount", itemamount);
            }
            if (!string.IsNullOrEmpty(balance))
            {
                meioPagamento.SetAttribute("balance", balance);
            }
            return meioPagamento;
        }

        /// <summary>
        /// Fills an event element. seqItem ties the event to an item by that item's seq, so
        /// getDiscountsPromo translates it before calling here.
        /// </summary>
        private void MontaElementoEventXML(ref XmlElement evento, string type, string id, string value, string seqItem = null)
        {
            if (!string.IsNullOrEmpty(type))
            {
                evento.SetAttribute("type", type);
            }
            if (!string.IsNullOrEmpty(id))
            {
                evento.SetAttribute("id", id);
            }
            if (!string.IsNullOrEmpty(value))
            {
                evento.SetAttribute("value", value);
            }
            if (!string.IsNullOrEmpty(seqItem))
            {
                evento.SetAttribute("seqItem", seqItem);
            }
        }

        /// <summary>
        /// Sends one request and decides whether its reply can be read. The XML text is appended to
        /// the endpoint as the request query value, sent as a GET, then parsed and logged. A reply
        /// with a "message" element becomes xmlResponse, and its first message's ack decides the
        /// result. Turning printMessage off silences ReportError for rejected replies but not the
        /// connection prompt.
        /// </summary>
        private bool CallService(string xmlMessage, bool printMessage = true)
        {
            // Once the operator has chosen to continue without the service, every later call
            // returns false at once, with no prompt and no request.
            if (FlagPromoOffline) return false;

            bool tentaNovamente = false;
            do
            {
                try
                {
                    // The XML is appended without URL encoding; the '&' removal in
                    // MontaElementoItemXML keeps item texts from adding '&' here.
                    string urlRequest = Endpoint + "?request=" + xmlMessage;
                    clsFuncoes.LogSistema("CONSULTA LINXPROMO: " + xmlMessage);
                    // WebServiceUtils makes the GET call with the full URL, and CallRest returns
                    // the reply text that is parsed next.
                    WS.WebServiceUtils utils = new WS.WebServiceUtils(urlRequest, "") { Method = "GET" };
                    var requestReturn = utils.CallRest(utils.Url);

                    XmlDocument doc = new XmlDocument();
                    // A reply that is not well-formed XML throws here and leads to the retry
                    // prompt in the catch.
                    doc.LoadXml(requestReturn);

                    clsFuncoes.LogSistema("RESPOSTA BELTARO PROMO: " + doc.OuterXml.ToString());

                    // A reply without any "message" element returns false and leaves xmlResponse
                    // holding the previous reply.
                    if (doc.GetElementsByTagName("message").Count > 0)
                    {
                        xmlResponse = doc;
                        var xmlRoot = xmlResponse.DocumentElement;
                        XmlNodeList messageNode = doc.GetElementsByTagName("message");

                        // ack "0" is success. Any other code is reported and fails, except 9002,
                        // which is accepted. For example, ack "2003" shows the session-in-use
                        // message through ReportError and returns false, while ack "9002" returns
                        // true with nothing shown.
                        if (messageNode[0].Attributes["ack"].Value != "0")
                        {
                            var ack = messageNode[0].Attributes["ack"].Value;
                            if ((ack.ToInt32() != 0) && !(ack.ToInt32() == 9002))
                            {
                                if (printMessage)
                                    ReportError(ack);
                                return false;
                            }
                        }
                        return true;
                    }
                    else return false;
                }
                catch (System.Exception ex)
                {
                    // Any exception while calling or parsing asks the operator whether to retry.
                    // Yes repeats the whole request. No sets FlagPromoOffline, so the sale
                    // continues without the service and later calls skip it.
                    tentaNovamente = clsFuncoes.Pergunta("Não foi possível obter comunicação com Beltaro Promo.\nURL utilizada: " + Endpoint + "\nVerifique se o endereço esta correto!\n\nCaso opte por prosseguir com a venda, a mesma será realizada sem a validação de promoções/descontos Beltaro Promo.\n\nDeseja tentar comunicar com Beltaro Promo novamente?\n\nSim (tenta de novo comunicar com Promo)\nNão (segue com a venda sem Beltaro Promo - aplica descontos normais Ixledor se houver e tenta comunicar apenas na próxima venda/orçamento)") == DialogResult.Yes;
                    clsFuncoes.LogSistema("Beltaro Promo - Erro: " + ex.ToString());

                    if (!tentaNovamente)
                    {
                        FlagPromoOffline = true;
                        return false;
                    }
                }
            } while (tentaNovamente);

            return false;
        }

        /// <summary>
        /// Builds settings for a sale: the store is the sale's branch code, the terminal is the
        /// globally held register number, and companyId comes from the configured company.
        /// </summary>
        private PromoDTO GeraPromoDTO(PDV_VD DadosVenda)
        {
            var promoDTO =  new PromoDTO()
            {
                cd_emp = DadosVenda.cd_emp,
                cd_filial = DadosVenda.cd_filial,
                companyId = clsParametrosPromo.BELTARO_PROMO_COMPANY,
                store = DadosVenda.cd_filial.ToString(),
                terminal = clsObjetos.intNrCaixa.ToString()
            };
            
            return promoDTO;
        }
        /// <summary>
        /// Same as the sale-based builder, but company and branch come from the global session
        /// values.
        /// </summary>
        private PromoDTO GeraPromoDTO()
        {
            var promoDTO = new PromoDTO()
            {
                cd_emp = clsObjetos.intCdEmp,
                cd_filial = clsObjetos.intCdFilial,
                companyId = clsParametrosPromo.BELTARO_PROMO_COMPANY,
                store = clsObjetos.intCdFilial.ToString(),
                terminal = clsObjetos.intNrCaixa.ToString()
            }; 
            
            return promoDTO;
        }

        /// <summary>
        /// Validates one voucher by id with a loyaltyvalidation header and a single coupon-add at
        /// seq 1; the status change stays on DadosPromo for later calls. The result has error set
        /// when the call fails or the reply has errors. Otherwise it is filled from the first
        /// coupon whose third attribute equals id and whose first attribute is "0". With no such
        /// coupon it comes back empty, with error unset.
        /// </summary>
        public VoucherCupomDTO getVoucherById(string id)
        {
            XmlDocument doc = new XmlDocument();
            DadosPromo.status = "loyaltyvalidation";
            XmlElement message = MontaCabecalhoXML(ref doc);
            VoucherCupomDTO voucher = new VoucherCupomDTO();
            XmlElement cupom = MontaCorpoXML(ref doc, 1, 0, 1);
            MontaElementoCupomXML(ref cupom, id);
            message.AppendChild(cupom);
            doc.AppendChild(message);
            if (CallService(doc.InnerXml.ToString()))
            {

                // LeErros both fills ErrosBeltaroPromo and reports each error through ReportError,
                // so a rejected voucher produces messages before error is set.
                if (!LeErros(xmlResponse.DocumentElement))
                {
                    var root = xmlResponse.DocumentElement;
                    XmlNodeList nodeCoupons = root.GetElementsByTagName("coupon");
                    for (int i = 0; i < nodeCoupons.Count; i++)
                    {


                        // ack, amount and barcode are read by position, so a reordered reply
                        // changes which values land in them; id and type are read by name.
                        if ((id == nodeCoupons[i].Attributes[2].Value.ToString()) && (nodeCoupons[i].Attributes[0].Value.ToString() == "0"))

                        {
                            voucher.amount = nodeCoupons[i].Attributes[1].Value.ToString();
                            voucher.barcode = nodeCoupons[i].Attributes[2].Value.ToString();
                            voucher.id = nodeCoupons[i].Attributes["id"].Value.ToString();
                            voucher.type = nodeCoupons[i].Attributes["type"].Value.ToString();
                            break;
                        }
                    }



                }
                else voucher.error = true;


            }
            else voucher.error = true;
            return voucher;
        }
        /// <summary>
        /// Validates one voucher like getVoucherById, adding the customer at seq 2 when one with a
        /// cd_cli is given. Only the first coupon in the reply is read, and its id is not compared
        /// with the requested one.
        /// </summary>
        public VoucherCupomDTO getVoucher(CustomerDTO customer ,string id)
        {
            XmlDocument doc = new XmlDocument();
            DadosPromo.status = "loyaltyvalidation";
            XmlElement message = MontaCabecalhoXML(ref doc);
            VoucherCupomDTO voucher = new VoucherCupomDTO();
            XmlElement cupom = MontaCorpoXML(ref doc, 1, 0, 1);
            MontaElementoCupomXML(ref cupom, id);
            message.AppendChild(cupom);
            // The customer is added only when both it and its cd_cli are present; otherwise the
            // request carries the coupon alone.
            if (customer != null)
            {
                if (customer.cd_cli != null)
                {
                    // The coupon already holds seq 1, so the customer takes seq 2.
                    XmlElement customerNode = MontaCorpoXML(ref doc, 3, 0, 2);
                    MontaElementoCustomerXML(ref customerNode,
                        type: customer.type,
                        id: customer.cd_cli,
                        profileCode: customer.profileCode,
                        segment: customer.segment);
                    message.AppendChild(customerNode);
                }
            }
            doc.AppendChild(message);
            if (CallService(doc.InnerXml.ToString()))
            {
                XmlElement root = xmlResponse.DocumentElement;
                XmlNodeList nodeCoupons = root.GetElementsByTagName("coupon");
                // With no coupon at all, the reply's errors are reported and error is set. A
                // coupon whose ack is not "0" leaves the voucher empty, with error unset.
                if (nodeCoupons.Count == 0)
                {
                    LeErros(xmlResponse.DocumentElement);
                    voucher.error = true;
                }

                else
                {
                    nodeCoupons = root.GetElementsByTagName("coupon");
                    var ack = nodeCoupons[0].Attributes[0].Value.ToString();
                    if (ack == "0")
                    {
                        voucher.amount = nodeCoupons[0].Attributes[1].Value.ToString();
                        voucher.barcode = nodeCoupons[0].Attributes[2].Value.ToString();
                        voucher.id = nodeCoupons[0].Attributes["id"].Value.ToString();
                        voucher.type = nodeCoupons[0].Attributes["type"].Value.ToString();
                    }
                }


            }
            else voucher.error = true;

            return voucher;
        }

        /// <summary>
        /// Sends the whole ticket for evaluation and loads the reply into this instance. Elements
        /// go in a fixed order (vouchers, items, payment, loyalty card, customer, events, receitas)
        /// sharing one seq counter, so each has a distinct seq. Two vouchers, three items and a
        /// customer give seq 1 and 2 to the vouchers, 3 to 5 to the items and 6 to the customer.
        /// The seq given to items, customer and events is written back into their DTOs, so reply
        /// entries that refer to seq can be matched to them.
        /// </summary>
        public void
            getDiscountsPromo(ref List<ItemDTO> itensVenda,
                List<VoucherCupomDTO> vouchersVenda = null,
                CustomerDTO customer = null, List<EventDTO> eventos = null,
                List<EventDTO> receitas = null,
                dtoPayment
                    meioPagamento = null,
                dtoCartaoFidelidade
                    cartaoFidelidade = null)
        {

            List<BeneficioDTO> beneficioDTO = new List<BeneficioDTO>();
            XmlDocument doc = new XmlDocument();
            // The header is built before the voucher checks below, so their own headers and status
            // change do not alter this message element. DadosPromo.status is nevertheless left as
            // "loyaltyvalidation" afterwards whenever a voucher is present.
            XmlElement message = MontaCabecalhoXML(ref doc);
            int seq = 1;
            // Only these two results are cleared here. TrocaDePontos, ListaSugestoes,
            // DescontosCatalogo and the others are replaced only when their reader runs on this
            // reply; otherwise they keep the values of an earlier call.
            BeneficiosAplicados = new List<BeneficioDTO>();
            BeneficiosNaoFinanceirosAplicados = new BeneficiosNaoFinanceirosDTO();
            // A null or empty voucher list adds nothing and leaves seq at 1 for the first item.
            if (vouchersVenda != null)
            {
                if (vouchersVenda.Count > 0)
                {
                    foreach (VoucherCupomDTO voucher in vouchersVenda)
                    {

                        // Each voucher is first validated by its own request, and the validated
                        // barcode, type and amount are what is sent. A voucher that failed
                        // validation comes back with an empty barcode, so its coupon-add goes out
                        // without an id. Each check also replaces xmlResponse before the
                        // evaluation reply replaces it again.
                        VoucherCupomDTO voucherRetorno = getVoucher(customer, voucher.barcode);
                        XmlElement vVoucher = MontaCorpoXML(ref doc, 1, 0, seq);
                        MontaElementoCupomXML(ref vVoucher, voucherRetorno.barcode, voucherRetorno.type,
                            amount: voucherRetorno.amount);
                        message.AppendChild(vVoucher);
                        seq++;
                    }
                }
            }



            if (itensVenda != null)
            {
                if (itensVenda.Count > 0)
                {

                    foreach (ItemDTO iten in itensVenda)
                    {
                        XmlElement vItenm = MontaCorpoXML(ref doc, 0, 0, seq);
                        // The item's seq is written back. itensVenda is passed by ref, so the
                        // caller's items keep these numbers, and the receitas step below relies on
                        // them.
                        iten.seq = seq;
                        MontaElementoItemXML(ref vItenm, iten);
                        message.AppendChild(vItenm);
                        seq++;
                    }

                }
            }

            if (meioPagamento != null)
            {
                XmlElement vMeioPagamento = MontaCorpoXML(ref doc, 4, 0, seq);
                // Only id and plan are sent for the payment.
                var plan = meioPagamento.plan;
                MontaElementoPaymentXML(ref vMeioPagamento, id: meioPagamento.id,
                    plan: plan);

                message.AppendChild(vMeioPagamento);
                seq++;
            }

            if (cartaoFidelidade != null)
            {
                // A loyalty card without nr_cartao is skipped and does not use up a seq number.
                if (cartaoFidelidade.nr_cartao != null)
                {
                    XmlElement vCard = MontaCorpoXML(ref doc, 2, 0, seq);
                    MontaElementoLoyaltyCardXML(ref vCard, cartaoFidelidade.nr_cartao, type: cartaoFidelidade.type, amount: cartaoFidelidade.amount);
                    message.AppendChild(vCard);
                    seq++;
                }
            }

            if (customer != null)
            {
                if (customer.cd_cli != null)
                {
                    XmlElement vCustomer = MontaCorpoXML(ref doc, 3, 0, seq);
                    // The customer's seq is written back, and cd_cli is sent as both id and
                    // identifier. A customer without cd_cli is skipped entirely.
                    customer.seq = seq;
                    var type = customer.type;
                    var id = customer.cd_cli;
                    var identifier = customer.cd_cli;
                    var segment = customer.segment;
                    MontaElementoCustomerXML(ref vCustomer, type: type, id: id, identifier: identifier, profileCode: customer.profileCode, segment: segment);
                    message.AppendChild(vCustomer);
                    seq++;
                }
            }
            if (eventos != null)
            {
                if (eventos.Count > 0)
                {
                    foreach (var eventoBase in eventos)
                    {
                        XmlElement evento = MontaCorpoXML(ref doc, 5, 0, seq);
                        // Each event keeps the seq it was sent with, so suggestions returned with
                        // an event-seq can be matched to it.
                        eventoBase.seq = seq;
                        MontaElementoEventXML(ref evento, type: eventoBase.type, id: eventoBase.id, value: eventoBase.value);
                        message.AppendChild(evento);
                        seq++;
                    }
                }
            }
            if (receitas != null)
            {
                if (receitas.Count > 0)
                {
                    foreach (var evento in receitas)
                    {
                        XmlElement eventoReceita = MontaCorpoXML(ref doc, 5, 0, seq);
                        // On entry, a receita's seqItem holds an item's codeSmall; it is replaced
                        // by that item's seq, set in the item loop above. After two vouchers, a
                        // receita naming the second of three items is sent with seqItem "4". If no
                        // item has that codeSmall, FindIndex gives -1 and the indexer throws. The
                        // receita's own seq is not recorded.
                        int index = itensVenda.FindIndex(x => x.codeSmall == evento.seqItem);
                        evento.seqItem = itensVenda[index].seq.ToString();
                        MontaElementoEventXML(ref eventoReceita, type: evento.type, id: evento.id, value: evento.value, seqItem: evento.seqItem);
                        message.AppendChild(eventoReceita);
                        seq++;

                    }
                }
            }

            doc.AppendChild(message);
            // If the call fails, the two collections reset above stay empty and everything else
            // keeps its earlier value.
            if (CallService(doc.InnerXml.ToString()))
            {


                XmlElement root = xmlResponse.DocumentElement;
                XmlNode resultMessage = ((XmlNode)xmlResponse.GetElementsByTagName("message")[0]);
                // The reply's first message element must carry mapversion; its value is kept in
                // MapVersion.
                MapVersion = resultMessage.Attributes["mapversion"].Value.ToString();
                XmlNodeList nodePromos = root.GetElementsByTagName("promo");
                // Only the presence of "promo" triggers error reading here. A reply with errors
                // but no promos does not fill ErrosBeltaroPromo in this method.
                if (nodePromos.Count > 0)
                {
                    LeErros(root);
                }
                // A redeem table with redeemItem entries refreshes DescontosCatalogo.
                XmlNodeList nodeDescontosCatalogos = root.GetElementsByTagName("redeemItem");
                if (nodeDescontosCatalogos.Count > 0)
                {
                    LeDescontosCatalogo(root);
                }
                XmlNodeList nodeLoyalty = root.GetElementsByTagName("loyalty");
                XmlNodeList nodePromo = root.GetElementsByTagName("promo");
                // Benefits are read when the reply has any promo or loyalty element. Vouchers
                // listed among the condition or combo participants are then marked on the current
                // sale, Venda.lngCdVd, through clsVoucher.
                if (nodePromo.Count > 0 || nodeLoyalty.Count > 0)
                {
                    LeBeneficiosAplicados(root);

                    // Both participant lists go through the same routine, so a voucher listed in
                    // both is marked twice.
                    if (root.GetElementsByTagName("conditionParticipants").Count > 0)
                        LeVoucherParticipantes(root, "conditionParticipants", Venda.lngCdVd);
                    if (root.GetElementsByTagName("comboParticipants").Count > 0)
                        LeVoucherParticipantes(root, "comboParticipants", Venda.lngCdVd);
                }

                // Suggestions are read only when the reply has a suggestions element, which the
                // header requests through the suggest flags.
                XmlNodeList nodeSuggestion = root.GetElementsByTagName("suggestions");
                if (nodeSuggestion.Count > 0)
                {
                    LeSuggest(root);
                }
            }
        }

        /// <summary>
        /// For each element with the given tag, each direct "coupon" child has its id passed to
        /// clsVoucher.UpdateVoucherAtivo together with the sale code. Coupons nested more than one
        /// level down are not visited.
        /// </summary>
        private void LeVoucherParticipantes(XmlElement root, string evaluateTag, long cd_vd)
        {
            VouchersParticipants = new List<VoucherCupomDTO>(); ;

            foreach (XmlNode xmlNode in root.GetElementsByTagName(evaluateTag))
            {
                foreach (XmlNode conditionParticipant in xmlNode.ChildNodes)
                    if (conditionParticipant.Name.Equals("coupon"))
                    {
                        clsVoucher DataVoucher = new clsVoucher();
                        DataVoucher.UpdateVoucherAtivo(conditionParticipant.Attributes["id"].Value, cd_vd);
                    }
            }
        }

        /// <summary>
        /// Asks for the customer's loyalty cards. The request is sent only when cpf is set, but the
        /// customer is identified by cd_cli. The customer goes out at seq 1, and only the reply
        /// customer with seq "1" is read. When nothing is sent, the call fails or the reply has no
        /// loyaltycard, the method returns whatever ListaCartoesFidelidades already held, which is
        /// null on a fresh instance.
        /// </summary>
        public List<dtoCartaoFidelidade> ConsultaCartoesFidelidade(CustomerDTO customer)
        {
            DadosPromo.status = "loyaltyvalidation";
            XmlDocument doc = new XmlDocument();
            XmlElement vMessage = MontaCabecalhoXML(ref doc);
            int seq = 1;
            if (customer.cpf != null)
            {
                var identificador = customer.cd_cli;
                XmlElement vCustomer = MontaCorpoXML(ref doc, 3, 0, seq);
                MontaElementoCustomerXML(ref vCustomer, identifier: customer.cd_cli, id: identificador);
                vMessage.AppendChild(vCustomer);
                doc.AppendChild(vMessage);
                if (CallService(doc.InnerXml.ToString()))
                {
                    XmlElement root = xmlResponse.DocumentElement;
                    XmlNodeList nodeErrors = root.GetElementsByTagName("error");
                    // Errors are reported but do not stop the card list from being read from the
                    // same reply.
                    if (nodeErrors.Count > 0)
                    {
                        LeErros(root);
                    }
                    XmlNodeList nodeCards = root.GetElementsByTagName("loyaltycard");
                    if (nodeCards.Count > 0)
                    {
                        LeCartoesFidelidadeCustomers(root, seq);
                    }
                }
            }

            return ListaCartoesFidelidades;
        }

        /// <summary>
        /// Looks up one card by number and type and returns the first card found in the reply's
        /// loyaltycards groups. An empty DTO comes back when nr_cartao is null, the call fails or
        /// no loyaltycard is present. Errors in the reply are reported first either way.
        /// </summary>
        public dtoCartaoFidelidade ConsultaCartaoFidelidadeById(dtoCartaoFidelidade cartao)
        {
            DadosPromo.status = "loyaltyvalidation";
            dtoCartaoFidelidade resultado = new dtoCartaoFidelidade();
            XmlDocument doc = new XmlDocument();
            XmlElement message = MontaCabecalhoXML(ref doc);
            int seq = 1;
            // Without a card number, nothing is sent and the empty DTO is returned.
            if (cartao.nr_cartao != null)
            {
                XmlElement card = MontaCorpoXML(ref doc, 2, 0, seq);
                var type = cartao.type;
                MontaElementoLoyaltyCardXML(ref card, cartao.nr_cartao, type: type);
                message.AppendChild(card);
                seq++;
                doc.AppendChild(message);
                if (CallService(doc.InnerXml.ToString()))
                {
                    XmlElement root = xmlResponse.DocumentElement;
                    XmlNodeList nodeErrors = root.GetElementsByTagName("error");
                    if (nodeErrors.Count > 0)
                    {
                        LeErros(root);
                    }
                    XmlNodeList nodeCards = root.GetElementsByTagName("loyaltycard");
                    if (nodeCards.Count > 0)
                    {

                        return LeCartoesFidelidade(root);
                    }
                }
            }
            return resultado;
        }

        /// <summary>
        /// Registers the customer as a loyalty customer, using cd_cli as both id and identifier. It
        /// sets DadosPromo.init as well as status, and both stay set for later requests. Returns
        /// false only when a reply arrives and contains an error element, after reporting it. A
        /// null cd_cli or a failed call returns true.
        /// </summary>
        public bool CadastraCustomer(CustomerDTO customer)
        {
            DadosPromo.status = "loyaltyvalidation";
            DadosPromo.init = true;
            dtoCartao cartao = new dtoCartao();
            XmlDocument doc = new XmlDocument();
            XmlElement message = MontaCabecalhoXML(ref doc);
            int seq = 1;
            if (customer.cd_cli != null)
            {
                XmlElement Customer = MontaCorpoXML(ref doc, 3, 0, seq);
                // The type is always "fidelidade" here, whatever customer.type holds.
                MontaElementoCustomerXML(ref Customer, type: "fidelidade", id: customer.cd_cli, identifier: customer.cd_cli, identifierType: "Código IXLEDOR");
                message.AppendChild(Customer);
                seq++;

                doc.AppendChild(message);
                if (CallService(doc.InnerXml.ToString()))
                {
                    XmlElement root = xmlResponse.DocumentElement;
                    XmlNodeList nodeList = root.GetElementsByTagName("error");
                    if (nodeList.Count > 0)
                    {
                        LeErros(root);
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Checks whether the service knows the customer and holds cards for it. A reply with any
        /// "custom" element plus a customer element has that customer's errors reported and returns
        /// false. Otherwise the last customer read by LeCustomers needs a cd_cli other than null or
        /// "-". The result is then true only when at least one card of a locally known type is
        /// found for reply seq 1. Every other path returns false.
        /// </summary>
        public bool ExisteCustomerConsole(CustomerDTO customer)
        {
            DadosPromo.status = "loyaltyvalidation";
            DadosPromo.init = true;
            dtoCartao cartao = new dtoCartao();
            XmlDocument doc = new XmlDocument();
            XmlElement message = MontaCabecalhoXML(ref doc);
            int seq = 1;
            if (customer.cpf != null)
            {
                XmlElement Customer = MontaCorpoXML(ref doc, 3, 0, seq);
                MontaElementoCustomerXML(ref Customer, id: customer.cd_cli, identifier: customer.cd_cli);
                message.AppendChild(Customer);
                doc.AppendChild(message);
                if (CallService(doc.InnerXml.ToString()))
                {
                    XmlElement root = xmlResponse.DocumentElement;
                    XmlNodeList nodeCustom = root.GetElementsByTagName("custom");


                    // "custom" and "customer" are different tags; only "custom" leads to the error
                    // path.
                    if (nodeCustom.Count > 0)
                    {
                        ErrosBeltaroPromo = new List<dtoErro>();
                        XmlNodeList nodeList = root.GetElementsByTagName("customer");
                        foreach (XmlNode node in nodeList)
                        {
                            // The customer's OuterXml is parsed into its own document, so LeErros
                            // sees only that customer's errors. The tag search includes the
                            // document's root, which is that customer, so the check always
                            // succeeds and the first customer ends the method with false.
                            XmlDocument doc2 = new XmlDocument();
                            doc2.LoadXml(node.OuterXml);
                            XmlNodeList nodeCustomer = doc2.GetElementsByTagName("customer");
                            if (nodeCustomer.Count > 0)
                            {
                                LeErros(doc2.DocumentElement);
                                return false;
                            }
                        }
                    }
                    XmlNodeList list = root.GetElementsByTagName("customer");
                    if (list.Count > 0)
                    {
                        LeCustomers(root);
                        // LeCustomers leaves cd_cli null when no customer could be read, which
                        // fails this test.
                        if (this.Customer.cd_cli != null && this.Customer.cd_cli != "-")
                        {
                            LeCartoesFidelidadeCustomers(root, seq);
                            if (ListaCartoesFidelidades.Count > 0)
                            {
                                return true;
                            }
                            else return false;
                        }

                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Activates the given cards with status "loyaltyactivation", one loyaltycard-add per card.
        /// The counter is never advanced in the loop, so every card element carries seq "1". A null
        /// list still sends a header-only message. Returns false only when a reply arrives with an
        /// error element.
        /// </summary>
        public bool AtivaCartaoFidelidade(List<dtoCartaoFidelidade> cartoes)
        {
            DadosPromo.status = "loyaltyactivation";
            dtoCartao cartao = new dtoCartao();
            XmlDocument doc = new XmlDocument();
            XmlElement message = MontaCabecalhoXML(ref doc);
            int seq = 1;
            if (cartoes != null)
            {
                foreach (var card in cartoes)
                {
                    XmlElement vCard = MontaCorpoXML(ref doc, 2, 0, 1);
                    var intseq = seq.ToString();
                    MontaElementoLoyaltyCardXML(ref vCard, card.nr_cartao, seq: intseq);
                    message.AppendChild(vCard);
                }

            }
            doc.AppendChild(message);
            if (CallService(doc.InnerXml.ToString()))
            {
                XmlElement root = xmlResponse.DocumentElement;
                XmlNodeList nodeList = root.GetElementsByTagName("error");
                if (nodeList.Count > 0)
                {
                    LeErros(root);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same request as AtivaCartaoFidelidade, except each card carries status "DISABLED"; the
        /// header status is still "loyaltyactivation".
        /// </summary>
        public bool DesativarCartaoFidelidade(List<dtoCartaoFidelidade> cartoes)
        {
            DadosPromo.status = "loyaltyactivation";
            dtoCartao cartao = new dtoCartao();
            XmlDocument doc = new XmlDocument();
            XmlElement message = MontaCabecalhoXML(ref doc);
            int seq = 1;
            if (cartoes != null)
            {
                foreach (var card in cartoes)
                {
                    XmlElement vCard = MontaCorpoXML(ref doc, 2, 0, 1);
                    var intseq = seq.ToString();
                    MontaElementoLoyaltyCardXML(ref vCard, card.nr_cartao, seq: intseq, status: "DISABLED");
                    message.AppendChild(vCard);
                }

            }
            doc.AppendChild(message);
            if (CallService(doc.InnerXml.ToString()))
            {
                XmlElement root = xmlResponse.DocumentElement;
                XmlNodeList nodeList = root.GetElementsByTagName("error");
                if (nodeList.Count > 0)
                {
                    LeErros(root);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Links a customer and a card in one message stamped with DataCriacao instead of now. It
        /// does not set DadosPromo.status, so the header carries whatever an earlier call left. The
        /// request is sent only when both customer and card are given; otherwise false is returned
        /// without contacting the service.
        /// </summary>
        public bool FidelizaClienteBeltaroPromo(CustomerDTO customer, dtoCartaoFidelidade cartao, System.DateTime DataCriacao)
        {
            dtoCartao cartaoLocal = new dtoCartao();
            XmlDocument doc = new XmlDocument();
            XmlElement message = MontaCabecalhoXML(ref doc, DataCriacao);
            int seq = 1;
            if (customer != null)
            {
                XmlElement Customer = MontaCorpoXML(ref doc, 3, 0, seq);
                var type = "fidelidade";
                var id = customer.cd_cli;
                var identifier = customer.cd_cli;
                var segment = customer.segment;
                MontaElementoCustomerXML(ref Customer, type: type, id: id, identifier: identifier, profileCode: customer.profileCode, segment: segment, identifierType: "Código IXLEDOR");
                message.AppendChild(Customer);
                seq++;
            }
            if (cartao != null)
            {
                // The card is created with seq 1, and the seq argument then replaces it with the
                // counter: "2" when a customer precedes it, "1" otherwise.
                XmlElement vCard = MontaCorpoXML(ref doc, 2, 0, 1);
                var intseq = seq.ToString();
                // The card's amount goes out as chargeAmount, so only a positive amount loads a
                // balance; sts_cartao is sent as the card's status.
                MontaElementoLoyaltyCardXML(ref vCard, cartao.nr_cartao, seq: intseq, type: cartao.type, chargeAmount: cartao.amount, status: cartao.sts_cartao);
                message.AppendChild(vCard);
            }
            doc.AppendChild(message);
            // The message is built even when one of the two is missing, but it is sent only when
            // both exist.
            if (customer != null && cartao != null)
            {
                if (CallService(doc.InnerXml.ToString()))
                {
                    XmlElement root = xmlResponse.DocumentElement;
                    XmlNodeList nodeList = root.GetElementsByTagName("error");
                    if (nodeList.Count > 0)
                    {
                        LeErros(root);
                        return false;
                    }
                }
                return true;
            }
            else return false;
        }
        /// <summary>
        /// Creates a card. The flags set here (evaluate off, init, offline off, response) stay on
        /// DadosPromo for later requests. cartao must not be null although the parameter is
        /// optional, since its fields are read unconditionally. A null DataCriacao stamps the
        /// header with the current time. Returns false only when a reply arrives with an error
        /// element.
        /// </summary>
        public bool CriaCartaoFidelidade(dtoCartaoFidelidade cartao = null, System.DateTime? DataCriacao = null)
        {
            DadosPromo.status = "loyaltyactivation";
            DadosPromo.evaluate = false;
            DadosPromo.init = true;
            DadosPromo.offline = false;
            DadosPromo.response = true;
            dtoCartao cartaoLocal = new dtoCartao();
            XmlDocument doc = new XmlDocument();
            XmlElement message = MontaCabecalhoXML(ref doc, DataCriacao);
            int seq = 1;

            // A single card at seq 1 is sent, with no customer attached.
            XmlElement vCard = MontaCorpoXML(ref doc, 2, 0, 1);
            var intseq = seq.ToString();
            MontaElementoLoyaltyCardXML(ref vCard, cartao.nr_cartao, seq: intseq, type: cartao.type);
            message.AppendChild(vCard);
            doc.AppendChild(message);
            if (CallService(doc.InnerXml.ToString()))
            {
                XmlElement root = xmlResponse.DocumentElement;
                XmlNodeList nodeList = root.GetElementsByTagName("error");
                if (nodeList.Count > 0)
                {
                    LeErros(root);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Loads a balance onto a card with status "finish" and then closes the service
        /// transaction. An error reply is reported and rolled back. Otherwise a commit is sent and
        /// true is returned, whatever the commit's result. A failed call returns false without a
        /// rollback, and a null card still sends a header-only message.
        /// </summary>
        public bool CarregaSaldoCartaoFidelidade(dtoCartaoFidelidade cartao)
        {
            DadosPromo.status = "finish";
            dtoCartao cartaoLocal = new dtoCartao();
            XmlDocument doc = new XmlDocument();
            XmlElement message = MontaCabecalhoXML(ref doc);
            int seq = 1;
            if (cartao != null)
            {
                XmlElement vCard = MontaCorpoXML(ref doc, 2, 0, 1);
                var intseq = seq.ToString();
                MontaElementoLoyaltyCardXML(ref vCard, cartao.nr_cartao, seq: intseq, type: cartao.type, chargeAmount: cartao.amount);
                message.AppendChild(vCard);

            }
            doc.AppendChild(message);
            if (CallService(doc.InnerXml.ToString()))
            {
                XmlElement root = xmlResponse.DocumentElement;
                XmlNodeList nodeList = root.GetElementsByTagName("error");
                if (nodeList.Count > 0)
                {
                    LeErros(root);
                    // RollbackTransaction and CommitTransaction set DadosPromo.status to
                    // "rollback" or "commit" and leave it there.
                    RollbackTransaction();
                    return false;
                }
                else
                {
                    // CommitTransaction reports its own errors, but they do not change this
                    // result.
                    CommitTransaction();
                    return true;
                }
            }
            else return false;





        }
        /// <summary>
        /// Sends a header-only message with status "Rollback". The code reported is the first
        /// attribute of the first error element. Returns false only when the reply arrives and
        /// contains an error element.
        /// </summary>
        public bool setRollbackVoucherPromo()
        {
            List<BeneficioDTO> beneficioDTO = new List<BeneficioDTO>();

            DadosPromo.status = "Rollback";
            XmlDocument doc = new XmlDocument();

            XmlElement message = MontaCabecalhoXML(ref doc);


            doc.AppendChild(message);
            if (CallService(doc.InnerXml.ToString()))
            {

                XmlElement root = xmlResponse.DocumentElement;
                XmlNodeList nodeErrors = root.GetElementsByTagName("error");
                if (nodeErrors.Count > 0)
                {
                    var ack = nodeErrors[0].Attributes[0].Value.ToString();
                    ReportError(ack);
                    return false;
                }
                return true;
            }
            return true;
        }

        /// <summary>
        /// Returns the named attribute's value, or "" when the node has no such attribute. Any
        /// exception, such as a node without an attribute collection, is logged with the attribute
        /// name and also yields "", so callers never receive null.
        /// </summary>
        public string RetornaValorXmlNodePromo(XmlNode nodePromo, string atributo)
        {
            try
            {
                XmlNode value = nodePromo.Attributes.GetNamedItem(atributo);
                if (value == null)
                {
                    return "";
                }
                return value.Value;
            }
            catch (System.Exception ex)
            {
                clsFuncoes.LogSistema("Erro na leitura do atributo: " + atributo + " do XML Promo. " + ex.Message);
                return "";
            }
        }

        /// <summary>
        /// Rebuilds every benefit collection from an evaluation reply. Only the first "optional"
        /// element is read. Under it, each promo and each benefit is parsed into its own document
        /// so tag searches stay inside that subtree, and the benefitType picks the collection that
        /// receives the benefit. Each benefit is read inside its own try, so a malformed one is
        /// logged and skipped without losing the rest. Coupons issued under every "loyalty" element
        /// are then added as vouchers.
        /// </summary>
        public void LeBeneficiosAplicados(XmlElement root)
        {
            TrocaDePontos = new List<BeneficioDTO>();
            MensagensPersonalizadas = new List<dtoMensagemPersonalizada>();
            BeneficiosAplicados = new List<BeneficioDTO>();
            BeneficiosNaoFinanceirosAplicados = new BeneficiosNaoFinanceirosDTO();
            XmlNodeList nodeOptions = root.GetElementsByTagName("optional");
            if (nodeOptions.Count > 0)
            {
                foreach (XmlNode node in nodeOptions)
                {
                    // XmlNode has no GetElementsByTagName. Parsing the subtree into its own
                    // document also keeps the search from reaching promos outside this optional
                    // element.
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(node.OuterXml);
                    var nodePromos = doc.GetElementsByTagName("promo");
                    foreach (XmlNode nodePromo in nodePromos)
                    {
                        XmlDocument doc2 = new XmlDocument();
                        doc2.LoadXml(nodePromo.OuterXml);
                        var benefits = doc2.GetElementsByTagName("benefit");
                        foreach (XmlNode nodeBenefit in benefits)
                        {
                            // FixedDiscount and ContractPercentageDiscount are matched on the
                            // benefitType attribute. The other three names are compared with the
                            // fifth attribute in document order, so they match only when the reply
                            // puts the benefit type in that position.
                            if (nodeBenefit.Attributes["benefitType"].Value.ToString() == "FixedDiscount" || nodeBenefit.Attributes["benefitType"].Value.ToString() == "ContractPercentageDiscount" || nodeBenefit.Attributes[4].Value.ToString() == "PercentageDiscount" || nodeBenefit.Attributes[4].Value.ToString() == "TenderDiscountBenefit" || nodeBenefit.Attributes[4].Value.ToString() == "CalculatedCouponApplicationBenefit")
                            {

                                try
                                {
                                    // Missing benefit attributes become "". The promo's code, id
                                    // and nro come through RetornaValorXmlNodePromo, so absent
                                    // attributes do not throw here.
                                    BeneficioDTO beneficio = new BeneficioDTO

                                    {
                                        code = RetornaValorXmlNodePromo(nodePromo, "code"),
                                        id = RetornaValorXmlNodePromo(nodePromo, "id"),
                                        nroPromo = RetornaValorXmlNodePromo(nodePromo, "nro"),
                                        TLOGMessage = nodeBenefit.Attributes["TLOGMessage"] == null ? "" : nodeBenefit.Attributes["TLOGMessage"].Value.ToString(),
                                        account = nodeBenefit.Attributes["account"] == null ? "" : nodeBenefit.Attributes["account"].Value.ToString(),
                                        applicationMethod = nodeBenefit.Attributes["applicationMethod"] == null ? "" : nodeBenefit.Attributes["applicationMethod"].Value.ToString(),
                                        baseAmount = nodeBenefit.Attributes["baseAmount"] == null ? "" : nodeBenefit.Attributes["baseAmount"].Value.ToString(),
                                        benefitType = nodeBenefit.Attributes["benefitType"] == null ? "" : nodeBenefit.Attributes["benefitType"].Value.ToString(),
                                        discountAmount = nodeBenefit.Attributes["discountAmount"] == null ? "" : nodeBenefit.Attributes["discountAmount"].Value.ToString(),
                                        displayMessage = nodeBenefit.Attributes["displayMessage"] == null ? "" : nodeBenefit.Attributes["displayMessage"].Value.ToString(),
                                        name = nodeBenefit.Attributes["name"] == null ? "" : nodeBenefit.Attributes["name"].Value.ToString(),
                                        nroBenefit = nodeBenefit.Attributes["nro"] == null ? "" : nodeBenefit.Attributes["nro"].Value.ToString(),
                                        order = nodeBenefit.Attributes["order"] == null ? "" : nodeBenefit.Attributes["order"].Value.ToString(),
                                        printerMessage = nodeBenefit.Attributes["printerMessage"] == null ? "" : nodeBenefit.Attributes["printerMessage"].Value.ToString(),
                                        prorationMethod = nodeBenefit.Attributes["prorationMethod"] == null ? "" : nodeBenefit.Attributes["prorationMethod"].Value.ToString(),
                                        unit = nodeBenefit.Attributes["unit"] == null ? "" : nodeBenefit.Attributes["unit"].Value.ToString(),
                                    };


                                    #region Pegar cupons de CalculatedCouponApplicationBenefit que foram usados para atualizar os campos no gerencial dos cupons utilizados

                                    
                                    if (nodeBenefit.Attributes[4].Value.ToString() == "CalculatedCouponApplicationBenefit")
                                    {
                                        // usedCoupons is a comma list, and each non-empty id in it
                                        // is marked on the current sale. "A1,,B2" marks A1 and B2
                                        // and skips the empty entry. This happens before the apply
                                        // elements are read, so a later failure in this benefit
                                        // still leaves the coupons marked.
                                        if (nodeBenefit.Attributes["usedCoupons"] != null)
                                        {
                                            if (nodeBenefit.Attributes["usedCoupons"].Value.ToString() != "")
                                            {
                                                var cuponsSeparados = nodeBenefit.Attributes["usedCoupons"].Value.ToString().Split(',');
                                                foreach (var item in cuponsSeparados)
                                                {
                                                    if (item != "")
                                                    {
                                                        BeltaroPromo.clsVoucher clsVoucher = new BeltaroPromo.clsVoucher();
                                                        clsVoucher.UpdateVoucherAtivo(item, Venda.lngCdVd); //atualizar campo para que seja mostrado no gerencial que este cupom foi utilizado na venda
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    #endregion

                                    XmlDocument doc3 = new XmlDocument();
                                    doc3.LoadXml(nodeBenefit.OuterXml);
                                    // The same beneficio object is added to BeneficiosAplicados
                                    // once for each apply element, after that apply's items are
                                    // added to it. A benefit without any apply element is not
                                    // added at all.
                                    var applys = doc3.GetElementsByTagName("apply");
                                    foreach (XmlNode apply in applys)
                                    {
                                        XmlDocument docApply = new XmlDocument();
                                        docApply.LoadXml(apply.OuterXml);
                                        var items = docApply.GetElementsByTagName("item");
                                        foreach (XmlNode item in items)
                                        {
                                            // The item's seq is taken from its third attribute; a
                                            // value that is not a number leaves seq at 0. The
                                            // other item attributes must be present, or the
                                            // benefit is logged and skipped.
                                            int.TryParse(item.Attributes[2].Value.ToString(), out int seq);
                                            ItemDTO itemDTO = new ItemDTO()
                                            {
                                                magnitude = item.Attributes["magnitude"].Value.ToString(),
                                                qty = item.Attributes["qty"].Value.ToString(),
                                                seq = seq,
                                                value = item.Attributes["value"].Value.ToString(),
                                                valueWithTaxes = item.Attributes["valueWithTaxes"].Value.ToString(),
                                                xprice = item.Attributes["xprice"].Value.ToString(),
                                                displayMessageBeneficio = nodeBenefit.Attributes[6].Value.ToString(),
                                                nomeDaPromocao = nodePromo.Attributes["id"].Value
                                            };


                                            // Each item gets displayMessageBeneficio from the
                                            // benefit's seventh attribute and nomeDaPromocao from
                                            // the promo id.
                                            beneficio.items.Add(itemDTO);
                                        }
                                        BeneficiosAplicados.Add(beneficio);
                                    }
                                }
                                catch
                                {
                                    clsFuncoes.LogSistema("Erro Beltaro Promo: Problema ao processar benefícios financeiros!");
                                }
                            }
                            // This test is a separate if, so the else-if chain below hangs from it
                            // and is tested for every benefit that is not NewPrice.
                            if (nodeBenefit.Attributes[4].Value.ToString() == "NewPrice")
                            {
                                try
                                {
                                    // NewPrice attributes are read strictly by position, from the
                                    // first to the eleventh, and discountAmount is fixed at
                                    // "0.00". Its items carry flagNewPrice 1, which sets them
                                    // apart from discounts.
                                    BeneficioDTO beneficio = new BeneficioDTO
                                    {
                                        code = RetornaValorXmlNodePromo(nodePromo, "code"),
                                        id = RetornaValorXmlNodePromo(nodePromo, "id"),
                                        nroPromo = RetornaValorXmlNodePromo(nodePromo, "nro"),
                                        TLOGMessage = nodeBenefit.Attributes[0].Value.ToString(),
                                        account = nodeBenefit.Attributes[1].Value.ToString(),
                                        applicationMethod = nodeBenefit.Attributes[2].Value.ToString(),
                                        baseAmount = nodeBenefit.Attributes[3].Value.ToString(),
                                        benefitType = nodeBenefit.Attributes[4].Value.ToString(),
                                        discountAmount = "0.00",
                                        displayMessage = nodeBenefit.Attributes[5].Value.ToString(),
                                        name = nodeBenefit.Attributes[6].Value.ToString(),
                                        nroBenefit = nodeBenefit.Attributes[7].Value.ToString(),
                                        order = nodeBenefit.Attributes[8].Value.ToString(),
                                        printerMessage = nodeBenefit.Attributes[9].Value.ToString(),
                                        prorationMethod = nodeBenefit.Attributes[10].Value.ToString(),

                                    };
                                    XmlDocument doc3 = new XmlDocument();
                                    doc3.LoadXml(nodeBenefit.OuterXml);
                                    var applys = doc3.GetElementsByTagName("apply");
                                    foreach (XmlNode apply in applys)
                                    {
                                        XmlDocument docApply = new XmlDocument();
                                        docApply.LoadXml(apply.OuterXml);
                                        var items = docApply.GetElementsByTagName("item");
                                        foreach (XmlNode item in items)
                                        {
                                            int.TryParse(item.Attributes[2].Value.ToString(), out int seq);
                                            ItemDTO itemDTO = new ItemDTO()
                                            {
                                                magnitude = item.Attributes["magnitude"].Value.ToString(),
                                                qty = item.Attributes["qty"].Value.ToString(),
                                                seq = seq,
                                                value = item.Attributes["value"].Value.ToString(),
                                                valueWithTaxes = item.Attributes["valueWithTaxes"].Value.ToString(),
                                                xprice = item.Attributes["xprice"].Value.ToString(),
                                                displayMessageBeneficio = nodeBenefit.Attributes[6].Value.ToString(),
                                                nomeDaPromocao = nodePromo.Attributes["id"].Value,
                                                flagNewPrice = 1
                                            };


                                            beneficio.items.Add(itemDTO);
                                        }
                                        BeneficiosAplicados.Add(beneficio);
                                    }
                                }
                                catch
                                {
                                    clsFuncoes.LogSistema("Erro Beltaro Promo New Value: Problema ao processar benefícios financeiros!");
                                }
                            }
                            else if (nodeBenefit.Attributes["benefitType"].Value.ToString() == "CouponBenefit" || nodeBenefit.Attributes["benefitType"].Value.ToString() == "CalculatedCouponBenefit")
                            {
                                XmlDocument doc3 = new XmlDocument();
                                doc3.LoadXml(nodeBenefit.OuterXml);
                                var items = doc3.GetElementsByTagName("item");
                                // With no item, seq is -1, and the voucher below falls back to seq
                                // 1.
                                int seq = items.Count - 1; // Pega a ultima sequência do item pois a margi pode ser positiva ou negativa.
                                try
                                {
                                    // couponId and displayMessage are required; the benefit's
                                    // inner text is kept as dataImpressao.
                                    VoucherCupomDTO voucher = new VoucherCupomDTO
                                    {
                                        id = nodeBenefit.Attributes["couponId"].Value.ToString(),
                                        displayMessage = nodeBenefit.Attributes["displayMessage"].Value.ToString(),
                                        seq = seq == -1 ? 1 : items[seq].Attributes["seq"].Value.ToInt32(),
                                        dataImpressao = nodeBenefit.InnerText.ToString()
                                    };


                                    // Vouchers from coupon benefits join those issued under
                                    // loyalty elements in the same list.
                                    BeneficiosNaoFinanceirosAplicados.Vouchers.Add(voucher);
                                }
                                catch
                                {
                                    clsFuncoes.LogSistema("Erro Beltaro Promo CouponBenefit: Problema ao processar benefícios não financeiros!");
                                }
                            }
                            else if (nodeBenefit.Attributes["benefitType"].Value.ToString() == "GiftBenefit")
                            {
                                XmlDocument doc3 = new XmlDocument();
                                doc3.LoadXml(nodeBenefit.OuterXml);
                                var items = doc3.GetElementsByTagName("item");
                                int seq = items.Count - 1; // Pega a ultima sequência do item pois a margi pode ser positiva ou negativa.
                                try
                                {
                                    // giftId, displayMessage, giftType and printerMessage are
                                    // required; if one is missing, the gift is logged and skipped.
                                    dtoBrinde dadosBrinde = new dtoBrinde
                                    {
                                        giftId = nodeBenefit.Attributes["giftId"].Value.ToString(),
                                        displayMessage = nodeBenefit.Attributes["displayMessage"].Value.ToString(),
                                        giftType = nodeBenefit.Attributes["giftType"].Value.ToString(),
                                        printerMessage = nodeBenefit.Attributes["printerMessage"].Value.ToString(),
                                        seq = seq == -1 ? 1 : items[seq].Attributes["seq"].Value.ToInt32(),
                                    };


                                    BeneficiosNaoFinanceirosAplicados.Brindes.Add(dadosBrinde);
                                }
                                catch
                                {
                                    clsFuncoes.LogSistema("Erro Beltaro Promo CouponBenefit: Problema ao processar benefícios não financeiros!");
                                }
                            }
                            else if (nodeBenefit.Attributes["benefitType"].Value.ToString() == "PaymentPlanBenefit")
                            {
                                XmlDocument doc3 = new XmlDocument();
                                doc3.LoadXml(nodeBenefit.OuterXml);
                                var items = doc3.GetElementsByTagName("item");
                                // There is no fallback for a benefit without items here: indexing
                                // with -1 fails, and the plan is logged and skipped.
                                int seq = items.Count - 1; // Pega a ultima sequência do item pois a margi pode ser positiva ou negativa.
                                try
                                {
                                    // The plan's id is the promo's id, not the benefit's.
                                    dtoPaymentPlanBenefit planoPagamento = new dtoPaymentPlanBenefit
                                    {
                                        TLOGMessage = nodeBenefit.Attributes["TLOGMessage"].Value.ToString(),
                                        id = nodePromo.Attributes["id"].Value.ToString(),
                                        planId = nodeBenefit.Attributes["planId"].Value.ToString(),
                                        type = nodeBenefit.Attributes["type"].Value.ToString(),
                                        tender = nodeBenefit.Attributes["tender"].Value.ToString(),
                                        installments = nodeBenefit.Attributes["installments"].Value.ToString(),
                                        displayMessage = nodeBenefit.Attributes["displayMessage"].Value.ToString(),
                                        seq = items[seq].Attributes["seq"].Value.ToString()
                                    };


                                    BeneficiosNaoFinanceirosAplicados.PlanoPagamento.Add(planoPagamento);
                                }
                                catch
                                {
                                    clsFuncoes.LogSistema("Erro Beltaro Promo PaymentPlanBenefit: Problema ao processar benefícios não financeiros!");
                                }
                            }
                            else if (nodeBenefit.Attributes["benefitType"].Value.ToString() == "PaymentBankRefundBenefit")
                            {
                                XmlDocument doc3 = new XmlDocument();
                                doc3.LoadXml(nodeBenefit.OuterXml);
                                var items = doc3.GetElementsByTagName("item");
                                int seq = items.Count - 1; // Pega a ultima sequência do item pois a margi pode ser positiva ou negativa.
                                try
                                {
                                    // A bank refund follows the same rules as a payment plan, with
                                    // bank, installments, baseAmount and percent required.
                                    dtoPaymentBankRefundBenefit reembolso = new dtoPaymentBankRefundBenefit
                                    {
                                        TLOGMessage = nodeBenefit.Attributes["TLOGMessage"].Value.ToString(),
                                        bank = nodeBenefit.Attributes["bank"].Value.ToString(),
                                        seq = items[seq].Attributes["seq"].Value.ToString(),
                                        installments = nodeBenefit.Attributes["installments"].Value.ToString(),
                                        baseAmount = nodeBenefit.Attributes["baseAmount"].Value.ToString(),
                                        percent = nodeBenefit.Attributes["percent"].Value.ToString(),
                                        id = nodePromo.Attributes["id"].Value.ToString(),
                                        displayMessage = nodeBenefit.Attributes["displayMessage"].Value.ToString()
                                    };


                                    BeneficiosNaoFinanceirosAplicados.ReembolsoBancario.Add(reembolso);
                                }
                                catch
                                {
                                    clsFuncoes.LogSistema("Erro Beltaro Promo PaymentBankRefundBenefit: Problema ao processar benefícios não financeiros!");
                                }
                            }
                            else if (nodeBenefit.Attributes["benefitType"].Value.ToString() == "LoyaltyBenefit")
                            {
                                try
                                {
                                    dtoLoyaltyBenefit dadosLoyaltyBenefit = new dtoLoyaltyBenefit
                                    {
                                        id = nodePromo.Attributes["id"].Value,
                                        TLOGMessage = nodeBenefit.Attributes["TLOGMessage"].Value.ToString(),
                                        applicationMethod = nodeBenefit.Attributes["applicationMethod"].Value.ToString(),
                                        baseAmount = nodeBenefit.Attributes["baseAmount"].Value.ToString(),
                                        benefitType = nodeBenefit.Attributes["benefitType"].Value.ToString(),
                                        displayMessage = nodeBenefit.Attributes["displayMessage"].Value.ToString(),
                                        name = nodeBenefit.Attributes["name"].Value.ToString(),
                                        printerMessage = nodeBenefit.Attributes["printerMessage"].Value.ToString(),
                                        type = nodeBenefit.Attributes["type"].Value.ToString(),
                                        totalPoints = nodeBenefit.Attributes["totalpoints"].Value.Formatar("N2")
                                    };


                                    XmlDocument doc4 = new XmlDocument();
                                    doc4.LoadXml(nodeBenefit.OuterXml);


                                    foreach (XmlNode item in doc4.GetElementsByTagName("item"))
                                    {

                                        // seq is read by name here; a value that is not a number
                                        // leaves 0.
                                        int.TryParse(item.Attributes["seq"].Value.ToString(), out int seq);


                                        ItemDTO itemDTO = new ItemDTO()
                                        {
                                            magnitude = item.Attributes["magnitude"].Value.ToString(),
                                            qty = item.Attributes["qty"].Value.Replace(".", ",").ToDouble().ToString(),
                                            seq = seq,
                                            nroBeneficio = nodeBenefit.Attributes[8].Value.ToString(),
                                            points = item.Attributes["points"].Value.Replace(".", ",").ToDouble(),
                                        };


                                        dadosLoyaltyBenefit.items.Add(itemDTO);
                                    }

                                    BeneficiosNaoFinanceirosAplicados.PontosLoyaltyCartaoFidelidade.Add(dadosLoyaltyBenefit);
                                }
                                catch
                                {
                                    clsFuncoes.LogSistema("Erro Beltaro Promo LoyaltyBenefit: Problema ao processar benefícios não financeiros!");
                                }
                            }
                            else if (nodeBenefit.Attributes["benefitType"].Value.ToString() == "RedeemPointsBenefit")
                            {
                                try
                                {
                                    // Point redemptions go to TrocaDePontos rather than
                                    // BeneficiosAplicados; factor and usedPoints are required on
                                    // the benefit.
                                    BeneficioDTO beneficio = new BeneficioDTO
                                    {
                                        code = RetornaValorXmlNodePromo(nodePromo, "code"),
                                        id = RetornaValorXmlNodePromo(nodePromo, "id"),
                                        nroPromo = RetornaValorXmlNodePromo(nodePromo, "nro"),
                                        TLOGMessage = nodeBenefit.Attributes["TLOGMessage"].Value.ToString(),
                                        discountAmount = nodeBenefit.Attributes["discountAmount"].Value.ToString(),
                                        applicationMethod = nodeBenefit.Attributes["applicationMethod"].Value.ToString(),
                                        baseAmount = nodeBenefit.Attributes["baseAmount"].Value.ToString(),
                                        benefitType = nodeBenefit.Attributes["benefitType"].Value.ToString(),
                                        displayMessage = nodeBenefit.Attributes["displayMessage"].Value.ToString(),
                                        factor = nodeBenefit.Attributes["factor"].Value.ToString(),
                                        nroBenefit = nodeBenefit.Attributes["nro"].Value.ToString(),
                                        printerMessage = nodeBenefit.Attributes["printerMessage"].Value.ToString(),
                                        prorationMethod = nodeBenefit.Attributes["prorationMethod"].Value.ToString(),
                                        type = nodeBenefit.Attributes["type"].Value.ToString(),
                                        usedPoints = nodeBenefit.Attributes["usedPoints"].Value.ToString(),
                                    };
                                    XmlDocument doc3 = new XmlDocument();
                                    doc3.LoadXml(nodeBenefit.OuterXml);
                                    var items = doc3.GetElementsByTagName("item");
                                    foreach (XmlNode item in items)
                                    {
                                        int.TryParse(item.Attributes["seq"].Value.ToString(), out int seq);
                                        double qtItensRetorno = doc3.GetElementsByTagName("item").Count;
                                        ItemDTO itemDTO = new ItemDTO()
                                        {
                                            magnitude = item.Attributes["magnitude"].Value.ToString(),
                                            qty = item.Attributes["qty"].Value.ToString(),
                                            seq = seq,
                                            nroBeneficio = nodeBenefit.Attributes[8].Value.ToString(),
                                            value = item.Attributes["value"] == null ? "0" : item.Attributes["value"].Value.ToString(),
                                            xprice = item.Attributes["xprice"] == null ? "0" : item.Attributes["xprice"].Value.ToString(),
                                            valueWithTaxes = item.Attributes["valueWithTaxes"] == null ? "0" : item.Attributes["valueWithTaxes"].Value.ToString(),
                                            displayMessageBeneficio = nodeBenefit.Attributes["printerMessage"].Value.ToString(),
                                            nomeDaPromocao = nodePromo.Attributes["id"].Value,
                                            points = (item.Attributes["value"] == null ? 0D : item.Attributes["value"].Value.Replace(".", ",").ToDouble()) * (nodeBenefit.Attributes["factor"] == null ? 0D : nodeBenefit.Attributes["factor"].Value.Replace(".", ",").ToDouble())
                                        };


                                        beneficio.items.Add(itemDTO);
                                    }

                                    // The benefit is added once, after all its items, so a
                                    // redemption without items is still recorded.
                                    TrocaDePontos.Add(beneficio);
                                }
                                catch
                                {
                                    clsFuncoes.LogSistema("Erro Beltaro Promo: Problema ao processar benefícios financeiros!");
                                }
                            }
                            else if (nodeBenefit.Attributes["benefitType"].Value.ToString() == "CatalogRedeemBenefit")
                            {
                                try
                                {
                                    // Catalog redemptions are financial and go to
                                    // BeneficiosAplicados; each of their items must carry points.
                                    BeneficioDTO beneficio = new BeneficioDTO
                                    {
                                        code = RetornaValorXmlNodePromo(nodePromo, "code"),
                                        id = RetornaValorXmlNodePromo(nodePromo, "id"),
                                        nroPromo = RetornaValorXmlNodePromo(nodePromo, "nro"),
                                        TLOGMessage = nodeBenefit.Attributes["TLOGMessage"].Value.ToString(),
                                        discountAmount = nodeBenefit.Attributes["discountAmount"].Value.ToString(),
                                        applicationMethod = nodeBenefit.Attributes["applicationMethod"].Value.ToString(),
                                        baseAmount = nodeBenefit.Attributes["baseAmount"].Value.ToString(),
                                        benefitType = nodeBenefit.Attributes["benefitType"].Value.ToString(),
                                        displayMessage = nodeBenefit.Attributes["displayMessage"].Value.ToString(),
                                        nroBenefit = nodeBenefit.Attributes["nro"].Value.ToString(),
                                        printerMessage = nodeBenefit.Attributes["printerMessage"].Value.ToString(),
                                        prorationMethod = nodeBenefit.Attributes["prorationMethod"].Value.ToString(),
                                        type = nodeBenefit.Attributes["type"].Value.ToString(),
                                        usedPoints = nodeBenefit.Attributes["usedPoints"].Value.ToString(),

                                    };
                                    XmlDocument doc3 = new XmlDocument();
                                    doc3.LoadXml(nodeBenefit.OuterXml);
                                    var items = doc3.GetElementsByTagName("item");
                                    foreach (XmlNode item in items)
                                    {
                                        int.TryParse(item.Attributes["seq"].Value.ToString(), out int seq);
                                        ItemDTO itemDTO = new ItemDTO()
                                        {
                                            magnitude = item.Attributes["magnitude"].Value.ToString(),
                                            qty = item.Attributes["qty"].Value.ToString(),
                                            seq = seq,
                                            value = item.Attributes["value"] == null ? "0" : item.Attributes["value"].Value.ToString(),
                                            xprice = item.Attributes["xprice"] == null ? "0" : item.Attributes["xprice"].Value.ToString(),
                                            valueWithTaxes = item.Attributes["valueWithTaxes"] == null ? "0" : item.Attributes["valueWithTaxes"].Value.ToString(),
                                            displayMessageBeneficio = nodeBenefit.Attributes["printerMessage"].Value.ToString(),
                                            nomeDaPromocao = nodePromo.Attributes["id"].Value,
                                            points = item.Attributes["points"].Value.Replace(".", ",").ToDouble()
                                        };


                                        beneficio.items.Add(itemDTO);
                                    }
                                    BeneficiosAplicados.Add(beneficio);
                                }
                                catch
                                {
                                    clsFuncoes.LogSistema("Erro Beltaro Promo: Problema ao processar benefícios financeiros!");
                                }
                            }
                            else if (nodeBenefit.Attributes["benefitType"].Value.ToString() == "FactorLoyaltyBenefit" || nodeBenefit.Attributes["benefitType"].Value.ToString() == "PercentLoyaltyBenefit")
                            {
                                try
                                {
                                    // Factor and percent loyalty awards share one DTO and are
                                    // stored in PontosFactorCartaoFidelidade, apart from
                                    // LoyaltyBenefit awards.
                                    dtoFactorLoyaltyBenefit dadosFactorLoyaltyBenefit = new dtoFactorLoyaltyBenefit
                                    {
                                        id = nodePromo.Attributes["id"].Value,
                                        TLOGMessage = nodeBenefit.Attributes["TLOGMessage"].Value.ToString(),
                                        applicationMethod = nodeBenefit.Attributes["applicationMethod"].Value.ToString(),
                                        baseAmount = nodeBenefit.Attributes["baseAmount"].Value.ToString(),
                                        benefitType = nodeBenefit.Attributes["benefitType"].Value.ToString(),
                                        displayMessage = nodeBenefit.Attributes["displayMessage"].Value.ToString(),
                                        name = nodeBenefit.Attributes["name"].Value.ToString(),
                                        printerMessage = nodeBenefit.Attributes["printerMessage"].Value.ToString(),
                                        type = nodeBenefit.Attributes["type"].Value.ToString(),
                                        totalPoints = nodeBenefit.Attributes["totalpoints"].Value.Formatar("N2")
                                    };


                                    XmlDocument doc4 = new XmlDocument();
                                    doc4.LoadXml(nodeBenefit.OuterXml);


                                    foreach (XmlNode item in doc4.GetElementsByTagName("item"))
                                    {

                                        int.TryParse(item.Attributes["seq"].Value.ToString(), out int seq);


                                        ItemDTO itemDTO = new ItemDTO()
                                        {
                                            magnitude = item.Attributes["magnitude"].Value.ToString(),
                                            qty = item.Attributes["qty"].Value.Replace(".", ",").ToDouble().ToString(),
                                            seq = seq,
                                            nroBeneficio = nodeBenefit.Attributes[8].Value.ToString(),
                                            points = item.Attributes["points"].Value.Replace(".", ",").ToDouble(),

                                        };


                                        dadosFactorLoyaltyBenefit.items.Add(itemDTO);
                                    }

                                    BeneficiosNaoFinanceirosAplicados.PontosFactorCartaoFidelidade.Add(dadosFactorLoyaltyBenefit);
                                }
                                catch
                                {
                                    clsFuncoes.LogSistema("Erro Beltaro Promo FactorLoyaltyBenefit: Problema ao processar benefícios não financeiros!");
                                }
                            }
                        }
                    }
                    // Stops after the first optional element, so any later ones in the reply are
                    // ignored.
                    break;
                }
            }
            // Coupons issued by loyalty rules are read from every loyalty element. Only those with
            // ack "0" are kept; couponId, barcode and promotionName are required, while format and
            // amount default to "".
            XmlNodeList nodeLoyaltyBenefits = root.GetElementsByTagName("loyalty");
            foreach (XmlNode node in nodeLoyaltyBenefits)
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(node.OuterXml);
                var nodesCoupon = doc.GetElementsByTagName("coupon");
                foreach (XmlNode nodeCoupon in nodesCoupon)
                {
                    // A coupon with any other ack is skipped without a message.
                    if (nodeCoupon.Attributes["ack"].Value.ToString() == "0")
                    {
                        try
                        {
                            VoucherCupomDTO voucher = new VoucherCupomDTO
                            {
                                id = nodeCoupon.Attributes["couponId"].Value.ToString(),
                                barcode = nodeCoupon.Attributes["barcode"].Value.ToString(),
                                promotionName = nodeCoupon.Attributes["promotionName"].Value.ToString(),
                                format = nodeCoupon.Attributes["format"] != null ? nodeCoupon.Attributes["format"].Value.ToString() : "",
                                amount = nodeCoupon.Attributes["amount"] != null ? nodeCoupon.Attributes["amount"].Value.ToString() : "",
                                dataImpressao = nodeCoupon.InnerText.ToString()
                            };


                            BeneficiosNaoFinanceirosAplicados.Vouchers.Add(voucher);
                        }
                        catch
                        {
                            clsFuncoes.LogSistema("Erro Beltaro Promo CouponBenefit: Problema ao processar benefícios não financeiros!");
                        }
                    }
                }





            }
        }

        /// <summary>
        /// Rebuilds ListaCartoesFidelidades from the reply customers whose seq attribute equals
        /// seq. For each such customer, the local card types are loaded through clsFidelidade. Only
        /// cards whose type matches one of them, ignoring case, are kept, stored with the local
        /// type name and code. A card of unknown type is dropped silently; one missing an attribute
        /// is logged and skipped.
        /// </summary>
        public void LeCartoesFidelidadeCustomers(XmlElement root, int seq)
        {
            ListaCartoesFidelidades = new List<dtoCartaoFidelidade>();
            XmlNodeList nodeList = root.GetElementsByTagName("customers");

            foreach (XmlNode node in nodeList)
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(node.OuterXml);
                var listNodeCustomer = doc.GetElementsByTagName("customer");
                foreach (XmlNode nodeCustomer in listNodeCustomer)
                {
                    // A customer without a seq attribute throws here, outside any try, so the
                    // exception reaches the caller.
                    var seqLocal = nodeCustomer.Attributes["seq"].Value.ToString();
                    if (seqLocal == seq.ToString())
                    {
                        XmlDocument doc2 = new XmlDocument();
                        doc2.LoadXml(nodeCustomer.OuterXml);
                        var cliente = new CustomerDTO();
                        clsFidelidade clsFidelidade = new clsFidelidade();
                        // Card types are loaded again for each matching customer, before its cards
                        // are read.
                        clsFidelidade.GetTipoCartao();
                        List<dtoTipoCartao> listTipoCartao = clsFidelidade.ListaTiposCartao;
                        var nodeBenefits = doc2.GetElementsByTagName("loyaltycard");

                        foreach (XmlNode nodeBenefit in nodeBenefits)
                        {
                            try
                            {
                                // A card without a type attribute throws inside the try and is
                                // logged and skipped.
                                dtoTipoCartao tipoCartao = listTipoCartao.Find(x => x.tpCartao.ToUpper() == nodeBenefit.Attributes["type"].Value.ToUpper());
                                if (tipoCartao != null)
                                {
                                    // amount is normalized to two decimals with '.' as the decimal
                                    // mark. Under a culture writing "1.234,50", the reply value
                                    // "1234.5" becomes "1234,5", is formatted as "1.234,50", loses
                                    // the group dot to "1234,50" and is stored as "1234.50".
                                    // saldoPontos gets the same value.
                                    var cartao = new dtoCartaoFidelidade
                                    {
                                        amount = nodeBenefit.Attributes["amount"].Value.Replace(".", ",").ToDouble().ToString("N2").Replace(".", "").Replace(",", "."),
                                        saldoPontos = nodeBenefit.Attributes["amount"].Value.Replace(".", ",").ToDouble().ToString("N2").Replace(".", "").Replace(",", "."),
                                        nr_cartao = nodeBenefit.Attributes["id"].Value,
                                        sts_cartao = nodeBenefit.Attributes["status"].Value,
                                        type = tipoCartao.tpCartao,
                                        codType = tipoCartao.codigoCTR.ToString(),
                                    };
                                    ListaCartoesFidelidades.Add(cartao);
                                }
                            }
                            catch
                            {
                                clsFuncoes.LogSistema("Erro Beltaro Promo: Problema ao processar Cartões Fidelidade!");
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns the first card of each loyaltycards group. The break only leaves the inner loop,
        /// so with several groups the last group's first card wins. An empty DTO comes back when no
        /// card is present, and a card missing an attribute is logged before the next one is tried.
        /// </summary>
        public dtoCartaoFidelidade LeCartoesFidelidade(XmlElement root)
        {
            XmlNodeList nodeList = root.GetElementsByTagName("loyaltycards");
            dtoCartaoFidelidade cartao = new dtoCartaoFidelidade();
            foreach (XmlNode node in nodeList)
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(node.OuterXml);
                var nodeBenefits = doc.GetElementsByTagName("loyaltycard");

                foreach (XmlNode nodeBenefit in nodeBenefits)
                {
                    try
                    {
                        cartao = new dtoCartaoFidelidade
                        {
                            amount = nodeBenefit.Attributes["amount"].Value,
                            nr_cartao = nodeBenefit.Attributes["id"].Value,
                            type = nodeBenefit.Attributes["type"].Value
                        };
                        break;
                    }
                    catch
                    {
                        clsFuncoes.LogSistema("Erro Beltaro Promo: Problema ao processar Cartões Fidelidade!");
                    }
                }
            }
            return cartao;
        }

        /// <summary>
        /// Returns a card marked "Ativo" with create set when a customers element holds a
        /// loyaltycard. amount, id and type are read from the customers element's own attributes;
        /// the loyaltycard loop only decides whether there is one.
        /// </summary>
        public dtoCartaoFidelidade LeCartaoGerado(XmlElement root)
        {
            XmlNodeList nodeList = root.GetElementsByTagName("customers");
            dtoCartaoFidelidade cartao = new dtoCartaoFidelidade();
            foreach (XmlNode node in nodeList)
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(node.OuterXml);
                var nodeBenefits = doc.GetElementsByTagName("loyaltycard");

                foreach (XmlNode nodeBenefit in nodeBenefits)
                {
                    try
                    {
                        cartao = new dtoCartaoFidelidade
                        {
                            amount = node.Attributes["amount"].Value,
                            nr_cartao = node.Attributes["id"].Value,
                            sts_cartao = "Ativo",
                            type = node.Attributes["type"].Value,
                            create = true
                        };
                        // Returns on the first success, so later cards are not read.
                        return cartao;
                    }
                    catch
                    {
                        clsFuncoes.LogSistema("Erro Beltaro Promo: Problema ao processar Cartões Fidelidade!");
                    }
                }
            }
            return cartao;
        }

        /// <summary>
        /// Rebuilds DescontosCatalogo from every redeemItem under a redeemTable. code,
        /// discountType, discountValue and points are all required; an entry missing one is logged
        /// and skipped.
        /// </summary>
        public void LeDescontosCatalogo(XmlElement root)
        {
            XmlNodeList nodeList = root.GetElementsByTagName("redeemTable");
            dtoDescontosCatalogo descontosCatalogos = new dtoDescontosCatalogo();
            DescontosCatalogo = new List<dtoDescontosCatalogo>();
            foreach (XmlNode node in nodeList)
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(node.OuterXml);
                var nodeBenefits = doc.GetElementsByTagName("redeemItem");

                foreach (XmlNode nodeBenefit in nodeBenefits)
                {
                    try
                    {
                        descontosCatalogos = new dtoDescontosCatalogo
                        {
                            code = nodeBenefit.Attributes["code"].Value,
                            discountType = nodeBenefit.Attributes["discountType"].Value,
                            discountValue = nodeBenefit.Attributes["discountValue"].Value,
                            points = nodeBenefit.Attributes["points"].Value
                        };
                        DescontosCatalogo.Add(descontosCatalogos);
                    }
                    catch
                    {
                        clsFuncoes.LogSistema("Erro Beltaro Promo: Problema ao processar Cartões Fidelidade!");
                    }
                }
            }
        }

        /// <summary>
        /// Sets Customer from the reply's customers elements. Customer is first reset to an empty
        /// DTO, and each customer read replaces it, so the last readable one wins. cd_cli and cpf
        /// both take the identifier. A customer missing identifier, email or name is logged and
        /// skipped, which can leave Customer with a null cd_cli.
        /// </summary>
        public void LeCustomers(XmlElement root)
        {
            Customer = new CustomerDTO();
            XmlNodeList nodeList = root.GetElementsByTagName("customers");

            foreach (XmlNode node in nodeList)
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(node.OuterXml);
                var listNodeCustomer = doc.GetElementsByTagName("customer");
                foreach (XmlNode nodeCustomer in listNodeCustomer)
                {
                    try
                    {
                        var customer = new CustomerDTO
                        {
                            cd_cli = nodeCustomer.Attributes["identifier"].Value,
                            cpf = nodeCustomer.Attributes["identifier"].Value,
                            email = nodeCustomer.Attributes["email"].Value,
                            name = nodeCustomer.Attributes["name"].Value
                        };
                        Customer = customer;
                    }
                    catch
                    {
                        clsFuncoes.LogSistema("Erro Beltaro Promo: Problema ao processar Cliente Fidelidade!");
                    }
                }
            }
        }

        /// <summary>
        /// Collects each error element that has ack, info and type into ErrosBeltaroPromo; elements
        /// missing any of them are skipped silently. When at least one error is collected, each is
        /// passed to ReportError and true is returned. With none, false is returned and nothing is
        /// reported.
        /// </summary>
        public bool LeErros(XmlElement root)
        {
            ErrosBeltaroPromo = new List<dtoErro>();
            XmlNodeList nodeList = root.GetElementsByTagName("error");

            foreach (XmlNode node in nodeList)
            {
                try
                {

                    var error = new dtoErro();
                    error.ack = node.Attributes["ack"].Value.ToString();
                    error.info = node.Attributes["info"].Value.ToString();
                    error.type = node.Attributes["type"].Value.ToString();
                    ErrosBeltaroPromo.Add(error);
                }
                catch
                {

                }
            }
            if (ErrosBeltaroPromo.Count == 0)
            {
                return false;
            }
            else
            {
                foreach (var erro in ErrosBeltaroPromo)
                {
                    // ReportError is called once per error, so a reply with three errors gives
                    // three messages.
                    ReportError(erro.ack, erro.id);
                }
                return true;

            }
        }

        /// <summary>
        /// Sends a header-only message with status "commit" to close the current service
        /// transaction. A failed call is logged and returns false. An error element in the reply
        /// has its ack reported and also returns false.
        /// </summary>
        public bool CommitTransaction()
        {
            DadosPromo.status = "commit";
            XmlDocument doc = new XmlDocument();
            XmlElement message = MontaCabecalhoXML(ref doc);


            doc.AppendChild(message);
            if (CallService(doc.InnerXml.ToString()))
            {

                XmlElement root = xmlResponse.DocumentElement;
                XmlNodeList nodeErrors = root.GetElementsByTagName("error");
                if (nodeErrors.Count > 0)
                {
                    var ack = nodeErrors[0].Attributes["ack"].Value.ToString();
                    ReportError(ack);
                    return false;
                }
            }
            else
            {
                clsFuncoes.LogSistema("Erro ao conectar com o Beltaro Promo");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same element mapping as the four-argument MontaCorpoXML; setCommitVoucherPromo calls
        /// this form.
        /// </summary>
        private XmlElement MontaCorpoXML(ref XmlDocument doc, ref XmlElement message, int tipoElemento, int tipoComando, int seq)
        {

            switch (tipoElemento)
            {
                case 0:

                    var item = tipoComando == 0 ? doc.CreateElement("item-add") : doc.CreateElement("item-void");
                    item.SetAttribute("seq", seq.ToString());
                    return item;

                case 1:

                    var cupom = tipoComando == 0 ? doc.CreateElement("coupon-add") : doc.CreateElement("coupon-void");
                    cupom.SetAttribute("seq", seq.ToString());
                    return cupom;

                case 2:
                    var card = tipoComando == 0 ? doc.CreateElement("loyaltycard-add") : doc.CreateElement("loyaltycard-void");
                    card.SetAttribute("seq", seq.ToString());
                    return card;

                case 3:
                    var customer = tipoComando == 0 ? doc.CreateElement("customer-add") : doc.CreateElement("customer-void");
                    customer.SetAttribute("seq", seq.ToString());
                    return customer;

                case 4:
                    var meioPagamento = tipoComando == 0 ? doc.CreateElement("payment-add") : doc.CreateElement("payment-void");
                    meioPagamento.SetAttribute("seq", seq.ToString());
                    return meioPagamento;

                case 5:
                    var evento = tipoComando == 0 ? doc.CreateElement("event-add") : doc.CreateElement("event-void");
                    evento.SetAttribute("seq", seq.ToString());
                    return evento;

                default:
                    XmlElement error = doc.CreateElement("error");
                    return error;


            }
        }

        /// <summary>
        /// Variant of CallService that takes the document itself; PushRequest uses it. It does not
        /// check FlagPromoOffline and never asks to retry. The ack is read from the reply's root
        /// element: no ack attribute counts as success, while a non-zero ack fails and is stored in
        /// returnRequest. Every exception ends in a message through clsFuncoes.Critica and a false
        /// result.
        /// </summary>
        private bool CallService(XmlDocument xmlMessage)
        {
            try
            {
                string urlRequest = Endpoint + "?request=" + xmlMessage.InnerXml;
                clsFuncoes.LogSistema("CONSULTA LINXPROMO: " + xmlMessage.OuterXml.ToString());
                // "&amp;" in the serialized XML is sent as "%26amp;" so the escaped ampersand
                // survives as part of the request value instead of splitting the query.
                WS.WebServiceUtils utils = new WS.WebServiceUtils(urlRequest.Replace("&amp;", "%26amp;"), "") { Method = "GET" };
                var requestReturn = utils.CallRest(utils.Url);

                XmlDocument doc = new XmlDocument();
                // A reply that is not XML throws here and ends in the catch.
                doc.LoadXml(requestReturn);

                clsFuncoes.LogSistema("RESPOSTA BELTARO PROMO: " + doc.OuterXml.ToString());

                if (doc.GetElementsByTagName("message").Count > 0)
                {
                    xmlResponse = doc;
                    var xmlRoot = xmlResponse.DocumentElement;


                    // The ack starts as "0", so a root without an ack attribute is accepted.
                    string ack = "0";
                    if (xmlRoot.HasAttribute("ack"))
                    {
                        ack = xmlRoot.GetAttribute("ack");
                        returnRequest = ack;
                        if (ack.ToInt32() != 0) return false;
                    }


                    return true;
                }
                else return false;
            }
            catch (System.Exception ex)
            {
                // These checks compare the exception's message text, which .NET localizes, so they
                // match only when the runtime reports messages in Portuguese. "000" makes
                // ReportError show the URL message when PushRequest reports the failure.
                if (ex.Message == "URI inválido: esquema URI inválido.")
                    returnRequest = "000";
                if (ex.Message == "Elemento raiz inexistente.")
                    clsFuncoes.Critica("Erro Beltaro Promo: " + ex.Message.ToString() + " URL: " + clsParametros.URL_BELTARO_PROMO);
                else clsFuncoes.Critica("Erro Beltaro Promo: " + ex.Message.ToString() + " URL: " + clsParametros.URL_BELTARO_PROMO);
                clsFuncoes.LogSistema("Beltaro Promo - Erro: " + ex.ToString());
                return false;
            }


        }

        /// <summary>
        /// Sends the document and records the outcome in successfulCommunication; on failure it
        /// reports returnRequest through ReportError.
        /// </summary>
        private bool PushRequest(XmlDocument xmlEnvio)
        {
            if (CallService(xmlEnvio))
            {
                successfulCommunication = true;
            }
            else
            {
                ReportError(returnRequest);
                successfulCommunication = false;
            }

            return successfulCommunication;
        }
        /// <summary>
        /// Sends the ticket's vouchers and then its items as one message, with the current
        /// DadosPromo status. Both lists must be non-null, since they are iterated without a check.
        /// Item seq numbers follow the vouchers and are not written back. Returns false when the
        /// request fails, already reported by PushRequest, or when the reply has an error element,
        /// whose first attribute is reported.
        /// </summary>
        public bool setCommitVoucherPromo(List<VoucherCupomDTO> vouchersVenda, List<ItemDTO> itensVenda)
        {
            List<BeneficioDTO> beneficioDTO = new List<BeneficioDTO>();
            XmlDocument doc = new XmlDocument();
            XmlElement message = MontaCabecalhoXML(ref doc);
            int seq = 1;

            // Vouchers are sent as passed, without the validation request that getDiscountsPromo
            // makes.
            foreach (VoucherCupomDTO voucher in vouchersVenda)
            {
                XmlElement vVoucher = MontaCorpoXML(ref doc, ref message, 1, 0, seq);
                MontaElementoCupomXML(ref vVoucher, voucher.barcode, voucher.type, amount: voucher.amount);
                message.AppendChild(vVoucher);
                seq++;
            }

            foreach (ItemDTO iten in itensVenda)
            {
                XmlElement vItenm = MontaCorpoXML(ref doc, ref message, 0, 0, seq);
                MontaElementoItemXML(ref vItenm, iten);
                message.AppendChild(vItenm);
                seq++;
            }
            doc.AppendChild(message);
            if (PushRequest(doc))
            {
                XmlElement root = xmlResponse.DocumentElement;
                XmlNodeList nodeErrors = root.GetElementsByTagName("error");
                if (nodeErrors.Count > 0)
                {
                    // The code is taken from the first attribute of the first error element, by
                    // position.
                    var ack = nodeErrors[0].Attributes[0].Value.ToString();
                    ReportError(ack);
                    successfulCommunication = false;
                }
                else successfulCommunication = true;
            }
            return successfulCommunication;
        }

        /// <summary>
        /// Sends a header-only message with status "rollback". Unlike CommitTransaction, a failed
        /// call also shows a message through clsFuncoes.Critica.
        /// </summary>
        public bool RollbackTransaction()
        {
            DadosPromo.status = "rollback";
            XmlDocument doc = new XmlDocument();

            XmlElement message = MontaCabecalhoXML(ref doc);


            doc.AppendChild(message);
            if (CallService(doc.InnerXml.ToString()))
            {

                XmlElement root = xmlResponse.DocumentElement;
                XmlNodeList nodeErrors = root.GetElementsByTagName("error");
                if (nodeErrors.Count > 0)
                {
                    var ack = nodeErrors[0].Attributes["ack"].Value.ToString();
                    ReportError(ack);
                    return false;
                }
            }
            else
            {
                clsFuncoes.Critica("Houve um erro ao se conectar o Beltaro Promo");
                clsFuncoes.LogSistema("Erro ao conectar com o Beltaro Promo");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends a rollback without reporting a rejected reply, and always returns true. The retry
        /// prompt of CallService still appears if the call throws.
        /// </summary>
        public bool ClearTransaction()
        {
            DadosPromo.status = "rollback";
            XmlDocument doc = new XmlDocument();

            XmlElement message = MontaCabecalhoXML(ref doc);


            doc.AppendChild(message);
            // With printMessage false, CallService does not pass a rejected ack to ReportError.
            CallService(doc.InnerXml.ToString(), false);

            return true;

        }

        /// <summary>
        /// Queries one card by id without setting DadosPromo.status. When the reply has loyaltycard
        /// elements, error starts as true and the first card whose id equals the requested one
        /// decides: ack "0" fills the DTO, and any other code is reported. A reply without
        /// loyaltycard is read as an error reply, and its first error's first attribute is taken as
        /// the code.
        /// </summary>
        public dtoCartao ConsultaCartao(string id, bool permitirCartaoBloqueado)
        {
            dtoCartao cartao = new dtoCartao();
            XmlDocument doc = new XmlDocument();
            XmlElement message = MontaCabecalhoXML(ref doc);
            XmlElement card = MontaCorpoXML(ref doc, 2, 0, 1);
            MontaElementoLoyaltyCardXML(ref card, id);
            message.AppendChild(card);
            doc.AppendChild(message);
            if (CallService(doc.InnerXml.ToString()))
            {
                XmlElement root = xmlResponse.DocumentElement;
                XmlNodeList nodeCards = root.GetElementsByTagName("loyaltycard");
                if (nodeCards.Count > 0)
                {
                    try
                    {
                        cartao.error = true;
                        // If no card matches, error stays true and no message is shown.
                        foreach (XmlNode nodeBenefit in nodeCards.Cast<XmlNode>().Where(n => n.Attributes["id"].Value == id))
                        {
                            var ack = nodeBenefit.Attributes["ack"].Value.ToString();
                            if (ack == "0")
                            {
                                cartao.error = false;
                                cartao.ack = ack;

                                cartao.id = nodeBenefit.Attributes["id"].Value.ToString();
                                if (nodeBenefit.Attributes["seq"] != null)
                                {
                                    cartao.seq = nodeBenefit.Attributes["seq"].Value.ToString();

                                }
                                cartao.amount = nodeBenefit.Attributes["amount"].Value.Replace(".", ",").ToDouble().ToString("N2");
                                cartao.type = nodeBenefit.Attributes["type"].Value.ToString();
                                break;
                            }
                            else
                            {
                                // The code reported is the card's first attribute, by position.
                                ack = nodeBenefit.Attributes[0].Value.ToString();
                                ReportError(ack);
                                cartao.error = true;
                                break;
                            }
                        }
                    }
                    catch
                    {
                        if (nodeCards.Count > 0)
                        {
                            var ack = nodeCards[0].Attributes[0].Value.ToString();
                            ReportError(ack);
                        }
                        cartao.error = true;
                    }
                }

                else
                {
                    nodeCards = root.GetElementsByTagName("error");
                    var codigoErro = nodeCards[0].Attributes[0].Value.ToString();
                    // ReportError describes code 9501 as a disabled card. With
                    // permitirCartaoBloqueado true and code "9501", the card is still returned:
                    // error false, ack "9501", and id, seq, amount and cardType taken from the
                    // first error element. Any other code, or the flag false, reports the code and
                    // sets error.
                    if (permitirCartaoBloqueado == false || codigoErro != "9501")
                    {
                        ReportError(codigoErro);
                        cartao.error = true;
                    }
                    else
                    {
                        foreach (XmlNode item in nodeCards)
                        {

                            cartao.error = false;
                            cartao.ack = codigoErro;

                            cartao.id = item.Attributes["id"].Value.ToString();
                            cartao.seq = item.Attributes["seq"].Value.ToString();
                            cartao.amount = item.Attributes["amount"].Value.Replace(".", ",").ToDouble().ToString("N2");
                            cartao.type = item.Attributes["cardType"].Value.ToString();
                            break;

                        }
                    }

                }

            }
            else
            {
                cartao.error = true;
                clsFuncoes.Critica("Houve um erro ao se conectar o Beltaro Promo");
                clsFuncoes.LogSistema("Erro ao conectar com o Beltaro Promo");
            }


            return cartao;
        }
        /// <summary>
        /// Debits consumeAmount from a card and returns the card state from the reply, after
        /// clearing the shared timestamp. The amount goes through ToString, then ',' becomes '.',
        /// and it is sent only when above zero. If the first loyaltycard has ack "0", the DTO is
        /// filled; another ack leaves it empty. If reading throws, the first error element's first
        /// attribute is reported and error is set.
        /// </summary>
        public dtoCartao DescontaSaldoCartao(string id, string type, double consumeAmount)
        {
            dtoCartao cartao = new dtoCartao();
            ResetDateTime();
            XmlDocument doc = new XmlDocument();
            XmlElement message = MontaCabecalhoXML(ref doc);
            XmlElement card = MontaCorpoXML(ref doc, 2, 0, 1);
            MontaElementoLoyaltyCardXML(ref card, id, type: type, consumeAmount: consumeAmount.ToString());
            message.AppendChild(card);

            doc.AppendChild(message);
            if (CallService(doc.InnerXml.ToString()))
            {
                XmlElement root = xmlResponse.DocumentElement;
                XmlNodeList nodeCards = root.GetElementsByTagName("error");

                try
                {
                    XmlNodeList nodes = root.GetElementsByTagName("loyaltycard");
                    var ack = nodes[0].Attributes["ack"].Value.ToString();
                    if (ack == "0")
                    {
                        cartao.ack = ack;
                        cartao.id = nodes[0].Attributes["id"].Value.ToString();
                        cartao.seq = nodes[0].Attributes["seq"].Value.ToString();
                        cartao.amount = nodes[0].Attributes["amount"].Value.ToDouble().ToString("N2");
                        cartao.type = nodes[0].Attributes["type"].Value.ToString();
                    }
                }
                catch
                {
                    if (nodeCards.Count > 0)
                    {
                        var ack = nodeCards[0].Attributes[0].Value.ToString();
                        ReportError(ack);
                    }
                    cartao.error = true;
                }
            }
            else
            {
                clsFuncoes.Critica("Houve um erro ao se conectar o Beltaro Promo");
                clsFuncoes.LogSistema("Erro ao conectar com o Beltaro Promo");
            }

            return cartao;
        }

        /// <summary>
        /// Sends the same loyaltycard message as the debit, with consumeAmount, and reports the
        /// first error element's code if the reply has one. Returns true whenever a reply is
        /// accepted, even one with an error. Returns false only when the call fails, after a
        /// message telling the operator to do the operation manually.
        /// </summary>
        public bool ExtornoDescontaSaldoCartao(string id, string type, double consumeAmount)
        {
            dtoCartao cartao = new dtoCartao();
            XmlDocument doc = new XmlDocument();
            XmlElement message = MontaCabecalhoXML(ref doc);
            XmlElement card = MontaCorpoXML(ref doc, 2, 0, 1);
            MontaElementoLoyaltyCardXML(ref card, id, type: type, consumeAmount: consumeAmount.ToString());
            message.AppendChild(card);

            doc.AppendChild(message);
            if (CallService(doc.InnerXml.ToString()))
            {
                XmlElement root = xmlResponse.DocumentElement;
                XmlNodeList nodeCards = root.GetElementsByTagName("error");
                if (nodeCards.Count > 0)
                {
                    var ack = nodeCards[0].Attributes[0].Value.ToString();
                    ReportError(ack);
                }
                cartao.error = true;
            }
            else
            {
                clsFuncoes.Critica("Houve um erro ao extornar os pontos no cartão beltaro promo. Realizar a operação manualmente via console ");
                clsFuncoes.LogSistema("Erro ao conectar com o Beltaro Promo");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Debits a card in two steps: a "finish" message with consumeAmount, then, if that reply
        /// has no error element, the same card body again with status "commit". An error reply is
        /// reported and rolled back, and a failed first call is rolled back too. Once the first
        /// step succeeds the result is true, and a failed commit call only triggers a rollback.
        /// </summary>
        public bool DescontaSaldoCartao(dtoCartaoFidelidade cartao)
        {
            DadosPromo.status = "finish";
            dtoCartao cartaoLocal = new dtoCartao();
            XmlDocument doc = new XmlDocument();
            XmlElement message = MontaCabecalhoXML(ref doc);
            XmlElement vCard = MontaCorpoXML(ref doc, 2, 0, 1);
            MontaElementoLoyaltyCardXML(ref vCard, cartao.nr_cartao, type: cartao.type, consumeAmount: cartao.consumeAmount);
            message.AppendChild(vCard);
            doc.AppendChild(message);
            if (CallService(doc.InnerXml.ToString()))
            {
                XmlElement root = xmlResponse.DocumentElement;
                XmlNodeList nodeList = root.GetElementsByTagName("error");

                if (nodeList.Count > 0)
                {
                    var ack = nodeList[0].Attributes[0].Value.ToString();
                    ReportError(ack);
                    RollbackTransaction();
                    return false;
                }
                else
                {

                    // XmlDocument allows a single root element, so the commit is built in a new
                    // document.
                    DadosPromo.status = "commit";
                    doc = new XmlDocument();

                    message = MontaCabecalhoXML(ref doc);
                    vCard = MontaCorpoXML(ref doc, 2, 0, 1);
                    MontaElementoLoyaltyCardXML(ref vCard, cartao.nr_cartao, type: cartao.type, consumeAmount: cartao.consumeAmount);
                    message.AppendChild(vCard);


                    doc.AppendChild(message);
                    // The commit reply is not checked for error elements; only a failed call leads
                    // to a rollback.
                    if (!CallService(doc.InnerXml.ToString()))
                        RollbackTransaction();
                    return true;
                }

            }
            else
            {
                RollbackTransaction();
                return false;
            }
        }
        /// <summary>
        /// Loads chargeAmount onto a card; only a positive amount is sent. An error element is
        /// reported and sets error. Otherwise ack "0" on the first loyaltycard fills the DTO with
        /// the new state, and a reply with no card sets error with ack "-1". A failed call shows a
        /// message and leaves the DTO empty.
        /// </summary>
        public dtoCartao RecarregaCartao(string id, double chargeAmount, string type)
        {
            dtoCartao cartao = new dtoCartao();
            XmlDocument doc = new XmlDocument();
            XmlElement message = MontaCabecalhoXML(ref doc);
            XmlElement card = MontaCorpoXML(ref doc, 2, 0, 1);
            MontaElementoLoyaltyCardXML(ref card, id, type: type, chargeAmount: chargeAmount.ToString());
            message.AppendChild(card);
            doc.AppendChild(message);
            if (CallService(doc.InnerXml.ToString()))
            {
                XmlElement root = xmlResponse.DocumentElement;
                XmlNodeList nodeCards = root.GetElementsByTagName("error");

                if (nodeCards.Count > 0)
                {
                    var ack = nodeCards[0].Attributes[0].Value.ToString();
                    ReportError(ack);

                    cartao.error = true;
                }
                else
                {
                    nodeCards = root.GetElementsByTagName("loyaltycard");
                    if (nodeCards.Count > 0)
                    {
                        var ack = nodeCards[0].Attributes["ack"].Value.ToString();
                        if (ack == "0")
                        {

                            cartao.ack = ack;
                            cartao.id = nodeCards[0].Attributes["id"].Value.ToString();
                            cartao.seq = nodeCards[0].Attributes["seq"].Value.ToString();
                            cartao.amount = nodeCards[0].Attributes["amount"].Value.Replace(".", ",").ToDouble().ToString("N2");
                            cartao.type = nodeCards[0].Attributes["type"].Value.ToString();
                        }
                    }
                    else
                    {
                        // "-1" marks a reply that has neither an error nor a card.
                        cartao.error = true;
                        cartao.ack = "-1";
                    }

                }
            }
            else
            {
                clsFuncoes.Critica("Houve um erro ao se conectar o Beltaro Promo");
                clsFuncoes.LogSistema("Erro ao conectar com o Beltaro Promo");
            }
            return cartao;
        }

        /// <summary>
        /// Sends the same charge message as RecarregaCartao and reports the first error element's
        /// code if there is one. Returns true whenever a reply is accepted. Returns false only when
        /// the call fails, after a message asking for the operation to be done manually.
        /// </summary>
        public bool ExtronoRecarregaCartao(string id, double chargeAmount, string type)
        {
            dtoCartao cartao = new dtoCartao();
            XmlDocument doc = new XmlDocument();
            XmlElement message = MontaCabecalhoXML(ref doc);
            XmlElement card = MontaCorpoXML(ref doc, 2, 0, 1);
            MontaElementoLoyaltyCardXML(ref card, id, type: type, chargeAmount: chargeAmount.ToString());
            message.AppendChild(card);
            doc.AppendChild(message);
            if (CallService(doc.InnerXml.ToString()))
            {
                XmlElement root = xmlResponse.DocumentElement;
                XmlNodeList nodeCards = root.GetElementsByTagName("error");

                if (nodeCards.Count > 0)
                {
                    var ack = nodeCards[0].Attributes[0].Value.ToString();
                    ReportError(ack);
                }
            }
            else
            {
                clsFuncoes.Critica("Houve um erro ao extornar os pontos no cartão beltaro promo. Realizar a operação manualmente via console ");
                clsFuncoes.LogSistema("Erro ao conectar com o Beltaro Promo");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends the card with its type, stores the first loyaltycard's ack in the DTO and sets
        /// error false. If reading the ack throws, the first loyaltycard's first attribute is
        /// reported and error is set. A failed call only shows a message.
        /// </summary>
        public dtoCartao AtivaCartao(string id, string type)
        {
            dtoCartao cartao = new dtoCartao();
            XmlDocument doc = new XmlDocument();
            XmlElement message = MontaCabecalhoXML(ref doc);
            XmlElement card = MontaCorpoXML(ref doc, 2, 0, 1);
            MontaElementoLoyaltyCardXML(ref card, id, type: type);
            message.AppendChild(card);
            doc.AppendChild(message);
            if (CallService(doc.InnerXml.ToString()))
            {
                XmlElement root = xmlResponse.DocumentElement;
                XmlNodeList nodeCards = root.GetElementsByTagName("error");
                try
                {
                    // The error list is replaced by the card list, so the catch below reports from
                    // the first card.
                    nodeCards = root.GetElementsByTagName("loyaltycard");
                    if (nodeCards.Count > 0)
                    {
                        var ack = nodeCards[0].Attributes["ack"].Value.ToString();
                        cartao.ack = ack;
                    }
                    cartao.error = false;
                }
                catch (System.Exception)
                {

                    if (nodeCards.Count > 0)
                    {
                        var ack = nodeCards[0].Attributes[0].Value.ToString();
                        ReportError(ack);
                        cartao.error = true;
                    }
                }
            }
            else
            {
                clsFuncoes.Critica("Houve um erro ao se conectar o Beltaro Promo");
                clsFuncoes.LogSistema("Erro ao conectar com o Beltaro Promo");
            }
            return cartao;
        }
        /// <summary>
        /// Rebuilds ListaSugestoes from each promo under a suggestions element. The first attribute
        /// present among item-seq, customer-seq, event-seq and payment-seq decides the kind. Item
        /// and event sequences are comma lists with one suggestion per number, so item-seq "3,5"
        /// gives two item suggestions with seqItem 3 and 5. customer-seq and payment-seq are read
        /// as one number. A missing descriptor, code or id becomes "", and any exception shows an
        /// unexpected-reply message for that promo.
        /// </summary>
        public void LeSuggest(XmlElement root)
        {
            ListaSugestoes = new List<SuggestDTO>();
            XmlNodeList nodeList = root.GetElementsByTagName("suggestions");

            foreach (XmlNode node in nodeList)
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(node.OuterXml);
                var listPromo = doc.GetElementsByTagName("promo");
                foreach (XmlNode nodePromo in listPromo)
                {
                    try
                    {
                        // item-seq is checked first, so a promo carrying both item-seq and
                        // customer-seq yields only item suggestions.
                        if (nodePromo.Attributes["item-seq"] != null)
                        {
                            var seqs = nodePromo.Attributes["item-seq"].Value.Split(',');
                            foreach (var seq in seqs)
                            {
                                var suggest = new SuggestDTO
                                {
                                    promocao = nodePromo.Attributes["descriptor"] == null ? "" : nodePromo.Attributes["descriptor"].Value,
                                    seqItem = seq.ToInt32(),
                                    code = nodePromo.Attributes["code"] == null ? "" : nodePromo.Attributes["code"].Value,
                                    id = nodePromo.Attributes["id"] == null ? "" : nodePromo.Attributes["id"].Value,
                                    tipo_sugest = "item"
                                };
                                ListaSugestoes.Add(suggest);
                            }
                        }
                        else if (nodePromo.Attributes["customer-seq"] != null)
                        {
                            // The whole customer-seq value is parsed as one number, so it must not
                            // be a list.
                            var seqs = nodePromo.Attributes["customer-seq"].Value.Split(',');
                            var suggest = new SuggestDTO
                            {
                                promocao = nodePromo.Attributes["descriptor"] == null ? "" : nodePromo.Attributes["descriptor"].Value,
                                seqItem = nodePromo.Attributes["customer-seq"].Value.ToInt32(),
                                code = nodePromo.Attributes["code"] == null ? "" : nodePromo.Attributes["code"].Value,
                                id = nodePromo.Attributes["id"] == null ? "" : nodePromo.Attributes["id"].Value,
                                tipo_sugest = "customer"
                            };
                            ListaSugestoes.Add(suggest);
                        }
                        else if (nodePromo.Attributes["event-seq"] != null)
                        {
                            var seqs = nodePromo.Attributes["event-seq"].Value.Split(',');
                            foreach (var seq in seqs)
                            {
                                var suggest = new SuggestDTO
                                {
                                    promocao = nodePromo.Attributes["descriptor"] == null ? "" : nodePromo.Attributes["descriptor"].Value,
                                    seqItem = seq.ToInt32(),
                                    code = nodePromo.Attributes["code"] == null ? "" : nodePromo.Attributes["code"].Value,
                                    id = nodePromo.Attributes["id"] == null ? "" : nodePromo.Attributes["id"].Value,
                                    tipo_sugest = "event"
                                };
                                ListaSugestoes.Add(suggest);
                            }
                        }
                        else if (nodePromo.Attributes["payment-seq"] != null)
                        {
                            var suggest = new SuggestDTO
                            {
                                promocao = nodePromo.Attributes["descriptor"] == null ? "" : nodePromo.Attributes["descriptor"].Value,
                                seqItem = nodePromo.Attributes["payment-seq"].Value.ToInt32(),
                                code = nodePromo.Attributes["code"] == null ? "" : nodePromo.Attributes["code"].Value,
                                id = nodePromo.Attributes["id"] == null ? "" : nodePromo.Attributes["id"].Value,
                                tipo_sugest = "payment"
                            };
                            ListaSugestoes.Add(suggest);
                        }
                    }
                    catch
                    {
                        clsFuncoes.Critica("Retorno inesperado de Sugestões do promo");
                    }
                }
            }
        }

        /// <summary>
        /// Turns a reply code into a message passed to clsFuncoes.Critica; some codes also go to
        /// LogSistema. When idVoucher is given, voucher-specific messages include the voucher id.
        /// Code "9508" produces nothing, and an unlisted code is shown with a generic text prefixed
        /// by the code.
        /// </summary>
        private void ReportError(string codRetorno, string idVoucher = null)
        {

            switch (codRetorno)
            {
                // "000" does not come from the service; the XmlDocument overload of CallService
                // sets it when the endpoint is not a valid URI.
                case "000":
                    clsFuncoes.Critica("ERRO URL BELTARO PROMO: Não foi possível obter comunicação com o Beltaro Promo, verificar com Suporte.");
                    break;
                // Codes "2" and "3" and those in the 2000, 4000 and 8200 ranges are both logged
                // and passed to Critica.
                case "2":
                    clsFuncoes.LogSistema("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO A sessão não foi inicializada ou não existe.");
                    clsFuncoes.Critica("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO A sessão não foi inicializada ou não existe.");
                    break;
                case "3":
                    clsFuncoes.LogSistema("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO Erro de validação na mensagem.");
                    clsFuncoes.Critica("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO Erro de validação na mensagem.");
                    break;
                case "2001":
                    clsFuncoes.LogSistema("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO Erro de avaliação.");
                    clsFuncoes.Critica("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO Erro de avaliação.");
                    break;
                case "2002":
                    clsFuncoes.LogSistema("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO Não existe um mapa válido para calcular o ticket ou a mensagem recebida.");
                    clsFuncoes.Critica("Erro de comunicação com BeltaroPromo. \n Não existe um mapa válido para calcular o ticket ou a mensagem recebida.");
                    break;
                case "2003":
                    clsFuncoes.LogSistema("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO A sessão está em uso.");
                    clsFuncoes.Critica("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO A sessão está em uso.");
                    break;
                case "2004":
                    clsFuncoes.LogSistema("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO Erro de instanciação da sessão geral.");
                    clsFuncoes.Critica("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO Erro de instanciação da sessão geral.");
                    break;
                case "2005":
                    clsFuncoes.LogSistema("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO Tempo limite da sessão. A sessão expirou.");
                    clsFuncoes.Critica("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO Tempo limite da sessão. A sessão expirou.");
                    break;
                case "4001":
                    clsFuncoes.LogSistema("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO A avaliação da sugestão falhou.");
                    clsFuncoes.Critica("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO A avaliação da sugestão falhou.");
                    break;
                case "8297":
                    clsFuncoes.LogSistema("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO Indica que o corpo da mensagem está vazio.");
                    clsFuncoes.Critica("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO Indica que o corpo da mensagem está vazio.");
                    break;
                case "8298":
                    clsFuncoes.LogSistema("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO Se você solicitar recuperar a transação original, mas não enviar o que é.");
                    clsFuncoes.Critica("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO Se você solicitar recuperar a transação original, mas não enviar o que é.");
                    break;
                case "8299":
                    clsFuncoes.LogSistema("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO Erro genérico no envio para o PROMO central.");
                    clsFuncoes.Critica("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO Erro genérico no envio para o PROMO central.");
                    break;
                // The codes from 9101 to 9110 concern vouchers and coupons; several name the
                // voucher when idVoucher is given.
                case "9101":
                    clsFuncoes.Critica("Erro Beltaro Promo: Voucher não encontrado!");
                    break;
                case "9001":
                    clsFuncoes.Critica("Existia uma transação pendente! Tente novamente.");
                    clsFuncoes.LogSistema("Existia uma transação pendente! Tente novamente.");
                    break;
                // The string overload of CallService accepts a message ack of 9002 without
                // reporting it, so this text appears only when the code comes through an error
                // element or the XmlDocument path.
                case "9002":
                    clsFuncoes.Critica("Não existe uma transação pendente!");
                    clsFuncoes.LogSistema("Não existe uma transação pendente!");
                    break;
                case "9003":
                    clsFuncoes.Critica("As informações de uma transação anterior foram solicitadas, mas o identificador da mesma não foi relatado.");
                    break;
                case "9004":
                    clsFuncoes.Critica("As informações de uma transação anterior foram solicitadas, mas a transação não existe.");
                    break;
                case "9005":
                    clsFuncoes.Critica("Erro Beltaro Promo: Indica que o console está no modo offline.");
                    break;
                case "9006":
                    clsFuncoes.Critica("Erro Beltaro Promo: Trabalho de conclusão de transação");
                    break;
                case "9102":

                    if (idVoucher != null)
                        clsFuncoes.Critica("Voucher " + idVoucher + " já consumido!");
                    else
                        clsFuncoes.Critica("Erro Beltaro Promo: Voucher já consumido!");
                    break;
                case "9103":

                    if (idVoucher != null)
                        clsFuncoes.Critica("Voucher " + idVoucher + " Inativo!");
                    else
                        clsFuncoes.Critica("Erro Beltaro Promo: Voucher/Cupom Inativo!");
                    break;
                case "9104":

                    if (idVoucher != null)
                        clsFuncoes.Critica("Erro Beltaro Promo: Tipo de Voucher " + idVoucher + " não encontrado!");
                    else
                        clsFuncoes.Critica("Erro Beltaro Promo: Tipo de Voucher/Cupom não encontrado!");
                    break;
                case "9105":
                    if (idVoucher != null)
                        clsFuncoes.Critica("Erro Beltaro Promo: O Voucher " + idVoucher + " está expirado!");
                    else
                        clsFuncoes.Critica("Erro Beltaro Promo: O Voucher/Cupom está expirado!");
                    break;
                case "9106":

                    if (idVoucher != null)
                        clsFuncoes.Critica("O Voucher " + idVoucher + " alcançou seu máximo de utilizações!");
                    else
                        clsFuncoes.Critica("O Voucher/Cupom alcançou seu máximo de utilizações!");
                    break;
                case "9107":

                    if (idVoucher != null)
                        clsFuncoes.Critica("O cupom " + idVoucher + " foi indicado e nenhum cliente foi relatado!");
                    else
                        clsFuncoes.Critica("O cupom foi indicado e nenhum cliente foi relatado!");
                    break;
                case "9108":
                    if (idVoucher != null)
                        clsFuncoes.Critica("O tipo de cupom não está ativo!");
                    else
                        clsFuncoes.Critica("O tipo de cupom não está ativo!");
                    break;
                case "9109":
                    clsFuncoes.Critica("O valor enviado não corresponde ao valor do cupom!");
                    break;
                case "9110":

                    if (idVoucher != null)
                        clsFuncoes.Critica("Voucher " + idVoucher + " não usado! O voucher inserido na transação não participou de nenhuma promoção.");
                    else
                        clsFuncoes.Critica("Voucher não usado! O voucher inserido na transação não participou de nenhuma promoção.");
                    break;
                case "9201":
                    clsFuncoes.Critica("Erro Beltaro Promo: Cabeçalho da transação não encontrado. Corrija os parâmetros do sistema, caso o erro persista procure o suporte.");
                    break;
                // The 9500 range concerns loyalty cards, going by the messages below.
                case "9500":
                    clsFuncoes.Critica("Erro Beltaro Promo: Já existe cartão fidelidade com este número, ou cartão não foi encontrado!");
                    break;
                case "9501":
                    clsFuncoes.Critica("Erro Beltaro Promo: Cartão de fidelidade desativado!");
                    break;
                case "9502":
                    clsFuncoes.Critica("Erro Beltaro Promo: Cartão de fidelidade cancelado!");
                    break;
                case "9007":
                    clsFuncoes.Critica("Erro Beltaro Promo: Verifique os dados enviados!");
                    break;
                case "9503":
                    clsFuncoes.Critica("Erro Beltaro Promo: Tipo de cartão de fidelidade não encontrado! \n Verifique se as configurações enviadas existem no console da aplicação.");
                    break;
                case "9504":
                    clsFuncoes.Critica("Erro Beltaro Promo: Tipo de cartão não ativo! Acesse o console para atualizar as informações.");
                    break;
                case "9505":
                    clsFuncoes.Critica("Erro Beltaro Promo: Tipo de cartão não recarregável!");
                    break;
                case "9506":
                    clsFuncoes.Critica("Erro Beltaro Promo: O cartão já tem um cliente associado!");
                    break;
                case "9507":
                    clsFuncoes.Critica("Erro Beltaro Promo: O status do cartão enviado não existe.");
                    break;
                case "9508":
                    break;
                case "9509":
                    clsFuncoes.Critica("Erro Beltaro Promo: O cartão requer um cliente!");
                    break;
                case "9510":
                    clsFuncoes.Critica("Erro Beltaro Promo: Cartão não autorizado!");
                    break;
                case "9516":
                    clsFuncoes.Critica("Erro Beltaro Promo: O saldo inserido é maior que o limite do saldo!");
                    break;
                case "9603":
                    clsFuncoes.Critica("Erro Beltaro Promo: Cliente inexistente!");
                    break;
                case "9999":
                    clsFuncoes.Critica("999: Erro inesperado no Servidor BeltaroPromo");
                    break;
                default:
                    clsFuncoes.Critica(codRetorno + " Erro inesperado, consulte o suporte.");
                    break;


            }




        }

        /// <summary>
        /// Sends the full ticket again. itensVenda and vouchersVenda must be non-null because they
        /// are iterated without a check. The payment id is taken from meioPagamento.id. The result
        /// is always true, and errors are only shown.
        /// </summary>
        public bool FinalizaBeltaroPromo(List<ItemDTO> itensVenda, List<VoucherCupomDTO> vouchersVenda = null, List<dtoCartao> cartoes = null, CustomerDTO customer = null, List<EventDTO> eventos = null, List<EventDTO> receitas = null, dtoPayment meioPagamento = null, dtoCartaoFidelidade cartaoFidelidade = null)
        {
            List<BeneficioDTO> beneficioDTO = new List<BeneficioDTO>();
            XmlDocument doc = new XmlDocument();
            XmlElement message = MontaCabecalhoXML(ref doc);
            int seq = 1;

            foreach (VoucherCupomDTO voucher in vouchersVenda)
            {
                XmlElement vVoucher = MontaCorpoXML(ref doc, 1, 0, seq);
                MontaElementoCupomXML(ref vVoucher, voucher.barcode, voucher.type, amount: voucher.amount);
                message.AppendChild(vVoucher);
                seq++;
            }

            foreach (ItemDTO iten in itensVenda)
            {
                XmlElement vItenm = MontaCorpoXML(ref doc, 0, 0, seq);
                MontaElementoItemXML(ref vItenm, iten);
                message.AppendChild(vItenm);
                seq++;
            }

            if (meioPagamento != null)
            {
                XmlElement vMeioPagamento = MontaCorpoXML(ref doc, 4, 0, seq);
                var plan = meioPagamento.plan;
                MontaElementoPaymentXML(ref vMeioPagamento, id: meioPagamento.id,
                    plan: plan);

                message.AppendChild(vMeioPagamento);
                seq++;
            }

            // Unlike in getDiscountsPromo, the customer is sent whenever it is not null, even
            // without a cd_cli.
            if (customer != null)
            {
                XmlElement vCustomer = MontaCorpoXML(ref doc, 3, 0, seq);
                var type = customer.type;
                var id = customer.cd_cli;
                var identifier = customer.cd_cli;
                var segment = customer.segment;
                MontaElementoCustomerXML(ref vCustomer, type: type, id: id, identifier: identifier, profileCode: customer.profileCode, segment: segment);
                message.AppendChild(vCustomer);
                seq++;
            }

            if (cartaoFidelidade != null)
            {
                XmlElement vCard = MontaCorpoXML(ref doc, 2, 0, seq);
                MontaElementoLoyaltyCardXML(ref vCard, cartaoFidelidade.nr_cartao, type: cartaoFidelidade.type, amount: cartaoFidelidade.amount);
                seq++;
            }

            if (eventos != null)
            {
                if (eventos.Count > 0)
                {
                    foreach (var evento in eventos)
                    {
                        // Uses element type 5, so these events are sent as event-add elements.
                        XmlElement eventoXml = MontaCorpoXML(ref doc, 5, 0, seq);
                        MontaElementoEventXML(ref eventoXml, type: evento.type, id: evento.id, value: evento.value);
                        message.AppendChild(eventoXml);
                        seq++;
                    }
                }
            }

            // Receitas are sent without seqItem, so here they are not tied to any item.
            if (receitas != null)
            {
                if (receitas.Count > 0)
                {
                    foreach (var evento in receitas)
                    {
                        XmlElement eventoReceita = MontaCorpoXML(ref doc, 5, 0, seq);
                        MontaElementoEventXML(ref eventoReceita, type: evento.type, id: evento.id, value: evento.value);
                        message.AppendChild(eventoReceita);
                        seq++;
                    }
                }
            }

            doc.AppendChild(message);
            // The reply is read like an evaluation reply: errors are reported whenever an error
            // element exists, then benefits and suggestions refresh the public collections.
            // MapVersion, catalog discounts and voucher participants are not updated here.
            if (CallService(doc.InnerXml.ToString()))
            {
                XmlElement root = xmlResponse.DocumentElement;
                XmlNodeList nodePromos = root.GetElementsByTagName("error");
                if (nodePromos.Count > 0)
                {
                    LeErros(root);
                }
                XmlNodeList nodeLoyalty = root.GetElementsByTagName("loyalty");
                XmlNodeList nodePromo = root.GetElementsByTagName("promo");
                if (nodePromo.Count > 0 || nodeLoyalty.Count > 0)
                {
                    LeBeneficiosAplicados(root);

                }
                XmlNodeList nodeSuggestion = root.GetElementsByTagName("suggestions");
                if (nodeSuggestion.Count > 0)
                {
                    LeSuggest(root);
                }
            }

            return true;
        }


        /// <summary>
        /// Debits a card through a separate instance built from the global session values, with
        /// status "finish", init off and response on. The settings, reply and errors that change
        /// are that instance's, not this one's.
        /// </summary>
        private dtoCartao DescontaSaldoCartao(string id, double consumeAmount, string type)
        {
            clsPromo clsPromo = new clsPromo();
            clsPromo.DadosPromo.status = "finish";
            clsPromo.DadosPromo.init = false;
            clsPromo.DadosPromo.response = true;
            dtoCartao cartao = new dtoCartao();
            cartao = clsPromo.DescontaSaldoCartao(id, type, consumeAmount);
            return cartao;

        }
    }
}
