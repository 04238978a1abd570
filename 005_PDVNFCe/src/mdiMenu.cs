using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Conexao;
using PDVNFCe.Forms;
using PDVNFCe.Impressoras;
using PDVNFCe.Integracoes.LicenseServer;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.WS;
using static PDVNFCe.Integracoes.LicenseServer.LicenseServer;

namespace PDVNFCe
{
    /// <summary>
    /// Janela principal: abre a base do PDV, carrega empresa, filial, caixa e parâmetros e inicia
    /// impressora e TEF; mostrada, abre o dia e o movimento do operador e, com a licença liberada, a venda.
    /// </summary>
    public partial class mdiMenu : Form
    {
        public mdiMenu()
        {
            InitializeComponent();
        }

        private bool booIniciado = false;

        partial void IniciaTEF();

        private void mdiMenu_Load(object sender, EventArgs e)
        {
            // AbreConexao já pede a configuração quando falta o PDV.xml ou o ServerDB; cancelada, CN fica nulo.
            // Com a conexão recusada (ex.: senha errada) ela só mostra a crítica: aqui se pede a configuração de novo.
            while (!clsDBInteracao.AbreConexao(ref clsObjetos.CN, 1))
            {
                if (clsObjetos.CN == null)
                {
                    clsFuncoes.FecharSistema();
                    return;
                }
                var frm = new frmCaixaConfig(false);
                frm.ShowDialog();
                if (!frm.Confirmou)
                {
                    clsFuncoes.FecharSistema();
                    return;
                }
            }

            try
            {
                clsObjetos.intCdEmp = clsFuncoes.GetConfig(PDVXML.ParametrosCaixa, PDVXML.SecaoCaixa.Empresa).ToInt32();
                clsObjetos.intCdFilial = clsFuncoes.GetConfig(PDVXML.ParametrosCaixa, PDVXML.SecaoCaixa.Filial).ToInt32();
                clsObjetos.intNrCaixa = clsFuncoes.GetConfig(PDVXML.ParametrosCaixa, PDVXML.SecaoCaixa.Caixa).ToInt32();

                clsObjetos.Filial = new PRC_FILIAL { cd_emp = clsObjetos.intCdEmp, cd_filial = clsObjetos.intCdFilial };
                if (!clsObjetos.CN.getReg(ref clsObjetos.Filial))
                {
                    clsFuncoes.Critica("Filial " + clsObjetos.intCdFilial + " da empresa " + clsObjetos.intCdEmp + " não cadastrada.");
                    clsFuncoes.FecharSistema();
                    return;
                }
                clsFuncoes.LogSistema("Empresa " + clsObjetos.intCdEmp + ", filial " + clsObjetos.intCdFilial + " (" + clsObjetos.Filial.rz_filial + "), caixa " + clsObjetos.intNrCaixa);

                // O caixa (pdv_cx): gaveta, emissor, QR Beltaro na tela e caixa de NFC-e.
                PDV_CX dadosCaixa = new PDV_CX();
                if (new Caixa(clsObjetos.CN).GetDadosCaixa(ref dadosCaixa))
                {
                    clsObjetos.PossuiGaveta = dadosCaixa.util_gav == 1;
                    clsObjetos.Emissor = (enumTipoEmissor)dadosCaixa.emissor;
                    clsObjetos.ExibeQrBeltaroTela = dadosCaixa.exibe_qrlinx_tela == 1;
                    clsObjetos.bflagNFce = dadosCaixa.flag_nfce == 1;
                }

                clsParametros.CarregaParametros();
                clsObjetos.EmitirContigenciaSistema = clsParametros.EMITIR_CONTINGENCIA_SISTEMA;
                clsObjetos.PAF_SC = clsParametros.PAF_SC;
                clsObjetos.PAF_SC_VERSAO = clsParametros.PAF_SC_VERSAO;
                clsObjetos.booPDVTelevendas = clsParametros.PDV_TELEVENDAS;
                clsObjetos.FoldeInputMFe = clsParametros.PASTA_INPUT_MFE;
                clsObjetos.FoldeOutputMFe = clsParametros.PASTA_OUTPUT_MFE;
                clsObjetos.openCashBackHabilitado = clsParametros.OPENCASHBACK_HABILITADO;
                clsObjetos.urlOpenCashBack = clsParametros.OPENCASHBACK_URL;
                clsObjetos.emailOpenCashBack = clsParametros.OPENCASHBACK_EMAIL;
                clsObjetos.senhaOpenCashBack = clsParametros.OPENCASHBACK_SENHA;
                clsObjetos.ockTerminalHeaderOpenCashBack = clsParametros.OPENCASHBACK_TERMINAL;
                clsObjetos.ockUpVersionHeaderOpenCashBack = clsParametros.OPENCASHBACK_VERSAO;
                clsObjetos.responsavelTecnico = new ResponsavelTecnico
                {
                    CNPJ = clsParametros.RESPONSAVEL_TECNICO_CNPJ,
                    Contato = clsParametros.RESPONSAVEL_TECNICO_CONTATO,
                    Email = clsParametros.RESPONSAVEL_TECNICO_EMAIL,
                    Telefone = clsParametros.RESPONSAVEL_TECNICO_TELEFONE,
                    IdCSRT = clsParametros.RESPONSAVEL_TECNICO_ID_CSRT,
                    HashCSRT = clsParametros.RESPONSAVEL_TECNICO_HASH_CSRT
                };

                // Versão do executável e IP da máquina: tela de abertura, nota, comprovantes e integrações.
                clsObjetos.strVersaoPDV = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                clsObjetos.strIpCaixa = ObtemIpCaixa();

                // Terceira conexão (SuperTroco), que cada consulta abre e fecha, e o servidor central, como as telas de fatura o iniciam.
                if (clsDBInteracao.AbreConexao(ref clsObjetos.CN3, 1))
                    clsObjetos.CN3.CloseConnection();
                new clsConexaoWS().InicializaServidoresWS(enumServidorWS.enumServidorWSOrc);

                new clsImpressora().InicializaImpressora();

                IniciaTEF();

                ConexaoSqLite.CriarBancoSQLite();
                ConexaoSqLite.CriarTabelaSQlite();

                IniciaMonitorContingencia();

                // Maximizada só depois da carga: no Mono, fechar no Load uma janela já maximizada falha.
                WindowState = FormWindowState.Maximized;
                booIniciado = true;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Falha ao iniciar o PDV.", ex);
                clsFuncoes.FecharSistema();
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (!booIniciado) return;
            try
            {
                AbreSessao();
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Falha ao abrir o movimento do operador.", ex);
            }
        }

        // O monitor da contingência da NFC-e não termina: roda em thread própria, com conexão própria.
        private static void IniciaMonitorContingencia()
        {
            try
            {
                clsDBConexao cnContingencia = null;
                if (clsDBInteracao.AbreConexao(ref cnContingencia, 1, false))
                {
                    // Cada consulta abre e fecha a conexão: entre elas o monitor não prende a base.
                    cnContingencia.CloseConnection();
                    new System.Threading.Thread(new clsNFCe(cnContingencia).MonitoraContingencia) { IsBackground = true }.Start();
                }
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Monitor da contingência não iniciado: " + ex.Message);
            }
        }

        private static string ObtemIpCaixa()
        {
            try
            {
                return NetworkInterface.GetAllNetworkInterfaces()
                    .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    .SelectMany(n => n.GetIPProperties().UnicastAddresses).Select(a => a.Address)
                    .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork)?.ToString() ?? "";
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("IP do caixa não obtido: " + ex.Message);
                return "";
            }
        }

        private void AbreSessao()
        {
            DateTime dtUltimoMovimento = DateTime.MinValue;
            if (MovimentoCaixa.ObtemDataUltimoMovimento(ref dtUltimoMovimento))
                MovimentoCaixa.sDtMovimento = dtUltimoMovimento.FormatarData("dd/MM/yyyy");
            new MovimentoCaixa(clsObjetos.CN).AbrirDia(clsFuncoes.GetData().ToDate());

            using (frmAbrirMovOperador frm = new frmAbrirMovOperador())
                frm.ShowDialog(this);
            if (clsObjetos.eStCaixa != enumStCaixa.MovAberto) return;

            // A licença é consultada com o operador do movimento (o administrador é o usuário 1).
            LicenseServer objLicenca = new LicenseServer();
            clsObjetos.LicenseServer = objLicenca.ConsultarDados();
            objLicenca.ValidarErro();
            clsFuncoes.LogSistema("Licença: " + clsObjetos.LicenseServer.Status + " " + clsObjetos.LicenseServer.ErroDetalhe);
            if (clsObjetos.LicenseServer.Status != enumStatusLicenseServer.Liberado)
            {
                using (frmLicenseServer frm = new frmLicenseServer())
                    frm.ShowDialog(this);
            }
            if (clsObjetos.LicenseServer.Status == enumStatusLicenseServer.Bloqueio_Total ||
                clsObjetos.LicenseServer.Status == enumStatusLicenseServer.Bloqueio_Total_Contrato)
                return;

            using (frmVendas frm = new frmVendas())
                frm.ShowDialog(this);
        }
    }
}
