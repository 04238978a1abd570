/*
 * JSON data shapes for sending a session id with a customer record and for reading a customer
 * back; Customer is also reused by the discount request and response types.
 */
using System.Net.Http;
using Newtonsoft.Json;
using System.Windows.Forms;


namespace PDVNFCe.Convenio
{
    /// <summary>
    /// Null members are left out when serializing, so an unset sessionId or customer is not sent at
    /// all.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class UpdateOrInsertCadastroCliente
    {
        public string sessionId { get; set; }
        public Customer customer { get; set; }
    }

    public class RetornoCadastroCliente
    {
        public Customer customer { get; set; }
    }

    public class Customer
    {
        public string customerId { get; set; }
        public string mobilePhone { get; set; }
        public bool registered { get; set; }
        public bool profileComplete { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        public bool hasCredit { get; set; }

    }

}
