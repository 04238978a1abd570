/*
 * Declares data classes for per-item discounts and for a sale consolidation made of sale,
 * category, item, payment and item-salesman lists, plus a client that looks up a CPF over REST.
 * The client appends Cpf to the configured endpoint, lowercases the URL, sends a GET through
 * WebServiceUtils and deserializes the JSON into RetornoDaldaren. It stores that result so that
 * Nome and Status reflect the latest call. TestaApi and ValidaCliente differ only in how much of
 * that result they require.
 */
using ZalreRo;
using Newtonsoft.Json;
using PDVNFCe.Basicos;
using PDVNFCe.WS;
using RestSharp;
using System;
using System.Collections.Generic;

namespace PDVNFCe.Convenio
{
    #region Classes auxiliares convênio
    public class PDV_VD_IT_DESC
    {
        // Construtor
        public PDV_VD_IT_DESC()
        {
            // The list starts empty so callers can add discount entries without a null check; a
            // deserializer may still replace it.
            Descontos = new List<PDV_VD_IT_DESC_IT>();
        }

        public int cd_emp { get; set; }
        public int cd_filial { get; set; }
        public Int64 cd_vd { get; set; }
        public int cd_it { get; set; }
        public Int64 cd_prod { get; set; }
        public float vlr_desc_ativo { get; set; }
        public int cd_tp_desc { get; set; }
        public List<PDV_VD_IT_DESC_IT> Descontos { get; set; }
    }
    public class PDV_VD_IT_DESC_IT
    {
        public int cd_tp_desc { get; set; }
        public float vlr_desc_tot { get; set; }
        public float vlr_desc_unit { get; set; }
    }
    /// <summary>
    /// Every list is created here, so an empty consolidation serializes with Newtonsoft as empty
    /// arrays rather than nulls.
    /// </summary>
    public class ConsolidacaoVenda
    {
        public ConsolidacaoVenda()
        {
            Sale = new List<Sale>();
            SaleCategory = new List<SaleCategory>();
            SaleItem = new List<SaleItem>();
            SalePayment = new List<SalePayment>();
            SaleItemSalesman = new List<SaleItemSalesman>();
        }
        public List<SaleCategory> SaleCategory { get; set; }
        public List<Sale> Sale { get; set; }
        public List<SaleItem> SaleItem { get; set; }
        public List<SalePayment> SalePayment { get; set; }
        public List<SaleItemSalesman> SaleItemSalesman { get; set; }
    }

    public class SaleCategory
    {
        public string Code { get; set; }
        public string Description { get; set; }
    }
    /// <summary>
    /// StoreCode, StoreDocument, SaleDate and SaleNumber also appear on SaleItem and SalePayment,
    /// and all but SaleDate on SaleItemSalesman.
    /// </summary>
    public class Sale
    {
        public int SaleType { get; set; }
        public string StoreCode { get; set; }
        public string StoreDocument { get; set; }
        public string SaleCategoryCode { get; set; }
        public string CustomerDocument { get; set; }
        public DateTime SaleDate { get; set; }
        public string SaleNumber { get; set; }
        public int TotalQuantity { get; set; }
        public float Subtotal { get; set; }
        public string Cancel { get; set; }
        public DateTime DateTime { get; set; }
        public float Discount { get; set; }
        public float Increase { get; set; }
        public float Total { get; set; }
        public float LoyaltyTotal { get; set; }
        public bool UnicoVitrineSale { get; set; }
        public string TerminalCode { get; set; }
        public string SalesmanCode { get; set; }
    }
    public class SaleItem
    {
        public string StoreCode { get; set; }
        public string StoreDocument { get; set; }
        public DateTime SaleDate { get; set; }
        public string SaleNumber { get; set; }
        public string SalesmanCode { get; set; }
        public int Quantity { get; set; }
        public float Price { get; set; }
        public string Cancel { get; set; }
        public int ItemRepresentation { get; set; }
        public float ItemValue { get; set; }
        public int EffectiveValue { get; set; }
        public string ProductCode { get; set; }
        public string ProductClassification { get; set; }
        public string ItemNumber { get; set; }
    }
    public class SalePayment
    {
        public string StoreCode { get; set; }
        public string StoreDocument { get; set; }
        public DateTime SaleDate { get; set; }
        public string SaleNumber { get; set; }
        public int PaymentType { get; set; }
        public DateTime Date { get; set; }
        public float Value { get; set; }
        public string SourcePaymentCode { get; set; }
    }
    public class SaleItemSalesman
    {
        public string StoreCode { get; set; }
        public string StoreDocument { get; set; }
        /// <summary>
        /// Unlike the other sale classes, this date is nullable, so it can be left unset.
        /// </summary>
        public DateTime? SaleDate { get; set; }
        public string SaleNumber { get; set; }
        public string ItemNumber { get; set; }
    }
    #endregion

    #region classes referentes aos serviços DALDAREN
    /// <summary>
    /// Each TestaApi or ValidaCliente call makes a new GET request and overwrites RtnDaldaren, which
    /// Nome and Status then read.
    /// </summary>
    public class ApiDaldaren
    {
        WebServiceUtils ws;
        public RetornoDaldaren RtnDaldaren;
        string _cpf;
        string _endpoint;

        /// <summary>
        /// The whole URL is lowercased, base included: endpoint "Base/Path/" with Cpf "12345678900"
        /// yields "base/path/12345678900".
        /// </summary>
        private string Endpoint { get { return (_endpoint + Cpf).ToLower(); } }
        public string Cpf
        {
            // Callers never get null; an unset Cpf reads as an empty string, so Endpoint is then
            // just the lowercased base.
            get { if (_cpf == null) return ""; else return _cpf; }
            set { _cpf = value; }
        }
        /// <summary>
        /// Once a response was deserialized, a null data object throws here, because only RtnDaldaren
        /// is checked; ValidaCliente returning true guarantees data is set.
        /// </summary>
        public string Nome { get { if (RtnDaldaren != null) return RtnDaldaren.data.name; else return string.Empty; } }
        /// <summary>
        /// Status is the status text from the last deserialized response, or empty when there is
        /// none.
        /// </summary>
        public string Status { get { if (RtnDaldaren != null) return RtnDaldaren.status; else return string.Empty; } }
        /// <summary>
        /// A null or empty endpoint is accepted here; chamaApi then returns null without a request.
        /// </summary>
        public ApiDaldaren(string endpoint)
        {
            _endpoint = endpoint;
        }
        /// <summary>
        /// Método utilizado para consultar se um determinado CPF é de um usuário DALDAREN
        /// </summary>
        private RetornoDaldaren chamaApi()
        {
            // With no endpoint configured, no request is made and RtnDaldaren keeps its previous
            // value, while null is returned.
            if (string.IsNullOrEmpty(_endpoint)) return null;
            // Cleared before the request so that a failure leaves null instead of an earlier
            // lookup's result. That way TestaApi and ValidaCliente report the failure.
            RtnDaldaren = null;

            try
            {
                // A new WebServiceUtils is built on each call, with its URL taken from Endpoint at
                // that moment.
                ws = new WebServiceUtils(Endpoint, string.Empty)
                {
                    Method = "GET",
                    AcceptType = "application/json",
                    ContentType = "application/json",
                    jsonObject = null
                };
                var responseString = ws.CallRest(ws.Url);
                // A response body that is the JSON literal null deserializes to null, which the
                // two public checks treat as failure.
                RtnDaldaren = JsonConvert.DeserializeObject<RetornoDaldaren>(responseString);

            }
            catch (Exception e)
            {
                // Any exception from the request or the parsing is logged and swallowed, and
                // RtnDaldaren stays null.
                clsFuncoes.LogSistema("ApiDaldaren - Erro: " + e.ToString(), false, false);
            }

            return RtnDaldaren;
        }
        public bool TestaApi()
        {
            // True for any response that deserializes, even one that carries no data object.
            bool ret = chamaApi() != null;
            return ret;
        }

        public bool ValidaCliente()
        {
            // The null-conditional makes a failed call false instead of throwing; true needs the
            // response's data object to be present.
            bool ret = (chamaApi()?.data != null);
            return (ret);
        }
        /// <summary>
        /// Property names mirror the keys of the JSON response; Nome reads data.name and Status
        /// reads status.
        /// </summary>
        public class RetornoDaldaren
        {
            public string status { get; set; }
            public string code { get; set; }
            public string message { get; set; }
            public DaldarenData data { get; set; }
            public class DaldarenData
            {
                public int id { get; set; }
                public string cpf { get; set; }
                public string name { get; set; }
            }
        }
    }
    #endregion
}
