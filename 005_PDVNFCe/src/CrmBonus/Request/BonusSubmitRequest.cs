/*
 * Defines the body that applies chosen bonuses to a sale. It names the customer, campaign and
 * bonus ids. It ties the sale to its invoice, terminal and order ids, and repeats the items,
 * payments and totals.
 */
using Newtonsoft.Json;
using PDVNFCe.CrmBonus.Models;
using System.Collections.Generic;

namespace PDVNFCe.CrmBonus.Request
{
    public class BonusSubmitRequest
    {
        [JsonProperty("sales_type")]
        public string SalesType { get; set; }

        [JsonProperty("user_id")]
        public string UserId { get; set; }

        [JsonProperty("campaign_id")]
        public string CampaignId { get; set; }

        /// <summary>
        /// A plain bool, so it is always written and is false unless set.
        /// </summary>
        [JsonProperty("pin_master")]
        public bool PinMaster { get; set; }

        [JsonProperty("seller_name")]
        public string SellerName { get; set; }

        /// <summary>
        /// No NullValueHandling is set on these properties, so whether an unset list or string is
        /// written as null depends on the serializer settings.
        /// </summary>
        [JsonProperty("bonus_ids")]
        public List<string> BonusIds { get; set; }

        [JsonProperty("invoice")]
        public string Invoice { get; set; }

        [JsonProperty("terminal")]
        public string Terminal { get; set; }

        [JsonProperty("internal_order_id")]
        public string InternalOrderId { get; set; }

        [JsonProperty("referential_order_id")]
        public string ReferentialOrderId { get; set; }

        [JsonProperty("items")]
        public List<SubmitItem> Items { get; set; }

        [JsonProperty("payments")]
        public List<Payment> Payments { get; set; }

        [JsonProperty("totals")]
        public Totals Totals { get; set; }
    }

    /// <summary>
    /// Mirrors CampaignItem field for field, with identical JSON names.
    /// </summary>
    public class SubmitItem
    {

        [JsonProperty("sku")]
        public string Sku { get; set; }

        [JsonProperty("value_of")]
        public string ValueOf { get; set; }

        [JsonProperty("value_per")]
        public string ValuePer { get; set; }

        [JsonProperty("quantity")]
        public string Quantity { get; set; }
    }
}
