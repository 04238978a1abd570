using System;
using System.Windows.Forms;
using PDVNFCe.ClassesBD;

namespace PDVNFCe.TEF
{
    [Serializable]
    public class clsOperTEF
    {
        //Utlizado para atualizar os campos de mensagens de operador
        public Label LabelMsgOperador;
        public Label LabelMsgCliente;



        //Utlizado para atualizar os campos de MsgCliente e MsgOperador
        //como volta para a tela para resposta em MsgCliente e MsgOperador
        //e o campo de digitação também é dessa classe utilizamos esses campos para montar 
        //respCliente e respOperador

        public Button cmdCancel;
        public Form frmOwner;
        public Objetos.enumCartaoTpOperacaoTEF eTpOperacaoTEF { get; set; }
        public double dblValorPgto { get; set; }
        public int intNrParc { get; set; }
        public string sNrCupom { get; set; }
        public string sDataVenda { get; set; }
        public string sHoraVenda { get; set; }
        public string sOperador { get; set; }
        public string sSeriecx { get; set; }
        public string strChvePbmEpharma { get; set; }
        public string strCgcCpf { get; set; }
        public double dblSaldoPagoDotz { get; set; }
        public string sIdpgtoMfe { get; set; }
        /// <summary>
        /// Holds an int despite its string-style name, so it matches the int terminal id in
        /// clsRespTEFPgto.
        /// </summary>
        public int sIdterminalPos { get; set; }
        public string sCodAutorizacaoMfe { get; set; }
        public string sCodPagamentoMfe { get; set; }
        public string sBandeiraPos { get; set; }
        public string strSenhaDotz { get; set; }
        public string sEnderecoIP { get; set; }
        public string sIdTerminalTEF { get; set; }
        public string sCdEmpTEF { get; set; }
        public string Token { get; set; }
        public Objetos.enumTpEmis tpEmis { get; set; }

        //Indica se é recarga celular
        public bool ehTelaRecarga { get; set; }

        public bool ehPagamentoDtefQrBeltaro { get; set; }

        /// <summary>
        /// The result objects are created for every instance, so callers can fill them without
        /// checking for null first.
        /// </summary>
        public clsRespTEF.clsConsCheque ConsCheque { get; set; } = new clsRespTEF.clsConsCheque();

        /// <summary>
        /// In JSON the payment result travels under the key "dados2" and the benefit program result
        /// under "dados". Renaming these keys breaks existing payloads.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("dados2")]
        public clsRespTEF.clsRespTEFPgto RespPgto { get; set; } = new clsRespTEF.clsRespTEFPgto();

        //Retorno da Coleta de Respostas para o PBM        
        [Newtonsoft.Json.JsonProperty("dados")]
        public clsRespTEF.clsRespAutPBM RespAutPBM { get; set; } = new clsRespTEF.clsRespAutPBM();

        //PROP NECESSÁRIA POIS PODE HAVER ESCOLHA NA PRÓPRIA DLL DA OPERADORA
        public Objetos.enumCartaoTpEscolha eTpCartaoEscolha { get; set; }

        /// <summary>
        /// The empty object initializer creates a default card order holder, so this property is
        /// never null right after construction.
        /// </summary>
        public clsDadosCartoesPed DadosCartaoPedido { get; set; } = new clsDadosCartoesPed() { };
        public Objetos.enumTpCupom eTpCupom { get; set; }
        public bool bPedTeleVd { get; set; }

        //Dados Tricard
        public Objetos.enumCorrespondenteBancTricard DadosTricard { get; set; }



        //CONSTRUTOR DA CLASSE
        public clsOperTEF(Form formOwner = null, Objetos.enumCartaoTpEscolha eTpCartaoEscolha = Objetos.enumCartaoTpEscolha.TpCartaoAEscolher)
        {
            this.frmOwner = formOwner;
            this.eTpCartaoEscolha = eTpCartaoEscolha;
        }
    }
}
