namespace PDVNFCe.Forms
{
    using PDVNFCe;
    using PDVNFCe.Basicos;
    using PDVNFCe.Objetos;
    using PDVNFCe.PersistenciaDB;
    using System.Windows.Forms;

    public partial class frmFinalizaVenda : frmModelo
    {
    }
}
