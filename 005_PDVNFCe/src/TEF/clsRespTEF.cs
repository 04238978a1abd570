/*
 * Holds the response data that the TEF flow carries back into clsOperTEF, which creates one object
 * of each nested kind when it is constructed. clsRespTEFPgto holds a payment reply, clsRespAutPBM
 * holds a PBM authorization together with its list of clsMedicamentosPBM, and clsConsCheque holds
 * a list of PDV_VD_CHQS rows. clsOperTEF exposes the payment and PBM objects under the JSON names
 * "dados2" and "dados", so the property names and JsonProperty attributes here make up the
 * serialized contract. Apart from two enum setters, these classes have no logic: every string
 * backing field starts as string.Empty and every number as 0, so a fresh object reads as empty
 * rather than null.
 */
using System;
using System.Collections.Generic;
using PDVNFCe.ClassesBD;

namespace PDVNFCe.TEF
{
    /// <summary>
    /// Serves only as an outer scope for the nested classes and has no members of its own, so code
    /// refers to the types as clsRespTEF.clsRespTEFPgto, clsRespTEF.clsRespAutPBM and
    /// clsRespTEF.clsConsCheque.
    /// </summary>
    public class clsRespTEF
    {
        /// <summary>
        /// Empty constructor: creating a clsRespTEF builds none of the nested objects, so each one
        /// is created separately, as clsOperTEF does with its property initializers.
        /// </summary>
        public clsRespTEF()
        { }

        //CONVENIO PAGAMENTO DE CONTAS
        public class clsRespTEFPgto
        {
            /// <summary>
            /// Every backing field in this class is initialized, so a getter returns string.Empty
            /// or 0 until a value is assigned; a null assignment is not blocked and is returned as
            /// given.
            /// </summary>
            private string _sObs = string.Empty;

            //Dados retornados para uso no impressão de cupom fiscal
            private string _sAutorizacaoMFe = string.Empty;
            /// <summary>
            /// A plain pass-through property, like every property in this class: get and set do no
            /// validation, trimming or formatting, so any format rule belongs to the code that
            /// fills or reads the value.
            /// </summary>
            public string sObs
            {
                get { return _sObs; }
                set { _sObs = value; }
            }

            private string _sCodPagamentoMFe = string.Empty;
            /// <summary>
            /// clsOperTEF has its own sCodAutorizacaoMfe and sCodPagamentoMfe properties; nothing
            /// in these classes links them to sAutorizacaoMFe and sCodPagamentoMFe, so values have
            /// to be assigned between them explicitly.
            /// </summary>
            public string sAutorizacaoMFe
            {
                get { return _sAutorizacaoMFe; }
                set { _sAutorizacaoMFe = value; }
            }            

            public string sCodPagamentoMFe
            {
                get { return _sCodPagamentoMFe; }
                set { _sCodPagamentoMFe = value; }
            }

            //Caso seja pos a Fiserv ou Gertec ou outra funao desse campo
            //caso seja replynet esse campo não pode ser alterado pois a replynet chave com esse campo
            //CONVERTER PARA INT TEM QUE CUIDADO COM O CAMPO 0 A PERDE O ZERO ZSE COLOCADO @0=COMO STRING
            private int _idTerminalPos = 0;
            /// <summary>
            /// Reads 0 until it is set, and because it is an int, text such as "0042" parsed into
            /// it comes back as 42; code that needs the exact text has to keep it as a string
            /// elsewhere.
            /// </summary>
            public int idTerminalPos
            {
                get { return _idTerminalPos; }
                set { _idTerminalPos = value; }
            }
           
            
            //inserido para fazer o monta comp for teleapp
            //esse campo deve ser sempre numérico
            private string _sIdPagamento = string.Empty;
            /// <summary>
            /// The type is string, so the numeric rule is not enforced here: a value such as "12A"
            /// is stored without error, and any failure shows up only where the value is parsed.
            /// </summary>
            public string sIdPagamento
            {
                get { return _sIdPagamento; }
                set { _sIdPagamento = value; }
            }

            //o VENDAS COM CARTÃO tem que colocar a administradora 
            //DELTA
            private string _sCodAdmCartao = string.Empty;
            /// <summary>
            /// Starts as string.Empty with no default code, so code that needs this value must test
            /// for an empty string rather than null.
            /// </summary>
            public string sCodAdmCartao
            {
                get { return _sCodAdmCartao; }
                set { _sCodAdmCartao = value; }
            }

            //Utilizado para este elemento basicamente para retorno do pags dwt
            private string _sNrAutorizacao = string.Empty;
            /// <summary>
            /// sNrAutorizacao and sNrDocumento are independent strings with no cross-check; either
            /// one stays empty when the reply did not supply it.
            /// </summary>
            public string sNrAutorizacao
            {
                get { return _sNrAutorizacao; }
                set { _sNrAutorizacao = value; }
            }

            //Utilizado para este elemento basicamente para retorno do pags dwt
            private string _sNrDocumento = string.Empty;
            public string sNrDocumento
            {
                get { return _sNrDocumento; }
                set { _sNrDocumento = value; }
            }

            //Referentes a debito colocar para que fazer controle dos pagamentos por tef
            private string _sCodRede = string.Empty;
            /// <summary>
            /// sCodRede, sCodModalidade, sCodBandeira and sDsBandeira are held as text, so a code
            /// such as "007" keeps its leading zeros, unlike idTerminalPos.
            /// </summary>
            public string sCodRede
            {
                get { return _sCodRede; }
                set { _sCodRede = value; }
            }

            //Referentes a debito colocar para que fazer controle dos pagamentos por tef
            private string _sCodModalidade = string.Empty;
            public string sCodModalidade
            {
                get { return _sCodModalidade; }
                set { _sCodModalidade = value; }
            }

            //Referentes a debito colocar para que fazer controle dos pagamentos por tef
            private string _sCodBandeira = string.Empty;
            public string sCodBandeira
            {
                get { return _sCodBandeira; }
                set { _sCodBandeira = value; }
            }            


            //Referentes a debito colocar para que fazer controle dos pagamentos por tef
            private string _sDsBandeira = string.Empty;
            public string sDsBandeira
            {
                get { return _sDsBandeira; }
                set { _sDsBandeira = value; }
            }


            //Base para envio de desfazer transação
            private string _sNsuTEF = string.Empty;
            /// <summary>
            /// An empty string means no value was recorded, so code that builds an undo request
            /// from it receives string.Empty rather than null and has to check for that itself.
            /// </summary>
            public string sNsuTEF
            {
                get { return _sNsuTEF; }
                set { _sNsuTEF = value; }
            }

            //deve conter a descrição da forma de pagamento dessa forma o 
            //SATGERAL trata automaticamente a forma de pagamento do cupom fiscal
            private string _sDsFormaPag = string.Empty;
            public string sDsFormaPag
            {
                get { return _sDsFormaPag; }
                set { _sDsFormaPag = value; }
            }

            private double _dblVlSaque = 0;
            /// <summary>
            /// Stored as double, so summing amounts can carry binary rounding, for example 0.1 +
            /// 0.2 gives 0.30000000000000004; rounding to cents is left to the code that prints or
            /// compares the values.
            /// </summary>
            public double dblVlSaque
            {
                get { return _dblVlSaque; }
                set { _dblVlSaque = value; }
            }

            //RETORNO DA CHAMADA
            private string _sComprovanteLoja = string.Empty;
            /// <summary>
            /// Each receipt is held whole as a single string with its line breaks kept as given; an
            /// empty value means no receipt text was returned for that copy.
            /// </summary>
            public string sComprovanteLoja
            {
                get { return _sComprovanteLoja; }
                set { _sComprovanteLoja = value; }
            }

            private string _sComprovanteCliente = string.Empty;
            public string sComprovanteCliente
            {
                get { return _sComprovanteCliente; }
                set { _sComprovanteCliente = value; }
            }

            //Utilizado apenas para Pos Replynet na impressão de cupom fiscal
            private string _sComprovanteReduzido = string.Empty;
            public string sComprovanteReduzido
            {
                get { return _sComprovanteReduzido; }
                set { _sComprovanteReduzido = value; }
            }

            //Colocar se debito:DB ou credito:CC
            private string _sTpDocPagamento = string.Empty;
            public string sTpDocPagamento
            {
                get { return _sTpDocPagamento; }
                set { _sTpDocPagamento = value; }
            }

            //Deve conter a descrição da forma de pagamento
            //Ex: Debito 
            //e nao o codigo de retorno, todo esse processo é para que o SATGERAL traduza isso.
            private string _sDsPgtoCupom = string.Empty;
            /// <summary>
            /// sDsFormaPag and sDsPgtoCupom are separate fields and no code here keeps them in
            /// step, so each one must be set by whichever path fills the reply.
            /// </summary>
            public string sDsPgtoCupom
            {
                get { return _sDsPgtoCupom; }
                set { _sDsPgtoCupom = value; }
            }

            private string _sAutenticacaoCheque = string.Empty;
            /// <summary>
            /// Stored on the payment reply, while the cheque rows themselves live in clsConsCheque;
            /// no reference connects the two objects.
            /// </summary>
            public string sAutenticacaoCheque
            {
                get { return _sAutenticacaoCheque; }
                set { _sAutenticacaoCheque = value; }
            }

            //recarga celular dados aqui abaixo
            private string _sOperadoraCel = string.Empty;
            /// <summary>
            /// The recharge fields share this object with the payment fields, and
            /// clsOperTEF.ehTelaRecarga marks a recharge operation; setting one group does not
            /// clear the other.
            /// </summary>
            public string sOperadoraCel
            {
                get { return _sOperadoraCel; }
                set { _sOperadoraCel = value; }
            }

            private string _sNrOperCel = string.Empty;
            public string sNrOperCel
            {
                get { return _sNrOperCel; }
                set { _sNrOperCel = value; }
            }

            private string _sNrCelRecarga = string.Empty;
            public string sNrCelRecarga
            {
                get { return _sNrCelRecarga; }
                set { _sNrCelRecarga = value; }
            }

            private double _dblValorRecarga = 0;
            /// <summary>
            /// Defaults to 0, so an operation that is not a recharge reads as a zero recharge
            /// amount rather than an absent one.
            /// </summary>
            public double dblValorRecarga
            {
                get { return _dblValorRecarga; }
                set { _dblValorRecarga = value; }
            }

            //Dados da PoliCard
            private string _sCodEstabelecimento = string.Empty;
            /// <summary>
            /// The four fields from here to sEmbossoCartao are plain strings with no length or
            /// digit check, and each one starts empty.
            /// </summary>
            public string sCodEstabelecimento
            {
                get { return _sCodEstabelecimento; }
                set { _sCodEstabelecimento = value; }
            }
            //Dados da PoliCard
            private string _sNrComprovante = string.Empty;
            public string sNrComprovante
            {
                get { return _sNrComprovante; }
                set { _sNrComprovante = value; }
            }
            //Dados da PoliCard
            private string _sBinCartao = string.Empty;
            public string sBinCartao
            {
                get { return _sBinCartao; }
                set { _sBinCartao = value; }
            }
            //Dados da PoliCard
            private string _sEmbossoCartao = string.Empty;
            public string sEmbossoCartao
            {
                get { return _sEmbossoCartao; }
                set { _sEmbossoCartao = value; }
            }
            //PROP NECESSÁRIA POIS PODE HAVER ESCOLHA NA PRÓPRIA DLL DA OPERADORA

            private PDVNFCe.Objetos.enumCartaoTpEscolha _eTpCartaoEscolha = PDVNFCe.Objetos.enumCartaoTpEscolha.TpCartaoMagnetico;
        }
        
        //AUTORIZAÇÃO PBM
        public class clsRespAutPBM
        {
            /// <summary>
            /// The field initializer leaves this null and the constructor fills it through
            /// ProdsPBM, so the list exists from construction on unless a later assignment sets it
            /// to null.
            /// </summary>
            private List<clsMedicamentosPBM> _ListMedicamentosPBM;
            /// <summary>
            /// Defaults to enumTpConv.Nenhum, so an object that is never filled, or JSON with no
            /// "_eTipoPBM" key, keeps that member.
            /// </summary>
            private Objetos.enumTpConv _eTipoPBM = Objetos.enumTpConv.Nenhum;
            private int _intCampoComplementar = 0;
            private string _sCampoComplementar = string.Empty;
            private int _intQtdeMedicamentosPBM = 0;
            private string _sCNPJConvenio = string.Empty;
            private string _sCodigoPlanoDesc = string.Empty;
            private string _sNrAutorizacaoPBM = string.Empty;
            private string _sFrmModalidadePgtoPBM = string.Empty;
            private double _dblCdConvenio = 0;
            private string _sNomeConvenio = string.Empty;
            private string _sStatusPreAut = string.Empty;
            private string _sCRF = string.Empty;
            private string _sUFCRF = string.Empty;
            private string _sTipoVenda = string.Empty;
            private double _dblVlTotalPBM = 0;
            private double _dblVlAVistaPBM = 0;
            private double _dblVlCartaoPBM = 0;
            private string _sNossoNumeroPBM = string.Empty;
            private string _sDadosComplementaresDigitados = string.Empty;
            private string _sNrLoteCentral = string.Empty;
            private double _dblVlTotReceberLoja = 0;
            private double _dblVlSomaOperacao = 0;
            private string _sCodigoOperadoraSel = string.Empty;
            private string _sNumeroCartaoPBM = string.Empty;

            /// <summary>
            /// Starts false, so a reply that is never filled reads as an unsuccessful transaction;
            /// only an explicit assignment through bTransacaoOK marks success.
            /// </summary>
            private bool _bTransacaoOK = false;


            /// <summary>
            /// Assigns a new empty list through ProdsPBM so callers can add medicines straight
            /// away; the JSON reader also runs this constructor, so JSON without a "ProdsPBM" array
            /// still yields an empty list rather than null.
            /// </summary>
            public clsRespAutPBM()
            {
                ProdsPBM = new List<clsMedicamentosPBM>();
            }
            



            /// <summary>
            /// Serialized under the key "_eTipoPBM" as the enum member name rather than its number
            /// because of StringEnumConverter; with default converter settings, reading also
            /// accepts an integer.
            /// </summary>
            [Newtonsoft.Json.JsonProperty("_eTipoPBM")]
            [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public Objetos.enumTpConv eTipoPBM
            {
                get { return _eTipoPBM; }
                set 
                { 
                    // Both branches assign the incoming value unchanged, so an undefined number
                    // such as (enumTpConv)99 is stored as it is and not reset to Nenhum.
                    if (Enum.IsDefined(typeof(PDVNFCe.Objetos.enumTpConv), value)) 
                        _eTipoPBM = (Objetos.enumTpConv)value;
                    else
                        _eTipoPBM = value;
                    
                }
            }

            /// <summary>
            /// intCampoComplementar and sCampoComplementar are separate fields with no conversion
            /// between them, so setting one leaves the other at 0 or string.Empty.
            /// </summary>
            public int intCampoComplementar
            {
                get { return _intCampoComplementar; }
                set { _intCampoComplementar = value; }
            }

            public string sCampoComplementar
            {
                get { return _sCampoComplementar; }
                set { _sCampoComplementar = value; }
            }

            public string sNrAutorizacaoPBM
            {
                get { return _sNrAutorizacaoPBM; }
                set { _sNrAutorizacaoPBM = value; }
            }

            public string sFrmModalidadePgtoPBM
            {
                get { return _sFrmModalidadePgtoPBM; }
                set { _sFrmModalidadePgtoPBM = value; }
            }

            /// <summary>
            /// A separate count that is not computed from ProdsPBM and can differ from
            /// ProdsPBM.Count; for example, adding three medicines leaves it at 0 until it is
            /// assigned.
            /// </summary>
            public int intQtdeMedicamentosPBM
            {
                get { return _intQtdeMedicamentosPBM; }
                set { _intQtdeMedicamentosPBM = value; }
            }


            public string sStatusPreAut
            {
                get { return _sStatusPreAut; }
                set { _sStatusPreAut = value; }
            }
            
            public string sCNPJConvenio
            {
                get { return _sCNPJConvenio; }
                set { _sCNPJConvenio = value; }
            }

            public string sCodigoPlanoDesc
            {
                get { return _sCodigoPlanoDesc; }
                set { _sCodigoPlanoDesc = value; }
            }




            //Classe que recebe os medicamentos autorizados
            [Newtonsoft.Json.JsonProperty("ProdsPBM")]
            public List<clsMedicamentosPBM> ProdsPBM
            {
                get { return _ListMedicamentosPBM; }
                set { _ListMedicamentosPBM = value; }
            }

            public string sCRF
            {
                get { return _sCRF; }
                set { _sCRF = value; }
            }

            public string sUFCRF
            {
                get { return _sUFCRF; }
                set { _sUFCRF = value; }
            }

            public string sTipoVenda
            {
                get { return _sTipoVenda; }
                set { _sTipoVenda = value; }
            }

            /// <summary>
            /// dblVlTotalPBM is not tied to dblVlAVistaPBM plus dblVlCartaoPBM: a total of 100 with
            /// parts of 60 and 30 is stored without complaint, so any split rule has to be kept by
            /// the caller.
            /// </summary>
            public double dblVlTotalPBM
            {
                get { return _dblVlTotalPBM; }
                set { _dblVlTotalPBM = value; }
            }

            public double dblVlAVistaPBM
            {
                get { return _dblVlAVistaPBM; }
                set { _dblVlAVistaPBM = value; }
            }

            public double dblVlCartaoPBM
            {
                get { return _dblVlCartaoPBM; }
                set { _dblVlCartaoPBM = value; }
            }

            public string sNossoNumeroPBM
            {
                get { return _sNossoNumeroPBM; }
                set { _sNossoNumeroPBM = value; }
            }

            public string sCodigoOperadoraSel
            {
                get { return _sCodigoOperadoraSel; }
                set { _sCodigoOperadoraSel = value; }
            }

            public string sDadosComplementaresDigitados
            {
                get { return _sDadosComplementaresDigitados; }
                set { _sDadosComplementaresDigitados = value; }
            }

            
 
            //dados complementares no pbm
            public string sNrLoteCentral
            {
                get { return _sNrLoteCentral; }
                set { _sNrLoteCentral = value; }
            }

            /// <summary>
            /// Not summed from the medicines' dblVlReceberLoja; the total and the per-item values
            /// are set independently and can disagree.
            /// </summary>
            public double dblVlTotReceberLoja
            {
                get { return _dblVlTotReceberLoja; }
                set { _dblVlTotReceberLoja = value; }
            }

            public double dblVlSomaOperacao
            {
                get { return _dblVlSomaOperacao; }
                set { _dblVlSomaOperacao = value; }
            }

            public string sNumeroCartaoPBM
            {
                get { return _sNumeroCartaoPBM; }
                set { _sNumeroCartaoPBM = value; }
            }

            /// <summary>
            /// Held as a double here, while each medicine's sCdConvenio is a string; comparing the
            /// two needs a conversion, in which "012" becomes 12 and loses its leading zero.
            /// </summary>
            public double dblCdConvenio
            {
                get { return _dblCdConvenio; }
                set { _dblCdConvenio = value; }
            }

            public string sNomeConvenio
            {
                get { return _sNomeConvenio; }
                set { _sNomeConvenio = value; }
            }

            public bool bTransacaoOK
            {
                get { return _bTransacaoOK; }
                set { _bTransacaoOK = value; }
            }

            /// <summary>
            /// One medicine line of a PBM reply, kept in ProdsPBM; every field starts as
            /// string.Empty or 0, and the document type starts at enumTpDocCRMCRO.tpDocCRM.
            /// </summary>
            public class clsMedicamentosPBM
            {
                //CAMPOS PARA EXCLUSIVIDADE PBM
                private int _intIndiceMedicamento = 0;

                private string _sCodigoMedicamento = string.Empty;

                private int _intQtdeAutorizada = 0;

                private double _dblPMC = 0;

                private double _dblVlPrecoVendaRecomendado = 0;

                private double _dblVlUnitVendaConsumidorComReembolso = 0;

                private double _dblVlUnitReembolFarmacia = 0;

                private double _dblVlSubsidioConvenio = 0;

                private string _sCRMCRO = string.Empty;

                private string _sUFCRMCRO = string.Empty;

                private string _sDtReceita = string.Empty;

                private double _dblVlUnitPgtoAvista = 0;

                private double _dblVlUnitPgtoEmFolha = 0;

                private double _dblPercDescComercialRepos = 0;

                private double _dblPercComisPBMRepos = 0;

                private string _sTpMedicamento = string.Empty;

                private string _sDescricaoMedicamento = string.Empty;

                private int _intTpPrecoCondicaoVenda = 0;

                private double _dblPrecoNaPBM = 0;

                private double _dblPrecoPraticado = 0;

                private string _sStatusMedicamento = string.Empty;

                private int _intQtdeReceitada = 0;

                private string _sReferenciaProdPBM = string.Empty;

                private int _intIndicativoVendaPBMAvistaOuCartao = 0;

                private string _sNossoNumeroMedicamentoPBM = string.Empty;

                private double _dblPercDesc = 0;

                private double _dblVlPrecoFabrica = 0;

                private double _dblVlPrecoAquis = 0;

                private double _dblVlRepasse = 0;

                private string _sMotivoRejeicao = string.Empty;

                private string _sTipoEmbalagem = string.Empty;

                private double _dblVlPrecoBruto = 0;

                private double _dblVlPrecoLiquido = 0;

                private double _dblVlReceberLoja = 0;

                //TIPO DOC MEDICO
                private Objetos.enumTpDocCRMCRO _eTipoDocumentoCRMCRO = Objetos.enumTpDocCRMCRO.tpDocCRM;

                //TP PBM - USADO PARA SABER SE É PBM OU HAPVIDA
                private String _sCdConvenio = String.Empty;

                //Projeto com PBM - jogar pelo retrun do pre
                private String _CNPJProjetoPBM = String.Empty;


                /// <summary>
                /// Written to JSON under "eTipoDocumentoCRMCRO" as the enum member name through
                /// StringEnumConverter, matching how eTipoPBM is written in the parent class.
                /// </summary>
                [Newtonsoft.Json.JsonProperty("eTipoDocumentoCRMCRO")]
                [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
                public Objetos.enumTpDocCRMCRO eTipoDocumentoCRMCRO
                {
                    get { return _eTipoDocumentoCRMCRO; }
                    set 
                    { 
                        // As in eTipoPBM, both branches store the value given, so an undefined
                        // numeric value is kept rather than replaced by tpDocCRM.
                        if (Enum.IsDefined(typeof(PDVNFCe.Objetos.enumTpDocCRMCRO), value))
                            _eTipoDocumentoCRMCRO = (Objetos.enumTpDocCRMCRO)value;
                        else
                            _eTipoDocumentoCRMCRO = value;
                    }
                }

                /// <summary>
                /// A plain int that is not checked against the item's position in ProdsPBM or
                /// against duplicates, so two items can carry the same index.
                /// </summary>
                public int intIndiceMedicamento
                {
                    get { return _intIndiceMedicamento; }
                    set { _intIndiceMedicamento = value; }
                }

                public string sCodigoMedicamento
                {
                    get { return _sCodigoMedicamento; }
                    set { _sCodigoMedicamento = value; }
                }

                public string sCdConvenio
                {
                    get { return _sCdConvenio; }
                    set { _sCdConvenio = value; }
                }

                public string CNPJProjetoPBM
                {
                    get { return _CNPJProjetoPBM; }
                    set { _CNPJProjetoPBM = value; }
                }

                /// <summary>
                /// No rule ties intQtdeAutorizada to intQtdeReceitada: an authorized quantity of 3
                /// against a prescribed 2 is stored as given.
                /// </summary>
                public int intQtdeAutorizada
                {
                    get { return _intQtdeAutorizada; }
                    set { _intQtdeAutorizada = value; }
                }

                public int intQtdeReceitada
                {
                    get { return _intQtdeReceitada; }
                    set { _intQtdeReceitada = value; }
                }

                public string sReferenciaProdPBM
                {
                    get { return _sReferenciaProdPBM; }
                    set { _sReferenciaProdPBM = value; }
                }

                /// <summary>
                /// Holds any integer; the values that separate the two kinds of sale are not
                /// defined or checked in this class.
                /// </summary>
                public int intIndicativoVendaPBMAvistaOuCartao
                {
                    get { return _intIndicativoVendaPBMAvistaOuCartao; }
                    set { _intIndicativoVendaPBMAvistaOuCartao = value; }
                }

                public double dblVlPMC
                {
                    get { return _dblPMC; }
                    set { _dblPMC = value; }
                }

                public double dblVlPrecoVendaRecomendado
                {
                    get { return _dblVlPrecoVendaRecomendado; }
                    set { _dblVlPrecoVendaRecomendado = value; }
                }

                public double dblVlUnitVendaConsumidorComReembolso
                {
                    get { return _dblVlUnitVendaConsumidorComReembolso; }
                    set { _dblVlUnitVendaConsumidorComReembolso = value; }
                }

                public double dblVlUnitReembolFarmacia
                {
                    get { return _dblVlUnitReembolFarmacia; }
                    set { _dblVlUnitReembolFarmacia = value; }
                }

                public double dblVlSubsidioConvenio
                {
                    get { return _dblVlSubsidioConvenio; }
                    set { _dblVlSubsidioConvenio = value; }
                }

                public string sCRMCRO
                {
                    get { return _sCRMCRO; }
                    set { _sCRMCRO = value; }
                }

                public string sUFCRMCRO
                {
                    get { return _sUFCRMCRO; }
                    set { _sUFCRMCRO = value; }
                }

                /// <summary>
                /// The date is kept as text, so its format is whatever the filling code writes, and
                /// no parsing or validation happens here.
                /// </summary>
                public string sDtReceita
                {
                    get { return _sDtReceita; }
                    set { _sDtReceita = value; }
                }

                public double dblVlUnitPgtoAvista
                {
                    get { return _dblVlUnitPgtoAvista; }
                    set { _dblVlUnitPgtoAvista = value; }
                }

                public double dblVlUnitPgtoEmFolha
                {
                    get { return _dblVlUnitPgtoEmFolha; }
                    set { _dblVlUnitPgtoEmFolha = value; }
                }

                /// <summary>
                /// The percentage fields are doubles with no range check, and this class does not
                /// fix whether 10 means ten percent or 0.10 does.
                /// </summary>
                public double dblPercDescComercialRepos
                {
                    get { return _dblPercDescComercialRepos; }
                    set { _dblPercDescComercialRepos = value; }
                }

                public double dblPercComisPBMRepos
                {
                    get { return _dblPercComisPBMRepos; }
                    set { _dblPercComisPBMRepos = value; }
                }

                public string sTpMedicamento
                {
                    get { return _sTpMedicamento; }
                    set { _sTpMedicamento = value; }
                }

                public string sDescricaoMedicamento
                {
                    get { return _sDescricaoMedicamento; }
                    set { _sDescricaoMedicamento = value; }
                }

                public int intTpPrecoCondicaoVenda
                {
                    get { return _intTpPrecoCondicaoVenda; }
                    set { _intTpPrecoCondicaoVenda = value; }
                }

                public double dblPrecoNaPBM
                {
                    get { return _dblPrecoNaPBM; }
                    set { _dblPrecoNaPBM = value; }
                }

                public double dblPrecoPraticado
                {
                    get { return _dblPrecoPraticado; }
                    set { _dblPrecoPraticado = value; }
                }

                public string sStatusMedicamento
                {
                    get { return _sStatusMedicamento; }
                    set { _sStatusMedicamento = value; }
                }

                public string sNossoNumeroMedicamentoPBM
                {
                    get { return _sNossoNumeroMedicamentoPBM; }
                    set { _sNossoNumeroMedicamentoPBM = value; }
                }

                public double dblPercDesc
                {
                    get { return _dblPercDesc; }
                    set { _dblPercDesc = value; }
                }

                public double dblVlPrecoFabrica
                {
                    get { return _dblVlPrecoFabrica; }
                    set { _dblVlPrecoFabrica = value; }
                }

                public double dblVlPrecoAquis
                {
                    get { return _dblVlPrecoAquis; }
                    set { _dblVlPrecoAquis = value; }
                }

                public double dblVlRepasse
                {
                    get { return _dblVlRepasse; }
                    set { _dblVlRepasse = value; }
                }

                public string sMotivoRejeicao
                {
                    get { return _sMotivoRejeicao; }
                    set { _sMotivoRejeicao = value; }
                }

                public string sTipoEmbalagem
                {
                    get { return _sTipoEmbalagem; }
                    set { _sTipoEmbalagem = value; }
                }

                /// <summary>
                /// dblVlPrecoBruto and dblVlPrecoLiquido are stored independently; the net price is
                /// not derived here from the gross price and dblPercDesc.
                /// </summary>
                public double dblVlPrecoBruto
                {
                    get { return _dblVlPrecoBruto; }
                    set { _dblVlPrecoBruto = value; }
                }

                public double dblVlPrecoLiquido
                {
                    get { return _dblVlPrecoLiquido; }
                    set { _dblVlPrecoLiquido = value; }
                }

                public double dblVlReceberLoja
                {
                    get { return _dblVlReceberLoja; }
                    set { _dblVlReceberLoja = value; }
                }          
            
            }

            
        }

        /// <summary>
        /// Carries cheque rows for clsOperTEF.ConsCheque; lstCheques is created empty in the
        /// constructor so rows can be added at once, but as a public field rather than a property
        /// it can be replaced or set to null by any caller.
        /// </summary>
        public class clsConsCheque
        {
            public List<PDV_VD_CHQS> lstCheques;

            public clsConsCheque()
            {
                lstCheques = new List<PDV_VD_CHQS>();
            }
        }
    }
}
