/*
 * Defines the body that asks which bonus campaigns apply to a sale, giving the sale type,
 * customer, items, payments and totals under snake_case JSON names.
 */
using Newtonsoft.Json;
using PDVNFCe.CrmBonus.Models;
using System.Collections.Generic;

namespace PDVNFCe.CrmBonus.Request
{
    public class BonusCampaignRequest
    {

        [JsonProperty("sales_type")]
        public string SalesType { get; set; }

        /// <summary>
        /// A plain bool is always written, and is false unless set.
        /// </summary>
        [JsonProperty("first_purchase")]
        public bool FirstPurchase { get; set; }

        [JsonProperty("user_id")]
        public string UserId { get; set; }

        [JsonProperty("items")]
        public List<CampaignItem> Items { get; set; }

        [JsonProperty("payments")]
        public List<Payment> Payments { get; set; }

        [JsonProperty("totals")]
        public Totals Totals { get; set; }
    }

    /// <summary>
    /// Has the same fields and JSON names as ItensCrmBonus and SubmitItem, declared as a separate
    /// type for this request.
    /// </summary>
    public class CampaignItem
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
