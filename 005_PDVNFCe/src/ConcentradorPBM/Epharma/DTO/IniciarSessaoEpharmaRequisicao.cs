/*
 * Login body that Epharma.Autenticar serializes and posts to the concentrator.
 */
namespace PDVNFCe.ConcentradorPBM.Epharma.DTO
{
    public class IniciarSessaoEpharmaRequisicao
    {
        public string username;
        public string password;
        public string clientId;
    }
}
