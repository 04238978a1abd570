using PDVNFCe.Objetos;
using PDVNFCe.TEF;

namespace PDVNFCe
{
    public partial class mdiMenu
    {
        partial void IniciaTEF()
        {
            clsObjetos.iTEF = iTEFFactory.Create((enumGerenciadorTEF)clsParametros.GERENCIADOR_TEF);
        }
    }
}
