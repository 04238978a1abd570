using Newtonsoft.Json;
using System;

namespace PDVNFCe.OpenCashBack
{
    /// <summary>
    /// Order line; the price is in cents.
    /// </summary>
    public class Item
    {
        [JsonProperty("id")]
        public String Id { get; set; }

        [JsonProperty("description")]
        public String Description { get; set; }

        [JsonProperty("price")]
        public int Price { get; set; }

        [JsonProperty("quantity")]
        public int Quantity { get; set; }
    }

    /// <summary>
    /// Payment used on the order; the amount is in cents.
    /// </summary>
    public class PaymentMethod
    {
        [JsonProperty("id")]
        public String Id { get; set; }

        [JsonProperty("amount")]
        public int Amount { get; set; }
    }

    public class CashbackDetailsEngineItens
    {
    }

    public class RescueDetailsEngineItens
    {
    }
}
