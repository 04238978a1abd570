using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Diagnostics;
using System.IO;
using System.Data.SQLite;
using PDVNFCe.Objetos;
using PDVNFCe.RecargaCel;

namespace PDVNFCe.TEF
{
    /// <summary>
    /// O quê: classe de integração genérica para o compilador scopeapi.exe
    /// Por quê: para que possa ser compartilhada por outros aplicativos
    /// Como: substituir a chamada ao compilador zcopapi.exe feita através de DII diretamente.
    /// </summary>
    /// <remarks>
    /// Histórico de alterações:
    /// 27/12/2011 - Alteração para usar DLLs em vez de ExE;
    /// </remarks>
    public partial class ScopeAPI : PDVNFCe.TEF.iTEF, IDisposable, PDVNFCe.RecargaCel.iRecargaCelular
    {
        /// <summary>
        /// This instance property reads and writes the static _LabelMsg, so setting it on one
        /// instance changes the label for all instances.
        /// </summary>
        public Label LabelMsg
        {
            get { return _LabelMsg; }
            set { _LabelMsg = value; }
        }
        // Propriedade da Classe
        private Objetos.enumGerenciadorTEF _TipoTEF = Objetos.enumGerenciadorTEF.Scope;

        //1071 - Scope e Recarga de Celular nao executam anular apos queda
        private int _intStatusIntTEFAnt = 0;

        // Status do SwTEF antes da execução do comando no ZCOPAPI.EXE
        private int _intRetTEFAnt;

        // Retorno da execução do ZCOPAPI da ultima execução do ZCOPAPI
        bool _bTesteComunicacao = false;
        private string _sEnderecoIP;

        // Variável para teste de comunicação com ZCOPAPI.EXE
        // Se TRUE, não executa o ZCOPAPI.EXE e retorna como se tudo estivesse Ok


        // Controle de execução do SwTEF.exe
        private static bool _bTEFConfigurado = false;

        // Status do retorno do SwTEF.Exe
        private int _intRetTEF = 0;

        // Status do retorno do comando Get do SwTEF.exe
        private int _intVlrGetResumParam = 0;

        // Status do retorno do comando Get do SwTEF.exe
        private int _intVlrGetParam = 0;

        // Status da Interação com o SwTEF
        private int _intStatusInteracaoTEF;

        // Serviço do menu do Scope selecionado
        private enumScopeMenuServicos _eScopeMenuServico;

        // Ação da aplicação na coleta
        private byte _byteAcao;

        // Indica se houve desfazimento de transação após queda de energia
        private byte _byteDesfezTEFTransacao;

        // Dados coletados durante a transação
        private clsTEFColeta _DadosColeta;

        // Layouts de retorno da lista de medicamentos (PBM)
        private const int _stLayoutPBM_MEDICAMENTO = 1;
        /// <summary>
        /// Layout identifiers passed as IdLayout to ScopeObtemMedicamentosEx; each selects a
        /// different list format.
        /// </summary>
        private const int _stLayoutPBM_MEDICAMENTO_CRM = 2;
        private const int _stLayoutPBM_MEDICAMENTO_L3 = 3;
        private const int _stLayoutPBM_PHARMASYSTEM_RET = 4;

        // Formas de captura do cartão
        public const int _SCO_TECLADO = 4;
        /// <summary>
        /// Capture modes are bit values (4 and 32), so they can be combined with a bitwise OR.
        /// </summary>
        public const int _SCO_CARTAO_MAGNETICO = 32;

        // Indica se devemos coletar SENHA (Coleta=1)
        private bool _bColetaSenha = false;

        // Indica se devemos coletar VALOR (Coleta=2)
        private bool _bColetaValor = false;

        // Indica se devemos coletar INDICE DA OPCAO (Coleta=3)
        private bool _bColetaIndiceOpcao = false;

        // Indica se devemos coletar DIGITACAO (Coleta=4)
        private bool _bColetaDigitacao = false;

        // Indica se devemos coletar NÚMERO DE PARCELAS (Coleta=5)
        private bool _bColetaNrParcela = false;

        // Controla cancelamento de operadores na digitação
        private bool _bCancelamentoOperador = false;

        // Codigo da modalidade da ultima transacao efetuada
        private string _sCdModalidade = String.Empty;


        // I.  Informações obtidas do cupom:
        // 1."Cupom de Clientes" -> Cupom no POS pego pelo ZCOPAPI GetCupom
        // 2."Cupom called"        -> Cupom no POS pego pelo ZCOPAPI GetCupom reduzido
        // 3."Cupom Fiscal Compra" -> Cupom no POS (Não he feito o tratamento de cupom reduzido)
        // 4."Cupom Loja"            -> Cupom impresso pela impressora do estabelecimento
        private int _intCupomCabecLen = 0;
        /// <summary>
        /// Lengths must not exceed the capacity of the matching StringBuilder below, which is the
        /// buffer handed to ScopeGetCupomEx.
        /// </summary>
        private int _intCupomClienteLen = 0;

        // Tamanho dos dados do cupom do cliente em "_CupomCliente"
        private int _intCupomLojaLen = 0;

        // Tamanho dos dados do cupom impresso da loja em "_CupomLoja"
        private int _intCupomReduzidoLen = 0;

        // Tamanho dos dados do cupom reduzido em "_CupomCalled"

        // Conteúdo dos cupons obtidos pelo ZCOPAPI.EXE (GetCupom)
        private StringBuilder _sCupomCabec = new StringBuilder(1024);

        // Conteúdo de "Cabeçalho para cupom"
        private StringBuilder _sCupomCliente = new StringBuilder(2048);

        // Conteúdo de "Cupom de Clientes"
        private StringBuilder _sCupomLoja = new StringBuilder(2048);

        // Conteúdo do "Cupom de Loja"
        private StringBuilder _sCupomReduzido = new StringBuilder(2048);

        // Conteúdo do "Cupom Called"
        private byte _byteqtdLinhasReduz = 0;

        // Número de linhas do cupom reduzido

        // II. Controle de Consistência de Tamanho
        private short _sIntTamanhoMinimo = 0;

        // Tamanho mínimo permitido na coleta com "Getpen"
        private short _sIntTamanhoMaximo = 0;

        // Tamanho máximo permitido na coleta com "GetPen"

        // III. Informações da Coleta
        private string _sMsgOperador = string.Empty;

        // Mensagem para o operador de Caixa
        private string _sMsgCliente = string.Empty;

        // Mensagem para o cliente;

        // IV. Informações da tabela de medicamentos
        private int _intTamListaMedicamentos = 2024;


        // Tamanho da lista com os medicamentos do convênio
        private StringBuilder _sListaMedicamentos = new StringBuilder(2024);

        // String com a lista de medicamentos do convenio
        private int _intQtdeMedicamentos = 0;

        // Quantidade de medicamentos na lista acima
        private enumScopeOperPBM _eScopeOperPBM = enumScopeOperPBM.NaoInformado;

        /// <summary>
        /// Passed by reference to ScopeGetParam, so its layout must match what the library expects.
        /// </summary>
        private stColeta _stColetaScope;

        // Teclas habilitadas na coleta
        private const int HabTeclaCancelar = 1;
        /// <summary>
        /// Key flags are powers of two so they can be combined, e.g. Cancel plus Return gives 1 + 4
        /// = 5.
        /// </summary>
        private const int HabTeclaProximo = 2;
        private const int HabTeclaRetornar = 4;

        // Códigos de retorno do Scope
        private const int OP_SUCCESS = 0;
        /// <summary>
        /// Return codes from the library; the same int is compared against these values, so they
        /// must match the library exactly.
        /// </summary>
        private const int OP_INVMODO = 64001;
        private const int OP_INVCOMPANY = 64002;
        private const int OP_INVFILIAL = 64003;
        private const int OP_INVPOS = 64004;
        private const int OP_ALREADYINIT = 65026;
        private const int OP_SERVEROFF = 65280;
        /// <summary>
        /// Returned while a transaction is still in progress; the caller must keep polling rather
        /// than treat it as a result.
        /// </summary>
        private const int ST_PROGRESS = 65024;
        private const int CT_TRN_CANCELADA = 65282;
        private const int CT_TRN_INST_OFFLINE = 65281;
        private const int CT_ESTADO_INICIAL = 64512;
        private const int CT_IMPRIME_CUPOM = 64514;
        private const int CT_IMPRIME_CHEQUE = 64520;
        private const int CT_IMPRIME_CONSULTA = 64539;
        private const int CT_IMPRIME_NOTA_PROMISSORIA = 64546;
        private const int CT_COLETA_CARTAO_EM_ANDAMENTO = 64764;
        private const int CT_COLETA_PINPAD_EM_ANDAMENTO = 64765;
        private const int CT_COLETA_QTDE_PARCELAS = 64526;
        private const int CT_COLETA_VALOR = 64564;
        private const int CT_COLETA_VALOR_ENTRADA = 64533;
        private const int CT_COLETA_VALOR_PRIMEIRA_PARCELA = 64635;
        private const int CT_COLETA_VALOR_SAQUE = 64557;
        private const int CT_COLETA_VALOR_TAXA_EMBARQUE = 64640;
        private const int CT_COLETA_VALOR_TAXA_SERVICO = 64563;
        private const int CT_COLETA_VALOR_TOTAL = 64611;
        private const int CT_INFO_RETORNA_FLUXO = 64766;
        private const int CT_INFO_AGUARDA_OPERADOR = 64767;
        private const int CT_IMPRIME_CUPOM_PARCIAL = 64582;
        private const int CT_IMPRIME_CUPOM_PROMOCIONAL = 64593;
        private const int CT_COLETA_CODIGO_AUTORIZACAO_PBMS = 64578;
        private const int CT_COLETA_LISTA_MEDICAMENTO = 64579;
        private const int CT_RETORNA_LISTA_MEDICAMENTOS = 64580;
        private const int CT_COLETA_AVISTA_PRAZO = 64521;
        private const int CT_COLETA_OPERADORA_RECARGA_CEL = 64624;
        private const int CT_COLETA_VALOR_RECARGA = 64558;
        private const int CT_COLETA_CODIGO_LOCALIDADE = 64559;
        private const int CT_COLETA_NUMERO_TELEFONE = 64560;
        private const int CT_COLETA_TELEFONE_COM_DV = 64626;
        private const int CT_COLETA_CRT_DIGITADO = 64645;
        private const int CT_COLETA_AUTR_CARTAO = 64620;
        private const int CT_RETORNO_VLR_INVALIDO = 65317;

        // Tamanho do buffer interno
        private const int SZBUFFINT = 2200;

        // Recarga de celular: operadoras e valores
        private stREC_CEL_OPERADORAS _LstOperadoras;
        private stREC_CEL_VALORES _ListaValoresRecarga;
        private const int R_GWCEL = 90;

        // Configuração para cancelar operação no pinpad
        private const int CFG_CANCELAR_OPERACAO_PINPAD = 1;

        // Identificação do terminal no Scope
        private static string _strEmpresa;
        /// <summary>
        /// Terminal identity is static, so every instance in the process uses the same company,
        /// branch and POS values.
        /// </summary>
        private static string _strFilial;
        private static string _strPOS;

        // Configuração do pinpad
        private static byte _bytConfigCompartilhado;
        /// <summary>
        /// 0 makes _InicializaComunicacao verify the pinpad and show the idle message; other values
        /// skip both.
        /// </summary>
        private static byte _bytExclusivoScope;
        private static byte _bytPorta;

        /// <summary>
        /// Static counter; reset to 0 on every successful configuration in _InicializaComunicacao.
        /// </summary>
        public static int intNumTef;
        /// <summary>
        /// Static and shared by every ScopeAPI instance in the process.
        /// </summary>
        public static Label _LabelMsg;

        // Estrutura Principal de Coleta
        public ScopeAPI()
        {
            // The collection structure is created once per instance and reused by calls that take
            // it by reference.
            _stColetaScope = new stColeta();
        }

        /// <summary>
        /// Obtém o tipo do gereciador TEF como enumerador
        /// </summary>
        public Objetos.enumGerenciadorTEF TipoTEF
        {
            // Defaults to Scope; a setter lets callers change the reported manager type without
            // changing which library is called.
            get { return this._TipoTEF; }
            set { this._TipoTEF = value; }
        }

        /// <summary>
        /// Retorna o nome da versao dos arquivos do SWTEF, Scope, Itautec
        /// </summary>
        private Dictionary<string, string> _dicVersaoArq;
        /// <summary>
        /// Holds library file name to file version, filled by ValidaDlls; it is null until
        /// ValidaDlls has run at least once.
        /// </summary>
        public Dictionary<string, string> VersaoArquivos
        {
            get { return this._dicVersaoArq; }
            set { this._dicVersaoArq = value; }
        }

        #region Métodos da interface iTEF
        /// <summary>
        /// Método criado para inicializar a comunicacao com o Scope antes da sua utilização.
        /// Substitui a utilização do método "InicializarComunicacao"
        /// </summary>
        /// <returns></returns>
        public bool IniciaComunicacao()
        {
            // The library check runs first so a missing file is reported by name before any
            // P/Invoke call; without it the first call into ScopeAPI.dll would throw
            // DllNotFoundException instead.
            if (!ValidaDlls())
                return false;
            
            // Returns false if configuration, the pinpad check or the power-failure check fails;
            // true only when all steps finish.
            return _InicializaComunicacao();
            
        }

        public bool FinalizaComunicacao()
        {
            // Any exception from closing the session or the pinpad is swallowed, and the method
            // always returns true, so callers cannot tell a failed disconnect from a clean one.
            try
            {
                string strMsg = "Desconectando do Scope...";
                clsFuncoes.LogSistema(strMsg, false, false);

                // The session is closed before the pinpad; if ScopeClose throws, ScopePPClose is
                // skipped by the catch and the pinpad message is never sent.
                ScopeClose();

                strMsg = "Scope Desconectado!";
                clsFuncoes.LogSistema(strMsg, false, false);

                //07/06/2013 - Mensagem no Visor principal do Scope Enhanced
                ScopePPClose("GestaoPDV       Caixa-Sys");
            }
            catch (Exception ex)
            {
                ex = null;
            }

            return true;
        }

        /// <summary>
        /// Método responsável por validar se as DLLs existem antes de ser configurado a comunicação com o SCopeAPI
        /// </summary>
        /// <returns>bool</returns>
        public bool ValidaDlls()
        {
            
            // Only one library file is expected per platform. If getSO returns neither Windows nor
            // Linux the list stays empty, the loop does nothing, and the method returns true with
            // an empty version dictionary.
            List<string> strListaArquivos = new List<string>();
            // A new dictionary is created on every call, so VersaoArquivos only holds versions
            // from the latest check; a failed check leaves it partly filled or empty.
            this._dicVersaoArq = new Dictionary<string, string>();

            if (clsFuncoes.getSO() == Objetos.enumPlataformaSO.Windows)
            {
                strListaArquivos.Add(@"scopeapi.dll");
            }
            else if (clsFuncoes.getSO() == Objetos.enumPlataformaSO.Linux)
            {
                strListaArquivos.Add(@"libscopeapi.so");
            }
            
            // A biblioteca é procurada na pasta do executável, de onde ela é carregada (dllmap do PDVNFCe.exe.config).
            string strPasta = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
            foreach (string item in strListaArquivos)
            {
                if (!File.Exists(strPasta + "/" + item))
                {
                    clsFuncoes.Critica("Arquivo " + strPasta + "/" + item + " não encontrado.");
                    // Stops at the first missing file and reports it; later files in the list are
                    // not checked.
                    return false;
                }

                // Both listed names end in .dll or .so, so every file found gets a version entry.
                // Add throws if the same name appears twice in the list.
                if (Path.GetExtension(item).ToLower() == ".dll" || Path.GetExtension(item).ToLower() == ".so")
                {
                    // FileVersion may be null when the file has no version resource; a null is
                    // stored as the value in that case.
                    this._dicVersaoArq.Add(item, FileVersionInfo.GetVersionInfo(strPasta + "/" + item).FileVersion);
                }
            }
            return true;
        }
        #endregion


        #region METODOS COMPARTILHADOS

        /// <summary>
        /// Configura a comunicação com o Scope, prepara o pinpad e trata eventual queda de energia
        /// </summary>
        /// <returns></returns>
        private bool _InicializaComunicacao()
        {
            string strMsg = string.Empty;
            byte byteDesfezTEF = 0;
            int intRetorno = 0;

            // Configuration must succeed before anything else: the pinpad check, the display call
            // and the power-failure check all depend on the session and the pinpad settings it
            // sets up. On failure this returns false without touching intNumTef.
            if (!_ConfiguraComunicacao())
                return false;

            // intNumTef is static, so this reset affects every instance of ScopeAPI in the
            // process, not only this one.
            intNumTef = 0;

            // The pinpad is checked and given the idle message only when _bytExclusivoScope is 0;
            // with any other value this block is skipped and initialization goes straight to the
            // power-failure check.
            if (_bytExclusivoScope == 0)
            {
                if (!VerificaPinpadConectado(true))
                    return false;

                // The return of the display call is stored but never tested; it is overwritten by
                // the close-session call below, so a display failure does not stop initialization.
                intRetorno = ScopePPDisplay("GestaoPDV       Caixa-Sys");
            }

            strMsg = "Verificando se houve queda de energia...";
            clsFuncoes.LogSistema(strMsg, false, false);
            ScopeMostraMensagens(strMsg);

            // Passing 0 closes the TEF session and, if a power failure interrupted a transaction,
            // undoes it here; byteDesfezTEF comes back as 1 when that happened. Any nonzero return
            // aborts initialization with false, so the terminal never reports ready while an
            // unresolved transaction may remain.
            intRetorno = ScopeFechaSessaoTEF(0, ref byteDesfezTEF);
            if (intRetorno != 0)
            {
                strMsg = "ScopeFechaSessaoTEF: Erro -" + _getDsErroScope(intRetorno);
                ScopeMostraMensagens(strMsg);
                clsFuncoes.Critica(strMsg);
                return false;
            }

            // Houve queda de energia, mas o desfazimento já foi executado na ScopeFechaSessaoTEF
            if (byteDesfezTEF == 1)
            {
                clsFuncoes.Informacao("Tratou Queda de Energia: Realizou o desfazimento da(s) transações TEF(s) ou RECARGA apos queda de energia. Favor reter o cupom!");
                strMsg = "Realizou o desfazimento da(s) TEF(s) anteriores.";
                clsFuncoes.LogSistema(strMsg, false, false);
                ScopeMostraMensagens(strMsg);
            }
            else
            {
                strMsg = "Não houve transações incompletas.";
                clsFuncoes.LogSistema(strMsg, false, false);
                ScopeMostraMensagens(strMsg);
            }

            return true;
        }
        
        #endregion


        #region API SCOPE
        // Essa função inicializa o autômato e mantém os pinpads prontos para uso, mas ocupados.
        // É necessário fechar o autômato antes de desligar o POS.
        // Não é permitida mais que uma sessão aberta por processo (utilizado por um único ZCOP)
        // Esta função só deverá ser chamada de dentro da função ScopeOpen()
        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeAbreSessaoTEF", CharSet = CharSet.Ansi)]
        private static extern int ScopeAbreSessaoTEF();

        // Esta função deve fechar a sessão de TEF estabelecida anteriormente, liberar o canal de comunicação (PINPADS),
        // e executar o procedimento de desfazimento automático caso tenha havido queda de energia durante uma transação.
        // Esta função só deverá ser chamada de dentro da função ScopeClose()
        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeFechaSessaoTEF", CharSet = CharSet.Ansi)]
        private static extern int ScopeFechaSessaoTEF(byte Acao, ref byte DesfezTEFAposQuedaEnergia);
        #endregion


        #region API ZCOPAPI

        // Abre a sessão para manipulação de pagamentos com cartões de Crédito e Débito
        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeOpen", CharSet = CharSet.Ansi)]
        private static extern int ScopeOpen(string Modo, string Empresa, string Filial, string Pos);

        // Verifica o estado do Autômato
        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeStatus", CharSet = CharSet.Ansi)]
        private static extern int ScopeStatus();

        // Fecha a sessão para manipulação de pagamentos com cartões de Crédito e Débito
        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeClose", CharSet = CharSet.Ansi)]
        private static extern int ScopeClose();

        //Aborta uma transacao em andamento.
        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeAbort", CharSet = CharSet.Ansi)]
        private static extern int ScopeAbort();

        // Opcoes de pagamentos

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeCompraCartaoDebito", CharSet = CharSet.Ansi)]
        private static extern int ScopeCompraCartaoDebito(string Valor);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeCompraCDC", CharSet = CharSet.Ansi)]
        private static extern int ScopeCompraCDC(string Valor);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeCompraCartaoCredito", CharSet = CharSet.Ansi)]
        private static extern int ScopeCompraCartaoCredito(string Valor, string TxServico);

        //Adicionado em 30/03/2016 para atender necessidade de operação de cartão virtual
        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeCompraCartaoVirtual", CharSet = CharSet.Ansi)]
        private static extern int ScopeCompraCartaoVirtual(int CodBandeira, int servico, int Dados, int tamanho);

        /// <summary>
        /// Public, so code outside this class can read collection parameters directly into an
        /// stColeta.
        /// </summary>
        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeGetParam", CharSet = CharSet.Ansi)]
        public static extern int ScopeGetParam(int status, ref stColeta _lpParam);

        // 22/01/2013 - Adicionada função para retornar como foi feita a última transação
        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeObtemTipoViaReimpressao", CharSet = CharSet.Ansi)]
        private static extern int ScopeObtemTipoViaReimpressao(ref byte EhReimpre, ref byte Via);

        // 22/01/2013 - Adicionada função para consultar as últimas transações pagas no equipamento
        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeReimpressaoOffLine", CharSet = CharSet.Ansi)]
        private static extern int ScopeReimpressaoOffLine();

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeResumeParam", CharSet = CharSet.Ansi)]
        public static extern int ScopeResumeParam(int codTipoColeta, string dados, short dadosParam, eACAO_APL _Acao);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopePreAutorizacaoCredito", CharSet = CharSet.Ansi)]
        private static extern int ScopePreAutorizacaoCredito(string Valor, string TxServico);

        // CONSULTAS --------------------------------------
        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeConsultaCDC", CharSet = CharSet.Ansi)]
        private static extern int ScopeConsultaCDC(string Valor, string TxServico);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeConsultaCredito", CharSet = CharSet.Ansi)]
        private static extern int ScopeConsultaCredito(string Valor, string TxServico);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeObtemMedicamentosComCRM", CharSet = CharSet.Ansi)]
        private static extern int ScopeObtemMedicamentosComCRM(ref int Qtde, ref int TipoConv, StringBuilder ListaMedicamentos, int TamLista);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeObtemMedicamentos", CharSet = CharSet.Ansi)]
        private static extern int ScopeObtemMedicamentos(ref byte Qtde, string ListaMedicamentos, int TamLista);

        // Método utilizado para verificar a lista disponível de Medicamentos-CRM. L3 e PharmaSystem
        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeObtemMedicamentosEx", CharSet = CharSet.Ansi)]
        private static extern int ScopeObtemMedicamentosEx(int IdLayout, ref int Qtde, StringBuilder ListaMedicamentos, int TamLista, ref int TipoConv);

        // CANCELAMENTO -----------------------------------
        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeCancelamento", CharSet = CharSet.Ansi)]
        private static extern int ScopeCancelamento(string Valor, string TxServico);

        // CHEQUE
        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeConsultaCheque", CharSet = CharSet.Ansi)]
        private static extern int ScopeConsultaCheque(string Valor);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeGarantiaDescontoCheque", CharSet = CharSet.Ansi)]
        private static extern int ScopeGarantiaDescontoCheque(string Valor);

        // ADMINISTRATIVAS-------------------------------
        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeResumoVendas", CharSet = CharSet.Ansi)]
        private static extern int ScopeResumoVendas();

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeResumoOperacoes", CharSet = CharSet.Ansi)]
        private static extern int ScopeResumoOperacoes(int Servico, int CodBandeira);

        // Medicamentos e PBMS-------------------------------
        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeConsultaMedicamento", CharSet = CharSet.Ansi)]
        private static extern int ScopeConsultaMedicamento(int TipoConvenio, int CodigoRede);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeCompraMedicamento", CharSet = CharSet.Ansi)]
        private static extern int ScopeCompraMedicamento(int TipoConvenio, int CodigoRede, string NumCpFiscal);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeAtualizaValor", CharSet = CharSet.Ansi)]
        private static extern int ScopeAtualizaValor(string Valor);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeSuspend", CharSet = CharSet.Ansi)]
        private static extern int ScopeSuspend(int Estado);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeReimpressaoComprovante", CharSet = CharSet.Ansi)]
        private static extern int ScopeReimpressaoComprovante();

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeReimpressaoComprovantePagamento", CharSet = CharSet.Ansi)]
        private static extern int ScopeReimpressaoComprovantePagamento(int CodBandeira);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeObtemHandle", CharSet = CharSet.Ansi)]
        private static extern int ScopeObtemHandle(int Desloc);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeObtemCampoExt", CharSet = CharSet.Ansi)]
        public static extern int ScopeObtemCampoExt(int _Handle, int _Masc, int _Masc2, char _FieldSeparator, StringBuilder _Buffer);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeObtemCampoExt2", CharSet = CharSet.Ansi)]
        public static extern int ScopeObtemCampoExt2(int _Handle, int _Masc, int _Masc2, int _Masc3, char _FieldSeparator, StringBuilder _Buffer);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeObtemCampoExt3", CharSet = CharSet.Ansi)]
        public static extern int ScopeObtemCampoExt3(int _Handle, int _Masc, int _Masc2, int _Masc3, int _Masc4, char _FieldSeparator, StringBuilder _Buffer);

        // 12/11/2012 - PONTO ÚNICO - LISTA DE CANAIS DE COMUNICAÇÃO DOS CANAIS DE PAGAMENTO INICIA AQUI <--------------------

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeObtemCampo", CharSet = CharSet.Ansi)]
        private static extern int ScopeObtemCampo(long handle, long Masc, byte FieldSeparator, ref string Buffer);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeSetAplColeta", CharSet = CharSet.Ansi)]
        private static extern int ScopeSetAplColeta();

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeConfigura", CharSet = CharSet.Ansi)]
        private static extern int ScopeConfigura(int id, int param);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeConsultaAVS", CharSet = CharSet.Ansi)]
        private static extern int ScopeConsultaAVS();

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeSaque", CharSet = CharSet.Ansi)]
        private static extern int ScopeSaque(string Valor);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeRecargaCelular", CharSet = CharSet.Ansi)]
        private static extern int ScopeRecargaCelular();

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeTransacaoFinanceira", CharSet = CharSet.Ansi)]
        private static extern int ScopeTransacaoFinanceira(string Valor, int Servico);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeInvestimento", CharSet = CharSet.Ansi)]
        private static extern int ScopeInvestimento(string Valor, int Servico);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopePagamentoConta", CharSet = CharSet.Ansi)]
        private static extern int ScopePagamentoConta(int Servico);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeConsultaSaldoDebito", CharSet = CharSet.Ansi)]
        private static extern int ScopeConsultaSaldoDebito(string Valor);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeCartaoDinheiro", CharSet = CharSet.Ansi)]
        private static extern int ScopeCartaoDinheiro(int Servico, string Valor);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeServicosGenericos", CharSet = CharSet.Ansi)]
        private static extern int ScopeServicosGenericos(int Servico, int Bandeira, string Valor);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeGetCupomEx", CharSet = CharSet.Ansi)]
        private static extern int ScopeGetCupomEx(int _CabecLen, StringBuilder _Cabec, int _CupomClienteLen, StringBuilder _CupomCliente,
                                        int _CupomLojaLen, StringBuilder _CupomLoja, int _CupomReduzLen, StringBuilder _CupomReduz,
                                        ref byte _NroLinhasReduz);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeResume", CharSet = CharSet.Ansi)]
        private static extern int ScopeResume();

        // Métodos Scope para recarga de celular

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeRecuperaOperadorasRecCel", CharSet = CharSet.Ansi)]
        private static extern int ScopeRecuperaOperadorasRecCel(eREC_CEL_OPERADORAS_MODELO tipoTabela, IntPtr stOperadoras, short tamBuffer);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeRecuperaValoresRecCel", CharSet = CharSet.Ansi)]
        private static extern int ScopeRecuperaValoresRecCel(eREC_CEL_VALORES_MODELO tipoTabela, IntPtr stVals, short tamBuffer);

        // 04/01/2013 - Adicionada novas funcoes para o pinpad
        [DllImport("ScopeAPI.dll", EntryPoint = "ScopePPOpenSecure", CharSet = CharSet.Ansi)]
        private static extern int ScopePPOpenSecure(int TipoCanal, string Porta);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopePPClose", CharSet = CharSet.Ansi)]
        private static extern int ScopePPClose(string Mensagem);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopePPDisplay", CharSet = CharSet.Ansi)]
        private static extern int ScopePPDisplay(string Mensagem);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopePPDisplayEx", CharSet = CharSet.Ansi)]
        private static extern int ScopePPDisplayEx(string Mensagem);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopePPMMFileLoad", CharSet = CharSet.Ansi)]
        private static extern int ScopePPMMFileLoad(ref stInfoFile Buffer);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopePPMMDisplayImage", CharSet = CharSet.Ansi)]
        private static extern int ScopePPMMDisplayImage(string ptFileNamePP);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopePPMMFileDelete", CharSet = CharSet.Ansi)]
        private static extern int ScopePPMMFileDelete(string ptFileNamePP);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopePPGetInfo", CharSet = CharSet.Ansi)]
        private static extern int ScopePPGetInfo(int Id, int Comprimento, string Dados);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopePPStartGetKey", CharSet = CharSet.Ansi)]
        private static extern int ScopePPStartGetKey();

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopePPGetKey", CharSet = CharSet.Ansi)]
        private static extern int ScopePPGetKey();

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopePPStartGetCard", CharSet = CharSet.Ansi)]
        private static extern int ScopePPStartGetCard(int TipoApl, string ValorInicial);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopePPGetCard", CharSet = CharSet.Ansi)]
        private static extern int ScopePPGetCard(int Id, string MsgNotify, int Comprimento, string Dados);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopePPStartGetPIN", CharSet = CharSet.Ansi)]
        private static extern int ScopePPStartGetPIN(string Mensagem);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopePPGetPIN", CharSet = CharSet.Ansi)]
        private static extern int ScopePPGetPIN(string Senha);

        // parte que faltava da Dll do Scope API
        [DllImport("ScopeAPI.dll", EntryPoint = "ScopePPMsgErro", CharSet = CharSet.Ansi)]
        private static extern int ScopePPMsgErro(int Rc, string MsgErro);

        /// <summary>
        /// The three output bytes fill the pinpad settings; the exclusive flag decides whether
        /// initialization checks the pinpad.
        /// </summary>
        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeConsultaPP", CharSet = CharSet.Ansi)]
        private static extern int ScopeConsultaPP(ref byte Configurado, ref byte UsoExclusivoScope, ref byte Porta);

        // Obtém todas as mensagens internativas do SCOPE
        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeMenuRecuperaItens", CharSet = CharSet.Ansi)]
        private static extern int ScopeMenuRecuperaItens(byte TipoTabela, StringBuilder Buffer, int TamBuffer);

        [DllImport("ScopeAPI.dll", EntryPoint = "ScopeMenuSelecionaItem", CharSet = CharSet.Ansi)]
        private static extern int ScopeMenuSelecionaItem(byte Item);
        #endregion
    }
}
