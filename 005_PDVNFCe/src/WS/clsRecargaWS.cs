/*
 * Runs mobile phone recharges through the recharge library in two steps: it starts a recharge for
 * a sale, then later confirms or cancels it. The constructor sets up the library with the store
 * and proxy settings and loads the list of carriers. EfetuaRecargaCelular then asks the library to
 * start a recharge, copies the result into the payment object and builds the receipt text.
 * FinalizaRecargaCelular sends the confirm or cancel status for the coupon number that the start
 * step returned. The last recharge result and coupon number are kept in fields, and the receipt
 * builder reads them, so it must run right after a recharge starts successfully.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using PDVNFCe.Objetos;
using PDVNFCe.Basicos;
using RestSharp;
using Newtonsoft.Json;
using PDVNFCe.TEF;
using PDVNFCe.RecargaCel;

namespace PDVNFCe.WS
{
    /// <summary>
    /// Implements the recharge interface on top of the library object held in _objIRecarga.
    /// </summary>
    public class clsRecargaWS : iRecargaCelular, IDisposable 
    {
        private Label _LblInformacao;
        /// <summary>
        /// Result of the last IniciaRecarga call; replaced on every recharge and read by the
        /// receipt builder.
        /// </summary>
        private zalneLio.clsRetRecarga _objRetRecarga;
        /// <summary>
        /// Configured library client, created only once the DLL version check passes.
        /// </summary>
        private zalneLio.clsIRecargaCel _objIRecarga;
        /// <summary>
        /// Coupon number as returned by the library, which may differ from the one sent; the
        /// receipt prints this value.
        /// </summary>
        private string _sNrCupom = string.Empty;

        /// <summary>
        /// Status messages go to the given label; when it is null, a private Label takes the text
        /// so every later write has a target.
        /// </summary>
        public clsRecargaWS(ref Label lblInformacao) {

            _LblInformacao = lblInformacao;
            if (_LblInformacao == null)
                _LblInformacao = new Label();
            
            _IniciaRecargaWS();
        }

        /// <summary>
        /// Checks the DLL beside the executable, fills the client with store, environment and proxy
        /// settings from clsParametros, logs them with both passwords masked, then loads the
        /// carriers; returns true only when that load succeeds.
        /// </summary>
        private bool _IniciaRecargaWS() {
            string strRetorno = string.Empty;
            string caminho = Path.Combine(Application.StartupPath, "zalneLio.dll");

            // If the version check fails, the method returns before the client is created or any
            // settings are logged.
            if (!Basicos.clsFuncoes.ValidaVersaoMinimaArquivo(caminho))
                return false;
            
            _objIRecarga = new zalneLio.clsIRecargaCel();
            _objIRecarga.strKey = "YOUR_RECARGA_KEY";
            _objIRecarga.IdLoja = clsParametros.ID_LOJA_RECARGA_CEL_WS;
            _objIRecarga.NomeUsuario = clsParametros.NM_USU_RECARGA_CEL_WS;
            _objIRecarga.senhaLoja = clsParametros.SENHA_RECARGA_CEL_WS;
            _objIRecarga.Homologacao = clsParametros.AMBIENTE_RECARGA_CEL_WS;
            _objIRecarga.ProxyEndereco = clsParametros.PROXY_ENDERECO_RECARGA_WS;
            _objIRecarga.ProxyPorta = clsParametros.PROXY_PORTA_RECARGA_WS;
            _objIRecarga.ProxyLogin = clsParametros.PROXY_LOGIN_RECARGA_WS;
            _objIRecarga.ProxySenha = clsParametros.PROXY_SENHA_RECARGA_WS;
            
            clsFuncoes.LogSistema("Config. Recarga:");
            clsFuncoes.LogSistema("IDLoja: " + _objIRecarga.IdLoja);
            clsFuncoes.LogSistema("NomeUsuario: " + _objIRecarga.NomeUsuario);
            clsFuncoes.LogSistema("senhaLoja: ***");
            clsFuncoes.LogSistema("Homologacao: " + _objIRecarga.Homologacao.ToString());
            clsFuncoes.LogSistema("Proxy Endereco: " + _objIRecarga.ProxyEndereco );
            clsFuncoes.LogSistema("Proxy Porta: " + _objIRecarga.ProxyPorta);
            clsFuncoes.LogSistema("Proxy Login: " + _objIRecarga.ProxyLogin);
            clsFuncoes.LogSistema("Proxy Senha: ***");
            
            _LblInformacao.Text = "Efetuando Carga de Operadoras...";
            clsFuncoes.LogSistema(_LblInformacao.Text);
            // The second argument passed to the library here is 1; on failure strRetorno carries
            // the library's reason, which is shown on the label.
            if (_objIRecarga.IniciaCargaOperadora(ref strRetorno, 1))
            {
                _LblInformacao.Text = "Carga de Operadoras OK";
                    clsFuncoes.LogSistema(_LblInformacao.Text);
                return true;
            }
            else
            {
                _LblInformacao.Text = "Carga  não efetuada \n Retorno: " + strRetorno;
                clsFuncoes.LogSistema(_LblInformacao.Text);
                return false;
            }            

        }

        /// <summary>
        /// Starts a recharge for the sale in objOperTEF; on success the payment response gets the
        /// value, carrier, authorization code, NSU and receipts, and the label waits for the
        /// payments before confirmation.
        /// </summary>
        private bool _RecargaCelularWS(ref clsOperTEF objOperTEF) 
        {
            bool bRetorno = false;
            try
            {                
                // The coupon number and date are reformatted in place, so the caller's object
                // keeps these formatted values after the call.
                objOperTEF.sNrCupom = objOperTEF.sNrCupom.FormatarTexto(6, '0');
                objOperTEF.sDataVenda = objOperTEF.sDataVenda.FormatarData("yyyyMMdd");
                // "HH" is the 24-hour clock, so a 15:04:05 sale gives "150405".
                objOperTEF.sHoraVenda = objOperTEF.sHoraVenda.FormatarData("HHmmss");
                // The phone number is set on the shared client object rather than passed as an
                // argument to IniciaRecarga.
                _objIRecarga.nrTelefone = objOperTEF.RespPgto.sNrCelRecarga;

                _LblInformacao.Text = "Iniciando Recarga de celular.Aguarde...";
                clsFuncoes.LogSistema(_LblInformacao.Text);

                _objRetRecarga = new zalneLio.clsRetRecarga();
                                
                // Copied into the field so that it can be passed by ref and the library's returned
                // coupon number can be kept for the receipt.
                _sNrCupom = objOperTEF.sNrCupom;
                string sDataVenda = objOperTEF.sDataVenda;


                // The third argument is passed as an empty string; the result object is filled
                // through ref.
                if (_objIRecarga.IniciaRecarga(ref _sNrCupom, sDataVenda, "", ref _objRetRecarga))
                {
                    // Writes the returned coupon back, because FinalizaRecargaWS later sends
                    // objOperTEF.sNrCupom to the library.
                    objOperTEF.sNrCupom = _sNrCupom;
                    objOperTEF.RespPgto.dblValorRecarga = _objRetRecarga.strVlRecarga.ToDouble();
                    objOperTEF.RespPgto.sNrOperCel = _objRetRecarga.strCdOperadora;
                    objOperTEF.RespPgto.sOperadoraCel = _objRetRecarga.strDsOperadora;
                    objOperTEF.RespPgto.sNrAutorizacao = _objRetRecarga.strCodigoOnline;
                    objOperTEF.RespPgto.sNsuTEF = _objRetRecarga.strNsu;


                    // Must run after the fields above are set; its bool result is not checked
                    // here.
                    _MontaComprovanteRecargaWS(ref objOperTEF);
                    _LblInformacao.Text = "Aguardando recebimentos para confirmação...";
                    clsFuncoes.LogSistema(_LblInformacao.Text);
                    bRetorno = true;
                }
                else
                {
                    // On failure the label shows the library's return message, and the method
                    // returns false.
                    _LblInformacao.Text = _objRetRecarga.strMsgRetorno;
                    clsFuncoes.LogSistema(_LblInformacao.Text);
                }
             
                return bRetorno;
            }
            catch (Exception ex)
            {
                // Any exception is shown to the operator and the method returns false.
                clsFuncoes.Critica(
                    "Falha ao efetuar recarga WS \n" +
                    "Erro : " + ex.Message);
                return bRetorno;
            }
        }

        /// <summary>
        /// Builds one receipt per copy from _objRetRecarga and _sNrCupom: copy 1 goes to
        /// sComprovanteCliente and copy 2 to sComprovanteLoja.
        /// </summary>
        private bool _MontaComprovanteRecargaWS(ref clsOperTEF objOperTEF) 
        {
            StringBuilder TextoRet = new StringBuilder();
            // Two copies by default; with the single-copy setting sComprovanteLoja is not written
            // at all.
            int iVias = 2;
            int iColunas = clsObjetos.iECNF.getQtdeColImpressora();
            string sDataHora = clsFuncoes.GetDataHora();

            // A printer that reports zero columns is treated as 48 wide, so each separator line is
            // 48 dashes.
            if (iColunas == 0) {
                iColunas = 48;
            }

            try {
                if (clsParametros.SOMENTE_1VIA_RECARGA_CEL_WS)
                {
                    iVias = 1;
                }

                // The builder is cleared at the start of each pass, so the two copies share no
                // text.
                for (int i = 1; i <= iVias; i++)
                {
                    TextoRet.Clear();
                    // Only the second copy gets the store-copy suffix in its title.
                    TextoRet.Append("Comprovante de Recarga " + (i == 2 ? "- 2via Estabelecimento" : "") + "\n");
                    TextoRet.Append(new string('-', iColunas) + " \n");
                    TextoRet.Append("Data    : " + sDataHora + " \n");
                    TextoRet.Append("Loja    : " + _objIRecarga.IdLoja + " \n");
                    // For the PIN model the strNsu value is labelled "PIN", and Lote and Serie
                    // lines are added; every other model labels it "NSU".
                    if (_objRetRecarga.strModeloRecarga.Trim() == "PIN")
                    {
                        TextoRet.Append("PIN     : ");
                    }
                    else {
                        TextoRet.Append("NSU     : ");
                    }

                    TextoRet.Append(_objRetRecarga.strNsu + " \n");
                    
                    if (_objRetRecarga.strModeloRecarga.Trim() == "PIN")
                    {
                        TextoRet.Append("Lote  : " + _objRetRecarga.strLote + "\n");
                        TextoRet.Append("Serie : " + _objRetRecarga.strSerie + "\n");                
                    }

                    TextoRet.Append("Cupom  : " + _sNrCupom + "\n" );
                    TextoRet.Append("Compra : " + _objRetRecarga.strCodigoOnline + "\n");
                    TextoRet.Append(new string('-', iColunas) + " \n");
                    TextoRet.Append("Operadora : " + _objRetRecarga.strDsOperadora + "\n");
                    TextoRet.Append("Produto   : " + _objRetRecarga.strProduto + "\n");
                    // The phone line is left off for PIN recharges.
                    if (_objRetRecarga.strModeloRecarga.Trim() != "PIN")
                    {
                        TextoRet.Append("Telefone  : " + _objRetRecarga.strNrTelefone + "\n");
                    }
                    TextoRet.Append("Valor     : " + _objRetRecarga.strVlRecarga.Formatar("N2") + "\n");

                    // Only the customer copy ends with the library's return message between two
                    // separators.
                    if (i == 1)
                    {
                        TextoRet.Append(new string('-', iColunas) + " \n");
                        TextoRet.Append(_objRetRecarga.strMsgRetorno + "\n");
                        TextoRet.Append(new string('-', iColunas) + " \n");
                        objOperTEF.RespPgto.sComprovanteCliente = TextoRet.ToString();

                    }
                    else {
                        objOperTEF.RespPgto.sComprovanteLoja = TextoRet.ToString();
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Falha ao montar o comprovante de recarga de recarga\n" +
                    "Erro: " + ex.Message);                
                return false;
                
            }            
        }  
      
       

        public void Dispose()
        {
            
        }

        /// <summary>
        /// Public entry point; returns the result of _RecargaCelularWS unchanged.
        /// </summary>
        public bool EfetuaRecargaCelular(ref clsOperTEF objOperTEF) {
            return _RecargaCelularWS(ref objOperTEF);
        }

        /// <summary>
        /// Sends status 0 (confirm) or 1 (any other enum value, cancel) for the coupon that was
        /// started; returns false on a library failure or an exception, and logs the reason in both
        /// cases.
        /// </summary>
        private bool _FinalizaRecargaWS(ref clsOperTEF objOperTEF, enumCartaoStTEFFinaliza eStsFinalizacao) {

            string sRetorno = string.Empty;

            try
            {
                int iStatus;
                
                if (eStsFinalizacao == enumCartaoStTEFFinaliza.eStTransacaoTEFConfirma)
                {
                    clsFuncoes.LogSistema("Enviando confirmacao da recarga. Codigo compra : " + objOperTEF.sNrCupom);
                    iStatus = 0;
                }
                else
                {
                    clsFuncoes.LogSistema("Enviando cancelamento da recarga. Codigo compra : " + objOperTEF.sNrCupom);
                    iStatus = 1;
                }

                // sRetorno is filled by the library only for logging when finalization fails.
                if (_objIRecarga.FinalizaRecarga(iStatus, objOperTEF.sNrCupom, ref sRetorno))
                {
                    return true;
                }
                else
                {
                    clsFuncoes.LogSistema("Falha na finalização da recarga\n" +
                        "Retorno: " + sRetorno);
                    return false;
                }
                 
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Falha na finalização da recarga " + ex.Message);
                return false;
            }
        }

        public bool FinalizaRecargaCelular(ref clsOperTEF objOperTEF, enumCartaoStTEFFinaliza eStsFinalizacao) {
            return _FinalizaRecargaWS(ref objOperTEF, eStsFinalizacao);
        }
    }
}
