using System;
using PDVNFCe.CrmBonus.Controller;

namespace PDVNFCe.CrmBonus
{
    /// <summary>
    /// Gives the single instance of each CRM Bônus controller, built on first use.
    /// </summary>
    public static class CrmBonusManager
    {
        /// <summary>
        /// Lazy with the default mode builds each controller once even when first used from several
        /// threads.
        /// </summary>
        private static readonly Lazy<CrmBonusApiController> _apiController = new Lazy<CrmBonusApiController>(() => new CrmBonusApiController());
        private static readonly Lazy<CrmBonusDadosVendaController> _dadosVendaController = new Lazy<CrmBonusDadosVendaController>(() => new CrmBonusDadosVendaController());

        public static T Resolver<T>() where T : class
        {
            if (typeof(T) == typeof(CrmBonusApiController))
                return _apiController.Value as T;
            if (typeof(T) == typeof(CrmBonusDadosVendaController))
                return _dadosVendaController.Value as T;

            // Only the two controller types above can be resolved; any other type parameter
            // throws.
            throw new InvalidOperationException($"Tipo {typeof(T).Name} não é suportado.");
        }
    }
}
