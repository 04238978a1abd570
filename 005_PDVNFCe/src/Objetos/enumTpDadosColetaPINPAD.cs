/*
 * Data kinds collected at the PIN pad, 0 to 4; the default zero is TpDadosCPF.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTpDadosColetaPINPAD
    {
        TpDadosCPF=0,
        TpDadosCNPJ=1,
        TpDadosFone=2,
        TpDadosSenha=3,
        TpDadosToken=4
    }
}
