using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using PDVNFCe.Basicos;

namespace PDVNFCe
{

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.33440")]
    [System.Diagnostics.DebuggerStepThrough]
    [DesignerCategory("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class FAT_XML
    {

        private FAT_XMLRC_DEB[] itemsField;

        private bool _formatoXmlValido;
        private string _valorRetornado;

        [System.Xml.Serialization.XmlElementAttribute("RC_DEB", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public FAT_XMLRC_DEB[] Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }
        public bool FormatoXmlValido
        {
            get
            {
                return _formatoXmlValido;
            }
            set
            {
                _formatoXmlValido = value;
            }
        }
        public string valorRetornado
        {
            get
            {
                return _valorRetornado;
            }
            set
            {
                _valorRetornado = value;
            }
        }
       
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.33440")]
    [System.Diagnostics.DebuggerStepThrough]
    [DesignerCategory("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class FAT_XMLRC_DEB
    {

        private string nR_FATURAField;

        private string cD_EMPField;

        private string cD_CLIField;

        private string dT_LANCTOField;

        private string dT_VENCTOField;

        private string dT_PAGField;

        private string dT_PRORROGField;

        private double jUROS_PAGOS_ANTField;

        private double jUROS_PAGOS_AMORTField;

        private string pARCELAField;

        private double vLR_LIQUIDOField;

        private double vLR_ENCARGOSField;

        private double vLR_TOTALField;

        private string dS_TP_LANCField;

        private string cD_FILIALField;

        private string cD_RC_DEBField;

        private string nR_ECFField;

        private string cD_CXField;

        private string tP_REGField;

        private string pARC_COM_PGTOField;

        private string aMORT_JUROSField;

        private string vERBA_COMERCIALField;

        private double vLR_DESCField;

        private string nR_DOCField;

        private int sTS_DPField;

        private int sTS_CONField = 0;

        private List<FAT_XMLRC_DEBMOEDA> mOEDASField;

        private List<int> cD_TIPO_MOEDAField;


        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NR_FATURA
        {
            get
            {
                return this.nR_FATURAField;
            }
            set
            {
                this.nR_FATURAField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CD_EMP
        {
            get
            {
                return this.cD_EMPField;
            }
            set
            {
                this.cD_EMPField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CD_CLI
        {
            get
            {
                return this.cD_CLIField;
            }
            set
            {
                this.cD_CLIField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DT_LANCTO
        {
            get
            {
                return this.dT_LANCTOField;
            }
            set
            {
                this.dT_LANCTOField = value.ToDate().FormatarData("dd/MM/yyyy");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DT_VENCTO
        {
            get
            {
                return this.dT_VENCTOField;
            }
            set
            {
                this.dT_VENCTOField = value.ToDate().FormatarData("dd/MM/yyyy");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DT_PAG
        {
            get
            {
                return this.dT_PAGField;
            }
            set
            {
                this.dT_PAGField = value.ToDate().FormatarData("dd/MM/yyyy");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DT_PRORROG
        {
            get
            {
                return this.dT_PRORROGField;
            }
            set
            {
                this.dT_PRORROGField = value.ToDate().FormatarData("dd/MM/yyyy");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PARCELA
        {
            get
            {
                return this.pARCELAField;
            }
            set
            {
                this.pARCELAField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double VLR_LIQUIDO
        {
            get
            {
                return this.vLR_LIQUIDOField;
            }
            set
            {
                this.vLR_LIQUIDOField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double VLR_ENCARGOS
        {
            get
            {
                return this.vLR_ENCARGOSField;
            }
            set
            {
                this.vLR_ENCARGOSField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double VLR_TOTAL
        {
            get
            {
                return this.vLR_TOTALField;
            }
            set
            {
                this.vLR_TOTALField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DS_TP_LANC
        {
            get
            {
                return this.dS_TP_LANCField;
            }
            set
            {
                this.dS_TP_LANCField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CD_FILIAL
        {
            get
            {
                return this.cD_FILIALField;
            }
            set
            {
                this.cD_FILIALField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CD_RC_DEB
        {
            get
            {
                return this.cD_RC_DEBField;
            }
            set
            {
                this.cD_RC_DEBField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NR_ECF
        {
            get
            {
                return this.nR_ECFField;
            }
            set
            {
                this.nR_ECFField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double JUROS_PAGOS_ANT
        {
            get
            {
                return this.jUROS_PAGOS_ANTField;
            }
            set
            {
                this.jUROS_PAGOS_ANTField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double JUROS_PAGOS_AMORT
        {
            get
            {
                return this.jUROS_PAGOS_AMORTField;
            }
            set
            {
                this.jUROS_PAGOS_AMORTField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string AMORT_JUROS
        {
            get
            {
                return this.aMORT_JUROSField;
            }
            set
            {
                this.aMORT_JUROSField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CD_CX
        {
            get
            {
                return this.cD_CXField;
            }
            set
            {
                this.cD_CXField = value;
            }
        }


        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TP_REG
        {
            get
            {
                return this.tP_REGField;
            }
            set
            {
                this.tP_REGField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PARC_COM_PGTO
        {
            get
            {
                return this.pARC_COM_PGTOField;
            }
            set
            {
                this.pARC_COM_PGTOField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string VERBA_COMERCIAL
        {
            get
            {
                return this.vERBA_COMERCIALField;
            }
            set
            {
                this.vERBA_COMERCIALField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double VLR_DESC
        {
            get
            {
                return this.vLR_DESCField;
            }
            set
            {
                this.vLR_DESCField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NR_DOC
        {
            get
            {
                return this.nR_DOCField;
            }
            set
            {
                this.nR_DOCField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int STS_DP
        {
            get
            {
                return this.sTS_DPField;
            }
            set
            {
                this.sTS_DPField = value;
            }
        }


        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int ST_CONSOLIDACAO
        {
            get
            {
                return this.sTS_CONField;
            }
            set
            {
                this.sTS_CONField = value;
            }
        }


        [System.Xml.Serialization.XmlArrayItemAttribute("MOEDA", IsNullable = false)]
        public List<FAT_XMLRC_DEBMOEDA> MOEDAS
        {
            get
            {
                return mOEDASField;
            }
            set
            {
                mOEDASField = value;
            }
        }
        public List<int> CD_TIPO_MOEDA
        {
            get
            {
                return cD_TIPO_MOEDAField;
            }
            set
            {
                cD_TIPO_MOEDAField = value;
            }
        }

        [System.Serializable]
        [DesignerCategory("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class FAT_XMLRC_DEBMOEDA
        {

            private int cD_TIPO_MOEDAField;

            private int cD_EMPField;

            private int cD_FILIALField;

            private int cD_ORC_PAGField;

            private decimal vLR_PAGField;

            private decimal vLR_TROCOField;

            private string nR_CARTAOField;

            private int cD_SEGURANCAField;

            private bool cD_SEGURANCAFieldSpecified;

            private string vALIDADEField;

            private string nR_AUTORIZACAOField;

            private int qTDE_PARCField;

            private bool qTDE_PARCFieldSpecified;

            private int tRN_POSField;

            private bool tRN_POSFieldSpecified;

            private int cHQ_AVISTAField;

            private string cPFField;

            private bool cPFFieldSpecified;

            private string cMC7Field;

            private System.DateTime dT_CHEQUEField;

            private bool dT_CHEQUEFieldSpecified;

            private System.DateTime dT_VENCTOField;

            private bool dT_VENCTOFieldSpecified;

            private int aNO_CHQField;

            private bool aNO_CHQFieldSpecified;

            private string mES_ANO_CNT_CHQField;

            public int CD_TIPO_MOEDA
            {
                get
                {
                    return this.cD_TIPO_MOEDAField;
                }
                set
                {
                    this.cD_TIPO_MOEDAField = value;
                }
            }

            
            public int CD_EMP
            {
                get
                {
                    return this.cD_EMPField;
                }
                set
                {
                    this.cD_EMPField = value;
                }
            }

 
            public int CD_FILIAL
            {
                get
                {
                    return this.cD_FILIALField;
                }
                set
                {
                    this.cD_FILIALField = value;
                }
            }

            
            public int CD_ORC_PAG
            {
                get
                {
                    return this.cD_ORC_PAGField;
                }
                set
                {
                    this.cD_ORC_PAGField = value;
                }
            }

            
            public decimal VLR_PAG
            {
                get
                {
                    return this.vLR_PAGField;
                }
                set
                {
                    this.vLR_PAGField = value;
                }
            }

            
            public decimal VLR_TROCO
            {
                get
                {
                    return this.vLR_TROCOField;
                }
                set
                {
                    this.vLR_TROCOField = value;
                }
            }

            
            public string NR_CARTAO
            {
                get
                {
                    return this.nR_CARTAOField;
                }
                set
                {
                    this.nR_CARTAOField = value;
                }
            }

            
            public int CD_SEGURANCA
            {
                get
                {
                    return this.cD_SEGURANCAField;
                }
                set
                {
                    this.cD_SEGURANCAField = value;
                }
            }

            
            [XmlIgnore]
            public bool CD_SEGURANCASpecified
            {
                get
                {
                    return this.cD_SEGURANCAFieldSpecified;
                }
                set
                {
                    this.cD_SEGURANCAFieldSpecified = value;
                }
            }

            public string VALIDADE
            {
                get
                {
                    return this.vALIDADEField;
                }
                set
                {
                    this.vALIDADEField = value;
                }
            }

            public string NR_AUTORIZACAO
            {
                get
                {
                    return this.nR_AUTORIZACAOField;
                }
                set
                {
                    this.nR_AUTORIZACAOField = value;
                }
            }

            public int QTDE_PARC
            {
                get
                {
                    return this.qTDE_PARCField;
                }
                set
                {
                    this.qTDE_PARCField = value;
                }
            }

            [XmlIgnore]
            public bool QTDE_PARCSpecified
            {
                get
                {
                    return this.qTDE_PARCFieldSpecified;
                }
                set
                {
                    this.qTDE_PARCFieldSpecified = value;
                }
            }

            public int TRN_POS
            {
                get
                {
                    return this.tRN_POSField;
                }
                set
                {
                    this.tRN_POSField = value;
                }
            }

            [XmlIgnore]
            public bool TRN_POSSpecified
            {
                get
                {
                    return this.tRN_POSFieldSpecified;
                }
                set
                {
                    this.tRN_POSFieldSpecified = value;
                }
            }

            public int CHQ_AVISTA
            {
                get
                {
                    return this.cHQ_AVISTAField;
                }
                set
                {
                    this.cHQ_AVISTAField = value;
                }
            }

            public string CPF
            {
                get
                {
                    return this.cPFField;
                }
                set
                {
                    this.cPFField = value;
                }
            }

            [XmlIgnore]
            public bool CPFSpecified
            {
                get
                {
                    return this.cPFFieldSpecified;
                }
                set
                {
                    this.cPFFieldSpecified = value;
                }
            }

            [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
            public string CMC7
            {
                get
                {
                    return this.cMC7Field;
                }
                set
                {
                    this.cMC7Field = value;
                }
            }

            public System.DateTime DT_CHEQUE
            {
                get
                {
                    return this.dT_CHEQUEField;
                }
                set
                {
                    this.dT_CHEQUEField = value;
                }
            }

            [XmlIgnore]
            public bool DT_CHEQUESpecified
            {
                get
                {
                    return this.dT_CHEQUEFieldSpecified;
                }
                set
                {
                    this.dT_CHEQUEFieldSpecified = value;
                }
            }

            public System.DateTime DT_VENCTO
            {
                get
                {
                    return this.dT_VENCTOField;
                }
                set
                {
                    this.dT_VENCTOField = value;
                }
            }

            [XmlIgnore]
            public bool DT_VENCTOSpecified
            {
                get
                {
                    return this.dT_VENCTOFieldSpecified;
                }
                set
                {
                    this.dT_VENCTOFieldSpecified = value;
                }
            }

            public int ANO_CHQ
            {
                get
                {
                    return this.aNO_CHQField;
                }
                set
                {
                    this.aNO_CHQField = value;
                }
            }

            [XmlIgnore]
            public bool ANO_CHQSpecified
            {
                get
                {
                    return this.aNO_CHQFieldSpecified;
                }
                set
                {
                    this.aNO_CHQFieldSpecified = value;
                }
            }

            public string MES_ANO_CNT_CHQ
            {
                get
                {
                    return this.mES_ANO_CNT_CHQField;
                }
                set
                {
                    this.mES_ANO_CNT_CHQField = value;
                }
            }
        }
    }

}
