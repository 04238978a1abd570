/*
 * Reports a finished sale. It carries the sale type, seller, generated bonus ids, order and
 * invoice identifiers, customer, items, payments and totals, under snake_case JSON names.
 */
using Newtonsoft.Json;
using PDVNFCe.CrmBonus.Models;
using System.Collections.Generic;

namespace PDVNFCe.CrmBonus.Request
{
	public class SalesTotalRequest
	{

		[JsonProperty("sales_type")]
		public string SalesType { get; set; }

		[JsonProperty("seller_name")]
		public string SellerName { get; set; }

		[JsonProperty("generated_bonus_ids")]
		public List<string> GeneratedBonusIds { get; set; }

		/// <summary>
		/// CancelSalesTotalRequest carries a property under this same JSON name.
		/// </summary>
		[JsonProperty("internal_order_id")]
		public string InternalOrderId { get; set; }

        [JsonProperty("referential_order_id")]
        public string ReferentialOrderId { get; set; }

		[JsonProperty("invoice")]
		public string Invoice { get; set; }

		[JsonProperty("terminal")]
		public string Terminal { get; set; }

		[JsonProperty("customer")]
		public Customer Customer { get; set; }

		[JsonProperty("items")]
		public List<ItensCrmBonus> Items { get; set; }

		[JsonProperty("payments")]
		public List<Payment> Payments { get; set; }

		[JsonProperty("totals")]
		public Totals Totals { get; set; }
	}
}
