using System;

namespace PDVNFCe.PlataformaBeltaro.Services
{
    /// <summary>
    /// Interface para o controle de validade dos orçamentos
    /// </summary>
    public partial interface IOrcamentoValidadeService
    {
    }
}
