using PDVNFCe.ClassesBD;
using PDVNFCe.Conexao;
using PDVNFCe.ECNFs;
using PDVNFCe.RecargaCel;
using PDVNFCe.TEF;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace PDVNFCe.Objetos
{
    public static partial class clsObjetos
    {
        public static string strPDVConfig = "PDV.xml";

        /// <summary>
        /// Null until assigned. clsParametros.CarregaParametros queries through CN, so CN must be
        /// set before it runs.
        /// </summary>
        public static clsDBConexao CN;
        public static clsDBConexao CN3;
        public static clsDBConexao CNDBOnline;
        public static int cmdTimeout = 30;

        /// <summary>
        /// Both default to 0 and are the keys of the pdv_parametro query, so set them before
        /// clsParametros.CarregaParametros. With intCdFilial 0 only company rows are read.
        /// </summary>
        public static int intCdEmp;
        public static int intCdFilial;
        public static int intNrCaixa;
        public static int intNrCoo;
        public static PRC_FILIAL Filial = new PRC_FILIAL();
        public static string strVersaoPDV = "";
        public static string strIpCaixa = "";
        /// <summary>
        /// Read once, when the class is first used; a later change of the machine name is not seen.
        /// </summary>
        public static string sNomeComputador = Environment.MachineName;
        public static string sIpBancoDeDados = "";
        public static string sBaseDeDados = "";

        public static iECNFs iECNF;
        public static iRecargaCelular iRecarga;
        public static clsOperTEF objOperTEF;

        public static enumTipoEmissor Emissor;
        public static TipoDeEmissorExterno TipoDeEmissorExterno;
        public static enumModoOpCaixa eModoOpCaixa;
        public static enumStCaixa eStCaixa;
        public static bool EmitirContigenciaSistema;
        public static bool PossuiGaveta;
        public static bool openCashBackHabilitado;
        public static bool booPDVTelevendas;
        public static bool booPDVTelevendasPagCartao;
        public static bool ExibeQrBeltaroTela;
        public static bool PAF_SC;
        public static bool EhVendaConvenioEmWebService;
        public static bool bflagNFce;
        public static bool strRetorno;

        public static PDV_CX_MFE DadosSessaoMFE;
        public static KitDesenvMFE DadosKitDesenvMFE = new KitDesenvMFE();
        public static string FoldeInputMFe = "";
        public static string FoldeOutputMFe = "";
        public static string CNPJSoftwareHouse = "";
        public static string VersaoLayoutMFEeSAT = "";
        public static string PAF_SC_VERSAO = "";
        public static ResponsavelTecnico responsavelTecnico = new ResponsavelTecnico();
        public static PDV_NFCE_CONTROLE_SQLITE UltimoCupomAutorizado;

        public static List<mtzFormato> lstFormato = new List<mtzFormato>();
        public static List<mtzPesquisa> lstPesquisa = new List<mtzPesquisa>();
        public static List<mtzRetorno> lstRetorno = new List<mtzRetorno>();
        public static DataSet dsOrcamento;

        public static string PosDescQrBeltaro = "";
        public static string PosIdQrBeltaro = "";
        public static string strsaldoresgateMarka = "";
        public static string strsaldoMarka = "";
        public static string sCgcCpfMarka = "";
        public static string sCartaoMarka = "";
        public static string strCartaoDotz = "";
        public static string strsaldoZoombox = "";
        public static string strPontosTotalFidel = "";
        public static string SenhaNetPoints = "";
        public static string sCampinhoComprovantes = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Comprovante");
        /// <summary>
        /// Unlike sCampinhoComprovantes, this path ends with a directory separator, so a file name
        /// can be appended by plain concatenation.
        /// </summary>
        public static string sCampinhoFilipetas = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Filipetas") + Path.DirectorySeparatorChar;

        public static string tokenOpenCashBack = "";
        public static string accessTokenOpenCashBack = "";
        /// <summary>
        /// DateTime.MinValue until set, so a check against the current time sees the token as
        /// already expired before the first login.
        /// </summary>
        public static DateTime accessTokenOpenCashBackExpireAt;
        public static string urlOpenCashBack = "";
        public static string emailOpenCashBack = "";
        public static string senhaOpenCashBack = "";
        public static string ockTerminalHeaderOpenCashBack = "";
        public static string ockUpVersionHeaderOpenCashBack = "";
    }
}
