/*
 * Invoice menu options numbered 1 to 5, each carrying a Description caption for display.
 */
using System.ComponentModel;

namespace PDVNFCe.Objetos
{
    public enum enumOpcaoRecebimentoDeFatura
    {
        /// <summary>
        /// Each caption begins with its member's own value, e.g. 3 reads "3 - Reimpressão de
        /// Fatura", so keep both in step when editing.
        /// </summary>
        [Description("1 - Recebimento de Fatura")]
        recebimentoFatura = 1,
        [Description("2 - Estorno de Fatura")]
        estornoFatura = 2,        
        [Description("3 - Reimpressão de Fatura")]
        reimpressaoFatura = 3,
        [Description("4 - Recebimento Fatura TriCard")]
        faturaTriCard = 4,
        [Description("5 - Consulta Saldo TriCard")]
        consultaTriCard = 5
    }
}
