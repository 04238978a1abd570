using System;
using PDVNFCe.Basicos;
using PDVNFCe.PlataformaBeltaro.Util;

namespace PDVNFCe.PlataformaBeltaro.Services
{
    /// <summary>
    /// Implementação do serviço de validação de prazo para consulta de descontos via código de orçamento
    /// </summary>
    public class OrcamentoValidadeService : IOrcamentoValidadeService
    {
        /// <summary>
        /// Verifica se um orçamento ainda está dentro do prazo de validade
        /// </summary>
        /// <param name="dataHoraCriacao">Data e hora de criação do orçamento</param>
        /// <returns>True se o orçamento ainda é válido, false se expirou</returns>
        public bool IsOrcamentoValido(DateTime dataHoraCriacao)
        {
            try
            {
                // Both times are compared as local DateTime values, so dataHoraCriacao must be
                // local time too.
                var dataHoraExpiracao = CalcularDataExpiracao(dataHoraCriacao);
                var dataHoraAtual = DateTime.Now;
                
                // Inclusive: a quote is still valid at its exact expiration instant.
                var isValido = dataHoraAtual <= dataHoraExpiracao;
                
                clsFuncoes.LogSistema(
                    $"Scanntech: Verificação de validade do orçamento - " +
                    $"Criado em: {dataHoraCriacao:dd/MM/yyyy HH:mm:ss}, " +
                    $"Expira em: {dataHoraExpiracao:dd/MM/yyyy HH:mm:ss}, " +
                    $"Válido: {isValido}", 
                    isOracle: false, 
                    isErpCatalog: false);
                
                return isValido;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema($"Scanntech: Erro ao verificar validade do orçamento - {ex.Message}", 
                    isOracle: false, 
                    isErpCatalog: false);
                
                // Any error counts as expired, so the discount lookup is refused instead of the
                // caller receiving an exception.
                return false;
            }
        }
        
        /// <summary>
        /// Calcula a data de expiração de um orçamento baseada na configuração de tempo
        /// </summary>
        /// <param name="dataHoraCriacao">Data e hora de criação do orçamento</param>
        /// <returns>Data e hora de expiração</returns>
        public DateTime CalcularDataExpiracao(DateTime dataHoraCriacao)
        {
            var segundosValidade = ObterValidadeConfigurada();
            // Example: created at 10:00:00 with a validity of 300 seconds, it expires at 10:05:00.
            return dataHoraCriacao.AddSeconds(segundosValidade);
        }
        
        /// <summary>
        /// Obtém o tempo restante antes da expiração do orçamento em segundos
        /// </summary>
        /// <param name="dataHoraCriacao">Data e hora de criação do orçamento</param>
        /// <returns>Segundos até a expiração (0 se já expirou)</returns>
        public int ObterTempoRestanteSegundos(DateTime dataHoraCriacao)
        {
            try
            {
                var dataHoraExpiracao = CalcularDataExpiracao(dataHoraCriacao);
                var dataHoraAtual = DateTime.Now;
                
                if (dataHoraAtual >= dataHoraExpiracao)
                {
                    return 0;
                }
                
                // Fractional seconds are truncated: 12.9 seconds left gives 12.
                var tempoRestante = (int)(dataHoraExpiracao - dataHoraAtual).TotalSeconds;
                return Math.Max(0, tempoRestante);
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema($"Scanntech: Erro ao calcular tempo restante do orçamento - {ex.Message}", 
                    isOracle: false, 
                    isErpCatalog: false);
                
                // Errors are reported as zero seconds left, the same value as an expired quote.
                return 0;
            }
        }
        
        /// <summary>
        /// Obtém o tempo de validade configurado em segundos
        /// </summary>
        /// <returns>Segundos de validade do orçamento</returns>
        public int ObterValidadeConfigurada()
        {
            return PlataformaBeltaroApiConstants.VALIDADE_ORCAMENTO;
        }
    }
}
