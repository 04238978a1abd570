using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace PDVNFCe.OrcSRV
{
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "getParametrosReqEntradaProdutosResponse", WrapperNamespace = "http://web.server.orcamento.lanriren.br/", IsWrapped = true)]
    public class getParametrosReqEntradaProdutosResponse
    {
        [XmlElement("return", Form = XmlSchemaForm.Unqualified)]
        [MessageBodyMember(Namespace = "http://web.server.orcamento.lanriren.br/", Order = 0)]
        public resultConsulta[] @return;

        public getParametrosReqEntradaProdutosResponse()
        {
        }

        public getParametrosReqEntradaProdutosResponse(resultConsulta[] @return)
        {
            this.@return = @return;
        }
    }
}
