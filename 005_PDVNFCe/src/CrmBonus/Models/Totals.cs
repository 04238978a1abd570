/*
 * Carries the sale totals sent with campaign, submit and sale total requests. Every amount is a
 * string, so number formatting is left to whoever fills it.
 */
using Newtonsoft.Json;

namespace PDVNFCe.CrmBonus.Models
{
	public class Totals
	{
		[JsonProperty("subtotal")]
		public string Subtotal { get; set; }

		[JsonProperty("crm_discounts")]
		public string CrmDiscounts { get; set; }

		[JsonProperty("other_discounts")]
		public string OtherDiscounts { get; set; }

		[JsonProperty("total")]
		public string Total { get; set; }
	}
}
