using PDVNFCe.Objetos;

namespace PDVNFCe.ECNFs
{
    /// <summary>
    /// As Elgin falam o mesmo ESC/POS das Epson; muda so o fabricante.
    /// </summary>
    public class clsImpElgin : clsImpEpson
    {
        public clsImpElgin()
        {
            Fabricante = enumImpFabricante.Elgin;
        }
    }
}
