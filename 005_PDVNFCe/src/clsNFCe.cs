/*
 * Builds and transmits the fiscal receipt for the current sale, as an NFC-e or, when the
 * configured emitter is MFE, as an MFe, and records the outcome. The constructor copies the
 * emission parameters from clsParametros into fields and looks up the final-consumer client code.
 * NFCeEnvia then runs the whole flow. It loads the sale rows, gets the certificate, fills the NFe
 * object, configures the clsItecNFe emitter and picks the URL through BuscaURLEmissor. It then
 * sends in a loop that can switch the note to offline contingency and resend. Authorized or
 * contingency results are stored in SQLite and passed to AtualizaDadosNota, while rejections are
 * turned into messages, a cashier lock or a shutdown. _serie and the certificate fields are filled
 * inside NFCeEnvia before the URL lookup and the send read them, so those steps must keep their
 * order.
 */
using IxledorCFe.Classes;
using ZalreRo;
using ZalreRo.ClassesNFe;
using ZalreRo.Objetos;
using Newtonsoft.Json;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Conexao;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
namespace PDVNFCe
{
    public partial class clsNFCe : IDisposable
    {
        /// <summary>
        /// Connection used for every database read and update in this class; the constructor also
        /// hands it to PersistenciaDB.Cliente.
        /// </summary>
        private readonly PDVNFCe.Conexao.clsDBConexao _CnDB;
        /// <summary>
        /// Certificate bytes and password are filled by reference through PreencheDadosCertificado
        /// in NFCeEnvia, then copied into the emitter before sending.
        /// </summary>
        private byte[] ArqCertificado = null;
        private string senhaCertificado = string.Empty;
        private string serialCertificado = string.Empty;
        private string mensagemerro = string.Empty;
        private string strCaminho = string.Empty;
        /// <summary>
        /// Series read from the sale's cd_nf_serie column in NFCeEnvia; it is used in the query
        /// string of the JSON painel URL and in the duplicity cashier lock, so it must be set
        /// before BuscaURLEmissor runs.
        /// </summary>
        private string _serie = string.Empty;
        public bool ContingOffLine
        {
            get { return bContingOffLine; }
            set { bContingOffLine = value; }
        }
        private bool bContingOffLine;
        public Label lblMsg { get; set; }
        public bool booReenvContingencia { get; set; }
        /// <summary>
        /// NFCeEnvia resets this to false at the start of each call. With the NewPainel emitter, it
        /// is set to true on duplicity rejections, on unhandled NCM rejections and on SEFAZ returns
        /// below 9000, so a caller can check it after a false return.
        /// </summary>
        public bool BloqueiaContingencia { get; set; }

        public int lgTimeOutContingenciaPDV;
        /// <summary>
        /// The getter reads the configuration on every access and overwrites the public field each
        /// time, so the stored value only reflects the last read.
        /// </summary>
        public int TimeOutContingenciaPDV
        {
            get
            {
                // A missing, zero or negative configured value falls back to 300000; for example,
                // a configured 60000 is returned as is, while 0 returns 300000.
                lgTimeOutContingenciaPDV = clsFuncoes.GetConfig("ParametrosCaixa", "TimeOutContingencia", false).ToInt32();
                return lgTimeOutContingenciaPDV > 0 ? lgTimeOutContingenciaPDV : 300000;
            }
            private set { lgTimeOutContingenciaPDV = value; }
        }

        /// <summary>
        /// Final-consumer client code, loaded once in the constructor.
        /// </summary>
        private long lngCdConsFinal;

        double nfeTotalICMSNaoConjugada = 0;
        double vlrTotalISSNaoConjugada = 0;
        bool itemISSQN = false;

        #region Parametros NFCe

        /// <summary>
        /// These fields are copied once in the constructor, so this instance keeps those values
        /// even if clsParametros changes later; NFCeEnvia still reads a few other clsParametros
        /// members directly at send time.
        /// </summary>
        private string URL_SERV_EMIS_NFCE;
        private int TP_EMISSOR_EXTERNO;
        private bool AMBIENTE_PRODUCAO_NFCE;
        private bool IMP_NOM_CLI_COMPRADOR_CUPOM;
        private bool EMITE_INFORMACAO_MINAS_LEGAL;
        private bool EMITE_INFORMACAO_CUPOM_MANIA;
        private string NR_AIDF_E;
        private string NR_PROCESSO_AIDF_E;
        private PDVNFCe.Objetos.enumTpIntegracaoFidel TP_INTEGRACAO_FIDEL;
        private bool IMP_NRCARTAO_FIDEL;
        private bool PONTO_SEM_FRACAO;
        private string MSG_FINAL_CUPOM;
        private string MSG_PROCON;
        private bool FLAG_PERGUNTA_IMP_DANFE_PDV_NFCE;
        private string URL_CONSULTA_NFCE;
        private string FONTE_IBPT;
        private string URL_SERV_CANCEL_NFCE;
        private string URL_SERV_INUT_NFCE;
        private bool FLAG_REGISTRA_DESCONTO_FINAL_VENDA;
        private bool TP_CONTROLE_FIDEL;
        private bool IMP_COD_BARRA_NFCE;
        private string URL_SERV_EMIS_VIA_JSON_NFCE;
        private bool EXIBIR_DESCONTO_ITEM_CUPOM;
        private bool ABATER_ICMS_DESONERADO_VALOR_NOTA_FISCAL;
        private bool EMISSAO_NFC_E_CONJUGADA;
        private bool ENVIAR_DATA_PAG_XML_SEFAZ;
        private bool ENVIAR_CNPJ_RECEB_ID_TERM_PAG_XML_SEFAZ;
        private bool ENVIAR_TAG_CARD_PIX_XML_SEFAZ;
        private bool HABILITAR_REFORMA_TRIBUTARIA;

        #endregion


        /// <summary>
        /// Requires a working connection, because the constructor already queries the database for
        /// the final-consumer client.
        /// </summary>
        public clsNFCe(PDVNFCe.Conexao.clsDBConexao ConexaoDB)
        {
            _CnDB = ConexaoDB;


            URL_SERV_EMIS_NFCE = Objetos.clsParametros.URL_SERV_EMIS_NFCE;
            TP_EMISSOR_EXTERNO = Objetos.clsParametros.TP_EMISSOR_EXTERNO;
            AMBIENTE_PRODUCAO_NFCE = Objetos.clsParametros.AMBIENTE_PRODUCAO_NFCE;
            IMP_NOM_CLI_COMPRADOR_CUPOM = Objetos.clsParametros.IMP_NOM_CLI_COMPRADOR_CUPOM;
            EMITE_INFORMACAO_MINAS_LEGAL = Objetos.clsParametros.EMITE_INFORMACAO_MINAS_LEGAL;
            EMITE_INFORMACAO_CUPOM_MANIA = Objetos.clsParametros.EMITE_INFORMACAO_CUPOM_MANIA;
            NR_AIDF_E = Objetos.clsParametros.NR_AIDF_E;
            NR_PROCESSO_AIDF_E = Objetos.clsParametros.NR_PROCESSO_AIDF_E;
            TP_INTEGRACAO_FIDEL = Objetos.clsParametros.TP_INTEGRACAO_FIDEL;
            IMP_NRCARTAO_FIDEL = Objetos.clsParametros.IMP_NRCARTAO_FIDEL;
            PONTO_SEM_FRACAO = Objetos.clsParametros.PONTO_SEM_FRACAO;
            MSG_FINAL_CUPOM = Objetos.clsParametros.MSG_FINAL_CUPOM;
            MSG_PROCON = Objetos.clsParametros.MSG_PROCON;
            FLAG_PERGUNTA_IMP_DANFE_PDV_NFCE = Objetos.clsParametros.FLAG_PERGUNTA_IMP_DANFE_PDV_NFCE;
            URL_CONSULTA_NFCE = Objetos.clsParametros.URL_CONSULTA_NFCE;
            FONTE_IBPT = Objetos.clsParametros.FONTE_IBPT;
            URL_SERV_CANCEL_NFCE = Objetos.clsParametros.URL_SERV_CANCEL_NFCE;
            URL_SERV_INUT_NFCE = Objetos.clsParametros.URL_SERV_INUT_NFCE;
            FLAG_REGISTRA_DESCONTO_FINAL_VENDA = Objetos.clsParametros.FLAG_REGISTRA_DESCONTO_FINAL_VENDA;
            TP_CONTROLE_FIDEL = Objetos.clsParametros.TP_CONTROLE_FIDEL;
            IMP_COD_BARRA_NFCE = Objetos.clsParametros.IMP_COD_BARRA_NFCE;
            URL_SERV_EMIS_VIA_JSON_NFCE = Objetos.clsParametros.URL_SERV_EMIS_VIA_JSON_NFCE;
            EXIBIR_DESCONTO_ITEM_CUPOM = Objetos.clsParametros.EXIBIR_DESCONTO_ITEM_CUPOM;
            ABATER_ICMS_DESONERADO_VALOR_NOTA_FISCAL = Objetos.clsParametros.ABATER_ICMS_DESONERADO_VALOR_NOTA_FISCAL;
            EMISSAO_NFC_E_CONJUGADA = Objetos.clsParametros.EMISSAO_NFC_E_CONJUGADA;
            ENVIAR_DATA_PAG_XML_SEFAZ = Objetos.clsParametros.ENVIAR_DATA_PAG_XML_SEFAZ;
            ENVIAR_CNPJ_RECEB_ID_TERM_PAG_XML_SEFAZ = Objetos.clsParametros.ENVIAR_CNPJ_RECEB_ID_TERM_PAG_XML_SEFAZ;
            ENVIAR_TAG_CARD_PIX_XML_SEFAZ = Objetos.clsParametros.ENVIAR_TAG_CARD_PIX_XML_SEFAZ;


            // This database lookup runs during construction, so a failure here surfaces when the
            // object is created, not when a note is sent.
            PersistenciaDB.Cliente oCliente = new PersistenciaDB.Cliente(_CnDB);
            lngCdConsFinal = oCliente.GetClienteConsFinal();

            HABILITAR_REFORMA_TRIBUTARIA = Objetos.clsParametros.HABILITAR_REFORMA_TRIBUTARIA;
        }


        /// <summary>
        /// Writes a SEFAZ protocol result into the matching est_nfce_env row, which is keyed by
        /// company, branch, series and note number taken from drNFCe. It returns true on success;
        /// any exception, including a failed update, is logged to the contingency log and turns
        /// into false.
        /// </summary>
        private bool AtualizaNFCe(DataRow drNFCe, ZalreRo.ClassesNFe.infProt protNFCe)
        {
            StringBuilder param = new StringBuilder();
            StringBuilder sbLog = new StringBuilder();
            DataSet ds = new DataSet();

            try
            {
                List<string> campos = new List<string>();
                List<Object> valores = new List<object>();

                // When dhRecbto does not parse as a date, the current local time is used for both
                // dt_emis_contg and dt_atu.
                DateTime dtEmiContg = DateTime.Now;

                if (protNFCe.dhRecbto.IsDate())
                {
                    dtEmiContg = protNFCe.dhRecbto.ToDate();
                }

                sbLog.AppendLine("Atualizando dados do registro no banco de dados...");
                sbLog.AppendLine("ds_motivo: " + protNFCe.xMotivo);
                sbLog.AppendLine("dt_emis_contg: " + dtEmiContg.FormatarData("dd/MM/yyyy"));

                // A non-empty protocol number means the note was authorized, so the stored XML,
                // the protocol and the pending flag are all updated. Otherwise only the reason and
                // date are written, with sts_pend set to 2.
                if (protNFCe.nProt != "")
                {

                    int ini = 0;
                    int qtd = 0;

                    // The stored XML starts at the enviNFe envelope when that tag appears after
                    // position 0, and otherwise at the NFe element. If neither tag is found,
                    // IndexOf returns -1 and Substring throws, which is caught and gives false.
                    if (protNFCe.nProt != "" && protNFCe.xmlNFe.IndexOf("<enviNFe") > 0)
                    {
                        ini = protNFCe.xmlNFe.IndexOf("<enviNFe");
                        qtd = protNFCe.xmlNFe.Length - ini;
                    }
                    else
                    {
                        ini = protNFCe.xmlNFe.IndexOf("<NFe");
                        qtd = protNFCe.xmlNFe.Length - ini;
                    }

                    campos.Add("aut_nfce");
                    campos.Add("ds_motivo");
                    campos.Add("dt_emis_contg");
                    campos.Add("sts_pend");
                    campos.Add("xml_nfce");
                    campos.Add("flag_consolidado");
                    campos.Add("dt_atu");

                    valores.Add(protNFCe.nProt);
                    valores.Add(protNFCe.xMotivo);
                    valores.Add(dtEmiContg.PreparaDataHora());
                    // Inside this branch nProt is known to be non-empty, so this always writes 0.
                    valores.Add(protNFCe.nProt != "" ? 0 : 1);
                    valores.Add(protNFCe.xmlNFe.Substring(ini, qtd));
                    valores.Add(0);
                    valores.Add(dtEmiContg.PreparaDataHora());

                    sbLog.AppendLine("aut_nfce: " + protNFCe.nProt);
                    sbLog.AppendLine("sts_pend: " + (protNFCe.nProt != "" ? "0" : "1"));
                    sbLog.Append("xml_nfce: " + protNFCe.xmlNFe.Substring(ini, qtd));
                }
                else
                {
                    campos.Add("ds_motivo");
                    campos.Add("dt_atu");
                    campos.Add("sts_pend");

                    valores.Add(protNFCe.xMotivo);
                    valores.Add(dtEmiContg.PreparaDataHora());
                    valores.Add(2);
                }

                LogContingencia(sbLog.ToString());
                LogContingencia(" ");

                // Series text has its single quotes doubled before being placed in the WHERE
                // clause; the note number is converted to a long first.
                string stroWhere = " cd_emp = " + PDVNFCe.Objetos.clsObjetos.intCdEmp.ToString();

                stroWhere = stroWhere + " AND cd_filial = " + Objetos.clsObjetos.intCdFilial.ToString();
                stroWhere = stroWhere + " AND cd_nf_serie = '" + drNFCe["cd_nf_serie"].ToString().Replace("'", "''") + "'";
                stroWhere = stroWhere + " AND cd_nf = " + drNFCe["cd_nf"].ToLong().ToString();

                if (!_CnDB.Update("est_nfce_env", campos, valores, stroWhere))
                {
                    // A false result from Update is turned into an exception so that it goes
                    // through the same logging and false return as other failures.
                    throw new Exception("Não foi possível alterar status do orcamento.");
                }

                return true;
            }
            catch (Exception ex)
            {
                LogContingencia(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Emits the current sale's note and returns true only when it ends up authorized or
        /// accepted in offline contingency. Every rejection, error or handled exception returns
        /// false. When forcarEmissaoPeloPDV is true, the note is sent straight to SEFAZ even if an
        /// external emitter URL is configured.
        /// </summary>
        public bool NFCeEnvia(bool forcarEmissaoPeloPDV = false)
        {
            PDVNFCe.ClassesBD.PDV_CX_NFCE objCX_NFCE = null;

            StringBuilder sbLog = null;
            StringBuilder sb = null;
            DataSet ds = null;
            ZalreRo.clsItecNFe oItecNFe = null;
            ZalreRo.ClassesNFe.infProt oInfProt = null;
            ZalreRo.ClassesNFe.NFe oNFe = null;

            try
            {
                objCX_NFCE = new PDVNFCe.ClassesBD.PDV_CX_NFCE();
                sbLog = new StringBuilder();
                sb = new StringBuilder();
                ds = new DataSet();
                oItecNFe = new ZalreRo.clsItecNFe();
                // The emitter timeout comes from a parameter read at send time, not from the
                // snapshot taken in the constructor.
                oItecNFe.Timeout = Basicos.ExtensionMethods.ToLong(Objetos.clsParametros.EMISSOR_EXTERNO_TIMEOUT);
                oInfProt = new ZalreRo.ClassesNFe.infProt();
                oNFe = new ZalreRo.ClassesNFe.NFe();
                this.BloqueiaContingencia = false;

                // This value is taken from the constructor snapshot and chooses the send method
                // and the painel-specific handling below; it is separate from the TpEmisExterno
                // value computed further down.
                ZalreRo.Objetos.TipoEmissorExterno tipoEmissorExterno = (ZalreRo.Objetos.TipoEmissorExterno)this.TP_EMISSOR_EXTERNO;

                if (Objetos.clsObjetos.Emissor != PDVNFCe.Objetos.enumTipoEmissor.MFE)
                {
                    this.MostraMsg("Preenchendo dados da NFCe...");
                }
                else
                {
                    this.MostraMsg("Preenchendo dados da MFe...");
                }

                sb = PersistenciaDB.Produtos.Imposto.ObtemDadosNota(Objetos.clsObjetos.intCdEmp, Objetos.clsObjetos.intCdFilial, Objetos.clsObjetos.intNrCaixa, PersistenciaDB.Venda.lngCdVd, string.Empty, 0, Objetos.enumStProdVd.stNormal);
                // Only the first row of the first table is used for ECF number, series and sale
                // code; no row at all aborts with a critical message.
                if (!this._CnDB.getReg(ref ds, sb, 1))
                {
                    this.Mensagem("Dados da venda não encontrado para transmissão da NFCe.", clsNFCe.enumTpMensagem.Critica);
                    return false;
                }

                var nrEcf = ds.Tables[0].Rows[0]["nr_ecf"].ToLong();
                _serie = ds.Tables[0].Rows[0]["cd_nf_serie"].ToString();

                oNFe.CdVenda.CdVenda = ds.Tables[0].Rows[0]["cd_vd"].ToLong();
                // The sale date comes from clsFuncoes.GetData, not from the sale row.
                oNFe.CdVenda.DtVenda = clsFuncoes.GetData().ToDate();

                // Busca dados do certificado
                if (!this.PreencheDadosCertificado(objCX_NFCE, ref this.ArqCertificado, ref this.senhaCertificado))
                {
                    // When the certificate lookup fails, the configuration row is loaded by
                    // company, branch and cashier instead; if that also fails, emission is
                    // aborted.
                    objCX_NFCE.cd_emp = Objetos.clsObjetos.intCdEmp;
                    objCX_NFCE.cd_filial = Objetos.clsObjetos.intCdFilial;
                    objCX_NFCE.cd_cx = Objetos.clsObjetos.intNrCaixa;

                    if (!this._CnDB.getReg<ClassesBD.PDV_CX_NFCE>(ref objCX_NFCE, 1))
                    {
                        this.Mensagem("Dados de configuração da NFCe não foi encontrado.\nCertificado Digital nao foi encontrado.", clsNFCe.enumTpMensagem.Critica);
                        return false;
                    }
                }

                if (Objetos.clsObjetos.Emissor != PDVNFCe.Objetos.enumTipoEmissor.MFE)
                {
                    // Filling fails fast: a false return here ends NFCeEnvia with false and
                    // nothing is transmitted.
                    if (!PreencheDados(ref oNFe, ds))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!PreencheDadosMFE(ref oNFe, ds))
                    {
                        return false;
                    }
                }

                // XML and working files go under NFCe and NFCe\xml in the current working
                // directory; both folders are created if they are missing.
                string strCaminho = System.IO.Path.Combine(Environment.CurrentDirectory, "NFCe");
                string strCaminhoXml = System.IO.Path.Combine(strCaminho, "xml");

                if (!Directory.Exists(strCaminho))
                {
                    Directory.CreateDirectory(strCaminho);
                }

                if (!Directory.Exists(strCaminhoXml))
                {
                    Directory.CreateDirectory(strCaminhoXml);
                }

                oItecNFe.Versao3QrCode = Objetos.clsParametros.HABILITAR_QRCODE_VERSAO_3_NFCE;
                oItecNFe.FolderNFe = strCaminho;
                oItecNFe.FolderDestinoXml = strCaminhoXml;
                oItecNFe.IndSincrono = 1;
                oItecNFe.SerialCertificado = objCX_NFCE.serial_cert;
                oItecNFe.ArquivoCertificado = this.ArqCertificado;
                oItecNFe.certpass = this.senhaCertificado;
                oItecNFe.IDToken = objCX_NFCE.id_token;
                oItecNFe.CSCToken = objCX_NFCE.csc_token;
                // Contingency is decided by the emission type the fill step placed on the note,
                // and it in turn selects the URL on the next line.
                oItecNFe.Contigencia = (oNFe.ide.tpEmis == ZalreRo.Objetos.enumTipoEmissao.tm_contingencia_off_line);
                oItecNFe.URLConsChave = URL_CONSULTA_NFCE;
                oItecNFe.UrlEmissorExterno = BuscaURLEmissor(oItecNFe.Contigencia);
                // Falls back to direct SEFAZ when emission is forced through the PDV or when no
                // external URL was found, for example in Painel mode during contingency.
                oItecNFe.TpEmisExterno = !forcarEmissaoPeloPDV && !string.IsNullOrEmpty(oItecNFe.UrlEmissorExterno) ? (ZalreRo.Objetos.TipoEmissorExterno)this.TP_EMISSOR_EXTERNO : ZalreRo.Objetos.TipoEmissorExterno.DiretoSefaz;
                // For MFE, the software-house CNPJ comes from the development kit, unless its
                // manufacturer code is 0, in which case the general CNPJ is used.
                oItecNFe.SATCNPJSoftwareHouse = Objetos.clsObjetos.Emissor != PDVNFCe.Objetos.enumTipoEmissor.MFE ? Objetos.clsObjetos.CNPJSoftwareHouse : Objetos.clsObjetos.DadosKitDesenvMFE.obtemFabricanteKitDesenvMFE() == 0 ? Objetos.clsObjetos.CNPJSoftwareHouse : Objetos.clsObjetos.DadosKitDesenvMFE.ObtemCNPJSoftwareHouse();
                if (Objetos.clsObjetos.Emissor == PDVNFCe.Objetos.enumTipoEmissor.MFE)
                {
                    // For MFE, NFC-e stays enabled when the MFE session allows contingency or when
                    // the environment is not production.
                    oItecNFe.NFCeHabilitada = Objetos.clsObjetos.DadosSessaoMFE.ContingenciaHabilitada() || !Objetos.clsParametros.AMBIENTE_PRODUCAO_NFCE;
                    oItecNFe.SATCodigoAtivacao = objCX_NFCE.ativacao_sat;
                    oItecNFe.SATCodigoCaixa = Objetos.clsObjetos.intNrCaixa;
                    oItecNFe.SATFabricante = objCX_NFCE.fabricante_sat;
                    oItecNFe.SATSignAC = objCX_NFCE.sign_sat;
                    // A non-empty municipal registration selects the normal-activity ISSQN regime
                    // and turns on ISSQN apportionment.
                    if (oNFe.emit.IM.Length > 0)
                    {
                        oItecNFe.RegTribISSQNSAT = ZalreRo.Objetos.RegTribISSQN.exigAtivNorm.GetHashCode();
                        oItecNFe.SATIndRatISSQN = true;
                    }
                    else
                    {
                        oItecNFe.SATIndRatISSQN = false;
                    }
                    oItecNFe.FolderInputMFe = Objetos.clsObjetos.FoldeInputMFe;
                    oItecNFe.FolderOutputMFe = Objetos.clsObjetos.FoldeOutputMFe;
                }
                else
                {
                    oItecNFe.NFCeHabilitada = Objetos.clsParametros.DESABILITAR_MFE_CEARA_PDV_NFCE;
                    oItecNFe.SATCodigoAtivacao = objCX_NFCE.ativacao_sat;
                    oItecNFe.SATCodigoCaixa = Objetos.clsObjetos.intNrCaixa;
                    oItecNFe.SATFabricante = objCX_NFCE.fabricante_sat;
                    oItecNFe.SATIndRatISSQN = true;
                    oItecNFe.SATSignAC = objCX_NFCE.sign_sat;
                }
                oItecNFe.VersaoLayoutMFEeSAT = Objetos.clsObjetos.VersaoLayoutMFEeSAT;
                oItecNFe.EmissorMFE = Objetos.clsObjetos.Emissor == PDVNFCe.Objetos.enumTipoEmissor.MFE;

                // Logs which route is being attempted: the external URL, direct SEFAZ or
                // contingency. Only one message is written per call.
                if (!string.IsNullOrEmpty(oItecNFe.UrlEmissorExterno))
                {
                    clsFuncoes.LogSistema(new string('*', 30), false, false);
                    clsFuncoes.LogSistema(string.Format("Tentativa de emissao por emissor externo: {0}", oItecNFe.UrlEmissorExterno), false, false);
                    clsFuncoes.LogSistema(new string('*', 30), false, false);
                }
                else if (!oItecNFe.Contigencia)
                {
                    clsFuncoes.LogSistema(new string('*', 30), false, false);
                    clsFuncoes.LogSistema("Tentativa de emissao diretamente na SEFAZ.", false, false);
                    clsFuncoes.LogSistema(new string('*', 30), false, false);
                }
                else if (oItecNFe.Contigencia)
                {
                    clsFuncoes.LogSistema(new string('*', 30), false, false);
                    clsFuncoes.LogSistema("Tentativa de emissao em contingencia.", false, false);
                    clsFuncoes.LogSistema(new string('*', 30), false, false);
                }

                clsFuncoes.GeraLogObjeto<clsItecNFe>(oItecNFe, "Informacoes para emissao NFCe:");

                if (Objetos.clsObjetos.Emissor != PDVNFCe.Objetos.enumTipoEmissor.MFE)
                {
                    this.MostraMsg("Validando NFCe...");
                }
                else
                {
                    this.MostraMsg("Transmitindo MFe...");
                }

                // Holds the last cStat mapped to the rejection enum; the checks after the loop
                // read it.
                NFCe.enumRejeicaoNFCe rejeicaoNFCe;

                // The loop ends only through a return on success or a break on any result that is
                // neither success nor a request for contingency. A contingency request rewrites
                // the note and sends it again.
                while (true)
                {
                    // The NewPainel emitter uses its own send method; every other emitter type
                    // goes through Enviar.
                    if (tipoEmissorExterno == ZalreRo.Objetos.TipoEmissorExterno.NewPainel)
                    {
                        oInfProt = oItecNFe.EnviarNFCeNewPainel(oNFe);
                    }
                    else
                    {
                        oInfProt = oItecNFe.Enviar(oNFe);
                    }

                    sbLog.AppendLine(" Autorização: " + oInfProt.nProt);
                    sbLog.AppendLine(" Chave: " + oInfProt.chNFe);
                    sbLog.AppendLine(" Nota: " + oNFe.ide.nNF.ToString());
                    sbLog.AppendLine(" cStat: " + oInfProt.cStat);
                    sbLog.AppendLine(" Motivo: " + oInfProt.xMotivo);
                    sbLog.AppendLine(" Contingência: " + (oNFe.ide.tpEmis == ZalreRo.Objetos.enumTipoEmissao.tm_contingencia_off_line ? "Sim" : "Não"));

                    // sbLog is never cleared, so on a contingency resend the log holds the earlier
                    // attempt's lines followed by the new ones.
                    GravaLog(sbLog.ToString());

                    Boolean bpParana = (oNFe.ide.cUF == SatUF.SP.GetHashCode());
                    // cStat is parsed to a number and cast straight to the enum; for example, "0"
                    // maps to the enum member with value 0.
                    rejeicaoNFCe = (NFCe.enumRejeicaoNFCe)((long)oInfProt.cStat.ToLong());

                    // A protocol number means authorization. The sale is recorded in SQLite as
                    // sent, saved as the last authorized receipt, and updated in the main database
                    // before returning true.
                    if (!string.IsNullOrEmpty(oInfProt.nProt))
                    {
                        clsFuncoes.LogSistema("Atualizando status envio sefaz Banco SqLite", false, false);
                        var controleSqLite = new PDV_NFCE_CONTROLE_SQLITE()
                        {
                            cd_vd = PersistenciaDB.Venda.lngCdVd,
                            chave = oInfProt.chNFe,
                            serie = oNFe.ide.serie.ToString(),
                            numero_nf = oNFe.ide.nNF,
                            status_id = (int)Objetos.EnumStEnvioSefaz.EnviadoSefaz,
                            aut_nfce = (string)oInfProt.nProt,
                            dt_vd = (DateTime)oNFe.CdVenda.DtVenda
                        };

                        ConexaoSqLite.Add(controleSqLite);

                        Objetos.clsObjetos.UltimoCupomAutorizado = controleSqLite;

                        this.MostraMsg("NFCe " + oNFe.ide.nNF.Formatar("0000000") + " autorizada.");
                        clsFuncoes.Pausa(0.5);
                        this.MostraMsg("Autorização: " + oInfProt.nProt);
                        clsFuncoes.Pausa(0.5);
                        this.AtualizaDadosNota(oNFe.CdVenda.CdVenda, oNFe, oInfProt, tipoEmissorExterno);
                        return true;
                    }
                    else if (oNFe.ide.tpEmis == ZalreRo.Objetos.enumTipoEmissao.tm_contingencia_off_line && !bpParana && oInfProt.cStat == "0"
                        || bpParana && oInfProt.cStat == "0")
                    {
                        // Accepted in offline contingency: it is also recorded in SQLite with the
                        // sent status, but UltimoCupomAutorizado is not updated on this path.
                        this.MostraMsg("Nota gerada em contingência...");
                        clsFuncoes.Pausa(0.5);
                        var controleSqLite = new PDV_NFCE_CONTROLE_SQLITE()
                        {
                            cd_vd = PersistenciaDB.Venda.lngCdVd,
                            chave = oInfProt.chNFe,
                            serie = oNFe.ide.serie.ToString(),
                            numero_nf = oNFe.ide.nNF,
                            status_id = (int)Objetos.EnumStEnvioSefaz.EnviadoSefaz,
                            aut_nfce = (string)oInfProt.nProt,
                            dt_vd = (DateTime)oNFe.CdVenda.DtVenda
                        };

                        ConexaoSqLite.Add(controleSqLite);

                        this.AtualizaDadosNota(oNFe.CdVenda.CdVenda, oNFe, oInfProt, tipoEmissorExterno);
                        return true;
                    }
                    else if (rejeicaoNFCe == NFCe.enumRejeicaoNFCe.EMITIR_CONTINGENCIA)
                    {
                        // Switches the note to offline contingency, using the emission time as
                        // contingency time and the returned reason as justification. It then
                        // clears the previous result and flags the emitter, so the next pass of
                        // the loop sends it again.
                        this.MostraMsg("Entrando em modo de contingência...");
                        oNFe.ide.tpEmis = ZalreRo.Objetos.enumTipoEmissao.tm_contingencia_off_line;
                        oNFe.ide.dhCont = oNFe.ide.dhEmi;
                        oNFe.ide.xJust = oInfProt.xMotivo;
                        oInfProt = new infProt();
                        oItecNFe.Contigencia = true;
                    }
                    else
                    {
                        break;
                    }
                }

                // Verifica se esta tendo produtos sem NCM
                if (rejeicaoNFCe == NFCe.enumRejeicaoNFCe.NCM_INEXISTENTE)
                {
                    // Caso esteja, informa ao usuário e cancela emissão.
                    if (this.MensagemProdutoSemNCM(oNFe, oInfProt.cStat, oInfProt.xMotivo))
                    {
                        // The product message was shown, so emission is cancelled here. If the
                        // message could not be built, execution continues to the checks below and
                        // ends in the final else branch.
                        return false;
                    }
                    else if (tipoEmissorExterno == ZalreRo.Objetos.TipoEmissorExterno.NewPainel) this.BloqueiaContingencia = true;
                }

                // Duplicity or an already voided number locks the cashier with the ECF number and
                // series, and no contingency is attempted.
                if (rejeicaoNFCe == NFCe.enumRejeicaoNFCe.NUMERACAO_DUPLICIDADE_CHAVE_DIFERENTE
                    || rejeicaoNFCe == NFCe.enumRejeicaoNFCe.NUMERACAO_DUPLICIDADE_MESMA_CHAVE
                    || rejeicaoNFCe == NFCe.enumRejeicaoNFCe.NFE_JA_INUTILIZADA)
                {
                    StringBuilder tagObservacao = new StringBuilder();
                    tagObservacao.AppendLine("Duplicidade de NF-e. ");
                    if (rejeicaoNFCe == NFCe.enumRejeicaoNFCe.NFE_JA_INUTILIZADA)
                    {
                        tagObservacao.AppendLine("NF-e ja esta inutilizada na Base de dados da SEFAZ.");
                    }
                    else
                    {
                        tagObservacao.AppendLine("Com diferença na Chave de Acesso.");
                    }

                    // Bloqueia Caixa
                    clsFuncoes.BloqueiaCaixaPorDuplicidade(tagObservacao.ToString(), nrEcf.ToString(), this._serie);

                    if (tipoEmissorExterno == ZalreRo.Objetos.TipoEmissorExterno.NewPainel) this.BloqueiaContingencia = true;
                    return false;
                }
                else if (rejeicaoNFCe == NFCe.enumRejeicaoNFCe.NAO_INFORMADO_RESP_TECNICO)
                {
                    // Thrown on purpose so that the catch below closes the system for
                    // reconfiguration.
                    throw new ZalreRo.ExcecaoResponsavelTecnico(oInfProt.xMotivo);
                }
                else
                {
                    // Verifica se a emissão acima é pelo painel e se a nota está no banco do painel.
                    if (tipoEmissorExterno == ZalreRo.Objetos.TipoEmissorExterno.NewPainel)
                    {
                        // Per the messages below, codes under 9000 are SEFAZ rejections, which
                        // block contingency, while 9000 and above are painel communication
                        // failures; for example, "9001" leaves contingency allowed. Non-numeric
                        // text goes through ToLong before the comparison.
                        if (oInfProt.cStat.Trim().ToLong() < 9000)
                        {
                            BloqueiaContingencia = true;
                            Mensagem("Emissão da NFCe cancelada devido ao retorno da SEFAZ: " + oInfProt.cStat + "-" + oInfProt.xMotivo, enumTpMensagem.Informacao);
                        }
                        else
                        {
                            BloqueiaContingencia = false;
                            Mensagem("NFCe emitida em Contingência por falha de comunicação com o painel.\nDevido ao retorno: " + oInfProt.cStat + "-" + oInfProt.xMotivo, enumTpMensagem.Informacao);

                        }

                    }
                    else
                    {
                        Mensagem("NFCe emitida em Contingência.\nDevido ao retorno da SEFAZ: " + oInfProt.cStat + "-" + oInfProt.xMotivo, enumTpMensagem.Informacao);

                    }

                    // Every path that reaches here returns false, including the cases the messages
                    // describe as emitted in contingency.
                    return false;
                }
            }
            catch (ZalreRo.ExcecaoResponsavelTecnico ex1)
            {
                // The technical-responsible error closes the system, while the certificate error
                // below calls FecharSistema(true), which the message describes as a restart.
                clsFuncoes.Advertencia(string.Format("{0}\nO sistema será fechado para a reconfiguração.", ex1.Message.ToString()));
                clsFuncoes.FecharSistema();
                return false;
            }
            catch (ZalreRo.ExcecaoCertificadoDigital ex2)
            {
                clsFuncoes.Advertencia(string.Format("{0}\nO sistema será reiniciado para a reconfiguração.", ex2.Message.ToString()));
                clsFuncoes.FecharSistema(true);
                return false;
            }
            catch (Exception ex)
            {
                // Any other failure, including an invalid emitter URL raised by BuscaURLEmissor,
                // is shown as a critical message and returns false.
                this.Mensagem(ex.Message.ToString(),enumTpMensagem.Critica);
                return false;
            }
        }

        /// <summary>
        /// Returns the JSON painel URL with branch and series appended, for example base
        /// "?filial=3&amp;serie=1". An invalid base URL throws instead, so _serie must already be
        /// set.
        /// </summary>
        private String ObtemURLEmissorPainelViaJson()
        {
            var url = URL_SERV_EMIS_VIA_JSON_NFCE;

            if (!clsFuncoes.ehURLValida(url))
            {
                url = string.Empty;
                throw new Exception("Url do parâmetro URL_SERV_EMIS_VIA_JSON_NFCE para emissão da nota inválida");
            }

            return url + string.Format("?filial={0}&serie={1}", Objetos.clsObjetos.intCdFilial, _serie);
        }
        /// <summary>
        /// Returns the XML painel URL unchanged, or throws when clsFuncoes.ehURLValida rejects it.
        /// </summary>
        private String ObtemURLEmissorPainelViaXml()
        {
            var url = URL_SERV_EMIS_NFCE;
            if (!clsFuncoes.ehURLValida(url))
            {
                url = string.Empty;
                throw new Exception("Url do parâmetro URL_SERV_EMIS_NFCE para emissão da nota inválida");
            }

            return url;
        }

        /// <summary>
        /// Switches on the global clsObjetos.TipoDeEmissorExterno, not on the TP_EMISSOR_EXTERNO
        /// field. NewPainel always builds its URL, Painel gives an empty URL in contingency, and
        /// DiretoSefaz or any other value gives an empty string. An empty string makes NFCeEnvia
        /// send directly to SEFAZ.
        /// </summary>
        private String BuscaURLEmissor(bool ehContigencia = false)
        {
            String url = string.Empty;

            switch (Objetos.clsObjetos.TipoDeEmissorExterno)
            {
                case Objetos.TipoDeEmissorExterno.NewPainel:
                    url = ObtemURLEmissorPainelViaJson();
                    break;
                case Objetos.TipoDeEmissorExterno.Painel:
                    url = ehContigencia ? string.Empty : ObtemURLEmissorPainelViaXml();
                    break;
                case Objetos.TipoDeEmissorExterno.DiretoSefaz:
                    url = string.Empty;
                    break;
            }


            return url;
        }

        /// <summary>
        /// Monta mensagem ao usuário para informar produto sem NCM
        /// </summary>
        private Boolean MensagemProdutoSemNCM(ZalreRo.ClassesNFe.NFe NFe, string cStat, string xMotivo)
        {
            // Returns true only after it has shown a message naming the product that the SEFAZ
            // reason points to. A zero item number or any parsing or indexing error returns false.
            try
            {
                // Lista produto na mensagem
                int pos = xMotivo.ToLower().IndexOf("[nitem:") + 7;
                // The item number is the text between "[nitem:" and the next "]", matched without
                // case. For example, "... [nItem:3]" gives pos just after the colon, the substring
                // "3", and product det[2], because the item is one-based.
                int posf = xMotivo.IndexOf("]", pos);

                int nItem = xMotivo.Substring(pos, posf - pos).ToInt32();

                if (nItem == 0)
                {
                    return false;
                }

                // Monta mensagem
                Mensagem(
                    "NFCe não autorizada. \nRetorno SEFAZ: " + cStat + "-" + xMotivo + "\n\n"
                        + NFe.det[nItem - 1].Prod.cProd.ToLong().Formatar("000000") + " - " + NFe.det[nItem - 1].Prod.xProd, enumTpMensagem.Critica);

                // True tells NFCeEnvia to stop emission right away without blocking contingency.
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

    }
}
