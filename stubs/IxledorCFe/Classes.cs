// Stands in for IxledorCFe.Classes.Empresa and retCFe of the IxledorCFe SAT/MFE library (not available).
namespace IxledorCFe.Classes
{
    /// <summary>
    /// Issuer data that the CF-e takes besides the NFC-e.
    /// </summary>
    public class Empresa
    {
        public string CNPJSoftwareHouse { get; set; }
        public string CodigoAtivacaoSAT { get; set; }
        public string SignACSAT { get; set; }
        public string NumeroCaixa { get; set; }
        public int RegTribISSQNSAT { get; set; }
        public bool IndRatISSQNSAT { get; set; }
        public string UnidadeFederativaCodigo { get; set; }
        public bool UtilizaConversaoCFe { get; set; }
    }

    /// <summary>
    /// Answer of the SAT/MFE to a sale or a cancellation.
    /// </summary>
    public class retCFe
    {
        public string Status { get; set; }
        public string Mensagem { get; set; }
        public string ArquivoCFe { get; set; }
        public string ChaveCFe { get; set; }
        public string NumeroSessao { get; set; }
        public string DataHoraEmis { get; set; }
        public string ValorTotalCFe { get; set; }
        public string CPFCNPJ { get; set; }
        public string QrCode { get; set; }
    }
}
