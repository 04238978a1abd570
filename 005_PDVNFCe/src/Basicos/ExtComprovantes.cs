/*
 * File-name suffixes for saved receipts: TEF, PBM, or plain ".txt".
 */
namespace PDVNFCe.Basicos
{
    public static class ExtComprovantes
    {
        public const string TEF = "-tef.txt";
        public const string PBM = "-pbm.txt";
        public const string Padrao = ".txt";
    }
}
