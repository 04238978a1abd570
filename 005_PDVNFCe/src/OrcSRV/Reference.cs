/*
 * Defines three wrapped response message contracts for a SOAP service, each carrying a single
 * array in its body. When a reply arrives, the message layer matches the wrapper element named in
 * MessageContractAttribute and deserializes its one unqualified child element "return" into the
 * public field. Callers then read the result straight from that field.
 */
namespace PDVNFCe.OrcSRV {
    /// <remarks/>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="getCondicaoPagamentoResponse", WrapperNamespace="http://web.server.orcamento.lanriren.br/", IsWrapped=true)]
    public partial class getCondicaoPagamentoResponse {
        
        /// <summary>
        /// The @ prefix is needed because return is a C# keyword; XmlElementAttribute maps the
        /// field to the unqualified "return" element, and Order=0 makes it the first and only body
        /// member. It stays null unless the serializer or a constructor assigns it.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://web.server.orcamento.lanriren.br/", Order=0)]
        [global::System.Xml.Serialization.XmlElementAttribute("return", Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PDVNFCe.OrcSRV.condicaoPagamento[] @return;
        
        /// <summary>
        /// The parameterless constructor lets the serializer create the object before filling the
        /// field.
        /// </summary>
        public getCondicaoPagamentoResponse() {
        }
        
        /// <summary>
        /// Stores the given array reference as is, with no copy or null check.
        /// </summary>
        public getCondicaoPagamentoResponse(PDVNFCe.OrcSRV.condicaoPagamento[] @return) {
            this.@return = @return;
        }
    }
    
    /// <remarks/>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="getProdutoDescontoResponse", WrapperNamespace="http://web.server.orcamento.lanriren.br/", IsWrapped=true)]
    public partial class getProdutoDescontoResponse {
        
        /// <summary>
        /// Same mapping as in getCondicaoPagamentoResponse, but holding produtoDesconto items.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://web.server.orcamento.lanriren.br/", Order=0)]
        [global::System.Xml.Serialization.XmlElementAttribute("return", Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PDVNFCe.OrcSRV.produtoDesconto[] @return;
        
        public getProdutoDescontoResponse() {
        }
        
        /// <summary>
        /// Keeps the caller's array reference; null is accepted.
        /// </summary>
        public getProdutoDescontoResponse(PDVNFCe.OrcSRV.produtoDesconto[] @return) {
            this.@return = @return;
        }
    }
    
    /// <remarks/>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="getComboTipoCartaoResponse", WrapperNamespace="http://web.server.orcamento.lanriren.br/", IsWrapped=true)]
    public partial class getComboTipoCartaoResponse {
        
        /// <summary>
        /// Holds arrayCombo items under the same "return" element and namespace as the other two
        /// responses.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://web.server.orcamento.lanriren.br/", Order=0)]
        [global::System.Xml.Serialization.XmlElementAttribute("return", Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PDVNFCe.OrcSRV.arrayCombo[] @return;
        
        public getComboTipoCartaoResponse() {
        }
        
        /// <summary>
        /// Like the other constructors, assigns the array directly, so later changes to that array
        /// show through this message.
        /// </summary>
        public getComboTipoCartaoResponse(PDVNFCe.OrcSRV.arrayCombo[] @return) {
            this.@return = @return;
        }
    }
}
