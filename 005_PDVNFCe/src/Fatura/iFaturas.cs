using System;
using System.Data;
using PDVNFCe.OrcSRV;
using PDVNFCe.Objetos;

namespace PDVNFCe.Fatura
{
    /// <summary>
    /// Contract for store-credit invoice operations: querying open invoices, customer credit data
    /// and interest, confirming, checking and reversing invoice payments, and printing the payment
    /// receipt. Each method returns a success flag and fills its ref arguments with the results.
    /// </summary>
    public interface iFaturas
    {
        enumTipoBaixaFat TpBaixaFatura { get; }
        bool getFaturas(ref FAT_XML objFaturas, int intCodCli);
        bool getDadosClienteCrediario(ref DataSet objDadosCrediario, int intCodCliCred);
        bool getJurosCli(ref DataSet objJurosCli, int intCodCliCred, String vlrliquido, String dtVencto,
            String dtprorrogacao, String dtpagamento, Double jurosPagosAnt, Double jurosPagosAmort, Double amortJuros);
        bool getDadosMensageCliente(ref String msgCliCred, int intCodCliCred);
        bool ConfirmaBaixaFatura(ref faturaPaga objFaturasPagas);
        /// <summary>
        /// intTimeout defaults to -1. The totals and hashProtocolo default to zero and empty when
        /// not supplied.
        /// </summary>
        bool ConsultaBaixaFatura(ref faturaPaga objFaturasPagas, int intTimeout = -1, Double vlrTotalDebitos= 0, Double vlrTotalPagto = 0, String hashProtocolo = "");
        bool EstornarBaixaFatura(String sHashProtocolo, String sHistCancel);
        bool EmiteComprovanteRecebimento(int intCodCli, String strHashProtocolo, String strNomeCli,
                                    int intReimpressao, ref faturaPaga objFaturasPagas);
    }
}
