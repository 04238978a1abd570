/*
 * Prescription kinds 0 to 5. Each Description starts with its member's own value, e.g. 3 reads "3
 * - Notificação de receita A (Amarela)".
 */
using System.ComponentModel;

namespace PDVNFCe.Objetos
{
    public enum enumTiposReceita
    {
        [Description("0 - Receita de controle especial (Branca)")]
        ReceitaControleEspecialBranca = 0,

        [Description("1 - Notificação de receita B (Azul)")]
        NotificacaoReceitaB =1,

        [Description("2 - Notificação de receita especial (Retinóides)")]
        NotificacaoReceitaEspecialRetinoides = 2,

        [Description("3 - Notificação de receita A (Amarela)")]
        NotificacaoReceitaA = 3,

        [Description("4 - Receita antimicrobiano em 2 vias")]
        ReceitaAntimicrobiano2Vias = 4,

        /// <summary>
        /// Unlike 0 to 4, which name prescription forms, 5 only marks that the product requires a
        /// prescription.
        /// </summary>
        [Description("5 - Produto requer receituário")]
        ProdutoRequerReceituario = 5
    }
}
