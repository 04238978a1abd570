/*
 * Describes the JSON body sent when an existing OpenCashBack order is edited. EditSaleRequest
 * reuses the Sale fields and adds total, discount, status, cashback and payment methods. ItemEdit
 * is a plain item shape with no JSON names.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace PDVNFCe.OpenCashBack
{
    public class ItemEdit
    {
        public int Quantity { get; set; }
        public String Id { get; set; }
        public int Price { get; set; }
        public String Description { get; set; }
    }

    public class EditSaleRequest : SaleRequest
    {
        [JsonProperty("total")]
        public int Total { get; set; }

        [JsonProperty("discount")]
        public int Discount { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("cashback")]
        public int Cashback { get; set; }

        [JsonProperty("payment_methods")]
        public List<PaymentMethod> PaymentMethods { get; set; }

        /// <summary>
        /// Hides the inherited Items; this one carries NullValueHandling.Ignore, so a null list is
        /// left out of the body.
        /// </summary>
        [JsonProperty("items", NullValueHandling = NullValueHandling.Ignore)]
        public new List<Item> Items { get; set; }

        [JsonProperty("seller")]
        public new string Seller { get; set; }
    }
}
