using PDVNFCe.Integracoes.PosConnect.Classes.Config;
using PDVNFCe.SuperTroco.Domain.Models;
using PDVNFCe.SuperTroco.Helpers.Enums;
using PDVNFCe.SuperTroco.Helpers.Json.Models.Response.Prevenda;
using static PDVNFCe.Integracoes.LicenseServer.LicenseServer;

namespace PDVNFCe.Objetos
{
    public static partial class clsObjetos
    {
        public static IntegracaoModel SuperTrocoIntegracao;
        public static ValorSugerido SuperTrocoSugeridoAceito;
        public static SuperTrocoAceitacao SuperTrocoAceitacao;
        public static MeioSuperTroco MeioSuperTroco;
        public static string SuperTrocoCpf = "";

        public static PosConnectConfig ConfiguracoesPosConnect = new PosConnectConfig();
        public static DadosLicenseServer LicenseServer = new DadosLicenseServer();

        /// <summary>
        /// This clears only the per-sale SuperTroco choices. SuperTrocoIntegracao and the
        /// PosConnect and License Server data are kept.
        /// </summary>
        public static void ResetaVariaveisSuperTroco()
        {
            SuperTrocoSugeridoAceito = null;
            SuperTrocoAceitacao = SuperTrocoAceitacao.NaoInformado;
            MeioSuperTroco = MeioSuperTroco.NAOINFORMADO;
            // The CPF goes back to an empty string, not null, matching its initial value.
            SuperTrocoCpf = "";
        }
    }
}
