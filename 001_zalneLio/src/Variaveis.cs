using System;
using System.Net;
using System.Configuration;

namespace zalneLio
{
    [Microsoft.VisualBasic.CompilerServices.StandardModule]
    internal static class Variaveis
    {
        public struct stdRecarga
        {
            public string strCodigo, strCodigoOnline, strDtRV, strDtVencto, strFace, strLote, strMsgRetorno, strNsu, strPreco, strProduto, strSerie;
        }

        public static clsInterfaceRV IRecargaRV;
        public static string[] _Moedas;
        public static WebProxy _proxy;
        public static bool _booHomologacao, booRecargaOK, booOperadoraPossuiRecargaON, booOperadoraPossuiRecargaPIN;

        // Enderecos do servico de recarga vem da configuracao do aplicativo (appSettings)
        public static string _strUrlProducao = ConfigurationManager.AppSettings["zalneLio.UrlProducao"] ?? "";
        /// <summary>
        /// A missing appSettings entry leaves an empty string, never null.
        /// </summary>
        public static string _strUrlHomologacao = ConfigurationManager.AppSettings["zalneLio.UrlHomologacao"] ?? "";
        /// <summary>
        /// Static initialisers run in declaration order, so this must stay below _strUrlProducao;
        /// moved above it, it would copy null. It starts on the production address.
        /// </summary>
        public static string _strUrlIntegracao = _strUrlProducao;

        public static string _strUsuario = "", _strSenha = "", _strLoja = "", _strIdTerminal = "", _strKeyDll = "";
        public static string _strDirAppXML = "", _strXMLCargaOperadoras = "", _strXmlPathCargaOperadora = "", _strVersaoXML = "";
        public static string _strDDDPadrao = "", _strUFLoja = "", _strNrTelefone = "", _strCdNrCupom = "", _strDtHoraCupom = "";
        public static string _strProxyAdress = "", _strProxyPort = "", _strProxyUser = "", _strProxyPWD = "";

        public static clsInterfaceRV.stdOperadoras[] stdRetOperadoras;
        /// <summary>
        /// Created up front, so it is not null before its first assignment.
        /// </summary>
        public static clsRetRecarga stdRetSolicitacaoRecarga = new clsRetRecarga();
    }
}
