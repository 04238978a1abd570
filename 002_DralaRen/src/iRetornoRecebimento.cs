/*
 * Dual COM interface of four read-write strings echoing ConfirmacaoRecebimentoDTO fields.
 */
namespace DralaRen
{
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface iRetornoRecebimento
    {
        string codigoRetorno { get; set; }
        string statusRecebimento { get; set; }
        string mensagemRetorno { get; set; }
        /// <summary>
        /// Capitalized, unlike the DTO's cupomVinculado.
        /// </summary>
        string CupomVinculado { get; set; }
    }
}
