/*
 * JSON data shapes for a discount exchange. Request types pair a session id and customer with a
 * ticket, whose items, ticket-level discounts and payments nest as lists; the response returns
 * customer and ticket. A separate pair reads a cpf with a list of Base64-encoded PDF entries,
 * decoded on demand.
 */
using System;
using System.Net.Http;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Windows.Forms;


namespace PDVNFCe.Convenio
{
    /// <summary>
    /// Null members are dropped from the output, so a missing customer or ticket is omitted rather
    /// than sent as null.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class BuscaDescontosProdutos
    {
        public string sessionId { get; set; }
        public Customer customer { get; set; }
        public Ticket ticket { get; set; }
    }

    /// <summary>
    /// Same members and null handling as BuscaDescontosProdutos; only the type name differs.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class ConfirmaDescontosProdutos
    {
        public string sessionId { get; set; }
        public Customer customer { get; set; }
        public Ticket ticket { get; set; }
    }

    public class Paymentdetail
    {
        public string paymentId { get; set; }
        public float amount { get; set; }

        public string method { get; set; }
        public string bin { get; set; }
    }

    public class RetornoDescontosProdutos
    {
        public Customer customer { get; set; }
        public Ticket ticket { get; set; }
    }

    public class Ticket
    {
        public string ticketId { get; set; }
        public string storeId { get; set; }
        public string employeeId { get; set; }
        /// <summary>
        /// Typed as object, so any JSON value (string, number or null) is kept without conversion.
        /// </summary>
        public object posId { get; set; }
        public float amount { get; set; }
        public float amountWithAllDiscount { get; set; }
        public List<Ticketdiscount> ticketDiscounts { get; set; }
        public DateTime date { get; set; }
        public int blockUpdate { get; set; }
        public List<Item> items { get; set; }
        public List<Paymentdetail> paymentDetails { get; set; }

        /// <summary>
        /// Lists start empty so callers can add items, discounts and payments at once without null
        /// checks.
        /// </summary>
        public Ticket()
        {
            items = new List<Item>();
            ticketDiscounts = new List<Ticketdiscount>();
            paymentDetails = new List<Paymentdetail>();
        }
    }

    public class Ticketdiscount
    {
        public string partnerPromotionId { get; set; }
        public float ticketDiscount { get; set; }
    }

    public class Item
    {
        public string itemId { get; set; }
        public string ean { get; set; }
        public float unitPrice { get; set; }
        public string unitSize { get; set; }
        public double  quantity { get; set; }
        public int blockUpdate { get; set; }
        public List<Discount> discounts { get; set; }

        public Item()
        {
            discounts = new List<Discount>();
        }
    }

    public class Discount
    {
        public string partnerPromotionId { get; set; }

        public float unitPriceWithDiscount { get; set; }
        public double quantity { get; set; }
        public float unitDiscount { get; set; }
    }

    class RetornoFilipeta
    {
        public string cpf { get; set; }

        /// <summary>
        /// A public field, not a property; Newtonsoft.Json still reads and writes public fields by
        /// default.
        /// </summary>
        public List<Filipeta> filipeta;
    }

    public class Filipeta
    {
        public string id { get; set; }
        public string pdfBase64 { get; set; }
        public string naoImprimir { get; set; }
        /// <summary>
        /// Decodes pdfBase64 again on every read; a null value throws ArgumentNullException and
        /// malformed Base64 throws FormatException.
        /// </summary>
        public byte[] PdfProdutos { get { return Convert.FromBase64String(pdfBase64); } }
    }

}
