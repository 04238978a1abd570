using System;
using System.IO;
using System.Net;
using System.Security;
using System.Xml;

using PDVNFCe.Basicos;
using PDVNFCe.Objetos;

namespace PDVNFCe.WS
{
    // Zoombox cards are kept in the Marka card fields (nr_cartao_marka), so the service is reached
    // through the Marka card URL and login.
    public class clsZoombox
    {
        /// <summary>
        /// Built once in the constructor, so login parameters changed later are not picked up by
        /// this instance.
        /// </summary>
        private readonly string strDadosLogin;

        public clsZoombox()
        {
            strDadosLogin = "<login>" + SecurityElement.Escape(clsParametros.ID_LOGIN_MARKA) + "</login>"
                          + "<senha>" + SecurityElement.Escape(clsParametros.SENHA_LOGIN_MARKA) + "</senha>"
                          + "<idloja>" + SecurityElement.Escape(clsParametros.ID_FILIAL_MARKA) + "</idloja>";
        }

        public string ConsultaSaldoPorSoap(string strNrCartao)
        {
            try
            {
                XmlNode retorno = EnviaWS("ConsultaSaldo", "<cartao>" + SecurityElement.Escape(strNrCartao) + "</cartao>");
                // A missing return node and any failure both give "0", the same as a zero balance.
                return retorno == null ? "0" : retorno.InnerText.Trim();
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Falha ao consultar saldo Zoombox: " + ex.Message);
                return "0";
            }
        }

        public bool DebitaCreditoSoap(string strNrCartao, string strValor, string strCdUsu)
        {
            try
            {
                XmlNode retorno = EnviaWS("DebitaCredito", "<cartao>" + SecurityElement.Escape(strNrCartao) + "</cartao><valor>"
                    + SecurityElement.Escape(strValor) + "</valor><usuario>" + SecurityElement.Escape(strCdUsu) + "</usuario>");
                // Only a trimmed "OK", in any case, counts as a successful debit; a missing node
                // or any other text returns false.
                return retorno != null && retorno.InnerText.Trim().ToUpper() == "OK";
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Falha ao debitar saldo Zoombox: " + ex.Message);
                return false;
            }
        }

        private XmlNode EnviaWS(string strAction, string strCorpo)
        {
            string endpoint = clsParametros.URL_CARTAO_MARKA;
            // The operation element sets urn:fidelidade as its default namespace, so the card
            // fields and dadosLogin inherit it. The login block always goes after the parameters.
            string envelope = "<Envelope xmlns=\"http://schemas.xmlsoap.org/soap/envelope/\"><Body><" + strAction + " xmlns=\"urn:fidelidade\">"
                            + strCorpo + "<dadosLogin>" + strDadosLogin + "</dadosLogin></" + strAction + "></Body></Envelope>";

            var request = (HttpWebRequest)WebRequest.Create(endpoint);
            request.ContentType = "text/xml;charset=\"utf-8\"";
            request.Accept = "text/xml";
            request.Method = "POST";
            // The action is the URL without "?wsdl", plus "/" and the operation, so "x/ws?wsdl"
            // gives "x/ws/ConsultaSaldo".
            request.Headers.Add("SOAPAction", endpoint.Replace("?wsdl", "") + "/" + strAction);

            // The writer is disposed before GetResponse so the whole envelope is flushed. No
            // timeout is set, so the request library's default applies.
            using (var writer = new StreamWriter(request.GetRequestStream()))
                writer.Write(envelope);

            var doc = new XmlDocument();
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
                doc.LoadXml(reader.ReadToEnd());

            // Takes the first element named return anywhere in the answer, in any namespace,
            // without checking for a SOAP fault.
            return doc.SelectSingleNode("//*[local-name()='return']");
        }
    }
}
