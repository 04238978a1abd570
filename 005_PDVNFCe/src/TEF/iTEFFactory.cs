/*
 * Turns a chosen TEF manager enum value into a new instance of the matching iTEF implementation,
 * creating a fresh object on every call. Values without a case get a NotImplementedException from
 * the private helper.
 */
namespace PDVNFCe.TEF
{
    public class iTEFFactory
    {
        public static iTEF Create(PDVNFCe.Objetos.enumGerenciadorTEF tpTef)
        {
            iTEF tipoGerenciadorTEF;
            switch (tpTef)
            {
                case PDVNFCe.Objetos.enumGerenciadorTEF.Auttar:
                    tipoGerenciadorTEF = new AuttarAPI();
                    break;
                case PDVNFCe.Objetos.enumGerenciadorTEF.Dtef:
                    tipoGerenciadorTEF = new DtefApi();
                    break;
                case PDVNFCe.Objetos.enumGerenciadorTEF.Scope:
                    tipoGerenciadorTEF = new ScopeAPI();
                    break;
                case PDVNFCe.Objetos.enumGerenciadorTEF.Sitef:
                    tipoGerenciadorTEF = new CliSitefAPI();
                    break;
                default:
                    // Any value without a case, such as an integer cast to the enum, throws here
                    // instead of leaving the result unassigned or null.
                    throw ExcecaoInterfaceNaoImplementada(typeof(iTEF));
            }
            return tipoGerenciadorTEF;
        }

        /// <summary>
        /// Returns the exception instead of throwing it, so the switch's own throw ends the default
        /// branch.
        /// </summary>
        private static System.Exception ExcecaoInterfaceNaoImplementada(System.Type tipoObjeto)
        {
            return new System.NotImplementedException(string.Format("Criação da inteface {0} não é suportada atualmente para o enumerador selecionado.", tipoObjeto));
        }
    }
}
