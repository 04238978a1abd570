/*
 * Identifies a submitted sale total to cancel by its internal order id alone.
 */
using Newtonsoft.Json;

namespace PDVNFCe.CrmBonus.Request
{
	public class CancelSalesTotalRequest {
		[JsonProperty("internal_order_id")]
		public string InternalOrderId { get; set; }
	}
}
