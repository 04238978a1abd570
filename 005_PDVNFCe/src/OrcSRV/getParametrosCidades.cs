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
    [MessageContract(WrapperName = "getParametrosCidades", WrapperNamespace = "http://web.server.orcamento.lanriren.br/", IsWrapped = true)]
    public class getParametrosCidades
    {
        [XmlElement("arg0", Form = XmlSchemaForm.Unqualified)]
        [MessageBodyMember(Namespace = "http://web.server.orcamento.lanriren.br/", Order = 0)]
        public paramConsulta[] arg0;

        public getParametrosCidades()
        {
        }

        public getParametrosCidades(paramConsulta[] arg0)
        {
            this.arg0 = arg0;
        }
    }
}
