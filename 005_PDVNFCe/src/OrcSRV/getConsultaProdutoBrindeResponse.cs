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
    [MessageContract(WrapperName = "getConsultaProdutoBrindeResponse", WrapperNamespace = "http://web.server.orcamento.lanriren.br/", IsWrapped = true)]
    public class getConsultaProdutoBrindeResponse
    {
        [XmlElement("return", Form = XmlSchemaForm.Unqualified)]
        [MessageBodyMember(Namespace = "http://web.server.orcamento.lanriren.br/", Order = 0)]
        public resultConsulta[] @return;

        public getConsultaProdutoBrindeResponse()
        {
        }

        public getConsultaProdutoBrindeResponse(resultConsulta[] @return)
        {
            this.@return = @return;
        }
    }
}
