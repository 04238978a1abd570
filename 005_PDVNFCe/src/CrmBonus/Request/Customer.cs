/*
 * Describes the customer sent with PIN and sale total requests. Most properties are marked to be
 * left out of the JSON when null, so partial customer data can be sent.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PDVNFCe.CrmBonus.Request
{
	public class Customer
	{
		/// <summary>
		/// NullValueHandling has no effect on a non-nullable int, so country_code is always written
		/// and is 0 when unset.
		/// </summary>
		[JsonProperty("country_code", NullValueHandling = NullValueHandling.Ignore)]
		public int CountryCode { get; set; }

		[JsonProperty("phone", NullValueHandling = NullValueHandling.Ignore)]
		public string Phone { get; set; }

		[JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
		public string Name { get; set; }

		[JsonProperty("email", NullValueHandling = NullValueHandling.Ignore)]
		public string Email { get; set; }

		[JsonProperty("birth", NullValueHandling = NullValueHandling.Ignore)]
		public string Birth { get; set; }

		[JsonProperty("gender", NullValueHandling = NullValueHandling.Ignore)]
		public string Gender { get; set; }

		[JsonProperty("document_type", NullValueHandling = NullValueHandling.Ignore)]
		public string DocumentType { get; set; }

		[JsonProperty("document_number", NullValueHandling = NullValueHandling.Ignore)]
		public string DocumentNumber { get; set; }

		/// <summary>
		/// The only property without NullValueHandling.Ignore, so a null value may still be
		/// written, depending on the serializer settings.
		/// </summary>
		[JsonProperty("category_custom")]
		public string CategoryCustom { get; set; }

		[JsonProperty("custom_data", NullValueHandling = NullValueHandling.Ignore)]
		public Dictionary<string, string> CustomData { get; set; }
	}

}
