using PDVNFCe.PersistenciaDB;
using PDVNFCe.WS;
using System.Collections.Generic;

namespace PDVNFCe.Objetos
{
    public static partial class clsObjetos
    {
        /// <summary>
        /// The list has no initializer, so it is null until assigned.
        /// </summary>
        public static List<clsProdutosOrc> lstVendaItensPbmSemTEF;
        public static clsZoombox WsZoombox;
    }
}
