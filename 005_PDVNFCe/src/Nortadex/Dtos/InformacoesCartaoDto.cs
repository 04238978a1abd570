/*
 * Collects data for one card and its holder: identity, limit and balances, release fields, notes,
 * LGPD blocking, and the nested PecPbms and FidelizaMais results.
 */
namespace PDVNFCe.Nortadex.Dtos
{
    public class InformacoesCartaoDto
    {
        public string CpfTitular { get; set; }
        public string NomeCartao { get; set; }
        public string NomeTitular { get; set; }
        public string CartaoNr { get; set; }
        public string CartaoDg { get; set; }
        /// <summary>
        /// Amounts and balances are strings here, as are the status and release fields such as
        /// CartaoLiberado; this class applies no parsing or format.
        /// </summary>
        public string Limite { get; set; }
        public string Empresa { get; set; }
        public string StatusCartao { get; set; }
        public string CodImport { get; set; }
        public string SaldoDevedor { get; set; }
        public string CartaoLiberado { get; set; }
        public string TitularLiberado { get; set; }
        public string ChapaMatricula { get; set; }
        public string SaldoRestante { get; set; }
        public string EmpresaLiberada { get; set; }
        public string Fidelidade { get; set; }
        public string SaldoPontos { get; set; }
        public string ObsConveniado1 { get; set; }
        public string ObsConveniado2 { get; set; }
        public string ObsEmpresa1 { get; set; }
        public string ObsEmpresa2 { get; set; }
        public string ObsEmpresa3 { get; set; }
        public string CartaoPec { get; set; }
        /// <summary>
        /// Both nested results start null, so readers must check them before use.
        /// </summary>
        public ConsultarPecPbmsConveniadoRetDto consultarPecPbmsConveniadoRetDto { get; set; }
        public ObterFidelizaMaisRetDto obterFidelizaMaisRetDto { get; set; }
        /// <summary>
        /// Defaults to false when never set.
        /// </summary>
        public bool CartaoBloqueadoLGPD { get; set; }
        public string MensagemLGPD { get; set; }
    }

    /// <summary>
    /// Holds the same five fields as ObterFidelizaMaisRet, which copies them here in ToDto and back
    /// in its static FromDto.
    /// </summary>
    public class ObterFidelizaMaisRetDto
    {
        public string Msg { get; set; }
        public int Status { get; set; }
        public string Cartao { get; set; }
        public string ExisteAcaoFideliza { get; set; }
        public string UrlFideliza { get; set; }
    }
}
