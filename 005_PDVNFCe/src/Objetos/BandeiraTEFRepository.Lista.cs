using System.Collections.Generic;

namespace PDVNFCe.Objetos
{
    public static partial class BandeiraTEFRepository
    {
        /// <summary>
        /// Card brands with the SiTef brand codes (the same table CliSitefAPI matches descriptions
        /// against), split into credit and debit.
        /// </summary>
        private static List<BandeiraTEF> listaBandeiras()
        {
            List<BandeiraTEF> lista = new List<BandeiraTEF>();
            // Each array alternates an int code with its string description and must keep that
            // order and an even length. Otherwise the casts below throw.
            object[] credito = { 0, "OUTROS", 1, "VISA", 2, "MASTERCARD", 3, "DINERS", 4, "AMEX", 5, "SOLLO", 6, "SIDECARD",
                7, "PRIVATE LABEL", 8, "REDESHOP", 9, "PAO DE ACUCAR", 10, "FINIVEST", 11, "JCB", 12, "HIPERCARD", 13, "AURA",
                14, "LOSANGO", 15, "SOROCRED", 10014, "DISCOVERY" };
            // Codes 0 and 1 appear in both lists. Only TipoPagamento tells those entries apart.
            object[] debito = { 0, "GENERICO", 1, "VOUCHER", 20001, "MAESTRO", 20002, "ELECTRON", 20003, "CABALDEBIT",
                10001, "TICKET", 10002, "VISA VALE", 10003, "SODEXHO", 10004, "NUTRICASH", 10005, "GREENCARD", 10006, "PLANVALE",
                10007, "BANQUET", 10008, "VEROCHEQUE", 10009, "SAPORE", 10010, "BMDCLUBE", 10011, "VALECARD", 10012, "CABAL" };

            // The step is 2: code at i, description at i + 1. For example, i = 2 gives 1, "VISA".
            for (int i = 0; i < credito.Length; i += 2)
                lista.Add(new BandeiraTEF { CodigoBandeira = (int)credito[i], DescricaoBandeira = (string)credito[i + 1], TipoPagamento = "CREDITO" });
            for (int i = 0; i < debito.Length; i += 2)
                lista.Add(new BandeiraTEF { CodigoBandeira = (int)debito[i], DescricaoBandeira = (string)debito[i + 1], TipoPagamento = "DEBITO" });

            return lista;
        }
    }
}
