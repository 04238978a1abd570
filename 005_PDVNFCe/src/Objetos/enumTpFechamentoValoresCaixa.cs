/*
 * Cash closing display modes; -1 is NaoConfig, so default zero is NaoMostraDinEChq.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTpFechamentoValoresCaixa
    {
        NaoConfig = -1,
        NaoMostraDinEChq = 0,
        MostraTodasMoedas = 1,
        NaoMostraDinEChqEResumoVenda = 2,
        FechamentoCego = 3
    }
}
