using PDVNFCe.TEF;

namespace PDVNFCe.Objetos
{
    public static partial class clsObjetos
    {
        /// <summary>
        /// Both fields have no initializer, so each stays null until assigned.
        /// </summary>
        public static iTEF iTEF;
        public static iTEF iTEF2;
    }
}
