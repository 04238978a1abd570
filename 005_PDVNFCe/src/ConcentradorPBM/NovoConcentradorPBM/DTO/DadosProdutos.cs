/*
 * Describes one product line in a PBM exchange: its identifiers, requested and authorized
 * quantities, prices and discounts, and the flags and links for prescription, dependant and terms
 * requirements. Carrinho, EnviarPreAutorizacao, PreAutorizacao and Autorizacao each carry a list
 * of these.
 */
namespace PDVNFCe.ConcentradorPBM.NovoConcentradorPBM.DTO
{
    public class DadosProdutos
    {
        public int idCampanha { get; set; }
        public string codigoBarras { get; set; }
        /// <summary>
        /// codProduto is a string here, while the cancel types hold the product code as Int64 and
        /// the portal reply holds it as int, so values must be converted when copied between them.
        /// </summary>
        public string codProduto { get; set; }
        public int etapa { get; set; }
        public decimal precoBrutoUnitario { get; set; } = 0;
        public decimal precoLiquidoUnitario { get; set; } = 0;
        public int quantidadeSolicitada { get; set; } = 0;
        public int quantidadeAutorizada { get; set; }
        public bool fazPartePbm { get; set; }
        public bool deveRealizarPlanoAcao { get; set; }
        /// <summary>
        /// projetoPbm is a nested object that stays null unless assigned, so readers must check it
        /// before use.
        /// </summary>
        public ProjetosPBM projetoPbm { get; set; }
        public int status { get; set; } = 0;
        public int codProjeto { get; set; }
        public string mensagem { get; set; }
        public string linkCadastroWeb { get; set; }
        public string numeroAutorizacao { get; set; }
        public decimal descUnitPercPBM { get; set; }
        public decimal descUnitMonetPBM { get; set; }
        public decimal precoUnitPBM { get; set; }
        public bool uploadReceitaMedica { get; set; }
        public bool exigeReceitaMedica { get; set; }
        public bool exigeCadastroDependente { get; set; }
        public PoliticaRegistroBeneficiarioDependenteCarrinho registroDependente { get; set; }
        public string linkTermos { get; set; }
        public bool aceitaTermos { get; set; }
        public string tipoPbm { get; set; }
        public string cnpjProjetoPbm { get; set; }
    }
}
