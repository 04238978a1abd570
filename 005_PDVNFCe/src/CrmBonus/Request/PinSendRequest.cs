/*
 * Starts PIN verification, sending the customer details, the sale's gross value as a string, and
 * its items.
 */
using Newtonsoft.Json;
using PDVNFCe.CrmBonus.Models;
using System.Collections.Generic;

namespace PDVNFCe.CrmBonus.Request
{
	public class PinSendRequest
	{
		[JsonProperty("customer")]
		public Customer Customer { get; set; }

		[JsonProperty("gross_value")]
		public string GrossValue { get; set; }

		[JsonProperty("items")]
		public List<ItensCrmBonus> Items { get; set; }
	}
}
