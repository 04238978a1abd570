/*
 * Wraps a generated SOAP client so COM callers can confirm an authorization and confirm receipt of
 * the medicines dispensed under it. Each call copies plain caller objects onto the service's DTOs,
 * turns on the TLS 1.0, 1.1 and 1.2 flags for the whole process, invokes the service and maps the
 * reply back. Any exception becomes a result with code "999" instead of being thrown. Medicines
 * build up in a per-instance list through addmedicamento; only confirmarRecebimento reads it, and
 * it stays filled until clearmedicamento is called.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DralaRen
{
  
    public static class ExtensionMethods
    {
        /// <summary>
        /// Returns the last intLen characters. A null string gives "", and an intLen longer than
        /// the string gives the whole string. For example, Right("svc?wsdl", 5) gives "?wsdl".
        /// </summary>
        public static string Right(this string strTexto, int intLen)
        {
            if (strTexto == null)
            {
                return "";
            }
            if (intLen > strTexto.Length)
            {
                return strTexto;
            }
            return strTexto.Substring(strTexto.Length - intLen, intLen);
        }
    } 

    [ClassInterface(ClassInterfaceType.None)]
    public class DralaRen : IDralaRen
    {
        /// <summary>
        /// One proxy instance is shared by both service calls, so the URL and timeout set on it
        /// apply to each of them.
        /// </summary>
        private global::DralaRen.WSFarmaPop.ServicoSolicitacaoWSService WSFarmPop;
        /// <summary>
        /// Sent in full by every confirmarRecebimento call until clearmedicamento replaces it.
        /// </summary>
        private List<Medicamento> lsMedicamento;
        public DralaRen()
        {
            lsMedicamento = new List<Medicamento>();
            this.WSFarmPop = new global::DralaRen.WSFarmaPop.ServicoSolicitacaoWSService();
            // The timeout is in milliseconds, so 300000 is five minutes.
            this.WSFarmPop.Timeout = 300000;
        }

        public void SetaUrlFarmaciaPopular(string strUrl)
        {
            if (strUrl.Trim() == "")
            {
                strUrl = "https://farmaciapopular-autorizador.saude.gov.br/farmaciapopular-autorizador/services/ServicoSolicitacaoWS?wsdl";
            }

            if (strUrl.Length > 0)
            {
                if (ExtensionMethods.Right(strUrl, 5).ToLower() != "?wsdl")

                {
                    strUrl = strUrl + "?wsdl";
                }
            }
            this.WSFarmPop.Url = strUrl;
        }



        /// <summary>
        /// Sends the pharmacy and seller credentials with the authorization number, fiscal coupon
        /// number and request code. The service's inAutorizacaoSolicitacao comes back as cdCodigo.
        /// The medicine list is not used here.
        /// </summary>
        public RetornoConfirmacao ConfirmarAutorizacao(Solicitacao solicitacao, Usuario usuario)
        {
            global::DralaRen.WSFarmaPop.ConfirmacaoAutorizacaoDTO WSRetorno = new global::DralaRen.WSFarmaPop.ConfirmacaoAutorizacaoDTO();
            RetornoConfirmacao Retorno = new RetornoConfirmacao();

            try
            {
                global::DralaRen.WSFarmaPop.ConfirmacaoDTO WSConfirmacao = new global::DralaRen.WSFarmaPop.ConfirmacaoDTO();
                global::DralaRen.WSFarmaPop.UsuarioFarmaciaDTO WSUsuario = new global::DralaRen.WSFarmaPop.UsuarioFarmaciaDTO();
                WSUsuario.usuarioFarmacia = usuario.usuarioFarmacia;
                WSUsuario.senhaFarmacia = usuario.senhaFarmacia;
                WSUsuario.usuarioVendedor = usuario.usuarioVendedor;
                WSUsuario.senhaVendedor = usuario.senhaVendedor;
                WSConfirmacao.nuAutorizacao = solicitacao.nuAutorizacao;
                WSConfirmacao.nuCupomFiscal = solicitacao.nuCupomFiscal;
                WSConfirmacao.coSolicitacaoFarmacia = solicitacao.coSolicitacaoFarmacia;

                // This sets a process-wide value, so it also affects every other
                // ServicePointManager connection in the host process.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
                WSRetorno = WSFarmPop.confirmarAutorizacao(WSConfirmacao, WSUsuario);
                Retorno.cdCodigo = WSRetorno.inAutorizacaoSolicitacao;
                Retorno.statusConfirmacao = WSRetorno.statusConfirmacao;
                Retorno.descMensagemErro = WSRetorno.descMensagemErro;
                return  Retorno;
            }
            catch(Exception ex)
            {
                // On failure, the message puts the exception text first, then whatever
                // descMensagemErro already held. That is still empty if the failure came before
                // the reply was mapped.
                Retorno.cdCodigo = "999";
                Retorno.descMensagemErro = "Erro: " + ex.Message + System.Environment.NewLine + "Retorno: " + Retorno.descMensagemErro;
                return Retorno;
            } 
        }
        /// <summary>
        /// Replaces the list rather than emptying it in place. Call this before building a new
        /// receipt, because sending does not reset the list.
        /// </summary>
        public void clearmedicamento()
        {
            lsMedicamento = new List<Medicamento>();
        }
        public void addmedicamento(Medicamento medicamento)
        {
            lsMedicamento.Add(medicamento);
        }

        /// <summary>
        /// Each Medicamento becomes one MedicamentoDTO in list order, carrying barcode, quantity
        /// and both prices. dsUnidApresentacao is not sent, and the int quantity is widened to
        /// double.
        /// </summary>
        public RetornoRecebimento confirmarRecebimento( Usuario usuario,Recebimento recebimento)
        {
            global::DralaRen.WSFarmaPop.ConfirmacaoRecebimentoDTO WSRetorno = new global::DralaRen.WSFarmaPop.ConfirmacaoRecebimentoDTO();
            RetornoRecebimento Retorno = new RetornoRecebimento();

            try
            {

                global::DralaRen.WSFarmaPop.RecebimentoDTO WSRecebimento = new global::DralaRen.WSFarmaPop.RecebimentoDTO();

                global::DralaRen.WSFarmaPop.UsuarioFarmaciaDTO WSUsuario = new global::DralaRen.WSFarmaPop.UsuarioFarmaciaDTO();

                // The array is sized from the current list count, so an empty list sends a
                // zero-length array.
                global::DralaRen.WSFarmaPop.MedicamentoDTO[] WSMedicamentos = new global::DralaRen.WSFarmaPop.MedicamentoDTO[lsMedicamento.Count];

                WSUsuario.usuarioFarmacia = usuario.usuarioFarmacia;
                WSUsuario.senhaFarmacia = usuario.senhaFarmacia;
                WSUsuario.usuarioVendedor = usuario.usuarioVendedor;
                WSUsuario.senhaVendedor = usuario.senhaVendedor;

                int intCont =0;
               foreach(Medicamento med in lsMedicamento)
                {
                    WSMedicamentos[intCont] = new global::DralaRen.WSFarmaPop.MedicamentoDTO();
                    WSMedicamentos[intCont].coCodigoBarra = med.coCodigoBarra;
                    WSMedicamentos[intCont].qtAutorizada = med.qtAutorizada;
                    WSMedicamentos[intCont].vlPrecoSubsidiadoMS = med.vlPrecoSubsidiadoMS;
                    WSMedicamentos[intCont].vlPrecoSubsidiadoPaciente = med.vlPrecoSubsidiadoPaciente;
                    intCont = intCont + 1;
                }



                WSRecebimento.nuAutorizacao = recebimento.nuAutorizacao;
                WSRecebimento.nuCupomFiscal = recebimento.nuCupomFiscal;
                WSRecebimento.arrMedicamentoDTO  = WSMedicamentos;

                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
                WSRetorno = WSFarmPop.confirmarRecebimento(WSRecebimento, WSUsuario);

                Retorno.codigoRetorno = WSRetorno.codigoRetorno;
                Retorno.mensagemRetorno = WSRetorno.mensagemRetorno;
                Retorno.statusRecebimento = WSRetorno.statusRecebimento;
                Retorno.CupomVinculado = WSRetorno.cupomVinculado;

                return Retorno;
            }
            catch (Exception ex)
            {
                Retorno.codigoRetorno = "999";
                // WSRetorno.mensagemRetorno holds the service's text only if confirmarRecebimento
                // returned before the failure. Otherwise it is the value of the DTO created at the
                // top of the method.
                Retorno.mensagemRetorno = "Erro: " + ex.Message + System.Environment.NewLine + "Retorno: " + WSRetorno.mensagemRetorno;
                return Retorno;
            }
        }
    }
}
