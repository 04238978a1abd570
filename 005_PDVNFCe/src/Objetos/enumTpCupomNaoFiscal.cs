/*
 * Non-fiscal receipt kinds numbered 0 to 12 without gaps; zero, the default, is TpRecbtoFatura.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTpCupomNaoFiscal
    {
        TpRecbtoFatura = 0,
        TpRecbtoDoacao = 1,
        TpRecbtoDiversos = 2,
        TpRecbtoRecarga = 3,
        TpCupomSuprimentoCaixa = 4,
        TpCupomSangriaCaixa = 5,
        TpCupomNaoFiscalCCD = 6,
        TpRecbtoServicos = 7,
        TpRecbtoFaturaTricard = 8,
        TpValePresente = 9,
        TpSuperTroco = 10,
        TpGiftCard = 11,
        TpFaturaCompras = 12
    }
}
