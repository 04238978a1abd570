/*
 * Drives the sale screen of the point of sale. The constructor sets up the label layout and copies
 * sale parameters from clsParametros and clsParametrosPromo into private fields. It then loads the
 * LGPD consent settings from the database and prepares the screen. frmVendas_Load checks for a
 * pending sale, validates the cashier configuration and shows an optional observation panel. Other
 * members show or hide on-screen warnings: one for a cash pull-out when the drawer holds enough
 * cash, one near the 23:40 closing time, and the LGPD consent prompt for the current sale's
 * customer. A failure in the constructor or in Load sets booErroLoad, and the form then closes
 * itself at the end of Load.
 */
using Newtonsoft.Json;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.ConcentradorPBM;
using PDVNFCe.Conexao;
using PDVNFCe.Convenio;
using PDVNFCe.Fidelidade;
using PDVNFCe.Integracoes.AceiteLGPD;
using PDVNFCe.BeltaroPromo;
using PDVNFCe.BeltaroPromo.DTO;
using PDVNFCe.Objetos;
using PDVNFCe.OpenCashBack.DTO;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace PDVNFCe.Forms
{
    public partial class frmVendas : frmModelo
    {
        #region VARIÁVEIS
        
        public Form _objForm;
        private int controleSNGPC;

        /// <summary>
        /// These integration objects are built by field initializers, which run before the
        /// constructor body, so Objetos.clsObjetos.CN must already be set when a frmVendas is
        /// created.
        /// </summary>
        private PersistenciaDB.Usuario objUsu = new PersistenciaDB.Usuario(Objetos.clsObjetos.CN);
        private BemMais BemMaisFidelidade = new BemMais(Objetos.clsObjetos.CN);
        private ApiReShop Reshop = new ApiReShop();
        private ApiCresceVendas ApiCresceVendas = new ApiCresceVendas(Objetos.clsObjetos.CN);
        private ApiPropz ApiPropz = new ApiPropz(Objetos.clsObjetos.CN);

        private int impedirVendaPDV = 0;
        private long lngCdOrc = 0;
        private long lngCdVend = 0;
        private long lgnCdVendOrcTele = 0;
        /// <summary>
        /// Starts as true for every new form instance; nothing in this part of the class changes
        /// it.
        /// </summary>
        private bool ExibeTelaOpcaoPromocoes { get; set; } = true;
        private bool UTILIZA_CADASTRO_RECEITA = false;
        private long codigoClientePbm = 0;
        private int intCdFormaPgto = 0;

        private double dblqtdeprod = 0;
        public List<ProdutosDesconto> listaProdComDesconto = null;

        private int intcdit = 0;
        private bool booVdOperador = false;
        private bool booVdFidelidade = false;
        private bool booVdTrocaPontos = false;
        private bool booVdTelevendas = false;
        private bool booBloqDescBalcao = false;
        private bool booErroLoad = false;
        private bool USA_DESCONTO_PGTO = false;
        private double dblPercDescPDV = 0;
        private double dblPontosCliente = 0;
        private bool CALCULO_VENDA_PROD_POR_PESO_OU_QTDE = false;
        private int TP_DESC_MIN_OU_MAX = 0;
        private double QTDE_LIMITE_PONTOS_FIDEL = 0;
        private bool PERMITE_ADICIONAR_PROD_VD_PBM = false;
        private bool PERMITE_MESCLAR_ORCAMENTOS = false;
        private bool IDENTIF_CPF_CLI_PDV = false;
        private bool EMITE_NM_CPF_CLI_VD_CONV = false;
        private bool PERMITE_CPF_PDV = false;
        private bool transacaoNortadexAberta = false;
        private bool SOULINX = false;
        private double VLR_MAX_CONSUMIDOR_FINAL = 0;
        private bool carregouDescVerba = false;
        private bool FIDELIDADE_BEMMAIS_LIBERADA_PARA_FILIAL = false;
        private bool FILIAL_UTILIZA_ORC_ANTIGO = false;
        private bool LIBERA_HUB_DESCONTOS = false;
        private bool FILIAL_EMITE_RPS_PDV = false;
        private bool BLOQUEAR_CONSULTA_PROD_PDV = false;
        private bool VERIFICA_PERMISSAO_REIMPRESSAO_CUPOM = false;
        private bool PERMITE_CONS_PRECO_PDV = false;
        private bool PERMITE_DESCONTOS = false;
        private bool BLOQ_LISTA_ESPERA = false;
        private int QTDE_DIGITOS_CARTAO_FIDELIDADE = 0;
        /// <summary>
        /// Starts at 99 only until CarregaParametrosVenda replaces it with the value from
        /// clsParametros.
        /// </summary>
        private int TP_VALIDACAO_LOTE_PDV = 99;
        private bool IncentivaVendaDotz = false;
        private bool IS_CAIXA_NFSE = false;
        private bool IS_CAIXA_NFCE = false;
        private bool frmFinalizaVendaConfirmouOrCancelouVenda = false;
        private bool USA_BELTARO_PROMO = false;
        private bool BELTARO_PROMO_UTILIZA_FIDELIDADE = false;
        private string URL_BELTARO_PROMO = "";
        private bool BELTARO_PROMO_EXIBE_SUGESTAO_PDV = false;
        private bool BELTARO_PROMO_EXIBE_SUGESTAO = false;
        /// <summary>
        /// Stays null here; no member shown assigns it.
        /// </summary>
        private PDVNFCe.ClassesBD.PDV_VD DadosVendaAtual = null;
        private bool PERGUNTA_CLIENTE = true;

        private PDVNFCe.BeltaroPromo.clsDescontosPromo BeltaroPromo { get; set; }

        private PDVNFCe.BeltaroPromo.DTO.dtoCartaoFidelidade cartaofidelidade { get; set; }

        /// <summary>
        /// vetor de descontos em temp
        /// </summary>
        private List<PDVNFCe.ClassesBD.EST_PROD_DESCONTO_TEMP> consTemp = null;
        /// <summary>
        /// variavel pra guardar os descontos e produtos
        /// </summary>
        public ListaDescontoRetorno listaDescontoPBMDermaClub = null;


        /// <summary>
        /// itensDescontoDermaClub
        /// </summary>
        public List<ItemDescontoFinalizarVenda> itensDescontoDermaClub = null;

        /// <summary>
        /// dermaClub
        /// </summary>
        public DermaClub dermaClub = null;

        /// <summary>
        /// Preenchendo o circulo de informativo de sangria caso a sangra esteja acima de R$xxx,
        /// </summary>
        private SolidBrush elipseSangria = new SolidBrush(Color.Red);
        private bool AdicionaMaisProdutosVdPBM = false;
        private bool FECOP_POR_UF = false;
        public bool retornarAoPdvTelaMelhorDesconto = false;
        private bool informouMsgSangria = false;
        private bool exibirMsgObs = false;

        private bool confirmouDermaClub = false;

        //Parâmetros da venda
        private double VALOR_INF_SANGRIA = 0;
        /// <summary>
        /// From here on, these parameter fields keep their declared defaults until the constructor
        /// calls CarregaParametrosVenda.
        /// </summary>
        private long CD_VEND_DEFAULT = 0;
        private bool AMBIENTE_PRODUCAO_NFCE = false;
        private PDVNFCe.Objetos.enumTpIntegracaoFidel TP_INTEGRACAO_FIDEL = PDVNFCe.Objetos.enumTpIntegracaoFidel.Nenhum;

        bool CarregaFamiliaProdutos = false;
        long CD_PROD_VALE_COMPRA = 0;

        private Graphics formGraphics;
        private bool USA_BALANCA;
        private PDVNFCe.Conexao.clsDBConexao _CnDB;

        private bool nortadexAtivo = false;
        private int tipoProd = 0;
        private double vlrDinheiro = 0;
        private double vlrConv = 0;
        private bool bloquearVlrTeleVendasOrcamento = false;
        public bool vendaFuncionalConvenioCorporativo = false;
        private bool HABILITA_OPENCASHBACK = false;
        private FinalizaVendaOpencashbackDto finalizaVendaOpencashbackDto = null;
        private PDVNFCe.Integracoes.AceiteLGPD.AceiteLGPD clsAceiteLGPD = new PDVNFCe.Integracoes.AceiteLGPD.AceiteLGPD();
        private int CD_CONFIG_ACEITE_LGPD = 0;
        private bool LGPD_VALID_CLIENTES_AVISTA = false;
        private bool LGPD_VALID_CLIENTES_CONVENIO = false;
        private bool LGPD_VALID_CLIENTES_CREDIARIO = false;
        private bool LGPD_NOTIFICAR_PEND_ACEITE = false;
        private bool LGPD_BLOQ_VENDA_ACEITE_PEND = false;
        private string LGPD_MSG_CONFIRMA_PINPAD = "";
        private bool VALIDA_PERMISSAO_ABERTURA_FUNCOES_ADMINISTRATIVAS_TEF = false;
        private bool HABILITA_CRM_BONUS = false;
        private bool SUPORTA_MAIS_DE_UMA_PBM_MESMA_VENDA = false;
        private bool atalhoPressionado = false;
        private bool HABILITA_PLATAFORMA_BELTARO = false;
        private bool possuiPromocaoComBin = false;
        private int informaCdIt = 0;
        #endregion

        #region CONTROLES

        /// <summary>
        /// Container used by the designer-generated code, which InitializeComponent fills in.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblInfoCli;
        private System.Windows.Forms.Label lblInfoVdOper;
        private System.Windows.Forms.Label lblNrVenda;
        private System.Windows.Forms.Label labelVenda;
        private System.Windows.Forms.Label lblNmVendedor;
        private System.Windows.Forms.Label lblNmOperador;
        private System.Windows.Forms.Label labelVendedor;
        private System.Windows.Forms.Label labelOperador;
        private System.Windows.Forms.DataGridView grvProdutos;
        private System.Windows.Forms.TextBox txtCdProd;
        private System.Windows.Forms.Label lblTotProd;
        private System.Windows.Forms.Label lblDescProd;
        private System.Windows.Forms.Label lblPrecoProd;
        private System.Windows.Forms.Label lblCaixa;
        private System.Windows.Forms.Label lblTotQtdeItens;
        private System.Windows.Forms.Label lblTotQtdeProd;
        private System.Windows.Forms.Label lblQtdeProd;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblDsProd;
        private System.Windows.Forms.Label lblDataMov;
        private System.Windows.Forms.Label lblModeloImp;
        private System.Windows.Forms.Label labelModeloImp;
        private System.Windows.Forms.Label lblnfHomolog;
        private System.Windows.Forms.Label lblInfSangria;
        private System.Windows.Forms.Label lblInfoConv;
        private System.Windows.Forms.Label lblItem;
        private System.Windows.Forms.Label lblProd;
        private System.Windows.Forms.Label lblFechaCaixa;
        private System.Windows.Forms.Timer fechamentocaixa;
        private System.Windows.Forms.Label lblCuponsPendentes;
        private System.Windows.Forms.Label lblValorTotalDescontos;
        private System.Windows.Forms.Label lblDescontoTotal;
        private System.Windows.Forms.Label lblSubTotal;
        private System.Windows.Forms.Label lblTotVenda;
        private System.Windows.Forms.Label lblModoContg;
        private System.Windows.Forms.Label lblDescAplicado;
        private System.Windows.Forms.Label lblAtalhoPromoCode;
        private System.Windows.Forms.Label lblVoucherBeltaroPromo;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Item;
        private System.Windows.Forms.DataGridViewTextBoxColumn Produto;
        private System.Windows.Forms.DataGridViewTextBoxColumn Frete;
        private System.Windows.Forms.DataGridViewTextBoxColumn Qtde;
        private System.Windows.Forms.DataGridViewTextBoxColumn Unitario;
        private System.Windows.Forms.DataGridViewTextBoxColumn Desc;
        private System.Windows.Forms.DataGridViewTextBoxColumn Total;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblPropz;
        private System.Windows.Forms.Panel pnlBaseMsg;
        private System.Windows.Forms.Label lblObs;
        private System.Windows.Forms.TextBox txtObs;

        #endregion

        #region EVENTOS FORM

        /// <summary>
        /// Construtor
        /// </summary>
        public frmVendas()
        {
            // Must run first, because the later setup steps work on controls such as picPrincipal
            // and the labels, and those are created here.
            InitializeComponent();
            try
            {
                // The labels are placed on picPrincipal before the parameters are read, so the
                // layout step does not depend on any parameter.
                CarregaControlesFormVenda();

                // Reads the parameters before the image choice below, because that choice uses the
                // SOULINX value copied here.
                CarregaParametrosVenda();

                // The default background image is loaded only when SOULINX is false; otherwise
                // picPrincipal keeps whatever image the designer gave it.
                if (!SOULINX)
                {
                    this.picPrincipal.Image = global::PDVNFCe.Properties.Resources.picPrincipal_Image;
                }
                // Runs last, after the controls and parameters are ready.
                Limpar();
            }
            catch (Exception ex)
            {
                // Any exception in setup is reported to the user and then recorded in booErroLoad,
                // so the form is not used half-built; frmVendas_Load checks this flag and closes
                // the form.
                Basicos.clsFuncoes.Critica(ex.Message, ex);
                booErroLoad = true;
            }
        }

        #region SANGRIA

        /// <summary>
        /// Passes picPrincipal, together with each label that overlays the main image, to
        /// clsFuncoes.ControlParent, one call per label.
        /// </summary>
        private void CarregaControlesFormVenda()
        {
            PDVNFCe.Basicos.clsFuncoes.ControlParent(this.picPrincipal, this.lblDsProd);
            PDVNFCe.Basicos.clsFuncoes.ControlParent(this.picPrincipal, this.lblQtdeProd);
            PDVNFCe.Basicos.clsFuncoes.ControlParent(this.picPrincipal, this.lblPrecoProd);
            PDVNFCe.Basicos.clsFuncoes.ControlParent(this.picPrincipal, this.lblDescProd);
            PDVNFCe.Basicos.clsFuncoes.ControlParent(this.picPrincipal, this.lblTotProd);
            PDVNFCe.Basicos.clsFuncoes.ControlParent(this.picPrincipal, this.labelVenda);
            PDVNFCe.Basicos.clsFuncoes.ControlParent(this.picPrincipal, this.lblNrVenda);
            PDVNFCe.Basicos.clsFuncoes.ControlParent(this.picPrincipal, this.lblTotVenda);
            PDVNFCe.Basicos.clsFuncoes.ControlParent(this.picPrincipal, this.lblCaixa);
            PDVNFCe.Basicos.clsFuncoes.ControlParent(this.picPrincipal, this.lblDataMov);
            PDVNFCe.Basicos.clsFuncoes.ControlParent(this.picPrincipal, this.labelOperador);
            PDVNFCe.Basicos.clsFuncoes.ControlParent(this.picPrincipal, this.labelVendedor);
            PDVNFCe.Basicos.clsFuncoes.ControlParent(this.picPrincipal, this.lblNmOperador);
            PDVNFCe.Basicos.clsFuncoes.ControlParent(this.picPrincipal, this.lblNmVendedor);
            PDVNFCe.Basicos.clsFuncoes.ControlParent(this.picPrincipal, this.lblInfoVdOper);
            PDVNFCe.Basicos.clsFuncoes.ControlParent(this.picPrincipal, this.lblInfoCli);
            PDVNFCe.Basicos.clsFuncoes.ControlParent(this.picPrincipal, this.lblInfoConv);
            PDVNFCe.Basicos.clsFuncoes.ControlParent(this.picPrincipal, this.labelModeloImp);
            PDVNFCe.Basicos.clsFuncoes.ControlParent(this.picPrincipal, this.lblModeloImp);
            PDVNFCe.Basicos.clsFuncoes.ControlParent(this.picPrincipal, this.lblTotQtdeItens);
            PDVNFCe.Basicos.clsFuncoes.ControlParent(this.picPrincipal, this.lblTotQtdeProd);
            PDVNFCe.Basicos.clsFuncoes.ControlParent(this.picPrincipal, this.lblItem);
            PDVNFCe.Basicos.clsFuncoes.ControlParent(this.picPrincipal, this.lblProd);
            PDVNFCe.Basicos.clsFuncoes.ControlParent(this.picPrincipal, this.lblFechaCaixa);
            PDVNFCe.Basicos.clsFuncoes.ControlParent(this.picPrincipal, this.lblCuponsPendentes);
            PDVNFCe.Basicos.clsFuncoes.ControlParent(this.picPrincipal, this.lblValorTotalDescontos);
            PDVNFCe.Basicos.clsFuncoes.ControlParent(this.picPrincipal, this.lblDescontoTotal);
            PDVNFCe.Basicos.clsFuncoes.ControlParent(this.picPrincipal, this.lblTotVenda);
            PDVNFCe.Basicos.clsFuncoes.ControlParent(this.picPrincipal, this.lblSubTotal);
            PDVNFCe.Basicos.clsFuncoes.ControlParent(this.picPrincipal, this.lblModoContg);
            PDVNFCe.Basicos.clsFuncoes.ControlParent(this.picPrincipal, this.lblDescAplicado);
        }
        #endregion

        /// <summary>
        /// Takes a one-time copy of the global parameters into private fields when the form is
        /// built, so later changes to clsParametros are not seen by this form instance.
        /// </summary>
        private void CarregaParametrosVenda()
        {
            //Carregar parâmetros de venda.
            VALOR_INF_SANGRIA = Objetos.clsParametros.VALOR_INF_SANGRIA;
            CD_VEND_DEFAULT = Objetos.clsParametros.CD_VEND_DEFAULT;
            AMBIENTE_PRODUCAO_NFCE = Objetos.clsParametros.AMBIENTE_PRODUCAO_NFCE;
            TP_INTEGRACAO_FIDEL = Objetos.clsParametros.TP_INTEGRACAO_FIDEL;
            // Payment-based discount counts as on when either parameter is true; for example,
            // USA_DESCONTO_PGTO false with FLAG_DESC_FORMA_PGTO true still gives true.
            USA_DESCONTO_PGTO = Objetos.clsParametros.USA_DESCONTO_PGTO || Objetos.clsParametros.FLAG_DESC_FORMA_PGTO;
            CALCULO_VENDA_PROD_POR_PESO_OU_QTDE = Objetos.clsParametros.CALCULO_VENDA_PROD_POR_PESO_OU_QTDE;
            TP_DESC_MIN_OU_MAX = Objetos.clsParametros.TP_DESC_MIN_OU_MAX;
            QTDE_LIMITE_PONTOS_FIDEL = Objetos.clsParametros.QTDE_LIMITE_PONTOS_FIDEL;
            PERMITE_ADICIONAR_PROD_VD_PBM = Objetos.clsParametros.PERMITE_ADICIONAR_PROD_VD_PBM;
            PERMITE_MESCLAR_ORCAMENTOS = Objetos.clsParametros.PERMITE_MESCLAR_ORCAMENTOS;
            IDENTIF_CPF_CLI_PDV = Objetos.clsParametros.IDENTIF_CPF_CLI_PDV;
            EMITE_NM_CPF_CLI_VD_CONV = Objetos.clsParametros.EMITE_NM_CPF_CLI_VD_CONV;
            PERMITE_CPF_PDV = Objetos.clsParametros.PERMITE_CPF_PDV;
            VLR_MAX_CONSUMIDOR_FINAL = Objetos.clsParametros.VLR_MAX_CONSUMIDOR_FINAL;
            SOULINX = Objetos.clsParametros.SOULINX;
            FIDELIDADE_BEMMAIS_LIBERADA_PARA_FILIAL = Objetos.clsParametros.FIDELIDADE_BEMMAIS_LIBERADA_PARA_FILIAL;
            FILIAL_UTILIZA_ORC_ANTIGO = Objetos.clsParametros.FILIAL_UTILIZA_ORC_ANTIGO;
            LIBERA_HUB_DESCONTOS = Objetos.clsParametros.LIBERA_HUB_DESCONTOS;
            FILIAL_EMITE_RPS_PDV = Objetos.clsParametros.FILIAL_EMITE_RPS_PDV;
            BLOQUEAR_CONSULTA_PROD_PDV = Objetos.clsParametros.BLOQUEAR_CONSULTA_PROD_PDV;
            VERIFICA_PERMISSAO_REIMPRESSAO_CUPOM = Objetos.clsParametros.VERIFICA_PERMISSAO_REIMPRESSAO_CUPOM;
            PERMITE_CONS_PRECO_PDV = Objetos.clsParametros.PERMITE_CONS_PRECO_PDV;
            PERMITE_DESCONTOS = Objetos.clsParametros.PERMITE_DESCONTOS;
            BLOQ_LISTA_ESPERA = Objetos.clsParametros.BLOQ_LISTA_ESPERA;
            QTDE_DIGITOS_CARTAO_FIDELIDADE = Objetos.clsParametros.QTDE_DIGITOS_CARTAO_FIDELIDADE;
            TP_VALIDACAO_LOTE_PDV = Objetos.clsParametros.TP_VALIDACAO_LOTE_PDV;
            USA_BELTARO_PROMO = Objetos.clsParametrosPromo.USA_BELTARO_PROMO;
            BELTARO_PROMO_UTILIZA_FIDELIDADE = Objetos.clsParametrosPromo.BELTARO_PROMO_UTILIZA_FIDELIDADE;
            URL_BELTARO_PROMO = Objetos.clsParametrosPromo.URL_BELTARO_PROMO;
            BELTARO_PROMO_EXIBE_SUGESTAO_PDV = Objetos.clsParametrosPromo.BELTARO_PROMO_EXIBE_SUGESTAO_PDV;
            BELTARO_PROMO_EXIBE_SUGESTAO = Objetos.clsParametrosPromo.BELTARO_PROMO_EXIBE_SUGESTAO;
            USA_BALANCA = Objetos.clsParametros.USA_BALANCA;
            FECOP_POR_UF = Objetos.clsParametros.FECOP_POR_UF;
            UTILIZA_CADASTRO_RECEITA = Objetos.clsParametros.UTILIZA_CADASTRO_RECEITA;


            // The Nortadex integration counts as active only when the web service, access code and
            // password are all non-empty.
            nortadexAtivo = (
              Objetos.clsParametros.WEB_SERVICE_PEC_NORTADEX != ""
              &&
              Objetos.clsParametros.CODIGO_ACESSO_PEC_NORTADEX != ""
              &&
              Objetos.clsParametros.SENHA_ACESSO_PEC_NORTADEX != ""
              );

            // True only when both removing and adding products on a telesales order are blocked;
            // if only one of the two is blocked, this stays false.
            bloquearVlrTeleVendasOrcamento = (Objetos.clsParametros.BLOQUEAR_EXCLUSAO_PRODUTOS_PDV_PEDIDO_TELEVENDAS && Objetos.clsParametros.BLOQUEAR_INCLUSAO_PRODUTOS_PDV_PEDIDO_TELEVENDAS);

            HABILITA_OPENCASHBACK = Objetos.clsObjetos.openCashBackHabilitado;

            // Each flag is read through its own new Caixa object, so this step makes two separate
            // calls on the same connection.
            IS_CAIXA_NFSE = new PersistenciaDB.Caixa(Objetos.clsObjetos.CN).IsCaixaExclusivoNFSe();
            IS_CAIXA_NFCE = new PersistenciaDB.Caixa(Objetos.clsObjetos.CN).IsCaixaExclusivoNFCe();

            VALIDA_PERMISSAO_ABERTURA_FUNCOES_ADMINISTRATIVAS_TEF = Objetos.clsParametros.VALIDA_PERMISSAO_ABERTURA_FUNCOES_ADMINISTRATIVAS_TEF;

            CD_PROD_VALE_COMPRA = Objetos.clsParametros.CD_PROD_VALE_COMPRA;

            HABILITA_CRM_BONUS = Objetos.clsParametros.HABILITA_CRM_BONUS;
            SUPORTA_MAIS_DE_UMA_PBM_MESMA_VENDA = Objetos.clsParametros.SUPORTA_MAIS_DE_UMA_PBM_MESMA_VENDA;
            HABILITA_PLATAFORMA_BELTARO = Objetos.clsParametros.HABILITA_PLATAFORMA_BELTARO;
            // Runs last; any failure inside it is only logged, so a missing LGPD configuration
            // never stops the form from being built.
            CarregarVariaveisAceiteLGPD();
        }

        /// <summary>
        /// Reads the LGPD consent settings from the single configuration row with key 1. If that
        /// row is missing, all LGPD flags stay false, so ConsultarClienteLGPD returns at once and
        /// no consent prompt is ever shown.
        /// </summary>
        private void CarregarVariaveisAceiteLGPD()
        {
            try
            {
                StringBuilder SQL = new StringBuilder();
                DataSet dsConsulta = new DataSet();

                SQL.Append("SELECT * FROM GLB_CONFIG_ACEITE_LGPD WHERE CD_CONFIG_ACEITE_LGPD = 1");

                // The columns are read from row 0 only when getReg reports success, so an empty
                // result set never causes an index error here.
                if (Objetos.clsObjetos.CN.getReg(ref dsConsulta, SQL, 1))
                {
                    CD_CONFIG_ACEITE_LGPD = dsConsulta.Tables[0].Rows[0]["CD_CONFIG_ACEITE_LGPD"].ToInt32();
                    LGPD_VALID_CLIENTES_AVISTA = dsConsulta.Tables[0].Rows[0]["ATIVA_VALID_CLIENTES_AVISTA"].ToBool();
                    LGPD_VALID_CLIENTES_CONVENIO = dsConsulta.Tables[0].Rows[0]["ATIVA_VALID_CLIENTES_CONVENIO"].ToBool();
                    LGPD_VALID_CLIENTES_CREDIARIO = dsConsulta.Tables[0].Rows[0]["ATIVA_VALID_CLIENTES_CREDIARIO"].ToBool();
                    LGPD_NOTIFICAR_PEND_ACEITE = dsConsulta.Tables[0].Rows[0]["NOTIFICAR_PEND_ACEITE"].ToBool();
                    LGPD_BLOQ_VENDA_ACEITE_PEND = dsConsulta.Tables[0].Rows[0]["BLOQ_VENDA_ACEITE_PEND"].ToBool();
                    // This text is passed to frmAceiteLgpd as the message shown when the customer
                    // is asked to confirm on the PIN pad.
                    LGPD_MSG_CONFIRMA_PINPAD = dsConsulta.Tables[0].Rows[0]["MSG_CONFIRMA_PINPAD"].ToString();
                }
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown; the constructor goes on with whatever
                // values were set before the exception.
                Basicos.clsFuncoes.LogSistema("Erro na rotina CarregarVariaveisAceiteLGPD. " + ex.Message);
            }
        }

        /// <summary>
        /// Asks the current sale's customer for LGPD consent when the settings require it, and
        /// stores the answer in PDV_ACEITE_LGPD_RC_CLI. The method returns without showing anything
        /// if no sale is loaded, if the customer is missing or is the default customer, if an
        /// answer is already recorded, or if the customer is marked to skip the check. Errors are
        /// only logged.
        /// </summary>
        private void ConsultarClienteLGPD()
        {
            try
            {
                // Neither notifying nor blocking is enabled, so there is nothing to do and no
                // database query is made.
                if (!LGPD_NOTIFICAR_PEND_ACEITE && !LGPD_BLOQ_VENDA_ACEITE_PEND)
                    return;

                PersistenciaDB.Venda Venda = new PersistenciaDB.Venda(Objetos.clsObjetos.CN);
                PDV_VD PDV = new PDV_VD();

                // This if statement has no braces; the whole customer check below is its body, so
                // nothing happens when there is no current sale.
                if (Venda.getVendaAtual(ref PDV))

                    if (PDV.cd_cli > 0 && PDV.cd_cli != Objetos.clsParametros.CD_CLI_PADRAO)
                    {
                        // The prompt goes ahead only when VerificaCdCtrCliente returns exactly 1
                        // for this customer; any other value skips everything below.
                        if (clsAceiteLGPD.VerificaCdCtrCliente(PDV.cd_cli) == 1)
                        {
                            int? aceiteLgpd = clsAceiteLGPD.VerificaAceiteLgpdCliente(PDV.cd_cli);
                            var ignoraAceiteLGPD = clsAceiteLGPD.VerificaIgnoraAceiteLgpdCliente(PDV.cd_cli);

                            // A prompt is needed only when no answer is stored (null) or the
                            // stored answer is AceiteNaoInformado; a stored acceptance or refusal
                            // ends the method here.
                            var validaClienteLgpd = aceiteLgpd == null || aceiteLgpd == (int)Enumeradores.eAceiteLGPD.AceiteNaoInformado;

                            if (!validaClienteLgpd)
                                return;

                            if (ignoraAceiteLGPD)
                                return;

                            var acteilgpdcarregajanela = new AceiteLGPD.ModelAceiteLGPD();
                            frmAceiteLgpd janelaAceiteLgpd = new frmAceiteLgpd(LGPD_MSG_CONFIRMA_PINPAD, PDV.cd_cli);

                            // Ensures the dialog opens at most once. The rules are checked in
                            // order: agreement plan (convênio), then store credit (crediário),
                            // then cash sale (à vista), and the first rule that matches shows the
                            // dialog. Example: with both the agreement-plan and store-credit rules
                            // on, a store-credit customer whose agreement plan is not ignored sees
                            // the dialog once, from the first rule.
                            bool clienteEncontrado = false;

                            if (LGPD_VALID_CLIENTES_CONVENIO)
                            {
                                if (clsAceiteLGPD.VerificaClienteConvenio(PDV.cd_cli) && !clsAceiteLGPD.VerificaIgnoraConvenio(PDV.cd_conv))
                                {
                                    janelaAceiteLgpd.ShowDialog(this);
                                    clienteEncontrado = true;
                                }
                            }

                            if (LGPD_VALID_CLIENTES_CREDIARIO && !clienteEncontrado)
                            {
                                if (clsAceiteLGPD.VerificaClienteCrediario(PDV.cd_cli))
                                {
                                    janelaAceiteLgpd.ShowDialog(this);
                                    clienteEncontrado = true;
                                }
                            }

                            // A customer counts as a cash customer here when they are not a
                            // store-credit customer and their agreement plan is not on the ignore
                            // list.
                            if (LGPD_VALID_CLIENTES_AVISTA && !clienteEncontrado)
                            {
                                if (!clsAceiteLGPD.VerificaClienteCrediario(PDV.cd_cli) && !clsAceiteLGPD.VerificaIgnoraConvenio(PDV.cd_conv))
                                {
                                    janelaAceiteLgpd.ShowDialog(this);
                                    clienteEncontrado = true;
                                }
                            }

                            // No enabled rule matched this customer, so no prompt was shown and
                            // nothing is written.
                            if (!clienteEncontrado)
                                return;


                            var aceiteLgpdResult = janelaAceiteLgpd.AceiteLgpdResult;

                            // If the customer did not answer, no row is written, so the customer
                            // will be asked again the next time this runs.
                            if (aceiteLgpdResult.ClienteNaoRespondeu)
                                return;


                            // Reads the same value again that was tested above, this time to use
                            // it as CD_CTR in the insert.
                            var cdCtr = clsAceiteLGPD.VerificaCdCtrCliente(PDV.cd_cli);

                            StringBuilder SQL = new StringBuilder();
                            DataSet dsConsulta = new DataSet();

                            // Builds the INSERT by placing the values into the SQL text. A single
                            // quote inside the document text or the PDV version text is doubled so
                            // that each stays one SQL string literal. The answer is stored as
                            // Aceite or NaoAceite, the time comes from the database's now(), and
                            // FLAG_CONSOLIDADO always starts at 0.
                            SQL.Append(string.Format(
                                    @"insert into PDV_ACEITE_LGPD_RC_CLI (CD_FILIAL, CD_CLI, CD_CTR, CD_CX, ACEITE_LGPD, DT_HR_ACEITE_LGPD, DOCUMENTO_ACEITE, CD_USU, VS_PDV, FLAG_CONSOLIDADO) values ({0}, {1}, {2}, {3}, {4}, now(), '{5}', {6}, '{7}', {8})",
                                    PDV.cd_filial,
                                    PDV.cd_cli,
                                    cdCtr,
                                    PDV.cd_cx,
                                    aceiteLgpdResult.ClienteAceitou ? (int)Enumeradores.eAceiteLGPD.Aceite : (int)Enumeradores.eAceiteLGPD.NaoAceite,
                                    aceiteLgpdResult.Documento?.ToString().Replace("'", "''"),
                                    PDV.cd_usu,
                                    PDV.vs_pdv?.ToString().Replace("'", "''"),
                                    0
                                )
                            );

                            var inseriu = clsObjetos.CN.ExecutaSQL(SQL);

                            // When the insert fails, the user sees a warning and nothing else is
                            // tried.
                            if (!inseriu)
                            {
                                Basicos.clsFuncoes.Advertencia("Erro ao inserir registro na PDV_ACEITE_LGPD_RC_CLI");
                                return;
                            }
                        }
                    }
            }
            catch (Exception ex)
            {
                // Any exception, including one thrown while the dialog is open, is logged and does
                // not stop the sale.
                Basicos.clsFuncoes.LogSistema("Erro na rotina ConsultarClienteLGPD: " + ex.Message);
            }
        }

        /// <summary>
        /// Colours column 1 when its value is a bool: true turns the cell green and false turns it
        /// red, both normally and when selected. For example, a true value in row 2 (below
        /// NewRowIndex) gives a green cell.
        /// </summary>
        private void grvProdutos_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Only a bool in column 1 is coloured; cells at or past NewRowIndex only get a black
            // selection colour and are not cast.
            if (e.ColumnIndex == 1 && e.Value is bool)
            {
                // Rows below NewRowIndex get the green or red colour; any other row reaching this
                // point only gets a black selection colour.
                if (e.RowIndex < this.grvProdutos.NewRowIndex)
                {
                    if ((bool)e.Value)
                    {
                        this.grvProdutos[e.ColumnIndex, e.RowIndex].Style.SelectionBackColor =
                            Color.Green;
                        this.grvProdutos[e.ColumnIndex, e.RowIndex].Style.BackColor =
                             Color.Green;
                    }
                    else
                    {
                        this.grvProdutos[e.ColumnIndex, e.RowIndex].Style.SelectionBackColor =
                            Color.Red;
                        this.grvProdutos[e.ColumnIndex, e.RowIndex].Style.BackColor =
                            Color.Red;
                    }

                }
                else
                {
                    this.grvProdutos[e.ColumnIndex, e.RowIndex].Style.SelectionBackColor =
                        Color.Black;
                }

            }
        }

        /// <summary>
        /// Shows the cash pull-out (sangria) warning label when the threshold passed in is positive
        /// and the cash in the drawer has reached it. Example: a threshold of 500 with 650 in cash
        /// shows the label; with 400 in cash, or with a threshold of 0, it is hidden.
        /// </summary>
        private void MostraAvisoSangria(double dblVlSangria)
        {
            double dblDinheiroEmCaixa = 0;
            PersistenciaDB.MovimentoCaixa MovCaixa = new PersistenciaDB.MovimentoCaixa(Objetos.clsObjetos.CN);
            PersistenciaDB.Venda Venda = new PersistenciaDB.Venda(Objetos.clsObjetos.CN);
            // The cash amount comes from the cash-movement records each time this runs, so the
            // label reflects the drawer at the moment of the call.
            dblDinheiroEmCaixa = MovCaixa.RetornaValorDinheiroEmCaixa();
            MovCaixa = null;

            if (dblVlSangria > 0 & dblDinheiroEmCaixa >= dblVlSangria)
            {
                lblInfSangria.Visible = true;
            }
            else
            {
                lblInfSangria.Visible = false;
            }

            // Re-enables the form whatever the outcome, so this can be called while the screen is
            // disabled.
            this.Enabled = true;
        }

        /// <summary>
        /// Shows the cash-closing warning and starts the fechamentocaixa timer when the current
        /// time falls in the fixed closing window. Nothing here hides the label again.
        /// </summary>
        private void MostraAvisoFechamentoCaixa()
        {
            int iMinutoFechaCaixa = 0, iMinutoAtual = 0;
            double sHoraFechaCaixa = 0;


            // The closing hour and minute are fixed in the code and do not come from
            // clsParametros.
            sHoraFechaCaixa = 23;
            iMinutoFechaCaixa = 40;
            iMinutoAtual = 0;

            // If GetHora returns an empty string, the time check is skipped and the warning state
            // stays as it was.
            string HoraAtual = Basicos.clsFuncoes.GetHora();
            if (!(string.IsNullOrEmpty(HoraAtual)))
            {
                // Both minute tests apply only within hour 23, so the warning shows from 23:40
                // onward and also at 23:00, since iMinutoAtual is 0.
                // Example: at 23:45 it holds; at 14:00 and at 14:30 it does not.
                if (HoraAtual.ToDate().Hour == sHoraFechaCaixa && (HoraAtual.ToDate().Minute >= iMinutoFechaCaixa || HoraAtual.ToDate().Minute <= iMinutoAtual))
                {
                    lblFechaCaixa.Visible = true;
                    // Starts the timer together with showing the label; the timer's handler is
                    // what responds from then on.
                    fechamentocaixa.Enabled = true;
                    this.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Runs once the form has been built. Key input is blocked while the pending-sale check
        /// runs, then the cashier configuration and the observation panel are set up. Any failure,
        /// here or earlier in the constructor, closes and disposes the form in the finally block.
        /// </summary>
        private void frmVendas_Load(object sender, EventArgs e)
        {
            try
            {
                Basicos.clsFuncoes.LogSistema("frmVendas_Load");

                // Key input stays blocked while a pending sale is being restored, so the operator
                // cannot type into a sale that is only partly loaded.
                booBloqueiaTeclas = true;
                VerificaVendaPendente();

                this.Enabled = true;

                // Validar se o caixa pode operar em modo NFe ou apenas NFCe
                if (Objetos.clsObjetos.eModoOpCaixa == Objetos.enumModoOpCaixa.NFCe &&
                    Objetos.clsObjetos.Emissor != Objetos.enumTipoEmissor.MFE)
                {
                    ValidaConfiguracaoCaixa();
                }

                // The prescription check runs only when the grid already has rows, for example
                // after a pending sale has been restored.
                if (grvProdutos.Rows.Count > 0)
                    this.ItensComSemReceitaCadastradaGrid();

                txtCdProd.Focus();

                // Unblocks keys only when everything above succeeded; if an exception is thrown,
                // the flag stays true and the form closes in finally.
                booBloqueiaTeclas = false;

                string msg = this.BuscaMsgObservacao();
                // BuscaMsgObservacao returns the text "null" when there is no message, so this
                // string is compared, not a null reference.
                if (msg != "null")
                {
                    this.pnlBaseMsg.Visible = true;
                    this.txtObs.Visible = true;
                    this.lblObs.Visible = true;
                    this.txtObs.Text = msg;
                    // exibirMsgObs records whether the observation panel is showing, so other code
                    // can tell without looking at the controls.
                    this.exibirMsgObs = true;
                }
                else
                {
                    this.pnlBaseMsg.Visible = false;
                    this.exibirMsgObs = false;
                }
            }
            catch (Exception ex)
            {
                Basicos.clsFuncoes.LogSistema("Erro na rotina frmVendas_Load" + ex.Message);
                booErroLoad = true;
            }
            finally
            {
                // booErroLoad may have been set by the constructor or by the catch block above; in
                // either case, the form closes instead of staying open in a broken state.
                if (booErroLoad)
                {
                    this.Close();
                    base.Dispose();
                }
            }
        }

        #endregion EVENTOS FORM
    }
}
