using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using PDVNFCe.PlataformaBeltaro.Config;
using System;
using System.Linq;
using System.Net.Security;
using System.Security.Authentication;

namespace PDVNFCe.PlataformaBeltaro.Util
{
    public static class PlataformaBeltaroApiConstants
    {
        /// <summary>
        /// Chooses the token endpoint by environment; Outro reads it from configuration and throws
        /// if that URL is invalid.
        /// </summary>
        public static string TOKEN_API_URL
        {
            get
            {
                switch (PlataformaBeltaroConfig.PLATAFORMA_BELTARO_AMBIENTE_UTILIZACAO)
                {
                    case eTipoAmbienteUtilizacaoIntegracoes.Outro:
                        return ObtemUrlApiToken();
                    case eTipoAmbienteUtilizacaoIntegracoes.Producao:
                        return "";
                    case eTipoAmbienteUtilizacaoIntegracoes.Homologacao:
                        return "https://hubauth-dev.example/realms/staging/protocol/openid-connect/token";
                    default:
                        return "https://hubauth-dev.example/realms/staging/protocol/openid-connect/token";
                }
            }
        }

        /// <summary>
        /// Same environment switch as TOKEN_API_URL, but for the promotions endpoint.
        /// </summary>
        public static string PROMOCOES_API_URL
        {
            get
            {
                switch (PlataformaBeltaroConfig.PLATAFORMA_BELTARO_AMBIENTE_UTILIZACAO)
                {
                    case eTipoAmbienteUtilizacaoIntegracoes.Outro:
                        return ObtemUrlApiPromocoes();
                    case eTipoAmbienteUtilizacaoIntegracoes.Producao:
                        return "";
                    case eTipoAmbienteUtilizacaoIntegracoes.Homologacao:
                        return "https://motorpromocoes-apifarmaqa.example";
                    default:
                        return "https://motorpromocoes-apifarmaqa.example";
                }
            }
        }
        public static string CLIENT_ID => PlataformaBeltaroConfig.PLATAFORMA_BELTARO_CLIENT_ID;
        public static string CLIENT_SECRET => PlataformaBeltaroConfig.PLATAFORMA_BELTARO_CLIENT_SECRET;
        public static string USERNAME => PlataformaBeltaroConfig.PLATAFORMA_BELTARO_USERNAME;
        public static string PASSWORD => PlataformaBeltaroConfig.PLATAFORMA_BELTARO_PASSWORD;
        public static int TIMEOUT => PlataformaBeltaroConfig.PLATAFORMA_BELTARO_TIMEOUT;
        public static int VALIDADE_ORCAMENTO => PlataformaBeltaroConfig.PLATAFORMA_BELTARO_VALIDADE_ORCAMENTO;


        /// <summary>
        /// Throws when the configured URL fails clsFuncoes.ehURLValida; otherwise the value is
        /// returned unchanged.
        /// </summary>
        private static string ObtemUrlApiPromocoes()
        {
            bool UrlValida;
            string sUrlAtivacaoPDVApi;

            sUrlAtivacaoPDVApi = PlataformaBeltaroConfig.PLATAFORMA_BELTARO_MOTOR_DESCONTO_URL;

            UrlValida = clsFuncoes.ehURLValida(sUrlAtivacaoPDVApi);

            if (!UrlValida)
            {
                throw new Exception("Url de acesso a Api de Promoções PLATAFORMA_BELTARO_MOTOR_DESCONTO inválida");
            }

            if (!(sUrlAtivacaoPDVApi.Last() == '/'))
            {
                sUrlAtivacaoPDVApi = sUrlAtivacaoPDVApi ?? "";
            }

            return sUrlAtivacaoPDVApi;
        }
        
        /// <summary>
        /// Validates the configured token URL and throws if it is invalid.
        /// </summary>
        private static string ObtemUrlApiToken()
        {
            bool UrlValida;
            string sUrlToken;

            sUrlToken = PlataformaBeltaroConfig.PLATAFORMA_BELTARO_TOKEN_URL;

            UrlValida = clsFuncoes.ehURLValida(sUrlToken);

            if (!UrlValida)
            {
                sUrlToken = String.Empty;
                throw new Exception("Url de acesso a Api de Token PLATAFORMA_BELTARO_TOKEN inválida");
            }

            if (!(sUrlToken.Last() == '/'))
            {
                sUrlToken = sUrlToken ?? "";
            }

            return sUrlToken;
        }
    }
}
