/*
 * Holds the contract that every card-payment (TEF) backend must meet, a list of bank codes, and
 * two static P/Invoke bridges to a native DPOS driver. Callers drive a backend through iTEF,
 * mostly passing a shared clsOperTEF by ref so the implementation can fill in or replace its data.
 * The two static classes declare the same native entry points and differ only in the fixed DLL
 * path they bind to. Neither class holds any state of its own. Each returns the driver's raw int
 * codes without interpreting them.
 */
namespace PDVNFCe.TEF {
    using ZalreRo.Objetos;
    using PDVNFCe.Conexao;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows.Forms;
    using Objetos=PDVNFCe.Objetos;

    /// <summary>
    /// Implementations own resources released through IDisposable, so callers should dispose them
    /// once they are done with a backend. Most operations report success as a bool.
    /// </summary>
    public interface iTEF : IDisposable
    {
        /// <summary>
        /// Read-only, so the backend kind is fixed by the implementation and cannot be switched
        /// after it is created.
        /// </summary>
        Objetos.enumGerenciadorTEF TipoTEF {
            get;
        }
        
        /// <summary>
        /// A WinForms Label, so any code that touches it has to run on the UI thread that owns the
        /// control.
        /// </summary>
        Label LabelMsg {
            get;
            set;
        }
        
        /// <summary>
        /// Settable as a whole, so a caller can replace the dictionary rather than only add entries
        /// to it.
        /// </summary>
        Dictionary<string, string> VersaoArquivos {
            get;
            set;
        }
        
        bool IniciaComunicacao();
        
        bool FinalizaComunicacao();
        
        bool LeDadosPinPad(ref clsDadosPinPad objDadosPinPad);
        
        /// <summary>
        /// The ref parameter needs an assignable variable at the call site, and after the call that
        /// variable may point to a different clsOperTEF.
        /// </summary>
        bool EfetuaPagamento(ref clsOperTEF objOperTEF);
        
        bool LeDadosCartao(ref clsOperTEF objOperTEF);
        
        bool ConsultaCheques(ref clsOperTEF objOperTEF);
        
        /// <summary>
        /// The optional defaults are compiled into each call site. A call that passes only the
        /// first two arguments therefore runs with bDesFezTrn false, an empty dsBandeira and
        /// finaliza false. Changing a default here or in an implementation has no effect on callers
        /// until they are recompiled.
        /// </summary>
        bool FinalizaTransacao(ref clsOperTEF objOperTEF, Objetos.enumCartaoStTEFFinaliza eStsFinalizacao, bool bDesFezTrn = false, string dsBandeira = "", bool finaliza = false);
        
        bool CancelamentoCartao(ref clsOperTEF objOperTEF);
        
        /// <summary>
        /// A get-only flag, so callers can query whether the backend is configured but cannot mark
        /// it configured themselves.
        /// </summary>
        bool TEFConfigurado {
            get;
        }
        
        /// <summary>
        /// Write-only, so a caller can request a cancellation but has no way to read the flag back
        /// through this interface.
        /// </summary>
        bool CancelarOperacao {
            set;
        }
        
        bool CapturaPreAutorizacaoPBM(ref clsOperTEF objOperTEF);
        
        bool PreAutorizacaoPBM(ref clsOperTEF objOperTEF);
        
        bool ConsultaClientePBM(ref clsOperTEF objOperTEF);
        
        bool EfetuaTransacoesDotz(ref clsOperTEF objOperTEF);
        
        bool ListaPBMs(ref DataTable dtPBMs);
        
        /// <summary>
        /// All three parameters are by ref, so any of the code, the convention type or the name can
        /// act as input and also come back changed.
        /// </summary>
        bool RetornaNomePBM(ref int intCdPBM, ref Objetos.enumTpConv eTpPBM, ref string sDsPBM);
        
        /// <summary>
        /// When the caller omits the emission type, enumTpEmis.TpEmisNormal is used.
        /// </summary>
        bool ConfirmaAutorizacaoPBM(ref clsOperTEF objOperTEF, Objetos.enumTpEmis tipoEmissaoDocFiscal = Objetos.enumTpEmis.TpEmisNormal);
        
        bool CancelmentoVendaPbm(ref clsOperTEF objOperTEF);
        
        /// <summary>
        /// apresentaMsgPinPad defaults to true, so a caller who wants the check without a pinpad
        /// message must pass false explicitly.
        /// </summary>
        bool VerificaPinpadConectado(bool apresentaMsgPinPad=true);
        
        bool IniciaFuncoesGerencias(ref clsOperTEF objOperTEF, bool ehOBJTEF2 = false);
        
        void AtualizaIPServidorTEF();
        
        bool IniciaFuncaoGerencialEscolhida(ref clsOperTEF objOperTEF);
        
        bool EfetuaTransacoesCorrespondenteBancario(ref clsOperTEF objOperTEF);
        
        void DisplayMensagem(string strMensagem);
        
        void DisplayMensagemPinpad(string strMensagem);
        
        /// <summary>
        /// The return type is written with its full ZalreRo namespace because the Objetos alias
        /// here points to PDVNFCe.Objetos, not to ZalreRo.Objetos.
        /// </summary>
        ZalreRo.Objetos.enumRespostaPinpad CapturaSimNaoPinPad(string strMensagem);
    }
    
    /// <summary>
    /// Enum com os códigos dos bancos do QRBeltaro
    /// </summary>
    public enum BancoQrBeltaro
    {
        /// <summary>
        /// Only the first member has an explicit value, and each later member takes the previous
        /// value plus one. That makes Bradesco 3, Itau 4 and so on down to NaturaPay at 20.
        /// Inserting or reordering members shifts every value after the change.
        /// </summary>
        Pefisa = 2,
        Bradesco,
        Itau,
        Santander,
        BancoDoBrasil,
        PagarMe,
        Hiper,
        Saqpay,
        Realize,
        Cielo,
        Stone,
        PagaLeve,
        A27,
        Sicoob,
        Sicredi,
        Banrisul,
        TecBan,
        PicPay,
        NaturaPay,
    }
    
    /// <summary>
    /// Marshals each call straight to the native driver, with strings sent as ANSI. The DLL is
    /// loaded on the first call to any member, not when the class is first referenced. If the file
    /// is missing, that call throws DllNotFoundException, and a missing export throws
    /// EntryPointNotFoundException.
    /// </summary>
    public static class DtefDll
    {
        /// <summary>
        /// The path is absolute and fixed when the code is compiled, so the driver is found only at
        /// this location on the machine.
        /// </summary>
        private const string CAMINHO_DLL = @"C:\ClientBeltaroTEF\Bin\DPOSDRV.dll";

        /// <summary>
        /// No EntryPoint is given, so the native export must have exactly the C# method name. The
        /// same holds for the next two declarations.
        /// </summary>
        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi)]
        public static extern int ConfiguraDPOS();

        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi)]
        public static extern int InicializaDPOS();

        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi)]
        public static extern int FinalizaDPOS();

        /// <summary>
        /// Each StringBuilder is passed as a writable buffer of its Capacity and copied back after
        /// the call. Each byte array is pinned and passed as a bare pointer. The driver cannot
        /// learn either length, so the caller must allocate room for whatever it writes.
        /// </summary>
        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi)]
        public static extern int TesteRedeAtiva(
            StringBuilder numeroEmpresa,
            StringBuilder numeroLoja,
            StringBuilder numeroPDV,
            StringBuilder codigoRede,
            byte[] statusRede,
            byte[] mensagemOperador);

        /// <summary>
        /// EntryPoint binds the underscored C# name to the native export name. Renaming the C#
        /// method is therefore harmless, but changing the EntryPoint string breaks the binding.
        /// </summary>
        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "TransacaoCartaoCreditoCompleta")]
        public static extern int _TransacaoCartaoCreditoCompleta(
            StringBuilder valorTransacao,
            StringBuilder numeroCupom,
            StringBuilder numeroControle,
            StringBuilder tipoOperacao,
            StringBuilder numeroParcelas,
            StringBuilder valorParcela,
            StringBuilder valorTaxaServico,
            StringBuilder permiteAlteracao,
            byte[] reservado);

        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "TransacaoCartaoDebito")]
        public static extern int _TransacaoCartaoDebito(
            StringBuilder valorTransacao,
            StringBuilder numeroCupom,
            StringBuilder numeroControle);

        /// <summary>
        /// The two receipt arrays are output buffers that the caller must pre-size, for the same
        /// reason as the arrays in TesteRedeAtiva.
        /// </summary>
        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "ObtemComprovanteTransacao")]
        public static extern int _ObtemComprovanteTransacao(
           StringBuilder numeroControle,
           byte[] comprovante,
           byte[] comprovanteReduzido);

        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "DesfazCartao")]
        public static extern int _DesfazCartao(
            StringBuilder numeroControle);

        /// <summary>
        /// The table type is passed by value as a plain 32-bit int.
        /// </summary>
        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "BuscaTabelaDTEF")]
        public static extern int _BuscaTabelaDTEF(int iTipoTabela, StringBuilder numeroControle);

        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "ConfirmaCartaoDebito")]
        public static extern int _ConfirmaCartaoDebito(
           StringBuilder numeroControle);

        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "ConfirmaCartaoCredito")]
        public static extern int _ConfirmaCartaoCredito(
           StringBuilder numeroControle);

        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "ConfirmaCartao")]
        public static extern int _ConfirmaCartao(
           StringBuilder numeroControle);

        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "TransacaoResumoVendas")]
        public static extern int _TransacaoResumoVendas(
           StringBuilder numeroControle);

        /// <summary>
        /// This binds the native FinalizaTransacao, which takes no arguments, and has nothing to do
        /// with iTEF.FinalizaTransacao.
        /// </summary>
        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "FinalizaTransacao")]
        public static extern int _FinalizaTransacao();

        /// <summary>
        /// Has no return code, so the only result is whatever the driver writes into the supplied
        /// array.
        /// </summary>
        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "ObtemLogUltimaTransacao")]
        public static extern void _ObtemLogUltimaTransacao(
           byte[] logUltimaTransacao);

        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "ProcuraPinPad")]
        public static extern int _ProcuraPinPad(byte[] dados);

        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "TransacaoFuncoesAdministrativas")]
        public static extern int _TransacaoFuncoesAdministrativas(
            StringBuilder valorTransacao,
            StringBuilder numeroCupom,
            StringBuilder numeroControle,
            StringBuilder reservado);

        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "TransacaoReimpressaoCupom")]
        public static extern int _TransacaoReimpressaoCupom();

        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "TransacaoCancelamentoPadrao")]
        public static extern int _TransacaoCancelamentoPadrao(
            StringBuilder numeroControle);

        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "TransacaoCancelamentoPagamentoCompleta")]
        public static extern int _TransacaoCancelamentoPagamentoCompleta(
            StringBuilder valorTransacao,
            StringBuilder numeroCupom,
            StringBuilder numeroControle,
            StringBuilder permiteAlteracao,
            byte[] reservado);

        /// <summary>
        /// The length travels as its own int next to the StringBuilder, and it should agree with
        /// the data the buffer actually holds.
        /// </summary>
        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "DefineParametroTransacao")]
        public static extern int _DefineParametroTransacao(
            int codigoParametro,
            StringBuilder valorParametro,
            int tamanhoParametro);

        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "IdentificacaoAutomacaoComercial")]
        public static extern int _IdentificacaoAutomacaoComercial(
            StringBuilder nomeAutomacao,
            StringBuilder versaoAutomacao,
            StringBuilder reservado);


        /// <summary>
        /// Takes the same first three StringBuilder inputs as the debit call, plus a reserved byte
        /// array.
        /// </summary>
        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "TransacaoQRCode")]
        public static extern int _TransacaoQRCode(
            StringBuilder valorTransacao,
            StringBuilder numeroCupom,
            StringBuilder numeroControle,
            byte[] reservado);

        /// <summary>
        /// retorno is a buffer the caller sizes; the driver writes its reply into it.
        /// </summary>
        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "Comandos")]
        public static extern int _Comandos(
            byte[] dadosEntrada,
            byte[] retorno);

        /// <summary>
        /// A single byte is passed by value, not a buffer.
        /// </summary>
        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "ConfiguraModoDesfazimento")]
        public static extern int _ConfiguraModoDesfazimento(
            byte reservado);

    }

    /// <summary>
    /// Declares the same entry points and signatures as DtefDll but binds them to a different fixed
    /// DLL path. Each caller chooses the driver by the class it names.
    /// </summary>
    public static class DtefDllOld
    {
        /// <summary>
        /// Because this constant is separate from the one in DtefDll, this class loads its driver
        /// from this path independently.
        /// </summary>
        private const string CAMINHO_DLL = @"C:\DPOS8\Bin\DPOSDRV.dll";

        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi)]
        public static extern int ConfiguraDPOS();

        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi)]
        public static extern int InicializaDPOS();

        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi)]
        public static extern int FinalizaDPOS();

        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi)]
        public static extern int TesteRedeAtiva(
            StringBuilder numeroEmpresa,
            StringBuilder numeroLoja,
            StringBuilder numeroPDV,
            StringBuilder codigoRede,
            byte[] statusRede,
            byte[] mensagemOperador);

        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "TransacaoCartaoCreditoCompleta")]
        public static extern int _TransacaoCartaoCreditoCompleta(
            StringBuilder valorTransacao,
            StringBuilder numeroCupom,
            StringBuilder numeroControle,
            StringBuilder tipoOperacao,
            StringBuilder numeroParcelas,
            StringBuilder valorParcela,
            StringBuilder valorTaxaServico,
            StringBuilder permiteAlteracao,
            byte[] reservado);

        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "TransacaoCartaoDebito")]
        public static extern int _TransacaoCartaoDebito(
            StringBuilder valorTransacao,
            StringBuilder numeroCupom,
            StringBuilder numeroControle);

        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "ObtemComprovanteTransacao")]
        public static extern int _ObtemComprovanteTransacao(
           StringBuilder numeroControle,
           byte[] comprovante,
           byte[] comprovanteReduzido);

        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "DesfazCartao")]
        public static extern int _DesfazCartao(
            StringBuilder numeroControle);

        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "BuscaTabelaDTEF")]
        public static extern int _BuscaTabelaDTEF(int iTipoTabela, StringBuilder numeroControle);

        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "ConfirmaCartaoDebito")]
        public static extern int _ConfirmaCartaoDebito(
           StringBuilder numeroControle);

        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "ConfirmaCartaoCredito")]
        public static extern int _ConfirmaCartaoCredito(
           StringBuilder numeroControle);

        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "ConfirmaCartao")]
        public static extern int _ConfirmaCartao(
           StringBuilder numeroControle);

        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "TransacaoResumoVendas")]
        public static extern int _TransacaoResumoVendas(
           StringBuilder numeroControle);

        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "FinalizaTransacao")]
        public static extern int _FinalizaTransacao();

        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "ObtemLogUltimaTransacao")]
        public static extern void _ObtemLogUltimaTransacao(
           byte[] logUltimaTransacao);

        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "ProcuraPinPad")]
        public static extern int _ProcuraPinPad(byte[] dados);

        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "TransacaoFuncoesAdministrativas")]
        public static extern int _TransacaoFuncoesAdministrativas(
            StringBuilder valorTransacao,
            StringBuilder numeroCupom,
            StringBuilder numeroControle,
            StringBuilder reservado);

        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "TransacaoReimpressaoCupom")]
        public static extern int _TransacaoReimpressaoCupom();

        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "TransacaoCancelamentoPadrao")]
        public static extern int _TransacaoCancelamentoPadrao(
            StringBuilder numeroControle);

        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "TransacaoCancelamentoPagamentoCompleta")]
        public static extern int _TransacaoCancelamentoPagamentoCompleta(
            StringBuilder valorTransacao,
            StringBuilder numeroCupom,
            StringBuilder numeroControle,
            StringBuilder permiteAlteracao,
            byte[] reservado);

        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "DefineParametroTransacao")]
        public static extern int _DefineParametroTransacao(
            int codigoParametro,
            StringBuilder valorParametro,
            int tamanhoParametro);

        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "IdentificacaoAutomacaoComercial")]
        public static extern int _IdentificacaoAutomacaoComercial(
            StringBuilder nomeAutomacao,
            StringBuilder versaoAutomacao,
            StringBuilder reservado);


        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "TransacaoQRCode")]
        public static extern int _TransacaoQRCode(
            StringBuilder valorTransacao,
            StringBuilder numeroCupom,
            StringBuilder numeroControle,
            byte[] reservado);

        /// <summary>
        /// Carries the same two-buffer signature as DtefDll._Comandos, so the caller must size the
        /// reply array here as well.
        /// </summary>
        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "Comandos")]
        public static extern int _Comandos(
            byte[] dadosEntrada,
            byte[] retorno);

        /// <summary>
        /// Matches the single-byte-by-value signature in DtefDll.
        /// </summary>
        [DllImport(CAMINHO_DLL, CharSet = CharSet.Ansi, EntryPoint = "ConfiguraModoDesfazimento")]
        public static extern int _ConfiguraModoDesfazimento(
            byte reservado);

    }
}
