using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Security;
using System.Text;
using System.Xml;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using PDVNFCe.br.com.fidelize.www;

namespace PDVNFCe.WS
{
    /// <summary>
    /// Cliente SOAP (rpc, urn:fidelize) do convênio Fidelize. Os métodos ...RetornaXml devolvem o
    /// elemento de retorno da operação como texto XML.
    /// </summary>
    public class ConvenioFidelizeWS
    {
        /// <summary>
        /// Bound to the fid prefix in the envelope, so only the operation element is in this
        /// namespace; the token and parameter elements carry no prefix and sit in no namespace.
        /// </summary>
        private const string NS_FIDELIZE = "urn:fidelize";
        /// <summary>
        /// Empty until EfetuaLogin succeeds, and Chama sends it on every call, including the login
        /// call itself. After a failed login it keeps whatever value it had before.
        /// </summary>
        private string token = string.Empty;

        /// <summary>
        /// Sent as its number through GetHashCode, which for an int-based enum is the value itself
        /// (aVistaConv goes out as 2). Renumbering changes what the service receives.
        /// </summary>
        public enum enumFlagRececimentoFidelize
        {
            creditoConv = 1,
            aVistaConv = 2
        }

        /// <summary>
        /// Sent as its number in the forma element (cartao goes out as 5), so these values must
        /// stay as they are.
        /// </summary>
        public enum enumFormasDePagamentoFidelize
        {
            dinheiro = 1,
            cheque = 2,
            convenio = 3,
            devolucao = 4,
            cartao = 5,
            outros = 6
        }

        /// <summary>
        /// LeDados fills these by matching each property name to a child element with exactly that
        /// name, case included. Renaming a property stops it being read.
        /// </summary>
        public class Usuario
        {
            public string cd_status { get; set; }
            public string ds_cliente { get; set; }
            public string cartao_titular { get; set; }
            public string cod_conveniada { get; set; }
            public string conveniada { get; set; }
        }

        /// <summary>
        /// EscreveDados writes each property as an element named after it. Null properties are left
        /// out and values are sent as the given text.
        /// </summary>
        public class DadosConfirmacaoProduto
        {
            public string CodProduto { get; set; }
            public string VlrFinalProd { get; set; }
            public string VlrDescFinalProd { get; set; }
        }

        /// <summary>
        /// ValorPagamento goes out exactly as given, escaped but not reformatted, so the caller
        /// decides the decimal separator.
        /// </summary>
        public class DadosDaFormaDePamento
        {
            public enumFormasDePagamentoFidelize Identificador { get; set; }
            public string ValorPagamento { get; set; }
        }

        /// <summary>
        /// Cartões do último CPF consultado em VerificaStatusUsuario.
        /// </summary>
        public List<Usuario> DadosUsuario { get; private set; }

        /// <summary>
        /// A failure is only logged and never thrown, so a caller cannot tell from this call
        /// whether the token was renewed.
        /// </summary>
        public void EfetuaLogin()
        {
            try
            {
                // The token is the whole text of the returned element.
                token = Chama("login", "<convenio>" + Texto(clsParametros.FIDELIZE_COD_CONVENIO) + "</convenio>" +
                                       "<conveniado>" + Texto(clsParametros.FIDELIZE_COD_CONVENIADO) + "</conveniado>").InnerText;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro no login Fidelize. \n" + ex.Message, false, false);
            }
        }

        /// <summary>
        /// Lê os cartões do CPF; false quando o CPF não tem cartão no convênio.
        /// </summary>
        public bool VerificaStatusUsuario(string cpf)
        {
            // Exceptions from the call propagate. DadosUsuario is only replaced once the call has
            // succeeded, so a failed call leaves the previous list in place.
            XmlElement retorno = Chama("verificaStatusUsuario", "<cpf>" + Texto(cpf) + "</cpf>");

            DadosUsuario = new List<Usuario>();
            // Only element children become cards; text or comment nodes are skipped.
            foreach (XmlNode item in retorno.ChildNodes)
            {
                if (item is XmlElement elemento)
                    DadosUsuario.Add(LeDados<Usuario>(elemento));
            }
            return DadosUsuario.Count > 0;
        }

        /// <summary>
        /// Null quando o serviço não devolve os dados do cliente.
        /// </summary>
        public TDados_cliente ConsultaDadosComplementaresCliente(string cartao, string codConvenio)
        {
            try
            {
                // TDados_cliente needs a parameterless constructor. Its array properties are never
                // filled, and missing elements leave their defaults.
                return LeDados<TDados_cliente>(Chama("consultaDadosCliente", "<cartao>" + Texto(cartao) + "</cartao><convenio>" + Texto(codConvenio) + "</convenio>"));
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro ConsultaDadosComplementaresCliente Fidelize. \n" + ex.Message, false, false);
                return null;
            }
        }

        /// <summary>
        /// Exceptions from the call propagate. Only a trimmed "1" or "true" (any case) means the
        /// password was accepted; everything else returns false.
        /// </summary>
        public bool VerificaSenhaUsuario(string cpf, string senha, string codConvenio, string numeroCartao)
        {
            XmlElement retorno = Chama("verificaSenhaUsuario", "<cpf>" + Texto(cpf) + "</cpf><senha>" + Texto(senha) + "</senha>" +
                                       "<convenio>" + Texto(codConvenio) + "</convenio><cartao>" + Texto(numeroCartao) + "</cartao>");
            return retorno.InnerText.Trim() == "1" || retorno.InnerText.Trim().ToLower() == "true";
        }

        /// <summary>
        /// produtos must not be null; an empty list sends an empty produtos element. The floats go
        /// out with two decimals and a point, so 1234.5f is sent as "1234.50".
        /// </summary>
        public string EnviarDadosPreVendaRetornaXml(string cartao, string codConvenio, string codVenda, int qtProdutos, int qtItens,
            float valorLiquido, float valorBruto, int qtParcelas, enumFlagRececimentoFidelize flagRecebimento, float valorAVista,
            string dataVenda, List<TDados_prod> produtos)
        {
            StringBuilder corpo = new StringBuilder();
            corpo.Append("<cartao>" + Texto(cartao) + "</cartao><convenio>" + Texto(codConvenio) + "</convenio>");
            corpo.Append("<venda>" + Texto(codVenda) + "</venda><qt_produtos>" + qtProdutos + "</qt_produtos><qt_itens>" + qtItens + "</qt_itens>");
            corpo.Append("<valor_liquido>" + Numero(valorLiquido) + "</valor_liquido><valor_bruto>" + Numero(valorBruto) + "</valor_bruto>");
            // The enum goes out as its number, so aVistaConv is sent as 2.
            corpo.Append("<parcelas>" + qtParcelas + "</parcelas><flag_recebimento>" + flagRecebimento.GetHashCode() + "</flag_recebimento>");
            corpo.Append("<valor_a_vista>" + Numero(valorAVista) + "</valor_a_vista><data>" + Texto(dataVenda) + "</data><produtos>");
            foreach (TDados_prod produto in produtos)
                corpo.Append("<item>" + EscreveDados(produto) + "</item>");
            corpo.Append("</produtos>");

            // Returns the whole returned element as text, tags included.
            return Chama("enviaPreVenda", corpo.ToString()).OuterXml;
        }

        public string ConfirmarVendaRetornaXml(string nrCupom, string liberacao, string dataVenda, string caixa,
            List<DadosConfirmacaoProduto> produtos, List<DadosDaFormaDePamento> pagamentos)
        {
            StringBuilder corpo = new StringBuilder();
            corpo.Append("<cupom>" + Texto(nrCupom) + "</cupom><liberacao>" + Texto(liberacao) + "</liberacao>");
            corpo.Append("<data>" + Texto(dataVenda) + "</data><caixa>" + Texto(caixa) + "</caixa><produtos>");
            foreach (DadosConfirmacaoProduto produto in produtos)
                corpo.Append("<item>" + EscreveDados(produto) + "</item>");
            corpo.Append("</produtos><pagamentos>");
            foreach (DadosDaFormaDePamento pagamento in pagamentos)
                corpo.Append("<item><forma>" + pagamento.Identificador.GetHashCode() + "</forma><valor>" + Texto(pagamento.ValorPagamento) + "</valor></item>");
            corpo.Append("</pagamentos>");

            return Chama("confirmaVenda", corpo.ToString()).OuterXml;
        }

        /// <summary>
        /// Vazio quando o serviço não encontra a venda da liberação.
        /// </summary>
        public string CancelaVendaRetornaXml(string liberacao)
        {
            XmlElement retorno = Chama("cancelaVenda", "<liberacao>" + Texto(liberacao) + "</liberacao>");
            // A text-only child also counts as content; only an element with no children at all
            // gives the empty string.
            return retorno.HasChildNodes ? retorno.OuterXml : string.Empty;
        }

        /// <summary>
        /// Envia a operação e devolve o primeiro elemento da resposta; uma falha SOAP vira exceção.
        /// </summary>
        private XmlElement Chama(string operacao, string parametros)
        {
            // parametros is inserted as it is, so callers must escape values first, as every
            // caller here does through Texto.
            string envelope = "<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:fid=\"" + NS_FIDELIZE + "\">" +
                              "<soapenv:Body><fid:" + operacao + "><token>" + Texto(token) + "</token>" + parametros +
                              "</fid:" + operacao + "></soapenv:Body></soapenv:Envelope>";

            // The SOAP overload returns the body of an HTTP error answer instead of throwing, so a
            // fault sent with status 500 still reaches the parsing below. The timeout is 30
            // seconds.
            string resposta = WebServiceUtils.CallWebService(clsParametros.FIDELIZE_URL, envelope, enumPlataformaSO.Windows, 30000);

            XmlDocument xml = new XmlDocument();
            xml.LoadXml(resposta);
            // Body is matched by local name and the SOAP 1.1 namespace, whatever prefix the server
            // uses. If it is missing, corpo is null and the check below throws with the raw
            // answer.
            XmlElement corpo = (XmlElement)xml.GetElementsByTagName("Body", "http://schemas.xmlsoap.org/soap/envelope/")[0];
            // LoadXml with default settings drops whitespace-only nodes, so the first child is
            // normally the operation response element.
            XmlElement resultado = corpo?.FirstChild as XmlElement;

            // The message holds the Fault text, which includes faultcode and faultstring run
            // together.
            if (resultado == null || resultado.LocalName == "Fault")
                throw new Exception("Fidelize " + operacao + ": " + (resultado?.InnerText ?? resposta));

            // Unwraps one level to the return part. When the response element holds plain text
            // instead of a child element, the response element itself is returned, so InnerText
            // still gives the value.
            return resultado.FirstChild as XmlElement ?? resultado;
        }

        /// <summary>
        /// Each property gets the text of the child element with the same name, converted with the
        /// invariant culture, so "1.5" becomes 1.5 for a double. Text that cannot be converted
        /// throws a FormatException.
        /// </summary>
        private static T LeDados<T>(XmlElement elemento) where T : new()
        {
            T dados = new T();
            foreach (PropertyInfo propriedade in typeof(T).GetProperties())
            {
                // The indexer returns the first child element whose qualified name matches, so a
                // prefixed child would not match.
                XmlElement valor = elemento[propriedade.Name];
                if (valor != null && !propriedade.PropertyType.IsArray)
                    propriedade.SetValue(dados, Convert.ChangeType(valor.InnerText, propriedade.PropertyType, CultureInfo.InvariantCulture));
            }
            return dados;
        }

        /// <summary>
        /// Null properties are omitted. GetProperties does not guarantee any order, so the element
        /// order is not fixed by this code.
        /// </summary>
        private static string EscreveDados(object dados)
        {
            StringBuilder xml = new StringBuilder();
            foreach (PropertyInfo propriedade in dados.GetType().GetProperties())
            {
                object valor = propriedade.GetValue(dados);
                if (valor != null)
                    xml.Append("<" + propriedade.Name + ">" + Texto(Convert.ToString(valor, CultureInfo.InvariantCulture)) + "</" + propriedade.Name + ">");
            }
            return xml.ToString();
        }

        private static string Numero(float valor)
        {
            // Always two decimals with a point and no grouping, so 3.5f becomes "3.50".
            return valor.ToString("0.00", CultureInfo.InvariantCulture);
        }

        private static string Texto(string valor)
        {
            // Escapes < > & " and ', so values cannot open tags. Null becomes an empty element.
            return SecurityElement.Escape(valor ?? string.Empty);
        }
    }
}
