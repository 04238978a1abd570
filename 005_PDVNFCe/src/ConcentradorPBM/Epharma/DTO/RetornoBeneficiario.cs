/*
 * Describes the JSON reply to beneficiary validation. Epharma.ValidarBeneficiario deserializes it
 * but returns only data.token, which the transaction calls then forward as elegibilityToken.
 */
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using System;
using System.Collections.Generic;

namespace PDVNFCe.ConcentradorPBM.Epharma.DTO
{
    public class RetornoBeneficiario
    {
        public Data data { get; set; }

        public class Beneficiary
        {
            public bool hasDependents { get; set; }
            public List<Dependent> dependents { get; set; }
            public Benefit benefit { get; set; }
            public string cardholderNumber { get; set; }
            public Client client { get; set; }
            public string id { get; set; }
            public string name { get; set; }
        }

        public class Benefit
        {
            /// <summary>
            /// Every Benefit member is typed object, so Json.NET accepts any JSON value in these
            /// fields without a type error.
            /// </summary>
            public object id { get; set; }
            public object name { get; set; }
            public object siteUrl { get; set; }
            public object phone { get; set; }
            public object allowCustomMembership { get; set; }
            public object requiresMembership { get; set; }
            public object client { get; set; }
            public object products { get; set; }
        }

        /// <summary>
        /// It has no members, so Json.NET ignores all properties of the client JSON object when it
        /// deserializes.
        /// </summary>
        public class Client
        {
        }

        public class Data
        {
            public Beneficiary beneficiary { get; set; }
            public string token { get; set; }
            /// <summary>
            /// ValidarBeneficiario returns the token without reading this date.
            /// </summary>
            public DateTime tokenExpirationDate { get; set; }
        }

        public class Dependent
        {
            public string id { get; set; }
            public string name { get; set; }
            public string cardholderNumber { get; set; }
        }
    }
}
