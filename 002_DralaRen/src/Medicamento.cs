/*
 * A medicine line filled by the caller and queued through addmedicamento for the next receipt
 * confirmation. Strings start empty and numbers start at zero.
 */
using System;
using System.Runtime.InteropServices;

namespace DralaRen
{
    [ClassInterface(ClassInterfaceType.None)]
    public class Medicamento : iMedicamento
    {
        public string coCodigoBarra { get; set; }
        /// <summary>
        /// confirmarRecebimento does not copy this value into the request.
        /// </summary>
        public string dsUnidApresentacao { get; set; }
        /// <summary>
        /// Stored as int here but sent as double in MedicamentoDTO.
        /// </summary>
        public int qtAutorizada { get; set; }
        public Double vlPrecoSubsidiadoMS { get; set; }
        public Double vlPrecoSubsidiadoPaciente { get; set; }

        public Medicamento()
        {
            coCodigoBarra = string.Empty;
            dsUnidApresentacao = string.Empty;
            qtAutorizada = 0;
            vlPrecoSubsidiadoMS = 0;
            vlPrecoSubsidiadoPaciente =0;
        }
    }
}
