/*
 * Defines the order body posted to OpenCashBack; SaleRequest adds nothing to Sale. Origin and
 * Channel are fixed read-only values that are always serialized. Document is omitted when null,
 * while every other null property is written as null.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace PDVNFCe.OpenCashBack
{
    public class SaleRequest : Sale
    {
    }

    public class Sale
    {
        [JsonProperty("external_id")]
        public String ExternalId { get; set; }

        [JsonProperty("total")]
        public int Total { get; set; }

        [JsonProperty("discount")]
        public int Discount { get; set; }

        [JsonProperty("items")]
        public List<Item> Items { get; set; }

        [JsonProperty("document", NullValueHandling = NullValueHandling.Ignore)]
        public String Document { get; set; }

        /// <summary>
        /// Kept as a string, so its format is whatever the caller puts in.
        /// </summary>
        [JsonProperty("delivery_date")]
        public String DeliveryDate { get; set; }

        [JsonProperty("filial")]
        public String Filial { get; set; }

        [JsonProperty("seller")]
        public String Seller { get; set; }

        [JsonProperty("origin")]
        public String Origin => "PDV_IXLEDOR";

        [JsonProperty("channel")]
        public String Channel => "store";
    }
}
