/*
 * Five XML-serializable data classes: logradouro, liberacaoTransferencia with its
 * liberacaoTransferenciaItens lines, and faturaCliente with its faturaClienteItens lines.
 * XmlSerializer maps them to and from XML in the namespace named on each type. Every class derives
 * from entidade and keeps each value in a private backing field. Each setter stores the value and
 * then passes the property's own name to RaisePropertyChanged. The two parent classes hold their
 * lines as arrays, which are serialized as repeated child elements. No class computes, validates
 * or converts any value.
 */
namespace PDVNFCe.OrcSRV {
    /// <summary>
    /// Serializable lets runtime serialization copy the private fields directly.
    /// DebuggerStepThrough makes the debugger step over these trivial accessors. XmlType places the
    /// type in the service namespace. The same five attributes, with the same namespace, head every
    /// class in this file, so changing the namespace means editing each class.
    /// </summary>
    [global::System.SerializableAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://web.server.orcamento.lanriren.br/")]
    public class logradouro : entidade {
        
        /// <summary>
        /// The backing fields are the only storage. XmlSerializer reads and writes them through the
        /// public properties, while Serializable-based runtime serialization copies the fields
        /// themselves by name, so renaming a field affects that format even when the property name
        /// stays the same.
        /// </summary>
        private string bairroField;
        
        /// <summary>
        /// Int members have no Specified companion, so XmlSerializer always writes them. An unset
        /// one goes out as 0, and a reader cannot tell it apart from a real 0.
        /// </summary>
        private int cdCidLograField;
        
        private string cdCidadeField;
        
        private string cdClienteField;
        
        private int cdEmpField;
        
        private int cdLograField;
        
        private string cepField;
        
        private string cidadeField;
        
        private string complementoField;
        
        private string dsCidLograField;
        
        private string dsLograField;
        
        private string dsTpLograField;
        
        private string numeroField;
        
        private string pontoReferenciaField;
        
        private int tipoEnderecoField;
        
        private string ufField;
        
        /// <summary>
        /// With no name given, the element name is the property name, so renaming bairro changes
        /// the XML element. Form Unqualified writes the child element without the type's namespace.
        /// A null string is left out of the output entirely, while an empty string is written as an
        /// empty element.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string bairro {
            get {
                return this.bairroField;
            }
            set {
                this.bairroField = value;
                // The field is stored before RaisePropertyChanged runs, so a handler that reads
                // bairro back sees the new value. There is no comparison with the old value, so
                // assigning the same value again still raises the notification.
                this.RaisePropertyChanged("bairro");
            }
        }
        
        /// <summary>
        /// The Order values in this class run from 0 to 15 with no gap and follow ordinal
        /// alphabetical order, where uppercase sorts before lowercase. That is why cdCidLogra at 1
        /// precedes cdCidade at 2. Once any member has an Order, XmlSerializer requires one on
        /// every serialized member, so a new property without Order makes building the serializer
        /// fail.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public int cdCidLogra {
            get {
                return this.cdCidLograField;
            }
            set {
                this.cdCidLograField = value;
                // The string must match the property name exactly. If the property is renamed and
                // this literal is not, listeners are notified under the old name.
                this.RaisePropertyChanged("cdCidLogra");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public string cdCidade {
            get {
                return this.cdCidadeField;
            }
            set {
                this.cdCidadeField = value;
                this.RaisePropertyChanged("cdCidade");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public string cdCliente {
            get {
                return this.cdClienteField;
            }
            set {
                this.cdClienteField = value;
                this.RaisePropertyChanged("cdCliente");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=4)]
        public int cdEmp {
            get {
                return this.cdEmpField;
            }
            set {
                this.cdEmpField = value;
                this.RaisePropertyChanged("cdEmp");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=5)]
        public int cdLogra {
            get {
                return this.cdLograField;
            }
            set {
                this.cdLograField = value;
                this.RaisePropertyChanged("cdLogra");
            }
        }
        
        /// <summary>
        /// Like every string member here, cep has no length or format check; whatever is assigned
        /// is stored and written as it is.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=6)]
        public string cep {
            get {
                return this.cepField;
            }
            set {
                this.cepField = value;
                this.RaisePropertyChanged("cep");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=7)]
        public string cidade {
            get {
                return this.cidadeField;
            }
            set {
                this.cidadeField = value;
                this.RaisePropertyChanged("cidade");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=8)]
        public string complemento {
            get {
                return this.complementoField;
            }
            set {
                this.complementoField = value;
                this.RaisePropertyChanged("complemento");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=9)]
        public string dsCidLogra {
            get {
                return this.dsCidLograField;
            }
            set {
                this.dsCidLograField = value;
                this.RaisePropertyChanged("dsCidLogra");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=10)]
        public string dsLogra {
            get {
                return this.dsLograField;
            }
            set {
                this.dsLograField = value;
                this.RaisePropertyChanged("dsLogra");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=11)]
        public string dsTpLogra {
            get {
                return this.dsTpLograField;
            }
            set {
                this.dsTpLograField = value;
                this.RaisePropertyChanged("dsTpLogra");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=12)]
        public string numero {
            get {
                return this.numeroField;
            }
            set {
                this.numeroField = value;
                this.RaisePropertyChanged("numero");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=13)]
        public string pontoReferencia {
            get {
                return this.pontoReferenciaField;
            }
            set {
                this.pontoReferenciaField = value;
                this.RaisePropertyChanged("pontoReferencia");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=14)]
        public int tipoEndereco {
            get {
                return this.tipoEnderecoField;
            }
            set {
                this.tipoEnderecoField = value;
                this.RaisePropertyChanged("tipoEndereco");
            }
        }
        
        /// <summary>
        /// uf carries the last Order, 15, so its element closes each logradouro in the XML.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=15)]
        public string uf {
            get {
                return this.ufField;
            }
            set {
                this.ufField = value;
                this.RaisePropertyChanged("uf");
            }
        }
    }
    
    /// <summary>
    /// These are the lines of a liberacaoTransferencia, serialized inside the parent's repeated
    /// itens elements. They repeat the cdEmp, cdFilial and cdReq names of the parent, but nothing
    /// in this code copies, links or checks those values against the parent.
    /// </summary>
    [global::System.SerializableAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://web.server.orcamento.lanriren.br/")]
    public class liberacaoTransferenciaItens : entidade {
        
        private int cdEmpField;
        
        private int cdFilialField;
        
        private int cdProdField;
        
        private int cdReqField;
        
        /// <summary>
        /// qtProd is the only double in this file; the amounts in the faturaCliente classes are
        /// floats. A double keeps about fifteen significant digits, against about seven for a
        /// float.
        /// </summary>
        private double qtProdField;
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public int cdEmp {
            get {
                return this.cdEmpField;
            }
            set {
                this.cdEmpField = value;
                this.RaisePropertyChanged("cdEmp");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public int cdFilial {
            get {
                return this.cdFilialField;
            }
            set {
                this.cdFilialField = value;
                this.RaisePropertyChanged("cdFilial");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public int cdProd {
            get {
                return this.cdProdField;
            }
            set {
                this.cdProdField = value;
                this.RaisePropertyChanged("cdProd");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public int cdReq {
            get {
                return this.cdReqField;
            }
            set {
                this.cdReqField = value;
                this.RaisePropertyChanged("cdReq");
            }
        }
        
        /// <summary>
        /// Order 4 is the last one here, so an element sequence of cdEmp, cdFilial, cdProd, cdReq,
        /// qtProd results.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=4)]
        public double qtProd {
            get {
                return this.qtProdField;
            }
            set {
                this.qtProdField = value;
                this.RaisePropertyChanged("qtProd");
            }
        }
    }
    
    /// <summary>
    /// Besides the header values, this class holds an optional dtCad and the item array. dtCad is
    /// the only value-type member with a Specified flag, so it is the only one of them that can be
    /// left out of the XML.
    /// </summary>
    [global::System.SerializableAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://web.server.orcamento.lanriren.br/")]
    public class liberacaoTransferencia : entidade {
        
        private int cdEmpField;
        
        private int cdFilialField;

        private int cdFilialDestField;

        private int cdReqField;
        
        private int cdUsuField;
        
        /// <summary>
        /// A DateTime field defaults to DateTime.MinValue. Unless dtCadSpecified is true, that
        /// value is never written, so the value and the flag have to be set together.
        /// </summary>
        private System.DateTime dtCadField;
        
        /// <summary>
        /// XmlSerializer reads this field through dtCadSpecified. It writes dtCad only when the
        /// flag is true, and sets the flag to true when a dtCad element is read.
        /// </summary>
        private bool dtCadFieldSpecified;
        
        /// <summary>
        /// A null array produces no itens elements at all. On read, the serializer fills this array
        /// from the repeated itens elements.
        /// </summary>
        private liberacaoTransferenciaItens[] itensField;
        
        private int stsCancelField;
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public int cdEmp {
            get {
                return this.cdEmpField;
            }
            set {
                this.cdEmpField = value;
                this.RaisePropertyChanged("cdEmp");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public int cdFilial {
            get {
                return this.cdFilialField;
            }
            set {
                this.cdFilialField = value;
                this.RaisePropertyChanged("cdFilial");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public int cdFilialDest {
            get {
                return this.cdFilialDestField;
            }
            set {
                this.cdFilialDestField = value;
                this.RaisePropertyChanged("cdFilialDest");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public int cdReq {
            get {
                return this.cdReqField;
            }
            set {
                this.cdReqField = value;
                this.RaisePropertyChanged("cdReq");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=4)]
        public int cdUsu {
            get {
                return this.cdUsuField;
            }
            set {
                this.cdUsuField = value;
                this.RaisePropertyChanged("cdUsu");
            }
        }
        
        /// <summary>
        /// Assigning dtCad does not change dtCadSpecified. For example, setting a date while
        /// leaving dtCadSpecified false sends no dtCad element, and the date is silently dropped
        /// from the XML.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=5)]
        public System.DateTime dtCad {
            get {
                return this.dtCadField;
            }
            set {
                this.dtCadField = value;
                this.RaisePropertyChanged("dtCad");
            }
        }
        
        /// <summary>
        /// XmlIgnore keeps the flag out of the XML and out of the Order numbering. XmlSerializer
        /// pairs the flag with dtCad purely by the name pattern dtCad plus Specified, so renaming
        /// either one breaks the pairing.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dtCadSpecified {
            get {
                return this.dtCadFieldSpecified;
            }
            set {
                this.dtCadFieldSpecified = value;
                this.RaisePropertyChanged("dtCadSpecified");
            }
        }
        
        /// <summary>
        /// The array is unwrapped: each entry becomes its own itens element directly inside the
        /// parent, with no enclosing list element. IsNullable true makes a null entry go out as an
        /// itens element marked xsi:nil instead of being skipped. For example, the entries a, null,
        /// b produce three itens elements, and the middle one is nil.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("itens", Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=6)]
        public liberacaoTransferenciaItens[] itens {
            get {
                return this.itensField;
            }
            set {
                this.itensField = value;
                this.RaisePropertyChanged("itens");
            }
        }
        
        /// <summary>
        /// stsCancel is an int and is always written. Its Order 7 places it after the itens
        /// elements, so in the XML it follows every line.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=7)]
        public int stsCancel {
            get {
                return this.stsCancelField;
            }
            set {
                this.stsCancelField = value;
                this.RaisePropertyChanged("stsCancel");
            }
        }
    }
    
    /// <summary>
    /// These are the lines of a faturaCliente, carried in its repeated faturaClienteItens elements.
    /// dtVd and dtVencto each have their own Specified flag, and the three amounts are floats.
    /// </summary>
    [global::System.SerializableAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://web.server.orcamento.lanriren.br/")]
    public class faturaClienteItens : entidade {
        
        private int cdCtrFechaAntField;
        
        private int cdCxField;
        
        private int cdFilialField;
        
        /// <summary>
        /// This works like dtCad: it stays at DateTime.MinValue and is not written unless
        /// dtVdSpecified is set to true.
        /// </summary>
        private System.DateTime dtVdField;
        
        private bool dtVdFieldSpecified;
        
        private System.DateTime dtVenctoField;
        
        private bool dtVenctoFieldSpecified;
        
        private int nrEcfField;
        
        private string parcelaField;
        
        /// <summary>
        /// Float fields are written as xs:float text. A float holds about seven significant digits,
        /// so an assigned value is kept as the nearest float, not as the exact decimal.
        /// </summary>
        private float sldParcCredField;
        
        private float vlrFechaField;
        
        private float vlrMinimoField;
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public int cdCtrFechaAnt {
            get {
                return this.cdCtrFechaAntField;
            }
            set {
                this.cdCtrFechaAntField = value;
                this.RaisePropertyChanged("cdCtrFechaAnt");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public int cdCx {
            get {
                return this.cdCxField;
            }
            set {
                this.cdCxField = value;
                this.RaisePropertyChanged("cdCx");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public int cdFilial {
            get {
                return this.cdFilialField;
            }
            set {
                this.cdFilialField = value;
                this.RaisePropertyChanged("cdFilial");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public System.DateTime dtVd {
            get {
                return this.dtVdField;
            }
            set {
                this.dtVdField = value;
                this.RaisePropertyChanged("dtVd");
            }
        }
        
        /// <summary>
        /// This flag is paired with dtVd by name. It controls whether dtVd is written, and it is
        /// set to true when a dtVd element arrives.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dtVdSpecified {
            get {
                return this.dtVdFieldSpecified;
            }
            set {
                this.dtVdFieldSpecified = value;
                this.RaisePropertyChanged("dtVdSpecified");
            }
        }
        
        /// <summary>
        /// This dtVencto is separate from faturaCliente.dtVencto: each has its own field and its
        /// own Specified flag, and neither is copied from the other.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=4)]
        public System.DateTime dtVencto {
            get {
                return this.dtVenctoField;
            }
            set {
                this.dtVenctoField = value;
                this.RaisePropertyChanged("dtVencto");
            }
        }
        
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dtVenctoSpecified {
            get {
                return this.dtVenctoFieldSpecified;
            }
            set {
                this.dtVenctoFieldSpecified = value;
                this.RaisePropertyChanged("dtVenctoSpecified");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=5)]
        public int nrEcf {
            get {
                return this.nrEcfField;
            }
            set {
                this.nrEcfField = value;
                this.RaisePropertyChanged("nrEcf");
            }
        }
        
        /// <summary>
        /// parcela is a string, while the parent faturaCliente has an int parc. No code here
        /// converts one to the other or checks that they agree.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=6)]
        public string parcela {
            get {
                return this.parcelaField;
            }
            set {
                this.parcelaField = value;
                this.RaisePropertyChanged("parcela");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=7)]
        public float sldParcCred {
            get {
                return this.sldParcCredField;
            }
            set {
                this.sldParcCredField = value;
                this.RaisePropertyChanged("sldParcCred");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=8)]
        public float vlrFecha {
            get {
                return this.vlrFechaField;
            }
            set {
                this.vlrFechaField = value;
                this.RaisePropertyChanged("vlrFecha");
            }
        }
        
        /// <summary>
        /// vlrMinimo carries the last Order, 9. Like the other float members, it is always written,
        /// and 0 goes out when nothing was set.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=9)]
        public float vlrMinimo {
            get {
                return this.vlrMinimoField;
            }
            set {
                this.vlrMinimoField = value;
                this.RaisePropertyChanged("vlrMinimo");
            }
        }
    }
    
    /// <summary>
    /// This is the largest class here, with 17 serialized members at Order 0 through 16. It has two
    /// optional dates, and its item array sits at Order 7, between dtVencto and nmFant, so the item
    /// elements appear in the middle of the record rather than at its end.
    /// </summary>
    [global::System.SerializableAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://web.server.orcamento.lanriren.br/")]
    public class faturaCliente : entidade {
        
        private int anoField;
        
        private int cdCliField;
        
        private int cdCtrFechaField;
        
        private int cdRcDebField;
        
        private int cobField;
        
        /// <summary>
        /// dtDp and dtVencto below each stay out of the XML until their Specified flag is set to
        /// true.
        /// </summary>
        private System.DateTime dtDpField;
        
        private bool dtDpFieldSpecified;
        
        private System.DateTime dtVenctoField;
        
        private bool dtVenctoFieldSpecified;
        
        /// <summary>
        /// The property, its element name and the item type all share the name faturaClienteItens.
        /// The name string in the XmlElement attribute, not the type name, decides what the element
        /// is called.
        /// </summary>
        private faturaClienteItens[] faturaClienteItensField;
        
        private string nmFantField;
        
        private int nrDpField;
        
        private string nrFaturaField;
        
        private int parcField;
        
        private int stsDpField;
        
        private float vlrDescontoField;
        
        private float vlrDpField;
        
        private float vlrPagamentoField;
        
        private float vlrSldField;
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public int ano {
            get {
                return this.anoField;
            }
            set {
                this.anoField = value;
                this.RaisePropertyChanged("ano");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public int cdCli {
            get {
                return this.cdCliField;
            }
            set {
                this.cdCliField = value;
                this.RaisePropertyChanged("cdCli");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public int cdCtrFecha {
            get {
                return this.cdCtrFechaField;
            }
            set {
                this.cdCtrFechaField = value;
                this.RaisePropertyChanged("cdCtrFecha");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public int cdRcDeb {
            get {
                return this.cdRcDebField;
            }
            set {
                this.cdRcDebField = value;
                this.RaisePropertyChanged("cdRcDeb");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=4)]
        public int cob {
            get {
                return this.cobField;
            }
            set {
                this.cobField = value;
                this.RaisePropertyChanged("cob");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=5)]
        public System.DateTime dtDp {
            get {
                return this.dtDpField;
            }
            set {
                this.dtDpField = value;
                this.RaisePropertyChanged("dtDp");
            }
        }
        
        /// <summary>
        /// This is the name-paired flag for dtDp. A dtDp assigned while this flag stays false is
        /// not sent.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dtDpSpecified {
            get {
                return this.dtDpFieldSpecified;
            }
            set {
                this.dtDpFieldSpecified = value;
                this.RaisePropertyChanged("dtDpSpecified");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=6)]
        public System.DateTime dtVencto {
            get {
                return this.dtVenctoField;
            }
            set {
                this.dtVenctoField = value;
                this.RaisePropertyChanged("dtVencto");
            }
        }
        
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dtVenctoSpecified {
            get {
                return this.dtVenctoFieldSpecified;
            }
            set {
                this.dtVenctoFieldSpecified = value;
                this.RaisePropertyChanged("dtVenctoSpecified");
            }
        }
        
        /// <summary>
        /// This array uses the same unwrapped, nillable layout as liberacaoTransferencia.itens.
        /// Each entry is a faturaClienteItens element placed directly in faturaCliente, and a null
        /// entry is written as a nil element.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("faturaClienteItens", Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=7)]
        public faturaClienteItens[] faturaClienteItens {
            get {
                return this.faturaClienteItensField;
            }
            set {
                this.faturaClienteItensField = value;
                this.RaisePropertyChanged("faturaClienteItens");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=8)]
        public string nmFant {
            get {
                return this.nmFantField;
            }
            set {
                this.nmFantField = value;
                this.RaisePropertyChanged("nmFant");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=9)]
        public int nrDp {
            get {
                return this.nrDpField;
            }
            set {
                this.nrDpField = value;
                this.RaisePropertyChanged("nrDp");
            }
        }
        
        /// <summary>
        /// nrFatura is a string, while nrDp is an int. A null nrFatura is omitted, but nrDp always
        /// appears.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=10)]
        public string nrFatura {
            get {
                return this.nrFaturaField;
            }
            set {
                this.nrFaturaField = value;
                this.RaisePropertyChanged("nrFatura");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=11)]
        public int parc {
            get {
                return this.parcField;
            }
            set {
                this.parcField = value;
                this.RaisePropertyChanged("parc");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=12)]
        public int stsDp {
            get {
                return this.stsDpField;
            }
            set {
                this.stsDpField = value;
                this.RaisePropertyChanged("stsDp");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=13)]
        public float vlrDesconto {
            get {
                return this.vlrDescontoField;
            }
            set {
                this.vlrDescontoField = value;
                this.RaisePropertyChanged("vlrDesconto");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=14)]
        public float vlrDp {
            get {
                return this.vlrDpField;
            }
            set {
                this.vlrDpField = value;
                this.RaisePropertyChanged("vlrDp");
            }
        }
        
        /// <summary>
        /// This class computes none of vlrDp, vlrDesconto, vlrPagamento and vlrSld from the others.
        /// Each one is stored exactly as assigned and serialized on its own.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=15)]
        public float vlrPagamento {
            get {
                return this.vlrPagamentoField;
            }
            set {
                this.vlrPagamentoField = value;
                this.RaisePropertyChanged("vlrPagamento");
            }
        }
        
        /// <summary>
        /// vlrSld carries the last Order, 16, so it is the final element of each faturaCliente.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=16)]
        public float vlrSld {
            get {
                return this.vlrSldField;
            }
            set {
                this.vlrSldField = value;
                this.RaisePropertyChanged("vlrSld");
            }
        }
    }
}
