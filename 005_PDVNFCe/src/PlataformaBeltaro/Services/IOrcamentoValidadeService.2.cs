using System;

namespace PDVNFCe.PlataformaBeltaro.Services
{
    /// <summary>
    /// Interface para o controle de validade dos orçamentos
    /// </summary>
    public interface IOrcamentoValidadeService
    {
        /// <summary>
        /// Verifica se o orçamento ainda está dentro da validade
        /// </summary>
        /// <param name="dataHoraCriacao">Data e hora de criação do orçamento</param>
        /// <returns>True se o orçamento é válido, false caso contrário</returns>
        bool IsOrcamentoValido(DateTime dataHoraCriacao);

        /// <summary>
        /// Calcula a data de expiração do orçamento
        /// </summary>
        /// <param name="dataHoraCriacao">Data e hora de criação do orçamento</param>
        /// <returns>Data e hora de expiração</returns>
        DateTime CalcularDataExpiracao(DateTime dataHoraCriacao);

        /// <summary>
        /// Obtém o tempo restante de validade do orçamento
        /// </summary>
        /// <param name="dataHoraCriacao">Data e hora de criação do orçamento</param>
        /// <returns>Tempo restante em segundos</returns>
        int ObterTempoRestanteSegundos(DateTime dataHoraCriacao);

        /// <summary>
        /// Obtém a validade configurada para os orçamentos
        /// </summary>
        /// <returns>Validade configurada</returns>
        int ObterValidadeConfigurada();
    }
}
