/*
 * Holds the settings for the SuperTroco integration: flags, numeric codes, the communication URL
 * and the credentials. From Usuario and Senha it derives the value for a Basic authorization
 * header.
 */
using PDVNFCe.SuperTroco.Helpers.Functions;
using System.Text;
namespace PDVNFCe.SuperTroco.Domain.Models
{
    public class IntegracaoModel
    {
        public IntegracaoModel()
        {
        }

        public long SuperTrocoCodigoIntegracao { get; set; }
        public bool SuperTrocoHabilitado { get; set; }
        public long SuperTrocoTimeout { get; set; }
        public long SuperTrocoCodigoConfiguracao { get; set; }
        public bool SuperTrocoComTroco { get; set; }
        public bool SuperTrocoAlertaCancelamento { get; set; }
        public bool SuperTrocoComOutrosMeiosDePagamentos { get; set; }
        public long SuperTrocoCodigoFornecedor { get; set; }
        public string MID { get; set; }
        public Url UrlDeComunicacao { get; set; }
        public string CNPJ { get; set; }
        public string PinControle { get; set; }
        public string Pdv { get; set; }
        public string Usuario { get; set; }
        public string Senha { get; set; }
        /// <summary>
        /// Returns an empty string unless both Usuario and Senha are non-empty. Otherwise it
        /// Base64-encodes the ISO-8859-1 bytes of "Usuario:Senha", so Usuario "a" and Senha "b"
        /// give "Basic YTpi".
        /// </summary>
        public string Token
        {
            get
            {
                if (!string.IsNullOrEmpty(Usuario) && !string.IsNullOrEmpty(Senha))
                {
                    return $"Basic {System.Convert.ToBase64String(Encoding.GetEncoding("ISO-8859-1").GetBytes($"{Usuario}:{Senha}"))}";
                }
                return string.Empty;
            }
        }
        public bool SuperTrocoOfertaPinPad { get; set; }
    }
}
