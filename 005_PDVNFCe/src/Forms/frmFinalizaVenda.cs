/*
 * Drives the payment-finalization screen for a sale. The constructors build the controls, copy
 * branch parameters into private fields, and reset the screen and per-sale state through Limpar.
 * Load then fills the screen: it shows any cashback balance and SuperTroco coupon, loads the
 * FuncionalCard setting, totals the receipts, and replays a shortcut key if one was passed in.
 * Televendas orders get extra handling, with preloaded payment values or blocked payment types.
 * Most behaviour depends on the parameter fields, which are set once per form instance in
 * CarregaParametrosFinalizaVenda.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using PDVNFCe.Basicos;
using PDVNFCe.PersistenciaDB;
using System.Collections.Generic;
using PDVNFCe.Convenio;
using System.Linq;
using PDVNFCe.ConcentradorPBM;
using System.Security.Cryptography;
using PDVNFCe.Fidelidade;
using Newtonsoft.Json;
using PDVNFCe.Objetos;

namespace PDVNFCe.Forms
{
    using PDVNFCe.ClassesBD;
    using PDVNFCe.Nortadex;
    using PDVNFCe.OpenCashBack;
    using PDVNFCe.OpenCashBack.DTO;
    using PDVNFCe.PersistenciaDB.SuperTroco;
    using PDVNFCe.SuperTroco.Domain.Models;

    public partial class frmFinalizaVenda : frmModelo
    {
        private const double VALOR_MAXIMO_TROCO = 1000;
        public List<BeltaroPromo.dtoCartao> CartoesBeltaro { get; set; }

        #region AtributosManuais
        /// <summary>
        /// Limpar zeroes these amounts together with the fields below, so each new sale starts from
        /// zero.
        /// </summary>
        private double dblPercMinRecConv = 0;
        private double dblPercMaxRecConv = 0;
        private double dblVlrMaxRecConv = 0;
        private double dblVlrMinRecConv = 0;
        private double dblVlrDinhAnt = 0;
        private double dblVlrDupAnt = 0;
        private double dblVlrAutNortadex = 0;
        private double valorLiquido = 0;

        private bool _ConfirmouVenda = false;
        private bool _CancelouVenda = false;
        private bool _bFecharTela = false;

        /// <summary>
        /// Per-sale flags. Limpar sets all of them to false except booAbrirGavetaVenda, which it
        /// copies from FLAG_ABRIR_GAVETA_FINALIZACAO_VENDA.
        /// </summary>
        private bool booVdTrocaPontos = false;
        private bool booVdTelevendas = false;
        private bool booVdNortadex = false;
        private bool booVdNortadexProgDesc = false;
        private bool booVdNortadexPedeSenha = false;
        private bool booBlqPgtoPrazo = false;
        private bool booContingOffLine = false;
        private bool booBloqConfirmaAuto = false;

        private bool booVendaFinalizada = false;
        private bool booAbrirGavetaVenda = false;

        private string strNrCartaoFidel = string.Empty;
        private string strChaveEpharma = string.Empty;
        private PDVNFCe.Objetos.enumTpEmis TpEmisEpharma = PDVNFCe.Objetos.enumTpEmis.TpEmisNormal;

        private string sProtocoloNetPoints = string.Empty;

        private long lngCdCli = 0;
        private long lngNrOrc = 0;
        private KeyEventArgs _eKeyAtalho = null;
        private PDVNFCe.Objetos.enumTpConv eTpConv = PDVNFCe.Objetos.enumTpConv.Nenhum;

        //Parâmetros
        private bool FECOP_POR_UF = false;
        private bool DOACAO_PERMITIR_DIFERENTES_MOEDAS = false;
        private bool USA_BELTARO_PROMO = false;
        private bool FLAG_ABRIR_GAVETA_FINALIZACAO_VENDA = false;
        private bool USA_DESCONTO_PGTO = false;
        private PDVNFCe.Objetos.enumTpIntegracaoFidel TP_INTEGRACAO_FIDEL = PDVNFCe.Objetos.enumTpIntegracaoFidel.Nenhum;
        private bool CONTROLE_PONTOS_EXTERNO = false;
        private bool CONS_ONLINE_SLD_PONTOS_FIDELI = false;
        private bool TP_CONTROLE_FIDEL = false;
        private bool PONTO_SEM_FRACAO = false;
        private string URL_SERV_EMIS_NFCE = string.Empty;
        private PDVNFCe.Objetos.enumMotorDesconto MOTOR_DE_DESCONTO_FILIAL = PDVNFCe.Objetos.enumMotorDesconto.procedure;
        private bool TROCA_PONTOS_VALE_CP = false;
        private bool PERMITE_VENDA_PBM_CONV = false;
        private bool SOLICITA_AUTORIZACAO_CONVENIO_BLOQUEADO = false;
        private bool FILIAL_PERMITE_TIPO_PGTO_DUPL_PDV = false;
        private bool IGNORA_CONFIRMACAO_FINAL_OPERACOES = false;
        private bool CRESCE_VENDAS_LIBERADO_PARA_FILIAL = false;
        private bool PESQUISA_DE_SATISFACAO = false;
        private bool QR_BELTARO_LIBERADO_PARA_FILIAL = false;
        private bool DOACAO_FAZER_PERGUNTA_DOACAO_TROCO = false;
        private bool FLAG_ABRIR_GAVETA_FINALIZACAO_DOACAO = false;
        private int GERENCIADOR_TEF = 0;
        private bool PERMITE_DESC_TELEVENDAS_PDV = false;
        private bool PERMITE_DESC_ARREDON = false;
        private bool PERMITE_DESCONTOS = false;
        private bool FLAG_PDV_SEM_VALOR_FISCAL = false;
        private bool RETER_CUPOM_TEF = false;
        private int QTDE_VIAS_COMPR_CONV = 1;
        private int QTDE_VIAS_COMPR_CRED = 1;
        private bool EMITE_COMP_ENTG_DUAS_VIAS = false;
        private bool IMP_REL_COMP_ENTG = false;
        private bool HABILITA_INFO_ADICIONAIS_CUPOM = false;
        private bool IGNORAR_SOLICITACAO_SENHA_COMPRA = false;
        private bool BLOQUEAR_EXCLUSAO_PRODUTOS_PDV_PEDIDO_TELEVENDAS = false;
        private bool BLOQUEAR_INCLUSAO_PRODUTOS_PDV_PEDIDO_TELEVENDAS = false;
        private bool PERMITE_TROCO_VENDA_SEM_DINHEIRO = false;

        private bool LIBERA_ATALHO_RECEBIMENTO_CREDIARIO = false;
        private bool _booEscFormRecebimentoCartao = false;
        private bool ehTeclaF2Pressionada = false;
        private bool HABILITA_OPENCASHBACK = false;
        private bool HABILITA_CRM_BONUS = false;
        private bool HABILITA_PLATAFORMA_BELTARO = false;

        #endregion
        /// <summary>
        /// Holds the most recently constructed form. Both the parameterless and the callback
        /// constructors assign it.
        /// </summary>
        public static frmFinalizaVenda Instance;

        /// <summary>
        /// Given by the callback constructors. It stays null when only the parameterless
        /// constructor is used.
        /// </summary>
        private Action<bool> confirmaOuCancelaVenda;
        private PDVNFCe.Fidelidade.BemMais BemMaisFidelidade;
        private PDVNFCe.Convenio.ApiReShop Reshop;
        private PDVNFCe.Convenio.ApiCresceVendas ApiCresceVendas;
        private PDVNFCe.Convenio.ApiPropz ApiPropz;
        private PDVNFCe.BeltaroPromo.clsDescontosPromo BeltaroPromo;
        /// <summary>
        /// May be null, so Load reads it only through null-conditional access.
        /// </summary>
        public OpenCashBack.DTO.FinalizaVendaOpencashbackDto finalizaVendaOpencashbackDto;
        private bool usaFuncionalCardConcentrador;
        public string cpfClienteValeCompra;

        /// <summary>
        /// Set only by the DermaClub constructor. It stays null for the other constructors, as does
        /// the item list below.
        /// </summary>
        private ConcentradorPBM.DermaClub _dermaClub { get; set; }

        private List<ConcentradorPBM.ItemDescontoFinalizarVenda> _itensDescontoPBMDermaClub { get; set; }
        public bool vendaFuncionalConvenioCorporativo { get; set; }
        public bool BloquearAlterarVlrTeleVendasOrcamento { get; set; }

        #region Controles
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblVlrTroco;
        private System.Windows.Forms.Label lblVlrRestante;
        private System.Windows.Forms.Label lblVlrTotRec;
        private System.Windows.Forms.Label lblVlrPBM;
        private System.Windows.Forms.TextBox txtVlrDuplicata;
        private System.Windows.Forms.TextBox txtVlrDinheiro;
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.Label lblFidelidadeQtdeValorVenda;
        private System.Windows.Forms.PictureBox picPontosFidelidade;
        private System.Windows.Forms.Label lblFormaPgto;
        private System.Windows.Forms.Panel pnlSaldoFidelidade;
        private System.Windows.Forms.Panel pnlPontosFidelidade;
        private System.Windows.Forms.Label lblFidelidadeValorNovo;
        private System.Windows.Forms.Label lblFidelidadeValorVenda;
        private System.Windows.Forms.Label lblFidelidadeValorAtual;
        private System.Windows.Forms.PictureBox picSaldoFidelidade;
        private System.Windows.Forms.Label lblCorNCC;
        private System.Windows.Forms.Label lblCorDuplicata;
        private System.Windows.Forms.Label lblCorConvenio;
        private System.Windows.Forms.Label lblCorValeCompra;
        private System.Windows.Forms.Label lblCorCartao;
        private System.Windows.Forms.Label lblCorCheque;
        private System.Windows.Forms.Label lblCorDinheiro;
        private System.Windows.Forms.Label lblCorBloqueado;
        private System.Windows.Forms.Label lblCorLiberado;
        private System.Windows.Forms.Label lblBloqueado;
        private System.Windows.Forms.Label lblLiberado;
        private System.Windows.Forms.PictureBox picDescontosSaldo;
        private System.Windows.Forms.PictureBox picDescontosVenda;
        private System.Windows.Forms.Label lblModoContg;
        private System.Windows.Forms.PictureBox picFidelValor;
        private System.Windows.Forms.Panel pnlSaldoValor;
        private System.Windows.Forms.Label LBL_DOACAO;
        private System.Windows.Forms.Label lblCorValePresente;
        private System.Windows.Forms.TextBox lblVlrTotVenda;
        private System.Windows.Forms.TextBox lblVlrLiqVenda;
        private System.Windows.Forms.TextBox lblVlrDescVenda;
        private System.Windows.Forms.TextBox lblVlrCheque;
        private System.Windows.Forms.TextBox lblVlrCartao;
        private System.Windows.Forms.TextBox lblVlrValeCompra;
        private System.Windows.Forms.TextBox lblVlrConvenio;
        private System.Windows.Forms.TextBox lblVlrNCC;
        private System.Windows.Forms.TextBox lblVlrCartoesPromo;
        private System.Windows.Forms.Label lblFidelidadePontoVenda;
        private System.Windows.Forms.Label lblFidelidadePontoAtual;
        private System.Windows.Forms.Label lblFidelidadePontoNovo;
        private System.Windows.Forms.Label lblF12;
        private System.Windows.Forms.TextBox lblVlrCrediario;
        private System.Windows.Forms.Label lblCorCrediario;
        private System.Windows.Forms.Label lblCorDescontoF8;
        private System.Windows.Forms.Label lblVlrSuperTroco;
        private System.Windows.Forms.TextBox txtBoxOpencashbackValue;
        private System.Windows.Forms.Label lblOpencashbackValue;
        private System.Windows.Forms.Label lblCorOpencashback;
        private System.Windows.Forms.Label lblMsgSaldoOpencashback;
        private System.Windows.Forms.TextBox txtCrmBonus;
        private System.Windows.Forms.Label lblCrmBonus;
        #endregion

        /// <summary>
        /// The ref parameter only hands over the object reference. Assigning a new object to the
        /// caller's variable afterwards does not change this field.
        /// </summary>
        public void SetBemMaisFidelidade(ref PDVNFCe.Fidelidade.BemMais BemMaisFidelidade)
        {
            this.BemMaisFidelidade = BemMaisFidelidade;
        }

        public void SetApiReShop(ref PDVNFCe.Convenio.ApiReShop Reshop)
        {
            this.Reshop = Reshop;
        }

        public void SetApiCresceVendas(ref PDVNFCe.Convenio.ApiCresceVendas ApiCresceVendas)
        {
            this.ApiCresceVendas = ApiCresceVendas;
        }

        public void SetApiPropz(ref PDVNFCe.Convenio.ApiPropz ApiPropz)
        {
            this.ApiPropz = ApiPropz;
        }

        public void SetBeltaroPromo(BeltaroPromo.clsDescontosPromo BeltaroPromo)
        {
            this.BeltaroPromo = BeltaroPromo;
        }

        //Construtor
        public frmFinalizaVenda()
        {
            // Set before InitializeComponent, so Instance points at this form while the rest of
            // the construction runs.
            Instance = this;
            InitializeComponent();
            // Must follow InitializeComponent, which creates the controls these calls use. The
            // parameter load also touches the crediário controls.
            CarregaControlesFormFinalizaVenda();
            CarregaParametrosFinalizaVenda();
            // Relies on CarregaParametrosFinalizaVenda having just loaded
            // DOACAO_PERMITIR_DIFERENTES_MOEDAS. Otherwise the field would still be its default
            // false.
            LBL_DOACAO.Visible = DOACAO_PERMITIR_DIFERENTES_MOEDAS;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so controls and parameters exist before Limpar
        /// runs. This order lets Limpar read the loaded gaveta flag.
        /// </summary>
        public frmFinalizaVenda(Action<bool> confirmaOuCancelaVenda, OpenCashBack.DTO.FinalizaVendaOpencashbackDto finalizaVendaOpencashbackDto, KeyEventArgs e = null) : this() //Constructor
        {
            Instance = this;
            this.confirmaOuCancelaVenda = confirmaOuCancelaVenda;
            this.finalizaVendaOpencashbackDto = finalizaVendaOpencashbackDto;
            // Only the callback constructors reset the screen. A form built with the parameterless
            // constructor keeps its designer values until something else calls Limpar.
            Limpar();
            if (e != null)
            {
                // The key is only stored here. Load replays it through TeclaAtalho once the sale
                // data is on screen.
                _eKeyAtalho = e;
            }
        }

        /// <summary>
        /// Adds the DermaClub PBM object and its discount items to the callback constructor. All
        /// other initialization, including Limpar, has already run by then.
        /// </summary>
        public frmFinalizaVenda(Action<bool> confirmaOuCancelaVenda, OpenCashBack.DTO.FinalizaVendaOpencashbackDto finalizaVendaOpencashbackDto, ConcentradorPBM.DermaClub dermaclub, List<ConcentradorPBM.ItemDescontoFinalizarVenda> itensDescontoPBMDermaClub, KeyEventArgs e = null) : this(confirmaOuCancelaVenda, finalizaVendaOpencashbackDto, e)
        {
            _dermaClub = dermaclub;
            _itensDescontoPBMDermaClub = itensDescontoPBMDermaClub;
            this.finalizaVendaOpencashbackDto = finalizaVendaOpencashbackDto;
        }

        /// <summary>
        /// Passes picPrincipal to clsFuncoes.ControlParent with each of eight controls: the message
        /// and payment-type labels, the cash and duplicata boxes, both fidelity panels, and the
        /// liberado/bloqueado labels.
        /// </summary>
        private void CarregaControlesFormFinalizaVenda()
        {
            PDVNFCe.Basicos.clsFuncoes.ControlParent(picPrincipal, lblMsg);
            PDVNFCe.Basicos.clsFuncoes.ControlParent(picPrincipal, lblFormaPgto);
            PDVNFCe.Basicos.clsFuncoes.ControlParent(picPrincipal, txtVlrDinheiro);
            PDVNFCe.Basicos.clsFuncoes.ControlParent(picPrincipal, txtVlrDuplicata);
            PDVNFCe.Basicos.clsFuncoes.ControlParent(picPrincipal, pnlPontosFidelidade);
            PDVNFCe.Basicos.clsFuncoes.ControlParent(picPrincipal, pnlSaldoFidelidade);
            PDVNFCe.Basicos.clsFuncoes.ControlParent(picPrincipal, lblLiberado);
            PDVNFCe.Basicos.clsFuncoes.ControlParent(picPrincipal, lblBloqueado);
        }

        private void CarregaParametrosFinalizaVenda()
        {
            DOACAO_PERMITIR_DIFERENTES_MOEDAS = PDVNFCe.Objetos.clsParametros.DOACAO_PERMITIR_DIFERENTES_MOEDAS;
            USA_BELTARO_PROMO = PDVNFCe.Objetos.clsParametros.USA_BELTARO_PROMO;
            FLAG_ABRIR_GAVETA_FINALIZACAO_VENDA = PDVNFCe.Objetos.clsParametros.FLAG_ABRIR_GAVETA_FINALIZACAO_VENDA;
            // Payment-type discount counts as enabled when either of the two parameters is true.
            USA_DESCONTO_PGTO = PDVNFCe.Objetos.clsParametros.USA_DESCONTO_PGTO || PDVNFCe.Objetos.clsParametros.FLAG_DESC_FORMA_PGTO;
            TP_INTEGRACAO_FIDEL = PDVNFCe.Objetos.clsParametros.TP_INTEGRACAO_FIDEL;
            CONTROLE_PONTOS_EXTERNO = PDVNFCe.Objetos.clsParametros.CONTROLE_PONTOS_EXTERNO;
            CONS_ONLINE_SLD_PONTOS_FIDELI = PDVNFCe.Objetos.clsParametros.CONS_ONLINE_SLD_PONTOS_FIDELI;
            TP_CONTROLE_FIDEL = PDVNFCe.Objetos.clsParametros.TP_CONTROLE_FIDEL;
            PONTO_SEM_FRACAO = PDVNFCe.Objetos.clsParametros.PONTO_SEM_FRACAO;
            URL_SERV_EMIS_NFCE = PDVNFCe.Objetos.clsParametros.URL_SERV_EMIS_NFCE;
            MOTOR_DE_DESCONTO_FILIAL = PDVNFCe.Objetos.clsParametros.MOTOR_DE_DESCONTO_FILIAL;
            TROCA_PONTOS_VALE_CP = PDVNFCe.Objetos.clsParametros.TROCA_PONTOS_VALE_CP;
            PERMITE_VENDA_PBM_CONV = PDVNFCe.Objetos.clsParametros.PERMITE_VENDA_PBM_CONV;
            SOLICITA_AUTORIZACAO_CONVENIO_BLOQUEADO = PDVNFCe.Objetos.clsParametros.SOLICITA_AUTORIZACAO_CONVENIO_BLOQUEADO;
            FILIAL_PERMITE_TIPO_PGTO_DUPL_PDV = PDVNFCe.Objetos.clsParametros.FILIAL_PERMITE_TIPO_PGTO_DUPL_PDV;
            IGNORA_CONFIRMACAO_FINAL_OPERACOES = PDVNFCe.Objetos.clsParametros.IGNORA_CONFIRMACAO_FINAL_OPERACOES;
            CRESCE_VENDAS_LIBERADO_PARA_FILIAL = PDVNFCe.Objetos.clsParametros.CRESCE_VENDAS_LIBERADO_PARA_FILIAL;
            PESQUISA_DE_SATISFACAO = PDVNFCe.Objetos.clsParametros.PESQUISA_DE_SATISFACAO;
            QR_BELTARO_LIBERADO_PARA_FILIAL = PDVNFCe.Objetos.clsParametros.QR_BELTARO_LIBERADO_PARA_FILIAL;
            DOACAO_FAZER_PERGUNTA_DOACAO_TROCO = PDVNFCe.Objetos.clsParametros.DOACAO_FAZER_PERGUNTA_DOACAO_TROCO;
            FLAG_ABRIR_GAVETA_FINALIZACAO_DOACAO = PDVNFCe.Objetos.clsParametros.FLAG_ABRIR_GAVETA_FINALIZACAO_DOACAO;
            GERENCIADOR_TEF = PDVNFCe.Objetos.clsParametros.GERENCIADOR_TEF;
            PERMITE_DESC_TELEVENDAS_PDV = PDVNFCe.Objetos.clsParametros.PERMITE_DESC_TELEVENDAS_PDV;
            PERMITE_DESC_ARREDON = PDVNFCe.Objetos.clsParametros.PERMITE_DESC_ARREDON;
            PERMITE_DESCONTOS = PDVNFCe.Objetos.clsParametros.PERMITE_DESCONTOS;
            FLAG_PDV_SEM_VALOR_FISCAL = PDVNFCe.Objetos.clsParametros.FLAG_PDV_SEM_VALOR_FISCAL;
            RETER_CUPOM_TEF = PDVNFCe.Objetos.clsParametros.RETER_CUPOM_TEF;
            QTDE_VIAS_COMPR_CONV = PDVNFCe.Objetos.clsParametros.QTDE_VIAS_COMPR_CONV;
            QTDE_VIAS_COMPR_CRED = PDVNFCe.Objetos.clsParametros.QTDE_VIAS_COMPR_CRED;
            EMITE_COMP_ENTG_DUAS_VIAS = PDVNFCe.Objetos.clsParametros.EMITE_COMP_ENTG_DUAS_VIAS;
            IMP_REL_COMP_ENTG = PDVNFCe.Objetos.clsParametros.IMP_REL_COMP_ENTG;
            HABILITA_INFO_ADICIONAIS_CUPOM = PDVNFCe.Objetos.clsParametros.HABILITA_INFO_ADICIONAIS_CUPOM;
            IGNORAR_SOLICITACAO_SENHA_COMPRA = PDVNFCe.Objetos.clsParametros.IGNORAR_SOLICITACAO_SENHA_COMPRA;
            BLOQUEAR_EXCLUSAO_PRODUTOS_PDV_PEDIDO_TELEVENDAS = PDVNFCe.Objetos.clsParametros.BLOQUEAR_EXCLUSAO_PRODUTOS_PDV_PEDIDO_TELEVENDAS;
            BLOQUEAR_INCLUSAO_PRODUTOS_PDV_PEDIDO_TELEVENDAS = PDVNFCe.Objetos.clsParametros.BLOQUEAR_INCLUSAO_PRODUTOS_PDV_PEDIDO_TELEVENDAS;
            PERMITE_TROCO_VENDA_SEM_DINHEIRO = PDVNFCe.Objetos.clsParametros.PERMITE_TROCO_VENDA_SEM_DINHEIRO;
            // When the crediário shortcut is off, its value box, colour legend and F12 hint are
            // hidden. Otherwise their designer visibility is kept.
            if (PDVNFCe.Objetos.clsParametros.LIBERA_ATALHO_RECEBIMENTO_CREDIARIO == false)
            {
                lblVlrCrediario.Visible = false;
                lblCorCrediario.Visible = false;
                lblF12.Visible = false;
            }
            // Read from clsObjetos rather than clsParametros, like HABILITA_PLATAFORMA_BELTARO
            // below, which uses the unqualified clsParametros name.
            HABILITA_OPENCASHBACK = clsObjetos.openCashBackHabilitado;
            HABILITA_CRM_BONUS = PDVNFCe.Objetos.clsParametros.HABILITA_CRM_BONUS;
            HABILITA_PLATAFORMA_BELTARO = clsParametros.HABILITA_PLATAFORMA_BELTARO;
        }

        private void frmFinalizaVenda_Load(object sender, EventArgs e)
        {
            if (HABILITA_OPENCASHBACK)
            {
                // A lifted comparison with a null DTO or a null balance gives false, so the
                // cashback controls stay hidden in those cases.
                if (finalizaVendaOpencashbackDto?.SaldoDisponivelCompraAtual > 0)
                {
                    // If SaldoDisponivelTotal is null, the ?. returns null and concatenation
                    // inserts nothing. Each amount is formatted with N2: two decimals and group
                    // separators under the current culture, e.g. 1234.5 shown as 1.234,50 with a
                    // comma-decimal culture.
                    lblMsgSaldoOpencashback.Text = "Você possui um cashback de R$ "
                        + finalizaVendaOpencashbackDto.SaldoDisponivelTotal?.ToString("N2")
                        + " e nesta venda pode utilizar o valor de R$ "
                        + finalizaVendaOpencashbackDto.SaldoDisponivelCompraAtual?.ToString("N2");
                    lblMsgSaldoOpencashback.Visible = true;
                    lblOpencashbackValue.Visible = true;
                    txtBoxOpencashbackValue.Visible = true;
                }
                // When the customer already applied cashback cents, change and remaining amounts
                // are recalculated with the argument false before the rest of the screen loads.
                if (finalizaVendaOpencashbackDto?.ValorSaldoUtilizadoClienteCents > 0)
                    TotalizaRestanteTroco(false);
            }

            PDVNFCe.PersistenciaDB.SuperTroco.SuperTroco superTroco = new PDVNFCe.PersistenciaDB.SuperTroco.SuperTroco(PDVNFCe.Objetos.clsObjetos.CN);
            // The chained assignment stores the lookup result both in the shared
            // clsObjetos.SuperTrocoIntegracao and in the local variable used below.
            PDVNFCe.SuperTroco.Domain.Models.IntegracaoModel integracaoSuperTroco = PDVNFCe.Objetos.clsObjetos.SuperTrocoIntegracao = superTroco.VerificaSeFilialPossuiIntegracaoComSuperTroco(PDVNFCe.Objetos.clsObjetos.intCdFilial);
            // With no integration record, the label keeps its designer Enabled state. With a
            // record, it is enabled only when SuperTrocoHabilitado is true.
            if (integracaoSuperTroco != null)
            {
                lblVlrSuperTroco.Enabled = false;
                if (integracaoSuperTroco.SuperTrocoHabilitado)
                {
                    lblVlrSuperTroco.Enabled = true;
                }
            }

            PDVNFCe.PersistenciaDB.Venda venda = new PDVNFCe.PersistenciaDB.Venda(PDVNFCe.Objetos.clsObjetos.CN);
            PDVNFCe.ClassesBD.PDV_VD vendaAtual = new PDVNFCe.ClassesBD.PDV_VD();
            // A failed lookup only raises a Critica message. Loading goes on, and the SuperTroco
            // query below still uses vendaAtual.cd_vd.
            if (!venda.getVendaAtual(ref vendaAtual, false))
            {
                PDVNFCe.Basicos.clsFuncoes.Critica("Não foi possível retornar dados da venda para obter o valor do SuperTroco");
            }

            if (integracaoSuperTroco != null)
            {
                // The coupon value is shown only when the branch has an integration record and a
                // confirmation exists for this sale code. Otherwise the label keeps the 0,00 from
                // Limpar.
                PDVNFCe.SuperTroco.Domain.Models.SuperTrocoModel confirmacaoSuperTroco = superTroco.ConfirmacaoSuperTroco(vendaAtual.cd_vd);
                if (confirmacaoSuperTroco != null)
                {
                    lblVlrSuperTroco.Text = PDVNFCe.Basicos.ExtensionMethods.Formatar(confirmacaoSuperTroco.ValorCupom, "N2");
                }
            }

            string strConfigFuncional1;
            string strConfigFuncional2;
            string strConfigFuncional3;
            bool booUsaConcentrador;
            // Of the four outputs, only the concentrator flag is kept. The three configuration
            // strings are discarded when Load returns.
            PDVNFCe.ConcentradorPBM.FuncionalCard.FuncionalCardConfg.CarregarConfiguracaoFuncionalCard(out strConfigFuncional1, out strConfigFuncional2, out strConfigFuncional3, out booUsaConcentrador);
            usaFuncionalCardConcentrador = booUsaConcentrador;

            _bFecharTela = false;
            // Both flags are raised around the initial display and totalling calls and dropped
            // right after. All four of those calls therefore run with them set.
            booBloqConfirmaAuto = true;
            booBloqueiaTeclas = true;
            MostraDadosVenda();
            TotalizaRecebimentos(false, false);
            MostraPontosFidelidade();
            MostraFormasPgto();
            MostraMsg("");
            booBloqConfirmaAuto = false;
            booBloqueiaTeclas = false;
            // Read here rather than in CarregaParametrosFinalizaVenda, so it is set only after the
            // display and totalling calls above.
            FECOP_POR_UF = PDVNFCe.Objetos.clsParametros.FECOP_POR_UF;

            // Replays the key given to a callback constructor. It runs after the screen is filled,
            // so the shortcut acts on the loaded sale.
            if (_eKeyAtalho != null)
            {
                TeclaAtalho(_eKeyAtalho);
            }

            // Limpar clears booVdTelevendas, so this branch runs only when something after Limpar
            // sets it for the loaded sale.
            if (booVdTelevendas)
            {
                bool booValoresCarregados = false;
                // Every loader is attempted when BloquearAlterarVlrTeleVendasOrcamento is true,
                // and the flag records whether any of them succeeded. When it is false, no loader
                // runs and the flag stays false.
                if (BloquearAlterarVlrTeleVendasOrcamento && CarregaValoresCrediarioTelevendas())
                {
                    booValoresCarregados = true;
                }
                if (BloquearAlterarVlrTeleVendasOrcamento && CarregaValoresPagPosTelevendasCartao())
                {
                    booValoresCarregados = true;
                }
                if (BloquearAlterarVlrTeleVendasOrcamento && CarregaValoresPagPosTelevendasPix())
                {
                    booValoresCarregados = true;
                }

                if (booValoresCarregados)
                {
                    // Here booValoresCarregados is always true. The confirm lock therefore stays
                    // raised, and totals are recomputed with the preloaded amounts before control
                    // falls through to the read-only setup below.
                    booBloqConfirmaAuto = booValoresCarregados;
                    TotalizaRecebimentos(booValoresCarregados, false);
                }
                else
                {
                    // Payment types are blocked only when the branch does not allow changing a
                    // televendas order's payment.
                    if (!PDVNFCe.Objetos.clsParametros.PERMITE_TROCA_RECEBIMENTO_PEDIDOS_TELEVENDAS)
                    {
                        BloqueiaFormasPgtoTeleVendas();
                    }
                    // Returns either way, so a televendas sale without preloaded values skips the
                    // Enabled and ReadOnly settings below.
                    return;
                }
            }

            // The promo-card box is enabled only with Beltaro promo. The payment boxes below are
            // made read-only, leaving cash and duplicata as set by Limpar or the display calls.
            lblVlrCartoesPromo.Enabled = USA_BELTARO_PROMO;
            lblVlrCartao.ReadOnly = true;
            lblVlrCheque.ReadOnly = true;
            lblVlrCartoesPromo.ReadOnly = true;
            lblVlrNCC.ReadOnly = true;
            lblVlrValeCompra.ReadOnly = true;
            lblVlrConvenio.ReadOnly = true;
            lblVlrCrediario.ReadOnly = true;
        }

        /// <summary>
        /// Returns the integration token only when the dialog returns OK, the answer is not "Não",
        /// and the cashier passes the PermitirUtilizacaoTokenFarmacia authorization. The token is
        /// also cached in clsObjetos.tokenOpenCashBack. Each other outcome returns null.
        /// </summary>
        private string AutenticaPermissaoTokenFarmacia()
        {
            PDVNFCe.PersistenciaDB.Usuario usuario = new PDVNFCe.PersistenciaDB.Usuario(PDVNFCe.Objetos.clsObjetos.CN);
            // The using block disposes the dialog on every path, including the early returns.
            using (frmPermitirTokenFarmacia frmToken = new frmPermitirTokenFarmacia())
            {
                if (frmToken.ShowDialog() == DialogResult.OK)
                {
                    if (frmToken.ValorRetornado == "Não")
                    {
                        return null;
                    }

                    // The user code comes from MovimentoCaixa.lngCdUsu, so the authorization is
                    // checked against that user.
                    if (!usuario.AutorizacaoUsuarios(PDVNFCe.PersistenciaDB.MovimentoCaixa.lngCdUsu, PDVNFCe.Objetos.enumOutrosProcedimentos.PermitirUtilizacaoTokenFarmacia, true, false, true))
                    {
                        return null;
                    }

                    StringBuilder sbSql = new StringBuilder();
                    DataSet dsToken = new DataSet();
                    sbSql.Append(" SELECT TOKEN FROM GLB_INTEGRACAO_OPENCASHBACK WHERE TOKEN IS NOT NULL; ");
                    if (PDVNFCe.Objetos.clsObjetos.CN.getReg(ref dsToken, sbSql, 1))
                    {
                        // Only the first returned row is read, even if more than one integration
                        // row has a token.
                        DataRow drToken = dsToken.Tables[0].Rows[0];
                        string token = drToken["TOKEN"].ToString();
                        PDVNFCe.Objetos.clsObjetos.tokenOpenCashBack = token;
                        return token;
                    }
                    MostraMsg("Usuário não encontrado no sistema");
                }
            }
            MostraMsg("Usuário não encontrado no sistema");
            return null;
        }

        private void Limpar()
        {
            // The integrator and task-manager check runs only for the MFE emitter, before any
            // field is cleared.
            if (PDVNFCe.Objetos.clsObjetos.Emissor == PDVNFCe.Objetos.enumTipoEmissor.MFE)
            {
                PDVNFCe.Basicos.clsFuncoes.VerificaIntegradorEGerenciadorTarefas();
            }

            lblMsg.Text = string.Empty;
            lblFormaPgto.Text = string.Empty;
            lblVlrTotVenda.Text = "0,00";
            lblVlrDescVenda.Text = "0,00";
            lblVlrLiqVenda.Text = "0,00";
            txtVlrDinheiro.Text = "0,00";
            lblVlrCheque.Text = "0,00";
            lblVlrCartao.Text = "0,00";
            lblVlrValeCompra.Text = "0,00";
            lblVlrConvenio.Text = "0,00";
            txtVlrDuplicata.Text = "0,00";
            lblVlrNCC.Text = "0,00";
            lblVlrPBM.Text = "0,00";
            // Cash and duplicata start read-only on a white background. Limpar itself never makes
            // them editable again.
            txtVlrDinheiro.ReadOnly = true;
            txtVlrDinheiro.BackColor = Color.White;
            txtVlrDuplicata.ReadOnly = true;
            txtVlrDuplicata.BackColor = Color.White;
            lblVlrTotRec.Text = "0,00";
            lblVlrRestante.Text = "0,00";
            lblVlrTroco.Text = "0,00";
            LBL_DOACAO.Text = "0,00";
            lblVlrSuperTroco.Text = "0,00";

            // Fidelity counters show 000 and their panels and discount icons are hidden until
            // fidelity data is loaded.
            lblFidelidadeQtdeValorVenda.Text = "000";
            lblFidelidadeValorAtual.Text = "000";
            lblFidelidadeValorVenda.Text = "000";
            lblFidelidadeValorNovo.Text = "000";
            pnlPontosFidelidade.Visible = false;
            pnlSaldoFidelidade.Visible = false;
            picDescontosSaldo.Visible = false;
            picDescontosVenda.Visible = false;

            // Called with false, which hides the payment-type colour legend on every reset.
            HabilitaLegendaFormaPgto(false);

            dblPercMinRecConv = 0;
            dblPercMaxRecConv = 0;
            dblVlrMaxRecConv = 0;
            dblVlrMinRecConv = 0;
            dblVlrDinhAnt = 0;
            dblVlrDupAnt = 0;
            dblVlrAutNortadex = 0;

            booVdTrocaPontos = false;
            booVdTelevendas = false;
            booVdNortadex = false;
            booVdNortadexProgDesc = false;
            booVdNortadexPedeSenha = false;
            booBloqueiaTeclas = false;
            booBlqPgtoPrazo = false;
            booContingOffLine = false;
            booBloqConfirmaAuto = false;
            booVendaFinalizada = false;
            // Copies the branch setting, so it needs CarregaParametrosFinalizaVenda to have run
            // first. The callback constructors guarantee this by chaining to the parameterless
            // one.
            booAbrirGavetaVenda = FLAG_ABRIR_GAVETA_FINALIZACAO_VENDA;
            strNrCartaoFidel = string.Empty;

            // For the NewPainel external emitter, the contingency label is always hidden and
            // repainted at once. Any other emitter shows it according to the ContigenciaManual
            // setting in the caixa XML, read with false as the default.
            if (PDVNFCe.Objetos.clsObjetos.TipoDeEmissorExterno != PDVNFCe.Objetos.TipoDeEmissorExterno.NewPainel)
            {
                lblModoContg.Visible = PDVNFCe.Basicos.ExtensionMethods.ToBool(PDVNFCe.Basicos.clsFuncoes.GetConfig(PDVNFCe.Basicos.PDVXML.ParametrosCaixa, PDVNFCe.Basicos.PDVXML.SecaoCaixa.ContigenciaManual, false));
            }
            else
            {
                lblModoContg.Visible = false;
                lblModoContg.Refresh();
            }

            lngNrOrc = 0;
            eTpConv = PDVNFCe.Objetos.enumTpConv.Nenhum;
            // The ampersand makes C the button's Alt mnemonic, so the text is reset together with
            // the sale state.
            btnConfirma.Text = "&Confirma (F2)";
        }
    }
}
