namespace PDVNFCe.SuperTroco.Helpers.Json.Models.Enums
{
    /// <summary>
    /// Enum para definir os tipos de operações na SuperTroco
    /// </summary>
    public enum Operacao
    {
        /// <summary>
        /// These values are sent to the SuperTroco API as they stand, so they must not be
        /// renumbered.
        /// </summary>
        CUPOMFISCAL = 1,
        AVULSA = 10
    }

    /// <summary>
    /// Enum para definir as revogações.
    /// </summary>
    public enum Revogacao
    {
        CANCELAMENTO = 0,
        DESFAZIMENTO = 1
    }

    /// <summary>
    /// Enum para definir o modo de entrada ao realizar uma SuperTroco Super Sugestão
    /// </summary>
    public enum ModoEntrada
    {
        /// <summary>
        /// The entry-mode codes are not sequential; 80 and 85 are wire values expected by the
        /// service.
        /// </summary>
        MAGNETICO = 80,
        MANUAL = 85
    }

    /// <summary>
    /// Enum para definir o meio de pagamento utilizado na SuperTroco
    /// </summary>
    public enum MeioPagamento
    {
        /// <summary>
        /// These payment codes are also fixed wire values, so gaps such as 5, 16, 17, 63 and 99
        /// must be kept as they are.
        /// </summary>
        DINHEIRO = 1,

        /// <summary>
        /// Cartão de cŕedito e/ou débito normal
        /// </summary>
        TEF = 5,
        DEBITO = 16,
        CREDITO = 17,
        PIX = 63,
        OUTROS = 99
    }
}
