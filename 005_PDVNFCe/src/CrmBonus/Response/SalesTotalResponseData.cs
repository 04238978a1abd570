/*
 * Maps a sale_id value from a response body to SaleId.
 */
using Newtonsoft.Json;

namespace PDVNFCe.CrmBonus.Response
{
	public class SalesTotalResponseData
	{

		[JsonProperty("sale_id")]
		public string SaleId { get; set; }
	}
}
