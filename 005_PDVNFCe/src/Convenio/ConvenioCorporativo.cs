/*
 * Plain data classes with no logic, holding the fields of an opt-in exchange and of a sale sent
 * for points, with their results and error payloads. A sale request carries lists of item and
 * payment records, whose subclasses add points and an offer code. A separate class holds the flag
 * and codes of a corporate agreement sale.
 */
using System;
using System.Collections.Generic;

namespace PDVNFCe.Convenio
{
    public class DotzOptinAcceptGetResult
    {
        public bool optInAccept { get; set; }
    }


    /// <summary>
    /// Success appears both here and in the nested data object, and the two are separate values
    /// that nothing here keeps in agreement.
    /// </summary>
    public class DotzOptinPutResult
    {
        public DotzOptinAcceptPutResult data { get; set; }
        public bool success { get; set; }

    }

    public class DotzOptinAcceptPutResult
    {
        public bool success { get; set; } 
    }



    public class DotzOptinParams
    {
        public string userIdentifier { get;  set; }
        public string telephone { get; set; }
    }

    /// <summary>
    /// No property has an initializer, so items and payments stay null until assigned, and the
    /// numeric fields start at zero.
    /// </summary>
    public class DotzVendaParams
    {
        public long purchaseOrder { get; set; }
        public long deviceCode { get; set; }
        public string employeeIdentification { get; set; }
        public string locator { get; set; }
        public DateTime purchaseDate { get; set; }
        /// <summary>
        /// Nothing here checks this total against the item prices or payment amounts.
        /// </summary>
        public double purchaseValue { get; set; }
        public string shopperIdentification { get; set; }
        public string storeCode { get; set; }
        public bool calculatePoints { get; set; }
        public List<DotzVendaItemsParams> items { get; set; }
        public List<DotzVendaPgtoParams> payments { get; set; }
    }

    public class DotzVendaItemsParams
    {
       public string sku { get; set; }
       public string ean { get; set; }
       public double quantity { get; set;  }
       public double unitPrice { get; set;  }
       public double itemPrice { get; set; }
       public string name { get; set; }
       public double discount { get; set; }
    }

    /// <summary>
    /// Because it derives from the item type, an instance can go into the items list of a sale
    /// request.
    /// </summary>
    public class DotzVendaItemsParamsExtra : DotzVendaItemsParams
    {
        public int points { get; set; }
        public string offerCode { get; set; }
    }

    public class DotzVendaPgtoParams
    {
       public double amount { get; set;}
       public string bin { get; set; }
       public int paymentType { get; set; }
    }
    /// <summary>
    /// Likewise usable in the payments list, adding the points spent and their offer code.
    /// </summary>
    public class DotzVendaPgtoParamsPoint : DotzVendaPgtoParams
    {
        public string offerCode { get; set; }
        public int points { get; set; }
    }

    public class DotzVendaResult
    {
        public string locator { get; set; }
        public string transactionId { get; set; }
        public string memberIdentification { get; set; }
        public string description { get; set; }
        public int points { get; set; }
        public int bonusPoints { get; set; }
        /// <summary>
        /// Stored as received; it is not computed here from points and bonusPoints.
        /// </summary>
        public int totalPoints { get; set; }
        public double purchaseValue { get; set; }

    }

    public class DotzErroResult
    {
        public string code { get; set; }
        public string message { get; set; }
    }

/// <summary>
/// The codes default to zero and the flag to false until they are set.
/// </summary>
public class ConvenioCorporativo
    {
        public bool VendaConvenioCorporativo { get; set; }
        public long CodigoCliente { get; set; }
        public long CodigoConvenio { get; set; }
    }
}
