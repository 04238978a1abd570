/*
 * Result of validating a beneficiary's cart: customer data from two sources, pharmacy and general
 * data, per-product entries, whether a PBM applies, and the credentials, on top of PbmResponse.
 */
using System.Collections.Generic;

namespace PDVNFCe.ConcentradorPBM.NovoConcentradorPBM.DTO
{
    public class ValidarCarrinhoBeneficiario : PbmResponse
    {
        public DadosCliente dadosCliente { get; set; }
        public DadosClienteBD dadosClienteBD { get; set; }
        public DadosFarmacia dadosFarmacia { get; set; }
        public DadosGerais dadosGerais { get; set; }
        public List<DadosProdutos> dadosProdutos { get; set; }
        public bool possuiPBM { get; set; }
        public List<CredenciaisPBM> credenciaisPbm { get; set; }
    }
}
