using System.ServiceModel;
using System.Xml.Schema;
using System.Xml.Serialization;

// Service reference of the NetPoints redemption service, from the calls in WS/clsNetPoints.cs and WS/clsWSNetPoints.cs.
namespace PDVNFCe.br.com.netpoints.webservices
{
    /// <summary>
    /// Every type, wrapper and contract below takes its namespace from this constant. Changing it
    /// changes the namespace of every element on the wire at once.
    /// </summary>
    internal static class NetPointsNs { public const string Ns = "http://webservices.netpoints.com.br/"; }

    [XmlType(Namespace = NetPointsNs.Ns)]
    public partial class Produto {
        /// <summary>
        /// Unqualified form writes the child elements without a namespace; only the enclosing type
        /// is in NetPointsNs.Ns.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public int codigoProduto { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public int quantidade { get; set; }
    }

    [XmlType(Namespace = NetPointsNs.Ns)]
    public partial class erro {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public int codigo { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string descricao { get; set; }
    }

    [XmlType(Namespace = NetPointsNs.Ns)]
    public partial class resgateProdutosRequest {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string atendente { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public long cnpj { get; set; }
        /// <summary>
        /// XmlSerializer writes cnpj only when cnpjSpecified is true; leaving it false omits the
        /// element even when cnpj holds a value. cpfSpecified and tipoTransacaoSpecified work the
        /// same way.
        /// </summary>
        [XmlIgnore] public bool cnpjSpecified { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public long cpf { get; set; }
        [XmlIgnore] public bool cpfSpecified { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string numeroPedido { get; set; }
        /// <summary>
        /// With no array wrapper, each Produto is written as its own produtosResgate element beside
        /// the other fields. A null array writes no element.
        /// </summary>
        [XmlElement("produtosResgate", Form = XmlSchemaForm.Unqualified)] public Produto[] produtosResgate { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string senha { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public int tipoTransacao { get; set; }
        [XmlIgnore] public bool tipoTransacaoSpecified { get; set; }
    }

    [XmlType(Namespace = NetPointsNs.Ns)]
    public partial class resgateProdutosResponse {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public erro erro { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string protocolo { get; set; }
    }

    [XmlType(Namespace = NetPointsNs.Ns)]
    public partial class consultaCampanhaResgateRequest {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public long cnpj { get; set; }
        [XmlIgnore] public bool cnpjSpecified { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string dataSolicitacao { get; set; }
    }

    [XmlType(Namespace = NetPointsNs.Ns)]
    public partial class consultaCampanhaResgateResponse {
    }

    [MessageContract(WrapperName = "resgatarProdutosNetpoints", WrapperNamespace = NetPointsNs.Ns, IsWrapped = true)]
    public partial class resgatarProdutosNetpoints {
        [MessageBodyMember(Namespace = NetPointsNs.Ns, Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public resgateProdutosRequest resgatarProdutosRequest;
    }

    [MessageContract(WrapperName = "resgatarProdutosNetpointsResponse", WrapperNamespace = NetPointsNs.Ns, IsWrapped = true)]
    public partial class resgatarProdutosNetpointsResponse {
        /// <summary>
        /// The element is named "return", and the @ lets the C# keyword serve as the field name.
        /// </summary>
        [MessageBodyMember(Namespace = NetPointsNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public resgateProdutosResponse @return;
    }

    [MessageContract(WrapperName = "consultarCampanhaResgate", WrapperNamespace = NetPointsNs.Ns, IsWrapped = true)]
    public partial class consultarCampanhaResgate {
        [MessageBodyMember(Namespace = NetPointsNs.Ns, Order = 0), XmlElement(Form = XmlSchemaForm.Unqualified)] public consultaCampanhaResgateRequest consultaCampanhaResgateRequest;
    }

    [MessageContract(WrapperName = "consultarCampanhaResgateResponse", WrapperNamespace = NetPointsNs.Ns, IsWrapped = true)]
    public partial class consultarCampanhaResgateResponse {
        [MessageBodyMember(Namespace = NetPointsNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public consultaCampanhaResgateResponse @return;
    }

    [ServiceContract(Namespace = NetPointsNs.Ns, ConfigurationName = "ResgateProdutosMarisaServiceEndpoint")]
    public interface ResgateProdutosMarisaServiceEndpoint {
        /// <summary>
        /// An empty Action sends an empty SOAPAction header, and "*" accepts a reply carrying any
        /// action.
        /// </summary>
        [OperationContract(Action = "", ReplyAction = "*"), XmlSerializerFormat(SupportFaults = true)]
        resgatarProdutosNetpointsResponse resgatarProdutosNetpoints(resgatarProdutosNetpoints request);

        [OperationContract(Action = "", ReplyAction = "*"), XmlSerializerFormat(SupportFaults = true)]
        consultarCampanhaResgateResponse consultarCampanhaResgate(consultarCampanhaResgate request);
    }

    public partial class ResgateProdutosMarisaServiceEndpointClient : ClientBase<ResgateProdutosMarisaServiceEndpoint>, ResgateProdutosMarisaServiceEndpoint {
        // The binding is the plain SOAP 1.1 one (no app.config entry); the address comes from URL_WS_NETPOINTS.
        public ResgateProdutosMarisaServiceEndpointClient(string endpointConfigurationName, string remoteAddress) :
                base(new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue }, new EndpointAddress(remoteAddress)) {
        }

        resgatarProdutosNetpointsResponse ResgateProdutosMarisaServiceEndpoint.resgatarProdutosNetpoints(resgatarProdutosNetpoints request) {
            return base.Channel.resgatarProdutosNetpoints(request);
        }

        /// <summary>
        /// Wraps the request in the message contract and unwraps the "return" element, so callers
        /// deal only with the inner request and response types.
        /// </summary>
        public resgateProdutosResponse resgatarProdutosNetpoints(resgateProdutosRequest resgatarProdutosRequest) {
            resgatarProdutosNetpoints inValue = new resgatarProdutosNetpoints();
            inValue.resgatarProdutosRequest = resgatarProdutosRequest;
            return ((ResgateProdutosMarisaServiceEndpoint)(this)).resgatarProdutosNetpoints(inValue).@return;
        }

        consultarCampanhaResgateResponse ResgateProdutosMarisaServiceEndpoint.consultarCampanhaResgate(consultarCampanhaResgate request) {
            return base.Channel.consultarCampanhaResgate(request);
        }

        public consultaCampanhaResgateResponse consultarCampanhaResgate(consultaCampanhaResgateRequest consultaCampanhaResgateRequest) {
            consultarCampanhaResgate inValue = new consultarCampanhaResgate();
            inValue.consultaCampanhaResgateRequest = consultaCampanhaResgateRequest;
            return ((ResgateProdutosMarisaServiceEndpoint)(this)).consultarCampanhaResgate(inValue).@return;
        }
    }
}
