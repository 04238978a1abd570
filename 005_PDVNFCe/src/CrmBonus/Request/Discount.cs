/*
 * Two JSON shapes share the "sku" and "default" keys through Newtonsoft.Json attributes: one
 * carries numeric amounts, the other carries string lists.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PDVNFCe.CrmBonus.Request
{
    public class Discount
    {
        [JsonProperty("sku")]
        public double Sku { get; set; }

        [JsonProperty("default")]
        public double Default { get; set; }
    }

    public class BonusUsed
    {
        /// <summary>
        /// Either list stays null when its key is missing from the JSON, because neither property
        /// has an initializer.
        /// </summary>
        [JsonProperty("sku")]
        public List<string> Sku { get; set; }

        [JsonProperty("default")]
        public List<string> Default { get; set; }
    }
}
