/*
 * Non-fiscal receipt states; stEmAndamento is -1 and value 1 has no member.
 */
namespace PDVNFCe.Objetos
{
    public enum  enumStCupomNaoFiscal
    {
        stEmAndamento = -1,
        stNormal = 0,        
        stCancelado = 2,
        stEstornoFaturaManual = 3
    }
}
