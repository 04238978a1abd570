/*
 * Dual COM interface with three read-write strings: cdCodigo, statusConfirmacao and
 * descMensagemErro; nothing here constrains their values.
 */
namespace DralaRen
{
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface iRetornoConfirmacao
    {
        string cdCodigo { get; set; }
        string statusConfirmacao { get; set; }
        string descMensagemErro { get; set; }
    }
}
