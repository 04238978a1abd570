/*
 * Groups the authorization numbers to be sent with the invoice, with one list per PBM program, all
 * using the same element type.
 */
using System.Collections.Generic;

namespace PDVNFCe.ConcentradorPBM.NovoConcentradorPBM.DTO
{
    public class VendasPBMEnviarNota
    {
        public List<NumeroAutorizacaoEnviarNota> ListaFuncional { get; set; }
        public List<NumeroAutorizacaoEnviarNota> ListaInterplayers { get; set; }
        public List<NumeroAutorizacaoEnviarNota> ListaEpharma { get; set; }
        public List<NumeroAutorizacaoEnviarNota> ListaDermaclub { get; set; }
    }
}
