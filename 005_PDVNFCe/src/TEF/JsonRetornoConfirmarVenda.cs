/*
 * Response shape for a confirmed sale: an order ID, a date_time parsed into DateTime, and two
 * lists. The item types of those lists have no JsonProperty attributes, so their single properties
 * match JSON keys by their own names.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace PDVNFCe.TEF
{
    public class RetornoConfirmaVenda
    {
        [JsonProperty("order_id")]
        public string order_id { get; set; }
        [JsonProperty("date_time")]
        public DateTime date_time { get; set; }
        [JsonProperty("payments")]
        public List<RetornoConfirmaPayment> payments { get; set; }
        [JsonProperty("id_end_to_ends")]
        public List<RetornoConfirmaIdEndToEnds> id_end_to_ends { get; set; }
    }

    public class RetornoConfirmaPayment
    {
        public string report { get; set; }
    }
    public class RetornoConfirmaIdEndToEnds
    {
        public string id_end_to_end { get; set; }


    }

}
