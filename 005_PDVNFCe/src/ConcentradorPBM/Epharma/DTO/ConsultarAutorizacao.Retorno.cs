/*
 * Describes the JSON reply to an authorization query. Epharma.ConsultarAutorizacaoPBM deserializes
 * it with Json.NET, and FinalizarVenda later reads data.authorizationId, data.storeSequenceId and
 * each entry of data.items to build the sale request.
 */
using System;
using System.Collections.Generic;

namespace PDVNFCe.ConcentradorPBM.Epharma.DTO
{
    public class RetornoConsultaAutorizacao
    {
        public Data data { get; set; }

        public class Data
        {
            public string beneficiaryIdentifier { get; set; }
            public int prescriptionScanning { get; set; }
            public int authorizationId { get; set; }
            public DateTime expirationDate { get; set; }
            /// <summary>
            /// MontaFinalizarVendaRequisicao loops over this list, so a null list makes finalizing
            /// the sale throw.
            /// </summary>
            public List<Item> items { get; set; }
            public List<object> beneficiaries { get; set; }
            public List<object> paymentMethods { get; set; }
            public int code { get; set; }
            public int storeId { get; set; }
            public int storeSequenceId { get; set; }
        }

        public class Item
        {
            public string ean { get; set; }
            /// <summary>
            /// Copied unchanged into the sale item's storeMaximumPrice, while factoryPrice, not
            /// salePrice, becomes storePrice there.
            /// </summary>
            public double storeMaximumPrice { get; set; }
            public double salePrice { get; set; }
            public int categoryId { get; set; }
            public string productName { get; set; }
            public double factoryPrice { get; set; }
            public double unitAcquisitionPrice { get; set; }
            public double retailTransferValue { get; set; }
            public string rejectionReason { get; set; }
            public int approvedQuantity { get; set; }
        }
    }
}
