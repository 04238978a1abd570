/*
 * Shapes the JSON body that Epharma.FinalizarVenda posts to close a sale.
 * MontaFinalizarVendaRequisicao fills it from an earlier authorization query, the store CNPJ and
 * the NFC-e key, and WebServiceUtils sends it. A static holder for authorization fields sits
 * alongside it.
 */
using System;
using System.Collections.Generic;

namespace PDVNFCe.ConcentradorPBM.Epharma.DTO
{
    /// <summary>
    /// The properties are static, so one set of values is shared by the whole process and each
    /// assignment replaces the previous one.
    /// </summary>
    public static class DadosEnviarFinalizarVenda
    {
        public static String autorizacaoPBM { get; set; }
        public static String dataCriacaoPBM { get; set; }
        public static String convenioPBM    { get; set; }
        public static String beneficiarioPBM { get; set; }
    }

    public class FinalizarVendaRequisicao
    {
        public string authorizationId { get; set; }
        public string storeSequenceId { get; set; }

        public string storeCnpj { get; set; }

        public FiscalDocument fiscalDocument { get; set; }
        public List<Item> items { get; set; }

        public class FiscalDocument
        {
            public int fiscalDocumentType { get; set; }
            public string fiscalReceipt { get; set; }
            public string fiscalPrinter { get; set; }
            public string electronicKey { get; set; }
        }

        public class Item
        {
            public double storeMaximumPrice { get; set; }
            public double storePrice { get; set; }
            public int categoryId { get; set; }
            public string productName { get; set; }
            public double salePrice { get; set; }
            public string ean { get; set; }
            public int quantity { get; set; }
        }
    }
}
