/*
 * Exposes a COM-visible facade for starting mobile top-ups from a point-of-sale host. Every
 * property reads or writes static fields of Variaveis, so all instances share one configuration.
 * Construction picks the production or test carrier file for the current day and loads it into
 * memory if present. The public operations (IniciaRecarga, IniciaCargaOperadora, FinalizaRecarga)
 * each run only after ValidaKey passes, then delegate to the shared clsInterfaceRV instance or to
 * the FrmRecarga dialog. clsRetRecarga carries a top-up's outcome back to the caller.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using System.Security.Cryptography;
using System.Data;
using System.IO;
using System.Net.NetworkInformation;

namespace zalneLio
{
    [System.Serializable()]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [Microsoft.VisualBasic.ComClass()]
    public class clsIRecargaCel
    {
	    #region Propriedades Esperados na Melhor Versao
        /// <summary>
        /// Settings are not stored per instance but in static Variaveis fields, so setting them on
        /// one instance changes what every other instance sees.
        /// </summary>
        public string NomeUsuario 
        {
            get
            {
                

                return Variaveis._strUsuario;
            }
            set
            {
                

                Variaveis._strUsuario = value;
            }
        }
        public string ProxyEndereco 
        {
            get
            {
                return Variaveis._strProxyAdress;
            }
            set
            {
                

                Variaveis._strProxyAdress = value;
            }
        }
        public string ProxyPorta 
        {
            get
            {
                return Variaveis._strProxyPort;
            }
            set
            {
                

                Variaveis._strProxyPort = value;
            }
        }
        /// <summary>
        /// UrlProducao, UrlHomologacao and VersaoXML are write-only; the URLs take effect only once
        /// Homologacao is set or a constructor copies one into _strUrlIntegracao.
        /// </summary>
        public string UrlProducao 
        {
            set
            {
                

                Variaveis._strUrlProducao = value;
            }
        }
        public string UrlHomologacao 
        {
            set
            {
                

                Variaveis._strUrlHomologacao = value;
            }
        }
        public string VersaoXML 
        {
            set
            {
                

                Variaveis._strVersaoXML = value;
            }
        }
        #endregion Propriedades Esperados na Melhor Versao
        #region Propriedades Usadas no XML PDV
        public string ProxyLogin {
            get {
                return Variaveis._strProxyUser;
            }
            set {
                
                Variaveis._strProxyUser = value;
            }
        }

        public string ProxySenha {
            get {
                return Variaveis._strProxyPWD;
            }
            set {
                Variaveis._strProxyPWD = value;
            }
        }

        //retorna verdadeiro se consegue acesso na internet
        //ou falso para nenhum acesso
        //funcao fara PING no site principal da empresa
        public bool ServidorDisponivel()
        {
            // Stays false when no network is available, when the ping fails or times out, and when
            // the ping throws.
            bool booRetorno = false;
            bool Ping;
            try {
                if (My.MyProject.Computer.Network.IsAvailable) {
                    // Pings a fixed host with a 4000 ms timeout; the result is the method's return
                    // value.
                    Ping = My.MyProject.Computer.Network.Ping("www.recarga-servidor.example", 4000);
                    booRetorno = Ping;
                }

            } catch (Exception ex) {
                booRetorno = false;
            }

            return booRetorno;
        }

        public string IdLoja {
            get {
                return Variaveis._strLoja;
            }
            set {
                Variaveis._strLoja = value;
            }
        }
        public string UFLoja {
            get {
                return Variaveis._strUFLoja;
            }
            set {
                Variaveis._strUFLoja = value;
            }
        }

        public string DDDPadrao {
            get {
                return Variaveis._strDDDPadrao;
            }
            set {
                Variaveis._strDDDPadrao = value;
            }
        }
        public string nrTelefone     {
            get {
                return Variaveis._strNrTelefone;
            }
            set {
                Variaveis._strNrTelefone = value;
            }
        }

        public string senhaLoja {
            get {
                return Variaveis._strSenha;
            }
            set {
                Variaveis._strSenha = value;
            }
        }

        public string strKey {
            get {
                return Variaveis._strKeyDll;
            }
            set {
                Variaveis._strKeyDll = value;
            }
        }

        public bool Homologacao {
            get {
                return Variaveis._booHomologacao;
            }
            set {
                // A real change of mode clears the cached carrier XML, so the next load reads the
                // file for the new mode instead of reusing data from the other environment.
                if (value != Variaveis._booHomologacao)
                    Variaveis._strXMLCargaOperadoras = "";
                Variaveis._booHomologacao = value;

                // Both the integration URL and the carrier file path follow the mode; the file
                // name ends in today's date as eight digits (yyyyMMdd), so each day and mode has
                // its own file.
                if (Variaveis._booHomologacao) {
                    Variaveis._strUrlIntegracao = Variaveis._strUrlHomologacao;
                    Variaveis._strXmlPathCargaOperadora = System.IO.Path.Combine(Variaveis._strDirAppXML, "HomologCargaOp" + Microsoft.VisualBasic.DateAndTime.Now.ToString("yyyyMMdd") + ".xml");
                }
                else {
                    Variaveis._strUrlIntegracao = Variaveis._strUrlProducao;
                    Variaveis._strXmlPathCargaOperadora = System.IO.Path.Combine(Variaveis._strDirAppXML, "ProducaoCargaOp" + Microsoft.VisualBasic.DateAndTime.Now.ToString("yyyyMMdd") + ".xml");
                }
            }
        }
        #endregion Propriedades Usadas no XML PDV

        //Valida a key da dll
        private bool ValidaKey()
        {
            // Returns true only when a key is set and it matches the fixed key string, ignoring
            // case; an empty or null key and a wrong key each show a critical message box.
            bool booRetorno = false;
            if (string.IsNullOrEmpty(Variaveis._strKeyDll))
            {
                Interaction.MsgBox("Produto Key da dll iRecarga não informado.", MsgBoxStyle.Critical);
            }
            else
            {
                if (Variaveis._strKeyDll.ToUpper() != "PRODUCT_KEY_PLACEHOLDER".ToUpper())
                {
                    Interaction.MsgBox("KeyCode da IRecargaCel inválida.", MsgBoxStyle.Critical);
                }
                else
                {
                    booRetorno = true;
                }
            }

            return booRetorno;
        }

        public bool IniciaRecarga(ref string strCdNrCupom, string strDtHoraCupom, string strMoedas, ref clsRetRecarga clsRetornoRecarga)
        {
            string[] arrMoedas;
            bool booRetorno = false;
            FrmRecarga frmRecargaCelularV3 = new FrmRecarga();

            // With an invalid key the dialog is never shown and the method returns false, leaving
            // both ref parameters unchanged.
            if (ValidaKey() == false) {
                //NAO deve exibir mensagem de erro pois trava a tela do PDV
            }
             else {

                // The result object and the success flag are reset before the dialog opens, so
                // values from an earlier top-up cannot leak into this one.
                Variaveis.stdRetSolicitacaoRecarga = new clsRetRecarga();

                Variaveis.booRecargaOK = false;
                Variaveis._strCdNrCupom = strCdNrCupom;
                Variaveis._strDtHoraCupom = strDtHoraCupom;

                Variaveis._Moedas = null;
                // Splits the currency list on semicolons; for example "A;B;C" gives three entries.
                // Input without a semicolon after the first character is kept as a single entry,
                // and blank input gives an empty array, not null.
                if (strMoedas.Trim().Length > 0)
                {
                    if (strMoedas.IndexOf(";") > 0)
                        arrMoedas = strMoedas.Split(";".ToCharArray());
                    else {
                        arrMoedas = new string[1];
                        arrMoedas[0] = strMoedas.ToString();
                    }
                    Variaveis._Moedas = arrMoedas;
                } else {
                    Variaveis._Moedas = new string[0];
                }

                // Blocks until the dialog closes; the dialog's outcome is read back from Variaveis
                // afterwards.
                frmRecargaCelularV3.ShowDialog();

                // Replaces the caller's object through the ref parameter with whatever the dialog
                // left in the shared result.
                clsRetornoRecarga = Variaveis.stdRetSolicitacaoRecarga;
                booRetorno = Variaveis.booRecargaOK;
            }
            return booRetorno;
        }

        public bool IniciaCargaOperadora(ref string strMsgRet, int intVerificaCargaDia = 1)
        {
            bool booRetorno = false;
            if ( ValidaKey() == false) {
                // Não deve ter tela de alerta por causas do travamento da maquina do PDV
            } else {
                // A one-element array is allocated before the call so a non-null array is passed
                // by ref; the callee may fill or replace it.
                Variaveis.stdRetOperadoras = new clsInterfaceRV.stdOperadoras[1];

                // intVerificaCargaDia is passed through unchanged, with 1 as its default.
                booRetorno = Variaveis.IRecargaRV.IniciaCargaOperadoras(ref Variaveis.stdRetOperadoras, ref strMsgRet, intVerificaCargaDia);
                if (booRetorno)
                {
                    booRetorno = true;
                    //gera os arquivos para consulta do valores de produtos e operadoras
                    Variaveis.IRecargaRV.GeraArqProdutos();
                }
            }
            return booRetorno;
        }

        public string Versao()
        {
            return Funcoes.getVersaoDll();
        }

        public bool FinalizaRecarga(int intFinaliza, string strCodCompra, ref string strMsg)
        {
            bool booRetorno = false;
            if (ValidaKey() == false) {
            }
            else {
                booRetorno = false;
                // Returns true only when the key is valid and the send reports success; strMsg is
                // left unchanged when the key check fails.
                bool FuncRetorno = Variaveis.IRecargaRV.EnviaFinalizaRecarga(intFinaliza, strCodCompra, ref strMsg);
                if (FuncRetorno) booRetorno = true;
            }
            return booRetorno;
        }

        //inicializa as variaveis para uso deste componente
        private void InicializaVariaveis()
        {
            // A new clsInterfaceRV replaces the shared one each time an instance is built, so
            // earlier instances also start using the new object.
            Variaveis.IRecargaRV = new clsInterfaceRV();

            if (Variaveis._booHomologacao)
                Variaveis._strXmlPathCargaOperadora = System.IO.Path.Combine(Variaveis._strDirAppXML, "HomologCargaOp" + Microsoft.VisualBasic.DateAndTime.Now.ToString("yyyyMMdd") + ".xml");
            else {
                Variaveis._strXmlPathCargaOperadora = System.IO.Path.Combine(Variaveis._strDirAppXML, "ProducaoCargaOp" + Microsoft.VisualBasic.DateAndTime.Now.ToString("yyyyMMdd") + ".xml");
            }

            CarregaXMLCargaOperadoras();
        }

        //esta subrotina carrega as variaveis do XML de carga, caso ele exista
        private void CarregaXMLCargaOperadoras()
        {
            string strMsg;
            DataSet XmlData;

            // Nothing is loaded when the file for the current mode and day is missing, and the
            // in-memory copy is kept when it is already filled; Strings.Len treats null as length
            // 0.
            if (File.Exists(Variaveis._strXmlPathCargaOperadora))  {
                //se variavel de XML de cargas estiver vazio, insere o XML, caso contrário só usa xml carregado na memória
                if (Strings.Len(Variaveis._strXMLCargaOperadoras) == 0) {
                    XmlData = new DataSet("XMLDataSet");
                    strMsg = "";
                    // The file goes through a DataSet and is serialized back with GetXml, so the
                    // cached text holds the DataSet's form of the XML rather than the raw file.
                    XmlData.ReadXml(Variaveis._strXmlPathCargaOperadora).ToString();
                    Variaveis._strXMLCargaOperadoras = XmlData.GetXml();

                    // Parses the cached XML into the shared carrier array; a failure only ends the
                    // routine, leaving the cached XML set.
                    if (Variaveis.IRecargaRV.CapturaXMLRetornoOperadoras(Variaveis._strXMLCargaOperadoras,  ref strMsg, ref Variaveis.stdRetOperadoras) == false) {
                        return;
                    }
                }
            }
        }
        #region "Construtores"

        /// <summary>
        /// Uses whatever settings the static fields already hold, such as those left by an earlier
        /// instance or set through properties beforehand.
        /// </summary>
        public clsIRecargaCel()
        {
            InicializaVariaveis();
        }

        //novo construtor para suportar conexao estabelecida via proxy
        public clsIRecargaCel(string NomeUsuario, string IdLoja, 
            string idTerminal, string Senha, 
            string UFLoja, string DDDPadrao, bool Homologacao, 
            string ProxyEndereco, string ProxyPorta, 
            string ProxyLogin, string ProxySenha, 
            string strUrlProducao, string strUrlHomologacao, 
            string strVersaoXML, string strNrTelefone)
        {
            // idTerminal is stored here but has no matching property.
            Variaveis._strUsuario = NomeUsuario;
            Variaveis._strLoja = IdLoja;
            Variaveis._strIdTerminal = idTerminal;
            Variaveis._strSenha = Senha;
            Variaveis._strUFLoja = UFLoja;
            Variaveis._strDDDPadrao = DDDPadrao;
            // The backing field is set directly, bypassing the Homologacao setter, so the cached
            // carrier XML is not cleared; the URL is chosen just below and the file path by
            // InicializaVariaveis.
            Variaveis._booHomologacao = Homologacao;


            Variaveis._strProxyAdress = ProxyEndereco;
            Variaveis._strProxyPort = ProxyPorta;
            Variaveis._strProxyUser = ProxyLogin;
            Variaveis._strProxyPWD = ProxySenha;

            Variaveis._strUrlProducao = strUrlProducao;
            Variaveis._strUrlHomologacao = strUrlHomologacao;
            Variaveis._strVersaoXML = strVersaoXML;
            Variaveis._strNrTelefone = strNrTelefone;


            if (Homologacao)
                Variaveis._strUrlIntegracao = Variaveis._strUrlHomologacao;
            else {
                Variaveis._strUrlIntegracao = Variaveis._strUrlProducao;
            }

            // Must run after the fields above, because the file path it builds depends on the mode
            // and on _strDirAppXML.
            InicializaVariaveis();
        }

#endregion "Construtores"
}


    [System.Serializable()]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	[Microsoft.VisualBasic.ComClass()]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class clsMoedas
    {
        /// <summary>
        /// Backing field for strDsMoeda; a currency description exposed to COM.
        /// </summary>
        private string _strDsMoeda;
        public string strDsMoeda
        {
            get
            {
                return _strDsMoeda;
            }
            set
            {
                _strDsMoeda = value;
            }
        }
    }

    [Serializable]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class clsRetRecarga
    {
        /// <summary>
        /// Public fields, all strings, filled by the top-up flow and returned to the caller of
        /// IniciaRecarga; numbers such as the amount are kept as text.
        /// </summary>
        public string strCdOperadora, strDsOperadora, strNrTelefone, strCodigo, strCodigoOnline, strCdProduto, strProduto, strVlRecarga, strModeloRecarga, strNsu, strMsgRetorno, strDsMoeda, strLote, strSerie;
    }
}
