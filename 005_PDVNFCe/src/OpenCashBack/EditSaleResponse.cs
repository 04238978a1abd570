/*
 * Describes the JSON returned after an order edit. EditSaleResponse extends SaleResponse with
 * payment methods and an ock_saas_order object. That object nests the customer's wallet balances
 * and the cashback engine results, and the other classes here are those nested shapes. All of them
 * are filled by Newtonsoft.Json from the snake_case keys named in the attributes.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace PDVNFCe.OpenCashBack
{
    /// <summary>
    /// The order as the service holds it, with amounts as whole integers and timestamps parsed into
    /// DateTime.
    /// </summary>
    public class OckSaasOrder
    {
        [JsonProperty("external_id")]
        public string ExternalId { get; set; }

        [JsonProperty("account_id")]
        public int AccountId { get; set; }

        [JsonProperty("customer_id")]
        public int CustomerId { get; set; }

        [JsonProperty("total")]
        public int Total { get; set; }

        [JsonProperty("used_cashback")]
        public int UsedCashback { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        /// <summary>
        /// Parsed by Newtonsoft from the response text; a value it can't read as a date makes the
        /// whole deserialization throw, and EditarPedidoOpenCashBack catches that and returns an
        /// empty response.
        /// </summary>
        [JsonProperty("created_at")]
        public DateTime CreatedAt { get; set; }

        [JsonProperty("updated_at")]
        public DateTime UpdatedAt { get; set; }

        /// <summary>
        /// Typed as object, so any JSON shape here, whether number, object or null, is accepted
        /// without failing deserialization.
        /// </summary>
        [JsonProperty("earned_cashback")]
        public object EarnedCashback { get; set; }

        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("items")]
        public List<Item> Items { get; set; }

        [JsonProperty("document")]
        public string Document { get; set; }

        [JsonProperty("store")]
        public string Store { get; set; }

        [JsonProperty("seller")]
        public string Seller { get; set; }

        [JsonProperty("total_paid")]
        public int TotalPaid { get; set; }

        [JsonProperty("discounts")]
        public int Discounts { get; set; }

        [JsonProperty("channel")]
        public string Channel { get; set; }

        [JsonProperty("origin")]
        public string Origin { get; set; }

        /// <summary>
        /// Elements are untyped for the same reason, so each entry is whatever Newtonsoft builds
        /// for an object slot.
        /// </summary>
        [JsonProperty("returned_items")]
        public List<object> ReturnedItems { get; set; }

        [JsonProperty("configuration_id")]
        public int ConfigurationId { get; set; }

        [JsonProperty("customer_profile_id")]
        public string CustomerProfileId { get; set; }

        /// <summary>
        /// A boolean flag, separate from the integer total held in Discounts.
        /// </summary>
        [JsonProperty("discount")]
        public bool Discount { get; set; }

        [JsonProperty("two_factor")]
        public bool TwoFactor { get; set; }

        [JsonProperty("customer")]
        public Customer Customer { get; set; }

        [JsonProperty("engine")]
        public Engine Engine { get; set; }
    }

    /// <summary>
    /// Maps only the wallet part of the customer record; Newtonsoft drops any other customer keys
    /// by default.
    /// </summary>
    public class Customer
    {
        [JsonProperty("wallet")]
        public WalletEdit Wallet { get; set; }
    }

    public class WalletEdit
    {
        [JsonProperty("balance")]
        public int Balance { get; set; }

        [JsonProperty("redeemable_balance")]
        public int RedeemableBalance { get; set; }
    }

    /// <summary>
    /// Accumulation and rescue totals, plus the expiry, availability and calculation basis the
    /// service reports for the order.
    /// </summary>
    public class Engine
    {
        [JsonProperty("items")]
        public List<Item> Items { get; set; }

        [JsonProperty("accumulation")]
        public int Accumulation { get; set; }

        [JsonProperty("rescue")]
        public int Rescue { get; set; }

        [JsonProperty("days_to_expire")]
        public int DaysToExpire { get; set; }

        [JsonProperty("availability_time")]
        public int AvailabilityTime { get; set; }

        [JsonProperty("calculation_basis")]
        public string CalculationBasis { get; set; }
    }

    /// <summary>
    /// Per-item engine figures, with nested amount, cashback and rescue detail objects.
    /// </summary>
    public class EngineItem
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("accumulation")]
        public int Accumulation { get; set; }

        [JsonProperty("rescue")]
        public int Rescue { get; set; }

        [JsonProperty("quantity")]
        public int Quantity { get; set; }

        [JsonProperty("amounts")]
        public AmountEngineItens Amounts { get; set; }

        [JsonProperty("cashback_details")]
        public CashbackDetailsEngineItens CashbackDetails { get; set; }

        [JsonProperty("rescue_details")]
        public RescueDetailsEngineItens RescueDetails { get; set; }

        [JsonProperty("price")]
        public int Price { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }
    }

    /// <summary>
    /// Charged, paid, gross and rescued amounts for one item, as integers.
    /// </summary>
    public class AmountEngineItens
    {
        [JsonProperty("charged")]
        public int Charged { get; set; }

        [JsonProperty("paid")]
        public int Paid { get; set; }

        [JsonProperty("gross")]
        public int Gross { get; set; }

        [JsonProperty("rescue")]
        public int Rescue { get; set; }
    }

    /// <summary>
    /// Adds the payment methods and the full order to whatever SaleResponse already maps.
    /// </summary>
    public class EditSaleResponse : SaleResponse
    {
        [JsonProperty("payment_methods")]
        public List<PaymentMethod> PaymentMethods { get; set; }

        [JsonProperty("ock_saas_order")]
        public OckSaasOrder OckSaasOrder { get; set; }
    }
}
