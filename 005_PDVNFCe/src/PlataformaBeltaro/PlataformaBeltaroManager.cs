using System;
using PDVNFCe.PlataformaBeltaro.Controller;
using PDVNFCe.PlataformaBeltaro.Services;

namespace PDVNFCe.PlataformaBeltaro
{
    /// <summary>
    /// Gerenciador principal da biblioteca Scanntech.
    /// Implementa o padrão Singleton para garantir uma única instância.
    /// </summary>
    public sealed class PlataformaBeltaroManager
    {
        /// <summary>
        /// Built lazily on first Resolver call with Lazy's default thread-safe mode, so
        /// ScanntechBuilder.Build runs only once per process even under concurrent first calls.
        /// </summary>
        private static readonly Lazy<PlataformaBeltaroManager> _lazy = new Lazy<PlataformaBeltaroManager>(() => new ScanntechBuilder().Build());
        
        private readonly PlataformaBeltaroApiController _scanntechApiController;
        private readonly PlataformaBeltaroDadosVendaController _scanntechDadosVendaController;
        private readonly IOrcamentoValidadeService _orcamentoValidadeService;

        /// <summary>
        /// Instância única do gerenciador Scanntech.
        /// </summary>
        private static PlataformaBeltaroManager Instance => _lazy.Value;

        /// <summary>
        /// Construtor da classe PlataformaBeltaroManager.
        /// </summary>
        /// <param name="scanntechApiController">Controlador da API de promoções do Scanntech.</param>
        /// <param name="scanntechDadosVendaController">Controlador de dados de venda da API do Scanntech.</param>
        /// <param name="orcamentoValidadeService">Serviço de validação de prazo para orçamentos do Scanntech.</param>
        public PlataformaBeltaroManager(PlataformaBeltaroApiController scanntechApiController, PlataformaBeltaroDadosVendaController scanntechDadosVendaController, IOrcamentoValidadeService orcamentoValidadeService)
        {
            // Arguments are stored as given without null checks; a null here makes Resolver return
            // null for that type.
            _scanntechApiController = scanntechApiController;
            _scanntechDadosVendaController = scanntechDadosVendaController;
            _orcamentoValidadeService = orcamentoValidadeService;
        }

        /// <summary>
        /// Resolve e retorna um serviço específico baseado no tipo fornecido.
        /// </summary>
        /// <typeparam name="T">Tipo do serviço a ser resolvido.</typeparam>
        /// <returns>Instância do serviço solicitado.</returns>
        /// <exception cref="InvalidOperationException">Lançada quando o tipo solicitado não é suportado.</exception>
        public static T Resolver<T>() where T : class
        {
            // Exact type match only: asking for a base type or interface of a controller is not
            // matched and throws.
            if (typeof(T) == typeof(PlataformaBeltaroApiController))
                return Instance._scanntechApiController as T;
            if (typeof(T) == typeof(PlataformaBeltaroDadosVendaController))
                return Instance._scanntechDadosVendaController as T;
            if (typeof(T) == typeof(IOrcamentoValidadeService))
                return Instance._orcamentoValidadeService as T;
                
            // Unsupported types fail immediately instead of returning null.
            throw new InvalidOperationException($"Tipo {typeof(T).Name} não é suportado.");
        }
    }
}
