#pragma warning disable 1591

namespace PDVNFCe.OrcSRV {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(liberacaoTransferenciaItens))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(liberacaoTransferencia))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(faturaClienteItens))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(faturaCliente))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(transfEstoque))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(faturaPagaItem))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(faturaPaga))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(rcCred))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(debitoFatura))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(debitoCompras))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(chqLancCpl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(fatura))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(autorizaVenda))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(vlrParcelamento))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(venda))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(resultadoCliente))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(produtoDesconto))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(produtoDescontoDados))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(orcCancelar))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(chamadoCliente))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(produtoMovHistorico))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(clienteCompraItens))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(clienteCompraCheque))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(clienteCompraCartao))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(clienteCompras))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(produto))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(transfEstoqueProdutos))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(instituicao))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(chamadoClienteResposta))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(lucratividade))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(semafaro))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(produtoEquivApres))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(etiquetaItens))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(etiqueta))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(valeCompra))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(clienteContinuo))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(produtoPbm))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(concorrencia))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(orcamentoServidores))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(rcVdConv))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(etiquetaProduto))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(produtoEan))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(produtoItem))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(condicaoPagamento))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(arrayCombo))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(resultadoEM))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(parAplicacao))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(acessoSistema))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(funcionario))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(consulta))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(resultConsulta))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(orcamentoTelevendas))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(orcamentoPagtoCartao))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(orcamentoConcorrencia))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(orcamentoItens))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(clienteVendaFidelidade))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(telefoneCliente))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(logradouro))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(receita))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(clienteReceita))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(orcamentoProduto))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(medico))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(usuario))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(parEmpresa))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(empresa))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(filial))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(cliente))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(regiaoCliente))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(filialVerba))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(clienteDependente))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(convenio))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(clienteOcorrencia))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(clienteOrcamento))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(orcamento))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://web.server.orcamento.lanriren.br/")]
    public class entidade : object, System.ComponentModel.INotifyPropertyChanged {
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://web.server.orcamento.lanriren.br/")]
    public class telefone : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int cdTelefoneField;
        
        private clienteTelefone[] clienteTelefoneCollectionField;
        
        private string dddTelefoneField;
        
        private string dsTelefoneField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int cdTelefone {
            get {
                return this.cdTelefoneField;
            }
            set {
                this.cdTelefoneField = value;
                this.RaisePropertyChanged("cdTelefone");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("clienteTelefoneCollection", Order=1, Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public clienteTelefone[] clienteTelefoneCollection {
            get {
                return this.clienteTelefoneCollectionField;
            }
            set {
                this.clienteTelefoneCollectionField = value;
                this.RaisePropertyChanged("clienteTelefoneCollection");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dddTelefone {
            get {
                return this.dddTelefoneField;
            }
            set {
                this.dddTelefoneField = value;
                this.RaisePropertyChanged("dddTelefone");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dsTelefone {
            get {
                return this.dsTelefoneField;
            }
            set {
                this.dsTelefoneField = value;
                this.RaisePropertyChanged("dsTelefone");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

#pragma warning restore 1591
