/*
 * Holds the general data, the list of pre-authorizations and the PBM credentials returned when a
 * pre-authorization is cancelled.
 */
using System.Collections.Generic;

namespace PDVNFCe.ConcentradorPBM.NovoConcentradorPBM.DTO
{
    public class PreAutorizacaoCancelarRetorno
    {
        public DadosGerais DadosGerais { get; set; }
        public List<PreAutorizacao> PreAutorizacao { get; set; }             
        public CredenciaisPBM CredenciaisPbm { get; set; }
    }
}
