using System;

namespace PDVNFCe.PlataformaBeltaro.Services
{
    /// <summary>
    /// Interface para o serviço de validação de prazo para consulta de descontos via código de orçamento
    /// </summary>
    public partial interface IOrcamentoValidadeService
    {
        /// <summary>
        /// Verifica se um orçamento ainda está dentro do prazo de validade
        /// </summary>
        /// <param name="dataHoraCriacao">Data e hora de criação do orçamento</param>
        /// <returns>True se o orçamento ainda é válido, false se expirou</returns>
        bool IsOrcamentoValido(DateTime dataHoraCriacao);
        
        /// <summary>
        /// Calcula a data de expiração de um orçamento baseada na configuração de tempo
        /// </summary>
        /// <param name="dataHoraCriacao">Data e hora de criação do orçamento</param>
        /// <returns>Data e hora de expiração</returns>
        DateTime CalcularDataExpiracao(DateTime dataHoraCriacao);
        
        /// <summary>
        /// Obtém o tempo restante antes da expiração do orçamento em segundos
        /// </summary>
        /// <param name="dataHoraCriacao">Data e hora de criação do orçamento</param>
        /// <returns>Segundos até a expiração (0 se já expirou)</returns>
        int ObterTempoRestanteSegundos(DateTime dataHoraCriacao);
        
        /// <summary>
        /// Obtém o tempo de validade configurado em segundos
        /// </summary>
        /// <returns>Segundos de validade do orçamento</returns>
        int ObterValidadeConfigurada();
    }
}
