/*
 * Gift card transaction contract. It runs a function code against clsOperTEF, then confirms or
 * cancels it.
 */
using System;
using PDVNFCe.TEF;
using PDVNFCe.Objetos;

namespace PDVNFCe.GiftCard
{
    public interface IGiftCard : IDisposable
    {
        bool EfetuaGiftCard(Int32 funcao, ref clsOperTEF objOperTEF);
        bool FinalizaGiftCard(ref PDVNFCe.TEF.clsOperTEF objOperTEF,
                                    PDVNFCe.Objetos.enumCartaoStTEFFinaliza eStsFinalizacao);
    }
}
