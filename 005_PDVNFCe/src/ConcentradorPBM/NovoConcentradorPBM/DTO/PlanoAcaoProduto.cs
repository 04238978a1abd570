/*
 * Holds the action-plan outcome for one product: its status, code and description, the PBM name,
 * whether a prescription or dependant registration is required, a success flag and two URLs.
 */
namespace PDVNFCe.ConcentradorPBM.NovoConcentradorPBM.DTO
{
    public class PlanoAcaoProduto
    {
        public int status_produto { get; set; } = 0;
        public long codigo_produto { get; set; } = 0;
        public string descricao_produto { get; set; }
        public string nome_pbm { get; set; }
        public bool exige_receita { get; set; }
        public bool exige_cadastro_dependente { get; set; }
        public bool plano_acao_sucesso { get; set; }
        public string informacao_produto { get; set; }
        public string url_cadastro_beneficiario { get; set; }
        public string url_aceite_termos { get; set; }
    }
}
