/*
 * Models a portal reply to an authorization request: a top-level error flag, message,
 * authorization number and status, an array of per-product results, and payment totals in Payment.
 * Each product result can nest project data in Projetopbm and product-project settings in
 * Dadosprodutoprojetopbm. Credenciaispbm describes access data with extra members such as clientId
 * and ambiente. Many members are typed object, so they accept any value, and code that reads them
 * must check the runtime type first.
 */
namespace PDVNFCe.ConcentradorPBM.NovoConcentradorPBM.InterplayersPortal.DTO
{
    public class AutorizacaoPortalRetorno
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        /// <summary>
        /// stackTrace, createdAt, numeroSessao, nsuHost, dadosFarmacia and credenciaisPbm are
        /// object here, unlike the typed members of DTO.Autorizacao, so copying between the two
        /// needs explicit conversion.
        /// </summary>
        public object stackTrace { get; set; }
        public object createdAt { get; set; }
        /// <summary>
        /// dadosProdutos is an array rather than a List, and it is null unless assigned.
        /// </summary>
        public DadosprodutoPortalRetorno[] dadosProdutos { get; set; }
        public string numeroAutorizacao { get; set; }
        public int status { get; set; }
        public object numeroSessao { get; set; }
        public object nsuHost { get; set; }
        public string tipoPbm { get; set; }
        public object dadosFarmacia { get; set; }
        public object credenciaisPbm { get; set; }
        public Payment pagamento { get; set; }
    }

    public class Payment
    {
        /// <summary>
        /// All four totals are nullable decimals, so a missing total stays null rather than 0, and
        /// callers must handle null before doing arithmetic.
        /// </summary>
        public decimal? valorTotalDesconto { get; set; }
        public decimal? valorTotalBruto { get; set; }
        public decimal? valorTotalLiquido { get; set; }
        public decimal? valorTotalDoCliente { get; set; }
    }

    public class DadosprodutoPortalRetorno
    {
        public int idCampanha { get; set; }
        public string codigoBarras { get; set; }
        /// <summary>
        /// codProduto is an int here but a string in DTO.DadosProdutos, so product codes need
        /// conversion when mapped.
        /// </summary>
        public int codProduto { get; set; }
        public int etapa { get; set; }
        /// <summary>
        /// The price and discount fields are nullable here, while DTO.DadosProdutos uses plain
        /// decimals that start at 0. A null becomes 0 only if the mapping code does that.
        /// </summary>
        public decimal? precoBrutoUnitario { get; set; }
        public decimal? precoLiquidoUnitario { get; set; }
        public int quantidadeSolicitada { get; set; }
        public int quantidadeAutorizada { get; set; }
        public bool fazPartePbm { get; set; }
        public Projetopbm projetoPbm { get; set; }
        public int status { get; set; }
        public string mensagem { get; set; }
        public decimal? descUnitPercPBM { get; set; }
        public decimal? descUnitMonetPBM { get; set; }
        public decimal? precoUnitPBM { get; set; }
        public bool uploadReceitaMedica { get; set; }
        public bool exigeReceitaMedica { get; set; }
        public bool exigeCadastroDependente { get; set; }
        public int qtdeLimiteDependente { get; set; }
        public object registroDependente { get; set; }
        public object linkTermos { get; set; }
        public object linkCadastroWeb { get; set; }
        public string tipoPbm { get; set; }
        public object possiveisDescontos { get; set; }
        public Dadosprodutoprojetopbm dadosProdutoProjetoPBM { get; set; }
        public object dadosNecessariosParaCadastroBeneficiario { get; set; }
        public object dadosReceitaClienteParaCadastro { get; set; }
        public bool deveRealizarPlanoAcao { get; set; }
        public bool realizouPlanoAcao { get; set; }
        public string nomeProduto { get; set; }
        public bool exigeAceiteTermos { get; set; }
        public object codigoEnvioTermos { get; set; }
        public object textoTermos { get; set; }
        public bool aceitaTermos { get; set; }
        public object receitaMedicaDoProduto { get; set; }
        public bool necessitaCadastrarProdutoAoPaciente { get; set; }
        public object receitasMedicasAnexo { get; set; }
        public string cnpjProjetoPbm { get; set; }

    }

    /// <summary>
    /// Has the same property names and types as DTO.ProjetosPBM, so values can be copied member by
    /// member.
    /// </summary>
    public class Projetopbm
    {
        public int cdCli { get; set; }
        public string rzCli { get; set; }
        public int rotConvExt { get; set; }
        public int cdConv { get; set; }
        public string dsConv { get; set; }
        public int cdProjeto { get; set; }
        public string dsProjeto { get; set; }
        public int cdProjetoExt { get; set; }
        public string projeto { get; set; }
    }

    public class Dadosprodutoprojetopbm
    {
        public int cdEmp { get; set; }
        public int cdProjeto { get; set; }
        public string dsProjeto { get; set; }
        public int cdProd { get; set; }
        /// <summary>
        /// percDescPbm is an int, so it holds whole-number percentages only.
        /// </summary>
        public int percDescPbm { get; set; }
        public int flagReposPbm { get; set; }
        public int enviaFilial { get; set; }
        public string tableId { get; set; }
        public int requiresMembership { get; set; }
        public int allowCustomMembership { get; set; }
    }

    /// <summary>
    /// Compared with DTO.CredenciaisPBM, this type has no tipoPbm and adds codPbm, numeroSessao,
    /// nsuHost, grantType, ambiente and clientId.
    /// </summary>
    public class Credenciaispbm
    {
        public int cdEmp { get; set; }
        public int cdFilial { get; set; }
        public int cdTpPbm { get; set; }
        public object codPbm { get; set; }
        public string usuario { get; set; }
        public string senha { get; set; }
        public string url { get; set; }
        public object numeroSessao { get; set; }
        public object nsuHost { get; set; }
        public object grantType { get; set; }
        public int ambiente { get; set; }
        public string clientId { get; set; }
    }
}
