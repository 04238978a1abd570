using PDVNFCe.Fatura;
using PDVNFCe.WS;

namespace PDVNFCe.Objetos
{
    public static partial class clsObjetos
    {
        /// <summary>
        /// None of these service fields has an initializer, so each starts null.
        /// </summary>
        public static clsOrcSVR WsOrc;
        public static clsMarkaSRV WsMarka;
        public static clsTeleSRV WsTele;
        public static iFaturas iFat;
    }
}
