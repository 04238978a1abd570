/*
 * Dual COM property set for one medicine: barcode, presentation unit, authorized quantity and two
 * subsidized prices.
 */
namespace DralaRen
{
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface iMedicamento
    {
        string coCodigoBarra { get; set; }
        string dsUnidApresentacao { get; set; }
        int qtAutorizada { get; set; }
        /// <summary>
        /// Stored as double, not decimal.
        /// </summary>
        double vlPrecoSubsidiadoMS { get; set; }
        double vlPrecoSubsidiadoPaciente { get; set; }
    }
}
