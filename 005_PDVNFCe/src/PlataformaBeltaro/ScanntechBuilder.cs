using PDVNFCe.PlataformaBeltaro;
using PDVNFCe.PlataformaBeltaro.Services;
using PDVNFCe.PlataformaBeltaro.Controller;

namespace PDVNFCe.PlataformaBeltaro
{
    /// <summary>
    /// Localizador de serviços para a biblioteca Scanntech.
    /// </summary>
    public class ScanntechBuilder
    {
        /// <summary>
        /// Constrói e retorna uma instância configurada do PlataformaBeltaroManager.
        /// </summary>
        /// <returns>Instância configurada do PlataformaBeltaroManager.</returns>
        public PlataformaBeltaroManager Build()
        {
            // Each service is created once here and shared by every Resolver caller through the
            // manager singleton.
            var scanntechApiController = new PlataformaBeltaroApiController();
            var scanntechDadosVendaController = new PlataformaBeltaroDadosVendaController();
            var orcamentoValidadeService = new OrcamentoValidadeService();
            
            return new PlataformaBeltaroManager(scanntechApiController, scanntechDadosVendaController, orcamentoValidadeService);
        }
    }
}
