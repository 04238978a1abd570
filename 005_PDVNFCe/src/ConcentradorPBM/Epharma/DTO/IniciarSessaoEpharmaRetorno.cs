/*
 * Login reply; Epharma.Autenticar copies data.token into its Token field for later calls.
 */
namespace PDVNFCe.ConcentradorPBM.Epharma.DTO
{
    public class IniciarSessaoEpharmaRetorno
    {
        public Data data { get; set; }

        public class Data
        {
            public string token { get; set; }
        }

    }
}
