/*
 * Request and response shapes sent to and read from the PBM concentrator as JSON for Funcional
 * Card sales: session login, looking up a sale by authorization, confirming a pre-authorized sale
 * with its products, and attaching the issued invoice to the authorization. Each response class
 * nests its own Data, Product, MedicalPrescription and Prescriber types, so same-named types in
 * different classes are distinct and cannot be passed for one another. FuncionalCard copies values
 * between them and the TEF objects field by field. Property names are lower camel case so that
 * Newtonsoft writes and reads them under the same names as the JSON keys.
 */
using System.Collections.Generic;

namespace PDVNFCe.ConcentradorPBM.FuncionalCard.DTO
{
    /// <summary>
    /// Body of the salesUpdateInvoiceCode call. saleDate is filled as yyyy-MM-dd text, and url
    /// carries the Funcional endpoint so the concentrator knows where to forward the request.
    /// </summary>
    public class SalesUpdateInvoiceCodeRequisicao
    {
        public string storeCode { get; set; }
        public string invoiceCode { get; set; }
        public string authorizationID { get; set; }
        public string saleDate { get; set; }
        public string invoiceAuthProtocol { get; set; }
        public string url { get; set; }
    }

    public class SalesConfirmTransactionRetorno
    {
        /// <summary>
        /// Mirrors the response envelope. If the JSON has no data member this stays null, and the
        /// caller's member access throws into its catch.
        /// </summary>
        public Data data { get; set; }
         
        public class Data
        {
            public SalesConfirmPreAuthorizedSale sales_confirmPreAuthorizedSale { get; set; }
        }

        public class SalesConfirmPreAuthorizedSale
        {
            public string authorizationID { get; set; }
            public string createdAt { get; set; }
            public string cardPaidValue { get; set; }
            public string cardBalance { get; set; }
            public string moneyPaidValue { get; set; }
            public string totalValue { get; set; }
            /// <summary>
            /// FuncionalCard treats "1" as a rejection and shows statusMessage. Any other value is
            /// handled as success.
            /// </summary>
            public string statusCode { get; set; }
            public string statusMessage { get; set; }
            /// <summary>
            /// Lines are separated by "@". ConfirmaAutorizacaoPBM turns each "@" into a newline
            /// before storing the store receipt.
            /// </summary>
            public string receipt { get; set; }
            public List<Product> products { get; set; }
        }

        public class Product
        {
            public double unitPrice { get; set; }
            public string total { get; set; }
            public string ean { get; set; }
            public int quantity { get; set; }
            public double maxConsumerPrice { get; set; }
            public MedicalPrescription medicalPrescription { get; set; }
            public string description { get; set; }
            /// <summary>
            /// Kept as text. This is the value that SalesTransactionRetorno.Product.discount
            /// carries, which ConverteRetorno parses with the invariant culture.
            /// </summary>
            public string discount { get; set; }
            public string statusMessage { get; set; }
            public string status { get; set; }
            public string statusCode { get; set; }
        }

        public class MedicalPrescription
        {
            public string date { get; set; }
            public Prescriber prescriber { get; set; }
            public int quantity { get; set; }
        }

        public class Prescriber
        {
            public string stateAbbr { get; set; }
            public string council { get; set; }
            public string registerNumber { get; set; }
        }
    }

    /// <summary>
    /// Uses public fields rather than properties. Newtonsoft serializes public fields as well, so
    /// the body still carries login, password and url.
    /// </summary>
    public class IniciarSessaoFuncionalRequisicao
    {
        public string login;
        public string password;
        public string url;
    }

    public class IniciarSessaoFuncionalRetorno
    {
        /// <summary>
        /// Copied into FuncionalCard.Token, which is sent after "Basic " in the Authorization
        /// header of every later call.
        /// </summary>
        public string token;
    }

    public class SalesConfirmTransactionRequisicao
    {
        public string url { get; set; }
        public string authorizationID { get; set; }
        public string storeCode { get; set; }
        /// <summary>
        /// Rebuilt from the captured clsMedicamentosPBM list. An item's medicalPrescription stays
        /// null, and so is written as null, when it has no prescription date.
        /// </summary>
        public List<Product> products { get; set; }

        public class Product
        {
            public string ean { get; set; }
            public double maxConsumerPrice { get; set; }
            public double unitPrice { get; set; }
            public int quantity { get; set; }
            public MedicalPrescription medicalPrescription { get; set; }
        }

        public class MedicalPrescription
        {
            public string date { get; set; }
            public Prescriber prescriber { get; set; }
            public int quantity { get; set; }
        }

        public class Prescriber
        {
            public string stateAbbr { get; set; }
            public string council { get; set; }
            public string registerNumber { get; set; }
        }
    }

    public class SalesTransactionRequisicao
    {
        public string authorizationID { get; set; }
        /// <summary>
        /// The private setter means only SetCreatedAt can fill this, so the value always has the
        /// fixed midnight-UTC shape.
        /// </summary>
        public string createdAt { get; private set; }
        public string storeCode { get; set; }
        public string url { get; set; }

        /// <summary>
        /// Keeps only the calendar day and appends a fixed midnight UTC time. A DateTime at any
        /// hour of a given day becomes that day's yyyy-MM-dd followed by T00:00:00Z. The input's
        /// time of day and Kind are ignored.
        /// </summary>
        public void SetCreatedAt(System.DateTime createdAt)
        {
            this.createdAt = createdAt.ToString("yyyy-MM-dd");
            this.createdAt += "T00:00:00Z";
        }
    }

    public class SalesTransactionRetorno
    {
        public Data data { get; set; }

        public class Data
        {
            public SalesTransaction Sales_transaction { get; set; }
        }

        public class SalesTransaction
        {
            /// <summary>
            /// Nullable, so a missing or null value in the JSON stays null instead of becoming 0.
            /// </summary>
            public double? totalValue { get; set; }
            public double? moneyPaidValue { get; set; }
            public string createdAt { get; set; }
            public double? cardPaidValue { get; set; }
            public string authorizationID { get; set; }
            public string statusMessage { get; set; }
            public List<Product> products { get; set; }
            public string status { get; set; }
            /// <summary>
            /// The only field of this response that CapturaPreAutorizacaoPBM inspects before
            /// converting; "1" stops the capture.
            /// </summary>
            public string statusCode { get; set; }
        }

        public class Product
        {
            public double unitPrice { get; set; }
            public string total { get; set; }
            public string ean { get; set; }
            public int quantity { get; set; }
            public double maxConsumerPrice { get; set; }
            public MedicalPrescription medicalPrescription { get; set; }
            public string description { get; set; }
            /// <summary>
            /// Text holding a discount amount. ConverteRetorno parses it with the invariant
            /// culture, so "." is the decimal separator, and divides it by maxConsumerPrice to get
            /// a percentage.
            /// </summary>
            public string discount { get; set; }
            public string statusMessage { get; set; }
            public string status { get; set; }
            public string statusCode { get; set; }
        }

        public class MedicalPrescription
        {
            public string date { get; set; }
            /// <summary>
            /// Null when the product has no prescription. ConverteRetorno checks for that before
            /// reading it and the nested prescriber.
            /// </summary>
            public Prescriber prescriber { get; set; }
            public int quantity { get; set; }
        }

        public class Prescriber
        {
            public string stateAbbr { get; set; }
            public string council { get; set; }
            public string registerNumber { get; set; }
        }
    }
}
